using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.IO;
using System.Reflection;

namespace SBRMapping
{
    /// <summary>
    /// Holds every part of one company return, its schedules and its worksheets as plain
    /// properties. No property is set on construction, so each section stays null until a caller
    /// assigns it. Code that reads this object must expect null for any section that was never
    /// filled in.
    /// </summary>
    public class CTRForm
    {
        #region template files
        /// <summary>
        /// This is a manifest resource name, not a file path. It must match the embedded resource
        /// exactly, including case. The name is the assembly's default namespace followed by the
        /// folder path, joined with dots. If the XML is moved or renamed, this string must change
        /// with it, or the lookup finds nothing.
        /// </summary>
        const String TEMPLATE_CTR_PRELODGE = "SBR2013.Template.CTR-PreLodge.xml";
        #endregion

        /// <summary>
        /// The period dates are kept as text, and nothing in this class parses or checks them. Any
        /// format rule depends on the code that writes these values out.
        /// </summary>
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        /// <summary>
        /// This is the only numeric field on the return itself. Unset, it is 0 rather than null, so
        /// a missing year cannot be told apart from year 0.
        /// </summary>
        public int Year { get; set; }

        /// <summary>
        /// Monetary and code values in these sections are strings. Their formatting and rounding
        /// are passed through as given, because no arithmetic is done on them here.
        /// </summary>
        public CompanyInformation CompanyInfo { get; set; }
        public ElectronicFundsTransfer EFT { get; set; }
        public HoldingCompanyItem HoldingCompany { get; set; }
        public MainBusinessActivityDescription BusinessActivityDescription { get; set; }
        public CompanyStatus StatusOfCompany { get; set; }
        public InterposedEntityElectionStatus InterposedEntityElectionStatusItem { get; set; }
        public TaxationOfFinancialArrangements TOFA { get; set; }
        public CalculationOfTotalProfitOrLoss CalculationOfTotalProfitOrLossItem { get; set; }
        public ReconciliationToTaxableIncomeOrLoss ReconciliationToTaxableIncomeOrLossItem { get; set; }
        public FinancialAndOtherInformation FinancialAndOtherInformationItem { get; set; }
        public CapitalAllowances CapitalAllowancesItem { get; set; }
        public SmallBusinessEntityDepreciatingAssets SmallBusinessEntityDepreciatingAssetsItem { get; set; }
        public ConsolidationDeductions ConsolidationDeductionsItem { get; set; }
        public NationalRentalAffordabilityScheme NationalRentalAffordabilitySchemeItem { get; set; }
        public LossesInformation LossesInformationItem { get; set; }
        public PersonalServicesIncome PSI { get; set; }
        public LicensedClubsOnly LicensedClubs { get; set; }
        public LifeInsuranceCompaniesAndFriendlySocietiesOnly LifeInsuranceCompaniesAndFriendlySocieties { get; set; }
        public FirstHomeSaverAccountProvidersOnly FirstHomeSaverAccountProviders { get; set; }
        public PooledDevelopmentFunds PooledDevelopmentFundsItem { get; set; }
        public RetirementSavingsAccountsProvidersOnly RetirementSavingsAccountsProviders { get; set; }
        public ForeignIncomeTaxOffset ForeignIncomeTaxOffsetItem { get; set; }
        public ResearchDevelopmentTaxIncentive ResearchDevelopmentTaxIncentiveItem { get; set; }
        public InternetTrading InternetTradingItem { get; set; }
        public ReportableTaxPosition ReportableTaxPositionItem { get; set; }

        /// <summary>
        /// These three sections sit apart from the numbered items above them. They are still plain
        /// settable members and start as null like the others.
        /// </summary>
        public OverseasTransactionsQuestions OverseasQuestions { get; set; }
        public CalculationStatement CalculationStatementItem { get; set; }
        public Declarations DeclarationsItem { get; set; }

        /// <summary>
        /// This is the only schedule exposed as a member of the return. The other schedule and
        /// worksheet classes nested below have no property here, so a caller has to hold instances
        /// of them separately.
        /// </summary>
        public CapitalGainsTaxSchedule CGTSchedule { get; set; }

        /// <summary>
        /// This overload loads the template into a local that is never returned, so a caller gets
        /// nothing back. If the resource is missing, GetManifestResourceStream returns null and
        /// XElement.Load then throws. The other overload returns null instead.
        /// </summary>
        public void GetResource()
        {
            using var stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(TEMPLATE_CTR_PRELODGE);
            XElement xBusiness = XElement.Load(stream);
        }

        /// <summary>
        /// Retrieve the CTR pre-lodge template as XElement resource
        /// </summary>
        /// <param name="fileName">Name of the xml file</param>
        /// <returns></returns>
        public XElement GetResource(string fileName)
        {

            // The lookup runs against the assembly that contains this class. Moving the class to
            // another assembly means the template must be embedded there as well.
            Assembly _assembly = Assembly.GetExecutingAssembly();
            // The stream is looked up by TEMPLATE_CTR_PRELODGE. The fileName argument is not read
            // anywhere in this method.
            using Stream _textStreamReader = _assembly.GetManifestResourceStream(TEMPLATE_CTR_PRELODGE);

            // GetManifestResourceStream returns null, and does not throw, when no resource has
            // that exact name. Without this check, XElement.Load would throw
            // ArgumentNullException.
            if (_textStreamReader != null)
            {
                // XElement.Load reads the whole stream and throws XmlException if the template is
                // malformed.
                return XElement.Load(_textStreamReader);
            }

            // A null result means the embedded template was not found. Callers must check for it
            // before navigating the tree.
            return null;
        }

        /// <summary>
        /// 300
        /// </summary>
        public class CompanyInformation
        {
            /// <summary>
            /// 301
            /// </summary>
            public string TFN { get; set; }
            /// <summary>
            ///301-A
            /// </summary>
            public string NameOfCompany { get; set; }
            /// <summary>
            /// 310
            /// </summary>
            public string ABN { get; set; }
            /// <summary>
            ///311
            /// </summary>
            public string NameOfBusinessEntity { get; set; }
            /// <summary>
            ///312
            /// </summary>
            public string ACN { get; set; }
            /// <summary>
            ///313
            /// </summary>
            public string ARBN { get; set; }
            /// <summary>
            ///320
            /// </summary>
            public AddressModel CurrentPostalAddress { get; set; }
            /// <summary>
            /// 321
            /// </summary>
            public AddressModel PostalAddressOnPreviousTaxReturn { get; set; }
            /// <summary>
            ///420
            /// </summary>
            public AddressModel BusinessAddressOfMainBusiness { get; set; }
            /// <summary>
            ///340
            /// </summary>
            public bool Final { get; set; }
        }

        /// <summary>
        /// 320-324
        /// 321-324
        /// 420-436
        /// </summary>
        public class AddressModel
        {
            /// <summary>
            /// 320
            /// 321
            /// 420
            /// </summary>
            public string AddressLine1 { get; set; }
            /// <summary>
            /// 322
            /// 323
            /// 422
            /// </summary>
            public string AddressLine2 { get; set; }
            /// <summary>
            /// 324
            /// 324
            /// 436
            /// </summary>
            public string Country { get; set; }
            /// <summary>
            /// 330
            /// </summary>
            public string State { get; set; }
            /// <summary>
            /// 332
            /// </summary>
            public string Suburb { get; set; }
            /// <summary>
            /// 334
            /// </summary>
            public string PostCode { get; set; }
        }

        /// <summary>
        /// 350
        /// </summary>
        public class ElectronicFundsTransfer
        {
            /// <summary>
            /// 350-A
            /// </summary>
            public string BSBNumber { get; set; }
            /// <summary>
            /// 350-B
            /// </summary>
            public string AccountNumber { get; set; }
            /// <summary>
            /// 350-C
            /// </summary>
            public string AccountName { get; set; }
        }

        /// <summary>
        /// 360 
        /// </summary>
        public class HoldingCompanyItem
        {
            /// <summary>
            /// 361 
            /// </summary>
            public string UHCName { get; set; }
            /// <summary>
            /// 362 
            /// </summary>
            public string UHCABN { get; set; }
            /// <summary>
            /// 362
            /// </summary>
            public string UHCCountryCode { get; set; }
            /// <summary>
            /// 363 
            /// </summary>
            public string IHCName { get; set; }
            /// <summary>
            /// 364
            /// </summary>
            public string IHCABN { get; set; }
        }

        /// <summary>
        /// 370
        /// </summary>
        public class MainBusinessActivityDescription
        {
            /// <summary>
            /// 371
            /// </summary>
            public string BusinessEntityDescription { get; set; }
            /// <summary>
            /// Percentage of foreign shareholding percentage
            /// 372
            /// </summary>
            public string PercentageOfForeignShareholding { get; set; }
            /// <summary>
            /// 373 
            /// </summary>
            public string IndustryCode { get; set; }
        }

        /// <summary>
        /// 410,411,430,431
        /// </summary>
        public class CompanyStatus
        {
            /// <summary>
            /// 410,411,430,431
            /// </summary>
            public string Residency { get; set; }
            /// <summary>
            /// 410,411,430,431
            /// </summary>
            public string CompanyType { get; set; }
            /// <summary>
            /// 410,411,430,431
            /// </summary>
            public string ConsolidatedGroupStatus { get; set; }
            /// <summary>
            /// 410,411,430,431
            /// </summary>
            public string BusinessStatus { get; set; }
        }

        /// <summary>
        /// 440
        /// </summary>
        public class InterposedEntityElectionStatus
        {
            /// <summary>
            /// 440-A
            /// </summary>
            public string SpecifiedIncomeYear { get; set; }
            /// <summary>
            /// 440-B
            /// </summary>
            public string RevocationCode { get; set; }
        }

        /// <summary>
        /// 5
        /// </summary>
        public class TaxationOfFinancialArrangements
        {
            /// <summary>
            /// 5-A (primary production)
            /// </summary>
            public string TOFA { get; set; } //TOFIndicator
        }

        /// <summary>
        /// 7-6,6
        /// </summary>
        public class CalculationOfTotalProfitOrLoss
        {
            /// <summary>
            /// CH 2
            /// </summary>
            public class Income
            {
                /// <summary>
                /// 7-A
                /// from Question 6-A and P-A
                /// </summary>
                public string GrossPaymentsSubjectToForeignResidentWithholding { get; set; }
                /// <summary>
                /// 7-B
                ///from  Question 6-B and P-B
                /// </summary>
                public string GrossPaymentsWhereABNNotQuoted { get; set; }
                /// <summary>
                /// 7-C Other sales of goods and services.  GST is not to be removed. 
                /// </summary>
                public string OtherSalesOfGoodsAndServices { get; set; }
                /// <summary>
                /// 7-D
                /// from Q7-I and distribution type  
                /// </summary>
                public string GrossDistributionFromPartnerships { get; set; }
                /// <summary>
                /// 7-E
                /// from  Q7-I and distribution type  
                /// </summary>
                public string GrossDistributionFromTrusts { get; set; }
                /// <summary>
                /// 7-E1 from  Q7-I and distribution type  
                /// </summary>
                public string GrossDistributionFromTrustsActionCode { get; set; }
                /// <summary>
                /// 7-J
                /// </summary>
                public string ForestryManagedInvestmentSchemeIncome { get; set; }
                /// <summary>
                /// 7-F
                /// </summary>
                public string GrossInterest { get; set; }
                /// <summary>
                /// 7-G
                /// </summary>
                public string GrossRentAndOtherLeasingAndHiringIncome { get; set; }
                /// <summary>
                /// 7-H
                /// </summary>
                public string TotalDividends { get; set; }
                /// <summary>
                /// 7-K
                /// </summary>
                public string FringeBenefitEmployeeContributions { get; set; }
                /// <summary>
                /// 7-L
                /// </summary>
                public string AssessableGovernmentIndustryPayments { get; set; }
                /// <summary>
                /// 7-U
                ///  
                ///</summary>
                public string UnrealisedGainsOnRevaluationOfAssetsToFairValue { get; set; }
                /// <summary>
                /// 7-V
                ///  
                ///</summary>
                public string IncomeFromFinancialArrangements { get; set; }
                /// <summary>
                /// 7-M
                /// </summary>
                public string OtherGrossIncome { get; set; }
                /// <summary>
                /// 7-Y
                /// </summary>
                public string TotalIncome { get; set; }
            }
            /// <summary>
            /// CH 6
            /// </summary>
            public class Expenses
            {
                /// <summary>
                /// 6-A
                ///  from Pa
                 /// </summary>
                public string ForeignResidentWithholdingExpenses { get; set; }
                /// <summary>
                /// 6-B
                /// </summary>
                public string CostOfSales { get; set; }
                /// <summary>
                /// 6-C
                /// </summary>
                public string ContractorExpenses { get; set; }
                /// <summary>
                /// 6-D
                /// </summary>
                public string SuperannuationExpenses { get; set; }
                /// <summary>
                /// 6-S
                /// </summary>
                public string BadDebts { get; set; }
                /// <summary>
                /// 6-E
                /// </summary>
                public string LeaseExpensesWithinAustralia { get; set; }
                /// <summary>
                /// 6-E1
                /// </summary>
                public string LeaseExpensesOverseas { get; set; }
                /// <summary>
                /// 6-F
                ///  
                 /// </summary>
                public string RentExpenses { get; set; }
                /// <summary>
                /// 6-G
                /// </summary>
                public string InterestExpensesWithinAustralia { get; set; }
                /// <summary>
                /// 6-G1
                /// </summary>
                public string InterestExpensesOverseas { get; set; }
                /// <summary>
                /// 6-H
                /// </summary>
                public string RoyaltyExpensesWithinAustralia { get; set; }
                /// <summary>
                /// 6-H1
                /// </summary>
                public string RoyaltyExpensesOverseas { get; set; }
                /// <summary>
                /// 6-I
                /// </summary>
                public string DepreciationExpenses { get; set; }
                /// <summary>
                /// 6-J
                /// </summary>
                public string MotorVehicleExpenses { get; set; }
                /// <summary>
                /// 6-K
                /// </summary>
                public string RepairsAndMaintenance { get; set; }
                /// <summary>
                /// 6-U
                /// </summary>
                public string UnrealisedLossesOnRevaluationOfAssetsToFairValue { get; set; }
                /// <summary>
                /// 6-V
                /// </summary>
                public string ExpensesFromFinancialArrangements { get; set; }
                /// <summary>
                /// 6-T
                /// </summary>
                public string AllOtherExpenses { get; set; }
                /// <summary>
                /// 6-X
                /// </summary>
                public string TotalExpenses { get; set; }
            }

