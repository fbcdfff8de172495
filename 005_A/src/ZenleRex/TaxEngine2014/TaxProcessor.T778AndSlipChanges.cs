/*
 * Recalculates several return forms held as typed rows in engMgr.DataCache and the Netfile row:
 * the T778 part B, C and D amounts, married-status lines, moving-expense rows, the T5004 total, T5
 * header boxes, Quebec forms, the RC71 figures, adjustment rows and the user's name, address and
 * phone fields. Most methods fetch their row by the shared rowId, overwrite computed columns in
 * place and push results to other tables through SetValue or SetData. On linked returns, values
 * are read from or written to the spouse's engine through spouseEngMgr. Some steps rerun
 * processT3wp, processT3j or recalc, and the slip-change handlers are empty virtual hooks for
 * derived processors.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace ZenleRex.TaxEngine2014
{
    public abstract partial class TaxProcessor : T5013ProcessorBase
    {
        #region Mark
        #region Process T778
        /// <summary>
        /// Fills the T778 row for rowId in three stages. If the spouse has the lower net income,
        /// this side is married for T778, no A1 box is checked and the return is not loading, part
        /// B is wiped. Otherwise part B is rebuilt from the dependant list and the expenses, and
        /// part C is filled when a box is checked. Part D runs only when LineB6 equals LineB7 and
        /// Schedule11 provbox1 is nonzero. UserInfo.LineB9 can be written up to three times, with
        /// LineB9, LineC14 and LineD25 in that order, and the last write stands.
        /// </summary>
        private void ProcessT778()
        {
            // The as cast gives null when the row at rowId is not a UserT778Row, and the method
            // then returns with nothing changed.
            TaxDataRep.UserT778Row rowT778 = engMgr.DataCache.UserT778.Rows[rowId] as TaxDataRep.UserT778Row;
            if (rowT778 == null)
                return;

            bool recalculate = false;
            // The two lines are summed to give this side's net income for the lower-income
            // comparison below.
            double userNetIncomeLine = userNetIncome.Line236 + userNetIncome.Line214;
            double spouceNetIncomeLine = userInfo.SpouceNetIncome;

            // On linked returns the spouse engine's Line236_2 is added on top of the
            // SpouceNetIncome typed on this side.
            if (engMgr.IsLinkedReturns) 
                spouceNetIncomeLine += spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserNetIncome, TaxDataRep.UserNetIncome.Line236_2Column.ColumnName);

            Boolean theSpouceLower = false;

            // A tie on income is broken by SIN. For example, 40000 against 40000 with the greater
            // SIN on this side sets theSpouceLower to true.
            if (spouceNetIncomeLine < userNetIncomeLine)
                theSpouceLower = true;
            else if (spouceNetIncomeLine == userNetIncomeLine)
            {
                if (userInfo.SIN > userInfo.SpouseSIN)
                    theSpouceLower = true;
            }

            // LineD21_1 is set before either branch, so part D's LineD21 at the end always sees
            // this side's income plus Line235, even when part B is wiped.
            rowT778.LineD21_1 = userNetIncomeLine + userNetIncome.Line235;

            // Any one of the six A1 boxes checked counts as infirm. This flag keeps part B from
            // being wiped and switches on part C below.
            Boolean infirm = IsChecked(rowT778, TaxDataRep.UserT778.LineA1_01Column.ColumnName) ||
                             IsChecked(rowT778, TaxDataRep.UserT778.LineA1_11Column.ColumnName) ||
                             IsChecked(rowT778, TaxDataRep.UserT778.LineA1_21Column.ColumnName) ||
                             IsChecked(rowT778, TaxDataRep.UserT778.LineA1_31Column.ColumnName) ||
                             IsChecked(rowT778, TaxDataRep.UserT778.LineA1_41Column.ColumnName) ||
                             IsChecked(rowT778, TaxDataRep.UserT778.LineA1_51Column.ColumnName);

            // The credit flag is the opposite of theSpouceLower, so on an income tie it follows
            // the SIN comparison above.
            ClaimingT778Credit = !theSpouceLower;

            // exp6 starts at 0. The wipe branch leaves it there, and the other branch refills it
            // from DependExp.
            rowT778.exp6 = 0;

            // Each expense row's board value above 52 is reset to 0 and an error is reported.
            // Values up to 52 and null values are left alone.
            foreach (DataRow r in engMgr.DataCache.DependExp.Rows)
            {
                TaxDataRep.DependExpRow aT778Row = r as TaxDataRep.DependExpRow;

                if (!aT778Row.IsboardNull())
                {
                    if (aT778Row.board > 52)
                    {
                        aT778Row.board = 0;
                        engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.Min_To_Max, "月份", "Exceeds the maximum number!");
                    }
                }
            }

            // engMgr.Loading keeps the wipe from running while a return is being loaded, so stored
            // part B values survive loading.
            if (IsMariedForT778 && theSpouceLower && !infirm && !engMgr.Loading)
            {
                // recalculate makes part D below use LineC14 and LineD22 instead of LineB9.
                recalculate = true;

                foreach (DataColumn dc in engMgr.DataCache.UserT778.Columns)
                {
                    // This clears every part B column (whose name starts as LineB9's does, with
                    // "LineB"), except LineB10 and LineB22. LineB9 and LineB6_1 are both cleared.
                    if ((dc.ColumnName.Length >= 5 &&
                        (dc.ColumnName.Substring(0, 5).Equals(TaxDataRep.UserT778.LineB9Column.ColumnName.Substring(0, 5)) &&
                        !(dc.ColumnName.Equals(TaxDataRep.UserT778.LineB10Column.ColumnName) ||
                        dc.ColumnName.Equals(TaxDataRep.UserT778.LineB22Column.ColumnName)))))
                    {
                        // The runtime type of the cell value decides the reset: a String cell
                        // becomes empty, and anything else, DBNull included, becomes 0.
                        if (rowT778[dc.ColumnName].GetType().Equals(typeof(String)))
                            rowT778[dc.ColumnName] = String.Empty;
                        else
                            rowT778[dc.ColumnName] = 0;
                    }
                }

                // The dependant counts and their Netfile amounts are zeroed too, to match the
                // cleared part B.
                Netfile.L9971 = Netfile.L9972 = Netfile.L9903 = rowT778.LineB2_2 = rowT778.LineB3_1 = rowT778.LineB1_1 = 0;

                // LineB9 was cleared by the loop above, so this pushes 0 to UserInfo.LineB9.
                SetValue(TaxDataRep.UserInfo.TableName, TaxDataRep.UserInfo.LineB9Column.ColumnName, rowT778.LineB9);
            }
            else
            {
                // Counters and their Netfile amounts are reset before the loop below increments
                // them, so repeated runs do not add up.
                rowT778.LineB2_2 = rowT778.LineB3_1 = rowT778.LineB1_1 = 0;
                Netfile.L9971 = Netfile.L9972 = Netfile.L9903 = 0;

                try
                {
                    // Any exception inside the loop is swallowed by the catch below. That ends the
                    // loop and keeps the counts gathered so far.
                    foreach (DataRow m in engMgr.DataCache.Dependant.Rows)
                    {
                        TaxDataRep.DependantRow aDownRow = m as TaxDataRep.DependantRow;
                        // A dependant without a birth date or a first name is skipped, since the
                        // age and the DependExp lookup need them.
                        if (m == null || aDownRow.IsdobNull() || aDownRow.IsfnameNull())
                            continue;
                        string dob = aDownRow.dob;
                        // This dependant's amount comes from DependExp keyed by first name. It is
                        // added to whichever Netfile line the dependant is counted under.
                        double downValue = DependExp(aDownRow.fname);

                        if (dob.Length != 0)
                        {
                            // Only the first four characters are read as the birth year. A value
                            // starting "2009" gives dobY 2009 and age TAX_YEAR minus 2009, while a
                            // shorter or non-numeric start skips the dependant.
                            if (dob.Length < 4 || !int.TryParse(dob.Substring(0, 4), out int dobY))
                            {
                                continue;
                            }
                            int age = TaxEngineManager.TAX_YEAR - dobY;

                            // A dependant marked infirm "Y" and born no later than TAX_YEAR is
                            // counted in LineB2_2 only when relat is null or IsNS accepts it. The
                            // continue keeps it out of the age groups below in either case.
                            if (dobY <= TaxEngineManager.TAX_YEAR)
                            {
                                if (!aDownRow.IsinfirmNull() && aDownRow.infirm.Equals("Y"))
                                {
                                    if (aDownRow.IsrelatNull() || IsNS(aDownRow.relat))
                                    {
                                        rowT778.LineB2_2++;
                                        Netfile.L9972 += downValue;
                                    }

                                    continue;
                                }
                            }

                            // Age 6 or under is counted with no relat check. A birth year after
                            // TAX_YEAR gives a negative age and also lands here.
                            if (age <= 6)
                            {
                                rowT778.LineB1_1++;
                                Netfile.L9903 += downValue;
                            }
                            else if ((age <= 16 && age > 6) ||
                                     (age <= 17 && !aDownRow.IsinfirmNull() && aDownRow.infirm.Equals("N")))  
                            {
                                if (aDownRow.IsrelatNull() || IsNS(aDownRow.relat))
                                {
                                    rowT778.LineB3_1++;
                                    Netfile.L9971 += downValue;
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }

                // get subtotal for Line6795 amount
                double subTotalAmount = 0;
                // The overload with a null name and an out argument gives the total that fills
                // L6795, LineB5 and exp6, plus the subtotal written to L6794.
                rowT778.L6795 = rowT778.LineB5 = rowT778.exp6 = DependExp(null, out subTotalAmount);
                rowT778.L6794 = subTotalAmount;

                // For Quebec the same expense total is copied into Line1005 of the QC1026 table.
                if (ProvSymbol.Equals("QC"))
                    engMgr.SetData(TaxDataRep.UserQC1026.TableName, TaxDataRep.UserQC1026.Line1005Column.ColumnName, rowT778.LineB5);

                // With no expenses every count is zeroed, which also makes LineB1, LineB3 and
                // Line6796 below 0.
                if (Zero(rowT778.exp6))
                {
                    rowT778.LineB1_1 = 0;
                    rowT778.LineB2_2 = 0;
                    rowT778.LineB3_1 = 0;
                }

                // Each count is multiplied by its fixed amount and the results are summed. For
                // example, counts of 2, 1 and 1 in B1_1, B2_2 and B3_1 give 14000, 10000 and 4000,
                // so LineB4 is 28000.
                rowT778.LineB1 = rowT778.LineB1_1 * 7000.0;
                rowT778.Line6796 = rowT778.LineB2_2 * 10000.0;
                rowT778.LineB3 = rowT778.LineB3_1 * 4000.0;
                rowT778.LineB4 = rowT778.LineB1 + rowT778.LineB3 + rowT778.Line6796;

                TaxDataRep.UserT1Line130Row t1Line130 = engMgr.DataCache.UserT1Line130.Rows[rowId] as TaxDataRep.UserT1Line130Row;

                // LineB6_2 adds the listed income lines, the T4A box18 total over all rows and the
                // T1Line130 L105_T. A T1Line130 row is expected at rowId.
                rowT778.LineB6_2 = userIncome.Line101 + userIncome.Line104 
                    + GetMultiValue(engMgr.DataCache.UserT4A, TaxDataRep.UserT4A.box18Column.ColumnName) + t1Line130.L105_T + userIncome.Line152;

                // Each of these five lines is added only when positive, so a loss on one of them
                // does not lower LineB6_2.
                if (userIncome.Line135 > 0)
                    rowT778.LineB6_2 += userIncome.Line135;

                if (userIncome.Line137 > 0)
                    rowT778.LineB6_2 += userIncome.Line137;

                if (userIncome.Line139 > 0)
                    rowT778.LineB6_2 += userIncome.Line139;

                if (userIncome.Line141 > 0)
                    rowT778.LineB6_2 += userIncome.Line141;

                if (userIncome.Line143 > 0)
                    rowT778.LineB6_2 += userIncome.Line143;

                rowT778.LineB6_1 = rowT778.LineB6_2 + rowT778.LineB6_3;
                // LineB6 is two thirds of LineB6_1, so 30000 gives 20000.
                rowT778.LineB6 = rowT778.LineB6_1 * 2.0 / 3.0;

                // LineB7 is the smallest of LineB4, LineB5 and LineB6. With 28000, 9000 and 20000
                // it is 9000.
                double targetVal = rowT778.LineB4;

                if (targetVal > rowT778.LineB5)
                    targetVal = rowT778.LineB5;

                if (targetVal > rowT778.LineB6)
                    targetVal = rowT778.LineB6;

                rowT778.LineB7 = targetVal;

                // LineB8 is taken from the spouse only for the higher-income side of linked
                // returns. In every other case it is 0.
                if (engMgr.IsLinkedReturns && !theSpouceLower)
                {
                    // The spouse engine's T778 row at the same rowId is read. The spouse's own A1
                    // boxes decide whether LineB8 takes the spouse's Line236_2 value.
                    TaxDataRep.UserT778Row spouceRowT778 = engMgr.SpouseEngineMgr.DataCache.UserT778.Rows[rowId] as TaxDataRep.UserT778Row;

                    Boolean thisInfirm = IsChecked(spouceRowT778, TaxDataRep.UserT778.LineA1_01Column.ColumnName) ||
                             IsChecked(spouceRowT778, TaxDataRep.UserT778.LineA1_11Column.ColumnName) ||
                             IsChecked(spouceRowT778, TaxDataRep.UserT778.LineA1_21Column.ColumnName) ||
                             IsChecked(spouceRowT778, TaxDataRep.UserT778.LineA1_31Column.ColumnName) ||
                             IsChecked(spouceRowT778, TaxDataRep.UserT778.LineA1_41Column.ColumnName) ||
                             IsChecked(spouceRowT778, TaxDataRep.UserT778.LineA1_51Column.ColumnName);

                    if (thisInfirm)
                        rowT778.LineB8 = spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserNetIncome, TaxDataRep.UserNetIncome.Line236_2Column.ColumnName);
                    else
                        rowT778.LineB8 = 0;
                }
                else
                {
                    rowT778.LineB8 = 0;
                }

                // LineB9 is LineB7 less LineB8, floored at 0, so 9000 less 12000 gives 0.
                targetVal = rowT778.LineB7 - rowT778.LineB8;
                rowT778.LineB9 = targetVal < 0 ? 0 : targetVal;

                // This first write of LineB9 to UserInfo is replaced further down when part C or
                // part D runs.
                SetValue(TaxDataRep.UserInfo.TableName, TaxDataRep.UserInfo.LineB9Column.ColumnName, rowT778.LineB9);

                // When this side is infirm, LineB8 and LineB9 are zeroed and part C takes over.
                // LineC10 is DolMultiply of LineB4 by 0.025, and LineC11 and LineC12 scale it by
                // their _1 entries, depending on which boxes are checked.
                if (infirm)
                {
                    rowT778.LineB9 = rowT778.LineB8 = 0;
                    recalculate = true;
                    rowT778.LineC4 = rowT778.LineB4;

                    rowT778.LineC10 = DolMultiply(rowT778.LineC4, 0.025);

                    // Box A1_01 alone drives LineC11, while any of the other five boxes drives
                    // LineC12, so both can be nonzero together.
                    if (IsChecked(rowT778, TaxDataRep.UserT778.LineA1_01Column.ColumnName))
                        rowT778.LineC11 = rowT778.LineC11_1 * rowT778.LineC10;
                    else
                        rowT778.LineC11 = 0;

                    if (IsChecked(rowT778, TaxDataRep.UserT778.LineA1_11Column.ColumnName) ||
                        IsChecked(rowT778, TaxDataRep.UserT778.LineA1_21Column.ColumnName) ||
                        IsChecked(rowT778, TaxDataRep.UserT778.LineA1_31Column.ColumnName) ||
                        IsChecked(rowT778, TaxDataRep.UserT778.LineA1_41Column.ColumnName) ||
                        IsChecked(rowT778, TaxDataRep.UserT778.LineA1_51Column.ColumnName))
                        rowT778.LineC12 = rowT778.LineC12_1 * rowT778.LineC10;
                    else
                        rowT778.LineC12 = 0;

                    rowT778.Line6798 = rowT778.LineC11 + rowT778.LineC12;
                    // LineC14 is the smaller of LineB7 and Line6798, and it replaces LineB9 in
                    // UserInfo.
                    rowT778.LineC14 = rowT778.LineB7 < rowT778.Line6798 ? rowT778.LineB7 : rowT778.Line6798;

                    SetValue(TaxDataRep.UserInfo.TableName, TaxDataRep.UserInfo.LineB9Column.ColumnName, rowT778.LineC14);
                }
                else
                    rowT778.LineC4 = rowT778.LineC10 = 0;
            }

            // processT3wp runs on every path here, after parts B and C and before part D.
            processT3wp();

            // Part D runs only when LineB6 equals LineB7, the smallest of the three limits. After
            // the wipe branch both are 0, so this test passes and only the Schedule11 check
            // decides.
            if (DblEqual(rowT778.LineB6, rowT778.LineB7))
            {
                if (Nzero(GetValue(engMgr.DataCache.UserSchedule11, TaxDataRep.UserSchedule11.provbox1Column.ColumnName)))
                {
                    // LineD15 is DolMultiply of LineB4 by 0.025. It is scaled by the LineD16_1 and
                    // LineD17_1 entries into LineD16 and LineD17, whose sum is Line6801.
                    rowT778.LineD15 = DolMultiply(rowT778.LineB4, 0.025);
                    rowT778.LineD16 = rowT778.LineD16_1 * rowT778.LineD15;
                    rowT778.LineD17 = rowT778.LineD17_1 * rowT778.LineD15;
                    rowT778.Line6801 = rowT778.LineD16 + rowT778.LineD17;

                    // When recalculate is set (the wipe branch or the infirm case), LineC14 is
                    // subtracted; otherwise LineB9 is.
                    if (recalculate)
                    {
                        rowT778.LineD19 = Sub(rowT778.LineB4, rowT778.LineC14);
                        rowT778.LineD20 = Sub(rowT778.LineB5, rowT778.LineC14);
                    }
                    else
                    {
                        rowT778.LineD19 = Sub(rowT778.LineB4, rowT778.LineB9);
                        rowT778.LineD20 = Sub(rowT778.LineB5, rowT778.LineB9);
                    }

                    // LineD21 is two thirds of the LineD21_1 figure set at the top of the method.
                    rowT778.LineD21 = DolMultiply(rowT778.LineD21_1, 2.0/3.0);

                    // LineD22 limits LineD23 only when recalculate is set. Otherwise it stays 0
                    // and the check below is skipped.
                    if (recalculate)
                        rowT778.LineD22 = rowT778.Line6798 - rowT778.LineB6;
                    else
                        rowT778.LineD22 = 0;

                    // LineD23 starts as Line6801 and is capped by LineD19, LineD20, LineD21 and,
                    // when recalculate is set, LineD22. It ends as the smallest of those.
                    rowT778.LineD23 = rowT778.Line6801;

                    if (rowT778.LineD23 > rowT778.LineD19)
                        rowT778.LineD23 = rowT778.LineD19;

                    if (rowT778.LineD23 > rowT778.LineD20)
                        rowT778.LineD23 = rowT778.LineD20;

                    if (rowT778.LineD23 > rowT778.LineD21)
                        rowT778.LineD23 = rowT778.LineD21;

                    if (recalculate)
                    {
                        if (rowT778.LineD23 > rowT778.LineD22)
                            rowT778.LineD23 = rowT778.LineD22;
                    }

                    // LineD24 takes the same part B or part C figure that LineD19 and LineD20
                    // subtracted.
                    if (recalculate)
                        rowT778.LineD24 = rowT778.LineC14;
                    else
                        rowT778.LineD24 = rowT778.LineB9;

                    rowT778.LineD25 = rowT778.LineD23 + rowT778.LineD24;

                    // LineD25 is the last value written to UserInfo.LineB9 on this path and is the
                    // one that stands.
                    SetValue(TaxDataRep.UserInfo.TableName, TaxDataRep.UserInfo.LineB9Column.ColumnName, rowT778.LineD25);
                }
            }
        }
        #endregion

        #region Handle Maried Checked
        /// <summary>
        /// Sets the married-related Netfile lines after InitMarriedStatus runs. It then keeps the
        /// farmer-exemption flag L5522 in step with its check box, rerunning T3 processing only
        /// when that flag changes.
        /// </summary>
        private void HandleMaried()
        {
            InitMarriedStatus();

            // An unmarried return has every spouse-related amount zeroed first, so L5230 below
            // works out to 0.
            if (IsMaried == false)
            {
                Netfile.L5230_2 = 0;
                Netfile.L5230_3 = 0;
                Netfile.L5230_1 = 0;
                Netfile.L5229 = 0;
                userInfo.SpouceUCCB = 0;
                userInfo.SpouceUCCR = 0;
            }

            // Half of each of L5230_2 and L5230_3 is taken, and L5230 is limited by L5230_1. For
            // example, 1000, 0 and 400 give halves of 500 and 0, the second branch and an L5230 of
            // 400. Halves of 100 and 150 with an L5230_1 of 400 give 250.
            double value00 = Netfile.L5230_2 * 0.5;
            double value01 = Netfile.L5230_3 * 0.5;

            Netfile.L5230 = 0;
            if (value00 <= 0 && value01 > 0)
            {
                if (value01 < Netfile.L5230_1)
                    Netfile.L5230 = value01;
                else
                    Netfile.L5230 = Netfile.L5230_1;
            }
            else if (value00 > 0 && value01 <= 0)
            {
                if (value00 < Netfile.L5230_1)
                    Netfile.L5230 = value00;
                else
                    Netfile.L5230 = Netfile.L5230_1;
            }
            else if (Netfile.L5230_1 <= (value00 + value01))
            {
                Netfile.L5230 = Netfile.L5230_1;
            }
            else
            {
                Netfile.L5230 = value00 + value01;
            }

            // When both halves are 0 or below, or L5230_1 is negative, the result can be 0 or
            // less, and it is raised to 0 here.
            if (Netfile.L5230 < 0)
                Netfile.L5230 = 0;

            // Both sides are cast to int, so fractions are dropped before comparing. A larger
            // L9913 is reset to 0 and reported.
            if ((int)Netfile.L9913 > (int)userNetIncome.Line221)
            {
                Netfile.L9913 = 0;
                engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.L9913);
            }

            // L5030 is 5 when Line02006 holds "F" and 0 for any other value.
            if (GetString(Netfile, TaxDataRep.NETFILE.Line02006Column.ColumnName).Equals("F"))  // Gender
                Netfile.L5030 = 5;
            else
                Netfile.L5030 = 0;

            if (IsMaried)
            {
                // L5529 here, and L5527 below, are 1 only for a married return whose matching
                // Netfile field is "Y".
                if (GetString(Netfile, TaxDataRep.NETFILE.L5033Column.ColumnName).Equals("Y"))
                {
                    Netfile.L5529 = 1;
                }
                else
                    Netfile.L5529 = 0;
            }
            else
                Netfile.L5529 = 0;

            if (IsMaried)
            {
                if (GetString(Netfile, TaxDataRep.NETFILE.L7210Column.ColumnName).Equals("Y"))
                {
                    Netfile.L5527 = 1;
                }
                else
                    Netfile.L5527 = 0;
            }
            else
                Netfile.L5527 = 0;

            // L5522 holds the previous state of the farmer check box. Turning the box on from 0
            // reruns processT3wp. Turning it off from 1 reruns processT3j, clears Line303 and then
            // reruns processT3wp. When the flag already matches, nothing is rerun.
            if (GetString(Netfile, TaxDataRep.NETFILE.FARMER_EXEMPTIONColumn.ColumnName).Equals("Y"))
            {
                if (Netfile.L5522 == 0)
                    processT3wp();

                Netfile.L5522 = 1;
            }
            else
            {
                if (Netfile.L5522 == 1)
                {
                    processT3j();
                    userFederalTax.Line303 = 0;
                    processT3wp();
                }
                Netfile.L5522 = 0;
            }
        }
        #endregion
        #endregion

        #region Handle Age 65
        /// <summary>
        /// Reruns processT3j and then processPensionAdjustment, in that order.
        /// </summary>
        private void HandleAge65PenFor()
        {
            processT3j();
            processPensionAdjustment();
        }
        #endregion

        #region Handle Moving Expenes
        /// <summary>
        /// Line219 is rebuilt from 0 as the sum of T1M_Row over every T1M row, so each row is also
        /// recalculated. recalc(false) then runs on the new total.
        /// </summary>
        protected virtual void ProcessMovingExpenses()
        {
            userNetIncome.Line219 = 0;
            int ix = engMgr.DataCache.T1M.Rows.Count;

            for (int i = 0; i < engMgr.DataCache.T1M.Rows.Count; i++)
            {
                userNetIncome.Line219 += T1M_Row(i);
            }

            recalc(false);
        }

        /// <summary>
        /// Fills one moving-expense row and returns its deductible amount. The row gets the user's
        /// name and a Dst3 computed from Dst1 and Dst2. A Dst3 under 40 zeroes Line18 and Line20
        /// and returns 0.
        /// </summary>
        private double T1M_Row(int rowIndex)
        {
            TaxDataRep.T1MRow theRow = engMgr.DataCache.T1M.Rows[rowIndex] as TaxDataRep.T1MRow;

            if (theRow == null)
                return 0;

            theRow.Fname = userInfo.FirstName;
            theRow.Lname = userInfo.LastName;
            theRow.Dst3 = Sub(theRow.Dst1, theRow.Dst2);

            if (theRow.Dst3 < 40)
            {
                theRow.Line20 = 0;
                theRow.Line18 = 0;
                return 0;
            }

            double lineVal = 0;

            // Columns are found by appending 1 through 15 to the Inc column name, so Line16 is the
            // sum of those fifteen columns for this row.
            for (int i = 1; i <= 15; i++)
                lineVal += GetValue(engMgr.DataCache.T1M, TaxDataRep.T1M.IncColumn.ColumnName + i, rowIndex);

            theRow.Line16 = lineVal;
            theRow.Line18 = Sub(theRow.Line16, theRow.Line17);
            // Line20 is Line18 capped at Line19, and Line21 keeps Line18 less Line19. With a
            // Line18 of 5000 and a Line19 of 3000, Line20 is 3000, and that is what this row adds
            // to Line219.
            theRow.Line20 = theRow.Line18;

            if (theRow.Line20 > theRow.Line19)
                theRow.Line20 = theRow.Line19;

            theRow.Line21 = Sub(theRow.Line18, theRow.Line19);

            return theRow.Line20;
        }
        #endregion

        #region Handle T5004
        /// <summary>
        /// Sets the tax year text on the T5004 row at rowId and totals its nine amounts into L6765.
        /// A row of another type is left untouched.
        /// </summary>
        private void ProcessT5004()
        {
            TaxDataRep.T5004Row row5004 = engMgr.DataCache.T5004.Rows[rowId] as TaxDataRep.T5004Row;
            if (row5004 == null)
                return;

            row5004.Year = taxYearText;
            row5004.L6765 = row5004.Amt1 + row5004.Amt2 + row5004.Amt3 + row5004.Amt4 + row5004.Amt5 + row5004.Amt6 +
                         row5004.Amt7 + row5004.Amt8 + row5004.Amt9;
        }
        #endregion

        #region Handle RL2/T5

        /// <summary>
        /// These handlers have empty bodies here, so a change to these slips does nothing in this
        /// class unless a derived processor overrides them.
        /// </summary>
        protected virtual void HandleRL2Update()
        {
            
        }

        protected virtual void HandleT4AChange()
        {
            
        }

        protected virtual void HandleT4EChange()
        {
            
        }

        protected virtual void HandleT4PSChange()
        {
        }

        protected virtual void HandleT5Change()
        {

        }

        protected virtual void HandleT3Change()
        {

        }

        protected virtual void HandleT5007Change()
        {

        }

        protected virtual void HandleT5008Change()
        {

        }

        protected virtual void HandleT5013Change()
        {

        }
        #endregion

        #region Handle T5 header
        /// <summary>
        /// Checks Line009 and Line011 on every UserT5 row, resetting a value over 12 to 0 and
        /// reporting an error. A cell that Convert.ToInt32 cannot convert throws, and the catch
        /// moves on to the next row, skipping any check left for that row.
        /// </summary>
        private void HandleT5Header()
        {
            DataTable t5 = engMgr.FindTable(TaxDataRep.UserT5.TableName);
            if (t5 == null)
                return;

            for (int ix=0; ix < t5.Rows.Count; ix++)
            {
                try
                {
                    if (System.Convert.ToInt32(t5.Rows[ix][TaxDataRep.UserT5.Line009Column.ColumnName]) > 12)
                    {
                        t5.Rows[ix][TaxDataRep.UserT5.Line009Column.ColumnName] = 0;
                        engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.Min_To_Max, "Box 14", "Exceeds the maximum number!");
                    }

                    if (System.Convert.ToInt32(t5.Rows[ix][TaxDataRep.UserT5.Line011Column.ColumnName]) > 12)
                    {
                        t5.Rows[ix][TaxDataRep.UserT5.Line011Column.ColumnName] = 0;
                        engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.Min_To_Max, "Box 14", "Exceeds the maximum number!");
                    }
                }
                catch (System.Exception)
                {
                }
            }
        }
        #endregion

        #region Handle QC1006
        /// <summary>
        /// Looks up the QC1006 processor for "exp0" and runs ProcessForm on it when one is
        /// registered.
        /// </summary>
        private void HandleQc1006()
        {
            TaxFormProcessor t2202Processor = engMgr.GetProcessor("exp0", (int) TaxForm.QC1006);
            if (t2202Processor != null)
            {
                String output = t2202Processor.ProcessForm();
                if (!String.IsNullOrEmpty(output))
                    return;
            }
        }
        #endregion

        #region Handle QC2013
        /// <summary>
        /// colName picks the QC2013 processor for the matching T4A column. When colName equals the
        /// UserInfo table name instead, each of the three processors whose T4A column totals more
        /// than 0 over all rows is run in turn.
        /// </summary>
        private void HandleQc2013(string colName)
        {
            if (colName.Equals(TaxDataRep.UserT4A.L23CColumn.ColumnName))
            {
                TaxFormProcessor t4aROE = engMgr.GetProcessor("exp0", (int)TaxForm.QC2013_1);
                if (t4aROE != null)
                {
                    String output = t4aROE.ProcessForm();
                    if (!String.IsNullOrEmpty(output))
                        return;
                }
            }
            else if (colName.Equals(TaxDataRep.UserT4A.L23DColumn.ColumnName))
            {
                TaxFormProcessor t4aPP = engMgr.GetProcessor("exp0", (int)TaxForm.QC2013_2);
                if (t4aPP != null)
                {
                    String output = t4aPP.ProcessForm();
                    if (!String.IsNullOrEmpty(output))
                        return;
                }
            }
            else if (colName.Equals(TaxDataRep.UserT4A.L23EColumn.ColumnName))
            {
                TaxFormProcessor t4aIIPR = engMgr.GetProcessor("exp0", (int)TaxForm.QC2013_3);
                if (t4aIIPR != null)
                {
                    String output = t4aIIPR.ProcessForm();
                    if (!String.IsNullOrEmpty(output))
                        return;
                }
            }
            else if (colName.Equals(TaxDataRep.UserInfo.TableName))
            {
                if (GetMultiValue(engMgr.DataCache.UserT4A, TaxDataRep.UserT4A.L23CColumn.ColumnName) > 0)
                {
                    TaxFormProcessor t4aROE = engMgr.GetProcessor("exp0", (int)TaxForm.QC2013_1);
                    if (t4aROE != null)
                    {
                        String output = t4aROE.ProcessForm();
                    }
                }
                if (GetMultiValue(engMgr.DataCache.UserT4A, TaxDataRep.UserT4A.L23DColumn.ColumnName) > 0)
                {
                    TaxFormProcessor t4aPP = engMgr.GetProcessor("exp0", (int)TaxForm.QC2013_2);
                    if (t4aPP != null)
                    {
                        String output = t4aPP.ProcessForm();
                    }
                }
                if (GetMultiValue(engMgr.DataCache.UserT4A, TaxDataRep.UserT4A.L23EColumn.ColumnName) > 0)
                {
                    TaxFormProcessor t4aIIPR = engMgr.GetProcessor("exp0", (int)TaxForm.QC2013_3);
                    if (t4aIIPR != null)
                    {
                        String output = t4aIIPR.ProcessForm();
                    }
                }
            }

            return;
        }
        #endregion

        #region Handle RC71
        /// <summary>
        /// Fills the RC71 row at rowId. Nothing is done without that row or without EfileSettings.
        /// </summary>
        private void ProcessRC71()
        {
            TaxDataRep.RC71Row rowRC71 = engMgr.DataCache.RC71.Rows[rowId] as TaxDataRep.RC71Row;
            if (rowRC71 == null || TaxApplication.EfileSettings == null)
                return;

            rowRC71.DiscNumb = TaxApplication.EfileSettings.DiscounterNumber;

            try
            {
                rowRC71.UserAddr1 = userInfo.IsStNameNull() ? String.Empty : userInfo.StName;
                // The postal code is split into its first three and next three characters. A code
                // too short for that throws, and the catch leaves UserAddr2 unset while keeping
                // UserAddr1.
                rowRC71.UserAddr2 = userInfo.City + " " + userInfo.ProvTerr + " " + userInfo.PostalCode.Substring(0, 3) + " " + userInfo.PostalCode.Substring(3, 3);
            }
            catch (Exception)
            {
            }

            double refund = userTaxResult.Line484;

            // Under 300, B1 is 85 percent of the refund, so 200 gives 170. From 300 up, B1 is
            // fixed at 255, which is 300 times 0.85, so the two cases meet at 300.
            if (refund < 300)
                rowRC71.B1 = refund * 0.85;
            else
                rowRC71.B1 = 255;

            rowRC71.B2 = Sub(refund, 300) * 0.95;
            rowRC71.B3 = rowRC71.B1 + rowRC71.B2;

            // With Apply checked, L6507 is raised to B3 when below it, except during loading, and
            // a larger amount already entered is kept. With Apply unchecked, L6507 is 0.
            if (IsChecked(rowRC71, TaxDataRep.RC71.ApplyColumn.ColumnName))
            {
                if (rowRC71.L6507 < rowRC71.B3 && !engMgr.Loading)
                    rowRC71.L6507 = rowRC71.B3;
            }
            else
                rowRC71.L6507 = 0;

            // D1, D2 and D4 are capped before summing; D3 is used as entered.
            if (rowRC71.D1 > 1.5)
                rowRC71.D1 = 1.5;

            if (rowRC71.D2 > 3.9)
                rowRC71.D2 = 3.9;

            if (rowRC71.D4 > 2.1)
                rowRC71.D4 = 2.1;

            rowRC71.D5 = rowRC71.D1 + rowRC71.D2 + rowRC71.D3 + rowRC71.D4;
            rowRC71.E = Sub(rowRC71.L6507, rowRC71.D5);
            rowRC71.F = Sub(refund, rowRC71.L6507);
        }
        #endregion

        #region Handle ADJ
        /// <summary>
        /// Builds the full name as last name then first name. It sets NewAmt on each adjustment row
        /// from OldAmt and Delta by the row's sign: "+" adds, "-" subtracts, and any other or null
        /// sign leaves NewAmt as it was. A T1ADJ row at rowId is expected.
        /// </summary>
        private void HandleAdj()
        {
            TaxDataRep.T1ADJRow rowADJ = engMgr.DataCache.T1ADJ.Rows[rowId] as TaxDataRep.T1ADJRow;

            rowADJ.FullName = userInfo.LastName + " " + userInfo.FirstName;

            foreach (DataRow row in engMgr.DataCache.T1ADJ_C.Rows)
            {
                TaxDataRep.T1ADJ_CRow subRow = row as TaxDataRep.T1ADJ_CRow;
                
                if (subRow == null)
                    continue;

                if (!subRow.IsAddMinusNull() && subRow.AddMinus.Equals("+"))
                    subRow.NewAmt = subRow.OldAmt + subRow.Delta;
                else if (!subRow.IsAddMinusNull() && subRow.AddMinus.Equals("-"))
                    subRow.NewAmt = subRow.OldAmt - subRow.Delta;
            }
        }
        #endregion

        #region Handle T90015
        /// <summary>
        /// Event handler that passes the changed table, column and row to process, but only while
        /// isActive is set.
        /// </summary>
        private void ProcessT90015Change(object sender, TaxEngineManager.ProcessColumnChangedEventArgs columnChangeEvent)
        {
            if (isActive)
            {
                process(columnChangeEvent.tableName, columnChangeEvent.columnName, columnChangeEvent.row);
            }
        }
        #endregion

        #region Hande ProcessUserInfo
        /// <summary>
        /// Recomputes derived user fields after the UserInfo column named by colName changes: the
        /// NB first nations check, name and address strings, the Quebec mailing line, linked-return
        /// spouse fields, RC71 and the phone split. Status update events fire only for the
        /// spouse-related and GST credit columns.
        /// </summary>
        protected virtual void processUserInfo(string colName)
        {
            InitMarriedStatus();

            if (ProvSymbol.Equals("NB"))
            {
                String nations = GetString(userInfo, TaxDataRep.UserInfo.NBFirstNationsColumn.ColumnName);

                if (nations.Length != 0)
                {
                    // Every code in this set maps to 0, so any listed code reaches the branch that
                    // sets Tlicho. An unlisted code clears FirstNationId and reports
                    // InvalidFirstNatID.
                    Dictionary<String, int> nationList = new Dictionary<string, int>(11)
                    {
                          {"3568", 0},
                          {"3708", 0},
                          {"3731", 0},
                          {"3575", 0},
                          {"3580", 0},
                          {"3585", 0},
                          {"3596", 0},
                          {"3601", 0},
                          {"3612", 0},
                          {"3623", 0},
                          {"3634", 0},
                    };

                    if (nationList.TryGetValue(nations, out int value))
                    {
                        if (value == 0)
                        {
                            // A change to the AcadianConfederacy column itself does not set
                            // Tlicho.
                            if (!colName.Equals(TaxDataRep.UserInfo.AcadianConfederacyColumn.ColumnName))
                                userInfo.Tlicho = "Y";
                        }
                    }
                    else
                    {
                        userInfo.FirstNationId = String.Empty;
                        engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.InvalidFirstNatID);
                    }
                }

                // The UserInfo table is refreshed for any NB return, whether or not a code was
                // entered.
                engMgr.RefreshTable(TaxDataRep.UserInfo.TableName);
            }

            userInfo.NameInit = userInfo.FirstName + " " + GetString(userInfo, TaxDataRep.UserInfo.LNameInitialColumn.ColumnName);

            // Null street fields become empty strings, so the concatenations below never meet a
            // null.
            if (userInfo.IsStreetNoNull())
                userInfo.StreetNo = string.Empty;

            if (userInfo.IsStreetNameNull())
                userInfo.StreetName = string.Empty;

            // StreetNo is built as apartment, dash, street number, space and street name. "5",
            // "12" and "Main St" give "5-12 Main St", and an empty apartment or number drops its
            // separator.
            String fullTownAddr = String.Empty;

            if (!userInfo.IsAptNumbNull())
            {
                if (userInfo.AptNumb.Length > 0)
                    fullTownAddr = fullTownAddr + userInfo.AptNumb + "-";
            }

            if (!userInfo.IsStreetNumbNull())
            {
                if (userInfo.StreetNumb.Length > 0)
                    fullTownAddr = fullTownAddr + userInfo.StreetNumb + " ";
            }

            fullTownAddr += userInfo.StreetName;
            userInfo.StreetNo = fullTownAddr;

            // StName adds a "c/o" prefix when CareOf is set and is then trimmed. FullAddress
            // appends city and province to the untrimmed string.
            if (!userInfo.IsCareOfNull())
            {
                if (userInfo.CareOf.Length != 0)
                    fullTownAddr = "c/o " + userInfo.CareOf + " " + fullTownAddr;
            }

            userInfo.StName = fullTownAddr.Trim();

            if (!userInfo.IsCityNull())
            {
                if (userInfo.City.Length != 0)
                    fullTownAddr = fullTownAddr + " " + userInfo.City;
            }

            if (!userInfo.IsProvTerrNull())
            {
                if (userInfo.ProvTerr.Length != 0)
                    fullTownAddr = fullTownAddr + " " + userInfo.ProvTerr;
            }
            userInfo.FullAddress = fullTownAddr;

            if (ProvSymbol.Equals("QC"))
            {
                // The Quebec mailing line starts from the street name alone, not from the built
                // address.
                String s = userInfo.StreetName;

                if (!userInfo.IsPoBoxNull())
                {
                    if (userInfo.PoBox.Length != 0)
                    {
                        String po = MakeValidAddress(userInfo.PoBox);

                        // The box label is added only when none of the three spellings is already
                        // present. It is in French or English, following the form language.
                        if (!po.ToUpper().Contains("P.O. BOX") &&
                            !po.ToUpper().Contains("PO. BOX") &&
                            !po.ToUpper().Contains("P.O BOX"))
                        {
                            if (TaxApplication.taxFormLanguage == TaxFormLanguage.FRENCH)
                                po = "BOITE POSTALE " + po;
                            else
                                po = "P.O. BOX " + po;
                        }

                        s = s + " " + po;

                    }
                }

                if (!userInfo.IsRRNull())
                {
                    if (userInfo.RR.Length != 0)
                    {
                        String rrseparate = " ";
                        // A rural route gets a leading space only when something is already in the
                        // line.
                        if (s.Length == 0)
                            rrseparate = String.Empty;

                        s = s + rrseparate + userInfo.RR;
                    }
                }

                engMgr.SetData(TaxDataRep.Sums.TableName, TaxDataRep.Sums.UserNameAddressColumn.ColumnName, s);
            }

            if (engMgr.IsLinkedReturns)
            {
                if (spouseEngMgr != null)
                {
                    if (spouseEngMgr.DataCache != null)
                    {
                        if (!userInfo.IsGSTCreditNull())
                        {
                            // When both sides choose GST credit "2", the spouse's choice is set to
                            // "1", so the two returns do not both keep "2".
                            if (userInfo.GSTCredit.Equals("2"))
                            {
                                if (spouseEngMgr.GetString(spouseEngMgr.DataCache.UserInfo, TaxDataRep.UserInfo.GSTCreditColumn.ColumnName).Equals("2"))
                                    spouseEngMgr.SetData(TaxDataRep.UserInfo.TableName, TaxDataRep.UserInfo.GSTCreditColumn.ColumnName, "1");
                            }
                        }

                        // A nonzero Line117 on this side together with a nonzero spouse UCCB is
                        // rejected. Line117 is zeroed with in-memory notification forced on, the
                        // old notification setting is put back and an error is reported.
                        if (Nzero(userIncome.Line117))
                        {
                            if (Nzero(userInfo.SpouceUCCB))
                            {
                                bool oldFlag = engMgr.EnableInMemDbNotification;
                                engMgr.EnableInMemDbNotification = true;

                                if (!DblEqual(userIncome.Line117, 0))
                                    userIncome.Line117 = 0;

                                engMgr.EnableInMemDbNotification = oldFlag;

                                engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.UCCBError);
                            }
                        }

                        // On a linked return, the spouse engine's Line11700 always receives this
                        // side's SpouceUCCB.
                        spouseEngMgr.SetData(spouseEngMgr.DataCache.UserIncome, TaxDataRep.UserIncome.Line11700Column.ColumnName, userInfo.SpouceUCCB);
                    }
                }
            }


            if (colName.Equals(engMgr.DataCache.UserInfo.SpouceNetIncomeColumn.ColumnName) ||
                colName.Equals(engMgr.DataCache.UserInfo.SpouceUCCBColumn.ColumnName) ||
                colName.Equals(engMgr.DataCache.UserInfo.SpouceUCCRColumn.ColumnName) ||
                colName.Equals(engMgr.DataCache.UserInfo.SpouceRDSPIColumn.ColumnName) ||
                colName.Equals(engMgr.DataCache.UserInfo.SpouceRDSPRColumn.ColumnName) ||
                colName.Equals(TaxDataRep.UserInfo.LineP_ChildCareColumn.ColumnName) ||
                colName.Equals(TaxDataRep.UserInfo.DisabilityAmtTransferColumn.ColumnName))
            {
                fireStatusUpdateEvent();
            }

            // ElectionsCanada is cleared unless Citizen is "1"; a null Citizen leaves it alone.
            if (!userInfo.IsCitizenNull())
            {
                if (!userInfo.Citizen.Equals("1"))
                    userInfo.ElectionsCanada = string.Empty;
            }

            // RC71 is recalculated on every UserInfo change except in the NETFILE product.
            if (TaxApplication.ProductVersion != ProductVersionType.NETFILE)
                ProcessRC71();

            if (!IsMaried)
            {
                if (Nzero(userInfo.SpouceUCCB) || Nzero(userInfo.SpouceUCCR))
                {
                    userInfo.SpouceUCCB = 0;
                    userInfo.SpouceUCCR = 0;
                }
            }

            // A 10-character home phone is split 3, 3 and 4 into the area code and two parts. The
            // work phone is used only when the home phone is null or another length, and with
            // neither, the fields keep their old values.
            if (!userInfo.IsPhoneHomeNull() && userInfo.PhoneHome.Length == 10)
            {
                userTaxResult.AreaCode = userInfo.PhoneHome.Substring(0, 3);
                userTaxResult.Phone1 = userInfo.PhoneHome.Substring(3, 3);
                userTaxResult.Phone2 = userInfo.PhoneHome.Substring(6, 4);
            }
            else if (!userInfo.IsPhoneWorkNull())
            {
                if (userInfo.PhoneWork.Length == 10)
                {
                    userTaxResult.AreaCode = userInfo.PhoneWork.Substring(0, 3);
                    userTaxResult.Phone1 = userInfo.PhoneWork.Substring(3, 3);
                    userTaxResult.Phone2 = userInfo.PhoneWork.Substring(6, 4);
                }
            }

            if (colName.Equals(TaxDataRep.UserInfo.GSTCreditColumn.ColumnName))
                fireStatusUpdateEvent();
        }
        #endregion
    }
}
