using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using ZenleRex.TaxEngine2014.CRAXML;
using ZenleRex.TaxEngine2014.T1135XML;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;

namespace ZenleRex.TaxEngine2014
{
    /// <summary>
    /// NETFILE members that the processors call: return lines, support-field sets, province codes, T1135 XML.
    /// </summary>
    public abstract partial class TaxFormProcessor
    {
        public void ProcessNetfileOnlyLines()
        {
            // The match is taken once here and reused below, where AK.XZ and AK.CZ are decided.
            bool matchesCode = ProvSymbol.Equals(global::A.FI.M(1097));
            // When the first flag is 0, its dependent flags are cleared too.
            if((int)GetValue(global::A.FI.M(4630),global::A.FI.M(5560)) == 0)
            {
                SetValue(global::A.FI.M(4630),global::A.FI.M(7108),(0));
                SetValue(global::A.FI.M(4630),global::A.FI.M(7115),(0));
                if((int)GetValue(global::A.FI.M(4733),global::A.FI.M(3499)) == 0)
                {
                    if((int)GetMultiValue(global::A.FI.M(1068),global::A.FI.M(3689)) == 0)
                    {
                        SetValue(global::A.FI.M(4630),global::A.FI.M(7122),(0));
                    }
                }
                SetValue(global::A.FI.M(4630),global::A.FI.M(7138),(0));
            }
            if(IsMaried)
            {
                if(NzeroDol(GetValue(global::A.FI.M(4880),global::A.FI.M(7136))))
                {
                    if(ZeroDol(GetValue(global::A.FI.M(4880),global::A.FI.M(4650))))
                    {
                        SetValue(global::A.FI.M(4880),global::A.FI.M(4650),(1));
                    }
                }
            }
            if(ProvSymbol.Equals(global::A.FI.M(4857)))
            {
                if(IsMaried)
                {
                    if(NzeroDol(GetValue(global::A.FI.M(4862),global::A.FI.M(4037))) || NzeroDol(GetValue(global::A.FI.M(4880),global::A.FI.M(7136))))
                    {
                        if(ZeroDol(GetValue(global::A.FI.M(4862),global::A.FI.M(5166))))
                        {
                            SetValue(global::A.FI.M(4862),global::A.FI.M(5166),(1));
                        }
                    }
                }
                if(NzeroDol(GetValue(global::A.FI.M(4862),global::A.FI.M(4037))))
                {
                    if(ZeroDol(GetValue(global::A.FI.M(4880),global::A.FI.M(4650))))
                    {
                        SetValue(global::A.FI.M(4880),global::A.FI.M(4650),(1));
                    }
                }
                if(NzeroDol(GetValue(global::A.FI.M(4880),global::A.FI.M(4650))))
                {
                    if(ZeroDol(GetValue(global::A.FI.M(4862),global::A.FI.M(5166))))
                    {
                        SetValue(global::A.FI.M(4862),global::A.FI.M(5166),(1));
                    }
                }
            }
            else
            {
                if(IsMaried)
                {
                    if(NzeroDol(GetValue(global::A.FI.M(4862),global::A.FI.M(7136))) || NzeroDol(GetValue(global::A.FI.M(4880),global::A.FI.M(7136))))
                    {
                        if(ZeroDol(GetValue(global::A.FI.M(4862),global::A.FI.M(4650))))
                        {
                            SetValue(global::A.FI.M(4862),global::A.FI.M(4650),(1));
                        }
                    }
                }
                if(NzeroDol(GetValue(global::A.FI.M(4862),global::A.FI.M(4650))))
                {
                    if(ZeroDol(GetValue(global::A.FI.M(4880),global::A.FI.M(4650))))
                    {
                        SetValue(global::A.FI.M(4880),global::A.FI.M(4650),(1));
                    }
                }
                if(NzeroDol(GetValue(global::A.FI.M(4880),global::A.FI.M(4650))))
                {
                    if(ZeroDol(GetValue(global::A.FI.M(4862),global::A.FI.M(4650))))
                    {
                        SetValue(global::A.FI.M(4862),global::A.FI.M(4650),(1));
                    }
                }
            }
            // Without JU, both CK amounts are reset to 0 before the later checks read other CK
            // fields.
            if(!(IsMaried))
            {
                userIncome.L5263 = userIncome.L5267 = (0);
            }
            double total;
            // AK.AZ is rebuilt only when every listed CK amount and AK.TZ are not positive and
            // AK.AZ itself is not positive. Each part is added only when its slip table has a
            // positive total.
            if(Nzero(userTaxResult.Line437))
            {
                if(Zero(userIncome.Line101))
                {
                    if(Zero(userIncome.Line114))
                    {
                        if(Zero(userIncome.Line114))
                        {
                            if(Zero(userIncome.Line115))
                            {
                                if(Zero(userIncome.Line116))
                                {
                                    if(Zero(userIncome.Line129))
                                    {
                                        if(Zero(userIncome.Line129) && Zero(Netfile.T1032L6806L130))
                                        {
                                            if(Zero(Netfile.L5347))
                                            {
                                                total = (0);
                                                if(Nzero(GetMultiValue((DataTable)engMgr.DataCache.UserT4RIF,global::A.FI.M(7156))))
                                                {
                                                    total += GetValue(engMgr.DataCache.UserT1Line130,global::A.FI.M(7160));
                                                }
                                                if(Nzero(GetMultiValue((DataTable)engMgr.DataCache.UserT4A,global::A.FI.M(7182))))
                                                {
                                                    total += GetValue(engMgr.DataCache.UserT1Line130,global::A.FI.M(7186));
                                                }
                                                Netfile.T1032L6806L130 = total;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if(userInfo.MaritalStatus.Equals(TaxEngineManager.meritalMarriedString) || userInfo.MaritalStatus.Equals(TaxEngineManager.meritalCommonLawString))
            {
                if(IsChecked(global::A.FI.M(5099),global::A.FI.M(5090)))
                {
                    if(ZeroDol(GetValue(global::A.FI.M(5099),global::A.FI.M(7199))))
                    {
                        SetValue(global::A.FI.M(5099),global::A.FI.M(7199),(1));
                    }
                }
            }
            if(ZeroDol(GetValue(global::A.FI.M(4630),"L10")))
            {
                // The flag is raised on a negative CK.ZK, on a negative CK.UK together with a
                // positive AK.QK, or on a positive value in the other table.
                if((int)userIncome.Line122 < 0 || (((int)userIncome.Line141 < 0 && Netfile.QK > 0) || (int)GetValue(global::A.FI.M(7215),global::A.FI.M(7226)) > 0))
                {
                    SetValue(global::A.FI.M(4630),"L10",(1));
                }
            }
            if((int)userIncome.Line126 < 0 || (NzeroDol(userIncome.OZ) && ZeroDol(userIncome.Line126)))
            {
                if(ZeroDol(GetValue(global::A.FI.M(4630),global::A.FI.M(1944))))
                {
                    SetValue(global::A.FI.M(4630),global::A.FI.M(1944),(1));
                }
            }
            if(NzeroDol(userNetIncome.Line221) || NzeroDol(userNetIncome.Line232 - (userNetIncome.VK + userNetIncome.Line232_9)))
            {
                if(ZeroDol(GetValue(global::A.FI.M(4630),global::A.FI.M(1929))))
                {
                    SetValue(global::A.FI.M(4630),global::A.FI.M(1929),(1));
                }
                if(ZeroDol(GetValue(global::A.FI.M(4630),global::A.FI.M(5952))))
                {
                    SetValue(global::A.FI.M(4630),global::A.FI.M(5952),(1));
                }
            }
            if(NzeroDol(userNetIncome.Line224))
            {
                if(ZeroDol(GetValue(global::A.FI.M(4630),global::A.FI.M(5952))))
                {
                    SetValue(global::A.FI.M(4630),global::A.FI.M(5952),(1));
                }
            }
            // The same flag is also raised when the combined amount stays positive after the
            // deductions, even if V.DK alone is not positive.
            if(ZeroDol(GetValue(global::A.FI.M(4630),global::A.FI.M(5952))))
            {
                if((int)userNetIncome.Line224 + (int)userNetIncome.Line232 - (int)(userNetIncome.VK + userNetIncome.Line232_9) > (0))
                {
                    SetValue(global::A.FI.M(4630),global::A.FI.M(5952),(1));
                }
            }
            if(ZeroDol(GetValue(global::A.FI.M(4630),global::A.FI.M(5560))))
            {
                if(ZeroDol(GetValue(global::A.FI.M(4630),global::A.FI.M(1929))))
                {
                    if((int)userNetIncome.Line232 - (int)(userNetIncome.VK + userNetIncome.Line232_9) > (0))
                    {
                        SetValue(global::A.FI.M(4630),global::A.FI.M(1929),(1));
                    }
                }
            }
            TaxDataRep.UserSchedule3Row schedule3 = engMgr.DataCache.UserSchedule3.Rows[rowId] as TaxDataRep.UserSchedule3Row;
            if(schedule3 != null)
            {
                // Each field is copied into its partner before the flag pairs below are changed,
                // so the copies keep the values as they were on entry.
                schedule3.S = schedule3.A;
                schedule3.QK = schedule3.BK;
                schedule3.IK = schedule3.HK;
                schedule3.BZ = schedule3.KZ;
                schedule3.MZ = schedule3.GZ;
                schedule3.NZ = schedule3.PZ;
                schedule3.OB = schedule3.YB;
                schedule3.ZQ = schedule3.KQ;
                schedule3.AQ = schedule3.EQ;
                schedule3.VQ = schedule3.UQ;
                schedule3.OC = schedule3.YC;
                schedule3.JC = schedule3.NC;
                // For each pair, when the first field is 1 or more and the second is not set, the
                // second is set to 1. The reverse checks below then set the first to 1 when only
                // the second is set.
                if(schedule3.A >= 1)
                {
                    if(ZeroDol(schedule3.BK))
                    {
                        schedule3.BK = 1;
                    }
                }
                if(schedule3.HK >= 1)
                {
                    if(ZeroDol(schedule3.KZ))
                    {
                        schedule3.KZ = 1;
                    }
                }
                if(schedule3.GZ >= 1)
                {
                    if(ZeroDol(schedule3.PZ))
                    {
                        schedule3.PZ = 1;
                    }
                }
                if(schedule3.YB >= 1)
                {
                    if(ZeroDol(schedule3.KQ))
                    {
                        schedule3.KQ = 1;
                    }
                }
                if(schedule3.EQ >= 1)
                {
                    if(ZeroDol(schedule3.UQ))
                    {
                        schedule3.UQ = 1;
                    }
                }
                if(schedule3.YC >= 1)
                {
                    if(ZeroDol(schedule3.NC))
                    {
                        schedule3.NC = 1;
                    }
                }
                if(ZeroDol(schedule3.A))
                {
                    if(NzeroDol(schedule3.BK))
                    {
                        schedule3.A = 1;
                    }
                }
                if(ZeroDol(schedule3.HK) && NzeroDol(schedule3.KZ))
                {
                    schedule3.HK = 1;
                }
                if(ZeroDol(schedule3.GZ))
                {
                    if(NzeroDol(schedule3.PZ))
                    {
                        schedule3.GZ = 1;
                    }
                }
                if(ZeroDol(schedule3.YB))
                {
                    if(NzeroDol(schedule3.KQ))
                    {
                        schedule3.YB = 1;
                    }
                }
                if(ZeroDol(schedule3.EQ))
                {
                    if(NzeroDol(schedule3.UQ))
                    {
                        schedule3.EQ = 1;
                    }
                }
                if(ZeroDol(schedule3.YC))
                {
                    if(NzeroDol(schedule3.NC))
                    {
                        schedule3.YC = 1;
                    }
                }
            }
            // The two fields are kept consistent. When either one is nonzero, the other is set to
            // 1 if it is 0.
            if((int)GetValue(global::A.FI.M(1185),global::A.FI.M(1216)) == 0)
            {
                if((int)GetValue(global::A.FI.M(1185),global::A.FI.M(4771)) != 0)
                {
                    SetValue("T1170F",global::A.FI.M(1216),(1));
                }
            }
            else
            {
                if((int)GetValue(global::A.FI.M(1185),global::A.FI.M(1216)) != 0)
                {
                    if((int)GetValue(global::A.FI.M(1185),global::A.FI.M(4771)) == 0)
                    {
                        SetValue("T1170F",global::A.FI.M(4771),(1));
                    }
                }
            }
            if(GetString(Netfile,global::A.FI.M(1040)).Equals(global::A.FI.M(390)))
            {
                Netfile.L5522 = (1);
            }
            else
            {
                Netfile.L5522 = 0;
            }
            Netfile.GZ = (0);
            // Only 15% of this line counts toward AK.GZ, while the other amounts are added in
            // full.
            if(Nzero(GetValue(engMgr.DataCache.UserT1Line115,"A")))
            {
                Netfile.GZ += (GetValue(engMgr.DataCache.UserT1Line115,"A") * 0.15);
            }
            Netfile.GZ += GetValue(engMgr.DataCache.UserTaxableIncome,global::A.FI.M(5487));
            Netfile.GZ += GetValue(engMgr.DataCache.UserFedWorkSheet,global::A.FI.M(7237));
            Netfile.GZ += GetMultiValue(engMgr.DataCache.UserT4RSP,global::A.FI.M(3976));
            Netfile.GZ += GetMultiValue(engMgr.DataCache.UserT4RSP,global::A.FI.M(7182));
            if(Nzero(userIncome.Line116))
            {
                Netfile.GZ += Sub(userIncome.Line116,GetValue(engMgr.DataCache.T1032,global::A.FI.M(7256)));
            }
            // Each of the three country slots (index 0, 1, 2 in MJ) follows the same steps: slip
            // totals, cap, additions from the other slips, zeroing, then manual amounts.
            TaxDataRep.T2209Row t2209 = engMgr.DataCache.T2209.Rows[rowId] as TaxDataRep.T2209Row;
            t2209.KZ = SumByPayType(engMgr.DataCache.T5,global::A.FI.M(3645),global::A.FI.M(3658),(global::A.FI.M(5)),0);
            t2209.BZ = SumByPayType(engMgr.DataCache.T5,global::A.FI.M(3645),global::A.FI.M(3658),global::A.FI.M(7272),0);
            double limit0,excess0;
            // The tax from these slips is held to LU(income, 0.15). When it exceeds that limit by
            // more than 1, the tax becomes the limit and the excess is moved back out of the
            // income through PU. The tolerance of 1 keeps rounding differences from triggering the
            // cap.
            if(t2209.BZ > DolMultiply(t2209.KZ,0.15) + 1)
            {
                limit0 = DolMultiply(t2209.KZ,0.15);
                excess0 = Sub(t2209.BZ,limit0);
                if(excess0 > 1)
                {
                    t2209.BZ = limit0;
                    t2209.KZ = Sub(t2209.KZ,excess0);
                }
            }
            t2209.KZ += SumByPayType(engMgr.DataCache.UserT3,global::A.FI.M(3597),global::A.FI.M(3610),(global::A.FI.M(5)),0) +
                SumByPayType(engMgr.DataCache.UserT3,global::A.FI.M(3628),global::A.FI.M(3610),(global::A.FI.M(5)),0) +
                SumByPayType(engMgr.DataCache.UserT4PS,global::A.FI.M(3676),global::A.FI.M(3689),(global::A.FI.M(5)),0) +
                SumByPayType(engMgr.DataCache.T5013,global::A.FI.M(3711),global::A.FI.M(1073),(global::A.FI.M(5)),0);
            t2209.BZ += SumByPayType(engMgr.DataCache.UserT3,global::A.FI.M(3597),global::A.FI.M(3610),global::A.FI.M(7272),0) +
                SumByPayType(engMgr.DataCache.UserT3,global::A.FI.M(3628),global::A.FI.M(3610),global::A.FI.M(7272),0) +
                SumByPayType(engMgr.DataCache.UserT4PS,global::A.FI.M(3676),global::A.FI.M(3689),global::A.FI.M(7272),0) +
                SumByPayType(engMgr.DataCache.T5013,global::A.FI.M(3711),global::A.FI.M(1073),global::A.FI.M(7272),0);
            // This order matters. First, when there is no tax, the income is cleared. Then, when
            // the income truncates to 0, the tax is cleared. So income with no tax never carries,
            // and tax on income below 1 is dropped.
            if(Zero(t2209.BZ))
            {
                t2209.KZ = (0);
            }
            if((int)t2209.KZ == (0))
            {
                t2209.BZ = (0);
            }
            // Manually entered amounts are added after the zeroing, so they are kept even when the
            // slip amounts were cleared.
            t2209.KZ += t2209.IK;
            t2209.BZ += t2209.TK;
            t2209.QZ = SumByPayType(engMgr.DataCache.T5,global::A.FI.M(3645),global::A.FI.M(3658),global::A.FI.M(5),1);
            t2209.CZ = SumByPayType(engMgr.DataCache.T5,global::A.FI.M(3645),global::A.FI.M(3658),global::A.FI.M(7272),1);
            double limit1,excess1;
            if(t2209.CZ > DolMultiply(t2209.QZ,0.15) + 1)
            {
                limit1 = DolMultiply(t2209.QZ,0.15);
                excess1 = Sub(t2209.CZ,limit1);
                if(excess1 > 1)
                {
                    t2209.CZ = limit1;
                    t2209.QZ = Sub(t2209.QZ,excess1);
                }
            }
            t2209.QZ += SumByPayType(engMgr.DataCache.UserT3,global::A.FI.M(3597),global::A.FI.M(3610),global::A.FI.M(5),1) +
                SumByPayType(engMgr.DataCache.UserT3,global::A.FI.M(3628),global::A.FI.M(3610),global::A.FI.M(5),1) +
                SumByPayType(engMgr.DataCache.UserT4PS,global::A.FI.M(3676),global::A.FI.M(3689),global::A.FI.M(5),1) +
                SumByPayType(engMgr.DataCache.T5013,global::A.FI.M(3711),global::A.FI.M(1073),global::A.FI.M(5),1);
            t2209.CZ += SumByPayType(engMgr.DataCache.UserT3,global::A.FI.M(3597),global::A.FI.M(3610),global::A.FI.M(7272),1) +
                SumByPayType(engMgr.DataCache.UserT3,global::A.FI.M(3628),global::A.FI.M(3610),global::A.FI.M(7272),1) +
                SumByPayType(engMgr.DataCache.UserT4PS,global::A.FI.M(3676),global::A.FI.M(3689),global::A.FI.M(7272),1) +
                SumByPayType(engMgr.DataCache.T5013,global::A.FI.M(3711),global::A.FI.M(1073),global::A.FI.M(7272),1);
            if(Zero(t2209.CZ))
            {
                t2209.QZ = (0);
            }
            if((int)t2209.QZ == (0))
            {
                t2209.CZ = (0);
            }
            t2209.QZ += t2209.NK;
            t2209.CZ += t2209.JK;
            t2209.RZ = SumByPayType(engMgr.DataCache.T5,global::A.FI.M(3645),global::A.FI.M(3658),global::A.FI.M(5),2);
            t2209.DZ = SumByPayType(engMgr.DataCache.T5,global::A.FI.M(3645),global::A.FI.M(3658),global::A.FI.M(7272),2);
            double limit2,excess2;
            if(t2209.DZ > DolMultiply(t2209.RZ,0.15) + 1)
            {
                limit2 = DolMultiply(t2209.RZ,0.15);
                excess2 = Sub(t2209.DZ,limit2);
                if(excess2 > 1)
                {
                    t2209.DZ = limit2;
                    t2209.RZ = Sub(t2209.RZ,excess2);
                }
            }
            t2209.RZ += SumByPayType(engMgr.DataCache.UserT3,global::A.FI.M(3597),global::A.FI.M(3610),global::A.FI.M(5),2) +
                SumByPayType(engMgr.DataCache.UserT3,global::A.FI.M(3628),global::A.FI.M(3610),global::A.FI.M(5),2) +
                SumByPayType(engMgr.DataCache.UserT4PS,global::A.FI.M(3676),global::A.FI.M(3689),global::A.FI.M(5),2) +
                SumByPayType(engMgr.DataCache.T5013,global::A.FI.M(3711),global::A.FI.M(1073),global::A.FI.M(5),2);
            t2209.DZ += SumByPayType(engMgr.DataCache.UserT3,global::A.FI.M(3597),global::A.FI.M(3610),global::A.FI.M(7272),2) +
                SumByPayType(engMgr.DataCache.UserT3,global::A.FI.M(3628),global::A.FI.M(3610),global::A.FI.M(7272),2) +
                SumByPayType(engMgr.DataCache.UserT4PS,global::A.FI.M(3676),global::A.FI.M(3689),global::A.FI.M(7272),2) +
                SumByPayType(engMgr.DataCache.T5013,global::A.FI.M(3711),global::A.FI.M(1073),global::A.FI.M(7272),2);
            if(Zero(t2209.DZ))
            {
                t2209.RZ = (0);
            }
            if((int)t2209.RZ == (0))
            {
                t2209.DZ = (0);
            }
            t2209.RZ += t2209.VK;
            t2209.DZ += t2209.XZ;
            // Incomes are truncated to int before they are summed, but the taxes are summed as
            // doubles. The income total therefore drops the fractions of each slot.
            t2209.OZ = (int)t2209.KZ + (int)t2209.QZ + (int)t2209.RZ;
            t2209.WZ = t2209.BZ + t2209.CZ + t2209.DZ;
            // The second group has no cap. It only applies the same rule that income and tax are
            // cleared together.
            t2209.LZ = t2209.HZ + SumByPayType(engMgr.DataCache.UserT3,global::A.FI.M(4000),global::A.FI.M(4487),(global::A.FI.M(5)),0);
            t2209.JZ = t2209.SZ + SumByPayType(engMgr.DataCache.UserT3,global::A.FI.M(4000),global::A.FI.M(4487),global::A.FI.M(7272),0);
            if(Zero(t2209.JZ))
            {
                t2209.LZ = (0);
            }
            if((int)t2209.LZ == (0))
            {
                t2209.JZ = (0);
            }
            t2209.UZ = t2209.IZ + SumByPayType(engMgr.DataCache.UserT3,global::A.FI.M(4000),global::A.FI.M(4487),(global::A.FI.M(5)),1);
            t2209.VZ = t2209.TZ + SumByPayType(engMgr.DataCache.UserT3,global::A.FI.M(4000),global::A.FI.M(4487),global::A.FI.M(7272),1);
            if(Zero(t2209.VZ))
            {
                t2209.UZ = (0);
            }
            if((int)t2209.UZ == (0))
            {
                t2209.VZ = (0);
            }
            t2209.XB = t2209.PZ + SumByPayType(engMgr.DataCache.UserT3,global::A.FI.M(4000),global::A.FI.M(4487),(global::A.FI.M(5)),2);
            t2209.KB = t2209.NZ + SumByPayType(engMgr.DataCache.UserT3,global::A.FI.M(4000),global::A.FI.M(4487),global::A.FI.M(7272),2);
            if(Zero(t2209.KB))
            {
                t2209.XB = (0);
            }
            if((int)t2209.XB == (0))
            {
                t2209.KB = (0);
            }
            t2209.MZ = (int)t2209.LZ + (int)t2209.UZ + (int)t2209.XB;
            t2209.GZ = t2209.JZ + t2209.VZ + t2209.KB;
            Netfile.NK = netfileAdjustment;
            Netfile.R = (0);
            // The table is named by a hidden string in both copies; read it through the manager (row 0).
            string statusValue = engMgr.GetString(global::A.FI.M(7275), global::A.FI.M(7294), 0);
            if(!ZeroDol(userIncome.Line115))
            {
                // AK.R is filled only when CK.A is set and one of three conditions holds: age 65
                // or over, L.TZ, or the matching status.
                if(UserAge() >= 65 || engMgr.IsBankrupt || statusValue.Equals(global::A.FI.M(3044)))
                {
                    Netfile.R = GetMultiValue(global::A.FI.M(3961),global::A.FI.M(4000)) + GetMultiValue(global::A.FI.M(3961),global::A.FI.M(7302)) +
                        GetMultiValue(global::A.FI.M(7319),global::A.FI.M(4513)) + GetMultiValue(global::A.FI.M(7275),global::A.FI.M(3658)) + GetMultiValue(global::A.FI.M(7275),global::A.FI.M(3976));
                }
            }
            if(UserAge() >= 65)
            {
                if(Zero(userIncome.Line114))
                {
                    Netfile.U = (7);
                }
                else
                {
                    Netfile.U = 0;
                }
            }
            else
            {
                Netfile.U = (0);
            }
            // When V.U is not positive, every listed field is reset. Integer fields get 0 and the
            // others get 0d.
            if(Zero(userNetIncome.Line214))
            {
                engMgr.SetData(global::A.FI.M(4585),global::A.FI.M(7332),0);
                engMgr.SetData(global::A.FI.M(6756),global::A.FI.M(7349),(0d));
                engMgr.SetData(global::A.FI.M(4585),global::A.FI.M(7360),0);
                engMgr.SetData(global::A.FI.M(4585),global::A.FI.M(7377),0);
                engMgr.SetData(global::A.FI.M(6756),global::A.FI.M(7394),(0d));
                engMgr.SetData(global::A.FI.M(6756),global::A.FI.M(7405),(0d));
                engMgr.SetData(global::A.FI.M(4585),global::A.FI.M(7416),0);
                engMgr.SetData(global::A.FI.M(4585),global::A.FI.M(7427),0);
                engMgr.SetData(global::A.FI.M(4585),global::A.FI.M(7438),0);
                engMgr.SetData(global::A.FI.M(4585),global::A.FI.M(7455),0);
                engMgr.SetData(global::A.FI.M(4585),global::A.FI.M(7472),0);
                engMgr.SetData(global::A.FI.M(4585),global::A.FI.M(7489),0);
            }
            Netfile.L308 = (0);
            // When the code matches or the amount is positive, the XK value goes to AK.XZ and
            // AK.VK is cleared. The two fields are never both filled here.
            if(matchesCode || Nzero(GetMultiValue(global::A.FI.M(1068),global::A.FI.M(4474))))
            {
                Netfile.L308 = userFederalTax.Line308;
                Netfile.L308 = (0);
            }
            Netfile.QZ = userFederalTax.Line310;
            Netfile.CZ = (0);
            // On a match with a positive XK.DZ, the amount moves from AK.QZ to AK.CZ.
            if(matchesCode)
            {
                if(Nzero(userFederalTax.Line310))
                {
                    Netfile.CZ = userFederalTax.Line310;
                    Netfile.QZ = (0);
                }
            }
            if(Nzero(userNetIncome.Line207))
            {
                if(Zero(userNetIncome.Line206))
                {
                    Netfile.XK = (7);
                }
                else
                {
                    Netfile.XK = 0;
                }
            }
            else
            {
                Netfile.XK = (0);
            }
            Netfile.L = (0);
            if(ProvSymbol.Equals(global::A.FI.M(330)))
            {
                if(Nzero(P479.Line18))
                {
                    if(Zero(P479.Line19))
                    {
                        Netfile.L = (7);
                    }
                }
            }
            if(ProvSymbol.Equals(global::A.FI.M(4994)))
            {
                if(GetString(P479,global::A.FI.M(7506)).Equals(global::A.FI.M(7517)))
                {
                    Netfile.JK = (1);
                    Netfile.UK = GetString(P479,global::A.FI.M(7528));
                    // The loop only prepends. It ends only once the value is exactly 9 characters
                    // long, so the source value must be 9 characters or fewer.
                    while(Netfile.UK.Length != 9)
                    {
                        Netfile.UK = global::A.FI.M(100) + Netfile.UK;
                    }
                    Netfile.UK = global::A.FI.M(363) + Netfile.UK;
                }
                else if(GetString(P479,global::A.FI.M(7506)).Equals(global::A.FI.M(7539)))
                {
                    Netfile.JK = (2);
                    Netfile.UK = "";
                }
                else
                {
                    Netfile.JK = (0);
                    Netfile.UK = "";
                }
                if(Zero(userTaxResult.Line465))
                {
                    userTaxResult.Line466 = (0);
                }
            }
            Netfile.BK = (0);
            if(ProvSymbol.Equals(global::A.FI.M(856)))
            {
                if(IsMaried)
                {
                    if(Nzero(P479.Line8))
                    {
                        if(Zero(P479.Line8))
                        {
                            Netfile.BK = (7);
                        }
                    }
                }
            }
            Netfile.XB = GetMultiValue(global::A.FI.M(4066),global::A.FI.M(3976)) + userNetIncome.KZ;
            Netfile.SB = 0;
            DataTable table = engMgr.FindTable(global::A.FI.M(29));
            if(NzeroDol(userIncome.Line122) && table != null)
            {
                // The loop runs up to the row count of the table read just above, but it indexes
                // L.RQ.T5013. Any index past the T5013 rows throws, and the catch skips that row.
                for(int i = 0 ; i < table.Rows.Count ; i++)
                {
                    try
                    {
                        TaxDataRep.T5013Row row = engMgr.DataCache.T5013.Rows[i] as TaxDataRep.T5013Row;
                        if((!row.IsNNull() && row.N.Length != 0) ||
                            (Zero(row.CK) && Zero(row.RK) && Zero(row.DK) && Zero(row.FK) && Zero(row.HK) && Zero(row.IK) && Zero(row.PK) && Zero(row.NK)))
                        {
                            // SB becomes 1 only when no earlier row has set it. A later row that
                            // qualifies for 2 overwrites either value.
                            if(Netfile.SB == 0)
                            {
                                Netfile.SB = 1;
                            }
                        }
                        else if(row.IsNNull() || row.N.Length == 0)
                        {
                            if(Nzero(row.CK) || Nzero(row.RK) || Nzero(row.DK) || Nzero(row.FK) || Nzero(row.HK)
                                || Nzero(row.IK) || Nzero(row.PK) || Nzero(row.NK))
                            {
                                Netfile.SB = 2;
                            }
                        }
                    }
                    catch(Exception)
                    {
                    }
                }
            }
        }

        protected int SFDRecordCount
        {
            get
            {
                int count = 0;
                TaxFormProcessor form;
                DataTable table = engMgr.FindTable(global::A.FI.M(29));
                // Indexed forms are counted through QI, which is false unless a derived class
                // overrides it. The loops that follow cover fixed slot counts: 24, 6, 1, TaxFormT776Processor.T776COUNT
                // and 3.
                for(int i = 0 ; i < table.Rows.Count ; i++)
                {
                    if(T5013HasSFDRecords(i))
                    {
                        count++;
                    }
                }
                for(int i = 0 ; i < 24 ; i++)
                {
                    form = engMgr.GetProcessor("exp0",i);
                    if(form != null)
                    {
                        if(form.HasSFDRecords)
                        {
                            count++;
                        }
                    }
                }
                for(int i = 0 ; i < 6 ; i++)
                {
                    form = engMgr.GetProcessor(global::A.FI.M(55),i);
                    if(form != null)
                    {
                        if(form.HasSFDRecords)
                        {
                            count++;
                        }
                    }
                }
                form = engMgr.GetProcessor(global::A.FI.M(14),0);
                if(form != null)
                {
                    if(form.HasSFDRecords)
                    {
                        count++;
                    }
                }
                for(int i = 0 ; i < TaxFormT776Processor.T776COUNT ; i++)
                {
                    form = engMgr.GetProcessor(global::A.FI.M(70),i);
                    if(form != null && form.HasSFDRecords)
                    {
                        count++;
                    }
                }
                for(int i = 0 ; i < 3 ; i++)
                {
                    form = engMgr.GetProcessor(global::A.FI.M(83),i);
                    if(form != null)
                    {
                        if(form.HasSFDRecords)
                        {
                            count++;
                        }
                    }
                }
                // The line counts once if any of its three amounts is positive.
                TaxDataRep.TL2Row line2 = engMgr.DataCache.TL2.Rows[rowId] as TaxDataRep.TL2Row;
                if(Nzero(line2.L8523) || Nzero(line2.L9200) || Nzero(line2.L8528))
                {
                    count++;
                }
                return ((count));
            }
        }

        protected void FiscalDateCheck(StringCollection K,string Z,string B,bool Q,string C)
        {
            bool hasError = false;
            if(Z.Length != 8)
            {
                K.Add(TaxEngineNLS.ErrorMessage1(MSGID.FiscalYearStartError,C));
                hasError = true;
            }
            if(B.Length != 8)
            {
                K.Add(TaxEngineNLS.ErrorMessage1(MSGID.MissFiscalYearEnd,C));
                hasError = true;
            }
            if(!hasError)
            {
                int startYear = -1;
                int startMonth = -1;
                int startDay = -1;
                int endYear = -1;
                int endMonth = -1;
                int endDay = -1;
                // A failed parse leaves the value at -1. The DateTime constructor then throws, and
                // that adds the invalid-date message.
                try
                {
                    startYear = System.Convert.ToInt32(Z.Substring(0,4));
                    startMonth = System.Convert.ToInt32(Z.Substring(4,2));
                    startDay = System.Convert.ToInt32(Z.Substring(6,2));
                    endYear = System.Convert.ToInt32(B.Substring(0,4));
                    endMonth = System.Convert.ToInt32(B.Substring(4,2));
                    endDay = System.Convert.ToInt32(B.Substring(6,2));
                }
                catch(Exception)
                {
                }
                bool datesValid = true;
                DateTime startDate = DateTime.Now;
                DateTime endDate = DateTime.Now;
                try
                {
                    startDate = new DateTime(startYear,startMonth,startDay);
                }
                catch(Exception)
                {
                    K.Add(TaxEngineNLS.ErrorMessage1(MSGID.FiscalYearStartDayError,C));
                    datesValid = false;
                }
                try
                {
                    endDate = new DateTime(endYear,endMonth,endDay);
                }
                catch(Exception)
                {
                    K.Add(TaxEngineNLS.ErrorMessage1(MSGID.FiscalYearEndDayError,C));
                    datesValid = false;
                }
                if(datesValid)
                {
                    // The end must be strictly after the start. Equal dates are reported.
                    if(endDate.CompareTo(startDate) <= 0)
                    {
                        K.Add(TaxEngineNLS.ErrorMessage1(MSGID.FiscalYearEndStartError,C));
                    }
                }
                // The start year must be TaxEngineManager.Z or the year before it. The end year must be TaxEngineManager.Z
                // or the year after it, and the span must be 0 or 1 year. For example, 20xx1201 to
                // 20(xx+1)0131 passes.
                if(startYear != TaxEngineManager.TAX_YEAR && startYear != TaxEngineManager.TAX_YEAR - 1)
                {
                    K.Add(TaxEngineNLS.ErrorMessage1(MSGID.FromDateYearError,C));
                }
                if(endYear != TaxEngineManager.TAX_YEAR && endYear != TaxEngineManager.TAX_YEAR + 1)
                {
                    K.Add(TaxEngineNLS.ErrorMessage1(MSGID.FiscalYearEndError,C));
                }
                if(endYear - startYear > 1 || endYear - startYear < 0)
                {
                    K.Add(TaxEngineNLS.ErrorMessage1(MSGID.FiscalYearMoreThanOneYear,C));
                }
            }
        }

        protected bool HasNetfileL33
        {
            get
            {
                int[] lineNumbers = new int[]{150,101,102,104,113,114,115,116,117,119,120,121,122,125,
                        126,127,128,129,130,135,137,139,141,143,147};
                // If any listed line truncates to a positive value, the result is false. Lines
                // whose lookup throws are skipped.
                for(int i = 0 ; i < lineNumbers.GetLength(0) ; i++)
                {
                    try
                    {
                        if(Nzero((int)GetValue(engMgr.DataCache.UserIncome,global::A.FI.M(7548) + System.Convert.ToString(lineNumbers[i]))))
                        {
                            return ((false));
                        }
                    }
                    catch(Exception)
                    {
                        continue;
                    }
                }
                return ((true));
            }
        }

        protected bool YX
        {
            get
            {
                // A positive CK.S or QK.QZ rules this out before (TaxApplication.EfileSettings == null) is checked.
                if(Nzero(userIncome.Line117_1) || Nzero(userInfo.SpouceUCCB))
                {
                    return ((false));
                }
                if((TaxApplication.EfileSettings == null))
                {
                    return ((true));
                }
                int count = 0;
                string excludedFirst = GetString(global::A.FI.M(3422),global::A.FI.M(7566));
                string excludedSecond = GetString(global::A.FI.M(3422),global::A.FI.M(7579));
                foreach(DataRow row in engMgr.DataCache.Dependant.Rows)
                {
                    TaxDataRep.DependantRow dependant = row as TaxDataRep.DependantRow;
                    if(!dependant.IsdobNull())
                    {
                        if(dependant.dob.Length == 8)
                        {
                            int birthYear = System.Convert.ToInt32(dependant.dob.Substring(0,4));
                            // Age is taken from the birth year only, so someone born in any month
                            // of TaxEngineManager.Z-6 counts. Dependants without an 8-character date are
                            // ignored.
                            if(TaxEngineManager.TAX_YEAR - birthYear <= 6)
                            {
                                // Only a dependant who matches both values is excluded from the
                                // count.
                                if(dependant.fname.Equals(excludedFirst) && dependant.lname.Equals(excludedSecond))
                                {
                                    continue;
                                }
                                count++;
                            }
                        }
                    }
                }
                return ((count > 0));
            }
        }

        protected bool HasT2201Data()
        {
            // The result is false only when all three fields are blank after trimming.
            if(GetString(global::A.FI.M(1315),global::A.FI.M(1324)).Trim().Length == 0)
            {
                if(GetString(global::A.FI.M(1315),global::A.FI.M(1348)).Trim().Length == 0)
                {
                    return ((!(GetString(global::A.FI.M(1315),global::A.FI.M(1372)).Trim().Length == 0)));
                }
            }
            return ((true));
        }

        public void PostProcessNetfile()
        {
            if ((int)GetValue(global::A.FI.M(4630), global::A.FI.M(5560)) == 0)
            {
                // A box set to exactly 1.0 is reset when either integer-truncated amount is
                // negative, or when the second is negative and the AK value is positive.
                if (GetValue(global::A.FI.M(4630), "L10") == 1.0 && ((int)userIncome.Line122 < 0 || ((int)userIncome.Line141 < 0 && Netfile.QK > 0)))
                {
                    SetValue(global::A.FI.M(4630), "L10", 0);
                }
                // The outer JJ test re-checks the current box value, so the reset runs only when
                // JJ accepts it, even if the inner conditions hold.
                if (((GetValue(global::A.FI.M(4630), global::A.FI.M(1944)) == 1.0 && (int)userIncome.Line126 < 0) || (NzeroDol(userIncome.OZ) && ZeroDol(userIncome.Line126))) && ZeroDol(GetValue(global::A.FI.M(4630), global::A.FI.M(1944))))
                {
                    SetValue(global::A.FI.M(4630), global::A.FI.M(1944), 0);
                }
                // When either V amount passes PJ, both boxes are cleared together, without looking
                // at their other conditions.
                if (NzeroDol(userNetIncome.Line221) || NzeroDol(userNetIncome.Line232))
                {
                    if (GetValue(global::A.FI.M(4630), global::A.FI.M(1929)) == 1.0)
                    {
                        SetValue(global::A.FI.M(4630), global::A.FI.M(1929), 0);
                    }
                    if (GetValue(global::A.FI.M(4630), global::A.FI.M(5952)) == 1.0)
                    {
                        SetValue(global::A.FI.M(4630), global::A.FI.M(5952), 0);
                    }
                }
                if (GetValue(global::A.FI.M(4630), global::A.FI.M(5952)) == 1.0 && NzeroDol(userNetIncome.Line224))
                {
                    SetValue(global::A.FI.M(4630), global::A.FI.M(5952), 0);
                }
                // The V amounts are truncated to int before summing. For example 10.9 + 5.9 - 16.5
                // gives 10 + 5 - 16 = -1, so the box is kept, although the unrounded sum is
                // positive.
                if (GetValue(global::A.FI.M(4630), global::A.FI.M(5952)) == 1.0 && ((int)userNetIncome.Line224 + (int)userNetIncome.Line232 - (int)userNetIncome.VK) > 0.0)
                {
                    SetValue(global::A.FI.M(4630), global::A.FI.M(5952), 0);
                }
                // The same truncation applies here: 3.7 - 3.2 gives 3 - 3 = 0, so the box stays
                // set.
                if (ZeroDol(GetValue(global::A.FI.M(4630), global::A.FI.M(5560))) && GetValue(global::A.FI.M(4630), global::A.FI.M(1929)) == 1.0 && (((int)userNetIncome.Line232 - (int)userNetIncome.VK) > 0.0))
                {
                    SetValue(global::A.FI.M(4630), global::A.FI.M(1929), 0);
                }
                // L.TQ is called after every reset above, so it sees the final box values.
                engMgr.RefreshTable(global::A.FI.M(4630));
            }
            // This call and the conditional one below run whether or not the box clearing above
            // ran.
            engMgr.RefreshTable("T1252F");
            if (Zero(userNetIncome.Line214))
            {
                engMgr.RefreshTable(global::A.FI.M(4585));
            }
            // For this province only, ZK.JK is copied from ZK.TK when NJ accepts ZK.NK.
            if (ProvSymbol.Equals(global::A.FI.M(4994)))
            {
                if (Zero(userTaxResult.Line465))
                    userTaxResult.Line466 = userTaxResult.Line484;
            }
        }

        protected DataTable GetFedNetFileTable()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            Stream xmlStream = assembly.GetManifestResourceStream(assemblyName + "." + global::A.FI.M(1287471));

            DataSet ds = new DataSet();
            XmlReadMode mode = ds.ReadXml(xmlStream);
            DataTable tab = ds.Tables[global::A.FI.M(1287530)];
            return tab;
        }

        public DataTable GetProvNetFileTable()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            Stream xmlStream = assembly.GetManifestResourceStream(assemblyName + "." + global::A.FI.M(7804) + ProvNetfile);

            DataSet ds = new DataSet();
            XmlReadMode mode = ds.ReadXml(xmlStream);
            DataTable tab = ds.Tables[global::A.FI.M(5506)];
            return tab;
        }

        public static DataTable GetNAICStable(string tableName)
        {
            if (naicsTables == null)
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                Stream xmlStream = assembly.GetManifestResourceStream(assemblyName + "." + global::A.FI.M(7807));

                naicsTables = new DataSet();
                naicsTables.ReadXml(xmlStream);
            }
            if (naicsTables == null) return null;
            return naicsTables.Tables[tableName];
        }

        private bool MarNotofiy
        {
            get
            {
                if (!userInfo.MaritalStatus.Equals(TaxEngineManager.meritalMarriedString) && !userInfo.MaritalStatus.Equals(TaxEngineManager.meritalCommonLawString))
                {
                    return GenIfSupportField(5522);
                }
                return true;
            }
        }

        private bool CanBeNegative(string code)
        {
            string[] codes = NegativeAllowedCodes;
            foreach (string text in codes)
            {
                if (text.Equals(code))
                {
                    return true;
                }
            }
            return false;
        }

        protected static string ToDolCents(double amount)
        {
            string text = Convert.ToString(amount, System.Globalization.CultureInfo.InvariantCulture);
            if (text.IndexOf(global::A.FI.M(7804)) == -1)
            {
                text += global::A.FI.M(569);
            }
            else
            {
                int num = text.IndexOf(global::A.FI.M(7804));
                // When at least two digits follow the separator, keep exactly two. When only one
                // follows, append a padding digit.
                if (num + 3 <= text.Length)
                {
                    text = text.Substring(0, num + 3);
                }
                else if (num + 2 <= text.Length)
                {
                    text = text.Substring(0, num + 2);
                    text += global::A.FI.M(100);
                }
                else
                {
                    text += global::A.FI.M(569);
                }
                text = text.Replace(global::A.FI.M(7804), "");
            }
            // Leading zeros are stripped, so 0.05 becomes "5". The one exact-match case is mapped
            // to a single fixed digit first, so the result is never empty.
            if (text.Equals(global::A.FI.M(8653)))
            {
                text = global::A.FI.M(100);
            }
            else if (text.StartsWith(global::A.FI.M(100)))
            {
                string text2 = text;
                char[] trimChars = new char[1];
                trimChars[0] = '0';
                text = text2.TrimStart(trimChars);
            }
            return text;
        }

        protected GenericReturnLineType RTLine(string code, double amount)
        {
            GenericReturnLineType genericReturnLineType = new GenericReturnLineType();
            genericReturnLineType.FieldCode = code;
            genericReturnLineType.FieldValue = Convert.ToString((int)Math.Round(amount, 2));
            return genericReturnLineType;
        }

        protected GenericReturnLineType RTLine(string code, string value)
        {
            GenericReturnLineType genericReturnLineType = new GenericReturnLineType();
            string s = value.Replace("-", "").Replace(global::A.FI.M(116), "");
            if (long.TryParse(s, out var _))
            {
                genericReturnLineType.FieldCode = code;
                genericReturnLineType.FieldValue = s;
            }
            else
            {
                throw new Exception(global::A.FI.M(8663) + code + global::A.FI.M(8708) + value);
            }
            return genericReturnLineType;
        }

        protected static AddressProvinceCode XmlProvCode(string province)
        {
            // The return holds the plain province code (ProvTerr "ON"), which is the enum member's name; the
            // hidden-string codes never equal it.
            if (Enum.IsDefined(typeof(AddressProvinceCode), province))
                return (AddressProvinceCode) Enum.Parse(typeof(AddressProvinceCode), province);
            throw new Exception(global::A.FI.M(8733));
        }

        protected ZenleRex.TaxEngine2014.MRQXML.codeProvince ProvForQC(string province)
        {
            // As XmlProvCode: the return's plain province code is the enum member's name; anything else is Quebec.
            if (province != null && Enum.IsDefined(typeof(ZenleRex.TaxEngine2014.MRQXML.codeProvince), province))
                return (ZenleRex.TaxEngine2014.MRQXML.codeProvince) Enum.Parse(typeof(ZenleRex.TaxEngine2014.MRQXML.codeProvince), province);
            return ZenleRex.TaxEngine2014.MRQXML.codeProvince.QC;
        }

        public static string SerializeObjectCRA(Object obj, Encoding codec)
        {
            try
            {
                XmlSerializerNamespaces nameSpaces = new XmlSerializerNamespaces();
                nameSpaces.Add(global::A.FI.M(9354), global::A.FI.M(9361));
                nameSpaces.Add(global::A.FI.M(2071), global::A.FI.M(2080));
                // NGR.HK picks the filing mode: nonzero adds two namespace pairs, zero adds a
                // single different one. The check after serializing must stay in step with this
                // one.
                if (TaxApplication.ProductVersion != ProductVersionType.NETFILE)
                {
                    nameSpaces.Add(global::A.FI.M(9452), global::A.FI.M(9457));
                    nameSpaces.Add(global::A.FI.M(9546), global::A.FI.M(9557));
                }
                else
                {
                    nameSpaces.Add(global::A.FI.M(9652), global::A.FI.M(9659));
                }
                // These pairs are added in both modes, so they appear in every document.
                nameSpaces.Add(global::A.FI.M(9758), global::A.FI.M(9763));
                nameSpaces.Add(global::A.FI.M(9852), global::A.FI.M(9857));
                nameSpaces.Add(global::A.FI.M(2447), global::A.FI.M(2454));
                nameSpaces.Add(global::A.FI.M(1979), global::A.FI.M(1988));
                string xmlString = null;
                var memoryStream = new MemoryStream();
                var xmlSerializer = new XmlSerializer(obj.GetType());
                // The serializer writes through NetfileXmlWriter into the memory stream with the caller's
                // codec, indented eight spaces per level.
                var streamWriter = new NetfileXmlWriter(memoryStream, codec);
                streamWriter.Formatting = Formatting.Indented;
                streamWriter.Indentation = 8;
                xmlSerializer.Serialize(streamWriter, obj, nameSpaces);
                memoryStream = (MemoryStream)streamWriter.BaseStream;
                // The bytes are decoded with the same codec that wrote them, so the string matches
                // what was serialized.
                xmlString = codec.GetString(memoryStream.ToArray());
                // The text replacement depends on the same mode flag as the namespace choice
                // above, so each mode gets its own rewrite.
                if (TaxApplication.ProductVersion != ProductVersionType.NETFILE)
                {
                    xmlString = (xmlString.Replace(global::A.FI.M(9946), global::A.FI.M(9983)));
                }
                else
                {
                    xmlString = (xmlString.Replace(global::A.FI.M(10179), global::A.FI.M(10216)));
                }
                return xmlString;
            }
            catch (Exception)
            {
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }
        }

        private T1135XML.OtherForeignPropertyRecordType OtherForeignPropertyRecord(TaxDataRep.T1135Row record, string suffix)
        {
            T1135XML.OtherForeignPropertyRecordType otherForeignPropertyRecordType = new T1135XML.OtherForeignPropertyRecordType();
            // An empty description leaves the element null instead of creating an empty
            // NameDescription. The same rule applies to every name and description in this file.
            string description = GetString(record, global::A.FI.M(2603) + suffix);
            if (description.Length > 0)
            {
                otherForeignPropertyRecordType.OtherForeignPropertyDescription = new T1135XML.NameDescription();
                otherForeignPropertyRecordType.OtherForeignPropertyDescription.Value = description;
            }
            string countryCode = GetString(record, global::A.FI.M(2614) + suffix);
            if (countryCode.Length > 0)
                otherForeignPropertyRecordType.OtherForeignPropertyCountryCode = countryCode;
            // The cast to int drops the fraction toward zero before formatting, so 1234.99 gives
            // "1234" and -5.7 gives "-5". This applies to every amount in this file.
            otherForeignPropertyRecordType.OtherForeignPropertyMaximumYearlyCostAmount = Convert.ToString((int)GetValue(engMgr.DataCache.T1135, global::A.FI.M(2625) + suffix));
            int amount = (int)GetValue(engMgr.DataCache.T1135, global::A.FI.M(2636) + suffix);
            if (amount != 0)
                otherForeignPropertyRecordType.OtherForeignPropertyYearEndCostAmount = Convert.ToString(amount);
            amount = (int)GetValue(engMgr.DataCache.T1135, global::A.FI.M(2647) + suffix);
            if (amount != 0)
                otherForeignPropertyRecordType.OtherForeignPropertyIncomeLossAmount = Convert.ToString(amount);
            amount = (int)GetValue(engMgr.DataCache.T1135, global::A.FI.M(2658) + suffix);
            if (amount != 0)
                otherForeignPropertyRecordType.OtherForeignPropertyDispositionGainLossAmount = Convert.ToString(amount);
            return otherForeignPropertyRecordType;
        }

        private T1135XML.OtherForeignPropertyRecordType OtherForeignPropertyRecord(TaxDataRep.T1135_AT6Row record)
        {
            T1135XML.OtherForeignPropertyRecordType otherForeignPropertyRecordType = new T1135XML.OtherForeignPropertyRecordType();
            // L() guards the description and V() guards the country code. The amount flags BK, CK
            // and DK each guard their own field.
            string description = record.IsQNull() ? "" : record.Q;
            if (description.Length > 0)
            {
                otherForeignPropertyRecordType.OtherForeignPropertyDescription = new T1135XML.NameDescription();
                otherForeignPropertyRecordType.OtherForeignPropertyDescription.Value = description;
            }
            string countryCode = record.IsCNull() ? "" : record.C;
            if (countryCode.Length > 0)
                otherForeignPropertyRecordType.OtherForeignPropertyCountryCode = countryCode;
            // Unlike the amounts below, R has no empty-flag check and is written even when it is
            // 0.
            otherForeignPropertyRecordType.OtherForeignPropertyMaximumYearlyCostAmount = Convert.ToString((int)record.R);
            int amount = record.IsDNull() ? 0 : (int)record.D;
            if (amount != 0)
                otherForeignPropertyRecordType.OtherForeignPropertyYearEndCostAmount = Convert.ToString(amount);
            amount = record.IsONull() ? 0 : (int)record.O;
            if (amount != 0)
                otherForeignPropertyRecordType.OtherForeignPropertyIncomeLossAmount = Convert.ToString(amount);
            amount = record.IsWNull() ? 0 : (int)record.W;
            if (amount != 0)
                otherForeignPropertyRecordType.OtherForeignPropertyDispositionGainLossAmount = Convert.ToString(amount);
            return otherForeignPropertyRecordType;
        }

        private T1135XML.ForeignRealPropertyRecordType ForeignRealPropertyRecord(TaxDataRep.T1135Row record, string suffix)
        {
            T1135XML.ForeignRealPropertyRecordType propertyRecordType = new T1135XML.ForeignRealPropertyRecordType();
            string description = GetString(record, global::A.FI.M(2669) + suffix);
            if (description.Length > 0)
            {
                propertyRecordType.ForeignRealPropertyDescription = new T1135XML.NameDescription();
                propertyRecordType.ForeignRealPropertyDescription.Value = description;
            }
            string countryCode = GetString(record, global::A.FI.M(2680) + suffix);
            if (countryCode.Length > 0)
                propertyRecordType.ForeignRealPropertyCountryCode = countryCode;
            propertyRecordType.ForeignRealPropertyMaximumYearlyCostAmount = Convert.ToString((int)GetValue(engMgr.DataCache.T1135, global::A.FI.M(2691) + suffix));
            int amount = (int)GetValue(engMgr.DataCache.T1135, global::A.FI.M(2702) + suffix);
            if (amount != 0)
                propertyRecordType.ForeignRealPropertyYearEndCostAmount = Convert.ToString(amount);
            amount = (int)GetValue(engMgr.DataCache.T1135, global::A.FI.M(2713) + suffix);
            if (amount != 0)
                propertyRecordType.ForeignRealPropertyIncomeLossAmount = Convert.ToString(amount);
            amount = (int)GetValue(engMgr.DataCache.T1135, global::A.FI.M(2724) + suffix);
            if (amount != 0)
                propertyRecordType.ForeignRealPropertyDispositionGainLossAmount = Convert.ToString(amount);
            return propertyRecordType;
        }

        private T1135XML.ForeignRealPropertyRecordType ForeignRealPropertyRecord(TaxDataRep.T1135_AT5Row record)
        {
            T1135XML.ForeignRealPropertyRecordType propertyRecordType = new T1135XML.ForeignRealPropertyRecordType();
            string description = record.IsQNull() ? "" : record.Q;
            if (description.Length > 0)
            {
                propertyRecordType.ForeignRealPropertyDescription = new T1135XML.NameDescription();
                propertyRecordType.ForeignRealPropertyDescription.Value = description;
            }
            string countryCode = record.IsCNull() ? "" : record.C;
            if (countryCode.Length > 0)
                propertyRecordType.ForeignRealPropertyCountryCode = countryCode;
            propertyRecordType.ForeignRealPropertyMaximumYearlyCostAmount = Convert.ToString((int)record.R);
            int amount = record.IsDNull() ? 0 : (int)record.D;
            if (amount != 0)
                propertyRecordType.ForeignRealPropertyYearEndCostAmount = Convert.ToString(amount);
            amount = record.IsONull() ? 0 : (int)record.O;
            if (amount != 0)
                propertyRecordType.ForeignRealPropertyIncomeLossAmount = Convert.ToString(amount);
            amount = record.IsWNull() ? 0 : (int)record.W;
            if (amount != 0)
                propertyRecordType.ForeignRealPropertyDispositionGainLossAmount = Convert.ToString(amount);
            return propertyRecordType;
        }

        private T1135XML.NonResidentTrustInterestRecordType NonResidentTrustInterestRecord(TaxDataRep.T1135Row record, string suffix)
        {
            T1135XML.NonResidentTrustInterestRecordType interestRecordType = new T1135XML.NonResidentTrustInterestRecordType();
            string name = GetString(record, global::A.FI.M(2735) + suffix);
            if (name.Length > 0)
            {
                interestRecordType.NonResidentTrustInterestName = new T1135XML.NameDescription();
                interestRecordType.NonResidentTrustInterestName.Value = name;
            }
            string countryCode = GetString(record, global::A.FI.M(2746) + suffix);
            if (countryCode.Length > 0)
                interestRecordType.NonResidentTrustInterestCountryCode = countryCode;
            interestRecordType.NonResidentTrustInterestMaximumYearlyCostAmount = Convert.ToString((int)GetValue(engMgr.DataCache.T1135, global::A.FI.M(2757) + suffix));
            int amount = (int)GetValue(engMgr.DataCache.T1135, global::A.FI.M(2768) + suffix);
            if (amount != 0)
                interestRecordType.NonResidentTrustInterestYearEndCostAmount = Convert.ToString(amount);
            amount = (int)GetValue(engMgr.DataCache.T1135, global::A.FI.M(2779) + suffix);
            if (amount != 0)
                interestRecordType.NonResidentTrustInterestIncomeReceivedAmount = Convert.ToString(amount);
            amount = (int)GetValue(engMgr.DataCache.T1135, global::A.FI.M(2790) + suffix);
            if (amount != 0)
                interestRecordType.NonResidentTrustInterestCapitalReceivedAmount = Convert.ToString(amount);
            amount = (int)GetValue(engMgr.DataCache.T1135, global::A.FI.M(2801) + suffix);
            if (amount != 0)
                interestRecordType.NonResidentTrustInterestDispositionGainLossAmount = Convert.ToString(amount);
            return interestRecordType;
        }

        private T1135XML.NonResidentTrustInterestRecordType NonResidentTrustInterestRecord(TaxDataRep.T1135_AT4Row record)
        {
            T1135XML.NonResidentTrustInterestRecordType interestRecordType = new T1135XML.NonResidentTrustInterestRecordType();
            string name = record.IsQNull() ? "" : record.Q;
            if (name.Length > 0)
            {
                interestRecordType.NonResidentTrustInterestName = new T1135XML.NameDescription();
                interestRecordType.NonResidentTrustInterestName.Value = name;
            }
            string countryCode = record.IsCNull() ? "" : record.C;
            if (countryCode.Length > 0)
                interestRecordType.NonResidentTrustInterestCountryCode = countryCode;
            interestRecordType.NonResidentTrustInterestMaximumYearlyCostAmount = Convert.ToString((int)record.R);
            int amount = record.IsDNull() ? 0 : (int)record.D;
            if (amount != 0)
                interestRecordType.NonResidentTrustInterestYearEndCostAmount = Convert.ToString(amount);
            amount = record.IsONull() ? 0 : (int)record.O;
            if (amount != 0)
                interestRecordType.NonResidentTrustInterestIncomeReceivedAmount = Convert.ToString(amount);
            amount = record.IsWNull() ? 0 : (int)record.W;
            if (amount != 0)
                interestRecordType.NonResidentTrustInterestCapitalReceivedAmount = Convert.ToString(amount);
            amount = record.IsMNull() ? 0 : (int)record.M;
            if (amount != 0)
                interestRecordType.NonResidentTrustInterestDispositionGainLossAmount = Convert.ToString(amount);
            return interestRecordType;
        }

        private T1135XML.NonResidentIndebtednessRecordType NonResidentIndebtednessRecord(TaxDataRep.T1135Row record, string suffix)
        {
            T1135XML.NonResidentIndebtednessRecordType indebtednessRecordType = new T1135XML.NonResidentIndebtednessRecordType();
            string description = GetString(record, global::A.FI.M(2812) + suffix);
            if (description.Length > 0)
            {
                indebtednessRecordType.NonResidentIndebtednessDescription = new T1135XML.NameDescription();
                indebtednessRecordType.NonResidentIndebtednessDescription.Value = description;
            }
            string countryCode = GetString(record, global::A.FI.M(2823) + suffix);
            if (countryCode.Length > 0)
                indebtednessRecordType.NonResidentIndebtednessCountryCode = countryCode;
            indebtednessRecordType.NonResidentIndebtednessMaximumYearlyCostAmount = Convert.ToString((int)GetValue(engMgr.DataCache.T1135, global::A.FI.M(2834) + suffix));
            int amount = (int)GetValue(engMgr.DataCache.T1135, global::A.FI.M(2845) + suffix);
            if (amount != 0)
                indebtednessRecordType.NonResidentIndebtednessYearEndCostAmount = Convert.ToString(amount);
            amount = (int)GetValue(engMgr.DataCache.T1135, global::A.FI.M(2856) + suffix);
            if (amount != 0)
                indebtednessRecordType.NonResidentIndebtednessIncomeLossAmount = Convert.ToString(amount);
            amount = (int)GetValue(engMgr.DataCache.T1135, global::A.FI.M(2867) + suffix);
            if (amount != 0)
                indebtednessRecordType.NonResidentIndebtednessDispositionGainLossAmount = Convert.ToString(amount);
            return indebtednessRecordType;
        }

        private T1135XML.NonResidentIndebtednessRecordType NonResidentIndebtednessRecord(TaxDataRep.T1135_AT3Row record)
        {
            T1135XML.NonResidentIndebtednessRecordType indebtednessRecordType = new T1135XML.NonResidentIndebtednessRecordType();
            string description = record.IsQNull() ? "" : record.Q;
            if (description.Length > 0)
            {
                indebtednessRecordType.NonResidentIndebtednessDescription = new T1135XML.NameDescription();
                indebtednessRecordType.NonResidentIndebtednessDescription.Value = description;
            }
            string countryCode = record.IsCNull() ? "" : record.C;
            if (countryCode.Length > 0)
                indebtednessRecordType.NonResidentIndebtednessCountryCode = countryCode;
            indebtednessRecordType.NonResidentIndebtednessMaximumYearlyCostAmount = Convert.ToString((int)record.R);
            int amount = record.IsDNull() ? 0 : (int)record.D;
            if (amount != 0)
                indebtednessRecordType.NonResidentIndebtednessYearEndCostAmount = Convert.ToString(amount);
            amount = record.IsONull() ? 0 : (int)record.O;
            if (amount != 0)
                indebtednessRecordType.NonResidentIndebtednessIncomeLossAmount = Convert.ToString(amount);
            amount = record.IsWNull() ? 0 : (int)record.W;
            if (amount != 0)
                indebtednessRecordType.NonResidentIndebtednessDispositionGainLossAmount = Convert.ToString(amount);
            return indebtednessRecordType;
        }

        private T1135XML.NonResidentCorporationShareRecordType NonResidentCorporationShareRecord(TaxDataRep.T1135Row record, string suffix)
        {
            T1135XML.NonResidentCorporationShareRecordType corporationShareRecordType = new T1135XML.NonResidentCorporationShareRecordType();
            string name = GetString(record, global::A.FI.M(2878) + suffix);
            if (name.Length > 0)
            {
                corporationShareRecordType.NonResidentCorporationName = new T1135XML.NameDescription();
                corporationShareRecordType.NonResidentCorporationName.Value = name;
            }
            string countryCode = GetString(record, global::A.FI.M(2889) + suffix);
            if (countryCode.Length > 0)
                corporationShareRecordType.NonResidentCorporationCountryCode = countryCode;
            corporationShareRecordType.NonResidentCorporationShareMaximumYearlyCostAmount = Convert.ToString((int)GetValue(engMgr.DataCache.T1135, global::A.FI.M(2900) + suffix));
            int amount = (int)GetValue(engMgr.DataCache.T1135, global::A.FI.M(2911) + suffix);
            if (amount != 0)
                corporationShareRecordType.NonResidentCorporationShareYearEndCostAmount = Convert.ToString(amount);
            amount = (int)GetValue(engMgr.DataCache.T1135, global::A.FI.M(2922) + suffix);
            if (amount != 0)
                corporationShareRecordType.NonResidentCorporationShareIncomeLossAmount = Convert.ToString(amount);
            amount = (int)GetValue(engMgr.DataCache.T1135, global::A.FI.M(2933) + suffix);
            if (amount != 0)
                corporationShareRecordType.NonResidentCorporationShareDispositionGainLossAmount = Convert.ToString(amount);
            return corporationShareRecordType;
        }

        private T1135XML.NonResidentCorporationShareRecordType NonResidentCorporationShareRecord(TaxDataRep.T1135_AT2Row record)
        {
            T1135XML.NonResidentCorporationShareRecordType corporationShareRecordType = new T1135XML.NonResidentCorporationShareRecordType();
            string name = record.IsQNull() ? "" : record.Q;
            if (name.Length > 0)
            {
                corporationShareRecordType.NonResidentCorporationName = new T1135XML.NameDescription();
                corporationShareRecordType.NonResidentCorporationName.Value = name;
            }
            string countryCode = record.IsCNull() ? "" : record.C;
            if (countryCode.Length > 0)
                corporationShareRecordType.NonResidentCorporationCountryCode = countryCode;
            corporationShareRecordType.NonResidentCorporationShareMaximumYearlyCostAmount = Convert.ToString((int)record.R);
            int amount = record.IsDNull() ? 0 : (int)record.D;
            if (amount != 0)
                corporationShareRecordType.NonResidentCorporationShareYearEndCostAmount = Convert.ToString(amount);
            amount = record.IsONull() ? 0 : (int)record.O;
            if (amount != 0)
                corporationShareRecordType.NonResidentCorporationShareIncomeLossAmount = Convert.ToString(amount);
            amount = record.IsWNull() ? 0 : (int)record.W;
            if (amount != 0)
                corporationShareRecordType.NonResidentCorporationShareDispositionGainLossAmount = Convert.ToString(amount);
            return corporationShareRecordType;
        }

        private T1135XML.ForeignFundsRecordType ForeignFundsRecord(TaxDataRep.T1135Row record, string suffix)
        {
            T1135XML.ForeignFundsRecordType foreignFundsRecordType = new T1135XML.ForeignFundsRecordType();
            string name = GetString(record, global::A.FI.M(2944) + suffix);
            if (name.Length > 0)
            {
                foreignFundsRecordType.ForeignFundsBankEntityName = new T1135XML.NameDescription();
                foreignFundsRecordType.ForeignFundsBankEntityName.Value = name;
            }
            string countryCode = GetString(record, global::A.FI.M(2955) + suffix);
            if (countryCode.Length > 0)
                foreignFundsRecordType.ForeignFundsCountryCode = countryCode;
            foreignFundsRecordType.ForeignFundsMaximumYearlyHeldAmount = Convert.ToString((int)GetValue(engMgr.DataCache.T1135, global::A.FI.M(2966) + suffix));
            int amount = (int)GetValue(engMgr.DataCache.T1135, global::A.FI.M(2977) + suffix);
            if (amount != 0)
                foreignFundsRecordType.ForeignFundsHeldYearEndAmount = Convert.ToString(amount);
            amount = (int)GetValue(engMgr.DataCache.T1135, global::A.FI.M(2988) + suffix);
            if (amount != 0)
                foreignFundsRecordType.ForeignFundsIncomeLossAmount = Convert.ToString(amount);
            return foreignFundsRecordType;
        }

        private T1135XML.ForeignFundsRecordType ForeignFundsRecord(TaxDataRep.T1135_AT1Row record)
        {
            T1135XML.ForeignFundsRecordType foreignFundsRecordType = new T1135XML.ForeignFundsRecordType();
            string name = record.IsQNull() ? "" : record.Q;
            if (name.Length > 0)
            {
                foreignFundsRecordType.ForeignFundsBankEntityName = new T1135XML.NameDescription();
                foreignFundsRecordType.ForeignFundsBankEntityName.Value = name;
            }
            string countryCode = record.IsCNull() ? "" : record.C;
            if (countryCode.Length > 0)
                foreignFundsRecordType.ForeignFundsCountryCode = countryCode;
            // Maximum held amount is always written, with the same truncation as the other
            // amounts.
            foreignFundsRecordType.ForeignFundsMaximumYearlyHeldAmount = Convert.ToString((int)record.R);
            int amount = record.IsDNull() ? 0 : (int)record.D;
            if (amount != 0)
                foreignFundsRecordType.ForeignFundsHeldYearEndAmount = Convert.ToString(amount);
            amount = record.IsONull() ? 0 : (int)record.O;
            if (amount != 0)
                foreignFundsRecordType.ForeignFundsIncomeLossAmount = Convert.ToString(amount);
            return foreignFundsRecordType;
        }

        private int CountT1135Records(TaxDataRep.T1135Row record, string prefix)
        {
            int count = 0;
            // Each value is truncated to int before the test, so a stored 0.4 counts as zero.
            if ((int)GetValue(engMgr.DataCache.T1135, prefix + global::A.FI.M(2999)) != 0)
                ++count;
            if ((int)GetValue(engMgr.DataCache.T1135, prefix + global::A.FI.M(3008)) != 0)
                ++count;
            if ((int)GetValue(engMgr.DataCache.T1135, prefix + global::A.FI.M(3017)) != 0)
                ++count;
            if ((int)GetValue(engMgr.DataCache.T1135, prefix + global::A.FI.M(3026)) != 0)
                ++count;
            return count;
        }

        private int CountT1135Records(int entryCount, DataTable table)
        {
            int count = 0;
            if (entryCount != 0)
            {
                // An explicit enumerator with a finally-dispose behaves like a foreach loop over
                // the rows.
                IEnumerator enumerator = table.Rows.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        DataRow row = (DataRow)enumerator.Current;
                        double value = 0.0;
                        // A database null is read as 0.0 rather than cast, since casting DBNull to
                        // double would throw.
                        if (!row.IsNull(global::A.FI.M(3035)))
                        {
                            value = (double)row[global::A.FI.M(3035)];
                        }
                        if (NzeroDol(value))
                            ++count;
                    }
                }
                finally
                {
                    IDisposable disposable = enumerator as IDisposable;
                    if (disposable != null)
                        disposable.Dispose();
                }
            }
            return count;
        }

        public static void Validate(XmlDocument document)
        {
            W = global::A.FI.M(37056);
            C = 0;
            // Any exception from adding the schema or from Validate itself is swallowed. Only
            // problems that PL records through K will cause the throw below.
            try
            {
                document.Schemas.Add(NetfileSchemas);
                ValidationEventHandler validationEventHandler = new ValidationEventHandler(TaxFormProcessor.ValidationHandler);
                document.Validate(validationEventHandler);
            }
            catch (Exception)
            {
            }
            // The exception message is whatever B holds after validation. It starts as the default
            // set above, and PL may replace it.
            if (C > 0)
            {
                throw new Exception(W);
            }
        }

        public static XmlSchemaSet T1135_XSD
        {
            get
            {
                System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
                XmlSchemaSet schemaSet = new System.Xml.Schema.XmlSchemaSet();
                System.IO.Stream stream;
                System.Xml.XmlTextReader reader;
                // Resource names are N plus a suffix from DER.Z; a missing resource yields a null
                // stream, which makes the reader constructor throw.
                stream = assembly.GetManifestResourceStream(assemblyName + "." + global::A.FI.M(6028));
                reader = new System.Xml.XmlTextReader(stream);
                // A null target namespace makes Add take the namespace declared inside each
                // schema; adding a schema with a clashing definition throws.
                schemaSet.Add(null, reader);
                stream = assembly.GetManifestResourceStream(assemblyName + "." + global::A.FI.M(6057));
                reader = new System.Xml.XmlTextReader(stream);
                // The schema returned by Add is kept here only as a local and is not returned.
                System.Xml.Schema.XmlSchema dataTableSchema = schemaSet.Add(null, reader);
                stream = assembly.GetManifestResourceStream(assemblyName + "." + global::A.FI.M(6090));
                reader = new System.Xml.XmlTextReader(stream);
                schemaSet.Add(null, reader);
                stream = assembly.GetManifestResourceStream(assemblyName + "." + global::A.FI.M(1555));
                reader = new System.Xml.XmlTextReader(stream);
                schemaSet.Add(null, reader);
                stream = assembly.GetManifestResourceStream(assemblyName + "." + global::A.FI.M(6131));
                reader = new System.Xml.XmlTextReader(stream);
                schemaSet.Add(null, reader);
                stream = assembly.GetManifestResourceStream(assemblyName + "." + global::A.FI.M(1618));
                reader = new System.Xml.XmlTextReader(stream);
                System.Xml.Schema.XmlSchema referenceSchema1 = schemaSet.Add(null, reader);
                stream = assembly.GetManifestResourceStream(assemblyName + "." + global::A.FI.M(1675));
                reader = new System.Xml.XmlTextReader(stream);
                System.Xml.Schema.XmlSchema referenceSchema2 = schemaSet.Add(null, reader);
                stream = assembly.GetManifestResourceStream(assemblyName + "." + global::A.FI.M(6156));
                reader = new System.Xml.XmlTextReader(stream);
                System.Xml.Schema.XmlSchema referenceSchema3 = schemaSet.Add(null, reader);
                stream = assembly.GetManifestResourceStream(assemblyName + "." + global::A.FI.M(6191));
                reader = new System.Xml.XmlTextReader(stream);
                System.Xml.Schema.XmlSchema referenceSchema4 = schemaSet.Add(null, reader);
                stream = assembly.GetManifestResourceStream(assemblyName + "." + global::A.FI.M(1728));
                reader = new System.Xml.XmlTextReader(stream);
                System.Xml.Schema.XmlSchema referenceSchema5 = schemaSet.Add(null, reader);
                return schemaSet;
            }
        }

        public static void ValidationHandler(object sender, ValidationEventArgs args)
        {
            W = W + args.Message + "\r\n";
            C++;
        }

        private void AddCredit(ArrayList fields, DataTable definitions)
        {
            foreach (DataRow row in definitions.Rows)
            {
                if (row["col"].ToString().Length == 0)
                {
                    continue;
                }
                string tableName = row["tbl"].ToString();
                string column = row["col"].ToString();
                string footnote = row["footnote"].ToString();
                double value;
                int number;
                string text;
                switch (row["dt"].ToString())
                {
                    case "Decimal":
                    if (row["cmt"].Equals("M"))
                    {
                        value = GetMultiValue(tableName, column);
                    }
                    else
                    {
                        value = GetValue(tableName, column);
                    }
                    // The rounded value is then truncated toward zero, so 3.99 files as 3 and
                    // -0.6 becomes 0 and is skipped.
                    value = Math.Round(value, 2);
                    if (((int) value) != 0 && GenIfSupportField(int.Parse(footnote)))
                    {
                        fields.Add(RTLine(footnote, (double) ((int) value)));
                    }
                    break;

                    case "Money":
                    if (row["cmt"].Equals("M"))
                    {
                        value = GetMultiValue(tableName, column);
                    }
                    else
                    {
                        value = GetValue(tableName, column);
                    }
                    value = Math.Round(value, 2);
                    // TJ is false for values within 0.001 of zero, so those are never filed.
                    if (!Nzero(value))
                    {
                        break;
                    }
                    // Amounts of 0.02 or less, negatives included, are dropped unless XXK
                    // accepts this footnote. For example, -5.00 is filed only when XXK is
                    // true.
                    if (!(value > 0.02) && !CanBeNegative(footnote))
                    {
                        break;
                    }
                    if (GenIfSupportField(int.Parse(footnote)))
                    {
                        // Money is written in cents: 12.34 becomes 1234.0.
                        fields.Add(RTLine(footnote, value * 100.0));
                    }
                    break;

                    case "Integer":
                    if (row["cmt"].Equals("M"))
                    {
                        number = (int) GetMultiValue(tableName, column);
                    }
                    else
                    {
                        number = GetInt(tableName, column);
                    }
                    if (number == 0 || !GenIfSupportField(int.Parse(footnote)))
                    {
                        break;
                    }
                    // Footnotes 3932 and 3939 are written as text of at least two characters:
                    // 7 becomes "07" and 12 stays "12".
                    if (footnote.Equals("3932"))
                    {
                        text = Convert.ToString(number);
                        if (text.Length == 1)
                        {
                            text = "0" + text;
                        }
                        fields.Add(RTLine(footnote, text));
                        break;
                    }
                    if (footnote.Equals("3939"))
                    {
                        text = Convert.ToString(number);
                        if (text.Length == 1)
                        {
                            text = "0" + text;
                        }
                        fields.Add(RTLine(footnote, text));
                        break;
                    }
                    fields.Add(RTLine(footnote, (double) number));
                    break;

                    case "String":
                    text = GetString(tableName, column);
                    // Unlike the other types, strings do not consult DJ. Any non-empty value
                    // is filed with dollar signs removed.
                    if (text.Length != 0)
                    {
                        fields.Add(RTLine(footnote, text.Replace("$", "")));
                    }
                    break;

                    case "Bool":
                    if (GenIfSupportField(int.Parse(footnote)))
                    {
                        text = GetString(tableName, column).ToUpper();
                        // XV takes precedence and gives 1. A text "Y" gives 2. Anything else
                        // files nothing.
                        if (IsChecked(tableName, column))
                        {
                            fields.Add(RTLine(footnote, 1.0));
                        }
                        else if (text.Equals("Y"))
                        {
                            fields.Add(RTLine(footnote, 2.0));
                        }
                    }
                    break;
                }
            }
        }

        protected void GenXMLProfNetfile(ZenleRex.TaxEngine2014.CRAXML.SelectedFinancialDataType[] items, NetfileProgress progress, bool skipOther, ref int count)
        {
            int index;
            DataTable table = engMgr.FindTable("T1");
            for (index = 0; index < table.Rows.Count; index++)
            {
                if (T5013HasSFDRecords(index))
                {
                    items[count] = new ZenleRex.TaxEngine2014.CRAXML.SelectedFinancialDataType();
                    GenerateXMLT5013NetfileSFD(items[count], index);
                    count += 1;
                    progress.NewStep();
                }
            }
            // 0x18 is 24 SK slots. Missing or unused schedules (BI false) are skipped.
            for (index = 0; index < 0x18; index++)
            {
                TaxFormProcessor schedule = engMgr.GetProcessor("SK", index);
                if ((schedule != null) && schedule.HasSFDRecords)
                {
                    items[count] = new ZenleRex.TaxEngine2014.CRAXML.SelectedFinancialDataType();
                    schedule.GenerateXMLNetfileSFD(items[count], index);
                    count += 1;
                    progress.NewStep();
                }
            }
            // Six UK slots, handled the same way as SK.
            for (index = 0; index < 6; index++)
            {
                TaxFormProcessor schedule = engMgr.GetProcessor("UK", index);
                if ((schedule != null) && schedule.HasSFDRecords)
                {
                    items[count] = new ZenleRex.TaxEngine2014.CRAXML.SelectedFinancialDataType();
                    schedule.GenerateXMLNetfileSFD(items[count], index);
                    count += 1;
                    progress.NewStep();
                }
            }
            if (!skipOther)
            {
                TaxFormProcessor schedule = engMgr.GetProcessor("OK", 0);
                if ((schedule != null) && schedule.HasSFDRecords)
                {
                    items[count] = new ZenleRex.TaxEngine2014.CRAXML.SelectedFinancialDataType();
                    schedule.GenerateXMLNetfileSFD(items[count], 0);
                    count += 1;
                    progress.NewStep();
                }
            }
            // The HK slot count comes from TaxFormT776Processor.T776COUNT.
            for (index = 0; index < TaxFormT776Processor.T776COUNT; index++)
            {
                TaxFormProcessor schedule = engMgr.GetProcessor("HK", index);
                if ((schedule != null) && schedule.HasSFDRecords)
                {
                    items[count] = new ZenleRex.TaxEngine2014.CRAXML.SelectedFinancialDataType();
                    schedule.GenerateXMLNetfileSFD(items[count], index);
                    count += 1;
                    progress.NewStep();
                }
            }
        }

        private TaxpayerMaritalStatusCode NetMarialStatus
        {
            get
            {
                switch (userInfo.MaritalStatus)
                {
                    case "1":
                    return TaxpayerMaritalStatusCode.Item1;
                    case "2":
                    return TaxpayerMaritalStatusCode.Item2;
                    case "3":
                    return TaxpayerMaritalStatusCode.Item3;
                    case "4":
                    return TaxpayerMaritalStatusCode.Item4;
                    case "5":
                    return TaxpayerMaritalStatusCode.Item5;
                    default:
                    return TaxpayerMaritalStatusCode.Item6;
                }
            }
        }

        protected void InitFieldsRelations()
        {
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            Stream stream = executingAssembly.GetManifestResourceStream(assemblyName + "." + "DocumentDropDown.xml");
            DataSet set = new DataSet();
            set.ReadXml(stream);
            DataTable table = set.Tables["UTable"];
            if (ProvSymbol.Equals("Y"))
            {
                string[] footnotes = new string[] {
                    "300", "402", "403", "404", "405", "406", "402", "403", "405", "406"
                };
                string[] categories = new string[] {
                    "300", "403", "403", "403", "403", "403", "404", "404", "404", "404"
                };
                int id = 0x7d0;
                for (int i = 0; i < footnotes.GetLength(0); i++)
                {
                    DataRow added = table.NewRow();
                    added["id"] = id++;
                    added["footnote"] = footnotes[i];
                    added["Category"] = categories[i];
                    table.Rows.Add(added);
                }
            }
            supportFootnotes = new short[table.Rows.Count];
            supportSlots = new short[table.Rows.Count];
            supportCategories = new short[table.Rows.Count];
            supportInUse = new bool[table.Rows.Count];
            // Every slot starts unused and unflagged. The lookups stop at the first -1.
            for (int i = 0; i < supportCategories.Length; i++)
            {
                supportCategories[i] = -1;
                supportInUse[i] = false;
            }
            int position = 0;
            IEnumerator enumerator = table.Rows.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    DataRow row = (DataRow) enumerator.Current;
                    short slot = 0;
                    short footnote = short.Parse(row["footnote"].ToString());
                    short category = short.Parse(row["Category"].ToString());
                    // Scans the filled slots for this category and stops at the first free one.
                    // Each category therefore gets exactly one slot. There are as many slots as
                    // rows, so the scan cannot run past the end.
                    for (; (slot < supportCategories.Length) && (supportCategories[slot] != -1); slot++)
                    {
                        if (supportCategories[slot] == category)
                        {
                            break;
                        }
                    }
                    if (supportCategories[slot] == -1)
                    {
                        supportCategories[slot] = category;
                    }
                    supportFootnotes[position] = footnote;
                    supportSlots[position] = slot;
                    position++;
                }
            }
            finally
            {
                if (enumerator is IDisposable)
                {
                    ((IDisposable) enumerator).Dispose();
                }
            }
            Netfile.CQ = "1";
            Netfile.RQ = "2";
        }

        protected void ResetSupportFieldSet()
        {
            for (int i = 0; i < supportCategories.Length; i++)
            {
                supportInUse[i] = false;
            }
        }

        protected void SetSupportFieldForTable(DataTable definitions)
        {
            double value;
            int number;
            string text;
            foreach (DataRow current in definitions.Rows)
            {
                if (current["col"].ToString().Length != 0)
                {
                    if (current["dt"].ToString().Equals("Decimal"))
                    {
                        if (current["cmt"].Equals("M"))
                        {
                            value = GetMultiValue(current["tbl"].ToString(), current["col"].ToString());
                        }
                        else
                        {
                            value = GetValue(current["tbl"].ToString(), current["col"].ToString());
                        }
                        value = Math.Round(value, 2);
                        if (Nzero(value) || (((int) value) != 0))
                        {
                            MarkSupportFootnote(int.Parse(current["footnote"].ToString()));
                        }
                    }
                    else if (current["dt"].ToString().Equals("Money"))
                    {
                        if (current["cmt"].Equals("M"))
                        {
                            value = GetMultiValue(current["tbl"].ToString(), current["col"].ToString());
                        }
                        else
                        {
                            value = GetValue(current["tbl"].ToString(), current["col"].ToString());
                        }
                        if (Nzero(value) && ((value > 0.02) || CanBeNegative(current["footnote"].ToString())))
                        {
                            MarkSupportFootnote(int.Parse(current["footnote"].ToString()));
                        }
                    }
                    else if (current["dt"].ToString().Equals("Integer"))
                    {
                        if (current["cmt"].Equals("M"))
                        {
                            number = (int) GetMultiValue(current["tbl"].ToString(), current["col"].ToString());
                        }
                        else
                        {
                            number = GetInt(current["tbl"].ToString(), current["col"].ToString());
                        }
                        if (number != 0)
                        {
                            MarkSupportFootnote(int.Parse(current["footnote"].ToString()));
                        }
                    }
                    else if (current["dt"].ToString().Equals("Bool"))
                    {
                        text = GetString(current["tbl"].ToString(), current["col"].ToString()).ToUpper();
                        if (IsChecked(current["tbl"].ToString(), current["col"].ToString()) || text.Equals("Y"))
                        {
                            MarkSupportFootnote(int.Parse(current["footnote"].ToString()));
                        }
                    }
                    else if (current["dt"].ToString().Equals("String") && (GetString(current["tbl"].ToString(), current["col"].ToString()).Length != 0))
                    {
                        MarkSupportFootnote(int.Parse(current["footnote"].ToString()));
                    }
                }
            }
        }

        public static bool ValidPartNumber(string code)
        {
            char[] characters = code.ToCharArray();
            if (!char.IsLetter(characters[0]) || !char.IsLetter(characters[1]))
            {
                return false;
            }
            for (int i = 2; i < characters.Length; i++)
            {
                if (!char.IsDigit(characters[i]))
                {
                    return false;
                }
            }
            return true;
        }

        protected bool GenIfSupportField(int category)
        {
            for (int i = 0; (i < supportCategories.Length) && (supportCategories[i] != -1); i++)
            {
                if (supportCategories[i] == category)
                {
                    return supportInUse[i];
                }
            }
            return true;
        }

        private void MarkSupportFootnote(int footnote)
        {
            for (int i = 0; i < supportFootnotes.Length; i++)
            {
                if (supportFootnotes[i] == footnote)
                {
                    supportInUse[supportSlots[i]] = true;
                }
            }
        }

        protected double SumByPayType(DataTable table, string valueColumn, string otherColumn, string mode, int payType)
        {
            double total = 0.0;
            double share = 1.0;
            if (table == null)
            {
                return 0.0;
            }
            try
            {
                string text = "";
                if (payType == 0)
                {
                    text = "Contribution";
                }
                else if (payType == 1)
                {
                    text = "Payment";
                }
                else if (payType == 2)
                {
                    text = "Borrowing";
                }
                // Any exception ends the scan, and the total gathered so far is returned.
                IEnumerator enumerator = table.Rows.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        DataRow current = (DataRow) enumerator.Current;
                        if (!current.IsNull("aaPayType") && ((string) current["aaPayType"]).Equals(text))
                        {
                            share = 1.0;
                            if (!(table.TableName.Equals("T3") || table.TableName.Equals("T1")))
                            {
                                if (!current.IsNull("aaNumPersons"))
                                {
                                    share = ((double) current["aaNumPersons"]) / 100.0;
                                }
                                if (share < 0.0)
                                {
                                    share = 0.0;
                                }
                                else if (DblPercEqual(share, 0.0) || (share > 1.0))
                                {
                                    share = 1.0;
                                }
                            }
                            if (!current.IsNull(valueColumn))
                            {
                                // With an empty mode, the weighted valueColumn is added when it is
                                // at least 1 and otherColumn is not null. Otherwise the weighted
                                // otherColumn is added under the same test. Value 50 at 50% with
                                // other 10 adds 25 in the first case and 5 in the second.
                                if (mode.Length == 0)
                                {
                                    if (!current.IsNull(otherColumn))
                                    {
                                        double amount = ((double) current[valueColumn]) * share;
                                        double other = (double) current[otherColumn];
                                        if (amount >= 1.0)
                                        {
                                            total += amount;
                                        }
                                    }
                                }
                                else
                                {
                                    double amount = ((double) current[valueColumn]) * share;
                                    double other = ((double) current[otherColumn]) * share;
                                    if (amount >= 1.0)
                                    {
                                        total += other;
                                    }
                                }
                            }
                        }
                    }
                }
                finally
                {
                    if (enumerator is IDisposable)
                    {
                        ((IDisposable) enumerator).Dispose();
                    }
                }
            }
            catch (Exception)
            {
            }
            return total;
        }

