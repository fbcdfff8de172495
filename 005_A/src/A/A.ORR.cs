/*
 * Keeps one TP128 form instance of the tax data set in step with its source fields, derives its
 * totals and validation messages, and builds its XML declaration. The constructor finds the form
 * row, the two contribution rows and the totals row for occurrence Z. The static MappingTable,
 * read once from an embedded XML resource, lists source-to-target field pairs. InitializeFields
 * copies every mapped pair, while ZI(K, Z) recopies only the pair whose source was edited; both ZI
 * overloads end in CSK, which runs InitializeFields on its first call and then recomputes rates,
 * per-employer amounts and row totals. RSK then fills a declaration object from these rows.
 */
using System;
using System.Reflection;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Data;
using System.Collections.Specialized;

using ZenleRex;
using ZenleRex.TaxEngine2014;
using MRQXML = ZenleRex.TaxEngine2014.MRQXML;

namespace A
{
    /// <summary>
    /// Overrides BI, IN, CI, TN and both ZI overloads of YRR; all instance work reads and writes
    /// the rows found once in the constructor.
    /// </summary>
    public class ORR : YRR
    {
        /// <summary>
        /// Tax data set taken from K.FZ; every row field below points into its tables.
        /// </summary>
        TaxQCDataRep taxData;
        /// <summary>
        /// The TP128 row whose B equals the occurrence number passed to the constructor; almost
        /// every method reads or writes it.
        /// </summary>
        TaxQCDataRep.HKR formRow = null;
        TaxQCDataRep.SKR totalRow = null;
        /// <summary>
        /// Rows of TP1086_23_12 and TP1086_23_12A for the same occurrence; CSK and RSK check them
        /// for null before use.
        /// </summary>
        TaxQCDataRep.WKR contributionRow = null;
        TaxQCDataRep.MKR contributionRowA = null;
        /// <summary>
        /// Set by CSK after its first InitializeFields call, so the full field copy runs once per
        /// instance; later calls to CSK skip it.
        /// </summary>
        bool initialized = false;

        /// <summary>
        /// Z is the occurrence number. Each loop stops at the first row whose B equals Z; if none
        /// matches, the field keeps the last row visited, or stays null when the table is empty.
        /// </summary>
        public ORR(RMR K, int Z)
            : base(K, Z)
        {
            taxData = K.FZ as TaxQCDataRep;
            foreach (DataRow row in taxData.TP128.Rows)
            {
                formRow = row as TaxQCDataRep.HKR;
                if (formRow.B == Z)
                    break;
            }
            foreach (DataRow row in taxData.TP1086_23_12.Rows)
            {
                contributionRow = row as TaxQCDataRep.WKR;
                if (contributionRow.B == Z)
                    break;
            }
            foreach (DataRow row in taxData.TP1086_23_12A.Rows)
            {
                contributionRowA = row as TaxQCDataRep.MKR;
                if (contributionRowA.B == Z)
                    break;
            }
            // The totals table must hold at least one row, since row 0 is read without a check.
            totalRow = taxData.TP128T.Rows[0] as TaxQCDataRep.SKR;


        }//End constructor


        static char carriageReturn = Convert.ToChar(13);
        //Préparation des lignes du TP-776.P1, s'il s'agit d'une page 1 pour construire les champs du TP-128
        static DataTable mappingTable = null;
        /// <summary>
        /// ZI compares the edited field name against these arrays to decide whether the two sums or
        /// the copied field must be recomputed.
        /// </summary>
        static string[] firstSumFields = { DER.Z(61075),DER.Z(61086),DER.Z(61152) };
        static string[] secondSumFields = { DER.Z(66793),DER.Z(66808),DER.Z(66868) };
        static string[] copyFields = { DER.Z(66668),DER.Z(66668),DER.Z(60780) };




