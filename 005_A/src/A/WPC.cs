/*
 * Keeps one shared, static table of text entries keyed by YPC values, and serves lookups from it.
 * The first call to Text, Help or Definition that finds the table empty calls Build, which runs
 * Init. Init appends one Item per Add call, in source order. Each lookup scans the list from the
 * start and returns the first entry whose key matches. The static Details flag, shared by every
 * caller in the process, decides which of an entry's stored strings is returned. The Text
 * overloads that take extra values fill them into the looked-up text, and Round is a standalone
 * string helper that uses none of the table.
 */
namespace A {
    using System;
    using System.Collections;

    /// <summary>
    /// Default help and prompt texts
    /// </summary>
    public class WPC
    {
        /// <summary>
        /// C'tor
        /// </summary>
        public WPC() {        
        
        }

        /// <summary>
        /// Array of all help and prompt texts
        /// </summary>
        private static System.Collections.ArrayList m_ar = new System.Collections.ArrayList();

        /// <summary>
        /// Are the detailed descriptions used
        /// </summary>
        private static bool m_bDetails = false;
        #region private methods
        /// <summary>
        /// Add a record to the static array
        /// Implementation detail
        /// </summary>
        /// <param name="tpk">Key</param>
        /// <param name="strDef">Definition string</param>
        /// <param name="strDet">Detailed description</param>
        private static void Add(YPC tpk, string strDef, string strDet) {
            // The three-argument form stores the second argument as the entry's Definition and the
            // third as its Definition_UK. Its Detail and Detail_UK are left empty, so Definition
            // returns "" for such entries whatever Details is set to.
            WPC.m_ar.Add(new WPC.Item(tpk, strDef, strDet));
        }

        /// <summary>
        /// Add a record to the static array
        /// Implementation detail
        /// </summary>
        /// <param name="tpk">Key</param>
        /// <param name="strDef">Definition string</param>
        /// <param name="strDet">Detailed description</param>
        /// <param name="strDef_UK">Definition string</param>
        /// <param name="strDet_UK">Detailed description</param>
        private static void Add(YPC tpk, string strDef, string strDet, string strDef_UK, string  strDet_UK) {
            // The five-argument form also fills Detail and Detail_UK. Item's constructor puts
            // strDet_UK into Detail and strDef_UK into Detail_UK, so Definition returns strDet_UK
            // when Details is on and strDef_UK when it is off. ArrayList.Add returns the index of
            // the new entry, which is kept in i.
            int i = WPC.m_ar.Add(new WPC.Item(tpk, strDef, strDet, strDef_UK, strDet_UK));
        }
        #endregion

        /// <summary>
        /// Build implementation
        /// </summary>
        public static void Build() {
            // Build does not clear m_ar before it calls Init, so each further call appends a
            // second full set of entries. Lookups stop at the first match, so the entries from the
            // first run still win. The lazy checks in Text and Definition only call Build while
            // the list is empty.
            WPC.Init();
        }

        /// <summary>
        /// Public property to set the Details mode
        /// </summary>
        public static bool Details {
            // Reads the process-wide flag. It starts false, so until a caller sets it, Text
            // returns each entry's second Add argument and Definition returns Detail_UK.
            get { return m_bDetails; }
            // Setting the flag takes effect on the next lookup by any caller, because the entries
            // store every variant and the choice is made at lookup time.
            set { m_bDetails = value; }
        }

        #region Rounding functions
        /// <summary>
        /// Cuts the string form of a value to two digits after the separator
        /// </summary>
        /// <param name="x">double value to round</param>
        /// <returns>string representation of the rounded double</returns>
        public static string Round(double x) {
            // Convert.ToString(double) formats with the current culture, so the text it produces,
            // and therefore where the marker below is found, depends on the thread's culture
            // settings.
            string s = System.Convert.ToString(x);
            // pos is the index of the first occurrence of the marker string from DER.Z(7804), or
            // -1 when the formatted value does not contain it. Whole numbers, for instance, may
            // format without it.
            int pos = s.IndexOf(DER.Z(7804));
            // The cut is only made when the string runs on past index pos + 2. For example, with
            // the marker at index 1 in a six-character string, pos + 3 = 4 < 6, so the first four
            // characters are kept. With a four-character string, 4 < 4 is false and the whole
            // string comes back unchanged.
            if (pos >= 0 && pos + 3 < s.Length) {
                // Substring(0, pos + 3) keeps the marker plus the two characters after it, for a
                // one-character marker. The extra characters are dropped without rounding up, so
                // the last digit kept is never increased.
                return s.Substring(0, pos + 3);
            }
            else return s;
        }
        #endregion

        /// <summary>
        /// Return a definition
        /// </summary>
        /// <param name="tpk"></param>
        /// <returns></returns>
        public static string Definition(YPC tpk) {
            // The table is built on first use: an empty list means Init has not run yet. Callers
            // therefore need no setup call, but an explicit Build before this point also works.
            if (WPC.m_ar.Count == 0)
                Build();

            // The search is a linear scan in insertion order, so its cost grows with the number of
            // entries, and the first entry added for a key is the one returned.
            IEnumerator ie = WPC.m_ar.GetEnumerator();
            while (ie.MoveNext()) { 
                // The cast with "as" yields null for anything that is not an Item, and the null
                // check skips such objects instead of throwing. Add only ever stores Item objects.
                WPC.Item i = ie.Current as WPC.Item;
                if (i != null) {
                    // Keys are compared with ==, so the match is on the exact YPC value. Two
                    // different keys that were given the same strings in Init still have separate
                    // entries.
                    if(i.Key == tpk) { 
                        // With Details on, the entry's Detail is returned. For five-argument
                        // entries this is the fifth Add argument; for three-argument entries it is
                        // "".
                        if(WPC.m_bDetails) {
                            return i.Detail;
                        }
                        else
                            return i.Detail_UK;
                    }
                }
            }
            // An unknown key gives the empty string here, unlike Text, which builds a visible
            // not-found text. Callers cannot tell an unknown key from a three-argument entry,
            // whose Detail fields are also "".
            return ""; //not found
        }
        /// <summary>
        /// Returns the Help text
        /// </summary>
        /// <param name="tpk">YPC (key)</param>
        /// <returns>string</returns>
        public static string Help(YPC tpk) {
            // Help is only an alias for Text, so it follows the same lazy build, the same Details
            // switch and the same not-found result.
            return WPC.Text(tpk);
        }

        /// <summary>
        /// Get Text
        /// </summary>
        /// <param name="tpk">YPC (key)</param>
        /// <returns>string</returns>
        public static string Text(YPC tpk) {
            // This is the same lazy-initialisation check as in Definition. Whichever lookup runs
            // first triggers the single build.
            if (WPC.m_ar.Count == 0)
                Build();

            // The scan stops at the first Item with the requested key. If no Item matches, it runs
            // to the end of the list.
            IEnumerator ie = WPC.m_ar.GetEnumerator();
            while (ie.MoveNext()) { 
                WPC.Item i = ie.Current as WPC.Item;
                if (i != null) {
                // Once a key matches, the method returns; later entries with the same key are
                // never reached.
                if(i.Key == tpk) { 
                    // With Details on, Text returns Definition_UK, which the Item constructors
                    // fill from the third Add argument. With Details off it returns Definition,
                    // the second Add argument. Details therefore switches Text between the two
                    // leading strings of every entry.
                    if(WPC.m_bDetails) {
                        return i.Definition_UK;
                    }
                    else
                        return i.Definition;
                    }
                }
            }
            // For an unknown key, the result is a fixed prefix joined to the string form of the
            // YPC value, so the missing key shows up in the output instead of an empty text.
            return DER.Z(945609) + tpk; //not found
        }

