/*
 * Builds the dependant, donor, child-care and caregiver entries of the TP1D declaration from two
 * sources: the grid tables read through base.L, and the typed rows in CD and PD. Most sections
 * come as a pair: an int property counts the rows that pass a filter, and a void method writes one
 * entry per passing row into a caller-supplied array through a running index. Because each fill
 * method writes by index and never grows the array, the array must be at least as long as its
 * counterpart's count, and both members must keep the same filter. The minor-child and adult
 * checks read rows of related tables through QOK and DOK, and ages come from RMR.Z minus the first
 * four characters of an eight-character birth date.
 */
using System;
using System.Data;

namespace A
{
	public partial class ESB : MSB
	{
		/// <summary>
		/// Counts rows of the TP_C_A_IDENT_DON grid that NYK will turn into entries, so it must
		/// keep the same two tests as NYK.
		/// </summary>
		private int PYK
		{
			get
			{
				int count = 0;
				// VQ gives the grid's row count; each row is then read by index with UC for text
				// and HJ for amounts.
				int rowCount = base.L.VQ("TP_C_A_IDENT_DON");
				for (int i = 0; i < rowCount; i++)
				{
					string name = base.L.UC("TP_C_A_IDENT_DON", "NOM_ASSURE_DON", i);
					double amount = this.HJ("TP_C_A_IDENT_DON", "DON", i);
					// A row counts only with a name that is not blank after trimming and an amount
					// PJ accepts; a name of only spaces is skipped even when the amount passes.
					if (name.Trim().Length != 0)
					{
						if (this.PJ(amount))
						{
							count++;
						}
					}
				}
				return count;
			}
		}

		/// <summary>
		/// Fills items with one entry per row that PYK counts, in grid order, so items needs at
		/// least PYK slots or the index write overflows the array.
		/// </summary>
		private void NYK(ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_ExConjoint[] items)
		{
			int index = 0;
			int rowCount = base.L.VQ("TP_C_A_IDENT_DON");
			for (int i = 0; i < rowCount; i++)
			{
				string name = base.L.UC("TP_C_A_IDENT_DON", "NOM_ASSURE_DON", i);
				double amount = this.HJ("TP_C_A_IDENT_DON", "DON", i);
				if (name.Trim().Length != 0)
				{
					if (this.PJ(amount))
					{
						ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_ExConjoint entry = new ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_ExConjoint();
						entry.TP241T = base.L.UC("TP_C_A_IDENT_DON", "NAS_ASSURE_DON", i);
						entry.TP2411T = name;
						// A birth date of 0 leaves TP224 unset; any other value is written as its
						// decimal text, reformatted by FXK only in the eight-digit case.
						int birthDate = this.IJ("TP_C_A_IDENT_DON", "DATE_NAIS_ASSURE_DON_num", i);
						if (birthDate != 0)
						{
							string dateText = Convert.ToString(birthDate);
							if (dateText.Length == 8)
							{
								if (dateText.StartsWith("1") || dateText.StartsWith("8"))
								{
									// An eight-digit date beginning with 1 or 8 is formatted
									// through FXK; other eight-digit values and other lengths
									// pass through unchanged.
									dateText = this.FXK(dateText);
								}
							}
							entry.TP224 = dateText;
						}
						if (this.PJ(amount))
						{
							// WXK receives the entry, a member name and the amount, and its result
							// replaces the entry; the as cast yields null if WXK returns an object
							// of another type.
							entry = (this.WXK(entry, "TP245", amount) as ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_ExConjoint);
						}
						// The index advances only for stored rows, so entries sit packed from slot
						// 0 whatever the grid row numbers were.
						items[index++] = entry;
					}
				}
			}
		}

