/*
 * Builds a list of warning messages by running a fixed sequence of independent checks over values
 * held on this object, its members and rows of the L.RQ data tables. VS takes the StringCollection
 * from RI, adds a message from WPC.W or WPC.M for each YPC code whose condition holds, and returns
 * that same collection, so messages appear in the order the checks run. Most checks read values
 * through HJ, EU, SJ or IJ keyed by pairs of DER.Z strings; several also depend on JU and on L.UZ,
 * and read a second record through L.VZ and L.SC. Loops over Dependant, DependExp and the table
 * from L.YQ either add per row or set flags so that a message is added only once. SL reads and
 * writes the static field DSB.Q, which every DSB instance shares.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using ZenleRex.TaxEngine2014;
namespace A
{
	public abstract partial class DSB : RSB
	{
		public StringCollection VS()
		{
			StringCollection RI = this.RI;
			// myWarnings refers to the same collection object that RI returned, so every Add below
			// goes into it directly and that object is what VS returns.
			StringCollection myWarnings = RI;
			string myTagOne = DER.Z(4630);
			string myTagTwo = DER.Z(5560);
			// The cast truncates toward zero, so a result of 1.9 becomes 1 and adds nothing, while
			// 2.0 adds JE.
			if((int)this.HJ(myTagOne, myTagTwo) > 1)
			{
				myWarnings.Add(WPC.W(YPC.JE));
			}
			bool flag2 = !this.CK.KQ();
			if(flag2)
			{
				string b = this.CK.B;
				string myConditionExpression = DER.Z(888);
				// The string Equals overload is ordinal and case-sensitive, and CK.B is compared
				// only when KQ returns false.
				bool flag3 = b.Equals(myConditionExpression);
				if(flag3)
				{
					myWarnings.Add(WPC.W(YPC.EE));
				}
			}
			string myTagOne2 = DER.Z(1068);
			string myTagTwo2 = DER.Z(1073);
			bool flag5 = this.TJ(this.EU(myTagOne2, myTagTwo2));
			if(flag5)
			{
				string myTagOne3 = DER.Z(1068);
				string myTagTwo3 = DER.Z(4685);
				double value = this.EU(myTagOne3, myTagTwo3);
				bool flag6 = this.NJ(value);
				if(flag6)
				{
					myWarnings.Add(WPC.W(YPC.KP));
				}
			}
			bool yV = this.YV;
			if(yV)
			{
				myWarnings.Add(WPC.W(YPC.TY));
			}
			else
			{
				// This branch runs only when YV is false, so TY and PY are never both added by
				// this block.
				bool jU = this.JU;
				if(jU)
				{
					double qZ = this.QK.QZ;
					bool flag7 = this.NJ(qZ);
					if(flag7)
					{
						bool di = this.DI;
						if(di)
						{
							myWarnings.Add(WPC.W(YPC.PY));
						}
					}
				}
			}
			string firstT = DER.Z(799);
			string myTagTwo4 = DER.Z(3047);
			string myString = this.SJ(firstT, myTagTwo4);
			int length = myString.Length;
			// A string of three characters or fewer skips all six checks; otherwise each CK field
			// is tested on its own, so up to six ZT messages can be added, each with a different
			// second argument to WPC.M.
			if(length >= 4)
			{
				if(this.TJ(this.CK.O))
				{
					myWarnings.Add(WPC.M(YPC.ZT, DER.Z(5567)));
				}
				if(this.TJ(this.CK.W))
				{
					myWarnings.Add(WPC.M(YPC.ZT, DER.Z(5574)));
				}
				if(this.TJ(this.CK.A))
				{
					myWarnings.Add(WPC.M(YPC.ZT, DER.Z(5581)));
				}
				if(this.TJ(this.CK.L))
				{
					myWarnings.Add(WPC.M(YPC.ZT, DER.Z(5588)));
				}
				if(this.TJ(this.CK.QK))
				{
					myWarnings.Add(WPC.M(YPC.ZT, DER.Z(5595)));
				}
				if(this.TJ(this.CK.FK))
				{
					myWarnings.Add(WPC.M(YPC.ZT, DER.Z(5602)));
				}
			}
			bool jU2 = this.JU;
			if(jU2)
			{
				double spouseAmount = 0.0;
				double ownAmount = this.PU(this.V.U, this.V.FZ) + this.CK.CZ;
				if(this.L.UZ)
				{
					int spouseIndex = this.L.VZ;
					double first = this.L.SC(spouseIndex, DER.Z(5609), DER.Z(5636));
					double second = this.L.SC(spouseIndex, DER.Z(5609), DER.Z(5651));
					spouseAmount = this.PU(first, second) + this.L.SC(spouseIndex, DER.Z(5666), DER.Z(5687));
				}
				if(this.TJ(this.CK.CZ))
				{
					// For example, with QK.BZ 5000, spouseAmount 0, V.YZ 6000 and ownAmount 500,
					// the test is 5000 > 5500, which is false, so LY is not added.
					if(this.QK.BZ - spouseAmount > this.V.YZ - ownAmount)
					{
						myWarnings.Add(WPC.W(YPC.LY));
					}
				}
				ownAmount = ownAmount + this.CK.N;
				if(this.L.UZ)
				{
					spouseAmount = spouseAmount + this.QK.QZ;
				}
				// Continuing that example with CK.N 2000, ownAmount becomes 2500 and the right
				// side becomes 3500. lowerThanOwn (5000 < 3500) is false, so higherThanOwn
				// decides, and it also needs TJ of QK.QZ to hold.
				bool lowerThanOwn = this.TJ(this.CK.N) && this.QK.BZ - spouseAmount < this.V.YZ - ownAmount;
				// The !lowerThanOwn term only stops this test once the first one has matched, and
				// both cases add the same single NY message.
				bool higherThanOwn = !lowerThanOwn && this.TJ(this.QK.QZ) && this.QK.BZ - spouseAmount > this.V.YZ - ownAmount;
				if(lowerThanOwn || higherThanOwn)
				{
					myWarnings.Add(WPC.W(YPC.NY));
				}
				// With QK.BZ 5000 the bound is 4000: a V.YZ of 3999 adds XN, but 4000 does not.
				if(this.XK.HZ > 10.0 && this.V.YZ < this.QK.BZ - 1000.0)
				{
					myWarnings.Add(WPC.W(YPC.XN));
				}
			}
			if(this.NJ(this.KK.EK))
			{
				if(this.TJ(this.XK.QB))
				{
					myWarnings.Add(WPC.W(YPC.FP));
				}
				if(this.TJ(this.XK.YB))
				{
					myWarnings.Add(WPC.W(YPC.YP));
				}
			}
			double value2 = this.HJ(DER.Z(3961), DER.Z(3976));
			bool flag37 = this.TJ(value2);
			if(flag37)
			{
				double value3 = this.HJ(DER.Z(40), DER.Z(3989), 6);
				bool flag38 = this.TJ(value3);
				if(flag38)
				{
					myWarnings.Add(WPC.W(YPC.JB));
				}
			}
			int num13 = this.OJ();
			bool flag39 = num13 < 5;
			if(flag39)
			{
				myWarnings.Add(WPC.W(YPC.ZO));
			}
			bool flag40 = this.TJ(this.EU(DER.Z(5702), DER.Z(4422)));
			if(flag40)
			{
				bool flag41 = this.NJ(this.EU(DER.Z(5702), DER.Z(3658)));
				if(flag41)
				{
					myWarnings.Add(WPC.W(YPC.BQ));
				}
			}
			bool flag42 = this.TJ(this.CK.A);
			if(flag42)
			{
				if(!this.XV(DER.Z(4277), DER.Z(4288)) && this.JU)
				{
					myWarnings.Add(WPC.W(YPC.QW));
				}
			}
			if(NGR.HK == OGR.B)
			{
				if(this.TJ(this.CK.KK))
				{
					if(!this.XV(this.AK, DER.Z(5549)))
					{
						myWarnings.Add(WPC.W(YPC.VB));
					}
				}
			}
			if(this.PJ(this.CK.BK))
			{
				myWarnings.Add(WPC.W(YPC.NM));
			}
			if(this.PJ(this.XK.KB))
			{
				myWarnings.Add(WPC.W(YPC.LM));
			}
			else if(this.PJ(this.CK.YZ))
			{
				myWarnings.Add(WPC.W(YPC.JM));
			}
			// The row is read before the condition is known, so this.U must be a valid row index
			// of UserSchedule11 or VS throws here.
			TaxDataRep.IQQ schedule = this.L.RQ.UserSchedule11.Rows[this.U] as TaxDataRep.IQQ;
			if(this.TJ(this.HJ(DER.Z(4585), DER.Z(5717))))
			{
				if(this.NJ(this.HJ(DER.Z(4585), DER.Z(5730))))
				{
					if(schedule.S != 0 || schedule.O != 0)
					{
						myWarnings.Add(WPC.W(YPC.IN));
					}
				}
			}
			int index = 0;
			// The loop uses an index rather than foreach because L.UC looks up the same dependant
			// by position.
			while (index < this.L.RQ.Dependant.Rows.Count)
			{
				TaxDataRep.KVB dependant = this.L.RQ.Dependant.Rows[index] as TaxDataRep.KVB;
				if(dependant != null)
				{
					// Any exception while checking one dependant is swallowed, so that dependant
					// adds nothing and the loop goes on to the next.
					try
					{
						if(!dependant.TQ() && dependant.IK.Equals(DER.Z(390)) && this.PJ(this.XK.OQ))
						{
							string birthDate = this.L.UC(DER.Z(3442), DER.Z(5743), index);
							// If the value is not eight characters long, or its first four
							// characters do not parse, age ends up 0 (TryParse writes 0 on
							// failure), and the dependant then counts as under 18.
							int age = 0;
							if(birthDate.Length == 8)
							{
								if(int.TryParse(birthDate.Substring(0, 4), out age))
								{
									// For a value whose first four characters are 2010, age
									// becomes RMR.Z minus 2010.
									age = RMR.Z - age;
								}
							}
							if(age < 18)
							{
								bool isListed = false;
								string relation = this.L.UC(DER.Z(3442), DER.Z(5750), index);
								if(relation != null)
								{
									string[] listedRelations = new string[] { DER.Z(5761), DER.Z(5778), DER.Z(5789), DER.Z(5796), DER.Z(5805), DER.Z(5832), DER.Z(5857), DER.Z(5874) };
									// Array.IndexOf uses string equality, so only an exact match
									// with one of the eight values counts.
									isListed = Array.IndexOf(listedRelations, relation) >= 0;
								}
								if(isListed)
								{
									// This message can be added once for each qualifying
									// dependant, so it may appear more than once.
									myWarnings.Add(WPC.W(YPC.UZ));
								}
							}
						}
					}
					catch (Exception)
					{
					}
				}
				index++;
			}
			foreach(DataRow dataRow in this.L.RQ.DependExp.Rows)
			{
				TaxDataRep.ZVB dependExpRow = dataRow as TaxDataRep.ZVB;
				if(!dependExpRow.GK() && !dependExpRow.BK())
				{
					if(dependExpRow.M > 0 && dependExpRow.R > 100.0 * dependExpRow.M)
					{
						myWarnings.Add(WPC.W(YPC.VZ));
						// The break stops the search at the first qualifying row, so VZ is added
						// at most once.
						break;
					}
				}
			}
			if(this.PJ(this.HJ(DER.Z(4122), DER.Z(5895))))
			{
				myWarnings.Add(WPC.W(YPC.UE));
			}
			if(this.PJ(this.XK.ZB))
			{
				myWarnings.Add(WPC.W(YPC.CE));
			}
			if(this.XV(DER.Z(4277), DER.Z(4288)))
			{
				if(this.NJ(this.HJ(DER.Z(4277), DER.Z(4310))))
				{
					myWarnings.Add(WPC.W(YPC.CW));
				}
				if(this.L.UZ)
				{
					int spouseIndex = this.L.VZ;
					// The comparison is made only when L.VZ gives an index other than -1.
					if(spouseIndex != -1)
					{
						double spouseValue = this.L.SC(spouseIndex, DER.Z(4277), DER.Z(4310));
						if(!this.UJ(spouseValue, this.HJ(DER.Z(4277), DER.Z(4310))))
						{
							myWarnings.Add(WPC.W(YPC.RW));
						}
					}
				}
			}
			if(this.JJ(this.EU(DER.Z(4907), DER.Z(4914))))
			{
				if(this.PJ(this.EU(DER.Z(4907), DER.Z(4925))))
				{
					if(!this.WI.Equals(DER.Z(1097)))
					{
						myWarnings.Add(WPC.W(YPC.CR));
					}
				}
			}
			if(!this.WI.Equals(DER.Z(1097)))
			{
				if(this.TJ(this.AK.OB))
				{
					// With AK.WB 50000 the threshold is 500, so an AK.OB of 499 adds AN.
					if(this.AK.OB < this.AK.WB * 0.01)
					{
						myWarnings.Add(WPC.W(YPC.AN));
					}
				}
			}
			if(this.TJ(this.HJ(DER.Z(5908), DER.Z(4650), 0)) || this.TJ(this.HJ(DER.Z(5908), DER.Z(4500), 0)))
			{
				if(this.NJ(this.HJ(DER.Z(5908), DER.Z(4513), 0)))
				{
					myWarnings.Add(WPC.W(YPC.PG));
				}
			}
			if(this.OJ() >= 19)
			{
				if(!this.XV(DER.Z(5099), DER.Z(5090)))
				{
					if(this.V.YZ < 24500.0)
					{
						TaxDataRep.GVB fs6Row = this.L.RQ.FS6.Rows[this.U] as TaxDataRep.GVB;
						int num16 = this.IJ(DER.Z(5351), DER.Z(5380));
						bool flag59 = (this.OJ() >= 19 || this.JU) && (num16 <= 3 || this.XV(fs6Row, DER.Z(5915))) && !this.XV(this.AK, DER.Z(5924));
						if(flag59)
						{
							myWarnings.Add(WPC.W(YPC.DW));
						}
					}
				}
			}
			bool oU = this.OU;
			if(oU)
			{
				myWarnings.Add(WPC.W(YPC.XQ));
			}
			// Either age-bound test is enough, and both add the same KQ message.
			if((this.OJ() < 65 && this.TJ(this.EU(DER.Z(4066), DER.Z(4500)))) || (this.OJ() < 60 && this.TJ(this.EU(DER.Z(4066), DER.Z(4087)))))
			{
				myWarnings.Add(WPC.W(YPC.KQ));
			}
			bool flag68 = this.TJ(this.CK.UK);
			if(flag68)
			{
				myWarnings.Add(WPC.W(YPC.ZQ));
			}
			bool flag69 = this.TJ(this.V.QK) && this.AK.N == 0.0;
			if(flag69)
			{
				myWarnings.Add(WPC.W(YPC.QQ));
			}
			bool flag70 = !this.JU;
			if(flag70)
			{
				bool flag72 = this.NJ(this.XK.HK) && this.NJ(this.XK.PK);
				if(flag72)
				{
					int num17 = 0;
					foreach(DataRow dataRow2 in this.L.RQ.Dependant.Rows)
					{
						TaxDataRep.KVB dependantRow = dataRow2 as TaxDataRep.KVB;
						bool flag73 = dataRow2 != null;
						if(flag73)
						{
							if(!dependantRow.WZ())
							{
								if(!dependantRow.MZ())
								{
									num17++;
								}
							}
						}
					}
					// Only whether any dependant has both WZ and MZ false matters, not how many;
					// HM is added once.
					bool flag74 = num17 != 0;
					if(flag74)
					{
						myWarnings.Add(WPC.W(YPC.HM));
					}
				}
			}
			TaxDataRep rQ = this.L.RQ;
			if(this.TJ(this.EU(rQ.T4, DER.Z(5939))))
			{
				if(this.NJ(this.HJ(DER.Z(4744), DER.Z(4037))))
				{
					myWarnings.Add(WPC.W(YPC.KN));
				}
			}
			bool flag78 = this.TJ(this.CK.ZK);
			if(flag78)
			{
				myWarnings.Add(WPC.W(YPC.CQ));
			}
			bool flag79 = this.TJ(this.CK.QK);
			if(flag79)
			{
				myWarnings.Add(WPC.W(YPC.RQ));
			}
			bool flag80 = this.TJ(this.V.QK);
			if(flag80)
			{
				myWarnings.Add(WPC.W(YPC.DQ));
			}
			bool flag83 = this.TJ(this.V.DK);
			if(flag83)
			{
				if(this.NJ(this.HJ(DER.Z(4630), DER.Z(5952))))
				{
					myWarnings.Add(WPC.W(YPC.FQ));
				}
			}
			if(this.TJ(this.V.MK))
			{
				myWarnings.Add(WPC.W(YPC.YQ));
			}
			if(!this.WI.Equals(DER.Z(1097)))
			{
				// Like the ownOnly and spouseOnly pair below, this matches when the first value
				// passes TJ and the second passes NJ, or the other way round.
				bool firstCase = this.TJ(this.HJ(DER.Z(5959), DER.Z(3976))) && this.NJ(this.HJ(DER.Z(5351), DER.Z(4000)));
				bool secondCase = !firstCase && this.NJ(this.HJ(DER.Z(5959), DER.Z(3976))) && this.TJ(this.HJ(DER.Z(5351), DER.Z(4000)));
				if(firstCase || secondCase)
				{
					myWarnings.Add(WPC.W(YPC.OQ));
				}
			}
			if(this.TJ(this.CK.HK))
			{
				if(this.NJ(this.HJ(DER.Z(4526), DER.Z(4037))) || this.NJ(this.HJ(DER.Z(4526), DER.Z(4546))))
				{
					myWarnings.Add(WPC.W(YPC.AQ));
				}
			}
			bool flag129 = this.TJ(this.XK.NZ);
			if(flag129)
			{
				bool flag130 = this.JU && !this.L.UZ;
				if(flag130)
				{
					myWarnings.Add(WPC.W(YPC.RA));
				}
			}
			bool flag131 = this.TJ(this.XK.SQ);
			if(flag131)
			{
				bool flag132 = this.JU && !this.L.UZ;
				if(flag132)
				{
					myWarnings.Add(WPC.W(YPC.DA));
				}
			}
			bool flag133 = this.L.UZ && this.JJ(this.QK.BZ);
			if(flag133)
			{
				myWarnings.Add(WPC.W(YPC.ZN));
			}
			bool ownOnly = this.TJ(this.HJ(DER.Z(5959), DER.Z(4709))) && this.NJ(this.HJ(DER.Z(5351), DER.Z(4709)));
			bool spouseOnly = !ownOnly && this.NJ(this.HJ(DER.Z(5959), DER.Z(4709))) && this.TJ(this.HJ(DER.Z(5351), DER.Z(4709)));
			if(ownOnly || spouseOnly)
			{
				if(!this.WI.Equals(DER.Z(1097)))
				{
					myWarnings.Add(WPC.W(YPC.XO));
				}
			}
			bool flag139 = this.IJ(DER.Z(4277), DER.Z(5129)) == 0;
			if(flag139)
			{
				bool flag140 = this.TJ(this.HJ(DER.Z(4277), DER.Z(4321)));
				if(flag140)
				{
					int fK = this.AK.CK;
					bool flag141 = fK == 1;
					if(flag141)
					{
						myWarnings.Add(WPC.W(YPC.HO));
					}
				}
			}
			DataTable dataTable = this.L.YQ(DER.Z(1068));
			// These flags gather results across all asset rows so that each of the four messages
			// below is added at most once, however many rows match.
			bool flag57 = false;
			bool flag58 = false;
			bool flag59b = false;
			bool flag60 = false;
			if(dataTable != null)
			{
				int num7 = 0;
				while (num7 < dataTable.Rows.Count)
				{
					// An exception in a row, such as a cell that cannot be unboxed to double,
					// abandons the rest of that row, but flags already set from that row stay set.
					try
					{
						DataRow assetRow = dataTable.Rows[num7];
						if(Convert.ToInt32(assetRow[DER.Z(4685)]) == 11)
						{
							if(this.NJ((double)assetRow[DER.Z(4422)]))
							{
								flag57 = true;
							}
						}
						double amount = (double)assetRow[DER.Z(5968)];
						if(this.TJ(amount))
						{
							if(!this.GU(assetRow[DER.Z(5166)].ToString()).Equals(DER.Z(1097)))
							{
								flag60 = true;
							}
						}
						amount = (double)assetRow[DER.Z(5981)];
						if(this.TJ(amount))
						{
							if(this.XV(assetRow, DER.Z(5994)))
							{
								flag58 = true;
							}
						}
						amount = (double)assetRow[DER.Z(4000)];
						if(this.TJ(amount))
						{
							if(this.XV(assetRow, DER.Z(6011)))
							{
								flag59b = true;
							}
						}
					}
					catch (Exception)
					{
					}
					num7++;
				}
			}
			// The messages are added in the fixed order RF, MH, EH, AH, which differs from the
			// order of the flag declarations. A null table adds none of them.
			if(flag57)
			{
				myWarnings.Add(WPC.W(YPC.RF));
			}
			if(flag60)
			{
				myWarnings.Add(WPC.W(YPC.MH));
			}
			if(flag58)
			{
				myWarnings.Add(WPC.W(YPC.EH));
			}
			if(flag59b)
			{
				myWarnings.Add(WPC.W(YPC.AH));
			}
			if(this.XV(this.AK, DER.Z(3840)))
			{
				myWarnings.Add(WPC.W(YPC.XA));
			}
			// This is the same as testing whether KK.C is less than KK.A.
			bool flag155 = this.KK.C - this.KK.A < 0.0;
			if(flag155)
			{
				if(this.PJ(this.XK.SZ))
				{
					myWarnings.Add(WPC.W(YPC.ZP));
				}
			}
			bool flag157 = this.V.HK > 200.0;
			if(flag157)
			{
				myWarnings.Add(WPC.W(YPC.GJ));
			}
			return myWarnings;
		}

		/// <summary>
		/// DSB.Q is static, so a value set through SL is seen by every DSB instance.
		/// </summary>
		public static bool SL
		{
			get
			{
				return DSB.Q;
			}
			set
			{
				DSB.Q = value;
			}
		}

	}
}