            /// <summary>
            /// These two parts start as null. A caller setting TotalProfitOrLoss on its own leaves
            /// them unset.
            /// </summary>
            public Income IncomeDetail { get; set; }
            /// <summary>
            /// Totals such as TotalExpenses are stored values, not computed. Nothing here keeps
            /// them in line with the individual items.
            /// </summary>
            public Expenses ExpensesDetail { get; set; }

            /// <summary>
            /// 7-X
            /// </summary>
            public string TotalProfitOrLoss { get; set; }
        }

        /// <summary>
        /// 7-A
        /// (7-X(Loss))
        /// </summary>
        public class ReconciliationToTaxableIncomeOrLoss
        {
            /// <summary>
            /// One description and amount pair. The lists that hold these pairs start as null, not
            /// empty, so a caller must create the list before adding to it.
            /// </summary>
            public class OtherAssessableIncomeItem
            {
                /// <summary>
                /// D-A
                /// </summary>
                public string Description { get; set; }
                /// <summary>
                /// D-B
                /// </summary>
                public string Amount { get; set; }
            }
            /// <summary>
            /// 7-A
            /// (7-X(Loss))
            /// </summary>
            public string TotalProfitOrLoss { get; set; }
            /// <summary>
            /// N-A
            /// </summary>
            public string HaveCGTEvent { get; set; }
            /// <summary>
            /// N-B
            /// </summary>
            public string CGTEventRelateTo { get; set; }
            /// <summary>
            /// N-C
            /// </summary>
            public string AppliedExemption { get; set; }
            /// <summary>
            /// N-D
            /// </summary>
            public string ExemptionCode { get; set; }
            /// <summary>
            /// N-E
            /// </summary>
            public string NetCapitalGain { get; set; }
            /// <summary>
            /// D (Non-deductible & Exempt income expenditure)
            /// </summary>
            public string NonDeductibleExemptIncomeExpenditure { get; set; }
            /// <summary>
            /// C - FI
            /// </summary>
            public string FrankingCredits { get; set; }
            /// <summary>
            /// C - FI1
            /// </summary>
            public string AustralianFrankingCreditsFromNewZealandCompany { get; set; }
            /// <summary>
            /// C - Taxation of financial arrangement schedule	
            /// </summary>
            public string TOFAIncomeFromFinancialArrangements { get; set; }
            /// <summary>
            /// D-A
            /// </summary>
            public List<OtherAssessableIncomeItem> TOFAIncomeList { get; set; }
            /// <summary>
            /// C - Total of assessable income shown on items
	        /// DA
            /// or ITR labels
            /// </summary>
            public string OtherAssessableIncome { get; set; }
            /// <summary>
            /// D-A
            /// </summary>
            public List<OtherAssessableIncomeItem> OtherAssessableIncomelList { get; set; }


            /// <summary>
            /// D - NDE
            /// </summary>
            public string NonDeductibleExpenses { get; set; }
            /// <summary>
            /// Sub Total NDE + AA + FI C
            /// </summary>
            public string AccountingExpenditure { get; set; }
            /// <summary>
            /// Subtotal
            /// </summary>
            public string Subtotal { get; set; }
            /// <summary>
            /// D - 46F 
            /// </summary>
            public string Section46FADeductionsForFlowOnDividends { get; set; }
            /// <summary>
            /// D - DDOVDA
            /// </summary>
            public string DeductionForDeclineInValueOfDepreciatingAssets { get; set; }
            /// <summary>
            /// D - SBBT
            /// </summary>
            public string SmallBusinessAndGeneralBusinessTaxBreak { get; set; }
            /// <summary>
            /// D - Forestry managed investment scheme deduction
	        /// FD
            /// </summary>
            public string ForestryManagedInvestmentSchemeDeduction { get; set; }
            /// <summary>
            /// D - IDCE
            /// </summary>
            public string ImmediateDeductionForCapitalExpenditure { get; set; }
            /// <summary>
            /// D - DFPP
            /// </summary>
            public string DeductionForProjectPool { get; set; }
            /// <summary>
            /// D - Capital Works Deduction
	        /// CW
            /// </summary>
            public string CapitalWorksDeductions { get; set; }
            /// <summary>
            /// D
            /// 8-0
            /// </summary>
            public string Section40880Deduction { get; set; }
            /// <summary>
            /// D
            /// </summary>
            public string AustralianOwnedRDTaxConcession { get; set; }
            /// <summary>
            /// D
            /// </summary>
            public string ForeignOwnedRDTaxConcession { get; set; }

            /// <summary>
            /// D - AOR
            /// </summary>
            public string AustralianOwnedRD { get; set; }
            /// <summary>
            /// D - AOR1
            /// </summary>
            public string AustralianOwnedRDCode { get; set; }
            /// <summary>
            /// D - FOR
            /// </summary>
            public string ForeignOwnedRD { get; set; }
            /// <summary>
            /// D - FOR1
            /// </summary>
            public string ForeignOwnedRDCode { get; set; }

            /// <summary>
            /// D - Deduction for decline in value of water facilities plus operation costs
            /// </summary>
            public string LandcareOperationsAndDeductionForDeclineInValueOfWaterFacility { get; set; }
            /// <summary>
            /// D - DEPE
            /// </summary>
            public string DeductionForEnvironmentalProtectionExpenses { get; set; }
            /// <summary>
            /// D - OBU
            /// </summary>
            public string OffshoreBankingUnitAdjustment { get; set; }

            /// <summary>
            /// D - ETE
            ///label
            /// Exempt income                                               AA
            /// </summary>
            public string ExemptIncome { get; set; }
            /// <summary>
            /// D - OINAI PA
            /// ITR
            /// Other income not included in assessable income    PA
            /// </summary>
            public string OtherIncomeNotIncludedInAssessableIncome { get; set; }
            /// <summary>
            /// D- TOFA section schedule
            /// </summary>
            public string TOFADeductionsFromFinancialArrangements { get; set; }

            /// <summary>
            /// DD
            /// </summary>
            public string OtherDeductibleExpenses { get; set; }
            /// <summary>
            /// D - Tax losses deducted	
            /// </summary>
            public string TaxLossesDeducted { get; set; }
            /// <summary>
            /// D - TLTO
            /// </summary>
            public string TaxLossesTransferred { get; set; }

            /// <summary>
            /// Sub Total
            /// EG + RA + AA + DA C
            /// </summary>
            public string SubtractionItemsSubtotal { get; set; }
            /// <summary>
            /// RDTAXO
            /// </summary>
            public string RDTaxOffset { get; set; }


            /// <summary>
            /// 7
            /// (IE + EG - D1)
            /// </summary>
            public string TaxableIncomeOrLoss { get; set; }
        }

        /// <summary>
        /// 460 L
        /// </summary>
        public class FinancialAndOtherInformation
        {
            /// <summary>
            /// L - 460-A
            /// </summary>
            public string FunctionalCurrencyTranslationRate { get; set; }
            /// <summary>
            /// L - 460-B
            ///  	To be completed by companies that have chosen to use the Australian dollars flowing from their entitlement under a futures contract to hedge the business's Australian dollar denominated borrowing costs.
            /// </summary>
            public string FunctionalCurrencyChosen { get; set; }
            /// <summary>
            /// L - 461-A
            /// </summary>
            public string OpeningStock { get; set; }
            /// <summary>
            /// L - 462-A
            /// Purchases at cost also include wages and other costs.
            /// </summary>
            public string PurchasesAndOtherCosts { get; set; }
            /// <summary>
            /// L - 463-A
            /// The closing stock from the label normally represents the value of stock on hand at the end of the income year.
            /// </summary>
            public string ClosingStock { get; set; }
            /// <summary>
            /// L - 463-A1
            /// </summary>
            public string ClosingStockActionCode { get; set; }
            /// <summary>
            /// L - 464-A
            /// </summary>
            public bool TradingStockElection { get; set; }
            /// <summary>
            /// L - 465-A
            /// This does not include loans or associated entities - association defined in section 318 ITAA97
            /// </summary>
            public string TradeDebtors { get; set; }
            /// <summary>
            /// L - 466-A
            /// </summary>
            public string AllCurrentAssets { get; set; }
            /// <summary>
            /// L - 467-A
            /// Total assets is the sum of current assets and depreciating assets
            /// </summary>
            public string TotalAssets { get; set; }
            /// <summary>
            /// L - 468-A
            /// This does not include loans or associated entities - association defined in section 318 ITAA97
            /// </summary>
            public string TradeCreditors { get; set; }
            /// <summary>
            /// L - 469-A
            /// </summary>
            public string AllCurrentLiabilities { get; set; }
            /// <summary>
            /// L - 470-A
            /// Total liabilities are the sum of the current and non-current liabilities
            /// </summary>
            public string TotalLiabilities { get; set; }
            /// <summary>
            /// L - 471-A
            /// Total debt is the sum of short and long term debt
            /// </summary>
            public string TotalDebt { get; set; }
            /// <summary>
            /// L - 472-A
            /// Amount of commercial debt forgiven by an Australian financial institution or its foreign affiliated financial institution
            /// </summary>
            public string CommercialDebtForgiveness { get; set; }
            /// <summary>
            /// L - 473-A
            /// Total equity is the sum of the various equity items not disclosed elsewhere. This does not include distributions that are converted to loans.
            /// </summary>
            public string ShareholdersFunds { get; set; }
            /// <summary>
            /// L - 474-A
            /// Include all franked dividends declared by the record date in the current income year regardless of whether the franked distribution has been paid at  balance date. Subtract the amount of any franked dividends declared after  balance date. All franked dividends accounted for or declared as a distribution as a debit to retained profits.
            /// </summary>
            public string FrankedDividendsPaid { get; set; }
            /// <summary>
            /// L - 475-A
            /// All unfranked dividends paid (including those converted to loans but excluding unfranked dividends paid in exempt non-share capital)
            /// </summary>
            public string UnfrankedDividendsPaid { get; set; }
            /// <summary>
            /// L - 476-A
            /// Franking account balance at the end of the year
            /// </summary>
            public string FrankingAccountBalance { get; set; }
            /// <summary>
            /// L - 477-A
            /// Conduit foreign income account at the end of the year
            /// </summary>
            public string BalanceOfConduitForeignIncome { get; set; }
            /// <summary>
            /// L - 478-A
            /// Tick the appropriate box
            /// </summary>
            public string ConduitForeignIncomeDistributedDuringIncomeYear { get; set; }
            /// <summary>
            /// L - 479-A
            /// Excess franking offset amount at the end of the year
            /// </summary>
            public string ExcessFrankingOffsets { get; set; }
            /// <summary>
            /// L - 480-A
            /// </summary>
            public string BalanceOfUnfrankedNonPortfolioDividendAccountAtYearEnd { get; set; }
            /// <summary>
            /// L - 480-A
            /// </summary>
            public string BalanceOfUnfrankedNonPortfolioDividendAccountAtYearEndCode { get; set; }
            /// <summary>
            /// L - 481-A
            /// Loans to shareholders and their associates at the end of the year
            /// </summary>
            public string LoansToShareholdersAndTheirAssociates { get; set; }
            /// <summary>
            /// L - 481-A1
            /// </summary>
            public string LoansToShareholdersActionCode { get; set; }
            /// <summary>
            /// L - 482-A
            /// </summary>
            public string IntangibleDepreciatingAssetsFirstDeducted { get; set; }
            /// <summary>
            /// L - 483-A
            /// </summary>
            public string OtherDepreciatingAssetsFirstDeducted { get; set; }
            /// <summary>
            /// L - 482-B
            /// </summary>
            public string TerminationValueOfIntangibleDepreciatingAssets { get; set; }
            /// <summary>
            /// L - 483-B
            /// </summary>
            public string TerminationValueOfOtherDepreciatingAssets { get; set; }

            /// <summary>
            /// L - 484-A
            /// </summary>
            public string TotalSalaryAndWageExpenses { get; set; }
            /// <summary>
            /// L - 484-A1
            /// </summary>
            public string TotalSalaryAndWageExpensesActionCode { get; set; }
            /// <summary>
            /// L - 485-A
            /// This question only needs to be completed if the entity either directly or through interposed entities has transferred funds to a CFE located in a listed or unlisted country.
            /// </summary>
            public string PaymentsToAssociatedPersons { get; set; }

            /// <summary>
            /// L - 486-A
            /// </summary>
            public string GrossForeignIncome { get; set; }
            /// <summary>
            /// L - 487-A
            /// </summary>
            public string NetForeignIncome { get; set; }
            /// <summary>
            /// L - 488-A
            /// Foreign income tax offset claimed 
            /// </summary>
            public string TaxSparedForeignIncomeTaxOffset { get; set; }
            /// <summary>
            /// L - 489-A
            /// </summary>
            public string ListedCountry { get; set; }
            /// <summary>
            /// L - 489-A1
            /// </summary>
            public string Section404Country { get; set; }
            /// <summary>
            /// L - 489-A2
            /// </summary>
            public string UnlistedCountry { get; set; }
            /// <summary>
            /// L - 490-A
            /// </summary>
            public string TransferorTrust { get; set; }
            /// <summary>
            /// L - 491-A
            /// Total amount of section 128F exempt interest paid
            /// </summary>
            public string SectionExemptInterestPaid { get; set; }
            /// <summary>
            /// L - 492-A
            /// Total amount of section 128F exempt interest paid to a bank, building society, credit union or financial institution exempt from withholding under an international tax agreement
            /// </summary>
            public string InterestToFinancialInstitutionExemptFromWithholdingUnderDTA { get; set; }
            /// <summary>
            /// L - 492-A1
            /// </summary>
            public string DTACountry { get; set; }

            /// <summary>
            /// L - 493-A
            /// </summary>
            public string TotalTOFAGains { get; set; }
            /// <summary>
            /// L - 493-B
            /// </summary>
            public string TotalTOFALosses { get; set; }
            /// <summary>
            /// L - 494-A
            /// This item should equal the sum of the value of the 'transitional balancing adjustment amount' and 'accelerated transitional balancing adjustment' and 'financial arrangement adjustment' from all TOFA schedules.
            /// </summary>
            public string TOFATransitionalBalancingAdjustment { get; set; }
            /// <summary>
            /// L - 495-A
            /// </summary>
            public string TOFAGainsFromUnrealisedMovements { get; set; }
        }

