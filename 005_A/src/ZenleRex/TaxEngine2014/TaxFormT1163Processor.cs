/*
 * Computes, checks and exports a three-page farming income form held in the engine's data cache.
 * The constructor fetches the page rows at the base class's rowId. ProcessForm sums page 2 income
 * and page 3 expenses, runs the capital cost allowance step against the T1175 rows and a six-slot
 * class table, derives the net and adjusted income, and writes the results back onto page 1.
 * NetfileErrors validates the entered data, and both GenerateNetfileSFD and GenerateXMLNetfileSFD
 * rerun ProcessForm with engine notification turned off before emitting output. The static
 * ReturnFields table drives the per-line amounts and commodity codes in those three members, and
 * ClearForm blanks the three tables.
 */
using System;
using A;
using System.Data;
using System.Collections.Specialized;

namespace ZenleRex.TaxEngine2014
{
    /// <summary>
    /// Handles one instance of the form, chosen by the base class's rowId. It keeps the three page
    /// rows for that instance in fields and rereads the T1175 rows from the cache whenever it needs
    /// them.
    /// </summary>
    public class TaxFormT1163Processor : T5013ProcessorBase
    {
        /// <summary>
        /// Page 1 row: period dates, partner columns, contact fields and the final net income
        /// lines. The `as` cast leaves it null when the cached row is not a T1163P1Row, and
        /// ProcessForm then returns at once.
        /// </summary>
        private TaxDataRep.T1163P1Row page1Row;
        /// <summary>
        /// Page 2 row, read and written by ProcessForm for the income totals (L9950, LB, Gross) and
        /// used as the data row for every ReturnFields entry whose selector is FI.M(369).
        /// </summary>
        private TaxDataRep.T1163P2Row page2Row;
        /// <summary>
        /// Page 3 row, holding the expense totals and the LineA..LineJ and Result values written by
        /// CalculateAdjustedIncome. It is also the row used for ReturnFields entries selected by
        /// FI.M(372) and, in both generators, for any selector they do not match.
        /// </summary>
        private TaxDataRep.T1163P3Row page3Row;
        /// <summary>
        /// Table of 145 rows with three columns each. Column 0 is either a line code that starts
        /// with a digit or the name of a column that holds a commodity code. Column 1 names the
        /// column that holds the amount. Column 2 chooses which data row both names are read from.
        /// The static constructor fills it once and nothing writes to it afterwards.
        /// </summary>
        private static string[,] ReturnFields;
        /// <summary>
        /// Looks up the three page rows at the same rowId index in three different cache tables, so
        /// the pages of one form instance are matched only by position. An index out of range
        /// throws from the Rows indexer; a row of the wrong type gives null.
        /// </summary>
        public TaxFormT1163Processor(TaxEngineManager currentEngineMgr) : base(currentEngineMgr)
        {
            this.page1Row = this.engMgr.DataCache.T1163P1.Rows[this.rowId] as TaxDataRep.T1163P1Row;
            this.page2Row = this.engMgr.DataCache.T1163P2.Rows[this.rowId] as TaxDataRep.T1163P2Row;
            this.page3Row = this.engMgr.DataCache.T1163P3.Rows[this.rowId] as TaxDataRep.T1163P3Row;
            // Every new processor sets page 3's C21 to 575, replacing whatever value is stored
            // there, before any calculation runs.
            this.page3Row.C21 = 575;
        }

