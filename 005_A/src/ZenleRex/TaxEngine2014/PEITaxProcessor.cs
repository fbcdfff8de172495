using System;
using System.Data;
using System.Collections.Specialized;
using ZenleRex.TaxEngine2014;

namespace ZenleRex.TaxEngine2014
{
	public class PEITaxProcessor : ProvincialTaxProcessor
	{
		private double basicAmount = 7708;

		private double spouseAmountBase = 7201;

		private double spouseAmountCap = 6546;

		private double secondaryAmountBase = 6294;

		private double medicalThreshold = 1678;

		private double surtaxThreshold = 12500;

		private double cnValue = 3764;

		private double rnValue = 28019;

		private double dnValue = 6923;

		private double fnValue = 7412;

        private double ynValue = 14399;


        private double wnValue = 6890;

		/// <summary>
		/// The ZR, PWS, BR and QR figures set here are the inputs the base class reads. line5820Limit and line5840Limit
		/// start out equal.
		/// </summary>
		public PEITaxProcessor(TaxEngineManager K, int Z)
             : base(K, Z)
		{
			politicalContib.limitcontrib = 1150;
			politicalContib.limitclaim = 500;
			politicalContib.col12 = 0;
			politicalContib.col14 = 0.750;
			politicalContib.col16 = 0;
			politicalContib.col22 = 100;
			politicalContib.col24 = 0.5000;
			politicalContib.col26 = 75;
			politicalContib.col32 = 550;
			politicalContib.col34 = 0.3333;
			politicalContib.col36 = 300;

            PWS.Line5808_5 = 0.1500;

			line5820Limit = 2446;
            line5840Limit = 2446;
			PWS.Line5844_1 = 4019;
			PWS.Line5844_3 = 2354;
            PWS.Line5844_M1 = 6890;
			PWS.Line5844_M2 = 10909;
			PWS.Line5872_2M = 1678;
			PWS.Line5872_3M = 100000000;
			s2Value.netIncomeLimit = 28019;
			s2Value.line1Limit = 3764;
			s2Value.line2Limit = 1000;

			s11Value.line3Base = 120;
			s11Value.line4Base = 400;
			s11Value.line17Max = 5000;
			P428.Line39 = 0;
			userTaxResult.Line479 = 0;


		}

		override public void ClearInputFields()
		{
			// The tax row is reset before the credit row is checked. A missing credit row returns
			// with only the tax row cleared.
			TaxDataRep.P428Row taxRow = engMgr.DataCache.P428.Rows[rowId] as TaxDataRep.P428Row;
			taxRow.Line13 = 0;
			taxRow.Line18 = 0;
			taxRow.Line20 = 0;
			taxRow.Line21 = 0;
			taxRow.Line51 = 0;
			taxRow.LowTax = global::A.FI.M(1213405);
			taxRow.Line21 = 0;
			taxRow.Line68 = taxRow.Line72 = 0;
			TaxDataRep.PS2Row creditRow = engMgr.DataCache.PS2.Rows[rowId] as TaxDataRep.PS2Row;
			if (creditRow == null)
			{
				return;
			}

			creditRow.Line1 = creditRow.Line2 = creditRow.Line3 = creditRow.Line4 = creditRow.Line6 = creditRow.Line7 = 0;
			creditRow.Line5 = creditRow.Line8 = creditRow.Line9 = 0;
			P428.L5833Over = "";
			P428.L5820Over = "";
			P428.L5840Over = "";
			P428.L5848Over = "";
			P479.Addr1 = "";
			P479.Addr2 = "";
			P479.Addr3 = "";
			P479.check1 = "";
			Line5860 = 0;
		}
		override protected double PWSLine5808_1
		{
			get
			{
				return cnValue;
			}
		}
		override protected double PWSLine5808_3
		{
			get
			{
				return rnValue;
			}
		}
		override protected double PWSLine5816_1
		{
			get
			{
				return dnValue;
			}
		}
		override protected double PWSLine5820_1
		{
			get
			{
				return fnValue;
			}
		}
		override protected double PWSLine5840_1
		{
			get
			{
				return ynValue;
			}
		}
		override protected double PWSLine5848_1
		{
			get
			{
				return wnValue;
			}
		}

