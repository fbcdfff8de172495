/*
 * Recomputes aggregate columns in several DataTables and builds totals from them. SWK and IWK
 * first reset existing cells to 0.0, then loop over the largest row count among their source
 * tables, reading per-row sums through L.SC and writing each through L.JQ only when TJ accepts it.
 * The total properties (TWK, PWK, NWK, LWK) fill fields of CD table rows or of FD, return their
 * sum, and store an error code in FD: each check has its own number, and a second failure turns it
 * into one shared code. JWK, UWK and VWK derive a capped amount, a sum over L.RQ.T4 rows and a
 * string in FD.NK.
 */
using System;
using System.Data;
using ZenleRex.TaxEngine2014;

namespace A
{
	public partial class ESB : MSB
	{
		/// <summary>
		/// Nothing is reset or recomputed unless both QF and CF exist. The reset runs before the
		/// aggregation pass so that a cell this pass leaves unwritten holds 0.0 instead of a value
		/// from an earlier run.
		/// </summary>
		private void SWK()
		{
			int num;
			int i;
			int num2;
			double num3;
			int j;
			int k;
			double num5;
			if (this.QF != null && this.CF != null)
			{
				num = 0;
				while (num < this.QF.Rows.Count)
				{
					string[] array = new string[] { DER.Z(16406), DER.Z(16439), DER.Z(4936) };
					foreach (string key in array)
					{
						// Only cells that already hold a value are set to 0.0. Null cells stay
						// null, and a column missing from QF is skipped.
						if (this.QF.Columns[key] != null && !this.QF.Rows[num].IsNull(this.QF.Columns[key]))
						{
							this.QF.Rows[num][key] = 0.0;
						}
					}
					num++;
				}
				i = 0;
				while (i < this.CF.Rows.Count)
				{
					string[] array2 = new string[] { DER.Z(23373), DER.Z(23386), DER.Z(23399), DER.Z(23412), DER.Z(23425), DER.Z(23438), DER.Z(23451), DER.Z(23464), DER.Z(23477), DER.Z(23490), DER.Z(23512) };
					foreach (string key2 in array2)
					{
						if (this.CF.Columns[key2] != null && !this.CF.Rows[i].IsNull(this.CF.Columns[key2]))
						{
							this.CF.Rows[i][key2] = 0.0;
						}
					}
					i++;
				}
				// num2 becomes the largest row count of UD, XF, JD and L.RQ.T4ARCA, so j reaches
				// every row of the longest source. With counts 3, 5, 2 and 4, the loop runs j =
				// 0..4.
				num2 = this.UD.Rows.Count;
				if (num2 < this.XF.Rows.Count)
				{
					num2 = this.XF.Rows.Count;
				}
				if (num2 < this.JD.Rows.Count)
				{
					num2 = this.JD.Rows.Count;
				}
				if (num2 < this.L.RQ.T4ARCA.Rows.Count)
				{
					num2 = this.L.RQ.T4ARCA.Rows.Count;
				}
				num3 = 0.0;
				for (j = 0; j < num2; j++)
				{
					// Each block below computes one value for row j and writes it to one target
					// column only when TJ(num3) is true. Otherwise that cell keeps whatever the
					// reset above left in it.
					num3 = this.L.SC(DER.Z(3961), DER.Z(5189), j) + this.L.SC(DER.Z(1068), DER.Z(3976), j);
					if (this.TJ(num3))
					{
						this.L.JQ(DER.Z(4907), DER.Z(16406), j, num3);
					}
					num3 = this.L.SC(DER.Z(3961), DER.Z(15157), j);
					if (this.TJ(num3))
					{
						this.L.JQ(DER.Z(4907), DER.Z(16439), j, num3);
					}
					num3 = this.L.SC(this.L.RQ.UserT4A, DER.Z(1216), j);
					if (this.TJ(num3))
					{
						this.L.JQ(DER.Z(23503), DER.Z(23373), j, num3);
					}
					num3 = this.L.SC(DER.Z(3961), DER.Z(4771), j);
					if (this.TJ(num3))
					{
						this.L.JQ(DER.Z(23503), DER.Z(23512), j, num3);
					}
					num3 = this.L.SC(this.L.RQ.UserT4A, DER.Z(13439), j);
					if (this.TJ(num3))
					{
						this.L.JQ(DER.Z(23503), DER.Z(23386), j, num3);
					}
					num3 = this.L.SC(this.L.RQ.UserT4A, DER.Z(16290), j);
					if (this.TJ(num3))
					{
						this.L.JQ(DER.Z(23503), DER.Z(23490), j, num3);
					}
					num3 = this.L.SC(this.L.RQ.UserT4A, DER.Z(13424), j);
					if (this.TJ(num3))
					{
						this.L.JQ(DER.Z(23503), DER.Z(23399), j, num3);
					}
					num3 = this.L.SC(this.L.RQ.UserT4A, DER.Z(13574), j);
					if (this.TJ(num3))
					{
						this.L.JQ(DER.Z(23503), DER.Z(23412), j, num3);
					}
					num3 = this.L.SC(DER.Z(3961), DER.Z(5895), j);
					if (this.TJ(num3))
					{
						this.L.JQ(DER.Z(23503), DER.Z(23425), j, num3);
					}
					num3 = this.L.SC(DER.Z(3961), DER.Z(4720), j);
					if (this.TJ(num3))
					{
						this.L.JQ(DER.Z(23503), DER.Z(23438), j, num3);
					}
					num3 = this.L.SC(this.L.RQ.UserT4A, DER.Z(13617), j);
					if (this.TJ(num3))
					{
						this.L.JQ(DER.Z(23503), DER.Z(23451), j, num3);
					}
					num3 = this.L.SC(this.L.RQ.UserT4A, DER.Z(13707), j);
					if (this.TJ(num3))
					{
						this.L.JQ(DER.Z(23503), DER.Z(23464), j, num3);
					}
					// Four L.RQ.T4ARCA columns at the same index are added before the single TJ
					// check.
					num3 = this.L.SC(this.L.RQ.T4ARCA, DER.Z(4422), j) + this.L.SC(this.L.RQ.T4ARCA, DER.Z(3658), j) + this.L.SC(this.L.RQ.T4ARCA, DER.Z(4500), j) + this.L.SC(this.L.RQ.T4ARCA, DER.Z(3976), j);
					if (this.TJ(num3))
					{
						this.L.JQ(DER.Z(23503), DER.Z(23477), j, num3);
					}
				}
				// This runs after the per-row pass, so it reads back the values just written. For
				// row k, only columns whose CF cell is non-null contribute, and the total goes to
				// row k through L.JQ when TJ accepts it.
				k = 0;
				while (k < this.CF.Rows.Count)
				{
					string[] array3 = new string[] { DER.Z(23525), DER.Z(23412), DER.Z(23399), DER.Z(23490), DER.Z(23538), DER.Z(23551), DER.Z(23564), DER.Z(23577), DER.Z(23451), DER.Z(23590), DER.Z(23603), DER.Z(23386), DER.Z(23616), DER.Z(23629), DER.Z(23477), DER.Z(23642), DER.Z(23655), DER.Z(23668), DER.Z(23425), DER.Z(23438), DER.Z(23464), DER.Z(23681) };
					num5 = 0.0;
					foreach (string pname in array3)
					{
						if (!this.CF.Rows[k].IsNull(pname))
						{
							num5 += this.L.SC(DER.Z(23503), pname, k);
						}
					}
					if (this.TJ(num5))
					{
						this.L.JQ(DER.Z(4907), DER.Z(4936), k, num5);
					}
					k++;
				}
			}
		}