        /// <summary>
        /// Lazily loads the mapping from an XML resource in this assembly and caches the copied
        /// table in a static field, so the resource is read once per process and shared by every
        /// instance.
        /// </summary>
        static DataTable MappingTable
        {
            get
            {
                if (mappingTable != null)
                    return mappingTable;

                Assembly assembly = Assembly.GetExecutingAssembly();
                Stream stream = assembly.GetManifestResourceStream(DSB.N + DER.Z(1221680));
                DataSet dataSet = new DataSet();
                XmlReadMode readMode = dataSet.ReadXml(stream);

                // Copy() detaches the table from the temporary DataSet, so only the table is kept.
                mappingTable = dataSet.Tables[DER.Z(1221741)].Copy();

                return mappingTable;
            }
        }
        /// <summary>
        /// Returns false only when NJ holds for all three of FB, PK and CR, the fields CSK computes
        /// last; any one of them failing NJ makes it true.
        /// </summary>
        public override bool BI
        {
            get
            {
                if (NJ(formRow.FB))
                {
                    if (NJ(formRow.PK))
                    {
                        if (NJ(formRow.CR))
                            return false;
                        else
                            return true;
                    }
                    else
                        return true;
                }
                else
                    return true;
            }
        }
        protected override bool IN
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Copies every mapping pair for occurrence VH, rebuilds the two sums and the residence
        /// field, strips a duplicated Q from C, and ends with ApplyPercentage. The copy must come
        /// first so the scaling works on fresh source values and is not applied twice.
        /// </summary>
        private void InitializeFields()
        {
            DataTable table = MappingTable;
            string sourceTable = "";
            string sourceField = "";
            string targetTable = "";
            string targetField = "";
            // Each mapping row supplies four string columns, the source table and field and the
            // target table and field; a null cell makes the string cast throw.
            foreach (DataRow row in table.Rows)
            {
                sourceTable = (string)row[DER.Z(1221758)];
                sourceField = (string)row[DER.Z(1221767)];
                targetTable = (string)row[DER.Z(1221776)];
                targetField = (string)row[DER.Z(1221785)];
                L.JQ(targetTable, targetField, VH, L.XR(sourceTable, sourceField, VH));
            }
            // Each sum adds three T776P1 fields that also appear in firstSumFields or
            // secondSumFields, so ZI can redo only the sum that an edit touches.
            double firstSum = HJ(L.RQ.T776P1, DER.Z(61075), VH) +
                        HJ(L.RQ.T776P1, DER.Z(61086), VH) +
                        HJ(L.RQ.T776P1, DER.Z(61152), VH);
            L.JQ(DER.Z(22313), DER.Z(92406), VH, firstSum);

            double secondSum = HJ(L.RQ.T776P1, DER.Z(66793), VH) +
                        HJ(L.RQ.T776P1, DER.Z(66808), VH) +
                        HJ(L.RQ.T776P1, DER.Z(66868), VH);
            L.JQ(DER.Z(22313), DER.Z(92500), VH, secondSum);
            string residence = SJ(L.RQ.T776P1, DER.Z(66607), VH);
            L.JQ(taxData.TP128, DER.Z(87887), VH, GU(residence));


            // CI and RSK join Q, a separator and C into one profession code. When C already
            // contains Q, this removes every occurrence of Q, trims, and strips the separator left
            // in front, so Q is not written twice.
            if (!formRow.GR() && formRow.Q.Length != 0)
            {
                if (!formRow.ER() && formRow.C.Length != 0)
                {
                    if (formRow.C.Contains(formRow.Q))
                    {
                        formRow.C = formRow.C.Replace(formRow.Q, "");
                        formRow.C = formRow.C.Trim();
                        if (formRow.C.StartsWith(DER.Z(25012)))
                            formRow.C = formRow.C.Replace(DER.Z(25012), "");
                    }
                }
            }

            ApplyPercentage();

        }//End method InitializeFields

        /// <summary>
        /// Scales some copied TP128 fields in row BH by L / 100. Example: L = 60 gives 0.6, and
        /// each qualifying field is multiplied by 0.6. When L is 0, negative or above 100 nothing
        /// is scaled.
        /// </summary>
        private void ApplyPercentage()
        {
            DataTable table = MappingTable;
            string targetField = "";
            double percentage = 0;
            if (TJ(formRow.L))
                percentage = formRow.L / 100;

            if (percentage > 0 && percentage <= 1)
            {
                foreach (DataRow row in table.Rows)
                {
                    targetField = (string)row[DER.Z(1221785)];
                    // Only targets that start with the DER.Z(18859) prefix and whose second
                    // character is a digit from 2 to 4 are scaled. Such a name must be at least
                    // two characters long, or Substring throws.
                    if (targetField.StartsWith(DER.Z(18859)))
                    {
                        int digit = 0;

                        if (int.TryParse(targetField.Substring(1, 1), out digit))
                            if (digit > 1 && digit < 5)
                                TU(taxData.TP128, targetField, BH, HJ(taxData.TP128, targetField, BH) * percentage);
                    }
                }
            }
        }//End ApplyPercentage method


        /// <summary>
        /// K and Z are the source table and field that just changed. Only the first mapping row
        /// whose source matches both is recopied; every branch below ends with break, so later
        /// matching rows are ignored.
        /// </summary>
        public override string ZI(string K, string Z)
        {
            string result = base.ZI();


            DataTable table = MappingTable;
            string sourceTable = "";
            string sourceField = "";
            string targetTable = "";
            string targetField = "";

            //Pour recalculer l'état du revenu net,
            foreach (DataRow row in table.Rows)
            {
                sourceTable = (string)row[DER.Z(1221758)];
                sourceField = (string)row[DER.Z(1221767)];
                if (sourceField.Equals(Z) && sourceTable.Equals(K))
                {
                    targetTable = (string)row[DER.Z(1221776)];
                    targetField = (string)row[DER.Z(1221785)];

                    L.JQ(targetTable, targetField, VH, L.XR(sourceTable, sourceField, VH));

                    // Mirrors ApplyPercentage for this single target, scaling it by L / 100 right
                    // after the copy.
                    if (targetField.StartsWith(DER.Z(18859)) && !targetField.Equals(DER.Z(15802)))
                    {
                        double percentage = 0;
                        if (TJ(formRow.L))
                            percentage = formRow.L / 100;

                        if (percentage > 0 && percentage <= 1)
                        {
                            int digit = 0;

                            if (int.TryParse(targetField.Substring(1, 1), out digit))
                            {
                                if (digit > 1 && digit < 5)
                                {
                                    TU(taxData.TP128, targetField, BH, HJ(taxData.TP128, targetField, BH) * percentage);
                                    break;
                                }
                            }
                        }
                    }
                    else if (targetField.Equals(DER.Z(15802)))
                    {
                        InitializeFields();
                        break;
                    }
                    break;
                }
            }





            // Sets PK from KH.HZ on every edit, before CSK derives XB from PK.
            formRow.PK = KH.HZ;

            // The three checks below match Z by field name alone, without looking at the table K.
            foreach (string field in firstSumFields)
            {
                if (field.Equals(Z))
                {

                    double firstSum = HJ(L.RQ.T776P1, DER.Z(61075), VH) +
                            HJ(L.RQ.T776P1, DER.Z(61086), VH) +
                            HJ(L.RQ.T776P1, DER.Z(61152), VH);
                    L.JQ(DER.Z(22313), DER.Z(92406), VH, firstSum);
                    break;
                }
            }

            foreach (string field in secondSumFields)
            {
                if (field.Equals(Z))
                {
                    double secondSum = HJ(L.RQ.T776P1, DER.Z(66793), VH) +
                                 HJ(L.RQ.T776P1, DER.Z(66808), VH) +
                                 HJ(L.RQ.T776P1, DER.Z(66868), VH);
                    L.JQ(DER.Z(22313), DER.Z(92500), VH, secondSum);
                    break;
                }
            }
            foreach (string field in copyFields)
            {
                if (field.Equals(Z))
                {
                    // Any field in copyFields causes field 65886 to be rewritten from a T776P1
                    // field; the other two fields in the array give the same result.
                    L.JQ(DER.Z(22313), DER.Z(65886), VH, HJ(L.RQ.T776P1, DER.Z(3989), VH));
                    break;
                }
            }
            if (Z.Equals(DER.Z(66607)))
            {
                string residence = SJ(L.RQ.T776P1, DER.Z(66607), VH);
                L.JQ(taxData.TP128, DER.Z(87887), VH, GU(residence));
            }

            // Recomputes all derived values, so every edit leaves the row totals current.
            CSK();

            return result;
        }//End method



