/*
 * Carries the inputs for one mapping step: the SAbn string, the main form type, parent and item
 * occurrence counters, an identifier, several XML elements and a raw start and end date. The
 * constructor copies each argument into a property and derives SbrStartDate and SbrEndDate from
 * the raw dates. When a raw date is null or empty, its derived date stays null.
 */
using System;
using System.Xml.Linq;

namespace SBRMapping
{
    public class ELStagsParameters
    {
        public ELStagsParameters(string sAbn, string mainFormType, int iParentOccurrence, int iItemOccurrence,
            string sIdentifier, XElement xCountry, XElement xTrustEx, XElement xActivity,
            string sStartDate, string sEndDate, XElement xTransactionType, XElement xCurrency)
        {
            SAbn = sAbn;
            MainFormType = mainFormType;
            IParentOccurrence = iParentOccurrence;
            IItemOccurrence = iItemOccurrence;
            SIdentifier = sIdentifier;
            XCountry = xCountry;
            XTrustEx = xTrustEx;
            XActivity = xActivity;
            XTransactionType = xTransactionType;
            XCurrency = xCurrency;
            SStartDate = sStartDate;
            SEndDate = sEndDate;

            if (!string.IsNullOrEmpty(SStartDate))
            {
                // A date without a hyphen is read as DDMMYYYY and rebuilt as YYYY-MM-DD, so the
                // characters DDMMYYYY become YYYY-MM-DD. A date that already contains a hyphen is
                // used unchanged. A hyphen-free value shorter than eight characters makes
                // Substring throw.
                SbrStartDate = SStartDate.IndexOf("-", StringComparison.Ordinal) < 0
                                ? SStartDate.Substring(4, 4) + "-" + SStartDate.Substring(2, 2) + "-" + SStartDate.Substring(0, 2)
                                : SStartDate;
            }
            if (!string.IsNullOrEmpty(SEndDate))
            {
                // Same conversion rule as the start date, applied to the end date.
                SbrEndDate = SEndDate.IndexOf("-", StringComparison.Ordinal) < 0
                                ? SEndDate.Substring(4, 4) + "-" + SEndDate.Substring(2, 2) + "-" + SEndDate.Substring(0, 2)
                                : SEndDate;
            }
        }

        public string SAbn { get; private set; }
        public string MainFormType { get; private set; }
        public int IParentOccurrence { get; private set; }
        /// <summary>
        /// Unlike the other inputs, this and the two derived dates have public setters and can be
        /// changed after construction.
        /// </summary>
        public int IItemOccurrence { get; set; }
        public string SIdentifier { get; private set; }
        public XElement XCountry { get; private set; }
        public XElement XTrustEx { get; private set; }
        public XElement XActivity { get; private set; }
        public XElement XTransactionType { get; private set; }
        public XElement XCurrency { get; private set; }
        public string SStartDate { get; private set; }
        public string SEndDate { get; private set; }
        public string SbrStartDate { get; set; }
        public string SbrEndDate { get; set; }
    }
}
