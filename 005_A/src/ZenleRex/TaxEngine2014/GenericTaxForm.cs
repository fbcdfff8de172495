/*
 * Two form calculators that share the dataset L.RQ and helpers inherited from DSB, plus two small
 * helper types. DMR fills row U of several form tables: it nets paired columns line by line,
 * totals them, and takes the r/(100+r) portion of tax-inclusive totals, then copies its grand
 * total to ZK.GK. EMR fills row U of the schedule tables. Its ZI runs ComputeCapitalGains, which
 * itself calls PIK, and then ComputeSchedule3Lines, unless told to reuse stored values. It then
 * folds in prorated trust amounts, sets CK.RK and reruns the ON428 and ON479 calculators it gets
 * from L.HR. MMR writes decimals and doubles to XML with two fixed decimals, and GMR holds loose
 * string, int and byte field values.
 */
using System;
using System.Data;

namespace ZenleRex.TaxEngine2014
{
    /// <summary>
    /// Calculator that works only on row U of the GST370, HST370_12, HST370_13 and HST370_14 tables
    /// and reports one result through ZK.GK.
    /// </summary>
    public  class  DMR : DSB
    {
        public  DMR(RMR  K): base(K)
        {
        }

        public override string  ZI()
        {
            // Rows are fetched with "as", so a row of another type becomes null and the first
            // member access on it throws.
            TaxDataRep.AVB  gst = L.RQ.GST370.Rows[U] as TaxDataRep.AVB;
            TaxDataRep.TVB  hst12 = L.RQ.HST370_12.Rows[U] as TaxDataRep.TVB;
            TaxDataRep.PVB  hst13 = L.RQ.HST370_13.Rows[U] as TaxDataRep.PVB;
            TaxDataRep.NVB  hst14 = L.RQ.HST370_14.Rows[U] as TaxDataRep.NVB;
            gst.B = QK.B + " " + SJ(QK,  "B");
            gst.Q = RMR.B;
            double  amount;
            string  suffix;
            double  total;
            int  gstLine;
            int  hstLine;
            int  hst12Line;
            int  hst13Line;
            int  hst14Line;
            amount = 0.0d;
            total = 0.0d;
            for (gstLine = 1; gstLine <= 19; gstLine++) {
                suffix = Convert.ToString(gstLine);
                amount = Convert.ToDouble(gst["UC" + suffix]) - Convert.ToDouble(gst["RC" + suffix]);
                gst["KQ" + suffix] = amount;
                total += amount;
            }
            // The line total goes to both D and KC.
            gst.D = gst.KC = total;
            gst.O = gst.ZC = gst.CC - gst.DC;
            total = 0.0d;
            // Same netting on the gst row's UF/RF columns, now for 20 lines, written to WF1..WF20.
            // The property gst.WF set just after is a separate field from these numbered columns.
            for (hstLine = 1; hstLine <= 20; hstLine++) {
                suffix = Convert.ToString(hstLine);
                amount = Convert.ToDouble(gst["UF" + suffix]) - Convert.ToDouble(gst["RF" + suffix]);
                gst["WF" + suffix] = amount;
                total += amount;
            }
            gst.QF = total;
            gst.WF = gst.CF - gst.RF;
            total = 0.0d;
            // Each of the three HST rows is netted the same way into its own WF columns. Only the
            // total is copied back to gst, paired with that row's UZ and VZ passed through PU.
            for (hst12Line = 1; hst12Line <= 20; hst12Line++) {
                suffix = Convert.ToString(hst12Line);
                amount = Convert.ToDouble(hst12["UF" + suffix]) - Convert.ToDouble(hst12["RF" + suffix]);
                hst12["WF" + suffix] = amount;
                total += amount;
            }
            gst.ZF = total;
            gst.FF = PU(hst12.UZ, hst12.VZ);
            total = 0.0d;
            for (hst13Line = 1; hst13Line <= 20; hst13Line++) {
                suffix = Convert.ToString(hst13Line);
                amount = Convert.ToDouble(hst13["UF" + suffix]) - Convert.ToDouble(hst13["RF" + suffix]);
                hst13["WF" + suffix] = amount;
                total += amount;
            }
            gst.KF = total;
            gst.YF = PU(hst13.UZ, hst13.VZ);
            total = 0.0d;
            for (hst14Line = 1; hst14Line <= 20; hst14Line++) {
                suffix = Convert.ToString(hst14Line);
                amount = Convert.ToDouble(hst14["UF" + suffix]) - Convert.ToDouble(hst14["RF" + suffix]);
                hst14["WF" + suffix] = amount;
                total += amount;
            }
            gst.BF = total;
            gst.OF = PU(hst14.UZ, hst14.VZ);
            gst.W = gst.D + gst.O;
            // Takes the 5/105 share of the combined W, which is the 5% part of an amount that
            // already includes it; W = 1050 gives M = 50.
            gst.M = gst.W * 5d / 105d;
            gst.U = gst.ZF + gst.FF;
            gst.L = gst.KF + gst.YF;
            gst.V = gst.BF + gst.OF;
            gst.N = gst.QF + gst.WF;
            gst.XK = gst.N + gst.L + gst.U + gst.V;
            // Each group total is split the same way with its own rate r as r/(100+r); U = 1120
            // gives KK = 120 and N = 1150 gives QK = 150.
            gst.KK = gst.U * 12d / 112d;
            gst.ZK = gst.L * 13d / 113d;
            gst.BK = gst.V * 14d / 114d;
            gst.QK = gst.N * 15d / 115d;
            gst.CK = gst.KK + gst.ZK + gst.BK + gst.QK;
            // Seven pairwise sums are formed, and their grand total is FZ.
            gst.GK = gst.YK + gst.WK;
            gst.AK = gst.MK + gst.EK;
            gst.TK = gst.HK + gst.IK;
            gst.JK = gst.PK + gst.NK;
            gst.XZ = gst.UK + gst.VK;
            gst.QZ = gst.KZ + gst.BZ;
            gst.DZ = gst.CZ + gst.RZ;
            gst.FZ = gst.GK + gst.AK + gst.TK + gst.JK + gst.XZ + gst.QZ + gst.DZ;
            // Each pairwise sum goes through LU with its own fixed factor, and the seven results
            // are added into HZ.
            gst.YZ = LU(gst.GK, 0.0099009900990099009900990099010);
            gst.OZ = LU(gst.AK, 0.019607843137254901960784313725);
            gst.WZ = LU(gst.TK, 0.029126213592233009708737864078);
            gst.GZ = LU(gst.JK, 0.065420560747663551401869158879);
            gst.MZ = LU(gst.XZ, 0.074074074074074074074074074074);
            gst.EZ = LU(gst.QZ, 0.082568807339449541284403669725);
            gst.AZ = LU(gst.DZ, 0.090909090909090909090909090909);
            gst.HZ = gst.YZ + gst.OZ + gst.WZ + gst.GZ + gst.MZ + gst.EZ + gst.AZ;
            gst.RK = gst.HZ;
            // DK combines the three extracted portions. It is the only value this method passes
            // on, through ZK.GK, and the returned string is always empty.
            gst.DK = gst.M + gst.CK + gst.RK;
            ZK.GK = gst.DK;
            return "";
        }
    }