        /// <summary>
        /// Runs once, before the class is first used, and builds ReturnFields. By selector, rows
        /// 0–43 use FI.M(369), rows 44–125 and 136–137 use FI.M(372), rows 126–135 use FI.M(366),
        /// and rows 138–144 use FI.M(1211520). The loops elsewhere read the size through
        /// GetLength(0), so adding or removing a row only needs the array size and the assignments
        /// kept in step.
        /// </summary>
        static TaxFormT1163Processor()
        {
            // The first dimension sets how many entries every ReturnFields loop visits. The second
            // dimension must stay 3, because the code indexes columns 0, 1 and 2 directly.
            string[,] strs = new string[145, 3];
            // Row 0's key FI.M(1295849), like row 44's key FI.M(1295858), is left out of the XML
            // ReturnLine list by GenerateXMLNetfileSFD, but GenerateNetfileSFD still writes it as
            // a plain line.
            strs[0, 0] = FI.M(1295849);
            strs[0, 1] = FI.M(50144);
            strs[0, 2] = FI.M(369);
            // Rows 1–14 use the same key and amount names as rows 45–58. Because the selectors
            // differ, the same pair is read from page 2 here and from page 3 further down.
            strs[1, 0] = FI.M(49676);
            strs[1, 1] = FI.M(49910);
            strs[1, 2] = FI.M(369);
            strs[2, 0] = FI.M(49683);
            strs[2, 1] = FI.M(49917);
            strs[2, 2] = FI.M(369);
            strs[3, 0] = FI.M(49690);
            strs[3, 1] = FI.M(49924);
            strs[3, 2] = FI.M(369);
            strs[4, 0] = FI.M(49697);
            strs[4, 1] = FI.M(49931);
            strs[4, 2] = FI.M(369);
            strs[5, 0] = FI.M(49704);
            strs[5, 1] = FI.M(49938);
            strs[5, 2] = FI.M(369);
            strs[6, 0] = FI.M(49711);
            strs[6, 1] = FI.M(49945);
            strs[6, 2] = FI.M(369);
            strs[7, 0] = FI.M(49718);
            strs[7, 1] = FI.M(49952);
            strs[7, 2] = FI.M(369);
            strs[8, 0] = FI.M(49725);
            strs[8, 1] = FI.M(49959);
            strs[8, 2] = FI.M(369);
            strs[9, 0] = FI.M(49732);
            strs[9, 1] = FI.M(49966);
            strs[9, 2] = FI.M(369);
            strs[10, 0] = FI.M(49739);
            strs[10, 1] = FI.M(49973);
            strs[10, 2] = FI.M(369);
            strs[11, 0] = FI.M(49748);
            strs[11, 1] = FI.M(49982);
            strs[11, 2] = FI.M(369);
            strs[12, 0] = FI.M(49757);
            strs[12, 1] = FI.M(49991);
            strs[12, 2] = FI.M(369);
            strs[13, 0] = FI.M(49766);
            strs[13, 1] = FI.M(50000);
            strs[13, 2] = FI.M(369);
            strs[14, 0] = FI.M(49775);
            strs[14, 1] = FI.M(50009);
            strs[14, 2] = FI.M(369);
            strs[15, 0] = FI.M(49784);
            strs[15, 1] = FI.M(50018);
            strs[15, 2] = FI.M(369);
            strs[16, 0] = FI.M(49793);
            strs[16, 1] = FI.M(50027);
            strs[16, 2] = FI.M(369);
            strs[17, 0] = FI.M(49802);
            strs[17, 1] = FI.M(50036);
            strs[17, 2] = FI.M(369);
            strs[18, 0] = FI.M(49811);
            strs[18, 1] = FI.M(50045);
            strs[18, 2] = FI.M(369);
            strs[19, 0] = FI.M(49820);
            strs[19, 1] = FI.M(50054);
            strs[19, 2] = FI.M(369);
            strs[20, 0] = FI.M(49829);
            strs[20, 1] = FI.M(50063);
            strs[20, 2] = FI.M(369);
            strs[21, 0] = FI.M(49838);
            strs[21, 1] = FI.M(50072);
            strs[21, 2] = FI.M(369);
            strs[22, 0] = FI.M(49847);
            strs[22, 1] = FI.M(50081);
            strs[22, 2] = FI.M(369);
            strs[23, 0] = FI.M(49856);
            strs[23, 1] = FI.M(50090);
            strs[23, 2] = FI.M(369);
            strs[24, 0] = FI.M(49865);
            strs[24, 1] = FI.M(50099);
            strs[24, 2] = FI.M(369);
            strs[25, 0] = FI.M(49874);
            strs[25, 1] = FI.M(50108);
            strs[25, 2] = FI.M(369);
            strs[26, 0] = FI.M(49883);
            strs[26, 1] = FI.M(50117);
            strs[26, 2] = FI.M(369);
            strs[27, 0] = FI.M(49892);
            strs[27, 1] = FI.M(50126);
            strs[27, 2] = FI.M(369);
            strs[28, 0] = FI.M(49901);
            strs[28, 1] = FI.M(50135);
            strs[28, 2] = FI.M(369);
            // Rows 29–41 take their keys from a run of FI.M ids that rise in steps of 9, each with
            // its own amount column on the page 2 row.
            strs[29, 0] = FI.M(1295867);
            strs[29, 1] = FI.M(50155);
            strs[29, 2] = FI.M(369);
            strs[30, 0] = FI.M(1295876);
            strs[30, 1] = FI.M(50166);
            strs[30, 2] = FI.M(369);
            strs[31, 0] = FI.M(1295885);
            strs[31, 1] = FI.M(50177);
            strs[31, 2] = FI.M(369);
            strs[32, 0] = FI.M(1295894);
            strs[32, 1] = FI.M(50188);
            strs[32, 2] = FI.M(369);
            strs[33, 0] = FI.M(1295903);
            strs[33, 1] = FI.M(50199);
            strs[33, 2] = FI.M(369);
            strs[34, 0] = FI.M(1295912);
            strs[34, 1] = FI.M(50210);
            strs[34, 2] = FI.M(369);
            strs[35, 0] = FI.M(1295921);
            strs[35, 1] = FI.M(50221);
            strs[35, 2] = FI.M(369);
            strs[36, 0] = FI.M(1295930);
            strs[36, 1] = FI.M(50232);
            strs[36, 2] = FI.M(369);
            strs[37, 0] = FI.M(1295939);
            strs[37, 1] = FI.M(50243);
            strs[37, 2] = FI.M(369);
            strs[38, 0] = FI.M(1295948);
            strs[38, 1] = FI.M(50254);
            strs[38, 2] = FI.M(369);
            strs[39, 0] = FI.M(1295957);
            strs[39, 1] = FI.M(50265);
            strs[39, 2] = FI.M(369);
            strs[40, 0] = FI.M(1295966);
            strs[40, 1] = FI.M(50276);
            strs[40, 2] = FI.M(369);
            strs[41, 0] = FI.M(1295975);
            strs[41, 1] = FI.M(50287);
            strs[41, 2] = FI.M(369);
            strs[42, 0] = FI.M(50331);
            strs[42, 1] = FI.M(50349);
            strs[42, 2] = FI.M(369);
            strs[43, 0] = FI.M(50340);
            strs[43, 1] = FI.M(50358);
            strs[43, 2] = FI.M(369);
            // From this row the selector switches to FI.M(372). In NetfileErrors and in both
            // generators, these entries read their columns from the page 3 row.
            strs[44, 0] = FI.M(1295858);
            strs[44, 1] = FI.M(50424);
            strs[44, 2] = FI.M(372);
            // Rows 45–58 repeat the key and amount names of rows 1–14 but with the page 3
            // selector, so a column with the same name on page 3 produces its own output line.
            strs[45, 0] = FI.M(49676);
            strs[45, 1] = FI.M(49910);
            strs[45, 2] = FI.M(372);
            strs[46, 0] = FI.M(49683);
            strs[46, 1] = FI.M(49917);
            strs[46, 2] = FI.M(372);
            strs[47, 0] = FI.M(49690);
            strs[47, 1] = FI.M(49924);
            strs[47, 2] = FI.M(372);
            strs[48, 0] = FI.M(49697);
            strs[48, 1] = FI.M(49931);
            strs[48, 2] = FI.M(372);
            strs[49, 0] = FI.M(49704);
            strs[49, 1] = FI.M(49938);
            strs[49, 2] = FI.M(372);
            strs[50, 0] = FI.M(49711);
            strs[50, 1] = FI.M(49945);
            strs[50, 2] = FI.M(372);
            strs[51, 0] = FI.M(49718);
            strs[51, 1] = FI.M(49952);
            strs[51, 2] = FI.M(372);
            strs[52, 0] = FI.M(49725);
            strs[52, 1] = FI.M(49959);
            strs[52, 2] = FI.M(372);
            strs[53, 0] = FI.M(49732);
            strs[53, 1] = FI.M(49966);
            strs[53, 2] = FI.M(372);
            strs[54, 0] = FI.M(49739);
            strs[54, 1] = FI.M(49973);
            strs[54, 2] = FI.M(372);
            strs[55, 0] = FI.M(49748);
            strs[55, 1] = FI.M(49982);
            strs[55, 2] = FI.M(372);
            strs[56, 0] = FI.M(49757);
            strs[56, 1] = FI.M(49991);
            strs[56, 2] = FI.M(372);
            strs[57, 0] = FI.M(49766);
            strs[57, 1] = FI.M(50000);
            strs[57, 2] = FI.M(372);
            strs[58, 0] = FI.M(49775);
            strs[58, 1] = FI.M(50009);
            strs[58, 2] = FI.M(372);
            strs[59, 0] = FI.M(1295984);
            strs[59, 1] = FI.M(50435);
            strs[59, 2] = FI.M(372);
            strs[60, 0] = FI.M(1295993);
            strs[60, 1] = FI.M(50446);
            strs[60, 2] = FI.M(372);
            strs[61, 0] = FI.M(1296002);
            strs[61, 1] = FI.M(50457);
            strs[61, 2] = FI.M(372);
            strs[62, 0] = FI.M(1296011);
            strs[62, 1] = FI.M(50468);
            strs[62, 2] = FI.M(372);
            strs[63, 0] = FI.M(1296020);
            strs[63, 1] = FI.M(50479);
            strs[63, 2] = FI.M(372);
            strs[64, 0] = FI.M(1296029);
            strs[64, 1] = FI.M(50501);
            strs[64, 2] = FI.M(372);
            strs[65, 0] = FI.M(1296038);
            strs[65, 1] = FI.M(50490);
            strs[65, 2] = FI.M(372);
            strs[66, 0] = FI.M(1296047);
            strs[66, 1] = FI.M(50512);
            strs[66, 2] = FI.M(372);
            strs[67, 0] = FI.M(1296056);
            strs[67, 1] = FI.M(50523);
            strs[67, 2] = FI.M(372);
            strs[68, 0] = FI.M(1296065);
            strs[68, 1] = FI.M(50534);
            strs[68, 2] = FI.M(372);
            strs[69, 0] = FI.M(1296074);
            strs[69, 1] = FI.M(50545);
            strs[69, 2] = FI.M(372);
            strs[70, 0] = FI.M(1296083);
            strs[70, 1] = FI.M(50556);
            strs[70, 2] = FI.M(372);
            strs[71, 0] = FI.M(1296092);
            strs[71, 1] = FI.M(50567);
            strs[71, 2] = FI.M(372);
            strs[72, 0] = FI.M(1296101);
            strs[72, 1] = FI.M(50578);
            strs[72, 2] = FI.M(372);
            strs[73, 0] = FI.M(50760);
            strs[73, 1] = FI.M(50931);
            strs[73, 2] = FI.M(372);
            strs[74, 0] = FI.M(50769);
            strs[74, 1] = FI.M(50931);
            strs[74, 2] = FI.M(372);
            strs[75, 0] = FI.M(50778);
            strs[75, 1] = FI.M(50949);
            strs[75, 2] = FI.M(372);
            strs[76, 0] = FI.M(50787);
            strs[76, 1] = FI.M(50958);
            strs[76, 2] = FI.M(372);
            strs[77, 0] = FI.M(50796);
            strs[77, 1] = FI.M(50967);
            strs[77, 2] = FI.M(372);
            strs[78, 0] = FI.M(50805);
            strs[78, 1] = FI.M(50976);
            strs[78, 2] = FI.M(372);
            strs[79, 0] = FI.M(50814);
            strs[79, 1] = FI.M(50985);
            strs[79, 2] = FI.M(372);
            strs[80, 0] = FI.M(50823);
            strs[80, 1] = FI.M(50994);
            strs[80, 2] = FI.M(372);
            strs[81, 0] = FI.M(50832);
            strs[81, 1] = FI.M(51003);
            strs[81, 2] = FI.M(372);
            strs[82, 0] = FI.M(50843);
            strs[82, 1] = FI.M(51014);
            strs[82, 2] = FI.M(372);
            strs[83, 0] = FI.M(50854);
            strs[83, 1] = FI.M(51025);
            strs[83, 2] = FI.M(372);
            strs[84, 0] = FI.M(50865);
            strs[84, 1] = FI.M(51036);
            strs[84, 2] = FI.M(372);
            strs[85, 0] = FI.M(50876);
            strs[85, 1] = FI.M(51047);
            strs[85, 2] = FI.M(372);
            strs[86, 0] = FI.M(50887);
            strs[86, 1] = FI.M(51058);
            strs[86, 2] = FI.M(372);
            strs[87, 0] = FI.M(50898);
            strs[87, 1] = FI.M(51069);
            strs[87, 2] = FI.M(372);
            strs[88, 0] = FI.M(50909);
            strs[88, 1] = FI.M(51080);
            strs[88, 2] = FI.M(372);
            strs[89, 0] = FI.M(50920);
            strs[89, 1] = FI.M(51091);
            strs[89, 2] = FI.M(372);
            strs[90, 0] = FI.M(1296110);
            strs[90, 1] = FI.M(51115);
            strs[90, 2] = FI.M(372);
            strs[91, 0] = FI.M(1296119);
            strs[91, 1] = FI.M(51126);
            strs[91, 2] = FI.M(372);
            strs[92, 0] = FI.M(1296128);
            strs[92, 1] = FI.M(51137);
            strs[92, 2] = FI.M(372);
            strs[93, 0] = FI.M(1296137);
            strs[93, 1] = FI.M(51148);
            strs[93, 2] = FI.M(372);
            strs[94, 0] = FI.M(1296146);
            strs[94, 1] = FI.M(51159);
            strs[94, 2] = FI.M(372);
            strs[95, 0] = FI.M(1296155);
            strs[95, 1] = FI.M(51170);
            strs[95, 2] = FI.M(372);
            strs[96, 0] = FI.M(1296164);
            strs[96, 1] = FI.M(51181);
            strs[96, 2] = FI.M(372);
            strs[97, 0] = FI.M(1296173);
            strs[97, 1] = FI.M(51192);
            strs[97, 2] = FI.M(372);
            strs[98, 0] = FI.M(1296182);
            strs[98, 1] = FI.M(51203);
            strs[98, 2] = FI.M(372);
            strs[99, 0] = FI.M(1296191);
            strs[99, 1] = FI.M(51214);
            strs[99, 2] = FI.M(372);
            strs[100, 0] = FI.M(1296200);
            strs[100, 1] = FI.M(51225);
            strs[100, 2] = FI.M(372);
            strs[101, 0] = FI.M(1296209);
            strs[101, 1] = FI.M(51236);
            strs[101, 2] = FI.M(372);
            strs[102, 0] = FI.M(1296218);
            strs[102, 1] = FI.M(51247);
            strs[102, 2] = FI.M(372);
            strs[103, 0] = FI.M(1296227);
            strs[103, 1] = FI.M(51258);
            strs[103, 2] = FI.M(372);
            strs[104, 0] = FI.M(1296236);
            strs[104, 1] = FI.M(51269);
            strs[104, 2] = FI.M(372);
            strs[105, 0] = FI.M(1296245);
            strs[105, 1] = FI.M(51280);
            strs[105, 2] = FI.M(372);
            strs[106, 0] = FI.M(1296254);
            strs[106, 1] = FI.M(51291);
            strs[106, 2] = FI.M(372);
            strs[107, 0] = FI.M(1296263);
            strs[107, 1] = FI.M(51302);
            strs[107, 2] = FI.M(372);
            strs[108, 0] = FI.M(1296272);
            strs[108, 1] = FI.M(51313);
            strs[108, 2] = FI.M(372);
            strs[109, 0] = FI.M(1296281);
            strs[109, 1] = FI.M(51324);
            strs[109, 2] = FI.M(372);
            strs[110, 0] = FI.M(1296290);
            strs[110, 1] = FI.M(51335);
            strs[110, 2] = FI.M(372);
            strs[111, 0] = FI.M(1296299);
            strs[111, 1] = FI.M(51346);
            strs[111, 2] = FI.M(372);
            strs[112, 0] = FI.M(1296308);
            strs[112, 1] = FI.M(51357);
            strs[112, 2] = FI.M(372);
            strs[113, 0] = FI.M(1296317);
            strs[113, 1] = FI.M(51368);
            strs[113, 2] = FI.M(372);
            strs[114, 0] = FI.M(1296326);
            strs[114, 1] = FI.M(51379);
            strs[114, 2] = FI.M(372);
            strs[115, 0] = FI.M(1296335);
            strs[115, 1] = FI.M(51390);
            strs[115, 2] = FI.M(372);
            strs[116, 0] = FI.M(1296344);
            strs[116, 1] = FI.M(51401);
            strs[116, 2] = FI.M(372);
            strs[117, 0] = FI.M(1296353);
            strs[117, 1] = FI.M(51412);
            strs[117, 2] = FI.M(372);
            strs[118, 0] = FI.M(51556);
            strs[118, 1] = FI.M(51644);
            strs[118, 2] = FI.M(372);
            strs[119, 0] = FI.M(51567);
            strs[119, 1] = FI.M(51655);
            strs[119, 2] = FI.M(372);
            strs[120, 0] = FI.M(51578);
            strs[120, 1] = FI.M(51655);
            strs[120, 2] = FI.M(372);
            strs[121, 0] = FI.M(51589);
            strs[121, 1] = FI.M(51677);
            strs[121, 2] = FI.M(372);
            strs[122, 0] = FI.M(51600);
            strs[122, 1] = FI.M(51688);
            strs[122, 2] = FI.M(372);
            strs[123, 0] = FI.M(51611);
            strs[123, 1] = FI.M(51699);
            strs[123, 2] = FI.M(372);
            strs[124, 0] = FI.M(51622);
            strs[124, 1] = FI.M(51710);
            strs[124, 2] = FI.M(372);
            strs[125, 0] = FI.M(51633);
            strs[125, 1] = FI.M(51721);
            strs[125, 2] = FI.M(372);
            // Rows 126–135 use selector FI.M(366), which both generators map to the page 1 row.
            // NetfileErrors has no branch for it and skips these rows.
            strs[126, 0] = FI.M(1296362);
            strs[126, 1] = FI.M(48892);
            strs[126, 2] = FI.M(366);
            strs[127, 0] = FI.M(1296371);
            strs[127, 1] = FI.M(48905);
            strs[127, 2] = FI.M(366);
            strs[128, 0] = FI.M(10727);
            strs[128, 1] = FI.M(48927);
            strs[128, 2] = FI.M(366);
            strs[129, 0] = FI.M(1296380);
            strs[129, 1] = FI.M(48959);
            strs[129, 2] = FI.M(366);
            strs[130, 0] = FI.M(1296389);
            strs[130, 1] = FI.M(48989);
            strs[130, 2] = FI.M(366);
            strs[131, 0] = FI.M(1296398);
            strs[131, 1] = FI.M(49000);
            strs[131, 2] = FI.M(366);
            strs[132, 0] = FI.M(10709);
            strs[132, 1] = FI.M(49040);
            strs[132, 2] = FI.M(366);
            strs[133, 0] = FI.M(1296407);
            strs[133, 1] = FI.M(49051);
            strs[133, 2] = FI.M(366);
            strs[134, 0] = FI.M(1296416);
            strs[134, 1] = FI.M(49075);
            strs[134, 2] = FI.M(366);
            strs[135, 0] = FI.M(10718);
            strs[135, 1] = FI.M(49101);
            strs[135, 2] = FI.M(366);
            // Rows 136 and 137 go back to the FI.M(372) selector after the page 1 block.
            strs[136, 0] = FI.M(6623);
            strs[136, 1] = FI.M(1126);
            strs[136, 2] = FI.M(372);
            strs[137, 0] = FI.M(6632);
            strs[137, 1] = FI.M(1152);
            strs[137, 2] = FI.M(372);
            // Rows 138–144 use selector FI.M(1211520). The generators map it to the T1175P2 row at
            // rowId, and NetfileErrors skips it.
            strs[138, 0] = FI.M(1296425);
            strs[138, 1] = FI.M(53741);
            strs[138, 2] = FI.M(1211520);
            strs[139, 0] = FI.M(1296434);
            strs[139, 1] = FI.M(53752);
            strs[139, 2] = FI.M(1211520);
            strs[140, 0] = FI.M(1296443);
            strs[140, 1] = FI.M(53763);
            strs[140, 2] = FI.M(1211520);
            strs[141, 0] = FI.M(1296452);
            strs[141, 1] = FI.M(53774);
            strs[141, 2] = FI.M(1211520);
            strs[142, 0] = FI.M(1296461);
            strs[142, 1] = FI.M(53785);
            strs[142, 2] = FI.M(1211520);
            strs[143, 0] = FI.M(1296470);
            strs[143, 1] = FI.M(53796);
            strs[143, 2] = FI.M(1211520);
            strs[144, 0] = FI.M(1296479);
            strs[144, 1] = FI.M(53807);
            strs[144, 2] = FI.M(1211520);
            // Assigned only after every cell is set, so no reader sees a partly filled table.
            ReturnFields = strs;
        }

