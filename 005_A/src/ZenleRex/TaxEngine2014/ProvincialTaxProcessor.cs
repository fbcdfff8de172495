using System;
using System.Data;

namespace ZenleRex.TaxEngine2014
{
    /// <summary>
    /// The base class of the provincial and territorial tax processors: provincial schedule 2
    /// (amounts transferred from the spouse), schedule 11 (tuition and education), the worksheet
    /// (PWS) and the political contribution tiers. Each province supplies its own rates, limits
    /// and P428/P479 processing.
    /// </summary>
    public abstract partial class ProvincialTaxProcessor : TaxProcessor
    {
        /// <summary>Political contribution credit tiers.</summary>
        protected PoliticalContributionType politicalContib;
        /// <summary>Schedule 2 limits.</summary>
        protected Schedule2Limits s2Value;
        /// <summary>Schedule 11 rates and limit.</summary>
        protected Schedule11Limits s11Value;
        protected double line5820Limit;
        protected double line5840Limit;
        protected double line5816Limit;

        /// <summary>
        /// Registers this instance with the manager as its provincial processor and sets the
        /// manager's province after the base constructor has run.
        /// </summary>
        public ProvincialTaxProcessor(TaxEngineManager currentEngineMgr, int rowNumber)
            : base(currentEngineMgr, rowNumber)
        {
            currentEngineMgr.ProvincialProcessor = this;
            engMgr.ProvinceCode = ProvSymbol;
        }

        /// <summary>Check-box values Manitoba writes: checked, and the value it clears a box with.</summary>
        protected static readonly string CheckedString = global::A.FI.M(3044);
        protected static readonly string NonString = global::A.FI.M(1213405);

        /// <summary>BC's T1014-1 sections.</summary>
        protected const string sid1_up_96821 = "S26818";
        protected const string sid1_up_96840 = "S26837";

