using System.Collections.Generic;
using System.Xml.Serialization;

namespace SBRLibrary
{
    /// <summary>
    /// A mapping template: which lodgment tag fills which XBRL element, in which context. It is
    /// read from the template XML with XmlSerializer, so each member is an element of its name.
    /// </summary>
    public class FormObject
    {
        public string FormType { get; set; }
        public string XMLRootName { get; set; }
        public string XMLRootNamespace { get; set; }
        public string Units { get; set; }
        public string XmlnsExtraNamespaces { get; set; }
        public string SchemaRefAttributes { get; set; }
        public bool IsStandaloneSchedule { get; set; }
        public bool IsCurrentDate { get; set; }
        public List<Item> ItemList { get; set; } = new List<Item>();
        public List<TupleItem> TupleItemList { get; set; } = new List<TupleItem>();
        public List<ContextItem> ContextList { get; set; } = new List<ContextItem>();

        /// <summary>
        /// One mapped element: its tag (ELS), its element name (UniqueID) and context, and the
        /// rules that shape its value.
        /// </summary>
        public class Item
        {
            public string ELS { get; set; }
            public string UniqueID { get; set; }
            public string ContextID { get; set; }
            public string DataValue { get; set; }
            public string ExtraAttributes { get; set; }
            public string TargetXPath { get; set; }
            public string ReplaceItemListRef { get; set; }
            public string AccEveCode { get; set; }
            public string TransactionType { get; set; }
            public string Currency { get; set; }
            public string Country { get; set; }
            public string Identifier { get; set; }
            public string ContextDes { get; set; }
            public string DateTimeStringFormat { get; set; }
            public string ConcatenateString { get; set; }
            public string Alias { get; set; }
            public int Repeat { get; set; }
            public int IsDate { get; set; }
            public int CurrentDate { get; set; }
            public int TimeStamp { get; set; }
            public int UpperCaseValue { get; set; }
            public int IsConcatenate { get; set; }
            public bool ReplaceValueEvenWhenEmpty { get; set; }

            /// <summary>
            /// Set while an instance is turned into lodgment text; never part of a template.
            /// </summary>
            [XmlIgnore]
            public bool Used { get; set; }

            public List<ConditionItem> ConditionItemList { get; set; } = new List<ConditionItem>();
            public List<ReplaceItem> ReplaceItemList { get; set; } = new List<ReplaceItem>();
        }

        /// <summary>
        /// A rule on an item: the tag it reads (Key), the keyword (Value) and its arguments.
        /// </summary>
        public class ConditionItem
        {
            public string Key { get; set; }
            public string Value { get; set; }
            public string Item1 { get; set; }
            public string Item2 { get; set; }
            public string Function { get; set; }
            public string FunctionForTarget { get; set; }
        }

        /// <summary>
        /// One entry of a replacement table: the lodgment value (Key) and the SBR value (Value).
        /// </summary>
        public class ReplaceItem
        {
            public string Key { get; set; }
            public string Value { get; set; }
        }

        /// <summary>
        /// A repeating group of items, which may hold groups of its own.
        /// </summary>
        public class TupleItem
        {
            public string ELS { get; set; }
            public string ItemID { get; set; }
            public string Context { get; set; }
            public int Repeat { get; set; }
            public List<Item> ItemList { get; set; } = new List<Item>();
            public List<TupleItem> TupleItemList { get; set; } = new List<TupleItem>();
        }
    }
}
