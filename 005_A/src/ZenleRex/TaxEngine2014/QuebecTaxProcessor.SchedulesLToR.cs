/*
 * Derives lines for a group of Quebec schedules and decides which of them must be filed. Each
 * processing method takes a typed row from a VP table (row 0, or rowId in ZMM, LMM and CWM) and
 * fills computed lines from other rows, userIncome, federal values and YP. Some results go back to
 * YP lines that other members here read, such as YP.Line245 and YP.Line451_1 from GMM, which
 * RequireSQ tests. The Require properties test stored lines for nonzero or non-blank values, so
 * their answers follow the last processing run, and RequireSR also writes BP.Line34P. KMM can
 * start a federal recalculation under the TS flag, AMM appends condition keys to a caller's
 * StringCollection, and CWM returns an edited copy of an XML table.
 */
namespace ZenleRex.TaxEngine2014
{
    #region Using Directives
    using System;
    using System.Data;
    #endregion

    /// <summary>
    /// Line Definitions of Quebec Tax Return Data
    /// </summary>
    public partial class QuebecTaxProcessor : ProvincialTaxProcessor
    {
        #region QC MM Process

        /// <summary>
        /// Process data in QC TP_MM
        /// </summary>
        /// <param name="slCond">searah md cond</param>
        private void AMM(System.Collections.Specialized.StringCollection
                                     slCond)
        {
            // The language flag picks between two parallel sets of condition keys; every key added
            // below has one value for the English form and another for the other language.
            bool isEnglish = TaxApplication.taxFormLanguage ==
                          TaxFormLanguage.ENGLISH;
            string mmConditionName = !isEnglish ? "26297" : "26081";

            // First test: when YP.Line449 is 14 or more, the shared key is added if ZP.Line62 or
            // ZP.Line76 is nonzero or ZP.Line97 is positive. StringCollection accepts duplicates,
            // so the later blocks can add the same key again; for example Line449 = 14, Line76 =
            // 5, Line62 = 0 and box "4921" checked adds mmConditionName twice.
            if (this.YP.Line449 >= 14)
            {
                if (this.ZP.Line62 != 0 || this.ZP.Line76 != 0
                    || this.ZP.Line97 > 0)
                {
                    slCond.Add(mmConditionName);
                }
            }

            // Second test runs only when ZP.Line62 is zero and at least one of the ten listed
            // boxes is checked; the threshold on YP.Line449 then chooses between the shared key
            // and a key specific to this group.
            if (this.ZP.Line62 == 0)
            {
                if (IsChecked(ZP, "4921") ||
                        IsChecked(ZP, "17342") ||
                        IsChecked(ZP, "4935") ||
                        IsChecked(ZP, "24196") ||
                        IsChecked(ZP, "24207") ||
                        IsChecked(ZP, "4955") ||
                        IsChecked(ZP, "5968") ||
                        IsChecked(ZP, "17402") ||
                        IsChecked(ZP, "17389") ||
                        IsChecked(ZP, "17415"))
                {
                    if (this.YP.Line449 >= 14)
                    {
                        slCond.Add(mmConditionName);
                    }
                    else
                    {
                        // Below 14 the group-specific key is added instead; the index returned by
                        // StringCollection.Add is not used.
                        int addResult = slCond.Add(!isEnglish ? "27030" : 
                                                                "26782");
                    }
                }
            }

            // Third test mirrors the second for ZP.Line76 and a different set of ten boxes, with
            // its own fallback key below the threshold.
            if (this.ZP.Line76 == 0)
            {
                if (IsChecked(ZP, "23187") ||
                    IsChecked(ZP, "20645") ||
                    IsChecked(ZP, "4951") ||
                    IsChecked(ZP, "17330") ||
                    IsChecked(ZP, "24249") ||
                    IsChecked(ZP, "24262") ||
                    IsChecked(ZP, "21621") ||
                    IsChecked(ZP, "17354") ||
                    IsChecked(ZP, "24275") ||
                    IsChecked(ZP, "24288"))
                {
                    if (this.YP.Line449 >= 14)
                    {
                        slCond.Add(mmConditionName);
                    }
                    else
                    {
                        int addResult = slCond.Add(!isEnglish ? "27433" :
                                                                "27321");
                    }
                }
            }
        }

        /// <summary>
        /// Reset Frame 101
        /// </summary>
        private void EMM()
        {
            this.ZP.Line77A1 = 0;
            this.ZP.Line79A1 = 0;
            this.ZP.Line81A1 = 0;
            this.ZP.Line83A1 = 0;
            this.ZP.Line77A2 = 0;
            this.ZP.Line79A2 = 0;
            this.ZP.Line81A2 = 0;
            this.ZP.Line83A2 = 0;
            this.ZP.Line77B1 = 0;
            this.ZP.Line79B1 = 0;
            this.ZP.Line81B1 = 0;
            this.ZP.Line83B1 = 0;
            this.ZP.Line77B2 = 0;
            this.ZP.Line79B2 = 0;
            this.ZP.Line81B2 = 0;
            this.ZP.Line83B2 = 0;
            this.ZP.Line97 = 0;
            this.ZP.Line90 = 0;
            this.ZP.Line86 = 0;
            this.ZP.Line89 = 0;
            this.ZP.L801 = 0.0;
        }

        #endregion

        #region QC TP_LM_5 processing

        /// <summary>
        /// whether require filing personal JKL section
        /// </summary>
        public bool RequireSL
        {
            // Reads only row 0 of TP_L, so the table must hold at least one TP_LRow; the result is
            // true when any of the eleven listed lines passes Nzero. Line34 is the total written
            // by KMM, so the answer follows the latest KMM run as well as the entered lines.
            get
            {
                // Section is required if one of the following line is not 0
                TaxQCDataRep.TP_LRow row = VP.TP_L.Rows[0]
                                                as TaxQCDataRep.TP_LRow;
                return Nzero(row.Line34) || Nzero(row.Line12) ||
                       Nzero(row.Line22) || Nzero(row.Line13) ||
                       Nzero(row.Line23) || Nzero(row.Line14) ||
                       Nzero(row.Line24) || Nzero(row.Line15) ||
                       Nzero(row.Line25) || Nzero(row.Line16) ||
                       Nzero(row.Line26);
            }
        }

