using System;
using System.Data;
using System.Collections.Specialized;
using ZenleRex.TaxEngine2014;
namespace ZenleRex.TaxEngine2014
{
    /// <summary>
    /// Provincial return calculator for the 2014 tax year; the constants below are credit base
    /// amounts, caps and income thresholds used when filling the provincial credit lines.
    /// </summary>
    public class AlbertaTaxProcessor : ProvincialTaxProcessor
    {
        /// <summary>
        /// The basic, spouse, dependant and personal-limit amounts share one value, so a change to
        /// the base amount has to be made in each field.
        /// </summary>
        private double basicAmount = 17787.0;
        private double spouseAmount = 17787.0;
        private double dependantAmount = 17787.0;
        /// <summary>
        /// Upper bound returned by CappedAmount; an input of 2000 becomes 1370, while 900 passes
        /// through unchanged.
        /// </summary>
        private double cappedLimit = 1370.0;

        /// <summary>
        /// Ceiling on the medical expense threshold line: 3% of the income figure, but never more
        /// than this value.
        /// </summary>
        private double medicalLimit = 2298.0;
        private double ageAmount = 4957.0;
        private double ageIncomeThreshold = 36898.0;
        private double personalAmountLimit = 17787.0;

        private double dependantIncomeThreshold = 17098.0;
        private double dependantIncomeLimit = 26667.0;
        private double disabilityAmount = 13720.0;

        /// <summary>
        /// Base-class rate and threshold fields are seeded here; the same figures appear in the
        /// private fields above, so both places must be changed together.
        /// </summary>
        public AlbertaTaxProcessor(TaxEngineManager owner, int index) : base(owner, index)
        {
            politicalContib.limitcontrib = 2300.0;
            politicalContib.limitclaim = 1000.0;
            politicalContib.col12 = 0.0;
            politicalContib.col14 = 0.75;
            politicalContib.col16 = 0.0;
            politicalContib.col22 = 200.0;
            politicalContib.col24 = 0.5;
            politicalContib.col26 = 150.0;
            politicalContib.col32 = 1100.0;
            politicalContib.col34 = 0.3333;
            politicalContib.col36 = 600.0;

            PWS.Line5808_5 = 0.15;

            line5820Limit = 10296.0;
            line5840Limit = 10296.0;

            PWS.Line5844_1 = 10296.0;
            PWS.Line5844_3 = 2808.0;
            PWS.Line5844_M1 = 13720.0;
            PWS.Line5844_M2 = 24016.0;
            PWS.Line5872_2M = 2298.0;
            // A very large value, which in effect leaves this limit without a practical ceiling.
            PWS.Line5872_3M = 100000000.0;

            s2Value.netIncomeLimit = 36898.0;
            s2Value.line1Limit = 4957.0;
            s2Value.line2Limit = 1370.0;

            s11Value.line3Base = 207.0;
            s11Value.line4Base = 691.0;
            s11Value.line17Max = 5000.0;

            userTaxResult.Line479 = 0.0;
        }

        /// <summary>
        /// Resets the form's text and amount fields and the row for this return before
        /// recalculation; an out-of-range row cast to the wrong type returns early, leaving the
        /// earlier resets in place.
        /// </summary>
        public override void ClearInputFields()
        {
            P428.L5833Over = "";
            P428.L5820Over = "";
            P428.L5840Over = "";
            P428.L5848Over = "";

            P428.Line46 = 0.0;
            P428.YQ = 0.0;
            P428.NC = 0.0;

            TaxDataRep.PS2Row taxRow =
                engMgr.DataCache.PS2.Rows[rowId] as TaxDataRep.PS2Row;

            if (taxRow == null)
            {
                return;
            }

            // Chained assignment zeroes every listed column in one statement.
            taxRow.Line1 = taxRow.Line2 = taxRow.Line3 = taxRow.Line4 = taxRow.Line6 = taxRow.Line7 = 0.0;
            taxRow.Line5 = taxRow.Line8 = taxRow.Line9 = 0.0;

            P479.Line40MB0 = 0.0;
            P479.Addr1 = "";
            P479.Addr2 = "";
            P479.Addr3 = "";

            // Line5860 writes through to P428.IB, so this also clears that field.
            Line5860 = 0.0;
            ClearT1163();
        }

        protected override double PWSLine5808_1
        {
            get
            {
                return this.ageAmount;
            }
        }

        protected override double PWSLine5808_3
        {
            get
            {
                return this.ageIncomeThreshold;
            }
        }