        /// <summary>
        /// Maps a class number to a percentage rate by truncating it to an int in a switch. The
        /// three fractional classes are tested first with DblEqual, because truncation cannot tell
        /// them apart. For example, 43.2 would become 43 and return 30, but the earlier test
        /// returns 50. 10.1 and 43.1 are tested explicitly and return 30, which is also what their
        /// truncated values give.
        /// </summary>
        private double GetClassRate(double classNumber)
        {
            if (DblEqual(classNumber, 10.1) || DblEqual(classNumber, 43.1))
            {
                return 30;
            }
            if (DblEqual(classNumber, 43.2))
            {
                return 50;
            }
            // The cast truncates toward zero, so any value between whole numbers takes the rate of
            // its integer part. For example, 12.7 becomes 12 and returns 100.
            switch ((int)classNumber)
            {
                case 1:
                    return 4;
                case 2:
                case 4:
                    return 6;
                case 3:
                case 26:
                    return 5;
                case 5:
                case 6:
                    return 10;
                case 7:
                    return 15;
                case 8:
                    return 20;
                case 9:
                case 39:
                case 41:
                case 44:
                    return 25;
                case 10:
                case 28:
                case 38:
                case 40:
                case 43:
                case 46:
                    return 30;
                case 11:
                    return 35;
                case 12:
                case 13:
                case 14:
                case 23:
                case 25:
                case 27:
                case 34:
                    return 100;
                case 16:
                    return 40;
                case 17:
                    return 8;
                case 18:
                    return 60;
                case 20:
                    return 20;
                case 21:
                case 22:
                case 29:
                    return 50;
                case 30:
                    return 40;
                case 31:
                    return 5;
                case 32:
                    return 10;
                case 42:
                    return 12;
                case 33:
                case 37:
                    return 15;
                case 35:
                    return 7;
                case 45:
                    return 45;
                case 50:
                    return 55;
                // Unlisted numbers such as 15, 19, 24, 36, 47, 48 or 49, and also 0 and negative
                // values, give a rate of 0. The base times 0 then gives a zero allowance cap for
                // that slot.
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Adds the net addition amounts (A51–A54, B51, B52) of every T1175P2 entry whose class
        /// column equals classNumber exactly as a double. The sum goes into the class table column
        /// formed by appending index to FI.M(31548). For example, if A11 and B12 are both 8 with
        /// A51 = 1000 and B52 = 500, slot index gets 1500. CalculateCapitalCostAllowance fills the
        /// A and B net columns before it calls this method.
        /// </summary>
        private void SetClassAdditions(TaxDataRep.T1175P2Row row, double classNumber, int index)
        {
            double a = 0;
            if (row.A11 == classNumber)
            {
                a += row.A51;
            }
            if (row.A12 == classNumber)
            {
                a += row.A52;
            }
            if (row.A13 == classNumber)
            {
                a += row.A53;
            }
            if (row.A14 == classNumber)
            {
                a += row.A54;
            }
            if (row.B11 == classNumber)
            {
                a += row.B51;
            }
            if (row.B12 == classNumber)
            {
                a += row.B52;
            }

            // Always writes the sum, so a class with no matching entry gets 0 in its slot instead
            // of keeping an earlier value.
            SetValue(FI.M(26147), (FI.M(31548) + index), a);
        }

        /// <summary>
        /// Like SetClassAdditions, but adds the disposition nets C51, C52, D51 and D52 for entries
        /// whose C11, C12, D11 or D12 class equals classNumber. The result goes to column
        /// FI.M(64120) plus index, and a slot with no matching entry gets 0.
        /// </summary>
        private void SetClassDispositions(TaxDataRep.T1175P2Row row, double classNumber, int index)
        {
            double a = 0;
            if (row.C11 == classNumber)
            {
                a += row.C51;
            }
            if (row.C12 == classNumber)
            {
                a += row.C52;
            }
            if (row.D11 == classNumber)
            {
                a += row.D51;
            }
            if (row.D12 == classNumber)
            {
                a += row.D52;
            }

            SetValue(FI.M(26147), (FI.M(64120) + index), a);
        }

        /// <summary>
        /// Derives the capital cost allowance for up to six class slots held in row 0 of table
        /// FI.M(26147) and posts the totals to the T1175 rows and page 3. First it computes the
        /// entry nets that SetClassAdditions and SetClassDispositions read, then fills each
        /// recognised slot's additions, dispositions and rate. Next it works out each slot's
        /// balances and caps the claim, and finally it sums the claims into E9i. ProcessForm calls
        /// it before it uses L9896_1 and L9936.
        /// </summary>
        private void CalculateCapitalCostAllowance()
        {
            TaxDataRep.T1175P1Row t1175P1Row = this.engMgr.DataCache.T1175P1.Rows[this.rowId] as TaxDataRep.T1175P1Row;
            TaxDataRep.T1175P2Row tRowRep = this.engMgr.DataCache.T1175P2.Rows[this.rowId] as TaxDataRep.T1175P2Row;

            // Class numbers this method recognises. A slot holding any other nonzero number gets
            // no additions, dispositions or rate, so its rate column keeps whatever value it
            // already had.
            double[] m = new double[] {1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 10.1, 11, 12, 13, 14, 16, 17, 18, 20, 21, 22, 23, 25, 26, 27, 28, 29, 30, 31, 32, 33, 34, 35, 37, 38, 39, 40, 41, 42, 43, 43.1, 43.2, 44, 45, 46, 50 };
            // Each entry's net is Sub of its third column and its fourth column (A31 and A41
            // here). These nets must be set before the SetClass* calls below, which read them.
            tRowRep.A51 = Sub(tRowRep.A31, tRowRep.A41);
            tRowRep.A52 = Sub(tRowRep.A32, tRowRep.A42);
            tRowRep.A53 = Sub(tRowRep.A33, tRowRep.A43);
            tRowRep.A54 = Sub(tRowRep.A34, tRowRep.A44);
            // L9925, L9927, L9926 and L9928 are plain sums of the A, B, C and D group nets just
            // computed.
            tRowRep.L9925 = tRowRep.A51 + tRowRep.A52 + tRowRep.A53 + tRowRep.A54;
            tRowRep.B51 = Sub(tRowRep.B31, tRowRep.B41);
            tRowRep.B52 = Sub(tRowRep.B32, tRowRep.B42);
            tRowRep.L9927 = tRowRep.B51 + tRowRep.B52;
            tRowRep.C51 = Sub(tRowRep.C31, tRowRep.C41);
            tRowRep.C52 = Sub(tRowRep.C32, tRowRep.C42);
            tRowRep.L9926 = tRowRep.C51 + tRowRep.C52;
            tRowRep.D51 = Sub(tRowRep.D31, tRowRep.D41);
            tRowRep.D52 = Sub(tRowRep.D32, tRowRep.D42);
            tRowRep.L9928 = tRowRep.D51 + tRowRep.D52;
            // Marks which recognised classes have already been handled. A class number entered in
            // two slots is processed only in the lower slot. For example, if slots 2 and 5 both
            // hold 8, slot 5's additions, dispositions and rate columns are not written by this
            // loop.
            bool[] mCkients = new bool[m.Length];
            for (int i = 0; i < m.Length; i++)
            {
                mCkients[i] = false;
            }
            // Slots are numbered 1 to 6. The class number of slot i is read from the column formed
            // by appending i to FI.M(31538).
            for (int i = 1; i < 7; i++)
            {
                double value = GetValue(FI.M(26147), (FI.M(31538) + i));
                // Empty or zero slots are skipped. Zero is not in the recognised list anyway.
                if (Nzero(value))
                {
                    for (int i2 = 0; i2 < m.Length; i2++)
                    {
                        if (!mCkients[i2] && value == m[i2])
                        {
                            mCkients[i2] = true;
                            SetClassAdditions(tRowRep, value, i);
                            SetClassDispositions(tRowRep, value, i);
                            // Stores the percentage from GetClassRate in the slot's FI.M(64140)
                            // column. The base calculation below divides by 100 after multiplying
                            // by this rate.
                            SetValue(FI.M(26147), (FI.M(64140) + i), GetClassRate(value));
                        }
                    }
                }
            }
            // The table is fetched so that a lowered claim can be written straight into its row 0
            // instead of through SetValue. When FindTable returns null, no cap is applied.
            DataTable dataTable = this.engMgr.FindTable(FI.M(26147));
            for (int i = 1; i < 7; i++)
            {
                // Per slot: FI.M(64125) becomes the FI.M(31543) amount plus additions minus
                // dispositions. For example, 10000 + 4000 − 1000 gives 13000.
                double value = GetValue(FI.M(26147), (FI.M(31543) + i));
                double xValue = GetValue(FI.M(26147), (FI.M(31548) + i));
                double xKValue = GetValue(FI.M(26147), (FI.M(64120) + i));
                SetValue(FI.M(26147), (FI.M(64125) + i), ((value + xValue) - xKValue));
                // Half of Sub(additions, dispositions) goes into FI.M(64130) and is taken off,
                // through Sub, to form the base in FI.M(64135).
                double xTValue = Sub(xValue, xKValue);
                SetValue(FI.M(26147), (FI.M(64130) + i), xTValue / 2);
                SetValue(FI.M(26147), (FI.M(64135) + i), Sub(GetValue(FI.M(26147), (FI.M(64125) + i)), xTValue / 2));
                // The maximum claim is the base times the rate divided by 100. For example, a base
                // of 11500 at rate 20 gives 2300.
                double xBValue = GetValue(FI.M(26147), (FI.M(64135) + i)) * GetValue(FI.M(26147), (FI.M(64140) + i)) / 100;
                if (dataTable != null)
                {
                    // Can only lower the claim held in FI.M(64145). With a maximum of 2300, an
                    // entered claim of 3000 becomes 2300, while 2000 stays 2000.
                    if (xBValue < GetValue(FI.M(26147), (FI.M(64145) + i)))
                    {
                        dataTable.Rows[0][(FI.M(64145) + i)] = xBValue;
                    }
                }
                // The FI.M(52953) column receives FI.M(64125) minus the claim, read back after any
                // capping. In the example above that is 13000 − 2300 = 10700.
                SetValue(FI.M(26147), (FI.M(52953) + i), GetValue(FI.M(26147), (FI.M(64125) + i)) - GetValue(FI.M(26147), (FI.M(64145) + i)));
            }
            // E9i is the sum of the six capped claims, including slots that were not recognised,
            // which keep whatever claim they held.
            double X9Value = 0;
            for (int i = 1; i < 7; i++)
            {
                X9Value += GetValue(FI.M(26147), (FI.M(64145) + i));
            }
            t1175P1Row.E9i = X9Value;
            // Each P6x is a percentage of its P4x amount, for example 20000 × 25 / 100 = 5000. Pii
            // adds the two results.
            t1175P1Row.P61 = t1175P1Row.P41 * t1175P1Row.P51 / 100;
            t1175P1Row.P62 = t1175P1Row.P42 * t1175P1Row.P52 / 100;
            t1175P1Row.Pii = t1175P1Row.P61 + t1175P1Row.P62;
            // B_St adds eight B_ columns, and B_T then adds B_Bu on top of that subtotal.
            t1175P1Row.B_St = t1175P1Row.B_H + t1175P1Row.B_E + t1175P1Row.B_I + t1175P1Row.B_M + t1175P1Row.B_Mr + t1175P1Row.B_P + t1175P1Row.B_C + t1175P1Row.B_O;
            t1175P1Row.B_T = t1175P1Row.B_St + t1175P1Row.B_Bu;
            // Both page 3 results are cast to int, which truncates toward zero. For example,
            // 1234.99 becomes 1234. ProcessForm later adds L9896_2 to L9896_1 and sums L9936 into
            // TotalE.
            this.page3Row.L9936 = (int)Sub(t1175P1Row.Pii + t1175P1Row.E9i, t1175P1Row.B_C);
            this.page3Row.L9896_1 = (int)t1175P1Row.B_T;
        }

        /// <summary>
        /// Recomputes all derived page values in a fixed order: date field cleanup, income,
        /// expenses including the CCA step, net income and share, adjusted income, and the loss
        /// limit. It then calls SetFarmingFields. It returns FI.M(5666) both on the early exit and
        /// at the end, and the generators call it before reading any totals.
        /// </summary>
        public override string ProcessForm()
        {
            // Every later step dereferences all three page rows, so processing stops here if any
            // of them is missing.
            if (this.page1Row == null || this.page2Row == null || this.page3Row == null)
            {
                return (FI.M(5666));
            }
            // The four month and day fields are handled alike. A two-character value that does not
            // parse, or that parses above its limit (12 for months, 31 for days), clears the
            // matching property, and only the over-limit case reports an error. A single character
            // gets FI.M(100) put in front. Other lengths are left alone. For example, "13" is
            // reported and cleared, "ab" is cleared without a message, and "00" passes.
            string value = GetString(this.page1Row, FI.M(48766));
            if (value.Length == 2)
            {
                try
                {
                    // Int32.Parse throws on non-digit text, and the catch below turns that into a
                    // silent clear. Only the upper bound is tested, so a parsed value of 0 or
                    // below is kept.
                    int intValue = Int32.Parse(value);
                    if (intValue > 12)
                    {
                        this.engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.Min_To_Max, FI.M(366), FI.M(15091));
                        this.page1Row.FrmMon = string.Empty;
                    }
                }
                catch (Exception)
                {
                    this.page1Row.FrmMon = string.Empty;
                }
            }
            else if (value.Length == 1)
            {
                // The prefix is applied to the FrmMon property itself, not to the value read
                // through GetString.
                this.page1Row.FrmMon = (FI.M(100) + this.page1Row.FrmMon);
            }
            // Same handling for the day field, with 31 as the limit and FrmDay as the property
            // that is cleared or prefixed.
            value = GetString(this.page1Row, FI.M(48779));
            if (value.Length == 2)
            {
                try
                {
                    int intValue = Int32.Parse(value);
                    if (intValue > 31)
                    {
                        this.engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.Min_To_Max, FI.M(366), FI.M(1295153));
                        this.page1Row.FrmDay = string.Empty;
                    }
                }
                catch (Exception)
                {
                    this.page1Row.FrmDay = string.Empty;
                }
            }
            else if (value.Length == 1)
            {
                this.page1Row.FrmDay = (FI.M(100) + this.page1Row.FrmDay);
            }

            // Same handling for the end-of-period month: above 12 is reported and cleared,
            // non-numeric text is cleared, and a single character is prefixed.
            value = GetString(this.page1Row, FI.M(48805));
            if (value.Length == 2)
            {
                try
                {
                    int intValue = Int32.Parse(value);
                    if (intValue > 12)
                    {
                        this.engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.Min_To_Max, FI.M(366), FI.M(15091));
                        this.page1Row.ToMon = string.Empty;
                    }
                }
                catch (Exception)
                {
                    this.page1Row.ToMon = string.Empty;
                }
            }
            else if (value.Length == 1)
            {
                this.page1Row.ToMon = (FI.M(100) + this.page1Row.ToMon);
            }

            // Same handling for the end-of-period day, using the 31 limit and the ToDay property.
            value = GetString(this.page1Row, FI.M(48816));
            if (value.Length == 2)
            {
                try
                {
                    int intValue = Int32.Parse(value);
                    if (intValue > 31)
                    {
                        this.engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.Min_To_Max, FI.M(366), FI.M(1295153));
                        this.page1Row.ToDay = string.Empty;
                    }
                }
                catch (Exception)
                {
                    this.page1Row.ToDay = string.Empty;
                }
            }
            else if (value.Length == 1)
            {
                this.page1Row.ToDay = (FI.M(100) + this.page1Row.ToDay);
            }


            #region EY

            // li_temp is reused as a running integer total by each block below and is reset before
            // each new sum.
            int li_temp = 0;
            // The name joins two userInfo fields with FI.M(116) between them.
            this.page1Row.MyName = GetString(userInfo, FI.M(72174)) + FI.M(116) + GetString(userInfo, FI.M(72193));
            // Adds the 28 integer columns of table FI.M(26132) whose names are FI.M(20781)
            // followed by 1 to 28.
            for (int x = 1; x < 29; ++x)
            {
                li_temp += GetInt(FI.M(26132), (FI.M(20781) + x));
            }
            this.page2Row.L9950 = li_temp;
            // LB adds or32, or33 and fourteen more page 2 lines. Gross then adds the L9950 total
            // to that.
            li_temp = this.page2Row.or32;
            li_temp += this.page2Row.or33;
            this.page2Row.LB = li_temp + this.page2Row.L9540 + this.page2Row.L9544 + this.page2Row.L9574 +
                this.page2Row.L9575 + this.page2Row.L9601 + this.page2Row.L9605 + this.page2Row.L9607 +
                this.page2Row.L9610 + this.page2Row.L9611 + this.page2Row.L9612 + this.page2Row.L9613 +
                this.page2Row.L9614 + this.page2Row.L9600;
            // Gross, together with page 3's Total, decides whether the form has anything to file.
            // HasSFDRecords and both generators test these two values.
            this.page2Row.Gross = this.page2Row.L9950 + this.page2Row.LB;

