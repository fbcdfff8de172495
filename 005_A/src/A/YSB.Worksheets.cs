/*
 * Fills calculated fields on row U of the federal worksheet and schedule tables from slip tables,
 * shared totals held on CK, V, QK, AK and XK, and fixed thresholds. GN drives the worksheet: it
 * derives B through D from ZK, then runs UBK, IBK, PBK, HBK, NBK, LBK and JBK in that fixed order
 * on the same row. VBK handles Schedule 2: KN can re-gather its amounts, and XQK then applies
 * limits and builds totals. ZQK builds Schedule 4 and also stores its totals in CK and V. QQK and
 * CQK copy one dependant's columns into form fields.
 */
using ZenleRex.TaxEngine2014.TaxDataRep;
using System;
using System.Data;

namespace A
{
	public abstract partial class YSB : FSB
	{
		private void LBK()
		{
			WQQ worksheet = L.RQ.UserFedWorkSheet.Rows[U] as WQQ;
			// Zeroes 18 columns before the bands are worked out. Each name joins a prefix, i from
			// 1 to 3, a second text piece and j from 1 to 7, with j = 4 skipped.
			for (int i = 1; i < 4; i++)
			{
				for (int j = 1; j < 8; j++)
				{
					if (j != 4)
					{
						object[] nameParts = new object[4]
						{
							DER.Z(14166),
							i,
							DER.Z(12654),
							j
						};
						worksheet[string.Concat(nameParts)] = 0.0;
					}
				}
			}
			// Band limits used below: YB tops the first band and SB the second. GB and PB are the
			// fixed amounts added in the second and third bands.
			worksheet.YB = 400.0;
			worksheet.GB = 300.0;
			worksheet.SB = 750.0;
			worksheet.PB = 475.0;
			// The result passed to TU works in three bands. Up to 400 it is 75% of the amount.
			// Above 400 and up to 750 it is 300 plus half the excess over 400. Above 750 and below
			// 1275 it is 475 plus LU of the excess over 750. From 1275 up it is a flat 650.
			double netFederalTax = HJ(L.RQ.UserNetFederalTax, DER.Z(14183));
			if (netFederalTax > 0.0 && netFederalTax < 1275.0)
			{
				if (netFederalTax <= worksheet.YB)
				{
					// ZB and QB both hold the amount, and CB and DB hold 75% of it; for example,
					// 300 gives 225.
					worksheet.ZB = (worksheet.QB = netFederalTax);
					worksheet.CB = (worksheet.DB = worksheet.QB * 0.75);
					TU(DER.Z(14198), DER.Z(14233), worksheet.DB);
				}
				else if (netFederalTax > worksheet.YB && netFederalTax <= worksheet.SB)
				{
					// Example: 600 gives OB = 200, WB = 100 and EB = 400.
					worksheet.FB = netFederalTax;
					worksheet.OB = worksheet.FB - worksheet.YB;
					worksheet.WB = worksheet.OB * 0.5;
					worksheet.EB = worksheet.WB + worksheet.GB;
					TU(DER.Z(14198), DER.Z(14233), worksheet.EB);
				}
				else
				{
					worksheet.HB = netFederalTax;
					worksheet.IB = worksheet.HB - worksheet.SB;
					worksheet.TB = LU(worksheet.IB, 0.3333);
					worksheet.JB = worksheet.TB + worksheet.PB;
					TU(DER.Z(14198), DER.Z(14233), worksheet.JB);
				}
			}
			else if (netFederalTax >= 1275.0)
			{
				TU(DER.Z(14198), DER.Z(14233), 650.0);
			}
			else
			{
				// Zero, negative and NaN amounts all fail both comparisons above, so they land
				// here with 0.
				TU(DER.Z(14198), DER.Z(14233), 0.0);
			}
			if (KK.ZK > KK.L)
			{
				DataTable table = L.RQ.T691;
				if (NJ(HJ(table, DER.Z(5560))))
				{
					KK.ZK = KK.L;
				}
			}
		}