        /// <summary>
        /// whether require to file line53
        /// </summary>
        public bool RequireLM53
        {
            get
            {
                TaxQCDataRep.LM53Row row = VP.LM53.Rows[0]
                                                as TaxQCDataRep.LM53Row;
                return Nzero(row.Line1);
            }
        }

        /// <summary>
        /// process JKL description:
        /// Line 34 = Line 27 + Line 28 + Line 29
        /// Line 27 = Line 22 + Line 23 + Line 24 + Line 25 + Line 26
        ///  conditions:
        /// A) if Line27 > 0, and Line27 is not equal to S8 field for
        ///  key("4917"), then recalculate this form and the federal form
        /// B) if Line27 < 0, and S8 field for key("4917") is not zero,
        ///    then recalculate this form and the federal form
        /// </summary>
        private void KMM()
        {
            TaxQCDataRep.TP_LRow row = VP.TP_L.Rows[0] as
                                                  TaxQCDataRep.TP_LRow;

            // Line13 copies userIncome.Line168; L1006 becomes "1" only when that amount tests as
            // zero by ZeroDol while Line168N is nonzero, and it is cleared in every other case.
            row.Line13 = userIncome.Line168;
            if (ZeroDol(userIncome.Line168) && Nzero(userIncome.Line168N))
            {
                row.L1006 = "1";
            }
            else
            {
                row.L1006 = string.Empty;
            }

            row.Line23 = userIncome.Line141;
            row.Line14 = userIncome.Line170;
            row.Line24 = userIncome.Line143;
            row.Line15 = row.Line15_1 + row.Line15_2;
            row.Line25 = row.Line25_1 + row.Line25_2;
            // Line27 must be summed before the federal comparison below, which tests both its sign
            // and its value.
            row.Line27 = row.Line22 + row.Line23 + row.Line24 +
                         row.Line25 + row.Line26;
            double linedFedTax;
            // The federal comparison is skipped entirely when box "14057" on row 0 of FS10 is
            // checked.
            if (!IsChecked(engMgr.DataCache.FS10.Rows[0], "14057"))
            {
                linedFedTax = GetValue(engMgr.DataCache.FS10, "14344");
                // Recalculation is needed when Line27 is positive and differs from the FS10 value
                // by DblEqual, or when Line27 is negative and the FS10 value is still nonzero;
                // Line27 = 0 never triggers it. Example: Line27 = 1200 against an FS10 value of
                // 1000 triggers, while Line27 = -300 against 0 does not.
                if ((row.Line27 > 0 && !DblEqual(linedFedTax, row.Line27))
                    || (row.Line27 < 0 && Nzero(linedFedTax)))
                {
                    // TS is set around the three calls and tested first, so if any of them leads
                    // back into KMM the nested call skips this block instead of recursing; the
                    // calls run in the order Schedule 8, Schedule 10, federal tax.
                    if (!TS)
                    {
                        TS = true;
                        //Recalculate Schedule 8
                        ProcessSchedule8();

                        //Recalculate Schedule 10
                        ProcessSchedule10();

                        // Recalculate Federal Tax
                        ProcessFederalTax();
                        TS = false;
                    }
                }
            }

            row.Line29_1 = GetMultiValue("21316", "4914");
            row.Line29 = row.Line29_1 + row.Line29_2;
            row.Line34 = row.Line27 + row.Line28 + row.Line29;

            TaxQCDataRep.LM53Row recProp = VP.LM53.Rows[0] as
                                                      TaxQCDataRep.LM53Row;
            recProp.Line5 = recProp.Line2 + recProp.Line3 + recProp.Line4;
            recProp.Line6 = Sub(recProp.Line1, recProp.Line5);

            // The chained assignment writes the same product to LM53 Line8 and TP_L Line40, so the
            // two match after this method.
            row.Line40 = recProp.Line8 = DolMultiply(recProp.Line6,
                                                     recProp.Line7 / 100.0);
        }
        #endregion

        #region QC TP_LM_6 processing

        /// <summary>
        /// whether require filing personal M section
        /// </summary>
        public bool RequireSM
        {
            get
            {
                // True when either of the two TP_M values read by key is nonzero; the lines BMM
                // computes are not consulted.
                double dedSect420_1 = GetValue(VP.TP_M, "25205");
                double dedSect420_2 = GetValue(VP.TP_M, "25218");
                return Nzero(dedSect420_1) || Nzero(dedSect420_2);
            }
        }

        /// <summary>
        ///  process TP_M
        ///  description:
        /// Line 62 = Line 52 - Line 60
        /// Line 52 = Line 46 + Line 48
        /// Line 48 =  federal tax(non_refundable part)
        /// Line 60: if to claim, then = Line 52
        /// </summary>
        private void BMM()
        {
            TaxQCDataRep.TP_MRow MM = (VP.TP_M.Rows[0] as
                                                    TaxQCDataRep.TP_MRow);
            // Unless box "25231" is checked, Line48 follows userFederalTax.Line319; checking it
            // keeps whatever Line48 already holds.
            if (!IsChecked(MM, "25231"))
            {
                if (!engMgr.Loading)
                {
                    MM.Line48 = userFederalTax.Line319;
                }
            }

            MM.Line52 = MM.Line46 + MM.Line48;
            // Unless box "25246" is checked, the claim on Line60 defaults to the whole of Line52.
            if (!IsChecked(MM, "25246"))
            {
                if (!engMgr.Loading)
                {
                    MM.Line60 = MM.Line52;
                }
            }

            // An entered claim above Line52 is cut back to Line52, so Line52 = 800 with Line60 =
            // 1000 gives Line60 = 800; while loading, the excess is left in place.
            if (MM.Line60 > MM.Line52)
            {
                if (!engMgr.Loading)
                {
                    MM.Line60 = MM.Line52;
                }
            }

            // Line62 is Line52 less the claim by Sub, and the claim itself is passed on to
            // YP.Line385.
            MM.Line62 = Sub(MM.Line52, MM.Line60);

            YP.Line385 = MM.Line60;
        }
        #endregion