        /// <summary>
        /// Get Text with values filled into its placeholders
        /// </summary>
        /// <param name="tpk">YPC (key)</param>
        /// <param name="fmt">string format</param>
        /// <returns>string</returns>
        public static string Text(YPC tpk, string fmt) {
            // The looked-up text is used as a composite format string, and fmt fills placeholder
            // {0}. If the text holds a placeholder with a higher index, String.Format throws
            // FormatException. A text without placeholders, including the not-found text, is
            // returned unchanged.
            return String.Format(WPC.Text(tpk), fmt);
        }
        /// <summary>
        /// This two-value form fills placeholders {0} and {1} with fmt and fmt2. A text that refers
        /// to {2} or higher throws FormatException, and a text that uses fewer placeholders simply
        /// ignores the unused values.
        /// </summary>
        public static string Text(YPC tpk, string fmt, string fmt2) {
            return String.Format(WPC.Text(tpk), fmt, fmt2);
        }
        /// <summary>
        /// This three-value form fills {0}, {1} and {2}. Braces in a stored text that are not
        /// placeholders have to be doubled, or String.Format rejects the text in every one of these
        /// overloads.
        /// </summary>
        public static string Text(YPC tpk, string fmt, string fmt2, string fmt3) {
            return String.Format(WPC.Text(tpk), fmt, fmt2, fmt3);
        }

