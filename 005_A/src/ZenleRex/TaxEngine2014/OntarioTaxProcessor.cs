/*
 * Computes the Ontario part of a return. The constructor loads yearly limits into inherited
 * holders: politicalContib, PWS, s2Value and s11Value. ProcessP428 runs the worksheet, fills the
 * bracket tax, credit, surtax and reduction lines, and stores the result in userTaxResult.Line428.
 * ProcessP479 fills the refundable credits, stores them in Line479 and then runs ProcessBenefits
 * for the benefit estimates. Both Process methods call ProcessWorkSheet first, which sets the
 * P428.Line73 that ProcessP428 later adds. creditsSubtotal is written by ProcessP428 and read by
 * S11Line8. NetfileErrors and NetfileWarnings only read values and collect messages.
 */
using System;
using System.Collections.Specialized;
using System.Data;

namespace ZenleRex.TaxEngine2014 {
  /// <summary>
  /// Handles Ontario Resident Returns
  /// </summary>
  public class OntarioTaxProcessor : ProvincialTaxProcessor {

    /// <summary>
    /// Running credit total taken in ProcessP428 right after Line20 is added, before Line319 and
    /// the later lines. S11Line8 returns it, so it keeps its last value (or zero) until ProcessP428
    /// runs again.
    /// </summary>
    private double creditsSubtotal;

    /// <summary>
    /// Fills the inherited limit holders that PoliticalContributionCredit and ProcessP428 read
    /// later, so an instance must be constructed before either method gives Ontario results.
    /// </summary>
    public OntarioTaxProcessor(TaxEngineManager currentEngineMgr, int rowNumber):
      base(currentEngineMgr, rowNumber) {
      // The political table is a three-band schedule. col12, col22 and col32 are band starts,
      // col14, col24 and col34 are rates, and col16, col26 and col36 are the credit at each band
      // start. The bands join without a step: col26 = 399 * 0.75 = 299.25 and col36 = 299.25 +
      // (1330 - 399) * 0.5 = 764.75.
      politicalContib.limitcontrib = 3026;
      // limitclaim is the flat credit above limitcontrib. At 3026 the third band gives (3026 -
      // 1330) * 0.3333 + 764.75 ≈ 1330.03, so the cap meets the band almost exactly.
      politicalContib.limitclaim = 1330;
      politicalContib.col12 = 0;
      politicalContib.col14 = 0.75;
      politicalContib.col16 = 0;
      politicalContib.col22 = 399;
      politicalContib.col24 = 0.5;
      politicalContib.col26 = 299.25;
      politicalContib.col32 = 1330;
      politicalContib.col34 = 0.3333;
      politicalContib.col36 = 764.75;
      PWS.Line5808_5 = 0.15;
      // line5816Limit, prorated by ProrateFactor, caps P428.Line12 in ProcessP428. The other two
      // limits are held for the base class and are not read in this class.
      this.line5816Limit = (8211);
      this.line5820Limit = (4558);
      this.line5840Limit = (4557);
      PWS.Line5844_1 = (4557);
      PWS.Line5844_3 = (2669);
      // For a filer under 18, ProcessP428 adds Line5844_M1 to a positive Line5844_5 and caps the
      // sum at Line5844_M2. For example, 5000 + 7812 = 12812 is lowered to 12369.
      PWS.Line5844_M1 = (7812);
      PWS.Line5844_M2 = (12369);
      PWS.Line5872_2M = (2188);
      PWS.Line5872_3M = (11797);
      // Of these holders, only s2Value.line2Limit is read in this class; it caps P428.Line17 at
      // 1337.
      s2Value.netIncomeLimit = 35146;
      s2Value.line1Limit = 4721;
      s2Value.line2Limit = 1337;
      s11Value.line3Base = 156;
      s11Value.line4Base = 520;
      s11Value.line17Max = 6686;
    }
    
    /// <summary>
    /// Static amounts shared by every instance. basicPersonalAmount becomes Line9 after proration,
    /// spouseAmountBase starts the spouse calculation, spouseAmountMax caps Line11, and
    /// medicalExpenseThreshold caps the 3% medical floor in Line26.
    /// </summary>
    private static double basicPersonalAmount = 9670, spouseAmountBase = 9032, spouseAmountMax = 8211, medicalExpenseThreshold = 2188;
    /// <summary>
    /// The surtax applies at 20% on Line53 above surtaxThreshold1 and at 36% above
    /// surtaxThreshold2. The reduction amounts are the basic amount plus a per-child and a
    /// per-dependant amount, all used in ProcessSurtaxAndReduction.
    /// </summary>
    private static double surtaxThreshold1 = 4331, surtaxThreshold2 = 5543, reductionBasicAmount = 223, reductionPerChild = 413, reductionPerDependant = 413;
    private static double line5808Amount = 4721, line5808Threshold = 35146, line5816Amount = 9032, line5820Amount = 11036, line5840Amount = 20150, line5848Amount = 7812;

    /// <summary>
    /// Resets the user-entered P428 and P479 fields to zero or empty, except Line11_s and Line12_s,
    /// which go back to yes, and L6326, which goes back to no.
    /// </summary>
    public override void ClearInputFields() {
      P428.L5833 = 0;
      P428.L5833Over = string.Empty;
      P428.L5820Over = string.Empty;
      P428.L5840Over = string.Empty;
      P428.L5848Over = string.Empty;
      P428.Check1 = string.Empty;
      P428.Line53_1 = 0;
      P428.Line54_1 = 0;
      P428.Line62_1 = 0;
      P428.Line63_1 = 0;
      P428.Line65 = 0;
      P428.Line78 = 0;
      P479.Line4_1 = 0;
      P479.Line5 = 0;
      P479.Line6 = 0;
      P479.Line13_1 = 0;
      P479.Line11_s = Prompt.S_YES;
      P479.Line12_s = Prompt.S_YES;
      P479.Line22 = 0;
      P479.Line23 = 0;
      P479.Line27_1 = 0;

      P479.L6324 = string.Empty;
      P479.L6325 = string.Empty;
      P479.L6328 = string.Empty;
      P479.L6329 = string.Empty;

      P479.L6326 = Prompt.S_NO;
      P479.L6327 = string.Empty;
      P479.Line40MB0 = 0;
      P479.Addr1 = string.Empty;
      P479.Addr2 = string.Empty;
      P479.Addr3 = string.Empty;

      // The Line5860 setter writes P428.Line23, so this clears that line.
      Line5860 = 0;

      // If the PS2 row for rowId is missing, the method returns after the forms are cleared and
      // leaves PS2 untouched.
      TaxDataRep.PS2Row m_PS2 = engMgr.DataCache.PS2.Rows[rowId] as TaxDataRep.PS2Row;
      if (m_PS2 == null)
        return;

      m_PS2.Line7 = m_PS2.Line6 = m_PS2.Line4 = m_PS2.Line3 = m_PS2.Line2 = m_PS2.Line1 = 0;
      m_PS2.Line9 = m_PS2.Line8 = m_PS2.Line5 = 0;
    }
    
    /// <summary>
    /// These PWSLine overrides hand the static Ontario amounts to the base class worksheet; each
    /// returns a fixed value.
    /// </summary>
    protected override double PWSLine5808_1 {
      get {
        return line5808Amount;
      }
    }

    protected override double PWSLine5808_3 {
      get {
        return line5808Threshold;
      }
    }

    protected override double PWSLine5816_1 {
      get {
        return line5816Amount;
      }
    }

    protected override double PWSLine5820_1 {
      get {
        return line5820Amount;
      }
    }

    protected override double PWSLine5840_1 {
      get {
        return line5840Amount;
      }
    }

    protected override double PWSLine5848_1 {
      get {
        return line5848Amount;
      }
    }

    /// <summary>
    /// Maps onto P428.Line23. ProcessP428 overwrites Line23 with L5860_1 on every run, so a value
    /// set here lasts only until then.
    /// </summary>
    public override double Line5860 { get {
        return P428.Line23;
      } set {
        P428.Line23 = value;
      } }

    /// <summary>
    /// Validation runs only while not loading. Line465 is reset to 0 with an error in two cases: it
    /// is nonzero while Line484 is zero and Line485 is positive, or it exceeds Line484. Line466 is
    /// then taken from Line484 and the possibly reset Line465. For example, Line484 = 500 and
    /// Line465 = 600 gives a range error from "0" to "500" and Line465 = 0.
    /// </summary>
    protected override void handleLine466() {
      if (!engMgr.Loading) {
        if (Nzero(userTaxResult.Line465) && Zero(userTaxResult.Line484) && userTaxResult.Line485 > 0) {
          userTaxResult.Line465 = 0;
          engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.NoL465Allowed);
        } else if (userTaxResult.Line465 > userTaxResult.Line484) {
          userTaxResult.Line465 = 0;
          // The upper bound in the message is Line484 cast to int, so 500.75 is shown as "500".
          engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.Min_To_Max, "0", Convert.ToString((int)userTaxResult.Line484));
        }
      }

