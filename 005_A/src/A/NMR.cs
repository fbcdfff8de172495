/*
 * Computes a chain of figures on one UBQ row (row U of table T691), with ZI as the entry point,
 * from other rows and from the objects V, BK, CK, KK, XK and QK. ZI sets fields in a fixed order
 * because later steps read earlier ones: CalculateCredits reads YK, and CalculateReduction reads
 * CB and WB and calls CalculateAdjustedLimit. CalculateReduction runs twice, once to get DR for EB
 * and again after EQ, MQ and WQ are set. CalculateCredits subtracts BK.ZK, the value PMR's ZI
 * stores. One outcome of ZI copies OC into KK.FK.
 */
using ZenleRex.TaxEngine2014.TaxDataRep;
using System;

namespace A
{
    public class NMR: DSB
    {
        public NMR(RMR K)
        : base(K)
        {
        }

        /// <summary>
        /// Prorates TC by WQ over JC into NC, adds NC to EC, and pairs the sum with WC through PU
        /// to give VC. Every input is a field already on the row, so EQ, EB, MQ, TB, WQ and JC must
        /// be set first for VC to be current.
        /// </summary>
        private void CalculateAdjustedLimit(UBQ form)
        {
            form.WC = form.EQ;
            form.GC = form.EB;
            form.MC = HJ(DER.Z(16700), DER.Z(4947));
            form.EC = PU(form.GC, form.MC);
            form.HC = form.MQ;
            form.SC = form.TB;
            form.TC = form.HC - form.SC;
            // The guard keeps NC at zero when JC is zero or negative instead of dividing by it.
            // Example: TC 1000, WQ 300 and JC 600 give NC = 1000 * 300 / 600 = 500.
            if(form.JC > 0)
            {
                form.NC = form.TC * form.WQ / form.JC;
            }
            else
            {
                form.NC = 0;
            }
            form.UC = form.EC + form.NC;
            form.VC = PU(form.WC, form.UC);
        }

        /// <summary>
        /// Puts the part of XR that fits under CR into DR and carries the rest as FR. It then adds
        /// VC from CalculateAdjustedLimit to FR for OR and subtracts WR for GR. DR depends only on
        /// WB, CB and XR, so it is valid even before the fields CalculateAdjustedLimit reads are
        /// set.
        /// </summary>
        private void CalculateReduction(UBQ form)
        {
            form.KR = form.WB;
            form.ZR = HJ(DER.Z(16700), DER.Z(4947));
            form.BR = form.KR - form.ZR;
            form.QR = form.CB;
            form.CR = PU(form.BR, form.QR);
            form.DR = form.XR;
            // Caps DR at CR, and FR keeps the excess. Example: XR 800 and CR 500 give DR 500 and
            // FR 300; with XR 400, DR stays 400 and FR is 0.
            if(form.DR > form.CR)
            {
                form.DR = form.CR;
            }
            form.FR = form.XR - form.DR;
            CalculateAdjustedLimit(form);
            form.YR = form.VC;
            form.OR = form.FR + form.YR;
            form.GR = form.OR - form.WR;
        }