        /// <summary>
        /// 490  M
        /// </summary>
        public class CapitalAllowances
        {
            /// <summary>
            /// 490-B
            /// </summary>
            public string IntangibleDepreciatingAssetsFirstDeducted { get; set; }
            /// <summary>
            /// 491-B
            /// </summary>
            public string OtherDepreciatingAssetsFirstDeducted { get; set; }
            /// <summary>
            /// 492-A
            /// This includes new purchases
            /// Tick the appropriate box
            /// </summary>
            public string SelfAssessedTheEffectiveLifeOfAnyOfTheseAssets { get; set; }
            /// <summary>
            /// 492-A1
            /// Tick the appropriate box
            /// </summary>
            public string RecalculateEffectiveLifeForAssets { get; set; }
            /// <summary>
            /// 492-B
            /// </summary>
            public string TotalAdjustableValues { get; set; }
            /// <summary>
            /// 493-B
            /// </summary>
            public string AssessableBalancingAdjustments { get; set; }
            /// <summary>
            /// 494-B
            /// </summary>
            public string DeductibleBalancingAdjustments { get; set; }
            /// <summary>
            /// 495-B
            /// </summary>
            public string TerminationValueOfIntangibleDepreciatingAssets { get; set; }
            /// <summary>
            /// 496-B
            /// </summary>
            public string TerminationValueOfOtherDepreciatingAssets { get; set; }
            /// <summary>
            /// 498-B
            /// </summary>
            public string TotalMiningCapitalExpenditure { get; set; }
            /// <summary>
            /// 499-B
            /// </summary>
            public string TotalDeductionForDeclineInValueOfIntangibleDepreciatingAssetsUsed { get; set; }
            /// <summary>
            /// 500-B
            /// </summary>
            public string TotalDeductionForDeclineInValueOfOtherDepreciatingAssetsUsed { get; set; }
        }

        /// <summary>
        /// 490  M(2)
        /// </summary>
        public class ForestryManagedInvestmentSchemes
        {
            /// <summary>
            /// One row of the scheme list. SNo is an int and defaults to 0 when unset, so a row
            /// number of 0 may mean the number was never assigned.
            /// </summary>
            public class Item
            {
                /// <summary>
                /// S No
                /// </summary>
                public int SNo { get; set; }
                /// <summary>
                /// This is left unconstrained here. The set of valid codes depends on the code that
                /// maps it.
                /// </summary>
                public string Code { get; set; }
                /// <summary>
                /// Year
                /// </summary>
                public string Year { get; set; }
                /// <summary>
                ///  Managed investment scheme reference number
                /// </summary>
                public string Number { get; set; }
            }

            /// <summary>
            /// Starts as null. A null list and an empty list are distinct states for any code that
            /// serialises it.
            /// </summary>
            public List<Item> ItemList { get; set; }
        }

        /// <summary>
        /// 500    N
        /// </summary>
        public class SmallBusinessEntityDepreciatingAssets
        {
            /// <summary>
            /// 500-B
            /// </summary>
            public string DeductionForLowCostAssets { get; set; }
            /// <summary>
            /// 500-C
            /// </summary>
            public string DeductionForGeneralPoolAssets { get; set; }
            /// <summary>
            /// 500-D
            /// </summary>
            public string DeductionForLongLifePoolAssets { get; set; }
        }

        /// <summary>
        /// 501    P
        /// </summary>
        public class EntrepreneursTaxOffset
        {
            /// <summary>
            /// 501-A
            /// </summary>
            public string SmallBusinessEntityAggregatedTurnover { get; set; }
            /// <summary>
            /// 501-B
            /// </summary>
            public string NetSmallBusinessEntityIncome { get; set; }
            /// <summary>
            /// 501-C
            /// </summary>
            public string NetSmallBusinessEntityIncomeSourceCode { get; set; }
            /// <summary>
            /// 501-D
            /// </summary>
            public string TaxOffset { get; set; }
        }

        /// <summary>
        /// 502    Q
        /// </summary>
        public class ConsolidationDeductions
        {
            /// <summary>
            /// 502-A
             /// </summary>
            public string PreRulesDeductions { get; set; }
            /// <summary>
            /// 502-B
             /// </summary>
            public string InterimRulesDeductions { get; set; }
            /// <summary>
            /// 502-C
             /// </summary>
            public string ProspectiveRulesDeductions { get; set; }
        }

        /// <summary>
        /// 504    R
        /// </summary>
        public class NationalRentalAffordabilityScheme
        {
            /// <summary>
            /// 504-B
             /// </summary>
            public string TaxOffset { get; set; }
        }

        /// <summary>
        /// 530    U
        /// </summary>
        public class LossesInformation
        {
            /// <summary>
            /// 530-A
             /// </summary>
            public string TaxLosses { get; set; }
            /// <summary>
            /// 530-B
             /// </summary>
            public string NetCapitalLosses { get; set; }
            /// <summary>
            /// 530-C
            /// The amount of the tax loss must be shown at Item 19 of the company tax return for the current year
             /// </summary>
            public string AmountOfTaxLossForCurrentYearChosenToBeCarriedBackToMiddleYear { get; set; }
            /// <summary>
            /// 530-E
             /// </summary>
            public string NetExemptIncomeForTheMiddleYear { get; set; }
            /// <summary>
            /// 530-G
             /// </summary>
            public string IncomeTaxLiabilityForMiddleYear { get; set; }
            /// <summary>
            /// 530-I
             /// </summary>
            public string LossCarryBackTaxOffset { get; set; }
        }

        /// <summary>
        /// This section has no item-number annotations. IncludePSI is a bool and defaults to false,
        /// so this section is treated as not included unless a caller sets it.
        /// </summary>
        public class PersonalServicesIncome
        {
            /// <summary>
            /// The amounts and test indicators below are stored whatever this flag holds. Nothing
            /// here clears them when it is false.
            /// </summary>
            public bool IncludePSI { get; set; }
            public string TotalAmountOfPSI { get; set; }
            public string TotalAmountOfDeduction { get; set; }
            /// <summary>
            /// The test indicators are strings rather than bools, so each may be null, empty or any
            /// text. Their accepted values depend on the mapping code.
            /// </summary>
            public string IndividualResultsTestSatisfiedIndicator { get; set; }
            public string IndividualPersonalServiceBusinessDeterminationHeldIndicator { get; set; }
            public string UnrelatedClientsTestSatisfiedIndicator { get; set; }
            public string EmploymentTestSatisfiedIndicator { get; set; }
            public string BusinessPremisesTestSatisfiedIndicator { get; set; }
        }

        /// <summary>
        /// Holds a single percentage kept as text. Nothing here checks its range.
        /// </summary>
        public class LicensedClubsOnly
        {
            public string PercentageOfNonMemberIncome { get; set; }
        }

        /// <summary>
        /// These are text fields with no numbering in this section. Each one starts as null.
        /// </summary>
        public class LifeInsuranceCompaniesAndFriendlySocietiesOnly
        {
            public string ComplyingSuperannuationClass { get; set; }
            /// <summary>
            /// The property name is used as it stands. Renaming it would break any code or
            /// serialiser that binds to it by name.
            /// </summary>
            public string NetCapitaGainComplyingSuperannuationClass { get; set; }
            public string NetCapitalGainOrdinaryClass { get; set; }
            public string AssessableContributions { get; set; }
            public string FeesAndCharges { get; set; }
        }

        /// <summary>
        /// The net amount is stored here alongside its two inputs. It is not derived from them.
        /// </summary>
        public class FirstHomeSaverAccountProvidersOnly
        {
            public string AmountsCreditedToFHSAs { get; set; }
            public string FeesAndChargesAppliedToFHSAs { get; set; }
            public string NetAmountsCreditedToFHSAs { get; set; }
        }

        /// <summary>
        /// Two income figures kept as text, with no relation enforced between them.
        /// </summary>
        public class PooledDevelopmentFunds
        {
            public string SmallAndMediumSizedEnterprisesIncome { get; set; }
            public string UnregulatedInvestmentIncome { get; set; }
        }

        /// <summary>
        /// The net taxable income is held as its own value. Nothing here computes it from the other
        /// RSA fields.
        /// </summary>
        public class RetirementSavingsAccountsProvidersOnly
        {
            public string GrossIncomeOfRSAs { get; set; }
            public string AssessableContributionsOfRSAs { get; set; }
            public string NoTFNContributionsIncome { get; set; }
            public string TotalDeductionsFromRSAs { get; set; }
            public string ExemptIncomeFromRSAs { get; set; }
            public string IncomeTaxPayableOnNoTFNContributionsIncome { get; set; }
            public string NetTaxableIncomeFromRSAs { get; set; }
        }

        /// <summary>
        /// This type has no member on the return. ForeignIncomeTaxOffsetItem holds it, and it
        /// starts as null.
        /// </summary>
        public class ForeignIncomeTaxOffset
        {
            public string TaxOffset { get; set; }
        }

        /// <summary>
        /// 950    CA
        /// </summary>
        public class ResearchDevelopmentTaxIncentive
        {
            /// <summary>
            /// 950-C
            /// </summary>
            public string RDTaxOffset { get; set; }
            /// <summary>
            /// 950-C1
            /// </summary>
            public string RDTaxOffsetCarriedForwardFromPreviousYear { get; set; }
            /// <summary>
            /// 950-D
            /// </summary>
            public string RDTaxOffsetToBeUtilisedInTheCurrentYear { get; set; }
            /// <summary>
            /// 950-E
            /// </summary>
            public string RDTaxOffsetToBeCarriedForwardToNextYear { get; set; }
            /// <summary>
            /// 950-F
            /// </summary>
            public string RefundableRDTaxOffset { get; set; }
            /// <summary>
            /// 950-G
            /// </summary>
            public string FeedstockAdjustment { get; set; }
        }

        /// <summary>
        /// This class has no property on CTRForm, so it is only reachable through a separately held
        /// instance.
        /// </summary>
        public class LandcareAndWaterFacilityTaxOffset
        {
            public string TaxOffset { get; set; }
        }

        /// <summary>
        /// 952    CC
        /// </summary>
        public class InternetTrading
        {
            /// <summary>
            /// 952-B
             /// </summary>
            public string SellGoodsUsingInternet { get; set; }
        }

        /// <summary>
        /// 953    CD
        /// </summary>
        public class ReportableTaxPosition
        {
            /// <summary>
            /// 953-A
             /// </summary>
            public bool RequiredToLodgeReportableTaxPositionSchedule { get; set; }
        }

        /// <summary>
        /// 954
        /// </summary>
        public class OverseasTransactionsQuestions
        {
            /// <summary>
            /// 954-A
             /// </summary>
            public bool HaveTransactionsWithInternationalRelatedParties { get; set; }
            /// <summary>
            /// 954-B
             /// </summary>
            public bool AmountGreaterThan1Million { get; set; }
            /// <summary>
            /// 954-C
             /// </summary>
            public bool HaveOverseasBranch { get; set; }
            /// <summary>
            /// 954-D
             /// </summary>
            public bool ThinCapitalisation { get; set; }
            /// <summary>
            /// 954-E
             /// </summary>
            public bool ForeignSourceIncome { get; set; }
            /// <summary>
            /// 954-F
             /// </summary>
            public bool TransactionsWithSpecifiedCountries { get; set; }
        }

        /// <summary>
        /// 10,12,14,15,16,60,65,68,70,71,72,73,74,76,78,79,80,
        /// </summary>
        public class CalculationStatement
        {
            /// <summary>
            /// 10-E
             /// </summary>
            public string TaxableIncome { get; set; }
            /// <summary>
            /// 10-F
             /// </summary>
            public string TaxOnTaxableIncome { get; set; }
            /// <summary>
            /// 12-D
             /// </summary>
            public string RDRecoupmentTax { get; set; }
            /// <summary>
            /// 14-A
             /// </summary>
            public string GrossTax { get; set; }
            /// <summary>
            /// 14-B
             /// </summary>
            public string NonRefundableNonCarryForwardTaxOffsets { get; set; }
            /// <summary>
            /// The subtotals have no item label. They are stored values, and nothing here keeps
            /// them consistent with the amounts around them.
            /// </summary>
            public string Subtotal1 { get; set; }
            /// <summary>
            /// 15-A
             /// </summary>
            public string NonRefundableCarryForwardTaxOffsets { get; set; }
            /// <summary>
            /// Stored as given, like Subtotal1.
            /// </summary>
            public string Subtotal2 { get; set; }
            /// <summary>
            /// 16-A
             /// </summary>
            public string RefundableTaxOffsets { get; set; }
            /// <summary>
            /// Stored as given, like Subtotal1.
            /// </summary>
            public string Subtotal3 { get; set; }

            /// <summary>
            /// 60-A
             /// </summary>
            public string FrankingDeficitTaxOffset { get; set; }

            /// <summary>
            /// 65-B
             /// </summary>
            public string TaxPayable { get; set; }
            /// <summary>
            /// 68-B
             /// </summary>
            public string Section102AAMInterestCharge { get; set; }
            /// <summary>
            /// 10-E | 65-B | 69-B
             /// </summary>
            public string TaxAssessed { get; set; }
           
            /// <summary>
            /// 69-A
             /// </summary>
            public string ForiegnIncomeTaxOffset { get; set; }
            /// <summary>
            /// 69-B
             /// </summary>
            public string TotalOfDAndE { get; set; }
            /// <summary>
            /// 69-C
             /// </summary>
            public string InterestCharge { get; set; }

            /// <summary>
            /// 70-A
             /// </summary>
            public string PAYGInstalmentsRaised { get; set; }

            /// <summary>
            /// 71-A
            /// </summary>
            public string CreditForInterestOnEarlyPaymentsAmountOfInterest { get; set; }
            /// <summary>
            /// 72-A
            /// </summary>
            public string CreditForTaxWithheldForeignResidentWithholding { get; set; }
            /// <summary>
            /// 73-A
            /// </summary>
            public string CreditForTaxWithheldWhereABNNotQuoted { get; set; }
            /// <summary>
            /// 74-A
            /// </summary>
            public string TaxWithheldFromInterestOrInvestments { get; set; }