		override public double Line5860
		{
			get
			{
				return P428.Line24;
			}
			set
			{
				P428.Line24 = value;
			}
		}

		override protected double MarginalRate(double K)
		{
			double baseValue = base.MarginalRate(K);
			double rate = 0;
			// The rate rises with P428.Line1 across the P428.Line3_3 and P428.Line4_3 boundaries and is added to the
			// base value.
			if (P428.Line1 <= P428.Line3_3)
			{
				rate = 9.8;
			}
			else if (P428.Line1 <= P428.Line4_3)
			{
				if (P428.Line1 > P428.Line3_3)
				{
					rate = 13.8;
				}
				else
				{
					rate = 16.7;
				}
			}
			else
			{
				rate = 16.7;
			}
			return rate + baseValue;
		}
        public override string ProvSymbol
        {
            get
            {
                return global::A.FI.M(4984);
            }
        }
		override protected double S11Line8()
		{
			double total = 0;
			for (int line = 9; line <= 21; line = line + 1)
			{
				total += GetValue(global::A.FI.M(15155), "Line" + Convert.ToString(line));
			}
			total += P428.EB;
			total += GetValue("RC269", global::A.FI.M(12977));
			total = total + userFederalTax.Line317;
			return total;
		}
		override protected string ProvNetfile
		{
			get
            {
				return global::A.FI.M(1213700);
			}
		}

		override protected double PoliticalContribution
		{
			get
			{
				return P428.Polit;
			}
		}
		override protected double T1206LineCol2
		{
			get
			{
				return .1670;
			}
		}
		override protected double T1206LineCol3
		{
			set
			{
				P428.Line39 = value;
			}
		}
		override protected double T1206LineCol4
		{
			get
			{
				return .1050;
			}
		}
		override protected double T1206LineCol5
		{
			get
			{
				return .0320;
			}
		}
		override protected double T1206LineCol6
		{
			get
			{
				return P428.Line64;
			}
		}
		override protected double T1206LineCol7
		{
			get
			{
				return P428.Line67;
			}
		}
		override protected double RC359_PROV_PER
		{
			get
			{
				return 47.37;
			}
		}

		protected override StringCollection NetfileWarnings
		{
			get
			{
				StringCollection messages = new StringCollection();
				if (IsMaried)
				{

					if (!IsChecked(Netfile, "LowTax"))
					{
						if (P428.Line54 > 0)
						{
							messages.Add(TaxEngineNLS.ErrorMessage1(MSGID.WARNING_23, global::A.FI.M(81316)));
						}
					}
				}
				if (HasChildUnder7)
				{
					if (P428.Line14_1 == 0)
					{
						messages.Add(TaxEngineNLS.ErrorMessage2(MSGID.YoungChildrenAmount, global::A.FI.M(81316), global::A.FI.M(1213573)));
					}
				}
				return messages;
			}
		}

		protected override bool PromptForSPUCCB
		{
			get
			{
				return IsChecked(P428, "LowTax");
			}
		}
		override public void ClaimCredits(bool K)
		{
			if (K)
			{
				P428.LowTax = global::A.FI.M(3044);
			}
			else
			{
				P428.LowTax = global::A.FI.M(6694);
			}
		}