		/// <summary>
		/// Fills fields of the first row of CD.TP_D148 and returns their sum. errorNo keeps the
		/// number of the first failing NJ check (1 to 7), and any later failure turns it into 19.
		/// For example, failures at checks 2 and 4 give 0, then 2, then 19. D is not assigned here;
		/// its stored value is checked and summed.
		/// </summary>
		private double TWK
		{
			get
			{
				TaxQCDataRep.ZXR eTP_D = CD.TP_D148.Rows[0] as TaxQCDataRep.ZXR;
				int errorNo = 0;
				eTP_D.B = EU(CD.RL5, DER.Z(15305)) + EU(CD.RL1O, DER.Z(23668));
				if (!NJ(eTP_D.B)) errorNo = 1;
				eTP_D.Q = EU(CD.RL5, DER.Z(4914));
				if (!NJ(eTP_D.Q))
				{
					errorNo = (errorNo == 0) ? 2 : 19;
				}
				eTP_D.C = EU(CD.RL5, DER.Z(16406));
				if (!NJ(eTP_D.C))
				{
					errorNo = (errorNo == 0) ? 3 : 19;
				}
				eTP_D.R = EU(CD.RL5, DER.Z(23326));
				if (!NJ(eTP_D.R))
				{
					errorNo = (errorNo == 0) ? 4 : 19;
				}
				if (!NJ(eTP_D.D))
				{
					errorNo = (errorNo == 0) ? 5 : 19;
				}
				// O is read only when both the first RL5 value and Q pass NJ. Otherwise O is
				// forced to 0.0, and NJ then checks that zero.
				if (NJ(EU(CD.RL5, DER.Z(15305))) && NJ(eTP_D.Q))
				{
					eTP_D.O = EU(L.RQ.UserT5007, DER.Z(5166));
				}
				else
				{
					eTP_D.O = 0.0;
				}
				if (!NJ(eTP_D.O))
				{
					errorNo = (errorNo == 0) ? 6 : 19;
				}
				eTP_D.W = EU(L.RQ.UserT4AOAS, DER.Z(4087));
				if (!NJ(eTP_D.W))
				{
					errorNo = (errorNo == 0) ? 7 : 19;
				}
				// FD.QR adds the same fields as the return value, except D.
				FD.YB = errorNo;
				FD.QR = eTP_D.B + eTP_D.O + eTP_D.W + eTP_D.C + eTP_D.Q + eTP_D.R;

				return eTP_D.B + eTP_D.Q + eTP_D.C + eTP_D.R + eTP_D.D + eTP_D.O + eTP_D.W;
			}
		}

