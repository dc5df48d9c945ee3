/*
 * Turns a flat list of tagged text lines into a DataObject of items, contexts and tuples by
 * walking an XML mapping template taken from the assembly's resources. PopulateRequest is the
 * entry point: it cuts out the lines for one form or schedule and adds derived tags. It then picks
 * a template name by return type and year, deserializes the template into a FormObject and runs
 * ProceedRoot, ProceedTuple and PopulateContext in that order. Each line becomes a record with a
 * three-character tag, a value and an occurrence number. The steps change Read and used-for
 * markers on these records, so later lookups skip data already used. The public sTemplateYear
 * field selects the resource set that templates and code tables come from, so it must be set
 * before they load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Xml.Serialization;
using SBRLibrary;
using System.IO;
using System.Xml.Linq;
using System.Globalization;
using Common;
using Common.Logger;
using static SBRMapping.MappingHelper;

namespace SBRMapping
{
    public class MappingHelperService
    {
        /// <summary>
        /// Supplies ReadElsData, which PopulateRequest uses to split the raw input into the line
        /// list that every later step works on.
        /// </summary>
        private readonly MappingHelper _mappingHelper;
        /// <summary>
        /// Year suffix of the resource set SBRMapping.TemplateFile-&lt;year&gt;. PopulateRequest
        /// overwrites it from the ABB tag on each call. When that leaves it empty,
        /// GetMappingTemplateFromResourceFile fills it with the current financial year, and later
        /// lookups on this instance keep using that value.
        /// </summary>
        public string sTemplateYear;

        /// <summary>
        /// Country code table parsed from the CountryCode template. It is reset at the start of
        /// every PopulateRequest and reloaded before any item is mapped, so it matches the year
        /// just read.
        /// </summary>
        private XElement xCountry;

        /// <summary>
        /// Only stores the helper; the template year and the code tables are set per call by
        /// PopulateRequest.
        /// </summary>
        public MappingHelperService(MappingHelper mappingHelper)
        {
            _mappingHelper = mappingHelper;
        }

        /// <summary>
        /// Lookup of form names and client types. GetMappingTemplateName reads form names from it
        /// and ClientTypeByMainFormType reads client types.
        /// </summary>
        readonly FormTypes formType = new FormTypes();
        /// <summary>
        /// Builds one DataObject for the form or schedule whose lines begin at iStartIndex. It
        /// returns null, with formObject also null, when the slice is empty, no template resolves,
        /// or no item is produced. requestType is in-out: an RE return sets it from the BFK tag,
        /// and GetFormType may replace it from the form type table. An empty sSchedule means a main
        /// form whose template is found from the AWR tag; a schedule name is used directly as the
        /// template name.
        /// </summary>
        public DataObject PopulateRequest(int iStartIndex, string sScheduleTag, string sEData, string sABN, ref string requestType, string sSchedule, int iParentOccurrence, out FormObject formObject)
        {
            XElement xMainPrinciple = null;
            xCountry = null;
            XElement xActivity = null;
            XElement xTrustEx = null;
            XElement xTransactionType = null;
            XElement xCurrency = null;
            var sTemplateName = string.Empty;
            var obDataObject = new DataObject();
            var arrlDataObjectItemList = new List<DataObject.Item>();
            var arrlDataObjectContextItemList = new List<ContextItem>();
            var arrlDataObjectTupleItemList = new List<DataObject.TupleItem>();
            // Full list of raw lines. Each line is a three-character tag followed by its value,
            // which is how ReadElsValue and GetValueFromElsList read it.
            var arrELSdata = _mappingHelper.ReadElsData(sEData);

            // The AWR value is the main return type. It decides the tag defaults, the request
            // type, the date overrides and the standalone flag below.
            var mainFormType = GetValueFromElsList(arrELSdata, "AWR");
            // Adds missing tags to the full list before anything is read from it, so the slice and
            // the entity values taken below can see them.
            CheckMissingELSTags(sABN, mainFormType, sSchedule, arrELSdata);
            // For an RE return, an empty BFK value makes the request an Add and any BFK value
            // makes it a Remove. Other return types leave requestType as passed.
            if (mainFormType == "RE")
            {
                if (string.IsNullOrEmpty(GetValueFromElsList(arrELSdata, "BFK")))
                {
                    requestType = "Add";
                }
                else
                {
                    requestType = "Remove";
                }
            }
            var postProcessor = MappingPreProcessor.Instance;

            // Takes only the lines of this form or schedule. An empty result means there is
            // nothing to map, so both outputs are null.
            var elsDataList = ReadScheduleData(arrELSdata, iStartIndex, sScheduleTag);
            if (elsDataList.Count == 0)
            {
                formObject = null;
                return null;
            }

            // Sets the year before the first template load below, because the resource set name is
            // built from it.
            sTemplateYear = GetValueFromElsList(arrELSdata, "ABB");
            if (xCountry == null)
            {
                xCountry = System.Xml.Linq.XElement.Parse(GetMappingTemplateFromResourceFile("CountryCode"));
            }
            // Adds a DSD line with today's date in yyyy-MM-dd form when the slice has none.
            // Inserting at index 1 keeps the first line in front.
            if (elsDataList.FirstOrDefault(i => i.StartsWith("DSD")) == null)
                elsDataList.Insert(1, "DSD" + string.Format("{0:yyyy-MM-dd}", DateTime.Now));

            var sEntityName = GetValueFromElsList(arrELSdata, "EBN");
            // Template names on this path are resolved with isAgent true, so the forms that take
            // an _Agent suffix get it, and activity statements get an RSD date default.
            var sIsAgent = true;
            if (string.IsNullOrEmpty(sSchedule))
            {
                // GetFormType picks the template name from AWR and adds derived lines such as
                // period dates to elsDataList; requestType may change here too.
                sTemplateName = GetFormType(sEData, ref requestType, arrELSdata, sIsAgent, elsDataList, xCountry);
            }
            else
            {
                // A schedule gets the first eleven lines of the full input, placed after the
                // slice's first line, so entity tags are mapped with it. GetRange throws
                // ArgumentException when the input has fewer than eleven lines.
                var lEntityTags = arrELSdata.GetRange(0, 11);
                elsDataList.InsertRange(1, lEntityTags);
                // Adds period dates from ABB and the Z01 total to the schedule lines, as
                // GetFormType does for CTR-style main forms.
                ValidateElsDataForCTR(elsDataList);
                sTemplateName = sSchedule;
                xCountry = System.Xml.Linq.XElement.Parse(GetMappingTemplateFromResourceFile("CountryCode"));
                // Only the IDS schedule loads the activity, trust exemption, transaction type and
                // currency tables. Template items that use AccEveCode, TransactionType or Currency
                // need these tables, and they stay null on every other path.
                if (sSchedule == "IDS")
                {
                    xActivity = System.Xml.Linq.XElement.Parse(GetMappingTemplateFromResourceFile("ActivityCode"));
                    xTrustEx = System.Xml.Linq.XElement.Parse(GetMappingTemplateFromResourceFile("TrustexemptionCode"));
                    xTransactionType = System.Xml.Linq.XElement.Parse(GetMappingTemplateFromResourceFile("TransactionType"));
                    xCurrency = System.Xml.Linq.XElement.Parse(GetMappingTemplateFromResourceFile("CurrencyCode"));
                }
            }

            // For an ABB year of 2019 or later, a DIDS template name is cleared, so the lookup
            // below finds no resource and the call returns null. int.Parse throws FormatException
            // if a non-empty ABB is not a number.
            if (!string.IsNullOrEmpty(sTemplateYear) && int.Parse(sTemplateYear) >= 2019 && sTemplateName.StartsWith("DIDS"))
            {
                sTemplateName = null;
            }
            Logger.Log.Info("In PopulateRequest, template : " + sTemplateName + " requestType " + requestType);
            // A name that is not found gives null and a failed resource load gives an empty
            // string; both end the call with null outputs.
            var sTemplate = GetMappingTemplateFromResourceFile(sTemplateName);
            if (string.IsNullOrEmpty(sTemplate))
            {
                formObject = null;
                return null;
            }

            xMainPrinciple = XElement.Parse(sTemplate);
            if (string.IsNullOrEmpty(sTemplateName))
            {
                throw new TemplateMismatchException("Mapping TemplateFile is empty for requestType: " +  requestType);
            }

            // Both the slice and the full input become tagged records with occurrence numbers. The
            // slice records feed all item mapping; the full-input records are only handed to the
            // pre-processor.
            var elsData = ReadElsValue(elsDataList);
            var elsEntityVal = ReadElsValue(arrELSdata);
            // The pre-processor runs on the records before dates and items are read, so every
            // later step sees anything it changes in them.
            postProcessor.ProceedElsElements(mainFormType, sSchedule, elsEntityVal, elsData);
            // The start and end dates come from the ARA and ARB records, or from the ABB year when
            // those are absent.
            var sbrStartDate = GetStartDate(elsData, arrELSdata);
            var sbrEndDate = GetEndDate(elsData, arrELSdata);
            // An EX return uses today's date as both start and end, in ddMMyyyy form rather than
            // the yyyy-MM-dd form used elsewhere.
            if (mainFormType == "EX")
            {
                sbrStartDate = DateTime.Today.ToString("ddMMyyyy");
                sbrEndDate = sbrStartDate;
            }
            var xFormObj = new XmlSerializer(typeof(FormObject));
            formObject = (FormObject)xFormObj.Deserialize(new StringReader(xMainPrinciple.ToString()));
            // A template marked IsCurrentDate overrides every earlier date choice, including the
            // EX one, with today's date in yyyy-MM-dd form.
            if (formObject.IsCurrentDate)
            {
                sbrStartDate = DateTime.Now.ToString("yyyy-MM-dd");
                sbrEndDate = sbrStartDate;
            }
            // An AS template uses the EBN value. Any other template takes AAD when an AAD record
            // exists, even an empty one, and falls back to EBN otherwise. For an IA return, an
            // empty result is retried from AAD, which gives an empty string when no AAD record
            // exists.
            var sEntityTrustName = formObject.FormType == "AS" ? sEntityName :
                elsData.Exists(r => r.Tag == "AAD") ? elsData.Find(r => r.Tag == "AAD").Value : sEntityName;
            if (string.IsNullOrEmpty(sEntityTrustName) && mainFormType == "IA")
            {
                sEntityTrustName = elsData.Exists(r => r.Tag == "AAD") ? elsData.Find(r => r.Tag == "AAD").Value : "";
            }
            // Item occurrence numbering starts at 1 for the root pass; ProceedRoot raises it and
            // resets it as repeating items are processed.
            var iItemOccurrence = 1;
            // Root items, then tuples, then mandatory contexts are produced. The later steps
            // depend on the Read and used-for markers the earlier ones leave on the records, and
            // on the contexts already collected.
            ParseElsTags(new ELStagsParameters(sABN, mainFormType, iParentOccurrence, iItemOccurrence, sEntityTrustName, xCountry, xTrustEx, xActivity, sbrStartDate, sbrEndDate, xTransactionType, xCurrency), formObject, elsData, arrlDataObjectItemList, arrlDataObjectContextItemList, arrlDataObjectTupleItemList);
            // No root or tuple item at all means the template matched nothing, so nothing is
            // returned even if contexts were collected.
            if (arrlDataObjectItemList.Count <= 0)
            {
                formObject = null;
                return null;
            }

            obDataObject.FormType = formObject.FormType;
            obDataObject.XMLRootName = formObject.XMLRootName;
            obDataObject.XMLRootNamespace = formObject.XMLRootNamespace;
            // An EX return is always marked standalone; other returns take the template's flag.
            if (mainFormType == "EX")
            {
                obDataObject.IsStandaloneSchedule = true;
            }
            else
            {
                obDataObject.IsStandaloneSchedule = formObject.IsStandaloneSchedule;
            }
            obDataObject.RequestType = requestType;
            obDataObject.ContextList = arrlDataObjectContextItemList;
            obDataObject.ItemList = arrlDataObjectItemList;
            obDataObject.TupleItemList = arrlDataObjectTupleItemList;
            obDataObject.Units = formObject.Units;
            obDataObject.XmlnsExtraNamespaces = formObject.XmlnsExtraNamespaces;
            obDataObject.SchemaRefAttributes = formObject.SchemaRefAttributes;
            return obDataObject;
        }

        /// <summary>
        /// For main forms, where Schedule is empty, of type DA, DD, RE, AD, RN or DT, a missing 001
        /// tag is added with the ABN as its value. For TD, a missing EBN tag gets the ABN.
        /// Schedules and other types are left alone.
        /// </summary>
        private void CheckMissingELSTags(string sABN, string mainFormType, string Schedule, List<string> elsData)
        {
            if (mainFormType == "DA" ||
                mainFormType == "DD" ||
                mainFormType == "RE" ||
                mainFormType == "AD" ||
                mainFormType == "RN" ||
                mainFormType == "DT")
            {
                if (string.IsNullOrEmpty(Schedule))
                {
                    InsertELSTagIfNotFound(elsData, "001", sABN);
                }
            }
            else if (mainFormType == "TD" && string.IsNullOrEmpty(Schedule))
            {
                InsertELSTagIfNotFound(elsData, "EBN", sABN);
            }
        }

        /// <summary>
        /// Inserts at index 1 so the first line keeps its place. The check goes through
        /// GetValueFromElsList, so a tag that is present with an empty value counts as missing and
        /// gets a second line.
        /// </summary>
        private void InsertELSTagIfNotFound(List<string> elsData, string ELSTag, string ELSValue)
        {
            if (string.IsNullOrEmpty(GetValueFromElsList(elsData, ELSTag)))
            {
                elsData.Insert(1, ELSTag + ELSValue);
            }
        }

        /// <summary>
        /// The order matters: PopulateContext only adds mandatory contexts that the root and tuple
        /// passes have not already created.
        /// </summary>
        private void ParseElsTags(ELStagsParameters elStagsParameters, FormObject formObject, List<ElsData> elsValues, List<DataObject.Item> dataObjectItemList, List<ContextItem> dataObjectContextItem, List<DataObject.TupleItem> dataObjectTupleItemList)
        {
            ProceedRoot(elStagsParameters, formObject, elsValues, dataObjectItemList, dataObjectContextItem);
            ProceedTuple(elStagsParameters, formObject, elsValues, dataObjectItemList, dataObjectContextItem, dataObjectTupleItemList);
            PopulateContext(elsValues, elStagsParameters, formObject, dataObjectContextItem);
        }

        /// <summary>
        /// Walks the template's top-level items and emits at most one DataObject.Item per pass. An
        /// item whose Repeat is not 0 runs again by stepping the index back, with IItemOccurrence
        /// raised each time, until no unread record of its tag is left. Example: AAA records at
        /// occurrences 1 and 2 give two passes that use them up, and the counter is reset to 1
        /// after the second. A third pass then finds no unread AAA and moves on to the next item.
        /// </summary>
        private void ProceedRoot(ELStagsParameters elStagsParameters, FormObject formObject, List<ElsData> elsValues, ICollection<DataObject.Item> dataObjectItemList, List<ContextItem> dataObjectContextItem)
        {
            for (var iItemIndex = 0; iItemIndex < formObject.ItemList.Count; iItemIndex++)
            {
                var formObjectItem = formObject.ItemList[iItemIndex];
                ElsData els;
                var sAmendValue = string.Empty;
                var isRestrict = false;
                var sCustomContext = string.Empty;
                var sCustomIdentity = string.Empty;
                var sCountryCode = string.Empty;
                var sActivityCode = string.Empty;
                var sContextDes = string.Empty;
                var sTransactionType = string.Empty;
                var sCurrencyCode = string.Empty;

                // Items with conditions get their record and any computed value from
                // ProceedRootConditions. Others take the first unread record of their tag,
                // whatever its occurrence.
                if (formObjectItem.ConditionItemList.Count != 0)
                {
                    els = ProceedRootConditions(elStagsParameters, elsValues, formObjectItem, ref isRestrict, ref sAmendValue);
                }
                else
                {
                    els = elsValues.Find(r => r.Tag == formObjectItem.ELS && r.Read == 0);
                    // An item without conditions is skipped when it has no unread record and
                    // either has no default value or repeats. A non-repeating item with a default
                    // value is still emitted from that default.
                    isRestrict = els == null && (string.IsNullOrEmpty(formObjectItem.DataValue) || !string.IsNullOrEmpty(formObjectItem.DataValue) && formObjectItem.Repeat != 0);
                }
                if (isRestrict)
                {
                    // A skipped item resets the occurrence counter, so the next template item
                    // starts counting at 1.
                    elStagsParameters.IItemOccurrence = 1;
                    continue;
                }
                // An item is emitted when it has a record, a default value or an amended value
                // from its conditions, or when it is flagged ReplaceValueEvenWhenEmpty.
                if (els != null || formObjectItem.ReplaceValueEvenWhenEmpty || !string.IsNullOrEmpty(formObjectItem.DataValue) || !string.IsNullOrEmpty(sAmendValue))
                {
                    // The value passes through replacement, ddMMyyyy date reformatting, the
                    // current-date override and the trailing /L sign rule, in that order. A
                    // CurrentDate item discards whatever the earlier steps produced.
                    var elsDataValue = els != null ? els.Value : string.Empty;
                    elsDataValue = ReplaceValue(formObjectItem, els, elsDataValue, sAmendValue);
                    elsDataValue = FormatDate(formObjectItem, elsDataValue);
                    elsDataValue = GetCurrentDate(formObjectItem, elsDataValue);
                    elsDataValue = FormatMinusValue(elsDataValue);
                    // SetIdentifier, GetCountryCode and the code lookups below may each rewrite
                    // sCustomContext. SetContextDes runs last, so for an item with ContextDes, its
                    // ContextID plus the occurrence replaces any context built before.
                    sCustomIdentity = SetIdentifier(elsValues, elStagsParameters.IItemOccurrence, elStagsParameters.SIdentifier, formObjectItem, sCustomIdentity, ref sCustomContext);
                    elsDataValue = GetCountryCode(elsValues, elStagsParameters.XCountry, formObjectItem, elsDataValue, ref sCustomContext, ref sCountryCode);
                    if (formObjectItem.UpperCaseValue == 1)
                    {
                        elsDataValue = elsDataValue.ToUpper();
                    }

                    // The activity, transaction type and currency lookups each replace a
                    // placeholder word inside the context ID. Each starts from the current custom
                    // context when there is one, so several can apply to the same ID.
                    if (formObjectItem.AccEveCode != null)
                    {
                        sCustomContext = GetActivityCode(elsValues, elStagsParameters.IItemOccurrence, elStagsParameters.XTrustEx, elStagsParameters.XActivity, formObjectItem, sCustomContext, ref sActivityCode);
                    }
                    if (formObjectItem.TransactionType != null)
                    {
                        sCustomContext = GetTransactionType(elsValues, elStagsParameters.IItemOccurrence, elStagsParameters.XTransactionType, formObjectItem, sCustomContext, ref sTransactionType);
                    }
                    if (formObjectItem.Currency != null)
                    {
                        sCustomContext = GetCurrencyCode(elsValues, elStagsParameters.IItemOccurrence, elStagsParameters.XCurrency, formObjectItem, sCustomContext, ref sCurrencyCode);
                    }

                    sCustomContext = SetContextDes(elsValues, elStagsParameters.IItemOccurrence, formObjectItem, sCustomContext, ref sContextDes);

                    // The item keeps the template's ContextID unless a custom context was built;
                    // the context list below is keyed by that same ID.
                    dataObjectItemList.Add(new DataObject.Item
                    {
                        ELS = formObjectItem.ELS,
                        UniqueID = formObjectItem.UniqueID,
                        ContextID = string.IsNullOrEmpty(sCustomContext) ? formObjectItem.ContextID : sCustomContext,
                        DataValue = elsDataValue,
                        Repeat = formObjectItem.Repeat,
                        ExtraAttributes = formObjectItem.ExtraAttributes,
                        TargetXPath = formObjectItem.TargetXPath
                    });

                    string sContextItemId;
                    if (string.IsNullOrEmpty(sCustomContext))
                    {
                        sContextItemId = formObjectItem.ContextID;
                    }
                    else
                    {
                        sContextItemId = sCustomContext;
                    }
                    // A context is created once per ID and only when the value is non-empty. Its
                    // settings come from the template context with the item's base ContextID, so a
                    // custom ID such as ContextID plus occurrence reuses the base definition.
                    // Nothing is added when the template lacks that context.
                    var contextItem = dataObjectContextItem.Find(r => r.ContextID == sContextItemId);
                    if (contextItem == null && !string.IsNullOrEmpty(elsDataValue))
                    {
                        contextItem = formObject.ContextList.FirstOrDefault(d => d.ContextID == formObjectItem.ContextID);
                        if (contextItem != null)
                        {
                            AddContext(elsValues, contextItem, dataObjectContextItem, formObjectItem, sContextItemId, sCustomIdentity, sCountryCode, sActivityCode, sContextDes, sTransactionType, sCurrencyCode, elStagsParameters);
                        }
                    }
                    // Marking the record read keeps later lookups without conditions, which ask
                    // for Read == 0, from taking it again.
                    if (els != null)
                    {
                        els.Read = 1;
                    }
                }
                // A non-repeating item is done; a repeating one steps the index back to run again
                // at the next occurrence.
                if (formObjectItem.Repeat == 0)
                {
                    continue;
                }
                iItemIndex--;
                elStagsParameters.IItemOccurrence++;
                ResetIItemOccurenceIfRequired(elStagsParameters, elsValues, formObjectItem);
            }
        }

        /// <summary>
        /// Replaces the word CurrencyCode in the context ID with the SBR child of the matching
        /// currency table row, and reports that code for the CDXY placeholder. A row matches when
        /// its first child's trimmed text equals the Currency tag's value at this occurrence.
        /// Nothing changes when ContextID lacks the word, the record is missing or no row matches;
        /// SingleOrDefault throws if two rows match.
        /// </summary>
        private string GetCurrencyCode(List<ElsData> elsValue, int iItemOccurrence, XElement xCurrency, FormObject.Item formItem, string sCustomContext, ref string sCurrencyCode)
        {
            var ACCEVE = elsValue.Find(r => r.Tag == formItem.Currency && r.NoOfOccurrence == iItemOccurrence);
            XElement userDoc = null;
            if (formItem.ContextID.Contains("CurrencyCode"))
            {
                userDoc = xCurrency.Elements().SingleOrDefault(x => x.Elements().First().Value.Trim() == ACCEVE?.Value);
            }
            if (userDoc != null)
            {
                var sbrChild = userDoc.Element("SBR");
                if (sbrChild != null)
                {
                    sCustomContext = (string.IsNullOrEmpty(sCustomContext) ? formItem.ContextID : sCustomContext).
                        Replace("CurrencyCode", sbrChild.Value);
                    sCurrencyCode = sbrChild.Value;
                }
            }
            return sCustomContext;
        }

        /// <summary>
        /// Resets the counter to 1 once a Repeat 1 item has no record of its tag at the next
        /// occurrence, so the following pass and the next template item start from 1. Other Repeat
        /// values keep counting.
        /// </summary>
        private static void ResetIItemOccurenceIfRequired(ELStagsParameters elStagsParameters, List<ElsData> elsValues, FormObject.Item formObjectItem)
        {
            var nextItem = elsValues.Find(r => r.Tag == formObjectItem.ELS && r.NoOfOccurrence == elStagsParameters.IItemOccurrence);
            if (formObjectItem.Repeat == 1 && nextItem == null)
            {
                elStagsParameters.IItemOccurrence = 1;
            }
        }

        /// <summary>
        /// Chooses the record for a conditioned root item and applies each condition in turn. It
        /// returns the chosen record or null, reports skips through isRestrict and passes computed
        /// values out through sAmendValue. It takes the first record of the item's tag not yet used
        /// by this Alias, or by UniqueID when there is no Alias, and marks it used. Repeated passes
        /// of the same item therefore walk through its records one by one.
        /// </summary>
        private ElsData ProceedRootConditions(ELStagsParameters elStagsParameters, List<ElsData> elsValue, FormObject.Item formObjectItem, ref bool isRestrict, ref string sAmendValue)
        {
            var iIndex = -1;
            ElsData elsItem = null;
            if (!string.IsNullOrEmpty(formObjectItem.Alias))
            {
                elsItem = elsValue.FirstOrDefault(r => r.Tag == formObjectItem.ELS && !r.UsedForIds.Contains(formObjectItem.Alias + "|"));
            }
            else
            {
                elsItem = elsValue.FirstOrDefault(r => r.Tag == formObjectItem.ELS && !r.UsedForIds.Contains(formObjectItem.UniqueID + "|"));
            }
            if (elsItem != null)
            {
                iIndex = elsItem.Index;
            }
            // MarkElsRecordAsUsed also raises Read, so items without conditions, which look for
            // unread records, skip this record as well.
            if (!string.IsNullOrEmpty(formObjectItem.ELS) && elsItem != null)
            {
                MarkElsRecordAsUsed(elsValue, formObjectItem, elsItem);
            }
            // Each condition looks for a record of its Key tag not yet used in conditions for this
            // item. When a record was chosen above, the condition record must share its
            // occurrence, except for Alias items that do not repeat, which may take any
            // occurrence.
            foreach (var conditionItem in formObjectItem.ConditionItemList)
            {
                ElsData els;
                if (!string.IsNullOrEmpty(formObjectItem.Alias))
                {
                    els = elsValue.Find(r =>
                    {
                        if (r.Tag == conditionItem.Key)
                        {
                            if (elsItem == null || formObjectItem.Repeat == 0 || r.NoOfOccurrence == elsItem.NoOfOccurrence)
                            {
                                return !r.UsedInConditionsFor.Contains(formObjectItem.Alias + "|");
                            }
                        }
                        return false;
                    }
                        );
                }
                else
                {
                    els = elsValue.Find(r =>
                    {
                        if (r.Tag == conditionItem.Key)
                        {
                            if (elsItem == null || r.NoOfOccurrence == elsItem.NoOfOccurrence)
                            {
                                return !r.UsedInConditionsFor.Contains(formObjectItem.UniqueID + "|");
                            }
                        }
                        return false;
                    }
                        );
                }

                if (els != null)
                {
                    // A Length or LengthOfLeftZerosRemoval function replaces the record value for
                    // the comparison. With no function, or an unknown one, the raw value is
                    // compared.
                    var valueByFunction = GetValueFromFunction(conditionItem.Function, els);
                    if (string.IsNullOrEmpty(valueByFunction))
                    {
                        valueByFunction = els.Value;
                    }

                    // The comparison target is read at occurrence 1, whatever the item's
                    // occurrence.
                    var valueToCompare = GetValuesByTarget(conditionItem, elsValue, 1);

                    // Recording the condition record as used keeps the next pass of this item from
                    // testing the same record again.
                    if (!string.IsNullOrEmpty(formObjectItem.Alias))
                    {
                        els.UsedInConditionsFor = els.UsedInConditionsFor + formObjectItem.Alias + "|";
                    }
                    else
                    {
                        els.UsedInConditionsFor = els.UsedInConditionsFor + formObjectItem.UniqueID + "|";
                    }

                    // When the record's value equals the condition text exactly, the condition
                    // passes with no keyword applied; otherwise the text is read as a keyword.
                    // SUBSTRING| and LEFTPAD| keywords carry parameters after the bar, so only
                    // their prefix is switched on.
                    if (els.Value != conditionItem.Value)
                    {
                        var sCondition = conditionItem.Value;
                        if (conditionItem.Value.StartsWith("SUBSTRING|"))
                        {
                            sCondition = "SUBSTRING|";
                        }
                        if (conditionItem.Value.StartsWith("LEFTPAD|"))
                        {
                            sCondition = "LEFTPAD|";
                        }
                        switch (sCondition)
                        {
                            case "NotNull":
                                elsItem = NotNullCondition(elsValue, els, elsItem, formObjectItem, ref isRestrict);
                                break;
                            case "SUBSTRING|":
                                elsItem = SubstringCondition(conditionItem.Value, elsValue, elsItem, formObjectItem, ref sAmendValue, ref isRestrict);
                                break;
                            case "NotNullOR":
                                elsItem = NotNullOrCondition(elsValue, conditionItem, elsItem, formObjectItem, ref isRestrict);
                                break;
                            case "Equal":
                                elsItem = EqualCondition(elsValue, els, valueByFunction, valueToCompare, elsItem, formObjectItem, ref isRestrict);
                                break;
                            case "NotEqual":
                                elsItem = NotEqualCondition(elsValue, els, valueByFunction, valueToCompare, elsItem, formObjectItem, ref isRestrict);
                                break;
                            case "GreaterThan":
                                elsItem = ConditionGreaterThan(elsValue, els, valueByFunction, valueToCompare, elsItem, formObjectItem, ref isRestrict);
                                break;
                            case "Lower":
                                elsItem = SetLower(elsValue, formObjectItem, elsItem, out sAmendValue);
                                break;
                            case "LEFTPAD|":
                                elsItem = SetLeftPad(conditionItem.Value, elsValue, elsItem, formObjectItem, ref sAmendValue, ref isRestrict);
                                break;
                            case "Upper":
                                elsItem = SetUpper(elsValue, formObjectItem, elsItem, out sAmendValue);
                                break;
                            case "MainFormType":
                                elsItem = ClientTypeByMainFormType(elStagsParameters.MainFormType, elsItem);
                                break;
                            default:
                                // Any other text containing Per is a percentage rule such as
                                // Per|0.5, computed into sAmendValue. Remaining text other than
                                // Null drops the item.
                                if (conditionItem.Value.Contains("Per"))
                                {
                                    sAmendValue = PercentageCondition(conditionItem, els, out sAmendValue);
                                }
                                else
                                {
                                    var arrCond = conditionItem.Value;
                                    if (arrCond == "Null")
                                    {
                                        elsItem = ApplyNullCondition(elsValue, formObjectItem, ref isRestrict, els, elsItem);
                                    }
                                    else
                                    {
                                        elsItem = null;
                                        isRestrict = true;
                                    }
                                }
                                break;
                        }
                    }
                    // This replaces whatever the keyword set. A non-repeating item is skipped
                    // exactly when no record remains, and for an item whose Repeat is not 0,
                    // isRestrict ends false here.
                    isRestrict = elsItem == null && formObjectItem.Repeat == 0;
                }
                else
                {
                    // With no condition record, only the computing and presence keywords apply.
                    // Keywords that compare a record value, such as Equal or NotNull, fall to the
                    // default case and drop the item.
                    var arrCond = conditionItem.Value;
                    if (conditionItem.Value.StartsWith("SUBSTRING|"))
                    {
                        arrCond = "SUBSTRING|";
                    }
                    switch (arrCond)
                    {
                        case "MainFormType":
                            elsItem = ClientTypeByMainFormType(elStagsParameters.MainFormType, elsItem);
                            break;
                        case "Operator":
                            elsItem = OperatorAddSubstract(elsValue, conditionItem, elsItem, ref sAmendValue);
                            break;
                        case "OperatorConcatenate":
                            elsItem = OperatorConcatenate(elsValue, conditionItem, elsItem, ref sAmendValue);
                            break;
                        case "Sub":
                            elsItem = AddSubstractSub(elsValue, conditionItem, elsItem, ref sAmendValue);
                            break;
                        case "NotNullOR":
                            elsItem = NotNullOrCondition(elsValue, conditionItem, elsItem, formObjectItem, ref isRestrict);
                            break;
                        case "NotNullAND":
                            sAmendValue = NotNullAndCondition(elsValue, conditionItem, sAmendValue, formObjectItem, ref elsItem, ref isRestrict);
                            break;
                        case "NotEqual":
                            // NotEqual without its condition record keeps the item only when the
                            // item has a record and a non-empty comparison target.
                            if (elsItem == null || string.IsNullOrEmpty(conditionItem.Item1))
                            {
                                elsItem = null;
                                isRestrict = true;
                            }
                            break;
                        case "Null":
                            elsItem = ApplyNullCondition(elsValue, formObjectItem, ref isRestrict, els, elsItem);
                            break;
                        default:
                            // A "SUBSTRING|sep|n" condition, reduced to "SUBSTRING|" above, takes its
                            // part from the item's own record; any other keyword drops the item.
                            if (elsItem != null && elsItem.Value != null && arrCond == "SUBSTRING|")
                            {
                                sAmendValue = Substring(conditionItem.Value, elsItem, sAmendValue);
                            }
                            else
                            {
                                elsItem = null;
                                isRestrict = true;
                            }
                            break;
                    }
                }

                // If a keyword swapped in a record other than the one picked at the start, null is
                // returned without setting isRestrict. The item can then still be emitted from a
                // default or amended value.
                if (iIndex >= 0)
                {
                    if (elsItem != null && iIndex != elsItem.Index)
                    {
                        return null;
                    }
                }

                // Stops at the first condition that drops the item; later conditions are neither
                // evaluated nor marked used.
                if (elsItem == null && isRestrict)
                {
                    break;
                }
            }
            return elsItem;
        }

        /// <summary>
        /// Parses LEFTPAD|length|char; for example, LEFTPAD|5|0 turns 42 into 00042, and a value
        /// already at least that long leaves sAmendValue untouched. An item with no ELS tag pads
        /// its default value through a new record, and an empty value drops the item. int.Parse and
        /// Convert.ToChar throw on a malformed length or a pad text longer than one character.
        /// </summary>
        private ElsData SetLeftPad(string valuePad, List<ElsData> elsValue, ElsData elsItem, FormObject.Item formItem, ref string sAmendValue, ref bool isRestrict)
        {
            var splitValue = valuePad.Split(new[] { '|' });
            var lenghtPad = int.Parse(splitValue[1]);
            var charPad = Convert.ToChar(splitValue[2]);
            if (elsItem == null && string.IsNullOrEmpty(formItem.ELS))
            {
                elsItem = new ElsData(formItem.DataValue);
            }
            if (elsItem != null && !string.IsNullOrEmpty(elsItem.Value))
            {
                if (elsItem.Value.Length < lenghtPad)
                {
                    sAmendValue = elsItem.Value.PadLeft(lenghtPad, charPad);
                }
            }
            else
            {
                elsItem = null;
                isRestrict = true;
            }
            return elsItem;
        }

        /// <summary>
        /// Raising Read and appending the id followed by a bar builds the used-for list that
        /// ProceedRootConditions checks with Contains.
        /// </summary>
        private static void MarkElsRecordAsUsed(List<ElsData> elsValue, FormObject.Item formObjectItem, ElsData elsItem)
        {
            if (elsItem != null)
            {
                elsItem.Read++;
                if (!string.IsNullOrEmpty(formObjectItem.Alias))
                {
                    elsItem.UsedForIds = elsItem.UsedForIds + formObjectItem.Alias + "|";
                }
                else
                {
                    elsItem.UsedForIds = elsItem.UsedForIds + formObjectItem.UniqueID + "|";
                }
            }
        }

        /// <summary>
        /// Parses SUBSTRING|separator|position, where the position counts from 1 and -1 means the
        /// last part. SUBSTRING|-|2 on AB-CD-EF gives CD, and -1 gives EF. When the value has fewer
        /// parts than the position, the record is returned and sAmendValue stays as it was. An item
        /// without ELS works on its default value; a missing record or an empty value drops the
        /// item.
        /// </summary>
        private static ElsData SubstringCondition(string valueSubstring, List<ElsData> elsValue, ElsData elsItem, FormObject.Item formItem, ref string sAmendValue, ref bool isRestrict)
        {
            var valueSubstringList = valueSubstring.Split('|');
            var charSubstring = Convert.ToChar(valueSubstringList[1]);
            var indexSubstring = int.Parse(valueSubstringList[2]);
            if (elsItem == null && string.IsNullOrEmpty(formItem.ELS))
            {
                elsItem = new ElsData(formItem.DataValue);
            }
            if (elsItem != null && elsItem.Value.Length >= 1)
            {
                var sValueSplit = elsItem.Value.Split(charSubstring);
                if (sValueSplit.Count() < indexSubstring)
                {
                    return elsItem;
                }
                if (indexSubstring == -1)
                {
                    sAmendValue = sValueSplit.Last();
                }
                else
                {
                    sAmendValue = sValueSplit[indexSubstring - 1];
                }
            }
            else
            {
                elsItem = null;
                isRestrict = true;
            }
            return elsItem;
        }

        /// <summary>
        /// Returns Item1 as a literal unless FunctionForTarget is ELSValue. In that case Item1 is a
        /// comma list of tags whose non-empty values at the given occurrence are joined with
        /// commas, so AAA,BBB with values 10 and 20 gives 10,20.
        /// </summary>
        private string GetValuesByTarget(FormObject.ConditionItem conditionItem, List<ElsData> elsValue, int occurrence)
        {
            if (string.IsNullOrEmpty(conditionItem.FunctionForTarget))
            {
                return conditionItem.Item1;
            }
            var functionForTarget = conditionItem.FunctionForTarget;
            if (functionForTarget == "ELSValue")
            {
                var valuesELSList = ReturnELSValuesFromELSList(conditionItem.Item1, elsValue, occurrence);
                return string.Join(",", valuesELSList);
            }
            return conditionItem.Item1;
        }

        /// <summary>
        /// Length gives the value's length as text, and LengthOfLeftZerosRemoval gives the length
        /// after stripping leading zeros. 00123 gives 5 and 3, 000 gives 3 and 0, and an empty
        /// value gives 0 for both. Other names give null, which callers treat as a signal to use
        /// the raw value.
        /// </summary>
        private string GetValueFromFunction(string function, ElsData els)
        {
            if (string.IsNullOrEmpty(function))
            {
                return null;
            }

            var value = function switch
            {
                "Length" => (string.IsNullOrEmpty(els.Value) ? 0 : els.Value.Length).ToString(),
                "LengthOfLeftZerosRemoval" => (string.IsNullOrEmpty(els.Value) ? 0 : trimLeftZeros(els.Value).Length).ToString(),
                _ => null,
            };
            return value;
        }

        private string trimLeftZeros(string str)
        {
            while (string.IsNullOrEmpty(str) == false && str.Substring(0, 1) == "0")
            {
                str = str.Substring(1);
            }
            return str;
        }

        /// <summary>
        /// Adds each mandatory template context that the root and tuple passes did not create. Its
        /// CONDESXY placeholder takes the template's DefaultContextDes and the other placeholders
        /// become empty. One Item instance is reused only to carry the ContextID, which AddContext
        /// checks for INT when it chooses the identifier.
        /// </summary>
        private static void PopulateContext(List<ElsData> elsValues, ELStagsParameters elStagsParameters, FormObject formObject,
            List<ContextItem> dataObjectContextItem)
        {
            var formObjectItem = new FormObject.Item();
            foreach (var contextItem in formObject.ContextList.Where(c => c.IsMandatory))
            {
                if (dataObjectContextItem.Find(r => r.ContextID == contextItem.ContextID) == null)
                {
                    formObjectItem.ContextID = contextItem.ContextID;
                    AddContext(elsValues, contextItem, dataObjectContextItem, formObjectItem, contextItem.ContextID,
                        string.Empty, string.Empty, string.Empty, contextItem.DefaultContextDes, string.Empty, string.Empty,
                        elStagsParameters);
                }
            }
        }

        /// <summary>
        /// When the item has ContextDes, its context becomes ContextID followed by the occurrence
        /// number; for example, CTX at occurrence 2 gives CTX2. The description is the ContextDes
        /// tag's value at that occurrence or, when that record is absent, the number itself. Items
        /// without ContextDes keep the context passed in.
        /// </summary>
        private static string SetContextDes(List<ElsData> elsValue, int iItemOccurrence, FormObject.Item formItem, string sCustomContext, ref string sContextDes)
        {
            if (formItem.ContextDes != null)
            {
                var context = elsValue.Find(r => r.Tag == formItem.ContextDes && r.NoOfOccurrence == iItemOccurrence);
                if(context != null) 
                {
                    sCustomContext = (formItem.ContextID + iItemOccurrence);
                    sContextDes = context.Value;
                }
                else
                {
                    sCustomContext = (formItem.ContextID + iItemOccurrence);
                    sContextDes = iItemOccurrence.ToString();
                }
            }
            return sCustomContext;
        }

        /// <summary>
        /// When the item names an Identifier tag and that tag's record at this occurrence differs
        /// from the default identifier, the record value becomes the identity and the context
        /// becomes ContextID plus the occurrence. Otherwise, including when the record is missing,
        /// the default identifier is used with context RP. Items without Identifier change neither.
        /// </summary>
        private static string SetIdentifier(List<ElsData> elsValue, int iItemOccurrence, string sIdentifier,
            FormObject.Item formItem, string sCustomIdentity, ref string sCustomContext)
        {
            if (formItem.Identifier != null)
            {
                var ident = elsValue.Find(r => r.Tag == formItem.Identifier && r.NoOfOccurrence == iItemOccurrence);
                if (ident != null && ident.Value != sIdentifier)
                {
                    sCustomIdentity = ident.Value;
                    sCustomContext = (formItem.ContextID + iItemOccurrence);
                }
                else
                {
                    sCustomIdentity = sIdentifier;
                    sCustomContext = "RP";
                }
            }
            return sCustomIdentity;
        }

        /// <summary>
        /// A trailing /L marks a negative amount, so 150/L becomes -150. Every /L in the text is
        /// removed, not only the last one.
        /// </summary>
        private static string FormatMinusValue(string sDataValue)
        {
            if (string.IsNullOrEmpty(sDataValue))
            {
                return sDataValue;
            }

            if (!sDataValue.EndsWith("/L"))
            {
                return sDataValue;
            }
            sDataValue = sDataValue.Replace("/L", "");
            sDataValue = "-" + sDataValue;  

            return sDataValue;
        }

        /// <summary>
        /// A CurrentDate item gets today's local date as yyyy-MM-dd or, with TimeStamp 1, the UTC
        /// time in sortable form followed by Z, as in yyyy-MM-ddTHH:mm:ssZ. The incoming value is
        /// discarded.
        /// </summary>
        private static string GetCurrentDate(FormObject.Item formItem, string sDataValue)
        {
            if (formItem.CurrentDate != 1)
            {
                return sDataValue;
            }

            if (formItem.TimeStamp != 1)
            {
                sDataValue = DateTime.Now.ToString("yyyy-MM-dd");
            }
            else
            {
                sDataValue = DateTime.UtcNow.ToString("s") + "Z";
            }
            return sDataValue;
        }

        /// <summary>
        /// Reorders an eight-digit ddMMyyyy value into yyyy-MM-dd for IsDate items. A value that
        /// already holds a dash is kept, and a value without a dash that is shorter than eight
        /// characters makes Substring throw ArgumentOutOfRangeException.
        /// </summary>
        private static string FormatDate(FormObject.Item formItem, string sDataValue)
        {
            if (formItem.IsDate != 1 || string.IsNullOrEmpty(sDataValue))
            {
                return sDataValue;
            }

            if (sDataValue.IndexOf("-", StringComparison.Ordinal) < 0)
            {
                sDataValue = sDataValue.Substring(4, 4) + "-" +
                             sDataValue.Substring(2, 2) + "-" +
                             sDataValue.Substring(0, 2);
            }
            return sDataValue;
        }

        /// <summary>
        /// Takes the item's replacement table from a named resource template when
        /// ReplaceItemListRef is set, or else from the item itself. With a table, the source value
        /// is the record value, then the amended value, then the default value (empty for
        /// conditioned items). The first key matching the source while ignoring case swaps it. An
        /// empty result falls back to the amended, default and record values in that order.
        /// Example: a table mapping Y to true turns a record y into true and leaves N unchanged.
        /// </summary>
        private string ReplaceValue(FormObject.Item formItem, ElsData elsItem, string sDataValue, string sAmendValue)
        {
            List<FormObject.ReplaceItem> replaceItemList = null;
            if (!string.IsNullOrEmpty(formItem.ReplaceItemListRef))
            {
                var replacementMap = new ReplacementMapping(GetMappingTemplateFromResourceFile(formItem.ReplaceItemListRef));
                replaceItemList = replacementMap.ReplaceItemList;
            }
            else
            {
                replaceItemList = formItem.ReplaceItemList;
            }

            if (replaceItemList.Count != 0)
            {
                sDataValue = elsItem != null ? elsItem.Value 
                    : string.IsNullOrEmpty(sAmendValue) ? formItem.ConditionItemList.Count > 0 ? string.Empty : formItem.DataValue : sAmendValue;
                if(sDataValue == null)
                {
                    sDataValue = string.Empty;
                }
                sDataValue = replaceItemList.Exists(r => r.Key.ToUpper() == sDataValue.ToUpper()) ? 
                    replaceItemList.Find(r => r.Key.ToUpper() == sDataValue.ToUpper()).Value : sDataValue;

                if (string.IsNullOrEmpty(sDataValue))
                {
                    sDataValue = !string.IsNullOrEmpty(sAmendValue) ? sAmendValue :
                        !string.IsNullOrEmpty(formItem.DataValue) ? formItem.DataValue :
                        elsItem?.Value;
                }
            }
            else
            {
                // Without a table, the amended value wins, then the default value, except that a
                // conditioned item with no record gets an empty string. With no default, the
                // record value is used.
                sDataValue = string.IsNullOrEmpty(sAmendValue) ? 
                    (string.IsNullOrEmpty(formItem.DataValue) ? elsItem.Value : 
                    (elsItem == null && formItem.ConditionItemList.Count > 0) ? string.Empty : formItem.DataValue) : sAmendValue;
            }
            return sDataValue;
        }

        /// <summary>
        /// Parses SUBSTRING|separator|position the same way as SubstringCondition, but is used when
        /// no condition record exists. It only updates sAmendValue from the item's own record and
        /// never drops the item.
        /// </summary>
        private static string Substring(string valueSubstring, ElsData elsItem, string sAmendValue)
        {
            var valueSubstringList = valueSubstring.Split('|');
            var charSubstring = Convert.ToChar(valueSubstringList[1]);
            var indexSubstring = int.Parse(valueSubstringList[2]);
            if (elsItem != null && elsItem.Value.Length >= 1)
            {
                var sValueSplit = elsItem.Value.Split(charSubstring);
                if (sValueSplit.Count() < indexSubstring)
                {
                    return sAmendValue;
                }
                if (indexSubstring == -1)
                {
                    sAmendValue = sValueSplit.Last();
                }
                else
                {
                    sAmendValue = sValueSplit[indexSubstring - 1];
                }
            }
            return sAmendValue;
        }

        /// <summary>
        /// Item1 and Item2 are comma lists of tags, and each must have at least one non-empty value
        /// at occurrence 1. Then the item's default value becomes its amended value; otherwise the
        /// item is dropped.
        /// </summary>
        private string NotNullAndCondition(List<ElsData> elsValue, FormObject.ConditionItem conditionItem, string sAmendValue, FormObject.Item formItem, ref ElsData elsItem, ref bool isRestrict)
        {
            var sItemid1 = ReturnELSValuesFromELSList(conditionItem.Item1, elsValue, 1);
            var sItemid2 = ReturnELSValuesFromELSList(conditionItem.Item2, elsValue, 1);
            if (sItemid1.Count != 0 && sItemid2.Count != 0)
            {
                sAmendValue = formItem.DataValue;
            }
            else
            {
                elsItem = null;
                isRestrict = true;
            }
            return sAmendValue;
        }

        /// <summary>
        /// Copies a template context under the given ID with the run's start and end dates. It
        /// fills the dimension placeholders CCXY, ACXY, CONDESXY, TTXY and CDXY with the country,
        /// activity, description, transaction type and currency codes found for the item. The
        /// identifier is the custom identity when one was set. Otherwise an INT context uses SAbn
        /// and other contexts use the template identifier, read from a record when it is a
        /// three-character tag.
        /// </summary>
        private static void AddContext(List<ElsData> elsValues, ContextItem contextItem, List<ContextItem> dataObjectContextItem, FormObject.Item formItem, string sContextItemId, string sCustomIdentity, string sCountryCode, string sActivityCode, string sContextDes, string sTransactionType, string sCurrencyCode, ELStagsParameters elStagsParameters)
        {
            var identifierVal = OverrideIdentifierValue(elsValues, contextItem.Identifier, elStagsParameters.SIdentifier);
            var customContext = new ContextItem();
            customContext.ContextID = sContextItemId;
            customContext.Identifier = string.IsNullOrEmpty(sCustomIdentity) ? formItem.ContextID == "INT" ? elStagsParameters.SAbn : identifierVal : sCustomIdentity;
            customContext.IdentifierType = contextItem.IdentifierType;
            customContext.Identifier2 = OverrideIdentifierValue(elsValues, contextItem.Identifier2, null);
            customContext.IdentifierType2 = contextItem.IdentifierType2;
            customContext.StartDate = elStagsParameters.SbrStartDate;
            customContext.EndDate = elStagsParameters.SbrEndDate;
            customContext.DimensionList = contextItem.DimensionList.Select(item => new DimensionItem { 
            TypedMember = item.TypedMember, 
            Key = item.Key, 
            Value = item.Value.Replace("CCXY", sCountryCode).Replace("ACXY", sActivityCode).Replace("CONDESXY", sContextDes).Replace("TTXY", sTransactionType).Replace("CDXY", sCurrencyCode) }).ToList(); customContext.IsMandatory = contextItem.IsMandatory;
            customContext.IsInstant = contextItem.IsInstant;
            customContext.IsClosing = contextItem.IsClosing;
            dataObjectContextItem.Add(customContext);
        }

        /// <summary>
        /// A three-character mapping identifier is treated as a tag and replaced by the value of
        /// the first record with that tag. Any other length, a null mapping or a missing record
        /// returns the fallback, never the mapping text itself.
        /// </summary>
        private static string OverrideIdentifierValue(List<ElsData> elsValues, string identifierFromMapping, string sIdentifier)
        {
            if (identifierFromMapping != null)
            {
                if (identifierFromMapping.Length.Equals(3))
                {
                    var context = elsValues.Find(r => r.Tag == identifierFromMapping);
                    if (context != null)
                    {
                        return context.Value;
                    }
                }
            }
            return sIdentifier;
        }

        /// <summary>
        /// Emits tuples and their items. A top-level tuple is used when it has no ELS tag or any
        /// record of its tag exists. It is listed and its items are processed, then each child
        /// tuple is listed with its items. Items may step their own index back to repeat, and
        /// Occurrence may step t back so the whole tuple runs again at the next occurrence.
        /// iOccurrence is declared outside the loop, so when it is not reset it carries over from
        /// one tuple to the next.
        /// </summary>
        private void ProceedTuple(ELStagsParameters elStagsParameters, FormObject formObject, List<ElsData> elsValue, List<DataObject.Item> dataObjectItemList, List<ContextItem> dataObjectContextItem, List<DataObject.TupleItem> dataObjectTupleItemList)
        {
            var iOccurrence = 1;
            for (var t = 0; t < formObject.TupleItemList.Count; t++)
            {
                var tupleItem = formObject.TupleItemList[t];
                var sItemId = tupleItem.ItemID;
                var sCustomIdentity = string.Empty;
                string sContextItemID = null;
                var sCustomContext = string.Empty;

                var repeatList = new List<int>();
                if (string.IsNullOrEmpty(tupleItem.ELS) || elsValue.Find(r => r.Tag == tupleItem.ELS) != null)
                {
                    // With IParentOccurrence -1, each tuple and item records the running
                    // occurrence; any other value pins them all to that parent occurrence.
                    dataObjectTupleItemList.Add(new DataObject.TupleItem
                    {
                        ParentOccurrence = elStagsParameters.IParentOccurrence == -1 ? iOccurrence : elStagsParameters.IParentOccurrence,
                        TupleIndex = t,
                        Context = tupleItem.Context,
                        ItemID = sItemId
                    });

                    for (var itemListIndex = 0; itemListIndex < tupleItem.ItemList.Count; itemListIndex++)
                    {
                        var tupleParentItem = tupleItem.ItemList[itemListIndex];
                        var sFormDefault = tupleParentItem.DataValue;
                        var sAmendValue = string.Empty;
                        var els = new ElsData();
                        // sCustomIdentity and sCustomContext are passed by reference across every
                        // item of this tuple and its children. A custom context built for one item
                        // therefore carries into later items unless a later step rewrites it.
                        iOccurrence = ProceedParentTuple(elStagsParameters, formObject, elsValue, dataObjectItemList, dataObjectContextItem, tupleParentItem, iOccurrence, els, sFormDefault, sAmendValue, tupleItem, repeatList, t, sItemId, sContextItemID, ref sCustomIdentity, ref sCustomContext, ref itemListIndex, 0, null);
                    }

                    for (var tupleListIndex = 0; tupleListIndex < tupleItem.TupleItemList.Count; tupleListIndex++)
                    {
                        var childTupleItem = tupleItem.TupleItemList[tupleListIndex];
                        var childTupleItemID = childTupleItem.ItemID; 
                        dataObjectTupleItemList.Add(new DataObject.TupleItem
                        {
                            ParentOccurrence = elStagsParameters.IParentOccurrence == -1 ? iOccurrence : elStagsParameters.IParentOccurrence,
                            ParentTupleIndex = t,
                            TupleIndex = tupleListIndex,
                            Context = childTupleItem.Context,
                            ParentTupleItemID = sItemId,
                            ItemID = childTupleItemID
                        });
                        // Child tuple items count occurrences from the parent's current value on a
                        // separate counter, so their repeats do not move the parent's iOccurrence.
                        var parentIOccurrence = elStagsParameters.IParentOccurrence == -1 ? iOccurrence : elStagsParameters.IParentOccurrence;
                        for (var itemListIndex = 0; itemListIndex < childTupleItem.ItemList.Count; itemListIndex++)
                        {
                            var tupleChildItem = childTupleItem.ItemList[itemListIndex];
                            var sAmendValue = string.Empty;
                            var sFormDefault = tupleChildItem.DataValue;
                            var childEls = new ElsData();
                            parentIOccurrence = ProceedParentTuple(elStagsParameters, formObject, elsValue, dataObjectItemList, dataObjectContextItem, tupleChildItem, parentIOccurrence, childEls, sFormDefault, sAmendValue, tupleItem, repeatList, tupleListIndex, childTupleItemID, sContextItemID, ref sCustomIdentity, ref sCustomContext, ref itemListIndex, t, sItemId);
                        }
                    }


                    // Decides whether the tuple runs again. t may be stepped back here so that the
                    // loop's increment lands on the same tuple.
                    iOccurrence = Occurrence(elsValue, tupleItem, iOccurrence, repeatList, ref t);
                }
            }
        }
        /// <summary>
        /// Only tuples with Repeat 1 repeat. If none of the tuple's item tags has an unread record
        /// at the next occurrence, the counter goes back to 1. Otherwise the tuple reruns at
        /// occurrence 2 after the first pass. After later passes it reruns only when repeatList
        /// shows that some item produced a value, and the list is then cleared. Example:
        /// non-repeating items with AAA records at occurrences 1, 2 and 3 run the tuple three times
        /// before the counter resets.
        /// </summary>
        private static int Occurrence(List<ElsData> elsValue, FormObject.TupleItem tupleItem, int iOccurrence, List<int> repeatList, ref int rootItemIndex)
        {
            if (tupleItem.Repeat != 1)
            {
                return iOccurrence;
            }
            if (FindElsItemInTuple(elsValue, tupleItem, iOccurrence) == null)
            {
                iOccurrence = 1;
                return iOccurrence;
            }
            if (iOccurrence == 1)
            {
                rootItemIndex = rootItemIndex - 1;
                iOccurrence++;
            }
            else if (iOccurrence > 1 && repeatList.Count != 0)
            {
                rootItemIndex = rootItemIndex - 1;
                iOccurrence++;
                repeatList.Clear();
            }
            else
            {
                iOccurrence = 1;
            }
            return iOccurrence;
        }

        /// <summary>
        /// Looks for an unread record at the next occurrence for any of the tuple's item tags. A
        /// tuple with no items of its own is searched through its child tuples instead, depth
        /// first, and the first hit is returned.
        /// </summary>
        private static ElsData FindElsItemInTuple(List<ElsData> elsValue, FormObject.TupleItem tupleItem, int iOccurrence)
        {
            var itemList = tupleItem.ItemList;
            if (itemList.Count == 0)
            {
                foreach (var childTopLevel in tupleItem.TupleItemList)
                {
                    var childItem = FindElsItemInTuple(elsValue, childTopLevel, iOccurrence);
                    if (childItem != null)
                    {
                        return childItem;
                    }
                }
            }

            foreach (var tpi in itemList)
            {
                var nextItem = elsValue.Find(r => r.Tag == tpi.ELS 
                && r.NoOfOccurrence == iOccurrence + 1 && r.Read == 0 && r.NoOfOccurrence > 1);
                if (nextItem != null)
                {
                    return nextItem;
                }
            }
            return null;
        }
        

        /// <summary>
        /// Maps one tuple item at the given occurrence and returns the occurrence for the next
        /// item. An unconditioned item takes an unread record of its tag at this occurrence, or
        /// else at the next one. A restricted item emits nothing. Unlike a root item, an
        /// unrestricted tuple item is always emitted or joined, even with an empty value; only its
        /// context needs a value. A Repeat 1 item steps i back to run again when an unread record
        /// exists at the next occurrence.
        /// </summary>
        private int ProceedParentTuple(ELStagsParameters elStagsParameters, FormObject formObject, List<ElsData> elsValue, List<DataObject.Item> dataObjectItemList, List<ContextItem> dataObjectContextItem, FormObject.Item formItem, int iOccurrence, ElsData elsItem, string sFormDefault, string sAmendValue, FormObject.TupleItem tupleItem, List<int> repeatList, int tupleIndex, string sItemId, string sContextItemID, ref string sCustomIdentity, ref string sCustomContext, ref int i, int parentTupleIndex, string parentTupleItemID)
        {
            var isRestrict = false;
            if (formItem.ConditionItemList.Count != 0)
            {
                elsItem = ProceedTupleConditions(elStagsParameters, elsValue, formItem, iOccurrence, elsItem, ref sFormDefault, ref sAmendValue, ref isRestrict);
            }
            else
            {
                elsItem = elsValue.Find(r => r.Tag == formItem.ELS && r.Read == 0 && r.NoOfOccurrence == iOccurrence);
                if (elsItem == null)
                {
                    elsItem = elsValue.Find(r => r.Tag == formItem.ELS && r.Read == 0 && r.NoOfOccurrence == iOccurrence + 1);
                }
            }
            if (isRestrict)
            {
                // A restricted tuple item resets the root pass's counter, not the tuple
                // occurrence, and returns the tuple occurrence unchanged.
                elStagsParameters.IItemOccurrence = 1;
                return iOccurrence;
            }
            var sDataValue = string.Empty;
            // When the item has a replacement table, ReplaceValueTuple's result stands, even an
            // empty one. Otherwise the amended value wins, then the default value, then the
            // record's value.
            sDataValue = ReplaceValueTuple(formItem, elsItem, sFormDefault, sDataValue, out var replaceItemList);
            if (replaceItemList == null || replaceItemList.Count == 0)
            {
                if(elsItem != null)
                {
                    sDataValue = string.IsNullOrEmpty(sAmendValue) ? string.IsNullOrEmpty(sFormDefault) ? elsItem.Value : sFormDefault : sAmendValue;
                }
                else
                {
                    sDataValue = string.IsNullOrEmpty(sAmendValue) ? sFormDefault : sAmendValue;
                }
            }
            sDataValue = FormatDate(formItem, sDataValue);
            sDataValue = FormatMinusValue(sDataValue);
            // The identifier lookup uses the record's own occurrence when there is a record,
            // because that record may come from the next occurrence.
            if(elsItem == null)
            {
                sCustomIdentity = SetIdentifier(elsValue, iOccurrence, elStagsParameters.SIdentifier, formItem, sCustomIdentity, ref sCustomContext);
            }
            else
            {
                sCustomIdentity = SetIdentifier(elsValue, elsItem.NoOfOccurrence, elStagsParameters.SIdentifier, formItem,
                    sCustomIdentity, ref sCustomContext);
            }
            
            sDataValue = GetCountryCode(elsValue, elStagsParameters.XCountry, formItem, sDataValue, ref sCustomContext, ref sDataValue);
            if (formItem.AccEveCode != null)
            {
                sCustomContext = GetActivityCode(elsValue, elStagsParameters.IItemOccurrence, elStagsParameters.XTrustEx, elStagsParameters.XActivity, formItem, sCustomContext, ref sDataValue);
            }
            if (formItem.TransactionType != null)
            {
                sCustomContext = GetTransactionType(elsValue, elStagsParameters.IItemOccurrence, elStagsParameters.XTransactionType, formItem, sCustomContext, ref sDataValue);
            }
            // repeatList notes that an occurrence after the first produced a value. This lets
            // Occurrence and the item repeat rule keep going past occurrence 2.
            if (tupleItem.Repeat == 1 && iOccurrence > 1 && !string.IsNullOrEmpty(sDataValue))
            {
                repeatList.Add(1);
            }
            var sContext = string.IsNullOrEmpty(sCustomContext) ? formItem.ContextID : sCustomContext;
            DataObject.Item objParentItem = null;
            // A concatenating item at occurrence 2 or later may append to the last emitted item
            // instead of adding a new one. The last item must match this record's ELS tag and this
            // item's UniqueID, tuple index, context, parent tuple index and tuple item id. The
            // texts are joined with a single space, so Line one then Line two becomes Line one
            // Line two, and an empty value adds nothing.
            if (formItem.IsConcatenate == 1 && iOccurrence > 1 && dataObjectItemList.Count > 0)
            {
                objParentItem = dataObjectItemList[dataObjectItemList.Count - 1];
            }
            sContextItemID = string.IsNullOrEmpty(sCustomContext) ? formItem.ContextID : sCustomContext;
            var contextItemUpdate = dataObjectContextItem.Find(r => r.ContextID == sContextItemID);
            // Without a record the item is not joined.
            if (formItem.IsConcatenate == 1 && objParentItem != null && objParentItem.ELS == elsItem?.Tag && objParentItem.UniqueID == formItem.UniqueID && objParentItem.TupleIndex == tupleIndex && objParentItem.ContextID == sContext
                && objParentItem.ParentTupleIndex == parentTupleIndex && objParentItem.TupleItemID == sItemId)
            {
                var sSpace = string.IsNullOrEmpty(sDataValue) ? "" : " " + sDataValue;
                objParentItem.DataValue = string.IsNullOrEmpty(objParentItem.DataValue) ? sDataValue : objParentItem.DataValue + sSpace;
            }
            else
            {
                dataObjectItemList.Add(new DataObject.Item
                {
                    ParentOccurrence = elStagsParameters.IParentOccurrence == -1 ? iOccurrence : elStagsParameters.IParentOccurrence,
                    ParentTupleIndex = parentTupleIndex,
                    ParentTupleItemID = parentTupleItemID,
                    TupleIndex = tupleIndex,
                    TupleItemID = sItemId,
                    ELS = formItem.ELS,
                    UniqueID = formItem.UniqueID,
                    ContextID = sContext,
                    DataValue = sDataValue,
                    Repeat = formItem.Repeat,
                    ExtraAttributes = formItem.ExtraAttributes,
                    TargetXPath = formItem.TargetXPath
                });
            }
            // A new context is added for a non-empty value whose ID is not yet listed. Unlike
            // AddContext, it copies dimensions without filling placeholders and sets no second
            // identifier, mandatory, instant or closing flags. It needs a template context with
            // the item's base ContextID.
            if (contextItemUpdate == null && !string.IsNullOrEmpty(sDataValue))
            {
                var contextDataItem = formObject.ContextList.FirstOrDefault(d => d.ContextID == formItem.ContextID);
                dataObjectContextItem.Add(new ContextItem
                {
                    ContextID = string.IsNullOrEmpty(sCustomContext) ? formItem.ContextID : sCustomContext,
                    Identifier = string.IsNullOrEmpty(sCustomIdentity) ? formItem.ContextID == "INT" ? elStagsParameters.SAbn : elStagsParameters.SIdentifier : sCustomIdentity,
                    IdentifierType = contextDataItem.IdentifierType,
                    StartDate = elStagsParameters.SbrStartDate,
                    EndDate = elStagsParameters.SbrEndDate,
                    DimensionList = contextDataItem.DimensionList.Select(item => new DimensionItem { TypedMember = item.TypedMember, Key = item.Key, Value = item.Value }).ToList()
                });
            }
            if (elsItem != null)
            {
                elsItem.Read = 1;
            }
            if (formItem.Repeat != 1)
            {
                return iOccurrence;
            }
            // The repeat rule for a Repeat 1 item, the same one Occurrence uses for tuples. With
            // an unread record at the next occurrence, the item runs again at occurrence 2 after
            // the first pass, and later only when repeatList has an entry, which is then cleared.
            // Otherwise the count returns to 1.
            if (elsValue.Exists(r =>
                r.Tag == formItem.ELS && r.NoOfOccurrence == iOccurrence + 1 && r.Read == 0 && r.NoOfOccurrence > 1))
            {
                if (iOccurrence == 1)
                {
                    i = i - 1;
                    iOccurrence++;
                }
                else if (iOccurrence > 1 && repeatList.Count != 0)
                {
                    i = i - 1;
                    iOccurrence++;
                    repeatList.Clear();
                }
                else
                {
                    iOccurrence = 1;
                }
            }
            else
            {
                iOccurrence = 1;
            }
            return iOccurrence;
        }

        /// <summary>
        /// Loads the replacement table as ReplaceValue does and hands it back, so the caller knows
        /// whether to apply its own fallback. It acts only when the table is non-empty and a record
        /// exists. A non-empty value, or an empty one when ReplaceValueEvenWhenEmpty is set, is
        /// looked up ignoring case. An unmatched value gives the item's DataValue rather than the
        /// record value. An empty or null value gives the form default when one is set; in every
        /// other case the passed sDataValue is returned.
        /// </summary>
        private string ReplaceValueTuple(FormObject.Item formItem, ElsData elsItem, string sFormDefault, string sDataValue, out List<FormObject.ReplaceItem> replaceItemList)
        {
            replaceItemList = null;
            if (!string.IsNullOrEmpty(formItem.ReplaceItemListRef))
            {
                var replacementMap = new ReplacementMapping(GetMappingTemplateFromResourceFile(formItem.ReplaceItemListRef));
                replaceItemList = replacementMap.ReplaceItemList;
            }
            else
            {
                replaceItemList = formItem.ReplaceItemList;
            }
            if (replaceItemList.Count != 0 && elsItem != null)
            {
                if (elsItem.Value != null)
                {
                    if (formItem.ReplaceValueEvenWhenEmpty || (!elsItem.Value.Equals(string.Empty)))
                    {
                        var replaceItem = replaceItemList.Find(r => string.Compare(r.Key, elsItem.Value, StringComparison.OrdinalIgnoreCase) == 0);
                        sDataValue = replaceItem != null ? replaceItem.Value : formItem.DataValue;
                    }
                    else if (!string.IsNullOrEmpty(sFormDefault))
                    {
                        sDataValue = sFormDefault;
                    }
                }
                else if (!string.IsNullOrEmpty(sFormDefault))
                {
                    sDataValue = sFormDefault;
                }
            }
            return sDataValue;
        }

        /// <summary>
        /// Applies a tuple item's conditions at the given occurrence. Each condition reads the
        /// record of its Key tag at this occurrence. An exact match takes the item's own record at
        /// this occurrence and marks it read. Other condition text is a keyword that may swap the
        /// record, change the form default or set isRestrict. An unknown keyword clears the default
        /// and the record and marks the conditions invalid, which only blocks the final lookup
        /// below.
        /// </summary>
        private ElsData ProceedTupleConditions(ELStagsParameters elStagsParameters, List<ElsData> elsValue, FormObject.Item formItem, int iOccurrence, ElsData elsItem, ref string sFormDefault, ref string sAmendValue, ref bool isRestrict)
        {
            var bValidConditions = true;
            foreach (var conditionItem in formItem.ConditionItemList)
            {
                var els = elsValue.Find(r => r.Tag == conditionItem.Key && r.NoOfOccurrence == iOccurrence);
                if (els != null)
                {
                    if (els.Value == conditionItem.Value)
                    {
                        elsItem = elsValue.Find(r => r.Tag == formItem.ELS && r.NoOfOccurrence == iOccurrence);
                        if (elsItem != null)
                        {
                            elsItem.Read = 1;
                        }
                    }
                    else
                    {
                        var valueByFunction = GetValueFromFunction(conditionItem.Function, els);
                        if (string.IsNullOrEmpty(valueByFunction))
                        {
                            valueByFunction = els.Value;
                        }

                        // As in the root pass, the comparison target is read at occurrence 1.
                        var valueToCompare = GetValuesByTarget(conditionItem, elsValue, 1);

                        switch (conditionItem.Value)
                        {
                            case "Lower":
                                elsItem = SetLower(elsValue, formItem, null, out sAmendValue);
                                break;
                            case "Upper":
                                elsItem = SetUpper(elsValue, formItem, null, out sAmendValue);
                                break;
                            case "Null":
                                sFormDefault = NullConditionTuple(elsValue, iOccurrence, formItem, els, sFormDefault, conditionItem, ref elsItem, ref isRestrict);
                                break;
                            case "NotNull":
                                sFormDefault = NotNullConditionTuple(elsValue, iOccurrence, formItem, els, sFormDefault, conditionItem, ref elsItem, ref isRestrict);
                                break;
                            case "NotNullOR":
                                elsItem = NotNullOrConditionTuple(elsValue, iOccurrence, conditionItem, elsItem, formItem, ref sFormDefault, true, ref isRestrict);
                                break;
                            case "NotEqual":
                                elsItem = NotEqualConditionTuple(elsValue, elStagsParameters.SIdentifier, iOccurrence, els, elsItem, formItem, ref sFormDefault);
                                break;
                            case "ValueNotEqual":
                                elsItem = ValueNotEqualConditionTuple(elsValue, valueByFunction, valueToCompare, iOccurrence, els, elsItem, formItem, ref sFormDefault);
                                break;
                            case "ValueEqual":
                                elsItem = ValueEqualConditionTuple(elsValue, valueByFunction, valueToCompare, iOccurrence, els, elsItem, formItem, ref sFormDefault);
                                break;
                            default:
                                sFormDefault = string.Empty;
                                elsItem = null;
                                bValidConditions = false;
                                break;
                        }
                    }
                }
                else
                {
                    // Without a condition record there is no value to measure, so ValueEqual and
                    // ValueNotEqual compare null with the target. ValueEqual keeps the item only
                    // when the target is null too, and ValueNotEqual keeps it in every other case.
                    string valueByFunction = null;
                    var valueToCompare = GetValuesByTarget(conditionItem, elsValue, 1);
                    switch (conditionItem.Value)
                    {
                        case "Lower":
                            elsItem = SetLower(elsValue, formItem, null, out sAmendValue);
                            break;
                        case "Upper":
                            elsItem = SetUpper(elsValue, formItem, null, out sAmendValue);
                            break;
                        case "Null":
                            sFormDefault = NullConditionTuple(elsValue, iOccurrence, formItem, els, sFormDefault, conditionItem, ref elsItem, ref isRestrict);
                            break;
                        case "NotNull":
                            sFormDefault = NotNullConditionTuple(elsValue, iOccurrence, formItem, els, sFormDefault, conditionItem, ref elsItem, ref isRestrict);
                            break;
                        case "NotNullOR":
                            elsItem = NotNullOrConditionTuple(elsValue, iOccurrence, conditionItem, elsItem, formItem, ref sFormDefault, false, ref isRestrict);
                            break;
                        case "OperatorConcatenate":
                            sAmendValue = OperatorConcatenateTuple(elsValue, iOccurrence, conditionItem, sAmendValue, formItem, ref sFormDefault, ref elsItem);
                            break;
                        case "Operator":
                            elsItem = OperatorAddSubstract(elsValue, conditionItem, elsItem, ref sAmendValue);
                            break;
                        case "NotNullAND":
                            sAmendValue = NotNullAndConditionTuple(elsValue, iOccurrence, conditionItem, sAmendValue, formItem, ref sFormDefault, ref elsItem);
                            break;
                        case "ValueNotEqual":
                            elsItem = ValueNotEqualConditionTuple(elsValue, valueByFunction, valueToCompare, iOccurrence, els, elsItem, formItem, ref sFormDefault);
                            break;
                        case "ValueEqual":
                            elsItem = ValueEqualConditionTuple(elsValue, valueByFunction, valueToCompare, iOccurrence, els, elsItem, formItem, ref sFormDefault);
                            break;
                        default:
                            if (elsItem != null && elsItem.Value != null && conditionItem.Value.StartsWith("SUBSTRING|"))
                            {
                                sAmendValue = Substring(conditionItem.Value, elsItem, sAmendValue);
                            }
                            else
                            {
                                sFormDefault = string.Empty;
                                bValidConditions = false;
                            }
                            break;
                    }
                }
            }
            // When the conditions passed but left a record of another tag, such as a NotNullOR key
            // record or a Null lookup by Key, the item's own record at this occurrence replaces
            // it. That record may be null.
            if (bValidConditions && !isRestrict && elsItem != null && elsItem.Tag != null && !string.IsNullOrEmpty(formItem.ELS) && !formItem.ELS.Equals(elsItem.Tag))
            {
                elsItem = elsValue.Find(r => r.Tag == formItem.ELS && r.NoOfOccurrence == iOccurrence);
            }
            return elsItem;
        }

        /// <summary>
        /// Lower-cases the record value into sAmendValue. With no record passed, it takes the first
        /// record of the item's tag at any occurrence and read state, or builds one from the
        /// default value for an item without ELS. No record gives an empty amended value.
        /// </summary>
        private static ElsData SetLower(List<ElsData> elsValue, FormObject.Item formItem, ElsData elsItem, out string sAmendValue)
        {
            if (elsItem == null)
            {
                elsItem = elsValue.Find(r => r.Tag == formItem.ELS);
                if(elsItem == null && string.IsNullOrEmpty(formItem.ELS))
                {
                    elsItem = new ElsData(formItem.DataValue);
                }
            }
            var sAmendValueData = "";
            if (elsItem != null)
            {
                sAmendValueData = elsItem.Value.ToLower();
            }
            sAmendValue = sAmendValueData;

            return elsItem;
        }

        /// <summary>
        /// Same as SetLower, but the value is upper-cased.
        /// </summary>
        private static ElsData SetUpper(List<ElsData> elsValue, FormObject.Item formItem, ElsData elsItem, out string sAmendValue)
        {
            if (elsItem == null)
            {
                elsItem = elsValue.Find(r => r.Tag == formItem.ELS);
                if (elsItem == null && string.IsNullOrEmpty(formItem.ELS))
                {
                    elsItem = new ElsData(formItem.DataValue);
                }
            }
            var sAmendValueData = "";
            if (elsItem != null)
            {
                sAmendValueData = elsItem.Value.ToUpper();
            }
            sAmendValue = sAmendValueData;

            return elsItem;
        }

        /// <summary>
        /// Builds a new ElsData from the chosen record and, when FormTypes knows a client type for
        /// the main return type, sets that client type as the new object's value.
        /// </summary>
        private ElsData ClientTypeByMainFormType(string mainFormType, ElsData elsItem)
        {
            var clientType = formType.GetClientTypeByMainForm(mainFormType);
            var objELS = new ElsData(elsItem);
            if(objELS != null && clientType != null)
            objELS.Value = clientType;

            return objELS;
        }
        /// <summary>
        /// Tuple form of NotNullAndCondition, using the item's occurrence. Both tag lists need a
        /// non-empty value, or else the default and the record are cleared. It never sets
        /// isRestrict, so the item is still emitted.
        /// </summary>
        private string NotNullAndConditionTuple(List<ElsData> elsValue, int iOccurrence, FormObject.ConditionItem conditionItem, string sAmendValue, FormObject.Item formItem, ref string sFormDefault, ref ElsData elsItem)
        {
            var sItemid1 = ReturnELSValuesFromELSList(conditionItem.Item1, elsValue, iOccurrence);
            var sItemid2 = ReturnELSValuesFromELSList(conditionItem.Item2, elsValue, iOccurrence);
            if (sItemid1.Count != 0 && sItemid2.Count != 0)
            {
                sAmendValue = formItem.DataValue;
            }
            else
            {
                sFormDefault = string.Empty;
                elsItem = null;
            }
            return sAmendValue;
        }

        /// <summary>
        /// Builds a value from Key, a comma list of tags and quoted literals: with AAA 12 and BBB
        /// 34, AAA,"-",BBB gives 12-34. Each tag is replaced as text, everywhere in the string, by
        /// the value of its first record at any occurrence, or removed when missing. Commas and
        /// quotes are stripped afterwards. Unlike the root version, the result is not trimmed.
        /// </summary>
        private string OperatorConcatenateTuple(List<ElsData> elsValue, int iOccurrence, FormObject.ConditionItem conditionItem, string sAmendValue, FormObject.Item formItem, ref string sFormDefault, ref ElsData elsItem)
        {
            var sValue = conditionItem.Key;
            var sBuilderValue = new StringBuilder(sValue);
            var sBuilderValueData = new StringBuilder(sValue);

            sBuilderValue.Replace(",", ";");

            var sArrst = sBuilderValue.ToString().Split(';');
            for (var i = 0; i < sArrst.Length; i++)
            {
                var tag = sArrst[i];
                if (tag.First().Equals('"'))
                {
                    if (tag.Last().Equals('"')) 
                    {
                        continue;
                    }
                }
                var context = elsValue.Find(r => r.Tag == tag);
                if (context != null)
                {
                    sBuilderValueData.Replace(tag, context.Value);
                }
                else
                {
                    sBuilderValueData.Replace(tag, "");
                }
            }

            sBuilderValueData.Replace(",", "");
            sBuilderValueData.Replace("\"", "");

            sAmendValue = sBuilderValueData.ToString();

            return sAmendValue;
        }

        /// <summary>
        /// Keeps the item's unread record at this occurrence when the condition value differs from
        /// the default identifier. When they are equal, only the form default is cleared and the
        /// passed record stays.
        /// </summary>
        private static ElsData NotEqualConditionTuple(List<ElsData> elsValue, string sIdentifier, int iOccurrence, ElsData els, ElsData elsItem, FormObject.Item formItem, ref string sFormDefault)
        {
            if (els.Value != sIdentifier)
            {
                elsItem = elsValue.Find(r => r.Tag == formItem.ELS && r.Read == 0 && r.NoOfOccurrence == iOccurrence);
            }
            else
            {
                sFormDefault = string.Empty;
            }
            return elsItem;
        }

        /// <summary>
        /// The item is kept only when the compared value differs, ignoring case. On a match, the
        /// default is cleared and an empty record without a tag is returned, so that the final
        /// re-lookup is skipped and the records stay as they are.
        /// </summary>
        private static ElsData ValueNotEqualConditionTuple(List<ElsData> elsValue, string value, string valueToCompare, int iOccurrence, ElsData els, ElsData elsItem, FormObject.Item formItem, ref string sFormDefault)
        {
            if (string.Compare(value, valueToCompare, StringComparison.OrdinalIgnoreCase) != 0)
            {
                elsItem = elsValue.Find(r => r.Tag == formItem.ELS && r.Read == 0 && r.NoOfOccurrence == iOccurrence);
            }
            else
            {
                sFormDefault = string.Empty;
                elsItem = new ElsData();
            }
            return elsItem;
        }

        /// <summary>
        /// Mirror of ValueNotEqualConditionTuple: a match ignoring case keeps the item's unread
        /// record at this occurrence. A mismatch clears the default and returns an empty record
        /// without a tag.
        /// </summary>
        private static ElsData ValueEqualConditionTuple(List<ElsData> elsValue, string value, string valueToCompare, int iOccurrence, ElsData els, ElsData elsItem, FormObject.Item formItem, ref string sFormDefault)
        {
            if (string.Compare(value, valueToCompare, StringComparison.OrdinalIgnoreCase) == 0)
            {
                elsItem = elsValue.Find(r => r.Tag == formItem.ELS && r.Read == 0 && r.NoOfOccurrence == iOccurrence);
            }
            else
            {
                sFormDefault = string.Empty;
                elsItem = new ElsData();
            }
            return elsItem;
        }

        /// <summary>
        /// Key is a comma list of tags checked at this occurrence, and one non-empty value is
        /// enough: for AAA,BBB with AAA empty and BBB 5, the item is kept. With findElsItem, the
        /// item's own record at this occurrence is returned. Without it, the last key record looked
        /// up is returned, which the final lookup in ProceedTupleConditions may replace. No
        /// non-empty value drops the item.
        /// </summary>
        private static ElsData NotNullOrConditionTuple(List<ElsData> elsValue, int iOccurrence, FormObject.ConditionItem conditionItem, ElsData elsItem, FormObject.Item formItem, ref string sFormDefault, bool findElsItem, ref bool isRestrict)
        {
            var notNullElsExists = new List<int>();
            var sKey = conditionItem.Key.Split(',');
            for (var i = 0; i < sKey.Length; i++)
            {
                var item = sKey[i];
                elsItem = elsValue.Find(r => r.Tag == item && r.NoOfOccurrence == iOccurrence);
                if (!string.IsNullOrEmpty(elsItem?.Value))
                {
                    notNullElsExists.Add(1);
                }
            }
            if (notNullElsExists.Count == 0)
            {
                elsItem = null;
                isRestrict = true;
            }
            else if (findElsItem)
            {
                elsItem = elsValue.Find(r => r.Tag == formItem.ELS && r.NoOfOccurrence == iOccurrence);
            }
            return elsItem;
        }

        /// <summary>
        /// Keeps the item only when the condition record is missing or empty. An item with an ELS
        /// tag then takes its record at this occurrence. An item without one uses its DataValue as
        /// the form default or, lacking that, the first record of the condition's Key at any
        /// occurrence. A non-empty condition value clears the default and restricts the item.
        /// </summary>
        private static string NullConditionTuple(List<ElsData> elsValue, int iOccurrence, FormObject.Item formItem, ElsData els, string sFormDefault, FormObject.ConditionItem conditionItem, ref ElsData elsItem, ref bool isRestrict)
        {
            if (!string.IsNullOrEmpty(formItem.ELS))
            {
                if (els != null && !string.IsNullOrEmpty(els.Value))
                {
                    sFormDefault = string.Empty;
                    isRestrict = true;
                }
                else
                {
                    elsItem = elsValue.Find(r => r.Tag == formItem.ELS && r.NoOfOccurrence == iOccurrence);
                }
            }
            else
            {
                if (els == null || string.IsNullOrEmpty(els.Value))
                {
                    if (!string.IsNullOrEmpty(formItem.DataValue))
                    {
                        sFormDefault = formItem.DataValue;
                    }
                    else
                    {
                        elsItem = elsValue.Find(r => r.Tag == conditionItem.Key);
                    }
                }
                else
                {
                    sFormDefault = string.Empty;
                    isRestrict = true;
                }
            }

            return sFormDefault;
        }

        /// <summary>
        /// The inverse of NullConditionTuple: the item is kept only when the condition record has a
        /// non-empty value. It then takes its own record at this occurrence or, for an item without
        /// ELS, its DataValue or the Key's first record. Otherwise the default is cleared and the
        /// item is restricted.
        /// </summary>
        private static string NotNullConditionTuple(List<ElsData> elsValue, int iOccurrence, FormObject.Item formItem, ElsData els, string sFormDefault, FormObject.ConditionItem conditionItem, ref ElsData elsItem, ref bool isRestrict)
        {
            if (!string.IsNullOrEmpty(formItem.ELS))
            {
                if (els == null || string.IsNullOrEmpty(els.Value))
                {
                    sFormDefault = string.Empty;
                    isRestrict = true;
                }
                else
                {
                    elsItem = elsValue.Find(r => r.Tag == formItem.ELS && r.NoOfOccurrence == iOccurrence);
                }
            }
            else
            {
                if (string.IsNullOrEmpty(formItem.ELS) && els != null && !string.IsNullOrEmpty(els.Value))
                {
                    if (!string.IsNullOrEmpty(formItem.DataValue))
                    {
                        sFormDefault = formItem.DataValue;
                    }
                    else
                    {
                        elsItem = elsValue.Find(r => r.Tag == conditionItem.Key);
                    }
                }
                else
                {
                    if (els == null || string.IsNullOrEmpty(els.Value))
                    {
                        sFormDefault = string.Empty;
                        isRestrict = true;
                        elsItem = null;
                    }
                }
            }
            return sFormDefault;
        }

        /// <summary>
        /// Looks up the AccEveCode tag's value at this occurrence in the trust exemption table when
        /// ContextID contains TrustExemptionCode, or in the activity table otherwise, matching each
        /// row's trimmed first child. A matching row's SBR child replaces the word ActivityCode in
        /// the context and is reported for the ACXY placeholder. No record or no row leaves the
        /// context as passed; SingleOrDefault throws if two rows match.
        /// </summary>
        private static string GetActivityCode(List<ElsData> elsValue, int iItemOccurrence, XElement xTrustEx, XElement xActivity, FormObject.Item formItem, string sCustomContext, ref string sActivityCode)
        {
            var ACCEVE = elsValue.Find(r => r.Tag == formItem.AccEveCode && r.NoOfOccurrence == iItemOccurrence);
            if (ACCEVE == null)
            {
                return sCustomContext;
            }
            XElement userDoc;
            if (formItem.ContextID.Contains("TrustExemptionCode"))
            {
                userDoc = xTrustEx.Elements().SingleOrDefault(x => x.Elements().First().Value.Trim() == ACCEVE.Value);
            }
            else
            {
                userDoc = xActivity.Elements().SingleOrDefault(x => x.Elements().First().Value.Trim() == ACCEVE.Value);
            }
            if (userDoc != null)
            {
                var sbrChild = userDoc.Element("SBR");
                if (sbrChild != null)
                {
                    sCustomContext = (string.IsNullOrEmpty(sCustomContext) ? formItem.ContextID : sCustomContext).
                        Replace("ActivityCode", sbrChild.Value);
                    sActivityCode = sbrChild.Value;
                }
            }
            return sCustomContext;
        }

        /// <summary>
        /// Prefers the TransactionType tag's record at this occurrence and falls back to the first
        /// one at any occurrence. Its value is left-padded with zeros to two characters in the
        /// shared record, so 5 becomes 05 for every later reader. The table is searched only when
        /// ContextID contains TransactionType; a match replaces that word and feeds the TTXY
        /// placeholder.
        /// </summary>
        private static string GetTransactionType(List<ElsData> elsValue, int iItemOccurrence, XElement xTransactionType, FormObject.Item formItem, string sCustomContext, ref string sTransactionType)
        {
            var ACCEVE = elsValue.Find(r => r.Tag == formItem.TransactionType && r.NoOfOccurrence == iItemOccurrence);
            if (ACCEVE == null)
            {
                ACCEVE = elsValue.Find(r => r.Tag == formItem.TransactionType);
            }
            XElement userDoc = null;
            if (ACCEVE?.Value == null)
            {
                return sCustomContext;
            }
            ACCEVE.Value = ACCEVE.Value.PadLeft(2, '0');
            if (formItem.ContextID.Contains("TransactionType"))
            {
                userDoc = xTransactionType.Elements().SingleOrDefault(x => x.Elements().First().Value.Trim() == ACCEVE.Value);
            }
            if (userDoc != null)
            {
                var sbrChild = userDoc.Element("SBR");
                if (sbrChild != null)
                {
                    sCustomContext = (string.IsNullOrEmpty(sCustomContext) ? formItem.ContextID : sCustomContext).
                        Replace("TransactionType", sbrChild.Value);
                    sTransactionType = sbrChild.Value;
                }
            }
            return sCustomContext;
        }

        /// <summary>
        /// The Null keyword keeps the item only when the condition record is missing or empty, and
        /// an item without ELS then gets a record built from its default value. A non-empty
        /// condition value drops the item.
        /// </summary>
        private static ElsData ApplyNullCondition(List<ElsData> elsValue, FormObject.Item formItem, ref bool isRestrict, ElsData elsFromCondition, ElsData elsItem)
        {
            if (!string.IsNullOrEmpty(elsFromCondition?.Value))
            {
                elsItem = null;
                isRestrict = true;
            }
            else
            {
                if (elsItem == null && string.IsNullOrEmpty(formItem.ELS))
                {
                    elsItem = new ElsData(formItem.DataValue);
                }
            }
            return elsItem;
        }

        /// <summary>
        /// When Country is true, the item's own value is the country to look up, and a match
        /// replaces the value with the row's SBR code. Otherwise Country names a tag whose first
        /// record selects the row. A match then builds the context from the template ContextID with
        /// CountryCode replaced, dropping any earlier custom context, and reports the code for CCXY
        /// while the value stays. Rows match on their ELS child, trimmed and compared in lower
        /// case; SingleOrDefault throws when two rows match.
        /// </summary>
        public static string GetCountryCode(List<ElsData> elsValue, XElement xCountry, FormObject.Item formItem, string sDataValue, ref string sCustomContext, ref string sCountryCode)
        {
            string sCountry;
            if (formItem.Country == null)
            {
                return sDataValue;
            }
            if (formItem.Country == "true")
            {
                sCountry = sDataValue;
            }
            else
            {
                var country = elsValue.Find(r => r.Tag == formItem.Country);
                // A missing country tag leaves the value and the context unchanged.
                sCountry = country?.Value;
            }
            if (!string.IsNullOrEmpty(sCountry))
            {
                var userDoc = xCountry.Elements().SingleOrDefault(x => x.Element("ELS") != null &&
                    x.Element("ELS").Value.Trim().ToLower() == sCountry.ToLower());
                if (userDoc != null)
                {
                    var sbrChild = userDoc.Element("SBR");
                    if (sbrChild != null)
                    {
                        if (formItem.Country == "true")
                        {
                            sDataValue = sbrChild.Value;
                        }
                        else
                        {
                            sCustomContext = formItem.ContextID.Replace("CountryCode", sbrChild.Value);
                            sCountryCode = sbrChild.Value;
                        }
                    }
                }
            }
            return sDataValue;
        }

        /// <summary>
        /// Key is a list of tags separated by dashes, and the result is the first value minus each
        /// later one. AAA-BBB-CCC with 100, 30 and no CCC gives 70. Missing or empty tags are
        /// skipped, so a missing first tag starts from 0. Values parse with the current culture,
        /// but the result is written in the invariant culture. The returned record is the last
        /// tag's, which may be null.
        /// </summary>
        private static ElsData AddSubstractSub(List<ElsData> elsValue, FormObject.ConditionItem conditionItem, ElsData elsItem, ref string sAmendValue)
        {
            decimal iValue = 0; 
            const char CHAR_SUB = '-'; 
            var sSub = conditionItem.Key.Split(CHAR_SUB);
            for (var s = 0; s < sSub.Length; s++)
            {
                elsItem = elsValue.Find(r => r.Tag == sSub[s]);
                if (elsItem != null && !string.IsNullOrEmpty(elsItem.Value))
                {
                    if (s == 0)
                    {
                        iValue = Convert.ToDecimal(elsItem.Value);
                    }
                    else
                    {
                        iValue -= Convert.ToDecimal(elsItem.Value);
                    }
                }
                sAmendValue = iValue.ToString(CultureInfo.InvariantCulture);
            }
            return elsItem;
        }

        /// <summary>
        /// Turns a Key such as AAA+BBB-CCC into an expression by replacing each tag with its first
        /// record's value, or 0 when missing, and hands it to CommonUtils.Evaluate. With AAA 10,
        /// BBB 5 and no CCC, the text evaluated is 10+5-0. The passed record is returned unchanged.
        /// </summary>
        private static ElsData OperatorAddSubstract(List<ElsData> elsValue, FormObject.ConditionItem conditionItem, ElsData elsItem, ref string sAmendValue)
        {
            var sValue = conditionItem.Key;
            var sBuilderValue = new StringBuilder(sValue);
            var sBuilderValueData = new StringBuilder(sValue);

            sBuilderValue.Replace("+", ";").Replace("-", ";");

            var sArrst = sBuilderValue.ToString().Split(';');
            for (var i = 0; i < sArrst.Length; i++)
            {
                var tag = sArrst[i];
                var context = elsValue.Find(r => r.Tag == tag);
                if (context != null)
                {
                    sBuilderValueData.Replace(tag, context.Value);
                }
                else
                {
                    sBuilderValueData.Replace(tag, "0");
                }
            }

            sAmendValue = CommonUtils.Evaluate(sBuilderValueData.ToString());

            return elsItem;
        }

        /// <summary>
        /// Root form of the concatenation rule described at OperatorConcatenateTuple; here the
        /// result is trimmed of surrounding whitespace.
        /// </summary>
        private static ElsData OperatorConcatenate(List<ElsData> elsValue, FormObject.ConditionItem conditionItem, ElsData elsItem, ref string sAmendValue)
        {
            var sValue = conditionItem.Key;
            var sBuilderValue = new StringBuilder(sValue);
            var sBuilderValueData = new StringBuilder(sValue);

            sBuilderValue.Replace(",", ";");

            var sArrst = sBuilderValue.ToString().Split(';');
            for (var i = 0; i < sArrst.Length; i++)
            {
                var tag = sArrst[i];
                if (tag.First().Equals('"'))
                {
                    if (tag.Last().Equals('"')) 
                    {
                        continue;
                    }
                }
                var context = elsValue.Find(r => r.Tag == tag);
                if (context != null)
                {
                    sBuilderValueData.Replace(tag, context.Value);
                }
                else
                {
                    sBuilderValueData.Replace(tag, "");
                }
            }

            sBuilderValueData.Replace(",", "");
            sBuilderValueData.Replace("\"", "");

            sAmendValue = sBuilderValueData.ToString().Trim();

            return elsItem;
        }

        /// <summary>
        /// Reads the factor after the bar in a value such as Per|0.1 and multiplies the condition
        /// record's value by it, so 250 gives 25 and 255 gives 25.5. Whole results lose their
        /// decimals. Others are rounded to two places with decimal.Round's default banker's
        /// rounding, so 1.005 becomes 1.00. Both numbers parse with the current culture.
        /// </summary>
        private static string PercentageCondition(FormObject.ConditionItem conditionItem, ElsData els, out string sAmendValue)
        {
            var arrValueItem = conditionItem.Value.Split('|');
            var sPercentageValue = arrValueItem[1];
            var dPercentage = decimal.Parse(els.Value) * decimal.Parse(sPercentageValue);
            if (dPercentage % 1 == 0)
            {
                dPercentage = decimal.Round(dPercentage, 0);
            }
            else
            {
                dPercentage = decimal.Round(dPercentage, 2);
            }
            sAmendValue = dPercentage.ToString(CultureInfo.InvariantCulture);
            return sAmendValue;
        }

        /// <summary>
        /// Key is a comma list of tags, and the item is kept when any of them has a non-empty value
        /// at any occurrence: for AAA,BBB, an empty AAA and a BBB of 5 keep it. A kept item with no
        /// record and no ELS tag gets a record built from its default value; otherwise it takes the
        /// first record of its tag, read or not. No value at all drops the item.
        /// </summary>
        private static ElsData NotNullOrCondition(List<ElsData> elsValue, FormObject.ConditionItem conditionItem,
            ElsData elsItem, FormObject.Item formItem, ref bool isRestrict)
        {
            var notNullElsExists = new List<int>();
            var sKey = conditionItem.Key.Split(',');
            for (var i = 0; i < sKey.Length; i++)
            {
                var item = sKey[i];
                var nextItem = elsValue.Find(r => r.Tag == item);
                if (nextItem != null && !string.IsNullOrEmpty(nextItem.Value))
                {
                    notNullElsExists.Add(1);
                }
            }
            if (notNullElsExists.Count == 0)
            {
                elsItem = null;
                isRestrict = true;
            }
            else
            {
                if (elsItem == null && string.IsNullOrEmpty(formItem.ELS))
                {
                    elsItem = new ElsData(formItem.DataValue);
                }
                else
                {
                    elsItem = elsValue.Find(r => r.Tag == formItem.ELS);
                }
            }
            return elsItem;
        }

        /// <summary>
        /// Keeps the item when the measured value equals the target, ignoring case, and raises the
        /// condition record's Read; otherwise the item is dropped. A kept item without ELS gets a
        /// record built from its default value.
        /// </summary>
        private static ElsData EqualCondition(List<ElsData> elsValue, ElsData Els, string value, string valueToCompare,
            ElsData elsItem, FormObject.Item formItem, ref bool isRestrict)
        {
            if (string.Compare(value, valueToCompare, StringComparison.OrdinalIgnoreCase) != 0)
            {
                elsItem = null;
                isRestrict = true;
            }
            else
            {
                if (elsItem == null && string.IsNullOrEmpty(formItem.ELS))
                {
                    elsItem = new ElsData(formItem.DataValue);
                }
                Els.Read++;
            }
            return elsItem;
        }

        /// <summary>
        /// Drops the item only when a non-empty measured value equals the target, ignoring case; an
        /// empty value always passes.
        /// </summary>
        private static ElsData NotEqualCondition(List<ElsData> elsValue, ElsData Els, string value, string valueToCompare, ElsData elsItem, FormObject.Item formItem, ref bool isRestrict)
        {
            if (!string.IsNullOrEmpty(value) && string.Compare(value, valueToCompare, StringComparison.OrdinalIgnoreCase) == 0)
            {
                elsItem = null;
                isRestrict = true;
            }
            else
            {
                if (elsItem == null && string.IsNullOrEmpty(formItem.ELS))
                {
                    elsItem = new ElsData(formItem.DataValue);
                }
                Els.Read++;
            }
            return elsItem;
        }

        /// <summary>
        /// Keeps the item only when the value, with a trailing /L read as a minus sign, is a
        /// greater integer than the target. 20 against 10 is kept, while 500/L against 0 becomes
        /// -500 and is dropped. An empty value passes, and non-integer text makes int.Parse throw.
        /// </summary>
        private static ElsData ConditionGreaterThan(List<ElsData> elsValue, ElsData Els, string value, string valueToCompare, ElsData elsItem, FormObject.Item formItem, ref bool isRestrict)
        {
            if (!string.IsNullOrEmpty(value) && Math.Max(int.Parse(FormatMinusValue(value)), int.Parse(valueToCompare)) == int.Parse(valueToCompare))
            {
                elsItem = null;
                isRestrict = true;
            }
            else
            {
                if (elsItem == null && string.IsNullOrEmpty(formItem.ELS))
                {
                    elsItem = new ElsData(formItem.DataValue);
                }
                Els.Read++;
            }
            return elsItem;
        }

        /// <summary>
        /// Drops the item when the condition record is missing or empty. An item without ELS that
        /// passes gets a record built from its default value.
        /// </summary>
        private static ElsData NotNullCondition(List<ElsData> elsValue, ElsData els, ElsData elsItem, FormObject.Item formItem, ref bool isRestrict)
        {
            if (els == null || string.IsNullOrEmpty(els.Value))
            {
                elsItem = null;
                isRestrict = true;
            }
            else
            {
                if (elsItem == null && string.IsNullOrEmpty(formItem.ELS)) 
                {
                    elsItem = new ElsData(formItem.DataValue);
                }
            }
            return elsItem;
        }


        /// <summary>
        /// Uses the first ARB record's value, so an ARB inserted at the front by the validation
        /// helpers wins over any later one. Without an ARB record, a positive ABB year Y gives
        /// Y-06-30, and anything else gives null.
        /// </summary>
        private string GetEndDate(List<ElsData> elsValue, List<string> elsData)
        {
            var els = elsValue.Find(r => r.Tag == "ARB");
            if (els == null)
            {
                var elsDate = elsValue.FirstOrDefault(i => i.Tag.StartsWith("ABB"))?.Value;
                if (elsDate != null)
                {
                    int.TryParse(elsDate, out var iElsDate);
                    if (iElsDate > 0)
                    {
                        return iElsDate + "-06-30";
                    }
                }
            }
            else
            {
                return els.Value;
            }

            return null;
        }

        /// <summary>
        /// Same rule as GetEndDate for ARA: the first ARA record wins; otherwise a positive ABB
        /// year Y gives (Y-1)-07-01, and anything else gives null.
        /// </summary>
        private string GetStartDate(List<ElsData> elsValue, List<string> elsData)
        {
            var els = elsValue.Find(r => r.Tag == "ARA");
            if (els == null)
            {
                var elsDate = elsValue.FirstOrDefault(i => i.Tag.StartsWith("ABB"))?.Value;
                if (elsDate != null)
                {
                    int.TryParse(elsDate, out var iElsDate);
                    if (iElsDate > 0)
                    {
                        return (iElsDate - 1) + "-07-01";
                    }
                }
            }
            else
            {
                return els.Value;
            }

            return null;
        }


        /// <summary>
        /// Resolves the template name from the AWR return type, then adds derived lines to data for
        /// that type. EC, EP, EF, ET, MS, TD and EI get period dates and the Z01 total, and EI also
        /// appends the PY and PL worksheet lines from the raw text. EB gets FBT period dates, and
        /// BA and IA get activity statement defaults. Other return types add nothing.
        /// </summary>
        public string GetFormType(string sEData, ref string requestType, List<string> elsData, bool isAgent, List<string> data, XElement xCountry)
        {
            var returnType = GetValueFromElsList(elsData, "AWR");
            var sTemplateName = GetMappingTemplateName(formType, returnType, ref requestType, isAgent);

            switch (returnType)
            {
                case "EC":
                    ValidateElsDataForCTR(data);
                    break;
                case "EP":
                case "EF":
                case "ET":
                case "MS":
                case "TD":
                    ValidateElsDataForCTR(data);
                    break;
                case "EI":{
                    ValidateElsDataForCTR(data);

                    var lITRData = ReadITRWorksheetData(sEData);
                    data.InsertRange(data.Count, lITRData);
                    break;
                }
                case "EB":
                    ValidateElsDataForFBT(data);
                    break;
                case "BA":
                case "IA":
                    ValidateElsDataForAS(data, isAgent, returnType, requestType);
                    break;
            }
            return sTemplateName;
        }

        /// <summary>
        /// FormTypes maps the return type to a form name and may supply a request type that
        /// replaces the caller's. A schedule code known to GetScheduleType then overrides the form
        /// name and can set the standalone flag.
        /// </summary>
        public string GetMappingTemplateName(FormTypes formTypes, string returnType, ref string requestType, bool isAgent)
        {
            string elsToApiMapping;
            var mapppedFormType = formTypes.GetNameByType(returnType, out elsToApiMapping);
            if (!string.IsNullOrEmpty(elsToApiMapping))
            {
                requestType = elsToApiMapping;
            }
            var mapppedScheduleFormType = GetScheduleType(returnType, out var standAlone, mapppedFormType);

            if (!string.IsNullOrEmpty(mapppedScheduleFormType))
            {
                mapppedFormType = mapppedScheduleFormType;

            }
            return GetMappingTemplateName(mapppedFormType, standAlone, requestType, isAgent);
        }

        /// <summary>
        /// IITR, AS and MRPTS take _Lodge for a Prelodge request (ignoring case) or _ plus the
        /// request type otherwise, then _Agent for agents. So AS with Prelodge for an agent gives
        /// AS_Lodge_Agent. The next group only adds _Agent, EB becomes FBT, and standalone FTER and
        /// IEE get _Standalone. The switch compares the name as passed while the result is
        /// upper-cased, so DDAdd becomes DDADD_Agent.
        /// </summary>
        public string GetMappingTemplateName(string sbrFormType, bool standAlone, string requestType, bool isAgent)
        {
            var sMappingTemplateName = sbrFormType.ToUpper();

            switch (sbrFormType)
            {
                case "IITR":
                case "AS":
                case "MRPTS":
                    if (string.Compare(requestType, "Prelodge", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        sMappingTemplateName += "_Lodge";
                    }
                    else
                    {
                        sMappingTemplateName = sMappingTemplateName + "_" + requestType;
                    }

                    if (isAgent)
                    {
                        sMappingTemplateName = sMappingTemplateName + "_Agent";
                    }
                    break;
                case "CUREL":
                case "CURNN":
                case "CUADDR":
                case "CUDTL":
                case "CTR":
                case "PTR":
                case "SMSFAR":
                case "TRT":
                case "CHTWTHHLD":
                case "FITR":
                case "DDAdd":
                case "DDCancel":
                    if (isAgent)
                    {
                        sMappingTemplateName = sMappingTemplateName + "_Agent";
                    }
                    break;
                case "EB":
                    sMappingTemplateName = "FBT";
                    break;
                case "FTER":
                    if (standAlone)
                    {
                        sMappingTemplateName = "FTER_Standalone";
                    }
                    break;
                case "IEE":
                    if (standAlone)
                    {
                        sMappingTemplateName = "IEE_Standalone";
                    }
                    break;
            }
            return sMappingTemplateName;
        }

        /// <summary>
        /// Maps a schedule return code to its schedule form name, and YY, BR, XX and EX also mark
        /// it standalone. An unknown code gives an empty string and false, which leaves the
        /// caller's form name in place.
        /// </summary>
        public static string GetScheduleType(string elsScheduleName, out bool standAlone, string FormType)
        {
            standAlone = false;
            var mapppedScheduleFormType = string.Empty;
            switch (elsScheduleName)
            {
                case "BP":
                    mapppedScheduleFormType = "LS";
                    break;
                case "BJ":
                    mapppedScheduleFormType = "DIDS";
                    break;
                case "BW":
                    mapppedScheduleFormType = "CGTS";
                    break;
                case "BY":
                    mapppedScheduleFormType = "RDTIS";
                    break;
                case "BT":
                    mapppedScheduleFormType = "DIS";
                    break;
                case "PS":
                    mapppedScheduleFormType = "PSS";
                    break;
                case "BX":
                    mapppedScheduleFormType = "CGLS";
                    break;
                case "Y":
                    mapppedScheduleFormType = "IEE";
                    break;
                case "YY":
                    mapppedScheduleFormType = "IEE";
                    standAlone = true;
                    break;
                case "I":
                    mapppedScheduleFormType = "IDS";
                    break;
                case "BR":
                    mapppedScheduleFormType = "RS";
                    standAlone = true;
                    break;
                case "B":
                    mapppedScheduleFormType = "RS";
                    break;
                case "G":
                    mapppedScheduleFormType = "CHTWTHHLDBEN";
                    break;
                case "X":
                    mapppedScheduleFormType = "FTER";
                    break;
                case "XX":
                    mapppedScheduleFormType = "FTER";
                    standAlone = true;
                    break;
                case "W":
                    mapppedScheduleFormType = "WRE";
                    break;
                case "BN":
                    mapppedScheduleFormType = "CGNFT";
                    break;
                case "FI":
                    mapppedScheduleFormType = "NRFI";
                    break;
                case "EX":
                    mapppedScheduleFormType = "CGNFT";
                    standAlone = true;
                    break;
                case "DE":
                    mapppedScheduleFormType = "DDCTNS";
                    break;
            }
            return mapppedScheduleFormType;
        }

        /// <summary>
        /// When an ABB line holds a positive year Y, inserts ARA (Y-1)-07-01 and ARB Y-06-30 at
        /// index 1, with ARA ending first. These come before any later ARA or ARB lines, so the
        /// date lookups pick them. It then sums the AJL, IFZ, GAG, BMZ, JGF and IAI values with
        /// LodgerUtils.ConvertStringToInt and inserts the total as Z01 at index 1, before the
        /// dates.
        /// </summary>
        private void ValidateElsDataForCTR(List<string> list)
        {
            decimal iValue = 0;
            var sABB = list.FirstOrDefault(i => i.StartsWith("ABB"));
            if (sABB != null)
            {
                int.TryParse(sABB.Substring(3), out var iABBYear);
                if (iABBYear > 0)
                {
                    list.Insert(1, "ARB" + iABBYear + "-06-30");
                    list.Insert(1, "ARA" + (iABBYear - 1) + "-07-01");
                }

            }
            iValue += LodgerUtils.ConvertStringToInt(GetValueFromElsList(list, "AJL"));
            iValue += LodgerUtils.ConvertStringToInt(GetValueFromElsList(list, "IFZ"));
            iValue += LodgerUtils.ConvertStringToInt(GetValueFromElsList(list, "GAG"));
            iValue += LodgerUtils.ConvertStringToInt(GetValueFromElsList(list, "BMZ"));
            iValue += LodgerUtils.ConvertStringToInt(GetValueFromElsList(list, "JGF"));
            iValue += LodgerUtils.ConvertStringToInt(GetValueFromElsList(list, "IAI"));
            list.Insert(1, "Z01" + iValue);
        }

        /// <summary>
        /// For a positive ABB year Y, inserts ARA (Y-1)-04-01 and ARB Y-03-31 at the very front of
        /// the list, with ARA first.
        /// </summary>
        private void ValidateElsDataForFBT(List<string> list)
        {
            var sABB = list.FirstOrDefault(i => i.StartsWith("ABB"));
            if (sABB != null)
            {
                int.TryParse(sABB.Substring(3), out var iABBYear);
                if (iABBYear > 0)
                {
                    list.Insert(0, "ARB" + iABBYear + "-03-31");
                    list.Insert(0, "ARA" + (iABBYear - 1) + "-04-01");
                }
            }
        }

        /// <summary>
        /// Splits a comma list of tags and returns, in list order, the non-empty values of their
        /// records at the given occurrence. An empty or null list gives an empty result.
        /// </summary>
        private List<string> ReturnELSValuesFromELSList(string elsString, List<ElsData> elsValue, int occurrence)
        {
            var sValues = new List<string>();
            if (!string.IsNullOrEmpty(elsString))
            {
                var arrsItemId = elsString.Split(',');
                for (var i = 0; i < arrsItemId.Length; i++)
                {
                    var item = arrsItemId[i];
                    var context = elsValue.Find(r => r.Tag == item && r.NoOfOccurrence == occurrence);
                    if (context != null && !string.IsNullOrEmpty(context.Value))
                    {
                        sValues.Add(context.Value);
                    }
                }
            }
            return sValues;
        }
        
        /// <summary>
        /// Reads a template or code table by name from the resource set
        /// SBRMapping.TemplateFile-&lt;year&gt; in this assembly, for the current UI culture with
        /// parent fallback. A missing year is first set to CommonUtils.CurrentFinancialYear and
        /// kept in sTemplateYear. A name not in the set, including null, gives null. Any exception,
        /// such as a missing resource set, is logged and gives an empty string.
        /// </summary>
        public string GetMappingTemplateFromResourceFile(string sTemplateName)
        {
            try
            {
                if (string.IsNullOrEmpty(sTemplateYear))
                {
                    sTemplateYear = Common.CommonUtils.CurrentFinancialYear().ToString();
                }

                var resources = new ResourceManager("SBRMapping.TemplateFile-" + sTemplateYear, Assembly.GetExecutingAssembly());
                // Every entry of the set is copied into a dictionary on each call before the
                // single name is picked.
                var dictionary = resources.GetResourceSet(CultureInfo.CurrentUICulture, true, true)
                  .Cast<DictionaryEntry>()
                  .ToDictionary(r => r.Key.ToString(), r => r.Value.ToString());
                var strTemplate = dictionary.Where(r => r.Key == sTemplateName).Select(r => r.Value).SingleOrDefault();
                return strTemplate;
            }
            catch (Exception ex)
            {
                Log.Error("Error in GetMappingTemplateFromResourceFile (error ignored)", ex);
                return string.Empty;
            }
        }


        /// <summary>
        /// Collects every line starting with the tag and joins their values, the text after the
        /// first three characters, with single spaces. Lines XYZfoo and XYZbar give foo bar, and no
        /// match gives an empty string. Matching is by prefix, so a tag shorter than three
        /// characters would also match longer tags.
        /// </summary>
        public string GetValueFromElsList(List<string> list, string sTag)
        {
            var foundItems = list.FindAll(i => i.StartsWith(sTag));
            string value = string.Empty;
            foreach (var item in foundItems)
            {
                if (item != null)
                {
                    value = !string.IsNullOrEmpty(value) ? value + " " + item.Substring(3) : item.Substring(3);
                }
            }
            return value;
        }

        /// <summary>
        /// Fills activity statement defaults only for Prelodge, Lodge, List and Prefill requests.
        /// Prelodge and Lodge add, when missing: RNT text chosen by form (BA or IA), ARB and ARA
        /// dates, OBC1 and IJHfalse, ABI and ABJ defaults when ABH exists, and an agent's RSD date.
        /// Lodge also adds STC, SAI and DSD lines. List adds SCC and OBC, and Prefill adds only the
        /// agent's RSD date.
        /// </summary>
        void ValidateElsDataForAS(List<string> list, bool isAgent, string sFormType, string sRequestType)
        {
            if (sRequestType == "Prelodge" || sRequestType == "Lodge")
            {
                if (sFormType == "BA" && list.FirstOrDefault(i => i.StartsWith("RNT")) == null)
                    list.Insert(1, "RNTBusiness Activity Statement");

                if (sFormType == "IA" && list.FirstOrDefault(i => i.StartsWith("RNT")) == null)
                    list.Insert(1, "RNTInstalment Activity Statement");

                // The dates come from the clock year Y: ARB is Y-06-30 and ARA is (Y-1)-07-01,
                // both inserted at index 1, so ARA ends first.
                if (list.FirstOrDefault(i => i.StartsWith("ARB")) == null)
                    list.Insert(1, "ARB" + DateTime.Now.Year + "-06-30");
                if (list.FirstOrDefault(i => i.StartsWith("ARA")) == null)
                    list.Insert(1, "ARA" + (int.Parse(DateTime.Now.Year.ToString()) - 1) + "-07-01");

                if (list.FirstOrDefault(i => i.StartsWith("OBC")) == null)
                    list.Insert(2, "OBC1");
                if (list.FirstOrDefault(i => i.StartsWith("IJH")) == null)
                    list.Insert(1, "IJHfalse");

                if (list.FirstOrDefault(i => i.StartsWith("ABH")) != null)
                {
                    if (list.FirstOrDefault(i => i.StartsWith("ABI")) == null)
                        list.Insert(1, "ABIPOS");

                    if (list.FirstOrDefault(i => i.StartsWith("ABJ")) == null)
                        list.Insert(1, "ABJfalse");
                }

                if (isAgent)
                {
                    if (list.FirstOrDefault(i => i.StartsWith("RSD")) == null)
                    {
                        list.Insert(3, "RSD" + DateTime.Now.ToString("yyyy-MM-dd"));
                    }
                }

                if (sRequestType == "Lodge")
                {
                    if (list.FirstOrDefault(i => i.StartsWith("STC")) == null)
                        list.Insert(2, "STCTrueAndCorrect");
                    var false1 = list.FirstOrDefault(i => i.StartsWith("SAI"));
                    if (false1 == null)
                        list.Insert(2, "SAItrue");
                    if (list.FirstOrDefault(i => i.StartsWith("DSD")) == null)
                        list.Insert(2, "DSD" + DateTime.Now.ToString("yyyy-MM-dd"));

                    if (false1 == null)
                        list.Insert(2, "SITTest");
                }

                // When an EHX or EHY line exists, the OAG and OAH lines are kept; otherwise the
                // first line of each is removed.
                if ((list.FirstOrDefault(i => i.StartsWith("EHX")) != null
                    || list.FirstOrDefault(i => i.StartsWith("EHY")) != null))
                {
                    return;
                }

                var sCAU = list.FirstOrDefault(i => i.StartsWith("OAG"));
                if (sCAU != null)
                {
                    list.Remove(sCAU);
                }
                var sCAV = list.FirstOrDefault(i => i.StartsWith("OAH"));
                if (sCAV != null)
                {
                    list.Remove(sCAV);
                }
            }
            else if (sRequestType == "List")
            {
                if (list.FirstOrDefault(i => i.StartsWith("SCC")) == null)
                    list.Insert(1, "SCCUnlodged");

                if (list.FirstOrDefault(i => i.StartsWith("OBC")) == null)
                    list.Insert(2, "OBC1");

                if (isAgent)
                {
                    if (list.FirstOrDefault(i => i.StartsWith("RSD")) == null)
                        list.Insert(3, "RSD" + DateTime.Now.ToString("yyyy-MM-dd"));
                }
            }
            else
            {
                if (sRequestType == "Prefill")
                {

                    if (isAgent)
                    {
                        if (list.FirstOrDefault(i => i.StartsWith("RSD")) == null)
                            list.Insert(3, "RSD" + DateTime.Now.ToString("yyyy-MM-dd"));
                    }
                }
            }
        }

        /// <summary>
        /// Splits the raw text on XXX and keeps only sections that begin with PY or PL. Each
        /// section is split on ^, and every piece except the bare PY or PL marker and empty pieces
        /// is returned with line breaks removed. A section PY^AAA1^BBB2 yields AAA1 and BBB2.
        /// </summary>
        public List<string> ReadITRWorksheetData(string data)
        {
            var list = new List<string>();
            string[] stringSeparators = new string[] { "XXX" };
            var lines = data.Split(stringSeparators, StringSplitOptions.None);
            foreach (var line in lines)
            {
                if (!string.IsNullOrEmpty(line))
                {
                    if (line.StartsWith("PY") || line.StartsWith("PL"))
                    {
                        var stringSeperators = new[] { "^" };
                        var lineItems = line.Split(stringSeperators, StringSplitOptions.None);
                        foreach (var lineItem in lineItems)
                        {
                            var newLineItem = lineItem.Replace("^ZZZ", "").
                                Replace("\r\n", "");
                            if (!string.Equals(newLineItem, "PY") &&
                                !string.Equals(newLineItem, "PL") && !string.IsNullOrEmpty(newLineItem))
                            {
                                list.Add(lineItem.Replace("\r\n", ""));
                            }
                        }
                    }
                }
            }
            return list;
        }


        /// <summary>
        /// Copies lines from StartIndex, or from the line after it when a ScheduleTag is given.
        /// Copying stops before a ZZZ line, a line equal to ScheduleTag, or a line starting with
        /// XXX. Every AEB line in the whole input is then appended, even one already copied. For
        /// ScheduleTag XXXY the AGJ line is appended too, and SingleOrDefault throws if there are
        /// several. Example: data AWRxx, SCH, AAA1, BBB2, SCH with StartIndex 1 and tag SCH gives
        /// AAA1 and BBB2.
        /// </summary>
        public List<string> ReadScheduleData(List<string> data, int StartIndex, string ScheduleTag)
        {
            var list = new List<string>();
            var iStart = string.IsNullOrEmpty(ScheduleTag) ? StartIndex : StartIndex + 1;
            for (var i = iStart; i < data.Count; i++)
            {
                if (data[i] == "ZZZ")
                {
                    break;
                }
                if (!string.IsNullOrEmpty(ScheduleTag) && data[i] == ScheduleTag)
                {
                    break;
                }
                if (data[i].StartsWith("XXX"))
                {
                    break;
                }
                list.Add(data[i].Replace("\r\n", ""));
            }

            var foundItems = data.FindAll(i => i.StartsWith("AEB"));
            if (foundItems.Count > 0)
            {
                list.AddRange(foundItems);
            }

            if (ScheduleTag == "XXXY")
            {
                var AGJ = data.SingleOrDefault(i => i.StartsWith("AGJ"));
                if (!string.IsNullOrEmpty(AGJ))
                {
                    list.Add(AGJ);
                }
            }

            return list;
        }

        /// <summary>
        /// Turns each non-empty line into a record: a three-character tag, the rest as value, a
        /// running Index over kept lines, Read 0, and an occurrence one above the highest seen so
        /// far for the tag. AAA1, BBB2, AAA3 give AAA occurrences 1 and 2 and BBB occurrence 1. A
        /// line shorter than three characters makes Substring throw.
        /// </summary>
        private List<ElsData> ReadElsValue(List<string> data)
        {
            var elsData = new List<ElsData>();
            var iIndex = 0;
            foreach (var line in data)
            {
                if (!string.IsNullOrEmpty(line))
                {
                    var lineData = line.Replace("\r\n", "");
                    var existingItems = elsData.FindAll(e => e.Tag == lineData.Substring(0, 3));
                    var occurrence = 1;
                    if (existingItems.Count > 0)
                    {
                        occurrence = existingItems.Max(e => e.NoOfOccurrence);
                        occurrence++;
                    }
                    elsData.Add(new ElsData
                    {
                        Index = iIndex,
                        Tag = lineData.Substring(0, 3),
                        Value = lineData.Substring(3),
                        Read = 0,
                        NoOfOccurrence = occurrence
                    });
                    iIndex++;
                }
            }
            return elsData;
        }
    }
}
