/*
 * Turns context definitions from three sources into one ContextStructure shape and compares them.
 * The sources are CSV mapping text, the context elements of an XML payload and lists of
 * ContextItem objects. The CSV path reads rows with LINQtoCSV and expands up to three dimension
 * column groups into DimensionItems. The XML and ContextItem paths build the same items directly.
 * Both the CSV and XML paths map a typed dimension's element to Name and its dimension name to
 * TypedMember, so items from different sources can be compared. IsContextMatched then checks that
 * the period kinds agree and pairs the dimension items one to one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using LINQtoCSV;
using SBRLibrary;
using System.IO;

namespace SBRMapping
{
    /// <summary>
    /// One dimension of a context. For a typed dimension, Name holds the element and TypedMember
    /// holds the dimension name; otherwise TypedMember stays empty and Name is the dimension name.
    /// </summary>
    public class ContextDimensionItem
    {
        public string TypedMember { get; set; }
        public string NamespacePrefix { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        /// <summary>
        /// Scratch flag set and cleared by IsDimensionItemsMatched so that one item cannot pair
        /// with two items of the other context.
        /// </summary>
        public bool ItemChecked { get; set; }
    }

    [Serializable]
    public class ContextStructure
    {
        [CsvColumn(Name = "Seq Num")]
        public string SeqNum { get; set; }

        [CsvColumn(Name = "Label")]
        public string Label { get; set; }

        [CsvColumn(Name = "Description")]
        public string Description { get; set; }

        [CsvColumn(Name = "Dimension 1: Namespace Prefix")]
        public string Dimension1NamespacePrefix { get; set; }

        [CsvColumn(Name = "Dimension 1: Name")]
        public string Dimension1Name { get; set; }

        [CsvColumn(Name = "Dimension 1: Type")]
        public string Dimension1Type { get; set; }

        [CsvColumn(Name = "Dimension 1: Element")]
        public string Dimension1Element { get; set; }

        [CsvColumn(Name = "Dimension 1: Value")]
        public string Dimension1Value { get; set; }

        /// <summary>
        /// Second spelling of the header, with no space after the colon; it writes through to
        /// Dimension1Value, so either header fills the same value.
        /// </summary>
        [CsvColumn(Name = "Dimension 1:Value")]
        public string Dimension1Valueb 
            { 
                get 
                { 
                    return Dimension1Value; 
                }
                set
                {
                    Dimension1Value = value;
                }
            }
            

        [CsvColumn(Name = "Dimension 2: Namespace Prefix")]
        public string Dimension2NamespacePrefix { get; set; }

        [CsvColumn(Name = "Dimension 2: Name")]
        public string Dimension2Name { get; set; }

        [CsvColumn(Name = "Dimension 2: Type")]
        public string Dimension2Type { get; set; }

        [CsvColumn(Name = "Dimension 2: Element")]
        public string Dimension2Element { get; set; }

        [CsvColumn(Name = "Dimension 2: Value")]
        public string Dimension2Value { get; set; }

        [CsvColumn(Name = "Dimension 3: Namespace Prefix")]
        public string Dimension3NamespacePrefix { get; set; }

        [CsvColumn(Name = "Dimension 3: Name")]
        public string Dimension3Name { get; set; }

        /// <summary>
        /// Alternate header spelling that feeds Dimension3Name, like Dimension1Valueb.
        /// </summary>
        [CsvColumn(Name = "Dimension 3:Name")]
        public string Dimension3Nameb
        {
            get
            {
                return Dimension3Name;
            }
            set
            {
                Dimension3Name = value;
            }
        }
        [CsvColumn(Name = "Dimension 3: Type")]
        public string Dimension3Type { get; set; }

        [CsvColumn(Name = "Dimension 3: Element")]
        public string Dimension3Element { get; set; }

        [CsvColumn(Name = "Dimension 3: Value")]
        public string Dimension3Value { get; set; }

        [CsvColumn(Name = "Period Type")]
        public string PeriodType { get; set; }

        /// <summary>
        /// Not a CSV column: ProcessList sets it from Period Type, and the XML path sets it from
        /// the presence of an instant element.
        /// </summary>
        public bool IsInstantPeriod { get; set; }

        /// <summary>
        /// Null until one of the list builders fills it; IsDimensionItemsMatched requires it to be
        /// non-null on both sides.
        /// </summary>
        public List<ContextDimensionItem> DimensionItems { get; set; }

        public bool IgnoreMatchingValue { get; set; }

        /// <summary>
        /// Labels match case-insensitively once dots, parentheses and braces are stripped, so
        /// "Rpt.Open(Instant)" matches "rptopeninstant".
        /// </summary>
        public bool IsContextNameMatched(ContextStructure otherContextStructure)
        {
            return string.Compare(RemoveRedundantStrings(Label), RemoveRedundantStrings(otherContextStructure.Label), true) == 0;
        }

        /// <summary>
        /// Greedy one-to-one pairing: each own item takes the first unchecked other item that fits
        /// and marks it checked. The ItemChecked flags of the passed list are left set afterwards.
        /// </summary>
        public bool IsDimensionItemsMatched(List<ContextDimensionItem> otherDimensionItems, out string errorMsg, bool dontCheckValue = false)
        {
            // Differing counts fail at once, which also makes the pairing below a full bijection
            // when every item finds a partner.
            if (DimensionItems.Count() != otherDimensionItems.Count())
            {
                errorMsg = "Number of dimension items not match.";
                return false;
            }
            errorMsg = string.Empty;
            // Clears flags left over from any earlier comparison against the same list.
            foreach (var odi in otherDimensionItems)
            {
                odi.ItemChecked = false;
            }
            foreach (var di in DimensionItems)
            {
                // TypedMember must be equal by ordinal comparison. Untyped items must also have
                // equal names. The third test compares TypedMember again when typed, and Value
                // when untyped, so a typed item's value is never compared.
                var oDi = otherDimensionItems.FirstOrDefault(odi =>
                    di.TypedMember == odi.TypedMember
                    && (!string.IsNullOrEmpty(odi.TypedMember) || string.Compare(odi.Name, di.Name, true) == 0)
                    && string.Compare(!string.IsNullOrEmpty(odi.TypedMember) ? odi.TypedMember : odi.Value,
                                !string.IsNullOrEmpty(di.TypedMember) ? di.TypedMember : di.Value,
                                true) == 0
                    && !odi.ItemChecked);
                // With dontCheckValue, the retry replaces the untyped values with empty strings,
                // so untyped items pair on name alone; typed items behave as in the first search.
                if (oDi == null && dontCheckValue)
                {
                    oDi = otherDimensionItems.FirstOrDefault(odi =>
                        di.TypedMember == odi.TypedMember
                        && (!string.IsNullOrEmpty(odi.TypedMember) || string.Compare(odi.Name, di.Name, true) == 0)
                        && string.Compare(!string.IsNullOrEmpty(odi.TypedMember) ? odi.TypedMember : string.Empty,
                                    !string.IsNullOrEmpty(di.TypedMember) ? di.TypedMember : string.Empty,
                                    true) == 0
                        && !odi.ItemChecked);

                }
                // The message names only the first item left without a partner.
                if (oDi == null)
                {
                    errorMsg = "Dimension item not matched (namespace prefix " + di.NamespacePrefix + ", name " + di.Name +
                               ", type " + di.TypedMember + ", value " + di.Value + ").";
                    return false;
                }
                oDi.ItemChecked = true;
            }
            return true;
        }

        /// <summary>
        /// Returns null or empty input unchanged. Otherwise it removes the listed punctuation by
        /// splitting on it and joining the pieces.
        /// </summary>
        private string RemoveRedundantStrings(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return str;
            }
            return string.Concat(str.Split('.', '(', ')', '{', '}'));
        }

        /// <summary>
        /// The period kind is checked before the dimensions, and a period mismatch is reported
        /// without looking at the dimensions.
        /// </summary>
        public bool IsContextMatched(ContextStructure otherContext, out string errorMsg, bool dontCheckValue)
        {
            errorMsg = string.Empty;
            // A null context fails with an empty message.
            if (otherContext == null) return false;
            if (IsInstantPeriod != otherContext.IsInstantPeriod)
            {
                errorMsg = "IsIntantPeriod different";
                return false;
                
            }

            return IsDimensionItemsMatched(otherContext.DimensionItems, out errorMsg, dontCheckValue);
        }

        /// <summary>
        /// Same result, discarding the mismatch message.
        /// </summary>
        public bool IsContextMatched(ContextStructure otherContext, bool dontCheckValue)
        {
            string errorMsg;
            return IsContextMatched(otherContext, out errorMsg,dontCheckValue);
        }
    }

    /// <summary>
    /// A list of contexts filled from a CSV file, CSV text, an XML payload or ContextItem lists.
    /// </summary>
    [Serializable]
    public class ContextStructureList : List<ContextStructure>
    {
        public ContextStructureList() { }

        public ContextStructureList(string csvFileName, string msFileName)
        {
            try
            {
                // Comma separated with a header row. Columns the class lacks are ignored, which is
                // what lets either alternate header spelling be present.
                var cd = new CsvFileDescription
                {
                    SeparatorChar = ',',
                    FirstLineHasColumnNames = true,
                    IgnoreUnknownColumns = true,
                    IgnoreTrailingSeparatorChar = true
                };

                var cc = new CsvContext();
                var csList = cc.Read<ContextStructure>(csvFileName, cd);

                // The rows are enumerated in ProcessList inside the try, so CSV parse errors
                // surface here and are wrapped.
                ProcessList(msFileName, csList);
            }
            catch (Exception ex)
            {
                // The rethrown plain Exception keeps only the original message and stack trace as
                // text, not the inner exception.
                throw new Exception("Error in ContextStructureList: " + ex.Message + "\\" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Appends to whatever the list already holds; nothing is cleared first.
        /// </summary>
        public void PopulateContextFromString(string contents, string msFileName)
        {
            try
            {
                var cd = new CsvFileDescription
                {
                    SeparatorChar = ',',
                    FirstLineHasColumnNames = true,
                    IgnoreUnknownColumns = true,
                    IgnoreTrailingSeparatorChar = true
                };

                var cc = new CsvContext();

                using (var sr = new StreamReader(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(contents))))
                {
                    // ProcessList must run inside the using block because the rows are read from
                    // the reader as they are enumerated.
                    var csList = cc.Read<ContextStructure>(sr, cd);
                    ProcessList(msFileName, csList);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Error in PopulateContextFromString: " + ex.Message + "\\" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Rows with an empty label are skipped. A dimension group is used only when its namespace
        /// prefix is filled. A row that ends up with no dimension items is dropped.
        /// </summary>
        private void ProcessList(string msFileName, IEnumerable<ContextStructure> csList)
        {
            foreach (var cs in csList)
            {
                if (!string.IsNullOrEmpty(cs.Label))
                {
                    cs.DimensionItems = new List<ContextDimensionItem>();
                    if (!string.IsNullOrEmpty(cs.Dimension1NamespacePrefix))
                    {
                        AddContextDimension(cs, cs.Dimension1NamespacePrefix, cs.Dimension1Name, cs.Dimension1Type,
                            cs.Dimension1Value, cs.Dimension1Element);
                    }
                    if (!string.IsNullOrEmpty(cs.Dimension2NamespacePrefix))
                    {
                        AddContextDimension(cs, cs.Dimension2NamespacePrefix, cs.Dimension2Name, cs.Dimension2Type,
                            cs.Dimension2Value, cs.Dimension2Element);
                    }
                    if (!string.IsNullOrEmpty(cs.Dimension3NamespacePrefix))
                    {
                        // For a mapping file whose name starts with "ato pss" (case-insensitive),
                        // an untyped-looking SequenceNumberDimension row with no element gets a
                        // default element. For a typed dimension that element becomes the item's
                        // Name. msFileName is only dereferenced when a third dimension is present.
                        if (msFileName.ToLower().StartsWith("ato pss") && cs.Dimension3Name == "SequenceNumberDimension" &&
                            string.IsNullOrEmpty(cs.Dimension3Element))
                        {
                            cs.Dimension3Element = "SequenceNumberContainer";
                        }
                        AddContextDimension(cs, cs.Dimension3NamespacePrefix, cs.Dimension3Name, cs.Dimension3Type,
                            cs.Dimension3Value, cs.Dimension3Element);
                    }
                    // Only the text "instant", in any case, marks an instant period; empty or any
                    // other value means not instant.
                    cs.IsInstantPeriod = !string.IsNullOrEmpty(cs.PeriodType) && cs.PeriodType.ToLower() == "instant";

                    if (cs.DimensionItems.Count > 0)
                    {
                        Add(cs);
                    }
                }
            }    
        }

        public ContextStructureList(XElement xPayload)
        {
            // Takes direct children named context in any case and in any namespace; contexts
            // without a segment return null and are skipped.
            foreach (var xCon in xPayload.Elements().Where(xEle => string.Compare(xEle.Name.LocalName, "context", true) == 0))
            {
                ContextStructure cs = GetContextStructure(xCon);
                if (cs != null)
                {
                    this.Add(cs);
                }
            }
        }

        /// <summary>
        /// Positional walk: the first child of the context is the entity, the first child of the
        /// entity is the identifier, and the segment follows the identifier. The period follows the
        /// entity. If the entity, the identifier or the segment is missing, the result is null.
        /// </summary>
        public static ContextStructure GetContextStructure(XElement context)
        {
            ContextStructure cs = null;
            var entity = context.Elements().FirstOrDefault();
            if (entity != null)
            {
                var id = entity.Elements().FirstOrDefault();
                if (id != null)
                {
                    // The cast expects the node right after the identifier to be an element; any
                    // other node type there would make it throw.
                    var sMember = (XElement) id.NextNode;
                    if (sMember != null)
                    {
                        // Both label and description come from the context's id attribute, which
                        // must exist.
                        cs = new ContextStructure
                            {
                                Description = context.Attribute("id").Value,
                                Label = context.Attribute("id").Value
                            };

                        cs.DimensionItems = new List<ContextDimensionItem>();
                        foreach (var sMemberEle in sMember.Elements())
                        {
                            cs.DimensionItems.Add(GetDimensionFromXmlElement(sMemberEle));
                        }
                        // If no node follows the entity, IsInstantPeriod keeps its default of
                        // false.
                        var period = (XElement) entity.NextNode;
                        if (period != null)
                        {
                            cs.IsInstantPeriod =
                                period.Elements().Where(e => e.Name.LocalName.ToLower() == "instant").FirstOrDefault() !=
                                null;
                        }
                    }
                }
            }
            return cs;
        }

        /// <summary>
        /// Example: an explicit member with dimension="ns:Dim" and text "ns:Mem" gives prefix "ns",
        /// Name "Dim" and Value "Mem". A typedMember with dimension="ns:Dim" wrapping
        /// &lt;ns:El&gt;3&lt;/ns:El&gt; gives Name "El", TypedMember "Dim" and Value "3".
        /// </summary>
        private static ContextDimensionItem GetDimensionFromXmlElement(XElement segmentMember)
        {
            var contextDimensionItem = new ContextDimensionItem();
            try
            {
                // The dimension attribute must contain a colon; otherwise strArray[1] below
                // throws, and the error is wrapped with its full details.
                var strArray = segmentMember.Attribute("dimension").Value.Split(new[] { ":" }, StringSplitOptions.None);
                contextDimensionItem.NamespacePrefix = strArray[0];
                XElement typeElement = null;
                // Only a typedMember element that has a child element is treated as typed; a
                // typedMember with no child falls back to the explicit layout.
                if (string.Compare(segmentMember.Name.LocalName, "typedMember", true) == 0)
                {
                    typeElement = segmentMember.Elements().FirstOrDefault();
                }
                if (typeElement != null)
                {
                    contextDimensionItem.Name = typeElement.Name.LocalName;
                    contextDimensionItem.TypedMember = strArray[1];
                }
                else
                {
                    contextDimensionItem.Name = strArray[1];
                }
                // Keeps the text between the first and second colons, or the whole text when there
                // is no colon.
                contextDimensionItem.Value = GetStringPartNo(segmentMember.Value, ":", 1);
                return contextDimensionItem;
            }
            catch (Exception ex)
            {
                throw new Exception("Error in GetDimensionFromXmlElement: " + ex);
            }
        }

        /// <summary>
        /// Typed is recognised case-insensitively; any other type, including empty, maps as
        /// untyped.
        /// </summary>
        private static void AddContextDimension(ContextStructure cs, string dimensionNamespacePrefix, string dimensionName, string dimensionType, string dimensionValue, string dimensionElement)
        {
            var cd = new ContextDimensionItem
            {
                NamespacePrefix = dimensionNamespacePrefix,
                Value = dimensionValue
            };
            if (string.Compare(dimensionType, "Typed", StringComparison.OrdinalIgnoreCase) == 0)
            {
                cd.Name = dimensionElement;
                cd.TypedMember = dimensionName;
            }
            else
            {
                cd.Name = dimensionName;
            }
            cs.DimensionItems.Add(cd);
        }

        /// <summary>
        /// Converts every item without filtering, so contexts with no dimensions are kept here,
        /// unlike ProcessList.
        /// </summary>
        public static ContextStructureList GetContextStructureFromFormObjectContextList(List<ContextItem> contextList)
        {
            var csl = new ContextStructureList();
            foreach (var ci in contextList)
            {
                var cs = ContextStructureFromContextItem(ci);
                csl.Add(cs);
            }
            return csl;
        }

        public static ContextStructure ContextStructureFromContextItem(ContextItem ci)
        {
            var cs = new ContextStructure { Label = ci.ContextID };
            cs.DimensionItems = new List<ContextDimensionItem>();
            foreach (var di in ci.DimensionList)
            {
                cs.DimensionItems.Add(GetDimensionInfoFromMPDimensionItem(di));
            }
            // A label containing "instant" in any case marks the context instant even when
            // IsInstant is false. ContextID must not be null.
            cs.IsInstantPeriod = cs.Label.ToLower().Contains("instant") || ci.IsInstant;
            cs.IgnoreMatchingValue = ci.IgnoreMatchingValue;
            return cs;
        }

        private static ContextDimensionItem GetDimensionInfoFromMPDimensionItem(DimensionItem dimensionItem)
        {
            var contextDimensionItem = new ContextDimensionItem();
            try
            {
                // Key is expected in the form "{uri}name". Example: "{p/q/abcdefghij}Dim" splits
                // into "{p/q/abcdefghij" and "Dim".
                var strArray = dimensionItem.Key.Split(new[] { "}" }, StringSplitOptions.None);
                // Drops the opening brace and the last five characters, then keeps the text after
                // the final path separator; in the example, "p/q/abcde" becomes "abcde". A URI
                // part shorter than five characters throws.
                var filename = Path.GetFileName(strArray[0].Substring(1, strArray[0].Length - 1 - 5));
                var str = strArray[1];
                contextDimensionItem.NamespacePrefix = filename;
                contextDimensionItem.Name = str;
                // Value and TypedMember keep the text after the first closing brace; when null or
                // empty, they pass through unchanged.
                contextDimensionItem.Value = GetStringPartNo(dimensionItem.Value, "}", 1);
                contextDimensionItem.TypedMember = GetStringPartNo(dimensionItem.TypedMember, "}", 1);
                return contextDimensionItem;

            }
            catch (Exception ex)
            {
                throw new Exception("Error in GetDimensionInfoFromMPDimensionItem: " + ex);
            }
        }
        /// <summary>
        /// partNo is zero-based. Example: ("a:b:c", ":", 1) returns "b", while ("abc", ":", 1)
        /// returns "abc" because no such part exists. Null or empty input is returned as is.
        /// </summary>
        public static string GetStringPartNo(string str, string separator, int partNo)
        {
            if (string.IsNullOrEmpty(str))
            {
                return str;
            }
            var arr = str.Split(new[] { separator }, StringSplitOptions.None);
            string result;
            if (arr.Length > partNo)
            {
                result = arr[partNo];
            }
            else
            {
                result = str;
            }
            return result;
        }
    }
}