        /// <summary>
        /// Init the static array of labels/texts
        /// </summary>
        public static void Init() {
            // Init only appends and never checks for existing keys. The order of these calls
            // decides which entry a lookup finds first if a key is ever added twice. Calling Init
            // directly on a built table duplicates every entry.
            WPC.Add(YPC.K, DER.Z(945648), DER.Z(945677));
            // RMR.B is read and joined into both texts once, while the table is built. A later
            // change to RMR.B does not alter the stored strings, because they are not rebuilt
            // while the list is non-empty.
            WPC.Add(YPC.Z, DER.Z(945716) + RMR.B + DER.Z(945819), DER.Z(945892) + RMR.B);
            WPC.Add(YPC.B, DER.Z(946104) + RMR.B + DER.Z(946191), DER.Z(946270) + RMR.B);
            WPC.Add(YPC.Q, DER.Z(946474), DER.Z(946918));
            WPC.Add(YPC.C, DER.Z(947454), DER.Z(947698));
            WPC.Add(YPC.R, DER.Z(948004), DER.Z(948338));
            WPC.Add(YPC.D, DER.Z(948672), DER.Z(948789));
            WPC.Add(YPC.O, DER.Z(948949), DER.Z(949050));
            WPC.Add(YPC.W, DER.Z(949258), DER.Z(949422));
            WPC.Add(YPC.M, DER.Z(949616), DER.Z(949830));
            WPC.Add(YPC.A, DER.Z(950118), DER.Z(950282));
            WPC.Add(YPC.S, DER.Z(950470), DER.Z(950634));
            WPC.Add(YPC.N, DER.Z(950820), DER.Z(951004));
            WPC.Add(YPC.L, DER.Z(951194), DER.Z(951366));
            WPC.Add(YPC.U, DER.Z(951542), DER.Z(951722));
            WPC.Add(YPC.V, DER.Z(951882), DER.Z(952020));
            WPC.Add(YPC.XK, DER.Z(952152), DER.Z(952364));
            WPC.Add(YPC.KK, DER.Z(952604), DER.Z(952776));
            WPC.Add(YPC.ZK, DER.Z(952954), DER.Z(953108));
            WPC.Add(YPC.BK, DER.Z(953272), DER.Z(953432));
            WPC.Add(YPC.QK, DER.Z(953626), DER.Z(953840));
            WPC.Add(YPC.CK, DER.Z(954100), DER.Z(954234));
            WPC.Add(YPC.TY, DER.Z(954394), DER.Z(954856));
            WPC.Add(YPC.PY, DER.Z(955460), DER.Z(955646));
            WPC.Add(YPC.NY, DER.Z(955880), DER.Z(956360));
            WPC.Add(YPC.LY, DER.Z(956986), DER.Z(957542));
            WPC.Add(YPC.RK, DER.Z(958308), DER.Z(958423));
            WPC.Add(YPC.DK, DER.Z(958575), DER.Z(958692));
            WPC.Add(YPC.FK, DER.Z(958850), DER.Z(959124));
            WPC.Add(YPC.YK, DER.Z(959450), DER.Z(959612));
            WPC.Add(YPC.WK, DER.Z(959842), DER.Z(960050));
            WPC.Add(YPC.GK, DER.Z(960332), DER.Z(960459));
            WPC.Add(YPC.MK, DER.Z(960643), DER.Z(960801));
            WPC.Add(YPC.EK, DER.Z(961005), DER.Z(961072));
            WPC.Add(YPC.AK, DER.Z(961147), DER.Z(961293));
            WPC.Add(YPC.HK, DER.Z(961455), DER.Z(961568));
            WPC.Add(YPC.IK, DER.Z(961683), DER.Z(961975));
            WPC.Add(YPC.TK, DER.Z(962327), DER.Z(962629));
            WPC.Add(YPC.PK, DER.Z(963003), DER.Z(963112));
            WPC.Add(YPC.NK, DER.Z(963272), DER.Z(963454));
            WPC.Add(YPC.JK, DER.Z(963688), DER.Z(964140));
            WPC.Add(YPC.UK, DER.Z(964646), DER.Z(964848));
            WPC.Add(YPC.VK, DER.Z(965024), DER.Z(965182));
            WPC.Add(YPC.XZ, DER.Z(965392), DER.Z(965503));
            WPC.Add(YPC.KZ, DER.Z(965759), DER.Z(965886));
            WPC.Add(YPC.BZ, DER.Z(966146), DER.Z(966253));
            WPC.Add(YPC.QZ, DER.Z(966403), DER.Z(966490));
            WPC.Add(YPC.CZ, DER.Z(966617), DER.Z(966664));
            WPC.Add(YPC.RZ, DER.Z(966719), DER.Z(966810));
            WPC.Add(YPC.DZ, DER.Z(966909), DER.Z(967055));
            WPC.Add(YPC.FZ, DER.Z(967215), DER.Z(967347));
            WPC.Add(YPC.YZ, DER.Z(967493), DER.Z(967633));
            WPC.Add(YPC.HD, DER.Z(967815), DER.Z(967934));
            WPC.Add(YPC.OZ, DER.Z(968098), DER.Z(968296));
            WPC.Add(YPC.WZ, DER.Z(968512), DER.Z(968595));
            WPC.Add(YPC.GZ, DER.Z(968688), DER.Z(968733));
            WPC.Add(YPC.MZ, DER.Z(968780), DER.Z(968891));
            WPC.Add(YPC.EZ, DER.Z(969018), DER.Z(969051));
            WPC.Add(YPC.AZ, DER.Z(969100), DER.Z(969260));
            WPC.Add(YPC.SY, DER.Z(969438), DER.Z(969654));
            WPC.Add(YPC.IY, DER.Z(969918), DER.Z(970138));
            WPC.Add(YPC.HZ, DER.Z(970376), DER.Z(970544));
            WPC.Add(YPC.SZ, DER.Z(970780), DER.Z(970845));
            WPC.Add(YPC.IZ, DER.Z(970918), DER.Z(970997));
            WPC.Add(YPC.TZ, DER.Z(971078), DER.Z(971226));
            WPC.Add(YPC.PZ, DER.Z(971458), DER.Z(971590));
            WPC.Add(YPC.NZ, DER.Z(971764), DER.Z(971940));
            WPC.Add(YPC.LZ, DER.Z(972106), DER.Z(972304));
            WPC.Add(YPC.JZ, DER.Z(972540), DER.Z(972714));
            WPC.Add(YPC.UZ, DER.Z(972936), DER.Z(973186));
            WPC.Add(YPC.VZ, DER.Z(973494), DER.Z(973868));
            WPC.Add(YPC.XB, DER.Z(974256), DER.Z(974383));
            WPC.Add(YPC.KB, DER.Z(974643), DER.Z(974738));
            WPC.Add(YPC.CB, DER.Z(974853), DER.Z(974944));
            WPC.Add(YPC.ZB, DER.Z(975055), DER.Z(975199));
            WPC.Add(YPC.BB, DER.Z(975393), DER.Z(975601));
            WPC.Add(YPC.QB, DER.Z(975803), DER.Z(976007));
            WPC.Add(YPC.AD, DER.Z(976205), DER.Z(976272));
            // Here RMR.B is appended to the end of both texts. Like every concatenated entry, its
            // value is frozen at build time.
            WPC.Add(YPC.RB, DER.Z(976375) + RMR.B, DER.Z(976541) + RMR.B);
            WPC.Add(YPC.DB, DER.Z(976737), DER.Z(976869));
            WPC.Add(YPC.FB, DER.Z(977025), DER.Z(977189));
            WPC.Add(YPC.EB, DER.Z(977381), DER.Z(977442));
            WPC.Add(YPC.HB, DER.Z(977499), DER.Z(977552));
            WPC.Add(YPC.SB, DER.Z(977603), DER.Z(977811));
            WPC.Add(YPC.IB, DER.Z(978059), DER.Z(978297));
            WPC.Add(YPC.YB, DER.Z(978575), DER.Z(978799));
            WPC.Add(YPC.OB, DER.Z(979065), DER.Z(979263));
            WPC.Add(YPC.WB, DER.Z(979503), DER.Z(979803));
            WPC.Add(YPC.GB, DER.Z(980131), DER.Z(980295));
            WPC.Add(YPC.TB, DER.Z(980497), DER.Z(980875));
            WPC.Add(YPC.PB, DER.Z(981295), DER.Z(981571));
            WPC.Add(YPC.JB, DER.Z(981861), DER.Z(982143));
            WPC.Add(YPC.UB, DER.Z(982467), DER.Z(982837));
            WPC.Add(YPC.VB, DER.Z(983317), DER.Z(983853));
            WPC.Add(YPC.XQ, DER.Z(984459), DER.Z(984849));
            WPC.Add(YPC.KQ, DER.Z(985327), DER.Z(985511));
            WPC.Add(YPC.ZQ, DER.Z(985711), DER.Z(986071));
            WPC.Add(YPC.BQ, DER.Z(986531), DER.Z(986851));
            WPC.Add(YPC.QQ, DER.Z(987189), DER.Z(987615));
            WPC.Add(YPC.CQ, DER.Z(988155), DER.Z(988289));
            WPC.Add(YPC.RQ, DER.Z(988485), DER.Z(988619));
            WPC.Add(YPC.DQ, DER.Z(988815), DER.Z(988981));
            WPC.Add(YPC.FQ, DER.Z(989207), DER.Z(989341));
            WPC.Add(YPC.YQ, DER.Z(989537), DER.Z(989735));
            WPC.Add(YPC.OQ, DER.Z(990001), DER.Z(990243));
            // The parentheses make RMR.Z - 1 be worked out as a number before it is joined to the
            // text. The second text ends with the same DER.Z(7804) string that Round searches for.
            WPC.Add(YPC.XO, DER.Z(990519) + (RMR.Z - 1) + DER.Z(990719), DER.Z(990736) + (RMR.Z - 1) + DER.Z(7804));
            WPC.Add(YPC.WQ, DER.Z(991054), DER.Z(991486));
            WPC.Add(YPC.MQ, DER.Z(992004), DER.Z(992334));
            WPC.Add(YPC.GQ, DER.Z(992726), DER.Z(993094));
            WPC.Add(YPC.EQ, DER.Z(993524), DER.Z(993784));
            WPC.Add(YPC.AQ, DER.Z(994112), DER.Z(994586));
            WPC.Add(YPC.RF, DER.Z(995122), DER.Z(995658));
            WPC.Add(YPC.DF, DER.Z(996310), DER.Z(996748));
            WPC.Add(YPC.FF, DER.Z(997244), DER.Z(997570));
            WPC.Add(YPC.HQ, DER.Z(997936), DER.Z(998210));
            WPC.Add(YPC.SQ, DER.Z(998562), DER.Z(998617));
            WPC.Add(YPC.IQ, DER.Z(998714), DER.Z(998912));
            WPC.Add(YPC.TQ, DER.Z(999166), DER.Z(999289));
            WPC.Add(YPC.NQ, DER.Z(999449), DER.Z(999815));
            WPC.Add(YPC.LQ, DER.Z(1000197), DER.Z(1000569));
            WPC.Add(YPC.JQ, DER.Z(1000917), DER.Z(1001042));
            WPC.Add(YPC.UQ, DER.Z(1001220), DER.Z(1001564));
            WPC.Add(YPC.VQ, DER.Z(1002040), DER.Z(1002182));
            WPC.Add(YPC.XC, DER.Z(1002334), DER.Z(1002660));
            WPC.Add(YPC.KC, DER.Z(1003032), DER.Z(1003360));
            WPC.Add(YPC.ZC, DER.Z(1003776), DER.Z(1004104));
            // SD and TD are given the same pair of strings, so both keys return identical texts.
            // Each still has its own Item, so editing one line here changes only that key.
            WPC.Add(YPC.SD, DER.Z(1004518), DER.Z(1004643));
            WPC.Add(YPC.TD, DER.Z(1004518), DER.Z(1004643));
            WPC.Add(YPC.PD, DER.Z(1004777), DER.Z(1004921));
            WPC.Add(YPC.ND, DER.Z(1005149), DER.Z(1005363));
            WPC.Add(YPC.JD, DER.Z(1005655), DER.Z(1005869));
            WPC.Add(YPC.UD, DER.Z(1006161), DER.Z(1006355));
            WPC.Add(YPC.VD, DER.Z(1006593), DER.Z(1006745));
            WPC.Add(YPC.XF, DER.Z(1006923), DER.Z(1007055));
            WPC.Add(YPC.KF, DER.Z(1007201), DER.Z(1007381));
            WPC.Add(YPC.ZF, DER.Z(1007603), DER.Z(1007907));
            WPC.Add(YPC.BF, DER.Z(1008295), DER.Z(1008469));
            WPC.Add(YPC.QF, DER.Z(1008665), DER.Z(1008933));
            WPC.Add(YPC.CC, DER.Z(1009311), DER.Z(1009533));
            WPC.Add(YPC.DC, DER.Z(1009797), DER.Z(1010019));
            WPC.Add(YPC.FC, DER.Z(1010281), DER.Z(1010659));
            WPC.Add(YPC.YC, DER.Z(1011155), DER.Z(1011407));
            WPC.Add(YPC.CF, DER.Z(1011685), DER.Z(1011895));
            WPC.Add(YPC.OC, DER.Z(1012181), DER.Z(1012785));
            WPC.Add(YPC.WC, DER.Z(1013539), DER.Z(1013715));
            WPC.Add(YPC.GC, DER.Z(1013929), DER.Z(1014129));
            WPC.Add(YPC.MC, DER.Z(1014373), DER.Z(1014505));
            WPC.Add(YPC.EC, DER.Z(1014695), DER.Z(1014855));
            WPC.Add(YPC.HC, DER.Z(1015073), DER.Z(1015209));
            WPC.Add(YPC.SC, DER.Z(1015405), DER.Z(1015549));
            WPC.Add(YPC.TC, DER.Z(1015709), DER.Z(1015830));
            WPC.Add(YPC.NC, DER.Z(1015970), DER.Z(1016075));
            WPC.Add(YPC.JC, DER.Z(1016269), DER.Z(1016374));
            WPC.Add(YPC.UC, DER.Z(1016568), DER.Z(1016685));
            WPC.Add(YPC.VC, DER.Z(1016798), DER.Z(1016915));
            WPC.Add(YPC.XR, DER.Z(1017038), DER.Z(1017159));
            WPC.Add(YPC.KR, DER.Z(1017303), DER.Z(1017503));
            WPC.Add(YPC.ZR, DER.Z(1017775), DER.Z(1017963));
            WPC.Add(YPC.BR, DER.Z(1018179), DER.Z(1018397));
            WPC.Add(YPC.QR, DER.Z(1018633), DER.Z(1018883));
            WPC.Add(YPC.CR, DER.Z(1019157), DER.Z(1019307));
            WPC.Add(YPC.DR, DER.Z(1019461), DER.Z(1019627));
            WPC.Add(YPC.FR, DER.Z(1019815), DER.Z(1020025));
            WPC.Add(YPC.YR, DER.Z(1020247), DER.Z(1020503));
            WPC.Add(YPC.OR, DER.Z(1020809), DER.Z(1021029));
            WPC.Add(YPC.WR, DER.Z(1021309), DER.Z(1021521));
            WPC.Add(YPC.GR, DER.Z(1021807), DER.Z(1022023));
            WPC.Add(YPC.MR, DER.Z(1022325), DER.Z(1022513));
            WPC.Add(YPC.ER, DER.Z(1022767), DER.Z(1022959));
            WPC.Add(YPC.AR, DER.Z(1023255), DER.Z(1023447));
            WPC.Add(YPC.HR, DER.Z(1023743), DER.Z(1023939));
            WPC.Add(YPC.IR, DER.Z(1024215), DER.Z(1024411));
            WPC.Add(YPC.NR, DER.Z(1024687), DER.Z(1024907));
            WPC.Add(YPC.JR, DER.Z(1025157), DER.Z(1025319));
            WPC.Add(YPC.UR, DER.Z(1025525), DER.Z(1025757));
            WPC.Add(YPC.VR, DER.Z(1026067), DER.Z(1026447));
            WPC.Add(YPC.XD, DER.Z(1026863), DER.Z(1027027));
            WPC.Add(YPC.KD, DER.Z(1027263), DER.Z(1027455));
            WPC.Add(YPC.ZD, DER.Z(1027705), DER.Z(1027847));
            WPC.Add(YPC.BD, DER.Z(1028009), DER.Z(1028187));
            WPC.Add(YPC.QD, DER.Z(1028397), DER.Z(1028635));
            WPC.Add(YPC.CD, DER.Z(1028923), DER.Z(1029032));
            WPC.Add(YPC.RD, DER.Z(1029176), DER.Z(1029291));
            WPC.Add(YPC.DD, DER.Z(1029418), DER.Z(1029586));
            WPC.Add(YPC.FD, DER.Z(1029834), DER.Z(1030010));
            WPC.Add(YPC.MD, DER.Z(1030202), DER.Z(1030291));
            WPC.Add(YPC.YD, DER.Z(1030400), DER.Z(1030483));
            WPC.Add(YPC.OD, DER.Z(1030586), DER.Z(1030856));
            WPC.Add(YPC.WD, DER.Z(1031098), DER.Z(1031558));
            WPC.Add(YPC.GD, DER.Z(1032056), DER.Z(1032308));
            WPC.Add(YPC.ED, DER.Z(1032506), DER.Z(1032575));
            WPC.Add(YPC.AF, DER.Z(1032652), DER.Z(1032808));
            WPC.Add(YPC.YF, DER.Z(1032980), DER.Z(1033414));
            WPC.Add(YPC.OF, DER.Z(1033916), DER.Z(1034352));
            WPC.Add(YPC.WF, DER.Z(1034838), DER.Z(1034885));
            WPC.Add(YPC.GF, DER.Z(1034952), DER.Z(1035134));
            WPC.Add(YPC.MF, DER.Z(1035402), DER.Z(1035634));
            WPC.Add(YPC.HF, DER.Z(1035878), DER.Z(1036136));
            WPC.Add(YPC.SF, DER.Z(1036504), DER.Z(1036690));
            WPC.Add(YPC.IF, DER.Z(1036958), DER.Z(1037051));
            WPC.Add(YPC.TF, DER.Z(1037148), DER.Z(1037235));
            WPC.Add(YPC.PF, DER.Z(1037332), DER.Z(1037397));
            WPC.Add(YPC.JF, DER.Z(1037484), DER.Z(1037591));
            WPC.Add(YPC.UF, DER.Z(1037704), DER.Z(1037821));
            WPC.Add(YPC.VF, DER.Z(1037953), DER.Z(1038099));
            WPC.Add(YPC.XY, DER.Z(1038259), DER.Z(1038374));
            WPC.Add(YPC.KY, DER.Z(1038485), DER.Z(1038791));
            WPC.Add(YPC.ZY, DER.Z(1039131), DER.Z(1039341));
            WPC.Add(YPC.BY, DER.Z(1039577), DER.Z(1039787));
            WPC.Add(YPC.QY, DER.Z(1040023), DER.Z(1040231));
            WPC.Add(YPC.CY, DER.Z(1040447), DER.Z(1040819));
            WPC.Add(YPC.RY, DER.Z(1041255), DER.Z(1041439));
            WPC.Add(YPC.DY, DER.Z(1041681), DER.Z(1041935));
            WPC.Add(YPC.FY, DER.Z(1042231), DER.Z(1042467));
            WPC.Add(YPC.YY, DER.Z(1042745), DER.Z(1042931));
            WPC.Add(YPC.OY, DER.Z(1043149), DER.Z(1043303));
            WPC.Add(YPC.WY, DER.Z(1043479), DER.Z(1043719));
            WPC.Add(YPC.GY, DER.Z(1044011), DER.Z(1044283));
            WPC.Add(YPC.MY, DER.Z(1044599), DER.Z(1044805));
            WPC.Add(YPC.EY, DER.Z(1045043), DER.Z(1045287));
            WPC.Add(YPC.AY, DER.Z(1045627), DER.Z(1045817));
            WPC.Add(YPC.HY, DER.Z(1046087), DER.Z(1046333));
            WPC.Add(YPC.JY, DER.Z(1046655), DER.Z(1046883));
            WPC.Add(YPC.UY, DER.Z(1047195), DER.Z(1047461));
            WPC.Add(YPC.VY, DER.Z(1047763), DER.Z(1048009));
            WPC.Add(YPC.KO, DER.Z(1048343), DER.Z(1048513));
            WPC.Add(YPC.ZO, DER.Z(1048715), DER.Z(1048991));
            WPC.Add(YPC.DO, DER.Z(1049277), DER.Z(1049533));
            WPC.Add(YPC.ZT, DER.Z(1049817), DER.Z(1050167));
            WPC.Add(YPC.FO, DER.Z(1050585), DER.Z(1050811));
            WPC.Add(YPC.YO, DER.Z(1051085), DER.Z(1051202));
            WPC.Add(YPC.OO, DER.Z(1051315), DER.Z(1051473));
            WPC.Add(YPC.WO, DER.Z(1051679), DER.Z(1051813));
            WPC.Add(YPC.AO, DER.Z(1051961), DER.Z(1052060));
            WPC.Add(YPC.GO, DER.Z(1052181), DER.Z(1052345));
            WPC.Add(YPC.MO, DER.Z(1052527), DER.Z(1052695));
            WPC.Add(YPC.EO, DER.Z(1052897), DER.Z(1053004));
            WPC.Add(YPC.HO, DER.Z(1053172), DER.Z(1053486));
            WPC.Add(YPC.NO, DER.Z(1053798), DER.Z(1053897));
            WPC.Add(YPC.SO, DER.Z(1054000), DER.Z(1054408));
            WPC.Add(YPC.IO, DER.Z(1054988), DER.Z(1055594));
            WPC.Add(YPC.TO, DER.Z(1056408), DER.Z(1056798));
            WPC.Add(YPC.PO, DER.Z(1057298), DER.Z(1057644));
            WPC.Add(YPC.JO, DER.Z(1058054), DER.Z(1058177));
            WPC.Add(YPC.UO, DER.Z(1058355), DER.Z(1058663));
            WPC.Add(YPC.VO, DER.Z(1059013), DER.Z(1059333));
            WPC.Add(YPC.KW, DER.Z(1059691), DER.Z(1059937));
            WPC.Add(YPC.XW, DER.Z(1060203), DER.Z(1060535));
            WPC.Add(YPC.QW, DER.Z(1060907), DER.Z(1061109));
            WPC.Add(YPC.CW, DER.Z(1061383), DER.Z(1061535));
            WPC.Add(YPC.RW, DER.Z(1061697), DER.Z(1061929));
            WPC.Add(YPC.FW, DER.Z(1062193), DER.Z(1062459));
            WPC.Add(YPC.DW, DER.Z(1062811), DER.Z(1062999));
            WPC.Add(YPC.ZW, DER.Z(1063245), DER.Z(1063583));
            WPC.Add(YPC.BW, DER.Z(1063999), DER.Z(1064301));
            WPC.Add(YPC.YW, DER.Z(1064745), DER.Z(1065249));
            WPC.Add(YPC.OW, DER.Z(1065759), DER.Z(1065925));
            WPC.Add(YPC.WW, DER.Z(1066123), DER.Z(1066365));
            WPC.Add(YPC.GW, DER.Z(1066629), DER.Z(1066748));
            WPC.Add(YPC.MW, DER.Z(1066916), DER.Z(1067017));
            WPC.Add(YPC.EW, DER.Z(1067207), DER.Z(1067353));
            WPC.Add(YPC.AW, DER.Z(1067565), DER.Z(1067703));
            WPC.Add(YPC.HW, DER.Z(1067901), DER.Z(1068039));
            WPC.Add(YPC.SW, DER.Z(1068213), DER.Z(1068403));
            WPC.Add(YPC.IW, DER.Z(1068623), DER.Z(1068821));
            WPC.Add(YPC.TW, DER.Z(1069073), DER.Z(1069269));
            WPC.Add(YPC.PW, DER.Z(1069541), DER.Z(1069789));
            WPC.Add(YPC.NW, DER.Z(1070067), DER.Z(1070190));
            WPC.Add(YPC.LW, DER.Z(1070336), DER.Z(1070630));
            WPC.Add(YPC.JW, DER.Z(1071080), DER.Z(1071466));
            WPC.Add(YPC.UW, DER.Z(1071918), DER.Z(1072234));
            WPC.Add(YPC.VW, DER.Z(1072570), DER.Z(1072786));
            WPC.Add(YPC.XG, DER.Z(1073030), DER.Z(1073308));
            WPC.Add(YPC.KG, DER.Z(1073624), DER.Z(1073904));
            WPC.Add(YPC.BG, DER.Z(1074250), DER.Z(1074454));
            WPC.Add(YPC.QG, DER.Z(1074686), DER.Z(1074828));
            // The RMR.B value is fixed into both texts for this entry at build time, as with the
            // other concatenated entries.
            WPC.Add(YPC.CG, DER.Z(1074972) + RMR.B, DER.Z(1075140) + RMR.B);
            WPC.Add(YPC.RG, DER.Z(1075334), DER.Z(1075441));
            WPC.Add(YPC.DG, DER.Z(1075568), DER.Z(1075842));
            WPC.Add(YPC.FG, DER.Z(1076184), DER.Z(1076324));
            // RMR.B sits between two fixed parts in both texts, so its current value is placed
            // inside the sentence rather than at one end.
            WPC.Add(YPC.YG, DER.Z(1076536) + RMR.B + DER.Z(1076708), DER.Z(1076725) + RMR.B + DER.Z(1076939));
            WPC.Add(YPC.OG, DER.Z(1076960), DER.Z(1077142));
            WPC.Add(YPC.WG, DER.Z(1077324), DER.Z(1077520));
            WPC.Add(YPC.GG, DER.Z(1077740), DER.Z(1077924));
            WPC.Add(YPC.MG, DER.Z(1078258), DER.Z(1078476));
            WPC.Add(YPC.EG, DER.Z(1078836), DER.Z(1079072));
            WPC.Add(YPC.AG, DER.Z(1079396), DER.Z(1079538));
            WPC.Add(YPC.HG, DER.Z(1079726), DER.Z(1079872));
            WPC.Add(YPC.SG, DER.Z(1080072), DER.Z(1080236));
            WPC.Add(YPC.IG, DER.Z(1080442), DER.Z(1080758));
            WPC.Add(YPC.TG, DER.Z(1081136), DER.Z(1081237));
            WPC.Add(YPC.PG, DER.Z(1081352), DER.Z(1081578));
            WPC.Add(YPC.NG, DER.Z(1081878), DER.Z(1082322));
            WPC.Add(YPC.JG, DER.Z(1082886), DER.Z(1083110));
            WPC.Add(YPC.VG, DER.Z(1083392), DER.Z(1083497));
            WPC.Add(YPC.XM, DER.Z(1083653), DER.Z(1083728));
            WPC.Add(YPC.KM, DER.Z(1083823), DER.Z(1083888));
            WPC.Add(YPC.ZM, DER.Z(1083963), DER.Z(1084153));
            WPC.Add(YPC.BM, DER.Z(1084347), DER.Z(1084511));
            WPC.Add(YPC.QM, DER.Z(1084703), DER.Z(1084798));
            WPC.Add(YPC.CM, DER.Z(1084919), DER.Z(1085143));
            WPC.Add(YPC.RM, DER.Z(1085417), DER.Z(1085689));
            WPC.Add(YPC.BO, DER.Z(1086071), DER.Z(1086170));
            WPC.Add(YPC.QO, DER.Z(1086297), DER.Z(1086519));
            WPC.Add(YPC.CO, DER.Z(1086785), DER.Z(1087409));
            WPC.Add(YPC.RO, DER.Z(1088177), DER.Z(1088755));
            WPC.Add(YPC.DM, DER.Z(1089479), DER.Z(1089627));
            WPC.Add(YPC.FM, DER.Z(1089783), DER.Z(1090391));
            WPC.Add(YPC.YM, DER.Z(1091089), DER.Z(1091517));
            WPC.Add(YPC.OM, DER.Z(1092043), DER.Z(1092631));
            WPC.Add(YPC.WM, DER.Z(1093191), DER.Z(1093302));
            WPC.Add(YPC.GM, DER.Z(1093425), DER.Z(1093863));
            WPC.Add(YPC.EM, DER.Z(1094471), DER.Z(1094879));
            WPC.Add(YPC.AM, DER.Z(1095367), DER.Z(1095751));
            WPC.Add(YPC.HM, DER.Z(1096227), DER.Z(1096421));
            WPC.Add(YPC.SM, DER.Z(1096695), DER.Z(1096899));
            WPC.Add(YPC.IM, DER.Z(1097185), DER.Z(1097315));
            WPC.Add(YPC.TM, DER.Z(1097485), DER.Z(1097765));
            WPC.Add(YPC.PM, DER.Z(1098089), DER.Z(1098233));
            // This is the first use of the five-argument Add in this list. The fourth and fifth
            // strings become Detail_UK and Detail, so Definition returns real text for NM instead
            // of "".
            WPC.Add(YPC.NM, DER.Z(1098395), DER.Z(1098907), DER.Z(1099517), DER.Z(1099620));
            // LM reuses the same fourth and fifth strings as NM, so Definition returns the same
            // text for both keys while Text differs.
            WPC.Add(YPC.LM, DER.Z(1099701), DER.Z(1100217), DER.Z(1099517), DER.Z(1099620));
            WPC.Add(YPC.JM, DER.Z(1100825), DER.Z(1101253));
            // UM shares that Definition text with NM and LM. A change to those two DER.Z arguments
            // has to be made on each line that repeats them.
            WPC.Add(YPC.UM, DER.Z(1101825), DER.Z(1102533), DER.Z(1099517), DER.Z(1099620));
            WPC.Add(YPC.VM, DER.Z(1103379), DER.Z(1103709));
            WPC.Add(YPC.XE, DER.Z(1104091), DER.Z(1104457));
            // This entry both embeds RMR.B in its Text strings and supplies a separate Definition
            // pair. The pair is shared with ZE, BE and QE.
            WPC.Add(YPC.KE, DER.Z(1104871) + RMR.B + DER.Z(1105115), DER.Z(1105411) + RMR.B + DER.Z(1105735), DER.Z(1106047), DER.Z(1106150));
            WPC.Add(YPC.ZE, DER.Z(1106231) + RMR.B + DER.Z(1106381), DER.Z(1106799) + RMR.B + DER.Z(1106973), DER.Z(1106047), DER.Z(1106150));
            WPC.Add(YPC.BE, DER.Z(1107443) + RMR.B + DER.Z(1107532), DER.Z(1108186) + RMR.B + DER.Z(1108334), DER.Z(1106047), DER.Z(1106150));
            // QE carries the shared Definition pair from KE without an RMR.B part in its Text
            // strings.
            WPC.Add(YPC.QE, DER.Z(1109038), DER.Z(1109492), DER.Z(1106047), DER.Z(1106150));
            // CE returns to the Definition pair used by NM, LM and UM, so two groups of keys share
            // two Definition texts.
            WPC.Add(YPC.CE, DER.Z(1109958), DER.Z(1110490), DER.Z(1099517), DER.Z(1099620));
            WPC.Add(YPC.RE, DER.Z(1111202), DER.Z(1111508));
            WPC.Add(YPC.DE, DER.Z(1111860), DER.Z(1112042));
            WPC.Add(YPC.FE, DER.Z(1112242), DER.Z(1112412));
            WPC.Add(YPC.YE, DER.Z(1112600), DER.Z(1112752));
            WPC.Add(YPC.WE, DER.Z(1112926), DER.Z(1113047));
            WPC.Add(YPC.GE, DER.Z(1113193), DER.Z(1113314));
            WPC.Add(YPC.ME, DER.Z(1113460), DER.Z(1113650));
            WPC.Add(YPC.EE, DER.Z(1113864) + RMR.B + DER.Z(1114000), DER.Z(1114414) + RMR.B + DER.Z(1114696));
            WPC.Add(YPC.AE, DER.Z(1115124) + RMR.B + DER.Z(1115328), DER.Z(1115443) + RMR.B + DER.Z(1115715));
            WPC.Add(YPC.HE, DER.Z(1115847), DER.Z(1116043));
            WPC.Add(YPC.SE, DER.Z(1116269), DER.Z(1116475));
            WPC.Add(YPC.IE, DER.Z(1116761), DER.Z(1116979));
            WPC.Add(YPC.TE, DER.Z(1117265), DER.Z(1117368));
            WPC.Add(YPC.NE, DER.Z(1117481), DER.Z(1117703));
            WPC.Add(YPC.JE, DER.Z(1117947), DER.Z(1118271));
            WPC.Add(YPC.UE, DER.Z(1118733), DER.Z(1119173));
            WPC.Add(YPC.VE, DER.Z(1119655), DER.Z(1119813));
            // The parentheses compute RMR.Z + 1 as a number before it is joined. Compare the XO
            // entry, which uses RMR.Z - 1.
            WPC.Add(YPC.XA, DER.Z(1120043) + (RMR.Z + 1) + DER.Z(1120283), DER.Z(1120322) + (RMR.Z + 1));
            WPC.Add(YPC.KA, DER.Z(1120650), DER.Z(1120802));
            WPC.Add(YPC.ZA, DER.Z(1120974), DER.Z(1121101));
            WPC.Add(YPC.BA, DER.Z(1121259), DER.Z(1121382));
            WPC.Add(YPC.QA, DER.Z(1121528), DER.Z(1121810));
            WPC.Add(YPC.CA, DER.Z(1122126), DER.Z(1122364));
            WPC.Add(YPC.RA, DER.Z(1122688), DER.Z(1122920));
            WPC.Add(YPC.DA, DER.Z(1123266), DER.Z(1123492));
            WPC.Add(YPC.FA, DER.Z(1123838), DER.Z(1124354));
            WPC.Add(YPC.YA, DER.Z(1124998), DER.Z(1125162));
            WPC.Add(YPC.OA, DER.Z(1125348), DER.Z(1125443));
            WPC.Add(YPC.WA, DER.Z(1125568), DER.Z(1125730));
            WPC.Add(YPC.GA, DER.Z(1125910), DER.Z(1126098));
            WPC.Add(YPC.EA, DER.Z(1126312), DER.Z(1126582));
            WPC.Add(YPC.AA, DER.Z(1126888), DER.Z(1127488));
            WPC.Add(YPC.HA, DER.Z(1128178), DER.Z(1128390));
            WPC.Add(YPC.IA, DER.Z(1128644), DER.Z(1128826));
            WPC.Add(YPC.TA, DER.Z(1129042), DER.Z(1129224));
            // PA, NA, JA and VA are built from shared leading parts plus RMR.B and then a part of
            // their own. PA and JA share one prefix, and NA and VA share another.
            WPC.Add(YPC.PA, DER.Z(1129440) + RMR.B + DER.Z(1129561), DER.Z(1129727) + RMR.B + DER.Z(1129873));
            WPC.Add(YPC.NA, DER.Z(1130067) + RMR.B + DER.Z(1130211), DER.Z(1130345) + RMR.B + DER.Z(1130513));
            WPC.Add(YPC.JA, DER.Z(1129440) + RMR.B + DER.Z(1130667), DER.Z(1129727) + RMR.B + DER.Z(1130819));
            WPC.Add(YPC.VA, DER.Z(1130067) + RMR.B + DER.Z(1130991), DER.Z(1130345) + RMR.B + DER.Z(1131143));
            WPC.Add(YPC.XH, DER.Z(1131315), DER.Z(1131499));
            WPC.Add(YPC.KH, DER.Z(1131701), DER.Z(1131887));
            WPC.Add(YPC.ZH, DER.Z(1132095), DER.Z(1132267));
            WPC.Add(YPC.BH, DER.Z(1132495), DER.Z(1132657));
            WPC.Add(YPC.QH, DER.Z(1132875), DER.Z(1132998));
            WPC.Add(YPC.CH, DER.Z(1133142), DER.Z(1133286));
            WPC.Add(YPC.RH, DER.Z(1133492), DER.Z(1133690));
            WPC.Add(YPC.DH, DER.Z(1133910), DER.Z(1134330));
            WPC.Add(YPC.FH, DER.Z(1134796), DER.Z(1135146));
            WPC.Add(YPC.YH, DER.Z(1135638), DER.Z(1135960));
            WPC.Add(YPC.OH, DER.Z(1136368), DER.Z(1136459));
            WPC.Add(YPC.WH, DER.Z(1136607), DER.Z(1136757));
            WPC.Add(YPC.GH, DER.Z(1136917), DER.Z(1137165));
            WPC.Add(YPC.MH, DER.Z(1137437), DER.Z(1137605));
            WPC.Add(YPC.EH, DER.Z(1137785), DER.Z(1138013));
            WPC.Add(YPC.AH, DER.Z(1138285), DER.Z(1138503));
            // HH reuses the second argument of the N entry, so both keys return the same text
            // while Details is off. Their third arguments differ, so the texts diverge when
            // Details is on.
            WPC.Add(YPC.HH, DER.Z(950820), DER.Z(1138765));
            // SH shares its Details-off text with L in the same way. With Details on it returns
            // its own third argument.
            WPC.Add(YPC.SH, DER.Z(951194), DER.Z(1138969));
            WPC.Add(YPC.IH, DER.Z(1139151), DER.Z(1139339));
            // TH shares its Details-off text with U, and only the Details-on text differs.
            WPC.Add(YPC.TH, DER.Z(951542), DER.Z(1139521));
            WPC.Add(YPC.PH, DER.Z(1139687), DER.Z(1139871));
            WPC.Add(YPC.NH, DER.Z(1140097), DER.Z(1140291));
            WPC.Add(YPC.JH, DER.Z(1140565), DER.Z(1140690));
            WPC.Add(YPC.UH, DER.Z(1140822), DER.Z(1140962));
            WPC.Add(YPC.VH, DER.Z(1141114), DER.Z(1141282));
            WPC.Add(YPC.XS, DER.Z(1141516), DER.Z(1141692));
            WPC.Add(YPC.KS, DER.Z(1141886), DER.Z(1142042));
            WPC.Add(YPC.ZS, DER.Z(1142228), DER.Z(1142418));
            WPC.Add(YPC.BS, DER.Z(1142658), DER.Z(1142769));
            WPC.Add(YPC.QS, DER.Z(1142925), DER.Z(1143103));
            WPC.Add(YPC.CS, DER.Z(1143287), DER.Z(1143441));
            WPC.Add(YPC.RS, DER.Z(1143609), DER.Z(1143799));
            WPC.Add(YPC.FS, DER.Z(1143979), DER.Z(1144161));
            WPC.Add(YPC.YS, DER.Z(1144351), DER.Z(1144517));
            WPC.Add(YPC.OS, DER.Z(1144701), DER.Z(1144903));
            WPC.Add(YPC.WS, DER.Z(1145147), DER.Z(1145321));
            WPC.Add(YPC.GS, DER.Z(1145525), DER.Z(1145705));
            WPC.Add(YPC.MS, DER.Z(1145891), DER.Z(1146016));
            WPC.Add(YPC.ES, DER.Z(1146164), DER.Z(1146312));
            WPC.Add(YPC.AS, DER.Z(1146468), DER.Z(1146640));
            WPC.Add(YPC.HS, DER.Z(1146822), DER.Z(1146992));
            WPC.Add(YPC.SS, DER.Z(1147228), DER.Z(1147530));
            WPC.Add(YPC.IS, DER.Z(1147902), DER.Z(1148118));
            WPC.Add(YPC.TS, DER.Z(1148384), DER.Z(1148624));
            WPC.Add(YPC.PS, DER.Z(1148944), DER.Z(1149290));
            WPC.Add(YPC.LS, DER.Z(1149698), DER.Z(1150018));
            WPC.Add(YPC.JS, DER.Z(1150402), DER.Z(1150666));
            WPC.Add(YPC.VS, DER.Z(1150966), DER.Z(1151051));
            WPC.Add(YPC.XI, DER.Z(1151156), DER.Z(1151269));
            WPC.Add(YPC.KI, DER.Z(1151388), DER.Z(1151564));
            WPC.Add(YPC.ZI, DER.Z(1151812), DER.Z(1151978));
            WPC.Add(YPC.BI, DER.Z(1152192), DER.Z(1152354));
            WPC.Add(YPC.QI, DER.Z(1152556), DER.Z(1152758));
            WPC.Add(YPC.CI, DER.Z(1153004), DER.Z(1153154));
            WPC.Add(YPC.RI, DER.Z(1153334), DER.Z(1153476));
            WPC.Add(YPC.DI, DER.Z(1153644), DER.Z(1153918));
            WPC.Add(YPC.FI, DER.Z(1154290), DER.Z(1154458));
            WPC.Add(YPC.YI, DER.Z(1154638), DER.Z(1154870));
            WPC.Add(YPC.OI, DER.Z(1155142), DER.Z(1155370));
            WPC.Add(YPC.WI, DER.Z(1155628), DER.Z(1155830));
            WPC.Add(YPC.MI, DER.Z(1156092), DER.Z(1156300));
            // EI appends RMR.B to both texts, and the value is captured when the table is built.
            WPC.Add(YPC.EI, DER.Z(1156552) + RMR.B, DER.Z(1156661) + RMR.B);
            WPC.Add(YPC.GI, DER.Z(1156791), DER.Z(1157023));
            WPC.Add(YPC.AI, DER.Z(1157313), DER.Z(1157583));
            WPC.Add(YPC.HI, DER.Z(1157923), DER.Z(1158079));
            WPC.Add(YPC.II, DER.Z(1158251), DER.Z(1158415));
            WPC.Add(YPC.TI, DER.Z(1158593), DER.Z(1158815));
            WPC.Add(YPC.PI, DER.Z(1159109), DER.Z(1159583));
            WPC.Add(YPC.NI, DER.Z(1160095), DER.Z(1160235));
            WPC.Add(YPC.JI, DER.Z(1160429), DER.Z(1160663));
            WPC.Add(YPC.UI, DER.Z(1160915), DER.Z(1161053));
            WPC.Add(YPC.VI, DER.Z(1161203), DER.Z(1161377));
            WPC.Add(YPC.XT, DER.Z(1161579), DER.Z(1161700));
            WPC.Add(YPC.KT, DER.Z(1161864), DER.Z(1161998));
            WPC.Add(YPC.QT, DER.Z(1162172), DER.Z(1162291));
            WPC.Add(YPC.RT, DER.Z(1162425), DER.Z(1162532));
            WPC.Add(YPC.DT, DER.Z(1162643), DER.Z(1162758));
            WPC.Add(YPC.FT, DER.Z(1162875), DER.Z(1162996));
            WPC.Add(YPC.WT, DER.Z(1163119), DER.Z(1163307));
            WPC.Add(YPC.GT, DER.Z(1163591), DER.Z(1163682));
            WPC.Add(YPC.MT, DER.Z(1163797), DER.Z(1163983));
            WPC.Add(YPC.ET, DER.Z(1164257), DER.Z(1164443));
            WPC.Add(YPC.HT, DER.Z(1164717), DER.Z(1164855));
            WPC.Add(YPC.ST, DER.Z(1165035), DER.Z(1165571));
            WPC.Add(YPC.IT, DER.Z(1166189), DER.Z(1166329));
            WPC.Add(YPC.TT, DER.Z(1166493), DER.Z(1166655));
            WPC.Add(YPC.LT, DER.Z(1166831), DER.Z(1166940));
            WPC.Add(YPC.JT, DER.Z(1167084), DER.Z(1167334));
            WPC.Add(YPC.VT, DER.Z(1167652), DER.Z(1167914));
            WPC.Add(YPC.XP, DER.Z(1168212), DER.Z(1168313));
            WPC.Add(YPC.KP, DER.Z(1168449), DER.Z(1168719));
            WPC.Add(YPC.ZP, DER.Z(1169039), DER.Z(1169425));
            WPC.Add(YPC.BP, DER.Z(1169959), DER.Z(1170125));
            WPC.Add(YPC.QP, DER.Z(1170333), DER.Z(1170503));
            WPC.Add(YPC.RP, DER.Z(1170685), DER.Z(1170887));
            WPC.Add(YPC.DP, DER.Z(1171105), DER.Z(1171497));
            WPC.Add(YPC.FP, DER.Z(1172017), DER.Z(1172367));
            WPC.Add(YPC.YP, DER.Z(1172751), DER.Z(1173121));
            WPC.Add(YPC.OP, DER.Z(1173569), DER.Z(1173721));
            WPC.Add(YPC.WP, DER.Z(1173921), DER.Z(1174257));
            WPC.Add(YPC.GP, DER.Z(1174637), DER.Z(1175167));
            WPC.Add(YPC.MP, DER.Z(1175803), DER.Z(1175920));
            WPC.Add(YPC.EP, DER.Z(1176068), DER.Z(1176111));
            WPC.Add(YPC.AP, DER.Z(1176158), DER.Z(1176346));
            WPC.Add(YPC.HP, DER.Z(1176550), DER.Z(1176980));
            WPC.Add(YPC.IP, DER.Z(1177476), DER.Z(1177630));
            WPC.Add(YPC.TP, DER.Z(1177800), DER.Z(1178010));
            WPC.Add(YPC.PP, DER.Z(1178232), DER.Z(1178574));
            WPC.Add(YPC.NP, DER.Z(1178964), DER.Z(1179216));
            WPC.Add(YPC.LP, DER.Z(1179538), DER.Z(1179734));
            WPC.Add(YPC.JP, DER.Z(1179972), DER.Z(1180328));
            WPC.Add(YPC.UP, DER.Z(1180770), DER.Z(1180916));
            WPC.Add(YPC.VP, DER.Z(1181090), DER.Z(1181280));
            WPC.Add(YPC.XN, DER.Z(1181522), DER.Z(1181746));
            WPC.Add(YPC.KN, DER.Z(1182070), DER.Z(1182334));
            WPC.Add(YPC.ZN, DER.Z(1182618), DER.Z(1182894));
            WPC.Add(YPC.QN, DER.Z(1183244), DER.Z(1183624));
            WPC.Add(YPC.CN, DER.Z(1184090), DER.Z(1184203));
            WPC.Add(YPC.RN, DER.Z(1184330), DER.Z(1184407));
            WPC.Add(YPC.DN, DER.Z(1184492), DER.Z(1184768));
            WPC.Add(YPC.FN, DER.Z(1185134), DER.Z(1185296));
            WPC.Add(YPC.YN, DER.Z(1185512), DER.Z(1185924));
            WPC.Add(YPC.WN, DER.Z(1186444), DER.Z(1186590));
            WPC.Add(YPC.GN, DER.Z(1186732), DER.Z(1186942));
            WPC.Add(YPC.MN, DER.Z(1187186), DER.Z(1187660));
            WPC.Add(YPC.EN, DER.Z(1188326), DER.Z(1188516));
            WPC.Add(YPC.AN, DER.Z(1188732), DER.Z(1189026));
            WPC.Add(YPC.HN, DER.Z(1189340), DER.Z(1189584));
            WPC.Add(YPC.IN, DER.Z(1189852), DER.Z(1190226));
            WPC.Add(YPC.TN, DER.Z(1190744), DER.Z(1190851));
            WPC.Add(YPC.PN, DER.Z(1190983), DER.Z(1191139));
            WPC.Add(YPC.JN, DER.Z(1191359), DER.Z(1191468));
            WPC.Add(YPC.UN, DER.Z(1191614), DER.Z(1191808));
            WPC.Add(YPC.VN, DER.Z(1192014), DER.Z(1192266));
            WPC.Add(YPC.XL, DER.Z(1192538), DER.Z(1192710));
            WPC.Add(YPC.KL, DER.Z(1192922), DER.Z(1193094));
            WPC.Add(YPC.ZL, DER.Z(1193306), DER.Z(1193405));
            WPC.Add(YPC.BL, DER.Z(1193528), DER.Z(1193627));
            WPC.Add(YPC.QL, DER.Z(1193750), DER.Z(1193986));
            WPC.Add(YPC.RL, DER.Z(1194256), DER.Z(1194492));
            WPC.Add(YPC.DL, DER.Z(1194762), DER.Z(1194942));
            WPC.Add(YPC.FL, DER.Z(1195158), DER.Z(1195338));
            WPC.Add(YPC.YL, DER.Z(1195554), DER.Z(1195888));
            WPC.Add(YPC.OL, DER.Z(1196300), DER.Z(1196660));
            WPC.Add(YPC.WL, DER.Z(1197158), DER.Z(1197742));
            WPC.Add(YPC.GL, DER.Z(1198424), DER.Z(1198616));
            WPC.Add(YPC.ML, DER.Z(1198814), DER.Z(1199084));
            WPC.Add(YPC.EL, DER.Z(1199386), DER.Z(1199618));
            WPC.Add(YPC.HL, DER.Z(1199920), DER.Z(1200236));
            WPC.Add(YPC.SL, DER.Z(1200564), DER.Z(1200760));
            WPC.Add(YPC.IL, DER.Z(1201004), DER.Z(1201134));
            WPC.Add(YPC.TL, DER.Z(1201330), DER.Z(1201612));
            WPC.Add(YPC.PL, DER.Z(1202002), DER.Z(1202226));
            WPC.Add(YPC.JL, DER.Z(1202554), DER.Z(1202714));
            WPC.Add(YPC.UL, DER.Z(1202912), DER.Z(1203100));
            WPC.Add(YPC.VL, DER.Z(1203306), DER.Z(1203379));
            WPC.Add(YPC.XJ, DER.Z(1203454), DER.Z(1203553));
            WPC.Add(YPC.KJ, DER.Z(1203660), DER.Z(1203814));
            WPC.Add(YPC.ZJ, DER.Z(1203972), DER.Z(1204174));
            WPC.Add(YPC.BJ, DER.Z(1204420), DER.Z(1204656));
            WPC.Add(YPC.QJ, DER.Z(1204890), DER.Z(1205005));
            WPC.Add(YPC.CJ, DER.Z(1205153), DER.Z(1205585));
            WPC.Add(YPC.RJ, DER.Z(1206031), DER.Z(1206257));
            WPC.Add(YPC.DJ, DER.Z(1206503), DER.Z(1206735));
            WPC.Add(YPC.FJ, DER.Z(1206985), DER.Z(1207227));
            WPC.Add(YPC.YJ, DER.Z(1207491), DER.Z(1207823));
            WPC.Add(YPC.OJ, DER.Z(1208029), DER.Z(1208219));
            WPC.Add(YPC.WJ, DER.Z(1208441), DER.Z(1208773));
            WPC.Add(YPC.GJ, DER.Z(1209105), DER.Z(1209569));
            // This is the last Add. Because lookups scan in this order, keys near the end of Init
            // take the longest to find.
            WPC.Add(YPC.MJ, DER.Z(1210061), DER.Z(1210359));
        }

