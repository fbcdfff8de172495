/*
 * Quebec layer of a provincial tax processor. It adds netfile warnings and errors by comparing
 * amounts on federal slips with those on Quebec slip tables, and it derives a few line values.
 * When a slip is edited, it rebuilds the calculated Quebec slip rows from the rows the user
 * entered. Most Handle…Change methods follow one pattern: return while engMgr is loading, zero the
 * cells of calculated rows that are not mirrored, then read source values through engMgr and write
 * them back with SetData, often scaled by an ownership share. NetfileQCErrors extends
 * NetfileErrors, which itself starts from the base list.
 */
using System;
using System.Data;
using System.Collections.Specialized;

namespace ZenleRex.TaxEngine2014
{
	public partial class QuebecTaxProcessor:ProvincialTaxProcessor
	{
		/// <summary>
		/// Adds a mismatch warning for each T5 amount whose presence disagrees with the matching
		/// RL3 amount. Only zero versus nonzero is compared, never the values themselves.
		/// </summary>
		protected override StringCollection NetfileWarnings
		{
			get
			{
				StringCollection netfileQCWarnings = this.NetfileQCWarnings;
				bool line201YesNo = Nzero(this.GetMultiValue(engMgr.DataCache.T5, FastInfo.M(3597)));
				bool line22YesNo = Nzero(this.GetMultiValue(engMgr.DataCache.T5, FastInfo.M(4037)));
				bool lineF22YesNo = Nzero(this.GetMultiValue(VP.RL3, FastInfo.M(14087)));
				bool lineF201YesNo = Nzero(this.GetMultiValue(VP.RL3, FastInfo.M(20593)));
				bool lineF202YesNo = Nzero(this.GetMultiValue(VP.RL3, FastInfo.M(21372)));
				bool lineF26YesNo = Nzero(this.GetMultiValue(VP.RL3, FastInfo.M(14098)));

				// This is an exclusive-or: it warns when exactly one side is nonzero. With 50 on
				// the T5 side and 0 on the RL3 side it warns; with 50 and 40 it does not.
				if (( line201YesNo && !lineF201YesNo) ||
					(!line201YesNo &&  lineF201YesNo))
					netfileQCWarnings.Add(TaxEngineNLS.ErrorMessage2(MSGID.QC_T5_RL3_MISSMATCH, FastInfo.M(5184), FastInfo.M(21845)));
				if (( line22YesNo && !lineF202YesNo) ||
					(!line22YesNo &&  lineF202YesNo))
					netfileQCWarnings.Add(TaxEngineNLS.ErrorMessage2(MSGID.QC_T5_RL3_MISSMATCH, FastInfo.M(4050), FastInfo.M(21850)));
				// && binds tighter than ||, so this reads ((T5a or T5b) and not RL3) or (neither
				// T5 amount and RL3). It warns when either T5 amount is present but this RL3
				// column is empty, or the reverse.
				if ( (line201YesNo ||  line22YesNo) && !lineF22YesNo ||
					(!line201YesNo && !line22YesNo &&  lineF22YesNo))
					netfileQCWarnings.Add(TaxEngineNLS.ErrorMessage2(MSGID.QC_T5_RL3_MISSMATCH, FastInfo.M(21855), FastInfo.M(6700)));
				// Same test as above, against a different RL3 column.
				if ( (line201YesNo ||  line22YesNo) && !lineF26YesNo ||
					(!line201YesNo && !line22YesNo &&  lineF26YesNo))
					netfileQCWarnings.Add(TaxEngineNLS.ErrorMessage2(MSGID.QC_T5_RL3_MISSMATCH, FastInfo.M(21855), FastInfo.M(17497)));
				return netfileQCWarnings;
			}
		}
		/// <summary>
		/// Starts from the base class errors and appends Quebec-specific consistency checks between
		/// federal lines and values read from one form.
		/// </summary>
		protected override StringCollection NetfileErrors
		{
			get
			{
				StringCollection netfileErrors = base.NetfileErrors;

				// Fires only when Line375 is nonzero and the paired form value is zero.
				if (Nzero(this.userFederalTax.Line375))
					if (Zero(this.GetValue(FastInfo.M(6569), FastInfo.M(1924))))
						netfileErrors.Add(TaxEngineNLS.ErrorMessage(MSGID.QC_PPIP_375_380));

				// Errors when the form value is greater than the sum of these three amounts. For
				// example, 9000 against 5000 + 2000 + 1000 = 8000 adds the error.
				if (this.GetValue(FastInfo.M(6569), FastInfo.M(1911)) > userIncome.Line101+userIncome.Line104+Netfile.L5363)
					netfileErrors.Add(TaxEngineNLS.ErrorMessage(MSGID.S10_LINE377));

				// All three conditions must hold: the form value is nonzero, and both Line101 and
				// L5363 are zero.
				if (Nzero(this.GetValue(FastInfo.M(6569), FastInfo.M(21866))))
					if (Zero(userIncome.Line101))
						if (Zero(Netfile.L5363))
							netfileErrors.Add(TaxEngineNLS.ErrorMessage(MSGID.S10_LINE380_101));

				// The threshold is a strict greater-than, so exactly 2000 does not trigger the
				// error.
				if (this.GetValue(FastInfo.M(6569), FastInfo.M(21866)) > 2000)
					if (Zero(this.userFederalTax.Line375))
						netfileErrors.Add(TaxEngineNLS.ErrorMessage(MSGID.S10_LINE380_375));

				// Despite its name, zeroCSG is true when any of the five …N lines is nonzero.
				bool zeroCSG = Nzero(this.userIncome.Line135N) || 
							   Nzero(this.userIncome.Line137N) || 
							   Nzero(this.userIncome.Line139N) ||
							   Nzero(this.userIncome.Line141N) ||
							   Nzero(this.userIncome.Line143N);

				// The two checks are complementary. When the …N lines are present the form value
				// must be nonzero; when they are absent it must pass the NzeroDol test as zero.
				if (zeroCSG)
					if(Zero(this.GetValue(FastInfo.M(6569), FastInfo.M(6578))))
						netfileErrors.Add(TaxEngineNLS.ErrorMessage(MSGID.S10_LINE379));
				if (!zeroCSG)
					if(NzeroDol(this.GetValue(FastInfo.M(6569), FastInfo.M(6578))))
						netfileErrors.Add(TaxEngineNLS.ErrorMessage(MSGID.S10_LINE379_2));
				return netfileErrors;
			}
		}

