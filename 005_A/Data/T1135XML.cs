// Classes of the T1135 foreign income verification file (TaxFormProcessor.GenT1135XMLNetFile), written with the XmlSerializer.
// Only the types and members that the engine sets or reads are here.
using System;
using System.Xml.Serialization;

namespace ZenleRex.TaxEngine2014.T1135XML
{
    [Serializable]
    public class AddressMunicipalityName
    {
        [XmlText] public string Value;
    }

    [Serializable]
    public class AddressStreetText
    {
        [XmlText] public string Value;
    }

    [Serializable]
    public class CanadianHeldForeignPropertyRecordType
    {
        public string CanadianHeldForeignPropertyCountryCode;
        public string CanadianHeldForeignPropertyDispositionGainLossAmount;
        public string CanadianHeldForeignPropertyIncomeLossAmount;
        public string CanadianHeldForeignPropertyMaximumYearlyFairMarketValueAmount;
        public NameDescription CanadianHeldForeignPropertySecurityDealerTrustCompanyName;
        public string CanadianHeldForeignPropertyYearEndFairMarketValueAmount;
    }

    [Serializable]
    public class CanadianHeldForeignPropertyType
    {
        [XmlElement] public CanadianHeldForeignPropertyRecordType[] CanadianHeldForeignPropertyRecord;
        public string CanadianHeldForeignPropertyTotalDispositionGainLossAmount;
        public string CanadianHeldForeignPropertyTotalIncomeLossAmount;
        public string CanadianHeldForeignPropertyTotalYearEndFairMarketValueAmount;
    }

    [Serializable]
    public class CertificationDetailType
    {
        public string CertificationDate;
        [XmlIgnore] public bool CertificationDateSpecified;
        public CertifierNameType CertifierName;
        public string CertifierPhoneNumber;
        public PreparerAddressType PreparerAddress;
        public NameDescription PreparerName;
        public string PreparerPhoneNumber;
    }

    [Serializable]
    public class CertifierNameType
    {
        public CompleteIndividualNameType TaxpayerName;
    }

    [Serializable]
    public class CompleteIndividualNameType
    {
        public FamilyName1 FamilyName;
        public GivenName1 GivenName;
    }

    [Serializable]
    public class FamilyName1
    {
        [XmlText] public string Value;
    }

    [Serializable]
    public class ForeignFundsRecordType
    {
        public NameDescription ForeignFundsBankEntityName;
        public string ForeignFundsCountryCode;
        public string ForeignFundsHeldYearEndAmount;
        public string ForeignFundsIncomeLossAmount;
        public string ForeignFundsMaximumYearlyHeldAmount;
    }

    [Serializable]
    public class ForeignFundsType
    {
        [XmlElement] public ForeignFundsRecordType[] ForeignFundsRecord;
        public string ForeignFundsTotalHeldYearEndAmount;
        public string ForeignFundsTotalIncomeLossAmount;
    }

    [Serializable]
    public class ForeignIncomeVerificationStatementType
    {
        public string AmendedReturnIndicator;
        [XmlIgnore] public bool AmendedReturnIndicatorSpecified;
        public CanadianHeldForeignPropertyType CanadianHeldForeignProperty;
        public CertificationDetailType CertificationDetail;
        public ForeignFundsType ForeignFunds;
        public ForeignRealPropertyType ForeignRealProperty;
        public FunctionalCurrencyCode FunctionalCurrencyCode;
        [XmlIgnore] public bool FunctionalCurrencyCodeSpecified;
        public NonResidentCorporationShareType NonResidentCorporationShare;
        public NonResidentIndebtednessType NonResidentIndebtedness;
        public NonResidentTrustInterestType NonResidentTrustInterest;
        public OtherForeignPropertyType OtherForeignProperty;
        public string SoftwareID;
        public string SoftwareRevisionDate;
        public TaxationYearDataType TaxationYearData;
        public TaxpayerAddressType TaxpayerAddress;
        public TaxpayerIdentificationType TaxpayerIdentification;
    }

    [Serializable]
    public class ForeignRealPropertyRecordType
    {
        public string ForeignRealPropertyCountryCode;
        public NameDescription ForeignRealPropertyDescription;
        public string ForeignRealPropertyDispositionGainLossAmount;
        public string ForeignRealPropertyIncomeLossAmount;
        public string ForeignRealPropertyMaximumYearlyCostAmount;
        public string ForeignRealPropertyYearEndCostAmount;
    }

    [Serializable]
    public class ForeignRealPropertyType
    {
        [XmlElement] public ForeignRealPropertyRecordType[] ForeignRealPropertyRecord;
        public string ForeignRealPropertyTotalDispositionGainLossAmount;
        public string ForeignRealPropertyTotalIncomeLossAmount;
        public string ForeignRealPropertyTotalYearEndCostAmount;
    }

    public enum FunctionalCurrencyCode
    {
        aud,
        AUD,
        eur,
        EUR,
        gbp,
        GBP,
        usd,
        USD
    }

