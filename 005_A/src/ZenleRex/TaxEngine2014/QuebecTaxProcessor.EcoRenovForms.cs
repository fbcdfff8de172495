/*
 * Maps home eco-renovation data from the TP1029_ER and TP1029_ER1 tables onto the TP1D declaration
 * object and checks it for missing entries. Rows are split by their Seq value. The TP1029_ER row
 * with Seq 0 and the ER1 rows with Seq below 10 feed the Formulaire_1 arrays. The Seq 10 row and
 * the ER1 rows at Seq 10 or above feed the Formulaire_2 arrays. Each fill method builds co-owner,
 * contractor and merchant arrays on the form, and ValidateEcoRenov adds text messages to a
 * caller-supplied collection instead of throwing.
 */
using System;
using System.Collections;
using System.Data;
using System.Collections.Specialized;

namespace ZenleRex.TaxEngine2014
{
	public partial class QuebecTaxProcessor : ProvincialTaxProcessor
	{
		/// <summary>
		/// Splits each ER1 row's L30 and L41 text into a first part of 20 characters and a second
		/// part of at most 17, writing them to the _1 and _2 columns. A null or empty source leaves
		/// both parts as they were, so earlier values survive. Example: a 45-character L30 puts
		/// characters 0 to 19 in L30_1 and 20 to 36 in L30_2, and the last 8 are dropped.
		/// </summary>
		private void SplitEcoRenovNames()
		{
			// Any exception raised while walking the rows is caught and discarded. Rows already
			// processed keep their new values, and the rest are left unchanged.
			try
			{
				IEnumerator rows = VP.TP1029_ER1.Rows.GetEnumerator();
				while (rows.MoveNext())
				{
					var dataRow = (DataRow) rows.Current;
					var row = dataRow as TaxQCDataRep.TP1029_ER1Row;
					if (!row.IsL30Null())
					{
						if (row.L30.Length != 0)
						{
							// Text under 20 characters fits whole into the first part, and the
							// second part is cleared. Exactly 20 characters takes the else branch,
							// where Substring(20) yields an empty second part.
							if (row.L30.Length < 20)
							{
								row.L30_1 = row.L30;
								row.L30_2 = string.Empty;
							}
							else
							{
								row.L30_1 = row.L30.Substring(0, 20);
								row.L30_2 = row.L30.Substring(20);
								// The remainder is capped at 17 characters, so at most 37
								// characters of the text are kept in total.
								if (row.L30_2.Length > 17)
								{
									row.L30_2 = row.L30_2.Substring(0, 17);
								}
							}
						}
					}
					// L41 is split by the same 20- and 17-character rule as L30.
					if (!row.IsL41Null())
					{
						if (row.L41.Length != 0)
						{
							if (row.L41.Length < 20)
							{
								row.L41_1 = row.L41;
								row.L41_2 = string.Empty;
							}
							else
							{
								row.L41_1 = row.L41.Substring(0, 20);
								row.L41_2 = row.L41.Substring(20);
								if (row.L41_2.Length > 17)
								{
									row.L41_2 = row.L41_2.Substring(0, 17);
								}
							}
						}
					}
				}
			}
			catch (System.Exception)
			{
			}
		}
		/// <summary>
		/// Fills the Formulaire_1 co-owner, contractor and merchant arrays from the Seq 0 TP1029_ER
		/// row and the ER1 rows with Seq below 10. Co-owners are counted in one pass and copied in
		/// a second, so the array is sized exactly. The two passes use the same tests, so a change
		/// to one must be matched in the other, or the array gets null slots or too few slots.
		/// </summary>
		private void FillEcoRenovForm1(MRQXML.TP1DDeclarationFormulaire_TP1D form)
		{
			TaxQCDataRep.TP1029_ERRow mainRow = null;
			var rows = VP.TP1029_ER.Rows.GetEnumerator();
			TaxQCDataRep.TP1029_ERRow erRow;
			// If several rows carry Seq 0, the last one seen wins. mainRow is used below without a
			// null test, so a Seq 0 row is a precondition of this method.
			while (rows.MoveNext())
			{
				var dataRow = (DataRow) rows.Current;
				erRow = dataRow as TaxQCDataRep.TP1029_ERRow;
				if (erRow.Seq == 0)
				{
					mainRow = erRow;
				}
			}
			// A co-owner counts only when both its L21 and L22 text are present and non-empty. The
			// main row can supply up to two co-owners, one from the _1 columns and one from the _2
			// columns.
			int count = 0;
			if (!mainRow.IsL21_1Null() && mainRow.L21_1.Length > 0 && !mainRow.IsL22_1Null())
			{
				if (mainRow.L22_1.Length > 0)
				{
					count++;
				}
			}
			if (!mainRow.IsL21_2Null())
			{
				if (mainRow.L21_2.Length > 0 && !mainRow.IsL22_2Null() && mainRow.L22_2.Length > 0)
				{
					count++;
				}
			}
			var detailRows = VP.TP1029_ER1.Rows.GetEnumerator();
			TaxQCDataRep.TP1029_ER1Row detailRow;
			while (detailRows.MoveNext())
			{
				var detailDataRow = (DataRow) detailRows.Current;
				detailRow = detailDataRow as TaxQCDataRep.TP1029_ER1Row;
				// Rows with Seq 10 or more belong to the second form and are skipped here.
				if (detailRow.Seq >= 10)
				{
					continue;
				}
				if (!detailRow.IsL21Null())
				{
					if (detailRow.L21.Length > 0 && !detailRow.IsL22Null())
					{
						if (detailRow.L22.Length > 0)
						{
							count++;
						}
					}
				}
			}
			// With no qualifying co-owner, the array property is not assigned at all rather than
			// set to an empty array.
			if (count != 0)
			{
				MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_1 owner = null;
				form.TP1D_Coproprietaires_EcoRenov_Formulaire_1 = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_1[count];
				// count is reused as the write index. After the fill it equals the array length,
				// provided both passes agree.
				count = 0;
				if (!mainRow.IsL21_1Null())
				{
					if (mainRow.L21_1.Length > 0)
					{
						if (!mainRow.IsL22_1Null())
						{
							if (mainRow.L22_1.Length > 0)
							{
								owner = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_1();
								owner.ER210 = mainRow.L21_1;
								owner.ER220 = mainRow.L22_1;
								// The L23 number is kept only if it is positive and its default
								// string form is exactly nine characters long. For example,
								// 12345678 becomes an eight-character string and ER230 stays
								// unset, as does any ten-digit value.
								if (!mainRow.IsL23_1Null() && mainRow.L23_1 > 0)
								{
									string idText1 = Convert.ToString(mainRow.L23_1);
									if (idText1.Length == 9)
									{
										owner.ER230 = idText1;
									}
								}
								// Main-row owners go first, _1 before _2, followed by ER1 owners
								// in table order.
								form.TP1D_Coproprietaires_EcoRenov_Formulaire_1[count++] = owner;
							}
						}
					}
				}
				if (!mainRow.IsL21_2Null())
				{
					if (mainRow.L21_2.Length > 0 && !mainRow.IsL22_2Null())
					{
						if (mainRow.L22_2.Length > 0)
						{
							owner = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_1();
							owner.ER210 = mainRow.L21_2;
							owner.ER220 = mainRow.L22_2;
							if (!mainRow.IsL23_2Null() && mainRow.L23_2 > 0)
							{
								string idText2 = Convert.ToString(mainRow.L23_2);
								if (idText2.Length == 9)
								{
									owner.ER230 = idText2;
								}
							}
							form.TP1D_Coproprietaires_EcoRenov_Formulaire_1[count++] = owner;
						}
					}
				}
				var ownerRows = VP.TP1029_ER1.Rows.GetEnumerator();
				while (ownerRows.MoveNext())
				{
					var ownerDataRow = (DataRow) ownerRows.Current;
					var ownerRow = ownerDataRow as TaxQCDataRep.TP1029_ER1Row;
					// This skip test is the exact negation of the counting test in the detail loop
					// above, which keeps the write index within the array.
					if (ownerRow.Seq >= 10 || ownerRow.IsL21Null() || ownerRow.IsL22Null() || ownerRow.L21.Length == 0 || ownerRow.L22.Length == 0)
					{
						continue;
					}
					owner = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_1();
					owner.ER210 = ownerRow.L21;
					owner.ER220 = ownerRow.L22;
					if (!ownerRow.IsL23Null() && ownerRow.L23 > 0)
					{
						var idText = Convert.ToString(ownerRow.L23);
						if (idText.Length == 9)
						{
							owner.ER230 = idText;
						}
					}
					form.TP1D_Coproprietaires_EcoRenov_Formulaire_1[count++] = owner;
				}
			}
			// Contractors and merchants are gathered into fixed ten-slot buffers, then copied into
			// arrays of exactly the used length.
			var contractors = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_1[10];
			var merchants = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_1[10];
			int contractorCount = 0;
			int merchantCount = 0;
			var workRows = VP.TP1029_ER1.Rows.GetEnumerator();
			while (workRows.MoveNext())
			{
				var workDataRow = (DataRow) workRows.Current;
				var workRow = workDataRow as TaxQCDataRep.TP1029_ER1Row;
				// One ER1 row can yield both a contractor entry and a merchant entry, each gated
				// on its own amount: L36 for contractors and L44 for merchants.
				if (workRow.Seq < 10)
				{
					if (workRow.L36 > 0d)
					{
						var contractor = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_1();
						// The format string has positive, negative and zero sections with no
						// decimals. The amount is therefore rounded to a whole number and grouped
						// with the current culture's separator, so 1234.56 becomes 1,235 under an
						// English culture.
						contractor.ER360 = string.Format("{0:#,###;-#,###;0}", workRow.L36);
						contractor.ER360Specified = true;
						// L35 is optional: at zero or below, ER350 and its Specified flag stay
						// unset.
						if (workRow.L35 > 0d)
						{
							contractor.ER350 = string.Format("{0:#,###;-#,###;0}", workRow.L35);
							contractor.ER350Specified = true;
						}
						if (!workRow.IsL30Null())
						{
							// Names of two characters or fewer are treated as absent.
							if (workRow.L30.Length > 2)
							{
								contractor.ER300 = workRow.L30;
							}
						}
						if (!workRow.IsL31Null())
						{
							// L31 is copied only when it has exactly ten characters; other lengths
							// are dropped without any message.
							if (workRow.L31.Length == 10)
							{
								contractor.ER310 = workRow.L31;
								contractor.ER310Specified = true;
							}
						}
						// ER320 joins a ten-character L32_1 and a four-character L32_2 with a
						// hyphen, so 1234567890 and 0001 give 1234567890-0001. If either length is
						// off, ER320 stays unset.
						if (!workRow.IsL32_1Null())
						{
							if (workRow.L32_1.Length == 10)
							{
								if (!workRow.IsL32_2Null())
								{
									if (workRow.L32_2.Length == 4)
									{
										contractor.ER320 = workRow.L32_1.ToString() + "-" + workRow.L32_2.ToString();
									}
								}
							}
						}
						if (!workRow.IsL33Null())
						{
							// L33 must be longer than seven characters to be sent.
							if (workRow.L33.Length > 7)
							{
								contractor.ER330 = workRow.L33;
								contractor.ER330Specified = true;
							}
						}
						if (!workRow.IsL34Null())
						{
							// Only an eight-character L34 is passed to ToQCDate. ValidateEcoRenov
							// checks the same eight-character values against the tax year.
							if (workRow.L34.Length == 8)
							{
								contractor.ER340 = ToQCDate(workRow.L34);
							}
						}
						// The six L37 parts map one to one onto ER3700 through ER3705. Each null
						// or empty part is skipped, so later parts never shift into earlier slots.
						if (!workRow.IsL37_1Null())
						{
							if (workRow.L37_1.Length > 0)
							{
								contractor.ER3700 = workRow.L37_1;
							}
						}
						if (!workRow.IsL37_2Null())
						{
							if (workRow.L37_2.Length > 0)
							{
								contractor.ER3701 = workRow.L37_2;
							}
						}
						if (!workRow.IsL37_3Null())
						{
							if (workRow.L37_3.Length > 0)
							{
								contractor.ER3702 = workRow.L37_3;
							}
						}
						if (!workRow.IsL37_4Null())
						{
							if (workRow.L37_4.Length > 0)
							{
								contractor.ER3703 = workRow.L37_4;
							}
						}
						if (!workRow.IsL37_5Null())
						{
							if (workRow.L37_5.Length > 0)
							{
								contractor.ER3704 = workRow.L37_5;
							}
						}
						if (!workRow.IsL37_6Null())
						{
							if (workRow.L37_6.Length > 0)
							{
								contractor.ER3705 = workRow.L37_6;
							}
						}
						// Rows whose L36 is zero or negative add no contractor, so contractorCount
						// can be lower than the number of rows.
						contractors[contractorCount++] = contractor;
					}
					// Merchant fields follow the contractor rules: L44 gates the entry, L43 is
					// optional, L41 needs more than two characters, and L42_1 and L42_2 are joined
					// like L32.
					if (workRow.L44 > 0d)
					{
						var merchant = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_1();
						merchant.ER440 = string.Format("{0:#,###;-#,###;0}", workRow.L44);
						merchant.ER440Specified = true;
						if (workRow.L43 > 0d)
						{
							merchant.ER430 = string.Format("{0:#,###;-#,###;0}", workRow.L43);
							merchant.ER430Specified = true;
						}
						if (!workRow.IsL41Null())
						{
							if (workRow.L41.Length > 2)
							{
								merchant.ER410 = workRow.L41;
							}
						}
						if (!workRow.IsL42_1Null())
						{
							if (workRow.L42_1.Length == 10)
							{
								if (!workRow.IsL42_2Null())
								{
									if (workRow.L42_2.Length == 4)
									{
										merchant.ER420 = workRow.L42_1.ToString() + "-" + workRow.L42_2.ToString();
									}
								}
							}
						}
						// The L45 parts map in order onto ER4500 through ER4505, skipping null or
						// empty ones.
						if (!workRow.IsL45_1Null())
						{
							if (workRow.L45_1.Length > 0)
							{
								merchant.ER4500 = workRow.L45_1;
							}
						}
						if (!workRow.IsL45_2Null())
						{
							if (workRow.L45_2.Length > 0)
							{
								merchant.ER4501 = workRow.L45_2;
							}
						}
						if (!workRow.IsL45_3Null())
						{
							if (workRow.L45_3.Length > 0)
							{
								merchant.ER4502 = workRow.L45_3;
							}
						}
						if (!workRow.IsL45_4Null())
						{
							if (workRow.L45_4.Length > 0)
							{
								merchant.ER4503 = workRow.L45_4;
							}
						}
						if (!workRow.IsL45_5Null())
						{
							if (workRow.L45_5.Length > 0)
							{
								merchant.ER4504 = workRow.L45_5;
							}
						}
						if (!workRow.IsL45_6Null())
						{
							if (workRow.L45_6.Length > 0)
							{
								merchant.ER4505 = workRow.L45_6;
							}
						}
						merchants[merchantCount++] = merchant;
					}
				}
			}
			// Only the first contractorCount buffer entries reach the form, and the property is
			// left unassigned when none qualify.
			if (contractorCount > 0)
			{
				form.TP1D_Entrepreneurs_EcoRenov_Formulaire_1 = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_1[contractorCount];
				for (int index = 0; index < contractorCount; index++)
				{
					form.TP1D_Entrepreneurs_EcoRenov_Formulaire_1[index] = contractors[index];
				}
			}
			if (merchantCount > 0)
			{
				form.TP1D_Commercants_EcoRenov_Formulaire_1 = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_1[merchantCount];
				for (int index = 0; index < merchantCount; index++)
				{
					form.TP1D_Commercants_EcoRenov_Formulaire_1[index] = merchants[index];
				}
			}
		}
		/// <summary>
		/// Mirrors FillEcoRenovForm1 for the Formulaire_2 arrays. The main row is the TP1029_ER row
		/// with Seq 10, ER1 rows qualify at Seq 10 or above, and fields such as ER211 and ER3710
		/// take the place of ER210 and ER3700. A change to either method's filtering or formatting
		/// needs the matching change in the other to keep the two forms consistent.
		/// </summary>
		private void FillEcoRenovForm2(MRQXML.TP1DDeclarationFormulaire_TP1D form)
		{
			TaxQCDataRep.TP1029_ERRow mainRow = null;
			var rows = VP.TP1029_ER.Rows.GetEnumerator();
			TaxQCDataRep.TP1029_ERRow erRow;
			while (rows.MoveNext())
			{
				var dataRow = (DataRow) rows.Current;
				erRow = dataRow as TaxQCDataRep.TP1029_ERRow;
				// As in the first form, the last Seq 10 row wins, and mainRow is used below
				// without a null test.
				if (erRow.Seq == 10)
				{
					mainRow = erRow;
				}
			}
			int count = 0;
			if (!mainRow.IsL21_1Null())
			{
				if (mainRow.L21_1.Length > 0)
				{
					if (!mainRow.IsL22_1Null())
					{
						if (mainRow.L22_1.Length > 0)
						{
							count++;
						}
					}
				}
			}
			if (!mainRow.IsL21_2Null() && mainRow.L21_2.Length > 0)
			{
				if (!mainRow.IsL22_2Null())
				{
					if (mainRow.L22_2.Length > 0)
					{
						count++;
					}
				}
			}
			var detailRows = VP.TP1029_ER1.Rows.GetEnumerator();
			TaxQCDataRep.TP1029_ER1Row detailRow;
			while (detailRows.MoveNext())
			{
				var detailDataRow = (DataRow) detailRows.Current;
				detailRow = detailDataRow as TaxQCDataRep.TP1029_ER1Row;
				// The filter is inverted here: rows below Seq 10 belong to the first form.
				if (detailRow.Seq < 10)
				{
					continue;
				}
				if (!detailRow.IsL21Null())
				{
					if (detailRow.L21.Length > 0)
					{
						if (!detailRow.IsL22Null())
						{
							if (detailRow.L22.Length > 0)
							{
								count++;
							}
						}
					}
				}
			}
			if (count != 0)
			{
				MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_2 owner = null;
				form.TP1D_Coproprietaires_EcoRenov_Formulaire_2 = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_2[count];
				count = 0;
				if (!mainRow.IsL21_1Null())
				{
					if (mainRow.L21_1.Length > 0 && !mainRow.IsL22_1Null())
					{
						if (mainRow.L22_1.Length > 0)
						{
							owner = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_2();
							owner.ER211 = mainRow.L21_1;
							owner.ER221 = mainRow.L22_1;
							if (!mainRow.IsL23_1Null() && mainRow.L23_1 > 0)
							{
								string idText1 = Convert.ToString(mainRow.L23_1);
								if (idText1.Length == 9)
								{
									owner.ER231 = idText1;
								}
							}
							form.TP1D_Coproprietaires_EcoRenov_Formulaire_2[count++] = owner;
						}
					}
				}
				if (!mainRow.IsL21_2Null())
				{
					if (mainRow.L21_2.Length > 0 && !mainRow.IsL22_2Null())
					{
						if (mainRow.L22_2.Length > 0)
						{
							owner = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_2();
							owner.ER211 = mainRow.L21_2;
							owner.ER221 = mainRow.L22_2;
							if (!mainRow.IsL23_2Null() && mainRow.L23_2 > 0)
							{
								string idText2 = Convert.ToString(mainRow.L23_2);
								if (idText2.Length == 9)
								{
									owner.ER231 = idText2;
								}
							}
							form.TP1D_Coproprietaires_EcoRenov_Formulaire_2[count++] = owner;
						}
					}
				}
				var ownerRows = VP.TP1029_ER1.Rows.GetEnumerator();
				while (ownerRows.MoveNext())
				{
					var ownerDataRow = (DataRow) ownerRows.Current;
					var ownerRow = ownerDataRow as TaxQCDataRep.TP1029_ER1Row;
					// This must stay the exact negation of the counting test above, so the write
					// index matches the array size.
					if (ownerRow.Seq < 10 || ownerRow.IsL21Null() || ownerRow.IsL22Null() || ownerRow.L21.Length == 0 || ownerRow.L22.Length == 0)
					{
						continue;
					}
					owner = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_EcoRenov_Formulaire_2();
					owner.ER211 = ownerRow.L21;
					owner.ER221 = ownerRow.L22;
					if (!ownerRow.IsL23Null() && ownerRow.L23 > 0)
					{
						var idText = Convert.ToString(ownerRow.L23);
						if (idText.Length == 9)
						{
							owner.ER231 = idText;
						}
					}
					form.TP1D_Coproprietaires_EcoRenov_Formulaire_2[count++] = owner;
				}
			}
			var contractors = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_2[10];
			var merchants = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_2[10];
			int contractorCount = 0;
			int merchantCount = 0;
			var workRows = VP.TP1029_ER1.Rows.GetEnumerator();
			while (workRows.MoveNext())
			{
				var workDataRow = (DataRow) workRows.Current;
				var workRow = workDataRow as TaxQCDataRep.TP1029_ER1Row;
				// Only rows at Seq 10 or above produce second-form contractors and merchants. The
				// per-field length and amount rules match the first form.
				if (workRow.Seq >= 10)
				{
					if (workRow.L36 > 0d)
					{
						var contractor = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_2();
						contractor.ER361 = string.Format("{0:#,###;-#,###;0}", workRow.L36);
						contractor.ER361Specified = true;
						if (workRow.L35 > 0d)
						{
							contractor.ER351 = string.Format("{0:#,###;-#,###;0}", workRow.L35);
							contractor.ER351Specified = true;
						}
						if (!workRow.IsL30Null())
						{
							if (workRow.L30.Length > 2)
							{
								contractor.ER301 = workRow.L30;
							}
						}
						if (!workRow.IsL31Null())
						{
							if (workRow.L31.Length == 10)
							{
								contractor.ER311 = workRow.L31;
								contractor.ER311Specified = true;
							}
						}
						if (!workRow.IsL32_1Null())
						{
							if (workRow.L32_1.Length == 10)
							{
								if (!workRow.IsL32_2Null())
								{
									if (workRow.L32_2.Length == 4)
									{
										contractor.ER321 = workRow.L32_1.ToString() + "-" + workRow.L32_2.ToString();
									}
								}
							}
						}
						if (!workRow.IsL33Null() && workRow.L33.Length > 7)
						{
							contractor.ER331 = workRow.L33;
							contractor.ER331Specified = true;
						}
						if (!workRow.IsL34Null())
						{
							if (workRow.L34.Length == 8)
							{
								contractor.ER341 = ToQCDate(workRow.L34);
							}
						}
						if (!workRow.IsL37_1Null())
						{
							if (workRow.L37_1.Length > 0)
							{
								contractor.ER3710 = workRow.L37_1;
							}
						}
						if (!workRow.IsL37_2Null())
						{
							if (workRow.L37_2.Length > 0)
							{
								contractor.ER3711 = workRow.L37_2;
							}
						}
						if (!workRow.IsL37_3Null())
						{
							if (workRow.L37_3.Length > 0)
							{
								contractor.ER3712 = workRow.L37_3;
							}
						}
						if (!workRow.IsL37_4Null())
						{
							if (workRow.L37_4.Length > 0)
							{
								contractor.ER3713 = workRow.L37_4;
							}
						}
						if (!workRow.IsL37_5Null())
						{
							if (workRow.L37_5.Length > 0)
							{
								contractor.ER3714 = workRow.L37_5;
							}
						}
						if (!workRow.IsL37_6Null())
						{
							if (workRow.L37_6.Length > 0)
							{
								contractor.ER3715 = workRow.L37_6;
							}
						}
						contractors[contractorCount++] = contractor;
					}
					if (workRow.L44 > 0d)
					{
						var merchant = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_2();
						merchant.ER441 = string.Format("{0:#,###;-#,###;0}", workRow.L44);
						merchant.ER441Specified = true;
						if (workRow.L43 > 0d)
						{
							merchant.ER431 = string.Format("{0:#,###;-#,###;0}", workRow.L43);
							merchant.ER431Specified = true;
						}
						if (!workRow.IsL41Null())
						{
							if (workRow.L41.Length > 2)
							{
								merchant.ER411 = workRow.L41;
							}
						}
						if (!workRow.IsL42_1Null())
						{
							if (workRow.L42_1.Length == 10)
							{
								if (!workRow.IsL42_2Null())
								{
									if (workRow.L42_2.Length == 4)
									{
										merchant.ER421 = workRow.L42_1.ToString() + "-" + workRow.L42_2.ToString();
									}
								}
							}
						}
						if (!workRow.IsL45_1Null())
						{
							if (workRow.L45_1.Length > 0)
							{
								merchant.ER4510 = workRow.L45_1;
							}
						}
						if (!workRow.IsL45_2Null())
						{
							if (workRow.L45_2.Length > 0)
							{
								merchant.ER4511 = workRow.L45_2;
							}
						}
						if (!workRow.IsL45_3Null())
						{
							if (workRow.L45_3.Length > 0)
							{
								merchant.ER4512 = workRow.L45_3;
							}
						}
						if (!workRow.IsL45_4Null())
						{
							if (workRow.L45_4.Length > 0)
							{
								merchant.ER4513 = workRow.L45_4;
							}
						}
						if (!workRow.IsL45_5Null())
						{
							if (workRow.L45_5.Length > 0)
							{
								merchant.ER4514 = workRow.L45_5;
							}
						}
						if (!workRow.IsL45_6Null())
						{
							if (workRow.L45_6.Length > 0)
							{
								merchant.ER4515 = workRow.L45_6;
							}
						}
						merchants[merchantCount++] = merchant;
					}
				}
			}
			// Copies the used part of each ten-slot buffer, leaving the property unassigned when
			// the count is zero.
			if (contractorCount > 0)
			{
				form.TP1D_Entrepreneurs_EcoRenov_Formulaire_2 = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_EcoRenov_Formulaire_2[contractorCount];
				for (int index = 0; index < contractorCount; index++)
				{
					form.TP1D_Entrepreneurs_EcoRenov_Formulaire_2[index] = contractors[index];
				}
			}
			if (merchantCount > 0)
			{
				form.TP1D_Commercants_EcoRenov_Formulaire_2 = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Commercants_EcoRenov_Formulaire_2[merchantCount];
				for (int index = 0; index < merchantCount; index++)
				{
					form.TP1D_Commercants_EcoRenov_Formulaire_2[index] = merchants[index];
				}
			}
		}
		/// <summary>
		/// Adds one message per missing or malformed entry instead of stopping at the first. It
		/// checks the Seq 0 and Seq 10 TP1029_ER rows the same way, then checks the L34 value of
		/// every ER1 row, whatever its Seq.
		/// </summary>
		private void ValidateEcoRenov(StringCollection messages)
		{
			TaxQCDataRep.TP1029_ERRow firstRow = null;
			TaxQCDataRep.TP1029_ERRow secondRow = null;
			var rows = VP.TP1029_ER.Rows.GetEnumerator();
			TaxQCDataRep.TP1029_ERRow erRow;
			while (rows.MoveNext())
			{
				var dataRow = (DataRow) rows.Current;
				erRow = dataRow as TaxQCDataRep.TP1029_ERRow;
				if (erRow.Seq == 0)
				{
					firstRow = erRow;
				}
				if (erRow.Seq == 10)
				{
					secondRow = erRow;
				}
			}
			// With neither main row present, the method returns before the L34 check, so ER1 rows
			// alone produce no messages.
			if (firstRow == null && secondRow == null)
			{
				return;
			}
			string firstPrefix;
			if (firstRow != null)
			{
				// This row's checks run only when L116 exceeds 0.01, so a zero or near-zero amount
				// produces no messages.
				if (firstRow.L116 > 0.01)
				{
					firstPrefix = "Maison usag‚e - {0} :\n\n\n\n";
					if (TaxApplication.taxFormLanguage == TaxFormLanguage.FRENCH)
					{
						firstPrefix = "Maison usagÇe - {0} :\n\n\n\n";
					}
					// One message covers the L11_2, L11_3, L12 and L13 group. It is added if any
					// of the first three is null or empty, or if L13 is not exactly six
					// characters.
					if (firstRow.IsL11_2Null() || firstRow.L11_2.Length == 0 || firstRow.IsL11_3Null() || firstRow.L11_3.Length == 0 || firstRow.IsL12Null() || firstRow.L12.Length == 0 || firstRow.IsL13Null() || firstRow.L13.Length != 6)
					{
						messages.Add(string.Format(firstPrefix, "la date d’achat de l’immeuble"));
					}
					// L14 must be exactly four characters long.
					if (firstRow.IsL14Null() || firstRow.L14.Length != 4)
					{
						messages.Add(string.Format(firstPrefix, "l’adresse de l’ancienne résidence"));
					}
					// The nested tests add the message only when none of L15 through L19 is set
					// and passes IsChecked; one checked entry is enough.
					if (firstRow.IsL15Null() || !IsChecked(firstRow.L15))
					{
						if (firstRow.IsL16Null() || !IsChecked(firstRow.L16))
						{
							if (firstRow.IsL17Null() || !IsChecked(firstRow.L17))
							{
								if (firstRow.IsL18Null() || !IsChecked(firstRow.L18))
								{
									if (firstRow.IsL19Null() || !IsChecked(firstRow.L19))
									{
										messages.Add(string.Format(firstPrefix, "la désignation de l’immeuble"));
									}
								}
							}
						}
					}
				}
			}
			string secondPrefix;
			if (secondRow != null)
			{
				// The second row gets the same threshold and the same three checks as the first,
				// using its own prefix.
				if (secondRow.L116 > 0.01)
				{
					secondPrefix = "Non Applicable - {0} :\n\n\n\n";
					if (TaxApplication.taxFormLanguage == TaxFormLanguage.FRENCH)
					{
						secondPrefix = "Non Applicable - {0} :\n\n\n\n";
					}
					if (secondRow.IsL11_2Null() || secondRow.L11_2.Length == 0 || secondRow.IsL11_3Null() || secondRow.L11_3.Length == 0 || secondRow.IsL12Null() || secondRow.L12.Length == 0 || secondRow.IsL13Null() || secondRow.L13.Length != 6)
					{
						messages.Add(string.Format(secondPrefix, "la date d’achat de l’immeuble"));
					}
					if (secondRow.IsL14Null() || secondRow.L14.Length != 4)
					{
						messages.Add(string.Format(secondPrefix, "l’adresse de l’ancienne résidence"));
					}
					if (secondRow.IsL15Null() || !IsChecked(secondRow.L15))
					{
						if (secondRow.IsL16Null() || !IsChecked(secondRow.L16))
						{
							if (secondRow.IsL17Null() || !IsChecked(secondRow.L17))
							{
								if (secondRow.IsL18Null() || !IsChecked(secondRow.L18))
								{
									if (secondRow.IsL19Null() || !IsChecked(secondRow.L19))
									{
										messages.Add(string.Format(secondPrefix, "la désignation de l’immeuble"));
									}
								}
							}
						}
					}
				}
			}
			// Every ER1 row is checked, whatever its Seq, and each bad date adds its own message,
			// so the same text can appear several times.
			var detailRows = VP.TP1029_ER1.Rows.GetEnumerator();
			while (detailRows.MoveNext())
			{
				var detailDataRow = (DataRow) detailRows.Current;
				var detailRow = detailDataRow as TaxQCDataRep.TP1029_ER1Row;
				if (!detailRow.IsL34Null())
				{
					if (detailRow.L34.Length == 8)
					{
						// An eight-character L34 passes if it starts with
						// TaxEngineManager.TAX_YEARST or with the text of TAX_YEAR - 1. Other
						// lengths and null values are not checked here.
						if (!detailRow.L34.StartsWith(TaxEngineManager.TAX_YEARST))
						{
							if (!detailRow.L34.StartsWith(Convert.ToString(TaxEngineManager.TAX_YEAR - 1)))
							{
								messages.Add(TaxApplication.taxFormLanguage == TaxFormLanguage.FRENCH ? "La date d’achat des travaux doit être au cours de l’année d’imposition ou de l’ann‚e prÇcÇdent." : "Date of purchase of the work must be during the taxation year or in the previous year.");
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// True when Nzero accepts Line63 of the TP_V row at rowId and YP.Line395 is above 40, so a
		/// Line395 of exactly 40 gives false. The row indexer throws if rowId falls outside the
		/// table's rows.
		/// </summary>
		public bool RequireSV
		{
			get
			{
				TaxQCDataRep.TP_VRow row = VP.TP_V.Rows[rowId] as TaxQCDataRep.TP_VRow;
				return Nzero(row.Line63) && YP.Line395 > 40;
			}
		}
	}
}
