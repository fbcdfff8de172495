/*
 * Computes dependant-related amounts and credits for one return and writes them back into the
 * typed rows it reads and into fields of FD, AD and HD. CMK totals four dependant tables into FD
 * sums. DMK builds the AD lines and stores FD.IR and FD.DD, which RMK reads. OMK fills the TP_C
 * row and FD.KO, which YMK and WMK then read. AMK, HMK and SMK fill HD, and LMK fills the TP_F row
 * and FD.FY, which IMK, TMK and PMK read. The boolean properties report whatever the last run of
 * these methods left, so they must be read after the matching method has run.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using ZenleRex.TaxEngine2014;

namespace A
{
    public partial class ESB : MSB
    {
        void CMK()
        {
            // Each FD total is zeroed before its loop and only added to inside it, so running CMK
            // again rebuilds the sums rather than adding to old ones.
            FD.KD = 0;
            foreach (DataRow dataRow in CD.TP_A_A.Rows)
            {
                var child = dataRow as TaxQCDataRep.PVC;
                // W is capped at PY before anything else, and the capped value is written back to
                // the row even when the row is later zeroed.
                if (child.W > PY) child.W = PY;
                // Age stays -1 when WK() holds, when D is not exactly 8 characters, or when its
                // first 4 characters are not a number. Otherwise it is RMR.Z minus that year, so a
                // year 5 less than RMR.Z gives age 5.
                var age = -1;
                if (!child.WK())
                    if (child.D.Length == 8)
                    {
                        var birthYear = 0;
                        if (int.TryParse(child.D.Substring(0, 4), out birthYear)) age = RMR.Z - birthYear;
                    }
                // A row counts only when both Q and C are present, neither QK() nor RK() holds,
                // and the age is known and at most 18. Age 18 still counts here. Any failing row
                // has its four derived fields zeroed, so no values from an earlier run remain.
                if (child.QK() || string.IsNullOrEmpty(child.Q) || child.RK() || string.IsNullOrEmpty(child.C) || age == -1 || age > 18)
                {
                    child.S = 0;
                    child.L = 0;
                    child.U = 0;
                    child.V = 0;
                }
                else
                {
                    // The chain runs S, then L = PU(S, N), then U = LU(L, 0.8), then V = PU(W, U).
                    // Only V is added to FD.KD.
                    child.S = child.M + child.A;
                    child.L = PU(child.S, child.N);
                    child.U = LU(child.L, (0.8));
                    child.V = PU(child.W, child.U);
                    FD.KD += child.V;
                }
            }
            // FD.WY counts the rows of this table whose W passes TJ. The student loop below reads
            // WY, so this loop must run before it.
            FD.ZD = 0;
            FD.WY = 0;
            foreach (DataRow dataRow in CD.TP_A_B.Rows)
            {
                var person = dataRow as TaxQCDataRep.NVC;
                var age = -1;
                if (!person.BK())
                    if (person.D.Length == 8)
                    {
                        var birthYear = 0;
                        if (int.TryParse(person.D.Substring(0, 4), out birthYear)) age = RMR.Z - birthYear;
                    }
                // Unlike the child loop, a row here needs an age of at least 18, and W is added as
                // is without any per-row calculation.
                if (!person.L())
                    if (!string.IsNullOrEmpty(person.Q))
                        if (!person.V())
                            if (!string.IsNullOrEmpty(person.C))
                                if (age != -1 && age >= 18)
                                {
                                    FD.ZD += person.W;
                                    if (TJ(person.W)) FD.WY += 1;
                                }
            }
            FD.BD = 0;
            foreach (DataRow dataRow in CD.TP_A_C.Rows)
            {
                var student = dataRow as TaxQCDataRep.LVC;
                // N is set for every student row, including rows that are zeroed below, and it
                // does not depend on the row.
                student.N = LU(NY, IZK);
                var age = -1;
                if (!student.KZ())
                    if (student.A.Length == 8)
                    {
                        var birthYear = 0;
                        if (int.TryParse(student.A.Substring(0, 4), out birthYear)) age = RMR.Z - birthYear;
                    }
                // Students need a known age of 18 or more. This is the reverse of the child rule,
                // so a dependant aged exactly 18 can qualify in both tables.
                if (student.WK() || string.IsNullOrEmpty(student.Q) || student.MK() || string.IsNullOrEmpty(student.C) || age == -1 || age < 18)
                {
                    student.U = 0;
                    student.KK = 0;
                    student.BK = 0;
                    student.QK = 0;
                    student.CK = 0;
                }
                else
                {
                    // The match search runs only when at least one row in TP_A_B had a W that
                    // passed TJ. A student whose Q and C both equal those of any valid TP_A_B row
                    // is zeroed and skipped, and the first match ends the search.
                    if (FD.WY != 0)
                    {
                        var found = false;
                        foreach (DataRow otherRow in CD.TP_A_B.Rows)
                        {
                            var other = otherRow as TaxQCDataRep.NVC;
                            if (!other.L() && !string.IsNullOrEmpty(other.Q) && !other.V() && !string.IsNullOrEmpty(other.C))
                                if (student.Q.Equals(other.Q))
                                    if (student.C.Equals(other.C))
                                    {
                                        student.U = 0;
                                        student.KK = 0;
                                        student.BK = 0;
                                        student.QK = 0;
                                        student.CK = 0;
                                        found = true;
                                        break;
                                    }
                        }
                        if (found) continue;
                    }
                    student.L = 0;
                    // Only at age 18 is L nonzero: it is the month from characters 4 and 5 of A
                    // times LY. For example, month 03 gives 3 × LY. At other ages L stays 0.
                    if (age == 18)
                    {
                        var month = 0;
                        if (int.TryParse(student.A.Substring(4, 2), out month)) student.L = month * LY;
                    }
                    // Both zeroed branches above clear U, KK, BK, QK and CK but leave L as it was.
                    // Only this branch recomputes L.
                    student.U = PU(student.N, student.L);
                    student.KK = student.V + student.XK;
                    student.BK = PU(student.KK, student.ZK);
                    student.QK = LU(student.BK, (0.8));
                    student.CK = PU(student.U, student.QK);
                    FD.BD += student.CK;
                }
            }
            FD.PD = 0;
            // TP_A_D rows need the same four Q and C checks but no age, and their W is summed
            // unchanged into FD.PD.
            foreach (DataRow dataRow in CD.TP_A_D.Rows)
            {
                var person = dataRow as TaxQCDataRep.JVC;
                if (!person.L())
                    if (!string.IsNullOrEmpty(person.Q))
                        if (!person.V())
                            if (!string.IsNullOrEmpty(person.C))
                                FD.PD += person.W;
            }
        }

        public bool RMK
        {
            get
            {
                // True as soon as any of the five amounts passes TJ. AD.BK, AD.GK and AD.CZ come
                // from DMK, and FD.IR and FD.DD are also written by DMK.
                if (TJ(AD.BK)) return true;
                if (TJ(AD.GK)) return true;
                if (TJ(AD.CZ)) return true;
                if (TJ(FD.IR)) return true;
                return TJ(FD.DD);
            }
        }

        void DMK()
        {
            AD.B = FD.VQ;
            AD.Q = FD.DK;
            AD.C = AD.B + AD.Q;
            AD.R = JY;
            AD.D = PU(AD.C, AD.R);
            // This side call runs only when DD is set and both JC and UC equal the given strings.
            // It does not change any AD value computed here.
            if (DD)
                if (JC.Equals(DER.Z(20834)))
                    if (UC.Equals(DER.Z(4487)))
                        L.XB.TQ(DER.Z(20834));
            var flag = WWK;
            AD.M = 0;
            // AD.O and AD.M depend on the two XV checks and the WWK flag. AD.M can be nonzero only
            // when AD.O was set, because its check is nested inside the first.
            if (XV(AD, DER.Z(24397)) && !flag)
            {
                AD.O = UY;
                if (XV(AD, DER.Z(24408)) && !flag) AD.M = PU(VY, XO * AD.A);
            }
            else AD.O = 0;
            if (OJ() >= 65) AD.N = KO;
            else AD.N = 0;
            if (WWK && WJ() >= 65) AD.L = ZO;
            else AD.L = 0;
            if (!WWK) AD.BK = 0;
            // The first block combines FD.IZ and FD.TZ with four offsets from FD and the first
            // TP_D297 row. It reads that row only when one of the amounts passes TJ, so an empty
            // table is reached only in that case. AD.TZ is replaced by QO when ZU holds for the
            // two.
            if (TJ(FD.IZ) || TJ(FD.TZ))
            {
                var d297 = CD.TP_D297.Rows[0] as TaxQCDataRep.OXR;
                AD.GZ = FD.IZ + FD.TZ;
                AD.AZ = FD.ZR;
                AD.HZ = d297.U + d297.V + d297.CK;
                AD.SZ = FD.AQ;
                AD.IZ = AD.MZ + AD.AZ + AD.HZ + AD.SZ;
                AD.TZ = PU(AD.GZ, AD.IZ);
                if (ZU(AD.TZ, QO)) AD.TZ = QO;
            }
            else
            {
                AD.GZ = 0;
                AD.AZ = 0;
                AD.HZ = 0;
                AD.SZ = 0;
                AD.IZ = 0;
                AD.TZ = 0;
            }
            // With DD set, the second block draws on YD and the TP_D297 table of RD instead of FD
            // and CD. Without DD and without WWK, its inputs are zeroed. With WWK and no DD, the
            // fields keep their current values.
            if (DD)
            {
                if (TJ(YD.IZ) || TJ(YD.TZ))
                {
                    var d297 = RD.TP_D297.Rows[0] as TaxQCDataRep.OXR;
                    AD.PZ = YD.IZ + YD.TZ;
                    AD.JZ = YD.ZR;
                    AD.UZ = d297.U + d297.V + d297.CK;
                    AD.VZ = YD.AQ;
                }
                else
                {
                    AD.PZ = 0;
                    AD.JZ = 0;
                    AD.UZ = 0;
                    AD.VZ = 0;
                    AD.XB = 0;
                    AD.KB = 0;
                }
            }
            else if (!WWK)
            {
                AD.PZ = 0;
                AD.JZ = 0;
                AD.UZ = 0;
                AD.VZ = 0;
                AD.XB = 0;
            }
            // AD.XB and AD.KB are always recomputed here from the second block's inputs, whichever
            // branch ran above, and AD.KB is capped at QO the same way as AD.TZ.
            AD.XB = AD.NZ + AD.JZ + AD.UZ + AD.VZ;
            AD.KB = PU(AD.PZ, AD.XB);
            if (ZU(AD.KB, QO)) AD.KB = QO;
            AD.U = AD.TZ;
            AD.V = AD.KB;
            AD.XK = AD.O + AD.M + AD.N + AD.L + AD.U + AD.V;
            AD.KK = LU(AD.D, BO);
            AD.ZK = PU(AD.XK, AD.KK);
            // AD.BK is replaced from QZK only when WQ is set and the XV check fails. Otherwise it
            // keeps its value, which was zeroed above when WWK is off.
            if (WQ)
                if (!XV(AD, DER.Z(19849)))
                    AD.BK = QZK(DER.Z(15108), DER.Z(24419));
            AD.CK = PU(AD.ZK, AD.BK);
            // FD.IR must be written before the later lines, because FMK and RMK read FD values
            // that this method has just set.
            FD.IR = AD.CK;
            AD.DK = EU(L.RQ.RL1, DER.Z(22710)) + EU(CD.RL22, DER.Z(15294));
            AD.RK = XK.WB;
            var firstLimit = JMR.W;
            var secondLimit = JMR.M;
            var thirdLimit = JMR.A;
            var firstUncapped = XV(XK, DER.Z(12791));
            var secondUncapped = XV(XK, DER.Z(12806));
            // The first pair is held to firstLimit unless the matching XV flag marks it uncapped,
            // while the second and third pairs are always held to their limits. For example, with
            // HB = 5 and firstLimit = 3 and no flag, HB adds 3.
            AD.RK = (XK.HB > firstLimit && !firstUncapped ? firstLimit : XK.HB) + (XK.TB > firstLimit && !secondUncapped ? firstLimit : XK.TB);
            AD.RK += (XK.SB > secondLimit ? secondLimit : XK.SB) + (XK.PB > secondLimit ? secondLimit : XK.PB);
            AD.RK += (XK.IB > thirdLimit ? thirdLimit : XK.IB) + (XK.JB > thirdLimit ? thirdLimit : XK.JB);
            AD.RK += XK.DQ;
            AD.RK += EU(L.RQ.T4, DER.Z(12823)) + EU(L.RQ.UserT4A, DER.Z(12836));
            AD.GK = PU(AD.RK + AD.DK + AD.FK + SD.ZC, AD.YK);
            AD.GK += XK.YQ;
            AD.GK += XK.RQ;
            // XK.QQ is itself lowered to AD.GK before it is subtracted, so the value stored in QQ
            // never exceeds the amount it offsets. AD.GK is then floored at 0.
            if (XK.QQ > AD.GK) XK.QQ = AD.GK;
            AD.GK -= XK.QQ;
            if (AD.GK < 0) AD.GK = 0;
            AD.EK = AD.C;
            AD.AK = LU(AD.EK, CO);
            AD.HK = PU(AD.GK, AD.AK);
            FD.DD = AD.HK;
            AD.MK = AD.GK;
            AD.KZ = OO;
            // This block needs the XV check to fail, AD.C at most RO, OJ() at least 18, FD.DD
            // passing TJ, and FMK above DO. FMK reads FD values set earlier in this method, so
            // this test must come after them. Failing any condition zeroes every field of the
            // block.
            if (!XV(AD, DER.Z(24434)) && AD.C <= RO && OJ() >= 18 && TJ(FD.DD) && FMK > DO)
            {
                AD.TK = AD.HK;
                AD.UK = AD.TK + AD.NK;
                AD.VK = LU(AD.UK, FO);
                if (ZU(AD.VK, YO)) AD.VK = YO;
                AD.XZ = AD.C;
                AD.BZ = PU(AD.XZ, AD.KZ);
                AD.QZ = LU(AD.BZ, WO);
                AD.CZ = PU(AD.VK, AD.QZ);
            }
            else
            {
                AD.TK = 0;
                AD.UK = 0;
                AD.VK = 0;
                AD.XZ = 0;
                AD.BZ = 0;
                AD.QZ = 0;
                AD.CZ = 0;
            }
            // AD.PK and AD.JK copy the block's inputs only when the resulting AD.CZ passes TJ.
            // Otherwise they are zeroed.
            if (TJ(AD.CZ))
            {
                AD.PK = AD.TK;
                AD.JK = AD.NK;
            }
            else
            {
                AD.PK = 0;
                AD.JK = 0;
            }
            AD.DZ = GO;
            AD.FZ = PU(AD.RZ, AD.DZ);
            AD.OZ = AD.FZ + AD.YZ;
            AD.WZ = LU(AD.OZ, (0.2));
        }

        double FMK
        {
            get
            {
                // FMK reads the first row of TP_L, so that table must have at least one row.
                var lineRow = CD.TP_L.Rows[0] as TaxQCDataRep.TXR;
                var income = PU(FD.VK, FD.XZ) + FD.QZ + FD.RZ;
                var firstDeduction = FD.FZ;
                var otherDeductions = FD.TB + FD.JB;
                var deductions = firstDeduction + otherDeductions;
                var netIncome = PU(income, deductions);
                // Only positive values among the five line fields are added, so negative entries
                // lower nothing.
                var positiveAmounts = 0.0;
                if (lineRow.Q > 0) positiveAmounts += lineRow.Q;
                if (lineRow.D > 0) positiveAmounts += lineRow.D;
                if (lineRow.W > 0) positiveAmounts += lineRow.W;
                if (lineRow.N > 0) positiveAmounts += lineRow.N;
                if (lineRow.XK > 0) positiveAmounts += lineRow.XK;
                var firstAmount = HJ(DER.Z(22799), DER.Z(4869));
                var secondAmount = HJ(DER.Z(22799), DER.Z(4546));
                var total = netIncome + positiveAmounts + firstAmount + secondAmount;
                return total;
            }
        }

        public bool YMK
        {
            get
            {
                // YMK reports the AD-independent result OMK stored in credit.MK, so it is only
                // meaningful after OMK has run.
                var credit = CD.TP_C.Rows[0] as TaxQCDataRep.VVC;
                return TJ(credit.MK);
            }
        }

        void OMK()
        {
            var credit = CD.TP_C.Rows[0] as TaxQCDataRep.VVC;
            var youngCount = 0;
            var specialCount = 0;
            var olderCount = 0;
            var minorCount = 0;
            // Any exception ends the counting loop, and the counts gathered up to then are kept
            // and used below.
            try
            {
                foreach (DataRow dataRow in L.RQ.Dependant.Rows)
                {
                    var dependant = dataRow as TaxDataRep.KVB;
                    if (dataRow != null)
                    {
                        if (!dependant.WZ() && !dependant.MZ())
                        {
                            var birthDate = dependant.C;
                            var amount = ORK(dependant.R, true);
                            // A dependant counts only when neither WZ() nor MZ() holds, the birth
                            // text is not empty, and the amount from ORK passes TJ.
                            if (birthDate.Length != 0 && TJ(amount))
                            {
                                // A row whose year is not numeric is skipped, and the loop goes
                                // on with the next row.
                                var birthYear = 0;
                                if (!int.TryParse(birthDate.Substring(0, 4), out birthYear)) continue;
                                var age = RMR.Z - birthYear;
                                // Every counted dependant under 18 adds to the minor count,
                                // whichever category it also falls into.
                                if (age < 18) minorCount += 1;
                                // A dependant that meets the special test is counted only as
                                // special, because continue skips the young and older tests.
                                if (birthYear <= RMR.Z)
                                    if (!dependant.VZ())
                                        if (dependant.S.Equals(DER.Z(369)))
                                        {
                                            specialCount += 1;
                                            continue;
                                        }
                                // Ages up to 6, including the negative ages that come from a year
                                // after RMR.Z, count as young. Ages 7 to 16 count as older, and so
                                // does 17 when the extra flag and S test hold. All older cases
                                // also need BB() or an L outside the eight listed values.
                                if (age <= 6) youngCount += 1;
                                else if (age <= 16 && age > 6 || age <= 17 && !dependant.VZ() && dependant.S.Equals(DER.Z(366)))
                                    if (dependant.BB() || !dependant.L.Equals(DER.Z(15809)) && !dependant.L.Equals(DER.Z(15831)) && !dependant.L.Equals(DER.Z(16004)) && !dependant.L.Equals(DER.Z(16027)) && !dependant.L.Equals(DER.Z(15822)) && !dependant.L.Equals(DER.Z(15844)) && !dependant.L.Equals(DER.Z(15983)) && !dependant.L.Equals(DER.Z(16050)))
                                        olderCount += 1;
                            }
                        }
                    }
                }
            }
            catch (Exception) { }
            credit.S = ORK((string)null, true);
            credit.N = EU(DER.Z(23348), DER.Z(22710)) + EU(DER.Z(4907), DER.Z(23810));
            if (DD) credit.N += KZK.DR(DER.Z(23348), DER.Z(22710)) + KZK.DR(DER.Z(4907), DER.Z(23810));
            credit.L = PU(credit.S, credit.N);
            FD.GY = minorCount;
            // For example, 1 special, 2 young and 1 older dependant give V = 10000, KK = 18000, BK
            // = 4000 and QK = 32000.
            credit.V = specialCount * 10000;
            credit.KK = youngCount * 9000;
            credit.BK = olderCount * 4000;
            credit.U = specialCount;
            credit.XK = youngCount;
            credit.ZK = olderCount;
            credit.QK = credit.V + credit.KK + credit.BK;
            credit.CK = FD.VQ + FD.V;
            credit.RK = FD.DK;
            if (DD) credit.RK += KZK.SC(DER.Z(15108), DER.Z(4513));
            credit.DK = credit.CK + credit.RK;
            credit.FK = credit.L;
            // FK is the smaller of the amount L and the count-based ceiling QK.
            if (credit.FK > credit.QK) credit.FK = credit.QK;
            var rateCount = MO.GetLength(0);
            // MO is read as a table of [income threshold, rate] rows sorted by ascending
            // threshold. Income at or below the first threshold gets 75 and income at or above the
            // last threshold gets 26. Otherwise the rate comes from the first row whose threshold is at
            // or above the income, scanning from row 1.
            if (credit.DK <= MO[0, 0]) credit.YK = 75;
            else if (credit.DK >= MO[rateCount - 1, 0]) credit.YK = 26;
            else
            {
                // For example, with thresholds 10, 20 and 30, an income of 15 matches row 1 (10 <
                // 15 <= 20) and takes MO[1, 1].
                var familyIncome = credit.DK;
                for (var index = 1; index < rateCount; index++)
                    if (familyIncome > MO[index - 1, 0])
                        if (familyIncome <= MO[index, 0])
                        {
                            credit.YK = MO[index, 1];
                            break;
                        }
            }
            credit.WK = LU(credit.FK, (credit.YK / 100.0));
            // An entered GK above WK is lowered to WK unless L.CQ is set. When the XV flag is off,
            // GK is overwritten entirely: by WK when WQ is set and SC is not, and by 0 otherwise.
            if (credit.GK > credit.WK)
                if (!L.CQ) credit.GK = credit.WK;
            if (!XV(credit, DER.Z(24443)))
            {
                if (WQ)
                    if (!SC) credit.GK = credit.WK;
                    else credit.GK = 0;
                else credit.GK = 0;
            }
            else if (WQ)
            {
                if (UC.Equals(DER.Z(24443))) L.JQ(RD.TP_C, DER.Z(24443), credit.EK);
                var remaining = PU(credit.WK, credit.GK);
                TU(RD.TP_C, DER.Z(23031), remaining);
            }
            // FD.KO holds what is left of WK after GK.
            credit.MK = PU(credit.WK, credit.GK);
            FD.KO = credit.MK;
        }

        void WMK(StringCollection messages)
        {
            // Nothing is checked unless YMK is true, so OMK must have run first.
            if (!YMK) return;
            var credit = CD.TP_C.Rows[0] as TaxQCDataRep.VVC;
            // Message RH is added only when all eight XV checks on the credit row fail.
            if (!XV(credit, DER.Z(24454)))
                if (!XV(credit, DER.Z(7208)))
                    if (!XV(credit, DER.Z(15538)))
                        if (!XV(credit, DER.Z(24461)))
                            if (!XV(credit, DER.Z(24468)))
                                if (!XV(credit, DER.Z(24475)))
                                    if (!XV(credit, DER.Z(5952)))
                                        if (!XV(credit, DER.Z(24482)))
                                            messages.Add(WPC.W(YPC.RH));
            var missingNumber = false;
            for (int count = L.VQ(DER.Z(21172)), index = 0; index < count; index++)
            {
                var name = L.UC(DER.Z(21172), DER.Z(21191), index);
                var amount = HJ(DER.Z(21172), DER.Z(21220), index);
                // Each row with a non-blank name and an amount passing PJ must have a number.
                // After the two strings are removed, the text must parse as a nonzero unsigned
                // integer. However many rows fail, at most one DH message is added.
                if (name.Trim().Length != 0)
                    if (PJ(amount))
                    {
                        var number = 0ul;
                        var text = L.UC(DER.Z(21172), DER.Z(21235), index);
                        text = text.Replace(DER.Z(116), "");
                        text = text.Replace(DER.Z(219), "");
                        if (!ulong.TryParse(text, out number) || number <= 0)
                            if (PJ(amount)) missingNumber = true;
                    }
            }
            if (missingNumber) messages.Add(WPC.W(YPC.DH));
        }

        public bool GMK
        {
            get
            {
                if (TJ(HD.Q)) return true;
                if (TJ(HD.D)) return true;
                if (TJ(HD.W)) return true;
                if (TJ(HD.U)) return true;
                if (TJ(HD.XK)) return true;
                if (TJ(HD.ZK)) return true;
                if (TJ(HD.CK)) return true;
                if (TJ(HD.RK)) return true;
                return TJ(HD.RZ);
            }
        }

        public bool MMK
        {
            get { return TJ(HD.KZ); }
        }

        DataTable EMK(QCNetfileDS.AnnexeEDataTable annexe)
        {
            var schedule = CD.TP_E.Rows[0] as TaxQCDataRep.GXR;
            // When KZ is positive, the same annexe object is returned, so later changes to it
            // reach the caller's table. Otherwise a copy is returned with D and O blanked on the
            // rows the filter selects.
            if (schedule.KZ > 0) return annexe;
            var copy = annexe.Copy();
            var selected = copy.Select(DER.Z(24489));
            foreach (DataRow dataRow in selected)
            {
                var row = (QCNetfileDS.WFR)dataRow;
                row.D = "";
                row.O = "";
            }
            // AcceptChanges marks the blanked rows as unchanged, so the copy carries no pending
            // edits.
            copy.AcceptChanges();
            return copy;
        }

        void AMK()
        {
            HD.B = FD.VD;
            HD.C = HD.B + HD.Q;
            HD.R = FD.ND;
            JFK();
            if (NJ(KK.S)) HD.O = DER.Z(390);
            else HD.O = DER.Z(467);
            // HD.M reads HD.D and HD.W after JFK has run, and FD.CF takes the difference between
            // HD.C and HD.M.
            HD.M = HD.R + HD.D + HD.W;
            HD.A = HD.C - HD.M;
            FD.CF = HD.A;
        }

        void HMK()
        {
            HD.S = FD.WF;
            HD.N = FD.GF;
            HD.L = PU(HD.S, HD.N);
            HD.V = PU(HD.L, HD.U);
            EFK();
            // Only one of HD.V and HD.XK is kept. When V is larger, KK takes V and XK is set to 0.
            // Otherwise KK takes XK and XK is left as it was.
            if (HD.V > HD.XK)
            {
                HD.KK = HD.V;
                HD.XK = 0;
            }
            else HD.KK = HD.XK;
            HD.BK = PU(HD.KK, HD.ZK);
            // HD.QK copies HD.BK unless UJ holds for HD.L and HD.BK, in which case it is 0.
            if (!UJ(HD.L, HD.BK)) HD.QK = HD.BK;
            else HD.QK = 0;
            FD.MF = HD.BK;
        }

        void SMK()
        {
            HD.DK = HD.CK + HD.RK;
            HD.FK = 0;
            HD.YK = PU(HD.DK, HD.FK);
            var ratio = 0.0;
            // The ratio is GK over MK, used only when MK passes TJ and is at least GK. For
            // example, GK = 30 and MK = 120 give 0.25. In every other case the ratio stays 0.
            if (TJ(HD.MK))
                if (HD.MK >= HD.GK) ratio = HD.GK / HD.MK;
            HD.EK = LU(ratio, 100);
            HD.AK = LU(HD.WK, ratio);
            HD.QZ = PU(HD.YK, HD.AK);
            HD.PK = HD.AK;
            HD.HK = HD.CK;
            HD.IK = HD.RK;
            HD.TK = HD.HK + HD.IK;
            HD.NK = PU(HD.TK, HD.PK);
            // The ratio is reset before the second pair, so the first ratio cannot carry over when
            // VK fails its checks.
            ratio = 0;
            if (TJ(HD.VK))
                if (HD.VK >= HD.UK) ratio = HD.UK / HD.VK;
            HD.XZ = LU(ratio, 100);
            HD.KZ = LU(HD.JK, ratio);
            HD.BZ = PU(HD.NK, HD.KZ);
            HD.CZ = 0;
            HD.RZ = 0;
            // HD.CZ adds AK only when HD.QZ passes TJ and adds KZ only when HD.BZ does, and HD.RZ
            // is 0.85 of that sum through LU.
            if (TJ(HD.QZ)) HD.CZ = HD.AK;
            if (TJ(HD.BZ)) HD.CZ += HD.KZ;
            HD.RZ = LU(HD.CZ, 0.85);
        }

        public bool IMK
        {
            get { return TJ(FD.FY); }
        }

        public bool TMK
        {
            get
            {
                var schedule = CD.TP_F.Rows[0] as TaxQCDataRep.MXR;
                // TMK is false whenever FD.FY fails NJ's opposite test, that is, when NJ holds for
                // FD.FY, before any schedule field is looked at.
                if (NJ(FD.FY)) return false;
                if (TJ(schedule.W)) return true;
                if (TJ(schedule.XK)) return true;
                if (TJ(schedule.KK)) return true;
                if (TJ(schedule.ZK)) return true;
                if (TJ(schedule.CK)) return true;
                if (TJ(schedule.RK)) return true;
                if (TJ(schedule.FK)) return true;
                if (TJ(schedule.YK)) return true;
                if (TJ(schedule.AK)) return true;
                return TJ(schedule.HK);
            }
        }

        DataTable PMK(QCNetfileDS.AnnexeFDataTable annexe)
        {
            var schedule = CD.TP_F.Rows[0] as TaxQCDataRep.MXR;
            var copy = annexe.Copy();
            // A copy is always returned here, unlike EMK. Rows are blanked only when ZU holds for
            // schedule.UK and TO, and UK is the value LMK left.
            if (ZU(schedule.UK, TO))
            {
                var selected = copy.Select(DER.Z(24675));
                foreach (DataRow dataRow in selected)
                {
                    var row = (QCNetfileDS.GFR)dataRow;
                    row.D = "";
                    row.O = "";
                }
            }
            copy.AcceptChanges();
            return copy;
        }

        /// <summary>
        /// NMK clears the ten result fields of both LMK branches, so an early exit leaves no values
        /// from an earlier run.
        /// </summary>
        void NMK(TaxQCDataRep.MXR schedule)
        {
            schedule.IK = 0;
            schedule.TK = 0;
            schedule.PK = 0;
            schedule.JK = 0;
            schedule.UK = 0;
            schedule.XZ = 0;
            schedule.KZ = 0;
            schedule.QZ = 0;
            schedule.CZ = 0;
            schedule.DZ = 0;
        }

        void LMK()
        {
            var schedule = CD.TP_F.Rows[0] as TaxQCDataRep.MXR;
            var d250 = CD.TP_D250.Rows[0] as TaxQCDataRep.RXR;
            schedule.B = FD.EB;
            // When the XV flag is off, Q follows FD.VK. When it is on, an entered Q above FD.VK is
            // lowered unless L.CQ is set.
            if (!XV(schedule, DER.Z(17390))) schedule.Q = FD.VK;
            else if (schedule.Q > FD.VK)
                if (!L.CQ) schedule.Q = FD.VK;
            schedule.R = FD.QZ;
            schedule.D = schedule.Q + schedule.R;
            schedule.O = PU(schedule.B, schedule.D);
            schedule.M = FD.HZ;
            schedule.A = FD.LZ;
            schedule.S = FD.PZ + FD.NZ;
            schedule.N = PU(schedule.A, schedule.S);
            schedule.L = FD.RB;
            schedule.U = FD.DB;
            schedule.V = FD.FB;
            schedule.XK = FD.CR;
            schedule.BK = schedule.W + schedule.M + schedule.N + schedule.L + schedule.U + schedule.V + schedule.XK + schedule.KK + schedule.ZK;
            schedule.QK = PU(schedule.O, schedule.BK);
            schedule.NK = HO;
            schedule.RZ = IO;
            schedule.VK = 0;
            schedule.BZ = SO;
            // When ZU fails for QK and EO, FD.FY is zeroed and the derived fields are cleared
            // before the rest of the schedule is read. This means the TP_D250 values are never
            // used in that case.
            if (!ZU(schedule.QK, EO))
            {
                FD.FY = 0;
                NMK(schedule);
                return;
            }
            schedule.DK = FD.SQ;
            schedule.YK = d250.Q + d250.C + d250.R + d250.U + d250.XK + d250.KK;
            schedule.WK = FD.AQ;
            schedule.GK = FD.ZQ;
            schedule.MK = FD.CQ;
            schedule.EK = FD.OQ;
            schedule.IK = schedule.CK + schedule.RK + schedule.DK + schedule.FK + schedule.YK + schedule.WK + schedule.GK + schedule.MK + schedule.EK + schedule.AK + schedule.HK;
            schedule.TK = PU(schedule.QK, schedule.IK);
            // Exactly one of two branches can set FD.FY, and each zeroes the other's four fields.
            // At or past AO, KZ to DZ are used, with CZ held to NO and DZ to PO. Otherwise, PK to
            // XZ are used, with XZ held to TO.
            if (ZU(schedule.TK, EO))
            {
                if (ZU(schedule.TK, AO))
                {
                    schedule.KZ = schedule.TK;
                    schedule.QZ = PU(schedule.KZ, schedule.BZ);
                    schedule.CZ = LU(schedule.QZ, (0.01));
                    if (schedule.CZ > NO) schedule.CZ = NO;
                    schedule.DZ = schedule.CZ + schedule.RZ;
                    if (ZU(schedule.DZ, PO)) schedule.DZ = PO;
                    FD.FY = schedule.DZ;
                    schedule.PK = 0;
                    schedule.JK = 0;
                    schedule.UK = 0;
                    schedule.XZ = 0;
                }
                else
                {
                    schedule.PK = schedule.TK;
                    schedule.JK = PU(schedule.PK, schedule.NK);
                    schedule.UK = LU(schedule.JK, (0.01));
                    schedule.XZ = schedule.UK + schedule.VK;
                    if (ZU(schedule.XZ, TO)) schedule.XZ = TO;
                    FD.FY = schedule.XZ;
                    schedule.KZ = 0;
                    schedule.QZ = 0;
                    schedule.CZ = 0;
                    schedule.DZ = 0;
                }
            }
            else
            {
                schedule.PK = 0;
                schedule.JK = 0;
                schedule.UK = 0;
                schedule.XZ = 0;
                schedule.KZ = 0;
                schedule.QZ = 0;
                schedule.CZ = 0;
                schedule.DZ = 0;
                FD.FY = 0;
            }
        }

        public bool JMK
        {
            get
            {
                if (TJ(PD.VB)) return true;
                return TJ(PD.QK);
            }
        }

        /// <summary>
        /// UMK returns the inclusive day count between two MMDD texts in the given year. For
        /// example, 0301 to 0305 gives 4 days plus 1, which is 5.
        /// </summary>
        int UMK(int year, string startColumn, string endColumn)
        {
            var startMonth = 0;
            var startDay = 0;
            var endMonth = 0;
            var endDay = 0;
            // Zero is returned for a null column, text that is not 4 characters, a non-numeric
            // part, a month above 12, or a day above 31. It is also returned for a date DateTime
            // rejects, such as month 0 or day 30 of month 02, and when the end is not after the
            // start, so equal texts give 0.
            if (!PD.IsNull(startColumn))
                if (!PD.IsNull(endColumn))
                {
                    var startText = (string)PD[startColumn];
                    var endText = (string)PD[endColumn];
                    if (startText.Length == 4)
                        if (endText.Length == 4)
                            if (int.TryParse(startText.Substring(0, 2), out startMonth))
                                if (int.TryParse(startText.Substring(2), out startDay))
                                    if (int.TryParse(endText.Substring(0, 2), out endMonth))
                                        if (int.TryParse(endText.Substring(2), out endDay))
                                        {
                                            if (startMonth > 12 || startDay > 31 || endMonth > 12 || endDay > 31) return 0;
                                            try
                                            {
                                                var start = new DateTime(year, startMonth, startDay);
                                                var end = new DateTime(year, endMonth, endDay);
                                                if (end > start)
                                                {
                                                    var span = end - start;
                                                    return span.Days + 1;
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                return 0;
                                            }
                                        }
                }
            return 0;
        }
    }
}