        /// <summary>
        /// Adds this form's messages to the base list. The checks are independent, so one call can
        /// add up to four messages.
        /// </summary>
        protected override StringCollection CI
        {
            get
            {
                StringCollection messages = base.CI;
                //Validations des infos de la base

                //1e codes de pro
                string professionCode = "";
                // Built the same way as in RSK; a message is added only when both Q and C give
                // nothing.
                if (!formRow.GR())
                    if (formRow.Q.Length != 0)
                        professionCode += formRow.Q + DER.Z(25012);
                if (!formRow.ER())
                    if (formRow.C.Length != 0)
                        professionCode += formRow.C;


                if (professionCode.Length == 0)
                    messages.Add(WPC.M(YPC.QT, DER.Z(1221794)));

                //2e Date de naissance
                if (SJ(formRow, DER.Z(87845)).Length == 0)
                    messages.Add(WPC.M(YPC.RT, DER.Z(1221794)));

                //3e Résidence fiscale
                if (SJ(formRow, DER.Z(87887)).Length != 2)
                    messages.Add(WPC.M(YPC.DT, DER.Z(1221794)));

                // This field must be exactly six characters long.
                if (SJ(formRow, DER.Z(29765)).Length != 6)
                    messages.Add(WPC.M(YPC.FT, DER.Z(1221794)));

                return messages;


            }
        }//End property


        /// <summary>
        /// Result comes from the base call; CSK runs afterwards so derived fields reflect whatever
        /// the base did.
        /// </summary>
        public override string ZI()
        {
            string result = base.ZI();
            CSK();
            return result;
        }

