namespace ZenleRex.TaxEngine2014
{
    /// <summary>
    /// Table and column names of the rental (T776/TP-776) forms in the return data.
    /// </summary>
    public static class DbConstant
    {
        public const string INDEX_ID_STR = TaxEngineManager.ROW_COLUMN;
        public const string INDFORM_S = "INDFORM_S";
        public const string PART = "PART";
        public const string PARTERSHIP_GN_CRA = "PARTERSHIP_GN_CRA";
        public const string PARTERSHIP_N6 = "PARTERSHIP_N6";
        public const string PARTERSHIP_S6 = "PARTERSHIP_S6";
        public const string PARTERSHIP_SN = "PARTERSHIP_SN";
        public const string PIE_STR = "PIE_STR";
        public const string PIE_STR_CURRENT_SPOUSE = "PIE_STR_CURRENT_SPOUSE";
        public const string PIE_STR_CURRENT_SPOUSE_EX = "PIE_STR_CURRENT_SPOUSE_EX";
        public const string PIE_STR_C_FNAME = "PIE_STR_C_FNAME";
        public const string PIE_STR_LAST_NAME_SP = "PIE_STR_LAST_NAME_SP";
        public const string T5013_CLS50 = "T5013_CLS50";
        public const string T77615_52210 = "T77615_52210";
        public const string T776P1_B15400 = "T776P1_B15400";
        public const string T776P1_B15700 = "T776P1_B15700";
        public const string T776P1_B15900 = "T776P1_B15900";
        public const string T776P1_N15942_INDEX = "T776P1_N15942_INDEX";
        public const string T776P1_N15960_INDEX = "T776P1_N15960_INDEX";
        public const string T776P1_N51965_INDEX = "T776P1_N51965_INDEX";
        public const string T776P1_N52030_INDEX = "T776P1_N52030_INDEX";
        public const string T776P1_N52160_INDEX = "T776P1_N52160_INDEX";
        public const string T776P1_N52170_INDEX = "T776P1_N52170_INDEX";
        public const string T776P1_N52250_INDEX = "T776P1_N52250_INDEX";
        public const string T776P1_N52430_INDEX = "T776P1_N52430_INDEX";
        public const string T776P1_PERC_AMT = "T776P1_PERC_AMT";
        public const string T776P3 = "T776P3";
        public const string T776_FORM_SUPPORT = "T776_FORM_SUPPORT";
        public const string TP776P1 = "TP776P1";
        public const string TP776P2 = "TP776P2";
        public const string TP776_NAME = "TP776_NAME";
    }
}
