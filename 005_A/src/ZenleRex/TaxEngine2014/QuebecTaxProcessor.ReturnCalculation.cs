/*
 * Fills the Quebec TP-1 return lines on the YP row. ProcessP428 works through the return in line
 * order. It reads slip tables from engMgr.DataCache and VP, writes each line, and calls helper
 * steps between the sums, so every total reads lines that earlier steps have already set.
 * ProcessNetIncome and ProcessDeductions build net income; each is run twice around other steps so
 * the final figures come after them. Several private properties have side effects: besides
 * returning a total, their getters write worksheet rows in VP and a line code on YP, so reading
 * them is part of the calculation order. SelectLineCode reduces a set of amounts to one line code.
 */
namespace ZenleRex.TaxEngine2014
{
    using System;
    using System.Data;

    public partial class QuebecTaxProcessor : ProvincialTaxProcessor
    {
        #region TP-1 Return

        protected override void ProcessP428()
        {
            // With no YP row nothing is written, not even the prorated Line350.
            if (YP == null)
                return;

            // Line350 is GR scaled by ProrateFactor, and Line359 later subtracts Line358 from it.
            YP.Line350 = DolMultiply(GR, ProrateFactor);
            LinkSpouseReturn();
            // When OP is set, several lines are copied from the FP row instead of being left as
            // entered; otherwise they are zeroed, unless IsQcMaried holds, in which case they keep
            // their current values.
            if (OP)
            {
                YP.Line51 = FP.Line275;
                // The L511 marker is set only when the copied Line51 is zero and is cleared
                // otherwise, so it always matches the current Line51.
                if (Zero(YP.Line51))
                    YP.L511 = global::A.FI.M(3044);
                else
                    YP.L511 = string.Empty;
                YP.Line123 = GetValue(NP.TP_Q, global::A.FI.M(7182));
                // While engMgr.Loading is true, Line431 keeps its stored value. Otherwise a
                // negative FP.Line430 is carried over as a positive amount (for example -250
                // becomes 250), and zero or positive gives 0.
                if (!engMgr.Loading)
                {
                    if (FP.Line430 < 0d)
                        YP.Line431 = -FP.Line430;
                    else
                        YP.Line431 = 0d;
                }
                YP.Line451_3 = GetValue(NP.TP_Q, global::A.FI.M(13472));
                YP.Line477 = FP.Line476;
            }
            else if (!IsQcMaried)
            {
                YP.Line51 = 0d;
                YP.Line123 = 0d;
            }

            // SetLine95 runs only when the table and column currently being processed are the
            // specific pair named here.
            if (ProcessingTableName.Equals(global::A.FI.M(1068)) && ProcessingColName.Equals(global::A.FI.M(5166)))
                SetLine95();

            YP.Line97 = GetMultiValue(engMgr.DataCache.RL1, global::A.FI.M(15256));
            // rrspLimit is a value from FS10 scaled by PP and capped at KR. Only the part of
            // Line97 above it reaches Line457; for example, Line97 of 1200 against a limit of 1000
            // gives 200, and anything at or under the limit gives 0.
            double rrspLimit = DolMultiply(GetValue(engMgr.DataCache.FS10, "Q"), PP);
            if (rrspLimit > KR)
                rrspLimit = KR;

            if (DblGreater(YP.Line97, rrspLimit))
                YP.Line457 = Sub(YP.Line97, rrspLimit);
            else
                YP.Line457 = 0d;

            YP.Line96 = GetMultiValue(engMgr.DataCache.T4, "S");
            YP.Line98 = GetMultiValue(engMgr.DataCache.T4, "V");
            YP.Line98_1 = 0d;
            YP.Line96_1 = 0d;

            DataRowCollection rows = GetRows(global::A.FI.M(1068));
            bool hasAmount = false;
            // Each row gives one amount. If its own column is zero, the row is not checked and
            // UserAge() is at least 18, the sum of two other columns is used instead. A checked
            // row gives 0, and every amount is capped at OH. The amount then goes to Line96_1
            // unless the row's provincial symbol equals the compared value and its other amount is
            // zero, in which case it goes to Line98_1.
            foreach (DataRow row in rows)
            {
                double amount = Convert.ToDouble(row[global::A.FI.M(5981)]);
                if (!hasAmount)
                    hasAmount = Nzero(amount);
                if (Zero(amount) && !IsChecked(row, global::A.FI.M(5994)) && UserAge() >= 18)
                {
                    amount = Convert.ToDouble(row[global::A.FI.M(4422)]);
                    amount += Convert.ToDouble(row[global::A.FI.M(1073)]);
                }
                if (IsChecked(row, global::A.FI.M(5994)))
                    amount = 0d;
                if (amount > OH)
                    amount = OH;

                double rowAmount = Convert.ToDouble(row[global::A.FI.M(3658)]);
                if (!ProvicialSymbol(row[global::A.FI.M(5166)].ToString()).Equals(global::A.FI.M(1097)) || Nzero(rowAmount))
                    YP.Line96_1 += amount;
                else
                    YP.Line98_1 += amount;
            }

            // When no row had a nonzero amount of its own and both totals together stay under
            // 3500, both are dropped; for example, fallback totals of 2000 and 1000 become 0 and
            // 0.
            if (!hasAmount && YP.Line98_1 + YP.Line96_1 < 3500d)
            {
                YP.Line98_1 = 0d;
                YP.Line96_1 = 0d;
            }

            YP.Line100 = GetMultiValue(engMgr.DataCache.RL1, "AJ");

            DataRowCollection t4Rows = engMgr.DataCache.T4.Rows;
            DataRowCollection rl1Rows = engMgr.DataCache.RL1.Rows;
            TaxQCDataRep.QC_NETFILERow netfileRow = VP.QC_NETFILE.Rows[0] as TaxQCDataRep.QC_NETFILERow;
            // T4 and RL1 rows are paired by position, and the loop stops at the shorter table, so
            // unmatched rows are left unchanged. LineG1 takes LineG when that is present and
            // nonzero, otherwise LineA when the T4 row is unchecked and LineA exceeds NH,
            // otherwise 0.
            for (int index = 0; index < t4Rows.Count && index < rl1Rows.Count; index++)
            {
                TaxDataRep.RL1Row rl1Row = engMgr.DataCache.RL1.Rows[index] as TaxDataRep.RL1Row;
                DataRow t4Row = t4Rows[index];
                if (!rl1Row.IsLineGNull() && Nzero(rl1Row.LineG))
                {
                    rl1Row.LineG1 = rl1Row.LineG;
                    // L981E is one field written row by row, so its final value comes from the
                    // last row that set or cleared it. The third branch leaves it as it is unless
                    // the T4 row is checked and LineA differs from LineJ.
                    netfileRow.L981E = string.Empty;
                }
                else if (!IsChecked(t4Row, global::A.FI.M(5994)) && rl1Row.LineA > NH)
                {
                    rl1Row.LineG1 = rl1Row.LineA;
                    netfileRow.L981E = string.Empty;
                }
                else
                {
                    if (IsChecked(t4Row, global::A.FI.M(5994)) && !DblEqual(rl1Row.LineA, rl1Row.LineJ))
                        netfileRow.L981E = global::A.FI.M(390);
                    rl1Row.LineG1 = 0d;
                }
            }

            YP.Line100 = GetMultiValue(engMgr.DataCache.RL1, "AJ");
            YP.Line101_1 = NonQuebecEmploymentIncome + GetMultiValue(engMgr.DataCache.RL1, "H") + GetMultiValue(engMgr.DataCache.RL1, "AQ") + GetMultiValue(VP.RL25, "AR");

            double tl = GetValue(engMgr.DataCache.UserT1Line104, "G");
            // Line94 is set to "E" when the value is nonzero and is not cleared when it is zero.
            if (Nzero(tl))
                YP.Line94 = "E";

            YP.Line101 = YP.Line101_1 + YP.Line101_2 + tl + GetValue(VP.QC_NETFILE, "L8");
            YP.Line102_1 = Line102_1Amount;
            YP.Line102 = YP.Line102_1 + YP.Line102_2;
            YP.Line105 = Line105;
            // The Line105 result is held in a local and passed to both ProcessNetIncome calls, so
            // both use the figure taken here.
            double line105 = YP.Line105;
            YP.Line107 = Line107Amount;
            YP.Line110 = GetMultiValue(VP.RL6, "H");
            YP.Line111 = Sub(GetMultiValue(engMgr.DataCache.UserT4E, "S"), GetMultiValue(engMgr.DataCache.UserT4E, "L"));
            YP.Line114 = GetMultiValue(engMgr.DataCache.UserT4AOAS, "U");
            YP.Line119 = GetMultiValue(VP.RL2, "P");
            YP.Line122 = GetMultiValue(VP.RL2, "H") + GetMultiValue(VP.RL2, "J") + GetMultiValue(VP.RL2, "K") + GetMultiValue(VP.RL2, "X") + GetMultiValue(VP.RL3, "I") + GetMultiValue(VP.RL16, "U") + GetValue(engMgr.DataCache.UserT1Line115, "A") + GetValue(engMgr.DataCache.UserT1Line115, "C") + GetValue(engMgr.DataCache.UserT1Line115, "D") + GetValue(engMgr.DataCache.UserT1Line115, "F");
            // BH and BK amounts enter Line128 as they are, but are divided by MP and WP for
            // Line166 and Line167. Slip E and P amounts go the other way: they enter Line166 and
            // Line167 as they are and are multiplied by MP and WP for Line128.
            YP.Line166 = GetMultiValue(VP.RL3, "E") + GetMultiValue(VP.RL16, "P") + GetMultiValue(VP.RL25, "E") + GetMultiValue(global::A.FI.M(29), "BH") / MP + YP.Line128_1;
            YP.Line167 = GetMultiValue(VP.RL3, "P") + GetMultiValue(VP.RL16, "S") + GetMultiValue(VP.RL25, "P") + GetMultiValue(global::A.FI.M(29), "BK") / WP + YP.Line128_2;
            YP.Line128 = DolMultiply(GetMultiValue(VP.RL3, "E"), MP) + DolMultiply(GetMultiValue(VP.RL3, "P"), WP) + GetMultiValue(VP.RL16, "J") + GetMultiValue(global::A.FI.M(29), "BH") + GetMultiValue(global::A.FI.M(29), "BK") + DolMultiply(GetMultiValue(VP.RL25, "E"), MP) + DolMultiply(GetMultiValue(VP.RL25, "P"), WP) + DolMultiply(YP.Line128_1, MP) + DolMultiply(YP.Line128_2, WP);
            YP.Line130_1 = GetMultiValue(VP.RL3, "H") + GetMultiValue(VP.RL3, "V") + GetMultiValue(VP.RL3, "E") + GetMultiValue(VP.RL3, "P") + GetMultiValue(VP.RL16, "E") + GetMultiValue(VP.RL16, "W") + GetMultiValue(VP.RL1O, "W");
            YP.Line130 = YP.Line130_1 + YP.Line130_2;
            ComputeScheduleG();
            ProcessLine142Worksheet();
            // The worksheet result is taken only when positive; a negative or zero L142_5 gives
            // Line142 of 0.
            if (XP.L142_5 > 0d)
                YP.Line142 = XP.L142_5;
            else
                YP.Line142 = 0d;
            YP.Line147 = GetMultiValue(VP.RL5, "H") + GetMultiValue(VP.RL5, "M");
            YP.Line289T = YP.Line289 + YP.Line289_1;
            YP.Line148 = Line148Amount;

            TaxQCDataRep.TP_D207Row rowD207 = VP.TP_D207.Rows[0] as TaxQCDataRep.TP_D207Row;
            // Line6_2 is zeroed before net income is computed, so no earlier value of it survives
            // into this pass.
            rowD207.Line6_2 = 0d;
            // The second ProcessNetIncome call recomputes every net-income line after
            // ProcessTP75_2 has run, so the totals reflect the state it leaves.
            ProcessNetIncome(line105);
            ProcessTP75_2();
            ProcessNetIncome(line105);

            double uccb = userIncome.Line117_1;
            // Under IsMariedNo5522, the amount is dropped when Line275 exceeds Line51; when the
            // user's own amount is zero, the spouse's amount is used instead.
            if (IsMariedNo5522)
            {
                if (YP.Line275 > YP.Line51)
                    uccb = 0d;
                else if (Zero(uccb))
                    uccb = userInfo.SpouceUCCB;
            }
            YP.Line278 = uccb + GetMultiValue(SQ, global::A.FI.M(22154));
            // Line276Amount reads TP_D246 and TP_D250 fields that the Line246Amount and
            // Line250Amount getters filled during ProcessNetIncome, so this read must follow those
            // calls.
            YP.Line276 = Line276Amount;
            YP.Line279 = YP.Line275 + YP.Line276 + YP.Line278;
            WZ();
            YP.Line287 = YP.Line287_1 + YP.Line287_2 + YP.Line287_3;
            // Line286 becomes 1, 3 or 4 when only that part of Line287 is nonzero, 80 when more
            // than one is, and stays 0 when none is.
            int line286 = SelectLineCode(0, YP.Line287_1, 1, 80);
            line286 = SelectLineCode(line286, YP.Line287_2, 3, 80);
            line286 = SelectLineCode(line286, YP.Line287_3, 4, 80);
            YP.Line286 = line286;
            CalculateTP726_7();
            YP.Line295_2 = GetValue(VP.TP_D154, global::A.FI.M(4709));
            YP.Line295_4 = GetValue(engMgr.DataCache.T1206, global::A.FI.M(12114));
            YP.Line295 = YP.Line295_1 + YP.Line295_2 + YP.Line295_3 + YP.Line295_4 + YP.Line295_5;
            YP.Line297 = Line297Amount;
            YP.Line298 = YP.Line287 + YP.Line289T + YP.Line290 + YP.Line292 + YP.Line293 + YP.Line295 + YP.Line297;
            YP.Line299 = Sub(YP.Line279, YP.Line298);
            WWM();

            YP.Line358 = GetMultiValue(VP.RL5, global::A.FI.M(15234)) + RZ();
            // Line358 is capped at ZR before it is subtracted from Line350.
            if (DblGreater(YP.Line358, ZR))
                YP.Line358 = ZR;
            YP.Line359 = Sub(YP.Line350, YP.Line358);
            UCM();
            YP.Line367 = YP.L367_22 + YP.L367_29 + YP.L367_56;
            YP.Line373 = Sub(userNetIncome.Line212 + userNetIncome.Line212_2, YP.Line373_1);
            // Line376 is 0 when the worksheet flag is unchecked. It is the prorated QP when the YP
            // flag is unchecked. With both checked, an entered value is kept unless it exceeds QP,
            // in which case it is reset to the prorated QP.
            if (!IsChecked(engMgr.DataCache.UserFedWorkSheet, global::A.FI.M(11275)))
                YP.Line376 = 0d;
            else if (!IsChecked(YP, global::A.FI.M(22515)))
                YP.Line376 = DolMultiply(QP, ProrateFactor);
            else if (YP.Line376 > QP)
                YP.Line376 = DolMultiply(QP, ProrateFactor);
            QCM();
            RWM();
            BMM();
            YP.Line388 = YP.Line359 + YP.Line361 + YP.Line367 + YP.Line373 + YP.Line376 + YP.Line378 + YP.Line381 + YP.Line385;
            // Line389 is a flat 20% of Line388; for example, 10000 gives 2000.
            YP.Line389 = DolMultiply(YP.Line388, 0.2);
            ProcessTPScheduleV();
            // Line390, written by ProcessTPScheduleV, is capped at HP before being added into
            // Line399.
            if (YP.Line390 > HP)
                YP.Line390 = HP;
            RCM();
            YP.Line399 = YP.Line389 + YP.Line390 + YP.Line391 + YP.Line392 + YP.Line395 + YP.Line398 + YP.Line398_1;
            FCM();
            YP.Line401 = YP.Line400 + YP.Line400_1;
            YP.Line406 = YP.Line399;
            YP.Line413 = Sub(YP.Line401, YP.Line406);
            WMM();
            HCM();
            YP.Line415 = DolMultiply(YP.Line166, IP) + BCM(YP.Line167, RP);
            YP.Line422 = GetMultiValue(VP.RL26, global::A.FI.M(14087));
            ProcessLine424();
            YP.Line425 = YP.Line414 + YP.Line415 + YP.Line422 + YP.Line424;
            YP.Line430 = YP.Line413 - YP.Line425;

            // After the final Line430 is known, Line431 is zeroed when OP holds and Line430 is
            // negative, and also whenever IsQcMaried is false.
            if (OP && YP.Line430 < 0d)
                YP.Line431 = 0d;
            else if (!IsQcMaried)
                YP.Line431 = 0d;

            IMM();
            // Line438 gets DP only when Line437 holds a non-empty value and the YP flag is
            // unchecked; otherwise it is 0.
            if (!YP.IsLine437Null() && YP.Line437.Length != 0 && !IsChecked(YP, global::A.FI.M(22528)))
                YP.Line438 = DP;
            else
                YP.Line438 = 0d;

            YP.Line439 = GetValue(global::A.FI.M(19588), global::A.FI.M(4000)) + GetValue(global::A.FI.M(19588), global::A.FI.M(12053));
            YP.Line441 = GetMultiValue(VP.RL19, "H") + GetMultiValue(VP.RL19, global::A.FI.M(14087)) + GetMultiValue(VP.RL19, global::A.FI.M(14098)) + GetMultiValue(VP.RL19, global::A.FI.M(15212));
            YP.Line443 = YP.Line443_1 + YP.Line443_2 + YP.Line443_3 + YP.Line443_4 + YP.Line443_5 + YP.Line443_6;
            YP.Line442 = VCM;
            // Line445 is reset first, so it keeps a value only when Line98 is below BR.
            YP.Line445 = 0d;
            if (YP.Line98 < BR)
                YP.Line445 = GetValue(global::A.FI.M(22547), global::A.FI.M(22558));
            HMM();
            OMM();
            YP.Line447 = ZP.Line98;
            SCM();
            YP.Line450 = YP.Line432 + YP.Line438 + YP.Line439 + YP.Line441 + YP.Line443 + YP.Line445 + YP.Line446 + YP.Line448 + YP.Line447;
            YP.Line451 = GetMultiValue(engMgr.DataCache.RL1, global::A.FI.M(4914)) + GetMultiValue(VP.RL2, global::A.FI.M(21352)) + GetMultiValue(VP.RL6, global::A.FI.M(1126)) + GetMultiValue(VP.RL25, global::A.FI.M(1152)) + GetMultiValue(engMgr.DataCache.UserT4E, global::A.FI.M(4435)) + GetMultiValue(engMgr.DataCache.UserT4AOAS, global::A.FI.M(4435));
            YP.Line451_2 = Sub(YP.Line451, YP.Line451_1);
            // KCM runs only when both netfile values are nonzero.
            if (Nzero(Netfile.L5549) && Nzero(Netfile.L5548))
                KCM();
            YP.Line454 = userTaxResult.Line438;
            GCM();
            LMM();
            YP.Line456 = AP.Line90;
            VMM();
            CalculateVD358();
            YP.Line462 = OCM;
            YP.Line465 = YP.Line451_2 + YP.Line451_3 + YP.Line452 + YP.Line453 + YP.Line454 + YP.Line455 + YP.Line456 + YP.Line457 + YP.Line458 + YP.Line459 + YP.Line462;
            XCM();
            YP.Line468 = YP.Line465 + YP.Line466;
            YP.Line470 = YP.Line450 - YP.Line468;

            // While loading, the balance lines from 474 to 481 keep their stored values and are
            // not split again.
            if (!engMgr.Loading)
            {
                // A negative Line470 is moved to Line474 as a positive amount. Line476 is capped
                // at it, and the rest goes to Line478. For example, Line470 of -1200 with Line476
                // of 1500 gives 474 = 1200, 476 = 1200 and 478 = 0. Line480 copies Line478 only
                // when the flag is checked and Line478 is at most 3000.
                if (YP.Line470 < 0d)
                {
                    YP.Line475 = 0d;
                    YP.Line479 = 0d;
                    YP.Line481 = 0d;
                    YP.Line474 = -YP.Line470;
                    if (YP.Line476 > YP.Line474)
                        YP.Line476 = YP.Line474;
                    YP.Line478 = Sub(YP.Line474, YP.Line476);
                    if (IsChecked(YP, global::A.FI.M(22573)) && YP.Line478 <= 3000d)
                        YP.Line480 = YP.Line478;
                    else
                        YP.Line480 = 0d;
                }
                else
                {
                    YP.Line474 = 0d;
                    YP.Line476 = 0d;
                    YP.Line478 = 0d;
                    YP.Line480 = 0d;
                    YP.Line474 = YP.Line478 = 0d;
                    // A zero or positive balance goes to Line475 instead. Line477 is capped at it,
                    // and Line479 is the remainder; for example, 900 with Line477 of 1000 gives
                    // 477 = 900 and 479 = 0.
                    YP.Line475 = YP.Line470;
                    if (YP.Line477 > YP.Line475)
                        YP.Line477 = YP.Line475;
                    YP.Line479 = Sub(YP.Line475, YP.Line477);
                }
            }
        }