        protected override double PWSLine5816_1
        {
            get
            {
                return this.personalAmountLimit;
            }
        }

        protected override double PWSLine5820_1
        {
            get
            {
                return this.dependantIncomeThreshold;
            }
        }

        protected override double PWSLine5840_1
        {
            get
            {
                return this.dependantIncomeLimit;
            }
        }

        protected override double PWSLine5848_1
        {
            get
            {
                return this.disabilityAmount;
            }
        }

        public override void ClaimCredits(bool enabled)
        {
        }

        /// <summary>
        /// When userTaxableIncome.Line260 exceeds userFederalTax.S, the value is taken as 10% of P428.A instead of userTaxableIncome.Line260 itself.
        /// </summary>
        protected override double S11TaxOnTaxableIncome
        {
            get
            {
                if (userTaxableIncome.Line260 > userFederalTax.Line3_2)
                {
                    return DolMultiply(P428.A, 10.0);
                }

                return userTaxableIncome.Line260;
            }
        }

        protected override StringCollection NetfileErrors
        {
            get
            {
                StringCollection stringCollection = base.NetfileErrors;

                return stringCollection;
            }
        }

        public override double Line5860
        {
            get
            {
                return P428.Line20;
            }
            set
            {
                P428.Line20 = value;
            }
        }

        /// <summary>
        /// Adds a fixed 10 to whatever the base implementation returns.
        /// </summary>
        protected override double MarginalRate(double value)
        {
            double x = base.MarginalRate(value);
            double extra = 10.0;

            return extra + x;
        }

        /// <summary>
        /// Sums the numbered columns 6 to 17 plus two further lines and userFederalTax.Line317; ProcessP428's own total runs
        /// the numbered columns up to 19.
        /// </summary>
        protected override double S11Line8()
        {
            double x = 0;
            for (int index = 6; index <= 17; index++)
            {
                x += GetValue(global::A.FI.M(15155), "Line" + Convert.ToString(index));
            }

            x += GetValue(global::A.FI.M(15155), global::A.FI.M(38122));
            x += GetValue("RC269", global::A.FI.M(12977));

            x += userFederalTax.Line317;

            return x;
        }

        /// <summary>
        /// Only acts when engMgr.IsLinkedReturns is set; excluding writes 0 rather than leaving the previous value.
        /// </summary>
        protected override void InitS2Line2(bool include)
        {
            if (engMgr.IsLinkedReturns)
            {
                if (include)
                {
                    SetValue((System.Data.DataTable)engMgr.DataCache.PS2, global::A.FI.M(4869),
                        spouseEngMgr.GetValue((System.Data.DataTable)spouseEngMgr.DataCache.P428, global::A.FI.M(4422)));
                }
                else
                {
                    SetValue((System.Data.DataTable)engMgr.DataCache.PS2, global::A.FI.M(4869), 0.0);
                }
            }
        }

        protected override double SpS2Line1()
        {
            return spouseEngMgr.GetValue((DataTable)spouseEngMgr.DataCache.P428, global::A.FI.M(4661));
        }

        protected override double SpS2Line3()
        {
            return spouseEngMgr.GetValue((DataTable)spouseEngMgr.DataCache.P428, global::A.FI.M(3658));
        }

        protected override double SpS2Line6()
        {
            return spouseEngMgr.GetValue((DataTable)spouseEngMgr.DataCache.UserTaxableIncome, global::A.FI.M(12168));
        }

        protected override double SpS2Line7()
        {
            return spouseEngMgr.GetValue((DataTable)spouseEngMgr.DataCache.P428, global::A.FI.M(4535)) + spouseEngMgr.GetValue(
                (DataTable)spouseEngMgr.DataCache.P428, global::A.FI.M(4037)) +
                spouseEngMgr.GetValue((DataTable)spouseEngMgr.DataCache.P428, global::A.FI.M(4546)) +
                spouseEngMgr.GetValue((DataTable)spouseEngMgr.DataCache.P428, global::A.FI.M(4672)) +
                spouseEngMgr.GetValue((DataTable)spouseEngMgr.DataCache.P428, global::A.FI.M(38122)) +
                spouseEngMgr.GetValue((DataTable)spouseEngMgr.DataCache.P428, global::A.FI.M(4513)) +
                spouseEngMgr.GetValue((DataTable)spouseEngMgr.DataCache.UserFederalTax, global::A.FI.M(14385)) +
                spouseEngMgr.GetValue((DataTable)spouseEngMgr.DataCache.RC269, global::A.FI.M(12977));
        }

