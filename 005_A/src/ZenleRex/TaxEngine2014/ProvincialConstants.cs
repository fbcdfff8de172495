namespace ZenleRex.TaxEngine2014
{
    // Table, column and option names the provincial processors read and write. A name the engine
    // reads as a numbered hidden string stands as the FI.M token of that number; the others
    // stand as their own name. They are const because the processors switch on them.
    public static class BCEfileProfile
    {
        public const string ProvNetfileBC = "S1213314";
    }

    public static class CommonGui_MB
    {
        public const string L11130_3 = "L11130_3";
        public const string L11300_3 = "L11300_3";
        public const string Netfile = "Netfile";
    }

    public static class MB1005Col
    {
        public const string L6087 = "L6087";
        public const string tableName = "MBT1005";
    }

    public static class P428ACol
    {
        public const string tableName = "S27086";
        public const string wkTableName = "S27101";
    }

    public static class P428Col
    {
        public const string Chk43 = "Chk43";
        public const string Chk54 = "Chk54";
        public const string L6870_L6846 = "L6870_L6846";
        public const string L6870_L6847 = "L6870_L6847";
        public const string Line1 = "Line1";
        public const string Line13_L5840 = "Line13_L5840";
        public const string Line17 = "Line17";
        public const string Line19_L5848 = "S7136";
        public const string Line20_L6846 = "Line20_L6846";
        public const string Line4_3 = "Line4_3";
        public const string tableName = "S27071";
        public const string wkTableName = "USERINFO";
    }

    public static class P479Col
    {
        public const string Chk1 = "Chk1";
        public const string Chk17 = "Chk17";
        public const string Chk18 = "Chk18";
        public const string Chk19 = "Chk19";
        public const string Chk2 = "Chk2";
        public const string Chk4 = "Chk4";
        public const string Line19 = "Line19";
        public const string tableName = "S27139";
        public const string wkTableName12 = "S27047";
    }

    public static class PS11Col
    {
        public const string Line34 = "Line34";
    }

    public static class PS2Col
    {
        public const string Line7 = "S7136";
    }

    public static class Prompt
    {
        public const string NetBNSQ = "NetBNSQ";
        public const string OTHER = "OTHER";
        public const string S_NA = "S_NA";
        public const string S_NO = "S_NO";
        public const string S_PROVON = "S_PROVON";
        public const string S_Y = "S_Y";
        public const string S_YES = "S_YES";
    }

    public static class RC262Col
    {
        public const string L5404_9 = "L5404_9";
        public const string L5405_1 = "L5405_1";
        public const string L5473_6 = "L5473_6";
    }

    public static class RC269Col
    {
        public const string Line370 = "S12977";
    }

    public static class T1206ProvCol
    {
        public const string L5404_3 = "L5404_3";
    }

    public static class USchedule9Col
    {
        public const string Line22N_13 = "Line22N_13";
        public const string Line22N_7 = "Line22N_7";
    }

    public static class UserFedWorkSheetCol
    {
        public const string Line11108 = "Line11108";
    }

    public static class UserFederalTaxCol
    {
        public const string Line317 = "Line317";
        public const string Line365 = "Line365";
    }

    public static class UserIncomeCol
    {
        public const string Line141_2 = "Line141_2";
    }

    public static class UserTaxableIncomeCol
    {
        public const string Line260 = "Line260";
    }

    public static class TaxTables
    {
        public const string NL_4WS = "NL_4WS";
        public const string P428Cache = "P428Cache";
        public const string PS428 = "PS428";
        public const string PS479 = "PS479";
        public const string T1 = "UserTaxableIncome";
        public const string T7801 = "T7801";
        public const string TT366 = "TT366";
        public const string sX701 = "sX701";
    }
}