        #endregion TP-1 Return

        #region Net Income

        /// <summary>
        /// Builds the total-income sum Line199 from lines set earlier in ProcessP428, plus Line154
        /// and Line164 set here. It then fills the deduction lines and leaves net income in Line275
        /// through ProcessDeductions.
        /// </summary>
        private void ProcessNetIncome(double line105)
        {
            TaxQCDataRep.QC_NETFILERow netfileRow = VP.QC_NETFILE.Rows[0] as TaxQCDataRep.QC_NETFILERow;

            YP.Line154 = Line154Amount;
            KMM();
            YP.Line164 = GetValue(global::A.FI.M(13925), global::A.FI.M(3610));

            // line105 comes from the caller rather than YP.Line105, so both passes add the same
            // figure.
            YP.Line199 = YP.Line101 + line105 + YP.Line107 + YP.Line110 + YP.Line111 + YP.Line114 + YP.Line119 + YP.Line122 + YP.Line123 + YP.Line128 + YP.Line130 + YP.Line136 + YP.Line139 + YP.Line142 + YP.Line147 + YP.Line148 + YP.Line154 + YP.Line164;

            YP.Line201 = Line201Amount;

            YP.Line205_1 = GetMultiValue(engMgr.DataCache.RL1, "S");
            YP.Line205 = YP.Line205_1 + YP.Line205_2;
            YP.Line207 = Line207Amount;
            YP.Line214 = GetValue(engMgr.DataCache.UserSchedule7, "F"); // User Table Schedule7
            YP.Line212 = GetValue(engMgr.DataCache.UserSchedule7, "D") + GetValue(engMgr.DataCache.UserSchedule7, "E"); // User Table Schedule7
            WCM();
            YP.Line225 = XP.L225_5;
            YP.Line231_1 = GetMultiValue(VP.RL15, global::A.FI.M(3645));
            YP.Line231 = YP.Line231_1 + YP.Line231_2 + YP.Line231_3;
            ProcessTP232_1();
            // Line236 is zeroed before the deduction sum, so in these passes it adds nothing to
            // Line254.
            YP.Line236 = 0d;
            // ProcessDeductions runs before and after QZ, so the second run recomputes Line254,
            // Line256 and Line275 from whatever QZ leaves.
            ProcessDeductions(netfileRow);
            QZ();
            ProcessDeductions(netfileRow);
        }

