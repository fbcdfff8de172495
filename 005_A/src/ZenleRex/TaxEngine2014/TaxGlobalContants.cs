/*
 * Holds shared numeric amounts and name constants for the tax engine, plus a lookup that tells
 * whether a table name is in a fixed set. The amounts are public static fields rather than
 * constants, so any code may reassign them and every later reader sees the new value.
 * IsMultiRowTable builds its dictionary on the first call with a non-null name and answers every
 * later call from it. The string constants give callers one place to find the table, form and
 * field names they pass to the manager.
 */
using System.Collections.Generic;
using A;
namespace ZenleRex.TaxEngine2014
{
    public class TaxGlobalContants
    {
        /// <summary>
        /// These are adoption expense ceilings, one per name suffix; several suffixes share the
        /// same amount.
        /// </summary>
        public static double AdoptionExpFedMax = 15000.0;

        public static double AdoptionExpABMax = 12165.0;
        public static double AdoptionExpMBMax = 10000.0;
        public static double AdoptionExpONMax = 11797.0;
        public static double AdoptionExpBCMax = 15000.0;
        public static double AdoptionExpNLMax = 11576.0;
        public static double AdoptionExpYTMax = 15000.0;
        public static double AdoptionExpQCMax = 10000.0;

        /// <summary>
        /// Three medical expense amounts go under the Att, Van and Mov names, and the ON-named set
        /// below holds its own separate values.
        /// </summary>
        public static double MedicalExpAtt = 10000.0;
        public static double MedicalExpVan = 5000.0;
        public static double MedicalExpMov = 2000.0;

        public static double MedicalExpONAtt = 13372.0;
        public static double MedicalExpONVan = 6686.0;
        public static double MedicalExpONMov = 2674.0;

        /// <summary>
        /// Stays null until the first IsMultiRowTable call with a non-null name.
        /// </summary>
        private static Dictionary<string, int> _multirowtables;
        public static bool IsMultiRowTable(string tableName)
        {
            // A null name returns false without building the dictionary.
            if (tableName != null)
            {
                if (_multirowtables == null)
                {
                    // The capacity of 27 matches the 27 entries, and every entry maps to 0. The
                    // initializer calls Add, so a repeated name would throw on first use.
                    _multirowtables = new Dictionary<string, int>(27)
                    {
                        { FI.M(1068), 0 },
                        { FI.M(3671), 0 },
                        { FI.M(3961), 0 },
                        { FI.M(26395), 0 },
                        { FI.M(4459), 0 },
                        { FI.M(12867), 0 },
                        { FI.M(7275), 0 },
                        { FI.M(5299), 0 },
                        { FI.M(4066), 0 },
                        { FI.M(4405), 0 },
                        { FI.M(4018), 0 },
                        { FI.M(4122), 0 },
                        { FI.M(4350), 0 },
                        { FI.M(5412), 0 },
                        { FI.M(12504), 0 },
                        { FI.M(40), 0 },
                        { FI.M(13817), 0 },
                        { FI.M(26240), 0 },
                        { FI.M(1111), 0 },
                        { FI.M(3442), 0 },
                        { FI.M(19807), 0 },
                        { FI.M(4907), 0 },
                        { FI.M(22145), 0 },
                        { FI.M(70), 0 },
                        { FI.M(26281), 0 },
                        { FI.M(25428), 0 },
                        { FI.M(18934), 0 }
                    };
                }

                int romu;
                // Because every stored value is 0, membership alone decides the answer. Keys use
                // the default string comparer, so matching is exact and case-sensitive.
                if (_multirowtables.TryGetValue(tableName, out romu) && romu == 0)
                {
                    return true;
                }
            }
            return false;
        }
    