		/// <summary>
		/// DZ, OZ and GZ are used as already stored in FD; only FZ and YZ are refreshed here. Codes
		/// 1 to 5 mark the first failing check, 9 marks two or more, and the result is stored in
		/// FD.CZ.
		/// </summary>
		private double PWK
		{
			get
			{
				int errorNo = 0;
				if (!NJ(FD.DZ))
				{
					errorNo = 1;
				}
				FD.FZ = EU(CD.RL1O, DER.Z(23386));
				if (!NJ(FD.FZ))
				{
					errorNo = (errorNo == 0) ? 2 : 9;
				}
				FD.YZ = EU(CD.RL25, DER.Z(23720));
				if (!NJ(FD.YZ))
				{
					errorNo = (errorNo == 0) ? 3 : 9;
				}
				if (!NJ(FD.OZ))
				{
					errorNo = (errorNo == 0) ? 4 : 9;
				}
				if (!NJ(FD.GZ))
				{
					errorNo = (errorNo == 0) ? 5 : 9;
				}
				FD.CZ = errorNo;
				return FD.DZ + FD.FZ + FD.YZ + FD.OZ + FD.GZ;
			}
		}

		/// <summary>
		/// Returns at once when BF is null. BF rows for which XV reports the given flag are skipped
		/// by both loops, so their existing values survive.
		/// </summary>
		private void IWK()
		{
			if (this.BF == null)
			{
				return;
			}
			int num = 0;
			while (num < this.BF.Rows.Count)
			{
				if (!this.XV(this.BF.Rows[num], DER.Z(23315)))
				{
					string[] array = new string[] { DER.Z(4925), DER.Z(23694), DER.Z(23707), DER.Z(22684), DER.Z(22697), DER.Z(16406), DER.Z(4914), DER.Z(16417), DER.Z(1126), DER.Z(16450), DER.Z(23337), DER.Z(4936), DER.Z(5651) };
					foreach (string key in array)
					{
						if (!this.BF.Rows[num].IsNull(this.BF.Columns[key]))
						{
							this.BF.Rows[num][key] = 0.0;
						}
					}
				}
				num++;
			}
			// The loop bound is the largest row count of UD, XF, VD, KF and ZF. Indices past the
			// end of BF are not tested with XV and are always processed.
			int num2 = this.UD.Rows.Count;
			if (num2 < this.XF.Rows.Count)
			{
				num2 = this.XF.Rows.Count;
			}
			if (num2 < this.VD.Rows.Count)
			{
				num2 = this.VD.Rows.Count;
			}
			if (num2 < this.KF.Rows.Count)
			{
				num2 = this.KF.Rows.Count;
			}
			if (num2 < this.ZF.Rows.Count)
			{
				num2 = this.ZF.Rows.Count;
			}
			double num3 = 0.0;
			for (int j = 0; j < num2; j++)
			{
				// The j < BF.Rows.Count test guards the index, so XV is never called for a BF row
				// that does not exist.
				if (j < this.BF.Rows.Count && this.XV(this.BF.Rows[j], DER.Z(23315)))
				{
					continue;
				}
				num3 = this.L.SC(DER.Z(3961), DER.Z(3658), j) + this.L.SC(this.L.RQ.UserT4A, DER.Z(13589), j);
				if (this.TJ(num3))
				{
					this.L.JQ(DER.Z(21537), DER.Z(4925), j, num3);
				}
				num3 = this.L.SC(this.L.RQ.UserT4A, DER.Z(13662), j) + this.L.SC(DER.Z(14115), DER.Z(3658), j) + this.L.SC(DER.Z(7266), DER.Z(3658), j);
				if (this.TJ(num3))
				{
					this.L.JQ(DER.Z(21537), DER.Z(23694), j, num3);
				}
				num3 = this.L.SC(DER.Z(3961), DER.Z(4000), j);
				if (this.TJ(num3))
				{
					this.L.JQ(DER.Z(21537), DER.Z(23707), j, num3);
				}
				num3 = this.L.SC(DER.Z(3961), DER.Z(12836), j);
				if (this.TJ(num3))
				{
					this.L.JQ(DER.Z(21537), DER.Z(5651), j, num3);
				}
				// Several sums combine columns from different sources at the same index j. A row
				// is therefore only matched with the rows at the same position in each source.
				num3 = this.L.SC(DER.Z(4405), DER.Z(4422), j) + this.L.SC(DER.Z(4405), DER.Z(3645), j) + this.L.SC(DER.Z(4405), DER.Z(3658), j) + this.L.SC(DER.Z(4405), DER.Z(4474), j);
				if (this.TJ(num3))
				{
					this.L.JQ(DER.Z(21537), DER.Z(22684), j, num3);
				}
				num3 = this.L.SC(DER.Z(4405), DER.Z(4500), j) + this.L.SC(DER.Z(14115), DER.Z(7173), j) + this.L.SC(DER.Z(3961), DER.Z(4500), j) + this.L.SC(DER.Z(3961), DER.Z(13632), j);
				if (this.TJ(num3))
				{
					this.L.JQ(DER.Z(21537), DER.Z(22697), j, num3);
				}
				num3 = this.L.SC(DER.Z(14115), DER.Z(4500), j);
				if (this.TJ(num3))
				{
					this.L.JQ(DER.Z(21537), DER.Z(16406), j, num3);
				}
				num3 = this.L.SC(DER.Z(14115), DER.Z(3976), j);
				if (this.TJ(num3))
				{
					this.L.JQ(DER.Z(21537), DER.Z(16417), j, num3);
				}
				num3 = this.L.SC(DER.Z(14115), DER.Z(3597), j);
				if (this.TJ(num3))
				{
					this.L.JQ(DER.Z(21537), DER.Z(23337), j, num3);
				}
				num3 = this.L.SC(DER.Z(14115), DER.Z(5981), j) + this.L.SC(DER.Z(7266), DER.Z(3976), j);
				if (this.TJ(num3))
				{
					this.L.JQ(DER.Z(21537), DER.Z(1126), j, num3);
				}
				num3 = this.L.SC(DER.Z(14115), DER.Z(7147), j) + this.L.SC(DER.Z(7266), DER.Z(7173), j);
				if (this.TJ(num3))
				{
					this.L.JQ(DER.Z(21537), DER.Z(16450), j, num3);
				}
				num3 = this.L.SC(DER.Z(14115), DER.Z(3610), j) + this.L.SC(DER.Z(7266), DER.Z(4500), j);
				if (this.TJ(num3))
				{
					this.L.JQ(DER.Z(21537), DER.Z(4914), j, num3);
				}
				num3 = this.L.SC(DER.Z(14115), DER.Z(13604), j);
				if (this.TJ(num3))
				{
					this.L.JQ(DER.Z(21537), DER.Z(4936), j, num3);
				}
			}
		}