		/// <summary>
		/// Counts rows of TP_C_4_RPE_PERS_A_CHARGE that JYK will store, with the same
		/// non-blank-name and PJ-amount tests.
		/// </summary>
		private int LYK
		{
			get
			{
				int count = 0;
				int rowCount = base.L.VQ("TP_C_4_RPE_PERS_A_CHARGE");
				for (int i = 0; i < rowCount; i++)
				{
					string name = base.L.UC("TP_C_4_RPE_PERS_A_CHARGE", "NOM_ENFANT_5", i);
					double amount = this.HJ("TP_C_4_RPE_PERS_A_CHARGE", "MNT_FRAIS_GARDE_6", i);
					if (name.Trim().Length != 0)
					{
						if (this.PJ(amount))
						{
							count++;
						}
					}
				}
				return count;
			}
		}

		/// <summary>
		/// Fills items with one child-care entry per row LYK counts; items must hold at least LYK
		/// entries.
		/// </summary>
		private void JYK(ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Enfant_frais_garde[] items)
		{
			string name = "";
			int index = 0;
			int rowCount = base.L.VQ("TP_C_4_RPE_PERS_A_CHARGE");
			for (int i = 0; i < rowCount; i++)
			{
				name = base.L.UC("TP_C_4_RPE_PERS_A_CHARGE", "NOM_ENFANT_5", i);
				string socialNumber = base.L.UC("TP_C_4_RPE_PERS_A_CHARGE", "NAS_ENFANT_5", i);
				double amount = this.HJ("TP_C_4_RPE_PERS_A_CHARGE", "MNT_FRAIS_GARDE_6", i);
				if (name.Trim().Length != 0)
				{
					if (this.PJ(amount))
					{
						ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Enfant_frais_garde entry = new ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Enfant_frais_garde();
						// The name is stored trimmed, so a grid value such as "  Anne " becomes
						// "Anne".
						entry.C291 = name.Trim();
						string birthDate = base.L.UC("TP_C_4_RPE_PERS_A_CHARGE", "date_naiss_enf_5", i);
						// Only an eight-character date string is passed to FXK; any other length
						// leaves C30 unset rather than sending partial text.
						if (birthDate.Length == 8)
						{
							entry.C30 = this.FXK(birthDate);
						}
						// Spaces and hyphens are removed before parsing, so "123 456-789" becomes
						// 123456789; empty text, any other character, zero or a value beyond ulong
						// range leaves C302 unset and C302Specified false.
						ulong certificateNumber = 0uL;
						string certificateText = base.L.UC("TP_C_4_RPE_PERS_A_CHARGE", "NO_ATTESTATION_GARDE_COPIE_7", i);
						certificateText = certificateText.Replace(" ", "");
						certificateText = certificateText.Replace("-", "");
						if (ulong.TryParse(certificateText, out certificateNumber) && certificateNumber > 0)
						{
							entry.C302 = certificateNumber;
							entry.C302Specified = true;
						}
						if (this.PJ(amount))
						{
							entry = (this.WXK(entry, "C31", amount) as ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Enfant_frais_garde);
						}
						items[index++] = entry;
					}
				}
			}
		}

		/// <summary>
		/// Returns 0, 1 or 2: one for each of the two caregiver blocks in PD whose name field (WK,
		/// then KZ) is present and non-empty; these are the same entry tests VYK applies before
		/// building each caregiver.
		/// </summary>
		private int UYK
		{
			get
			{
				int count = 0;
				if (!this.PD.DR())
				{
					if (this.PD.WK.Length != 0)
					{
						count++;
					}
				}
				if (!this.PD.MD())
				{
					if (this.PD.KZ.Length != 0)
					{
						count++;
					}
				}
				return count;
			}
		}