		override protected double SpS2Line1()
		{
			return spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, global::A.FI.M(5166));
		}
		override protected double SpS2Line3()
		{
			return spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line101");
		}
		override protected double SpS2Line6()
		{
			double value = spouseEngMgr.GetValue(global::A.FI.M(5452), global::A.FI.M(12168));
			// Above P428.Line3_3, the tax-row amount is scaled by 10.204081632653061 instead of the raw
			// value being returned.
			if (value > P428.Line3_3)
			{
				return DolMultiply(spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, global::A.FI.M(13233)), 10.204081632653061);
			}
		    return value;
		}
		override protected double SpS2Line7()
		{
			double amount1 = spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428,"Line1");
            double amount4 = spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, global::A.FI.M(4422));
            double amount5 = spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, global::A.FI.M(3645));
            double amount6 = spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, global::A.FI.M(3658));
            double amount7 = spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, global::A.FI.M(4435));
            double amount2 = spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, global::A.FI.M(14385));
            double amount3 = spouseEngMgr.GetValue(spouseEngMgr.DataCache.RC269, "Line24");
			return amount1 + amount4 + amount5 + amount6 + amount7 + amount2 + amount3;
		}
		override public void ClaimProvSpousalCredits(bool K)
		{
		}

		override protected double S11TaxOnTaxableIncome
		{
			get
			{
				if (userTaxableIncome.Line260 > P428.Line3_3)
				{
					return DolMultiply(P428.Line38, 10.204081632653061);
				}
		        return userTaxableIncome.Line260;
			}
		}
		override protected void ProcessP479()
		{
			// P479.RK is 500 when userFederalTax.Line362 is positive, otherwise 0. It is mirrored into userTaxResult.Line479.
			if (userFederalTax.Line362 > 0)
			{
				P479.Line1 = 500;
			}
			else
			{
				P479.Line1 = 0;
			}
			userTaxResult.Line479 = P479.Line1;
		}

	    override protected void ProcessP428()
		{
			ProcessWorkSheet();
			TaxDataRep.P428Row row = engMgr.DataCache.P428.Rows[rowId] as TaxDataRep.P428Row;
			if (row == null)
			{
				return;
			}

            int line, column;
            double amount;
            bool prorate;
            double prorationFactor;
            float residencyFactor;
            double cappedAmount;
            int maxCount;
            bool excluded;
            int childCount;

            // This clears grid cells on lines 2–4, columns 2–8. Column 5 is skipped and keeps its
            // value.
            for (line = 2; line < 5; line++)
            {
                for (column = 2; column < 9; column++)
                {
                    if (column != 5)
                        row[global::A.FI.M(7548) + line + "_" + column] = 0d;
                }
            }
			amount = 0;
		    row.Line1 = GetValue(TaxTables.T1, TaxFieldsNS.line260);
			row.Line3_3 = 31984;
			row.Line3_7 = 3134;
			row.Line4_3 = 63969;
			row.Line4_7 = 7548;
		    prorate = engMgr.IsBankrupt;
			prorationFactor = 1;
			if (prorate)
			{
				prorationFactor = ProrateBankRuptFactor;
			}
			residencyFactor = ProrateFactor;
			row.Line9 = basicAmount * residencyFactor;
			row.Line10 = PWS.Line5808_7;
			amount = PWS.Line5816_3;
			cappedAmount = DolMultiply(secondaryAmountBase, residencyFactor);
			// TZ takes the smaller of PWS.Line5816_3 and the residency-scaled secondary base, then applies
			// the proration factor.
			row.Line12 = DolMultiply(amount > cappedAmount ? cappedAmount : amount, prorationFactor);
			// When the field is not flagged, it is forced to the PWS value. When it is flagged,
			// only a larger value is cut back, and only while engMgr.AllowOverride is false.
			if (!IsChecked(row, "Line13PH"))
			{
				if (!DblEqual(row.Line13, PWS.Line5820_5))
				{
					row.Line13 = PWS.Line5820_5;
				}
			}
			else if (row.Line13 > PWS.Line5820_5 && !engMgr.AllowOverride)
			{
				row.Line13 = PWS.Line5820_5;
			}
			if (!IsChecked(row, "Line18PH"))
			{
				if (!DblEqual(row.Line18, PWS.Line5840_5))
				{
					row.Line18 = PWS.Line5840_5;
				}
			}
			else if (row.Line18 > PWS.Line5840_5 && !engMgr.AllowOverride)
			{
				row.Line18 = PWS.Line5840_5;
			}
			// Under 18, HB is PWS.Line5844_5 plus PWS.Line5844_M1 held to PWS.Line5844_M2, and only when UK is positive.
			// Otherwise the flat VK applies only when userFederalTax.Line316 is positive.
			if (UserAge() < 18)
			{
				amount = PWS.Line5844_5;
				if (amount > 0)
				{
					amount += PWS.Line5844_M1;
					row.Line19 = amount > PWS.Line5844_M2 ? PWS.Line5844_M2 : amount;
				}
				else
				{
					row.Line19 = 0;
				}
			}
			else if (userFederalTax.Line316 > 0)
			{
				row.Line19 = PWS.Line5844_M1;
			}
			else
			{
				row.Line19 = 0;
			}
			row.Line19 = DolMultiply(row.Line19, ProrateBankRuptFactor);
			if (!IsChecked(row, "Line20PH"))
			{
				if (!DblEqual(row.Line20, PWS.Line5848_9))
				{
					row.Line20 = PWS.Line5848_9;
				}
			}
            else if (row.Line20 > PWS.Line5848_9)
            {
                if (!engMgr.AllowOverride)
                {
                    row.Line20 = PWS.Line5848_9;
                }
            }
			row.Line29 = PWS.Line5872_3;
			row.Line14 = userFederalTax.Line308;
			row.Line15 = userFederalTax.Line310;
			row.Line16 = userFederalTax.Line312;
			row.Line17 = userFederalTax.Line314;
			// WB is held to s2Value.line2Limit (1000).
			if (row.Line17 > s2Value.line2Limit)
			{
				row.Line17 = s2Value.line2Limit;
			}
			row.Line22 = userFederalTax.Line319;
			row.Line23 = GetMultiValue(engMgr.DataCache.PS11,global::A.FI.M(4672));
			row.Line25 = DolMultiply(GetValue(engMgr.DataCache.PS2, "Line1"), engMgr.IsBankrupt ? residencyFactor : 1);
			row.Line34_1 = GetValue(engMgr.DataCache.UserSchedule9, global::A.FI.M(78865));
			row.AQ = GetValue(engMgr.DataCache.UserSchedule9, global::A.FI.M(78880));
			// PB is held to 500.
			if (row.Line21 > 500)
			{
				row.Line21 = 500;
			}
			// A single bracket applies. The threshold's tax (row.W, row.V or row.RK) is added to
			// the rate times the income above that threshold. For example, B = 40000 falls in the
			// middle bracket: (40000 − 31984) × 0.138 ≈ 1106.21, plus 3134 gives 4240.21.
			if (row.Line1 <= row.Line3_3)
			{
				row.Line2_2 = row.Line1;
				row.Line2_4 = row.Line2_2 - row.Line2_3;
				row.Line2_6 = DolMultiply(row.Line2_4, .098);
				row.Line2_8 = row.Line2_6 + row.Line2_7;
				row.Line38 = row.Line2_8;
			}
			else if ((row.Line1 <= row.Line4_3))
			{
				if ((row.Line1 > row.Line3_3))
				{
					row.Line3_2 = row.Line1;
					row.Line3_4 = row.Line3_2 - row.Line3_3;
					row.Line3_6 = DolMultiply(row.Line3_4, .138);
					row.Line3_8 = row.Line3_6 + row.Line3_7;
					row.Line38 = row.Line3_8;
				}
			}
			else
			{
				row.Line4_2 = row.Line1;
				row.Line4_4 = row.Line4_2 - row.Line4_3;
				row.Line4_6 = DolMultiply(row.Line4_4, .167);
				row.Line4_8 = row.Line4_6 + row.Line4_7;
				row.Line38 = row.Line4_8;
			}
			// Without proration the spouse base is scaled by residency before the cap. With
			// proration it is scaled after the cap, at the step below.
			if (!prorate)
			{
				row.Line10_1 = DolMultiply(spouseAmountBase, residencyFactor);
			}
			else
			{
				row.Line10_1 = spouseAmountBase;
			}
			if (IsMaried)
			{
				row.Line10_2 = userFederalTax.Line303_4;
				row.Line10_3 = Sub(row.Line10_1, row.Line10_2);
				row.Line11 = row.Line10_3 > spouseAmountCap ? spouseAmountCap : row.Line10_3;
				if (prorate)
				{
					row.Line11 = DolMultiply(row.Line11, residencyFactor);
				}
				if (!ClaimSpouseAmount)
				{
					row.Line11 = 0;
				}
			}
			else
			{
                row.Line11 = row.Line10_2 = 0;
			}
			// Only one of the spouse amount (IZ) and the secondary amount (TZ) survives. If TZ is
			// larger, userFederalTax.Line305 versus userFederalTax.Line303 decides which one is zeroed; otherwise TZ is dropped.
			if (row.Line12 > row.Line11)
			{
				if (userFederalTax.Line305 > userFederalTax.Line303)
				{
					row.Line11 = 0;
				}
				else
				{
					row.Line12 = 0;
				}
			}
			else
			{
				row.Line12 = 0;
			}
			// The medical threshold is the lesser of 3% of userNetIncome.Line236 and medicalThreshold. For example,
			// userNetIncome.Line236 = 40000 gives 1200; 60000 gives 1800, which is held to 1678.
			amount = userNetIncome.Line236 * .030;
			row.Line27 = amount < medicalThreshold ? amount : medicalThreshold;
			row.Line26 = userFederalTax.Line330;
			row.Line28 = Sub(row.Line26, row.Line27);
			row.Line30 = row.Line28 + row.Line29;
			maxCount = FillYoungChildSlots(true);
			if (!IsChecked(P479, global::A.FI.M(7042)))
			{
				row.Line14_1 = 0;
				if (!engMgr.IsLinkedReturns || (engMgr.IsLinkedReturns && userNetIncome.Line236 <= userInfo.SpouceNetIncome))
                {
                    row.Line14_1 = maxCount;
                }
			}
			// NZ may come from the user when the P479 flag is set, so it is always held to
			// FillYoungChildSlots(true). It is then worth 100 each.
			if (row.Line14_1 > maxCount)
			{
				row.Line14_1 = maxCount;
			}
			row.EB = row.Line14_1 * 100;
			amount = row.Line9;
			amount += row.Line10;
			amount += row.Line11;
			amount += row.Line12;
			amount += row.Line13;
			amount += row.EB;
			amount += row.Line14;
			amount += row.Line15;
			amount += row.Line16;
			amount = amount + userFederalTax.Line317;
			amount += row.Line17;
			amount += row.Line18;
			amount += row.Line19;
			amount += row.Line20;
			amount += row.Line21;
			amount += row.Line22;
			amount += row.Line23;
			amount += row.L5860_1;
			amount += row.Line25;
			amount += row.Line30;
			amount += GetValue(engMgr.DataCache.RC269, "Line24");
			row.YQ = amount;
			// Credits are valued at 9.8%, except AQ, which is valued at 16.7%.
			row.Line33 = DolMultiply(amount, .098);
			row.Line34 = DolMultiply(row.Line34_1, .098);
			row.Line35 = DolMultiply(row.AQ, .167);
			row.Line42 = row.Line34 + row.Line35;
			row.Line37 = row.Line33 + row.Line42;
			row.Line40 = row.Line39 + row.Line38;
			row.Line41 = row.Line37;
			row.Line43_1 = userNetFederalTax.Line426;
			row.YC = userNetFederalTax.Line427;
			row.Line42 = DoDividentTaxCredit(.105, .032);
			// DC, YC and EC each enter at 57.5%.
			row.Line43 = DolMultiply(row.Line43_1, .575);
			row.Line44 = DolMultiply(row.YC, .575);
			row.Line45 = row.Line41 + row.Line42 + row.Line43 + row.Line44;
			row.Line46 = Sub(row.Line40, row.Line45);
			if (Nzero(GetValue(engMgr.DataCache.T691, global::A.FI.M(5560))))
            {
				row.EC = GetValue(engMgr.DataCache.T691, "Line_78500");
			}
			else
			{
				row.EC = 0;
			}
			row.Line47 = DolMultiply(row.EC, .575);
			row.Line48 = row.Line46 + row.Line47;
			// Surtax is 10% of SC above surtaxThreshold. For example, SC = 14000 gives (14000 −
			// 12500) × 0.1 = 150. Below the threshold Sub yields the difference it is given, so
			// check Sub before relying on it being zero there.
			row.Line49 = DolMultiply(Sub(row.Line48, surtaxThreshold), .1);
			row.Line50 = row.Line48 + row.Line49;
			// UC is only allowed when IsMaried holds. Otherwise it is cleared and a message is raised.
			// The engMgr.IsLinkedReturns and engMgr.IsBankrupt checks then override it in that order.
			if (Nzero(row.Line51) && !IsMaried)
			{
				row.Line51 = 0;
				engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.NotMarriedField, global::A.FI.M(16214), global::A.FI.M(81316));
			}
			if (engMgr.IsLinkedReturns)
			{
                row.Line51 = spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Column_34");
			}
			if (engMgr.IsBankrupt)
			{
				row.Line51 = 0;
			}
			row.Line52 = Sub(row.Line50, row.Line51);
			P479.L2_1 = Sub(userInfo.SpouceNetIncome, Netfile.L5230);
			P479.L2_2 = userInfo.SpouceUCCR;
			P479.L2_3 = P479.L2_1 + P479.L2_2;
			P479.L2_4 = userInfo.SpouceUCCB;
			P479.L2_5 = Sub(P479.L2_3, P479.L2_4);
			P479.L1_1 = Sub(userNetIncome.Line236, S3Line124Offset);
			P479.L1_2 = userNetIncome.Line213;
			P479.L1_3 = P479.L1_1 + P479.L1_2;
			P479.L1_4 = userIncome.Line117;
			P479.L1_5 = Sub(P479.L1_3, P479.L1_4);
			P479.inc = P479.L2_5 + P479.L1_5;
            // Before UserAge 19, an empty userFederalTax.Line305 and P428.Line12 clears the named field.
            if (UserAge() < 19)
            {
                if (!Nzero(userFederalTax.Line305))
                {
                    if (!Nzero(P428.Line12))
                    {
                        engMgr.SetData(global::A.FI.M(15155), "LowTax", global::A.FI.M(12938));
                    }
                }
            }
			if (IsChecked(row, "LowTax"))
			{
				excluded = engMgr.IsDeceased || engMgr.IsBankrupt;
				if (!excluded)
				{
					row.Line53 = 250;
				}
				else
				{
					row.Line53 = 0;
				}

				if (IsMaried)
				{
					if (IsChecked(Netfile, "LowTax"))
					{
						row.Line54 = 0;
					}
					else if (excluded)
					{
						row.Line54 = 0;
					}
					else
					{
						row.Line54 = 250;
					}
				}
				else
				{
					row.Line54 = 0;
				}
				// Any TZ amount adds line5816Limit, and this also removes the line5820Limit set above when IsMaried holds.
				if (Nzero(row.Line12))
				{
					if (!excluded)
					{
						row.Line55 = 250;
					}
					else
					{
						row.Line55 = 0;
					}
					if (IsMaried)
					{
						row.Line54 = 0;
					}
				}
				else
				{
					row.Line55 = 0;
				}
				row.DR = row.Line53 + row.Line54 + row.Line55;
				row.Line56_1 = 0;
				childCount = YoungDependantCount;
				// A negative child count leaves YR at zero. engMgr.IsBankrupt always zeroes it. Each young
				// dependant adds 200.
				if (childCount >= 0)
				{
					row.Line56_1 = childCount;
				}
				else if (engMgr.IsLinkedReturns)
				{
					row.Line56_1 = 0;
				}
				if (engMgr.IsBankrupt)
				{
					row.Line56_1 = 0;
				}
				row.Line56 = row.Line56_1 * 200;
				row.Line57 = row.DR + row.Line56;
			}
			else
			{
				row.Line53 = row.Line54 = row.Line55 = row.DR = row.Line56 = row.Line57 = 0;
			}
			row.Line58 = P479.inc;
			row.Line59 = 15000;
			// The low-income reduction WR is cut by 5% of GR above 15000. For example, GR = 20000
			// takes off 250. NR then feeds the final UR.
			row.Line60 = Sub(row.Line58, row.Line59);
			row.Line61 = DolMultiply(row.Line60, .05);
			row.Line62 = Sub(row.Line57, row.Line61);
			row.Line63 = Sub(row.Line52, row.Line62);
			row.Line66 = PWS.Line20;
			row.Line65 = row.Line63;
			// ZD is computed and passed to ProvincialForeignTax before VR is read. XD and ZD are then recomputed
			// with VR taken off. Keep this order, because the first ZD must not include VR.
			row.Line67 = Sub(row.Line65, row.Line66);
			ProvincialForeignTax(row.Line67);
            row.Line64 = GetValue("T2209", global::A.FI.M(62981));
			row.Line65 = Sub(row.Line63, row.Line64);
			row.Line67 = Sub(row.Line65, row.Line66);
			row.Line73 = row.Line68 + row.Line72;
			// The sum of BD and FD is capped at 7000.
			if (row.Line73 > 7000)
			{
				row.Line73 = 7000;
			}
			row.Line69 = Sub(row.Line67, row.Line73);
			// Up to UserAge 17, ProcessT1206 handles the result. Later, QD is stored in userTaxResult.Line428.
			if (UserAge() <= 17)
			{
				ProcessT1206();
			}
			else
			{
				userTaxResult.Line428 = row.Line69;
			}
			row.Line70 = Sub(row.Line62, row.Line50);
			ProcessTaxResult();
		}
		/// <summary>
		/// This counts dependants with an 8-character C whose first four characters give a year at
		/// most 18 before TaxEngineManager.TAX_YEAR. They must also pass the NZ/M test, and they are excluded when both
		/// name parts match the filer's own. Convert.ToInt32 throws if those four characters are
		/// not digits.
		/// </summary>
		override protected int YoungDependantCount
		{
			get
			{
                int count = 0;
                string ownNamePart1 = engMgr.GetString(engMgr.DataCache.FS5, global::A.FI.M(7566));
                string ownNamePart2 = engMgr.GetString(engMgr.DataCache.FS5, global::A.FI.M(7579));
                foreach (System.Data.DataRow dataRow in engMgr.DataCache.Dependant.Rows)
				{
                    TaxDataRep.DependantRow dependant = dataRow as TaxDataRep.DependantRow;
					if (!dependant.IsdobNull())
					{
                        if (dependant.dob.Length == 8)
                        {
                            int birthYear = Convert.ToInt32(dependant.dob.Substring(0, 4));
                            if (TaxEngineManager.TAX_YEAR - birthYear <= 18)
                            {
								if (dependant.IsMNull() || dependant.M.Length == 0)
								{
									if (!dependant.fname.Equals(ownNamePart1) || !dependant.lname.Equals(ownNamePart2))
									{
										count ++;
									}
								}
							}
						}
					}
				}
				return count;
			}
		}

        public override bool HandleProvincialTax(string K, string Z, int B)
        {
            bool previousFlag;
            if (K == global::A.FI.M(5051) || K == global::A.FI.M(5051))
			{
				ProcessP479();
				if (engMgr.IsLinkedReturns)
				{
                    if (Z.Equals(global::A.FI.M(7042)))
					{
						// engMgr.EnableInMemDbNotification is set only for the duration of these updates and is restored
						// afterwards, even when it was already true.
						previousFlag = engMgr.EnableInMemDbNotification;
						engMgr.EnableInMemDbNotification = true;
                        if (IsChecked(P479, global::A.FI.M(7042)))
						{
                            // Setting the P479 flag clears P428.Line14_1 and the dependant-count field, so
                            // the count is recomputed rather than kept.
                            engMgr.SpouseEngineMgr.SetData(global::A.FI.M(5051), global::A.FI.M(7042), global::A.FI.M(3044));
							if (P428.Line14_1 != 0)
							{
								P428.Line14_1 = 0;
							}
                            engMgr.SpouseEngineMgr.SetData(global::A.FI.M(15155), global::A.FI.M(36736), 0);
						}
						else
						{
                            engMgr.SpouseEngineMgr.SetData(global::A.FI.M(5051), global::A.FI.M(7042), global::A.FI.M(6694));
						}
						engMgr.EnableInMemDbNotification = previousFlag;
					}
				}
                // Both handled keys re-enter the base through the same key after ProcessP479 has refreshed
                // P479.RK.
                return base.HandleProvincialTax(global::A.FI.M(15155));
			}
            return base.HandleProvincialTax(K);
        }
	}
}