		/// <summary>
		/// Fills the first row of CD.TP_D154, returns the sum of its fields and stores the error
		/// code in FD.OB, using codes 1 to 15 and 66 for multiple failures. eTP_F.ZK is reset to
		/// 0.0. It then receives Q, M, XK and ZK only inside the branches where NJ rejects that
		/// field, so it totals just the rejected values among those four.
		/// </summary>
		private double NWK
		{
			get
			{
				TaxQCDataRep.BXR eTP_D = CD.TP_D154.Rows[0] as TaxQCDataRep.BXR;
				TaxQCDataRep.MXR eTP_F = CD.TP_F.Rows[0] as TaxQCDataRep.MXR;
				int errorNo = 0;
				eTP_F.ZK = 0.0;
				eTP_D.B = EU(CD.RL1O, DER.Z(23412));
				if (!NJ(eTP_D.B)) errorNo = 1;
				eTP_D.Q = EU(CD.RL1O, DER.Z(23655));
				if (!NJ(eTP_D.Q))
				{
					errorNo = (errorNo == 0) ? 2 : 66;
					eTP_F.ZK += eTP_D.Q;
				}
				eTP_D.R = EU(CD.RL1O, DER.Z(23399));
				// C adds twelve RL1O columns, one L.RQ.UserT4A column and PU of R and D, so R must
				// be read first. R itself is neither checked by NJ nor part of the returned sum.
				eTP_D.C = EU(CD.RL1O, DER.Z(23538)) + EU(CD.RL1O, DER.Z(23551)) + EU(CD.RL1O, DER.Z(23733)) + EU(L.RQ.UserT4A, DER.Z(13617)) + EU(CD.RL1O, DER.Z(23425)) + EU(CD.RL1O, DER.Z(23438)) + EU(CD.RL1O, DER.Z(23525)) + EU(CD.RL1O, DER.Z(23590)) + EU(CD.RL1O, DER.Z(23477)) + EU(CD.RL1O, DER.Z(23681)) + EU(CD.RL1O, DER.Z(23464)) + EU(CD.RL1O, DER.Z(23564)) + EU(CD.RL1O, DER.Z(23577)) + this.PU(eTP_D.R, eTP_D.D);
				if (!NJ(eTP_D.C))
				{
					errorNo = (errorNo == 0) ? 3 : 66;
				}
				eTP_D.W = EU(CD.RL2, DER.Z(16417));
				if (!NJ(eTP_D.W))
				{
					errorNo = (errorNo == 0) ? 4 : 66;
				}
				if (!NJ(eTP_D.M))
				{
					errorNo = (errorNo == 0) ? 5 : 66;
					eTP_F.ZK += eTP_D.M;
				}
				eTP_D.A = EU(CD.RL2, DER.Z(22697));
				if (!NJ(eTP_D.A))
				{
					errorNo = (errorNo == 0) ? 6 : 66;
				}
				eTP_D.S = EU(CD.RL2, DER.Z(23746)) + EU(CD.RL2, DER.Z(16406)) + EU(CD.RL2, DER.Z(4914)) + EU(CD.RL2, DER.Z(1126)) + EU(CD.RL2, DER.Z(16450));
				if (!NJ(eTP_D.S))
				{
					errorNo = (errorNo == 0) ? 7 : 66;
				}
				eTP_D.N = EU(CD.RL16, DER.Z(23759)) + EU(CD.RL16, DER.Z(15294));
				if (!NJ(eTP_D.N))
				{
					errorNo = (errorNo == 0) ? 8 : 66;
				}
				// Each of the two RL2 values goes through PU with its own constant, 25000.0 or
				// 10000.0, before the two are added.
				eTP_D.L = this.PU(EU(CD.RL2, DER.Z(4936)), 25000.0) + this.PU(EU(CD.RL2, DER.Z(23337)), 10000.0);
				if (!NJ(eTP_D.L))
				{
					errorNo = (errorNo == 0) ? 9 : 66;
				}
				eTP_D.U = this.HJ(DER.Z(5666), DER.Z(23772)) + this.HJ(DER.Z(5666), DER.Z(23791));
				if (!NJ(eTP_D.U))
				{
					errorNo = (errorNo == 0) ? 10 : 66;
				}
				if (!NJ(eTP_D.V))
				{
					errorNo = (errorNo == 0) ? 11 : 66;
				}
				eTP_D.XK = EU(CD.RL1O, DER.Z(23373));
				if (!NJ(eTP_D.XK))
				{
					errorNo = (errorNo == 0) ? 12 : 66;
					eTP_F.ZK += eTP_D.XK;
				}
				if (!NJ(eTP_D.KK))
				{
					errorNo = (errorNo == 0) ? 13 : 66;
				}
				// KYK is called before ZK is checked and added, so ZK is only read after that
				// call.
				this.KYK();
				if (!NJ(eTP_D.ZK))
				{
					errorNo = (errorNo == 0) ? 14 : 66;
					eTP_F.ZK += eTP_D.ZK;
				}
				if (!NJ(eTP_D.BK))
				{
					errorNo = (errorNo == 0) ? 15 : 66;
				}
				FD.OB = errorNo;
				return eTP_D.B + eTP_D.Q + eTP_D.C + eTP_D.W + eTP_D.M + eTP_D.A + eTP_D.S + eTP_D.N + eTP_D.L + eTP_D.U + eTP_D.V + eTP_D.XK + eTP_D.KK + eTP_D.ZK + eTP_D.BK;
			}
		}