		private void JBK()
		{
			WQQ worksheet = L.RQ.UserFedWorkSheet.Rows[U] as WQQ;
			// income is CK.Q plus CK.D, less a UserT4A column and four V amounts, floored at zero.
			// Only positive CK amounts are added afterward. Example: 30000 - 35000 floors to 0,
			// then EK = 2000 gives 2000.
			double income = CK.Q + CK.D - EU(L.RQ.UserT4A, DER.Z(13439)) - V.C - V.M - V.YK - V.GK;
			if (income < 0.0)
			{
				income = 0.0;
			}
			if (CK.EK > 0.0)
			{
				income += CK.EK;
			}
			if (CK.TK > 0.0)
			{
				income += CK.TK;
			}
			if (CK.NK > 0.0)
			{
				income += CK.NK;
			}
			if (CK.UK > 0.0)
			{
				income += CK.UK;
			}
			if (CK.KZ > 0.0)
			{
				income += CK.KZ;
			}
			// The worksheet is filled only when there is a positive V amount, OJ() is at least 18
			// and income exceeds XQ.
			if ((V.V + XK.WQ > 0.0 || V.V > 0.0) && OJ() >= 18 && income > XQ)
			{
				worksheet.UB = PU(V.YZ, SBK + WK.ER);
				// When the XV test on AK passes, VB is 0, so it adds nothing to XQ and also caps
				// the QK.QZ limit below at 0.
				if (XV(AK, DER.Z(14248)))
				{
					worksheet.VB = 0.0;
				}
				else
				{
					worksheet.VB = PU(QK.BZ, AK.LZ + AK.ZQ);
				}
				worksheet.XQ = worksheet.UB + worksheet.VB;
				// limit is the smaller of CK.N and UB, so CK.N = 500 with UB = 300 gives 300. When
				// NJ(CK.N) holds, it becomes the smaller of QK.QZ and VB instead.
				double limit = CK.N;
				if (worksheet.UB < CK.N)
				{
					limit = worksheet.UB;
				}
				if (NJ(CK.N))
				{
					limit = QK.QZ;
					if (worksheet.VB < limit)
					{
						limit = worksheet.VB;
					}
				}
				worksheet.KQ = limit;
				worksheet.ZQ = CK.BK + QK.RZ;
				worksheet.BQ = worksheet.KQ + worksheet.ZQ;
				worksheet.QQ = PU(worksheet.XQ, worksheet.BQ);
				worksheet.CQ = QK.CZ + V.L;
				worksheet.RQ = QK.DZ + V.QZ;
				worksheet.DQ = worksheet.CQ + worksheet.RQ;
				worksheet.FQ = worksheet.QQ + worksheet.DQ;
				worksheet.OQ = PU(worksheet.FQ, worksheet.YQ);
				// The cap here is this class's VB member, not the worksheet's VB column.
				worksheet.WQ = LU(V.V + XK.WQ, 0.25);
				if (worksheet.WQ > VB)
				{
					worksheet.WQ = VB;
				}
				worksheet.GQ = LU(worksheet.OQ, 0.05);
				worksheet.MQ = PU(worksheet.WQ, worksheet.GQ);
			}
			else
			{
				// The else branch resets the fields set above, except CQ, which keeps whatever it
				// held before.
				worksheet.UB = worksheet.VB = worksheet.XQ = worksheet.KQ = worksheet.ZQ = worksheet.QQ = 0.0;
				worksheet.RQ = worksheet.DQ = worksheet.FQ = worksheet.OQ = worksheet.WQ = worksheet.GQ = worksheet.MQ = 0.0;
			}
		}

