using System;
using System.Data;
using System.Collections.Specialized;
using ZenleRex.TaxEngine2014;
using ZenleRex.TaxEngine2014.TaxDataRep;

namespace A
{
    /// <summary>
    /// Provincial return calculator for the 2014 tax year; the constants below are credit base
    /// amounts, caps and income thresholds used when filling the provincial credit lines.
    /// </summary>
    public class EPC : MSB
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
        public EPC(RMR owner, int index) : base(owner, index)
        {
            this.ZR.K = 2300.0;
            this.ZR.Z = 1000.0;
            this.ZR.B = 0.0;
            this.ZR.Q = 0.75;
            this.ZR.C = 0.0;
            this.ZR.R = 200.0;
            this.ZR.D = 0.5;
            this.ZR.O = 150.0;
            this.ZR.W = 1100.0;
            this.ZR.M = 0.3333;
            this.ZR.A = 600.0;

            this.YK.D = 0.15;

            this.CR = 10296.0;
            this.DR = 10296.0;

            this.YK.TK = 10296.0;
            this.YK.NK = 2808.0;
            this.YK.VK = 13720.0;
            this.YK.XZ = 24016.0;
            this.YK.SZ = 2298.0;
            // A very large value, which in effect leaves this limit without a practical ceiling.
            this.YK.IZ = 100000000.0;

            this.BR.K = 36898.0;
            this.BR.Z = 4957.0;
            this.BR.B = 1370.0;

            this.QR.K = 207.0;
            this.QR.Z = 691.0;
            this.QR.B = 5000.0;

            this.ZK.EK = 0.0;
        }

        /// <summary>
        /// Resets the form's text and amount fields and the row for this return before
        /// recalculation; an out-of-range row cast to the wrong type returns early, leaving the
        /// earlier resets in place.
        /// </summary>
        public override void VI()
        {
            this.GK.ZB = "";
            this.GK.LZ = "";
            this.GK.JZ = "";
            this.GK.UZ = "";

            this.GK.GC = 0.0;
            this.GK.YQ = 0.0;
            this.GK.NC = 0.0;

            ZenleRex.TaxEngine2014.TaxDataRep.CKQ taxRow =
                this.L.RQ.PS2.Rows[this.U] as ZenleRex.TaxEngine2014.TaxDataRep.CKQ;

            if (taxRow == null)
            {
                return;
            }

            // Chained assignment zeroes every listed column in one statement.
            taxRow.B = taxRow.Q = taxRow.C = taxRow.R = taxRow.O = taxRow.W = 0.0;
            taxRow.D = taxRow.M = taxRow.A = 0.0;

            this.WK.HB = 0.0;
            this.WK.V = "";
            this.WK.XK = "";
            this.WK.KK = "";

            // XT writes through to GK.IB, so this also clears that field.
            this.XT = 0.0;
            this.YZK();
        }

        protected override double CN
        {
            get
            {
                return this.ageAmount;
            }
        }

        protected override double RN
        {
            get
            {
                return this.ageIncomeThreshold;
            }
        }

        protected override double DN
        {
            get
            {
                return this.personalAmountLimit;
            }
        }

        protected override double FN
        {
            get
            {
                return this.dependantIncomeThreshold;
            }
        }

        protected override double YN
        {
            get
            {
                return this.dependantIncomeLimit;
            }
        }

        protected override double WN
        {
            get
            {
                return this.disabilityAmount;
            }
        }

        public override void PI(bool enabled)
        {
        }

        /// <summary>
        /// When BK.EK exceeds XK.S, the value is taken as 10% of GK.A instead of BK.EK itself.
        /// </summary>
        protected override double EN
        {
            get
            {
                if (this.BK.EK > this.XK.S)
                {
                    return this.LU(this.GK.A, 10.0);
                }

                return this.BK.EK;
            }
        }

        protected override StringCollection CI
        {
            get
            {
                StringCollection stringCollection = base.CI;

                return stringCollection;
            }
        }

        public override double XT
        {
            get
            {
                return this.GK.IB;
            }
            set
            {
                this.GK.IB = value;
            }
        }

        /// <summary>
        /// Adds a fixed 10 to whatever the base implementation returns.
        /// </summary>
        protected override double II(double value)
        {
            double x = base.II(value);
            double extra = 10.0;

            return extra + x;
        }

        /// <summary>
        /// Sums the numbered columns 6 to 17 plus two further lines and XK.YZ; AP's own total runs
        /// the numbered columns up to 19.
        /// </summary>
        protected override double MN()
        {
            double x = 0;
            for (int index = 6; index <= 17; index++)
            {
                x += this.HJ(DER.Z(16349), DER.Z(7548) + Convert.ToString(index));
            }

            x += this.HJ(DER.Z(16349), DER.Z(38122));
            x += this.HJ(DER.Z(7675), DER.Z(12977));

            x += this.XK.YZ;

            return x;
        }

