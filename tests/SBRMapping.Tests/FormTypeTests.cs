/*
 * Pins the lookups that choose templates: the mapping template by return type, request type and
 * agent flag, the schedule template by schedule code, and the names and client types FormTypes
 * gives for return codes.
 */
using Xunit;

namespace SBRMapping.Tests
{
    public class FormTypeTests
    {
        /// <summary>
        /// EC adds _Agent only for an agent; EB gives FBT even for one; BA with List gives AS_List;
        /// an unknown code gives OTHER.
        /// </summary>
        [Theory]
        [InlineData("EC", "Prelodge", true, "CTR_Agent")]
        [InlineData("EC", "Prelodge", false, "CTR")]
        [InlineData("BA", "Prelodge", true, "AS_Lodge_Agent")]
        [InlineData("BA", "List", false, "AS_List")]
        [InlineData("EB", "Prelodge", true, "FBT")]
        [InlineData("DA", "Prelodge", true, "DDADD_Agent")]
        [InlineData("YY", "Prelodge", true, "IEE_Standalone")]
        [InlineData("ZQ", "Prelodge", true, "OTHER")]
        public void GetMappingTemplateName_ByReturnTypeRequestAndAgent(string sReturnType, string requestType, bool isAgent, string sExpected)
        {
            var sTemplateName = new MappingHelper().MappingHelperService.GetMappingTemplateName(new FormTypes(), sReturnType, ref requestType, isAgent);

            Assert.Equal(sExpected, sTemplateName);
        }

        [Fact]
        public void GetScheduleType_NamesScheduleTemplatesAndStandaloneForms()
        {
            Assert.Equal("IDS", MappingHelperService.GetScheduleType("I", out var standAlone, null));
            Assert.False(standAlone);
            // BR names the RS template and marks it standalone, unlike I; an unknown code gives an
            // empty name.
            Assert.Equal("RS", MappingHelperService.GetScheduleType("BR", out standAlone, null));
            Assert.True(standAlone);
            Assert.Equal("", MappingHelperService.GetScheduleType("Q", out standAlone, null));
        }

        [Fact]
        public void FormTypes_LookUpCodesIgnoringCase()
        {
            var formTypes = new FormTypes();

            // The lookup ignores case; EX gives Other, spelled unlike the OTHER template name.
            Assert.Equal("CTR", formTypes.GetNameByType("ec", out var requestType));
            Assert.Equal("", requestType);
            Assert.Equal("Other", formTypes.GetNameByType("EX", out _));
            Assert.Equal("051", formTypes.GetClientTypeByMainForm("EC"));
            Assert.Equal("", formTypes.GetClientTypeByMainForm("BA"));
        }
    }
}