        /// <summary>
        /// Table, form and field names the provincial processors read through the manager.
        /// </summary>
        public const string Claim_Agedparent = "Claim_Agedparent";
        /// <summary>
        /// Being const, each value is copied into calling code at compile time, so changing one
        /// means rebuilding its callers. The same column text can belong to more than one table, as
        /// FIELD_RC336XX and FIELD_RC337XX both hold XX, so a field constant identifies a column
        /// only when paired with a table constant.
        /// </summary>
        public const string FIELD_BLINDDISABLE = "BLINDDISABLE";
        public const string FIELD_FS5LINE8 = "Line8";
        public const string FIELD_ONBENL6100 = "L6100";
        public const string FIELD_ONBENL6102 = "L6102";
        public const string FIELD_ONBENL6103_1 = "L6103_1";
        public const string FIELD_ONBENL6103_2 = "L6103_2";
        public const string FIELD_ONBENL6108 = "L6108";
        public const string FIELD_ONBENL6110_2 = "L6110_2";
        public const string FIELD_ONBENL6112_3 = "L6112_3";
        public const string FIELD_ONBENL6114 = "L6114";
        public const string FIELD_ONBENL6126 = "L6126";
        public const string FIELD_ONBENL6126_2 = "L6126_2";
        public const string FIELD_ONBENL6128 = "L6128";
        public const string FIELD_ONS11LC89937_642 = "LC89937_642";
        public const string FIELD_ONS11LINE16 = "Line16";
        public const string FIELD_ONS11LINE6_S = "Line6_S";
        public const string FIELD_ONS11LINE7_S = "Line7_S";
        public const string FIELD_ONS11LINE8_S = "Line8_S";
        public const string FIELD_ONS11LW5537_0 = "LW5537_0";
        public const string FIELD_ONS11LW5537_2 = "LW5537_2";
        public const string FIELD_ONS11L_5537_2 = "L_5537_2";
        public const string FIELD_ONS11PROPW5 = "PROPW5";
        public const string FIELD_ONS2L2 = "L2";
        public const string FIELD_ONSPONEF = "ONEF";
        public const string FIELD_ONSPONEN = "ONEN";
        public const string FIELD_ONSPONTV = "ONTV";
        public const string FIELD_ONTR30 = "Box30";
        public const string FIELD_ONTRYEAR = "Year";
        public const string FIELD_OSMEDAA = "AA";
        public const string FIELD_OSMEDL3 = "L3";
        public const string FIELD_OSMEDMED271 = "MED271";
        public const string FIELD_OSMEDO243 = "O243";
        public const string FIELD_OSMEDO245 = "O245";
        public const string FIELD_P428DD442 = "DD442";
        public const string FIELD_P428DD461 = "DD461";
        public const string FIELD_P428DD480 = "DD480";
        public const string FIELD_P428LINE1 = "Line1";
        public const string FIELD_P428LINE18 = "Line18";
        public const string FIELD_P428LINE39 = "Line39";
        public const string FIELD_P428LINE4 = "Line4";
        public const string FIELD_P428LINE68 = "Line68";
        public const string FIELD_P428LINE69 = "Line69";
        public const string FIELD_P428LINE74 = "Line74";
        public const string FIELD_P428L_5847_2 = "L_5847_2";
        public const string FIELD_PS2DISMINOR = "DISMINOR";
        public const string FIELD_PS2LINE7 = "Line7";
        public const string FIELD_RC269LINE448 = "Line448";
        public const string FIELD_RC336XX = "XX";
        /// <summary>
        /// This holds the same text as FIELD_RC336XX, so the two are indistinguishable in any
        /// comparison.
        /// </summary>
        public const string FIELD_RC337XX = "XX";
        public const string FIELD_S11LINE4672 = "Line4672";
        public const string FIELD_S1BB186 = "BB186";
        public const string FIELD_S1BC186 = "BC186";
        public const string FIELD_S1LINE303_1 = "Line303_1";
        public const string FIELD_S1LINE303_2 = "Line303_2";
        public const string FIELD_S1LINE303_3 = "Line303_3";
        public const string FIELD_S1LINE303_4 = "Line303_4";
        public const string FIELD_S1LINE530 = "Line530";
        public const string FIELD_T2209line422 = "Line422";
        public const string FIELD_T4A_EXM = "EXM";
        public const string FIELD_T4A_EXM1 = "EXM1";
        public const string FIELD_USERS13LINE260 = "Line260";
        /// <summary>
        /// FORM_ONBEN holds the same text as TABLE_ONBEN.
        /// </summary>
        public const string FORM_ONBEN = "ONBEN";
        public const string IS_DVA = "IS_DVA";
        public const string NS_Line_5838 = "NS_Line_5838";
        public const string TABLE_ONBEN = "ONBEN";
        public const string TABLE_ONS11 = "ONS11";
        public const string TABLE_ONSP = "ONSP";
        public const string TABLE_OSMED = "OSMED";
        public const string TABLE_P1 = "P1";
        public const string TABLE_P2PROV = "P2PROV";
        public const string TABLE_P428 = "P428";
        /// <summary>
        /// TABLE_RC310 and TBL_S2 both name the UserTaxableIncome table, and TABLE_S11 and TBL_S11
        /// both hold S11. Either name of each pair therefore reaches the same table.
        /// </summary>
        public const string TABLE_RC310 = "UserTaxableIncome";
        public const string TABLE_S11 = "S11";
        public const string TABLE_USERINFO = "UserInfo";
        public const string TBL_PS1 = "PS1";
        public const string TBL_PS11 = "PS11";
        public const string TBL_PS2 = "PS2";
        public const string TBL_S11 = "S11";
        public const string TBL_S2 = "UserTaxableIncome";
    }
}