        public override void ClaimProvSpousalCredits(bool enabled)
        {
        }

        public override string ProvSymbol
        {
            get
            {
                return global::A.FI.M(7018);
            }
        }

        protected override string ProvNetfile
        {
            get
            {
                return global::A.FI.M(1213287);
            }
        }

        protected override double AdoptionExpenseMax
        {
            get
            {
                return TaxGlobalContants.AdoptionExpABMax;
            }
        }

        protected override double T1206LineCol2
        {
            get
            {
                return 0.1;
            }
        }

        protected override double T1206LineCol3
        {
            set
            {
                P428.KK = value;
            }
        }

        protected override double T1206LineCol4
        {
            get
            {
                return 0.1;
            }
        }

        protected override double T1206LineCol5
        {
            get
            {
                return 0.031;
            }
        }

        protected override double T1206LineCol6
        {
            get
            {
                return P428.Line42;
            }
        }

        protected override double T1206LineCol7
        {
            get
            {
                return P428.Line51;
            }
        }

        protected override double RC359_PROV_PER
        {
            get
            {
                return 39.0;
            }
        }

        /// <summary>
        /// Returns userFederalTax.Line314 limited to cappedLimit.
        /// </summary>
        private double CappedAmount()
        {
            double x = userFederalTax.Line314;
            if (x <= this.cappedLimit)
            {
                return x;
            }

            return this.cappedLimit;
        }

        /// <summary>
        /// A positive P428.Polit takes priority; otherwise P428.GC is used, including when P428.Polit is zero
        /// or negative.
        /// </summary>
        protected override double PoliticalContribution
        {
            get
            {
                if (P428.Polit > 0.0)
                {
                    return P428.Polit;
                }

                return P428.Line46;
            }
        }

        protected override void ProcessP479()
        {
            userTaxResult.Line479 = 0.0;
        }

