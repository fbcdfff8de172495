// Classes of the T1 return file sent through NETFILE or EFILE (TaxFormProcessor.GenNetFile, the T776, T777, T1163 and T5013 data), written with the XmlSerializer.
// Only the types and members that the engine sets or reads are here.
using System;
using System.Xml.Serialization;

namespace ZenleRex.TaxEngine2014.CRAXML
{
    public enum AboriginalLandResidenceIndicator
    {
        [XmlEnum("0")] Item0,
        [XmlEnum("1")] Item1,
        [XmlEnum("2")] Item2
    }

    public enum AccountingMethodCode
    {
        [XmlEnum("1")] Item1,
        [XmlEnum("2")] Item2
    }

    [Serializable]
    public class AddressCareOfLineText
    {
        [XmlText] public string Value;
    }

    [Serializable]
    public class AddressMunicipalityName
    {
        [XmlText] public string Value;
    }

    public enum AddressProvinceCode
    {
        AB,
        BC,
        MB,
        NB,
        NL,
        NS,
        NT,
        NU,
        ON,
        PE,
        QC,
        SK,
        YT
    }

    [Serializable]
    public class AddressStreetText
    {
        [XmlText] public string Value;
    }

    public enum AgriStabilityAgriInvestProgramBusinessTypeCode
    {
        [XmlEnum("1")] Item1,
        [XmlEnum("2")] Item2
    }

    [Serializable]
    public class AgriStabilityAgriInvestProgramFarmingDataType
    {
        public AccountingMethodCode AccountingMethodCode;
        public AgriStabilityAgriInvestProgramBusinessTypeCode AgriStabilityAgriInvestProgramBusinessTypeCode;
        public string AgriStabilityAgriInvestProgramParticipantIDNumber;
        public string BusinessOwnershipPercent;
        [XmlIgnore] public bool BusinessOwnershipPercentSpecified;
        public CombinedFarmOperationDataType CombinedFarmOperationData;
        [XmlElement] public CommodityTotalReturnLineType[] CommodityTotalReturnLine;
        public ContactDataType ContactData;
        public BusinessAddressType FarmAddress;
        public string FarmedYearCount;
        public FarmName FarmName;
        public int FeederAssociationMemberIndicator;
        public FinalBusinessYearIndicator FinalBusinessYearIndicator;
        [XmlIgnore] public bool FinalBusinessYearIndicatorSpecified;
        public string FiscalPeriodEndDate;
        public string FiscalPeriodStartDate;
        public int LandlordCropShareIndicator;
        public AddressProvinceCode MainFarmsteadProvinceCode;
        public string NAICSCode;
        [XmlElement] public PartnerCoOwnerDataType[] PartnerCoOwnerData;
        public string PartnershipNumber;
        public ProductionCycleCompletionIndicator ProductionCycleCompletionIndicator;
        public ProductionCycleDisasterIndicator ProductionCycleDisasterIndicator;
        [XmlIgnore] public bool ProductionCycleDisasterIndicatorSpecified;
        public PublicOfficeAAFCEmployeeIndicator PublicOfficeAAFCEmployeeIndicator;
        [XmlElement] public GenericReturnLineType[] ReturnLine;
        public int TenantCropShareIndicator;
    }

    public enum AlternateAddressAuthorizationCode
    {
        [XmlEnum("00")] Item00,
        [XmlEnum("01")] Item01,
        [XmlEnum("02")] Item02,
        [XmlEnum("03")] Item03,
        [XmlEnum("04")] Item04
    }

    [Serializable]
    public class BankruptcyDataType
    {
        public int BankruptcyIndicator;
        public string PostBankruptcyAdjustedNetIncomeAmount;
        public string PostBankruptcyNetIncomeAmount;
    }

    [Serializable]
    public class BoatName
    {
        [XmlText] public string Value;
    }

    [Serializable]
    public class BusinessActivityDataType
    {
        public BusinessAddressType BusinessAddress;
        public BusinessName BusinessName;
        public string BusinessNumber;
        public string BusinessOwnershipPercent;
        [XmlIgnore] public bool BusinessOwnershipPercentSpecified;
        public FinalBusinessYearIndicator FinalBusinessYearIndicator;
        [XmlIgnore] public bool FinalBusinessYearIndicatorSpecified;
        public string FiscalPeriodEndDate;
        public string FiscalPeriodStartDate;
        public string IncomeEarnedWebPageCount;
        public string InternetGrossIncomePercentage;
        [XmlIgnore] public bool InternetGrossIncomePercentageSpecified;
        public string NAICSCode;
        [XmlElement] public PartnerCoOwnerDataType[] PartnerCoOwnerData;
        public string PartnershipNumber;
        [XmlElement] public GenericReturnLineType[] ReturnLine;
        public string TaxShelterNumber;
        [XmlElement] public WebPageAddressText[] WebPageAddressText;
    }

