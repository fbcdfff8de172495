using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Xml;
using ZenleRex.TaxEngine2014.MRQXML;

namespace ZenleRex.TaxEngine2014
{
    /// <summary>
    /// Members that the Quebec calculations call and that no other readable file declares.
    /// </summary>
    public partial class QuebecTaxProcessor
    {
        private void OL(DataTable fields, DataTable links, XmlDocument document)
        {
            double amount = 0;
            int count = 0;
            string text = "";
            XmlElement root = document.DocumentElement;
            foreach (DataRow field in fields.Rows)
            {
                bool linked = false;
                // Only fields whose key starts with the given prefix are looked up in the links
                // table, and only when their own source column is empty; a field that gets a link
                // with a value is not written again below.
                if (field[global::A.FI.M(20786)].ToString().StartsWith(global::A.FI.M(307)))
                {
                    if (field.IsNull(global::A.FI.M(4224)) == true || field[global::A.FI.M(4224)].ToString().Length == 0)
                    {
                        string linkId = field[global::A.FI.M(20786)].ToString().Substring(1);
                        DataRow[] linkedRows = links.Select(global::A.FI.M(20797) + linkId);
                        foreach (DataRow link in linkedRows)
                        {
                            // A link with no value in this column is skipped and does not count as
                            // linked, so the field can still be written from its own columns.
                            if (link[global::A.FI.M(4168)].ToString().Length == 0)
                            {
                                continue;
                            }
                            linked = true;
                            string kind = link[global::A.FI.M(4175)].ToString();
                            if (kind == global::A.FI.M(4184) || kind == global::A.FI.M(4187))
                            {
                                if (link[global::A.FI.M(4194)].Equals(global::A.FI.M(4215)))
                                {
                                    amount = GetMultiValue(link[global::A.FI.M(4224)].ToString(), link[global::A.FI.M(4168)].ToString());
                                }
                                else
                                {
                                    amount = GetValue(link[global::A.FI.M(4224)].ToString(), link[global::A.FI.M(4168)].ToString());
                                }
                                // Rounding to two decimals happens before the checks, so for
                                // example 0.004 becomes 0 and is dropped.
                                amount = Math.Round(amount, 2);
                                if (!Nzero(amount))
                                {
                                    continue;
                                }
                                // Amounts under 0.015 (after rounding, 0.01 or less, including
                                // negatives) are kept only for links whose value in this column
                                // equals that particular code.
                                if (!(amount >= 0.015) && !link[global::A.FI.M(4235)].ToString().Equals(global::A.FI.M(10491)))
                                {
                                    continue;
                                }
                                // Int32.Parse throws FormatException on a non-numeric value here,
                                // and nothing in this method catches it.
                                if (!GenIfSupportField(Int32.Parse(link[global::A.FI.M(4235)].ToString())))
                                {
                                    if (!link[global::A.FI.M(4235)].ToString().Equals(global::A.FI.M(20814)))
                                    {
                                        continue;
                                    }
                                    if (!Nzero(YP.UY))
                                    {
                                        continue;
                                    }
                                }
                                XmlNode amountNode = document.CreateElement(XmlElementName(field[global::A.FI.M(20823)]));
                                amountNode.InnerText = string.Format(global::A.FI.M(19397), amount);
                                root.AppendChild(amountNode);
                            }
                            else if (kind == global::A.FI.M(6685))
                            {
                                if (link[global::A.FI.M(4194)].Equals(global::A.FI.M(4215)))
                                {
                                    count = (int)GetMultiValue(link[global::A.FI.M(4224)].ToString(), link[global::A.FI.M(4168)].ToString());
                                }
                                else
                                {
                                    count = GetInt(link[global::A.FI.M(4224)].ToString(), link[global::A.FI.M(4168)].ToString());
                                }
                                if (count == 0)
                                {
                                    continue;
                                }
                                if (!GenIfSupportField(Int32.Parse(link[global::A.FI.M(4235)].ToString())))
                                {
                                    continue;
                                }
                                text = Convert.ToString(count);
                                XmlNode countNode = document.CreateElement(XmlElementName(field[global::A.FI.M(20823)]));
                                countNode.InnerText = text;
                                root.AppendChild(countNode);
                            }
                            else if (kind == global::A.FI.M(6688))
                            {
                                text = GetString(link[global::A.FI.M(4224)].ToString(), link[global::A.FI.M(4168)].ToString());
                                if (text.Length == 0)
                                {
                                    continue;
                                }
                                XmlNode textNode = document.CreateElement(XmlElementName(field[global::A.FI.M(20823)]));
                                textNode.InnerText = text;
                                root.AppendChild(textNode);
                            }
                            else if (kind == global::A.FI.M(6700))
                            {
                                if (!GenIfSupportField(Int32.Parse(link[global::A.FI.M(4235)].ToString())))
                                {
                                    continue;
                                }
                                string answer = GetString(link[global::A.FI.M(4224)].ToString(), link[global::A.FI.M(4168)].ToString()).ToUpper();
                                if (IsChecked(link[global::A.FI.M(4224)].ToString(), link[global::A.FI.M(4168)].ToString()))
                                {
                                    XmlNode checkedNode = document.CreateElement(XmlElementName(field[global::A.FI.M(20823)]));
                                    checkedNode.InnerText = global::A.FI.M(366);
                                    root.AppendChild(checkedNode);
                                }
                                else if (answer.Equals(global::A.FI.M(6694)))
                                {
                                    XmlNode answerNode = document.CreateElement(XmlElementName(field[global::A.FI.M(20823)]));
                                    answerNode.InnerText = global::A.FI.M(369);
                                    root.AppendChild(answerNode);
                                }
                            }
                        }
                    }
                }
                if (!linked)
                {
                    if (!field.IsNull(global::A.FI.M(4224)) && !field.IsNull(global::A.FI.M(4168)))
                    {
                        if (field[global::A.FI.M(4224)].ToString().Length != 0 && field[global::A.FI.M(4168)].ToString().Length != 0)
                        {
                            string type = "";
                            if (!field.IsNull(global::A.FI.M(20834)) && field[global::A.FI.M(20834)].ToString().Length != 0)
                            {
                                type = field[global::A.FI.M(20834)].ToString();
                            }
                            else if (field.IsNull(global::A.FI.M(20845)) || field[global::A.FI.M(20845)].ToString().Length == 0)
                            {
                                continue;
                            }
                            else
                            {
                                type = field[global::A.FI.M(20845)].ToString();
                            }

                            if (type == global::A.FI.M(20856) || type == global::A.FI.M(20861) || type == global::A.FI.M(6685))
                            {
                                count = engMgr.GetInt((string)field[global::A.FI.M(4224)], (string)field[global::A.FI.M(4168)], (int)field[global::A.FI.M(20929)]);
                                if (count == 0)
                                {
                                    continue;
                                }
                                XmlNode countNode = document.CreateElement(XmlElementName(field[global::A.FI.M(20823)]));
                                countNode.InnerText = Convert.ToString(count);
                                root.AppendChild(countNode);
                            }
                            else if (type == global::A.FI.M(4184) || type == global::A.FI.M(20866))
                            {
                                if (field[global::A.FI.M(4194)].ToString().Equals(global::A.FI.M(20936)))
                                {
                                    amount = engMgr.GetMultiValue((string)field[global::A.FI.M(4224)], (string)field[global::A.FI.M(4168)]);
                                }
                                else
                                {
                                    amount = engMgr.GetValue((string)field[global::A.FI.M(4224)], (string)field[global::A.FI.M(4168)], (int)field[global::A.FI.M(20929)]);
                                }
                                amount = Math.Round(amount, 2);
                                // After rounding, an amount is dropped only when TJ fails or it
                                // equals exactly 0.015; for example 0.01 and -5.00 are both
                                // written.
                                if (!Nzero(amount) || (!(amount > 0.015) && !(amount < 0.015)))
                                {
                                    continue;
                                }
                                XmlNode amountNode = document.CreateElement(XmlElementName(field[global::A.FI.M(20823)]));
                                amountNode.InnerText = string.Format(global::A.FI.M(19397), amount);
                                root.AppendChild(amountNode);
                            }
                            else if (type == global::A.FI.M(366))
                            {
                                // Only this source and this set of fields map the answer onto two
                                // codes; any other answer still adds the element, but with no
                                // text.
                                if (((string)field[global::A.FI.M(4224)]).Equals(global::A.FI.M(19487)) == true && ((string)field[global::A.FI.M(4168)]).Equals(global::A.FI.M(12088)) == false)
                                {
                                    string answer = engMgr.GetString((string)field[global::A.FI.M(4224)], (string)field[global::A.FI.M(4168)]);
                                    if (answer.Length == 0 || answer.Equals(global::A.FI.M(11651)))
                                    {
                                        continue;
                                    }
                                    XmlNode answerNode = document.CreateElement(XmlElementName(field[global::A.FI.M(20823)]));
                                    if (answer.Equals(global::A.FI.M(390)) || answer.Equals(global::A.FI.M(3044)))
                                    {
                                        answerNode.InnerText = global::A.FI.M(20945);
                                    }
                                    else if (answer.Equals(global::A.FI.M(467)) || answer.Equals(global::A.FI.M(6685)))
                                    {
                                        answerNode.InnerText = global::A.FI.M(6685);
                                    }
                                    root.AppendChild(answerNode);
                                    continue;
                                }
                                if (!IsChecked((string)field[global::A.FI.M(4224)], (string)field[global::A.FI.M(4168)], (int)field[global::A.FI.M(20929)]))
                                {
                                    continue;
                                }
                                XmlNode checkedNode = document.CreateElement(XmlElementName(field[global::A.FI.M(20823)]));
                                checkedNode.InnerText = global::A.FI.M(366);
                                root.AppendChild(checkedNode);
                            }
                            else if (type == global::A.FI.M(14375))
                            {
                                text = engMgr.GetString((string)field[global::A.FI.M(4224)], (string)field[global::A.FI.M(4168)], (int)field[global::A.FI.M(20929)]);
                                // Only eight-character values are formatted by FXK; values of any
                                // other length are dropped.
                                if (text.Length != 8)
                                {
                                    continue;
                                }
                                XmlNode dateNode = document.CreateElement(XmlElementName(field[global::A.FI.M(20823)]));
                                dateNode.InnerText = ToQCDate(text);
                                root.AppendChild(dateNode);
                            }
                            else if (type == global::A.FI.M(7263)
                                || type == global::A.FI.M(20871)
                                || type == global::A.FI.M(20878)
                                || type == global::A.FI.M(20885)
                                || type == global::A.FI.M(20892)
                                || type == global::A.FI.M(20899)
                                || type == global::A.FI.M(20904)
                                || type == global::A.FI.M(20909)
                                || type == global::A.FI.M(20914)
                                || type == global::A.FI.M(20781)
                                || type == global::A.FI.M(20919)
                                || type == global::A.FI.M(19998))
                            {
                                text = engMgr.GetString((string)field[global::A.FI.M(4224)], (string)field[global::A.FI.M(4168)], (int)field[global::A.FI.M(20929)]);
                                if (text.Length == 0)
                                {
                                    continue;
                                }
                                XmlNode textNode = document.CreateElement(XmlElementName(field[global::A.FI.M(20823)]));
                                textNode.InnerText = text;
                                root.AppendChild(textNode);
                            }
                            else if (type == global::A.FI.M(20924))
                            {
                                text = engMgr.GetString((string)field[global::A.FI.M(4224)], (string)field[global::A.FI.M(4168)], (int)field[global::A.FI.M(20929)]);
                                // Values of one character are dropped; longer ones are cut to the
                                // field's maximum length, for example 12 characters with a limit
                                // of 10 keeps the first 10.
                                if (text.Length >= 2)
                                {
                                    int maxLength = (int)field[global::A.FI.M(20948)];
                                    XmlNode textNode = document.CreateElement(XmlElementName(field[global::A.FI.M(20823)]));
                                    textNode.InnerText = text.Length <= maxLength ? text : text.Substring(0, maxLength);
                                    root.AppendChild(textNode);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps a relationship code to a return code. Any code not listed, including null or empty,
        /// falls back to Item1, so a new code must be added to a list here or it is reported as
        /// Item1.
        /// </summary>
        private lienParente XL(string relation)
        {
            if (relation == global::A.FI.M(5761)
                || relation == global::A.FI.M(5778)
                || relation == global::A.FI.M(5789)
                || relation == global::A.FI.M(5796)
                || relation == global::A.FI.M(5805)
                || relation == global::A.FI.M(5832)
                || relation == global::A.FI.M(5857)
                || relation == global::A.FI.M(5874))
            {
                return lienParente.Item1;
            }

            if (relation == global::A.FI.M(14944)
                || relation == global::A.FI.M(14968)
                || relation == global::A.FI.M(14955)
                || relation == global::A.FI.M(14979)
                || relation == global::A.FI.M(14894)
                || relation == global::A.FI.M(14907)
                || relation == global::A.FI.M(14918)
                || relation == global::A.FI.M(14933))
            {
                return lienParente.Item2;
            }

            if (relation == global::A.FI.M(14615)
                || relation == global::A.FI.M(14628)
                || relation == global::A.FI.M(14637)
                || relation == global::A.FI.M(14650))
            {
                return lienParente.Item3;
            }

            if (relation == global::A.FI.M(14659)
                || relation == global::A.FI.M(14668)
                || relation == global::A.FI.M(14679)
                || relation == global::A.FI.M(14700))
            {
                return lienParente.Item4;
            }

            if (relation == global::A.FI.M(14719)
                || relation == global::A.FI.M(14754))
            {
                return lienParente.Item5;
            }

            if (relation == global::A.FI.M(14789)
                || relation == global::A.FI.M(14810)
                || relation == global::A.FI.M(14833)
                || relation == global::A.FI.M(14856))
            {
                return lienParente.Item7;
            }

            if (relation == global::A.FI.M(14877))
            {
                return lienParente.Item8;
            }
            return lienParente.Item1;
        }

        /// <summary>
        /// This getter changes the row as well as returning the flag. When the case applies, it
        /// copies four values from QK; when it does not, it clears them.
        /// </summary>
        public bool RequireSD {
            get {
                TaxQCDataRep.TP_SDRow row = (TaxQCDataRep.TP_SDRow)VP.TP_SD.Rows[0];
                bool applies = IsChecked(row, global::A.FI.M(12088));
                if (applies) {
                    // Values are copied only when B is flagged, or when B differs from userInfo.LastName, so
                    // fields that already match are not rewritten.
                    if (row.IsBNull() || !row.B.Equals(userInfo.LastName)) {
                        row.B = userInfo.LastName;
                        row.Q = userInfo.FirstName;
                        row.C = userInfo.DateOfBirth;
                        row.R = userInfo.SIN;
                    }
                } else {
                    if (!row.IsBNull()) {
                        // Fields are cleared only if B holds text, so an already empty row is left
                        // untouched.
                        if (row.B.Length > 0) {
                            row.B = "";
                            row.Q = "";
                            row.C = "";
                            row.R = 0;
                        }
                    }
                }
                return applies;
            }
        }

        public bool RequireVD358 {
            get {
                return Nzero(YP.Line459);
            }
        }

		/// <summary>
		/// Counts donor rows with a non-blank name and an amount accepted by PJ; this is the number
		/// of entries FZ writes, so callers size its array from this value.
		/// </summary>
		private int YZ
		{
			get
			{
				int count = 0;
				int rowCount = base.engMgr.RowCount("TP_C_A_IDENT_DON");
				for (int i = 0; i < rowCount; i++)
				{
					string name = base.engMgr.GetString("TP_C_A_IDENT_DON", "NOM_ASSURE_DON", i);
					double amount = GetValue("TP_C_A_IDENT_DON", "DON", i);
					if (name.Trim().Length != 0)
					{
						if (NzeroDol(amount))
						{
							count++;
						}
					}
				}
				return count;
			}
		}

		/// <summary>
		/// Counts childcare rows with a non-blank child name and an amount accepted by PJ; AZ
		/// writes exactly one entry per such row.
		/// </summary>
		private int XZ
		{
			get
			{
				int count = 0;
				int rowCount = base.engMgr.RowCount("TP_C_4_RPE_PERS_A_CHARGE");
				for (int i = 0; i < rowCount; i++)
				{
					string name = base.engMgr.GetString("TP_C_4_RPE_PERS_A_CHARGE", "NOM_ENFANT_5", i);
					double amount = GetValue("TP_C_4_RPE_PERS_A_CHARGE", "MNT_FRAIS_GARDE_6", i);
					if (name.Trim().Length != 0)
					{
						if (NzeroDol(amount))
						{
							count++;
						}
					}
				}
				return count;
			}
		}

    private void WZ()
    {
        TaxQCDataRep.TP965_32Row row = VP.TP965_32.Rows[0] as TaxQCDataRep.TP965_32Row;
        row.B = YP.Line275;
        row.Q = YP.Line292;
        row.C = YP.Line148;
        row.R = row.Q + row.C;
        row.D = Sub(row.B, row.R);
        row.N = row.O + row.W + row.M + row.A + row.S;
        row.L = GetMultiValue((DataTable) VP.RL7, global::A.FI.M(1126));
        row.U = row.N + row.L;
        row.V = DolMultiply(row.D, 0.3);
        // When the XV flag is set, the stored XK is kept and only cut down to V while L.CQ is
        // false. Otherwise XK is rebuilt from U.
        if (IsChecked((DataRow) row, global::A.FI.M(18881)))
        {
            if (!engMgr.AllowOverride && row.XK > row.V)
                row.XK = row.V;
        }
        else
        {
            // The previous HQ value is restored right after, so HQ is forced true only while XK is
            // assigned and capped.
            bool hq = engMgr.EnableInMemDbNotification;
            engMgr.EnableInMemDbNotification = true;
            row.XK = row.U;
            if (row.XK > row.V)
                row.XK = row.V;
            engMgr.EnableInMemDbNotification = hq;
        }
        YP.Line287_2 = row.XK;
        // Spreads XK over O, W, M, A, S and L in that order. Each line takes up to its own amount,
        // and once XK is used up the rest get 0. Example: XK = 500, O = 300, W = 400 gives ZK =
        // 300, BK = 200 and 0 for the others.
        double num = row.XK;
        if (row.O <= num)
        {
            row.ZK = row.O;
            num -= row.ZK;
        }
        else
        {
            row.ZK = num;
            num = 0.0;
        }
        if (row.W <= num)
        {
            row.BK = row.W;
            num -= row.BK;
        }
        else
        {
            row.BK = num;
            num = 0.0;
        }
        if (row.M <= num)
        {
            row.QK = row.M;
            num -= row.QK;
        }
        else
        {
            row.QK = num;
            num = 0.0;
        }
        if (row.A <= num)
        {
            row.CK = row.A;
            num -= row.CK;
        }
        else
        {
            row.CK = num;
            num = 0.0;
        }
        if (row.S <= num)
        {
            row.RK = row.S;
            num -= row.RK;
        }
        else
        {
            row.RK = num;
            num = 0.0;
        }
        if (row.L <= num)
        {
            row.DK = row.L;
            num -= row.DK;
        }
        else
        {
            row.DK = num;
            num = 0.0;
        }
        row.EK = row.ZK + row.BK + row.QK + row.CK + row.RK + row.DK;
    }

		/// <summary>
		/// Writes one record per child counted by ML.
		/// </summary>
		private void WL(MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Enfant_mineur[] items)
		{
			int index = 0;
			foreach (DataRow dataRow in VP.TP_A_A.Rows)
			{
				TaxQCDataRep.TP_A_ARow child = dataRow as TaxQCDataRep.TP_A_ARow;
				int age = -1;
				if (!child.IsDobNull())
				{
					if (child.Dob.Length == 8)
					{
						int year = 0;
						if (int.TryParse(child.Dob.Substring(0, 4), out year))
						{
							age = TaxEngineManager.TAX_YEAR - year;
						}
					}
				}
				if (!child.IsFnameNull())
				{
					if (!string.IsNullOrEmpty(child.Fname))
					{
						if (!child.IsLnameNull())
						{
							if (!string.IsNullOrEmpty(child.Lname) && age != -1 && age <= 18)
							{
								if (Zero(child.V) || !QOK(child.Fname, child.Lname))
								{
									continue;
								}
								MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Enfant_mineur entry = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Enfant_mineur();
								entry.A02 = child.Lname;
								entry.A03 = child.Fname;
								if (child.R != 0)
								{
									entry.A04 = Convert.ToString(child.R);
								}
								if (child.Dob.Length == 8)
								{
									entry.A05 = ToQCDate(child.Dob);
								}
								entry.A06 = XL(child.O);
								// A07 is written unconditionally, even when W is zero, unlike the
								// optional amounts that follow.
								entry = (AddNode(entry, "A07", child.Line7) as MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Enfant_mineur);
								if (Nzero(child.M))
								{
									// Each optional amount sets a Specified flag for a different
									// field than the one written, for example A09 sets
									// A10Specified; this pairing is kept as it stands.
									entry = (AddNode(entry, "A09", child.M) as MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Enfant_mineur);
									entry.A10Specified = true;
								}
								if (Nzero(child.A))
								{
									entry = (AddNode(entry, "A11", child.A) as MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Enfant_mineur);
									entry.A12Specified = true;
								}
								if (Nzero(child.N))
								{
									entry = (AddNode(entry, "A13", child.N) as MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Enfant_mineur);
									entry.A16Specified = true;
								}
								if (Nzero(child.U))
								{
									entry = (AddNode(entry, "A19", child.U) as MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Enfant_mineur);
									entry.A20Specified = true;
								}
								if (Nzero(child.V))
								{
									entry = (AddNode(entry, "A21", child.V) as MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Enfant_mineur);
									entry.A21Specified = true;
								}
								items[index++] = entry;
							}
						}
					}
				}
			}
		}

        /// <summary>
        /// Checks run in a fixed order and the first one that matches decides the warning, so
        /// reordering them changes which message the user sees. An empty string means there is no
        /// warning.
        /// </summary>
        public string ValidSD {
            get {
                // No answers are checked when RequireTP350_1 is true.
                if (RequireTP350_1) return string.Empty;
                TaxQCDataRep.TP_SDRow row = (TaxQCDataRep.TP_SDRow)VP.TP_SD.Rows[0];
                if (!IsChecked(row, global::A.FI.M(12088))) return string.Empty;
                if (row.IsWNull() || (!row.W.Equals(global::A.FI.M(390)) && !row.W.Equals(global::A.FI.M(467)))) return TaxEngineNLS.ErrorMessage(MSGID.ANN_D_ANS);
                if (row.W.Equals(global::A.FI.M(390))) {
                    if (row.IsMNull() || (!row.M.Equals(global::A.FI.M(390)) && !row.M.Equals(global::A.FI.M(467))) || row.IsNNull() || (!row.N.Equals(global::A.FI.M(390)) && !row.N.Equals(global::A.FI.M(467)))) return TaxEngineNLS.ErrorMessage(MSGID.ANN_D_L40_L44_50);
                }
                if (row.IsLine46Null() || (!row.Line46.Equals(global::A.FI.M(390)) && !row.Line46.Equals(global::A.FI.M(467)) || row.IsSNull() || (!row.S.Equals(global::A.FI.M(390)) && !row.S.Equals(global::A.FI.M(467))))) return TaxEngineNLS.ErrorMessage(MSGID.ANN_D_L46_48);
                if (row.W.Equals(global::A.FI.M(467))) {
                    if (!row.IsMNull() && (row.M.Equals(global::A.FI.M(390)) || row.M.Equals(global::A.FI.M(467))) || !row.IsNNull() && (row.N.Equals(global::A.FI.M(390)) || row.N.Equals(global::A.FI.M(467))) || !row.IsXKNull() && (row.XK.Equals(global::A.FI.M(390)) || row.XK.Equals(global::A.FI.M(467)))) return TaxEngineNLS.ErrorMessage(MSGID.ANN_D_L40_L44_50_61);
                }
                if ((row.IsLNull() || row.L.Length == 0 || row.L.Equals(global::A.FI.M(11651))) && (!row.IsSNull() && row.S.Equals(global::A.FI.M(390)) || !row.IsNNull() && row.N.Equals(global::A.FI.M(390)))) return TaxEngineNLS.ErrorMessage(MSGID.ANN_D_L51_L48_50);
                if (!row.IsLNull()) {
                    if ((row.L.Length > 0) && (!row.L.Equals(global::A.FI.M(11651)))) {
                        if ((row.IsSNull() || !row.S.Equals(global::A.FI.M(390))) && (row.IsNNull() || !row.N.Equals(global::A.FI.M(390)))) return TaxEngineNLS.ErrorMessage(MSGID.ANN_D_L51_L48_50_2);
                    }
                }
                // This check and the next one both need U to be nonzero. This one looks at L, and
                // the next one looks at A.
                if (!row.IsLine52Null()) {
                    if (row.Line52 != 0) {
                        if (row.IsLNull() || !row.L.Equals(global::A.FI.M(390))) return TaxEngineNLS.ErrorMessage(MSGID.ANN_D_L52_L51_1);
                    }
                }
                if (!row.IsLine52Null()) {
                    if (row.Line52 != 0) {
                        if (!row.IsLine46Null()) {
                            if (row.Line46.Equals(global::A.FI.M(390))) return TaxEngineNLS.ErrorMessage(MSGID.ANN_D_L52_L46);
                        }
                    }
                }
                if (!row.IsKKNull()) {
                    if ((row.KK.Equals(global::A.FI.M(390)) || row.KK.Equals(global::A.FI.M(467))) && (row.IsVNull() || row.V.Length == 0 || row.V.Equals(global::A.FI.M(11651)) || row.IsXKNull() || row.XK.Length == 0 || row.XK.Equals(global::A.FI.M(11651)))) return TaxEngineNLS.ErrorMessage(MSGID.ANN_D_L62_L61_L60);
                }
                return string.Empty;
            }
        }

        private void VL(XmlDocument document)
        {
            string rootPath = global::A.FI.M(20606);
            // Must run before MOK and before the loop: GOK decides which table, the original or
            // the blanked copy, is read when building the slips.
            QCNetfileDS.RelevesDataTable releves = GOK(DS.Releves) as QCNetfileDS.RelevesDataTable;
            MOK();
            XmlNode relevesNode = document.CreateElement(global::A.FI.M(20766));
            foreach (DataRow row in releves.Rows)
            {
                QCNetfileDS.RelevesRow releve = row as QCNetfileDS.RelevesRow;
                bool isEmpty = true;
                XmlNode valueNode = document.CreateElement(XmlElementName(releve.Q));
                string kind = releve.C;
                if (kind == global::A.FI.M(4184))
                {
                    double amount = 0;
                    // An M of -1 selects the EU read, which takes no index; any other M is passed
                    // on as an index.
                    if (releve.M == -1)
                    {
                        amount = GetMultiValue(releve._Table, releve.Col);
                    }
                    else
                    {
                        amount = GetValue(releve._Table, releve.Col, releve.M);
                    }
                    // Zero amounts are skipped, so no empty box is emitted for them.
                    if (!ZeroDol(amount))
                    {
                        isEmpty = false;
                        valueNode.InnerText = string.Format(global::A.FI.M(19397), amount);
                    }
                }
                else if (kind == global::A.FI.M(366))
                {
                    if (GetString(releve._Table, releve.Col, releve.M).StartsWith(global::A.FI.M(3044)))
                    {
                        isEmpty = false;
                        valueNode.InnerText = global::A.FI.M(366);
                    }
                }
                else if (kind == global::A.FI.M(6685))
                {
                    if (GetInt(releve._Table, releve.Col, releve.M) != 0)
                    {
                        isEmpty = false;
                        valueNode.InnerText = Convert.ToString(GetInt(releve._Table, releve.Col, releve.M));
                    }
                }
                else if (kind == global::A.FI.M(20781))
                {
                    string text = GetString(releve._Table, releve.Col, releve.M);
                    if (text.Length != 0)
                    {
                        isEmpty = false;
                        valueNode.InnerText = text;
                    }
                }
                // The container element is added under the document element only when the first
                // non-empty value is found, so a return with no slip values gets no empty
                // container.
                if (!isEmpty)
                {
                    string groupName = WOK(releve._Table);
                    string groupPath = rootPath + global::A.FI.M(8829) + groupName;
                    XmlNode groupNode = document.SelectSingleNode(groupPath);
                    if (groupNode == null)
                    {
                        // Adds the container only if the root path does not already resolve, so it
                        // is attached once at most.
                        if (document.SelectSingleNode(rootPath) == null)
                        {
                            XmlElement root = document.DocumentElement;
                            root.AppendChild(relevesNode);
                        }
                        groupNode = document.CreateElement(groupName);
                        relevesNode.AppendChild(groupNode);
                    }
                    // These two groups take values directly; every other group nests each value
                    // under a box element named by releve.D, and that box is reused when it
                    // already exists.
                    if (groupName.Equals(global::A.FI.M(20247)) || groupName.Equals(global::A.FI.M(20264)))
                    {
                        groupNode.AppendChild(valueNode);
                    }
                    else
                    {
                        XmlNode boxNode = document.SelectSingleNode(groupPath + global::A.FI.M(8829) + releve.D);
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
		/// Counts adult dependants: a birth date whose first four characters parse as a year, age
		/// from TaxEngineManager.TAX_YEAR minus that year of at least 18, and both name fields filled. Rows where
		/// NJ(CK) holds are skipped, and LZ uses the same filter.
		/// </summary>
		private int UZ
		{
			get
			{
				int count = 0;
				foreach (DataRow dataRow in VP.TP_A_C.Rows)
				{
					TaxQCDataRep.TP_A_CRow dependant = dataRow as TaxQCDataRep.TP_A_CRow;
					// Minus one marks an age that could not be worked out, for example a date that
					// is not eight characters long; such rows are never counted.
					int age = -1;
					if (!dependant.IsDobNull())
					{
						if (dependant.Dob.Length == 8)
						{
							int year = 0;
							if (int.TryParse(dependant.Dob.Substring(0, 4), out year))
							{
								// The age is by year only, so someone born 19960315 is 18 when
								// TaxEngineManager.TAX_YEAR is 2014, whatever the month.
								age = TaxEngineManager.TAX_YEAR - year;
							}
						}
					}
					if (!dependant.IsFnameNull())
					{
						if (!string.IsNullOrEmpty(dependant.Fname) && !dependant.IsLnameNull())
						{
							if (!string.IsNullOrEmpty(dependant.Lname) && age != -1 && age >= 18)
							{
								if (Zero(dependant.CK))
								{
									continue;
								}
								count++;
							}
						}
					}
				}
				return count;
			}
		}

		/// <summary>
		/// Writes one eligible-child entry per row counted by BZ.
		/// </summary>
		private void TZ(MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Enfant_admissible[] items)
		{
			int rowCount = base.engMgr.RowCount("TP_C_D_PERS_A_CHARGE");
			int index = 0;
			string content3Pos = "";
			string content4Pos = "";
			for (int i = 0; i < rowCount; i++)
			{
				string name = base.engMgr.GetString("TP_C_D_PERS_A_CHARGE", "NOM_PERS_CHARGE_5", i);
				MRQXML.lienParente relation = XL(base.GetString("TP_C_D_PERS_A_CHARGE", "ID_lien_de_parente_2_num", i));
				if (name.Trim().Length != 0)
				{
					if (relation == MRQXML.lienParente.Item1 || relation == MRQXML.lienParente.Item2)
					{
						MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Enfant_admissible entry = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Enfant_admissible();
						// FindChildNameFromFullName splits the name into the two refs; they are reused across rows, so
						// each row's values come only from this call.
						FindChildNameFromFullName(name, ref content3Pos, ref content4Pos);
						entry.C1A = relation;
						entry.C300 = content4Pos.Trim();
						entry.C3001 = content3Pos.Trim();
						double amount = GetValue("TP_C_D_PERS_A_CHARGE", "MNT_ENFANT_CHARGE_6", i);
						if (NzeroDol(amount))
						{
							entry = (AddNode(entry, "C302", amount) as MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Enfant_admissible);
						}
						items[index++] = entry;
					}
				}
			}
		}

        public bool RequireTP350_1 {
            get {
                return Nzero(YP.Line236);
            }
        }

        /// <summary>
        /// When ProcessingTableName does not match, the stored IK is returned unchanged and nothing in the row is
        /// recalculated.
        /// </summary>
        private double RZ() {
            TaxQCDataRep.TP752_0_0_6Row row = (TaxQCDataRep.TP752_0_0_6Row)VP.TP752_0_0_6.Rows[0];
            if (!ProcessingTableName.Equals(global::A.FI.M(18896))) return row.IK;
            row.O = 30.97;
            row.DK = 30.97;
            // Percentages above 100 and day counts above 365 are reset to 0, not capped at the
            // limit.
            if (row.R > 100) row.R = 0;
            if (row.U > 100) row.U = 0;
            if (row.CK > 365) row.CK = 0;
            if (row.AK > 365) row.AK = 0;
            // ZK is the remainder of R out of 100. For example, R = 40 gives ZK = 60.
            row.ZK = 100 - row.R;
            row.GK = row.ZK;
            // Annual amounts are turned into per-day amounts. For example, B = 36500 gives Q =
            // 100.
            row.Q = row.B / 365d;
            row.C = DolMultiply(row.Q, 0.80);
            row.D = DolMultiply(row.C, row.R / 100d);
            row.W = DolMultiply(row.O, row.R / 100d);
            row.A = row.M / 365d;
            row.S = DolMultiply(row.A, 0.80);
            row.L = row.N / 365d;
            row.V = DolMultiply(row.L, row.U / 100d);
            row.XK = DolMultiply(row.V, 0.80);
            row.KK = Sub(row.XK, row.D);
            row.BK = DolMultiply(row.KK, row.ZK / 100d);
            row.QK = Sub(row.BK, row.S);
            // RK is the per-day amount QK times the CK days, and it serves as the ceiling for IK
            // below.
            row.RK = row.QK * row.CK;
            row.FK = DolMultiply(row.DK, row.U / 100d);
            row.YK = row.D;
            // YK is the smaller of D and W.
            if (row.YK > row.W) row.YK = row.W;
            row.WK = Sub(row.FK, row.YK);
            row.MK = DolMultiply(row.GK, row.WK / 100d);
            row.EK = Sub(row.MK, row.S);
            row.AK = row.CK;
            row.HK = DolMultiply(row.EK, row.AK);
            row.IK = row.HK;
            // The result is HK, capped at RK.
            if (row.IK > row.RK) row.IK = row.RK;
            return row.IK;
        }

		/// <summary>
		/// Counts main-return dependants born at least 18 years before TaxEngineManager.TAX_YEAR, not flagged by WB,
		/// with TJ(KK) true and a matching adult row found through DOK.
		/// </summary>
		private int RL
		{
			get
			{
				int count = 0;
				foreach (DataRow dataRow in base.engMgr.DataCache.Dependant.Rows)
				{
					TaxDataRep.DependantRow dependant = dataRow as TaxDataRep.DependantRow;
					if (!dependant.IsdobNull())
					{
						if (dependant.dob.Length == 8)
						{
							// Convert.ToInt32 throws if the first four characters are not digits,
							// unlike the TryParse used in the other age checks.
							int birthYear = Convert.ToInt32(dependant.dob.Substring(0, 4));
							if (!dependant.IsdobNull())
							{
								if (dependant.dob.Length == 8 && TaxEngineManager.TAX_YEAR - birthYear >= 18)
								{
									if (!dependant.IsKKNull())
									{
										if (Nzero(dependant.KK))
										{
											if (DOK(dependant.fname, dependant.lname))
											{
												count++;
											}
										}
									}
								}
							}
						}
					}
				}
				return count;
			}
		}

        private void QL(XmlDocument document)
        {
            XmlNamespaceManager namespaces = new XmlNamespaceManager(document.NameTable);
            namespaces.AddNamespace(global::A.FI.M(8849), global::A.FI.M(20045));
            XmlNodeList nodes = document.SelectNodes(global::A.FI.M(20108), namespaces);
            foreach (XmlNode node in nodes)
            {
                // Pads each matched attribute on the left with '0' to at least four characters,
                // for example "7" becomes "0007"; values already four or more characters long stay
                // unchanged.
                node.Attributes[global::A.FI.M(20153)].InnerText = node.Attributes[global::A.FI.M(20153)].InnerText.PadLeft(4, '0');
            }
        }

        /// <summary>
        /// Fills the array passed in, starting at index 0, with one entry per qualifying adult
        /// dependant. The caller must size it to at least that count, or the write throws
        /// IndexOutOfRangeException; unused slots stay null.
        /// </summary>
        private void PL(TP1DDeclarationFormulaire_TP1DTP1D_Enfant_majeur[] children)
        {
            int index = 0;
            foreach (DataRow row in engMgr.DataCache.Dependant.Rows)
            {
                // The "as" cast gives null for a row of another type, and the next line would then
                // throw NullReferenceException, so every row of this table is expected to be a
                // KVB.
                TaxDataRep.DependantRow dependant = row as TaxDataRep.DependantRow;

                if (!dependant.IsdobNull() && dependant.dob.Length == 8)
                {
                    // The first four characters of the eight-character date are taken as the year,
                    // for example "19950314" gives 1995; only the year is compared, so the month
                    // and day do not count toward the age.
                    int birthYear = Convert.ToInt32(dependant.dob.Substring(0, 4));
                    // Age is worked out by year alone, for example 2014 - 1995 = 19, so a
                    // dependant counts as an adult from the start of the year they turn 18.
                    if (TaxEngineManager.TAX_YEAR - birthYear >= 18 && !dependant.IsKKNull() && Nzero(dependant.KK) && DOK(dependant.fname, dependant.lname))
                    {
                        TP1DDeclarationFormulaire_TP1DTP1D_Enfant_majeur child = new TP1DDeclarationFormulaire_TP1DTP1D_Enfant_majeur();
                        child.A23 = dependant.lname;
                        child.A24 = dependant.fname;
                        // The value is written only when it has exactly nine characters; any other
                        // length leaves the element unset instead of sending a malformed number.
                        if (!dependant.IsONull() && dependant.O.Length == 9)
                        {
                            child.A25 = dependant.O;
                        }
                        // Always true here, because the outer condition already required eight
                        // characters.
                        if (dependant.dob.Length == 8)
                        {
                            child.A26 = ToQCDate(dependant.dob);
                        }

                        child.A27 = XL(dependant.relat);

                        // The result is cast back with "as", so if AddNode returns another type, a
                        // null goes into the array.
                        child = AddNode((object)child, global::A.FI.M(20038), dependant.KK) as TP1DDeclarationFormulaire_TP1DTP1D_Enfant_majeur;
                        children[index++] = child;
                    }
                }
            }
        }

    private void MZ()
    {
        TaxDataRep.T2209Row row1 = engMgr.DataCache.T2209.Rows[rowId] as TaxDataRep.T2209Row;
        TaxQCDataRep.TP772Row row2 = VP.TP772.Rows[0] as TaxQCDataRep.TP772Row;
        row2.Q = YP.Line401;
        row2.C = YP.Line443;
        row2.D = row2.Q + row2.C + row2.R;
        row2.O = YP.Line399;
        row2.W = UP.Line13;
        row2.M = row2.O + row2.W;
        row2.A = Sub(row2.D, row2.M);
        row2.S = row2.A;
        row2.N = YP.Line275 + GetValue((DataTable) VP.TP_D276, global::A.FI.M(4650));
        row2.L = YP.Line290;
        row2.U = YP.Line292;
        row2.XK = row2.L + row2.U + row2.V;
        row2.KK = Sub(row2.N, row2.XK);
        row2.ZK = userNetFederalTax.AK;
        row2.EK = row1.W;
        row2.AK = row2.BK + row2.QK + row2.CK + row2.RK + row2.DK + row2.FK + row2.YK + row2.WK + row2.GK + row2.MK + row2.EK;
        row2.HK = Sub(row2.ZK, row2.AK);
        row2.IK = userNetFederalTax.HK;
        row2.NK = YP.Line292;
        row2.VK = row2.TK + row2.PK + row2.NK + row2.JK + row2.UK;
        row2.XZ = Sub(row2.IK, row2.VK);
        // The TJ(KK) check guards the division by KK, and NZ below uses the same guard.
        if (Nzero(row2.KK))
            row2.KZ = DolMultiply(row2.S, row2.XZ / row2.KK);
        else
            row2.KZ = 0.0;
        row2.BZ = row2.S;
        // BZ ends as the smallest of S, HK and KZ. JZ below is the smallest of SZ, NZ and LZ.
        if (row2.BZ > row2.HK)
            row2.BZ = row2.HK;
        if (row2.BZ > row2.KZ)
            row2.BZ = row2.KZ;
        row2.WZ = row2.CZ + row2.RZ + row2.DZ + row2.FZ + row2.OZ + row2.YZ;
        row2.GZ = Sub(row2.QZ, row2.WZ);
        row2.MZ = DolMultiply(row2.GZ, 0.45);
        row2.HZ = row2.EZ + row2.AZ;
        row2.SZ = row2.MZ + row2.HZ;
        row2.PZ = row2.IZ + row2.TZ;
        if (Nzero(row2.KK))
            row2.NZ = DolMultiply(row2.S, row2.PZ / row2.KK);
        else
            row2.NZ = 0.0;
        row2.LZ = Sub(row2.S, row2.BZ);
        row2.JZ = row2.SZ;
        if (row2.JZ > row2.NZ)
            row2.JZ = row2.NZ;
        if (row2.JZ > row2.LZ)
            row2.JZ = row2.LZ;
        row2.UZ = row2.JZ + row2.BZ;
        // UP.Line409 is written here and read by ProcessTP776_42, while this method reads UP.Line13, which ProcessTP776_42 writes.
        // Each result depends on which of the two ran last.
        UP.Line409 = row2.UZ;
        row2.VZ = Sub(row2.MZ, row2.JZ);
    }

		/// <summary>
		/// Counts minor children aged 18 or under by birth year, with both names filled, NJ(V)
		/// false and a name match through QOK. WL applies the same tests.
		/// </summary>
		private int ML
		{
			get
			{
				int count = 0;
				foreach (DataRow dataRow in VP.TP_A_A.Rows)
				{
					TaxQCDataRep.TP_A_ARow child = dataRow as TaxQCDataRep.TP_A_ARow;
					int age = -1;
					if (!child.IsDobNull())
					{
						if (child.Dob.Length == 8)
						{
							int year = 0;
							if (int.TryParse(child.Dob.Substring(0, 4), out year))
							{
								age = TaxEngineManager.TAX_YEAR - year;
							}
						}
					}
					if (!child.IsFnameNull())
					{
						if (!string.IsNullOrEmpty(child.Fname))
						{
							if (!child.IsLnameNull())
							{
								if (!string.IsNullOrEmpty(child.Lname) && age != -1 && age <= 18)
								{
									if (!Zero(child.V))
									{
										if (QOK(child.Fname, child.Lname))
										{
											count++;
										}
									}
								}
							}
						}
					}
				}
				return count;
			}
		}

		/// <summary>
		/// Writes one record per adult dependant counted by UZ. The amounts are listed in a fixed
		/// order and only when TJ holds, so the list length is counted first and then filled in the
		/// same order.
		/// </summary>
		private void LZ(MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_charge[] items)
		{
			int index = 0;
			foreach (DataRow dataRow in VP.TP_A_C.Rows)
			{
				TaxQCDataRep.TP_A_CRow dependant = dataRow as TaxQCDataRep.TP_A_CRow;
				int age = -1;
				if (!dependant.IsDobNull())
				{
					if (dependant.Dob.Length == 8)
					{
						int year = 0;
						if (int.TryParse(dependant.Dob.Substring(0, 4), out year))
						{
							age = TaxEngineManager.TAX_YEAR - year;
						}
					}
				}
				if (!dependant.IsFnameNull())
				{
					if (!string.IsNullOrEmpty(dependant.Fname))
					{
						if (!dependant.IsLnameNull())
						{
							if (!string.IsNullOrEmpty(dependant.Lname) && age != -1 && age >= 18)
							{
								if (Zero(dependant.CK))
								{
									continue;
								}
								MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_charge entry = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_charge();
								entry.A31 = dependant.Lname;
								entry.A32 = dependant.Fname;
								if (dependant.M != 0)
								{
									entry.A33 = Convert.ToString(dependant.M);
								}
								if (dependant.Dob.Length == 8)
								{
									entry.A34 = ToQCDate(dependant.Dob);
								}
								entry.A35 = XL(dependant.S);
								int amountCount = 0;
								if (Nzero(dependant.L))
								{
									amountCount++;
								}
								if (Nzero(dependant.V))
								{
									amountCount++;
								}
								if (Nzero(dependant.XK))
								{
									amountCount++;
								}
								if (Nzero(dependant.ZK))
								{
									amountCount++;
								}
								if (Nzero(dependant.QK))
								{
									amountCount++;
								}
								if (Nzero(dependant.CK))
								{
									amountCount++;
								}
								// The array is sized from the first pass; the second pass below
								// must test the same fields in the same order.
								entry.Montant_autre_personne_charge = new object[amountCount];
								amountCount = 0;
								if (Nzero(dependant.L))
								{
									MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA40 line40 = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA40();
									line40.ligne = "25.1";
									// The "#.00" format gives no leading zero below one, so 0.5
									// becomes ".50" and 1234.5 becomes "1234.50".
									line40.Value = string.Format("{0:#.00}", dependant.L);
									entry.Montant_autre_personne_charge[amountCount++] = line40;
								}
								if (Nzero(dependant.V))
								{
									MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA42 line42 = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA42();
									line42.ligne = "25.1";
									line42.Value = string.Format("{0:#.00}", dependant.V);
									entry.Montant_autre_personne_charge[amountCount++] = line42;
								}
								if (Nzero(dependant.XK))
								{
									MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA44 line44 = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA44();
									line44.ligne = "25.1";
									line44.Value = string.Format("{0:#.00}", dependant.XK);
									entry.Montant_autre_personne_charge[amountCount++] = line44;
								}
								if (Nzero(dependant.ZK))
								{
									MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA48 line48 = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA48();
									line48.ligne = "25.1";
									line48.Value = string.Format("{0:#.00}", dependant.ZK);
									entry.Montant_autre_personne_charge[amountCount++] = line48;
								}
								if (Nzero(dependant.QK))
								{
									MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA52 line52 = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA52();
									line52.ligne = "25.1";
									line52.Value = string.Format("{0:#.00}", (decimal)dependant.QK);
									entry.Montant_autre_personne_charge[amountCount++] = line52;
								}
								if (Nzero(dependant.CK))
								{
									MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA54 line54 = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA54();
									line54.ligne = "25.1";
									line54.Value = string.Format("{0:#.00}", (decimal)dependant.CK);
									entry.Montant_autre_personne_charge[amountCount++] = line54;
								}
								items[index++] = entry;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds up to two caregiver records, one for each set of PD fields. A record is added
		/// only when at least one housing field was set; name, number and birth date alone are not
		/// enough.
		/// </summary>
		private void KZ(MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturel[] items)
		{
			int index = 0;
			bool hasData = false;
			if (!GP.IsL10_1Null())
			{
				if (GP.L10_1.Length != 0)
				{
					MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturel caregiver = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturel();
					caregiver.H10 = GP.L10_1;
					if (!GP.IsL12_1Null())
					{
						if (GP.L12_1.Length != 0)
						{
							caregiver.H12 = GP.L12_1;
						}
					}
					if (!GP.IsYKNull())
					{
						if (GP.YK.Length != 0)
						{
							caregiver.H8 = XL(GP.YK);
						}
					}
					if (GP.MK != 0)
					{
						caregiver.H14 = Convert.ToString(GP.MK);
					}
					if (!GP.IsL18_1Null())
					{
						if (GP.L18_1.Length == 8)
						{
							caregiver.H18 = ToQCDate(GP.L18_1);
						}
					}
					// The housing sub-record is always created; hasData tracks whether any of its
					// fields was filled, and that alone decides whether the caregiver is kept.
					caregiver.Proche_heberge = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge();
					if (GP.L24N_1 != 0)
					{
						// The count is cast to ushort, and the matching Specified flag must be set
						// or the value is left out.
						caregiver.Proche_heberge.H24 = (ushort)GP.L24N_1;
						caregiver.Proche_heberge.H24Specified = true;
						hasData = true;
					}
					if (GP.L26N_1 != 0)
					{
						caregiver.Proche_heberge.H26 = (ushort)GP.L26N_1;
						caregiver.Proche_heberge.H26Specified = true;
						hasData = true;
					}
					if (GP.L28N_1 != 0)
					{
						caregiver.Proche_heberge.H28 = (ushort)GP.L28N_1;
						caregiver.Proche_heberge.H28Specified = true;
						hasData = true;
					}
					if (IsChecked(GP, "LIBRE_PROCHE"))
					{
						caregiver.Proche_heberge.H40 = "1";
						hasData = true;
					}
					if (NzeroDol(GP.UZ))
					{
						// AddNode returns the record with the amount set under the given field name,
						// so the result replaces Proche_heberge before the Specified flag is set
						// on it.
						caregiver.Proche_heberge = (AddNode(caregiver.Proche_heberge, "H42", GP.UZ) as MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge);
						caregiver.Proche_heberge.H42Specified = true;
						hasData = true;
					}
					if (NzeroDol(GP.Line44_1))
					{
						caregiver.Proche_heberge = (AddNode(caregiver.Proche_heberge, "H44", GP.Line44_1) as MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge);
						caregiver.Proche_heberge.H44Specified = true;
						hasData = true;
					}
					if (NzeroDol(GP.Line46_1))
					{
						caregiver.Proche_heberge = (AddNode(caregiver.Proche_heberge, "H46", GP.Line46_1) as MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge);
						caregiver.Proche_heberge.H46Specified = true;
						hasData = true;
					}
					if (NzeroDol(GP.Line47_1))
					{
						caregiver.Proche_heberge = (AddNode(caregiver.Proche_heberge, "H47", GP.Line47_1) as MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge);
						caregiver.Proche_heberge.H47Specified = true;
						hasData = true;
					}
					if (NzeroDol(GP.Line49_1))
					{
						caregiver.Proche_heberge = (AddNode(caregiver.Proche_heberge, "H49", GP.Line49_1) as MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge);
						caregiver.Proche_heberge.H49Specified = true;
						hasData = true;
					}
					if (NzeroDol(GP.CB))
					{
						caregiver.Proche_heberge = (AddNode(caregiver.Proche_heberge, "H50", GP.CB) as MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge);
						caregiver.Proche_heberge.H50Specified = true;
						hasData = true;
					}
					if (NzeroDol(GP.Line52_1))
					{
						caregiver.Proche_heberge = (AddNode(caregiver.Proche_heberge, "H52", GP.Line52_1) as MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge);
						caregiver.Proche_heberge.H52Specified = true;
						hasData = true;
					}
					if (hasData)
					{
						items[index++] = caregiver;
					}
				}
			}
			// Reset so the second caregiver is judged only on its own housing fields.
			hasData = false;
			if (!GP.IsL10_2Null())
			{
				if (GP.L10_2.Length != 0)
				{
					MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturel caregiver2 = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturel();
					caregiver2.H10 = GP.L10_2;
					if (!GP.IsL12_2Null())
					{
						if (GP.BZ.Length != 0)
						{
							caregiver2.H12 = GP.BZ;
						}
					}
					if (!GP.IsXZNull())
					{
						if (GP.XZ.Length != 0)
						{
							caregiver2.H8 = XL(GP.XZ);
						}
					}
					if (GP.QZ != 0)
					{
						caregiver2.H14 = Convert.ToString(GP.QZ);
					}
					if (!GP.IsL18_2Null())
					{
						if (GP.L18_2.Length == 8)
						{
							caregiver2.H18 = ToQCDate(GP.L18_2);
						}
					}
					caregiver2.Proche_heberge = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge();
					if (GP.L24N_2 != 0)
					{
						caregiver2.Proche_heberge.H24 = (ushort)GP.L24N_2;
						caregiver2.Proche_heberge.H24Specified = true;
						hasData = true;
					}
					if (GP.L26N_2 != 0)
					{
						caregiver2.Proche_heberge.H26 = (ushort)GP.L26N_2;
						caregiver2.Proche_heberge.H26Specified = true;
						hasData = true;
					}
					if (GP.L28N_2 != 0)
					{
						caregiver2.Proche_heberge.H28 = (ushort)GP.L28N_2;
						caregiver2.Proche_heberge.H28Specified = true;
						hasData = true;
					}
					if (IsChecked(GP, "LIBRE_PROCHE2"))
					{
						caregiver2.Proche_heberge.H40 = "1";
						hasData = true;
					}
					if (NzeroDol(GP.Line42_2))
					{
						caregiver2.Proche_heberge = (AddNode(caregiver2.Proche_heberge, "H42", GP.Line42_2) as MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge);
						caregiver2.Proche_heberge.H42Specified = true;
						hasData = true;
					}
					if (NzeroDol(GP.Line44_2))
					{
						caregiver2.Proche_heberge = (AddNode(caregiver2.Proche_heberge, "H44", GP.Line44_2) as MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge);
						caregiver2.Proche_heberge.H44Specified = true;
						hasData = true;
					}
					if (NzeroDol(GP.Line46_2))
					{
						caregiver2.Proche_heberge = (AddNode(caregiver2.Proche_heberge, "H46", GP.Line46_2) as MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge);
						caregiver2.Proche_heberge.H46Specified = true;
						hasData = true;
					}
					if (NzeroDol(GP.Line47_2))
					{
						caregiver2.Proche_heberge = (AddNode(caregiver2.Proche_heberge, "H47", GP.Line47_2) as MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge);
						caregiver2.Proche_heberge.H47Specified = true;
						hasData = true;
					}
					if (NzeroDol(GP.Line49_2))
					{
						caregiver2.Proche_heberge = (AddNode(caregiver2.Proche_heberge, "H49", GP.Line49_2) as MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge);
						caregiver2.Proche_heberge.H49Specified = true;
						hasData = true;
					}
					if (NzeroDol(GP.TB))
					{
						caregiver2.Proche_heberge = (AddNode(caregiver2.Proche_heberge, "H50", GP.TB) as MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge);
						caregiver2.Proche_heberge.H50Specified = true;
						hasData = true;
					}
					if (NzeroDol(GP.Line52_2))
					{
						caregiver2.Proche_heberge = (AddNode(caregiver2.Proche_heberge, "H52", GP.Line52_2) as MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge);
						caregiver2.Proche_heberge.H52Specified = true;
						hasData = true;
					}
					if (hasData)
					{
						items[index++] = caregiver2;
					}
				}
			}
		}

        /// <summary>
        /// Works through a fixed chain: each value is built from ones set just above it, so
        /// reordering these steps would feed earlier results into later ones. It writes summary.ZK
        /// and YP.Line287_1; calc.O, V, XK, ZK, BK, YK, WK, EK and AK are read as already stored, not set
        /// here.
        /// </summary>
        private void IZ() {
            TaxQCDataRep.TP965_55Row calc = (TaxQCDataRep.TP965_55Row)VP.TP965_55.Rows[0];
            TaxQCDataRep.TP_D154Row summary = (TaxQCDataRep.TP_D154Row)VP.TP_D154.Rows[0];
            calc.B = YP.Line275;
            calc.Q = YP.Line292;
            calc.C = YP.Line148;
            calc.R = calc.Q + calc.C;
            calc.D = Sub(calc.B, calc.R);
            calc.W = GetMultiValue(VP.RL7, global::A.FI.M(4925));
            calc.M = GetMultiValue(VP.RL7, global::A.FI.M(14087));
            calc.A = calc.O + calc.W + calc.M;
            calc.S = GetMultiValue(VP.RL7, global::A.FI.M(14098));
            calc.N = Sub(calc.A, calc.S);
            // L and FK, set further down, come from the same EU call, so they always hold the same
            // value when this method ends.
            calc.L = GetMultiValue(VP.RL7, global::A.FI.M(15212));
            calc.U = calc.S + calc.L;
            calc.KK = Sub(calc.V, calc.XK);
            calc.QK = calc.L + calc.ZK + calc.BK;
            calc.CK = Sub(calc.N, calc.QK);
            calc.RK = Sub(calc.KK, calc.CK);
            calc.DK = calc.RK;
            // DK is RK capped at U, and that capped figure is what summary.ZK receives.
            if (calc.DK > calc.U) calc.DK = calc.U;
            summary.Line14 = calc.DK;
            calc.FK = GetMultiValue(VP.RL7, global::A.FI.M(15212));
            calc.GK = calc.FK + calc.YK + calc.WK;
            calc.MK = Sub(calc.N, calc.GK);
            calc.HK = calc.EK + calc.AK;
            calc.IK = Sub(calc.MK, calc.HK);
            // TK is 10% of D. For example, D = 5000 gives TK = 500.
            calc.TK = calc.D * 0.1;
            calc.PK = calc.W;
            // PK starts as W and is lowered to whichever is smaller, IK or TK, so YP.Line287_1 never
            // exceeds either one.
            if (calc.PK > calc.IK) calc.PK = calc.IK;
            if (calc.PK > calc.TK) calc.PK = calc.TK;
            YP.Line287_1 = calc.PK;
        }

		/// <summary>
		/// Fills the former-spouse records, keeping the same row filter as YZ so the array sized
		/// from YZ is filled exactly; a row kept by one and not the other would overflow or leave
		/// null slots.
		/// </summary>
		private void FZ(MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_ExConjoint[] items)
		{
			int index = 0;
			int rowCount = base.engMgr.RowCount("TP_C_A_IDENT_DON");
			for (int i = 0; i < rowCount; i++)
			{
				string name = base.engMgr.GetString("TP_C_A_IDENT_DON", "NOM_ASSURE_DON", i);
				double amount = GetValue("TP_C_A_IDENT_DON", "DON", i);
				if (name.Trim().Length != 0)
				{
					if (NzeroDol(amount))
					{
						MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_ExConjoint entry = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_ExConjoint();
						entry.TP241T = base.engMgr.GetString("TP_C_A_IDENT_DON", "NAS_ASSURE_DON", i);
						entry.TP2411T = name;
						int birthDate = GetInt("TP_C_A_IDENT_DON", "DATE_NAIS_ASSURE_DON_num", i);
						if (birthDate != 0)
						{
							string dateText = Convert.ToString(birthDate);
							if (dateText.Length == 8)
							{
								if (dateText.StartsWith("1") || dateText.StartsWith("8"))
								{
									// An eight-digit date beginning with 1 or 8 is formatted
									// through ToQCDate; other eight-digit values and other lengths
									// pass through unchanged.
									dateText = ToQCDate(dateText);
								}
							}
							entry.TP224 = dateText;
						}
						// Always true here, since the row was already kept only when PJ(amount)
						// held; the amount is written under the schema field name TP245 through
						// AddNode.
						if (NzeroDol(amount))
						{
							entry = (AddNode(entry, "TP245", amount) as MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_ExConjoint);
						}
						items[index++] = entry;
					}
				}
			}
		}

        private void FL(TP1DDeclarationFormulaire_TP1D declaration, NetfileProgress tracker)
        {
            // Sized to the total slot count of the three loops, so every enabled record fits.
            object[] blocks = new object[6 + 18 + TaxFormT776Processor.T776COUNT];
            int count = 0;
            // Numbering is shared across all the loops and starts at 1, so the order of the loops
            // sets each block's number; a byte wraps back to 0 after 255.
            byte number = 1;
            // Slots 18 to 23 of this source hold the federal records, while slots 0 to 17 of the
            // same source are read later as another record type.
            for (int slot = 18; slot < 24; slot++)
            {
                TaxFormT2124Processor federalRecord = engMgr.GetProcessor(global::A.FI.M(40), slot) as TaxFormT2124Processor;
                if (federalRecord != null)
                {
                    if (federalRecord.HasSFDRecords)
                    {
                        TP1DDeclarationFormulaire_TP1DFederales federalBlock = new TP1DDeclarationFormulaire_TP1DFederales();
                        blocks[count++] = federalBlock;
                        federalRecord.GenerateQCXMLNetfileSFD(federalBlock, number++);
                        tracker.NewStep();
                    }
                }
            }
            // Slots 0 to 5 of the farm-income table would come next; the readable
            // engine has no farm-income processor and the manager builds none for that table, so
            // those slots add no block here.
            for (int slot = 0; slot < 18; slot++)
            {
                TP80Processor tp80Record = engMgr.GetProcessor(global::A.FI.M(40), slot) as TP80Processor;
                if (tp80Record != null && tp80Record.HasSFDRecords)
                {
                    TP1DDeclarationFormulaire_TP1DTP_80 tp80Block = new TP1DDeclarationFormulaire_TP1DTP_80();
                    // This branch stores the object returned by RSK, while the first two loops
                    // store the block they created.
                    blocks[count++] = tp80Block = tp80Record.GenerateQCXMLNetfileSFD(tp80Block, number++);
                    tracker.NewStep();
                }
            }
            for (int slot = 0; slot < TaxFormT776Processor.T776COUNT; slot++)
            {
                TP128Processor tp128Record = engMgr.GetProcessor(global::A.FI.M(20955), slot) as TP128Processor;
                if (tp128Record != null)
                {
                    if (tp128Record.HasSFDRecords)
                    {
                        TP1DDeclarationFormulaire_TP1DTP_128 tp128Block = new TP1DDeclarationFormulaire_TP1DTP_128();
                        blocks[count++] = tp128Record.GenerateQCXMLNetfileSFD(tp128Block, number++);
                        tracker.NewStep();
                    }
                }
            }
            // The result is assigned only when at least one block was made, so with none the
            // declaration keeps its earlier value.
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
		/// Counts the caregiver slots that have a name, at most two. KZ may write fewer entries
		/// than this, since it skips a slot whose housing details are all empty, so trailing array
		/// slots can stay null.
		/// </summary>
		private int EZ
		{
			get
			{
				int count = 0;
				if (!GP.IsL10_1Null())
				{
					if (GP.L10_1.Length != 0)
					{
						count++;
					}
				}
				if (!GP.IsL10_2Null())
				{
					if (GP.L10_2.Length != 0)
					{
						count++;
					}
				}
				return count;
			}
		}

        /// <summary>
        /// Clears credit choices that conflict with the filer's amounts. Each check reads the
        /// current value again, so the order of the blocks matters and a later block sees what an
        /// earlier one cleared.
        /// </summary>
        public void ClearT691_1_Fields()
        {
            if (NzeroDol(userNetIncome.QK) || NzeroDol(userNetIncome.MK))
            {
                if (GetValue(global::A.FI.M(4630), global::A.FI.M(1929)) == 1)
                {
                    SetValue(global::A.FI.M(4630), global::A.FI.M(1929), 0);
                }
                if (GetValue(global::A.FI.M(4630), global::A.FI.M(5952)) == 1)
                {
                    SetValue(global::A.FI.M(4630), global::A.FI.M(5952), 0);
                }
            }
            // Runs after the first block, so a choice already cleared there is not tested again;
            // the checks only ever turn a set choice off and never set one.
            if (GetValue(global::A.FI.M(4630), global::A.FI.M(5952)) == 1)
            {
                if (NzeroDol(userNetIncome.DK))
                {
                    SetValue(global::A.FI.M(4630), global::A.FI.M(5952), 0);
                }
            }
            if (GetValue(global::A.FI.M(4630), global::A.FI.M(5952)) == 1)
            {
                // The casts to int drop fractions before the sum, so a combined amount below one
                // whole unit counts as zero and keeps the choice set.
                if ((int)userNetIncome.DK + (int)userNetIncome.MK - (int)userNetIncome.VK > 0.0)
                {
                    SetValue(global::A.FI.M(4630), global::A.FI.M(5952), 0);
                }
            }
            if (ZeroDol(GetValue(global::A.FI.M(4630), global::A.FI.M(5560))))
            {
                if (GetValue(global::A.FI.M(4630), global::A.FI.M(1929)) == 1)
                {
                    // The fractional part is dropped here as well, so only a difference of one
                    // whole unit or more clears the choice.
                    if ((int)userNetIncome.MK - (int)userNetIncome.VK > 0.0)
                    {
                        SetValue(global::A.FI.M(4630), global::A.FI.M(1929), 0);
                    }
                }
            }
        }

		/// <summary>
		/// Returns zero when RequireSC is false; otherwise counts dependant rows with a non-blank name
		/// whose relationship maps to Item1 or Item2, the same test TZ uses to write entries.
		/// </summary>
		private int BZ
		{
			get
			{
				if (!RequireSC)
				{
					return 0;
				}
				int count = 0;
				int rowCount = base.engMgr.RowCount("TP_C_D_PERS_A_CHARGE");
				for (int i = 0; i < rowCount; i++)
				{
					string name = base.engMgr.GetString("TP_C_D_PERS_A_CHARGE", "NOM_PERS_CHARGE_5", i);
					MRQXML.lienParente relation = XL(base.GetString("TP_C_D_PERS_A_CHARGE", "ID_lien_de_parente_2_num", i));
					if (name.Trim().Length != 0)
					{
						if (relation == MRQXML.lienParente.Item1 || relation == MRQXML.lienParente.Item2)
						{
							count++;
						}
					}
				}
				return count;
			}
		}

		/// <summary>
		/// Writes one childcare entry per row counted by XZ; the two filters must stay identical
		/// or the array index runs past the end or leaves gaps.
		/// </summary>
		private void AZ(MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Enfant_frais_garde[] items)
		{
			string name = "";
			int index = 0;
			int rowCount = base.engMgr.RowCount("TP_C_4_RPE_PERS_A_CHARGE");
			for (int i = 0; i < rowCount; i++)
			{
				name = base.engMgr.GetString("TP_C_4_RPE_PERS_A_CHARGE", "NOM_ENFANT_5", i);
				string socialNumber = base.engMgr.GetString("TP_C_4_RPE_PERS_A_CHARGE", "NAS_ENFANT_5", i);
				double amount = GetValue("TP_C_4_RPE_PERS_A_CHARGE", "MNT_FRAIS_GARDE_6", i);
				if (name.Trim().Length != 0)
				{
					if (NzeroDol(amount))
					{
						MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Enfant_frais_garde entry = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Enfant_frais_garde();
						entry.C291 = name.Trim();
						string birthDate = base.engMgr.GetString("TP_C_4_RPE_PERS_A_CHARGE", "date_naiss_enf_5", i);
						// Only an eight-character birth date is formatted through FXK; any other
						// length leaves C30 unset.
						if (birthDate.Length == 8)
						{
							entry.C30 = ToQCDate(birthDate);
						}
						ulong certificateNumber = 0uL;
						string certificateText = base.engMgr.GetString("TP_C_4_RPE_PERS_A_CHARGE", "NO_ATTESTATION_GARDE_COPIE_7", i);
						// Spaces and hyphens are stripped so a certificate number typed as "123
						// 456-789" still parses as 123456789.
						certificateText = certificateText.Replace(" ", "");
						certificateText = certificateText.Replace("-", "");
						// A number that fails to parse, or parses to zero, leaves C302 unset and
						// C302Specified false, so the field is left out of the record.
						if (ulong.TryParse(certificateText, out certificateNumber) && certificateNumber > 0)
						{
							entry.C302 = certificateNumber;
							entry.C302Specified = true;
						}
						if (NzeroDol(amount))
						{
							entry = (AddNode(entry, "C31", amount) as MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Enfant_frais_garde);
						}
						items[index++] = entry;
					}
				}
			}
		}

        private void PZ() {
            TaxQCDataRep.TP_SDRow row = (TaxQCDataRep.TP_SDRow)VP.TP_SD.Rows[0];
            // O is stamped with the current time when it is flagged, or when its length is not 8
            // and the case applies. OYK reads dates of this kind as 8-character strings.
            if (row.IsONull() || (row.O.Length != 8 && IsChecked(row, global::A.FI.M(12088)))) row.O = DateTime.Now.ToString(global::A.FI.M(274));
        }

        private void QZ() {
            TaxDataRep.RL1Row summary = (TaxDataRep.RL1Row)engMgr.DataCache.RL1.Rows[0];
            TaxQCDataRep.TP350_1Row row = (TaxQCDataRep.TP350_1Row)VP.TP350_1.Rows[0];
            // Days and amounts are recalculated only for these three ProcessingTableName values. For any other
            // value, RK and the fields before it keep their stored values.
            if (ProcessingTableName.Equals(global::A.FI.M(18919)) || ProcessingTableName.Equals(global::A.FI.M(4639)) || ProcessingTableName.Equals(global::A.FI.M(18934))) {
                if (!IsChecked(row, global::A.FI.M(18951))) {
                    // engMgr.EnableInMemDbNotification is forced to true for the duration of YYK and then restored to its
                    // previous value.
                    bool saved = engMgr.EnableInMemDbNotification;
                    engMgr.EnableInMemDbNotification = true;
                    YYK(row);
                    engMgr.EnableInMemDbNotification = saved;
                }
                else OYK(row);
                // EB is capped at 100.
                row.EB = DolMultiply((row.O + row.M) / 365d, 100d);
                if (row.EB > 100) row.EB = 100;
                // Each day count is multiplied by 8.25. The second group is then halved, for
                // example 10 days give 82.5, which becomes 41.25.
                row.W = row.O * 8.25;
                row.A = row.M * 8.25;
                row.S = row.W + row.A;
                row.L = Sub(row.S, row.N);
                row.V = row.U * 8.25;
                row.KK = row.XK * 8.25;
                row.ZK = row.V + row.KK;
                row.BK = row.ZK * 0.5;
                row.CK = Sub(row.BK, row.QK);
                row.RK = row.L + row.CK;
            }
            row.DK = YP.Line275;
            row.FK = DolMultiply(row.DK, 0.2);
            row.YK = row.FK;
            // YK is the smaller of FK and RK.
            if (row.YK > row.RK) row.YK = row.RK;
            // Both summary totals are reset here, so the four amounts below are counted only once
            // each time this runs.
            summary.HK = 0;
            summary.IK = 0;
            // Each of the four blocks follows the same rule. One column of the pair is set to 0,
            // and the other receives the amount capped by two limits. That amount is then added to
            // summary.IK or summary.HK according to a second flag.
            if (IsChecked(row, global::A.FI.M(18958))) {
                row.FZ = 0;
                row.GZ = row.PK;
                if (row.GZ > row.VK) row.GZ = row.VK;
                if (row.GZ > row.QZ) row.GZ = row.QZ;
                if (IsChecked(row, global::A.FI.M(18969)))
                    summary.IK += row.GZ;
                else
                    summary.HK += row.GZ;
            }
            else {
                row.GZ = 0;
                row.FZ = row.PK;
                if (row.FZ > row.VK) row.FZ = row.VK;
                if (row.FZ > row.QZ) row.FZ = row.QZ;
                if (IsChecked(row, global::A.FI.M(18969)))
                    summary.IK += row.FZ;
                else
                    summary.HK += row.FZ;
            }
            if (IsChecked(row, global::A.FI.M(18976))) {
                row.YZ = 0;
                row.MZ = row.NK;
                if (row.MZ > row.XZ) row.MZ = row.XZ;
                if (row.MZ > row.CZ) row.MZ = row.CZ;
                if (IsChecked(row, global::A.FI.M(18987)))
                    summary.IK += row.MZ;
                else
                    summary.HK += row.MZ;
            }
            else {
                row.MZ = 0;
                row.YZ = row.NK;
                if (row.YZ > row.XZ) row.YZ = row.XZ;
                if (row.YZ > row.CZ) row.YZ = row.CZ;
                if (IsChecked(row, global::A.FI.M(18987)))
                    summary.IK += row.YZ;
                else
                    summary.HK += row.YZ;
            }
            if (IsChecked(row, global::A.FI.M(18994))) {
                row.OZ = 0;
                row.EZ = row.JK;
                if (row.EZ > row.KZ) row.EZ = row.KZ;
                if (row.EZ > row.RZ) row.EZ = row.RZ;
                if (IsChecked(row, global::A.FI.M(19005)))
                    summary.IK += row.EZ;
                else
                    summary.HK += row.EZ;
            }
            else {
                row.EZ = 0;
                row.OZ = row.JK;
                if (row.OZ > row.KZ) row.OZ = row.KZ;
                if (row.OZ > row.RZ) row.OZ = row.RZ;
                if (IsChecked(row, global::A.FI.M(19005)))
                    summary.IK += row.OZ;
                else
                    summary.HK += row.OZ;
            }
            if (IsChecked(row, global::A.FI.M(19012))) {
                row.WZ = 0;
                row.AZ = row.UK;
                if (row.AZ > row.BZ) row.AZ = row.BZ;
                if (row.AZ > row.DZ) row.AZ = row.DZ;
                if (IsChecked(row, global::A.FI.M(19023)))
                    summary.IK += row.AZ;
                else
                    summary.HK += row.AZ;
            }
            else {
                row.AZ = 0;
                row.WZ = row.UK;
                if (row.WZ > row.BZ) row.WZ = row.BZ;
                if (row.WZ > row.DZ) row.WZ = row.DZ;
                if (IsChecked(row, global::A.FI.M(19023)))
                    summary.IK += row.WZ;
                else
                    summary.HK += row.WZ;
            }
            row.LZ = row.YK;
            row.PZ = row.FZ + row.YZ + row.OZ + row.WZ;
            row.NZ = row.GZ + row.MZ + row.EZ + row.AZ;
            row.JZ = row.PZ;
            row.UZ = row.NZ;
            // Only the NZ-side sum goes through LU with 0.5. The PZ side and LZ are added in as
            // they are.
            row.VZ = DolMultiply(row.UZ, 0.5);
            row.XB = row.VZ + row.JZ + row.LZ;
            YP.Line236 = row.XB;
        }

        public bool RequireTP752_0_0_6 {
            get {
                TaxQCDataRep.TP752_0_0_6Row row = (TaxQCDataRep.TP752_0_0_6Row)VP.TP752_0_0_6.Rows[0];
                return Nzero(row.IK);
            }
        }

    public bool RequireTP965_32
    {
        get
        {
            TaxQCDataRep.TP965_32Row row = VP.TP965_32.Rows[0] as TaxQCDataRep.TP965_32Row;
            return Nzero(row.XK) || Nzero(row.FK) || Nzero(row.YK) || Nzero(row.WK) || Nzero(row.GK) || Nzero(row.MK);
        }
    }

    public bool RequireTP965_55
    {
        get
        {
            TaxQCDataRep.TP_D154Row row = VP.TP_D154.Rows[0] as TaxQCDataRep.TP_D154Row;
            return Nzero(row.Line14) || Nzero(YP.Line287_1);
        }
    }

		/// <summary>
		/// True when a minor-child row with both names filled has this exact last name and first
		/// name; the comparison is ordinal and case-sensitive, with no trimming.
		/// </summary>
		private bool QOK(string name, string firstName)
		{
			foreach (DataRow dataRow in VP.TP_A_A.Rows)
			{
				TaxQCDataRep.TP_A_ARow child = dataRow as TaxQCDataRep.TP_A_ARow;
				if (!child.IsFnameNull())
				{
					if (!string.IsNullOrEmpty(child.Fname))
					{
						if (!child.IsLnameNull())
						{
							if (!string.IsNullOrEmpty(child.Lname))
							{
								if (name.Equals(child.Fname))
								{
									if (firstName.Equals(child.Lname))
									{
										return true;
									}
								}
							}
						}
					}
				}
			}
			return false;
		}

        /// <summary>
        /// Maps a source table name to the name of its group element; two pairs of table names
        /// share a group. An unknown name gives an empty string.
        /// </summary>
        private string WOK(string tableName)
        {
            if (tableName == global::A.FI.M(4907) || tableName == global::A.FI.M(1068))
            {
                return global::A.FI.M(20202);
            }
            if (tableName == global::A.FI.M(5506) || tableName == global::A.FI.M(20179))
            {
                return global::A.FI.M(20217);
            }
            if (tableName == global::A.FI.M(20186))
            {
                return global::A.FI.M(20232);
            }
            if (tableName == global::A.FI.M(20193))
            {
                return global::A.FI.M(20247);
            }
            if (tableName == global::A.FI.M(13925))
            {
                return global::A.FI.M(20264);
            }
            return "";
        }

        /// <summary>
        /// When YP.Line154 is positive, the table is returned as it is and shared with the caller.
        /// Otherwise the rows matched by the filter are blanked on a copy, so the source table is
        /// never changed.
        /// </summary>
        private DataTable GOK(QCNetfileDS.RelevesDataTable releves)
        {
            // This throws if the table has no rows, even though the value read is not used.
            DataRow firstRow = VP.TP_E.Rows[0];
            if (YP.Line154 > 0.0)
            {
                return releves;
            }

            DataTable copy = releves.Copy();
            DataRow[] rows = copy.Select(global::A.FI.M(23131));
            foreach (DataRow row in rows)
            {
                QCNetfileDS.RelevesRow releve = (QCNetfileDS.RelevesRow)row;
                releve._Table = string.Empty;
                releve.Col = string.Empty;
            }
            // Commits the blanked fields on the copy so they are read as current values without
            // pending changes.
            copy.AcceptChanges();

            return copy;
        }

        /// <summary>
        /// Loops to the larger of the two row counts, so indexes past the end of the shorter table
        /// throw; the empty catch swallows that and any other error for that row and moves on to
        /// the next index.
        /// </summary>
        private void MOK()
        {
            DataTable sourceTable = engMgr.FindTable(global::A.FI.M(1068));
            DataTable targetTable = engMgr.FindTable(global::A.FI.M(4907));
            if (sourceTable == null || targetTable == null)
            {
                return;
            }
            int count = sourceTable.Rows.Count;
            if (count < targetTable.Rows.Count)
            {
                count = targetTable.Rows.Count;
            }
            for (int i = 0; i < count; i++)
            {
                try
                {
                    if (ProvSymbol.Equals(global::A.FI.M(1097))
                        || ProvicialSymbol(sourceTable.Rows[i][global::A.FI.M(5166)].ToString()).Equals(global::A.FI.M(1097)))
                    {
                        double baseAmount = 0;
                        // When the value is null, the result column is written as 0 instead of
                        // being left empty.
                        if (!targetTable.Rows[i].IsNull(targetTable.Columns[global::A.FI.M(4925)]))
                            engMgr.SetData(global::A.FI.M(4907), global::A.FI.M(20593), i, Sub((double)targetTable.Rows[i][global::A.FI.M(4925)], baseAmount));
                        else
                            engMgr.SetData(global::A.FI.M(4907), global::A.FI.M(20593), i, 0.0);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

		/// <summary>
		/// True when an adult person row, 18 or older by birth year, has both names filled and
		/// exactly matches the given last name and first name.
		/// </summary>
		private bool DOK(string name, string firstName)
		{
			foreach (DataRow dataRow in VP.TP_A_B.Rows)
			{
				TaxQCDataRep.TP_A_BRow person = dataRow as TaxQCDataRep.TP_A_BRow;
				int age = -1;
				if (!person.IsDobNull())
				{
					if (person.Dob.Length == 8)
					{
						int year = 0;
						if (int.TryParse(person.Dob.Substring(0, 4), out year))
						{
							age = TaxEngineManager.TAX_YEAR - year;
						}
					}
				}
				if (!person.IsFnameNull())
				{
					if (!string.IsNullOrEmpty(person.Fname))
					{
						if (!person.IsLnameNull())
						{
							if (!string.IsNullOrEmpty(person.Lname) && age != -1 && age >= 18)
							{
								if (name.Equals(person.Fname))
								{
									if (firstName.Equals(person.Lname))
									{
										return true;
									}
								}
							}
						}
					}
				}
			}
			return false;
		}

        private void OYK(TaxQCDataRep.TP350_1Row row) {
            // O is reset first, so every early exit or failure leaves it at 0 days.
            row.O = 0;
            if (row.IsRNull() || row.IsDNull() || row.R.Length != 8 || row.D.Length != 8) return;
            string start = row.R;
            string end = row.D;
            int year = TaxEngineManager.TAX_YEAR;
            DateTime periodEnd = new DateTime(year, 12, 31);
            bool hasPeriodEnd = engMgr.IsBankrupt;
            if (hasPeriodEnd) periodEnd = engMgr.PreBankruptDate;
            int days = 0;
            DateTime startDate = DateTime.Now;
            DateTime endDate = DateTime.Now;
            try {
                int startMonth, endMonth, day;
                int extraMonths = 0;
                // When the start falls in another year, it is moved to a fixed date in TaxEngineManager.TAX_YEARST and
                // the months outside the year are counted. A start more than one year back counts
                // 12 months. Otherwise the count is 12 minus the start month plus 1, so a start in
                // month 10 counts 3.
                if (!(start.Substring(0, 4).Equals(TaxEngineManager.TAX_YEARST))) {
                    int startYear = Convert.ToInt32(start.Substring(0, 4));
                    if (startYear < TaxEngineManager.TAX_YEAR - 1)
                        extraMonths = 12;
                    else
                        extraMonths = 12 - (Convert.ToInt32(start.Substring(4, 2))) + 1;
                    start = TaxEngineManager.TAX_YEARST + global::A.FI.M(15965);
                }
                if (!(end.Substring(0, 4).Equals(TaxEngineManager.TAX_YEARST))) {
                    int endYear = Convert.ToInt32(end.Substring(0, 4));
                    // An end in the following year adds its month number and is moved into TaxEngineManager.TAX_YEARST.
                    // An end in any other year keeps its month and day.
                    if (endYear == TaxEngineManager.TAX_YEAR + 1) {
                        extraMonths += Convert.ToInt32(end.Substring(4, 2));
                        end = TaxEngineManager.TAX_YEARST + global::A.FI.M(15979);
                    }
                }
                startMonth = Convert.ToInt32(start.Substring(4, 2));
                day = Convert.ToInt32(start.Substring(6, 2));
                // Both dates are built in `year` whatever year their strings hold. A day that does
                // not exist in that month throws and is handled by the catch.
                startDate = new DateTime(year, startMonth, day);
                try {
                    endMonth = Convert.ToInt32(end.Substring(4, 2));
                    day = Convert.ToInt32(end.Substring(6, 2));
                    endDate = new DateTime(year, endMonth, day);
                    if (periodEnd > startDate) {
                        if (endDate > startDate) {
                            // The end is clamped to periodEnd, and the count includes both ends.
                            // For example, Jan 1 to Jan 31 gives 31 days.
                            if (endDate > periodEnd) endDate = periodEnd;
                            days = (endDate - startDate).Days + 1;
                            // A stay shorter than 6 months, counting the extra months, scores 0
                            // days and logs a warning.
                            if ((endMonth - startMonth + 1 + extraMonths) < 6) {
                                days = 0;
                                engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.T2222_SPAN_LESS6Months);
                                bool saved = engMgr.EnableInMemDbNotification;
                                engMgr.EnableInMemDbNotification = true;
                                if (!row.IsDNull())
                                    if (!row.D.Equals("")) row.R = "";
                                engMgr.EnableInMemDbNotification = saved;
                            }
                        }
                    }
                }
                catch (Exception) {
                    // A bad end date clears D. A bad start date, caught in the outer handler,
                    // clears R.
                    days = 0;
                    row.D = "";
                    engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.DateNotValid);
                }
            }
            catch (Exception) {
                days = 0;
                row.R = "";
                engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.DateNotValid);
            }
            row.O = days;
        }

        private void YYK(TaxQCDataRep.TP350_1Row row) {
            // Values are read from the T2222 row at index U.
            TaxDataRep.T2222Row source = (TaxDataRep.T2222Row)engMgr.DataCache.T2222.Rows[rowId];
            if (!source.IsWNull()) row.R = source.W;
            if (!source.IsANull()) row.D = source.A;
            row.O = source.FZ;
            row.M = source.OZ;
            row.U = source.HZ;
            row.XK = source.IZ;
            System.Data.DataTable table = engMgr.FindTable(global::A.FI.M(18934));
            int slot = 0;
            if (table != null) {
                try {
                    // All four slots are cleared before filling, so entries from an earlier run
                    // cannot stay behind when there are fewer entries now.
                    row.PK = 0;
                    row.VK = 0;
                    row.QZ = 0;
                    row.AK = "";
                    row.HZ = "";
                    row.NK = 0;
                    row.XZ = 0;
                    row.CZ = 0;
                    row.HK = "";
                    row.SZ = "";
                    row.JK = 0;
                    row.KZ = 0;
                    row.RZ = 0;
                    row.IK = "";
                    row.IZ = "";
                    row.UK = 0;
                    row.BZ = 0;
                    row.DZ = 0;
                    row.TK = "";
                    row.TZ = "";
                    // The loop runs over the row count of the looked-up table but reads T2222Att
                    // at the same index. Any exception is swallowed and leaves the slots filled up
                    // to that point.
                    for (int i = 0; i < table.Rows.Count; i++) {
                        TaxDataRep.T2222AttRow entry = engMgr.DataCache.T2222Att.Rows[i] as TaxDataRep.T2222AttRow;
                        if (entry != null && Nzero(entry.W)) {
                            switch (slot) {
                                case 0: {
                                    row.PK = entry.O;
                                    row.VK = entry.W;
                                    row.QZ = entry.M;
                                    // Entries after the eighth position get one marker and earlier
                                    // entries get another.
                                    if (i > 7)
                                        row.AK = global::A.FI.M(390);
                                    else
                                        row.AK = global::A.FI.M(467);
                                    if (!entry.IsCNull()) if ((entry.C.Equals(global::A.FI.M(6700)))) row.HZ = global::A.FI.M(390);
                                    break;
                                }
                                case 1: {
                                    row.NK = entry.O;
                                    row.XZ = entry.W;
                                    row.CZ = entry.M;
                                    if (i > 7) row.HK = global::A.FI.M(390);
                                    else row.HK = global::A.FI.M(467);
                                    if (!entry.IsCNull()) if ((entry.C.Equals(global::A.FI.M(6700)))) row.SZ = global::A.FI.M(390);
                                    break;
                                }
                                case 2: {
                                    row.JK = entry.O;
                                    row.KZ = entry.W;
                                    row.RZ = entry.M;
                                    if (i > 7) row.IK = global::A.FI.M(390);
                                    else row.IK = global::A.FI.M(467);
                                    if (!entry.IsCNull()) if ((entry.C.Equals(global::A.FI.M(6700)))) row.IZ = global::A.FI.M(390);
                                    break;
                                }
                                case 3: {
                                    row.UK = entry.O;
                                    row.BZ = entry.W;
                                    row.DZ = entry.M;
                                    if (i > 7) row.TK = global::A.FI.M(390);
                                    else row.TK = global::A.FI.M(467);
                                    if (!entry.IsCNull()) if ((entry.C.Equals(global::A.FI.M(6700)))) row.TZ = global::A.FI.M(390);
                                    break;
                                }
                                // Only four slots exist. A fifth qualifying entry logs an error,
                                // sets B and stops the loop.
                                default: {
                                    engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.TP350_1_COPY_ERROR);
                                    row.B = global::A.FI.M(390);
                                    return;
                                }
                            }
                            // The slot number moves on only for entries that pass the check, so
                            // entries that are skipped leave no gaps.
                            slot++;
                        }
                    }
                }
                catch (Exception) {
                }
            }
        }
    }
}
