using System.Collections.Generic;

namespace SBRLibrary
{
    /// <summary>
    /// An XBRL context: the entity identifiers, the period and the dimensions.
    /// </summary>
    public class ContextItem
    {
        public string ContextID { get; set; }
        public string Identifier { get; set; }
        public string IdentifierType { get; set; }
        public string Identifier2 { get; set; }
        public string IdentifierType2 { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public string DefaultContextDes { get; set; }
        public bool IsMandatory { get; set; }
        public bool IsInstant { get; set; }
        public bool IsClosing { get; set; }
        public bool IgnoreMatchingValue { get; set; }
        public List<DimensionItem> DimensionList { get; set; } = new List<DimensionItem>();
    }

    /// <summary>
    /// One dimension of a context, as {namespace}Name text; TypedMember is set for a typed one.
    /// </summary>
    public class DimensionItem
    {
        public string Key { get; set; }
        public string Value { get; set; }
        public string TypedMember { get; set; }
    }
}