    [Serializable]
    public class BusinessAddressStreetText
    {
        [XmlText] public string Value;
    }

    [Serializable]
    public class BusinessAddressType
    {
        public string AddressPostalCode;
        public BusinessAddressStreetText BusinessAddressStreetText;
    }

    [Serializable]
    public class BusinessName
    {
        [XmlText] public string Value;
    }

    public enum CanadianCitizenshipIndicator
    {
        [XmlEnum("1")] Item1,
        [XmlEnum("2")] Item2
    }

    [Serializable]
    public class CanadianMailingAddressType
    {
        public AddressMunicipalityName AddressMunicipalityName;
        public string AddressPostalCode;
        public AddressProvinceCode AddressProvinceCode;
        public AddressStreetText AddressStreetText;
    }

    [Serializable]
    public class CombinedFarmOperationDataType
    {
        public CombinedFarmOperationIndicator CombinedFarmOperationIndicator;
    }

    public enum CombinedFarmOperationIndicator
    {
        [XmlEnum("2")] Item2
    }

    public enum CommodityTotalFieldCode
    {
        [XmlEnum("9950")] Item9950,
        [XmlEnum("9960")] Item9960
    }

    [Serializable]
    public class CommodityTotalReturnLineType
    {
        [XmlElement] public CommodityType[] Commodity;
        public CommodityTotalFieldCode CommodityTotalFieldCode;
        public string FieldAmount;
    }

    [Serializable]
    public class CommodityType
    {
        public string CommodityAmount;
        public string CommodityCode;
    }

    [Serializable]
    public class CompleteIndividualNameType
    {
        public FamilyName1 FamilyName;
        public GivenName1 GivenName;
    }

    [Serializable]
    public class ContactAddressType
    {
        public AddressMunicipalityName AddressMunicipalityName;
        public string AddressPostalCode;
        public AddressProvinceCode AddressProvinceCode;
        public BusinessAddressStreetText BusinessAddressStreetText;
    }

    [Serializable]
    public class ContactBusinessName
    {
        [XmlText] public string Value;
    }

    [Serializable]
    public class ContactDataType
    {
        public ContactAddressType ContactAddress;
        public ContactBusinessName ContactBusinessName;
        public NorthAmericanTelephoneNumberType ContactFaxNumber;
        public IndividualNameType ContactName;
        public ContactPersonIndicator ContactPersonIndicator;
        [XmlIgnore] public bool ContactPersonIndicatorSpecified;
        public NorthAmericanTelephoneNumberType ContactTelephoneNumber;
    }

    public enum ContactPersonIndicator
    {
        [XmlEnum("1")] Item1
    }

    public enum CorrespondenceLanguageCode
    {
        [XmlEnum("0")] Item0,
        [XmlEnum("00")] Item00,
        [XmlEnum("01")] Item01,
        [XmlEnum("1")] Item1
    }

    [Serializable]
    public class DeceasedDataType
    {
        public string DeathDate;
        [XmlIgnore] public bool DeathDateSpecified;
        public int DeceasedIndicator;
    }

    [Serializable]
    public class DocumentControlNumberType
    {
        public string TaxPreparerEfilerNumber;
        public string TaxPreparerReturnControlNumber;
    }

    [Serializable]
    public class EfileDataType
    {
        public string DiscounterRegistrationNumber;
        public DocumentControlNumberType DocumentControlNumber;
        public string PasswordID;
        public string TaxPreparerAuthorizationExpiryDate;
        [XmlIgnore] public bool TaxPreparerAuthorizationExpiryDateSpecified;
        public string TaxPreparerAuthorizationIndicator;
        [XmlIgnore] public bool TaxPreparerAuthorizationIndicatorSpecified;
        public TaxPreparerPostAssessmentReviewContactCode TaxPreparerPostAssessmentReviewContactCode;
        public TaxPreparerPreAssessmentReviewContactCode TaxPreparerPreAssessmentReviewContactCode;
    }