            // The chained assignment gives both page 1's L9959 and the user's Line168 the gross
            // income.
            userIncome.Line168 = this.page1Row.L9959 = this.page2Row.Gross;

            #endregion

            #region K

            // L9960 adds the 14 integer columns of table FI.M(6608) whose names are FI.M(20781)
            // followed by 1 to 14.
            li_temp = 0;
            for (int x = 1; x < 15; ++x)
            {
                li_temp += GetInt(FI.M(6608), (FI.M(20781) + x));
            }
            this.page3Row.L9960 = li_temp;

            li_temp = 0;
            // Suffixes 2 through 17 cover 16 columns named from FI.M(1295158). Suffix 1 is not
            // included.
            for (int x = 2; x < 18; ++x)
            {
                li_temp += GetInt(FI.M(6608), (FI.M(1295158) + x));
            }
            this.page3Row.TotalD = li_temp + this.page3Row.L9661 + this.page3Row.L9662 + this.page3Row.L9663 +
                this.page3Row.L9665 + this.page3Row.L9713 + this.page3Row.L9714 + this.page3Row.L9764 +
                this.page3Row.L9799 + this.page3Row.L9801 + this.page3Row.L9802 + this.page3Row.L9815 +
                this.page3Row.L9836 + this.page3Row.L9953 + this.page3Row.L9822;

            // Must run before L9896 and TotalE are computed, because it sets L9896_1 and L9936,
            // which both of those read.
            this.CalculateCapitalCostAllowance();

            this.page3Row.L9896 = this.page3Row.L9896_1 + this.page3Row.L9896_2;

            li_temp = 0;
            // Eight more integer columns, suffixes 1 to 8 on FI.M(1295165), start the TotalE sum.
            for (int x = 1; x < 9; ++x)
            {
                li_temp += GetInt(FI.M(6608), (FI.M(1295165) + x));
            }
            this.page3Row.TotalE = li_temp + this.page3Row.L9760 + this.page3Row.L9765 + this.page3Row.L9792 +
                this.page3Row.L9795 + this.page3Row.L9796 + this.page3Row.L9798 + this.page3Row.L9804 +
                this.page3Row.L9805 + this.page3Row.L9807 + this.page3Row.L9808 + this.page3Row.L9809 +
                this.page3Row.L9810 + this.page3Row.L9811 + this.page3Row.L9816 + this.page3Row.L9819 +
                this.page3Row.L9820 + this.page3Row.L9821 + this.page3Row.L9823 + this.page3Row.L9824 +
                this.page3Row.L9825 + this.page3Row.L9826 + this.page3Row.L9827 + this.page3Row.L9829 +
                this.page3Row.L9935 + this.page3Row.L9936 + this.page3Row.L9937 + this.page3Row.L9938 +
                this.page3Row.L9896;

            // Total expenses combine the three page 3 groups. This value becomes page 1's L9968.
            this.page3Row.Total = this.page3Row.L9960 + this.page3Row.TotalD + this.page3Row.TotalE;
            #endregion

            #region Final

            this.page1Row.L9968 = this.page3Row.Total;

            // Net income goes into both L9969 and L9969_sub. For example, a gross of 50000 with
            // expenses of 32000 gives 18000.
            this.page1Row.L9969 = this.page1Row.L9969_sub =
                this.page1Row.L9959 - this.page1Row.L9968;

            // La is the net after subtracting L9940, plus L9941 and L9942.
            this.page1Row.L9940_sub = this.page1Row.L9969_sub - this.page1Row.L9940;

            this.page1Row.L9942_tot = this.page1Row.L9941 + this.page1Row.L9942;

            this.page1Row.La = this.page1Row.L9940_sub + this.page1Row.L9942_tot;

            // A YourPer of zero is treated as the full amount. Otherwise the share is truncated to
            // an int: La 18000 at 40 gives 7200, and La 18001 at 33.3 gives 5994.333, stored as
            // 5994.
            if (this.page1Row.YourPer == 0)
            {
                this.page1Row.Lb = 0;
                this.page1Row.L9944 = this.page1Row.La;
            }
            else
            {
                this.page1Row.Lb = (int)(this.page1Row.La * this.page1Row.YourPer / 100.0);
                this.page1Row.L9944 = this.page1Row.Lb;
            }

            // L99Tot adds L9934 to the share, and L9946 then adds L9974.
            this.page1Row.L99Tot = this.page1Row.L9944 + this.page1Row.L9934;

            this.page1Row.L9946 = this.page1Row.L99Tot + this.page1Row.L9974;

            // Fills page 3's LineF through Result from L9946. The following line copies Result,
            // truncated to an int, into L9946_1.
            this.CalculateAdjustedIncome(this.page1Row.L9946);

            this.page1Row.L9946_1 = (int)this.page3Row.Result;

            // When exactly one value in the pair is zero, the zero one is stored as 1 in its N
            // copy. For example, L9946 = 500 with L9959 = 0 gives L9959N = 1. In every other case
            // the N field copies the original value.
            if (Nzero(this.page1Row.L9946) && Zero(this.page1Row.L9959))
            {
                this.page1Row.L9959N = 1;
            }
            else
            {
                this.page1Row.L9959N = this.page1Row.L9959;
            }
            if (Zero(this.page1Row.L9946) && Nzero(this.page1Row.L9959))
            {
                this.page1Row.L9946N = 1;
            }
            else
            {
                this.page1Row.L9946N = this.page1Row.L9946;
            }
            if (Zero(this.page1Row.L9969) && Nzero(this.page1Row.L9959))
            {
                this.page1Row.L9969N = 1;
            }
            else
            {
                this.page1Row.L9969N = this.page1Row.L9969;
            }

            #endregion

            // Reset on every run so that a value left from an earlier loss does not survive once
            // the condition below no longer holds.
            this.page1Row.L9946_2 = 0;

