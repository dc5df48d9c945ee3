using System.Collections.Generic;

namespace SBRLibrary
{
    /// <summary>
    /// The SBR request that a mapping template and the lodgment tags give: its items, repeating
    /// groups and contexts.
    /// </summary>
    public class DataObject
    {
        public string FormType { get; set; }
        public string XMLRootName { get; set; }
        public string XMLRootNamespace { get; set; }
        public string RequestType { get; set; }
        public string Units { get; set; }
        public string XmlnsExtraNamespaces { get; set; }
        public string SchemaRefAttributes { get; set; }
        public bool IsStandaloneSchedule { get; set; }
        public List<ContextItem> ContextList { get; set; } = new List<ContextItem>();
        public List<Item> ItemList { get; set; } = new List<Item>();
        public List<TupleItem> TupleItemList { get; set; } = new List<TupleItem>();

        /// <summary>
        /// One element's value, with the group occurrence that it belongs to.
        /// </summary>
        public class Item
        {
            public string ELS { get; set; }
            public string UniqueID { get; set; }
            public string ContextID { get; set; }
            public string DataValue { get; set; }
            public string ExtraAttributes { get; set; }
            public string TargetXPath { get; set; }
            public string TupleItemID { get; set; }
            public string ParentTupleItemID { get; set; }
            public int Repeat { get; set; }
            public int ParentOccurrence { get; set; }
            public int TupleIndex { get; set; }
            public int ParentTupleIndex { get; set; }
        }

        /// <summary>
        /// One occurrence of a repeating group.
        /// </summary>
        public class TupleItem
        {
            public string ItemID { get; set; }
            public string ParentTupleItemID { get; set; }
            public string Context { get; set; }
            public int ParentOccurrence { get; set; }
            public int TupleIndex { get; set; }
            public int ParentTupleIndex { get; set; }
        }
    }
}