        private void ProcessDeductions(TaxQCDataRep.QC_NETFILERow netfileRow)
        {
            YP.Line241_1 = userNetIncome.Line224;
            // Line241 is the user's Line224 plus Line241_2, less the netfile Line241_3.
            YP.Line241 = Sub(YP.Line241_1 + YP.Line241_2, netfileRow.Line241_3);
            MWM();
            DCM();
            YP.Line248 = GetValue(global::A.FI.M(19588), global::A.FI.M(5981)) + XP.L445_37;
            GMM();
            YP.Line246 = Line246Amount;
            YP.Line250 = Line250Amount;
            TMM();
            YP.Line254 = YP.Line201 + YP.Line205 + YP.Line207 + YP.Line214 + YP.Line225 + YP.Line228 + YP.Line231 + YP.Line234 + YP.Line236 + YP.Line241 + YP.Line245 + YP.Line246 + YP.Line248 + YP.Line250 + YP.Line252;
            // Line256 is total income less total deductions, and Line275 adds Line260 to it.
            YP.Line256 = Sub(YP.Line199, YP.Line254);
            YP.Line275 = YP.Line256 + YP.Line260;
        }

        #endregion Net Income

        #region Information Property

        /// <summary>
        /// Reading this property writes the TP_D297 row and sets YP.Line296, besides returning the
        /// row's total.
        /// </summary>
        private double Line297Amount
        {
            get
            {
                TaxQCDataRep.TP_D297Row rowD297 = VP.TP_D297.Rows[0] as TaxQCDataRep.TP_D297Row;
                double line178 = 0;
                rowD297.Line1 = userTaxableIncome.Line248;
                // Line2_1 is half of the user's Line249; for example, 800 gives 400.
                rowD297.Line2_1 = DolMultiply(userTaxableIncome.Line249, 0.5);
                rowD297.Line2_2 = GetValue(VP.TP1129, "E");
                rowD297.Line2 = rowD297.Line2_1 + rowD297.Line2_2 + rowD297.Line2_3 + rowD297.Line2_4;
                ICM();
                rowD297.Line12 = userTaxableIncome.Line256_2 + userTaxableIncome.Line256_5 + userTaxableIncome.Line256_7;
                rowD297.Line16 = XP.L297_7;

                line178 = rowD297.Line1 + rowD297.Line2 + rowD297.Line3 + rowD297.Line4 + rowD297.Line5 + rowD297.Line6 + rowD297.Line7 + rowD297.Line8 + rowD297.Line9 + rowD297.Line12 + rowD297.Line13 + rowD297.Line14 + rowD297.Line15 + rowD297.Line16 + rowD297.Line17 + rowD297.Line18 + rowD297.Line19 + rowD297.Line20 + rowD297.Line22 + rowD297.Line23 + rowD297.Line24 + rowD297.Line25 + rowD297.Other;

                // Line296 is the number of the single nonzero row line, 88 when two or more are
                // nonzero, or 0 when none is. A nonzero Other amount forces 88 even when no other
                // line is set.
                int code = SelectLineCode(0, rowD297.Line1, 1, 88);
                code = SelectLineCode(code, rowD297.Line2, 2, 88);
                code = SelectLineCode(code, rowD297.Line3, 3, 88);
                code = SelectLineCode(code, rowD297.Line4, 4, 88);
                code = SelectLineCode(code, rowD297.Line5, 5, 88);
                code = SelectLineCode(code, rowD297.Line6, 6, 88);
                code = SelectLineCode(code, rowD297.Line7, 7, 88);
                code = SelectLineCode(code, rowD297.Line8, 8, 88);
                code = SelectLineCode(code, rowD297.Line9, 9, 88);
                code = SelectLineCode(code, rowD297.Line12, 12, 88);
                code = SelectLineCode(code, rowD297.Line13, 13, 88);
                code = SelectLineCode(code, rowD297.Line14, 14, 88);
                code = SelectLineCode(code, rowD297.Line15, 15, 88);
                code = SelectLineCode(code, rowD297.Line16, 16, 88);
                code = SelectLineCode(code, rowD297.Line17, 17, 88);
                code = SelectLineCode(code, rowD297.Line18, 18, 88);
                code = SelectLineCode(code, rowD297.Line19, 19, 88);
                code = SelectLineCode(code, rowD297.Line20, 20, 88);
                code = SelectLineCode(code, rowD297.Line22, 22, 88);
                code = SelectLineCode(code, rowD297.Line23, 23, 88);
                code = SelectLineCode(code, rowD297.Line24, 24, 88);
                code = SelectLineCode(code, rowD297.Line25, 25, 88);
                if (Nzero(rowD297.Other))
                    code = 88;
                YP.Line296 = code;

                return line178;
            }
        }

