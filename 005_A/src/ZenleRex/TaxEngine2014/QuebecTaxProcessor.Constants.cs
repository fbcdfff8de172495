using System.Collections.Specialized;
using System.Data;

namespace ZenleRex.TaxEngine2014
{
    /// <summary>
    /// The names under which the Quebec calculations read the rates, amounts, tables and state
    /// that QuebecTaxProcessor.cs declares under readable names (its statics amount01..., rate01...,
    /// the *DT tables, netfileData, stringList, childcareRateTable). Each name is matched to the
    /// declaration by the line of the form it feeds, e.g. KQ/BQ are the two bracket limits and
    /// TQ/UQ/ZQ the three rates of the tax on line 401.
    /// </summary>
    public partial class QuebecTaxProcessor
    {
        // State read by ValidationHandler (.4), DS (.6) and the re-entry guards (.12, .15).
        private static string W { get { return statusText; } set { statusText = value; } }
        private static int C { get { return counter; } set { counter = value; } }
        private static QCNetfileDS ER { get { return netfileData; } set { netfileData = value; } }
        private static StringCollection BH { get { return stringList; } set { stringList = value; } }
        private static int[,] XJ { get { return childcareRateTable; } }
        private bool TH;
        private bool TS;

        // The slip tables whose longest row count the T4A/RL-1 updates (.8) walk.
        private DataTable WQ { get { return t5DT; } }
        private DataTable RQ { get { return t4aDT; } }
        private DataTable IQ { get { return t5APDT; } }
        private DataTable QQ { get { return rl3DT; } }
        private DataTable HQ { get { return t4DT; } }
        private DataTable MQ { get { return t2202ADT; } }

        // Basic personal amount, tax on line 401 and the dividend gross-ups and credits.
        private static double GR { get { return basicPersonalAmount; } }
        private static double KQ { get { return firstBracketLimit; } }
        private static double BQ { get { return secondBracketLimit; } }
        private static double TQ { get { return firstBracketRate; } }
        private static double UQ { get { return secondBracketRate; } }
        private static double ZQ { get { return thirdBracketRate; } }
        private static double LQ { get { return taxOnFirstBracket; } }
        private static double GQ { get { return taxOnSecondBracket; } }
        private static double MP { get { return eligibleDividendGrossUp; } }
        private static double WP { get { return ordinaryDividendGrossUp; } }
        private static double IP { get { return eligibleDividendCreditRate; } }
        private static double RP { get { return ordinaryDividendCreditRate; } }

        // QPP contribution (line 97) and the deduction for workers (line 201).
        private static double KR { get { return amount02; } }
        private static double PP { get { return amount19; } }
        private static double UR { get { return amount03; } }

        // Lines 358 (at most 90% of the basic amount: 10174.5), 376, 390, 438 and 445 (only while
        // the employee QPIP premium on line 98 is under its maximum, 69000 x 0.559% = 385.71).
        private static double ZR { get { return amount04; } }
        private static double QP { get { return amount05; } }
        private static double HP { get { return amount06; } }
        private static double DP { get { return amount07; } }
        private static double BR { get { return amount01; } }

        // Work-income worksheet of line 391 (.11 RCM).
        private static double FQ { get { return amount10; } }
        private static double XQ { get { return amount11; } }
        private static double YQ { get { return rate03; } }
        private static double AQ { get { return amount12; } }
        private static double EQ { get { return rate04; } }

        // Line 297 worksheet (.11 ICM).
        private static double VQ { get { return amount08; } }
        private static double NQ { get { return amount09; } }
        private static double OQ { get { return rate02; } }

        // Political contributions, line 414 (.11): each amount capped (CH, WH), the part up to
        // MH or IH at RH and the rest at PH, the sum capped at QH: 50 x .85 + 150 x .75 = 155 and
        // 100 x .85 + 300 x .75 = 310 give the 465 cap.
        private static double CH { get { return amount13; } }
        private static double MH { get { return amount14; } }
        private static double WH { get { return amount15; } }
        private static double IH { get { return amount16; } }
        private static double RH { get { return rate05; } }
        private static double PH { get { return rate06; } }
        private static double QH { get { return amount17; } }

        // Alternative minimum tax, line 432 (.11).
        private static double HH { get { return rate07; } }
        private static double JH { get { return rate08; } }
        private static double DH { get { return amount18; } }
        private static double SH { get { return rate09; } }

        // QPIP premium, line 445 (.10, .11).
        private static double OH { get { return qpipMaxInsurableEarnings; } }
        private static double FH { get { return qpipSelfEmployedRate; } }
        private static double XH { get { return qpipMaxSelfEmployedPremium; } }
        private static double EH { get { return rate31; } }
        private static double NH { get { return amount92; } }
        private static double VH { get { return rate32; } }
        private static double AH { get { return qpipEmployeeRate; } }
        private static double YH { get { return amount91; } }
        private static double KH { get { return amount21; } }

        // Schedule A (.12): the line 7 cap and the yearly amount with its monthly share
        // (3035 / 12 = 252.91).
        private static double UH { get { return amount22; } }
        private static double ZH { get { return amount23; } }
        private static double GH { get { return amount24; } }

