/*
 * Holds the common part of a return's tax processing and leaves the provincial steps to abstract
 * members that derived classes supply. The constructor turns notifications off, subscribes to the
 * engine manager's column, refresh, link and end-of-loading events, resolves the spouse's engine
 * manager through SetLinkOption, seeds worksheet fields and data, and then calls
 * InitFieldsRelations. UpdateSummary fills the summary row. It counts young dependants, fills one
 * of three GST credit worksheets or clears them all, works out the family benefit amounts for this
 * return or copies the spouse's, mirrors the spouse's figures when returns are linked, and splits
 * the GST amount into four payments. Deactivate detaches three of the handlers through the
 * delegate instances stored at construction.
 */
using A;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlTypes;

namespace ZenleRex.TaxEngine2014
{
    public abstract partial class TaxProcessor : T5013ProcessorBase
    {

		/// <summary>
		/// Public and static, so one value is shared by every processor instance in the process.
		/// </summary>
		public static double OAS_CLAWBACK_MIN = 71592;

        public static double OAS_CLAWBACK_MAX = 116103;

        public static double OAS_MAX_BENEFIT_BOTH = 6764.88;

        public static double OAS_MAX_BENEFIT_ONE = 9172.80;

        private static double LI_NON_BC = 11138;

        private static double LI_BC = 11138;

        private static double GST_BC_TB = 2000;

        private static double GST_BC_TN = 2171;

        private static double GST_BC_ONE_TB = 2058;

        private static double GST_BC_ONE_TN = 1127;

        private static double GST_BC_THREE_PLUS_TB = 2255;

        private static double GST_BC_THREE_PLUS_TN = 4313;

        private static double GST_BC_MIN_IN = 5000;

        private static double GST_BC_MAX_IN = 385.71;

        private static double GST_BC_HIN_SHAREAMT = 60750;

        private static double GST_BC_ONE_MIN_IN = 5000;

        private static double GST_BC_ONE_HIN_SHAREAMT = 52500;

        private static double GST_BC_THREE_PLUS_AMT = 3500;

        private static double GST_BC_THREE_PLUS_HIN_SHAREAMT = 49000;

        private static double GST_HIN_CREDITAMT = 48600;

        private static double GST_CR250_NON_BC = 2000;

        private static double CR_MAX_T778_CLAIM_RATE = 0.0188;

        private static double CR_MAX_T778_CLAIM_AMOUNT = 913.68;

        private static double CR_MAX_T2201_CLAIM_RATE = 0.0153;

        private static double CR_MAX_T2201_CLAIM_AMOUNT = 743.58;

        private static double OAS_CLAWBACK_MIN_ALT = 71592;

        /// <summary>
        /// Copied into FWS.Line235_16 by the constructor.
        /// </summary>
        private static double OAS_CLAWBACK_MIN_ALT2 = 71592;

        private static double SAGE_CLAWBACK_MIN_2006 = 6916;

        private static double SAGE_CLAWBACK_MAX_2006 = 34873;

        private static double PENSION_OTHER_MAX_2006A = 11138;

        private static double PENSION_OTHER_MAX_2006B = 13196;

        private static double PENSION_ONTARIO_MAX_3A = 6589;

        private static double PENSION_ONTARIO_MAX_3B = 20002;

        private static double ONTARIO_HEALTH_PREMIUM_MIN = 4530;

        private static double ONTARIO_HEALTH_PREMIUM_3A = 6588;

        /// <summary>
        /// Copied into FWS.Line316_1 by the constructor.
        /// </summary>
        private static double ONTARIO_HEALTH_PREMIUM_3B = 4530;

        /// <summary>
        /// Copied into FWS.Line316_3 by the constructor.
        /// </summary>
        private static double ONTARIO_CANADA_CARE_OFFSET = 2654;

        /// <summary>
        /// Protected and static, so derived provincial processors can read this value and the next
        /// one.
        /// </summary>
        protected static double line316Max1 = 7766;

        protected static double line316Max2 = 12296;

        private static double CERTIFIED_AE_MAX2013A = 7766;

        /// <summary>
        /// Copied into FWS.Line452_12 by the constructor.
        /// </summary>
        private static double CERTIFIED_AE_MAX2013B = 25506;

        private static double TUITION_BC_INTEREST = 1152;

        private static double BC_INTEREST_ALTERATION = 3363;

        private static double BC_INTEREST_MULTIPLIER1 = 0.110169;

        private static double BC_INTEREST_MULTIPLIER2 = 0.150198;

        /// <summary>
        /// The return id passed to the constructor.
        /// </summary>
        private int currentReturnId;

        /// <summary>
        /// Set true on construction and false by Deactivate.
        /// </summary>
        private bool isActive;
        /// <summary>
        /// TAX_YEAR as text, set once in the constructor.
        /// </summary>
        private string taxYearText;
        /// <summary>
        /// True when the return's ProvSymbol matches one particular code at construction time.
        /// </summary>
        private bool provinceFlag;
        private bool sinChanged;
        /// <summary>
        /// Starts at -1 and is exposed through OldSIN.
        /// </summary>
        private int oldSin;
        private bool newReturn;
        /// <summary>
        /// Backing field for spouseEngMgr. SetLinkOption sets it to the spouse's manager when a
        /// spouse return is linked, and to null otherwise.
        /// </summary>
        protected TaxEngineManager _spouseEngMgr;
        /// <summary>
        /// Mirrors whether engMgr.SpouseReturnId was something other than -1 at the last
        /// SetLinkOption call.
        /// </summary>
        protected bool IsLinked;

		/// <summary>
		/// The handlers are kept in fields so that Deactivate can unsubscribe the same delegate
		/// instances that were added. A new delegate built there would not match them.
		/// </summary>
		private TaxApplication.ProcessEndLoadingEventHandler endLoadingHandler;
        private TaxEngineManager.ProcessColumnChangedEventHandler columnChangedHandler;
        private TaxEngineManager.ProcessTableRefreshEventHandler tableRefreshHandler;
        private TaxEngineManager.StartRefreshReturnEventHandler startRefreshHandler;
        private TaxEngineManager.EndRefreshReturnEventHandler endRefreshHandler;