		/// <summary>
		/// Builds up to two caregiver entries from the single PD row, the first from its WK-related
		/// fields and the second from its KZ-related fields, each stored only when at least one
		/// Proche_heberge value was set.
		/// </summary>
		private void VYK(ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturel[] items)
		{
			int index = 0;
			// hasData records whether any Proche_heberge field was filled; the name, H8, H12, H14
			// and H18 fields alone do not cause the entry to be stored.
			bool hasData = false;
			if (!this.PD.DR())
			{
				if (this.PD.WK.Length != 0)
				{
					ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturel caregiver = new ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturel();
					caregiver.H10 = this.PD.WK;
					if (!this.PD.YR())
					{
						if (this.PD.GK.Length != 0)
						{
							caregiver.H12 = this.PD.GK;
						}
					}
					if (!this.PD.QR())
					{
						if (this.PD.YK.Length != 0)
						{
							caregiver.H8 = this.SOK(this.PD.YK);
						}
					}
					if (this.PD.MK != 0)
					{
						caregiver.H14 = Convert.ToString(this.PD.MK);
					}
					if (!this.PD.MR())
					{
						if (this.PD.EK.Length == 8)
						{
							caregiver.H18 = this.FXK(this.PD.EK);
						}
					}
					// Proche_heberge is always created so the later WXK calls have an object to
					// receive; it stays empty when no value below is present.
					caregiver.Proche_heberge = new ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge();
					// The ushort casts keep only the low 16 bits in an unchecked context, so a
					// value of 70000 would be written as 4464.
					if (this.PD.IK != 0)
					{
						caregiver.Proche_heberge.H24 = (ushort)this.PD.IK;
						caregiver.Proche_heberge.H24Specified = true;
						hasData = true;
					}
					if (this.PD.NK != 0)
					{
						caregiver.Proche_heberge.H26 = (ushort)this.PD.NK;
						caregiver.Proche_heberge.H26Specified = true;
						hasData = true;
					}
					if (this.PD.VK != 0)
					{
						caregiver.Proche_heberge.H28 = (ushort)this.PD.VK;
						caregiver.Proche_heberge.H28Specified = true;
						hasData = true;
					}
					// XV reports on the LIBRE_PROCHE column of PD; when true, H40 is set to "1"
					// and that alone is enough to store the entry.
					if (this.XV(this.PD, "LIBRE_PROCHE"))
					{
						caregiver.Proche_heberge.H40 = "1";
						hasData = true;
					}
					// Each amount goes through PJ before WXK writes it, and the matching Specified
					// flag is set alongside so the value travels with the entry.
					if (this.PJ(this.PD.UZ))
					{
						caregiver.Proche_heberge = (this.WXK(caregiver.Proche_heberge, "H42", this.PD.UZ) as ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge);
						caregiver.Proche_heberge.H42Specified = true;
						hasData = true;
					}
					if (this.PJ(this.PD.XB))
					{
						caregiver.Proche_heberge = (this.WXK(caregiver.Proche_heberge, "H44", this.PD.XB) as ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge);
						caregiver.Proche_heberge.H44Specified = true;
						hasData = true;
					}
					if (this.PJ(this.PD.KB))
					{
						caregiver.Proche_heberge = (this.WXK(caregiver.Proche_heberge, "H46", this.PD.KB) as ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge);
						caregiver.Proche_heberge.H46Specified = true;
						hasData = true;
					}
					if (this.PJ(this.PD.ZB))
					{
						caregiver.Proche_heberge = (this.WXK(caregiver.Proche_heberge, "H47", this.PD.ZB) as ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge);
						caregiver.Proche_heberge.H47Specified = true;
						hasData = true;
					}
					if (this.PJ(this.PD.QB))
					{
						caregiver.Proche_heberge = (this.WXK(caregiver.Proche_heberge, "H49", this.PD.QB) as ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge);
						caregiver.Proche_heberge.H49Specified = true;
						hasData = true;
					}
					if (this.PJ(this.PD.CB))
					{
						caregiver.Proche_heberge = (this.WXK(caregiver.Proche_heberge, "H50", this.PD.CB) as ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge);
						caregiver.Proche_heberge.H50Specified = true;
						hasData = true;
					}
					if (this.PJ(this.PD.DB))
					{
						caregiver.Proche_heberge = (this.WXK(caregiver.Proche_heberge, "H52", this.PD.DB) as ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge);
						caregiver.Proche_heberge.H52Specified = true;
						hasData = true;
					}
					// UYK counts this caregiver without the hasData test, so when it is not stored
					// the slot UYK reserved stays null at the end of items.
					if (hasData)
					{
						items[index++] = caregiver;
					}
				}
			}
			// Reset so the second caregiver is judged only on its own values, not on the first
			// one's.
			hasData = false;
			if (!this.PD.MD())
			{
				if (this.PD.KZ.Length != 0)
				{
					// The second caregiver mirrors the first with the KZ-side fields; if the first
					// was not stored, this one lands in slot 0.
					ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturel caregiver2 = new ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturel();
					caregiver2.H10 = this.PD.KZ;
					if (!this.PD.AD())
					{
						if (this.PD.BZ.Length != 0)
						{
							caregiver2.H12 = this.PD.BZ;
						}
					}
					if (!this.PD.WD())
					{
						if (this.PD.XZ.Length != 0)
						{
							caregiver2.H8 = this.SOK(this.PD.XZ);
						}
					}
					if (this.PD.QZ != 0)
					{
						caregiver2.H14 = Convert.ToString(this.PD.QZ);
					}
					if (!this.PD.PD())
					{
						if (this.PD.CZ.Length == 8)
						{
							caregiver2.H18 = this.FXK(this.PD.CZ);
						}
					}
					caregiver2.Proche_heberge = new ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge();
					if (this.PD.FZ != 0)
					{
						caregiver2.Proche_heberge.H24 = (ushort)this.PD.FZ;
						caregiver2.Proche_heberge.H24Specified = true;
						hasData = true;
					}
					if (this.PD.WZ != 0)
					{
						caregiver2.Proche_heberge.H26 = (ushort)this.PD.WZ;
						caregiver2.Proche_heberge.H26Specified = true;
						hasData = true;
					}
					if (this.PD.EZ != 0)
					{
						caregiver2.Proche_heberge.H28 = (ushort)this.PD.EZ;
						caregiver2.Proche_heberge.H28Specified = true;
						hasData = true;
					}
					if (this.XV(this.PD, "LIBRE_PROCHE2"))
					{
						caregiver2.Proche_heberge.H40 = "1";
						hasData = true;
					}
					if (this.PJ(this.PD.OB))
					{
						caregiver2.Proche_heberge = (this.WXK(caregiver2.Proche_heberge, "H42", this.PD.OB) as ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge);
						caregiver2.Proche_heberge.H42Specified = true;
						hasData = true;
					}
					if (this.PJ(this.PD.GB))
					{
						caregiver2.Proche_heberge = (this.WXK(caregiver2.Proche_heberge, "H44", this.PD.GB) as ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge);
						caregiver2.Proche_heberge.H44Specified = true;
						hasData = true;
					}
					if (this.PJ(this.PD.EB))
					{
						caregiver2.Proche_heberge = (this.WXK(caregiver2.Proche_heberge, "H46", this.PD.EB) as ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge);
						caregiver2.Proche_heberge.H46Specified = true;
						hasData = true;
					}
					if (this.PJ(this.PD.HB))
					{
						caregiver2.Proche_heberge = (this.WXK(caregiver2.Proche_heberge, "H47", this.PD.HB) as ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge);
						caregiver2.Proche_heberge.H47Specified = true;
						hasData = true;
					}
					if (this.PJ(this.PD.IB))
					{
						caregiver2.Proche_heberge = (this.WXK(caregiver2.Proche_heberge, "H49", this.PD.IB) as ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge);
						caregiver2.Proche_heberge.H49Specified = true;
						hasData = true;
					}
					if (this.PJ(this.PD.TB))
					{
						caregiver2.Proche_heberge = (this.WXK(caregiver2.Proche_heberge, "H50", this.PD.TB) as ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge);
						caregiver2.Proche_heberge.H50Specified = true;
						hasData = true;
					}
					if (this.PJ(this.PD.JB))
					{
						caregiver2.Proche_heberge = (this.WXK(caregiver2.Proche_heberge, "H52", this.PD.JB) as ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge);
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
		/// Counts TP_C_D_PERS_A_CHARGE rows with a non-blank name whose parentage maps to
		/// lienParente.Item1 or Item2, the same filter KOK applies.
		/// </summary>
		private int XOK
		{
			get
			{
				// When YMK is false the count is 0 regardless of rows; KOK itself does not test
				// YMK.
				if (!this.YMK)
				{
					return 0;
				}
				int count = 0;
				int rowCount = base.L.VQ("TP_C_D_PERS_A_CHARGE");
				for (int i = 0; i < rowCount; i++)
				{
					string name = base.L.UC("TP_C_D_PERS_A_CHARGE", "NOM_PERS_CHARGE_5", i);
					ZenleRex.TaxEngine2014.MRQXML.lienParente relation = this.SOK(base.SJ("TP_C_D_PERS_A_CHARGE", "ID_lien_de_parente_2_num", i));
					if (name.Trim().Length != 0)
					{
						if (relation == ZenleRex.TaxEngine2014.MRQXML.lienParente.Item1 || relation == ZenleRex.TaxEngine2014.MRQXML.lienParente.Item2)
						{
							count++;
						}
					}
				}
				return count;
			}
		}

		/// <summary>
		/// Fills items with one eligible-child entry per row passing XOK's name and parentage
		/// tests, storing the parentage value in C1A and the amount through WXK when PJ accepts it.
		/// </summary>
		private void KOK(ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Enfant_admissible[] items)
		{
			int rowCount = base.L.VQ("TP_C_D_PERS_A_CHARGE");
			int index = 0;
			// Declared outside the loop and passed by ref to CWK, so whatever CWK leaves in them
			// is their starting value for the next row.
			string content3Pos = "";
			string content4Pos = "";
			for (int i = 0; i < rowCount; i++)
			{
				string name = base.L.UC("TP_C_D_PERS_A_CHARGE", "NOM_PERS_CHARGE_5", i);
				ZenleRex.TaxEngine2014.MRQXML.lienParente relation = this.SOK(base.SJ("TP_C_D_PERS_A_CHARGE", "ID_lien_de_parente_2_num", i));
				if (name.Trim().Length != 0)
				{
					if (relation == ZenleRex.TaxEngine2014.MRQXML.lienParente.Item1 || relation == ZenleRex.TaxEngine2014.MRQXML.lienParente.Item2)
					{
						ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Enfant_admissible entry = new ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Enfant_admissible();
						// CWK derives the two name parts from the full name; the fourth-position
						// text goes to C300 and the third-position text to C3001, both trimmed.
						this.CWK(name, ref content3Pos, ref content4Pos);
						entry.C1A = relation;
						entry.C300 = content4Pos.Trim();
						entry.C3001 = content3Pos.Trim();
						double amount = this.HJ("TP_C_D_PERS_A_CHARGE", "MNT_ENFANT_CHARGE_6", i);
						if (this.PJ(amount))
						{
							entry = (this.WXK(entry, "C302", amount) as ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Enfant_admissible);
						}
						items[index++] = entry;
					}
				}
			}
		}

		/// <summary>
		/// Counts rows of CD.TP_A_C that BOK will store: both name fields present, an age of at
		/// least 18 computable from the birth date, and NJ rejecting CK.
		/// </summary>
		private int ZOK
		{
			get
			{
				int count = 0;
				foreach (DataRow dataRow in this.CD.TP_A_C.Rows)
				{
					// The as cast yields null for a row that is not an LVC, and the next call on
					// it then throws NullReferenceException.
					ZenleRex.TaxEngine2014.TaxQCDataRep.LVC dependant = dataRow as ZenleRex.TaxEngine2014.TaxQCDataRep.LVC;
					// -1 marks an age that could not be computed; such rows fail the age test
					// below.
					int age = -1;
					if (!dependant.KZ())
					{
						if (dependant.A.Length == 8)
						{
							int year = 0;
							// Only the year is read: for "19950315" the year is 1995 and age is
							// RMR.Z minus 1995, so month and day never change the result.
							if (int.TryParse(dependant.A.Substring(0, 4), out year))
							{
								age = RMR.Z - year;
							}
						}
					}
					if (!dependant.WK())
					{
						if (!string.IsNullOrEmpty(dependant.Q) && !dependant.MK())
						{
							if (!string.IsNullOrEmpty(dependant.C) && age != -1 && age >= 18)
							{
								// A row whose CK amount NJ accepts is left out of the count,
								// matching the continue in BOK.
								if (this.NJ(dependant.CK))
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
		/// Fills items with one entry per dependant ZOK counts, carrying names, optional number,
		/// birth date, SOK of S, and a variable-length list of amount lines.
		/// </summary>
		private void BOK(ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_charge[] items)
		{
			int index = 0;
			foreach (DataRow dataRow in this.CD.TP_A_C.Rows)
			{
				ZenleRex.TaxEngine2014.TaxQCDataRep.LVC dependant = dataRow as ZenleRex.TaxEngine2014.TaxQCDataRep.LVC;
				int age = -1;
				if (!dependant.KZ())
				{
					if (dependant.A.Length == 8)
					{
						int year = 0;
						if (int.TryParse(dependant.A.Substring(0, 4), out year))
						{
							age = RMR.Z - year;
						}
					}
				}
				if (!dependant.WK())
				{
					if (!string.IsNullOrEmpty(dependant.Q))
					{
						if (!dependant.MK())
						{
							if (!string.IsNullOrEmpty(dependant.C) && age != -1 && age >= 18)
							{
								// Skips the row before an entry is built, so the index only
								// advances for rows ZOK also counted.
								if (this.NJ(dependant.CK))
								{
									continue;
								}
								ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_charge entry = new ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_charge();
								entry.A31 = dependant.C;
								entry.A32 = dependant.Q;
								// A value of 0 in M leaves A33 unset rather than sending "0".
								if (dependant.M != 0)
								{
									entry.A33 = Convert.ToString(dependant.M);
								}
								if (dependant.A.Length == 8)
								{
									entry.A34 = this.FXK(dependant.A);
								}
								entry.A35 = this.SOK(dependant.S);
								// The amounts are walked twice in the same order: first to size
								// Montant_autre_personne_charge, then to fill it; any amount added
								// to one pass must be added to the other or the array will be too
								// short or keep null slots.
								int amountCount = 0;
								if (this.TJ(dependant.L))
								{
									amountCount++;
								}
								if (this.TJ(dependant.V))
								{
									amountCount++;
								}
								if (this.TJ(dependant.XK))
								{
									amountCount++;
								}
								if (this.TJ(dependant.ZK))
								{
									amountCount++;
								}
								if (this.TJ(dependant.QK))
								{
									amountCount++;
								}
								if (this.TJ(dependant.CK))
								{
									amountCount++;
								}
								// With, for example, only L and CK passing TJ, the array has two
								// slots, holding the A40 line then the A54 line.
								entry.Montant_autre_personne_charge = new object[amountCount];
								amountCount = 0;
								if (this.TJ(dependant.L))
								{
									ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA40 line40 = new ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA40();
									line40.ligne = "25.1";
									// The custom format pads to two decimals and drops a leading
									// zero: 1234.5 gives "1234.50" and 0.5 gives ".50"; every line
									// uses ligne "25.1".
									line40.Value = string.Format("{0:#.00}", dependant.L);
									entry.Montant_autre_personne_charge[amountCount++] = line40;
								}
								if (this.TJ(dependant.V))
								{
									ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA42 line42 = new ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA42();
									line42.ligne = "25.1";
									line42.Value = string.Format("{0:#.00}", dependant.V);
									entry.Montant_autre_personne_charge[amountCount++] = line42;
								}
								if (this.TJ(dependant.XK))
								{
									ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA44 line44 = new ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA44();
									line44.ligne = "25.1";
									line44.Value = string.Format("{0:#.00}", dependant.XK);
									entry.Montant_autre_personne_charge[amountCount++] = line44;
								}
								if (this.TJ(dependant.ZK))
								{
									ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA48 line48 = new ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA48();
									line48.ligne = "25.1";
									line48.Value = string.Format("{0:#.00}", dependant.ZK);
									entry.Montant_autre_personne_charge[amountCount++] = line48;
								}
								if (this.TJ(dependant.QK))
								{
									ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA52 line52 = new ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA52();
									line52.ligne = "25.1";
									line52.Value = string.Format("{0:#.00}", (decimal)dependant.QK);
									entry.Montant_autre_personne_charge[amountCount++] = line52;
								}
								if (this.TJ(dependant.CK))
								{
									ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA54 line54 = new ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA54();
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
		/// Returns true when some row of CD.TP_A_A has both name fields present and equal to name
		/// and firstName; string.Equals is ordinal and case-sensitive, so "Roy" and "ROY" do not
		/// match.
		/// </summary>
		private bool QOK(string name, string firstName)
		{
			foreach (DataRow dataRow in this.CD.TP_A_A.Rows)
			{
				ZenleRex.TaxEngine2014.TaxQCDataRep.PVC child = dataRow as ZenleRex.TaxEngine2014.TaxQCDataRep.PVC;
				if (!child.QK())
				{
					if (!string.IsNullOrEmpty(child.Q))
					{
						if (!child.RK())
						{
							if (!string.IsNullOrEmpty(child.C))
							{
								if (name.Equals(child.Q))
								{
									if (firstName.Equals(child.C))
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
		/// Counts children in CD.TP_A_A aged 18 or less by birth year, with both name fields
		/// present, NJ rejecting V and a name match in QOK; ROK stores exactly the rows counted
		/// here.
		/// </summary>
		private int COK
		{
			get
			{
				int count = 0;
				foreach (DataRow dataRow in this.CD.TP_A_A.Rows)
				{
					ZenleRex.TaxEngine2014.TaxQCDataRep.PVC child = dataRow as ZenleRex.TaxEngine2014.TaxQCDataRep.PVC;
					int age = -1;
					if (!child.WK())
					{
						if (child.D.Length == 8)
						{
							int year = 0;
							if (int.TryParse(child.D.Substring(0, 4), out year))
							{
								age = RMR.Z - year;
							}
						}
					}
					if (!child.QK())
					{
						if (!string.IsNullOrEmpty(child.Q))
						{
							if (!child.RK())
							{
								// Ages are year differences, so a child reaching 18 in the year
								// passes this test and would also pass the >= 18 tests used for
								// adults.
								if (!string.IsNullOrEmpty(child.C) && age != -1 && age <= 18)
								{
									if (!this.NJ(child.V))
									{
										if (this.QOK(child.Q, child.C))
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
		/// Fills items with one minor-child entry per row COK counts, writing A07 always and the
		/// remaining amounts only when TJ accepts them.
		/// </summary>
		private void ROK(ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Enfant_mineur[] items)
		{
			int index = 0;
			foreach (DataRow dataRow in this.CD.TP_A_A.Rows)
			{
				ZenleRex.TaxEngine2014.TaxQCDataRep.PVC child = dataRow as ZenleRex.TaxEngine2014.TaxQCDataRep.PVC;
				int age = -1;
				if (!child.WK())
				{
					if (child.D.Length == 8)
					{
						int year = 0;
						if (int.TryParse(child.D.Substring(0, 4), out year))
						{
							age = RMR.Z - year;
						}
					}
				}
				if (!child.QK())
				{
					if (!string.IsNullOrEmpty(child.Q))
					{
						if (!child.RK())
						{
							if (!string.IsNullOrEmpty(child.C) && age != -1 && age <= 18)
							{
								// The logical inverse of COK's two tests, so the same rows are
								// skipped that COK leaves uncounted.
								if (this.NJ(child.V) || !this.QOK(child.Q, child.C))
								{
									continue;
								}
								ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Enfant_mineur entry = new ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Enfant_mineur();
								entry.A02 = child.C;
								entry.A03 = child.Q;
								if (child.R != 0)
								{
									entry.A04 = Convert.ToString(child.R);
								}
								if (child.D.Length == 8)
								{
									entry.A05 = this.FXK(child.D);
								}
								entry.A06 = this.SOK(child.O);
								// A07 is written from W without a TJ or PJ check, unlike the other
								// amounts of this entry.
								entry = (this.WXK(entry, "A07", child.W) as ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Enfant_mineur);
								if (this.TJ(child.M))
								{
									entry = (this.WXK(entry, "A09", child.M) as ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Enfant_mineur);
									entry.A10Specified = true;
								}
								if (this.TJ(child.A))
								{
									entry = (this.WXK(entry, "A11", child.A) as ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Enfant_mineur);
									entry.A12Specified = true;
								}
								if (this.TJ(child.N))
								{
									entry = (this.WXK(entry, "A13", child.N) as ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Enfant_mineur);
									entry.A16Specified = true;
								}
								if (this.TJ(child.U))
								{
									entry = (this.WXK(entry, "A19", child.U) as ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Enfant_mineur);
									entry.A20Specified = true;
								}
								if (this.TJ(child.V))
								{
									entry = (this.WXK(entry, "A21", child.V) as ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Enfant_mineur);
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
		/// Returns true when CD.TP_A_B holds a row aged 18 or more by birth year whose Q and C
		/// equal name and firstName exactly; rows with no computable age never match.
		/// </summary>
		private bool DOK(string name, string firstName)
		{
			foreach (DataRow dataRow in this.CD.TP_A_B.Rows)
			{
				ZenleRex.TaxEngine2014.TaxQCDataRep.NVC person = dataRow as ZenleRex.TaxEngine2014.TaxQCDataRep.NVC;
				int age = -1;
				if (!person.BK())
				{
					if (person.D.Length == 8)
					{
						int year = 0;
						if (int.TryParse(person.D.Substring(0, 4), out year))
						{
							age = RMR.Z - year;
						}
					}
				}
				if (!person.L())
				{
					if (!string.IsNullOrEmpty(person.Q))
					{
						if (!person.V())
						{
							if (!string.IsNullOrEmpty(person.C) && age != -1 && age >= 18)
							{
								if (name.Equals(person.Q))
								{
									if (firstName.Equals(person.C))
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
		/// Counts rows of base.L.RQ.Dependant with an eight-character birth date giving an age of
		/// at least 18, WB false, an amount TJ accepts in KK, and a matching adult in TP_A_B found
		/// by DOK from R and D.
		/// </summary>
		private int FOK
		{
			get
			{
				int count = 0;
				foreach (DataRow dataRow in base.L.RQ.Dependant.Rows)
				{
					ZenleRex.TaxEngine2014.TaxDataRep.KVB dependant = dataRow as ZenleRex.TaxEngine2014.TaxDataRep.KVB;
					if (!dependant.WZ())
					{
						if (dependant.C.Length == 8)
						{
							// Unlike the TryParse reads elsewhere, Convert.ToInt32 throws
							// FormatException when the first four characters are not a number,
							// ending the whole count.
							int birthYear = Convert.ToInt32(dependant.C.Substring(0, 4));
							if (!dependant.WZ())
							{
								if (dependant.C.Length == 8 && RMR.Z - birthYear >= 18)
								{
									if (!dependant.WB())
									{
										if (this.TJ(dependant.KK))
										{
											// The dependant's R and D are passed as the name and
											// first name DOK compares against TP_A_B's Q and C.
											if (this.DOK(dependant.R, dependant.D))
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
	}
}
