using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace SBRMapping.Tests
{
    public class ElsReadingTests
    {
        [Fact]
        public void ReadElsFile_SplitsTheRecordAndFindsSchedulesAndTan()
        {
            var sFile = Path.GetTempFileName();
            File.WriteAllText(sFile, "^AWREC^ABB2018^^AAE1234\r\n5678^TFN123456789^XXXI^IDCC^ZZZ");
            var mappingHelper = new MappingHelper();
            try
            {
                var lines = mappingHelper.ReadElsFile(sFile);

                Assert.Equal(new[] { "AWREC", "ABB2018", "AAE12345678", "TFN123456789", "XXXI", "IDCC", "ZZZ" }, lines);
                Assert.Equal("12345678", mappingHelper.GetTAN(sFile));
                Assert.Equal(new[] { Tuple.Create(4, "XXXI"), Tuple.Create(6, "ZZZ") }, mappingHelper.GetScheduleList(File.ReadAllText(sFile)));
            }
            finally
            {
                File.Delete(sFile);
            }
        }

        [Fact]
        public void ScheduleAndValueReading_FollowTheirStopAndJoinRules()
        {
            var mappingHelper = new MappingHelper();
            var service = mappingHelper.MappingHelperService;
            var lines = mappingHelper.ReadElsData("^AWREC^EBNSmith^EBNJones^AEB1^XXXI^IDCC^XXXBP^LSA5^ZZZ");

            Assert.Equal("Smith Jones", service.GetValueFromElsList(lines, "EBN"));
            Assert.Equal("", service.GetValueFromElsList(lines, "TFN"));
            // The main form stops at the first schedule; every AEB line of the record is added.
            Assert.Equal(new List<string> { "AWREC", "EBNSmith", "EBNJones", "AEB1", "AEB1" }, service.ReadScheduleData(lines, 0, null));
            // A schedule starts after its tag and stops at the next one.
            Assert.Equal(new List<string> { "IDCC", "AEB1" }, service.ReadScheduleData(lines, 4, "XXXI"));
            Assert.Equal(new[] { 2, 4 }, mappingHelper.GetScheduleListFromElsData("^AWREC^EBNA^XXXI^IDCC^ZZZ").ConvertAll(t => t.Item1));
            Assert.Empty(mappingHelper.GetScheduleList("^AWREC^EBNSmith^ZZZ"));
            // Worksheet sections (PY, PL) are taken whole from the raw record, other schedules left out.
            Assert.Equal(new List<string> { "PYA1", "PYB2", "PLA3", "ZZZ" }, service.ReadITRWorksheetData("^AWREI^XXXPY^PYA1^PYB2^XXXI^IDCC^XXXPL^PLA3^ZZZ"));
        }
    }
}
