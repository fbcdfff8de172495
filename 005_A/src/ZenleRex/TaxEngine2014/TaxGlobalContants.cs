using System.Collections.Generic;
using A;
namespace ZenleRex.TaxEngine2014
{
    public class TaxGlobalContants
    {
        /// <summary>
        /// Federal and provincial caps for adoption expenses, in dollars.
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
        /// Medical expense caps, federal then Ontario.
        /// </summary>
        public static double MedicalExpAtt = 10000.0;
        public static double MedicalExpVan = 5000.0;
        public static double MedicalExpMov = 2000.0;

        public static double MedicalExpONAtt = 13372.0;
        public static double MedicalExpONVan = 6686.0;
        public static double MedicalExpONMov = 2674.0;

        /// <summary>
        /// Created on first use without a lock, so two threads calling at the same time may each
        /// build the dictionary.
        /// </summary>
        private static Dictionary<string, int> _multirowtables;
        /// <summary>
        /// Returns true only for a non-null name found in the set below; a null or unknown name
        /// gives false.
        /// </summary>
        public static bool IsMultiRowTable(string tableName)
        {
            if (tableName != null)
            {
                if (_multirowtables == null)
                {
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
                // Every entry holds 0, so being in the list is what marks a table as multi-row.
                if (_multirowtables.TryGetValue(tableName, out romu) && romu == 0)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
