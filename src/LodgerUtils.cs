/*
 * Converts a string to a decimal, not an int. Null gives zero, and any conversion failure also
 * returns zero.
 */
using System;

namespace SBRMapping
{
    public static class LodgerUtils
    {
        public static decimal ConvertStringToInt(string sStringValue)
        {
            try
            {

                return Convert.ToDecimal(sStringValue);
            
        }
            catch
            {
                return 0;
            }
        }
    }
}