        /// <summary>
        /// Only acts when L.UZ is set; excluding writes 0 rather than leaving the previous value.
        /// </summary>
        protected override void TP(bool include)
        {
            if (this.L.UZ)
            {
                if (include)
                {
                    this.TU((System.Data.DataTable)this.L.RQ.PS2, DER.Z(4869),
                        this.KZK.SC((System.Data.DataTable)this.KZK.RQ.P428, DER.Z(4422)));
                }
                else
                {
                    this.TU((System.Data.DataTable)this.L.RQ.PS2, DER.Z(4869), 0.0);
                }
            }
        }

        protected override double PP()
        {
            return this.KZK.SC((DataTable)this.KZK.RQ.P428, DER.Z(4661));
        }

        protected override double NP()
        {
            return this.KZK.SC((DataTable)this.KZK.RQ.P428, DER.Z(3658));
        }

        protected override double JP()
        {
            return this.KZK.SC((DataTable)this.KZK.RQ.UserTaxableIncome, DER.Z(12168));
        }

        protected override double UP()
        {
            return this.KZK.SC((DataTable)this.KZK.RQ.P428, DER.Z(4535)) + this.KZK.SC(
                (DataTable)this.KZK.RQ.P428, DER.Z(4037)) +
                this.KZK.SC((DataTable)this.KZK.RQ.P428, DER.Z(4546)) +
                this.KZK.SC((DataTable)this.KZK.RQ.P428, DER.Z(4672)) +
                this.KZK.SC((DataTable)this.KZK.RQ.P428, DER.Z(38122)) +
                this.KZK.SC((DataTable)this.KZK.RQ.P428, DER.Z(4513)) +
                this.KZK.SC((DataTable)this.KZK.RQ.UserFederalTax, DER.Z(14385)) +
                this.KZK.SC((DataTable)this.KZK.RQ.RC269, DER.Z(12977));
        }

        public override void UI(bool enabled)
        {
        }

        public override string WI
        {
            get
            {
                return DER.Z(7009);
            }
        }

        protected override string OI
        {
            get
            {
                return DER.Z(1213287);
            }
        }

        protected override double ZN
        {
            get
            {
                return JMR.Z;
            }
        }

        protected override double TT
        {
            get
            {
                return 0.1;
            }
        }

        protected override double LT
        {
            set
            {
                this.GK.KK = value;
            }
        }

        protected override double JT
        {
            get
            {
                return 0.1;
            }
        }

        protected override double VT
        {
            get
            {
                return 0.031;
            }
        }

        protected override double XP
        {
            get
            {
                return this.GK.CC;
            }
        }

        protected override double KP
        {
            get
            {
                return this.GK.UC;
            }
        }

        protected override double WT
        {
            get
            {
                return 39.0;
            }
        }

        /// <summary>
        /// Returns XK.VZ limited to cappedLimit.
        /// </summary>
        private double CappedAmount()
        {
            double x = this.XK.VZ;
            if (x <= this.cappedLimit)
            {
                return x;
            }

            return this.cappedLimit;
        }

        /// <summary>
        /// A positive GK.AD takes priority; otherwise GK.GC is used, including when GK.AD is zero
        /// or negative.
        /// </summary>
        protected override double IP
        {
            get
            {
                if (this.GK.AD > 0.0)
                {
                    return this.GK.AD;
                }

                return this.GK.GC;
            }
        }

        protected override void HP()
        {
            this.ZK.EK = 0.0;
        }