        /// <summary>
        /// Sums LineA only over RL1 slips whose LineB is zero in dollars and whose LineA equals the
        /// sum of lines J, K, L, P, V and W. For example, A = 500 with J = 300 and K = 200 counts,
        /// while A = 500 with J = 300 alone does not.
        /// </summary>
        private double Line102_1Amount
        {
            get
            {
                double tl = 0D;

                foreach (TaxDataRep.RL1Row rl1Row in engMgr.DataCache.RL1.Rows)
                    if (ZeroDol(rl1Row.LineB))
                        if (DblEqual(rl1Row.LineA, rl1Row.LineJ + rl1Row.LineK + rl1Row.LineL + rl1Row.LineP + rl1Row.LineV + rl1Row.LineW))
                            tl += rl1Row.LineA;
                return tl;
            }
        }

        private int GetLine249Code(TaxQCDataRep.TP_D250Row rowD250)
        {
            // L10 is not checked directly because Line250Amount folds it into L16, so an L10
            // amount shows up as code 16.
            int code = SelectLineCode(0, rowD250.L03, 3, 77);
            code = SelectLineCode(code, rowD250.L04, 4, 77);
            code = SelectLineCode(code, rowD250.L05, 5, 77);
            code = SelectLineCode(code, rowD250.L06, 6, 77);
            code = SelectLineCode(code, rowD250.L07, 7, 77);
            code = SelectLineCode(code, rowD250.L08, 8, 77);
            code = SelectLineCode(code, rowD250.L09, 9, 77);
            code = SelectLineCode(code, rowD250.L11, 11, 77);
            code = SelectLineCode(code, rowD250.L12, 12, 77);
            code = SelectLineCode(code, rowD250.L14, 14, 77);
            code = SelectLineCode(code, rowD250.L15, 15, 77);
            code = SelectLineCode(code, rowD250.L16, 16, 77);
            return code;
        }

