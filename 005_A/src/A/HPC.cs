/*
 * Works out a bracketed amount, a set of capped credits and a family figure from per-person table
 * rows in base.L.RQ, picking each row by this.U, and overrides MSB with this code's own fixed
 * amounts, rates and form paths. NI sends each change key either to HP, which fills the P479 and
 * MB479A rows and ends in ZK.EK, or to AP, which fills the P428 row and ends in ZK.R, the value KP
 * returns. Inside both, the private Calculate helpers each fill one row and pass their capped
 * result onward through GK or WK fields that the next step reads, so the calls must stay in their
 * present order. VI and UI reset or toggle fields. FillDependantChildren and CountEligibleChildren
 * test the Dependant table in the same way.
 */
namespace A
{
    using System;
    using System.Collections.Specialized;
    using System.Data;
    using ZenleRex.TaxEngine2014;

    public class HPC : MSB
    {
        // Fields
        private bool syncCheckboxes = true;
        /// <summary>
        /// Scaled by IZK into form.GZ in AP. The same figure appears as DnAmount, but the two are
        /// separate fields, so changing one leaves the other as it is.
        /// </summary>
        private static double BasicAmount = 9134.0;
        /// <summary>
        /// Becomes form.EZ in AP. It is scaled by the IZK factor up front when not prorated, and
        /// used unscaled when prorated, because the scaling then happens after the subtraction.
        /// </summary>
        private static double SpouseAmount = 9134.0;
        /// <summary>
        /// Upper limit placed on form.VR in AP before it is taken from form.UR to give form.ZD.
        /// </summary>
        private static double VrLimit = 1800.0;
        /// <summary>
        /// These are returned unchanged by the CN, RN, DN, FN, YN and WN overrides. RnAmount and
        /// CnAmount repeat BR.K and BR.Z, and WnAmount repeats YK.VK, as the constructor sets them.
        /// They are separate copies, so an update must touch both places.
        /// </summary>
        private static double CnAmount = 3728.0;
        private static double RnAmount = 27749.0;
        private static double DnAmount = 9134.0;
        private static double FnAmount = 8720.0;
        private static double YnAmount = 15917.0;
        private static double WnAmount = 6180.0;

        // Methods
        public HPC(RMR K, int Z) :
            base(K, Z)
        {
            // Sets the base-class parameter groups after base(K, Z) has run, so these values
            // replace whatever the base constructor put there. None of them is read back in this
            // class except YK and BR in AP. The literal 1275 appears again in the MB479A day
            // proration in HP.
            ZR.K = 1275.0;
            ZR.Z = 650.0;
            ZR.B = 0.0;
            ZR.Q = 0.75;
            ZR.C = 0.0;
            ZR.R = 400.0;
            ZR.D = 0.5;
            ZR.O = 300.0;
            ZR.W = 750.0;
            ZR.M = 0.3333;
            ZR.A = 475.0;
            YK.D = 0.15;
            this.CR = 3605.0;
            this.DR = 3605.0;
            // YK.XZ (9785) equals YK.TK (3605) plus YK.VK (6180). AP uses VK as the add-on and XZ
            // as the ceiling for form.HB, so with these values the ceiling binds once YK.UK
            // exceeds 3605.
            YK.TK = 3605.0;
            YK.NK = 2112.0;
            YK.VK = 6180.0;
            YK.XZ = 9785.0;
            YK.SZ = 1728.0;
            YK.IZ = 100000000.0;
            // BR.B is the ceiling AP places on form.WB. BR.K and BR.Z duplicate the static
            // RnAmount and CnAmount.
            BR.K = 27749.0;
            BR.Z = 3728.0;
            BR.B = 1000.0;
            QR.K = 120.0;
            QR.Z = 400.0;
            QR.B = 5000.0;
            GK.LQ = 0.0;
        }

        /// <summary>
        /// Clears the GK and WK entry fields to empty, zero or fixed DER.Z values. Setting XT
        /// writes GK.UB through the property below. When the PS2 row for this.U exists, its amount
        /// fields are zeroed and YZK is called. When the row is missing, YZK is skipped.
        /// </summary>
        public override void VI()
        {
            GK.ZB = "";
            GK.LZ = "";
            GK.JZ = "";
            GK.UZ = "";
            GK.VC = 0;
            GK.ZR = 0;
            GK.QR = 0;
            GK.VR = 0.0;
            GK.RD = 0.0;
            WK.ZK = DER.Z(1213405);
            WK.BK = DER.Z(1213405);
            WK.QK = DER.Z(1213405);
            WK.CK = DER.Z(1213405);
            WK.TK = 0;
            WK.JK = 0;
            WK.KZ = 0.0;
            WK.FZ = 0.0;
            WK.OZ = 0.0;
            WK.WZ = 0.0;
            WK.ZB = 0.0;
            WK.YB = 0.0;
            WK.JB = 0.0;
            WK.KQ = 0.0;
            WK.ZQ = 0.0;
            WK.HB = 1.0;
            WK.SB = "";
            WK.V = "";
            WK.XK = "";
            WK.KK = "";
            WK.CQ = 0.0;
            this.XT = 0.0;
            TaxDataRep.CKQ row = base.L.RQ.PS2.Rows[this.U] as TaxDataRep.CKQ;
            if (row != null)
            {
                // Chained assignment: every listed column of the PS2 row gets 0.0 in one
                // statement.
                row.B = row.Q = row.C = row.R = row.O = row.W = 0.0;
                row.D = row.M = row.A = 0.0;
                this.YZK();
            }
        }

        /// <summary>
        /// This getter and the five below return the static amounts above, so they can be retuned
        /// in one place per value.
        /// </summary>
        protected override double CN
        {
            get
            {
                return CnAmount;
            }
        }

        protected override double RN
        {
            get
            {
                return RnAmount;
            }
        }

        protected override double DN
        {
            get
            {
                return DnAmount;
            }
        }

        protected override double FN
        {
            get
            {
                return FnAmount;
            }
        }

        protected override double YN
        {
            get
            {
                return YnAmount;
            }
        }

        protected override double WN
        {
            get
            {
                return WnAmount;
            }
        }

        /// <summary>
        /// Adds a percentage to the base result according to where GK.B falls against GK.N and
        /// GK.BK. At or below N it adds 10.8, at or below BK it adds 12.75, and above BK it adds
        /// 17.4, the same three tiers AP uses as 0.108, 0.1275 and 0.174. The "GK.B &gt; GK.N" part
        /// of the middle test always holds there, because the first branch has already taken values
        /// at or below N.
        /// </summary>
        protected override double II(double K)
        {
            double baseRate = base.II(K);
            double result = 0.0;
            if (GK.B <= GK.N)
            {
                result = 10.8;
            }
            else if (GK.B <= GK.BK && GK.B > GK.N)
            {
                result = 12.75;
            }
            else
            {
                result = 17.4;
            }
            return result + baseRate;
        }

        /// <summary>
        /// Stored in GK.UB rather than in a field of this class. VI's "this.XT = 0.0" therefore
        /// clears GK.UB.
        /// </summary>
        public override double XT
        {
            get
            {
                return GK.UB;
            }
            set
            {
                GK.UB = value;
            }
        }

        public override string WI
        {
            get
            {
                return "10";
            }
        }

        protected override string OI
        {
            get
            {
                return "forms/HPC/HPCState";
            }
        }

        /// <summary>
        /// The GK, ZK and JMR values that these getters pass back are filled by AP, HP and the base
        /// class. The getters return whatever the last calculation left there.
        /// </summary>
        protected override double IP
        {
            get
            {
                return GK.AD;
            }
        }

