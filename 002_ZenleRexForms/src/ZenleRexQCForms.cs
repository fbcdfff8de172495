/*
 * Defines the Quebec form set: a fixed registry of forms and the rules that pick which of them
 * print for one return. The constructor builds a 120-entry registry in HI, numbering the entries
 * from a static counter. AllForms hands that registry out; for the NETFILE edition it drops the
 * entry whose name matches one fixed string and records that entry's 1-based position in the
 * shared QC_MAX_PUB_FORMID. GetPrintForms reads the Require flags of a QuebecTaxProcessor to build
 * an ordered list of form names, and while doing so it writes one engine field, excludes tables of
 * schedules that are not required and assigns keying-summary slots on TP128 and TP80 processors.
 * GetRecordPrintForms adds value-driven extras to that list, ReplaceFedForms rewrites TaxForms on
 * up to three forms of another set, and the remaining members return fixed paper-filing names and
 * barcode regions.
 */
namespace ZenleRex.Forms
{
    using ZenleRex.Graphics;
    using ZenleRex.TaxEngine2014;
    using System;
    using System.Collections.Specialized;

    /// <summary>
    /// Extends its base form class and overrides the form list, the print lists and the
    /// paper-filing data. HI is the only instance field and only the constructor writes it.
    /// QC_MAX_PUB_FORMID and nextFormId are static, so every instance in the process shares and
    /// advances them.
    /// </summary>
    public class ZenleRexQCForms : ZenleRexProvForms
    {
        /// <summary>
        /// Tax Forms included in the PDF specification. 
        /// PDF instructions give a special place to these forms.
        /// </summary>
        public static int QC_MAX_PUB_FORMID = -1;

        /// <summary>
        /// Groups of page strings that are passed to registry entries built with either -1 or a
        /// small index as their third argument. Several groups are shared: LW and KW each go to
        /// three entries with indexes 0 to 2, BW, ZW and AW each go to two entries with 0 and 1,
        /// and II, RI and PI each go to two entries with 0 and 10. Because these arrays are static,
        /// each exists once per process and every entry that uses one is passed the same array.
        /// </summary>
        private static string[] QW = new string[] { A.Q.M(76722), A.Q.M(76761), A.Q.M(76800), A.Q.M(76839) };
        private static string[] HW = new string[] { A.Q.M(76878), A.Q.M(76919), A.Q.M(76960), A.Q.M(77001), A.Q.M(77042) };
        private static string[] JW = new string[] { A.Q.M(77083), A.Q.M(77122), A.Q.M(77161) };
        private static string[] DW = new string[] { A.Q.M(77200), A.Q.M(77249), A.Q.M(77298), A.Q.M(77347) };
        private static string[] SW = new string[] { A.Q.M(77396), A.Q.M(77435), A.Q.M(77474) };
        private static string[] VW = new string[] { A.Q.M(77513), A.Q.M(77552), A.Q.M(77591) };
        private static string[] NW = new string[] { A.Q.M(77630), A.Q.M(77669), A.Q.M(77708) };
        private static string[] OW = new string[] { A.Q.M(73998), A.Q.M(74239), A.Q.M(74480) };
        private static string[] YW = new string[] { A.Q.M(77747), A.Q.M(77788), A.Q.M(77829) };
        private static string[] FW = new string[] { A.Q.M(77870), A.Q.M(77907), A.Q.M(77944) };
        private static string[] XW = new string[] { A.Q.M(77981), A.Q.M(78026), A.Q.M(78071), A.Q.M(78116), A.Q.M(78161), A.Q.M(78206) };
        private static string[] AW = new string[] { A.Q.M(78251) };
        private static string[] EW = new string[] { A.Q.M(78284), A.Q.M(78321), A.Q.M(78358), A.Q.M(78395), A.Q.M(78432), A.Q.M(78473) };
        private static string[] KW = new string[] { A.Q.M(78514), A.Q.M(78553) };
        private static string[] BW = new string[] { A.Q.M(78592), A.Q.M(78629) };
        private static string[] TW = new string[] { A.Q.M(78666), A.Q.M(78709), A.Q.M(78752), A.Q.M(78795) };
        private static string[] UW = new string[] { A.Q.M(78838), A.Q.M(78887), A.Q.M(78936) };
        private static string[] ZW = new string[] { A.Q.M(78985), A.Q.M(79026) };
        private static string[] LW = new string[] { A.Q.M(79067), A.Q.M(79120) };
        private static string[] GW = new string[] { A.Q.M(79173), A.Q.M(79210), A.Q.M(79247), A.Q.M(79284) };
        private static string[] CI = new string[] { A.Q.M(79321), A.Q.M(79360), A.Q.M(79399), A.Q.M(79438) };
        private static string[] MI = new string[] { A.Q.M(79477), A.Q.M(79524), A.Q.M(79571), A.Q.M(79618) };
        private static string[] WI = new string[] { A.Q.M(79665), A.Q.M(79720) };
        private static string[] II = new string[] { A.Q.M(79775), A.Q.M(79822), A.Q.M(79869), A.Q.M(79916) };
        private static string[] RI = new string[] { A.Q.M(79963), A.Q.M(80018) };
        private static string[] PI = new string[] { A.Q.M(80073) };

        /// <summary>
        /// Dynamic Offset for form id
        /// </summary>
        private static int nextFormId = 500;

        /// <summary>
        /// Registry of all 120 forms, filled once by the constructor in a fixed order. Outside the
        /// NETFILE edition, AllForms returns this very array, so a caller that writes into the
        /// returned array changes HI itself. The NETFILE path copies references into a new array
        /// instead.
        /// </summary>
        private ZenleRexForm[] HI;

