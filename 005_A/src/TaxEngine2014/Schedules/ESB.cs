/*
 * Part of the ESB class that fills a TP1D declaration object and adds elements to an XmlDocument
 * from the return's data tables. IOK and TOK hold flag logic on their own. YOK, AV and SOK build
 * the declaration's typed arrays from dependant rows and numbered records. AOK, EOK and OOK write
 * or adjust XML nodes, and EOK depends on GOK, MOK and WOK, which it calls in a fixed order. The
 * WXK overloads add a child element only when a value is present and report that through a ref
 * flag the caller must set to false first.
 */
namespace TaxEngine2014.Schedules
{
    using System;
    using System.Data;
    using System.Xml;
    using TaxEngine2014;
    using ZenleRex.TaxEngine2014;
    using ZenleRex.TaxEngine2014.MRQXML;

    public partial class ESB : MSB
    {
        /// <summary>
        /// Runs four steps in a fixed order on the same two key pairs passed to HJ and TU. HJ is
        /// called again before each step instead of being read once, so a TU call in an earlier
        /// step can change what a later step sees. Each step calls TU with 0 only when HJ returns
        /// exactly 1 and its own extra condition holds.
        /// </summary>
        public void IOK()
        {
            if (PJ(V.QK) || PJ(V.MK))
            {
                if (HJ(DER.Z(4630), DER.Z(1929)) == 1)
                {
                    TU(DER.Z(4630), DER.Z(1929), 0);
                }
                if (HJ(DER.Z(4630), DER.Z(5952)) == 1)
                {
                    TU(DER.Z(4630), DER.Z(5952), 0);
                }
            }
            if (HJ(DER.Z(4630), DER.Z(5952)) == 1)
            {
                if (PJ(V.DK))
                {
                    TU(DER.Z(4630), DER.Z(5952), 0);
                }
            }
            if (HJ(DER.Z(4630), DER.Z(5952)) == 1)
            {
                // The casts to int drop fractions before the sum is taken. For example, DK 10.7,
                // MK 0.9 and VK 10.2 become 10 + 0 - 10 = 0, which fails the test even though the
                // unrounded sum is 1.4.
                if ((int)V.DK + (int)V.MK - (int)V.VK > 0.0)
                {
                    TU(DER.Z(4630), DER.Z(5952), 0);
                }
            }
            if (JJ(HJ(DER.Z(4630), DER.Z(5560))))
            {
                if (HJ(DER.Z(4630), DER.Z(1929)) == 1)
                {
                    // Same truncation as above, so MK 5.9 against VK 5.1 becomes 5 - 5 = 0 and TU
                    // is not called.
                    if ((int)V.MK - (int)V.VK > 0.0)
                    {
                        TU(DER.Z(4630), DER.Z(1929), 0);
                    }
                }
            }
        }