		/// <summary>
		/// Fills the first row of CD.TP_D207 and stores its error code in FD.PB, with 22 for
		/// multiple failures. Codes 10 and 11 are not used; the V check reports 12.
		/// </summary>
		private double LWK
		{
			get
			{
				TaxQCDataRep.QXR eTP_D = CD.TP_D207.Rows[0] as TaxQCDataRep.QXR;
				int errorNo = 0;
				// When JC equals the compared string, D and A are cleared and AYK runs for indices
				// 0 and 1. NFK and HFK follow, and all of these calls come before every NJ check,
				// so the checks and the sum see the values they leave.
				if (this.JC.Equals(DER.Z(20406)))
				{
					eTP_D.D = 0.0;
					eTP_D.A = 0.0;
					this.AYK(0);
					this.AYK(1);
				}
				this.NFK();
				this.HFK();
				if (!NJ(eTP_D.B))
				{
					errorNo = 1;
				}
				if (!NJ(eTP_D.Q))
				{
					errorNo = (errorNo == 0) ? 2 : 22;
				}
				if (!NJ(eTP_D.C))
				{
					errorNo = (errorNo == 0) ? 3 : 22;
				}
				if (!NJ(eTP_D.R))
				{
					errorNo = (errorNo == 0) ? 4 : 22;
				}
				if (!NJ(eTP_D.D))
				{
					errorNo = (errorNo == 0) ? 5 : 22;
				}
				// M is rebuilt from O and W on every call, so it never keeps an older value.
				eTP_D.M = eTP_D.O + eTP_D.W;
				if (!NJ(eTP_D.M))
				{
					errorNo = (errorNo == 0) ? 6 : 22;
				}
				if (!NJ(eTP_D.A))
				{
					errorNo = (errorNo == 0) ? 7 : 22;
				}
				if (!NJ(eTP_D.S))
				{
					errorNo = (errorNo == 0) ? 8 : 22;
				}
				if (!NJ(eTP_D.N))
				{
					errorNo = (errorNo == 0) ? 9 : 22;
				}
				if (!NJ(eTP_D.V))
				{
					errorNo = (errorNo == 0) ? 12 : 22;
				}
				if (!NJ(eTP_D.XK))
				{
					errorNo = (errorNo == 0) ? 13 : 22;
				}
				FD.PB = errorNo;
				return eTP_D.B + eTP_D.Q + eTP_D.C + eTP_D.R + eTP_D.D + eTP_D.M + eTP_D.A + eTP_D.S + eTP_D.N + eTP_D.V + eTP_D.XK;
			}
		}