        /// <summary>
        /// Adds to the base message list. ZW is added when TJ(GK.HB) holds and either WK.TK or the
        /// MB428A row's U is zero. BW is added when NJ(GK.BB) and TJ(XK.NZ) both hold. The MB428A
        /// row is read through "as", so its U is only reached when TJ(GK.HB) holds and WK.TK is
        /// non-zero.
        /// </summary>
        protected override StringCollection RI
        {
            get
            {
                TaxDataRep.KXQ benefit = base.L.RQ.MB428A.Rows[this.U] as TaxDataRep.KXQ;
                StringCollection text = base.RI;
                if (this.TJ(GK.HB) && (WK.TK == 0 || benefit.U == 0))
                {
                    text.Add(WPC.W(YPC.ZW));
                }
                if (this.NJ(GK.BB) && this.TJ(XK.NZ))
                {
                    text.Add(WPC.W(YPC.BW));
                }
                return text;
            }
        }

        protected override double ZN
        {
            get
            {
                return this.JMR.B;
            }
        }

        /// <summary>
        /// Adds the base class's second message list to five checks against the MB479A and MBT4164
        /// rows and CK totals. Each check is independent, so several messages can be added in one
        /// call. The MBT1256_2 row read into drow is not used by any check.
        /// </summary>
        protected override StringCollection CI
        {
            get
            {
                TaxDataRep.ZXQ schedule = base.L.RQ.MB479A.Rows[this.U] as TaxDataRep.ZXQ;
                TaxDataRep.YXQ form4164 = base.L.RQ.MBT4164.Rows[this.U] as TaxDataRep.YXQ;
                DataRow drow = base.L.RQ.MBT1256_2.Rows[this.U];
                StringCollection text = base.CI;
                if (this.TJ(schedule.L) && this.TJ(GK.GD))
                {
                    text.Add(WPC.W(YPC.CH));
                }
                // Compares schedule.L with RK.Q directly. HP later derives schedule.U from the
                // same schedule.L.
                if (schedule.L > RK.Q)
                {
                    text.Add(WPC.W(YPC.KH));
                }
                // Tests the sum CK.ZK + CK.AK + CK.PK as one value, not each term on its own.
                if (this.TJ(WK.DQ) && this.NJ(CK.ZK + CK.AK + CK.PK))
                {
                    text.Add(WPC.W(YPC.ZH));
                }
                if (schedule.BK > 0.0 && (this.NJ(CK.ZK) && this.NJ(CK.VK)))
                {
                    text.Add(WPC.W(YPC.BH));
                }
                if (form4164.Q > 0.0 && this.NJ(CK.VK))
                {
                    text.Add(WPC.W(YPC.QH));
                }
                return text;
            }
        }

        /// <summary>
        /// Answers from the "w2" key on WK, the same key HP tests on the P479 row when it decides
        /// between filling and zeroing its credit lines.
        /// </summary>
        protected override bool DI
        {
            get
            {
                return this.XV(WK, "w2");
            }
        }

        /// <summary>
        /// Picks one of two DER.Z values for WK.ZK from the flag. UI and HP set the P479 fields
        /// from the same pair of DER.Z calls.
        /// </summary>
        public override void PI(bool K)
        {
            if (K)
            {
                WK.ZK = DER.Z(3044);
            }
            else
            {
                WK.ZK = DER.Z(6685);
            }
        }

        /// <summary>
        /// Equals the top-tier rate AP uses for form.CK and form.EQ. The value is written twice, so
        /// a change must touch both.
        /// </summary>
        protected override double TT
        {
            get
            {
                return 0.174;
            }
        }

        protected override double LT
        {
            set
            {
                GK.LQ = value;
            }
        }

        /// <summary>
        /// JT and VT return the same literals that AP passes directly to GDK. They are not linked,
        /// so changing one does not change the other.
        /// </summary>
        protected override double JT
        {
            get
            {
                return 0.08;
            }
        }

        protected override double VT
        {
            get
            {
                return 0.0083;
            }
        }

        protected override double XP
        {
            get
            {
                return GK.BD;
            }
        }

        protected override double KP
        {
            get
            {
                return ZK.R;
            }
        }

        protected override double WT
        {
            get
            {
                return 46.4;
            }
        }

        protected override double PP()
        {
            return KZK.SC(KZK.RQ.P428, "V35");
        }

        protected override double NP()
        {
            return KZK.SC(KZK.RQ.P428, "V28");
        }

        /// <summary>
        /// Uses the V31 line scaled by 9.25925925925926 only when the V5022 taxable value exceeds
        /// GK.N. At or below N the raw V5022 value is returned. 9.25925925925926 is 1 divided by
        /// 0.108, to the digits shown. EN below follows the same rule for BK.EK.
        /// </summary>
        protected override double JP()
        {
            double v = KZK.SC(KZK.RQ.UserTaxableIncome, "V5022");
            if (v > GK.N)
            {
                return this.LU(KZK.SC(KZK.RQ.P428, "V31"), 9.25925925925926);
            }
            return v;
        }

        /// <summary>
        /// Adds the P428 lines, two user federal-tax lines and one RC269 line, each read through
        /// KZK.SC. Keys built from DER.Z are looked up the same way as the literal ones.
        /// </summary>
        protected override double UP()
        {
            return KZK.SC(KZK.RQ.P428, DER.Z(7136)) + KZK.SC(KZK.RQ.P428, "V29") + KZK.SC(KZK.RQ.P428, "V26") + KZK.SC(KZK.RQ.P428, "V27") + KZK.SC(KZK.RQ.P428, "V61A") + KZK.SC(KZK.RQ.P428, "V61B") + KZK.SC(KZK.RQ.P428, "V43") + KZK.SC(KZK.RQ.UserFederalTax, "V5033") + KZK.SC(KZK.RQ.UserFederalTax, "V25") + KZK.SC(KZK.RQ.RC269, DER.Z(12977));
        }

        /// <summary>
        /// Sets the four P479 fields ZK, BK, QK and CK together. When neither SD nor PD holds, the
        /// choice follows the row's own "w25" key and U is set to the opposite value. Otherwise the
        /// caller's K decides and U is left untouched.
        /// </summary>
        public override void UI(bool K)
        {
            TaxDataRep.JXQ form = base.L.RQ.P479.Rows[this.U] as TaxDataRep.JXQ;
            if (!form.SD() && !form.PD())
            {
                if (this.XV(form, "w25"))
                {
                    form.ZK = DER.Z(3044);
                    form.BK = DER.Z(3044);
                    form.QK = DER.Z(3044);
                    form.CK = DER.Z(3044);
                    form.U = DER.Z(6685);
                }
                else
                {
                    form.ZK = DER.Z(1213405);
                    form.BK = DER.Z(1213405);
                    form.QK = DER.Z(1213405);
                    form.CK = DER.Z(1213405);
                    form.U = DER.Z(3044);
                }
            }
            else if (K)
            {
                form.ZK = DER.Z(3044);
                form.BK = DER.Z(3044);
                form.QK = DER.Z(3044);
                form.CK = DER.Z(3044);
            }
            else
            {
                form.ZK = DER.Z(1213405);
                form.BK = DER.Z(1213405);
                form.QK = DER.Z(1213405);
                form.CK = DER.Z(1213405);
            }
        }

        /// <summary>
        /// Adds the V30 lines whose keys are the DER.Z(7548) prefix followed by 9 through 20,
        /// inclusive. It then adds GK.KB, GK.BB, the V7 lookup and two XK amounts. AP adds XK.YZ,
        /// XK.SQ and the same V7 lookup into its own total.
        /// </summary>
        protected override double MN()
        {
            double result = 0.0;
            for (int count = 9; count <= 20; count++)
            {
                result += this.HJ("V30", DER.Z(7548) + Convert.ToString(count));
            }
            result += GK.KB;
            result += GK.BB;
            result += this.HJ("V7", DER.Z(12977));
            result += XK.YZ;
            result += XK.SQ;
            return result;
        }

