/*
 * Computes several rows of a tax return in place, each method reading shared data tables and
 * writing results onto typed rows picked by the current index U. LZK moves an amount between two
 * sides, runs each side through a four-band selection and caps the outcome at 2000. JZK totals
 * payments and credits into a result row and derives a balance owing or refund. BBK builds the
 * net-income row from three sub-rows and ends by calling VZK, which builds taxable income and then
 * calls XBK, NZK and IRK. BBK can re-enter itself once, guarded by the VQ and CC flags.
 */
using System;

namespace A
{
	public abstract partial class YSB : FSB
	{
		/// <summary>
		/// Works on one FS1A row: if the row does not apply it zeroes the outputs and returns
		/// early; otherwise it moves an amount between the two sides within ±50000, picks a band
		/// for each side, and caps the final figure at 2000 before copying it to KK.B.
		/// </summary>
		protected void LZK()
		{
			ZenleRex.TaxEngine2014.TaxDataRep.YVB row = L.RQ.FS1A.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.YVB;
			double spouseAmount = V.YZ;
			double ownAmount = QK.BZ;
			bool hasSpouse = L.UZ;
			bool ownExcluded = XV(row, DER.Z(12988));
			bool spouseExcluded = hasSpouse && XV(KZK.RQ.FS1A, DER.Z(12988));
			// notEligible starts true, so a failure in any of the four tests below leaves the row
			// ineligible; only when all four pass is it recomputed. For example, own 40000 and
			// spouse 30000 with no spouse exclusion stays ineligible, and no spouse at all makes
			// the row eligible.
			bool notEligible = true;
			if (!XV(L.RQ.T1032, DER.Z(4288)) && !L.TZ && !XV(AK, DER.Z(5924)) && XV(row, DER.Z(12023)))
			{
				notEligible = hasSpouse && spouseAmount < ownAmount && !spouseExcluded;
			}
			// Ineligibility, an own exclusion, JU being false, or a T691 value passing TJ all send
			// control to the reset path, so nothing below runs.
			if (notEligible || ownExcluded || (!JU || TJ(HJ(L.RQ.T691, DER.Z(5560)))))
			{
				if (hasSpouse || ownExcluded)
				{
					// Other columns are cleared through L.JQ only when C, R or W already passes
					// TJ; the DER.Z(7019) and DER.Z(12988) columns are skipped so they survive. An
					// exception ends the loop for the remaining columns.
					if (TJ(row.C) || (TJ(row.R) || TJ(row.W)))
					{
						try
						{
							foreach (System.Data.DataColumn column in row.Table.Columns)
							{
								if (!column.ColumnName.Equals(DER.Z(7019)))
								{
									if (!column.ColumnName.Equals(DER.Z(12988)))
									{
										L.JQ(DER.Z(5140), column.ColumnName, 0d);
									}
								}
							}
						}
						catch (Exception)
						{
						}
					}
				}
				// These values are zeroed even when the column clear above was skipped, so KK.B
				// reads 0 for an ineligible row.
				KK.B = 0d;
				row.M = 0d;
				row.U = 0d;
				row.EK = 0d;
				row.IK = 0d;
				return;
			}
			// O, W, L, MK and HK come from the KZK tables only when L.UZ is set; otherwise they
			// keep what the row already holds.
			if (hasSpouse)
			{
				row.O = KZK.SC(KZK.RQ.UserFederalTax, DER.Z(4650));
				row.W = KZK.SC(KZK.RQ.UserNetFederalTax, DER.Z(13003));
				row.L = KZK.SC(KZK.RQ.UserTaxableIncome, DER.Z(12168));
				row.MK = KZK.SC(KZK.RQ.UserFederalTax, DER.Z(13018));
				row.HK = PU(KZK.SC(KZK.RQ.UserFederalTax, DER.Z(13033)), KZK.SC(KZK.RQ.UserSchedule2, DER.Z(3499)));
			}
			row.C = XK.Q;
			row.R = KK.R;
			row.D = PU(row.C, row.R);
			row.A = PU(row.O, row.W);
			row.S = row.D + row.A;
			row.N = BK.EK;
			// ZK keeps the raw N − L difference before LU and the clamp, so the unadjusted gap
			// stays on the row.
			double split = row.N - row.L;
			row.ZK = split;
			split = LU(split, 0.5);
			// Clamps the moved amount to [-50000, 50000]; for example 62000 becomes 50000. XK gets
			// the negative and KK the positive, so the two sides move by equal and opposite
			// amounts.
			if (split < -50000d)
			{
				split = -50000d;
			}
			else if (split > 50000d)
			{
				split = 50000d;
			}
			row.XK = -split;
			row.KK = split;
			row.BK = row.XK + row.N;
			row.QK = row.KK + row.L;
			// Each adjusted amount is floored at zero after the transfer.
			if (row.BK < 0d)
			{
				row.BK = 0d;
			}
			if (row.QK < 0d)
			{
				row.QK = 0d;
			}
			for (int line = 1; line < 5; line++)
			{
				for (int column = 2; column < 9; column++)
				{
					if (column != 5)
					{
						row[DER.Z(13048) + line + DER.Z(12654) + column] = 0d;
					}
				}
			}
			// Same clearing for the second side's grid, which uses the DER.Z(13055) prefix.
			for (int line = 1; line < 5; line++)
			{
				for (int column = 2; column < 9; column++)
				{
					if (column != 5)
					{
						row[DER.Z(13055) + line + DER.Z(12654) + column] = 0d;
					}
				}
			}
			// Both sides get the same thresholds and base amounts from XK. The first side uses EZ,
			// PZ, XB, SZ, JZ and BB; the second uses GB, PB, ZQ, SB, VB and CQ.
			row.GB = row.EZ = XK.S;
			row.PB = row.PZ = XK.KK;
			row.ZQ = row.XB = XK.DK;
			row.SB = row.SZ = XK.U;
			row.VB = row.JZ = XK.QK;
			row.CQ = row.BB = XK.WK;
			// The branches are tested in order, so the first band whose upper bound is at least BK
			// wins. The excess over that band's lower bound goes through LU with the band's rate
			// (0.15, 0.22, 0.26 or 0.29), and the band's base is added. The lowest band subtracts
			// FZ instead. Only the chosen band's cells are written, and CK holds the result.
			if (row.BK <= row.EZ)
			{
				row.DZ = row.BK;
				row.YZ = row.DZ - row.FZ;
				row.OZ = LU(row.YZ, 0.15);
				row.GZ = row.OZ + row.WZ;
				row.CK = row.GZ;
			}
			else if (row.BK <= row.PZ && row.BK > row.EZ)
			{
				row.MZ = row.BK;
				row.AZ = row.MZ - row.EZ;
				row.HZ = LU(row.AZ, 0.22);
				row.IZ = row.HZ + row.SZ;
				row.CK = row.IZ;
			}
			else if (row.BK <= row.XB && row.BK > row.PZ)
			{
				row.TZ = row.BK;
				row.NZ = row.TZ - row.PZ;
				row.LZ = LU(row.NZ, 0.26);
				row.UZ = row.LZ + row.JZ;
				row.CK = row.UZ;
			}
			else
			{
				row.VZ = row.BK;
				row.KB = row.VZ - row.XB;
				row.ZB = LU(row.KB, 0.29);
				row.QB = row.ZB + row.BB;
				row.CK = row.QB;
			}
			// Same four-band selection for the second side: QK is compared against GB, PB and ZQ,
			// RB is subtracted in the lowest band, and RK holds the result.
			if (row.QK <= row.GB)
			{
				row.CB = row.QK;
				row.DB = row.CB - row.RB;
				row.FB = LU(row.DB, 0.15);
				row.OB = row.FB + row.YB;
				row.RK = row.OB;
			}
			else if (row.QK <= row.PB && row.QK > row.GB)
			{
				row.WB = row.QK;
				row.EB = row.WB - row.GB;
				row.HB = LU(row.EB, 0.22);
				row.IB = row.HB + row.SB;
				row.RK = row.IB;
			}
			else if (row.QK <= row.ZQ && row.QK > row.PB)
			{
				row.TB = row.QK;
				row.JB = row.TB - row.PB;
				row.UB = LU(row.JB, 0.26);
				row.XQ = row.UB + row.VB;
				row.RK = row.XQ;
			}
			else
			{
				row.KQ = row.QK;
				row.BQ = row.KQ - row.ZQ;
				row.QQ = LU(row.BQ, 0.29);
				row.RQ = row.QQ + row.CQ;
				row.RK = row.RQ;
			}
			row.DK = row.R;
			row.FK = row.W;
			// YK and WK are each side's band amount minus its R or W figure.
			row.YK = row.CK - row.DK;
			row.WK = row.RK - row.FK;
			row.GQ = PU(row.YQ, row.WQ);
			row.MQ = PU(row.FQ, row.GQ);
			row.EQ = PU(row.DQ, row.MQ);
			// WQ is fixed at 11138 and DQ, FQ and YQ are reset. When neither branch below applies,
			// the PU chain runs on these defaults.
			row.WQ = 11138d;
			row.DQ = 0d;
			row.FQ = 0d;
			row.YQ = 0d;
			// With a positive XK.HK, the own figures are used: DQ from XK.HK, FQ from the FS5 row,
			// and YQ set to ownAmount only when FQ is positive, SG() is false and OQ fails XV.
			// Otherwise, when L.UZ is set, the same steps use the KZK figures and spouseAmount.
			if (XK.HK > 0d)
			{
				ZenleRex.TaxEngine2014.TaxDataRep.OVB schedule5 = L.RQ.FS5.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.OVB;
				row.DQ = XK.HK;
				row.FQ = schedule5.C;
				if (row.FQ > 0d)
				{
					if (!row.SG())
					{
						if (!XV(row.OQ))
						{
							row.YQ = ownAmount;
						}
					}
				}
			}
			else if (hasSpouse)
			{
				double spouseCredit = KZK.SC(KZK.RQ.UserFederalTax, DER.Z(13018));
				if (spouseCredit > 0d)
				{
					row.DQ = spouseCredit;
					row.FQ = KZK.SC(KZK.RQ.FS5, DER.Z(3885));
					if (row.FQ > 0d && !row.SG())
					{
						if (!XV(row.OQ))
						{
							row.YQ = spouseAmount;
						}
					}
				}
			}
			// YQ feeds into WQ, then FQ, then DQ, each step going through PU; EQ is the value
			// carried into GK.
			row.GQ = PU(row.YQ, row.WQ);
			row.MQ = PU(row.FQ, row.GQ);
			row.EQ = PU(row.DQ, row.MQ);
			row.GK = row.EQ;
			row.AK = PU(XK.OB, DK.R);
			row.TK = row.GK + row.AK;
			row.PK = row.MK + row.HK;
			// Each side's total goes through LU with 0.15, has its band difference added, and is
			// floored at zero before the two are combined into BZ.
			row.NK = LU(row.TK, 0.15);
			row.JK = LU(row.PK, 0.15);
			row.UK = row.YK;
			row.VK = row.WK;
			row.XZ = row.NK + row.UK;
			if (row.XZ < 0d)
			{
				row.XZ = 0d;
			}
			row.KZ = row.JK + row.VK;
			if (row.KZ < 0d)
			{
				row.KZ = 0d;
			}
			row.BZ = row.XZ + row.KZ;
			row.QZ = row.S;
			row.CZ = row.BZ;
			// RZ is capped at 2000, so 2600 becomes 2000 and 1500 stays 1500; KK.B then carries
			// it.
			row.RZ = PU(row.QZ, row.CZ);
			if (row.RZ > 2000d)
			{
				row.RZ = 2000d;
			}
			KK.B = row.RZ;
			// When PJ accepts KK.B, M, U, EK and IK copy W, L, MK and HK, and any of U, EK or IK
			// that JJ matches is replaced by 1.
			if (PJ(KK.B))
			{
				row.M = row.W;
				row.U = row.L;
				if (JJ(row.U))
				{
					row.U = 1d;
				}
				row.EK = row.MK;
				if (JJ(row.EK))
				{
					row.EK = 1d;
				}
				row.IK = row.HK;
				if (JJ(row.IK))
				{
					row.IK = 1d;
					return;
				}
			}
			else
			{
				// Otherwise the four outgoing columns are zeroed, as on the reset path at the top.
				row.M = 0d;
				row.U = 0d;
				row.EK = 0d;
				row.IK = 0d;
			}
		}

