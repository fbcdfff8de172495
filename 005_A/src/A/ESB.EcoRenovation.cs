/*
 * Fills a TP1D declaration form from the TP1029_ER and TP1029_ER1 tables, and checks the same
 * tables for problems that become user messages. QFK reads the DKR row whose B is 0 and the FKR
 * rows whose B is below 10. CFK does the same for the DKR row whose B is 10 and the FKR rows whose
 * B is 10 or more, writing to the types ending in 2 and to ER fields ending in 1. Both methods
 * size the Coproprietaires array with a counting pass, then fill it in a second pass that uses the
 * same tests. They collect Entrepreneurs and Commercants entries in ten-slot buffers and copy them
 * into arrays of exactly the used length. RFK adds formatted text to a caller-supplied
 * StringCollection. DFK is a read-only flag taken from the TP_V row at index U and from FD.SD.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Windows.Forms;
using System.Xml.Serialization;
using ZenleRex.TaxEngine2014;
using ZenleRex.TaxEngine2014.MRQXML;

namespace A
{
	public partial class ESB : MSB
	{
		/// <summary>
		/// True only when TJ accepts the YB value of the TP_V row at index U and FD.SD is strictly
		/// above 40.0, so an SD of exactly 40.0 gives false.
		/// </summary>
		public bool DFK
		{
			get
			{
				TaxQCDataRep.QKR qkr = CD.TP_V.Rows[U] as TaxQCDataRep.QKR;
				return TJ(qkr.YB) && FD.SD > 40.0;
			}
		}

		/// <summary>
		/// Fills the suffix-1 arrays of the form from the DKR row with B equal to 0 and from the
		/// FKR rows with B below 10. It builds the Coproprietaires array with a count-then-fill
		/// pattern and builds the other two arrays through fixed buffers. Arrays with no qualifying
		/// entries are left unassigned on the form.
		/// </summary>
		private void QFK(TP1DDeclarationFormulaire_TP1D form)
		{
			TaxQCDataRep.DKR dkr = null;
			// The loop never breaks, so if several rows have B equal to 0, the last one is the row
			// used.
			foreach (DataRow dataRow in CD.TP1029_ER.Rows)
			{
				TaxQCDataRep.DKR dkr2 = dataRow as TaxQCDataRep.DKR;
				if (dkr2.B == 0)
				{
					dkr = dkr2;
				}
			}
			// This is the counting pass. Its three tests must stay identical to the fill tests
			// further down. If a fill test accepted more entries than the count, writing past the
			// array would throw. If it accepted fewer, the array would end with null slots.
			int num = 0;
			// The first pair (V, XK) counts only when KB() and BB() are both false and both
			// strings are non-empty. The second pair (ZK, BK) uses DB() and YB() the same way.
			if (!dkr.KB() && dkr.V.Length > 0 && !dkr.BB() && dkr.XK.Length > 0)
			{
				num++;
			}
			if (!dkr.DB() && dkr.ZK.Length > 0 && !dkr.YB() && dkr.BK.Length > 0)
			{
				num++;
			}
			foreach (DataRow dataRow2 in CD.TP1029_ER1.Rows)
			{
				TaxQCDataRep.FKR fkr = dataRow2 as TaxQCDataRep.FKR;
				// Only FKR rows with B below 10 belong to this half of the form. Each qualifying
				// row adds one entry from its Q and C values.
				if (fkr.B < 10 && !fkr.XZ() && fkr.Q.Length > 0 && !fkr.BZ() && fkr.C.Length > 0)
				{
					num++;
				}
			}
			// When nothing qualifies, TP1D_Coproprietaires_EcoRenov_Formulaire_1 is not assigned
			// at all, rather than being set to an empty array.
			if (num != 0)
			{
				TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_1 tp1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_ = null;
				form.TP1D_Coproprietaires_EcoRenov_Formulaire_1 = new TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_1[num];
				// The counter is reset and reused as the write index, so the entries keep the
				// order in which they were counted: V/XK pair, then ZK/BK pair, then FKR rows in
				// table order.
				num = 0;
				if (!dkr.KB() && dkr.V.Length > 0 && !dkr.BB() && dkr.XK.Length > 0)
				{
					tp1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_ = new TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_1();
					tp1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_.ER210 = dkr.V;
					tp1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_.ER220 = dkr.XK;
					// ER230 is set only when KK is positive and its decimal text is exactly 9
					// characters. For example, 123456789 gives "123456789" and is used, while
					// 12345678 gives 8 characters and ER230 stays unset. The entry is still added
					// either way.
					if (!dkr.CB() && dkr.KK > 0L)
					{
						string text = Convert.ToString(dkr.KK);
						if (text.Length == 9)
						{
							tp1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_.ER230 = text;
						}
					}
					form.TP1D_Coproprietaires_EcoRenov_Formulaire_1[num++] = tp1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_;
				}
				if (!dkr.DB() && dkr.ZK.Length > 0 && !dkr.YB() && dkr.BK.Length > 0)
				{
					tp1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_ = new TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_1();
					tp1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_.ER210 = dkr.ZK;
					tp1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_.ER220 = dkr.BK;
					// Same 9-character rule as above, applied to QK for the second pair.
					if (!dkr.WB() && dkr.QK > 0L)
					{
						string text2 = Convert.ToString(dkr.QK);
						if (text2.Length == 9)
						{
							tp1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_.ER230 = text2;
						}
					}
					form.TP1D_Coproprietaires_EcoRenov_Formulaire_1[num++] = tp1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_;
				}
				foreach (DataRow dataRow3 in CD.TP1029_ER1.Rows)
				{
					TaxQCDataRep.FKR fkr2 = dataRow3 as TaxQCDataRep.FKR;
					if (fkr2.B < 10 && !fkr2.XZ() && fkr2.Q.Length > 0 && !fkr2.BZ() && fkr2.C.Length > 0)
					{
						tp1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_ = new TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_1();
						tp1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_.ER210 = fkr2.Q;
						tp1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_.ER220 = fkr2.C;
						// Same 9-character rule, applied to each FKR row's R value.
						if (!fkr2.CZ() && fkr2.R > 0L)
						{
							string text3 = Convert.ToString(fkr2.R);
							if (text3.Length == 9)
							{
								tp1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_.ER230 = text3;
							}
						}
						form.TP1D_Coproprietaires_EcoRenov_Formulaire_1[num++] = tp1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_;
					}
				}
			}
			// The buffers hold up to 10 entries. num2 and num3 count the used slots, and only
			// those slots are copied onto the form at the end.
			TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_1[] array = new TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_1[10];
			TP1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_1[] array2 = new TP1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_1[10];
			int num2 = 0;
			int num3 = 0;
			foreach (DataRow dataRow4 in CD.TP1029_ER1.Rows)
			{
				TaxQCDataRep.FKR fkr3 = dataRow4 as TaxQCDataRep.FKR;
				// A single FKR row can produce an Entrepreneurs entry (V above 0), a Commercants
				// entry (MK above 0), both, or neither.
				if (fkr3.B < 10)
				{
					if (fkr3.V > 0.0)
					{
						TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_1 tp1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_ = new TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_1();
						// Amounts are formatted with the shared DER.Z(17429) format. Setting the
						// matching Specified flag to true is the XmlSerializer convention that
						// makes the optional element appear in the serialized output.
						tp1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_.ER360 = string.Format(DER.Z(17429), fkr3.V);
						tp1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_.ER360Specified = true;
						// ER350 and its flag are set only for a positive U. A zero or negative U
						// leaves them as the new object had them.
						if (fkr3.U > 0.0)
						{
							tp1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_.ER350 = string.Format(DER.Z(17429), fkr3.U);
							tp1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_.ER350Specified = true;
						}
						// D must be at least 3 characters long to be copied.
						if (!fkr3.DZ() && fkr3.D.Length > 2)
						{
							tp1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_.ER300 = fkr3.D;
						}
						// M is copied only when it is exactly 10 characters long.
						if (!fkr3.MZ() && fkr3.M.Length == 10)
						{
							tp1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_.ER310 = fkr3.M;
							tp1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_.ER310Specified = true;
						}
						// ER320 joins a 10-character A and a 4-character S with the DER.Z(17446)
						// separator. If either part has the wrong length, the whole field is
						// skipped.
						if (!fkr3.AZ() && fkr3.A.Length == 10 && !fkr3.SZ() && fkr3.S.Length == 4)
						{
							tp1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_.ER320 = fkr3.A + DER.Z(17446) + fkr3.S;
						}
						// N must be longer than 7 characters to be copied.
						if (!fkr3.TZ() && fkr3.N.Length > 7)
						{
							tp1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_.ER330 = fkr3.N;
							tp1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_.ER330Specified = true;
						}
						// Only an L of exactly 8 characters is passed through FXK to produce
						// ER340.
						if (!fkr3.NZ() && fkr3.L.Length == 8)
						{
							tp1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_.ER340 = FXK(fkr3.L);
						}
						// Each of the six ER370x fields is copied on its own test, so any subset
						// of them can be present.
						if (!fkr3.KB() && fkr3.XK.Length > 0)
						{
							tp1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_.ER3700 = fkr3.XK;
						}
						if (!fkr3.BB() && fkr3.KK.Length > 0)
						{
							tp1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_.ER3701 = fkr3.KK;
						}
						if (!fkr3.CB() && fkr3.ZK.Length > 0)
						{
							tp1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_.ER3702 = fkr3.ZK;
						}
						if (!fkr3.DB() && fkr3.BK.Length > 0)
						{
							tp1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_.ER3703 = fkr3.BK;
						}
						if (!fkr3.YB() && fkr3.QK.Length > 0)
						{
							tp1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_.ER3704 = fkr3.QK;
						}
						if (!fkr3.WB() && fkr3.CK.Length > 0)
						{
							tp1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_.ER3705 = fkr3.CK;
						}
						array[num2++] = tp1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_;
					}
					// MK plays the same role here that V plays above, and GK plays the role of U.
					if (fkr3.MK > 0.0)
					{
						TP1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_1 tp1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_ = new TP1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_1();
						tp1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_.ER440 = string.Format(DER.Z(17429), fkr3.MK);
						tp1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_.ER440Specified = true;
						if (fkr3.GK > 0.0)
						{
							tp1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_.ER430 = string.Format(DER.Z(17429), fkr3.GK);
							tp1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_.ER430Specified = true;
						}
						if (!fkr3.EB() && fkr3.RK.Length > 2)
						{
							tp1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_.ER410 = fkr3.RK;
						}
						// ER420 uses the same 10-plus-4 join as ER320, built from YK and WK.
						if (!fkr3.JB() && fkr3.YK.Length == 10 && !fkr3.VB() && fkr3.WK.Length == 4)
						{
							tp1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_.ER420 = string.Concat(new string[]
							{
								fkr3.YK,
								DER.Z(17446),
								fkr3.WK
							});
						}
						// The six ER450x fields are copied independently, each only when its value
						// is non-empty.
						if (!fkr3.CQ() && fkr3.EK.Length > 0)
						{
							tp1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_.ER4500 = fkr3.EK;
						}
						if (!fkr3.DQ() && fkr3.AK.Length > 0)
						{
							tp1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_.ER4501 = fkr3.AK;
						}
						if (!fkr3.YQ() && fkr3.HK.Length > 0)
						{
							tp1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_.ER4502 = fkr3.HK;
						}
						if (!fkr3.WQ() && fkr3.IK.Length > 0)
						{
							tp1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_.ER4503 = fkr3.IK;
						}
						if (!fkr3.MQ() && fkr3.TK.Length > 0)
						{
							tp1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_.ER4504 = fkr3.TK;
						}
						if (!fkr3.AQ() && fkr3.PK.Length > 0)
						{
							tp1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_.ER4505 = fkr3.PK;
						}
						array2[num3++] = tp1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_;
					}
				}
			}
			// Copying into an array of exactly num2 slots drops the unused buffer slots, so no
			// nulls reach the form. A count of zero leaves the form property unassigned.
			if (num2 > 0)
			{
				form.TP1D_Entrepreneurs_EcoRenov_Formulaire_1 = new TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_1[num2];
				for (int i = 0; i < num2; i++)
				{
					form.TP1D_Entrepreneurs_EcoRenov_Formulaire_1[i] = array[i];
				}
			}
			if (num3 > 0)
			{
				form.TP1D_Commercants_EcoRenov_Formulaire_1 = new TP1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_1[num3];
				for (int j = 0; j < num3; j++)
				{
					form.TP1D_Commercants_EcoRenov_Formulaire_1[j] = array2[j];
				}
			}
		}

		/// <summary>
		/// Same process as QFK, but it reads the DKR row with B equal to 10 and the FKR rows with B
		/// of 10 or more. It writes the suffix-2 arrays and the ER fields ending in 1. Any change
		/// to a test or a field in one method needs the matching change in the other.
		/// </summary>
		private void CFK(TP1DDeclarationFormulaire_TP1D form)
		{
			TaxQCDataRep.DKR dkr = null;
			foreach (DataRow dataRow in CD.TP1029_ER.Rows)
			{
				TaxQCDataRep.DKR dkr2 = dataRow as TaxQCDataRep.DKR;
				// As in QFK, the last row with B equal to 10 wins if there are several.
				if (dkr2.B == 10)
				{
					dkr = dkr2;
				}
			}
			int num = 0;
			if (!dkr.KB() && dkr.V.Length > 0 && !dkr.BB() && dkr.XK.Length > 0)
			{
				num++;
			}
			if (!dkr.DB() && dkr.ZK.Length > 0 && !dkr.YB() && dkr.BK.Length > 0)
			{
				num++;
			}
			foreach (DataRow dataRow2 in CD.TP1029_ER1.Rows)
			{
				TaxQCDataRep.FKR fkr = dataRow2 as TaxQCDataRep.FKR;
				// The B >= 10 test is the opposite of QFK's B < 10 test, so each FKR row is read
				// by one of the two methods.
				if (fkr.B >= 10 && !fkr.XZ() && fkr.Q.Length > 0 && !fkr.BZ() && fkr.C.Length > 0)
				{
					num++;
				}
			}
			if (num != 0)
			{
				TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_2 tp1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_ = null;
				// The size comes from the counting pass above. The fill below must accept exactly
				// the same entries.
				form.TP1D_Coproprietaires_EcoRenov_Formulaire_2 = new TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_2[num];
				num = 0;
				if (!dkr.KB() && dkr.V.Length > 0 && !dkr.BB() && dkr.XK.Length > 0)
				{
					tp1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_ = new TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_2();
					tp1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_.ER211 = dkr.V;
					tp1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_.ER221 = dkr.XK;
					// ER231 is taken only from a positive KK whose decimal text is exactly 9
					// characters. Otherwise the entry is added without it.
					if (!dkr.CB() && dkr.KK > 0L)
					{
						string text = Convert.ToString(dkr.KK);
						if (text.Length == 9)
						{
							tp1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_.ER231 = text;
						}
					}
					form.TP1D_Coproprietaires_EcoRenov_Formulaire_2[num++] = tp1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_;
				}
				if (!dkr.DB() && dkr.ZK.Length > 0 && !dkr.YB() && dkr.BK.Length > 0)
				{
					tp1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_ = new TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_2();
					tp1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_.ER211 = dkr.ZK;
					tp1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_.ER221 = dkr.BK;
					if (!dkr.WB() && dkr.QK > 0L)
					{
						string text2 = Convert.ToString(dkr.QK);
						if (text2.Length == 9)
						{
							tp1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_.ER231 = text2;
						}
					}
					form.TP1D_Coproprietaires_EcoRenov_Formulaire_2[num++] = tp1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_;
				}
				foreach (DataRow dataRow3 in CD.TP1029_ER1.Rows)
				{
					TaxQCDataRep.FKR fkr2 = dataRow3 as TaxQCDataRep.FKR;
					if (fkr2.B >= 10 && !fkr2.XZ() && fkr2.Q.Length > 0 && !fkr2.BZ() && fkr2.C.Length > 0)
					{
						tp1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_ = new TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_2();
						tp1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_.ER211 = fkr2.Q;
						tp1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_.ER221 = fkr2.C;
						if (!fkr2.CZ() && fkr2.R > 0L)
						{
							string text3 = Convert.ToString(fkr2.R);
							if (text3.Length == 9)
							{
								tp1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_.ER231 = text3;
							}
						}
						form.TP1D_Coproprietaires_EcoRenov_Formulaire_2[num++] = tp1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_;
					}
				}
			}
			// Ten-slot buffers again, trimmed to num2 and num3 after the loop.
			TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_2[] array = new TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_2[10];
			TP1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_2[] array2 = new TP1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_2[10];
			int num2 = 0;
			int num3 = 0;
			foreach (DataRow dataRow4 in CD.TP1029_ER1.Rows)
			{
				TaxQCDataRep.FKR fkr3 = dataRow4 as TaxQCDataRep.FKR;
				if (fkr3.B >= 10)
				{
					if (fkr3.V > 0.0)
					{
						TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_2 tp1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_ = new TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_2();
						tp1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_.ER361 = string.Format(DER.Z(17429), fkr3.V);
						tp1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_.ER361Specified = true;
						if (fkr3.U > 0.0)
						{
							tp1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_.ER351 = string.Format(DER.Z(17429), fkr3.U);
							tp1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_.ER351Specified = true;
						}
						if (!fkr3.DZ() && fkr3.D.Length > 2)
						{
							tp1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_.ER301 = fkr3.D;
						}
						if (!fkr3.MZ() && fkr3.M.Length == 10)
						{
							tp1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_.ER311 = fkr3.M;
							tp1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_.ER311Specified = true;
						}
						if (!fkr3.AZ() && fkr3.A.Length == 10 && !fkr3.SZ() && fkr3.S.Length == 4)
						{
							// Same join as QFK: a 10-character A, the DER.Z(17446) separator, and
							// a 4-character S.
							tp1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_.ER321 = fkr3.A + DER.Z(17446) + fkr3.S;
						}
						if (!fkr3.TZ() && fkr3.N.Length > 7)
						{
							tp1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_.ER331 =fkr3. N;
							tp1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_.ER331Specified = true;
						}
						if (!fkr3.NZ() && fkr3.L.Length == 8)
						{
							// As in QFK, only an L of exactly 8 characters goes through FXK.
							tp1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_.ER341 = FXK(fkr3.L);
						}
						if (!fkr3.KB() && fkr3.XK.Length > 0)
						{
							tp1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_.ER3710 = fkr3.XK;
						}
						if (!fkr3.BB() && fkr3.KK.Length > 0)
						{
							tp1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_.ER3711 = fkr3.KK;
						}
						if (!fkr3.CB() && fkr3.ZK.Length > 0)
						{
							tp1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_.ER3712 = fkr3.ZK;
						}
						if (!fkr3.DB() && fkr3.BK.Length > 0)
						{
							tp1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_.ER3713 = fkr3.BK;
						}
						if (!fkr3.YB() && fkr3.QK.Length > 0)
						{
							tp1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_.ER3714 = fkr3.QK;
						}
						if (!fkr3.WB() && fkr3.CK.Length > 0)
						{
							tp1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_.ER3715 = fkr3.CK;
						}
						array[num2++] = tp1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_;
					}
					if (fkr3.MK > 0.0)
					{
						TP1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_2 tp1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_ = new TP1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_2();
						tp1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_.ER441 = string.Format(DER.Z(17429), fkr3.MK);
						tp1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_.ER441Specified = true;
						if (fkr3.GK > 0.0)
						{
							tp1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_.ER431 = string.Format(DER.Z(17429), fkr3.GK);
							tp1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_.ER431Specified = true;
						}
						if (!fkr3.EB() && fkr3.RK.Length > 2)
						{
							tp1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_.ER411 = fkr3.RK;
						}
						if (!fkr3.JB() && fkr3.YK.Length == 10 && !fkr3.VB() && fkr3.WK.Length == 4)
						{
							tp1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_.ER421 = string.Concat(new string[]
							{
								fkr3.YK,
								DER.Z(17446),
								fkr3.WK
							});
						}
						if (!fkr3.CQ() && fkr3.EK.Length > 0)
						{
							tp1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_.ER4510 = fkr3.EK;
						}
						if (!fkr3.DQ() && fkr3.AK.Length > 0)
						{
							tp1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_.ER4511 = fkr3.AK;
						}
						if (!fkr3.YQ() && fkr3.HK.Length > 0)
						{
							tp1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_.ER4512 = fkr3.HK;
						}
						if (!fkr3.WQ() && fkr3.IK.Length > 0)
						{
							tp1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_.ER4513 = fkr3.IK;
						}
						if (!fkr3.MQ() && fkr3.TK.Length > 0)
						{
							tp1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_.ER4514 = fkr3.TK;
						}
						if (!fkr3.AQ() && fkr3.PK.Length > 0)
						{
							tp1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_.ER4515 = fkr3.PK;
						}
						array2[num3++] = tp1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_;
					}
				}
			}
			// Copies only the used slots, and leaves the property unassigned when there are none.
			if (num2 > 0)
			{
				form.TP1D_Entrepreneurs_EcoRenov_Formulaire_2 = new TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_2[num2];
				for (int i = 0; i < num2; i++)
				{
					form.TP1D_Entrepreneurs_EcoRenov_Formulaire_2[i] = array[i];
				}
			}
			if (num3 > 0)
			{
				form.TP1D_Commercants_EcoRenov_Formulaire_2 = new TP1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_2[num3];
				for (int j = 0; j < num3; j++)
				{
					form.TP1D_Commercants_EcoRenov_Formulaire_2[j] = array2[j];
				}
			}
		}

		/// <summary>
		/// Appends messages to the given collection and never clears it, so messages from earlier
		/// checks stay. The indexes returned by Add are not used.
		/// </summary>
		private void RFK(StringCollection messages)
		{
			TaxQCDataRep.DKR dkr = null;
			TaxQCDataRep.DKR dkr2 = null;
			// One pass finds both DKR rows. As in the fill methods, the last row with each B value
			// wins.
			foreach (DataRow dataRow in CD.TP1029_ER.Rows)
			{
				TaxQCDataRep.DKR dkr3 = dataRow as TaxQCDataRep.DKR;
				if (dkr3.B == 0)
				{
					dkr = dkr3;
				}
				if (dkr3.B == 10)
				{
					dkr2 = dkr3;
				}
			}
			// When neither row exists, the method returns before the FKR loop at the end. In that
			// case, L values are not checked either.
			if (dkr == null && dkr2 == null)
			{
				return;
			}
			// These checks run only when JK is above 0.01. For example, a JK of 0.01 or 0.005
			// produces no messages for this row.
			if (dkr != null && dkr.JK > 0.01)
			{
				// The message template depends on whether NGR.D equals YGR.Z. Each message fills
				// the template with a second DER.Z string.
				string text = DER.Z(18899);
				if (NGR.D == YGR.Z)
				{
					text = DER.Z(19002);
				}
				// A single message covers all of these cases: C, R or D empty or flagged by its
				// test method, or W not exactly 6 characters.
				if (dkr.CZ() || dkr.C.Length == 0 || dkr.DZ() || dkr.R.Length == 0 || dkr.YZ() || dkr.D.Length == 0 || dkr.MZ() || dkr.W.Length != 6)
				{
					int num = messages.Add(string.Format(text, DER.Z(18025)));
				}
				// M must be exactly 4 characters, or a message is added.
				if (dkr.AZ() || dkr.M.Length != 4)
				{
					messages.Add(string.Format(text, DER.Z(18032)));
				}
				// This message appears only when all five values (A, S, N, L, U) are flagged or
				// fail XV. One value that passes XV is enough to suppress it.
				if ((dkr.SZ() || !this.XV(dkr.A)) && (dkr.TZ() || !this.XV(dkr.S)) && (dkr.NZ() || !this.XV(dkr.N)) && (dkr.JZ() || !this.XV(dkr.L)) && (dkr.VZ() || !this.XV(dkr.U)))
				{
					int num2 = messages.Add(string.Format(text, DER.Z(18039)));
				}
			}
			// Same three checks for the row with B equal to 10, with its own pair of templates
			// chosen the same way.
			if (dkr2 != null && dkr2.JK > 0.01)
			{
				string text2 = DER.Z(19101);
				if (NGR.D == YGR.Z)
				{
					text2 = DER.Z(19204);
				}
				if (dkr2.CZ() || dkr2.C.Length == 0 || dkr2.DZ() || dkr2.R.Length == 0 || dkr2.YZ() || dkr2.D.Length == 0 || dkr2.MZ() || dkr2.W.Length != 6)
				{
					int num3 = messages.Add(string.Format(text2, DER.Z(18025)));
				}
				if (dkr2.AZ() || dkr2.M.Length != 4)
				{
					int num4 = messages.Add(string.Format(text2, DER.Z(18032)));
				}
				if ((dkr2.SZ() || !this.XV(dkr2.A)) && (dkr2.TZ() || !this.XV(dkr2.S)) && (dkr2.NZ() || !this.XV(dkr2.N)) && (dkr2.JZ() || !this.XV(dkr2.L)) && (dkr2.VZ() || !this.XV(dkr2.U)))
				{
					int num5 = messages.Add(string.Format(text2, DER.Z(18039)));
				}
			}
			// Every FKR row is checked, whatever its B value. Rows whose L is not exactly 8
			// characters are skipped. One message is added per offending row, so the same text can
			// appear several times.
			foreach (DataRow dataRow2 in CD.TP1029_ER1.Rows)
			{
				TaxQCDataRep.FKR fkr = dataRow2 as TaxQCDataRep.FKR;
				// An 8-character L passes when it starts with RMR.B or with the decimal text of
				// RMR.Z minus 1.
				if (!fkr.NZ() && fkr.L.Length == 8 && !fkr.L.StartsWith(RMR.B) && !fkr.L.StartsWith(Convert.ToString(RMR.Z - 1)))
				{
					messages.Add((NGR.D == YGR.Z) ? DER.Z(19547) : DER.Z(19303));
				}
			}
		}
	}
}
