/*
 * Runs PopulateRequest end to end through MappingHelper. Each test builds a caret-separated ELS
 * record with TestHelpers, maps it as the main form or as a schedule, and checks the items and
 * contexts of the returned DataObject. The cases cover form and request-type defaults,
 * reporting-party contexts, the looked-up code contexts of the international dealings schedule,
 * root and group conditions, repeating items and groups, and value formats such as minus markers,
 * padded postcodes and reordered dates.
 */
using System;
using System.Linq;
using Xunit;
using static SBRMapping.Tests.TestHelpers;

namespace SBRMapping.Tests
{
    public class PopulateRequestTests
    {
        /// <summary>
        /// A new MappingHelper, as every test here uses: the country tables must come from the
        /// record's year (ABB), not from the current financial year, which has no resource set.
        /// </summary>
        [Fact]
        public void CompanyReturn_MapsItemsAndContextsWithTheRecordYearTables()
        {
            // These lines follow CompanyLines, so the record also carries TFN 123456789 and the
            // ABN. The expected total of 1250 is AJL's 1000 plus IFZ's 250, and the two country
            // names are expected as the lower-case codes nz and au.
            var dataObject = Populate(CompanyRecord("DSG15092018", "AJL1000", "IFZ250", "PCYNew Zealand", "RCYAustralia"));

            Assert.Equal("CTR", dataObject.FormType);
            Assert.Equal("Prelodge", dataObject.RequestType);
            Assert.Equal("Example Pty Ltd", Value(dataObject, "OrganisationNameDetails.OrganisationalName.Text"));
            Assert.Equal("false", Value(dataObject, "Report.Amendment.Indicator"));
            Assert.Equal("2018-09-15", Value(dataObject, "Declaration.Signature.Date"));
            Assert.Equal("1250", Value(dataObject, "Income.Total.Amount"));
            Assert.Equal("nz", Value(dataObject, "AddressDetails.Country.Code"));
            Assert.Equal("au", Value(dataObject, "Residency.Country.Code"));
            // The AAE item is placed in the INT context rather than the RP context.
            Assert.Equal("INT", dataObject.ItemList.Single(i => i.ELS == "AAE").ContextID);

            // RP takes its identifier from the TFN line. Its dates span the financial year that
            // ends in the ABB year: for 2018 that is 2017-07-01 to 2018-06-30.
            var reportingParty = dataObject.ContextList.Single(c => c.ContextID == "RP");
            Assert.Equal("123456789", reportingParty.Identifier);
            Assert.Equal("2017-07-01", reportingParty.StartDate);
            Assert.Equal("2018-06-30", reportingParty.EndDate);
            // INT's identifier is the fourth argument that Populate passes to PopulateRequest, not
            // a tag in the record.
            Assert.Equal("12345678901", dataObject.ContextList.Single(c => c.ContextID == "INT").Identifier);
        }

        [Fact]
        public void ActivityStatementPrelodge_GetsItsDefaultsAndPeriod()
        {
            // Record is used instead of CompanyRecord because this statement carries its own form
            // line and ABN and has no TFN line.
            var dataObject = Populate(Record(new[] { "AWRBA", "ABB2018", "ABN51824753556", "EBNExample Pty Ltd", "ARA2017-07-01", "ARB2018-06-30", "GST5000" }));

            Assert.Equal("AS", dataObject.FormType);
            // The false argument is needed because these elements are in the as namespace, not the
            // company return's namespace.
            Assert.Equal("Business Activity Statement", Value(dataObject, "{http://sbr.gov.au/ato/as}Report.Name.Text", false));
            Assert.Equal("false", Value(dataObject, "{http://sbr.gov.au/ato/as}Report.Final.Indicator", false));
            Assert.Equal("1", Value(dataObject, "{http://sbr.gov.au/ato/as}Lodgment.Obligation.Code", false));
            Assert.Equal("5000", Value(dataObject, "{http://sbr.gov.au/ato/as}GoodsAndServicesTax.Payable.Amount", false));
            // Under Prelodge the statement type is absent. The next test shows that it appears
            // under Lodge.
            Assert.Null(Value(dataObject, "{http://sbr.gov.au/ato/as}Declaration.StatementType.Code", false));
            var reportingParty = dataObject.ContextList.Single(c => c.ContextID == "RP");
            // Here the RP identifier is the ABN, and its dates match the ARA and ARB lines rather
            // than being derived from ABB.
            Assert.Equal("51824753556", reportingParty.Identifier);
            Assert.Equal("2017-07-01", reportingParty.StartDate);
            Assert.Equal("2018-06-30", reportingParty.EndDate);
        }