        /// <summary>
        /// Scales amount Z by L / 100 before LHK writes it to field K of DER.Z(22313). When TJ(L)
        /// fails the full amount passes; when L is below 0 or above 100 the factor becomes 0.
        /// Example: L = 40 and Z = 1000 give 400, while L = 150 gives 0.
        /// </summary>
        protected override void TN(string K, double Z)
        {
            //multiplier le montant de retenue d'impôt en fonction du champ L
            double factor = 1;
            if (TJ(formRow.L))
                factor = formRow.L / 100;
            if (factor < 0 || factor > 1)
                factor = 0;

            LHK(DER.Z(22313), K, Z * factor);

        }//end method
        /// <summary>
        /// Recomputes the derived fields in a fixed order: rate slots, per-employer amounts, the
        /// sum in CR, the formRow totals from VZ to FB, the totals row and the copies to TP_D, the
        /// L cap, and last the contribution totals. Each step reads fields written by the one
        /// before it.
        /// </summary>
        public void CSK()
        {

            if (!initialized)
            {
                InitializeFields();
                initialized = true;
            }

            // One flag per entry of YRR.XH, rebuilt on every call, records which rates a slot has
            // already claimed.
            bool[] usedRates = new bool[YRR.XH.Length];
            for (int i = 0; i < YRR.XH.Length; ++i)
                usedRates[i] = false;


            //79 	Employeur identifié au ministre
            int slot;
            double rate;
            // Slots run from 1 to YRR.VA; field names are the prefix with the slot number
            // appended. The first slot holding a given XH rate claims it and gets NHK(rate) in its
            // 65143 field. A later slot with the same rate raises an IR message and has its rate
            // zeroed. A rate matching no XH entry writes nothing.
            for (slot = 1; slot <= YRR.VA; ++slot)
            {
                rate = JHK(DER.Z(22313), DER.Z(23203) + slot);
                if (TJ(rate))
                {
                    for (int k = 0; k < YRR.XH.Length; ++k)
                    {
                        if (!usedRates[k] && rate == YRR.XH[k])
                        {
                            usedRates[k] = true;
                            LHK(DER.Z(22313), DER.Z(65143) + slot, NHK(rate));
                        }
                        else if (usedRates[k] && rate == YRR.XH[k])
                        {
                            L.IR(DPC.B, YPC.NE, Convert.ToString(rate));

                            LHK(DER.Z(22313), DER.Z(23203) + slot, 0);
                            break;
                        }
                         
                    }//End loop k

                }
                else
                    LHK(DER.Z(22313), DER.Z(65143) + slot, 0);
            }//end slot loop



            //Retenue d'impôt pour la CSN
            DataTable table128 = taxData.TP128;

            //T1  84	Montant de la cotisation CSN à la limite maximale
            //T2  Cotisation syndicale et professionnelle pour l'emploi
            //T3	CSN Montant de la retenue d'impôt admissible (montant 86 à 93)
            for (int employer = 1; employer <= YRR.VA; employer++)
            {
                // T1, T2 and T3 feed field 57795 as T1 + T2 - T3; for example 300 + 100 - 50 gives
                // 350.
                double T1 = JHK(DER.Z(22313), DER.Z(23208) + employer);
                double T2 = JHK(DER.Z(22313), DER.Z(32815) + employer);
                double T3 = JHK(DER.Z(22313), DER.Z(65138) + employer);
                LHK(DER.Z(22313), DER.Z(57795) + employer, T1 + T2 - T3);

                // Half of PU(T2, T3) goes into field 57800 only when PHK accepts it for this
                // employer; otherwise 0 is written.
                double T4 = PU(T2, T3);
                if (PHK(employer, T4) == true)
                    LHK(DER.Z(22313), DER.Z(57800) + employer, T4 / 2);
                else
                    LHK(DER.Z(22313), DER.Z(57800) + employer, 0);

                LHK(DER.Z(22313), DER.Z(57949) + employer, PU(JHK(DER.Z(22313), DER.Z(57795) + employer), JHK(DER.Z(22313), DER.Z(57800) + employer)));

                // T5 is the 57949 amount times the slot rate, divided by 100; for example 200 at
                // rate 20 gives 40.
                double T5 = ((JHK(DER.Z(22313), DER.Z(57949) + employer) * JHK(DER.Z(22313), DER.Z(65143) + employer)) / 100);

                // When the DER.Z(62512) flag is off, T5 is written straight into column 65148 of
                // TP128 row BH. L.HQ is set to true around the write and restored in finally, even
                // if the write throws. The UJ check skips the assignment when UJ holds for the
                // stored value and T5.
                if (!XV(DER.Z(22313), DER.Z(62512)))
                {
                    bool previousFlag = L.HQ; 
                    try
                    {
                        L.HQ = true;
                        if (!UJ(table128.Rows[BH][DER.Z(65148) + employer], T5))
                            table128.Rows[BH][DER.Z(65148) + employer] = T5;
                    }
                    finally
                    {
                        L.HQ = previousFlag;
                    }


                }
                if (table128 != null)
                {
                    // This second write only lowers the stored amount to T5 and never raises it.
                    // With the flag on, this is the only write, so a larger manual amount is
                    // capped at T5.
                    if (T5 < JHK(DER.Z(22313), DER.Z(65148) + employer))
                    {
                        bool previousFlag = L.HQ;
                        try
                        {
                            L.HQ = true;
                            if (!UJ(table128.Rows[BH][DER.Z(65148) + employer], T5))
                                table128.Rows[BH][DER.Z(65148) + employer] = T5;

                        }
                        finally
                        {
                            L.HQ = previousFlag;
                        }
                    }
                }

                // Field 21375 holds field 57795 minus the amount stored in field 65148.
                LHK(DER.Z(22313), DER.Z(21375) + employer, JHK(DER.Z(22313), DER.Z(57795) + employer) - JHK(DER.Z(22313), DER.Z(65148) + employer));

            }//End employer loop


            //18746	Retenue d'impôt sur les cotisations syndicales et professionnelles
            double totalWithheld = 0;
            // CR becomes the sum of every employer's 65148 amount; BI tests it.
            for (int employer = 1; employer <= YRR.VA; employer++)
                totalWithheld += JHK(DER.Z(22313), DER.Z(65148) + employer);
            formRow.CR = totalWithheld;


            formRow.YZ = formRow.DZ + formRow.FZ;
            formRow.JZ = formRow.NZ + formRow.LZ;
            formRow.WZ = formRow.NK + formRow.JK + formRow.UK + formRow.VK + formRow.XZ + formRow.KZ + formRow.BZ + formRow.QZ + formRow.CZ + formRow.DZ + formRow.FZ;
            formRow.UZ = formRow.GZ + formRow.MZ + formRow.EZ + formRow.AZ + formRow.HZ + formRow.SZ + formRow.IZ + formRow.TZ + formRow.PZ + formRow.NZ + formRow.LZ;

            // XB = PK - PU(WZ, UZ); the sums just above must be rebuilt first because VZ reads
            // them.
            formRow.VZ = PU(formRow.WZ, formRow.UZ);

            formRow.XB = formRow.PK - formRow.VZ;

            //Le revenu (champ 9559) est calculé en fonction du paiement de cette ligne 44
            if (formRow.L > 0 && formRow.L <= 100)
                formRow.KB = LU(formRow.XB, formRow.L / 100);
            else
                formRow.KB = formRow.XB;

            formRow.QB = formRow.KB - formRow.ZB;
            formRow.RB = formRow.QB + formRow.CB;
            formRow.FB = formRow.RB - formRow.DB;



            totalRow.B = EU(taxData.TP128, DER.Z(1219276));
            totalRow.C = totalRow.B + totalRow.Q;
            totalRow.R = EU(taxData.TP128, DER.Z(96614));

            // R is held between 0 and C. When C is negative, R is 0 and D stays negative; for C =
            // 500 and R = 700, R becomes 500 and D = 0.
            if (totalRow.C < 0)
                totalRow.R = 0;
            else if (totalRow.R > totalRow.C)
                totalRow.R = totalRow.C;

            totalRow.D = totalRow.C - totalRow.R;



            //Modification pour la valeur TP-128 à TP-1D
            TU(taxData.TP_D, DER.Z(22352), totalRow.D);
            // Carries the totals row result and the TP128 sum of field 65886 to TP_D.
            TU(taxData.TP_D, DER.Z(11807), EU(taxData.TP128, DER.Z(65886)));


            //10/07/2015 - Place le maximum à 100% pour les calculs ultérieurs
            if (formRow.L > 100)
                formRow.L = 100;



            //Remplir la ligne total des contributions dans le 1086.23.12
            if (contributionRow != null)
            {
                // GQ sums eight fields of the main contribution row, plus five fields of row A
                // when both rows exist. DSK tests this total, and FSK tests the same five fields
                // of row A.
                contributionRow.GQ = contributionRow.PK + contributionRow.CZ + contributionRow.EZ + contributionRow.JZ + contributionRow.RB + contributionRow.SB + contributionRow.ZQ + contributionRow.WQ;
            }
            if (contributionRowA != null && contributionRow != null)
            {
                contributionRow.GQ += contributionRowA.S + contributionRowA.QK + contributionRowA.EK + contributionRowA.VK + contributionRowA.YZ;
            }


        }//End method

