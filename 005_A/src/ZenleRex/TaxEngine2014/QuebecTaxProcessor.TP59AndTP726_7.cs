/*
 * Fills the derived lines of several Quebec form rows held in the VP tables and validates an
 * XmlDocument against embedded XSD schemas. Each Calculate method reads one row by index (or the
 * first row), builds totals, capped amounts and formatted address and GST text from entered cells,
 * and writes results back to the row, into fields of YP, or into the first TP_D207 row. The
 * Require and Has predicates report whether a form row exists and holds data; RequireTP726_7 reads
 * YP.Line292, which CalculateTP726_7 itself writes. Validate collects every schema message through
 * a static handler and throws once at the end.
 */
using System;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.IO;
using System.Reflection;



namespace ZenleRex.TaxEngine2014
{
    public partial class QuebecTaxProcessor : ProvincialTaxProcessor
    {
        /// <summary>
        /// Runs only while the table being processed is "VD358"; it reads the first VD358 row,
        /// formats its address and GST text, totals the A minus B differences, and copies the
        /// result Line7 into YP.Line459.
        /// </summary>
        private void CalculateVD358()
        {
            if (!ProcessingTableName.Equals("VD358"))
            {
                return;
            }

            TaxQCDataRep.VD358Row row = VP.VD358.Rows[0] as TaxQCDataRep.VD358Row;

            if (!row.IsEmpANull())
            {
                // The address is EmpA, with PC appended after one space only when PC is present;
                // if EmpA is null, Addr is left unchanged.
                string addr = row.EmpA;

                if (!row.IsPCNull())
                {
                    addr += " " + row.PC;

                }

                // Text of up to 68 characters is kept whole, and anything longer is cut to its
                // first 68, so a 75-character address keeps 68.
                if (addr.Length < 69)
                {
                    row.Addr = addr;
                }
                else
                {
                    row.Addr = addr.Substring(0, 68);
                }
            }

            if (!row.IsGst1Null())
            {
                // Gst is rebuilt only when both parts are present; otherwise any existing Gst
                // value is left as it is.
                if (!row.IsGst2Null())
                {
                    row.Gst = row.Gst1 + "  " + row.Gst2; //Two spaces between first token and second token.
                }
            }

            row.L10_C = Sub(row.L10_A, row.L10_B);
            row.L11_C = Sub(row.L11_A, row.L11_B);
            row.L12_C = Sub(row.L12_A, row.L12_B);
            row.L13_C = Sub(row.L13_A, row.L13_B);
            row.L14_C = Sub(row.L14_A, row.L14_B);
            row.L15_C = Sub(row.L15_A, row.L15_B);
            row.L16_C = Sub(row.L16_A, row.L16_B);
            row.L17_C = Sub(row.L17_A, row.L17_B);
            row.L18_C = Sub(row.L18_A, row.L18_B);
            row.L19_C = Sub(row.L19_A, row.L19_B);
            row.L20_C = Sub(row.L20_A, row.L20_B);
            row.L21_C = Sub(row.L21_A, row.L21_B);
            row.L23_C = Sub(row.L23_A, row.L23_B);
            row.L24_C = Sub(row.L24_A, row.L24_B);
            row.L26_C = Sub(row.L26_A, row.L26_B);
            row.L27_C = Sub(row.L27_A, row.L27_B);
            row.L30_C = Sub(row.L30_A, row.L30_B);

            row.L32 = row.L10_C + row.L11_C + row.L12_C + row.L13_C + row.L14_C + row.L15_C + row.L16_C + row.L17_C + row.L18_C + row.L19_C
                + row.L20_C + row.L21_C + row.L23_C + row.L24_C + row.L26_C + row.L27_C + row.L30_C;

            row.L33_C = Sub(row.L33_A, row.L33_B);
            row.Line2 = row.L32;
            row.Line5 = row.L33_C;

            row.Line3 = row.Line1 + row.Line2;
            // The same 0.0907 factor is applied to Line3 and to Line5, and Line7 adds the two
            // products.
            row.Line4 = DolMultiply(row.Line3, 0.0907);
            row.Line6 = DolMultiply(row.Line5, 0.0907);
            row.Line7 = row.Line4 + row.Line6;

            YP.Line459 = row.Line7;
        }

        /// <summary>
        /// Returns false when the index is past the last TP59 row; otherwise the result depends
        /// only on Nzero of Line16.
        /// </summary>
        public bool RequireTP59(int index)
        {
            if (VP.TP59.Rows.Count <= index)
            {
                return false;
            }

            TaxQCDataRep.TP59Row row = VP.TP59.Rows[index] as TaxQCDataRep.TP59Row;
            return (Nzero(row.Line16) || Nzero(row.Line16));
        }