        [Fact]
        public void ActivityStatementLodge_AddsTheDeclarationDefaults()
        {
            // This is the same statement with no GST or EBN line, mapped with the request type set
            // to Lodge.
            var dataObject = Populate(Record(new[] { "AWRBA", "ABB2018", "ABN51824753556", "ARA2017-07-01", "ARB2018-06-30" }), "Lodge");

            Assert.Equal("true", Value(dataObject, "{http://sbr.gov.au/ato/as}Declaration.StatementAccepted.Indicator", false));
            Assert.Equal("Test", Value(dataObject, "{http://sbr.gov.au/ato/as}Declaration.SignatoryIdentifier.Text", false));
            Assert.Equal("TrueAndCorrect", Value(dataObject, "{http://sbr.gov.au/ato/as}Declaration.StatementType.Code", false));
        }

        [Fact]
        public void InternationalDealingsSchedule_PutsTheLookedUpCodesInItsContexts()
        {
            var sData = CompanyRecord("DSG15092018", "AJL1000", "IFZ250", "PCYNew Zealand", "RCYAustralia",
                "XXXI", "IDCC", "IDA250000", "ITT1", "ITA120000", "ICCUSD", "ICA80000", "IRCUnited States", "IRA60000");
            var mappingHelper = new MappingHelper();
            // The first schedule in the record is used. The part of its Item2 after the first
            // three characters picks the template name through GetScheduleType.
            var schedule = mappingHelper.GetScheduleList(sData).First();
            var sTemplateName = MappingHelperService.GetScheduleType(schedule.Item2.Substring(3), out _, null);
            var requestType = "Prelodge";

            var dataObject = mappingHelper.MappingHelperService.PopulateRequest(schedule.Item1, schedule.Item2, sData, "12345678901", ref requestType, sTemplateName, -1, out _);

            Assert.Equal("IDS", dataObject.FormType);
            // Each item's context id is RP. followed by the code looked up from its IDC, ITT, ICC
            // or IRC line. The items keep the order of their amount tags.
            Assert.Equal(new[] { "RP.Manufacturing", "RP.TangibleProperty", "RP.USD", "RP.us" }, dataObject.ItemList.Select(i => i.ContextID));
            Assert.Equal(new[] { "250000", "120000", "80000", "60000" }, dataObject.ItemList.Select(i => i.DataValue));
            // Split('}')[1] drops the namespace in braces from each dimension value, leaving only
            // the code.
            var dimensionValues = dataObject.ContextList.SelectMany(c => c.DimensionList).Select(d => d.Value.Split('}')[1]).ToList();
            Assert.Contains("Manufacturing", dimensionValues);
            Assert.Contains("TangibleProperty", dimensionValues);
            Assert.Contains("USD", dimensionValues);
            Assert.Contains("us", dimensionValues);
            // Every context shares the TFN identifier and the year end, so the looked-up
            // dimensions do not change the entity or the period.
            Assert.All(dataObject.ContextList, c => Assert.Equal("123456789", c.Identifier));
            Assert.All(dataObject.ContextList, c => Assert.Equal("2018-06-30", c.EndDate));
        }

        [Fact]
        public void InternationalDealingsSchedule_WithoutItsCodeTags_KeepsTheTemplateContexts()
        {
            // Only the amount tags are given here, with none of the code tags.
            var sData = CompanyRecord("XXXI", "IDA250000", "ITA120000", "ICA80000", "IRA60000");
            var mappingHelper = new MappingHelper();
            var schedule = mappingHelper.GetScheduleList(sData).First();
            var requestType = "Prelodge";

            // The template name IDS is passed directly instead of being taken from
            // GetScheduleType.
            var dataObject = mappingHelper.MappingHelperService.PopulateRequest(schedule.Item1, schedule.Item2, sData, "12345678901", ref requestType, "IDS", -1, out _);

            // With no code to look up, each item keeps its template context id, while its amount
            // is still mapped.
            Assert.Equal(new[] { "RP.ActivityCode", "RP.TransactionType", "RP.CurrencyCode", "RP.CountryCode" }, dataObject.ItemList.Select(i => i.ContextID));
            Assert.Equal(new[] { "250000", "120000", "80000", "60000" }, dataObject.ItemList.Select(i => i.DataValue));
        }