        protected double Fitness500LimitAmount = 0;

        private double workAmount = -1;
        private string workText1 = "";
        private string workText2 = "";
        private string workText3 = "";
        protected bool ClaimSpouseAmount = true;
        protected bool ClaimSpouseTransfer = true;
        private bool workFlag1;
        private bool workFlag2;
        private double workValue1;
        private double workValue2;
        private double workValue3;
        private bool workFlag3;
        private double workValue4;
        private bool workFlag4;
        private bool workFlag5;
        /// <summary>
        /// The values 1, 2 and 4 are distinct bits, so these options can be combined with a bitwise
        /// OR and tested on their own.
        /// </summary>
        private uint optionBit1 = 1;
        private uint optionBit2 = 2;
        private uint optionBit3 = 4;
        private bool workFlag6;
        protected bool ClaimingT778Credit;
        private bool workFlag7;
        private bool workFlag8;
        private bool workFlag9;

        /// <summary>
        /// Defaults to a full twelve months.
        /// </summary>
        protected int CppMonths = 12;

        private System.Collections.Specialized.StringCollection workList;

        protected string ProcessingTableName = string.Empty;
        protected string ProcessingColName = string.Empty;
        protected int ProcessingRowId = -1;

        /// <summary>
        /// Static, so these tables are shared by all processor instances.
        /// </summary>
        private static Dictionary<string, int> lookup1;
        private static Dictionary<string, int> lookup2;
        private static Dictionary<string, int> lookup3;
        private static Dictionary<string, int> lookup4;
        private static Dictionary<string, int> lookup5;
        private static Dictionary<string, int> lookup6;


		/// <summary>
		/// The base constructor already receives currentEngineMgr. The body assigns it again before
		/// anything that reads engMgr.
		/// </summary>
		public TaxProcessor(TaxEngineManager currentEngineMgr, int returnId)
            : base(currentEngineMgr)
        {
            this.isActive = true;
            this.sinChanged = false;
            this.oldSin = -1;
            this.newReturn = true;

            // The previous setting is saved so that the finally block puts it back as it was,
            // instead of forcing notifications on, which matters when the caller had already
            // turned them off.
            bool disableNotification = currentEngineMgr.DisableNotification;
            currentEngineMgr.DisableNotification = true;
            try
            {
                // Must come before SetLinkOption, which reads engMgr.SpouseReturnId and
                // engMgr.SpouseEngineMgr.
                base.engMgr = currentEngineMgr;
                SetLinkOption();
                // When the link between returns changes, LinkChangedCallback calls SetLinkOption
                // again so that _spouseEngMgr and IsLinked follow it.
                base.engMgr.ProcessLinkChanged += new TaxEngineManager.ProcessLinkChangedHandler(this.LinkChangedCallback);
                this.columnChangedHandler = new TaxEngineManager.ProcessColumnChangedEventHandler(this.Tax_ColumnChanged);
                this.endLoadingHandler = new TaxApplication.ProcessEndLoadingEventHandler(this.EndLoadingCallBack);
                this.tableRefreshHandler = new TaxEngineManager.ProcessTableRefreshEventHandler(this.ProcessTableRefreshCallBack);
                this.startRefreshHandler = new TaxEngineManager.StartRefreshReturnEventHandler(this.startSuspendFederalCalc);
                this.endRefreshHandler = new TaxEngineManager.EndRefreshReturnEventHandler(this.stopSuspendFederalCalc);
                base.engMgr.StartRefreshReturn += this.startRefreshHandler;
                base.engMgr.EndRefreshReturn += this.endRefreshHandler;
                base.engMgr.ProcessColumnChanged += this.columnChangedHandler;
                // ProcessEndLoading is a static event, so this subscription keeps the processor
                // reachable until Deactivate removes it.
                TaxApplication.ProcessEndLoading += this.endLoadingHandler;
                base.engMgr.ProcessTableRefresh += this.tableRefreshHandler;
                this.currentReturnId = returnId;


                // Line432 is zeroed unless the province matches one particular code.
                // ClearInputFields zeroes the same line.
                if (!this.ProvSymbol.Equals(FI.M(789))) userTaxResult.Line432 = 0;

                this.taxYearText = Convert.ToString(ZenleRex.TaxEngine2014.TaxEngineManager.TAX_YEAR);
                this.provinceFlag = this.ProvSymbol.Equals(FI.M(1097));
                // The worksheet fields are seeded from the static constants above, so later
                // calculations start from these values.
                this.FWS.Line235_16 = OAS_CLAWBACK_MIN_ALT2;
                this.FWS.Line316_1 = ONTARIO_HEALTH_PREMIUM_3B;
                this.FWS.Line316_3 = ONTARIO_CANADA_CARE_OFFSET;
                this.FWS.Line452_12 = CERTIFIED_AE_MAX2013B;

                // Three entries are written into one table. The last two are TAX_YEARST followed
                // by a fixed suffix.
                this.engMgr.SetData(FI.M(15759), FI.M(15929), FI.M(390));
                this.engMgr.SetData(FI.M(15759), FI.M(15942), TaxEngineManager.TAX_YEARST + FI.M(15951));
                this.engMgr.SetData(FI.M(15759), FI.M(15960), TaxEngineManager.TAX_YEARST + FI.M(15965));
                // Called last, once every handler and field is set and while notifications are
                // still off.
                InitFieldsRelations();
            }
            finally
            {
                // Runs even when setup throws, so the manager's notification setting is never left
                // changed.
                currentEngineMgr.DisableNotification = disableNotification;
            }
			
		}

