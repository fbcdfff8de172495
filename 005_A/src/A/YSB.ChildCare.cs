/*
 * Works out a dependant-expense claim on the UserT778 row, plus several smaller calculations on
 * other rows of the same data set. ORK adds up DependExp rows, either for one dependant key or for
 * every row FRK accepts. HRK calls ORK for each dependant while sorting dependants into three age
 * bands. It then caps the band allowance by the allowed total and by two-thirds of an income sum,
 * subtracts a spouse amount and hands each result to TU. SRK, ZP, TRK, JRK and URK fill fields of
 * one row from values already on it and on shared objects such as AK, QK, V and CK.
 */
using System;
using System.Data;
using ZenleRex.TaxEngine2014.TaxDataRep;
using ZenleRex.TaxEngine2014.DesktopVsMaui.Logic;

namespace A;

public abstract partial class YSB : FSB
{
    /// <summary>
    /// Returns RMR.Z minus the integer in the first four characters of C, for the first dependant
    /// whose R equals K, whose C is eight characters long and which passes both flag checks. If the
    /// conversion throws, that dependant is skipped and the search goes on. Returns 0 when no
    /// dependant matches.
    /// </summary>
    protected int BQK(string K)
    {
        ZenleRex.TaxEngine2014.TaxDataRep.KVB dependant = default(ZenleRex.TaxEngine2014.TaxDataRep.KVB);
        foreach (DataRow row in L.RQ.Dependant.Rows)
        {
            dependant = row as ZenleRex.TaxEngine2014.TaxDataRep.KVB;
            if (!dependant.MZ() && dependant.R.Equals(K) && !dependant.WZ() && dependant.C.Length == 8)
            {
                try
                {
                    return RMR.Z - Convert.ToInt32(dependant.C.Substring(0, 4));
                }
                catch (Exception)
                {
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Same as the three-argument overload, but the young-children total is thrown away.
    /// </summary>
    protected double ORK(string K, bool Z)
    {
        double youngChildrenAmount = default(double);
        return ORK(K, Z, out youngChildrenAmount);
    }

    /// <summary>
    /// With K null, it totals every row FRK accepts and also sums into B the claimed amounts of
    /// rows whose age is at most 6. With a key, it totals only rows whose Q equals K and leaves B
    /// at 0. Each counted row also gets O = PU(R, D) written back to it. Z picks whether the
    /// allowed sum or the claimed sum is returned.
    /// </summary>
    protected double ORK(string K, bool Z, out double B)
    {
        double claimed = 0.0;
        double firstAllowed = 0.0;
        double allowed = 0.0;
        B = 0.0;
        bool limitFirstRows = WI.Equals(DER.Z(1097));
        int index = 0;
        foreach (DataRow row in L.RQ.DependExp.Rows)
        {
            ZenleRex.TaxEngine2014.TaxDataRep.ZVB expense = row as ZenleRex.TaxEngine2014.TaxDataRep.ZVB;
            if (expense == null || expense.V() || expense.BK())
            {
                continue;
            }
            int age = 0;
            if (K == null)
            {
                if (FRK(expense.Q, out age))
                {
                    claimed += expense.R;
                    if (age <= 6)
                    {
                        B += expense.R;
                    }
                    expense.O = PU(expense.R, expense.D);
                    allowed += expense.O;
                }
            }
            else if (K.Equals(expense.Q))
            {
                claimed += expense.R;
                expense.O = PU(expense.R, expense.D);
                allowed += expense.O;
            }
            // index grows only for rows that are not skipped, so firstAllowed keeps the running
            // allowed total after the first eight counted rows. With ten counted rows allowing 100
            // each, firstAllowed is 800 and JQ receives 200.
            if (index++ <= 7 && limitFirstRows)
            {
                firstAllowed = allowed;
            }
        }
        if (limitFirstRows)
        {
            L.JQ(DER.Z(15793), DER.Z(15802), allowed - firstAllowed);
        }
        if (Z)
        {
            return allowed;
        }
        return claimed;
    }

    /// <summary>
    /// Returns false only when K equals one of fifteen DER.Z values, and true otherwise, including
    /// for null.
    /// </summary>
    private bool WRK(string K)
    {
        if (K != null && (K == DER.Z(15809) || K == DER.Z(15822) || K == DER.Z(15831) || K == DER.Z(15844)
            || K == DER.Z(15853) || K == DER.Z(15862) || K == DER.Z(15873) || K == DER.Z(15894)
            || K == DER.Z(15913) || K == DER.Z(15948) || K == DER.Z(15983) || K == DER.Z(16004)
            || K == DER.Z(16027) || K == DER.Z(16050) || K == DER.Z(16071)))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// True for null, empty or one of four DER.Z values. ERK also accepts those same four values.
    /// </summary>
    private bool GRK(string K)
    {
        if (string.IsNullOrEmpty(K))
        {
            return true;
        }
        string text;
        if ((text = K) != null && (text == DER.Z(5761) || text == DER.Z(5778) || text == DER.Z(5789) || text == DER.Z(5796)))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Checks against seven of the fifteen values that WRK uses, so any key that MRK rejects is
    /// also rejected by WRK.
    /// </summary>
    private bool MRK(string K)
    {
        if (K != null && (K == DER.Z(15853) || K == DER.Z(15862) || K == DER.Z(15873) || K == DER.Z(15894)
            || K == DER.Z(15913) || K == DER.Z(15948) || K == DER.Z(16071)))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// True only for one of sixteen DER.Z values, and false for null.
    /// </summary>
    private bool ERK(string K)
    {
        if (K != null && (K == DER.Z(5761) || K == DER.Z(5778) || K == DER.Z(5789) || K == DER.Z(5796)
            || K == DER.Z(16088) || K == DER.Z(16101) || K == DER.Z(16112) || K == DER.Z(16127)
            || K == DER.Z(5805) || K == DER.Z(5832) || K == DER.Z(5857) || K == DER.Z(5874)
            || K == DER.Z(16138) || K == DER.Z(16149) || K == DER.Z(16162) || K == DER.Z(16173)))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True when L.UZ is set or when QK.IK equals either of two DER.Z values. HRK uses it as one of
    /// the conditions for its limited path.
    /// </summary>
    public bool ARK
    {
        get
        {
            if (L.UZ || QK.IK.Equals(DER.Z(366)) || QK.IK.Equals(DER.Z(369)))
            {
                return true;
            }
            return false;
        }
    }

    private void HRK()
    {
        if (!(L.RQ.UserT778.Rows[U] is ZenleRex.TaxEngine2014.TaxDataRep.ACQ t778))
        {
            return;
        }
        bool limitedClaim = false;
        // lowerIncome compares this side's net income with otherIncome. On a tie, QK.Z greater
        // than QK.JK decides it.
        double otherIncome = V.YZ + V.U;
        double netIncome = QK.BZ;
        if (L.UZ)
        {
            netIncome += KZK.SC(KZK.RQ.UserNetIncome, DER.Z(5636));
        }
        bool lowerIncome = netIncome < otherIncome || (netIncome == otherIncome && QK.Z > QK.JK);
        t778.OZ = otherIncome + V.FZ;
        // Any one of six XV flags on this row selects the special-case branch further down.
        bool specialCase = XV(t778, DER.Z(16184)) || XV(t778, DER.Z(16189)) || XV(t778, DER.Z(16194)) || XV(t778, DER.Z(16199)) || XV(t778, DER.Z(16204)) || XV(t778, DER.Z(16209));
        SC = !lowerIncome;
        t778.C = 0.0;
        foreach (DataRow row in L.RQ.DependExp.Rows)
        {
            ZenleRex.TaxEngine2014.TaxDataRep.ZVB expense = row as ZenleRex.TaxEngine2014.TaxDataRep.ZVB;
            // Any DependExp row whose M is above 52 is reset to 0, and a message is logged for
            // each reset.
            if (expense.GK() || expense.M <= 52)
            {
                continue;
            }
            expense.M = 0;
            L.NR(DPC.B, YPC.EK, DER.Z(100), DER.Z(16214));
        }
        // The limited path clears every UserT778 column whose name starts with the DER.Z(7548)
        // prefix, except two. String columns are set to empty and all others to zero. The band
        // sums and band counts are zeroed as well.
        if (ARK && lowerIncome && !specialCase && !L.CQ)
        {
            limitedClaim = true;
            foreach (DataColumn column in L.RQ.UserT778.Columns)
            {
                if (column.ColumnName.Length >= 4 && column.ColumnName.Substring(0, 4).Equals(DER.Z(7548)) && !column.ColumnName.Equals(DER.Z(12519)) && !column.ColumnName.Equals(DER.Z(16219)))
                {
                    if (column.DataType == typeof(string))
                    {
                        t778[column.ColumnName] = "";
                    }
                    else
                    {
                        t778[column.ColumnName] = 0;
                    }
                }
            }
            AK.B = (AK.ZK = (AK.KK = 0.0));
            t778.O = (t778.S = (t778.M = 0));
            TU(DER.Z(5609), DER.Z(5636), t778.CK);
        }
        else
        {
            t778.O = (t778.S = (t778.M = 0));
            try
            {
                AK.B = (AK.ZK = (AK.KK = 0.0));
                foreach (DataRow row in L.RQ.Dependant.Rows)
                {
                    // A dependant whose birth date does not parse is skipped, and the loop goes on
                    // with the remaining dependants.
                    if (!(row is ZenleRex.TaxEngine2014.TaxDataRep.KVB dependant) || dependant.WZ() || dependant.MZ())
                    {
                        continue;
                    }
                    string birthDate = dependant.C;
                    // The claimed total for this dependant is computed before the birth-date
                    // checks, so a dependant skipped below still triggers ORK's write-backs to its
                    // expense rows.
                    double expenses = ORK(dependant.R);
                    if (birthDate.Length == 0)
                    {
                        continue;
                    }
                    if (birthDate.Length < 4 || !int.TryParse(birthDate.Substring(0, 4), out int birthYear))
                    {
                        continue;
                    }
                    int age = RMR.Z - birthYear;
                    // Because the first test only needs a birth year no later than RMR.Z, a
                    // dependant with S equal to DER.Z(369) that fails VZ always lands in this
                    // band, whatever its age. Such a dependant is dropped entirely when both BB
                    // and WRK are false.
                    if (birthYear <= RMR.Z && !dependant.VZ() && dependant.S.Equals(DER.Z(369)))
                    {
                        if (!dependant.BB() && !WRK(dependant.L))
                        {
                            continue;
                        }
                        t778.M++;
                        AK.ZK += expenses;
                    }
                    else if (age <= 6)
                    {
                        t778.O++;
                        AK.B += expenses;
                    }
                    else if ((age <= 16 && age > 6) || (age <= 17 && !dependant.VZ() && dependant.S.Equals(DER.Z(366))))
                    {
                        if (dependant.BB() || WRK(dependant.L))
                        {
                            t778.S++;
                            AK.KK += expenses;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            double youngChildrenAmount = default(double);
            // Allowed total over every row FRK accepts. R gets the claimed amount of children aged
            // 6 or under, not their allowed amount.
            t778.D = (t778.U = (t778.C = ORK((string)null, true, out youngChildrenAmount)));
            t778.R = youngChildrenAmount;
            if (WI.Equals(DER.Z(1097)))
            {
                L.JQ(DER.Z(15793), DER.Z(16263), t778.U);
            }
            // When NJ(C) holds, all three band counts are zeroed, which makes the band allowance
            // below zero.
            if (NJ(t778.C))
            {
                t778.O = 0;
                t778.M = 0;
                t778.S = 0;
            }
            // For example, two children in the youngest band and one in the oldest give W = 14000,
            // N = 4000 and L = 18000.
            t778.W = (double)t778.O * 7000.0;
            t778.A = (double)t778.M * 10000.0;
            t778.N = (double)t778.S * 4000.0;
            t778.L = t778.W + t778.N + t778.A;
            ZenleRex.TaxEngine2014.TaxDataRep.KCQ line130 = L.RQ.UserT1Line130.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.KCQ;
            t778.XK = CK.Q + CK.D + EU(L.RQ.UserT4A, DER.Z(13424)) + line130.S + CK.YZ;
            // Each of these five extra amounts is added only when it is positive, so negative
            // values never reduce XK.
            if (CK.EK > 0.0)
            {
                t778.XK += CK.EK;
            }
            if (CK.TK > 0.0)
            {
                t778.XK += CK.TK;
            }
            if (CK.NK > 0.0)
            {
                t778.XK += CK.NK;
            }
            if (CK.UK > 0.0)
            {
                t778.XK += CK.UK;
            }
            if (CK.KZ > 0.0)
            {
                t778.XK += CK.KZ;
            }
            t778.V = t778.XK + t778.KK;
            // For example, V = 30000 gives ZK = 20000. With L = 18000 and U = 12000, BK then
            // becomes 12000, the smallest of the three.
            t778.ZK = t778.V * 2.0 / 3.0;
            double limit = t778.L;
            if (limit > t778.U)
            {
                limit = t778.U;
            }
            if (limit > t778.ZK)
            {
                limit = t778.ZK;
            }
            t778.BK = limit;
            // The deduction QK is taken from KZK's net income only on the higher-income side, and
            // only when the spouse's row has at least one of the same six flags.
            if (L.UZ && !lowerIncome)
            {
                ZenleRex.TaxEngine2014.TaxDataRep.ACQ spouseT778 = L.XB.RQ.UserT778.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.ACQ;
                t778.QK = ((XV(spouseT778, DER.Z(16184)) || XV(spouseT778, DER.Z(16189)) || XV(spouseT778, DER.Z(16194)) || XV(spouseT778, DER.Z(16199)) || XV(spouseT778, DER.Z(16204)) || XV(spouseT778, DER.Z(16209))) ? KZK.SC(KZK.RQ.UserNetIncome, DER.Z(5636)) : 0.0);
            }
            else
            {
                t778.QK = 0.0;
            }
            limit = t778.BK - t778.QK;
            // The result is floored at zero, so a deduction larger than BK leaves CK at 0 rather
            // than a negative value.
            t778.CK = ((limit < 0.0) ? 0.0 : limit);
            TU(DER.Z(5609), DER.Z(5636), t778.CK);
            // In the special case, CK is replaced by VK, the smaller of BK and the flag-weighted
            // amount UK. PK and JK each add to UK only when their own flags are set.
            if (specialCase)
            {
                t778.CK = 0.0;
                t778.QK = 0.0;
                limitedClaim = true;
                t778.HK = t778.L;
                t778.IK = LU(t778.HK, 0.025);
                if (XV(t778, DER.Z(16184)))
                {
                    t778.PK = t778.TK * t778.IK;
                }
                else
                {
                    t778.PK = 0.0;
                }
                if (XV(t778, DER.Z(16189)) || XV(t778, DER.Z(16194)) || XV(t778, DER.Z(16199)) || XV(t778, DER.Z(16204)) || XV(t778, DER.Z(16209)))
                {
                    t778.JK = t778.NK * t778.IK;
                }
                else
                {
                    t778.JK = 0.0;
                }
                t778.UK = t778.PK + t778.JK;
                t778.VK = ((t778.BK < t778.UK) ? t778.BK : t778.UK);
                TU(DER.Z(5609), DER.Z(5636), t778.VK);
            }
            else
            {
                t778.HK = (t778.IK = 0.0);
            }
        }
        DQK();
        // The second pass below runs only when UJ(ZK, BK) and the TJ check on the Schedule11 value
        // both hold.
        if (!UJ(t778.ZK, t778.BK) || !TJ(HJ(L.RQ.UserSchedule11, DER.Z(3645))))
        {
            return;
        }
        t778.KZ = LU(t778.L, 0.025);
        t778.BZ = t778.QZ * t778.KZ;
        t778.CZ = t778.RZ * t778.KZ;
        t778.DZ = t778.BZ + t778.CZ;
        // The limited flag chooses whether VK or CK is the amount already claimed, and that amount
        // feeds FZ, YZ and EZ.
        if (limitedClaim)
        {
            t778.FZ = PU(t778.L, t778.VK);
            t778.YZ = PU(t778.U, t778.VK);
        }
        else
        {
            t778.FZ = PU(t778.L, t778.CK);
            t778.YZ = PU(t778.U, t778.CK);
        }
        t778.WZ = LU(t778.OZ, 2.0 / 3.0);
        t778.GZ = ((!limitedClaim) ? 0.0 : (t778.UK - t778.ZK));
        // MZ becomes the smallest of DZ, FZ, YZ and WZ, and GZ is included in that minimum only on
        // the limited path. AZ then adds MZ to the amount already claimed.
        t778.MZ = t778.DZ;
        if (t778.MZ > t778.FZ)
        {
            t778.MZ = t778.FZ;
        }
        if (t778.MZ > t778.YZ)
        {
            t778.MZ = t778.YZ;
        }
        if (t778.MZ > t778.WZ)
        {
            t778.MZ = t778.WZ;
        }
        if (limitedClaim && t778.MZ > t778.GZ)
        {
            t778.MZ = t778.GZ;
        }
        t778.EZ = ((!limitedClaim) ? t778.CK : t778.VK);
        t778.AZ = t778.MZ + t778.EZ;
        TU(DER.Z(5609), DER.Z(5636), t778.AZ);
    }

    /// <summary>
    /// When JU is false, the six inputs are zeroed first. LZ is then set from half of UZ and half
    /// of VZ, capped by JZ and floored at zero.
    /// </summary>
    private void SRK()
    {
        VU();
        if (!JU)
        {
            AK.UZ = 0.0;
            AK.VZ = 0.0;
            AK.JZ = 0.0;
            AK.ZQ = 0.0;
            QK.QZ = 0.0;
            QK.CZ = 0.0;
        }
        double halfFirst = AK.UZ * 0.5;
        double halfSecond = AK.VZ * 0.5;
        AK.LZ = 0.0;
        // Only halfSecond positive: LZ = min(halfSecond, JZ). Only halfFirst positive: LZ =
        // min(halfFirst, JZ). Otherwise LZ = min(JZ, their sum). For example, UZ 4000, VZ 2000 and
        // JZ 2500 give halves of 2000 and 1000, so LZ is 2500.
        if (!(halfFirst <= 0.0) || !(halfSecond > 0.0))
        {
            if (halfFirst > 0.0 && halfSecond <= 0.0)
            {
                if (halfFirst < AK.JZ)
                {
                    AK.LZ = halfFirst;
                }
                else
                {
                    AK.LZ = AK.JZ;
                }
            }
            else if (AK.JZ <= halfFirst + halfSecond)
            {
                AK.LZ = AK.JZ;
            }
            else
            {
                AK.LZ = halfFirst + halfSecond;
            }
        }
        else if (halfSecond < AK.JZ)
        {
            AK.LZ = halfSecond;
        }
        else
        {
            AK.LZ = AK.JZ;
        }
        if (AK.LZ < 0.0)
        {
            AK.LZ = 0.0;
        }
        // Both values are truncated to int before comparing. When N exceeds V.QK, N is reset to
        // zero and an error is logged.
        if ((int)AK.N > (int)V.QK)
        {
            AK.N = 0.0;
            L.ER(DPC.B, YPC.DK);
        }
        AK.YZ = ((!SJ(AK, DER.Z(16270)).Equals(DER.Z(3044))) ? 0 : 5);
        AK.MK = ((!JU || !SJ(AK, DER.Z(3870)).Equals(DER.Z(390))) ? 0 : 1);
        AK.HK = ((!JU || !SJ(AK, DER.Z(15073)).Equals(DER.Z(390))) ? 0 : 1);
        // AK.CK remembers the previous state of this flag. DQK runs only when the flag turns on.
        // When it turns off, VBK runs, XK.HK is zeroed and DQK runs again.
        if (SJ(AK, DER.Z(1040)).Equals(DER.Z(390)))
        {
            if (AK.CK == 0)
            {
                DQK();
            }
            AK.CK = 1;
            return;
        }
        if (AK.CK == 1)
        {
            VBK();
            XK.HK = 0.0;
            DQK();
        }
        AK.CK = 0;
    }

    private void IRK()
    {
        VBK();
        JQK();
    }

    /// <summary>
    /// Sums the capped amount of every T1M row into V.ZK, then calls BBK(false).
    /// </summary>
    protected virtual void ZP()
    {
        V.ZK = 0.0;
        for (int i = 0; i < L.RQ.T1M.Rows.Count; i++)
        {
            V.ZK += ZP(i);
        }
        BBK(false);
    }

    /// <summary>
    /// If DK is under 40, the row's SZ and AZ are zeroed and it contributes nothing. Otherwise
    /// fifteen numbered columns are summed into MZ, AZ = PU(MZ, EZ), SZ is AZ capped at HZ, and SZ
    /// is returned.
    /// </summary>
    private double ZP(int K)
    {
        if (!(L.RQ.T1M.Rows[K] is ZenleRex.TaxEngine2014.TaxDataRep.UZQ t1m))
        {
            return 0.0;
        }
        t1m.Q = QK.B;
        t1m.C = QK.Q;
        t1m.DK = PU(t1m.CK, t1m.RK);
        if (t1m.DK < 40.0)
        {
            t1m.SZ = 0.0;
            t1m.AZ = 0.0;
            return 0.0;
        }
        double total = 0.0;
        for (int i = 1; i <= 15; i++)
        {
            total += HJ(L.RQ.T1M, DER.Z(7548) + i, K);
        }
        t1m.MZ = total;
        t1m.AZ = PU(t1m.MZ, t1m.EZ);
        t1m.SZ = t1m.AZ;
        if (t1m.SZ > t1m.HZ)
        {
            t1m.SZ = t1m.HZ;
        }
        t1m.IZ = PU(t1m.AZ, t1m.HZ);
        return t1m.SZ;
    }

    private void TRK()
    {
        if (!(L.RQ.T5004.Rows[U] is ZenleRex.TaxEngine2014.TaxDataRep.SBQ t5004))
        {
            return;
        }
        t5004.B = CQ;
        // EZ is the plain sum of nine fields on the row.
        t5004.EZ = t5004.PK + t5004.NK + t5004.JK + t5004.UK + t5004.VK + t5004.XZ + t5004.KZ + t5004.BZ + t5004.QZ;
    }

    /// <summary>
    /// The nine virtual hooks from here on have empty bodies in this class, so they do nothing
    /// unless a subclass overrides them.
    /// </summary>
    protected virtual void BP()
    {
    }

    protected virtual void QP()
    {
    }

    protected virtual void RP()
    {
    }

    protected virtual void DP()
    {
    }

    protected virtual void FP()
    {
    }

    protected virtual void YP()
    {
    }

    protected virtual void OP()
    {
    }

    protected virtual void WP()
    {
    }

    protected virtual void GP()
    {
    }

    private void PRK()
    {
        DataTable dataTable = L.YQ(DER.Z(4405));
        if (dataTable == null)
        {
            return;
        }
        // In each row, either column holding a value above 12 is reset to 0 and a message is
        // logged. If a conversion throws, the rest of that row is skipped and the loop moves to
        // the next row.
        for (int i = 0; i < dataTable.Rows.Count; i++)
        {
            try
            {
                if (Convert.ToInt32(dataTable.Rows[i][DER.Z(4087)]) > 12)
                {
                    dataTable.Rows[i][DER.Z(4087)] = 0;
                    L.NR(DPC.B, YPC.EK, DER.Z(100), DER.Z(16285));
                }
                if (Convert.ToInt32(dataTable.Rows[i][DER.Z(4435)]) > 12)
                {
                    dataTable.Rows[i][DER.Z(4435)] = 0;
                    L.NR(DPC.B, YPC.EK, DER.Z(100), DER.Z(16285));
                }
            }
            catch (Exception)
            {
            }
        }
    }

    private void NRK()
    {
        // Looks up the worksheet at index 18 and calls ZI on it, but only if one is found.
        DSB worksheet = L.HR(DER.Z(40), 18);
        if (worksheet != null)
        {
            worksheet.ZI();
        }
    }

    /// <summary>
    /// Each of the first three keys refreshes one worksheet (index 6, 0 or 12). The fourth key
    /// refreshes each of those three whose T4A amount is positive. Any other key does nothing.
    /// </summary>
    private void LRK(string K)
    {
        if (K.Equals(DER.Z(3976)))
        {
            DSB worksheet = L.HR(DER.Z(40), 6);
            if (worksheet != null)
            {
                worksheet.ZI();
            }
        }
        else if (K.Equals(DER.Z(16290)))
        {
            DSB worksheet = L.HR(DER.Z(40), 0);
            if (worksheet != null)
            {
                worksheet.ZI();
            }
        }
        else if (K.Equals(DER.Z(16303)))
        {
            DSB worksheet = L.HR(DER.Z(40), 12);
            if (worksheet != null)
            {
                worksheet.ZI();
            }
        }
        else
        {
            if (!K.Equals(DER.Z(16318)))
            {
                return;
            }
            if (EU(L.RQ.UserT4A, DER.Z(3976)) > 0.0)
            {
                DSB worksheet = L.HR(DER.Z(40), 6);
                if (worksheet != null)
                {
                    worksheet.ZI();
                }
            }
            if (EU(L.RQ.UserT4A, DER.Z(16290)) > 0.0)
            {
                DSB worksheet = L.HR(DER.Z(40), 0);
                if (worksheet != null)
                {
                    worksheet.ZI();
                }
            }
            if (EU(L.RQ.UserT4A, DER.Z(16303)) > 0.0)
            {
                DSB worksheet = L.HR(DER.Z(40), 12);
                if (worksheet != null)
                {
                    worksheet.ZI();
                }
            }
        }
    }

    private void JRK()
    {
        ZenleRex.TaxEngine2014.TaxDataRep.AKQ rc71 = L.RQ.RC71.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.AKQ;
        if (rc71 == null || NGR.R == null)
        {
            return;
        }
        rc71.Q = NGR.R.L;
        try
        {
            // If QK.QK is shorter than six characters, Substring throws. The exception is
            // swallowed, so R keeps its value and D is left as it was.
            rc71.R = (QK.DQ() ? "NR" : QK.N);
            rc71.D = QK.ZK + DER.Z(116) + QK.BK + DER.Z(15382) + QK.QK.Substring(0, 3) + DER.Z(116) + QK.QK.Substring(3, 3);
        }
        catch (Exception)
        {
        }
        double amount = ZK.TK;
        // The first 300 is counted at 85 percent, and at 300 or above A is fixed at 255, which
        // equals 300 × 0.85. For example, an amount of 200 gives A = 170.
        rc71.A = ((amount < 300.0) ? (amount * 0.85) : 255.0);
        rc71.S = PU(amount, 300.0) * 0.95;
        rc71.N = rc71.A + rc71.S;
        // When the flag is set, L is raised to at least N unless L.CQ is set. When the flag is not
        // set, L is zeroed.
        if (XV(rc71, DER.Z(16325)))
        {
            if (rc71.L < rc71.N && !L.CQ)
            {
                rc71.L = rc71.N;
            }
        }
        else
        {
            rc71.L = 0.0;
        }
        // U, V and KK are capped at 1.5, 3.9 and 2.1 before summing. XK is added uncapped.
        if (rc71.U > 1.5)
        {
            rc71.U = 1.5;
        }
        if (rc71.V > 3.9)
        {
            rc71.V = 3.9;
        }
        if (rc71.KK > 2.1)
        {
            rc71.KK = 2.1;
        }
        rc71.ZK = rc71.U + rc71.V + rc71.XK + rc71.KK;
        rc71.BK = PU(rc71.L, rc71.ZK);
        rc71.QK = PU(amount, rc71.L);
    }

    private void URK()
    {
        ZenleRex.TaxEngine2014.TaxDataRep.NZQ adjustment = L.RQ.T1ADJ.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.NZQ;
        adjustment.C = QK.Q + DER.Z(116) + QK.B;
        // Lines flagged by BK(), and lines whose D matches neither DER.Z value, keep their
        // existing W. The other lines get W = R + O or W = R − O, depending on which value D
        // matches.
        foreach (DataRow row in L.RQ.T1ADJ_C.Rows)
        {
            if (!(row is ZenleRex.TaxEngine2014.TaxDataRep.LZQ line))
            {
                continue;
            }
            if (!line.BK() && line.D.Equals(DER.Z(16346)))
            {
                line.W = line.R + line.O;
            }
            else if (!line.BK() && line.D.Equals(DER.Z(219)))
            {
                line.W = line.R - line.O;
            }
        }
    }

    /// <summary>
    /// Passes the three fields of Z on to CDK, but only while QQ is true.
    /// </summary>
    private void VRK(object K, RMR.UGR Z)
    {
        if (QQ)
        {
            CDK(Z.K, Z.Z, Z.B);
        }
    }
}
