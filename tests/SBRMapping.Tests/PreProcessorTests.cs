/*
 * Checks that a step added to MappingPreProcessor.Instance runs at two stages. The first is when
 * ReadElsData splits the record into lines, and the second is when PopulateRequest maps a
 * section's records. TradingNameAction's line overload rewrites the raw lines, and its record
 * overload changes the parsed records. The upper-cased name already reads "and", which shows that
 * the record stage sees the line stage's output.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static SBRMapping.Tests.TestHelpers;

namespace SBRMapping.Tests
{
    public class PreProcessorTests
    {
        /// <summary>
        /// A caller's step: it writes "and" for "&amp;" in trading-name lines, and upper-cases the
        /// trading-name records of the section being mapped. No other test uses the TRN tag.
        /// </summary>
        private class TradingNameAction : BaseAction
        {
            public void Execute(MappingPreProcessorSetting config, string mainForm, string schedule, List<MappingHelper.ElsData> allElsElements, List<MappingHelper.ElsData> scheduleElsElements)
            {
                // Only the records of the section being mapped are changed, in place, so the
                // mapping picks up the new values.
                foreach (var elsItem in scheduleElsElements.Where(e => e.Tag == "TRN"))
                {
                    elsItem.Value = elsItem.Value.ToUpper();
                }
            }

            public List<string> Execute(MappingPreProcessorSetting config, List<string> elsData)
            {
                // StartsWith tests the tag at the start of the line, and Replace changes every "&"
                // in it. Other lines come back unchanged and in the same order.
                return elsData.Select(sLine => sLine.StartsWith("TRN") ? sLine.Replace("&", "and") : sLine).ToList();
            }
        }

        [Fact]
        public void AddedStep_RewritesReadLinesAndMappedRecords()
        {
            // Instance is shared, so this step stays added for any test that runs after this one.
            MappingPreProcessor.Instance.AddAction(new TradingNameAction(), new MappingPreProcessorSetting());
            var sData = CompanyRecord("TRNSmith & Co");

            var lines = new MappingHelper().ReadElsData(sData);
            var dataObject = Populate(sData);

            // The lines from ReadElsData show the line stage: the TRN line is rewritten and the
            // EBN line is left untouched.
            Assert.Contains("TRNSmith and Co", lines);
            Assert.Contains("EBNExample Pty Ltd", lines);
            // SMITH AND CO shows that both stages applied, with the line rewrite first.
            Assert.Equal("SMITH AND CO", Value(dataObject, "OrganisationNameDetails.TradingName.Text"));
            Assert.Equal("Example Pty Ltd", Value(dataObject, "OrganisationNameDetails.OrganisationalName.Text"));
        }
    }
}