        /// <summary>
        /// Runs the base constructor with all four arguments unchanged, then builds the registry.
        /// Ids are taken in array order, so within one instance the id of the entry at index n is
        /// that instance's first id plus n. In the first instance, index 93 gets 500 + 93 = 593. An
        /// entry's position in HI is the same for every instance, but its id is not.
        /// </summary>
        public ZenleRexQCForms(TaxEngineManager taxEngine, TabPageColInterface tabG, int deviceWidth, int deviceHeight) :
            base(taxEngine, tabG, deviceWidth, deviceHeight)
        {
            // Each form gets its id from the static nextFormId counter, which starts at 500 and is never
            // reset. The first instance therefore uses ids 500 to 619, and each further instance
            // continues past the previous one.
            ZenleRexForm[] registry = new ZenleRexForm[120] {
                new ZenleRexForm(nextFormId++, A.Q.M(49351), -1, QW, A.Q.M(50821), A.Q.M(50876), false),
                new ZenleRexForm(nextFormId++, A.Q.M(49360), A.Q.M(50937), A.Q.M(50976), A.Q.M(51015), A.Q.M(51185)),
                new ZenleRexForm(nextFormId++, A.Q.M(49417), A.Q.M(51361), A.Q.M(51400), A.Q.M(51439), A.Q.M(51502)),
                new ZenleRexForm(nextFormId++, A.Q.M(49431), A.Q.M(51561), A.Q.M(51600), A.Q.M(51639), A.Q.M(51732)),
                new ZenleRexForm(nextFormId++, A.Q.M(49481), A.Q.M(51841), A.Q.M(51882), A.Q.M(51923), A.Q.M(51990)),
                new ZenleRexForm(nextFormId++, A.Q.M(49497), A.Q.M(52071), A.Q.M(52104), A.Q.M(52183)),
                new ZenleRexForm(nextFormId++, A.Q.M(49524), A.Q.M(52268), A.Q.M(52301), A.Q.M(52406)),
                new ZenleRexForm(nextFormId++, A.Q.M(49538), -1, VW, A.Q.M(52521), A.Q.M(52594)),
                new ZenleRexForm(nextFormId++, A.Q.M(49552), A.Q.M(52667), A.Q.M(52706), A.Q.M(52745), A.Q.M(52820)),
                new ZenleRexForm(nextFormId++, A.Q.M(49566), A.Q.M(52909), A.Q.M(52948), A.Q.M(52987), A.Q.M(53133)),
                new ZenleRexForm(nextFormId++, A.Q.M(49571), A.Q.M(53325), A.Q.M(53366), A.Q.M(53536)),
                new ZenleRexForm(nextFormId++, A.Q.M(49591), A.Q.M(53754), A.Q.M(53793), A.Q.M(53832), A.Q.M(53953)),
                new ZenleRexForm(nextFormId++, A.Q.M(49605), A.Q.M(54093), A.Q.M(54132), A.Q.M(54171), A.Q.M(54327), false),
                new ZenleRexForm(nextFormId++, A.Q.M(49619), A.Q.M(54457), A.Q.M(54490), A.Q.M(54545)),
                new ZenleRexForm(nextFormId++, A.Q.M(49633), A.Q.M(54606), A.Q.M(54639), A.Q.M(54726)),
                new ZenleRexForm(nextFormId++, A.Q.M(49647), A.Q.M(54817), A.Q.M(54850), A.Q.M(54941)),
                new ZenleRexForm(nextFormId++, A.Q.M(49661), A.Q.M(55030), A.Q.M(55063), A.Q.M(55160)),
                new ZenleRexForm(nextFormId++, A.Q.M(49666), A.Q.M(55271), A.Q.M(55312), A.Q.M(55433)),
                new ZenleRexForm(nextFormId++, A.Q.M(49686), A.Q.M(55571), A.Q.M(55610), A.Q.M(55649), A.Q.M(55752)),
                new ZenleRexForm(nextFormId++, A.Q.M(49700), A.Q.M(55865), A.Q.M(55898), A.Q.M(56011)),
                new ZenleRexForm(nextFormId++, A.Q.M(49714), A.Q.M(56157), A.Q.M(56190), A.Q.M(56305)),
                new ZenleRexForm(nextFormId++, A.Q.M(49728), A.Q.M(56445), A.Q.M(56478), A.Q.M(56654)),
                new ZenleRexForm(nextFormId++, A.Q.M(49742), A.Q.M(56806), A.Q.M(56845), A.Q.M(56884), A.Q.M(56963)),
                new ZenleRexForm(nextFormId++, A.Q.M(49756), -1, NW, A.Q.M(57185), A.Q.M(57280)),
                new ZenleRexForm(nextFormId++, A.Q.M(49770), -1, CI, A.Q.M(57351), A.Q.M(57454)),
                new ZenleRexForm(nextFormId++, A.Q.M(49779), A.Q.M(57553), A.Q.M(57588), A.Q.M(57661)),
                new ZenleRexForm(nextFormId++, A.Q.M(49797), A.Q.M(57752), A.Q.M(57783), A.Q.M(57906)),
                new ZenleRexForm(nextFormId++, A.Q.M(58036), A.Q.M(58049), A.Q.M(58084), A.Q.M(58203)),
                new ZenleRexTP128Form(nextFormId++, A.Q.M(58324), 0, A.Q.M(58341), A.Q.M(58420)),
                new ZenleRexTP128Form(nextFormId++, A.Q.M(58543), 1, A.Q.M(58560), A.Q.M(58639)),
                new ZenleRexTP128Form(nextFormId++, A.Q.M(58762), 2, A.Q.M(58779), A.Q.M(58858)),
                new ZenleRexTP128Form(nextFormId++, A.Q.M(58981), 3, A.Q.M(58998), A.Q.M(59077)),
                new ZenleRexTP128Form(nextFormId++, A.Q.M(59200), 4, A.Q.M(59217), A.Q.M(59296)),
                new ZenleRexTP128Form(nextFormId++, A.Q.M(59419), 5, A.Q.M(59436), A.Q.M(59515)),
                new ZenleRexTP128Form(nextFormId++, A.Q.M(59638), 6, A.Q.M(59655), A.Q.M(59734)),
                new ZenleRexTP128Form(nextFormId++, A.Q.M(59857), 7, A.Q.M(59874), A.Q.M(59953)),
                new ZenleRexTP128Form(nextFormId++, A.Q.M(60076), 8, A.Q.M(60093), A.Q.M(60172)),
                new ZenleRexTP128Form(nextFormId++, A.Q.M(60295), 9, A.Q.M(60314), A.Q.M(60395)),
                new ZenleRexTP128Form(nextFormId++, A.Q.M(60520), 10, A.Q.M(60539), A.Q.M(60620)),
                new ZenleRexTP128Form(nextFormId++, A.Q.M(60745), 11, A.Q.M(60764), A.Q.M(60845)),
                new ZenleRexTP80Form(nextFormId++, A.Q.M(60970), 0, A.Q.M(60985), A.Q.M(61066)),
                new ZenleRexTP80Form(nextFormId++, A.Q.M(61151), 1, A.Q.M(61166), A.Q.M(61247)),
                new ZenleRexTP80Form(nextFormId++, A.Q.M(61332), 2, A.Q.M(61347), A.Q.M(61428)),
                new ZenleRexTP80Form(nextFormId++, A.Q.M(61513), 3, A.Q.M(61528), A.Q.M(61609)),
                new ZenleRexTP80Form(nextFormId++, A.Q.M(61694), 4, A.Q.M(61709), A.Q.M(61790)),
                new ZenleRexTP80Form(nextFormId++, A.Q.M(61875), 5, A.Q.M(61890), A.Q.M(61971)),
                new ZenleRexTP80Form(nextFormId++, A.Q.M(62056), 6, A.Q.M(62073), A.Q.M(62158)),
                new ZenleRexTP80Form(nextFormId++, A.Q.M(62247), 7, A.Q.M(62264), A.Q.M(62349)),
                new ZenleRexTP80Form(nextFormId++, A.Q.M(62438), 8, A.Q.M(62455), A.Q.M(62540)),
                new ZenleRexTP80Form(nextFormId++, A.Q.M(62629), 9, A.Q.M(62646), A.Q.M(62731)),
                new ZenleRexTP80Form(nextFormId++, A.Q.M(62820), 10, A.Q.M(62837), A.Q.M(62922)),
                new ZenleRexTP80Form(nextFormId++, A.Q.M(63011), 11, A.Q.M(63028), A.Q.M(63113)),
                new ZenleRexTP80Form(nextFormId++, A.Q.M(63202), 12, A.Q.M(63219), A.Q.M(63304)),
                new ZenleRexTP80Form(nextFormId++, A.Q.M(63391), 13, A.Q.M(63408), A.Q.M(63493)),
                new ZenleRexTP80Form(nextFormId++, A.Q.M(63580), 14, A.Q.M(63597), A.Q.M(63682)),
                new ZenleRexTP80Form(nextFormId++, A.Q.M(63769), 15, A.Q.M(63786), A.Q.M(63871)),
                new ZenleRexTP80Form(nextFormId++, A.Q.M(63958), 16, A.Q.M(63975), A.Q.M(64060)),
                new ZenleRexTP80Form(nextFormId++, A.Q.M(64147), 17, A.Q.M(64164), A.Q.M(64249)),
                new ZenleRexForm(nextFormId++, A.Q.M(49806), A.Q.M(64336), A.Q.M(64387), A.Q.M(64438), A.Q.M(64616)),
                new ZenleRexForm(nextFormId++, A.Q.M(49829), A.Q.M(64806), A.Q.M(64855), A.Q.M(64978)),
                new ZenleRexForm(nextFormId++, A.Q.M(50197), 0, LW, A.Q.M(65105), A.Q.M(65243)),
                new ZenleRexForm(nextFormId++, A.Q.M(50228), 1, LW, A.Q.M(65399), A.Q.M(65537)),
                new ZenleRexForm(nextFormId++, A.Q.M(50259), 2, LW, A.Q.M(65693), A.Q.M(65831)),
                new ZenleRexForm(nextFormId++, A.Q.M(50093), 0, II, A.Q.M(65987), A.Q.M(66094)),
                new ZenleRexForm(nextFormId++, A.Q.M(50145), 10, II, A.Q.M(66173), A.Q.M(66280)),
                new ZenleRexForm(nextFormId++, A.Q.M(50118), 0, RI, A.Q.M(66359), A.Q.M(66474)),
                new ZenleRexForm(nextFormId++, A.Q.M(50170), 10, RI, A.Q.M(66561), A.Q.M(66676)),
                new ZenleRexForm(nextFormId++, A.Q.M(49119), A.Q.M(66763), A.Q.M(66810), A.Q.M(66857), A.Q.M(66991)),
                new ZenleRexForm(nextFormId++, A.Q.M(49856), A.Q.M(67145), A.Q.M(67145), A.Q.M(67180), A.Q.M(67388)),
                new ZenleRexForm(nextFormId++, A.Q.M(50301), 0, KW, A.Q.M(67642), A.Q.M(67699)),
                new ZenleRexForm(nextFormId++, A.Q.M(50318), 1, KW, A.Q.M(67764), A.Q.M(67821)),
                new ZenleRexForm(nextFormId++, A.Q.M(50335), 2, KW, A.Q.M(67886), A.Q.M(67943)),
                new ZenleRexForm(nextFormId++, A.Q.M(49912), 0, BW, A.Q.M(68008), A.Q.M(68186)),
                new ZenleRexForm(nextFormId++, A.Q.M(49946), 1, BW, A.Q.M(68350), A.Q.M(68528)),
                new ZenleRexForm(nextFormId++, A.Q.M(49927), 0, ZW, A.Q.M(68692), A.Q.M(68779)),
                new ZenleRexForm(nextFormId++, A.Q.M(49961), 1, ZW, A.Q.M(68862), A.Q.M(68949)),
                new ZenleRexForm(nextFormId++, A.Q.M(49899), -1, YW, A.Q.M(69032), A.Q.M(69143)),
                new ZenleRexForm(nextFormId++, A.Q.M(50027), -1, FW, A.Q.M(69273), A.Q.M(69372)),
                new ZenleRexForm(nextFormId++, A.Q.M(69483), A.Q.M(69496), A.Q.M(69531), A.Q.M(69636)),
                new ZenleRexForm(nextFormId++, A.Q.M(49884), A.Q.M(69739), A.Q.M(69782), A.Q.M(69825), A.Q.M(69898)),
                new ZenleRexForm(nextFormId++, A.Q.M(49869), A.Q.M(70019), A.Q.M(70062), A.Q.M(70105), A.Q.M(70269)),
                new ZenleRexForm(nextFormId++, A.Q.M(49991), -1, TW, A.Q.M(70425), A.Q.M(70540)),
                new ZenleRexForm(nextFormId++, A.Q.M(50290), A.Q.M(70667), A.Q.M(70706), A.Q.M(70745), A.Q.M(70866)),
                new ZenleRexForm(nextFormId++, A.Q.M(49980), -1, JW, A.Q.M(71042), A.Q.M(71099)),
                new ZenleRexForm(nextFormId++, A.Q.M(50070), A.Q.M(71168), A.Q.M(71219), A.Q.M(71270), A.Q.M(71506)),
                new ZenleRexForm(nextFormId++, A.Q.M(50006), -1, UW, A.Q.M(71758), A.Q.M(71924)),
                new ZenleRexForm(nextFormId++, A.Q.M(50036), A.Q.M(72116), A.Q.M(72155), A.Q.M(72250)),
                new ZenleRexForm(nextFormId++, A.Q.M(50053), A.Q.M(72353), A.Q.M(72398), A.Q.M(72443), A.Q.M(72530)),
                new ZenleRexForm(nextFormId++, A.Q.M(50352), -1, XW, A.Q.M(72619), A.Q.M(72692)),
                new ZenleRexForm(nextFormId++, A.Q.M(72773), A.Q.M(72786), A.Q.M(72833), A.Q.M(72890)),
                new ZenleRexForm(nextFormId++, A.Q.M(50516), -1, HW, A.Q.M(72947), A.Q.M(72996), false),
                new ZenleRexForm(nextFormId++, A.Q.M(73053), A.Q.M(73074), A.Q.M(31586), A.Q.M(31649)),
                new ZenleRexForm(nextFormId++, A.Q.M(73111), A.Q.M(73128), A.Q.M(73169), A.Q.M(73341)),
                new ZenleRexForm(nextFormId++, A.Q.M(48990), -1, GW, A.Q.M(73505), A.Q.M(73673)),
                new ZenleRexFarmingForm(nextFormId++, A.Q.M(29306), 0, A.Q.M(29325), A.Q.M(29380)),
                new ZenleRexFarmingForm(nextFormId++, A.Q.M(29437), 1, A.Q.M(29456), A.Q.M(29511)),
                new ZenleRexFarmingForm(nextFormId++, A.Q.M(29568), 2, A.Q.M(29587), A.Q.M(29642)),
                new ZenleRexFarmingForm(nextFormId++, A.Q.M(29699), 3, A.Q.M(29718), A.Q.M(29773)),
                new ZenleRexFarmingForm(nextFormId++, A.Q.M(29830), 4, A.Q.M(29849), A.Q.M(29904)),
                new ZenleRexFarmingForm(nextFormId++, A.Q.M(29961), 5, A.Q.M(29980), A.Q.M(30035)),
                new ZenleRexFishingForm(nextFormId++, A.Q.M(30092), 18, A.Q.M(30111), A.Q.M(30194)),
                new ZenleRexFishingForm(nextFormId++, A.Q.M(30332), 19, A.Q.M(30351), A.Q.M(30434)),
                new ZenleRexFishingForm(nextFormId++, A.Q.M(30572), 20, A.Q.M(30591), A.Q.M(30674)),
                new ZenleRexFishingForm(nextFormId++, A.Q.M(30812), 21, A.Q.M(30831), A.Q.M(30914)),
                new ZenleRexFishingForm(nextFormId++, A.Q.M(31052), 22, A.Q.M(31071), A.Q.M(31154)),
                new ZenleRexFishingForm(nextFormId++, A.Q.M(31292), 23, A.Q.M(31311), A.Q.M(31394)),
                new ZenleRexForm(nextFormId++, A.Q.M(49110), A.Q.M(73859), A.Q.M(73892), A.Q.M(73941)),
                new ZenleRexForm(nextFormId++, A.Q.M(49151), A.Q.M(73998), A.Q.M(74037), A.Q.M(74132)),
                new ZenleRexForm(nextFormId++, A.Q.M(49166), A.Q.M(74239), A.Q.M(74278), A.Q.M(74373)),
                new ZenleRexForm(nextFormId++, A.Q.M(49181), A.Q.M(74480), A.Q.M(74519), A.Q.M(74614)),
                new ZenleRexForm(nextFormId++, A.Q.M(49196), A.Q.M(74721), A.Q.M(74760), A.Q.M(74855)),
                new ZenleRexForm(nextFormId++, A.Q.M(74962), 0, AW, A.Q.M(74977), A.Q.M(75137)),
                new ZenleRexForm(nextFormId++, A.Q.M(75295), 1, AW, A.Q.M(75310), A.Q.M(75137)),
                new ZenleRexForm(nextFormId++, A.Q.M(49317), 0, PI, A.Q.M(75468), A.Q.M(75563)),
                new ZenleRexForm(nextFormId++, A.Q.M(49334), 10, PI, A.Q.M(75468), A.Q.M(75563)),
                new ZenleRexForm(nextFormId++, A.Q.M(50521), A.Q.M(75690), A.Q.M(75727), A.Q.M(75780)),
                new ZenleRexForm(nextFormId++, A.Q.M(75837), A.Q.M(75850), A.Q.M(75887), A.Q.M(75952)),
                new ZenleRexForm(nextFormId++, A.Q.M(50557), A.Q.M(76082), A.Q.M(76119), A.Q.M(76188)),
                new ZenleRexForm(nextFormId++, A.Q.M(50585), A.Q.M(76249), A.Q.M(76286), A.Q.M(76333)),
                new ZenleRexForm(nextFormId++, A.Q.M(49502), A.Q.M(76384), A.Q.M(76425), A.Q.M(76548))
            };
            // HI goes from unset to the complete array in a single assignment. Its order fixes the
            // position that AllForms records in QC_MAX_PUB_FORMID.
            this.HI = registry;
        }