        /// <summary>
        /// Fills declaration K for this form, with Z as its ZG value. It also rewrites YZ, OZ, JZ
        /// and the joined contribution strings in the rows before reading the financial fields into
        /// K.Informations_financieres. Each optional field is set only when its source passes the
        /// checks, and the matching Specified flag is raised with it.
        /// </summary>
        public MRQXML.TP1DDeclarationFormulaire_TP1DTP_128 RSK(MRQXML.TP1DDeclarationFormulaire_TP1DTP_128 K, byte Z)
        {
            K.ZG = Z;
            K.ZGSpecified = true;
            K.Z6 = DER.Z(366);
            K.Z8 = FXK(KH.C);
            K.Z9 = FXK(KH.R);

            // Same joining as in CI: Q followed by the separator, then C; either part is left out
            // when its check fails or its text is empty.
            string professionCode = "";
            if (!formRow.GR() && formRow.Q.Length != 0)
                professionCode += formRow.Q + DER.Z(25012);

            if (!formRow.ER() && formRow.C.Length != 0)
                professionCode += formRow.C;
            K.Z16 = professionCode;

            if (!formRow.NR())
                if (formRow.D.Length != 0)
                    K.Z18 = formRow.D;

            if (!formRow.HR())
                if (formRow.R.Length != 0)
                    K.Z181 = formRow.R;

            if (!formRow.UR())
                if (formRow.O.Length != 0)
                    K.Z19 = DXK(formRow.O);

            if (!formRow.XD())
                if (formRow.W.Length != 0)
                    K.Z20 = formRow.W;

            //13/07/2015 - DP26 - Case 44 à cocher oui
            if (XV(formRow, DER.Z(29672)))
                K.Z32 = DER.Z(366);

            //13/07/2015 - DP28 - Case 48 à cocher oui
            if (XV(formRow, DER.Z(31846)))
                K.Z33 = DER.Z(366);

            //Choix d'entreprise 
            if (formRow.S > 0)
            {
                // The cast to ushort assumes S is a whole number within range; S must be above 0
                // for the field to be written.
                K.Z34 = (ushort)formRow.S;
                K.Z34Specified = true;
            }
            //Pourcentage d'exercice
            if (TJ(formRow.N))
            {
                // WXK returns an object of a wider type; the cast back with as gives null if it
                // returns another type, and the next line would then throw.
                K = WXK(K, DER.Z(1221807), formRow.N) as MRQXML.TP1DDeclarationFormulaire_TP1DTP_128;
                K.Z36Specified = true;
            }
            //Pourcentage d'employabilité
            if ((TJ(formRow.L)))
            {
                K = WXK(K, DER.Z(1221814), formRow.L) as MRQXML.TP1DDeclarationFormulaire_TP1DTP_128;
                K.Z38Specified = true;
            }

            //Sélection pour tout le groupe
            int selection = 1;
            // Selection is 2 when the KH value equals the group constant; otherwise 3 when ZK lies
            // strictly between 0 and 100, and 1 in every other case. Example: no group and ZK = 40
            // gives 3; ZK = 100 gives 1.
            bool isGroup = SJ(KH, DER.Z(50009)).Equals(DER.Z(1211541));
            if (isGroup)
                selection = 2;
            else if (formRow.ZK > 0)
                if (formRow.ZK < 100)
                    selection = 3;
            K.Z40 = System.Convert.ToString(selection);


            // Each of the four share blocks (ZK, DK, MK, TK) is written only for a share strictly
            // between 0 and 100. Its identifier is copied only when it is exactly nine characters
            // long, while the share itself goes through WXK either way.
            if (formRow.ZK > 0)
            {
                if (formRow.ZK < 100)
                {
                    if (!formRow.HD())
                        if (formRow.XK.Length == 9)
                            K.Z50 = formRow.XK;
                    K = WXK(K, DER.Z(1221821), formRow.ZK) as MRQXML.TP1DDeclarationFormulaire_TP1DTP_128;
                    K.Z51Specified = true;
                }
            }

            if (formRow.DK > 0)
            {
                if (formRow.DK < 100)
                {
                    if (!formRow.ZF())
                        if (formRow.CK.Length == 9)
                            K.Z55 = formRow.CK;
                    K = WXK(K, DER.Z(1221828), formRow.DK) as MRQXML.TP1DDeclarationFormulaire_TP1DTP_128;
                    K.Z56Specified = true;
                }
            }

            if (formRow.MK > 0)
            {
                if (formRow.MK < 100)
                {
                    if (!formRow.GF())
                        if (formRow.WK.Length == 9)
                            K.Z60 = formRow.WK;
                    K = WXK(K, DER.Z(1221835), formRow.MK) as MRQXML.TP1DDeclarationFormulaire_TP1DTP_128;
                    K.Z61Specified = true;
                }
            }

            if (formRow.TK > 0)
            {
                if (formRow.TK < 100)
                {
                    if (!formRow.VF())
                        if (formRow.HK.Length == 9)
                            K.Z65 = formRow.HK;
                    K = WXK(K, DER.Z(1221842), formRow.TK) as MRQXML.TP1DDeclarationFormulaire_TP1DTP_128;
                    K.Z66Specified = true;
                }
            }

            formRow.YZ = formRow.DZ + formRow.FZ;

            //13/07/2015 - DP25 - Cocher la case 41 - non si la ligne 44inf  35

            if (TJ(formRow.FZ))
            {
                if (!formRow.VY())
                    formRow.OZ = formRow.RZ;
            }
            else
            {
                if (!formRow.VY())
                    formRow.OZ = formRow.RZ;
            }

            formRow.JZ = formRow.NZ + formRow.LZ;


            // When GQ passes TJ, LQ is set to 3 and pairs of fields are joined with the
            // DER.Z(17446) separator. A joined value is kept only when it is exactly 16 characters
            // long; any other length, such as 15 or 17, clears it.
            if (contributionRow != null)
            {
                if (TJ(contributionRow.GQ))
                {
                    contributionRow.LQ = 3;
                    if (!contributionRow.PD())
                        if (!contributionRow.JD())
                        {
                            contributionRow.MQ = contributionRow.IK + DER.Z(17446) + contributionRow.TK;
                            if (contributionRow.MQ.Length != 16)
                                contributionRow.MQ = "";
                        }
                    if (!contributionRow.MF())
                        if (!contributionRow.HF())
                        {
                            contributionRow.EQ = contributionRow.BZ + DER.Z(17446) + contributionRow.QZ;
                            if (contributionRow.EQ.Length != 16)
                                contributionRow.EQ = "";
                        }
                    if (!contributionRow.FY())
                        if (!contributionRow.OY())
                        {
                            contributionRow.AQ = contributionRow.GZ + DER.Z(17446) + contributionRow.MZ;
                            if (contributionRow.AQ.Length != 16)
                                contributionRow.AQ = "";
                        }
                    if (!contributionRow.XO())
                        if (!contributionRow.ZO())
                        {
                            contributionRow.HQ = contributionRow.NZ + DER.Z(17446) + contributionRow.LZ;
                            if (contributionRow.HQ.Length != 16)
                                contributionRow.HQ = "";
                        }

                    if (!contributionRow.IO())
                        if (!contributionRow.PO())
                        {
                            contributionRow.SQ = contributionRow.QB + DER.Z(17446) + contributionRow.CB;
                            if (contributionRow.SQ.Length != 16)
                                contributionRow.SQ = "";
                        }
                    if (!contributionRow.WW())
                        if (!contributionRow.MW())
                        {
                            contributionRow.IQ = contributionRow.EB + DER.Z(17446) + contributionRow.HB;
                            if (contributionRow.IQ.Length != 16)
                                contributionRow.IQ = "";
                        }
                    //Pour la ligne 19 et 19.1
                    if (!contributionRow.QG())
                        if (!contributionRow.RG())
                        {
                            contributionRow.TQ = contributionRow.XQ + DER.Z(17446) + contributionRow.KQ;
                            if (contributionRow.TQ.Length != 16)
                                contributionRow.TQ = "";
                        }
                    if (!contributionRow.JG())
                        if (!contributionRow.XM())
                        {
                            contributionRow.NQ = contributionRow.YQ + DER.Z(17446) + contributionRow.OQ;
                            if (contributionRow.NQ.Length != 16)
                                contributionRow.NQ = "";
                        }
                }
            }

            // Same 16-character rule for the five joined fields of row A; this block runs only
            // when GQ of the main row passes TJ.
            if (contributionRowA != null && contributionRow != null)
            {

                if (TJ(contributionRow.GQ))
                {
                    contributionRow.LQ = 3;
                    if (!contributionRowA.CB())
                        if (!contributionRowA.DB())
                        {
                            contributionRowA.OZ = contributionRowA.M + DER.Z(17446) + contributionRowA.A;
                            if (contributionRowA.OZ.Length != 16)
                                contributionRowA.OZ = "";
                        }
                    if (!contributionRowA.KQ())
                        if (!contributionRowA.BQ())
                        {
                            contributionRowA.WZ = contributionRowA.ZK + DER.Z(17446) + contributionRowA.BK;
                            if (contributionRowA.WZ.Length != 16)
                                contributionRowA.WZ = "";
                        }
                    if (!contributionRowA.TQ())
                        if (!contributionRowA.LQ())
                        {
                            contributionRowA.GZ = contributionRowA.GK + DER.Z(17446) + contributionRowA.MK;
                            if (contributionRowA.GZ.Length != 16)
                                contributionRowA.GZ = "";
                        }
                    if (!contributionRowA.HC())
                        if (!contributionRowA.TC())
                        {
                            contributionRowA.MZ = contributionRowA.JK + DER.Z(17446) + contributionRowA.UK;
                            if (contributionRowA.MZ.Length != 16)
                                contributionRowA.MZ = "";
                        }
                    if (!contributionRowA.GR())
                        if (!contributionRowA.ER())
                        {
                            contributionRowA.EZ = contributionRowA.DZ + DER.Z(17446) + contributionRowA.FZ;
                            if (contributionRowA.EZ.Length != 16)
                                contributionRowA.EZ = "";
                        }

                }
            }


            //==============================================
            //Récupérer les informations de la base de niveau 2

            MRQXML.TP1DDeclarationFormulaire_TP1DTP_128Informations_financieres financialInfo = new MRQXML.TP1DDeclarationFormulaire_TP1DTP_128Informations_financieres();
            // An empty financial block is serialized by EXK and loaded as an XmlDocument, so
            // elements can be appended under its root before it is deserialized back.
            K.Informations_financieres = financialInfo;

            System.Xml.XmlDocument document = DSB.MXK(EXK(K.Informations_financieres));
            System.Xml.XmlElement root = document.DocumentElement;

            double decimalValue = 0;        //valeur double
            int integerValue = 0;           //Quotité
            string textValue;               //Valeur texte
            QCNetfileDS netfile = ESB.XWK;
            // Each netfile TP128 row names a source table, a source field and an element name;
            // rows with a null or empty table or field are skipped.
            foreach (DataRow row in netfile.TP128.Rows)
            {
                if (row.IsNull(DER.Z(4224)))
                    continue;
                if (row.IsNull(DER.Z(4168)))
                    continue;
                if (row[DER.Z(4224)].ToString().Length == 0)
                    continue;
                if (row[DER.Z(4168)].ToString().Length == 0)
                    continue;

                string dataType = "";
                // The type comes from the first type column, or from the second one when the first
                // is null or empty; rows with neither are skipped.
                if (!row.IsNull(DER.Z(22192)) && row[DER.Z(22192)].ToString().Length > 0)
                    dataType = row[DER.Z(22192)].ToString();
                else
                {
                    if (row.IsNull(DER.Z(22203)))
                        continue;
                    if (row[DER.Z(22203)].ToString().Length == 0)
                        continue;

                    dataType = row[DER.Z(22203)].ToString();
                }

                int occurrence = VH; //# Quotité

                // Rows for the DER.Z(1213751) table read occurrence -1 instead of this form's VH.
                if (((string)row[DER.Z(4224)]).Equals(DER.Z(1213751)))
                    occurrence = -1;

                if (dataType == DER.Z(22214) || dataType == DER.Z(6685) || dataType == DER.Z(62003))
                {
                    //# Nombre entier, montant, montant décimale
                    integerValue = IJ((string)row[DER.Z(4224)], (string)row[DER.Z(4168)], occurrence);
                    // Zero integers produce no element, so only non-zero values are sent.
                    if (integerValue == 0) continue;
                    XmlNode element = document.CreateElement((string)row[DER.Z(22181)]);
                    element.InnerText = System.Convert.ToString(integerValue);
                    root.AppendChild(element);
                }
                else if (dataType == DER.Z(4184) || dataType == DER.Z(22224))
                {
                    //# Décimal, pourcentage
                    decimalValue = HJ((string)row[DER.Z(4224)], (string)row[DER.Z(4168)], occurrence);
                    // After rounding to two decimals, only values above 0.02 or below -0.02 that
                    // also pass TJ are written; for example 0.02 is dropped and 0.03 is kept.
                    decimalValue = Math.Round(decimalValue, 2);
                    if (TJ(decimalValue) && (decimalValue > 0.02 || decimalValue < -0.02))
                    {
                        XmlNode element = document.CreateElement((string)row[DER.Z(22181)]);
                        element.InnerText = String.Format(DER.Z(8832), decimalValue);
                        root.AppendChild(element);
                    }
                }
                else if (dataType == DER.Z(366))
                {
                    //# booléen (True/False)
                    if (XV((string)row[DER.Z(4224)], (string)row[DER.Z(4168)], occurrence))
                    {
                        XmlNode element = document.CreateElement((string)row[DER.Z(22181)]);
                        element.InnerText = DER.Z(366);
                        root.AppendChild(element);
                    }
                }
                else if (dataType == DER.Z(7263) || dataType == DER.Z(15569) || dataType == DER.Z(22229) ||
                         dataType == DER.Z(22257) || dataType == DER.Z(22250) || dataType == DER.Z(22277))
                {
                    //# Alpha, alphanumérique, chaine de 9 chiffres
                    textValue = SJ((string)row[DER.Z(4224)], (string)row[DER.Z(4168)], occurrence);
                    // Empty text is skipped; non-empty text is trimmed before it is written.
                    if (textValue.Length > 0)
                    {
                        XmlNode element = document.CreateElement((string)row[DER.Z(22181)]);
                        element.InnerText = textValue.Trim();
                        root.AppendChild(element);
                    }
                }
            }//End For each 


            //Invervenir la baseXML dataset dans la variable global TP-1D
            K.Informations_financieres = GXK(document, new System.Xml.Serialization.XmlSerializer(typeof(MRQXML.TP1DDeclarationFormulaire_TP1DTP_128Informations_financieres))) as MRQXML.TP1DDeclarationFormulaire_TP1DTP_128Informations_financieres;

            //==============================================



            return K;
        }//End method 