        private int SelectLineCode(int code, double amount, int line, int multipleCode)
        {
            if (!Nzero(amount))
                return code;
            return code != 0 ? multipleCode : line;
        }

        /// <summary>
        /// Five fields are refreshed from slips. The other eleven of the sixteen summed fields keep
        /// whatever the row already holds, and Line276Amount later reads L014 and L017 from this
        /// row.
        /// </summary>
        private double Line246Amount
        {
            get
            {
                TaxQCDataRep.TP_D246Row rowD246 = VP.TP_D246.Rows[0] as TaxQCDataRep.TP_D246Row;
                rowD246.L011 = GetMultiValue(engMgr.DataCache.UserT4AOAS, "O");
                rowD246.L012 = GetMultiValue(VP.RL5, "A");
                rowD246.L0111 = GetMultiValue(engMgr.DataCache.UserT4E, "Q");
                rowD246.L0113 = GetMultiValue(VP.RL5, "C");
                rowD246.L0114 = GetMultiValue(VP.RL6, "S");
                return rowD246.L011 + rowD246.L012 + rowD246.L013 + rowD246.L014 + rowD246.L015 + rowD246.L016 + rowD246.L017 + rowD246.L018 + rowD246.L019 + rowD246.L0110 + rowD246.L0111 + rowD246.L0112 + rowD246.L0113 + rowD246.L0114 + rowD246.L0115 + rowD246.L0116;
            }
        }