            /// <summary>
            /// 76-A
            /// </summary>
            public string CreditForTFNAmountsWithheldFromPaymentsFromCloselyHeldTrusts { get; set; }
            /// <summary>
            /// 79-Q
            /// </summary>
            public string OtherCredits { get; set; }
            /// <summary>
            /// 79-Z
            /// </summary>
            public string EligibleCredits { get; set; }
            /// <summary>
            /// 79-T
            /// </summary>
            public string RDTaxOffset { get; set; }
            /// <summary>
            /// 79-U
            /// </summary>
            public string OtherRefundableCredits { get; set; }
            /// <summary>
            /// 79-X
            /// </summary>
            public string TotalOfTVIWYOUZ { get; set; }
            
            /// <summary>
            /// 80
             /// </summary>
            public string Total { get; set; }
        }

        /// <summary>
        /// 990, 991, 992, 993, 995
        /// </summary>
        public class Declarations
        {
            /// <summary>
            /// (AUSkey)
            /// </summary>
            public class AgentDeclaration
            {
                /// <summary>
                /// ƒ990AS01
                /// image
                /// </summary>
                public string Signature { get; set; }

                /// <summary>
                /// ƒ990DA01
                /// </summary>
                public string Date { get; set; }

                ///<summary>
                /// ƒ990IA01 
                ///</summary>
                public string AUSkeySign { get; set; }

                /// <summary>
                /// ƒ990TX01 
                /// </summary>
                public string ClientReference { get; set; }

                /// <summary>
                /// ƒ990TB01 
                /// </summary>
                public string AgentReferenceNumber { get; set; }

                /// <summary>
                /// ƒ991TX01
                /// </summary>
                public string ContactName { get; set; }

                /// <summary>
                /// ƒ991// tb,max 1
                /// </summary>
                public string PhoneServiceLineCode { get; set; }

                /// <summary>
                /// ƒ993//(max 9)
                /// </summary>
                public string PhoneAreaCode { get; set; }

                /// <summary>
                /// ƒ993// (max 9)
                /// </summary>
                public string PhoneNumber { get; set; }
            }

            /// <summary>
            /// Mirrors the agent declaration but adds name parts. Both declarations start as null.
            /// </summary>
            public class TaxPayerDeclaration
            {
                /// <summary>
                /// ƒ990AS01
                /// image
                /// </summary>
                public string Signature { get; set; }

                /// <summary>
                /// ƒ990DA02
                /// </summary>
                public string Date { get; set; }

                /// <summary>
                /// ƒ995//(max 1)
                /// </summary>
                public string PhoneServiceLineCode { get; set; }

                /// <summary>
                /// ƒ995// (max 9)
                /// </summary>
                public string PhoneAreaCode { get; set; }

                /// <summary>
                ///ƒ995// (max 9) 
                /// </summary>
                public string PhoneNumber { get; set; }

                /// <summary>
                /// ƒ992TX01 
                /// </summary>
                public string FamilyName { get; set; }

                /// <summary>
                /// ƒ992TX02
                /// </summary>
                public string GivenName { get; set; }

                /// <summary>
                /// ƒ992TX03
                /// </summary>
                public string OtherName { get; set; }
            }

            /// <summary>
            /// The property name is used as it stands. Serialisers or mapping code may bind to it
            /// by name.
            /// </summary>
            public AgentDeclaration AgentDelc { get; set; }
            /// <summary>
            /// Starts as null. A declaration section with only the agent part set leaves this
            /// member unset.
            /// </summary>
            public TaxPayerDeclaration TaxPayerDelc { get; set; }

            /// <summary>
            /// ƒ99HR02
            /// </summary>
            public string Hours { get; set; }
        }

        /// <summary>
        /// Shared by the losses schedule and the franking worksheet. Changing it affects both.
        /// </summary>
        public class TaxpayerInformation
        {
            /// <summary>
            /// Identifiers are strings, so leading zeros are kept. Nothing here checks the length
            /// or format.
            /// </summary>
            public string TFN { get; set; }
            public string NameOfEntity { get; set; }
            public string ABN { get; set; }
        }

        /// <summary>
        /// 490-710
        /// </summary>
        public class CapitalGainsTaxSchedule
        {
            /// <summary>
            /// These schedule header fields duplicate values held in CompanyInformation. Nothing
            /// here copies them across or keeps them equal.
            /// </summary>
            public string TFN { get; set; }
            public string ABN { get; set; }
            public string TaxpayerName { get; set; }

            /// <summary>
            /// CH 1
            /// </summary>
            public class CurrentYearCapitalGainsAndCapitalLosses
            {
                /// <summary>
                /// 492 A
                /// </summary>
                public string SharesInCompaniesListedOnAnAustralianSecuritiesExchangeCapitalGain { get; set; }
                /// <summary>
                /// 492 B
                /// </summary>
                public string SharesInCompaniesListedOnAnAustralianSecuritiesExchangeCapitalLoss { get; set; }
                /// <summary>
                /// 493 A
                /// </summary>
                public string OtherSharesCapitalGain { get; set; }
                /// <summary>
                /// 493 B
                /// </summary>
                public string OtherSharesCapitalLoss { get; set; }
                /// <summary>
                /// 494 A 
                /// </summary>
                public string UnitsInUnitTrustsListedOnAnAustralianSecuritiesExchangeCapitalGain { get; set; }
                /// <summary>
                /// 494 B
                /// </summary>
                public string UnitsInUnitTrustsListedOnAnAustralianSecuritiesExchangeCapitalLoss { get; set; }
                /// <summary>
                /// 495 A
                /// </summary>
                public string OtherUnitsCapitalGain { get; set; }
                /// <summary>
                /// 495 B
                /// </summary>
                public string OtherUnitsCapitalLoss { get; set; }
                /// <summary>
                /// 496 A
                /// </summary>
                public string RealEstateSituatedInAustraliaCapitalGain { get; set; }
                /// <summary>
                /// 496 B
                /// </summary>
                public string RealEstateSituatedInAustraliCapitalLossa { get; set; }
                /// <summary>
                /// 497 A
                /// </summary>
                public string OtherRealEstateCapitalGain { get; set; }
                /// <summary>
                /// 497 B
                /// </summary>
                public string OtherRealEstateCapitalLoss { get; set; }
                /// <summary>
                /// 498
                /// </summary>
                public string AmountOfCapitalGainsFromATrust { get; set; }
                /// <summary>
                /// 499 A
                /// </summary>
                public string CollectablesCapitalGain { get; set; }
                /// <summary>
                /// 499 B
                /// </summary>
                public string CollectablesCapitalLoss { get; set; }
                /// <summary>
                /// 500 A
                /// </summary>
                public string OtherCGTAssetsAndAnyOtherCGTEventsCapitalGain { get; set; }
                /// <summary>
                /// 500 B
                /// </summary>
                public string OtherCGTAssetsAndAnyOtherCGTEventsCapitalLoss { get; set; }
                /// <summary>
                /// 501
                /// </summary>
                public string TotalCurrentYearCapitalGains { get; set; }
            }

            /// <summary>
            /// CH 2
            /// </summary>
            public class CapitalLosses
            {
                /// <summary>
                /// 502
                /// </summary>
                public string TotalCurrentYearCapitalLosses { get; set; }
                /// <summary>
                /// 503
                /// </summary>
                public string TotalCurrentYearCapitalLossesApplied { get; set; }
                /// <summary>
                /// 504
                /// </summary>
                public string TotalPriorYearNetCapitalLossesApplied { get; set; }
                /// <summary>
                /// 505
                /// </summary>
                public string TotalCapitalLossesTransferredInApplied { get; set; }
                /// <summary>
                /// 506
                /// </summary>
                public string TotalCapitalLossesApplied { get; set; }
            }

            /// <summary>
            /// 510
            /// </summary>
            public class UnappliedNetCapitalLossesCarriedForward
            {
                /// <summary>
                /// 510 A
                /// </summary>
                public string NetCapitalLossesFromCollectablesCarriedForwardToLaterIncomeYears { get; set; }
                /// <summary>
                /// 510 B
                /// </summary>
                public string OtherNetCapitalLossesCarriedForwardToLaterIncomeYears { get; set; }
            }

            /// <summary>
            /// 520
            /// </summary>
            public class CGTDiscount
            {
                /// <summary>
                /// 520
                /// </summary>
                public string TotalCGTDiscountApplied { get; set; }
            }

            /// <summary>
            /// CH 5
            /// </summary>
            public class CGTConcessionsForSmallBusiness
            {
                /// <summary>
                /// 525
                /// </summary>
                public string SmallBusinessActiveAssetReduction { get; set; }
                /// <summary>
                /// 526
                /// </summary>
                public string SmallBusinessRetirementExemption { get; set; }
                /// <summary>
                /// 527
                /// </summary>
                public string SmallBusinessRollover { get; set; }
                /// <summary>
                /// 528
                /// </summary>
                public string TotalSmallBusinessConcessionsApplied { get; set; }
            }

            /// <summary>
            /// 540
            /// </summary>
            public class NetCapitalGain
            {
                /// <summary>
                /// 540
                /// </summary>
                public string NetCapitalGainAmount { get; set; }
            }

            /// <summary>
            /// CH 8
            /// </summary>
            public class EarnoutArrangements
            {
                /// <summary>
                /// One earnout row. All of its fields are text with no item labels.
                /// </summary>
                public class EarnoutArrangementsItem
                {
                    public string PartyIndicator { get; set; }
                    public string YearsRunFor { get; set; }
                    public string YearIn { get; set; }
                    public string TotalEstimatedCapitalProceeds { get; set; }
                    public string AmountOfAnyCapitalGainOrLoss { get; set; }
                }
                /// <summary>
                /// The property name is List, which is the same as the generic type's name. Any
                /// reference to System.Collections.Generic.List&lt;&gt; inside this class must be
                /// qualified.
                /// </summary>
                public List<EarnoutArrangementsItem> List { get; set; }
            }

            /// <summary>
            /// CH 9
            /// </summary>
            public class OtherCGTInformationRequired
            {
                /// <summary>
                /// 550 F?
                /// </summary>
                public string SmallBusiness15YearExemption { get; set; }
                /// <summary>
                /// 550 F1?
                /// </summary>
                public string SmallBusiness15YearExemptionCode { get; set; }
                /// <summary>
                /// 580 F?
                /// </summary>
                public string CapitalGainsDisregardedByForeignResident { get; set; }
                /// <summary>
                /// 585 F?
                /// </summary>
                public string CapitalGainsDisregardedAsResultOfScripForScripRollover { get; set; }
                /// <summary>
                /// 585 F?
                /// </summary>
                public string CapitalGainsDisregardedAsResultOfAnInterCompanyAssetRollover { get; set; }
                /// <summary>
                /// 590 F?
                /// </summary>
                public string CapitalGainsDisregardedByDemergingEntity { get; set; }
            }
            /// <summary>
            /// 490
            /// </summary>
            public CurrentYearCapitalGainsAndCapitalLosses CurrentYearCapitalGainsAndCapitalLosses1 { get; set; }
            /// <summary>
            /// 502
            /// </summary>
            public CapitalLosses CapitalLosses1 { get; set; }
            /// <summary>
            /// 510
            /// </summary>
            public UnappliedNetCapitalLossesCarriedForward UnappliedNetCapitalLossesCarriedForward1 { get; set; }
            /// <summary>
            /// 520
            /// </summary>
            public CGTDiscount CGTDiscount1 { get; set; }
            /// <summary>
            /// 525
            /// </summary>
            public CGTConcessionsForSmallBusiness CGTConcessionsForSmallBusiness1 { get; set; }
            /// <summary>
            /// 540
            /// </summary>
            public NetCapitalGain NetCapitalGain1 { get; set; }
            /// <summary>
            /// 550
            /// </summary>
            public EarnoutArrangements EarnoutArrangements1 { get; set; }
            /// <summary>
            /// Like the other section members above, this starts as null.
            /// </summary>
            public OtherCGTInformationRequired OtherCGTInformationRequired1 { get; set; }
        }
        
        /// <summary>
        /// ns1:ConsolidatedGroupsLossesSchedule
        /// </summary>
        public class ConsolidatedGroupsLossesSchedule
        {
            /// <summary>
            /// These header fields duplicate identifiers held elsewhere in the return. Nothing
            /// keeps them equal.
            /// </summary>
            public string TFN { get; set; }
            public string ABN { get; set; }
            public string TaxpayerName { get; set; }
            
            /// <summary>
            /// CH 1
            /// </summary>
            public class TaxLossesTransferredFromJoiningEntitiesAtConsolidation
            {
                /// <summary>
                /// 863-A
                /// mandatory
                /// </summary>
                public string ContinuityOfOwnershipTestLosses { get; set; }
                /// <summary>
                /// 863-B
                /// mandatory
                /// </summary>
                public string SameBusinessTestLosses { get; set; }
                /// <summary>
                /// 864
                /// mandatory
                /// </summary>
                public string OtherLossesTrustsOnly { get; set; }
            }
            /// <summary>
            /// CH 2
            /// </summary>
            public class TaxLossesTransferredFromJoiningEntitiesAfterConsolidation
            {
                /// <summary>
                /// 866-A
                /// mandatory
                /// </summary>
                public string ContinuityOfOwnershipTestLosses { get; set; }
                