        protected int GetLargerInt(DataTable sourceTable, string columnName)
        {
            if (sourceTable == null)
                return 0;

            // The maximum starts at 0, so an empty table, or one with only negative values,
            // returns 0.
            int totalValue = 0;
            int i = 0;
            while (i < sourceTable.Rows.Count)
            {
                try
                {
                    if (!sourceTable.Rows[i].IsNull(sourceTable.Columns[columnName]))
                    {
                        if ((int)sourceTable.Rows[i][columnName] > totalValue)
                            totalValue = (int)sourceTable.Rows[i][columnName];
                    }
                }
                catch (Exception)
                {
                    try
                    {
                        int converted = Convert.ToInt32(sourceTable.Rows[i][columnName]);
                        if (converted > totalValue)
                            totalValue = converted;
                    }
                    catch (Exception) { }
                }
                i++;
            }
            return totalValue;
        }

        public string GenT1135XMLNetFile()
        {
            // Only the row at index U is exported. Every total and inline record below is read
            // from this one row.
            TaxDataRep.T1135Row row = engMgr.DataCache.T1135.Rows[rowId] as TaxDataRep.T1135Row;            // target return
            // Later checks override earlier ones, so when both Q and NGR.HK are true the ID from
            // DER.Z(1771) wins.
            string softwareId = global::A.FI.M(1753);
            if (IsLocalProFile) softwareId = global::A.FI.M(1762);
            if (TaxApplication.ProductVersion != ProductVersionType.NETFILE) softwareId = global::A.FI.M(1771);

            // The SIN is rebuilt from a number, so a value with a leading character that numeric
            // conversion drops comes back one character short.
            string sin = userInfo.SIN.ToString();                   // Client SIN
            // A nine-character value is restored only for eight-character values that start with
            // one of the two prefixes below. Any other length or prefix goes out unchanged.
            if (sin.Length == 8)
            {
                if (sin.StartsWith(global::A.FI.M(366)) || sin.StartsWith(global::A.FI.M(372))) sin = global::A.FI.M(100) + sin;
            }

            ForeignIncomeVerificationStatementType statement =
                new ForeignIncomeVerificationStatementType();
            statement.SoftwareID = softwareId;
            // The revision date is a fixed constant and does not depend on the return.
            statement.SoftwareRevisionDate = global::A.FI.M(1801); // Hard Code SoftwareRevisionDate

            // XmlSerializer writes an optional value only when its matching Specified flag is
            // true. Leaving the flag false here drops the currency element.
            if (!row.IsBNull())
            {
                // Only three-character codes are looked at. Any other length leaves the currency
                // unspecified.
                if (row.B.Length == 3)
                {
                    statement.FunctionalCurrencyCodeSpecified = true;
                    string currency = row.B;
                    // Case matters here, because each code maps to its own lower- or upper-case
                    // enum member. A three-character code outside this list resets Specified to
                    // false, so no element is written.
                    if (currency == global::A.FI.M(1822))
                        statement.FunctionalCurrencyCode = ZenleRex.TaxEngine2014.T1135XML.FunctionalCurrencyCode.aud;
                    else if (currency == global::A.FI.M(1829))
                        statement.FunctionalCurrencyCode = ZenleRex.TaxEngine2014.T1135XML.FunctionalCurrencyCode.AUD;
                    else if (currency == global::A.FI.M(1836))
                        statement.FunctionalCurrencyCode = ZenleRex.TaxEngine2014.T1135XML.FunctionalCurrencyCode.eur;
                    else if (currency == global::A.FI.M(1843))
                        statement.FunctionalCurrencyCode = ZenleRex.TaxEngine2014.T1135XML.FunctionalCurrencyCode.EUR;
                    else if (currency == global::A.FI.M(1850))
                        statement.FunctionalCurrencyCode = ZenleRex.TaxEngine2014.T1135XML.FunctionalCurrencyCode.gbp;
                    else if (currency == global::A.FI.M(1857))
                        statement.FunctionalCurrencyCode = ZenleRex.TaxEngine2014.T1135XML.FunctionalCurrencyCode.GBP;
                    else if (currency == global::A.FI.M(1864))
                        statement.FunctionalCurrencyCode = ZenleRex.TaxEngine2014.T1135XML.FunctionalCurrencyCode.usd;
                    else if (currency == global::A.FI.M(1871))
                        statement.FunctionalCurrencyCode = ZenleRex.TaxEngine2014.T1135XML.FunctionalCurrencyCode.USD;
                    else
                        statement.FunctionalCurrencyCodeSpecified = false;
                }
            }

            // The indicator is written only when the row value equals DER.Z(390). Otherwise the
            // element is left out completely, rather than written as a negative value.
            if (!row.IsQNull())
            {
                if (row.Q.Equals(global::A.FI.M(390)))
                {
                    statement.AmendedReturnIndicator = global::A.FI.M(366);
                    statement.AmendedReturnIndicatorSpecified = true;
                }
            }

            statement.TaxpayerIdentification = new TaxpayerIdentificationType();
            IndividualTaxpayerType taxpayer = new IndividualTaxpayerType();
            statement.TaxpayerIdentification.Item = taxpayer;

            taxpayer.TaxpayerName = new T1135XML.CompleteIndividualNameType();
            taxpayer.TaxpayerName.GivenName = new T1135XML.GivenName1();
            taxpayer.TaxpayerName.GivenName.Value = userInfo.FirstName;
            taxpayer.TaxpayerName.FamilyName = new T1135XML.FamilyName1();
            taxpayer.TaxpayerName.FamilyName.Value = userInfo.LastName;

            taxpayer.SocialInsuranceNumber = sin;                   // SIN

            // Self-employment is "yes" when OU is set, or when QK.YZ holds a value that equals
            // DER.Z(647). A missing YZ counts as "no". The code is always marked Specified, so the
            // element is always present.
            if (HasSelfEmployment
                || !userInfo.IsSpouseSelfEmployedNull() && userInfo.SpouseSelfEmployed.Equals(global::A.FI.M(647)))
                taxpayer.IndividualSelfEmploymentCode =
                ZenleRex.TaxEngine2014.T1135XML
                .IndividualSelfEmploymentCode.Item1;          // YES, self employed
            else
                taxpayer.IndividualSelfEmploymentCode =
                ZenleRex.TaxEngine2014.T1135XML
                .IndividualSelfEmploymentCode.Item2;          // NO, not self employed
            taxpayer.IndividualSelfEmploymentCodeSpecified = true;

            statement.TaxpayerAddress = new TaxpayerAddressType();
            statement.TaxpayerAddress.AddressStreetText = new T1135XML.AddressStreetText();
            // Only one street line is sent. The line comes from KJ, not from QK.
            statement.TaxpayerAddress.AddressStreetText.Value = street; // Address Line 1
            statement.TaxpayerAddress.GlobalPostalZipCode = userInfo.PostalCode;
            statement.TaxpayerAddress.GlobalProvinceTerritoryStateCode =
                userInfo.ProvTerr; // client PROVINCE
            statement.TaxpayerAddress.AddressMunicipalityName = new T1135XML.AddressMunicipalityName();
            statement.TaxpayerAddress.AddressMunicipalityName.Value =
                userInfo.City; // client CITY
            // The country code is a constant, so the address is always sent with the same country
            // whatever the province value is.
            statement.TaxpayerAddress.CountryCode = global::A.FI.M(1878);

            statement.TaxationYearData = new TaxationYearDataType();
            // The dates are built by appending a fixed month-day suffix to the year text in TaxEngineManager.B.
            // TaxEngineManager.B must therefore hold just the year in the form the suffix expects.
            statement.TaxationYearData.TaxationYearStartDate = global::A.FI.M(17141) + global::A.FI.M(1885);                // Start Date
            statement.TaxationYearData.TaxationYearStartDateSpecified = true;
            statement.TaxationYearData.TaxationYearEndDate = global::A.FI.M(17141) + global::A.FI.M(1898);                  // End Date
            statement.TaxationYearData.TaxationYearEndDateSpecified = true;

            // temp2 is the number of records to create: the inline entries counted by GL on the
            // main row plus the detail rows counted when the detail flag is set. It sizes the
            // array exactly. If the fills below produce more entries, indexing throws. If they
            // produce fewer, the trailing elements stay null and are still serialized.
            int temp2 =
                CountT1135Records(row, global::A.FI.M(1911))
                + CountT1135Records(row.AK, engMgr.DataCache.T1135_AT1);

            #region Input value 1
                // When nothing is counted, the whole category element stays null and is left out of
            // the XML.
            if (temp2 != 0)     // If any display
            {
                statement.ForeignFunds = new ForeignFundsType();

                // Totals are cast to int, which truncates toward zero (2.9 becomes "2"). A
                // year-end total is written only when it is above 1, so 0, 1 and any negative
                // value are left out.
                if (row.FK > 1) statement.ForeignFunds.ForeignFundsTotalHeldYearEndAmount =
                    System.Convert.ToString((int)row.FK);

                // Income and loss totals may be negative. Only values in the range -1 to 1 are
                // left out, so -5.4 is written as "-5" and 0.8 is left out.
                if (row.EK > 1 || row.EK < -1) statement.ForeignFunds.ForeignFundsTotalIncomeLossAmount =
                    System.Convert.ToString((int)row.EK);

                statement.ForeignFunds.ForeignFundsRecord =
                    new ForeignFundsRecordType[temp2];                      // Foreign funds Info
                // i counts filled slots. Four possible inline entries, each with its own suffix,
                // come first, followed by the detail rows in table order.
                int i = 0;
                if (row.XK != 0)
                    statement.ForeignFunds.ForeignFundsRecord[i++] =
                    ForeignFundsRecord(row, global::A.FI.M(366));

                if (row.KK != 0)
                    statement.ForeignFunds.ForeignFundsRecord[i++] =
                    ForeignFundsRecord(row, global::A.FI.M(369));

                if (row.ZK != 0)
                    statement.ForeignFunds.ForeignFundsRecord[i++] =
                    ForeignFundsRecord(row, global::A.FI.M(372));

                if (row.BK != 0)
                    statement.ForeignFunds.ForeignFundsRecord[i++] =
                    ForeignFundsRecord(row, global::A.FI.M(1916));

                // Detail rows are added only when the flag equals exactly 1. GL is given the same
                // flag, so the count and the fill agree only while both use the same test.
                if (row.AK == 1)
                {
                    foreach (TaxDataRep.T1135_AT1Row detail in engMgr.DataCache.T1135_AT1.Rows)
                    {
                        // Rows for which detail.XK() is true are skipped, as are rows that PJ
                        // rejects. GL must apply the same filters, or the array size will not
                        // match the number of entries added.
                        if (!detail.IsRNull())
                        {
                            if (NzeroDol(detail.R))
                            {
                                statement.ForeignFunds.ForeignFundsRecord[i++] =
                                    ForeignFundsRecord(detail);
                            }
                        }
                    }
                }
            }
            #endregion

                // The pattern is the same as for foreign funds. Each category reuses temp2 and
            // declares its own i, starting from 0.
            temp2 =
                CountT1135Records(row, global::A.FI.M(1919))
                + CountT1135Records(row.PZ, engMgr.DataCache.T1135_AT2);
            if (temp2 != 0)
            {
                statement.NonResidentCorporationShare = new NonResidentCorporationShareType();

                // Only a positive cost above 1 is written. Income and disposition amounts are
                // written when their absolute value is above 1.
                if (row.YZ > 1) statement.NonResidentCorporationShare.NonResidentCorporationShareTotalYearEndCostAmount =
                    System.Convert.ToString(
                    (int)row.YZ);
                if (row.EZ > 1 || row.EZ < -1) statement.NonResidentCorporationShare.NonResidentCorporationShareTotalIncomeLossAmount =
                    System.Convert.ToString((int)
                    row.EZ);
                if (row.TZ > 1 || row.TZ < -1) statement.NonResidentCorporationShare.NonResidentCorporationShareTotalDispositionGainLossAmount =
                    System.Convert.ToString((int)
                    row.TZ);

                statement.NonResidentCorporationShare.NonResidentCorporationShareRecord =
                    new ZenleRex.TaxEngine2014.T1135XML.NonResidentCorporationShareRecordType[temp2];
                int i = 0;
                if (row.XZ != 0)
                    statement.NonResidentCorporationShare.NonResidentCorporationShareRecord[i++] =
                    NonResidentCorporationShareRecord(row, global::A.FI.M(366));

                if (row.KZ != 0)
                    statement.NonResidentCorporationShare.NonResidentCorporationShareRecord[i++] =
                    NonResidentCorporationShareRecord(row, global::A.FI.M(369));
                if (row.BZ != 0)
                    statement.NonResidentCorporationShare.NonResidentCorporationShareRecord[i++] =
                    NonResidentCorporationShareRecord(row, global::A.FI.M(372));
                if (row.QZ != 0)
                    statement.NonResidentCorporationShare.NonResidentCorporationShareRecord[i++] =
                    NonResidentCorporationShareRecord(row, global::A.FI.M(1916));

                if (row.PZ == 1)
                {
                    foreach (TaxDataRep.T1135_AT2Row detail in engMgr.DataCache.T1135_AT2.Rows)
                    {
                        if (!detail.IsRNull())
                        {
                            if (NzeroDol(detail.R))
                            {
                                statement.NonResidentCorporationShare.NonResidentCorporationShareRecord[i++] =
                                    NonResidentCorporationShareRecord(detail);
                            }
                        }
                    }
                }
            }

            // Indebtedness uses the same count, filter and totals rules. The detail rows come from
            // the third attachment table.
            temp2 =
                CountT1135Records(row, global::A.FI.M(1924))
                + CountT1135Records(row.XQ, engMgr.DataCache.T1135_AT3);
            if (temp2 != 0)
            {
                statement.NonResidentIndebtedness = new NonResidentIndebtednessType();
                if (row.WB > 1) statement.NonResidentIndebtedness.NonResidentIndebtednessTotalYearEndCostAmount =
                    System.Convert.ToString((int)
                    row.WB);
                if (row.IB > 1 || row.IB < -1) statement.NonResidentIndebtedness.NonResidentIndebtednessTotalIncomeLossAmount =
                    System.Convert.ToString((int)
                    row.IB);
                if (row.VB > 1 || row.VB < -1) statement.NonResidentIndebtedness.NonResidentIndebtednessTotalDispositionGainLossAmount =
                    System.Convert.ToString((int)
                    row.VB);
                statement.NonResidentIndebtedness.NonResidentIndebtednessRecord =
                    new ZenleRex.TaxEngine2014.T1135XML.NonResidentIndebtednessRecordType[temp2];
                int i = 0;
                if (row.BB != 0)
                    statement.NonResidentIndebtedness.NonResidentIndebtednessRecord[i++] =
                    NonResidentIndebtednessRecord(row, global::A.FI.M(366));
                if (row.QB != 0)
                    statement.NonResidentIndebtedness.NonResidentIndebtednessRecord[i++] =
                    NonResidentIndebtednessRecord(row, global::A.FI.M(369));
                if (row.CB != 0)
                    statement.NonResidentIndebtedness.NonResidentIndebtednessRecord[i++] =
                    NonResidentIndebtednessRecord(row, global::A.FI.M(372));
                if (row.RB != 0)
                    statement.NonResidentIndebtedness.NonResidentIndebtednessRecord[i++] =
                    NonResidentIndebtednessRecord(row, global::A.FI.M(1916));

                if (row.XQ == 1)
                {
                    foreach (TaxDataRep.T1135_AT3Row detail in engMgr.DataCache.T1135_AT3.Rows)
                    {
                        if (!detail.IsRNull())
                        {
                            if (NzeroDol(detail.R))
                            {
                                statement.NonResidentIndebtedness.NonResidentIndebtednessRecord[i++] =
                                    NonResidentIndebtednessRecord(detail);
                            }
                        }
                    }
                }
            }

            // Trust interests have two received-amount totals, for income and for capital. Each is
            // written only when its absolute value is above 1.
            temp2 =
                CountT1135Records(row, global::A.FI.M(1929))
                + CountT1135Records(row.WC, engMgr.DataCache.T1135_AT4);
            if (temp2 != 0)
            {
                statement.NonResidentTrustInterest = new NonResidentTrustInterestType();
                if (row.SQ > 1) statement.NonResidentTrustInterest.NonResidentTrustInterestTotalYearEndCostAmount =
                    System.Convert.ToString((int)
                    row.SQ);
                if (row.JQ > 1 || row.JQ < -1) statement.NonResidentTrustInterest.NonResidentTrustInterestTotalIncomeReceivedAmount =
                    System.Convert.ToString((int)
                    row.JQ);
                if (row.ZC > 1 || row.ZC < -1) statement.NonResidentTrustInterest.NonResidentTrustInterestTotalCapitalReceivedAmount =
                    System.Convert.ToString((int)
                    row.ZC);
                if (row.OC > 1 || row.OC < -1) statement.NonResidentTrustInterest.NonResidentTrustInterestTotalDispositionGainLossAmount =
                    System.Convert.ToString((int)
                    row.OC);
                statement.NonResidentTrustInterest.NonResidentTrustInterestRecord =
                    new ZenleRex.TaxEngine2014.T1135XML.NonResidentTrustInterestRecordType[temp2];
                int i = 0;
                if (row.YQ != 0)
                    statement.NonResidentTrustInterest.NonResidentTrustInterestRecord[i++] =
                    NonResidentTrustInterestRecord(row, global::A.FI.M(366));
                if (row.OQ != 0)
                    statement.NonResidentTrustInterest.NonResidentTrustInterestRecord[i++] =
                    NonResidentTrustInterestRecord(row, global::A.FI.M(369));
                if (row.WQ != 0)
                    statement.NonResidentTrustInterest.NonResidentTrustInterestRecord[i++] =
                    NonResidentTrustInterestRecord(row, global::A.FI.M(372));
                if (row.GQ != 0)
                    statement.NonResidentTrustInterest.NonResidentTrustInterestRecord[i++] =
                    NonResidentTrustInterestRecord(row, global::A.FI.M(1916));

                if (row.WC == 1)
                {
                    foreach (TaxDataRep.T1135_AT4Row detail in engMgr.DataCache.T1135_AT4.Rows)
                    {
                        if (!detail.IsRNull())
                        {
                            if (NzeroDol(detail.R))
                            {
                                statement.NonResidentTrustInterest.NonResidentTrustInterestRecord[i++] =
                                    NonResidentTrustInterestRecord(detail);
                            }
                        }
                    }
                }
            }

            // Real property follows the same sizing rule. The inline entries and the detail rows
            // must add up exactly to temp2.
            temp2 =
                CountT1135Records(row, global::A.FI.M(1934))
                + CountT1135Records(row.NR, engMgr.DataCache.T1135_AT5);

            if (temp2 != 0)
            {
                statement.ForeignRealProperty = new ForeignRealPropertyType();
                if (row.DR > 1) statement.ForeignRealProperty.ForeignRealPropertyTotalYearEndCostAmount =
                    System.Convert.ToString((int)
                    row.DR);
                if (row.GR > 1 || row.GR < -1) statement.ForeignRealProperty.ForeignRealPropertyTotalIncomeLossAmount =
                    System.Convert.ToString((int)
                    row.GR);
                if (row.IR > 1 || row.IR < -1) statement.ForeignRealProperty.ForeignRealPropertyTotalDispositionGainLossAmount =
                    System.Convert.ToString((int)
                    row.IR);
                statement.ForeignRealProperty.ForeignRealPropertyRecord =
                    new ForeignRealPropertyRecordType[temp2];
                int i = 0;
                if (row.UC != 0)
                {
                    statement.ForeignRealProperty.ForeignRealPropertyRecord[i++] =
                        ForeignRealPropertyRecord(row, global::A.FI.M(366));
                }
                if (row.VC != 0)
                {
                    statement.ForeignRealProperty.ForeignRealPropertyRecord[i++] =
                        ForeignRealPropertyRecord(row, global::A.FI.M(369));
                }
                if (row.XR != 0)
                {
                    statement.ForeignRealProperty.ForeignRealPropertyRecord[i++] =
                        ForeignRealPropertyRecord(row, global::A.FI.M(372));
                }
                if (row.KR != 0)
                {
                    statement.ForeignRealProperty.ForeignRealPropertyRecord[i++] =
                        ForeignRealPropertyRecord(row, global::A.FI.M(1916));
                }

                if (row.NR == 1)
                {
                    foreach (TaxDataRep.T1135_AT5Row detail in engMgr.DataCache.T1135_AT5.Rows)
                    {
                        if (!detail.IsRNull())
                        {
                            if (NzeroDol(detail.R))
                            {
                                statement.ForeignRealProperty.ForeignRealPropertyRecord[i++] =
                                    ForeignRealPropertyRecord(detail);
                            }
                        }
                    }
                }
            }

            // Other property uses the same sizing rule, with detail rows from the sixth attachment
            // table.
            temp2 =
                CountT1135Records(row, global::A.FI.M(1939))
                + CountT1135Records(row.XF, engMgr.DataCache.T1135_AT6);
            if (temp2 != 0)
            {
                statement.OtherForeignProperty = new OtherForeignPropertyType();

                if (row.MD > 1) statement.OtherForeignProperty.OtherForeignPropertyTotalYearEndCostAmount =
                    System.Convert.ToString((int)
                    row.MD);
                if (row.TD > 1 || row.TD < -1) statement.OtherForeignProperty.OtherForeignPropertyTotalIncomeLossAmount =
                    System.Convert.ToString((int)
                    row.TD);
                if (row.VD > 1 || row.VD < -1) statement.OtherForeignProperty.OtherForeignPropertyTotalDispositionGainLossAmount =
                    System.Convert.ToString((int)
                    row.VD);
                statement.OtherForeignProperty.OtherForeignPropertyRecord =
                    new OtherForeignPropertyRecordType[temp2];

                int i = 0;
                if (row.CD != 0)
                    statement.OtherForeignProperty.OtherForeignPropertyRecord[i++] =
                    OtherForeignPropertyRecord(row, global::A.FI.M(366));
                if (row.RD != 0)
                    statement.OtherForeignProperty.OtherForeignPropertyRecord[i++] =
                    OtherForeignPropertyRecord(row, global::A.FI.M(369));
                if (row.DD != 0)
                    statement.OtherForeignProperty.OtherForeignPropertyRecord[i++] =
                    OtherForeignPropertyRecord(row, global::A.FI.M(372));
                if (row.FD != 0)
                    statement.OtherForeignProperty.OtherForeignPropertyRecord[i++] =
                    OtherForeignPropertyRecord(row, global::A.FI.M(1916));

                if (row.XF == 1)
                {
                    foreach (TaxDataRep.T1135_AT6Row detail in engMgr.DataCache.T1135_AT6.Rows)
                    {
                        if (!detail.IsRNull())
                        {
                            if (NzeroDol(detail.R))
                            {
                                statement.OtherForeignProperty.OtherForeignPropertyRecord[i++] =
                                    OtherForeignPropertyRecord(detail);
                            }
                        }
                    }
                }
            }

            // For this category the year-end total is a fair-market value rather than a cost. It
            // is still written only when above 1.
            temp2 =
                CountT1135Records(row, global::A.FI.M(1944))
                + CountT1135Records(row.CY, engMgr.DataCache.T1135_AT7);
            if (temp2 != 0)
            {
                statement.CanadianHeldForeignProperty = new CanadianHeldForeignPropertyType();

                if (row.IF > 1) statement.CanadianHeldForeignProperty.CanadianHeldForeignPropertyTotalYearEndFairMarketValueAmount =
                    System.Convert.ToString((int)
                    row.IF);
                if (row.VF > 1 || row.VF < -1) statement.CanadianHeldForeignProperty.CanadianHeldForeignPropertyTotalIncomeLossAmount =
                    System.Convert.ToString((int)
                    row.VF);
                if (row.QY > 1 || row.QY < -1) statement.CanadianHeldForeignProperty.CanadianHeldForeignPropertyTotalDispositionGainLossAmount =
                    System.Convert.ToString((int)
                    row.QY);
                statement.CanadianHeldForeignProperty.CanadianHeldForeignPropertyRecord =
                    new CanadianHeldForeignPropertyRecordType[temp2];
                int i = 0;
                if (row.YF != 0)
                    statement.CanadianHeldForeignProperty.CanadianHeldForeignPropertyRecord[i++] =
                    CanadianHeldForeignPropertyRecord(row, global::A.FI.M(366));
                if (row.OF != 0)
                    statement.CanadianHeldForeignProperty.CanadianHeldForeignPropertyRecord[i++] =
                    CanadianHeldForeignPropertyRecord(row, global::A.FI.M(369));
                if (row.WF != 0)
                    statement.CanadianHeldForeignProperty.CanadianHeldForeignPropertyRecord[i++] =
                    CanadianHeldForeignPropertyRecord(row, global::A.FI.M(372));
                if (row.GF != 0)
                    statement.CanadianHeldForeignProperty.CanadianHeldForeignPropertyRecord[i++] =
                    CanadianHeldForeignPropertyRecord(row, global::A.FI.M(1916));

                if (row.CY == 1)
                {
                    foreach (TaxDataRep.T1135_AT7Row detail in engMgr.DataCache.T1135_AT7.Rows)
                    {
                        if (!detail.IsRNull())
                        {
                            if (NzeroDol(detail.R))
                            {
                                statement.CanadianHeldForeignProperty.CanadianHeldForeignPropertyRecord[i++] =
                                    CanadianHeldForeignPropertyRecord(detail);
                            }
                        }
                    }
                }
            }

            statement.CertificationDetail = new CertificationDetailType();
            // The certification date is converted only when EY has exactly eight characters. Any
            // other length leaves the date out.
            if (!row.IsEYNull() && row.EY.Length == 8)
            {
                statement.CertificationDetail.CertificationDate = ToXmlDate(row.EY);
                statement.CertificationDetail.CertificationDateSpecified = true;
            }
            statement.CertificationDetail.CertifierName = new CertifierNameType();
            statement.CertificationDetail.CertifierName.TaxpayerName =
                new T1135XML.CompleteIndividualNameType();
            // The certifier is always the taxpayer, with names taken from the same QK fields used
            // for identification.
            statement.CertificationDetail.CertifierName.TaxpayerName.FamilyName =     // Last name
                new T1135XML.FamilyName1();
            statement.CertificationDetail.CertifierName.TaxpayerName.FamilyName.Value =
                userInfo.LastName;
            statement.CertificationDetail.CertifierName.TaxpayerName.GivenName =       // First name
                new T1135XML.GivenName1();
            statement.CertificationDetail.CertifierName.TaxpayerName.GivenName.Value =
                userInfo.FirstName;

            if (!row.IsRYNull())
            {
                if (row.RY.Length > 0)
                {
                    statement.CertificationDetail.PreparerName = new NameDescription();
                    statement.CertificationDetail.PreparerName.Value = row.RY;
                }
            }
            if (!row.IsMYNull())
            {
                if (row.MY.Length > 0)
                {
                    statement.CertificationDetail.CertifierPhoneNumber = row.MY;
                }
            }

            // Address parts are joined with the separator DER.Z(116), which is placed before FY
            // only. If DY is empty and FY is present, the result starts with the separator.
            string preparerAddress = "";
            if (!row.IsDYNull())
            {
                if (row.DY.Length > 0)
                    preparerAddress = preparerAddress + row.DY;
            }
            if (!row.IsFYNull())
            {
                if (row.FY.Length > 0)
                    preparerAddress = preparerAddress + global::A.FI.M(116) + row.FY;
            }
            // The preparer postal code is attached only when some address text exists. A postal
            // code on its own is never written.
            if (preparerAddress.Length > 0)                     // Preparer's Address
            {
                statement.CertificationDetail.PreparerAddress =
                    new PreparerAddressType();
                statement.CertificationDetail.PreparerAddress.GlobalAddress =
                    new NameDescription();
                statement.CertificationDetail.PreparerAddress.GlobalAddress.Value = preparerAddress;
                if (!row.IsYYNull())
                {
                    if (row.YY.Length > 0)           // Prarer's Postal
                    {
                        statement.CertificationDetail.PreparerAddress.GlobalPostalZipCode = row.YY;
                    }
                }
            }
            if (!row.IsOYNull())
            {
                if (row.OY.Length > 0)               // Prarer's Ph #
                {
                    statement.CertificationDetail.PreparerPhoneNumber = row.OY;
                }
            }

            #region OUTPUT
                // The XML is first serialized to a string in a fixed encoding, then loaded into a
            // document and passed to ML. The returned value is the serialized string, not the
            // loaded document.
            try
            {
                string temp6 = global::A.FI.M(1949);
                string temp5 = SerializeT1135(statement, System.Text.Encoding.GetEncoding(temp6));
                // convert object XML to string

                XmlDocument document = XmlDoc(temp5);
                Validate(document);

                return temp5;
            }
            catch (Exception ex)
            {
                // Any failure, including one from loading or ML, is rethrown as a plain Exception
                // whose message has DER.Z(1960) in front. The original exception is not attached
                // as the inner exception.
                throw new Exception(global::A.FI.M(1960) + ex.Message);
            }
            #endregion
        }