        // Schedule B (.12).
        private static double CJ { get { return amount25; } }
        private static double MJ { get { return amount26; } }
        private static double WJ { get { return amount27; } }
        private static double IJ { get { return amount28; } }
        private static double RJ { get { return amount29; } }
        private static double PJ { get { return amount30; } }
        private static double QJ { get { return rate12; } }
        private static double HJ { get { return amount31; } }
        private static double JJ { get { return rate13; } }
        private static double DJ { get { return amount32; } }
        private static double SJ { get { return amount33; } }
        private static double VJ { get { return rate14; } }
        private static double NJ { get { return amount34; } }
        private static double OJ { get { return amount35; } }
        private static double YJ { get { return rate15; } }
        private static double FJ { get { return amount36; } }

        // Health services fund contribution, schedule F (.13): no contribution up to AJ, 1% over
        // KJ capped at UJ, above EJ 1% over BJ capped at GJ plus TJ, capped at ZJ.
        private static double AJ { get { return amount37; } }
        private static double EJ { get { return amount38; } }
        private static double KJ { get { return amount39; } }
        private static double BJ { get { return amount40; } }
        private static double UJ { get { return amount41; } }
        private static double TJ { get { return amount42; } }
        private static double ZJ { get { return amount43; } }
        private static double GJ { get { return amount44; } }

        // Schedule H (.13): the full amount, the income threshold, the reduction rate and the
        // reduction cap (1142 - 514 remains at most).
        private static double MD { get { return amount46; } }
        private static double WD { get { return amount47; } }
        private static double RD { get { return rate16; } }
        private static double PD { get { return amount48; } }
        private static double CD { get { return amount45; } }

        // Schedule J (.14).
        private static double QD { get { return rate17; } }
        private static double HD { get { return rate18; } }
        private static double JD { get { return rate19; } }
        private static double DD { get { return rate20; } }
        private static double SD { get { return rate21; } }
        private static double VD { get { return amount49; } }
        private static double ND { get { return rate22; } }
        private static double OD { get { return rate23; } }
        private static double YD { get { return amount50; } }

        // Schedule K (.14): selection thresholds, family deductions, the two premium bands for a
        // single person and a couple, the yearly cap and its two half-year monthly amounts
        // (6 x 50.58 + 6 x 50.92 = 609).
        private static double XD { get { return amount51; } }
        private static double AD { get { return amount52; } }
        private static double ED { get { return amount53; } }
        private static double FD { get { return amount54; } }
        private static double UD { get { return amount55; } }
        private static double TD { get { return amount56; } }
        private static double BD { get { return amount57; } }
        private static double KD { get { return amount58; } }
        private static double ZD { get { return amount59; } }
        private static double GD { get { return amount60; } }
        private static double CS { get { return amount61; } }
        private static double MS { get { return amount62; } }
        private static double WS { get { return amount63; } }
        private static double IS { get { return amount64; } }
        private static double RS { get { return rate24; } }
        private static double PS { get { return rate25; } }
        private static double QS { get { return rate26; } }
        private static double HS { get { return rate27; } }
        private static double JS { get { return amount65; } }
        private static double SS { get { return amount66; } }
        private static double BS { get { return amount67; } }
        private static double OS { get { return amount68; } }
        private static double YS { get { return amount69; } }
        private static double VS { get { return amount67; } }
        private static double FS { get { return amount70; } }
        private static double XS { get { return amount71; } }
        private static double AS { get { return amount72; } }
        private static double ES { get { return amount73; } }

        // Line 260 worksheet and schedule P (.15).
        private static double ZS { get { return rate28; } }
        private static double WV { get { return amount75; } }

        // Schedule O (.15): income threshold, expense cap, credit rate, reduction rate.
        private static double LS { get { return amount76; } }
        private static double GS { get { return amount77; } }
        private static double CV { get { return rate29; } }
        private static double MV { get { return rate30; } }

        // Work premium amounts copied into schedule P (.15).
        private static double IV { get { return amount79; } }
        private static double RV { get { return amount80; } }
        private static double PV { get { return amount81; } }
        private static double QV { get { return amount82; } }
        private static double HV { get { return amount83; } }
        private static double JV { get { return amount84; } }
        private static double DV { get { return amount85; } }
        private static double SV { get { return amount86; } }
        private static double VV { get { return amount87; } }
        private static double NV { get { return amount88; } }
        private static double OV { get { return amount89; } }
        private static double YV { get { return amount90; } }

        // QPP on self-employment, schedule R (.16): basic exemption, maximum pensionable
        // earnings, rate, maximum contribution and the deductible half.
        private static double FV { get { return qppBasicExemption; } }
        private static double BV { get { return qppMaxPensionableEarnings; } }
        private static double XV { get { return qppMaxPensionableEarnings; } }
        private static double TV { get { return qppSelfEmployedRate; } }
        private static double AV { get { return qppSelfEmployedRate; } }
        private static double EV { get { return qppMaxSelfEmployedContribution; } }
        private static double KV { get { return rate10; } }

        // Schedule S (.16).
        private static double UV { get { return amount93; } }
        private static double GV { get { return amount94; } }
        private static double ZV { get { return amount95; } }

        // Schedule T (.16): tuition credit rate and the 20% credit conversion.
        private static double CN { get { return rate33; } }
        private static double MN { get { return rate34; } }
    }
}