        /// <summary>True when every condition holds.</summary>
        protected static bool ModAnd(params bool[] conditions)
        {
            foreach (bool condition in conditions)
            {
                if (!condition)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The provincial dividend tax credit. Without eligible dividends (line 180) the credit is
        /// line 120 at the other-dividend rate; otherwise eligible dividends get the eligible rate
        /// and the rest of line 120 the other rate (worksheet lines 6152).
        /// </summary>
        protected double DoDividentTaxCredit(double dbRefundableCR, double dbTAMTCredit)
        {
            if (!Zero(userIncome.Line120))
            {
                if (Zero(userIncome.Line180))
                {
                    PWS.Line6152_1 = DolMultiply(userIncome.Line120, dbRefundableCR);
                    return PWS.Line6152_1;
                }
            }
            PWS.Line6152_1 = 0;
            PWS.Line6152_3 = DolMultiply(userIncome.Line180, dbTAMTCredit);
            PWS.Line6152_2 = Sub(userIncome.Line120, userIncome.Line180);
            PWS.Line6152_4 = DolMultiply(PWS.Line6152_2, dbRefundableCR);
            PWS.Line6152_5 = PWS.Line6152_3 + PWS.Line6152_4;
            return PWS.Line6152_5;
        }

        public override double Line5860Max
        {
            get
            {
                return s11Value.line17Max;
            }
        }

        public override void ClaimProvincialCredits(bool claim)
        {
            ClaimCredits(claim);
        }

        protected abstract void ProcessP428();
        protected abstract void ProcessP479();

        protected virtual void InitS2Line2(bool setit)
        {
            if (setit)
            {
                SetValue(global::A.FI.M(4862), global::A.FI.M(4869), GetValue(global::A.FI.M(4880), global::A.FI.M(4869)));
            }
            else
            {
                SetValue(global::A.FI.M(4862), global::A.FI.M(4869), 0.0d);
            }
        }

        protected virtual double SpS2Line4()
        {
            string s = spouseEngMgr.GetString(spouseEngMgr.DataCache.PS11, global::A.FI.M(7610));
            if (s.Equals(global::A.FI.M(3044)))
            {
                return spouseEngMgr.GetValue(spouseEngMgr.DataCache.PS11, global::A.FI.M(3976));
            }
            return 0;
        }

        /// <summary>
        /// The base value is 0 and assignments are discarded; overrides feed schedule 2 line 5.
        /// </summary>
        protected virtual double S2ExtraAmount1
        {
            get { return 0; }
            set { }
        }

        /// <summary>Schedule 2 line 5904; the base value is 0 and assignments are discarded.</summary>
        protected virtual double S2L5904
        {
            get { return 0; }
            set { }
        }

        protected abstract double PoliticalContribution { get; }

        protected abstract double SpS2Line1();

        protected abstract double SpS2Line3();

        protected abstract double SpS2Line6();

        protected abstract double SpS2Line7();

        protected abstract double S11Line8();

        protected abstract double S11TaxOnTaxableIncome { get; }

        /// <summary>
        /// A skipped calculation zeroes all five amounts, so no earlier values survive.
        /// </summary>
        protected virtual void InitSchedule2FromSp(TaxDataRep.PS2Row row, bool setFromSp)
        {
            if (setFromSp)
            {
                if (!IsChecked(engMgr.DataCache.UserSchedule2, global::A.FI.M(13015)))
                {
                    InitS2Line2(true);
                    double t = ProrateFactor;
                    row.Line1 = DolMultiply(SpS2Line1(), t);
                    row.Line3 = SpS2Line3();
                    row.Line4 = SpS2Line4();
                    row.Line6 = SpS2Line6();
                    row.Line7 = SpS2Line7();
                    return;
                }
            }
            InitS2Line2(false);
            row.Line1 = 0;
            row.Line3 = 0;
            row.Line4 = 0;
            row.Line6 = 0;
            row.Line7 = 0;
        }

        protected void SetL5833(TaxDataRep.P428Row row, double amount)
        {
            if (!DblEqual(row.L5833, amount))
            {
                row.L5833 = amount;
            }
        }

        protected virtual double AdoptionExpenseMax
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// The cap AdoptionExpenseMax applies to each dependant separately, not to the total. In
        /// the base class the cap is 0, so the total is 0.
        /// </summary>
        protected double GetProvAdoptionExpenses()
        {
            double dbTotal = 0;
            foreach (DataRow row in engMgr.DataCache.Dependant.Rows)
            {
                TaxDataRep.DependantRow dependant = row as TaxDataRep.DependantRow;
                if (!dependant.IsAdpNull())
                {
                    if (dependant.Adp > AdoptionExpenseMax)
                        dbTotal += AdoptionExpenseMax;
                    else
                        dbTotal += dependant.Adp;
                }
            }
            return dbTotal;
        }

        /// <summary>
        /// InitSchedule2FromSp runs only when the returns are linked. Otherwise the amounts already
        /// in the row still pass through the limits.
        /// </summary>
        protected virtual void ProcessS2()
        {
            TaxDataRep.PS2Row qr = engMgr.DataCache.PS2.Rows[rowId] as TaxDataRep.PS2Row;
            if (qr == null)
            {
                return;
            }
            if (engMgr.IsLinkedReturns)
            {
                InitSchedule2FromSp(qr, true);
            }
            ApplyS2Limits(qr);
        }

        protected bool ClaimingEligibleDependantPEI
        {
            get
            {
                return IsChecked(P479, "LowTax");
            }
        }

        private void ApplyS2Limits(TaxDataRep.PS2Row qr)
        {
            bool studentLoanInterestAllocation = ProvSymbol.Equals(global::A.FI.M(4984)) && IsChecked(P479, global::A.FI.M(7042));

            // When the filer is not married or the NETFILE flag is set, every PS2 amount is
            // zeroed. The message is raised only when the flag is not set and some amount was
            // nonzero.
            if (!IsMaried || IsChecked(engMgr.DataCache.NETFILE, "L65340"))
            {
                if (!IsChecked(engMgr.DataCache.NETFILE, "L65340"))
                {
                    if (Nzero(qr.Line1 + qr.Line2 + qr.Line3 + qr.Line4) || Nzero(qr.Line6 + qr.Line7))
                    {
                        string catName = global::A.FI.M(1288175);
                        if (TaxEngineNLS.IsFrensh)
                        {
                            catName = global::A.FI.M(1288218);
                        }
                        engMgr.ReportError1(TaxEngineSeverity.ERROR, MSGID.NotMarried, catName);
                    }
                }
                qr.Line1 = qr.Line2 = qr.Line3 = qr.Line4 = qr.Line5 = qr.Line6 = qr.Line7 = qr.Line8 = qr.Line9 = 0;
                return;
            }
            // Over its limit, Line1 is discarded entirely rather than reduced to the limit. Line3
            // and Line4 below work the same way; only Line2 is reduced to its limit.
            if (SpouseAge() >= 65 || GetString(userInfo, "L99999").Length == 0)
            {
                if (studentLoanInterestAllocation)
                {
                    qr.Line1 = GetValue(global::A.FI.M(4880), global::A.FI.M(4709));
                }
                else if (qr.Line1 > s2Value.line1Limit)
                {
                    qr.Line1 = 0;
                }
            }
            else
            {
                qr.Line1 = 0;
            }
            if (!engMgr.IsLinkedReturns)
            {
                qr.Line2 = GetValue(global::A.FI.M(4880), global::A.FI.M(4869));
            }
            if (qr.Line2 > s2Value.line2Limit && !studentLoanInterestAllocation)
            {
                qr.Line2 = s2Value.line2Limit;
            }
            if (studentLoanInterestAllocation)
            {
                qr.Line3 = GetValue(global::A.FI.M(4880), global::A.FI.M(4958));
            }
            else if (SpouseAge() >= 18 || SpouseAge() == 0)
            {
                if (qr.Line3 > PWS.Line5844_M1)
                {
                    qr.Line3 = 0;
                }
            }
            else if (qr.Line3 > PWS.Line5844_M2)
            {
                qr.Line3 = 0;
            }
            if (qr.Line4 > s11Value.line17Max)
            {
                qr.Line4 = 0;
            }
            // The two extra amounts are 0 unless a subclass overrides them.
            qr.Line5 = qr.Line1 + qr.Line2 + qr.Line3 + qr.Line4 + S2ExtraAmount1 + S2L5904;
            qr.Line8 = Sub(qr.Line6, qr.Line7);
            qr.Line9 = Sub(qr.Line5, qr.Line8);
            // When ClaimSpouseTransfer is false, all amounts are zeroed after the limits are
            // applied, and the extra amounts receive 0 as well.
            if (!ClaimSpouseTransfer)
            {
                qr.Line9 = 0;
                S2ExtraAmount1 = 0;
                S2L5904 = 0;
                qr.Line1 = qr.Line2 = qr.Line3 = qr.Line4 = qr.Line5 = qr.Line6 = qr.Line7 = qr.Line8 = qr.Line9 = 0;
            }
        }

        /// <summary>
        /// Returns -1 when the filer is married, unless the returns are linked and pro-rating
        /// applies, so callers must tell -1 apart from a count of 0.
        /// </summary>
        protected int DependantDisabledOrInfirmCount
        {
            get
            {
                if (!IsMaried || (engMgr.IsLinkedReturns && MyIncMoreSpInc))
                {
                    int dependantCount = 0;
                    foreach (DataRow row in engMgr.DataCache.Dependant.Rows)
                    {
                        TaxDataRep.DependantRow dependant = row as TaxDataRep.DependantRow;
                        if (dependant.IsinfirmNull())
                        {
                            continue;
                        }
                        if (dependant.infirm.Equals(global::A.FI.M(369)))
                        {
                            dependantCount++;
                        }
                    }
                    return dependantCount;
                }
                return -1;
            }
        }

        /// <summary>
        /// idx is 1-based. The first three amounts are capped at 10000, 5000 and 2000; the fourth
        /// is not capped. For example, 12000, 3000, 2500 and 400 total 15400.
        /// </summary>
        protected override void FixProvincialMed(int idx)
        {
            int iloop = idx - 1;
            double amount0 = GetValue(global::A.FI.M(3442), global::A.FI.M(17314), iloop);
            double amount1 = GetValue(global::A.FI.M(3442), global::A.FI.M(17323), iloop);
            double amount2 = GetValue(global::A.FI.M(3442), global::A.FI.M(17332), iloop);
            double amount3 = GetValue(global::A.FI.M(3442), global::A.FI.M(17341), iloop);
            if (amount0 > 10000)
            {
                amount0 = 10000;
            }
            if (amount1 > 5000)
            {
                amount1 = 5000;
            }
            if (amount2 > 2000)
            {
                amount2 = 2000;
            }
            SetValue(global::A.FI.M(3442), global::A.FI.M(17350), iloop, amount0 + amount1 + amount2 + amount3);
        }

        /// <summary>
        /// Line5848_9 is summed over every qualifying dependant. Lines 5848_2 to 5848_8 are
        /// overwritten on each pass, so they end up holding only the last qualifying dependant's
        /// figures.
        /// </summary>
        private void ProcessLine5848(TaxDataRep.PWSRow q)
        {
            q.Line5848_9 = 0;
            double taxExemptions, exemptionsOver, z3, z6, z7, z8, z9, z10;
            // Only one of the two factors can differ from 1, chosen by IsBankrupt.
            double iSplit = 1;
            double iSplit1 = 1;
            if (engMgr.IsBankrupt)
            {
                iSplit1 = ProrateBankRuptFactor;
            }
            else
            {
                iSplit = ProrateFactor;
            }
            q.Line5848_1 = DolMultiply(PWSLine5848_1, !IsNewImmigrant ? 1 : iSplit);
            taxExemptions = q.Line5848_1;
            foreach (DataRow row in engMgr.DataCache.Dependant.Rows)
            {
                TaxDataRep.DependantRow dR = row as TaxDataRep.DependantRow;
                if (dR != null)
                {
                    if (!dR.IslnameNull() && !dR.IsfnameNull() && !dR.IsinfirmNull())
                    {
                        if (dR.infirm.Equals(global::A.FI.M(369)))
                        {
                            if (!dR.IsClaimInfirmNull())
                            {
                                if (dR.ClaimInfirm.Equals(global::A.FI.M(390)))
                                {
                                    double cpDep = dR.CPPDisability;
                                    z6 = dR.InfirmAmount;
                                    z8 = ToDbl(dR["L5020"]);
                                    if (!dR.IsdobNull())
                                    {
                                        if (dR.dob.Length > 4)
                                        {
                                            int dob = Convert.ToInt32(dR.dob.Substring(0, 4));
                                            // cpDep is dropped when the dependant is 18 or over
                                            // (a difference of years only).
                                            if ((TaxEngineManager.TAX_YEAR - dob) >= 18)
                                            {
                                                cpDep = 0;
                                            }
                                        }
                                    }
                                    z3 = taxExemptions + cpDep;
                                    z7 = z3 + z6;
                                    z10 = z7 - z8;
                                    z9 = z10 > 0 ? z10 : 0;
                                    exemptionsOver = z3 < z9 ? z3 : z9;
                                    q.Line5848_9 = q.Line5848_9 + DolMultiply(exemptionsOver, iSplit1);
                                    q.Line5848_2 = cpDep;
                                    q.Line5848_3 = z3;
                                    q.Line5848_4 = z6;
                                    q.Line5848_5 = z7;
                                    q.Line5848_6 = z8;
                                    q.Line5848_7 = z9;
                                    q.Line5848_8 = exemptionsOver;
                                }
                            }
                        }
                    }
                }
            }
        }

        protected virtual double PWSLine5808_1
        {
            get { return 0; }
        }

        protected virtual double PWSLine5808_3
        {
            get { return 0; }
        }

        protected virtual double PWSLine5816_1
        {
            get { return 0; }
        }

        protected virtual double PWSLine5820_1
        {
            get { return 0; }
        }

        protected virtual double PWSLine5840_1
        {
            get { return 0; }
        }

        protected virtual double PWSLine5848_1
        {
            get { return 0; }
        }

        /// <summary>
        /// Fills the provincial worksheet: age amount (5808), eligible dependant (5816),
        /// caregiver (5820, 5840), disability (5844), infirm dependants (5848) and the political
        /// contribution tiers (Line20).
        /// </summary>
        protected virtual void ProcessWorkSheet()
        {
            TaxDataRep.FS5Row fs = engMgr.DataCache.FS5.Rows[rowId] as TaxDataRep.FS5Row;
            TaxDataRep.PWSRow q = engMgr.DataCache.PWS.Rows[rowId] as TaxDataRep.PWSRow;
            if (q == null)
            {
                return;
            }
            double dbTemp = 0;
            double iSplit1 = 1;
            double iSplit2 = 1;
            bool b = engMgr.IsBankrupt;
            if (b)
            {
                iSplit2 = ProrateBankRuptFactor;
            }
            else
            {
                iSplit1 = ProrateFactor;
            }

            q.Line5808_1 = DolMultiply(PWSLine5808_1, (!IsNewImmigrant ? 1 : iSplit1));
            q.Line5808_3 = DolMultiply(PWSLine5808_3, (!IsNewImmigrant ? 1 : iSplit1));
            q.Line5808_2 = q.Line5808_6 = q.Line5808_7 = 0;
            // These amounts are filled only when the filer is 65 or more. Line5808_4, the
            // remainder after Line5808_3, is floored at 0 before it is multiplied by the rate.
            if (UserAge() >= 65)
            {
                q.Line5808_2 = Sub(userNetIncome.Line236 + userInfo.Line236Adjust, S3Line124Offset);
                dbTemp = q.Line5808_2 - q.Line5808_3;
                q.Line5808_4 = dbTemp < 0 ? 0 : dbTemp;
                q.Line5808_6 = q.Line5808_4 * q.Line5808_5;

                dbTemp = q.Line5808_1 - q.Line5808_6;
                q.Line5808_7 = DolMultiply(dbTemp < 0 ? 0 : dbTemp, iSplit2);
            }

            q.Line5816_2 = q.Line5816_3 = 0;
            try
            {
                q.Line5816_1 = DolMultiply(PWSLine5816_1, (!IsNewImmigrant ? 1 : iSplit1));
                if (!fs.IsL305FNNull() && fs.L305FN.Length != 0 && CanClainEligibleDependant)
                {
                    if (IsEligibleDependant(fs.L305FN))
                    {
                        q.Line5816_2 = fs.L305Income;
                        q.Line5816_3 = Sub(q.Line5816_1, q.Line5816_2);
                    }
                }
            }
            catch (Exception)
            {
            }
            try
            {
                // Line5820_1 is scaled only when the filer is not bankrupt; otherwise the total is
                // scaled after the loop instead.
                if (!b)
                {
                    q.Line5820_1 = DolMultiply(PWSLine5820_1, (!IsNewImmigrant ? 1 : iSplit1));
                }
                else
                {
                    q.Line5820_1 = PWSLine5820_1;
                }
                q.Line5820_2 = q.Line5820_3 = q.Line5820_4 = q.Line5820_5 = 0;
                // For each caregiver row, the amount is Line5820_1 minus the dependant's net
                // income, clamped to between 0 and line5820Limit.
                foreach (DataRow r in engMgr.DataCache.FS5List.Rows)
                {
                    TaxDataRep.FS5ListRow row = r as TaxDataRep.FS5ListRow;
                    if (row == null)
                    {
                        continue;
                    }
                    if (!row.IsFirstNameNull() && !row.IsLastNameNull())
                    {
                        if (row.FirstName.Length != 0 && row.LastName.Length != 0)
                        {
                            // FindT778Index returns a 1-based position; the dependant table is
                            // read at position minus one.
                            int index = FindT778Index(row.FirstName, row.LastName);
                            q.Line5820_2 = engMgr.GetValue(engMgr.DataCache.Dependant, "L5020", index - 1);
                            q.Line5820_4 = 0;
                            try
                            {
                                if (row.FirstName.Equals(fs.L305FN) && row.LastName.Equals(fs.L305LN))
                                {
                                    q.Line5820_4 = q.Line5816_3;
                                }
                            }
                            catch (Exception)
                            {
                            }
                            dbTemp = q.Line5820_1 - q.Line5820_2;
                            dbTemp = (dbTemp > line5820Limit) ? line5820Limit : dbTemp;
                            q.Line5820_3 = dbTemp < 0 ? 0 : dbTemp;
                            dbTemp = q.Line5820_3 - q.Line5820_4;
                            q.Line5820_5 += dbTemp < 0 ? 0 : dbTemp;
                        }
                    }
                }
                if (b)
                {
                    q.Line5820_5 = DolMultiply(q.Line5820_5, iSplit2);
                }
            }
            catch (Exception)
            {
            }

            try
            {
                string sraEF = GetString(global::A.FI.M(16492), global::A.FI.M(12562));
                if (sraEF.Equals(global::A.FI.M(3044)))
                {
                    // Kept only when the flag equals the expected code and the filer is under 18;
                    // otherwise all three are zeroed.
                    if (UserAge() < 18)
                    {
                        dbTemp = q.Line5844_2 - q.Line5844_3;
                        q.Line5844_4 = dbTemp < 0 ? 0 : dbTemp;
                        dbTemp = q.Line5844_1 - q.Line5844_4;
                        q.Line5844_5 = dbTemp < 0 ? 0 : dbTemp;
                    }
                    else
                    {
                        q.Line5844_2 = q.Line5844_4 = q.Line5844_5 = 0;
                    }
                }
                else
                {
                    q.Line5844_2 = q.Line5844_4 = q.Line5844_5 = 0;
                }
            }
            catch (Exception)
            {
            }
            ProcessLine5848(q);

            double dbEIC0 = PoliticalContribution;
            // Clears the 3 x 6 grid before a tier is chosen, so no values from an earlier run stay
            // behind.
            for (int i = 1; i < 4; i++)
            {
                for (int j = 1; j < 7; j++)
                {
                    q["Line20_" + i + "_" + j] = 0d;
                }
            }
            // The contribution falls in exactly one of four tiers; each branch returns, so only
            // that tier's fields are set.
            if (dbEIC0 <= politicalContib.col22)
            {
                q.Line20_1_1 = dbEIC0;
                q.Line20_1_2 = politicalContib.col12;
                q.Line20_1_3 = q.Line20_1_1 - q.Line20_1_2;
                q.Line20_1_4 = q.Line20_1_3 * politicalContib.col14;
                q.Line20_1_5 = politicalContib.col16;
                q.Line20 = q.Line20_1_6 = q.Line20_1_4 + q.Line20_1_5;
                return;
            }
            if (dbEIC0 > politicalContib.col22 && dbEIC0 <= politicalContib.col32)
            {
                q.Line20_2_1 = dbEIC0;
                q.Line20_2_2 = politicalContib.col22;
                q.Line20_2_3 = q.Line20_2_1 - q.Line20_2_2;
                q.Line20_2_4 = q.Line20_2_3 * politicalContib.col24;
                q.Line20_2_5 = politicalContib.col26;
                q.Line20 = q.Line20_2_6 = q.Line20_2_4 + q.Line20_2_5;
                return;
            }
            else if (dbEIC0 > politicalContib.col32 && dbEIC0 <= politicalContib.limitcontrib)
            {
                q.Line20_3_1 = dbEIC0;
                q.Line20_3_2 = politicalContib.col32;
                q.Line20_3_3 = q.Line20_3_1 - q.Line20_3_2;
                q.Line20_3_4 = q.Line20_3_3 * politicalContib.col34;
                q.Line20_3_5 = politicalContib.col36;
                q.Line20 = q.Line20_3_6 = q.Line20_3_4 + q.Line20_3_5;
                return;
            }
            // Above the contribution limit no rate applies; the credit is the flat claim limit.
            q.Line20 = politicalContib.limitclaim;
        }

        /// <summary>
        /// Virtual, so a subclass can change how lines 3 and 4 are derived from the months.
        /// </summary>
        protected virtual void ComputeS11Education(TaxDataRep.PS11Row row)
        {
            row.Line3 = row.Line3_1 * s11Value.line3Base;
            row.Line4 = row.Line4_1 * s11Value.line4Base;
        }

        /// <summary>
        /// The credit first uses the available amount (tax on taxable income less line 8,
        /// floored at 0) against line 1, then applies the rest to line 5.
        /// </summary>
        protected virtual void ProcessS11()
        {
            TaxDataRep.PS11Row qr = engMgr.DataCache.PS11.Rows[rowId] as TaxDataRep.PS11Row;
            TaxDataRep.UserSchedule11Row sr = engMgr.DataCache.UserSchedule11.Rows[rowId] as TaxDataRep.UserSchedule11Row;
            if (qr == null)
            {
                return;
            }
            qr.Line2 = sr.Line2;
            qr.Line3_1 = sr.Line3_1;
            qr.Line4_1 = sr.Line6_1;
            ComputeS11Education(qr);
            qr.Line5 = qr.Line2 + qr.Line3 + qr.Line4;
            qr.Line6 = qr.Line1 + qr.Line5;
            qr.Line7 = S11TaxOnTaxableIncome;
            qr.Line8 = S11Line8();
            double dbTemp = qr.Line7 - qr.Line8;
            qr.Line9 = dbTemp > 0 ? dbTemp : 0;
            qr.Line10 = qr.Line1 > qr.Line9 ? qr.Line9 : qr.Line1;
            dbTemp = qr.Line9 - qr.Line10;
            qr.Line11 = dbTemp > 0 ? dbTemp : 0;
            qr.Line12 = qr.Line11 > qr.Line5 ? qr.Line5 : qr.Line11;

            qr.Line13 = qr.Line10 + qr.Line12;
            qr.Line14 = qr.Line6;
            qr.Line15 = qr.Line13;
            dbTemp = qr.Line14 - qr.Line15;
            qr.Line16 = dbTemp > 0 ? dbTemp : 0;
            dbTemp = qr.Line5;
            // Line17 caps line 5 at the schedule 11 transfer limit.
            qr.Line17 = dbTemp > s11Value.line17Max ? s11Value.line17Max : dbTemp;
            qr.Line18 = qr.Line12;
            dbTemp = qr.Line17 - qr.Line18;
            qr.Line19 = dbTemp > 0 ? dbTemp : 0;
            dbTemp = DolMultiply(qr.Line19, ProrateBankRuptFactor);
            // Line20 is held to the scaled Line19 unless the manager allows overrides.
            if (!engMgr.AllowOverride)
            {
                if (qr.Line20 > dbTemp)
                {
                    qr.Line20 = dbTemp;
                }
            }
            qr.Line21 = Sub(qr.Line16, qr.Line20);
        }

        /// <summary>
        /// ProcessP428 is called once on each side of ProcessS11, so its last run sees the state
        /// ProcessS11 leaves. The worksheet comes before schedule 2, and ProcessP479 runs last.
        /// </summary>
        public override void ProcessProvincialTax()
        {
            ProcessWorkSheet();
            ProcessS2();
            ProcessP428();
            ProcessS11();
            ProcessP428();
            ProcessP479();
        }

        /// <summary>
        /// Line1 totals the attachments whose number exceeds 15; Line2 totals every attachment.
        /// Line3 is capped at 10000 before Line4 is applied.
        /// </summary>
        protected double ProcessS12()
        {
            TaxDataRep.FS12Row fs12 = engMgr.DataCache.FS12.Rows[rowId] as TaxDataRep.FS12Row;
            if (fs12 == null)
            {
                return 0;
            }
            double dbTemp = 0, dbTemp2 = 0;
            foreach (TaxDataRep.FS12AttRow att in engMgr.DataCache.FS12Att.Rows)
            {
                dbTemp = dbTemp + att.Amount;
                if (att.Weeks > 15)
                {
                    dbTemp2 = dbTemp2 + att.Amount;
                }
            }
            fs12.Line1 = dbTemp2;
            fs12.Line2 = dbTemp;
            fs12.Line3 = Sub(fs12.Line2, fs12.Line4);
            if (fs12.Line3 > 10000)
            {
                fs12.Line3 = 10000;
            }
            fs12.Line6 = Sub(fs12.Line3, fs12.Line5);
            return fs12.Line6;
        }

        /// <summary>
        /// Names that match none of the branches return false and trigger nothing. Every match is
        /// followed by ProcessP428 and ProcessT1206.
        /// </summary>
        public override bool HandleProvincialTax(string tableName)
        {
            bool handled = false;

            if (tableName == global::A.FI.M(15155))
            {
                ProcessWorkSheet();
                handled = true;
            }
            else if (tableName == global::A.FI.M(4862))
            {
                ProcessS2();
                handled = true;
            }
            else if (tableName == global::A.FI.M(5959))
            {
                ProcessS11();
                handled = true;
            }
            else if (tableName == global::A.FI.M(5051) || tableName == "sp_ca_child_fitness_eligible")
            {
                ProcessWorkSheet();
                ProcessP479();
                handled = true;
            }
            if (handled == true)
            {
                ProcessP428();
                ProcessT1206();
            }
            return handled;
        }

        /// <summary>Political contribution credit tiers (limits, rates and tier credits).</summary>
        protected struct PoliticalContributionType
        {
            public double limitcontrib;
            public double limitclaim;
            public double col12;
            public double col14;
            public double col16;
            public double col22;
            public double col24;
            public double col26;
            public double col32;
            public double col34;
            public double col36;
        }

        /// <summary>Schedule 2 limits: net income limit and the caps of lines 1 and 2.</summary>
        protected struct Schedule2Limits
        {
            public double netIncomeLimit;
            public double line1Limit;
            public double line2Limit;
        }

        /// <summary>Schedule 11 rates per month (lines 3 and 4) and the transfer limit (line 17).</summary>
        protected struct Schedule11Limits
        {
            public double line3Base;
            public double line4Base;
            public double line17Max;
        }
    }
}