        /// <summary>
        /// Derives BF from YK less BK.ZK, two weighted sums and a 2000 cap. ZI sets YK before
        /// calling this, and BK.ZK holds whatever PMR last stored.
        /// </summary>
        private void CalculateCredits(UBQ form)
        {
            form.MR = form.YK;
            if(NJ(form.DD))
            {
                form.VD = 0;
            }
            form.ER = BK.ZK;
            form.AR = form.MR - form.ER;
            // QD is a weighted sum of five fields with weights 2, 1.5, 4/3, 1 and 2. CD is AR
            // capped at QD, so CD uses up part of that room.
            form.HR = form.VR * 2;
            form.IR = form.XD * 3.0 / 2;
            form.NR = form.KD * 4.0 / 3;
            form.UR = form.BD * 2;
            form.QD = form.HR + form.IR + form.NR + form.JR + form.UR;
            form.CD = form.AR;
            if(form.CD > form.QD)
            {
                form.CD = form.QD;
            }
            form.RD = form.DD * 2;
            form.FD = form.MD * 2;
            form.OD = form.AD * 4.0 / 3;
            form.WD = form.HD * 3.0 / 2;
            form.GD = form.SD * 2;
            form.TD = form.FD + form.OD + form.WD + form.GD;
            form.PD = PU(form.RD, form.TD);
            // ND is the room QD leaves after CD, and JD is PD capped at it. Example: AR 1000 and
            // QD 1500 give CD 1000 and ND 500, so a PD of 700 becomes JD 500, UD 400 and VD 400.
            form.ND = form.QD - form.CD;
            form.JD = form.PD;
            if(form.JD > form.ND)
            {
                form.JD = form.ND;
            }
            form.UD = form.JD * 0.8;
            form.VD = form.UD;
            if(form.VD > 2000)
            {
                form.VD = 2000;
            }
            // XF is 80% of CD. KF adds XF to the capped VD before the final PU with BK.KK.
            form.XF = form.CD * 0.8;
            form.KF = form.VD + form.XF;
            form.ZF = BK.KK;
            form.BF = PU(form.KF, form.ZF);
        }
        /// <summary>
        /// Returns DER.Z(5666) in three cases: when the row is missing, when the NJ branch runs
        /// with wasZero false, or when TJ(NQ) holds in the other branch. Otherwise it returns
        /// DER.Z(1297706).
        /// </summary>
        public override string ZI()
        {
            UBQ form;
            form = (L.RQ.T691.Rows[U] as UBQ);
            if(form == null)
            {
                return DER.Z(5666);
            }
            bool wasZero;
            // Captured from the value NQ holds on entry, before NQ is recomputed below. It decides
            // whether the NJ branch returns early.
            wasZero = NJ(form.NQ);

            form.B = V.DZ - V.FZ - BK.MK;
            form.R = PU(form.Q, form.C);
            form.W = PU(form.D, form.O);
            form.N = form.M + form.A + form.S;
            form.XK = form.U + form.V;
            form.KK = PU(form.L, form.XK);
            double adjustment;
            // A negative HJ result is floored to zero so it cannot lower ZK.
            adjustment = HJ(L.RQ.RC310, DER.Z(4958));
            if(adjustment < 0)
            {
                adjustment = 0;
            }
            form.ZK = HJ(DER.Z(1252), DER.Z(77933)) + adjustment;
            form.RK = HJ(DER.Z(16689), DER.Z(4709)) + HJ(DER.Z(16689), DER.Z(4869));
            // A negative ZK zeroes FK, YK, WK and MK, while GK still takes CK.RK. Otherwise YK =
            // ZK - FK and MK is 30% of YK capped at GK. Example: ZK 10000 and FK 4000 give YK 6000
            // and WK 1800, and with GK 1000, MK is 1000. A negative YK leaves MK negative, since
            // the cap only limits from above.
            if(form.ZK < 0)
            {
                form.FK = 0;
                form.MK = 0;
                form.YK = 0;
                form.GK = CK.RK;
                form.WK = 0;
            }
            else
            {
                form.FK = form.BK + form.QK + form.RK + form.DK;
                form.YK = form.ZK - form.FK;
                // 30% of the excess. In both branches MK takes WK, capped at GK.
                form.WK = form.YK * 0.3;
                form.GK = CK.RK;
                if(form.YK > 0)
                {
                    form.MK = form.WK;
                    if(form.MK > form.GK)
                    {
                        form.MK = form.GK;
                    }
                }
                else
                {
                    form.MK = form.WK;
                    if(form.MK > form.GK)
                    {
                        form.MK = form.GK;
                    }
                }
            }
            form.EK = form.B + form.R + form.W + form.N + form.KK + form.MK;
            form.AK = form.EK;
            form.HK = BK.Q;
            // Only the HJ term inside the first argument is halved; the EU term is added in full
            // before PU with the HJ result on RC310.
            form.IK = PU(EU(DER.Z(1068), DER.Z(3689)) + HJ(DER.Z(4733), DER.Z(3499))
             * 0.5, HJ(L.RQ.RC310, DER.Z(13253)));
            form.PK = form.IK;
            form.NK = form.TK;
            form.JK = PU(form.PK, form.NK);
            // UK is 40% of JK; for example, JK 500 gives UK 200 and VK = TK + 200.
            form.UK = form.JK * 0.4;
            form.VK = form.TK + form.UK;
            form.XZ = PU(form.IK, form.VK);
            form.KZ = EU(DER.Z(1068), DER.Z(10740));
            form.CZ = form.KZ + form.BZ + form.QZ;
            form.RZ = form.CZ * 0.6;
            form.OZ = form.FZ + form.YZ;
            form.WZ = form.AK + form.HK + form.XZ + form.RZ + form.OZ;
            form.IZ = CK.U;
            form.EZ = CK.XK;
            // AZ and HZ apply the given multipliers to EZ and to the PU result of IZ and EZ.
            // Example: EZ 1000 gives AZ 152.542.
            form.AZ = form.EZ * 0.152542;
            form.SZ = PU(form.IZ, form.EZ);
            form.HZ = form.SZ * 0.275362;
            form.GZ = form.AZ + form.HZ;
            form.TZ = V.KK;
            form.MZ = form.TZ * 0.6;
            // Must follow the YK assignment above, because CalculateCredits reads YK. Its result
            // comes back through BF into PZ.
            CalculateCredits(form);
            form.PZ = form.BF;
            form.NZ = form.GZ + form.MZ + form.PZ;
            form.LZ = PU(form.WZ, form.NZ);
            form.JZ = 40000;
            // LZ is paired with 40000 through PU, and XB is 15% of the result. Example: VZ 20000
            // gives XB 3000.
            form.UZ = PU(form.LZ, form.JZ);
            form.VZ = form.UZ;
            form.XB = form.VZ * 0.15;
            form.KB = XK.HQ;
            form.ZB = XK.VZ + XK.ZB + XK.YB + XK.OB;
            form.BB = form.ZB * 0.15;
            form.QB = form.KB - form.BB + KK.U;
            // CalculateReduction reads CB and WB, so both must be set before the call below.
            form.CB = PU(form.XB, form.QB);
            form.RB = KK.C;
            form.DB = XK.HQ;
            form.FB = KK.D;
            form.YB = KK.O;
            form.OB = form.DB + form.FB + form.YB;
            form.WB = PU(form.RB, form.OB);
            // Only DR is taken from this first pass, as GB, which gives EB. The fields it also
            // writes through CalculateAdjustedLimit rest on EB, WQ, MQ and EQ, which are set only
            // afterwards, so the second call recomputes them.
            CalculateReduction(form);
            form.GB = form.DR;
            form.EB = form.WB - form.GB;
            form.TB = HJ(DER.Z(3586), DER.Z(5166));
            form.SB = HJ(DER.Z(7215), DER.Z(58123));
            form.IB = form.EB + form.HB + form.SB;
            form.JB = form.TB + form.PB;
            form.UB = PU(form.IB, form.JB);
            form.VB = KK.ZK;
            // When QK.CK equals this DER.Z string, XQ is zero; otherwise XQ takes an HJ result.
            if(QK.CK.Equals(DER.Z(1294433)))
            {
                form.XQ = 0;
            }
            else
            {
                form.XQ = HJ(DER.Z(7215), DER.Z(49468));
            }
            form.KQ = KK.CK;
            form.ZQ = form.VB + form.XQ + form.KQ;
            form.BQ = PU(form.UB, form.ZQ);
            form.QQ = HJ(DER.Z(3586), DER.Z(30075));
            form.CQ = HJ(DER.Z(3586), DER.Z(30030));
            form.RQ = form.QQ + form.CQ;
            // GQ is DQ (15% of RQ) capped at WQ, and MQ is GQ raised to at least TB. Example: RQ
            // 10000 gives DQ 1500. YQ 900 gives FQ about 600, and with OQ 0, WQ is about 600, so
            // GQ is about 600. With TB 800, MQ becomes 800.
            form.DQ = form.RQ * 0.15;
            form.YQ = HJ(DER.Z(3586), DER.Z(4709));
            form.FQ = form.YQ * 0.666666;
            form.WQ = form.FQ + form.OQ;
            form.GQ = form.DQ;
            if(form.GQ > form.WQ)
            {
                form.GQ = form.WQ;
            }
            form.MQ = form.GQ;
            if(form.MQ < form.TB)
            {
                form.MQ = form.TB;
            }
            form.EQ = form.CB;
            // The second pass runs now that EB, WQ, MQ and EQ are current. DR comes out the same,
            // since its inputs have not changed.
            CalculateReduction(form);
            form.AQ = form.MQ;
            form.HQ = PU(form.EQ, form.AQ);
            form.SQ = form.BQ;
            form.IQ = form.HB;
            form.TQ = PU(form.SQ, form.IQ);
            form.NQ = PU(form.HQ, form.TQ);
            // When L.HZ is set, NQ is replaced with zero before the branch test.
            if(L.HZ)
            {
                form.NQ = 0;
            }
            // The NJ branch zeroes twelve columns, named by a DER.Z prefix plus the suffixes 96 to
            // 107, and refreshes JQ, KC and YC. It returns early only when wasZero is false.
            if(NJ(form.NQ))
            {
                for(int i = 96; i <= 107;
                i ++ )
                {
                    form[DER.Z(1211538) + Convert.ToString(i)] = 0d;
                }
                form.JQ = HJ(DER.Z(16700), DER.Z(4546));
                form.KC = HJ(DER.Z(16700), DER.Z(4546));
                form.YC = HJ(DER.Z(16700), DER.Z(4422));
                if(!wasZero)
                {
                    return DER.Z(5666);
                }
            }
            else
            {
                // XC is the PU of EB and JQ, raised to at least EQ. OC is HQ plus DC, raised to at
                // least YC. When TJ(NQ) holds, OC is copied into KK.FK before returning; otherwise
                // KK.FK is left unchanged.
                form.LQ = form.EB;
                form.VQ = form.EQ;
                form.CC = form.HQ;
                form.JQ = HJ(DER.Z(16700), DER.Z(4546));
                form.UQ = PU(form.LQ, form.JQ);
                form.XC = form.UQ;
                if(form.XC < form.VQ)
                {
                    form.XC = form.VQ;
                }
                form.KC = HJ(DER.Z(16700), DER.Z(4546));
                form.ZC = form.XC + form.KC;
                form.FC = form.CC + form.DC;
                form.YC = HJ(DER.Z(16700), DER.Z(4422));
                form.OC = form.FC;
                if(form.OC < form.YC)
                {
                    form.OC = form.YC;
                }
                if(TJ(form.NQ))
                {
                    KK.FK = form.OC;
                    return DER.Z(5666);
                }
            }
            return DER.Z(1297706);
        }
    }
}
