/*
 * Keeps fourteen shared numeric values as public static fields and offers U, a test of whether a
 * string is one of a fixed set of keys.
 */
namespace A {
    public class JMR
    {
        /// <summary>
        /// These fields are public, static and not readonly, so any code can change them and the
        /// new value is seen everywhere in the process; nothing in JMR itself reads them.
        /// </summary>
        public static double K = 15000;
        public static double Z = 12165;
        public static double B = 10000;
        public static double Q = 11797;
        public static double C = 15000;
        public static double R = 11576;
        public static double D = 15000;
        public static double O = 10000;
        public static double W = 10000;
        public static double M = 5000;
        public static double A = 2000;
        public static double S = 13372;
        public static double N = 6686;
        public static double L = 2674;
        
        /// <summary>
        /// Returns true only for the 27 keys listed, compared by exact, case-sensitive ordinal
        /// match. Any other string, including an empty one or null, falls past the switch and
        /// returns false: "BaseAmount" gives true, "baseamount" false.
        /// </summary>
        public static bool U(string key)
        {
            switch (key)
            {
                case "RefundedPoints":
                case "WorkAndEduRate":
                case "BirthdAmtBase":
                case "BirthYearGuessDiff":
                case "MSmallAmount":
                case "MLargeAmount":
                case "MSmallThreshold":
                case "MLargeThreshold":
                case "MAdjustmentFactor":
                case "BaseAmount":
                case "HomeBuyersAmt":
                case "ACAdoptionExpense":
                case "CaregiverAmountExtra":
                case "MaritaStatusINDEP":
                case "DefMedica":
                case "HomeBuyersAmountMULTI":
                case "MaritalStatusSEPARATED":
                case "MaritalStatusWIDOWED":
                case "DisabilityAmount":
                case "OtherDependantsAmount":
                case "CaregiverAmount":
                case "LisnoCode":
                case "T1030C3D1R305VB":
                case "DisabilityAmtTransferred":
                case "StudentLoanInterestPerson":
                case "MaritaStatusDIVORCED":
                case "T2054LIF":
                    return true;
            }
            return false;
        }
    }
}
