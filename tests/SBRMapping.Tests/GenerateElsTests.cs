/*
 * Checks how MappingHelper turns an XBRL instance back into a lodgment record, starting with ^AWR
 * plus the form code and ending with ^ZZZ, under each mapping layout: the plain Mapping layout, a
 * FormObject read by GenerateElsFile, and the three GenerateElsFileUsingMappingType methods. Every
 * instance shares two contexts for the same period, the reporting party RP01 with a TFN and the
 * intermediary INT01 with an ABN, so a test can tell which context a fact or identifier came from.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using Xunit;

namespace SBRMapping.Tests
{
    public class GenerateElsTests
    {
        /// <summary>
        /// Both contexts run from 2017-07-01 to 2018-06-30 and differ in identifier scheme and in
        /// the ReportPartyTypeDimension member.
        /// </summary>
        private const string Contexts = @"
  <xbrli:context id='RP01'>
    <xbrli:entity><xbrli:identifier scheme='http://www.ato.gov.au/tfn'>123456789</xbrli:identifier>
      <xbrli:segment><xbrldi:explicitMember dimension='RprtPyType.02.00:ReportPartyTypeDimension'>RprtPyType.02.00:ReportingParty</xbrldi:explicitMember></xbrli:segment></xbrli:entity>
    <xbrli:period><xbrli:startDate>2017-07-01</xbrli:startDate><xbrli:endDate>2018-06-30</xbrli:endDate></xbrli:period>
  </xbrli:context>
  <xbrli:context id='INT01'>
    <xbrli:entity><xbrli:identifier scheme='http://www.ato.gov.au/abn'>12345678901</xbrli:identifier>
      <xbrli:segment><xbrldi:explicitMember dimension='RprtPyType.02.00:ReportPartyTypeDimension'>RprtPyType.02.00:Intermediary</xbrldi:explicitMember></xbrli:segment></xbrli:entity>
    <xbrli:period><xbrli:startDate>2017-07-01</xbrli:startDate><xbrli:endDate>2018-06-30</xbrli:endDate></xbrli:period>
  </xbrli:context>";

        /// <summary>
        /// Template contexts RP and INT, given by their dimension member in {namespace}Name form,
        /// which the type 3 and 4 tests pair with RP01 and INT01.
        /// </summary>
        private const string MappingContexts = @"
  <ContextList>
    <ContextItem><ContextID>RP</ContextID><DimensionList><DimensionItem>
      <Key>{http://sbr.gov.au/dims/RprtPyType.02.00.dims}ReportPartyTypeDimension</Key><Value>{http://sbr.gov.au/dims/RprtPyType.02.00.dims}ReportingParty</Value>
    </DimensionItem></DimensionList></ContextItem>
    <ContextItem><ContextID>INT</ContextID><DimensionList><DimensionItem>
      <Key>{http://sbr.gov.au/dims/RprtPyType.02.00.dims}ReportPartyTypeDimension</Key><Value>{http://sbr.gov.au/dims/RprtPyType.02.00.dims}Intermediary</Value>
    </DimensionItem></DimensionList></ContextItem>
  </ContextList>";

        /// <summary>
        /// Wraps the facts after the shared contexts in a root that declares the xbrli, xbrldi and
        /// pf prefixes.
        /// </summary>
        private static XElement Instance(string sFacts)
        {
            return XElement.Parse("<xbrli:xbrl xmlns:xbrli='http://www.xbrl.org/2003/instance' xmlns:xbrldi='http://xbrl.org/2006/xbrldi' xmlns:pf='http://sbr.gov.au/ato/pf'>"
                                  + Contexts + sFacts + "</xbrli:xbrl>");
        }

        [Fact]
        public void GenerateElsFile_ItemMapping_ReadsFactsAndTheReportingContext()
        {
            var instance = Instance("<pf:Name contextRef='INT01'>Agent</pf:Name><pf:Name contextRef='RP01'>Example Pty Ltd</pf:Name><pf:Birth contextRef='RP01'>2001-02-03</pf:Birth>");
            // TFN and ARA name context parts, not elements; EBN limits the Name element to the RP
            // context; DOB is a date; MIS names an element the instance lacks.
            const string sMapping = @"<Mapping>
  <Item><ELS>TFN</ELS><XBRL>Identifier</XBRL></Item>
  <Item><ELS>ARA</ELS><XBRL>StartDate</XBRL></Item>
  <Item><ELS>EBN</ELS><XBRL ContextRef='RP'>{http://sbr.gov.au/ato/pf}Name</XBRL></Item>
  <Item IsDate='true'><ELS>DOB</ELS><XBRL>{http://sbr.gov.au/ato/pf}Birth</XBRL></Item>
  <Item><ELS>MIS</ELS><XBRL>{http://sbr.gov.au/ato/pf}Missing</XBRL></Item>
</Mapping>";

            var sEls = new MappingHelper().GenerateElsFile(instance, sMapping, "GA");

            // TFN takes RP01's 123456789, not INT01's ABN; ARA turns 2017-07-01 into 01072017; EBN
            // skips the Agent fact; DOB turns 2001-02-03 into 03022001; MIS writes nothing.
            Assert.Equal("^AWRGA^TFN123456789^ARA01072017^EBNExample Pty Ltd^DOB03022001^ZZZ", sEls);
        }

        [Fact]
        public void GenerateElsFile_FormObjectMapping_ReadsFactsByElementName()
        {
            var instance = Instance("<pf:Name contextRef='RP01'>Example Pty Ltd</pf:Name><pf:Birth contextRef='RP01'>2001-02-03</pf:Birth>");
            const string sMapping = @"<FormObject><ItemList>
  <Item><ELS>EBN</ELS><UniqueID>{http://sbr.gov.au/ato/pf}Name</UniqueID></Item>
  <Item><ELS>DOB</ELS><UniqueID>{http://sbr.gov.au/ato/pf}Birth</UniqueID><IsDate>1</IsDate></Item>
</ItemList></FormObject>";

            var sEls = new MappingHelper().GenerateElsFile(instance, sMapping, "GA");

            // IsDate 1 gives the same day-month-year form as IsDate='true' in the plain layout.
            Assert.Equal("^AWRGA^EBNExample Pty Ltd^DOB03022001^ZZZ", sEls);
        }

        [Fact]
        public void GenerateElsFileUsingMappingType2_AppliesTheReplacementList()
        {
            var instance = Instance("<pf:Resident contextRef='RP01'>TRUE</pf:Resident>");
            var mapping = XElement.Parse(@"<FormObject><ItemList>
  <Item><ELS>RES</ELS><UniqueID>{http://sbr.gov.au/ato/pf}Resident</UniqueID>
    <ReplaceItemList><ReplaceItem><Key>Y</Key><Value>true</Value></ReplaceItem><ReplaceItem><Key>N</Key><Value>false</Value></ReplaceItem></ReplaceItemList></Item>
</ItemList></FormObject>");

            // The table is read backwards: the fact TRUE matches the Value true, though its case
            // differs, and its Key Y is written.
            var sEls = new MappingHelper().GenerateElsFileUsingMappingType2(instance, mapping, "GA", null);

            Assert.Equal("^AWRGA^RESY^ZZZ", sEls);
        }

        [Fact]
        public void GenerateElsFileUsingMappingType3_TakesTheFactOfTheMatchingContext()
        {
            // Both items read the Name element; the ContextID, matched to RP01 or INT01 through
            // the template contexts, decides which fact each takes.
            var instance = Instance("<pf:Name contextRef='INT01'>Agent</pf:Name><pf:Name contextRef='RP01'>Example Pty Ltd</pf:Name>");
            var mapping = XElement.Parse(@"<FormObject><ItemList>
  <Item><ELS>EBN</ELS><UniqueID>{http://sbr.gov.au/ato/pf}Name</UniqueID><ContextID>RP</ContextID></Item>
  <Item><ELS>AGN</ELS><UniqueID>{http://sbr.gov.au/ato/pf}Name</UniqueID><ContextID>INT</ContextID></Item>
</ItemList>" + MappingContexts + "</FormObject>");

            var sEls = new MappingHelper().GenerateElsFileUsingMappingType3(instance, mapping, "GA");

            Assert.Equal("^AWRGA^EBNExample Pty Ltd^AGNAgent^ZZZ", sEls);
        }

        [Fact]
        public void GenerateElsFileUsingMappingType4_WritesOneBlockPerRepeat()
        {
            // Adds a second pair of contexts, RP02 and INT02, and one Name and one Amount fact for
            // each of RP01 and RP02.
            var instance = XElement.Parse(Instance("").ToString().Replace("</xbrli:xbrl>",
                Contexts.Replace("RP01", "RP02").Replace("INT01", "INT02")
                + "<pf:Name contextRef='RP01'>Alpha</pf:Name><pf:Amount contextRef='RP01'>10</pf:Amount>"
                + "<pf:Name contextRef='RP02'>Beta</pf:Name><pf:Amount contextRef='RP02'>20</pf:Amount></xbrli:xbrl>"));
            var mapping = XElement.Parse(@"<FormObject><ItemList>
  <Item><ELS>NAM</ELS><UniqueID>{http://sbr.gov.au/ato/pf}Name</UniqueID><ContextID>RP</ContextID></Item>
  <Item><ELS>AMT</ELS><UniqueID>{http://sbr.gov.au/ato/pf}Amount</UniqueID><ContextID>RP</ContextID></Item>
  <Item><ELS>TFN</ELS><TargetXPath>xbrli:context[1]/xbrli:entity/xbrli:identifier</TargetXPath></Item>
</ItemList>" + MappingContexts + "</FormObject>");

            var sEls = new MappingHelper().GenerateElsFileUsingMappingType4(instance, mapping, "GA");

            // Alpha and Beta go into separate lines in document order; the TargetXPath TFN reads
            // the document's first context in each block, and only the last block ends with ^ZZZ.
            Assert.Equal(new[] { "^AWRGA^NAMAlpha^AMT10^TFN123456789", "^AWRGA^NAMBeta^AMT20^TFN123456789^ZZZ" },
                sEls.Split(new[] { "\r\n", "\n" }, System.StringSplitOptions.None));
        }

        /// <summary>
        /// The contexts before the first block are carried into each further pass once, not
        /// doubled on every pass, so thirty repeats finish at once.
        /// </summary>
        [Fact]
        public async Task GenerateElsFileUsingMappingType4_ManyRepeats_CarryTheLeadingContextsOnce()
        {
            // Thirty Name facts, all in RP01.
            var sFacts = string.Concat(Enumerable.Range(1, 30).Select(iIndex => "<pf:Name contextRef='RP01'>Name" + iIndex + "</pf:Name>"));
            var mapping = XElement.Parse(@"<FormObject><ItemList>
  <Item><ELS>NAM</ELS><UniqueID>{http://sbr.gov.au/ato/pf}Name</UniqueID><ContextID>RP</ContextID></Item>
</ItemList>" + MappingContexts + "</FormObject>");

            // Runs on the thread pool so the test can stop waiting after ten seconds; the run
            // itself is not cancelled.
            var generation = Task.Run(() => new MappingHelper().GenerateElsFileUsingMappingType4(Instance(sFacts), mapping, "GA"));

            Assert.Same(generation, await Task.WhenAny(generation, Task.Delay(TimeSpan.FromSeconds(10))));
            var blocks = (await generation).Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
            // Each fact makes its own block, and the last block carries the closing tag.
            Assert.Equal(30, blocks.Length);
            Assert.Equal("^AWRGA^NAMName30^ZZZ", blocks.Last());
        }
    }
}