		/// <summary>
		/// Wraps CheckQcErrors so that any exception it throws becomes one extra message, appended
		/// to the list built by NetfileErrors.
		/// </summary>
		protected override StringCollection NetfileQCErrors
		{
			get
			{
				StringCollection qcNetfileErrors = this.NetfileErrors;
				try
				{
					CheckQcErrors(qcNetfileErrors);
				}
				catch (Exception e)
				{
					// Messages added before the exception remain in the collection, so a failure
					// can leave a partial list followed by this entry.
					qcNetfileErrors.Add(FastInfo.M(21875) + e.Message);
				}

				return qcNetfileErrors;
			}
		}

		/// <summary>
		/// Overridden with an empty body, so a claim request does nothing here.
		/// </summary>
		public override void ClaimProvSpousalCredits(bool claim)
		{}

		/// <summary>
		/// Reading this property also stores the two source totals and their difference in XP. For
		/// example, 500 − 200 stores 300 in L105_3 and returns it.
		/// </summary>
		private double Line105
		{
			get
			{
				this.XP.L105_1 = GetMultiValue(this.VP.RL22, FastInfo.M(4925));
				this.XP.L105_2 = GetMultiValue(engMgr.DataCache.RL1, FastInfo.M(21908));
				this.XP.L105_3 = this.XP.L105_1 - XP.L105_2;
				return this.XP.L105_3;
			}
		}

		/// <summary>
		/// Chooses between the tax result's Line440 and a 16.5% share of Line429, depending on
		/// whether one value on the form is zero.
		/// </summary>
		protected override double Line440NoMinimumTax
		{
			get
			{
				// ProcessForm runs on that form's processor before its value is read on the next
				// line.
				string line429frm = engMgr.GetProcessor(FastInfo.M(4630), 0).ProcessForm();
				if (Zero(this.GetValue(FastInfo.M(4630), FastInfo.M(5560))))
					return this.userTaxResult.Line440;
				else return this.DolMultiply(this.userNetFederalTax.Line429, .165);
			}
		}

		#region FormUpdate
		/// <summary>
		/// Rebuilds the calculated RL6 rows from the user rows for one slip.
		/// </summary>
		protected override void HandleT4EChange()
		{
			if (engMgr.Loading)
				return;
			DataTable userRL6			 = engMgr.FindTable(FastInfo.M(4459));
			DataTable calcRL6			 = this.VP.RL6;

			// Zeroing first means that when a user value is null, the calculated cell keeps 0
			// instead of an earlier amount. Null cells stay null.
			for(int i = 0; i < calcRL6.Rows.Count; i++)
			{
				if (!calcRL6.Rows[i].IsNull(calcRL6.Columns[FastInfo.M(4925)]))
					calcRL6.Rows[i][FastInfo.M(4925)] = 0;
			}
			for(int i = 0; i < userRL6.Rows.Count; i++)
			{
				// Values are copied unscaled, by row index. A null source is skipped and leaves
				// the reset cell as it is.
				object value = engMgr.GetData(FastInfo.M(4459), FastInfo.M(12088), i);
				if (value != null)
					engMgr.SetData(FastInfo.M(21919), FastInfo.M(4925), i, value);
				value = engMgr.GetData(FastInfo.M(4459), FastInfo.M(21926), i);
				if (value != null)
					engMgr.SetData(FastInfo.M(21919), FastInfo.M(21926), i, value);
			}

		}