        #region QC TP_N processing

        /// <summary>
        /// wehther require filling Sch N
        /// </summary>
        public bool RequireSN
        {
            get
            {
                return Nzero(GetValue(VP.TP_N, "11809")) ||
                        Nzero(GetValue(VP.TP_N, "21109"));
            }
        }

        /// <summary>
        /// Processing TP_N
        /// </summary>
        private void TMM()
        { //Line 40 = Line 18 - Line 36
            //Line 18 = Line 10 + Line 12 + Line 14 + Line 16
            //Line 36 = Line 20 + Line 22 + Line 24 + Line 26 + Line 28
            //            + Line 30 + Line 32 + Line 34
            TaxQCDataRep.TP_NRow nn =
                  (VP.TP_N.Rows[0] as TaxQCDataRep.TP_NRow);
            nn.Line12 = YP.Line231;
            nn.Line18 = nn.Line10 + nn.Line12 + nn.Line14 + nn.Line16;
            nn.Line20 = YP.Line128;
            nn.Line22 = YP.Line130;
            nn.Line26 = GetMultiValue("20186", "21352");
            // Line28 scales a TP_D154 value by ZS.
            nn.Line28 = GetValue(VP.TP_D154, "4037") * ZS;
            nn.Line30 = GetMultiValue("20179", "22349");
            // Checking box "18423" keeps the entered Line34 instead of Sub(YP.Line139,
            // YP.Line292).
            if (!IsChecked(nn, "18423"))
            {
                nn.Line34 = Sub(YP.Line139, YP.Line292);
            }
            nn.Line36 = nn.Line20 + nn.Line22 + nn.Line24 + nn.Line26 +
                        nn.Line28 + nn.Line30 + nn.Line32 + nn.Line34;
            nn.Line40 = Sub(nn.Line18, nn.Line36);

            // The non refundable part
            YP.Line252 = Sub(nn.Line36, nn.Line18);

            // YP.Line252 is capped at the stored Line70: if Sub yields 1200 and Line70 is 1000,
            // YP.Line252 becomes 1000. The cap must come before nn.Line78 copies YP.Line252.
            if (this.YP.Line252 > nn.Line70)
            {
                this.YP.Line252 = nn.Line70;
            }

            nn.Line50 = YP.Line289;
            nn.Line54 = nn.Line50 + nn.Line52;
            nn.Line56 = nn.Line36;
            nn.Line58 = nn.Line18;
            nn.Line60 = Sub(nn.Line56, nn.Line58);
            nn.Line64 = Sub(nn.Line54, nn.Line60);
            nn.Line72 = nn.Line40;
            nn.Line74 = nn.Line64;
            nn.Line76 = nn.Line70 + nn.Line72 + nn.Line74;
            nn.Line78 = this.YP.Line252;
            nn.Line80 = Sub(nn.Line76, nn.Line78);
            this.YP.Line260 = nn.Line40;
        }
        #endregion
        #region QC TP_LM_14 processing

        /// <summary>
        /// whether require fill sch spouse refundable credit
        /// </summary>
        public bool RequireSO
        {
            get
            {
                // Follows LP.Line35, which UMM zeroes whenever the spouse's last or first name
                // line is blank, so the answer depends on UMM having run.
                return Nzero(LP.Line35);
            }
        }

        /// <summary>
        /// whether require fill attachment 14.1 to spouse's form
        /// </summary>
        public bool RequireSOAtt
        {
            get
            {
                // True when any of the three attachment text lines is present and non-empty; a
                // null line counts as absent, while whitespace-only text counts as present.
                return (!LP.IsLine14_1Null() && LP.Line14_1.Length > 0) ||
                     (!LP.IsLine14_2Null() && LP.Line14_2.Length > 0) ||
                     (!LP.IsLine14_3Null() && LP.Line14_3.Length > 0);
            }
        }

        /// <summary>
        /// describe processing on Sch OTTD
        /// </summary>
        private void UMM()
        {
            // Line22 totals YP.Line275 and YP.Line51, and Line25 takes LS off it by Sub; Line25
            // later feeds the MV product.
            LP.Line20 = YP.Line275;
            LP.Line21 = YP.Line51;
            LP.Line22 = LP.Line20 + LP.Line21;
            LP.Line23 = LS;
            LP.Line25 = Sub(LP.Line22, LP.Line23);

            // Spouse identity lines are rewritten only while column "960" is the one being
            // processed and IsQcMaried holds; at other times they keep their stored values.
            if (this.ProcessingColName.Equals("960"))
            {
                if (IsQcMaried)
                {
                    // With box "960" checked, Line10 is set to "1" and the spouse's names, SIN and
                    // date of birth are copied, each null name or date becoming an empty string;
                    // unchecking clears them all and sets Line16 to 0.
                    if (IsChecked(this.LP, "960"))
                    {
                        LP.Line10 = "1";
                        LP.Line12 = !userInfo.IsSpouseLastNameNull() ?
                                                userInfo.SpouseLastName :
                                                string.Empty;
                        LP.Line14 = !userInfo.IsSpouseFirstNameNull() ?
                                                userInfo.SpouseFirstName :
                                                string.Empty;
                        LP.Line16 = userInfo.SpouseSIN;
                        LP.Line18 = !userInfo.IsSpouseDOBNull() ?
                                                userInfo.SpouseDOB :
                                                string.Empty;
                    }
                    else
                    {
                        LP.Line10 = string.Empty;
                        LP.Line12 = string.Empty;
                        LP.Line14 = string.Empty;
                        LP.Line16 = 0;
                        LP.Line18 = string.Empty;
                    }
                }
            }

            // Line30 is capped at GS, tested by DblGreater, before it is used below.
            if (DblGreater(LP.Line30, GS))
            {
                LP.Line30 = GS;
            }

            if (!LP.IsLine12Null() && LP.Line12.Length > 0 &&
                !LP.IsLine14Null() && LP.Line14.Length > 0)
            {
                // Line35 is the CV product of Line30 less the MV product of Line25, combined by
                // Sub.
                LP.Line32 = DolMultiply(LP.Line30, CV);
                LP.Line33 = DolMultiply(LP.Line25, MV);
                LP.Line35 = Sub(LP.Line32, LP.Line33);
            }
            else
            {
                LP.Line32 = 0;
                LP.Line33 = 0;
                LP.Line35 = 0;
            }
        }

