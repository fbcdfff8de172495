/*
 * Builds a TP1D declaration from the loaded return data and saves it as an indented UTF-8 XML
 * file. The header, identity and address fields are set directly on the serializable classes. The
 * financial-information section is serialized to an XmlDocument so that AOK can merge each
 * applicable schedule's mapping table into it, and it is then deserialized back; the spouse
 * section makes the same round trip. Finally the whole graph is serialized, three fixed substrings
 * are stripped from it, and it is reparsed and passed to OOK and JL before the file is written.
 * When silent is false, each skipped schedule logs lines through L.BR, and L.QR always runs at the
 * end.
 */
using System;
using System.Data;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using ZenleRex.TaxEngine2014;
using ZenleRex.TaxEngine2014.MRQXML;
using ZenleRex.TaxEngine2014.TaxQCDataRep;

namespace A
{
    public partial class ESB : MSB
    {
        /// <summary>
        /// fileName is opened by XmlTextWriter only at the very end, after JL has accepted the
        /// document, so a failure anywhere earlier leaves no new file. context is used only by AV;
        /// silent suppresses every L.BR message and the closing L.QR call.
        /// </summary>
        private void TYK(string fileName, FMR context, bool silent)
        {
            try
            {
                XmlDocument doc;
                QCNetfileDS netfile = XWK;
                string softwareNumber = DER.Z(20626);
                byte authorizationCode = 0;

                if (NGR.HK == 0)
                    authorizationCode = 49;
                else
                    authorizationCode = 83;				

				string sin = QK.Z.ToString();
			
				if (sin.Length == 8)
					sin = DER.Z(100) + sin;

				string transmissionDate = DateTime.Now.ToString(DER.Z(1780));
				string transmissionTime = DateTime.Now.ToString(DER.Z(20631));
				string softwarePrefix = DER.Z(20648);

				if (NGR.HK != 0)
					softwarePrefix = DER.Z(20659);

				string transmissionNumber = KWK;
				ushort sequenceNumber = 1;

				// BWK goes up once per call, and only when NGR.HK is zero; the other mode leaves
				// it unchanged.
				if (NGR.HK == 0)
					BWK++;
				
				TP1D tp1d = new TP1D();
				TP1DDeclaration declaration = new TP1DDeclaration();
				TP1DTransmission transmission = new TP1DTransmission();
				transmission.IndProd = TP1DTransmissionIndProd.P;

				if (NGR.HK == 0)
					transmission.AdrEmet = transmission.NoEmet = DER.Z(20681);
				else
					transmission.AdrEmet = transmission.NoEmet = NGR.MK;
						
				transmission.AdrRQ = DER.Z(20692);

				if (NGR.HK != 0)
					transmission.AdrRQ = DER.Z(20719);

				transmission.DateTransm = transmissionDate;
				transmission.NoTransm = transmissionNumber;
				transmission.HeureTransm = transmissionTime;
				// With sequenceNumber fixed at 1, noSeqDecl is always "0001".
				declaration.noSeqDecl = Convert.ToString(sequenceNumber).PadLeft(4, '0');
				tp1d.Declaration = declaration;
				tp1d.Transmission = transmission;
				
				declaration.InfoDeclaration = new TP1DDeclarationInfoDeclaration();
				declaration.InfoDeclaration.DateCreatDecl = transmissionDate;
				declaration.InfoDeclaration.NoControleDecl = new TP1DDeclarationInfoDeclarationNoControleDecl();

				if (NGR.HK != 0)
					declaration.InfoDeclaration.NoControleDecl.NoPrep = NGR.MK;
				else
					declaration.InfoDeclaration.NoControleDecl.NoPrep = DER.Z(20670);

				// Padding only lengthens a value: "1234" becomes "00001234", while a value of 8 or
				// more characters is kept as it is.
				declaration.InfoDeclaration.NoControleDecl.NoReper = NGR.UK.PadLeft(8, '0');
				declaration.InfoDeclaration.NoLogcl = softwarePrefix + softwareNumber;
				declaration.InfoDeclaration.NoSerieLogcl = MWK;
				declaration.InfoDeclaration.NoAutorLogcl = authorizationCode;
				declaration.Formulaire_TP1D = new TP1DDeclarationFormulaire_TP1D();
				declaration.Formulaire_TP1D.TP1D_Particulier = new TP1DDeclarationFormulaire_TP1DTP1D_Particulier();

				if (NGR.HK == 0)
				{
					// The address is sent only when its length is between 7 and 69 characters; a
					// shorter or longer value leaves AdrCourriel unset instead of failing.
					if (!FD.GCK() && FD.NO.Length > 6 && FD.NO.Length < 70)
						declaration.InfoDeclaration.AdrCourriel = FD.NO;

					if (!FD.ECK() && FD.JO.Equals(DER.Z(390)))
						declaration.Formulaire_TP1D.TP1D_Particulier.TP550 = DER.Z(366);

					if (!FD.HCK() && FD.UO.Equals(DER.Z(390)))
						declaration.Formulaire_TP1D.TP1D_Particulier.TP551 = DER.Z(366);
				}

				if (NGR.HK != 0)
				{
					DataRow efileRow = L.RQ.EfileInfo.Rows[0];

					if (!FD.ICK() && FD.VO.Equals(DER.Z(390)))
						declaration.Formulaire_TP1D.TP1D_Particulier.TP1815 = DER.Z(366);
				}

				declaration.Formulaire_TP1D.TP1D_Particulier.TP1 = JV(QK.Q, 2, 30);
				declaration.Formulaire_TP1D.TP1D_Particulier.TP2 = JV(QK.B, 2, 30);

				// TP3 and TP5 are set only when SJ returns the DER.Z(366) value; TP5 then picks
				// one of two values based on QK.HK.
				if (SJ(FD, DER.Z(20746)).Equals(DER.Z(366)))
				{
					declaration.Formulaire_TP1D.TP1D_Particulier.TP3 = DER.Z(366);
					declaration.Formulaire_TP1D.TP1D_Particulier.TP5 = QK.HK.Equals(DER.Z(531)) ? DER.Z(366) : DER.Z(369);
				}

				declaration.Formulaire_TP1D.TP1D_Particulier.TP4 = FD.D;

				// Date fields throughout this method are converted by FXK only when the source is
				// exactly 8 characters; any other length leaves the field unset.
				if (QK.FK.Length == 8)
					declaration.Formulaire_TP1D.TP1D_Particulier.TP6 = FXK(QK.FK);

				if (!QK.BQ() && QK.A.Length > 0)
					declaration.Formulaire_TP1D.TP1D_Particulier.TP701 = QK.A;

				if (!QK.KQ() && QK.M.Length != 0)
					declaration.Formulaire_TP1D.TP1D_Particulier.TP702 = QK.M;

				// The street is built as S, then the DER.Z(116) separator (only when S is
				// non-empty), then XK and KK with nothing between them. If everything is empty,
				// the separator alone is used.
				string street = "";

				if (!QK.CQ() && QK.S.Length != 0)
					street = NV(QK.S);

				if (street.Length != 0)
					street += DER.Z(116);

				if (!QK.AQ() && QK.XK.Length != 0)
					street += NV(QK.XK);

				if (!QK.SQ() && QK.KK.Length != 0)
					street += NV(QK.KK);

				if (street.Length == 0)
					street = DER.Z(116);

				// The cut to 50 characters comes before Trim, so trailing spaces at the cut are
				// removed too. TP703 is set only when more than one character is left.
				if (street.Length > 50)
					street = street.Substring(0, 50);

			    street = street.Trim();
				if(street.Length > 1) declaration.Formulaire_TP1D.TP1D_Particulier.TP703 = street;

				declaration.Formulaire_TP1D.TP1D_Particulier.TP801 = JV(QK.ZK, 2, 40);
				declaration.Formulaire_TP1D.TP1D_Particulier.TP802 = DXK(QK.BK);
				declaration.Formulaire_TP1D.TP1D_Particulier.TP9 = QK.QK;
				declaration.Formulaire_TP1D.TP1D_Particulier.TP11 = sin;
				declaration.Formulaire_TP1D.TP1D_Particulier.TP12 = WWK ? DER.Z(369) : DER.Z(366);

				if (!FD.PW() && FD.M.Length == 8)
					declaration.Formulaire_TP1D.TP1D_Particulier.TP13 = FXK(FD.M);

				if (!QK.WC() && QK.YK.Length == 10)
					declaration.Formulaire_TP1D.TP1D_Particulier.TP498 = QK.YK;

				if (!QK.TC() && QK.MK.Length == 8)
					declaration.Formulaire_TP1D.TP1D_Particulier.TP20 = FXK(QK.MK);

				// TP4992 is used only when WK has 10 characters and GK parses as an unsigned
				// integer. Setting TP4992Specified makes XmlSerializer emit the value; without it
				// the element is left out even though TP4992 is assigned.
				if (!QK.MC())
				{
					if(QK.WK.Length == 10)
					{
						declaration.Formulaire_TP1D.TP1D_Particulier.TP499 = QK.WK;
						if(!QK.HC())
						{
							if(QK.GK.Length != 0)
							{
								uint uiTP4992 = 0;
								if(uint.TryParse(QK.GK, out uiTP4992))
								{
									declaration.Formulaire_TP1D.TP1D_Particulier.TP4992 = uiTP4992;
									declaration.Formulaire_TP1D.TP1D_Particulier.TP4992Specified = true;
								}
							}
						}
					}
				}

				// QJ runs first, and WV then supplies the table dt, which CJ receives and which
				// every AOK call below uses for its merge.
				QJ();
				DataTable dt = WV();
				CJ(dt);
				declaration.Formulaire_TP1D.TP1D_Particulier.Informations_financieres = new TP1DDeclarationFormulaire_TP1DTP1D_ParticulierInformations_financieres();

				// When FD.TO is above 2, exactly one branch is taken: KW equal to 1 sets TP4811
				// and TP4813 from BW, and any other KW sets TP4812.
				if (FD.TO > 2)
				{
					if (FD.KW == 1)
					{
						declaration.Formulaire_TP1D.TP1D_Particulier.Informations_financieres.TP4811 = DER.Z(366);
						declaration.Formulaire_TP1D.TP1D_Particulier.Informations_financieres.TP4813 = Convert.ToString(FD.BW);
					}
					else
						declaration.Formulaire_TP1D.TP1D_Particulier.Informations_financieres.TP4812 = DER.Z(366);
				}

				if (!FD.XG() && FD.N.Length == 8)
				{
					declaration.Formulaire_TP1D.TP1D_Particulier.TP1801 = FXK(FD.N);

					// TP18 takes a one-character U, other than the DER.Z(100) string, that parses
					// as an integer. A single digit 0 to 9 always fits in the byte Convert.ToByte
					// produces.
					if (!FD.CG() && FD.U.Length == 1 && !FD.U.Equals(DER.Z(100)))
					{
						int parsedValue = 0;

						if (Int32.TryParse(FD.U, out parsedValue))
						{
							byte byteValue = Convert.ToByte(parsedValue);
							declaration.Formulaire_TP1D.TP1D_Particulier.Informations_financieres.TP18 = byteValue;
						}
					}
				}

				if (!FD.BG() && FD.L.Length == 8)
					declaration.Formulaire_TP1D.TP1D_Particulier.TP1802 = FXK(FD.L);

				doc = DSB.MXK(EXK(declaration.Formulaire_TP1D.TP1D_Particulier.Informations_financieres));

				if (!FD.DG())
				{
					if (TJ(FD.V))
						WXK(doc, DER.Z(20753), string.Format(DER.Z(17429), FD.V));
				}

				// Imponet is merged unconditionally; each later schedule is merged only when its
				// flag or test holds, and most of them log messages otherwise.
				AOK(netfile.Imponet, dt, doc);

				if (XV(DER.Z(20762), DER.Z(13400)))
					AOK(netfile.LM3M, dt, doc);

				if (QMK)
				{
					AOK(netfile.AnnexeA, dt, doc);
					int transferCount = 0;

					foreach (object rowObject in CD.TP_A_D.Rows)
					{
						DataRow row = (DataRow)rowObject;
						JVC transferRow = row as JVC;

						if (!transferRow.L())
							if (!string.IsNullOrEmpty(transferRow.Q))
								if (!transferRow.V())
									if (!string.IsNullOrEmpty(transferRow.C))
										if (TJ(transferRow.W))
											transferCount++;
					}

					declaration.Formulaire_TP1D.TP1D_Frais_scolarite_transferes = new TP1DDeclarationFormulaire_TP1DTP1D_Frais_scolarite_transferes[transferCount];
					int transferIndex = 0;

					foreach (DataRow row in CD.TP_A_D.Rows)
					{
						JVC transfer = row as JVC;

						if (!transfer.L())
						{
							if (!string.IsNullOrEmpty(transfer.Q))
							{
								if (!transfer.V())
								{
									if (!string.IsNullOrEmpty(transfer.C))
									{
										if (TJ(transfer.W) && transferIndex < transferCount)
										{
											TP1DDeclarationFormulaire_TP1DTP1D_Frais_scolarite_transferes transferItem = new TP1DDeclarationFormulaire_TP1DTP1D_Frais_scolarite_transferes();
											transferItem.A60 = transfer.C;
											transferItem.A61 = transfer.Q;

											// A62, A63 and A64 are optional: each is set only when
											// its null test passes and its value is non-zero, 8
											// characters long or non-empty, respectively.
											if (!transfer.KK())
												if (transfer.R != 0)
													transferItem.A62 = Convert.ToString(transfer.R);

											if (!transfer.BK())
												if (transfer.D.Length == 8)
													transferItem.A63 = FXK(transfer.D);

											if (!transfer.CK())
												if (transfer.O.Length != 0)
													transferItem.A64 = SOK(transfer.O);

											// WXK returns object, so the item is cast back to its
											// type before it is stored.
											transferItem = WXK(transferItem, DER.Z(20775), transfer.W) as TP1DDeclarationFormulaire_TP1DTP1D_Frais_scolarite_transferes;
											declaration.Formulaire_TP1D.TP1D_Frais_scolarite_transferes[transferIndex++] = transferItem;
										}
									}
								}
							}
						}
					}
				}
				else
					if (!silent)
					{
						L.BR(DER.Z(20782));
						L.BR(DER.Z(20795));
						L.BR(DER.Z(20808));
						L.BR(DER.Z(20821));
					}

				if (RMK)
					AOK(netfile.AnnexeB, dt, doc);
				else if (!silent)
					L.BR(DER.Z(20834));

				if (YMK)
					AOK(netfile.AnnexeC, dt, doc);
				else if (!silent)
					L.BR(DER.Z(15793));

				// IOK must run before EMK transforms the AnnexeE table for AOK; the same pattern
				// with a transforming call appears for AnnexeF (PMK) and AnnexeR (BAK).
				if (GMK)
				{
					IOK();
					AOK(EMK(netfile.AnnexeE), dt, doc);
				}
				else if (!silent)
					L.BR(DER.Z(20843));

				if (QYK)
					AOK(netfile.AnnexeD, dt, doc);
				else if (!silent)
					L.BR(DER.Z(20852));

				if (IMK)
					AOK(PMK(netfile.AnnexeF), dt, doc);
				else if (!silent)
					L.BR(DER.Z(20863));

				if (TOK)
					AOK(netfile.AnnexeG, dt, doc);
				else if (!silent)
					L.BR(DER.Z(20872));

				if (JMK)
					AOK(netfile.AnnexeH, dt, doc);
				else if (!silent)
					L.BR(DER.Z(20881));

				if (CEK)
				{
					AOK(netfile.AnnexeK, dt, doc);
					// DEK works on doc after the AnnexeK mapping has been merged into it.
					DEK(doc);
				}
				else if (!silent)
					L.BR(DER.Z(20890));

				if (GEK)
					AOK(netfile.AnnexeL, dt, doc);
				else if (!silent)
					L.BR(DER.Z(15132));

				if (AEK)
					AOK(netfile.AnnexeM, dt, doc);
				else if (!silent)
					L.BR(DER.Z(20899));

				if (SEK)
					AOK(netfile.AnnexeN, dt, doc);
				else if (!silent)
					L.BR(DER.Z(20908));

				if (TEK)
					AOK(netfile.AnnexeO, dt, doc);
				else if (!silent)
					L.BR(DER.Z(20917));

				if (KEK)
				{
					AOK(netfile.AnnexeJ, dt, doc);

					// TPZ1029MD5 is merged once when ZEK is true for any of indexes 0, 1 or 2, and
					// only when schedule J is present.
					if (ZEK(0) || ZEK(1) || ZEK(2))
						AOK(netfile.TPZ1029MD5, dt, doc);
				}
				else if (!silent)
					L.BR(DER.Z(20926));

				if (JEK)
				{
					UEK();
					AOK(netfile.AnnexeP, dt, doc);
				}
				else if (!silent)
					L.BR(DER.Z(20935));

				if (XAK)
					AOK(netfile.AnnexeQ, dt, doc);
				else if (!silent)
					L.BR(DER.Z(20944));

				if (ZAK)
					AOK(BAK(netfile.AnnexeR), dt, doc);
				else if (!silent)
					L.BR(DER.Z(20953));

				if (CAK)
				{
					AOK(netfile.AnnexeS, dt, doc);
					// Schedule S reads only the first row of TP_S. Up to four transfer entries are
					// counted by TJ on U, V, XK and KK, and then filled in the same order, so
					// postIndex matches the array length. Missing names are written as empty
					// strings, and S204 is set only when its own test passes.
					KKR scheduleS = CD.TP_S.Rows[0] as KKR;
					int postCount = 0;

					if (TJ(scheduleS.U))
						postCount++;

					if (TJ(scheduleS.V))
						postCount++;

					if (TJ(scheduleS.XK))
						postCount++;

					if (TJ(scheduleS.KK))
						postCount++;

					if (postCount != 0)
					{
						declaration.Formulaire_TP1D.TP1D_Transfert_enfant_majeur_post = new TP1DDeclarationFormulaire_TP1DTP1D_Transfert_enfant_majeur_post[postCount];
						int postIndex = 0;

						if (TJ(scheduleS.U))
						{
							TP1DDeclarationFormulaire_TP1DTP1D_Transfert_enfant_majeur_post post1 = new TP1DDeclarationFormulaire_TP1DTP1D_Transfert_enfant_majeur_post();
							post1.S201 = !scheduleS.CB() ? scheduleS.BK : "";
							post1.S202 = !scheduleS.BB() ? scheduleS.ZK : "";

							if (!scheduleS.DB())
								post1.S204 = SOK(scheduleS.QK);

							post1 = WXK(post1, DER.Z(20962), scheduleS.U) as TP1DDeclarationFormulaire_TP1DTP1D_Transfert_enfant_majeur_post;
							declaration.Formulaire_TP1D.TP1D_Transfert_enfant_majeur_post[postIndex++] = post1;
						}

						if (TJ(scheduleS.V))
						{
							TP1DDeclarationFormulaire_TP1DTP1D_Transfert_enfant_majeur_post post2 = new TP1DDeclarationFormulaire_TP1DTP1D_Transfert_enfant_majeur_post();
							post2.S201 = !scheduleS.WB() ? scheduleS.RK : "";
							post2.S202 = !scheduleS.YB() ? scheduleS.CK : "";

							if (!scheduleS.EB())
								post2.S204 = SOK(scheduleS.DK);

							post2 = WXK(post2, DER.Z(20962), scheduleS.V) as TP1DDeclarationFormulaire_TP1DTP1D_Transfert_enfant_majeur_post;
							declaration.Formulaire_TP1D.TP1D_Transfert_enfant_majeur_post[postIndex++] = post2;
						}

						if (TJ(scheduleS.XK))
						{
							TP1DDeclarationFormulaire_TP1DTP1D_Transfert_enfant_majeur_post post3 = new TP1DDeclarationFormulaire_TP1DTP1D_Transfert_enfant_majeur_post();
							post3.S201 = !scheduleS.KQ() ? scheduleS.MK : "";
							post3.S202 = !scheduleS.VB() ? scheduleS.GK : "";

							if (!scheduleS.BQ())
								post3.S204 = SOK(scheduleS.EK);

							post3 = WXK(post3, DER.Z(20962), scheduleS.XK) as TP1DDeclarationFormulaire_TP1DTP1D_Transfert_enfant_majeur_post;
							declaration.Formulaire_TP1D.TP1D_Transfert_enfant_majeur_post[postIndex++] = post3;
						}

						if (TJ(scheduleS.KK))
						{
							TP1DDeclarationFormulaire_TP1DTP1D_Transfert_enfant_majeur_post post4 = new TP1DDeclarationFormulaire_TP1DTP1D_Transfert_enfant_majeur_post();
							post4.S201 = !scheduleS.DQ() ? scheduleS.HK : "";
							post4.S202 = !scheduleS.CQ() ? scheduleS.AK : "";

							if (!scheduleS.YQ())
								post4.S204 = SOK(scheduleS.IK);

							post4 = WXK(post4, DER.Z(20962), scheduleS.KK) as TP1DDeclarationFormulaire_TP1DTP1D_Transfert_enfant_majeur_post;
							declaration.Formulaire_TP1D.TP1D_Transfert_enfant_majeur_post[postIndex++] = post4;
						}
					}
				}
				else if (!silent)
					L.BR(DER.Z(20969));

				if (FAK)
				{
					AOK(netfile.AnnexeT, dt, doc);

					// The exam-fees object is created and then replaced by what WXK returns, so
					// the T681, T682 and T684 values are set on the returned instance.
					if (TJ(MD.HK))
					{
						declaration.Formulaire_TP1D.TP1D_Frais_scolarite_examen = new TP1DDeclarationFormulaire_TP1DTP1D_Frais_scolarite_examen();
						declaration.Formulaire_TP1D.TP1D_Frais_scolarite_examen = WXK(declaration.Formulaire_TP1D.TP1D_Frais_scolarite_examen, DER.Z(20978), MD.HK) as TP1DDeclarationFormulaire_TP1DTP1D_Frais_scolarite_examen;
						declaration.Formulaire_TP1D.TP1D_Frais_scolarite_examen.T681 = MD.UK;
						declaration.Formulaire_TP1D.TP1D_Frais_scolarite_examen.T682 = MD.VK;
						declaration.Formulaire_TP1D.TP1D_Frais_scolarite_examen.T684 = SOK(MD.XZ);
					}
				}
				else
					if (!silent)
						L.BR(DER.Z(20985));

				if (MEK)
					AOK(netfile.LM53, dt, doc);

				if (DFK)
					AOK(netfile.AnnexeV, dt, doc);

				// For each of indexes 0 and 1, HYK must run between the TP59 and TP64_3 merges
				// that belong to it.
				if (MYK(0))
				{
					AOK(netfile.TP59, dt, doc);
					HYK(0);
					AOK(netfile.TP64_3, dt, doc);
				}

				if (MYK(1))
				{
					AOK(netfile.TP59_2, dt, doc);
					HYK(1);
					AOK(netfile.TP64_3_2, dt, doc);
				}

				if (SFK)
					AOK(netfile.TP75_2, dt, doc);

				if (PFK)
					AOK(netfile.TP78, dt, doc);

				if (AFK)
					AOK(netfile.TP78_4, dt, doc);

				// Besides merging into doc, QFK, CFK, LDK and JDK write directly into
				// Formulaire_TP1D.
				if (XFK(0))
				{
					AOK(netfile.TP1029_ER, dt, doc);
					QFK(declaration.Formulaire_TP1D);
				}

				if (XFK(1))
				{
					AOK(netfile.TP1029_ER2, dt, doc);
					CFK(declaration.Formulaire_TP1D);
				}

				if (IDK(0))
				{
					AOK(netfile.TP1029_EL, dt, doc);
					LDK(declaration.Formulaire_TP1D);
				}

				if (IDK(1))
				{
					AOK(netfile.TP1029_EL2, dt, doc);
					JDK(declaration.Formulaire_TP1D);
				}

				if (MFK)
					AOK(netfile.TP776_42, dt, doc);

				if (WYK)
					AOK(netfile.VD358, dt, doc);

				// TP965_55 is merged when either FD.YC or the value HJ reads from TP_D154 passes
				// TJ.
				if (TJ(FD.YC) || TJ(HJ(CD.TP_D154, DER.Z(4422))))
					AOK(netfile.TP965_55, dt, doc);

				if (TJ(FD.OC))
					AOK(netfile.TP965_32, dt, doc);

				// EOK is the last step applied to the financial doc before it is turned back into
				// the object.
				EOK(doc);
				declaration.Formulaire_TP1D.TP1D_Particulier.Informations_financieres = GXK(doc, new XmlSerializer(typeof(TP1DDeclarationFormulaire_TP1DTP1D_ParticulierInformations_financieres))) as TP1DDeclarationFormulaire_TP1DTP1D_ParticulierInformations_financieres;

				// When F9917 equals the DER.Z(20994) string, it is replaced by the DER.Z(366)
				// value; a null F9917 is left as it is.
				if (declaration.Formulaire_TP1D.TP1D_Particulier.Informations_financieres.F9917 != null)
				{
					if (declaration.Formulaire_TP1D.TP1D_Particulier.Informations_financieres.F9917.Equals(DER.Z(20994)))
						declaration.Formulaire_TP1D.TP1D_Particulier.Informations_financieres.F9917 = DER.Z(366);
				}

				if (WWK)
				{
					declaration.Formulaire_TP1D.TP1D_Conjoint = new TP1DDeclarationFormulaire_TP1DTP1D_Conjoint();
					declaration.Formulaire_TP1D.TP1D_Conjoint.TP31 = QK.VK;
					declaration.Formulaire_TP1D.TP1D_Conjoint.TP32 = QK.UK;

					if (QK.XZ.Length == 8)
						declaration.Formulaire_TP1D.TP1D_Conjoint.TP36 = FXK(QK.XZ);

					if (!FD.DM() && FD.GK.Length == 8)
						declaration.Formulaire_TP1D.TP1D_Conjoint.TP37 = FXK(FD.GK);

					// A zero spouse number is taken as absent and leaves TP41 unset.
					if (QK.JK != 0)
					{
						string spouseSin = Convert.ToString(QK.JK);

						if (spouseSin.Length == 8)
							spouseSin = DER.Z(100) + spouseSin;

						declaration.Formulaire_TP1D.TP1D_Conjoint.TP41 = spouseSin;
					}

					if (!QK.GD())
						if (QK.YZ.Equals(DER.Z(647)))
							declaration.Formulaire_TP1D.TP1D_Conjoint.TP50 = DER.Z(366);

					// FD.YK is written on both branches, either DER.Z(390) or an empty string, so
					// this method changes state on FD that other code may read later.
					if (!FD.CM() && FD.WK.Length >= 2)
					{
						declaration.Formulaire_TP1D.TP1D_Conjoint.TP52 = DER.Z(366);
						FD.YK = DER.Z(390);
					}
					else
						FD.YK = "";

					doc = DSB.MXK(EXK(declaration.Formulaire_TP1D.TP1D_Conjoint));
					AOK(netfile.Spouse, dt, doc);
					AOK(netfile.SpouseLnk, dt, doc);
					FEK(doc);
					WXK(doc, DER.Z(20997), string.Format(DER.Z(17429), FD.DK));
					declaration.Formulaire_TP1D.TP1D_Conjoint = GXK(doc, new XmlSerializer(typeof(TP1DDeclarationFormulaire_TP1DTP1D_Conjoint))) as TP1DDeclarationFormulaire_TP1DTP1D_Conjoint;					
				}

				// The designated child is added only when both names are non-blank; P51 is added
				// only when the number is exactly 9 characters.
				string designatedName1 = SJ(DER.Z(20935), DER.Z(21006));
				string designatedName2 = SJ(DER.Z(20935), DER.Z(21023));

				if (designatedName1.Trim().Length != 0)
				{
					if (designatedName2.Trim().Length != 0)
					{
						declaration.Formulaire_TP1D.TP1D_Enfant_designe = new TP1DDeclarationFormulaire_TP1DTP1D_Enfant_designe();
						declaration.Formulaire_TP1D.TP1D_Enfant_designe.P50 = designatedName2;
						declaration.Formulaire_TP1D.TP1D_Enfant_designe.P501 = designatedName1;
						string designatedSin = SJ(DER.Z(20935), DER.Z(14707));

						if (designatedSin.Length == 9)
							declaration.Formulaire_TP1D.TP1D_Enfant_designe.P51 = designatedSin;
					}
				}

				// Each dependent category has its array sized from a count property and then
				// filled by a matching method, such as XOK with KOK or COK with ROK. A count of
				// zero leaves the array null. Child-care entries are built only when schedule C
				// (YMK) applies.
				int count = XOK;

				if (count != 0)
				{
					declaration.Formulaire_TP1D.TP1D_Enfant_admissible = new TP1DDeclarationFormulaire_TP1DTP1D_Enfant_admissible[count];
					KOK(declaration.Formulaire_TP1D.TP1D_Enfant_admissible);
				}

				if (YMK)
				{
					count = LYK;

					if (count != 0)
					{
						declaration.Formulaire_TP1D.TP1D_Enfant_frais_garde = new TP1DDeclarationFormulaire_TP1DTP1D_Enfant_frais_garde[count];
						JYK(declaration.Formulaire_TP1D.TP1D_Enfant_frais_garde);
					}
				}

				count = COK;

				if (count != 0)
				{
					declaration.Formulaire_TP1D.TP1D_Enfant_mineur = new TP1DDeclarationFormulaire_TP1DTP1D_Enfant_mineur[count];
					ROK(declaration.Formulaire_TP1D.TP1D_Enfant_mineur);
				}

				count = ZOK;

				if (count != 0)
				{
					declaration.Formulaire_TP1D.TP1D_Autres_personnes_charge = new TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_charge[count];
					BOK(declaration.Formulaire_TP1D.TP1D_Autres_personnes_charge);
				}

				count = FOK;

				if (count != 0)
				{
					declaration.Formulaire_TP1D.TP1D_Enfant_majeur = new TP1DDeclarationFormulaire_TP1DTP1D_Enfant_majeur[count];
					YOK(declaration.Formulaire_TP1D.TP1D_Enfant_majeur);
				}

				count = UYK;

				if (count != 0)
				{
					declaration.Formulaire_TP1D.TP1D_Aidant_naturel = new TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturel[count];
					VYK(declaration.Formulaire_TP1D.TP1D_Aidant_naturel);
				}

				// Up to four people with a significant impairment come from fixed TD fields. They
				// are counted and then filled with the same four tests, in the same order, so each
				// filled slot lands within the allocated length.
				int disabledCount = 0;

				if (!TD.KZ() && TD.R.Length != 0)
					disabledCount++;

				if (!TD.QB() && TD.BK.Length != 0)
					disabledCount++;

				if (!TD.HB() && TD.FK.Length != 0)
					disabledCount++;

				if (!TD.ZQ() && TD.EK.Length != 0)
					disabledCount++;

				if (disabledCount != 0)
					declaration.Formulaire_TP1D.TP1D_Personne_incapacite_significative = new TP1DDeclarationFormulaire_TP1DTP1D_Personne_incapacite_significative[disabledCount];

				int disabledIndex = 0;

				if (!TD.KZ() && TD.R.Length != 0)
				{
					TP1DDeclarationFormulaire_TP1DTP1D_Personne_incapacite_significative person1 = new TP1DDeclarationFormulaire_TP1DTP1D_Personne_incapacite_significative();

					if (!TD.JK() && TD.Q.Length != 0)
						person1.O10 = SOK(TD.Q);

					if (!TD.VK() && TD.C.Length != 0)
						person1.O12 = TD.C;

					person1.O14 = TD.R;

					if (TD.D != 0)
						person1.O16 = Convert.ToString(TD.D);

					if (!TD.RZ() && TD.O.Length == 8)
						person1.O18 = FXK(TD.O);

					declaration.Formulaire_TP1D.TP1D_Personne_incapacite_significative[disabledIndex++] = person1;
				}

				if (!TD.QB() && TD.BK.Length != 0)
				{
					TP1DDeclarationFormulaire_TP1DTP1D_Personne_incapacite_significative person2 = new TP1DDeclarationFormulaire_TP1DTP1D_Personne_incapacite_significative();

					if (!TD.XB() && TD.KK.Length != 0)
						person2.O10 = SOK(TD.KK);

					if (!TD.ZB() && TD.ZK.Length != 0)
						person2.O12 = TD.ZK;

					person2.O14 = TD.BK;

					if (TD.QK != 0)
						person2.O16 = Convert.ToString(TD.QK);

					if (!TD.FB() && TD.CK.Length == 8)
						person2.O18 = FXK(TD.CK);

					declaration.Formulaire_TP1D.TP1D_Personne_incapacite_significative[disabledIndex++] = person2;
				}

				if (!TD.HB() && TD.FK.Length != 0)
				{
					TP1DDeclarationFormulaire_TP1DTP1D_Personne_incapacite_significative person3 = new TP1DDeclarationFormulaire_TP1DTP1D_Personne_incapacite_significative();

					if (!TD.OB() && TD.RK.Length != 0)
						person3.O10 = SOK(TD.RK);

					if (!TD.GB() && TD.DK.Length != 0)
						person3.O12 = TD.DK;

					person3.O14 = TD.FK;

					if (TD.YK != 0)
						person3.O16 = Convert.ToString(TD.YK);

					if (!TD.PB() && TD.WK.Length == 8)
						person3.O18 = FXK(TD.WK);

					declaration.Formulaire_TP1D.TP1D_Personne_incapacite_significative[disabledIndex++] = person3;
				}

				if (!TD.ZQ() && TD.EK.Length != 0)
				{
					TP1DDeclarationFormulaire_TP1DTP1D_Personne_incapacite_significative person4 = new TP1DDeclarationFormulaire_TP1DTP1D_Personne_incapacite_significative();

					if (!TD.UB() && TD.GK.Length != 0)
						person4.O10 = SOK(TD.GK);

					if (!TD.XQ() && TD.MK.Length != 0)
						person4.O12 = TD.MK;

					person4.O14 = TD.EK;

					if (TD.AK != 0)
						person4.O16 = Convert.ToString(TD.AK);

					if (!TD.RQ() && TD.HK.Length == 8)
						person4.O18 = FXK(TD.HK);

					declaration.Formulaire_TP1D.TP1D_Personne_incapacite_significative[disabledIndex++] = person4;
				}

				int exSpouseCount = PYK;

				if (exSpouseCount != 0)
				{
					declaration.Formulaire_TP1D.TP1D_ExConjoint = new TP1DDeclarationFormulaire_TP1DTP1D_ExConjoint[exSpouseCount];
					NYK(declaration.Formulaire_TP1D.TP1D_ExConjoint);
				}

				// AV receives the finished form together with context, after every section has
				// been assigned.
				AV(declaration.Formulaire_TP1D, context);
				// The whole declaration is serialized, three fixed substrings are removed from the
				// text, and the result is parsed again so that OOK and JL work on the cleaned XML.
				string xml = EXK(tp1d);
				xml = xml.Replace(DER.Z(21040), "");
				xml = xml.Replace(DER.Z(21073), "");
				xml = xml.Replace(DER.Z(21098), "");
				doc = DSB.MXK(xml);
				OOK(doc);

				// Only the message of a JL failure is carried into the new exception, after the
				// DER.Z(1960) prefix; the original exception object isn't attached.
				try
				{
					this.JL(doc);
				}
				catch (System.Exception ex)
				{
					throw new System.Exception(DER.Z(1960) + ex.Message);
				}

				// Indented formatting with Indentation set to 0 puts each element on its own line
				// without leading spaces.
				XmlTextWriter writer = new XmlTextWriter(fileName, Encoding.UTF8);
				writer.Formatting = Formatting.Indented;
				writer.Indentation = 0;
				doc.Save(writer);
				writer.Flush();
				writer.Close();
			}
			finally
			{
				// This runs even when an exception escapes, so the L.QR call that pairs with the
				// L.BR messages happens on every non-silent call.
				if (!silent)
					L.QR();
			}
		}
    }
}