		/// <summary>
		/// Same reset-then-copy pattern for the table VP.RL25. Four numeric columns are zeroed, and
		/// five source columns map to target columns by position. No mirror check is made.
		/// </summary>
		protected override void HandleT4PSChange()
		{
			if (engMgr.Loading)
				return;
			DataTable userRL6			 = engMgr.FindTable(FastInfo.M(5299));
			DataTable calcRL6			 = this.VP.RL25;

			for(int i = 0; i < calcRL6.Rows.Count; i++)
			{
				string [] cols = {FastInfo.M(14087), FastInfo.M(21935), FastInfo.M(4914), FastInfo.M(15256)};
				foreach (string col in cols)
					if (!calcRL6.Rows[i].IsNull(calcRL6.Columns[col]))
						calcRL6.Rows[i][col] = 0;
			}
			for(int i = 0; i < userRL6.Rows.Count; i++)
			{
				object value = engMgr.GetData(FastInfo.M(5299), FastInfo.M(3610), i);
				if (value != null)
					engMgr.SetData(FastInfo.M(21948), FastInfo.M(14087), i, value);
				value = engMgr.GetData(FastInfo.M(5299), FastInfo.M(12643), i);
				if (value != null)
					engMgr.SetData(FastInfo.M(21948), FastInfo.M(21935), i, value);
				value = engMgr.GetData(FastInfo.M(5299), FastInfo.M(12088), i);
				if (value != null)
					engMgr.SetData(FastInfo.M(21948), FastInfo.M(4914), i, value);
				value = engMgr.GetData(FastInfo.M(5299), FastInfo.M(3689), i);
				if (value != null)
					engMgr.SetData(FastInfo.M(21948), FastInfo.M(15256), i, value);
				value = engMgr.GetData(FastInfo.M(5299), FastInfo.M(21926), i);
				if (value != null)
					engMgr.SetData(FastInfo.M(21948), FastInfo.M(21926), i, value);
			}
		}

		/// <summary>
		/// Rebuilds the calculated RL3 rows from user T5 rows, scaling each amount by the ownership
		/// percentage. Rows flagged as mirrored are skipped in both loops.
		/// </summary>
		protected override void HandleT5Change()
		{
			if (engMgr.Loading)
				return;
			DataTable userRL5			 = engMgr.FindTable(FastInfo.M(3671));
			DataTable calcRL5			 = this.VP.RL3;
			for(int i = 0; i < calcRL5.Rows.Count; i++)
				if (this.IsChecked(calcRL5.Rows[i], FastInfo.M(21957))) // Mirror
				{}
				else
				{
					string [] cols = {FastInfo.M(15212), FastInfo.M(1152), FastInfo.M(4914), FastInfo.M(15223), FastInfo.M(1126), FastInfo.M(15256), FastInfo.M(21352)};
					foreach (string col in cols)
						if (!calcRL5.Rows[i].IsNull(calcRL5.Columns[col]))
							calcRL5.Rows[i][col] = 0;
				}
			for(int i = 0; i < userRL5.Rows.Count; i++)
				if (i < calcRL5.Rows.Count && this.IsChecked(calcRL5.Rows[i], FastInfo.M(21957))) // Mirror
				{}
				else
				{
					// The percentage is clamped. 50 gives 0.5; 0 or anything over 100 gives 1.0,
					// the full amount; a negative value gives 0, so every scaled amount becomes 0.
					double pctOwns			 = this.engMgr.GetValue(FastInfo.M(3671), FastInfo.M(5316), i) / 100.0;
					if (pctOwns < 0)
						pctOwns					 = 0.0;
					else if (this.DblEqual(pctOwns, 0.0) || pctOwns > 1)
						pctOwns					 = 1.0;

					double value			 = this.engMgr.GetValue(FastInfo.M(3671), FastInfo.M(4672), i) * pctOwns;
					engMgr.SetData(FastInfo.M(20186),FastInfo.M(15212), i, value);
					value					 = this.engMgr.GetValue(FastInfo.M(3671), FastInfo.M(4500), i) * pctOwns;
					engMgr.SetData(FastInfo.M(20186),FastInfo.M(1152), i, value);
					value					 = this.engMgr.GetValue(FastInfo.M(3671), FastInfo.M(4422), i) * pctOwns;
					engMgr.SetData(FastInfo.M(20186),FastInfo.M(4914), i, value);
					value					 = this.engMgr.GetValue(FastInfo.M(3671), FastInfo.M(3645), i) * pctOwns;
					engMgr.SetData(FastInfo.M(20186),FastInfo.M(15223), i, value);
					value					 = this.engMgr.GetValue(FastInfo.M(3671), FastInfo.M(3658), i) * pctOwns;
					engMgr.SetData(FastInfo.M(20186),FastInfo.M(1126), i, value);
					// Two source columns are scaled separately and summed into one target column.
					value					 = this.engMgr.GetValue(FastInfo.M(3671), FastInfo.M(4474), i) * pctOwns +
						this.engMgr.GetValue(FastInfo.M(3671), FastInfo.M(12656), i) * pctOwns;
					engMgr.SetData(FastInfo.M(20186),FastInfo.M(15256), i, value);
					value					 = this.engMgr.GetValue(FastInfo.M(3671), FastInfo.M(4513), i) * pctOwns ;
					engMgr.SetData(FastInfo.M(20186),FastInfo.M(21352), i, value);
					// The text column is copied as is, without scaling.
					engMgr.SetData(FastInfo.M(20186),FastInfo.M(21926), i, this.engMgr.GetString(FastInfo.M(3671), FastInfo.M(21926), i));
				}

		}