        /// <summary>
        /// True only when EmpN and EmpA are non-null and non-empty and PC is exactly six characters
        /// long, so a five-character PC gives false.
        /// </summary>
        public bool HasTP64_3(int index)
        {
            if (VP.TP64_3.Rows.Count <= index)
            {
                return false;
            }

            TaxQCDataRep.TP64_3Row row = VP.TP64_3.Rows[index] as TaxQCDataRep.TP64_3Row;

            if (!row.IsEmpNNull() && row.EmpN.Length > 0 && !row.IsEmpANull() && row.EmpA.Length > 0
                && !row.IsPCNull() && row.PC.Length == 6)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Runs only while the table being processed is "VD218" and the index names an existing
        /// TP59 row; it ends by adding Line16 to the first TP_D207 row.
        /// </summary>
        private void CalculateTP59(int index)
        {
            if (!ProcessingTableName.Equals("VD218"))
            {
                return;
            }

            if (VP.TP59.Rows.Count <= index)
            {
                return;
            }

            TaxQCDataRep.TP59Row row = VP.TP59.Rows[index] as TaxQCDataRep.TP59Row;
            TaxQCDataRep.TP_D207Row d207 = VP.TP_D207.Rows[0] as TaxQCDataRep.TP_D207Row;

            row.L34_5_1 = Sub(row.L34_2_1 + row.L34_3_1, row.L34_4_1);
            // L34_6 is half of the amount by which L34_3 exceeds L34_4, so 1000 and 400 give 300;
            // an equal or smaller L34_3 gives 0.
            if (row.L34_3_1 > row.L34_4_1)
            {
                row.L34_6_1 = (row.L34_3_1 - row.L34_4_1) * 0.5;
            }
            else
            {
                row.L34_6_1 = 0;
            }

            row.L34_7_1 = Sub(row.L34_5_1, row.L34_6_1);
            double tmp = row.L34_7_1 * 0.30;

            // When IsSAED is unchecked, L34_9 always becomes 30% of L34_7; when it is checked, an
            // entered L34_9 is kept unless it is above that 30%.
            if (!IsChecked(row, "IsSAED") || row.L34_9_1 > tmp)
            {
                row.L34_9_1 = tmp;
            }

            row.L34_10_1 = row.L34_5_1 - row.L34_9_1;

            // The second and third column groups repeat the first group's steps on their own
            // cells.
            row.L34_5_2 = Sub(row.L34_2_2 + row.L34_3_2, row.L34_4_2);
            if (row.L34_3_2 > row.L34_4_2)
            {
                row.L34_6_2 = (row.L34_3_2 - row.L34_4_2) * 0.5;
            }
            else
            {
                row.L34_6_2 = 0;
            }

            row.L34_7_2 = Sub(row.L34_5_2, row.L34_6_2);
            tmp = row.L34_7_2 * 0.30;

            if (!IsChecked(row, "IsSAED") || row.L34_9_2 > tmp)
            {
                row.L34_9_2 = tmp;
            }

            row.L34_10_2 = row.L34_5_2 - row.L34_9_2;

            row.L34_5_3 = Sub(row.L34_2_3 + row.L34_3_3, row.L34_4_3);
            if (row.L34_3_3 > row.L34_4_3)
            {
                row.L34_6_3 = (row.L34_3_3 - row.L34_4_3) * 0.5;
            }
            else
            {
                row.L34_6_3 = 0;
            }

            row.L34_7_3 = Sub(row.L34_5_3, row.L34_6_3);
            tmp = row.L34_7_3 * 0.30;
            if (!IsChecked(row, "IsSAED") || row.L34_9_3 > tmp)
            {
                row.L34_9_3 = tmp;
            }

            row.L34_10_3 = row.L34_5_3 - row.L34_9_3;

            // Line34 must be set before Line38 below, which includes it.
            row.Line34 = row.L34_9_1 + row.L34_9_2 + row.L34_9_3;

            //Line29
            if (row.Line28 != 0)
            {
                // Line29 is Line27 as a percentage of Line28, so 3 and 4 give 75; a zero Line28
                // gives 0 instead of dividing by zero.
                row.Line29 = ((double)row.Line27 / row.Line28) * 100;
            }
            else
            {
                row.Line29 = 0;
            }

            //Line38
            row.Line38 = row.Line30 + row.Line31 + row.Line32 + row.Line33 + row.Line34 + row.Line35 + row.Line36 + row.Line37;

            //Line39
            if (row.Line28 != 0)
            {
                // Line39 prorates Line38 by the same Line27 over Line28 ratio, so Line38 of 1000
                // with 3 over 4 gives 750.
                row.Line39 = row.Line38 * ((double)row.Line27 / row.Line28);
            }
            else
            {
                row.Line39 = 0;
            }

            //Line41
            row.Line41 = Sub(row.Line39, row.Line40);

            // Line5 has to be filled from Line41 before Line13 is summed, because Line13 includes
            // Line5.
            row.Line5 = row.Line41;

            //Line55
            row.Line55 = row.Line50 + row.Line51 + row.Line52 + row.Line53 + row.Line54;
            //Line57
            row.Line57 = Sub(row.Line55, row.Line56);
            //Line59
            row.Line59 = row.Line57 + row.Line58;
            //Line4
            row.Line4 = row.Line4_1 * 0.5;
            //Line6
            row.Line6 = row.Line6_1 * 0.5;
            //Line 13
            row.Line13 = row.Line1 + row.Line2 + row.Line3 + row.Line4 + row.Line5 + row.Line6 + row.Line7 + row.Line8 + row.Line9 + row.Line10 + row.Line11 + row.Line12;
            //Line65
            row.Line65 = row.Line13;
            // Line67 depends on Line13 through Line65, so Line68 is only correct after Line13 is
            // computed.
            row.Line67 = row.Line65 + row.Line66;
            ////Line68
            row.Line68 = Sub(row.Line64, row.Line67);

            ////Line74
            row.Line74 = row.Line59;
            // Line74 takes the smaller of Line59 and Line68; Line75 then holds the part of Line59
            // that was not used.
            if (row.Line74 > row.Line68)
            {
                row.Line74 = row.Line68;
            }

            row.Line75 = Sub(row.Line59, row.Line74);

            // Line14 is set after Line13 is summed, so Line13 never includes it, while Line16
            // does.
            row.Line14 = row.Line74;

            //Line16
            row.Line16 = row.Line13 + row.Line14;

            if (IsChecked(row, "IsCorresponding"))
            {
                // Because these are additions, calling this twice for the same index adds Line16
                // to TP_D207 twice.
                d207.Line5 += row.Line16;
            }
            else
            {
                d207.Line7 += row.Line16;
            }
        }

        /// <summary>
        /// Formats only the address and GST text of the chosen TP64_3 row, using the same rules as
        /// the VD358 row, and computes no amounts.
        /// </summary>
        private void CalculateTP64_3(int idx)
        {
            if (VP.TP64_3.Rows.Count <= idx)
            {
                return;
            }

            TaxQCDataRep.TP64_3Row row = VP.TP64_3.Rows[idx] as TaxQCDataRep.TP64_3Row;

            if (!row.IsEmpANull())
            {
                string addr = row.EmpA;

                if (!row.IsPCNull())
                {
                    addr += " " + row.PC;
                }

                if (addr.Length < 69)
                {
                    row.Addr = addr;
                }
                else
                {
                    row.Addr = addr.Substring(0, 68);
                }
            }

            if (!row.IsGst1Null())
            {
                if (!row.IsGst2Null())
                {
                    row.Gst = row.Gst1 + "  " + row.Gst2; //Two spaces between first token and second token.
                }
            }
        }

        /// <summary>
        /// True when YP.Line292 passes Nzero, and CalculateTP726_7 writes that value from its
        /// Line65.
        /// </summary>
        public bool RequireTP726_7
        {
            get
            {
                return Nzero(YP.Line292);
            }
        }

        /// <summary>
        /// Works on the first TP726_7 and TP_G rows; it builds a chain of capped amounts and ends
        /// by writing Line65 to YP.Line292.
        /// </summary>
        private void CalculateTP726_7()
        {
            TaxQCDataRep.TP726_7Row row = VP.TP726_7.Rows[0] as TaxQCDataRep.TP726_7Row;
            TaxQCDataRep.TP_GRow tp_G = VP.TP_G.Rows[0] as TaxQCDataRep.TP_GRow;

            row.Line31D = Sub(row.Line31A, row.Line31B);
            row.Line31E = Sub(row.Line31C, row.Line31D);
            row.Line32D = Sub(row.Line32A, row.Line32B);
            row.Line32E = Sub(row.Line32C, row.Line32D);
            row.Line33D = Sub(row.Line33A, row.Line33B);
            row.Line33E = Sub(row.Line33C, row.Line33D);
            row.Line34D = Sub(row.Line34A, row.Line34B);
            row.Line34E = Sub(row.Line34C, row.Line34D);
            row.Line35D = Sub(row.Line35A, row.Line35B);
            row.Line35E = Sub(row.Line35C, row.Line35D);
            row.Line36D = Sub(row.Line36A, row.Line36B);
            row.Line36E = Sub(row.Line36C, row.Line36D);

            row.Line1_1 = tp_G.Line84 - tp_G.Line94;
            row.Line1 = row.Line1_1 * 0.5;
            row.Line2 = tp_G.Line86;
            row.Line3 = row.Line1 + row.Line2;

            // Line3 is floored at zero so that a negative TP_G difference cannot reduce the later
            // minimums.
            if (row.Line3 < 0)
            {
                row.Line3 = 0;
            }

            // Each Line4 part is half of one TP_G line, floored at zero; these three values cap
            // the three tiers that follow Line50.
            row.Line4_1 = DolMultiply(tp_G.Line73, 0.5);
            if (row.Line4_1 < 0)
            {
                row.Line4_1 = 0;
            }
            row.Line4_2 = DolMultiply(tp_G.Line80, 0.5);
            if (row.Line4_2 < 0)
            {
                row.Line4_2 = 0;
            }
            row.Line4_3 = DolMultiply(tp_G.Line68, 0.5);
            if (row.Line4_3 < 0)
            {
                row.Line4_3 = 0;
            }

            // Line6 takes half of the gap between the two RL16 multi-values away from TP_G Line98.
            row.Line6 = tp_G.Line98 - (GetMultiValue(VP.RL16, "SA_L18") - GetMultiValue(VP.RL16, "PB_A11_DB")) * 0.5;

            row.Line8 = row.Line6 + row.Line2;
            if (row.Line8 < 0)
            {
                row.Line8 = 0;
            }

            // Line9 is the smaller of Line3 and Line8.
            row.Line9 = row.Line3;
            if (row.Line9 > row.Line8)
            {
                row.Line9 = row.Line8;
            }

            row.Line10 = YP.Line290;

            // Line10 is capped at Line6 only when Line6 is positive; a zero or negative Line6
            // leaves YP.Line290 unchanged.
            if (row.Line10 > row.Line6)
            {
                if (row.Line6 > 0)
                {
                    row.Line10 = row.Line6;
                }
            }

            row.Line11 = row.Line8 - row.Line9;
            row.Line12 = Sub(row.Line10, row.Line11);
            row.Line13 = YP.Line234;

            row.Line14 = row.Line12 + row.Line13;
            row.Line15 = Sub(row.Line9, row.Line14);

            row.Line20 = row.Line31B + row.Line32B + row.Line33B + row.Line34B + row.Line35B + row.Line36B;

            row.Line22 = row.Line20 + row.Line9;

            row.Line25 = row.Line31E + row.Line32E + row.Line33E + row.Line34E + row.Line35E + row.Line36E;

            row.Line28 = row.Line31F + row.Line32F + row.Line33F + row.Line34F + row.Line35F + row.Line36F;

            row.Line29 = row.Line23 + row.Line24 + row.Line25 + row.Line26 + row.Line14 + row.Line28;

            row.Line30 = Sub(row.Line22, row.Line29);

            row.Line40 = XR;

            row.Line41 = row.Line31F;

            row.Line42 = row.Line42_1 * 3.0 / 4.0;

            row.Line43 = row.Line43_1 * 2.0 / 3.0;

            // The 0.001 threshold keeps the division from running with a zero or near-zero
            // Line44_1; Line44 is half the ratio, so 50 over 100 gives 0.25.
            if (row.Line44_1 > 0.001)
            {
                row.Line44 = (row.Line44_2 / row.Line44_1) * 0.5;
            }
            else
            {
                row.Line44 = 0;
            }

            row.Line46 = row.Line46_1 * 2.0 / 3.0;

            row.Line47 = row.Line41 + row.Line42 + row.Line43 + row.Line44 + row.Line45 + row.Line46;

            row.Line48 = Sub(row.Line40, row.Line47);

            row.Line50 = row.Line47;

            // Three tiers follow: each takes the room left under its ceiling (250000, 375000, then
            // XR), capped by one Line4 part. With Line51 of 50000 and Line4_1 of 80000, Line52 is
            // 50000.
            row.Line51 = Sub(250000, row.Line50);
            row.Line52 = row.Line51;
            if (row.Line52 > row.Line4_1)
            {
                row.Line52 = row.Line4_1;
            }

            row.Line53 = row.Line50 + row.Line52;

            row.Line54 = Sub(375000, row.Line53);
            row.Line55 = row.Line54;
            if (row.Line55 > row.Line4_2)
            {
                row.Line55 = row.Line4_2;
            }

            row.Line56 = row.Line53 + row.Line55;

            row.Line57 = Sub(XR, row.Line56);
            row.Line58 = row.Line57;
            if (row.Line58 > row.Line4_3)
            {
                row.Line58 = row.Line4_3;
            }

            row.Line59 = row.Line56 + row.Line58;

            // Line60 is the total taken across the three tiers, and it is one of the caps on
            // Line61.
            row.Line60 = row.Line52 + row.Line55 + row.Line58;

            // Line61 ends as the smallest of Line15, Line30, Line48 and Line60.
            row.Line61 = row.Line15;

            if (row.Line61 > row.Line30)
            {
                row.Line61 = row.Line30;
            }

            if (row.Line61 > row.Line48)
            {
                row.Line61 = row.Line48;
            }

            if (row.Line61 > row.Line60)
            {
                row.Line61 = row.Line60;
            }

            // Line62 and Line63 come from the T657P2 cache under the keys TF1_M3 and B_MAX.
            row.Line62 = GetValue(engMgr.DataCache.T657P2, "TF1_M3");
            row.Line63 = GetValue(engMgr.DataCache.T657P2, "B_MAX");

            double tmp = 0;
            double tmp1 = 0;
            // With Line61 at 900 and Line63 at 800, tmp is 800, unless DblEqual finds Line63 equal
            // to Line62; in that case tmp stays 900 and is not capped.
            if (row.Line61 <= row.Line63)
            {
                tmp = row.Line61;
            }
            else if (row.Line61 > row.Line63 && DblEqual(row.Line63, row.Line62))
            {
                tmp = row.Line61;
                tmp1 = row.Line63;
            }
            else if (row.Line61 > row.Line63)
            {
                tmp = row.Line63;
            }

            // With Line65_1 checked, an entered Line65 is only capped at tmp; otherwise Line65
            // takes tmp.
            if (!row.IsLine65_1Null() && IsChecked(row.Line65_1) && row.Line65 > tmp)
            {
                row.Line65 = tmp;
            }
            else if (row.IsLine65_1Null() || !IsChecked(row.Line65_1))
            {
                row.Line65 = tmp;
            }

            // This write drives RequireTP726_7, which reads YP.Line292.
            YP.Line292 = row.Line65;
        }

        //-------------------------------------------------
        //validate TED xml file with XSD
        public static XmlSchemaSet TED_XSD
        {
            get
            {
                // Each get builds a new XmlSchemaSet from two embedded resources whose names are
                // prefixed with TaxFormProcessor.assemblyName, adding the common schema first; the
                // null namespace argument lets each schema's own targetNamespace apply.
                Assembly a = Assembly.GetExecutingAssembly();
                XmlSchemaSet schema = new XmlSchemaSet();
                Stream stream1 = a.GetManifestResourceStream(TaxFormProcessor.assemblyName + ".QC-Common.xsd");
                XmlTextReader cmnreader = new XmlTextReader(stream1);
                XmlSchema cmnschema = schema.Add(null, cmnreader);
                Stream stream = a.GetManifestResourceStream(TaxFormProcessor.assemblyName + ".ProTaxCalc_Type_Show_Your_Calculations_2013v1_1.xsd");
                XmlTextReader xsdreader = new XmlTextReader(stream);
                XmlSchema xsdschema = schema.Add(null, xsdreader);
                return schema;
            }
        }

        /// <summary>
        /// Static handler: every message, warning or error, is appended to W followed by CRLF, and
        /// C is incremented once for each.
        /// </summary>
        public static void ValidationHandler(object sender, ValidationEventArgs args)
        {
            W = W + args.Message + "\r\n";
            C++;
        }

        public void Validate(XmlDocument xdoc)
        {
            // W and C are reset before each run so that only this document's messages are counted.
            W = string.Empty;
            C = 0;
            xdoc.Schemas.Add(TED_XSD);
            // Because a handler is supplied, validation messages go to ValidationHandler rather
            // than being thrown one by one.
            xdoc.Validate(new ValidationEventHandler(ValidationHandler));
            // Any message, including a warning, makes C positive, and the single exception then
            // carries all collected messages.
            if (C > 0)
            {
                throw new Exception(W);
            }
        }
    }
}