		private void UBK()
		{
			WQQ worksheet = L.RQ.UserFedWorkSheet.Rows[U] as WQQ;
			double boxValue = 0.0;
			DataTable userT4E = L.RQ.UserT4E;
			// Looks for a UserT4E row whose column value equals 30 under UJ, stopping at the first
			// match. A null cell keeps the previous row's value, and a value that cannot be cast
			// to double skips that row.
			for (int i = 0; i < userT4E.Rows.Count; i++)
			{
				try
				{
					if (!userT4E.Rows[i].IsNull(userT4E.Columns[DER.Z(4661)]))
					{
						boxValue = (double)userT4E.Rows[i][DER.Z(4661)];
					}
				}
				catch (Exception)
				{
					continue;
				}
				if (UJ(boxValue, 30.0))
				{
					break;
				}
			}
			// The test is repeated because boxValue may be the last non-matching value read, or 0
			// when the table has no rows.
			if (UJ(boxValue, 30.0))
			{
				DataTable table = L.RQ.UserT4E;
				if (TJ(EU(table, DER.Z(3645))) && V.DZ - CK.N - CK.BK + V.L + V.QZ > PZ)
				{
					// EK is V.DZ run through PU with PZ, CK.N and CK.BK in turn. AK is MK capped
					// at EK, and HK is 30% of AK, so an AK of 1000 gives an HK of 300.
					worksheet.MK = PU(EU(L.RQ.UserT4E, DER.Z(3645)), EU(L.RQ.UserT4E, DER.Z(13083)));
					worksheet.EK = PU(V.DZ, PZ);
					worksheet.EK = PU(worksheet.EK, CK.N);
					worksheet.EK = PU(worksheet.EK, CK.BK);
					worksheet.AK = worksheet.MK;
					if (worksheet.AK > worksheet.EK)
					{
						worksheet.AK = worksheet.EK;
					}
					worksheet.HK = worksheet.AK * 0.3;
				}
				else
				{
					worksheet.MK = worksheet.EK = worksheet.AK = worksheet.HK = 0.0;
				}
			}
			else
			{
				worksheet.MK = worksheet.EK = worksheet.AK = worksheet.HK = 0.0;
			}
			// The rest runs on every call whatever the branch above. L and WK reuse HK, so a
			// zeroed HK carries into XK and GK.
			worksheet.O = CK.O;
			worksheet.W = CK.RZ;
			worksheet.M = worksheet.O + worksheet.W;
			worksheet.A = EU(L.RQ.UserT4AOAS, DER.Z(3976)) + V.KZ;
			worksheet.S = PU(worksheet.M, worksheet.A);
			worksheet.N = PU(V.DZ, SBK + WK.ER);
			worksheet.L = worksheet.HK;
			worksheet.U = CK.N;
			worksheet.V = CK.BK;
			worksheet.XK = worksheet.L + worksheet.U + worksheet.V;
			worksheet.KK = PU(worksheet.N, worksheet.XK);
			worksheet.ZK = V.L;
			worksheet.BK = V.QZ;
			worksheet.QK = worksheet.ZK + worksheet.BK;
			worksheet.CK = worksheet.KK + worksheet.QK;
			worksheet.DK = PU(worksheet.CK, worksheet.RK);
			worksheet.FK = LU(worksheet.DK, 0.15);
			// YK is the smaller of FK and S.
			worksheet.YK = ((worksheet.FK > worksheet.S) ? worksheet.S : worksheet.FK);
			worksheet.WK = worksheet.L;
			worksheet.GK = worksheet.YK + worksheet.WK;
		}

		private void GN()
		{
			WQQ worksheet = L.RQ.UserFedWorkSheet.Rows[U] as WQQ;
			// Unlike the step methods, which fetch row U themselves and do not test for null, GN
			// returns early on a missing row.
			if (worksheet == null)
			{
				return;
			}
			double difference = 0.0;
			worksheet.B = ZK.W;
			worksheet.Q = ZK.AK;
			worksheet.C = ZK.KK + ZK.ZK + ZK.GK + ZK.MK;
			difference = worksheet.Q - worksheet.C;
			// R is Q less C, and D is B less R, each floored at zero. For example, Q = 500, C =
			// 200 and B = 250 give R = 300 and D = 0.
			worksheet.R = ((difference > 0.0) ? difference : 0.0);
			difference = worksheet.B - worksheet.R;
			worksheet.D = ((difference > 0.0) ? difference : 0.0);
			UBK();
			IBK();
			PBK();
			// HBK is handed the row fetched here, while the other steps fetch it again.
			HBK(worksheet);
			NBK();
			LBK();
			JBK();
		}

