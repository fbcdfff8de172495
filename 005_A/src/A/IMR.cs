/*
 * Computes and exports one farm-activity form stored as row Z of the tables T2042P1 to T2042P5.
 * The constructor binds that row to five typed rows, and every method reads and writes them in
 * place. ZI runs the calculation: it validates the fiscal-period dates, totals paired amounts and
 * matches up to six class rows against classNumbers. It then chains the page totals, the line-18
 * block, the page-4 deductions and the loss carry-forward, in an order where later steps read
 * fields that earlier ones write. CI lists validation messages, while HI, KI and RSK turn the same
 * rows into a FarmingActivityDataType, a single text record and a TP1D form; all three walk
 * returnLines to pick which amounts to emit and from which row, and HI reruns ZI first while KI
 * and RSK use the values as stored. The static SHK and IHK copy the row into another RMR or blank
 * it column by column.
 */
using System;
using System.Xml;
using System.Data;
using SeriousBit.Licensing;
using System.Xml.Serialization;
using System.Collections.Specialized;
using ZenleRex.TaxEngine2014.CRAXML;
using ZenleRex.TaxEngine2014.MRQXML;
using ZenleRex.TaxEngine2014.TaxDataRep;
namespace A
{
    /// <summary>
    /// Overrides ZI, BI, CI, HI and KI of FSB for this form. Every instance is tied to one row
    /// index, so another row of the same tables needs its own instance.
    /// </summary>
    public  class IMR : FSB
    {

        /// <summary>
        /// Typed views of row Z in T2042P1 through T2042P5, in that order. Each is taken with an as
        /// cast, so it is null when the row is not of the expected type, and ZI returns early when
        /// any of page1 to page4 is null. Writes to their properties land directly in the shared
        /// table rows.
        /// </summary>
        private KBQ page1;
        private ZBQ page2;
        private BBQ page3;
        private QBQ page4;
        private CBQ page5;

        /// <summary>
        /// Class numbers ZI accepts when matching the six class rows. The comparison is exact
        /// double equality, so 10.1, 43.1 and 43.2 are distinct from 10 and 43, and a class absent
        /// here, such as 15, gets no additions, dispositions or rate. Each entry can be claimed by
        /// only one row per ZI run.
        /// </summary>
        static private double[] classNumbers =
            { 1d, 2d, 3d, 4d, 5d, 6d, 7d, 8d, 9d, 10d, 10.1d, 11d, 12d, 13d, 14d, 16d,
              17d, 18d, 20d, 21d, 22d, 23d, 25d, 26d, 27d, 28d, 29d, 30d, 31d, 32d, 33d,
              34d, 35d, 37d, 38d, 39d, 40d, 41d, 42d, 43d, 43.1d, 43.2d, 44d, 45d, 46d, 50d};

        /// <summary>
        /// Row index Z from the constructor, passed to every TU and HJ call and used to address the
        /// allowance table row directly in ZI.
        /// </summary>
        private int rowIndex;
        /// <summary>
        /// Each entry is name, column, form key. The name becomes the output element or record tag
        /// in HI, KI and RSK, and the column is the DataRow column read. The key picks the row:
        /// T1061/350 maps to page1, T1032/350 to page2, T1064/350 to page3, and every other key,
        /// including T1243/350 and T1141/350, maps to page4. Adding an entry adds an output line
        /// wherever its amount passes that exporter's own non-zero test.
        /// </summary>
        static private string[,] returnLines = 
            {
                { "entr_sem_acquisition_terrain",                 "71528","T1061/350"},
                { "sem_autres_depenses_reforestation",            "71416","T1061/350"},
                { "sem_participation_reforestation_convention",   "71425","T1061/350"},
                { "sem_pourcentage_aide_reforestation",           "71432","T1061/350"},
                { "sem_cout_cession_bois_sur_pied",               "71449","T1061/350"},
                { "sem_cout_travaux_base_redevance",              "71458","T1061/350"},
                { "sem_autres_frais",                             "71467","T1061/350"},
                { "sem_amortissement_actif",                      "71476","T1061/350"},
                { "sem_frais_plantation",                         "71485","T1061/350"},
                { "sem_frais_remboursable_gouv",                  "71494","T1061/350"},

                { "entr_sem_acqui_vehicule_moto_auto",            "71506","T1061/350"},
                { "entr_sem_valeur_utilise_dans_activite",        "71557","T1061/350"},
                { "entr_sem_serv_artist_frn_media_metr",          "71568","T1061/350"},
                { "entr_sem_fonds_metro_arts_perm",               "71616","T1061/350"},
                { "entr_sem_fonds_metro_arts_part",               "71637","T1061/350"},
                { "entr_sem_acqui_contr_operat_processus_auto",   "71648","T1061/350"},
                { "entr_dep_forest_giro_nep_sylv_susc_doud",      "71292","T1061/350"},
                { "entr_dep_forest_elag_ebranch_paysag_prot",     "71301","T1061/350"},
                { "entr_dep_forest_abatt_coupes_amelio_protect",  "71310","T1061/350"},
                { "entr_dep_forest_super_drainage",               "71328","T1061/350"},
                { "entr_dep_forest_fiche_arbre",                  "71337","T1061/350"},
                { "entr_dep_forest_jachere_paturage",             "71346","T1061/350"},
                { "entr_dep_forest_sauvegard_gest_bois",          "71355","T1061/350"},
                { "entr_dep_forest_prev_incendie",                "71364","T1061/350"},
                { "entr_dep_forest_autre_plantation",             "71373","T1061/350"},
                { "entr_dep_forest_semi_spheci_reboisement",      "71382","T1061/350"},
                { "entr_dep_plan_regena_peupl_qualif_origine",    "73302","T1061/350"},
                { "entr_aide_part_boise_pub_regenrt",             "73311","T1061/350"},
                { "entr_dep_rege_aide_sauv",                      "71391","T1061/350"},
                { "entr_dep_max_dep_sylvicul_foret_privee",       "71516","T1061/350"},

                { "f228e",                                        "14164","T1061/350"},
                { "pourcentage_terrains",                         "365", "T1032/350" },
                { "vaisseaux", "1289444", "T1061/350"},
                { "entr_serre_peine_forest_declin_force_major",   "62493", "T1061/350"},
                { "entr_serre_total_depense",                     "62548", "T1061/350"},
                { "entr_a_capitaliser_amortissement",             "62611", "T1061/350"},
                { "mont_admissible_concernant_vaisseaux",         "1289462",             "T1243/350" },
                { "v_fond_imprim_num", "147460", "T1243/350" },
                { "mont_admissible_concernant_peloton",           "1289471",             "T1243/350" },
                { "mont_admissible_concernant_camera",            "1289480",             "T1243/350" },

                {"f979e","118258", "T1141/350"},

                {"transitionSylvicole","1289399", "T1014/350"},
                {"admissible","1221599", "T1064/350"},
            };
        #region Constructeur
        /// <summary>
        /// Takes row Z from each of the five tables exposed by L.RQ, where L comes from the FSB
        /// base built from K. It keeps Z for all later TU and HJ calls.
        /// </summary>
        public IMR(RMR K, int Z)
            : base(K)
        {
            page1 = L.RQ.T2042P1.Rows[Z] as KBQ;
            page2 = L.RQ.T2042P2.Rows[Z] as ZBQ;
            page3 = L.RQ.T2042P3.Rows[Z] as BBQ;
            page4 = L.RQ.T2042P4.Rows[Z] as QBQ;
            page5 = L.RQ.T2042P5.Rows[Z] as CBQ;
            rowIndex = Z;
        }
        #endregion

        /// <summary>
        /// Writes through TU on the given form key, always at rowIndex, so callers name only the
        /// form and column.
        /// </summary>
        private void SetAmount(string form, string field, double value)
        {
            TU(form, field, rowIndex, value);
        }



        /// <summary>
        /// Reads through HJ on the given form key at rowIndex. ZI reads every T1061/350 column
        /// through this, including S, N, M, W, B, BP, BU and Q for rows 1 to 6.
        /// </summary>
        private double GetAmount(string form, string field)
        {
            return HJ(form, field, rowIndex);
        }