        public static string SerializeT1135(object K, Encoding Z)
            // convert object XML to string
        {
            try
            {
                XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
                namespaces.Add(global::A.FI.M(1979), global::A.FI.M(1988));
                namespaces.Add(global::A.FI.M(2071), global::A.FI.M(2080));
                namespaces.Add(global::A.FI.M(2173), global::A.FI.M(2180));
                namespaces.Add(global::A.FI.M(2261), global::A.FI.M(2272));
                namespaces.Add(global::A.FI.M(2367), global::A.FI.M(2374));
                namespaces.Add(global::A.FI.M(2447), global::A.FI.M(2454));
                string xml = null;
                MemoryStream stream = new MemoryStream();
                // The serializer is built for the runtime type of K, so K must not be null.
                XmlSerializer serializer = new XmlSerializer(K.GetType());
                NetfileXmlWriter writer = new NetfileXmlWriter(stream, Z);
                writer.Formatting = Formatting.Indented;
                // The output uses indented formatting, eight characters per level.
                writer.Indentation = 8;
                serializer.Serialize(writer, K, namespaces);

                stream = (MemoryStream)writer.BaseStream;
                // The bytes are decoded with the same encoding Z that the writer used. A mismatch
                // here would corrupt characters outside ASCII.
                xml = Z.GetString(stream.ToArray());
                return xml;
            }
            catch (Exception)
            {
                throw;
            }
        }