		/// <summary>
		/// Fills the UserTaxResult row and returns at once if it is missing. It gathers slip
		/// amounts into M and moves QZ into or out of M, recording the before and after values on
		/// the T1032 row. It then branches on RQ, sums payments into W and credits into AK, and
		/// splits their difference into IK or TK.
		/// </summary>
		protected void JZK()
		{
			ZenleRex.TaxEngine2014.TaxDataRep.SCQ result = L.RQ.UserTaxResult.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.SCQ;
			if (result == null)
			{
				return;
			}
			ZenleRex.TaxEngine2014.TaxDataRep.UKQ pensionSplit = L.RQ.T1032.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.UKQ;
			result.C = HJ(L.RQ.UserFedWorkSheet, DER.Z(13062));
			result.M = EU(L.RQ.T4, DER.Z(7173)) + EU(L.RQ.UserT4AOAS, DER.Z(7173)) + EU(L.RQ.UserT4RSP, DER.Z(13083))
				+ EU(L.RQ.UserT4A, DER.Z(7173)) + EU(L.RQ.UserT4E, DER.Z(7173)) + EU(L.RQ.UserT4E, DER.Z(4000))
				+ EU(L.RQ.UserT4F, DER.Z(7173)) + EU(L.RQ.UserT4RIF, DER.Z(7147)) + EU(L.RQ.UserT4AP, DER.Z(7173))
				+ EU(L.RQ.T5013, DER.Z(13096)) + EU(L.RQ.T4ARCA, DER.Z(7173));
			// When the T1032 test fails, QZ is taken off M, with CZ holding the value before and
			// RZ the value after. When the test holds, QZ is added, with DZ before and FZ after.
			// The other pair comes from KZK when WQ is set, or is derived from QZ otherwise.
			if (!XV(L.RQ.T1032, DER.Z(4343)))
			{
				pensionSplit.CZ = result.M;
				result.M -= pensionSplit.QZ;
				pensionSplit.RZ = result.M;
				if (WQ)
				{
					pensionSplit.DZ = KZK.SC(KZK.RQ.T1032, DER.Z(13109));
					pensionSplit.FZ = KZK.SC(KZK.RQ.T1032, DER.Z(13126));
				}
				else
				{
					pensionSplit.FZ = pensionSplit.DZ + pensionSplit.QZ;
				}
			}
			else
			{
				pensionSplit.DZ = result.M;
				result.M += pensionSplit.QZ;
				pensionSplit.FZ = result.M;
				if (WQ)
				{
					pensionSplit.CZ = KZK.SC(KZK.RQ.T1032, DER.Z(13143));
					pensionSplit.RZ = KZK.SC(KZK.RQ.T1032, DER.Z(13160));
				}
				else
				{
					pensionSplit.RZ = PU(pensionSplit.CZ, pensionSplit.QZ);
				}
			}
			// N records M after the added amounts but before result.A, so N and M differ by A.
			if (!RQ)
			{
				result.M += EU(L.RQ.RL1, DER.Z(4914));
				result.M += EU(L.RQ.UserT4E, DER.Z(4435));
				result.M += EU(L.RQ.UserT4AOAS, DER.Z(4435));
				result.N = result.M;
				result.M += result.A;
			}
			// M is floored at zero before either branch reads it.
			if (result.M < 0d)
			{
				result.M = 0d;
			}
			if (RQ)
			{
				bool limited = false;
				// Only a positive L is limited. The limit sums the DER.Z(1068) slip amounts
				// (skipping rows whose GU value equals DER.Z(1097), and rows that throw), adds the
				// other slips, adjusts by T1032 in the same direction as M, and goes through LU
				// with 0.45.
				if (TJ(result.L))
				{
					double limit = 0d;
					System.Data.DataTable slips = L.YQ(DER.Z(1068));
					if (slips != null)
					{
						for (int index = 0; index < slips.Rows.Count; index++)
						{
							try
							{
								if (!slips.Rows[index].IsNull(slips.Columns[DER.Z(7173)]))
								{
									if (!GU(slips.Rows[index][DER.Z(5166)].ToString()).Equals(DER.Z(1097)))
									{
										limit += System.Convert.ToDouble(slips.Rows[index][DER.Z(7173)]);
									}
								}
							}
							catch (Exception)
							{
							}
						}
					}
					limit += EU(L.RQ.UserT4AOAS, DER.Z(7173));
					limit += EU(L.RQ.UserT4RSP, DER.Z(13083));
					limit += EU(L.RQ.UserT4A, DER.Z(7173));
					limit += EU(L.RQ.UserT4E, DER.Z(7173));
					limit += EU(L.RQ.UserT4E, DER.Z(4000));
					limit += EU(L.RQ.UserT4F, DER.Z(7173));
					limit += EU(L.RQ.UserT4RIF, DER.Z(7147));
					limit += EU(L.RQ.UserT4AP, DER.Z(7173));
					limit += EU(L.RQ.T5013, DER.Z(13096));
					if (!XV(L.RQ.T1032, DER.Z(4343)))
					{
						limit -= HJ(L.RQ.T1032, DER.Z(13177));
					}
					else
					{
						limit += HJ(L.RQ.T1032, DER.Z(13177));
					}
					limit = LU(limit, 0.45);
					if (result.L > limit)
					{
						limited = true;
						result.L = limit;
					}
				}
				result.U = PU(result.M, result.L);
				result.CK = PU(result.ZK, XK.NQ);
				result.O = 0d;
				result.KK = 0d;
				result.EK = 0d;
				result.XK = 0d;
				// V comes from T691 when its DER.Z(5560) value passes TJ, and from KK.S otherwise,
				// in both cases through LU with 0.165.
				if (TJ(HJ(L.RQ.T691, DER.Z(5560))))
				{
					result.V = LU(HJ(L.RQ.T691, DER.Z(13188)), 0.165);
				}
				else
				{
					result.V = LU(KK.S, 0.165);
				}
				AK.OB = 0d;
				AK.WB = 0d;
				// JI runs when L was lowered or UC equals DER.Z(13197).
				if (limited || UC.Equals(DER.Z(13197)))
				{
					JI();
				}
			}
			else
			{
				result.U = 0d;
				result.V = 0d;
				result.CK = 0d;
				result.L = 0d;
				AK.OB = EU(L.RQ.RL1, DER.Z(4914)) + ZK.A;
				// AK.WB stays 0 when NJ accepts AK.OB. Otherwise it starts from ZK.S and adds R
				// from each RL1 slip that has a positive A and for which both HZ() and RZ() are
				// false.
				if (NJ(AK.OB))
				{
					AK.WB = 0d;
				}
				else
				{
					AK.WB = ZK.S;
					foreach (ZenleRex.TaxEngine2014.TaxDataRep.HKQ slip in L.RQ.RL1.Rows)
					{
						if (!slip.HZ())
						{
							if (slip.A > 0d)
							{
								if (!slip.RZ())
								{
									AK.WB += slip.R;
								}
							}
						}
					}
				}
			}
			JBK();
			if (!L.TZ)
			{
				result.RK = HJ(L.RQ.UserFedWorkSheet, DER.Z(13212));
			}
			else
			{
				result.RK = 0d;
			}
			if (TJ(result.RK))
			{
				// RK is zeroed when EZ has length 4 and UD() is false, or when AZ has length 4 and
				// XF() is false.
				if ((!QK.UD() && QK.EZ.Length == 4) || (!QK.XF() && QK.AZ.Length == 4))
				{
					result.RK = 0d;
				}
			}
			result.WK = GJ(DER.Z(13233));
			// XK and O are kept only when WI equals DER.Z(789).
			if (!WI.Equals(DER.Z(789)))
			{
				result.XK = result.O = 0d;
			}
			// W totals B, Q, C, R, D and O. AK starts from U under RQ and from M otherwise, so the
			// two paths count different items.
			double total = 0d;
			total += result.B;
			total += result.Q;
			total += result.C;
			total += result.R;
			total += result.D;
			total += result.O;
			result.W = total;
			if (RQ)
			{
				total = result.U;
			}
			else
			{
				total = result.M;
			}
			GQK();
			result.MK = SU(L.RQ.L476Details);
			total += result.V;
			total += result.CK;
			total += result.RK;
			total += result.DK;
			total += result.YK;
			total += result.WK;
			total += result.GK;
			total += result.MK;
			if (!RQ)
			{
				total += result.KK;
				total += result.ZK;
				total += result.EK;
				total += result.XK;
			}
			result.AK = total;
			// HK is W − AK. For example, W 5000 and AK 5800 give HK −800, so TK becomes 800 and IK
			// 0. When HK is zero, both are 0.
			result.HK = result.W - result.AK;
			if (result.HK < 0d)
			{
				result.TK = -result.HK;
				result.IK = 0d;
			}
			else
			{
				result.IK = result.HK;
				result.TK = 0d;
			}
			// FT runs before GKK, and any exception from GKK is discarded, leaving the row as
			// computed.
			FT();
			try
			{
				GKK();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Zeroes NK and JK on ZK; being virtual, a derived class may compute them instead.
		/// </summary>
		protected virtual void FT()
		{
			ZK.NK = 0d;
			ZK.JK = 0d;
		}

		/// <summary>
		/// Returns CK.DZ unless V.DZ − CK.N − CK.BK + V.L + V.QZ exceeds CB and CK.RZ is positive.
		/// In that case it returns RZ reduced through PU by V.FZ against CK.O + HK.HK, plus CK.QZ
		/// and CK.CZ. Because the comparisons are negated, a NaN also yields CK.DZ.
		/// </summary>
		private double UZK
		{
			get
			{
				double available = V.DZ - CK.N - CK.BK + V.L + V.QZ;
				if (!(available > CB) || !(CK.RZ > 0d))
				{
					return CK.DZ;
				}
				double reduction = PU(V.FZ, CK.O + HK.HK);
				double remaining = PU(CK.RZ, reduction);
				return remaining + CK.QZ + CK.CZ;
			}
		}

		/// <summary>
		/// Rebuilds the UserTaxableIncome row, sums its parts into MK, and sets EK to V.YZ minus
		/// that total, floored at zero. XBK runs only when UJ rejects the old and new EK; NZK, IRK
		/// and NZK then always run in that order.
		/// </summary>
		private void VZK()
		{
			ZenleRex.TaxEngine2014.TaxDataRep.HCQ income = L.RQ.UserTaxableIncome.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.HCQ;
			if (income == null)
			{
				return;
			}
			income.B = EU(L.RQ.T4, DER.Z(10753));
			income.Q = EU(L.RQ.T4, DER.Z(3676));
			// When DZ() holds or W fails XV, and L.CQ is false, O takes the UZK value unless UJ
			// accepts the pair. Otherwise O is only capped at CK.DZ.
			if ((income.DZ() || !XV(income.W)) && !L.CQ)
			{
				double limit = UZK;
				if (!UJ(limit, income.O))
				{
					income.O = limit;
				}
			}
			else if (income.O > CK.DZ)
			{
				income.O = CK.DZ;
			}
			income.R = EU(L.RQ.T4, DER.Z(3689)) + EU(L.RQ.T4, DER.Z(10740));
			// D is half the T1212 value. RK weights two UserT1Line115 values by 0.15 and 0.5, so
			// 1000 and 200 give 150 + 100 = 250.
			income.D = HJ(L.RQ.T1212, DER.Z(3499)) * 0.5;
			income.C = income.R + income.D + HJ(L.RQ.T691, DER.Z(13246)) + HJ(L.RQ.RC310, DER.Z(13253));
			income.CK = HJ(L.RQ.UserT4E, DER.Z(4087));
			income.RK = HJ(L.RQ.UserT1Line115, DER.Z(4377)) * 0.15 + HJ(L.RQ.UserT1Line115, DER.Z(13264)) * 0.5;
			income.QK = income.CK + income.RK + income.DK + income.FK + income.YK + income.WK + income.GK;
			income.M = income.A + income.S + income.N;
			double total = 0d;
			total += income.B;
			total += income.Q;
			total += income.C;
			total += income.O;
			total += income.M;
			income.L = income.U + income.XK + income.V;
			total += income.L;
			total += income.KK;
			total += income.ZK;
			if (TJ(HJ(L.RQ.T2222, DER.Z(3645))))
			{
				// ZI is called on the DER.Z(4639) form when it exists; a null form is skipped.
				DSB form = L.HR(DER.Z(4639), 0);
				if (form != null)
				{
					form.ZI();
				}
			}
			total += income.BK;
			total += income.QK;
			income.MK = total;
			double previous = income.EK;
			double remaining = V.YZ - total;
			// For example, V.YZ 50000 with a total of 62000 gives −12000, which is stored as 0.
			income.EK = remaining < 0d ? 0d : remaining;
			if (!UJ(previous, income.EK))
			{
				XBK();
			}
			NZK();
			IRK();
			NZK();
		}

		/// <summary>
		/// Calls ZI on the DER.Z(13281) form only when UJ rejects BK.EK against the T1A row's C;
		/// KBK makes the same call unconditionally.
		/// </summary>
		private void XBK()
		{
			ZenleRex.TaxEngine2014.TaxDataRep.PZQ row = L.RQ.T1A.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.PZQ;
			if (!UJ(BK.EK, row.C))
			{
				DSB form = L.HR(DER.Z(13281), 0);
				if (form != null)
				{
					form.ZI();
				}
			}
		}

		private void KBK()
		{
			DSB form = L.HR(DER.Z(13281), 0);
			if (form != null)
			{
				form.ZI();
			}
		}

		/// <summary>
		/// Sums the DER.Z(4869) column over rows whose DER.Z(4709) text equals RMR.B, skipping
		/// nulls. A row that throws is skipped, and a missing table gives 0.
		/// </summary>
		private double ZBK()
		{
			double total = 0d;
			System.Data.DataTable table = L.YQ(DER.Z(13288));
			if (table == null)
			{
				return 0d;
			}
			for (int index = 0; index < table.Rows.Count; index++)
			{
				try
				{
					if (!table.Rows[index].IsNull(table.Columns[DER.Z(4709)]))
					{
						if (table.Rows[index][DER.Z(4709)].ToString().Equals(RMR.B))
						{
							if (!table.Rows[index].IsNull(table.Columns[DER.Z(4869)]))
							{
								total += System.Convert.ToDouble(table.Rows[index][DER.Z(4869)]);
							}
						}
					}
				}
				catch (Exception)
				{
				}
			}
			return total;
		}

		/// <summary>
		/// Builds the RC267, RC268 and RC269 rows and the UserNetIncome row, then computes RZ, DZ
		/// and YZ. It returns early if the net-income row is missing or XR is set. With K true it
		/// stops after YZ; otherwise it may write YZ through KZK and repeat itself once, then calls
		/// XRK and VZK.
		/// </summary>
		private void BBK(bool K)
		{
			ZenleRex.TaxEngine2014.TaxDataRep.DKQ rc267Row = L.RQ.RC267.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.DKQ;
			ZenleRex.TaxEngine2014.TaxDataRep.FKQ rc268Row = L.RQ.RC268.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.FKQ;
			ZenleRex.TaxEngine2014.TaxDataRep.AQQ netIncome = L.RQ.UserNetIncome.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.AQQ;
			if (netIncome == null)
			{
				return;
			}
			if (XR)
			{
				return;
			}
			double total = 0d;
			// Each C is B capped at Q; for example, B 8000 with Q 6000 gives 6000. RC267's W is D
			// capped at 24930.
			rc267Row.C = rc267Row.B;
			if (rc267Row.C > rc267Row.Q)
			{
				rc267Row.C = rc267Row.Q;
			}
			rc267Row.D = LU(rc267Row.R, 0.18);
			rc267Row.O = 24930d;
			rc267Row.W = rc267Row.D;
			if (rc267Row.W > rc267Row.O)
			{
				rc267Row.W = rc267Row.O;
			}
			rc268Row.C = rc268Row.B;
			if (rc268Row.C > rc268Row.Q)
			{
				rc268Row.C = rc268Row.Q;
			}
			rc268Row.R = PU(HJ(L.RQ.UserSchedule7, DER.Z(13303)) + ZBK(), V.B);
			rc268Row.D = HJ(L.RQ.UserSchedule7, DER.Z(5166));
			rc268Row.O = PU(rc268Row.R, rc268Row.D);
			rc268Row.W = rc268Row.O;
			if (rc268Row.W > rc268Row.C)
			{
				rc268Row.W = rc268Row.C;
			}
			rc268Row.M = 24930d;
			rc268Row.N = LU(rc268Row.S, 0.1);
			rc268Row.U = LU(rc268Row.V, 0.1);
			rc268Row.XK = rc268Row.U;
			if (rc268Row.XK < rc268Row.L)
			{
				rc268Row.XK = rc268Row.L;
			}
			rc268Row.KK = 0d;
			// KK starts at M (24930) and is lowered to each of A, N and XK that passes TJ, ending
			// at the smallest bound that applies. For example, A 20000, N 15000 and XK failing TJ
			// give 15000. If none of the three passes, KK stays 0.
			if (TJ(rc268Row.A) || (TJ(rc268Row.N) || TJ(rc268Row.XK)))
			{
				rc268Row.KK = rc268Row.M;
				if (TJ(rc268Row.A))
				{
					if (rc268Row.KK > rc268Row.A)
					{
						rc268Row.KK = rc268Row.A;
					}
				}
				if (TJ(rc268Row.N))
				{
					if (rc268Row.KK > rc268Row.N)
					{
						rc268Row.KK = rc268Row.N;
					}
				}
				if (TJ(rc268Row.XK))
				{
					if (rc268Row.KK > rc268Row.XK)
					{
						rc268Row.KK = rc268Row.XK;
					}
				}
			}
			rc268Row.ZK = rc268Row.KK;
			// ZK is forced to 1 when JJ matches ZK but not C.
			if (!JJ(rc268Row.C))
			{
				if (JJ(rc268Row.ZK))
				{
					rc268Row.ZK = 1d;
				}
			}
			ZenleRex.TaxEngine2014.TaxDataRep.YKQ rc269Row = L.RQ.RC269.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.YKQ;
			rc269Row.B = EU(L.RQ.T4, DER.Z(5981));
			rc269Row.C = rc269Row.B + rc269Row.Q;
			// C is capped at LZ. ZK is capped at both XK and 12465, and RK is BK capped at 24930.
			if (rc269Row.C > LZ)
			{
				rc269Row.C = LZ;
			}
			rc269Row.R = JZ;
			rc269Row.D = PU(rc269Row.C, rc269Row.R);
			rc269Row.O = LU(rc269Row.D, 0.0495);
			rc269Row.W = XK.RZ;
			rc269Row.M = PU(rc269Row.O, rc269Row.W);
			rc269Row.S = rc269Row.M;
			if (rc269Row.S > rc269Row.A)
			{
				rc269Row.S = rc269Row.A;
			}
			rc269Row.L = PU(rc269Row.A, rc269Row.S);
			rc269Row.U = rc269Row.N + rc269Row.L;
			rc269Row.XK = LU(rc269Row.V, 0.09);
			rc269Row.KK = 12465d;
			rc269Row.ZK = rc269Row.U;
			if (rc269Row.ZK > rc269Row.XK)
			{
				rc269Row.ZK = rc269Row.XK;
			}
			if (rc269Row.ZK > rc269Row.KK)
			{
				rc269Row.ZK = rc269Row.KK;
			}
			rc269Row.BK = LU(rc269Row.QK, 0.18);
			rc269Row.CK = 24930d;
			rc269Row.RK = rc269Row.BK;
			if (rc269Row.RK > rc269Row.CK)
			{
				rc269Row.RK = rc269Row.CK;
			}
			// AK.VB and AK.UB use the same sub-row figures that feed netIncome.Q and C below.
			AK.VB = rc267Row.R + rc269Row.V;
			AK.UB = rc267Row.W + rc268Row.ZK + rc269Row.RK;
			netIncome.Q = EU(L.RQ.T4, DER.Z(5248));
			netIncome.Q += EU(L.RQ.UserT4A, DER.Z(3610));
			netIncome.Q += rc267Row.W + rc268Row.ZK + rc269Row.RK;
			netIncome.R = EU(L.RQ.T4, DER.Z(3976)) + EU(L.RQ.UserT4A, DER.Z(5189));
			netIncome.C = netIncome.R + netIncome.D + rc267Row.C + rc268Row.W + rc269Row.ZK;
			netIncome.N = EU(L.RQ.T4, DER.Z(13314));
			netIncome.M = netIncome.N + netIncome.A;
			HRK();
			TQK();
			CBK();
			netIncome.YK = HJ(L.RQ.RC359, DER.Z(13327)) + HJ(L.RQ.TL2, DER.Z(4546)) + EU(L.RQ.T777, DER.Z(13338))
				+ EU(L.RQ.UserT4PS, DER.Z(13349)) + EU(L.RQ.T4, DER.Z(13362));
			netIncome.JK = SU(L.RQ.L232Details);
			netIncome.AK = netIncome.HK + netIncome.NK + V.TK;
			netIncome.MK = EU(L.RQ.UserT4AOAS, DER.Z(3976)) + V.KZ + EU(L.RQ.UserT4E, DER.Z(13083)) + HJ(L.RQ.T1206, DER.Z(13375))
				+ netIncome.VK + netIncome.EK + netIncome.AK + netIncome.UK + netIncome.JK + netIncome.BZ + netIncome.QZ + netIncome.CZ;
			AK.BQ = EU(L.RQ.UserT4E, DER.Z(13083)) + netIncome.VK;
			AK.EB = EU(L.RQ.UserT4E, DER.Z(4500)) + netIncome.BZ + ZC;
			AK.GB = AK.EB + AK.HB;
			netIncome.XZ = EU(L.RQ.UserT4E, DER.Z(13083)) + netIncome.VK;
			ZT();
			// When BK exceeds FK, a message goes through L.NR and BK is zeroed with L.HQ set true
			// for the write; the earlier HQ is then restored.
			if (netIncome.BK > netIncome.FK)
			{
				L.NR(DPC.B, YPC.HD, DER.Z(13386), DER.Z(13393));
				bool previousFlag = L.HQ;
				L.HQ = true;
				if (!UJ(netIncome.BK, 0d))
				{
					netIncome.BK = 0d;
				}
				L.HQ = previousFlag;
			}
			netIncome.L = EU(L.RQ.RC62, DER.Z(4546));
			total = 0d;
			total += netIncome.C;
			total += netIncome.O;
			total += netIncome.W;
			total += netIncome.M;
			total += netIncome.L;
			total += netIncome.U;
			total += netIncome.KK;
			total += netIncome.ZK;
			total += netIncome.BK;
			total += netIncome.QK;
			// RK counts only under RQ; otherwise it is zeroed and left out.
			if (RQ)
			{
				total += netIncome.RK;
			}
			else
			{
				netIncome.RK = 0d;
			}
			total += netIncome.CK;
			total += netIncome.DK;
			total += netIncome.YK;
			total += netIncome.GK;
			total += netIncome.MK;
			netIncome.RZ = total;
			// DZ is CK.FZ minus the total, floored at 0, and YZ is DZ minus netIncome.FZ, floored
			// at 0. For example, 60000, 8000 and 2000 give DZ 52000 and YZ 50000.
			double remaining = CK.FZ - total;
			netIncome.DZ = remaining < 0d ? 0d : remaining;
			UBK();
			netIncome.FZ = HJ(L.RQ.UserFedWorkSheet, DER.Z(13062));
			double afterDeduction = netIncome.DZ - netIncome.FZ;
			netIncome.YZ = afterDeduction < 0d ? 0d : afterDeduction;
			if (K)
			{
				return;
			}
			// GT runs only when CC is false, L.UZ is set and UJ rejects DC against YZ. CC stays
			// raised for the duration of the call.
			if (!CC)
			{
				if (L.UZ)
				{
					if (!UJ(DC, netIncome.YZ))
					{
						CC = true;
						GT();
						CC = false;
					}
				}
			}
			if (L.UZ)
			{
				double ownAmount = QK.BZ;
				double storedAmount = KZK.SC(KZK.RQ.UserInfo, DER.Z(12395));
				// A changed YZ is written back to KZK. If VQ is clear and QK.BZ lies between the
				// stored and new values, or equals one of them, BBK runs again with VQ set and
				// this call returns. For example, own 40000, stored 35000 and new 45000 triggers
				// the repeat.
				if (!UJ(storedAmount, netIncome.YZ))
				{
					KZK.JQ(KZK.RQ.UserInfo, DER.Z(12395), netIncome.YZ);
					if (!VQ)
					{
						if (!(ownAmount < storedAmount && ownAmount < netIncome.YZ) && !(ownAmount > storedAmount && ownAmount > netIncome.YZ))
						{
							VQ = true;
							BBK(false);
							return;
						}
					}
					VQ = false;
				}
				if (PQK)
				{
					UI(true);
				}
				else
				{
					UI(false);
				}
				// The DER.Z(546) entry is chosen by NJ applied to YZ truncated to int.
				string status = NJ((int)netIncome.YZ) ? DER.Z(390) : DER.Z(467);
				KZK.JQ(KZK.RQ.UserInfo, DER.Z(546), status);
			}
			XRK();
			// A V that passes TJ is added after XRK, and RZ, DZ and YZ are recomputed with the
			// same floors before VZK reads them.
			if (TJ(netIncome.V))
			{
				total += netIncome.V;
				netIncome.RZ = total;
				remaining = CK.FZ - total;
				netIncome.DZ = remaining < 0d ? 0d : remaining;
				afterDeduction = netIncome.DZ - netIncome.FZ;
				netIncome.YZ = afterDeduction < 0d ? 0d : afterDeduction;
			}
			VZK();
		}

		/// <summary>
		/// True when the DER.Z(7266) table's first-row DER.Z(7285) value equals DER.Z(3044), when
		/// L.TZ is set, or when OJ() is 65 or more.
		/// </summary>
		private bool QBK()
		{
			string value = L.YQ(DER.Z(7266)).Rows[0][DER.Z(7285)].ToString();
			if (value.Equals(DER.Z(3044)) || L.TZ)
			{
				return true;
			}
			if (OJ() >= 65)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// A percentage: CBK passes it to LU as WT/100 (0.43) and stores it as text in S.
		/// </summary>
		protected virtual double WT
		{
			get
			{
				return 43.00d;
			}
		}

		/// <summary>
		/// Fills the RC359 row: W from C and O, M through LU with 0.2, A from Q and M, then N
		/// through LU with WT/100, which is copied to KK.WK.
		/// </summary>
		private void CBK()
		{
			ZenleRex.TaxEngine2014.TaxDataRep.WKQ JJS = L.RQ.RC359.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.WKQ;
			JJS.W = PU(JJS.C, JJS.O);
			JJS.M = LU(JJS.W, 0.2d);
			JJS.A = PU(JJS.Q, JJS.M);
			JJS.S = System.Convert.ToString(WT);
			JJS.N = LU(JJS.A, (WT / 100d));
			KK.WK = JJS.N;
		}
	}
}