        #endregion

        #region QC TP_LM_16
        /// <summary>
        /// Whether require to fill Sch 370 P
        /// </summary>
        public bool RequireSP
        {
            get
            {
                // True when AP.Line90 is nonzero, or when both strings read through GetString with
                // key "46" are non-blank after trimming; one blank string alone is not enough.
                string year1 = this.GetString("46", "66");
                string year2 = this.GetString("46", "74");
                return Nzero(AP.Line90) ||
                        ((year1.Trim().Length > 0) && (year2.Trim().Length > 0));
            }
        }

        /// <summary>
        /// Whether require to fill Sch 370 P for xml generation
        /// for multi-return in a file.  It doesn't matter whether
        /// the form is spouse's form or when the logic is only
        /// depends on itself.
        /// </summary>
        public bool RequireSP_XML
        {
            get
            {
                // Tests AP.Line90 only, without the two strings that RequireSP also accepts.
                return Nzero(AP.Line90);
            }
        }

        /// <summary>
        /// Sch 370 P
        /// </summary>
        private void ZMM()
        {
            // Uses the TP_P row at rowId. L50_1 keeps at most the first four characters of
            // Line50_1: "ABCDEF" becomes "ABCD", "AB" is copied as is, and a null Line50_1 gives
            // an empty string.
            TaxQCDataRep.TP_PRow PP = (this.VP.TP_P.Rows[this.rowId] as
                                        TaxQCDataRep.TP_PRow);
            if (!PP.IsLine50_1Null() && PP.Line50_1.Length > 4)
            {
                PP.L50_1 = PP.Line50_1.Substring(0, 4);
            }
            else if (!PP.IsLine50_1Null())
            {
                PP.L50_1 = PP.Line50_1;
            }
            else
            {
                PP.L50_1 = string.Empty;
            }
        }
        #endregion

        #region QC TP_LM_17