        /// <summary>
        /// Main calculation. Steps run in order because later lines read earlier totals: credits,
        /// then the summed credit base, then the tax reductions, and finally the net payable.
        /// </summary>
        protected override void AP()
        {
            LXQ taxRow = this.L.RQ.P428.Rows[this.U] as ZenleRex.TaxEngine2014.TaxDataRep.LXQ;

            if (taxRow == null)
            {
                return;
            }

            double amount = 0;

            this.ZK.EK = 0.0;
            taxRow.B = this.BK.EK;
            // The credit rate is 10% of the amount on line B.
            taxRow.A = taxRow.B * 0.1;
            float rate = this.IZK;
            this.GK.CZ = this.LU(this.basicAmount, rate);

            taxRow.AK = taxRow.A + taxRow.KK;

            taxRow.RZ = this.YK.W;
            bool prorated = this.L.TZ;

            // For a non-prorated return the spouse amount is scaled by the rate; for a prorated
            // one the full amount is used here and the result is scaled after the reduction by the
            // spouse's income.
            if (!prorated)
            {
                this.GK.DZ = this.LU(this.spouseAmount, rate);
            }
            else
            {
                this.GK.DZ = this.spouseAmount;
            }
            if (this.JU)
            {
                taxRow.FZ = this.XK.IK;
                taxRow.YZ = this.PU(taxRow.DZ, taxRow.FZ);
                if (prorated)
                {
                    taxRow.YZ = this.LU(taxRow.YZ, rate);
                }

                // Clears the spouse credit when SQ is false, even after it has been computed.
                if (!this.SQ)
                {
                    taxRow.YZ = 0.0;
                }

            }
            else
            {
                taxRow.YZ = taxRow.FZ = 0.0;
            }

            taxRow.OZ = this.LU(this.dependantAmount, rate);

            if (this.SJ(DER.Z(3422), DER.Z(7557)).Length != 0)
            {
                if (this.ET)
                {
                    taxRow.WZ = this.HJ(DER.Z(3422), DER.Z(3429));
                    taxRow.GZ = this.PU(taxRow.OZ, taxRow.WZ);
                }
                else
                {
                    taxRow.GZ = taxRow.WZ = 0.0;
                }
            }
            else
            {
                taxRow.GZ = taxRow.WZ = 0.0;
            }

            // Only the larger of the spouse and dependant credits is kept; when they are equal the
            // dependant line is the one cleared.
            if (taxRow.GZ > taxRow.YZ)
            {
                taxRow.YZ = 0.0;
            }
            else
            {
                taxRow.GZ = 0.0;
            }

            // When the field has no manual value, it is replaced by the default if UJ rejects it;
            // a manual value is only lowered to the default when it exceeds it and L.CQ is false.
            if (!this.XV(taxRow, DER.Z(38035)))
            {
                if (!this.UJ(taxRow.MZ, this.YK.ZK))
                {
                    taxRow.MZ = this.YK.ZK;
                }
            }
            else
            {
                if (taxRow.MZ > this.YK.ZK && !this.L.CQ)
                {
                    taxRow.MZ = this.YK.ZK;
                }
            }

            taxRow.IZ = this.XK.RZ;
            taxRow.TZ = this.XK.DZ;
            taxRow.PZ = this.XK.FZ;
            taxRow.FB = this.CappedAmount();

            if (!this.XV(taxRow, DER.Z(38054)))
            {
                if (!this.UJ(taxRow.YB, this.YK.HK))
                {
                    taxRow.YB = this.YK.HK;
                }
            }
            else
            {
                if (taxRow.YB > this.YK.HK)
                {
                    if (!this.L.CQ)
                    {
                        taxRow.YB = this.YK.HK;
                    }
                }
            }

            // Under 18 the line is the input amount plus YK.VK, capped at YK.XZ; for example 15000
            // + 13720 = 28720 is capped to 24016. From 18 on, YK.VK is given whenever XK.KB is
            // positive.
            if (this.OJ() < 18)
            {
                amount = this.HJ(DER.Z(17374), DER.Z(41329));
                if (amount > 0)
                {
                    amount += this.YK.VK;
                    if (amount > this.YK.XZ)
                    {
                        taxRow.OB = this.YK.XZ;
                    }
                    else
                    {
                        taxRow.OB = amount;
                    }
                }
                else
                {
                    taxRow.OB = 0.0;
                }
            }
            else
            {
                if (this.XK.KB > 0)
                {
                    taxRow.OB = this.YK.VK;
                }
                else
                {
                    taxRow.OB = 0.0;
                }
            }

            taxRow.OB = this.LU(taxRow.OB, this.SZK);

            if (!this.XV(taxRow, DER.Z(38073)))
            {
                if (!this.UJ(taxRow.WB, this.YK.GZ))
                {
                    taxRow.WB = this.YK.GZ;
                }
            }
            else
            {
                if (taxRow.WB > this.YK.GZ)
                {
                    if (!this.L.CQ)
                    {
                        taxRow.WB = this.YK.GZ;
                    }
                }
            }

            taxRow.GB = this.XK.QB;
            taxRow.JB = this.XK.WB;
            taxRow.HB = this.HJ(DER.Z(5959), DER.Z(4672));
            taxRow.PB = this.LU(this.HJ(DER.Z(4862), DER.Z(7136)), (this.L.TZ ? rate : 1.0));

            // Medical threshold is 3% of the income figure, capped at medicalLimit; for example 3%
            // of 90000 = 2700 is reduced to 2298.
            amount = this.LU(this.HJ(DER.Z(5609), DER.Z(12138)), 0.03);
            taxRow.UB = amount > this.medicalLimit ? this.medicalLimit : amount;

            taxRow.XQ = this.PU(taxRow.JB, taxRow.UB);

            taxRow.KQ = this.HJ(DER.Z(17374), DER.Z(41698));
            taxRow.ZQ = taxRow.XQ + taxRow.KQ;

            amount = 0;
            int index;

            for (index = 6; index <= 19; index++)
            {
                amount = amount + Convert.ToDouble(taxRow[DER.Z(7548) + index]);
            }

            amount += taxRow.RB;
            amount += taxRow.PB;
            amount += this.XK.YZ;

            // HQ is forced on while the YDK calls run and restored in the finally block, so that
            // an exception cannot leave it set.
            bool previousFlag = this.L.HQ;
            this.L.HQ = true;

            try
            {
                // Recomputed unless the line has a manual value and JU is true; with UZ set and
                // PQK false, the value is overwritten with zero.
                if (!this.XV(taxRow, DER.Z(38133)) || !this.JU)
                {
                    this.YDK(taxRow, this.ODK());

                    if (this.L.UZ)
                    {
                        if (!this.PQK)
                        {
                            this.YDK(taxRow, 0.0);
                        }
                    }
                }
            }
            finally
            {
                this.L.HQ = previousFlag;
            }

            amount += taxRow.KB;
            amount += taxRow.ZQ;
            amount += this.HJ(DER.Z(7675), DER.Z(12977));

            taxRow.BQ = amount;
            // Non-refundable credits equal 10% of the summed base.
            taxRow.CQ = this.LU(taxRow.BQ, 0.1);

            taxRow.QQ = this.LU(this.HJ(DER.Z(4786), DER.Z(78865)), 0.1);
            // The two dividend lines use different rates, 10% and 21%.
            taxRow.DQ = this.LU(this.HJ(DER.Z(4786), DER.Z(78880)), 0.21);

            taxRow.OQ = taxRow.QQ + taxRow.DQ;
            taxRow.GQ = taxRow.CQ + taxRow.OQ;
            amount = taxRow.AK - taxRow.GQ;
            // Tax after credits never goes negative.
            taxRow.EQ = amount > 0 ? amount : 0;

            taxRow.HQ = this.GDK(0.1, 0.031);

            taxRow.SQ = this.KK.O;
            taxRow.IQ = this.LU(taxRow.SQ, 0.35);

            taxRow.TQ = this.KK.W;
            taxRow.NQ = this.LU(taxRow.TQ, 0.35);

            taxRow.LQ = taxRow.GQ + taxRow.HQ + taxRow.IQ + taxRow.NQ;
            // PU is used for every later subtraction, so each of the following results is produced
            // the same way.
            taxRow.JQ = this.PU(taxRow.AK, taxRow.LQ);

            if (this.TJ(this.HJ(DER.Z(4630), DER.Z(5560))))
            {
                taxRow.UQ = this.PU(this.HJ(DER.Z(4630), DER.Z(65877)), this.HJ(DER.Z(4630), DER.Z(65895)));
            }
            else
            {
                taxRow.UQ = 0.0;
            }

            taxRow.VQ = this.LU(taxRow.UQ, 0.35);
            taxRow.KC = taxRow.JQ + taxRow.VQ;

            this.YCK(taxRow.HQ + taxRow.IQ + taxRow.KC);

            taxRow.CC = this.HJ(DER.Z(3586), DER.Z(62981));
            taxRow.FC = this.PU(taxRow.KC, taxRow.CC);

            // With a positive GK.AD the amount goes to WC; otherwise WC is zero and the amount
            // goes to HC. HC is not reset in the first branch, so it keeps any earlier value.
            if (this.GK.AD > 0)
            {
                taxRow.WC = this.YK.PZ;
            }
            else
            {
                taxRow.WC = 0;
                taxRow.HC = this.YK.PZ;
            }

            taxRow.SC = taxRow.WC + taxRow.HC;
            taxRow.TC = this.PU(taxRow.FC, taxRow.SC);
            taxRow.JC = this.LU(taxRow.NC, 0.1);

            taxRow.UC = this.PU(taxRow.TC, taxRow.JC);

            // For filers aged 17 or under, ECK runs in place of recording UC into ZK.R.
            if (this.OJ() <= 17)
            {
                this.ECK();
            }
            else
            {
                this.ZK.R = taxRow.UC;
            }

            this.JZK();
        }

        /// <summary>
        /// A matching action triggers a full recalculation; any other action, including null, is
        /// passed to the base class.
        /// </summary>
        public override bool NI(string action)
        {
            if (action != null && action == DER.Z(26775))
            {
                this.AP();
                return true;
            }

            return base.NI(action);
        }
    }
}
