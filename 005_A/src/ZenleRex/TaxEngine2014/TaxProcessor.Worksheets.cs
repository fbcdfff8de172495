using System;
using System.Linq;
using System.Text;
using System.Data;

namespace ZenleRex.TaxEngine2014
{
    public abstract partial class TaxProcessor : T5013ProcessorBase
    {
        /// <summary>
        /// Writes the Line314 fields of the worksheet row. Line314_3 and Line314_4 are never
        /// assigned here, so the totals below use whatever values the row already holds for them.
        /// </summary>
        private void CalculateLine314Worksheet()
        {
            TaxDataRep.UserFedWorkSheetRow Worksheet = engMgr.DataCache.UserFedWorkSheet.Rows[rowId] as TaxDataRep.UserFedWorkSheetRow;
            // This read sits outside any try block, so a PS2 table with no rows makes the
            // exception leave the method before any worksheet field is written.
            string Fxx314_OneMarried = engMgr.FindTable("PS2").Rows[0]["VALUE"].ToString();
            string Fxx314_TwoMarried = "";
            try
            {
                if (engMgr.FindTable("PS2").Rows.Count > 1)
                {
                    Fxx314_TwoMarried = engMgr.FindTable("PS2").Rows[1]["VALUE"].ToString();
                }
            }
            catch (Exception)
            {
            }

            Worksheet.Line314_1 = GetValue(engMgr.DataCache.UserIncome, "L106748");
            // Weighted sum of 15% of L58080 and 50% of L76239 plus taxable-income L104700. For
            // example 1000, 200 and 50 give 150 + 100 + 50 = 300.
            Worksheet.Line314_2 = (GetValue(engMgr.DataCache.UserT1Line115, "L58080") * .15) + (GetValue(engMgr.DataCache.UserT1Line115, "L76239") * .5) + GetValue(engMgr.DataCache.UserTaxableIncome, "L104700");

            // Reset first so that a value from an earlier pass does not survive when neither PS2
            // row supplies L94500.
            Worksheet.Line314_7 = 0;
            try
            {
                // Under 65, the amount comes from PS2 row 0 when that row's VALUE is "n", and
                // otherwise from row 1 if it exists. At 65 or older, it is the GetMultiValue
                // result for L94500 over the T4RSP table.
                if (UserAge() < 65)
                {
                    try
                    {
                        string C314_11 = "";
                        if (Fxx314_OneMarried.Equals("n"))
                        {
                            C314_11 = engMgr.FindTable("PS2").Rows[0]["L94500"].ToString();
                        }
                        else if (engMgr.FindTable("PS2").Rows.Count > 1)
                        {
                            C314_11 = engMgr.FindTable("PS2").Rows[1]["L94500"].ToString();
                        }
                        // An empty string means no row supplied the field, so Line314_7 keeps the
                        // 0 set above. A value that fails conversion is caught below and also
                        // gives 0.
                        if (C314_11.Length > 0)
                        {
                            Worksheet.Line314_7 = Convert.ToDouble(C314_11);
                        }
                    }
                    catch (Exception)
                    {

                        Worksheet.Line314_7 = 0;
                    }
                }
                else
                {
                    Worksheet.Line314_7 = GetMultiValue(engMgr.DataCache.UserT4RSP, "L94500");
                }

                // These totals are inside the outer try, so if UserAge throws they keep their
                // previous values.
                Worksheet.Line314_5 = Worksheet.Line314_2 + Worksheet.Line314_3 + Worksheet.Line314_4;
                Worksheet.Line314_6 = Sub(Worksheet.Line314_1, Worksheet.Line314_5);
                Worksheet.Line314_8 = Worksheet.Line314_6 + Worksheet.Line314_7;
            }
            catch (Exception)
            {
            }

        }

