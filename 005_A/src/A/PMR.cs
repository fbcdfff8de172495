/*
 * Fills three linked rows, part 1 to part 3 at row U, from a schedule row and HJ results, and
 * stores the final figure in BK.ZK, which NMR's CalculateCredits subtracts as ER. Part 3 is
 * computed first because its total WQ and its per-row amounts feed parts 1 and 2. The smallest of
 * part1.BK, part1.UK, part2.C and part2.JK becomes the default for part2.YK. Nothing is written if
 * any of the four rows is missing.
 */
using ZenleRex.TaxEngine2014.TaxDataRep;
using System;

namespace A
{
    public class PMR: DSB
    {
        public PMR(RMR K)
        : base(K)
        {
        }

        public override string ZI()
        {
            PQQ schedule;
            // The schedule row is null-checked with the part rows, and it is read below.
            schedule = (L.RQ.UserSchedule3.Rows[U] as PQQ);
            NBQ part1;
            part1 = (L.RQ.T657P1.Rows[U] as NBQ);
            LBQ part2;
            part2 = (L.RQ.T657P2.Rows[U] as LBQ);
            JBQ part3;
            part3 = (L.RQ.T657P3.Rows[U] as JBQ);
            if(schedule == null || part1 == null || part2 ==
            null || part3 == null)
            {
                return DER.Z(5666);
            }
            // Part 3 comes first because part3.WQ and the per-row amounts are read by parts 1 and
            // 2.
            part3.PZ = PU(part3.GK, part3.VK);
            part3.NZ = PU(part3.MK, part3.XZ);
            string suffix;
            double total;
            double amount;
            total = 0;
            // Covers ten rows, suffixes 5 to 14. For each, the PU of two prefixed columns goes
            // into a third prefixed column and is added to total, which ends up in part1.IK.
            for(int i = 5; i <= 14;
            i ++ )
            {
                suffix = Convert.ToString(i);
                amount = PU(Convert.ToDouble
                (part3[DER.Z(18859) + suffix]), Convert.ToDouble
                (part3[DER.Z(307) + suffix]));
                part3[DER.Z(271) + suffix] = amount;
                total += amount;
            }
            part1.IK = total;
            // WQ keeps three quarters of ZQ and two thirds of QQ and RQ, adds KQ, FQ and OQ, and
            // subtracts YQ. Example: ZQ 400 contributes 400 - 100 = 300, and QQ 300 contributes
            // 300 - 100 = 200.
            part3.DQ = part3.RQ / 3;
            part3.CQ = part3.QQ / 3;
            part3.BQ = part3.ZQ * 0.25;
            part3.WQ = part3.KQ + part3.ZQ - part3.BQ + part3.QQ - part3.CQ + part3.RQ - part3.DQ +
            part3.FQ - part3.YQ + part3.OQ;
            part1.B = schedule.BK + schedule.KZ + schedule.PZ + HJ(DER.Z(16711), DER.Z(15640)) + HJ
            (DER.Z(16711), DER.Z(15651));
            part1.C = part1.B;
            // D is half of C plus R, floored at zero. Example: C 10000 and R -7000 give 5000 -
            // 7000 = -2000, which is stored as 0.
            part1.Q = part1.C * 0.5;
            part1.R = schedule.JR;
            part1.D = part1.Q + part1.R;
            if(part1.D < 0)
            {
                part1.D = 0;
            }
            double adjustment;
            adjustment = HJ(L.RQ.RC310, DER.Z(43109));
            if(adjustment < 0)
            {
                adjustment = 0;
            }
            part1.O = schedule.RD + adjustment;
            part1.M = schedule.VR;
            if(part1.M < 0)
            {
                part1.M = 0;
            }
            // N is O less half of the non-negative M, plus R, floored at zero. L is the smaller of
            // D and N.
            part1.W = part1.M * 0.5;
            part1.A = part1.O - part1.W;
            part1.S = part1.R;
            part1.N = part1.A + part1.S;
            if(part1.N < 0)
            {
                part1.N = 0;
            }
            part1.L = part1.D < part1.N ? part1.D : part1.N;
            // V is BK.KK limited to A and then floored at zero, so a negative A leaves V at 0.
            part1.V = BK.KK;
            if(part1.V > part1.A)
            {
                part1.V = part1.A;
            }
            if(part1.V < 0)
            {
                part1.V = 0;
            }
            part1.XK = HJ(DER.Z(4526), DER.Z(4661));
            part1.U = PU(part1.V, part1.XK);
            part1.KK = V.KK;
            part1.ZK = part1.U + part1.KK;
            part1.BK = PU(part1.L, part1.ZK);
            part1.GK = part1.L + part1.MK;
            part1.EK = part1.QK + part1.CK + part1.RK + part1.DK + part1.FK + part1.YK + part1.WK
            + part1.GK;
            part1.TK = part1.ZK;
            part1.PK = HJ(DER.Z(4526), DER.Z(15305));
            part1.JK = part1.AK + part1.HK + part1.IK + part1.TK + part1.PK + part1.NK;
            part1.UK = PU(part1.EK, part1.JK);
            // Three figures pair part3.WQ through PU with different constants (400000, 375000 and
            // 250000), held in C, KK and EK.
            part2.B = 400000;
            part2.Q = part3.WQ;
            part2.C = PU(part2.B, part2.Q);
            part2.D = schedule.BK;
            part2.O = schedule.KZ;
            part2.W = schedule.PZ;
            part2.M = HJ(DER.Z(16711), DER.Z(46873)) + (HJ(DER.Z(16711), DER.Z(22456))
            - HJ(DER.Z(16711), DER.Z(57628)));
            part2.A = HJ(DER.Z(16711), DER.Z(15493)) + (HJ(DER.Z(16711), DER.Z(57606)
            ) - HJ(DER.Z(16711), DER.Z(57639)));
            part2.S = part2.D + part2.O + part2.W + part2.M + part2.A;
            part2.R = part2.S * 0.5;
            part2.N = schedule.JR;
            part2.L = part2.R + part2.N;
            if(part2.L < 0)
            {
                part2.L = 0;
            }
            part2.V = 375000;
            part2.XK = part3.WQ;
            part2.KK = PU(part2.V, part2.XK);
            part2.ZK = HJ(DER.Z(16711), DER.Z(46873)) + HJ(DER.Z(16711), DER.Z(57628));
            part2.BK = HJ(DER.Z(16711), DER.Z(15493)) + HJ(DER.Z(16711), DER.Z(57639));
            // RK is KK capped at half of ZK + BK. Example: HJ results summing to 6000 give CK
            // 3000, so a KK of 5000 becomes RK 3000.
            part2.QK = part2.ZK + part2.BK;
            part2.CK = part2.QK * 0.5;
            part2.RK = part2.KK;
            if(part2.RK > part2.CK)
            {
                part2.RK = part2.CK;
            }
            part2.DK = part2.L;
            if(part2.DK < 0)
            {
                part2.DK = 0;
            }
            part2.FK = part2.RK + part2.DK;
            part2.GK = 250000;
            part2.MK = part3.WQ;
            part2.EK = PU(part2.GK, part2.MK);
            part2.AK = HJ(DER.Z(16711), DER.Z(57548));
            part2.HK = HJ(DER.Z(16711), DER.Z(46887));
            part2.TK = part2.AK + part2.HK;
            part2.IK = part2.TK * 0.5;
            part2.PK = part2.EK;
            if(part2.PK > part2.IK)
            {
                part2.PK = part2.IK;
            }
            // NK falls back to L when NJ(FK) holds, then is floored at zero. JK adds NK to PK,
            // which is EK capped at half of TK.
            part2.NK = part2.FK;
            if(NJ(part2.NK))
            {
                part2.NK = part2.L;
            }
            if(part2.NK < 0)
            {
                part2.NK = 0;
            }
            part2.JK = part2.PK + part2.NK;
            // Here total is reused as a running minimum: part1.BK is lowered in turn to part1.UK,
            // part2.C and part2.JK.
            total = part1.BK;
            if(total > part1.UK)
            {
                total = part1.UK;
            }
            if(total > part2.C)
            {
                total = part2.C;
            }
            if(total > part2.JK)
            {
                total = part2.JK;
            }
            // part2.YK takes that minimum unless XV(part2, ...) returns true. When L.CQ is false,
            // a stored YK above the minimum is pulled down to it. The result goes to BK.ZK.
            if(!XV(part2, DER.Z(65090)))
            {
                part2.YK = total;
            }
            if(!L.CQ)
            {
                if(part2.YK > total)
                {
                    part2.YK = total;
                }
            }
            BK.ZK = part2.YK;
            return DER.Z(5666);
        }
    }
}