            // Applies only to a negative L9946_1 when the FI.M(49114) box is checked. The loss is
            // capped at 32500, and Hald is 2500 plus half of what Sub leaves above 2500. For
            // example, a loss of 10000 gives Hald = 2500 + 3750 = 6250, taking Sub(10000, 2500) as
            // 7500, and L9946_1 becomes −6250. A loss of 40000 gives −17500.
            if (this.page1Row.L9946_1 < 0)
            {
                if (IsChecked(this.page1Row, FI.M(49114)))
                {
                    double tmpVal = -this.page1Row.L9946_1;

                    if (tmpVal > 32500)
                        tmpVal = 32500;

                    double Hald = 2500 + (Sub(tmpVal, 2500) * 0.5);

                    if (tmpVal > Hald)
                    {
                        this.page1Row.L9946_1 = (int)-Hald;

                    }
                    // Stores the negated L9946, which is the figure before CalculateAdjustedIncome
                    // and before this limit, not the limited L9946_1.
                    this.page1Row.L9946_2 = -this.page1Row.L9946;
                }
            }
            this.SetFarmingFields();
            return (FI.M(5666));
        }

        /// <summary>
        /// Fills page 3's adjusted income lines from income. LineG adds a proration of income when
        /// the period ends before the tax year's December 31 and the FI.M(51761) box is checked.
        /// Each date string joins three page 1 fields, and the 0-4, 4-2, 6-2 substrings are parsed
        /// as year, month and day. For example, a period ending September 30 that starts on or
        /// before January 1 gives 92 days over NumberOfDaysInYear. With 365 days and an income of
        /// 36500, LineG is about 9200, depending on how DolMultiply rounds.
        /// </summary>
        private void CalculateAdjustedIncome(double income)
        {
            string fiscalStart = (GetString(this.page1Row, FI.M(48751)) + GetString(this.page1Row, FI.M(48766)) + GetString(this.page1Row, FI.M(48779)));
            string fiscalEnd = (GetString(this.page1Row, FI.M(48792)) + GetString(this.page1Row, FI.M(48805)) + GetString(this.page1Row, FI.M(48816)));
            // LineG starts at 0 so that it stays 0 on every path that does no proration, including
            // a date that fails to parse.
            this.page3Row.LineG = 0;
            this.page3Row.LineF = income;
            // BN is updated only when BN1, BN2 and BN3 are all non-null. Otherwise it keeps its
            // stored value.
            if ((!this.page1Row.IsBN1Null()))
            {
                if ((!this.page1Row.IsBN2Null()))
                {
                    if ((!this.page1Row.IsBN3Null()))
                    {
                        this.page3Row.BN = this.page1Row.BN1 + this.page1Row.BN2 + this.page1Row.BN3;
                    }
                }
            }
            // Both dates must be exactly eight characters. Shorter values, for example when a
            // month or day field was cleared by ProcessForm, skip the proration and set LineI to
            // 0.
            if (fiscalStart.Length == 8 && fiscalEnd.Length == 8 && IsChecked(this.page3Row, FI.M(51761)))
            {
                int firstYear = -1;
                int firstMonth = -1;
                int firstDay = -1;
                int lastYear = -1;
                int lastMonth = -1;
                int lastDay = -1;
                try
                {
                    firstYear = Convert.ToInt32(fiscalStart.Substring(0, 4));
                    firstMonth = Convert.ToInt32(fiscalStart.Substring(4, 2));
                    firstDay = Convert.ToInt32(fiscalStart.Substring(6, 2));
                    lastYear = Convert.ToInt32(fiscalEnd.Substring(0, 4));
                    lastMonth = Convert.ToInt32(fiscalEnd.Substring(4, 2));
                    lastDay = Convert.ToInt32(fiscalEnd.Substring(6, 2));

                    DateTime firstDate = new DateTime(firstYear, firstMonth, firstDay);
                    DateTime lastDate = new DateTime(lastYear, lastMonth, lastDay);
                    DateTime yearStartDate = new DateTime(TaxEngineManager.TAX_YEAR, 1, 1);
                    DateTime yearEndDate = new DateTime(TaxEngineManager.TAX_YEAR, 12, 31);
                    // A period ending on December 31 of TAX_YEAR or later takes the else branch,
                    // which sets LineI to 0 and leaves LineG at 0.
                    if (lastDate < yearEndDate)
                    {
                        int numDaysInYear = NumberOfDaysInYear;
                        // When the period starts after January 1, the divisor becomes the period's
                        // own length instead of the year's. For example, April 1 to September 30
                        // gives 182 days, so the ratio is 92/182.
                        if (firstDate > yearStartDate)
                        {
                            TimeSpan ts = lastDate - firstDate;
                            numDaysInYear = (int)ts.TotalDays;
                        }
                        if (lastDate < (yearEndDate))
                        {
                            TimeSpan yearDiffSpan = yearEndDate - lastDate;
                            int dayDiff = (int)yearDiffSpan.TotalDays;
                            // The cast to double before dividing keeps the fraction. Integer
                            // division of 92 by 365 would give 0.
                            double ratio = (double)(dayDiff / (double)numDaysInYear);
                            this.page3Row.LineG = DolMultiply(income, ratio);
                        }
                    }
                    else
                    {
                        this.page3Row.LineI = 0;
                    }
                }
                catch (Exception)
                {
                }
            }
            else
            {
                this.page3Row.LineI = 0;
            }
            // The final chain: H = G + F, J = H − I, C = A + B, E = C − D, and Result = E + J. For
            // example, F 18000, G 0 and I 1000 give J 17000. With C − D of 500, Result is 17500.
            this.page3Row.LineF = income;
            this.page3Row.LineH = this.page3Row.LineG + this.page3Row.LineF;
            this.page3Row.LineJ = this.page3Row.LineH - this.page3Row.LineI;
            this.page3Row.LineC = this.page3Row.LineA + this.page3Row.LineB;
            this.page3Row.LineE = this.page3Row.LineC - this.page3Row.LineD;
            this.page3Row.Result = this.page3Row.LineE + this.page3Row.LineJ;
        }

        /// <summary>
        /// False only when both stored totals are zero. The values are those left by the most
        /// recent ProcessForm, since this getter does not recompute them.
        /// </summary>
        public override bool HasSFDRecords
        {
            get
            {
                return !(Zero(this.page2Row.Gross) && Zero(this.page3Row.Total));
            }
        }

        /// <summary>
        /// Builds the list of filing error messages. It returns an empty list when gross income and
        /// total expenses are both zero. Each check adds at most the messages shown, and later
        /// checks still run after an earlier one fails. Partner data is read from table FI.M(14) by
        /// column names built from FI.M(1210319), the partner number 1 to 5, and a suffix.
        /// </summary>
        protected override StringCollection NetfileErrors
        {
            get
            {
                StringCollection retVal = new StringCollection();
                if (Zero(this.page2Row.Gross) && Zero(this.page3Row.Total))
                {
                    return retVal;
                }
                // The FI.M(48827) field must be FI.M(366) or FI.M(369), or ERROR_59 is added. When
                // it is FI.M(366), any nonzero L9937, L9938, L9941 or L9942 adds the
                // SeAccountMethodCash message instead.
                if ((!((GetString(this.page1Row, FI.M(48827)).Equals(FI.M(366))) || GetString(this.page1Row, FI.M(48827)).Equals(FI.M(369)))))
                {
                    retVal.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_59));
                }
                else if (!GetString(this.page1Row, FI.M(48827)).Equals(FI.M(369)))
                {
                    if ((Nzero(this.page3Row.L9937) || Nzero(this.page3Row.L9938) || Nzero(this.page1Row.L9941) || Nzero(this.page1Row.L9942)))
                    {
                        retVal.Add(TaxEngineNLS.ErrorMessage1(MSGID.SeAccountMethodCash, FI.M(1211494)));
                    }
                }
                // The FI.M(48736) field must equal FI.M(1295174) or FI.M(1210319). The second
                // value also turns on the partner checks further down.
                if ((!((GetString(this.page1Row, FI.M(48736)).Equals(FI.M(1295174))) || GetString(this.page1Row, FI.M(48736)).Equals(FI.M(1210319)))))
                {
                    retVal.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_60));
                }
                // The period strings are built the same way as in CalculateAdjustedIncome and
                // checked by FiscalDateCheck, together with the state of the FI.M(48608) box.
                string fiscalPeriodBegin = GetString(this.page1Row, FI.M(48751)) + GetString(this.page1Row, FI.M(48766)) + GetString(this.page1Row, FI.M(48779));
                string fiscalPeriodEnd = GetString(this.page1Row, FI.M(48792)) + GetString(this.page1Row, FI.M(48805)) + GetString(this.page1Row, FI.M(48816));
                FiscalDateCheck(retVal, fiscalPeriodBegin, fiscalPeriodEnd, IsChecked(this.page1Row, FI.M(48608)), FI.M(1211494));
                // The start-year field must match TAX_YEARST as an exact string, or ERROR_58 is
                // added.
                if (!GetString(this.page1Row, FI.M(48792)).Equals(TaxEngineManager.TAX_YEARST))
                {
                    retVal.Add(TaxEngineNLS.ErrorMessage1(MSGID.ERROR_58, FI.M(1211494)));
                }
                // A provincial symbol equal to FI.M(95) adds ERROR_62. Otherwise the symbol,
                // passed through ProvicialSymbol again, is compared with the one from field
                // FI.M(4390) of table FI.M(799), and a mismatch adds ERROR_64.
                string provCode = ProvicialSymbol(GetString(this.page1Row, FI.M(48638)));
                if (provCode.Equals(FI.M(95)))
                {
                    retVal.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_62));
                }
                else if (!ProvicialSymbol(provCode).Equals(ProvicialSymbol(GetString(FI.M(799), FI.M(4390)))))
                {
                    retVal.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_64));
                }
                // A non-empty value that is nine characters long and parses as a long passes
                // without further checks. Anything else is checked again through the PartId
                // property, and a non-empty PartId that is not nine characters or fails
                // ValidPartNumber adds PartNumberError.
                string PartId = GetString(this.page1Row, FI.M(49142));
                if (PartId.Length != 0)
                {
                    long lval = 0;
                    if ((PartId.Length != 9 || !long.TryParse(PartId, out lval)))
                    {
                        if ((!this.page1Row.IsPartIdNull()))
                        {
                            if ((!this.page1Row.PartId.Length.Equals(0)))
                            {
                                if ((this.page1Row.PartId.Length != 9 || !TaxFormProcessor.ValidPartNumber(this.page1Row.PartId)))
                                {
                                    retVal.Add(TaxEngineNLS.ErrorMessage1(MSGID.PartNumberError, FI.M(1211494)));
                                }
                            }
                        }
                    }
                }
                // Address checks stop at the first failure. A missing FI.M(48672) value or a
                // FI.M(48706) value that is not six characters reports a missing address.
                // Otherwise the postal code is checked first for validity, then against the
                // province.
                if (((GetString(this.page1Row, FI.M(48672)).Length == 0) || GetString(this.page1Row, FI.M(48706)).Length != 6))
                {
                    retVal.Add(TaxEngineNLS.ErrorMessage1(MSGID.SFDAddressMissing, FI.M(1211494)));
                }
                else if (!ValidPostalCode(GetString(this.page1Row, FI.M(48706))))
                {
                    retVal.Add(TaxEngineNLS.ErrorMessage1(MSGID.SFDInvalidPostalCode, FI.M(1211494)));
                }
                else if (!ValidPCForProv(GetString(this.page1Row, FI.M(48706))))
                {
                    retVal.Add(TaxEngineNLS.ErrorMessage1(MSGID.SFDInvalidPCForProv, FI.M(1211494)));
                }
                // Because && binds tighter than ||, the test means: empty, or valid neither as a
                // farming code nor as a business code. The message text passed in depends on the
                // language setting.
                if (GetString(this.page1Row, FI.M(48592)).Length == 0 || !ValidFarmingCode(GetString(this.page1Row, FI.M(48592))) && !ValidBusProfCode(GetString(this.page1Row, FI.M(48592))))
                {
                    string naicsType;
                    if (TaxEngineNLS.IsFrensh)
                        naicsType = FI.M(1295179);
                    else
                        naicsType = FI.M(1295272);

                    retVal.Add(TaxEngineNLS.ErrorMessage2(MSGID.NAICS_Not_Valid, FI.M(1211494), naicsType));
                }
                // An empty sin1 is allowed. A non-empty one must pass CheckMod10.
                string sin1 = GetString(this.page1Row, FI.M(48583));
                if (sin1.Length != 0)
                {
                    if ((!CheckMod10(sin1)))
                    {
                        retVal.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_63));
                    }
                }

                // YearN counts as missing when it is null, blank after trimming, or equal to
                // FI.M(100) after trimming.
                if ((this.page1Row.IsYearNNull() || (this.page1Row.YearN.Trim().Equals(FI.M(100)) || this.page1Row.YearN.Trim().Length == 0)))
                {
                    retVal.Add(TaxEngineNLS.ErrorMessage(MSGID.N_YEARS_FARM_MISSING));
                }
                // Both FI.M(48574) and FI.M(48552) must be FI.M(467) or FI.M(390). When
                // FI.M(48552) is FI.M(467), FI.M(48563) must be too, and a failure there reports
                // the same T1163QUESTION1 message.
                string Quest4 = GetString(this.page1Row, FI.M(48574));
                if ((!((Quest4.Equals(FI.M(467)) || Quest4.Equals(FI.M(390))))))
                {
                    retVal.Add(TaxEngineNLS.ErrorMessage(MSGID.T1163QuestionAafc));
                }
                Quest4 = GetString(this.page1Row, FI.M(48552));
                if ((!((Quest4.Equals(FI.M(467)) || Quest4.Equals(FI.M(390))))))
                {
                    retVal.Add(TaxEngineNLS.ErrorMessage(MSGID.T1163QUESTION1));
                }
                if ((Quest4.Equals(FI.M(467))))
                {
                    Quest4 = GetString(this.page1Row, FI.M(48563));
                    if ((!((Quest4.Equals(FI.M(467)) || Quest4.Equals(FI.M(390))))))
                    {
                        retVal.Add(TaxEngineNLS.ErrorMessage(MSGID.T1163QUESTION1));
                    }
                }


                // Adds PARTNER_NAME_ERROR once, at the first partner slot whose FI.M(1295357)
                // column is filled while its FI.M(1295368) column is empty. The break stops later
                // slots from adding it again.
                for (int i = 0; i < 5; i++)
                {
                    if (GetString(FI.M(14), (FI.M(1210319) + Convert.ToString(i + 1) + FI.M(1295357))).Length != 0)
                    {
                        if (GetString(FI.M(14), (FI.M(1210319) + Convert.ToString(i + 1) + FI.M(1295368))).Length == 0)
                        {
                            retVal.Add(TaxEngineNLS.ErrorMessage(MSGID.PARTNER_NAME_ERROR));
                            break;
                        }
                    }
                }
                // In this branch a partner slot counts as present when its FI.M(1295368) column is
                // non-empty. With no present partner, PARTNER_NOT_FOUND is added and the SIN and
                // percentage checks are skipped.
                if ((GetString(this.page1Row, FI.M(48736)).Equals(FI.M(1210319))))
                {
                    bool aExist = false;
                    bool[] aPar = new bool[5];
                    for (int i = 0; i < 5; i++)
                    {
                        if (GetString(FI.M(14), (FI.M(1210319) + Convert.ToString(i + 1) + FI.M(1295368))).Length != 0)
                        {
                            aPar[i] = true;
                            aExist = true;
                        }
                        else
                        {
                            aPar[i] = false;
                        }
                    }
                    if ((!aExist))
                    {
                        retVal.Add(TaxEngineNLS.ErrorMessage2(MSGID.PARTNER_NOT_FOUND, FI.M(1211494), FI.M(369)));
                    }
                    else
                    {
                        // The total starts from the filer's own YourPer. The loop below adds the
                        // FI.M(1295379) amount of all five slots, including slots not marked
                        // present.
                        string aSIN = (!this.page1Row.IsNisaNull() ? this.page1Row.Nisa : string.Empty);
                        double perval = this.page1Row.YourPer;
                        for (int i = 0; i < 5; ++i)
                        {
                            string curNum = Convert.ToString(i + 1);
                            double amount = GetValue(FI.M(14), (FI.M(1210319) + curNum + FI.M(1295379)));
                            if ((aPar[i]))
                            {
                                string iSIN = GetString(FI.M(14), (FI.M(1210319) + curNum + FI.M(1288329)));
                                // The SIN checks run only for eight-character values. Each earlier
                                // slot whose SIN column matches adds a separate duplicate message.
                                // For example, if partner 3 matches both partners 1 and 2, two
                                // messages are added, even when those earlier slots have no name.
                                if ((iSIN.Length == 8))
                                {
                                    if ((iSIN.Equals(aSIN)))
                                    {
                                        retVal.Add(TaxEngineNLS.ErrorMessage2(MSGID.PARTNER_SIN_DUPLICATE, FI.M(1211494), iSIN));
                                        //it reports an error message only for the first occurence
                                        aSIN = FI.M(569);
                                    }
                                    if ((!(CheckMod10(iSIN))))
                                    {
                                        retVal.Add(TaxEngineNLS.ErrorMessage2(MSGID.PARTNER_PIN_NOT_VALID, FI.M(1211494), GetString(FI.M(14), (FI.M(1210319) + Convert.ToString(i + 1) + FI.M(1295368)))));
                                    }
                                    for (int j = 0; j < i; ++j)
                                    {
                                        string prevNum = Convert.ToString(j + 1);
                                        string prevSIN = GetString(FI.M(14), (FI.M(1210319) + prevNum + FI.M(1288329)));
                                        //if the same SIN is assigned to multiple partners
                                        if ((iSIN.Equals(prevSIN)) || (iSIN.Equals(aSIN)))
                                        {
                                            retVal.Add(TaxEngineNLS.ErrorMessage2(MSGID.PARTNER_SIN_DUPLICATE, FI.M(1211494), iSIN));
                                        }
                                    }
                                }
                                // A present partner with a zero amount is reported by the value in
                                // its FI.M(1295368) column.
                                if ((Zero(amount)))
                                {
                                    retVal.Add(TaxEngineNLS.ErrorMessage2(MSGID.PARTNER_NO_PERC, FI.M(1211494), GetString(FI.M(14), (FI.M(1210319) + Convert.ToString(i + 1) + FI.M(1295368)))));
                                }
                            }
                            perval += amount;
                        }
                        // The combined percentage must lie strictly between 99.99 and 100.01. For
                        // example, 50 + 30 + 20 passes, while 50 + 30 fails.
                        if ((!(perval > 99.99) || !(perval < 100.01)))
                        {
                            retVal.Add(TaxEngineNLS.ErrorMessage1(MSGID.PARTNER_PER_GT_100, FI.M(1211494)));
                        }
                    }
                }

                // For page 2 and page 3 entries only, a nonzero amount whose key does not start
                // with a digit must have a commodity code: the column named by the key must be
                // non-empty and not equal to FI.M(100). An amount of 0.75 truncates to 0 and is
                // skipped. An amount of 1.5 is checked and reported as 1.
                for (int i = 0; i < ReturnFields.GetLength(0); ++i)
                {
                    DataRow tmpRow = null;
                    string formName = ReturnFields[i, 2];
                    if (formName == FI.M(369))
                    {
                        tmpRow = this.page2Row;
                    }
                    else if (formName == FI.M(372))
                    {
                        tmpRow = this.page3Row;
                    }
                    else
                    {
                        tmpRow = null;
                    }
                    // Entries using the FI.M(366) or FI.M(1211520) selectors have no row here and
                    // are skipped.
                    if (tmpRow == null)
                    {
                        continue;
                    }
                    double chkValue = ToDbl(tmpRow[ReturnFields[i, 1]]);
                    if (((int)chkValue) != 0)
                    {
                        chkValue = Math.Round(chkValue, 2);
                        // A key starting with a digit is a literal line code and needs no
                        // commodity column. Only the first character is tested, so the key must
                        // not be empty.
                        if (!char.IsDigit(ReturnFields[i, 0].ToCharArray()[0]))
                        {
                            string cmdVal = tmpRow[ReturnFields[i, 0]].ToString();
                            if (cmdVal.Length == 0 || cmdVal.Equals(FI.M(100)))
                            {
                                retVal.Add(TaxEngineNLS.ErrorMessage1(MSGID.T1163_AMNT_NO_COMD, Convert.ToString((int)chkValue)));
                            }
                        }
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// Writes the form as text records, each ending with a bare carriage return. segCount goes
        /// up by one for each record written, and the new count is returned. When both totals are
        /// zero it returns segCount unchanged without writing anything or recomputing. nextSFDId
        /// only goes into the first record.
        /// </summary>
        public override int GenerateNetfileSFD(System.IO.StreamWriter outStream, int segCount, int nextSFDId)
        {
            char cr = Convert.ToChar(13);
            // This fixed value is written as its own record in segment 1.
            int ratio = 6;
            string sfdId = Convert.ToString(nextSFDId);
            if (Zero(this.page2Row.Gross) && Zero(this.page3Row.Total))
            {
                return segCount;
            }
            // Recomputes the form with notification turned off so that the values written below
            // are current, then puts the previous setting back.
            bool savD = this.engMgr.DisableNotification;
            this.engMgr.DisableNotification = true;
            string T = this.ProcessForm();
            this.engMgr.DisableNotification = savD;
            #region segment 1
            outStream.Write(FI.M(1293201) + sfdId + cr);
            ++segCount;
            outStream.Write(FI.M(1293230) + cr);
            ++segCount;
            // The three joined fields are written only when at least one of them is non-empty.
            string temp = GetString(page1Row, FI.M(48617)) + GetString(page1Row, FI.M(48624)) + GetString(page1Row, FI.M(48631));
            if (temp.Length != 0)
            {
                outStream.Write(FI.M(1287590) + temp + cr);
                ++segCount;
            }
            // The FI.M(48592) code is written even when empty. The PartId record that follows is
            // written only for exactly nine characters.
            outStream.Write(FI.M(1287605) + GetString(page1Row, FI.M(48592)) + cr);
            ++segCount;

            if ((!this.page1Row.IsPartIdNull()))
            {
                if ((this.page1Row.PartId.Length == 9))
                {
                    outStream.Write(FI.M(1287620) + this.page1Row.PartId + cr);
                    ++segCount;
                }
            }
            // Both period dates are written as the eight-character joined strings, even if
            // ProcessForm cleared a month or day field and made them shorter.
            temp = GetString(page1Row, FI.M(48751)) + GetString(page1Row, FI.M(48766)) + GetString(page1Row, FI.M(48779));
            outStream.Write(FI.M(1287667) + temp + cr);
            ++segCount;
            temp = GetString(page1Row, FI.M(48792)) + GetString(page1Row, FI.M(48805)) + GetString(page1Row, FI.M(48816));
            outStream.Write(FI.M(1287684) + temp + cr);
            ++segCount;
            // An empty FI.M(48655) field is replaced with FI.M(116), and a value longer than 30
            // characters is cut to 30.
            temp = GetString(page1Row, FI.M(48655));
            if ((temp.Length == 0))
            {
                temp = FI.M(116);
            }
            else if ((temp.Length > 30))
            {
                temp = temp.Substring(0, 30);
            }
            outStream.Write(FI.M(1287701) + temp + cr);
            ++segCount;
            // The address record is written only when FI.M(48672) is non-empty and the FI.M(48706)
            // value is exactly six characters. The street text is upper-cased, cut to 30
            // characters, and joined to the code with FI.M(363). An exception only drops this
            // record.
            try
            {
                if ((GetString(page1Row, FI.M(48672)).Length != 0))
                {
                    if ((GetString(page1Row, FI.M(48706)).Length == 6))
                    {
                        string S1HAddress = GetString(this.page1Row, FI.M(48672)).ToUpper();
                        if (S1HAddress.Length > 30)
                        {
                            S1HAddress = S1HAddress.Substring(0, 30);
                        }

                        outStream.Write(FI.M(1287714) + S1HAddress + FI.M(363) + GetString(page1Row, FI.M(48706)) + cr);
                        ++segCount;
                    }
                }
            }
            catch (Exception)
            {
            }
            outStream.Write(FI.M(1293243) + GetString(page1Row, FI.M(48827)) + cr);
            ++segCount;
            outStream.Write(FI.M(1287753) + Convert.ToString(ratio) + cr);
            ++segCount;
            if (IsChecked(page1Row, FI.M(48608)))
            {
                outStream.Write(FI.M(1287772) + cr);
                ++segCount;
            }
            // YourPer is written in hundredths, padded on the left to four characters with
            // FI.M(100). For example, 50 gives 5000, 5.5 gives 550 padded to four, and 33.333
            // truncates to 3333. Zero and 100 are skipped. A result longer than four characters,
            // such as 15000 from 150, is not written.
            if ((!this.page1Row.IsYourPerNull()))
            {
                if (((Nzero(this.page1Row.YourPer) && !DblEqual(this.page1Row.YourPer, 100.0))))
                {
                    int ipertemp = (int)(this.page1Row.YourPer * 100.0);
                    temp = Convert.ToString(ipertemp);
                    while (temp.Length < 4)
                    {
                        temp = FI.M(100) + temp;
                    }
                    if (temp.Length == 4)
                    {
                        outStream.Write(FI.M(1287728) + temp + cr);
                        ++segCount;
                    }
                }
            }

            // Here a partner counts as present when its FI.M(1295379) amount column is non-empty.
            // NetfileErrors uses the FI.M(1295368) column instead.
            bool[] aPar = new bool[5];
            bool aExist = false;
            for (int i = 0; i < 5; i++)
            {
                if (GetString(FI.M(14), (FI.M(1210319) + Convert.ToString(i + 1) + FI.M(1295379))).Length != 0)
                {
                    aPar[i] = true;
                    aExist = true;
                }
                else
                {
                    aPar[i] = false;
                }
            }
            if ((aExist))
            {
                // Present partners are numbered one after another from 1. For example, if only
                // slots 2 and 4 are filled, they are written as partners 1 and 2.
                int index = 1;
                for (int i = 0; i < 5; ++i)
                {
                    if ((aPar[i]))
                    {
                        string curNum = Convert.ToString(i + 1);
                        //partner Index in the partnership returns.
                        outStream.Write(FI.M(1295386) + Convert.ToString(index) + cr);
                        ++segCount;
                        //Partner's SIN
                        string iSIN = GetString(FI.M(14), (FI.M(1210319) + curNum + FI.M(1288329)));
                        // A partner SIN that is not eight characters is replaced by FI.M(132).
                        if (iSIN.Length != 8)
                        {
                            iSIN = FI.M(132);
                        }
                        outStream.Write(FI.M(1295397) + iSIN + cr);
                        ++segCount;
                        //Partner's First Name
                        string fname = MakeValidName(GetString(FI.M(14), (FI.M(1210319) + curNum + FI.M(1295357))), 30);
                        if ((fname.Length == 0))
                        {
                            fname = FI.M(116);
                        }
                        //Partner's Last Name
                        string lname = MakeValidName(GetString(FI.M(14), (FI.M(1210319) + curNum + FI.M(1295368))), 30);
                        if ((lname.Length == 0))
                        {
                            lname = FI.M(116);
                        }
                        outStream.Write(FI.M(1295418) + fname + cr);
                        ++segCount;
                        outStream.Write(FI.M(1295433) + lname + cr);
                        ++segCount;
                        // The partner percentage is scaled by 10000 and truncated, then padded on
                        // the left to six characters and cut to the first six. For example, 25
                        // gives 250000 and 2.5 gives 25000, padded to six. 100 gives 1000000,
                        // which is cut to 100000. A zero result writes no record.
                        int iper = (int)(ToDbl(page1Row[FI.M(1210319) + curNum + FI.M(1295379)]) * 10000.0);
                        if ((iper != 0))
                        {
                            string perstr = Convert.ToString(iper);
                            while (perstr.Length < 6)
                            {
                                perstr = FI.M(100) + perstr;
                            }
                            perstr = perstr.Substring(0, 6);
                            outStream.Write(FI.M(1295448) + perstr + cr);
                            ++segCount;
                        }
                        ++index;
                    }
                }
            }
            #endregion
            #region segment 3
            // Segment 3 starts with a fixed record, followed by the contact block and the
            // farm-level flags.
            outStream.Write(FI.M(1295473) + cr);
            ++segCount;
            try
            {
                // The contact block is written when both name fields FI.M(48406) and FI.M(48421)
                // are filled, or when FI.M(48436) is filled. The address and city records are
                // added only when all four of FI.M(48451), FI.M(48462), FI.M(48475) and
                // FI.M(48484) are filled. The block reads the CtAdr, Ctcity, CtPr and CtPC
                // properties directly.
                if ((GetString(this.page1Row, FI.M(48406)).Length != 0 && GetString(this.page1Row, FI.M(48421)).Length != 0) || GetString(this.page1Row, FI.M(48436)).Length != 0)
                {
                    outStream.Write(FI.M(1295486) + cr);
                    ++segCount;
                    temp = GetString(page1Row, FI.M(48406));
                    if ((temp.Length > 30))
                    {
                        temp = temp.Substring(0, 30);
                    }
                    if ((temp.Length != 0))
                    {
                        outStream.Write(FI.M(1295418) + MakeValidName(temp, 30) + cr);
                        ++segCount;
                    }
                    temp = GetString(page1Row, FI.M(48421));
                    if ((temp.Length > 30))
                    {
                        temp = temp.Substring(0, 30);
                    }
                    if ((temp.Length != 0))
                    {
                        outStream.Write(FI.M(1295433) + MakeValidName(temp, 30) + cr);
                        ++segCount;
                    }
                    temp = GetString(page1Row, FI.M(48436));
                    if ((temp.Length > 30))
                    {
                        temp = temp.Substring(0, 30);
                    }
                    if ((temp.Length != 0))
                    {
                        outStream.Write(FI.M(1295503) + MakeValidName(temp, 30) + cr);
                        ++segCount;
                    }
                    if ((!GetString(page1Row, FI.M(48451)).Length.Equals(0) && !GetString(page1Row, FI.M(48462)).Length.Equals(0) && !GetString(page1Row, FI.M(48475)).Length.Equals(0) && !GetString(page1Row, FI.M(48484)).Length.Equals(0)))
                    {
                        temp = page1Row.CtAdr;
                        if ((temp.Length > 30))
                        {
                            temp = temp.Substring(0, 30);
                        }
                        outStream.Write(FI.M(1287714) + MakeValidAddress(temp, 50) + cr);
                        ++segCount;
                        temp = page1Row.Ctcity;
                        if ((temp.Length > 28))
                        {
                            temp = temp.Substring(0, 28);
                        }
                        outStream.Write(FI.M(1287721) + temp + FI.M(363) + ProvicialSymbol(page1Row.CtPr) + FI.M(363) + page1Row.CtPC + cr);
                        ++segCount;
                    }
                }
            }
            catch (Exception)
            {
            }
            // Exactly one of two fixed records is written, chosen by whether FI.M(48736) equals
            // FI.M(1295174).
            temp = GetString(page1Row, FI.M(48736));
            if ((temp.Equals(FI.M(1295174))))
            {
                outStream.Write(FI.M(1295518) + cr);
                ++segCount;
            }
            else
            {
                outStream.Write(FI.M(1295539) + cr);
                ++segCount;
            }
            // Fax and phone numbers are written only when both parts are nonzero and together make
            // ten characters. For example, a three-digit part and a seven-digit part qualify.
            // Because the parts are formatted as numbers, a part that should begin with a zero
            // comes out shorter and the record is skipped.
            try
            {
                if (page1Row.CtFax_1 != 0)
                {
                    if (page1Row.CtFax != 0)
                    {
                        temp = Convert.ToString(page1Row.CtFax_1) + Convert.ToString(page1Row.CtFax);
                        if ((temp.Length == 10))
                        {
                            outStream.Write(FI.M(1295560) + temp + cr);
                            ++segCount;
                        }
                    }
                }
                if (page1Row.CtPh_1 != 0)
                {
                    if (page1Row.CtPh != 0)
                    {
                        temp = Convert.ToString(page1Row.CtPh_1) + Convert.ToString(page1Row.CtPh);
                        if ((temp.Length == 10))
                        {
                            outStream.Write(FI.M(1295579) + temp + cr);
                            ++segCount;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // The three checkboxes are each written as FI.M(366) when checked and as FI.M(100)
            // otherwise.
            temp = !IsChecked(page1Row, FI.M(48846)) ? FI.M(100) : FI.M(366);
            outStream.Write(FI.M(1295598) + temp + cr);
            ++segCount;
            temp = !IsChecked(page1Row, FI.M(48859)) ? FI.M(100) : FI.M(366);
            outStream.Write(FI.M(1295617) + temp + cr);
            ++segCount;
            temp = !IsChecked(page1Row, FI.M(48868)) ? FI.M(100) : FI.M(366);
            outStream.Write(FI.M(1295636) + temp + cr);
            ++segCount;
            temp = GetString(page1Row, FI.M(48583));
            temp = ((temp.Length != 0) ? temp : FI.M(132));
            // Pads the participant number on the left to 8 characters; a longer one is written as it is.
            if ((temp.Length != 8))
            {
                while ((temp.Length < 8))
                {
                    temp = FI.M(100) + temp;
                }
            }
            outStream.Write(FI.M(1295655) + temp + cr);
            ++segCount;
            // This record is written only when FI.M(48541) equals FI.M(390).
            if ((GetString(page1Row, FI.M(48541)).Equals(FI.M(390))))
            {
                outStream.Write(FI.M(1295674) + cr);
                ++segCount;
            }
            // A one-character YearN is padded to two characters with FI.M(100). Longer values are
            // written unchanged.
            temp = Convert.ToString(page1Row.YearN);
            if ((temp.Length < 2))
            {
                temp = FI.M(100) + temp;
            }
            outStream.Write(FI.M(1295695) + temp + cr);
            ++segCount;
            temp = ProvicialSymbol(GetString(page1Row, FI.M(48638)));
            outStream.Write(FI.M(1295714) + temp + cr);

            ++segCount;
            // Each answer is written as FI.M(369) when it equals FI.M(467) and as FI.M(366)
            // otherwise, so a blank answer gives FI.M(366).
            temp = !GetString(page1Row, FI.M(48552)).Equals(FI.M(467)) ? FI.M(366) : FI.M(369);
            outStream.Write(FI.M(1295733) + temp + cr);
            ++segCount;
            temp = !GetString(page1Row, FI.M(48574)).Equals(FI.M(467)) ? FI.M(366) : FI.M(369);
            outStream.Write(FI.M(1295598) + temp + cr);
            ++segCount;
            if ((GetString(page1Row, FI.M(48563)).Equals(FI.M(390))))
            {
                outStream.Write(FI.M(1295752) + cr);
                ++segCount;
            }
            // This fixed record is always written, followed by one of two records chosen by the
            // FI.M(48574) answer.
            outStream.Write(FI.M(1295773) + cr);
            ++segCount;
            if ((GetString(page1Row, FI.M(48574)).Equals(FI.M(390))))
            {
                outStream.Write(FI.M(1295786) + cr);
                ++segCount;
            }
            else
            {
                outStream.Write(FI.M(1295807) + cr);
                ++segCount;
            }
            #endregion
            #region segment 4
            // Segment 4 writes one record for each ReturnFields entry whose amount truncates to a
            // nonzero int. A digit key is written as given. Otherwise the commodity code read from
            // the key's column is padded on the left to three characters with FI.M(100). The
            // amount is the rounded value truncated, so 1234.56 gives 1234, and −0.5 truncates to
            // 0 and is skipped.
            outStream.Write(FI.M(1293262) + cr);
            ++segCount;
            // The T1175P2 row serves the FI.M(1211520) entries. Any selector that is not listed
            // falls through to the page 3 row.
            TaxDataRep.T1175P2Row tRowRep = this.engMgr.DataCache.T1175P2.Rows[this.rowId] as TaxDataRep.T1175P2Row;
            for (int i = 0; i < ReturnFields.GetLength(0); ++i)
            {
                DataRow tmpRow = null;
                string formName = ReturnFields[i, 2];
                if (formName == FI.M(366))
                {
                    tmpRow = this.page1Row;
                }
                else if (formName == FI.M(369))
                {
                    tmpRow = this.page2Row;
                }
                else if (formName == FI.M(1211520))
                {
                    tmpRow = tRowRep;
                }
                else
                {
                    tmpRow = this.page3Row;
                }
                double chkValue = ToDbl(tmpRow[ReturnFields[i, 1]]);
                if (((int)chkValue) != 0)
                {
                    chkValue = Math.Round(chkValue, 2);
                    temp = Convert.ToString((int)chkValue);
                    if (char.IsDigit(ReturnFields[i, 0].ToCharArray()[0]))
                    {
                        outStream.Write(FI.M(8634) + ReturnFields[i, 0] + FI.M(363) + temp + cr);
                        ++segCount;
                    }
                    else
                    {
                        string commodNum = tmpRow[ReturnFields[i, 0]].ToString();
                        while (commodNum.Length < 3)
                        {
                            commodNum = FI.M(100) + commodNum;
                        }
                        outStream.Write(FI.M(8634) + commodNum + FI.M(363) + temp + cr);
                        ++segCount;
                    }
                }
            }
            // An extra fixed record is written when the page 1 share L9944 is exactly zero.
            if (this.page1Row.L9944 == 0)
            {
                outStream.Write(FI.M(1295828) + cr);
                ++segCount;
            }
            #endregion
            return segCount;
        }
        /// <summary>
        /// Builds the XML version of the same data and attaches it to selectedFinancialData. Unlike
        /// the text output, it recomputes even when both totals are zero. Optional parts such as
        /// the farm name, address, partner names and contact data are created only when they have a
        /// value. Segment 4 makes two passes over ReturnFields: the first counts entries to size
        /// the arrays, the second fills them.
        /// </summary>
        public override void GenerateXMLNetfileSFD(TaxEngine2014.CRAXML.SelectedFinancialDataType selectedFinancialData, int id)
        {
            TaxEngine2014.CRAXML.AgriStabilityAgriInvestProgramFarmingDataType jobj = new TaxEngine2014.CRAXML.AgriStabilityAgriInvestProgramFarmingDataType();
            //calculate the finalized info
            bool saveD = this.engMgr.DisableNotification;
            // Notification is turned off for the ProcessForm rerun, as in GenerateNetfileSFD, so
            // the values read below are current.
            this.engMgr.DisableNotification = true;
            string T = this.ProcessForm();
            this.engMgr.DisableNotification = saveD;
            jobj.NAICSCode = GetString(page1Row, FI.M(48592));
            if (!this.page1Row.IsPartIdNull())
            {
                if (this.page1Row.PartId.Length == 9)
                {
                    jobj.PartnershipNumber = page1Row.PartId;
                }
            }
            string temp = GetString(page1Row, FI.M(48751)) + GetString(page1Row, FI.M(48766)) + GetString(page1Row, FI.M(48779));
            // ToXmlDate receives the joined eight-character period strings, built as in the text
            // output.
            jobj.FiscalPeriodStartDate = TaxFormProcessor.ToXmlDate(temp);
            temp = GetString(page1Row, FI.M(48792)) + GetString(page1Row, FI.M(48805)) + GetString(page1Row, FI.M(48816));
            jobj.FiscalPeriodEndDate = TaxFormProcessor.ToXmlDate(temp);
            // The name is cut to 30 characters and left unset when empty, while the text output
            // writes FI.M(116) in that case.
            temp = GetString(page1Row, FI.M(48655));
            if (temp.Length > 30)
            {
                temp = temp.Substring(0, 30);
            }
            if (temp.Length != 0)
            {
                jobj.FarmName = new TaxEngine2014.CRAXML.FarmName();
                jobj.FarmName.Value = temp;
            }
            try
            {
                if ((GetString(page1Row, FI.M(48672)).Length != 0))
                {
                    if ((GetString(page1Row, FI.M(48706)).Length == 6))
                    {
                        string S1HAddress = GetString(this.page1Row, FI.M(48672)).ToUpper();
                        if (S1HAddress.Length > 30)
                        {
                            S1HAddress = S1HAddress.Substring(0, 30);
                        }
                        jobj.FarmAddress = new TaxEngine2014.CRAXML.BusinessAddressType();
                        jobj.FarmAddress.AddressPostalCode = GetString(page1Row, FI.M(48706));
                        jobj.FarmAddress.BusinessAddressStreetText = new TaxEngine2014.CRAXML.BusinessAddressStreetText();
                        jobj.FarmAddress.BusinessAddressStreetText.Value = S1HAddress;
                    }
                }
            }
            catch (Exception)
            {
            }
            // FI.M(369) maps to Item2. Any other value, including an empty one, maps to Item1.
            if ((GetString(this.page1Row, FI.M(48827)).Equals(FI.M(369))))
            {
                jobj.AccountingMethodCode = TaxEngine2014.CRAXML.AccountingMethodCode.Item2;
            }
            else
            {
                jobj.AccountingMethodCode = TaxEngine2014.CRAXML.AccountingMethodCode.Item1;
            }
            if (IsChecked(page1Row, FI.M(48608)))
            {
                jobj.FinalBusinessYearIndicator = TaxEngine2014.CRAXML.FinalBusinessYearIndicator.Item1;
                jobj.FinalBusinessYearIndicatorSpecified = true;
            }
            // Uses the same hundredths rule as the text output: zero and 100 are skipped, and only
            // a four-character result is stored, with its Specified flag set.
            if ((!this.page1Row.IsYourPerNull()))
            {
                if (((Nzero(this.page1Row.YourPer) && !DblEqual(this.page1Row.YourPer, 100.0))))
                {
                    int ipertemp = (int)(this.page1Row.YourPer * 100.0);
                    temp = Convert.ToString(ipertemp);
                    while (temp.Length < 4)
                    {
                        temp = FI.M(100) + temp;
                    }
                    if (temp.Length == 4)
                    {
                        jobj.BusinessOwnershipPercent = temp;
                        jobj.BusinessOwnershipPercentSpecified = true;
                    }
                }
            }
            // Here a partner counts when its amount scaled by 10000 lies between 1 and 999999. A
            // 100 percent partner, giving 1000000, is left out. aCount sizes the array exactly.
            bool[] aPar = new bool[5];
            int aCount = 0;
            for (int j = 0; j < 5; j++)
            {
                string curJ = Convert.ToString(j + 1);
                int tempper = (int)(ToDbl(page1Row[FI.M(1210319) + curJ + FI.M(1295379)]) * 10000.0);
                if ((tempper > 0 && tempper < 1000000))
                {
                    aPar[j] = true;
                    aCount++;
                }
                else
                {
                    aPar[j] = false;
                }
            }
            if (aCount > 0)
            {
                int index = 0;
                jobj.PartnerCoOwnerData = new TaxEngine2014.CRAXML.PartnerCoOwnerDataType[aCount];
                for (int i = 0; i < 5; i++)
                {
                    if ((aPar[i]))
                    {
                        TaxEngine2014.CRAXML.PartnerCoOwnerDataType pobj = new TaxEngine2014.CRAXML.PartnerCoOwnerDataType();
                        jobj.PartnerCoOwnerData[index] = pobj;
                        index++;
                        string curNum = Convert.ToString(i + 1);
                        //Partner's SIN
                        string iSIN = GetString(FI.M(14), (FI.M(1210319) + curNum + FI.M(1288329)));
                        // A SIN that is not eight characters becomes FI.M(132), as in the text
                        // output.
                        if (iSIN.Length == 8)
                        {
                            pobj.PartnerPIN = iSIN;
                        }
                        else
                        {
                            pobj.PartnerPIN = FI.M(132);
                        }
                        //Partner's First Name
                        string fname = MakeValidName(GetString(FI.M(14), (FI.M(1210319) + curNum + FI.M(1295357))), 30);
                        // PartnerName is created only for a non-empty first or last name, and the
                        // last-name branch reuses it if the first-name branch already made it.
                        if ((fname.Length != 0))
                        {
                            pobj.PartnerName = new TaxEngine2014.CRAXML.IndividualNameType();
                            pobj.PartnerName.GivenName = new TaxEngine2014.CRAXML.GivenName1();
                            pobj.PartnerName.GivenName.Value = fname;
                        }
                        //Partner's Last Name
                        string lname = MakeValidName(GetString(FI.M(14), (FI.M(1210319) + curNum + FI.M(1295368))), 30);
                        if ((lname.Length != 0))
                        {
                            if (pobj.PartnerName == null)
                            {
                                pobj.PartnerName = new TaxEngine2014.CRAXML.IndividualNameType();
                            }
                            pobj.PartnerName.FamilyName = new TaxEngine2014.CRAXML.FamilyName1();
                            pobj.PartnerName.FamilyName.Value = lname;
                        }
                        // This test repeats the presence rule, so every included partner gets its
                        // percentage.
                        int iper = (int)(ToDbl(page1Row[FI.M(1210319) + curNum + FI.M(1295379)]) * 10000.0);
                        if ((iper > 0 && iper < 1000000))
                        {
                            pobj.PartnerBusinessOwnershipPercent = iper;
                        }
                    }
                }
            }
            try
            {
                // The same condition as the text output decides whether ContactData is created.
                // The family name is filled from FI.M(48421) before the given name from
                // FI.M(48406), each cut to 30 characters.
                if ((GetString(this.page1Row, FI.M(48406)).Length != 0 && GetString(this.page1Row, FI.M(48421)).Length != 0) || GetString(this.page1Row, FI.M(48436)).Length != 0)
                {
                    jobj.ContactData = new TaxEngine2014.CRAXML.ContactDataType();
                    temp = GetString(page1Row, FI.M(48421));
                    if ((temp.Length > 30))
                    {
                        temp = temp.Substring(0, 30);
                    }
                    if ((temp.Length != 0))
                    {
                        jobj.ContactData.ContactName = new TaxEngine2014.CRAXML.IndividualNameType();
                        jobj.ContactData.ContactName.FamilyName = new TaxEngine2014.CRAXML.FamilyName1();
                        jobj.ContactData.ContactName.FamilyName.Value = MakeValidName(temp, 30);
                    }
                    temp = GetString(page1Row, FI.M(48406));
                    if ((temp.Length > 30))
                    {
                        temp = temp.Substring(0, 30);
                    }
                    if ((temp.Length != 0))
                    {
                        if (jobj.ContactData.ContactName == null)
                        {
                            jobj.ContactData.ContactName = new TaxEngine2014.CRAXML.IndividualNameType();
                        }
                        jobj.ContactData.ContactName.GivenName = new TaxEngine2014.CRAXML.GivenName1();
                        jobj.ContactData.ContactName.GivenName.Value = MakeValidName(temp, 30);
                    }
                    temp = GetString(page1Row, FI.M(48436));
                    if ((temp.Length > 30))
                    {
                        temp = temp.Substring(0, 30);
                    }
                    if ((temp.Length != 0))
                    {
                        jobj.ContactData.ContactBusinessName = new TaxEngine2014.CRAXML.ContactBusinessName();
                        jobj.ContactData.ContactBusinessName.Value = MakeValidName(temp, 30);
                    }

                    // The address needs all four fields filled. The street is cut to 30
                    // characters, then cleaned to 50; the city is cut to 28 and cleaned with the
                    // default length; the province code is converted by XmlProvCode.
                    if ((!GetString(page1Row, FI.M(48451)).Length.Equals(0) && !GetString(page1Row, FI.M(48462)).Length.Equals(0) && !GetString(page1Row, FI.M(48475)).Length.Equals(0) && !GetString(page1Row, FI.M(48484)).Length.Equals(0)))
                    {
                        temp = page1Row.CtAdr;
                        if ((temp.Length > 30))
                        {
                            temp = temp.Substring(0, 30);
                        }
                        jobj.ContactData.ContactAddress = new TaxEngine2014.CRAXML.ContactAddressType();
                        jobj.ContactData.ContactAddress.BusinessAddressStreetText = new TaxEngine2014.CRAXML.BusinessAddressStreetText();
                        jobj.ContactData.ContactAddress.BusinessAddressStreetText.Value = MakeValidAddress(temp, 50);

                        temp = page1Row.Ctcity;
                        if ((temp.Length > 28))
                        {
                            temp = temp.Substring(0, 28);
                        }
                        jobj.ContactData.ContactAddress.AddressMunicipalityName = new TaxEngine2014.CRAXML.AddressMunicipalityName();
                        jobj.ContactData.ContactAddress.AddressMunicipalityName.Value = MakeValidAddress(temp);
                        jobj.ContactData.ContactAddress.AddressProvinceCode = TaxFormProcessor.XmlProvCode(page1Row.CtPr);
                        jobj.ContactData.ContactAddress.AddressPostalCode = page1Row.CtPC;
                    }
                }
            }
            catch (Exception)
            {
            }
            temp = GetString(page1Row, FI.M(48736));
            if ((temp.Equals(FI.M(1295174))))
            {
                jobj.AgriStabilityAgriInvestProgramBusinessTypeCode = TaxEngine2014.CRAXML.AgriStabilityAgriInvestProgramBusinessTypeCode.Item1;
            }
            else
            {
                jobj.AgriStabilityAgriInvestProgramBusinessTypeCode = TaxEngine2014.CRAXML.AgriStabilityAgriInvestProgramBusinessTypeCode.Item2;
            }
            // Phone and fax follow the same ten-character rule as the text output but are stored
            // as separate area and local parts. ContactData is created here if the contact block
            // above did not create it.
            try
            {
                if (page1Row.CtFax_1 != 0)
                {
                    if (page1Row.CtFax != 0)
                    {
                        temp = Convert.ToString(page1Row.CtFax_1) + Convert.ToString(page1Row.CtFax);
                        if ((temp.Length == 10))
                        {
                            if (jobj.ContactData == null)
                            {
                                jobj.ContactData = new TaxEngine2014.CRAXML.ContactDataType();
                            }
                            jobj.ContactData.ContactFaxNumber = new TaxEngine2014.CRAXML.NorthAmericanTelephoneNumberType();
                            jobj.ContactData.ContactFaxNumber.TelephoneAreaCode = Convert.ToString(page1Row.CtFax_1);
                            jobj.ContactData.ContactFaxNumber.TelephoneLocalNumber = Convert.ToString(page1Row.CtFax);
                        }
                    }
                }
                if (page1Row.CtPh_1 != 0)
                {
                    if (page1Row.CtPh != 0)
                    {
                        temp = Convert.ToString(page1Row.CtPh_1) + Convert.ToString(page1Row.CtPh);
                        if ((temp.Length == 10))
                        {
                            if (jobj.ContactData == null)
                            {
                                jobj.ContactData = new TaxEngine2014.CRAXML.ContactDataType();
                            }
                            jobj.ContactData.ContactTelephoneNumber = new TaxEngine2014.CRAXML.NorthAmericanTelephoneNumberType();
                            jobj.ContactData.ContactTelephoneNumber.TelephoneAreaCode = Convert.ToString(page1Row.CtPh_1);
                            jobj.ContactData.ContactTelephoneNumber.TelephoneLocalNumber = Convert.ToString(page1Row.CtPh);
                        }
                    }
                }
                // The contact person indicator is set, with its Specified flag, only when
                // FI.M(48541) equals FI.M(390).
                if ((GetString(page1Row, FI.M(48541)).Equals(FI.M(390))))
                {
                    if (jobj.ContactData == null)
                    {
                        jobj.ContactData = new TaxEngine2014.CRAXML.ContactDataType();
                    }
                    jobj.ContactData.ContactPersonIndicator = TaxEngine2014.CRAXML.ContactPersonIndicator.Item1;
                    jobj.ContactData.ContactPersonIndicatorSpecified = true;
                }
            }
            catch (Exception)
            {
            }

            // Each checkbox becomes 1 when checked and 0 otherwise.
            jobj.FeederAssociationMemberIndicator = IsChecked(page1Row, FI.M(48846)) ? 1 : 0;
            jobj.LandlordCropShareIndicator = IsChecked(page1Row, FI.M(48859)) ? 1 : 0;
            jobj.TenantCropShareIndicator = IsChecked(page1Row, FI.M(48868)) ? 1 : 0;
            // The combined-operation indicator is always set to Item2.
            jobj.CombinedFarmOperationData = new TaxEngine2014.CRAXML.CombinedFarmOperationDataType();
            jobj.CombinedFarmOperationData.CombinedFarmOperationIndicator = TaxEngine2014.CRAXML.CombinedFarmOperationIndicator.Item2;
            // sin1 gets the same fallback and left padding to eight characters as the text output.
            temp = GetString(page1Row, FI.M(48583));
            temp = ((temp.Length != 0) ? temp : FI.M(132));
            if ((temp.Length != 8))
            {
                while ((temp.Length < 8))
                {
                    temp = FI.M(100) + temp;
                }
            }
            jobj.AgriStabilityAgriInvestProgramParticipantIDNumber = temp;

            temp = Convert.ToString(page1Row.YearN);
            if ((temp.Length < 2))
            {
                temp = FI.M(100) + temp;
            }
            jobj.FarmedYearCount = temp;

            temp = ProvicialSymbol(GetString(page1Row, FI.M(48638)));
            jobj.MainFarmsteadProvinceCode = TaxFormProcessor.XmlProvCode(temp);
            // Item1 when the answer equals FI.M(467); any other answer, including blank, gives
            // Item0. The disaster indicator is set only for FI.M(390).
            jobj.ProductionCycleCompletionIndicator = GetString(page1Row, FI.M(48552)).Equals(FI.M(467)) ? TaxEngine2014.CRAXML.ProductionCycleCompletionIndicator.Item1 : TaxEngine2014.CRAXML.ProductionCycleCompletionIndicator.Item0;
            if ((GetString(page1Row, FI.M(48563)).Equals(FI.M(390))))
            {
                jobj.ProductionCycleDisasterIndicator = TaxEngine2014.CRAXML.ProductionCycleDisasterIndicator.Item1;
                jobj.ProductionCycleDisasterIndicatorSpecified = true;
            }
            jobj.PublicOfficeAAFCEmployeeIndicator = GetString(page1Row, FI.M(48574)).Equals(FI.M(467)) ? TaxEngine2014.CRAXML.PublicOfficeAAFCEmployeeIndicator.Item1 : TaxEngine2014.CRAXML.PublicOfficeAAFCEmployeeIndicator.Item0;
            #region segment 4
            // The counting pass must use the same conditions as the filling pass below, including
            // the two skipped line keys and the FI.M(369) year split. Otherwise the arrays sized
            // here will not match the entries written into them and the filling pass will index
            // past their ends.
            TaxDataRep.T1175P2Row tRowRep = this.engMgr.DataCache.T1175P2.Rows[this.rowId] as TaxDataRep.T1175P2Row;
            int numPara = 0;
            int numYear = 0;
            int numOther = 0;
            for (int i = 0; i < ReturnFields.GetLength(0); ++i)
            {
                DataRow tmpRow = null;
                string formName = ReturnFields[i, 2];
                if (formName == FI.M(366))
                {
                    tmpRow = this.page1Row;
                }
                else if (formName == FI.M(369))
                {
                    tmpRow = this.page2Row;
                }
                else if (formName == FI.M(1211520))
                {
                    tmpRow = tRowRep;
                }
                else
                {
                    tmpRow = this.page3Row;
                }
                double chkValue = ToDbl(tmpRow[ReturnFields[i, 1]]);
                if (((int)chkValue) != 0)
                {
                    if (char.IsDigit(ReturnFields[i, 0].ToCharArray()[0]))
                    {
                        // Rows keyed FI.M(1295849) or FI.M(1295858) are not counted as return
                        // lines, matching the skip in the filling pass.
                        if (!ReturnFields[i, 0].Equals(FI.M(1295849)))
                            if (!ReturnFields[i, 0].Equals(FI.M(1295858)))
                                numPara++;
                    }
                    else
                    {
                        if (ReturnFields[i, 2].Equals(FI.M(369)))
                        {
                            numYear++;
                        }
                        else
                        {
                            numOther++;
                        }
                    }
                }
            }
            // Reserves the slot for the extra line added when L9944 is zero after the filling
            // pass.
            if (page1Row.L9944 == 0)
                numPara++;
            int numComFormatRow = 0;
            TaxEngine2014.CRAXML.CommodityTotalReturnLineType[] commodTotArr = null;
            TaxEngine2014.CRAXML.GenericReturnLineType[] genRetArr = null;

            TaxEngine2014.CRAXML.CommodityType[] commodYearArr = null;
            TaxEngine2014.CRAXML.CommodityType[] commodOtherArr = null;

            // numComFormatRow ends up as 0, 1 or 2: one commodity group for page 2 entries and one
            // for all other non-digit entries.
            if (numYear != 0)
                numComFormatRow++;
            if (numOther != 0)
                numComFormatRow++;

            if (numComFormatRow != 0)
            {
                commodTotArr = new TaxEngine2014.CRAXML.CommodityTotalReturnLineType[numComFormatRow];

                if (numYear != 0)
                    commodYearArr = new TaxEngine2014.CRAXML.CommodityType[numYear];
                if (numOther != 0)
                    commodOtherArr = new TaxEngine2014.CRAXML.CommodityType[numOther];
            }
            if (numPara != 0)
                genRetArr = new TaxEngine2014.CRAXML.GenericReturnLineType[numPara];

            int yearIndex = 0;
            int otherIndex = 0;
            int paraIndex = 0;
            for (int i = 0; i < ReturnFields.GetLength(0); ++i)
            {
                DataRow tmpRow = null;
                string formName = ReturnFields[i, 2];
                if (formName == FI.M(366))
                {
                    tmpRow = this.page1Row;
                }
                else if (formName == FI.M(369))
                {
                    tmpRow = this.page2Row;
                }
                else if (formName == FI.M(1211520))
                {
                    tmpRow = tRowRep;
                }
                else
                {
                    tmpRow = this.page3Row;
                }
                double chkValue = ToDbl(tmpRow[ReturnFields[i, 1]]);
                if (((int)chkValue) != 0)
                {
                    chkValue = Math.Round(chkValue, 2);
                    // A digit key becomes a generic return line built by RTLine. A non-digit key
                    // becomes a commodity with its code padded to three characters and the amount
                    // truncated to an int.
                    if (char.IsDigit(ReturnFields[i, 0].ToCharArray()[0]))
                    {
                        if (!ReturnFields[i, 0].Equals(FI.M(1295849)))
                            if (!ReturnFields[i, 0].Equals(FI.M(1295858)))
                            {
                                chkValue = Math.Round(chkValue, 2);
                                genRetArr[paraIndex++] = RTLine(ReturnFields[i, 0], chkValue);
                            }
                    }
                    else
                    {
                        TaxEngine2014.CRAXML.CommodityType comod = new TaxEngine2014.CRAXML.CommodityType();
                        comod.CommodityAmount = Convert.ToString((int)chkValue);
                        string commodNum = tmpRow[ReturnFields[i, 0]].ToString();
                        while (commodNum.Length < 3)
                        {
                            commodNum = FI.M(100) + commodNum;
                        }
                        comod.CommodityCode = commodNum;
                        if (ReturnFields[i, 2].Equals(FI.M(369)))
                        {
                            commodYearArr[yearIndex] = comod;
                            yearIndex++;
                        }
                        else
                        {
                            commodOtherArr[otherIndex] = comod;
                            otherIndex++;
                        }
                    }
                }
            }
            // Uses the extra slot counted earlier. FI.M(10709) is also the key of ReturnFields row
            // 132, which reads from page 1.
            if (page1Row.L9944 == 0)
            {
                genRetArr[paraIndex++] = RTLine(FI.M(10709), 1);
            }
            if (numComFormatRow != 0)
            {
                int totIndex = 0;
                // The page 2 commodities are grouped under Item9950 with page 2's L9950 as the
                // total, and all others under Item9960 with page 3's L9960 as the total.
                if (numYear > 0)
                {
                    commodTotArr[totIndex] = new TaxEngine2014.CRAXML.CommodityTotalReturnLineType();
                    commodTotArr[totIndex].Commodity = commodYearArr;
                    commodTotArr[totIndex].CommodityTotalFieldCode = TaxEngine2014.CRAXML.CommodityTotalFieldCode.Item9950;
                    commodTotArr[totIndex].FieldAmount = Convert.ToString(page2Row.L9950);
                    totIndex++;
                }
                if (numOther > 0)
                {
                    commodTotArr[totIndex] = new TaxEngine2014.CRAXML.CommodityTotalReturnLineType();
                    commodTotArr[totIndex].Commodity = commodOtherArr;
                    commodTotArr[totIndex].CommodityTotalFieldCode = TaxEngine2014.CRAXML.CommodityTotalFieldCode.Item9960;
                    commodTotArr[totIndex].FieldAmount = Convert.ToString(page3Row.L9960);
                }

                jobj.CommodityTotalReturnLine = commodTotArr;
            }
            if (numPara != 0)
                jobj.ReturnLine = genRetArr;
            #endregion
            //attach to sfd header
            selectedFinancialData.Item = jobj;
            selectedFinancialData.ItemElementName = TaxEngine2014.CRAXML.ItemChoiceType.AgriStabilityAgriInvestProgramFarmingData;
        }

        /// <summary>
        /// Sets every column except FI.M(7028) to an empty string in tables FI.M(14), FI.M(26132)
        /// and FI.M(6608), with processing suspended. row_id only supplies the rows whose column
        /// lists are walked; SetData gets just the table and column names. It returns false when an
        /// exception occurs inside the try block. The finally block resumes processing and
        /// refreshes FI.M(14) whether or not clearing succeeded.
        /// </summary>
        public static bool ClearForm(TaxEngineManager engMgr, int row_id)
        {
            // These lookups are outside the try block, so an out-of-range row_id throws to the
            // caller. A null row only fails inside the try, when its Table is read, and that
            // yields false.
            TaxDataRep.T1163P1Row row1 = engMgr.DataCache.T1163P1.Rows[row_id] as TaxDataRep.T1163P1Row;
            TaxDataRep.T1163P2Row row2 = engMgr.DataCache.T1163P2.Rows[row_id] as TaxDataRep.T1163P2Row;
            TaxDataRep.T1163P3Row row3 = engMgr.DataCache.T1163P3.Rows[row_id] as TaxDataRep.T1163P3Row;
            try
            {
                // Suspending processing before the SetData calls lets the columns be cleared
                // without recalculation in between. The finally block must run to resume it.
                engMgr.SuspendProcessing(true);
                foreach (DataColumn col in row1.Table.Columns)
                {
                    if ((col.ColumnName.Equals(FI.M(7028))))
                    {
                        continue;
                    }
                    engMgr.SetData(FI.M(14), col.ColumnName, string.Empty);
                }
                foreach (DataColumn col in row2.Table.Columns)
                {
                    if ((col.ColumnName.Equals(FI.M(7028))))
                    {
                        continue;
                    }
                    engMgr.SetData(FI.M(26132), col.ColumnName, string.Empty);
                }
                foreach (DataColumn col in row3.Table.Columns)
                {
                    if ((col.ColumnName.Equals(FI.M(7028))))
                    {
                        continue;
                    }
                    engMgr.SetData(FI.M(6608), col.ColumnName, string.Empty);
                }
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                // Resuming and refreshing happen on both success and failure, so the engine is
                // never left suspended by this method.
                engMgr.ResumeProcessing();
                engMgr.RefreshTable(FI.M(14));
            }
            return true;
        }
    }
}
