// The T691 (minimum tax) form processor; columns with no readable name are read by ordinal.

using System;

namespace ZenleRex.TaxEngine2014
{
    public class TaxFormT691Processor: TaxFormProcessor
    {
        public TaxFormT691Processor(TaxEngineManager K)
        : base(K)
        {
        }

        /// <summary>
        /// Reads HB, TB, WQ, JC and MQ, so it must run after ZI has set them. NC is prorated by
        /// WQ/JC, and a JC of zero or below gives 0 rather than dividing by zero.
        /// </summary>
        private void CalculateAdjustedLimit(TaxDataRep.T691Row form)
        {
            form.WC = form.EQ;
            form.GC = form.EB;
            form.MC = GetValue(global::A.FI.M(16700), global::A.FI.M(4947));
            form.EC = Sub(form.GC, form.MC);
            form.HC = form.MQ;
            form.SC = form.TB;
            form.TC = form.HC - form.SC;
            if(form.JC > 0)
            {
                form.NC = form.TC * form.WQ / form.JC;
            }
            else
            {
                form.NC = 0;
            }
            form.UC = form.EC + form.NC;
            form.VC = Sub(form.WC, form.UC);
        }

        /// <summary>
        /// Runs after WB and CB are set. DR is XR capped at CR, and FR keeps the part of XR that is
        /// over the cap.
        /// </summary>
        private void CalculateReduction(TaxDataRep.T691Row form)
        {
            form.KR = form.WB;
            form.ZR = GetValue(global::A.FI.M(16700), global::A.FI.M(4947));
            form.BR = form.KR - form.ZR;
            form.QR = form.CB;
            form.CR = Sub(form.BR, form.QR);
            form.DR = form.XR;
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
        /// The multipliers 2, 3/2, 4/3 and 2 scale amounts up before they are compared with the
        /// cap. The 0.8 factor then brings them back to 80%.
        /// </summary>
        private void CalculateCredits(TaxDataRep.T691Row form)
        {
            form.MR = form.YK;
            if(Zero(form.DD))
            {
                form.VD = 0;
            }
            form.ER = userTaxableIncome.Line254;
            form.AR = form.MR - form.ER;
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
            form.PD = Sub(form.RD, form.TD);
            form.ND = form.QD - form.CD;
            form.JD = form.PD;
            if(form.JD > form.ND)
            {
                form.JD = form.ND;
            }
            form.UD = form.JD * 0.8;
            form.VD = form.UD;
            // The reduced amount is capped at 2000.
            if(form.VD > 2000)
            {
                form.VD = 2000;
            }
            form.XF = form.CD * 0.8;
            form.KF = form.VD + form.XF;
            form.ZF = userTaxableIncome.Line253;
            form.BF = Sub(form.KF, form.ZF);
        }
        /// <summary>
        /// Computes the form's amounts in a fixed order, since later lines read fields set earlier.
        /// wasZero captures S5560 before this run, so a change from nonzero to zero can return early.
        /// </summary>
        public override string ProcessForm()
        {
            TaxDataRep.T691Row form;
            form = (engMgr.DataCache.T691.Rows[rowId] as TaxDataRep.T691Row);
            if(form == null)
            {
                return global::A.FI.M(5666);
            }
            bool wasZero;
            wasZero = Zero(form.S5560);

            form.B = userNetIncome.Line234 - userNetIncome.Line235 - userTaxableIncome.MK;
            form.R = Sub(form.Q, form.C);
            form.W = Sub(form.D, form.O);
            form.N = form.M + form.A + form.S;
            form.XK = form.U + form.V;
            form.KK = Sub(form.L, form.XK);
            double adjustment;
            adjustment = GetValue(engMgr.DataCache.RC310, global::A.FI.M(4958));
            if(adjustment < 0)
            {
                adjustment = 0;
            }
            form.ZK = GetValue(global::A.FI.M(1252), global::A.FI.M(77933)) + adjustment;
            form.RK = GetValue(global::A.FI.M(16689), global::A.FI.M(4709)) + GetValue(global::A.FI.M(16689), global::A.FI.M(4869));
            // A negative ZK zeroes the computed amounts, but GK still takes CK.RK.
            if(form.ZK < 0)
            {
                form.FK = 0;
                form.MK = 0;
                form.YK = 0;
                form.GK = userIncome.Line127;
                form.WK = 0;
            }
            else
            {
                form.FK = form.BK + form.QK + form.RK + form.DK;
                form.YK = form.ZK - form.FK;
                // 30% of the excess. In both branches MK takes WK, and only the non-positive
                // branch caps it at GK.
                form.WK = form.YK * 0.3;
                form.GK = userIncome.Line127;
                if(form.YK > 0)
                {
                    form.MK = form.WK;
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
            form.HK = userTaxableIncome.Line248;
            form.IK = Sub(GetMultiValue(global::A.FI.M(1068), global::A.FI.M(3689)) + GetValue(global::A.FI.M(4733), global::A.FI.M(3499))
             * 0.5, GetValue(engMgr.DataCache.RC310, global::A.FI.M(13253)));
            form.PK = form.IK;
            form.NK = form.TK;
            form.JK = Sub(form.PK, form.NK);
            form.UK = form.JK * 0.4;
            form.VK = form.TK + form.UK;
            form.XZ = Sub(form.IK, form.VK);
            form.KZ = GetMultiValue(global::A.FI.M(1068), "Line41");
            form.CZ = form.KZ + form.BZ + form.QZ;
            form.RZ = form.CZ * 0.6;
            form.OZ = form.FZ + form.YZ;
            form.WZ = form.AK + form.HK + form.XZ + form.RZ + form.OZ;
            form.IZ = userIncome.Line120;
            form.EZ = userIncome.Line180;
            // Two different rate factors apply to EZ and to the PU result. For example, EZ=1000
            // gives about 152.54.
            form.AZ = form.EZ * 0.152542;
            form.SZ = Sub(form.IZ, form.EZ);
            form.HZ = form.SZ * 0.275362;
            form.GZ = form.AZ + form.HZ;
            form.TZ = userNetIncome.Line217;
            form.MZ = form.TZ * 0.6;
            CalculateCredits(form);
            form.PZ = form.BF;
            form.NZ = form.GZ + form.MZ + form.PZ;
            form.LZ = Sub(form.WZ, form.NZ);
            // A 40000 amount is reduced through PU, then 15% of the result is taken.
            form.JZ = 40000;
            form.UZ = Sub(form.LZ, form.JZ);
            form.VZ = form.UZ;
            form.XB = form.VZ * 0.15;
            form.KB = userFederalTax.Line350;
            form.ZB = userFederalTax.Line314 + userFederalTax.Line318 + userFederalTax.YB + userFederalTax.Line326;
            form.BB = form.ZB * 0.15;
            form.QB = form.KB - form.BB + userNetFederalTax.Line406_1;
            form.CB = Sub(form.XB, form.QB);
            form.RB = userNetFederalTax.Line424_1;
            form.DB = userFederalTax.Line350;
            form.FB = userNetFederalTax.Line425;
            form.YB = userNetFederalTax.Line426;
            form.OB = form.DB + form.FB + form.YB;
            form.WB = Sub(form.RB, form.OB);
            // Must run after WB is set, and GB reads DR from it.
            CalculateReduction(form);
            form.GB = form.DR;
            form.EB = form.WB - form.GB;
            form.TB = GetValue("T2209", global::A.FI.M(5166));
            form.SB = GetValue(global::A.FI.M(7215), global::A.FI.M(58123));
            form.IB = form.EB + form.HB + form.SB;
            form.JB = form.TB + form.PB;
            form.UB = Sub(form.IB, form.JB);
            form.VB = userNetFederalTax.Line410;
            if(userInfo.ResDec31.Equals(global::A.FI.M(1294433)))
            {
                form.XQ = 0;
            }
            else
            {
                form.XQ = GetValue(global::A.FI.M(7215), global::A.FI.M(49468));
            }
            form.KQ = userNetFederalTax.Line414;
            form.ZQ = form.VB + form.XQ + form.KQ;
            form.BQ = Sub(form.UB, form.ZQ);
            form.QQ = GetValue("T2209", global::A.FI.M(30075));
            form.CQ = GetValue("T2209", global::A.FI.M(30030));
            form.RQ = form.QQ + form.CQ;
            form.DQ = form.RQ * 0.15;
            form.YQ = GetValue("T2209", global::A.FI.M(4709));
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
            form.AQ = form.MQ;
            form.HQ = Sub(form.EQ, form.AQ);
            form.SQ = form.BQ;
            form.IQ = form.HB;
            form.TQ = Sub(form.SQ, form.IQ);
            form.S5560 = Sub(form.HQ, form.TQ);
            // When L.HZ is set, the result is forced to zero.
            if(engMgr.IsDeceased)
            {
                form.S5560 = 0;
            }
            if(Zero(form.S5560))
            {
                // Columns 96 to 107 are reset when the result is zero. A zero that was already
                // zero before this run falls through to the final return code.
                for(int i = 96; i <= 107;
                i ++ )
                {
                    form[global::A.FI.M(1211538) + Convert.ToString(i)] = 0d;
                }
                form.JQ = GetValue(global::A.FI.M(16700), global::A.FI.M(4546));
                form.KC = GetValue(global::A.FI.M(16700), global::A.FI.M(4546));
                form.YC = GetValue(global::A.FI.M(16700), global::A.FI.M(4422));
                if(!wasZero)
                {
                    return global::A.FI.M(5666);
                }
            }
            else
            {
                form.LQ = form.EB;
                form.VQ = form.EQ;
                form.CC = form.HQ;
                form.JQ = GetValue(global::A.FI.M(16700), global::A.FI.M(4546));
                form.UQ = Sub(form.LQ, form.JQ);
                form.XC = form.UQ;
                if(form.XC < form.VQ)
                {
                    form.XC = form.VQ;
                }
                form.KC = GetValue(global::A.FI.M(16700), global::A.FI.M(4546));
                form.ZC = form.XC + form.KC;
                form.FC = form.CC + form.DC;
                form.YC = GetValue(global::A.FI.M(16700), global::A.FI.M(4422));
                form.OC = form.FC;
                if(form.OC < form.YC)
                {
                    form.OC = form.YC;
                }
                // A value that TJ accepts is passed on to KK.FK before returning.
                if(Nzero(form.S5560))
                {
                    userNetFederalTax.Line417 = form.OC;
                    return global::A.FI.M(5666);
                }
            }
            return global::A.FI.M(1297706);
        }
    }
}