        /// <summary>
        /// Applies the same cut-off as JP. Above GK.N it returns GK.NQ scaled by 9.25925925925926.
        /// At or below N it returns BK.EK itself.
        /// </summary>
        protected override double EN
        {
            get
            {
                if (BK.EK > GK.N)
                {
                    return this.LU(GK.NQ, 9.25925925925926);
                }
                return BK.EK;
            }
        }

        /// <summary>
        /// Builds the MB428A row and stores the final figure in GK.CB, which AP adds to its total
        /// right after calling this. Six flat items are filled: Q always, and R, O, W, M and A on
        /// their own conditions. Three count-based items, S, N and L, come from U, V and XK with
        /// 2752. All nine are summed into KK, and an amount derived from V.YZ at 0.09 is taken away
        /// through PU to give BK. BK is then scaled by IZK. When the row is missing, GK.CB keeps
        /// its earlier value.
        /// </summary>
        private void CalculateFamilyTaxBenefit()
        {
            TaxDataRep.KXQ benefit = base.L.RQ.MB428A.Rows[this.U] as TaxDataRep.KXQ;
            if (benefit != null)
            {
                benefit.Q = 2065.0;
                // R is the only item that needs JU. Within that, either the row's "s93" key or
                // TJ(GK.IZ) is enough.
                if (this.JU && (this.XV(benefit, "s93") || this.TJ(GK.IZ)))
                {
                    benefit.R = 2065.0;
                }
                else
                {
                    benefit.R = 0.0;
                }
                if (this.ET)
                {
                    benefit.O = 2065.0;
                }
                else
                {
                    benefit.O = 0.0;
                }
                // Uses the same 65 cut-off on OJ() that HP uses for its age-based lines.
                if (this.OJ() >= 65)
                {
                    benefit.W = 2065.0;
                }
                else
                {
                    benefit.W = 0.0;
                }
                // M needs the "s41" lookup to be positive and strictly above the "s40" lookup.
                // Equal values give 0.
                double amount = this.EU("s44", "s41");
                if (amount > 0.0 && amount > this.EU("s44", "s40"))
                {
                    benefit.M = 2065.0;
                }
                else
                {
                    benefit.M = 0.0;
                }
                // The amount fetched here is only tested for being positive. The comparison that
                // decides A uses two other "s44" lookups.
                amount = this.EU("s44", "s45");
                if (amount > 0.0 && this.EU("s44", DER.Z(7136)) > this.EU("s44", "s34"))
                {
                    benefit.A = 2752.0;
                }
                else
                {
                    benefit.A = 0.0;
                }
                // The child count is refreshed only when L.UZ is set. Otherwise benefit.XK keeps
                // whatever was stored before, and L is computed from it.
                if (base.L.UZ)
                {
                    this.CountEligibleChildren(benefit);
                }
                benefit.S = this.LU(benefit.U, 2752.0);
                benefit.N = this.LU(benefit.V, 2752.0);
                benefit.L = this.LU(benefit.XK, 2752.0);
                // Adds the nine items in order. Any item whose condition failed contributes 0.
                benefit.KK = (((((((benefit.Q + benefit.R) + benefit.O) + benefit.W) + benefit.M) + benefit.A) + benefit.S) + benefit.N) + benefit.L;
                // Adds QK.AK to the base only when L.TZ is set. HP makes the same adjustment to
                // form.N under the same flag.
                double x = this.V.YZ;
                if (this.L.TZ)
                {
                    x += this.QK.AK;
                }
                benefit.ZK = this.LU(x, 0.09);
                benefit.BK = this.PU(benefit.KK, benefit.ZK);
                // The IZK scaling is applied after the subtraction, so the 0.09 amount is scaled
                // along with the total.
                benefit.BK *= this.IZK;
                GK.CB = benefit.BK;
            }
        }

