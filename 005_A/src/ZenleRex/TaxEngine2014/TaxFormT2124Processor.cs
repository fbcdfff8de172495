using System;
using System.Collections.Specialized;
using System.Data;
using System.IO;

namespace ZenleRex.TaxEngine2014
{
    public class TaxFormT2124Processor : T5013ProcessorBase
    {
        public const int AH = 0;
        public const int HH = 6;
        public const int SH = 12;
        public const int IH = 18;
        private static int MaxClassRows = 10;
        private TaxDataRep.T2124P1Row part1Row;
        private TaxDataRep.T2124P2Row part2Row;
        private TaxDataRep.T2124P3Row part3Row;
        private TaxDataRep.T2124P4Row part4Row;
        private TaxDataRep.FCCA1972Row fishingCcaRow;
        private string formTitle;
        private static double[] ccaClasses;
        private string[,] lineMap;
        protected int row;
        protected TaxDataRep.T2124P1Row T2124P1;
        protected TaxDataRep.T2124P2Row T2124P2;
        protected TaxDataRep.T2124P3Row T2124P3;
        protected TaxDataRep.T2124P4Row T2124P4;
        private static string[,] BusinessLineMap;
        private static string[,] ProfessionalLineMap;
        private static string[,] FishingLineMap;

        /// <summary>
        /// Z is the slot index: 0-5 business, 6-11 the second business kind, 12-17 professional and
        /// 18-23 fishing. The title number is Z minus the base of its range plus 1; for example, Z
        /// = 14 gives 3.
        /// </summary>
        public TaxFormT2124Processor(TaxEngineManager K, int Z)
            : base(K)
        {
            // Each loop stops at the row whose B equals Z. If none matches, the field is left on
            // the last row of the table, and an empty table leaves it null.
            foreach (DataRow dataRow in engMgr.DataCache.T2124P1.Rows)
            {
                part1Row = dataRow as TaxDataRep.T2124P1Row;
                if (part1Row.B == Z) break;
            }
            foreach (DataRow dataRow in engMgr.DataCache.T2124P2.Rows)
            {
                part2Row = dataRow as TaxDataRep.T2124P2Row;
                if (part2Row.B == Z) break;
            }
            foreach (DataRow dataRow in engMgr.DataCache.T2124P3.Rows)
            {
                part3Row = dataRow as TaxDataRep.T2124P3Row;
                if (part3Row.B == Z) break;
            }
            foreach (DataRow dataRow in engMgr.DataCache.T2124P4.Rows)
            {
                part4Row = dataRow as TaxDataRep.T2124P4Row;
                if (part4Row.B == Z) break;
            }
            T2124P1 = part1Row;
            T2124P2 = part2Row;
            T2124P3 = part3Row;
            T2124P4 = part4Row;
            fishingCcaRow = null;
            row = Z;
            if (IsBusiness)
            {
                lineMap = BusinessLineMap;
                formTitle = global::A.FI.M(1289168) + Convert.ToString(Z + 1) + global::A.FI.M(5285);
                part1Row.EZ = global::A.FI.M(390);
                part1Row.AZ = global::A.FI.M(12938);
            }
            else if (IsCommission)
            {
                lineMap = BusinessLineMap;
                formTitle = global::A.FI.M(1289191) + Convert.ToString(Z - 6 + 1) + global::A.FI.M(5285);
                part1Row.EZ = global::A.FI.M(390);
                part1Row.AZ = global::A.FI.M(12938);
            }
            else if (IsProfessional)
            {
                lineMap = ProfessionalLineMap;
                formTitle = global::A.FI.M(1289228) + Convert.ToString(Z - 12 + 1) + global::A.FI.M(5285);
                part1Row.AZ = global::A.FI.M(390);
                part1Row.EZ = global::A.FI.M(12938);
            }
            else
            {
                // A slot of 24 or more returns here with lineMap and formTitle unset. Later export
                // code depends on both fields.
                if (!IsFishing) return;
                lineMap = FishingLineMap;
                formTitle = global::A.FI.M(1289251) + Convert.ToString(Z - 18 + 1) + global::A.FI.M(5285);
                part1Row.AZ = global::A.FI.M(12938);
                part1Row.EZ = global::A.FI.M(12938);
                // The fishing pool row is looked up only for fishing slots. Otherwise
                // fishingCcaRow stays null, and ZI then skips the fishing allowance.
                foreach (DataRow dataRow in engMgr.DataCache.FCCA1972.Rows)
                {
                    fishingCcaRow = dataRow as TaxDataRep.FCCA1972Row;
                    if (fishingCcaRow.B == Z) break;
                }
            }
        }

        /// <summary>
        /// lineMap rows are { return line, column name, source part }. The source value selects
        /// which part row is read, and any other value falls through to part4Row. The array order
        /// is the order in which lines are exported.
        /// </summary>
        static TaxFormT2124Processor()
        {
            // Recognised class numbers, including the fractional ones. The class table loop
            // compares entries by exact double equality.
            ccaClasses = new double[]
            {
                1.0, 2.0, 3.0, 4.0, 5.0, 6.0, 7.0, 8.0, 9.0, 10.0, 10.1, 11.0, 12.0, 13.0, 14.0, 16.0,
                17.0, 18.0, 20.0, 21.0, 22.0, 23.0, 25.0, 26.0, 27.0, 28.0, 29.0, 30.0, 31.0, 32.0, 33.0, 34.0,
                35.0, 37.0, 38.0, 39.0, 40.0, 41.0, 42.0, 43.0, 43.1, 43.2, 44.0, 45.0, 46.0, 50.0, 52.0
            };
            BusinessLineMap = new string[,]
            {
                { global::A.FI.M(1289264), global::A.FI.M(60728), global::A.FI.M(366) },
                { global::A.FI.M(1289273), global::A.FI.M(60739), global::A.FI.M(366) },
                { global::A.FI.M(1221446), global::A.FI.M(60765), global::A.FI.M(366) },
                { "9143", global::A.FI.M(60808), global::A.FI.M(366) },
                { global::A.FI.M(1289282), global::A.FI.M(60847), global::A.FI.M(366) },
                { global::A.FI.M(1289291), global::A.FI.M(60858), global::A.FI.M(366) },
                { global::A.FI.M(1289300), global::A.FI.M(60869), global::A.FI.M(366) },
                { global::A.FI.M(1289309), global::A.FI.M(60880), global::A.FI.M(366) },
                { global::A.FI.M(1289318), global::A.FI.M(60891), global::A.FI.M(366) },
                { global::A.FI.M(1289327), global::A.FI.M(60932), global::A.FI.M(366) },
                { global::A.FI.M(1289336), global::A.FI.M(60943), global::A.FI.M(366) },
                { global::A.FI.M(10673), global::A.FI.M(60954), global::A.FI.M(366) },
                { global::A.FI.M(1221455), global::A.FI.M(60965), global::A.FI.M(366) },
                { global::A.FI.M(1289345), global::A.FI.M(60976), global::A.FI.M(366) },
                { global::A.FI.M(1289354), global::A.FI.M(60987), global::A.FI.M(366) },
                { global::A.FI.M(1289363), global::A.FI.M(60998), global::A.FI.M(366) },
                { global::A.FI.M(1289372), global::A.FI.M(61009), global::A.FI.M(366) },
                { global::A.FI.M(1221464), global::A.FI.M(61020), global::A.FI.M(366) },
                { global::A.FI.M(1221473), global::A.FI.M(61031), global::A.FI.M(366) },
                { global::A.FI.M(1221482), global::A.FI.M(61042), global::A.FI.M(366) },
                { global::A.FI.M(1221491), global::A.FI.M(61053), global::A.FI.M(366) },
                { global::A.FI.M(210), global::A.FI.M(61064), global::A.FI.M(366) },
                { global::A.FI.M(1221500), "J1", global::A.FI.M(366) },
                { global::A.FI.M(1221509), "J3", global::A.FI.M(366) },
                { global::A.FI.M(1289381), global::A.FI.M(61097), global::A.FI.M(366) },
                { global::A.FI.M(1221518), global::A.FI.M(61108), global::A.FI.M(366) },
                { global::A.FI.M(1221527), global::A.FI.M(61119), global::A.FI.M(366) },
                { global::A.FI.M(1289390), global::A.FI.M(61130), global::A.FI.M(366) },
                { global::A.FI.M(1221536), global::A.FI.M(61141), global::A.FI.M(366) },
                { global::A.FI.M(231), "J5", global::A.FI.M(366) },
                { global::A.FI.M(1221545), global::A.FI.M(61163), global::A.FI.M(366) },
                { global::A.FI.M(1221554), global::A.FI.M(61174), global::A.FI.M(366) },
                { global::A.FI.M(1289399), global::A.FI.M(52615), global::A.FI.M(366) },
                { global::A.FI.M(1221599), global::A.FI.M(52626), global::A.FI.M(366) },
                { global::A.FI.M(1289408), global::A.FI.M(13338), global::A.FI.M(366) },
                { global::A.FI.M(10682), global::A.FI.M(61226), global::A.FI.M(366) },
                { global::A.FI.M(1221608), global::A.FI.M(50337), global::A.FI.M(369) },
                { global::A.FI.M(1221617), global::A.FI.M(59324), global::A.FI.M(369) },
                { global::A.FI.M(1221572), global::A.FI.M(59348), global::A.FI.M(369) },
                { "9699", global::A.FI.M(50348), global::A.FI.M(369) },
                { global::A.FI.M(1289417), global::A.FI.M(55019), global::A.FI.M(369) },
                { global::A.FI.M(1289426), global::A.FI.M(55030), global::A.FI.M(369) },
                { global::A.FI.M(1289435), global::A.FI.M(55041), global::A.FI.M(369) },
                { global::A.FI.M(1221626), global::A.FI.M(54763), global::A.FI.M(372) },
                { global::A.FI.M(1221635), global::A.FI.M(54844), global::A.FI.M(372) },
                { global::A.FI.M(1221644), global::A.FI.M(54883), global::A.FI.M(372) },
                { global::A.FI.M(1221653), global::A.FI.M(54964), global::A.FI.M(372) },
                { global::A.FI.M(1221662), global::A.FI.M(54975), global::A.FI.M(372) },
                { global::A.FI.M(1221671), global::A.FI.M(54986), global::A.FI.M(372) }
            };
            ProfessionalLineMap = new string[,]
            {
                { global::A.FI.M(1289264), global::A.FI.M(60728), global::A.FI.M(366) },
                { global::A.FI.M(1289273), global::A.FI.M(60739), global::A.FI.M(366) },
                { global::A.FI.M(1221446), global::A.FI.M(60765), global::A.FI.M(366) },
                { "9143", global::A.FI.M(60808), global::A.FI.M(366) },
                { global::A.FI.M(1221455), global::A.FI.M(60965), global::A.FI.M(366) },
                { global::A.FI.M(1289345), global::A.FI.M(60976), global::A.FI.M(366) },
                { global::A.FI.M(1289354), global::A.FI.M(60987), global::A.FI.M(366) },
                { global::A.FI.M(1289363), global::A.FI.M(60998), global::A.FI.M(366) },
                { global::A.FI.M(1289372), global::A.FI.M(61009), global::A.FI.M(366) },
                { global::A.FI.M(1221464), global::A.FI.M(61020), global::A.FI.M(366) },
                { global::A.FI.M(1221473), global::A.FI.M(61031), global::A.FI.M(366) },
                { global::A.FI.M(1221482), global::A.FI.M(61042), global::A.FI.M(366) },
                { global::A.FI.M(1221491), global::A.FI.M(61053), global::A.FI.M(366) },
                { global::A.FI.M(210), global::A.FI.M(61064), global::A.FI.M(366) },
                { global::A.FI.M(1221500), "J1", global::A.FI.M(366) },
                { global::A.FI.M(1221509), "J3", global::A.FI.M(366) },
                { global::A.FI.M(1289381), global::A.FI.M(61097), global::A.FI.M(366) },
                { global::A.FI.M(1221518), global::A.FI.M(61108), global::A.FI.M(366) },
                { global::A.FI.M(1221527), global::A.FI.M(61119), global::A.FI.M(366) },
                { global::A.FI.M(1289390), global::A.FI.M(61130), global::A.FI.M(366) },
                { global::A.FI.M(1221536), global::A.FI.M(61141), global::A.FI.M(366) },
                { global::A.FI.M(231), "J5", global::A.FI.M(366) },
                { global::A.FI.M(1221545), global::A.FI.M(61163), global::A.FI.M(366) },
                { global::A.FI.M(1221554), global::A.FI.M(61174), global::A.FI.M(366) },
                { global::A.FI.M(1289399), global::A.FI.M(52615), global::A.FI.M(366) },
                { global::A.FI.M(1221599), global::A.FI.M(52626), global::A.FI.M(366) },
                { global::A.FI.M(1289408), global::A.FI.M(13338), global::A.FI.M(366) },
                { global::A.FI.M(10682), global::A.FI.M(61226), global::A.FI.M(366) },
                { global::A.FI.M(1221608), global::A.FI.M(50337), global::A.FI.M(369) },
                { global::A.FI.M(1221617), global::A.FI.M(59324), global::A.FI.M(369) },
                { global::A.FI.M(1221572), global::A.FI.M(59348), global::A.FI.M(369) },
                { "9699", global::A.FI.M(50348), global::A.FI.M(369) },
                { global::A.FI.M(1289417), global::A.FI.M(55019), global::A.FI.M(369) },
                { global::A.FI.M(1289426), global::A.FI.M(55030), global::A.FI.M(369) },
                { global::A.FI.M(1289435), global::A.FI.M(55041), global::A.FI.M(369) },
                { global::A.FI.M(1221626), global::A.FI.M(54763), global::A.FI.M(372) },
                { global::A.FI.M(1221635), global::A.FI.M(54844), global::A.FI.M(372) },
                { global::A.FI.M(1221644), global::A.FI.M(54883), global::A.FI.M(372) },
                { global::A.FI.M(1221653), global::A.FI.M(54964), global::A.FI.M(372) },
                { global::A.FI.M(1221662), global::A.FI.M(54975), global::A.FI.M(372) },
                { global::A.FI.M(1221671), global::A.FI.M(54986), global::A.FI.M(372) }
            };
            FishingLineMap = new string[,]
            {
                { global::A.FI.M(1289444), global::A.FI.M(61314), global::A.FI.M(366) },
                { "9143", global::A.FI.M(60808), global::A.FI.M(366) },
                { global::A.FI.M(1289453), global::A.FI.M(61430), global::A.FI.M(366) },
                { global::A.FI.M(1289462), global::A.FI.M(61441), global::A.FI.M(366) },
                { global::A.FI.M(1289372), global::A.FI.M(61009), global::A.FI.M(366) },
                { global::A.FI.M(1289471), global::A.FI.M(61452), global::A.FI.M(366) },
                { global::A.FI.M(1221464), global::A.FI.M(61020), global::A.FI.M(366) },
                { global::A.FI.M(1221473), global::A.FI.M(61031), global::A.FI.M(366) },
                { global::A.FI.M(210), global::A.FI.M(61064), global::A.FI.M(366) },
                { global::A.FI.M(1289354), global::A.FI.M(60987), global::A.FI.M(366) },
                { global::A.FI.M(1221500), "J1", global::A.FI.M(366) },
                { global::A.FI.M(1221509), "J3", global::A.FI.M(366) },
                { global::A.FI.M(1289480), global::A.FI.M(61463), global::A.FI.M(366) },
                { global::A.FI.M(1221518), global::A.FI.M(61108), global::A.FI.M(366) },
                { global::A.FI.M(1221536), global::A.FI.M(61141), global::A.FI.M(366) },
                { global::A.FI.M(1289489), global::A.FI.M(61523), global::A.FI.M(366) },
                { global::A.FI.M(1221554), global::A.FI.M(61174), global::A.FI.M(366) },
                { global::A.FI.M(1221599), global::A.FI.M(52626), global::A.FI.M(366) },
                { global::A.FI.M(1289399), global::A.FI.M(52615), global::A.FI.M(366) },
                { global::A.FI.M(1289408), global::A.FI.M(13338), global::A.FI.M(366) },
                { global::A.FI.M(10682), global::A.FI.M(61226), global::A.FI.M(366) },
                { global::A.FI.M(1221617), global::A.FI.M(59324), global::A.FI.M(369) },
                { global::A.FI.M(1221572), global::A.FI.M(59348), global::A.FI.M(369) },
                { "9699", global::A.FI.M(50348), global::A.FI.M(369) },
                { global::A.FI.M(1289417), global::A.FI.M(55019), global::A.FI.M(369) },
                { global::A.FI.M(1289426), global::A.FI.M(55030), global::A.FI.M(369) },
                { global::A.FI.M(1289435), global::A.FI.M(55041), global::A.FI.M(369) },
                { global::A.FI.M(1221626), global::A.FI.M(54763), global::A.FI.M(372) },
                { global::A.FI.M(1221635), global::A.FI.M(54844), global::A.FI.M(372) },
                { global::A.FI.M(1221644), global::A.FI.M(54883), global::A.FI.M(372) },
                { global::A.FI.M(1221653), global::A.FI.M(54964), global::A.FI.M(372) },
                { global::A.FI.M(1221662), global::A.FI.M(54975), global::A.FI.M(372) },
                { global::A.FI.M(1221671), global::A.FI.M(54986), global::A.FI.M(372) }
            };
        }

