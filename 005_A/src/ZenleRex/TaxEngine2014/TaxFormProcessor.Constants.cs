namespace ZenleRex.TaxEngine2014
{
    public abstract partial class TaxFormProcessor
    {
        /// <summary>
        /// Table, column and option names the netfile warnings read. They are hidden strings of the
        /// engine, so each stands as the stable token FI.M gives for
        /// its number; they are const because GetNetfileWarnings switches on them. OPT_DEP_GC_18 has
        /// no number and stands as its own name.
        /// </summary>
        protected static class US
        {
            public const string OPT_DEP_BROTER = "S5789";
            public const string OPT_DEP_BROTHER_18 = "S5796";
            public const string OPT_DEP_CHILD = "S5761";
            public const string OPT_DEP_CHILD_18_21 = "S5778";
            public const string OPT_DEP_GC = "S5857";
            public const string OPT_DEP_GC_18 = "OPT_DEP_GC_18";
            public const string OPT_DEP_ONLY_FAMILY_GC = "S5874";
            public const string OPT_DEP_SISTER = "S5805";
            public const string OPT_DEP_SISTER_18 = "S5832";
            public const string OPT_ON = "S1097";
            public const string OPT_Y = "S390";
            public const string TBL_DEPEND = "S3442";
            public const string TBL_HEADER = "S799";
            public const string TBL_NETINCOME = "S5609";
            public const string TBL_OTHERINCDEDU = "S4066";
            public const string TBL_OTHER_INCOME = "S5702";
            public const string TBL_QUESTN = "S5351";
            public const string TBL_S7 = "S5099";
            public const string TBL_SUMMARY = "exp0";
            public const string TBL_T1032 = "L272";
            public const string TBL_T1M = "S5908";
            public const string TBL_T2200 = "L7_PENSION_INCOME";
            public const string TBL_T2202 = "S5959";
            public const string TBL_T3_SLIP = "S4122";
            public const string TBL_T4A_SLIP = "S4907";
            public const string TBL_T4_SLIP = "S4585";
            public const string TBL_T5_SLIP = "S1068";
            public const string TBL_USER_FEDERALTAX = "S5959";
            public const string TBL_USER_INCOME = "S5351";
            public const string TBL_USER_INFO = "S4630";

            public static class ROW_DEPEND
            {
                public const string COL_CATEGORY = "L9926";
                public const string COL_DOB = "L9927";
            }

            public static class ROW_HEADER
            {
                public const string COL_POSTAL_CODE = "S3047";
            }

            public static class ROW_NETFILE
            {
                public const string COL_L488 = "S3840";
                public const string COL_L5351 = "S5549";
                public const string COL_L5424 = "S5924";
            }

            public static class ROW_NETINCOME
            {
                public const string COL_LINE_214 = "S5636";
                public const string COL_LINE_232 = "S5651";
                public const string COL_LINE_235 = "S5560";
            }

            public static class ROW_OTHERINCDEDU
            {
                public const string COL_CODE = "S4500";
                public const string COL_UNDER60 = "S4087";
            }

            public static class ROW_OTHER_INCOME
            {
                public const string COL_AMOUNT = "S4422";
                public const string COL_CODE = "S3658";
            }

            public static class ROW_QUESTN
            {
                public const string COL_Q_INCARCERATION = "S5380";
            }

            public static class ROW_S7
            {
                public const string COL_LINE_565_APPREN = "S4037";
                public const string COL_RECORD_OF_EMPLOYMENT = "S5090";
            }

            public static class ROW_SUMMARY
            {
                public const string COL_TYPE = "S3989";
            }

            public static class ROW_T1032
            {
                public const string COL_LINE_15_SPOUSE_AMOUNT = "L6802";
                public const string COL_LINE_22_SHARED_AMT = "L4800";
                public const string COL_RELATION_STYLE = "S5129";
                public const string COL_SHARE = "S4288";
            }

            public static class ROW_T1M
            {
                public const string COL_LINE_2_REMS_TAX = "S4500";
                public const string COL_LINE_3_ELIG_LOSS = "S4650";
                public const string COL_LINE_9_EI_ON_REMS = "S4513";
            }

            public static class ROW_T2200
            {
                public const string COL_DESCRIPTION = "S4037";
                public const string COL_STUDY_AREA = "S4546";
            }

            public static class ROW_T2202
            {
                public const string COL_TUITION_EXEMPTION = "S4709";
            }

            public static class ROW_T3_SLIP
            {
                public const string COL_BOX_23_CAP_COL = "S3976";
                public const string COL_BOX_42_CAP_GAINS_ELIG = "S5895";
            }

            public static class ROW_T4A_SLIP
            {
                public const string COL_PENSION_BOX_16 = "S4925";
                public const string COL_PREMIUM_BOX_50 = "S4914";
            }

            public static class ROW_T4_SLIP
            {
                public const string COL_OTHER_TAXABLE = "S5939";
                public const string COL_PENSION_INC = "S5730";
                public const string COL_STATE_PROV_CODE_IGNORED = "S5717";
            }

            public static class ROW_T5_SLIP
            {
                public const string COL_AMOUNT = "S4422";
                public const string COL_CODE = "S4685";
                public const string COL_CPP_EXEMPTION = "S5981";
                public const string COL_EI_EXEMPTION = "S4000";
                public const string COL_PROV_CODE = "S5166";
                public const string COL_TAX_PAID = "S5968";
            }

            public static class ROW_UI
            {
                public const string COL_INCARCERATION = "S5915";
            }

            public static class ROW_USER_FEDERALTAX
            {
                public const string COL_LINE_364 = "S3976";
            }

            public static class ROW_USER_INCOME
            {
                public const string COL_LINE_113 = "S5567";
                public const string COL_LINE_114 = "S5574";
                public const string COL_LINE_115 = "S5581";
                public const string COL_LINE_117 = "S5687";
                public const string COL_LINE_119 = "S5588";
                public const string COL_LINE_126 = "S5595";
                public const string COL_LINE_129 = "S5602";
                public const string COL_MED_EXPENSES = "S4000";
                public const string COL_TUITION_EXEMPTION = "S4709";
            }

            public static class ROW_USER_INFO
            {
                public const string COL_MONTH_ON_ASSIST = "S5952";
            }
        }

        /// <summary>
        /// Province codes and slip column names the netfile validation reads (the
        /// names here do not always match the values). Hidden strings, each standing as the FI.M token of its number.
        /// </summary>
        protected static class M
        {
            public const string AB = "S1097";
            public const string MB = "S4994";
            public const string NB = "S330";
            public const string NU = "S4989";
            public const string ON = "S4984";
            public const string QC = "S4857";
            public const string SK = "S794";
            public const string STRING = "S4215";
            public const string Line1015 = "S4000";
            public const string Line1016 = "S4013";
            public const string Line1020 = "S5184";
            public const string Line1080 = "S5238";
            public const string Line1082 = "S5207";
            public const string Line24 = "S4037";
            public const string Line25 = "S4050";
            public const string Line26 = "L50100";
            public const string Line29 = "S3623";
            public const string Line3011 = "S3671";
            public const string Line38 = "S5212";
            public const string Line44 = "S5243";
            public const string Line46 = "S5238";
            public const string Line4685 = "S4685";
            public const string Line486_US = "S5166";
            public const string Line487_US = "S5179";
            public const string Line488_US = "S5189";
            public const string Line489_US = "S5202";
            public const string Line490_US = "S5212";
            public const string Line491_US = "L50100";
            public const string Line6000 = "S3623";
        }

        /// <summary>
        /// Form, table and line names of the T5013/T776 family (each numbered
        /// one stands as the FI.M token of its number). The T776 and T1163 names are the table and
        /// columns their readable processors write (T776P1 net L9946 and gross L8299; T1163P1 net
        /// after the farm-loss limit L9946_1 and gross L9959). The names below the numbered ones
        /// have no number and stand as their own names.
        /// </summary>
        public const string T1ROOT = "T1163P1";
        public const string T1546SFORM = "T776P1";
        public const string T1546RPFORM = "S55";
        public const string T2125FORM = "S11938";
        public const string LINE126 = "L9946";
        public const string LINE141 = "L9946_1";
        public const string LINE141_1 = "S11968";
        public const string LINE160 = "L8299";
        public const string LINE168 = "L9959";
        public const string YES = "S5666";
        public const string NO = "S366";
        public const string ZERO = "S100";
        public const string FALSE = "FALSE";
        public const string PART1 = "PART1";
        public const string PART2 = "PART2";
        public const string PART3 = "PART3";
        public const string PART4 = "PART4";
        public const string T5013_8375 = "T5013_8375";
        public const string T5013_8659 = "T5013_8659";
        public const string T5013_9365 = "T5013_9365";

        /// <summary>Days in the tax year: 366 in a leap year, otherwise 365.</summary>
        public static int NumberOfDaysInYear
        {
            get { return System.DateTime.IsLeapYear(TaxEngineManager.TAX_YEAR) ? 366 : 365; }
        }
    }
}
