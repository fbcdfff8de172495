namespace ZenleRex.TaxEngine2014
{
    /// <summary>
    /// A question the NETFILE wizard asks before filing: its text and the field the answer is
    /// written to, with either a number (Val) or a text (StrVal, Val -1) to write.
    /// </summary>
    public class NetfilePrompt
    {
        public static byte NetfilePromptInfoId = 1;

        public string Prompt;
        public string TabName;
        public string ColName;
        public int Val;
        public string StrVal;
        /// <summary>Non-zero for a prompt that only informs and writes nothing.</summary>
        public byte InfoId;
        public string Info;

        public NetfilePrompt(string prompt, string tabName, string colName, int val, string info)
        {
            Prompt = prompt;
            TabName = tabName;
            ColName = colName;
            Val = val;
            StrVal = null;
            InfoId = 0;
            Info = info;
        }

        public NetfilePrompt(string prompt, string tabName, string colName, string strVal, string info)
        {
            Prompt = prompt;
            TabName = tabName;
            ColName = colName;
            Val = -1;
            StrVal = strVal;
            InfoId = 0;
            Info = info;
        }

        public NetfilePrompt(string prompt, byte infoId)
        {
            Prompt = prompt;
            InfoId = infoId;
        }
    }
}