        /// <summary>
        /// True when the GQ total of the contribution row for occurrence K is at least 0.0001 away
        /// from zero. It reads the shared NGR.MZ data set rather than an instance. When no row
        /// matches, the last row visited is tested, and an empty table returns false.
        /// </summary>
        public static bool DSK(int K)
        {
            //Application d'ajouter la ligne 66 seulement quand il est null    
            TaxQCDataRep data = NGR.MZ.FZ as TaxQCDataRep;
            TaxQCDataRep.WKR row = null;

            foreach (DataRow dataRow in data.TP1086_23_12.Rows)
            {
                row = dataRow as TaxQCDataRep.WKR;
                if (row.B == K)
                    break;
            }

            if (row != null)
            {
                if (row.GQ > -0.0001 && row.GQ < 0.0001)
                    return false;
                else
                    return true;
            }
            else
                return false;
        }//End method 

        /// <summary>
        /// Same test as DSK, applied to the five row-A fields that CSK adds to GQ; a missing row
        /// counts as a zero total and returns false.
        /// </summary>
        public static bool FSK(int K)
        {
            //Application d'ajouter la ligne 66 seulement quand il est null    
            TaxQCDataRep data = NGR.MZ.FZ as TaxQCDataRep;
            TaxQCDataRep.MKR row = null;

            foreach (DataRow dataRow in data.TP1086_23_12A.Rows)
            {
                row = dataRow as TaxQCDataRep.MKR;
                if (row.B == K)
                    break;
            }
            double total = 0;
            if (row != null)
                total = row.S + row.QK + row.EK + row.VK + row.YZ;


            if (total > -0.0001 && total < 0.0001)
                return false;
            else
                return true;

        }//End method 