		/// <summary>
		/// Rebuilds the calculated RL16 rows from user T3 rows, again skipping mirrored rows and
		/// scaling by ownership.
		/// </summary>
		protected override void HandleT3Change()
		{
			if (engMgr.Loading)
				return;
			DataTable userRL 			 = engMgr.FindTable(FastInfo.M(4122));
			DataTable calcRL			 = this.VP.RL16;
			for(int i = 0; i < calcRL.Rows.Count; i++)
				if (this.IsChecked(calcRL.Rows[i], FastInfo.M(21957))) // Mirror
				{}
				else
				{
					string [] cols = {FastInfo.M(4925), FastInfo.M(14087), FastInfo.M(21326), FastInfo.M(21339), FastInfo.M(4914), FastInfo.M(15223), FastInfo.M(15212), FastInfo.M(15256), FastInfo.M(1152), FastInfo.M(21352), FastInfo.M(21968), FastInfo.M(21979)};
					foreach (string col in cols)
						if (!calcRL.Rows[i].IsNull(calcRL.Columns[col]))
							calcRL.Rows[i][col] = 0;
				}
			// Unlike the T5 handler, this uses continue for mirrored rows and has no clamp for
			// negative percentages. Only 0 and values over 100 become 1.0.
			for(int i = 0; i < userRL.Rows.Count; i++)
			{
				if (i < calcRL.Rows.Count)
					if (this.IsChecked(calcRL.Rows[i], FastInfo.M(21957)))
						continue;
				double pctOwns			 = this.engMgr.GetValue(FastInfo.M(4122), FastInfo.M(5316), i) / 100.0;
				if (this.DblEqual(pctOwns, 0.0) || pctOwns > 1)
					pctOwns					 = 1.0;

				// The two scaled box amounts feed four targets: their sum, each divided by its own
				// divisor, and a weighted mix of those quotients.
				double rlBox1			 = this.engMgr.GetValue(FastInfo.M(4122), FastInfo.M(5225), i) * pctOwns;
				double rlBox2			 = this.engMgr.GetValue(FastInfo.M(4122), FastInfo.M(5189), i) * pctOwns;
				double value			 = rlBox1 + rlBox2;
				engMgr.SetData(FastInfo.M(21317), FastInfo.M(1152), i, value);
				value					 = rlBox1 / MP;
				engMgr.SetData(FastInfo.M(21317), FastInfo.M(21326), i, value);

				value					 = rlBox2 / WP;
				engMgr.SetData(FastInfo.M(21317), FastInfo.M(21339), i, value);
				
				// Equals the two quotients above, each multiplied by its own factor. With rlBox2 =
				// 0, only the first term contributes.
				value					 = rlBox1 / MP * IP + rlBox2 / WP * RP;
				engMgr.SetData(FastInfo.M(21317), FastInfo.M(21352), i, value);

				// The difference of the two source columns is taken first, then scaled. For
				// example, (800 − 300) × 0.5 = 250.
				value					 = this.engMgr.GetValue(FastInfo.M(4122), FastInfo.M(4087), i) - this.engMgr.GetValue(FastInfo.M(4122), FastInfo.M(3676), i);
				value					 = value * pctOwns;
				engMgr.SetData(FastInfo.M(21317),FastInfo.M(4925), i, value);
				value					 = this.engMgr.GetValue(FastInfo.M(4122), FastInfo.M(11796), i) + this.engMgr.GetValue(FastInfo.M(4122), FastInfo.M(14464), i);
				value					 = value * pctOwns;
				engMgr.SetData(FastInfo.M(21317),FastInfo.M(15256), i, value);
				value					 = this.engMgr.GetValue(FastInfo.M(4122), FastInfo.M(7182), i);
				value					 = value * pctOwns;
				engMgr.SetData(FastInfo.M(21317),FastInfo.M(14087), i, value);
				value					 = this.engMgr.GetValue(FastInfo.M(4122), FastInfo.M(4000), i);
				value					 = value * pctOwns;
				engMgr.SetData(FastInfo.M(21317),FastInfo.M(4914), i, value);
				// Each term is scaled before summing, which gives the same result as scaling the
				// sum.
				engMgr.SetData(FastInfo.M(21317),FastInfo.M(15223), i, this.engMgr.GetValue(FastInfo.M(4122), FastInfo.M(3597), i) * pctOwns +
					this.engMgr.GetValue(FastInfo.M(4122), FastInfo.M(3628), i) * pctOwns);
				value					 = this.engMgr.GetValue(FastInfo.M(4122), FastInfo.M(12531), i);
				value					 = value * pctOwns;
				engMgr.SetData(FastInfo.M(21317),FastInfo.M(15212), i, value);
				value					 = this.engMgr.GetValue(FastInfo.M(4122), FastInfo.M(4487), i);
				value					 = value * pctOwns;
				engMgr.SetData(FastInfo.M(21317),FastInfo.M(21968), i, value);
				value					 = this.engMgr.GetValue(FastInfo.M(4122), FastInfo.M(3610), i);
				value					 = value * pctOwns;
				engMgr.SetData(FastInfo.M(21317),FastInfo.M(21979), i, value);
				engMgr.SetData(FastInfo.M(21317),FastInfo.M(21926), i, this.engMgr.GetString(FastInfo.M(4122), FastInfo.M(21926), i));
			}

		}