    /// <summary>
    /// Plain holder of public fields. Every constructor sets Z and D, and the two five-argument
    /// ones also set B, Q and O.
    /// </summary>
    public class GMR
    {
        /// <summary>
        /// Each parameter goes to the field one letter along (K to Z, Z to B, B to Q, Q to C). The
        /// numeric fourth argument is kept in C, and R is cleared to null.
        /// </summary>
        public GMR(string K, string Z, string B, int Q, string C)
        {
            this.Z = K;
            this.B = Z;
            this.Q = B;
            this.C = Q;
            R = null;
            D = 0;
            O = C;
        }

        /// <summary>
        /// Variant whose fourth argument is text: it is kept in R, and C is set to -1 instead.
        /// </summary>
        public GMR(string K, string Z, string B, string Q, string C)
        {
            this.Z = K;
            this.B = Z;
            this.Q = B;
            this.C = -1;
            R = Q;
            D = 0;
            O = C;
        }

        /// <summary>
        /// Only Z and D are set, so B, Q, R and O stay null and C stays 0.
        /// </summary>
        public GMR(string K,  byte  Z)
        {
            this.Z = K;
            D = Z;
        }

        /// <summary>
        /// Static, so one value is shared by every instance.
        /// </summary>
        public  static  byte  K  =1;
        public string Z;
        public string B;
        public string Q;
        public int C;
        public string R;
        public byte D;
        public string O;
    }