		/// <summary>
		/// Builds OD's fields in sequence, each from the ones before it, and returns OD.CK capped
		/// at AR.
		/// </summary>
		private double JWK
		{
			get
			{
				TaxQCDataRep.BXR eTP_D = CD.TP_D154.Rows[0] as TaxQCDataRep.BXR;
				if (!this.XV(OD, DER.Z(23810)))
				{
					OD.S = FD.VK + FD.RZ;
					// QZ is added only when positive; zero or a negative QZ leaves S unchanged.
					// When XV reports the flag on OD, S is simply 0.0.
					if (FD.QZ > 0.0)
					{
						OD.S += FD.QZ;
					}
					OD.S = this.PU(OD.S, this.EU(L.RQ.RL1, DER.Z(23819)));
				}
				else
				{
					OD.S = 0.0;
				}
				OD.L = this.PU(OD.S, OD.N);
				OD.U = eTP_D.Q;
				OD.V = eTP_D.R;
				OD.XK = eTP_D.XK;
				OD.KK = this.HJ(DER.Z(15132), DER.Z(13604));
				// A negative KK is clamped to 0.0 before it enters ZK.
				if (OD.KK < 0.0)
				{
					OD.KK = 0.0;
				}
				OD.ZK = OD.L + OD.U + OD.V + OD.XK + OD.KK;
				// BK is 0.0 when FD.ZR passes NJ; otherwise it is read from L.RQ.RL1.
				if (this.NJ(FD.ZR))
				{
					OD.BK = 0.0;
				}
				else
				{
					OD.BK = this.EU(L.RQ.RL1, DER.Z(23083));
				}
				OD.QK = this.PU(OD.ZK, OD.BK);
				OD.CK = this.LU(OD.QK, 0.06);
				if (OD.CK > AR)
				{
					return AR;
				}
				return OD.CK;
			}
		}