        /// <summary>
        /// Fills the P428 row after GN. It zeroes the lines it recomputes and sets the tier breaks
        /// and the fixed amounts. It computes the tiered amount NQ, builds the amount total DQ
        /// together with the family figure, applies the rate lines, and then runs
        /// ApplyProvincialCredits twice: first with BD at zero, feeding YCK, and then with BD from
        /// the V4223 lookup. The second pass leaves ZK.R. Nothing is done when the P428 row is
        /// missing.
        /// </summary>
        protected override void AP()
        {
            this.GN();
            TaxDataRep.LXQ form = base.L.RQ.P428.Rows[this.U] as TaxDataRep.LXQ;
            if (form != null)
            {
                // Zeroes the fields named by the DER.Z(7548) prefix plus i_j, for i from 2 to 4
                // and j from 2 to 8 except 5. Stale values from the earlier pass therefore never
                // reach the sums below.
                for (int i = 2; i < 5; i++)
                {
                    for (int j = 2; j < 9; j++)
                    {
                        if (j != 5)
                        {
                            form[DER.Z(7548) + i + "_" + j] = 0.0;
                        }
                    }
                }
                // Tier breaks and base amounts. 3348 equals 31000 × 0.108, and 7938 equals 3348
                // plus (67000 − 31000) × 0.1275 = 3348 + 4590. Changing a break or a rate without
                // recomputing these two makes the tiers disagree at their edges.
                form.N = 31000.0;
                form.V = 3348.0;
                form.BK = 67000.0;
                form.RK = 7938.0;
                // divisor stays 1 unless L.TZ is set, so only form.TZ and the spouse lines react
                // to proration. factor is always taken from IZK.
                bool prorated = this.L.TZ;
                double divisor = 1.0;
                double factor = 1.0;
                if (prorated)
                {
                    divisor = this.SZK;
                }
                factor = this.IZK;
                form.GZ = this.LU(HPC.BasicAmount, factor);
                double x = 0.0;
                form.B = this.BK.EK;
                form.MZ = this.YK.W;
                form.TZ = this.YK.N;
                form.TZ = this.LU(form.TZ, divisor);
                // Same pattern for PZ, GB and IB. When the row's own key (V48, VV1, V12) is set,
                // the entered value is kept but held to the YK limit, unless L.CQ is set. Without
                // the key, the YK value replaces the entry unless UJ accepts the pair.
                if (this.XV(form, "V48"))
                {
                    if (form.PZ > this.YK.ZK && !this.L.CQ)
                    {
                        form.PZ = this.YK.ZK;
                    }
                }
                else if (!this.UJ(form.PZ, this.YK.ZK))
                {
                    form.PZ = this.YK.ZK;
                }
                if (this.XV(form, "VV1"))
                {
                    if (form.GB > this.YK.HK && !this.L.CQ)
                    {
                        form.GB = this.YK.HK;
                    }
                }
                else if (!this.UJ(form.GB, this.YK.HK))
                {
                    form.GB = this.YK.HK;
                }
                // For OJ() under 18, HB is YK.UK plus YK.VK, held to YK.XZ. With the constructor's
                // values, UK 2000 gives 8180, while UK 5000 gives 11180, which is cut to 9785. A
                // zero or negative UK gives 0. From 18 up, HB is YK.VK only when XK.KB is
                // positive.
                if (this.OJ() < 18)
                {
                    x = this.YK.UK;
                    if (x > 0.0)
                    {
                        x += this.YK.VK;
                        form.HB = ((x > this.YK.XZ) ? this.YK.XZ : x);
                    }
                    else
                    {
                        form.HB = 0.0;
                    }
                }
                else if (this.XK.KB > 0.0)
                {
                    form.HB = this.YK.VK;
                }
                else
                {
                    form.HB = 0.0;
                }
                // Applied to every branch above, including the capped one, so the ceiling is
                // checked before this scaling.
                form.HB = this.LU(form.HB, this.SZK);
                if (this.XV(form, "V12"))
                {
                    if (form.IB > this.YK.GZ && !this.L.CQ)
                    {
                        form.IB = this.YK.GZ;
                    }
                }
                else if (!this.UJ(form.IB, this.YK.GZ))
                {
                    form.IB = this.YK.GZ;
                }
                form.QQ = this.YK.HZ;
                form.FB = this.XK.RZ;
                form.YB = this.XK.DZ;
                form.OB = this.XK.FZ;
                form.WB = this.XK.VZ;
                if (form.WB > this.BR.B)
                {
                    form.WB = this.BR.B;
                }
                form.PB = this.XK.QB;
                form.JB = this.HJ(this.L.RQ.PS11, "SeniorityAward");
                // The PS2 lookup is scaled by factor only when prorated. Otherwise LU is called
                // with 1.0.
                form.XQ = this.LU(this.HJ(this.L.RQ.PS2, DER.Z(7136)), this.L.TZ ? factor : 1.0);
                form.WQ = this.HJ(this.L.RQ.UserSchedule9, "UserSchedule9_107");
                form.MQ = this.HJ(this.L.RQ.UserSchedule9, "UserSchedule9_108");
                // Picks one tier from form.B. Example: B = 50000 lies between 31000 and 67000, so
                // L = 19000, U is LU(19000, 0.1275), and XK = U + 3348. Only the chosen tier's
                // lines are written. The others keep the zeros set above, and NQ always holds the
                // chosen result. The lowest tier works from C − R and adds W instead of a fixed
                // base.
                if (form.B <= form.N)
                {
                    form.C = form.B;
                    form.D = form.C - form.R;
                    form.O = this.LU(form.D, 0.108);
                    form.M = form.O + form.W;
                    form.NQ = form.M;
                }
                else if (form.B <= form.BK && form.B > form.N)
                {
                    form.S = form.B;
                    form.L = form.S - form.N;
                    form.U = this.LU(form.L, 0.1275);
                    form.XK = form.U + form.V;
                    form.NQ = form.XK;
                }
                else
                {
                    // Top tier, for B above 67000. The excess over BK is rated at 0.174 and the
                    // fixed 7938 is added.
                    form.ZK = form.B;
                    form.QK = form.ZK - form.BK;
                    form.CK = this.LU(form.QK, 0.174);
                    form.DK = form.CK + form.RK;
                    form.NQ = form.DK;
                }
                // When not prorated, SpouseAmount is scaled first and then reduced by AZ. When
                // prorated, the unscaled amount is reduced and IZ is scaled afterwards. HZ keeps
                // the unscaled difference in that case.
                if (!prorated)
                {
                    form.EZ = this.LU(HPC.SpouseAmount, factor);
                }
                else
                {
                    form.EZ = HPC.SpouseAmount;
                }
                if (this.JU)
                {
                    form.AZ = this.XK.IK;
                    form.HZ = (form.IZ = this.PU(form.EZ, form.AZ));
                    if (prorated)
                    {
                        form.IZ = this.LU(form.HZ, factor);
                    }
                    // Even with JU set, IZ is zeroed when SQ is false, while AZ and HZ keep their
                    // values.
                    if (!this.SQ)
                    {
                        form.IZ = 0.0;
                    }
                }
                else
                {
                    form.IZ = (form.AZ = (form.HZ = 0.0));
                }
                // Keeps at most one of TZ and IZ. TZ is dropped when it does not exceed IZ, or
                // when XK.PK ≤ XK.HK. Otherwise IZ is dropped. Example: TZ 5000 and IZ 3000 with
                // PK above HK keeps TZ and zeroes IZ.
                if (form.TZ <= form.IZ || this.XK.PK <= this.XK.HK)
                {
                    form.TZ = 0.0;
                }
                else
                {
                    form.IZ = 0.0;
                }
                // ZQ is the smaller of 3% of V.YZ and YK.SZ. With SZ = 1728, V.YZ 40000 gives
                // 1200, while 80000 gives 2400, which is held to 1728.
                double limit = this.YK.SZ;
                x = this.V.YZ * 0.03;
                form.ZQ = ((x < limit) ? x : limit);
                form.KQ = this.XK.WB;
                form.BQ = this.PU(form.KQ, form.ZQ);
                form.CQ = form.BQ + form.QQ;
                // L.HQ is forced true around the YDK calls and then restored from savedHQ. The
                // second YDK call, with 0, happens only when L.UZ is set and PQK is false.
                if (!this.XV(form, "V53") || !this.JU)
                {
                    bool savedHQ = this.L.HQ;
                    this.L.HQ = true;
                    this.YDK(form, this.ODK());
                    if (this.L.UZ && !this.PQK)
                    {
                        this.YDK(form, 0.0);
                    }
                    this.L.HQ = savedHQ;
                }
                // BB is taken from XK.NZ unless the row's "V45" key is set, in which case the
                // entered BB is kept.
                if (!this.XV(form, "V45"))
                {
                    form.BB = this.XK.NZ;
                }
                // Builds the amount total line by line. Each term is read after the lines above
                // have set it, so moving this block earlier would sum stale values.
                x = form.GZ;
                x += form.MZ;
                x += form.IZ;
                x += form.TZ;
                x += form.PZ;
                x += form.FB;
                x += form.YB;
                x += form.OB;
                x += form.KB;
                x += this.XK.YZ;
                x += this.XK.SQ;
                x += form.BB;
                x += form.WB;
                x += form.GB;
                x += form.HB;
                x += form.IB;
                x += form.PB;
                x += form.JB;
                x += form.RB;
                x += form.XQ;
                x += form.CQ;
                // Must run before form.CB is added. It writes its result to GK.CB and is called
                // here, not earlier, so the family calculation sees the form values set above.
                this.CalculateFamilyTaxBenefit();
                x += form.CB;
                x += this.HJ("V7", DER.Z(12977));
                form.DQ = x;
                // The total DQ and the WQ line are rated at 0.108 and the MQ line at 0.174, the
                // lowest and highest tier rates. IQ and VQ both receive the combined amount.
                form.OQ = this.LU(x, 0.108);
                form.GQ = this.LU(form.WQ, 0.108);
                form.EQ = this.LU(form.MQ, 0.174);
                form.HQ = form.GQ + form.EQ;
                form.IQ = (form.VQ = form.OQ + form.HQ);
                // LQ is what the LT setter writes into GK.LQ, which the constructor clears to 0.
                form.JQ = form.NQ + form.LQ;
                form.ZC = this.KK.O;
                form.DC = this.KK.W;
                // ZC and DC each contribute half, and together with KC and VQ they form OC, which
                // PU applies against JQ.
                form.KC = this.GDK(0.08, 0.0083);
                form.CC = this.LU(form.ZC, 0.5);
                form.FC = this.LU(form.DC, 0.5);
                form.OC = ((form.VQ + form.KC) + form.CC) + form.FC;
                form.WC = this.PU(form.JQ, form.OC);
                // MC is filled only when TJ holds for the V19 VV13 lookup. The same test below
                // decides whether YCK gets 0 or form.MD.
                if (this.TJ(this.HJ("V19", "VV13")))
                {
                    form.MC = this.PU(this.HJ("V19", "VV11"), this.HJ("V19", "VV13"));
                }
                else
                {
                    form.MC = 0.0;
                }
                form.GC = this.LU(form.MC, 0.5);
                form.HC = form.WC + form.GC;
                form.NR = this.YK.PZ;
                form.UR = this.PU(form.HC, form.NR);
                if (form.VR > HPC.VrLimit)
                {
                    form.VR = HPC.VrLimit;
                }
                form.ZD = this.PU(form.UR, form.VR);
                // BD is zeroed so that the first ApplyProvincialCredits pass runs without it. That
                // pass's MD goes to YCK. BD is then loaded from the V4223 lookup and the chain is
                // run again, so ZK.R and all capped credits end up reflecting the second pass.
                form.BD = 0.0;
                this.ApplyProvincialCredits(form);
                if (this.TJ(this.HJ("V19", "VV13")))
                {
                    this.YCK(0.0);
                }
                else
                {
                    this.YCK(form.MD);
                }
                form.BD = this.HJ("V4223", "V4221U");
                this.ApplyProvincialCredits(form);
                // The same under-18 test as the HB branch above (OJ() < 18).
                if (this.OJ() <= 17)
                {
                    this.ECK();
                }
                this.FillDependantChildren();
                this.JZK();
            }
        }

