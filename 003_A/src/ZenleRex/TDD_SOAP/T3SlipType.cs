using System.Xml.Serialization;

namespace ZenleRex.TDD_SOAP {

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1038.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-0-0")]
public class T3SlipType {
    
    private string taxYearField;
    
    private SlipVersionDescriptionType slipVersionDescriptionField;
    
    private NameType trustNameField;
    
    private T3SlipTypeActualEligibleDividendAmount actualEligibleDividendAmountField;
    
    private T3SlipTypeTaxableEligibleDividendAmount taxableEligibleDividendAmountField;
    
    private T3SlipTypeEligibleDividendTaxCreditAmount eligibleDividendTaxCreditAmountField;
    
    private T3SlipTypePostBudgetCapitalGainAmount postBudgetCapitalGainAmountField;
    
    private T3SlipTypeDeductibleCapitalGainAmount deductibleCapitalGainAmountField;
    
    private T3SlipTypeActualNonEligibleDividendAmount actualNonEligibleDividendAmountField;
    
    private T3SlipTypeTaxableNonEligibleDividendAmount taxableNonEligibleDividendAmountField;
    
    private T3SlipTypeNonEligibleDividendTaxCreditAmount nonEligibleDividendTaxCreditAmountField;
    
    private T3SlipTypeOtherIncomeAmount otherIncomeAmountField;
    
    private T3SlipTypeLumpSumPensionBenefitAmount lumpSumPensionBenefitAmountField;
    
    private T3SlipTypeForeignBusinessIncomeAmount foreignBusinessIncomeAmountField;
    
    private T3SlipTypeForeignNonBusinessIncomeAmount foreignNonBusinessIncomeAmountField;
    
    private T3SlipTypeEligiblePensionIncomeAmount eligiblePensionIncomeAmountField;
    
    private T3SlipTypeForeignBusinessIncomeTaxPaidAmount foreignBusinessIncomeTaxPaidAmountField;
    
    private T3SlipTypeForeignNonBusinessIncomeTaxPaidAmount foreignNonBusinessIncomeTaxPaidAmountField;
    
    private T3SlipTypeEligibleDeathBenefitAmount eligibleDeathBenefitAmountField;
    
    private T3SlipTypeInsuranceSegregatedFundCapitalLossAmount insuranceSegregatedFundCapitalLossAmountField;
    
    private T3SlipTypeInvestmentTaxCreditAmount investmentTaxCreditAmountField;
    
    private T3SlipTypeInvestmentTaxCreditCostAmount investmentTaxCreditCostAmountField;
    
    private string investmentTaxCreditTypeCodeField;
    
    private T3SlipTypePartXII2TrustTaxCreditAmount partXII2TrustTaxCreditAmountField;
    
    private T3SlipTypeOtherTrustCreditAmount otherTrustCreditAmountField;
    
    private T3SlipTypeCostBaseAdjustmentAmount costBaseAdjustmentAmountField;
    
    private T3SlipTypeTransferrablePensionIncomeAmount transferrablePensionIncomeAmountField;
    
    private T3SlipTypeTransferrableRetirementAllowanceAmount transferrableRetirementAllowanceAmountField;
    