		private void KN(TQQ schedule, bool recalculate)
		{
			// When recalculate is false or the XV test passes, the seven gathered fields are
			// zeroed and nothing is read.
			if (!recalculate || XV(schedule, DER.Z(14263)))
			{
				schedule.B = 0.0;
				schedule.Q = 0.0;
				schedule.C = 0.0;
				schedule.R = 0.0;
				schedule.O = 0.0;
				schedule.W = 0.0;
				schedule.S = 0.0;
				return;
			}
			// multiplier is 1 when L.TZ is set and IZK otherwise. It is applied through LU to B
			// and S only.
			double multiplier = 1.0;
			if (!L.TZ)
			{
				multiplier = IZK;
			}
			schedule.B = LU(KZK.SC(KZK.RQ.UserFedWorkSheet, DER.Z(14274)), multiplier);
			schedule.Q = KZK.SC(KZK.RQ.UserFederalTax, DER.Z(14295));
			schedule.C = KZK.SC(KZK.RQ.UserFederalTax, DER.Z(12562));
			schedule.S = LU(KZK.SC(KZK.RQ.UserFederalTax, DER.Z(14310)), multiplier);
			// R takes the Schedule 11 amount only when the UC text equals a fixed string;
			// otherwise it is 0.
			if (KZK.UC(KZK.RQ.UserSchedule11, DER.Z(7302)).Equals(DER.Z(3044)))
			{
				schedule.R = KZK.SC(KZK.RQ.UserSchedule11, DER.Z(4000));
			}
			else
			{
				schedule.R = 0.0;
			}
			double amount = KZK.SC(DER.Z(5452), DER.Z(12168));
			// Above XK.S, the first amount is replaced by LU of a different amount and the
			// constant.
			if (amount > XK.S)
			{
				amount = LU(KZK.SC(DER.Z(3066), DER.Z(4650)), 6.666666666666667);
			}
			schedule.O = amount;
			// W sums fifteen amounts: thirteen from UserFederalTax, one from UserSchedule11 and
			// one from RC269. Three more UserFederalTax amounts are added when RQ is set.
			schedule.W = KZK.SC(KZK.RQ.UserFederalTax, DER.Z(14325)) + KZK.SC(KZK.RQ.UserFederalTax, DER.Z(14340)) + KZK.SC(KZK.RQ.UserFederalTax, DER.Z(14355)) + KZK.SC(KZK.RQ.UserFederalTax, DER.Z(14370)) + KZK.SC(KZK.RQ.UserFederalTax, DER.Z(14385)) + KZK.SC(KZK.RQ.UserFederalTax, DER.Z(14400)) + KZK.SC(KZK.RQ.UserFederalTax, DER.Z(14415)) + KZK.SC(KZK.RQ.UserFederalTax, DER.Z(14430)) + KZK.SC(KZK.RQ.UserFederalTax, DER.Z(14445)) + KZK.SC(KZK.RQ.UserFederalTax, DER.Z(3810)) + KZK.SC(KZK.RQ.UserFederalTax, DER.Z(3095)) + KZK.SC(KZK.RQ.UserFederalTax, DER.Z(3825)) + KZK.SC(KZK.RQ.UserFederalTax, DER.Z(14464)) + KZK.SC(KZK.RQ.UserSchedule11, DER.Z(4474)) + KZK.SC(KZK.RQ.RC269, DER.Z(12977));
			if (RQ)
			{
				schedule.W += KZK.SC(KZK.RQ.UserFederalTax, DER.Z(14479)) + KZK.SC(KZK.RQ.UserFederalTax, DER.Z(14494)) + KZK.SC(KZK.RQ.UserFederalTax, DER.Z(14509));
			}
		}

		protected virtual double MT => HJ(L.RQ.PS2, DER.Z(7136));

