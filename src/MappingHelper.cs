/*
 * Converts between a caret-delimited record format and XBRL instance documents. Reading splits
 * text on "^" into records, passes them through MappingPreProcessor, and offers lookups by record
 * prefix, such as the schedule markers and the "AAE" value. Writing walks an XML mapping and, for
 * each mapped item, finds the matching instance fact, formats it (dates, value replacement,
 * concatenation) and emits "^" plus the record code plus the value. GenerateElsFile chooses
 * between mapping types 1 and 2, while types 3 and 4 also match XBRL contexts through
 * ContextStructureList. Type 4 is recursive and keeps per-pass state in the Used flags of its
 * deserialized FormObject, writing one block of records for each repeated group of facts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using System.IO;
using System.Xml.Serialization;
using System.Text;
using SBRLibrary;
using System.Xml;
using System.Xml.XPath;
using System.Globalization;

namespace SBRMapping
{
    /// <summary>
    /// Keeps no state between calls except the service created in the constructor. Each generator
    /// method builds its output in a local StringBuilder from the instance and mapping it is given.
    /// </summary>
    public class MappingHelper
    {
        /// <summary>
        /// Set once in the constructor and never replaced, so each helper is paired with exactly
        /// one service for its lifetime.
        /// </summary>
        public MappingHelperService MappingHelperService { get; private set; }

        public const string FORM_TYPE_BUSINESS_ACTIVITY_STATEMENT = "GA";

        public MappingHelper()
        {
            // Passes the helper itself into the service's constructor, so the two objects are
            // created together and refer to the same helper.
            this.MappingHelperService = new MappingHelperService(this);
        }

        /// <summary>
        /// Adds default records when their prefix is absent, inserting them at fixed positions
        /// rather than appending. The checks run in order, so when both are missing the list
        /// becomes first entry, SCCUnlodged, OBC1, and then the rest. List.Insert only accepts an
        /// index up to the list's count, so the list must already hold at least one entry, or three
        /// entries for the agent record.
        /// </summary>
        private void ValidateElsDataForAsList(List<string> List, bool isAgent)
        {
            if (List.FirstOrDefault(i => i.StartsWith("SCC")) == null)
            {
                // Position 1 places the default right after the first entry, which is normally the
                // header record.
                List.Insert(1, "SCCUnlodged");
            }

            if (List.FirstOrDefault(i => i.StartsWith("OBC")) == null)
            {
                // Runs after the SCC check, so index 2 falls after the SCC record whether it was
                // already present or was just inserted.
                List.Insert(2, "OBC1");
            }

            if (isAgent)
            {
                if (List.FirstOrDefault(i => i.StartsWith("RSD")) == null)
                {
                    // The default value is the current local date in year-month-day form, so
                    // output changes from one day to the next.
                    List.Insert(3, "RSD" + DateTime.Now.ToString("yyyy-MM-dd"));
                }
            }
        }

        /// <summary>
        /// Prefill data only receives the agent date default. Unlike the list variant, no SCC or
        /// OBC records are added, and Insert at index 3 requires at least three existing entries.
        /// </summary>
        private void ValidateElsDataForAsPrefill(List<string> List, bool isAgent)
        {
            if (isAgent)
            {
                if (List.FirstOrDefault(i => i.StartsWith("RSD")) == null)
                {
                    List.Insert(3, "RSD" + DateTime.Now.ToString("yyyy-MM-dd"));
                }
            }
        }

        /// <summary>
        /// Returns the position and text of every record that starts with "XXX", followed by a
        /// closing ("ZZZ") tuple. For example, records [AWRx, A, XXX1, B, XXX2, C] give (2,XXX1),
        /// (4,XXX2), (5,ZZZ), so consecutive tuples bound each schedule. With no "XXX" record the
        /// list is empty and no closing tuple is added.
        /// </summary>
        public List<Tuple<int, string>> GetScheduleList(string data)
        {
            List<Tuple<int, string>> list = new List<Tuple<int, string>>();
            Tuple<int, string> tuple;
            // The indexes count positions in the list that ReadElsData returns after empty pieces
            // are dropped and preprocessing is done. They are only valid against a list read in
            // the same way.
            List<string> elsValueList = ReadElsData(data);

            int I = 0;
            foreach (String line in elsValueList)
            {
                if (line.StartsWith("XXX"))
                {
                    tuple = new Tuple<int, string>(I, line);
                    list.Add(tuple);
                }
                I++;
            }

            if (list.Count != 0)
            {
                // The closing tuple takes the index of the last record, whatever that record's
                // text is, so the final schedule runs to the end of the list.
                tuple = new Tuple<int, string>(elsValueList.Count - 1, "ZZZ");
                list.Add(tuple);
            }

            return list;
        }

        /// <summary>
        /// Same result shape as GetScheduleList, but a record is selected by a regex test instead
        /// of by a prefix.
        /// </summary>
        public List<Tuple<int, string>> GetScheduleListFromElsData(string elsData)
        {
            List<Tuple<int, string>> list = new List<Tuple<int, string>>();
            Tuple<int, string> tuple;
            List<string> elsValueList = ReadElsData(elsData);

            int I = 0;
            foreach (String line in elsValueList)
            {
                // "XXX*" means "XX" followed by any number of further X, found at any position and
                // ignoring case. For example "abxxc" matches, so this can select records that
                // GetScheduleList does not.
                Regex regex = new Regex("XXX*", RegexOptions.IgnoreCase);
                Match match = regex.Match(line);
                if (match.Success)
                {
                    tuple = new Tuple<int, string>(I, line);
                    list.Add(tuple);
                }
                I++;
            }

            if (list.Count != 0)
            {
                tuple = new Tuple<int, string>(elsValueList.Count - 1, "ZZZ");
                list.Add(tuple);
            }

            return list;
        }

        public string GetTAN(string file)
        {
            List<string> list = ReadElsFile(file);

            return GetTAN(list);
        }

        /// <summary>
        /// Returns the text after the three-character "AAE" prefix, for example "AAE12345" gives
        /// "12345". It returns "" when no record has that prefix, and SingleOrDefault throws
        /// InvalidOperationException when more than one does.
        /// </summary>
        public string GetTAN(List<string> list)
        {
            string sii = list.SingleOrDefault(i => i.StartsWith("AAE"));

            if (sii != null)
            {
                return sii.Substring(3);
            }

            return "";
        }

        public List<string> ReadElsFile(string file)
        {
            string elsValue = "";
            // The reader is closed before parsing starts, so the file is released even if
            // ReadElsData throws.
            using (var reader = new StreamReader(file))
            {
                elsValue = reader.ReadToEnd();
            }

            return ReadElsData(elsValue);
        }

        /// <summary>
        /// Splits on every "^" and discards empty pieces, including the one before a leading caret.
        /// For example "^AWRx^AAE1\r\n^ZZZ" gives AWRx, AAE1, ZZZ. A null data string throws when
        /// Split is called.
        /// </summary>
        public List<string>  ReadElsData(string data)
        {
            List<string> elsValueList = new List<string>();
            
            //
            // Split 'data' by '^'
            //  
            foreach (string item in data.Split(new string[] { "^" }, StringSplitOptions.None))
            {
                if (!string.IsNullOrEmpty(item))
                {
                    // Only the two-character CRLF pair is removed here, so a lone "\r" or "\n"
                    // stays in the record.
                    elsValueList.Add(item.Replace("\r\n", ""));
                }
            }

            // Callers receive whatever the preprocessor returns for these pieces, not the raw
            // split result.
            return MappingPreProcessor.Instance.ProceedElsContent(elsValueList);
        }

        //<summary>
        //	generate els file from eprefill xml
        //</summary>
        //<param name="instance"></param>
        //<param name="mappingFile"></param>
        public string GenerateElsFile(XElement instance, string mappingFile, string elsFormType)
        {
            // mappingFile must contain XML text, because the root's child elements are read on the
            // next line.
            XElement mapping = string.IsNullOrEmpty(mappingFile) ? null : XElement.Parse(mappingFile);

            var items = mapping.Elements("Item");

            // A mapping whose root has direct <Item> children goes to type 1, which reads those
            // XElements as they are. Otherwise type 2 deserializes the whole mapping into
            // FormObject, and the empty items sequence is passed along unused.
            return items.Count() > 0 ? GenerateElsFileUsingMappingType1(instance, mappingFile, elsFormType, items) :
                                       GenerateElsFileUsingMappingType2(instance, mapping, elsFormType, items);
        }

        //<summary>
        //	generate els file from eprefill xml
        //</summary>
        //<param name="instance"></param>
        //<param name="mappingFile"></param>
        public string GenerateElsFileUsingMappingType1(XElement instance, string mappingFile, string elsFormType, IEnumerable<XElement> items)
        {
            // The output always opens with "^AWR" plus the form type and closes with "^ZZZ", with
            // one "^code value" record for each item that produced a value.
            StringBuilder sb = new StringBuilder();
            sb.Append("^AWR" + elsFormType);

            foreach (XElement a in items)
            {
                // Every Item needs an ELS child, because its value is read without a null check
                // and supplies the record code.
                XElement eCode = a.Element("ELS");
                string elsLine = "^" + eCode.Value.Trim();
                XElement eValue = a.Element("XBRL");
                XElement tuple = a.Element("Tuple");
                XElement condition = a.Element("Condition");

                // An optional ContextRef on the XBRL child limits the search to facts whose
                // contextRef contains this text.
                XAttribute Context = eValue?.Attribute("ContextRef");
                if (eValue != null && !string.IsNullOrEmpty(eValue.Value))
                {
                    // Line breaks and surrounding spaces are removed so that element names and
                    // keywords written across several lines in the mapping still compare equal.
                    string xbrlValue = eValue.Value.Replace("\r\n", "");
                    xbrlValue = xbrlValue.Replace("\r", "");
                    xbrlValue = xbrlValue.Replace("\n", "");
                    xbrlValue = xbrlValue.Trim();

                    // Three keywords read from the context with id "RP01" instead of from a fact.
                    // Identifier, StartDate and EndDate return "" when that context is absent.
                    if (xbrlValue == "Identifier")
                    {
                        XElement context = instance.Elements().FirstOrDefault(i => i.Name == "{http://www.xbrl.org/2003/instance}context" && i.Attribute("id") != null && i.Attribute("id").Value == "RP01");

                        elsLine += GetContextValue(context);
                    }
                    else if (xbrlValue == "StartDate")
                    {
                        XElement context = instance.Elements().FirstOrDefault(i => i.Name == "{http://www.xbrl.org/2003/instance}context" && i.Attribute("id") != null && i.Attribute("id").Value == "RP01");
                            
                        elsLine += GetStartDate(context);
                    }
                    else if (xbrlValue == "EndDate")
                    {
                        XElement context = instance.Elements().FirstOrDefault(i => i.Name == "{http://www.xbrl.org/2003/instance}context" && i.Attribute("id") != null && i.Attribute("id").Value == "RP01");

                        elsLine += GetEndDate(context);
                    }
                    else
                    {
                        IEnumerable<XElement> instanceElements = instance.Elements();
                        XElement element = null;
                        XElement xtuple = null;

                        if (tuple != null)
                        {
                            // When several tuples share the name, a Condition is needed to choose
                            // one. Without it, element stays null and only the bare code is built,
                            // which is then dropped below.
                            if (instanceElements.Where(i => i.Name == tuple.Value).Count() > 1)
                            {
                                // Gets multiple elements with the same tuple name so we look for the Condition element,
                                // searches the tuple with the element pertaining to the condition (Type) and validate if 
                                // the value (eg Type.value = s254) is the same as the condition (eg <Condition value="s254"/>)
                                // This makes sure the correct element value is copied to the els
                                if (condition != null)
                                {
                                    // Every tuple is checked and a later satisfying tuple
                                    // overwrites an earlier one, so the last match in document
                                    // order wins.
                                    foreach (XElement eTuple in instanceElements.Where(i => i.Name == tuple.Value))
                                    {
                                        // SingleOrDefault throws if one tuple holds more than one
                                        // child with the condition's name.
                                        XElement conditionSatisfied = eTuple.Elements().SingleOrDefault(i => i.Name == condition.Value);

                                        if (condition.Attribute("ContextRef")!= null)
                                        {
                                            // In ContextRef mode the condition holds when the
                                            // child's contextRef contains the condition's
                                            // ContextRef text, as an ordinal substring test. The
                                            // child's own value is ignored.
                                            if (conditionSatisfied != null && conditionSatisfied.Attribute("contextRef") != null && conditionSatisfied.Attribute("contextRef").Value.Contains(condition.Attribute("ContextRef").Value))
                                            {
                                                element = eTuple.Elements().FirstOrDefault(i => i.Name == xbrlValue);
                                            }
                                        }
                                        else
                                        {
                                            // Otherwise the child's text must equal the
                                            // condition's value attribute exactly, with case
                                            // counted.
                                            if (conditionSatisfied != null && conditionSatisfied.Value == condition.Attribute("value").Value)
                                            {
                                                element = eTuple.Elements().FirstOrDefault(i => i.Name == xbrlValue);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // With zero or one tuple of that name, the first one is used and
                                // no Condition is checked.
                                xtuple = instanceElements.FirstOrDefault(i => i.Name == tuple.Value);

                                if (xtuple != null)
                                {
                                    element = xtuple.Elements().FirstOrDefault(i => i.Name == xbrlValue);
                                }
                            }
                        }
                        else
                        {
                            // Searches only the direct children of the instance.
                            if (Context != null)
                            {
                                // Containment is a substring test, so a ContextRef of "RP" matches
                                // both "RP01" and "RP02", and the first fact in document order is
                                // taken.
                                element = instanceElements.FirstOrDefault(i => i.Name == xbrlValue && i.Attribute("contextRef") != null && i.Attribute("contextRef").Value.Contains(Context.Value));
                            }
                            else
                            {
                                element = instanceElements.FirstOrDefault(i => i.Name == xbrlValue);
                            }
                        }

                        // A fact that is missing or has empty text adds nothing, so the record is
                        // dropped at the emit check.
                        if (element != null && !String.IsNullOrEmpty(element.Value))
                        {
                            if (a.Attribute("IsDate") != null && a.Attribute("IsDate").Value == "true")
                            {
                                DateTime dt;
                                // TryParse uses the current culture. A value that does not parse
                                // is copied unchanged instead of being dropped.
                                if (!DateTime.TryParse(element.Value, out dt))
                                {
                                    elsLine += element.Value;
                                }
                                else
                                {
                                    // Written as two-digit day, two-digit month and four-digit
                                    // year, with no separators.
                                    elsLine += dt.ToString("ddMMyyyy");
                                }
                            }
                            else if (a.Attribute("Replace") != null)
                            {
                                // Other work around like replace if ExecutionProcedureStake = “R&D”
                                // the add N to els in other case add Y for els.
                                // All those special cases are driven by xbrl mapping file

                                // get value to replace
                                if (a.Attribute("ReplaceValue") != null)
                                {
                                    string replace = "";

                                    // An exact match with ReplaceValue outputs the Replace text.
                                    // If there is no match but ReplaceValue is the literal "true",
                                    // "N" is output. Any other mismatch outputs "", which leaves a
                                    // bare code that is not emitted. If ReplaceValue is missing,
                                    // nothing is appended at all.
                                    if (a.Attribute("ReplaceValue").Value == element.Value)
                                    {
                                        //replace found
                                        replace = a.Attribute("Replace").Value;
                                    }
                                    else if (a.Attribute("ReplaceValue").Value == "true")
                                    {
                                        //replace value : default to N
                                        replace = "N";
                                    }

                                    // When a tuple was used, its Condition has already chosen the
                                    // tuple and is not checked again here. Without a tuple, the
                                    // condition is tested against a direct child of the instance.
                                    if (condition != null && tuple == null)
                                    {
                                        XElement conditionSatisfied = instanceElements.FirstOrDefault(i => i.Name == condition.Value);

                                        if (conditionSatisfied != null && conditionSatisfied.Value == condition.Attribute("value").Value)
                                        {
                                            elsLine += replace;
                                        }
                                    }
                                    else
                                    {
                                        elsLine += replace;
                                    }
                                }
                            }
                            else if (condition != null && tuple == null)
                            {
                                // Same direct-child test as in the replace branch. The first child
                                // with the condition's name decides, and its text must equal the
                                // value attribute exactly.
                                XElement conditionSatisfied = instanceElements.FirstOrDefault(i => i.Name == condition.Value);

                                if (conditionSatisfied != null && conditionSatisfied.Value == condition.Attribute("value").Value)
                                {
                                    elsLine += element.Value;
                                }
                            }
                            else
                            {
                                elsLine += element.Value;
                            }
                        }
                    }
                }

                // A record holding only its code adds nothing. The SCC and OBC codes are never
                // written by this method, even when a value was found.
                string eName = eCode.Value.Replace("\n", "").Trim();

                if (elsLine != ("^" + eName) && eName != "SCC" && eName != "OBC")
                {
                    sb.Append(elsLine);
                }
            }

            sb.Append("^ZZZ");

            return sb.ToString();
        }

        private static string getElementName(XElement item)
        {
            string elementName = string.Empty;

            XElement elementUniqueID = item.Element("UniqueID");
            
            if (elementUniqueID != null)
            {
                elementName = elementUniqueID.Value;
            }

            return elementName;
        }

        private static string getContextValueFromItem(XElement item)
        {
            string contextValue = string.Empty;
            XAttribute attributeContextRef = null;

            attributeContextRef = item.Element("XBRL").Attribute("ContextRef");          
           
            if (attributeContextRef != null)
            {
                contextValue = attributeContextRef.Value;
            }
            else
            {
                XElement eContextValue = item.Element("ContextID");
                if (eContextValue != null)
                {
                    contextValue = eContextValue.Value;
                }
            }

            return contextValue;
        }

        /// <summary>
        /// Generate ELS file method using 'FormObject'
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="mapping"></param>
        /// <param name="FormType"></param>
        /// <param name="items"></param>
        /// <returns></returns>
        public string GenerateElsFileUsingMappingType2(XElement instance, XElement mapping, string FormType, IEnumerable<XElement> items)
        {
            // Output is framed with "^AWR" plus the form type and "^ZZZ", like type 1, but the
            // items come from the deserialized FormObject in its ItemList order.
            StringBuilder sb = new StringBuilder();
            sb.Append("^AWR" + FormType);

            XmlSerializer XmlSerializer = new XmlSerializer(typeof(FormObject));

            // Deserialization happens on every call, so the mapping XML must match the FormObject
            // shape or XmlSerializer throws InvalidOperationException.
            FormObject formObject = (FormObject)XmlSerializer.Deserialize(new StringReader(mapping.ToString()));

            IEnumerable<XElement> instanceElements = instance.Elements();

            for (int i = 0; i < formObject.ItemList.Count; i++)
            {
                FormObject.Item formItem = formObject.ItemList[i];

                // Only direct children of the instance are searched, by full expanded name
                // including the namespace, and the first match wins. Context is not considered in
                // this mapping type.
                XElement element = instanceElements.FirstOrDefault(e => e.Name == formItem.UniqueID);

                string elsLine = "^" + formItem.ELS.Trim();

                if (element != null && !String.IsNullOrEmpty(element.Value))
                {
                    string elsValue = element.Value;

                    DateTime dt;

                    // IsDate is numeric, and any non-zero value turns on date formatting. A value
                    // that cannot be parsed is kept as it is.
                    if (formItem.IsDate != 0)
                    {
                        if (DateTime.TryParse(elsValue, out dt))
                        {
                            elsValue = dt.ToString("ddMMyyyy");
                        }
                    }

                    foreach (FormObject.ConditionItem condItem in formItem.ConditionItemList)
                    {

                    }

                    if (formItem.ReplaceItemList != null && formItem.ReplaceItemList.Count > 0)
                    {
                        // The comparison ignores case and the first matching entry wins. For
                        // example, entries (Key "Y", Value "true") turn a fact value of "TRUE"
                        // into "Y".
                        FormObject.ReplaceItem replaceItem = formItem.ReplaceItemList.Where(r => String.Compare(r.Value, elsValue, true) == 0).FirstOrDefault();

                        if (replaceItem != null)
                        {
                            elsValue = replaceItem.Key;
                        }
                    }

                    elsLine += elsValue;

                    string eName = formItem.ELS.Replace("\n", "").Trim();

                    // SCC and OBC records are suppressed, and so is any record left empty because
                    // its replacement Key is "".
                    if (elsLine != ("^" + eName) && eName != "SCC" && eName != "OBC")
                    {
                        sb.Append(elsLine);
                    }
                }
            }

            sb.Append("^ZZZ");

            return sb.ToString();
        }
                            

        //<summary>
        //	Generate els file from eprefill xml (mapping type 3)
        //</summary>
        //<param name="instance"></param>
        //<param name="mapping"></param>
        //<param name="FormType"></param>
        public string GenerateElsFileUsingMappingType3(XElement instance, XElement mapping, string FormType)
        {
            // Context structures are parsed from the instance so that each fact's contextRef can
            // be checked against the context the mapping names for the item.
            ContextStructureList csListFromResponse = new ContextStructureList(instance);

            StringBuilder sb = new StringBuilder();
            // With an empty FormType both the "^AWR" header and the "^ZZZ" trailer are left out,
            // and only the records are returned.
            if (!string.IsNullOrEmpty(FormType))
            {
                sb.Append("^AWR" + FormType);
            }

            List<string> elsValues = new List<string>();

            XmlSerializer XmlSerializer = new XmlSerializer(typeof(FormObject));

            FormObject formObject = (FormObject)XmlSerializer.Deserialize(new StringReader(mapping.ToString()));
            ContextStructureList csListFromMapping = ContextStructureList.GetContextStructureFromFormObjectContextList(formObject.ContextList);

            IEnumerable<XElement> instanceElements = instance.Elements();

            for (int itemIndex = 0; itemIndex < formObject.ItemList.Count; itemIndex++)
            {
                FormObject.Item formItem = formObject.ItemList[itemIndex];

                // An item whose ContextID matches no mapping context label (case-insensitive) gets
                // null here, and the fact is then matched by name alone.
                ContextStructure csFromFormItem = csListFromMapping.Where(cs => 0 == String.Compare(cs.Label, formItem.ContextID, true)).FirstOrDefault();

                // The fact's contextRef is looked up among the instance contexts and compared with
                // the item's mapping context through IsContextMatched. The first fact with both
                // the right name and a matching context is used.
                XElement element = instanceElements.FirstOrDefault(e => e.Name == formItem.UniqueID &&
                                                                        (csFromFormItem == null || csFromFormItem.IsContextMatched(csListFromResponse.Where(cs => e.Attribute("contextRef") != null && 0 == String.Compare(cs.Label, e.Attribute("contextRef").Value, true)).FirstOrDefault(), csFromFormItem.IgnoreMatchingValue)));

                if (element != null && !String.IsNullOrEmpty(element.Value))
                {
                    string elsValue = element.Value;

                    DateTime dt;
                    if (formItem.IsDate != 0)
                    {
                        if (DateTime.TryParse(elsValue, out dt))
                        {
                            // DateTimeStringFormat from the mapping overrides the default
                            // day-month-year format when it is set.
                            elsValue = dt.ToString(string.IsNullOrEmpty(formItem.DateTimeStringFormat) ? "ddMMyyyy" : formItem.DateTimeStringFormat);
                        }
                        else if (DateTime.TryParseExact(elsValue, @"yyyy-MM-ddTHH.mm.ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                        {
                            elsValue = dt.ToString(string.IsNullOrEmpty(formItem.DateTimeStringFormat) ? "ddMMyyyy" : formItem.DateTimeStringFormat);
                        }
                    }

                    foreach (FormObject.ConditionItem condItem in formItem.ConditionItemList)
                    {

                    }

                    if (formItem.ReplaceItemList != null && formItem.ReplaceItemList.Count > 0)
                    {
                        FormObject.ReplaceItem replaceItem = formItem.ReplaceItemList.Where(r => String.Compare(r.Value, elsValue, true) == 0).FirstOrDefault();

                        if (replaceItem != null)
                        {
                            elsValue = replaceItem.Key;
                        }
                    }

                    string eName = formItem.ELS.Replace("\n", "").Trim();
                   
                    // Items that share a record code are merged into a single record at the
                    // position where that code first appeared. For example, values "Foo" and "Bar"
                    // under code ABC give "^ABCFoo Bar" when ConcatenateString is empty.
                    int index = ELSIndex(elsValues, eName);
                    if (index >= 0)
                    {
                        elsValues[index] = elsValues[index] + (string.IsNullOrEmpty(formItem.ConcatenateString) ? " " : formItem.ConcatenateString) + elsValue;
                    }
                    else
                    {
                        elsValues.Add("^" + eName + elsValue);
                    }
                }
            }

            foreach (string elsValue in elsValues)
            {
                sb.Append(elsValue);
            }

            if (!string.IsNullOrEmpty(FormType))
            {
                sb.Append("^ZZZ");
            }

            return sb.ToString();
        }

        //<summary>
        //	Generate els file from eprefill xml (mapping type 4)
        //</summary>
        //<param name="instance"></param>
        //<param name="mapping"></param>
        //<param name="FormType"></param>
        //<param name="existingELS"></param>
        public string GenerateElsFileUsingMappingType4(XElement instance, XElement mapping, string FormType, string existingELS = "")
        {
            // Facts are walked in document order, and each mapping item may fill a record only
            // once per pass. When a fact matches an item that is already used, a repeated group
            // has begun: this pass writes its records and then calls itself on the rest of the
            // instance. Each level adds its own header, a line break separates the levels, and
            // only the last level adds "^ZZZ".
            ContextStructureList csListFromResponse = new ContextStructureList(instance);

            // Records from earlier recursion levels come in through existingELS, and this level's
            // output is appended to them.
            StringBuilder sb = new StringBuilder(existingELS);
            if (!string.IsNullOrEmpty(FormType))
            {
                sb.Append("^AWR" + FormType);
            }

            List<string> elsValues = new List<string>();

            XmlSerializer XmlSerializer = new XmlSerializer(typeof(FormObject));

            FormObject formObject = (FormObject)XmlSerializer.Deserialize(new StringReader(mapping.ToString()));
            ContextStructureList csListFromMapping = ContextStructureList.GetContextStructureFromFormObjectContextList(formObject.ContextList);

            List<XElement> instanceElements = instance.Elements().ToList();

            string transitionElementName = string.Empty;
            string lastUsedContext = string.Empty;
            // Copying the root and then removing its nodes keeps the root's name and attributes,
            // including namespace declarations, in an element with no children. Facts added later
            // are copied, because XContainer.Add clones any element that already has a parent, so
            // instance itself is never changed.
            XElement remainingInstance = new XElement(instance);
            remainingInstance.RemoveNodes();

            for (int eIndex = 0; eIndex < instanceElements.Count(); eIndex++)
            {
                XElement sItem = instanceElements[eIndex];
                // Once the transition point is set, every later fact is carried into the next
                // pass. It is also still matched against unused items in this pass.
                if (!string.IsNullOrEmpty(transitionElementName))
                {
                    remainingInstance.Add(sItem);
                }

                // The contextRef is compared with context labels with case counted. A fact without
                // contextRef gets null and is then matched by name only.
                ContextStructure csFromElement = csListFromResponse.FirstOrDefault(cs => cs.Label == sItem.Attribute("contextRef")?.Value); // All S-XBRL items must have a Context Element. Null Label covered

                // More than one mapping item can match the same fact, for example the same name
                // under different contexts, and each unused one produces its own record.
                List<FormObject.Item> formItems = formObject.ItemList.Where(item => item.UniqueID == sItem.Name &&
                                                                                    (csFromElement == null ||  //For element without context reference eg. Corporation.OngoingExistingCompany
                                                                                     csFromElement.IsContextMatched(csListFromMapping.Where(e => e.Label != null && item.ContextID != null && 0 == String.Compare(e.Label, item.ContextID, StringComparison.CurrentCultureIgnoreCase)  
                                                                                                                                            ).FirstOrDefault(), csFromElement.IgnoreMatchingValue))).ToList();

                if (formItems.Any())
                {
                    foreach (FormObject.Item formItem in formItems)
                    {
                        if (formItem.Used)
                        {
                            // Only the first repeated hit in a pass sets the transition point. Its
                            // name and context decide where the next pass's copied prefix ends.
                            if (String.IsNullOrEmpty(transitionElementName))
                            {
                                transitionElementName = sItem.Name.LocalName;
                                lastUsedContext = sItem.Attribute("contextRef")?.Value;
                                remainingInstance.Add(sItem);
                            }
                        }
                        else
                        {
                            // A fact with empty text writes no record, but the item is still
                            // marked used, so a later fact of the same kind will start a new
                            // group.
                            if (!string.IsNullOrEmpty(sItem.Value))
                            {
                                this.SetELSValues(sItem, formItem, elsValues);
                            }
                            formItem.Used = true;
                        }
                    }
                }
                else if (string.IsNullOrEmpty(transitionElementName))
                {
                    // Facts before the transition point that match no item are kept for the next
                    // pass, so unmatched elements such as contexts stay available there.
                    remainingInstance.Add(sItem);
                }
            }

            // Items with a TargetXPath are also resolved against the whole instance of this level,
            // whether or not they are marked used. XPathSelectElement takes the first node that
            // matches.
            List<FormObject.Item> formItemWithXPath = formObject.ItemList.Where(i => !string.IsNullOrEmpty(i.TargetXPath)).ToList();

            if (formItemWithXPath.Any())
            {
                // No extra alias is passed, so XPath prefixes are limited to "root", "xbrli" and
                // the prefixes declared on the instance root.
                XmlNamespaceManager nsXbrl = GetXbrlNamespaceManager(instance, null);

                foreach (FormObject.Item formItem in formItemWithXPath)
                {
                    XElement sItem = instance.XPathSelectElement(formItem.TargetXPath, nsXbrl);
                    if (sItem != null)
                    {
                        this.SetELSValues(sItem, formItem, elsValues);
                    }
                }
            }

            foreach (string elsValue in elsValues)
            {
                sb.Append(elsValue);
            }

            // Clears the flags on this call's FormObject only. Each recursive call deserializes
            // its own copy from mapping.
            foreach (FormObject.Item formItem in formObject.ItemList)
            {
                formItem.Used = false;
            }

            if (!string.IsNullOrEmpty(transitionElementName))
            {
                // The child instance starts with those facts that come before the first one
                // sharing the transition name or context and are not already, by deep equality, in
                // remainingInstance. The carried-over facts follow them. If the transition fact
                // has no contextRef, lastUsedContext is null and the copy also stops at the first
                // fact without a contextRef.
                XElement childInstance = new XElement(instance);
                childInstance.RemoveNodes();

                // stop at the transition element or its context, otherwise the recursion would not end.
                // Unmatched elements are already in remainingInstance and are not copied twice.
                foreach (XElement eleInRemainingInsatnce in instanceElements)
                {
                    if (eleInRemainingInsatnce.Name.LocalName == transitionElementName || eleInRemainingInsatnce.Attribute("contextRef")?.Value == lastUsedContext)
                        break;
                    if (!remainingInstance.Elements().Contains(eleInRemainingInsatnce, XNode.EqualityComparer))
                        childInstance.Add(eleInRemainingInsatnce);
                }

                foreach (XElement remElement in remainingInstance.Elements())
                {
                    childInstance.Add(remElement);
                }

                // AppendLine adds Environment.NewLine, so each repeated group's records start on a
                // new line in the combined output.
                sb.AppendLine("");
                // The recursion ends at the first pass in which no fact matches an item that is
                // already used.
                return this.GenerateElsFileUsingMappingType4(childInstance, mapping, FormType, sb.ToString());
            }
            else
            {
                if (!string.IsNullOrEmpty(FormType))
                {
                    sb.Append("^ZZZ");
                }
                return sb.ToString();
            }
                        
        }

        /// <summary>
        /// Formats a single fact into a record and merges it into elsValues. Type 4 uses it for
        /// both the document-order pass and the XPath pass. Unlike type 3, the fact text is trimmed
        /// before date parsing and replacement.
        /// </summary>
        private void SetELSValues(XElement sItem, FormObject.Item formItem, List<string> elsValues)
        {
            string elsValue = sItem.Value.Trim();

            DateTime dt;
            if (formItem.IsDate != 0)
            {
                // Parsing with the current culture is tried first, and the exact pattern with
                // dotted time parts is only tried when that fails. If both fail the trimmed text
                // is kept.
                if (DateTime.TryParse(elsValue, out dt))
                {
                    elsValue = dt.ToString(string.IsNullOrEmpty(formItem.DateTimeStringFormat) ? "ddMMyyyy" : formItem.DateTimeStringFormat);
                }
                // the format is derived from the XBRL mapping file
                else if (DateTime.TryParseExact(elsValue, @"yyyy-MM-ddTHH.mm.ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                {
                    elsValue = dt.ToString(string.IsNullOrEmpty(formItem.DateTimeStringFormat) ? "ddMMyyyy" : formItem.DateTimeStringFormat);
                }
            }

            foreach (FormObject.ConditionItem condItem in formItem.ConditionItemList)
            {

            }

            if (formItem.ReplaceItemList != null && formItem.ReplaceItemList.Count > 0)
            {
                // Case-insensitive, first match wins. The Key can replace any value, including a
                // formatted date.
                FormObject.ReplaceItem replaceItem = formItem.ReplaceItemList.Where(r => String.Compare(r.Value, elsValue, true) == 0).FirstOrDefault();

                if (replaceItem != null)
                {
                    elsValue = replaceItem.Key;
                }
            }

            string eName = formItem.ELS.Replace("\n", "").Trim();

            // A code that is already present has the value appended to that record, using
            // ConcatenateString or a single space. A new code is added at the end of the list.
            int index = ELSIndex(elsValues, eName);
            if (index >= 0)
            {
                elsValues[index] = elsValues[index] + (string.IsNullOrEmpty(formItem.ConcatenateString) ? " " : formItem.ConcatenateString) + elsValue;
            }
            else
            {
                elsValues.Add("^" + eName + elsValue);
            }
        }

        /// <summary>
        /// Returns the index of the first entry that begins with "^" plus the name, or -1 if there
        /// is none. Matching is by prefix, so with ["^ABCx"] the name "AB" also returns 0.
        /// </summary>
        private int ELSIndex(List<string> elsValues, string elsName)
        {
            for (int i = 0; i < elsValues.Count; i++)
            {
                if (elsValues[i].StartsWith("^" + elsName))
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// The element names are not checked: the text of the first child of the context's first
        /// child is returned. A missing context or a missing level at either step gives "".
        /// </summary>
        private string GetContextValue(XElement context)
        {
            if (context == null)
            {
                return "";
            }

            if (context.Elements() != null && context.Elements().Count() > 0)
            {
                XElement entityContext = context.Elements().FirstOrDefault();

                if (entityContext != null)
                {
                    XElement entityIdentifier = entityContext.Elements().FirstOrDefault();

                    if (entityIdentifier != null)
                    {
                        return entityIdentifier.Value;
                    }
                }
            }

            return "";
        }

        /// <summary>
        /// Reads period/startDate in the XBRL instance namespace, parses it with the current
        /// culture and formats it as day, month, year. A context without a startDate, or one that
        /// does not parse, gives "".
        /// </summary>
        private string GetStartDate(XElement context)
        {
            if (context == null)
            {
                return "";
            }

            if (context.Elements() != null && context.Elements().Count() > 0)
            {
                XElement contextPeriod = context.Element("{http://www.xbrl.org/2003/instance}period");

                if (contextPeriod != null)
                {
                    XElement contextStartDate = contextPeriod.Element("{http://www.xbrl.org/2003/instance}startDate");

                    DateTime dt;
                    if (contextStartDate != null && DateTime.TryParse(contextStartDate.Value, out dt))
                    {
                        return dt.ToString("ddMMyyyy");
                    }
                }
            }

            return "";
        }

        /// <summary>
        /// Same steps as GetStartDate but reads endDate. A value that cannot be parsed gives ""
        /// instead of the raw text.
        /// </summary>
        private string GetEndDate(XElement context)
        {
            if (context == null)
            {
                return "";
            }

            if (context.Elements() != null && context.Elements().Count() > 0)
            {
                XElement contextPeriod = context.Element("{http://www.xbrl.org/2003/instance}period");

                if (contextPeriod != null)
                {
                    XElement contextEndDate = contextPeriod.Element("{http://www.xbrl.org/2003/instance}endDate");

                    DateTime dt;
                    if (contextEndDate != null && DateTime.TryParse(contextEndDate.Value, out dt))
                    {
                        return dt.ToString("ddMMyyyy");
                    }
                }
            }

            return "";
        }

        /// <summary>
        /// A plain record holder with settable properties. The parameterless constructor sets the
        /// two string lists to "", while the other constructors leave them null unless they are
        /// copied.
        /// </summary>
        public class ElsData
        {
            public ElsData()
            {
                UsedInConditionsFor = string.Empty;
                UsedForIds = string.Empty;
            }

            public ElsData(ElsData fromData)
            {
                // Copying from null leaves every property at its default: zeros, and null strings
                // rather than "".
                if (fromData != null)
                {
                    Index = fromData.Index;
                    Tag = fromData.Tag;
                    Value = fromData.Value;
                    Read = fromData.Read;
                    NoOfOccurrence = fromData.NoOfOccurrence;
                    UsedInConditionsFor = fromData.UsedInConditionsFor;
                    UsedForIds = fromData.UsedForIds;
                }
            }

            /// <summary>
            /// Only Value is set. Tag and the two string properties stay null.
            /// </summary>
            public ElsData(string valueFromMapping)
            {
                Value = valueFromMapping;
            }

            public int Index { get; set; }
            public string Tag { get; set; }
            public string Value { get; set; }
            public int Read { get; set; }
            public int NoOfOccurrence { get; set; }
            public string UsedInConditionsFor { get; set; }
            public string UsedForIds { get; set; }
        }

        /// <summary>
        /// Builds a namespace manager for XPath over an XBRL instance. Returns null when xbrl is
        /// null.
        /// </summary>
        public static XmlNamespaceManager GetXbrlNamespaceManager(XElement xbrl, string extraDefaultNameSpaceAlias)
        {
            XmlNamespaceManager xmlns;
            if (xbrl != null)
            {
                xmlns = new XmlNamespaceManager(new NameTable());

                // "root" and "xbrli" are both bound to the root element's namespace, so either
                // prefix can be used for root-level names in XPath.
                xmlns.AddNamespace("root", xbrl.Name.NamespaceName);
                xmlns.AddNamespace("xbrli", xbrl.Name.NamespaceName);

                // Every root attribute except the default xmlns is registered, with its local name
                // as prefix and its value as URI. A declaration such as xmlns:abc therefore
                // becomes the prefix abc.
                foreach (XAttribute eNS in xbrl.Attributes())
                {
                    if (eNS.Name.LocalName != "xmlns")
                    {
                        xmlns.AddNamespace(eNS.Name.LocalName, eNS.Value);
                    }
                    // An alias that already matches an attribute's local name, ignoring case, is
                    // not added again.
                    if (string.Compare(eNS.Name.LocalName, extraDefaultNameSpaceAlias, StringComparison.CurrentCultureIgnoreCase) == 0)
                    {
                        extraDefaultNameSpaceAlias = null;
                    }
                }

                // A leftover alias is bound to the root namespace, which gives a usable prefix for
                // a default namespace that XPath cannot address without one.
                if (!string.IsNullOrEmpty(extraDefaultNameSpaceAlias))
                {
                    xmlns.AddNamespace(extraDefaultNameSpaceAlias, xbrl.Name.NamespaceName);
                }
            }
            else
            {
                xmlns = null;
            }

            return xmlns;
        }
        }
}