    private T3SlipTypeEligibleCharitableDonationAmount eligibleCharitableDonationAmountField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="gYear")]
    public string TaxYear {
        get {
            return this.taxYearField;
        }
        set {
            this.taxYearField = value;
        }
    }
    
    /// <remarks/>
    public SlipVersionDescriptionType SlipVersionDescription {
        get {
            return this.slipVersionDescriptionField;
        }
        set {
            this.slipVersionDescriptionField = value;
        }
    }
    
    /// <remarks/>
    public NameType TrustName {
        get {
            return this.trustNameField;
        }
        set {
            this.trustNameField = value;
        }
    }
    
    /// <remarks/>
    public T3SlipTypeActualEligibleDividendAmount ActualEligibleDividendAmount {
        get {
            return this.actualEligibleDividendAmountField;
        }
        set {
            this.actualEligibleDividendAmountField = value;
        }
    }
    
    /// <remarks/>
    public T3SlipTypeTaxableEligibleDividendAmount TaxableEligibleDividendAmount {
        get {
            return this.taxableEligibleDividendAmountField;
        }
        set {
            this.taxableEligibleDividendAmountField = value;
        }
    }
    
    /// <remarks/>
    public T3SlipTypeEligibleDividendTaxCreditAmount EligibleDividendTaxCreditAmount {
        get {
            return this.eligibleDividendTaxCreditAmountField;
        }
        set {
            this.eligibleDividendTaxCreditAmountField = value;
        }
    }
    
    /// <remarks/>
    public T3SlipTypePostBudgetCapitalGainAmount PostBudgetCapitalGainAmount {
        get {
            return this.postBudgetCapitalGainAmountField;
        }
        set {
            this.postBudgetCapitalGainAmountField = value;
        }
    }
    
    /// <remarks/>
    public T3SlipTypeDeductibleCapitalGainAmount DeductibleCapitalGainAmount {
        get {
            return this.deductibleCapitalGainAmountField;
        }
        set {
            this.deductibleCapitalGainAmountField = value;
        }
    }
    
    /// <remarks/>
    public T3SlipTypeActualNonEligibleDividendAmount ActualNonEligibleDividendAmount {
        get {
            return this.actualNonEligibleDividendAmountField;
        }
        set {
            this.actualNonEligibleDividendAmountField = value;
        }
    }
    
    /// <remarks/>
    public T3SlipTypeTaxableNonEligibleDividendAmount TaxableNonEligibleDividendAmount {
        get {
            return this.taxableNonEligibleDividendAmountField;
        }
        set {
            this.taxableNonEligibleDividendAmountField = value;
        }
    }
    
    /// <remarks/>
    public T3SlipTypeNonEligibleDividendTaxCreditAmount NonEligibleDividendTaxCreditAmount {
        get {
            return this.nonEligibleDividendTaxCreditAmountField;
        }
        set {
            this.nonEligibleDividendTaxCreditAmountField = value;
        }
    }
    
    /// <remarks/>
    public T3SlipTypeOtherIncomeAmount OtherIncomeAmount {
        get {
            return this.otherIncomeAmountField;
        }
        set {
            this.otherIncomeAmountField = value;
        }
    }
    
    /// <remarks/>
    public T3SlipTypeLumpSumPensionBenefitAmount LumpSumPensionBenefitAmount {
        get {
            return this.lumpSumPensionBenefitAmountField;
        }
        set {
            this.lumpSumPensionBenefitAmountField = value;
        }
    }
    
    /// <remarks/>
    public T3SlipTypeForeignBusinessIncomeAmount ForeignBusinessIncomeAmount {
        get {
            return this.foreignBusinessIncomeAmountField;
        }
        set {
            this.foreignBusinessIncomeAmountField = value;
        }
    }
    
    /// <remarks/>
    public T3SlipTypeForeignNonBusinessIncomeAmount ForeignNonBusinessIncomeAmount {
        get {
            return this.foreignNonBusinessIncomeAmountField;
        }
        set {
            this.foreignNonBusinessIncomeAmountField = value;
        }
    }
    
    /// <remarks/>
    public T3SlipTypeEligiblePensionIncomeAmount EligiblePensionIncomeAmount {
        get {
            return this.eligiblePensionIncomeAmountField;
        }
        set {
            this.eligiblePensionIncomeAmountField = value;
        }
    }
    
    /// <remarks/>
    public T3SlipTypeForeignBusinessIncomeTaxPaidAmount ForeignBusinessIncomeTaxPaidAmount {
        get {
            return this.foreignBusinessIncomeTaxPaidAmountField;
        }
        set {
            this.foreignBusinessIncomeTaxPaidAmountField = value;
        }
    }
    
    /// <remarks/>
    public T3SlipTypeForeignNonBusinessIncomeTaxPaidAmount ForeignNonBusinessIncomeTaxPaidAmount {
        get {
            return this.foreignNonBusinessIncomeTaxPaidAmountField;
        }
        set {
            this.foreignNonBusinessIncomeTaxPaidAmountField = value;
        }
    }
    
    /// <remarks/>
    public T3SlipTypeEligibleDeathBenefitAmount EligibleDeathBenefitAmount {
        get {
            return this.eligibleDeathBenefitAmountField;
        }
        set {
            this.eligibleDeathBenefitAmountField = value;
        }
    }
    
    /// <remarks/>
    public T3SlipTypeInsuranceSegregatedFundCapitalLossAmount InsuranceSegregatedFundCapitalLossAmount {
        get {
            return this.insuranceSegregatedFundCapitalLossAmountField;
        }
        set {
            this.insuranceSegregatedFundCapitalLossAmountField = value;
        }
    }
    
    /// <remarks/>
    public T3SlipTypeInvestmentTaxCreditAmount InvestmentTaxCreditAmount {
        get {
            return this.investmentTaxCreditAmountField;
        }
        set {
            this.investmentTaxCreditAmountField = value;
        }
    }
    
    /// <remarks/>
    public T3SlipTypeInvestmentTaxCreditCostAmount InvestmentTaxCreditCostAmount {
        get {
            return this.investmentTaxCreditCostAmountField;
        }
        set {
            this.investmentTaxCreditCostAmountField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
    public string InvestmentTaxCreditTypeCode {
        get {
            return this.investmentTaxCreditTypeCodeField;
        }
        set {
            this.investmentTaxCreditTypeCodeField = value;
        }
    }
    
    /// <remarks/>
    public T3SlipTypePartXII2TrustTaxCreditAmount PartXII2TrustTaxCreditAmount {
        get {
            return this.partXII2TrustTaxCreditAmountField;
        }
        set {
            this.partXII2TrustTaxCreditAmountField = value;
        }
    }
    
    /// <remarks/>
    public T3SlipTypeOtherTrustCreditAmount OtherTrustCreditAmount {
        get {
            return this.otherTrustCreditAmountField;
        }
        set {
            this.otherTrustCreditAmountField = value;
        }
    }
    
    /// <remarks/>
    public T3SlipTypeCostBaseAdjustmentAmount CostBaseAdjustmentAmount {
        get {
            return this.costBaseAdjustmentAmountField;
        }
        set {
            this.costBaseAdjustmentAmountField = value;
        }
    }
    
    /// <remarks/>
    public T3SlipTypeTransferrablePensionIncomeAmount TransferrablePensionIncomeAmount {
        get {
            return this.transferrablePensionIncomeAmountField;
        }
        set {
            this.transferrablePensionIncomeAmountField = value;
        }
    }
    
    /// <remarks/>
    public T3SlipTypeTransferrableRetirementAllowanceAmount TransferrableRetirementAllowanceAmount {
        get {
            return this.transferrableRetirementAllowanceAmountField;
        }
        set {
            this.transferrableRetirementAllowanceAmountField = value;
        }
    }
    
    /// <remarks/>
    public T3SlipTypeEligibleCharitableDonationAmount EligibleCharitableDonationAmount {
        get {
            return this.eligibleCharitableDonationAmountField;
        }
        set {
            this.eligibleCharitableDonationAmountField = value;
        }
    }
}
}