        /// <summary>
        /// Besides returning the total, the getter writes the TP_D250 row and sets YP.Line249 from
        /// it. L10 enters the sum only through L16, so it is not counted twice.
        /// </summary>
        private double Line250Amount
        {
            get
            {
                TaxQCDataRep.TP_D250Row taxD250 = VP.TP_D250.Rows[0] as TaxQCDataRep.TP_D250Row;

                taxD250.L03 = userNetIncome.Line235;
                taxD250.L04 = GetValue(global::A.FI.M(4744), global::A.FI.M(4037));
                taxD250.L05 = GetMultiValue(VP.RL2, "E");
                taxD250.L06 = userNetIncome.Line232_10;
                taxD250.L08 = taxD250.L081 + taxD250.L082 + taxD250.L083 + taxD250.L084;
                taxD250.L10 = GetMultiValue(VP.RL20, "H");
                taxD250.L16 = taxD250.L161 + taxD250.L162 + taxD250.L10;

                YP.Line249 = GetLine249Code(taxD250);

                return taxD250.L03 + taxD250.L04 + taxD250.L05 + taxD250.L06 + taxD250.L07 + taxD250.L08 + taxD250.L09 + taxD250.L11 + taxD250.L12 + taxD250.L14 + taxD250.L15 + taxD250.L16;
            }
        }