        /// <summary>
        /// Retrieve the full set of supported ZenleRex forms.
        /// Unless the product version is the standard edition,
        /// it will return all the forms.
        /// </summary>
        /// <returns>full set of supported ZenleRex forms.</returns>
        public override ZenleRexForm[] AllForms
        {
            // The result depends on the edition. Any edition other than NETFILE gets HI itself,
            // and NETFILE gets a copy without the form whose name matches the fixed string. Both
            // paths set QC_MAX_PUB_FORMID lazily, on the first call that finds the match. Because
            // the value is static, it carries over to later calls, to other instances and to the
            // other path.
            get
            {
                // ProductVersion is read on every call, so a change of edition between calls
                // switches the path taken.
                if (TaxApplication.ProductVersion != ProductVersionType.NETFILE)
                {
                    // The scan runs only while the position is unknown. Once the position is set,
                    // non-NETFILE calls return HI without looping.
                    if (QC_MAX_PUB_FORMID == -1)
                    {
                        for (int i = 0; i < HI.Length; i++)
                        {
                            if (HI[i].name.Equals(A.Q.M(48990)))
                            {
                                // Stores a 1-based position. The registry passes this same string
                                // as the second argument to its entry at index 93, so when an
                                // entry's name holds that argument the value becomes 94.
                                QC_MAX_PUB_FORMID = i + 1;
                                // Stops at the first match, so a later entry with the same name
                                // would not change the recorded position.
                                break;
                            }
                        }
                    }
                    // Returns the field itself, not a copy. If no name matched, QC_MAX_PUB_FORMID
                    // stays -1 and the scan repeats on the next call.
                    return HI;
                }
                // The copy keeps HI's full length, so when one form is skipped the last slot stays
                // null. With 120 entries, 119 are filled and index 119 holds null. If nothing
                // matches, all 120 are copied.
                ZenleRexForm[] tmpForms = new ZenleRexForm[HI.Length];
                // ctr is the next free slot in tmpForms. After the skipped form it lags i by one,
                // so every later form moves down one place: with the match at index 93, HI[94]
                // lands in tmpForms[93].
                int ctr = 0;
                for (int i = 0; i < HI.Length; i++)
                {
                    // The matching form is skipped while QC_MAX_PUB_FORMID is still -1, and also
                    // once the value is set, including by an earlier call in another edition, at
                    // the position it records.
                    if (QC_MAX_PUB_FORMID == -1 || QC_MAX_PUB_FORMID == i + 1)
                    {
                        // Names are compared only at the recorded position, or at every position
                        // while none is recorded. At any other position the form is copied without
                        // a name check.
                        if (HI[i].name.Equals(A.Q.M(48990)))
                        {
                            QC_MAX_PUB_FORMID = i + 1;
                            // Skipping the copy here is what removes the form from the result.
                            // Reaching this line again on a later call writes back the same
                            // position.
                            continue;
                        }
                    }
                    // Every form that is not skipped keeps its relative order from HI.
                    tmpForms[ctr++] = HI[i];
                }
                // tmpForms.Length is not the number of forms copied, so callers must allow for a
                // trailing null entry.
                return tmpForms;
            }
        }

