/*
 * Computes and syncs values and flags across several form rows, then checks input. XI is one long
 * pass. It reads values through HJ, EU, SJ and MJ and writes results back through TU, direct field
 * assignments and L.JQ. Its steps must keep their order, because later checks read values that
 * earlier steps wrote. The remaining members are helpers: date checks on eight-character
 * year-month-day text, counters and yes/no tests over table rows and related forms, the message
 * builder PS, and virtual hooks that return false or an empty collection here and are meant to be
 * overridden.
 */
using System;
using System.Collections.Specialized;
using System.Data;

using ZenleRex.TaxEngine2014.TaxDataRep;

namespace A
    {
	public abstract partial class DSB : RSB
	    {
		 /// <summary>
		 /// Runs every derivation step in a fixed order. Several later blocks read what earlier
		 /// blocks wrote through TU or field assignment, so reordering blocks changes results.
		 /// </summary>
		 public void XI()
		    {
			// Evaluated once up front and reused by the AK.XZ and AK.CZ/AK.QZ steps near the end.
			bool matchesCode = WI.Equals(DER.Z(1097));
			// The (int) cast truncates toward zero, so a stored 0.9 counts as zero here and clears
			// the fields below.
			if((int)HJ(DER.Z(4630),DER.Z(5560)) == 0)
			    {
				TU(DER.Z(4630),DER.Z(7108),(0));
				TU(DER.Z(4630),DER.Z(7115),(0));
				// The third field is cleared only when this read and the EU read below both
				// truncate to zero; the other three are cleared regardless.
				if((int)HJ(DER.Z(4733),DER.Z(3499)) == 0)
				    {
					if((int)EU(DER.Z(1068),DER.Z(3689)) == 0)
					    {
						TU(DER.Z(4630),DER.Z(7122),(0));
					    }
				    }
				TU(DER.Z(4630),DER.Z(7129),(0));
			    }
			if(JU)
			    {
				if(PJ(HJ(DER.Z(4880),DER.Z(7136))))
				    {
					if(JJ(HJ(DER.Z(4880),DER.Z(4650))))
					    {
						TU(DER.Z(4880),DER.Z(4650),(1));
					    }
				    }
			    }
			// Both branches set one field to 1 from a partner's state and then the reverse. The
			// second check reads what the first may have just written, so one call can carry a
			// value across the pair.
			if(WI.Equals(DER.Z(4857)))
			    {
				if(JU)
				    {
					if(PJ(HJ(DER.Z(4862),DER.Z(4037))) || PJ(HJ(DER.Z(4880),DER.Z(7136))))
					    {
						if(JJ(HJ(DER.Z(4862),DER.Z(5166))))
						    {
							TU(DER.Z(4862),DER.Z(5166),(1));
						    }
					    }
				    }
				if(PJ(HJ(DER.Z(4862),DER.Z(4037))))
				    {
					if(JJ(HJ(DER.Z(4880),DER.Z(4650))))
					    {
						TU(DER.Z(4880),DER.Z(4650),(1));
					    }
				    }
				// Runs after the write above, so a 1 written there is already in place when this
				// is read.
				if(PJ(HJ(DER.Z(4880),DER.Z(4650))))
				    {
					if(JJ(HJ(DER.Z(4862),DER.Z(5166))))
					    {
						TU(DER.Z(4862),DER.Z(5166),(1));
					    }
				    }
			    }
			else
			    {
				if(JU)
				    {
					if(PJ(HJ(DER.Z(4862),DER.Z(7136))) || PJ(HJ(DER.Z(4880),DER.Z(7136))))
					    {
						if(JJ(HJ(DER.Z(4862),DER.Z(4650))))
						    {
							TU(DER.Z(4862),DER.Z(4650),(1));
						    }
					    }
				    }
				if(PJ(HJ(DER.Z(4862),DER.Z(4650))))
				    {
					if(JJ(HJ(DER.Z(4880),DER.Z(4650))))
					    {
						TU(DER.Z(4880),DER.Z(4650),(1));
					    }
				    }
				if(PJ(HJ(DER.Z(4880),DER.Z(4650))))
				    {
					if(JJ(HJ(DER.Z(4862),DER.Z(4650))))
					    {
						TU(DER.Z(4862),DER.Z(4650),(1));
					    }
				    }
			    }
			// The chained assignment zeroes both CK.YB and CK.OB.
			if(!(JU))
			    {
				CK.YB = CK.OB = (0);
			    }
			double total;
			// AK.AZ is replaced only when every nested test passes; otherwise it keeps its prior
			// value.
			if(TJ(ZK.M))
			    {
				if(NJ(CK.Q))
				    {
					if(NJ(CK.O))
					    {
						if(NJ(CK.W))
						    {
							if(NJ(CK.A))
							    {
								if(NJ(CK.M))
								    {
									if(NJ(CK.L))
									    {
										if(NJ(CK.FK) && NJ(AK.AZ))
										    {
											if(NJ(AK.TZ))
											    {
												// Starts at zero, so if neither TJ test passes,
												// AK.AZ ends up 0 rather than unchanged.
												total = (0);
												if(TJ(EU((DataTable)L.RQ.UserT4RIF,DER.Z(7147))))
												    {
													total += HJ(L.RQ.UserT1Line130,DER.Z(7160));
												    }
												if(TJ(EU((DataTable)L.RQ.UserT4A,DER.Z(7173))))
												    {
													total += HJ(L.RQ.UserT1Line130,DER.Z(7186));
												    }
												AK.AZ = total;
											    }
										    }
									    }
								    }
							    }
						    }
					    }
				    }
			    }
			if(QK.IK.Equals(DER.Z(366)) || QK.IK.Equals(DER.Z(369)))
			    {
				if(XV(DER.Z(5099),DER.Z(5090)))
				    {
					if(JJ(HJ(DER.Z(5099),DER.Z(7199))))
					    {
						TU(DER.Z(5099),DER.Z(7199),(1));
					    }
				    }
			    }
			if(JJ(HJ(DER.Z(4630),DER.Z(7208))))
			    {
				// Sets the flag if any of three conditions holds: CK.ZK truncates below zero,
				// CK.UK truncates below zero while AK.QK is positive, or the HJ read truncates
				// above zero.
				if((int)CK.ZK < 0 || (((int)CK.UK < 0 && AK.QK > 0) || (int)HJ(DER.Z(7215),DER.Z(7226)) > 0))
				    {
					TU(DER.Z(4630),DER.Z(7208),(1));
				    }
			    }
			if((int)CK.QK < 0 || (PJ(CK.OZ) && JJ(CK.QK)))
			    {
				if(JJ(HJ(DER.Z(4630),DER.Z(1944))))
				    {
					TU(DER.Z(4630),DER.Z(1944),(1));
				    }
			    }
			// This test uses the untruncated difference, while the check further down truncates
			// each term first. The two can disagree on fractional amounts.
			if(PJ(V.QK) || PJ(V.MK - (V.VK + V.QZ)))
			    {
				if(JJ(HJ(DER.Z(4630),DER.Z(1929))))
				    {
					TU(DER.Z(4630),DER.Z(1929),(1));
				    }
				if(JJ(HJ(DER.Z(4630),DER.Z(5952))))
				    {
					TU(DER.Z(4630),DER.Z(5952),(1));
				    }
			    }
			// The same flag (5952) can be set from three separate conditions; once it no longer
			// passes JJ, the later checks leave it alone.
			if(PJ(V.DK))
			    {
				if(JJ(HJ(DER.Z(4630),DER.Z(5952))))
				    {
					TU(DER.Z(4630),DER.Z(5952),(1));
				    }
			    }
			if(JJ(HJ(DER.Z(4630),DER.Z(5952))))
			    {
				// Each term is truncated separately. With DK 0.6, MK 10.4, VK 5.5 and QZ 5.4, this
				// gives 0 + 10 - (int)10.9 = 0, which is not above zero, so nothing is written.
				if((int)V.DK + (int)V.MK - (int)(V.VK + V.QZ) > (0))
				    {
					TU(DER.Z(4630),DER.Z(5952),(1));
				    }
			    }
			if(JJ(HJ(DER.Z(4630),DER.Z(5560))))
			    {
				if(JJ(HJ(DER.Z(4630),DER.Z(1929))))
				    {
					if((int)V.MK - (int)(V.VK + V.QZ) > (0))
					    {
						TU(DER.Z(4630),DER.Z(1929),(1));
					    }
				    }
			    }
			// The `as` cast yields null when row U is not a PQQ, and the whole block is then
			// skipped.
			PQQ schedule3 = L.RQ.UserSchedule3.Rows[U] as PQQ;
			if(schedule3 != null)
			    {
				// All twelve fields are copied before the normalizing below, so the copies keep
				// the values as they were on entry.
				schedule3.S = schedule3.A;
				schedule3.QK = schedule3.BK;
				schedule3.IK = schedule3.HK;
				schedule3.BZ = schedule3.KZ;
				schedule3.MZ = schedule3.GZ;
				schedule3.NZ = schedule3.PZ;
				schedule3.OB = schedule3.YB;
				schedule3.ZQ = schedule3.KQ;
				schedule3.AQ = schedule3.EQ;
				schedule3.VQ = schedule3.UQ;
				schedule3.OC = schedule3.YC;
				schedule3.JC = schedule3.NC;
				// Six pairs are handled alike: (A,BK), (HK,KZ), (GZ,PZ), (YB,KQ), (EQ,UQ),
				// (YC,NC). First, a partner is set to 1 when the leading field is at least 1.
				if(schedule3.A >= 1)
				    {
					if(JJ(schedule3.BK))
					    {
						schedule3.BK = 1;
					    }
				    }
				if(schedule3.HK >= 1)
				    {
					if(JJ(schedule3.KZ))
					    {
						schedule3.KZ = 1;
					    }
				    }
				if(schedule3.GZ >= 1)
				    {
					if(JJ(schedule3.PZ))
					    {
						schedule3.PZ = 1;
					    }
				    }
				if(schedule3.YB >= 1)
				    {
					if(JJ(schedule3.KQ))
					    {
						schedule3.KQ = 1;
					    }
				    }
				if(schedule3.EQ >= 1)
				    {
					if(JJ(schedule3.UQ))
					    {
						schedule3.UQ = 1;
					    }
				    }
				if(schedule3.YC >= 1)
				    {
					if(JJ(schedule3.NC))
					    {
						schedule3.NC = 1;
					    }
				    }
				// Second, the reverse: a leading field is set to 1 when it passes JJ and its
				// partner passes PJ.
				if(JJ(schedule3.A))
				    {
					if(PJ(schedule3.BK))
					    {
						schedule3.A = 1;
					    }
				    }
				if(JJ(schedule3.HK) && PJ(schedule3.KZ))
				    {
					schedule3.HK = 1;
				    }
				if(JJ(schedule3.GZ))
				    {
					if(PJ(schedule3.PZ))
					    {
						schedule3.GZ = 1;
					    }
				    }
				if(JJ(schedule3.YB))
				    {
					if(PJ(schedule3.KQ))
					    {
						schedule3.YB = 1;
					    }
				    }
				if(JJ(schedule3.EQ))
				    {
					if(PJ(schedule3.UQ))
					    {
						schedule3.EQ = 1;
					    }
				    }
				if(JJ(schedule3.YC))
				    {
					if(PJ(schedule3.NC))
					    {
						schedule3.YC = 1;
					    }
				    }
			    }
			// Keeps two fields consistent: if the first is zero and the second nonzero, the first
			// becomes 1. In the else branch the first is already nonzero, so only a zero second is
			// raised to 1.
			if((int)HJ(DER.Z(1185),DER.Z(1216)) == 0)
			    {
				if((int)HJ(DER.Z(1185),DER.Z(4771)) != 0)
				    {
					TU(DER.Z(1185),DER.Z(1216),(1));
				    }
			    }
			else
			    {
				if((int)HJ(DER.Z(1185),DER.Z(1216)) != 0)
				    {
					if((int)HJ(DER.Z(1185),DER.Z(4771)) == 0)
					    {
						TU(DER.Z(1185),DER.Z(4771),(1));
					    }
				    }
			    }
			if(SJ(AK,DER.Z(1040)).Equals(DER.Z(390)))
			    {
				AK.CK = (1);
			    }
			else
			    {
				AK.CK = 0;
			    }
			// AK.GZ is rebuilt from zero on every call rather than accumulating across calls.
			AK.GZ = (0);
			if(TJ(HJ(L.RQ.UserT1Line115,DER.Z(4377))))
			    {
				// Adds 15% of the HJ value; a value of 2000 adds 300.
				AK.GZ += (HJ(L.RQ.UserT1Line115,DER.Z(4377)) * 0.15);
			    }
			AK.GZ += HJ(L.RQ.UserTaxableIncome,DER.Z(5487));
			AK.GZ += HJ(L.RQ.UserFedWorkSheet,DER.Z(7237));
			AK.GZ += EU(L.RQ.UserT4RSP,DER.Z(3976));
			AK.GZ += EU(L.RQ.UserT4RSP,DER.Z(7173));
			if(TJ(CK.M))
			    {
				AK.GZ += PU(CK.M,HJ(L.RQ.T1032,DER.Z(7256)));
			    }
			// Row U of T2209 is filled by three blocks of the same shape for MJ column index 0, 1
			// and 2, followed by a second group of three blocks.
			WBQ t2209 = L.RQ.T2209.Rows[U] as WBQ;
			t2209.KZ = MJ(L.RQ.T5,DER.Z(3645),DER.Z(3658),(DER.Z(5)),0);
			t2209.BZ = MJ(L.RQ.T5,DER.Z(3645),DER.Z(3658),DER.Z(7263),0);
			double limit0,excess0;
			// The +1 here and the excess > 1 check below mean differences of 1 or less leave both
			// values unchanged.
			if(t2209.BZ > LU(t2209.KZ,0.15) + 1)
			    {
				limit0 = LU(t2209.KZ,0.15);
				excess0 = PU(t2209.BZ,limit0);
				if(excess0 > 1)
				    {
					// BZ is capped at the LU-derived limit, and KZ is adjusted by PU using the
					// excess.
					t2209.BZ = limit0;
					t2209.KZ = PU(t2209.KZ,excess0);
				    }
			    }
			t2209.KZ += MJ(L.RQ.UserT3,DER.Z(3597),DER.Z(3610),(DER.Z(5)),0) +
				MJ(L.RQ.UserT3,DER.Z(3628),DER.Z(3610),(DER.Z(5)),0) +
				MJ(L.RQ.UserT4PS,DER.Z(3676),DER.Z(3689),(DER.Z(5)),0) +
				MJ(L.RQ.T5013,DER.Z(3711),DER.Z(1073),(DER.Z(5)),0);
			t2209.BZ += MJ(L.RQ.UserT3,DER.Z(3597),DER.Z(3610),DER.Z(7263),0) +
				MJ(L.RQ.UserT3,DER.Z(3628),DER.Z(3610),DER.Z(7263),0) +
				MJ(L.RQ.UserT4PS,DER.Z(3676),DER.Z(3689),DER.Z(7263),0) +
				MJ(L.RQ.T5013,DER.Z(3711),DER.Z(1073),DER.Z(7263),0);
			// The two zeroing checks run in this order, so KZ zeroed by the first test makes the
			// second zero BZ as well. A KZ of 0.7 truncates to 0 and also clears BZ.
			if(NJ(t2209.BZ))
			    {
				t2209.KZ = (0);
			    }
			if((int)t2209.KZ == (0))
			    {
				t2209.BZ = (0);
			    }
			// IK and TK are added after the zeroing, so they survive even when the derived amounts
			// were cleared.
			t2209.KZ += t2209.IK;
			t2209.BZ += t2209.TK;
			t2209.QZ = MJ(L.RQ.T5,DER.Z(3645),DER.Z(3658),DER.Z(5),1);
			t2209.CZ = MJ(L.RQ.T5,DER.Z(3645),DER.Z(3658),DER.Z(7263),1);
			double limit1,excess1;
			if(t2209.CZ > LU(t2209.QZ,0.15) + 1)
			    {
				limit1 = LU(t2209.QZ,0.15);
				excess1 = PU(t2209.CZ,limit1);
				if(excess1 > 1)
				    {
					t2209.CZ = limit1;
					t2209.QZ = PU(t2209.QZ,excess1);
				    }
			    }
			t2209.QZ += MJ(L.RQ.UserT3,DER.Z(3597),DER.Z(3610),DER.Z(5),1) +
				MJ(L.RQ.UserT3,DER.Z(3628),DER.Z(3610),DER.Z(5),1) +
				MJ(L.RQ.UserT4PS,DER.Z(3676),DER.Z(3689),DER.Z(5),1) +
				MJ(L.RQ.T5013,DER.Z(3711),DER.Z(1073),DER.Z(5),1);
			t2209.CZ += MJ(L.RQ.UserT3,DER.Z(3597),DER.Z(3610),DER.Z(7263),1) +
				MJ(L.RQ.UserT3,DER.Z(3628),DER.Z(3610),DER.Z(7263),1) +
				MJ(L.RQ.UserT4PS,DER.Z(3676),DER.Z(3689),DER.Z(7263),1) +
				MJ(L.RQ.T5013,DER.Z(3711),DER.Z(1073),DER.Z(7263),1);
			if(NJ(t2209.CZ))
			    {
				t2209.QZ = (0);
			    }
			if((int)t2209.QZ == (0))
			    {
				t2209.CZ = (0);
			    }
			t2209.QZ += t2209.NK;
			t2209.CZ += t2209.JK;
			t2209.RZ = MJ(L.RQ.T5,DER.Z(3645),DER.Z(3658),DER.Z(5),2);
			t2209.DZ = MJ(L.RQ.T5,DER.Z(3645),DER.Z(3658),DER.Z(7263),2);
			double limit2,excess2;
			if(t2209.DZ > LU(t2209.RZ,0.15) + 1)
			    {
				limit2 = LU(t2209.RZ,0.15);
				excess2 = PU(t2209.DZ,limit2);
				if(excess2 > 1)
				    {
					t2209.DZ = limit2;
					t2209.RZ = PU(t2209.RZ,excess2);
				    }
			    }
			t2209.RZ += MJ(L.RQ.UserT3,DER.Z(3597),DER.Z(3610),DER.Z(5),2) +
				MJ(L.RQ.UserT3,DER.Z(3628),DER.Z(3610),DER.Z(5),2) +
				MJ(L.RQ.UserT4PS,DER.Z(3676),DER.Z(3689),DER.Z(5),2) +
				MJ(L.RQ.T5013,DER.Z(3711),DER.Z(1073),DER.Z(5),2);
			t2209.DZ += MJ(L.RQ.UserT3,DER.Z(3597),DER.Z(3610),DER.Z(7263),2) +
				MJ(L.RQ.UserT3,DER.Z(3628),DER.Z(3610),DER.Z(7263),2) +
				MJ(L.RQ.UserT4PS,DER.Z(3676),DER.Z(3689),DER.Z(7263),2) +
				MJ(L.RQ.T5013,DER.Z(3711),DER.Z(1073),DER.Z(7263),2);
			if(NJ(t2209.DZ))
			    {
				t2209.RZ = (0);
			    }
			if((int)t2209.RZ == (0))
			    {
				t2209.DZ = (0);
			    }
			t2209.RZ += t2209.VK;
			t2209.DZ += t2209.XZ;
			// OZ sums truncated values while WZ keeps fractions. KZ, QZ, RZ of 10.6, 20.6, 30.6
			// give OZ 60, while the same three values summed as BZ, CZ, DZ give WZ 61.8.
			t2209.OZ = (int)t2209.KZ + (int)t2209.QZ + (int)t2209.RZ;
			t2209.WZ = t2209.BZ + t2209.CZ + t2209.DZ;
			// Unlike the first group, the base fields (HZ, SZ and so on) are added before the
			// zeroing checks, so they are cleared along with the MJ amounts.
			t2209.LZ = t2209.HZ + MJ(L.RQ.UserT3,DER.Z(4000),DER.Z(4487),(DER.Z(5)),0);
			t2209.JZ = t2209.SZ + MJ(L.RQ.UserT3,DER.Z(4000),DER.Z(4487),DER.Z(7263),0);
			if(NJ(t2209.JZ))
			    {
				t2209.LZ = (0);
			    }
			if((int)t2209.LZ == (0))
			    {
				t2209.JZ = (0);
			    }
			t2209.UZ = t2209.IZ + MJ(L.RQ.UserT3,DER.Z(4000),DER.Z(4487),(DER.Z(5)),1);
			t2209.VZ = t2209.TZ + MJ(L.RQ.UserT3,DER.Z(4000),DER.Z(4487),DER.Z(7263),1);
			if(NJ(t2209.VZ))
			    {
				t2209.UZ = (0);
			    }
			if((int)t2209.UZ == (0))
			    {
				t2209.VZ = (0);
			    }
			t2209.XB = t2209.PZ + MJ(L.RQ.UserT3,DER.Z(4000),DER.Z(4487),(DER.Z(5)),2);
			t2209.KB = t2209.NZ + MJ(L.RQ.UserT3,DER.Z(4000),DER.Z(4487),DER.Z(7263),2);
			if(NJ(t2209.KB))
			    {
				t2209.XB = (0);
			    }
			if((int)t2209.XB == (0))
			    {
				t2209.KB = (0);
			    }
			// Same truncated-versus-raw split as OZ and WZ.
			t2209.MZ = (int)t2209.LZ + (int)t2209.UZ + (int)t2209.XB;
			t2209.GZ = t2209.JZ + t2209.VZ + t2209.KB;
			AK.NK = BV;
			AK.R = (0);
			// Reads column DER.Z(7285) of the first row of the table as text.
			string statusValue = L.YQ(DER.Z(7266)).Rows[0][DER.Z(7285)].ToString();
			// AK.R stays 0 unless CK.A fails JJ and at least one of the three conditions below
			// holds.
			if(!JJ(CK.A))
			    {
				if(OJ() >= 65 || L.TZ || statusValue.Equals(DER.Z(3044)))
				    {
					AK.R = EU(DER.Z(3961),DER.Z(4000)) + EU(DER.Z(3961),DER.Z(7302)) +
						EU(DER.Z(7319),DER.Z(4513)) + EU(DER.Z(7266),DER.Z(3658)) + EU(DER.Z(7266),DER.Z(3976));
				    }
			    }
			if(OJ() >= 65)
			    {
				if(NJ(CK.O))
				    {
					AK.U = (7);
				    }
				else
				    {
					AK.U = 0;
				    }
			    }
			else
			    {
				AK.U = (0);
			    }
			// Writes int 0 through L.JQ for the DER.Z(4585) keys and double 0d for the DER.Z(6756)
			// keys.
			if(NJ(V.U))
			    {
				L.JQ(DER.Z(4585),DER.Z(7332),0);
				L.JQ(DER.Z(6756),DER.Z(7349),(0d));
				L.JQ(DER.Z(4585),DER.Z(7360),0);
				L.JQ(DER.Z(4585),DER.Z(7377),0);
				L.JQ(DER.Z(6756),DER.Z(7394),(0d));
				L.JQ(DER.Z(6756),DER.Z(7405),(0d));
				L.JQ(DER.Z(4585),DER.Z(7416),0);
				L.JQ(DER.Z(4585),DER.Z(7427),0);
				L.JQ(DER.Z(4585),DER.Z(7438),0);
				L.JQ(DER.Z(4585),DER.Z(7455),0);
				L.JQ(DER.Z(4585),DER.Z(7472),0);
				L.JQ(DER.Z(4585),DER.Z(7489),0);
			    }
			// AK.XZ is reset here and set from XK.RZ only when the test below passes; AK.VK is
			// zeroed in that case too.
			AK.XZ = (0);
			if(matchesCode || TJ(EU(DER.Z(1068),DER.Z(4474))))
			    {
				AK.XZ = XK.RZ;
				AK.VK = (0);
			    }
			// XK.DZ ends up in exactly one place. When matchesCode holds and TJ(XK.DZ) passes, it
			// goes to AK.CZ and AK.QZ becomes 0; otherwise it stays in AK.QZ and AK.CZ is 0.
			AK.QZ = XK.DZ;
			AK.CZ = (0);
			if(matchesCode)
			    {
				if(TJ(XK.DZ))
				    {
					AK.CZ = XK.DZ;
					AK.QZ = (0);
				    }
			    }
			if(TJ(V.C))
			    {
				if(NJ(V.Q))
				    {
					AK.XK = (7);
				    }
				else
				    {
					AK.XK = 0;
				    }
			    }
			else
			    {
				AK.XK = (0);
			    }
			AK.L = (0);
			if(WI.Equals(DER.Z(330)))
			    {
				if(TJ(WK.OZ))
				    {
					if(NJ(WK.WZ))
					    {
						AK.L = (7);
					    }
				    }
			    }
			if(WI.Equals(DER.Z(4994)))
			    {
				if(SJ(WK,DER.Z(7506)).Equals(DER.Z(7517)))
				    {
					AK.JK = (1);
					AK.UK = SJ(WK,DER.Z(7528));
					// Prepends DER.Z(100) on each pass until the length is exactly 9, then
					// DER.Z(363) is put in front.
					while(AK.UK.Length != 9)
					    {
						AK.UK = DER.Z(100) + AK.UK;
					    }
					AK.UK = DER.Z(363) + AK.UK;
				    }
				else if(SJ(WK,DER.Z(7506)).Equals(DER.Z(7539)))
				    {
					AK.JK = (2);
					AK.UK = "";
				    }
				else
				    {
					AK.JK = (0);
					AK.UK = "";
				    }
				if(NJ(ZK.NK))
				    {
					ZK.JK = (0);
				    }
			    }
			AK.BK = (0);
			if(WI.Equals(DER.Z(856)))
			    {
				if(JU)
				    {
					if(TJ(WK.AK))
					    {
						if(NJ(WK.NK))
						    {
							AK.BK = (7);
						    }
					    }
				    }
			    }
			AK.XB = EU(DER.Z(4066),DER.Z(3976)) + V.KZ;
			AK.SB = 0;
			// The loop count comes from this table, while the rows are read from L.RQ.T5013. Any
			// exception on an index skips that row.
			DataTable table = L.YQ(DER.Z(29));
			if(PJ(CK.ZK) && table != null)
			    {
				for(int i = 0 ; i < table.Rows.Count ; i++)
				    {
					try
					    {
						TBQ row = L.RQ.T5013.Rows[i] as TBQ;
						if((!row.WQ() && row.N.Length != 0) ||
							(NJ(row.CK) && NJ(row.RK) && NJ(row.DK) && NJ(row.FK) && NJ(row.HK) && NJ(row.IK) && NJ(row.PK) && NJ(row.NK)))
						    {
							// A row can set 1 only while SB is still 0, so a 2 from an earlier row
							// is never lowered. The result is 2 if any row reaches the second
							// case, otherwise 1 if any row reaches the first, otherwise 0.
							if(AK.SB == 0)
							    {
								AK.SB = 1;
							    }
						    }
						else if(row.WQ() || row.N.Length == 0)
						    {
							if(TJ(row.CK) || TJ(row.RK) || TJ(row.DK) || TJ(row.FK) || TJ(row.HK)
								|| TJ(row.IK) || TJ(row.PK) || TJ(row.NK))
							    {
								AK.SB = 2;
							    }
						    }
					    }
					catch(Exception)
					    {
					    }
				    }
			    }
		    }

		 /// <summary>
		 /// Returns false here; CV counts related forms for which an override of this property
		 /// returns true.
		 /// </summary>
		 public virtual bool BI
			{
			get
			    {
				return ((false));
			    }
		    }

		 public bool QV
			{
			get
			    {
				// Reads BI through virtual dispatch, so it reports a subclass's override.
				return ((this.BI));
			    }
		    }

		/// <summary>
		/// Per-row hook for CV's first loop; here no row is counted.
		/// </summary>
		protected virtual bool QI(int K)
		    {
			return ((false));
		    }

		/// <summary>
		/// Adds one per table row that passes QI, one per related form from L.HR (24, 6, 1, YRR.JA
		/// and 3 slots per key) whose BI is true, and one more if any of three TL2 fields passes
		/// TJ. Missing forms are skipped.
		/// </summary>
		int CV
			{
			get
			    {
				int count = 0;
				DSB form;
				DataTable table = L.YQ(DER.Z(29));
				for(int i = 0 ; i < table.Rows.Count ; i++)
				    {
					if(this.QI(i))
					    {
						count++;
					    }
				    }
				for(int i = 0 ; i < 24 ; i++)
				    {
					form = L.HR(DER.Z(40),i);
					if(form != null)
					    {
						if(form.BI)
						    {
							count++;
						    }
					    }
				    }
				for(int i = 0 ; i < 6 ; i++)
				    {
					form = L.HR(DER.Z(55),i);
					if(form != null)
					    {
						if(form.BI)
						    {
							count++;
						    }
					    }
				    }
				form = L.HR(DER.Z(14),0);
				if(form != null)
				    {
					if(form.BI)
					    {
						count++;
					    }
				    }
				for(int i = 0 ; i < YRR.JA ; i++)
				    {
					form = L.HR(DER.Z(70),i);
					if(form != null && form.BI)
					    {
						count++;
					    }
				    }
				for(int i = 0 ; i < 3 ; i++)
				    {
					form = L.HR(DER.Z(83),i);
					if(form != null)
					    {
						if(form.BI)
						    {
							count++;
						    }
					    }
				    }
				CQQ line2 = L.RQ.TL2.Rows[U] as CQQ;
				if(TJ(line2.GB) || TJ(line2.EB) || TJ(line2.JB))
				    {
					count++;
				    }
				return ((count));
			    }
		    }

		/// <summary>
		/// Returns false when the DateTime constructor throws, for example for month 13 or 30
		/// February.
		/// </summary>
		public bool RV(int K,int Z,int B)
		    {
			try
			    {
				DateTime date = new DateTime(K,Z,B);
			    }
			catch(Exception)
			    {
				return ((false));
			    }
			return ((true));
		    }

		/// <summary>
		/// Reads characters 0–3 as year, 4–5 as month and 6–7 as day, so "20140315" parses. Null,
		/// text that is too short or not numeric, and impossible dates all throw inside the try and
		/// return false. Characters after the eighth are ignored.
		/// </summary>
		public bool RV(string K)
		    {
			try
			    {
				int year = System.Convert.ToInt32(K.Substring(0,4));
				int month = System.Convert.ToInt32(K.Substring(4,2));
				int day = System.Convert.ToInt32(K.Substring(6,2));
				DateTime date = new DateTime(year,month,day);
			    }
			catch(Exception)
			    {
				return ((false));
			    }
			return ((true));
		    }

		/// <summary>
		/// Adds to K one message per failed check on the start text Z and the end text B; it never
		/// throws on bad digits. The C argument is passed into each message.
		/// </summary>
		protected void DV(StringCollection K,string Z,string B,bool Q,string C)
		    {
			bool hasError = false;
			if(Z.Length != 8)
			    {
				K.Add(WPC.M(YPC.KB,C));
				hasError = true;
			    }
			if(B.Length != 8)
			    {
				K.Add(WPC.M(YPC.CB,C));
				hasError = true;
			    }
			// The parsing and year checks run only when both texts are eight characters long.
			if(!hasError)
			    {
				int startYear = -1;
				int startMonth = -1;
				int startDay = -1;
				int endYear = -1;
				int endMonth = -1;
				int endDay = -1;
				// A parse failure leaves the -1 defaults, so the constructors below throw and
				// report invalid dates, and the year checks also fail.
				try
				    {
					startYear = System.Convert.ToInt32(Z.Substring(0,4));
					startMonth = System.Convert.ToInt32(Z.Substring(4,2));
					startDay = System.Convert.ToInt32(Z.Substring(6,2));
					endYear = System.Convert.ToInt32(B.Substring(0,4));
					endMonth = System.Convert.ToInt32(B.Substring(4,2));
					endDay = System.Convert.ToInt32(B.Substring(6,2));
				    }
				catch(Exception)
				    {
				    }
				bool datesValid = true;
				DateTime startDate = DateTime.Now;
				DateTime endDate = DateTime.Now;
				try
				    {
					startDate = new DateTime(startYear,startMonth,startDay);
				    }
				catch(Exception)
				    {
					K.Add(WPC.M(YPC.BB,C));
					datesValid = false;
				    }
				try
				    {
					endDate = new DateTime(endYear,endMonth,endDay);
				    }
				catch(Exception)
				    {
					K.Add(WPC.M(YPC.QB,C));
					datesValid = false;
				    }
				if(datesValid)
				    {
					// Equal start and end dates are reported as well, not only reversed ones.
					if(endDate.CompareTo(startDate) <= 0)
					    {
						K.Add(WPC.M(YPC.ZB,C));
					    }
				    }
				// If RMR.Z is N, the start year must be N-1 or N and the end year N or N+1.
				if(startYear != RMR.Z && startYear != RMR.Z - 1)
				    {
					K.Add(WPC.M(YPC.HZ,C));
				    }
				if(endYear != RMR.Z && endYear != RMR.Z + 1)
				    {
					K.Add(WPC.M(YPC.TZ,C));
				    }
				// Start in N-1 and end in N+1 passes both year checks but fails here, because the
				// span is 2.
				if(endYear - startYear > 1 || endYear - startYear < 0)
				    {
					K.Add(WPC.M(YPC.IZ,C));
				    }
			    }
		    }

		/// <summary>
		/// Each get returns a new empty collection, so callers can add to it without affecting
		/// later reads.
		/// </summary>
		protected virtual StringCollection CI
			{
			get
			    {
				return ((new StringCollection()));
			    }
		    }

		protected virtual StringCollection RI
			{
			get
			    {
				return ((new StringCollection()));
			    }
		    }

		bool FV
			{
			get
			    {
				// Each number is appended to DER.Z(7548) to form a field key.
				int[] lineNumbers = new int[]{150,101,102,104,113,114,115,116,117,119,120,121,122,125,
					126,127,128,129,130,135,137,139,141,143,147};
				for(int i = 0 ; i < lineNumbers.GetLength(0) ; i++)
				    {
					try
					    {
						// The first key whose truncated value passes TJ makes the property false;
						// a lookup that throws is skipped; true if none pass.
						if(TJ((int)HJ(L.RQ.UserIncome,DER.Z(7548) + System.Convert.ToString(lineNumbers[i]))))
						    {
							return ((false));
						    }
					    }
					catch(Exception)
					    {
						continue;
					    }
				    }
				return ((true));
			    }
		    }
		/// <summary>
		/// False if either TJ test passes; otherwise true when NGR.AK holds.
		/// </summary>
		bool YV
			{
			get
			    {
				if(TJ(CK.S) || TJ(QK.QZ))
				    {
					return ((false));
				    }
				if(NGR.AK)
				    {
					return ((true));
				    }
				// Otherwise true when at least one dependant row, not excluded by WZ(), has an
				// eight-character C whose first four characters give a birth year within 6 of
				// RMR.Z. A difference of zero or a negative one also qualifies, and rows matching
				// both excluded values are skipped.
				int count = 0;
				string excludedFirst = SJ(DER.Z(3422),DER.Z(7557));
				string excludedSecond = SJ(DER.Z(3422),DER.Z(7570));
				foreach(DataRow row in L.RQ.Dependant.Rows)
				    {
					KVB dependant = row as KVB;
					if(!dependant.WZ())
					    {
						if(dependant.C.Length == 8)
						    {
							int birthYear = System.Convert.ToInt32(dependant.C.Substring(0,4));
							if(RMR.Z - birthYear <= 6)
							    {
								if(dependant.R.Equals(excludedFirst) && dependant.D.Equals(excludedSecond))
								    {
									continue;
								    }
								count++;
							    }
						    }
					    }
				    }
				return ((count > 0));
			    }
		    }
		protected virtual bool DI
			{
			get
			    {
				return ((false));
			    }
		    }
		/// <summary>
		/// Builds a fresh list of messages from independent checks; K is only used to suppress one
		/// message when NGR.AK and L.HZ hold.
		/// </summary>
		public StringCollection PS(bool K)
		    {
			StringCollection messages = new StringCollection();
			string number = QK.Z.ToString();
			// An eight-character number starting with either prefix gets DER.Z(100) put in front
			// before the nine-character length check.
			if(number.Length == 8)
			    {
				if(number.StartsWith(DER.Z(366)) || number.StartsWith(DER.Z(372)))
				    {
					number = DER.Z(100) + number;
				    }
			    }
			if(number.Length != 9)
			    {
				messages.Add(WPC.W(YPC.OH));
			    }
			if(SJ(DER.Z(799),DER.Z(7583)).Length > 0)
			    {
				messages.Add(WPC.W(YPC.B));
			    }
			if(TJ(EU(DER.Z(29),DER.Z(7610))))
			    {
				messages.Add(WPC.W(YPC.C));
			    }
			int count = 0;
			if(TJ(HJ(DER.Z(7627),DER.Z(7638))))
			    {
				count++;
			    }
			if(TJ(HJ(DER.Z(7649),DER.Z(7660))))
			    {
				count++;
			    }
			if(TJ(HJ(DER.Z(7675),DER.Z(7686))))
			    {
				count++;
			    }
			// A message is added only when two or all three of the TJ tests pass.
			if(count > 1)
			    {
				messages.Add(WPC.W(YPC.R));
			    }
			if(NGR.AK)
			    {
				if(L.HZ && !K)
				    {
					messages.Add(WPC.W(YPC.D));
				    }
				if(L.TZ)
				    {
					messages.Add(WPC.W(YPC.O));
				    }
			    }
			else
			    {
				if(L.HZ)
				    {
					if(L.TZ)
					    {
						messages.Add(WPC.W(YPC.W));
					    }
				    }
				if(L.TZ)
				    {
					// Month comes from characters 4–5 and day from 6–7, the same layout RV and DV
					// use; the message is added only for month 1, day 1.
					string dateText = SJ(DER.Z(799),DER.Z(7695));
					int month = System.Convert.ToInt32(dateText.Substring(4,2));
					int day = System.Convert.ToInt32(dateText.Substring(6,2));
					if(month == 1 && day == 1)
					    {
						messages.Add(WPC.W(YPC.M));
					    }
				    }
			    }
			return ((messages));
		    }

		/// <summary>
		/// Returns false only when all three trimmed values are empty, so text of only spaces
		/// counts as empty.
		/// </summary>
		bool OV()
		    {
			if(SJ(DER.Z(1315),DER.Z(1324)).Trim().Length == 0)
			    {
				if(SJ(DER.Z(1315),DER.Z(1348)).Trim().Length == 0)
				    {
					return ((!(SJ(DER.Z(1315),DER.Z(1372)).Trim().Length == 0)));
				    }
			    }
			return ((true));
		    }
		protected virtual StringCollection FI
			{
			get
			    {
				return ((new StringCollection()));
			    }
		    }

		public virtual StringCollection YI
			{
			get
			    {
				return ((new StringCollection()));
			    }
		    }

		/// <summary>
		/// Shorthand for the LS overload with false.
		/// </summary>
		public StringCollection LS()
		    {
			return ((this.LS(false)));
		    }
    }
}
