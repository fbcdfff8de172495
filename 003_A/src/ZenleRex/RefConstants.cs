// Stand-in for RefConstants, which TableViewer uses but the first commit does not hold: the keys of
// the tables and fields it names, and the codes and texts of its yes/no lists, in the plain form of
// the keys the viewer writes itself ("F1040 W2 Entry").
namespace ZenleRex {
    public static class RefConstants {
        public const string F1040SS_W2_ENTRY = "F1040SS W2 Entry";
        public const string F1040SE_W2_ENTRY = "F1040SE W2 Entry";
        public const string W2_TYPE_CODE = "W2 Type Code";
        public const string F1040_SCHED_8812_TABLE = "F1040 Sched 8812 Table";
        public const string F1040_SCHED_8812_TABLE_1 = "F1040 Sched 8812 Table 1";
        public const string F8829_DAY_TABLE_SC = "F8829 SC";
        public const string F8829_DAY_TABLE_TABLE = "Day Table";
        public const string F8958_REC_TABLE = "F8958 Rec Table";
        public const string F8958_PAY_DATE1 = "Pay Date 1";
        public const string F8958_PAY_DATE2 = "Pay Date 2";
        public const string F8958_PAY_DATE3 = "Pay Date 3";
        public const string F8958_PAY_DATE4 = "Pay Date 4";
        public const string F8958_PAY_DATE5 = "Pay Date 5";
        public const string F8958_PAY_DATE6 = "Pay Date 6";
        public const string F8958_PAYMENTS = "Payments";
        /// <summary>Stored codes of a data indicator (shorter than four characters) and their texts.</summary>
        public const string TXC_DATA_INDICATOR_YES = "Y";
        public const string TXC_DATA_INDICATOR_NO = "N";
        public const string TXC_DATA_INDICATOR_YES_DESC = "Y - Yes";
        public const string TXC_DATA_INDICATOR_NO_DESC = "N - No";
        public const string TXC_SUPPORT_YESNO_YES = "Yes";
        public const string TXC_SUPPORT_YESNO_NO = "No";
        public const string TXC_SUPPORT_YESNO_YES_DESC = "Yes";
        public const string TXC_SUPPORT_YESNO_NO_DESC = "No";
        public const string TXC_SUPPORT_YESNO_NA_DESC = "N/A";
        public const string I_NA = "N/A";
        public const string STR_MSG_TITLE_WARNING = "Warning";
    }
}