        /// <summary>
        /// Runs the credit chain from form.ZD down to ZK.R. The helpers are interleaved with the
        /// form lines: each one reads the GK field named like the form field just set (QD, DD, YD,
        /// WD, MD) and writes the GK field named like the one read next (RD, FD, OD, GD, ED).
        /// Reordering these steps changes what each credit is measured against.
        /// </summary>
        private void ApplyProvincialCredits(TaxDataRep.LXQ form)
        {
            form.QD = this.PU(form.ZD, form.BD);
            this.CalculateForm1256();
            // RD is held to 9000 here, matching the 9000 limit CalculateForm1256 puts on its own
            // total.
            if (form.RD > 9000.0)
            {
                form.RD = 9000.0;
            }
            form.DD = this.PU(form.QD, form.RD);
            this.CalculateForm1256Part1();
            // FD is held to 45000, while CalculateForm1256Part1 limits its own figure to 67500.
            // The tighter 45000 applies to the amount used here.
            if (form.FD > 45000.0)
            {
                form.FD = 45000.0;
            }
            form.YD = this.PU(form.DD, form.FD);
            this.CalculateForm1256Part2();
            form.WD = this.PU(form.YD, form.OD);
            this.CalculateForm1241();
            form.MD = this.PU(form.WD, form.GD);
            this.CalculateForm1005();
            this.ZK.R = this.PU(form.MD, form.ED);
        }

        /// <summary>
        /// Copies up to four dependants that pass the same tests as CountEligibleChildren into
        /// numbered MBDep slots, then clears any slots left unused. Example: with two matches,
        /// slots 1 and 2 are filled and slots 3 and 4 are set to "". Matches after the fourth are
        /// skipped. Nothing happens when the MBDep row is missing.
        /// </summary>
        private void FillDependantChildren()
        {
            TaxDataRep.BXQ dependants = base.L.RQ.MBDep.Rows[this.U] as TaxDataRep.BXQ;
            if (dependants != null)
            {
                int num = 1;
                
                foreach (DataRow row in base.L.RQ.Dependant.Rows)
                {
                    TaxDataRep.KVB dependant = row as TaxDataRep.KVB;
                    // C must be exactly 8 characters. It is split as four, two and two characters
                    // into the year, month and day slots, and only its first four characters are
                    // checked against RMR.Z.
                    if (!dependant.WZ() && dependant.C.Length == 8)
                    {
                        int birthYear = Convert.ToInt32(dependant.C.Substring(0, 4));
                        // RMR.Z minus the value in the first four characters must be 18 or less,
                        // and either NZ() holds or M is empty.
                        if (RMR.Z - birthYear <= 18 && num <= 4 && (dependant.NZ() || dependant.M.Length == 0))
                        {
                            string name = Convert.ToString(num++);
                            dependants["V31_name_fi" + name] = dependant.Q;
                            dependants["V30_year" + name] = dependant.C.Substring(0, 4);
                            dependants["V32_month" + name] = dependant.C.Substring(4, 2);
                            dependants["V33_day" + name] = dependant.C.Substring(6, 2);
                            // The relationship slot is left blank when SZ() holds, and the V34cb
                            // slot is left blank when BB() holds.
                            dependants["V16_relationship" + name] = (dependant.SZ() ? "" : dependant.O);
                            dependants["V34cb" + name] = ((dependant.BB() ? "" : dependant.L));
                        }
                    }
                }
                // num already points past the last filled slot, so this clears only the slots the
                // loop did not write.
                for (int i = num; i <= 4; i++)
                {
                    string text2 = Convert.ToString(i);
                    dependants["V31_name_fi" + text2] = "";
                    dependants["V30_year" + text2] = "";
                    dependants["V32_month" + text2] = "";
                    dependants["V33_day" + text2] = "";
                    dependants["V34cb" + text2] = "";
                    dependants["V16_relationship" + text2] = "";
                }
            }
        }

        /// <summary>
        /// Counts dependants that pass the FillDependantChildren tests, with no limit of four, into
        /// benefit.XK and WK.KZ. Both are zeroed first, so the early return leaves a count of 0.
        /// The early return happens when JU is set and the "s63" lookup does not exceed the "s7a"
        /// lookup.
        /// </summary>
        private void CountEligibleChildren(TaxDataRep.KXQ benefit)
        {
            double x = this.HJ("s63", "s76");
            double y = this.HJ("s7a", "s87");
            benefit.XK = 0;
            WK.KZ = 0.0;
            if (this.JU && x <= y)
            {
                return;
            }
            int num = 0;
            foreach (DataRow row in base.L.RQ.Dependant.Rows)
            {
                TaxDataRep.KVB dependant = row as TaxDataRep.KVB;
                if (!dependant.WZ() && dependant.C.Length == 8)
                {
                    int birthYear = Convert.ToInt32(dependant.C.Substring(0, 4));
                    if (RMR.Z - birthYear <= 18 && (dependant.NZ() || dependant.M.Length == 0))
                    {
                        num++;
                    }
                }
            }
            benefit.XK = num;
            WK.KZ = (double)num;
        }

        /// <summary>
        /// True when L.HZ is set, when QK.IK is "N" and AK's "ay" key is set, or when the V38A,
        /// V38B and V38C strings of WK are all empty and AK.HK is 1. HP zeroes the spouse income
        /// lines when this holds.
        /// </summary>
        private bool SkipSpouseIncome
        {
            get
            {
                return (this.L.HZ || (this.QK.IK.Equals("N") && this.XV(this.AK, "ay")) || (this.SJ(this.WK, "V38A").Length == 0 && this.SJ(this.WK, "V38B").Length == 0 && this.SJ(this.WK, "V38C").Length == 0 && this.AK.HK == 1));
            }
        }

