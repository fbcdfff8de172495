using System;
using System.Collections.Generic;

namespace ZenleRex.TaxEngine2014
{
    /// <summary>
    /// Message texts of the engine by MSGID, in the form language. The message tables are not part
    /// of the source: each message is its identifier, followed by the values it carries.
    /// </summary>
    public static class TaxEngineNLS
    {
        private static Dictionary<MSGID, string> messages;

        /// <summary>Builds the message table once; later calls keep it.</summary>
        public static void InitAllMessages()
        {
            if (messages != null) return;
            Dictionary<MSGID, string> table = new Dictionary<MSGID, string>();
            foreach (MSGID id in Enum.GetValues(typeof(MSGID)))
            {
                if (id != MSGID.LAST_DO_NOT_USE && !table.ContainsKey(id)) table.Add(id, id.ToString());
            }
            messages = table;
        }

        public static bool IsFrensh
        {
            get { return TaxApplication.taxFormLanguage == TaxFormLanguage.FRENCH; }
        }

        public static string ErrorMessage(MSGID id)
        {
            InitAllMessages();
            string text;
            return messages.TryGetValue(id, out text) ? text : id.ToString();
        }

        public static string ErrorMessage1(MSGID id, string arg1)
        {
            return ErrorMessage(id) + " " + arg1;
        }

        public static string ErrorMessage2(MSGID id, string arg1, string arg2)
        {
            return ErrorMessage(id) + " " + arg1 + " " + arg2;
        }

        public static string ErrorMessage3(MSGID id, string arg1, string arg2, string arg3)
        {
            return ErrorMessage(id) + " " + arg1 + " " + arg2 + " " + arg3;
        }
    }
}