        private double ToAmount(object value)
        {
            try
            {
                return Convert.ToDouble(value);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Reads the class stored in page3 column S{line} and truncates it to an int, so 43.2 is
        /// tested as 43. Classes 12, 13, 14, 27 and 34 return false; all others, including 0 from
        /// an empty cell, return true.
        /// </summary>
        private bool IsHalfYearRuleApplied(int line, double amount)
        {
            double classNumber = ToAmount(page3["S" + line]);
            switch ((int)classNumber)
            {
                case 12:
                case 13:
                case 14:
                case 27:
                case 34:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Returns a percentage, e.g. class 8 gives 20.0, which ZI stores in column N of the class
        /// row. Any class not listed, such as 15 or 19, gives 0.
        /// </summary>
        private double GetClassRate(double classNumber)
        {
            // Tested before truncation because (int)43.2 is 43, which the switch would rate at 30
            // instead of 50. 10.1 and 43.1 are matched here too, with the same 30 their whole
            // classes give.
            if (UJ(classNumber, 10.1) || UJ(classNumber, 43.1))
            {
                return 30D;
            }
            if (UJ(classNumber, 43.2))
            {
                return 50D;
            }
            // Any other fractional value is truncated toward zero, so 43.5 falls to case 43 and
            // returns 30.
            int wholeClass = (int)classNumber;
            switch (wholeClass)
            {
                case 1: return 4D;
                case 2:
                case 4: return 6D;
                case 3:
                case 26: return 5D;
                case 5:
                case 6: return 10D;
                case 7: return 15D;
                case 8: return 20D;
                case 9:
                case 39:
                case 41:
                case 44: return 25D;
                case 10:
                case 28:
                case 38:
                case 40:
                case 43:
                case 46: return 30D;
                case 11: return 35D;
                case 12:
                case 13:
                case 14:
                case 23:
                case 25:
                case 27:
                case 34: return 100D;
                case 16: return 40D;
                case 17: return 8D;
                case 18: return 60D;
                case 20: return 20D;
                case 21:
                case 22:
                case 29: return 50D;
                case 30: return 40D;
                case 31: return 5D;
                case 32: return 10D;
                case 42: return 12D;
                case 33:
                case 37: return 15D;
                case 35: return 7D;
                case 45: return 45D;
                case 50: return 55D;
                default: return 0D;
            }
        }

        /// <summary>
        /// Adds each of the four page2 amounts FB, YB, OB and WB, and the two page3 amounts S and
        /// N, whose paired class field (IZ, TZ, PZ, NZ, Q or C) equals classNumber exactly. Several
        /// pairs can share a class and are then summed. ZI must compute those amounts before
        /// calling, which it does in its first block. Example: IZ = 8 with FB = 1000 and Q = 8 with
        /// S = 250 gives 1250 for class 8.
        /// </summary>
        private void SumAdditions(double classNumber, int line)
        {
            double total = 0D;
            if (page2.IZ == classNumber)
            {
                total += page2.FB;
            }
            if (page2.TZ == classNumber)
            {
                total += page2.YB;
            }
            if (page2.PZ == classNumber)
            {
                total += page2.OB;
            }
            if (page2.NZ == classNumber)
            {
                total += page2.WB;
            }
            if (page3.Q == classNumber)
            {
                total += page3.S;
            }
            if (page3.C == classNumber)
            {
                total += page3.N;
            }
            // The total always overwrites S{line} of T1061/350, so a class with no matching pair
            // writes 0 rather than leaving the old value.
            SetAmount("T1061/350", "S" + line, total);
        }

        /// <summary>
        /// Same pattern as SumAdditions for disposals. page3 RK, DK, TK and PK are added when U, V,
        /// YK or WK, respectively, equals classNumber, and the sum replaces R{line} of T1061/350;
        /// it is 0 when nothing matches.
        /// </summary>
        private void SumDispositions(double classNumber, int line)
        {
            double total = 0D;
            if (this.page3.U == classNumber)
            {
                total += this.page3.RK;
            }
            if (this.page3.V == classNumber)
            {
                total += this.page3.DK;
            }
            if (this.page3.YK == classNumber)
            {
                total = total + this.page3.TK;
            }
            if (this.page3.WK == classNumber)
            {
                total = total + this.page3.PK;
            }
            this.SetAmount("T1061/350", "R" + line, total);
        }

        /// <summary>
        /// Runs after ZI has set page2.WZ and before ZI reads page2.GZ. RK totals seven page4
        /// amounts, FK subtracts DK, GK adds YK and WK, and AK is the smaller of GK and MK, copied
        /// to page2.GZ.
        /// </summary>
        private void ComputePage4Deductions()
        {
            page4.RK = page4.V + page4.XK + page4.KK + page4.ZK + page4.BK + page4.QK + page4.CK;
            page4.FK = page4.RK - page4.DK;
            page4.GK = page4.FK + page4.YK + page4.WK;
            // A negative page2.WZ is floored at 0, so MK is never negative. For example, GK = 500
            // with WZ = -100 gives MK = 0 and AK = 0, while GK = 300 with WZ = 800 gives AK = 300.
            if (page2.WZ < 0D)
            {
                page4.MK = 0D;
            }
            else
            {
                page4.MK = page2.WZ;
            }
            page4.EK = PU(page4.GK, page4.MK);
            if (page4.GK < page4.MK)
            {
                page4.AK = page4.GK;
            }
            else
            {
                page4.AK = page4.MK;
            }
            page2.GZ = page4.AK;
        }

        /// <summary>
        /// Recalculates the derived fields of the five rows in place and returns an empty string on
        /// every path, including early exits. It stops before any amount is computed when any of
        /// page1 to page4 is missing, or when a period date fails the checks below. Block order
        /// matters: pair totals feed the class loop, ComputeLine18 must run before page2.JK is
        /// summed, ComputePage4Deductions must follow page2.WZ, and ComputeLossCarryforward must
        /// run before page2.EZ is copied.
        /// </summary>
        public override string ZI()
        {
            if (page1 == null || page2 == null || page3 == null || page4 == null)
            {
                return "";
            }
            // When the OB check on page1 reports true or page1.Q is empty, page1.Z is reset to 0
            // and then taken from QK.Z. page1.Q is rebuilt from QK on every run regardless.
            if (page1.OB() || page1.Q.Length == 0)
            {
                page1.Z = (short)0;
                page1.Z = QK.Z;
            }
            page1.Q = QK.B + " " + QK.Q;
            string data_fin = SJ(page1, "date_FinPeriFiscal");
            // Dates are eight-character strings read as yyyyMMdd, which is how
            // ComputeLossCarryforward parses them, and their first four characters must equal
            // RMR.B. A mismatch calls L.IR with the per-row field key
            // P{rowIndex}_date_FinPeriFiscal, clears page1.C and stops the whole calculation. An
            // empty date passes.
            if (data_fin.Length == 8)
            {
                if (!data_fin.Substring(0, 4).Equals(RMR.B))
                {
                    L.IR(DPC.B, YPC.HZ, "P" + rowIndex + "_date_FinPeriFiscal");
                    page1.C = "";
                    return "";
                }
            }
            else if (data_fin.Length != 0)
            {
                // Any length other than 0 or 8 goes to L.ER without a field key, clears page1.C
                // and stops.
                L.ER(DPC.B, YPC.EZ);
                page1.C = "";
                return "";
            }

            // Same checks for the start date, clearing page1.R instead. The end date is checked
            // first, so a bad end date stops the run before the start date is looked at.
            string data_debut = SJ(page1, "date_DebutPeriFiscal");
            if (data_debut.Length == 8)
            {
                if (!data_debut.Substring(0, 4).Equals(RMR.B))
                {
                    L.IR(DPC.B, YPC.TZ, "P" + rowIndex + "_date_DebutPeriFiscal");
                    page1.R = "";
                    return "";
                }
            }
            else if (data_debut.Length != 0)
            {
                L.ER(DPC.B, YPC.EZ);
                page1.R = "";
                return "";
            }

            // Each pair of page2 and page3 inputs is combined through PU before the class loop,
            // because SumAdditions and SumDispositions read FB, YB, OB, WB, S, N, RK, DK, TK and
            // PK. GB, L, FK and NK are the totals of those results.
            page2.FB = PU(page2.XB, page2.QB);
            page2.YB = PU(page2.KB, page2.CB);
            page2.OB = PU(page2.ZB, page2.RB);
            page2.WB = PU(page2.BB, page2.DB);
            page2.GB = page2.FB + page2.YB + page2.OB + page2.WB;
            page3.S = PU(page3.O, page3.M);
            page3.N = PU(page3.W, page3.A);
            page3.L = page3.S + page3.N;
            page3.RK = PU(page3.ZK, page3.QK);
            page3.DK = PU(page3.BK, page3.CK);
            page3.FK = page3.RK + page3.DK;
            page3.TK = PU(page3.EK, page3.HK);
            page3.PK = PU(page3.AK, page3.IK);
            page3.NK = page3.TK + page3.PK;
            // Records which classNumbers entries a class row has claimed during this run. A class
            // that appears on two rows is processed only for the first one; the second row keeps
            // its stored S, R and N values.
            bool[] usedClasses = new bool[classNumbers.Length];
            int i;
            for (i = 0; i < classNumbers.Length; i++)
            {
                usedClasses[i] = false;
            }
            double classNumber;
            //Tab.2-Sources des revenus
            for (i = 1; i < 7; i++)
            {
                // Rows 1 to 6 of T1061/350 hold the class number in column S{i}. A row whose value
                // fails TJ is skipped entirely.
                classNumber = GetAmount("T1061/350", "S" + i);
                if (TJ(classNumber))
                {
                    for (int j = 0; j < classNumbers.Length; j++)
                    {
                        // classNumbers holds no duplicates, so at most one entry matches, though
                        // the inner loop still runs to the end.
                        if ((!usedClasses[j]) && (classNumber == classNumbers[j]))
                        {
                            usedClasses[j] = true;
                            SumAdditions(classNumber, i);
                            SumDispositions(classNumber, i);
                            // The class rate lands in column N{i}; for example, a row holding
                            // class 10.1 gets 30.
                            SetAmount("T1061/350", "N" + i, GetClassRate(classNumber));
                        }
                    }
                }
            }
            // Fetched once for the loop below, which writes capped values straight into its row at
            // rowIndex. A null result disables the cap.
            System.Data.DataTable allowanceTable = L.YQ("T1061/350");

            for (i = 1; i < 7; i++)
            {
                // Reads columns N, M and W of row i, and B{i} receives N + M - W, e.g. 1000 + 400
                // - 100 = 1300.
                double openingBalance = GetAmount("T1061/350", "N" + i);
                double additions = GetAmount("T1061/350", "M" + i);
                double dispositions = GetAmount("T1061/350", "W" + i);

                SetAmount("T1061/350", "B" + i, ((openingBalance + additions) - dispositions));

                // PU of M and W feeds BP{i}: half of it when IsHalfYearRuleApplied returns true
                // for the row's page3 class, otherwise 0. BU{i} is then PU of B{i} and BP{i}.
                double netAdditions = PU(additions, dispositions);
                if (IsHalfYearRuleApplied(i, netAdditions))
                {
                    SetAmount("T1061/350", "BP" + i, (netAdditions / 2D));
                }
                else
                {
                    SetAmount("T1061/350", "BP" + i, 0D);
                }
                SetAmount("T1061/350", "BU" + i, PU(GetAmount("T1061/350", "B" + i), GetAmount("T1061/350", "BP" + i)));
                // The cap is BU{i} times M{i} divided by 100. When it is below the current W{i},
                // W{i} is overwritten directly in the table returned by L.YQ, not through
                // SetAmount. Example: BU = 2000 and M = 30 give 600, so a W of 750 becomes 600.
                double maximumAllowance = GetAmount("T1061/350", "BU" + i) * GetAmount("T1061/350", "M" + i) / 100D;
                if ((allowanceTable != null) && (maximumAllowance < GetAmount("T1061/350", "W" + i)))
                {
                    allowanceTable.Rows[rowIndex]["W" + i] = maximumAllowance;
                }
                // Q{i} is B{i} less W{i} as read back after the possible cap.
                SetAmount("T1061/350", "Q" + i, GetAmount("T1061/350", "B" + i) - GetAmount("T1061/350", "W" + i));
            }
            // Sums W1 to W6, after capping, into page3.VZ, which feeds page2.VK below.
            double totalAllowance = 0;
            for (int j = 1; j < 7; j++)
            {
                totalAllowance = totalAllowance + GetAmount("T1061/350", "W" + j);
            }
            page3.VZ = totalAllowance;

            // Tab.5 Deprense sylviculture et Cases AB6, AB7, AB8
            page3.JQ = page3.IQ * page3.NQ / 100;
            // JQ and UQ apply the percentages NQ and LQ to IQ and TQ; for example, IQ = 5000 with
            // NQ = 40 gives 2000. Their sum KC plus VZ becomes page2.VK, and page4 M, S and L are
            // totalled into page4.U and page2.OZ.
            page3.UQ = page3.TQ * page3.LQ / 100;
            page3.KC = page3.JQ + page3.UQ;
            page2.VK = page3.KC + page3.VZ;
            page4.U = page4.M + page4.S + page4.L;
            page2.OZ = page4.U;

            // Correction des montants dans le T1
            page1.QB = (page1.PK + page1.NK +page1.JK + page1.UK + page1.VK + page1.XZ + page1.KZ + page1.BZ + page1.QZ + page1.CZ +
                    page1.RZ + page1.DZ + page1.FZ + page1.YZ + page1.OZ + page1.WZ + page1.GZ + page1.MZ + page1.EZ + page1.AZ +
                    page1.HZ + page1.SZ + page1.IZ + page1.TZ + page1.PZ + page1.NZ + page1.LZ + page1.JZ + page1.UZ + page1.VZ +
                    page1.XB + page1.KB);

            // Correction des montants dans le T183
            CK.TZ = page1.QB;

            // Deals with IMR line 18 (S12 - amortissements pour perte d'usage)
            ComputeLine18();

            // Tax of a partnership - Taxe d'une entreprise
            page2.NK = page2.IK + page2.PK;
            // Totals the page2 amount fields, including GK just set by ComputeLine18 and NK from
            // the line above, so both must be current before this sum. XZ then adds UK and VK, and
            // KZ is page1.QB less XZ.
            page2.JK = page2.C + page2.R + page2.D + page2.O + page2.W + page2.M + page2.A + page2.S + page2.N + page2.L + page2.U + page2.V + page2.XK + page2.KK + page2.ZK + page2.BK + page2.QK + page2.CK + page2.RK + page2.DK + page2.FK + page2.YK + page2.WK + page2.GK + page2.MK + page2.EK + page2.AK + page2.NK;
            page2.XZ = page2.JK + page2.UK + page2.VK;
            page2.KZ = page1.QB - page2.XZ;
            // The int cast truncates toward zero, so any KZ strictly between -1 and 1, e.g. 0.4 or
            // -0.7, stores 1 in BZ instead of the fraction. Other values are copied unchanged.
            if ((int)page2.KZ == 0)
            {
                page2.BZ = 1;
            }
            else
            {
                page2.BZ = page2.KZ;
            }
            page2.RZ = page2.KZ + page2.QZ + page2.CZ;
            // RZ is KZ plus QZ and CZ. When NJ holds for page1.WK, the full RZ carries to DZ;
            // otherwise WK is applied as a percentage, e.g. RZ = 10000 with WK = 40 gives DZ =
            // 4000.
            if (NJ(page1.WK))
            {
                page2.DZ = page2.RZ;
            }
            else
            {
                page2.DZ = page2.RZ * page1.WK / 100;
            };
            page2.YZ = page2.DZ + page2.FZ;
            // WZ must be set before ComputePage4Deductions, which caps its deduction at WZ floored
            // at 0 and writes page2.GZ. MZ is then WZ less GZ.
            page2.WZ = page2.YZ - page2.OZ;
            ComputePage4Deductions();
            page2.MZ = page2.WZ - page2.GZ;
            // page1.CB normally mirrors page1.QB. It becomes 1 only when PJ holds for MZ and JJ
            // holds for QB.
            if (PJ(page2.MZ))
            {
                if (JJ(page1.QB))
                {
                    page1.CB = 1;
                }
                else
                {
                    page1.CB = page1.QB;
                }
            }
            else
            {
                page1.CB = page1.QB;
            };

            // Runs with MZ as the net amount and sets page4.UZ, which the next block copies into
            // page2.EZ, so it must stay ahead of that block.
            ComputeLossCarryforward(page2.MZ);

            // Mirror of the CB rule: page2.HZ copies MZ unless JJ holds for MZ and PJ holds for
            // page1.QB, in which case it becomes 1.
            if (JJ(page2.MZ))
            {
                if (PJ(page1.QB))
                {
                    page2.HZ = 1;
                }
                else
                {
                    page2.HZ = page2.MZ;
                }
            }
            else
            {
                page2.HZ = page2.MZ;
            };
            // AZ is reset on every run and is set below only in the loss branch.
            page2.EZ = page4.UZ;
            page2.AZ = 0;
            if (page2.EZ < 0)
            {
                // Applies only when EZ is negative and the status flag read through XV is set. The
                // loss is capped at 32500, and the limit is 2500 plus half of PU of the capped
                // loss and 2500; EZ is raised to minus the limit only when the loss exceeds it.
                // Example: EZ = -40000 is first treated as a loss of 32500. AZ takes minus MZ
                // whether or not the limit applied.
                if (XV(page2, "statut_SessionPerduAnterieurement"))
                {
                    double loss = (-page2.EZ);
                    if (loss > 32500)
                    {
                        loss = 32500;
                    }

                    double deductibleLimit = 2500 + (PU(loss, 2500) * 0.5);
                    if (loss > deductibleLimit)
                    {
                        page2.EZ = (-deductibleLimit);
                    }
                    page2.AZ = (-page2.MZ);
                }
            };
            // UK, QZ and YZ are the percentages VK, CZ and OZ of page2.RZ; for example, RZ = 8000
            // with VK = 25 gives UK = 2000.
            page4.UK = page2.RZ * page4.VK / 100;
            page4.QZ = page2.RZ * page4.CZ / 100;
            page4.YZ = page2.RZ * page4.OZ / 100;

            // Deals with partners proportion of unused loss
            CKK();

            // The result is always empty; a date failure shows only through the L.IR or L.ER calls
            // above.
            return "";
        }

        /// <summary>
        /// IMR line 18
        /// </summary>
        private void ComputeLine18()
        {
            // Fills the page5 block and hands its grand total to page2.GK; ZI calls it before
            // summing page2.JK. Four sub-lines each take a computed figure, cap it with a ceiling
            // and copy the result to a reported field: D gets min(JK, VK*XZ), DK gets min(BZ,
            // CZ*RZ), A gets min(AZ - YZ, HZ) and GK gets min(VZ - TZ, XB). Example: JK = 900 with
            // VK = 2 and XZ = 300 gives UK = 600, so KZ and D become 600.
            double sum = 0;
            this.page5.UK = this.page5.VK * this.page5.XZ;

            this.page5.KZ = this.page5.JK;

            if (this.page5.KZ > this.page5.UK)
            {
                this.page5.KZ = this.page5.UK;
            }
            this.page5.D = this.page5.KZ;

            this.page5.QZ = this.page5.CZ * this.page5.RZ;

            this.page5.DZ = this.page5.BZ;

            if (this.page5.DZ > this.page5.QZ)
            {
                this.page5.DZ = this.page5.QZ;
            }
            this.page5.DK = this.page5.DZ;

            // GZ and LZ are 85 percent of MZ and JZ, e.g. MZ = 1000 gives 850.
            this.page5.GZ = this.page5.MZ * 0.85;

            this.page5.EZ = this.page5.AZ - this.page5.YZ;

            this.page5.SZ = this.page5.EZ;

            if (this.page5.SZ > this.page5.HZ)
            {
                this.page5.SZ = this.page5.HZ;
            }
            this.page5.A = this.page5.SZ;

            this.page5.LZ = this.page5.JZ * 0.85;

            this.page5.UZ = this.page5.VZ - this.page5.TZ;

            this.page5.KB = this.page5.UZ;
            if (this.page5.KB > this.page5.XB)
            {
                this.page5.KB = this.page5.XB;
            }
            this.page5.GK = this.page5.KB;

            sum = 0;
            // Sums columns R345, R445 and so on up to R1045, with j from 3 to 10 inserted between
            // R and 45, into V. ToAmount turns empty or non-numeric cells into 0.
            for (int j = 3; j <= 10; j++)
            {
                sum = sum + (ToAmount( this.page5["R" + j + "45"]));
            }
            this.page5.V = sum;

            sum = 0;
            // XK scales V by the ratio Q/C and stays 0 when C fails TJ; for example, V = 1000, Q =
            // 3 and C = 4 give 750. BK then adds KK and ZK.
            if (TJ(this.page5.C))
            {
                sum = this.page5.Q / this.page5.C;
            }
            this.page5.XK = this.page5.V * sum;
            this.page5.BK = this.page5.XK + this.page5.KK + this.page5.ZK;

            // The same steps on columns W355 to W1055, with the ratio QK/CK, give AK, HK and PK.
            // NK combines BK and PK.
            sum = 0;
            for (int j = 3; j <= 10; j++)
            {
                sum = sum + (ToAmount(this.page5["W" + j + "55"]));
            }
            this.page5.AK = sum;

            sum = 0;
            if (TJ(this.page5.CK))
            {
                sum = this.page5.QK / this.page5.CK;
            }
            this.page5.HK = this.page5.AK * sum;
            this.page5.PK = this.page5.HK + this.page5.IK + this.page5.TK;

            this.page5.NK = this.page5.BK + this.page5.PK;

            //echange avec la feuille 1 et 2
            page2.GK = this.page5.NK;
        }

        /// <summary>
        /// Builds the page4 carry-forward chain from netIncome, which ZI passes as page2.MZ, and
        /// ends with page4.UZ, which ZI copies to page2.EZ. SZ is netIncome, TZ adds the prorated
        /// IZ, NZ subtracts PZ, EZ adds GZ and MZ, HZ subtracts AZ, and UZ adds HZ and NZ.
        /// </summary>
        private void ComputeLossCarryforward(double netIncome)
        {
            string startDate = SJ(page1, "date_DebutPeriFiscal");
            string endDate = SJ(page1, "date_FinPeriFiscal");
            // IZ starts at 0, so any path that skips the proration leaves it at 0.
            page4.IZ = 0;
            page4.SZ = netIncome;

            // WZ is rebuilt from page1 RK, DK and FK only when the KC, CC and FC checks on page1
            // all report false. Otherwise its stored value stays.
            if (!page1.KC())
            {
                if (!page1.CC() && !page1.FC())
                {
                    page4.WZ = (page1.RK + page1.DK) + page1.FK;
                }
            }

            // Proration needs both dates at eight characters and the start-up status read through
            // XV from page4. When either condition is missing, PZ is cleared instead.
            if ((startDate.Length == 8) && (endDate.Length == 8))
            {
                if (XV(page4, "statut_EntrepriseEnDebut"))
                { 
                    int startYear = -1;
                    int startMonth = -1;
                    int startDay = -1;
                    int endYear = -1;
                    int endMonth = -1;
                    int endDay = -1;
                    // Parsing uses the fixed substrings yyyy, MM and dd. A non-digit or an
                    // impossible date throws, and the empty catch leaves IZ at 0 and PZ untouched,
                    // so the chain below still runs.
                    try
                    {
                        startYear = Convert.ToInt32(startDate.Substring(0, 4));
                        startMonth = Convert.ToInt32(startDate.Substring(4, 2));
                        startDay = Convert.ToInt32(startDate.Substring(6, 2));

                        endYear = Convert.ToInt32(endDate.Substring(0, 4));
                        endMonth = Convert.ToInt32(endDate.Substring(4, 2));
                        endDay = Convert.ToInt32(endDate.Substring(6, 2));
                        DateTime periodStart = new DateTime(startYear, startMonth, startDay);
                        DateTime periodEnd = new DateTime(endYear, endMonth, endDay);

                        // The reference year comes from RMR.Z and runs from its first day to its
                        // last. Proration happens only when the period ends before that last day.
                        DateTime yearStart = new DateTime(RMR.Z, 1, 1);
                        DateTime yearEnd = new DateTime(RMR.Z, 12, 31);
                        if (periodEnd < yearEnd)
                        {
                            // The denominator defaults to DSB.FU and is replaced by the period
                            // length in days only when the period starts after the year begins.
                            // TotalDays is truncated to int.
                            int periodDays = DSB.FU;
                            if (periodStart > yearStart)
                            {
                                TimeSpan periodLength = periodEnd - periodStart;
                                periodDays = (int)periodLength.TotalDays;
                            }
                            if (periodEnd < yearEnd)
                            {
                                // The ratio is the days remaining to the year end over the period
                                // days; for example, 100 remaining days over a 200-day period
                                // gives 0.5, which LU combines with netIncome. A negative result
                                // is floored at 0.
                                TimeSpan remaining = yearEnd - periodEnd;
                                int remainingDays = (int)remaining.TotalDays;
                                double ratio = (double)remainingDays / (double)periodDays;

                                page4.IZ = LU(netIncome, ratio);
                                if (page4.IZ < 0)
                                {
                                    page4.IZ = 0;
                                }
                            }
                        }
                        else
                        {
                            // A period ending on or after the year end clears PZ and leaves IZ at
                            // 0. In the prorated path, PZ keeps its stored value.
                            page4.PZ = 0;
                        }
                    }
                    catch (Exception)
                    { }
                }
                else
                {
                    page4.PZ = 0;
                }
            }
            else
            {
                page4.PZ = 0;
            }

            page4.SZ = netIncome;
            page4.TZ = page4.IZ + page4.SZ;
            page4.NZ = page4.TZ - page4.PZ;
            page4.EZ = page4.GZ + page4.MZ;
            page4.HZ = page4.EZ - page4.AZ;
            page4.UZ = page4.HZ + page4.NZ;
        }

        /// <summary>
        /// Pour savoir si le formulaire peut être convertit ou non en xml
        /// </summary>
        public override bool BI
        {
            get
            {
                // True as soon as NJ fails for either page1.QB or page2.MZ. CI returns no messages
                // when it is false.
                return !NJ(page1.QB) || !NJ(page2.MZ);
            }
        }

        /// <summary>
        /// Builds a fresh list of messages on each read, each tagged with the form key T1061/350.
        /// The checks are independent, so one form can yield several messages, and some, such as
        /// the partner ones, can appear more than once.
        /// </summary>
        protected override StringCollection CI
        {
            get
            {
                StringCollection messages = new StringCollection();

                // When BI is false, no validation runs at all.
                if (!BI)
                {
                    return messages;
                }

                // Verification petit déclarant pour ensuite changer la couleur d'affichage de des messages de warning si besoin
                DV(messages, SJ(page1, "date_DebutPeriFiscal"), SJ(page1, "date_FinPeriFiscal"), XV(page1, "indic_TypeEntreprisePetitDeclarant"), "T1061/350");

                // Verify NAIC Code
                if ((SJ(page1, "code_ActiviteNaic").Length == 0) || (!NXK(SJ(page1, "code_ActiviteNaic"))))
                {
                    // A missing or NXK-rejected NAICS code is raised with severity erreur when
                    // WPC.C is set, and avertissement otherwise.
                    string severity;
                    if (WPC.C)
                    {
                        severity = "erreur";
                    }
                    else
                    {
                        severity = "avertissement";
                    }
                    messages.Add(WPC.A(YPC.JK, "T1061/350", severity));
                }

                // Verify postal code Québec validity
                if ((SJ(page1, "rue_adrQcAgricoleEntrExploit").Length == 0) || (SJ(page1, "code_PostalAdrQcAgricoleEntrExploit").Length != 6))
                {
                    // Only the first failing postal check adds a message. An empty street or a
                    // postal code not exactly six characters gives DB; otherwise a failing RU
                    // gives ED, and then a failing DU gives AF.
                    messages.Add(WPC.M(YPC.DB, "T1061/350"));
                }
                else if (!RU(SJ(page1, "code_PostalAdrQcAgricoleEntrExploit")))
                {
                    messages.Add(WPC.M(YPC.ED, "T1061/350"));
                }
                else if (!DU(SJ(page1, "code_PostalAdrQcAgricoleEntrExploit")))
                {
                    messages.Add(WPC.M(YPC.AF, "T1061/350"));
                }

                // Verify order of postal code
                if (page1.EQ())
                {
                    // When the EQ check on page1 reports true, AD is added and the page2 checks
                    // below are skipped.
                    messages.Add(WPC.M(YPC.AD, "T1061/350"));
                }
                else
                {
                    // Forms whose XK is not C2042P1_SUFF_e00, the value HI maps to the accrual
                    // method, get PW if any of page2 EK, AK, QZ or CZ passes TJ.
                    if (!page1.XK.Equals("C2042P1_SUFF_e00"))
                    {
                        // Fields not used in CRA origin (it is the same as Quebec code in CRA)
                        if ((TJ(page2.EK)) || (TJ(page2.AK)) || (TJ(page2.QZ)) || (TJ(page2.CZ)))
                        {
                            messages.Add(WPC.M(YPC.PW, "T1061/350"));
                        }
                    }
                }

                // Verify partnership number
                string value = SJ(page1, "NumEngagementPartnership");
                if (value.Length != 0)
                {
                    long number = 0;
                    // A non-empty partnership number must be exactly nine characters and parse as
                    // a long. An empty value raises nothing.
                    if ((value.Length != 9) || (!long.TryParse(value, out number)))
                    {
                        messages.Add(WPC.M(YPC.VG, "T1061/350"));
                    }
                }

                // Verify tax shelter number
                value = SJ(page1, "code_AbriFiscal");
                if (value.Length != 0)
                {
                    // An empty tax shelter code is likewise allowed; otherwise it needs eight
                    // characters and DSB.RJ approval.
                    if ((value.Length != 8) || (!DSB.RJ(value)))
                    {
                        // 8-digit number, starting with a 5 and of a valid format based on Standard MOD-10 (Luhn)
                        messages.Add(WPC.M(YPC.XM, "T1061/350"));
                    }
                }

                // Verify international zone, when English version is used
                if (L.CB.Equals(UT.B))
                {
                    // Runs only when L.CB equals UT.B. The two identifier fields share message ZA,
                    // so if both are empty, ZA is added twice.
                    value = SJ(page1, "categ_ZoneImposInternationale");
                    if (value.Length == 0)
                    {
                        messages.Add(WPC.M(YPC.KA, "T1061/350"));
                    }
                    value = SJ(page1, "identEntrepPourDeterZoneImposInter");
                    if (value.Length == 0)
                    {
                        messages.Add(WPC.M(YPC.ZA, "T1061/350"));
                    }
                    value = SJ(page1, "nomEntrepPourDeterZoneImposInter");
                    if (value.Length == 0)
                    {
                        messages.Add(WPC.M(YPC.ZA, "T1061/350"));
                    }
                }

                // For each of partner slots 1 to 3, a share of 100 or more after int truncation
                // adds KM, so 99.9 passes. A family name without a given name adds ZM; a given
                // name alone raises nothing.
                for (int i = 1; i <= 3; i++)
                {
                    string slot = Convert.ToString(i);
                    int sharePercent = (int)KV(page4["xvi" + slot + "_PartPourCentDeclPersoc"]);
                    if (sharePercent >= 100)
                    {
                        messages.Add(WPC.M(YPC.KM, "T1061/350"));
                    }

                    string lastNameField = "Client" + slot + "_nomFamilAssoc";
                    string firstNameField = "Client" + slot + "_prenomAssoc";
                    if ((!page4.IsNull(lastNameField)) && (page4[lastNameField].ToString().Length != 0))
                    {
                        if ((page4.IsNull(firstNameField)) || (page4[firstNameField].ToString().Length == 0))
                        {
                            messages.Add(WPC.M(YPC.ZM, "T1061/350"));
                        }
                    }
                }

                return messages;
            }
        }

        /// <summary>
        /// Replaces K.Item with a FarmingActivityDataType built from the rows after a fresh ZI run,
        /// and sets ItemElementName to match. Optional elements are set only when their source
        /// passes the length or value checks below.
        /// </summary>
        public override void HI(SelectedFinancialDataType K, int Z)
        {
            FarmingActivityDataType farmingData = new FarmingActivityDataType();

            // L.MQ is forced to true only for the duration of ZI and restored to its earlier value
            // right after.
            bool previousState = L.MQ;
            L.MQ = true;
            ZI();
            L.MQ = previousState;

            // Business number
            string businessNumber = SJ(page1, "NO_ent") + SJ(page1, "ISEQ") + SJ(page1, "DV");
            // The business number is NO_ent, ISEQ and DV joined, and it is omitted unless the
            // result is exactly 15 characters.
            if (businessNumber.Length == 15)
            {
                farmingData.BusinessNumber = businessNumber;
            }

            // Naics code
            farmingData.NAICSCode = SJ(page1, "code_ActiviteNaic");

            // Partnership number
            string text = SJ(page1, "NumEngagementPartnership");
            if (text.Length == 9)
            {
                farmingData.PartnershipNumber = text;
            }

            // Tax shelter number
            text = SJ(page1, "code_AbriFiscal");
            if (text.Length == 8)
            {
                farmingData.TaxShelterNumber = text;
            }

            // Start date of the tax year
            farmingData.FiscalPeriodStartDate = YXK(SJ(page1, "date_DebutPeriFiscal"));

            // End date of the tax year
            farmingData.FiscalPeriodEndDate = YXK(SJ(page1, "date_FinPeriFiscal"));

            // Corporate name
            text = PV(SJ(page1, "nom_NomEntreprise"));
            // The name is cut to 30 characters, and an empty name becomes a single space, so
            // FarmName is always present.
            if (text.Length > 30)
            {
                text = text.Substring(0, 30);
            }
            if (text.Length == 0)
            {
                text = " ";
            }
            farmingData.FarmName = new FarmName();
            farmingData.FarmName.Value = text;

            // Address 
            text = NV(SJ(page1, "rue_adrQcAgricoleEntrExploit"));
            // The street from NV is followed by the place and then the unit, the unit only when it
            // is exactly two characters. The address element is emitted only with a non-empty text
            // and a six-character postal code, after the text is cut to 30.
            string unit = SJ(page1, "appRue_adrQcAgricoleEntrExploit");
            string place = SJ(page1, "ordinateurRue_adrQcAgricoleEntrExploit");
            if (place.Length > 0)
            {
                text = text + " " + place;
            }
            if (unit.Length == 2)
            {
                text = text + " " + unit;
            }
            string postalCode = SJ(page1, "code_PostalAdrQcAgricoleEntrExploit");
            if ((text.Length != 0) && (postalCode.Length == 6))
            {

                if (text.Length > 30)
                {
                    text = text.Substring(0, 30);
                }
                farmingData.FarmAddress = new BusinessAddressType();
                farmingData.FarmAddress.AddressPostalCode = postalCode;

                farmingData.FarmAddress.BusinessAddressStreetText = new BusinessAddressStreetText();
                farmingData.FarmAddress.BusinessAddressStreetText.Value = text;
            }

            // Accounting method code
            if (page1.XK.Equals("C2042P1_SUFF_e00"))    // Comptabilité d’exercice
            {
                // XK equal to C2042P1_SUFF_e00 gives Item2; anything else, including an empty
                // value, gives Item1.
                farmingData.AccountingMethodCode = AccountingMethodCode.Item2;
            }
            else // Comptabilité de caisse
            {
                farmingData.AccountingMethodCode = AccountingMethodCode.Item1;
            }

            // Final business year indicator
            if (XV(page1, "indic_DernierPeriFiscalEntrep"))
            {
                farmingData.FinalBusinessYearIndicator = FinalBusinessYearIndicator.Item1;
                farmingData.FinalBusinessYearIndicatorSpecified = true;
            }

            // Business ownership percent
            if (!page1.GC())
            {
                if (TJ(page1.WK))
                {
                    if (!UJ(page1.WK, 100))
                    {
                        // Ownership is sent as hundredths padded to four digits, and only when
                        // below 100 percent. WK = 5 gives 500 and then "0500", and WK = 25.5 gives
                        // "2550", while WK = 150 gives 15000, which has five digits and is dropped
                        // by the length check. The int cast truncates, so 12.345 becomes 1234.
                        int ownership = (int)(page1.WK * 100);
                        string ownershipText = Convert.ToString(ownership);
                        while (ownershipText.Length < 4)
                        {
                            ownershipText = "0" + ownershipText;
                        }
                        if (ownershipText.Length == 4)
                        {
                            farmingData.BusinessOwnershipPercent = ownershipText;
                            farmingData.BusinessOwnershipPercentSpecified = true;
                        }
                    }
                }
            }

            int count = 0;
            int pageCount = 0;
            double percent;
            string percentText;
            // The web page count is sent as the raw page1.GK text when it parses as a non-zero
            // int. The internet income percentage is considered only inside this branch.
            if (!page1.EC())
            {
                if (page1.GK.Length != 0)
                {
                    if ((int.TryParse(page1.GK, out pageCount)) && (pageCount != 0))
                    {
                        farmingData.IncomeEarnedWebPageCount = page1.GK;

                        percent = 0;
                        if (!page1.QR())
                        {
                            if (page1.TK.Length > 0)
                            {
                                // The percentage must parse and be positive; it is then capped at
                                // 100, truncated and zero-padded to three digits, so 7.9 becomes
                                // "007" and 250 becomes "100".
                                if (double.TryParse(page1.TK, out percent) && (percent > 0))
                                {
                                    if (percent > 100)
                                    {
                                        percent = 100;
                                    }
                                    percentText = Convert.ToString((int)percent);
                                    while (percentText.Length < 3)
                                    {
                                        percentText = "0" + percentText;
                                    }
                                    farmingData.InternetGrossIncomePercentage = percentText;
                                    farmingData.InternetGrossIncomePercentageSpecified = true;
                                }
                            }
                        }
                    }
                }
            }

            // Webpage address (max 5)
            count = 0;
            // The first pass counts addresses longer than five characters to size the array. The
            // second pass must apply the same five conditions in the same order so the indexes
            // line up.
            if (!page1.SC())
            {
                if (page1.MK.Length > 5)
                {
                    count++;
                }
            }
            if (!page1.NC())
            {
                if (page1.EK.Length > 5)
                {
                    count++;
                }
            }
            if (!page1.UC())
            {
                if (page1.AK.Length > 5)
                {
                    count++;
                }
            }
            if (!page1.XR())
            {
                if (page1.HK.Length > 5)
                {
                    count++;
                }
            }
            if (!page1.ZR())
            {
                if (page1.IK.Length > 5)
                {
                    count++;
                }
            }
            farmingData.WebPageAddressText = new WebPageAddressText[count];

            count = 0;
            if (!page1.SC())
            {
                if (page1.MK.Length > 5)
                {
                    farmingData.WebPageAddressText[count] = new WebPageAddressText();
                    farmingData.WebPageAddressText[count].Value = page1.MK;
                    count++;
                }
            }
            if (!page1.NC())
            {
                if (page1.EK.Length > 5)
                {
                    farmingData.WebPageAddressText[count] = new WebPageAddressText();
                    farmingData.WebPageAddressText[count].Value = page1.EK;
                    count++;
                }
            }
            if (!page1.UC())
            {
                if (page1.AK.Length > 5)
                {
                    farmingData.WebPageAddressText[count] = new WebPageAddressText();
                    farmingData.WebPageAddressText[count].Value =  page1.AK;
                    count++;
                }
            }
            if (!page1.XR())
            {
                if (page1.HK.Length > 5)
                {
                    farmingData.WebPageAddressText[count] = new WebPageAddressText();
                    farmingData.WebPageAddressText[count].Value = page1.HK;
                    count++;
                }
            }
            if (!page1.ZR())
            {
                if (page1.IK.Length > 5)
                {
                    farmingData.WebPageAddressText[count] = new WebPageAddressText();
                    farmingData.WebPageAddressText[count].Value = page1.IK;
                }
            }

            // Data lines
            count = 0;
            DataRow sourceRow;
            // Two passes over returnLines: the first counts non-zero amounts to size the array,
            // and the second fills it. Both use the same int test, so amounts between -1 and 1,
            // e.g. 0.75, are left out.
            for (int i = 0; i < returnLines.GetLength(0); i++)
            {
                // Routes by form key as described on returnLines; any key other than the three
                // listed reads from page4.
                switch (returnLines[i, 2])
                {
                    case "T1061/350":
                        sourceRow = page1;
                        break;
                    case "T1032/350":
                        sourceRow = page2;
                        break;
                    case "T1064/350":
                        sourceRow = page3;
                        break;
                    default:
                        sourceRow = page4;
                        break;
                }
                if ((int)KV(sourceRow[returnLines[i, 1]]) != 0)
                {
                    count++;
                }
            }
            GenericReturnLineType[] lines = new GenericReturnLineType[count];
            count = 0;
            for (int i = 0; i < returnLines.GetLength(0); i++)
            {
                switch (returnLines[i, 2])
                {
                    case "T1061/350":
                        sourceRow = page1;
                        break;
                    case "T1032/350":
                        sourceRow = page2;
                        break;
                    case "T1064/350":
                        sourceRow = page3;
                        break;
                    default:
                        sourceRow = page4;
                        break;
                }

                double amount = KV(sourceRow[returnLines[i, 1]]);
                if ((int)amount != 0)
                {
                    // Rounding to two places does not change the integer CXK receives, because the
                    // cast truncates: 1234.56 is sent as 1234 and -20.9 as -20.
                    amount = Math.Round(amount, 2);
                    lines[count++] = CXK(returnLines[i, 0], (int)amount);
                }
            }
            farmingData.ReturnLine = lines;

            /* éliminer de cette section les montants zéro ou supérieurs à 999 999,99 */
            int partnerCount = 0;
            string slot;
            string lastNameField;
            string firstNameField;
            int sharePercent;
            for (int i = 1; i <= 3; i++)
            {
                slot = Convert.ToString(i);
                lastNameField = "Client" + slot + "_nomFamilAssoc";
                firstNameField = "Client" + slot + "_prenomAssoc";
                // The share is scaled by 10000, so 12.5 becomes 125000. Only scaled values above 0
                // and below 999999.99 count, which excludes 100 (1000000). A slot also needs at
                // least one of the two names, or continue skips it.
                sharePercent = (int)(KV(page4["xvi" + slot + "_PartPourCentDeclPersoc"]) * 10000);
                if ((sharePercent > 0) && (sharePercent < 999999.99))
                {
                    if ((page4.IsNull(lastNameField)) || (page4[lastNameField].ToString().Length == 0))
                    {
                        if (page4.IsNull(firstNameField))
                        {
                            continue;
                        }
                        else if (page4[firstNameField].ToString().Length == 0)
                        {
                            continue;
                        }
                    }
                    partnerCount++;
                }
            }
            if (partnerCount != 0)
            {
                // The fill pass repeats the share and name tests of the counting pass so the array
                // is filled exactly. Each partner gets a family name, a given name or both, each
                // cut by TV to 30.
                farmingData.PartnerCoOwnerData = new PartnerCoOwnerDataType[partnerCount];
                count = 0;
                for (int i = 1; i <= 3; i++)
                {
                    slot = Convert.ToString(i);
                    sharePercent = (int)(KV(page4["xvi" + slot + "_PartPourCentDeclPersoc"]) * 10000);
                    if ((sharePercent > 0) && (sharePercent < 999999.99))
                    {
                        lastNameField = "Client" + slot + "_nomFamilAssoc";
                        firstNameField = "Client" + slot + "_prenomAssoc";
                        if ((page4.IsNull(lastNameField)) || (page4[lastNameField].ToString().Length == 0))
                        {
                            if (page4.IsNull(firstNameField))
                            {
                                continue;
                            }
                            else if (page4[firstNameField].ToString().Length == 0)
                            {
                                continue;
                            }
                        }

                        PartnerCoOwnerDataType partner = new PartnerCoOwnerDataType();
                        farmingData.PartnerCoOwnerData[count++] = partner;

                        if ((!page4.IsNull(lastNameField)) && (page4[lastNameField].ToString().Length != 0))
                        {
                            partner.PartnerName = new IndividualNameType();
                            partner.PartnerName.FamilyName = new FamilyName1();
                            partner.PartnerName.FamilyName.Value = TV(page4[lastNameField].ToString(), 30);
                        }

                        if ((!page4.IsNull(firstNameField)))
                        {
                            if (page4[firstNameField].ToString().Length != 0)
                            {
                                if (partner.PartnerName == null)
                                {
                                    partner.PartnerName = new IndividualNameType();
                                }
                                partner.PartnerName.GivenName = new GivenName1();
                                partner.PartnerName.GivenName.Value = TV(page4[firstNameField].ToString(), 30);
                            }
                        }
                        // The stored percent is the scaled integer, so 12.5 percent is sent as
                        // 125000.
                        partner.PartnerBusinessOwnershipPercent = sharePercent;
                    }
                }
            }

            K.Item = farmingData;
            K.ItemElementName = ItemChoiceType.FarmingActivityData;
        }

        /// <summary>
        /// Builds one string record in a fixed order. It holds code 11130, Data.QC, the accounting
        /// method digit, NAICS, QK.Z, name, address, postal code, both dates, the partnership
        /// number, ownership, tax shelter code, final-year flag, business number, page count, two
        /// web addresses, the internet percentage, three blank partner blocks and the return lines,
        /// closed by a brace. Widths come from IV and VV, but the dates are appended with no width
        /// applied here, so positions after them depend on their length.
        /// </summary>
        public override string KI()
        {
            string record = "11130";

            record = record + Data.QC;

            // Uses the same marker as HI: C2042P1_SUFF_e00 gives 3, and anything else gives 2.
            if (page1.XK.Equals("C2042P1_SUFF_e00"))
            {
                record = record + "3";
            }
            else
            {
                record = record + "2";
            }

            record = record + IV(SJ(page1, "code_ActiviteNaic"), 6, '0');

            record = record + QK.Z.ToString();

            record = record + IV(PV(SJ(page1, "nom_NomEntreprise")), 30);

            string text = NV(SJ(page1, "rue_adrQcAgricoleEntrExploit"));
            string unit = SJ(page1, "appRue_adrQcAgricoleEntrExploit");
            string place = SJ(page1, "ordinateurRue_adrQcAgricoleEntrExploit");
            if (place.Length > 0)
            {
                text = text + " " + place;
            }
            if (unit.Length == 2)
            {
                text = text + " " + unit;
            }
            record = record + IV(text, 30);

            record = record + IV(SJ(page1, "code_PostalAdrQcAgricoleEntrExploit"), 6, ' ');

            record = record + SJ(page1, "date_DebutPeriFiscal");
            record = record + SJ(page1, "date_FinPeriFiscal");

            record = record + IV(SJ(page1, "NumEngagementPartnership"), 9, '0');

            // Ownership defaults to "0" and follows the same hundredths rule as HI, but without
            // the four-digit length check; for example, WK = 5 gives "500" before IV applies width
            // 4.
            text = "0";
            if (!page1.GC())
            {
                if (TJ(page1.WK))
                {
                    if (!UJ(page1.WK, 100))
                    {
                        int ownership = (int)(page1.WK * 100);
                        text = Convert.ToString(ownership);
                    }
                }
            }
            record = record + IV(text, 4, '0');

            record = record + IV(SJ(page1, "code_AbriFiscal"), 8, ' ');

            if (XV(page1, "indic_DernierPeriFiscalEntrep"))
            {
                record = record + "1";
            }
            else
            {
                record = record+ "0";
            }

            text = SJ(page1, "NO_ent") + SJ(page1, "ISEQ") + SJ(page1, "DV");
            record = record + IV(text, 15);

            // When the EC check reports true or GK is empty, a 0 goes into the four-character slot
            // instead of the count.
            if (!page1.EC())
            {
                if (page1.GK.Length > 0)
                {
                    record = record + VV(page1.GK, 4, ' ');
                }
                else
                {
                    record = record + VV("0", 4, ' ');
                }
            }
            else
            {
                record = record + VV("0", 4, ' ');
            }

            record = record + VV(SJ(page1, "url_AdrSiteWebDeEntrep1"), 96, ' ');

            record = record + VV(SJ(page1, "url_AdrSiteWebDeEntrep2"), 96, ' ');

            // Unlike HI, the percentage here does not depend on the page count and is not required
            // to be positive. It is capped at 100 and truncated, and a missing or unparsable value
            // writes 0.
            double percent = 0;
            if (!page1.QR() && (page1.TK.Length > 0) && double.TryParse(page1.TK, out percent))
            {
                if (percent > 100)
                {
                    percent = 100;
                }
                text = Convert.ToString((int)percent);
                record = record + IV(text, 3, ' ');
            }
            else
            {
                record = record + VV("0", 3, ' ');
            }

            // Partner data is always written as three blank blocks, each of two 30-wide fields and
            // two single spaces.
            for (int i = 0; i < 3; i++)
            {
                record = record + IV(" ", 30);
                record = record + IV(" ", 30);
                record = record + " ";
                record = record + " ";
            }

            // Return lines are joined by "-", and a negative amount also carries "-" before its
            // digits; for example, f228e = 1500 and vaisseaux = -200 give f228e1500-vaisseaux-200.
            // Amounts that fail TJ or truncate to 0 after rounding are skipped, and isFirst keeps
            // a separator off the first line.
            bool isFirst = true;
            DataRow sourceRow;
            for (int i = 0; i < returnLines.GetLength(0); i++)
            {
                switch (returnLines[i, 2])
                {
                    case "T1061/350":
                        sourceRow = page1;
                        break;
                    case "T1032/350":
                        sourceRow = page2;
                        break;
                    case "T1064/350":
                        sourceRow = page3;
                        break;
                    default:
                        sourceRow = page4;
                        break;
                }
                double amount = KV(sourceRow[returnLines[i, 1]]);
                if (TJ(amount))
                {
                    amount = Math.Round(amount, 2);
                    if ((int)amount != 0)
                    {
                        if (!isFirst)
                        {
                            record = record + "-";
                        }
                        else
                        {
                            isFirst = false;
                        }
                        text = Convert.ToString((int)Math.Abs(amount));
                        record = record + returnLines[i, 0] + (amount > 0 ? "" : "-") + text;
                    }
                }
            }
            // The closing brace is always appended, even when no return line qualified.
            record = record + "}";
            return record;
        }
        
        /// <summary>
        /// Fills the TP1D form K from page1 and the return lines, storing Z as DF9002. Most
        /// optional fields are set only when their source meets a length or parse test, and fields
        /// that fail are left as K already held them. Unlike HI, the name is cut to 30 without PV,
        /// and amounts are written as doubles rather than truncated integers.
        /// </summary>
        public void RSK(TP1DDeclarationFormulaire_TP1DFederales K, byte Z)
        {
            // Profil du contribuable dans le cadre du programme PAIR
            K.DF9002 = Z;
            K.DF9002Specified = true;

            // Code d’identification du programme Impôt-Résultat
            K.DF9006 = "11130";

            // Code d’activité de l’entreprise
            uint naicsCode = 0;
            // DF9007 stays unset when the NAICS code does not parse as an unsigned integer.
            if (uint.TryParse(SJ(page1, "code_ActiviteNaic"), out naicsCode))
            {
                K.DF9007 = naicsCode;
            }

            // Nom de l’entreprise
            string text = SJ(page1, "nom_NomEntreprise");
            if (text.Length > 30)
            {
                text = text.Substring(0, 30);
            }
            if (text.Length != 0)
            {
                K.DF9008 = text;
            }

            // Rue de l’Adresse
            text = NV(SJ(page1, "rue_adrQcAgricoleEntrExploit"));
            if (text.Length != 0)
            {
                if (text.Length > 30)
                {
                    text = text.Substring(0, 30);
                }
                K.DF9009 = text;
            }

            // Unité de l’Adresse
            string unit = SJ(page1, "appRue_adrQcAgricoleEntrExploit");

            // Lieu sur l’Adresse
            text = JV(SJ(page1, "ordinateurRue_adrQcAgricoleEntrExploit"));
            if (text.Length > 30)
            {
                text = text.Substring(0, 30);
            }
            // DF900A is always assigned, even when empty after JV and the 30-character cut. The
            // unit is not appended to any text here; it goes through DXK into DF900B.
            K.DF900A = text;

            // Type d’Adresse
            K.DF900B = DXK(unit);

            // Code Postal de l’Adresse
            string value = SJ(page1, "code_PostalAdrQcAgricoleEntrExploit");
            if (value.Length == 6)
            {
                K.DF9010 = value;
            }

            // Année et Mois de début de l’Exercice financier (en convention)
            K.DF9011 = FXK(SJ(page1, "date_DebutPeriFiscal"));

            // Année et Mois de fin de l’Exercice financier (en convention)
            K.DF9012 = FXK(SJ(page1, "date_FinPeriFiscal"));

            // Méthode comptable
            if (page1.XK.Equals("C2042P1_SUFF_e00"))
            {
                K.DF9015 = "3";
            }
            else
            {
                K.DF9015 = "2";
            }

            // Numéro d’ident de la Société de Pers
            value = SJ(page1, "NumEngagementPartnership");
            if (value.Length != 0)
            {
                long partnershipNumber = 0;
                if ((value.Length == 9) && (long.TryParse(value, out partnershipNumber)))
                {
                    K.DF9016 = value;
                }
            }

            // Pourcentage de propriété des associés à l’[entreprise]
            if (!page1.GC())
            {
                if (TJ(page1.WK))
                {
                    // DF9017 is the raw percentage formatted with the current culture, so 25.5 can
                    // become "25,5" under a French culture. It is set whenever WK passes TJ,
                    // without the below-100 test that HI and KI apply.
                    K.DF9017 = String.Format("{0}", page1.WK);
                    K.DF9017Specified = true;
                }
            }

            // Numéro d’abri fiscal
            value = SJ(page1, "code_AbriFiscal");
            if (value.Length == 8)
            {
                K.DF9018 = value;
            }

            // Indicateur de dernier exercice de l’entreprise
            if (XV(page1, "indic_DernierPeriFiscalEntrep"))
            {
                K.DF9019 = "1";
            }

            // Numéro de l’incubateur
            value = SJ(page1, "Numero_Incubateur");
            // The incubator number is copied only when it is exactly 16 characters.
            if (value.Length == 16)
            {
                K.DF9020 = value;
            }

            // Bloc Informations Financières
            TP1DDeclarationFormulaire_TP1DFederalesInformations_financieres financialData = new TP1DDeclarationFormulaire_TP1DFederalesInformations_financieres();
            K.Informations_financieres = financialData;
            DataRow sourceRow;
            // The empty financial block is serialized through EXK and DSB.MXK into an XmlDocument,
            // so elements named ADRIC_ plus the line name can be appended to its root. The
            // document is then deserialized back through GXK, and the as cast leaves
            // Informations_financieres null if GXK returns another type.
            XmlDocument document = DSB.MXK(EXK(K.Informations_financieres));
            XmlElement root = document.DocumentElement;
            for (int i = 0; i < returnLines.GetLength(0); i++)
            {
                switch (returnLines[i, 2])
                {
                    case "T1061/350":
                        sourceRow = page1;
                        break;
                    case "T1032/350":
                        sourceRow = page2;
                        break;
                    case "T1064/350":
                        sourceRow = page3;
                        break;
                    default:
                        sourceRow = page4;
                        break;
                }
                double amount = KV(sourceRow[returnLines[i, 1]]);
                // The threshold is strictly above 0.02 in magnitude, so 0.02 is skipped and 0.03
                // is written. The value text uses the current culture's format with no rounding.
                if ((amount > 0.02) || (amount < -0.02))
                {
                    XmlNode element = document.CreateElement("ADRIC_" + returnLines[i, 0]);
                    element.InnerText = String.Format("{0}", amount);
                    root.AppendChild(element);
                }
            }
            K.Informations_financieres = GXK(document, new XmlSerializer(typeof(TP1DDeclarationFormulaire_TP1DFederalesInformations_financieres))) as TP1DDeclarationFormulaire_TP1DFederalesInformations_financieres;
        }

        /// <summary>
        /// Copies row Z of the five forms from K into the RMR that NGR.TZ returns for K.VZ, and
        /// fills the partner slot whose name matches this client. Returns false without copying
        /// when K.UZ is false or no slot matches, and false if any copy throws; the finally block
        /// still runs after a throw.
        /// </summary>
        static public bool SHK(RMR K, int Z)
        {
            // T1061 columns skipped during the copy; ratioPourcDependanceMarcheAmerNord is written
            // separately from the matched partner's share. The later tables skip only ListeAssoc
            // and fact_EstimationTaxePortuaire1.
            string[] excludedColumns = { "ListeAssoc", "populationsagricoles", "NO_ent", "ISEQ", "DV", "ratioPourcDependanceMarcheAmerNord" };
            if (!K.UZ)
            {
                K.ER(DPC.B, YPC.JN);
                return false;
            }
            RMR target = NGR.TZ(K.VZ);
            KBQ row1 = K.RQ.T2042P1.Rows[Z] as KBQ;
            ZBQ row2 = K.RQ.T2042P2.Rows[Z] as ZBQ;
            BBQ row3 = K.RQ.T2042P3.Rows[Z] as BBQ;
            QBQ row4 = K.RQ.T2042P4.Rows[Z] as QBQ;
            CBQ row5 = K.RQ.T2042P5.Rows[Z] as CBQ;
            // clientName is read from the target. A slot matches when its field equals the name
            // ignoring case or contains it case-sensitively, and only when its VC, OR or UR check
            // reports false. Slots are tried in the order PK, XZ, RZ, giving the slot codes 6, 2
            // and x.
            string clientName = target.UC("AGRICOLE", "COTISATION REER");
            string partnerSlot = "";
            if (((!row4.VC()) && ((row4.PK.Equals(clientName, StringComparison.OrdinalIgnoreCase) || row4.PK.Contains(clientName)))))
            {
                partnerSlot = "6";
            }
            else if (((!row4.OR()) && ((row4.XZ.Equals(clientName, StringComparison.OrdinalIgnoreCase) || row4.XZ.Contains(clientName)))))
            {
                partnerSlot = "2";
            }
            else if (((!row4.UR()) && ((row4.RZ.Equals(clientName, StringComparison.OrdinalIgnoreCase) || row4.RZ.Contains(clientName)))))
            {
                partnerSlot = "x";
            }
            // With no matching slot, K.ER is called with PN and nothing is copied.
            if (partnerSlot.Length == 0)
            {
                K.ER(DPC.B, YPC.PN);
                return false;
            }
            try
            {
                // For each form, the target receives EQ with the form key before its columns are
                // written through JQ. Each value is read from K through XR with the same form and
                // column.
                target.EQ("T1061");
                foreach (System.Data.DataColumn column in row1.Table.Columns)
                {
                    bool excluded = false;
                    foreach (string excludedColumn in excludedColumns)
                    {
                        if (excludedColumn.Equals(column.ColumnName))
                        {
                            excluded = true;
                        }
                    }
                    if (!excluded)
                    {
                        target.JQ("T1061", column.ColumnName, Z, K.XR("T1061", column.ColumnName, Z));
                    }
                }
                target.JQ("T1061", "ratioPourcDependanceMarcheAmerNord", Z, K.SC(UT.B, "xvi" + partnerSlot + "_PartPourCentDeclPersoc", Z));
                target.EQ("T1032");
                foreach (System.Data.DataColumn column in row2.Table.Columns)
                {
                    if (!column.ColumnName.Equals("ListeAssoc"))
                    {
                        if (!column.ColumnName.Equals("fact_EstimationTaxePortuaire1"))
                        {
                            target.JQ("T1032", column.ColumnName, Z, K.XR("T1032", column.ColumnName, Z));
                        }
                    }
                }
                target.EQ("T1064");
                foreach (System.Data.DataColumn column in row3.Table.Columns)
                {
                    if (!column.ColumnName.Equals("ListeAssoc"))
                    {
                        if (!column.ColumnName.Equals("fact_EstimationTaxePortuaire1"))
                        {
                            target.JQ("T1064", column.ColumnName, Z, K.XR("T1064", column.ColumnName, Z));
                        }
                    }
                }
                target.EQ(UT.B);
                foreach (System.Data.DataColumn column in row4.Table.Columns)
                {
                    if (!column.ColumnName.Equals("ListeAssoc"))
                    {
                        if (!column.ColumnName.Equals("fact_EstimationTaxePortuaire1"))
                        {
                            target.JQ(UT.B, column.ColumnName, Z, K.XR(UT.B, column.ColumnName, Z));
                        }
                    }
                }
                // After the UT.B columns, four fields of the matched slot are overwritten: two
                // from K.UC, the share from row1.WK, and the name pair from K.UC with UT.USA.
                target.JQ(UT.B, "xvi" + partnerSlot + "populationsagricoles", Z, K.UC("AGRICOLE", "COTISATION REER"));
                target.JQ(UT.B, "Client" + partnerSlot + "_prenomAssoc", Z, K.UC("AGRICOLE", "REENREGISTREMENT"));
                target.JQ(UT.B, "xvi" + partnerSlot + "_PartPourCentDeclPersoc", Z, row1.WK);
                target.JQ(UT.B, "xvi" + partnerSlot + "NOM_PRENOM_ASSOC", Z, K.UC(UT.USA, "xvi" + partnerSlot + "NOM_PRENOM_ASSOC", Z));
                target.EQ("T1141");
                foreach (System.Data.DataColumn column in row5.Table.Columns)
                {
                    if (!column.ColumnName.Equals("ListeAssoc"))
                    {
                        if (!column.ColumnName.Equals("fact_EstimationTaxePortuaire1"))
                        {
                            target.JQ("T1141", column.ColumnName, Z, K.XR("T1141", column.ColumnName, Z));
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any exception ends the copy with false, and whatever was written to the target
                // before the throw stays there.
                return false;
            }
            finally
            {
                // Runs on success and failure alike: AQ on T1061, HQ cleared, and the NAICS code
                // rewritten from K.UC.
                target.AQ("T1061");
                target.HQ = false;
                target.TQ("T1061", "code_ActiviteNaic", Z, K.UC("T1061", "code_ActiviteNaic", Z));                
            }
            return true;
        }

        /// <summary>
        /// Blanks row Z of all five forms in K by writing an empty string to every column except
        /// ListeAssoc and fact_EstimationTaxePortuaire1. It follows the same EQ, JQ and finally
        /// pattern as SHK, and returns false if a write throws, leaving the row partly cleared.
        /// </summary>
        static public bool IHK(RMR K, int Z)
        {
            KBQ row1 = K.RQ.T2042P1.Rows[Z] as KBQ;
            ZBQ row2 = K.RQ.T2042P2.Rows[Z] as ZBQ;
            BBQ row3 = K.RQ.T2042P3.Rows[Z] as BBQ;
            QBQ row4 = K.RQ.T2042P4.Rows[Z] as QBQ;
            CBQ row5 = K.RQ.T2042P5.Rows[Z] as CBQ;

            try
            {
                K.EQ("T1061");
                foreach (System.Data.DataColumn column in row1.Table.Columns)
                {
                    if (!column.ColumnName.Equals("ListeAssoc"))
                    {
                        if (!column.ColumnName.Equals("fact_EstimationTaxePortuaire1"))
                        {
                            K.JQ("T1061", column.ColumnName, Z, "");
                        }
                    }
                }
                K.EQ("T1032");
                foreach (System.Data.DataColumn column in row2.Table.Columns)
                {
                    if (!column.ColumnName.Equals("ListeAssoc"))
                    {
                        if (!column.ColumnName.Equals("fact_EstimationTaxePortuaire1"))
                        {
                            K.JQ("T1032", column.ColumnName, Z, "");
                        }
                    }
                }
                K.EQ("T1064");
                foreach (System.Data.DataColumn column in row3.Table.Columns)
                {
                    if (!column.ColumnName.Equals("ListeAssoc"))
                    {
                        if (!column.ColumnName.Equals("fact_EstimationTaxePortuaire1"))
                        {
                            K.JQ("T1064", column.ColumnName, Z, "");
                        }
                    }
                }
                K.EQ(UT.B);
                foreach (System.Data.DataColumn column in row4.Table.Columns)
                {
                    if (!column.ColumnName.Equals("ListeAssoc"))
                    {
                        if (!column.ColumnName.Equals("fact_EstimationTaxePortuaire1"))
                        {
                            K.JQ(UT.B, column.ColumnName, Z, "");
                        }
                    }
                }
                K.EQ("T1141");
                foreach (System.Data.DataColumn column in row5.Table.Columns)
                {
                    if (!column.ColumnName.Equals("ListeAssoc"))
                    {
                        if (!column.ColumnName.Equals("fact_EstimationTaxePortuaire1"))
                        {
                            K.JQ("T1141", column.ColumnName, Z, "");
                        }
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                // As in SHK, the finally block always runs AQ on T1061, clears HQ and writes an
                // empty NAICS code through TQ.
                K.AQ("T1061");
                K.HQ = false;
                K.TQ("T1061", "code_ActiviteNaic", Z, "");
            }
            return true;
        }
    }
}