    [Serializable]
    public class EfileType
    {
        public EfileDataType EfileData;
        public T1ReturnType T1Return;
    }

    public enum ElectionsCanadaAuthorizationIndicator
    {
        [XmlEnum("01")] Item01,
        [XmlEnum("02")] Item02
    }

    [Serializable]
    public class EmploymentExpenseDataType
    {
        [XmlElement] public GenericReturnLineType[] ReturnLine;
    }

    [Serializable]
    public class FamilyName1
    {
        [XmlText] public string Value;
    }

    [Serializable]
    public class FarmingActivityDataType
    {
        public AccountingMethodCode AccountingMethodCode;
        public string BusinessNumber;
        public string BusinessOwnershipPercent;
        [XmlIgnore] public bool BusinessOwnershipPercentSpecified;
        public FarmName FarmName;
        public FinalBusinessYearIndicator FinalBusinessYearIndicator;
        [XmlIgnore] public bool FinalBusinessYearIndicatorSpecified;
        public string FiscalPeriodEndDate;
        public string FiscalPeriodStartDate;
        public string NAICSCode;
        public string PartnershipNumber;
        [XmlElement] public GenericReturnLineType[] ReturnLine;
        public string TaxShelterNumber;
    }

    [Serializable]
    public class FarmName
    {
        [XmlText] public string Value;
    }

    public enum FinalBusinessYearIndicator
    {
        [XmlEnum("1")] Item1,
        [XmlEnum("2")] Item2
    }

    public enum FirstNationIdentificationIndicator
    {
        [XmlEnum("0")] Item0,
        [XmlEnum("1")] Item1,
        [XmlEnum("2")] Item2
    }

    [Serializable]
    public class FishingActivityDataType
    {
        public AccountingMethodCode AccountingMethodCode;
        public BoatName BoatName;
        public string BusinessNumber;
        public string BusinessOwnershipPercent;
        [XmlIgnore] public bool BusinessOwnershipPercentSpecified;
        public FinalBusinessYearIndicator FinalBusinessYearIndicator;
        [XmlIgnore] public bool FinalBusinessYearIndicatorSpecified;
        public string FiscalPeriodEndDate;
        public string FiscalPeriodStartDate;
        public string IncomeEarnedWebPageCount;
        public string InternetGrossIncomePercentage;
        [XmlIgnore] public bool InternetGrossIncomePercentageSpecified;
        public string NAICSCode;
        [XmlElement] public PartnerCoOwnerDataType[] PartnerCoOwnerData;
        public string PartnershipNumber;
        [XmlElement] public GenericReturnLineType[] ReturnLine;
        public string TaxShelterNumber;
        [XmlElement] public WebPageAddressText[] WebPageAddressText;
    }

    [Serializable]
    public class GenericReturnLineType
    {
        public string FieldCode;
        public string FieldValue;
    }

    [Serializable]
    public class GivenName1
    {
        [XmlText] public string Value;
    }

    [Serializable]
    public class IndividualBasicDataType
    {
        public int SelfEmployedSpouseDeadlineIndicator;
        public string TaxpayerBirthDate;
        public TaxpayerMaritalStatusCode TaxpayerMaritalStatusCode;
        public string TaxpayerSocialInsuranceNumber;
        public string TaxYear;
    }

    [Serializable]
    public class IndividualContactDataType
    {
        public AlternateAddressAuthorizationCode AlternateAddressAuthorizationCode;
        public CorrespondenceLanguageCode CorrespondenceLanguageCode;
        public NameChangeIndicator NameChangeIndicator;
        [XmlIgnore] public bool NameChangeIndicatorSpecified;
        public string TaxpayerEmailAddress;
        public NorthAmericanTelephoneNumberType TaxpayerHomeTelephoneNumber;
        public MailingAddressType TaxpayerMailingAddress;
        public CompleteIndividualNameType TaxpayerName;
    }

    [Serializable]
    public class IndividualNameType
    {
        public FamilyName1 FamilyName;
        public GivenName1 GivenName;
    }

