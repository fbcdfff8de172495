/*
 * Overrides members of MSB for ESB in four areas. First, it builds validation message collections:
 * YI checks amounts and flags, RI adds to YI, CI adds to base.CI, and FI runs DWK on CI, so each
 * step adds to the collection it received. Second, RP, DP, FP, YP, OP, WP and GP copy slip rows
 * from tables returned by L.YQ into tables addressed by key through L.JQ, and AWK runs them in a
 * fixed order. Third, MP triggers EWK, which fills FD fields, including a reference kept in
 * ApplicationStorage. Fourth, many overrides return fixed values or do nothing.
 */
using System;
using System.Collections;
using ZenleRex.TaxEngine2014;
using System.Data;

namespace A
{
    public partial class ESB : MSB
    {
        /// <summary>
        /// Builds a new collection on every get, so RI can append to the result without changing
        /// later reads of YI. Each check that passes adds one message from WPC.W.
        /// </summary>
        public override System.Collections.Specialized.StringCollection YI
        {
            get
            {
                System.Collections.Specialized.StringCollection formsIntegrity = new System.Collections.Specialized.StringCollection();
                // The message needs both conditions: the EU value must be greater than 1, and
                // FD.SY must not be 14.
                if (EU(L.RQ.T4, DER.Z(12823)) > 1)
                {
                    if (FD.SY != 14)
                    {
                        formsIntegrity.Add(WPC.W(YPC.DJ));
                    }
                }
                if (NJ(FD.XO))
                {
                    double total = 0;
                    // Sums one column over the rows of the table L.YQ returns. A null table leaves
                    // the total at 0.
                    DataTable table = L.YQ(DER.Z(1068));
                    if (table != null)
                    {
                        try
                        {
                            int rowIndex = 0;
                            while (rowIndex < table.Rows.Count)
                            {
                                // The inner catch skips a row that fails to convert, and the loop
                                // goes on. For example, values 100, "abc" and 50 give a total of
                                // 150. The outer catch stops the loop but keeps the partial total.
                                try
                                {
                                    if (!table.Rows[rowIndex].IsNull(table.Columns[DER.Z(7173)]))
                                    {
                                        // Rows whose other column, after GU, equals the same key
                                        // that WI returns are left out of the sum. Rows with a
                                        // null amount are skipped by the check above.
                                        if (!GU(table.Rows[rowIndex][DER.Z(5166)].ToString()).Equals(DER.Z(1097)))
                                        {
                                            total += Convert.ToDouble(table.Rows[rowIndex][DER.Z(7173)]);
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                }
                                rowIndex++;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    if (TJ(total))
                    {
                        formsIntegrity.Add(WPC.W(YPC.VT));
                    }
                }
                double reportedAmount = EU(CD.RL5, DER.Z(15305));
                double slipAmount = EU(L.RQ.UserT5007, DER.Z(5166));
                // The pair is compared only when either amount passes TJ. The message is added
                // when UJ on the two amounts returns false.
                if (TJ(reportedAmount) || TJ(slipAmount))
                {
                    if (!UJ(reportedAmount, slipAmount))
                    {
                        formsIntegrity.Add(WPC.W(YPC.YI));
                    }
                }
                if (TJ(FD.IZ))
                {
                    if (TJ(HJ(DER.Z(20944), DER.Z(5225))))
                    {
                        formsIntegrity.Add(WPC.W(YPC.ST));
                    }
                }
                if (TJ(EU(CD.RL10, DER.Z(21951)) + EU(CD.RL10, DER.Z(22730))) && NJ(V.O))
                {
                    formsIntegrity.Add(WPC.W(YPC.AI));
                }
                // && binds tighter than ||, so this reads as (TJ(sum) && NJ(other)) || (TJ(other)
                // && NJ(sum)), where sum is the two EU values added together.
                if (TJ(EU(CD.RL10, DER.Z(21951)) + EU(CD.RL10, DER.Z(22730))) && NJ(EU(CD.RL10, DER.Z(15294))) || TJ(EU(CD.RL10, DER.Z(15294))) && NJ(EU(CD.RL10, DER.Z(21951)) + EU(CD.RL10, DER.Z(22730))))
                {
                    formsIntegrity.Add(WPC.W(YPC.HI));
                }
                if (TJ(EU(CD.RL10, DER.Z(21951)) + EU(CD.RL10, DER.Z(22730))))
                {
                    if (NJ(KK.QK))
                    {
                        formsIntegrity.Add(WPC.W(YPC.II));
                    }
                }
                // The QYK tests below are mutually exclusive. With QYK false only FWK is
                // consulted, and with QYK true only YWK is consulted.
                if (!QYK)
                {
                    if (FWK)
                    {
                        formsIntegrity.Add(WPC.W(YPC.TI));
                    }
                }
                if (QYK)
                {
                    if (!YWK)
                    {
                        formsIntegrity.Add(WPC.W(YPC.PI));
                    }
                }
                if (NJ(FD.ZR))
                {
                    if (TJ(EU(L.RQ.RL1, DER.Z(23083))))
                    {
                        formsIntegrity.Add(WPC.W(YPC.XK));
                    }
                }
                // QK.M must not be null, because its Length is read when QK.KQ() returns false.
                if (QK.KQ() || QK.M.Length == 0)
                {
                    formsIntegrity.Add(WPC.W(YPC.V));
                }
                if (NJ(FD.EQ))
                {
                    if (TJ(FD.GQ))
                    {
                        formsIntegrity.Add(WPC.W(YPC.DP));
                    }
                }
                // The check applies only when OJ() is 70 or more. The message then needs both AD
                // values to satisfy NJ.
                if (OJ() >= 70)
                {
                    if (NJ(AD.RZ) && NJ(AD.YZ))
                    {
                        formsIntegrity.Add(WPC.W(YPC.PL));
                    }
                }
                return formsIntegrity;
            }
        }

        /// <summary>
        /// Returns a new empty ArrayList with an initial capacity of 5, so its Count is 0.
        /// </summary>
        public System.Collections.ArrayList OWK()
        {
            System.Collections.ArrayList list = new System.Collections.ArrayList(5);
            return list;
        }

        /// <summary>
        /// Returns false whenever QK.BR() is true. Otherwise the result depends on QK.IK: the first
        /// two keys give true, the third gives the XV result, and any other value gives false. EWK
        /// uses this to choose FD.C.
        /// </summary>
        public bool WWK
        {
            get
            {
                if (!QK.BR())
                {
                    if (!QK.IK.Equals(DER.Z(366)))
                    {
                        if (!QK.IK.Equals(DER.Z(369)))
                        {
                            if (QK.IK.Equals(DER.Z(372)))
                            {
                                return XV(DER.Z(6756), DER.Z(375))
                                ;
                            }
                            return false
                            ;
                        }
                    }
                    return true
                    ;
                }
                return false
                ;
            }
        }

        /// <summary>
        /// Sets up RD, YD and DD once. If RD is already set, it returns at once. If L.UZ is false,
        /// it clears DD and returns. If L.XB.FZ is not a TaxQCDataRep, RD stays null and DD is left
        /// as it was.
        /// </summary>
        void GWK()
        {
            if ((RD != null) || !L.UZ)
            {
                if (!L.UZ)
                {
                    DD = false;
                }
                return;
            }
            RD = L.XB.FZ as TaxQCDataRep;
            if (RD == null)
            {
                return;
            }
            // U must be a valid row index in RD.TP_D. The row is cast with as, so a row of another
            // type leaves YD null.
            YD = RD.TP_D.Rows[U] as TaxQCDataRep.XXR;
            DD = true;
            // AD.QK is written only when XV fails for both AD and RD.TP_B under the same key.
            if (!XV(AD, DER.Z(19849)))
            {
                if (!XV(RD.TP_B, DER.Z(19849)))
                {
                    // L.HQ is forced to true only for the duration of the assignment. The finally
                    // block restores the saved value even if the QK setter throws.
                    bool previous;
                    previous = L.HQ;
                    L.HQ = true;
                    try
                    {
                        AD.QK = DER.Z(3044);
                    }
                    finally
                    {
                        L.HQ = previous;
                    }
                }
            }
        }

        /// <summary>
        /// Copies three values from the L.RQ.Alimony table into V.FK, V.BK and FD.KQ. FD.KQ uses IJ
        /// with a default argument of 0.
        /// </summary>
        protected override void ZT()
        {
            V.FK = (EU(L.RQ.Alimony, DER.Z(4709)));
            V.BK = (EU(L.RQ.Alimony, DER.Z(4869)));
            FD.KQ = (IJ(L.RQ.Alimony, DER.Z(21149), 0));
        }

        /// <summary>
        /// The base handling runs first, so EWK derives the FD fields from state that base.MP has
        /// already updated.
        /// </summary>
        protected override void MP(string value)
        {
            base.MP(value);
            EWK();
        }

        public override string WI
        {
            get
            {
                return DER.Z(1097);
            }

        }

        /// <summary>
        /// Reads the reference from ApplicationStorage and generates one only when none is stored.
        /// Once a reference is saved, every later get returns that same string.
        /// </summary>
        string MWK
        {
            get
            {
                string reference = ApplicationStorage.U(DER.Z(23096));
                if (string.IsNullOrEmpty(reference))
                {
                    string seed;
                    string timeStamp;
                    int hash;
                    seed = Convert.ToString(FD.Z);
                    timeStamp = DateTime.Now.ToString(DER.Z(291));
                    // The first part is the hash of FD.Z joined with a timestamp. A negative hash
                    // is negated, so it normally prints without a minus sign.
                    reference = seed + timeStamp;
                    hash = reference.GetHashCode();
                    if (hash < 0)
                    {
                        hash *= -1;
                    }
                    reference = Convert.ToString(hash);
                    // The second part is the hash of the time in another format, made non-negative
                    // in the same way, and appended to the first.
                    hash = DateTime.Now.ToString(DER.Z(274)).GetHashCode();
                    if (hash < 0)
                    {
                        hash *= -1;
                    }
                    reference += Convert.ToString(hash);
                    // The result is always 13 characters long. For example, hashes 123456789 and
                    // 98765 give "12345678998765" (14 characters), which is cut to
                    // "1234567899876". A 10-character result would be right-padded with three '0'
                    // characters.
                    if (reference.Length > 13)
                    {
                        reference = reference.Substring(0, 13);
                    }
                    else
                    {
                        reference = reference.PadRight(13, '0');
                    }
                    ApplicationStorage.V(DER.Z(23096), reference);
                }
                return reference;
            }
        }

        /// <summary>
        /// Adds a percentage rate to the base result. The rate comes from comparing OD.LZ with HF
        /// first and then AF, and the chosen factor is multiplied by 100. For example, OD.LZ above
        /// HF with TF = 0.2 gives 20 plus base.II(amount).
        /// </summary>
        protected override double II(double amount)
        {
            double baseValue = base.II(amount);
            double rate = 0;
            if (OD.LZ > HF)
            {
                rate = TF * 100;
            }
            else if (OD.LZ > AF)
            {
                rate = IF * 100;
            }
            else
            {
                rate = SF * 100;
            }
            // This condition overrides whichever tier was chosen above: when FD.MR exceeds OD.TZ,
            // the rate is fixed at 25.75.
            if (FD.MR > OD.TZ)
            {
                rate = 25.75;
            }
            return rate + baseValue;
        }

        /// <summary>
        /// Fills FD fields from QK and other state. It runs after every MP call, so these fields
        /// are recomputed each time a value is set.
        /// </summary>
        void EWK()
        {
            // FD.R is set only for the two matching QK.HK values. Any other value leaves FD.R
            // unchanged.
            if (!QK.KR())
            {
                if (QK.HK.Equals(DER.Z(531)))
                {
                    FD.R = DER.Z(369)
                    ;
                }
                else
                {
                    if (QK.HK.Equals(DER.Z(23121)))
                    {
                        FD.R = DER.Z(366)
                        ;
                    }
                }
            }
            if ((!QK.ER()) && (!QK.HR()))
            {
                // FD.RK joins QK.VK and QK.UK with a separator key. It is built only when both
                // QK.ER() and QK.HR() are false.
                FD.RK = QK.VK + DER.Z(15382) + QK.UK;
            }
            if (WWK)
            {
                FD.C = DER.Z(369)
                ;
            }
            else
            {
                FD.C = DER.Z(366)
                ;
            }
            // Reading MWK can write to ApplicationStorage the first time, when no reference exists
            // yet.
            FD.Q = MWK;
            if (NGR.HK == 0)
            {
                FD.B = DER.Z(23138)
                ;
            }
            else
            {
                FD.B = DER.Z(23157)
                ;
            }
            if (!QK.UD())
            {
                string phone;
                phone = SJ(QK, DER.Z(3047));
                // Only a value of exactly four characters is kept, prefixed with RMR.B. Any other
                // length clears FD.N. FD.L below follows the same rule.
                if (phone.Length == 4)
                {
                    FD.N = RMR.B + phone;
                }
                else
                {
                    FD.N = "";
                }
            }
            if (!QK.XF())
            {
                string phone;
                phone = SJ(QK, DER.Z(7583));
                if (phone.Length == 4)
                {
                    FD.L = RMR.B + phone;
                }
                else
                {
                    FD.L = "";
                }
            }
        }

        /// <summary>
        /// Zeroes ZK.R and ZK.EK before running the steps. QP inside this chain runs SWK and then
        /// BP, so the full order is YZK, RP, DP, SWK, IWK, YP, FP, OP, WP, GP, VWK.
        /// </summary>
        void AWK()
        {
            ZK.R = 0;
            ZK.EK = 0;
            YZK();
            RP();
            DP();
            QP();
            YP();
            FP();
            OP();
            WP();
            GP();
            VWK();
        }

        public override void VI()
        {
        }

        /// <summary>
        /// The getter always returns -1, and the setter discards any value assigned to it.
        /// </summary>
        public override double XT
        {
            get
            {
                return -1;
            }

            set
            {
            }
        }

        /// <summary>
        /// This override and the plain getters and methods that follow return 0, so base-class code
        /// reading them sees zero. WT is the exception and returns 29.
        /// </summary>
        protected override double IP
        {
            get
            {
                return 0;
            }

        }

        protected override double TT
        {
            get
            {
                return 0;
            }

        }

        protected override double LT
        {
            set
            {
            }
        }

        protected override double JT
        {
            get
            {
                return 0;
            }

        }

        protected override double VT
        {
            get
            {
                return 0;
            }

        }

        protected override double XP
        {
            get
            {
                return 0;
            }

        }

        protected override double KP
        {
            get
            {
                return 0;
            }

        }

        protected override double WT
        {
            get
            {
                return 29;
            }

        }

        protected override string OI
        {
            get
            {
                return DER.Z(23176);
            }

        }

        protected override double PP()
        {
            return 0;
        }

        protected override double NP()
        {
            return 0;
        }

        protected override double JP()
        {
            return 0;
        }

        protected override double UP()
        {
            return 0;
        }

        protected override double MN()
        {
            return 0;
        }

        protected override double EN
        {
            get
            {
                return 0;
            }

        }

        /// <summary>
        /// Starts from YI, which is a fresh collection on each get, and adds up to four WPC.A
        /// messages comparing T5 flags with RL3 flags.
        /// </summary>
        protected override System.Collections.Specialized.StringCollection RI
        {
            get
            {
                System.Collections.Specialized.StringCollection messages = YI;
                bool t5First = TJ(EU(L.RQ.T5, DER.Z(3597)));
                bool t5Second = TJ(EU(L.RQ.T5, DER.Z(4037)));
                bool rl3Combined = TJ(EU(CD.RL3, DER.Z(15294)));
                bool rl3First = TJ(EU(CD.RL3, DER.Z(21951)));
                bool rl3Second = TJ(EU(CD.RL3, DER.Z(22730)));
                bool rl3Extra = TJ(EU(CD.RL3, DER.Z(15305)));
                // (a && !b) || (!a && b) is true exactly when the two flags differ. For example, a
                // T5 amount with no matching RL3 amount adds the message, and so does the reverse.
                // Two flags that agree add nothing.
                if ((t5First && !rl3First) || ((!t5First) && (rl3First != false)))
                {
                    messages.Add(WPC.A(YPC.QA, DER.Z(5184), DER.Z(23203)));
                }
                if ((t5Second && !rl3Second) || ((!t5Second) && (rl3Second != false)))
                {
                    messages.Add(WPC.A(YPC.QA, DER.Z(4050), DER.Z(23208)));
                }
                // Here the T5 side is the OR of both T5 flags. The message appears when that OR
                // differs from the combined RL3 flag, and the next check applies the same rule to
                // the extra RL3 flag.
                if (((t5First || t5Second) && !rl3Combined) || ((!t5First) && (!t5Second) && (rl3Combined != false)))
                {
                    messages.Add(WPC.A(YPC.QA, DER.Z(23213), DER.Z(6691)));
                }
                if (((t5First || t5Second) && !rl3Extra) || ((!t5First) && (!t5Second) && (rl3Extra != false)))
                {
                    messages.Add(WPC.A(YPC.QA, DER.Z(23213), DER.Z(18862)));
                }
                return messages;
            }
        }

        /// <summary>
        /// Extends base.CI with checks on the HJ values under one key, compared against CK, AK and
        /// XK amounts.
        /// </summary>
        protected override System.Collections.Specialized.StringCollection CI
        {
            get
            {
                System.Collections.Specialized.StringCollection messages = base.CI;
                if (TJ(XK.TQ))
                {
                    if (NJ(HJ(DER.Z(6560), DER.Z(1924))))
                    {
                        messages.Add(WPC.W(YPC.KY));
                    }
                }
                // The message is added when the HJ value is strictly greater than the sum of CK.Q,
                // CK.D and AK.HZ. Equality adds nothing.
                if (HJ(DER.Z(6560), DER.Z(1911)) > CK.Q + CK.D + AK.HZ)
                {
                    messages.Add(WPC.W(YPC.FY));
                }
                if (TJ(HJ(DER.Z(6560), DER.Z(23224))))
                {
                    if (NJ(CK.Q))
                    {
                        if (NJ(AK.HZ))
                        {
                            messages.Add(WPC.W(YPC.YY));
                        }
                    }
                }
                // 2000 is a fixed threshold, and an amount of exactly 2000 does not trigger the
                // message.
                if (HJ(DER.Z(6560), DER.Z(23224)) > 2000)
                {
                    if (NJ(XK.TQ))
                    {
                        messages.Add(WPC.W(YPC.OY));
                    }
                }
                // hasAmounts is true if any of the five CK values passes TJ. The two checks that
                // follow are exclusive, so at most one of YPC.WY and YPC.GY is added.
                bool hasAmounts = (((TJ(CK.AK) || TJ(CK.PK)) || TJ(CK.JK)) || TJ(CK.VK)) || TJ(CK.BZ);
                if (hasAmounts)
                {
                    if (NJ(HJ(DER.Z(6560), DER.Z(6569))))
                    {
                        messages.Add(WPC.W(YPC.WY));
                    }
                }
                if (!hasAmounts)
                {
                    if (PJ(HJ(DER.Z(6560), DER.Z(6569))))
                    {
                        messages.Add(WPC.W(YPC.GY));
                    }
                }
                return messages;
            }
        }

        /// <summary>
        /// Runs DWK on the CI collection. If DWK throws, the exception message is appended with a
        /// prefix, and any messages DWK added before failing are kept.
        /// </summary>
        protected override System.Collections.Specialized.StringCollection FI
        {
            get
            {
                System.Collections.Specialized.StringCollection messages = CI;
                try
                {
                    DWK(messages);
                }
                catch (Exception ex)
                {
                    messages.Add(DER.Z(23233) + ex.Message);
                }
                return messages;
            }
        }

        /// <summary>
        /// Ignores its argument.
        /// </summary>
        public override void UI(bool value)
        {
        }

        /// <summary>
        /// The getter has side effects: it writes OD.B, OD.Q and OD.C each time it is read, then
        /// returns OD.C = OD.B - OD.Q. For example, 500 and 120 give 380.
        /// </summary>
        double HWK
        {
            get
            {
                OD.B = EU(CD.RL22, DER.Z(4925));
                OD.Q = EU(L.RQ.RL1, DER.Z(23266));
                OD.C = OD.B - OD.Q;
                return OD.C;
            }
        }

        protected override double ST
        {
            get
            {
                // ZI() is called on the result of L.HR before the HJ value is read, so that read
                // sees whatever ZI() does first.
                L.HR(DER.Z(4630), 0).ZI();
                if (NJ(HJ(DER.Z(4630), DER.Z(5560))))
                {
                    return ZK.V;
                }
                return LU(KK.S, 0.165);
            }

        }

        /// <summary>
        /// Returns at once when L.CQ is true, as do all the copy methods here. It zeroes one column
        /// in CD.RL6 rows where that column is not null, and null cells stay null. Then, for each
        /// slip row, it copies two values by slip index, skipping null values.
        /// </summary>
        protected override void RP()
        {
            if (L.CQ)
            {
                return;
            }
            DataTable slips;
            DataTable source;
            slips = L.YQ(DER.Z(4459));
            source = CD.RL6;
            int index;
            index = 0;
            while (index < source.Rows.Count)
            {
                if (!source.Rows[index].IsNull(source.Columns[DER.Z(4925)]))
                {
                    source.Rows[index][DER.Z(4925)] = 0d;
                }
                index += 1;
            }
            int slipIndex;
            slipIndex = 0;
            while (slipIndex < slips.Rows.Count)
            {
                object value;
                value = L.XR(DER.Z(4459), DER.Z(13349), slipIndex);
                if (value != null)
                {
                    L.JQ(DER.Z(23277), DER.Z(4925), slipIndex, value);
                }
                value = L.XR(DER.Z(4459), DER.Z(23284), slipIndex);
                if (value != null)
                {
                    L.JQ(DER.Z(23277), DER.Z(23284), slipIndex, value);
                }
                slipIndex += 1;
            }
        }

        /// <summary>
        /// Clears four columns in every CD.RL25 row, then copies five slip columns per slip row.
        /// Slip columns map to differently keyed target columns, and the fifth column is copied
        /// without having been cleared.
        /// </summary>
        protected override void DP()
        {
            if (L.CQ)
            {
                return;
            }
            DataTable slips;
            DataTable source;
            string[] array;
            string[] columnNames;
            string item;
            object value;
            slips = L.YQ(DER.Z(5299));
            source = CD.RL25;
            int index;
            index = 0;
            while (index < source.Rows.Count)
            {
                columnNames = new string[4]
                    { DER.Z(15294), DER.Z(23293), DER.Z(4914), DER.Z(16450) }
                ;
                array = columnNames;
                int columnIndex;
                columnIndex = 0;
                while (columnIndex < columnNames.Length)
                {
                    item = array[columnIndex];
                    if (!source.Rows[index].IsNull(source.Columns[item]))
                    {
                        source.Rows[index][item] = 0d;
                    }
                    columnIndex += 1;
                }
                index += 1;
            }
            int slipIndex;
            slipIndex = 0;
            while (slipIndex < slips.Rows.Count)
            {
                value = L.XR(DER.Z(5299), DER.Z(3610), slipIndex);
                if (value != null)
                {
                    L.JQ(DER.Z(23306), DER.Z(15294), slipIndex, value);
                }
                value = L.XR(DER.Z(5299), DER.Z(10727), slipIndex);
                if (value != null)
                {
                    L.JQ(DER.Z(23306), DER.Z(23293), slipIndex, value);
                }
                value = L.XR(DER.Z(5299), DER.Z(13349), slipIndex);
                if (value != null)
                {
                    L.JQ(DER.Z(23306), DER.Z(4914), slipIndex, value);
                }
                value = L.XR(DER.Z(5299), DER.Z(3689), slipIndex);
                if (value != null)
                {
                    L.JQ(DER.Z(23306), DER.Z(16450), slipIndex, value);
                }
                value = L.XR(DER.Z(5299), DER.Z(23284), slipIndex);
                if (value != null)
                {
                    L.JQ(DER.Z(23306), DER.Z(23284), slipIndex, value);
                }
                slipIndex += 1;
            }
        }

        /// <summary>
        /// Rows where XV on the row with key 23315 is true are neither cleared nor rewritten. A
        /// slip index past the end of CD.RL3 is always written, so L.JQ gets indexes the table does
        /// not yet have.
        /// </summary>
        protected override void FP()
        {
            if (L.CQ)
            {
                return;
            }
            DataTable slips;
            DataTable source;
            string[] array;
            string[] columnNames;
            string item;
            double value;
            double amount;
            slips = L.YQ(DER.Z(3671));
            source = CD.RL3;
            int index;
            index = 0;
            while (index < source.Rows.Count)
            {
                if (!XV(source.Rows[index], DER.Z(23315)))
                {
                    columnNames = new string[7]
                        { DER.Z(16406), DER.Z(1152), DER.Z(4914), DER.Z(16417), DER.Z(1126), DER.Z(16450), DER.Z(22710) }
                    ;
                    array = columnNames;
                    int columnIndex;
                    columnIndex = 0;
                    while (columnIndex < columnNames.Length)
                    {
                        item = array[columnIndex];
                        if (!source.Rows[index].IsNull(source.Columns[item]))
                        {
                            source.Rows[index][item] = 0d;
                        }
                        columnIndex += 1;
                    }

                }
                index += 1;
            }
            int slipIndex;
            slipIndex = 0;
            while (slipIndex < slips.Rows.Count)
            {
                if (slipIndex >= source.Rows.Count || !XV(source.Rows[slipIndex], DER.Z(23315)))
                {
                    // The percentage is turned into a share between 0 and 1. For example, 40 gives
                    // 0.4, -5 gives 0, and 150 gives 1.5, which becomes 1. The value also becomes
                    // 1 when UJ(value, 0) holds.
                    value = L.SC(DER.Z(3671), DER.Z(5316), slipIndex) / 100;
                    if (value < 0)
                    {
                        value = 0;
                    }
                    else if (UJ(value, 0) || value > 1)
                    {
                        value = 1;
                    }
                    amount = L.SC(DER.Z(3671), DER.Z(4672), slipIndex) * value;
                    L.JQ(DER.Z(21544), DER.Z(16406), slipIndex, amount);
                    amount = L.SC(DER.Z(3671), DER.Z(4500), slipIndex) * value;
                    L.JQ(DER.Z(21544), DER.Z(1152), slipIndex, amount);
                    amount = L.SC(DER.Z(3671), DER.Z(4422), slipIndex) * value;
                    L.JQ(DER.Z(21544), DER.Z(4914), slipIndex, amount);
                    amount = L.SC(DER.Z(3671), DER.Z(3645), slipIndex) * value;
                    L.JQ(DER.Z(21544), DER.Z(16417), slipIndex, amount);
                    amount = L.SC(DER.Z(3671), DER.Z(3658), slipIndex) * value;
                    L.JQ(DER.Z(21544), DER.Z(1126), slipIndex, amount);
                    // This target column receives the sum of two slip columns, each scaled by the
                    // share.
                    amount = L.SC(DER.Z(3671), DER.Z(4474), slipIndex) * value + L.SC(DER.Z(3671), DER.Z(13904), slipIndex) * value;
                    L.JQ(DER.Z(21544), DER.Z(16450), slipIndex, amount);
                    amount = L.SC(DER.Z(3671), DER.Z(4513), slipIndex) * value;
                    L.JQ(DER.Z(21544), DER.Z(22710), slipIndex, amount);
                    // This column is copied through L.UC without scaling.
                    L.JQ(DER.Z(21544), DER.Z(23284), slipIndex, L.UC(DER.Z(3671), DER.Z(23284), slipIndex));
                }
                slipIndex += 1;
            }
        }

        /// <summary>
        /// Follows the FP pattern with twelve cleared columns. The share is raised to 1 only when
        /// it is above 1 or UJ(value, 0) holds, so a negative share passes through unchanged.
        /// </summary>
        protected override void YP()
        {
            if (L.CQ)
            {
                return;
            }
            DataTable slips;
            DataTable source;
            string[] array;
            string[] columnNames;
            int slipIndex;
            slips = L.YQ(DER.Z(4122));
            source = CD.RL16;
            int rowIndex;
            for (rowIndex = 0; rowIndex < source.Rows.Count; rowIndex += 1)
            {
                if (!XV(source.Rows[rowIndex], DER.Z(23315)))
                {
                    columnNames = new string[12]
                        { DER.Z(4925), DER.Z(15294), DER.Z(22684), DER.Z(22697), DER.Z(4914), DER.Z(16417), DER.Z(16406), DER.Z(16450), DER.Z(1152), DER.Z(22710), DER.Z(23326), DER.Z(23337) }
                    ;
                    array = columnNames;
                    int columnIndex;
                    columnIndex = 0;
                    while (columnIndex < columnNames.Length)
                    {
                        string item;
                        item = array[columnIndex];
                        if (!source.Rows[rowIndex].IsNull(source.Columns[item]))
                        {
                            source.Rows[rowIndex][item] = 0d;
                        }
                        columnIndex += 1;
                    }
                }
            }
            slipIndex = 0;
            while (slipIndex < slips.Rows.Count)
            {
                if (slipIndex >= source.Rows.Count || !XV(source.Rows[slipIndex], DER.Z(23315)))
                {
                    double value;
                    double firstAmount;
                    double secondAmount;
                    double amount;
                    value = L.SC(DER.Z(4122), DER.Z(5316), slipIndex) / 100;
                    if (UJ(value, 0) || value > 1)
                    {
                        value = 1;
                    }
                    firstAmount = L.SC(DER.Z(4122), DER.Z(5225), slipIndex) * value;
                    secondAmount = L.SC(DER.Z(4122), DER.Z(5189), slipIndex) * value;
                    L.JQ(DER.Z(22675), DER.Z(1152), slipIndex, firstAmount + secondAmount);
                    // The two amounts are divided by NR and JR. With double arithmetic, a zero
                    // divisor gives infinity or NaN rather than an exception.
                    L.JQ(DER.Z(22675), DER.Z(22684), slipIndex, firstAmount / NR);
                    L.JQ(DER.Z(22675), DER.Z(22697), slipIndex, secondAmount / JR);
                    // Scales the two divided amounts by UR and VR and adds them. For example,
                    // 100/2*0.5 + 60/3*1 = 25 + 20 = 45.
                    L.JQ(DER.Z(22675), DER.Z(22710), slipIndex, firstAmount / NR * UR + secondAmount / JR * VR);
                    // Stores the difference of two slip columns, scaled by the share.
                    amount = (L.SC(DER.Z(4122), DER.Z(4087), slipIndex) - L.SC(DER.Z(4122), DER.Z(3676), slipIndex)) * value;
                    L.JQ(DER.Z(22675), DER.Z(4925), slipIndex, amount);
                    amount = (L.SC(DER.Z(4122), DER.Z(13083), slipIndex) + L.SC(DER.Z(4122), DER.Z(15658), slipIndex)) * value;
                    L.JQ(DER.Z(22675), DER.Z(16450), slipIndex, amount);
                    amount = L.SC(DER.Z(4122), DER.Z(7173), slipIndex) * value;
                    L.JQ(DER.Z(22675), DER.Z(15294), slipIndex, amount);
                    amount = L.SC(DER.Z(4122), DER.Z(4000), slipIndex) * value;
                    L.JQ(DER.Z(22675), DER.Z(4914), slipIndex, amount);
                    L.JQ(DER.Z(22675), DER.Z(16417), slipIndex, L.SC(DER.Z(4122), DER.Z(3597), slipIndex) * value + L.SC(DER.Z(4122), DER.Z(3628), slipIndex) * value);
                    amount = L.SC(DER.Z(4122), DER.Z(13792), slipIndex) * value;
                    L.JQ(DER.Z(22675), DER.Z(16406), slipIndex, amount);
                    amount = L.SC(DER.Z(4122), DER.Z(4487), slipIndex) * value;
                    L.JQ(DER.Z(22675), DER.Z(23326), slipIndex, amount);
                    amount = L.SC(DER.Z(4122), DER.Z(3610), slipIndex) * value;
                    L.JQ(DER.Z(22675), DER.Z(23337), slipIndex, amount);
                    L.JQ(DER.Z(22675), DER.Z(23284), slipIndex, L.UC(DER.Z(4122), DER.Z(23284), slipIndex));
                }
                slipIndex += 1;
            }
        }

        /// <summary>
        /// Clears two CD.RL5 columns in rows not excluded by XV, then copies the matching two slip
        /// columns. Null slip values leave the target cell as it was.
        /// </summary>
        protected override void OP()
        {
            if (L.CQ)
            {
                return;
            }
            DataTable slips;
            DataTable source;
            string[] array;
            string[] columnNames;
            string item;
            int slipIndex;
            object value;
            slips = L.YQ(DER.Z(4018));
            source = CD.RL5;
            int rowIndex;
            rowIndex = 0;
            while (rowIndex < source.Rows.Count)
            {
                if (!XV(source.Rows[rowIndex], DER.Z(23315)))
                {
                    columnNames = new string[2]
                        { DER.Z(23284), DER.Z(4925) }
                    ;
                    array = columnNames;
                    int columnIndex;
                    columnIndex = 0;
                    while (columnIndex < columnNames.Length)
                    {
                        item = array[columnIndex];
                        if (!source.Rows[rowIndex].IsNull(source.Columns[item]))
                        {
                            source.Rows[rowIndex][item] = 0d;
                        }
                        columnIndex += 1;
                    }

                }
                rowIndex += 1;
            }
            slipIndex = 0;
            while (slipIndex < slips.Rows.Count)
            {
                if (slipIndex >= source.Rows.Count || !XV(source.Rows[slipIndex], DER.Z(23315)))
                {
                    value = L.XR(DER.Z(4018), DER.Z(4037), slipIndex);
                    if (value != null)
                    {
                        L.JQ(DER.Z(23348), DER.Z(4925), slipIndex, value);
                    }
                    value = L.XR(DER.Z(4018), DER.Z(23284), slipIndex);
                    if (value != null)
                    {
                        L.JQ(DER.Z(23348), DER.Z(23284), slipIndex, value);
                    }
                }
                slipIndex += 1;
            }
        }

        /// <summary>
        /// Nothing is cleared. Each of the eight columns is copied under the same name from the
        /// slip table to the target key, skipping null values.
        /// </summary>
        protected override void WP()
        {
            if (L.CQ)
            {
                return;
            }
            DataTable slips;
            TaxQCDataRep.RL18DataTable source;
            string[] array;
            int slipIndex;
            object value;
            slips = L.YQ(DER.Z(14630));
            source = CD.RL18;
            array = new string[8]
                { DER.Z(23284), DER.Z(14641), DER.Z(4422), DER.Z(3658), DER.Z(4474), DER.Z(3976), DER.Z(4087), DER.Z(14690) }
            ;
            slipIndex = 0;
            while (slipIndex < slips.Rows.Count)
            {
                string[] columns;
                columns = array;
                int columnIndex;
                columnIndex = 0;
                while (columnIndex < array.Length)
                {
                    string item;
                    item = columns[columnIndex];
                    value = L.XR(DER.Z(14630), item, slipIndex);
                    if (value != null)
                    {
                        L.JQ(DER.Z(23355), item, slipIndex, value);
                    }
                    columnIndex += 1;
                }
                slipIndex += 1;
            }
        }

        /// <summary>
        /// array and targetColumns are parallel: slip column array[i] is written to
        /// targetColumns[i]. Both must keep the same length and order.
        /// </summary>
        protected override void GP()
        {
            if (L.CQ)
            {
                return;
            }
            DataTable slips;
            TaxQCDataRep.RL15DataTable source;
            string[] array;
            string[] targetColumns;
            int slipIndex;
            object value;
            slips = L.YQ(DER.Z(29));
            source = CD.RL15;
            array = new string[2]
                { DER.Z(23284), DER.Z(14746) }
            ;
            targetColumns = new string[2]
                { DER.Z(23284), DER.Z(3645) }
            ;
            slipIndex = 0;
            while (slipIndex < slips.Rows.Count)
            {
                int columnIndex;
                for (columnIndex = 0; columnIndex < array.Length; columnIndex += 1)
                {
                    value = L.XR(DER.Z(29), array[columnIndex], slipIndex);
                    if (value != null)
                    {
                        L.JQ(DER.Z(23364), targetColumns[columnIndex], slipIndex, value);
                    }
                }
                slipIndex += 1;
            }
        }

        /// <summary>
        /// Runs SWK and then BP. BP checks L.CQ again on its own, because it can also be called
        /// directly.
        /// </summary>
        protected override void QP()
        {
            if (L.CQ)
            {
                return;
            }
            SWK();
            BP();
        }

        protected override void BP()
        {
            if (L.CQ)
            {
                return;
            }
            IWK();
        }
    }
}