                /// <summary>
                /// 866-B
                /// mandatory
                /// </summary>
                public string SameBusinessTestLosses { get; set; }
                /// <summary>
                /// 867
                /// mandatory
                /// </summary>
                public string OtherLossesTrustsOnly { get; set; }
            }
            /// <summary>
            /// CH 3
            /// </summary>
            public class TaxLossesUtilised
            {
                /// <summary>
                /// 869-A
                /// mandatory
                /// </summary>
                public string Group { get; set; }
                /// <summary>
                /// 869-B
                /// mandatory
                /// </summary>
                public string Transferred { get; set; }
            }
            /// <summary>
            /// CH 3.2
            /// </summary>
            public class TransferredTaxLossesUtilised
            {
                /// <summary>
                /// 884-A
                /// Mandatory
                /// </summary>
                public string A { get; set; }
                /// <summary>
                /// B	884-B
                /// Mandatory
                /// </summary>
                public string B { get; set; }
                /// <summary>
                /// C	884-C
                /// Mandatory
                /// </summary>
                public string C { get; set; }
                /// <summary>
                /// D	884-D
                /// Mandatory
                /// </summary>
                public string D { get; set; }
                /// <summary>
                /// E	884-E
                /// Mandatory
                /// </summary>
                public string E { get; set; }
                /// <summary>
                /// F	884-F
                /// Mandatory
                /// </summary>
                public string F { get; set; }
                /// <summary>
                /// G	884-G
                /// Mandatory
                /// </summary>
                public string G { get; set; }
                /// <summary>
                /// H	884-H
                /// Mandatory
                /// </summary>
                public string H { get; set; }
                /// <summary>
                /// I	884-I
                /// Mandatory
                /// </summary>
                public string I { get; set; }
                /// <summary>
                /// J	884-J
                /// Mandatory
                /// </summary>
                public string J { get; set; }
                /// <summary>
                /// K	884-K
                /// Mandatory
                /// </summary>
                public string K { get; set; }
                /// <summary>
                /// L	884-L
                /// Mandatory
                /// </summary>
                public string L { get; set; }
                /// <summary>
                /// M	884-M
                /// Mandatory
                /// </summary>
                public string M { get; set; }
                /// <summary>
                /// N	884-N
                /// Mandatory
                /// </summary>
                public string N { get; set; }
                /// <summary>
                /// O	884-O
                /// Mandatory
                /// </summary>
                public string O { get; set; }
                /// <summary>
                /// P	884-P
                /// Mandatory
                /// </summary>
                public string P { get; set; }
                /// <summary>
                /// Q	884-Q
                /// Mandatory
                /// </summary>
                public string Q { get; set; }
                /// <summary>
                /// R	884-R
                /// Mandatory
                /// </summary>
                public string R { get; set; }
            }
            /// <summary>
            /// 890 F?
            /// </summary>
            public class TaxLossesCarriedForwardToLaterIncomeYears
            {
                /// <summary>
                /// 890 F?
                /// Mandatory
                /// </summary>
                public string Group { get; set; }
                /// <summary>
                /// 890 F?
                /// Mandatory
                /// </summary>
                public string Transferred { get; set; }
            }
            /// <summary>
            /// This class and the net capital loss classes that follow mirror the tax loss classes
            /// in shape, but each is a separate type. A change to one is not reflected in the
            /// others.
            /// </summary>
            public class NetCapitalLossesTransferredFromJoiningEntitiesAtConsolidation
            {
                /// <summary>
                /// 892 F?
                /// mandatory
                /// </summary>
                public string ContinuityOfOwnershipTestLosses { get; set; }
                /// <summary>
                /// 892 F?
                /// mandatory
                /// </summary>
                public string SameBusinessTestLosses { get; set; }
                /// <summary>
                /// 893 F?
                /// mandatory
                /// </summary>
                public string OtherLossesTrustsOnly { get; set; }
            }
            /// <summary>
            /// Same shape as the class above. It is held as its own member.
            /// </summary>
            public class NetCapitalLossesTransferredFromJoiningEntitiesAfterConsolidation
            {
                /// <summary>
                /// 895 F?
                /// mandatory
                /// </summary>
                public string ContinuityOfOwnershipTestLosses { get; set; }
                /// <summary>
                /// 895 F?
                /// mandatory
                /// </summary>
                public string SameBusinessTestLosses { get; set; }
                /// <summary>
                /// 896 F?
                /// mandatory
                /// </summary>
                public string OtherLossesTrustsOnly { get; set; }
            }
            /// <summary>
            /// Holds group and transferred amounts as text.
            /// </summary>
            public class NetCapitalLossesUtilised
            {
                /// <summary>
                /// 898 F?
                /// Mandatory
                /// </summary>
                public string Group { get; set; }
                /// <summary>
                /// 898 F?
                /// Mandatory
                /// </summary>
                public string Transferred { get; set; }
            }
            /// <summary>
            /// The one-letter members follow the schedule's column letters. Their order A to R
            /// carries meaning, so they should not be reordered or renamed.
            /// </summary>
            public class TransferredNetCapitalLossesUtilised
            {
                /// <summary>
                /// 914 F?
                /// Mandatory
                /// </summary>
                public string A { get; set; }
                /// <summary>
                /// B	914 F?
                /// Mandatory
                /// </summary>
                public string B { get; set; }
                /// <summary>
                /// C	914 F?
                /// Mandatory
                /// </summary>
                public string C { get; set; }
                /// <summary>
                /// D	914 F?
                /// Mandatory
                /// </summary>
                public string D { get; set; }
                /// <summary>
                /// E	914 F?
                /// Mandatory
                /// </summary>
                public string E { get; set; }
                /// <summary>
                /// F	914 F?
                /// Mandatory
                /// </summary>
                public string F { get; set; }
                /// <summary>
                /// G	914 F?
                /// Mandatory
                /// </summary>
                public string G { get; set; }
                /// <summary>
                /// H	914 F?
                /// Mandatory
                /// </summary>
                public string H { get; set; }
                /// <summary>
                /// I	914 F?
                /// Mandatory
                /// </summary>
                public string I { get; set; }
                /// <summary>
                /// J	914 F?
                /// Mandatory
                /// </summary>
                public string J { get; set; }
                /// <summary>
                /// K	914 F?
                /// Mandatory
                /// </summary>
                public string K { get; set; }
                /// <summary>
                /// L	914 F?
                /// Mandatory
                /// </summary>
                public string L { get; set; }
                /// <summary>
                /// M	914 F?
                /// Mandatory
                /// </summary>
                public string M { get; set; }
                /// <summary>
                /// N	914 F?
                /// Mandatory
                /// </summary>
                public string N { get; set; }
                /// <summary>
                /// O	914 F?
                /// Mandatory
                /// </summary>
                public string O { get; set; }
                /// <summary>
                /// P	914 F?
                /// Mandatory
                /// </summary>
                public string P { get; set; }
                /// <summary>
                /// Q	914 F?
                /// Mandatory
                /// </summary>
                public string Q { get; set; }
                /// <summary>
                /// R	914 F?
                /// Mandatory
                /// </summary>
                public string R { get; set; }
            }
            /// <summary>
            /// 920 F?
            /// </summary>
            public class NetCapitalLossesCarriedForwardToLaterIncomeYears
            {
                /// <summary>
                /// 920 F?
                /// Mandatory
                /// </summary>
                public string Group { get; set; }
                /// <summary>
                /// 920 F?
                /// Mandatory
                /// </summary>
                public string Transferred { get; set; }
                /// <summary>
                /// 920 F?
                /// Mandatory
                /// </summary>
                public string Total { get; set; }
            }
            /// <summary>
            /// The indicator is a string, not a bool. An unset value is therefore null rather than
            /// false.
            /// </summary>
            public class ApportionmentRulesApplied
            {
                /// <summary>
                /// 250 F?
                /// Mandatory
                /// </summary>
                public string ApplyIndicator { get; set; }
            }

            /// <summary>
            /// CH 4
            /// </summary>
            public class DetailsOfCancellationOfTransferOfLosses
            {
                /// <summary>
                /// 200 F?
                /// Mandatory
                /// </summary>
                public string B { get; set; }
                /// <summary>
                /// 202 F?
                /// Mandatory
                /// </summary>
                public string C { get; set; }
                /// <summary>
                /// 204 F?
                /// Mandatory
                /// </summary>
                public string D { get; set; }
                /// <summary>
                /// 206 F?
                /// Mandatory
                /// </summary>
                public string E { get; set; }
                /// <summary>
                /// 208 F?
                /// Mandatory
                /// </summary>
                public string F { get; set; }
                /// <summary>
                /// 210 F?
                /// Mandatory
                /// </summary>
                public string G { get; set; }
                /// <summary>
                /// 212 F?
                /// Mandatory
                /// </summary>
                public string H { get; set; }
                /// <summary>
                /// 214 F?
                /// Mandatory
                /// </summary>
                public string I { get; set; }
            }

            /// <summary>
            /// CH 4A
            /// </summary>
            public class YearOwnershipTestFailed
            {
                /// <summary>
                /// 855 F?
                /// Mandatory
                /// </summary>
                public string Year5 { get; set; }
                /// <summary>
                /// 856 F?
                /// Mandatory
                /// </summary>
                public string Year4 { get; set; }
                /// <summary>
                /// 857 F?
                /// Mandatory
                /// </summary>
                public string Year3 { get; set; }
                /// <summary>
                /// 858 F?
                /// Mandatory
                /// </summary>
                public string Year2 { get; set; }
                /// <summary>
                /// 859 F?
                /// Mandatory
                /// </summary>
                public string Year1 { get; set; }
            }

            /// <summary>
            /// 990   F?
            /// </summary>
            public class AmountOfLossesUtilisedAfterConsolidation
            {
                /// <summary>
                /// 990   F?
                /// Mandatory
                /// </summary>
                public string TaxLosses { get; set; }
                /// <summary>
                /// 990   F?
                /// Mandatory
                /// </summary>
                public string NetCapitalLosses { get; set; }
            }
            /// <summary>
            /// 992   F?
            /// </summary>
            public class AmountOfLossesCarriedForwardToLaterIncomeYears
            {
                /// <summary>
                /// 992   F?
                /// Mandatory
                /// </summary>
                public string TaxLosses { get; set; }
                /// <summary>
                /// 992   F?
                /// Mandatory
                /// </summary>
                public string NetCapitalLosses { get; set; }
            }
            /// <summary>
            /// 930   F?
            /// </summary>
            public class LifeInsuranceCompanies
            {
                /// <summary>
                /// 930   F?
                /// Mandatory
                /// </summary>
                public string FHSAClassTaxLosses { get; set; }
                /// <summary>
                /// 930   F?
                /// Mandatory
                /// </summary>
                public string FHSANetCapitalLosses { get; set; }
            }
            /// <summary>
            /// CH 6
            /// </summary>
            public class ForeignLossComponentOfTaxLoss
            {
                /// <summary>
                /// 880   F?
                /// Mandatory
                /// </summary>
                public string TaxLossesDeducted { get; set; }
                /// <summary>
                /// 882   F?
                /// Mandatory
                /// </summary>
                public string TaxLossesCarriedForward { get; set; }
                /// <summary>
                /// 884   F?
                /// Mandatory
                /// </summary>
                public string TaxLossTransferredFromJoiningEntities { get; set; }
            }
            /// <summary>
            /// CH 7
            /// </summary>
            public class ControlledForeignCompanyLosses
            {
                /// <summary>
                /// 860   F?
                /// Mandatory
                /// </summary>
                public string CurrentYearCFCLosses { get; set; }

                /// <summary>
                /// 861   F?
                /// Mandatory
                /// </summary>
                public string CFCLossesDeducted { get; set; }

                /// <summary>
                /// 864   F?
                /// Mandatory
                /// </summary>
                public string CFCLossesCarriedForward { get; set; }
            }
            /// <summary>
            /// CH 11
            /// </summary>
            public class TaxLossesReconciliationForConsolidatedGroups
            {
                /// <summary>
                /// 795   F?
                /// Mandatory
                /// </summary>
                public string BalanceOfTaxLossesBroughtForwardFromThePriorIncomeYear { get; set; }

                /// <summary>
                /// 800    F?
                /// Mandatory
                /// </summary>
                public string TaxLossesTransferredFromJoiningEntitiesUnderSubdivision { get; set; }

                /// <summary>
                /// 793   F?
                /// Mandatory
                /// </summary>
                public string TransferredTaxLossesWithNilAvailableFraction { get; set; }

                /// <summary>
                /// 805   F?
                /// Mandatory
                /// </summary>
                public string NetForgivenAmountOfDebt { get; set; }

                /// <summary>
                /// 820   F?
                /// Mandatory
                /// </summary>
                public string TaxLossIncurredDuringCurrentYear { get; set; }

                /// <summary>
                /// 825   F?
                /// Mandatory
                /// </summary>
                public string TaxLossesCarriedBack { get; set; }

                /// <summary>
                /// 830 F?
                /// Mandatory
                /// </summary>
                public string TaxLossAmountFromConversionOfExcessFrankingOffsets { get; set; }
                
                /// <summary>
                /// 835 F?
                /// Mandatory
                /// </summary>
                public string NetExemptIncome { get; set; }
                /// <summary>
                /// 840   F?
                /// Mandatory
                /// </summary>
                public string TaxLossesCancelledOrForgone { get; set; }
                /// <summary>
                /// 845   F?
                /// Mandatory
                /// </summary>
                public string TaxLossesDeducted { get; set; }
                /// <summary>
                /// 850 F?
                /// Mandatory
                /// </summary>
                public string TaxLossesTransferredOutUnderSubdivision { get; set; }
            }

            /// <summary>
            /// Every part of the consolidated losses schedule starts as null. None is created
            /// automatically.
            /// </summary>
            public TaxLossesTransferredFromJoiningEntitiesAtConsolidation TaxLossesTransferredFromJoiningEntitiesAtConsolidation1 { get; set; }
            public TaxLossesTransferredFromJoiningEntitiesAfterConsolidation TaxLossesTransferredFromJoiningEntitiesAfterConsolidation1 { get; set; }
            public TaxLossesUtilised TaxLossesUtilised1 { get; set; }
            public TransferredTaxLossesUtilised TransferredTaxLossesUtilised1 { get; set; }
            public TaxLossesCarriedForwardToLaterIncomeYears TaxLossesCarriedForwardToLaterIncomeYears1 { get; set; }
            public NetCapitalLossesTransferredFromJoiningEntitiesAtConsolidation NetCapitalLossesTransferredFromJoiningEntitiesAtConsolidation1 { get; set; }
            public NetCapitalLossesTransferredFromJoiningEntitiesAfterConsolidation NetCapitalLossesTransferredFromJoiningEntitiesAfterConsolidation1 { get; set; }
            public NetCapitalLossesUtilised NetCapitalLossesUtilised1 { get; set; }
            public TransferredNetCapitalLossesUtilised TransferredNetCapitalLossesUtilised1 { get; set; }
            public NetCapitalLossesCarriedForwardToLaterIncomeYears NetCapitalLossesCarriedForwardToLaterIncomeYears1 { get; set; }
            public ApportionmentRulesApplied ApportionmentRulesApplied1 { get; set; }
            public DetailsOfCancellationOfTransferOfLosses DetailsOfCancellationOfTransferOfLosses1 { get; set; }
            public YearOwnershipTestFailed YearOwnershipTestFailed1 { get; set; }
            public AmountOfLossesUtilisedAfterConsolidation AmountOfLossesUtilisedAfterConsolidation1 { get; set; }
            public AmountOfLossesCarriedForwardToLaterIncomeYears AmountOfLossesCarriedForwardToLaterIncomeYears1 { get; set; }
            public LifeInsuranceCompanies LifeInsuranceCompanies1 { get; set; }
            public ForeignLossComponentOfTaxLoss ForeignLossComponentOfTaxLoss1 { get; set; }
            public ControlledForeignCompanyLosses ControlledForeignCompanyLosses1 { get; set; }
            public TaxLossesReconciliationForConsolidatedGroups TaxLossesReconciliationForConsolidatedGroups1 { get; set; }
        }