        /// <summary>
        /// description of form processing of TP_P
        /// Line 18 = Line 10 + Line 12 + Line 13 + Line 14 + Line 15
        /// Line 29 = Line 18 - Line 22
        /// Line 38 = Line 30 + Line 32 + Line 33 + Line 34 + Line35 for
        /// spouse
        /// Line 49 = Line 38 - Line 42  for spouse
        /// Line 54 = line 52 + 53
        /// Line 59: if Line 57 <= Line 58 then Line 59 = Line 57 else
        /// Line 59 = Line 58
        /// Line 60 = Line 56 * Line 59
        /// Line 68(1) = min (Line 64(1), line 66(1))
        /// Line 72(1) = Line 68(1) - Line 70(1)
        /// Line 72(2) = Line 68(2) - Line 70(2)
        /// Line 76(1) = Line 72(1) * Line 74(1)
        /// Line 76(2) = Line 72(2) * Line 74(2)
        /// Line 82(1) = Line 78 - Line 80(1)
        /// Line 82(2) = Line 78 - Line 80(2)
        /// Line 83(1) = Line 82(1) * 10%
        /// Line 83(2) = Line 82(2) * 10%
        /// Line 84(1) = Line 76(1) - Line 83(1)
        /// Line 84(2) = Line 76(2) - Line 83(2)
        /// Line 88 = Line 60
        /// Line 90 = Line 88 + Line 89
        ///  </summary>
        private void LMM()
        {
            // Both rows are taken at rowId; the local LP shadows the class member of that name
            // inside this method, so the sums below read this TP_L row.
            TaxQCDataRep.TP_PRow PP = (this.VP.TP_P.Rows[this.rowId] as
                                        TaxQCDataRep.TP_PRow);
            TaxQCDataRep.TP_LRow LP = (this.VP.TP_L.Rows[this.rowId] as
                                        TaxQCDataRep.TP_LRow);
            bool X_12A_B_card = Zero(GetValue(VP.TP_S, "7619") +
                GetValue(VP.TP_S, "24157")) && (UserAge() >= 18 || (UserAge()
                < 18 && IsQcMaried));
            // When neither ClaimIt nor ClaimNot has been set yet, a qualifying user is defaulted
            // to claiming; a non-qualifying user is left undecided.
            if (PP.IsClaimItNull() && PP.IsClaimNotNull())
            {
                if (X_12A_B_card)
                {
                    PP.ClaimIt = "1";
                    PP.ClaimNot = "0";
                }
            }

            // Checking box "25176" while that column is processed forces the claim on, whatever
            // the test above gave.
            if (this.ProcessingColName.Equals("25176") &&
                IsChecked(PP, "25176"))
            {
                PP.ClaimNot = "0";
                X_12A_B_card = true;
            }
            else if (!PP.IsClaimNotNull())
            {
                // Otherwise, once ClaimNot holds a value, checking box "25191" clears ClaimIt and
                // turns the claim off.
                if (IsChecked(PP, "25191"))
                {
                    PP.ClaimIt = "0";
                    X_12A_B_card = false;
                }
            }

            PP.Line10 = YP.Line101 + YP.Line105;
            PP.Line12 = YP.Line107;
            PP.Line13 = GetMultiValue(VP.RL1O, "21930");
            PP.Line14 = 0;
            if (LP.Line22 > 0)
            {
                PP.Line14 += LP.Line22;
            }

            if (LP.Line23 > 0)
            {
                PP.Line14 += LP.Line23;
            }

            if (LP.Line24 > 0)
            {
                PP.Line14 += LP.Line24;
            }

            if (LP.Line25 > 0)
            {
                PP.Line14 += LP.Line25;
            }

            if (LP.Line26 > 0)
            {
                PP.Line14 += LP.Line26;
            }

            PP.Line15 = GetValue(VP.TP_D154, "4546");

            PP.Line18 = PP.Line10 + PP.Line12 + PP.Line13 +
                                PP.Line14 + PP.Line15;
            // Line29 is Line18 less YP.Line293 by Sub.
            PP.Line22 = YP.Line293;
            PP.Line29 = Sub(PP.Line18, PP.Line22);

            // With OP set, the spouse lines come from FP and the spouse's tables in NP under the
            // same positive-only rule; without OP and without IsQcMaried they are zeroed; without
            // OP but with IsQcMaried the stored spouse lines are kept as entered.
            if (this.OP)
            {
                TaxQCDataRep.TP_LRow spouseLRow = this.NP.TP_L.Rows[this.rowId]
                                                as TaxQCDataRep.TP_LRow;
                PP.Line30 = FP.Line101 + FP.Line105;
                PP.Line32 = FP.Line107;
                PP.Line33 = GetMultiValue(this.NP.RL1O, "21930");
                PP.Line34 = 0;
                if (spouseLRow.Line22 > 0)
                {
                    PP.Line34 += spouseLRow.Line22;
                }

                if (spouseLRow.Line23 > 0)
                {
                    PP.Line34 += spouseLRow.Line23;
                }

                if (spouseLRow.Line24 > 0)
                {
                    PP.Line34 += spouseLRow.Line24;
                }

                if (spouseLRow.Line25 > 0)
                {
                    PP.Line34 += spouseLRow.Line25;
                }

                if (spouseLRow.Line26 > 0)
                {
                    PP.Line34 += spouseLRow.Line26;
                }

                PP.Line42 = FP.Line293;
            }
            else if (!IsQcMaried)
            {
                PP.Line30 = 0;
                PP.Line32 = 0;
                PP.Line33 = 0;
                PP.Line34 = 0;
                PP.Line42 = 0;
            }

            // Line35 is not computed in this method and is read as stored; Line49 is zero for a
            // user without IsQcMaried.
            if (IsQcMaried)
            {
                PP.Line38 = PP.Line30 + PP.Line32 + PP.Line33 + PP.Line34 +
                                    PP.Line35;
                PP.Line49 = Sub(PP.Line38, PP.Line42);
            }
            else
            {
                PP.Line49 = 0;
            }

            // Line53 starts from YP.Line51 and, with OP set, adds the spouse's value fetched
            // through spouseEngMgr.
            PP.Line52 = YP.Line275 + YP.Line19;
            PP.Line53 = YP.Line51;
            if (this.OP)
            {
                PP.Line53 += spouseEngMgr.GetValue("13901", "4513");
            }

            PP.Line54 = PP.Line52 + PP.Line53;
            PP.Line56 = WV;
            // Line59 is the smaller of Line57, taken by GetLargerInt over RL5, and Line58; Line60
            // multiplies it by Line56, so Line56 = 50 and Line59 = 2 give 100.
            PP.Line57 = GetLargerInt(VP.RL5, "21180");
            if (PP.Line57 > PP.Line58)
            {
                PP.Line59 = PP.Line58;
            }
            else
            {
                PP.Line59 = PP.Line57;
            }

            PP.Line60 = PP.Line56 * PP.Line59;

            // ECM is called before the twelve copies into EP, so those copies read RV through YV
            // as they stand after it returns.
            ECM();
            this.EP.Line66_1_2 = RV;
            this.EP.Line66_1_1 = IV;
            this.EP.Line66_2_1 = PV;
            this.EP.Line66_2_2 = QV;
            this.EP.Line70_1_1 = HV;
            this.EP.Line70_1_2 = JV;
            this.EP.Line70_2_1 = DV;
            this.EP.Line70_2_2 = SV;
            this.EP.Line80_1_1 = VV;
            this.EP.Line80_1_2 = NV;
            this.EP.Line80_2_1 = OV;
            this.EP.Line80_2_2 = YV;

            // The spouse column of EP is worked only when box "11275" of the federal worksheet or
            // box "25294" on this row is checked.
            bool claimSpouseCol = IsChecked(
                engMgr.DataCache.UserFedWorkSheet, "11275") ||
                                            IsChecked(PP, "25294");

            // P74 and P75 are zeroed up front so a column that is not worked below leaves its rate
            // at zero.
            PP.P74 = PP.P75 = 0.0;
            // IsQcMaried selects which EP cells are used, the _1_ cells in this branch and the _2_
            // cells in the other; both follow the same steps with different rates.
            if (this.IsQcMaried)
            {
                this.EP.Line64_1_1 = PP.Line29 + PP.Line49;
                // Line68 is the smaller of Line64 and Line66; for example 5000 against 3000 gives
                // 3000.
                if (this.EP.Line64_1_1 < this.EP.Line66_1_1)
                {
                    this.EP.Line68_1_1 = this.EP.Line64_1_1;
                }
                else
                {
                    this.EP.Line68_1_1 = this.EP.Line66_1_1;
                }

                this.EP.Line72_1_1 = Sub(this.EP.Line68_1_1,
                                         this.EP.Line70_1_1);
                // The rate depends only on whether Line50_1 is empty, 7 percent when it is and 25
                // otherwise; it is stored as text on EP and as a number in P74, then divided by
                // 100 for DolMultiply.
                if (PP.IsLine50_1Null() || PP.Line50_1 == string.Empty)
                {
                    this.EP.Line74_1_1 = "7";
                    PP.P74 = 7.0;
                    this.EP.Line76_1_1 = DolMultiply(this.EP.Line72_1_1,
                        (PP.P74 / 100));
                }
                else
                {
                    this.EP.Line74_1_1 = "25";
                    PP.P74 = 25.0;
                    this.EP.Line76_1_1 = DolMultiply(this.EP.Line72_1_1,
                        PP.P74 / 100);
                }

                this.EP.Line78_1_1 = PP.Line54;
                this.EP.Line82_1_1 = Sub(this.EP.Line78_1_1,
                                         this.EP.Line80_1_1);
                // Line83 takes ten percent of Line82, and Line84 removes it from Line76 by Sub.
                this.EP.Line83_1_1 = DolMultiply(this.EP.Line82_1_1, 0.1);
                this.EP.Line84_1_1 = Sub(this.EP.Line76_1_1,
                                         this.EP.Line83_1_1);
                if (claimSpouseCol)
                {
                    this.EP.Line64_1_2 = PP.Line29 + PP.Line49;
                    if (this.EP.Line64_1_2 < this.EP.Line66_1_2)
                    {
                        this.EP.Line68_1_2 = this.EP.Line64_1_2;
                    }
                    else
                    {
                        this.EP.Line68_1_2 = this.EP.Line66_1_2;
                    }

                    this.EP.Line72_1_2 = Sub(this.EP.Line68_1_2,
                                             this.EP.Line70_1_2);
                    // The spouse column uses 9 percent when Line50_1 is empty and 20 otherwise.
                    if (PP.IsLine50_1Null() || PP.Line50_1
                                            == String.Empty)
                    {
                        this.EP.Line75_1_2 = "9";
                        PP.P75 = 9.0;
                        this.EP.Line76_1_2 = DolMultiply(this.EP.Line72_1_2,
                            PP.P75 / 100);
                    }
                    else
                    {
                        PP.P75 = 20;
                        this.EP.Line75_1_2 = "20";
                        this.EP.Line76_1_2 = DolMultiply(this.EP.Line72_1_2,
                            PP.P75 / 100);
                    }

                    this.EP.Line78_1_2 = PP.Line54;
                    this.EP.Line82_1_2 = Sub(this.EP.Line78_1_2,
                                             this.EP.Line80_1_2);
                    this.EP.Line83_1_2 = DolMultiply(this.EP.Line82_1_2, 0.1);
                    this.EP.Line84_1_2 = Sub(this.EP.Line76_1_2,
                                             this.EP.Line83_1_2);
                }

                // Line85_1_2 keeps the larger of the two Line84 results; when the spouse column
                // was not worked, Line84_1_2 is compared at whatever value it already held.
                this.EP.Line85_1_2 = this.EP.Line84_1_1;
                if (this.EP.Line85_1_2 < this.EP.Line84_1_2)
                {
                    this.EP.Line85_1_2 = this.EP.Line84_1_2;
                }

                // With OP set, the spouse's own TP_P value for key "21679" becomes Line86_1_2, and
                // Line87_1_2 subtracts it from Line85_1_2 by Sub.
                if (this.OP)
                {
                    this.EP.Line86_1_2 = GetValue(this.NP.TP_P, "21679");
                }

                this.EP.Line87_1_2 = Sub(this.EP.Line85_1_2,
                                         this.EP.Line86_1_2);
                // Line89 carries Line87_1_2 only when X_12A_B_card holds, and is zero otherwise.
                if (X_12A_B_card)
                {
                    PP.Line89 = this.EP.Line87_1_2;
                }
                else
                {
                    PP.Line89 = 0;
                }

                // The P fields mirror the EP cells onto the row; spouse-column copies are forced
                // to zero when claimSpouseCol is false.
                PP.P661 = this.EP.Line66_1_1;
                PP.P662 = !claimSpouseCol ? 0 : this.EP.Line66_1_2;
                PP.P701 = this.EP.Line70_1_1;
                PP.P761 = this.EP.Line76_1_1;
                PP.P762 = !claimSpouseCol ? 0 : this.EP.Line76_1_2;
                PP.P801 = this.EP.Line80_1_1;
                PP.P802 = !claimSpouseCol ? 0 : this.EP.Line80_1_2;
                PP.P831 = this.EP.Line83_1_1;
                PP.P832 = !claimSpouseCol ? 0 : this.EP.Line83_1_2;
                PP.P841 = this.EP.Line84_1_1;
                PP.P842 = !claimSpouseCol ? 0 : this.EP.Line84_1_2;
                PP.P85 = this.EP.Line85_1_2;
                PP.P87 = this.EP.Line87_1_2;
            }
            else
            {
                // This path repeats the steps on the _2_ cells; its own column uses 7 percent when
                // Line50_2 is empty and 30 otherwise.
                this.EP.Line64_2_1 = PP.Line29 + PP.Line49;
                if (this.EP.Line64_2_1 < this.EP.Line66_2_1)
                {
                    this.EP.Line68_2_1 = this.EP.Line64_2_1;
                }
                else
                {
                    this.EP.Line68_2_1 = this.EP.Line66_2_1;
                }

                this.EP.Line72_2_1 = Sub(this.EP.Line68_2_1,
                                         this.EP.Line70_2_1);
                if (PP.IsLine50_2Null() || PP.Line50_2 == String.Empty)
                {
                    this.EP.Line74_2_1 = "7";
                    PP.P74 = 7.0;
                    this.EP.Line76_2_1 = DolMultiply(this.EP.Line72_2_1,
                        PP.P74 / 100);
                }
                else
                {
                    this.EP.Line74_2_1 = "30";
                    PP.P74 = 30.0;
                    this.EP.Line76_2_1 = DolMultiply(this.EP.Line72_2_1,
                        PP.P74 / 100);
                }

                this.EP.Line78_2_1 = PP.Line54;
                this.EP.Line82_2_1 = Sub(this.EP.Line78_2_1,
                                         this.EP.Line80_2_1);
                this.EP.Line83_2_1 = DolMultiply(this.EP.Line82_2_1, 0.1);
                this.EP.Line84_2_1 = Sub(this.EP.Line76_2_1,
                                         this.EP.Line83_2_1);
                if (claimSpouseCol)
                {
                    this.EP.Line64_2_2 = PP.Line29 + PP.Line49;
                    if (this.EP.Line64_2_2 < this.EP.Line66_2_2)
                    {
                        this.EP.Line68_2_2 = this.EP.Line64_2_2;
                    }
                    else
                    {
                        this.EP.Line68_2_2 = this.EP.Line66_2_2;
                    }

                    this.EP.Line72_2_2 = Sub(this.EP.Line68_2_2,
                                             this.EP.Line70_2_2);
                    if (PP.IsLine50_1Null() || PP.Line50_1
                                        == String.Empty)
                    {
                        this.EP.Line75_2_2 = "9";
                        PP.P75 = 9.0;
                        this.EP.Line76_2_2 = DolMultiply(this.EP.Line72_2_2,
                            PP.P75 / 100);
                    }
                    else
                    {
                        this.EP.Line75_2_2 = "25";
                        PP.P75 = 25.0;
                        this.EP.Line76_2_2 = DolMultiply(this.EP.Line72_2_2,
                            PP.P75 / 100);
                    }

                    this.EP.Line78_2_2 = PP.Line54;
                    this.EP.Line82_2_2 = Sub(this.EP.Line78_2_2,
                                             this.EP.Line80_2_2);
                    this.EP.Line83_2_2 = DolMultiply(this.EP.Line82_2_2, 0.1);
                    this.EP.Line84_2_2 = Sub(this.EP.Line76_2_2,
                                             this.EP.Line83_2_2);
                }

                // Line87_2_2 is the larger of the two Line84 results, with no Line86 deduction on
                // this path, and P85 is set to zero.
                this.EP.Line87_2_2 = this.EP.Line84_2_1;
                if (this.EP.Line87_2_2 < this.EP.Line84_2_2)
                {
                    this.EP.Line87_2_2 = this.EP.Line84_2_2;
                }

                if (X_12A_B_card)
                {
                    PP.Line89 = this.EP.Line87_2_2;
                }
                else
                {
                    PP.Line89 = 0;
                }

                PP.P661 = this.EP.Line66_2_1;
                PP.P662 = !claimSpouseCol ? 0 : EP.Line66_2_2;
                PP.P701 = this.EP.Line70_2_1;
                PP.P761 = this.EP.Line76_2_1;
                PP.P762 = !claimSpouseCol ? 0 : EP.Line76_2_2;
                PP.P801 = this.EP.Line80_2_1;
                PP.P802 = !claimSpouseCol ? 0 : EP.Line80_2_2;
                PP.P831 = this.EP.Line83_2_1;
                PP.P832 = !claimSpouseCol ? 0 : EP.Line83_2_2;
                PP.P841 = this.EP.Line84_2_1;
                PP.P842 = !claimSpouseCol ? 0 : EP.Line84_2_2;
                PP.P85 = 0;
                PP.P87 = this.EP.Line87_2_2;
            }

            if (X_12A_B_card)
            {
                PP.Line88 = PP.Line60;
            }
            else
            {
                PP.Line88 = 0;
            }

            PP.Line90 = PP.Line88 + PP.Line89;
            // When Line90 tests as zero, the rates in P74 and P75 and Line53 are cleared as well,
            // so an empty result leaves no rate on the row.
            if (Zero(PP.Line90))
            {
                PP.P74 = 0;
                PP.P75 = 0;
                PP.Line53 = 0;
            }
        }