        private CanadianHeldForeignPropertyRecordType CanadianHeldForeignPropertyRecord(TaxDataRep.T1135Row K, string Z)
        {
            CanadianHeldForeignPropertyRecordType record =
                new CanadianHeldForeignPropertyRecordType();

            // 31 Securities dealer or trust company name
            string text = GetString(K, global::A.FI.M(2537) + Z);
            if (text.Length > 0)
            {
                record.CanadianHeldForeignPropertySecurityDealerTrustCompanyName =
                    new NameDescription();
                record.CanadianHeldForeignPropertySecurityDealerTrustCompanyName.Value =
                    text;
            }

            // 32Country code
            text = GetString(K, global::A.FI.M(2548) + Z);
            if (text.Length > 0)
            {
                record.CanadianHeldForeignPropertyCountryCode = text;
            }

            //33    Maximum yearly fair-market value amount
            record.CanadianHeldForeignPropertyMaximumYearlyFairMarketValueAmount =
                System.Convert.ToString((int)GetValue(engMgr.DataCache.T1135, global::A.FI.M(2559) + Z));

            //34    Year-end fair-market value amount
            int amount = (int)GetValue(engMgr.DataCache.T1135, global::A.FI.M(2570) + Z);
            if (amount != 0)
            {
                record.CanadianHeldForeignPropertyYearEndFairMarketValueAmount =
                    System.Convert.ToString(amount);
            }

            //35    Income (loss) amount
            amount = (int)GetValue(engMgr.DataCache.T1135, global::A.FI.M(2581) + Z);
            if (amount != 0)
            {
                record.CanadianHeldForeignPropertyIncomeLossAmount =
                    System.Convert.ToString(amount);
            }

            //36    Disposition gain (loss) amount
            amount = (int)GetValue(engMgr.DataCache.T1135, global::A.FI.M(2592) + Z);
            if (amount != 0)
            {
                record.CanadianHeldForeignPropertyDispositionGainLossAmount =
                    System.Convert.ToString(amount);
            }
            return record;
        }