		private void VBK()
		{
			TQQ schedule = L.RQ.UserSchedule2.Rows[U] as TQQ;
			if (schedule != null)
			{
				// KN runs only when L.UZ is set. Otherwise XQK limits whatever the row already
				// holds.
				if (L.UZ)
				{
					KN(schedule, true);
				}
				XQK(schedule);
			}
		}

		private void XQK(TQQ schedule)
		{
			// This branch clears QK.QZ and QK.CZ and wipes any nonzero amounts. A message goes
			// through L.IR only when there are amounts to wipe, and L.HQ is held true during the
			// reset and then restored.
			if (!JU || XV(L.RQ.NETFILE, DER.Z(14524)))
			{
				QK.QZ = 0.0;
				QK.CZ = 0.0;
				if (TJ(schedule.A))
				{
					schedule.D = (schedule.M = (schedule.A = 0.0));
				}
				if (TJ(schedule.B + schedule.Q + schedule.C + schedule.R) || TJ(schedule.O + schedule.W))
				{
					string message = DER.Z(14539);
					if (WPC.C)
					{
						message = DER.Z(14576);
					}
					L.IR(DPC.B, YPC.IK, message);
					bool savedFlag = L.HQ;
					L.HQ = true;
					schedule.B = (schedule.Q = (schedule.C = (schedule.R = (schedule.O = (schedule.W = 0.0)))));
					L.HQ = savedFlag;
				}
			}
			else
			{
				// B alone has a 0.0001 tolerance. It is zeroed without a message when WJ() is
				// under 65 and SJ returns non-empty text.
				if (WJ() < 65 && SJ(QK, DER.Z(14611)).Length != 0)
				{
					schedule.B = 0.0;
				}
				else if (schedule.B > DB + 0.0001)
				{
					// Each over-limit amount is zeroed with an L.NR message carrying the limit
					// truncated to int.
					L.NR(DPC.B, YPC.EK, DER.Z(100), (int)DB + "");
					bool savedFlag = L.HQ;
					L.HQ = true;
					schedule.B = 0.0;
					L.HQ = savedFlag;
				}
				if (schedule.Q > GZ)
				{
					schedule.Q = 0.0;
					L.NR(DPC.B, YPC.EK, DER.Z(100), (int)GZ + "");
				}
				// C's limit depends on WJ(): TB at 18 or over, PB below 18.
				if (schedule.C > TB && WJ() >= 18)
				{
					schedule.C = 0.0;
					L.NR(DPC.B, YPC.EK, DER.Z(100), (int)TB + "");
				}
				else if (schedule.C > PB && WJ() < 18)
				{
					schedule.C = 0.0;
					L.NR(DPC.B, YPC.EK, DER.Z(100), (int)PB + "");
				}
				if (schedule.R > NZ)
				{
					schedule.R = 0.0;
					L.NR(DPC.B, YPC.EK, DER.Z(100), (int)NZ + "");
				}
				// D adds S to the four limited amounts. M and A then combine O, W and D through
				// PU.
				schedule.D = schedule.B + schedule.Q + schedule.C + schedule.R + schedule.S;
				schedule.M = PU(schedule.O, schedule.W);
				schedule.A = PU(schedule.D, schedule.M);
			}
		}

		public double KQK()
		{
			double total = 0.0;
			double deductions = 0.0;
			DataTable table = L.YQ(DER.Z(14630));
			if (table == null)
			{
				return 0.0;
			}
			foreach (DataRow row in table.Rows)
			{
				try
				{
					// Only rows whose text column contains either of two markers count. Each one
					// adds PU of one amount and the sum of two others.
					if (!row.IsNull(DER.Z(14641)) && (row[DER.Z(14641)].ToString().Contains(DER.Z(14650)) || row[DER.Z(14641)].ToString().Contains(DER.Z(14671))))
					{
						deductions = Convert.ToDouble(row[DER.Z(3976)]) + Convert.ToDouble(row[DER.Z(14690)]);
						total += PU(Convert.ToDouble(row[DER.Z(4087)]), deductions);
					}
				}
				catch (Exception)
				{
				}
			}
			return total;
		}