        /// <summary>
        /// Fills the P479 row and then the MB479A row after GN. First it keeps the "w25" and "w2"
        /// boxes opposite to each other. It then builds the income lines, the fixed credit lines,
        /// the age-tested lines and the proration by HB, and adds the day-prorated MB479A amounts.
        /// The result is stored in ZK.EK. Nothing is done when the P479 row is missing.
        /// </summary>
        protected override void HP()
        {
            this.GN();
            TaxDataRep.JXQ form = base.L.RQ.P479.Rows[this.U] as TaxDataRep.JXQ;
            if (form != null)
            {
                // Runs only when L.UZ is set, JC is "1062" and UC names "w25" or "w2". Checking
                // one box sets the four P479 fields and pushes the other box to the opposite DER.Z
                // value through KZK.JQ.
                if (base.L.UZ && this.JC.Equals("1062"))
                {
                    if (this.UC.Equals("w25") || this.UC.Equals("w2"))
                    {
                        if (this.UC.Equals("w25") && this.XV(form, "w25"))
                        {
                            form.ZK = DER.Z(3044);
                            form.BK = DER.Z(3044);
                            form.QK = DER.Z(3044);
                            form.CK = DER.Z(3044);
                            if (this.syncCheckboxes)
                            {
                                this.syncCheckboxes = false;
                                this.KZK.JQ("1062", "w25", DER.Z(6685));
                                this.KZK.JQ("1062", "w2", DER.Z(3044));
                                this.syncCheckboxes = true;
                            }
                        }
                        else if (this.UC.Equals("w2") && this.XV(form, "w2"))
                        {
                            form.ZK = DER.Z(1213405);
                            form.BK = DER.Z(1213405);
                            form.QK = DER.Z(1213405);
                            form.CK = DER.Z(1213405);
                            if (this.syncCheckboxes)
                            {
                                this.syncCheckboxes = false;
                                this.KZK.JQ("1062", "w2", DER.Z(6685));
                                this.KZK.JQ("1062", "w25", DER.Z(3044));
                                this.syncCheckboxes = true;
                            }
                        }
                    }
                }
                // netIncome is V.YZ reduced through PU by SBK. It becomes form.B below.
                double netIncome = this.PU(this.V.YZ, this.SBK);
                bool excluded = false;
                // The spouse lines O, W, M, A and S are zeroed when SkipSpouseIncome holds or when
                // AK.HK is non-zero. excluded records this for the eligibility test further down.
                if (this.SkipSpouseIncome || this.AK.HK != 0)
                {
                    excluded = true;
                    form.O = 0.0;
                    form.W = 0.0;
                    form.M = 0.0;
                    form.A = 0.0;
                    form.S = 0.0;
                }
                else
                {
                    form.O = this.QK.BZ;
                    form.W = (double)this.QK.CZ + (double)this.QK.DZ;
                    form.M = form.O + form.W;
                    form.A = (double)this.QK.QZ + (double)this.QK.RZ;
                    form.S = this.PU(form.M, form.A);
                }
                // Chain of lines: C = B + Q, D = PU(C, R) and N = S + D. N is the income figure
                // that later drives QZ, TZ and the test against 23800.
                form.B = netIncome;
                form.Q = this.V.L + this.V.QZ;
                form.C = form.B + form.Q;
                form.R = CK.N + CK.BK;
                form.D = this.PU(form.C, form.R);
                form.N = form.S + form.D;
                float factor = this.IZK;
                // When JU is false and OJ() is under 19, L.JQ is called with "SP" on the "w2" key
                // before the "w2" test below, so any change it makes is seen by that test.
                if (!this.JU && this.OJ() < 19)
                {
                    this.L.JQ("1062", "w2", "SP");
                }
                // When the "w2" key is not set, the lines named by the DER.Z(7548) prefix plus 4
                // to 16 are zeroed instead, so form.DZ below reads whatever that zeroing left.
                if (this.XV(form, "w2"))
                {
                    form.YK = 195.0;
                    if (this.OJ() >= 65)
                    {
                        form.GK = 113.0;
                    }
                    else
                    {
                        form.GK = 0.0;
                    }
                    if (GK.TZ > 0.0)
                    {
                        form.IK = 195.0;
                    }
                    else
                    {
                        form.IK = 0.0;
                    }
                    // QK.IK of "M" or "W" qualifies directly. "N" qualifies only when AK's "ay"
                    // value is "Q". Any other value does not qualify.
                    bool qualifies;
                    if (this.QK.IK.Equals("M") || this.QK.IK.Equals("W"))
                    {
                        qualifies = true;
                    }
                    else if (this.QK.IK.Equals("N"))
                    {
                        qualifies = this.SJ(this.AK, "ay").Equals("Q");
                    }
                    else
                    {
                        qualifies = false;
                    }
                    bool spouseQualifies = qualifies;
                    // eligible also needs AK.HK to be 0, NJ on form.IK, and WDK to be false. Each
                    // of the spouse lines MK, EK and AK below additionally needs its own V25 key.
                    bool eligible = spouseQualifies && this.AK.HK == 0 && this.NJ(form.IK) && !this.WDK;
                    if (excluded && !spouseQualifies && this.NJ(GK.IZ))
                    {
                        eligible = false;
                    }
                    if (eligible && this.XV(form, "V25A"))
                    {
                        form.MK = 195.0;
                    }
                    else
                    {
                        form.MK = 0.0;
                    }
                    if (eligible && this.XV(form, "V25B") && this.WJ() >= 65)
                    {
                        form.EK = 113.0;
                    }
                    else
                    {
                        form.EK = 0.0;
                    }
                    // AK is 113 only when the V25C key is set. When L.UZ is set, it also needs
                    // Line32 of the federal worksheet to equal DER.Z(3044).
                    if (eligible && this.XV(form, "V25C"))
                    {
                        if (this.L.UZ && !this.KZK.UC(this.KZK.RQ.UserFedWorkSheet, "Line32").Equals(DER.Z(3044)))
                        {
                            form.AK = 0.0;
                        }
                        else
                        {
                            form.AK = 113.0;
                        }
                    }
                    else
                    {
                        form.AK = 0.0;
                    }
                    form.HK = ((form.MK + form.EK) + form.AK);
                    // Per-count amounts. Example: TK 2, JK 1 and KZ 3 give 226, 62 and 78, all of
                    // which are added into BZ together with the flat lines.
                    form.NK = form.TK * 113.0;
                    form.VK = (double)form.JK * 62.0;
                    form.XZ = (double)form.KZ * 26.0;
                    form.BZ = ((((form.YK + form.GK) + form.HK) + form.IK) + form.NK + form.VK + form.XZ);
                    // Applies the same L.TZ adjustment that CalculateFamilyTaxBenefit makes. It
                    // happens before QZ is taken from N.
                    if (this.L.TZ)
                    {
                        form.N += this.QK.AK;
                    }
                    form.QZ = this.LU(form.N, 0.01);
                    form.DZ = this.PU(form.BZ, form.QZ);
                }
                else
                {
                    for (int line = 4; line < 17; line++)
                    {
                        form[DER.Z(7548) + line] = 0.0;
                    }
                }
                form.WB = form.DZ;
                // A WZ above 700 is reset to 0 and an NR message is raised. Exactly 700 is kept.
                if (form.WZ > 700.0)
                {
                    form.WZ = 0.0;
                    this.L.NR(DPC.B, YPC.EK, "HS1056", "IN150");
                }
                form.YZ = this.LU(form.FZ, 0.2);
                form.GZ = form.YZ + form.OZ + form.WZ;
                form.MZ = 250.0;
                form.SZ = this.PU(form.GZ, form.MZ);
                form.IZ = 1100.0;
                int age = this.OJ();
                // Under 65, NZ is fixed at 700 and TZ and PZ are 0. From 65 up, NZ is PU(1100,
                // TZ), with TZ taken from N at 0.01, and the next test raises any result below 700
                // back to 700.
                if (age < 65)
                {
                    form.NZ = 700.0;
                    form.PZ = (form.TZ = 0.0);
                }
                else
                {
                    form.TZ = this.LU(form.N, 0.01);
                    form.PZ = (form.NZ = this.PU(form.IZ, form.TZ));
                }
                if (form.NZ < 700.0)
                {
                    form.NZ = 700.0;
                }
                form.LZ = ((form.SZ < form.NZ) ? form.SZ : form.NZ);
                form.XB = this.PU(form.LZ, form.WZ);
                // The income-tested part applies only from age 55, when GK's "V23AA" key is set
                // and KU accepts N against 23800. DB is the smallest of KB, VZ and RB. In every
                // other case all these lines are zeroed.
                if (age >= 55 && this.XV(GK, "V23AA") && this.KU(form.N, 23800.0))
                {
                    form.KB = this.GetIncomeTestedCredit(form);
                    form.BB = this.PU(form.ZB, 160.0);
                    form.VZ = this.PU(form.BB, form.JZ);
                    form.QB = form.SZ;
                    form.CB = form.LZ;
                    form.RB = this.PU(form.QB, form.CB);
                    double lower = (form.KB < form.VZ) ? form.KB : form.VZ;
                    form.DB = ((lower < form.RB) ? lower : form.RB);
                }
                else
                {
                    form.ZB = 0.0;
                    form.BB = (form.KB = (form.VZ = (form.QB = (form.CB = (form.RB = (form.DB = 0.0))))));
                }
                form.FB = form.XB + form.DB;
                form.OB = this.PU(form.FB, form.YB);
                form.GB = form.OB + form.WB;
                form.TB = 0.0;
                // When NJ(CK.CZ) holds, HB is forced to 1 and TB to 0. Otherwise TB shows HB as a
                // percentage: 1 gives 100, 0.75 gives 75, and NJ(HB) gives 101.
                if (this.NJ(CK.CZ))
                {
                    form.HB = 1.0;
                    form.SB = "";
                    form.TB = 0.0;
                }
                else if (form.HB == 1.0)
                {
                    form.TB = 100.0;
                }
                else if (this.NJ(form.HB))
                {
                    form.TB = 101.0;
                }
                else
                {
                    form.TB = form.HB * 100.0;
                }
                // PB scales the total by HB, so an HB of 1 leaves GB unchanged.
                form.PB = form.GB * form.HB;
                TaxDataRep.ZXQ schedule = base.L.RQ.MB479A.Rows[this.U] as TaxDataRep.ZXQ;
                // Any day count above 365 is reset to 0 before the proration.
                if (schedule.Q > 365)
                {
                    schedule.Q = 0;
                }
                if (schedule.D > 365)
                {
                    schedule.D = 0;
                }
                if (schedule.M > 365)
                {
                    schedule.M = 0;
                }
                // The cast to double keeps the fraction. For example, 73 days gives 73 / 365 ×
                // 1275 = 255. 1275 is written here as a literal, separate from the ZR.K set in the
                // constructor.
                schedule.C = (double)schedule.Q / 365.0 * 1275.0;
                schedule.O = (double)schedule.D / 365.0 * 1275.0;
                schedule.A = (double)schedule.M / 365.0 * 1275.0;
                schedule.S = ((schedule.C + schedule.O) + schedule.A);
                schedule.N = form.PB + schedule.S;
                // U is held to 500 and KK to 8000 once computed. KK uses 0.4 scaled by SZK.
                schedule.U = this.LU(schedule.L, 0.05);
                if (schedule.U > 500.0)
                {
                    schedule.U = 500.0;
                }
                double prorate = this.SZK;
                schedule.KK = this.LU((double)schedule.XK, 0.4 * prorate);
                if (schedule.KK > 8000.0)
                {
                    schedule.KK = 8000.0;
                }
                schedule.V = schedule.N + schedule.U;
                schedule.ZK = schedule.V + schedule.KK;
                form.UB = schedule.ZK + form.JB;
                // Sets WK.VB, and form.VB is read on the next line, so this call must come before
                // XQ.
                this.CalculateForm4164();
                form.XQ = form.UB + form.VB;
                // Here factor is the float copy of IZK, widened back to double in 0.1 * factor.
                schedule.QK = this.LU(schedule.BK, 0.1 * factor);
                schedule.CK = schedule.QK + form.XQ;
                form.BQ = form.KQ + form.ZQ;
                form.QQ = schedule.CK + form.BQ;
                form.RQ = form.QQ + form.CQ;
                form.FQ = form.RQ + form.DQ;
                // YQ and WQ are each held to 27000 before they are added in. CalculateForm1256 and
                // CalculateForm1256Part2 write WK.YQ and WK.WQ, already held to 27000 there.
                if (form.YQ > 27000.0)
                {
                    form.YQ = 27000.0;
                }
                form.OQ = form.FQ + form.YQ;
                if (form.WQ > 27000.0)
                {
                    form.WQ = 27000.0;
                }
                this.ZK.EK = form.OQ + form.WQ;
            }
        }