        /// <summary>
        /// The total is taken from the TP_D276 lines once they are refreshed, as Line277 is.
        /// </summary>
        private double Line276Amount
        {
            get
            {
                double tl = 0D;

                // Line2, Line3 and Line4 come from the TP_D246 and TP_D250 rows as the
                // Line246Amount and Line250Amount getters last left them.
                TaxQCDataRep.TP_D276Row rowD276 = VP.TP_D276.Rows[0] as TaxQCDataRep.TP_D276Row;
                TaxQCDataRep.TP_D250Row rowD250 = VP.TP_D250.Rows[0] as TaxQCDataRep.TP_D250Row;
                TaxQCDataRep.TP_D246Row rowD246 = VP.TP_D246.Rows[0] as TaxQCDataRep.TP_D246Row;

                rowD276.Line1 = GetMultiValue(VP.RL5, "E");
                rowD276.Line2 = rowD246.L014;
                rowD276.Line3 = rowD246.L017;
                rowD276.Line4 = rowD250.L12;
                rowD276.Line9 = GetValue(VP.TP_N, "F");
                tl = rowD276.Line1 + rowD276.Line2 + rowD276.Line3 + rowD276.Line4 + rowD276.Line5 + rowD276.Line6 + rowD276.Line7 + rowD276.Line9;

                // Line277 follows the same rule as the other codes: a single nonzero line gives
                // its number, two or more give 28, and none gives 0.
                int code = SelectLineCode(0, rowD276.Line1, 1, 28);
                code = SelectLineCode(code, rowD276.Line2, 2, 28);
                code = SelectLineCode(code, rowD276.Line3, 3, 28);
                code = SelectLineCode(code, rowD276.Line4, 4, 28);
                code = SelectLineCode(code, rowD276.Line5, 5, 28);
                code = SelectLineCode(code, rowD276.Line6, 6, 28);
                code = SelectLineCode(code, rowD276.Line7, 7, 28);
                code = SelectLineCode(code, rowD276.Line9, 9, 28);
                YP.Line277 = code;
                return tl;
            }
        }