        /// <summary>
        /// 350? F?
        /// </summary>
        public class DividendInterestSchedule
        {
            /// <summary>
            /// These header fields are flat text, and the investor rows below have no list member
            /// on this class.
            /// </summary>
            public string TFN { get; set; }
            public string ABN { get; set; }
            public string RegisteredNameOfCompany { get; set; }
            public string ContactName { get; set; }
            public string AreaCode { get; set; }
            public string TelephoneNumber { get; set; }
            /// <summary>
            /// INVESTOR
            /// </summary>
            public class InvestorItem
            {
                /// <summary>
                /// 362    F?
                /// Individual
                /// </summary>
                public string InvestorType { get; set; }
                /// <summary>
                /// The investor's identifiers are held apart from the company's TFN and ABN above.
                /// </summary>
                public string TFN { get; set; }
                public string ABN { get; set; }
                public string NonIndividualInvestorName { get; set; }

                /// <summary>
                /// 364    F1?
                /// </summary>
                public string AddressLine1 { get; set; }
                /// <summary>
                /// 364    F1?
                /// </summary>
                public string AddressLine2 { get; set; }
                /// <summary>
                /// 364    F1?
                /// </summary>
                public string Country { get; set; }
                /// <summary>
                /// 364    F1?
                /// </summary>
                public string State { get; set; }
                /// <summary>
                /// These sit next to the address lines, but unlike the fields above them they carry
                /// no item label.
                /// </summary>
                public string Suburb { get; set; }
                public string Postcode { get; set; }

                /// <summary>
                /// 366 F?
                /// </summary>
                public string FrankingCredit { get; set; }
                /// <summary>
                /// 367 F?
                /// </summary>
                public string FrankedDividends { get; set; }
                /// <summary>
                /// 368 F?
                /// </summary>
                public string UnfrankedDividendsNotDeclaredToBeCFI { get; set; }
                /// <summary>
                /// 369 F?
                /// </summary>
                public string UnfrankedDividendsDeclaredToBeCFI { get; set; }
                /// <summary>
                /// 370 F?
                /// </summary>
                public string Interest { get; set; }
            }
        }

        /// <summary>
        /// ns1:LossesSchedule
        /// </summary>
        public class LossesSchedule
        {
            /// <summary>
            /// The shared taxpayer type is referenced, not copied. Setting the same instance on two
            /// schedules links them.
            /// </summary>
            public TaxpayerInformation TaxpayerInformation { get; set; }

            /// <summary>
            /// CH 2
            /// </summary>
            public class TaxLossesCarriedForward
            {
                /// <summary>
                /// 122 F1?
                /// </summary>
                public string Year6 { get; set; }
                /// <summary>
                /// 124 F1?
                /// </summary>
                public string Year5 { get; set; }
                /// <summary>
                /// 126 F1?
                /// </summary>
                public string Year4 { get; set; }
                /// <summary>
                /// 128 F1?
                /// </summary>
                public string Year3 { get; set; }
                /// <summary>
                /// 130 F1?
                /// </summary>
                public string Year2 { get; set; }
                /// <summary>
                /// 132 F1?
                /// </summary>
                public string Year1 { get; set; }
                /// <summary>
                /// 134 F1?
                /// </summary>
                public string Total { get; set; }
            }
            /// <summary>
            /// CH 3
            /// </summary>
            public class NetCapitalLossesCarriedForward
            {
                /// <summary>
                /// 112    F1?
                /// </summary>
                public string Year6 { get; set; }
                /// <summary>
                /// 114    F1?
                /// </summary>
                public string Year5 { get; set; }
                /// <summary>
                /// 116    F1?
                /// </summary>
                public string Year4 { get; set; }
                /// <summary>
                /// 118 F1?
                /// </summary>
                public string Year3 { get; set; }
                /// <summary>
                /// 120 F1?
                /// </summary>
                public string Year2 { get; set; }
                /// <summary>
                /// 122 F1?
                /// </summary>
                public string Year1 { get; set; }
                /// <summary>
                /// 124 F1?
                /// </summary>
                public string Total { get; set; }
            }
            /// <summary>
            /// CH 4
            /// </summary>
            public class ContinuityOfMajorityOwnership
            {
                /// <summary>
                /// 234   F?
                /// </summary>
                public string Year6 { get; set; }
                /// <summary>
                /// 236   F?
                /// </summary>
                public string Year5 { get; set; }
                /// <summary>
                /// 238   F?
                /// </summary>
                public string Year4 { get; set; }
                /// <summary>
                /// 240 F?
                /// </summary>
                public string Year3 { get; set; }
                /// <summary>
                /// 242 F?
                /// </summary>
                public string Year2 { get; set; }
                /// <summary>
                /// 244 F?
                /// </summary>
                public string Year1 { get; set; }
            }
            /// <summary>
            /// CH 5
            /// </summary>
            public class AmountOfLossesDeducted
            {
                /// <summary>
                /// 950     F?
                /// Mandatory
                /// </summary>
                public string TaxLosses { get; set; }
                /// <summary>
                /// 952     F?
                /// Mandatory
                /// </summary>
                public string NetCapitalLosses { get; set; }
            }
            /// <summary>
            /// CH 6
            /// </summary>
            public class LossesCarriedForward
            {
                /// <summary>
                /// 954    F?
                /// Mandatory
                /// </summary>
                public string TaxLosses { get; set; }
                /// <summary>
                /// 956    F?
                /// Mandatory
                /// </summary>
                public string NetCapitalLosses { get; set; }
            }
            /// <summary>
            /// CH 6A
            /// </summary>
            public class CurrentYearLossProvisionsApply
            {
                /// <summary>
                /// 400     F?
                /// Mandatory
                /// </summary>
                public string CurrentYearLossProvisionsApplyIndicator { get; set; }
            }

            /// <summary>
            /// CH 6B
            /// </summary>
            public class UnrealisedLosses
            {
                /// <summary>
                /// 835     F?
                /// Mandatory
                /// </summary>
                public string ChangeoverTimeOccurred { get; set; }
            }

            /// <summary>
            /// CH 7
            /// </summary>
            public class LifeInsuranceCompanies
            {
                /// <summary>
                /// 112     F?
                /// Mandatory
                /// </summary>
                public string FHSAClassTaxLossesCarriedForward { get; set; }
                /// <summary>
                /// 760    F?
                /// Mandatory
                /// </summary>
                public string FHSANetCapitalLossesCarriedForward { get; set; }
            }
            /// <summary>
            /// CH 8
            /// </summary>
            public class ForeignLossComponent
            {
                /// <summary>
                /// 820     F?
                /// Mandatory
                /// </summary>
                public string TaxLossesDeducted { get; set; }
                /// <summary>
                /// 822     F?
                /// Mandatory
                /// </summary>
                public string TaxLossesCarriedForward { get; set; }
            }
            /// <summary>
            /// CH 9
            /// </summary>
            public class ControlledForeignCompanyLosses
            {
                /// <summary>
                /// 802    F?
                /// Mandatory
                /// </summary>
                public string CurrentYearCFCLosses { get; set; }

                /// <summary>
                /// 804    F?
                /// Mandatory
                /// </summary>
                public string CFCLossesDeducted { get; set; }
                /// <summary>
                /// 806    F?
                /// Mandatory
                /// </summary>
                public string CFCLossesCarriedForward { get; set; }
            }
            /// <summary>
            /// CH 10
            /// </summary>
            public class TaxLossesReconciliationStatement
            {
                /// <summary>
                /// 3000  F?
                /// Mandatory
                /// </summary>
                public string BalanceTaxLossesBroughtForward { get; set; }
                /// <summary>
                /// 3005  F?
                /// Mandatory
                /// </summary>
                public string NetForgiveAmountOfDebt { get; set; }
                /// <summary>
                /// 3020  F?
                /// Mandatory
                /// </summary>
                public string TaxLossIncurredDuringCurrentYear { get; set; }
                /// <summary>
                /// 3025  F?
                /// Mandatory
                /// </summary>
                public string TaxLossesCarriedBack { get; set; }
                /// <summary>
                /// 3030  F?
                /// Mandatory
                /// </summary>
                public string TaxLossAmountFromConversion { get; set; }
                /// <summary>
                /// 3035  F?
                /// Mandatory
                /// </summary>
                public string NetExemptIncome { get; set; }
                /// <summary>
                /// 3040  F?
                /// Mandatory
                /// </summary>
                public string TaxLossesForgone { get; set; }
                /// <summary>
                /// 3045  F?
                /// Mandatory
                /// </summary>
                public string TaxLossesDeducted { get; set; }
                /// <summary>
                /// 3050  F?
                /// Mandatory
                /// </summary>
                public string TaxLossesTransferredOutUderSubdivision { get; set; }
                /// <summary>
                /// 3055  F?
                /// Mandatory
                /// </summary>
                public string TotalTaxLossesCarriedForward { get; set; }
            }

            /// <summary>
            /// Every part of the losses schedule starts as null.
            /// </summary>
            public TaxLossesCarriedForward TaxLossesCarriedForward1 { get; set; }
            public NetCapitalLossesCarriedForward NetCapitalLossesCarriedForward1 { get; set; }
            public ContinuityOfMajorityOwnership ContinuityOfMajorityOwnership1 { get; set; }
            public AmountOfLossesDeducted AmountOfLossesDeducted1 { get; set; }
            public LossesCarriedForward LossesCarriedForward1 { get; set; }
            public CurrentYearLossProvisionsApply CurrentYearLossProvisionsApply1 { get; set; }
            public UnrealisedLosses UnrealisedLosses1 { get; set; }
            public LifeInsuranceCompanies LifeInsuranceCompanies1 { get; set; }
            public ForeignLossComponent ForeignLossComponent1 { get; set; }
            public ControlledForeignCompanyLosses ControlledForeignCompanyLosses1 { get; set; }
            public TaxLossesReconciliationStatement TaxLossesReconciliationStatement1 { get; set; }
        }

        /// <summary>
        /// Holds the payer identity plus a list of withholding rows.
        /// </summary>
        public class NonindividualPAYGpaymentsummaryschedule
        {
            /// <summary>
            /// Kept separately from the return's own identifiers.
            /// </summary>
            public string TFN { get; set; }
            public string NameOfEntity { get; set; }
            /// <summary>
            /// 128
            /// </summary>
            public class TaxPayer
            {
                /// <summary>
                /// 132    F?
                /// G-1 for a closely held trust or G-2 for a corporate tax-payer
                /// </summary>
                public string Type { get; set; }
                /// <summary>
                /// 134    F1?
                /// </summary>
                public string TaxWithheld { get; set; }
                /// <summary>
                /// 135    F1?
                /// </summary>
                public string PartyType { get; set; }
                /// <summary>
                /// 136 F1?
                /// </summary>
                public string PayerIndividualFamilyName { get; set; }
                /// <summary>
                /// 138 F1?
                /// </summary>
                public string PayerIndividualGivenName { get; set; }
                /// <summary>
                /// 140 F1?
                /// </summary>
                public string PersonNameDetailsOtherGivenName { get; set; }
            }
            /// <summary>
            /// Starts as null. An empty list and a null list may serialise differently.
            /// </summary>
            public List<TaxPayer> TaxPayerList { get; set; }
        }

        public class MotorVehicleTravelWorksheet
        {
            /// <summary>
            /// CH 1-3                                                                                      190    F1?
            /// </summary>
            public class CarExpensesActualBusinessExpensesMethod
            {
                /// <summary>
                /// 190-191 F1?
                /// </summary>
                public string Registration { get; set; }
                /// <summary>
                /// 190-193    F1?
                /// </summary> 
                public string TransferCode { get; set; }
                /// <summary>
                /// 190-194    F1?
                /// </summary>
                public string TransferTo { get; set; }
                /// <summary>
                /// 190-195    F1?
                /// </summary>
                public string Kilometers { get; set; }
                /// <summary>
                /// 190-196    F1?
                /// </summary>
                public string KilometersDescription { get; set; }
                /// <summary>
                /// 190-197 F1?
                /// </summary>
                public string Business { get; set; }
                /// <summary>
                /// 190-198    F1?
                /// </summary>
                public string Car { get; set; }
                /// <summary>
                /// 190-199    F1?
                /// </summary>
                public string Interest { get; set; }
                /// <summary>
                /// 190-200    F1?
                /// </summary>
                public string Depreciation { get; set; }
                /// <summary>
                /// 190-201    F1?
                /// </summary>
                public string Fuel { get; set; }
                /// <summary>
                /// 190-202    F1?
                /// </summary>
                public string Lease { get; set; }
                /// <summary>
                /// 190-203    F1?
                /// </summary>
                public string RegistrationAndInsurance { get; set; }
                /// <summary>
                /// 190-204    F1?
                /// </summary>
                public string Repairs { get; set; }
            }
            /// <summary>
            /// CH 1-7
            /// </summary>
            public class CarExpenses12PercentOFCostPriceOfMotorVehicle
            {
                /// <summary>
                /// 190-34    F1?
                /// </summary>
                public string Registration { get; set; }
                /// <summary>
                /// 190-35    F1?
                /// </summary>
                public string TransferCode { get; set; }
                /// <summary>
                /// 190-36    F1?
                /// </summary>
                public string TransferTo { get; set; }
                /// <summary>
                /// 190-38    F1?
                /// </summary>
                public string CostPrice { get; set; }
                /// <summary>
                /// 190-40    F1?
                /// </summary>
                public string Car { get; set; }
                /// <summary>
                /// 190-42    F1?
                /// </summary>
                public string PeriodOwnedLeasedFrom { get; set; }
                /// <summary>
                /// 190-44    F1?
                /// </summary>
                public string PeriodOwnedLeasedTo { get; set; }
                /// <summary>
                /// 190-46    F1?
                /// </summary>
                public string DatePurchased { get; set; }
                /// <summary>
                /// 190-48    F1?
                /// </summary>
                public string Description { get; set; }
            }

