/*
 * Builds HTML table markup for sections of tax-return data, with English or Spanish labels chosen
 * by comparing JRM.C with BLM.U. The public method A switches on the U property of its IS
 * argument, casts that argument's M value to a DataRow or a DataRowCollection, and hands it to one
 * formatter. Most cases go to FormatTable with a TS layout array, while the rest use a formatter
 * written for one section. Every formatter starts from the shared opening markup U, adds header
 * and data rows by string concatenation, and ends with M. FormatAmountCell and FormatDetailRow are
 * the shared cell helpers, and the only other shared state is a lookup table stored in QO.W.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZenleRex.TDD.Schema.TDDDataRep;

namespace A
{
    /// <summary>
    /// Only static members, so the class is never instantiated; each call builds and returns a
    /// fresh string and keeps nothing between calls apart from what FormatTable stores in QO.W.
    /// </summary>
    public class WS
    {
        /// <summary>
        /// Opening table tag that every formatter uses as its starting string. It is a public
        /// mutable static, so assigning it changes the markup of every later call.
        /// </summary>
        public static string U = "<table bgcolor=\"#f2f6fb\" cellpadding=\"2\" cellspacing=\"1\" style=\"font-family:arial\" width=\"100%\">";

        /// <summary>
        /// Closing tag that every formatter appends last.
        /// </summary>
        public static string M = "</table>";

        /// <summary>
        /// Inside this method the parameter U hides the static field U, so the opening markup has
        /// to be written as WS.U here. A U.U value not listed below returns an empty string rather
        /// than an empty table. The casts of U.M throw InvalidCastException if the object is not
        /// the type the chosen case expects.
        /// </summary>
        public static string A(IS U)
        {
            switch (U.U)
            {
                case CS.U:
                    // The FormatTable cases differ only in the TS layout they pass, and that
                    // layout alone decides the heading and which columns of the row are shown.
                    return FormatTable((DataRow) U.M, TS.U);
                case CS.M:
                    return FormatTable((DataRow) U.M, TS.A);
                case CS.A:
                    return FormatTable((DataRow) U.M, TS.S);
                case CS.S:
                    return FormatTable((DataRow) U.M, TS.W);
                case CS.K:
                    return FormatTable((DataRow) U.M, TS.Q);
                case CS.V:
                    return FormatTable((DataRow) U.M, TS.V);
                case CS.C:
                    return FormatTable((DataRow) U.M, TS.C);
                case CS.N:
                    return FormatTable((DataRow) U.M, TS.D);
                case CS.W:
                    return FormatTable((DataRow) U.M, TS.B);
                case CS.Q:
                    return FormatTable((DataRow) U.M, TS.R);
                case CS.L:
                    return FormatTable((DataRow) U.M, TS.Z);
                case CS.R:
                    // From here on each case calls a formatter that hard-codes its own labels.
                    return FormatEducationIraTax((DataRow) U.M);
                case CS.D:
                    return FormatTable((DataRow) U.M, TS.M);
                case CS.O:
                    return FormatHealthSavingsPenalty((DataRow) U.M);
                case CS.Z:
                    return FormatIncomeTaxWithheld((DataRow) U.M);
                case CS.B:
                    return FormatWellnessCredit((DataRow) U.M);
                case CS.UE:
                    return FormatAmountToPay((DataRow) U.M);
                case CS.EE:
                    return FormatPriorRefund((DataRow) U.M);
                case CS.YE:
                    // This case and the AE, SE, XE and KE cases take a whole DataRowCollection and
                    // write one table row per qualifying DataRow. Every other case takes a single
                    // DataRow.
                    return FormatContributingOwners((DataRowCollection) U.M);
                case CS.ME:
                    return FormatIdentification((DataRow) U.M);
                case CS.AE:
                    return FormatRealEstate((DataRowCollection) U.M);
                case CS.SE:
                    return FormatPersonalProperty((DataRowCollection) U.M);
                case CS.XE:
                    return FormatNetAssets((DataRowCollection) U.M);
                case CS.KE:
                    return FormatLineDetails((DataRowCollection) U.M);
                default:
                    return "";
            }
        }

        private static string FormatEducationIraTax(DataRow row)
        {
            // The english flag picks one text from each label pair below. The same comparison is
            // repeated in every formatter, so each call reads the current value again.
            bool english = JRM.C == BLM.U;
            string html = WS.U;
            html += "<tr bgcolor=\"#c7dcf0\">";
            html += "<th align=\"left\" valign=\"middle\">{0}<th></tr>";
            string arg = english ? "Form 5329 Part II TAsD– Additional Tax on Educational IRA" : "Formulario 5329 Parte II TAsD– Impuesto Adicional de Cuentas de Ahorro para Educación (Educational IRA)";
            // arg, the bilingual section title, is the single format argument to the string
            // returned by DO.M.
            html += string.Format(DO.M(121394), arg);
            if (english)
            {
                html += "<td align=\"center\">&nbsp;</td></tr>";
                html += "<th align=\"left\"> IRA AMOUNTS  &nbsp;</th><th></th>";
            }
            else
            {
                html += "<td align=\"center\">&nbsp;</td></tr>";
                html += "<th align=\"left\"> AMOUNTS DE CUENTAS DE AHORRO &nbsp;</th><th></th>";
            }
            // Two-cell row: {0} is the left-aligned label and {1} is the bold, right-aligned
            // value.
            string rowFormat = "<tr bgcolor=\"#ffffff\"><td align=\"left\">{0}</td> <td align=\"right\" ><b>{1}</b></td></tr>";
            TJ tax = row as TJ;
            // tax.C and tax.N are inserted through string.Format's default conversion, unlike the
            // last two rows, which go through SG.N.
            html += string.Format(rowFormat, english ? "Educational IRA Excess Contribution" : "Cantidad Contribuida en Exceso", tax.C);
            html += string.Format(rowFormat, english ? "Earnings on Excess Educational " : "Intereses Contribuidos en Exceso", tax.N);
            html += string.Format(rowFormat, english ? "Add Line 1 and 2" : "Sume el valor de la línea 1 y de la 2", tax.V);
            // The value shown is one of two DO.M strings, picked by language and by whether tax.W
            // starts with DO.M(297). FormatTable's kind 4 uses the same prefix test and the same
            // pair of strings.
            html += string.Format(rowFormat, english ? "Prior Distribution  - Do not count Excess Contribution that if any, was withdrawn  by due date of your 2013 " : "Distribución Anterior  - No incluya la Contribución Excedente ni el Interés que se haya retirado, a más tardar en la fecha límite de entrega de su planilla contributiva de 2013 (de haberse retirado).", tax.W.StartsWith(DO.M(297)) ? (english ? DO.M(6381) : DO.M(122197)) : (english ? DO.M(19347) : DO.M(122190)));
            html += string.Format(rowFormat, english ? "Subtract Line 4 from Line 3 " : "Reste la totalidad de la línea 4 de la línea 3", SG.N(tax.Q));
            html += string.Format(rowFormat, english ? "Tax. Amount of line 5 times 6% " : "Cantidad de la Contribución en la línea 5 multiplicado por el 6%", SG.N(tax.L));
            // The method writes its own closing tag and then appends M as well.
            html += "</table>";
            html += M;
            return html;
        }

        private static string FormatHealthSavingsPenalty(DataRow row)
        {
            // The row is converted with as, so the members read below come from the HJ type.
            ZenleRex.TDD.Schema.TDDDataRep.HJ penalty = row as ZenleRex.TDD.Schema.TDDDataRep.HJ;
            bool english = JRM.C == BLM.U;
            string html = WS.U;
            html += "<tr bgcolor=\"#c7dcf0\">";
            html += "<th align=\"left\" valign=\"middle\">{0}<th></tr>";
            string arg = english ? "Part X TAsD - Healthy Savings Account Penalty Tax" : "Parte X TAsD- Contribución Contributiva Especial al Fondo del Seguro del Estado por Exceso en la Cuenta de Ahorros para la Salud";
            html += string.Format(DO.M(122665), arg);
            if (english)
            {
                html += "<td align=\"center\">&nbsp;</td></tr>";
                html += "<th align=\"left\"> Other Taxes &nbsp;</th><th></th>";
            }
            else
            {
                html += "<td align=\"center\">&nbsp;</td></tr>";
                html += "<th align=\"left\"> Otros Impuestos &nbsp;</th><th></th>";
            }
            // Three placeholders: a bracketed prefix, the description, and the bold amount in a
            // right cell that spans two columns.
            string str = "<tr bgcolor=\"#ffffff\"><td colspan=\"2\" align=\"left\" valign=\"middle\">{0} {1}<td align=\"right\"colspan=\"2\" ><b>{2}</b></td></tr>";
            // This section always has exactly one data row, with the fixed prefix [94] and
            // penalty.C passed through SG.N.
            html += string.Format(str, "[94]", english ? "Health Care Penalty Tax - Balance from Schedule E, line 15" : "Sobre 100%. Contribución Contributiva al Fondo del Seguro del Estado  - Saldo de Planilla Informativa (Schedule E), línea 15", SG.N(penalty.C));
            html += "</table>";
            html += M;
            return html;
        }

        private static string FormatIncomeTaxWithheld(DataRow row)
        {
            bool english = JRM.C == BLM.U;
            ZenleRex.TDD.Schema.TDDDataRep.RJ payment = row as ZenleRex.TDD.Schema.TDDDataRep.RJ;
            // No header row is written. If the condition below fails, the result is just the
            // opening tag followed by M, an empty table.
            string html = WS.U;
            // The withheld row is written only when payment.JE() returns false and W is strictly
            // positive, so zero and negative amounts are left out. The municipal row below follows
            // the same pattern with IE() and Q.
            if (!payment.JE() && payment.W > 0.0)
            {
                html = html + "<tr bgcolor=\"#ffffff\"><td>" + (english ? "State Income Tax withheld" : "Contribución sobre Ingresos Estatal Retenida") + "<td align=\"right\">" + FormatAmountCell(payment.W) + "</td></tr>";
            }
            if (!payment.IE() && payment.Q > 0.0)
            {
                html = html + "<tr bgcolor=\"#ffffff\"><td>" + (english ? "Municipal Informational Return Income Tax withheld" : "Retenciones en Planilla Informativa de la Contribución Municipal Retenida") + "<td align=\"right\">" + FormatAmountCell(payment.Q) + "</td></tr>";
            }
            html += M;
            return html;
        }

        private static string FormatWellnessCredit(DataRow row)
        {
            bool english = JRM.C == BLM.U;
            ZenleRex.TDD.Schema.TDDDataRep.RJ payment = row as ZenleRex.TDD.Schema.TDDDataRep.RJ;
            // Same pattern as the withheld-tax section, using B() and S for its single optional
            // row.
            string html = WS.U;
            if (!payment.B() && payment.S > 0.0)
            {
                html = html + "<tr bgcolor=\"#ffffff\"><td>" + (english ? "Wellness Incentive Credit" : "Crédito de Incentivo de Salud y Bienestar") + "<td align=\"right\">" + FormatAmountCell(payment.S) + "</td></tr>";
            }
            html += M;
            return html;
        }

        private static string FormatAmountToPay(DataRow row)
        {
            bool english = JRM.C == BLM.U;
            ZenleRex.TDD.Schema.TDDDataRep.RJ payment = row as ZenleRex.TDD.Schema.TDDDataRep.RJ;
            string html = WS.U;
            // The row needs both ME() to return false and V to be positive. Otherwise only the
            // empty table is returned.
            if (!payment.ME())
            {
                if (payment.V > 0.0)
                {
                    html = html + "<tr bgcolor=\"#ffffff\"><td>" + (english ? "Amount of tax to pay with Original 480.4B Filing" : "Cantidad a pagar con la Planilla Original 480.4B") + "<td align=\"right\">" + FormatAmountCell(payment.V) + "</td></tr>";
                }
            }
            html += M;
            return html;
        }

        private static string FormatPriorRefund(DataRow row)
        {
            bool english = JRM.C == BLM.U;
            ZenleRex.TDD.Schema.TDDDataRep.RJ payment = row as ZenleRex.TDD.Schema.TDDDataRep.RJ;
            string html = WS.U;
            // The refund row appears only when KE() returns false and N is greater than zero.
            if (!payment.KE() && payment.N > 0.0)
            {
                html = html + "<tr bgcolor=\"#ffffff\"><td>" + (english ? "Amount of refund from a previous return" : "Cantidad de reembolso de una planilla anterior") + "<td align=\"right\">" + FormatAmountCell(payment.N) + "</td></tr>";
            }
            html += M;
            return html;
        }

        /// <summary>
        /// One row per owner, under a three-column header. The title is filled into the same
        /// DO.M(122665) format used by the health savings section.
        /// </summary>
        private static string FormatContributingOwners(DataRowCollection rows)
        {
            string html = WS.U;
            bool english = JRM.C == BLM.U;
            html += "<tr bgcolor=\"#c7dcf0\">";
            html += "<th align=\"left\" valign=\"middle\">{0}<th></tr>";
            string arg = english ? "Identification Information" : "Identificación de la Sociedad";
            html += string.Format(DO.M(122665), arg);
            if (english)
            {
                html += "<td align=\"center\">&nbsp;</td></tr>";
                html += "<th align=\"left\"> Contributing Owner &nbsp;</th><th align=\"left\">  % Interest &nbsp;</th>";
                html += "<th align=\"center\">  Income &nbsp;</th>";
            }
            else
            {
                html += "<td align=\"center\">&nbsp;</td></tr>";
                html += "<th align=\"left\"> Dueño Contributivo &nbsp;</th><th align=\"left\">  % de Interés &nbsp;</th>";
                html += "<th align=\"center\">  Ingreso &nbsp;</th>";
            }
            string str = "<tr bgcolor=\"#ffffff\"><td align=\"left\">{0}</td> <td align=\"left\" valign=\"middle\">{1}<td align=\"right\" >{2}</td></tr>";
            // An empty collection still produces the title and the header row.
            foreach (DataRow dataRow in rows)
            {
                DC owner = dataRow as DC;
                // Both numbers go through FormatAmountCell, so a zero shows as a blank cell. When
                // owner.B() or owner.EE() returns true, that column is forced to 0.0 and is blank
                // too. For example, V = 25 shows SG.N(25), while V = 0 shows &nbsp;.
                html += string.Format(str, owner.K, FormatAmountCell(!owner.B() ? owner.V : 0.0), FormatAmountCell(!owner.EE() ? owner.C : 0.0));
            }
            html += "</table>";
            html += M;
            return html;
        }

        private static string FormatIdentification(DataRow row)
        {
            bool english = JRM.C == BLM.U;
            ZenleRex.TDD.Schema.TDDDataRep.DJ identification = row as ZenleRex.TDD.Schema.TDDDataRep.DJ;
            // This format is kept for the one row below that shows K or V. All other rows are
            // built through FormatDetailRow.
            string format = DO.M(125312);
            string html = WS.U;
            html += DO.M(125337);
            html = html + "<tr bgcolor=\"#c7dcf0\"> <th align=\"left\">" + (english ? "IDENTIFICATION INFORMATION" : "IDENTIFICACIÓN") + "</th></tr>";
            html += DO.M(8017);
            // Each block below adds a row only when its paired method returns false and its field
            // has content, so a section whose values are all empty or flagged produces only the
            // title rows.
            if (!identification.WY() && identification.YE > 0.0)
            {
                html += FormatDetailRow("Name of Principal Business Activity  ", "Nombre de Principal Actividad Económica  ", FormatAmountCell(identification.YE));
            }
            if (!identification.KE() && identification.S.Length > 0)
            {
                string status = "";
                string statusCode = identification.S;
                // The status code is compared with three DO.M strings. A code that matches none
                // leaves status empty, so the row shows only the fixed prefix.
                if (statusCode == DO.M(100701))
                {
                    status = english ? "Balance Special" : "Balance Especial";
                }
                else if (statusCode == DO.M(100694))
                {
                    status = english ? "Active" : "Activo";
                }
                else if (statusCode == DO.M(100710))
                {
                    status = english ? "Inactive" : "Inactivo";
                }
                // The status text is part of the label, and the value cell is left empty.
                html += FormatDetailRow("Fiduciary CCA Status " + status, "Fiduciary CCA Status " + status, "");
            }
            if (!identification.GE() && identification.W.Length > 0)
            {
                html += FormatDetailRow("Start Date (Mo/Day/Year)", "Fecha Inicio (Mes/Día/Año)", identification.W);
            }
            if (!identification.JE() && identification.K.Length > 0)
            {
                // Here the language chooses between two fields, K or V, rather than between two
                // labels.
                html += string.Format(format, english ? identification.K : identification.V);
            }
            if (!identification.WE() && identification.C.Length > 0)
            {
                html += FormatDetailRow("Municipality", "Municipio", "");
                // The municipality list is split on commas, and each piece gets its own row
                // through FA.C. For example, "a,b" gives two rows, and an empty piece between two
                // commas still gives a row.
                string[] array = identification.C.Split(new char[]
                {
                    ','
                });
                foreach (string municipality in array)
                {
                    html = html + "<tr bgcolor=\"#ffffff\"><td align=\"left\">" + FA.C(municipality) + "<td align=\"right\" >" + "&nbsp;" + "</td></tr>";
                }
            }
            if (!identification.ZE() && identification.Q.Length > 0)
            {
                html += FormatDetailRow("Trade name or Business name", "Trade name or Business name", "");
                html += english ? "<tr bgcolor=\"#ffffff\"><td align=\"left\" >Contributor Name" : "<tr bgcolor=\"#ffffff\"><td align=\"left\" >Nombre del Contribuyente";
                html += "<td align=\"right\" >";
                // Q is appended as raw text after the right-aligned cell opener.
                html += identification.Q;
            }
            if (!identification.BE() && identification.L.Length > 0)
            {
                // The employer number L is placed inside the label text itself, and the value cell
                // stays empty.
                html += FormatDetailRow(string.Format("Employer ID Number ({0})", identification.L), string.Format("Número Patronal ({0})", identification.L), "");
            }
            // This row and the three taxpayer-ID rows after it add a label only when the field
            // starts with DO.M(297). The field's own value is never written.
            if (!identification.SY() && identification.Z.StartsWith(DO.M(297)))
            {
                html += FormatDetailRow("Owner Taxpayer Id No  (SS#)", "Owner Taxpayer Id No. (SS#)", "");
            }
            if (!identification.KY() && identification.B.StartsWith(DO.M(297)))
            {
                html += FormatDetailRow("Contributor Taxpayer Id No. (SS#)  ", "Contributor Taxpayer Id No. (SS#)  ", "");
            }
            if (!identification.JY() && identification.UE.StartsWith(DO.M(297)))
            {
                html += FormatDetailRow("Contributor Taxpayer Id No. (EIN#)  ", "Contributor Taxpayer Id No. (EIN#) ", "");
            }
            if (!identification.IY() && identification.EE.StartsWith(DO.M(297)))
            {
                html += FormatDetailRow("Contributor Taxpayer Id No. (NC#) ", "Contributor Taxpayer Id No. (NC#) ", "");
            }
            // The tax-period row uses the same prefix test and likewise shows only its label.
            if (!identification.PY() && identification.O.StartsWith(DO.M(297)))
            {
                html += FormatDetailRow("Tax Period Month/Day/Year ", "Tax Period Month/Day/Year ", "");
            }
            // The two address fields are written as values beside their labels.
            if (!identification.YY() && identification.D.Length > 0)
            {
                html += FormatDetailRow("Mailing Address", "Dirección Postal", identification.D);
            }
            if (!identification.UY() && identification.R.Length > 0)
            {
                html += FormatDetailRow("Business Address", "Dirección del Negocio", identification.R);
            }
            html += "</table>";
            html += M;
            return html;
        }

        /// <summary>
        /// Picks the label by language and builds a single argument, the label followed by a
        /// right-aligned cell opener and the value, for the DO.M(128731) format. For example,
        /// ("Municipality", "Municipio", "") in English fills the format with Municipality&lt;td
        /// align="right"&gt;.
        /// </summary>
        private static string FormatDetailRow(string englishLabel, string spanishLabel, string value)
        {
            bool english = JRM.C == BLM.U;
            string format = DO.M(128731);
            string label;
            if (!english)
            {
                label = spanishLabel;
            }
            else
            {
                label = englishLabel;
            }
            return string.Format(format, label + "<td align=\"right\">" + value);
        }

        /// <summary>
        /// The layout's row 0 holds the title, English in column 0 and Spanish in column 1. Each
        /// later row i holds the English label [i,0], the Spanish label [i,1], a prefix [i,2], a
        /// column name of row [i,3] and a kind key [i,4]. The layout therefore needs at least five
        /// columns. Each kept entry becomes one row of prefix, label and value.
        /// </summary>
        private static string FormatTable(DataRow row, string[,] layout)
        {
            // The test below always uses the English title, whatever the language.
            string heading = layout[0, 0];
            bool english = JRM.C == BLM.U;
            string html = WS.U;
            html += "<tr bgcolor=\"#c7dcf0\">";
            html += "<th align=\"left\" valign=\"middle\">{0}<th></tr>";
            string arg = layout[0, english ? 0 : 1];
            html += string.Format(DO.M(128812), arg);
            if (english)
            {
                html += "<th align=\"left\"> In Dollars </th><th></th>";
            }
            else
            {
                html += "<th align=\"left\"> En Dólares </th><th></th>";
            }
            string str = "<tr bgcolor=\"#ffffff\"><td align=\"left\">{0} {1}</td> <td align=\"right\" ><b>{2}</b></td></tr>";
            // Unless the English title starts with "No", a first data row shows row[DO.M(129519)].
            // That column must exist and hold a string, because casting DBNull to string throws.
            if (!heading.StartsWith("No"))
            {
                html += string.Format(str, DO.M(19227), english ? DO.M(129502) : DO.M(129475), (string)row[DO.M(129519)]);
            }
            // Starting at 1 skips the title row of the layout.
            for (int i = 1; i < layout.GetLength(0); i++)
            {
                // Null column values are skipped. DataRow.IsNull throws ArgumentException if [i,3]
                // names a column that is not in the row's table.
                if (!row.IsNull(layout[i, 3]))
                {
                    string valueKind = layout[i, 4];
                    // Entries with no kind key are skipped entirely.
                    if (valueKind != null)
                    {
                        // The eight kind keys are mapped to switch indexes once, the first time
                        // QO.W is null. Later calls reuse the stored dictionary.
                        if (QO.W == null)
                        {
                            Dictionary<string, int> dictionary = new Dictionary<string, int>(8);
                            dictionary.Add(DO.M(16809), 0);
                            dictionary.Add(DO.M(33271), 1);
                            dictionary.Add(DO.M(129534), 2);
                            dictionary.Add(DO.M(129537), 3);
                            dictionary.Add(DO.M(129540), 4);
                            dictionary.Add(DO.M(129543), 5);
                            dictionary.Add(DO.M(120737), 6);
                            dictionary.Add(DO.M(129546), 7);
                            QO.W = dictionary;
                        }
                        int kindIndex;
                        // A kind key that is not in the dictionary produces no row.
                        if (QO.W.TryGetValue(valueKind, out kindIndex))
                        {
                            switch (kindIndex)
                            {
                                case 0:
                                    {
                                        // Text kind: skipped when the text is empty or exactly
                                        // "No".
                                        string text = (string)row[layout[i, 3]];
                                        if (text.Length > 0 && !text.Equals("No"))
                                        {
                                            html += string.Format(str, layout[i, 2], english ? layout[i, 0] : layout[i, 1], text);
                                        }
                                        break;
                                    }
                                case 1:
                                case 2:
                                    {
                                        // Amount kinds: the boxed value must be a double, or the
                                        // unboxing cast throws InvalidCastException. Only an exact
                                        // 0.0 is hidden, so negative amounts still show. For
                                        // example, 1250.5 is shown as SG.N(1250.5).
                                        double amount = (double)row[layout[i, 3]];
                                        if (amount != 0.0)
                                        {
                                            html += string.Format(str, layout[i, 2], english ? layout[i, 0] : layout[i, 1], SG.N(amount));
                                        }
                                        break;
                                    }
                                case 3:
                                    {
                                        double percentage = (double)row[layout[i, 3]];
                                        if (percentage != 0.0)
                                        {
                                            // Percent kind: formatted like an amount, with the
                                            // DO.M(129537) string appended. That is the same
                                            // string as the dictionary key for this kind.
                                            html += string.Format(str, layout[i, 2], english ? layout[i, 0] : layout[i, 1], SG.N(percentage) + DO.M(129537));
                                        }
                                        break;
                                    }
                                case 4:
                                    {
                                        string answer = (string)row[layout[i, 3]];
                                        // Yes-or-no kind: a row appears only when the text starts
                                        // with DO.M(297), and the value is the language's DO.M
                                        // string, never the raw text.
                                        if (answer.StartsWith(DO.M(297)))
                                        {
                                            html += string.Format(str, layout[i, 2], english ? layout[i, 0] : layout[i, 1], english ? DO.M(6381) : DO.M(122197));
                                        }
                                        break;
                                    }
                                case 5:
                                    {
                                        // Count kind: the column must hold a boxed int. Zero is
                                        // hidden, and any other value is converted with
                                        // Convert.ToString.
                                        int count = (int)row[layout[i, 3]];
                                        if (count != 0)
                                        {
                                            html += string.Format(str, layout[i, 2], english ? layout[i, 0] : layout[i, 1], Convert.ToString(count));
                                        }
                                        break;
                                    }
                                case 6:
                                    {
                                        // Plain text kind: written unconditionally, even when
                                        // empty.
                                        string value = (string)row[layout[i, 3]];
                                        html += string.Format(str, layout[i, 2], english ? layout[i, 0] : layout[i, 1], value);
                                        break;
                                    }
                            }
                        }
                    }
                }
            }
            html += "</table>";
            html += WS.M;
            return html;
        }

        /// <summary>
        /// Five-column listing. Only rows whose S equals 1 are shown, and all four amounts go
        /// through FormatAmountCell, so zeros appear as blank cells.
        /// </summary>
        private static string FormatRealEstate(DataRowCollection rows)
        {
            bool english = JRM.C == BLM.U;
            string html = WS.U;
            html += "<tr bgcolor=\"#c7dcf0\">";
            html += "<th align=\"left\" valign=\"middle\">{0}<th></tr>";
            string arg = english ? "Identification Information - Contributed Real Estate " : "Identificación - Bienes Raíces Contribuidos";
            html += string.Format(DO.M(129963), arg);
            if (english)
            {
                html += "<td align=\"center\">&nbsp;</td></tr>";
                html += "<th align=\"left\"> Location of real estate&nbsp;</th><th align=\"left\"> Personal Property ($) &nbsp;</th>";
                html += "<th align=\"left\"> Real Estate ($) &nbsp;</th><th align=\"left\">Minimum Investment($) &nbsp;</th><th align=\"left\">List price $  &nbsp;</th>";
            }
            else
            {
                html += "<td align=\"center\">&nbsp;</td></tr>";
                html += "<th align=\"left\"> Localización del Bien Raíz &nbsp;</th><th align=\"left\">Activos($) &nbsp;</th>";
                html += "<th align=\"left\"> Bienes Inmuebles (Propiedad Real) ($) &nbsp;</th><th align=\"left\">Mínimo de Inversión($) &nbsp;</th><th align=\"left\">Precio de Venta incl.Imp.de Vtas. y Uso $  &nbsp;</th>";
            }
            string str = "<tr bgcolor=\"#ffffff\"> <td align=\"left\">{0}</td> <td align=\"right\" >{1}</td>  <td align=\"right\">{2}</td> <td align=\"right\">{3}</td><td align=\"right\">{4}</td></tr>";
            foreach (DataRow dataRow in rows)
            {
                ZenleRex.TDD.Schema.TDDDataRep.WJ realEstate = dataRow as ZenleRex.TDD.Schema.TDDDataRep.WJ;
                // Rows with any other S value are left out, so an empty or fully filtered
                // collection yields only the title and header.
                if (realEstate.S == 1)
                {
                    html += string.Format(str, realEstate.K, WS.FormatAmountCell(realEstate.V), WS.FormatAmountCell(realEstate.C), WS.FormatAmountCell(realEstate.N), WS.FormatAmountCell(realEstate.W));
                }
            }
            html += "</table>";
            html += M;
            return html;
        }

        /// <summary>
        /// Same filter as the real-estate listing, S equal to 1, with one description and five
        /// amounts per row.
        /// </summary>
        private static string FormatPersonalProperty(DataRowCollection rows)
        {
            bool english = JRM.C == BLM.U;
            string html = WS.U;
            html += "<tr bgcolor=\"#c7dcf0\">";
            html += "<th align=\"left\" valign=\"middle\">{0}<th></tr>";
            string arg = english ? "Identification Information - Personal Property Contributed " : "Identificación -  Activos Personales Contribuidos";
            html += string.Format(DO.M(131749), arg);
            if (english)
            {
                html += "<td align=\"center\">&nbsp;</td></tr>";
                html += "<th align=\"left\"> Description &nbsp;</th><th align=\"left\"> Personal Property ($) &nbsp;</th>";
                html += "<th align=\"left\"> Real Estate ($) &nbsp;</th><th align=\"left\">Minimum Investment($) &nbsp;</th><th align=\"left\">List price $  &nbsp;</th>";
            }
            else
            {
                html += "<td align=\"center\">&nbsp;</td></tr>";
                html += "<th align=\"left\"> Descripción del Activo Personal &nbsp;</th><th align=\"left\">Activos ($) &nbsp;</th>";
                html += "<th align=\"left\"> Bienes Inmuebles (Propiedad Real) ($) &nbsp;</th><th align=\"left\">Mínimo de Inversión($) &nbsp;</th><th align=\"left\">Precio de Venta incl.Imp.de Vtas. y Uso $  &nbsp;</th>";
            }
            string str = "<tr bgcolor=\"#ffffff\"> <td align=\"left\">{0}</td> <td align=\"right\" >{1}</td>  <td align=\"right\">{2}</td> <td align=\"right\">{3}</td><td align=\"right\">{4}</td><td align=\"right\">{5}</td></tr>";
            foreach (DataRow dataRow in rows)
            {
                ZenleRex.TDD.Schema.TDDDataRep.QJ property = dataRow as ZenleRex.TDD.Schema.TDDDataRep.QJ;
                if (property.S == 1)
                {
                    html += string.Format(str, property.K, WS.FormatAmountCell(property.V), WS.FormatAmountCell(property.C), WS.FormatAmountCell(property.N), WS.FormatAmountCell(property.W), WS.FormatAmountCell(property.Q));
                }
            }
            html += "</table>";
            html += M;
            return html;
        }

        /// <summary>
        /// Exactly 0.0 (and -0.0, which compares equal to it) becomes a non-breaking space so the
        /// cell is not left empty. Any other value goes through SG.N, for example 12.5 becomes
        /// SG.N(12.5).
        /// </summary>
        private static string FormatAmountCell(double amount)
        {
            if (amount == 0.0)
            {
                return "&nbsp;";
            }
            return SG.N(amount);
        }

        /// <summary>
        /// Same S equal to 1 filter as the other listings. Each row shows K followed by V, C and N
        /// through FormatAmountCell.
        /// </summary>
        private static string FormatNetAssets(DataRowCollection rows)
        {
            bool english = JRM.C == BLM.U;
            string html = WS.U;
            html += "<tr bgcolor=\"#c7dcf0\">";
            html += "<th align=\"left\" valign=\"middle\">{0}<th></tr>";
            string arg = english ? "Identification Information - Contributed Real Estate " : "Identificación - Bienes Raíces Contribuidos";
            html += string.Format(DO.M(133766), arg);
            if (english)
            {
                html += "<td align=\"center\">&nbsp;</td></tr>";
                html += "<th align=\"left\"> Description &nbsp;</th><th align=\"left\">Line &nbsp;</th>";
                html += "<th align=\"left\"> Assets ($) &nbsp;</th><th align=\"left\">Investment Minimum($) &nbsp;</th><th align=\"left\">Transfer Price & Sales $  &nbsp;</th>";
            }
            else
            {
                html += "<td align=\"center\">&nbsp;</td></tr>";
                html += "<th align=\"left\"> Descripción</th><th align=\"left\">Línea &nbsp;</th>";
                html += "<th align=\"left\"> Activos($) &nbsp;</th><th align=\"left\">De Inversión Mínima($) &nbsp;</th><th align=\"left\">Precio de transferencia de los activos de Lila y Ventas  $ &nbsp;</th>";
            }
            string str = "<tr bgcolor=\"#ffffff\"> <td align=\"left\">{0}</td> <td align=\"right\" >{1}</td>  <td align=\"right\">{2}</td> <td align=\"right\">{3}</td></tr>";
            foreach (DataRow dataRow in rows)
            {
                ZenleRex.TDD.Schema.TDDDataRep.OJ asset = dataRow as ZenleRex.TDD.Schema.TDDDataRep.OJ;
                if (asset.S == 1)
                {
                    html += string.Format(str, asset.K, WS.FormatAmountCell(asset.V), WS.FormatAmountCell(asset.C), WS.FormatAmountCell(asset.N));
                }
            }
            html += "</table>";
            html += M;
            return html;
        }

        /// <summary>
        /// One row per line with no filtering. The title is written directly rather than through a
        /// DO.M format.
        /// </summary>
        private static string FormatLineDetails(DataRowCollection rows)
        {
            bool english = JRM.C == BLM.U;
            string html = WS.U;
            html += "<tr bgcolor=\"#c7dcf0\">";
            html += "<th align=\"left\" valign=\"middle\">";
            html += string.Format("<th align=\"left\" valign=\"middle\">{0}", english ? "Line Details" : "Líneas de Retenciones");
            if (english)
            {
                html += "<td align=\"center\">&nbsp;</td></tr>";
                html += "<th align=\"left\"> Date Locality &nbsp;</th><th align=\"left\">Gross Income at Line &nbsp;</th>";
                html += "<th align=\"left\">Exempt Cost at Line &nbsp;</th>";
            }
            else
            {
                html += "<td align=\"center\">&nbsp;</td></tr>";
                html += "<th align=\"left\"> Fecha Municipio </th><th align=\"left\">Ingreso Bruto en la línea &nbsp;</th>";
                html += "<th align=\"left\">Total Costo de Venta </th>";
            }
            string str = "<tr bgcolor=\"#ffffff\"> <td align=\"left\">{0}</td> <td align=\"right\" >{1}</td>  <td align=\"right\">{2}</td></tr>";
            foreach (DataRow dataRow in rows)
            {
                ZenleRex.TDD.Schema.TDDDataRep.GJ line = dataRow as ZenleRex.TDD.Schema.TDDDataRep.GJ;
                string amount = "";
                // The text in N is preferred when SE() returns false and N is non-empty. Otherwise
                // the number C is formatted with SG.N, so a row always has a value.
                if (!line.SE() && line.N.Length > 0)
                {
                    amount = line.N;
                }
                else
                {
                    amount = SG.N(line.C);
                }
                // The first cell joins A and S, for example A = "x" and S = "y" gives "x : y - ".
                // K or V is chosen by language for the second cell.
                html += string.Format(str, line.A + " : " + line.S + " - ", english ? line.K : line.V, amount);
            }
            html += "</table>";
            html += M;
            return html;
        }
    }
}