      userTaxResult.Line466 = Sub(userTaxResult.Line484, userTaxResult.Line465);
    }

    public override string ProvSymbol {
      get {
        return "03"; //Ontario 
      }
    }

    protected override string ProvNetfile {
      get {
        return Prompt.S_PROVON; 
      }
    }

    protected override double AdoptionExpenseMax {
      get {
        return TaxGlobalContants.AdoptionExpONMax;
      }
    }

    /// <summary>
    /// Adds an Ontario rate to the base marginal rate. The rate is chosen by the bracket containing
    /// netinc, using the same limits ProcessP428 writes to Line3_3 through Line6_3. It is scaled by
    /// 1.56 when the second surtax (Line55) is positive, else by 1.2 when only the first (Line54)
    /// is. Example: netinc 50000 gives 9.15, or 9.15 * 1.56 = 14.274 with Line55 &gt; 0. The surtax
    /// lines are those from the last ProcessP428 run.
    /// </summary>
    protected override double MarginalRate(double netinc) {
      double N1 = 40120, N2 = 80242, N3 = 150000, N4 = 220000;
      double tmp = base.MarginalRate(netinc);
      double Y = 0;
      if (netinc <= N1) {
        Y = 5.05;
      } else if (netinc <= N2 && netinc > N1) {
        Y = 9.15;
      } else if (netinc <= N3 && netinc > N2) {
        Y = 11.16;
      } else if (netinc <= N4 && netinc > N3) {
        Y = 12.16;
      } else {
        Y = 13.16;
      }

      if (P428.Line55 > 0) {
        Y *= 1.56;
      } else if (P428.Line54 > 0) {
        Y *= 1.2;
      }

      return Y + tmp;
    }

    /// <summary>
    /// Only linked returns are touched. With setit, the spouse's P428 Line18, prorated by
    /// ProrateFactor, goes into ONS2L2. Without it the field is zeroed. Unlinked returns keep
    /// whatever the field holds.
    /// </summary>
    protected override void InitS2Line2(bool setit) {
      if (engMgr.IsLinkedReturns) {
        if (setit) {
          float f = ProrateFactor;
          SetValue(TaxGlobalContants.TABLE_P2PROV, TaxGlobalContants.FIELD_ONS2L2, 
            DolMultiply(spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, TaxGlobalContants.FIELD_P428LINE18), f));
        } else {
          SetValue(TaxGlobalContants.TABLE_P2PROV, TaxGlobalContants.FIELD_ONS2L2, 0);
        }
      }
    }

    /// <summary>
    /// T1206 rates. Column 2 equals the rate ProcessP428 uses for the top bracket. The column 3
    /// setter writes P428.Line40, which ProcessP428 adds into Line41, and columns 6 and 7 read back
    /// Line60 and Line70.
    /// </summary>
    protected override double T1206LineCol2 {
      get { return 0.1316; }
    }

    protected override double T1206LineCol3 { set {
        P428.Line40 = value;
      } }

    protected override double T1206LineCol4 {
      get { return 0.01; }
    }

    protected override double T1206LineCol5 {
      get { return 0.045; }
    }

    protected override double T1206LineCol6 {
      get { return P428.Line60; }
    }

    protected override double T1206LineCol7 {
      get { return P428.Line70; }
    }


    protected override double PoliticalContribution { get {
        return P428.Polit;
      } }

    protected override double RC359_PROV_PER { get { return 49.53; } }

    protected override double SpS2Line1() {
      return spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, TaxGlobalContants.FIELD_P428LINE1);
    }

    protected override double SpS2Line3() {
      return spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, TaxGlobalContants.FIELD_P428LINE4);
    }

    /// <summary>
    /// When the spouse's taxable income is above this return's first bracket limit (Line3_3), the
    /// spouse's bracket tax Line39 is multiplied by 19.8019..., which is 1 / 0.0505. That turns the
    /// tax back into an equivalent income at the lowest rate; for example, 2026 becomes about
    /// 40119. Otherwise the income itself is returned.
    /// </summary>
    protected override double SpS2Line6() {
      double d = spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserTaxableIncome, TaxGlobalContants.FIELD_USERS13LINE260);
      if (d > P428.Line3_3) {
        return DolMultiply(spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, TaxGlobalContants.FIELD_P428LINE39), 19.801980198019802);
      } else {
        return d;
      }
    }

    /// <summary>
    /// Adds spouse values from the P428, federal tax and RC269 tables, one lookup each.
    /// </summary>
    protected override double SpS2Line7() {
      return spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, TaxGlobalContants.FIELD_P428LINE68) + 
        spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, TaxGlobalContants.FIELD_S1LINE303_1) +
        spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, TaxGlobalContants.FIELD_S1LINE303_2) +
        spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, TaxGlobalContants.FIELD_S1LINE303_3) +
        spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, TaxGlobalContants.FIELD_P428LINE74) +
        spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, TaxGlobalContants.FIELD_P428LINE69) +
        spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, TaxGlobalContants.FIELD_S1LINE303_4) +
        spouseEngMgr.GetValue(spouseEngMgr.DataCache.RC269, TaxGlobalContants.FIELD_RC269LINE448);
    }

    /// <summary>
    /// Holds the credit subtotal captured in ProcessP428, before Line319 and the later credits are
    /// added.
    /// </summary>
    protected override double S11Line8() {
      return creditsSubtotal;
    }

    protected override bool PromptForSPUCCB { get {
      return Nzero(P479.Line20);
      } }

    /// <summary>
    /// Overrides the base with no action, so a spousal credit claim does not change this return.
    /// </summary>
    public override void ClaimProvSpousalCredits(bool claim) {
      //do nothing
    }

    /// <summary>
    /// Starts from the base error list and adds one message for each rule that fails; no return
    /// value is changed. Every rule is checked on its own, so one return can get several messages.
    /// </summary>
    override protected StringCollection NetfileErrors {
      get {
        TaxDataRep.OnBenRow m_OnBen = engMgr.DataCache.OnBen.Rows[rowId] as TaxDataRep.OnBenRow;
        StringCollection p_Result = base.NetfileErrors;
        // Applies to linked returns only. It fires when this return has an L6110 or L6112 amount
        // without L6108 checked and the spouse has anything on L6103_1 or L6103_2. The int casts
        // truncate, so for example 0.5 counts as zero.
        if (engMgr.IsLinkedReturns && (((int)m_OnBen.L6110 != 0 || (int)m_OnBen.L6112 != 0) && !IsChecked(m_OnBen, TaxGlobalContants.FIELD_ONBENL6108))) {
          if ((int)engMgr.SpouseEngineMgr.GetValue(TaxGlobalContants.TABLE_ONBEN, TaxGlobalContants.FIELD_ONBENL6103_1) != 0 ||
            (int)engMgr.SpouseEngineMgr.GetValue(TaxGlobalContants.TABLE_ONBEN, TaxGlobalContants.FIELD_ONBENL6103_2) != 0) {
            p_Result.Add(TaxEngineNLS.ErrorMessage(MSGID.ON479PropError));
          }
        }

        if (!Nzero(userIncome.Line162) && !Nzero(userIncome.Line164) && !Nzero(userIncome.Line166) && 
          !Nzero(userIncome.Line168) && !Nzero(userIncome.Line170)) {
          if (Nzero(P479.Line36)) {
            p_Result.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_37));
          }
          if (Nzero(P479.Line35)) {
            p_Result.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_43));
          }
        }

        if (IsChecked(m_OnBen, TaxGlobalContants.FIELD_ONBENL6114)) {
          if (Zero(m_OnBen.L6112)) {
            p_Result.Add(TaxEngineNLS.ErrorMessage(MSGID.OSHPTGError));
          }
        }

        // With L6100 checked and L6128 not checked, at least one of L6110, L6112, L6121 or L6123
        // must be nonzero; the nested Zero tests fire only when all four are zero.
        if (IsChecked(m_OnBen, TaxGlobalContants.FIELD_ONBENL6100) && !IsChecked(m_OnBen, TaxGlobalContants.FIELD_ONBENL6128)) {
          if (Zero(m_OnBen.L6110)) {
            if (Zero(m_OnBen.L6112)) {
              if (Zero(m_OnBen.L6121)) {
                if (Zero(m_OnBen.L6123)) {
                  p_Result.Add(TaxEngineNLS.ErrorMessage(MSGID.ONBENError2));
                }
              }
            }
          }
        }

        // This check and the next one test opposite states of L6108 against the same property, so
        // L6108 must agree with BenefitDesignationConsistent, and at most one of the two messages
        // appears.
        if (IsChecked(m_OnBen, TaxGlobalContants.FIELD_ONBENL6108)) {
          if (!BenefitDesignationConsistent) {
            p_Result.Add(TaxEngineNLS.ErrorMessage(MSGID.ONBENError3));
          }
        }

        if (!IsChecked(m_OnBen, TaxGlobalContants.FIELD_ONBENL6108)) {
          if (BenefitDesignationConsistent) {
            p_Result.Add(TaxEngineNLS.ErrorMessage(MSGID.ONBENError4));
          }
        }

        if (IsChecked(m_OnBen, TaxGlobalContants.FIELD_ONBENL6102)) {
          if (!IsChecked(m_OnBen, TaxGlobalContants.FIELD_ONBENL6100) && !IsChecked(m_OnBen, TaxGlobalContants.FIELD_ONBENL6126)) { 
            p_Result.Add(TaxEngineNLS.ErrorMessage(MSGID.ONBENF6109));
          }
        }

        // Flags amounts or an L6128 tick when none of L6100, L6114 or L6126 is checked.
        if (!IsChecked(m_OnBen, TaxGlobalContants.FIELD_ONBENL6100) && !IsChecked(m_OnBen, TaxGlobalContants.FIELD_ONBENL6114) && 
          !IsChecked(m_OnBen, TaxGlobalContants.FIELD_ONBENL6126)) { 
          if (Nzero(m_OnBen.L6110) || Nzero(m_OnBen.L6112) || Nzero(m_OnBen.L6121) || IsChecked(m_OnBen, TaxGlobalContants.FIELD_ONBENL6128) ||
            Nzero(m_OnBen.L6123)) {
            p_Result.Add(TaxEngineNLS.ErrorMessage(MSGID.ONBENError));
          }
        }

        // Flags both spouses claiming. It fires when this return ticks L6100, L6114 or L6126
        // without L6108 and the spouse ticks any of the same three boxes.
        if (IsLinked) {
          if ((IsChecked(m_OnBen, TaxGlobalContants.FIELD_ONBENL6100) || IsChecked(m_OnBen, TaxGlobalContants.FIELD_ONBENL6114) || 
            IsChecked(m_OnBen, TaxGlobalContants.FIELD_ONBENL6126)) &&
            !IsChecked(m_OnBen, TaxGlobalContants.FIELD_ONBENL6108)) {
            if (spouseEngMgr.IsChecked(TaxGlobalContants.TABLE_ONBEN, TaxGlobalContants.FIELD_ONBENL6100) ||
              spouseEngMgr.IsChecked(TaxGlobalContants.TABLE_ONBEN, TaxGlobalContants.FIELD_ONBENL6114) ||
              spouseEngMgr.IsChecked(TaxGlobalContants.TABLE_ONBEN, TaxGlobalContants.FIELD_ONBENL6126)) {
              p_Result.Add(TaxEngineNLS.ErrorMessage(MSGID.ONBENLinkedError));
            }
          }
        }

        if (IsChecked(m_OnBen, TaxGlobalContants.FIELD_ONBENL6126)) {
          if (Zero(m_OnBen.L6110) && Zero(m_OnBen.L6112) && Zero(m_OnBen.L6121) && Zero(m_OnBen.L6123)) {
            p_Result.Add(TaxEngineNLS.ErrorMessage(MSGID.ONBENError5));
          }
        }

        // A yes on PROPW5 requires L_5537_2 to be filled in.
        if (GetString(P479, TaxGlobalContants.FIELD_ONS11PROPW5).Equals(Prompt.S_YES)) {
          if (GetString(P479, TaxGlobalContants.FIELD_ONS11L_5537_2).Length == 0) {
            p_Result.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_44));
          }
        }

        // A yes or NA on PROPW5, or a filled L_5537_2, requires at least one of Line35 or Line36
        // to be nonzero.
        if (GetString(P479, TaxGlobalContants.FIELD_ONS11PROPW5).Equals(Prompt.S_YES) || GetString(P479, TaxGlobalContants.FIELD_ONS11PROPW5).Equals(Prompt.S_NA) ||
          (GetString(P479, TaxGlobalContants.FIELD_ONS11L_5537_2).Length != 0)) {
          if (Zero(P479.Line35)) {
            if (Zero(P479.Line36)) { 
              p_Result.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_50));
            }
          }
        }

        // W5537_0 governs Line35 and, further down, W5537_2 governs Line36 in the same way. A
        // non-empty answer other than yes requires an amount, and an empty or yes answer forbids
        // one.
        if (GetString(P479, TaxGlobalContants.FIELD_ONS11LW5537_0).Length != 0) {
          if (!GetString(P479, TaxGlobalContants.FIELD_ONS11LW5537_0).Equals(Prompt.S_YES)) {
            if (Zero(P479.Line35)) {
              p_Result.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_46));
            }
          }
        }

        if (GetString(P479, TaxGlobalContants.FIELD_ONS11LW5537_0).Length == 0 || GetString(P479, TaxGlobalContants.FIELD_ONS11LW5537_0).Equals(Prompt.S_YES)) {
          if (Nzero(P479.Line35)) { 
            p_Result.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_47));
          }
        }

        if (GetString(P479, TaxGlobalContants.FIELD_ONS11LW5537_2).Length != 0) {
          if (!GetString(P479, TaxGlobalContants.FIELD_ONS11LW5537_2).Equals(Prompt.S_YES)) {
            if (Zero(P479.Line36)) { 
              p_Result.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_48));
            }
          }
        }

        if (GetString(P479, TaxGlobalContants.FIELD_ONS11LW5537_2).Length == 0 || GetString(P479, TaxGlobalContants.FIELD_ONS11LW5537_2).Equals(Prompt.S_YES)) {
          if (Nzero(P479.Line36)) { 
            p_Result.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_49));
          }
        }

        // True only when the spouse self-employed flag is present and equals Prompt.S_Y; it is
        // used in the Line78 check below.
        bool m_HomeBus = !userInfo.IsSpouseSelfEmployedNull() && userInfo.SpouseSelfEmployed.Equals(Prompt.S_Y);
        // Line78 may not exceed ONS11 Line16.
        if (P428.Line78 > GetValue(TaxGlobalContants.TABLE_ONS11, TaxGlobalContants.FIELD_ONS11LINE16)) {
          p_Result.Add(TaxEngineNLS.ErrorMessage(MSGID.L6098Error1));
        }

        // A nonzero Line78 with no Line141N amount is accepted only for a married filer whose
        // spouse is flagged self-employed.
        if (Nzero(P428.Line78)) {
          if (!Nzero(userIncome.Line141N)) {
            if (!IsMaried || !m_HomeBus) {
              p_Result.Add(TaxEngineNLS.ErrorMessage(MSGID.L6098Error2));
            }
          }
        }

        return p_Result;
      }
    }

    /// <summary>
    /// Builds a fresh collection rather than extending the base list, so only these two warnings
    /// can appear.
    /// </summary>
    override protected StringCollection NetfileWarnings {
      get {
        StringCollection p_Result = new StringCollection();
        
        if (Nzero(userFederalTax.Line365)) {
          if (Zero(P479.Line30_1)) { // ONTARIO Fitness_Art_credit for disabled
            p_Result.Add(TaxEngineNLS.ErrorMessage(MSGID.ONFitness));
          }
        }

        // Uses the same EntryDate test that controls the reduction in ProcessSurtaxAndReduction.
        // It warns when dependant Line366 is set, Line62_1 is zero and Line59 is positive.
        if ((userFederalTax.Line366 != 0) && ((P428.Line62_1 == 0) && (P428.Line59 > 0))) {
          if (userInfo.IsEntryDateNull() || userInfo.EntryDate.Length != 4) {
            p_Result.Add(TaxEngineNLS.ErrorMessage(MSGID.ONDependants));
          }
        }

        return p_Result;
      }
    }

    /// <summary>
    /// idx is 1-based, so row idx - 1 is read. The attendant, van and moving parts are capped at
    /// the Ontario maxima, and V is added uncapped. The sum is written to MED271 on the same row;
    /// for example, an attendant amount above MedicalExpONAtt counts only as MedicalExpONAtt.
    /// </summary>
    protected override void FixProvincialMed(int idx) {
      double N7, N6, Q, V;
      int i = idx - 1;

      N7 = GetValue(TaxGlobalContants.TABLE_OSMED, TaxGlobalContants.FIELD_OSMEDAA, i);
      N6 = GetValue(TaxGlobalContants.TABLE_OSMED, TaxGlobalContants.FIELD_OSMEDL3, i);
      Q = GetValue(TaxGlobalContants.TABLE_OSMED, TaxGlobalContants.FIELD_OSMEDO243, i);
      V = GetValue(TaxGlobalContants.TABLE_OSMED, TaxGlobalContants.FIELD_OSMEDO245, i);
      if (N7 > TaxGlobalContants.MedicalExpONAtt) {
        N7 = TaxGlobalContants.MedicalExpONAtt;
      }
      if (N6 > TaxGlobalContants.MedicalExpONVan) {
        N6 = TaxGlobalContants.MedicalExpONVan;
      }
      if (Q > TaxGlobalContants.MedicalExpONMov) {
        Q = TaxGlobalContants.MedicalExpONMov;
      }

      SetValue(TaxGlobalContants.TABLE_OSMED, TaxGlobalContants.FIELD_OSMEDMED271, i, N7 + N6 + Q + V);
    }

    /// <summary>
    /// Picks the band by contribution and applies that band's rate above its start. Examples: 200
    /// gives 200 * 0.75 = 150; 1000 gives (1000 - 399) * 0.5 + 299.25 = 599.75; 2000 gives (2000 -
    /// 1330) * 0.3333 + 764.75 ≈ 988.06; anything above 3026 gives 1330.
    /// </summary>
    private double PoliticalContributionCredit(double contribution) {
      if (contribution <= politicalContib.col22) {
        return (contribution - politicalContib.col12) * politicalContib.col14 + politicalContib.col16;
      } else if (contribution > politicalContib.col22 && contribution <= politicalContib.col32) {
        return (contribution - politicalContib.col22) * politicalContib.col24 + politicalContib.col26;
      } else if (contribution > politicalContib.col32 && contribution <= politicalContib.limitcontrib) {
        return (contribution - politicalContib.col32) * politicalContib.col34 + politicalContib.col36;
      } else {
        return politicalContib.limitclaim;
      }
    }

    /// <summary>
    /// Lines are computed in form order and the order matters. The worksheet runs first because
    /// Line10, Line12, Line13, Line18 to Line20, Line28 and Line73 come from it. Line39 must exist
    /// before Line41, and Line47 before Line48 and Line58. The surtax pass runs twice, filers under
    /// 18 are redone through T1206, and ProcessTaxResult runs last after Line428 is set.
    /// </summary>
    protected override void ProcessP428() {
      ProcessWorkSheet();
      TaxDataRep.P428Row m_P428 = engMgr.DataCache.P428.Rows[rowId] as TaxDataRep.P428Row;
      if (m_P428 == null)
        return;

      // Clears Line2_2 to Line6_8 except column 5, so only the bracket row chosen below holds
      // values. Rows 3 to 6 get columns 3 and 7 back just below, but row 2 keeps them at zero, so
      // in the first band Line2_4 equals Line2_2 and Line2_8 equals Line2_6.
      for (int i = 2; i <= 6; i++) {
        for (int j = 2; j < 9; j++) {
          if (j != 5) {
            m_P428["Line" + i + "_" + j] = 0;
          }
        }
      }

      double temp = 0;
      // 1
      m_P428.Line1 = GetValue(TaxGlobalContants.TABLE_RC310, TaxGlobalContants.FIELD_USERS13LINE260);
      // 3
      m_P428.Line3_3 = 40120;
      // Column 3 is a bracket's start and column 7 is the tax on all income below it. For example,
      // Line4_7 = 2026 + (80242 - 40120) * 0.0915 ≈ 5697, and Line5_7 = 5697 + 69758 * 0.1116 ≈
      // 13482.
      m_P428.Line3_7 = 2026;
      // 4 
      m_P428.Line4_3 = 80242;
      m_P428.Line4_7 = 5697;
      // 5 
      m_P428.Line5_3 = 150000;
      m_P428.Line5_7 = 13482;
      // 6 
      m_P428.Line6_3 = 220000;
      m_P428.Line6_7 = 21994;
      // 9  
      bool bankrupt = engMgr.IsBankrupt;
      // pn stays 1 unless the return is bankrupt. It is applied only to Line12, while Line19 and
      // Line11 use ProrateBankRuptFactor directly.
      double pn = 1;
      if (bankrupt) {
        pn = ProrateBankRuptFactor;
      }
      float p = ProrateFactor;
      m_P428.Line9 = DolMultiply(basicPersonalAmount, p);
      // 10
      m_P428.Line10 = PWS.Line5808_7;
      // 12  
      m_P428.Line12 = PWS.Line5816_3;
      // Line12 is capped at line5816Limit * p and then scaled by pn. With p = 1 and a worksheet
      // value of 9000, it becomes 8211.
      double maxAllowable16 = DolMultiply(line5816Limit, p);
      if (m_P428.Line12 > maxAllowable16) {
        m_P428.Line12 = maxAllowable16;
      }
      m_P428.Line12 = DolMultiply(m_P428.Line12, pn);
      // 13 
      if (!IsChecked(m_P428, TaxGlobalContants.FIELD_P428DD442)) {
        if (!DblEqual(m_P428.Line13, PWS.Line5820_5)) {
          m_P428.Line13 = PWS.Line5820_5;
        }
      } else if (m_P428.Line13 > PWS.Line5820_5) {
        if (!engMgr.Loading) {
          m_P428.Line13 = PWS.Line5820_5;
        }
      }
      // 17
      temp = userFederalTax.Line314;
      m_P428.Line17 = temp > s2Value.line2Limit ? s2Value.line2Limit : temp;
      // 18
      if (!IsChecked(m_P428, TaxGlobalContants.FIELD_P428DD461)) {
        if (!DblEqual(m_P428.Line18, PWS.Line5840_5)) {
          m_P428.Line18 = PWS.Line5840_5;
        }
      } else if (m_P428.Line18 > PWS.Line5840_5) {
        if (!engMgr.Loading) {
          m_P428.Line18 = PWS.Line5840_5;
        }
      }
      // 19
      if (UserAge() < 18) {
        temp = PWS.Line5844_5;
        if (temp > 0) {
          temp += PWS.Line5844_M1;
          m_P428.Line19 = temp > PWS.Line5844_M2 ? PWS.Line5844_M2 : temp;
        } else {
          m_P428.Line19 = 0;
        }
      } else {
        if (userFederalTax.Line316 > 0) {
          m_P428.Line19 = PWS.Line5844_M1;
        } else {
          m_P428.Line19 = 0;
        }
      }
      m_P428.Line19 = DolMultiply(m_P428.Line19, ProrateBankRuptFactor);
      // 20 
      if (!IsChecked(m_P428, TaxGlobalContants.FIELD_P428DD480)) {
        if (!DblEqual(m_P428.Line20, PWS.Line5848_9)) {
          m_P428.Line20 = PWS.Line5848_9;
        }
      } else if (m_P428.Line20 > PWS.Line5848_9) {
        if (!engMgr.Loading) {
          m_P428.Line20 = PWS.Line5848_9;
        }
      }

      // 22
      m_P428.Line22 = GetValue(engMgr.DataCache.PS11, TaxGlobalContants.FIELD_S11LINE4672);
      //24
      m_P428.Line24 = DolMultiply(GetValue(engMgr.DataCache.PS2, TaxGlobalContants.FIELD_PS2LINE7), !engMgr.IsBankrupt ? 1 : p);
      // 28 
      m_P428.Line28 = PWS.Line5872_3;
      // 39
      if (m_P428.Line1 <= m_P428.Line3_3) {
        m_P428.Line2_2 = m_P428.Line1;
        m_P428.Line2_4 = m_P428.Line2_2 - m_P428.Line2_3;
        m_P428.Line2_6 = DolMultiply(m_P428.Line2_4, 0.0505);
        m_P428.Line2_8 = m_P428.Line2_6 + m_P428.Line2_7;
        m_P428.Line39 = m_P428.Line2_8;
      } else if (m_P428.Line1 <= m_P428.Line4_3 && m_P428.Line1 > m_P428.Line3_3) {
        m_P428.Line3_2 = m_P428.Line1;
        m_P428.Line3_4 = m_P428.Line3_2 - m_P428.Line3_3;
        m_P428.Line3_6 = DolMultiply(m_P428.Line3_4, 0.0915);
        m_P428.Line3_8 = m_P428.Line3_6 + m_P428.Line3_7;
        m_P428.Line39 = m_P428.Line3_8;
      } else if (m_P428.Line1 <= m_P428.Line5_3 && m_P428.Line1 > m_P428.Line4_3) {
        m_P428.Line4_2 = m_P428.Line1;
        m_P428.Line4_4 = m_P428.Line4_2 - m_P428.Line4_3;
        m_P428.Line4_6 = DolMultiply(m_P428.Line4_4, 0.1116);
        m_P428.Line4_8 = m_P428.Line4_6 + m_P428.Line4_7;
        m_P428.Line39 = m_P428.Line4_8;
      } else if (m_P428.Line1 <= m_P428.Line6_3 && m_P428.Line1 > m_P428.Line5_3) {
        m_P428.Line5_2 = m_P428.Line1;
        m_P428.Line5_4 = m_P428.Line5_2 - m_P428.Line5_3;
        m_P428.Line5_6 = DolMultiply(m_P428.Line5_4, 0.1216);
        m_P428.Line5_8 = m_P428.Line5_6 + m_P428.Line5_7;
        m_P428.Line39 = m_P428.Line5_8;
      } else {
        m_P428.Line6_2 = m_P428.Line1;
        m_P428.Line6_4 = m_P428.Line6_2 - m_P428.Line6_3;
        m_P428.Line6_6 = DolMultiply(m_P428.Line6_4, 0.1316);
        m_P428.Line6_8 = m_P428.Line6_6 + m_P428.Line6_7;
        m_P428.Line39 = m_P428.Line6_8;
      }
      // A bankrupt return uses the full base here and prorates Line11 afterwards. Other returns
      // prorate the base by p.
      if (bankrupt) {
        m_P428.Line10_1 = spouseAmountBase;
      } else {
        m_P428.Line10_1 = DolMultiply(spouseAmountBase, p);
      }
      // For a married filer, Line11 is the base less federal Line303_4, capped at spouseAmountMax;
      // for example, 9032 - 500 = 8532 is capped to 8211. It is zeroed when ClaimSpouseAmount is
      // off, and unmarried filers get zeros.
      if (IsMaried) {
        m_P428.Line10_2 = userFederalTax.Line303_4;
        m_P428.Line10_3 = Sub(m_P428.Line10_1, m_P428.Line10_2);
        m_P428.Line11 = m_P428.Line10_3 > spouseAmountMax ? spouseAmountMax : m_P428.Line10_3;
        if (bankrupt) {
          m_P428.Line11 = DolMultiply(m_P428.Line11, ProrateBankRuptFactor);
        }
        if (!ClaimSpouseAmount) {
          m_P428.Line11 = 0;
        }
      } else {
        m_P428.Line11 = m_P428.Line10_3 = m_P428.Line10_2 = 0;
      }
      // Only one of Line11 and Line12 survives. Line12 wins when it is at least Line11 and federal
      // Line305 is at least Line303; otherwise Line12 is cleared.
      if (DblGtEq(m_P428.Line12, m_P428.Line11) && DblGtEq(userFederalTax.Line305, userFederalTax.Line303)) {
        m_P428.Line11 = 0;
      } else {
        m_P428.Line12 = 0;
      }
      // 27
      temp = userNetIncome.Line236 * 0.03;
      m_P428.Line26 = temp < medicalExpenseThreshold ? temp : medicalExpenseThreshold;
      // Line25 adds the medical parts. The attendant amounts (A, A2) are capped at mV1 unless
      // their BB186 or BC186 box is checked, and the van (V) and moving (M) amounts are always
      // capped. The O, T4/T4A, PS and DP amounts are added uncapped. Line330_TP is first lowered
      // to Line25, which writes back to userFederalTax, then subtracted, and the result is floored
      // at zero.
      bool BMED = IsChecked(userFederalTax, TaxGlobalContants.FIELD_S1BB186);
      bool BMED2 = IsChecked(userFederalTax, TaxGlobalContants.FIELD_S1BC186);
      double mV1 = TaxGlobalContants.MedicalExpONAtt;
      double mV2 = TaxGlobalContants.MedicalExpONVan;
      double mV3 = TaxGlobalContants.MedicalExpONMov;
      m_P428.Line25 = (userFederalTax.Line330_A > mV1 && !BMED ? mV1 : userFederalTax.Line330_A) + (userFederalTax.Line330_A2 > mV1 && !BMED2 ? mV1 : userFederalTax.Line330_A2);
      m_P428.Line25 += (userFederalTax.Line330_V > mV2 ? mV2 : userFederalTax.Line330_V) + (userFederalTax.Line330_V2 > mV2 ? mV2 : userFederalTax.Line330_V2);
      m_P428.Line25 += (userFederalTax.Line330_M > mV3 ? mV3 : userFederalTax.Line330_M) + (userFederalTax.Line330_M2 > mV3 ? mV3 : userFederalTax.Line330_M2);
      m_P428.Line25 += userFederalTax.Line330_O;
      m_P428.Line25 += GetMultiValue(engMgr.DataCache.T4, TaxGlobalContants.FIELD_T4A_EXM) + GetMultiValue(engMgr.DataCache.UserT4A, TaxGlobalContants.FIELD_T4A_EXM1);
      m_P428.Line25 += userFederalTax.Line330_PS;
      m_P428.Line25 += userFederalTax.Line330_DP;
      if (userFederalTax.Line330_TP > m_P428.Line25) {
        userFederalTax.Line330_TP = m_P428.Line25;
      }
      m_P428.Line25 -= userFederalTax.Line330_TP;
      if (m_P428.Line25 < 0)
        m_P428.Line25 = 0;
      m_P428.Line27 = Sub(m_P428.Line25, m_P428.Line26);

      m_P428.Line29 = m_P428.Line27 + m_P428.Line28;
      // Notification is forced on while L5833 is set, and the finally block restores the previous
      // setting even if SetL5833 throws.
      bool origin = engMgr.EnableInMemDbNotification;
      engMgr.EnableInMemDbNotification = true;
      try {
        // Adoption expenses are set when L_5847_2 is unchecked or the filer is unmarried. On
        // linked returns, only the spouse for whom MyIncMoreSpInc is true keeps them; the other
        // gets 0.
        if (!IsChecked(m_P428, TaxGlobalContants.FIELD_P428L_5847_2) || !IsMaried) {
          SetL5833(m_P428, GetProvAdoptionExpenses());
          if (engMgr.IsLinkedReturns) {
            if (!MyIncMoreSpInc) {
              SetL5833(m_P428, 0);
            }
          }
        }
      } finally {
        engMgr.EnableInMemDbNotification = origin;
      }
      // The credit total is built in form order. creditsSubtotal is taken after Line20, so it
      // excludes Line319, Line22, L5860_1, Line24, Line29 and RC269 Line448.
      temp = m_P428.Line9;
      temp += m_P428.Line10;
      temp += m_P428.Line11;
      temp += m_P428.Line12;
      temp += m_P428.Line13;
      temp += userFederalTax.Line308;
      temp += userFederalTax.Line310;
      temp += userFederalTax.Line312;
      temp += userFederalTax.Line317;
      temp += m_P428.Line17;
      temp += m_P428.L5833;
      temp += m_P428.Line18;
      temp += m_P428.Line19;
      temp += m_P428.Line20;
      creditsSubtotal = temp;
      temp += userFederalTax.Line319;
      temp += m_P428.Line22;
      temp += m_P428.L5860_1;
      temp += m_P428.Line24;
      temp += m_P428.Line29;
      temp += GetValue(engMgr.DataCache.RC269, TaxGlobalContants.FIELD_RC269LINE448);
      // Line23 mirrors L5860_1, which is already counted in temp, so the Line5860 property reads
      // this value after the run.
      m_P428.Line23 = m_P428.L5860_1;
      // line 30
      m_P428.Line30 = temp;
      // line 32
      m_P428.Line32 = DolMultiply(temp, 0.0505);
      //line33
      m_P428.Line33_1 = GetValue(engMgr.DataCache.UserSchedule9, TaxGlobalContants.FIELD_RC336XX);
      m_P428.Line33 = DolMultiply(m_P428.Line33_1, 0.0505);
      // line34
      m_P428.Line34_1 = GetValue(engMgr.DataCache.UserSchedule9, TaxGlobalContants.FIELD_RC337XX);
      m_P428.Line34 = DolMultiply(m_P428.Line34_1, 0.1116);
      // line35
      m_P428.Line35 = m_P428.Line33 + m_P428.Line34;
      // line36
      m_P428.Line36 = m_P428.Line42 = m_P428.Line32 + m_P428.Line35;
      // line41
      m_P428.Line41 = m_P428.Line39 + m_P428.Line40;
      // line43
      m_P428.Line43_1 = userNetFederalTax.Line426;
      m_P428.Line43 = DolMultiply(m_P428.Line43_1, 0.3850);
      // line44
      m_P428.Line44 = m_P428.Line42 + m_P428.Line43;
      // line45
      m_P428.Line45 = m_P428.Line46 =Sub(m_P428.Line41, m_P428.Line44);
      // line47
      m_P428.Line47 = DoDividentTaxCredit(0.1000, 0.0450);
      // line48
      m_P428.Line48 = Sub(m_P428.Line46, m_P428.Line47);
      // line49
      m_P428.Line49 = DolMultiply(userNetFederalTax.Line427, 0.3367);
      // Line50 is the smaller of Line48 and Line49.
      m_P428.Line50 = m_P428.Line48;
      if (m_P428.Line50 > m_P428.Line49) {
        m_P428.Line50 = m_P428.Line49;
      }
      // line51
      m_P428.Line51 = Sub(m_P428.Line45, m_P428.Line50);
      // line52
      m_P428.Line52 = DolMultiply(GetValue(engMgr.DataCache.T691, TaxGlobalContants.FIELD_S1LINE530), 0.3367);
      // line53
      m_P428.Line53 = m_P428.Line51 + m_P428.Line52;

      // The first surtax pass runs with Line43 added back into Line53 and Line58 at zero; its
      // Line68 is what ProvincialForeignTax receives. Line58 then takes the dividend credit,
      // Line53 is restored, and the second pass produces the final Line59 to Line68.
      double baseLine53 = m_P428.Line53;
      m_P428.Line53 = baseLine53 + m_P428.Line43;
      // line58
      m_P428.Line58 = 0;
      ProcessSurtaxAndReduction(m_P428);
      ProvincialForeignTax(m_P428.Line68);
      m_P428.Line58 = m_P428.Line47;
      m_P428.Line69 = GetValue(engMgr.DataCache.T2209, TaxGlobalContants.FIELD_T2209line422);
      m_P428.Line53 = baseLine53;
      ProcessSurtaxAndReduction(m_P428);
      // Line71 is 25% of Line78. Line74 adds Line73, which ProcessWorkSheet set from taxable
      // income.
      m_P428.Line70 = Sub(m_P428.Line68, m_P428.Line69);
      m_P428.Line71 = DolMultiply(m_P428.Line78, 0.25);
      m_P428.Line72 = Sub(m_P428.Line70, m_P428.Line71);
      m_P428.Line74 = m_P428.Line72 + m_P428.Line73;
      // For filers 17 or younger, ProcessT1206 leaves its figure in userTaxResult.Line428. That
      // figure replaces Line70, and Line72 and Line74 are recomputed before Line428 is overwritten
      // below.
      if (UserAge() <= 17)
      {
          ProcessT1206();
          m_P428.Line70 = userTaxResult.Line428;
          m_P428.Line72 = Sub(m_P428.Line70, m_P428.Line71);
          m_P428.Line74 = m_P428.Line72 + m_P428.Line73;
      }
      userTaxResult.Line428 = m_P428.Line74;

      ProcessTaxResult();
    }

    /// <summary>
    /// Surtax is floored at zero on both tiers. Line53 = 6000 gives Line54 = (6000 - 4331) * 0.2 =
    /// 333.8 and Line55 = (6000 - 5543) * 0.36 = 164.52, so Line56 = 498.32 and Line57 = 6498.32.
    /// The reduction below is twice Line61 to Line63 less the tax itself, and Line68 is Line59 less
    /// that reduction.
    /// </summary>
    private void ProcessSurtaxAndReduction(TaxDataRep.P428Row row) {
      row.Line54 = DolMultiply(row.Line53 - surtaxThreshold1, 0.2);
      row.Line54 = row.Line54 < 0 ? 0 : row.Line54;
      row.Line55 = DolMultiply(row.Line53 - surtaxThreshold2, 0.36);
      row.Line55 = row.Line55 < 0 ? 0 : row.Line55;
      row.Line56 = row.Line54 + row.Line55;
      row.Line57 = row.Line53 + row.Line56;
      row.Line59 = Sub(row.Line57, row.Line58);
      row.Line60 = row.Line59;
      //line 61-63
      if (!Zero(row.Line59) && (userInfo.IsEntryDateNull() || userInfo.EntryDate.Length != 4)) {
        // line61
        row.Line61 = reductionBasicAmount;
        // line62
        int N = CountChildDependants(true);
        if (N < 0) {
           if (engMgr.IsLinkedReturns) {
            row.Line62_1 = 0;
          }
        } else {
          if (!P428.IsCheck1Null() && IsChecked(P428.Check1)) {
            if (row.Line62_1 > N) {
              row.Line62_1 = N;
            }
          } else {
            row.Line62_1 = N;
          }
        }
        // line63
        N = DependantDisabledOrInfirmCount;
        if (N < 0) {
          if (engMgr.IsLinkedReturns) {
            row.Line63_1 = 0;
          }
        } else {
          row.Line63_1 = N;
          if (engMgr.IsLinkedReturns) {
            if (Nzero(engMgr.GetValue(engMgr.DataCache.PS2, TaxGlobalContants.FIELD_PS2DISMINOR))) {
              if (Nzero(engMgr.GetValue(engMgr.DataCache.PS2, TaxGlobalContants.FIELD_PS2LINE7))) {
                row.Line63_1 = row.Line63_1 + 1;
              }
            }
          }
        }
        // Bankrupt returns get no per-child or per-dependant reduction, leaving only the basic
        // amount.
        if (engMgr.IsBankrupt) {
          row.Line62_1 = row.Line63_1 = 0;
        }

        // For example, 2 children and 1 dependant give 223 + 826 + 413 = 1462 on Line64, and
        // Line65 = 2924.
        row.Line62 = row.Line62_1 * reductionPerChild;
        row.Line63 = row.Line63_1 * reductionPerDependant;
      } else {
        row.Line63 = row.Line62 = row.Line61 = 0;
      }
      // line 64
      row.Line64 = row.Line61 + row.Line62 + row.Line63;
      // line 65
      row.Line65 = DolMultiply(row.Line64, 2);
      // line 66
      row.Line66 = row.Line60;

      // line 67
      row.Line67 = Sub(row.Line65, row.Line66);
      // line 68
      row.Line68 = Sub(row.Line59, row.Line67);
    }

    /// <summary>
    /// Returns -1 for a married unlinked filer, and for the linked spouse without the higher income
    /// when forReduction is true. Otherwise it counts dependants whose 8-character dob gives a year
    /// within 18 of TAX_YEAR and whose addr is null or empty. The year is parsed from the first
    /// four characters.
    /// </summary>
    private int CountChildDependants(bool forReduction) {
      if (!IsMaried || (engMgr.IsLinkedReturns && ((MyIncMoreSpInc && forReduction != false) || !forReduction))) {
        int i = 0;
        foreach (DataRow m_Row in engMgr.DataCache.Dependant.Rows) {
          TaxDataRep.DependantRow p_Dep = m_Row as TaxDataRep.DependantRow;
          if (!p_Dep.IsdobNull() && p_Dep.dob.Length == 8) {
            int year = Convert.ToInt32(p_Dep.dob.Substring(0, 4));
            if (TaxEngineManager.TAX_YEAR - year <= 18) {
              if (p_Dep.IsaddrNull() || p_Dep.addr.Length == 0) {
                i++;
              }
            }
          }
        }
        return i;
      } else {
        return -1;
      }
    }

    /// <summary>
    /// By De Morgan, this is true when the return is deceased, NetBNSQ is checked, any of ONS11
    /// Line6_S, Line7_S or Line8_S is filled, or Netfile.L5527 is 1. ProcessBenefits then zeroes
    /// the spouse income lines.
    /// </summary>
    private bool SpouseIncomeExcluded { get {
        return !(!engMgr.IsDeceased && !IsChecked(Netfile, Prompt.NetBNSQ) && GetString(P479, TaxGlobalContants.FIELD_ONS11LINE6_S).Length == 0 &&
          GetString(P479, TaxGlobalContants.FIELD_ONS11LINE7_S).Length == 0 && GetString(P479, TaxGlobalContants.FIELD_ONS11LINE8_S).Length == 0) || Netfile.L5527 == 1;
      } }

    /// <summary>
    /// False only when Line6_S, Line7_S and Line8_S are all empty; filling any one makes it true.
    /// </summary>
    private bool BenefitDesignationConsistent { get {
        return !(GetString(P479, TaxGlobalContants.FIELD_ONS11LINE6_S).Length == 0 && GetString(P479, TaxGlobalContants.FIELD_ONS11LINE7_S).Length == 0) ||
          (GetString(P479, TaxGlobalContants.FIELD_ONS11LINE8_S).Length != 0);
      } }

    /// <summary>
    /// Uses the same conversion as SpS2Line6, but for the filer's own Line39 and taxable income.
    /// </summary>
    protected override double S11TaxOnTaxableIncome { 
      get {
        if (userTaxableIncome.Line260 > P428.Line3_3) {
          return DolMultiply(P428.Line39, 19.801980198019802);
        } else {
          return (userTaxableIncome.Line260);
        }
      } 
    }

    /// <summary>
    /// Linked returns set Line11_s to yes when claim is true and to no otherwise; unlinked returns
    /// use the opposite mapping.
    /// </summary>
    override public void ClaimCredits(bool claim) {
        if (engMgr.IsLinkedReturns) {
            if (!claim) {
                P479.Line11_s = Prompt.S_NO;
            } else {
                P479.Line11_s = Prompt.S_YES;
            }
        } else {
            if (claim) {
                P479.Line11_s = Prompt.S_NO;
            } else {
                P479.Line11_s = Prompt.S_YES;
            }
        }
    }

    /// <summary>
    /// Runs the worksheet, then on linked returns copies L6108 to the spouse when ONBEN is the
    /// table being processed. Deceased or bankrupt returns lose L6110, L6112 and the L6128 tick,
    /// with one error per status that applies. The credits are then summed into Line37 and Line479,
    /// and the benefits are computed last.
    /// </summary>
    protected override void ProcessP479() {
      ProcessWorkSheet();
      TaxDataRep.P479Row m_P479 = engMgr.DataCache.P479.Rows[rowId] as TaxDataRep.P479Row;
      TaxDataRep.OnBenRow m_OnBen = engMgr.DataCache.OnBen.Rows[rowId] as TaxDataRep.OnBenRow;
      bool deceased = engMgr.IsDeceased;
      bool bankrupt = engMgr.IsBankrupt;
      if (engMgr.IsLinkedReturns) {
        if (ProcessingTableName.Equals(TaxGlobalContants.TABLE_ONBEN)) {
          engMgr.SpouseEngineMgr.SetData(TaxGlobalContants.TABLE_ONBEN, TaxGlobalContants.FIELD_ONBENL6108, m_OnBen.IsL6108Null() ? string.Empty : m_OnBen.L6108);
        }
      }
      if (deceased || bankrupt) {
        if (Nzero(m_OnBen.L6110)) {
          m_OnBen.L6110 = 0;
          if (deceased) {
            engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.DeceasedNoCredits, TaxGlobalContants.FORM_ONBEN, TaxGlobalContants.FIELD_ONBENL6110_2);
          }

          if (bankrupt) {
            engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.BankruptNoCredits, TaxGlobalContants.FORM_ONBEN, TaxGlobalContants.FIELD_ONBENL6110_2);
          }
        }

        if (Nzero(m_OnBen.L6112)) {
          m_OnBen.L6112 = 0;
          if (deceased) {
            engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.DeceasedNoCredits, TaxGlobalContants.FORM_ONBEN, TaxGlobalContants.FIELD_ONBENL6112_3);
          }

          if (bankrupt) {
            engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.BankruptNoCredits, TaxGlobalContants.FORM_ONBEN, TaxGlobalContants.FIELD_ONBENL6112_3);
          }
        }

        if (IsChecked(m_OnBen, TaxGlobalContants.FIELD_ONBENL6128)) {
          m_OnBen.L6128 = string.Empty;
          if (deceased) {
            engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.DeceasedNoCredits, TaxGlobalContants.FORM_ONBEN, TaxGlobalContants.FIELD_ONBENL6126_2);
          }

          if (bankrupt) {
            engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.BankruptNoCredits, TaxGlobalContants.FORM_ONBEN, TaxGlobalContants.FIELD_ONBENL6126_2);
          }
        }
      }

      SetFitnessArtsAmounts(m_P479);
      // 1
      m_P479.Line30_1 = m_P479.Line1 + m_P479.Line2;
      m_P479.Line30 = DolMultiply(m_P479.Line30_1, 0.1000);
      // 2、3、4
      m_P479.Line4_1 = ProcessS12();
      m_P479.Line4 = DolMultiply(m_P479.Line4_1, 0.1500);
      if (bankrupt) {
        // Clearing Polit before the next line means a bankrupt return gets
        // PoliticalContributionCredit(0) = 0 and a Line33 of zero.
        P428.Polit = 0;
        m_P479.Line27_1 = 0;
      }
      m_P479.Line32 = PoliticalContributionCredit(PoliticalContribution);
      m_P479.Line33 = DolMultiply(m_P479.Line27_1, 0.0500);
      // 2 
      m_P479.Line34 = m_P479.Line30 + m_P479.Line4 + m_P479.Line32 + m_P479.Line33;
      // 3 
      ProcessSupplementCredits();
      m_P479.Line37 = m_P479.Line34 + m_P479.Line35 + m_P479.Line36;

      userTaxResult.Line479 = m_P479.Line37;

      ProcessBenefits();
    }

    /// <summary>
    /// Fills the ONTR worksheet and the Summery estimates. The income used is the filer's adjusted
    /// net income plus the spouse's (when included), and three separate credits are reduced as that
    /// income rises. Summery.ONMON is their monthly total.
    /// </summary>
    private void ProcessBenefits() {
      TaxDataRep.ONTRRow m_ONTR = engMgr.DataCache.ONTR.Rows[rowId] as TaxDataRep.ONTRRow;
      TaxDataRep.OnBenRow m_OnBen = engMgr.DataCache.OnBen.Rows[rowId] as TaxDataRep.OnBenRow;
      TaxDataRep.SummeryRow m_Summery = engMgr.DataCache.Summery.Rows[rowId] as TaxDataRep.SummeryRow;

      bool zero = false;
      bool gstCredit = !userInfo.IsGSTCreditNull() && userInfo.GSTCredit.Equals(Prompt.S_Y);
      double adjustedNetIncome = Sub(userNetIncome.Line236, S3Line124Offset + P479.RC310);
      // Without the GST credit flag, or when dead, every ONTR column except the year and the
      // ONTR30 box is zeroed; the lines below then refill only some of them.
      if (!gstCredit || engMgr.IsDead) {
        foreach (DataColumn dc in engMgr.DataCache.ONTR.Columns) {
          if (!dc.ColumnName.Equals(TaxGlobalContants.FIELD_ONTRYEAR) && !dc.ColumnName.Equals(TaxGlobalContants.FIELD_ONTR30)) {
            m_ONTR[dc.ColumnName] = 0;
          }
        }
      }

      // An L5527 of 1 already makes SpouseIncomeExcluded true, so the inner else is reached only
      // for other nonzero L5527 values.
      if (!SpouseIncomeExcluded) {
        if (Netfile.L5527 == 0) {
          m_ONTR.L2_1 = Sub(userInfo.SpouceNetIncome, Netfile.L5229);
          m_ONTR.L2_2 = userInfo.SpouceUCCR + userInfo.SpouceRDSPR;
          m_ONTR.L2_3 = m_ONTR.L2_1 + m_ONTR.L2_2;
          m_ONTR.L2_4 = userInfo.SpouceUCCB + userInfo.SpouceRDSPI;
          m_ONTR.L2_5 = Sub(m_ONTR.L2_3, m_ONTR.L2_4);
        } else {
          zero = true;
        }
      } else {
        zero = true;
      }
      if (zero) {
        m_ONTR.L2_1 = m_ONTR.L2_2 = m_ONTR.L2_3 = m_ONTR.L2_4 = m_ONTR.L2_5 = 0;
      }

      m_ONTR.L1_1 = adjustedNetIncome;
      m_ONTR.L1_2 = userNetIncome.Line213 + userNetIncome.Line232_9;
      m_ONTR.L1_3 = m_ONTR.L1_1 + m_ONTR.L1_2;
      m_ONTR.L1_4 = userIncome.Line117 + userIncome.Line125;
      m_ONTR.L1_5 = Sub(m_ONTR.L1_3, m_ONTR.L1_4);
      m_ONTR.inc = m_ONTR.L2_5 + m_ONTR.L1_5;

      bool linked = engMgr.IsLinkedReturns;
      bool hasSpouse = IsMaried && !IsChecked(Netfile, Prompt.OTHER);
      // Kid needs a nonzero worksheet Line5816_3 and an FS5 first-row Line8 dependant under 18.
      // Together with hasSpouse, it chooses the higher thresholds below.
      bool Kid = Nzero(PWS.Line5816_3) && DependAge(GetString(engMgr.DataCache.FS5.Rows[0], TaxGlobalContants.FIELD_FS5LINE8)) < 18;
      m_Summery.ONEF = 0;
      m_Summery.ONEN = 0;
      m_Summery.ONTV = 0;
      if (linked) {
        m_Summery.ONEFS = spouseEngMgr.GetValue(TaxGlobalContants.TABLE_ONSP, TaxGlobalContants.FIELD_ONSPONEF);
        m_Summery.ONENS = spouseEngMgr.GetValue(TaxGlobalContants.TABLE_ONSP, TaxGlobalContants.FIELD_ONSPONEN);
        m_Summery.ONTVS = spouseEngMgr.GetValue(TaxGlobalContants.TABLE_ONSP, TaxGlobalContants.FIELD_ONSPONTV);
      } else {
        m_Summery.ONTVS = m_Summery.ONENS = m_Summery.ONEFS = 0;
      }

      // Example with a spouse and two children: 287 * 4 = 1148, the threshold is 27571, and inc
      // 40000 gives a reduction of (40000 - 27571) * 0.04 = 497.16, so Line35 = 650.84.
      if (gstCredit) {
        m_ONTR.Line30 = 287;
        if (hasSpouse) {
          m_ONTR.Line31 = 287;
        } else {
          m_ONTR.Line31 = 0;
        }
        int H = CountChildDependants(false);
        if (H >= 0) {
          m_ONTR.Line13_1 = H;
        } else {
          m_ONTR.Line13_1 = 0;
        }
        if (hasSpouse || m_ONTR.Line13_1 > 0) {
          m_ONTR.Line36 = 27571;
        } else {
          m_ONTR.Line36 = 22057;
        }  
        m_ONTR.Line32 = m_ONTR.Line13_1*287;

        m_ONTR.Line33 = m_ONTR.Line30+m_ONTR.Line31+m_ONTR.Line32;
        m_ONTR.Line34 = DolMultiply(Sub(m_ONTR.inc, m_ONTR.Line36), 0.0400);
        m_Summery.ONTV = m_ONTR.Line35 = Sub(m_ONTR.Line33, m_ONTR.Line34);
      }
      
      int nAge = UserAge();
      // Line 4
      if (IsChecked(m_OnBen, TaxGlobalContants.FIELD_ONBENL6128)) {
        m_ONTR.Line4 = 25;
      } else {
        m_ONTR.Line4 = 0;
      }
      if (nAge >= 16) { 
        if (IsChecked(m_OnBen, TaxGlobalContants.FIELD_ONBENL6100)) {
          m_ONTR.Line2 = DolMultiply(m_OnBen.L6110, 0.2);
          m_ONTR.Line5 = m_ONTR.Line2 + m_OnBen.L6112 + m_ONTR.Line4;
        } else {
          m_ONTR.Line5 = 0;
          m_ONTR.Line2 = 0;
          m_ONTR.Line4 = 0;
        }
      } else {
        m_ONTR.Line5 = 0;
        m_ONTR.Line2 = 0;
        m_ONTR.Line4 = 0;
      }
      
      bool disabled = IsChecked(Netfile, TaxGlobalContants.FIELD_BLINDDISABLE);
      // Line9 adds 20% of L6123, L6121 and Line5. Line11 then drops the Line4 amount, and Line12
      // is capped at 221.
      m_ONTR.Line6 = DolMultiply(m_OnBen.L6123, 0.2);
      m_ONTR.Line9 = m_ONTR.Line6 + m_OnBen.L6121 + m_ONTR.Line5;
      m_ONTR.Line11 = Sub(m_ONTR.Line9, m_ONTR.Line4);
      m_ONTR.Line12 = m_ONTR.Line11;
      if (m_ONTR.Line12 > 221) {
        m_ONTR.Line12 = 221;
      }
      // Line13 is 10% of Line5. Under 64 it is capped at 718 and 54 is added; otherwise it is
      // capped at 440 and 470 is added. Line17 is the smaller of Line5 and that sum; for example,
      // Line5 = 3000 at age 40 gives 300 + 54 = 354.
      m_ONTR.Line13 = DolMultiply(m_ONTR.Line5, 0.1000);

      if (nAge < 64) {
        m_ONTR.Line14 = m_ONTR.Line13 < 718 ? m_ONTR.Line13 : 718;
        m_ONTR.Line15 = 54;
      } else {
        m_ONTR.Line14 = m_ONTR.Line13 < 440 ? m_ONTR.Line13 : 440;
        m_ONTR.Line15 = 470;
      }

      m_ONTR.Line16 = m_ONTR.Line14 + m_ONTR.Line15;
      m_ONTR.Line17 = m_ONTR.Line5;
      if (m_ONTR.Line17 > m_ONTR.Line16) {
        m_ONTR.Line17 = m_ONTR.Line16;
      }
      // Both parts are zeroed for a single filer under 18 whose spouse income was not zeroed, and
      // for any return with the blind/disabled flag.
      if ((nAge < 18 && !IsMaried && !zero) || disabled) {
        m_ONTR.Line12 = 0;
        m_ONTR.Line17 = 0;
      }
      m_ONTR.Line18 = m_ONTR.Line12 + m_ONTR.Line17;
   
      // The reduction is 2% of inc above a threshold. Under 64 it is 22057 when single without Kid
      // and 27571 otherwise; at 64 or older it is 27571 and 33086. Which of Line16_1, Line16_2,
      // Line17_1 or Line19 holds inc shows the case; for example, 30000 under 64 and single gives
      // (30000 - 22057) * 0.02 = 158.86.
      if (UserAge() < 64) {
        if (!hasSpouse && !Kid) {
          m_ONTR.Line16_1 = m_ONTR.inc;
          m_ONTR.Line16_2 = 0;
          m_ONTR.Line20 = DolMultiply(Sub(m_ONTR.inc, 22057), 0.02);
        } else {
          m_ONTR.Line16_2 = m_ONTR.inc;
          m_ONTR.Line16_1 = 0;
          m_ONTR.Line20 = DolMultiply(Sub(m_ONTR.inc, 27571), 0.02);
        }
        m_ONTR.Line19 = m_ONTR.Line17_1 = 0;
      } else {
        if (!hasSpouse && !Kid) {
          m_ONTR.Line17_1 = m_ONTR.inc;
          m_ONTR.Line19 = 0;
          m_ONTR.Line20 = DolMultiply(Sub(m_ONTR.inc, 27571), 0.02);
        } else {
          m_ONTR.Line19 = m_ONTR.inc;
          m_ONTR.Line17_1 = 0;
          m_ONTR.Line20 = DolMultiply(Sub(m_ONTR.inc, 33086), 0.02);
        }
        m_ONTR.Line16_1 = m_ONTR.Line16_2 = 0;
      }

      m_ONTR.Line21 = Sub(m_ONTR.Line18, m_ONTR.Line20);
      // With ONTR30 checked, Line28 is worked out from Line21 plus Line23, less Line12 and Line5,
      // and then removed from Line21 in Line29. Unchecked, those lines are zero and Line29 equals
      // Line21.
      if (IsChecked(m_ONTR, TaxGlobalContants.FIELD_ONTR30)) {
        m_ONTR.Line22 = m_ONTR.Line21;
        m_ONTR.Line24 = m_ONTR.Line22 + m_ONTR.Line23;
        m_ONTR.Line25 = m_ONTR.Line12;
        m_ONTR.Line26 = Sub(m_ONTR.Line24, m_ONTR.Line25);
        m_ONTR.Line27 = m_ONTR.Line5;
        m_ONTR.Line28 = Sub(m_ONTR.Line26, m_ONTR.Line27);
      } else {
        m_ONTR.Line22 = m_ONTR.Line24 = m_ONTR.Line25 = m_ONTR.Line26 = m_ONTR.Line27 = m_ONTR.Line28 = 0;
      }
      m_Summery.ONEF = m_ONTR.Line29 = Sub(m_ONTR.Line21, m_ONTR.Line28);
      // Applies from age 18 with L6126 checked. A single filer without Kid gets 143 less 1% of inc
      // above 38600; others get 221 less 1% above 49628. For example, inc 40000 for a single filer
      // gives 143 - 14 = 129.
      if (nAge >= 18 && IsChecked(m_OnBen, TaxGlobalContants.FIELD_ONBENL6126)) {
        if (!hasSpouse && !Kid) {
          m_Summery.ONEN = Sub(143, Sub(m_ONTR.inc, 38600)*0.01);
        } else {
          m_Summery.ONEN = Sub(221, Sub(m_ONTR.inc, 49628)*0.01);
        }
      } else {
        m_Summery.ONEN = 0;
      }
      m_Summery.ONMON = (m_Summery.ONEF+m_Summery.ONEN+m_Summery.ONTV)/12;
    }

    /// <summary>
    /// Returns at once when the C89937_642 box is checked, leaving Line1 and Line2 as entered.
    /// </summary>
    private void SetFitnessArtsAmounts(TaxDataRep.P479Row row) {
      if (IsChecked(row, TaxGlobalContants.FIELD_ONS11LC89937_642)) {
        return;
      }
      
      double top = 541;
      // Only the claimant gets the totals: unmarried, unlinked, or the linked spouse with the
      // higher net income. The other spouse gets zeros.
      bool claimant = !IsMaried || !engMgr.IsLinkedReturns || (engMgr.IsLinkedReturns && userNetIncome.Line236 > userInfo.SpouceNetIncome);
      double total = 0;
      double total2 = 0;
      foreach (DataRow m_Row in engMgr.DataCache.Dependant.Rows) {
        TaxDataRep.DependantRow m_Dependent = m_Row as TaxDataRep.DependantRow;
        if (!m_Dependent.IsdobNull() && m_Dependent.dob.Length == 8) {
          int year = Convert.ToInt32(m_Dependent.dob.Substring(0, 4));
          // An infirm dependant under 18 adds Fitn plus Art, capped at 541, to total, plus a
          // further 541 to total2 when the sum is at least 100. Other dependants aged 16 or less
          // add only the capped sum. For example, an infirm child at 600 gives 541 and 541, and
          // another child at 300 gives 300.
          if (!m_Dependent.IsinfirmNull() && m_Dependent.infirm.Equals(Prompt.S_Y) && TaxEngineManager.TAX_YEAR - year < 18) { // Disable kid
            double sum = 0;
            if (!m_Dependent.IsFitnNull()) {
              sum += m_Dependent.Fitn;
            }

            if (!m_Dependent.IsArtNull()) {
              sum += m_Dependent.Art;
            }
            if (sum <= top) {
              total += sum;
            } else {
              total += top;
            }
 
            if (sum >= 100) {
              total2 += top;
            }
          } else if (TaxEngineManager.TAX_YEAR - year <= 16) {
            double sum = 0;
            if (!m_Dependent.IsFitnNull()) {
              sum += m_Dependent.Fitn;
            }
            if (!m_Dependent.IsArtNull()) {
              sum += m_Dependent.Art;
            }
            if (sum <= top) {
              total += sum;
            } else {
              total += top;
            }
          }
        }
      }
      // Notification is forced on for these writes and restored afterwards, without a finally
      // block, and each line is written only when it changes.
      bool save = engMgr.EnableInMemDbNotification;
      engMgr.EnableInMemDbNotification = true;
      if (claimant) {
        if (!DblEqual(row.Line1, total)) {
          row.Line1 = total;
        }
        if (!DblEqual(row.Line2, total2)) {
          row.Line2 = total2;
        }
      } else {
        if (!DblEqual(row.Line1, 0)) {
          row.Line1 = 0;
        }
        if (!DblEqual(row.Line2, 0)) {
          row.Line2 = 0;
        }
      }
      engMgr.EnableInMemDbNotification = save;
    }

    override protected void ProcessWorkSheet() {
      base.ProcessWorkSheet();

      TaxDataRep.PWSRow m_PWS = engMgr.DataCache.PWS.Rows[rowId] as TaxDataRep.PWSRow;
      if (m_PWS == null)
        return;
      // Bands 1-5 of the Line20 breakdown are zeroed first so only the band that applies
      // below is left filled in; without this a value from an earlier band would stay on the
      // worksheet after income moves.
      for (int i = 1; i < 6; i++) {
        // The i > 1 || j < 4 test skips Line20_1_4, since the first band has no base amount to
        // add.
        for (int j = 1; j < 5; j++) {
          if (i > 1 || j < 4) {
            m_PWS["Line20_" + i + "_" + j] = 0;
          }
        }
      }

      double B = 0, X = 0;
      X = userTaxableIncome.Line260;
      m_PWS.Line20 = X;
      // Flat ranges are inclusive and ramps exclusive, and X of exactly 20000 matches no branch,
      // so B stays 0. Examples: 22000 gives (22000 - 20000) * 0.06 = 120; 36000 gives 300; 48300
      // gives 450 + 300 * 0.25 = 525.
      if (X < 20000) {
        B = 0;
      }
      
      // 20000-25000 = 0.06 * (total-20000)
      // 25000-36000 = 300 +0
      // 36000-38500 = 0.06 * (total-36000) + base(= 300)
      // 38500-48000 = 450 +0
      // 48000-48600 = 0.25 * (total-48000) + base(=450)
      // 48600-72000 = 600+0
      // 72000-72600 = 0.25 * (total-72000) + base(=600)
      // 72600-200000 = 750 +0
      // 200000-200600 = 0.25 * (total-200000) + base(=750)
      // >200,600 = 900
      if (X >= 25000 && X <= 36000) {
        B = 300;
      } else if (X >= 38500 && X <= 48000) {
        B = 450;
      } else if (X >= 48600 && X <= 72000) {
        B = 600;
      } else if (X >= 72600 && X <= 200000) {
        B = 750;
      } else if (X >= 200600) {
        B = 900;
      } else if (X > 20000 && X < 25000) {
        m_PWS.Line20_1_1 = X;
        m_PWS.Line20_1_2 = m_PWS.Line20_1_1 - 20000;
        m_PWS.Line20_1_3 = m_PWS.Line20_1_2 * 0.06;
        B = m_PWS.Line20_1_3;
      } else if (X > 36000 && X < 38500) {
        m_PWS.Line20_2_1 = X;
        m_PWS.Line20_2_2 = m_PWS.Line20_2_1 - 36000;
        m_PWS.Line20_2_3 = m_PWS.Line20_2_2 * 0.06;
        m_PWS.Line20_2_4 = m_PWS.Line20_2_3 + 300;
        B = m_PWS.Line20_2_4;
      } else if (X > 48000 && X < 48600) {
        m_PWS.Line20_3_1 = X;
        m_PWS.Line20_3_2 = m_PWS.Line20_3_1 - 48000;
        m_PWS.Line20_3_3 = m_PWS.Line20_3_2 * 0.25;
        m_PWS.Line20_3_4 = m_PWS.Line20_3_3 + 450;
        B = m_PWS.Line20_3_4;
      } else if (X > 72000 && X < 72600) {
        m_PWS.Line20_4_1 = X;
        m_PWS.Line20_4_2 = m_PWS.Line20_4_1 - 72000;
        m_PWS.Line20_4_3 = m_PWS.Line20_4_2 * 0.25;
        m_PWS.Line20_4_4 = m_PWS.Line20_4_3 + 600;
        B = m_PWS.Line20_4_4;
      } else if (X > 200000 && X < 200600) {
        m_PWS.Line20_5_1 = X;
        m_PWS.Line20_5_2 = m_PWS.Line20_5_1 - 200000;
        m_PWS.Line20_5_3 = m_PWS.Line20_5_2 * 0.25;
        m_PWS.Line20_5_4 = m_PWS.Line20_5_3 + 750;
        B = m_PWS.Line20_5_4;
      }
      // The amount goes onto P428.Line73, which ProcessP428 adds into Line74.
      P428.Line73 = B;

    }

    /// <summary>
    /// Two parallel blocks, each tapering its rate over a total between 400000 and 600000. In the
    /// first, L1_A1 = 10000 with L1_C1 = 500000 gives 3500 + 1000 * (1 - 100000 / 200000) = 4000.
    /// At 400000 or less it is 45% (4500), and at 600000 or more it is 35% (3500).
    /// </summary>
    private void ProcessSupplementCredits() {
      TaxDataRep.OnSupRow m_OnSup = engMgr.DataCache.OnSup.Rows[rowId] as TaxDataRep.OnSupRow;
      if (m_OnSup == null)
        return;
      m_OnSup.L1_A = 0;
      m_OnSup.L1_B = 0;
      m_OnSup.L1_C = 0;
      m_OnSup.L1_D = 0;
      m_OnSup.L1_E = 0;
      m_OnSup.L1_F = 0;
      m_OnSup.L1_G = 0;
      if (m_OnSup.L1_C1 > 400000 && m_OnSup.L1_C1 < 600000) {
        m_OnSup.L1_A = DolMultiply(m_OnSup.L1_A1, 0.35);
        m_OnSup.L1_B = DolMultiply(m_OnSup.L1_A1, 0.10);
        m_OnSup.L1_C = m_OnSup.L1_C1 - 400000;
        m_OnSup.L1_D1 = m_OnSup.L1_C;
        if (m_OnSup.L1_D1 < 0) {
          m_OnSup.L1_D1 = 0;
        }
        m_OnSup.L1_D = m_OnSup.L1_D1/200000;
        m_OnSup.L1_E1 = 1 - m_OnSup.L1_D;
        m_OnSup.L1_E = m_OnSup.L1_E1;
        if (m_OnSup.L1_E < 0) {
          m_OnSup.L1_E = 0;
        }
        m_OnSup.L1_F = DolMultiply(m_OnSup.L1_B, m_OnSup.L1_E);
        m_OnSup.L1_G = m_OnSup.L1_A + m_OnSup.L1_F;
      } else if (m_OnSup.L1_C1 >= 600000) {
        m_OnSup.L1_G = DolMultiply(m_OnSup.L1_A1, 0.35);
      } else if (m_OnSup.L1_C1 <= 400000) {
        m_OnSup.L1_G = DolMultiply(m_OnSup.L1_A1, 0.45);
      }
      int count = 0;
      try {
        // A null or non-integer L6324 gives count 0, so max is 0 and Line35 ends up zero whatever
        // was computed. Each counted unit allows 10000.
        if (P479.IsL6324Null() || !Int32.TryParse(P479.L6324, out count)) {
          count = 0;
        }
      } catch (Exception) {

      }
      double max = count * 10000;
      if (m_OnSup.L1_G > max) {
        m_OnSup.L1_G = max;
      }
      P479.Line35 = m_OnSup.L1_G;

      m_OnSup.L2_A = 0;
      m_OnSup.L2_B = 0;
      m_OnSup.L2_C = 0;
      m_OnSup.L2_D = 0;
      m_OnSup.L2_E = 0;
      m_OnSup.L2_F = 0;
      m_OnSup.L2_G = 0;
      // The second block tapers from 30% down to 25% and is capped at 3000 per unit counted in
      // L6325, giving Line36.
      if (m_OnSup.L2_C1 > 400000 && m_OnSup.L2_C1 < 600000) {
        m_OnSup.L2_A = DolMultiply(m_OnSup.L2_A1, 0.25);
        m_OnSup.L2_B = DolMultiply(m_OnSup.L2_A1, 0.05);
        m_OnSup.L2_C = m_OnSup.L2_C1 - 400000;
        m_OnSup.L2_D1 = m_OnSup.L2_C;
        if (m_OnSup.L2_D1 < 0) {
          m_OnSup.L2_D1 = 0;
        }
        m_OnSup.L2_D = m_OnSup.L2_D1/200000;
        m_OnSup.L2_E1 = 1 - m_OnSup.L2_D;
        m_OnSup.L2_E = m_OnSup.L2_E1;
        if (m_OnSup.L2_E < 0) {
          m_OnSup.L2_E = 0;
        }
        m_OnSup.L2_F = DolMultiply(m_OnSup.L2_B, m_OnSup.L2_E);
        m_OnSup.L2_G = m_OnSup.L2_A + m_OnSup.L2_F;
      } else if (m_OnSup.L2_C1 >= 600000) {
        m_OnSup.L2_G = DolMultiply(m_OnSup.L2_A1, 0.25);
      } else if (m_OnSup.L2_C1 <= 400000) {
        m_OnSup.L2_G = DolMultiply(m_OnSup.L2_A1, 0.30);
      }
      count = 0;
      try {
        if (P479.IsL6325Null() || !Int32.TryParse(P479.L6325, out count)) {
          count = 0;
        }
      } catch (Exception) {

      }
      max = count * 3000;
      if (m_OnSup.L2_G > max) {
        m_OnSup.L2_G = max;
      }
      P479.Line36 = m_OnSup.L2_G;
    }

    /// <summary>
    /// For ONBEN, ONSP, P1, P428 and USERINFO changes, the supplement credits are recomputed and
    /// the base is then called as if ONS11 had changed. S11 and all other tables pass through
    /// unchanged.
    /// </summary>
    public override bool HandleProvincialTax(string tableName) {
      switch (tableName) {
        case TaxGlobalContants.TABLE_S11:
          return base.HandleProvincialTax(tableName);
        case TaxGlobalContants.TABLE_ONBEN:
        case TaxGlobalContants.TABLE_ONSP:
        case TaxGlobalContants.TABLE_P1:
        case TaxGlobalContants.TABLE_P428:
        case TaxGlobalContants.TABLE_USERINFO:
          ProcessSupplementCredits();
          return base.HandleProvincialTax(TaxGlobalContants.TABLE_ONS11);
        default:
          return base.HandleProvincialTax(tableName);
      }
    }
  }
}
