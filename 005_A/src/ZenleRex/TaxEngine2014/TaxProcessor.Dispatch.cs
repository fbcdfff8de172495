using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;

namespace ZenleRex.TaxEngine2014
{
    /// <summary>
    /// The recalculation steps the change dispatcher (process) calls, with their helpers.
    /// </summary>
    public abstract partial class TaxProcessor
    {
        private void fireStatusUpdateEvent()
        {
            if (QR)
            {
                return;
            }

            ProcessIncome(true);
        }

        protected virtual void ProcessIncome(bool recalculate)
        {
            TaxDataRep.UserIncomeRow uincomeRow = engMgr.DataCache.UserIncome.Rows[rowId] as TaxDataRep.UserIncomeRow;

            if (uincomeRow == null)
            {
                return;
            }

            UpdateT1212();

            uincomeRow.Line101 = GetMultiValue(engMgr.DataCache.T4, global::A.FI.M(4422)) + GetValue(engMgr.DataCache.T1212, "Line4") - GetMultiValue(engMgr.DataCache.UserT1Line104, global::A.FI.M(13876));
            if (userFederalTax.Line362 > 0 || userFederalTax.GZ > 0)
                uincomeRow.Line101 = uincomeRow.Line101 + GetMultiValue(engMgr.DataCache.T4, global::A.FI.M(13921));

            uincomeRow.Line102 = GetMultiValue(engMgr.DataCache.T4, global::A.FI.M(5895));

            uincomeRow.Line104 = ComputeLine104();

            // Line113 is taken from age 65 and RZ from age 60; below those ages each is set to 0.
            if (UserAge() >= 65)
            {
                uincomeRow.Line113 = GetMultiValue(engMgr.DataCache.UserT4AOAS, global::A.FI.M(4500));
            }
            else
            {
                uincomeRow.Line113 = 0.0;
            }
            if (UserAge() >= 60)
            {
                uincomeRow.RZ = GetMultiValue(engMgr.DataCache.UserT4AOAS, global::A.FI.M(4087));
            }
            else
            {
                uincomeRow.RZ = 0.0;
            }

            uincomeRow.Line114 = GetMultiValue(engMgr.DataCache.UserT4AP, global::A.FI.M(3976));
            uincomeRow.Line115 = ComputePensionIncome();
            uincomeRow.Line152 = GetMultiValue(engMgr.DataCache.UserT4AP, global::A.FI.M(3658));

            uincomeRow.Line119 = Sub(GetMultiValue(engMgr.DataCache.UserT4E, global::A.FI.M(4422)), GetMultiValue(engMgr.DataCache.UserT4E, global::A.FI.M(4500)));
            processInvestmentIncomeCapGainLoss();

            uincomeRow.Line120 = GetValue(engMgr.DataCache.UserSchedule4, global::A.FI.M(13934));
            uincomeRow.Line121 = GetValue(engMgr.DataCache.UserSchedule4, global::A.FI.M(13949));
            uincomeRow.Line122 = GetMultiValue(engMgr.DataCache.T5013, global::A.FI.M(7182));
            uincomeRow.Line125 = GetMultiValue(engMgr.DataCache.UserT4A, global::A.FI.M(4771));

            processTaxCredits();

            uincomeRow.YK = GetMultiValue(engMgr.DataCache.UserT4RSP, global::A.FI.M(3658));
            uincomeRow.YK = uincomeRow.YK + GetMultiValue(engMgr.DataCache.UserT4RSP, global::A.FI.M(4500));
            uincomeRow.YK = uincomeRow.YK + GetMultiValue(engMgr.DataCache.UserT4RSP, global::A.FI.M(7156));
            uincomeRow.YK = uincomeRow.YK + GetMultiValue(engMgr.DataCache.UserT4RSP, global::A.FI.M(3610));
            uincomeRow.YK = uincomeRow.YK + GetMultiValue(engMgr.DataCache.UserT4RSP, global::A.FI.M(3976));
            uincomeRow.YK = uincomeRow.YK + GetMultiValue(engMgr.DataCache.UserT4RSP, global::A.FI.M(7182));
            uincomeRow.YK = uincomeRow.YK + GetMultiValue(engMgr.DataCache.UserT4RSP, global::A.FI.M(5981));

            uincomeRow.Line129 = uincomeRow.YK + uincomeRow.WK + uincomeRow.GK + uincomeRow.MK;

            // FBK can run KRK, and RBK further down runs it too.
            uincomeRow.Line130 = ComputeInvestmentIncome();
            uincomeRow.QZ = 0.0;
            workValue3 = 0.0;
            System.Data.DataTable t = engMgr.DataCache.UserT5007;

            if (t != null)
            {
                // Rows without a 5166 value are skipped. The amount goes to QZ when the flag on
                // that row is off and to ZC when it is on. A cast failure skips the row.
                for (int i = 0; i < t.Rows.Count; i++)
                {
                    DataRow row = t.Rows[i];
                    try
                    {
                        if (!row.IsNull(t.Columns[global::A.FI.M(5166)]))
                        {
                            if (!IsChecked(row, global::A.FI.M(13964)))
                            {
                                uincomeRow.QZ = uincomeRow.QZ + (double)(row[global::A.FI.M(5166)]);
                            }
                            else
                            {
                                workValue3 = workValue3 + (double)(row[global::A.FI.M(5166)]);
                            }
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            workValue4 = userNetIncome.Line236;
            double t5007box50Amt = GetMultiValue(engMgr.DataCache.UserT5007, global::A.FI.M(4037));

            // For the joint case, both box 50 amounts are claimed together only when the
            // individual room is greater than the joint room. When the individual room is smaller
            // the claim is zero, and when they are equal only this filer's amount counts.
            if (!engMgr.IsLinkedReturns)
            {
                uincomeRow.Line145 = t5007box50Amt;
            }
            else
            {
                double t5007box50AmtKZK = spouseEngMgr.GetMultiValue(spouseEngMgr.DataCache.UserT5007, global::A.FI.M(4037));

                if ((Nzero(t5007box50Amt)) || (Nzero(t5007box50AmtKZK)))
                {
                    double totalIncome = Sub(spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserNetIncome, global::A.FI.M(5636)), spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserNetIncome, global::A.FI.M(5651))) + spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserIncome, global::A.FI.M(5687));
                    // CZ here still holds the value left from the last run, because it is assigned
                    // only afterwards.
                    double individualIncome = Sub(userNetIncome.Line214, userNetIncome.Line235) + uincomeRow.Line145;
                    double indivMax = userNetIncome.Line236 - individualIncome;
                    double jointMax = userInfo.SpouceNetIncome - totalIncome;

                    if (indivMax > jointMax)
                    {
                        uincomeRow.Line145 = t5007box50Amt + t5007box50AmtKZK;
                    }
                    else if (indivMax < jointMax)
                    {
                        uincomeRow.Line145 = 0.0;
                    }
                    else
                    {
                        uincomeRow.Line145 = t5007box50Amt;
                    }
                }
                else
                {
                    uincomeRow.Line145 = 0.0;
                }
            }

            TaxFormS3Processor sc11 = engMgr.GetProcessor("T1252F", 0) as TaxFormS3Processor;

            if (sc11 != null)
            {
                sc11.ProcessForm(true);
                updateIncomeHistory();
            }

            uincomeRow.Line117_1 = GetMultiValue(engMgr.DataCache.RC62, global::A.FI.M(5166));

            // HQ is set to true while the value is cleared and then put back, so the save flag in
            // force before is restored.
            if (Nzero(uincomeRow.Line117_1))
            {
                if (Nzero(userInfo.SpouceUCCB))
                {
                    engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.UCCBError);
                    bool wasSaving = engMgr.EnableInMemDbNotification;
                    engMgr.EnableInMemDbNotification = true;
                    if (!DblEqual(uincomeRow.Line117_1, 0))
                    {
                        uincomeRow.Line117_1 = 0;
                    }

                    SetValue(global::A.FI.M(13975), global::A.FI.M(5166), 0.0);
                    engMgr.EnableInMemDbNotification = wasSaving;
                }
            }

            if (engMgr.IsLinkedReturns)
            {
                spouseEngMgr.SetData(spouseEngMgr.DataCache.UserInfo, global::A.FI.M(13984), uincomeRow.Line117_1);
                spouseEngMgr.SetData(spouseEngMgr.DataCache.UserInfo, global::A.FI.M(14005), userNetIncome.Line213);
                spouseEngMgr.SetData(spouseEngMgr.DataCache.UserInfo, global::A.FI.M(14026), userNetIncome.Line232_9);
                spouseEngMgr.SetData(spouseEngMgr.DataCache.UserInfo, global::A.FI.M(14049), userIncome.Line125);
            }

            uincomeRow.Line117 = Sub(uincomeRow.Line117_1, uincomeRow.Line185);

            double grp3amt = 0.0;
            grp3amt = grp3amt + uincomeRow.QZ;
            grp3amt = grp3amt + uincomeRow.Line145;
            grp3amt = grp3amt + uincomeRow.RZ;
            if (IsChecked("L272", global::A.FI.M(4288)))
            {
                ProcessT1032();
            }

            double income = 0.0;
            income = income + uincomeRow.Line101;
            income = income + uincomeRow.Line104;
            income = income + uincomeRow.Line113;
            income = income + uincomeRow.Line114;
            income = income + uincomeRow.Line115;
            income = income + uincomeRow.Line116;
            income = income + uincomeRow.Line117;
            income = income + uincomeRow.Line119;
            income = income + uincomeRow.Line120;
            income = income + uincomeRow.Line121;
            income = income + uincomeRow.Line122;
            income = income + uincomeRow.Line125;
            income = income + uincomeRow.Line126;
            income = income + uincomeRow.Line127;
            income = income + uincomeRow.Line128;
            income = income + uincomeRow.Line129;
            income = income + uincomeRow.Line130;
            income = income + uincomeRow.Line135;
            income = income + uincomeRow.Line137;
            income = income + uincomeRow.Line139;
            income = income + uincomeRow.Line141;
            income = income + uincomeRow.Line143;
            income = income + grp3amt;

            uincomeRow.DZ = grp3amt;

            // KBK runs only when the new income total differs from the stored one; it runs before
            // FZ is overwritten.
            if (!DblEqual(uincomeRow.FZ, income))
            {
                EntrRes1252();
            }

            uincomeRow.FZ = income;

            if (recalculate == false)
            {
                return;
            }


            ProcessMaritalStatus();

            double ht = userNetIncome.Line232_2_1;

            // BBK(false) is called again when V.HK changed during the first pass, so values that
            // depend on HK are settled.
            if (engMgr.DataCache.DependExp.Rows.Count > 0)
            {
                recalc(true);
            }

            recalc(false);

            if (!DblEqual(ht, userNetIncome.Line232_2_1))
            {
                recalc(false);
            }


            // The int casts drop fractions: 12.75 becomes 12.
            double taxUtilityAmt = (int)GetMultiValue(engMgr.DataCache.T4, "Line50");
            double T4AdvanceOnPartIII = (int)GetMultiValue(engMgr.DataCache.T4, global::A.FI.M(1073));

            // When the total passes TJ, it is rebuilt from only the rows whose 4685 value matches;
            // a row that throws is skipped.
            if (Nzero(T4AdvanceOnPartIII))
            {
                T4AdvanceOnPartIII = 0.0;
                System.Data.DataTable tDV = engMgr.FindTable(global::A.FI.M(1068));
                for (int i = 0; tDV != null && i < tDV.Rows.Count; i++)
                {
                    try
                    {
                        if (!tDV.Rows[i].IsNull(tDV.Columns[global::A.FI.M(4685)]))
                        {
                            if (tDV.Rows[i][global::A.FI.M(4685)].ToString().Equals(global::A.FI.M(4050)))
                            {
                                T4AdvanceOnPartIII = T4AdvanceOnPartIII + GetValue(engMgr.DataCache.T4, global::A.FI.M(1073), i);
                            }
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
            }

            if (Nzero(taxUtilityAmt) || Nzero(T4AdvanceOnPartIII))
            {
                Netfile.SZ = taxUtilityAmt;

                // PZ takes the utility amount only when CK.FZ passes TJ and differs from CK.Q.
                if (Nzero(userIncome.FZ))
                {
                    if (userIncome.FZ != userIncome.Line101)
                    {
                        Netfile.PZ = taxUtilityAmt;
                    }
                    else
                    {
                        Netfile.PZ = 0.0;
                    }
                }
                else
                {
                    Netfile.PZ = 0.0;
                }

                Netfile.PZ = Netfile.PZ + T4AdvanceOnPartIII;
            }
            else
            {
                Netfile.SZ = 0.0;
                Netfile.PZ = 0.0;
            }


            // IZ is filled from RC383 only when NJ is true for its current value.
            if (Zero(Netfile.IZ)) Netfile.IZ = GetValue(engMgr.DataCache.RC383, global::A.FI.M(4846));

            Netfile.L5363 = Netfile.SZ + Netfile.IZ;
            Netfile.L5347 = Netfile.PZ + Netfile.NZ;

            // The total is held at zero or above.
            if (Netfile.L5347<0.0)
                Netfile.L5347 = 0.0;
        }

        private void ProcessMaritalStatus()
        {
            InitMarriedStatus();
            if (!IsMaried)
            {
                Netfile.UZ = 0.0;
                Netfile.VZ = 0.0;
                Netfile.JZ = 0.0;
                Netfile.L5229 = 0.0;
                userInfo.SpouceUCCB = 0.0;
                userInfo.SpouceUCCR = 0.0;
            }
            // LZ is the lesser of JZ and the halves of UZ and VZ that are positive, never below zero.
            // For example, UZ = 1000, VZ = 0 and JZ = 300 give halfFirst = 500 and LZ = 300.
            double halfFirst = Netfile.UZ * 0.5;
            double halfSecond = Netfile.VZ * 0.5;
            Netfile.L5230 = 0.0;
            if (!(halfFirst <= 0.0) || !(halfSecond > 0.0))
            {
                if (halfFirst > 0.0 && halfSecond <= 0.0)
                {
                    if (halfFirst < Netfile.JZ)
                    {
                        Netfile.L5230 = halfFirst;
                    }
                    else
                    {
                        Netfile.L5230 = Netfile.JZ;
                    }
                }
                else if (Netfile.JZ <= halfFirst + halfSecond)
                {
                    Netfile.L5230 = Netfile.JZ;
                }
                else
                {
                    Netfile.L5230 = halfFirst + halfSecond;
                }
            }
            else if (halfSecond < Netfile.JZ)
            {
                Netfile.L5230 = halfSecond;
            }
            else
            {
                Netfile.L5230 = Netfile.JZ;
            }
            if (Netfile.L5230 < 0.0)
            {
                Netfile.L5230 = 0.0;
            }
            // The comparison is on whole-number parts. An excess resets N to 0 and is reported.
            if ((int)Netfile.N > (int)userNetIncome.Line221)
            {
                Netfile.N = 0.0;
                engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.L9913);
            }
            Netfile.L5030 = ((!GetString(Netfile, global::A.FI.M(16270)).Equals(global::A.FI.M(3044))) ? 0 : 5);
            Netfile.L5529 = ((!IsMaried || !GetString(Netfile, "Line121_3").Equals(global::A.FI.M(390))) ? 0 : 1);
            Netfile.L5527 = ((!IsMaried || !GetString(Netfile, global::A.FI.M(15073)).Equals(global::A.FI.M(390))) ? 0 : 1);
            // CK records the previous state, so DQK runs only when the flag turns on. Turning it off
            // also clears XK.HK and recalculates.
            if (GetString(Netfile, global::A.FI.M(1040)).Equals(global::A.FI.M(390)))
            {
                if (Netfile.L5522 == 0)
                {
                    processT3wp();
                }
                Netfile.L5522 = 1;
                return;
            }
            if (Netfile.L5522 == 1)
            {
                processT3j();
                userFederalTax.Line303 = 0.0;
                processT3wp();
            }
            Netfile.L5522 = 0;
        }

        private void processT3wp()
        {
            int[] claimedDependants = new int[20];
            workFlag4 = false;
            TaxDataRep.FS5Row row = engMgr.DataCache.FS5.Rows[rowId] as TaxDataRep.FS5Row;
            TaxDataRep.UserFedWorkSheetRow workSheetRow = engMgr.DataCache.UserFedWorkSheet.Rows[rowId] as TaxDataRep.UserFedWorkSheetRow;

            if (row == null || workSheetRow == null)
            {
                return;
            }

            int infirmCount = 0;
            string dateText = GetString(row, "doantsocsofc");

            // An empty date is allowed. Otherwise it must be four characters, read as MMDD.
            if (!dateText.Equals(""))
            {
                bool invalidDate = false;
                if (dateText.Length != 4)
                {
                    invalidDate = true;
                }
                else
                {
                    int month = 0;
                    // A non-numeric part becomes 0, which the range test below then rejects.
                    if (!int.TryParse(dateText.Substring(0, 2), out month))
                    {
                        month = 0;
                    }
                    int day = 0;
                    if (!int.TryParse(dateText.Substring(2, 2), out day))
                    {
                        day = 0;
                    }
                    // Only ranges are checked: month 1-12 and day 1-31, with no per-month day
                    // count.
                    if (month > 12 || day > 31 || month == 0 || day == 0)
                    {
                        invalidDate = true;
                    }
                }
                if (invalidDate)
                {
                    engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.DateNotValid);
                    // An invalid date is reported and the field is blanked, not kept.
                    row.B = "";
                }
            }

            bool eligibleClaimed = false;
            int claimedCount = 0;
            bool calculated = false;
            double amountFactor = 1.0;
            double claimFactor = 1.0;
            // Only one factor moves away from 1.0: the claim factor under L.TZ, the amount factor
            // otherwise.
            if (engMgr.IsBankrupt)
            {
                claimFactor = ProrateBankRuptFactor;
            }
            else
            {
                amountFactor = ProrateFactor;
            }

            row.ZK = PENSION_OTHER_MAX_2006A;
            // The amount factor applies here only when TZK is set.
            row.YK = DolMultiply(PENSION_OTHER_MAX_2006B, IsNewImmigrant ? amountFactor : 1.0);
            row.MK = PENSION_ONTARIO_MAX_3B;

            try
            {
                if (!row.IsMNull() && !row.IsWNull() && row.M.Length != 0 && row.W.Length != 0)
                {
                    int dependantNumber = FindT778Index(row.M, row.W);
                    // A claim is made only for a resolved dependant number that also passes both
                    // checks on M.
                    if (dependantNumber != 0 && IsDependAge(row.M) && IsEligibleDependant(row.M))
                    {
                        SetDependantName("10200", 0, dependantNumber);
                        workFlag4 = true;
                        if (CanClainEligibleDependant)
                        {
                            // Dependant numbers are 1-based and rows are 0-based.
                            int dependantIndex = dependantNumber - 1;
                            double infirmAmount = 0.0;
                            TaxDataRep.DependantRow dependant = engMgr.DataCache.Dependant.Rows[dependantIndex] as TaxDataRep.DependantRow;
                            string birthDate = dependant.IsdobNull() ? "" : dependant.dob;
                            string infirmFlag = dependant.IsinfirmNull() ? "1" : dependant.infirm;
                            // -1 marks an unknown birth date. Only the year of an eight-character
                            // date is used, so age is the tax year minus the birth year. For
                            // example, RMR.Z of 2014 and "19900512" give 24.
                            int age = -1;
                            if (birthDate.Length == 8 && int.TryParse(birthDate.Substring(0, 4), out age))
                            {
                                age = TaxEngineManager.TAX_YEAR - age;
                            }
                            // With no usable birth date the dependant is marked "N" and gets no
                            // infirm amount.
                            if (age != -1)
                            {
                                if (!infirmFlag.Equals("1"))
                                {
                                    row.KK = "E";
                                    // Adults, or minors when the 6527 field is set, get EZ.
                                    // Younger dependants are still marked "E" but get 0.
                                    if (age >= 18 || IsChecked(engMgr.DataCache.UserFederalTax, "6527"))
                                    {
                                        infirmAmount = GST_BC_ONE_TB;
                                    }
                                    else
                                    {
                                        infirmAmount = 0.0;
                                    }
                                }
                                else
                                {
                                    row.KK = "N";
                                    infirmAmount = 0.0;
                                }
                            }
                            else
                            {
                                row.KK = "N";
                                infirmAmount = 0.0;
                            }
                            // If the user has not entered the amount, the computed one is written.
                            // An entered amount is kept only when it matches EZ or 0, and any
                            // other value is reset to 0.
                            if (!IsChecked(row, "dclnamt"))
                            {
                                row.QK = infirmAmount;
                            }
                            else if (!DblEqual(row.QK, GST_BC_ONE_TB))
                            {
                                if (!DblEqual(row.QK, 0.0))
                                {
                                    row.QK = 0.0;
                                }
                            }
                            row.BK = row.DK = dependant.DK;
                            row.RK = DolMultiply(row.ZK + row.QK, IsNewImmigrant ? amountFactor : 1.0);
                            row.FK = DolMultiply(Sub(row.RK, row.BK), claimFactor);
                            calculated = true;
                            eligibleClaimed = true;
                            // BK has already taken DK's value above, so replacing DK with 1.0 here
                            // leaves BK unchanged. Moving this above the copy would change BK.
                            if (ZeroDol(row.DK))
                            {
                                row.DK = 1.0;
                            }
                            row.A = row.M + "-" + row.W;
                            row.V = (birthDate.Length > 4) ? birthDate.Substring(0, 4) : "";
                            row.XK = (dependant.IsrelatNull() ? "1" : dependant.relat);
                            string fullName = dependant.IsMNull() ? "1" : dependant.M;
                            // Names over 25 characters are split at the first hyphen found at or
                            // after index 20. The hyphen starts the second part.
                            if (fullName.Length > 25 && fullName.IndexOf("-", 20, fullName.Length - 20) >= 0)
                            {
                                int splitIndex = fullName.IndexOf("-", 20, fullName.Length - 20);
                                row.S = fullName.Substring(0, splitIndex);
                                row.L = fullName.Substring(splitIndex);
                            }
                            else
                            {
                                row.S = fullName;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            // With no valid claim, every output on the main row is cleared and YC is reset, so
            // stale values never remain.
            if (!calculated)
            {
                row.A = (row.S = (row.L = ""));
                row.V = (row.XK = (row.KK = ""));
                row.FK = (row.QK = (row.DK = (row.RK = 0.0)));
                workFlag4 = false;
            }

            // The flag is reused per list entry from here on.
            calculated = false;

            // First pass, for duplicates only. Each dependant number may appear once across both
            // columns of every list row. A repeat reports the error and blanks the entry, with
            // L.HQ set to true around the writes and then restored. Later passes rely on
            // claimedDependants holding exactly the accepted numbers.
            for (int i = 0; i < engMgr.DataCache.FS5List.Rows.Count; i++)
            {
                TaxDataRep.FS5ListRow listRow = engMgr.DataCache.FS5List.Rows[i] as TaxDataRep.FS5ListRow;

                if (listRow != null)
                {
                    calculated = false;

                    try
                    {
                        if (!listRow.IsCNull() && !listRow.IsQNull() && listRow.C.Length != 0 && listRow.Q.Length != 0)
                        {
                            int firstDependant = FindT778Index(listRow.C, listRow.Q);
                            if (firstDependant != 0)
                            {
                                if (ContainsValue(claimedDependants, firstDependant))
                                {
                                    engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.DuplicateDepend);
                                    bool previousState = engMgr.EnableInMemDbNotification;
                                    engMgr.EnableInMemDbNotification = true;
                                    engMgr.SetData("FS5List", "fs5lst:doantsocfsoc_Indirect", i, "");
                                    engMgr.SetData("FS5List", "fs5lst:dclndpnd", i, "");
                                    engMgr.EnableInMemDbNotification = previousState;
                                }
                                else
                                {
                                    // The accepted number is recorded before CQK runs, so later
                                    // entries see it as already claimed.
                                    claimedDependants[claimedCount++] = firstDependant;
                                    SetDependantFields(i, firstDependant);
                                    calculated = true;
                                }
                            }
                        }

                        if (!listRow.IsVNull() && !listRow.IsUNull() && listRow.V.Length != 0 && listRow.U.Length != 0)
                        {
                            int secondDependant = FindT778Index(listRow.V, listRow.U);
                            if (secondDependant != 0)
                            {
                                if (ContainsValue(claimedDependants, secondDependant))
                                {
                                    engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.DuplicateDepend);
                                    bool previousState = engMgr.EnableInMemDbNotification;
                                    engMgr.EnableInMemDbNotification = true;
                                    engMgr.SetData("FS5List", "fs5lst:doantsocsp_Indirect", i, "");
                                    engMgr.SetData("FS5List", "fs5lst:dclndpnd_Indirect", i, "");
                                    engMgr.EnableInMemDbNotification = previousState;
                                }
                                else
                                {
                                    claimedDependants[claimedCount++] = secondDependant;
                                    SetDependantFields(i, secondDependant);
                                    calculated = true;
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            StringCollection claimedKeys = new StringCollection();
            double totalFirstClaims = 0.0;
            double totalSecondClaims = 0.0;
            double totalIncomeExcess = 0.0;
            double totalMinorAmounts = 0.0;
            double supplement = 0.0;
            // The supplement total is rebuilt from zero on every run.
            PWS.Line5872_3 = 0.0;
            // The first-column amount per dependant is capped at WB, scaled by the amount factor.
            double maximumClaim = DolMultiply(PENSION_ONTARIO_MAX_3A, amountFactor);

            // Second pass, for amounts. It only runs after the duplicate pass has filled
            // claimedDependants, because the RQK checks below test membership in that array.
            for (int i = 0; i < engMgr.DataCache.FS5List.Rows.Count; i++)
            {
                TaxDataRep.FS5ListRow listRow = engMgr.DataCache.FS5List.Rows[i] as TaxDataRep.FS5ListRow;

                if (listRow == null)
                {
                    continue;
                }

                try
                {
                    calculated = false;
                    if (!listRow.IsCNull() && !listRow.IsQNull() && listRow.C.Length != 0 && listRow.Q.Length != 0)
                    {
                        int dependantNumber = FindT778Index(listRow.C, listRow.Q);
                        int dependantIndex = dependantNumber - 1;
                        TaxDataRep.DependantRow dependant = engMgr.DataCache.Dependant.Rows[dependantIndex] as TaxDataRep.DependantRow;
                        string birthDate = dependant.IsdobNull() ? "" : dependant.dob;
                        int age = 0;
                        if (birthDate.Length == 8 && int.TryParse(birthDate.Substring(0, 4), out age))
                        {
                            age = TaxEngineManager.TAX_YEAR - age;
                        }
                        // The first-column amount is skipped for the dependant already claimed on
                        // the main row, so one dependant never gets both amounts. An unknown birth
                        // date leaves age at 0, which also excludes the entry.
                        if (age >= 18 && ContainsValue(claimedDependants, dependantNumber) && (!eligibleClaimed || !row.M.Equals(listRow.C) || !row.W.Equals(listRow.Q)))
                        {
                            listRow.A = engMgr.GetValue(engMgr.DataCache.Dependant, "RelationDBCharAmt", dependantIndex);
                            listRow.S = Sub(row.YK, listRow.A);
                            if (listRow.S > maximumClaim)
                            {
                                listRow.S = maximumClaim;
                            }
                            listRow.S = DolMultiply(listRow.S, claimFactor);
                            totalFirstClaims += listRow.S;
                            calculated = true;
                            listRow.R = listRow.C + "-" + listRow.Q;
                            claimedKeys.Add(listRow.R);
                            listRow.M = (dependant.IsrelatNull() ? "1" : dependant.relat);
                            listRow.W = ((birthDate.Length > 4) ? birthDate.Substring(0, 4) : "");
                            string fullName = dependant.IsMNull() ? "1" : dependant.M;
                            if (fullName.Length > 25 && fullName.IndexOf("-", 20, fullName.Length - 20) >= 0)
                            {
                                // Same split as on the main row: the first part up to the hyphen,
                                // then the rest.
                                int splitIndex = fullName.IndexOf("-", 20, fullName.Length - 20);
                                listRow.D = fullName.Substring(0, splitIndex);
                                listRow.O = fullName.Substring(splitIndex);
                            }
                            else
                            {
                                listRow.D = fullName;
                            }
                        }
                    }
                    // An entry that did not qualify has its first-column outputs zeroed.
                    if (!calculated)
                    {
                        listRow.R = (listRow.D = (listRow.O = ""));
                        listRow.W = (listRow.M = "");
                        listRow.A = (listRow.S = 0.0);
                    }
                    calculated = false;
                    if (!listRow.IsVNull() && !listRow.IsUNull() && listRow.V.Length != 0 && listRow.U.Length != 0)
                    {
                        int dependantNumber = FindT778Index(listRow.V, listRow.U);
                        int dependantIndex = dependantNumber - 1;
                        TaxDataRep.DependantRow dependant = engMgr.DataCache.Dependant.Rows[dependantIndex] as TaxDataRep.DependantRow;
                        string birthDate = dependant.IsdobNull() ? "" : dependant.dob;
                        int age = -1;
                        if (birthDate.Length == 8 && int.TryParse(birthDate.Substring(0, 4), out age))
                        {
                            age = TaxEngineManager.TAX_YEAR - age;
                        }
                        string infirmFlag = dependant.IsinfirmNull() ? "1" : dependant.infirm;
                        // The second column only takes adults who kept their slot in the first
                        // pass and whose key was not already used in the first column of any row.
                        // A dependant flagged "1" qualifies here only from age 65.
                        if (age >= 18 && ContainsValue(claimedDependants, dependantNumber) && !claimedKeys.Contains(listRow.V + "-" + listRow.U) && (!infirmFlag.Equals("1") || age >= 65))
                        {
                            double maximumAmount = ONTARIO_HEALTH_PREMIUM_MIN;
                            double infirmAmount = 0.0;
                            if (!infirmFlag.Equals("1"))
                            {
                                listRow.CK = "E";
                                infirmAmount = GST_BC_ONE_TB;
                                maximumAmount = ONTARIO_HEALTH_PREMIUM_3A;
                            }
                            else
                            {
                                listRow.CK = "N";
                                infirmAmount = 0.0;
                            }
                            // Same rule as the main row: an entered amount survives only when it
                            // matches EZ or 0, and otherwise becomes 0.
                            if (!IsChecked(listRow, "kddedchramt"))
                            {
                                listRow.RK = infirmAmount;
                            }
                            else if (!DblEqual(listRow.RK, GST_BC_ONE_TB))
                            {
                                if (!DblEqual(listRow.RK, 0.0))
                                {
                                    maximumAmount = ONTARIO_HEALTH_PREMIUM_MIN;
                                    listRow.RK = 0.0;
                                }
                            }
                            // The cap follows the final RK, not the first guess. An amount equal
                            // to EZ counts as infirm and uses HB, and anything else uses EB.
                            if (DblEqual(listRow.RK, GST_BC_ONE_TB))
                            {
                                infirmCount++;
                                maximumAmount = ONTARIO_HEALTH_PREMIUM_3A;
                            }
                            else
                            {
                                maximumAmount = ONTARIO_HEALTH_PREMIUM_MIN;
                            }
                            // GK carries the main-row claim for the same dependant, so that amount
                            // is offset against this entry.
                            if (eligibleClaimed && row.M.Equals(listRow.V) && row.W.Equals(listRow.U))
                            {
                                listRow.GK = row.FK;
                            }
                            else
                            {
                                listRow.GK = 0.0;
                            }
                            listRow.YK = engMgr.GetValue(engMgr.DataCache.Dependant, "RelationDBCharAmt", dependantIndex);
                            listRow.FK = row.MK + listRow.RK;
                            listRow.WK = Sub(listRow.FK, listRow.YK);
                            if (listRow.WK > maximumAmount)
                            {
                                listRow.WK = maximumAmount;
                            }
                            listRow.WK = DolMultiply(listRow.WK, amountFactor);
                            listRow.MK = DolMultiply(Sub(listRow.WK, listRow.GK), claimFactor);
                            totalSecondClaims += listRow.MK;
                            calculated = true;
                            listRow.XK = listRow.V + "-" + listRow.U;
                            listRow.BK = ((birthDate.Length > 4) ? birthDate.Substring(0, 4) : "");
                            listRow.QK = engMgr.GetString(engMgr.DataCache.Dependant, "qlfyctodpnddclnamt", dependantIndex);
                            string fullName = engMgr.GetString(engMgr.DataCache.Dependant, "fnstnamemidinit", dependantIndex);
                            if (fullName.Length > 25 && fullName.IndexOf("-", 20, fullName.Length - 20) >= 0)
                            {
                                // Same 25-character split, applied to the name read from the
                                // dependant table.
                                int splitIndex = fullName.IndexOf("-", 20, fullName.Length - 20);
                                listRow.KK = fullName.Substring(0, splitIndex);
                                listRow.ZK = fullName.Substring(splitIndex);
                            }
                            else
                            {
                                listRow.KK = fullName;
                            }
                        }
                    }
                    // An entry that did not qualify has its second-column outputs zeroed.
                    if (!calculated)
                    {
                        listRow.XK = (listRow.KK = (listRow.ZK = ""));
                        listRow.BK = (listRow.QK = (listRow.CK = ""));
                        listRow.RK = (listRow.FK = (listRow.YK = (listRow.WK = (listRow.GK = (listRow.MK = 0.0)))));
                    }
                }
                catch (Exception)
                {
                }
            }

            // The count holds only entries whose final amount matched EZ.
            row.D = infirmCount;
            // XK.YQ is also rebuilt from zero before the dependant loop adds to it.
            userFederalTax.Line330_DP = 0.0;

            for (int i = 0; i < engMgr.DataCache.Dependant.Rows.Count; i++)
            {
                TaxDataRep.DependantRow dependant = engMgr.DataCache.Dependant.Rows[i] as TaxDataRep.DependantRow;

                if (dependant == null)
                {
                    continue;
                }

                try
                {
                    string birthDate = dependant.IsdobNull() ? "" : dependant.dob;
                    int age = 0;
                    if (birthDate.Length == 8 && int.TryParse(birthDate.Substring(0, 4), out age))
                    {
                        age = TaxEngineManager.TAX_YEAR - age;
                    }
                    // Only dependants marked "E" that pass TQ add medical amounts.
                    if (!dependant.IsIKNull() && dependant.IK.Equals("E"))
                    {
                        FixProvincialMed(i + 1);
                        double threshold = dependant.DK;
                        double expenses = dependant.WK;
                        PWS.MZ = dependant.GK;
                        // The 3% figure is kept twice: threshold is capped at MZ for the
                        // income-excess amount, while supplementThreshold keeps the uncapped 3%
                        // until it is capped at YK.SZ below. For example, a DK of 40000 gives 1200
                        // for both before their caps.
                        double supplementThreshold = (threshold *= 0.03);
                        if (threshold > GST_BC_TN)
                        {
                            threshold = GST_BC_TN;
                        }
                        PWS.EZ = threshold;
                        double incomeExcess = Sub(expenses, threshold);
                        // Minors passing GRK add only their GK to the minor total and skip the
                        // income-excess and supplement steps.
                        if (age < 18 && QT(dependant.relat))
                        {
                            totalMinorAmounts += dependant.GK;
                            userFederalTax.Line330_DP += dependant.GK;
                            continue;
                        }
                        // Adults add their GK to XK.YQ only when RQ is set.
                        if (provinceFlag)
                        {
                            userFederalTax.Line330_DP += dependant.GK;
                        }
                        totalIncomeExcess += incomeExcess;
                        if (supplementThreshold > PWS.Line5872_2M)
                        {
                            supplementThreshold = PWS.Line5872_2M;
                        }
                        // The supplement for each dependant is capped at YK.IZ. YK.AZ keeps the
                        // last dependant's value, and YK.HZ keeps the running sum.
                        supplement = Sub(PWS.MZ, supplementThreshold);
                        if (supplement > PWS.Line5872_3M)
                        {
                            supplement = PWS.Line5872_3M;
                        }
                        PWS.AZ = supplement;
                        PWS.Line5872_3 += supplement;
                    }
                }
                catch (Exception)
                {
                }
            }

            // If the user has entered this amount, it may only be lowered to the computed total,
            // and not even that when L.CQ is set. Otherwise the total replaces it with L.HQ set.
            if (IsChecked(row, "bnfttdwhldchramt"))
            {
                if (row.WK > totalFirstClaims && !engMgr.AllowOverride)
                {
                    row.WK = totalFirstClaims;
                }
            }
            else
            {
                bool previousState = engMgr.EnableInMemDbNotification;
                engMgr.EnableInMemDbNotification = true;
                if (!DblEqual(row.WK, totalFirstClaims))
                {
                    row.WK = totalFirstClaims;
                }
                engMgr.EnableInMemDbNotification = previousState;
            }

            // Same rule for the second-column total.
            if (IsChecked(row, "menfttKDEDChrAmt"))
            {
                if (row.EK > totalSecondClaims && !engMgr.AllowOverride)
                {
                    row.EK = totalSecondClaims;
                }
            }
            else
            {
                bool previousState = engMgr.EnableInMemDbNotification;
                engMgr.EnableInMemDbNotification = true;
                if (!DblEqual(row.EK, totalSecondClaims))
                {
                    row.EK = totalSecondClaims;
                }
                engMgr.EnableInMemDbNotification = previousState;
            }

            row.HK = totalIncomeExcess;
            userFederalTax.FQ = totalMinorAmounts;
        }

        protected virtual bool CanClainEligibleDependant
        {
            get
            {
                engMgr.DataCache.UserFedWorkSheet.Rows[rowId].ToString();
                if (workFlag4)
                {
                    // Returns false only when QK.IK matches one of the two codes and neither AK.MK
                    // nor AK.CK is 1.
                    if ((userInfo.MaritalStatus.Equals(TaxEngineManager.meritalMarriedString) || userInfo.MaritalStatus.Equals(TaxEngineManager.meritalCommonLawString)) && Netfile.L5529 != 1 && (userInfo.MaritalStatus.Equals(TaxEngineManager.meritalMarriedString) || userInfo.MaritalStatus.Equals(TaxEngineManager.meritalCommonLawString)) && Netfile.L5522 != 1)
                    {
                        return false;
                    }
                    return true;
                }
                return false;
            }
        }

        private bool ContainsValue(int[] values, int target)
        {
            foreach (int value in values)
            {
                if (value == target)
                {
                    return true;
                }
            }
            return false;
        }

        private void SetDependantFields(int formRow, int dependantNumber)
        {
            int rowIndex = dependantNumber - 1;
            engMgr.SetData(global::A.FI.M(14817), global::A.FI.M(14759), formRow, engMgr.GetData(engMgr.DataCache.Dependant, "L9927", rowIndex));
            engMgr.SetData(global::A.FI.M(14817), global::A.FI.M(14764), formRow, engMgr.GetData(engMgr.DataCache.Dependant, "L9926", rowIndex));
            engMgr.SetData(global::A.FI.M(14817), global::A.FI.M(14769), formRow, engMgr.GetData(engMgr.DataCache.Dependant, "L5020", rowIndex));
            engMgr.SetData(global::A.FI.M(14817), global::A.FI.M(14774), formRow, engMgr.GetData(engMgr.DataCache.Dependant, "L5021", rowIndex));
            string value = engMgr.GetData(engMgr.DataCache.Dependant, "L4380", rowIndex).ToString();
            int splitIndex = -1;
            if (value.Length > 25)
            {
                splitIndex = value.IndexOf(global::A.FI.M(116), 20, value.Length - 20);
            }
            if (splitIndex >= 0)
            {
                engMgr.SetData(global::A.FI.M(14817), global::A.FI.M(14803), formRow, value.Substring(0, splitIndex));
                engMgr.SetData(global::A.FI.M(14817), global::A.FI.M(14810), formRow, value.Substring(splitIndex));
            }
            else
            {
                engMgr.SetData(global::A.FI.M(14817), global::A.FI.M(14803), formRow, value);
            }
        }

        private bool QT(string K)
        {
            if (string.IsNullOrEmpty(K))
            {
                return true;
            }
            string text;
            if ((text = K) != null && (text == global::A.FI.M(5761) || text == global::A.FI.M(5778) || text == global::A.FI.M(5789) || text == global::A.FI.M(5796)))
            {
                return true;
            }
            return false;
        }

        private void processT3j()
        {
            TaxDataRep.UserSchedule2Row schedule = engMgr.DataCache.UserSchedule2.Rows[rowId] as TaxDataRep.UserSchedule2Row;
            if (schedule != null)
            {
                if (engMgr.IsLinkedReturns)
                {
                    InitFederalSchedule2FromSp(schedule, true);
                }
                ValidateSchedule2(schedule);
            }
        }

        private void InitFederalSchedule2FromSp(TaxDataRep.UserSchedule2Row schedule, bool recalculate)
        {
            // If no recalculation is asked for, or the flag is set, every input line is zeroed so
            // that nothing carries over.
            if (!recalculate || IsChecked(schedule, global::A.FI.M(13015)))
            {
                schedule.B = 0.0;
                schedule.Q = 0.0;
                schedule.C = 0.0;
                schedule.R = 0.0;
                schedule.O = 0.0;
                schedule.W = 0.0;
                schedule.S = 0.0;
                return;
            }
            double multiplier = 1.0;
            if (!engMgr.IsBankrupt)
            {
                multiplier = ProrateFactor;
            }
            schedule.B = DolMultiply(spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFedWorkSheet, global::A.FI.M(14274)), multiplier);
            schedule.Q = spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, global::A.FI.M(14295));
            schedule.C = spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, global::A.FI.M(12562));
            schedule.S = DolMultiply(spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, global::A.FI.M(14310)), multiplier);
            if (spouseEngMgr.GetString(spouseEngMgr.DataCache.UserSchedule11, global::A.FI.M(7302)).Equals(global::A.FI.M(3044)))
            {
                schedule.R = spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserSchedule11, global::A.FI.M(4000));
            }
            else
            {
                schedule.R = 0.0;
            }
            double amount = spouseEngMgr.GetValue(global::A.FI.M(5452), global::A.FI.M(12168));
            // Above the XK.S threshold, the amount is taken from another field instead and scaled
            // by 6.6667 (that is, 20/3).
            if (amount > userFederalTax.Line3_2)
            {
                amount = DolMultiply(spouseEngMgr.GetValue("T1", global::A.FI.M(4650)), 6.666666666666667);
            }
            schedule.O = amount;
            schedule.W = spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, global::A.FI.M(14325)) + spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, global::A.FI.M(14340)) + spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, global::A.FI.M(14355)) + spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, global::A.FI.M(14370)) + spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, global::A.FI.M(14385)) + spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, global::A.FI.M(14400)) + spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, global::A.FI.M(14415)) + spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, global::A.FI.M(14430)) + spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, global::A.FI.M(14445)) + spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, global::A.FI.M(3810)) + spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, global::A.FI.M(3095)) + spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, global::A.FI.M(3825)) + spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, global::A.FI.M(14464)) + spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserSchedule11, global::A.FI.M(4474)) + spouseEngMgr.GetValue(spouseEngMgr.DataCache.RC269, "Line24");
            if (provinceFlag)
            {
                schedule.W += spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, global::A.FI.M(14479)) + spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, global::A.FI.M(14494)) + spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, global::A.FI.M(14509));
            }
        }

        private void updateIncomeHistory()
        {
            TaxDataRep.RC310Row t4ARow = engMgr.DataCache.RC310.Rows[rowId] as TaxDataRep.RC310Row;
            TaxDataRep.UserSchedule3Row s3Row = engMgr.DataCache.UserSchedule3.Rows[rowId] as TaxDataRep.UserSchedule3Row;
            if (IsChecked(t4ARow, global::A.FI.M(12139)))
            {
                // Each 0.5 factor halves its source: Q of 1,000 gives C of 500, and R of 300 gives
                // D of 150.
                t4ARow.C = t4ARow.Q * 0.5;
                t4ARow.D = t4ARow.R * 0.5;
                t4ARow.O = DolMultiply(s3Row.CD, 0.5);
                t4ARow.W = t4ARow.D + t4ARow.O;
                s3Row.RD = t4ARow.W;

                // The value is copied only when positive or when L.HZ is set, so a zero or
                // negative W leaves CK.RK as it was unless HZ is on.
                if (t4ARow.W > 0.0 || engMgr.IsDeceased)
                    userIncome.Line127 = t4ARow.W;

                // M comes from the capital gain table only when the second flag is off; otherwise
                // the stored M is kept.
                if (IsChecked(t4ARow, global::A.FI.M(13411)) != true)
                    t4ARow.M = GetValue(engMgr.DataCache.UserCapitalGain, global::A.FI.M(4771));

                // With RQ set, S becomes M times 0.6667: M of 3,000 gives S of about 2,000.
                if (provinceFlag)
                    t4ARow.S = DolMultiply(t4ARow.M, 0.6667);
                else
                    t4ARow.S = t4ARow.M;

                // ER is D held between 0 and W: D of 150 with W of 100 gives 100, and a negative D
                // gives 0.
                P479.RC310 = t4ARow.D;
                if (P479.RC310 > t4ARow.W) P479.RC310 = t4ARow.W;
                if (P479.RC310 < 0.0) P479.RC310 = 0.0;
            }
            else
            {
                t4ARow.C = 0;
                t4ARow.D = 0;
                t4ARow.O = 0;
                t4ARow.W = 0;
                t4ARow.M = 0;
                t4ARow.S = 0;
                P479.RC310 = 0.0;
            }
            updateT1231();
        }

        private void updateT1231()
        {
            TaxDataRep.UserSchedule3Row schedule3= engMgr.DataCache.UserSchedule3.Rows[rowId] as TaxDataRep.UserSchedule3Row;
            TaxDataRep.T936Row t936= engMgr.DataCache.T936.Rows[rowId] as TaxDataRep.T936Row;
            if (t936 == null)
            {
                return;
            }
            t936.WK = schedule3.RD;
            t936.GK = schedule3.JR;
            t936.MK = t936.WK + t936.GK;
            if (t936.MK < 0)
            {
                t936.MK = 0;
            }
            // A negative WK counts as zero in EK, while a negative combined MK is clamped to zero
            // separately.
            t936.EK = ((t936.WK < 0) ? 0 : t936.WK);
            t936.AK = schedule3.BK + schedule3.KZ + schedule3.PZ;
            if (Nzero(schedule3.QD))
            {
                t936.HK = GetValue(engMgr.DataCache.T2017, "l2962") + GetValue(engMgr.DataCache.T2017, "l3224");
            }
            else
            {
                t936.HK = 0;
            }
            t936.IK = t936.AK + t936.HK;
            if (t936.IK < 0)
            {
                t936.IK = 0;
            }
            t936.TK = t936.IK * 0.5;
            t936.PK = Sub(t936.EK, t936.TK);
            t936.NK = t936.MK;
            if (t936.NK > t936.PK)
            {
                t936.NK = t936.PK;
            }
            t936.JK = GetT3Value(global::A.FI.M(4087));
            t936.UK = GetT3Value(global::A.FI.M(13083)) + GetT3Value(global::A.FI.M(15658));
            t936.VK = Sub(t936.JK, t936.UK);
            t936.XZ = t936.VK * 0.5;
            t936.KZ = Sub(t936.NK, t936.XZ);
            t936.B = userNetIncome.Line221;
            t936.Q = ((userIncome.Line126 < 0) ? (0 - userIncome.Line126) : 0);
            t936.C = ((userIncome.Line122 < 0) ? (0 - userIncome.Line122) : 0);
            t936.R = userTaxableIncome.Line251;
            t936.D = userNetIncome.Line224 * 0.5;
            t936.W = t936.KZ;
            if (t936.W > userTaxableIncome.Line253)
            {
                t936.W = userTaxableIncome.Line253;
            }
            t936.A = t936.B + t936.Q + t936.C + t936.R + t936.D + t936.O + t936.W;
            t936.M = userIncome.Line120 + userIncome.Line121;
            t936.S = ((userIncome.Line126 > 0) ? userIncome.Line126 : 0);
            t936.N = ((userIncome.Line122 > 0) ? userIncome.Line122 : 0);
            t936.KK = t936.KZ;
            t936.V = GetValue(engMgr.DataCache.UserT1Line130, global::A.FI.M(13805)) + t936.XK;
            t936.L = GetValue(engMgr.DataCache.UserT1Line130, global::A.FI.M(13816)) + t936.U;
            t936.ZK = t936.M + t936.S + t936.N + t936.L + t936.V + t936.KK;
            t936.BK = t936.A;
            t936.CK = t936.BK + t936.QK;
            t936.RK = t936.ZK;
            t936.FK = t936.RK + t936.DK;
            t936.BZ = t936.JK;
            t936.QZ = t936.VK;
            // QZ becomes 1 when JJ holds for QZ and PJ holds for BZ.
            if (ZeroDol(t936.QZ) && NzeroDol(t936.BZ))
            {
                t936.QZ = 1;
            }
            t936.YK = Sub(t936.CK, t936.FK);
            TaxFormProcessor form= engMgr.GetProcessor(global::A.FI.M(15675), 0);
            if (form != null)
            {
                form.ProcessForm();
            }
        }

        private double ComputePensionIncome()
        {
            double result = 0.0;
            double au3amt = 0.0;
            workValue1 = 0.0;
            workValue2 = 0.0;

            bool eligible = IsChecked(engMgr.DataCache.T1032, "Line1_1N") && (!IsChecked(engMgr.DataCache.T1032, global::A.FI.M(4343)));
            bool bResident = IsCreditChecked();

            result = result + GetMultiValue(engMgr.DataCache.UserT4A, global::A.FI.M(3658));
            result = result + GetMultiValue(engMgr.DataCache.UserT4A, global::A.FI.M(7302));
            result = result + GetMultiValue(engMgr.DataCache.UserT4A, global::A.FI.M(13840));
            if (bResident)
            {
                result = result + GetMultiValue(engMgr.DataCache.UserT4A, global::A.FI.M(4000));
                result = result + GetMultiValue(engMgr.DataCache.UserT4A, global::A.FI.M(12328));
            }

            SetValue(global::A.FI.M(5412), global::A.FI.M(7186), result);

            // XC takes the T4A part only when the group total to this point passes TJ.
            if (eligible)
                if (Nzero(result))
                workValue1 = workValue1 + SumT4AOtherIncome(bResident);


            au3amt = GetT3Value(global::A.FI.M(13792));
            SetValue(global::A.FI.M(5412), global::A.FI.M(13827), au3amt);
            result = result + au3amt;

            double maxwage = 0.0;

            maxwage = GetT5Value(global::A.FI.M(13859));

            // The RIF amounts and the AJ(4513) addition apply only when QBK is true. Otherwise TU
            // gets 0 for that part, and the AJ(13859) value goes to TU but stays out of the
            // result.
            if (bResident)
            {

                au3amt = GetMultiValue(engMgr.DataCache.UserT4RIF, global::A.FI.M(3658));
                au3amt = au3amt + GetMultiValue(engMgr.DataCache.UserT4RIF, global::A.FI.M(3976));
                SetValue(global::A.FI.M(5412), global::A.FI.M(13529), au3amt);
                result = result + au3amt;

                if (eligible)
                    if (Nzero(au3amt))
                    workValue1 = workValue1 + T4RIFPensionAmount;

                maxwage = maxwage + GetT5Value(global::A.FI.M(4513));

                result = result + maxwage;

                SetValue(global::A.FI.M(5412), global::A.FI.M(7160), maxwage);
            }
            else
            {
                SetValue(global::A.FI.M(5412), global::A.FI.M(13529), 0.0);
                SetValue(global::A.FI.M(5412), global::A.FI.M(7160), maxwage);
            }

            result = result + GetValue(engMgr.DataCache.UserT1Line115, global::A.FI.M(4377));
            result = result + GetValue(engMgr.DataCache.UserT1Line115, global::A.FI.M(13264));
            result = result + GetValue(engMgr.DataCache.UserT1Line115, global::A.FI.M(13876));
            result = result + GetValue(engMgr.DataCache.UserT1Line115, global::A.FI.M(5439));


            // GBK and MBK apply only from age 65, and the age check happens once the eligibility
            // flag is on. Because KC is assigned rather than added to, it keeps the zero set at
            // the start when the age test fails.
            if (eligible)
            {
                if (UserAge() >= 65)
                {
                    workValue1 = workValue1 + T4RSPPensionAmount;
                    workValue2 = T4ARCAPensionAmount;
                }
                SetValue("L272", global::A.FI.M(13889), workValue1);
            }

            return result;
        }

        private bool IsCreditChecked()
        {
            // The table is named by a hidden string in both copies; read it through the manager (row 0).
            string value = engMgr.GetString(global::A.FI.M(7275), global::A.FI.M(7294), 0);
            if (value.Equals(global::A.FI.M(3044)) || engMgr.IsBankrupt)
            {
                return true;
            }
            if (UserAge() >= 65)
            {
                return true;
            }
            return false;
        }

        private double T4ARCAPensionAmount
        {
            get
            {
                double result = 0.0;

                foreach (DataRow dr in engMgr.DataCache.T4ARCA.Rows)
                {
                    TaxDataRep.T4ARCARow t4ArcaRow = (TaxDataRep.T4ARCARow)dr;
                    if (t4ArcaRow != null)
                    {
                        if (Nzero(t4ArcaRow.O))
                        {
                            result = result + t4ArcaRow.A;
                        }
                    }
                }

                return result;
            }
        }

        private double T4RSPPensionAmount
        {
            get
            {
                double result = 0.0;

                foreach (DataRow dr in engMgr.DataCache.UserT4RSP.Rows)
                {
                    TaxDataRep.UserT4RSPRow line130T4rspRow = (TaxDataRep.UserT4RSPRow)dr;
                    if (line130T4rspRow != null)
                    {
                        if (Nzero(line130T4rspRow.C))
                        {
                            result = result + line130T4rspRow.U;
                        }
                    }
                }

                return result;
            }
        }

        private double SumT4AOtherIncome(bool resident)
        {
            double result = 0.0;

            foreach (DataRow dr in engMgr.DataCache.UserT4A.Rows)
            {
                TaxDataRep.UserT4ARow t4ARow = (TaxDataRep.UserT4ARow)dr;
                if (t4ARow != null)
                {
                    if (Nzero(t4ARow.C) || (resident == true && (Nzero(t4ARow.W) || Nzero(t4ARow.DK))))
                    {
                        result = result + t4ARow.O;
                    }
                }
            }

            return result;
        }

        private double T4RIFPensionAmount
        {
            get
            {
                double result = 0.0;

                foreach (DataRow dr in engMgr.DataCache.UserT4RIF.Rows)
                {
                    TaxDataRep.UserT4RIFRow line102T4rifRow = (TaxDataRep.UserT4RIFRow)dr;
                    if (line102T4rifRow != null)
                    {
                        if (Nzero(line102T4rifRow.C)
                            || Nzero(line102T4rifRow.D))
                        {
                            result = result + line102T4rifRow.A;
                        }
                    }
                }

                return result;
            }
        }

        private void processInvestmentIncomeCapGainLoss()
        {
            TaxDataRep.UserSchedule4Row schedule = engMgr.DataCache.UserSchedule4.Rows[rowId] as TaxDataRep.UserSchedule4Row;
            if (schedule == null)
            {
                return;
            }
            schedule.B = GetT5Value(global::A.FI.M(4037)) + GetMultiValue(engMgr.DataCache.UserT4PS, global::A.FI.M(3597)) + GetMultiValue(engMgr.DataCache.T5013, "BK") + GetT3Value(global::A.FI.M(5189));
            schedule.M = GetT5Value(global::A.FI.M(3597)) + GetMultiValue(engMgr.DataCache.UserT4PS, global::A.FI.M(13792)) + GetMultiValue(engMgr.DataCache.T5013, "L50600") + GetT3Value("L50100");
            schedule.W = schedule.B + schedule.C + schedule.D;
            userIncome.Line180 = schedule.W;
            schedule.V = schedule.W + schedule.M + schedule.S + schedule.L;
            Netfile.L9911 = GetT3Value(global::A.FI.M(3597));
            Netfile.V = 0.0;
            Netfile.V = Sub(GetMultiValue(engMgr.DataCache.UserT3, global::A.FI.M(3597)), Netfile.L9911);
            double amount = GetT5Value(global::A.FI.M(4672)) + GetT5Value(global::A.FI.M(4422)) + GetT5Value(global::A.FI.M(4474)) + GetT5Value(global::A.FI.M(3645));
            TaxDataRep.NETFILERow info = Netfile;
            info.V += Sub(GetMultiValue(engMgr.DataCache.T5, global::A.FI.M(4672)) + GetMultiValue(engMgr.DataCache.T5, global::A.FI.M(4422)) + GetMultiValue(engMgr.DataCache.T5, global::A.FI.M(3645)), amount);
            schedule.XK = amount + Netfile.L9911 + GetT3Value(global::A.FI.M(3628)) + GetMultiValue(engMgr.DataCache.T5013, "L50100") + GetMultiValue(engMgr.DataCache.T5013, global::A.FI.M(3711)) + GetMultiValue(engMgr.DataCache.T5013, "L54220") + GetT5008Amount();
            // The extra amount is added only when QBK() is false.
            if (!IsCreditChecked())
            {
                schedule.XK += GetT5Value(global::A.FI.M(4513));
            }
            schedule.WK = schedule.XK + schedule.ZK + schedule.QK + schedule.RK + schedule.FK;
            userIncome.Line121 = schedule.WK;
            // AK.O is rewritten and AK.D set only when the total actually changed.
            if (!DblEqual(Netfile.O, schedule.WK))
            {
                Netfile.D = global::A.FI.M(467);
                Netfile.O = schedule.WK;
            }
            schedule.HK = GetMultiValue(engMgr.DataCache.T5013, "L104020") + GetMultiValue(engMgr.DataCache.T5013, "L54300");
            schedule.EK = GetDetailedAmount(engMgr.DataCache.L221_2Details);
            schedule.IK = schedule.GK + schedule.EK + schedule.HK;
            userNetIncome.Line221 = schedule.IK;
        }

        protected double GetDetailedAmount(string columnName)
        {
            return SumDetailColumn(columnName);
        }

        protected double GetDetailedAmount(DataTable offLimitsTable)
        {
            return SumDetailColumn(offLimitsTable);
        }

        protected void UpdateT1212()
        {
            TaxDataRep.T1212Row value = engMgr.DataCache.T1212.Rows[rowId] as TaxDataRep.T1212Row;
            if (value == null)
            {
                return;
            }
            value.B = taxYearText;
            value.C = GetMultiValue(engMgr.DataCache.T4, "Column_8");
            value.R = value.Q + value.C;
            value.O = Sub(value.R, value.D);
        }

        private void recalc(bool K)
        {
            TaxDataRep.RC267Row rc267Row = engMgr.DataCache.RC267.Rows[rowId] as TaxDataRep.RC267Row;
            TaxDataRep.RC268Row rc268Row = engMgr.DataCache.RC268.Rows[rowId] as TaxDataRep.RC268Row;
            TaxDataRep.UserNetIncomeRow netIncome = engMgr.DataCache.UserNetIncome.Rows[rowId] as TaxDataRep.UserNetIncomeRow;
            if (netIncome == null)
            {
                return;
            }
            if (QR)
            {
                return;
            }
            double total = 0d;
            rc267Row.C = rc267Row.B;
            if (rc267Row.C > rc267Row.Q)
            {
                rc267Row.C = rc267Row.Q;
            }
            // Each RC form's deduction is the smaller of 18% of R and 24930. Example: R=200000
            // gives 36000, which is capped at 24930.
            rc267Row.D = DolMultiply(rc267Row.R, 0.18);
            rc267Row.O = 24930d;
            rc267Row.W = rc267Row.D;
            if (rc267Row.W > rc267Row.O)
            {
                rc267Row.W = rc267Row.O;
            }
            rc268Row.C = rc268Row.B;
            if (rc268Row.C > rc268Row.Q)
            {
                rc268Row.C = rc268Row.Q;
            }
            rc268Row.R = Sub(GetValue(engMgr.DataCache.UserSchedule7, global::A.FI.M(13303)) + SumDetailTable(), userNetIncome.B);
            rc268Row.D = GetValue(engMgr.DataCache.UserSchedule7, global::A.FI.M(5166));
            rc268Row.O = Sub(rc268Row.R, rc268Row.D);
            rc268Row.W = rc268Row.O;
            if (rc268Row.W > rc268Row.C)
            {
                rc268Row.W = rc268Row.C;
            }
            rc268Row.M = 24930d;
            rc268Row.N = DolMultiply(rc268Row.S, 0.1);
            rc268Row.U = DolMultiply(rc268Row.V, 0.1);
            rc268Row.XK = rc268Row.U;
            if (rc268Row.XK < rc268Row.L)
            {
                rc268Row.XK = rc268Row.L;
            }
            rc268Row.KK = 0d;
            // KK is set to 24930 and then lowered to each of A, N and XK that is present. The
            // result is the smallest of the figures entered.
            if (Nzero(rc268Row.A) || (Nzero(rc268Row.N) || Nzero(rc268Row.XK)))
            {
                rc268Row.KK = rc268Row.M;
                if (Nzero(rc268Row.A))
                {
                    if (rc268Row.KK > rc268Row.A)
                    {
                        rc268Row.KK = rc268Row.A;
                    }
                }
                if (Nzero(rc268Row.N))
                {
                    if (rc268Row.KK > rc268Row.N)
                    {
                        rc268Row.KK = rc268Row.N;
                    }
                }
                if (Nzero(rc268Row.XK))
                {
                    if (rc268Row.KK > rc268Row.XK)
                    {
                        rc268Row.KK = rc268Row.XK;
                    }
                }
            }
            rc268Row.ZK = rc268Row.KK;
            // When C is present, a zero ZK is replaced with 1.
            if (!ZeroDol(rc268Row.C))
            {
                if (ZeroDol(rc268Row.ZK))
                {
                    rc268Row.ZK = 1d;
                }
            }
            TaxDataRep.RC269Row rc269Row = engMgr.DataCache.RC269.Rows[rowId] as TaxDataRep.RC269Row;
            rc269Row.B = GetMultiValue(engMgr.DataCache.T4, global::A.FI.M(5981));
            rc269Row.C = rc269Row.B + rc269Row.Q;
            if (rc269Row.C > GST_BC_ONE_HIN_SHAREAMT)
            {
                rc269Row.C = GST_BC_ONE_HIN_SHAREAMT;
            }
            rc269Row.R = GST_BC_THREE_PLUS_AMT;
            rc269Row.D = Sub(rc269Row.C, rc269Row.R);
            // 4.95% of D, less XK.RZ, is capped at A. ZK is then limited to both 9% of V and
            // 12465.
            rc269Row.O = DolMultiply(rc269Row.D, 0.0495);
            rc269Row.W = userFederalTax.Line308;
            rc269Row.M = Sub(rc269Row.O, rc269Row.W);
            rc269Row.S = rc269Row.M;
            if (rc269Row.S > rc269Row.A)
            {
                rc269Row.S = rc269Row.A;
            }
            rc269Row.L = Sub(rc269Row.A, rc269Row.S);
            rc269Row.U = rc269Row.N + rc269Row.L;
            rc269Row.XK = DolMultiply(rc269Row.V, 0.09);
            rc269Row.KK = 12465d;
            rc269Row.ZK = rc269Row.U;
            if (rc269Row.ZK > rc269Row.XK)
            {
                rc269Row.ZK = rc269Row.XK;
            }
            if (rc269Row.ZK > rc269Row.KK)
            {
                rc269Row.ZK = rc269Row.KK;
            }
            rc269Row.BK = DolMultiply(rc269Row.QK, 0.18);
            rc269Row.CK = 24930d;
            rc269Row.RK = rc269Row.BK;
            if (rc269Row.RK > rc269Row.CK)
            {
                rc269Row.RK = rc269Row.CK;
            }
            Netfile.VB = rc267Row.R + rc269Row.V;
            Netfile.UB = rc267Row.W + rc268Row.ZK + rc269Row.RK;
            netIncome.Line206 = GetMultiValue(engMgr.DataCache.T4, "L50600");
            netIncome.Line206 += GetMultiValue(engMgr.DataCache.UserT4A, global::A.FI.M(3610));
            netIncome.Line206 += rc267Row.W + rc268Row.ZK + rc269Row.RK;
            netIncome.R = GetMultiValue(engMgr.DataCache.T4, global::A.FI.M(3976)) + GetMultiValue(engMgr.DataCache.UserT4A, global::A.FI.M(5189));
            netIncome.Line207 = netIncome.R + netIncome.D + rc267Row.C + rc268Row.W + rc269Row.ZK;
            netIncome.N = GetMultiValue(engMgr.DataCache.T4, "RCAmount1");
            netIncome.Line212 = netIncome.N + netIncome.A;
            ProcessT778();
            ProcessSchedule8();
            ProcessRC359();
            netIncome.Line229 = GetValue(engMgr.DataCache.RC359, global::A.FI.M(13327)) + GetValue(engMgr.DataCache.TL2, global::A.FI.M(4546)) + GetMultiValue(engMgr.DataCache.T777, "L9368")
                + GetMultiValue(engMgr.DataCache.UserT4PS, global::A.FI.M(13349)) + GetMultiValue(engMgr.DataCache.T4, global::A.FI.M(13362));
            netIncome.JK = GetDetailedAmount(engMgr.DataCache.L232Details);
            netIncome.AK = netIncome.Line232_2_1 + netIncome.NK + userNetIncome.Line232_2_1_2;
            netIncome.Line232 = GetMultiValue(engMgr.DataCache.UserT4AOAS, global::A.FI.M(3976)) + userNetIncome.KZ + GetMultiValue(engMgr.DataCache.UserT4E, "Q") + GetValue(engMgr.DataCache.T1206, global::A.FI.M(12114))
                + netIncome.VK + netIncome.EK + netIncome.AK + netIncome.UK + netIncome.JK + netIncome.Line232_8 + netIncome.Line232_9 + netIncome.Line232_10;
            Netfile.BQ = GetMultiValue(engMgr.DataCache.UserT4E, "Q") + netIncome.VK;
            Netfile.EB = GetMultiValue(engMgr.DataCache.UserT4E, global::A.FI.M(4500)) + netIncome.Line232_8 + workValue3;
            Netfile.GB = Netfile.EB + Netfile.HB;
            netIncome.XZ = GetMultiValue(engMgr.DataCache.UserT4E, "Q") + netIncome.VK;
            ComputeAlimony();
            // BK is zeroed only when it exceeds FK. A message is raised through L.NR first, and
            // L.HQ is set to true around the write and then restored afterwards.
            if (netIncome.Line220 > netIncome.Line230)
            {
                engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.Line1GTLine2, global::A.FI.M(13386), global::A.FI.M(13393));
                bool previousFlag = engMgr.EnableInMemDbNotification;
                engMgr.EnableInMemDbNotification = true;
                if (!DblEqual(netIncome.Line220, 0d))
                {
                    netIncome.Line220 = 0d;
                }
                engMgr.EnableInMemDbNotification = previousFlag;
            }
            netIncome.Line213 = GetMultiValue(engMgr.DataCache.RC62, global::A.FI.M(4546));
            total = 0d;
            total += netIncome.Line207;
            total += netIncome.Line208;
            total += netIncome.Line210;
            total += netIncome.Line212;
            total += netIncome.Line213;
            total += netIncome.Line214;
            total += netIncome.Line217;
            total += netIncome.Line219;
            total += netIncome.Line220;
            total += netIncome.Line221;
            if (provinceFlag)
            {
                total += netIncome.RK;
            }
            else
            {
                netIncome.RK = 0d;
            }
            total += netIncome.Line222;
            total += netIncome.Line224;
            total += netIncome.Line229;
            total += netIncome.Line231;
            total += netIncome.Line232;
            netIncome.Line233 = total;
            double remaining = userIncome.FZ - total;
            netIncome.Line234 = remaining < 0d ? 0d : remaining;
            CalculateLine235Worksheet();
            netIncome.Line235 = GetValue(engMgr.DataCache.UserFedWorkSheet, global::A.FI.M(13062));
            double afterDeduction = netIncome.Line234 - netIncome.Line235;
            netIncome.Line236 = afterDeduction < 0d ? 0d : afterDeduction;
            // When K is true, the method stops after the totals and skips the spouse
            // synchronisation and XRK.
            if (K)
            {
                return;
            }
            // The CC flag keeps GT from running again while it is already running.
            if (!workFlag3)
            {
                if (engMgr.IsLinkedReturns)
                {
                    if (!DblEqual(workValue4, netIncome.Line236))
                    {
                        workFlag3 = true;
                        fireStatusUpdateEvent();
                        workFlag3 = false;
                    }
                }
            }
            if (engMgr.IsLinkedReturns)
            {
                double ownAmount = userInfo.SpouceNetIncome;
                double storedAmount = spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserInfo, global::A.FI.M(11108));
                // When the stored spouse figure in UserInfo changes, BBK runs once more through VQ
                // unless ownAmount is strictly above or strictly below both the stored and the new
                // figure. VQ prevents an endless loop.
                if (!DblEqual(storedAmount, netIncome.Line236))
                {
                    spouseEngMgr.SetData(spouseEngMgr.DataCache.UserInfo, global::A.FI.M(11108), netIncome.Line236);
                    if (!workFlag2)
                    {
                        if (!(ownAmount < storedAmount && ownAmount < netIncome.Line236) && !(ownAmount > storedAmount && ownAmount > netIncome.Line236))
                        {
                            workFlag2 = true;
                            recalc(false);
                            return;
                        }
                    }
                    workFlag2 = false;
                }
                if (MyIncMoreSpInc)
                {
                    ClaimProvSpousalCredits(true);
                }
                else
                {
                    ClaimProvSpousalCredits(false);
                }
                string status = Zero((int)netIncome.Line236) ? global::A.FI.M(390) : global::A.FI.M(467);
                spouseEngMgr.SetData(spouseEngMgr.DataCache.UserInfo, global::A.FI.M(546), status);
            }
            ProcessT929();
            // A present V is added only after XRK, so RZ, DZ and YZ are worked out again with it
            // included.
            if (Nzero(netIncome.Line215))
            {
                total += netIncome.Line215;
                netIncome.Line233 = total;
                remaining = userIncome.FZ - total;
                netIncome.Line234 = remaining < 0d ? 0d : remaining;
                afterDeduction = netIncome.Line234 - netIncome.Line235;
                netIncome.Line236 = afterDeduction < 0d ? 0d : afterDeduction;
            }
            processDeductionAndCredits();
        }

        private void ProcessRC359()
        {
            TaxDataRep.RC359Row JJS = engMgr.DataCache.RC359.Rows[rowId] as TaxDataRep.RC359Row;
            JJS.W = Sub(JJS.C, JJS.O);
            JJS.M = DolMultiply(JJS.W, 0.2d);
            JJS.A = Sub(JJS.Q, JJS.M);
            JJS.S = System.Convert.ToString(RC359_PROV_PER);
            // The rate WT is a percentage that subclasses can override, with 43 as the default.
            // Example: A=1000 gives N=430, and that value is passed to KK.WK.
            JJS.N = DolMultiply(JJS.A, (RC359_PROV_PER / 100d));
            userNetFederalTax.WK = JJS.N;
        }

        private double SumDetailTable()
        {
            double total = 0d;
            System.Data.DataTable table = engMgr.FindTable(global::A.FI.M(13288));
            if (table == null)
            {
                return 0d;
            }
            for (int index = 0; index < table.Rows.Count; index++)
            {
                try
                {
                    if (!table.Rows[index].IsNull(table.Columns[global::A.FI.M(4709)]))
                    {
                        // Only rows whose DER.Z(4709) value matches RMR.B are summed. Null amounts
                        // and conversion failures are skipped, and a missing table gives 0.
                        if (table.Rows[index][global::A.FI.M(4709)].ToString().Equals(global::A.FI.M(17141)))
                        {
                            if (!table.Rows[index].IsNull(table.Columns[global::A.FI.M(4869)]))
                            {
                                total += System.Convert.ToDouble(table.Rows[index][global::A.FI.M(4869)]);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            return total;
        }

        private void processDeductionAndCredits()
        {
            TaxDataRep.UserTaxableIncomeRow income = engMgr.DataCache.UserTaxableIncome.Rows[rowId] as TaxDataRep.UserTaxableIncomeRow;
            if (income == null)
            {
                return;
            }
            income.Line244 = GetMultiValue(engMgr.DataCache.T4, "Line43");
            income.Line248 = GetMultiValue(engMgr.DataCache.T4, "Line37");
            // In the case tested here, O is replaced whenever it differs from the computed limit.
            // In the other case O is only lowered to CK.DZ when it is above that value.
            if ((income.IsWNull() || !IsChecked(income.W)) && !engMgr.AllowOverride)
            {
                double limit = AvailableIncomeLimit;
                if (!DblEqual(limit, income.Line250))
                {
                    income.Line250 = limit;
                }
            }
            else if (income.Line250 > userIncome.DZ)
            {
                income.Line250 = userIncome.DZ;
            }
            income.R = GetMultiValue(engMgr.DataCache.T4, global::A.FI.M(3689)) + GetMultiValue(engMgr.DataCache.T4, "Line41");
            // Only half of the T1212 amount is counted, so 3000 contributes 1500.
            income.D = GetValue(engMgr.DataCache.T1212, "Line4") * 0.5;
            income.Line249 = income.R + income.D + GetValue(engMgr.DataCache.T691, global::A.FI.M(13246)) + GetValue(engMgr.DataCache.RC310, global::A.FI.M(13253));
            income.CK = GetValue(engMgr.DataCache.UserT4E, "Line100");
            income.RK = GetValue(engMgr.DataCache.UserT1Line115, global::A.FI.M(4377)) * 0.15 + GetValue(engMgr.DataCache.UserT1Line115, global::A.FI.M(13264)) * 0.5;
            income.Line256 = income.CK + income.RK + income.DK + income.FK + income.Line256_5 + income.WK + income.GK;
            income.Line251 = income.A + income.S + income.N;
            double total = 0d;
            total += income.Line244;
            total += income.Line248;
            total += income.Line249;
            total += income.Line250;
            total += income.Line251;
            income.L = income.U + income.XK + income.Line5496;
            total += income.L;
            total += income.Line253;
            total += income.Line254;
            if (Nzero(GetValue(engMgr.DataCache.T2222, global::A.FI.M(3645))))
            {
                TaxFormProcessor form = engMgr.GetProcessor("S7_CAP_GAINS", 0);
                if (form != null)
                {
                    form.ProcessForm();
                }
            }
            total += income.BK;
            total += income.Line256;
            income.MK = total;
            double previous = income.Line260;
            double remaining = userNetIncome.Line236 - total;
            // EK is floored at zero. XBK runs only when EK has changed, which avoids redundant
            // form refreshes.
            income.Line260 = remaining < 0d ? 0d : remaining;
            if (!DblEqual(previous, income.Line260))
            {
                ProcessT1A();
            }
            // NZK runs both before and after IRK. The second call picks up the values that IRK
            // changes.
            ProcessFederalTax();
            ProcessT3jAndPensionAdjustment();
            ProcessFederalTax();
        }

        private void ProcessT1A()
        {
            TaxDataRep.T1ARow row = engMgr.DataCache.T1A.Rows[rowId] as TaxDataRep.T1ARow;
            // Form DER.Z(13281) is refreshed only when BK.EK no longer matches the C value on T1A.
            if (!DblEqual(userTaxableIncome.Line260, row.C))
            {
                TaxFormProcessor form = engMgr.GetProcessor(global::A.FI.M(13281), 0);
                if (form != null)
                {
                    form.ProcessForm();
                }
            }
        }

        private double AvailableIncomeLimit
        {
            get
            {
                double available = userNetIncome.Line234 - userIncome.Line117 - userIncome.Line125 + userNetIncome.Line213 + userNetIncome.Line232_9;
                // The UZK limit is applied only when the available amount exceeds CB and CK.RZ is
                // positive. Otherwise the method falls back to CK.DZ.
                if (!(available > OAS_CLAWBACK_MIN_ALT) || !(userIncome.RZ > 0d))
                {
                    return userIncome.DZ;
                }
                double reduction = Sub(userNetIncome.Line235, userIncome.Line114 + userFedWorkSheet.HK);
                double remaining = Sub(userIncome.RZ, reduction);
                return remaining + userIncome.QZ + userIncome.Line145;
            }
        }

        private void ProcessT3jAndPensionAdjustment()
        {
            processT3j();
            processPensionAdjustment();
        }

        private void processPensionAdjustment()
        {
            //Create a Data Row
            TaxDataRep.UserSchedule9Row colRow = engMgr.DataCache.UserSchedule9.Rows[rowId] as TaxDataRep.UserSchedule9Row;
            if (colRow == null)
            {
                return;
            }

            double vBasicPersonalAmount = userNetIncome.Line236;

            // NK stays as entered only when RQ is true; otherwise it is forced to zero.
            if (!provinceFlag)
            {
                colRow.NonElig = 0;
            }

            //Line 8
            colRow.Q = GetMultiValue(engMgr.DataCache.T4, "MedicalExpense") + GetMultiValue(engMgr.DataCache.UserT4A, "MedicalExpense") + GetMultiValue(engMgr.DataCache.T5013, global::A.FI.M(15170));

            double vGetSum = GetDetailedAmount(engMgr.DataCache.S9Details);

            //Line 8 Total
            colRow.C = vGetSum;

            vGetSum = colRow.Q + vGetSum + GetValue(engMgr.DataCache.UserSchedule9, global::A.FI.M(15185)) + GetValue(engMgr.DataCache.UserSchedule9, global::A.FI.M(15198));

            if (colRow.TK > vGetSum)
            {
                // When the CQ flag is set, user-entered amounts above the available sum are kept
                // as entered.
                if (!engMgr.AllowOverride)
                {
                    colRow.TK = vGetSum;
                }
            }

            vGetSum = Sub(vGetSum, colRow.TK);

            if (colRow.PK > vGetSum)
            {
                if (!engMgr.AllowOverride)
                {
                    colRow.PK = vGetSum;
                }
            }

            colRow.IK = Sub(vGetSum, colRow.PK + colRow.NonElig);

            colRow.Line1 = colRow.IK;

            if (engMgr.IsLinkedReturns) //Disability
            {
                spouseEngMgr.SetData(spouseEngMgr.DataCache.UserSchedule9, global::A.FI.M(15185), colRow.TK);
            }

            colRow.KK = colRow.ZK = colRow.XK = 0;

            colRow.U = colRow.Line1 + colRow.Line2 + colRow.W + colRow.Line334;

            // The threshold is 75% of the basic personal amount, and the result is limited to the
            // full amount and to line U.
            colRow.V = DolMultiply(vBasicPersonalAmount, 0.75);

            if (colRow.U < colRow.V) //Line 8
            {
                colRow.BK = colRow.U; //Line 9
            }
            else
            {
                colRow.XK = colRow.A + colRow.S;

                colRow.KK = DolMultiply(colRow.XK, 0.25);

                colRow.ZK = colRow.KK + colRow.V;

                if (colRow.ZK > vBasicPersonalAmount)
                {
                    colRow.ZK = vBasicPersonalAmount;
                }

                colRow.BK = colRow.ZK;

                if (colRow.BK > colRow.U) //Line 10
                {
                    colRow.BK = colRow.U;
                }
            }

            //Line 11
            colRow.CK = colRow.BK + colRow.QK;

            //Line 12 (lesser of line 11 and 200)
            colRow.RK = (colRow.CK < 200) ? colRow.CK : 200;

            //Line 13 (Line 11 minus 12)
            colRow.DK = colRow.CK - colRow.RK;

            //LIne 14 Line 12 X 15 %
            colRow.FK = DolMultiply(colRow.RK, 0.15);

            //Line 15 LINE 13 X 29%
            colRow.YK = DolMultiply(colRow.DK, 0.29);

            // Only up to 1000 of WK qualifies for the 25% rate.
            if (colRow.WK > 1000)
            {
                colRow.WK = 1000;
            }

            //Line 16 25%
            colRow.MK = DolMultiply(colRow.WK, 0.25);

            //Line 17
            colRow.EK = colRow.FK + colRow.YK + colRow.MK;

            SetValue("T1", global::A.FI.M(15217), colRow.EK);
        }

        protected void ProcessSchedule8()
        {
            // When TCK is true, the calculation goes through JCK and the FS8 and FS8Q rows are
            // cleared so that both forms do not carry amounts.
            if (HasOntarioRifIncome)
            {
                workFlag5 = true;
                ProcessCppContributions(provinceFlag);

                ResetFS8();
                return;
            };

            workFlag5 = false;
            // RC381 is cleared on the FS8 path, the reverse of the branch above.
            ResetRC381();
            TaxDataRep.FS8Row colRow = engMgr.DataCache.FS8.Rows[rowId] as TaxDataRep.FS8Row;
            TaxDataRep.FS8QRow colRowQ = engMgr.DataCache.FS8Q.Rows[rowId] as TaxDataRep.FS8QRow;

            bool vDisabled = HasSelfEmployment;

            if (engMgr.IsLinkedReturns)
            {
                // The UserInfo flag is kept in step with the disabled state in both directions,
                // but only when UZ is set.
                bool vHasT2201d = spouseEngMgr.GetString(spouseEngMgr.DataCache.UserInfo, global::A.FI.M(610)).Equals(global::A.FI.M(647));

                if (vDisabled && !vHasT2201d)
                {
                    spouseEngMgr.SetData(spouseEngMgr.DataCache.UserInfo, global::A.FI.M(610), global::A.FI.M(647));
                }
                else if (!vDisabled)
                {
                    if (vHasT2201d)
                    {
                        spouseEngMgr.SetData(spouseEngMgr.DataCache.UserInfo, global::A.FI.M(610), global::A.FI.M(13943));
                    }
                }
            }

            // Disabled is also turned on when the TJ test on CK.ZK passes, after the UserInfo flag
            // has been written, so this extra case never changes that flag.
            vDisabled |= Nzero(userIncome.Line122);

            // Determine if the basic personal amount should be pro-rated
            bool vAbove = provinceFlag;
            int vAge = UserAge();
            bool vSame = engMgr.IsDeceased;

            // Full-year treatment in vSame applies only for ages 18 through 70.
            if (vAge > 70 || vAge < 0x12)
                vSame = false;

            bool vProv02 = false;
            double vMinimumWage = GST_BC_THREE_PLUS_AMT;
            int vMonths = 12;
            bool vProRate = false;
            int vPeriod = GetOASF(false, vAbove, out vProv02, out vMinimumWage, out vMonths, out vProRate);

            // Both month counts start at 12 and change only when SCK reports a partial period or
            // vProv02.
            colRow.QK = colRowQ.B = 12;

            if (vPeriod != 0 || vProv02)
            {
                // Without full-year treatment, the minimum wage falls back to JZ, the default,
                // whatever SCK returned.
                if (!vSame)
                    vMinimumWage = GST_BC_THREE_PLUS_AMT;

                colRow.QK = vPeriod;

                if (vAbove)
                    colRowQ.B = vMonths;
            }

            if (vAbove)
            {
                colRowQ.R = DolMultiply(GST_BC_ONE_HIN_SHAREAMT, colRowQ.B / 12.0);
            }
            else
            {
                colRow.CK = DolMultiply(GST_BC_ONE_HIN_SHAREAMT, colRow.QK / 12.0);
            }

            double vAdditional = 0, vOtherCredits = 0;

            DataRowCollection vRows = GetRows(global::A.FI.M(1068));
            foreach (DataRow dr in vRows)
            {
                // Each row's credit is replaced by the two summed amounts, capped at LZ, only when
                // the NJ test on it passes, the flag is not set and the age is 18 through 70.
                double vCredit = Convert.ToDouble(dr[global::A.FI.M(5981)]);
                bool vLabour = ProvicialSymbol(dr[global::A.FI.M(5166)].ToString()).Equals(global::A.FI.M(1097));

                if (Zero(vCredit))
                {
                    if (!IsChecked(dr, global::A.FI.M(5994)))
                    {
                        if (UserAge() >= 18 && UserAge() <= 70)
                        {
                            vCredit = Convert.ToDouble(dr[global::A.FI.M(4422)]);
                            vCredit += Convert.ToDouble(dr[global::A.FI.M(1073)]);

                            if (vCredit > GST_BC_ONE_HIN_SHAREAMT)
                                vCredit = GST_BC_ONE_HIN_SHAREAMT;
                        }
                    }
                }

                // A row with the DER.Z(5994) flag set always adds zero, whatever amount it holds.
                if(IsChecked(dr, global::A.FI.M(5994)))
                {
                    vCredit = 0;
                }

                if (vLabour)
                    vOtherCredits += vCredit;
                else
                    vAdditional += vCredit;
            }

            double vDisCons, vNonDisCons;

            ComputeCppQppEarnings(vAge, colRow.QK, colRowQ.B, out vDisCons, out vNonDisCons);

            colRow.RK = vDisCons;
            colRowQ.D = vNonDisCons;

            // Each of the two totals is capped at LZ on its own.
            if (vOtherCredits > GST_BC_ONE_HIN_SHAREAMT)
                vOtherCredits = GST_BC_ONE_HIN_SHAREAMT;

            if (vAdditional > GST_BC_ONE_HIN_SHAREAMT)
                vAdditional = GST_BC_ONE_HIN_SHAREAMT;

            if (vAbove)
            {
                // Calculate using the schedule 11 method
                ProcessFS8Q(vDisabled);
                // The Schedule 11 method fills only FS8Q; the FS8 lines below are skipped.
                return;
            }

            // otherwise standard calculation...
            colRow.DK = colRow.CK;

            if (colRow.DK > colRow.RK)
            {
                colRow.DK = colRow.RK;
            }

            //Line 14

            colRow.FK = DolMultiply(vMinimumWage, colRow.QK / 12.0);

            colRow.YK = Sub(colRow.DK, colRow.FK);

            Netfile.L5034 = colRow.WK = engMgr.GetMultiValue(engMgr.DataCache.T4, global::A.FI.M(3658));

            if (Zero(Netfile.L5034))
            {
                if (Netfile.L5549 > 1)
                {
                    if (vDisabled)
                    {
                        // A disabled filer with more than one unit in AK.PK gets a 0.01
                        // placeholder instead of a zero deduction.
                        Netfile.L5034 = 0.01;
                    }
                }
            }

            // Line 15: 4.95% of line 14
            colRow.GK = DolMultiply(colRow.YK, 0.0495);

            colRow.MK = Sub(colRow.WK, colRow.GK);

            userFederalTax.Line308 = colRow.WK;

            // Disabled filers keep the full withheld amount in XK.RZ, with no 4.95% cap.
            if (userFederalTax.Line308 > colRow.GK && !vDisabled)
            {
                userFederalTax.Line308 = colRow.GK;
            }

            if (!engMgr.IsBankrupt)
            {
                //If Paper File, set Income Tax Row 45
                if (!vDisabled || colRow.QK == 0)
                {
                    userTaxResult.Line448 = colRow.MK;

                    if (colRow.QK == 0)
                    {
                        // With zero months there is no credit period, so the carried deduction is
                        // cleared.
                        userFederalTax.Line308 = 0;
                    }
                }
                else
                {
                    userTaxResult.Line448 = 0;
                }
            }
            else
            {
                //If Electronic file, set the Income Tax Row 45 to zero
                userTaxResult.Line448 = 0;
            }

            if (userTaxResult.Line448 < 0.02)
            {
                userTaxResult.Line448 = 0;
            }

            double vAmountForCredit = userIncome.Line122 + userIncome.Line135 + userIncome.Line137 + userIncome.Line139 + userIncome.Line141 + userIncome.Line143;
            double vT4 = GetMultiValue(engMgr.DataCache.T4, global::A.FI.M(1073));
            vAmountForCredit -= vT4;

            Netfile.L371 = 0;
            // AK.RZ is filled only when the T4 amount is negative and the remaining credit base is
            // above 1.
            if (vT4 < 0 && vAmountForCredit > 1)
            {
                Netfile.L371 = vAmountForCredit;
            }
            Netfile.L373 = 0;
            Netfile.L399 = 0;
            userNetIncome.Line222 = 0;
            userFederalTax.Line310 = 0;

            if (Zero(colRow.RK))
            {
                colRow.NK = 0;
                // With full-year treatment and no pro-rating, the full 12 months are used;
                // otherwise QK months are used. For example, QK = 4 gives one third.
                colRow.EK = DolMultiply(vAmountForCredit, (vSame && !vProRate ? 12 : colRow.QK) / 12.0);

                Netfile.L373 = colRow.V;

                colRow.AK = colRow.EK + colRow.V;
                double vSalary = DolMultiply(GST_BC_ONE_HIN_SHAREAMT, (vSame && !vProRate ? 12 : colRow.QK) / 12.0);
                if (colRow.AK > vSalary)
                {
                    colRow.AK = vSalary;
                }

                colRow.HK = DolMultiply(vMinimumWage, (vSame && !vProRate ? 12 : colRow.QK) / 12.0);

                colRow.IK = Sub(colRow.AK, colRow.HK);
                colRow.TK = DolMultiply(colRow.IK, 0.099);
                colRow.PK = DolMultiply(colRow.TK, 0.50);
                userTaxResult.Line421 = colRow.TK;
                userNetIncome.Line222 = colRow.PK;
                userFederalTax.Line310 = colRow.PK;
                // The NJ path zeroes every line the other branch uses, so neither method leaves
                // stale figures.
                colRow.NK = colRow.KK = colRow.JK = colRow.UK = colRow.VK = colRow.XZ = colRow.KZ = colRow.BZ = colRow.QZ = 0;
                colRow.CZ = colRow.RZ = colRow.DZ = colRow.FZ = colRow.YZ = colRow.OZ = colRow.WZ = colRow.GZ = colRow.MZ = 0;
                return;
            }

            colRow.NK = DolMultiply(vAmountForCredit, (vSame && !vProRate ? 12 : colRow.QK) / 12.0);

            Netfile.L373 = colRow.V;

            // Only category 5 computes the CPT-20 additional personal amount; every other category
            // clears that form.
            if (Netfile.L5030 == 0x5)
            {
                Netfile.L399 = colRow.KK = UK(colRow.QK, vSame);
            }
            else
            {
                //Additional Personal Amount
                Netfile.L399 = colRow.KK = 0;
                TK();
            }

            colRow.JK = colRow.NK + colRow.V + colRow.KK;

            colRow.UK = colRow.WK;

            colRow.VK = Sub(colRow.UK, colRow.GK);

            colRow.XZ = Sub(colRow.UK, colRow.VK);

            // A factor of 20.202 turns the excess withholding back into an income amount at a
            // 4.95% rate, since 1 / 0.0495 is about 20.202.
            colRow.KZ = DolMultiply(colRow.XZ, 20.202);

            colRow.BZ = Sub(colRow.CK, colRow.FK);

            colRow.QZ = Sub(colRow.BZ, colRow.KZ);

            colRow.CZ = colRow.JK;

            if (colRow.CZ > colRow.QZ)
            {
                colRow.CZ = colRow.QZ;
            }

            colRow.RZ = Sub(colRow.FK, colRow.RK);

            colRow.DZ = Sub(colRow.JK, colRow.BZ);

            colRow.FZ = Sub(colRow.RZ, colRow.DZ);

            colRow.YZ = Sub(colRow.CZ, colRow.FZ);

            colRow.OZ = DolMultiply(colRow.YZ, 0.099);

            colRow.WZ = DolMultiply(colRow.VK, 2);

            colRow.GZ = Sub(colRow.OZ, colRow.WZ);

            if (!engMgr.IsBankrupt)
            {
                if (vDisabled)
                {
                    if (colRow.QK != 0)
                    {
                        // For disabled paper filers with months, half of the amount by which twice
                        // the excess exceeds OZ is posted as tax, and the deduction is reduced by
                        // the same amount.
                        userTaxResult.Line448 = DolMultiply(Sub(colRow.WZ, colRow.OZ), 0.50);

                        if (userTaxResult.Line448 > 0)
                        {
                            userFederalTax.Line308 = Sub(userFederalTax.Line308, userTaxResult.Line448);
                        }
                    }
                }
            }
            colRow.MZ = DolMultiply(colRow.GZ, 0.50);

            userTaxResult.Line421 = colRow.GZ;

            userNetIncome.Line222 = colRow.MZ;

            userFederalTax.Line310 = colRow.MZ;

            // The lines used only on the NJ path are zeroed so that only one method's figures stay
            // on the row.
            colRow.EK = colRow.AK = colRow.HK = colRow.IK = colRow.TK = colRow.PK = 0;
        }

        protected void ProcessFS8Q(bool K)
        {
            TaxDataRep.FS8QRow colRow = engMgr.DataCache.FS8Q.Rows[rowId] as TaxDataRep.FS8QRow;

            //Line 13 (Lesser of line 7 amount and line 8 amount)
            colRow.O = colRow.R;

            if (colRow.O > colRow.D)
            {
                colRow.O = colRow.D;
            }

            //Line 15

            colRow.W = DolMultiply(GST_BC_THREE_PLUS_AMT, colRow.B / 12.0);
            // Line 15 is the income on line 13 above the minimum wage pro-rated by months; for
            // example, B = 6 halves JZ.
            colRow.M = Sub(colRow.O, colRow.W);

            //Line 16
            Netfile.L5033 = colRow.A = engMgr.GetMultiValue(engMgr.DataCache.T4, global::A.FI.M(4474));

            //Line 17

            colRow.S = DolMultiply(colRow.M, 0.05175);
            // N is the tax withheld beyond the 5.175% allowance worked out from M, and it never
            // goes below zero.
            colRow.N = Sub(colRow.A, colRow.S);

            //Line 18
            userFederalTax.Line308 = colRow.A;
            if (userFederalTax.Line308 > colRow.S)
            {
                if (!K)
                {
                    userFederalTax.Line308 = colRow.S;
                }
            }



            // For electronic filing, or when K is set, no income tax deducted is reported; only a
            // paper filing without K carries N.
            if (!engMgr.IsBankrupt && !K)
            {
                userTaxResult.Line448 = colRow.N;
            }
            //If Electronic file, set the total income tax deducted to zero
            else
            {
                userTaxResult.Line448 = 0;
            }

            // Amounts under two cents are treated as zero, which keeps rounding residue off the
            // form.
            if (userTaxResult.Line448 < 0.02)
            {
                userTaxResult.Line448 = 0;
            }

            SetValue(global::A.FI.M(13901), global::A.FI.M(13910), userTaxResult.Line448);



            //Line 22 Total income tax deducted
            double vT4 = GetMultiValue(engMgr.DataCache.T4, global::A.FI.M(1073));

            //Line 23 - All Salary

            colRow.Q = DolMultiply(GetValue(global::A.FI.M(13925), global::A.FI.M(12343)) - vT4, colRow.B / 12.0);

            // Salary net of the T4 amount, pro-rated by B/12, can go negative when vT4 is larger,
            // so it is floored at zero.
            if (colRow.Q < 0)
            {
                colRow.Q = 0;
            }

            colRow.C = GetValue(global::A.FI.M(13934), global::A.FI.M(7294));

            //23 Salary
            Netfile.L371 = colRow.Q;

            //23 c Employment Insurance
            Netfile.L373 = colRow.C;

            // The NJ test on D selects the short OK path, which gives half of 10.35% of the salary
            // above the pro-rated minimum wage and then returns.
            if (Zero(colRow.D))
            {
                #region"Income Tax calculation for OK"

                    //d. Total Salary and Employment Insurance

                colRow.L = colRow.Q + colRow.C;

                //e. Maximum Salary for Calculation of Credit

                double vSalary = DolMultiply(GST_BC_ONE_HIN_SHAREAMT, colRow.B / 12.0);

                // Salary plus EI is capped at LZ pro-rated by months; for example, with B = 6 the
                // cap is LZ / 2.
                if (colRow.L > vSalary)
                {
                    colRow.L = vSalary;
                }


                //f. Minimum Wage
                colRow.U = DolMultiply(GST_BC_THREE_PLUS_AMT, colRow.B / 12.0);

                //g. (d minus e but not less than zero)
                colRow.V = Sub(colRow.L, colRow.U);

                colRow.XK = DolMultiply(colRow.V, 0.1035);

                colRow.KK = DolMultiply(colRow.XK, 0.50);
                userNetIncome.Line222 = colRow.KK;

                userFederalTax.Line310 = colRow.KK;

                #endregion

                    // The early return leaves the all-other-provinces lines on the row unchanged.
                return;
            }

            #region "Income Tax calculation for All Other Provinces"

                // From here down is the path used when the NJ test on D fails.
            colRow.ZK = colRow.Q + colRow.C;

            //l. basic claim
            colRow.BK = colRow.A;

            //n
            colRow.QK = Sub(colRow.A, colRow.S);

            // CK is the part of the basic claim that the excess on line n does not cover.
            colRow.CK = Sub(colRow.BK, colRow.QK);

            //q. Multiply line p by 19.3237
            colRow.FK = colRow.RK = DolMultiply(colRow.CK, 19.3237);

            //r.
            colRow.DK = Sub(colRow.R, colRow.W);

            //s.
            colRow.YK = Sub(colRow.DK, colRow.FK);

            //t.

            colRow.WK = colRow.ZK;

            // Line t is the income of line ZK limited to line s.
            if (colRow.WK > colRow.YK)
            {
                colRow.WK = colRow.YK;
            }

            //u.
            colRow.GK = Sub(colRow.W, colRow.D);

            //w.
            colRow.MK = Sub(colRow.ZK, colRow.DK);

            //x
            colRow.EK = Sub(colRow.GK, colRow.MK);

            //y.
            colRow.AK = Sub(colRow.WK, colRow.EK);

            //z.
            colRow.HK = DolMultiply(colRow.AK, 0.1035);

            //aa.
            colRow.IK = DolMultiply(colRow.N, 2);

            //ab
            colRow.TK = Sub(colRow.HK, colRow.IK);

            // vAddTax1 is assigned only on a paper filing with K set; no other path reads it.
            double vAddTax1;

            if (!engMgr.IsBankrupt)
            {
                if (K)
                {
                    // Half of the amount by which twice N exceeds the 10.35% figure is posted as
                    // extra tax, and XK.RZ is reduced by the same amount.
                    vAddTax1 = DolMultiply(Sub(colRow.IK, colRow.HK), 0.50);
                    SetValue(global::A.FI.M(13901), global::A.FI.M(13910), vAddTax1);


                    userFederalTax.Line308 = Sub(userFederalTax.Line308, vAddTax1);
                }
            }

            // Line PK is half of TK, and it is copied to both V.CK and XK.DZ.
            colRow.PK = DolMultiply(colRow.TK, 0.50);

            userNetIncome.Line222 = colRow.PK;

            userFederalTax.Line310 = colRow.PK;

            #endregion

        }

        private double UK(int K, bool Z)
        {
            TaxDataRep.CPT20Row colRow = engMgr.DataCache.CPT20.Rows[rowId] as TaxDataRep.CPT20Row;

            TaxDataRep.FS8Row colRowFS8 = engMgr.DataCache.FS8.Rows[rowId] as TaxDataRep.FS8Row;

            TaxDataRep.RC381Row colRowRC381 = engMgr.DataCache.RC381.Rows[rowId] as TaxDataRep.RC381Row;

            //Calculate Provincial Overall Exemptions Part A
            colRow.RK = Netfile.L5549 + Netfile.L5548;

            colRow.AK = GetMultiValue(engMgr.DataCache.T4, global::A.FI.M(3658));

            colRow.B = colRow.YK = colRow.RK + colRow.DK + colRow.FK;

            //Calculate Provincial Overall Exemptions Part B
            colRow.Q = colRow.EK = colRow.WK + colRow.GK + colRow.MK;

            //Calculate Provincial Overall Exemptions Part C
            colRow.TK = colRow.AK + colRow.HK + colRow.IK;

            //Calculate Provincial Overall Exemptions Part D
            colRow.C = colRow.NK;

            //Calculate Total of Parts B to D
            colRow.R = colRow.Q + colRow.C;

            //Calculate Total Overall Exemptions
            colRow.D = colRow.B + colRow.R;

            if (colRow.D > GST_BC_ONE_HIN_SHAREAMT)
            {
                colRow.D = GST_BC_ONE_HIN_SHAREAMT;
            }

            // The total is capped at LZ first and then pro-rated. For example, a total of LZ with
            // K = 6 and Z false gives LZ / 2.
            colRow.D = DolMultiply(colRow.D, (Z ? 12.0 : K) / 12.0);

            if (workFlag5)
            {
                colRow.O = colRowRC381.Line1_14;
            }
            else
            {
                colRow.O = colRowFS8.FK;
            }


            //Calculate personal Amount
            if (colRow.O > colRow.B)
            {
                colRow.O = colRow.B;
            }

            colRow.W = Sub(colRow.D, colRow.O);

            colRow.S = colRow.TK;

            // These factors are 1/0.0495 and 1/0.05175, which turn withheld tax back into income.
            colRow.M = DolMultiply(colRow.S, 20.2020202020202);

            colRow.N = GetMultiValue(engMgr.DataCache.T4, global::A.FI.M(4474));

            colRow.A = DolMultiply(colRow.N, 19.32367149758454);

            colRow.L = Sub(colRow.W, colRow.M + (colRow.A));

            colRow.U = Netfile.L373;

            //Calculate Additional Personal Amount
            colRow.V = Sub(colRow.L, colRow.U);

            return colRow.V;
        }

        private void ResetRC381()
        {
            TaxDataRep.RC381Row colRow = engMgr.DataCache.RC381.Rows[rowId] as TaxDataRep.RC381Row;
            // If none of the four key amounts is positive, the row is left as it is and no columns
            // are written.
            if (colRow.Line1_3 <= 0 && colRow.Line1_4 <= 0 && colRow.Line3_4 <= 0 && colRow.Line4_3 <= 0)
            {
                return;
            }

            foreach (DataColumn dc in engMgr.DataCache.RC381.Columns)
            {
                if (!dc.ColumnName.Equals(global::A.FI.M(7019)))
                    colRow[dc] = 0;
            }
        }

        private void TK()
        {
            TaxDataRep.CPT20Row colRow = engMgr.DataCache.CPT20.Rows[rowId] as TaxDataRep.CPT20Row;

            colRow.RK = 0;

            colRow.AK = 0;

            colRow.B = colRow.YK = 0;

            colRow.Q = colRow.EK = 0;

            colRow.TK = 0;

            colRow.C = 0;

            colRow.R = 0;

            colRow.D = 0;

            colRow.O = 0;

            colRow.W = 0;

            colRow.S = 0;

            colRow.M = 0;

            colRow.L = 0;

            colRow.U = 0;

            colRow.V = 0;
        }

        private void ResetFS8()
        {

            TaxDataRep.FS8Row colRow = engMgr.DataCache.FS8.Rows[rowId] as TaxDataRep.FS8Row;
            TaxDataRep.FS8QRow colRowQ = engMgr.DataCache.FS8Q.Rows[rowId] as TaxDataRep.FS8QRow;

            // Both rows are cleared only when one of the three key amounts is positive; the column
            // named by DER.Z(7019) is always kept, so the row keeps its identity.
            if (colRow.RK > 0 || colRow.V > 0 || colRow.KK > 0)
            {
                foreach (DataColumn dc in engMgr.DataCache.FS8.Columns)
                {
                    if (!dc.ColumnName.Equals(global::A.FI.M(7019)))
                        colRow[dc] = 0;
                }
            }

            if (colRowQ.D > 0 || colRowQ.Q > 0 || colRowQ.C > 0)
            {
                foreach (DataColumn dc in engMgr.DataCache.FS8Q.Columns)
                {
                    if (!dc.ColumnName.Equals(global::A.FI.M(7019)))
                        colRowQ[dc] = 0;
                }
            }

        }

        private bool HasOntarioRifIncome
        {
            get
            {
                DataRowCollection dr = GetRows("C_ONTAXCredits");
                bool fndManHomeMakerIrRif = false;
                bool fndNotManIrRif = false;
                foreach (DataRow y in dr)
                {
                    double mtr = Convert.ToDouble(y["RRSP"]) + Convert.ToDouble(y["RIF_In"]);
                    if (!Zero(mtr))
                    {
                        bool q = ProvicialSymbol(y["qo_CAreaOfResidence"].ToString()).Equals("L") && Zero(Convert.ToDouble(y["P_FP"]));
                        // Both flags only ever move from false to true. Rows whose RRSP + RIF_In is zero
                        // are ignored.
                        if (!fndManHomeMakerIrRif) fndManHomeMakerIrRif = q;
                        if (!fndNotManIrRif) fndNotManIrRif = !q;
                    }
                }
                if (fndNotManIrRif && fndManHomeMakerIrRif) return true;
                if (provinceFlag && fndNotManIrRif) return true;
                if (!provinceFlag && fndManHomeMakerIrRif) return true;
                return false;
            }
        }

        private double ComputeInvestmentIncome()
        {
            double result = 0.0;
            double au3amt = 0.0;

            TaxDataRep.UserSchedule11Row u11 = engMgr.DataCache.UserSchedule11.Rows[rowId] as TaxDataRep.UserSchedule11Row;
            TaxDataRep.UserT1Line130Row t1_130 = engMgr.DataCache.UserT1Line130.Rows[rowId] as TaxDataRep.UserT1Line130Row;

            double lineTotal = GetMultiValue(engMgr.DataCache.UserT4A, global::A.FI.M(12313));
            double automatic = 500.0;
            t1_130.W = lineTotal;

            // When S or O of schedule 11 is nonzero, the amount taken out is A, held to the line
            // total unless L.CQ is set. Otherwise a fixed 500 comes out: a line total of 1,200
            // leaves 700.
            if (u11.S != 0 || u11.O != 0)
            {
                t1_130.M = lineTotal;
                if (t1_130.A > lineTotal)
                {
                    if (!engMgr.AllowOverride)
                        t1_130.A = lineTotal;
                }
                t1_130.M = Sub(lineTotal, t1_130.A);
                t1_130.L105_T = Sub(lineTotal, t1_130.M);
                result = t1_130.L105_T;
            }
            else
            {
                t1_130.M = automatic;
                if (!engMgr.AllowOverride)
                    t1_130.A = 0.0;
                result = Sub(lineTotal, automatic);
                t1_130.L105_T = result;
            }

            // With a zero line total, M shows 0 rather than the 500 set above.
            if (lineTotal == 0.0)
                t1_130.M = 0.0;

            result = result + GetMultiValue(engMgr.DataCache.UserT4A, global::A.FI.M(4500));

            // These two columns count only when QBK is false; EBK counts the same two only when it
            // is true.
            if (!IsCreditChecked())
            {
                result = result + GetMultiValue(engMgr.DataCache.UserT4A, global::A.FI.M(4000));
                result = result + GetMultiValue(engMgr.DataCache.UserT4A, global::A.FI.M(12328));
            }

            result = result + GetMultiValue(engMgr.DataCache.UserT4A, global::A.FI.M(5981));

            result = result + GetMultiValue(engMgr.DataCache.UserT4A, global::A.FI.M(12343));
            result = result + GetMultiValue(engMgr.DataCache.UserT4A, "Q");
            result = result + GetMultiValue(engMgr.DataCache.UserT4A, global::A.FI.M(4720));
            result = result + GetMultiValue(engMgr.DataCache.UserT4A, global::A.FI.M(5895));
            result = result + GetMultiValue(engMgr.DataCache.UserT4A, global::A.FI.M(13617));
            result = result + GetMultiValue(engMgr.DataCache.UserT4A, global::A.FI.M(12371));
            result = result + GetMultiValue(engMgr.DataCache.UserT4A, global::A.FI.M(13647));
            result = result + GetMultiValue(engMgr.DataCache.UserT4A, global::A.FI.M(12401));
            result = result + GetMultiValue(engMgr.DataCache.UserT4A, global::A.FI.M(13677));
            result = result + GetMultiValue(engMgr.DataCache.UserT4A, global::A.FI.M(13692));
            result = result + GetMultiValue(engMgr.DataCache.UserT4A, global::A.FI.M(12446));
            result = result + GetMultiValue(engMgr.DataCache.UserT4A, global::A.FI.M(13722));
            result = result + GetMultiValue(engMgr.DataCache.UserT4A, global::A.FI.M(10817));
            result = result + GetMultiValue(engMgr.DataCache.UserT4A, global::A.FI.M(13737));
            result = result + GetMultiValue(engMgr.DataCache.UserT4A, global::A.FI.M(7156));
            result = result + GetMultiValue(engMgr.DataCache.T4, "Column_29");
            result = result + GetMultiValue(engMgr.DataCache.T4, "Column_30");
            result = result + GetMultiValue(engMgr.DataCache.T4ARCA, global::A.FI.M(4422));
            result = result + GetMultiValue(engMgr.DataCache.T4ARCA, global::A.FI.M(3658));
            result = result + GetMultiValue(engMgr.DataCache.T4ARCA, global::A.FI.M(4500));
            result = result + GetMultiValue(engMgr.DataCache.T4ARCA, global::A.FI.M(3976));

            SetValue(global::A.FI.M(13765), global::A.FI.M(7186), result);

            au3amt = GetT3Value(global::A.FI.M(7182));
            double temp = GetT3Value(global::A.FI.M(5981));
            temp = temp - GetT3Value(global::A.FI.M(13792));
            // The difference is held at zero, so a larger second value cannot lower au3amt.
            if (temp < 0.0)
                temp = 0.0;
            au3amt = au3amt + temp;

            SetValue(global::A.FI.M(13765), global::A.FI.M(13529), au3amt);
            result = result + au3amt;

            // YBK must run before the RIF totals because it refreshes AK.MZ and AK.AZ.
            ProcessNetfileT4AAmounts();
            au3amt = GetMultiValue(engMgr.DataCache.UserT4RIF, global::A.FI.M(4500));
            if (!IsCreditChecked())
            {
                au3amt = au3amt + GetMultiValue(engMgr.DataCache.UserT4RIF, global::A.FI.M(3658));
                au3amt = au3amt + GetMultiValue(engMgr.DataCache.UserT4RIF, global::A.FI.M(3976));
            }
            au3amt = au3amt + GetMultiValue(engMgr.DataCache.UserT4RIF, global::A.FI.M(7182));

            SetValue(global::A.FI.M(13765), global::A.FI.M(7160), au3amt);
            result = result + au3amt;

            // TJ is tested on the first line value; the second one is read only when the first
            // fails.
            bool b = false;

            au3amt = GetValue(engMgr.DataCache.UserT1Line130, global::A.FI.M(13805));
            if (Nzero(au3amt))
            {
                b = true;
            }
            else
            {
                au3amt = GetValue(engMgr.DataCache.UserT1Line130, global::A.FI.M(13816));
                b = Nzero(au3amt);
            }

            au3amt = GetDetailedAmount(engMgr.DataCache.L130Details);
            SetValue(global::A.FI.M(13765), global::A.FI.M(13827), au3amt);
            result = result + au3amt;

            if (b)
            {
                updateT1231();
            }

            return result;
        }

        private void ProcessNetfileT4AAmounts()
        {
            Netfile.MZ = 0;

            TaxDataRep.UserT4ARow t4ARow;
            TaxDataRep.UserT4RIFRow line102T4rifRow;

            foreach (DataRow dr in engMgr.DataCache.UserT4A.Rows)
            {
                // The direct cast throws on a row of another type, so the null check after it
                // never fails.
                t4ARow = (TaxDataRep.UserT4ARow)dr;
                if (t4ARow != null)
                {
                    if (Nzero(t4ARow.O))
                    {
                        double temp = t4ARow.R + t4ARow.N + t4ARow.L + t4ARow.D + t4ARow.CK + t4ARow.RK;
                        if (Nzero(temp))
                        {
                            Netfile.MZ = Netfile.MZ + temp;
                        }
                    }
                }
            }
            foreach (DataRow dr in engMgr.DataCache.UserT4RIF.Rows)
            {
                line102T4rifRow = (TaxDataRep.UserT4RIFRow)dr;
                if (line102T4rifRow != null)
                {
                    if (Nzero(line102T4rifRow.A))
                    {
                        double temp = line102T4rifRow.W;
                        if (Nzero(temp))
                        {
                            Netfile.MZ = Netfile.MZ + temp;
                        }
                    }
                }
            }
            Netfile.T1032L6806L130 = Netfile.MZ + Netfile.EZ;
        }

        private double ComputeLine104()
        {
            TaxDataRep.UserT1Line104Row line104Row = engMgr.DataCache.UserT1Line104.Rows[0] as TaxDataRep.UserT1Line104Row;
            double result = 0.0;
            double au3amt = 0.0;
            result = result + SumT4AOtherAmounts();

            au3amt = GetDetailedAmount(engMgr.DataCache.L104Details);
            line104Row.O = au3amt;
            result = result + au3amt;
            au3amt = GetMultiValue(engMgr.DataCache.UserT4PS, "Line35");
            line104Row.R = au3amt;
            result = result + au3amt;

            au3amt = GetT5Value(global::A.FI.M(12656));
            line104Row.D = au3amt;
            result = result + au3amt;

            result = result + line104Row.W;

            result = result + line104Row.M;

            return result;
        }

        private double SumT4AOtherAmounts()
        {
            double pl = GetValue(engMgr.DataCache.UserT4A, global::A.FI.M(12163), 0);
            pl = pl + GetValue(engMgr.DataCache.UserT4A, global::A.FI.M(5994), 0);
            pl = pl + GetValue(engMgr.DataCache.UserT4A, "L101360", 0);
            pl = pl + GetValue(engMgr.DataCache.UserT4A, global::A.FI.M(13454), 0);
            pl = pl + GetValue(engMgr.DataCache.UserT4A, global::A.FI.M(13469), 0);
            pl = pl + GetValue(engMgr.DataCache.UserT4A, global::A.FI.M(13484), 0);
            pl = pl + GetValue(engMgr.DataCache.UserT4A, global::A.FI.M(1216), 0);
            pl = pl + GetValue(engMgr.DataCache.UserT4A, global::A.FI.M(13499), 0);
            pl = pl + GetValue(engMgr.DataCache.UserT4A, global::A.FI.M(13514), 0);

            double de = 0.0;
            DataTable t4ATable = engMgr.DataCache.UserT4A;
            if (t4ATable != null)
            {
                try
                {
                    // The loop starts at 1, so row 0 adds nothing to de; any exception ends the
                    // loop and keeps the partial sum.
                    for (int i = 1; i < t4ATable.Rows.Count; i++)
                    {
                        TaxDataRep.UserT4ARow t4ARow = engMgr.DataCache.UserT4A.Rows[i] as TaxDataRep.UserT4ARow;
                        if (t4ARow != null)
                        {
                            de = de + t4ARow.L;
                            de = de + t4ARow.WK;
                            de = de + t4ARow.GK;
                            de = de + t4ARow.MK;
                            de = de + t4ARow.EK;
                            de = de + t4ARow.AK;
                            de = de + t4ARow.HK;
                            de = de + t4ARow.IK;
                            de = de + t4ARow.TK;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            // These two columns come out of pl before the total goes to TU, and then go back in,
            // each reduced by its value from UserT1Line104.
            pl = pl - GetMultiValue(engMgr.DataCache.UserT4A, global::A.FI.M(12163));
            pl = pl - GetMultiValue(engMgr.DataCache.UserT4A, "L101360");

            // TU gets pl + de with those two columns taken out; the return value holds them in
            // their reduced form.
            SetValue(global::A.FI.M(4350), global::A.FI.M(13529), pl + de);

            double po = GetMultiValue(engMgr.DataCache.UserT4A, global::A.FI.M(12163));
            po = Sub(po, GetValue(engMgr.DataCache.UserT1Line104, global::A.FI.M(13542)));
            pl = pl + po;

            po = GetMultiValue(engMgr.DataCache.UserT4A, "L101360");
            po = Sub(po, GetValue(engMgr.DataCache.UserT1Line104, global::A.FI.M(13559)));
            pl = pl + po;

            return pl + de;
        }

        private void processTaxCredits()
        {

            #region "Define variables"

                //Create a Data Row
            TaxDataRep.UserSchedule7Row colRow = engMgr.DataCache.UserSchedule7.Rows[rowId] as TaxDataRep.UserSchedule7Row;
            if (colRow == null)
            {
                // No Schedule 7 row for this index means nothing is computed and every linked
                // total keeps its prior value.
                return;
            }
            double vAmount = 0.0;
            #endregion

                #region "Additional Eligibility for Continuation or Deferred Pension Benefits"

                //Line 1 Employee's RRSP contribution deducted by employer
            if (UserAge() <= 71 || (IsMaried && SpouseAge() <= 71) || Nzero(colRow.V))
            {
                // Employer-deducted RRSP amounts count only when the taxpayer is 71 or younger, or
                // the spouse flag is set and the spouse is 71 or younger, or the TJ test on the
                // stored V value passes; otherwise lines 1 and 3 are forced to zero.
                colRow.Q = GetDetailedAmount(engMgr.DataCache.RRSP1Details);

                //Line 3 Spouse’s or Common-Law  Partner’s RRSP Contributions Deducted by Employer
                colRow.C = GetDetailedAmount(engMgr.DataCache.RRSP2Details);

            }
            else
            {
                colRow.Q = 0;
                colRow.C = 0;
            }

            //Line 2 Personal Contributions to an RRSP (Mun. Minister’s and M.P.’s Exemption)

            //Line 4 Personal Contributions to an RRSP (Municipal Officer’s Exemption)

            if (colRow.R > 2500)
            {
                // Each exemption on lines 2 and 4 is capped at 2500 separately, so R = 3000 and D
                // = 1000 give vAmount = 3500.
                vAmount += 2500;
            }
            else
            {
                vAmount += colRow.R;
            }
            if (colRow.D > 2500)
            {
                vAmount += 2500;
            }
            else
            {
                vAmount += colRow.D;
            }

            //Line 5 Total exemptions (add lines 1 to 4)
            colRow.O = colRow.Q + colRow.C + vAmount;

            //Line 6
            colRow.W = colRow.B + colRow.O;

            //Line 7
            colRow.M = colRow.B + colRow.Q + colRow.C;

            //Line 8 Municipal Officer’s Expenses (amount is limited to amount in line 7)
            if (colRow.A > colRow.M)
            {
                // Line 8 is cut down to line 7 here, so the check on line 9 below only has to trim
                // the other expenses in S.
                colRow.A = (colRow.M);
            }


            //Line 9 Other Expenses
            colRow.N = colRow.A + colRow.S;

            //Final Line 9 Minus Line 7

            if (colRow.N > colRow.M)
            {
                // S becomes M minus A, so line 9 ends up equal to line 7 and the net income on
                // line 11 never goes below zero from expenses alone.
                colRow.S = Sub(colRow.M, colRow.A);
                colRow.N = colRow.A + colRow.S;
            }

            //Final Line 7 Minus Line 8
            userIncome.WK = Sub(colRow.AK, colRow.A);

            //Final Line 7 Minus Line 9
            userIncome.GK = Sub(colRow.HK, colRow.S);

            //Line 11
            double vNetIncome = colRow.M - colRow.N;
            // Line 11 never goes negative; a shortfall is dropped instead of carried forward.
            colRow.L = vNetIncome > 0 ? vNetIncome : 0;

            //Line 12
            colRow.WK = Sub(colRow.YK, userNetIncome.B);

            //Final Line 12 Minus Line 11
            if (colRow.U > colRow.L)
            {
                // When the CQ flag is set, a user-entered line 12 larger than line 11 is kept as
                // entered.
                if (!engMgr.AllowOverride)
                {
                    colRow.U = colRow.L;
                }

            }

            //Line 13
            colRow.XK = colRow.U + colRow.V;

            //Line 14 (Line 13 or Line 11, whichever is less)
            colRow.KK = colRow.XK < colRow.L ? colRow.XK : colRow.L;

            //Final Line 13 Minus Line 14
            if (colRow.V > colRow.KK)
            {
                // HQ is saved, forced true while V is zeroed, then restored, so the override only
                // lasts for this one assignment even if it was already true.
                bool vSuspended = engMgr.EnableInMemDbNotification;
                engMgr.EnableInMemDbNotification = true;
                colRow.V = 0;
                engMgr.EnableInMemDbNotification = vSuspended;
                colRow.XK = colRow.U + colRow.V;
                colRow.KK = colRow.XK < colRow.L ? colRow.XK : colRow.L;
                // XK and KK are worked out again from the zeroed V before the message is raised,
                // so line 14 reflects the cleared amount.
                engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.S7Line240);

            }

            //Line 15
            colRow.KK += vAmount;

            //Line 16
            userNetIncome.Line208 = colRow.KK;

            //Line 17 (line 11 minus line 15)
            colRow.ZK = (colRow.L - colRow.KK);

            // Line 17 can go negative when line 15 exceeds line 11; it is floored at zero here.
            if (colRow.ZK < 0)
            {
                colRow.ZK = 0;
            }

            colRow.BK = GetMultiValue(engMgr.DataCache.UserT4RSP, global::A.FI.M(12343));

            colRow.CK = GetMultiValue(engMgr.DataCache.UserT4RSP, global::A.FI.M(3597));
            #endregion

        }

        private void processScC()
        {
            TaxFormProcessor form= engMgr.GetProcessor("T1252F", 0);
            if (form != null)
            {
                form.ProcessForm();
            }
        }

        protected void ProcessSchedule10()
        {
            TaxDataRep.FS10Row value = engMgr.DataCache.FS10.Rows[rowId] as TaxDataRep.FS10Row;
            if (value == null)
            {
                return;
            }
            if (!provinceFlag)
            {
                return;
            }
            // These are fixed yearly limits: maximum pensionable earnings, maximum insurable
            // earnings and maximum insurance premium. They are not read from any table.
            double maxEarnings = 69000.0;
            double maxInsurable = 48600.0;
            double maxPremium = 743.58;
            // The earnings ceiling goes into both R and FK before anything else. FK is written
            // again near the end with the same value.
            value.R = (value.FK = maxEarnings);
            double income = GetMultiValue(engMgr.DataCache.UserT1Line104, global::A.FI.M(15232));
            double pensionable = 0.0;
            double boxTotal = 0.0;
            double insurable = 0.0;
            double pensionableAll = 0.0;
            // XK.TQ is reset before the slip loop because the loop adds to it. Without the reset,
            // running the method twice would double-count.
            userFederalTax.TQ = 0.0;
            System.Data.DataTable table = engMgr.DataCache.T4;
            if (table != null)
            {
                int rowIndex = 0;
                while (rowIndex < table.Rows.Count)
                {
                    try
                    {
                        System.Data.DataRow row = table.Rows[rowIndex];
                        // The column 5166 check splits rows into two groups. Rows without the
                        // matching value only add their income to the non-pensionable total.
                        // Matching rows add to pensionable earnings and to XK.TQ.
                        if (row.IsNull(table.Columns[global::A.FI.M(5166)]) || !ProvicialSymbol(row[global::A.FI.M(5166)].ToString()).Equals(global::A.FI.M(1097)))
                        {
                            if (!row.IsNull(table.Columns[global::A.FI.M(4422)]))
                            {
                                income += System.Convert.ToDouble(row[global::A.FI.M(4422)]);
                            }
                        }
                        else
                        {
                            // When the row is not exempt, the explicit amount in column 5968 is
                            // preferred. The row's income column is used only when that amount is
                            // null or JJ rejects it.
                            bool exempt = base.IsChecked(row, global::A.FI.M(14040));
                            if (!exempt && !row.IsNull(table.Columns[global::A.FI.M(5968)]) && !base.ZeroDol(System.Convert.ToDouble(row[global::A.FI.M(5968)])))
                            {
                                pensionable += System.Convert.ToDouble(row[global::A.FI.M(5968)]);
                            }
                            else if (!exempt && !row.IsNull(table.Columns[global::A.FI.M(4422)]))
                            {
                                pensionable += System.Convert.ToDouble(row[global::A.FI.M(4422)]);
                            }
                            if (!row.IsNull(table.Columns[global::A.FI.M(3711)]))
                            {
                                userFederalTax.TQ += System.Convert.ToDouble(row[global::A.FI.M(3711)]);
                            }
                            // The running sum is capped at TZ after every row. Once it reaches TZ,
                            // later rows cannot raise it.
                            if (userFederalTax.TQ > GST_BC_MAX_IN)
                            {
                                userFederalTax.TQ = GST_BC_MAX_IN;
                            }
                        }
                        if (!row.IsNull(table.Columns[global::A.FI.M(4500)]))
                        {
                            boxTotal += System.Convert.ToDouble(row[global::A.FI.M(4500)]);
                        }
                        // If the insurable column is null or rejected by JJ, insurable earnings
                        // fall back to income plus column 1073. Both are added only in that
                        // branch.
                        if (!row.IsNull(table.Columns[global::A.FI.M(4000)]) && !base.ZeroDol(System.Convert.ToDouble(row[global::A.FI.M(4000)])))
                        {
                            insurable += System.Convert.ToDouble(row[global::A.FI.M(4000)]);
                        }
                        else if (!row.IsNull(table.Columns[global::A.FI.M(4422)]))
                        {
                            insurable += System.Convert.ToDouble(row[global::A.FI.M(4422)]);
                            if (!row.IsNull(table.Columns[global::A.FI.M(1073)]))
                            {
                                insurable += System.Convert.ToDouble(row[global::A.FI.M(1073)]);
                            }
                        }
                        // This repeats the pensionable rule for every row, whatever the column
                        // 5166 test gave. So pensionableAll is always at least pensionable.
                        bool exemptAll = base.IsChecked(row, global::A.FI.M(14040));
                        if (!exemptAll && !row.IsNull(table.Columns[global::A.FI.M(5968)]) && !base.ZeroDol(System.Convert.ToDouble(row[global::A.FI.M(5968)])))
                        {
                            pensionableAll += System.Convert.ToDouble(row[global::A.FI.M(5968)]);
                        }
                        else if (!exemptAll && !row.IsNull(table.Columns[global::A.FI.M(4422)]))
                        {
                            pensionableAll += System.Convert.ToDouble(row[global::A.FI.M(4422)]);
                        }
                    }
                    catch (System.Exception ex)
                    {
                    }
                    rowIndex++;
                }
            }
            // YB is set to 2 only when NJ(income) and TJ(CK.Q) both hold. Later, a TJ result on
            // XK.NQ resets it to 0.
            if (Zero(income) && Nzero(userIncome.Line101))
            {
                Netfile.YB = 2;
            }
            else
            {
                Netfile.YB = 0;
            }
            value.Q = income;
            value.W = pensionable;
            value.XK = boxTotal;
            value.B = value.Q + value.C;
            // Totals under the 2000 threshold count as zero. Example: 1999.99 becomes 0, but 2000
            // is kept.
            if (value.B < 2000.0)
            {
                value.B = 0.0;
            }
            value.D = value.W + value.M;
            if (value.D > maxEarnings)
            {
                value.D = maxEarnings;
            }
            // zeroed records that the saved self-employed amount plus YK was under 2000. The
            // contribution base is then forced to 0 further down, after A is computed.
            bool zeroed = false;
            // When flag 15264 is off, the self-employed amount is read again from the schedule.
            // This comparison uses YK from the previous run, since YK is only rebuilt near the
            // end.
            if (!base.IsChecked(value, global::A.FI.M(15264)))
            {
                double selfEmployed = GetValue(global::A.FI.M(13925), global::A.FI.M(12343));
                if (selfEmployed + value.YK >= 2000.0)
                {
                    value.DK = selfEmployed;
                    value.CK = "";
                }
                else
                {
                    value.DK = 0.0;
                    value.D = 0.0;
                }
                double otherSum = 0.0;
                otherSum += userIncome.Line135N;
                otherSum += userIncome.Line137N;
                otherSum += userIncome.Line139N;
                otherSum += userIncome.Line141N;
                otherSum += userIncome.Line143N;
                // A negative or NJ self-employed amount, together with TJ(otherSum) on the other
                // CK amounts, sets the CK field to a marker value.
                if (selfEmployed < 0.0 || Zero(selfEmployed))
                {
                    if (Nzero(otherSum))
                    {
                        value.CK = global::A.FI.M(390);
                    }
                }
            }
            else
            {
                if (value.DK + value.YK < 2000.0)
                {
                    value.D = 0.0;
                    zeroed = true;
                }
            }
            value.O = value.D;
            // When NJ holds for O and either TJ check passes, O is set to 1 instead. This keeps O
            // from looking empty, although it stays under the 2000 test at the end.
            if (Zero(value.O))
            {
                if (Nzero(userIncome.Line101) || Nzero(Netfile.L5363))
                {
                    value.O = 1.0;
                }
            }
            value.QK = value.DK;
            if (value.QK < 0.0 || ZeroDol(value.QK))
            {
                if (base.IsChecked(value, global::A.FI.M(15279)))
                {
                    value.QK = 1.0;
                }
            }
            // 0.00559 is the rate used on both the limit and on N. Example: D = 10000 gives 55.90,
            // before the TZ cap.
            double premiumLimit = DolMultiply(value.D, 0.00559);
            if (premiumLimit > GST_BC_MAX_IN)
            {
                premiumLimit = GST_BC_MAX_IN;
            }
            if (userFederalTax.TQ > premiumLimit)
            {
                userFederalTax.TQ = premiumLimit;
            }
            value.V = value.XK + value.KK;
            // A is the room left under the earnings ceiling after D. S, taken from B, is capped at
            // A.
            value.A = Sub(value.R, value.D);
            value.S = value.B;
            if (value.S > value.A)
            {
                value.S = value.A;
            }
            if (zeroed)
            {
                value.S = 0.0;
            }
            value.N = DolMultiply(value.S, 0.00559);
            if (value.N > GST_BC_MAX_IN)
            {
                value.N = GST_BC_MAX_IN;
            }
            userFederalTax.NQ = value.N;
            if (Nzero(userFederalTax.NQ))
            {
                Netfile.YB = 0;
            }
            // Insurable earnings are capped at maxInsurable first and then floored at 2000.
            // Example: 1500 becomes 0, and 50000 becomes 48600.
            value.L = insurable + value.C + value.M;
            if (value.L > maxInsurable)
            {
                value.L = maxInsurable;
            }
            if (value.L < 2000.0)
            {
                value.L = 0.0;
            }
            // The premium is L times the rate BB, capped at maxPremium. Example: 48600 at 0.0153
            // gives 743.58, exactly the cap.
            value.U = DolMultiply(value.L, CR_MAX_T2201_CLAIM_RATE);
            if (value.U > maxPremium)
            {
                value.U = maxPremium;
            }
            value.ZK = value.U;
            // BK is the overpayment, V minus ZK. It goes to ZK.ZK only when L.TZ is false;
            // otherwise ZK.ZK is 0.
            value.BK = Sub(value.V, value.ZK);
            if (!engMgr.IsBankrupt)
            {
                userTaxResult.Line450 = value.BK;
            }
            else
            {
                userTaxResult.Line450 = 0.0;
            }
            userFederalTax.Line312 = value.U;
            if (userFederalTax.Line312 > value.V)
            {
                userFederalTax.Line312 = value.V;
            }
            value.FK = maxEarnings;
            // YK uses the all-rows pensionable total. It is read before the self-employed test on
            // the next run.
            value.YK = pensionableAll + value.C + value.M;
            value.WK = Sub(value.FK, value.YK);
            value.GK = value.DK;
            if (value.GK > value.WK)
            {
                value.GK = value.WK;
            }
            if (value.GK < 0.0)
            {
                value.GK = 0.0;
            }
            // The contribution is GK times 0.00993, capped at 685.17. EK is that amount times
            // 0.43706. Example: MK = 685.17 gives EK of about 299.46.
            value.MK = DolMultiply(value.GK, 0.00993);
            if (value.MK > 685.17)
            {
                value.MK = 685.17;
            }
            value.EK = DolMultiply(value.MK, 0.43706);
            userNetIncome.RK = value.EK;
            value.AK = value.MK;
            value.HK = value.EK;
            value.IK = Sub(value.AK, value.HK);
            userFederalTax.LQ = value.IK;
            if (userFederalTax.LQ > GST_BC_MAX_IN)
            {
                userFederalTax.LQ = GST_BC_MAX_IN;
            }
            // XK.TQ is cleared last because O may have been set to 1 above. Any O under 2000,
            // including 1, clears it.
            if (value.O < 2000.0)
            {
                userFederalTax.TQ = 0.0;
            }
        }

        protected void ProcessT1223()
        {
            TaxDataRep.T1223Row value = engMgr.DataCache.T1223.Rows[rowId] as TaxDataRep.T1223Row;
            if (value == null)
            {
                return;
            }
            // The limit is the larger of M ÷ 3 and 1000 for each unit of S, with that second
            // amount capped at 10000. Example: M = 9000 and S = 4 gives 4000.
            value.A = value.M / 3.0;
            value.N = 1000.0 * value.S;
            if (value.N > 10000.0)
            {
                value.N = 10000.0;
            }
            value.L = value.A;
            if (value.L < value.N)
            {
                value.L = value.N;
            }
            value.XK = Sub(value.U, value.V);
            value.KK = value.L;
            if (value.KK > value.XK)
            {
                value.KK = value.XK;
            }
            value.ZK = value.U;
            if (value.ZK > value.KK)
            {
                value.ZK = value.KK;
            }
            value.BK = value.M;
            if (value.BK > value.ZK)
            {
                value.BK = value.ZK;
            }
            userNetIncome.Line231 = value.BK + value.O;
        }

        private void cProc026()
        {
            TaxDataRep.T1ADJRow adjustment = engMgr.DataCache.T1ADJ.Rows[rowId] as TaxDataRep.T1ADJRow;
            adjustment.C = userInfo.LastName + global::A.FI.M(116) + userInfo.FirstName;
            foreach (DataRow row in engMgr.DataCache.T1ADJ_C.Rows)
            {
                if (!(row is TaxDataRep.T1ADJ_CRow line))
                {
                    continue;
                }
                // Rows whose D matches DER.Z(16346) add O to R, rows matching DER.Z(219) subtract it,
                // and all other rows keep their W.
                if (!line.IsDNull() && line.D.Equals(global::A.FI.M(16346)))
                {
                    line.W = line.R + line.O;
                }
                else if (!line.IsDNull() && line.D.Equals("-"))
                {
                    line.W = line.R - line.O;
                }
            }
        }

        private void cProc020a(string K)
        {
            if (K.Equals(global::A.FI.M(3976)))
            {
                TaxFormProcessor worksheet = engMgr.GetProcessor("exp0", 6);
                if (worksheet != null)
                {
                    worksheet.ProcessForm();
                }
            }
            else if (K.Equals(global::A.FI.M(15096)))
            {
                TaxFormProcessor worksheet = engMgr.GetProcessor("exp0", 0);
                if (worksheet != null)
                {
                    worksheet.ProcessForm();
                }
            }
            else if (K.Equals(global::A.FI.M(16303)))
            {
                TaxFormProcessor worksheet = engMgr.GetProcessor("exp0", 12);
                if (worksheet != null)
                {
                    worksheet.ProcessForm();
                }
            }
            else
            {
                if (!K.Equals(global::A.FI.M(16318)))
                {
                    return;
                }
                // In this case, each worksheet whose T4A amount is positive is opened, and more than
                // one may open.
                if (GetMultiValue(engMgr.DataCache.UserT4A, global::A.FI.M(3976)) > 0.0)
                {
                    TaxFormProcessor worksheet = engMgr.GetProcessor("exp0", 6);
                    if (worksheet != null)
                    {
                        worksheet.ProcessForm();
                    }
                }
                if (GetMultiValue(engMgr.DataCache.UserT4A, global::A.FI.M(15096)) > 0.0)
                {
                    TaxFormProcessor worksheet = engMgr.GetProcessor("exp0", 0);
                    if (worksheet != null)
                    {
                        worksheet.ProcessForm();
                    }
                }
                if (GetMultiValue(engMgr.DataCache.UserT4A, global::A.FI.M(16303)) > 0.0)
                {
                    TaxFormProcessor worksheet = engMgr.GetProcessor("exp0", 12);
                    if (worksheet != null)
                    {
                        worksheet.ProcessForm();
                    }
                }
            }
        }

        private void processT1Changes()
        {
            TaxFormProcessor worksheet = engMgr.GetProcessor("exp0", 18);
            if (worksheet != null)
            {
                worksheet.ProcessForm();
            }
        }

        protected void PreProcessT1032()
        {
            TaxDataRep.T1032Row value = engMgr.DataCache.T1032.Rows[rowId] as TaxDataRep.T1032Row;
            if (value == null)
            {
                return;
            }
            if (!engMgr.IsLinkedReturns)
            {
                return;
            }
            // When the election is not checked or the status does not qualify, fields are set on
            // both returns and the method stops before the later checks.
            if (!IsChecked(value, "Line1_1N") || (!userInfo.MaritalStatus.Equals(TaxEngineManager.meritalMarriedString) && !userInfo.MaritalStatus.Equals(TaxEngineManager.meritalCommonLawString) && (!userInfo.MaritalStatus.Equals(global::A.FI.M(372)) || !GetString(Netfile, global::A.FI.M(1040)).Equals(global::A.FI.M(390)))))
            {
                engMgr.SetData(engMgr.DataCache.T1032, global::A.FI.M(4343), global::A.FI.M(12938));
                spouseEngMgr.SetData(spouseEngMgr.DataCache.T1032, "Line1_1N", global::A.FI.M(12938));
                spouseEngMgr.SetData(spouseEngMgr.DataCache.T1032, global::A.FI.M(4343), global::A.FI.M(12938));
                return;
            }
            if (IsChecked(value, "Line1_1N"))
            {
                spouseEngMgr.SetData(spouseEngMgr.DataCache.T1032, "Line1_1N", global::A.FI.M(3044));
                if (IsChecked(value, global::A.FI.M(4343)))
                {
                    spouseEngMgr.SetData(spouseEngMgr.DataCache.T1032, global::A.FI.M(4343), global::A.FI.M(12938));
                }
                else
                {
                    spouseEngMgr.SetData(spouseEngMgr.DataCache.T1032, global::A.FI.M(4343), global::A.FI.M(3044));
                }
            }
            if (IsChecked(value, global::A.FI.M(15424)))
            {
                spouseEngMgr.SetData(spouseEngMgr.DataCache.T1032, global::A.FI.M(15424), global::A.FI.M(3044));
                return;
            }
            spouseEngMgr.SetData(spouseEngMgr.DataCache.T1032, global::A.FI.M(15424), global::A.FI.M(12938));
        }

        private void processSchF()
        {
            if (!(engMgr.DataCache.T5004.Rows[rowId] is TaxDataRep.T5004Row t5004))
            {
                return;
            }
            t5004.B = taxYearText;
            t5004.EZ = t5004.PK + t5004.NK + t5004.JK + t5004.UK + t5004.VK + t5004.XZ + t5004.KZ + t5004.BZ + t5004.QZ;
        }

        private void updateScC()
        {
            TaxDataRep.TL2Row tl2= engMgr.DataCache.TL2.Rows[rowId] as TaxDataRep.TL2Row;
            TaxDataRep.TL2_1Row tl2Part1= engMgr.DataCache.TL2_1.Rows[rowId] as TaxDataRep.TL2_1Row;
            if (tl2 == null)
            {
                return;
            }
            tl2.B = taxYearText;
            double total= 0;
            // Lines 1 to 7 are summed by field name. The part-1 table uses the same names with the
            // DER.Z(366) suffix added.
            for (int i= 1; i <= 7; i++)
            {
                total += ToDbl(tl2["L85" + i]);
            }
            tl2.HB = total;
            total = 0;
            for (int j= 1; j <= 7; j++)
            {
                total += ToDbl(tl2Part1["L85" + j + global::A.FI.M(366)]);
            }
            tl2.RQ = total;
            tl2.L8523 = tl2.HB;
            tl2.L8528 = tl2.RQ;
            total = 0;
            for (int k= 1; k <= 7; k++)
            {
                total += ToDbl(tl2[global::A.FI.M(15693) + k]);
            }
            tl2.KQ = tl2.SB = total;
            total = 0;
            for (int l= 1; l <= 7; l++)
            {
                total += ToDbl(tl2Part1[global::A.FI.M(15693) + l + global::A.FI.M(366)]);
            }
            tl2.ZQ = tl2.DQ = total;
            tl2.TB = Sub(tl2.L8523, tl2.IB);
            tl2.PB = DolMultiply(tl2.TB, 0.5);
            tl2.VB = Sub(tl2.L8528, tl2.UB);
            tl2.XQ = DolMultiply(tl2.VB, 0.8);
            tl2.BQ = tl2.KQ + tl2.ZQ;
            tl2.L9200 = Sub(tl2.BQ, tl2.QQ);
            tl2.CQ = tl2.PB + tl2.XQ + tl2.L9200;
        }

        private void updateT1223()
        {
            TaxDataRep.T2209Row value = engMgr.DataCache.T2209.Rows[rowId] as TaxDataRep.T2209Row;
            if (value == null)
            {
                return;
            }
            double taxPaid = 0.0;
            double credit = 0.0;
            double income = 0.0;
            uint mask = 0u;
            CollectIncomeClassBits(engMgr.DataCache.UserT3, global::A.FI.M(3610), true, ref mask);
            CollectIncomeClassBits(engMgr.DataCache.T5, global::A.FI.M(3658), true, ref mask);
            CollectIncomeClassBits(engMgr.DataCache.UserT4PS, global::A.FI.M(3689), false, ref mask);
            CollectIncomeClassBits(engMgr.DataCache.T5013, global::A.FI.M(1073), false, ref mask);
            // VK is cleared so that the helpers only keep messages from this run.
            ForeignTaxMessage = "";
            income = SumT5ForeignIncome(out taxPaid, mask);
            credit = taxPaid;
            userNetIncome.Line232_2_1 = 0.0;
            // Foreign tax above 15% of the income is moved to V.HK and taken off the income. This
            // happens when V.XC() is true or the V.IK flag is not set.
            double part = DolMultiply(income, 0.15);
            double excess = Sub(credit, part);
            if (excess > 1.0)
            {
                if (userNetIncome.IsIKNull() || !IsChecked(userNetIncome.IK))
                {
                    userNetIncome.Line232_2_1 = excess;
                    credit = part;
                    income = Sub(income, excess);
                }
            }
            userNetIncome.Line232_2_1_3 = excess;
            if (userNetIncome.Line232_2_1_2 > 0.0)
            {
                credit = Sub(credit, userNetIncome.Line232_2_1_2 + userNetIncome.NK);
                income = Sub(income, userNetIncome.Line232_2_1_2 + userNetIncome.NK);
            }
            if (credit > DolMultiply(income, 0.15))
            {
                credit = DolMultiply(income, 0.15);
            }
            part = SumT3ForeignIncome(out taxPaid, mask);
            // Each slip type's tax is capped at 15% of its own income. Example: 1000 income with
            // 200 tax counts as 150.
            if (taxPaid > DolMultiply(part, 0.15))
            {
                taxPaid = DolMultiply(part, 0.15);
            }
            income += part;
            credit += taxPaid;
            part = SumT4PSForeignIncome(out taxPaid, mask);
            if (taxPaid > DolMultiply(part, 0.15))
            {
                taxPaid = DolMultiply(part, 0.15);
            }
            income += part;
            credit += taxPaid;
            part = SumT5013ForeignIncome(out taxPaid, mask);
            if (taxPaid > DolMultiply(part, 0.15))
            {
                taxPaid = DolMultiply(part, 0.15);
            }
            income += part;
            credit += taxPaid;
            value.AK = credit;
            value.EK = income;
            if (!DblEqual(value.TK, 0.0))
            {
                income += value.IK;
                credit += value.TK;
            }
            if (!DblEqual(value.JK, 0.0))
            {
                income += value.NK;
                credit += value.JK;
            }
            if (!DblEqual(value.XZ, 0.0))
            {
                income += value.VK;
                credit += value.XZ;
            }
            value.Q = credit;
            value.C = income;
            credit = 0.0;
            income = 0.0;
            income = SumT3OtherIncome(out taxPaid);
            credit = taxPaid;
            if (!DblEqual(value.SZ, 0.0))
            {
                income += value.HZ;
                credit += value.SZ;
            }
            if (!DblEqual(value.TZ, 0.0))
            {
                income += value.IZ;
                credit += value.TZ;
            }
            if (!DblEqual(value.NZ, 0.0))
            {
                income += value.PZ;
                credit += value.NZ;
            }
            value.M = credit;
            value.A = income;
            // The combined text is built only when JC matches 3586. Parts are joined with the
            // 15382 separator, and empty parts are skipped.
            if (ProcessingTableName.Equals("english"))
            {
                value.B = "";
                if (!value.IsHKNull())
                {
                    if (value.HK.Length != 0)
                    {
                        value.B += value.HK;
                    }
                }
                if (!value.IsPKNull())
                {
                    if (value.PK.Length != 0)
                    {
                        if (value.B.Length != 0)
                        {
                            value.B += "";
                        }
                        value.B += value.PK;
                    }
                }
                if (!value.IsUKNull())
                {
                    if (value.UK.Length != 0)
                    {
                        if (value.B.Length != 0)
                        {
                            value.B += "";
                        }
                        value.B += value.UK;
                    }
                }
            }
            if (!DblEqual(userTaxableIncome.Line253, GetValue(engMgr.DataCache.T657P1, global::A.FI.M(15387))))
            {
                updateT1231();
            }
            // Net income R is V.YZ plus a T1206 amount, minus the listed BK deductions. S is given
            // the same value.
            value.S = (value.R = userNetIncome.Line236 + GetValue(engMgr.DataCache.T1206, global::A.FI.M(12114)) - userTaxableIncome.Line244 - userTaxableIncome.Line248 - userTaxableIncome.Line249 - userTaxableIncome.Line250 - userTaxableIncome.Line253 - userTaxableIncome.Line254 - userTaxableIncome.RK - userTaxableIncome.Line256_5 - userTaxableIncome.FK - userTaxableIncome.GK);
            value.D = userNetFederalTax.Line429 + userNetFederalTax.Line425 + userNetFederalTax.Line426 - ProvincialForeignIncomeAdjustment - ProvincialForeignTaxAdjustment;
            if (value.C > value.R)
            {
                value.C = value.R;
            }
            // The credit limit is C ÷ R × D, taking 0 when R is 0 or less. Example: 5000 ÷ 50000 ×
            // 8000 = 800.
            if (value.R > 0.0)
            {
                value.O = value.C / value.R * value.D;
            }
            else
            {
                value.O = 0.0;
            }
            value.W = ((value.Q < value.O) ? value.Q : value.O);
            if (value.W > userNetFederalTax.Line429)
            {
                value.W = userNetFederalTax.Line429;
            }
            value.N = userNetFederalTax.Line429 + userNetFederalTax.Line425 + userNetFederalTax.Line426;
            if (value.A > value.S)
            {
                value.A = value.S;
            }
            if (value.S > 0.0)
            {
                value.L = value.A / value.S * value.N;
            }
            else
            {
                value.L = 0.0;
            }
            value.V = value.L + value.U;
            value.XK = value.U + value.N;
            value.KK = value.W;
            value.ZK = Sub(value.XK, value.KK);
            value.BK = ((value.M < value.V) ? value.M : value.V);
            if (value.ZK < value.BK)
            {
                value.BK = value.ZK;
            }
            value.QK = value.W + value.BK;
            // The total credit cannot be more than KK.S.
            if (value.QK > userNetFederalTax.Line429)
            {
                value.QK = userNetFederalTax.Line429;
            }
            userNetFederalTax.AK = value.Q + value.M;
            userNetFederalTax.HK = value.C + value.A;
            userNetFederalTax.TK = value.QK;
            userNetFederalTax.PK = value.R;
        }

        private double SumT3ForeignIncome(out double K, uint Z)
        {
            double total = 0.0;
            double share = 1.0;
            double taxPaid = 0.0;
            double income = 0.0;
            K = 0.0;
            System.Data.DataTable userT = engMgr.DataCache.UserT3;
            if (userT == null)
            {
                return 0.0;
            }
            int rowNumber = 0;
            foreach (System.Data.DataRow dataRow in userT.Rows)
            {
                try
                {
                    rowNumber++;
                    share = 1.0;
                    if (!dataRow.IsNull(global::A.FI.M(5316)))
                    {
                        share = (double)dataRow[global::A.FI.M(5316)] / 100.0;
                    }
                    if (share < 0.0)
                    {
                        share = 0.0;
                    }
                    else
                    {
                        if (DblPercEqual(share, 0.0) || share > 1.0)
                        {
                            share = 1.0;
                        }
                    }
                    uint mask = optionBit1;
                    if (!dataRow.IsNull(global::A.FI.M(5288)))
                    {
                        string code = (string)dataRow[global::A.FI.M(5288)];
                        if (code.Equals(global::A.FI.M(6990)))
                        {
                            mask = optionBit2;
                        }
                        else
                        {
                            if (code.Equals(global::A.FI.M(6997)))
                            {
                                mask = optionBit3;
                            }
                        }
                    }
                    if (!dataRow.IsNull(global::A.FI.M(3610)) || (Z & mask) != 0u)
                    {
                        taxPaid = 0.0;
                        if (!dataRow.IsNull(global::A.FI.M(3610)))
                        {
                            taxPaid = (double)dataRow[global::A.FI.M(3610)] * share;
                        }
                        if ((Z & mask) != 0u || !DblEqual(taxPaid, 0.0))
                        {
                            income = 0.0;
                            if (!dataRow.IsNull(global::A.FI.M(3597)))
                            {
                                income += (double)dataRow[global::A.FI.M(3597)] * share;
                            }
                            if (!dataRow.IsNull(global::A.FI.M(3628)))
                            {
                                income += (double)dataRow[global::A.FI.M(3628)] * share;
                            }
                            // Tax paid with no income is not added. Instead it leaves a message
                            // naming the one-based row, and only the last such row is kept.
                            if (DblEqual(income, 0.0) && !DblEqual(taxPaid, 0.0))
                            {
                                ForeignTaxMessage = string.Concat(new object[]
                                {
                                    global::A.FI.M(15357),
                                        rowNumber,
                                        global::A.FI.M(5285)
                                });
                            }
                            else if (income >= 1.0)
                            {
                                K += taxPaid;
                                total += income;
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                }
            }
            return total;
        }

        private double SumT3OtherIncome(out double K)
        {
            double total = 0.0;
            double share = 1.0;
            double taxPaid = 0.0;
            double income = 0.0;
            K = 0.0;
            System.Data.DataTable userT = engMgr.DataCache.UserT3;
            if (userT == null)
            {
                return 0.0;
            }
            int rowNumber = 0;
            foreach (System.Data.DataRow dataRow in userT.Rows)
            {
                try
                {
                    rowNumber++;
                    share = 1.0;
                    if (!dataRow.IsNull(global::A.FI.M(5316)))
                    {
                        share = (double)dataRow[global::A.FI.M(5316)] / 100.0;
                    }
                    if (share < 0.0)
                    {
                        share = 0.0;
                    }
                    else
                    {
                        if (DblPercEqual(share, 0.0) || share > 1.0)
                        {
                            share = 1.0;
                        }
                    }
                    if (!dataRow.IsNull(global::A.FI.M(4487)))
                    {
                        taxPaid = (double)dataRow["Line75"] * share;
                        if (!DblEqual(taxPaid, 0.0))
                        {
                            income = 0.0;
                            if (!dataRow.IsNull(global::A.FI.M(4000)))
                            {
                                income += (double)dataRow[global::A.FI.M(4000)] * share;
                            }
                            if (DblEqual(income, 0.0))
                            {
                                ForeignTaxMessage = string.Concat(new object[]
                                {
                                    global::A.FI.M(15357),
                                        rowNumber,
                                        global::A.FI.M(5285)
                                });
                            }
                            else
                            {
                                if (income >= 1.0)
                                {
                                    K += taxPaid;
                                    total += income;
                                }
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                }
            }
            return total;
        }

        protected double SumT5ForeignIncome(out double K, uint Z)
        {
            double total = 0.0;
            double share = 1.0;
            double taxPaid = 0.0;
            double income = 0.0;
            K = 0.0;
            int rowNumber = 0;
            System.Data.DataTable table = engMgr.DataCache.T5;
            if (table == null)
            {
                return 0.0;
            }
            foreach (System.Data.DataRow dataRow in table.Rows)
            {
                try
                {
                    rowNumber++;
                    share = 1.0;
                    if (!dataRow.IsNull(global::A.FI.M(5316)))
                    {
                        share = (double)dataRow[global::A.FI.M(5316)] / 100.0;
                    }
                    if (share < 0.0)
                    {
                        share = 0.0;
                    }
                    else
                    {
                        if (DblPercEqual(share, 0.0) || share > 1.0)
                        {
                            share = 1.0;
                        }
                    }
                    uint mask = optionBit1;
                    if (!dataRow.IsNull(global::A.FI.M(5288)))
                    {
                        string code = (string)dataRow[global::A.FI.M(5288)];
                        if (code.Equals(global::A.FI.M(6990)))
                        {
                            mask = optionBit2;
                        }
                        else
                        {
                            if (code.Equals(global::A.FI.M(6997)))
                            {
                                mask = optionBit3;
                            }
                        }
                    }
                    if (!dataRow.IsNull(global::A.FI.M(3658)) || (Z & mask) != 0u)
                    {
                        taxPaid = 0.0;
                        if (!dataRow.IsNull(global::A.FI.M(3658)))
                        {
                            taxPaid = (double)dataRow[global::A.FI.M(3658)] * share;
                        }
                        if ((Z & mask) != 0u || !DblEqual(taxPaid, 0.0))
                        {
                            income = 0.0;
                            if (!dataRow.IsNull(global::A.FI.M(3645)))
                            {
                                income = (double)dataRow[global::A.FI.M(3645)] * share;
                            }
                            if (DblEqual(income, 0.0) && !DblEqual(taxPaid, 0.0))
                            {
                                ForeignTaxMessage = string.Concat(new object[]
                                {
                                    global::A.FI.M(15364),
                                        rowNumber,
                                        global::A.FI.M(5285)
                                });
                            }
                            else
                            {
                                if (income >= 1.0)
                                {
                                    K += taxPaid;
                                    total += income;
                                }
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                }
            }
            return total;
        }

        protected double SumT5013ForeignIncome(out double K, uint Z)
        {
            double total = 0.0;
            double taxPaid = 0.0;
            double income = 0.0;
            K = 0.0;
            int rowNumber = 0;
            System.Data.DataTable table = engMgr.DataCache.T5013;
            if (table == null)
            {
                return 0.0;
            }
            foreach (System.Data.DataRow dataRow in table.Rows)
            {
                try
                {
                    rowNumber++;
                    uint mask = optionBit1;
                    if (!dataRow.IsNull(global::A.FI.M(5288)))
                    {
                        string code = (string)dataRow[global::A.FI.M(5288)];
                        if (code.Equals(global::A.FI.M(6990)))
                        {
                            mask = optionBit2;
                        }
                        else
                        {
                            if (code.Equals(global::A.FI.M(6997)))
                            {
                                mask = optionBit3;
                            }
                        }
                    }
                    if (!dataRow.IsNull(global::A.FI.M(1073)) || (Z & mask) != 0u)
                    {
                        taxPaid = 0.0;
                        if (!dataRow.IsNull(global::A.FI.M(1073)))
                        {
                            taxPaid = (double)dataRow[global::A.FI.M(1073)];
                        }
                        if ((Z & mask) != 0u || !DblEqual(taxPaid, 0.0))
                        {
                            income = 0.0;
                            if (!dataRow.IsNull(global::A.FI.M(3711)))
                            {
                                income = (double)dataRow[global::A.FI.M(3711)];
                            }
                            if (DblEqual(income, 0.0) && !DblEqual(taxPaid, 0.0))
                            {
                                ForeignTaxMessage = string.Concat(new object[]
                                {
                                    global::A.FI.M(10766),
                                        rowNumber,
                                        global::A.FI.M(5285)
                                });
                            }
                            else if (income >= 1.0)
                            {
                                K += taxPaid;
                                total += income;
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                }
            }
            return total;
        }

        protected virtual double ProvincialForeignTaxAdjustment
        {
            get
            {
                return 0.0;
            }
        }

        protected virtual double ProvincialForeignIncomeAdjustment
        {
            get
            {
                return 0.0;
            }
        }

        protected double SumT4PSForeignIncome(out double K, uint Z)
        {
            double total = 0.0;
            double taxPaid = 0.0;
            double income = 0.0;
            K = 0.0;
            int rowNumber = 0;
            System.Data.DataTable userT4PS = engMgr.DataCache.UserT4PS;
            if (userT4PS == null)
            {
                return 0.0;
            }
            foreach (System.Data.DataRow dataRow in userT4PS.Rows)
            {
                try
                {
                    rowNumber++;
                    uint mask = optionBit1;
                    if (!dataRow.IsNull(global::A.FI.M(5288)))
                    {
                        string code = (string)dataRow[global::A.FI.M(5288)];
                        if (code.Equals(global::A.FI.M(6990)))
                        {
                            mask = optionBit2;
                        }
                        else
                        {
                            if (code.Equals(global::A.FI.M(6997)))
                            {
                                mask = optionBit3;
                            }
                        }
                    }
                    if (!dataRow.IsNull(global::A.FI.M(3689)) || (Z & mask) != 0u)
                    {
                        taxPaid = 0.0;
                        if (!dataRow.IsNull(global::A.FI.M(3689)))
                        {
                            taxPaid = (double)dataRow[global::A.FI.M(3689)];
                        }
                        if ((Z & mask) != 0u || !DblEqual(taxPaid, 0.0))
                        {
                            income = 0.0;
                            if (!dataRow.IsNull(global::A.FI.M(3676)))
                            {
                                income = (double)dataRow["Line37"];
                            }
                            if (DblEqual(income, 0.0) && !DblEqual(taxPaid, 0.0))
                            {
                                ForeignTaxMessage = string.Concat(new object[]
                                {
                                    global::A.FI.M(15371),
                                        rowNumber,
                                        global::A.FI.M(5285)
                                });
                            }
                            else if (income >= 1.0)
                            {
                                K += taxPaid;
                                total += income;
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                }
            }
            return total;
        }

        private void CollectIncomeClassBits(System.Data.DataTable K, string Z, bool B, ref uint Q)
        {
            double share = 1.0;
            double amount = 0.0;
            if (K == null)
            {
                return;
            }
            foreach (System.Data.DataRow dataRow in K.Rows)
            {
                try
                {
                    share = 1.0;
                    if (B)
                    {
                        if (!dataRow.IsNull(global::A.FI.M(5316)))
                        {
                            // The share is a percentage stored as a double. Below 0 it becomes 0.
                            // At zero (by XU) or above 1 it becomes 1. Example: 40 gives 0.4, and
                            // 150 gives 1.
                            share = (double)dataRow[global::A.FI.M(5316)] / 100.0;
                        }
                        if (share < 0.0)
                        {
                            share = 0.0;
                        }
                        else
                        {
                            if (DblPercEqual(share, 0.0) || share > 1.0)
                            {
                                share = 1.0;
                            }
                        }
                    }
                    if (!dataRow.IsNull(Z))
                    {
                        amount = (double)dataRow[Z] * share;
                        if (!DblEqual(amount, 0.0))
                        {
                            if (!dataRow.IsNull(global::A.FI.M(5288)))
                            {
                                string code = (string)dataRow[global::A.FI.M(5288)];
                                if (code.Equals(global::A.FI.M(6990)))
                                {
                                    Q = (Q | optionBit2);
                                }
                                else
                                {
                                    if (code.Equals(global::A.FI.M(6997)))
                                    {
                                        Q = (Q | optionBit3);
                                    }
                                    else
                                    {
                                        Q = (Q | optionBit1);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                }
            }
        }

        private void processT2222()
        {
            TaxDataRep.T2017Row t2017= engMgr.DataCache.T2017.Rows[rowId] as TaxDataRep.T2017Row;
            if (t2017 == null)
            {
                return;
            }
            t2017.C = Sub(t2017.B, t2017.Q);
            t2017.A = t2017.R - t2017.D;
            t2017.O = t2017.C + t2017.A;
            t2017.N = Sub(t2017.W, t2017.M);
            t2017.L = t2017.XK - t2017.KK;
            t2017.U = t2017.N + t2017.L;
            t2017.V = t2017.BK - t2017.QK;
            t2017.YK = t2017.DK - t2017.FK;
            t2017.WK = t2017.O + t2017.U + t2017.V + t2017.YK;
            t2017.EK = t2017.WK + t2017.GK;
            SetValue("T1252F", global::A.FI.M(15698), t2017.EK);
        }

        private void processT1212()
        {
            TaxDataRep.T1170Row t1170= engMgr.DataCache.T1170.Rows[rowId] as TaxDataRep.T1170Row;
            if (t1170 == null)
            {
                return;
            }
            t1170.WK = Sub(t1170.KK, t1170.QK + t1170.DK);
            t1170.GK = Sub(t1170.ZK, t1170.CK + t1170.FK);
            t1170.MK = Sub(t1170.BK, t1170.RK + t1170.YK);
            if (Nzero(t1170.KK))
            {
                t1170.IK = t1170.WK * t1170.EK / t1170.KK;
            }
            else
            {
                t1170.IK = 0;
            }
            if (Nzero(t1170.ZK))
            {
                t1170.TK = t1170.GK * t1170.AK / t1170.ZK;
            }
            else
            {
                t1170.TK = 0;
            }
            if (Nzero(t1170.BK))
            {
                t1170.PK = t1170.MK * t1170.HK / t1170.BK;
            }
            else
            {
                t1170.PK = 0;
            }
            t1170.NK = Sub(t1170.WK, t1170.IK);
            t1170.JK = Sub(t1170.GK, t1170.TK);
            t1170.UK = Sub(t1170.MK, t1170.PK);
            t1170.L6823 = t1170.IK + t1170.TK + t1170.PK;
            t1170.B = t1170.NK + t1170.JK + t1170.UK;
            t1170.L6822 = t1170.KK + t1170.ZK + t1170.BK;
            t1170.XB = Sub(t1170.EZ, t1170.IZ + t1170.LZ);
            t1170.KB = Sub(t1170.AZ, t1170.TZ + t1170.JZ);
            t1170.ZB = Sub(t1170.HZ, t1170.PZ + t1170.UZ);
            t1170.BB = Sub(t1170.SZ, t1170.NZ + t1170.VZ);
            if (Nzero(t1170.EZ))
            {
                t1170.FB = t1170.XB * t1170.QB / t1170.EZ;
            }
            else
            {
                t1170.FB = 0;
            }
            if (Nzero(t1170.AZ))
            {
                t1170.YB = t1170.KB * t1170.CB / t1170.AZ;
            }
            else
            {
                t1170.YB = 0;
            }
            if (Nzero(t1170.HZ))
            {
                t1170.OB = t1170.ZB * t1170.RB / t1170.HZ;
            }
            else
            {
                t1170.OB = 0;
            }
            if (Nzero(t1170.SZ))
            {
                t1170.WB = t1170.BB * t1170.DB / t1170.SZ;
            }
            else
            {
                t1170.WB = 0;
            }
            t1170.GB = Sub(t1170.XB, t1170.FB);
            t1170.EB = Sub(t1170.KB, t1170.YB);
            t1170.HB = Sub(t1170.ZB, t1170.OB);
            t1170.SB = Sub(t1170.BB, t1170.WB);
            t1170.O = t1170.FB + t1170.YB + t1170.OB + t1170.WB;
            t1170.Q = t1170.GB + t1170.EB + t1170.HB + t1170.SB;
            t1170.L6824 = t1170.EZ + t1170.AZ + t1170.HZ + t1170.SZ;
            // Totals are posted only when positive; otherwise both related fields are reset to
            // zero so that no stale figures remain.
            if (t1170.B > 0)
            {
                SetValue("T1170F", "L6115", t1170.B);
                SetValue("T1170F", "L6823", t1170.L6822);
            }
            else
            {
                SetValue("T1170F", "L6115", 0);
                SetValue("T1170F", "L6823", 0);
            }
            if (t1170.Q > 0)
            {
                SetValue("T1252F", "L6155", t1170.Q);
                SetValue("T1252F", "L6825", t1170.L6824);
            }
            else
            {
                SetValue("T1252F", "L6155", 0);
                SetValue("T1252F", "L6825", 0);
            }
            TaxFormProcessor form= engMgr.GetProcessor("T1252F", 0);
            if (form != null)
            {
                form.ProcessForm();
            }
            form = engMgr.GetProcessor(global::A.FI.M(4630), 0);
            if (form != null)
            {
                form.ProcessForm();
            }
        }

        protected void ProvincialForeignTax(double K)
        {
            TaxDataRep.T2209Row value = engMgr.DataCache.T2209.Rows[rowId] as TaxDataRep.T2209Row;
            if (value == null)
            {
                return;
            }
            value.CK = value.Q;
            if (Nzero(GetValue(engMgr.DataCache.T691, global::A.FI.M(5560))))
            {
                value.RK = GetValue(engMgr.DataCache.T691, global::A.FI.M(15404));
            }
            else
            {
                value.RK = value.W;
            }
            value.DK = Sub(value.CK, value.RK);
            value.YK = value.C;
            value.WK = value.R;
            value.GK = K;
            if (value.WK > 0.0)
            {
                value.FK = value.YK / value.WK * value.GK;
            }
            else
            {
                value.FK = 0.0;
            }
            value.MK = value.DK;
            if (value.MK > value.FK)
            {
                value.MK = value.FK;
            }
        }

        protected void ProcessTaxResult()
        {
            TaxDataRep.UserTaxResultRow result = engMgr.DataCache.UserTaxResult.Rows[rowId] as TaxDataRep.UserTaxResultRow;
            if (result == null)
            {
                return;
            }
            TaxDataRep.T1032Row pensionSplit = engMgr.DataCache.T1032.Rows[rowId] as TaxDataRep.T1032Row;
            result.C = GetValue(engMgr.DataCache.UserFedWorkSheet, global::A.FI.M(13062));
            result.Line437 = GetMultiValue(engMgr.DataCache.T4, global::A.FI.M(7182)) + GetMultiValue(engMgr.DataCache.UserT4AOAS, global::A.FI.M(7182)) + GetMultiValue(engMgr.DataCache.UserT4RSP, global::A.FI.M(13083))
                + GetMultiValue(engMgr.DataCache.UserT4A, global::A.FI.M(7182)) + GetMultiValue(engMgr.DataCache.UserT4E, global::A.FI.M(7182)) + GetMultiValue(engMgr.DataCache.UserT4E, global::A.FI.M(4000))
                + GetMultiValue(engMgr.DataCache.UserT4F, global::A.FI.M(7182)) + GetMultiValue(engMgr.DataCache.UserT4RIF, global::A.FI.M(7156)) + GetMultiValue(engMgr.DataCache.UserT4AP, global::A.FI.M(7182))
                + GetMultiValue(engMgr.DataCache.T5013, global::A.FI.M(13096)) + GetMultiValue(engMgr.DataCache.T4ARCA, global::A.FI.M(7182));
            if (!IsChecked(engMgr.DataCache.T1032, global::A.FI.M(4343)))
            {
                pensionSplit.CZ = result.Line437;
                // Pension income splitting moves the split amount between spouses: on the
                // transferring side it is subtracted from pension income here, and on the
                // receiving side it is added at 315. The raw total is kept in CZ before the
                // subtraction and the reduced total in RZ after it.
                result.Line437 -= pensionSplit.QZ;
                pensionSplit.RZ = result.Line437;
                if (IsLinked)
                {
                    // With the spouse's return linked, the receiving-side figures are read back
                    // from the spouse's T1032. Otherwise they are rebuilt locally as DZ plus the
                    // split amount.
                    pensionSplit.DZ = spouseEngMgr.GetValue(spouseEngMgr.DataCache.T1032, global::A.FI.M(13109));
                    pensionSplit.FZ = spouseEngMgr.GetValue(spouseEngMgr.DataCache.T1032, global::A.FI.M(13126));
                }
                else
                {
                    pensionSplit.FZ = pensionSplit.DZ + pensionSplit.QZ;
                }
            }
            else
            {
                pensionSplit.DZ = result.Line437;
                result.Line437 += pensionSplit.QZ;
                pensionSplit.FZ = result.Line437;
                if (IsLinked)
                {
                    pensionSplit.CZ = spouseEngMgr.GetValue(spouseEngMgr.DataCache.T1032, global::A.FI.M(13143));
                    pensionSplit.RZ = spouseEngMgr.GetValue(spouseEngMgr.DataCache.T1032, global::A.FI.M(13160));
                }
                else
                {
                    pensionSplit.RZ = Sub(pensionSplit.CZ, pensionSplit.QZ);
                }
            }
            if (!provinceFlag)
            {
                result.Line437 += GetMultiValue(engMgr.DataCache.RL1, global::A.FI.M(4914));
                result.Line437 += GetMultiValue(engMgr.DataCache.UserT4E, global::A.FI.M(4435));
                result.Line437 += GetMultiValue(engMgr.DataCache.UserT4AOAS, global::A.FI.M(4435));
                result.N = result.Line437;
                result.Line437 += result.A;
            }
            if (result.Line437 < 0d)
            {
                result.Line437 = 0d;
            }
            if (provinceFlag)
            {
                bool limited = false;
                if (Nzero(result.Line438))
                {
                    double limit = 0d;
                    System.Data.DataTable slips = engMgr.FindTable(global::A.FI.M(1068));
                    if (slips != null)
                    {
                        for (int index = 0; index < slips.Rows.Count; index++)
                        {
                            try
                            {
                                if (!slips.Rows[index].IsNull(slips.Columns[global::A.FI.M(7182)]))
                                {
                                    // Slips whose GU-normalised value equals the DER.Z(1097) code
                                    // are left out of the cap base. Parse errors on a slip are
                                    // swallowed, so a bad row only drops that slip.
                                    if (!ProvicialSymbol(slips.Rows[index][global::A.FI.M(5166)].ToString()).Equals(global::A.FI.M(1097)))
                                    {
                                        limit += System.Convert.ToDouble(slips.Rows[index][global::A.FI.M(7182)]);
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    limit += GetMultiValue(engMgr.DataCache.UserT4AOAS, global::A.FI.M(7182));
                    limit += GetMultiValue(engMgr.DataCache.UserT4RSP, global::A.FI.M(13083));
                    limit += GetMultiValue(engMgr.DataCache.UserT4A, global::A.FI.M(7182));
                    limit += GetMultiValue(engMgr.DataCache.UserT4E, global::A.FI.M(7182));
                    limit += GetMultiValue(engMgr.DataCache.UserT4E, global::A.FI.M(4000));
                    limit += GetMultiValue(engMgr.DataCache.UserT4F, global::A.FI.M(7182));
                    limit += GetMultiValue(engMgr.DataCache.UserT4RIF, global::A.FI.M(7156));
                    limit += GetMultiValue(engMgr.DataCache.UserT4AP, global::A.FI.M(7182));
                    limit += GetMultiValue(engMgr.DataCache.T5013, global::A.FI.M(13096));
                    if (!IsChecked(engMgr.DataCache.T1032, global::A.FI.M(4343)))
                    {
                        limit -= GetValue(engMgr.DataCache.T1032, global::A.FI.M(13177));
                    }
                    else
                    {
                        limit += GetValue(engMgr.DataCache.T1032, global::A.FI.M(13177));
                    }
                    // The amount entered on L is capped at 45% of the summed pension slip amounts,
                    // adjusted by the split. Example: 20000 of slips gives a cap of 9000. When the
                    // cap is hit, limited is set and JI is run at 407.
                    limit = DolMultiply(limit, 0.45);
                    if (result.Line438 > limit)
                    {
                        limited = true;
                        result.Line438 = limit;
                    }
                }
                result.U = Sub(result.Line437, result.Line438);
                result.Line451 = Sub(result.Line450, userFederalTax.NQ);
                result.Line432 = 0d;
                result.Line448 = 0d;
                result.Line479 = 0d;
                result.Line441 = 0d;
                // When the T691 value at DER.Z(5560) is present, that T691 amount times 0.165 is
                // used. Otherwise 16.5% of KK.S is used. Example: 10000 gives 1650.
                if (Nzero(GetValue(engMgr.DataCache.T691, global::A.FI.M(5560))))
                {
                    result.Line440 = DolMultiply(GetValue(engMgr.DataCache.T691, global::A.FI.M(13188)), 0.165);
                }
                else
                {
                    result.Line440 = DolMultiply(userNetFederalTax.Line429, 0.165);
                }
                Netfile.OB = 0d;
                Netfile.WB = 0d;
                if (limited || ProcessingColName.Equals(global::A.FI.M(13197)))
                {
                    ProcessProvincialTax();
                }
            }
            else
            {
                result.U = 0d;
                result.Line440 = 0d;
                result.Line451 = 0d;
                result.Line438 = 0d;
                Netfile.OB = GetMultiValue(engMgr.DataCache.RL1, global::A.FI.M(4914)) + userTaxResult.A;
                if (Zero(Netfile.OB))
                {
                    Netfile.WB = 0d;
                }
                else
                {
                    Netfile.WB = userTaxResult.S;
                    foreach (TaxDataRep.RL1Row slip in engMgr.DataCache.RL1.Rows)
                    {
                        if (!slip.IsANull())
                        {
                            if (slip.A > 0d)
                            {
                                if (!slip.IsRNull())
                                {
                                    Netfile.WB += slip.R;
                                }
                            }
                        }
                    }
                }
            }
            CalculateLine452Worksheet();
            if (!engMgr.IsBankrupt)
            {
                result.RK = GetValue(engMgr.DataCache.UserFedWorkSheet, global::A.FI.M(13212));
            }
            else
            {
                result.RK = 0d;
            }
            if (Nzero(result.RK))
            {
                // RK is zeroed when either four-character value in QK is present without the flag
                // that UD or XF checks.
                if ((!userInfo.IsEntryDateNull() && userInfo.EntryDate.Length == 4) || (!userInfo.IsAZNull() && userInfo.AZ.Length == 4))
                {
                    result.RK = 0d;
                }
            }
            result.WK = GetT3Value(global::A.FI.M(13233));
            if (!ProvSymbol.Equals(global::A.FI.M(789)))
            {
                result.Line441 = result.Line432 = 0d;
            }
            double total = 0d;
            total += result.Line420;
            total += result.Line421;
            total += result.C;
            total += result.Line428;
            total += result.D;
            total += result.Line432;
            result.Line435 = total;
            if (provinceFlag)
            {
                total = result.U;
            }
            else
            {
                total = result.Line437;
            }
            ProcessFS6();
            result.MK = GetDetailedAmount(engMgr.DataCache.L476Details);
            total += result.Line440;
            total += result.Line451;
            total += result.RK;
            total += result.Line453;
            total += result.Line454;
            total += result.WK;
            total += result.GK;
            total += result.MK;
            if (!provinceFlag)
            {
                total += result.Line448;
                total += result.Line450;
                total += result.Line479;
                total += result.Line441;
            }
            result.AK = total;
            // A negative HK means the payments exceed the total. The excess is stored as a refund
            // in TK and IK is set to 0; otherwise the balance owing goes to IK.
            result.HK = result.Line435 - result.AK;
            if (result.HK < 0d)
            {
                result.Line484 = -result.HK;
                result.Line485 = 0d;
            }
            else
            {
                result.Line485 = result.HK;
                result.Line484 = 0d;
            }
            handleLine466();
            // GKK runs last, and any exception it throws is discarded, so the totals above are
            // already saved even if it fails.
            try
            {
                UpdateSummary();
            }
            catch (Exception)
            {
            }
        }

        private void ProcessFS6()
        {
            // Without a row for U, the benefit is not computed.
            TaxDataRep.FS6Row row = engMgr.DataCache.FS6.Rows[rowId] as TaxDataRep.FS6Row;

            if (row == null)
            {
                return;
            }

            // Above this family income the method stops after setting ZK.DK and clears AK.IB.
            double incomeLimit = 34391.0;
            double eligibleIncome = ReportedPensionIncome;
            bool eligible = !engMgr.IsBankrupt;

            // The entry date is read as yyyymmdd, month at offset 4 and day at offset 6, with the
            // year forced to the tax year. Arrival on or before June 30 makes the person
            // ineligible; an entry date not eight characters long is not read.
            if (engMgr.IsDeceased && engMgr.GetString(engMgr.DataCache.UserInfo, "sdtebrdatt").Length == 8)
            {
                string entryDateText = engMgr.GetString(engMgr.DataCache.UserInfo, "sdtebrdatt");
                int month = Convert.ToInt32(entryDateText.Substring(4, 2));
                int day = Convert.ToInt32(entryDateText.Substring(6, 2));
                DateTime entryDate = new DateTime(TaxEngineManager.TAX_YEAR, month, day);
                if (entryDate <= new DateTime(TaxEngineManager.TAX_YEAR, 6, 30))
                {
                    eligible = false;
                }
            }

            if (eligible)
            {
                string emigrationDate = "";
                string deathDate = "";
                if (!userInfo.IsEntryDateNull())
                {
                    emigrationDate = GetString(userInfo, "SEMexmdatrpdt");
                }
                if (!userInfo.IsAZNull())
                {
                    deathDate = GetString(userInfo, "WDcsdeathdt");
                }
                // Any emigration or death date removes eligibility.
                eligible = emigrationDate.Length == 0 && deathDate.Length == 0;
            }

            if (!eligible)
            {
                row.Q = "x";
                row.B = "x";
                row.MK = "x";
                row.EK = "x";
            }

            int entryCount = GetInt(engMgr.DataCache.UserSchedule11, "UserFedWorkSheetQtyCreditCard");

            // These fields are set to "x" unless the field passes its own check or already holds
            // "2", which is never overwritten here.
            if ((UserAge() < 19 && !IsMaried && !HasDependantUnderSix) || (entryCount > 3 && !IsChecked(row, "KDEEligCamp") || IsChecked(Netfile, "KDEEligBld")))
            {
                if (!row.IsQNull() && !row.Q.Equals("2"))
                {
                    row.Q = "x";
                }
                if (!row.IsBNull() && !row.B.Equals("2"))
                {
                    row.B = "x";
                }
                if (!row.IsMKNull() && !row.MK.Equals("2"))
                {
                    row.MK = "x";
                }
                if (!row.IsEKNull() && !row.EK.Equals("2"))
                {
                    row.EK = "x";
                }
            }

            // A "1" for the community flag, or a qualifying marital status with no spouse net
            // income, forces "2".
            if (IsMaried && !row.IsQNull() && !row.Q.Equals("2"))
            {
                if (GetString(Netfile, "UsrFedKDEELgblCommunity").Equals("1"))
                {
                    row.Q = "2";
                }
                if (!userInfo.MaritalStatus.Equals("6") && !userInfo.MaritalStatus.Equals("9") && IsChecked(Netfile, "MaritalDesc") && !IsChecked(Netfile, "ESSpouseNetIncome"))
                {
                    row.Q = "2";
                    row.AK = "2";
                }
            }
            else
            {
                if (!row.IsQNull() && row.Q.Equals("1"))
                {
                    row.Q = "x";
                }
                row.AK = "x";
            }

            bool hasSpouse = IsChecked(row, "KDEEligAdamt");

            if (!row.IsBNull() && !row.B.Equals("2"))
            {
                // 99 stands for no known dependant. The loop stops at the first one under 19,
                // which sets B to "1". Otherwise an earlier "1" is withdrawn.
                int dependantAge = 99;

                try
                {
                    foreach (DataRow dataRow in engMgr.DataCache.Dependant.Rows)
                    {
                        TaxDataRep.DependantRow dependant = dataRow as TaxDataRep.DependantRow;

                        if (dataRow != null && !dependant.IsdobNull() && dependant.dob.Length == 8 && int.TryParse(dependant.dob.Substring(0, 4), out dependantAge))
                        {
                            dependantAge = TaxEngineManager.TAX_YEAR - dependantAge;
                            if (dependantAge < 19)
                            {
                                break;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }

                if (dependantAge < 19)
                {
                    row.B = "1";
                }
                else if (row.B.Equals("1"))
                {
                    row.B = "x";
                }
            }

            bool hasDependant = IsChecked(row, "KDEEligCamp");
            bool isSingle = !hasSpouse && !hasDependant;

            // Earnings lines feed C through O. Totals follow in a fixed order, W then L then U,
            // and ZK through GK, because each line reads ones set before it.
            row.C = userIncome.Line101 + userIncome.Line104;
            TaxDataRep.UserT1Line130Row line130Row = engMgr.DataCache.UserT1Line130.Rows[rowId] as TaxDataRep.UserT1Line130Row;
            row.R = line130Row.L105_T;
            row.D = eligibleIncome;
            row.V = Sub(userNetIncome.Line236, S3Line124Offset + P479.RC310);
            row.KK = userNetIncome.Line213 + userNetIncome.Line232_9;
            row.BK = userIncome.Line117 + userIncome.Line125;

            // Spouse figures come from the dedicated table under L.UZ and are otherwise derived.
            // With no spouse they are all zeroed, so the family totals count only the filer.
            if (hasSpouse)
            {
                if (engMgr.IsLinkedReturns)
                {
                    CopySpouseFS6(row);
                }
                else
                {
                    row.CK = Sub(userInfo.SpouceNetIncome, Netfile.L5230 + Netfile.L5229);
                    row.DK = userInfo.SpouceUCCR + userInfo.SpouceRDSPR;
                    row.YK = userInfo.SpouceUCCB + userInfo.SpouceRDSPI;
                }
            }
            else
            {
                row.M = 0.0;
                row.A = 0.0;
                row.S = 0.0;
                row.N = 0.0;
                row.CK = 0.0;
                row.RK = 0.0;
                row.DK = 0.0;
                row.YK = 0.0;
            }

            row.W = row.C + row.R + row.D + row.O;
            row.L = row.M + row.A + row.S + row.N;
            row.U = row.W + row.L;
            row.ZK = row.V + row.XK + row.KK;
            row.QK = Sub(row.ZK, row.BK);
            row.FK = row.CK + row.RK + row.DK;
            row.WK = Sub(row.FK, row.YK);
            row.GK = row.QK + row.WK;
            // The defaults below apply to every region code not listed in the switch.
            row.IK = 3000.0;
            row.DZ = 1150.0;
            double primaryRate = 25.0;
            double alternateRate = 25.0;
            double primaryReductionRate = 15.0;
            double alternateReductionRate = 15.0;
            double supplementRate = 0.25;
            double singleMaximum = 998.0;
            double familyMaximum = 1813.0;
            double singleThreshold = 11332.0;
            double familyThreshold = 15649.0;
            double singleSupplementThreshold = 17988.0;
            double familySupplementThreshold = 27737.0;
            double primarySupplementReductionRate = 7.5;
            double alternateSupplementReductionRate = 15.0;
            double supplementMaximum = 499.0;

            // Each region replaces rates, maxima and thresholds as a set, so a value left out of a
            // case keeps the default.
            switch (ProvSymbol)
            {
                case "1":
                row.IK = 4750.0;
                row.DZ = 2295.0;
                alternateRate = (primaryRate = 20.4);
                singleMaximum = 1206.0;
                familyMaximum = 1914.0;
                singleThreshold = 12411.0;
                familyThreshold = 16728.0;
                alternateReductionRate = (primaryReductionRate = 16.5);
                supplementRate = 0.21;
                supplementMaximum = 556.0;
                singleSupplementThreshold = 19712.0;
                familySupplementThreshold = 28314.0;
                primarySupplementReductionRate = 8.5;
                alternateSupplementReductionRate = 17.0;
                break;
                case "2":
                row.IK = 2760.0;
                row.DZ = 910.0;
                alternateRate = (primaryRate = 20.0);
                singleMaximum = 1090.0;
                familyMaximum = 1635.0;
                singleThreshold = 11872.0;
                familyThreshold = 16189.0;
                alternateReductionRate = (primaryReductionRate = 15.0);
                supplementRate = 0.25;
                supplementMaximum = 499.0;
                singleSupplementThreshold = 19138.0;
                familySupplementThreshold = 27089.0;
                primarySupplementReductionRate = 7.5;
                alternateSupplementReductionRate = 15.0;
                break;
                case "3":
                row.IK = 6000.0;
                row.DZ = 4800.0;
                // Region "3" doubles both rates when there is a spouse or a dependant.
                if (!hasSpouse && !hasDependant)
                {
                    primaryRate = 5.1;
                    alternateRate = 5.1;
                    primaryReductionRate = 4.1;
                    alternateReductionRate = 4.1;
                }
                else
                {
                    primaryRate = 10.2;
                    alternateRate = 10.2;
                    primaryReductionRate = 8.2;
                    alternateReductionRate = 8.2;
                }
                singleMaximum = 640.0;
                familyMaximum = 1280.0;
                singleThreshold = 21585.0;
                familyThreshold = 27521.0;
                supplementRate = 0.25;
                supplementMaximum = 313.0;
                singleSupplementThreshold = 37234.0;
                familySupplementThreshold = 43170.0;
                primarySupplementReductionRate = 7.5;
                alternateSupplementReductionRate = 15.0;
                break;
                case "4":
                supplementRate = 0.2;
                // Region "4" sets its thresholds per household type. The dependant-only case
                // keeps 12024.6.
                singleThreshold = (familyThreshold = 12024.6);
                if (hasSpouse && hasDependant)
                {
                    row.IK = 3600.0;
                    primaryRate = (alternateRate = 8.0);
                    singleMaximum = (familyMaximum = 985.12);
                    singleThreshold = 18488.8;
                    familyThreshold = 18488.8;
                    singleSupplementThreshold = (familySupplementThreshold = 23414.4);
                }
                else if (hasSpouse)
                {
                    row.IK = 3600.0;
                    primaryRate = (alternateRate = 20.5);
                    singleMaximum = (familyMaximum = 2524.37);
                    singleThreshold = 18408.8;
                    familyThreshold = 18408.8;
                    singleSupplementThreshold = (familySupplementThreshold = 31030.65);
                }
                else if (hasDependant)
                {
                    row.IK = 2400.0;
                    primaryRate = (alternateRate = 12.0);
                    singleMaximum = (familyMaximum = 946.32);
                    singleSupplementThreshold = (familySupplementThreshold = 16756.2);
                }
                else
                {
                    row.IK = 2400.0;
                    primaryRate = (alternateRate = 20.5);
                    singleMaximum = (familyMaximum = 1616.63);
                    singleThreshold = (familyThreshold = 11988.9);
                    supplementRate = 0.4;
                    singleSupplementThreshold = (familySupplementThreshold = 20072.05);
                }
                row.DZ = 1200.0;
                // Only region "4" stores its supplement rate on the row.
                row.YZ = supplementRate;
                primaryReductionRate = 20.0;
                alternateReductionRate = 20.0;
                supplementMaximum = 518.84;
                primarySupplementReductionRate = 10.0;
                alternateSupplementReductionRate = 20.0;
                break;
            }

            // This field chooses between the primary and the alternate rates. In every region
            // shown, the two differ only in the supplement reduction rate.
            if (IsChecked(row, "authkdeepleg"))
            {
                row.PK = primaryRate;
                row.BZ = primaryReductionRate;
                row.AZ = primarySupplementReductionRate;
            }
            else
            {
                row.PK = alternateRate;
                row.BZ = alternateReductionRate;
                row.AZ = alternateSupplementReductionRate;
            }

            // Without eligibility, every benefit line is zeroed, so CZ is 0 for the steps below.
            if (IsChecked(row, "eligekdeeamt"))
            {
                row.HK = row.U;
                row.TK = Sub(row.HK, row.IK);
                row.NK = DolMultiply(row.TK, row.PK / 100.0);
                if (isSingle)
                {
                    row.JK = singleMaximum;
                    row.XZ = singleThreshold;
                }
                else
                {
                    row.JK = familyMaximum;
                    row.XZ = familyThreshold;
                }
                row.UK = row.NK;
                if (row.UK > row.JK)
                {
                    row.UK = row.JK;
                }
                row.VK = row.GK;
                row.KZ = Sub(row.VK, row.XZ);
                row.QZ = DolMultiply(row.KZ, row.BZ / 100.0);
                row.CZ = Sub(row.UK, row.QZ);
            }
            else
            {
                row.HK = 0.0; row.TK = 0.0; row.NK = 0.0; row.JK = 0.0;
                row.XZ = 0.0; row.UK = 0.0; row.VK = 0.0; row.KZ = 0.0;
                row.QZ = 0.0; row.CZ = 0.0;
            }
            // Without the disability field, the supplement lines are zeroed and the benefit is CZ
            // alone. With it, the benefit is CZ plus the reduced supplement in IZ.
            if (!IsChecked(row, "icmebcadimcrtsw"))
            {
                row.RZ = 0.0;
                row.FZ = 0.0; row.OZ = 0.0; row.WZ = 0.0; row.GZ = 0.0; row.MZ = 0.0;
                row.EZ = 0.0; row.SZ = 0.0; row.IZ = 0.0; row.TZ = 0.0; row.PZ = 0.0;
                userTaxResult.Line453 = row.CZ;
                if (row.GK > incomeLimit)
                {
                    Netfile.IB = 0.0;
                    return;
                }
            }
            else
            {
                row.RZ = row.W;
                row.FZ = Sub(row.RZ, row.DZ);
                row.OZ = DolMultiply(row.FZ, supplementRate);
                row.WZ = supplementMaximum;
                // The supplement is the smaller of the computed amount and the regional maximum.
                if (row.WZ > row.OZ) row.WZ = row.OZ;
                row.GZ = row.GK;
                if (isSingle)
                    row.MZ = singleSupplementThreshold;
                else
                    row.MZ = familySupplementThreshold;
                row.EZ = Sub(row.GZ, row.MZ);
                row.SZ = DolMultiply(row.EZ, row.AZ / 100.0);
                row.IZ = Sub(row.WZ, row.SZ);
                row.TZ = row.CZ;
                row.PZ = row.IZ + row.TZ;
                // ZK.DK is set before the income-limit test, so it keeps its value even when the
                // method returns early.
                userTaxResult.Line453 = row.PZ;
                if (row.GK > incomeLimit)
                {
                    Netfile.IB = 0.0;
                    return;
                }
            }
        }

        private void CopySpouseFS6(TaxDataRep.FS6Row row)
        {
            row.M = spouseEngMgr.GetValue(spouseEngMgr.DataCache.FS6, "CDBTECRdctbleCnt1");
            row.A = spouseEngMgr.GetValue(spouseEngMgr.DataCache.FS6, "CDBTECRdctbleCnt2");
            row.S = spouseEngMgr.GetValue(spouseEngMgr.DataCache.FS6, "CDBTECRdctbleCnt3");
            row.N = spouseEngMgr.GetValue(spouseEngMgr.DataCache.FS6, "CDBTECWrkFmlyCdAmt");
            row.CK = spouseEngMgr.GetValue(spouseEngMgr.DataCache.FS6, "CDBTECFllTmArnedIncdAmt");
            row.RK = spouseEngMgr.GetValue(spouseEngMgr.DataCache.FS6, "CDBTECPrtTmArnedIncdAmt");
            row.DK = spouseEngMgr.GetValue(spouseEngMgr.DataCache.FS6, "CDBTECTtlArnedIncdAmt");
            row.YK = spouseEngMgr.GetValue(spouseEngMgr.DataCache.FS6, "CDBTECPlyrIncmAmt");
        }

        protected bool HasDependantUnderSix {
            get {
                foreach (DataRow row in engMgr.DataCache.Dependant.Rows) {
                    var dependant = row as TaxDataRep.DependantRow;
                    if (!dependant.IsdobNull()) {
                        // Dependant dates must be eight characters with the year in the first
                        // four. Any other length is skipped, and non-numeric digits there make
                        // Convert.ToInt32 throw. Age is the plain difference of years, so a child
                        // born in December of RMR.Z - 5 counts as five for the whole year.
                        if (dependant.dob.Length == 8) {
                            var birthYear = Convert.ToInt32(dependant.dob.Substring(0, 4));
                            if (TaxEngineManager.TAX_YEAR - birthYear < 6) {
                                if (dependant.IsMNull() || dependant.M.Length == 0) {
                                    return true;
                                }
                            }
                        }
                    }
                }
                return false;
            }
        }

        private double ReportedPensionIncome
        {
            get
            {
                double income = 0.0;
                double deductions = 0.0;
                income += SumPositiveColumn("T3PensionInformation", "T3510000A_BBQ");
                income += SumPositiveColumn("PensionIncome", "T3510000A_BBQ");
                income += SumPositiveColumn("OverContributionWorkSheet3", "RWEAmt_LBQ");
                income += SumT5013PositiveAmounts();
                if (userIncome.Line135 > 0.0)
                {
                    deductions += userIncome.Line135;
                }
                if (userIncome.Line137 > 0.0)
                {
                    deductions += userIncome.Line137;
                }
                if (userIncome.Line139 > 0.0)
                {
                    deductions += userIncome.Line139;
                }
                if (userIncome.Line143 > 0.0)
                {
                    deductions += userIncome.Line143;
                }
                if (userIncome.Line141 > 0.0)
                {
                    deductions += userIncome.Line141;
                }
                Netfile.IB = Sub(income, deductions);
                return income;
            }
        }

        private double SumT5013PositiveAmounts()
        {
            double total = 0.0;

            foreach (TaxDataRep.T5013Row slip in engMgr.DataCache.T5013.Rows)
            {
                if (!slip.IsNull("t5013Amt10_RBQ") && slip.HK > 0.0)
                {
                    total += slip.HK;
                }
                if (!slip.IsNull("t5013Amt10_RBQ") && slip.IK > 0.0)
                {
                    total += slip.IK;
                }
                if (!slip.IsNull("t5013AmtJ_RBQ") && slip.TK > 0.0)
                {
                    total += slip.TK;
                }
                if (!slip.IsNull("t5013Amt11_RBQ") && slip.CK > 0.0)
                {
                    total += slip.CK;
                }
                if (!slip.IsNull("t5013AmtP_RBQ") && slip.RK > 0.0)
                {
                    total += slip.RK;
                }
                if (!slip.IsNull("t5013Amt11AC_RBQ") && slip.PK > 0.0)
                {
                    total += slip.PK;
                }
                if (!slip.IsNull("t5013Amt12_RBQ") && slip.DK > 0.0)
                {
                    total += slip.DK;
                }
                if (!slip.IsNull("t5013AmtW_RBQ") && slip.NK > 0.0)
                {
                    total += slip.NK;
                }
            }

            return total;
        }

        private double SumPositiveColumn(string tableName, string columnName)
        {
            double total = 0.0;
            DataTable table = engMgr.FindTable(tableName);

            if (table != null)
            {
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    try
                    {
                        if (!table.Rows[i].IsNull(table.Columns[columnName]))
                        {
                            double value = Convert.ToDouble(table.Rows[i][columnName]);
                            if (value > 0.0)
                            {
                                total += value;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            return total;
        }

        private void processUserDefines()
        {
            TaxDataRep.UserFedWorkSheetRow worksheet = engMgr.DataCache.UserFedWorkSheet.Rows[rowId] as TaxDataRep.UserFedWorkSheetRow;
            if (worksheet == null)
            {
                return;
            }
            double difference = 0.0;
            // D is B less whatever part of Q is not already covered by C. Both differences are
            // floored at zero.
            worksheet.B = userTaxResult.Line435;
            worksheet.Q = userTaxResult.AK;
            worksheet.C = userTaxResult.Line448 + userTaxResult.Line450 + userTaxResult.GK + userTaxResult.MK;
            difference = worksheet.Q - worksheet.C;
            worksheet.R = ((difference > 0.0) ? difference : 0.0);
            difference = worksheet.B - worksheet.R;
            worksheet.D = ((difference > 0.0) ? difference : 0.0);
            // These steps run in a fixed order, and the later ones read lines filled by the
            // earlier ones. LBK runs before JBK because LBK can lower KK.ZK.
            CalculateLine235Worksheet();
            EE();
            CalculateLine314Worksheet();
            AE(worksheet);
            CalculateLine316Worksheet();
            CalculateLine410Worksheet();
            CalculateLine452Worksheet();
        }

        private void EE()
        {
            TaxDataRep.UserFedWorkSheetRow t1w12Row = engMgr.DataCache.UserFedWorkSheet.Rows[rowId] as TaxDataRep.UserFedWorkSheetRow;
            if (UserAge() >= 65)
            {
                double pl = 0.0;
                double pc = GetValue(engMgr.DataCache.UserSchedule3, global::A.FI.M(14085));
                if (pc > 0.0)
                {
                    pl = pl + pc;
                }

                pc = GetValue(engMgr.DataCache.UserSchedule3, global::A.FI.M(14100));
                if (pc > 0.0)
                {
                    pl = pl + pc;
                }

                // Unlike SBK, this cap uses CK.RK without taking off WK.ER. The check at 898 still
                // runs after pl is set to zero, so a negative rm gives pl its value.
                pl = pl * 0.5;

                double rm = userIncome.Line127;

                if ((Zero(rm)) || (pl < 0.0))
                {
                    pl = 0.0;
                }

                if (rm < pl)
                {
                    pl = rm;
                }

                double creditValue = 1.0;
                double creditValue2 = 1.0;

                if (engMgr.IsBankrupt)
                {
                    creditValue2 = ProrateBankRuptFactor;

                    t1w12Row.IK = SAGE_CLAWBACK_MIN_2006;
                    t1w12Row.PK = SAGE_CLAWBACK_MAX_2006;
                }
                else
                {
                    creditValue = ProrateFactor;

                    t1w12Row.IK = DolMultiply(SAGE_CLAWBACK_MIN_2006, IsNewImmigrant ? creditValue : 1.0);
                    t1w12Row.PK = DolMultiply(SAGE_CLAWBACK_MAX_2006, IsNewImmigrant ? creditValue : 1.0);
                }

                ReduceAgeAmount(t1w12Row, pl, creditValue2);

                t1w12Row.VK = t1w12Row.UK;
            }
            else
            {
                // Under 65, all computed worksheet lines are zeroed.
                t1w12Row.TK = t1w12Row.NK = t1w12Row.JK = t1w12Row.UK = t1w12Row.VK = 0.0;
            }
        }

        private void ReduceAgeAmount(TaxDataRep.UserFedWorkSheetRow u1w12Row, double da, double gc)
        {
            u1w12Row.TK = Sub(userNetIncome.Line236 + userInfo.PostBankruptInc, da);
            u1w12Row.NK = Sub(u1w12Row.TK, u1w12Row.PK);
            u1w12Row.JK = u1w12Row.NK * 0.15;
            u1w12Row.UK = Sub(u1w12Row.IK, u1w12Row.JK);
            u1w12Row.UK = DolMultiply(u1w12Row.UK, gc);
        }

        private void AE(TaxDataRep.UserFedWorkSheetRow u1L130Row)
        {
            DataRow drt778 = engMgr.DataCache.UserT778.Rows[rowId];

            double credit_percent = 1.0;

            double province_y = 1.0;

            if (engMgr.IsBankrupt)
            {
                province_y = ProrateBankRuptFactor;
            }
            else
            {
                credit_percent = ProrateFactor;
            }

            u1L130Row.KB = 0.0;

            u1L130Row.TZ = DolMultiply(CERTIFIED_AE_MAX2013A, IsNewImmigrant ? credit_percent : 1.0);

            TaxDataRep.DependantRow dr1;

            foreach (DataRow dr in engMgr.DataCache.Dependant.Rows)
            {
                if ((dr1 = (dr as TaxDataRep.DependantRow)) != null)
                {
                    if (!dr1.IslnameNull())
                    {
                        if ((!dr1.IsfnameNull()) && (!dr1.IsinfirmNull()))
                        {
                            if ((dr1.infirm.Equals(global::A.FI.M(369))) && (!dr1.IsNNull()))
                            {
                                if (dr1.N.Equals(global::A.FI.M(390)))
                                {
                                    double deductionvalue = dr1.TK;
                                    if (!dr1.IsdobNull())
                                    {
                                        // Past the WZ check, a dependant aged 18 or more by RMR.Z
                                        // gets a deduction of 0. The year comes from the first
                                        // four characters and is read only when C is longer than
                                        // 4.
                                        if (dr1.dob.Length > 4)
                                        {
                                            int dependantBirthYear = System.Convert.ToInt32(dr1.dob.Substring(0, 4));
                                            if ((TaxEngineManager.TAX_YEAR - dependantBirthYear) >= 18)
                                            {
                                                deductionvalue = 0;
                                            }
                                        }
                                    }

                                    double amt1 = u1L130Row.TZ;
                                    double amt3 = dr1.NK;
                                    double amt4 = dr1.UK;
                                    // The credit is the smaller of base plus deduction and base
                                    // plus deduction plus NK minus UK, held at zero or above. With
                                    // 2,000 + 500, NK 0 and UK 1,000, the credit is min(2,500,
                                    // 1,500) = 1,500.
                                    double amt5 = amt1 + deductionvalue;
                                    double amt6 = amt5 + amt3;
                                    double tempagi = amt6 - amt4;
                                    double amt7 = tempagi > 0.0 ? tempagi : 0.0;
                                    double amt8 = (amt5 < amt7) ? amt5 : amt7;

                                    u1L130Row.KB = u1L130Row.KB + DolMultiply(amt8, province_y);

                                    u1L130Row.PZ = deductionvalue;
                                    u1L130Row.NZ = amt5;
                                    u1L130Row.LZ = amt3;
                                    u1L130Row.JZ = amt6;
                                    u1L130Row.UZ = amt4;
                                    u1L130Row.VZ = amt7;
                                    u1L130Row.XB = amt8;
                                }
                            }
                        }

                    }


                }
            }
        }

        private double EK
        {
            get
            {
                double vT4 = GetMultiValue(engMgr.DataCache.T4, global::A.FI.M(1073));

                // This returns the sum of the six CK income lines less the T4 amount for code
                // 1073, the same figure TQK builds inline.
                return userIncome.Line122 + userIncome.Line135 + userIncome.Line137 + userIncome.Line139 + userIncome.Line141 + userIncome.Line143 - vT4;
            }
        }

        private void WB()
        {
            TaxDataRep.UserSchedule11Row value = engMgr.DataCache.UserSchedule11.Rows[rowId] as TaxDataRep.UserSchedule11Row;
            if (value == null)
            {
                return;
            }
            int maxMonths = 12;
            value.M = GetMultiInt(engMgr.DataCache.T2202, global::A.FI.M(15294));
            value.O = value.W + value.M;
            value.L = GetMultiInt(engMgr.DataCache.T2202, global::A.FI.M(15305));
            value.S = value.N + value.L;
            // When L.TZ is set, the month limit comes from characters 4–5 of a date string.
            // Substring throws if that string is shorter than 6 characters.
            if (engMgr.IsBankrupt)
            {
                string dateText = GetString("RC269", global::A.FI.M(7695));
                maxMonths = System.Convert.ToInt32(dateText.Substring(4, 2));
            }
            if (value.O > maxMonths)
            {
                // A message is shown only when the field being edited is the one that went over
                // the limit. Clearing UC afterwards stops it showing again.
                if ((ProcessingTableName.Equals(global::A.FI.M(15316)) && ProcessingColName.Equals(global::A.FI.M(14087))) || (ProcessingTableName.Equals(global::A.FI.M(5351)) && ProcessingColName.Equals(global::A.FI.M(15327))))
                {
                    engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.Min_To_Max, global::A.FI.M(100), Convert.ToString(maxMonths));
                    ProcessingColName = "";
                }
                value.O = maxMonths;
            }
            if (value.S > maxMonths)
            {
                if ((ProcessingTableName.Equals(global::A.FI.M(15316)) && ProcessingColName.Equals(global::A.FI.M(14098))) || (ProcessingTableName.Equals(global::A.FI.M(5351)) && ProcessingColName.Equals(global::A.FI.M(15342))))
                {
                    engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.Min_To_Max, global::A.FI.M(100), Convert.ToString(maxMonths));
                    ProcessingColName = "";
                }
                value.S = maxMonths;
            }
            // When the sum is too high, part-time months are kept and full-time months are cut.
            // Example: 12 − 5 = 7.
            if (value.O + value.S > maxMonths)
            {
                if ((ProcessingTableName.Equals(global::A.FI.M(15316)) && ProcessingColName.Equals(global::A.FI.M(14087))) || (ProcessingTableName.Equals(global::A.FI.M(5351)) && ProcessingColName.Equals(global::A.FI.M(15327))) || (ProcessingTableName.Equals(global::A.FI.M(15316)) && ProcessingColName.Equals(global::A.FI.M(14098))) || (ProcessingTableName.Equals(global::A.FI.M(5351)) && ProcessingColName.Equals(global::A.FI.M(15342))))
                {
                    engMgr.ReportError1(TaxEngineSeverity.ERROR, MSGID.S11_C_B, Convert.ToString(maxMonths));
                    ProcessingColName = "";
                }
                value.O = maxMonths - value.S;
            }
            value.C = GetMultiValue(engMgr.DataCache.T2202, global::A.FI.M(4925));
            value.Q = value.C + value.R;
            // Tuition of 100 or less counts as zero; the test is at or below 100, not strictly
            // below.
            if (value.Q <= 100.0)
            {
                value.Q = 0.0;
            }
            // Monthly amounts are 120 + 20 for O months and 400 + 65 for S months. Example: 8 and
            // 2 months give 1120 + 930 = 2050.
            value.D = value.O * 120.0;
            value.A = value.O * 20.0;
            value.U = value.D + value.A;
            value.V = value.S * 400.0;
            value.XK = value.S * 65.0;
            value.KK = value.V + value.XK;
            value.ZK = value.Q + value.U + value.KK;
            value.BK = value.B + value.ZK;
            value.QK = userTaxableIncome.Line260;
            if (value.QK > userFederalTax.Line3_2)
            {
                // When QK is over XK.S, it is replaced by XK.Q × 6.666…, which is XK.Q divided by
                // 0.15.
                value.QK = DolMultiply(userFederalTax.Line8, 6.666666666666667);
            }
            // GN must run before the XK credits are added up, because the sum reads XK values that
            // GN may set.
            processUserDefines();
            double credits = userFederalTax.MK + userFederalTax.Line301 + userFederalTax.Line303 + userFederalTax.Line305 + userFederalTax.Line367 + userFederalTax.Line306 + userFederalTax.Line308 + userFederalTax.Line310 + userFederalTax.Line312 + userFederalTax.Line363 + userFederalTax.SZ + userFederalTax.Line365 + userFederalTax.Line370 + userFederalTax.Line369 + userFederalTax.Line313 + userFederalTax.Line314 + userFederalTax.Line315 + userFederalTax.Line316 + userFederalTax.Line317 + userFederalTax.Line362 + userFederalTax.GZ + userFederalTax.Line318 + GetValue(engMgr.DataCache.RC269, "Line24");
            // When RQ is off, the three contribution credits are cleared. This keeps older values
            // out of the sum and out of later readers.
            if (provinceFlag)
            {
                credits += userFederalTax.TQ;
                credits += userFederalTax.NQ;
                credits += userFederalTax.LQ;
            }
            else
            {
                userFederalTax.TQ = 0.0;
                userFederalTax.NQ = 0.0;
                userFederalTax.LQ = 0.0;
            }
            value.CK = credits;
            value.RK = Sub(value.QK, value.CK);
            // The carried-forward B is used first and the current-year ZK second. Both are limited
            // by the room left, RK.
            value.DK = ((value.B > value.RK) ? value.RK : value.B);
            value.FK = Sub(value.RK, value.DK);
            value.YK = ((value.FK > value.ZK) ? value.ZK : value.FK);
            value.WK = value.DK + value.YK;
            userFederalTax.Line323 = value.WK;
            value.GK = value.BK;
            value.MK = value.WK;
            credits = value.GK - value.MK;
            value.EK = ((credits > 0.0) ? credits : 0.0);
            credits = value.ZK;
            value.AK = ((credits > GST_BC_ONE_MIN_IN) ? GST_BC_ONE_MIN_IN : credits);
            value.IK = value.YK;
            credits = value.AK - value.IK;
            value.TK = ((credits > 0.0) ? credits : 0.0);
            // PK is capped at TK × SZK only when L.CQ is false.
            credits = value.TK * ProrateBankRuptFactor;
            if (!engMgr.AllowOverride && value.PK > credits)
            {
                value.PK = credits;
            }
            value.NK = Sub(value.EK, value.PK);
        }

        protected virtual int YoungDependantCount {
            get {
                double netIncome = GetValue(engMgr.DataCache.UserNetIncome, global::A.FI.M(10851));
                double threshold = GetValue(engMgr.DataCache.UserInfo, global::A.FI.M(11108));
                // Dependants are counted only when JU is off, or when L.UZ is set and net income
                // is above the threshold. In every other case -1 signals "not applicable", which
                // callers must tell apart from a real count of zero.
                if (!IsMaried || (engMgr.IsLinkedReturns && netIncome > threshold)) {
                    int count = 0;
                    string firstValue = GetString(global::A.FI.M(3422), global::A.FI.M(7566));
                    string secondValue = GetString(global::A.FI.M(3422), global::A.FI.M(7579));
                    foreach (DataRow row in engMgr.DataCache.Dependant.Rows) {
                        var dependant = row as TaxDataRep.DependantRow;
                        if (!dependant.IsdobNull()) {
                            if (dependant.dob.Length == 8) {
                                var birthYear = Convert.ToInt32(dependant.dob.Substring(0, 4));
                                if (TaxEngineManager.TAX_YEAR - birthYear <= 18) {
                                    // A dependant is skipped only when both R and D equal the
                                    // looked-up values; a match on just one still counts.
                                    if (!dependant.fname.Equals(firstValue) || !dependant.lname.Equals(secondValue)) {
                                        count++;
                                    }
                                }
                            }
                        }
                    }
                    return count;
                } else {
                    return -1;
                }
            }
        }

        protected void SetF5565()
        {
            bool isMatchingCode=ProvSymbol.Equals(global::A.FI.M(1097));

            // Reset first so that a value from an earlier call doesn't survive when no branch
            // matches.
            Netfile.BZ = 0;

            bool hasAmount = GetValue(global::A.FI.M(3907), global::A.FI.M(1911)) > 0 ? true : false;

            // BZ becomes 1 only when isMatchingCode is true and 2 only when it is false. In both
            // cases hasAmount must be false, and either OJ() is at least 70 or the last TJ check
            // on DER.Z(4405) passes.
            if (isMatchingCode && hasAmount == false && UserAge() >= 70 &&
                Zero(GetMultiValue(global::A.FI.M(1068), global::A.FI.M(4474))) &&
                Nzero(GetMultiValue(global::A.FI.M(1068), global::A.FI.M(3658))))
                Netfile.BZ = 1;

            else if (isMatchingCode && hasAmount == false &&
                Zero(GetMultiValue(global::A.FI.M(1068), global::A.FI.M(4474))) &&
                Nzero(GetMultiValue(global::A.FI.M(1068), global::A.FI.M(3658))) &&
                Nzero(GetMultiValue(global::A.FI.M(4405), global::A.FI.M(3976))))
                Netfile.BZ = 1;

            else if (isMatchingCode == false && hasAmount == false && UserAge() >= 70 &&
                Nzero(GetMultiValue(global::A.FI.M(1068), global::A.FI.M(4474))) &&
                Zero(GetMultiValue(global::A.FI.M(1068), global::A.FI.M(3658))))
                Netfile.BZ = 2;

            else if (isMatchingCode == false && hasAmount == false &&
                Nzero(GetMultiValue(global::A.FI.M(1068), global::A.FI.M(4474))) &&
                Zero(GetMultiValue(global::A.FI.M(1068), global::A.FI.M(3658))) &&
                Nzero(GetMultiValue(global::A.FI.M(4405), global::A.FI.M(3976))))
                Netfile.BZ = 2;

        }

        private void CB()
        {
            TaxDataRep.FS13Row colRow = engMgr.DataCache.FS13.Rows[rowId] as TaxDataRep.FS13Row;

            TaxDataRep.UserT2204Row colRowT2204 = engMgr.DataCache.UserT2204.Rows[rowId] as TaxDataRep.UserT2204Row;

            Netfile.IZ = 0;

            bool vFWI = ProvSymbol.Equals(global::A.FI.M(1097));

            // Without the DER.Z(13400) flag, every FS13 output is cleared, but PCK still runs so
            // the forest worker state is updated.
            if (!IsChecked(colRow, global::A.FI.M(12139)))
            {
                //Reset everything to zero.
                colRow.R = 0;
                colRow.W = 0;
                colRow.N = 0;
                colRow.L = 0;
                colRow.U = 0;
                userFederalTax.Line317 = 0;
                userTaxResult.D = 0;

                colRow.D = colRow.O = Netfile.IZ = 0;
                ProcessT2204(vFWI);

                return;
            }

            colRow.M = GST_HIN_CREDITAMT;

            double vSum = 0;
            vSum += userIncome.Line122;
            vSum += userIncome.Line135;
            vSum += userIncome.Line137;
            vSum += userIncome.Line139;
            vSum += userIncome.Line141;
            vSum += userIncome.Line143;

            colRow.Q = vSum;

            colRow.R = Sub(colRow.Q, colRow.C);

            //Calculate 45a
            colRow.W = colRow.R + colRow.D + colRow.O;

            Netfile.IZ = colRow.O;

            vSum = vFWI ? CR_MAX_T2201_CLAIM_AMOUNT : CR_MAX_T778_CLAIM_AMOUNT;

            // An amount on the T2204 line above the limit for the worker type cancels the credit
            // completely.
            if (colRowT2204.RK > vSum)
            {
                //Line 45b
                colRow.L = 0;
                //Line 45c
                colRow.U = 0;

                userFederalTax.Line317 = 0;
                userTaxResult.D = 0;

                ProcessT2204(vFWI);

                return;
            }

            colRow.S = userTaxResult.Line450_1 + colRow.A;
            // S is limited to VZ, so line 46a never goes negative.
            if (colRow.S > GST_HIN_CREDITAMT)
            {
                colRow.S = GST_HIN_CREDITAMT;
            }

            //Calculate 46a
            colRow.N = Sub(colRow.M, colRow.S);

            //Calculate 45b
            colRow.L = colRow.W;
            if (colRow.L > colRow.N)
            {
                colRow.L = colRow.N;
            }

            vSum = vFWI ? CR_MAX_T2201_CLAIM_RATE : CR_MAX_T778_CLAIM_RATE;

            //Calculate 45c
            colRow.U = DolMultiply(colRow.L, vSum);

            userFederalTax.Line317 = colRow.U;

            userTaxResult.D = colRow.U;

            ProcessT2204(vFWI);
        }

        private double WT()
        {
            double result= 0;
            foreach (DataRow row in engMgr.DataCache.Dependant.Rows)
            {
                TaxDataRep.DependantRow dependant= row as TaxDataRep.DependantRow;
                if (!dependant.IsVNull())
                {
                    // Each dependant contributes at most JMR.K.
                    result = ((dependant.V > TaxGlobalContants.AdoptionExpFedMax) ? (result + TaxGlobalContants.AdoptionExpFedMax) : (result + dependant.V));
                }
            }
            return result;
        }

        private void GK()
        {

            //Create a Data Row
            TaxDataRep.FS10Row colRow = engMgr.DataCache.FS10.Rows[rowId] as TaxDataRep.FS10Row;

            if (colRow == null)
            {
                return;
            }

            Netfile.YB = 0;
            userFederalTax.TQ = 0;
            userFederalTax.NQ = 0;

            colRow.B = 0;
            colRow.O = 0;
            colRow.QK = 0;
            userFederalTax.LQ = 0;


        }

        private void FA() {
            // The row at index U of FS5 is read and written throughout; the cast with "as" leaves
            // null if that row is not an OVB, and the first member access would then throw.
            var fs5Row = engMgr.DataCache.FS5.Rows[rowId] as TaxDataRep.FS5Row;
            ClaimSpouseAmount = true;
            var departed = engMgr.IsBankrupt;
            var residenceFactor = 1D;
            var departureFactor = 1D;
            // Only one of the two factors ever leaves 1: departureFactor when L.TZ is set,
            // residenceFactor otherwise. Multiplying by the other one changes nothing.
            if (departed) {
                departureFactor = ProrateBankRuptFactor;
            } else {
                residenceFactor = ProrateFactor;
            }
            fs5Row.Q = LI_BC;
            if (IsMaried) {
                if (!CanClainEligibleDependant) {
                    // When that field of the row is not flagged, C is set from EZ or zero here.
                    // When it is flagged, a value already held is kept unless it differs from both
                    // EZ and zero, in which case it is reset to zero.
                    if (!IsChecked(fs5Row, global::A.FI.M(12547))) {
                        if (engMgr.IsLinkedReturns && IsChecked(spouseEngMgr.DataCache.UserFedWorkSheet, global::A.FI.M(12562))) {
                            fs5Row.L5109 = GST_BC_ONE_TB;
                        } else if (!Zero(engMgr.GetValue(engMgr.DataCache.UserSchedule2, global::A.FI.M(4958)))) {
                            fs5Row.L5109 = GST_BC_ONE_TB;
                        } else {
                            fs5Row.L5109 = 0.0D;
                        }
                    } else if (!DblEqual(fs5Row.L5109, GST_BC_ONE_TB)) {
                        if (!DblEqual(fs5Row.L5109, 0.0D)) {
                            fs5Row.L5109 = 0.0D;
                        }
                    }
                    // The residence factor is used only when TZK is set; otherwise the amount
                    // passes through with a factor of 1.
                    fs5Row.O = DolMultiply(fs5Row.L5109 + fs5Row.Q, ((!IsNewImmigrant) ? 1D : residenceFactor));
                    userFederalTax.Line303_4 = Sub(userInfo.SpouceNetIncome, ((IsNewImmigrant) ? userIncome.L5267 : 0D));
                    userFederalTax.Line303 = Sub(fs5Row.O, userFederalTax.Line303_4);
                    // The departure factor is applied after PU with XK.IK, not before.
                    userFederalTax.Line303 = DolMultiply(userFederalTax.Line303, departureFactor);
                    // With L.UZ set, the credit is dropped unless PQK holds or the matching field
                    // on KZK's federal tax row is flagged.
                    if (engMgr.IsLinkedReturns) {
                        if (!MyIncMoreSpInc) {
                            if (!IsChecked(spouseEngMgr.DataCache.UserFederalTax, global::A.FI.M(12577))) {
                                ClaimSpouseAmount = false;
                                userFederalTax.Line303 = 0.0D;
                            }
                        }
                    }
                    // The same field flagged on XK clears the credit in every case, even after the
                    // checks above have passed.
                    if (IsChecked(userFederalTax, global::A.FI.M(12577))) {
                        ClaimSpouseAmount = false;
                        userFederalTax.Line303 = 0.0D;
                    }
                    // Only this path leaves SQ true; every other exit clears SQ and XK.HK.
                    return;
                }
            }
            ClaimSpouseAmount = false;
            userFederalTax.Line303 = 0.0D;
        }

        private void ProcessTableRefreshCallBack(object sender, string name)
        {
            if (!isActive)
            {
                return;
            }
            // Every name is dispatched through CDK with this fixed field name and index 0. Nothing
            // runs while QQ is clear.
            process(name, global::A.FI.M(16318), 0);
        }

        private void Tax_ColumnChanged(object K, TaxEngineManager.ProcessColumnChangedEventArgs Z)
        {
            // Events are forwarded only while QQ is set.
            if (isActive)
            {
                process(Z.tableName, Z.columnName, Z.row);
            }
        }
    }
}