		/// <summary>
		/// Rebuilds the summary row for rowId from this return's tables and, when returns are
		/// linked, from the spouse's tables. It returns early if that row is not a SummeryRow.
		/// </summary>
		private void UpdateSummary()
        {
			TaxDataRep.SummeryRow summeryRow = this.engMgr.DataCache.Summery.Rows[this.rowId] as TaxDataRep.SummeryRow;
            if (summeryRow == null)
            {
                return;
            }
            // flag records whether any dependant is under 18. num counts dependants under 17, and
            // num2 counts those among them whose infirm value matches a code.
            bool flag = false;
            bool isLinkedReturns = this.engMgr.IsLinkedReturns;
            int num = 0;
            int num2 = 0;
            foreach (DataRow row in this.engMgr.DataCache.Dependant.Rows)
            {
				TaxDataRep.DependantRow dependantRow = row as TaxDataRep.DependantRow;
                if (!dependantRow.IsdobNull())
                {
                    // Only dates of eight characters are used, and the first four are read as the
                    // birth year. With a tax year of 2014, a date of 20000315 gives age 14, which
                    // is counted in num.
                    if (dependantRow.dob.Length == 8)
                    {
                        int num3 = Convert.ToInt32(dependantRow.dob.Substring(0, 4));
                        if (TaxEngineManager.TAX_YEAR - num3 < 17)
                        {
                            num++;
                            if (!dependantRow.IsinfirmNull() && dependantRow.infirm.Equals(FI.M(369)))
                            {
                                num2++;
                            }
                        }
                        if (!flag && TaxEngineManager.TAX_YEAR - num3 < 18)
                        {
                            flag = true;
                        }
                    }
                }
            }
            // One of two codes is written, depending on whether any dependant was under 18.
            this.engMgr.SetData(this.engMgr.DataCache.FS1A, FI.M(10736), flag ? FI.M(390) : FI.M(467));
            // With no GST credit answer, or an answer other than the expected code, all three
            // worksheets are cleared. Otherwise worksheet 1 is used for a married client,
            // worksheet 2 for a single client with no counted children, and worksheet 3 for a
            // single client with children. After finding its own row, each of these methods clears
            // the other two, so only one worksheet holds figures.
            if (this.userInfo.IsGSTCreditNull() || !this.userInfo.GSTCredit.Equals(FI.M(10749)))
            {
                this.ClearGstcQuestions();
            }
            else
            {
                if (this.IsMaried)
                {
                    this.UpdateGstcForMarriedClient(num);
                }
                else
                {
                    if (num == 0)
                    {
                        this.UpdateGSTC2Out17(num);
                    }
                    else
                    {
                        this.UpdateGSTC3Out17(num);
                    }
                }
            }

            // This return computes its own benefits unless returns are linked and MyIncMoreSpInc
            // is true. In that case its own amounts are zeroed and the spouse's values are copied
            // into the S fields.
            if (!isLinkedReturns ||
                !MyIncMoreSpInc)
            {
                this.OAS_BC(num);
                this.ChildTax_BC(num);
                // This call receives num2, the count of infirm children under 17, not num.
                this.Ontario278_BC(num2);
                summeryRow.LCCTBS = 0;
                summeryRow.LNCBSS = 0;
                summeryRow.LCDBS = 0;
                summeryRow.LROVS = 0;

                // For this province, LROV is left out of the monthly figure. For example, LCCTB
                // 1200, LNCBS 600 and LCDB 0 give a CHMON of 150.
                if (this.ProvSymbol.Equals(FI.M(7018)))
                {
                    summeryRow.CHMON = (summeryRow.LCCTB + summeryRow.LNCBS + summeryRow.LCDB) / 12;
                }
                else
                {
                    summeryRow.CHMON = (summeryRow.LCCTB + summeryRow.LNCBS + summeryRow.LCDB + summeryRow.LROV) / 12;
                }
            }
            else
            {
                summeryRow.LCCTB = 0;
                summeryRow.LNCBS = 0;
                summeryRow.LCDB = 0;
                summeryRow.LROV = 0;
                if (isLinkedReturns)
                {
                    // These columns are the ones that OAS_BC, ChildTax_BC, Ontario278_BC and
                    // CalculateVerticalResult write on the spouse's return, so the spouse's
                    // figures must already be calculated.
                    summeryRow.LCCTBS = this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.Summery, FI.M(10762));
                    summeryRow.LNCBSS = this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.Summery, FI.M(10773));
                    summeryRow.LCDBS = this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.Summery, FI.M(10784));
                    summeryRow.LROVS = this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.Summery, FI.M(10793));
                    summeryRow.CHMON = (summeryRow.LCCTBS + summeryRow.LNCBSS + summeryRow.LCDBS + summeryRow.LROVS) / 12;
                }
                else
                {
                    summeryRow.LCCTBS = 0;
                    summeryRow.LNCBSS = 0;
                    summeryRow.LCDBS = 0;
                    summeryRow.LROVS = 0;
                }
            }

            

            summeryRow.MyName = userInfo.FirstName;
            summeryRow.Line236_1 = userNetIncome.Line233 + userNetIncome.Line235;
            summeryRow.Line236_11 = GetValue(this.engMgr.DataCache.ProfileNetIncY1, FI.M(10802), 0) + GetValue(this.engMgr.DataCache.ProfileNetIncY1, FI.M(5651), 0);
            summeryRow.Line236_12 = GetValue(this.engMgr.DataCache.ProfileNetIncY1, FI.M(10802), 1) + GetValue(this.engMgr.DataCache.ProfileNetIncY1, FI.M(5651), 1);
			// The average rate is tax divided by taxable income, times 100. Tax of 9000 on 45000
			// gives 20. With zero taxable income the rate is set to zero.
			userTaxResult.AvrRate = Zero(userTaxableIncome.Line260) ? 0 : userTaxResult.Line435 / userTaxableIncome.Line260 * 100d;
			// Gives a bracket percentage, on the same 0 to 100 scale as AvrRate.
			userTaxResult.MrgRate = MarginalRate(userTaxableIncome.Line260);
			// The spouse's current-year figures come from the spouse's user tables, and the two
			// profile years come from rows 0 and 1 of the spouse's profile tables. The summary
			// fields are read from the spouse's own Summery row, which the spouse's UpdateSummary
			// fills.
			if (isLinkedReturns)
            {
                TaxEngineManager tax = this.engMgr.SpouseEngineMgr;
                summeryRow.SpName = userInfo.SpouseFirstName;
                summeryRow.L150S = tax.GetValue(tax.DataCache.UserIncome, FI.M(10817));
                summeryRow.L236_1S = tax.GetValue(tax.DataCache.Summery, FI.M(10832));
                summeryRow.L236S = tax.GetValue(tax.DataCache.UserNetIncome, FI.M(10851));
                summeryRow.L257S = tax.GetValue(tax.DataCache.UserTaxableIncome, FI.M(10866));
                summeryRow.L260S = tax.GetValue(tax.DataCache.UserTaxableIncome, FI.M(10881));
                summeryRow.L420S = tax.GetValue(tax.DataCache.UserTaxResult, FI.M(10896));
                summeryRow.L428S = tax.GetValue(tax.DataCache.UserTaxResult, FI.M(10911));
                summeryRow.L435S = tax.GetValue(tax.DataCache.UserTaxResult, FI.M(10926));
                summeryRow.L437S = tax.GetValue(tax.DataCache.UserTaxResult, FI.M(10941));
                summeryRow.L482S = tax.GetValue(tax.DataCache.UserTaxResult, FI.M(10956));
                summeryRow.L484S = tax.GetValue(tax.DataCache.UserTaxResult, FI.M(10971));
                summeryRow.L485S = tax.GetValue(tax.DataCache.UserTaxResult, FI.M(10986));
                summeryRow.MrgRateS = tax.GetValue(tax.DataCache.UserTaxResult, FI.M(11001));
                summeryRow.AvgRateS = tax.GetValue(tax.DataCache.UserTaxResult, FI.M(11016));
                summeryRow.L150S1 = tax.GetValue(tax.DataCache.ProfileIncY1, FI.M(10817), 0);
                summeryRow.L236_1S1 = tax.GetValue(tax.DataCache.Summery, FI.M(11031));
                summeryRow.L236S1 = tax.GetValue(tax.DataCache.ProfileNetIncY1, FI.M(10851), 0);
                summeryRow.L257S1 = tax.GetValue(tax.DataCache.ProfileTaxableIncY1, FI.M(10866), 0);
                summeryRow.L260S1 = tax.GetValue(tax.DataCache.ProfileTaxableIncY1, FI.M(10881), 0);
                summeryRow.L420S1 = tax.GetValue(tax.DataCache.ProfileResultY1, FI.M(10896), 0);
                summeryRow.L428S1 = tax.GetValue(tax.DataCache.ProfileResultY1, FI.M(10911), 0);
                summeryRow.L435S1 = tax.GetValue(tax.DataCache.ProfileResultY1, FI.M(10926), 0);
                summeryRow.L437S1 = tax.GetValue(tax.DataCache.ProfileResultY1, FI.M(10941), 0);
                summeryRow.L482S1 = tax.GetValue(tax.DataCache.ProfileResultY1, FI.M(10956), 0);
                summeryRow.L484S1 = tax.GetValue(tax.DataCache.ProfileResultY1, FI.M(10971), 0);
                summeryRow.L485S1 = tax.GetValue(tax.DataCache.ProfileResultY1, FI.M(10986), 0);
                summeryRow.L150S2 = tax.GetValue(tax.DataCache.ProfileIncY1, FI.M(10817), 1);
                summeryRow.L236_1S2 = tax.GetValue(tax.DataCache.Summery, FI.M(11052));
                summeryRow.L236S2 = tax.GetValue(tax.DataCache.ProfileNetIncY1, FI.M(10851), 1);
                summeryRow.L257S2 = tax.GetValue(tax.DataCache.ProfileTaxableIncY1, FI.M(10866), 1);
                summeryRow.L260S2 = tax.GetValue(tax.DataCache.ProfileTaxableIncY1, FI.M(10881), 1);
                summeryRow.L420S2 = tax.GetValue(tax.DataCache.ProfileResultY1, FI.M(10896), 1);
                summeryRow.L428S2 = tax.GetValue(tax.DataCache.ProfileResultY1, FI.M(10911), 1);
                summeryRow.L435S2 = tax.GetValue(tax.DataCache.ProfileResultY1, FI.M(10926), 1);
                summeryRow.L437S2 = tax.GetValue(tax.DataCache.ProfileResultY1, FI.M(10941), 1);
                summeryRow.L482S2 = tax.GetValue(tax.DataCache.ProfileResultY1, FI.M(10956), 1);
                summeryRow.L484S2 = tax.GetValue(tax.DataCache.ProfileResultY1, FI.M(10971), 1);
                summeryRow.L485S2 = tax.GetValue(tax.DataCache.ProfileResultY1, FI.M(10986), 1);
                summeryRow.GST_S = tax.GetString(tax.DataCache.UserInfo, FI.M(11073));
                summeryRow.LGSTS = tax.GetValue(tax.DataCache.Summery, FI.M(11092));
                // LCCTBS is assigned again here, so it overrides the value set in the linked
                // branch above.
                summeryRow.LCCTBS = tax.GetValue(tax.DataCache.Summery, FI.M(10762));
            }
            else
            {
                // Without a linked spouse, every spouse figure is reset, so that values left from
                // an earlier link do not linger.
                summeryRow.SpName = FI.M(11101);
                summeryRow.L150S = 0;
                summeryRow.L236_1S = 0;
                summeryRow.L236S = 0;
                summeryRow.L257S = 0;
                summeryRow.L260S = 0;
                summeryRow.L420S = 0;
                summeryRow.L428S = 0;
                summeryRow.L435S = 0;
                summeryRow.L437S = 0;
                summeryRow.L482S = 0;
                summeryRow.L484S = 0;
                summeryRow.L485S = 0;
                summeryRow.L150S1 = 0;
                summeryRow.L236_1S1 = 0;
                summeryRow.L236S1 = 0;
                summeryRow.L257S1 = 0;
                summeryRow.L260S1 = 0;
                summeryRow.L420S1 = 0;
                summeryRow.L428S1 = 0;
                summeryRow.L435S1 = 0;
                summeryRow.L437S1 = 0;
                summeryRow.L482S1 = 0;
                summeryRow.L484S1 = 0;
                summeryRow.L485S1 = 0;
                summeryRow.L150S2 = 0;
                summeryRow.L236_1S2 = 0;
                summeryRow.L236S2 = 0;
                summeryRow.L257S2 = 0;
                summeryRow.L260S2 = 0;
                summeryRow.L420S2 = 0;
                summeryRow.L428S2 = 0;
                summeryRow.L435S2 = 0;
                summeryRow.L437S2 = 0;
                summeryRow.L482S2 = 0;
                summeryRow.L484S2 = 0;
                summeryRow.L485S2 = 0;
                summeryRow.MrgRateS = 0;
                summeryRow.AvgRateS = 0;
                summeryRow.GST_S = string.Empty;
                summeryRow.LGSTS = 0;
                summeryRow.LCCTBS = 0;

            }

            // This return's own GST amount is used. When that is zero, the spouse's is used
            // instead.
            double amt = summeryRow.LGST;

            if (Zero(amt)) amt = summeryRow.LGSTS;

            // An amount under 25 is paid as a single July payment, so 20 gives July 20 and zero
            // for the other three. Larger amounts go through DolMultiply by 0.25 for each of the
            // four quarters.
            if (amt < 25)
            {
                summeryRow.July = amt;
                summeryRow.Oct = 0;
                summeryRow.Jan = 0;
                summeryRow.Apr = 0;
            }
            else
            {
                summeryRow.July = this.DolMultiply(amt, 0.25);
                summeryRow.Oct = this.DolMultiply(amt, 0.25);
                summeryRow.Jan = this.DolMultiply(amt, 0.25);
                summeryRow.Apr = this.DolMultiply(amt, 0.25);
            }
        }

        /// <summary>
        /// Limits are inclusive at the top: 43953 gives 15, 43954 gives 22, 87907 gives 22, 136270
        /// gives 26, and anything higher gives 29. Zero and negative values give 15.
        /// </summary>
        protected virtual double MarginalRate(double netinc)
        {
            double bracket1 = 43953;
            double bracket2 = 87907;
            double bracket3 = 136270;
            if (netinc <= bracket1)
            {
                return 15.0;
            }
            if (netinc <= bracket2 && netinc > bracket1)
            {
                return 22.0;
            }
            if (netinc <= bracket3 && netinc > bracket2)
            {
                return 26.0;
            }
            return 29.0;
        }

        /// <summary>
        /// Resets the computed lines of all three GST worksheets. It is used when no GST credit is
        /// claimed.
        /// </summary>
        private void ClearGstcQuestions()
        {
            ClearGSTC1();
            ClearGSTC2();
            ClearGSTC3();
        }

        /// <summary>
        /// Line1, Line2, Line3_1 and Line9 are not reset here and keep their last values.
        /// </summary>
        private void ClearGSTC1()
        {
            var GSTC1Row = engMgr.DataCache.GSTC1.Rows[rowId] as TaxDataRep.GSTC1Row;
            if (GSTC1Row == null) return;
            GSTC1Row.Line3 = 0;
            GSTC1Row.Line4 = 0;
            GSTC1Row.Line5 = 0;
            GSTC1Row.Line6 = 0;
            GSTC1Row.Line7 = 0;
            GSTC1Row.Line8 = 0;
            GSTC1Row.Line10 = 0;
            GSTC1Row.Line12 = 0;
            GSTC1Row.Line13 = 0;
        }

        /// <summary>
        /// Line1, Line3, Line13 and Line15 are not reset here.
        /// </summary>
        private void ClearGSTC2()
        {
            var GSTC2Row = engMgr.DataCache.GSTC2.Rows[rowId] as TaxDataRep.GSTC2Row;
            if (GSTC2Row == null) return;
            GSTC2Row.Line2 = 0;
            GSTC2Row.Line4 = 0;
            GSTC2Row.Line6 = 0;
            GSTC2Row.Line7 = 0;
            GSTC2Row.Line8 = 0;
            GSTC2Row.Line9 = 0;
            GSTC2Row.Line10 = 0;
            GSTC2Row.Line11 = 0;
            GSTC2Row.Line12 = 0;
            GSTC2Row.Line14 = 0;
            GSTC2Row.Line16 = 0;
            GSTC2Row.Line17 = 0;
        }

        private void ClearGSTC3()
        {
            // This reads the third worksheet's table and row type.
            var GSTC3Row = engMgr.DataCache.GSTC3.Rows[rowId] as TaxDataRep.GSTC3Row;
            // Line1, Line2, Line3_1 and Line4 are not reset by this method.
            if (GSTC3Row == null) return;
            GSTC3Row.Line3 = 0;
            GSTC3Row.Line5 = 0;
            GSTC3Row.Line6 = 0;
            GSTC3Row.Line7 = 0;
            GSTC3Row.Line8 = 0;
            GSTC3Row.Line9 = 0;
            GSTC3Row.Line11 = 0;
            GSTC3Row.Line13 = 0;
            GSTC3Row.Line14 = 0;
        }

        /// <summary>
        /// Worksheet 1 adds two 272 amounts and 143 for each child, then subtracts 5 percent of
        /// adjusted family income over 35465. For example, 2 children give a Line4 of 272 + 272 +
        /// 286 = 830.
        /// </summary>
        private void UpdateGstcForMarriedClient(int numKids)
        {
            var GSTC1Row = engMgr.DataCache.GSTC1.Rows[rowId] as TaxDataRep.GSTC1Row;
            if (GSTC1Row == null) return;
            ClearGSTC2();
            ClearGSTC3();
            GSTC1Row.Line1 = 272;
            GSTC1Row.Line2 = 272;
            GSTC1Row.Line3_1 = numKids;
            GSTC1Row.Line3 = numKids * 143;
            GSTC1Row.Line4 = GSTC1Row.Line1 + GSTC1Row.Line2 + GSTC1Row.Line3;
            // Family income is this return's net income less the offset and RC310, plus a second
            // value from UserInfo less the two Netfile amounts. Each part goes through Sub.
            GSTC1Row.Line5 = this.Sub(GetValue(engMgr.DataCache.UserNetIncome, FI.M(10851)), this.S3Line124Offset + P479.RC310) +
                             this.Sub(GetValue(engMgr.DataCache.UserInfo, FI.M(11108)), Netfile.L5230 + Netfile.L5229);
            GSTC1Row.Line6 = userIncome.Line117 + userInfo.SpouceUCCB;
            GSTC1Row.Line7 = userInfo.SpouceUCCR + userNetIncome.Line213;
            // A negative adjusted income is clamped to zero before the threshold is applied.
            GSTC1Row.Line8 = GSTC1Row.Line5 - GSTC1Row.Line6 + GSTC1Row.Line7;
            if (GSTC1Row.Line8 < 0) GSTC1Row.Line8 = 0;
            GSTC1Row.Line9 = 35465;
            GSTC1Row.Line10 = this.Sub(GSTC1Row.Line8, GSTC1Row.Line9);
            // If Sub(45465, 35465) gives 10000, Line12 is 500, and the credit on the next line is
            // Sub(830, 500).
            GSTC1Row.Line12 = GSTC1Row.Line10 * 0.05;
            GSTC1Row.Line13 = Sub(GSTC1Row.Line4, GSTC1Row.Line12);
            // The result goes into the same column that a linked spouse's UpdateSummary reads as
            // LGSTS.
            SetValue(FI.M(11139), FI.M(11092), GSTC1Row.Line13);
        }

        /// <summary>
        /// Worksheet 2, for a single client with no counted children. The numKids argument is 0
        /// here and is not read.
        /// </summary>
        private void UpdateGSTC2Out17(int numKids)
        {
            var GSTC2Row = engMgr.DataCache.GSTC2.Rows[rowId] as TaxDataRep.GSTC2Row;
            if (GSTC2Row == null) return;
            ClearGSTC1();
            ClearGSTC3();
            GSTC2Row.Line1 = 272;
            // Unlike worksheets 1 and 3, RC310 is not subtracted here.
            GSTC2Row.Line2 = this.Sub(GetValue(engMgr.DataCache.UserNetIncome, FI.M(10851)), this.S3Line124Offset);
            GSTC2Row.Line3 = 8833;
            GSTC2Row.Line4 = this.Sub(GSTC2Row.Line2, GSTC2Row.Line3);
            // A supplement of 2 percent of income over 8833, capped at 143. An excess of 5000
            // gives 100, and an excess of 20000 gives 400, which is capped to 143.
            GSTC2Row.Line6 = GSTC2Row.Line4 * 0.02;
            GSTC2Row.Line7 = GSTC2Row.Line6;
            if (GSTC2Row.Line7 > 143) GSTC2Row.Line7 = 143;
            GSTC2Row.Line8 = GSTC2Row.Line1 + GSTC2Row.Line7;
            GSTC2Row.Line9 = GSTC2Row.Line2;
            GSTC2Row.Line10 = userIncome.Line117;
            GSTC2Row.Line11 = userNetIncome.Line213;
            // Clamped to zero before the 35465 threshold, the same way as worksheet 1.
            GSTC2Row.Line12 = GSTC2Row.Line9 - GSTC2Row.Line10 + GSTC2Row.Line11;
            if (GSTC2Row.Line12 < 0) GSTC2Row.Line12 = 0;
            GSTC2Row.Line13 = 35465;
            GSTC2Row.Line14 = this.Sub(GSTC2Row.Line12, GSTC2Row.Line13);
            GSTC2Row.Line16 = GSTC2Row.Line14 * 0.05;
            // The credit is the base plus the supplement, less 5 percent of income over the
            // threshold. It is stored in the same column as the other worksheets.
            GSTC2Row.Line17 = Sub(GSTC2Row.Line8, GSTC2Row.Line16);
            SetValue(FI.M(11139), FI.M(11092), GSTC2Row.Line17);
        }

        /// <summary>
        /// Worksheet 3, for a single client with children. It is called only when numKids is at
        /// least 1, so numKids - 1 is never negative.
        /// </summary>
        private void UpdateGSTC3Out17(int numKids)
        {
            var GSTC3Row = engMgr.DataCache.GSTC3.Rows[rowId] as TaxDataRep.GSTC3Row;
            if (GSTC3Row == null) return;
            ClearGSTC1();
            ClearGSTC2();
            GSTC3Row.Line1 = 272;
            GSTC3Row.Line2 = 272;
            // The first child is counted through the fixed 143 in Line4, and each further child
            // adds 143 through Line3. For example, 3 children give 272 + 272 + 286 + 143 = 973.
            GSTC3Row.Line3_1 = numKids - 1;
            GSTC3Row.Line3 = (numKids - 1) * 143;
            GSTC3Row.Line4 = 143;
            GSTC3Row.Line5 = GSTC3Row.Line1 + GSTC3Row.Line2 + GSTC3Row.Line3 + GSTC3Row.Line4;
            GSTC3Row.Line6 = this.Sub(GetValue(engMgr.DataCache.UserNetIncome, FI.M(10851)), this.S3Line124Offset + P479.RC310);
            GSTC3Row.Line7 = userIncome.Line117;
            GSTC3Row.Line8 = userNetIncome.Line213;
            GSTC3Row.Line9 = GSTC3Row.Line6 - GSTC3Row.Line7 + GSTC3Row.Line8;
            if (GSTC3Row.Line9 < 0) GSTC3Row.Line9 = 0;
            // Income over 35465 reduces the credit by 5 percent, and the result goes to the same
            // summary column as worksheets 1 and 2.
            GSTC3Row.Line11 = Sub(GSTC3Row.Line9, 35465);
            GSTC3Row.Line13 = GSTC3Row.Line11 * 0.05;
            GSTC3Row.Line14 = Sub(GSTC3Row.Line5, GSTC3Row.Line13);
            SetValue(FI.M(11139), FI.M(11092), GSTC3Row.Line14);
        }

        /// <summary>
        /// Gives an annual amount from monthly rates chosen by age band: under 7, 7 to 11, 12 to
        /// 15, and 16 or 17. Dependants aged 18 or over add nothing. Age is the tax year minus the
        /// birth year, so a birth year after the tax year falls into the first band.
        /// </summary>
        private double CalculateOAS()
        {
            int num = 0;
            int num2 = 0;
            int num3 = 0;
            int num4 = 0;
            foreach (DataRow dr in engMgr.DataCache.Dependant.Rows)
            {
                TaxDataRep.DependantRow dependantRow = dr as TaxDataRep.DependantRow;
                if (dependantRow.IsdobNull()) continue;
                if (dependantRow.dob.Length != 8) continue;
                int birthYear = Convert.ToInt32(dependantRow.dob.Substring(0, 4));
                var diff = TaxEngineManager.TAX_YEAR - birthYear;
                if (diff < 7) num++;
                else if (diff < 12) num2++;
                else if (diff < 16) num3++;
                else if (diff < 18) num4++;
            }
            // For example, one child aged 5 and one aged 13 give (113.08 + 135.08) * 12 = 2977.92.
            return (num * 113.08 + num2 * 120.75 + num3 * 135.08 + num4 * 143.16) * 12;
        }

        /// <summary>
        /// Computes the benefit amount stored under the column that the spouse's UpdateSummary
        /// reads as LCCTBS.
        /// </summary>
        private void OAS_BC(int numKids)
        {
            var depAmt = numKids * 122.58 * 12;
            // For this province, the amount comes from CalculateOAS. That method counts dependants
            // under 18 itself and ignores numKids, which counts those under 17.
            if (ProvSymbol.Equals(FI.M(7018))) depAmt = CalculateOAS();
            var numKidsMin2Amt = 0d;
            // Each child beyond two adds 8.58 a month. For example, 3 children in other provinces
            // give 4412.88 + 102.96 = 4515.84 before the reduction.
            if (numKids > 2) numKidsMin2Amt = (numKids - 2) * 8.58 * 12;
            var baseAmt = depAmt + numKidsMin2Amt;
            // Income is net income plus a value from UserInfo, the same sum used by ChildTax_BC,
            // Ontario278_BC and CalculateVerticalResult.
            var netInco = GetValue(engMgr.DataCache.UserNetIncome, FI.M(10851)) + GetValue(engMgr.DataCache.UserInfo, FI.M(11108));
            var netIncomeBase = 44701;
            var netIncomeDiff = Sub(netInco, netIncomeBase);
            var reduction = DolMultiply(netIncomeDiff, 0.02);
            // The reduction on income over 44701 is 2 percent for one child or none, and 4 percent
            // for two or more.
            if (numKids > 1) reduction = DolMultiply(netIncomeDiff, 0.04);
            var line31Calc = Sub(baseAmt, reduction);
            SetValue(FI.M(11139), FI.M(10762), line31Calc);
        }

        /// <summary>
        /// The first child adds 2278.92 and the second 2016. Each further child adds 159.83 a
        /// month. The reduction rate on income over 26021 rises from 0.122 to 0.23 with two
        /// children and to 0.333 with three or more.
        /// </summary>
        private void ChildTax_BC(int numKids)
        {
            double baseAmt1 = 0;
            double rate = 0.122;
            if (numKids > 0) baseAmt1 = 2278.92;
            double baseAmt2 = 0;
            if (numKids > 1)
            {
                baseAmt2 = 2016;
                rate = 0.23;
            }
            double numKidsMin2Amt = 0;
            if (numKids > 2)
            {
                // For example, 3 children give 2278.92 + 2016 + 1917.96 = 6212.88 before the
                // reduction.
                numKidsMin2Amt = (numKids - 2) * 159.83 * 12;
                rate = 0.333;
            }
            var baseAmt = baseAmt1 + baseAmt2 + numKidsMin2Amt;
            var netInco = GetValue(this.engMgr.DataCache.UserNetIncome, FI.M(10851)) + GetValue(this.engMgr.DataCache.UserInfo, FI.M(11108));
            var netIncomeBase = 26021;
            var netIncomeDiff = this.Sub(netInco, netIncomeBase);
            var reduction = this.DolMultiply(netIncomeDiff, rate);
            var line32Calc = Sub(baseAmt, reduction);
            // Stored under the column that the spouse's UpdateSummary reads as LNCBSS.
            SetValue(FI.M(11139), FI.M(10773), line32Calc);
        }

        /// <summary>
        /// numKids here is the infirm-child count passed from UpdateSummary. Each child adds 224.58
        /// a month, or 2694.96 a year, and the reduction follows the same 2 or 4 percent rule as
        /// OAS_BC above 44701.
        /// </summary>
        private void Ontario278_BC(int numKids)
        {
            double baseAmt = numKids * 224.58 * 12;
            double netInco = GetValue(this.engMgr.DataCache.UserNetIncome, FI.M(10851)) + GetValue(this.engMgr.DataCache.UserInfo, FI.M(11108));
            double netIncomeBase = 44701;
            double netIncomeDiff = this.Sub(netInco, netIncomeBase);
            double reduction = this.DolMultiply(netIncomeDiff, 0.02);
            if (numKids > 1) reduction = this.DolMultiply(netIncomeDiff, 0.04);
            var line33Calc = Sub(baseAmt, reduction);
            // Stored under the column that the spouse's UpdateSummary reads as LCDBS.
            SetValue(FI.M(11139), FI.M(10784), line33Calc);
        }

        /// <summary>
        /// Stepped amounts are added for up to four children: 736, then 669, then 401, then 134,
        /// for at most 1940. The total is capped by 8 percent of earned income over 2760, itself
        /// limited to 1940, and then reduced by 4 percent of net income over 35916.
        /// </summary>
        private double AlbertaFamilyTax(int numKids)
        {
            var result = 0d;
            var income = this.userIncome.Line101 + GetValue(this.engMgr.DataCache.UserInfo, FI.M(11108));
            double netInco = GetValue(this.engMgr.DataCache.UserNetIncome, FI.M(10851)) + GetValue(this.engMgr.DataCache.UserInfo, FI.M(11108));
            if (numKids > 0) result = result + 736;
            if (numKids > 1) result = result + 669;
            if (numKids > 2) result = result + 401;
            if (numKids > 3) result = result + 134;
            var basic = Sub(income, 2760) * 0.08;
            if (basic > 1940) basic = 1940;
            // For example, 2 children give 1405. An income of 12760, with 10000 over the floor,
            // gives a basic of 800, so the result is cut to 800.
            if (result > basic) result = basic;
            var line33Calc = Sub(netInco, 35916) * 0.04;
            return Sub(result, line33Calc);
        }

        /// <summary>
        /// Returns zero unless income is over 10000 and net income is under 21480. Otherwise each
        /// child beyond two adds 2.75 a month, so 4 children give 66 a year.
        /// </summary>
        private double MaintenanceBenefit(int numKids)
        {
            var result = 0d;
            var income = this.userIncome.Line101 + GetValue(this.engMgr.DataCache.UserInfo, FI.M(11108));
            double netInco = GetValue(this.engMgr.DataCache.UserNetIncome, FI.M(10851)) + GetValue(this.engMgr.DataCache.UserInfo, FI.M(11108));
            if (!(income > 10000) ||
                !(netInco < 21480)) return 0d;
            double dependentsAmt = 0d;
            if (numKids > 2) dependentsAmt = (numKids - 2) * 2.75 * 12;
            result = result + dependentsAmt;
            return result;
        }

        /// <summary>
        /// Writes a provincial amount into the column that the spouse's UpdateSummary reads as
        /// LROVS. One province code uses AlbertaFamilyTax and another uses MaintenanceBenefit. For
        /// any other province, nothing is written.
        /// </summary>
        private void CalculateVerticalResult(int numKids, int option)
        {
            var income = GetValue(this.engMgr.DataCache.UserNetIncome, FI.M(10851)) + GetValue(this.engMgr.DataCache.UserInfo, FI.M(11108));
            string province = ProvSymbol;
            if (province == FI.M(7018))
            {
                SetValue(FI.M(11139), FI.M(10793), AlbertaFamilyTax(numKids));
            }
            else if (province == FI.M(794))
            {
                SetValue(FI.M(11139), FI.M(10793), MaintenanceBenefit(numKids));
            }
        }

        /// <summary>
        /// Resolved lazily through SetLinkOption. It is still null when no spouse return is linked,
        /// so SPValue and other callers need a linked return.
        /// </summary>
        protected TaxEngineManager spouseEngMgr
        {
            get
            {
                if(_spouseEngMgr==null)
                {
                    SetLinkOption();
                }
                return this._spouseEngMgr;
            }
       }

        /// <summary>
        ///  define a function , notify the event handle that current return is coupling to the spouse's return
        /// </summary>
        private void LinkChangedCallback()
        {
            SetLinkOption();
        }

        /// <summary>
        /// update the calculation enginee manager for the linked return
        /// </summary>
        public void SetLinkOption()
        {
            // InitMarriedStatus runs first, so the married status is current before the link
            // fields change. A SpouseReturnId of -1 means no linked return.
            InitMarriedStatus();
            if (this.engMgr.SpouseReturnId != -1)
            {
                this.IsLinked = true;
                this._spouseEngMgr = this.engMgr.SpouseEngineMgr;
            }
            else
            {
                this.IsLinked = false;
                this._spouseEngMgr = null;
            }
        }

        /// <summary>
        /// Reads a value from the spouse's return through spouseEngMgr. It needs a linked spouse.
        /// </summary>
        protected double SPValue(string tab, string col)
        {
            return this.spouseEngMgr.GetValue(tab, col);
        }

        protected double SPValue(string tab, string col,int row)
        {
            return this.spouseEngMgr.GetValue(tab, col, row);
        }

        protected abstract void FixProvincialMed(int idx);

        /// <summary>
        /// Does nothing by default. Derived classes may override it.
        /// </summary>
        public virtual void ClaimProvincialCredits(bool claim)
        {
            return;
        }

        public abstract void ClaimCredits(bool claim);

        public abstract bool HandleProvincialTax(string tableName);

        public abstract void ProcessProvincialTax();

        /// <summary>
        /// The base version produces no output and returns an empty string.
        /// </summary>
        public override string ProcessForm()
        {
            return string.Empty;
        }

        public abstract void ClaimProvSpousalCredits(bool claim);

        /// <summary>
        /// Removes the column-change, end-loading and table-refresh handlers stored at
        /// construction, then marks the processor inactive.
        /// </summary>
        public void Deactivate()
        {
            engMgr.ProcessColumnChanged -= columnChangedHandler;
            TaxApplication.ProcessEndLoading -= endLoadingHandler;
            engMgr.ProcessTableRefresh -= tableRefreshHandler;
            this.isActive = false;
        }

        public bool SinChanged
        {
            set
            {
                this.sinChanged = value;
            }
            get
            {
                return this.sinChanged;
            }
        }

        /// <summary>
        /// Holds -1 until a caller sets it.
        /// </summary>
        public int OldSIN
        {
            get
            {
                return this.oldSin;
            }
            set
            {
                this.oldSin = value;
            }
        }

        /// <summary>
        /// True for a processor that has just been constructed, until a caller changes it.
        /// </summary>
        public bool NewReturn
        {
            set
            {
                this.newReturn = value;
            }
            get
            {
                return this.newReturn;
            }
        }

        #region BC and ON Line specific - 5860

        public abstract double Line5860 {get; set; }
        public abstract double Line5860Max { get; }

        protected abstract double T1206LineCol2 { get; }
        protected abstract double T1206LineCol3 { set; }
        protected abstract double T1206LineCol4 { get; }
        protected abstract double T1206LineCol5 { get; }
        protected abstract double T1206LineCol6 { get; }
        protected abstract double T1206LineCol7 { get; }


        /// <summary>
        /// By default the column and row are ignored and the call is passed to the single-argument
        /// overload that each province implements.
        /// </summary>
        public virtual bool HandleProvincialTax(string tableName, string colName, int row)
        {
            return HandleProvincialTax(tableName);
        }

        #endregion

        /// <summary>
        /// Zeroes Line432, the same line the constructor zeroes for most provinces. Overrides can
        /// clear more fields.
        /// </summary>
        public virtual void ClearInputFields()
        {
            userTaxResult.Line432 = 0;
        }
    }
}