    [Serializable]
    public class IndividualResidenceDataType
    {
        public AboriginalLandResidenceIndicator AboriginalLandResidenceIndicator;
        [XmlIgnore] public bool AboriginalLandResidenceIndicatorSpecified;
        public FirstNationIdentificationIndicator FirstNationIdentificationIndicator;
        [XmlIgnore] public bool FirstNationIdentificationIndicatorSpecified;
        public string ImmigrantEntryDate;
        [XmlIgnore] public bool ImmigrantEntryDateSpecified;
        public NWTFirstNationResidencyCode NWTFirstNationResidencyCode;
        [XmlIgnore] public bool NWTFirstNationResidencyCodeSpecified;
        public string ProvinceOfResidenceEffectiveDate;
        [XmlIgnore] public bool ProvinceOfResidenceEffectiveDateSpecified;
        public AddressProvinceCode TaxpayerCurrentResidenceProvinceCode;
        [XmlIgnore] public bool TaxpayerCurrentResidenceProvinceCodeSpecified;
        public AddressProvinceCode TaxpayerYearEndResidenceProvinceCode;
        public YukonFirstNationsSettlementNumber YukonFirstNationsSettlementNumber;
        [XmlIgnore] public bool YukonFirstNationsSettlementNumberSpecified;
    }

    [Serializable]
    public class IndividualSpouseDataType
    {
        public SpouseGivenName SpouseGivenName;
        public string SpouseNetIncomeAmount;
        public string SpouseSocialInsuranceNumber;
        public string SpouseUniversalChildCareBenefitAmount;
        public string SpouseUniversalChildCareRepaymentAmount;
    }

    public enum ItemChoiceType
    {
        AgriStabilityAgriInvestProgramFarmingData,
        BusinessActivityData,
        EmploymentExpenseData,
        FarmingActivityData,
        FishingActivityData,
        MealLodgingExpenseData,
        ProfessionalActivityData,
        RealEstateRentalData
    }

    [Serializable]
    public class MailingAddressType
    {
        public AddressCareOfLineText AddressCareOfLineText;
        public CanadianMailingAddressType CanadianMailingAddress;
        public string HomeAddressSameAsMailingAddressIndicator;
    }

    [Serializable]
    public class MealLodgingExpenseDataType
    {
        [XmlElement] public GenericReturnLineType[] ReturnLine;
    }

    public enum NameChangeIndicator
    {
        [XmlEnum("1")] Item1,
        [XmlEnum("2")] Item2
    }

    [Serializable]
    public class NetfileType
    {
        public T1NetfileType T1Netfile;
    }

    [Serializable]
    public class NorthAmericanTelephoneNumberType
    {
        public string TelephoneAreaCode;
        public string TelephoneLocalNumber;
    }

    public enum NWTFirstNationResidencyCode
    {
        [XmlEnum("1")] Item1,
        [XmlEnum("2")] Item2,
        [XmlEnum("3")] Item3,
        [XmlEnum("4")] Item4,
        [XmlEnum("5")] Item5
    }

    [Serializable]
    public class PartnerCoOwnerDataType
    {
        public decimal PartnerBusinessOwnershipPercent;
        public IndividualNameType PartnerName;
        public string PartnerPIN;
    }

    public enum ProductionCycleCompletionIndicator
    {
        [XmlEnum("0")] Item0,
        [XmlEnum("1")] Item1
    }

    public enum ProductionCycleDisasterIndicator
    {
        [XmlEnum("1")] Item1
    }

    [Serializable]
    public class ProfessionalActivityDataType
    {
        public BusinessAddressType BusinessAddress;
        public BusinessName BusinessName;
        public string BusinessNumber;
        public string BusinessOwnershipPercent;
        [XmlIgnore] public bool BusinessOwnershipPercentSpecified;
        public FinalBusinessYearIndicator FinalBusinessYearIndicator;
        [XmlIgnore] public bool FinalBusinessYearIndicatorSpecified;
        public string FiscalPeriodEndDate;
        public string FiscalPeriodStartDate;
        public string IncomeEarnedWebPageCount;
        public string InternetGrossIncomePercentage;
        [XmlIgnore] public bool InternetGrossIncomePercentageSpecified;
        public string NAICSCode;
        [XmlElement] public PartnerCoOwnerDataType[] PartnerCoOwnerData;
        public string PartnershipNumber;
        [XmlElement] public GenericReturnLineType[] ReturnLine;
        public string TaxShelterNumber;
        [XmlElement] public WebPageAddressText[] WebPageAddressText;
    }

    public enum PublicOfficeAAFCEmployeeIndicator
    {
        [XmlEnum("0")] Item0,
        [XmlEnum("1")] Item1
    }

