/*
 * Dispatches named UI actions from an IA form to handlers: most names map to a single call on the
 * form or on MK, and a few row actions do several steps here. K is the entry point: it switches on
 * the name, reads the sender as a JLS or BLS row where a row is needed, and passes any unlisted
 * name to MK.OP and then form.AP. Several row cases run between form.VM(true) and form.VM(false)
 * and call a TRE or BRE method with the row's FV only after form.HM or form.ZM returns true. A
 * copies FS12 attachment data from one HRM into the one reached through its FY member.
 * ShowConvertNotice and the Show*Notice helpers assemble a title key and a message for form.CA.
 */
using TaxDataRep = ZenleRex.TaxEngine.TaxDataRep;
using System;
using System.IO;
using System.Windows.Forms;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography;
using ZenleRex.TaxEngine;


namespace A {
    /// <summary>
    /// Action helpers
    /// </summary>
    public class ZX {
        /// <summary>
        /// Holds no state; every other member of ZX is static, so instances are never needed to
        /// call them.
        /// </summary>
        public ZX() {
        }

        /// <summary>
        /// Returns JRM.IY on every access with no caching, so each handler in K works on whatever
        /// JRM.IY holds at the moment it runs.
        /// </summary>
        private static HRM Manager {
            get {
                return JRM.IY;
            }
        }

        /// <summary>
        /// Treats a value as zero when it lies strictly inside the range -0.000001 to 0.000001:
        /// 0.0000005 and -0.0000009 count as zero, 0.000001 does not.
        /// </summary>
        private static bool IsZero(double value) {
            return value > -0.000001 && value < 0.000001;
        }