		/// <summary>
		/// Same mirror-aware reset-and-copy pattern for VP.RL5, copying one amount column and the
		/// text column unscaled.
		/// </summary>
		protected override void HandleT5007Change()
		{
			if (engMgr.Loading)
				return;
			DataTable userRL5			 = engMgr.FindTable(FastInfo.M(4018));
			DataTable calcRL5			 = this.VP.RL5;

			for(int i = 0; i < calcRL5.Rows.Count; i++)
				if (this.IsChecked(calcRL5.Rows[i], FastInfo.M(21957))) // Mirror
				{}
				else
				{
					string [] cols = {FastInfo.M(21926), FastInfo.M(4925)};
					foreach (string col in cols)
						if (!calcRL5.Rows[i].IsNull(calcRL5.Columns[col]))
							calcRL5.Rows[i][col] = 0;
				}
			for(int i = 0; i < userRL5.Rows.Count; i++)
			{
				if (i < calcRL5.Rows.Count && this.IsChecked(calcRL5.Rows[i], FastInfo.M(21957))) // Mirror
				{}
				else
				{
					object value = engMgr.GetData(FastInfo.M(4018), FastInfo.M(4037), i);
					if (value != null)
						engMgr.SetData(FastInfo.M(21990), FastInfo.M(4925), i, value);
					value = engMgr.GetData(FastInfo.M(4018), FastInfo.M(21926), i);
					if (value != null)
						engMgr.SetData(FastInfo.M(21990), FastInfo.M(21926), i, value);
				}
			}
		}

		/// <summary>
		/// Copies eight columns row by row unchanged, using the same column names on both sides.
		/// There is no reset, mirror check or scaling, so a null source leaves the target cell as
		/// it was.
		/// </summary>
		protected override void HandleT5008Change()
		{
			if (engMgr.Loading)
				return;
			DataTable userRL5			 = engMgr.FindTable(FastInfo.M(13382));
			DataTable calcRL5			 = this.VP.RL18;
			string [] cols				 = {FastInfo.M(21926), FastInfo.M(13393), FastInfo.M(4422), FastInfo.M(3658), FastInfo.M(4474), FastInfo.M(3976), FastInfo.M(4087), FastInfo.M(13442)};
			for(int i = 0; i < userRL5.Rows.Count; i++)
				foreach (string col in cols)
				{
					object value = engMgr.GetData(FastInfo.M(13382), col, i);
					if (value != null)
						engMgr.SetData(FastInfo.M(21997), col, i, value);
				}
		}