        private void CalculateLine316Worksheet()
        {
            TaxDataRep.UserFedWorkSheetRow Worksheet = engMgr.DataCache.UserFedWorkSheet.Rows[rowId] as TaxDataRep.UserFedWorkSheetRow;
            try
            {
                if (!Worksheet.IsLine316Null())
                {
                    if (Worksheet.Line316.Equals("n"))
                    {
                        double result1;
                        if (UserAge() < 18)
                        {
                            // Under 18: _4 = max(_2 − _3, 0), _5 = max(_1 − _4, 0), _6 = min(_5 +
                            // line316Max1, line316Max2). For example _1=5000, _2=3000, _3=1000
                            // give _4=2000 and _5=3000, so _6 is 3000 + line316Max1 limited to
                            // line316Max2.
                            result1 = Worksheet.Line316_2 - Worksheet.Line316_3;
                            Worksheet.Line316_4 = (result1 > 0) ? result1 : 0;
                            result1 = Worksheet.Line316_1 - Worksheet.Line316_4;
                            Worksheet.Line316_5 = (result1 > 0) ? result1 : 0;
                            result1 = Worksheet.Line316_5 + TaxProcessor.line316Max1;
                            Worksheet.Line316_6 = (result1 > TaxProcessor.line316Max2) ? TaxProcessor.line316Max2 : result1;
                        }
                        else
                        {
                            // At 18 or older the intermediate lines are zeroed and _6 takes the
                            // flat line316Max1 amount.
                            Worksheet.Line316_2 = Worksheet.Line316_4 = Worksheet.Line316_5 = 0;
                            Worksheet.Line316_6 = TaxProcessor.line316Max1;
                        }

                        // The bankruptcy proration applies to both age branches. The return then
                        // skips the zeroing below.
                        Worksheet.Line316_6 = DolMultiply(Worksheet.Line316_6, this.ProrateBankRuptFactor);
                        return;
                    }
                }
                Worksheet.Line316_2 = Worksheet.Line316_4 = Worksheet.Line316_5 = Worksheet.Line316_6 = 0;

            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Computes L58930 from federal tax L42000 with a three-band table held in the worksheet.
        /// Band 1 gives 75% of the tax. Band 2 gives 300 plus 50% above 400. Band 3 gives 475 plus
        /// a third above 750. The bands meet at 400 (300) and 750 (475), and at 1275 band 3 gives
        /// about 650, the flat amount used from there up.
        /// </summary>
        private void CalculateLine410Worksheet()
        {
            TaxDataRep.UserFedWorkSheetRow Worksheet = engMgr.DataCache.UserFedWorkSheet.Rows[rowId] as TaxDataRep.UserFedWorkSheetRow;
            // Clears columns 1 to 7 of all three bands except column 4, which keeps its stored
            // value. Fields are addressed by name, for example "Line410_2_3".
            for (int j = 1; j < 4; j++)
            {
                for (int i = 1; i < 8; i++)
                {
                    if (i != 4)
                    {
                        Worksheet["Line410_" + j + "_" + i] = 0;
                    }
                }
            }


            // The thresholds and base amounts live in the row itself, and the band comparisons
            // below read them back from there.
            Worksheet.Line410_2_2 = 400;
            Worksheet.Line410_2_6 = 300;


            Worksheet.Line410_3_2 = 750;
            Worksheet.Line410_3_6 = 475;

            double F410tax = GetValue(engMgr.DataCache.UserNetFederalTax, "L42000");

            // Tax of zero or less falls to the last branch and sets 0. For example, a tax of 600
            // lands in band 2: 600 − 400 = 200, halved to 100, plus 300 gives 400.
            if (F410tax > 0 && F410tax < 1275)
            {
                if (F410tax <= Worksheet.Line410_2_2)
                {
                    Worksheet.Line410_1_1 = Worksheet.Line410_1_3 = F410tax;
                    // Only band 1 copies the tax into both _1 and _3, and its result into both _5
                    // and _7. The other bands fill their columns through subtraction and a base
                    // amount.
                    Worksheet.Line410_1_5 = Worksheet.Line410_1_7 = Worksheet.Line410_1_3 * 0.75;
                    SetValue("B410", "L58930", Worksheet.Line410_1_7);
                }
                else if ((F410tax > Worksheet.Line410_2_2) && (F410tax <= Worksheet.Line410_3_2))
                {
                    Worksheet.Line410_2_1 = F410tax;
                    Worksheet.Line410_2_3 = Worksheet.Line410_2_1 - Worksheet.Line410_2_2;
                    Worksheet.Line410_2_5 = Worksheet.Line410_2_3 * 0.5;
                    Worksheet.Line410_2_7 = Worksheet.Line410_2_5 + Worksheet.Line410_2_6;
                    SetValue("B410", "L58930", Worksheet.Line410_2_7);
                }
                else
                {
                    Worksheet.Line410_3_1 = F410tax;
                    Worksheet.Line410_3_3 = Worksheet.Line410_3_1 - Worksheet.Line410_3_2;
                    // Band 3 uses DolMultiply with 0.3333 where the lower bands use plain
                    // multiplication.
                    Worksheet.Line410_3_5 = DolMultiply(Worksheet.Line410_3_3, 0.3333);
                    Worksheet.Line410_3_7 = Worksheet.Line410_3_5 + Worksheet.Line410_3_6;
                    SetValue("B410", "L58930", Worksheet.Line410_3_7);
                }
            }
            else if (F410tax >= 1275)
            {
                SetValue("B410", "L58930", 650);
            }
            else
            {
                SetValue("B410", "L58930", 0);
            }

            // Line410 is capped at Line406 only when T691 L49500 is zero. Otherwise it may stay
            // above Line406.
            if (userNetFederalTax.Line410 > userNetFederalTax.Line406)
            {
                if (Zero(GetValue(engMgr.DataCache.T691, "L49500")))
                {
                    userNetFederalTax.Line410 = userNetFederalTax.Line406;
                }

            }

        }

        private void CalculateLine452Worksheet()
        {
            TaxDataRep.UserFedWorkSheetRow Worksheet = engMgr.DataCache.UserFedWorkSheet.Rows[rowId] as TaxDataRep.UserFedWorkSheetRow;

            double line149P6 = userIncome.Line101 + userIncome.Line104 - GetMultiValue(engMgr.DataCache.UserT4A, "L101360") - userNetIncome.Line207 - userNetIncome.Line212 - userNetIncome.Line229 - userNetIncome.Line231;
            if (line149P6 < 0)
            {
                line149P6 = 0;
            }
            if (userIncome.Line135 > 0)
            {
                line149P6 = line149P6 + userIncome.Line135;
            }
            if (userIncome.Line137 > 0)
            {
                line149P6 = line149P6 + userIncome.Line137;
            }
            if (userIncome.Line139 > 0)
            {
                line149P6 = line149P6 + userIncome.Line139;
            }
            if (userIncome.Line141 > 0)
            {
                line149P6 = line149P6 + userIncome.Line141;
            }
            if (userIncome.Line143 > 0)
            {
                line149P6 = line149P6 + userIncome.Line143;
            }

            // The second test is contained in the first whenever Line332 is not negative. Either
            // way, the block is entered when the combined amount is positive.
            if ((userNetIncome.Line215 + userFederalTax.Line332 > 0) || (userNetIncome.Line215 > 0))
            {
                if (UserAge() >= 18)
                {
                    if (line149P6 > BC_INTEREST_ALTERATION)
                    {
                        Worksheet.Line452_1 = Sub(userNetIncome.Line236, S3Line124Offset + P479.RC310);
                        // When FXX20 is checked the spouse income part is 0. Otherwise it is
                        // spouse net income reduced by Netfile L5230 and L5229 through Sub.
                        if (IsChecked(Netfile, "FXX20"))
                        {
                            Worksheet.Line452_2 = 0;
                        }
                        else
                        {
                            Worksheet.Line452_2 = Sub(userInfo.SpouceNetIncome, Netfile.L5230 + Netfile.L5229);
                        }
                        Worksheet.Line452_3 = Worksheet.Line452_1 + Worksheet.Line452_2;
                        // Line452_4 is the smaller of Line452_1 and Line117. If Line117 is zero,
                        // it is instead the smaller of the spouse's SpouceUCCB and Line452_2. For
                        // example, Line117=0, SpouceUCCB=1200 and Line452_2=800 give 800.
                        double result1 = userIncome.Line117;
                        if (Worksheet.Line452_1 < userIncome.Line117)
                        {
                            result1 = Worksheet.Line452_1;
                        }
                        if (Zero(userIncome.Line117))
                        {
                            result1 = userInfo.SpouceUCCB;
                            if (Worksheet.Line452_2 < result1)
                                result1 = Worksheet.Line452_2;
                        }
                        Worksheet.Line452_4 = result1;
                        Worksheet.Line452_5 = userIncome.Line125 + userInfo.SpouceRDSPI;
                        Worksheet.Line452_6 = Worksheet.Line452_4 + Worksheet.Line452_5;
                        Worksheet.Line452_7 = Sub(Worksheet.Line452_3, Worksheet.Line452_6);
                        Worksheet.Line452_8 = userInfo.SpouceUCCR + userNetIncome.Line213;
                        Worksheet.Line452_9 = userInfo.SpouceRDSPR + userNetIncome.Line232_9;
                        Worksheet.Line452_10 = Worksheet.Line452_8 + Worksheet.Line452_9;
                        Worksheet.Line452_11 = Worksheet.Line452_7 + Worksheet.Line452_10;
                        // Line452_12 is not assigned in this method and is read from the row as
                        // stored.
                        Worksheet.Line452_13 = Sub(Worksheet.Line452_11, Worksheet.Line452_12);
                        Worksheet.Line452_14 = DolMultiply((userNetIncome.Line215 + userFederalTax.Line332), 0.25);
                        if (Worksheet.Line452_14 > TUITION_BC_INTEREST)
                        {
                            Worksheet.Line452_14 = TUITION_BC_INTEREST;
                        }

                        Worksheet.Line452_15 = DolMultiply(Worksheet.Line452_13, .05);
                        Worksheet.Line452_16 = Sub(Worksheet.Line452_14, Worksheet.Line452_15);
                        return;
                    }
                }
            }
            Worksheet.Line452_1 = Worksheet.Line452_2 = Worksheet.Line452_3 = Worksheet.Line452_4 = Worksheet.Line452_5 = Worksheet.Line452_7 = 0;
            Worksheet.Line452_9 = Worksheet.Line452_10 = Worksheet.Line452_11 = Worksheet.Line452_13 = Worksheet.Line452_14 = Worksheet.Line452_15 = Worksheet.Line452_16 = 0;
        }

        /// <summary>
        /// Scans T4E rows for COUNTRY and stops at the first row equal to 30. F235_3i otherwise
        /// ends holding the last non-null COUNTRY read. A row whose value will not unbox to double
        /// is skipped by the catch.
        /// </summary>
        private void CalculateLine235Worksheet()
        {
            TaxDataRep.UserFedWorkSheetRow Worksheet = engMgr.DataCache.UserFedWorkSheet.Rows[rowId] as TaxDataRep.UserFedWorkSheetRow;
            double F235_3i = 0;
            DataTable userT4EDT = engMgr.DataCache.UserT4E;
            for (int F235_3j = 0; F235_3j < userT4EDT.Rows.Count; F235_3j++)
            {
                try
                {
                    if (!userT4EDT.Rows[F235_3j].IsNull(userT4EDT.Columns["COUNTRY"]))
                    {
                        F235_3i = (double)userT4EDT.Rows[F235_3j]["COUNTRY"];
                    }
                    if (DblEqual(F235_3i, 30))
                        break;
                }

                catch (Exception)
                {
                }

            }

            bool line235Part1Calculated = false;
            // Part 1 runs only when COUNTRY 30 was seen, T4E L90500 is non-zero, and the adjusted
            // net income is above GST_BC_HIN_SHAREAMT.
            if (DblEqual(F235_3i, 30))
            {
                if (Nzero(GetMultiValue(engMgr.DataCache.UserT4E, "L90500")))
                {
                    if ((userNetIncome.Line234 - userIncome.Line117 - userIncome.Line125 + userNetIncome.Line213 + userNetIncome.Line232_9) > GST_BC_HIN_SHAREAMT)
                    {
                        // Part 1: _1_1 is L90500 reduced by L104500. _1_2 is Line234 reduced in
                        // turn by the threshold, Line117 and Line125. _1_3 is the smaller of the
                        // two, and _1_4 is 30% of it. For example, 10000 and 4000 give _1_3=4000
                        // and _1_4=1200.
                        Worksheet.Line235_1_1 = Sub(GetMultiValue(engMgr.DataCache.UserT4E, "L90500"), GetMultiValue(engMgr.DataCache.UserT4E, "L104500"));
                        Worksheet.Line235_1_2 = Sub(userNetIncome.Line234, GST_BC_HIN_SHAREAMT);
                        Worksheet.Line235_1_2 = Sub(Worksheet.Line235_1_2, userIncome.Line117);
                        Worksheet.Line235_1_2 = Sub(Worksheet.Line235_1_2, userIncome.Line125);
                        Worksheet.Line235_1_3 = Worksheet.Line235_1_1;
                        if (Worksheet.Line235_1_3 > Worksheet.Line235_1_2)
                        {
                            Worksheet.Line235_1_3 = Worksheet.Line235_1_2;
                        }
                        Worksheet.Line235_1_4 = Worksheet.Line235_1_3 * 0.3;
                        line235Part1Calculated = true;
                    }
                }
            }
            // The flag lets a single zeroing cover every failed condition in part 1.
            if (!line235Part1Calculated)
            {
                Worksheet.Line235_1_1 = Worksheet.Line235_1_2 = Worksheet.Line235_1_3 = Worksheet.Line235_1_4 = 0;
            }

            Worksheet.Line235_1 = userIncome.Line113;
            Worksheet.Line235_2 = userIncome.Line146;
            Worksheet.Line235_3 = Worksheet.Line235_1 + Worksheet.Line235_2;
            Worksheet.Line235_4 = GetMultiValue(engMgr.DataCache.UserT4AOAS, "L94116") + userNetIncome.Line232_7;
            Worksheet.Line235_5 = Sub(Worksheet.Line235_3, Worksheet.Line235_4);
            Worksheet.Line235_6 = Sub(userNetIncome.Line234, S3Line124Offset + P479.RC310);
            Worksheet.Line235_7 = Worksheet.Line235_1_4;
            Worksheet.Line235_8 = userIncome.Line117;
            Worksheet.Line235_9 = userIncome.Line125;
            Worksheet.Line235_10 = Worksheet.Line235_7 + Worksheet.Line235_8 + Worksheet.Line235_9;
            Worksheet.Line235_11 = Sub(Worksheet.Line235_6, Worksheet.Line235_10);
            Worksheet.Line235_12 = userNetIncome.Line213;
            Worksheet.Line235_13 = userNetIncome.Line232_9;
            Worksheet.Line235_14 = Worksheet.Line235_12 + Worksheet.Line235_13;
            Worksheet.Line235_15 = Worksheet.Line235_11 + Worksheet.Line235_14;
            // Line235_16 is not assigned here and is taken from the row. Line235_18 is then 15% of
            // Line235_17.
            Worksheet.Line235_17 = Sub(Worksheet.Line235_15, Worksheet.Line235_16);
            Worksheet.Line235_18 = DolMultiply(Worksheet.Line235_17, 0.15);
            // The 15% amount is limited to Line235_5. For example, _18=3000 with _5=2500 gives
            // _19=2500, and _21 adds the part 1 amount.
            Worksheet.Line235_19 = (Worksheet.Line235_18 > Worksheet.Line235_5) ? Worksheet.Line235_5 : Worksheet.Line235_18;
            Worksheet.Line235_20 = Worksheet.Line235_7;
            Worksheet.Line235_21 = Worksheet.Line235_19 + Worksheet.Line235_20;
        }

        /// <summary>
        /// Entry point for the federal worksheet. Rows[rowId] still throws when rowId is out of
        /// range; the null check only covers a row that is not a UserFedWorkSheetRow.
        /// </summary>
        private void CalculateFederalWorksheet()
        {
            TaxDataRep.UserFedWorkSheetRow Worksheet = engMgr.DataCache.UserFedWorkSheet.Rows[rowId] as TaxDataRep.UserFedWorkSheetRow;
            if (Worksheet == null)
            {
                return;
            }
            double result = 0;
            Worksheet.Line1 = userTaxResult.Line435;
            Worksheet.Line2 = userTaxResult.Line482;
            Worksheet.Line3 = userTaxResult.Line448 + userTaxResult.Line450 + userTaxResult.Line457 + userTaxResult.Line476;
            // Line4 = max(Line482 − Line3, 0) and Line5 = max(Line435 − Line4, 0). For example,
            // Line482=5000 and Line3=1200 give Line4=3800, and Line435=3000 then gives Line5=0.
            result = Worksheet.Line2 - Worksheet.Line3;
            Worksheet.Line4 = (result > 0) ? result : 0;
            result = Worksheet.Line1 - Worksheet.Line4;
            Worksheet.Line5 = (result > 0) ? result : 0;

            // The line steps refetch the row without a null check of their own, so they rely on
            // the check above. Only AE receives the row directly.
            CalculateLine235Worksheet();
            EE();
            CalculateLine314Worksheet();
            AE(Worksheet);
            CalculateLine316Worksheet();
            CalculateLine410Worksheet();
            CalculateLine452Worksheet();


        }


        /// <summary>
        /// Copies spouse amounts into Schedule 2 only when useSpouseData is true and FXX34 is
        /// unchecked. Every other case zeroes the copied lines, leaving Line5, Line8 and Line9 to
        /// ValidateSchedule2.
        /// </summary>
        private void CopySpouseSchedule2Amounts(TaxDataRep.UserSchedule2Row schedule2, bool useSpouseData)
        {
            if (useSpouseData)
            {
                if (!IsChecked(schedule2, "FXX34"))
                {
                    // Line1 and L361 are scaled by ProrateFactor unless the engine is bankrupt, in
                    // which case they are copied at factor 1.00.
                    double result = 1.00;
                    double result1 = 1.00;
                    if (engMgr.IsBankrupt)
                    {
                        result1 = this.ProrateBankRuptFactor;
                    }
                    else
                    {
                        result = this.ProrateFactor;
                    }
                    schedule2.Line1 = DolMultiply(spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFedWorkSheet, "B8271"), result);
                    schedule2.Line2 = spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, "B5005");
                    schedule2.Line3 = spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, "L58200");
                    schedule2.L361 = DolMultiply(spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, "B9398"), result);

                    // Line4 takes spouse Schedule 11 L97505 only when L82800 reads "n".
                    if (spouseEngMgr.GetString(spouseEngMgr.DataCache.UserSchedule11, "L82800").Equals("n"))
                    {
                        schedule2.Line4 = spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserSchedule11, "L97505");
                    }
                    else
                    {
                        schedule2.Line4 = 0;
                    }
                    // The L100614 amount is used unless it exceeds userFederalTax.Line3_2. In that
                    // case it is replaced by P5005 L11674_2 times 600/90, so an input of 90 gives
                    // 600.
                    double result2 = spouseEngMgr.GetValue("L215MX", "L100614");
                    if (result2 > userFederalTax.Line3_2)
                    {
                        result2 = DolMultiply(spouseEngMgr.GetValue("P5005", "L11674_2"), (600.0 / 90));
                    }
                    schedule2.Line6 = result2;