        /// <summary>
        /// Copies the FS12 attachment rows of manager into manager.FY cell by cell through HP, then
        /// copies fields K and C of the first FS12 row. Any exception ends the copy silently, and
        /// values written before it stay in place; an empty FS12 table in either set throws at
        /// Rows[0] before anything is written.
        /// </summary>
        public static void A(HRM manager) {
            try {
                HRM eTaxManager = manager.FY;
                // The as casts yield null when a first row is not an IME, which only surfaces
                // later as a NullReferenceException at the K assignment, after the attachment loop
                // has already written its values.
                TaxDataRep.IME source = manager.MP.FS12.Rows[0] as TaxDataRep.IME;
                TaxDataRep.IME target = eTaxManager.MP.FS12.Rows[0] as TaxDataRep.IME;
                // Each attachment row is written under its own A value as the index; rows for
                // which row.L() returns true are skipped entirely.
                foreach (TaxDataRep.NME row in manager.MP.FS12Att.Rows) {
                    int index = -1;
                    // The do-while(false) runs once and lets break skip the rest of the body for
                    // one row without leaving the foreach.
                    do {
                        if (row.L())
                            break;
                        index = row.A;
                        // Columns R and Index are left out, and null cells are not sent, so an
                        // existing value in the target is left unchanged rather than cleared.
                        foreach (DataColumn col in manager.MP.FS12Att.Columns) {
                            if (!col.ColumnName.Equals("R")
                                && !col.ColumnName.Equals("Index")
                                && !row.IsNull(col)) {
                                eTaxManager.HP("FS12", col.ColumnName, index, row[col]);
                            }
                        }
                    } while (false);
                }
                // Runs only after every attachment row has been written, so a failure in the loop
                // leaves K and C uncopied.
                target.K = source.K;
                target.C = source.C;
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Maps FV in blocks of six to a check name: 0 to 5 give group 1a with suffix 1 to 6, 6 to
        /// 11 give group 2a, and so on to 23. For example FV 7 gives "FarmNormalProduce2a2C" and FV
        /// 23 gives "FarmNormalProduce4a6C"; FV 24 or more gives an empty string, and a negative FV
        /// falls into the first branch, so -1 gives "FarmNormalProduce1a0C".
        /// </summary>
        private static string GetProduceCheckName(JLS row) {
            if (row.FV < 6)
                return "FarmNormalProduce1a" + (row.FV + 1) + "C";
            else if (row.FV < 12)
                return "FarmNormalProduce2a" + (row.FV - 5) + "C";
            else if (row.FV < 18)
                return "FarmNormalProduce3a" + (row.FV - 11) + "C";
            else if (row.FV < 24)
                return "FarmNormalProduce4a" + (row.FV - 17) + "C";
            else
                return "";
        }

        /// <summary>
        /// Switches on the control name; sender is only read in the cases that need a row and is
        /// cast there with as. Cases that find no usable row either break or return, which has the
        /// same effect because nothing follows the switch.
        /// </summary>
        public static void K(IA form, object sender, string name) {
            switch (name) {
                // The four plain PlangyodJugyol cases pass a fixed number from 0 to 3 to form.OM.
                case "PlangyodJugyol_deluxe_bu": {
                        form.OM(0);
                        break;
                    }
                case "PlangyodJugyol_deluxe_ho": {
                        form.OM(1);
                        break;
                    }
                case "PlangyodJugyol_deluxe_su": {
                        form.OM(2);
                        break;
                    }
                case "PlangyodJugyol_deluxe_yook": {
                        form.OM(3);
                        break;
                    }
                case "PlangyodJugyol_deluxe_chil": {
                        // The try/finally guarantees form.VM(false) runs even when HM, TRE or FP
                        // throws, so every VM(true) in these row cases is paired with a VM(false).
                        try {
                            form.VM(true);
                            JLS row = sender as JLS;
                            if (row != null) {
                                int rowIndex = row.FV;
                                // Builds the name from FV plus one followed by "3": FV 0 gives
                                // "ChkFarmRealPayinfo13". The && short-circuits, so ZJM.TRE is
                                // called only when form.HM returns true.
                                bool confirmed = form.HM("ChkFarmRealPayinfo" + (rowIndex + 1) + "3") && ZJM.TRE(Manager, rowIndex);
                                if (confirmed) {
                                    // Reached only when both calls returned true; the same two
                                    // keys and RBY.TY are passed by the chil, pal and gu cases.
                                    form.FP("PlangyodJugyol_deluxe_bu", "PlangyodJugyol_deluxe_ho", RBY.TY);
                                }
                            }
                        }
                        finally {
                            form.VM(false);
                        }break;
                    }
                case "PlangyodJugyol_deluxe_pal": {
                        try {
                            form.VM(true);
                            JLS row = sender as JLS;
                            if (row != null) {
                                // The check name comes from GetProduceCheckName, so an FV of 24 or
                                // more passes an empty name to form.HM; WLM.TRE runs only after HM
                                // returns true.
                                bool checkedProduce = form.HM(GetProduceCheckName(row));
                                if (checkedProduce) {
                                    bool confirmed = WLM.TRE(Manager, row.FV);
                                    if (confirmed) {
                                        form.FP("PlangyodJugyol_deluxe_bu", "PlangyodJugyol_deluxe_ho", RBY.TY);
                                    }
                                }
                            }
                        }
                        finally {
                            form.VM(false);
                        }break;
                    }
                case "PlangyodJugyol_deluxe_gu": {
                        try {
                            form.VM(true);
                            JLS row = sender as JLS;
                            if (row != null) {
                                int rowIndex = row.FV;
                                // Same pattern as the chil case with suffix "17": FV 4 gives
                                // "ChkFarmRealPayinfo517", and XDM.TRE runs only when HM returns
                                // true.
                                bool confirmed = form.HM("ChkFarmRealPayinfo" + (rowIndex + 1) + "17") && XDM.TRE(Manager, rowIndex);
                                if (confirmed) {
                                    form.FP("PlangyodJugyol_deluxe_bu", "PlangyodJugyol_deluxe_ho", RBY.TY);
                                }
                            }
                        }
                        finally {
                            form.VM(false);
                        }break;
                    }
                case "PlangyodJugyol_deluxe_yee": {
                        try {
                            form.VM(true);
                            // checkName stays empty unless JRM.C equals BLM.Y, in which case it
                            // becomes "L_TAX19".
                            string checkName = "";
                            if (JRM.C == BLM.Y)
                                checkName = "L_TAX19";
                            bool confirmed = form.HM(checkName);
                            if (confirmed) {
                                // Copies through A using the current JRM.IY; A swallows its own
                                // exceptions, so the finally still runs with no error reaching the
                                // caller.
                                A(Manager);
                            }
                        }
                        finally {
                            form.VM(false);
                        }break;
                    }
                case "PlangyodJugyol_deluxe_kaum": {
                        try {
                            form.VM(true);
                            JLS row = sender as JLS;
                            if (row != null) {
                                // The first switch only chooses the name for form.ZM; a GK
                                // matching none of the five cases leaves str empty, ZM is still
                                // called, and the second switch then does nothing.
                                string str = "";
                                switch (row.GK) {
                                    case "FarmNormalProduce1a":
                                        str = "FarmNormalProduce1aC";
                                        break;
                                    case "FarmNormalProduce2a":
                                        str = "FarmNormalProduce2a";
                                        break;
                                    case "PlangyodJugyol_deluxe_pal":
                                        str = GetProduceCheckName(row);
                                        break;
                                    case "PlangyodJugyol_deluxe_gu":
                                        str = "ChkFarmRealPayinfo" + (row.FV + 1) + "17";
                                        break;
                                    case "PlangyodJugyol_deluxe_chil":
                                        str = "ChkFarmRealPayinfoTotal";
                                        break;
                                }
                                // The removal below happens only when form.ZM returns true for the
                                // chosen name.
                                bool confirmed = form.ZM(str);
                                if (confirmed) {
                                    // Dispatches on the same GK as the first switch, so each name
                                    // picked above is paired with the BRE call of the same case.
                                    switch (row.GK) {
                                        case "FarmNormalProduce1a": {
                                                bool removed = ZJM.BRE(Manager, row.FV);
                                                break;
                                            }
                                        case "FarmNormalProduce2a": {
                                                CDM.BRE(Manager, row.FV);
                                                break;
                                            }
                                        case "PlangyodJugyol_deluxe_pal": {
                                                bool removed = WLM.BRE(Manager, row.FV);
                                                break;
                                            }
                                        case "PlangyodJugyol_deluxe_gu": {
                                                XDM.BRE(Manager, row.FV);
                                                break;
                                            }
                                        case "PlangyodJugyol_deluxe_chil": {
                                                // This case ignores the row's FV and always passes
                                                // 0.
                                                PDM.BRE(Manager, 0);
                                                break;
                                            }
                                    }
                                }
                            }
                        }
                        finally {
                            form.VM(false);
                        }break;
                    }
                case "FarmRealPayment1": {
                        form.TM();
                        break;
                    }
                case "FarmRealPayment2": {
                        form.BM();
                        break;
                    }
                case "L_LOSS4": {
                        form.FM("ColorMaxLoss", "Mark", "uMarkLossColor");
                        break;
                    }
                case "L_TAXAV4": {
                        form.FM("uMarkAverageU45", "uMarkAverageU", "uMarkAverageU45Color");
                        break;
                    }
                case "L_SOFTYPE1_": {
                        // Each L_SOFTYPEn_ name passes n minus one to form.DM, so L_SOFTYPE1_
                        // gives 0 and L_SOFTYPE19_ gives 18.
                        form.DM(0);
                        break;
                    }
                case "L_SOFTYPE2_": {
                        form.DM(1);
                        break;
                    }
                case "L_SOFTYPE3_": {
                        form.DM(2);
                        break;
                    }
                case "L_SOFTYPE4_": {
                        form.DM(3);
                        break;
                    }
                case "L_SOFTYPE5_": {
                        form.DM(4);
                        break;
                    }
                case "L_SOFTYPE6_": {
                        form.DM(5);
                        break;
                    }
                case "L_SOFTYPE7_": {
                        form.DM(6);
                        break;
                    }
                case "L_SOFTYPE8_": {
                        form.DM(7);
                        break;
                    }
                case "L_SOFTYPE9_": {
                        form.DM(8);
                        break;
                    }
                case "L_SOFTYPE10_": {
                        form.DM(9);
                        break;
                    }
                case "L_SOFTYPE11_": {
                        form.DM(10);
                        break;
                    }
                case "L_SOFTYPE12_": {
                        form.DM(11);
                        break;
                    }
                case "L_SOFTYPE13_": {
                        form.DM(12);
                        break;
                    }
                case "L_SOFTYPE14_": {
                        form.DM(13);
                        break;
                    }
                case "L_SOFTYPE15_": {
                        form.DM(14);
                        break;
                    }
                case "L_SOFTYPE16_": {
                        form.DM(15);
                        break;
                    }
                case "L_SOFTYPE17_": {
                        form.DM(16);
                        break;
                    }
                case "L_SOFTYPE18_": {
                        form.DM(17);
                        break;
                    }
                case "L_SOFTYPE19_": {
                        form.DM(18);
                        break;
                    }
                case "useBtnPayDept": {
                        // These button names pass fixed numbers to form.GM: 0 to 13 in order, then
                        // 15, 16, 97, 98 and 99; 14 is not passed by any case here.
                        form.GM(0);
                        break;
                    }
                case "UseBtnPlusAdd": {
                        form.GM(1);
                        break;
                    }
                case "UseButtonChange": {
                        form.GM(2);
                        break;
                    }
                case "FormatBtnDeluxe": {
                        form.GM(3);
                        break;
                    }
                case "BtnPlus": {
                        form.GM(4);
                        break;
                    }
                case "BtnStatusChange": {
                        form.GM(5);
                        break;
                    }
                case "BtnTempWk": {
                        form.GM(6);
                        break;
                    }
                case "FormatButtonSave": {
                        form.GM(7);
                        break;
                    }
                case "FormatButtonDelete": {
                        form.GM(8);
                        break;
                    }
                case "BtnKey": {
                        form.GM(9);
                        break;
                    }
                case "BtnTemplate": {
                        form.GM(10);
                        break;
                    }
                case "Btnee_alltogether": {
                        form.GM(11);
                        break;
                    }
                case "BtnInqTemplate": {
                        form.GM(12);
                        break;
                    }
                case "BtnForView": {
                        form.GM(13);
                        break;
                    }
                case "ChkIsForsake": {
                        form.GM(15);
                        break;
                    }
                case "BtnTax1": {
                        form.GM(16);
                        break;
                    }
                case "hide_toolbar":
                    {
                        form.GM(97);
                        break;
                    }
                case "BasicHomeProtocol": {
                        form.GM(98);
                        break;
                    }
                case "ChkCondition": {
                        form.GM(99);
                        break;
                    }

                case "L_change":
                    {
                        form.UP();
                        break;
                    }
                case "L_accommodation":
                    {
                        form.EP();
                        break;
                    }
                case "FarmSoCode":
                    {
                        form.YP("FarmSoCode");
                        break;
                    }
                case "inqTaxMain": {
                        form.MP();
                        break;
                    }
                case "btnInqTax": {
                        form.PP();
                        break;
                    }
                case "L_scrap": {
                        // Three outcomes: form.XP when ZY("A26", "2016") is true; otherwise a
                        // notice when TY is true; otherwise form.AP with "_osoff".
                        if (Manager.ZY("A26", "2016")) {
                            form.XP();
                        }
                        else {
                            if (Manager.TY) {
                                // ShowNotice routes on the group alone for "A26", so this shows
                                // the content notice and the "L_scrap" key is not consulted.
                                ShowNotice(form, "A26", "L_scrap");
                            }
                            else {
                                form.AP("_osoff");
                            }
                        }
                        break;
                    }
                case "L_hideshow": {
                        MK.PP();
                        break;
                    }

                case "cmbBkkind": {
                        form.VA();
                        break;
                    }
                case "btnCalc": {
                        MK.LP();
                        break;
                    }
                case "btnPrint": {
                        MK.JP();
                        break;
                    }
                case "MARKING": {
                        MK.RM();
                        break;
                    }
                case "btnSaveAs2014": {
                        // Checked in order: TY false shows the text for code 518; TY true with
                        // ZY("A26", "2013") opens form.IA(true); anything else shows the text for
                        // code 516.
                        if (!Manager.TY)
                            form.FP(OBY.W((DBY)518));
                        else if (Manager.ZY("A26", "2013"))
                            form.IA(true);
                        else
                            form.FP(OBY.W((DBY)516));
                        break;
                    }
                case "btnSaveAs": {
                        // Unlike btnSaveAs2014, this also needs WA("A[26]", "2016") above zero
                        // before calling form.IA(false); otherwise the text for code 517 is shown.
                        if (!Manager.TY)
                            form.FP(OBY.W((DBY)518));
                        else if (Manager.ZY("A26", "2013") && Manager.WA("A[26]", "2016") > 0)
                            form.IA(false);
                        else
                            form.FP(OBY.W((DBY)517));
                        break;
                    }

                case "BtnSaveFormat": {
                        form.VP();
                        break;
                    }
                case "BtnOpenFormat": {
                        form.JP();
                        break;
                    }
                case "unsued_product": {
                        form.IP();
                        break;
                    }
                case "LabelSpecialNotice": {
                        form.NP();
                        break;
                    }
                case "L_detail": {
                        MK.QM();
                        break;
                    }
                case "BtnModify": {
                        form.WP();
                        break;
                    }
                case "btnStandard": {
                        form.QP();
                        break;
                    }
                case "BtnApply": {
                        form.LP();
                        break;
                    }
                case "btnBottom": {
                        form.RP();
                        break;
                    }
                case "BtnDelUser":
                    {
                        form.DP();
                        break;
                    }
                case "btnUndo": {
                        form.GP();
                        break;
                    }
                case "BoostExpenseColSelectA": {
                        // The four letters A to D pass 0, 6, 12 and 18 to form.OP, a step of six
                        // per letter.
                        form.OP(0);
                        break;
                    }
                case "BoostExpenseColSelectB": {
                        form.OP(6);
                        break;
                    }
                case "BoostExpenseColSelectC": {
                        form.OP(12);
                        break;
                    }
                case "BoostExpenseColSelectD": {
                        form.OP(18);
                        break;
                    }
                case "BtnMyJegum": {
                        // A negative index from form.HP leaves before the sender is even checked,
                        // so no error message is shown in that case.
                        int rowIndex = form.HP();
                        if (rowIndex < 0)
                            return;
                        // Only a valid index with a non-JLS sender shows the error keys; both
                        // checks must pass before BX.U runs.
                        JLS jls = sender as JLS;
                        if (jls == null) {
                            form.FP("L_error2005", "L_error526", RBY.KY);
                            return;
                        }
                        BX.U(jls, rowIndex);

                        break;
                    }
                case "tmaddJeogum":
                    {
                        JLS row = sender as JLS;
                        // A sender that is not a JLS exits K without any call or message.
                        if (row == null) return;
                        BX.UE(row);
                        break;
                    }
                case "L_sungildung":
                    {
                        MK.CM();
                        break;
                    }
                case "L_qudummi":
                    {
                        MK.IM();
                        break;
                    }
                case "L_CorpKind": {
                        MK.WM();
                        break;
                    }
                case "L_danic": {
                        MK.NM();
                        break;
                    }
                case "L_total_sub": {
                        form.ZP();
                        break;
                    }

                case "Farm_nomal_tax": {
                        JLS row = sender as JLS;
                        // Both farm tax cases pass the row's GK and HK; the normal case passes UJ
                        // as the last argument while the special case passes FV.
                        form.TP(HX.GY, row.GK, row.HK, row.UJ);
                        break;
                    }
                case "Farm_special_tax": {
                        JLS row = sender as JLS;
                        form.TP(HX.HY, row.GK, row.HK, row.FV);
                        break;
                    }

                case "L_K_63": {
                        MK.RM();
                        break;
                    }
                case "L_K_76": {
                        MK.DM();
                        break;
                    }
                case "BtnCalcss":
                    {
                        form.YA();
                        break;
                    }
                case "repay_sdducation": {
                        MK.YP();
                        break;
                    }
                case "L_repay_tot1": {
                        JLS row = sender as JLS;
                        // The repay and deduct cases all require a JLS sender and hand its FV to a
                        // different MK method; a null row exits K silently.
                        if (row == null) return;
                        MK.EP(row.FV);
                        break;
                    }
                case "L_repay_tot2": {
                        JLS row = sender as JLS;
                        if (row == null) return;
                        int rowIndex = row.FV;
                        MK.UP(rowIndex);
                        break;
                    }
                case "L_repay_tot3": {
                        JLS row = sender as JLS;
                        if (row == null) return;
                        int rowIndex = row.FV;
                        MK.DP(rowIndex);
                        break;
                    }
                case "L_deduct_tot": {
                        JLS row = sender as JLS;
                        if (row == null) return;
                        MK.GP(row.FV);
                        break;
                    }
                case "FarmRealPayment0": {
                        MK.HM();
                        break;
                    }
                case "__L_REAL_PROCESS34":
                    {
                        MK.KP();
                        break;
                    }
                case "FarmRealPayment3":
                    {
                        MK.BM();
                        break;
                    }
                case "FarmRealPayment4":
                    {
                        MK.FM();
                        break;
                    }
                case "BtnRealReportFormatChange":
                    {
                        form.EA();
                        break;
                    }
                case "BtnAutoSave":
                    {
                        form.BP();
                        break;
                    }

                case "btnGyourim": {
                        // allowReply gates both the MK.OM sequence and the final DP call.
                        bool allowReply = true;

                        var value = Manager.HA("A[26]", "2014");
                        var TempYear = value.ToString();

                        // The value from HA is compared as text, so only an exact "2014" or "2015"
                        // turns the reply off.
                        if (TempYear.Equals("2014") || TempYear.Equals("2015")) {
                            allowReply = false;
                        }

                        var value1 = Manager.HA("A[28]", "6301");

                        var MetalType = value1.ToString();

                        // Both conditions are needed: the second HA value must read "6301" as text
                        // and the year check must have left allowReply true.
                        if (MetalType.Equals("6301") && allowReply)
                        {
                            MK.OM();
                            // Repeats the message for code 60 and MK.OM until WA("[26]", "2019")
                            // is outside the IsZero range or the HA text starts with "R3"; the
                            // loop has no other exit.
                            while (IsZero(Manager.WA("[26]", "2019")) && !Manager.HA("[26]", "226").ToString().StartsWith("R3"))
                            {
                                form.FP(OBY.W((DBY)60));
                                MK.OM();
                            }
                        }

                        // Runs whether or not the "6301" branch ran, as long as the year check
                        // allowed it.
                        if (allowReply)
                        {
                            Manager.DP("L_autoReply");
                        }
                        break;
                    }
                case "L_book": {
                        form.PA();
                        break;
                    }

                case "cb_kind":
                    {
                        form.AA();
                        break;
                    }

                case "__L_REAL_PROCESS02":
                    {
                        MK.IP();
                        break;
                    }
                case "__L_REALRATE02":
                    {
                        JLS row = sender as JLS;
                        // Forwards the row's GK and HK unchanged, so any group handled by
                        // ShowNotice can be reached from here, and an unknown group shows nothing.
                        if (row == null) break;
                        ShowNotice(form, row.GK, row.HK);
                        break;
                    }
                case "__L_REALRATEIC":
                    {
                        // Group "A[26]" routes to ShowTitle23Notice; the key is not consulted for
                        // that group.
                        ShowNotice(form, "A[26]", "L_REALRATEIC");
                        break;
                    }
                case "L_html": {
                        MK.MP();
                        break;
                    }
                case "__L_REALRATEHD":
                    {
                        MK.AP();
                        break;
                    }
                case "__L_REALRATEPT":
                    {
                        MK.XP();
                        break;
                    }
                case "__L_REALRATEFD":
                    {
                        MK.VP();
                        break;
                    }
                case "BtnRealRateVersion":
                    {
                        MK.NP();
                        break;
                    }
                case "BtnSaveLedgerCopy": {
                        MK.WP();
                        break;
                    }
                case "L_savestock": {
                        MK.QP();
                        break;
                    }
                case "BookkeepingData":
                    {
                        JLS row = sender as JLS;
                        if (row == null) break;
                        // Branches on the row's HK; an HK other than the three listed names does
                        // nothing.
                        if (row.HK.Equals("CmBtnAutoFile"))
                        {
                            // Copies two values read through HA with group "A" into the WKNote
                            // fields AutoBook and AutoBookKey.
                            Manager.HP("WKNote", "AutoBook", Manager.HA("A", "AutoFile"));
                            Manager.HP("WKNote", "AutoBookKey", Manager.HA("A", "119"));
                        }
                        else if (row.HK.Equals("CmBtnImport"))
                        {
                            try
                            {
                                // The file name is fixed and joined to TaxFileSaveDir with a
                                // backslash; a missing file means nothing happens and no message
                                // is shown.
                                string path = ApplicationStorage.TaxFileSaveDir + "\\Bookkeeping.xml";
                                if (File.Exists(path))
                                {
                                    // Clone copies T1013's columns but none of its rows, so
                                    // ReadXml fills a table with the same schema and only the
                                    // file's data.
                                    DataTable table = Manager.MP.T1013.Clone();
                                    table.ReadXml(path);
                                    foreach (DataColumn column in table.Columns)
                                    {
                                        // Six columns are never imported: No, MyTitle, MyPrice,
                                        // AutoBook, AutoBookKey and Muldata; every other column of
                                        // the first row is written.
                                        if (!column.ColumnName.Equals("No") && !column.ColumnName.Equals("MyTitle") && !column.ColumnName.Equals("MyPrice") && !column.ColumnName.Equals("AutoBook") && !column.ColumnName.Equals("AutoBookKey") && column.ColumnName.Equals("Muldata") == false)
                                        {
                                            // Only the first row is used; a file with no rows
                                            // throws at Rows[0], the empty catch swallows it, and
                                            // nothing is written.
                                            if (table.Rows[0].IsNull(column.ColumnName) == false)
                                            {
                                                Manager.HP("WKNote", column.ColumnName, table.Rows[0][column.ColumnName]);
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception) { }
                        }
                        else if (row.HK.Equals("CmBtnEditCommon")) {
                            form.XA();
                        }
                        break;
                    }

                case "L_del13":
                    {
                        form.KA();
                        break;
                    }
                case "L_data_change_from_erp":
                    {
                        ShowConvertNotice(form);
                        break;
                    }
                case "cb_shBtnORsmall": {
                        form.JA(sender);
                        break;
                    }
                case "POS_Reward":
                    {
                        // Either WA value above zero selects "Z@215"; otherwise the "_off" variant
                        // is passed to form.AP.
                        if (Manager.WA("Z@114", "615") > 0 || Manager.WA("Z@115", "601") > 0)
                            form.AP("Z@215");
                        else
                            form.AP("Z@215_off");
                        break;
                    }
                case "L_safmagamstrue": {
                        form.NA();
                        break;
                    }
                case "cb_iphyunki": {
                        // These two cases read the sender as a BLS instead of a JLS; only
                        // cb_iphyunki checks for null.
                        BLS row = sender as BLS;
                        if (row == null) break;
                        form.WA(row.GK, row.HK);
                        break;
                    }
                case "L_healthcheck": {
                        BLS row = sender as BLS;
                        form.QA(row.HK);
                        break;
                    }
                default: {
                        // Names not listed above go first to MK.OP; form.AP receives the name only
                        // when MK.OP returns false.
                        if (!MK.OP(name))
                            form.AP(name);
                        break;
                    }
            }
        }
        /// <summary>
        /// Builds one message from up to eight independent checks, each adding
        /// "L_convert_readOnlyYear", the OBY.W text for its code and a "&lt;br&gt;", and shows it
        /// with a title chosen by JRM.C. When no check adds anything, a fallback key is used
        /// instead.
        /// </summary>
        private static void ShowConvertNotice(IA form)
        {
            HRM manager = JRM.IY;
            DataRow firstRow = manager.MP.FS1A.Rows[0];
            bool hasETax = manager.TY;
            // FY is read only when TY is true; otherwise eTaxManager stays null.
            HRM eTaxManager = null;
            if (hasETax)
                eTaxManager = manager.FY;

            double currentYear = manager.WA("C[26]", "2011");
            double settingYear = manager.WA("A[26]", "2013");

            bool hasSubForm = manager.ZY("[C51]", "4620");
            // The && keeps eTaxManager.ZY from being called while eTaxManager is null.
            bool eTaxHasSubForm = hasETax && eTaxManager.ZY("[C51]", "4620");

            string title = "";
            string message = "";

            // "L_content" is used only when JRM.C equals BLM.U; every other value gets
            // "L_content2".
            if (JRM.C == BLM.U)
            {
                title = "L_content";
            }
            else
            {
                title = "L_content2";
            }

            // All three must hold: with TY true, a currentYear of 2011 and a settingYear of 2013,
            // the entry is added unless the FY manager's ZY("[C51]", "4620") is true.
            if (hasETax && currentYear < settingYear && !eTaxHasSubForm)
            {
                // Checks do not exclude one another, so two passing checks give two entries in
                // this order, each ending in "<br>".
                message += "L_convert_readOnlyYear";
                message += OBY.W((DBY)521);
                message += "<br>";
            }

            if (manager.ZY("[C26]", "2011"))
            {
                message += "L_convert_readOnlyYear";
                message += OBY.W((DBY)522);
                message += "<br>";
            }

            if (hasSubForm)
            {
                message += "L_convert_readOnlyYear";
                message += OBY.W((DBY)523);
                message += "<br>";
            }

            if (!manager.WY)
            {
                message += "L_convert_readOnlyYear";
                message += OBY.W((DBY)524);
                message += "<br>";
            }

            if (manager.DY)
            {
                message += "L_convert_readOnlyYear";
                message += OBY.W((DBY)525);
                message += "<br>";
            }

            if (manager.ZY("C[13]", "2"))
            {
                message += "L_convert_readOnlyYear";
                message += OBY.W((DBY)526);
                message += "<br>";
            }

            if (!manager.ZY("A[26]", "2012"))
            {
                message += "L_convert_readOnlyYear";
                message += OBY.W((DBY)527);
                message += "<br>";
            }

            if (manager.WA("[C52]", "1720") > 0)
            {
                message += "L_convert_readOnlyYear";
                message += OBY.W((DBY)528);
                message += "<br>";
            }

            // An empty message means no check passed; the fallback key again follows JRM.C equal
            // to BLM.U.
            if (message.Length == 0)
            {
                if (JRM.C == BLM.U)
                {
                    message = "L_msg_10";
                }
                else
                {
                    message = "L_msg2_12";
                }
            }

            // Receives the title key and either the combined entries or the single fallback key.
            form.CA(title, message);
        }

        /// <summary>
        /// Like the other Show*Notice helpers, picks a title and text key pair by whether JRM.C
        /// equals BLM.U and passes them to form.CA.
        /// </summary>
        private static void ShowScrapNotice(IA form) {
            string F = "";
            string text3 = "";
            if (JRM.C == BLM.U) {
                F = "L_de_title2";
                text3 = "L_message_00001";
            }
            else {
                F = "L_de_title5";
                text3 = "L_message_00005";
            }
            form.CA(F, text3);
        }

        /// <summary>
        /// Both branches use "L_de_title16" as title; only the text key depends on JRM.C.
        /// </summary>
        private static void ShowContentNotice(IA form) {
            string F = "";
            string text3 = "";
            if (JRM.C == BLM.U) {
                F = "L_de_title16";
                text3 = "L_message_con13Ex10_title";
            }
            else {
                F = "L_de_title16";
                text3 = "L_message_con13Ex1_form_title";
            }
            form.CA(F, text3);
        }

        /// <summary>
        /// The BLM.U branch uses "L_de_title56" while every other value gets "L_de_title16".
        /// </summary>
        private static void ShowContent2Notice(IA form) {
            string F = "";
            string text3 = "";
            if (JRM.C == BLM.U) {
                F = "L_de_title56";
                text3 = "L_message_con60_title";
            }
            else {
                F = "L_de_title16";
                text3 = "L_message_con60_form_title";
            }
            form.CA(F, text3);
        }

        /// <summary>
        /// Both keys differ between the two branches.
        /// </summary>
        private static void ShowTitle6Notice(IA form) {
            string F = "";
            string text3 = "";
            if (JRM.C == BLM.U) {
                F = "L_de_title6";
                text3 = "L_message_00007";
            }
            else {
                F = "L_deTitleShCon51";
                text3 = "L_message_nokm_00007";
            }
            form.CA(F, text3);
        }

        /// <summary>
        /// The title stays "L_de_title21" in both branches; only the text key changes.
        /// </summary>
        private static void ShowTitle21Notice(IA form) {
            string F = "";
            string text3 = "";
            if (JRM.C == BLM.U) {
                F = "L_de_title21";
                text3 = "L_message_00020";
            }
            else {
                F = "L_de_title21";
                text3 = "L_message_form_00020";
            }
            form.CA(F, text3);
        }

        /// <summary>
        /// The title stays "L_de_title23" in both branches; only the text key changes.
        /// </summary>
        private static void ShowTitle23Notice(IA form) {
            string F = "";
            string text3 = "";
            if (JRM.C == BLM.U) {
                F = "L_de_title23";
                text3 = "L_message_00022";
            }
            else {
                F = "L_de_title23";
                text3 = "L_message_nokm_00022";
            }
            form.CA(F, text3);
        }

        /// <summary>
        /// Routes on the group string; key is read only for "FarmSoCode", and an unknown group or
        /// key returns without showing anything.
        /// </summary>
        private static void ShowNotice(IA form, string group, string key) {
            switch (group) {
                case "FarmSoCode": {
                        // Within "FarmSoCode" only the key "L_scrap" shows a notice; any other key
                        // returns with nothing shown.
                        switch (key) {
                            case "L_scrap": {
                                    ShowScrapNotice(form);
                                    return;
                                }
                        }
                        return;
                    }
                case "A26": {
                        ShowContentNotice(form);
                        return;
                    }
                case "L_content2": {
                        ShowContent2Notice(form);
                        return;
                    }
                case "L_de_title6": {
                        ShowTitle6Notice(form);
                        return;
                    }
                case "L_de_title21": {
                        ShowTitle21Notice(form);
                        return;
                    }
                // The bracketed "A[26]" is a separate group from "A26" above and shows the title
                // 23 notice.
                case "A[26]": {
                        ShowTitle23Notice(form);
                        return;
                    }
            }
        }
    }
}