		/// <summary>
		/// cols1 and cols2 are parallel arrays: source column j is written to target column j. They
		/// must keep the same length and order.
		/// </summary>
		protected override void HandleT5013Change()
		{
			if (engMgr.Loading)
				return;
			DataTable userRL5			 = engMgr.FindTable(FastInfo.M(29));
			DataTable calcRL5			 = this.VP.RL15;
			string [] cols1				 = {FastInfo.M(21926), FastInfo.M(13498)};
			string [] cols2				 = {FastInfo.M(21926), FastInfo.M(3645)};
			for(int i = 0; i < userRL5.Rows.Count; i++)
				for (int j = 0; j < cols1.Length; j++)
				{
					object value = engMgr.GetData(FastInfo.M(29), cols1[j], i);
					if (value != null)
						engMgr.SetData(FastInfo.M(22006), cols2[j], i, value);
				}
		}

		/// <summary>
		/// Order matters: the first pass fills its target tables, then HandleRL2Update runs its own
		/// pass, with its own loading check.
		/// </summary>
		protected override void HandleT4AChange()
		{
			if (engMgr.Loading)
				return;
			HandleT4ARCAChange();
			HandleRL2Update();
		}

		protected override void HandleRL2Update()
		{
			if (engMgr.Loading)
				return;
			HandleT4ARCAChange1();
		}

		/// <summary>
		/// Returns early if DQ or SQ is missing. Otherwise it zeroes their listed columns, writes
		/// the nonzero slip amounts per row, and totals SQ's columns into one DQ column.
		/// </summary>
		private void HandleT4ARCAChange()
		{
			if (this.DQ == null || this.SQ == null)
				return;
			for(int i = 0; i < DQ.Rows.Count; i++)
			{
				string [] cols = {FastInfo.M(15212), FastInfo.M(15245), FastInfo.M(4936)};
				foreach (string col in cols)
					if (this.DQ.Columns[col] != null)
						if (!this.DQ.Rows[i].IsNull(this.DQ.Columns[col]))
							DQ.Rows[i][col] = 0;
			}
			for(int i = 0; i < this.SQ.Rows.Count; i++)
			{
				string [] cols = {FastInfo.M(22015), FastInfo.M(22154), FastInfo.M(22028), FastInfo.M(22041), FastInfo.M(22054), FastInfo.M(22067), FastInfo.M(22080), FastInfo.M(22093), FastInfo.M(22106), FastInfo.M(22119), FastInfo.M(22132)};
				foreach (string col in cols)
					if (this.SQ.Columns[col] != null)
						if (!this.SQ.Rows[i].IsNull(this.SQ.Columns[col]))
							SQ.Rows[i][col] = 0;
			}

			// The loop bound is the largest row count among the four source tables, so every index
			// present in any of them is processed.
			int rows = this.WQ.Rows.Count;
			if (rows < this.RQ.Rows.Count)
				rows = this.RQ.Rows.Count;
			if (rows < this.MQ.Rows.Count)
				rows = this.MQ.Rows.Count;
			if (rows < engMgr.DataCache.T4ARCA.Rows.Count)
				rows = engMgr.DataCache.T4ARCA.Rows.Count;
			double value			 = 0;
			for(int idx = 0; idx < rows; idx++)
			{
				// #13
				value					 = engMgr.GetValue(FastInfo.M(3961), FastInfo.M(5189), idx) + 
					this.engMgr.GetValue(FastInfo.M(1068), FastInfo.M(3976), idx);
				// Only nonzero results are written. A zero source leaves the reset value (0 or
				// null) in place.
				if (Nzero(value))
					engMgr.SetData(FastInfo.M(4907), FastInfo.M(15212), idx, value);
				//#14
				value					 = this.engMgr.GetValue(FastInfo.M(3961), FastInfo.M(13950), idx);
				if (Nzero(value))
					engMgr.SetData(FastInfo.M(4907), FastInfo.M(15245), idx, value);
				//#20
				value					 = this.engMgr.GetValue(engMgr.DataCache.UserT4A, FastInfo.M(1216), idx);
				if (Nzero(value))
					engMgr.SetData(FastInfo.M(22145), FastInfo.M(22015), idx, value);
				//#21
				value					 = this.engMgr.GetValue(FastInfo.M(3961), FastInfo.M(4771), idx);
				if (Nzero(value))
					engMgr.SetData(FastInfo.M(22145), FastInfo.M(22154), idx, value);
				//#22c
				value					 = this.engMgr.GetValue(engMgr.DataCache.UserT4A, FastInfo.M(12178), idx);
				if (Nzero(value))
					engMgr.SetData(FastInfo.M(22145), FastInfo.M(22028), idx, value);
				//#22
				value					 = this.engMgr.GetValue(engMgr.DataCache.UserT4A, FastInfo.M(15096), idx);
				if (Nzero(value))
					engMgr.SetData(FastInfo.M(22145), FastInfo.M(22132), idx, value);
				//#23
				value					 = this.engMgr.GetValue(engMgr.DataCache.UserT4A, FastInfo.M(12163), idx);
				if (Nzero(value))
					engMgr.SetData(FastInfo.M(22145), FastInfo.M(22041), idx, value);
				//#25
				value					 = this.engMgr.GetValue(engMgr.DataCache.UserT4A, FastInfo.M(12313), idx);
				if (Nzero(value))
					engMgr.SetData(FastInfo.M(22145), FastInfo.M(22054), idx, value);
				//#27
				value					 = this.engMgr.GetValue(FastInfo.M(3961), FastInfo.M(5895), idx);
				if (Nzero(value))
					engMgr.SetData(FastInfo.M(22145), FastInfo.M(22067), idx, value);
				//#28a
				value					 = this.engMgr.GetValue(FastInfo.M(3961), FastInfo.M(4720), idx);
				if (Nzero(value))
					engMgr.SetData(FastInfo.M(22145), FastInfo.M(22080), idx, value);
				//#28
				value					 = this.engMgr.GetValue(engMgr.DataCache.UserT4A, FastInfo.M(12356), idx);
				if (Nzero(value))
					engMgr.SetData(FastInfo.M(22145), FastInfo.M(22093), idx, value);
				//#29
				value					 = this.engMgr.GetValue(engMgr.DataCache.UserT4A, FastInfo.M(12446), idx);
				if (Nzero(value))
					engMgr.SetData(FastInfo.M(22145), FastInfo.M(22106), idx, value);
				//#18
				value					 = this.engMgr.GetValue(engMgr.DataCache.T4ARCA, FastInfo.M(4422), idx) + 
					this.engMgr.GetValue(engMgr.DataCache.T4ARCA, FastInfo.M(3658), idx) + 
					this.engMgr.GetValue(engMgr.DataCache.T4ARCA, FastInfo.M(4500), idx) + 
					this.engMgr.GetValue(engMgr.DataCache.T4ARCA, FastInfo.M(3976), idx);
				if (Nzero(value))
					engMgr.SetData(FastInfo.M(22145), FastInfo.M(22119), idx, value);
			}

			// Sums whichever of the 22 listed columns are non-null in the SQ row and writes the
			// total only if it is nonzero. With 100 and 40 present and the rest null, 140 is
			// stored.
			for(int i = 0; i < this.SQ.Rows.Count; i++)
			{
				string [] cols = {FastInfo.M(22167), FastInfo.M(22054), FastInfo.M(22041), FastInfo.M(22132), FastInfo.M(22180), FastInfo.M(22193), FastInfo.M(22206), FastInfo.M(22219), FastInfo.M(22093), FastInfo.M(22232), FastInfo.M(22245), FastInfo.M(22028), FastInfo.M(22258), FastInfo.M(22271), FastInfo.M(22119), FastInfo.M(22284), FastInfo.M(22297), FastInfo.M(22310), FastInfo.M(22067), FastInfo.M(22080), FastInfo.M(22106), FastInfo.M(22323)};
				value					 = 0;
				foreach(string col in cols)
					if (!this.SQ.Rows[i].IsNull(col))
						value				+= engMgr.GetValue(FastInfo.M(22145), col, i);
				if (Nzero(value))
					engMgr.SetData(FastInfo.M(4907), FastInfo.M(4936), i, value);
			}
		}