        [Fact]
        public void FormWithoutTemplate_GivesNoRequest()
        {
            var requestType = "Prelodge";
            // The AWREB form is given a null template name, and the test expects null both for the
            // request and for the formObject out value.
            var dataObject = new MappingHelper().MappingHelperService.PopulateRequest(0, null, Record(new[] { "AWREB", "ABB2018", "EBNExample Pty Ltd" }), "12345678901", ref requestType, null, -1, out var formObject);

            Assert.Null(dataObject);
            Assert.Null(formObject);
        }

        [Fact]
        public void RootConditions_KeepItemsWhoseConditionsHold()
        {
            // Each line is chosen so that its condition holds: a named ULT, an HCA that differs
            // from the record's ABN, SBEY, a positive LCF, an FTB amount, and a TXI amount.
            var dataObject = Populate(CompanyRecord("PCD800", "PHN02/98765432", "PHTW", "ULTParent Holdings Ltd", "HCA98765432109", "SBEY", "LCF5000",
                "FTB500", "EXA300", "EXB50", "EXC20", "TXI10000"));

            // The postcode is padded to four digits, so 800 becomes 0800.
            Assert.Equal("0800", Value(dataObject, "AddressDetails.Postcode.Text"));
            // Only the part of the PHN value after the slash is kept.
            Assert.Equal("98765432", Value(dataObject, "ElectronicContact.Telephone.Number"));
            Assert.Equal("true", Value(dataObject, "UltimateHoldingCompany.Indicator"));
            Assert.Equal("98765432109", Value(dataObject, "HoldingCompany.AustralianBusinessNumber.Identifier"));
            Assert.Equal("true", Value(dataObject, "SmallBusinessEntity.Indicator"));
            Assert.Equal("true", Value(dataObject, "TaxLosses.CarriedForward.Indicator"));
            Assert.Equal("true", Value(dataObject, "ForeignIncome.Indicator"));
            // The expected 330 is EXA 300 plus EXB 50 minus EXC 20.
            Assert.Equal("330", Value(dataObject, "Expense.Total.Amount"));
            // The test expects 3000 for TXI 10000, which is three tenths of it.
            Assert.Equal("3000", Value(dataObject, "IncomeTax.TaxOnTaxableIncome.Amount"));
            Assert.Equal("051", Value(dataObject, "Report.ClientType.Code"));
        }

        [Fact]
        public void RootConditions_DropItemsWhoseConditionsFail()
        {
            // Each line is chosen so that its condition fails: ULT is empty, HCA repeats the
            // record's own ABN, SBE is N, LCF is negative through /L, and there is no FTB or TXI
            // line.
            var dataObject = Populate(CompanyRecord("PCD2000", "ULT", "HCA51824753556", "SBEN", "LCF150/L", "EXB-5", "EXC20"));

            // A postcode that already has four digits is kept as it is.
            Assert.Equal("2000", Value(dataObject, "AddressDetails.Postcode.Text"));
            Assert.Null(Value(dataObject, "UltimateHoldingCompany.Indicator"));
            Assert.Null(Value(dataObject, "HoldingCompany.AustralianBusinessNumber.Identifier"));
            Assert.Null(Value(dataObject, "SmallBusinessEntity.Indicator"));
            Assert.Null(Value(dataObject, "TaxLosses.CarriedForward.Indicator"));
            Assert.Null(Value(dataObject, "ForeignIncome.Indicator"));
            Assert.Null(Value(dataObject, "IncomeTax.TaxOnTaxableIncome.Amount"));
            // A missing tag counts as zero, and a negative value keeps its sign.
            Assert.Equal("-25", Value(dataObject, "Expense.Total.Amount"));
        }

        [Fact]
        public void SubstringCondition_WithItsTagAbsent_StillTakesThePartOfTheItemsOwnValue()
        {
            // The record has a PHN line but no PHT line.
            var dataObject = Populate(CompanyRecord("PHN02/98765432"));

            Assert.Equal("98765432", Value(dataObject, "ElectronicContact.Telephone.Number"));
        }

