/*
 * Computes, checks and exports one numbered slot of an activity statement whose data lives in four
 * typed DataTables (T2124P1 to T2124P4), one row per table for each slot. The slot index passed to
 * the constructor falls into one of four ranges, 0–5, 6–11, 12–17 and 18–23, and the range picks
 * the income chain, the line map and the form title. ZI is the calculation pass. It derives
 * per-class addition, disposition, rate and allowance figures for up to ten class rows, then runs
 * the income, vehicle, net-income, home-expense and adjusted-income steps in a fixed order,
 * because each step reads fields the previous one wrote. AI, HI with the Create…Activity builders,
 * KI and RSK each export the slot, walking the same line map, choosing the source row from its
 * third column and skipping near-zero amounts. The static SHK and IHK copy a slot's four rows into
 * another RMR or blank them.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.IO;

namespace A
{
    /// <summary>
    /// Each instance is bound to one slot index for its whole life. The four part rows it caches
    /// are live DataRows, so every calculation writes straight into the tables they belong to.
    /// </summary>
    public class VWR : FSB
    {
        /// <summary>
        /// Lower bounds of the four slot-index ranges that GSK, MSK, ESK and ASK test. The
        /// constructor's title arithmetic (Z - 6 + 1 and so on) repeats these bounds as literals,
        /// so changing one set without the other shifts the numbering.
        /// </summary>
        public const int AH = 0;
        public const int HH = 6;
        public const int SH = 12;
        public const int IH = 18;
        /// <summary>
        /// Number of class rows scanned on part 3. Column names are built as a prefix plus 1 up to
        /// this count, so a row number with no matching column would make the DataRow indexer
        /// throw.
        /// </summary>
        private static int MaxClassRows = 10;
        /// <summary>
        /// The rows of the four tables whose B equals the slot index, found once in the
        /// constructor. Every calculation reads and writes these rows in place.
        /// </summary>
        private ZenleRex.TaxEngine2014.TaxDataRep.RBQ part1Row;
        private ZenleRex.TaxEngine2014.TaxDataRep.DBQ part2Row;
        private ZenleRex.TaxEngine2014.TaxDataRep.FBQ part3Row;
        private ZenleRex.TaxEngine2014.TaxDataRep.YBQ part4Row;
        /// <summary>
        /// Looked up only in the fishing branch of the constructor and null for every other slot.
        /// ZI tests it for null before using it.
        /// </summary>
        private ZenleRex.TaxEngine2014.TaxDataRep.QVB fishingCcaRow;
        /// <summary>
        /// Built in the constructor as a prefix, the one-based position within the range, and a
        /// suffix. CI and ZI pass it along with their messages.
        /// </summary>
        private string formTitle;
        /// <summary>
        /// Class values accepted by ZI's class loop, 47 entries with no repeats. A class row whose
        /// value is not in this list keeps a rate of 0 and so gets no allowance. Matching uses
        /// exact double equality, so 10.1, 43.1 and 43.2 must be stored exactly as written here.
        /// </summary>
        private static double[] ccaClasses;
        /// <summary>
        /// One of the three static maps, chosen by range. Each map row holds an output line code, a
        /// column name, and a selector that names which of the four part rows the column is read
        /// from.
        /// </summary>
        private string[,] lineMap;
        /// <summary>
        /// Slot index given to the constructor. Its range decides every branch in this class.
        /// </summary>
        protected int VH;
        /// <summary>
        /// Protected aliases of the four part rows for derived classes. The constructor assigns
        /// them the same references as the private fields.
        /// </summary>
        protected ZenleRex.TaxEngine2014.TaxDataRep.RBQ XS;
        protected ZenleRex.TaxEngine2014.TaxDataRep.DBQ KS;
        protected ZenleRex.TaxEngine2014.TaxDataRep.FBQ ZS;
        protected ZenleRex.TaxEngine2014.TaxDataRep.YBQ BS;
        /// <summary>
        /// Shared by every instance and built once in the static constructor.
        /// </summary>
        private static string[,] BusinessLineMap;
        private static string[,] ProfessionalLineMap;
        private static string[,] FishingLineMap;

        /// <summary>
        /// Binds the instance to slot Z. Each loop stops at the first row whose B equals Z; if no
        /// row matches, the field is left on the last row of that table. The range of Z then picks
        /// the line map, the title, and the starting EZ and AZ values.
        /// </summary>
        public VWR(RMR K, int Z)
            : base(K)
        {
            foreach (DataRow dataRow in L.RQ.T2124P1.Rows)
            {
                part1Row = dataRow as ZenleRex.TaxEngine2014.TaxDataRep.RBQ;
                if (part1Row.B == Z) break;
            }
            foreach (DataRow dataRow in L.RQ.T2124P2.Rows)
            {
                part2Row = dataRow as ZenleRex.TaxEngine2014.TaxDataRep.DBQ;
                if (part2Row.B == Z) break;
            }
            foreach (DataRow dataRow in L.RQ.T2124P3.Rows)
            {
                part3Row = dataRow as ZenleRex.TaxEngine2014.TaxDataRep.FBQ;
                if (part3Row.B == Z) break;
            }
            foreach (DataRow dataRow in L.RQ.T2124P4.Rows)
            {
                part4Row = dataRow as ZenleRex.TaxEngine2014.TaxDataRep.YBQ;
                if (part4Row.B == Z) break;
            }
            this.XS = part1Row;
            this.KS = part2Row;
            this.ZS = part3Row;
            this.BS = part4Row;
            // Reset here so that only the fishing branch below can fill it.
            this.fishingCcaRow = null;
            this.VH = Z;
            // Titles count from 1 within each range. For Z = 8, MSK holds and the title number is
            // 8 - 6 + 1 = 3. For Z = 2, the first branch gives 2 + 1 = 3.
            if (this.GSK)
            {
                this.lineMap = BusinessLineMap;
                this.formTitle = DER.Z(1289168) + Convert.ToString(Z + 1) + DER.Z(5285);
                // The two business-style branches give EZ and AZ one pair of values, the
                // professional branch swaps them, and the fishing branch gives both the same
                // value. ZI restores these pairs when its flag checks trigger.
                this.part1Row.EZ = DER.Z(390);
                this.part1Row.AZ = DER.Z(12938);
            }
            else if (this.MSK)
            {
                this.lineMap = BusinessLineMap;
                this.formTitle = DER.Z(1289191) + Convert.ToString(Z - 6 + 1) + DER.Z(5285);
                this.part1Row.EZ = DER.Z(390);
                this.part1Row.AZ = DER.Z(12938);
            }
            else if (this.ESK)
            {
                this.lineMap = ProfessionalLineMap;
                this.formTitle = DER.Z(1289228) + Convert.ToString(Z - 12 + 1) + DER.Z(5285);
                this.part1Row.AZ = DER.Z(390);
                this.part1Row.EZ = DER.Z(12938);
            }
            else
            {
                // Indexes of 24 or more fit no range and return here, with lineMap and formTitle
                // left unset.
                if (!this.ASK) return;
                this.lineMap = FishingLineMap;
                this.formTitle = DER.Z(1289251) + Convert.ToString(Z - 18 + 1) + DER.Z(5285);
                this.part1Row.AZ = DER.Z(12938);
                this.part1Row.EZ = DER.Z(12938);
                // Same first-match search as above, on the table used only by the fishing range.
                foreach (DataRow dataRow in L.RQ.FCCA1972.Rows)
                {
                    fishingCcaRow = dataRow as ZenleRex.TaxEngine2014.TaxDataRep.QVB;
                    if (fishingCcaRow.B == Z) break;
                }
            }
        }

        /// <summary>
        /// Runs once before the class is first used. ProfessionalLineMap repeats BusinessLineMap
        /// except for the eight rows after the fourth. FishingLineMap has its own order and several
        /// different columns.
        /// </summary>
        static VWR()
        {
            ccaClasses = new double[]
            {
                1.0, 2.0, 3.0, 4.0, 5.0, 6.0, 7.0, 8.0, 9.0, 10.0, 10.1, 11.0, 12.0, 13.0, 14.0, 16.0,
                17.0, 18.0, 20.0, 21.0, 22.0, 23.0, 25.0, 26.0, 27.0, 28.0, 29.0, 30.0, 31.0, 32.0, 33.0, 34.0,
                35.0, 37.0, 38.0, 39.0, 40.0, 41.0, 42.0, 43.0, 43.1, 43.2, 44.0, 45.0, 46.0, 50.0, 52.0
            };
            // Row order is output order for every exporter. The third column is compared with
            // DER.Z(366), DER.Z(369) and DER.Z(372) to choose part1Row, part2Row or part3Row; any
            // other value reads part4Row.
            BusinessLineMap = new string[,]
            {
                { DER.Z(1289264), DER.Z(60728), DER.Z(366) },
                { DER.Z(1289273), DER.Z(60739), DER.Z(366) },
                { DER.Z(1221446), DER.Z(60765), DER.Z(366) },
                { DER.Z(11729), DER.Z(60808), DER.Z(366) },
                { DER.Z(1289282), DER.Z(60847), DER.Z(366) },
                { DER.Z(1289291), DER.Z(60858), DER.Z(366) },
                { DER.Z(1289300), DER.Z(60869), DER.Z(366) },
                { DER.Z(1289309), DER.Z(60880), DER.Z(366) },
                { DER.Z(1289318), DER.Z(60891), DER.Z(366) },
                { DER.Z(1289327), DER.Z(60932), DER.Z(366) },
                { DER.Z(1289336), DER.Z(60943), DER.Z(366) },
                { DER.Z(10673), DER.Z(60954), DER.Z(366) },
                { DER.Z(1221455), DER.Z(60965), DER.Z(366) },
                { DER.Z(1289345), DER.Z(60976), DER.Z(366) },
                { DER.Z(1289354), DER.Z(60987), DER.Z(366) },
                { DER.Z(1289363), DER.Z(60998), DER.Z(366) },
                { DER.Z(1289372), DER.Z(61009), DER.Z(366) },
                { DER.Z(1221464), DER.Z(61020), DER.Z(366) },
                { DER.Z(1221473), DER.Z(61031), DER.Z(366) },
                { DER.Z(1221482), DER.Z(61042), DER.Z(366) },
                { DER.Z(1221491), DER.Z(61053), DER.Z(366) },
                { DER.Z(210), DER.Z(61064), DER.Z(366) },
                { DER.Z(1221500), DER.Z(61075), DER.Z(366) },
                { DER.Z(1221509), DER.Z(61086), DER.Z(366) },
                { DER.Z(1289381), DER.Z(61097), DER.Z(366) },
                { DER.Z(1221518), DER.Z(61108), DER.Z(366) },
                { DER.Z(1221527), DER.Z(61119), DER.Z(366) },
                { DER.Z(1289390), DER.Z(61130), DER.Z(366) },
                { DER.Z(1221536), DER.Z(61141), DER.Z(366) },
                { DER.Z(231), DER.Z(61152), DER.Z(366) },
                { DER.Z(1221545), DER.Z(61163), DER.Z(366) },
                { DER.Z(1221554), DER.Z(61174), DER.Z(366) },
                { DER.Z(1289399), DER.Z(52615), DER.Z(366) },
                { DER.Z(1221599), DER.Z(52626), DER.Z(366) },
                { DER.Z(1289408), DER.Z(13338), DER.Z(366) },
                { DER.Z(10682), DER.Z(61226), DER.Z(366) },
                { DER.Z(1221608), DER.Z(50337), DER.Z(369) },
                { DER.Z(1221617), DER.Z(59324), DER.Z(369) },
                { DER.Z(1221572), DER.Z(59348), DER.Z(369) },
                { DER.Z(10709), DER.Z(50348), DER.Z(369) },
                { DER.Z(1289417), DER.Z(55019), DER.Z(369) },
                { DER.Z(1289426), DER.Z(55030), DER.Z(369) },
                { DER.Z(1289435), DER.Z(55041), DER.Z(369) },
                { DER.Z(1221626), DER.Z(54763), DER.Z(372) },
                { DER.Z(1221635), DER.Z(54844), DER.Z(372) },
                { DER.Z(1221644), DER.Z(54883), DER.Z(372) },
                { DER.Z(1221653), DER.Z(54964), DER.Z(372) },
                { DER.Z(1221662), DER.Z(54975), DER.Z(372) },
                { DER.Z(1221671), DER.Z(54986), DER.Z(372) }
            };
            ProfessionalLineMap = new string[,]
            {
                { DER.Z(1289264), DER.Z(60728), DER.Z(366) },
                { DER.Z(1289273), DER.Z(60739), DER.Z(366) },
                { DER.Z(1221446), DER.Z(60765), DER.Z(366) },
                { DER.Z(11729), DER.Z(60808), DER.Z(366) },
                { DER.Z(1221455), DER.Z(60965), DER.Z(366) },
                { DER.Z(1289345), DER.Z(60976), DER.Z(366) },
                { DER.Z(1289354), DER.Z(60987), DER.Z(366) },
                { DER.Z(1289363), DER.Z(60998), DER.Z(366) },
                { DER.Z(1289372), DER.Z(61009), DER.Z(366) },
                { DER.Z(1221464), DER.Z(61020), DER.Z(366) },
                { DER.Z(1221473), DER.Z(61031), DER.Z(366) },
                { DER.Z(1221482), DER.Z(61042), DER.Z(366) },
                { DER.Z(1221491), DER.Z(61053), DER.Z(366) },
                { DER.Z(210), DER.Z(61064), DER.Z(366) },
                { DER.Z(1221500), DER.Z(61075), DER.Z(366) },
                { DER.Z(1221509), DER.Z(61086), DER.Z(366) },
                { DER.Z(1289381), DER.Z(61097), DER.Z(366) },
                { DER.Z(1221518), DER.Z(61108), DER.Z(366) },
                { DER.Z(1221527), DER.Z(61119), DER.Z(366) },
                { DER.Z(1289390), DER.Z(61130), DER.Z(366) },
                { DER.Z(1221536), DER.Z(61141), DER.Z(366) },
                { DER.Z(231), DER.Z(61152), DER.Z(366) },
                { DER.Z(1221545), DER.Z(61163), DER.Z(366) },
                { DER.Z(1221554), DER.Z(61174), DER.Z(366) },
                { DER.Z(1289399), DER.Z(52615), DER.Z(366) },
                { DER.Z(1221599), DER.Z(52626), DER.Z(366) },
                { DER.Z(1289408), DER.Z(13338), DER.Z(366) },
                { DER.Z(10682), DER.Z(61226), DER.Z(366) },
                { DER.Z(1221608), DER.Z(50337), DER.Z(369) },
                { DER.Z(1221617), DER.Z(59324), DER.Z(369) },
                { DER.Z(1221572), DER.Z(59348), DER.Z(369) },
                { DER.Z(10709), DER.Z(50348), DER.Z(369) },
                { DER.Z(1289417), DER.Z(55019), DER.Z(369) },
                { DER.Z(1289426), DER.Z(55030), DER.Z(369) },
                { DER.Z(1289435), DER.Z(55041), DER.Z(369) },
                { DER.Z(1221626), DER.Z(54763), DER.Z(372) },
                { DER.Z(1221635), DER.Z(54844), DER.Z(372) },
                { DER.Z(1221644), DER.Z(54883), DER.Z(372) },
                { DER.Z(1221653), DER.Z(54964), DER.Z(372) },
                { DER.Z(1221662), DER.Z(54975), DER.Z(372) },
                { DER.Z(1221671), DER.Z(54986), DER.Z(372) }
            };
            FishingLineMap = new string[,]
            {
                { DER.Z(1289444), DER.Z(61314), DER.Z(366) },
                { DER.Z(11729), DER.Z(60808), DER.Z(366) },
                { DER.Z(1289453), DER.Z(61430), DER.Z(366) },
                { DER.Z(1289462), DER.Z(61441), DER.Z(366) },
                { DER.Z(1289372), DER.Z(61009), DER.Z(366) },
                { DER.Z(1289471), DER.Z(61452), DER.Z(366) },
                { DER.Z(1221464), DER.Z(61020), DER.Z(366) },
                { DER.Z(1221473), DER.Z(61031), DER.Z(366) },
                { DER.Z(210), DER.Z(61064), DER.Z(366) },
                { DER.Z(1289354), DER.Z(60987), DER.Z(366) },
                { DER.Z(1221500), DER.Z(61075), DER.Z(366) },
                { DER.Z(1221509), DER.Z(61086), DER.Z(366) },
                { DER.Z(1289480), DER.Z(61463), DER.Z(366) },
                { DER.Z(1221518), DER.Z(61108), DER.Z(366) },
                { DER.Z(1221536), DER.Z(61141), DER.Z(366) },
                { DER.Z(1289489), DER.Z(61523), DER.Z(366) },
                { DER.Z(1221554), DER.Z(61174), DER.Z(366) },
                { DER.Z(1221599), DER.Z(52626), DER.Z(366) },
                { DER.Z(1289399), DER.Z(52615), DER.Z(366) },
                { DER.Z(1289408), DER.Z(13338), DER.Z(366) },
                { DER.Z(10682), DER.Z(61226), DER.Z(366) },
                { DER.Z(1221617), DER.Z(59324), DER.Z(369) },
                { DER.Z(1221572), DER.Z(59348), DER.Z(369) },
                { DER.Z(10709), DER.Z(50348), DER.Z(369) },
                { DER.Z(1289417), DER.Z(55019), DER.Z(369) },
                { DER.Z(1289426), DER.Z(55030), DER.Z(369) },
                { DER.Z(1289435), DER.Z(55041), DER.Z(369) },
                { DER.Z(1221626), DER.Z(54763), DER.Z(372) },
                { DER.Z(1221635), DER.Z(54844), DER.Z(372) },
                { DER.Z(1221644), DER.Z(54883), DER.Z(372) },
                { DER.Z(1221653), DER.Z(54964), DER.Z(372) },
                { DER.Z(1221662), DER.Z(54975), DER.Z(372) },
                { DER.Z(1221671), DER.Z(54986), DER.Z(372) }
            };
        }

        /// <summary>
        /// Exposes part1Row to derived classes.
        /// </summary>
        protected ZenleRex.TaxEngine2014.TaxDataRep.RBQ WSK => this.part1Row;

        /// <summary>
        /// GSK, MSK, ESK and ASK split indexes into 0–5, 6–11, 12–17 and 18–23. Negative indexes
        /// also satisfy GSK, and 24 or more satisfies none of them.
        /// </summary>
        protected bool GSK => this.VH < 6;

        protected bool MSK => this.VH >= 6 && this.VH < 12;

        protected bool ESK => this.VH >= 12 && this.VH < 18;

        protected bool ASK => this.VH >= 18 && this.VH < 24;

        /// <summary>
        /// Reads the class stored in the given part-3 class row and defers to PHK. netAdditions is
        /// passed along, but PHK's answer depends only on the class.
        /// </summary>
        private bool AppliesHalfYearRule(int classRow, double netAdditions)
        {
            double ccaClass = this.ToDouble(this.part3Row[DER.Z(23203) + classRow]);
            return this.PHK(ccaClass, netAdditions);
        }

        /// <summary>
        /// Returns false only when the class truncates to 52. Class 52 therefore skips the halving
        /// step in ZI, and every other class is halved.
        /// </summary>
        protected bool PHK(double K, double Z)
        {
            return (int)K != 52;
        }

        /// <summary>
        /// Maps a class to its rate as a percentage, which ZI divides by 100 when applying it.
        /// Classes not listed give 0.0, so their allowance is zero.
        /// </summary>
        protected double NHK(double K)
        {
            // The fractional classes are tested through UJ before the integer switch. This matters
            // for 43.2, which gets 50 instead of class 43's 30, and for 8.1, which gets 33.333
            // instead of class 8's 20.
            if (this.UJ(K, 10.1) || this.UJ(K, 43.1))
                return 30.0;
            if (this.UJ(K, 43.2))
                return 50.0;
            if (this.UJ(K, 8.1))
                return 33.333;
            // The cast truncates, so any value not caught above uses its integer case. For
            // example, 7.9 reads as class 7 and gets 15.0.
            switch ((int)K)
            {
                case 1:
                    return 4.0;
                case 2:
                case 4:
                    return 6.0;
                case 3:
                case 26:
                    return 5.0;
                case 5:
                case 6:
                    return 10.0;
                case 7:
                    return 15.0;
                case 8:
                    return 20.0;
                case 9:
                case 39:
                case 41:
                case 44:
                    return 25.0;
                case 10:
                case 28:
                case 38:
                case 40:
                case 43:
                case 46:
                    return 30.0;
                case 11:
                    return 35.0;
                case 12:
                case 13:
                case 14:
                case 23:
                case 25:
                case 27:
                case 34:
                case 52:
                    return 100.0;
                case 16:
                    return 40.0;
                case 17:
                    return 8.0;
                case 18:
                    return 60.0;
                case 20:
                    return 20.0;
                case 21:
                case 22:
                case 29:
                    return 50.0;
                case 30:
                    return 40.0;
                case 31:
                    return 5.0;
                case 32:
                    return 10.0;
                case 33:
                case 37:
                    return 15.0;
                case 35:
                    return 7.0;
                case 42:
                    return 12.0;
                case 45:
                    return 45.0;
                case 50:
                    return 55.0;
                default:
                    return 0.0;
            }
        }

        /// <summary>
        /// Chooses the code check by range: JXK for fishing slots, LXK for all others.
        /// </summary>
        private bool IsValidIndustryCode(string code)
        {
            return !this.ASK ? this.LXK(code) : this.JXK(code);
        }

        /// <summary>
        /// For one class row, adds up the ten addition amounts whose paired class field equals
        /// ccaClass, and stores the total in that row's additions column. The amounts XR through CD
        /// are computed earlier in ZI, so this must run after those lines. Example: if NQ and JQ
        /// both hold 8, with XR = 1000 and ZR = 500, the class-8 row gets 1500.
        /// </summary>
        private void SumAdditions(double ccaClass, int classRow)
        {
            double total = 0.0;
            if (this.part3Row.NQ == ccaClass)
                total += this.part3Row.XR;
            if (this.part3Row.LQ == ccaClass)
                total += this.part3Row.KR;
            if (this.part3Row.JQ == ccaClass)
                total += this.part3Row.ZR;
            if (this.part3Row.UQ == ccaClass)
                total += this.part3Row.BR;
            if (this.part3Row.VQ == ccaClass)
                total += this.part3Row.QR;
            if (this.part3Row.XC == ccaClass)
                total += this.part3Row.CR;
            if (this.part3Row.FR == ccaClass)
                total += this.part3Row.ZD;
            if (this.part3Row.YR == ccaClass)
                total += this.part3Row.BD;
            if (this.part3Row.OR == ccaClass)
                total += this.part3Row.QD;
            if (this.part3Row.WR == ccaClass)
                total += this.part3Row.CD;
            // The column name is the prefix followed by the row number, so row 3 writes the column
            // whose name ends in 3.
            this.part3Row[DER.Z(32815) + classRow] = (object)total;
        }

        /// <summary>
        /// Same pattern as SumAdditions, over the six disposition amounts PD, ND, JD, WF, GF and
        /// MF, written to the row's dispositions column.
        /// </summary>
        private void SumDispositions(double ccaClass, int classRow)
        {
            double total = 0.0;
            // DD is cast to double before the comparison. The other five class fields are compared
            // as they are.
            if ((double)this.part3Row.DD == ccaClass)
                total += this.part3Row.PD;
            if (this.part3Row.FD == ccaClass)
                total += this.part3Row.ND;
            if (this.part3Row.YD == ccaClass)
                total += this.part3Row.JD;
            if (this.part3Row.VD == ccaClass)
                total += this.part3Row.WF;
            if (this.part3Row.XF == ccaClass)
                total += this.part3Row.GF;
            if (this.part3Row.KF == ccaClass)
                total += this.part3Row.MF;
            this.part3Row[DER.Z(65138) + classRow] = (object)total;
        }

        /// <summary>
        /// Computes the part-4 vehicle figures and hands the combined total to part1Row.XQ. It must
        /// run before the net-income step, because every net-income method includes XQ in WQ.
        /// </summary>
        private void CalculateVehicleExpenses()
        {
            // Each of the four blocks below caps a product or difference by another value. KZ
            // becomes min(JK, VK * XZ), DZ becomes min(BZ, CZ * RZ), SZ becomes min(AZ - YZ, HZ),
            // and KB becomes min(VZ - TZ, XB). Each is then copied to D, DK, A and GK.
            this.part4Row.UK = this.part4Row.VK * this.part4Row.XZ;
            this.part4Row.KZ = this.part4Row.JK;
            if (this.part4Row.KZ > this.part4Row.UK)
                this.part4Row.KZ = this.part4Row.UK;
            this.part4Row.D = this.part4Row.KZ;
            this.part4Row.QZ = this.part4Row.CZ * this.part4Row.RZ;
            this.part4Row.DZ = this.part4Row.BZ;
            if (this.part4Row.DZ > this.part4Row.QZ)
                this.part4Row.DZ = this.part4Row.QZ;
            this.part4Row.DK = this.part4Row.DZ;
            // GZ and LZ are 85 percent of MZ and JZ. For MZ = 2000, GZ = 1700.
            this.part4Row.GZ = this.part4Row.MZ * 0.85;
            this.part4Row.EZ = this.part4Row.AZ - this.part4Row.YZ;
            this.part4Row.SZ = this.part4Row.EZ;
            if (this.part4Row.SZ > this.part4Row.HZ)
                this.part4Row.SZ = this.part4Row.HZ;
            this.part4Row.A = this.part4Row.SZ;
            this.part4Row.LZ = this.part4Row.JZ * 0.85;
            this.part4Row.UZ = this.part4Row.VZ - this.part4Row.TZ;
            this.part4Row.KB = this.part4Row.UZ;
            if (this.part4Row.KB > this.part4Row.XB)
                this.part4Row.KB = this.part4Row.XB;
            this.part4Row.GK = this.part4Row.KB;
            double firstExpenses = 0.0;
            for (int line = 3; line <= 10; ++line)
                firstExpenses += this.ToDouble(this.part4Row[DER.Z(50292) + (object)line + DER.Z(366)]);
            this.part4Row.V = firstExpenses;
            // The ratio stays 0 unless TJ accepts C, so the division by C runs only on that
            // branch. With Q = 8000 and C = 20000 the ratio is 0.4, and V = 5000 then gives XK =
            // 2000.
            double firstRatio = 0.0;
            if (this.TJ(this.part4Row.C))
                firstRatio = (double)this.part4Row.Q / (double)this.part4Row.C;
            this.part4Row.XK = this.part4Row.V * firstRatio;
            this.part4Row.BK = this.part4Row.XK + this.part4Row.KK + this.part4Row.ZK;
            // A second, parallel block on the columns ending with the second suffix produces PK.
            // NK is the sum of both blocks.
            double secondExpenses = 0.0;
            for (int line = 3; line <= 10; ++line)
                secondExpenses += this.ToDouble(this.part4Row[DER.Z(50292) + (object)line + DER.Z(369)]);
            this.part4Row.AK = secondExpenses;
            double secondRatio = 0.0;
            if (this.TJ(this.part4Row.CK))
                secondRatio = this.part4Row.QK / (double)this.part4Row.CK;
            this.part4Row.HK = this.part4Row.AK * secondRatio;
            this.part4Row.PK = this.part4Row.HK + this.part4Row.IK + this.part4Row.TK;
            this.part4Row.NK = this.part4Row.BK + this.part4Row.PK;
            // Hands the combined total to part 1, where the net-income methods add it into WQ.
            this.part1Row.XQ = this.part4Row.NK;
        }

        /// <summary>
        /// Sum of part2Row.DK and FK, exposed to derived classes.
        /// </summary>
        protected double SSK => this.part2Row.DK + this.part2Row.FK;

        /// <summary>
        /// Ratio TK / IK, or 1.0 when TJ rejects either value, so the division runs only when both
        /// values pass.
        /// </summary>
        protected double ISK
        {
            get
            {
                return this.TJ(this.part2Row.TK) && this.TJ(this.part2Row.IK) ? this.part2Row.TK / this.part2Row.IK : 1.0;
            }
        }

        /// <summary>
        /// Part-2 expense chain, run by ZI after W is set. HK totals seven inputs, TK and VK come
        /// from PU, and JK adds TK, PK and NK. The final figure M is capped by W, with W first
        /// floored at 0.
        /// </summary>
        private void CalculateHomeExpenses()
        {
            this.part2Row.HK = this.part2Row.DK + this.part2Row.FK + this.part2Row.YK + this.part2Row.WK + this.part2Row.GK + this.part2Row.MK + this.part2Row.EK;
            this.part2Row.TK = this.PU(this.part2Row.HK, this.part2Row.IK);
            this.part2Row.JK = this.part2Row.TK + this.part2Row.PK + this.part2Row.NK;
            // A negative W counts as 0, so the cap below is never negative. With W = -500 and JK =
            // 3000, UK = 0 and XZ = 0.
            if (this.part2Row.W < 0.0)
                this.part2Row.UK = 0.0;
            else
                this.part2Row.UK = this.part2Row.W;
            this.part2Row.VK = this.PU(this.part2Row.JK, this.part2Row.UK);
            // XZ is the smaller of JK and UK. JK = 3000 with W = 2000 gives 2000, and that value
            // is copied to M.
            if (this.part2Row.JK < this.part2Row.UK)
                this.part2Row.XZ = this.part2Row.JK;
            else
                this.part2Row.XZ = this.part2Row.UK;
            this.part2Row.M = this.part2Row.XZ;
        }

        private double ToDouble(object value)
        {
            try
            {
                return Convert.ToDouble(value);
            }
            catch (Exception)
            {
                return 0.0;
            }
        }

        /// <summary>
        /// Income chain for slots 0–11. The fields used only by the professional chain are zeroed
        /// first, so they read as 0 in any later sum that includes them.
        /// </summary>
        private void CalculateBusinessIncome()
        {
            this.part1Row.UQ = 0.0;
            this.part1Row.BZ = this.part1Row.XC = this.part1Row.KC = 0.0;
            this.part1Row.QZ = 0.0;
            this.part1Row.CZ = 0.0;
            this.part1Row.RZ = 0.0;
            this.part1Row.DZ = 0.0;
            this.part1Row.YZ = 0.0;
            this.part1Row.OZ = 0.0;
            this.part1Row.WZ = 0.0;
            this.part1Row.SZ = this.part1Row.GZ = 0.0;
            // Only the first slot of each business-style range, index 0 or 6, draws UQ from EU.
            // Every other slot keeps the 0 set above. Within the 6–11 range, the outer test stops
            // the GSK branch from being tried.
            if (this.MSK)
            {
                if (this.VH == 6)
                    this.part1Row.UQ = this.EU(DER.Z(3961), DER.Z(3976));
            }
            else if (this.GSK && this.VH == 0)
                this.part1Row.UQ = this.EU(DER.Z(3961), DER.Z(16290));
            // The totals chain forward in order: HK, KZ, JK, XZ, then IZ (also copied to HZ), NZ,
            // MZ, UZ, DB and OB. The last step, WB = UZ - OB, is what CalculateBusinessNetIncome
            // reads.
            this.part1Row.HK = this.part1Row.UQ + this.part1Row.VQ;
            this.part1Row.KZ = this.part1Row.IK + this.part1Row.TK;
            this.part1Row.JK = this.PU(this.part1Row.HK, this.part1Row.KZ);
            this.part1Row.XZ = this.PU(this.part1Row.UK, this.part1Row.VK);
            this.part1Row.HZ = this.part1Row.IZ = this.part1Row.JK + this.part1Row.XZ;
            this.part1Row.NZ = this.part1Row.LZ + this.part1Row.PZ;
            this.part1Row.MZ = this.part1Row.TZ + this.part1Row.NZ;
            this.part1Row.UZ = this.part1Row.MZ + this.part1Row.IZ;
            this.part1Row.DB = this.part1Row.ZB + this.part1Row.BB + this.part1Row.QB + this.part1Row.CB + this.part1Row.RB;
            this.part1Row.OB = this.PU(this.part1Row.DB, this.part1Row.YB);
            this.part1Row.WB = this.part1Row.UZ - this.part1Row.OB;
        }

        /// <summary>
        /// Professional chain for slots 12–17. It zeroes the inputs used only by the business chain
        /// first.
        /// </summary>
        private void CalculateProfessionalIncome()
        {
            this.part1Row.HZ = this.part1Row.HK = this.part1Row.UQ = this.part1Row.VQ = 0.0;
            this.part1Row.UK = 0.0;
            this.part1Row.VK = 0.0;
            // Only slot 12 draws XC from EU. Other professional slots keep whatever XC already
            // holds.
            if (this.VH == 12)
                this.part1Row.XC = this.EU(DER.Z(3961), DER.Z(16303));
            this.part1Row.BZ = this.part1Row.XC + this.part1Row.KC;
            this.part1Row.YZ = this.part1Row.QZ + this.part1Row.CZ;
            this.part1Row.OZ = this.part1Row.BZ - this.part1Row.YZ;
            this.part1Row.FZ = this.part1Row.RZ - this.part1Row.DZ;
            this.part1Row.SZ = this.part1Row.IZ = this.part1Row.OZ + this.part1Row.WZ + this.part1Row.FZ;
            // A negative total is clamped to 0 in both IZ and SZ. With OZ = -500, WZ = 100 and FZ
            // = 0 the sum is -400, which is stored as 0.
            if (this.part1Row.IZ < 0.0)
                this.part1Row.IZ = this.part1Row.SZ = 0.0;
            this.part1Row.NZ = this.part1Row.LZ + this.part1Row.PZ;
            this.part1Row.MZ = this.part1Row.TZ + this.part1Row.NZ;
            this.part1Row.UZ = this.part1Row.MZ + this.part1Row.IZ;
        }

        /// <summary>
        /// Fishing chain for slots 18–23. Only slot 18 draws UQ from the two EU calls; every other
        /// slot sets it to 0.
        /// </summary>
        private void CalculateFishingIncome()
        {
            if (this.VH == 18)
                this.part1Row.UQ = this.EU(DER.Z(5702), DER.Z(4422)) + this.EU(DER.Z(1068), DER.Z(15545));
            else
                this.part1Row.UQ = 0.0;
            this.part1Row.JQ = this.part1Row.UQ + this.part1Row.VQ;
            // UZ is the sum of eight part-1 fields, including the JQ computed on the line above.
            this.part1Row.UZ = this.part1Row.SQ + this.part1Row.IQ + this.part1Row.TQ + this.part1Row.NQ + this.part1Row.LQ + this.part1Row.JQ + this.part1Row.CC + this.part1Row.DC;
        }

        /// <summary>
        /// WQ sums twenty expense fields, including XQ from the vehicle step. EQ adds GQ and MQ,
        /// and ZI sets MQ from the allowance totals, so this method must run after both.
        /// </summary>
        private void CalculateBusinessNetIncome()
        {
            this.part1Row.WQ = this.part1Row.GB + this.part1Row.EB + this.part1Row.HB + this.part1Row.SB + this.part1Row.IB + this.part1Row.TB + this.part1Row.PB + this.part1Row.JB + this.part1Row.UB + this.part1Row.VB + this.part1Row.XQ + this.part1Row.KQ + this.part1Row.ZQ + this.part1Row.BQ + this.part1Row.QQ + this.part1Row.CQ + this.part1Row.RQ + this.part1Row.DQ + this.part1Row.FQ + this.part1Row.YQ;
            this.part1Row.EQ = this.part1Row.WQ + this.part1Row.GQ + this.part1Row.MQ;
            this.part1Row.AQ = this.part1Row.WB - this.part1Row.EQ;
            // HQ copies AQ unless AQ truncates to 0, in which case it becomes 1.0. AQ = 0.4 and AQ
            // = -0.9 both give 1.0, while AQ = 1.2 gives 1.2.
            if ((int)this.part1Row.AQ == 0)
                this.part1Row.HQ = 1.0;
            else
                this.part1Row.HQ = this.part1Row.AQ;
            // XB and KB copy UZ and WB for later readers of the row.
            this.part1Row.XB = this.part1Row.UZ;
            this.part1Row.KB = this.part1Row.WB;
        }

        /// <summary>
        /// Uses the same twenty-field expense sum as the business version, but net income starts
        /// from UZ because the professional chain computes no WB. XB is zeroed and KB takes UZ.
        /// </summary>
        private void CalculateProfessionalNetIncome()
        {
            this.part1Row.XB = 0.0;
            this.part1Row.WQ = this.part1Row.GB + this.part1Row.EB + this.part1Row.HB + this.part1Row.SB + this.part1Row.IB + this.part1Row.TB + this.part1Row.PB + this.part1Row.JB + this.part1Row.UB + this.part1Row.VB + this.part1Row.XQ + this.part1Row.KQ + this.part1Row.ZQ + this.part1Row.BQ + this.part1Row.QQ + this.part1Row.CQ + this.part1Row.RQ + this.part1Row.DQ + this.part1Row.FQ + this.part1Row.YQ;
            this.part1Row.EQ = this.part1Row.WQ + this.part1Row.GQ + this.part1Row.MQ;
            this.part1Row.AQ = this.part1Row.UZ - this.part1Row.EQ;
            if ((int)this.part1Row.AQ == 0)
                this.part1Row.HQ = 1.0;
            else
                this.part1Row.HQ = this.part1Row.AQ;
            this.part1Row.XB = 0.0;
            this.part1Row.KB = this.part1Row.UZ;
        }

        /// <summary>
        /// TC and JC are computed first because JC is one of the fifteen fields in this version of
        /// WQ. AQ and HQ then follow the same rule as the other two net-income methods.
        /// </summary>
        private void CalculateFishingNetIncome()
        {
            this.part1Row.TC = this.part1Row.EC + this.part1Row.HC + this.part1Row.SC;
            this.part1Row.JC = this.part1Row.TC - this.part1Row.NC;
            this.part1Row.WQ = this.part1Row.OC + this.part1Row.WC + this.part1Row.IB + this.part1Row.GC + this.part1Row.TB + this.part1Row.PB + this.part1Row.VB + this.part1Row.HB + this.part1Row.XQ + this.part1Row.KQ + this.part1Row.MC + this.part1Row.BQ + this.part1Row.RQ + this.part1Row.JC + this.part1Row.YQ;
            this.part1Row.EQ = this.part1Row.WQ + this.part1Row.GQ + this.part1Row.MQ;
            this.part1Row.AQ = this.part1Row.UZ - this.part1Row.EQ;
            if ((int)this.part1Row.AQ == 0)
                this.part1Row.HQ = 1.0;
            else
                this.part1Row.HQ = this.part1Row.AQ;
        }

        /// <summary>
        /// Full recalculation for the bound slot. It returns DER.Z(5666) when it finishes, or an
        /// empty string when a date check stops it early. AI calls it before writing. The order of
        /// the stages below matters because each one reads fields set by the one before.
        /// </summary>
        public override string ZI()
        {
            // A start value must be empty or exactly eight characters long. Any other length sends
            // YPC.EZ to L.ER, blanks C and returns at once, so every total below keeps its value
            // from the previous run.
            string startDate = this.SJ((DataRow)this.part1Row, DER.Z(60403));
            if (startDate.Length != 8 && startDate.Length != 0)
            {
                this.L.ER(DPC.B, YPC.EZ);
                this.part1Row.C = "";
                return "";
            }
            // Same length check for the end value, blanking R instead.
            string endDate = this.SJ((DataRow)this.part1Row, DER.Z(60414));
            if (endDate.Length != 8 && endDate.Length != 0)
            {
                this.L.ER(DPC.B, YPC.EZ);
                this.part1Row.R = "";
                return "";
            }
            // When the flag column for the slot's range is set, a message is passed to L.ER and EZ
            // and AZ are put back to the pair the constructor gave that range.
            if (this.GSK || this.MSK)
            {
                if (this.XV((DataRow)this.part1Row, DER.Z(60691)))
                {
                    this.L.ER(DPC.B, YPC.EM);
                    this.part1Row.EZ = DER.Z(390);
                    this.part1Row.AZ = DER.Z(12938);
                }
            }
            else if (this.ESK && this.XV((DataRow)this.part1Row, DER.Z(60680)))
            {
                this.L.ER(DPC.B, YPC.AM);
                this.part1Row.AZ = DER.Z(390);
                this.part1Row.EZ = DER.Z(12938);
            }
            // DK is applied as a percentage further down (C = Q * DK / 100). A value over 100 is
            // reported with the title and reset to 0, after which C simply equals Q.
            if (this.part1Row.DK > 100.0)
            {
                this.L.IR(DPC.B, YPC.DM, this.formTitle);
                this.part1Row.DK = 0.0;
            }
            // Z is taken from QK whenever ZR() holds or Q is empty. Q is then rebuilt on every run
            // from two QK columns joined by DER.Z(116).
            if (this.part1Row.ZR() || this.part1Row.Q.Length == 0)
            {
                this.part1Row.Z = 0;
                this.part1Row.Z = this.QK.Z;
            }
            this.part1Row.Q = this.SJ((DataRow)this.QK, DER.Z(73237)) + DER.Z(116) + this.SJ((DataRow)this.QK, DER.Z(73256));
            // Each addition and disposition amount is PU of two inputs, with subtotals DR, RD, UD
            // and AF. SumAdditions picks from the ten addition amounts and SumDispositions from
            // the six disposition amounts, so all of them must exist before the class loop below.
            this.part3Row.XR = this.PU(this.part3Row.OC, this.part3Row.SC);
            this.part3Row.KR = this.PU(this.part3Row.WC, this.part3Row.TC);
            this.part3Row.ZR = this.PU(this.part3Row.GC, this.part3Row.NC);
            this.part3Row.BR = this.PU(this.part3Row.MC, this.part3Row.JC);
            this.part3Row.QR = this.PU(this.part3Row.EC, this.part3Row.UC);
            this.part3Row.CR = this.PU(this.part3Row.HC, this.part3Row.VC);
            this.part3Row.DR = this.part3Row.XR + this.part3Row.KR + this.part3Row.ZR + this.part3Row.BR + this.part3Row.QR + this.part3Row.CR;
            this.part3Row.ZD = this.PU(this.part3Row.HR, this.part3Row.UR);
            this.part3Row.BD = this.PU(this.part3Row.IR, this.part3Row.VR);
            this.part3Row.QD = this.PU(this.part3Row.NR, this.part3Row.XD);
            this.part3Row.CD = this.PU(this.part3Row.JR, this.part3Row.KD);
            this.part3Row.RD = this.part3Row.ZD + this.part3Row.BD + this.part3Row.QD + this.part3Row.CD;
            this.part3Row.PD = this.PU(this.part3Row.MD, this.part3Row.HD);
            this.part3Row.ND = this.PU(this.part3Row.ED, this.part3Row.SD);
            this.part3Row.JD = this.PU(this.part3Row.AD, this.part3Row.TD);
            this.part3Row.UD = this.part3Row.PD + this.part3Row.ND + this.part3Row.JD;
            this.part3Row.WF = this.PU(this.part3Row.CF, this.part3Row.FF);
            this.part3Row.GF = this.PU(this.part3Row.RF, this.part3Row.YF);
            this.part3Row.MF = this.PU(this.part3Row.DF, this.part3Row.OF);
            this.part3Row.AF = this.part3Row.WF + this.part3Row.GF + this.part3Row.MF;
            // classSeen marks which entries of ccaClasses an earlier class row has already claimed
            // during this run.
            bool[] classSeen = new bool[VWR.ccaClasses.Length];
            for (int index = 0; index < VWR.ccaClasses.Length; ++index)
                classSeen[index] = false;
            // For each of the ten rows, the rate column is reset to 0. A class found in ccaClasses
            // for the first time gets its additions, dispositions and rate. A class already
            // claimed by an earlier row is reported through L.IR and its class cell is zeroed, so
            // if rows 1 and 3 both hold 8, row 1 gets the totals and row 3 is cleared. A value not
            // in the list keeps rate 0.
            for (int classRow = 1; classRow <= VWR.MaxClassRows; ++classRow)
            {
                double ccaClass = this.ToDouble(this.part3Row[DER.Z(23203) + classRow]);
                this.part3Row[DER.Z(65143) + classRow] = (object)0.0;
                if (this.TJ(ccaClass))
                {
                    for (int index = 0; index < VWR.ccaClasses.Length; ++index)
                    {
                        // The entries of ccaClasses are distinct, so only one index can match a
                        // given value. The scan goes on past a first match but finds nothing more.
                        if (!classSeen[index] && ccaClass == VWR.ccaClasses[index])
                        {
                            classSeen[index] = true;
                            this.SumAdditions(ccaClass, classRow);
                            this.SumDispositions(ccaClass, classRow);
                            this.part3Row[DER.Z(65143) + classRow] = (object)this.NHK(ccaClass);
                        }
                        else if (classSeen[index] && ccaClass == VWR.ccaClasses[index])
                        {
                            this.L.IR(DPC.B, YPC.NE, Convert.ToString(ccaClass));
                            this.part3Row[DER.Z(23203) + classRow] = (object)0.0;
                            break;
                        }
                    }
                }
            }
            // Second pass over each row. The balance is opening + additions - dispositions. Half
            // of netAdditions is set aside unless the class is 52. The base is PU of those two
            // columns, and allowance = base * rate / 100. A base of 12000 with class 8's rate of
            // 20 gives an allowance of 2400.
            for (int classRow = 1; classRow <= VWR.MaxClassRows; ++classRow)
            {
                double openingBalance = this.ToDouble(this.part3Row[DER.Z(23208) + classRow]);
                double additions = this.ToDouble(this.part3Row[DER.Z(32815) + classRow]);
                double dispositions = this.ToDouble(this.part3Row[DER.Z(65138) + classRow]);
                this.part3Row[DER.Z(57795) + classRow] = (object)(openingBalance + additions - dispositions);
                double netAdditions = this.PU(additions, dispositions);
                // Example: netAdditions of 4000 stores 2000 for class 8 but 0 for class 52.
                this.part3Row[DER.Z(57800) + classRow] = !this.AppliesHalfYearRule(classRow, netAdditions) ? (object)0.0 : (object)(netAdditions / 2.0);
                this.part3Row[DER.Z(57949) + classRow] = (object)this.PU(this.ToDouble(this.part3Row[DER.Z(57795) + classRow]), this.ToDouble(this.part3Row[DER.Z(57800) + classRow]));
                double allowance = this.ToDouble(this.part3Row[DER.Z(57949) + classRow]) * this.ToDouble(this.part3Row[DER.Z(65143) + classRow]) / 100.0;
                // When this flag column is clear, the claimed cell is overwritten with the
                // computed allowance unless UJ already matches the two. L.HQ is forced true for
                // the write and then restored, so the caller's setting survives.
                if (!this.XV((DataRow)this.part3Row, DER.Z(62512)))
                {
                    bool hq = this.L.HQ;
                    this.L.HQ = true;
                    if (!this.UJ(this.part3Row[DER.Z(65148) + classRow], allowance))
                        this.part3Row[DER.Z(65148) + classRow] = (object)allowance;
                    this.L.HQ = hq;
                }
                // Whatever the flag, a claim above the allowance is capped. A claim of 3000
                // against an allowance of 2400 becomes 2400, while a smaller claim such as 1000
                // stays when the flag is set.
                if (allowance < this.ToDouble(this.part3Row[DER.Z(65148) + classRow]))
                    this.part3Row[DER.Z(65148) + classRow] = (object)allowance;
                // The row's closing figure is its balance column minus the claimed amount after
                // capping.
                this.part3Row[DER.Z(21375) + classRow] = (object)(this.ToDouble(this.part3Row[DER.Z(57795) + classRow]) - this.ToDouble(this.part3Row[DER.Z(65148) + classRow]));
            }
            // Sum of the ten claimed cells after capping.
            double totalAllowance = 0.0;
            for (int index = 1; index <= VWR.MaxClassRows; ++index)
                totalAllowance += this.ToDouble(this.part3Row[DER.Z(65148) + index]);
            // DQ follows the same pattern at the total level. When the flag is clear and UJ does
            // not match, DQ is written with L.HQ forced true. Otherwise DQ is replaced only when
            // KU holds for the total and KQ.
            if (!this.XV((DataRow)this.part3Row, DER.Z(62497)) && !this.UJ(this.part3Row.DQ, totalAllowance))
            {
                bool hq = this.L.HQ;
                this.L.HQ = true;
                if (!this.UJ(this.part3Row.DQ, totalAllowance))
                    this.part3Row.DQ = totalAllowance;
                this.L.HQ = hq;
            }
            else if (this.KU(totalAllowance, this.part3Row.KQ))
                this.part3Row.DQ = totalAllowance;
            // Fishing slots with a row in the fishing CCA table add a second allowance: two
            // balances, each multiplied by its own percentage rate. With M = 5000 and S = 10, L =
            // 500. The sum V joins DQ in MQ.
            double fishingAllowance = 0.0;
            if (this.fishingCcaRow != null && this.ASK)
            {
                double firstRate = this.fishingCcaRow.S / 100.0;
                double secondRate = this.fishingCcaRow.N / 100.0;
                this.fishingCcaRow.L = this.fishingCcaRow.M * firstRate;
                this.fishingCcaRow.U = this.fishingCcaRow.A * secondRate;
                this.fishingCcaRow.V = this.fishingCcaRow.L + this.fishingCcaRow.U;
                this.fishingCcaRow.XK = this.PU(this.fishingCcaRow.M, this.fishingCcaRow.L);
                this.fishingCcaRow.KK = this.PU(this.fishingCcaRow.A, this.fishingCcaRow.U);
                fishingAllowance = this.fishingCcaRow.V;
            }
            // MQ must be set here, before the net-income methods add it into EQ.
            this.part1Row.MQ = this.part3Row.DQ + fishingAllowance;
            // Gross income, vehicle expenses and net income run in this order because the vehicle
            // step writes XQ, which the net-income step sums. Indexes outside every range skip
            // both income steps but still run the vehicle step.
            if (this.GSK || this.MSK)
                this.CalculateBusinessIncome();
            else if (this.ESK)
                this.CalculateProfessionalIncome();
            else if (this.ASK)
                this.CalculateFishingIncome();
            this.CalculateVehicleExpenses();
            if (this.GSK || this.MSK)
                this.CalculateBusinessNetIncome();
            else if (this.ESK)
                this.CalculateProfessionalNetIncome();
            else if (this.ASK)
                this.CalculateFishingNetIncome();
            // Part 2 takes AQ as its starting figure. C applies the percentage DK when DK is
            // nonzero, so Q = 10000 with DK = 50 gives C = 5000. W = R - O then feeds
            // CalculateHomeExpenses, and A = W - M is the value passed to CalculateAdjustedIncome.
            this.part2Row.Q = this.part1Row.AQ;
            this.part2Row.C = this.part1Row.DK != 0.0 ? this.part2Row.Q * this.part1Row.DK / 100.0 : this.part2Row.Q;
            this.part2Row.R = this.part2Row.C + this.part2Row.D;
            this.part2Row.RK = this.part2Row.KK + this.part2Row.ZK + this.part2Row.BK + this.part2Row.QK + this.part2Row.CK;
            this.part2Row.O = this.part2Row.RK;
            this.part2Row.W = this.part2Row.R - this.part2Row.O;
            this.CalculateHomeExpenses();
            this.part2Row.A = this.part2Row.W - this.part2Row.M;
            // VZ becomes 1.0 when PJ holds for A and JJ holds for UZ; otherwise it copies UZ. S is
            // set the mirror way for A after the adjustment step. The block that follows forces
            // either one to 1.0 under JJ whenever NJ fails for UZ or for A.
            if (this.PJ(this.part2Row.A) && this.JJ(this.part1Row.UZ))
                this.part1Row.VZ = 1.0;
            else
                this.part1Row.VZ = this.part1Row.UZ;
            this.CalculateAdjustedIncome(this.part2Row.A);
            if (this.JJ(this.part2Row.A) && this.PJ(this.part1Row.UZ))
                this.part2Row.S = 1.0;
            else
                this.part2Row.S = this.part2Row.A;
            if (!this.NJ(this.part1Row.UZ) || !this.NJ(this.part2Row.A))
            {
                if (this.JJ(this.part1Row.UZ))
                    this.part1Row.VZ = 1.0;
                if (this.JJ(this.part2Row.A))
                    this.part2Row.S = 1.0;
            }
            // Hands off to one follow-up method per range. Indexes outside all ranges call none of
            // them.
            if (this.GSK)
                this.DKK();
            else if (this.MSK)
                this.FKK();
            else if (this.ESK)
                this.YKK();
            else if (this.ASK)
                this.OKK();
            // CZ, OZ and AZ are AQ multiplied by the percentages RZ, WZ and HZ. AQ = 20000 with RZ
            // = 25 gives CZ = 5000.
            this.part2Row.CZ = this.part1Row.AQ * this.part2Row.RZ / 100.0;
            this.part2Row.OZ = this.part1Row.AQ * this.part2Row.WZ / 100.0;
            this.part2Row.AZ = this.part1Row.AQ * this.part2Row.HZ / 100.0;
            return DER.Z(5666);
        }

        /// <summary>
        /// Fills the part-4 adjustment for a fiscal period that ends before 31 December of year
        /// RMR.Z, then sets SB to either the adjusted figure or plain net income.
        /// </summary>
        private void CalculateAdjustedIncome(double netIncome)
        {
            string startDate = this.SJ((DataRow)this.part1Row, DER.Z(60403));
            string endDate = this.SJ((DataRow)this.part1Row, DER.Z(60414));
            this.part4Row.YB = 0.0;
            this.part4Row.FB = netIncome;
            // ZB is refilled from BK, QK and CK only when MD(), AD() and SD() are all false;
            // otherwise it keeps its stored value.
            if (!this.part1Row.MD() && !this.part1Row.AD() && !this.part1Row.SD())
                this.part4Row.ZB = this.part1Row.BK + this.part1Row.QK + this.part1Row.CK;
            bool adjusted = false;
            // Both dates must be eight characters long, read as a four-digit year, a two-digit
            // month and a two-digit day, and the flag column must be set.
            if (startDate.Length == 8 && endDate.Length == 8 && this.XV((DataRow)this.part4Row, DER.Z(53008)))
            {
                try
                {
                    int startYear = Convert.ToInt32(startDate.Substring(0, 4));
                    int startMonth = Convert.ToInt32(startDate.Substring(4, 2));
                    int startDay = Convert.ToInt32(startDate.Substring(6, 2));
                    int endYear = Convert.ToInt32(endDate.Substring(0, 4));
                    int endMonth = Convert.ToInt32(endDate.Substring(4, 2));
                    int endDay = Convert.ToInt32(endDate.Substring(6, 2));
                    DateTime fiscalStart = new DateTime(startYear, startMonth, startDay);
                    DateTime fiscalEnd = new DateTime(endYear, endMonth, endDay);
                    DateTime yearEnd = new DateTime(RMR.Z, 12, 31);
                    // For a period that ends before year end, the ratio is the days left in the
                    // year over the days in the period, counting both the first and last day of
                    // the period. A 200-day period with 100 days left gives 0.5, which goes to LU
                    // with netIncome. A negative YB is floored at 0.
                    if (fiscalEnd < yearEnd)
                    {
                        int periodDays = (int)(fiscalEnd - fiscalStart).TotalDays + 1;
                        int remainingDays = (int)(yearEnd - fiscalEnd).TotalDays;
                        double ratio = (double)remainingDays / (double)periodDays;
                        this.part4Row.YB = this.LU(netIncome, ratio);
                        if (this.part4Row.YB < 0.0)
                            this.part4Row.YB = 0.0;
                    }
                    else
                        this.part4Row.WB = 0.0;
                }
                catch (Exception)
                {
                }
                // Exceptions from parsing or from DateTime, such as a month of 13, are swallowed.
                // YB then keeps 0 and the totals below still run. OB = YB + FB and GB = OB - WB.
                this.part4Row.FB = netIncome;
                this.part4Row.OB = this.part4Row.YB + this.part4Row.FB;
                this.part4Row.GB = this.part4Row.OB - this.part4Row.WB;
                adjusted = true;
            }
            else
            {
                // Without the flag or valid dates, the whole first adjustment block is zeroed.
                this.part4Row.WB = 0.0;
                this.part4Row.FB = 0.0;
                this.part4Row.OB = 0.0;
                this.part4Row.GB = 0.0;
            }
            // Second block, controlled by its own flag: CB = BB + QB and DB = CB - RB.
            if (startDate.Length == 8 && endDate.Length == 8 && this.XV((DataRow)this.part4Row, DER.Z(53019)))
            {
                this.part4Row.CB = this.part4Row.BB + this.part4Row.QB;
                this.part4Row.DB = this.part4Row.CB - this.part4Row.RB;
                adjusted = true;
            }
            else
            {
                this.part4Row.CB = 0.0;
                this.part4Row.DB = 0.0;
            }
            // SB sums both blocks. When neither block applied, SB is replaced by netIncome, so a
            // slot with no adjustment has SB equal to the A that ZI passed in.
            this.part4Row.SB = this.part4Row.DB + this.part4Row.GB;
            if (adjusted)
                return;
            this.part4Row.SB = netIncome;
        }

        /// <summary>
        /// True only when U has six characters and both C and R have eight.
        /// </summary>
        private bool HasIdentification()
        {
            return this.part1Row.U.Length == 6 && this.part1Row.C.Length == 8 && this.part1Row.R.Length == 8;
        }

        /// <summary>
        /// Returns 2 for the two business-style ranges, 3 for professional slots and 4 for fishing
        /// slots, but only when NJ fails for UZ or for A. Otherwise it returns 0, which makes BI
        /// false, makes CI return an empty list, and makes AI write nothing.
        /// </summary>
        private int ActivityCode
        {
            get
            {
                if (this.GSK || this.MSK)
                {
                    if (!this.NJ(this.part1Row.UZ) || !this.NJ(this.part2Row.A))
                        return 2;
                }
                else if (this.ESK)
                {
                    if (!this.NJ(this.part1Row.UZ) || !this.NJ(this.part2Row.A))
                        return 3;
                }
                else if (this.ASK && (!this.NJ(this.part1Row.UZ) || !this.NJ(this.part2Row.A)))
                    return 4;
                return 0;
            }
        }

        /// <summary>
        /// True whenever ActivityCode is nonzero.
        /// </summary>
        public override bool BI => this.ActivityCode != 0;

        /// <summary>
        /// Collects validation messages for the slot, each tagged with formTitle. Nothing is
        /// checked when ActivityCode is 0.
        /// </summary>
        protected override StringCollection CI
        {
            get
            {
                StringCollection stringCollection = new StringCollection();
                if (this.ActivityCode == 0)
                    return stringCollection;
                this.DV(stringCollection, this.SJ((DataRow)this.part1Row, DER.Z(60403)), this.SJ((DataRow)this.part1Row, DER.Z(60414)), this.XV((DataRow)this.part1Row, DER.Z(49881)), this.formTitle);
                // A message is added when the SJ column is empty or U fails IsValidIndustryCode.
                // The name placed in the message depends on WPC.C and on whether this is a fishing
                // slot.
                if (this.SJ((DataRow)this.part1Row, DER.Z(49865)).Length == 0 || !this.IsValidIndustryCode(this.part1Row.U))
                {
                    string codeName;
                    if (WPC.C)
                        codeName = this.ASK ? DER.Z(10882) : DER.Z(11220);
                    else
                        codeName = this.ASK ? DER.Z(10805) : DER.Z(11107);
                    stringCollection.Add(WPC.A(YPC.JK, this.formTitle, codeName));
                }
                // The name and address checks are skipped for titles starting with DER.Z(1289140).
                if (!this.formTitle.StartsWith(DER.Z(1289140)))
                {
                    if (this.PV(this.SJ((DataRow)this.part1Row, DER.Z(37196))).Length == 0)
                        stringCollection.Add(WPC.M(YPC.FB, this.formTitle));
                    // Only the first failing address check adds a message. The order is: an empty
                    // address or a postal value not six characters long, then RU, then DU.
                    if (this.SJ((DataRow)this.part1Row, DER.Z(60441)).Length == 0 || this.SJ((DataRow)this.part1Row, DER.Z(60478)).Length != 6)
                        stringCollection.Add(WPC.M(YPC.DB, this.formTitle));
                    else if (!this.RU(this.SJ((DataRow)this.part1Row, DER.Z(60478))))
                        stringCollection.Add(WPC.M(YPC.ED, this.formTitle));
                    else if (!this.DU(this.SJ((DataRow)this.part1Row, DER.Z(60478))))
                        stringCollection.Add(WPC.M(YPC.AF, this.formTitle));
                }
                // A nonblank partnership value must be nine characters long and accepted by
                // int.TryParse. Nine digits always fit in an int.
                string partnershipNumber = this.SJ((DataRow)this.part1Row, DER.Z(60483)).Trim();
                if (partnershipNumber.Length != 0)
                {
                    int parsedNumber;
                    if (partnershipNumber.Length != 9 || !int.TryParse(partnershipNumber, out parsedNumber))
                        stringCollection.Add(WPC.M(YPC.VG, this.formTitle));
                }
                // A nonblank tax-shelter value must be eight characters long and pass DSB.RJ.
                string taxShelterNumber = this.SJ((DataRow)this.part1Row, DER.Z(60520)).Trim();
                if (taxShelterNumber.Length != 0 && (taxShelterNumber.Length != 8 || !DSB.RJ(taxShelterNumber)))
                    stringCollection.Add(WPC.M(YPC.XM, this.formTitle));
                // Each of the five partner slots is checked. A share whose integer part is 100 or
                // more adds a message, and so does a first name given without a last name.
                for (int partner = 1; partner <= 5; ++partner)
                {
                    string suffix = Convert.ToString(partner);
                    if ((int)this.KV(this.part2Row[DER.Z(1211541) + suffix + DER.Z(1289151)]) >= 100)
                        stringCollection.Add(WPC.M(YPC.KM, this.formTitle));
                    string firstNameColumn = DER.Z(1211541) + suffix + DER.Z(58373);
                    string lastNameColumn = DER.Z(1211541) + suffix + DER.Z(21138);
                    if (!this.part2Row.IsNull(firstNameColumn) && this.part2Row[firstNameColumn].ToString().Length != 0 && (this.part2Row.IsNull(lastNameColumn) || this.part2Row[lastNameColumn].ToString().Length == 0))
                        stringCollection.Add(WPC.M(YPC.ZM, this.formTitle));
                }
                // For business-style slots, a YB larger than DB adds a message.
                if ((this.GSK || this.MSK) && (double)this.part1Row.YB > (double)this.part1Row.DB)
                    stringCollection.Add(WPC.M(YPC.BM, this.formTitle));
                return stringCollection;
            }
        }

        /// <summary>
        /// Forwards B and Q as the line counter and the sequence value to the three-argument
        /// overload. The bool is not passed on.
        /// </summary>
        public override int AI(StreamWriter K, bool Z, int B, int Q) => this.AI(K, B, Q);

        /// <summary>
        /// Writes the slot as text records and returns the counter Z, advanced once for each record
        /// written. A slot whose ActivityCode is 0 writes nothing and returns Z unchanged.
        /// </summary>
        public override int AI(StreamWriter K, int Z, int B)
        {
            // Every record ends with character 13, a carriage return, and no line feed is added.
            char ch = Convert.ToChar(13);
            int activityCode = this.ActivityCode;
            if (activityCode == 0)
                return Z;
            // L.MQ is saved, forced true for the ZI call and restored afterwards, so the records
            // below use freshly computed figures while the caller's setting survives.
            bool mq = this.L.MQ;
            this.L.MQ = true;
            this.ZI();
            this.L.MQ = mq;
            // Each record starts with a fixed prefix from DER.Z. The optional records (business
            // number, partnership, tax shelter, address) are written only when their values pass
            // the length checks, so the number of lines returned varies.
            string sequence = Convert.ToString(B);
            K.Write(DER.Z(11413) + sequence + (object)ch);
            ++Z;
            K.Write(DER.Z(11442) + (object)ch);
            ++Z;
            string businessNumber = this.SJ((DataRow)this.part1Row, DER.Z(60529)) + this.SJ((DataRow)this.part1Row, DER.Z(60536)) + this.SJ((DataRow)this.part1Row, DER.Z(60543));
            if (businessNumber.Length != 0)
            {
                K.Write(DER.Z(11455) + businessNumber + (object)ch);
                ++Z;
            }
            K.Write(DER.Z(11470) + this.part1Row.U + (object)ch);
            ++Z;
            string partnershipNumber = this.SJ((DataRow)this.part1Row, DER.Z(60483));
            if (partnershipNumber.Length == 9)
            {
                K.Write(DER.Z(11485) + partnershipNumber + (object)ch);
                ++Z;
            }
            string taxShelterNumber = this.SJ((DataRow)this.part1Row, DER.Z(60520));
            if (taxShelterNumber.Length == 8)
            {
                K.Write(DER.Z(11500) + taxShelterNumber + (object)ch);
                ++Z;
            }
            K.Write(DER.Z(11515) + this.part1Row.C + (object)ch);
            ++Z;
            K.Write(DER.Z(11532) + this.part1Row.R + (object)ch);
            ++Z;
            // The name is cut to 30 characters, or replaced by DER.Z(116) when empty, so this
            // record is written every time.
            string businessName = this.PV(this.SJ((DataRow)this.part1Row, DER.Z(37196)));
            if (businessName.Length == 0)
                businessName = DER.Z(116);
            else if (businessName.Length > 30)
                businessName = businessName.Substring(0, 30);
            K.Write(DER.Z(11549) + businessName + (object)ch);
            ++Z;
            string address = this.NV(this.SJ((DataRow)this.part1Row, DER.Z(60441)));
            string postalCode = this.SJ((DataRow)this.part1Row, DER.Z(60478));
            // The address record needs both an address and a postal value. Only the address is cut
            // to 30 characters.
            if (address.Length != 0 && postalCode.Length != 0)
            {
                if (address.Length > 30)
                    address = address.Substring(0, 30);
                K.Write(DER.Z(1221256) + address + DER.Z(363) + postalCode + (object)ch);
                ++Z;
            }
            K.Write(DER.Z(11594) + Convert.ToString(activityCode) + (object)ch);
            ++Z;
            if (this.XV((DataRow)this.part1Row, DER.Z(49881)))
            {
                K.Write(DER.Z(11613) + (object)ch);
                ++Z;
            }
            // Ownership is DK times 100 as an integer, padded on the left with DER.Z(100) to four
            // characters and written only when exactly four long. DK = 50 gives 5000, DK = 5.5
            // gives 550 padded once, and DK = 100 gives five characters and is skipped.
            if (this.TJ(this.part1Row.DK))
            {
                int ownership = (int)((double)this.part1Row.DK * 100.0);
                string ownershipText = Convert.ToString(ownership);
                while (ownershipText.Length < 4)
                    ownershipText = DER.Z(100) + ownershipText;
                if (ownershipText.Length == 4)
                {
                    K.Write(DER.Z(11634) + ownershipText + (object)ch);
                    ++Z;
                }
            }
            // partnerNumber counts only the partners actually written, so filled slots 1 and 3 are
            // numbered 1 and 2.
            string partnerCode = DER.Z(132);
            int partnerNumber = 1;
            for (int index = 1; index <= 5; ++index)
            {
                string suffix = Convert.ToString(index);
                string firstNameColumn = DER.Z(1211541) + suffix + DER.Z(58373);
                string lastNameColumn = DER.Z(1211541) + suffix + DER.Z(21138);
                string firstName = DER.Z(116);
                string lastName = DER.Z(116);
                if (!this.part2Row.IsNull(firstNameColumn) && this.part2Row[firstNameColumn].ToString().Length != 0)
                    firstName = this.part2Row[firstNameColumn].ToString();
                if (!this.part2Row.IsNull(lastNameColumn) && this.part2Row[lastNameColumn].ToString().Length != 0)
                    lastName = this.part2Row[lastNameColumn].ToString();
                // A partner is written when either name is present. A missing name goes out as
                // DER.Z(116), and both names pass through TV with width 30.
                if (!firstName.Equals(DER.Z(116)) || !lastName.Equals(DER.Z(116)))
                {
                    K.Write(DER.Z(1221284) + Convert.ToString(partnerNumber) + (object)ch);
                    ++Z;
                    K.Write(DER.Z(1221295) + partnerCode + (object)ch);
                    ++Z;
                    K.Write(DER.Z(1221316) + this.TV(firstName, 30) + (object)ch);
                    ++Z;
                    K.Write(DER.Z(1221365) + this.TV(lastName, 30) + (object)ch);
                    ++Z;
                    // The share is scaled by 10000, padded to six characters, and then cut to its
                    // first six. A share of 25 gives 250000.
                    int share = (int)((double)this.KV(this.part2Row[DER.Z(1211541) + suffix + DER.Z(1289151)]) * 10000.0);
                    if (share != 0)
                    {
                        string shareText = Convert.ToString(share);
                        for (; shareText.Length < 6; shareText = DER.Z(100) + shareText)
                            ;
                        shareText = shareText.Substring(0, 6);
                        K.Write(DER.Z(1221380) + shareText + (object)ch);
                        ++Z;
                    }
                    ++partnerNumber;
                }
            }
            K.Write(DER.Z(11659) + (object)ch);
            ++Z;
            // Each line-map row reads its column from the part row its selector names. Amounts
            // whose integer part is 0 are skipped. The rest are rounded to two decimals and then
            // truncated, so 1234.56 goes out as 1234 and 99.996 goes out as 100.
            for (int index = 0; index < this.lineMap.GetLength(0); ++index)
            {
                DataRow dataRow;
                string source = this.lineMap[index, 2];
                // Selector strings are compared with ==. A selector that matches none of the three
                // values reads part4Row.
                if (source == DER.Z(366))
                    dataRow = (DataRow)this.part1Row;
                else if (source == DER.Z(369))
                    dataRow = (DataRow)this.part2Row;
                else if (source == DER.Z(372))
                    dataRow = (DataRow)this.part3Row;
                else
                    dataRow = (DataRow)this.part4Row;
                double amount = this.KV(dataRow[this.lineMap[index, 1]]);
                if ((int)amount != 0)
                {
                    double rounded = Math.Round(amount, 2);
                    string amountText = Convert.ToString((int)rounded);
                    K.Write(DER.Z(8625) + this.lineMap[index, 0] + DER.Z(363) + amountText + (object)ch);
                    ++Z;
                }
            }
            return Z;
        }

        /// <summary>
        /// Builds the XML activity object for business-style slots from part 1 and the partner
        /// columns of part 2. HI attaches the return lines afterwards.
        /// </summary>
        private ZenleRex.TaxEngine2014.CRAXML.BusinessActivityDataType CreateBusinessActivity()
        {
            ZenleRex.TaxEngine2014.CRAXML.BusinessActivityDataType businessActivityDataType = new ZenleRex.TaxEngine2014.CRAXML.BusinessActivityDataType();
            string businessNumber = this.SJ((DataRow)this.part1Row, DER.Z(60529)) + this.SJ((DataRow)this.part1Row, DER.Z(60536)) + this.SJ((DataRow)this.part1Row, DER.Z(60543));
            // The business number is joined from three columns and kept only when it is between 1
            // and 15 characters long.
            if (businessNumber.Length != 0 && businessNumber.Length <= 15)
                businessActivityDataType.BusinessNumber = businessNumber;
            businessActivityDataType.NAICSCode = this.part1Row.U;
            string partnershipNumber = this.SJ((DataRow)this.part1Row, DER.Z(60483));
            if (partnershipNumber.Length == 9)
                businessActivityDataType.PartnershipNumber = partnershipNumber;
            string taxShelterNumber = this.SJ((DataRow)this.part1Row, DER.Z(60520));
            if (taxShelterNumber.Length == 8)
                businessActivityDataType.TaxShelterNumber = taxShelterNumber;
            businessActivityDataType.FiscalPeriodStartDate = this.YXK(this.part1Row.C);
            businessActivityDataType.FiscalPeriodEndDate = this.YXK(this.part1Row.R);
            string businessName = this.PV(this.SJ((DataRow)this.part1Row, DER.Z(37196)));
            if (businessName.Length > 30)
                businessName = businessName.Substring(0, 30);
            if (businessName.Length != 0)
            {
                businessActivityDataType.BusinessName = new ZenleRex.TaxEngine2014.CRAXML.BusinessName();
                businessActivityDataType.BusinessName.Value = businessName;
            }
            string address = this.NV(this.SJ((DataRow)this.part1Row, DER.Z(60441)));
            string postalCode = this.SJ((DataRow)this.part1Row, DER.Z(60478));
            // Unlike AI, the address here is set only when the postal value has exactly six
            // characters.
            if (address.Length != 0 && postalCode.Length == 6)
            {
                if (address.Length > 30)
                    address = address.Substring(0, 30);
                businessActivityDataType.BusinessAddress = new ZenleRex.TaxEngine2014.CRAXML.BusinessAddressType();
                businessActivityDataType.BusinessAddress.AddressPostalCode = postalCode;
                businessActivityDataType.BusinessAddress.BusinessAddressStreetText = new ZenleRex.TaxEngine2014.CRAXML.BusinessAddressStreetText();
                businessActivityDataType.BusinessAddress.BusinessAddressStreetText.Value = address;
            }
            // The final-year indicator is Item1 when the flag column is set, and Item2 when YR()
            // is false and D equals DER.Z(1289158). In every other case it is left unspecified.
            if (this.XV((DataRow)this.part1Row, DER.Z(49881)))
            {
                businessActivityDataType.FinalBusinessYearIndicator = ZenleRex.TaxEngine2014.CRAXML.FinalBusinessYearIndicator.Item1;
                businessActivityDataType.FinalBusinessYearIndicatorSpecified = true;
            }
            else if (!this.part1Row.YR() && this.part1Row.D.Equals(DER.Z(1289158)))
            {
                businessActivityDataType.FinalBusinessYearIndicator = ZenleRex.TaxEngine2014.CRAXML.FinalBusinessYearIndicator.Item2;
                businessActivityDataType.FinalBusinessYearIndicatorSpecified = true;
            }
            // Same four-character ownership text as AI; DK = 12.5 gives 1250.
            if (this.TJ(this.part1Row.DK))
            {
                int ownership = (int)((double)this.part1Row.DK * 100.0);
                string ownershipText = Convert.ToString(ownership);
                while (ownershipText.Length < 4)
                    ownershipText = DER.Z(100) + ownershipText;
                if (ownershipText.Length == 4)
                {
                    businessActivityDataType.BusinessOwnershipPercent = ownershipText;
                    businessActivityDataType.BusinessOwnershipPercentSpecified = true;
                }
            }
            // The page count is set only when FK parses to a nonzero int. Inside that check, a
            // positive percentage from AK is capped at 100, truncated and padded to three
            // characters, so 7.8 becomes 7 with two pad characters.
            int webPageCount = 0;
            if (!this.part1Row.VD() && this.part1Row.FK.Length != 0 && int.TryParse(this.part1Row.FK, out webPageCount) && webPageCount != 0)
            {
                businessActivityDataType.IncomeEarnedWebPageCount = this.part1Row.FK;
                double internetPercent = 0.0;
                if (!this.part1Row.WF() && this.part1Row.AK.Length > 0 && double.TryParse(this.part1Row.AK, out internetPercent) && internetPercent > 0.0)
                {
                    if (internetPercent > 100.0)
                        internetPercent = 100.0;
                    string percentText = Convert.ToString((int)internetPercent);
                    while (percentText.Length < 3)
                        percentText = DER.Z(100) + percentText;
                    businessActivityDataType.InternetGrossIncomePercentage = percentText;
                    businessActivityDataType.InternetGrossIncomePercentageSpecified = true;
                }
            }
            // Addresses longer than five characters are counted first to size the array, then
            // filled in the same order. The two passes must use identical tests, or an index would
            // overrun or a slot would stay null. In this builder the array is filled whether or
            // not a page count was given.
            int addressCount = 0;
            if (!this.part1Row.KF() && this.part1Row.YK.Length > 5)
                ++addressCount;
            if (!this.part1Row.BF() && this.part1Row.WK.Length > 5)
                ++addressCount;
            if (!this.part1Row.CF() && this.part1Row.GK.Length > 5)
                ++addressCount;
            if (!this.part1Row.DF() && this.part1Row.MK.Length > 5)
                ++addressCount;
            if (!this.part1Row.YF() && this.part1Row.EK.Length > 5)
                ++addressCount;
            businessActivityDataType.WebPageAddressText = new ZenleRex.TaxEngine2014.CRAXML.WebPageAddressText[addressCount];
            int addressIndex = 0;
            if (!this.part1Row.KF() && this.part1Row.YK.Length > 5)
            {
                businessActivityDataType.WebPageAddressText[addressIndex] = new ZenleRex.TaxEngine2014.CRAXML.WebPageAddressText();
                businessActivityDataType.WebPageAddressText[addressIndex].Value = this.part1Row.YK;
                ++addressIndex;
            }
            if (!this.part1Row.BF() && this.part1Row.WK.Length > 5)
            {
                businessActivityDataType.WebPageAddressText[addressIndex] = new ZenleRex.TaxEngine2014.CRAXML.WebPageAddressText();
                businessActivityDataType.WebPageAddressText[addressIndex].Value = this.part1Row.WK;
                ++addressIndex;
            }
            if (!this.part1Row.CF() && this.part1Row.GK.Length > 5)
            {
                businessActivityDataType.WebPageAddressText[addressIndex] = new ZenleRex.TaxEngine2014.CRAXML.WebPageAddressText();
                businessActivityDataType.WebPageAddressText[addressIndex].Value = this.part1Row.GK;
                ++addressIndex;
            }
            if (!this.part1Row.DF() && this.part1Row.MK.Length > 5)
            {
                businessActivityDataType.WebPageAddressText[addressIndex] = new ZenleRex.TaxEngine2014.CRAXML.WebPageAddressText();
                businessActivityDataType.WebPageAddressText[addressIndex].Value = this.part1Row.MK;
                ++addressIndex;
            }
            if (!this.part1Row.YF() && this.part1Row.EK.Length > 5)
            {
                businessActivityDataType.WebPageAddressText[addressIndex] = new ZenleRex.TaxEngine2014.CRAXML.WebPageAddressText();
                businessActivityDataType.WebPageAddressText[addressIndex].Value = this.part1Row.EK;
            }
            // Partners with either name are counted, then filled in slot order. A partner with
            // only a last name gets its IndividualNameType created in the last-name branch. The
            // share is the value times 10000 as a Decimal and is left unset when it is 0.
            int partnerCount = 0;
            for (int partner = 1; partner <= 5; ++partner)
            {
                string suffix = Convert.ToString(partner);
                string firstNameColumn = DER.Z(1211541) + suffix + DER.Z(58373);
                string lastNameColumn = DER.Z(1211541) + suffix + DER.Z(21138);
                if (!this.part2Row.IsNull(firstNameColumn) && this.part2Row[firstNameColumn].ToString().Length != 0 || !this.part2Row.IsNull(lastNameColumn) && this.part2Row[lastNameColumn].ToString().Length != 0)
                    ++partnerCount;
            }
            if (partnerCount != 0)
            {
                businessActivityDataType.PartnerCoOwnerData = new ZenleRex.TaxEngine2014.CRAXML.PartnerCoOwnerDataType[partnerCount];
                int partnerIndex = 0;
                for (int partner = 1; partner <= 5; ++partner)
                {
                    string suffix = Convert.ToString(partner);
                    string firstNameColumn = DER.Z(1211541) + suffix + DER.Z(58373);
                    string lastNameColumn = DER.Z(1211541) + suffix + DER.Z(21138);
                    if ((this.part2Row.IsNull(firstNameColumn) || this.part2Row[firstNameColumn].ToString().Length == 0) && (this.part2Row.IsNull(lastNameColumn) || this.part2Row[lastNameColumn].ToString().Length == 0))
                        continue;
                    ZenleRex.TaxEngine2014.CRAXML.PartnerCoOwnerDataType coOwnerDataType = new ZenleRex.TaxEngine2014.CRAXML.PartnerCoOwnerDataType();
                    businessActivityDataType.PartnerCoOwnerData[partnerIndex++] = coOwnerDataType;
                    if (!this.part2Row.IsNull(firstNameColumn) && this.part2Row[firstNameColumn].ToString().Length != 0)
                    {
                        coOwnerDataType.PartnerName = new ZenleRex.TaxEngine2014.CRAXML.IndividualNameType();
                        coOwnerDataType.PartnerName.GivenName = new ZenleRex.TaxEngine2014.CRAXML.GivenName1();
                        coOwnerDataType.PartnerName.GivenName.Value = this.TV(this.part2Row[firstNameColumn].ToString(), 30);
                    }
                    if (!this.part2Row.IsNull(lastNameColumn) && this.part2Row[lastNameColumn].ToString().Length != 0)
                    {
                        if (coOwnerDataType.PartnerName == null)
                            coOwnerDataType.PartnerName = new ZenleRex.TaxEngine2014.CRAXML.IndividualNameType();
                        coOwnerDataType.PartnerName.FamilyName = new ZenleRex.TaxEngine2014.CRAXML.FamilyName1();
                        coOwnerDataType.PartnerName.FamilyName.Value = this.TV(this.part2Row[lastNameColumn].ToString(), 30);
                    }
                    int share = (int)((double)this.KV(this.part2Row[DER.Z(1211541) + suffix + DER.Z(1289151)]) * 10000.0);
                    if (share != 0)
                        coOwnerDataType.PartnerBusinessOwnershipPercent = (Decimal)share;
                }
            }
            return businessActivityDataType;
        }

        /// <summary>
        /// Same construction as CreateBusinessActivity, for professional slots. The one difference
        /// in shape is that the web addresses are built only when a nonzero page count was parsed.
        /// </summary>
        private ZenleRex.TaxEngine2014.CRAXML.ProfessionalActivityDataType CreateProfessionalActivity()
        {
            ZenleRex.TaxEngine2014.CRAXML.ProfessionalActivityDataType professionalActivityDataType = new ZenleRex.TaxEngine2014.CRAXML.ProfessionalActivityDataType();
            string businessNumber = this.SJ((DataRow)this.part1Row, DER.Z(60529)) + this.SJ((DataRow)this.part1Row, DER.Z(60536)) + this.SJ((DataRow)this.part1Row, DER.Z(60543));
            if (businessNumber.Length != 0 && businessNumber.Length <= 15)
                professionalActivityDataType.BusinessNumber = businessNumber;
            professionalActivityDataType.NAICSCode = this.part1Row.U;
            string partnershipNumber = this.SJ((DataRow)this.part1Row, DER.Z(60483));
            if (partnershipNumber.Length == 9)
                professionalActivityDataType.PartnershipNumber = partnershipNumber;
            string taxShelterNumber = this.SJ((DataRow)this.part1Row, DER.Z(60520));
            if (taxShelterNumber.Length == 8)
                professionalActivityDataType.TaxShelterNumber = taxShelterNumber;
            professionalActivityDataType.FiscalPeriodStartDate = this.YXK(this.part1Row.C);
            professionalActivityDataType.FiscalPeriodEndDate = this.YXK(this.part1Row.R);
            string businessName = this.PV(this.SJ((DataRow)this.part1Row, DER.Z(37196)));
            if (businessName.Length > 30)
                businessName = businessName.Substring(0, 30);
            if (businessName.Length != 0)
            {
                professionalActivityDataType.BusinessName = new ZenleRex.TaxEngine2014.CRAXML.BusinessName();
                professionalActivityDataType.BusinessName.Value = businessName;
            }
            string address = this.NV(this.SJ((DataRow)this.part1Row, DER.Z(60441)));
            string postalCode = this.SJ((DataRow)this.part1Row, DER.Z(60478));
            if (address.Length != 0 && postalCode.Length == 6)
            {
                if (address.Length > 30)
                    address = address.Substring(0, 30);
                professionalActivityDataType.BusinessAddress = new ZenleRex.TaxEngine2014.CRAXML.BusinessAddressType();
                professionalActivityDataType.BusinessAddress.AddressPostalCode = postalCode;
                professionalActivityDataType.BusinessAddress.BusinessAddressStreetText = new ZenleRex.TaxEngine2014.CRAXML.BusinessAddressStreetText();
                professionalActivityDataType.BusinessAddress.BusinessAddressStreetText.Value = address;
            }
            if (this.XV((DataRow)this.part1Row, DER.Z(49881)))
            {
                professionalActivityDataType.FinalBusinessYearIndicator = ZenleRex.TaxEngine2014.CRAXML.FinalBusinessYearIndicator.Item1;
                professionalActivityDataType.FinalBusinessYearIndicatorSpecified = true;
            }
            else if (!this.part1Row.YR() && this.part1Row.D.Equals(DER.Z(1289158)))
            {
                professionalActivityDataType.FinalBusinessYearIndicator = ZenleRex.TaxEngine2014.CRAXML.FinalBusinessYearIndicator.Item2;
                professionalActivityDataType.FinalBusinessYearIndicatorSpecified = true;
            }
            if (this.TJ(this.part1Row.DK))
            {
                int ownership = (int)((double)this.part1Row.DK * 100.0);
                string ownershipText = Convert.ToString(ownership);
                while (ownershipText.Length < 4)
                    ownershipText = DER.Z(100) + ownershipText;
                if (ownershipText.Length == 4)
                {
                    professionalActivityDataType.BusinessOwnershipPercent = ownershipText;
                    professionalActivityDataType.BusinessOwnershipPercentSpecified = true;
                }
            }
            int webPageCount = 0;
            if (!this.part1Row.VD() && this.part1Row.FK.Length != 0 && int.TryParse(this.part1Row.FK, out webPageCount) && webPageCount != 0)
            {
                professionalActivityDataType.IncomeEarnedWebPageCount = this.part1Row.FK;
                double internetPercent = 0.0;
                if (!this.part1Row.WF() && this.part1Row.AK.Length > 0 && double.TryParse(this.part1Row.AK, out internetPercent) && internetPercent > 0.0)
                {
                    if (internetPercent > 100.0)
                        internetPercent = 100.0;
                    string percentText = Convert.ToString((int)internetPercent);
                    while (percentText.Length < 3)
                        percentText = DER.Z(100) + percentText;
                    professionalActivityDataType.InternetGrossIncomePercentage = percentText;
                    professionalActivityDataType.InternetGrossIncomePercentageSpecified = true;
                }
                // Count-then-fill with matching tests, as in the business builder, but nested
                // under the page-count check.
                int addressCount = 0;
                if (!this.part1Row.KF() && this.part1Row.YK.Length > 5)
                    ++addressCount;
                if (!this.part1Row.BF() && this.part1Row.WK.Length > 5)
                    ++addressCount;
                if (!this.part1Row.CF() && this.part1Row.GK.Length > 5)
                    ++addressCount;
                if (!this.part1Row.DF() && this.part1Row.MK.Length > 5)
                    ++addressCount;
                if (!this.part1Row.YF() && this.part1Row.EK.Length > 5)
                    ++addressCount;
                professionalActivityDataType.WebPageAddressText = new ZenleRex.TaxEngine2014.CRAXML.WebPageAddressText[addressCount];
                int addressIndex = 0;
                if (!this.part1Row.KF() && this.part1Row.YK.Length > 5)
                {
                    professionalActivityDataType.WebPageAddressText[addressIndex] = new ZenleRex.TaxEngine2014.CRAXML.WebPageAddressText();
                    professionalActivityDataType.WebPageAddressText[addressIndex].Value = this.part1Row.YK;
                    ++addressIndex;
                }
                if (!this.part1Row.BF() && this.part1Row.WK.Length > 5)
                {
                    professionalActivityDataType.WebPageAddressText[addressIndex] = new ZenleRex.TaxEngine2014.CRAXML.WebPageAddressText();
                    professionalActivityDataType.WebPageAddressText[addressIndex].Value = this.part1Row.WK;
                    ++addressIndex;
                }
                if (!this.part1Row.CF() && this.part1Row.GK.Length > 5)
                {
                    professionalActivityDataType.WebPageAddressText[addressIndex] = new ZenleRex.TaxEngine2014.CRAXML.WebPageAddressText();
                    professionalActivityDataType.WebPageAddressText[addressIndex].Value = this.part1Row.GK;
                    ++addressIndex;
                }
                if (!this.part1Row.DF() && this.part1Row.MK.Length > 5)
                {
                    professionalActivityDataType.WebPageAddressText[addressIndex] = new ZenleRex.TaxEngine2014.CRAXML.WebPageAddressText();
                    professionalActivityDataType.WebPageAddressText[addressIndex].Value = this.part1Row.MK;
                    ++addressIndex;
                }
                if (!this.part1Row.YF() && this.part1Row.EK.Length > 5)
                {
                    professionalActivityDataType.WebPageAddressText[addressIndex] = new ZenleRex.TaxEngine2014.CRAXML.WebPageAddressText();
                    professionalActivityDataType.WebPageAddressText[addressIndex].Value = this.part1Row.EK;
                }
            }
            int partnerCount = 0;
            for (int partner = 1; partner <= 5; ++partner)
            {
                string suffix = Convert.ToString(partner);
                string firstNameColumn = DER.Z(1211541) + suffix + DER.Z(58373);
                string lastNameColumn = DER.Z(1211541) + suffix + DER.Z(21138);
                if (!this.part2Row.IsNull(firstNameColumn) && this.part2Row[firstNameColumn].ToString().Length != 0 || !this.part2Row.IsNull(lastNameColumn) && this.part2Row[lastNameColumn].ToString().Length != 0)
                    ++partnerCount;
            }
            if (partnerCount != 0)
            {
                professionalActivityDataType.PartnerCoOwnerData = new ZenleRex.TaxEngine2014.CRAXML.PartnerCoOwnerDataType[partnerCount];
                int partnerIndex = 0;
                for (int partner = 1; partner <= 5; ++partner)
                {
                    string suffix = Convert.ToString(partner);
                    string firstNameColumn = DER.Z(1211541) + suffix + DER.Z(58373);
                    string lastNameColumn = DER.Z(1211541) + suffix + DER.Z(21138);
                    if ((this.part2Row.IsNull(firstNameColumn) || this.part2Row[firstNameColumn].ToString().Length == 0) && (this.part2Row.IsNull(lastNameColumn) || this.part2Row[lastNameColumn].ToString().Length == 0))
                        continue;
                    ZenleRex.TaxEngine2014.CRAXML.PartnerCoOwnerDataType coOwnerDataType = new ZenleRex.TaxEngine2014.CRAXML.PartnerCoOwnerDataType();
                    professionalActivityDataType.PartnerCoOwnerData[partnerIndex++] = coOwnerDataType;
                    if (!this.part2Row.IsNull(firstNameColumn) && this.part2Row[firstNameColumn].ToString().Length != 0)
                    {
                        coOwnerDataType.PartnerName = new ZenleRex.TaxEngine2014.CRAXML.IndividualNameType();
                        coOwnerDataType.PartnerName.GivenName = new ZenleRex.TaxEngine2014.CRAXML.GivenName1();
                        coOwnerDataType.PartnerName.GivenName.Value = this.TV(this.part2Row[firstNameColumn].ToString(), 30);
                    }
                    if (!this.part2Row.IsNull(lastNameColumn) && this.part2Row[lastNameColumn].ToString().Length != 0)
                    {
                        if (coOwnerDataType.PartnerName == null)
                            coOwnerDataType.PartnerName = new ZenleRex.TaxEngine2014.CRAXML.IndividualNameType();
                        coOwnerDataType.PartnerName.FamilyName = new ZenleRex.TaxEngine2014.CRAXML.FamilyName1();
                        coOwnerDataType.PartnerName.FamilyName.Value = this.TV(this.part2Row[lastNameColumn].ToString(), 30);
                    }
                    int share = (int)((double)this.KV(this.part2Row[DER.Z(1211541) + suffix + DER.Z(1289151)]) * 10000.0);
                    if (share != 0)
                        coOwnerDataType.PartnerBusinessOwnershipPercent = (Decimal)share;
                }
            }
            return professionalActivityDataType;
        }

        /// <summary>
        /// Fishing variant. The business number must be exactly 15 characters, the accounting
        /// method is always Item2, the name goes to BoatName, and no address is set. Web addresses
        /// depend on a page count, as in the professional builder.
        /// </summary>
        private ZenleRex.TaxEngine2014.CRAXML.FishingActivityDataType CreateFishingActivity()
        {
            ZenleRex.TaxEngine2014.CRAXML.FishingActivityDataType fishingActivityDataType = new ZenleRex.TaxEngine2014.CRAXML.FishingActivityDataType();
            string businessNumber = this.SJ((DataRow)this.part1Row, DER.Z(60529)) + this.SJ((DataRow)this.part1Row, DER.Z(60536)) + this.SJ((DataRow)this.part1Row, DER.Z(60543));
            if (businessNumber.Length == 15)
                fishingActivityDataType.BusinessNumber = businessNumber;
            fishingActivityDataType.NAICSCode = this.part1Row.U;
            fishingActivityDataType.AccountingMethodCode = ZenleRex.TaxEngine2014.CRAXML.AccountingMethodCode.Item2;
            string partnershipNumber = this.SJ((DataRow)this.part1Row, DER.Z(60483));
            if (partnershipNumber.Length == 9)
                fishingActivityDataType.PartnershipNumber = partnershipNumber;
            string taxShelterNumber = this.SJ((DataRow)this.part1Row, DER.Z(60520));
            if (taxShelterNumber.Length == 8)
                fishingActivityDataType.TaxShelterNumber = taxShelterNumber;
            fishingActivityDataType.FiscalPeriodStartDate = this.YXK(this.part1Row.C);
            fishingActivityDataType.FiscalPeriodEndDate = this.YXK(this.part1Row.R);
            string boatName = this.PV(this.SJ((DataRow)this.part1Row, DER.Z(37196)));
            if (boatName.Length > 30)
                boatName = boatName.Substring(0, 30);
            if (boatName.Length != 0)
            {
                fishingActivityDataType.BoatName = new ZenleRex.TaxEngine2014.CRAXML.BoatName();
                fishingActivityDataType.BoatName.Value = boatName;
            }
            if (this.XV((DataRow)this.part1Row, DER.Z(49881)))
            {
                fishingActivityDataType.FinalBusinessYearIndicator = ZenleRex.TaxEngine2014.CRAXML.FinalBusinessYearIndicator.Item1;
                fishingActivityDataType.FinalBusinessYearIndicatorSpecified = true;
            }
            else if (!this.part1Row.YR() && this.part1Row.D.Equals(DER.Z(1289158)))
            {
                fishingActivityDataType.FinalBusinessYearIndicator = ZenleRex.TaxEngine2014.CRAXML.FinalBusinessYearIndicator.Item2;
                fishingActivityDataType.FinalBusinessYearIndicatorSpecified = true;
            }
            if (this.TJ(this.part1Row.DK))
            {
                int ownership = (int)((double)this.part1Row.DK * 100.0);
                string ownershipText = Convert.ToString(ownership);
                while (ownershipText.Length < 4)
                    ownershipText = DER.Z(100) + ownershipText;
                if (ownershipText.Length == 4)
                {
                    fishingActivityDataType.BusinessOwnershipPercent = ownershipText;
                    fishingActivityDataType.BusinessOwnershipPercentSpecified = true;
                }
            }
            int webPageCount = 0;
            if (!this.part1Row.VD() && this.part1Row.FK.Length != 0 && int.TryParse(this.part1Row.FK, out webPageCount) && webPageCount != 0)
            {
                fishingActivityDataType.IncomeEarnedWebPageCount = this.part1Row.FK;
                double internetPercent = 0.0;
                if (!this.part1Row.WF() && this.part1Row.AK.Length > 0 && double.TryParse(this.part1Row.AK, out internetPercent) && internetPercent > 0.0)
                {
                    if (internetPercent > 100.0)
                        internetPercent = 100.0;
                    string percentText = Convert.ToString((int)internetPercent);
                    while (percentText.Length < 3)
                        percentText = DER.Z(100) + percentText;
                    fishingActivityDataType.InternetGrossIncomePercentage = percentText;
                    fishingActivityDataType.InternetGrossIncomePercentageSpecified = true;
                }
                int addressCount = 0;
                if (!this.part1Row.KF() && this.part1Row.YK.Length > 5)
                    ++addressCount;
                if (!this.part1Row.BF() && this.part1Row.WK.Length > 5)
                    ++addressCount;
                if (!this.part1Row.CF() && this.part1Row.GK.Length > 5)
                    ++addressCount;
                if (!this.part1Row.DF() && this.part1Row.MK.Length > 5)
                    ++addressCount;
                if (!this.part1Row.YF() && this.part1Row.EK.Length > 5)
                    ++addressCount;
                fishingActivityDataType.WebPageAddressText = new ZenleRex.TaxEngine2014.CRAXML.WebPageAddressText[addressCount];
                int addressIndex = 0;
                if (!this.part1Row.KF() && this.part1Row.YK.Length > 5)
                {
                    fishingActivityDataType.WebPageAddressText[addressIndex] = new ZenleRex.TaxEngine2014.CRAXML.WebPageAddressText();
                    fishingActivityDataType.WebPageAddressText[addressIndex].Value = this.part1Row.YK;
                    ++addressIndex;
                }
                if (!this.part1Row.BF() && this.part1Row.WK.Length > 5)
                {
                    fishingActivityDataType.WebPageAddressText[addressIndex] = new ZenleRex.TaxEngine2014.CRAXML.WebPageAddressText();
                    fishingActivityDataType.WebPageAddressText[addressIndex].Value = this.part1Row.WK;
                    ++addressIndex;
                }
                if (!this.part1Row.CF() && this.part1Row.GK.Length > 5)
                {
                    fishingActivityDataType.WebPageAddressText[addressIndex] = new ZenleRex.TaxEngine2014.CRAXML.WebPageAddressText();
                    fishingActivityDataType.WebPageAddressText[addressIndex].Value = this.part1Row.GK;
                    ++addressIndex;
                }
                if (!this.part1Row.DF() && this.part1Row.MK.Length > 5)
                {
                    fishingActivityDataType.WebPageAddressText[addressIndex] = new ZenleRex.TaxEngine2014.CRAXML.WebPageAddressText();
                    fishingActivityDataType.WebPageAddressText[addressIndex].Value = this.part1Row.MK;
                    ++addressIndex;
                }
                if (!this.part1Row.YF() && this.part1Row.EK.Length > 5)
                {
                    fishingActivityDataType.WebPageAddressText[addressIndex] = new ZenleRex.TaxEngine2014.CRAXML.WebPageAddressText();
                    fishingActivityDataType.WebPageAddressText[addressIndex].Value = this.part1Row.EK;
                }
            }
            // Fishing partners need a scaled share strictly between 0 and 999999.99 as well as a
            // name. A share of 100 scales to 1000000 and is left out. The count pass and the fill
            // pass use the same tests, so the array has no gaps.
            int partnerCount = 0;
            for (int partner = 1; partner <= 5; ++partner)
            {
                string suffix = Convert.ToString(partner);
                int share = (int)((double)this.KV(this.part2Row[DER.Z(1211541) + suffix + DER.Z(1289151)]) * 10000.0);
                if (share > 0 && (double)share < 999999.99)
                {
                    string firstNameColumn = DER.Z(1211541) + suffix + DER.Z(58373);
                    string lastNameColumn = DER.Z(1211541) + suffix + DER.Z(21138);
                    if ((this.part2Row.IsNull(firstNameColumn) || this.part2Row[firstNameColumn].ToString().Length == 0) && (this.part2Row.IsNull(lastNameColumn) || this.part2Row[lastNameColumn].ToString().Length == 0))
                        continue;
                    ++partnerCount;
                }
            }
            if (partnerCount != 0)
            {
                fishingActivityDataType.PartnerCoOwnerData = new ZenleRex.TaxEngine2014.CRAXML.PartnerCoOwnerDataType[partnerCount];
                int partnerIndex = 0;
                for (int partner = 1; partner <= 5; ++partner)
                {
                    string suffix = Convert.ToString(partner);
                    int share = (int)((double)this.KV(this.part2Row[DER.Z(1211541) + suffix + DER.Z(1289151)]) * 10000.0);
                    if (share > 0 && (double)share < 999999.99)
                    {
                        string firstNameColumn = DER.Z(1211541) + suffix + DER.Z(58373);
                        string lastNameColumn = DER.Z(1211541) + suffix + DER.Z(21138);
                        if ((this.part2Row.IsNull(firstNameColumn) || this.part2Row[firstNameColumn].ToString().Length == 0) && (this.part2Row.IsNull(lastNameColumn) || this.part2Row[lastNameColumn].ToString().Length == 0))
                            continue;
                        ZenleRex.TaxEngine2014.CRAXML.PartnerCoOwnerDataType coOwnerDataType = new ZenleRex.TaxEngine2014.CRAXML.PartnerCoOwnerDataType();
                        fishingActivityDataType.PartnerCoOwnerData[partnerIndex++] = coOwnerDataType;
                        if (!this.part2Row.IsNull(firstNameColumn) && this.part2Row[firstNameColumn].ToString().Length != 0)
                        {
                            coOwnerDataType.PartnerName = new ZenleRex.TaxEngine2014.CRAXML.IndividualNameType();
                            coOwnerDataType.PartnerName.GivenName = new ZenleRex.TaxEngine2014.CRAXML.GivenName1();
                            coOwnerDataType.PartnerName.GivenName.Value = this.TV(this.part2Row[firstNameColumn].ToString(), 30);
                        }
                        if (!this.part2Row.IsNull(lastNameColumn) && this.part2Row[lastNameColumn].ToString().Length != 0)
                        {
                            if (coOwnerDataType.PartnerName == null)
                                coOwnerDataType.PartnerName = new ZenleRex.TaxEngine2014.CRAXML.IndividualNameType();
                            coOwnerDataType.PartnerName.FamilyName = new ZenleRex.TaxEngine2014.CRAXML.FamilyName1();
                            coOwnerDataType.PartnerName.FamilyName.Value = this.TV(this.part2Row[lastNameColumn].ToString(), 30);
                        }
                        // The share is always set here, since the test above has already excluded
                        // 0.
                        coOwnerDataType.PartnerBusinessOwnershipPercent = (Decimal)share;
                    }
                }
            }
            return fishingActivityDataType;
        }

        /// <summary>
        /// Fills K with the slot's activity object and its return lines. Lines are counted first to
        /// size the array, then filled in map order through CXK, each with its amount rounded to
        /// two decimals and truncated.
        /// </summary>
        public override void HI(
          ZenleRex.TaxEngine2014.CRAXML.SelectedFinancialDataType K,
          int Z)
        {
            int lineCount = 0;
            for (int index = 0; index < this.lineMap.GetLength(0); ++index)
            {
                DataRow dataRow;
                string source = this.lineMap[index, 2];
                if (source == DER.Z(366))
                    dataRow = (DataRow)this.part1Row;
                else if (source == DER.Z(369))
                    dataRow = (DataRow)this.part2Row;
                else if (source == DER.Z(372))
                    dataRow = (DataRow)this.part3Row;
                else
                    dataRow = (DataRow)this.part4Row;
                // This count must use the same nonzero test as the fill loop below, or the array
                // length and the number of entries would differ.
                if ((int)this.KV(dataRow[this.lineMap[index, 1]]) != 0)
                    ++lineCount;
            }
            ZenleRex.TaxEngine2014.CRAXML.GenericReturnLineType[] genericReturnLineTypeArray = new ZenleRex.TaxEngine2014.CRAXML.GenericReturnLineType[lineCount];
            int lineIndex = 0;
            for (int index = 0; index < this.lineMap.GetLength(0); ++index)
            {
                DataRow dataRow;
                string source = this.lineMap[index, 2];
                if (source == DER.Z(366))
                    dataRow = (DataRow)this.part1Row;
                else if (source == DER.Z(369))
                    dataRow = (DataRow)this.part2Row;
                else if (source == DER.Z(372))
                    dataRow = (DataRow)this.part3Row;
                else
                    dataRow = (DataRow)this.part4Row;
                double amount = this.KV(dataRow[this.lineMap[index, 1]]);
                if ((int)amount != 0)
                {
                    double rounded = Math.Round(amount, 2);
                    genericReturnLineTypeArray[lineIndex++] = this.CXK(this.lineMap[index, 0], (double)(int)rounded);
                }
            }
            // No item is set when NJ holds for both UZ and A, the same case in which ActivityCode
            // is 0.
            if (this.GSK || this.MSK)
            {
                if (this.NJ(this.part1Row.UZ) && this.NJ(this.part2Row.A))
                    return;
                ZenleRex.TaxEngine2014.CRAXML.BusinessActivityDataType businessActivityDataType = this.CreateBusinessActivity();
                businessActivityDataType.ReturnLine = genericReturnLineTypeArray;
                K.Item = (object)businessActivityDataType;
                K.ItemElementName = ZenleRex.TaxEngine2014.CRAXML.ItemChoiceType.BusinessActivityData;
            }
            else if (this.ESK)
            {
                if (this.NJ(this.part1Row.UZ) && this.NJ(this.part2Row.A))
                    return;
                ZenleRex.TaxEngine2014.CRAXML.ProfessionalActivityDataType professionalActivityDataType = this.CreateProfessionalActivity();
                professionalActivityDataType.ReturnLine = genericReturnLineTypeArray;
                K.Item = (object)professionalActivityDataType;
                K.ItemElementName = ZenleRex.TaxEngine2014.CRAXML.ItemChoiceType.ProfessionalActivityData;
            }
            else
            {
                // For indexes outside every range ASK is false, so the method returns without
                // touching K.
                if (!this.ASK || this.NJ(this.part1Row.UZ) && this.NJ(this.part2Row.A))
                    return;
                ZenleRex.TaxEngine2014.CRAXML.FishingActivityDataType fishingActivityDataType = this.CreateFishingActivity();
                fishingActivityDataType.ReturnLine = genericReturnLineTypeArray;
                K.Item = (object)fishingActivityDataType;
                K.ItemElementName = ZenleRex.TaxEngine2014.CRAXML.ItemChoiceType.FishingActivityData;
            }
        }

        /// <summary>
        /// Builds one flat text record for the slot: a header from the activity code, U and QK.Z,
        /// then identity fields through IV and VV, three partners, the nonzero line amounts, and a
        /// closing DER.Z(240). ZI is not called here, so the figures are whatever the last
        /// calculation left.
        /// </summary>
        public override string KI()
        {
            string header = Convert.ToString(this.ActivityCode) + DER.Z(95) + DER.Z(100) + this.IV(this.part1Row.U, 6, '0') + QK.Z;
            string percentText;
            // Ownership is written only when DK is below 100, as DK * 100 truncated, so 37.5 gives
            // 3750. Otherwise the field is DER.Z(168).
            if (this.TJ(this.part1Row.DK) && (double)this.part1Row.DK < 100.0)
            {
                int ownership = (int)((double)this.part1Row.DK * 100.0);
                percentText = Convert.ToString(ownership);
            }
            else
                percentText = DER.Z(168);
            // The fields are concatenated with no separator, in this fixed order. Each one is
            // given its width explicitly through IV or VV.
            string record = header + this.IV(this.PV(this.SJ((DataRow)this.part1Row, DER.Z(37196))), 30) + this.IV(this.NV(this.SJ((DataRow)this.part1Row, DER.Z(60441))), 30) + this.IV(this.SJ((DataRow)this.part1Row, DER.Z(60478)), 6, ' ') + this.part1Row.C + this.part1Row.R + this.IV(this.SJ((DataRow)this.part1Row, DER.Z(60483)), 9, '0') + this.IV(percentText, 4, '0') + this.IV(this.SJ((DataRow)this.part1Row, DER.Z(60520)), 8, ' ') + (this.XV((DataRow)this.part1Row, DER.Z(49881)) ? DER.Z(366) : DER.Z(369)) + this.IV(this.SJ((DataRow)this.part1Row, DER.Z(60529)) + this.SJ((DataRow)this.part1Row, DER.Z(60536)) + this.SJ((DataRow)this.part1Row, DER.Z(60543)), 15) + (this.part1Row.VD() || this.part1Row.FK.Length <= 0 ? DER.Z(194) : this.VV(this.part1Row.FK, 4, ' ')) + this.VV(this.SJ((DataRow)this.part1Row, DER.Z(58636)), 96, ' ') + this.VV(this.SJ((DataRow)this.part1Row, DER.Z(58647)), 96, ' ');
            double internetPercent;
            // Unlike the XML builders, any value that double.TryParse accepts is written here,
            // capped at 100 and truncated. Otherwise the field is DER.Z(203).
            if (!this.part1Row.WF() && this.part1Row.AK.Length > 0 && double.TryParse(this.part1Row.AK, out internetPercent))
            {
                if (internetPercent > 100.0)
                    internetPercent = 100.0;
                percentText = Convert.ToString((int)internetPercent);
                record += this.IV(percentText, 3, ' ');
            }
            else
                record += DER.Z(203);
            // Only partners 1 to 3 appear in this record. Each is written as two 30-wide names,
            // DER.Z(132), and a six-character share that defaults to DER.Z(103).
            for (int partner = 1; partner <= 3; ++partner)
            {
                string suffix = Convert.ToString(partner);
                string firstNameColumn = DER.Z(1211541) + suffix + DER.Z(58373);
                string lastNameColumn = DER.Z(1211541) + suffix + DER.Z(21138);
                record = this.part2Row.IsNull(firstNameColumn) || this.part2Row[firstNameColumn].ToString().Length == 0 ? record + this.IV(DER.Z(116), 30) : record + this.IV(this.part2Row[firstNameColumn].ToString(), 30);
                record = this.part2Row.IsNull(lastNameColumn) || this.part2Row[lastNameColumn].ToString().Length == 0 ? record + this.IV(DER.Z(116), 30) : record + this.IV(this.part2Row[lastNameColumn].ToString(), 30);
                record += DER.Z(132);
                string shareText = DER.Z(103);
                int share = (int)((double)this.KV(this.part2Row[DER.Z(1211541) + suffix + DER.Z(1289151)]) * 10000.0);
                if (share != 0)
                {
                    shareText = Convert.ToString(share);
                    for (; shareText.Length < 6; shareText = DER.Z(100) + shareText)
                        ;
                    shareText = shareText.Substring(0, 6);
                }
                record += shareText;
            }
            // Amounts are separated by DER.Z(219), with none before the first. A negative amount
            // is written as the line code, DER.Z(8660), and its absolute truncated value, so
            // -250.4 gives the marker followed by 250.
            bool first = true;
            for (int index = 0; index < this.lineMap.GetLength(0); ++index)
            {
                DataRow dataRow;
                string source = this.lineMap[index, 2];
                if (source == DER.Z(366))
                    dataRow = (DataRow)this.part1Row;
                else if (source == DER.Z(369))
                    dataRow = (DataRow)this.part2Row;
                else if (source == DER.Z(372))
                    dataRow = (DataRow)this.part3Row;
                else
                    dataRow = (DataRow)this.part4Row;
                double amount = this.KV(dataRow[this.lineMap[index, 1]]);
                // The assignment inside the condition rounds amount before the zero test, so the
                // text below uses the rounded value.
                if (this.TJ(amount) && (int)(amount = Math.Round(amount, 2)) != 0)
                {
                    if (!first)
                        record += DER.Z(219);
                    else
                        first = false;
                    string amountText = Convert.ToString((int)Math.Abs(amount));
                    record = record + this.lineMap[index, 0] + (amount < 0.0 ? DER.Z(8660) : "") + amountText;
                }
            }
            return record + DER.Z(240);
        }

        /// <summary>
        /// Fills the K form from part 1. Z goes to DF9002, fixed values go to DF9006 and DF9015,
        /// and each optional field is set only when its length or parse check passes.
        /// </summary>
        public void RSK(
          ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DFederales K,
          byte Z)
        {
            K.DF9002 = Z;
            K.DF9002Specified = true;
            K.DF9006 = DER.Z(1916);
            uint result = 0;
            // DF9007 is set only when the column parses as a uint.
            if (uint.TryParse(this.SJ((DataRow)this.part1Row, DER.Z(49865)), out result))
                K.DF9007 = result;
            string businessName = this.SJ((DataRow)this.part1Row, DER.Z(37196));
            if (businessName.Length != 0)
                K.DF9008 = businessName;
            string address = this.NV(this.SJ((DataRow)this.part1Row, DER.Z(60441)));
            if (address.Length != 0)
            {
                if (address.Length > 30)
                    address = address.Substring(0, 30);
                K.DF9009 = address;
            }
            // The city is cut to 30 characters and assigned even when empty.
            string province = this.SJ((DataRow)this.part1Row, DER.Z(60469));
            string city = this.SJ((DataRow)this.part1Row, DER.Z(60452));
            if (city.Length > 30)
                city = city.Substring(0, 30);
            K.DF900A = city;
            K.DF900B = this.DXK(province);
            string postalCode = this.SJ((DataRow)this.part1Row, DER.Z(60478));
            if (postalCode.Length == 6)
                K.DF9010 = postalCode;
            // Both dates pass through FXK, reading the same columns that ZI checks for length.
            K.DF9011 = this.FXK(this.SJ((DataRow)this.part1Row, DER.Z(60403)));
            K.DF9012 = this.FXK(this.SJ((DataRow)this.part1Row, DER.Z(60414)));
            K.DF9015 = DER.Z(366);
            string taxShelterNumber = this.SJ((DataRow)this.part1Row, DER.Z(60520));
            if (taxShelterNumber.Length == 8)
                K.DF9018 = taxShelterNumber;
            // DF9017 is formatted from DK only when JD() is false and TJ accepts DK.
            if (!this.part1Row.JD() && this.TJ(this.part1Row.DK))
            {
                K.DF9017Specified = true;
                K.DF9017 = string.Format(DER.Z(8832), (object)this.part1Row.DK);
            }
            if (this.XV((DataRow)this.part1Row, DER.Z(49881)))
                K.DF9019 = DER.Z(366);
            // The identification value is used only when it is 16 characters long.
            string identificationNumber = this.SJ((DataRow)this.part1Row, DER.Z(58605));
            if (identificationNumber.Length == 16)
                K.DF9020 = identificationNumber;
            // Financial lines are added by round-tripping an empty object through XML. EXK and
            // DSB.MXK produce an XmlDocument, one element is appended per line, and GXK with an
            // XmlSerializer for the same type turns the document back into the object stored on K.
            ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DFederalesInformations_financieres t = new ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DFederalesInformations_financieres();
            K.Informations_financieres = t;
            System.Xml.XmlDocument xmlDocument = DSB.MXK(this.EXK((object)K.Informations_financieres));
            System.Xml.XmlElement documentElement = xmlDocument.DocumentElement;
            for (int index = 0; index < this.lineMap.GetLength(0); ++index)
            {
                DataRow dataRow;
                string source = this.lineMap[index, 2];
                if (source == DER.Z(366))
                    dataRow = (DataRow)this.part1Row;
                else if (source == DER.Z(369))
                    dataRow = (DataRow)this.part2Row;
                else if (source == DER.Z(372))
                    dataRow = (DataRow)this.part3Row;
                else
                    dataRow = (DataRow)this.part4Row;
                double amount = this.KV(dataRow[this.lineMap[index, 1]]);
                // Only amounts beyond ±0.02 are written, and the raw amount is formatted rather
                // than the truncated integer the other writers use. An amount of 0.015 is skipped
                // and 12.5 is kept.
                if (amount > 0.02 || amount < -0.02)
                {
                    // Element names are DER.Z(1289163) followed by the line code from column 0 of
                    // the map.
                    System.Xml.XmlNode element = xmlDocument.CreateElement(DER.Z(1289163) + this.lineMap[index, 0]);
                    element.InnerText = string.Format(DER.Z(8832), (object)amount);
                    documentElement.AppendChild(element);
                }
            }
            K.Informations_financieres = this.GXK((object)xmlDocument, new System.Xml.Serialization.XmlSerializer(typeof(ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DFederalesInformations_financieres))) as ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DFederalesInformations_financieres;
        }

        /// <summary>
        /// Copies slot Z of K's four tables into the RMR that NGR.TZ returns for K.VZ, putting K's
        /// own names and share into the partner slot of part 2 that matches the other RMR's
        /// first-name value. Returns false when K.UZ is false, when no partner slot matches, or
        /// when any copy throws.
        /// </summary>
        public static bool SHK(RMR K, int Z)
        {
            // Columns of the first table that the bulk copy leaves out. DER.Z(60550) is then
            // written separately with the matched partner's share.
            string[] skippedColumns = new string[6]
            {
                DER.Z(7019),
                DER.Z(58373),
                DER.Z(60529),
                DER.Z(60536),
                DER.Z(60543),
                DER.Z(60550)
            };
            if (!K.UZ)
            {
                K.ER(DPC.B, YPC.JN);
                return false;
            }
            // Each search keeps the first row whose B equals Z, as in the constructor, and
            // otherwise ends on the table's last row.
            ZenleRex.TaxEngine2014.TaxDataRep.RBQ row1 = null;
            ZenleRex.TaxEngine2014.TaxDataRep.DBQ row2 = null;
            ZenleRex.TaxEngine2014.TaxDataRep.FBQ row3 = null;
            ZenleRex.TaxEngine2014.TaxDataRep.YBQ row4 = null;
            RMR partnerReturn = NGR.TZ(K.VZ);
            foreach (DataRow dataRow in K.RQ.T2124P1.Rows)
            {
                row1 = dataRow as ZenleRex.TaxEngine2014.TaxDataRep.RBQ;
                if (row1.B == Z)
                    break;
            }
            foreach (DataRow dataRow in K.RQ.T2124P2.Rows)
            {
                row2 = dataRow as ZenleRex.TaxEngine2014.TaxDataRep.DBQ;
                if (row2.B == Z)
                    break;
            }
            foreach (DataRow dataRow in K.RQ.T2124P3.Rows)
            {
                row3 = dataRow as ZenleRex.TaxEngine2014.TaxDataRep.FBQ;
                if (row3.B == Z)
                    break;
            }
            foreach (DataRow dataRow in K.RQ.T2124P4.Rows)
            {
                row4 = dataRow as ZenleRex.TaxEngine2014.TaxDataRep.YBQ;
                if (row4.B == Z)
                    break;
            }
            // A slot matches when its name column equals the other RMR's value ignoring case, or
            // contains it case-sensitively. The three slots are tried in order and the first match
            // wins. A slot is tried only when its IR(), CD() or AD() check is false.
            string partnerFirstName = partnerReturn.UC(DER.Z(799), DER.Z(73237));
            string partnerSlot = "";
            if (!row2.IR() && (row2.KZ.Equals(partnerFirstName, StringComparison.OrdinalIgnoreCase) || row2.KZ.Contains(partnerFirstName)))
                partnerSlot = DER.Z(366);
            else if (!row2.CD() && (row2.DZ.Equals(partnerFirstName, StringComparison.OrdinalIgnoreCase) || row2.DZ.Contains(partnerFirstName)))
                partnerSlot = DER.Z(369);
            else if (!row2.AD() && (row2.GZ.Equals(partnerFirstName, StringComparison.OrdinalIgnoreCase) || row2.GZ.Contains(partnerFirstName)))
                partnerSlot = DER.Z(372);
            if (partnerSlot.Length == 0)
            {
                K.ER(DPC.B, YPC.PN);
                return false;
            }
            // Each table is prepared with EQ before its columns are copied through JQ, using
            // values read from K by XR. The finally block runs even after the catch returns false,
            // so AQ, the HQ reset and the TQ copy of column DER.Z(49865) happen in every case.
            try
            {
                try
                {
                    partnerReturn.EQ(DER.Z(40));
                    foreach (DataColumn dataColumn in row1.Table.Columns)
                    {
                        bool skipped = false;
                        foreach (string columnName in skippedColumns)
                        {
                            if (columnName.Equals(dataColumn.ColumnName))
                                skipped = true;
                        }
                        if (!skipped)
                            partnerReturn.JQ(DER.Z(40), dataColumn.ColumnName, Z, K.XR(DER.Z(40), dataColumn.ColumnName, Z));
                    }
                    // The share in the first table comes from K's part-2 share column for the
                    // matched slot.
                    partnerReturn.JQ(DER.Z(40), DER.Z(60550), Z, (object)K.SC(DER.Z(15035), DER.Z(1211541) + partnerSlot + DER.Z(1289151), Z));
                    partnerReturn.EQ(DER.Z(15035));
                    foreach (DataColumn dataColumn in row2.Table.Columns)
                    {
                        if (!dataColumn.ColumnName.Equals(DER.Z(7019)) && !dataColumn.ColumnName.Equals(DER.Z(5275)))
                            partnerReturn.JQ(DER.Z(15035), dataColumn.ColumnName, Z, K.XR(DER.Z(15035), dataColumn.ColumnName, Z));
                    }
                    // The other RMR's part 2 receives K's names, K's first-table DK as the share,
                    // and the DER.Z(55198) column, all under the matched slot's prefix.
                    partnerReturn.JQ(DER.Z(15035), DER.Z(1211541) + partnerSlot + DER.Z(58373), Z, (object)K.UC(DER.Z(799), DER.Z(73237)));
                    partnerReturn.JQ(DER.Z(15035), DER.Z(1211541) + partnerSlot + DER.Z(21138), Z, (object)K.UC(DER.Z(799), DER.Z(73256)));
                    partnerReturn.JQ(DER.Z(15035), DER.Z(1211541) + partnerSlot + DER.Z(1289151), Z, (object)row1.DK);
                    partnerReturn.JQ(DER.Z(15035), DER.Z(1211541) + partnerSlot + DER.Z(55198), Z, (object)K.UC(DER.Z(15035), DER.Z(1211541) + partnerSlot + DER.Z(55198), Z));
                    partnerReturn.EQ(DER.Z(27591));
                    foreach (DataColumn dataColumn in row3.Table.Columns)
                    {
                        if (!dataColumn.ColumnName.Equals(DER.Z(7019)) && !dataColumn.ColumnName.Equals(DER.Z(5275)))
                            partnerReturn.JQ(DER.Z(27591), dataColumn.ColumnName, Z, K.XR(DER.Z(27591), dataColumn.ColumnName, Z));
                    }
                    partnerReturn.EQ(DER.Z(1111));
                    foreach (DataColumn dataColumn in row4.Table.Columns)
                    {
                        if (!dataColumn.ColumnName.Equals(DER.Z(7019)) && !dataColumn.ColumnName.Equals(DER.Z(5275)))
                            partnerReturn.JQ(DER.Z(1111), dataColumn.ColumnName, Z, K.XR(DER.Z(1111), dataColumn.ColumnName, Z));
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }
            finally
            {
                partnerReturn.AQ(DER.Z(40));
                partnerReturn.HQ = false;
                partnerReturn.TQ(DER.Z(40), DER.Z(49865), Z, K.UC(DER.Z(40), DER.Z(49865), Z));
            }
            return true;
        }

        /// <summary>
        /// Blanks slot Z in K's four tables by writing an empty string to every column except
        /// DER.Z(7019) and DER.Z(5275), returning false if any write throws.
        /// </summary>
        public static bool IHK(RMR K, int Z)
        {
            ZenleRex.TaxEngine2014.TaxDataRep.RBQ row1 = null;
            ZenleRex.TaxEngine2014.TaxDataRep.DBQ row2 = null;
            ZenleRex.TaxEngine2014.TaxDataRep.FBQ row3 = null;
            ZenleRex.TaxEngine2014.TaxDataRep.YBQ row4 = null;
            foreach (DataRow dataRow in K.RQ.T2124P1.Rows)
            {
                row1 = dataRow as ZenleRex.TaxEngine2014.TaxDataRep.RBQ;
                if (row1.B == Z)
                    break;
            }
            foreach (DataRow dataRow in K.RQ.T2124P2.Rows)
            {
                row2 = dataRow as ZenleRex.TaxEngine2014.TaxDataRep.DBQ;
                if (row2.B == Z)
                    break;
            }
            foreach (DataRow dataRow in K.RQ.T2124P3.Rows)
            {
                row3 = dataRow as ZenleRex.TaxEngine2014.TaxDataRep.FBQ;
                if (row3.B == Z)
                    break;
            }
            foreach (DataRow dataRow in K.RQ.T2124P4.Rows)
            {
                row4 = dataRow as ZenleRex.TaxEngine2014.TaxDataRep.YBQ;
                if (row4.B == Z)
                    break;
            }
            try
            {
                try
                {
                    // As in SHK, each table gets an EQ call before its columns are written.
                    K.EQ(DER.Z(40));
                    foreach (DataColumn dataColumn in row1.Table.Columns)
                    {
                        if (!dataColumn.ColumnName.Equals(DER.Z(7019)) && !dataColumn.ColumnName.Equals(DER.Z(5275)))
                            K.JQ(DER.Z(40), dataColumn.ColumnName, Z, (object)"");
                    }
                    K.EQ(DER.Z(15035));
                    foreach (DataColumn dataColumn in row2.Table.Columns)
                    {
                        if (!dataColumn.ColumnName.Equals(DER.Z(7019)) && !dataColumn.ColumnName.Equals(DER.Z(5275)))
                            K.JQ(DER.Z(15035), dataColumn.ColumnName, Z, (object)"");
                    }
                    K.EQ(DER.Z(27591));
                    foreach (DataColumn dataColumn in row3.Table.Columns)
                    {
                        if (!dataColumn.ColumnName.Equals(DER.Z(7019)) && !dataColumn.ColumnName.Equals(DER.Z(5275)))
                            K.JQ(DER.Z(27591), dataColumn.ColumnName, Z, (object)"");
                    }
                    K.EQ(DER.Z(1111));
                    foreach (DataColumn dataColumn in row4.Table.Columns)
                    {
                        if (!dataColumn.ColumnName.Equals(DER.Z(7019)) && !dataColumn.ColumnName.Equals(DER.Z(5275)))
                            K.JQ(DER.Z(1111), dataColumn.ColumnName, Z, (object)"");
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }
            finally
            {
                // Runs even after the catch returns false, so AQ, the HQ reset and the empty
                // DER.Z(49865) value happen in every case.
                K.AQ(DER.Z(40));
                K.HQ = false;
                K.TQ(DER.Z(40), DER.Z(49865), Z, "");
            }
            return true;
        }
    }
}
