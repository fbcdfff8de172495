/*
 * Ties one return's Quebec data set to a row index and handles the TP1029_LR and TP1029_LR1 tables
 * for a renovation credit. The constructor reuses the engine manager's TaxQCDataRep, or builds and
 * registers a new one. It then caches one typed row per table at the base class's rowId, plus
 * several slip tables. RequireTP1029_LR and RequireTP1029_LR1 test whether the first group (header
 * Seq 0, detail Seq below 10) or the second group (header Seq 10, detail Seq 10 and up) holds
 * data. CalculateCreditOnLR turns both groups into one capped total, and CreateLogiRenov copies
 * the first group's rows into MRQXML form arrays. The split at Seq 10 runs through all of these
 * methods, so detail rows must keep that numbering.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Data;
using System.Xml.Schema;
using System.Collections.Specialized;

namespace ZenleRex.TaxEngine2014
{
	public partial class QuebecTaxProcessor : ProvincialTaxProcessor
	{
        private bool FR;


        private const double XR = 400000;
        /// <summary>
        /// Data set for the return. Every cached TP row field below points into it, so replacing it
        /// without re-reading those rows would leave them tied to the old set.
        /// </summary>
        private TaxQCDataRep indT;
        /// <summary>
        /// Cleared to null at the end of the constructor, after RG and IG have run.
        /// </summary>
        private TaxQCDataRep indTGI;
        private bool indFR;
        /// <summary>
        /// Each of these is read once by the constructor from its table in indT at index rowId. The
        /// as-cast yields null if the stored row is not of the typed class.
        /// </summary>
        private TaxQCDataRep.TP_DRow tp_dRow;
        private TaxQCDataRep.TP_DRow tp_tp0Row;
        private TaxQCDataRep.TP_GRRow tp_grRow;
        private TaxQCDataRep.TP_PRow tp_pRow;
        private TaxQCDataRep.TP_P1Row tp_p1Row;
        private TaxQCDataRep.TP_TRow tp_tRow;
        private TaxQCDataRep.TP_RRow tp_rRow;
        private TaxQCDataRep.TP_BRow tp_bRow;
        private TaxQCDataRep.TP_ERow tp_eRow;
        private TaxQCDataRep.TP_KRow tp_kRow;
        private TaxQCDataRep.TP_ORow tp_oRow;
        private TaxQCDataRep.TP_HRow tp_hRow;
        private TaxQCDataRep.TP776_42Row tp_776_42Row;
        /// <summary>
        /// Slip tables found through the engine manager. rl1oDT and rl2DT are the exception and
        /// come from indT itself.
        /// </summary>
        private DataTable t2202ADT;
        private DataTable t5DT;
        private DataTable t4DT;
        private DataTable t4aDT;
        private DataTable t5APDT;
        private DataTable rl3DT;
        private DataTable rl2DT;
        private DataTable rl5DT;
        private DataTable rl1oDT;
        private bool patchTax2014B;
        private bool patchApplied;
        /// <summary>
        /// Static, so these maps are shared by every processor instance rather than held per
        /// return.
        /// </summary>
        private static Dictionary<string, int> fieldMap1;
        private static Dictionary<string, int> fieldMap2;
        private static Dictionary<string, int> fieldMap3;
        private static Dictionary<string, int> fieldMap4;

        /// <summary>
        /// rowId comes from the base class. Every TP table read below must hold a row at that
        /// index, or Rows[rowId] throws before the try block is reached and construction fails.
        /// </summary>
        public QuebecTaxProcessor(TaxEngineManager currentEngineMgr, int rowNumber, bool newDb)
            : base(currentEngineMgr, rowNumber)
        {
            indT = currentEngineMgr.VM as TaxQCDataRep;
            // The as-cast gives null both when VM is null and when it holds some other type. In
            // either case a fresh TaxQCDataRep is built and passed to NM with the SIN and the
            // newDb flag.
            if (indT == null)
            {
                indT = new TaxQCDataRep();
                currentEngineMgr.NM(indT, currentEngineMgr.SIN, newDb);
            }
            tp_dRow = indT.TP_D.Rows[rowId] as TaxQCDataRep.TP_DRow;
            tp_grRow = indT.TP_GR.Rows[rowId] as TaxQCDataRep.TP_GRRow;
            tp_pRow = indT.TP_P.Rows[rowId] as TaxQCDataRep.TP_PRow;
            tp_p1Row = indT.TP_P1.Rows[rowId] as TaxQCDataRep.TP_P1Row;
            tp_tRow = indT.TP_T.Rows[rowId] as TaxQCDataRep.TP_TRow;
            tp_rRow = indT.TP_R.Rows[rowId] as TaxQCDataRep.TP_RRow;
            tp_bRow = indT.TP_B.Rows[rowId] as TaxQCDataRep.TP_BRow;
            tp_kRow = indT.TP_K.Rows[rowId] as TaxQCDataRep.TP_KRow;
            tp_eRow = indT.TP_E.Rows[rowId] as TaxQCDataRep.TP_ERow;
            tp_oRow = indT.TP_O.Rows[rowId] as TaxQCDataRep.TP_ORow;
            tp_hRow = indT.TP_H.Rows[rowId] as TaxQCDataRep.TP_HRow;
            tp_776_42Row = indT.TP776_42.Rows[rowId] as TaxQCDataRep.TP776_42Row;
            t2202ADT = engMgr.FindTable(FastInfo.M(1068));
            t5DT = engMgr.FindTable(FastInfo.M(3961));
            t4DT = engMgr.FindTable(FastInfo.M(4405));
            // T4A data comes from the manager's DataCache rather than from FindTable, unlike the
            // other slips.
            t4aDT = engMgr.DataCache.UserT4A;
            t5APDT = engMgr.FindTable(FastInfo.M(12867));
            rl3DT = engMgr.FindTable(FastInfo.M(7275));
            rl5DT = engMgr.FindTable(FastInfo.M(4907));
            rl1oDT = indT.RL1O;
            rl2DT = indT.RL2;
            PWS.Line5872_3M = 1e+08;
            // Any exception from RG or IG is caught and dropped. The constructor therefore always
            // finishes, even if either call stopped partway and left rows half-filled.
            try
            {
                RG();
                IG();
            }
            catch (Exception)
            {
            }
            // These two are reset after RG and IG, so nothing those calls stored in them survives
            // construction.
            indTGI = null;
            indFR = false;
        }

        private static int counter = 0;
        private static string statusText = string.Empty;
        private static char carriageReturn = Convert.ToChar(13);
        private static QCNetfileDS netfileData = null;
        /// <summary>
        /// Fixed amounts and rates are held as static, non-readonly fields shared by all instances.
        /// None of them is assigned anywhere else in the code shown.
        /// </summary>
        private static double amount01 = 385.71;
        private static double amount02 = 2535.75;
        private static double amount03 = 1110;
        private static double amount04 = 10174.5;
        private static double basicPersonalAmount = 11305;
        private static double eligibleDividendGrossUp = 1.38;
        private static double ordinaryDividendGrossUp = 1.18;
        private static double eligibleDividendCreditRate = 0.16422;
        private static double ordinaryDividendCreditRate = 0.08319;
        private static double qpipEmployeeRate = 0.00559;
        private static double amount05 = 2570;
        private static double amount06 = 480;
        private static double rate01 = 0.2;
        private static double amount07 = 34;
        private static double amount08 = 15000;
        private static double amount09 = 30000;
        private static double rate02 = 0.5;
        private static double rate03 = 0.1504;
        private static double amount10 = 5000;
        private static double amount11 = 3000;
        private static double amount12 = 451.2;
        private static double rate04 = 0.2;
        private static double firstBracketLimit = 41495;
        private static double secondBracketLimit = 82985;
        private static double firstBracketRate = 0.16;
        private static double secondBracketRate = 0.2;
        private static double thirdBracketRate = 0.24;
        /// <summary>
        /// These equal the bracket limits times the rates. 41495 × 0.16 = 6639.2, and 6639.2 +
        /// (82985 − 41495) × 0.2 = 14937.2, so changing a limit or a rate also means updating these
        /// two values.
        /// </summary>
        private static double taxOnFirstBracket = 6639.2;
        private static double taxOnSecondBracket = 14937.2;
        private static double amount13 = 200;
        private static double amount14 = 50;
        private static double amount15 = 400;
        private static double amount16 = 100;
        private static double rate05 = 0.85;
        private static double rate06 = 0.75;
        private static double amount17 = 465;
        private static double rate07 = 0.6;
        private static double rate08 = 0.6;
        private static double amount18 = 40000;
        private static double rate09 = 0.16;
        private static double amount19 = 19.3237;
        private static double qppBasicExemption = 3500;
        private static double qppMaxPensionableEarnings = 52500;
        private static double amount20 = 3500;
        private static double qppSelfEmployedRate = 0.1035;
        /// <summary>
        /// This maximum follows from the three fields above it: (52500 − 3500) × 0.1035 = 5071.5.
        /// </summary>
        private static double qppMaxSelfEmployedContribution = 5071.5;
        private static double amount21 = 2;
        private static double rate10 = 0.5;
        private static double rate11 = 0.03;
        private static StringCollection stringList = null;
        private static double amount22 = 4170;
        private static double amount23 = 3035;
        private static double amount24 = 252.91;
        private static double amount25 = 32795;
        private static double amount26 = 1325;
        private static double amount27 = 1640;
        private static double amount28 = 136.66;
        private static double amount29 = 2435;
        private static double amount30 = 2435;
        private static double rate12 = 0.15;
        private static double amount31 = 2160;
        private static double rate13 = 0.03;
        private static double amount32 = 44900;
        private static double amount33 = 2925;
        private static double rate14 = 0.25;
        private static double amount34 = 1141;
        private static double amount35 = 22080;
        private static double rate15 = 0.05;
        private static double amount36 = 500;
        /// <summary>
        /// Two-column int table whose first column rises from 34065 to 151815 while the second
        /// falls from 75 to 28. Any added row must keep the first column in ascending order.
        /// </summary>
        private static int[,] childcareRateTable = new int[,] { { 34065, 75 }, { 35325, 74 }, { 36590, 73 }, { 37850, 72 }, { 39110, 71 }, { 40365, 70 }, { 41645, 69 }, { 42900, 68 }, { 44155, 67 }, { 45410, 66 }, { 46685, 65 }, { 47945, 64 }, { 49210, 63 }, { 50465, 62 }, { 51730, 61 }, { 93360, 60 }, { 134030, 57 }, { 135305, 54 }, { 136570, 52 }, { 137840, 50 }, { 139115, 48 }, { 140385, 46 }, { 141650, 44 }, { 142925, 42 }, { 144190, 40 }, { 145455, 38 }, { 146730, 36 }, { 147995, 34 }, { 149280, 32 }, { 150545, 30 }, { 151815, 28 } };
        private static double amount37 = 14135;
        private static double amount38 = 49140;
        /// <summary>
        /// These copy amount37 and amount38 during static initialization. Static initializers run
        /// in textual order, so moving these lines above their sources would leave them at 0.
        /// </summary>
        private static double amount39 = amount37;
        private static double amount40 = amount38;
        private static double amount41 = 150;
        private static double amount42 = 150;
        private static double amount43 = 1000;
        private static double amount44 = 850;
        private static double amount45 = 850;
        private static double amount46 = 1142;
        private static double amount47 = 22840;
        private static double rate16 = 0.16;
        private static double amount48 = 514;
        private static double rate17 = 0.65;
        private static double rate18 = 0.75;
        private static double rate19 = 0.7;
        private static double rate20 = 0.8;
        private static double rate21 = 0.05;
        private static double amount49 = 55320;
        private static double rate22 = 0.32;
        private static double rate23 = 0.03;
        private static double amount50 = 600;
        private static double amount51 = 8555;
        private static double amount52 = 5675;
        private static double amount53 = 5238;
        private static double amount54 = 7970;
        private static double amount55 = 15110;
        private static double amount56 = 24490;
        private static double amount57 = 24490;
        private static double amount58 = 15110;
        private static double amount59 = 3285;
        private static double amount60 = 6320;
        private static double amount61 = 9380;
        private static double amount62 = 12665;
        private static double amount63 = 5000;
        private static double amount64 = 5000;
        private static double rate24 = 0.0631;
        private static double rate25 = 0.0949;
        private static double rate26 = 0.0319;
        private static double rate27 = 0.0477;
        private static double amount65 = 315.5;
        private static double amount66 = 159.5;
        private static double amount67 = 609;
        private static double amount68 = 50.58;
        private static double amount69 = 50.92;
        private static double amount70 = 609;
        private static double amount71 = 50.58;
        private static double amount72 = 50.92;
        private static double amount73 = 5000;
        private static double amount74 = 14466;
        private static double amount75 = 611;
        private static double rate28 = 0.5;
        private static double amount76 = 55320;
        private static double amount77 = 5200;
        private static double rate29 = 0.3;
        private static double rate30 = 0.03;
        private static double amount78 = 200;
        private static double amount79 = 15914;
        private static double amount80 = 19034;
        private static double amount81 = 10286;
        private static double amount82 = 13104;
        private static double amount83 = 3600;
        private static double amount84 = 1200;
        private static double amount85 = 2400;
        private static double amount86 = 1200;
        private static double amount87 = 15914;
        private static double amount88 = 19034;
        private static double amount89 = 10286;
        private static double amount90 = 13104;
        private static double amount91 = 2000;
        private static double qpipMaxInsurableEarnings = 69000;
        private static double qpipSelfEmployedRate = 0.00993;
        /// <summary>
        /// Matches qpipMaxInsurableEarnings × qpipSelfEmployedRate: 69000 × 0.00993 = 685.17.
        /// </summary>
        private static double qpipMaxSelfEmployedPremium = 685.17;
        private static double rate31 = 0.4371;
        private static double amount92 = 69000;
        private static double rate32 = 0.00559;
        private static double amount93 = 3280;
        private static double amount94 = 4170;
        private static double amount95 = 273.33;
        private static double rate33 = 0.08;
        private static double rate34 = 0.2;

        /// <summary>
        /// For id 0, NUMERO_RANG is read with no extra argument. For id 1, it is read with 10. Any
        /// other id leaves R false. A true result first runs PadFormName, so long detail names are
        /// split before output.
        /// </summary>
        public bool RequireTP1029_LR(int id)
        {
            bool R = false;
            if (id == 0)
            {
                R = Nzero(GetValue(indT.TP1029_LR, "NUMERO_RANG"));
            }
            else if (id == 1)
            {
                R = Nzero(GetValue(indT.TP1029_LR, "NUMERO_RANG", 10));
            }

            if (R)
            {
                PadFormName();
            }
            // Both INDICATIF_IMPRESSION entries are set to "0" on every call, whatever the id. A
            // call made for one group therefore also resets the flag of the other group.
            engMgr.SetData(indT.TP1029_LR, "INDICATIF_IMPRESSION", "0");
            engMgr.SetData(indT.TP1029_LR, "INDICATIF_IMPRESSION", 10, "0");
            return R;
        }
        /// <summary>
        /// Returns true at the first detail row that passes any of three tests. For id 0, the tests
        /// use Seq ranges 2–5, 5–9 and 7–9; any other id uses the same ranges shifted by 10.
        /// Example for id 1: a row with Seq 17 and only L44 = 50 fails the first test (17 &gt; 15)
        /// and the second (L35 and L36 are zero), then passes the third (17–19 with L44 &gt; 0).
        /// </summary>
        public bool RequireTP1029_LR1(int id)
        {
            int minNum = 0;
            int maxNum = 0;
            foreach (DataRow PIHInfoDR in indT.TP1029_LR1.Rows)
            {
                // The bounds are reset on every row, so each row is tested independently of
                // earlier ones.
                if (id == 0)
                {
                    minNum = 2; maxNum = 5;
                }
                else
                {
                    minNum = 12; maxNum = 15;
                }
                TaxQCDataRep.TP1029_LR1Row thisLR1Row = PIHInfoDR as TaxQCDataRep.TP1029_LR1Row;
                // First test: both L22 and L23 must be non-null, non-empty text.
                if (thisLR1Row.Seq >= minNum && thisLR1Row.Seq <= maxNum &&
                    !thisLR1Row.IsL22Null() && thisLR1Row.L22.Length > 0 && !thisLR1Row.IsL23Null() && thisLR1Row.L23.Length > 0)
                    return true;

                if (id == 0)
                {
                    minNum = 5; maxNum = 9;
                }
                else
                {
                    minNum = 15; maxNum = 19;
                }
                if (thisLR1Row.Seq >= minNum && thisLR1Row.Seq <= maxNum && (thisLR1Row.L35 > 0 || thisLR1Row.L36 > 0))
                    return true;

                if (id == 0)
                {
                    minNum = 7; maxNum = 9;
                }
                else
                {
                    minNum = 17; maxNum = 19;
                }
                if (thisLR1Row.Seq >= minNum && thisLR1Row.Seq <= maxNum && (thisLR1Row.L43 > 0 || thisLR1Row.L44 > 0))
                    return true;
            }

            // An empty detail table, or one where no row passes a test, gives false.
            return false;
        }

        /// <summary>
        /// Finds the Seq 0 and Seq 10 header rows, works out each group's credit from its detail
        /// rows, and returns the sum of both L109 values. If a header row is absent, NUMERO_RANG =
        /// 1.0 is written for that Seq through SetData. The table is then scanned again, so the row
        /// is used if SetData added it.
        /// </summary>
        private double CalculateCreditOnLR()
        {
            TaxQCDataRep.TP1029_LRRow coProRow = null, entRow = null;

            foreach (DataRow PIHInfoDR in indT.TP1029_LR.Rows)
            {
                TaxQCDataRep.TP1029_LRRow thisLRRow = PIHInfoDR as TaxQCDataRep.TP1029_LRRow;
                // If several rows share a Seq, the last one found is kept.
                if (thisLRRow.Seq == 0)
                {
                    coProRow = thisLRRow;
                }
                else if (thisLRRow.Seq == 10)
                {
                    entRow = thisLRRow;
                }
            }
            if (coProRow == null)
            {
                engMgr.SetData("TP1029_LR", "NUMERO_RANG", 0, 1.0);
            }

            if (entRow == null)
            {
                engMgr.SetData("TP1029_LR", "NUMERO_RANG", 10, 1.0);
            }
            if (coProRow == null || entRow == null)
            {
                foreach (DataRow PIHInfoDR in indT.TP1029_LR.Rows)
                {
                    TaxQCDataRep.TP1029_LRRow thisLRRow = PIHInfoDR as TaxQCDataRep.TP1029_LRRow;
                    if (thisLRRow.Seq == 0)
                        coProRow = thisLRRow;
                    else if (thisLRRow.Seq == 10)
                        entRow = thisLRRow;
                }
            }
            double coProCredit = 0, entCompnyCredit = 0;

            if (coProRow != null)
            {
                // L104 is overwritten with 3000 on each call, so any stored value there is
                // ignored.
                coProRow.L104 = 3000;
                foreach (DataRow PIHInfoDR in indT.TP1029_LR1.Rows)
                {
                    TaxQCDataRep.TP1029_LR1Row thisLR1Row = PIHInfoDR as TaxQCDataRep.TP1029_LR1Row;
                    // Only detail rows with Seq below 10 feed the first group. The second group
                    // below takes Seq 10 and up, so every row counts toward exactly one group.
                    if (thisLR1Row.Seq < 10)
                    {
                        coProCredit += thisLR1Row.L36;
                        coProCredit += thisLR1Row.L44;
                    }
                }
                coProRow.L101 = coProCredit;

                // The lines chain L101 → L103 → L105 → L107 → L109, each derived from the one
                // before. They must run in this order, since each reads the value written just
                // above it.
                coProRow.L103 = Sub(coProRow.L101, coProRow.L102);
                coProRow.L105 = Sub(coProRow.L103, coProRow.L104);
                coProRow.L107 = DolMultiply(coProRow.L105, 0.20);

                // Whatever DolMultiply yields, L107 is held to at most 2500 before L108 is taken
                // off. For example, a result of 3200 becomes 2500, while 1000 stays 1000.
                if (coProRow.L107 > 2500)
                {
                    coProRow.L107 = 2500;
                }

                coProRow.L109 = Sub(coProRow.L107, coProRow.L108); ;
                entCompnyCredit += coProRow.L109;
            }
            // The same accumulator is reused for the second group. It must be zeroed here, or the
            // first group's total would also be counted in the second.
            coProCredit = 0;
            if (entRow != null)
            {
                entRow.L104 = 3000;
                foreach (DataRow PIHInfoDR in indT.TP1029_LR1.Rows)
                {
                    TaxQCDataRep.TP1029_LR1Row thisLR1Row = PIHInfoDR as TaxQCDataRep.TP1029_LR1Row;
                    if (thisLR1Row.Seq >= 10)
                    {
                        coProCredit += thisLR1Row.L36;
                        coProCredit += thisLR1Row.L44;
                    }
                }
                entRow.L101 = coProCredit;
                entRow.L103 = Sub(entRow.L101, entRow.L102);
                entRow.L105 = Sub(entRow.L103, entRow.L104);
                entRow.L107 = DolMultiply(entRow.L105, 0.20);

                if (entRow.L107 > 2500)
                {
                    entRow.L107 = 2500;
                }
                entRow.L109 = Sub(entRow.L107, entRow.L108);
                entCompnyCredit += entRow.L109;
            }
            return entCompnyCredit;
        }
        /// <summary>
        /// Splits each detail row's L30 and L41 text into two parts. Text under 20 characters goes
        /// whole into the _1 field and leaves _2 untouched. Text of 20 or more puts the first 20
        /// characters in _1 and up to the next 17 in _2, so anything past 37 is dropped. For
        /// example, 45 characters give 20 and 17 and lose the last 8, and exactly 20 characters
        /// leave _2 as an empty string.
        /// </summary>
        private void PadFormName()
        {
            // An exception stops the loop silently. Rows already handled keep their new values,
            // and later rows are left as they were.
            try
            {
                foreach (DataRow PIHInfoDR in indT.TP1029_LR1.Rows)
                {
                    TaxQCDataRep.TP1029_LR1Row thisLR1Row = PIHInfoDR as TaxQCDataRep.TP1029_LR1Row;
                    if (!thisLR1Row.IsL30Null() && thisLR1Row.L30.Length != 0)
                    {
                        if (thisLR1Row.L30.Length < 20)
                            thisLR1Row.L30_1 = thisLR1Row.L30;
                        else
                        {
                            thisLR1Row.L30_1 = thisLR1Row.L30.Substring(0, 20);
                            thisLR1Row.L30_2 = thisLR1Row.L30.Substring(20);
                            if (thisLR1Row.L30_2.Length > 17)
                                thisLR1Row.L30_2 = thisLR1Row.L30_2.Substring(0, 17);
                        }
                    }
                    if (!thisLR1Row.IsL41Null() && thisLR1Row.L41.Length != 0)
                    {
                        if (thisLR1Row.L41.Length < 20)
                            thisLR1Row.L41_1 = thisLR1Row.L41;
                        else
                        {
                            thisLR1Row.L41_1 = thisLR1Row.L41.Substring(0, 20);
                            thisLR1Row.L41_2 = thisLR1Row.L41.Substring(20);
                            if (thisLR1Row.L41_2.Length > 17)
                                thisLR1Row.L41_2 = thisLR1Row.L41_2.Substring(0, 17);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Fills three arrays on theForm from first-group data. Co-owner entries come from the Seq
        /// 0 header's two name pairs and from detail rows with L22 and L23 set. Contractor entries
        /// come from detail rows with L36 &gt; 0, and merchant entries from rows with L44 &gt; 0.
        /// Only detail rows with Seq below 10 are read, and CoProRow must be found for the code
        /// that follows.
        /// </summary>
        private void CreateLogiRenov(ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1D theForm)
        {
            TaxQCDataRep.TP1029_LRRow CoProRow = null;
            foreach (DataRow PIHInfoDR in indT.TP1029_LR.Rows)
            {
                TaxQCDataRep.TP1029_LRRow thisLRRow = PIHInfoDR as TaxQCDataRep.TP1029_LRRow;
                if (thisLRRow.Seq == 0)
                    CoProRow = thisLRRow;
            }

            // First pass only counts qualifying co-owner entries, so the form array can be sized
            // exactly. The second pass must use the very same conditions, or the fill would run
            // past the array or leave empty slots.
            int nn = 0;
            if (!CoProRow.IsL21_1Null() && CoProRow.L21_1.Length > 0 && !CoProRow.IsL22_1Null() && CoProRow.L22_1.Length > 0)
                nn++;
            if (!CoProRow.IsL21_2Null() && CoProRow.L21_2.Length > 0 && !CoProRow.IsL22_2Null() && CoProRow.L22_2.Length > 0)
                nn++;
            foreach (DataRow PIHInfoDR in indT.TP1029_LR1.Rows)
            {
                TaxQCDataRep.TP1029_LR1Row thisLRRow = PIHInfoDR as TaxQCDataRep.TP1029_LR1Row;
                if (thisLRRow.Seq < 10)
                    if (!thisLRRow.IsL22Null() && thisLRRow.L22.Length > 0 && !thisLRRow.IsL23Null() && thisLRRow.L23.Length > 0)
                        nn++;
            }

            if (nn != 0)
            {
                theForm.TP1D_Coproprietaires_LogiRenov_Formulaire_1 = new ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_LogiRenov_Formulaire_1[nn];
                // Second pass resets nn and fills the array in a fixed order: header pair 1, then
                // header pair 2, then each qualifying detail row in table order.
                nn = 0;
                if (!CoProRow.IsL21_1Null() && CoProRow.L21_1.Length > 0 && !CoProRow.IsL22_1Null() && CoProRow.L22_1.Length > 0)
                {
                    ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_LogiRenov_Formulaire_1 s = new ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_LogiRenov_Formulaire_1();
                    s.LR220 = CoProRow.L21_1;
                    s.LR230 = CoProRow.L22_1;
                    // The number is copied only when its string form is exactly 9 characters. For
                    // example, 123456789 is kept, while 12345678 is left out and LR240 stays
                    // unset.
                    if (!CoProRow.IsL23_1Null() && CoProRow.L23_1 > 0)
                    {
                        string value = Convert.ToString(CoProRow.L23_1);
                        if (value.Length == 9)
                            s.LR240 = value;
                    }

                    theForm.TP1D_Coproprietaires_LogiRenov_Formulaire_1[nn++] = s;
                }
                if (!CoProRow.IsL21_2Null() && CoProRow.L21_2.Length > 0 && !CoProRow.IsL22_2Null() && CoProRow.L22_2.Length > 0)
                {
                    ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_LogiRenov_Formulaire_1 s = new ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_LogiRenov_Formulaire_1();
                    s.LR220 = CoProRow.L21_2;
                    s.LR230 = CoProRow.L22_2;
                    if (!CoProRow.IsL23_2Null() && CoProRow.L23_2 > 0)
                    {
                        string value = Convert.ToString(CoProRow.L23_2);
                        if (value.Length == 9)
                            s.LR240 = value;
                    }

                    theForm.TP1D_Coproprietaires_LogiRenov_Formulaire_1[nn++] = s;
                }
                foreach (DataRow PIHInfoDR in indT.TP1029_LR1.Rows)
                {
                    TaxQCDataRep.TP1029_LR1Row thisLRRow = PIHInfoDR as TaxQCDataRep.TP1029_LR1Row;
                    if (thisLRRow.Seq < 10)
                        if (!thisLRRow.IsL22Null() && thisLRRow.L22.Length > 0 && !thisLRRow.IsL23Null() && thisLRRow.L23.Length > 0)
                        {
                            ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_LogiRenov_Formulaire_1 s = new ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_LogiRenov_Formulaire_1();
                            s.LR220 = thisLRRow.L22;
                            s.LR230 = thisLRRow.L23;
                            if (!thisLRRow.IsL24Null() && thisLRRow.L24 > 0)
                            {
                                string value = Convert.ToString(thisLRRow.L24);
                                if (value.Length == 9)
                                    s.LR240 = value;
                            }

                            theForm.TP1D_Coproprietaires_LogiRenov_Formulaire_1[nn++] = s;
                        }
                }
            }

            // Staging arrays of fixed length 10. The final form arrays below are sized to the
            // number of slots actually filled.
            ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_LogiRenov_Formulaire_1[] theLRs = new ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_LogiRenov_Formulaire_1[10];
            ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Commercants_LogiRenov_Formulaire_1[] theMLs = new ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Commercants_LogiRenov_Formulaire_1[10];
            int idx = 0, idx1 = 0;
            foreach (DataRow PIHInfoDR in indT.TP1029_LR1.Rows)
            {
                TaxQCDataRep.TP1029_LR1Row thisLRRow = PIHInfoDR as TaxQCDataRep.TP1029_LR1Row;
                if (thisLRRow.Seq < 10)
                {
                    if (thisLRRow.L36 > 0)
                    {
                        ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_LogiRenov_Formulaire_1 s = new ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_LogiRenov_Formulaire_1();
                        // Amounts are written with two decimals, so 1234.5 becomes "1234.50".
                        // Setting a Specified flag tells XmlSerializer to emit the matching
                        // optional element.
                        s.LR360 = string.Format("{0:F2}", thisLRRow.L36);
                        s.LR360Specified = true;

                        if (thisLRRow.L35 > 0)
                        {
                            s.LR350 = string.Format("{0:F2}", thisLRRow.L35);
                            s.LR350Specified = true;
                        }

                        if (!thisLRRow.IsL30Null() && thisLRRow.L30.Length > 2)
                            s.LR300 = thisLRRow.L30;
                        // Optional fields are copied only when their length fits the expected
                        // form: exactly 10 here, exactly 10 and 4 for the joined pair, more than 5
                        // for L33, and exactly 8 for the date. Otherwise the element stays unset.
                        if (!thisLRRow.IsL31Null() && thisLRRow.L31.Length == 10)
                        {
                            s.LR310 = thisLRRow.L31;
                            s.LR310Specified = true;
                        }
                        // The two parts are joined around ".QC.CA.", so parts of 10 and 4
                        // characters give a 21-character value.
                        if (!thisLRRow.IsL32_1Null() && thisLRRow.L32_1.Length == 10 && !thisLRRow.IsL32_2Null() && thisLRRow.L32_2.Length == 4)
                            s.LR320 = thisLRRow.L32_1 + ".QC.CA." + thisLRRow.L32_2;
                        if (!thisLRRow.IsL33Null() && thisLRRow.L33.Length > 5)
                        {
                            s.LR330 = thisLRRow.L33;
                            s.LR330Specified = true;
                        }
                        if (!thisLRRow.IsL34Null() && thisLRRow.L34.Length == 8)
                        {
                            s.LR340 = ToQCDate(thisLRRow.L34);
                        }

                        // Up to six L37 lines map in order to LR3700 through LR3705. A null or
                        // empty line is skipped without moving the later lines to other elements.
                        if (!thisLRRow.IsL37_1Null() && thisLRRow.L37_1.Length > 0)
                            s.LR3700 = thisLRRow.L37_1;
                        if (!thisLRRow.IsL37_2Null() && thisLRRow.L37_2.Length > 0)
                            s.LR3701 = thisLRRow.L37_2;
                        if (!thisLRRow.IsL37_3Null() && thisLRRow.L37_3.Length > 0)
                            s.LR3702 = thisLRRow.L37_3;
                        if (!thisLRRow.IsL37_4Null() && thisLRRow.L37_4.Length > 0)
                            s.LR3703 = thisLRRow.L37_4;
                        if (!thisLRRow.IsL37_5Null() && thisLRRow.L37_5.Length > 0)
                            s.LR3704 = thisLRRow.L37_5;
                        if (!thisLRRow.IsL37_6Null() && thisLRRow.L37_6.Length > 0)
                            s.LR3705 = thisLRRow.L37_6;
                        theLRs[idx++] = s;
                    }

                    // A row with both L36 and L44 positive yields both a contractor entry and a
                    // merchant entry.
                    if (thisLRRow.L44 > 0)
                    {
                        ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Commercants_LogiRenov_Formulaire_1 s = new ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Commercants_LogiRenov_Formulaire_1();
                        s.LR440 = string.Format("{0:F2}", thisLRRow.L44);
                        s.LR440Specified = true;

                        if (thisLRRow.L43 > 0)
                        {
                            s.LR430 = string.Format("{0:F2}", thisLRRow.L43);
                            s.LR430Specified = true;
                        }

                        if (!thisLRRow.IsL41Null() && thisLRRow.L41.Length > 2)
                            s.LR410 = thisLRRow.L41;
                        // Same joining rule as the contractor entry: both parts must be exactly 10
                        // and 4 characters long.
                        if (!thisLRRow.IsL42_1Null() && thisLRRow.L42_1.Length == 10 && !thisLRRow.IsL42_2Null() && thisLRRow.L42_2.Length == 4)
                            s.LR420 = thisLRRow.L42_1 + ".QC.CA." + thisLRRow.L42_2;

                        if (!thisLRRow.IsL45_1Null() && thisLRRow.L45_1.Length > 0)
                            s.LR4500 = thisLRRow.L45_1;
                        if (!thisLRRow.IsL45_2Null() && thisLRRow.L45_2.Length > 0)
                            s.LR4501 = thisLRRow.L45_2;
                        if (!thisLRRow.IsL45_3Null() && thisLRRow.L45_3.Length > 0)
                            s.LR4502 = thisLRRow.L45_3;
                        if (!thisLRRow.IsL45_4Null() && thisLRRow.L45_4.Length > 0)
                            s.LR4503 = thisLRRow.L45_4;
                        if (!thisLRRow.IsL45_5Null() && thisLRRow.L45_5.Length > 0)
                            s.LR4504 = thisLRRow.L45_5;
                        if (!thisLRRow.IsL45_6Null() && thisLRRow.L45_6.Length > 0)
                            s.LR4505 = thisLRRow.L45_6;
                        theMLs[idx1++] = s;
                    }
                }
            }
            // Each form array is assigned only when at least one entry qualified. When none did,
            // the property is left as it was before the call.
            if (idx > 0)
            {
                theForm.TP1D_Entrepreneurs_LogiRenov_Formulaire_1 = new ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_LogiRenov_Formulaire_1[idx];
                for (int kk = 0; kk < idx; kk++)
                    theForm.TP1D_Entrepreneurs_LogiRenov_Formulaire_1[kk] = theLRs[kk];
            }
            if (idx1 > 0)
            {
                theForm.TP1D_Commercants_LogiRenov_Formulaire_1 = new ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Commercants_LogiRenov_Formulaire_1[idx1];
                for (int kk = 0; kk < idx1; kk++)
                    theForm.TP1D_Commercants_LogiRenov_Formulaire_1[kk] = theMLs[kk];
            }
        }
    }
}