        /// <summary>
        /// True as soon as any of the eight TJ checks passes. The nesting is a short-circuit OR, so
        /// later HJ reads are skipped once one check succeeds, and the result is false only when
        /// all eight fail.
        /// </summary>
        public bool TOK
        {
            get
            {
                if (!TJ(HJ(CD.TP_G, DER.Z(22324))))
                {
                    if (!TJ(HJ(L.RQ.UserCapitalGain, DER.Z(4771))))
                    {
                        if (!TJ(HJ(L.RQ.UserSchedule3, DER.Z(22337))))
                        {
                            if (!TJ(HJ(L.RQ.UserSchedule3, DER.Z(22352))))
                            {
                                if (!TJ(HJ(L.RQ.UserSchedule3, DER.Z(22367))))
                                {
                                    if (!TJ(HJ(L.RQ.UserSchedule3, DER.Z(22382))))
                                    {
                                        if (!TJ(HJ(L.RQ.UserSchedule3, DER.Z(13632))))
                                        {
                                            return TJ(HJ(L.RQ.UserSchedule3, DER.Z(13617)));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Fills children from index 0 in the row order of the dependant table, one entry per
        /// qualifying dependant. The caller must size the array to at least the number of
        /// dependants that qualify, and entries after the last filled index stay null.
        /// </summary>
        private void YOK(TP1DDeclarationFormulaire_TP1DTP1D_Enfant_majeur[] children)
        {
            int index = 0;
            foreach (DataRow row in L.RQ.Dependant.Rows)
            {
                TaxDataRep.KVB dependant = row as TaxDataRep.KVB;

                // C must have exactly 8 characters, because its first four are parsed as a year. A
                // shorter value would make Substring throw, and a non-numeric prefix makes
                // Convert.ToInt32 throw.
                if (!dependant.WZ() && dependant.C.Length == 8)
                {
                    int birthYear = Convert.ToInt32(dependant.C.Substring(0, 4));
                    // Age is counted in whole calendar years from the year part alone, with month
                    // and day ignored. For example, with RMR.Z at 2020, a year prefix of 2002
                    // gives 18 and qualifies, while 2003 gives 17 and is skipped.
                    if (RMR.Z - birthYear >= 18 && !dependant.WB() && TJ(dependant.KK) && DOK(dependant.R, dependant.D))
                    {
                        TP1DDeclarationFormulaire_TP1DTP1D_Enfant_majeur child = new TP1DDeclarationFormulaire_TP1DTP1D_Enfant_majeur();
                        child.A23 = dependant.D;
                        child.A24 = dependant.R;
                        // A9-style checks: O is copied only when it has exactly 9 characters.
                        // Otherwise A25 keeps its default.
                        if (!dependant.SZ() && dependant.O.Length == 9)
                        {
                            child.A25 = dependant.O;
                        }
                        if (dependant.C.Length == 8)
                        {
                            child.A26 = FXK(dependant.C);
                        }

                        child.A27 = SOK(dependant.L);

                        // A different WXK overload, taking an object, a string and KK, returns the
                        // finished child. Its result is cast back with as, so a result of another
                        // type would store null in the array.
                        child = WXK((object)child, DER.Z(21403), dependant.KK) as TP1DDeclarationFormulaire_TP1DTP1D_Enfant_majeur;
                        children[index++] = child;
                    }
                }
            }
        }

        /// <summary>
        /// Left-pads a fixed attribute on every node matched by the XPath query to four characters
        /// with zeros. For example, 7 becomes 0007, while values of four or more characters stay
        /// unchanged. The query resolves its prefix through the namespace registered on the line
        /// before, so that registration has to come first.
        /// </summary>
        private void OOK(XmlDocument document)
        {
            XmlNamespaceManager namespaces = new XmlNamespaceManager(document.NameTable);
            namespaces.AddNamespace(DER.Z(8849), DER.Z(21410));
            XmlNodeList nodes = document.SelectNodes(DER.Z(21473), namespaces);
            foreach (XmlNode node in nodes)
            {
                // Indexing Attributes by name returns null when a matched node lacks the
                // attribute, so every matched node must carry it.
                node.Attributes[DER.Z(21518)].InnerText = node.Attributes[DER.Z(21518)].InnerText.PadLeft(4, '0');
            }
        }

        /// <summary>
        /// The double overload: it adds the element only when PJ accepts the value and formats it
        /// with the shared DER.Z(17429) format string, which EOK and AOK also use for amounts.
        /// </summary>
        private void WXK(XmlDocument document, XmlNode parent, string name, double value, ref bool written)
        {
            if (PJ(value))
            {
                // written is only ever set to true here and is never reset. The caller must
                // initialise it to false and can pass the same flag across several calls to learn
                // whether any of them wrote.
                written = true;
                XmlNode element = document.CreateElement(name);
                element.InnerText = string.Format(DER.Z(17429), value);
                parent.AppendChild(element);
            }
        }

        /// <summary>
        /// The int overload writes only non-zero values, using their plain decimal text, so 0 never
        /// produces an element.
        /// </summary>
        private void WXK(XmlDocument document, XmlNode parent, string name, int value, ref bool written)
        {
            if (value != 0)
            {
                written = true;
                XmlNode element = document.CreateElement(name);
                element.InnerText = Convert.ToString(value);
                parent.AppendChild(element);
            }
        }

        /// <summary>
        /// Maps a source table name to the XML group name used under the relevés node. Two pairs of
        /// table names share one group each, and any unmatched name maps to an empty string. The
        /// checks run top to bottom and the first match wins.
        /// </summary>
        private string WOK(string tableName)
        {
            if (tableName == DER.Z(4907) || tableName == DER.Z(1068))
            {
                return DER.Z(21560);
            }
            if (tableName == DER.Z(5506) || tableName == DER.Z(21537))
            {
                return DER.Z(21575);
            }
            if (tableName == DER.Z(21544))
            {
                return DER.Z(21590);
            }
            if (tableName == DER.Z(21551))
            {
                return DER.Z(21605);
            }
            if (tableName == DER.Z(15132))
            {
                return DER.Z(21622);
            }
            return "";
        }

        /// <summary>
        /// Returns the relevés table unchanged when FD.WB is positive. Otherwise it returns a copy
        /// in which the rows matched by the filter have O and W cleared, and the caller's table is
        /// left untouched.
        /// </summary>
        private DataTable GOK(QCNetfileDS.RelevesDataTable releves)
        {
            DataRow firstRow = CD.TP_E.Rows[0];
            if (FD.WB > 0.0)
            {
                return releves;
            }

            DataTable copy = releves.Copy();
            DataRow[] rows = copy.Select(DER.Z(21639));
            foreach (DataRow row in rows)
            {
                QCNetfileDS.DYR releve = (QCNetfileDS.DYR)row;
                releve.O = string.Empty;
                releve.W = string.Empty;
            }
            // AcceptChanges on the copy marks the cleared rows as unchanged, so the copy carries
            // no pending edits.
            copy.AcceptChanges();

            return copy;
        }

        /// <summary>
        /// For each row index, computes a value into column DER.Z(21951) of the DER.Z(4907) table
        /// from column DER.Z(4925) of the same row. A null source cell gives 0.0. It stops at once
        /// if either table is missing.
        /// </summary>
        private void MOK()
        {
            DataTable sourceTable = L.YQ(DER.Z(1068));
            DataTable targetTable = L.YQ(DER.Z(4907));
            if (sourceTable == null || targetTable == null)
            {
                return;
            }
            int count = sourceTable.Rows.Count;
            // The loop runs to the larger of the two row counts. Any exception raised for an index
            // is caught, and the loop moves on to the next index.
            if (count < targetTable.Rows.Count)
            {
                count = targetTable.Rows.Count;
            }
            for (int i = 0; i < count; i++)
            {
                try
                {
                    // The row is processed when WI alone matches DER.Z(1097), or when the GU
                    // result for the source row's column matches. The first test does not depend
                    // on the row.
                    if (WI.Equals(DER.Z(1097))
                        || GU(sourceTable.Rows[i][DER.Z(5166)].ToString()).Equals(DER.Z(1097)))
                    {
                        double baseAmount = 0;
                        if (!targetTable.Rows[i].IsNull(targetTable.Columns[DER.Z(4925)]))
                            L.JQ(DER.Z(4907), DER.Z(21951), i, PU((double)targetTable.Rows[i][DER.Z(4925)], baseAmount));
                        else
                            L.JQ(DER.Z(4907), DER.Z(21951), i, 0.0);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Builds the relevés section of the document. GOK runs first so the rows read below
        /// reflect its clearing, and MOK runs before any value is read so the values it computes
        /// are in place.
        /// </summary>
        private void EOK(XmlDocument document)
        {
            string rootPath = DER.Z(21964);
            QCNetfileDS.RelevesDataTable releves = GOK(XWK.Releves) as QCNetfileDS.RelevesDataTable;
            MOK();
            // Created unattached. It is appended to the document element only when the first
            // non-empty value finds no node at rootPath, so a run with only empty values adds
            // nothing.
            XmlNode relevesNode = document.CreateElement(DER.Z(22124));
            foreach (DataRow row in releves.Rows)
            {
                QCNetfileDS.DYR releve = row as QCNetfileDS.DYR;
                bool isEmpty = true;
                XmlNode valueNode = document.CreateElement(OXK(releve.Q));
                string kind = releve.C;
                if (kind == DER.Z(4184))
                {
                    double amount = 0;
                    // An M of -1 selects the two-argument EU read. Any other M is passed to HJ as
                    // a third argument.
                    if (releve.M == -1)
                    {
                        amount = EU(releve.O, releve.W);
                    }
                    else
                    {
                        amount = HJ(releve.O, releve.W, releve.M);
                    }
                    if (!JJ(amount))
                    {
                        isEmpty = false;
                        valueNode.InnerText = string.Format(DER.Z(17429), amount);
                    }
                }
                else if (kind == DER.Z(366))
                {
                    // For this kind the node text is a fixed value, written only when the text
                    // read begins with DER.Z(3044).
                    if (SJ(releve.O, releve.W, releve.M).StartsWith(DER.Z(3044)))
                    {
                        isEmpty = false;
                        valueNode.InnerText = DER.Z(366);
                    }
                }
                else if (kind == DER.Z(6685))
                {
                    if (IJ(releve.O, releve.W, releve.M) != 0)
                    {
                        isEmpty = false;
                        // IJ is called a second time to produce the text. Both calls take the same
                        // arguments.
                        valueNode.InnerText = Convert.ToString(IJ(releve.O, releve.W, releve.M));
                    }
                }
                else if (kind == DER.Z(22139))
                {
                    string text = SJ(releve.O, releve.W, releve.M);
                    if (text.Length != 0)
                    {
                        isEmpty = false;
                        valueNode.InnerText = text;
                    }
                }
                // Groups and box nodes are found by XPath before they are created, so values
                // sharing a group or a box are appended under one node instead of duplicating it.
                if (!isEmpty)
                {
                    string groupName = WOK(releve.O);
                    string groupPath = rootPath + DER.Z(8829) + groupName;
                    XmlNode groupNode = document.SelectSingleNode(groupPath);
                    if (groupNode == null)
                    {
                        if (document.SelectSingleNode(rootPath) == null)
                        {
                            XmlElement root = document.DocumentElement;
                            root.AppendChild(relevesNode);
                        }
                        groupNode = document.CreateElement(groupName);
                        relevesNode.AppendChild(groupNode);
                    }
                    // Values in these two groups go directly under the group node. All others go
                    // under an intermediate box node named by releve.D, which must be a valid XML
                    // element name or CreateElement throws.
                    if (groupName.Equals(DER.Z(21605)) || groupName.Equals(DER.Z(21622)))
                    {
                        groupNode.AppendChild(valueNode);
                    }
                    else
                    {
                        XmlNode boxNode = document.SelectSingleNode(groupPath + DER.Z(8829) + releve.D);
                        if (boxNode == null)
                        {
                            boxNode = document.CreateElement(releve.D);
                            groupNode.AppendChild(boxNode);
                        }
                        boxNode.AppendChild(valueNode);
                    }
                }
            }
        }

        /// <summary>
        /// Writes one element per field row, appended directly to the document element in the order
        /// of the field rows. A field whose marker column starts with DER.Z(307) and whose
        /// DER.Z(4224) column is empty is resolved through the links table. All other fields, and
        /// linked ones where no link had a non-empty DER.Z(4168), fall back to reading the field's
        /// own columns.
        /// </summary>
        private void AOK(DataTable fields, DataTable links, XmlDocument document)
        {
            double amount = 0;
            int count = 0;
            string text = "";
            XmlElement root = document.DocumentElement;
            foreach (DataRow field in fields.Rows)
            {
                bool linked = false;
                if (field[DER.Z(22144)].ToString().StartsWith(DER.Z(307)))
                {
                    if (field.IsNull(DER.Z(4224)) == true || field[DER.Z(4224)].ToString().Length == 0)
                    {
                        // The link id is the marker value with its first character dropped. For
                        // example, a four-character marker yields its last three characters, which
                        // are appended to the filter expression for links.Select.
                        string linkId = field[DER.Z(22144)].ToString().Substring(1);
                        DataRow[] linkedRows = links.Select(DER.Z(22155) + linkId);
                        foreach (DataRow link in linkedRows)
                        {
                            if (link[DER.Z(4168)].ToString().Length == 0)
                            {
                                continue;
                            }
                            // linked is set before any value test. A link that is later skipped
                            // for a zero or small amount still blocks the fallback path for this
                            // field.
                            linked = true;
                            string kind = link[DER.Z(4175)].ToString();
                            if (kind == DER.Z(4184) || kind == DER.Z(4187))
                            {
                                if (link[DER.Z(4194)].Equals(DER.Z(4215)))
                                {
                                    amount = EU(link[DER.Z(4224)].ToString(), link[DER.Z(4168)].ToString());
                                }
                                else
                                {
                                    amount = HJ(link[DER.Z(4224)].ToString(), link[DER.Z(4168)].ToString());
                                }
                                // Math.Round to two places uses banker's rounding by default, so
                                // 0.125 becomes 0.12 and 0.135 becomes 0.14.
                                amount = Math.Round(amount, 2);
                                if (!TJ(amount))
                                {
                                    continue;
                                }
                                // Amounts below 0.015 after rounding are dropped unless the link's
                                // DER.Z(4235) column equals DER.Z(10482). For example, 0.01 is
                                // skipped under any other code.
                                if (!(amount >= 0.015) && !link[DER.Z(4235)].ToString().Equals(DER.Z(10482)))
                                {
                                    continue;
                                }
                                // Int32.Parse throws on a non-numeric DER.Z(4235) column, so every
                                // link that reaches this point must hold an integer there. When DJ
                                // rejects the number, the value is still written if the code is
                                // DER.Z(22172) and TJ accepts FD.UY.
                                if (!DJ(Int32.Parse(link[DER.Z(4235)].ToString())))
                                {
                                    if (!link[DER.Z(4235)].ToString().Equals(DER.Z(22172)))
                                    {
                                        continue;
                                    }
                                    if (!TJ(FD.UY))
                                    {
                                        continue;
                                    }
                                }
                                XmlNode amountNode = document.CreateElement(OXK(field[DER.Z(22181)]));
                                amountNode.InnerText = string.Format(DER.Z(17429), amount);
                                root.AppendChild(amountNode);
                            }
                            else if (kind == DER.Z(6685))
                            {
                                if (link[DER.Z(4194)].Equals(DER.Z(4215)))
                                {
                                    // The cast truncates toward zero, so an EU result of 2.9
                                    // writes 2, and anything between -1 and 1 becomes 0 and is
                                    // skipped.
                                    count = (int)EU(link[DER.Z(4224)].ToString(), link[DER.Z(4168)].ToString());
                                }
                                else
                                {
                                    count = IJ(link[DER.Z(4224)].ToString(), link[DER.Z(4168)].ToString());
                                }
                                if (count == 0)
                                {
                                    continue;
                                }
                                if (!DJ(Int32.Parse(link[DER.Z(4235)].ToString())))
                                {
                                    continue;
                                }
                                text = Convert.ToString(count);
                                XmlNode countNode = document.CreateElement(OXK(field[DER.Z(22181)]));
                                countNode.InnerText = text;
                                root.AppendChild(countNode);
                            }
                            else if (kind == DER.Z(6688))
                            {
                                text = SJ(link[DER.Z(4224)].ToString(), link[DER.Z(4168)].ToString());
                                if (text.Length == 0)
                                {
                                    continue;
                                }
                                XmlNode textNode = document.CreateElement(OXK(field[DER.Z(22181)]));
                                textNode.InnerText = text;
                                root.AppendChild(textNode);
                            }
                            else if (kind == DER.Z(6691))
                            {
                                // The DJ check on the parsed code runs before either answer is
                                // read. If XV accepts the pair, the fixed checked value is
                                // written. If not, a different value is written only when the
                                // upper-cased answer equals DER.Z(6694).
                                if (!DJ(Int32.Parse(link[DER.Z(4235)].ToString())))
                                {
                                    continue;
                                }
                                string answer = SJ(link[DER.Z(4224)].ToString(), link[DER.Z(4168)].ToString()).ToUpper();
                                if (XV(link[DER.Z(4224)].ToString(), link[DER.Z(4168)].ToString()))
                                {
                                    XmlNode checkedNode = document.CreateElement(OXK(field[DER.Z(22181)]));
                                    checkedNode.InnerText = DER.Z(366);
                                    root.AppendChild(checkedNode);
                                }
                                else if (answer.Equals(DER.Z(6694)))
                                {
                                    XmlNode answerNode = document.CreateElement(OXK(field[DER.Z(22181)]));
                                    answerNode.InnerText = DER.Z(369);
                                    root.AppendChild(answerNode);
                                }
                            }
                        }
                    }
                }
                // Fallback path: it needs both reference columns non-null and non-empty. The type
                // comes from column DER.Z(22192) when that is filled, otherwise from DER.Z(22203),
                // and the field is skipped if both are empty.
                if (!linked)
                {
                    if (!field.IsNull(DER.Z(4224)) && !field.IsNull(DER.Z(4168)))
                    {
                        if (field[DER.Z(4224)].ToString().Length != 0 && field[DER.Z(4168)].ToString().Length != 0)
                        {
                            string type = "";
                            if (!field.IsNull(DER.Z(22192)) && field[DER.Z(22192)].ToString().Length != 0)
                            {
                                type = field[DER.Z(22192)].ToString();
                            }
                            else if (field.IsNull(DER.Z(22203)) || field[DER.Z(22203)].ToString().Length == 0)
                            {
                                continue;
                            }
                            else
                            {
                                type = field[DER.Z(22203)].ToString();
                            }

                            if (type == DER.Z(22214) || type == DER.Z(22219) || type == DER.Z(6685))
                            {
                                // The casts unbox the DER.Z(22287) column directly, so that column
                                // must hold boxed ints. Any other stored type throws
                                // InvalidCastException.
                                count = L.HC((string)field[DER.Z(4224)], (string)field[DER.Z(4168)], (int)field[DER.Z(22287)]);
                                if (count == 0)
                                {
                                    continue;
                                }
                                XmlNode countNode = document.CreateElement(OXK(field[DER.Z(22181)]));
                                countNode.InnerText = Convert.ToString(count);
                                root.AppendChild(countNode);
                            }
                            else if (type == DER.Z(4184) || type == DER.Z(22224))
                            {
                                // DER.Z(22294) in the method column selects the two-argument L.DR
                                // read. Otherwise L.SC is called with the index column.
                                if (field[DER.Z(4194)].ToString().Equals(DER.Z(22294)))
                                {
                                    amount = L.DR((string)field[DER.Z(4224)], (string)field[DER.Z(4168)]);
                                }
                                else
                                {
                                    amount = L.SC((string)field[DER.Z(4224)], (string)field[DER.Z(4168)], (int)field[DER.Z(22287)]);
                                }
                                amount = Math.Round(amount, 2);
                                if (!TJ(amount) || (!(amount > 0.015) && !(amount < 0.015)))
                                {
                                    continue;
                                }
                                XmlNode amountNode = document.CreateElement(OXK(field[DER.Z(22181)]));
                                amountNode.InnerText = string.Format(DER.Z(17429), amount);
                                root.AppendChild(amountNode);
                            }
                            else if (type == DER.Z(366))
                            {
                                // For reference DER.Z(20852), unless the item is DER.Z(13349), the
                                // answer text is mapped onto one of two output values. An empty
                                // answer or DER.Z(12938) writes nothing, and continue skips the XV
                                // check below.
                                if (((string)field[DER.Z(4224)]).Equals(DER.Z(20852)) == true && ((string)field[DER.Z(4168)]).Equals(DER.Z(13349)) == false)
                                {
                                    string answer = L.UC((string)field[DER.Z(4224)], (string)field[DER.Z(4168)]);
                                    if (answer.Length == 0 || answer.Equals(DER.Z(12938)))
                                    {
                                        continue;
                                    }
                                    XmlNode answerNode = document.CreateElement(OXK(field[DER.Z(22181)]));
                                    // An answer matching neither pair still appends the node, with
                                    // empty text.
                                    if (answer.Equals(DER.Z(390)) || answer.Equals(DER.Z(3044)))
                                    {
                                        answerNode.InnerText = DER.Z(22303);
                                    }
                                    else if (answer.Equals(DER.Z(467)) || answer.Equals(DER.Z(6685)))
                                    {
                                        answerNode.InnerText = DER.Z(6685);
                                    }
                                    root.AppendChild(answerNode);
                                    continue;
                                }
                                if (!XV((string)field[DER.Z(4224)], (string)field[DER.Z(4168)], (int)field[DER.Z(22287)]))
                                {
                                    continue;
                                }
                                XmlNode checkedNode = document.CreateElement(OXK(field[DER.Z(22181)]));
                                checkedNode.InnerText = DER.Z(366);
                                root.AppendChild(checkedNode);
                            }
                            else if (type == DER.Z(15569))
                            {
                                text = L.UC((string)field[DER.Z(4224)], (string)field[DER.Z(4168)], (int)field[DER.Z(22287)]);
                                // Only values of exactly 8 characters are passed to FXK, the same
                                // length rule YOK uses for dependants' dates.
                                if (text.Length != 8)
                                {
                                    continue;
                                }
                                XmlNode dateNode = document.CreateElement(OXK(field[DER.Z(22181)]));
                                dateNode.InnerText = FXK(text);
                                root.AppendChild(dateNode);
                            }
                            else if (type == DER.Z(7263)
                                || type == DER.Z(22229)
                                || type == DER.Z(22236)
                                || type == DER.Z(22243)
                                || type == DER.Z(22250)
                                || type == DER.Z(22257)
                                || type == DER.Z(22262)
                                || type == DER.Z(22267)
                                || type == DER.Z(22272)
                                || type == DER.Z(22139)
                                || type == DER.Z(22277)
                                || type == DER.Z(21363))
                            {
                                text = L.UC((string)field[DER.Z(4224)], (string)field[DER.Z(4168)], (int)field[DER.Z(22287)]);
                                if (text.Length == 0)
                                {
                                    continue;
                                }
                                XmlNode textNode = document.CreateElement(OXK(field[DER.Z(22181)]));
                                textNode.InnerText = text;
                                root.AppendChild(textNode);
                            }
                            else if (type == DER.Z(22282))
                            {
                                text = L.UC((string)field[DER.Z(4224)], (string)field[DER.Z(4168)], (int)field[DER.Z(22287)]);
                                // Texts shorter than 2 characters are dropped, and longer ones are
                                // cut to the length in column DER.Z(22306). For example, a
                                // 12-character text with a maximum of 10 keeps its first 10
                                // characters.
                                if (text.Length >= 2)
                                {
                                    int maxLength = (int)field[DER.Z(22306)];
                                    XmlNode textNode = document.CreateElement(OXK(field[DER.Z(22181)]));
                                    textNode.InnerText = text.Length <= maxLength ? text : text.Substring(0, maxLength);
                                    root.AppendChild(textNode);
                                }
                            }
                        }
                    }
                }
            }
        }

        private void HOK(XmlDocument document)
        {
        }

        /// <summary>
        /// Collects every record with BI set into one ordered list for
        /// declaration.Donnees_Financieres_Choisies. The four loops run in a fixed order, and
        /// number is shared across them, so the blocks are numbered 1, 2, 3 and so on without gaps
        /// in that order. tracker.K is called once per block added.
        /// </summary>
        private void AV(TP1DDeclarationFormulaire_TP1D declaration, FMR tracker)
        {
            // Sized to the total slot count of the four loops, so every enabled record fits.
            object[] blocks = new object[6 + 6 + 18 + YRR.JA];
            int count = 0;
            byte number = 1;
            // Reads slots 18 to 23 under key DER.Z(40). The third loop reads slots 0 to 17 under
            // the same key, and the type test picks which record class each loop takes.
            for (int slot = 18; slot < 24; slot++)
            {
                VWR federalRecord = L.HR(DER.Z(40), slot) as VWR;
                if (federalRecord != null)
                {
                    if (federalRecord.BI)
                    {
                        TP1DDeclarationFormulaire_TP1DFederales federalBlock = new TP1DDeclarationFormulaire_TP1DFederales();
                        blocks[count++] = federalBlock;
                        // The block object itself is kept here, and any return value of RSK is
                        // ignored. In the last two loops the value RSK returns is what gets stored
                        // instead.
                        federalRecord.RSK(federalBlock, number++);
                        tracker.K();
                    }
                }
            }
            for (int slot = 0; slot < 6; slot++)
            {
                IMR otherRecord = L.HR(DER.Z(55), slot) as IMR;
                if (otherRecord != null)
                {
                    if (otherRecord.BI)
                    {
                        TP1DDeclarationFormulaire_TP1DFederales otherBlock = new TP1DDeclarationFormulaire_TP1DFederales();
                        blocks[count++] = otherBlock;
                        otherRecord.RSK(otherBlock, number++);
                        tracker.K();
                    }
                }
            }
            for (int slot = 0; slot < 18; slot++)
            {
                XGR tp80Record = L.HR(DER.Z(40), slot) as XGR;
                if (tp80Record != null && tp80Record.BI)
                {
                    TP1DDeclarationFormulaire_TP1DTP_80 tp80Block = new TP1DDeclarationFormulaire_TP1DTP_80();
                    blocks[count++] = tp80Block = tp80Record.RSK(tp80Block, number++);
                    tracker.K();
                }
            }
            for (int slot = 0; slot < YRR.JA; slot++)
            {
                ORR tp128Record = L.HR(DER.Z(22313), slot) as ORR;
                if (tp128Record != null)
                {
                    if (tp128Record.BI)
                    {
                        TP1DDeclarationFormulaire_TP1DTP_128 tp128Block = new TP1DDeclarationFormulaire_TP1DTP_128();
                        blocks[count++] = tp128Record.RSK(tp128Block, number++);
                        tracker.K();
                    }
                }
            }
            // When no record qualifies, Donnees_Financieres_Choisies is not assigned at all.
            // Otherwise it receives a copy trimmed to exactly count entries, so the unused tail of
            // blocks is dropped.
            if (count != 0)
            {
                object[] chosen = new object[count];
                for (int i = 0; i < count; i++)
                {
                    chosen[i] = blocks[i];
                }
                declaration.Donnees_Financieres_Choisies = chosen;
            }
        }

        /// <summary>
        /// Maps a relation code to a lienParente member by testing groups of codes in turn, and the
        /// first matching group decides. A code that matches no group falls back to Item1, the same
        /// result as the first group.
        /// </summary>
        private lienParente SOK(string relation)
        {
            if (relation == DER.Z(5761)
                || relation == DER.Z(5778)
                || relation == DER.Z(5789)
                || relation == DER.Z(5796)
                || relation == DER.Z(5805)
                || relation == DER.Z(5832)
                || relation == DER.Z(5857)
                || relation == DER.Z(5874))
            {
                return lienParente.Item1;
            }

            if (relation == DER.Z(16138)
                || relation == DER.Z(16162)
                || relation == DER.Z(16149)
                || relation == DER.Z(16173)
                || relation == DER.Z(16088)
                || relation == DER.Z(16101)
                || relation == DER.Z(16112)
                || relation == DER.Z(16127))
            {
                return lienParente.Item2;
            }

            if (relation == DER.Z(15809)
                || relation == DER.Z(15822)
                || relation == DER.Z(15831)
                || relation == DER.Z(15844))
            {
                return lienParente.Item3;
            }

            if (relation == DER.Z(15853)
                || relation == DER.Z(15862)
                || relation == DER.Z(15873)
                || relation == DER.Z(15894))
            {
                return lienParente.Item4;
            }

            if (relation == DER.Z(15913)
                || relation == DER.Z(15948))
            {
                return lienParente.Item5;
            }

            if (relation == DER.Z(15983)
                || relation == DER.Z(16004)
                || relation == DER.Z(16027)
                || relation == DER.Z(16050))
            {
                return lienParente.Item7;
            }

            if (relation == DER.Z(16071))
            {
                return lienParente.Item8;
            }
            return lienParente.Item1;
        }
    }
}