		private void ZQK()
		{
			NQQ schedule = L.RQ.UserSchedule4.Rows[U] as NQQ;
			if (schedule == null)
			{
				return;
			}
			schedule.B = AJ(DER.Z(4037)) + EU(L.RQ.UserT4PS, DER.Z(3597)) + EU(L.RQ.T5013, DER.Z(14707)) + GJ(DER.Z(5189));
			schedule.M = AJ(DER.Z(3597)) + EU(L.RQ.UserT4PS, DER.Z(13792)) + EU(L.RQ.T5013, DER.Z(5248)) + GJ(DER.Z(5225));
			// The W and WK totals are also stored in CK.XK and CK.KK, and IK in V.QK.
			schedule.W = schedule.B + schedule.C + schedule.D;
			CK.XK = schedule.W;
			schedule.V = schedule.W + schedule.M + schedule.S + schedule.L;
			AK.A = GJ(DER.Z(3597));
			// AK.V is rebuilt from zero on each call: first from UserT3 against AK.A, then
			// increased by the T5 sums against the matching AJ amounts.
			AK.V = 0.0;
			AK.V = PU(EU(L.RQ.UserT3, DER.Z(3597)), AK.A);
			double amount = AJ(DER.Z(4672)) + AJ(DER.Z(4422)) + AJ(DER.Z(4474)) + AJ(DER.Z(3645));
			GXQ info = AK;
			info.V += PU(EU(L.RQ.T5, DER.Z(4672)) + EU(L.RQ.T5, DER.Z(4422)) + EU(L.RQ.T5, DER.Z(4474)) + EU(L.RQ.T5, DER.Z(3645)), amount);
			schedule.XK = amount + AK.A + GJ(DER.Z(3628)) + EU(L.RQ.T5013, DER.Z(5225)) + EU(L.RQ.T5013, DER.Z(3711)) + EU(L.RQ.T5013, DER.Z(14720)) + KQK();
			// The extra AJ amount goes into XK only when QBK() is false.
			if (!QBK())
			{
				schedule.XK += AJ(DER.Z(4513));
			}
			schedule.WK = schedule.XK + schedule.ZK + schedule.QK + schedule.RK + schedule.FK;
			CK.KK = schedule.WK;
			// AK.O is overwritten, and AK.D set to a fixed string, only when AK.O differs from WK
			// under UJ.
			if (!UJ(AK.O, schedule.WK))
			{
				AK.D = DER.Z(467);
				AK.O = schedule.WK;
			}
			schedule.HK = EU(L.RQ.T5013, DER.Z(14733)) + EU(L.RQ.T5013, DER.Z(14746));
			schedule.EK = SU(L.RQ.L221_2Details);
			schedule.IK = schedule.GK + schedule.EK + schedule.HK;
			V.QK = schedule.IK;
		}

		private int BQK(int dependantNumber)
		{
			// dependantNumber is 1-based. A value below 1, WZ() being true, a C that is not eight
			// characters long, or a non-numeric start all return 0. For example, RMR.Z = 1250 with
			// C starting "1234" gives 16.
			if (dependantNumber < 1)
			{
				return 0;
			}
			KVB dependant = L.RQ.Dependant.Rows[dependantNumber - 1] as KVB;
			if (!dependant.WZ() && dependant.C.Length == 8)
			{
				try
				{
					return RMR.Z - Convert.ToInt32(dependant.C.Substring(0, 4));
				}
				catch (Exception)
				{
				}
			}
			return 0;
		}