    [Serializable]
    public class RealEstateRentalDataType
    {
        public BusinessAddressType BusinessAddress;
        public string BusinessNumber;
        public string BusinessOwnershipPercent;
        [XmlIgnore] public bool BusinessOwnershipPercentSpecified;
        public FinalBusinessYearIndicator FinalBusinessYearIndicator;
        [XmlIgnore] public bool FinalBusinessYearIndicatorSpecified;
        public string FiscalPeriodEndDate;
        public string FiscalPeriodStartDate;
        public string NAICSCode;
        [XmlElement] public PartnerCoOwnerDataType[] PartnerCoOwnerData;
        public string PartnershipNumber;
        [XmlElement] public GenericReturnLineType[] ReturnLine;
        public string TaxShelterNumber;
    }

    [Serializable]
    public class RelatedProgramDataType
    {
        public CanadianCitizenshipIndicator CanadianCitizenshipIndicator;
        public ElectionsCanadaAuthorizationIndicator ElectionsCanadaAuthorizationIndicator;
        [XmlIgnore] public bool ElectionsCanadaAuthorizationIndicatorSpecified;
    }

    [Serializable]
    public class SelectedFinancialDataType
    {
        [XmlElement("AgriStabilityAgriInvestProgramFarmingData", typeof(AgriStabilityAgriInvestProgramFarmingDataType))]
        [XmlElement("BusinessActivityData", typeof(BusinessActivityDataType))]
        [XmlElement("EmploymentExpenseData", typeof(EmploymentExpenseDataType))]
        [XmlElement("FarmingActivityData", typeof(FarmingActivityDataType))]
        [XmlElement("FishingActivityData", typeof(FishingActivityDataType))]
        [XmlElement("MealLodgingExpenseData", typeof(MealLodgingExpenseDataType))]
        [XmlElement("ProfessionalActivityData", typeof(ProfessionalActivityDataType))]
        [XmlElement("RealEstateRentalData", typeof(RealEstateRentalDataType))]
        [XmlChoiceIdentifier("ItemElementName")]
        public object Item;
        [XmlIgnore] public ItemChoiceType ItemElementName;
    }

    [Serializable]
    public class SpouseGivenName
    {
        [XmlText] public string Value;
    }

    [Serializable]
    public class T1NetfileType
    {
        public T1ReturnType T1Return;
    }

    [Serializable]
    public class T1ReturnType
    {
        public BankruptcyDataType BankruptcyData;
        public DeceasedDataType DeceasedData;
        public RelatedProgramDataType RelatedProgramData;
        [XmlElement] public GenericReturnLineType[] ReturnLine;
        [XmlElement] public SelectedFinancialDataType[] SelectedFinancialData;
        public string SelectedFinancialDataRecordCount;
        public string SoftwareID;
        public string SoftwareRevisionDate;
        public TaxpayerDataType TaxpayerData;
    }

    [Serializable]
    public class TaxpayerDataType
    {
        public IndividualBasicDataType TaxpayerBasicData;
        public IndividualContactDataType TaxpayerContactData;
        public IndividualResidenceDataType TaxpayerResidenceData;
        public IndividualSpouseDataType TaxpayerSpouseData;
    }

    public enum TaxpayerMaritalStatusCode
    {
        [XmlEnum("1")] Item1,
        [XmlEnum("2")] Item2,
        [XmlEnum("3")] Item3,
        [XmlEnum("4")] Item4,
        [XmlEnum("5")] Item5,
        [XmlEnum("6")] Item6
    }

    public enum TaxPreparerPostAssessmentReviewContactCode
    {
        [XmlEnum("1")] Item1,
        [XmlEnum("2")] Item2,
        [XmlEnum("3")] Item3
    }

    public enum TaxPreparerPreAssessmentReviewContactCode
    {
        [XmlEnum("1")] Item1,
        [XmlEnum("2")] Item2,
        [XmlEnum("3")] Item3
    }

    [Serializable]
    public class WebPageAddressText
    {
        [XmlText] public string Value;
    }

    public enum YukonFirstNationsSettlementNumber
    {
        [XmlEnum("11001")] Item11001,
        [XmlEnum("11002")] Item11002,
        [XmlEnum("11003")] Item11003,
        [XmlEnum("11004")] Item11004,
        [XmlEnum("11006")] Item11006,
        [XmlEnum("11007")] Item11007,
        [XmlEnum("11009")] Item11009,
        [XmlEnum("11010")] Item11010,
        [XmlEnum("11011")] Item11011,
        [XmlEnum("11012")] Item11012,
        [XmlEnum("11013")] Item11013
    }
}