        [Fact]
        public void RepeatItemsAndGroups_EmitEveryOccurrence_AndGroupConditionsDropPerOccurrence()
        {
            // The record has two PNM lines, then SHN/SHA pairs followed by a third SHA with no SHN
            // before it.
            var dataObject = Populate(CompanyRecord("PNMFirst Pty Ltd", "PNMSecond Pty Ltd",
                "SHNJane Citizen", "SHA1200", "SHNJohn Citizen", "SHA800", "SHA300"));

            // Both previous names are kept, in record order.
            Assert.Equal(new[] { "First Pty Ltd", "Second Pty Ltd" }, Values(dataObject, CtrNamespace + "OrganisationNameDetails.PreviousName.Text"));
            var dividends = dataObject.ItemList.Where(i => i.UniqueID == CtrNamespace + "Dividend.Paid.Amount").ToList();
            // The third amount has no shareholder name at its occurrence, so NotNull drops it.
            Assert.Equal(new[] { "1200", "800" }, dividends.Select(i => i.DataValue));
            // ParentOccurrence counts from 1 in record order.
            Assert.Equal(new[] { 1, 2 }, dividends.Select(i => i.ParentOccurrence));
            // The tuple list still has a third occurrence even though its amount was dropped, so
            // the group is emitted at every occurrence of any of its lines.
            Assert.Equal(new[] { 1, 2, 3 }, dataObject.TupleItemList.Where(t => t.ItemID == CtrNamespace + "DividendPaid").Select(t => t.ParentOccurrence));
        }

        /// <summary>
        /// The second shareholder has no address and a type that fails the franking condition; the
        /// first has a type that fails the withholding condition. A failed condition gives no value.
        /// </summary>
        [Fact]
        public void GroupConditionsAndConcatenation_HoldAtEveryOccurrence()
        {
            // Jane has an address, type F, franking 360 and withholding 100. John has no address,
            // type U, franking 0 and withholding 80.
            var dataObject = Populate(CompanyRecord("SHNJane Citizen", "SHA1200", "SHD1 Main St", "SHTF", "SHF360", "SHW100",
                "SHNJohn Citizen", "SHA800", "SHTU", "SHF0", "SHW80"));

            Assert.Equal(new[] { "1200", "800" }, Values(dataObject, CtrNamespace + "Dividend.Paid.Amount"));
            // Only the first address is checked, since John gives none.
            Assert.Equal("1 Main St", Values(dataObject, CtrNamespace + "Shareholder.Address.Text").First());
            // Each list keeps one entry per shareholder, with null at the occurrence whose
            // condition fails, so each index lines up with its occurrence.
            Assert.Equal(new[] { "360", null }, Values(dataObject, CtrNamespace + "Dividend.FrankingCredit.Amount"));
            Assert.Equal(new[] { null, "80" }, Values(dataObject, CtrNamespace + "Dividend.WithholdingTax.Amount"));
        }

        [Fact]
        public void GroupOfChildGroups_RepeatsWhileAnyChildGroupHasAnotherOccurrence()
        {
            // DNM appears twice, but DRM appears only once.
            var dataObject = Populate(CompanyRecord("DNMJane Citizen", "DRM50000", "DNMJohn Citizen"));

            // The group reaches a second occurrence because the DNM child has a second line, even
            // though DRM has none.
            Assert.Equal(new[] { "Jane Citizen", "John Citizen" }, Values(dataObject, CtrNamespace + "Director.Name.Text"));
            Assert.Equal(new[] { 1, 2 }, dataObject.ItemList.Where(i => i.UniqueID == CtrNamespace + "Director.Name.Text").Select(i => i.ParentOccurrence));
        }

        [Fact]
        public void ValueFormats_MinusMarkerAndDates()
        {
            // The /L suffix marks a negative amount, and the DSG date is already hyphenated.
            var dataObject = Populate(CompanyRecord("AJL150/L", "DSG2018-09-15"));

            Assert.Equal("-150", Value(dataObject, "Income.Sales.Amount"));
            // A hyphenated date is kept unchanged, unlike the day-month-year form in the first
            // test.
            Assert.Equal("2018-09-15", Value(dataObject, "Declaration.Signature.Date"));
        }

        [Fact]
        public void ElsTagsParameters_ReorderDatesWithoutHyphens()
        {
            // Only the ninth and tenth arguments, the start and end dates, are checked here.
            var parameters = new ELStagsParameters("1", "EC", -1, 1, "X", null, null, null, "01072017", "2018-06-30", null, null);
            var noEndDate = new ELStagsParameters("1", "EC", -1, 1, "X", null, null, null, "01072017", null, null, null);

            // 01072017 is read as day, month, year, giving 2017-07-01.
            Assert.Equal("2017-07-01", parameters.SbrStartDate);
            Assert.Equal("2018-06-30", parameters.SbrEndDate);
            // A null end date stays null instead of being reordered.
            Assert.Null(noEndDate.SbrEndDate);
        }
    }
}
