/*
 * Builds the renovation-credit parts of the TP1D XML declaration, and checks and computes the
 * TP1029 LR and ER schedules held in VP. QB690 copies co-owner, contractor and merchant entries
 * from the TP1029_LR and TP1029_LR1 tables into arrays on the MRQXML form object.
 * ValidateTP1029_LR appends messages to a caller-supplied StringCollection, and ProcessTP1029_ER
 * writes computed lines into the TP1029_ER rows and returns their combined L116 total. Throughout,
 * a header row with Seq 0 and one with Seq 10 form two separate sets, and detail rows split the
 * same way: Seq below 10 belongs to the first set, Seq 10 and above to the second.
 * RequireTP1029_ER and RequireTP1029_ER1 tell whether the ER schedule has content for set 0 or set
 * 1, and RequireTP1029_ER also marks both ER header rows as checked on each call.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using System.Xml.Serialization;

namespace ZenleRex.TaxEngine2014 {
    public partial class QuebecTaxProcessor : ProvincialTaxProcessor {

        /// <summary>
        /// Fills three optional arrays on the form: co-owners from the Seq 10 LR row and from LR1
        /// rows with Seq 10 and above, and contractor and merchant entries from those same LR1
        /// rows. An array is assigned only when at least one entry qualifies, so with nothing to
        /// report the form property is left as it was rather than set to an empty array.
        /// </summary>
        private void QB690(MRQXML.TP1DDeclarationFormulaire_TP1D f)
        {
            
            // Only the row with Seq 10 is used here; if several rows carry that Seq, the last one
            // in table order wins, since the loop keeps overwriting LRRow.
            TaxQCDataRep.TP1029_LRRow LRRow = null;
            foreach (DataRow r in VP.TP1029_LR.Rows) {
                TaxQCDataRep.TP1029_LRRow fr = (TaxQCDataRep.TP1029_LRRow)r;
                if (fr.Seq == 10) {
                    LRRow = fr;
                }
            }

            // This first pass only counts co-owner entries so the array can be sized exactly; a
            // pair counts when both its fields are non-null and non-empty. The second pass below
            // applies the same tests in the same order, and it must keep doing so for the write
            // index n to end exactly at the array length.
            int n = 0;
            if (!LRRow.IsL21_1Null())
                if (LRRow.L21_1.Length > 0)
                    if (!LRRow.IsL22_1Null())
                        if (LRRow.L22_1.Length > 0)
                            n++;
            if (!LRRow.IsL21_2Null())
                if (LRRow.L21_2.Length > 0)
                    if (!LRRow.IsL22_2Null())
                        if (LRRow.L22_2.Length > 0)
                            n++;
            // LR1 rows with Seq below 10 belong to the Seq 0 set and are skipped here.
            foreach (DataRow r2 in VP.TP1029_LR1.Rows) {
                TaxQCDataRep.TP1029_LR1Row r = (TaxQCDataRep.TP1029_LR1Row)r2;
                if (r.Seq < 10)
                    continue;
                if (!r.IsL22Null())
                    if (r.L22.Length > 0)
                        if (!r.IsL23Null())
                            if (r.L23.Length > 0)
                                n++;
            }

            if (n > 0) {
                MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_LogiRenov_Formulaire_2 e;
                e = null;
                f.TP1D_Coproprietaires_LogiRenov_Formulaire_2
                    = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_LogiRenov_Formulaire_2[n];

                // n is reset and reused as the write index, so after the fill it again equals the
                // count found above.
                n = 0;

                if (!LRRow.IsL21_1Null())
                    if (LRRow.L21_1.Length > 0)
                        if (!LRRow.IsL22_1Null())
                            if (LRRow.L22_1.Length > 0) {
                                e = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_LogiRenov_Formulaire_2();
                                e.LR221 = LRRow.L21_1; // Coowner's SIN
                                e.LR231 = LRRow.L22_1; // Coowner's name
                                // LR241 is filled only for a positive value whose decimal string
                                // is exactly 9 characters: 123456789 gives "123456789" and is
                                // kept, while 12345678 gives 8 characters and LR241 stays unset.
                                if (!LRRow.IsL23_1Null())
                                    if (LRRow.L23_1 > 0) {
                                        string s = Convert.ToString(LRRow.L23_1);
                                        if (s.Length == 9)
                                            e.LR241 = s;
                                    }
                                f.TP1D_Coproprietaires_LogiRenov_Formulaire_2[n++] = e;
                            }

                // Second co-owner slot of the same LRRow, handled exactly like the first and
                // written right after it.
                if (!LRRow.IsL21_2Null())
                    if (LRRow.L21_2.Length > 0)
                        if (!LRRow.IsL22_2Null())
                            if (LRRow.L22_2.Length > 0) {
                                e = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_LogiRenov_Formulaire_2();
                                e.LR221 = LRRow.L21_2;
                                e.LR231 = LRRow.L22_2;
                                if (!LRRow.IsL23_2Null())
                                    if (LRRow.L23_2 > 0) {
                                        string s = Convert.ToString(LRRow.L23_2);
                                        if (s.Length == 9)
                                            e.LR241 = s;
                                    }
                                f.TP1D_Coproprietaires_LogiRenov_Formulaire_2[n++] = e;
                            }


                // Each LR1 row of the Seq 10 set adds one co-owner from L22, L23 and L24; the
                // early continues here are the negation of the counting test above.
                foreach (DataRow r2 in VP.TP1029_LR1.Rows) {
                    TaxQCDataRep.TP1029_LR1Row r = (TaxQCDataRep.TP1029_LR1Row)r2;
                    if (r.Seq < 10)
                        continue;
                    if (r.IsL22Null())
                        continue;
                    if (r.IsL23Null())
                        continue;
                    if (r.L22.Length == 0 || r.L23.Length == 0)
                        continue;
                    e = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_LogiRenov_Formulaire_2();
                    e.LR221 = r.L22;
                    e.LR231 = r.L23;
                    if (!r.IsL24Null())
                        if (r.L24 > 0) {
                            string s = Convert.ToString(r.L24);
                            if (s.Length == 9)
                                e.LR241 = s;
                        }
                    f.TP1D_Coproprietaires_LogiRenov_Formulaire_2[n++] = e;
                }
            }

            MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_LogiRenov_Formulaire_2[] e1;
            MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Commercants_LogiRenov_Formulaire_2[] e2;

            // e1 and e2 are scratch buffers of 10 slots each; n1 and n2 count the filled slots,
            // and only that many are copied into the form below so the XML arrays carry no null
            // entries.
            e1 = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_LogiRenov_Formulaire_2[10];
            e2 = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Commercants_LogiRenov_Formulaire_2[10];
            int n1 = 0;
            int n2 = 0; 
            // One LR1 row can yield a contractor entry (when L36 is positive), a merchant entry
            // (when L44 is positive), both, or neither.
            foreach (DataRow r2 in VP.TP1029_LR1.Rows) {
                TaxQCDataRep.TP1029_LR1Row r = (TaxQCDataRep.TP1029_LR1Row)r2;
                if (r.Seq < 10)
                    continue;
                if (r.L36 > 0.0) {
                    MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_LogiRenov_Formulaire_2 o;
                    o = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_LogiRenov_Formulaire_2();
                    // The "{0:0}" format rounds to a whole number with no decimals or group
                    // separators, so 1234.56 becomes "1235".
                    o.LR361 = String.Format("{0:0}", r.L36);
                    // Setting the Specified flag is what makes XmlSerializer write LR361; each
                    // optional member whose flag stays false is left out of the output.
                    o.LR361Specified = true;
                    if (r.L35 > 0.0) {
                        o.LR351 = String.Format("{0:0}", r.L35);
                        o.LR351Specified = true;
                    }
                    // Each text field is copied only when it passes its length check (more than 2
                    // characters for L30, exactly 10 for L31, more than 5 for L33, exactly 8 for
                    // L34); values that fail are not copied and are not reported here.
                    if (!r.IsL30Null())
                        if (r.L30.Length > 2)
                            o.LR301 = r.L30;
                    if (!r.IsL31Null())
                        if (r.L31.Length == 10) {
                            o.LR311 = r.L31;
                            o.LR311Specified = true;
                        }
                    // LR321 joins a 10-character L32_1 and a 4-character L32_2 with a hyphen,
                    // giving 15 characters; if either part has another length, LR321 is not set at
                    // all.
                    if (!r.IsL32_1Null())
                        if (r.L32_1.Length == 10)
                            if (!r.IsL32_2Null())
                                if (r.L32_2.Length == 4)
                                    o.LR321 = r.L32_1 + "-" + r.L32_2;
                    if (!r.IsL33Null())
                        if (r.L33.Length > 5) {
                            o.LR331 = r.L33;
                            o.LR331Specified = true;
                        }
                    // L34 reaches ToQCDate only when it is exactly 8 characters, the same length
                    // ValidateTP1029_LR requires before its year check.
                    if (!r.IsL34Null())
                        if (r.L34.Length == 8)
                            o.LR341 = ToQCDate(r.L34);
                    // The six L37 columns map one-to-one onto LR3710 through LR3715; empty ones
                    // are skipped without shifting later ones down.
                    if (!r.IsL37_1Null())
                        if (r.L37_1.Length > 0)
                            o.LR3710 = r.L37_1;
                    if (!r.IsL37_2Null())
                        if (r.L37_2.Length > 0)
                            o.LR3711 = r.L37_2;
                    if (!r.IsL37_3Null())
                        if (r.L37_3.Length > 0)
                            o.LR3712 = r.L37_3;
                    if (!r.IsL37_4Null())
                        if (r.L37_4.Length > 0)
                            o.LR3713 = r.L37_4;
                    if (!r.IsL37_5Null())
                        if (r.L37_5.Length > 0)
                            o.LR3714 = r.L37_5;
                    if (!r.IsL37_6Null())
                        if (r.L37_6.Length > 0)
                            o.LR3715 = r.L37_6;
                    e1[n1++] = o;
                }
                // The merchant entry mirrors the contractor one: L44 is required and written with
                // its Specified flag, and L43 is added only when positive.
                if (r.L44 > 0.0) {
                    MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Commercants_LogiRenov_Formulaire_2 o;
                    o = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Commercants_LogiRenov_Formulaire_2();
                    o.LR441 = String.Format("{0:0}", r.L44);
                    o.LR441Specified = true;
                    if (r.L43 > 0.0) {
                        o.LR431 = String.Format("{0:0}", r.L43);
                        o.LR431Specified = true;
                    }
                    if (!r.IsL41Null())
                        if (r.L41.Length > 2)
                            o.LR411 = r.L41;
                    // Same 10-plus-4 character join with a hyphen as LR321.
                    if (!r.IsL42_1Null())
                        if (r.L42_1.Length == 10)
                            if (!r.IsL42_2Null())
                                if (r.L42_2.Length == 4)
                                    o.LR421 = r.L42_1 + "-" + r.L42_2;
                    // L45_1 through L45_6 go to LR4510 through LR4515 one-to-one, skipping empty
                    // ones.
                    if (!r.IsL45_1Null())
                        if (r.L45_1.Length > 0)
                            o.LR4510 = r.L45_1;
                    if (!r.IsL45_2Null())
                        if (r.L45_2.Length > 0)
                            o.LR4511 = r.L45_2;
                    if (!r.IsL45_3Null())
                        if (r.L45_3.Length > 0)
                            o.LR4512 = r.L45_3;
                    if (!r.IsL45_4Null())
                        if (r.L45_4.Length > 0)
                            o.LR4513 = r.L45_4;
                    if (!r.IsL45_5Null())
                        if (r.L45_5.Length > 0)
                            o.LR4514 = r.L45_5;
                    if (!r.IsL45_6Null())
                        if (r.L45_6.Length > 0)
                            o.LR4515 = r.L45_6;
                    e2[n2++] = o;
                }
            }

            // Copy only the n1 filled slots; with n1 at 0 the form property is not touched.
            if (n1 > 0) {
                f.TP1D_Entrepreneurs_LogiRenov_Formulaire_2 
                    = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_LogiRenov_Formulaire_2[n1];
                for (int i=0; i<n1; i++)
                    f.TP1D_Entrepreneurs_LogiRenov_Formulaire_2[i] = e1[i];
            }

            // Same copy for merchant entries, bounded by n2.
            if (n2 > 0) {
                f.TP1D_Commercants_LogiRenov_Formulaire_2
                    = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Commercants_LogiRenov_Formulaire_2[n2];
                for (int i=0; i<n2; i++)
                    f.TP1D_Commercants_LogiRenov_Formulaire_2[i] = e2[i];
            }
        }


        /// <summary>
        /// Appends one message to sc for each problem found and never removes entries, so messages
        /// already in sc are kept. The two header blocks are checked only when that row's L109 is
        /// above 0.01, while the L34 year check at the end runs for every LR1 row as long as a Seq
        /// 0 or Seq 10 header row exists.
        /// </summary>
        private void ValidateTP1029_LR(StringCollection sc)
        {
            TaxQCDataRep.TP1029_LRRow LRRow = null;
            TaxQCDataRep.TP1029_LRRow LRRow2 = null;

            // The Seq 0 row goes to LRRow and the Seq 10 row to LRRow2; with duplicate Seq values
            // the last one wins.
            foreach (DataRow r in VP.TP1029_LR.Rows) {
                TaxQCDataRep.TP1029_LRRow fr = (TaxQCDataRep.TP1029_LRRow)r;
                if (fr.Seq == 0)
                    LRRow = fr;
                if (fr.Seq == 10) {
                    LRRow2 = fr;
                }
            }

            // With neither header row present nothing is checked, including the per-row L34 check
            // at the end.
            if (LRRow == null && LRRow2 == null)
                return;

            if (LRRow != null) {

                // The threshold is 0.01, so an L109 of 0.005 or of exactly 0.01 skips this whole
                // block, while 0.02 enters it.
                if (LRRow.L109 > 0.01) {
                    string eL1, eL2, eL3;

                    // Language in English
                    eL1 = Str.E1029_1;
                    eL2 = Str.E1029_2;
                    eL3 = Str.E1029_3;

                    // Any language other than FRENCH keeps the English texts set just above.
                    if (TaxApplication.taxFormLanguage == TaxFormLanguage.FRENCH) {
                        eL1 = Str.F1029_1;
                        eL2 = Str.F1029_2;
                        eL3 = Str.F1029_3;
                    }

                    // eL1 is a format string; each failed group adds it with a different Str
                    // detail filled in, so one header row can yield several eL1 messages.
                    if (LRRow.IsL11_2Null() || LRRow.L11_2.Length == 0
                        || LRRow.IsL11_3Null() || LRRow.L11_3.Length == 0
                        || LRRow.IsL12Null() || LRRow.L12.Length == 0
                        || LRRow.IsL13Null() || LRRow.L13.Length != 6)
                        sc.Add(String.Format(eL1, Str.E1029_1_1));

                    // L14 must be exactly 4 characters; a null value fails the same way.
                    if (LRRow.IsL14Null() || LRRow.L14.Length != 4) {
                        sc.Add(String.Format(eL1, Str.E1029_1_2));
                    }

                    // The nested ifs add the message only when all five of L15 to L19 are null or
                    // not checked; one box that IsChecked accepts among them is enough to pass.
                    if (LRRow.IsL15Null() || !IsChecked(LRRow.L15))
                        if (LRRow.IsL16Null() || !IsChecked(LRRow.L16))
                            if (LRRow.IsL17Null() || !IsChecked(LRRow.L17))
                                if (LRRow.IsL18Null() || !IsChecked(LRRow.L18))
                                    if (LRRow.IsL19Null() || !IsChecked(LRRow.L19))
                                        sc.Add(String.Format(eL1, Str.E1029_1_3));

                    // The flags start true and are cleared by the scan: b0 stays true unless some
                    // row has non-empty L30 and L34 and positive L35 and L36; b1 stays true unless
                    // some L37 column is non-empty; b2 turns false when a non-empty L37 value
                    // fails Alfa03OK.
                    bool b0, b1, b2;
                    b0 = true;
                    b1 = true;
                    b2 = true;
                    // badS keeps the last failing L37 value in scan order, so with several bad
                    // codes only the final one is named in the message.
                    string badS = String.Empty;

                    foreach (DataRow r2 in VP.TP1029_LR1.Rows) {
                        TaxQCDataRep.TP1029_LR1Row r = (TaxQCDataRep.TP1029_LR1Row)r2;
                        // Only rows of the Seq 0 set (Seq below 10) are scanned for this header.
                        if (r.Seq >= 10)
                            continue;

                        if (!r.IsL30Null())
                            if (r.L30.Length != 0)
                                if (!r.IsL34Null())
                                    if (r.L34.Length != 0)
                                        if (!r.IsL35Null())
                                            if (r.L35 > 0.0)
                                                if (!r.IsL36Null())
                                                    if (r.L36 > 0.0)
                                                        b0 = false;

                        if (!r.IsL37_1Null())
                            if (r.L37_1.Length > 0) {
                                b1 = false;
                                // Alfa03OK is called only on non-empty values, which it needs
                                // because it reads the first character without checking the
                                // length.
                                if (!Alfa03OK(r.L37_1)) {
                                    b2 = false;
                                    badS = r.L37_1;
                                }
                            }
                        if (!r.IsL37_2Null())
                            if (r.L37_2.Length > 0) {
                                b1 = false;
                                if (!Alfa03OK(r.L37_2)) {
                                    b2 = false;
                                    badS = r.L37_2;
                                }
                            }
                        if (!r.IsL37_3Null())
                            if (r.L37_3.Length > 0) {
                                b1 = false;
                                if (!Alfa03OK(r.L37_3)) {
                                    b2 = false;
                                    badS = r.L37_3;
                                }
                            }
                        if (!r.IsL37_4Null())
                            if (r.L37_4.Length > 0) {
                                b1 = false;
                                if (!Alfa03OK(r.L37_4)) {
                                    b2 = false;
                                    badS = r.L37_4;
                                }
                            }
                        if (!r.IsL37_5Null())
                            if (r.L37_5.Length > 0) {
                                b1 = false;
                                if (!Alfa03OK(r.L37_5)) {
                                    b2 = false;
                                    badS = r.L37_5;
                                }
                            }
                        if (!r.IsL37_6Null())
                            if (r.L37_6.Length > 0) {
                                b1 = false;
                                if (!Alfa03OK(r.L37_6)) {
                                    b2 = false;
                                    badS = r.L37_6;
                                }
                            }
                    }

                    // b0 still true means no scanned row had all four of L30, L34, L35 and L36
                    // filled; the message is added once, not per row.
                    if (b0) {
                        sc.Add(String.Format(eL1, Str.E1029_1_4));
                    }

                    // eL2 is added as it is, with no formatting.
                    if (b1) {
                        sc.Add(eL2);
                    }

                    // eL3 receives the offending code, for example "X12" if that was the last
                    // value to fail.
                    if (!b2) {
                        sc.Add(String.Format(eL3, badS));
                    }
                }
            }

            // Same checks for the Seq 10 header against LR1 rows with Seq 10 and above; the
            // message strings and the row filter are what differ from the block above.
            if (LRRow2 != null) {
                if (LRRow2.L109 > 0.01) {
                    string eL1, eL2, eL3;

                    // Language in English
                    eL1 = Str.E1029_2_1;
                    eL2 = Str.E1029_2_2;
                    eL3 = Str.E1029_2_3;

                    if (TaxApplication.taxFormLanguage == TaxFormLanguage.FRENCH) {
                        eL1 = Str.F1029_2_1;
                        eL2 = Str.F1029_2;
                        eL3 = Str.F1029_3;
                    }

                    if (LRRow2.IsL11_2Null() || LRRow2.L11_2.Length == 0
                        || LRRow2.IsL11_3Null() || LRRow2.L11_3.Length == 0
                        || LRRow2.IsL12Null() || LRRow2.L12.Length == 0
                        || LRRow2.IsL13Null() || LRRow2.L13.Length != 6)
                        sc.Add(String.Format(eL1, Str.E1029_1_1));

                    if (LRRow2.IsL14Null() || LRRow2.L14.Length != 4) {
                        sc.Add(String.Format(eL1, Str.E1029_1_2));
                    }

                    if (LRRow2.IsL15Null() || !IsChecked(LRRow2.L15))
                        if (LRRow2.IsL16Null() || !IsChecked(LRRow2.L16))
                            if (LRRow2.IsL17Null() || !IsChecked(LRRow2.L17))
                                if (LRRow2.IsL18Null() || !IsChecked(LRRow2.L18))
                                    if (LRRow2.IsL19Null() || !IsChecked(LRRow2.L19))
                                        sc.Add(String.Format(eL1, Str.E1029_1_3));

                    bool b0, b1, b2;
                    b0 = true;
                    b1 = true;
                    b2 = true;
                    string badS = String.Empty;

                    foreach (DataRow r2 in VP.TP1029_LR1.Rows) {
                        TaxQCDataRep.TP1029_LR1Row r = (TaxQCDataRep.TP1029_LR1Row)r2;
                        // Here rows below 10 are skipped, the reverse of the filter used for
                        // LRRow.
                        if (r.Seq < 10)
                            continue;

                        if (!r.IsL30Null())
                            if (r.L30.Length != 0)
                                if (!r.IsL34Null())
                                    if (r.L34.Length != 0)
                                        if (!r.IsL35Null())
                                            if (r.L35 > 0.0)
                                                if (!r.IsL36Null())
                                                    if (r.L36 > 0.0)
                                                        b0 = false;

                        if (!r.IsL37_1Null())
                            if (r.L37_1.Length > 0) {
                                b1 = false;
                                if (!Alfa03OK(r.L37_1)) {
                                    b2 = false;
                                    badS = r.L37_1;
                                }
                            }
                        if (!r.IsL37_2Null())
                            if (r.L37_2.Length > 0) {
                                b1 = false;
                                if (!Alfa03OK(r.L37_2)) {
                                    b2 = false;
                                    badS = r.L37_2;
                                }
                            }
                        if (!r.IsL37_3Null())
                            if (r.L37_3.Length > 0) {
                                b1 = false;
                                if (!Alfa03OK(r.L37_3)) {
                                    b2 = false;
                                    badS = r.L37_3;
                                }
                            }
                        if (!r.IsL37_4Null())
                            if (r.L37_4.Length > 0) {
                                b1 = false;
                                if (!Alfa03OK(r.L37_4)) {
                                    b2 = false;
                                    badS = r.L37_4;
                                }
                            }
                        if (!r.IsL37_5Null())
                            if (r.L37_5.Length > 0) {
                                b1 = false;
                                if (!Alfa03OK(r.L37_5)) {
                                    b2 = false;
                                    badS = r.L37_5;
                                }
                            }
                        if (!r.IsL37_6Null())
                            if (r.L37_6.Length > 0) {
                                b1 = false;
                                if (!Alfa03OK(r.L37_6)) {
                                    b2 = false;
                                    badS = r.L37_6;
                                }
                            }
                    }

                    if (b0) {
                        sc.Add(String.Format(eL1, Str.E1029_1_4));
                    }

                    if (b1) {
                        sc.Add(eL2);
                    }

                    if (!b2) {
                        sc.Add(String.Format(eL3, badS));
                    }
                }
            }

            // Runs over every LR1 row regardless of Seq; rows with a null L34 or one not exactly 8
            // characters are not checked here.
            foreach (DataRow r2 in VP.TP1029_LR1.Rows) {
                TaxQCDataRep.TP1029_LR1Row r = (TaxQCDataRep.TP1029_LR1Row)r2;
                if (r.IsL34Null())
                    continue;
                if (r.L34.Length != 8)
                    continue;
                // TAX_YEARST is compared as a string prefix of L34.
                if (r.L34.StartsWith(TaxEngineManager.TAX_YEARST))
                    continue;

                // Year of supplier's invoise must start in tax year or in next year (Jan month question).
                if (r.L34.StartsWith(Convert.ToString(TaxEngineManager.TAX_YEAR+1)))
                    continue;

                // One message per failing row, so two bad rows add the same text twice; any
                // language other than ENGLISH selects the French text here, unlike the FRENCH test
                // used for the header messages.
                sc.Add(TaxApplication.taxFormLanguage != TaxFormLanguage.ENGLISH ? Str.F1029_3_24 : Str.E1029_3_24);

            }

        }

        /// <summary>
        /// Accepts a code of at most 3 characters that is either L, F or A followed by text
        /// Int32.TryParse accepts, or exactly FIN, LOG or ADM. For example "L12" and "A7" pass;
        /// "LOG" passes by the second switch after "OG" fails to parse; "L" alone fails because an
        /// empty remainder does not parse; "B12" and "L123" fail. The caller must pass a non-empty
        /// string, since Substring(0, 1) throws on an empty one.
        /// </summary>
        private bool Alfa03OK(string s)
        {
            if (s.Length > 3)
                return false;
            string s1 = s.Substring(0, 1);
            switch (s1) {
                case "L":
                case "F":
                case "A":
                    {
                        string s2 = s.Substring(1);
                        int iS;
                        // A failed parse breaks out to the whole-string switch instead of
                        // returning false, which is how "LOG" and "FIN" still pass.
                        if (!Int32.TryParse(s2, out iS))
                            break;
                        return true;
                    }
            }
            switch (s) {
                case "FIN":
                case "LOG":
                case "ADM":
                    return true;
            }
            return false;
        }

        /// <summary>
        /// For id 0 the result is Nzero of L105 read without a Seq argument, and for id 1 of L105
        /// in the Seq 10 row; any other id leaves it false. When it is true, SplitEcoRenovNames
        /// runs first; then both ER rows get IsChecked set to "1" on every call, whatever the
        /// result.
        /// </summary>
        public bool RequireTP1029_ER(int id)
        {
            bool b = false;

            if (id == 0)
                b = Nzero(GetValue(VP.TP1029_ER, "L105"));
            else if (id == 1)
                b = Nzero(GetValue(VP.TP1029_ER, "L105", 10));
            
            if (b)
                SplitEcoRenovNames();

            engMgr.SetData(VP.TP1029_ER, "IsChecked", (Object)"1");
            engMgr.SetData(VP.TP1029_ER, "IsChecked", 10, (Object)"1");
            
            return b;
        }


        /// <summary>
        /// Returns true at the first ER1 row that falls in one of three Seq windows and has data
        /// there, and false for an empty table or when no row does. For id 0 the windows are 2 to 5
        /// (L21 and L22 both non-empty), 5 to 9 (L35 or L36 positive) and 7 to 9 (L43 or L44
        /// positive); any other id shifts them by 10. The windows overlap, so a Seq 5 row is tested
        /// for both names and amounts.
        /// </summary>
        public bool RequireTP1029_ER1(int id)
        {
            int k = 0;
            int h = 0;
            foreach (DataRow r in VP.TP1029_ER1.Rows)
            {               
                

                // k and h depend only on id, so setting them inside the loop gives the same values
                // on every row.
                if (id == 0)
                {
                    k = 2;
                    h = 5;
                }
                else
                {
                    k = 12;
                    h = 15;
                }


                TaxQCDataRep.TP1029_ER1Row r1 = (TaxQCDataRep.TP1029_ER1Row)r;
                if (r1.Seq >= k && r1.Seq <= h)
                {
                    if (!r1.IsL21Null())
                        if (r1.L21.Length > 0)
                            if (!r1.IsL22Null())
                                if (r1.L22.Length > 0)
                                    return true;
                }

                if (id == 0)
                {
                    k = 5;
                    h = 9;
                }
                else
                {
                    k = 15;
                    h = 19;
                }

                // Example for id 1: a row with Seq 16 and L36 of 500 misses the 12 to 15 window
                // but matches 15 to 19, so the method returns true.
                if (r1.Seq >= k && r1.Seq <= h)
                {
                    if (r1.L35 > 0.0 || r1.L36 > 0.0)
                        return true;
                }

                if (id == 0)
                {
                    k = 7;
                    h = 9;
                }
                else
                {
                    k = 17;
                    h = 19;
                }

                if (r1.Seq >= k && r1.Seq <= h)
                {
                    if (r1.L43 > 0.0 || r1.L44 > 0.0)
                        return true;
                }

            }

            return false;
        }

        /// <summary>
        /// Fills the computed lines of the Seq 0 and Seq 10 ER rows from their ER1 detail rows and
        /// returns the sum of both rows' L116; a set whose header row is still missing after the
        /// lookups adds 0.
        /// </summary>
        private double ProcessTP1029_ER()
        {
            TaxQCDataRep.TP1029_ERRow ERRow = null;
            TaxQCDataRep.TP1029_ERRow ERRow2 = null;
            foreach (DataRow r in VP.TP1029_ER.Rows) {
                TaxQCDataRep.TP1029_ERRow r1 = (TaxQCDataRep.TP1029_ERRow)r;
                if (r1.Seq == 0) {
                    ERRow = r1;
                }
                if (r1.Seq == 10) {
                    ERRow2 = r1;
                }
            }

            // A missing header row gets IsChecked set to 1.0 through engMgr for Seq 0, and
            // likewise for Seq 10 below.
            if (ERRow == null) {
                engMgr.SetData("TP1029_ER", "IsChecked", 0, 1.0);
            }

            if (ERRow2 == null) {
                engMgr.SetData("TP1029_ER", "IsChecked", 10, 1.0);
            }

            // The lookup is repeated after the SetData calls so that any row now present in
            // VP.TP1029_ER with Seq 0 or 10 is picked up; without it ERRow and ERRow2 would stay
            // null.
            if (ERRow == null || ERRow2 == null) {
                foreach (DataRow r in VP.TP1029_ER.Rows) {
                    TaxQCDataRep.TP1029_ERRow r1 = (TaxQCDataRep.TP1029_ERRow)r;
                    if (r1.Seq == 0) {
                        ERRow = r1;
                    }
                    if (r1.Seq == 10) {
                        ERRow2 = r1;
                    }
                }
            }

            // Part A

            double s0;
            double ss;
            s0 = 0.0;
            ss = 0.0;

            if (ERRow != null) {
                // L104 and L109 are set to fixed values on every call, overwriting anything
                // stored, before they feed L106 and L113.
                ERRow.L104 = 2500.0;
                ERRow.L109 = 10000.0;

                // L101 becomes the sum of L36 and L44 over all ER1 rows with Seq below 10; with no
                // such rows it is 0.
                foreach (DataRow r in VP.TP1029_ER1.Rows) {
                    TaxQCDataRep.TP1029_ER1Row r1 = (TaxQCDataRep.TP1029_ER1Row)r;
                    if (r1.Seq < 10) {
                        s0 += r1.L36;
                        s0 += r1.L44;
                    }
                }

                ERRow.L101 = s0;
                // Lines chain in order, each using results set just before it: L103 from L101 and
                // L102, L106 from L104 and L105, L107 from L103 and L106, L108 as DolMultiply of
                // L107 by 0.2, L112 as L110 plus L111, and L113 from L109 and L112; reordering
                // them would read values from before this call.
                ERRow.L103 = Sub(ERRow.L101, ERRow.L102);
                ERRow.L106 = Sub(ERRow.L104, ERRow.L105);
                ERRow.L107 = Sub(ERRow.L103, ERRow.L106);
                ERRow.L108 = DolMultiply(ERRow.L107, 0.2);
                ERRow.L112 = ERRow.L110 + ERRow.L111;
                ERRow.L113 = Sub(ERRow.L109, ERRow.L112);
                ERRow.L114 = ERRow.L108;
                // L114 ends as the smaller of L108 and L113: with L108 at 3000 and L113 at 2000,
                // L114 becomes 2000.
                if (ERRow.L114 > ERRow.L113) {
                    ERRow.L114 = ERRow.L113;
                }
                ERRow.L116 = Sub(ERRow.L114, ERRow.L115);
                // ss collects L116 from both sets and is the value returned.
                ss += ERRow.L116;
            }

            // s0 is reset so the Seq 10 sum does not include the Seq 0 detail rows.
            s0 = 0.0;

            if (ERRow2 != null) {
                ERRow2.L104 = 2500.0;
                ERRow2.L109 = 10000.0;

                // Only ER1 rows with Seq 10 and above feed ERRow2.L101; the lines after it repeat
                // the Seq 0 chain on ERRow2.
                foreach (DataRow r in VP.TP1029_ER1.Rows) {
                    TaxQCDataRep.TP1029_ER1Row r1 = (TaxQCDataRep.TP1029_ER1Row)r;
                    if (r1.Seq < 10)
                        continue;
                    s0 += r1.L36;
                    s0 += r1.L44;
                }

                ERRow2.L101 = s0;
                ERRow2.L103 = Sub(ERRow2.L101, ERRow2.L102);
                ERRow2.L106 = Sub(ERRow2.L104, ERRow2.L105);
                ERRow2.L107 = Sub(ERRow2.L103, ERRow2.L106);
                ERRow2.L108 = DolMultiply(ERRow2.L107, 0.2);
                ERRow2.L112 = ERRow2.L110 + ERRow2.L111;
                ERRow2.L113 = Sub(ERRow2.L109, ERRow2.L112);
                ERRow2.L114 = ERRow2.L108;
                if (ERRow2.L114 > ERRow2.L113) {
                    ERRow2.L114 = ERRow2.L113;
                }
                ERRow2.L116 = Sub(ERRow2.L114, ERRow2.L115);
                ss += ERRow2.L116;
            }

            return ss;
        }

    }
}