        /// <summary>
        /// C is Q at 0.1 through LU, and R = B + C is published to WK.VB for HP. Nothing is written
        /// when the MBT4164 row is missing.
        /// </summary>
        private void CalculateForm4164()
        {
            TaxDataRep.YXQ form4164 = base.L.RQ.MBT4164.Rows[this.U] as TaxDataRep.YXQ;
            if (form4164 != null)
            {
                form4164.C = this.LU(form4164.Q, 0.1);
                form4164.R = form4164.B + form4164.C;
                WK.VB = form4164.R;
            }
        }
        /// <summary>
        /// Returns 175 for form.N up to 15100. Above that, 2 is taken off for each full 100 over
        /// 15000, and above 23800 it returns 0. Its caller only reaches it when KU has accepted N
        /// against 23800.
        /// </summary>
        private double GetIncomeTestedCredit(TaxDataRep.JXQ form)
        {
            double income = form.N;
            double result = 15100.0;
            double num = 23800.0;
            double num2 = 100.0;
            if (income <= result)
            {
                result = 175.0;
            }
            else if (income <= num)
            {
                // Example: income 20000 gives (20000 − 15000) / 100 = 50 steps, so 175 − 100 = 75.
                // Income 15150 gives 1.5, which the int cast cuts to 1, so 173.
                result = 175.0 - (double)((int)((income - (result - num2)) / num2) * 2);
            }
            else
            {
                result = 0.0;
            }
            return result;
        }

        /// <summary>
        /// D is B plus 30% of Q through LU, held to GK.WD as W. M is then kept within W and
        /// published to GK.GD, which ApplyProvincialCredits reads next.
        /// </summary>
        private void CalculateForm1241()
        {
            TaxDataRep.CXQ form1241 = base.L.RQ.MBT1241.Rows[this.U] as TaxDataRep.CXQ;
            if (form1241 != null)
            {
                form1241.R = this.LU(form1241.Q, 0.3);
                form1241.D = form1241.B + form1241.R;
                form1241.O = GK.WD;
                form1241.W = ((form1241.D < form1241.O) ? form1241.D : form1241.O);
                // When the row's "V27" key is set, an entered M larger than W is lowered to W.
                // Otherwise L.HQ is forced true while UJ checks M against W, and then restored,
                // and M becomes W unless UJ accepts it.
                if (this.XV(form1241, "V27"))
                {
                    if (form1241.M > form1241.W)
                    {
                        form1241.M = form1241.W;
                    }
                }
                else
                {
                    bool flag = this.L.HQ;
                    this.L.HQ = true;
                    if (!this.UJ(form1241.M, form1241.W))
                    {
                        form1241.M = form1241.W;
                    }
                    this.L.HQ = flag;
                }
                GK.GD = form1241.M;
                form1241.S = form1241.D;
                form1241.N = form1241.M;
                form1241.L = this.PU(form1241.S, form1241.N);
            }
        }