        private CanadianHeldForeignPropertyRecordType CanadianHeldForeignPropertyRecord(TaxDataRep.T1135_AT7Row K)
        {
            CanadianHeldForeignPropertyRecordType record =
                new CanadianHeldForeignPropertyRecordType();

            // 31 Securities dealer or trust company name
            string text;
            if (!K.IsQNull()) text = K.Q; else text = "";
            if (text.Length > 0)
            {
                record.CanadianHeldForeignPropertySecurityDealerTrustCompanyName =
                    new NameDescription();
                record.CanadianHeldForeignPropertySecurityDealerTrustCompanyName.Value =
                    text;
            }

            // 32Country code
            if (!K.IsCNull()) text = K.C; else text = "";
            if (text.Length > 0)
            {
                record.CanadianHeldForeignPropertyCountryCode = text;
            }

            //33    Maximum yearly fair-market value amount
            record.CanadianHeldForeignPropertyMaximumYearlyFairMarketValueAmount =
                System.Convert.ToString((int)K.R);

            //34    Year-end fair-market value amount
            int amount;
            if (!K.IsDNull()) amount = (int)K.D; else amount = 0;
            if (amount != 0)
            {
                record.CanadianHeldForeignPropertyYearEndFairMarketValueAmount =
                    System.Convert.ToString(amount);
            }

            //35    Income (loss) amount
            if (!K.IsONull()) amount = (int)K.O; else amount = 0;
            if (amount != 0)
            {
                record.CanadianHeldForeignPropertyIncomeLossAmount =
                    System.Convert.ToString(amount);
            }

            //36    Disposition gain (loss) amount
            if (!K.IsWNull()) amount = (int)K.W; else amount = 0;
            if (amount != 0)
            {
                record.CanadianHeldForeignPropertyDispositionGainLossAmount =
                    System.Convert.ToString(amount);
            }
            return record;
        }
    }
}
