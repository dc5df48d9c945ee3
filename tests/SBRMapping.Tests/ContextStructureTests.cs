/*
 * Checks how ContextStructureList builds context structures from context CSV text, from a CSV file
 * and from the contexts of an XBRL instance, and how those structures are compared. The first test
 * pins which rows are kept and how explicit and typed dimensions fill their fields. The last test
 * pits a payload context against template contexts converted from ContextItem, where dimensions
 * are written as {namespace}Name.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using SBRLibrary;
using Xunit;

namespace SBRMapping.Tests
{
    public class ContextStructureTests
    {
        /// <summary>
        /// The {0} slot takes the spelling of the Dimension 1 value heading, with or without a
        /// space after the colon; every line, the heading included, ends in a separator and a line
        /// feed.
        /// </summary>
        private const string Header = "Seq Num,Label,Description,Dimension 1: Namespace Prefix,Dimension 1: Name,Dimension 1: Type,Dimension 1: Element,{0},"
                                      + "Dimension 2: Namespace Prefix,Dimension 2: Name,Dimension 2: Type,Dimension 2: Element,Dimension 2: Value,Period Type,Notes,\n";

        private static ContextStructure Label(ContextStructureList list, string sLabel)
        {
            return list.Single(c => c.Label == sLabel);
        }

        [Fact]
        public void PopulateContextFromString_ReadsDimensionsAndPeriods()
        {
            var list = new ContextStructureList();
            // The quoted description of row 1 holds a comma and stays one field; row 3, with no
            // label, and row 5, with no dimension, are expected to be dropped.
            list.PopulateContextFromString(string.Format(Header, "Dimension 1: Value")
                + "1,RP,\"Reporting party, duration\",RprtPyType.02.00,ReportPartyTypeDimension,Explicit,,ReportingParty,,,,,,Duration,anything,\n"
                + "2,RP.Instant,Reporting party at a date,RprtPyType.02.00,ReportPartyTypeDimension,Explicit,,ReportingParty,,,,,,Instant,,\n"
                + "3,,No label,RprtPyType.02.00,ReportPartyTypeDimension,Explicit,,ReportingParty,,,,,,Duration,,\n"
                + "4,RP.Seq,Numbered,RprtPyType.02.00,ReportPartyTypeDimension,Explicit,,ReportingParty,pyde.02.00,SequenceDimension,Typed,SequenceNumber,,Duration,,\n"
                + "5,RP.None,No dimension,,,,,,,,,,,Duration,,\n", "ctr.csv");

            Assert.Equal(new[] { "RP", "RP.Instant", "RP.Seq" }, list.Select(c => c.Label));
            var reportingParty = Label(list, "RP");
            Assert.Equal("Reporting party, duration", reportingParty.Description);
            var dimension = Assert.Single(reportingParty.DimensionItems);
            // An explicit dimension keeps prefix, name and member value from their columns and has
            // no typed member.
            Assert.Equal(("RprtPyType.02.00", "ReportPartyTypeDimension", "ReportingParty", (string)null),
                (dimension.NamespacePrefix, dimension.Name, dimension.Value, dimension.TypedMember));
            // Index 1 is the second dimension of row 4, a typed one: its Element column becomes
            // Name and its Name column becomes TypedMember.
            var typed = Label(list, "RP.Seq").DimensionItems[1];
            Assert.Equal(("SequenceNumber", "SequenceDimension"), (typed.Name, typed.TypedMember));
            Assert.False(reportingParty.IsInstantPeriod);
            Assert.True(Label(list, "RP.Instant").IsInstantPeriod);
            // The same dimension with a different period type gives no match, and so does one
            // extra typed dimension.
            Assert.False(reportingParty.IsContextMatched(Label(list, "RP.Instant"), false));
            Assert.False(reportingParty.IsContextMatched(Label(list, "RP.Seq"), false));
        }

        [Fact]
        public void ContextStructureListFromFile_ReadsTheOtherValueHeaderSpelling()
        {
            var sFile = Path.GetTempFileName();
            // Writes the heading spelled without a space to a temporary file that the finally
            // block removes.
            File.WriteAllText(sFile, string.Format(Header, "Dimension 1:Value")
                + "1,INT,Intermediary,RprtPyType.02.00,ReportPartyTypeDimension,Explicit,,Intermediary,,,,,,Duration,,\n");
            try
            {
                var list = new ContextStructureList(sFile, "ctr.csv");

                Assert.Equal("Intermediary", Assert.Single(Assert.Single(list).DimensionItems).Value);
            }
            finally
            {
                File.Delete(sFile);
            }
        }

        [Fact]
        public void ContextsOfAPayload_MatchTheTemplateContextsWithTheSameDimensions()
        {
            // One instant context whose segment holds an explicit and a typed member, written with
            // prefixes such as RprtPyType.02.00.
            var payload = XElement.Parse(@"<xbrli:xbrl xmlns:xbrli='http://www.xbrl.org/2003/instance' xmlns:xbrldi='http://xbrl.org/2006/xbrldi'>
  <xbrli:context id='RP.Seq(1)'>
    <xbrli:entity><xbrli:identifier scheme='http://www.ato.gov.au/tfn'>123456789</xbrli:identifier>
      <xbrli:segment>
        <xbrldi:explicitMember dimension='RprtPyType.02.00:ReportPartyTypeDimension'>RprtPyType.02.00:ReportingParty</xbrldi:explicitMember>
        <xbrldi:typedMember dimension='pyde.02.00:SequenceDimension'><pyde.02.00:SequenceNumber xmlns:pyde.02.00='http://sbr.gov.au/pyde'>1</pyde.02.00:SequenceNumber></xbrldi:typedMember>
      </xbrli:segment></xbrli:entity>
    <xbrli:period><xbrli:instant>2018-06-30</xbrli:instant></xbrli:period>
  </xbrli:context>
</xbrli:xbrl>");
            var templateContexts = new List<ContextItem>
            {
                new ContextItem
                {
                    // The test expects this ID to match the payload's RP.Seq(1) by name.
                    ContextID = "RPSeq1", IsInstant = true,
                    DimensionList =
                    {
                        new DimensionItem { Key = "{http://sbr.gov.au/dims/RprtPyType.02.00.dims}ReportPartyTypeDimension", Value = "{http://sbr.gov.au/dims/RprtPyType.02.00.dims}ReportingParty" },
                        new DimensionItem { Key = "{http://sbr.gov.au/dims/pyde.02.00.dims}SequenceNumber", TypedMember = "{http://sbr.gov.au/dims/pyde.02.00.dims}SequenceDimension" }
                    }
                },
                new ContextItem
                {
                    ContextID = "RP.Duration",
                    DimensionList = { new DimensionItem { Key = "{http://sbr.gov.au/dims/RprtPyType.02.00.dims}ReportPartyTypeDimension", Value = "{http://sbr.gov.au/dims/RprtPyType.02.00.dims}ReportingParty" } }
                }
            };

            var fromPayload = Assert.Single(new ContextStructureList(payload));
            // The test indexes the result in input order, so index 0 is RPSeq1 and index 1 is
            // RP.Duration.
            var fromTemplate = ContextStructureList.GetContextStructureFromFormObjectContextList(templateContexts);

            Assert.True(fromPayload.IsInstantPeriod);
            Assert.True(fromPayload.IsContextNameMatched(fromTemplate[0]));
            Assert.True(fromTemplate[0].IsContextMatched(fromPayload, false));
            // RP.Duration differs from the payload both in period, being a duration, and in
            // lacking the typed dimension; the reason given names the period.
            Assert.False(fromTemplate[1].IsContextMatched(fromPayload, out var sError, false));
            Assert.Equal("IsIntantPeriod different", sError);
        }
    }
}