        #endregion Information Property

        #region Line 424 and Line 142

        /// <summary>
        /// RL10 rows with LineG above 1 count toward the enhanced amount; every other row adds its
        /// LineA1 and LineA2 to the regular amount, with nulls taken as zero. Each amount is capped
        /// at 5000. Their combined total is also held to 5000 by cutting the regular amount first.
        /// </summary>
        private void ProcessLine424()
        {
            double regularAmount = 0d;
            double enhancedAmount = 0d;
            DataTable rl10 = VP.RL10;

            for (int index = 0; index < rl10.Rows.Count; index++)
            {
                TaxQCDataRep.RL10Row rl10Row = rl10.Rows[index] as TaxQCDataRep.RL10Row;
                double lineG = rl10Row.IsLineGNull() ? 0d : rl10Row.LineG;
                if (lineG > 1d)
                {
                    enhancedAmount += lineG;
                }
                else
                {
                    regularAmount += rl10Row.IsLineA1Null() ? 0d : rl10Row.LineA1;
                    regularAmount += rl10Row.IsLineA2Null() ? 0d : rl10Row.LineA2;
                }
            }

            if (enhancedAmount > 5000d)
                enhancedAmount = 5000d;
            if (regularAmount > 5000d)
                regularAmount = 5000d;
            // For example, enhanced 3000 and regular 4000 exceed 5000 together, so regular becomes
            // 2000. The credit is then 2000 × 0.15 + 3000 × 0.25 = 300 + 750 = 1050.
            if (regularAmount + enhancedAmount > 5000d)
                regularAmount = Sub(5000d, enhancedAmount);

            YP.Line424 = DolMultiply(regularAmount, 0.15) + DolMultiply(enhancedAmount, 0.25);
            if (YP.Line424 > 1250d)
                YP.Line424 = 1250d;
        }

        /// <summary>
        /// L142_5 can come out negative; ProcessP428 turns that into a Line142 of 0.
        /// </summary>
        private void ProcessLine142Worksheet()
        {
            XP.L142_1 = userIncome.Line128;
            XP.L142_4 = XP.L142_2 + XP.L142_3;
            XP.L142_5 = XP.L142_1 - XP.L142_4;
        }

        #endregion Line 424 and Line 142
    }
}