        protected TaxDataRep.T2124P1Row T2125Row1 => part1Row;

        protected bool IsBusiness => row < 6;

        protected bool IsCommission => row >= 6 && row < 12;

        protected bool IsProfessional => row >= 12 && row < 18;

        protected bool IsFishing => row >= 18 && row < 24;

        /// <summary>
        /// The class is read from this row's class column, so the rule follows whatever class the
        /// user entered there.
        /// </summary>
        private bool AppliesHalfYearRule(int classRow, double netAdditions)
        {
            double ccaClass = ToDouble(part3Row[global::A.FI.M(23203) + classRow]);
            return Is50PercentApply(ccaClass, netAdditions);
        }

        /// <summary>
        /// True for every class except 52. Z does not affect the result.
        /// </summary>
        protected bool Is50PercentApply(double K, double Z)
        {
            return (int)K != 52;
        }

        /// <summary>
        /// Returns the capital cost allowance rate for a class as a percentage. An unknown class
        /// returns 0, which yields no allowance for that row.
        /// </summary>
        protected double percentForClass(double K)
        {
            // The fractional classes are tested before the integer switch because the cast
            // truncates: (int)43.2 is 43, which would otherwise get 30 instead of 50.
            if (DblEqual(K, 10.1) || DblEqual(K, 43.1))
                return 30.0;
            if (DblEqual(K, 43.2))
                return 50.0;
            if (DblEqual(K, 8.1))
                return 33.333;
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
        /// Fishing slots check the code with JXK; all other slots check it with LXK.
        /// </summary>
        private bool IsValidIndustryCode(string code)
        {
            return !IsFishing ? ValidBusProfCode(code) : ValidFishingCode(code);
        }

        /// <summary>
        /// Adds every addition line whose class equals ccaClass into the additions column of this
        /// row. Lines of other classes are ignored, and no match writes 0.
        /// </summary>
        private void SumAdditions(double ccaClass, int classRow)
        {
            double total = 0.0;
            if (part3Row.NQ == ccaClass)
                total += part3Row.XR;
            if (part3Row.LQ == ccaClass)
                total += part3Row.KR;
            if (part3Row.JQ == ccaClass)
                total += part3Row.ZR;
            if (part3Row.UQ == ccaClass)
                total += part3Row.BR;
            if (part3Row.VQ == ccaClass)
                total += part3Row.QR;
            if (part3Row.XC == ccaClass)
                total += part3Row.CR;
            if (part3Row.FR == ccaClass)
                total += part3Row.ZD;
            if (part3Row.YR == ccaClass)
                total += part3Row.BD;
            if (part3Row.OR == ccaClass)
                total += part3Row.QD;
            if (part3Row.WR == ccaClass)
                total += part3Row.CD;
            part3Row[global::A.FI.M(32815) + classRow] = (object)total;
        }

        /// <summary>
        /// Same rule as SumAdditions, for the six disposition lines.
        /// </summary>
        private void SumDispositions(double ccaClass, int classRow)
        {
            double total = 0.0;
            if ((double)part3Row.DD == ccaClass)
                total += part3Row.PD;
            if (part3Row.FD == ccaClass)
                total += part3Row.ND;
            if (part3Row.YD == ccaClass)
                total += part3Row.JD;
            if (part3Row.VD == ccaClass)
                total += part3Row.WF;
            if (part3Row.XF == ccaClass)
                total += part3Row.GF;
            if (part3Row.KF == ccaClass)
                total += part3Row.MF;
            part3Row[global::A.FI.M(65138) + classRow] = (object)total;
        }

        /// <summary>
        /// Vehicle expense section, filled in two parallel halves. Each line takes the lesser of
        /// two candidate amounts. Each expense total is prorated by the ratio of one distance-like
        /// pair, and the two halves add to NK, which is posted to part1Row.XQ.
        /// </summary>
        private void CalculateVehicleExpenses()
        {
            part4Row.UK = part4Row.VK * part4Row.XZ;
            part4Row.KZ = part4Row.JK;
            if (part4Row.KZ > part4Row.UK)
                part4Row.KZ = part4Row.UK;
            part4Row.D = part4Row.KZ;
            part4Row.QZ = part4Row.CZ * part4Row.RZ;
            part4Row.DZ = part4Row.BZ;
            if (part4Row.DZ > part4Row.QZ)
                part4Row.DZ = part4Row.QZ;
            part4Row.DK = part4Row.DZ;
            // 85% of MZ and of JZ are computed here, and the same factor is applied in both
            // halves.
            part4Row.GZ = part4Row.MZ * 0.85;
            part4Row.EZ = part4Row.AZ - part4Row.YZ;
            part4Row.SZ = part4Row.EZ;
            if (part4Row.SZ > part4Row.HZ)
                part4Row.SZ = part4Row.HZ;
            part4Row.A = part4Row.SZ;
            part4Row.LZ = part4Row.JZ * 0.85;
            part4Row.UZ = part4Row.VZ - part4Row.TZ;
            part4Row.KB = part4Row.UZ;
            if (part4Row.KB > part4Row.XB)
                part4Row.KB = part4Row.XB;
            part4Row.GK = part4Row.KB;
            double firstExpenses = 0.0;
            for (int line = 3; line <= 10; ++line)
                firstExpenses += ToDouble(part4Row[global::A.FI.M(49030) + (object)line + global::A.FI.M(366)]);
            part4Row.V = firstExpenses;
            double firstRatio = 0.0;
            // The ratio stays 0 when the denominator fails TJ, which also avoids dividing by zero.
            // The prorated expense is then 0.
            if (Nzero(part4Row.C))
                firstRatio = (double)part4Row.Q / (double)part4Row.C;
            part4Row.XK = part4Row.V * firstRatio;
            part4Row.BK = part4Row.XK + part4Row.KK + part4Row.ZK;
            double secondExpenses = 0.0;
            for (int line = 3; line <= 10; ++line)
                secondExpenses += ToDouble(part4Row[global::A.FI.M(49030) + (object)line + global::A.FI.M(369)]);
            part4Row.AK = secondExpenses;
            double secondRatio = 0.0;
            if (Nzero(part4Row.CK))
                secondRatio = part4Row.QK / (double)part4Row.CK;
            part4Row.HK = part4Row.AK * secondRatio;
            part4Row.PK = part4Row.HK + part4Row.IK + part4Row.TK;
            part4Row.NK = part4Row.BK + part4Row.PK;
            part1Row.XQ = part4Row.NK;
        }

        protected double HeatElec => part2Row.DK + part2Row.FK;

        /// <summary>
        /// Falls back to a ratio of 1.0 when either value fails TJ, which also avoids dividing by
        /// zero.
        /// </summary>
        protected double HomePerc
        {
            get
            {
                return Nzero(part2Row.TK) && Nzero(part2Row.IK) ? part2Row.TK / part2Row.IK : 1.0;
            }
        }

        /// <summary>
        /// Home-office expenses: the total is passed through PU with IK, and the carried-in amounts
        /// PK and NK are added. The deduction is the lesser of that total and the income W, with a
        /// negative W treated as 0. VK holds PU of the two as the carry-forward.
        /// </summary>
        private void CalculateHomeExpenses()
        {
            part2Row.HK = part2Row.DK + part2Row.FK + part2Row.YK + part2Row.WK + part2Row.GK + part2Row.MK + part2Row.EK;
            part2Row.TK = Sub(part2Row.HK, part2Row.IK);
            part2Row.JK = part2Row.TK + part2Row.PK + part2Row.NK;
            if (part2Row.W < 0.0)
                part2Row.UK = 0.0;
            else
                part2Row.UK = part2Row.W;
            part2Row.VK = Sub(part2Row.JK, part2Row.UK);
            if (part2Row.JK < part2Row.UK)
                part2Row.XZ = part2Row.JK;
            else
                part2Row.XZ = part2Row.UK;
            part2Row.M = part2Row.XZ;
        }

        /// <summary>
        /// Any value that cannot be converted, including DBNull, reads as 0.
        /// </summary>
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
        /// Business income: the derived lines are zeroed first, so values from a previous slot type
        /// do not leak in. The opening amount is pulled from another form only for the first slot
        /// of each business range.
        /// </summary>
        private void CalculateBusinessIncome()
        {
            part1Row.UQ = 0.0;
            part1Row.LD = part1Row.XC = part1Row.KC = 0.0;
            part1Row.LE1 = 0.0;
            part1Row.LE2 = 0.0;
            part1Row.RZ = 0.0;
            part1Row.DZ = 0.0;
            part1Row.YZ = 0.0;
            part1Row.OZ = 0.0;
            part1Row.LF2 = 0.0;
            part1Row.SZ = part1Row.GZ = 0.0;
            if (IsCommission)
            {
                if (row == 6)
                    part1Row.UQ = GetMultiValue(global::A.FI.M(3961), global::A.FI.M(3976));
            }
            else if (IsBusiness && row == 0)
                part1Row.UQ = GetMultiValue(global::A.FI.M(3961), global::A.FI.M(15096));
            part1Row.La = part1Row.UQ + part1Row.VQ;
            part1Row.KZ = part1Row.Lb1 + part1Row.Lb2;
            part1Row.JK = Sub(part1Row.La, part1Row.KZ);
            part1Row.XZ = Sub(part1Row.UK, part1Row.VK);
            part1Row.HZ = part1Row.IZ = part1Row.JK + part1Row.XZ;
            part1Row.NZ = part1Row.LZ + part1Row.PZ;
            part1Row.MZ = part1Row.TZ + part1Row.NZ;
            part1Row.UZ = part1Row.MZ + part1Row.IZ;
            part1Row.DB = part1Row.ZB + part1Row.BB + part1Row.QB + part1Row.CB + part1Row.RB;
            part1Row.OB = Sub(part1Row.DB, part1Row.YB);
            part1Row.WB = part1Row.UZ - part1Row.OB;
        }

        /// <summary>
        /// Professional income. Only slot 12 pulls its opening amount from another form. A negative
        /// IZ is floored at 0 before it is added into UZ.
        /// </summary>
        private void CalculateProfessionalIncome()
        {
            part1Row.HZ = part1Row.La = part1Row.UQ = part1Row.VQ = 0.0;
            part1Row.UK = 0.0;
            part1Row.VK = 0.0;
            if (row == 12)
                part1Row.XC = GetMultiValue(global::A.FI.M(3961), global::A.FI.M(16303));
            part1Row.LD = part1Row.XC + part1Row.KC;
            part1Row.YZ = part1Row.LE1 + part1Row.LE2;
            part1Row.OZ = part1Row.LD - part1Row.YZ;
            part1Row.FZ = part1Row.RZ - part1Row.DZ;
            part1Row.SZ = part1Row.IZ = part1Row.OZ + part1Row.LF2 + part1Row.FZ;
            if (part1Row.IZ < 0.0)
                part1Row.IZ = part1Row.SZ = 0.0;
            part1Row.NZ = part1Row.LZ + part1Row.PZ;
            part1Row.MZ = part1Row.TZ + part1Row.NZ;
            part1Row.UZ = part1Row.MZ + part1Row.IZ;
        }

        /// <summary>
        /// Fishing income. Only slot 18 pulls the two outside amounts; all other fishing slots
        /// start from 0.
        /// </summary>
        private void CalculateFishingIncome()
        {
            if (row == 18)
                part1Row.UQ = GetMultiValue(global::A.FI.M(5702), global::A.FI.M(4422)) + GetMultiValue(global::A.FI.M(1068), global::A.FI.M(15545));
            else
                part1Row.UQ = 0.0;
            part1Row.JQ = part1Row.UQ + part1Row.VQ;
            part1Row.UZ = part1Row.SQ + part1Row.IQ + part1Row.TQ + part1Row.NQ + part1Row.LQ + part1Row.JQ + part1Row.CC + part1Row.DC;
        }

        /// <summary>
        /// Business net income: total expenses (WQ), plus GQ and the allowance MQ, are subtracted
        /// from the net after returns (WB).
        /// </summary>
        private void CalculateBusinessNetIncome()
        {
            part1Row.WQ = part1Row.GB + part1Row.EB + part1Row.HB + part1Row.SB + part1Row.IB + part1Row.TB + part1Row.PB + part1Row.JB + part1Row.UB + part1Row.L8523 + part1Row.XQ + part1Row.KQ + part1Row.ZQ + part1Row.BQ + part1Row.QQ + part1Row.CQ + part1Row.RQ + part1Row.DQ + part1Row.FQ + part1Row.YQ;
            part1Row.EQ = part1Row.WQ + part1Row.GQ + part1Row.MQ;
            part1Row.AQ = part1Row.WB - part1Row.EQ;
            // AQ values strictly between -1 and 1 truncate to 0. In that case HQ stores 1.0
            // instead of the small amount; otherwise HQ mirrors AQ.
            if ((int)part1Row.AQ == 0)
                part1Row.HQ = 1.0;
            else
                part1Row.HQ = part1Row.AQ;
            part1Row.XB = part1Row.UZ;
            part1Row.KB = part1Row.WB;
        }

        /// <summary>
        /// Professional net income subtracts the expense total from UZ, where the business variant
        /// subtracts it from WB.
        /// </summary>
        private void CalculateProfessionalNetIncome()
        {
            part1Row.XB = 0.0;
            part1Row.WQ = part1Row.GB + part1Row.EB + part1Row.HB + part1Row.SB + part1Row.IB + part1Row.TB + part1Row.PB + part1Row.JB + part1Row.UB + part1Row.L8523 + part1Row.XQ + part1Row.KQ + part1Row.ZQ + part1Row.BQ + part1Row.QQ + part1Row.CQ + part1Row.RQ + part1Row.DQ + part1Row.FQ + part1Row.YQ;
            part1Row.EQ = part1Row.WQ + part1Row.GQ + part1Row.MQ;
            part1Row.AQ = part1Row.UZ - part1Row.EQ;
            // Same rule as the business variant: an AQ with magnitude under 1 is stored in HQ as
            // 1.0.
            if ((int)part1Row.AQ == 0)
                part1Row.HQ = 1.0;
            else
                part1Row.HQ = part1Row.AQ;
            part1Row.XB = 0.0;
            part1Row.KB = part1Row.UZ;
        }

        /// <summary>
        /// Fishing net income: the sub-total TC less NC enters the expense sum as JC.
        /// </summary>
        private void CalculateFishingNetIncome()
        {
            part1Row.TC = part1Row.EC + part1Row.HC + part1Row.SC;
            part1Row.JC = part1Row.TC - part1Row.NC;
            part1Row.WQ = part1Row.OC + part1Row.WC + part1Row.IB + part1Row.GC + part1Row.TB + part1Row.PB + part1Row.L8523 + part1Row.HB + part1Row.XQ + part1Row.KQ + part1Row.MC + part1Row.BQ + part1Row.RQ + part1Row.JC + part1Row.YQ;
            part1Row.EQ = part1Row.WQ + part1Row.GQ + part1Row.MQ;
            part1Row.AQ = part1Row.UZ - part1Row.EQ;
            // Same rule as the other net-income methods: an AQ with magnitude under 1 is stored in
            // HQ as 1.0.
            if ((int)part1Row.AQ == 0)
                part1Row.HQ = 1.0;
            else
                part1Row.HQ = part1Row.AQ;
        }

        /// <summary>
        /// Recalculates the whole form for this slot and returns a status string. Step order
        /// matters: dates are checked, then the class table, then income, vehicle, net income,
        /// partner share, home office, the fiscal adjustment and finally the type-specific post
        /// steps.
        /// </summary>
        public override string ProcessForm()
        {
            string startDate = GetString((DataRow)part1Row, global::A.FI.M(60403));
            // Dates must be exactly 8 characters or empty. Anything else is reported, the stored
            // date is cleared and the calculation stops with an empty result.
            if (startDate.Length != 8 && startDate.Length != 0)
            {
                engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.DateNotValid);
                part1Row.C = "";
                return "";
            }
            string endDate = GetString((DataRow)part1Row, global::A.FI.M(60414));
            if (endDate.Length != 8 && endDate.Length != 0)
            {
                engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.DateNotValid);
                part1Row.R = "";
                return "";
            }
            if (IsBusiness || IsCommission)
            {
                if (IsChecked((DataRow)part1Row, global::A.FI.M(60691)))
                {
                    engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.UseT2125Professional);
                    part1Row.EZ = global::A.FI.M(390);
                    part1Row.AZ = global::A.FI.M(12938);
                }
            }
            else if (IsProfessional && IsChecked((DataRow)part1Row, global::A.FI.M(60680)))
            {
                engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.UseT2125Business);
                part1Row.AZ = global::A.FI.M(390);
                part1Row.EZ = global::A.FI.M(12938);
            }
            // An ownership percentage above 100 is reported and reset to 0. A DK of 0 means 100%
            // in the share step below.
            if (part1Row.DK > 100.0)
            {
                engMgr.ReportError1(TaxEngineSeverity.ERROR, MSGID.InvaliPerValue, formTitle);
                part1Row.DK = 0.0;
            }
            // The identifier and the name text are refreshed from QK on every run, so they follow
            // changes made there.
            if (part1Row.IsQNull() || part1Row.Q.Length == 0)
            {
                part1Row.Z = 0;
                part1Row.Z = userInfo.SIN;
            }
            part1Row.Q = GetString((DataRow)userInfo, global::A.FI.M(72174)) + global::A.FI.M(116) + GetString((DataRow)userInfo, global::A.FI.M(72193));
            // Each addition and disposition line is PU of its two entered amounts. Those results
            // feed SumAdditions and SumDispositions by matching class.
            part3Row.XR = Sub(part3Row.OC, part3Row.SC);
            part3Row.KR = Sub(part3Row.WC, part3Row.TC);
            part3Row.ZR = Sub(part3Row.GC, part3Row.NC);
            part3Row.BR = Sub(part3Row.MC, part3Row.JC);
            part3Row.QR = Sub(part3Row.EC, part3Row.UC);
            part3Row.CR = Sub(part3Row.HC, part3Row.VC);
            part3Row.DR = part3Row.XR + part3Row.KR + part3Row.ZR + part3Row.BR + part3Row.QR + part3Row.CR;
            part3Row.ZD = Sub(part3Row.HR, part3Row.UR);
            part3Row.BD = Sub(part3Row.IR, part3Row.VR);
            part3Row.QD = Sub(part3Row.NR, part3Row.XD);
            part3Row.CD = Sub(part3Row.JR, part3Row.KD);
            part3Row.RD = part3Row.ZD + part3Row.BD + part3Row.QD + part3Row.CD;
            part3Row.PD = Sub(part3Row.MD, part3Row.HD);
            part3Row.ND = Sub(part3Row.ED, part3Row.SD);
            part3Row.JD = Sub(part3Row.AD, part3Row.TD);
            part3Row.UD = part3Row.PD + part3Row.ND + part3Row.JD;
            part3Row.WF = Sub(part3Row.CF, part3Row.FF);
            part3Row.GF = Sub(part3Row.RF, part3Row.YF);
            part3Row.MF = Sub(part3Row.DF, part3Row.OF);
            part3Row.AF = part3Row.WF + part3Row.GF + part3Row.MF;
            bool[] classSeen = new bool[TaxFormT2124Processor.ccaClasses.Length];
            for (int index = 0; index < TaxFormT2124Processor.ccaClasses.Length; ++index)
                classSeen[index] = false;
            // Only the first MaxClassRows (10) class rows are read. Each class may appear once:
            // the first row with a class gets its additions, dispositions and rate. A later row
            // with the same class is reported, and its class is reset to 0 so it gets no rate.
            for (int classRow = 1; classRow <= TaxFormT2124Processor.MaxClassRows; ++classRow)
            {
                double ccaClass = ToDouble(part3Row[global::A.FI.M(23203) + classRow]);
                // The rate column is cleared first, so a row whose class is empty, zero or not in
                // ccaClasses keeps a rate of 0 and no allowance.
                part3Row[global::A.FI.M(65143) + classRow] = (object)0.0;
                if (Nzero(ccaClass))
                {
                    for (int index = 0; index < TaxFormT2124Processor.ccaClasses.Length; ++index)
                    {
                        if (!classSeen[index] && ccaClass == TaxFormT2124Processor.ccaClasses[index])
                        {
                            classSeen[index] = true;
                            SumAdditions(ccaClass, classRow);
                            SumDispositions(ccaClass, classRow);
                            part3Row[global::A.FI.M(65143) + classRow] = (object)percentForClass(ccaClass);
                        }
                        else if (classSeen[index] && ccaClass == TaxFormT2124Processor.ccaClasses[index])
                        {
                            engMgr.ReportError1(TaxEngineSeverity.ERROR, MSGID.CCA_CLASS_DUP, Convert.ToString(ccaClass));
                            part3Row[global::A.FI.M(23203) + classRow] = (object)0.0;
                            break;
                        }
                    }
                }
            }
            // Per class row: balance = opening + additions - dispositions, less the adjustment
            // from AppliesHalfYearRule, times the rate. For example, a base of 11,500 at class 8
            // (20%) gives an allowance of 2,300.
            for (int classRow = 1; classRow <= TaxFormT2124Processor.MaxClassRows; ++classRow)
            {
                double openingBalance = ToDouble(part3Row[global::A.FI.M(23208) + classRow]);
                double additions = ToDouble(part3Row[global::A.FI.M(32815) + classRow]);
                double dispositions = ToDouble(part3Row[global::A.FI.M(65138) + classRow]);
                part3Row[global::A.FI.M(57795) + classRow] = (object)(openingBalance + additions - dispositions);
                double netAdditions = Sub(additions, dispositions);
                // Class 52 never takes the half-year adjustment (see PHK). Every other class takes
                // half of PU(additions, dispositions).
                part3Row[global::A.FI.M(57800) + classRow] = !AppliesHalfYearRule(classRow, netAdditions) ? (object)0.0 : (object)(netAdditions / 2.0);
                part3Row[global::A.FI.M(57949) + classRow] = (object)Sub(ToDouble(part3Row[global::A.FI.M(57795) + classRow]), ToDouble(part3Row[global::A.FI.M(57800) + classRow]));
                double allowance = ToDouble(part3Row[global::A.FI.M(57949) + classRow]) * ToDouble(part3Row[global::A.FI.M(65143) + classRow]) / 100.0;
                // When the flag column named here is not set, the claimed amount is forced to the
                // computed allowance. L.HQ is saved, raised for the write and then restored, so
                // the caller's setting survives the write.
                if (!IsChecked((DataRow)part3Row, global::A.FI.M(62512)))
                {
                    bool hq = engMgr.EnableInMemDbNotification;
                    engMgr.EnableInMemDbNotification = true;
                    if (!DblEqual(part3Row[global::A.FI.M(65148) + classRow], allowance))
                        part3Row[global::A.FI.M(65148) + classRow] = (object)allowance;
                    engMgr.EnableInMemDbNotification = hq;
                }
                // A claim the user enters below the computed maximum is kept. A claim above it is
                // capped at the computed allowance.
                if (allowance < ToDouble(part3Row[global::A.FI.M(65148) + classRow]))
                    part3Row[global::A.FI.M(65148) + classRow] = (object)allowance;
                // The closing balance is the balance before the claim, less the amount actually
                // claimed. It is not reduced by the computed maximum.
                part3Row[global::A.FI.M(21375) + classRow] = (object)(ToDouble(part3Row[global::A.FI.M(57795) + classRow]) - ToDouble(part3Row[global::A.FI.M(65148) + classRow]));
            }
            double totalAllowance = 0.0;
            for (int index = 1; index <= TaxFormT2124Processor.MaxClassRows; ++index)
                totalAllowance += ToDouble(part3Row[global::A.FI.M(65148) + index]);
            // Same rule for the total: unless the flag is set, DQ follows the sum of the row
            // claims. The other branch updates DQ only when KU on the total and KQ holds.
            if (!IsChecked((DataRow)part3Row, global::A.FI.M(62497)) && !DblEqual(part3Row.DQ, totalAllowance))
            {
                bool hq = engMgr.EnableInMemDbNotification;
                engMgr.EnableInMemDbNotification = true;
                if (!DblEqual(part3Row.DQ, totalAllowance))
                    part3Row.DQ = totalAllowance;
                engMgr.EnableInMemDbNotification = hq;
            }
            else if (DblLess(totalAllowance, part3Row.KQ))
                part3Row.DQ = totalAllowance;
            double fishingAllowance = 0.0;
            // The fishing allowance is added only for fishing slots that have a matching fishing
            // row. Each pool is its balance times a percentage rate; for example, 8,000 at 15%
            // gives 1,200.
            if (fishingCcaRow != null && IsFishing)
            {
                double firstRate = fishingCcaRow.S / 100.0;
                double secondRate = fishingCcaRow.N / 100.0;
                fishingCcaRow.L = fishingCcaRow.M * firstRate;
                fishingCcaRow.U = fishingCcaRow.A * secondRate;
                fishingCcaRow.V = fishingCcaRow.L + fishingCcaRow.U;
                fishingCcaRow.XK = Sub(fishingCcaRow.M, fishingCcaRow.L);
                fishingCcaRow.KK = Sub(fishingCcaRow.A, fishingCcaRow.U);
                fishingAllowance = fishingCcaRow.V;
            }
            // MQ takes both the class-table total and the fishing pool allowance, and the
            // net-income methods include it in EQ.
            part1Row.MQ = part3Row.DQ + fishingAllowance;
            if (IsBusiness || IsCommission)
                CalculateBusinessIncome();
            else if (IsProfessional)
                CalculateProfessionalIncome();
            else if (IsFishing)
                CalculateFishingIncome();
            // The vehicle step writes part1Row.XQ, which every net-income method adds into WQ. It
            // must therefore run after the income step and before the net-income step, or the
            // expense total would read a stale vehicle amount.
            CalculateVehicleExpenses();
            if (IsBusiness || IsCommission)
                CalculateBusinessNetIncome();
            else if (IsProfessional)
                CalculateProfessionalNetIncome();
            else if (IsFishing)
                CalculateFishingNetIncome();
            // The income share is AQ times the ownership percentage DK. For example, 40,000 at 25%
            // gives 10,000. A DK of 0 means the whole amount, not none of it.
            part2Row.Q = part1Row.AQ;
            part2Row.C = part1Row.DK != 0.0 ? part2Row.Q * part1Row.DK / 100.0 : part2Row.Q;
            part2Row.R = part2Row.C + part2Row.D;
            part2Row.RK = part2Row.KK + part2Row.ZK + part2Row.BK + part2Row.QK + part2Row.CK;
            part2Row.O = part2Row.RK;
            part2Row.W = part2Row.R - part2Row.O;
            // CalculateHomeExpenses reads part2Row.W to cap the home-office deduction, so W has to
            // be set on the line above first.
            CalculateHomeExpenses();
            part2Row.A = part2Row.W - part2Row.M;
            // VZ and S are written as 1.0 instead of the real amount when the two figures take
            // opposite signs by PJ and JJ. The block below repeats this whenever either figure
            // fails NJ.
            if (NzeroDol(part2Row.A) && ZeroDol(part1Row.UZ))
                part1Row.VZ = 1.0;
            else
                part1Row.VZ = part1Row.UZ;
            // CalculateAdjustedIncome receives part2Row.A, so it must run after
            // CalculateHomeExpenses has subtracted the home-office claim; moving it earlier would
            // prorate income that still includes that claim.
            CalculateAdjustedIncome(part2Row.A);
            if (ZeroDol(part2Row.A) && NzeroDol(part1Row.UZ))
                part2Row.S = 1.0;
            else
                part2Row.S = part2Row.A;
            if (!Zero(part1Row.UZ) || !Zero(part2Row.A))
            {
                if (ZeroDol(part1Row.UZ))
                    part1Row.VZ = 1.0;
                if (ZeroDol(part2Row.A))
                    part2Row.S = 1.0;
            }
            if (IsBusiness)
                SetBusinessFields();
            else if (IsCommission)
                SetCommisionFields();
            else if (IsProfessional)
                SetProfessionalFields();
            else if (IsFishing)
                SetFishingFields();
            part2Row.CZ = part1Row.AQ * part2Row.RZ / 100.0;
            part2Row.OZ = part1Row.AQ * part2Row.WZ / 100.0;
            part2Row.AZ = part1Row.AQ * part2Row.HZ / 100.0;
            return global::A.FI.M(5666);
        }

        /// <summary>
        /// Computes the additional income for a fiscal period that ends before December 31 of year
        /// TaxEngineManager.Z. The net income is scaled by days remaining in the year over days in the period.
        /// Line63963 ends as the adjusted total, or as the plain net income when neither adjustment flag
        /// applies.
        /// </summary>
        private void CalculateAdjustedIncome(double netIncome)
        {
            string startDate = GetString((DataRow)part1Row, global::A.FI.M(60403));
            string endDate = GetString((DataRow)part1Row, global::A.FI.M(60414));
            part4Row.YB = 0.0;
            part4Row.FB = netIncome;
            // ZB is only rebuilt when none of the three source columns is null. Otherwise it keeps
            // its previous value.
            if (!part1Row.IsBKNull() && !part1Row.IsQKNull() && !part1Row.IsCKNull())
                part4Row.ZB = part1Row.BK + part1Row.QK + part1Row.CK;
            bool adjusted = false;
            if (startDate.Length == 8 && endDate.Length == 8 && IsChecked((DataRow)part4Row, global::A.FI.M(51761)))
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
                    DateTime yearEnd = new DateTime(TaxEngineManager.TAX_YEAR, 12, 31);
                    if (fiscalEnd < yearEnd)
                    {
                        // periodDays counts both ends, while remainingDays does not count the end
                        // date itself. For example, Feb 1 to Sep 30, 2014 is 242 days, leaving 92
                        // to Dec 31, so the ratio is about 0.380.
                        int periodDays = (int)(fiscalEnd - fiscalStart).TotalDays + 1;
                        int remainingDays = (int)(yearEnd - fiscalEnd).TotalDays;
                        double ratio = (double)remainingDays / (double)periodDays;
                        part4Row.YB = DolMultiply(netIncome, ratio);
                        // A negative result, for example from a loss, is floored at 0.
                        if (part4Row.YB < 0.0)
                            part4Row.YB = 0.0;
                    }
                    else
                        part4Row.WB = 0.0;
                }
                catch (Exception)
                {
                }
                part4Row.FB = netIncome;
                part4Row.OB = part4Row.YB + part4Row.FB;
                part4Row.GB = part4Row.OB - part4Row.WB;
                adjusted = true;
            }
            else
            {
                part4Row.WB = 0.0;
                part4Row.FB = 0.0;
                part4Row.OB = 0.0;
                part4Row.GB = 0.0;
            }
            if (startDate.Length == 8 && endDate.Length == 8 && IsChecked((DataRow)part4Row, global::A.FI.M(53019)))
            {
                part4Row.CB = part4Row.BB + part4Row.QB;
                part4Row.DB = part4Row.CB - part4Row.RB;
                adjusted = true;
            }
            else
            {
                part4Row.CB = 0.0;
                part4Row.DB = 0.0;
            }
            part4Row.Line63963 = part4Row.DB + part4Row.GB;
            // If either adjustment section ran, Line63963 keeps DB + GB. If neither ran, it falls back to
            // the net income unchanged.
            if (adjusted)
                return;
            part4Row.Line63963 = netIncome;
        }

        /// <summary>
        /// True only when the code has 6 characters and both dates have 8.
        /// </summary>
        private bool HasIdentification()
        {
            return part1Row.U.Length == 6 && part1Row.C.Length == 8 && part1Row.R.Length == 8;
        }

        /// <summary>
        /// 0 means the slot is not filed. An export is produced only when gross income or net
        /// income fails NJ. The code written is 2 for either business range, 3 for professional and
        /// 4 for fishing.
        /// </summary>
        private int ActivityCode
        {
            get
            {
                if (IsBusiness || IsCommission)
                {
                    if (!Zero(part1Row.UZ) || !Zero(part2Row.A))
                        return 2;
                }
                else if (IsProfessional)
                {
                    if (!Zero(part1Row.UZ) || !Zero(part2Row.A))
                        return 3;
                }
                else if (IsFishing && (!Zero(part1Row.UZ) || !Zero(part2Row.A)))
                    return 4;
                return 0;
            }
        }

        public override bool HasSFDRecords => ActivityCode != 0;

        /// <summary>
        /// Validation messages, gathered only for slots that will be filed. Checks are dates, the
        /// industry code, name and address, the partnership number (9 digits), the tax shelter
        /// number (8), partner shares below 100 and partners with a first name but no last name.
        /// </summary>
        protected override StringCollection NetfileErrors
        {
            get
            {
                StringCollection stringCollection = new StringCollection();
                if (ActivityCode == 0)
                    return stringCollection;
                FiscalDateCheck(stringCollection, GetString((DataRow)part1Row, global::A.FI.M(60403)), GetString((DataRow)part1Row, global::A.FI.M(60414)), IsChecked((DataRow)part1Row, global::A.FI.M(48608)), formTitle);
                if (GetString((DataRow)part1Row, global::A.FI.M(48592)).Length == 0 || !IsValidIndustryCode(part1Row.U))
                {
                    string codeName;
                    if (TaxEngineNLS.IsFrensh)
                        codeName = IsFishing ? global::A.FI.M(10882) : global::A.FI.M(11220);
                    else
                        codeName = IsFishing ? global::A.FI.M(10805) : global::A.FI.M(11107);
                    stringCollection.Add(TaxEngineNLS.ErrorMessage2(MSGID.NAICS_Not_Valid, formTitle, codeName));
                }
                if (!formTitle.StartsWith(global::A.FI.M(1289140)))
                {
                    if (MakeValidName(GetString((DataRow)part1Row, global::A.FI.M(37196))).Length == 0)
                        stringCollection.Add(TaxEngineNLS.ErrorMessage1(MSGID.SFDBusinessNameMissing, formTitle));
                    // Postal codes must be exactly 6 characters before RU and DU are tried. Only
                    // the first postal-code problem found is reported.
                    if (GetString((DataRow)part1Row, global::A.FI.M(60441)).Length == 0 || GetString((DataRow)part1Row, global::A.FI.M(60478)).Length != 6)
                        stringCollection.Add(TaxEngineNLS.ErrorMessage1(MSGID.SFDAddressMissing, formTitle));
                    else if (!ValidPostalCode(GetString((DataRow)part1Row, global::A.FI.M(60478))))
                        stringCollection.Add(TaxEngineNLS.ErrorMessage1(MSGID.SFDInvalidPostalCode, formTitle));
                    else if (!ValidPCForProv(GetString((DataRow)part1Row, global::A.FI.M(60478))))
                        stringCollection.Add(TaxEngineNLS.ErrorMessage1(MSGID.SFDInvalidPCForProv, formTitle));
                }
                string partnershipNumber = GetString((DataRow)part1Row, global::A.FI.M(60483)).Trim();
                if (partnershipNumber.Length != 0)
                {
                    int parsedNumber;
                    if (partnershipNumber.Length != 9 || !int.TryParse(partnershipNumber, out parsedNumber))
                        stringCollection.Add(TaxEngineNLS.ErrorMessage1(MSGID.PartNumberError, formTitle));
                }
                string taxShelterNumber = GetString((DataRow)part1Row, global::A.FI.M(59302)).Trim();
                if (taxShelterNumber.Length != 0 && (taxShelterNumber.Length != 8 || !TaxFormProcessor.ValidPartNumber(taxShelterNumber)))
                    stringCollection.Add(TaxEngineNLS.ErrorMessage1(MSGID.TaxShelterNumberError, formTitle));
                // Five partner rows are validated, although only three are written to the record
                // built in KI.
                for (int partner = 1; partner <= 5; ++partner)
                {
                    string suffix = Convert.ToString(partner);
                    if ((int)ToDbl(part2Row[global::A.FI.M(1210319) + suffix + global::A.FI.M(1289151)]) >= 100)
                        stringCollection.Add(TaxEngineNLS.ErrorMessage1(MSGID.PartPercError, formTitle));
                    string firstNameColumn = global::A.FI.M(1210319) + suffix + global::A.FI.M(58373);
                    string lastNameColumn = global::A.FI.M(1210319) + suffix + global::A.FI.M(19773);
                    if (!part2Row.IsNull(firstNameColumn) && part2Row[firstNameColumn].ToString().Length != 0 && (part2Row.IsNull(lastNameColumn) || part2Row[lastNameColumn].ToString().Length == 0))
                        stringCollection.Add(TaxEngineNLS.ErrorMessage1(MSGID.PartNameError, formTitle));
                }
                if ((IsBusiness || IsCommission) && (double)part1Row.YB > (double)part1Row.DB)
                    stringCollection.Add(TaxEngineNLS.ErrorMessage1(MSGID.ClosInvNoOpenInv, formTitle));
                return stringCollection;
            }
        }

        /// <summary>
        /// The bool argument is not used by this overload.
        /// </summary>
        public override int GenerateNetfileSFD(StreamWriter K, bool Z, int B, int Q) => GenerateNetfileSFD(K, B, Q);

        /// <summary>
        /// Writes this slot's e-file records and returns the running record count. Each Write ends
        /// with carriage return 13, and Z is incremented once per record.
        /// </summary>
        public override int GenerateNetfileSFD(StreamWriter K, int Z, int B)
        {
            char ch = Convert.ToChar(13);
            int activityCode = ActivityCode;
            if (activityCode == 0)
                return Z;
            // The form is recalculated with L.MQ temporarily raised and then restored, so the
            // exported amounts are current.
            bool mq = engMgr.DisableNotification;
            engMgr.DisableNotification = true;
            ProcessForm();
            engMgr.DisableNotification = mq;
            string sequence = Convert.ToString(B);
            K.Write(global::A.FI.M(11413) + sequence + (object)ch);
            ++Z;
            K.Write(global::A.FI.M(1293230) + (object)ch);
            ++Z;
            string businessNumber = GetString((DataRow)part1Row, global::A.FI.M(60529)) + GetString((DataRow)part1Row, global::A.FI.M(60536)) + GetString((DataRow)part1Row, global::A.FI.M(60543));
            if (businessNumber.Length != 0)
            {
                K.Write(global::A.FI.M(1287590) + businessNumber + (object)ch);
                ++Z;
            }
            K.Write(global::A.FI.M(1287605) + part1Row.U + (object)ch);
            ++Z;
            string partnershipNumber = GetString((DataRow)part1Row, global::A.FI.M(60483));
            if (partnershipNumber.Length == 9)
            {
                K.Write(global::A.FI.M(1287620) + partnershipNumber + (object)ch);
                ++Z;
            }
            string taxShelterNumber = GetString((DataRow)part1Row, global::A.FI.M(59302));
            if (taxShelterNumber.Length == 8)
            {
                K.Write(global::A.FI.M(11500) + taxShelterNumber + (object)ch);
                ++Z;
            }
            K.Write(global::A.FI.M(1287667) + part1Row.C + (object)ch);
            ++Z;
            K.Write(global::A.FI.M(1287684) + part1Row.R + (object)ch);
            ++Z;
            // An empty name is replaced by the text from DER.Z(116); longer names are cut to 30
            // characters.
            string businessName = MakeValidName(GetString((DataRow)part1Row, global::A.FI.M(37196)));
            if (businessName.Length == 0)
                businessName = global::A.FI.M(116);
            else if (businessName.Length > 30)
                businessName = businessName.Substring(0, 30);
            K.Write(global::A.FI.M(1287701) + businessName + (object)ch);
            ++Z;
            string address = MakeValidAddress(GetString((DataRow)part1Row, global::A.FI.M(60441)));
            string postalCode = GetString((DataRow)part1Row, global::A.FI.M(60478));
            // The address record is written only when both address and postal code exist, with the
            // address cut to 30 characters.
            if (address.Length != 0 && postalCode.Length != 0)
            {
                if (address.Length > 30)
                    address = address.Substring(0, 30);
                K.Write(global::A.FI.M(1287714) + address + global::A.FI.M(363) + postalCode + (object)ch);
                ++Z;
            }
            K.Write(global::A.FI.M(1287753) + Convert.ToString(activityCode) + (object)ch);
            ++Z;
            if (IsChecked((DataRow)part1Row, global::A.FI.M(48608)))
            {
                K.Write(global::A.FI.M(1287772) + (object)ch);
                ++Z;
            }
            // Ownership is exported as hundredths of a percent padded to 4 digits; for example, 50
            // becomes 5000. 100% gives 10000, which has 5 digits, so no ownership record is
            // written.
            if (Nzero(part1Row.DK))
            {
                int ownership = (int)((double)part1Row.DK * 100.0);
                string ownershipText = Convert.ToString(ownership);
                while (ownershipText.Length < 4)
                    ownershipText = global::A.FI.M(100) + ownershipText;
                if (ownershipText.Length == 4)
                {
                    K.Write(global::A.FI.M(1287728) + ownershipText + (object)ch);
                    ++Z;
                }
            }
            string partnerCode = global::A.FI.M(132);
            int partnerNumber = 1;
            // Partners are numbered by position among the non-empty ones, so a blank row in
            // between does not leave a gap in the numbering.
            for (int index = 1; index <= 5; ++index)
            {
                string suffix = Convert.ToString(index);
                string firstNameColumn = global::A.FI.M(1210319) + suffix + global::A.FI.M(58373);
                string lastNameColumn = global::A.FI.M(1210319) + suffix + global::A.FI.M(19773);
                string firstName = global::A.FI.M(116);
                string lastName = global::A.FI.M(116);
                if (!part2Row.IsNull(firstNameColumn) && part2Row[firstNameColumn].ToString().Length != 0)
                    firstName = part2Row[firstNameColumn].ToString();
                if (!part2Row.IsNull(lastNameColumn) && part2Row[lastNameColumn].ToString().Length != 0)
                    lastName = part2Row[lastNameColumn].ToString();
                if (!firstName.Equals(global::A.FI.M(116)) || !lastName.Equals(global::A.FI.M(116)))
                {
                    K.Write(global::A.FI.M(1295397) + Convert.ToString(partnerNumber) + (object)ch);
                    ++Z;
                    K.Write(global::A.FI.M(1221295) + partnerCode + (object)ch);
                    ++Z;
                    K.Write(global::A.FI.M(1295418) + MaxStrSize(firstName, 30) + (object)ch);
                    ++Z;
                    K.Write(global::A.FI.M(1295433) + MaxStrSize(lastName, 30) + (object)ch);
                    ++Z;
                    // The share is multiplied by 10000 and padded to 6 digits; for example, 25.5
                    // becomes 255000. A zero share writes no share record.
                    int share = (int)((double)ToDbl(part2Row[global::A.FI.M(1210319) + suffix + global::A.FI.M(1289151)]) * 10000.0);
                    if (share != 0)
                    {
                        string shareText = Convert.ToString(share);
                        for (; shareText.Length < 6; shareText = global::A.FI.M(100) + shareText)
                            ;
                        shareText = shareText.Substring(0, 6);
                        K.Write(global::A.FI.M(1295448) + shareText + (object)ch);
                        ++Z;
                    }
                    ++partnerNumber;
                }
            }
            K.Write(global::A.FI.M(1293262) + (object)ch);
            ++Z;
            for (int index = 0; index < lineMap.GetLength(0); ++index)
            {
                DataRow dataRow;
                string source = lineMap[index, 2];
                if (source == global::A.FI.M(366))
                    dataRow = (DataRow)part1Row;
                else if (source == global::A.FI.M(369))
                    dataRow = (DataRow)part2Row;
                else if (source == global::A.FI.M(372))
                    dataRow = (DataRow)part3Row;
                else
                    dataRow = (DataRow)part4Row;
                double amount = ToDbl(dataRow[lineMap[index, 1]]);
                // The amount is rounded to cents and then truncated to whole units, so 1234.56 is
                // written as 1234. Amounts with magnitude under 1 are skipped.
                if ((int)amount != 0)
                {
                    double rounded = Math.Round(amount, 2);
                    string amountText = Convert.ToString((int)rounded);
                    K.Write(global::A.FI.M(8634) + lineMap[index, 0] + global::A.FI.M(363) + amountText + (object)ch);
                    ++Z;
                }
            }
            return Z;
        }

        /// <summary>
        /// Builds the XML business activity. The business number is set only when it is non-empty
        /// and at most 15 characters, and the address only with a 6-character postal code.
        /// </summary>
        private ZenleRex.TaxEngine2014.CRAXML.BusinessActivityDataType CreateBusinessActivity()
        {
            ZenleRex.TaxEngine2014.CRAXML.BusinessActivityDataType businessActivityDataType = new ZenleRex.TaxEngine2014.CRAXML.BusinessActivityDataType();
            string businessNumber = GetString((DataRow)part1Row, global::A.FI.M(60529)) + GetString((DataRow)part1Row, global::A.FI.M(60536)) + GetString((DataRow)part1Row, global::A.FI.M(60543));
            if (businessNumber.Length != 0 && businessNumber.Length <= 15)
                businessActivityDataType.BusinessNumber = businessNumber;
            businessActivityDataType.NAICSCode = part1Row.U;
            string partnershipNumber = GetString((DataRow)part1Row, global::A.FI.M(60483));
            if (partnershipNumber.Length == 9)
                businessActivityDataType.PartnershipNumber = partnershipNumber;
            string taxShelterNumber = GetString((DataRow)part1Row, global::A.FI.M(59302));
            if (taxShelterNumber.Length == 8)
                businessActivityDataType.TaxShelterNumber = taxShelterNumber;
            businessActivityDataType.FiscalPeriodStartDate = ToXmlDate(part1Row.C);
            businessActivityDataType.FiscalPeriodEndDate = ToXmlDate(part1Row.R);
            string businessName = MakeValidName(GetString((DataRow)part1Row, global::A.FI.M(37196)));
            if (businessName.Length > 30)
                businessName = businessName.Substring(0, 30);
            if (businessName.Length != 0)
            {
                businessActivityDataType.BusinessName = new ZenleRex.TaxEngine2014.CRAXML.BusinessName();
                businessActivityDataType.BusinessName.Value = businessName;
            }
            string address = MakeValidAddress(GetString((DataRow)part1Row, global::A.FI.M(60441)));
            string postalCode = GetString((DataRow)part1Row, global::A.FI.M(60478));
            if (address.Length != 0 && postalCode.Length == 6)
            {
                if (address.Length > 30)
                    address = address.Substring(0, 30);
                businessActivityDataType.BusinessAddress = new ZenleRex.TaxEngine2014.CRAXML.BusinessAddressType();
                businessActivityDataType.BusinessAddress.AddressPostalCode = postalCode;
                businessActivityDataType.BusinessAddress.BusinessAddressStreetText = new ZenleRex.TaxEngine2014.CRAXML.BusinessAddressStreetText();
                businessActivityDataType.BusinessAddress.BusinessAddressStreetText.Value = address;
            }
            if (IsChecked((DataRow)part1Row, global::A.FI.M(48608)))
            {
                businessActivityDataType.FinalBusinessYearIndicator = ZenleRex.TaxEngine2014.CRAXML.FinalBusinessYearIndicator.Item1;
                businessActivityDataType.FinalBusinessYearIndicatorSpecified = true;
            }
            else if (!part1Row.IsDNull() && part1Row.D.Equals(global::A.FI.M(1289158)))
            {
                businessActivityDataType.FinalBusinessYearIndicator = ZenleRex.TaxEngine2014.CRAXML.FinalBusinessYearIndicator.Item2;
                businessActivityDataType.FinalBusinessYearIndicatorSpecified = true;
            }
            if (Nzero(part1Row.DK))
            {
                int ownership = (int)((double)part1Row.DK * 100.0);
                string ownershipText = Convert.ToString(ownership);
                while (ownershipText.Length < 4)
                    ownershipText = global::A.FI.M(100) + ownershipText;
                if (ownershipText.Length == 4)
                {
                    businessActivityDataType.BusinessOwnershipPercent = ownershipText;
                    businessActivityDataType.BusinessOwnershipPercentSpecified = true;
                }
            }
            int webPageCount = 0;
            // The web page count must parse as a nonzero integer before any internet percentage is
            // considered. The percentage is capped at 100, truncated and padded to 3 digits.
            if (!part1Row.IsFKNull() && part1Row.FK.Length != 0 && int.TryParse(part1Row.FK, out webPageCount) && webPageCount != 0)
            {
                businessActivityDataType.IncomeEarnedWebPageCount = part1Row.FK;
                double internetPercent = 0.0;
                if (!part1Row.IsAKNull() && part1Row.AK.Length > 0 && double.TryParse(part1Row.AK, out internetPercent) && internetPercent > 0.0)
                {
                    if (internetPercent > 100.0)
                        internetPercent = 100.0;
                    string percentText = Convert.ToString((int)internetPercent);
                    while (percentText.Length < 3)
                        percentText = global::A.FI.M(100) + percentText;
                    businessActivityDataType.InternetGrossIncomePercentage = percentText;
                    businessActivityDataType.InternetGrossIncomePercentageSpecified = true;
                }
            }
            // The addresses are counted first to size the array, then filled in a second pass.
            // Both passes must test the same conditions, or the array has null slots or overflows.
            int addressCount = 0;
            if (!part1Row.IsYKNull() && part1Row.YK.Length > 5)
                ++addressCount;
            if (!part1Row.IsWKNull() && part1Row.WK.Length > 5)
                ++addressCount;
            if (!part1Row.IsGKNull() && part1Row.GK.Length > 5)
                ++addressCount;
            if (!part1Row.IsMKNull() && part1Row.MK.Length > 5)
                ++addressCount;
            if (!part1Row.IsEKNull() && part1Row.EK.Length > 5)
                ++addressCount;
            businessActivityDataType.WebPageAddressText = new ZenleRex.TaxEngine2014.CRAXML.WebPageAddressText[addressCount];
            int addressIndex = 0;
            if (!part1Row.IsYKNull() && part1Row.YK.Length > 5)
            {
                businessActivityDataType.WebPageAddressText[addressIndex] = new ZenleRex.TaxEngine2014.CRAXML.WebPageAddressText();
                businessActivityDataType.WebPageAddressText[addressIndex].Value = part1Row.YK;
                ++addressIndex;
            }
            if (!part1Row.IsWKNull() && part1Row.WK.Length > 5)
            {
                businessActivityDataType.WebPageAddressText[addressIndex] = new ZenleRex.TaxEngine2014.CRAXML.WebPageAddressText();
                businessActivityDataType.WebPageAddressText[addressIndex].Value = part1Row.WK;
                ++addressIndex;
            }
            if (!part1Row.IsGKNull() && part1Row.GK.Length > 5)
            {
                businessActivityDataType.WebPageAddressText[addressIndex] = new ZenleRex.TaxEngine2014.CRAXML.WebPageAddressText();
                businessActivityDataType.WebPageAddressText[addressIndex].Value = part1Row.GK;
                ++addressIndex;
            }
            if (!part1Row.IsMKNull() && part1Row.MK.Length > 5)
            {
                businessActivityDataType.WebPageAddressText[addressIndex] = new ZenleRex.TaxEngine2014.CRAXML.WebPageAddressText();
                businessActivityDataType.WebPageAddressText[addressIndex].Value = part1Row.MK;
                ++addressIndex;
            }
            if (!part1Row.IsEKNull() && part1Row.EK.Length > 5)
            {
                businessActivityDataType.WebPageAddressText[addressIndex] = new ZenleRex.TaxEngine2014.CRAXML.WebPageAddressText();
                businessActivityDataType.WebPageAddressText[addressIndex].Value = part1Row.EK;
            }
            // Partners count if either name is present. The fill loop below skips exactly the rows
            // the count skipped, so the array is filled with no gaps.
            int partnerCount = 0;
            for (int partner = 1; partner <= 5; ++partner)
            {
                string suffix = Convert.ToString(partner);
                string firstNameColumn = global::A.FI.M(1210319) + suffix + global::A.FI.M(58373);
                string lastNameColumn = global::A.FI.M(1210319) + suffix + global::A.FI.M(19773);
                if (!part2Row.IsNull(firstNameColumn) && part2Row[firstNameColumn].ToString().Length != 0 || !part2Row.IsNull(lastNameColumn) && part2Row[lastNameColumn].ToString().Length != 0)
                    ++partnerCount;
            }
            if (partnerCount != 0)
            {
                businessActivityDataType.PartnerCoOwnerData = new ZenleRex.TaxEngine2014.CRAXML.PartnerCoOwnerDataType[partnerCount];
                int partnerIndex = 0;
                for (int partner = 1; partner <= 5; ++partner)
                {
                    string suffix = Convert.ToString(partner);
                    string firstNameColumn = global::A.FI.M(1210319) + suffix + global::A.FI.M(58373);
                    string lastNameColumn = global::A.FI.M(1210319) + suffix + global::A.FI.M(19773);
                    if ((part2Row.IsNull(firstNameColumn) || part2Row[firstNameColumn].ToString().Length == 0) && (part2Row.IsNull(lastNameColumn) || part2Row[lastNameColumn].ToString().Length == 0))
                        continue;
                    ZenleRex.TaxEngine2014.CRAXML.PartnerCoOwnerDataType coOwnerDataType = new ZenleRex.TaxEngine2014.CRAXML.PartnerCoOwnerDataType();
                    businessActivityDataType.PartnerCoOwnerData[partnerIndex++] = coOwnerDataType;
                    if (!part2Row.IsNull(firstNameColumn) && part2Row[firstNameColumn].ToString().Length != 0)
                    {
                        coOwnerDataType.PartnerName = new ZenleRex.TaxEngine2014.CRAXML.IndividualNameType();
                        coOwnerDataType.PartnerName.GivenName = new ZenleRex.TaxEngine2014.CRAXML.GivenName1();
                        coOwnerDataType.PartnerName.GivenName.Value = MaxStrSize(part2Row[firstNameColumn].ToString(), 30);
                    }
                    if (!part2Row.IsNull(lastNameColumn) && part2Row[lastNameColumn].ToString().Length != 0)
                    {
                        if (coOwnerDataType.PartnerName == null)
                            coOwnerDataType.PartnerName = new ZenleRex.TaxEngine2014.CRAXML.IndividualNameType();
                        coOwnerDataType.PartnerName.FamilyName = new ZenleRex.TaxEngine2014.CRAXML.FamilyName1();
                        coOwnerDataType.PartnerName.FamilyName.Value = MaxStrSize(part2Row[lastNameColumn].ToString(), 30);
                    }
                    // The XML share uses the same ×10000 scale as the flat-file record, without
                    // padding.
                    int share = (int)((double)ToDbl(part2Row[global::A.FI.M(1210319) + suffix + global::A.FI.M(1289151)]) * 10000.0);
                    if (share != 0)
                        coOwnerDataType.PartnerBusinessOwnershipPercent = (Decimal)share;
                }
            }
            return businessActivityDataType;
        }

        /// <summary>
        /// Same as the business builder, except that the web addresses are added only when a web
        /// page count is present.
        /// </summary>
        private ZenleRex.TaxEngine2014.CRAXML.ProfessionalActivityDataType CreateProfessionalActivity()
        {
            ZenleRex.TaxEngine2014.CRAXML.ProfessionalActivityDataType professionalActivityDataType = new ZenleRex.TaxEngine2014.CRAXML.ProfessionalActivityDataType();
            string businessNumber = GetString((DataRow)part1Row, global::A.FI.M(60529)) + GetString((DataRow)part1Row, global::A.FI.M(60536)) + GetString((DataRow)part1Row, global::A.FI.M(60543));
            if (businessNumber.Length != 0 && businessNumber.Length <= 15)
                professionalActivityDataType.BusinessNumber = businessNumber;
            professionalActivityDataType.NAICSCode = part1Row.U;
            string partnershipNumber = GetString((DataRow)part1Row, global::A.FI.M(60483));
            if (partnershipNumber.Length == 9)
                professionalActivityDataType.PartnershipNumber = partnershipNumber;
            string taxShelterNumber = GetString((DataRow)part1Row, global::A.FI.M(59302));
            if (taxShelterNumber.Length == 8)
                professionalActivityDataType.TaxShelterNumber = taxShelterNumber;
            professionalActivityDataType.FiscalPeriodStartDate = ToXmlDate(part1Row.C);
            professionalActivityDataType.FiscalPeriodEndDate = ToXmlDate(part1Row.R);
            string businessName = MakeValidName(GetString((DataRow)part1Row, global::A.FI.M(37196)));
            if (businessName.Length > 30)
                businessName = businessName.Substring(0, 30);
            if (businessName.Length != 0)
            {
                professionalActivityDataType.BusinessName = new ZenleRex.TaxEngine2014.CRAXML.BusinessName();
                professionalActivityDataType.BusinessName.Value = businessName;
            }
            string address = MakeValidAddress(GetString((DataRow)part1Row, global::A.FI.M(60441)));
            string postalCode = GetString((DataRow)part1Row, global::A.FI.M(60478));
            if (address.Length != 0 && postalCode.Length == 6)
            {
                if (address.Length > 30)
                    address = address.Substring(0, 30);
                professionalActivityDataType.BusinessAddress = new ZenleRex.TaxEngine2014.CRAXML.BusinessAddressType();
                professionalActivityDataType.BusinessAddress.AddressPostalCode = postalCode;
                professionalActivityDataType.BusinessAddress.BusinessAddressStreetText = new ZenleRex.TaxEngine2014.CRAXML.BusinessAddressStreetText();
                professionalActivityDataType.BusinessAddress.BusinessAddressStreetText.Value = address;
            }
            if (IsChecked((DataRow)part1Row, global::A.FI.M(48608)))
            {
                professionalActivityDataType.FinalBusinessYearIndicator = ZenleRex.TaxEngine2014.CRAXML.FinalBusinessYearIndicator.Item1;
                professionalActivityDataType.FinalBusinessYearIndicatorSpecified = true;
            }
            else if (!part1Row.IsDNull() && part1Row.D.Equals(global::A.FI.M(1289158)))
            {
                professionalActivityDataType.FinalBusinessYearIndicator = ZenleRex.TaxEngine2014.CRAXML.FinalBusinessYearIndicator.Item2;
                professionalActivityDataType.FinalBusinessYearIndicatorSpecified = true;
            }
            if (Nzero(part1Row.DK))
            {
                int ownership = (int)((double)part1Row.DK * 100.0);
                string ownershipText = Convert.ToString(ownership);
                while (ownershipText.Length < 4)
                    ownershipText = global::A.FI.M(100) + ownershipText;
                if (ownershipText.Length == 4)
                {
                    professionalActivityDataType.BusinessOwnershipPercent = ownershipText;
                    professionalActivityDataType.BusinessOwnershipPercentSpecified = true;
                }
            }
            int webPageCount = 0;
            if (!part1Row.IsFKNull() && part1Row.FK.Length != 0 && int.TryParse(part1Row.FK, out webPageCount) && webPageCount != 0)
            {
                professionalActivityDataType.IncomeEarnedWebPageCount = part1Row.FK;
                double internetPercent = 0.0;
                if (!part1Row.IsAKNull() && part1Row.AK.Length > 0 && double.TryParse(part1Row.AK, out internetPercent) && internetPercent > 0.0)
                {
                    if (internetPercent > 100.0)
                        internetPercent = 100.0;
                    string percentText = Convert.ToString((int)internetPercent);
                    while (percentText.Length < 3)
                        percentText = global::A.FI.M(100) + percentText;
                    professionalActivityDataType.InternetGrossIncomePercentage = percentText;
                    professionalActivityDataType.InternetGrossIncomePercentageSpecified = true;
                }
                int addressCount = 0;
                if (!part1Row.IsYKNull() && part1Row.YK.Length > 5)
                    ++addressCount;
                if (!part1Row.IsWKNull() && part1Row.WK.Length > 5)
                    ++addressCount;
                if (!part1Row.IsGKNull() && part1Row.GK.Length > 5)
                    ++addressCount;
                if (!part1Row.IsMKNull() && part1Row.MK.Length > 5)
                    ++addressCount;
                if (!part1Row.IsEKNull() && part1Row.EK.Length > 5)
                    ++addressCount;
                professionalActivityDataType.WebPageAddressText = new ZenleRex.TaxEngine2014.CRAXML.WebPageAddressText[addressCount];
                int addressIndex = 0;
                if (!part1Row.IsYKNull() && part1Row.YK.Length > 5)
                {
                    professionalActivityDataType.WebPageAddressText[addressIndex] = new ZenleRex.TaxEngine2014.CRAXML.WebPageAddressText();
                    professionalActivityDataType.WebPageAddressText[addressIndex].Value = part1Row.YK;
                    ++addressIndex;
                }
                if (!part1Row.IsWKNull() && part1Row.WK.Length > 5)
                {
                    professionalActivityDataType.WebPageAddressText[addressIndex] = new ZenleRex.TaxEngine2014.CRAXML.WebPageAddressText();
                    professionalActivityDataType.WebPageAddressText[addressIndex].Value = part1Row.WK;
                    ++addressIndex;
                }
                if (!part1Row.IsGKNull() && part1Row.GK.Length > 5)
                {
                    professionalActivityDataType.WebPageAddressText[addressIndex] = new ZenleRex.TaxEngine2014.CRAXML.WebPageAddressText();
                    professionalActivityDataType.WebPageAddressText[addressIndex].Value = part1Row.GK;
                    ++addressIndex;
                }
                if (!part1Row.IsMKNull() && part1Row.MK.Length > 5)
                {
                    professionalActivityDataType.WebPageAddressText[addressIndex] = new ZenleRex.TaxEngine2014.CRAXML.WebPageAddressText();
                    professionalActivityDataType.WebPageAddressText[addressIndex].Value = part1Row.MK;
                    ++addressIndex;
                }
                if (!part1Row.IsEKNull() && part1Row.EK.Length > 5)
                {
                    professionalActivityDataType.WebPageAddressText[addressIndex] = new ZenleRex.TaxEngine2014.CRAXML.WebPageAddressText();
                    professionalActivityDataType.WebPageAddressText[addressIndex].Value = part1Row.EK;
                }
            }
            int partnerCount = 0;
            for (int partner = 1; partner <= 5; ++partner)
            {
                string suffix = Convert.ToString(partner);
                string firstNameColumn = global::A.FI.M(1210319) + suffix + global::A.FI.M(58373);
                string lastNameColumn = global::A.FI.M(1210319) + suffix + global::A.FI.M(19773);
                if (!part2Row.IsNull(firstNameColumn) && part2Row[firstNameColumn].ToString().Length != 0 || !part2Row.IsNull(lastNameColumn) && part2Row[lastNameColumn].ToString().Length != 0)
                    ++partnerCount;
            }
            if (partnerCount != 0)
            {
                professionalActivityDataType.PartnerCoOwnerData = new ZenleRex.TaxEngine2014.CRAXML.PartnerCoOwnerDataType[partnerCount];
                int partnerIndex = 0;
                for (int partner = 1; partner <= 5; ++partner)
                {
                    string suffix = Convert.ToString(partner);
                    string firstNameColumn = global::A.FI.M(1210319) + suffix + global::A.FI.M(58373);
                    string lastNameColumn = global::A.FI.M(1210319) + suffix + global::A.FI.M(19773);
                    if ((part2Row.IsNull(firstNameColumn) || part2Row[firstNameColumn].ToString().Length == 0) && (part2Row.IsNull(lastNameColumn) || part2Row[lastNameColumn].ToString().Length == 0))
                        continue;
                    ZenleRex.TaxEngine2014.CRAXML.PartnerCoOwnerDataType coOwnerDataType = new ZenleRex.TaxEngine2014.CRAXML.PartnerCoOwnerDataType();
                    professionalActivityDataType.PartnerCoOwnerData[partnerIndex++] = coOwnerDataType;
                    if (!part2Row.IsNull(firstNameColumn) && part2Row[firstNameColumn].ToString().Length != 0)
                    {
                        coOwnerDataType.PartnerName = new ZenleRex.TaxEngine2014.CRAXML.IndividualNameType();
                        coOwnerDataType.PartnerName.GivenName = new ZenleRex.TaxEngine2014.CRAXML.GivenName1();
                        coOwnerDataType.PartnerName.GivenName.Value = MaxStrSize(part2Row[firstNameColumn].ToString(), 30);
                    }
                    if (!part2Row.IsNull(lastNameColumn) && part2Row[lastNameColumn].ToString().Length != 0)
                    {
                        if (coOwnerDataType.PartnerName == null)
                            coOwnerDataType.PartnerName = new ZenleRex.TaxEngine2014.CRAXML.IndividualNameType();
                        coOwnerDataType.PartnerName.FamilyName = new ZenleRex.TaxEngine2014.CRAXML.FamilyName1();
                        coOwnerDataType.PartnerName.FamilyName.Value = MaxStrSize(part2Row[lastNameColumn].ToString(), 30);
                    }
                    int share = (int)((double)ToDbl(part2Row[global::A.FI.M(1210319) + suffix + global::A.FI.M(1289151)]) * 10000.0);
                    if (share != 0)
                        coOwnerDataType.PartnerBusinessOwnershipPercent = (Decimal)share;
                }
            }
            return professionalActivityDataType;
        }

        /// <summary>
        /// Fishing variant: the business number must be exactly 15 characters, and the accounting
        /// method is fixed. Partners are included only with a share above 0 and below 999999.99
        /// after scaling, as well as a name.
        /// </summary>
        private ZenleRex.TaxEngine2014.CRAXML.FishingActivityDataType CreateFishingActivity()
        {
            ZenleRex.TaxEngine2014.CRAXML.FishingActivityDataType fishingActivityDataType = new ZenleRex.TaxEngine2014.CRAXML.FishingActivityDataType();
            string businessNumber = GetString((DataRow)part1Row, global::A.FI.M(60529)) + GetString((DataRow)part1Row, global::A.FI.M(60536)) + GetString((DataRow)part1Row, global::A.FI.M(60543));
            if (businessNumber.Length == 15)
                fishingActivityDataType.BusinessNumber = businessNumber;
            fishingActivityDataType.NAICSCode = part1Row.U;
            fishingActivityDataType.AccountingMethodCode = ZenleRex.TaxEngine2014.CRAXML.AccountingMethodCode.Item2;
            string partnershipNumber = GetString((DataRow)part1Row, global::A.FI.M(60483));
            if (partnershipNumber.Length == 9)
                fishingActivityDataType.PartnershipNumber = partnershipNumber;
            string taxShelterNumber = GetString((DataRow)part1Row, global::A.FI.M(59302));
            if (taxShelterNumber.Length == 8)
                fishingActivityDataType.TaxShelterNumber = taxShelterNumber;
            fishingActivityDataType.FiscalPeriodStartDate = ToXmlDate(part1Row.C);
            fishingActivityDataType.FiscalPeriodEndDate = ToXmlDate(part1Row.R);
            string boatName = MakeValidName(GetString((DataRow)part1Row, global::A.FI.M(37196)));
            if (boatName.Length > 30)
                boatName = boatName.Substring(0, 30);
            if (boatName.Length != 0)
            {
                fishingActivityDataType.BoatName = new ZenleRex.TaxEngine2014.CRAXML.BoatName();
                fishingActivityDataType.BoatName.Value = boatName;
            }
            if (IsChecked((DataRow)part1Row, global::A.FI.M(48608)))
            {
                fishingActivityDataType.FinalBusinessYearIndicator = ZenleRex.TaxEngine2014.CRAXML.FinalBusinessYearIndicator.Item1;
                fishingActivityDataType.FinalBusinessYearIndicatorSpecified = true;
            }
            else if (!part1Row.IsDNull() && part1Row.D.Equals(global::A.FI.M(1289158)))
            {
                fishingActivityDataType.FinalBusinessYearIndicator = ZenleRex.TaxEngine2014.CRAXML.FinalBusinessYearIndicator.Item2;
                fishingActivityDataType.FinalBusinessYearIndicatorSpecified = true;
            }
            if (Nzero(part1Row.DK))
            {
                int ownership = (int)((double)part1Row.DK * 100.0);
                string ownershipText = Convert.ToString(ownership);
                while (ownershipText.Length < 4)
                    ownershipText = global::A.FI.M(100) + ownershipText;
                if (ownershipText.Length == 4)
                {
                    fishingActivityDataType.BusinessOwnershipPercent = ownershipText;
                    fishingActivityDataType.BusinessOwnershipPercentSpecified = true;
                }
            }
            int webPageCount = 0;
            if (!part1Row.IsFKNull() && part1Row.FK.Length != 0 && int.TryParse(part1Row.FK, out webPageCount) && webPageCount != 0)
            {
                fishingActivityDataType.IncomeEarnedWebPageCount = part1Row.FK;
                double internetPercent = 0.0;
                if (!part1Row.IsAKNull() && part1Row.AK.Length > 0 && double.TryParse(part1Row.AK, out internetPercent) && internetPercent > 0.0)
                {
                    if (internetPercent > 100.0)
                        internetPercent = 100.0;
                    string percentText = Convert.ToString((int)internetPercent);
                    while (percentText.Length < 3)
                        percentText = global::A.FI.M(100) + percentText;
                    fishingActivityDataType.InternetGrossIncomePercentage = percentText;
                    fishingActivityDataType.InternetGrossIncomePercentageSpecified = true;
                }
                int addressCount = 0;
                if (!part1Row.IsYKNull() && part1Row.YK.Length > 5)
                    ++addressCount;
                if (!part1Row.IsWKNull() && part1Row.WK.Length > 5)
                    ++addressCount;
                if (!part1Row.IsGKNull() && part1Row.GK.Length > 5)
                    ++addressCount;
                if (!part1Row.IsMKNull() && part1Row.MK.Length > 5)
                    ++addressCount;
                if (!part1Row.IsEKNull() && part1Row.EK.Length > 5)
                    ++addressCount;
                fishingActivityDataType.WebPageAddressText = new ZenleRex.TaxEngine2014.CRAXML.WebPageAddressText[addressCount];
                int addressIndex = 0;
                if (!part1Row.IsYKNull() && part1Row.YK.Length > 5)
                {
                    fishingActivityDataType.WebPageAddressText[addressIndex] = new ZenleRex.TaxEngine2014.CRAXML.WebPageAddressText();
                    fishingActivityDataType.WebPageAddressText[addressIndex].Value = part1Row.YK;
                    ++addressIndex;
                }
                if (!part1Row.IsWKNull() && part1Row.WK.Length > 5)
                {
                    fishingActivityDataType.WebPageAddressText[addressIndex] = new ZenleRex.TaxEngine2014.CRAXML.WebPageAddressText();
                    fishingActivityDataType.WebPageAddressText[addressIndex].Value = part1Row.WK;
                    ++addressIndex;
                }
                if (!part1Row.IsGKNull() && part1Row.GK.Length > 5)
                {
                    fishingActivityDataType.WebPageAddressText[addressIndex] = new ZenleRex.TaxEngine2014.CRAXML.WebPageAddressText();
                    fishingActivityDataType.WebPageAddressText[addressIndex].Value = part1Row.GK;
                    ++addressIndex;
                }
                if (!part1Row.IsMKNull() && part1Row.MK.Length > 5)
                {
                    fishingActivityDataType.WebPageAddressText[addressIndex] = new ZenleRex.TaxEngine2014.CRAXML.WebPageAddressText();
                    fishingActivityDataType.WebPageAddressText[addressIndex].Value = part1Row.MK;
                    ++addressIndex;
                }
                if (!part1Row.IsEKNull() && part1Row.EK.Length > 5)
                {
                    fishingActivityDataType.WebPageAddressText[addressIndex] = new ZenleRex.TaxEngine2014.CRAXML.WebPageAddressText();
                    fishingActivityDataType.WebPageAddressText[addressIndex].Value = part1Row.EK;
                }
            }
            int partnerCount = 0;
            for (int partner = 1; partner <= 5; ++partner)
            {
                string suffix = Convert.ToString(partner);
                int share = (int)((double)ToDbl(part2Row[global::A.FI.M(1210319) + suffix + global::A.FI.M(1289151)]) * 10000.0);
                // The count loop and the fill loop use the same share and name tests, so
                // partnerIndex never exceeds the array length.
                if (share > 0 && (double)share < 999999.99)
                {
                    string firstNameColumn = global::A.FI.M(1210319) + suffix + global::A.FI.M(58373);
                    string lastNameColumn = global::A.FI.M(1210319) + suffix + global::A.FI.M(19773);
                    if ((part2Row.IsNull(firstNameColumn) || part2Row[firstNameColumn].ToString().Length == 0) && (part2Row.IsNull(lastNameColumn) || part2Row[lastNameColumn].ToString().Length == 0))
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
                    int share = (int)((double)ToDbl(part2Row[global::A.FI.M(1210319) + suffix + global::A.FI.M(1289151)]) * 10000.0);
                    if (share > 0 && (double)share < 999999.99)
                    {
                        string firstNameColumn = global::A.FI.M(1210319) + suffix + global::A.FI.M(58373);
                        string lastNameColumn = global::A.FI.M(1210319) + suffix + global::A.FI.M(19773);
                        if ((part2Row.IsNull(firstNameColumn) || part2Row[firstNameColumn].ToString().Length == 0) && (part2Row.IsNull(lastNameColumn) || part2Row[lastNameColumn].ToString().Length == 0))
                            continue;
                        ZenleRex.TaxEngine2014.CRAXML.PartnerCoOwnerDataType coOwnerDataType = new ZenleRex.TaxEngine2014.CRAXML.PartnerCoOwnerDataType();
                        fishingActivityDataType.PartnerCoOwnerData[partnerIndex++] = coOwnerDataType;
                        if (!part2Row.IsNull(firstNameColumn) && part2Row[firstNameColumn].ToString().Length != 0)
                        {
                            coOwnerDataType.PartnerName = new ZenleRex.TaxEngine2014.CRAXML.IndividualNameType();
                            coOwnerDataType.PartnerName.GivenName = new ZenleRex.TaxEngine2014.CRAXML.GivenName1();
                            coOwnerDataType.PartnerName.GivenName.Value = MaxStrSize(part2Row[firstNameColumn].ToString(), 30);
                        }
                        if (!part2Row.IsNull(lastNameColumn) && part2Row[lastNameColumn].ToString().Length != 0)
                        {
                            if (coOwnerDataType.PartnerName == null)
                                coOwnerDataType.PartnerName = new ZenleRex.TaxEngine2014.CRAXML.IndividualNameType();
                            coOwnerDataType.PartnerName.FamilyName = new ZenleRex.TaxEngine2014.CRAXML.FamilyName1();
                            coOwnerDataType.PartnerName.FamilyName.Value = MaxStrSize(part2Row[lastNameColumn].ToString(), 30);
                        }
                        coOwnerDataType.PartnerBusinessOwnershipPercent = (Decimal)share;
                    }
                }
            }
            return fishingActivityDataType;
        }

        /// <summary>
        /// Adds the return lines and the activity block to K. Lines are counted first, using the
        /// same nonzero-after-truncation test as the fill loop. Nothing is attached when both gross
        /// and net income pass NJ.
        /// </summary>
        public override void GenerateXMLNetfileSFD(
          ZenleRex.TaxEngine2014.CRAXML.SelectedFinancialDataType K,
          int Z)
        {
            int lineCount = 0;
            for (int index = 0; index < lineMap.GetLength(0); ++index)
            {
                DataRow dataRow;
                string source = lineMap[index, 2];
                if (source == global::A.FI.M(366))
                    dataRow = (DataRow)part1Row;
                else if (source == global::A.FI.M(369))
                    dataRow = (DataRow)part2Row;
                else if (source == global::A.FI.M(372))
                    dataRow = (DataRow)part3Row;
                else
                    dataRow = (DataRow)part4Row;
                if ((int)ToDbl(dataRow[lineMap[index, 1]]) != 0)
                    ++lineCount;
            }
            ZenleRex.TaxEngine2014.CRAXML.GenericReturnLineType[] genericReturnLineTypeArray = new ZenleRex.TaxEngine2014.CRAXML.GenericReturnLineType[lineCount];
            int lineIndex = 0;
            for (int index = 0; index < lineMap.GetLength(0); ++index)
            {
                DataRow dataRow;
                string source = lineMap[index, 2];
                if (source == global::A.FI.M(366))
                    dataRow = (DataRow)part1Row;
                else if (source == global::A.FI.M(369))
                    dataRow = (DataRow)part2Row;
                else if (source == global::A.FI.M(372))
                    dataRow = (DataRow)part3Row;
                else
                    dataRow = (DataRow)part4Row;
                double amount = ToDbl(dataRow[lineMap[index, 1]]);
                if ((int)amount != 0)
                {
                    double rounded = Math.Round(amount, 2);
                    genericReturnLineTypeArray[lineIndex++] = RTLine(lineMap[index, 0], (double)(int)rounded);
                }
            }
            if (IsBusiness || IsCommission)
            {
                if (Zero(part1Row.UZ) && Zero(part2Row.A))
                    return;
                ZenleRex.TaxEngine2014.CRAXML.BusinessActivityDataType businessActivityDataType = CreateBusinessActivity();
                businessActivityDataType.ReturnLine = genericReturnLineTypeArray;
                K.Item = (object)businessActivityDataType;
                K.ItemElementName = ZenleRex.TaxEngine2014.CRAXML.ItemChoiceType.BusinessActivityData;
            }
            else if (IsProfessional)
            {
                if (Zero(part1Row.UZ) && Zero(part2Row.A))
                    return;
                ZenleRex.TaxEngine2014.CRAXML.ProfessionalActivityDataType professionalActivityDataType = CreateProfessionalActivity();
                professionalActivityDataType.ReturnLine = genericReturnLineTypeArray;
                K.Item = (object)professionalActivityDataType;
                K.ItemElementName = ZenleRex.TaxEngine2014.CRAXML.ItemChoiceType.ProfessionalActivityData;
            }
            else
            {
                // Slots outside the four ranges attach nothing.
                if (!IsFishing || Zero(part1Row.UZ) && Zero(part2Row.A))
                    return;
                ZenleRex.TaxEngine2014.CRAXML.FishingActivityDataType fishingActivityDataType = CreateFishingActivity();
                fishingActivityDataType.ReturnLine = genericReturnLineTypeArray;
                K.Item = (object)fishingActivityDataType;
                K.ItemElementName = ZenleRex.TaxEngine2014.CRAXML.ItemChoiceType.FishingActivityData;
            }
        }

        /// <summary>
        /// Builds one fixed-width record for the provincial return: fixed fields, three partner
        /// blocks, then the nonzero amount lines joined by a separator and terminated. Field widths
        /// come from the IV and VV calls.
        /// </summary>
        public override string GetBarCode()
        {
            string header = Convert.ToString(ActivityCode) + global::A.FI.M(95) + global::A.FI.M(100) + FixStrSize(part1Row.U, 6, '0') + userInfo.SIN;
            string percentText;
            // The ownership field is filled only for 0 < DK < 100; 100% and empty use the default
            // text. Values are in hundredths, for example 37.5 gives 3750.
            if (Nzero(part1Row.DK) && (double)part1Row.DK < 100.0)
            {
                int ownership = (int)((double)part1Row.DK * 100.0);
                percentText = Convert.ToString(ownership);
            }
            else
                percentText = global::A.FI.M(168);
            string record = header + FixStrSize(MakeValidName(GetString((DataRow)part1Row, global::A.FI.M(37196))), 30) + FixStrSize(MakeValidAddress(GetString((DataRow)part1Row, global::A.FI.M(60441))), 30) + FixStrSize(GetString((DataRow)part1Row, global::A.FI.M(60478)), 6, ' ') + part1Row.C + part1Row.R + FixStrSize(GetString((DataRow)part1Row, global::A.FI.M(60483)), 9, '0') + FixStrSize(percentText, 4, '0') + FixStrSize(GetString((DataRow)part1Row, global::A.FI.M(59302)), 8, ' ') + (IsChecked((DataRow)part1Row, global::A.FI.M(48608)) ? global::A.FI.M(366) : global::A.FI.M(369)) + FixStrSize(GetString((DataRow)part1Row, global::A.FI.M(60529)) + GetString((DataRow)part1Row, global::A.FI.M(60536)) + GetString((DataRow)part1Row, global::A.FI.M(60543)), 15) + (part1Row.IsFKNull() || part1Row.FK.Length <= 0 ? global::A.FI.M(194) : PadRightX(part1Row.FK, 4, ' ')) + PadRightX(GetString((DataRow)part1Row, global::A.FI.M(58636)), 96, ' ') + PadRightX(GetString((DataRow)part1Row, global::A.FI.M(58647)), 96, ' ');
            double internetPercent;
            if (!part1Row.IsAKNull() && part1Row.AK.Length > 0 && double.TryParse(part1Row.AK, out internetPercent))
            {
                if (internetPercent > 100.0)
                    internetPercent = 100.0;
                percentText = Convert.ToString((int)internetPercent);
                record += FixStrSize(percentText, 3, ' ');
            }
            else
                record += global::A.FI.M(203);
            // Only the first three partners fit the record layout.
            for (int partner = 1; partner <= 3; ++partner)
            {
                string suffix = Convert.ToString(partner);
                string firstNameColumn = global::A.FI.M(1210319) + suffix + global::A.FI.M(58373);
                string lastNameColumn = global::A.FI.M(1210319) + suffix + global::A.FI.M(19773);
                record = part2Row.IsNull(firstNameColumn) || part2Row[firstNameColumn].ToString().Length == 0 ? record + FixStrSize(global::A.FI.M(116), 30) : record + FixStrSize(part2Row[firstNameColumn].ToString(), 30);
                record = part2Row.IsNull(lastNameColumn) || part2Row[lastNameColumn].ToString().Length == 0 ? record + FixStrSize(global::A.FI.M(116), 30) : record + FixStrSize(part2Row[lastNameColumn].ToString(), 30);
                record += global::A.FI.M(132);
                string shareText = "00";
                int share = (int)((double)ToDbl(part2Row[global::A.FI.M(1210319) + suffix + global::A.FI.M(1289151)]) * 10000.0);
                if (share != 0)
                {
                    shareText = Convert.ToString(share);
                    for (; shareText.Length < 6; shareText = global::A.FI.M(100) + shareText)
                        ;
                    shareText = shareText.Substring(0, 6);
                }
                record += shareText;
            }
            bool first = true;
            for (int index = 0; index < lineMap.GetLength(0); ++index)
            {
                DataRow dataRow;
                string source = lineMap[index, 2];
                if (source == global::A.FI.M(366))
                    dataRow = (DataRow)part1Row;
                else if (source == global::A.FI.M(369))
                    dataRow = (DataRow)part2Row;
                else if (source == global::A.FI.M(372))
                    dataRow = (DataRow)part3Row;
                else
                    dataRow = (DataRow)part4Row;
                double amount = ToDbl(dataRow[lineMap[index, 1]]);
                // Amounts are rounded to cents and written as whole units without a sign. A
                // negative amount gets a marker before its digits.
                if (Nzero(amount) && (int)(amount = Math.Round(amount, 2)) != 0)
                {
                    if (!first)
                        record += "-";
                    else
                        first = false;
                    string amountText = Convert.ToString((int)Math.Abs(amount));
                    record = record + lineMap[index, 0] + (amount < 0.0 ? global::A.FI.M(8660) : "") + amountText;
                }
            }
            return record + global::A.FI.M(240);
        }

        /// <summary>
        /// Fills the provincial form K. Financial lines are added as XML elements named from the
        /// line numbers, then deserialized back into the typed object, so unknown line names do not
        /// need matching properties at compile time.
        /// </summary>
        public void GenerateQCXMLNetfileSFD(
          ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DFederales K,
          byte Z)
        {
            K.DF9002 = Z;
            K.DF9002Specified = true;
            K.DF9006 = global::A.FI.M(1916);
            uint result = 0;
            if (uint.TryParse(GetString((DataRow)part1Row, global::A.FI.M(48592)), out result))
                K.DF9007 = result;
            string businessName = GetString((DataRow)part1Row, global::A.FI.M(37196));
            if (businessName.Length != 0)
                K.DF9008 = businessName;
            string address = MakeValidAddress(GetString((DataRow)part1Row, global::A.FI.M(60441)));
            if (address.Length != 0)
            {
                if (address.Length > 30)
                    address = address.Substring(0, 30);
                K.DF9009 = address;
            }
            string province = GetString((DataRow)part1Row, global::A.FI.M(60469));
            string city = GetString((DataRow)part1Row, global::A.FI.M(60452));
            // The city is cut to 30 characters; the province code goes through DXK.
            if (city.Length > 30)
                city = city.Substring(0, 30);
            K.DF900A = city;
            K.DF900B = ProvForQC(province);
            string postalCode = GetString((DataRow)part1Row, global::A.FI.M(60478));
            if (postalCode.Length == 6)
                K.DF9010 = postalCode;
            K.DF9011 = ToXmlDate(GetString((DataRow)part1Row, global::A.FI.M(60403)));
            K.DF9012 = ToXmlDate(GetString((DataRow)part1Row, global::A.FI.M(60414)));
            K.DF9015 = global::A.FI.M(366);
            string taxShelterNumber = GetString((DataRow)part1Row, global::A.FI.M(59302));
            if (taxShelterNumber.Length == 8)
                K.DF9018 = taxShelterNumber;
            if (!part1Row.IsDKNull() && Nzero(part1Row.DK))
            {
                K.DF9017Specified = true;
                K.DF9017 = string.Format(global::A.FI.M(8832), (object)part1Row.DK);
            }
            if (IsChecked((DataRow)part1Row, global::A.FI.M(48608)))
                K.DF9019 = global::A.FI.M(366);
            string identificationNumber = GetString((DataRow)part1Row, global::A.FI.M(58605));
            if (identificationNumber.Length == 16)
                K.DF9020 = identificationNumber;
            ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DFederalesInformations_financieres t = new ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DFederalesInformations_financieres();
            K.Informations_financieres = t;
            System.Xml.XmlDocument xmlDocument = TaxFormProcessor.XmlDoc(SerializeObject((object)K.Informations_financieres));
            System.Xml.XmlElement documentElement = xmlDocument.DocumentElement;
            for (int index = 0; index < lineMap.GetLength(0); ++index)
            {
                DataRow dataRow;
                string source = lineMap[index, 2];
                if (source == global::A.FI.M(366))
                    dataRow = (DataRow)part1Row;
                else if (source == global::A.FI.M(369))
                    dataRow = (DataRow)part2Row;
                else if (source == global::A.FI.M(372))
                    dataRow = (DataRow)part3Row;
                else
                    dataRow = (DataRow)part4Row;
                double amount = ToDbl(dataRow[lineMap[index, 1]]);
                // Amounts within ±0.02 of zero are treated as empty and omitted.
                if (amount > 0.02 || amount < -0.02)
                {
                    System.Xml.XmlNode element = xmlDocument.CreateElement(global::A.FI.M(1289163) + lineMap[index, 0]);
                    element.InnerText = string.Format(global::A.FI.M(8832), (object)amount);
                    documentElement.AppendChild(element);
                }
            }
            K.Informations_financieres = DeserializeObject(xmlDocument, new System.Xml.Serialization.XmlSerializer(typeof(ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DFederalesInformations_financieres))) as ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DFederalesInformations_financieres;
        }

        /// <summary>
        /// Copies this slot into the partner's return. The four parts go into the same slot Z,
        /// except for the key columns and the partner's own identifiers. The current filer is
        /// placed in the partner slot that held the partner's first name, with this return's
        /// ownership percentage. Returns false if there is no partner return or no matching slot,
        /// or if the copy throws.
        /// </summary>
        public static bool CopyToSpouceReturn(TaxEngineManager K, int Z)
        {
            string[] skippedColumns = new string[6]
            {
                global::A.FI.M(7019),
                global::A.FI.M(58373),
                global::A.FI.M(60529),
                global::A.FI.M(60536),
                global::A.FI.M(60543),
                global::A.FI.M(60550)
            };
            if (!K.IsLinkedReturns)
            {
                K.ReportError(TaxEngineSeverity.ERROR, MSGID.FormCopyLinkError);
                return false;
            }
            TaxDataRep.T2124P1Row row1 = null;
            TaxDataRep.T2124P2Row row2 = null;
            TaxDataRep.T2124P3Row row3 = null;
            TaxDataRep.T2124P4Row row4 = null;
            TaxEngineManager partnerReturn = TaxApplication.EngineForId(K.SpouseReturnId);
            foreach (DataRow dataRow in K.DataCache.T2124P1.Rows)
            {
                row1 = dataRow as TaxDataRep.T2124P1Row;
                if (row1.B == Z)
                    break;
            }
            foreach (DataRow dataRow in K.DataCache.T2124P2.Rows)
            {
                row2 = dataRow as TaxDataRep.T2124P2Row;
                if (row2.B == Z)
                    break;
            }
            foreach (DataRow dataRow in K.DataCache.T2124P3.Rows)
            {
                row3 = dataRow as TaxDataRep.T2124P3Row;
                if (row3.B == Z)
                    break;
            }
            foreach (DataRow dataRow in K.DataCache.T2124P4.Rows)
            {
                row4 = dataRow as TaxDataRep.T2124P4Row;
                if (row4.B == Z)
                    break;
            }
            string partnerFirstName = partnerReturn.GetString("RC269", global::A.FI.M(72174));
            string partnerSlot = "";
            // Only the first three partner name columns are searched. A match is a
            // case-insensitive equal name or a case-sensitive substring.
            if (!row2.IsKZNull() && (row2.KZ.Equals(partnerFirstName, StringComparison.OrdinalIgnoreCase) || row2.KZ.Contains(partnerFirstName)))
                partnerSlot = global::A.FI.M(366);
            else if (!row2.IsDZNull() && (row2.DZ.Equals(partnerFirstName, StringComparison.OrdinalIgnoreCase) || row2.DZ.Contains(partnerFirstName)))
                partnerSlot = global::A.FI.M(369);
            else if (!row2.IsGZNull() && (row2.GZ.Equals(partnerFirstName, StringComparison.OrdinalIgnoreCase) || row2.GZ.Contains(partnerFirstName)))
                partnerSlot = global::A.FI.M(372);
            if (partnerSlot.Length == 0)
            {
                K.ReportError(TaxEngineSeverity.ERROR, MSGID.FormCopyPartError);
                return false;
            }
            // The finally block runs on every path out of the try, including the false return in
            // the catch. It restores HQ and writes the code column from this return.
            try
            {
                try
                {
                    partnerReturn.SuspendProcessing("exp0");
                    foreach (DataColumn dataColumn in row1.Table.Columns)
                    {
                        bool skipped = false;
                        foreach (string columnName in skippedColumns)
                        {
                            if (columnName.Equals(dataColumn.ColumnName))
                                skipped = true;
                        }
                        if (!skipped)
                            partnerReturn.SetData(global::A.FI.M(40), dataColumn.ColumnName, Z, K.GetData(global::A.FI.M(40), dataColumn.ColumnName, Z));
                    }
                    partnerReturn.SetData(global::A.FI.M(40), global::A.FI.M(60550), Z, (object)K.GetValue(global::A.FI.M(15035), global::A.FI.M(1210319) + partnerSlot + global::A.FI.M(1289151), Z));
                    partnerReturn.SuspendProcessing(global::A.FI.M(15035));
                    foreach (DataColumn dataColumn in row2.Table.Columns)
                    {
                        if (!dataColumn.ColumnName.Equals(global::A.FI.M(7019)) && !dataColumn.ColumnName.Equals(global::A.FI.M(5275)))
                            partnerReturn.SetData(global::A.FI.M(15035), dataColumn.ColumnName, Z, K.GetData(global::A.FI.M(15035), dataColumn.ColumnName, Z));
                    }
                    partnerReturn.SetData(global::A.FI.M(15035), global::A.FI.M(1210319) + partnerSlot + global::A.FI.M(58373), Z, (object)K.GetString("RC269", global::A.FI.M(72174)));
                    partnerReturn.SetData(global::A.FI.M(15035), global::A.FI.M(1210319) + partnerSlot + global::A.FI.M(19773), Z, (object)K.GetString("RC269", global::A.FI.M(72193)));
                    partnerReturn.SetData(global::A.FI.M(15035), global::A.FI.M(1210319) + partnerSlot + global::A.FI.M(1289151), Z, (object)row1.DK);
                    partnerReturn.SetData(global::A.FI.M(15035), global::A.FI.M(1210319) + partnerSlot + global::A.FI.M(55198), Z, (object)K.GetString(global::A.FI.M(15035), global::A.FI.M(1210319) + partnerSlot + global::A.FI.M(55198), Z));
                    partnerReturn.SuspendProcessing(global::A.FI.M(27591));
                    foreach (DataColumn dataColumn in row3.Table.Columns)
                    {
                        if (!dataColumn.ColumnName.Equals(global::A.FI.M(7019)) && !dataColumn.ColumnName.Equals(global::A.FI.M(5275)))
                            partnerReturn.SetData(global::A.FI.M(27591), dataColumn.ColumnName, Z, K.GetData(global::A.FI.M(27591), dataColumn.ColumnName, Z));
                    }
                    partnerReturn.SuspendProcessing(global::A.FI.M(1111));
                    foreach (DataColumn dataColumn in row4.Table.Columns)
                    {
                        if (!dataColumn.ColumnName.Equals(global::A.FI.M(7019)) && !dataColumn.ColumnName.Equals(global::A.FI.M(5275)))
                            partnerReturn.SetData(global::A.FI.M(1111), dataColumn.ColumnName, Z, K.GetData(global::A.FI.M(1111), dataColumn.ColumnName, Z));
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }
            finally
            {
                partnerReturn.ResumeProcessing("exp0");
                partnerReturn.EnableInMemDbNotification = false;
                partnerReturn.RefreshTable(global::A.FI.M(40), global::A.FI.M(48592), Z, K.GetString(global::A.FI.M(40), global::A.FI.M(48592), Z));
            }
            return true;
        }

        /// <summary>
        /// Clears every column of slot Z in all four parts except the two key columns, then resets
        /// the code column. Returns false if clearing throws; the finally block still runs in that
        /// case.
        /// </summary>
        public static bool ClearForm(TaxEngineManager K, int Z)
        {
            TaxDataRep.T2124P1Row row1 = null;
            TaxDataRep.T2124P2Row row2 = null;
            TaxDataRep.T2124P3Row row3 = null;
            TaxDataRep.T2124P4Row row4 = null;
            foreach (DataRow dataRow in K.DataCache.T2124P1.Rows)
            {
                row1 = dataRow as TaxDataRep.T2124P1Row;
                if (row1.B == Z)
                    break;
            }
            foreach (DataRow dataRow in K.DataCache.T2124P2.Rows)
            {
                row2 = dataRow as TaxDataRep.T2124P2Row;
                if (row2.B == Z)
                    break;
            }
            foreach (DataRow dataRow in K.DataCache.T2124P3.Rows)
            {
                row3 = dataRow as TaxDataRep.T2124P3Row;
                if (row3.B == Z)
                    break;
            }
            foreach (DataRow dataRow in K.DataCache.T2124P4.Rows)
            {
                row4 = dataRow as TaxDataRep.T2124P4Row;
                if (row4.B == Z)
                    break;
            }
            try
            {
                try
                {
                    K.SuspendProcessing("exp0");
                    foreach (DataColumn dataColumn in row1.Table.Columns)
                    {
                        if (!dataColumn.ColumnName.Equals(global::A.FI.M(7019)) && !dataColumn.ColumnName.Equals(global::A.FI.M(5275)))
                            K.SetData(global::A.FI.M(40), dataColumn.ColumnName, Z, (object)"");
                    }
                    K.SuspendProcessing(global::A.FI.M(15035));
                    foreach (DataColumn dataColumn in row2.Table.Columns)
                    {
                        if (!dataColumn.ColumnName.Equals(global::A.FI.M(7019)) && !dataColumn.ColumnName.Equals(global::A.FI.M(5275)))
                            K.SetData(global::A.FI.M(15035), dataColumn.ColumnName, Z, (object)"");
                    }
                    K.SuspendProcessing(global::A.FI.M(27591));
                    foreach (DataColumn dataColumn in row3.Table.Columns)
                    {
                        if (!dataColumn.ColumnName.Equals(global::A.FI.M(7019)) && !dataColumn.ColumnName.Equals(global::A.FI.M(5275)))
                            K.SetData(global::A.FI.M(27591), dataColumn.ColumnName, Z, (object)"");
                    }
                    K.SuspendProcessing(global::A.FI.M(1111));
                    foreach (DataColumn dataColumn in row4.Table.Columns)
                    {
                        if (!dataColumn.ColumnName.Equals(global::A.FI.M(7019)) && !dataColumn.ColumnName.Equals(global::A.FI.M(5275)))
                            K.SetData(global::A.FI.M(1111), dataColumn.ColumnName, Z, (object)"");
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }
            finally
            {
                K.ResumeProcessing("exp0");
                K.EnableInMemDbNotification = false;
                K.RefreshTable(global::A.FI.M(40), global::A.FI.M(48592), Z, "");
            }
            return true;
        }
    }
}