        /// <summary>
        /// Main calculation. Steps run in order because later lines read earlier totals: credits,
        /// then the summed credit base, then the tax reductions, and finally the net payable.
        /// </summary>
        protected override void ProcessP428()
        {
            TaxDataRep.P428Row taxRow = engMgr.DataCache.P428.Rows[rowId] as TaxDataRep.P428Row;

            if (taxRow == null)
            {
                return;
            }

            double amount = 0;

            userTaxResult.Line479 = 0.0;
            taxRow.Line1 = userTaxableIncome.Line260;
            // The credit rate is 10% of the amount on line B.
            taxRow.A = taxRow.Line1 * 0.1;
            float rate = ProrateFactor;
            P428.Line6 = DolMultiply(this.basicAmount, rate);

            taxRow.AK = taxRow.A + taxRow.KK;

            taxRow.Line7 = PWS.Line5808_7;
            bool prorated = engMgr.IsBankrupt;

            // For a non-prorated return the spouse amount is scaled by the rate; for a prorated
            // one the full amount is used here and the result is scaled after the reduction by the
            // spouse's income.
            if (!prorated)
            {
                P428.DZ = DolMultiply(this.spouseAmount, rate);
            }
            else
            {
                P428.DZ = this.spouseAmount;
            }
            if (IsMaried)
            {
                taxRow.FZ = userFederalTax.Line303_4;
                taxRow.Line8 = Sub(taxRow.DZ, taxRow.FZ);
                if (prorated)
                {
                    taxRow.Line8 = DolMultiply(taxRow.Line8, rate);
                }

                // Clears the spouse credit when ClaimSpouseAmount is false, even after it has been computed.
                if (!ClaimSpouseAmount)
                {
                    taxRow.Line8 = 0.0;
                }

            }
            else
            {
                taxRow.Line8 = taxRow.FZ = 0.0;
            }

            taxRow.OZ = DolMultiply(this.dependantAmount, rate);

            if (GetString(global::A.FI.M(3422), global::A.FI.M(7566)).Length != 0)
            {
                if (CanClainEligibleDependant)
                {
                    taxRow.WZ = GetValue(global::A.FI.M(3422), global::A.FI.M(3429));
                    taxRow.Line9 = Sub(taxRow.OZ, taxRow.WZ);
                }
                else
                {
                    taxRow.Line9 = taxRow.WZ = 0.0;
                }
            }
            else
            {
                taxRow.Line9 = taxRow.WZ = 0.0;
            }

            // Only the larger of the spouse and dependant credits is kept; when they are equal the
            // dependant line is the one cleared.
            if (taxRow.Line9 > taxRow.Line8)
            {
                taxRow.Line8 = 0.0;
            }
            else
            {
                taxRow.Line9 = 0.0;
            }

            // When the field has no manual value, it is replaced by the default if DblEqual rejects it;
            // a manual value is only lowered to the default when it exceeds it and engMgr.AllowOverride is false.
            if (!IsChecked(taxRow, "Line13PH"))
            {
                if (!DblEqual(taxRow.Line10, PWS.Line5820_5))
                {
                    taxRow.Line10 = PWS.Line5820_5;
                }
            }
            else
            {
                if (taxRow.Line10 > PWS.Line5820_5 && !engMgr.AllowOverride)
                {
                    taxRow.Line10 = PWS.Line5820_5;
                }
            }

            taxRow.Line11 = userFederalTax.Line308;
            taxRow.Line12 = userFederalTax.Line310;
            taxRow.Line13 = userFederalTax.Line312;
            taxRow.Line14 = this.CappedAmount();

            if (!IsChecked(taxRow, "Line18PH"))
            {
                if (!DblEqual(taxRow.Line15, PWS.Line5840_5))
                {
                    taxRow.Line15 = PWS.Line5840_5;
                }
            }
            else
            {
                if (taxRow.Line15 > PWS.Line5840_5)
                {
                    if (!engMgr.AllowOverride)
                    {
                        taxRow.Line15 = PWS.Line5840_5;
                    }
                }
            }

            // Under 18 the line is the input amount plus PWS.Line5844_M1, capped at PWS.Line5844_M2; for example 15000
            // + 13720 = 28720 is capped to 24016. From 18 on, PWS.Line5844_M1 is given whenever userFederalTax.Line316 is
            // positive.
            if (UserAge() < 18)
            {
                amount = GetValue(global::A.FI.M(17374), global::A.FI.M(41329));
                if (amount > 0)
                {
                    amount += PWS.Line5844_M1;
                    if (amount > PWS.Line5844_M2)
                    {
                        taxRow.Line16 = PWS.Line5844_M2;
                    }
                    else
                    {
                        taxRow.Line16 = amount;
                    }
                }
                else
                {
                    taxRow.Line16 = 0.0;
                }
            }
            else
            {
                if (userFederalTax.Line316 > 0)
                {
                    taxRow.Line16 = PWS.Line5844_M1;
                }
                else
                {
                    taxRow.Line16 = 0.0;
                }
            }

            taxRow.Line16 = DolMultiply(taxRow.Line16, ProrateBankRuptFactor);

            if (!IsChecked(taxRow, "Line20PH"))
            {
                if (!DblEqual(taxRow.Line17, PWS.Line5848_9))
                {
                    taxRow.Line17 = PWS.Line5848_9;
                }
            }
            else
            {
                if (taxRow.Line17 > PWS.Line5848_9)
                {
                    if (!engMgr.AllowOverride)
                    {
                        taxRow.Line17 = PWS.Line5848_9;
                    }
                }
            }

            taxRow.Line18 = userFederalTax.Line319;
            taxRow.Line22 = userFederalTax.Line330;
            taxRow.Line19 = GetValue("RC310", global::A.FI.M(4672));
            taxRow.Line21 = DolMultiply(GetValue(global::A.FI.M(4862), global::A.FI.M(7136)), (engMgr.IsBankrupt ? rate : 1.0));

            // Medical threshold is 3% of the income figure, capped at medicalLimit; for example 3%
            // of 90000 = 2700 is reduced to 2298.
            amount = DolMultiply(GetValue(global::A.FI.M(5609), global::A.FI.M(10851)), 0.03);
            taxRow.Line23 = amount > this.medicalLimit ? this.medicalLimit : amount;

            taxRow.Line24 = Sub(taxRow.Line22, taxRow.Line23);

            taxRow.Line25 = GetValue(global::A.FI.M(17374), global::A.FI.M(41698));
            taxRow.Line26 = taxRow.Line24 + taxRow.Line25;

            amount = 0;
            int index;

            for (index = 6; index <= 19; index++)
            {
                amount = amount + Convert.ToDouble(taxRow["Line" + index]);
            }

            amount += taxRow.L5860_1;
            amount += taxRow.Line21;
            amount += userFederalTax.Line317;

            // HQ is forced on while the SetL5833 calls run and restored in the finally block, so that
            // an exception cannot leave it set.
            bool previousFlag = engMgr.EnableInMemDbNotification;
            engMgr.EnableInMemDbNotification = true;

            try
            {
                // Recomputed unless the line has a manual value and IsMaried is true; with UZ set and
                // MyIncMoreSpInc false, the value is overwritten with zero.
                if (!IsChecked(taxRow, global::A.FI.M(38133)) || !IsMaried)
                {
                    SetL5833(taxRow, GetProvAdoptionExpenses());

                    if (engMgr.IsLinkedReturns)
                    {
                        if (!MyIncMoreSpInc)
                        {
                            SetL5833(taxRow, 0.0);
                        }
                    }
                }
            }
            finally
            {
                engMgr.EnableInMemDbNotification = previousFlag;
            }

            amount += taxRow.L5833;
            amount += taxRow.Line26;
            amount += GetValue("RC269", global::A.FI.M(12977));

            taxRow.Line27 = amount;
            // Non-refundable credits equal 10% of the summed base.
            taxRow.Line29 = DolMultiply(taxRow.Line27, 0.1);

            taxRow.Line28 = DolMultiply(GetValue("OPTIONS", global::A.FI.M(78865)), 0.1);
            // The two dividend lines use different rates, 10% and 21%.
            taxRow.Line30 = DolMultiply(GetValue("OPTIONS", global::A.FI.M(78880)), 0.21);

            taxRow.Line32 = taxRow.Line28 + taxRow.Line30;
            taxRow.Line33 = taxRow.Line29 + taxRow.Line32;
            amount = taxRow.AK - taxRow.Line33;
            // Tax after credits never goes negative.
            taxRow.Line34 = amount > 0 ? amount : 0;

            taxRow.Line35 = DoDividentTaxCredit(0.1, 0.031);

            taxRow.SQ = userNetFederalTax.Line426;
            taxRow.Line42 = DolMultiply(taxRow.SQ, 0.35);

            taxRow.TQ = userNetFederalTax.Line427;
            taxRow.Line37 = DolMultiply(taxRow.TQ, 0.35);

            taxRow.Line38 = taxRow.Line33 + taxRow.Line35 + taxRow.Line42 + taxRow.Line37;
            // Sub is used for every later subtraction, so each of the following results is produced
            // the same way.
            taxRow.Line39 = Sub(taxRow.AK, taxRow.Line38);

            if (Nzero(GetValue(global::A.FI.M(4630), global::A.FI.M(5560))))
            {
                taxRow.Line40_1 = Sub(GetValue(global::A.FI.M(4630), global::A.FI.M(65877)), GetValue(global::A.FI.M(4630), global::A.FI.M(65895)));
            }
            else
            {
                taxRow.Line40_1 = 0.0;
            }

            taxRow.Line40 = DolMultiply(taxRow.Line40_1, 0.35);
            taxRow.Line41 = taxRow.Line39 + taxRow.Line40;

            ProvincialForeignTax(taxRow.Line35 + taxRow.Line42 + taxRow.Line41);

            taxRow.Line42 = GetValue("T2209", global::A.FI.M(62981));
            taxRow.Line43 = Sub(taxRow.Line41, taxRow.Line42);

            // With a positive P428.Polit the amount goes to WC; otherwise WC is zero and the amount
            // goes to HC. HC is not reset in the first branch, so it keeps any earlier value.
            if (P428.Polit > 0)
            {
                taxRow.Line45 = PWS.Line20;
            }
            else
            {
                taxRow.Line45 = 0;
                taxRow.Line47 = PWS.Line20;
            }

            taxRow.Line48 = taxRow.Line45 + taxRow.Line47;
            taxRow.Line49 = Sub(taxRow.Line43, taxRow.Line48);
            taxRow.Line50 = DolMultiply(taxRow.NC, 0.1);

            taxRow.Line51 = Sub(taxRow.Line49, taxRow.Line50);

            // For filers aged 17 or under, ProcessT1206 runs in place of recording UC into userTaxResult.Line428.
            if (UserAge() <= 17)
            {
                ProcessT1206();
            }
            else
            {
                userTaxResult.Line428 = taxRow.Line51;
            }

            ProcessTaxResult();
        }

        /// <summary>
        /// A matching action triggers a full recalculation; any other action, including null, is
        /// passed to the base class.
        /// </summary>
        public override bool HandleProvincialTax(string action)
        {
            if (action != null && action == global::A.FI.M(26775))
            {
                ProcessP428();
                return true;
            }

            return base.HandleProvincialTax(action);
        }
    }
}
