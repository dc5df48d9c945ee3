/*
 * Acts as a lookup table from short form codes, such as "EI" or "BA", to SBR form type names. The
 * constructor fills the table once. GetNameByType upper-cases the code, looks it up, and falls
 * back to "Other". GetClientTypeByMainForm builds on that lookup and turns six of the names into
 * three-digit code strings, returning an empty string for every other name.
 */
using System.Collections.Generic;

namespace SBRMapping
{
    public class FormTypes : Dictionary<string, string>
    {
        public const string SBR_FORM_TYPE_IITR = "IITR";
        public const string SBR_FORM_TYPE_PTR = "PTR";
        public const string SBR_FORM_TYPE_TRT = "TRT";
        public const string SBR_FORM_TYPE_CTR = "CTR";
        public const string SBR_FORM_TYPE_FITR = "FITR";
        public const string SBR_FORM_TYPE_SMSFAR = "SMSFAR";
        public const string SBR_FORM_TYPE_AS = "AS";
        public const string SBR_FORM_TYPE_MRPTS = "MRPTS";
        public const string SBR_FORM_TYPE_CHTWTHHLD = "CHTWTHHLD";
        public const string SBR_FORM_TYPE_EB = "EB";
        public const string SBR_FORM_TYPE_IEE = "IEE";
        public const string SBR_FORM_TYPE_FTER = "FTER";
        public const string SBR_FORM_TYPE_ODRPT = "ODRPT";
        public const string SBR_FORM_TYPE_CUREL = "CUREL";
        public const string SBR_FORM_TYPE_CURNN = "CURNN";
        public const string SBR_FORM_TYPE_CUADDR = "CUADDR";
        public const string SBR_FORM_TYPE_CUDTL = "CUDTL";
        public const string SbrFormTypeGrpt = "GRPT";
        public const string SBR_FORM_TYPE_DDADD = "DDAdd";
        public const string SBR_FORM_TYPE_DDCANCEL = "DDCancel";
        public const string SBR_FORM_TYPE_MAT = "MAT";

        /// <summary>
        /// Several codes share a value: "BA" and "IA" both give AS. Some names are their own key,
        /// for example "EB" and "MAT". Every key is upper-case, which the upper-casing lookup
        /// relies on. A repeated key would make Add throw during construction.
        /// </summary>
        public FormTypes()
        {
            Add("EI", SBR_FORM_TYPE_IITR);
            Add("EP", SBR_FORM_TYPE_PTR);
            Add("ET", SBR_FORM_TYPE_TRT);
            Add("EC", SBR_FORM_TYPE_CTR);
            Add("EF", SBR_FORM_TYPE_FITR);
            Add("MS", SBR_FORM_TYPE_SMSFAR);
            Add("BA", SBR_FORM_TYPE_AS);
            Add("IA", SBR_FORM_TYPE_AS);
            Add(SBR_FORM_TYPE_EB, SBR_FORM_TYPE_EB);
            Add("TD", SBR_FORM_TYPE_CHTWTHHLD);
            Add("YY", SBR_FORM_TYPE_IEE);
            Add("XX", SBR_FORM_TYPE_FTER);
            Add(SBR_FORM_TYPE_ODRPT, SBR_FORM_TYPE_ODRPT);
            Add(SbrFormTypeGrpt, SbrFormTypeGrpt);
            Add("DA", SBR_FORM_TYPE_DDADD);
            Add("DD", SBR_FORM_TYPE_DDCANCEL);
            Add(SBR_FORM_TYPE_MRPTS, SBR_FORM_TYPE_MRPTS);
            Add("RE", SBR_FORM_TYPE_CUREL);
            Add("RN", SBR_FORM_TYPE_CURNN);
            Add("AD", SBR_FORM_TYPE_CUADDR);
            Add("DT", SBR_FORM_TYPE_CUDTL);
            Add(SBR_FORM_TYPE_MAT, SBR_FORM_TYPE_MAT);
        }

        /// <summary>
        /// requestType is always set to an empty string. It does not depend on the lookup result.
        /// </summary>
        public string GetNameByType(string type, out string requestType)
        {
            requestType = string.Empty;
            string sbrType;

            // The code is upper-cased before the lookup, so "ei" finds "EI". A null type throws
            // before any lookup. An unknown code yields "Other" rather than an exception.
            if (!TryGetValue(type.ToUpper(), out sbrType))
                sbrType = "Other";
            return sbrType;
        }

        public string GetClientTypeByMainForm(string type)
        {
            string requestType;
            string sbrType = GetNameByType(type, out requestType);

            string formType = "";
            // Only IITR, CTR, PTR, TRT, FITR and SMSFAR produce a code. For example, "ec" maps to
            // CTR and gives "051". "BA" maps to AS, and any unknown code maps to "Other", so both
            // fall through and return "".
            switch (sbrType)
            {
                case SBR_FORM_TYPE_IITR:
                    formType = "117";
                    break;
                case SBR_FORM_TYPE_CTR:
                    formType = "051";
                    break;
                case SBR_FORM_TYPE_PTR:
                    formType = "161";
                    break;
                case SBR_FORM_TYPE_TRT:
                    formType = "212";
                    break;
                case SBR_FORM_TYPE_FITR:
                    formType = "217";
                    break;
                case SBR_FORM_TYPE_SMSFAR:
                    formType = "218";
                    break;
            }
            return formType;
        }
    }
}