        /// <summary>
        /// Empty override: no condensed print forms are added to frm for this form set, and neither
        /// argument is read.
        /// </summary>
        public override void BuildCondensedPrintForms(TaxProcessor processor, ZenleRexDynamicFormMgr frm)
        {
        }

        /// <summary>
        /// Gets the page1 taxfilename for paper filing.
        /// </summary>
        public override string T1P1
        {
            // Each of these three getters returns a fixed string on every call and reads no state.
            get { return A.Q.M(48999); }
        }

        /// <summary>
        /// Gets the page3 taxfilename for paper filing.
        /// </summary>
        public override string T1P3
        {
            get { return A.Q.M(49036); }
        }

        /// <summary>
        /// Gets the page4 taxfilename for paper filing.
        /// </summary>
        public override string T1P4
        {
            get { return A.Q.M(49073); }
        }

        /// <summary>
        /// Gets the array of BarCodeSpaces for the print Page3 form for footer space.
        /// </summary>
        public override BarCodeSpace[] BarCodeOffsetP3
        {
            // Builds a new array of five regions on every read, so a caller may change the
            // returned array without affecting later reads. Each region is given by a start point
            // and an end point. In all five regions the start point has the smaller x and the
            // smaller y.
            get
            {
                BarCodeSpace[] spaces = new BarCodeSpace[5];
                // Region 0 spans 796 - 42 = 754 by 162 - 28 = 134 units. It is the only region
                // built without an acceptedRow value.
                STPoint barCodeStartPt = new STPoint(42, 28);
                STPoint barCodeEndPt = new STPoint(796, 162);


                spaces[0] = new BarCodeSpace(barCodeStartPt, barCodeEndPt);

                // Region 1 is 1219 by 511 units (1256 - 37 by 1609 - 1098).
                barCodeStartPt = new STPoint(37, 1098);
                barCodeEndPt = new STPoint(1256, 1609);
                int acceptedRow = 25;
                spaces[1] = new BarCodeSpace(barCodeStartPt, barCodeEndPt, acceptedRow);

                // Region 2 is a narrow band of 366 by 59 units. Its lower edge at 1112 overlaps
                // the top of region 1 at 1098 and the top of region 4 at 1078. It reuses
                // acceptedRow 25.
                barCodeStartPt = new STPoint(32, 1053);
                barCodeEndPt = new STPoint(398, 1112);
                acceptedRow = 25;
                spaces[2] = new BarCodeSpace(barCodeStartPt, barCodeEndPt, acceptedRow);

                // these will make the detecting section bigger because some barcode lines are not automatically detected
                barCodeStartPt = new STPoint(42, 178);
                // Region 3 runs from y 178 to 1081, covering most of the gap between region 0,
                // which ends at 162, and region 2, which starts at 1053.
                barCodeEndPt = new STPoint(1246, 1081);
                // Regions 3 and 4 are the only ones with a negative acceptedRow, -100 here and -75
                // below.
                acceptedRow = -100;
                spaces[3] = new BarCodeSpace(barCodeStartPt, barCodeEndPt, acceptedRow);

                // Region 4 is 1228 by 536 units and fully contains region 1. That area is
                // therefore covered twice: with acceptedRow 25 from region 1 and -75 from here.
                barCodeStartPt = new STPoint(32, 1078);
                barCodeEndPt = new STPoint(1260, 1614);
                acceptedRow = -75;
                spaces[4] = new BarCodeSpace(barCodeStartPt, barCodeEndPt, acceptedRow);

                return spaces;
            }
        }