    [Serializable]
    public class GivenName1
    {
        [XmlText] public string Value;
    }

    public enum IndividualSelfEmploymentCode
    {
        [XmlEnum("1")] Item1,
        [XmlEnum("2")] Item2
    }

    [Serializable]
    public class IndividualTaxpayerType
    {
        public IndividualSelfEmploymentCode IndividualSelfEmploymentCode;
        [XmlIgnore] public bool IndividualSelfEmploymentCodeSpecified;
        public string SocialInsuranceNumber;
        public CompleteIndividualNameType TaxpayerName;
    }

    [Serializable]
    public class NameDescription
    {
        [XmlText] public string Value;
    }

    [Serializable]
    public class NonResidentCorporationShareRecordType
    {
        public string NonResidentCorporationCountryCode;
        public NameDescription NonResidentCorporationName;
        public string NonResidentCorporationShareDispositionGainLossAmount;
        public string NonResidentCorporationShareIncomeLossAmount;
        public string NonResidentCorporationShareMaximumYearlyCostAmount;
        public string NonResidentCorporationShareYearEndCostAmount;
    }

    [Serializable]
    public class NonResidentCorporationShareType
    {
        [XmlElement] public NonResidentCorporationShareRecordType[] NonResidentCorporationShareRecord;
        public string NonResidentCorporationShareTotalDispositionGainLossAmount;
        public string NonResidentCorporationShareTotalIncomeLossAmount;
        public string NonResidentCorporationShareTotalYearEndCostAmount;
    }

    [Serializable]
    public class NonResidentIndebtednessRecordType
    {
        public string NonResidentIndebtednessCountryCode;
        public NameDescription NonResidentIndebtednessDescription;
        public string NonResidentIndebtednessDispositionGainLossAmount;
        public string NonResidentIndebtednessIncomeLossAmount;
        public string NonResidentIndebtednessMaximumYearlyCostAmount;
        public string NonResidentIndebtednessYearEndCostAmount;
    }

    [Serializable]
    public class NonResidentIndebtednessType
    {
        [XmlElement] public NonResidentIndebtednessRecordType[] NonResidentIndebtednessRecord;
        public string NonResidentIndebtednessTotalDispositionGainLossAmount;
        public string NonResidentIndebtednessTotalIncomeLossAmount;
        public string NonResidentIndebtednessTotalYearEndCostAmount;
    }

    [Serializable]
    public class NonResidentTrustInterestRecordType
    {
        public string NonResidentTrustInterestCapitalReceivedAmount;
        public string NonResidentTrustInterestCountryCode;
        public string NonResidentTrustInterestDispositionGainLossAmount;
        public string NonResidentTrustInterestIncomeReceivedAmount;
        public string NonResidentTrustInterestMaximumYearlyCostAmount;
        public NameDescription NonResidentTrustInterestName;
        public string NonResidentTrustInterestYearEndCostAmount;
    }

    [Serializable]
    public class NonResidentTrustInterestType
    {
        [XmlElement] public NonResidentTrustInterestRecordType[] NonResidentTrustInterestRecord;
        public string NonResidentTrustInterestTotalCapitalReceivedAmount;
        public string NonResidentTrustInterestTotalDispositionGainLossAmount;
        public string NonResidentTrustInterestTotalIncomeReceivedAmount;
        public string NonResidentTrustInterestTotalYearEndCostAmount;
    }

    [Serializable]
    public class OtherForeignPropertyRecordType
    {
        public string OtherForeignPropertyCountryCode;
        public NameDescription OtherForeignPropertyDescription;
        public string OtherForeignPropertyDispositionGainLossAmount;
        public string OtherForeignPropertyIncomeLossAmount;
        public string OtherForeignPropertyMaximumYearlyCostAmount;
        public string OtherForeignPropertyYearEndCostAmount;
    }

    [Serializable]
    public class OtherForeignPropertyType
    {
        [XmlElement] public OtherForeignPropertyRecordType[] OtherForeignPropertyRecord;
        public string OtherForeignPropertyTotalDispositionGainLossAmount;
        public string OtherForeignPropertyTotalIncomeLossAmount;
        public string OtherForeignPropertyTotalYearEndCostAmount;
    }

    [Serializable]
    public class PreparerAddressType
    {
        public NameDescription GlobalAddress;
        public string GlobalPostalZipCode;
    }

    [Serializable]
    public class TaxationYearDataType
    {
        public string TaxationYearEndDate;
        [XmlIgnore] public bool TaxationYearEndDateSpecified;
        public string TaxationYearStartDate;
        [XmlIgnore] public bool TaxationYearStartDateSpecified;
    }

    [Serializable]
    public class TaxpayerAddressType
    {
        public AddressMunicipalityName AddressMunicipalityName;
        public AddressStreetText AddressStreetText;
        public string CountryCode;
        public string GlobalPostalZipCode;
        public string GlobalProvinceTerritoryStateCode;
    }

    [Serializable]
    public class TaxpayerIdentificationType
    {
        public IndividualTaxpayerType Item;
    }
}