		private void QQK(string prefix, int suffix, int dependantNumber)
		{
			// Fields are named prefix plus a fixed part plus the suffix; a suffix of 0 or less
			// adds no text.
			int rowIndex = dependantNumber - 1;
			string suffixText = "";
			if (suffix > 0)
			{
				suffixText = Convert.ToString(suffix);
			}
			L.JQ(DER.Z(3422), prefix + DER.Z(14759) + suffixText, 0, L.XR(L.RQ.Dependant, DER.Z(5743), rowIndex));
			L.JQ(DER.Z(3422), prefix + DER.Z(14764) + suffixText, 0, L.XR(L.RQ.Dependant, DER.Z(5750), rowIndex));
			L.JQ(DER.Z(3422), prefix + DER.Z(14769) + suffixText, 0, L.XR(L.RQ.Dependant, DER.Z(3461), rowIndex));
			L.JQ(DER.Z(3422), prefix + DER.Z(14774) + suffixText, 0, L.XR(L.RQ.Dependant, DER.Z(14779), rowIndex));
			string value = L.XR(L.RQ.Dependant, DER.Z(14794), rowIndex).ToString();
			int splitIndex = -1;
			// A value over 25 characters is split at the first marker found at or after position
			// 20. The head goes to one field and the rest, marker included, to a second field. For
			// example, a 30-character value with the marker at 22 splits into 22 and 8 characters.
			// A shorter value, or one with no marker, goes whole into the first field.
			if (value.Length > 25)
			{
				splitIndex = value.IndexOf(DER.Z(116), 20, value.Length - 20);
			}
			if (splitIndex >= 0)
			{
				L.JQ(DER.Z(3422), prefix + DER.Z(14803) + suffixText, 0, value.Substring(0, splitIndex));
				L.JQ(DER.Z(3422), prefix + DER.Z(14810) + suffixText, 0, value.Substring(splitIndex));
			}
			else
			{
				L.JQ(DER.Z(3422), prefix + DER.Z(14803) + suffixText, 0, value);
			}
		}

		private void CQK(int formRow, int dependantNumber)
		{
			// Performs the same copy as QQK, but into fixed field names on row formRow of a single
			// form.
			int rowIndex = dependantNumber - 1;
			L.JQ(DER.Z(14817), DER.Z(14759), formRow, L.XR(L.RQ.Dependant, DER.Z(5743), rowIndex));
			L.JQ(DER.Z(14817), DER.Z(14764), formRow, L.XR(L.RQ.Dependant, DER.Z(5750), rowIndex));
			L.JQ(DER.Z(14817), DER.Z(14769), formRow, L.XR(L.RQ.Dependant, DER.Z(3461), rowIndex));
			L.JQ(DER.Z(14817), DER.Z(14774), formRow, L.XR(L.RQ.Dependant, DER.Z(14779), rowIndex));
			string value = L.XR(L.RQ.Dependant, DER.Z(14794), rowIndex).ToString();
			int splitIndex = -1;
			if (value.Length > 25)
			{
				splitIndex = value.IndexOf(DER.Z(116), 20, value.Length - 20);
			}
			if (splitIndex >= 0)
			{
				L.JQ(DER.Z(14817), DER.Z(14803), formRow, value.Substring(0, splitIndex));
				L.JQ(DER.Z(14817), DER.Z(14810), formRow, value.Substring(splitIndex));
			}
			else
			{
				L.JQ(DER.Z(14817), DER.Z(14803), formRow, value);
			}
		}

		protected virtual bool ET
		{
			get
			{
				L.RQ.UserFedWorkSheet.Rows[U].ToString();
				// ET is false when YC is off. It is also false when QK.IK equals either of two
				// strings while AK.MK and AK.CK are both not 1. Otherwise it is true.
				if (YC)
				{
					if ((QK.IK.Equals(DER.Z(366)) || QK.IK.Equals(DER.Z(369))) && AK.MK != 1 && (QK.IK.Equals(DER.Z(366)) || QK.IK.Equals(DER.Z(369))) && AK.CK != 1)
					{
						return false;
					}
					return true;
				}
				return false;
			}
		}

		private bool RQK(int[] values, int target)
		{
			// A linear search that returns true on the first match and false for an empty array; a
			// null array throws.
			foreach (int value in values)
			{
				if (value == target)
				{
					return true;
				}
			}
			return false;
		}
	}
}