        /// <summary>
        /// Checks the text in B and derives the capped amounts. When L.HZ is set, R is cleared and
        /// KK is V held to GK.MD. Otherwise KK is the smallest of M, V and GK.MD. KK goes to GK.ED
        /// for ApplyProvincialCredits. Nothing happens when the MBT1005 row is missing.
        /// </summary>
        private void CalculateForm1005()
        {
            TaxDataRep.QXQ form1005 = base.L.RQ.MBT1005.Rows[this.U] as TaxDataRep.QXQ;
            if (form1005 != null)
            {
                if (!form1005.CK() && form1005.B.Length != 0)
                {
                    int num = 0;
                    if (int.TryParse(form1005.B, out num))
                    {
                        // B must parse as an integer from 7 to RMR.Z − 2000, inclusive. Values
                        // outside that range are cleared with an ER message, and text that does
                        // not parse is cleared without one. The check is skipped when CK() holds
                        // or B is empty.
                        int num2 = RMR.Z - 2000;
                        if (num < 7 || num > num2)
                        {
                            form1005.B = "";
                            base.L.ER(DPC.B, YPC.CG);
                        }
                    }
                    else
                    {
                        form1005.B = "";
                    }
                }
                // The repeated hz test inside is always true at that point, so the NR message goes
                // out whenever a set R is cleared.
                bool hz = this.L.HZ;
                if (hz && this.TJ(form1005.R))
                {
                    form1005.R = 0.0;
                    if (hz)
                    {
                        this.L.NR(DPC.B, YPC.EW, "HL1005_11", "HL1005_13");
                    }
                }
                form1005.W = (double)form1005.D + (double)form1005.R;
                form1005.M = this.LU(form1005.W, 0.1);
                // M is W at 0.1, held to 2500. S is W at 0.6, held to 25000. V is S reduced
                // through PU by the sum of N and L.
                if (form1005.M > 2500.0)
                {
                    form1005.M = 2500.0;
                }
                form1005.A = form1005.W;
                form1005.S = this.LU(form1005.A, 0.6);
                if (form1005.S > 25000.0)
                {
                    form1005.S = 25000.0;
                }
                form1005.U = (double)form1005.N + (double)form1005.L;
                form1005.V = this.PU(form1005.S, form1005.U);
                form1005.XK = GK.MD;
                if (hz)
                {
                    form1005.KK = form1005.V;
                    if (form1005.KK > form1005.XK)
                    {
                        form1005.KK = form1005.XK;
                    }
                }
                else
                {
                    form1005.KK = form1005.M;
                    if (form1005.KK > form1005.V)
                    {
                        form1005.KK = form1005.V;
                    }
                    if (form1005.KK > form1005.XK)
                    {
                        form1005.KK = form1005.XK;
                    }
                }
                GK.ED = form1005.KK;
                // Q is cleared when NJ(R) holds or CK() holds. Otherwise Q copies the text already
                // checked in B.
                if (this.NJ(form1005.R))
                {
                    form1005.Q = "";
                }
                else if (!form1005.CK())
                {
                    form1005.Q = form1005.B;
                }
                else
                {
                    form1005.Q = "";
                }
                form1005.ZK = this.PU(form1005.V, form1005.KK);
            }
        }

        /// <summary>
        /// Holds B to 202500 and Q to 27000. R is their sum held to 27000 and is published to
        /// WK.WQ. A is GK.YD held to both O = C − R and M = 67500 − R, and A goes to GK.OD.
        /// Example: B 10000 and Q 20000 give C 30000, R 27000, O 3000 and M 40500, so A is at most
        /// 3000.
        /// </summary>
        private void CalculateForm1256Part2()
        {
            TaxDataRep.FXQ part2 = base.L.RQ.MBT1256_2.Rows[this.U] as TaxDataRep.FXQ;
            if (part2 != null)
            {
                if (part2.B > 202500.0)
                {
                    part2.B = 202500.0;
                }
                if (part2.Q > 27000.0)
                {
                    part2.Q = 27000.0;
                }
                part2.C = part2.B + part2.Q;
                part2.R = part2.C;
                if (part2.R > 27000.0)
                {
                    part2.R = 27000.0;
                }
                WK.WQ = part2.R;
                part2.D = GK.YD;
                part2.O = part2.C - part2.R;
                part2.W = 67500.0;
                part2.M = part2.W - part2.R;
                part2.A = part2.D;
                if (part2.A > part2.O)
                {
                    part2.A = part2.O;
                }
                if (part2.A > part2.M)
                {
                    part2.A = part2.M;
                }
                GK.OD = part2.A;
                part2.S = part2.O - part2.A;
            }
        }

        /// <summary>
        /// Holds B to 135000 and Q to 202500, and adds them to C as R. D is R held to 67500. W is D
        /// held to GK.DD and is published to GK.FD. Note that C is added in without a limit.
        /// </summary>
        private void CalculateForm1256Part1()
        {
            TaxDataRep.DXQ part1 = base.L.RQ.MBT1256_1.Rows[this.U] as TaxDataRep.DXQ;
            if (part1 != null)
            {
                if (part1.B > 135000.0)
                {
                    part1.B = 135000.0;
                }
                if (part1.Q > 202500.0)
                {
                    part1.Q = 202500.0;
                }
                part1.R = part1.C + part1.B + part1.Q;
                part1.D = part1.R;
                if (part1.D > 67500.0)
                {
                    part1.D = 67500.0;
                }
                part1.O = GK.DD;
                part1.W = part1.D;
                if (part1.W > part1.O)
                {
                    part1.W = part1.O;
                }
                GK.FD = part1.W;
                part1.M = this.PU(part1.R, part1.O);
            }
        }

        /// <summary>
        /// Holds Q to 9000, C = B + Q to 9000, R to 27000, and D = C + R to 27000. W is D reduced
        /// by R through PU. A is W held to GK.QD and is published to GK.RD, and R goes to WK.YQ.
        /// Example: B 5000 and Q 6000 give C 9000 after the limit.
        /// </summary>
        private void CalculateForm1256()
        {
            TaxDataRep.RXQ form1256 = base.L.RQ.MBT1256.Rows[this.U] as TaxDataRep.RXQ;
            if (form1256 != null)
            {
                if (form1256.Q > 9000.0)
                {
                    form1256.Q = 9000.0;
                }
                form1256.C = form1256.B + form1256.Q;
                if (form1256.C > 9000.0)
                {
                    form1256.C = 9000.0;
                }
                if (form1256.R > 27000.0)
                {
                    form1256.R = 27000.0;
                }
                form1256.D = form1256.C + form1256.R;
                if (form1256.D > 27000.0)
                {
                    form1256.D = 27000.0;
                }
                form1256.O = form1256.R;
                form1256.W = this.PU(form1256.D, form1256.O);
                form1256.M = GK.QD;
                form1256.A = form1256.W;
                if (form1256.A > form1256.M)
                {
                    form1256.A = form1256.M;
                }
                GK.RD = form1256.A;
                WK.YQ = form1256.O;
                form1256.S = form1256.C;
                form1256.N = form1256.A;
                form1256.L = this.PU(form1256.S, form1256.N);
                // KK is the sum of U, V and XK, and PU takes it away from L to give ZK.
                form1256.KK = ((form1256.U + form1256.V) + form1256.XK);
                form1256.ZK = this.PU(form1256.L, form1256.KK);
            }
        }

        /// <summary>
        /// Adds nothing to the base behaviour. AP and HP call it first.
        /// </summary>
        protected override void GN()
        {
            base.GN();
        }

        /// <summary>
        /// Sends recognised keys to one calculation and reports true. Two DER.Z keys run HP, and
        /// six others run AP. A null key or any other key falls through to base.NI.
        /// </summary>
        public override bool NI(string K)
        {
            if (K != null)
            {
                if (K == DER.Z(27047) || K == DER.Z(27139))
                {
                    this.HP();
                    return true;
                }
                if (K == DER.Z(27071) || K == DER.Z(335) || K == DER.Z(27086) || K == DER.Z(27101) || K == DER.Z(27120) || K == DER.Z(27034))
                {
                    this.AP();
                    return true;
                }
            }
            return base.NI(K);
        }
    }
}
