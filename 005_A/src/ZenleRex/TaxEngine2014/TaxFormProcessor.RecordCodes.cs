namespace ZenleRex.TaxEngine2014
{
    /// <summary>
    /// Record prefixes, separators and table names the NETFILE/barcode writers of T5013ProcessorBase,
    /// TaxFormT776Processor and ValidateForNetfile use and no file declares. A numbered hidden string
    /// where the engine reads one at that place, else the value is the name.
    /// </summary>
    public abstract partial class TaxFormProcessor
    {
        protected static readonly string NA = global::A.FI.M(116);
        protected static readonly string NetFileNL = global::A.FI.M(1293230);
        protected static readonly string NG = global::A.FI.M(11996);

        // Table and column names GenXMLNetFile reads, in plain text.
        protected const string TAG_MED19V = "ReturnPreparerSection";
        protected const string MPT = "L69";
        protected const string TAG_MED19_PPso = "L66";
        protected const string TAG_MED19_PPm = "L67";
        protected const string TAG_MED19_PPsu = "L68";
        protected const string TAG_BC60 = "L15getTotal";
        protected const string TAG_BC63 = "LicenceFee";
        protected const string TAG_BC98 = "L16getTotal";
        protected const string TAG_N158 = "F";
        protected const string TAG_S10101_M20b = "L30100";
        protected const string TAG_S10101_M20b_S_BD19 = "L30300";
        protected const string userT2201 = "PaymentInformation";
        protected const string TAG_BD16 = "TAG_BD16";
        protected const string TAG_BD16_S_BD18 = "TAG_BD16_S_BD18";
        /// <summary>
        /// Software revision date of the CRA file, yyyymmdd as ToXmlDate takes it. Its value is not in the
        /// source, so it is a fixed date of the engine's tax year.
        /// </summary>
        protected static readonly string MSR = TaxEngineManager.TAX_YEARST + "1231";

        protected static class TaxFormTag
        {
            public const string T2200 = "T2200";
        }

        protected const string PersonalTag = "PersonalTag";
        protected const string MiscTag1 = "MiscTag1";

        protected const string NZ = "NZ";
        protected const string SP = "SP";
        protected const string GS = "GS";
        protected const string TT = "TT";
        protected const string FS = "FS";
        protected const string BT = "BT";
        protected const string ETX = "ETX";
        protected const string MINUS = "MINUS";
        protected const string NL776 = "NL776";
        protected const string T5013_TXV2015 = "T5013_TXV2015";
        protected const string NET_SLIP_CODE = "NET_SLIP_CODE";
        protected const string NETREC_T_SLIP_4 = "NETREC_T_SLIP_4";
        protected const string NETREC_T_S001L = "NETREC_T_S001L";
        protected const string NETREC_T_S004L = "NETREC_T_S004L";
        protected const string NETREC_T_S1150 = "NETREC_T_S1150";
        protected const string NETREC_T_S4560V = "NETREC_T_S4560V";
        protected const string NETREC_T_S5081V = "NETREC_T_S5081V";
        protected const string NETREC_T_S678G = "NETREC_T_S678G";
        protected const string NETREC_T_S679G = "NETREC_T_S679G";
        protected const string NETREC_T_S6783 = "NETREC_T_S6783";
        protected const string NETREC_T_S6793 = "NETREC_T_S6793";
        protected const string NETREC_T_S683P = "NETREC_T_S683P";
        protected const string NETREC_T_S690N = "NETREC_T_S690N";
        protected const string NETREC_T_S69811 = "NETREC_T_S69811";
        protected const string NETREC_T_S703D = "NETREC_T_S703D";
        protected const string NETREC_T_S704D = "NETREC_T_S704D";
        protected const string NETREC_T_S705G = "NETREC_T_S705G";
        protected const string NETREC_T_S706L = "NETREC_T_S706L";
        protected const string NETREC_T_S724N = "NETREC_T_S724N";
        protected const string NETREC_T_S776Col = "NETREC_T_S776Col";
        protected const string NETREC_T_S7NUM = "NETREC_T_S7NUM";
        protected const string NETREC_T_S9805 = "NETREC_T_S9805";
    }
}