        /// <summary>
        /// Virtual but not an override, and each read creates a new empty collection, so strings
        /// added to the returned value are gone on the next read. GetPrintForms in this class does
        /// not use it.
        /// </summary>
        public virtual StringCollection PrintForms => new StringCollection();

        /// <summary>
        /// Get the proper form print forms
        /// </summary>
        /// <returns>Print forms</returns>
        public override StringCollection GetPrintForms(TaxProcessor processor)
        {
            // Precondition: processor must be a QuebecTaxProcessor or derive from it. Otherwise
            // the as cast yields null and the first call on tpProc throws NullReferenceException.
            QuebecTaxProcessor tpProc = processor as QuebecTaxProcessor;

            // Three lists produce the final order. forms receives the main entries. kForms gathers
            // keying-summary names, which are copied into forms right after the TP1029 LR summary
            // entries. rsForms gathers per-processor names, which are appended last of all.
            StringCollection forms = new StringCollection();
            StringCollection kForms = new StringCollection();
            StringCollection rsForms = new StringCollection();

            // Process QC taxform 
            tpProc.ProcessForNetfile();

            // Start printing
            forms.Add(A.Q.M(49110));

            bool bShowR9 = tpProc.RequireSA && tpProc.RequireSD &&
                tpProc.RequireSI && tpProc.RequireSJ && tpProc.RequireSR && tpProc.RequireSH &&
                tpProc.RequireSO;
            // bShowR12 to bShowR14 each OR together a group of schedule flags. R12 and R13 add
            // their forms and also choose the engine value written below; R14 only decides whether
            // its form is added.
            bool bShowR12 = tpProc.RequireSA || tpProc.RequireSB || tpProc.RequireSC ||
                tpProc.RequireSD;
            bool bShowR13 = tpProc.RequireSF_A || tpProc.RequireSG || tpProc.RequireSI ||
                tpProc.RequireSL || tpProc.RequireSJ || tpProc.RequireSR ||
                tpProc.RequireSS;
            bool bShowR14 = tpProc.RequireSE || tpProc.RequireSH || tpProc.RequireSK ||
                tpProc.RequireSM || tpProc.RequireSN || tpProc.RequireSO ||
                tpProc.RequireSP || tpProc.RequireSQ || tpProc.RequireST ||
                tpProc.RequireSV;
            // True when Nzero accepts the value GetValue returns for this key pair. The first key
            // is the same string that registry entry 67 is built with. The same test is repeated
            // further down to add that form itself, so a passing test adds two different entries.
            bool bShowTP1129 = Nzero(GetValue(A.Q.M(49119), A.Q.M(49138)));

            if (bShowR12)
                forms.Add(A.Q.M(49151));

            if (bShowR13)
                forms.Add(A.Q.M(49166));

            if (bShowR14)
                forms.Add(A.Q.M(49181));

            if (bShowTP1129)
                forms.Add(A.Q.M(49196));


            // Exactly one of the four branches runs, so each call writes this field once. R12
            // alone gives the first value, R13 alone the second, both give the third, and neither
            // gives string.Empty. For example, RequireSB true with every flag in the R13 group
            // false takes the first branch.
            if (bShowR12 && !bShowR13)
                taxEngine.SetData(A.Q.M(49211), A.Q.M(49232), A.Q.M(4289));
            else if (!bShowR12 && bShowR13)
                taxEngine.SetData(A.Q.M(49211), A.Q.M(49232), A.Q.M(4318));
            else if (bShowR12 && bShowR13)
                taxEngine.SetData(A.Q.M(49211), A.Q.M(49232), A.Q.M(4340));
            else
                taxEngine.SetData(A.Q.M(49211), A.Q.M(49232), string.Empty);

            // Add keying summary
            int idxTP128 = 1;
            // Called once, before the loop hands out slots from 0 upward. TP80Processor gets the
            // matching call before its own loop.
            TP128Processor.ClearKeyingSummaryData();
            // Walks T776COUNT processor indexes, a count owned by TaxFormT776Processor. An index
            // with no processor, or with a processor that is not a TP128Processor, gives null from
            // the as cast and is skipped.
            for (int i = 0; i < TaxFormT776Processor.T776COUNT; i++)
            {
                TP128Processor tp128 = taxEngine.GetProcessor(A.Q.M(49245), i) as TP128Processor;

                // process will fail on forms not used. This is okay to ignore in this case.
                if (tp128 != null)
                {
                    // add form to print list if the form has SFD records
                    if (tp128.HasSFDRecords)
                    {
                        // Slots follow the order of use, not the processor index. If only
                        // processors 0 and 2 have SFD records, they get slots 0 and 1. kForms then
                        // gets names numbered 1 and 2, while rsForms gets names numbered i + 1,
                        // that is 1 and 3.
                        tp128.SetKeyingSummaryData(idxTP128 - 1);
                        kForms.Add(A.Q.M(49256) + idxTP128 + A.Q.M(3919));
                        rsForms.Add(A.Q.M(49267) + (i + 1) + A.Q.M(3919));
                        idxTP128++;
                    }
                }
            }

            // Numbering restarts at 1 for TP80, with the same name prefix and suffix as for TP128.
            // A TP80 keying name therefore matches a TP128 one whenever both lists reach the same
            // number.
            int idxTP80 = 1;
            TP80Processor.ClearKeyingSummaryData();
            for (int i = 0; i < 18; i++)
            {
                // The eighteen indexes fall into three bands of six, each with its own prefix: 0
                // to 5 keep the first, 6 to 11 take the middle one, and 12 to 17 take the last.
                // The i >= 12 test has to come first, because 12 to 17 also satisfy i >= 6.
                string prefix = A.Q.M(49280);
                if (i >= 12)
                {
                    prefix = A.Q.M(49291);
                }
                else if (i >= 6)
                {
                    prefix = A.Q.M(49304);
                }

                // Uses the same processor key as the later loop over indexes 18 to 23, so this
                // loop covers only the first eighteen processors under that key.
                TP80Processor tp80 = taxEngine.GetProcessor(A.Q.M(4042), i) as TP80Processor;
                if (tp80 != null)
                {
                    // add form to print list if the form has SFD records
                    if (tp80.HasSFDRecords)
                    {
                        tp80.SetKeyingSummaryData(idxTP80 - 1);
                        string printForm = A.Q.M(49256) + idxTP80 + A.Q.M(3919);
                        // Skips a name already present. When one TP128 and one TP80 processor both
                        // have records, both build the name numbered 1 and kForms holds it once.
                        // The slot assignment above still happens for both processors.
                        if (!kForms.Contains(printForm))
                        {
                            kForms.Add(printForm);
                        }

                        // Not checked for duplicates, because the prefix and i % 6 + 1 together
                        // differ for every i. Index 7 gives the middle prefix with 2, and index 13
                        // gives the last prefix with 2.
                        rsForms.Add(prefix + (i % 6 + 1) + A.Q.M(3919));
                        idxTP80++;
                    }
                }
            }

            // Add summary forms
            if (tpProc.RequireTP1029_LR(0))
                forms.Add(A.Q.M(49317));

            // Both TP1029 LR checks are made again further down, where a true result adds a
            // second, different entry. Here the two summary entries go ahead of the keying forms.
            if (tpProc.RequireTP1029_LR(1))
                forms.Add(A.Q.M(49334));

            // Keying-summary names land here, after the LR summary entries and before the
            // per-index forms of the next two loops.
            foreach (string kForm in kForms)
                forms.Add(kForm);


            // Six processors under their own key, indexes 0 to 5. A processor is listed only when
            // it exists and ShouldPrint is true, and its name carries the number i + 1.
            for (int i = 0; i < 6; ++i)
            {
                TaxFormProcessor tp80 = taxEngine.GetProcessor(A.Q.M(4012), i);
                if (tp80 != null)
                {
                    if (tp80.ShouldPrint)
                        forms.Add(A.Q.M(4027) + System.Convert.ToString(i + 1) + A.Q.M(3919));
                }
            }

            


            for (int i = 0; i < 6; ++i)
            {
                // Indexes 18 to 23 under the TP80 key, each named by i + 1, so processor 20 yields
                // the name numbered 3. The registry builds its last typed group of six entries
                // with these same numbers, 18 to 23.
                TaxFormProcessor tp80 = taxEngine.GetProcessor(A.Q.M(4042), 18 + i);
                if (tp80 != null)
                {
                    if (tp80.ShouldPrint)
                        forms.Add(A.Q.M(4089) + System.Convert.ToString(i + 1) + A.Q.M(3919));
                }
            }

            // Added unconditionally at this point, ahead of all schedule forms. It is registry
            // entry 0, the one built with QW.
            forms.Add(A.Q.M(49351));

            // From here on each schedule follows one pattern: when its Require flag is true its
            // form is added, otherwise ExcludeTable is called for its tables. Calling
            // GetPrintForms therefore changes the engine's excluded tables as a side effect. A
            // required schedule makes no ExcludeTable call.
            if (tpProc.RequireSA)
            {
                forms.Add(A.Q.M(49360));
            }
            else
            {
                // Schedule A excludes four tables and schedule C three; the other schedules with
                // an else branch exclude one each.
                taxEngine.ExcludeTable(A.Q.M(49365));
                taxEngine.ExcludeTable(A.Q.M(49378));
                taxEngine.ExcludeTable(A.Q.M(49391));
                taxEngine.ExcludeTable(A.Q.M(49404));
            }
            if (tpProc.RequireSB)
            {
                forms.Add(A.Q.M(49417));
            }
            else
            {
                taxEngine.ExcludeTable(A.Q.M(49422));
            }
            if (tpProc.RequireSC)
            {
                forms.Add(A.Q.M(49431));
            }
            else
            {
                taxEngine.ExcludeTable(A.Q.M(49436));
                taxEngine.ExcludeTable(A.Q.M(49445));
                taxEngine.ExcludeTable(A.Q.M(49462));
            }

            if (tpProc.RequireSD)
            {
                forms.Add(A.Q.M(49481));
            }
            else
            {
                taxEngine.ExcludeTable(A.Q.M(49486));
            }
            if (tpProc.RequireSE)
            {
                forms.Add(A.Q.M(49497));

                // The attachment check runs only inside the required branch, so RequireSE_att is
                // not read when RequireSE is false. RequireSIAtt and RequireSOAtt are handled the
                // same way.
                if (tpProc.RequireSE_att)
                    forms.Add(A.Q.M(49502));
            }
            else
            {
                taxEngine.ExcludeTable(A.Q.M(49515));
            }
            if (tpProc.RequireSF)
            {
                forms.Add(A.Q.M(49524));
            }
            else
            {
                taxEngine.ExcludeTable(A.Q.M(49529));
            }
            if (tpProc.RequireSG)
            {
                forms.Add(A.Q.M(49538));
            }
            else
            {
                taxEngine.ExcludeTable(A.Q.M(49543));
            }
            if (tpProc.RequireSH)
            {
                forms.Add(A.Q.M(49552));
            }
            else
            {
                taxEngine.ExcludeTable(A.Q.M(49557));
            }
            if (tpProc.RequireSI)
            {
                forms.Add(A.Q.M(49566));
                if (tpProc.RequireSIAtt)
                {
                    forms.Add(A.Q.M(49571));
                }
            }
            else
            {
                taxEngine.ExcludeTable(A.Q.M(49582));
            }
            if (tpProc.RequireSJ)
            {
                forms.Add(A.Q.M(49591));
            }
            else
            {
                taxEngine.ExcludeTable(A.Q.M(49596));
            }
            if (tpProc.RequireSK)
            {
                forms.Add(A.Q.M(49605));
            }
            else
            {
                taxEngine.ExcludeTable(A.Q.M(49610));
            }
            if (tpProc.RequireSL)
            {
                forms.Add(A.Q.M(49619));
            }
            else
            {
                taxEngine.ExcludeTable(A.Q.M(49624));
            }

            if (tpProc.RequireSM)
            {
                forms.Add(A.Q.M(49633));
            }
            else
            {
                taxEngine.ExcludeTable(A.Q.M(49638));
            }

            if (tpProc.RequireSN)
            {
                forms.Add(A.Q.M(49647));
            }
            else
            {
                taxEngine.ExcludeTable(A.Q.M(49652));
            }
            if (tpProc.RequireSO)
            {
                forms.Add(A.Q.M(49661));
                if (tpProc.RequireSOAtt)
                {
                    forms.Add(A.Q.M(49666));
                }
            }
            else
            {
                taxEngine.ExcludeTable(A.Q.M(49677));
            }
            if (tpProc.RequireSP)
            {
                forms.Add(A.Q.M(49686));
            }
            else
            {
                taxEngine.ExcludeTable(A.Q.M(49691));
            }
            if (tpProc.RequireSQ)
            {
                forms.Add(A.Q.M(49700));
            }
            else
            {
                taxEngine.ExcludeTable(A.Q.M(49705));
            }

            if (tpProc.RequireSR)
            {
                forms.Add(A.Q.M(49714));
            }
            else
            {
                taxEngine.ExcludeTable(A.Q.M(49719));
            }
            if (tpProc.RequireSS)
            {
                forms.Add(A.Q.M(49728));
            }
            else
            {
                taxEngine.ExcludeTable(A.Q.M(49733));
            }
            if (tpProc.RequireST)
            {
                forms.Add(A.Q.M(49742));
            }
            else
            {
                taxEngine.ExcludeTable(A.Q.M(49747));
            }
            if (tpProc.RequireSV)
            {
                forms.Add(A.Q.M(49756));
            }
            else
            {
                taxEngine.ExcludeTable(A.Q.M(49761));
            }
            // RequireLE35 and most of the later checks have no else branch, so a false flag only
            // leaves the form out and excludes no table.
            if (tpProc.RequireLE35)
            {
                forms.Add(A.Q.M(49770));
            }

            if (tpProc.RequiredLM)
            {
                forms.Add(A.Q.M(49779));
            }
            else
            {
                taxEngine.ExcludeTable(A.Q.M(49784));
            }

            if (tpProc.RequireLM53)
            {
                forms.Add(A.Q.M(49797));
            }

            if (tpProc.RequireTP1029_8_36)
            {
                forms.Add(A.Q.M(49806));
            }

            if (tpProc.RequireTP1029_8_66_2)
            {
                forms.Add(A.Q.M(49829));
            }


            // TP1129
            if (tpProc.RequireTP1129)
            {
                forms.Add(A.Q.M(49856));
            }

            // TP350_1
            if (tpProc.RequireTP350_1)
            {
                forms.Add(A.Q.M(49869));
            }

            // TP232_1
            if (tpProc.RequireTP232_1)
            {
                forms.Add(A.Q.M(49884));
            }

            // TP75_2
            if (tpProc.RequireTP75_2)
            {
                forms.Add(A.Q.M(49899));
            }

            // TP59(0)
            if (tpProc.RequireTP59(0))
            {
                // Each TP59 index adds two entries: index 0 adds the entries built with BW and ZW
                // at index 0, and index 1 adds those at index 1.
                forms.Add(A.Q.M(49912));
                forms.Add(A.Q.M(49927));
            }

            // TP59(1)
            if (tpProc.RequireTP59(1))
            {
                forms.Add(A.Q.M(49946));
                forms.Add(A.Q.M(49961));
            }

            // TP772
            if (tpProc.RequireTP772)
            {
                forms.Add(A.Q.M(49980));
            }

            // TP726_7
            if (tpProc.RequireTP726_7)
            {
                forms.Add(A.Q.M(49991));
            }

            // TP776_1_ND
            if (tpProc.RequireTP776_1_ND)
            {
                forms.Add(A.Q.M(50006));
            }

            // TPC1029_78
            if (tpProc.RequireTP78)
            {
                forms.Add(A.Q.M(50027));
            }

            // TP965_32
            if (tpProc.RequireTP965_32)
            {
                forms.Add(A.Q.M(50036));
            }

            // TP965_55
            if (tpProc.RequireTP965_55)
            {
                forms.Add(A.Q.M(50053));
            }

            // TP752_0_0_6
            if (tpProc.RequireTP752_0_0_6)
            {
                forms.Add(A.Q.M(50070));
            }

            // LR and LR1 checks alternate by index, giving the order LR(0), LR1(0), LR(1), LR1(1).
            // In the registry, the entries for index 1 are the ones built with 10 instead of 0 as
            // their index argument.
            if (tpProc.RequireTP1029_LR(0))
            {
                forms.Add(A.Q.M(50093));
            }

            if (tpProc.RequireTP1029_LR1(0))
            {
                forms.Add(A.Q.M(50118));
            }

            if (tpProc.RequireTP1029_LR(1))
            {
                forms.Add(A.Q.M(50145));
            }

            if (tpProc.RequireTP1029_LR1(1))
            {
                forms.Add(A.Q.M(50170));
            }

            // Same test as bShowTP1129. When it passes, registry entry 67 is added here, in
            // addition to the entry added earlier because bShowTP1129 was true.
            if (Nzero(GetValue(A.Q.M(49119), A.Q.M(49138))))
            {
                forms.Add(A.Q.M(49119));
            }

            // Indexes 0 to 2 line up with the three registry entries built with LW. The TP348
            // checks below do the same with the three KW entries.
            if (tpProc.RequireTPZ1029MD5(0))
            {
                forms.Add(A.Q.M(50197));
            }

            if (tpProc.RequireTPZ1029MD5(1))
            {
                forms.Add(A.Q.M(50228));
            }

            if (tpProc.RequireTPZ1029MD5(2))
            {
                forms.Add(A.Q.M(50259));
            }

            // VD358
            if (tpProc.RequireVD358)
            {
                forms.Add(A.Q.M(50290));
            }

            // TP348_0
            if (tpProc.RequireTP348(0))
            {
                forms.Add(A.Q.M(50301));
            }

            // TP348_1
            if (tpProc.RequireTP348(1))
            {
                forms.Add(A.Q.M(50318));
            }

            // TP348_2
            if (tpProc.RequireTP348(2))
            {
                forms.Add(A.Q.M(50335));
            }

            // TP776_42
            if (tpProc.RequireTP776_42)
            {
                forms.Add(A.Q.M(50352));
            }

            // Per-processor names from the TP128 and TP80 loops always end the list, in the order
            // in which they were found.
            foreach (string rsForm in rsForms)
                forms.Add(rsForm);

            // forms itself is not checked for duplicates; only kForms was checked while it was
            // being filled.
            return forms;
        }

