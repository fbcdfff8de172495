namespace ZenleRex.TaxEngine2014
{
    /// <summary>
    /// Table, column, form and message names the recalculation steps of TaxProcessor read from classes that neither copy
    /// declares. Each value is the numbered hidden string the engine reads at that place; where there is no
    /// number the value is the name.
    /// </summary>
    public abstract partial class TaxProcessor
    {
        protected static class UserFederalTax
        {
            public static readonly string Line303Check = global::A.FI.M(12577);
            public static readonly string Line365 = global::A.FI.M(3810);
            public static readonly string Line365Check = global::A.FI.M(12600);
            public static readonly string Line370 = global::A.FI.M(3825);
            public static readonly string Line370Check = global::A.FI.M(12628);
            public static readonly string Line427Check = global::A.FI.M(12502);
        }

        protected static class UserInfo
        {
            public static readonly string DepartureDateD = global::A.FI.M(7583);
            public static readonly string EntryDateE = global::A.FI.M(3047);
            public static readonly string PreBankruptDate = "PreBankruptDate";
            public static readonly string L29a = "L29a";
            public static readonly string fname = "fname";
            public static readonly string lname = "lname";
        }

        protected static class UserNetIncome
        {
            public static readonly string Line236a = "Line236a";
        }

        protected static class UserSchedule2
        {
            public static readonly string L376_MonthsOut = global::A.FI.M(4958);
        }

        protected static class UserFedWorkSheet
        {
            public static readonly string Sch12EffortCheck = global::A.FI.M(12562);
        }

        protected static class FS5
        {
            public static readonly string L5109Check = global::A.FI.M(12547);
        }

        protected static class T691
        {
            public static readonly string Line6205_Federal = global::A.FI.M(12493);
            public static readonly string Line6590_Federal = global::A.FI.M(5560);
        }

        protected static class T1170
        {
            public static readonly string Line6416 = global::A.FI.M(12519);
            public static readonly string Line6422 = global::A.FI.M(4037);
        }

        protected static class T1206
        {
            public static readonly string Line6600_Federal = global::A.FI.M(4500);
        }

        protected static class RC310
        {
            public static readonly string Line3127 = global::A.FI.M(12536);
        }

        protected static class MessagingConstants
        {
            public static readonly string MessageSpouseInfoRecommended = global::A.FI.M(12619);
        }

        protected static class LINEAGE
        {
            public static readonly string UNTAXED_ELIGIBLE_PENSION = "true";
        }

        protected static class Constants
        {
            public static readonly string UserTab = global::A.FI.M(3422);
        }

        protected static class TaxFormKey
        {
            public static readonly string FORMT1206 = global::A.FI.M(14);
            public static readonly string FORMT691 = global::A.FI.M(4630);
        }

        /// <summary>Row of the "exp0" form processor each Quebec expense form uses.</summary>
        protected enum TaxForm
        {
            QC1006 = 0,
            QC2013_1 = 6,
            QC2013_2 = 0,
            QC2013_3 = 12
        }

        protected enum Enum_BlindCheck
        {
            Primary = 5
        }

        /// <summary>Numbered hidden strings read by number.</summary>
        private sealed class HiddenStrings
        {
            public string GetString(int n)
            {
                return global::A.FI.M(n);
            }
        }

        private readonly HiddenStrings rd = new HiddenStrings();
    }
}
