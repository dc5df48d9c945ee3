using System;
using System.Globalization;

namespace Common
{
    public static class CommonUtils
    {
        /// <summary>
        /// The Australian financial year that today falls in, named by the year in which it ends
        /// on 30 June: 2026-06-30 gives 2026 and 2026-07-01 gives 2027.
        /// </summary>
        public static int CurrentFinancialYear()
        {
            var today = DateTime.Today;
            return today.Month > 6 ? today.Year + 1 : today.Year;
        }

        /// <summary>
        /// Evaluates a "+" and "-" expression of numbers in decimal arithmetic and returns the
        /// result as invariant-culture text: "10+5-3" gives "12" and "1.5-2" gives "-0.5". A minus
        /// before a number is its sign, so "10+-5" gives "5"; an empty operand counts as zero.
        /// </summary>
        public static string Evaluate(string sExpression)
        {
            decimal dResult = 0;
            var iIndex = 0;
            while (iIndex < sExpression.Length)
            {
                var iSign = 1;
                while (iIndex < sExpression.Length && (sExpression[iIndex] == '+' || sExpression[iIndex] == '-'))
                {
                    iSign = sExpression[iIndex] == '-' ? -iSign : iSign;
                    iIndex++;
                }
                var iStart = iIndex;
                while (iIndex < sExpression.Length && sExpression[iIndex] != '+' && sExpression[iIndex] != '-')
                {
                    iIndex++;
                }
                var sNumber = sExpression.Substring(iStart, iIndex - iStart).Trim();
                if (sNumber.Length > 0)
                {
                    dResult += iSign * decimal.Parse(sNumber, CultureInfo.InvariantCulture);
                }
            }
            return dResult.ToString(CultureInfo.InvariantCulture);
        }
    }
}