        /// <summary>
        /// creates array of form names to print for printbriefly screen
        /// </summary>
        /// <returns>array of taxprtform objects</returns>
        public override StringCollection GetRecordPrintForms(TaxProcessor processor)
        {

            // Starts from GetPrintForms, so every side effect of that call happens here too:
            // ProcessForNetfile, the engine write, the ExcludeTable calls and the keying-summary
            // slots. The same QuebecTaxProcessor precondition applies.
            StringCollection forms = GetPrintForms(processor);

            // Ten tests joined by ||, evaluated left to right and stopping at the first that
            // passes. Nine of them use one form key and one uses a second key; that same pair is
            // tested on its own below.
            if (Nzero(GetValue(A.Q.M(50369), A.Q.M(50380))) ||
                Nzero(GetValue(A.Q.M(50369), A.Q.M(50393))) ||
                Nzero(GetValue(A.Q.M(50369), A.Q.M(50406))) ||
                Nzero(GetValue(A.Q.M(50369), A.Q.M(50393))) ||
                Nzero(GetValue(A.Q.M(50369), A.Q.M(50419))) ||
                Nzero(GetValue(A.Q.M(50432), A.Q.M(50441))) ||
                Nzero(GetValue(A.Q.M(50369), A.Q.M(50456))) ||
                Nzero(GetValue(A.Q.M(50369), A.Q.M(50471))) ||
                Nzero(GetValue(A.Q.M(50369), A.Q.M(50486))) ||
                Nzero(GetValue(A.Q.M(50369), A.Q.M(50501))))
            {
                // Appended after everything GetPrintForms produced, including the per-processor
                // names, so these extras always come last.
                forms.Add(A.Q.M(50516));
            }
            // Whenever this test passes, the combined condition above passes too, so both that
            // entry and this one are added.
            if (Nzero(GetValue(A.Q.M(50432), A.Q.M(50441))))
            {
                forms.Add(A.Q.M(50521));
            }
            if (Nzero(GetValue(A.Q.M(50432), A.Q.M(50542))))
            {
                forms.Add(A.Q.M(50557));
            }
            if (Nzero(GetValue(A.Q.M(50432), A.Q.M(50570))))
            {
                forms.Add(A.Q.M(50585));
            }

            return forms;
        }


        /// <summary>
        /// Replaces the old form set with the new form set in the supplied ZenleRexForms.
        /// </summary>
        /// <param name="forms">School district forms.</param>
        public override void ReplaceFedForms(ZenleRexForms forms)
        {
            // Replace form FED1116 with specific state forms.
            ZenleRexForm project = forms.FindForm(A.Q.M(1711));
            // A null result skips the replacement. Each of the three lookups is handled on its
            // own, so any subset of the three forms may be rewritten.
            if (project != null)
            {
                // Assigns a new two-element array to TaxForms instead of adding to the old one, so
                // the form's previous list is replaced. The other two replacements work the same
                // way, with one name and with two names.
                project.TaxForms = new string[2] { A.Q.M(50606), A.Q.M(50649) };
            }

            // Replace form FEDS32 with specific state forms.
            project = forms.FindForm(A.Q.M(2366));
            if (project != null)
            {
                project.TaxForms = new string[1] { A.Q.M(50692) };
            }

            // Replace form FED AMT with specific state forms
            project = forms.FindForm(A.Q.M(1600));
            if (project != null)
            {
                project.TaxForms = new string[2] { A.Q.M(50731), A.Q.M(50776) };
            }
        }
    }
}