		/// <summary>
		/// Returns early if JQ is missing. Otherwise it zeroes its listed columns on rows not
		/// marked mirrored, then fills them from several slip tables, writing only nonzero results.
		/// </summary>
		private void HandleT4ARCAChange1()
		{
			if (this.JQ == null)
				return;
			for(int i = 0; i < JQ.Rows.Count; i++)
				if (this.IsChecked(JQ.Rows[i], FastInfo.M(21957))) // Mirror
				{}
				else
				{
					string [] cols = {FastInfo.M(4925), FastInfo.M(22336), FastInfo.M(22349), FastInfo.M(21326), FastInfo.M(21339), FastInfo.M(15212), FastInfo.M(4914), FastInfo.M(15223), FastInfo.M(1126), FastInfo.M(15256), FastInfo.M(21979), FastInfo.M(4936), FastInfo.M(5651)};
					foreach (string col in cols)
						if (!this.JQ.Rows[i].IsNull(this.JQ.Columns[col]))
							JQ.Rows[i][col] = 0;
				}

			// Row bound is the largest of five tables' row counts. JQ is checked only where it has
			// a row at that index.
			int rows = WQ.Rows.Count;
			if (rows < RQ.Rows.Count)
				rows = RQ.Rows.Count;
			if (rows < IQ.Rows.Count)
				rows = IQ.Rows.Count;
			if (rows < QQ.Rows.Count)
				rows = QQ.Rows.Count;
			if (rows < HQ.Rows.Count)
				rows = HQ.Rows.Count;

			double value			 = 0;
			for(int i = 0; i < rows; i++)
			{
				if (i < JQ.Rows.Count)
					if (this.IsChecked(JQ.Rows[i], FastInfo.M(21957)))
						continue;

				//#31a
				value					 = this.engMgr.GetValue(FastInfo.M(3961), FastInfo.M(3658), i) + 
					this.engMgr.GetValue(engMgr.DataCache.UserT4A, FastInfo.M(12328), i);
				if (Nzero(value))
					engMgr.SetData(FastInfo.M(20179), FastInfo.M(4925), i, value);
				//#38 and #38a
				value					 = this.engMgr.GetValue(engMgr.DataCache.UserT4A, FastInfo.M(12401), i) + 
					this.engMgr.GetValue(FastInfo.M(12867), FastInfo.M(3658), i) +
					this.engMgr.GetValue(FastInfo.M(7275), FastInfo.M(3658), i);
				if (Nzero(value))
					engMgr.SetData(FastInfo.M(20179), FastInfo.M(22336), i, value);
				//#41
				value					 = this.engMgr.GetValue(FastInfo.M(3961), FastInfo.M(4000), i);
				if (Nzero(value))
					engMgr.SetData(FastInfo.M(20179), FastInfo.M(22349), i, value);
				// This value has no tag comment, unlike its neighbours, but follows the same
				// nonzero write rule.
				value					 = this.engMgr.GetValue(FastInfo.M(3961), FastInfo.M(11549), i);
				if (Nzero(value))
					engMgr.SetData(FastInfo.M(20179), FastInfo.M(5651), i, value);
				//#7
				value					 = this.engMgr.GetValue(FastInfo.M(4405), FastInfo.M(4422), i) + 
					this.engMgr.GetValue(FastInfo.M(4405), FastInfo.M(3645), i) + 
					this.engMgr.GetValue(FastInfo.M(4405), FastInfo.M(3658), i) + 
					this.engMgr.GetValue(FastInfo.M(4405), FastInfo.M(4474), i);
				if (Nzero(value))
					engMgr.SetData(FastInfo.M(20179), FastInfo.M(21326), i, value);
				//#7a
				value					 = this.engMgr.GetValue(FastInfo.M(4405), FastInfo.M(4500), i) + 
					this.engMgr.GetValue(FastInfo.M(12867), FastInfo.M(7182), i) + 
					this.engMgr.GetValue(FastInfo.M(3961), FastInfo.M(4500), i) + 
					this.engMgr.GetValue(FastInfo.M(3961), FastInfo.M(12371), i);
				if (Nzero(value))
					engMgr.SetData(FastInfo.M(20179), FastInfo.M(21339), i, value);
				//#11
				value					 = this.engMgr.GetValue(FastInfo.M(12867), FastInfo.M(4500), i);
				if (Nzero(value))
					engMgr.SetData(FastInfo.M(20179), FastInfo.M(15212), i, value);
				//#12
				value					 = this.engMgr.GetValue(FastInfo.M(12867), FastInfo.M(3976), i);
				if (Nzero(value))
					engMgr.SetData(FastInfo.M(20179), FastInfo.M(15223), i, value);
				//#20
				value					 = this.engMgr.GetValue(FastInfo.M(12867), FastInfo.M(3597), i);
				if (Nzero(value))
					engMgr.SetData(FastInfo.M(20179), FastInfo.M(21979), i, value);
				//#15a and #16a
				value					 = this.engMgr.GetValue(FastInfo.M(12867), FastInfo.M(5981), i) + 
					this.engMgr.GetValue(FastInfo.M(7275), FastInfo.M(3976), i);
				if (Nzero(value))
					engMgr.SetData(FastInfo.M(20179), FastInfo.M(1126), i, value);
				//#17 and #18
				value					 = this.engMgr.GetValue(FastInfo.M(12867), FastInfo.M(7156), i) + 
					this.engMgr.GetValue(FastInfo.M(7275), FastInfo.M(7182), i);
				if (Nzero(value))
					engMgr.SetData(FastInfo.M(20179), FastInfo.M(15256), i, value);
				//#15 and #16
				value					 = this.engMgr.GetValue(FastInfo.M(12867), FastInfo.M(3610), i) + 
					this.engMgr.GetValue(FastInfo.M(7275), FastInfo.M(4500), i);
				if (Nzero(value))
					engMgr.SetData(FastInfo.M(20179), FastInfo.M(4914), i, value);
				//#28
				value					 = this.engMgr.GetValue(FastInfo.M(12867), FastInfo.M(12343), i);
				if (Nzero(value))
					engMgr.SetData(FastInfo.M(20179), FastInfo.M(4936), i, value);
			}
		}

		#endregion
	}
}