        #endregion

        #region QC TP_LM_18 processing
        /// <summary>
        /// whether require to fill sch Q
        /// </summary>
        public bool RequireSQ
        {
            get
            {
                // True when YP.Line451_1 or YP.Line245 is nonzero; GMM writes both and zeroes both
                // when the user does not qualify, so this follows the last GMM run.
                TaxQCDataRep.TP_D250Row V1 = this.VP.TP_D250.Rows[0] as
                                             TaxQCDataRep.TP_D250Row;
                return Nzero(YP.Line451_1) || Nzero(YP.Line245);
            }
        }

        /// <summary>
        /// describes form processing of TP_Q:
        /// Line 18 = Line 12 + Line 14 + Line 16
        /// Line 20 = Line 10 - Line 18
        /// Line 22 = QC-Q Line20 multiply 50%, if not chosen to to
        /// Line 22 or Line 22 > QC-Q Line 20, then Line 22 = QC-Q Line 20
        /// Line 50 = sum of all RL-2 J wher
        ///                              (A) or (B.1) or (B.2) or (K.1)
        /// Line 52 = Line 22
        /// Line 53 = Line 20
        /// Line 58 = (Line 50 * Line 52) / Line 53
        /// </summary>
        private void GMM()
        {
            // Uses row 0 of TP_Q; the explicit cast throws if that row is not a TP_QRow.
            TaxQCDataRep.TP_QRow QP = (TaxQCDataRep.TP_QRow)VP.TP_Q.Rows[0];
            int age = UserAge();
            // The schedule is worked only for a user with IsQcMaried, box "21714" checked and age
            // 65 or more; failing any of these zeroes the computed lines together with
            // YP.Line451_1 and YP.Line245 and returns.
            if (!IsQcMaried || (!IsChecked(QP, "21714") || age < 65))
            //21714 is only required from 65 years old
            {
                QP.Line4 = 0;
                QP.Line10 = 0;
                QP.Line18 = 0;
                QP.Line20 = 0;
                QP.Line22 = 0;
                YP.Line451_1 = 0;
                YP.Line245 = 0;
                QP.Line50 = 0;
                QP.Line52 = 0;
                QP.Line53 = 0;
                QP.Line58 = 0;
                return;
            }

            QP.Line10_1 = YP.Line122;
            QP.Line10 = QP.Line10_1 + QP.Line10_2;
            QP.Line18 = QP.Line12 + QP.Line14 + QP.Line16;
            QP.Line20 = Sub(QP.Line10, QP.Line18);
            // An entered Line22 survives only when box "7294" is checked and it does not exceed
            // half of Line20; with Line20 = 800 the half is 400, so an entered 500 is replaced by
            // 400 while 300 is kept.
            double half = DolMultiply(QP.Line20, 0.5);
            if (!IsChecked(QP, "7294") || QP.Line22 > half)
            {
                QP.Line22 = half;
            }

            YP.Line245 = QP.Line22;
            QP.Line52 = QP.Line22;
            QP.Line53 = QP.Line20;

            // Line50_1 sums LineJ of every RL2 row with a nonzero value in LineA, LineB1, LineB2
            // or LineK1; rows that are not RL2Row are skipped, null fields count as unset, and
            // Line50 then adds the stored Line50_2.
            if (age >= 65)
            {
                double totalAmount = 0;
                foreach (DataRow row in VP.RL2.Rows)
                {
                    TaxQCDataRep.RL2Row RL2Row = row as TaxQCDataRep.RL2Row;
                    if (RL2Row == null)
                    {
                        continue;
                    }

                    if ((!RL2Row.IsLineANull() && Nzero(RL2Row.LineA)) ||
                                (!RL2Row.IsLineB1Null() && Nzero(RL2Row.LineB1))
                                || (!RL2Row.IsLineB2Null() && Nzero(RL2Row.LineB2))
                                || (!RL2Row.IsLineK1Null() && Nzero(RL2Row.LineK1)))
                    {
                        totalAmount += RL2Row.LineJ;
                    }
                }

                QP.Line50_1 = totalAmount;
                QP.Line50 = QP.Line50_1 + QP.Line50_2;
            }

            // Line58 prorates Line50 by Line52 over Line53, with a zero Line53 giving 0 instead of
            // a division: Line50 = 300, Line52 = 400 and Line53 = 800 give 150.
            if (!Zero(QP.Line53))
            {
                QP.Line58 = QP.Line50 * QP.Line52 / QP.Line53;
            }
            else
            {
                QP.Line58 = 0;
            }

            // The prorated amount goes to YP.Line451_1, which RequireSQ tests.
            YP.Line451_1 = QP.Line58;

            // Line4: SIN for spouse's, if single, assume it to 0
            if (!userInfo.IsSpouseSINNull())
            {
                // A null spouse SIN leaves Line4 as it was; only the early-return path above sets
                // it to 0.
                QP.Line4 = userInfo.SpouseSIN;
            }
        }