            /// <summary>
            /// CH 1-10
            /// </summary>
            public class CarExpensesSetRatePerKilometer
            {
                /// <summary>
                /// 190-1    F1?
                /// </summary>
                public string Registration { get; set; }
                /// <summary>
                /// 190-1A    F1?
                /// </summary>
                public string TransferCode { get; set; }
                /// <summary>
                /// 190-1B    F1?
                /// </summary>
                public string TransferTo { get; set; }
                /// <summary>
                /// 190-1C    F1?
                /// </summary>
                public string Vehicle { get; set; }
                /// <summary>
                /// 190-1D    F1?
                /// </summary>
                public string Model { get; set; }
                /// <summary>
                /// 190-1E    F1?
                /// </summary>
                public string EngineType { get; set; }
                /// <summary>
                /// 190-1F    F1?
                /// </summary>
                public string Capacity { get; set; }
                /// <summary>
                /// 190-1G    F1?
                /// </summary>
                public string Kilometers { get; set; }
                /// <summary>
                /// 190-1H     F1?
                /// </summary>
                public string KilometersDescription { get; set; }
            }
            /// <summary>
            /// CH 3
            /// </summary>
            public class TravelExpensesDomesticOrOverseas
            {
                /// <summary>
                /// 190-99    F1?
                /// </summary>
                public string DateOfTrip { get; set; }
                /// <summary>
                /// 190-100    F1?
                /// </summary>
                public string TransferCode { get; set; }
                /// <summary>
                /// 190-101    F1?
                /// </summary>
                public string TransferTo { get; set; }
                /// <summary>
                /// 190-108    F1?
                /// </summary>
                public string Itinerary { get; set; }
                /// <summary>
                /// 190-110    F1?
                /// </summary>
                public string TravelDiary { get; set; }
                /// <summary>
                /// 190-112    F1?
                /// </summary>
                public string AirFares { get; set; }
                /// <summary>
                /// 190-114    F1?
                /// </summary>
                public string Accommodation { get; set; }
                /// <summary>
                /// 190-116    F1?
                /// </summary>
                public string Meals { get; set; }
                /// <summary>
                /// 190-118    F1?
                /// </summary>
                public string Incidentals { get; set; }
                /// <summary>
                /// 190-120   F1?
                /// </summary>
                public string PrivatePortion { get; set; }
                /// <summary>
                /// 190-122    F1?
                /// </summary>
                public string AmountClaimed { get; set; }
                /// <summary>
                /// 190-124 F1?
                /// </summary>
                public string OtherInformation { get; set; }
            }

            /// <summary>
            /// Each car expense method has its own list, and a vehicle can appear in more than one.
            /// Nothing here checks for duplicates across lists.
            /// </summary>
            public List<CarExpensesActualBusinessExpensesMethod> CarExpensesActualBusinessExpensesMethodList { get; set; }
            /// <summary>
            /// Starts as null, like the other worksheet lists.
            /// </summary>
            public List<CarExpenses12PercentOFCostPriceOfMotorVehicle> CarExpenses12PercentOFCostPriceOfMotorVehicleList { get; set; }
            /// <summary>
            /// Starts as null.
            /// </summary>
            public List<CarExpensesSetRatePerKilometer> CarExpensesSetRatePerKilometerList { get; set; }
            /// <summary>
            /// Starts as null.
            /// </summary>
            public List<TravelExpensesDomesticOrOverseas> TravelExpensesDomesticOrOverseasList { get; set; }
        }

        /// <summary>
        /// TransferTo applies to the whole account, not to each livestock or produce row.
        /// </summary>
        public class LivestockAndProduceAccount
        {
            /// <summary>
            /// Held as text. Its accepted values depend on the mapping code.
            /// </summary>
            public string TransferTo { get; set; }
            
            /// <summary>
            /// One livestock line. The subtotals and totals are stored, not computed, so they can
            /// disagree with their inputs.
            /// </summary>
            public class LivestockItem
            {
                /// <summary>
                /// 149 F1?
                /// </summary>
                public string LivestockAccountDescription { get; set; }
                /// <summary>
                /// 150    F1?
                /// </summary>
                public string SelectValueForNaturalIncrease { get; set; }
                /// <summary>
                /// 151    F1?
                /// </summary>
                public string GrossSales { get; set; }
                /// <summary>
                /// 152 F1?
                /// </summary>
                public string KilledForRationOrExchangedForGoods { get; set; }
                /// <summary>
                /// 153    F1?
                /// </summary>
                public string StockOnHandAtEndOfYear { get; set; }
                /// <summary>
                /// 154    F1?
                /// </summary>
                public string LossesByDeath { get; set; }
                /// <summary>
                /// 155    F1?
                /// </summary>
                public string SubTotal { get; set; }
                /// <summary>
                /// 156    F1?
                /// </summary>
                public string StockOnHandAtBeginningOfYear { get; set; }
                /// <summary>
                /// 157    F1?
                /// </summary>
                public string PurchasesAtCost { get; set; }
                /// <summary>
                /// 158    F1?
                /// </summary>
                public string NaturalIncrease { get; set; }
                /// <summary>
                /// 159    F1?
                /// </summary>
                public string LessSubTotal { get; set; }
                /// <summary>
                /// 160    F1?
                /// </summary>
                public string AverageCost { get; set; }
                /// <summary>
                /// 161    F1?
                /// </summary>
                public string Total { get; set; }
            }
            /// <summary>
            /// 2
            /// </summary>
            public class ProduceItem
            {
                /// <summary>
                /// 167    F1?
                /// </summary>
                public string ProduceAccountDescription { get; set; }
                /// <summary>
                /// 168    F1?
                /// </summary>
                public string GrossSales { get; set; }
                /// <summary>
                /// 169    F1?
                /// </summary>
                public string ValueOfProduce { get; set; }
                /// <summary>
                /// 170    F1?
                /// </summary>
                public string ValueOfProduceOnHandAtEndOfYear { get; set; }
                /// <summary>
                /// 171    F1?
                /// </summary>
                public string SubTotal { get; set; }
                /// <summary>
                /// 172    F1?
                /// </summary>
                public string ValueOfProduceOnHandAtBeginningOfYear { get; set; }
                /// <summary>
                /// 173    F1?
                /// </summary>
                public string Total { get; set; }
            }
            /// <summary>
            /// 3
            /// </summary>
            public class OtherPrimaryProductionIncomeItem
            {
                /// <summary>
                /// 179    F1?
                /// </summary>
                public string NetProfitFromShareFarming { get; set; }
                /// <summary>
                /// 180    F1?
                /// </summary>
                public string Bounties { get; set; }
                /// <summary>
                /// 181    F1?
                /// </summary>
                public string IncomeFromPearling { get; set; }
                /// <summary>
                /// 182    F1?
                /// </summary>
                public string AmountsReceived { get; set; }
                /// <summary>
                /// 183    F1?
                /// </summary>
                public string IncomeFromDiscounts { get; set; }
                /// <summary>
                /// 184    F1?
                /// </summary>
                public string Total { get; set; }
                /// <summary>
                /// 185    F1?
                /// </summary>
                public string GrossIncomeFromPrimaryProduction { get; set; }
            }
            
            /// <summary>
            /// The livestock and produce lists start as null. The other primary production income
            /// part is a single object, not a list.
            /// </summary>
            public List<LivestockItem> LivestockList { get; set; }
            /// <summary>
            /// Starts as null.
            /// </summary>
            public List<ProduceItem> ProduceList { get; set; }
            /// <summary>
            /// A single object, not a list, and it starts as null.
            /// </summary>
            public OtherPrimaryProductionIncomeItem OtherPrimaryProductionIncome { get; set; }

        }

        /// <summary>
        /// The consolidation date and the member dates are strings, so nothing here checks their
        /// order or format.
        /// </summary>
        public class ConsolidatedGroupFormationNotification
        {
            /// <summary>
            /// Text date, not parsed.
            /// </summary>
            public string DateOfConsolidation { get; set; }
            /// <summary>
            /// One subsidiary member. The purchasing entity fields apply only where a leaving
            /// reason calls for them, and nothing here enforces that.
            /// </summary>
            public class SubsidiaryMemberItem
            {
                /// <summary>
                /// 311    F1?
                /// </summary>
                public string LegalName { get; set; }
                /// <summary>
                /// 316    F1?
                /// </summary>
                public string ABN { get; set; }
                /// <summary>
                /// 317    F1?
                /// </summary>
                public string ACN { get; set; }
                /// <summary>
                /// 320    F1?
                /// </summary>
                public string TFN { get; set; }
                /// <summary>
                /// 326    F1?
                /// </summary>
                public string DateJoinedGroup { get; set; }
                /// <summary>
                /// 329    F1?
                /// </summary>
                public string DateLeftGroup { get; set; }
                /// <summary>
                /// 331    F1?
                /// </summary>
                public string LeaveGroupReason { get; set; }
                /// <summary>
                /// 332    F1?
                /// </summary>
                public string OtherDescription { get; set; }
                /// <summary>
                /// 335    F1?
                /// </summary>
                public string LegaNameOfOneOfThePurchasingEntity { get; set; }
                /// <summary>
                /// 338    F1?
                /// </summary>
                public string ABNOfPurchasingEntity { get; set; }
            }

            /// <summary>
            /// Held as text, not a bool.
            /// </summary>
            public string MultipleGroupIndicator { get; set; }
            /// <summary>
            /// Starts as null.
            /// </summary>
            public List<SubsidiaryMemberItem> SubsidiaryMemberList { get; set; }
        }

        /// <summary>
        /// TaxPayer and CurrentAddress are shared types, so the same instance may also be
        /// referenced from elsewhere.
        /// </summary>
        public class FrankingAccountWorksheet
        {
            /// <summary>
            /// Starts as null.
            /// </summary>
            public TaxpayerInformation TaxPayer { get; set; }
            /// <summary>
            /// Reuses AddressModel, so a change to that class changes this worksheet too.
            /// </summary>
            public AddressModel CurrentAddress { get; set; }
            /// <summary>
            /// Defaults to false when unset.
            /// </summary>
            public bool SubsequentFrankingAccountTaxReturnIndicator { get; set; }
            
            /// <summary>
            /// CH 4
            /// </summary>
            public class FrankingAccountItem
            {
                /// <summary>
                /// 324
                /// </summary>
                public int SNO { get; set; }

                /// <summary>
                /// 324-1    F1?
                /// </summary>
                public string Date { get; set; }
                /// <summary>
                /// 324-2    F1?
                /// </summary>
                public string Details { get; set; }
                /// <summary>
                /// 324-3    F1?
                /// </summary>
                public string Debit { get; set; }
                /// <summary>
                /// 324-4    F1?
                /// </summary>
                public string Credit { get; set; }
                /// <summary>
                /// 324-5    F1?
                /// </summary>
                public string Balance { get; set; }
            }

            /// <summary>
            /// Each row keeps its own running Balance as text. Nothing here recomputes a balance
            /// from the debits and credits.
            /// </summary>
            public List<FrankingAccountItem> FrankingAccountList { get; set; }

            /// <summary>
            /// Stored on its own. It is not taken from the last row of the list.
            /// </summary>
            public string FrankingAccountBalance { get; set; }
            /// <summary>
            /// Code fields are text with no fixed set of values here.
            /// </summary>
            public string FrankingAccountBalanceCode { get; set; }
            /// <summary>
            /// Held as text, separately from the main franking balance.
            /// </summary>
            public string VentureCapitalSubAccountBalance { get; set; }
            /// <summary>
            /// Held as text.
            /// </summary>
            public string VentureCapitalSubAccountBalanceCode { get; set; }
            /// <summary>
            /// Held as text.
            /// </summary>
            public string CircumstancesCode { get; set; }
            /// <summary>
            /// Held as text.
            /// </summary>
            public string CreditsAroseInYourFrankingAccount { get; set; }
            /// <summary>
            /// Held as text.
            /// </summary>
            public string FDTAttributableToRefund { get; set; }
            /// <summary>
            /// Held as text.
            /// </summary>
            public string DebitsNotSubjectToFDTOffsetPenalty { get; set; }
            /// <summary>
            /// Held as text.
            /// </summary>
            public string FDT { get; set; }
            /// <summary>
            /// Held as text.
            /// </summary>
            public string OffsetablePortionOfCurrentYearFDT { get; set; }
            /// <summary>
            /// Held as text.
            /// </summary>
            public string OverFrankingTax { get; set; }
            /// <summary>
            /// Stored, not summed from the amounts above.
            /// </summary>
            public string TotalTaxPayable { get; set; }
            /// <summary>
            /// Defaults to false. The four dated periods below are held whatever this flag holds.
            /// </summary>
            public bool SignificantVariationIndicator { get; set; }
            /// <summary>
            /// The four From, To and Percentage groups A to D are fixed slots, not a list, so at
            /// most four periods can be recorded.
            /// </summary>
            public string FromDateA { get; set; }
            /// <summary>
            /// Part of period A.
            /// </summary>
            public string ToDateA { get; set; }
            /// <summary>
            /// Part of period A. Held as text, so its range is not checked.
            /// </summary>
            public string PercentageA { get; set; }
            /// <summary>
            /// Period B.
            /// </summary>
            public string FromDateB { get; set; }
            /// <summary>
            /// Period B.
            /// </summary>
            public string ToDateB { get; set; }
            /// <summary>
            /// Period B.
            /// </summary>
            public string PercentageB { get; set; }
            /// <summary>
            /// Period C.
            /// </summary>
            public string FromDateC { get; set; }
            /// <summary>
            /// Period C.
            /// </summary>
            public string ToDateC { get; set; }
            /// <summary>
            /// Period C.
            /// </summary>
            public string PercentageC { get; set; }
            /// <summary>
            /// Period D.
            /// </summary>
            public string FromDateD { get; set; }
            /// <summary>
            /// Period D.
            /// </summary>
            public string ToDateD { get; set; }
            /// <summary>
            /// Period D.
            /// </summary>
            public string PercentageD { get; set; }
        }