                    // Line7 sums thirteen spouse federal-tax fields plus one Schedule 11 field and
                    // one RC269 field.
                    schedule2.Line7 = spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, "L4450")
                            + spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, "L4350")
                            + spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, "L4660")
                            + spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, "L5000")
                            + spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, "L39000")
                            + spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, "L52000")
                            + spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, "L54000")
                            + spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, "L57500")
                            + spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, "L58300")
                            + spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, "L41000")
                            + spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, "L31271")
                            + spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, "L31285")
                            + spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, "L31350")
                            + spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserSchedule11, "L85500")
                            + spouseEngMgr.GetValue(spouseEngMgr.DataCache.RC269, "L5006");

                    // With provinceFlag set, three more federal fields are added on top of the
                    // fifteen.
                    if (provinceFlag)
                    {
                        schedule2.Line7 = schedule2.Line7
                           + spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, "B7650")
                           + spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, "B7700")
                           + spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, "B7725");
                    }
                    return;
                }
            }
            schedule2.Line1 = schedule2.Line2 = schedule2.Line3 = schedule2.Line4 = schedule2.Line6 = schedule2.Line7 = schedule2.L361 = 0;

        }

        /// <summary>
        /// Returns PS2 L5864 by default. Because the property is virtual, derived processors can
        /// supply a different value.
        /// </summary>
        virtual protected double L5864
        {
            get
            {
                return GetValue(engMgr.DataCache.PS2, "L5864");
            }
        }

        private void CalculateSchedule2()
        {
            TaxDataRep.UserSchedule2Row schedule2 = engMgr.DataCache.UserSchedule2.Rows[rowId] as TaxDataRep.UserSchedule2Row;
            if (schedule2 == null)
            {
                return;
            }
            // Spouse copying happens only for linked returns. Validation runs in every case, so
            // existing row amounts are checked even when nothing was copied.
            if (engMgr.IsLinkedReturns)
            {
                CopySpouseSchedule2Amounts(schedule2, true);
            }
            ValidateSchedule2(schedule2);
        }

        /// <summary>
        /// Two branches. An unmarried filer, or one with NETFILE L65340 checked, has spouse
        /// benefits cleared and any Schedule 2 amounts removed with an error. A married filer has
        /// each line checked against its limit before Line5, Line8 and Line9 are derived.
        /// </summary>
        private void ValidateSchedule2(TaxDataRep.UserSchedule2Row schedule2)
        {
            if (!IsMaried || IsChecked(engMgr.DataCache.NETFILE, "L65340"))
            {
                userInfo.SpouceUCCB = 0;
                userInfo.SpouceUCCR = 0;

                // Line9, Line8 and Line5 are zeroed together only when Line9 is non-zero.
                if (Nzero(schedule2.Line9))
                {
                    schedule2.Line9 = schedule2.Line8 = schedule2.Line5 = 0;
                }

                if (Nzero(schedule2.Line1 + schedule2.Line2 + schedule2.Line3 + schedule2.Line4) == true || Nzero(schedule2.Line6 + schedule2.Line7) == true)
                {
                    string F513Temp = "";
                    // The warning text depends on the engine language. Its only effect is through
                    // ReportError1.
                    if (TaxEngineNLS.IsFrensh)
                        F513Temp = "ATTENTION : Vous avez déclaré avoir versé une pension pour conjoint sans pour autant cocher « Déclarer-moi comme un particulier marié ni en union de fait » à la page IDENT.1-5 dans la section « IDENTIFICATION DU CONTRIBUABLE ». Ces données n'ont pas été prises en compte dans votre déclaration. Veuillez effectuer le changement nécessaire s'il y a lieu. ";
                    else
                        F513Temp = "WARNING: You reported that you made spousal support/support payments, but did not check the box titled  'Check here to declare "
                                + "me as a married taxpayer or one in a common-law relationship' on the IDENT.1-5 page in the 'TAXPAYER IDENTIFICATION' "
                                + "section. These amounts were not included in your return. Please indicate the necessary changes if applicable.";

                    engMgr.ReportError1(TaxEngineSeverity.ERROR, MSGID.NotMarried, F513Temp);
                    // The notification flag is forced on only for the zeroing assignment and then
                    // restored to its saved value.
                    bool notificationEnabled = engMgr.EnableInMemDbNotification;
                    engMgr.EnableInMemDbNotification = true;
                    schedule2.Line1 = schedule2.Line2 = schedule2.Line3 = schedule2.Line4 = schedule2.Line6 = schedule2.Line7 = 0;
                    engMgr.EnableInMemDbNotification = notificationEnabled;
                }
            }
            else
            {
                // When the spouse is 65 or older, or L99999 is empty, Line1 is allowed up to
                // SAGE_CLAWBACK_MIN_2006, with a 0.0001 tolerance for rounding. Otherwise Line1 is
                // cleared without a message.
                if ((SpouseAge() >= 65) || GetString(userInfo, "L99999").Length == 0)
                {
                    if (schedule2.Line1 > (SAGE_CLAWBACK_MIN_2006 + 0.0001))
                    {
                        // The limit shown in the message is cut to a whole number by the int cast.
                        engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.Min_To_Max, "Fxx313", Convert.ToString((int)SAGE_CLAWBACK_MIN_2006));
                        bool notificationEnabled = engMgr.EnableInMemDbNotification;
                        engMgr.EnableInMemDbNotification = true;
                        schedule2.Line1 = 0;
                        engMgr.EnableInMemDbNotification = notificationEnabled;
                    }
                }
                else
                {
                    schedule2.Line1 = 0;
                }



                // These limits zero the line and report an error, but unlike Line1 they do not
                // toggle the notification flag.
                if (schedule2.Line2 > GST_BC_TB)
                {
                    schedule2.Line2 = 0;
                    engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.Min_To_Max, "Fxx313", Convert.ToString((int)GST_BC_TB));
                }

                // The Line3 limit depends on spouse age: line316Max1 from 18, line316Max2 below
                // 18.
                if ((schedule2.Line3 > line316Max1) && (SpouseAge() >= 18))
                {
                    schedule2.Line3 = 0;
                    engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.Min_To_Max, "Fxx313", Convert.ToString((int)line316Max1));
                }
                else if ((schedule2.Line3 > line316Max2) && (SpouseAge() < 18))
                {
                    schedule2.Line3 = 0;
                    engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.Min_To_Max, "Fxx313", Convert.ToString((int)line316Max2));
                }

                if (schedule2.Line4 > GST_BC_ONE_MIN_IN)
                {
                    schedule2.Line4 = 0;
                    engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.Min_To_Max, "Fxx313", Convert.ToString((int)GST_BC_ONE_MIN_IN));
                }

                schedule2.Line5 = schedule2.Line1 + schedule2.Line2 + schedule2.Line3 + schedule2.Line4 + schedule2.L361;
                schedule2.Line8 = Sub(schedule2.Line6, schedule2.Line7);
                schedule2.Line9 = Sub(schedule2.Line5, schedule2.Line8);
            }
        }

        /// <summary>
        /// Method to get the T5008 amount - which is similar to T5 with slab type 061/403
        /// </summary>
        /// <returns> total amount</returns>
        public double GetT5008Amount()
        {
            // Returns 0 when UserT5 is absent. Otherwise adds Sub(L76239, L94116 + L74720) for
            // each row whose L74500 text contains "061" or "403".
            double returnValue = 0;
            double prevRowValue = 0;
            System.Data.DataTable userT5DT = engMgr.FindTable("UserT5");
            if (userT5DT == null)
                return 0;

            foreach (DataRow dr in userT5DT.Rows)
            {
                try
                {
                    if (!dr.IsNull("L74500"))
                    {
                        // Contains is a substring test, so longer codes that include either
                        // sequence also match.
                        if (dr["L74500"].ToString().Contains("061") || dr["L74500"].ToString().Contains("403"))
                        {
                            // A DBNull or unconvertible field throws before the addition. The
                            // catch then skips the row, so it contributes nothing.
                            prevRowValue = Convert.ToDouble(dr["L94116"]) + Convert.ToDouble(dr["L74720"]);
                            returnValue += Sub(Convert.ToDouble(dr["L76239"]), prevRowValue);
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            return returnValue;
        }

        private void CalculateSchedule4()
        {
            TaxDataRep.UserSchedule4Row schedule4 = engMgr.DataCache.UserSchedule4.Rows[rowId] as TaxDataRep.UserSchedule4Row;
            if (schedule4 == null)
                return;

            schedule4.Line120_1 = GetT5Value("L54200") + GetMultiValue(engMgr.DataCache.UserT4PS, "L66000") + GetMultiValue(engMgr.DataCache.T5013, "L42100") + GetT3Value("L26600");
            schedule4.Line120_5 = GetT5Value("L66000") + GetMultiValue(engMgr.DataCache.UserT4PS, "L91500") + GetMultiValue(engMgr.DataCache.T5013, "L50600") + GetT3Value("L50100");
            schedule4.Line120_4 = schedule4.Line120_1 + schedule4.Line120_2 + schedule4.Line120_3;
            userIncome.Line180 = schedule4.Line120_4;
            schedule4.Line120 = schedule4.Line120_4 + schedule4.Line120_5 + schedule4.Line120_6 + schedule4.Line120_7;

            // L9911 holds the GetT3Value amount. L9919 starts as the difference between the
            // GetMultiValue total over UserT3 and that amount.
            Netfile.L9911 = GetT3Value("L66000");
            Netfile.L9919 = 0;
            Netfile.L9919 = Sub(GetMultiValue(engMgr.DataCache.UserT3, "L66000"), Netfile.L9911);

            // The same comparison is made for four T5 fields. The GetT5Value sum goes into
            // Line121_1, and the difference against the GetMultiValue totals is added to L9919.
            double result = GetT5Value("L87200") + GetT5Value("L55280") + GetT5Value("L85500") + GetT5Value("L90500");
            Netfile.L9919 += Sub(
                GetMultiValue(engMgr.DataCache.T5, "L87200")
                + GetMultiValue(engMgr.DataCache.T5, "L55280")
                + GetMultiValue(engMgr.DataCache.T5, "L85500")
                + GetMultiValue(engMgr.DataCache.T5, "L90500"), result);

            schedule4.Line121_1 = result
                    + Netfile.L9911
                    + GetT3Value("L60400")
                    + GetMultiValue(engMgr.DataCache.T5013, "L50100")
                    + GetMultiValue(engMgr.DataCache.T5013, "L104280")
                    + GetMultiValue(engMgr.DataCache.T5013, "L54220")
                    + GetT5008Amount();
            // T5 L62500 counts toward Line121_1 only when IsCreditChecked returns false.
            if (!IsCreditChecked())
                schedule4.Line121_1 += GetT5Value("L62500");

            schedule4.Line121 = schedule4.Line121_1 + schedule4.Line121_2 + schedule4.Line121_3 + schedule4.Line121_4 + schedule4.Line121_5;
            userIncome.Line121 = schedule4.Line121;

            // A changed Line121 sets L121S to a fixed marker and records the new total, so the
            // marker is set again only on the next change.
            if (!DblEqual(Netfile.Old121, schedule4.Line121))
            {
                Netfile.L121S = "生";
                Netfile.Old121 = schedule4.Line121;
            }

            schedule4.Line221_3 = GetMultiValue(engMgr.DataCache.T5013, "L104020") + GetMultiValue(engMgr.DataCache.T5013, "L54300");

            schedule4.Line221_2 = GetDetailedAmount(engMgr.DataCache.L221_2Details);

            schedule4.Line221 = schedule4.Line221_1 + schedule4.Line221_2 + schedule4.Line221_3;
            userNetIncome.Line221 = schedule4.Line221;
        }

        // Child Age
        private int GetDependantAge(int dependantNumber)
        {
            // dependantNumber is one-based, and values below 1 give 0. A number above the
            // Dependant row count is not checked, and the Rows indexer throws for it.
            if (dependantNumber < 1)
            {
                return 0;
            }
            TaxDataRep.DependantRow dependant = engMgr.DataCache.Dependant.Rows[dependantNumber - 1] as TaxDataRep.DependantRow;
            if (!dependant.IsdobNull())
            {
                // Only an 8-character dob is used. Its first four characters are taken as a year,
                // so a value starting with 2005 gives TAX_YEAR − 2005. A null, wrong-length or
                // non-numeric value gives 0.
                if (dependant.dob.Length == 8)
                {
                    try
                    {
                        return TaxEngineManager.TAX_YEAR - Convert.ToInt32(dependant.dob.Substring(0, 4));
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return 0;
        }

        private void SetDependantName(string prefix, int tabNumber, int dependantNumber)
        {
            // The tab suffix is omitted when tabNumber is 0 or less, so every key then ends at its
            // fixed fragment.
            int rowIndex = dependantNumber - 1;
            string DBTab = string.Empty;
            if (tabNumber > 0)
            {
                DBTab = Convert.ToString(tabNumber);
            }


            // Each name part of the dependant is copied into row 0 of the user tab, under prefix
            // plus a fixed key fragment plus the suffix.
            engMgr.SetData(Constants.UserTab, prefix + "_初" + DBTab, 0, engMgr.GetData(engMgr.DataCache.Dependant, "L9927", rowIndex));
            engMgr.SetData(Constants.UserTab, prefix + "_中" + DBTab, 0, engMgr.GetData(engMgr.DataCache.Dependant, "L9926", rowIndex));
            engMgr.SetData(Constants.UserTab, prefix + "_名" + DBTab, 0, engMgr.GetData(engMgr.DataCache.Dependant, "L5020", rowIndex));
            engMgr.SetData(Constants.UserTab, prefix + "_姓" + DBTab, 0, engMgr.GetData(engMgr.DataCache.Dependant, "L5021", rowIndex));
            string name = engMgr.GetData(engMgr.DataCache.Dependant, "L4380", rowIndex).ToString();
            // A name longer than 25 characters is split at the first "â" found from index 20 to
            // the end. The part before goes to key 1, and the rest, starting with that character,
            // goes to key 2. For example, a 30-character name with a match at index 22 splits 22
            // and 8.
            if (name.Length > 25)
            {
                int splitIndex = name.IndexOf("â", 20, name.Length - 20);
                if (splitIndex >= 0)
                {
                    engMgr.SetData(Constants.UserTab, prefix + "_子1" + DBTab, 0, name.Substring(0, splitIndex));
                    engMgr.SetData(Constants.UserTab, prefix + "_子2" + DBTab, 0, name.Substring(splitIndex));
                }
                else
                {
                    // Without a split point the whole name goes to key 1, and key 2 is not
                    // written, so any earlier value stays in place.
                    engMgr.SetData(Constants.UserTab, prefix + "_子1" + DBTab, 0, name);
                }
            }
            else
            {
                engMgr.SetData(Constants.UserTab, prefix + "_子1" + DBTab, 0, name);
            }
        }
    }
}