        /// <summary>
        /// Item is a plain record of one table entry. It is only created inside WPC, and its public
        /// fields are read directly by Text and Definition.
        /// </summary>
        private class Item
        {
            /// <summary>
            /// Text returns Definition_UK when Details is on. Both constructors fill it from their
            /// detail parameter, the third Add argument.
            /// </summary>
            public string Definition_UK;
            /// <summary>
            /// Text returns Definition when Details is off. It always holds the second Add
            /// argument.
            /// </summary>
            public string Definition;
            /// <summary>
            /// Definition returns Detail when Details is on. It is "" unless the five-argument Add
            /// supplied a fifth string.
            /// </summary>
            public string Detail;
            /// <summary>
            /// Definition returns Detail_UK when Details is off. It is "" unless the five-argument
            /// Add supplied a fourth string.
            /// </summary>
            public string Detail_UK;
            /// <summary>
            /// Key is the only field the lookups compare. Entries are never removed or changed
            /// after Init.
            /// </summary>
            public YPC Key;

            /// <summary>
            /// Fields are assigned from parameters by position, not by matching names. For example,
            /// Add(k, "a", "b") leaves Definition "a", Definition_UK "b", and both Detail fields
            /// "".
            /// </summary>
            public Item(YPC key, string definition, string detail) {
                Definition_UK = detail;
                Definition = definition;
                // The two Detail fields are set to "" rather than left null. Definition therefore
                // returns "" for these entries instead of null.
                Detail = "";
                Detail_UK = "";
                Key = key;
            }

            /// <summary>
            /// Parameters are again stored crosswise. Add(k, "a", "b", "c", "d") gives Definition
            /// "a", Definition_UK "b", Detail_UK "c" and Detail "d". Definition then returns "c"
            /// when Details is off and "d" when it is on.
            /// </summary>
            public Item(YPC key, string definition, string detail, string definitionUk, string detailUk) {
                Definition_UK = detail;
                Definition = definition;
                Detail = detailUk;
                Detail_UK = definitionUk;
                Key = key;
            }
        }
    }
}