        /// <summary>
        /// Clears every KEY128 row in place, setting each column to 0.0, 0 or an empty string by
        /// its type; no rows are removed.
        /// </summary>
        public static void YSK()
        {
            TaxQCDataRep data = NGR.MZ.FZ as TaxQCDataRep;
            int index = 0;
            while (index < data.KEY128.Rows.Count)
            {
                TaxQCDataRep.TUC keyRow = data.KEY128.Rows[index] as TaxQCDataRep.TUC;
                keyRow.B = 0;
                keyRow.Q = 0;

                foreach (DataColumn column in data.KEY128.Columns)
                {
                    if (column.DataType == typeof(double))
                        NGR.MZ.JQ(data.KEY128, column.ColumnName, index, 0.0D);
                    else if (column.DataType == typeof(int))
                        NGR.MZ.JQ(data.KEY128, column.ColumnName, index, 0);
                    else
                        NGR.MZ.JQ(data.KEY128, column.ColumnName, index, "");
                }
                index++;
            }
        }//End method

        /// <summary>
        /// Fills KEY128 row K from this form. K goes into column 5275 and formRow.Z into column
        /// 7208. Every other column except 7019 is copied by name from formRow, with nulls replaced
        /// by a typed default. Each such column must also exist in the TP128 table, or IsNull
        /// throws.
        /// </summary>
        public void OSK(int K)
        {
            L.JQ(taxData.KEY128, DER.Z(5275), K, K);
            L.JQ(taxData.KEY128, DER.Z(7208), K, formRow.Z);
            DataRow row = taxData.KEY128.Rows[K];
            foreach (DataColumn column in taxData.KEY128.Columns)
            {
                if (column.ColumnName.Equals(DER.Z(5275)))
                    continue;

                if (column.ColumnName.Equals(DER.Z(7019)))
                    continue;

                if (column.ColumnName.Equals(DER.Z(7208)))
                    continue;

                if (!formRow.IsNull(column.ColumnName))
                    L.JQ(taxData.KEY128, column.ColumnName, K, formRow[column.ColumnName]);
                else
                {
                    if (column.DataType == typeof(double))
                        L.JQ(taxData.KEY128, column.ColumnName, K, 0.0D);
                    else if (column.DataType == typeof(int))
                        L.JQ(taxData.KEY128, column.ColumnName, K, 0);
                    else
                        L.JQ(taxData.KEY128, column.ColumnName, K, "");
                }
            }
        }//End method 
    }//End class


}//End namespace