        /// <summary>
        /// 190-1B
        /// </summary>
        public class StandardWorksheet
        {
            /// <summary>
            /// CH 7
            /// </summary>
            public class IncomeExpenseItem
            {
                /// <summary>
                /// 197
                /// </summary>
                public int SNO { get; set; }
                /// <summary>
                /// 198    F1?
                /// </summary>
                public string Description { get; set; }
                /// <summary>
                /// 199    F1?
                /// </summary>
                public string Amount { get; set; }
            }
            
            /// <summary>
            /// The headings and display flags below only describe layout. The totals are stored
            /// values and are not worked out from the lists.
            /// </summary>
            public string Title { get; set; }
            /// <summary>
            /// Text heading for the add section.
            /// </summary>
            public string HeadingForAddSection { get; set; }
            /// <summary>
            /// Text heading for the subtract section.
            /// </summary>
            public string HeadingForSubtractSection { get; set; }
            /// <summary>
            /// Held as text. No scaling is applied here.
            /// </summary>
            public string Proportion { get; set; }
            /// <summary>
            /// Defaults to false.
            /// </summary>
            public bool ShowTotal { get; set; }
            /// <summary>
            /// Defaults to false.
            /// </summary>
            public bool ShowWholeDollarTotal { get; set; }
            /// <summary>
            /// Income and expense rows share one item type, so SNO numbering is per list, not
            /// global.
            /// </summary>
            public List<IncomeExpenseItem> IncomeList { get; set; }
            /// <summary>
            /// Starts as null.
            /// </summary>
            public List<IncomeExpenseItem> ExpenseList { get; set; }
            /// <summary>
            /// Stored, not summed.
            /// </summary>
            public string TotalIncome { get; set; }
            /// <summary>
            /// Stored, not summed.
            /// </summary>
            public string TotalExpense { get; set; }
            /// <summary>
            /// Held as text.
            /// </summary>
            public string Add { get; set; }
            /// <summary>
            /// Held as text.
            /// </summary>
            public string Less { get; set; }
            /// <summary>
            /// Stored. It is not derived from Add and Less.
            /// </summary>
            public string Total { get; set; }
        }

        /// <summary>
        /// 950    CA
        /// </summary>
        public class ResearchandDevelopmentTaxIncentivesSchedule
        {
            /// <summary>
            /// CH 1
            /// </summary>
            public class CompanyInformation
            {
                /// <summary>
                /// 960    CA
                /// </summary>
                public string BusinessEntityName { get; set; }
                /// <summary>
                /// 962    CA
                /// </summary>
                public string TFN { get; set; }
                /// <summary>
                /// 964    CA
                /// </summary>
                public string AusIndustryInnovationAustraliaNumber { get; set; }
                /// <summary>
                /// 966    CA
                /// </summary>
                public string AustralianBusinessNumber { get; set; }
            }
            /// <summary>
            /// CH 2
            /// </summary>
            public class CalculationOfNotionalRDDeduction
            {
                #region A
                /// <summary>
                /// 968-A    CA
                /// </summary>
                public string RegisteredServiceProviderAustralian { get; set; }
                /// <summary>
                /// 969-A    CA
                /// </summary>
                public string ContractExpenditureAustralian { get; set; }
                /// <summary>
                /// 970-A    CA
                /// </summary>
                public string SalaryExpenditureAustralian { get; set; }
                /// <summary>
                /// 971-A    CA
                /// </summary>
                public string OtherAustralian { get; set; }
                /// <summary>
                /// 972-A    CA
                /// </summary>
                public string FeedstockInputExpenditureAustralian { get; set; }
                /// <summary>
                /// 973-A    CA
                /// </summary>
                public string PaidToAssociatesInTheCurrentYearAustralian { get; set; }
                /// <summary>
                /// 974-A    CA
                /// </summary>
                public string DeclineInValueAustralian { get; set; }
                /// <summary>
                /// 975-A    CA
                /// </summary>
                public string BalancingAdjustmentLossesAustralian { get; set; }
                /// <summary>
                /// 976-A    CA
                /// </summary>
                public string CooperativeResearchCentreContributionsAustralian { get; set; }
                /// <summary>
                /// 977-A    CA
                /// </summary>
                public string TotalOfAllocatedNotionalDeductionsAustralian { get; set; }
                #endregion
                #region B
                /// <summary>
                /// 968-B    CA
                /// </summary>
                public string RegisteredServiceProviderForeign { get; set; }
                /// <summary>
                /// 969-B    CA
                /// </summary>
                public string ContractExpenditureForeign { get; set; }
                /// <summary>
                /// 970-B    CA
                /// </summary>
                public string SalaryExpenditureForeign { get; set; }
                /// <summary>
                /// 971-B    CA
                /// </summary>
                public string OtherForeign { get; set; }
                /// <summary>
                /// 972-B    CA
                /// </summary>
                public string FeedstockInputExpenditureForeign { get; set; }
                /// <summary>
                /// 973-B    CA
                /// </summary>
                public string PaidToAssociatesInTheCurrentYearForeign { get; set; }
                /// <summary>
                /// 974-B    CA
                /// </summary>
                public string DeclineInValueForeign { get; set; }
                /// <summary>
                /// 975-B    CA
                /// </summary>
                public string BalancingAdjustmentLossesForeign { get; set; }
                /// <summary>
                /// 976-B    CA
                /// </summary>
                public string CooperativeResearchCentreContributionsForeign { get; set; }
                /// <summary>
                /// 977-B    CA
                /// </summary>
                public string TotalOfAllocatedNotionalDeductionsForeign { get; set; }
                #endregion

                #region TOTAL
                /// <summary>
                /// 978    CA
                /// </summary>
                public string TotalNotionalRDDeduction { get; set; }
                #endregion
            }
            /// <summary>
            /// CH 3
            /// </summary>
            public class Feedstock
            {
                /// <summary>
                /// 979    CA
                /// </summary>
                public string FeedstockRevenueTotal { get; set; }
                /// <summary>
                /// 979    CA
                /// </summary>
                public string ExpenditureOnFeedstockInputs { get; set; }
                /// <summary>
                /// 981    CA
                /// </summary>
                public string FeedstockAdjustment { get; set; }
            }
            /// <summary>
            /// CH 4
            /// </summary>
            public class Clawback
            {
                /// <summary>
                /// 984    CA
                /// </summary>
                public string Recoupments { get; set; }
                /// <summary>
                /// 985    CA
                /// </summary>
                public string ExpenditureRelatedToRecoupment { get; set; }
                /// <summary>
                /// 986    CA
                /// </summary>
                public string ProjectExpenditure { get; set; }
                /// <summary>
                /// 987    CA
                /// </summary>
                public string RDRecoupmentTax { get; set; }
            }
            /// <summary>
            /// CH 5
            /// </summary>
            public class ExpenditureToAssociates
            {
                /// <summary>
                /// 989    CA
                /// </summary>
                public string RDExpenditureToAssociatesIncurredInPriorYear { get; set; }
                /// <summary>
                /// 990    CA
                /// </summary>
                public string CurrentYearRDExpenditureIncurredToAssociates { get; set; }
                /// <summary>
                /// 991    CA
                /// </summary>
                public string CurrentYearRDExpenditureIncurredToAssociatesClaimedUnderOtherProvisions { get; set; }
                /// <summary>
                /// 992    CA
                /// </summary>
                public string RDExpenditurePaidToAssociatesInTheCurrentYear { get; set; }
                /// <summary>
                /// 993    CA
                /// </summary>
                public string RDExpenditureIncurredToAssociatesToBeCarriedForward { get; set; }
            }
            /// <summary>
            /// CH 6
            /// </summary>
            public class TaxOffsetCalculation
            {
                /// <summary>
                /// One connected or affiliated entity row. SNO defaults to 0 when unset.
                /// </summary>
                public class EntityItem
                {
                    /// <summary>
                    /// 965    CA
                    /// </summary>
                    public int SNO { get; set; }

                    /// <summary>
                    /// 2    CA
                    /// </summary>
                    public string EntityName { get; set; }
                    /// <summary>
                    /// 4    CA
                    /// </summary>
                    public string TFN { get; set; }
                    /// <summary>
                    /// 8    CA
                    /// </summary>
                    public string AnnualTurnover { get; set; }
                }

                /// <summary>
                /// Q-1   CA
                /// </summary>
                public bool HaveExemptEntityOwnership { get; set; }
                /// <summary>
                /// Q-2   CA
                /// </summary>
                public bool HaveAnAggregatedTurnover { get; set; }
                /// <summary>
                /// Starts as null. The two flags above default to false and are not tied to whether
                /// this list has entries.
                /// </summary>
                public List<EntityItem> EntityList { get; set; }

                /// <summary>
                /// 995   CA
                /// </summary>
                public string ConnectedAffiliatedEntities { get; set; }
                /// <summary>
                /// 996   CA
                /// </summary>
                public string LessAmounts { get; set; }
                /// <summary>
                /// 997   CA
                /// </summary>
                public string AggregatedTurnover { get; set; }
            }
            /// <summary>
            /// CH 7
            /// </summary>
            public class RefundableTaxOffset
            {
                /// <summary>
                /// 999-A  CA
                /// </summary>
                public string TotalNotionalRDDeductions { get; set; }
                /// <summary>
                /// 950   CA
                /// </summary>
                public string RefundableRDTaxOffset { get; set; }
            }
            /// <summary>
            /// CH 8
            /// </summary>
            public class NonRefundableTaxOffset
            {
                /// <summary>
                /// 999-B  CA
                /// </summary>
                public string TotalNotionalRDDeductions { get; set; }
                /// <summary>
                /// Carries no item label, unlike the refundable offset.
                /// </summary>
                public string NonRefundableRDTaxOffset { get; set; }
            }

            /// <summary>
            /// This nested CompanyInformation hides the outer CTRForm.CompanyInformation within
            /// this class. An unqualified use here refers to the schedule's version.
            /// </summary>
            public CompanyInformation CompanyInfo { get; set; }
            
            /// <summary>
            /// 982    CA
            /// </summary>
            public string PreliminaryCalculation { get; set; }
            /// <summary>
            /// Each schedule part starts as null.
            /// </summary>
            public CalculationOfNotionalRDDeduction NotionalRDDeductionCalculation { get; set; }
            /// <summary>
            /// Starts as null.
            /// </summary>
            public Feedstock FeedstockItem { get; set; }
            /// <summary>
            /// Starts as null.
            /// </summary>
            public Clawback ClawbackItem { get; set; }
            /// <summary>
            /// Starts as null.
            /// </summary>
            public ExpenditureToAssociates ExpenditureToAssociatesItem { get; set; }
            /// <summary>
            /// Starts as null.
            /// </summary>
            public TaxOffsetCalculation TaxOffsetCalculationItem { get; set; }
            /// <summary>
            /// The refundable and non-refundable offset parts are stored side by side. Nothing here
            /// makes them mutually exclusive.
            /// </summary>
            public RefundableTaxOffset RefundableTaxOffsetItem { get; set; }
            /// <summary>
            /// Starts as null.
            /// </summary>
            public NonRefundableTaxOffset NonRefundableTaxOffsetItem { get; set; }
            
        }

        /// <summary>
        /// 7000
        /// </summary>
        public class DepreciationWorksheet
        {
            /// <summary>
            /// CH 2
            /// </summary>
            public class DepreciationItem
            {
                /// <summary>
                /// 1    F1?
                /// </summary>
                public string Description { get; set; }
                /// <summary>
                /// 3 F?
                /// </summary>
                public string TotalCost { get; set; }
                /// <summary>
                /// 5 F?
                /// </summary>
                public string PrivateUse { get; set; }
                /// <summary>
                /// 7 F?
                /// </summary>
                public string ENS { get; set; }
                /// <summary>
                /// 8 F?
                /// </summary>
                public string Intangible { get; set; }
                /// <summary>
                /// 10 F?
                /// </summary>
                public string Opening { get; set; }
                /// <summary>
                /// 12 F?
                /// </summary>
                public string AcqDate { get; set; }
                /// <summary>
                /// 14 F?
                /// </summary>
                public string AcqCost { get; set; }
                /// <summary>
                /// 16 F?
                /// </summary>
                public string TotalValue { get; set; }
                /// <summary>
                /// 18 F?
                /// </summary>
                public string Rate { get; set; }
                /// <summary>
                /// 20    F?
                /// </summary>
                public string PD { get; set; }
                /// <summary>
                /// 22    F?
                /// </summary>
                public string Decline { get; set; }
                /// <summary>
                /// 24    F?
                /// </summary>
                public string Private { get; set; }
                /// <summary>
                /// 26    F?
                /// </summary>
                public string Closing { get; set; }
                /// <summary>
                /// 28    F?
                /// </summary>
                public string DisposalDate { get; set; }
                /// <summary>
                /// 30    F?
                /// </summary>
                public string ConsidReceived { get; set; }
                /// <summary>
                /// 32    F?
                /// </summary>
                public string AssessAdjust { get; set; }
                /// <summary>
                /// 34    F?
                /// </summary>
                public string DeductAdjust { get; set; }
                /// <summary>
                /// 36    F?
                /// </summary>
                public string PrivateDeduct { get; set; }
                
            }
            /// <summary>
            /// CH 1
            /// </summary>
            public string Title { get; set; }

            /// <summary>
            /// Worksheet settings are kept as text.
            /// </summary>
            public string TransferTo { get; set; }
            /// <summary>
            /// Held as text.
            /// </summary>
            public string ReportingOption { get; set; }
            /// <summary>
            /// Held as text.
            /// </summary>
            public string PoolType { get; set; }
            /// <summary>
            /// Stored, not derived from the rows.
            /// </summary>
            public string ClosingValueOfPoolInPreviousIncomeYear { get; set; }
            /// <summary>
            /// Starts as null. Each row holds its own opening and closing values, and nothing here
            /// chains one row's closing value to another's opening value.
            /// </summary>
            public List<DepreciationItem> DepreciationList { get; set; }
        }
    }
}