		/// <summary>
		/// Sums R over L.RQ.T4 rows that are not TZ and are either SZ or have L.DB(C) different
		/// from the compared string. Any exception for a row is caught, including one from a null
		/// row left by the failed cast, and that row then adds nothing.
		/// </summary>
		private double UWK
		{
			get
			{
				double num = 0.0;
				DataTable t4 = this.L.RQ.T4;
				int i = 0;
				while (i < t4.Rows.Count)
				{
					TaxDataRep.EBQ row = t4.Rows[i] as TaxDataRep.EBQ;
					try
					{
						if (row.SZ() || !this.L.DB(row.C).Equals(DER.Z(1097)))
						{
							if (!row.TZ())
							{
								num += row.R;
							}
						}
					}
					catch (Exception)
					{
					}
					i++;
				}
				return num;
			}
		}

		/// <summary>
		/// Sets FD.NK to the DER.Z(390) string at the first row that is not TZ, not SZ, passes TJ
		/// on R and has GU(C) different from the compared string, then stops. Unlike UWK it uses
		/// GU, not L.DB. If no row matches or the table is empty, FD.NK becomes an empty string.
		/// </summary>
		private void VWK()
		{
			DataTable t4 = this.L.RQ.T4;
			int i = 0;
			while (i < t4.Rows.Count)
			{
				TaxDataRep.EBQ row = t4.Rows[i] as TaxDataRep.EBQ;
				if (!row.TZ() && this.TJ(row.R) && !row.SZ() && !this.GU(row.C).Equals(DER.Z(1097)))
				{
					FD.NK = DER.Z(390);
					return;
				}
				i++;
			}
			FD.NK = "";
		}
	}
}