    /// <summary>
    /// XmlTextWriter over a MemoryStream that changes how numbers are written. The other WriteValue
    /// overloads pass straight through to the base writer.
    /// </summary>
    public class  MMR : System.Xml.XmlTextWriter
    {
        public  MMR(System.IO.MemoryStream  K, System.Text.Encoding  Z) : base(K, Z)
        {
        }

        public override void  WriteValue(decimal  value)
        {
            // The "F2" format uses the invariant culture, so the decimal separator is always a
            // period.
            base.WriteValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:F2}", value));
        }

        public override void  WriteValue(double  value)
        {
            // Same fixed two-decimal invariant text as the decimal overload; 1234.5 is written as
            // "1234.50", with no group separator.
            base.WriteValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:F2}", value));
        }

        public override void  WriteValue(string  value)
        {
            base.WriteValue(value);
        }

        public override void  WriteValue(int  value)
        {
            base.WriteValue(value);
        }

        public override void  WriteValue(object  value)
        {
            base.WriteValue(value);
        }
    }

    /// <summary>
    /// Schedule calculator for row U of UserSchedule3, UserCapitalGain and related tables, with
    /// results written through TU and member fields.
    /// </summary>
    public  class  EMR : DSB
    {
        public  EMR(RMR  K) : base(K)
        {
        }

        /// <summary>
        /// Adds up the reported capital-gain rows and writes four Sch3 values through TU.
        /// </summary>
        public void  PIK()
        {
            double  taxableTotal = 0;
            double  deductionTotal = 0;
            double  eligibleTotal = 0;
            double  remainingTotal = 0;
            DataTable  gains = L.YQ("ReportedCapitalGain");

            // With no table, the two TU calls write zeros, because both totals are still 0.
            if (gains == null)
            {
                TU("Sch3", "PartialExemptionOfCapitalGain", taxableTotal);
                TU("Sch3", "AmountEligibleForCapitalGainsDeduction", remainingTotal);

                return;
            }

            // The enumerator is walked by hand, and the finally block disposes it if it is
            // disposable, as foreach would.
            System.Collections.IEnumerator enumerator = gains.Rows.GetEnumerator();

            try
            {
                DataRow item;

                while (enumerator.MoveNext())
                {
                    item = (DataRow)enumerator.Current;

                    // An exception in a row is swallowed and the loop goes on to the next row. Any
                    // totals already added for that row before the throw are kept.
                    try
                    {
                        // A row counts when its qualification cell is null or its text contains
                        // "QUALIFIED" as a case-sensitive substring.
                        if (item.IsNull("FinalQualifiedInCanada") || item["FinalQualifiedInCanada"].ToString().Contains("QUALIFIED"))
                        {
                            taxableTotal += Convert.ToDouble(item["TaxableAmountOfCapitalGainOrLoss"]);
                            deductionTotal += Convert.ToDouble(item["CapitalGainsDeduction"]);
                            eligibleTotal += Convert.ToDouble(item["AmountEligibleForCapitalGainsDeduction"]);
                            // Per row, the remaining amount is taxable minus deduction minus
                            // eligible; 1000 - 200 - 300 adds 500.
                            remainingTotal += (Convert.ToDouble(item["TaxableAmountOfCapitalGainOrLoss"]) - Convert.ToDouble(item["CapitalGainsDeduction"])) - Convert.ToDouble(item["AmountEligibleForCapitalGainsDeduction"]);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            finally
            {
                IDisposable disposable = enumerator as IDisposable;

                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }

            TU("Sch3", "CapitalGainsDeduction", deductionTotal);
            TU("Sch3", "AmountEligibleForCapitalGainsDeduction", eligibleTotal);
            TU("Sch3", "PartialExemptionOfCapitalGain", taxableTotal);
            TU("Sch3", "AmountEligibleForCapitalGainsDeduction", remainingTotal);
        }

        /// <summary>
        /// Works out capital-gain totals for row U and returns the taxable total. ZI ignores the
        /// returned value.
        /// </summary>
        private double  ComputeCapitalGains()
        {
            TaxDataRep.FQQ  capitalGain = L.RQ.UserCapitalGain.Rows[U] as TaxDataRep.FQQ;

            if (capitalGain == null)
            {
                return 0;
            }

            DataTable  sch3Table = L.RQ.Tables["T123Sch3"];
            double  gainTotal = 0;
            double  taxableTotal = 0;
            double  amount = 0;

            if (sch3Table != null)
            {
                // This try wraps the whole loop, so the first exception stops every remaining row,
                // and the totals keep what was added so far.
                try
                {
                    // A T123Sch3 row is used only when columns 1, 7 and 8 are all non-null. Its
                    // TxblAmt becomes column 1 minus 7 minus 8; 5000, 1000 and 500 give 3500.
                    for (int row = 0; row < sch3Table.Rows.Count; row++)
                    {
                        if (!sch3Table.Rows[row].IsNull(sch3Table.Columns[1]))
                        {
                            if (!sch3Table.Rows[row].IsNull(sch3Table.Columns[7]))
                            {
                                if (!sch3Table.Rows[row].IsNull(sch3Table.Columns[8]))
                                {
                                    amount = Convert.ToDouble(sch3Table.Rows[row][1]);
                                    gainTotal += amount;
                                    amount = amount - Convert.ToDouble(sch3Table.Rows[row][7]) - Convert.ToDouble(sch3Table.Rows[row][8]);
                                    taxableTotal += amount;
                                    sch3Table.Rows[row]["TxblAmt"] = amount;
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            TU("Sch3", "TotalCapitalGainOrLoss", gainTotal);
            TU("Sch3", "TotalTaxableCapitalGainOrLoss", taxableTotal);
            // PIK runs after the two T123Sch3 totals are written and before the per-line work on
            // the UserCapitalGain row.
            PIK();

            // Column name is built by appending the number, for example "Schedule3Line1451". Here
            // 145n = 143n - 146n - 147n for n = 1 to 8.
            for (int line = 1; line <= 8; line++)
            {
                capitalGain["Schedule3Line145" + line] = Convert.ToDouble(capitalGain["Schedule3Line143" + line]) - Convert.ToDouble(capitalGain["Schedule3Line146" + line]) - Convert.ToDouble(capitalGain["Schedule3Line147" + line]);
            }

            double  total = 0;

            for (int line = 1; line <= 10; line++)
            {
                total += Convert.ToDouble(capitalGain["Schedule3Line143" + line]);
            }

            // The sum of the 143 columns goes into the row's column at index 1, by position rather
            // than by name.
            capitalGain[1] = total;
            total = 0;

            for (int line = 1; line <= 10; line++)
            {
                total += Convert.ToDouble(capitalGain["Schedule3Line145" + line]);
            }

            capitalGain["TxblAmt"] = total;

            // When FB is positive and NJ holds for YB, YB is set to 0.000005.
            if (capitalGain.FB > 0)
            {
                if (NJ(capitalGain.YB))
                {
                    capitalGain.YB = 0.000005;
                }
            }

            return total;
        }

        /// <summary>
        /// Fills the summary lines of row U. Most groups follow one pattern: the sum of the parts,
        /// each part net of two reductions, then the nets added together.
        /// </summary>
        private void  ComputeSchedule3Lines()
        {
            TaxDataRep.PQQ  schedule = L.RQ.UserSchedule3.Rows[U] as TaxDataRep.PQQ;

            if (schedule == null)
            {
                return;
            }

            // For example W = 1000 and M = 500 give A = 1500. With N = 200 and U = 100, XK = 700.
            schedule.A = schedule.W + schedule.M;
            schedule.XK = schedule.W - schedule.N - schedule.U;
            schedule.KK = schedule.M - schedule.L - schedule.V;
            schedule.ZK = GJ("26092");
            schedule.BK = schedule.XK + schedule.KK + schedule.ZK;
            schedule.HK = schedule.EK + schedule.AK;
            schedule.UK = schedule.EK - schedule.TK - schedule.NK;
            schedule.VK = schedule.AK - schedule.PK - schedule.JK;
            schedule.XZ = GJ("26132");
            schedule.KZ = schedule.UK + schedule.VK + schedule.XZ;
            schedule.GZ = schedule.OZ + schedule.WZ;
            schedule.IZ = schedule.OZ - schedule.EZ - schedule.HZ;
            schedule.TZ = schedule.WZ - schedule.AZ - schedule.SZ;
            schedule.PZ = schedule.IZ + schedule.TZ;
            schedule.LZ = schedule.BK + schedule.KZ + schedule.PZ;
            schedule.YB = schedule.CB + schedule.RB + schedule.DB + schedule.FB;
            schedule.JB = schedule.CB - schedule.WB - schedule.SB;
            schedule.UB = schedule.RB - schedule.GB - schedule.IB;
            schedule.VB = schedule.DB - schedule.EB - schedule.TB;
            schedule.XQ = schedule.FB - schedule.HB - schedule.PB;
            schedule.KQ = schedule.JB + schedule.UB + schedule.VB + schedule.XQ;
            schedule.EQ = schedule.WQ + schedule.GQ + schedule.MQ;
            schedule.NQ = schedule.WQ - schedule.HQ - schedule.IQ;
            schedule.LQ = schedule.GQ - schedule.SQ - schedule.TQ;
            schedule.UQ = schedule.NQ + schedule.LQ + schedule.JQ;
            schedule.YC = schedule.DC + schedule.FC;
            schedule.HC = schedule.DC - schedule.WC - schedule.MC;
            schedule.SC = schedule.FC - schedule.GC - schedule.EC;
            schedule.NC = schedule.HC + schedule.SC;
            // BR keeps the raw difference and QR is floored at zero; XR = 100, KR = 150 and ZR = 0
            // give BR = -50 and QR = 0.
            schedule.QR = schedule.BR = schedule.XR - schedule.KR - schedule.ZR;

            if (schedule.QR < 0)
            {
                schedule.QR = 0;
            }

            schedule.WR = schedule.FR - schedule.YR - schedule.OR;
            // MR is floored at zero, but WR keeps any negative value.
            schedule.MR = schedule.WR - schedule.GR;

            if (schedule.MR < 0)
            {
                schedule.MR = 0;
            }

            // ER adds the Sch3 TxblAmt read through HJ to the group nets. ZI calls this only after
            // ComputeCapitalGains.
            schedule.ER = HJ("Sch3", "TxblAmt") + schedule.KQ + schedule.UQ + schedule.NC + schedule.QR + schedule.MR;
        }

        public override string  ZI()
        {
            return ZI(false);
        }

        /// <summary>
        /// When K is true, both compute steps are skipped and the stored schedule values are used
        /// as they are.
        /// </summary>
        public string  ZI(bool  K)
        {
            TaxDataRep.PQQ  schedule = L.RQ.UserSchedule3.Rows[U] as TaxDataRep.PQQ;

            if (schedule == null)
            {
                return "";
            }

            if (!K)
            {
                ComputeCapitalGains();
                ComputeSchedule3Lines();
            }
            else
            {
                HJ("Sch3", "TxblAmt");
            }

            // From here on, the steps run on every call, whatever K is.
            schedule.AR = schedule.LZ + schedule.ER;
            schedule.IR = schedule.AR - schedule.HR;
            schedule.UR = EU("Cat29CanVotePharmacare", "PharmacareEligibleAmount") + AJ("OFT") + EU("OntarioDrugBenefit", "OntarioDrugBenefits");
            double  incomeTotal = 0;
            double  deductionTotal = 0;
            double  lossTotal = 0;
            bool  hasAmount = false;
            DataTable  trustTable = L.RQ.UserT3;

            if (trustTable != null)
            {
                // Each T3 row is prorated by a share that is 1 unless PK() is false, in which case
                // it is C/100. Negative shares become 0, and shares over 1, or ones for which
                // UJ(share, 0) holds, become 1; C = 40 gives 0.4 and C = 150 gives 1.
                double  share = 1;
                double  amount = 0;

                TaxDataRep.BCQ  trust;
                {
                    var enumerator = trustTable.Rows.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        var row = enumerator.Current;

                        // A row that is not a BCQ becomes null, and the exception from calling its
                        // methods is caught, so that row is skipped.
                        try
                        {
                            trust = row as TaxDataRep.BCQ;
                            share = 1;

                            if (!trust.PK())
                            {
                                share = trust.C / 100d;
                            }

                            if (share < 0)
                            {
                                share = 0;
                            }
                            else if (UJ(share, 0) || share > 1)
                            {
                                share = 1;
                            }

                            if (!trust.JK())
                            {
                                amount = trust.R * share;

                                // hasAmount turns true at the first prorated amount for which JJ
                                // is false, and it then stays true.
                                if (!hasAmount)
                                {
                                    hasAmount = !(JJ(amount));
                                }

                                incomeTotal += amount;
                            }

                            if (!trust.EZ())
                            {
                                amount = trust.L * share;

                                if (!hasAmount)
                                {
                                    hasAmount = !(JJ(amount));
                                }

                                lossTotal += amount;
                            }

                            if (!trust.HZ())
                            {
                                amount = trust.U * share;

                                if (!hasAmount)
                                {
                                    hasAmount = !(JJ(amount));
                                }

                                lossTotal += amount;
                            }

                            if (!trust.XB())
                            {
                                amount = trust.BK * share;

                                if (!hasAmount)
                                {
                                    hasAmount = !(JJ(amount));
                                }

                                deductionTotal += amount;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }

            // Net trust amount is income minus both losses minus the deduction; 800 - 100 - 50 -
            // 50 gives 600.
            schedule.XD = schedule.VR = incomeTotal - lossTotal - deductionTotal;

            // When JJ holds for the net and some amount was seen, XD is set to 1 while VR keeps
            // the net.
            if (JJ(schedule.VR))
            {
                if (hasAmount)
                {
                    schedule.XD = 1;
                }
            }

            schedule.KD = schedule.IR + schedule.UR + schedule.VR;
            schedule.BD = schedule.KD - schedule.ZD;
            schedule.CD = schedule.BD + schedule.QD;
            // RD is CD passed through LU with factor 0.5.
            schedule.RD = LU(schedule.CD, 0.5d);

            // A non-positive RD is passed on only when L.HZ is set; otherwise CK.RK is 0.
            if (schedule.RD > 0 || L.HZ)
            {
                CK.RK = schedule.RD;
            }
            else
            {
                CK.RK = 0;
            }

            {
                var t1a = L.RQ.T1A.Rows[U] as TaxDataRep.PZQ;

                // ON428 is recalculated when UJ does not hold for CK.RK against t1a.U, or when RD
                // is negative and UJ does not hold for it against -SZ. If row U of T1A is not a
                // PZQ, t1a is null and this line throws.
                if (!UJ(CK.RK, t1a.U) || (schedule.RD < 0 && !UJ(schedule.RD, -(t1a.SZ))))
                {
                    {
                        DSB  on428 = L.HR("ON428", 0);

                        if (on428 != null)
                        {
                            on428.ZI();
                        }
                    }
                }
            }

            // When L.UZ is set, three results are also written into the ON428_12 table through
            // L.JQ.
            if (L.UZ)
            {
                L.JQ(L.VZ,  "ON428_12", "O428LIN12_RTC_Tax", CK.RK);
                L.JQ(L.VZ,  "ON428_12", "O428LIN15_Tax_Donations", schedule.PZ);
                L.JQ(L.VZ,  "ON428_12", "Line_349_Final_T1_Non_Refund", schedule.NC);
            }

            {
                // ON479 is always rerun last, if L.HR returns it, and its returned string is not
                // used.
                DSB  RTC = L.HR("ON479", 0);

                if (RTC != null)
                {
                    string ret = RTC.ZI();
                }
            }

            return "";
        }
    }
}