        #endregion

        #region QC TP_LM_20 processing

        /// <summary>
        /// whether require to fill sch R
        /// </summary>
        public bool RequireSR
        {
            get
            {
                // Reading this property writes BP.Line34P, first resetting it to BP.Line34 on
                // every read.
                BP.Line34P = BP.Line34;
                bool requireSR = Nzero(BP.Line26) || Nzero(BP.Line24) ||
                                 Nzero(BP.Line30) || Nzero(BP.Line31) ||
                                 Nzero(BP.Line44);
                if (!requireSR)
                {
                    // Failing those, a nonzero Line38 also requires it, and Line34P is forced to 0
                    // while engMgr.DisableNotification is true, which is set back to false right
                    // after the write.
                    if (Nzero(BP.Line38))
                    {
                        // Set Line 34 P = 0
                        // and disable no
                        // Notification
                        this.engMgr.DisableNotification = true;
                        BP.Line34P = 0;
                        this.engMgr.DisableNotification = false;
                        requireSR = true;
                    }
                }

                return requireSR;
            }
        }

        /// <summary>
        /// remove unrequired N attr to Ree AnneX R for qc xml
        /// </summary>
        /// <param name="AnnexeR">Table(0) of Ree Annex R XML Ds</param>
        /// <returns>new Ree Annex R XML Table</returns>
        private DataTable CWM(QCNetfileDS.AnnexeRDataTable AnnexeR)
        {
            TaxQCDataRep.TP_LRow LP = (this.VP.TP_L.Rows[this.rowId] as
                                        TaxQCDataRep.TP_LRow);
            // DataTable.Copy duplicates structure and rows, so the edits below touch only the copy
            // and the AnnexeR table passed in is left as it was.
            DataTable AnnexeRTableCopy = AnnexeR.Copy();
            if (Zero(BP.Line24) && Zero(BP.Line26))
            {
                // N attr assoiciated with lines 25, 25.1, and 26 are removed
                foreach (QCNetfileDS.AnnexeRRow aRow in AnnexeRTableCopy.Rows)
                {
                    if (aRow.ID <= 3048)
                    {
                        aRow._Table = string.Empty;
                        aRow.Col = string.Empty;
                    }
                }
            }

            // When Line44 is zero, rows with ID above 3048 are emptied the same way; both groups
            // can be emptied in a single call.
            if (Zero(BP.Line44))
            {
                // N attr assoiciated with lines 38, 42, and 44 are removed
                foreach (QCNetfileDS.AnnexeRRow aRow in AnnexeRTableCopy.Rows)
                {
                    if (aRow.ID > 3048)
                    {
                        aRow._Table = string.Empty;
                        aRow.Col = string.Empty;
                    }
                }
            }

            // AcceptChanges commits the edits so the returned table reports its rows as unchanged
            // rather than modified.
            AnnexeRTableCopy.AcceptChanges();
            return AnnexeRTableCopy;
        }
        #endregion
    }
}
