/*
 * Computes one return's worth of form values and exports them as coded text lines or as a form
 * object. The values sit in four page rows and two schedule rows, all picked by an index. The
 * constructor finds the rows whose B equals that index and seeds page1 according to a static mode
 * flag. CSK is the central recalculation: it first copies mapped fields from an embedded XML
 * table, then runs page1, ComputePage3, page2, ComputeProratedAmounts and ComputePage4 in a fixed
 * order, because each later sum reads results set earlier. AI and RSK both read the same page
 * fields and apply the same line-code dispatch over the netfile TP80 table; AI writes
 * CR-terminated lines and counts them in B, and RSK fills the form object. Static helpers reset or
 * test KEY80 and schedule rows through the model at NGR.MZ.
 */
namespace A
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Xml.Serialization;
    using System.Data;
    using System.Xml;
    using ZenleRex.TaxEngine2014;
    using ZenleRex.TaxEngine2014.MRQXML;
    using System.Collections.Specialized;


    public class XGR : VWR
    {

        /// <summary>
        /// Data set taken from K.FZ in the constructor; every page and schedule lookup below reads
        /// one of its tables.
        /// </summary>
        private TaxQCDataRep dataRep;

        /// <summary>
        /// Row of TP80P1 for this return; it holds the identification text fields and the FK
        /// percentage that later steps cap and export.
        /// </summary>
        private TaxQCDataRep.RZR page1;

        private TaxQCDataRep.DZR page2;

        private TaxQCDataRep.FZR page3;

        private TaxQCDataRep.YZR page4;

        /// <summary>
        /// Row of TP1086_23_12_p for this return; its GQ total and its paired text fields are
        /// filled in ComputePage3 and RSK.
        /// </summary>
        private TaxQCDataRep.GKR schedule;

        private TaxQCDataRep.EKR scheduleA;
       

        /// <summary>
        /// Gates the full copy done by MapAllFields: CSK runs it only while this is false and then
        /// sets it true. The constructor and some edits in ZI reset it, so the full copy runs again
        /// on the next recalculation.
        /// </summary>
        private bool fieldsMapped;

        /// <summary>
        /// K is the model supplying the data set; Z is the return index matched against each row's
        /// B column.
        /// </summary>
        public XGR(RMR K, int Z)
        : base(K, Z)
        {
            dataRep = K.FZ as TaxQCDataRep;
            DataRow current = null;
            // Each loop scans its table in row order and stops at the first row whose B equals Z.
            // Only the pages and schedules found this way are read or written by the other
            // methods.
            foreach (DataRow row in dataRep.TP80P1.Rows)
            {
                current = row;
                page1 = current as TaxQCDataRep.RZR;
                if (page1.B == Z)
                {
                    break;
                }

            }
            foreach (DataRow row in dataRep.TP80P2.Rows)
            {
                current = row;
                page2 = current as TaxQCDataRep.DZR;
                if (page2.B == Z)
                {
                    break;
                }

            }

            foreach (DataRow row in dataRep.TP80P3.Rows)
            {
                current = row;
                page3 = current as TaxQCDataRep.FZR;
                if (page3.B == Z)
                {
                    break;
                }

            }

            foreach (DataRow row in dataRep.TP80P4.Rows)
            {
                current = row;
                page4 = current as TaxQCDataRep.YZR;
                if (page4.B == Z)
                {
                    break;
                }

            }

            foreach (DataRow row in dataRep.TP1086_23_12_p.Rows)
            {
                current = row;
                schedule = current as TaxQCDataRep.GKR;
                if (schedule.B == Z)
                {
                    break;
                }

            }

            foreach (DataRow row in dataRep.TP1086_23_12A_p.Rows)
            {
                current = row;
                scheduleA = current as TaxQCDataRep.EKR;
                if (scheduleA.B == Z)
                {
                    break;
                }

            }

            // The three static flags are tested in order, so only the first one set takes effect.
            // That branch puts DER.Z(390) into one of R, D or O and blanks the other two, leaving
            // one slot filled. When no flag is set, all three keep their loaded values.
            if (XGR.GSK)
            {
                page1.R = DER.Z(390);
                page1.D = "";
                page1.O = "";
            }
            else if (XGR.ESK)
            {
                page1.R = "";
                page1.D = DER.Z(390);
                page1.O = "";
            }
            else if (XGR.MSK)
            {
                page1.R = "";
                page1.D = "";
                page1.O = DER.Z(390);
            }
            // Cleared so that the first CSK call copies every mapped field before computing.
            fieldsMapped = false;
        }

        /// <summary>
        /// Carriage return (character 13) appended to every exported text line; no line feed is
        /// written after it.
        /// </summary>
        private static char LineEnd = Convert.ToChar(13);

        /// <summary>
        /// Static cache behind FieldsMapping, shared by all instances once loaded.
        /// </summary>
        private static DataTable fieldsMapping = null;
        /// <summary>
        /// Loads the embedded XML resource into a new DataSet on first use and keeps a Copy of one
        /// of its tables, so later calls return the cached table without reading the resource
        /// again.
        /// </summary>
        private static DataTable FieldsMapping
        {
            get
            {
                if (null != fieldsMapping)
                {
                    return fieldsMapping;
                }
                Assembly assembly = Assembly.GetExecutingAssembly();
                Stream stream = assembly.GetManifestResourceStream(DSB.N + DER.Z(1289498));
                DataSet dataSet = new DataSet();
                XmlReadMode readMode = dataSet.ReadXml(stream);
                fieldsMapping = dataSet.Tables[DER.Z(1289557)].Copy();
                return fieldsMapping;
            }
        }

        /// <summary>
        /// Returns true unless NJ holds for page2.W; in that case the answer is the negation of NJ
        /// on page2.EZ.
        /// </summary>
        public override bool BI
        {
            get
            {
                if (NJ(page2.W))
                {
                    return !NJ(page2.EZ);
                }

                return true;

            }
        }

        /// <summary>
        /// Walks every mapping row and copies the value read by L.XR from the source table and
        /// field into the target table and field at row VH. UpdateChangeTotals runs afterwards so
        /// the five sums reflect the copied values.
        /// </summary>
        private void MapAllFields()
        {
            DataTable mapping = FieldsMapping;
            string sourceTable = "";
            string sourceField = "";
            string targetTable = "";
            string targetField = "";
            foreach (DataRow row in mapping.Rows)
            {
                sourceTable = (string)row[DER.Z(1221758)];
                sourceField = (string)row[DER.Z(1221767)];
                targetTable = (string)row[DER.Z(1221776)];
                targetField = (string)row[DER.Z(1221785)];
                // For the one source field named by DER.Z(60432), an empty L.UC result skips the
                // copy, so an empty value there leaves the target as it was.
                if (sourceField.Equals(DER.Z(60432)))
                {
                    if (L.UC(sourceTable, sourceField, VH).Length == 0)
                    {
                        continue;
                    }

                }
                L.JQ(targetTable, targetField, VH, L.XR(sourceTable, sourceField, VH));
            }
            UpdateChangeTotals();
        }

        /// <summary>
        /// Writes five totals into table DER.Z(81656) at row VH. Each total is the sum of two or
        /// four L.SC reads from table DER.Z(1111) at the same row. It has to run after the values
        /// it sums have been mapped.
        /// </summary>
        private void UpdateChangeTotals()
        {
            L.JQ(DER.Z(81656), DER.Z(92437), VH, L.SC(DER.Z(1111), DER.Z(59830), VH) + L.SC(DER.Z(1111), DER.Z(60001), VH));
            L.JQ(DER.Z(81656), DER.Z(95763), VH, L.SC(DER.Z(1111), DER.Z(59812), VH) + L.SC(DER.Z(1111), DER.Z(59983), VH) + L.SC(DER.Z(1111), DER.Z(59803), VH) + L.SC(DER.Z(1111), DER.Z(59974), VH));
            L.JQ(DER.Z(81656), DER.Z(1213931), VH, L.SC(DER.Z(1111), DER.Z(59785), VH) + L.SC(DER.Z(1111), DER.Z(59956), VH));
            L.JQ(DER.Z(81656), DER.Z(1213944), VH, L.SC(DER.Z(1111), DER.Z(59821), VH) + L.SC(DER.Z(1111), DER.Z(59992), VH));
            L.JQ(DER.Z(81656), DER.Z(95803), VH, L.SC(DER.Z(1111), DER.Z(59905), VH) + L.SC(DER.Z(1111), DER.Z(60052), VH));
        }

        /// <summary>
        /// K is the edited table name and Z the edited field name. Either one targeted mapping step
        /// runs, or only the totals are refreshed, and a full CSK recalculation always follows.
        /// </summary>
        public override string ZI(string K, string Z)
        {
            string result = base.ZI();

            // Edits in tables whose names start with this prefix force the next CSK to copy every
            // mapped field again, not just the edited one.
            if (K.StartsWith(DER.Z(1212764)))
            {
                fieldsMapped = false;

            }
            // Fields with either of these two prefixes only feed the change totals, so no mapping
            // lookup is done for them.
            if (Z.StartsWith(DER.Z(50292)) || Z.StartsWith(DER.Z(65353)))
            {
                UpdateChangeTotals();
            }
            else
            {
                DataTable mapping = FieldsMapping;
                string sourceTable = "";
                string sourceField = "";
                string targetTable = "";
                string targetField = "";

                // Copies only the first mapping row whose source field and source table both match
                // the edit, then breaks. Any later duplicate entries for the same source are
                // ignored.
                foreach (DataRow row in mapping.Rows)
                {
                    sourceTable = (string)row[DER.Z(1221758)];
                    sourceField = (string)row[DER.Z(1221767)];
                    if (sourceField.Equals(Z))
                    {
                        if (sourceTable.Equals(K))
                        {
                            targetTable = (string)row[DER.Z(1221776)];
                            targetField = (string)row[DER.Z(1221785)];
                            L.JQ(targetTable, targetField, VH, L.XR(sourceTable, sourceField, VH));
                            break;
                        }
                    }
                }
            }
            // The recalculation runs whichever branch was taken, so every dependent page value is
            // refreshed after an edit.
            CSK();
            return result;
        }

        /// <summary>
        /// Runs base processing and then the full recalculation; AI calls this before writing lines
        /// so the exported values are current.
        /// </summary>
        public override string ZI()
        {
            string result = base.ZI();
            CSK();
            return result;
        }

        /// <summary>
        /// Runs nine column groups and then fills page3 totals, the capped deductions, page2.WZ and
        /// XZ, the schedule GQ total and the FK cap. CSK must call it before page2 is summed,
        /// because page2.RZ and page2.GZ read XZ and WZ.
        /// </summary>
        private void ComputePage3()
        {

            // Column steps by 10, so the groups are 1, 11, 21, 31, 41, 51, 61, 71 and 81: nine
            // passes in all.
            for (int column = 1; column < 90; column = column + 10)
            {
                string prefix = DER.Z(1929) + column + DER.Z(12654);

                // Only the first group builds its field prefix from a different leading text; the
                // other eight share DER.Z(1929).
                if (column == 1)
                {
                    prefix = DER.Z(7129) + column + DER.Z(12654);
                }

                // Within one group, the field with suffix 92 is derived from the base amount by
                // NHK. The field with suffix 6342 is set to field 369 plus field 372 minus field
                // 1916.
                double baseAmount = (double)this.page3[prefix + DER.Z(366)];
                this.page3[prefix + DER.Z(92)] = NHK(baseAmount);
                this.page3[prefix + DER.Z(6342)] = (double)this.page3[prefix + DER.Z(369)] + (double)this.page3[prefix + DER.Z(372)] - (double)this.page3[prefix + DER.Z(1916)];
                double difference = PU((double)this.page3[prefix + DER.Z(372)], (double)this.page3[prefix + DER.Z(1916)]);
                // When PHK accepts the base amount and the PU difference, half of that difference
                // is stored in field 1289572; otherwise that field is forced to 0. For example, a
                // difference of 800 stores 400.
                if (PHK(baseAmount, difference))
                {
                    this.page3[prefix + DER.Z(1289572)] = (double)(difference / 2);
                }

                else
                {
                    this.page3[prefix + DER.Z(1289572)] = 0d;
                }
                this.page3[prefix + DER.Z(20994)] = PU((double)this.page3[prefix + DER.Z(6342)], (double)this.page3[prefix + DER.Z(1289572)]);
                // Field 92 is divided by 100 before the LU call, so a stored 25 is passed as 0.25.
                double reduction = LU((double)this.page3[prefix + DER.Z(20994)], (double)this.page3[prefix + DER.Z(92)]/100);
                // Without the DER.Z(95812) flag, field 21158 is overwritten with the computed
                // reduction while L.HQ is forced true. L.HQ is restored afterwards. The UJ check
                // skips the write when the value already matches.
                if (!XV(page3, DER.Z(95812)))
                {
                    bool savedFlag = L.HQ;
                    L.HQ = true;
                    if (!UJ(this.page3[prefix + DER.Z(21158)], reduction))
                    {
                        this.page3[prefix + DER.Z(21158)] = reduction;
                    }

                    L.HQ = savedFlag;
                }
                // Whether or not the flag is set, field 21158 is then capped at the reduction, so
                // an entered value can only lower it.
                if (reduction < (double)this.page3[prefix + DER.Z(21158)])
                {

                    this.page3[prefix + DER.Z(21158)] = reduction;
                }

                this.page3[prefix + DER.Z(5179)] = (double)this.page3[prefix + DER.Z(6342)] - (double)this.page3[prefix + DER.Z(21158)];
            }
            // CC adds the nine per-group results, and FC is PU of CC and DC.
            page3.CC = page3.IK + page3.QZ + page3.EZ + page3.UZ + page3.FB + page3.PB + page3.RQ + page3.HQ + page3.KC;
            page3.FC = PU(page3.CC, page3.DC);
            double remaining = page3.FC;
            // FC is then used up in order by QR, DR, YR and page4.ZK. Each is cut down to what
            // remains unless L.CQ is set, and the remainder is recomputed with PU after each one.
            // The final remainder goes to page2.XZ.
            if (page3.QR > remaining && !L.CQ)
            {
                page3.QR = remaining;
            }

            remaining = PU(remaining, page3.QR);
            if (page3.DR > remaining && !L.CQ)
            {
                page3.DR = remaining;
            }

            remaining = PU(remaining, page3.DR);
            if (page3.YR > remaining && !L.CQ)
            {
                page3.YR = remaining;
            }

            remaining = PU(remaining, page3.YR);
            if (page4.ZK > remaining && !L.CQ)
            {
                page4.ZK = remaining;
            }

            remaining = PU(remaining, page4.ZK);
            // OR totals the three page3 amounts, and page2.WZ receives that total for the GZ step
            // in CSK.
            page3.OR = page3.QR + page3.DR + page3.YR;
            page2.WZ = page3.OR;
            page2.XZ = remaining;
            // Each schedule part is added only if its row was found, and the GQ total includes
            // scheduleA only when both rows exist.
            if (schedule != null)
            {
                schedule.GQ = schedule.PK + schedule.CZ + schedule.EZ + schedule.JZ + schedule.RB + schedule.SB + schedule.ZQ + schedule.WQ;
            }
            if (scheduleA != null && schedule != null)
            {
                schedule.GQ += scheduleA.S + scheduleA.QK + scheduleA.EK + scheduleA.VK + scheduleA.YZ;
            }
            // Caps the FK percentage at 100; AI relies on this to keep the written percentage at
            // four digits or fewer.
            if (page1.FK > 100d)
            {
                page1.FK = 100d;
            }

        }

        /// <summary>
        /// Fills the prorated part of page3 and passes its result to page2.EK. CSK calls it before
        /// page2.RZ is summed because RZ includes EK.
        /// </summary>
        private void ComputeProratedAmounts()
        {
            // R comes from LU with 1 / C * 100 when TJ holds for C, so C = 4 passes 25; otherwise
            // R is 0.
            if (TJ(page3.C))
            {
                page3.R = LU(page3.Q, 1 / page3.C * 100);
            }
            else
            {
                page3.R = 0d;
            }
            // M is computed only when O is at most DSB.FU and W matches 8.33 or 10 under UJ; any
            // other case leaves M at 0.
            if (page3.O <= DSB.FU)
            {
                if (UJ(page3.W, 8.33) || UJ(page3.W, 10))
                {
                    page3.M = LU(page3.O, page3.W);
                }
                else
                {
                    page3.M = 0d;
                }

            }
            else
            {
                page3.M = 0d;
            }

            // A starts as D and is capped at M, so it never exceeds M.
            page3.A = page3.D;
            if (page3.A > page3.M)
            {

                page3.A = page3.M;
            }

            page3.N = page3.A + page3.S;
            page3.V = page3.N;
            page3.ZK = page3.XK + page3.KK;
            page3.BK = page3.L + page3.U + page3.V + page3.ZK;
            // The cutoff of 100.001 lets R be up to 100 plus a small tolerance; a larger R sets QK
            // to 0 instead of prorating.
            if (page3.R < 100.001)
            {
                page3.QK = LU(page3.BK, page3.R / 100);
            }
            else
            {
                page3.QK = 0;
            }

            page3.RK = page3.QK + page3.CK;
            page2.EK = page3.RK;
        }

        /// <summary>
        /// Recomputes every page in dependency order. The field mapping runs once first, then page1
        /// totals, ComputePage3, page2 income and deductions, the MK cap, ComputeProratedAmounts,
        /// page2 totals, ComputePage4 and finally the summary row and the four allocation amounts.
        /// </summary>
        public void CSK()
        {
            if (!fieldsMapped)
            {
                MapAllFields();
                fieldsMapped = true;
            }

            // Under GSK or MSK three page1 values come from XS, and FZ is left as is when the
            // DER.Z(95470) flag is set. Under ESK four values are copied, including page2.Q.
            if (XGR.GSK || XGR.MSK)
            {
                page1.RZ = XS.HK;
                if (!XV(page1, DER.Z(95470)))
                {
                    page1.FZ = XS.IK;
                }

                page1.DZ = XS.TK;
            }
            else if (XGR.ESK)
            {
                page1.RZ = XS.BZ;
                page1.FZ = XS.QZ;
                page1.OZ = XS.CZ;
                page2.Q = XS.WZ;
            }

            // WZ and GZ must be set here because page2.W below adds page1.GZ.
            page1.WZ = page1.DZ + page1.FZ + page1.OZ;
            page1.GZ = PU(page1.RZ, page1.WZ);
            ComputePage3();
            page2.W = page1.GZ + page2.Q + page2.C + page2.R + page2.D;
            page2.V = page2.M + page2.A + page2.S + page2.N + page2.L;
            page2.KK = PU(page2.V, page2.XK);
            page2.ZK = page2.W - page2.KK;
            // MK starts as XS.VB and is capped by a limit that depends on page2.W. Below 32500 the
            // limit comes from LU with 0.02. From 32500 to under 52000 it is the fixed 650; for
            // example, W = 40000 gives 650. From 52000 up it comes from LU with 0.0125.
            page2.MK = XS.VB;
            if (TJ(XS.VB))
            {
                double limit = 0d;
                if (page2.W < 32500d)
                {
                    limit = LU(page2.W, 0.02);
                }
                else if (page2.W < 52000d)
                {
                    limit = 650d;
                }
                else
                {
                    limit = LU(page2.W, 0.0125);
                }

                if (page2.MK > limit)
                {
                    page2.MK = limit;
                }

            }

            ComputeProratedAmounts();
            page2.RZ = page2.BK + page2.QK + page2.CK + page2.RK + page2.DK + page2.FK + page2.YK + page2.WK + page2.GK + page2.MK + page2.EK + page2.AK + page2.HK + page2.IK + page2.TK + page2.PK + page2.NK + page2.JK + page2.UK + page2.VK + page2.XZ + page2.KZ + page2.BZ + page2.QZ;

            page2.DZ = page2.ZK - page2.RZ;
            // FZ is derived from DZ with FK/100 only when TJ holds for FK; otherwise FZ equals DZ.
            // FK is already capped at 100 by ComputePage3.
            if (TJ(page1.FK))
            {
                page2.FZ = LU(page2.DZ, page1.FK / 100);
            }
            else
            {
                page2.FZ = page2.DZ;
            }

            page2.OZ = page2.FZ + page2.YZ;
            page2.GZ = page2.OZ - page2.WZ;
            // ComputePage4 reads page2.GZ and writes page2.MZ, so it must run between those two
            // steps.
            ComputePage4();
            page2.EZ = page2.GZ - page2.MZ;
            // Summary figures go into the first TP_L row, which must exist. RKK is given offset 0,
            // 6 or 12 by the same flag order used by ChangeType.
            TaxQCDataRep.TXR summaryRow = dataRep.TP_L.Rows[0] as TaxQCDataRep.TXR;
            if (XGR.GSK)
            {
                summaryRow.B = RKK(0, dataRep.TP80P2.Rows, DER.Z(55610));
                summaryRow.Q = RKK(0, dataRep.TP80P2.Rows, DER.Z(1213922));
            }
            else if (XGR.MSK)
            {
                summaryRow.V = RKK(6, dataRep.TP80P2.Rows, DER.Z(55610));
                summaryRow.XK = RKK(6, dataRep.TP80P2.Rows, DER.Z(1213922));
            }
            else if (XGR.ESK)
            {
                summaryRow.A = RKK(12, dataRep.TP80P2.Rows, DER.Z(55610));
                summaryRow.L = RKK(12, dataRep.TP80P2.Rows, DER.Z(1213922));
            }

            // Each of the four allocation amounts is derived from DZ with its rate divided by 100.
            // AI and RSK export only the pairs where both the amount and the rate pass TJ.
            page3.OC = LU(page2.DZ, page3.WC / 100);
            page3.EC = LU(page2.DZ, page3.HC / 100);
            page3.NC = LU(page2.DZ, page3.JC / 100);
            page3.XR = LU(page2.DZ, page3.KR / 100);
        }

        /// <summary>
        /// Fills page4 and hands YK back to page2.MZ.
        /// </summary>
        private void ComputePage4()
        {
            page4.Q = SSK;
            double rate = ISK;
            page4.R = PU(page4.Q, page4.C);
            page4.N = page4.D + page4.O + page4.W + page4.M + page4.A;
            page4.V = PU(page4.N, page4.L);
            double halfAmount = LU(page4.V, 0.5);
            // halfAmount is LU of V with 0.5, or V itself when the DER.Z(81965) flag is set.
            if (XV(page4, DER.Z(81965)))
            {
                halfAmount = page4.V;
            }

            // Without the DER.Z(96730) flag KK is overwritten with halfAmount. With the flag, an
            // entered KK stays but is capped at halfAmount unless L.CQ is set.
            if (!XV(page4, DER.Z(96730)))
            {
                page4.KK = halfAmount;
            }

            if (page4.KK > halfAmount)
            {
                if (!L.CQ)
                {
                    page4.KK = halfAmount;
                }

            }
            page4.RK = page4.R + page4.KK + page4.ZK + page4.BK + page4.CK;
            // DK takes page2.GZ only when it is positive; zero or negative gives 0.
            if (page2.GZ > 0d)
            {
                page4.DK = page2.GZ;
            }
            else
            {
                page4.DK = 0d;
            }

            page4.FK = PU(page4.RK, page4.DK);
            // YK is the smaller of RK and DK; for example, RK 300 and DK 200 give 200.
            page4.YK = page4.RK;
            if (page4.YK > page4.DK)
            {
                page4.YK = page4.DK;
            }

            page2.MZ = page4.YK;
        }

        /// <summary>
        /// Maps the static mode flags to the code written and stored by AI and RSK: GSK gives 2,
        /// MSK gives 6 and ESK gives 3, tested in that order. No flag set gives 0.
        /// </summary>
        private int ChangeType
        {
            get
            {
                if (XGR.GSK)
                {
                    return 2;
                }
                else
                {
                    if (XGR.MSK)
                    {
                        return 6;
                    }
                    else
                    {
                        if (XGR.ESK)
                        {
                            return 3;
                        }
                        else
                        {
                            return 0;
                        }

                    }

                }

            }
        }
        /// <summary>
        /// K is the output writer, Z chooses this format, B is the running line count and Q the id
        /// written on the first line. The method returns B advanced by one for each CR-terminated
        /// line written.
        /// </summary>
        public override int AI(StreamWriter K, bool Z, int B, int Q)
        {
            // When Z is false or ASK is set, the base writer handles the return entirely.
            if (!Z || XGR.ASK)
            {
                return base.AI(K, B, Q);
            }

            int changeType = this.ChangeType;
            // With no mode flag set, nothing is written and B comes back unchanged.
            if (changeType == 0)
            {
                return B;
            }

            // L.MQ is forced true only while ZI recalculates, then restored, so the exported
            // values come from a fresh CSK run.
            bool savedFlag = L.MQ;
            L.MQ = true;
            string result = this.ZI();
            L.MQ = savedFlag;
            String returnId = Convert.ToString(Q);
            K.Write(DER.Z(1289575) + returnId + LineEnd);
            ++B;
            K.Write(DER.Z(1289604) + LineEnd);
            ++B;
            string text;
            // This line is written only when neither TB nor JB holds and both XK and KK are
            // non-empty; the same rule applies to the ZK and BK line below.
            if (!page1.TB())
            {
                if (!page1.JB())
                {
                    if (page1.XK.Length != 0)
                    {
                        if (page1.KK.Length != 0)
                        {
                            text = SJ(page1, DER.Z(90666)) + DER.Z(17446) + SJ(page1, DER.Z(90699));
                            K.Write(DER.Z(11455) + text + LineEnd);
                            ++B;
                        }
                    }
                }
            }
            K.Write(DER.Z(11470) + page1.DK + LineEnd);
            ++B;
            if (!page1.VB())
            {
                if (!page1.KQ())
                {
                    if (page1.ZK.Length != 0)
                    {
                        if (page1.BK.Length != 0)
                        {
                            text = SJ(page1, DER.Z(95327)) + DER.Z(84397) + SJ(page1, DER.Z(95338));
                            K.Write(DER.Z(11485) + text + LineEnd);
                            ++B;
                        }
                    }
                }
            }
            // Written only when the text is exactly eight characters long; any other length omits
            // the line.
            text = SJ(WSK, DER.Z(60520));
            if (text.Length == 8)
            {
                K.Write(DER.Z(11500) + text + LineEnd);
                ++B;
            }

            text = SJ(page1, DER.Z(15538));
            if (text.Length != 0)
            {
                K.Write(DER.Z(1289617) + text + LineEnd);
                ++B;
            }

            K.Write(DER.Z(11515) + page1.QK + LineEnd);
            ++B;
            K.Write(DER.Z(11532) + page1.CK + LineEnd);
            ++B;
            // The name falls back to QK.Q when empty and is cut to its first 50 characters when
            // longer.
            text = PV(SJ(page1, DER.Z(24468)));
            if (text.Length == 0)
            {
                text = QK.Q;
            }
            else
            {
                if (text.Length > 50)
                {
                    text = text.Substring(0, 50);
                }

            }
            K.Write(DER.Z(11549) + text + LineEnd);
            ++B;
            text = SJ(page1, DER.Z(90427));
            string secondText = SJ(page1, DER.Z(90504));
            // Written only when both texts are present; the second is cut to 30 characters. The
            // optional third part goes on the same line, and one LineEnd and one increment close
            // it.
            if (text.Length != 0)
            {
                if (secondText.Length != 0)
                {
                    if (secondText.Length > 30)
                    {
                        secondText = secondText.Substring(0, 30);
                    }

                    K.Write(DER.Z(1221256) + text + DER.Z(116) + secondText);
                    text = SJ(page1, DER.Z(90372));
                    if (text.Length != 0)
                    {
                        K.Write(DER.Z(363) + text);
                    }

                    K.Write(LineEnd);
                    ++B;
                }
            }
            // This line is always written, even when its three parts are empty.
            text = SJ(page1, DER.Z(29758));
            K.Write(DER.Z(1289634) + text);
            text = SJ(page1, DER.Z(87845));
            K.Write(DER.Z(363) + text);
            text = SJ(page1, DER.Z(29765));
            K.Write(DER.Z(363) + text);
            K.Write(LineEnd);
            ++B;
            // The percentage is multiplied by 100, truncated and left-padded to four characters.
            // For example, FK 12.5 gives 1250 and FK 5 gives 500, padded once. FK 100 gives 10000,
            // which has five digits and is not written.
            if (TJ(page1.FK))
            {
                int percent = (int)(page1.FK * 100);
                string digits = Convert.ToString(percent);
                while (digits.Length < 4)
                {
                    digits = DER.Z(100) + digits;
                }

                if (digits.Length == 4)
                {
                    K.Write(DER.Z(11634) + digits + LineEnd);
                    ++B;
                }

            }
            K.Write(DER.Z(11594) + Convert.ToString(changeType) + LineEnd);
            ++B;
            if (XV(page1, DER.Z(29672)))
            {
                K.Write(DER.Z(11613) + LineEnd);
                ++B;
            }

            // The count starts at 1 and grows by one for each of the four allocation pairs whose
            // amount and rate both pass TJ. Two exported pairs write 3.
            int pageCount = 1;
            if (TJ(page3.OC))
            {
                if (TJ(page3.WC))
                {
                    pageCount++;
                }

            }
            if (TJ(page3.EC))
            {
                if (TJ(page3.HC))
                {
                    pageCount++;
                }

            }
            if (TJ(page3.NC))
            {
                if (TJ(page3.JC))
                {
                    pageCount++;
                }

            }
            if (TJ(page3.XR))
            {
                if (TJ(page3.KR))
                {
                    pageCount++;
                }

            }
            K.Write(DER.Z(1289641) + pageCount + LineEnd);
            ++B;
            // Reset so the exported pairs are numbered 1, 2 and so on, in the same order the count
            // was taken.
            pageCount = 1;
            if (TJ(page3.OC) && TJ(page3.WC))
            {
                B = this.WriteAllocation(K, B, pageCount++, page3.OC, page3.WC);
            }

            if (TJ(page3.EC))
            {
                if (TJ(page3.HC))
                {
                    B = this.WriteAllocation(K, B, pageCount++, page3.EC, page3.HC);
                }

            }
            if (TJ(page3.NC))
            {
                if (TJ(page3.JC))
                {
                    B = this.WriteAllocation(K, B, pageCount++, page3.NC, page3.JC);
                }

            }
            if (TJ(page3.XR))
            {
                if (TJ(page3.KR))
                {
                    B = this.WriteAllocation(K, B, pageCount++, page3.XR, page3.KR);
                }

            }
            K.Write(DER.Z(1289658) + LineEnd);
            ++B;
            // The TP80 table of this netfile data set lists the financial lines to export.
            QCNetfileDS netfile = ESB.XWK;
            this.WriteFinancialLines(netfile.TP80, K, ref B);

            return B;
        }
        /// <summary>
        /// Writes up to three lines for allocation number index and returns lineCount advanced by
        /// one per line. The code line and the amount line are always written; the rate line is
        /// omitted when the rate truncates to 0.
        /// </summary>
        private int WriteAllocation(StreamWriter writer, int lineCount, int index, double amount, double rate)
        {
            String code = DER.Z(132);
            writer.Write(DER.Z(1289673) + index + DER.Z(8634) + code + LineEnd);
            ++lineCount;
            // Amount becomes whole cents by truncation; for example, 1234.5 becomes 123450.
            int cents = (int)(amount * 100);
            writer.Write(DER.Z(1289686) + index + DER.Z(363) + cents + LineEnd);
            ++lineCount;
            // Rate is also scaled by 100 and truncated: 25 becomes 2500, then is padded to six
            // characters and limited to the first six. A rate of 0.004 becomes 0, so its line is
            // skipped.
            int rateValue = (int)(rate * 100);
            if (rateValue != 0)
            {
                string digits = Convert.ToString(rateValue);
                while (digits.Length < 6)
                {
                    digits = DER.Z(100) + digits;
                }

                digits = digits.Substring(0, 6);
                writer.Write(DER.Z(1289699) + index + DER.Z(363) + digits + LineEnd);
                ++lineCount;
            }

            return lineCount;
        }
        /// <summary>
        /// Writes one line per TP80 row that has both key columns filled and a recognised line
        /// code. lineCount is passed by ref and increased once per written line.
        /// </summary>
        private void WriteFinancialLines(DataTable table, StreamWriter writer, ref int lineCount)
        {
            double amount = 0d;
            int count = 0;
            string text = "";
            foreach (DataRow row in table.Rows)
            {
                if (!row.IsNull(DER.Z(4224)))
                {
                    if (!row.IsNull(DER.Z(4168)))
                    {
                        if ((row[DER.Z(4224)].ToString().Length != 0))
                        {
                            if ((row[DER.Z(4168)].ToString().Length != 0))
                            {
                                string separator = "";
                                string lineCode = "";
                                // The primary code column is used with separator DER.Z(363). If it
                                // is empty, the fallback column is used with separator
                                // DER.Z(8634). A row with neither is skipped.
                                if (!row.IsNull(DER.Z(22192)) && row[DER.Z(22192)].ToString().Length != 0)
                                {
                                    separator = DER.Z(363);
                                    lineCode = row[DER.Z(22192)].ToString();
                                }
                                else
                                {
                                    if (row.IsNull(DER.Z(22203)))
                                    {
                                        continue;

                                    }
                                    if (row[DER.Z(22203)].ToString().Length == 0)
                                    {
                                        continue;

                                    }
                                    separator = DER.Z(8634);
                                    lineCode = row[DER.Z(22203)].ToString();
                                }

                                // Count codes write the IJ result, read at the row's own index
                                // column, and skip zero counts.
                                if (lineCode == DER.Z(22214) || lineCode == DER.Z(6685) || lineCode == DER.Z(62003))
                                {
                                    count = this.IJ((string)row[DER.Z(4224)], (string)row[DER.Z(4168)], (int)row[DER.Z(22287)]);
                                    if (count == 0)
                                    {
                                        continue;

                                    }
                                    writer.Write(DER.Z(8625) + row[DER.Z(22181)] + separator + Convert.ToString(count) + LineEnd);
                                    ++lineCount;
                                }
                                else if (lineCode == DER.Z(4184) || lineCode == DER.Z(22224))
                                {
                                    // Amount codes use EU when the DER.Z(4194) column equals
                                    // DER.Z(4215), otherwise HJ. The amount is rounded to two
                                    // places and skipped when TJ fails or it lies within ±0.02, so
                                    // 0.02 is skipped and 0.03 is written.
                                    if (row[DER.Z(4194)].Equals(DER.Z(4215)))
                                    {
                                        amount = this.EU((string)row[DER.Z(4224)], (string)row[DER.Z(4168)]);
                                    }
                                    else
                                    {
                                        amount = this.HJ((string)row[DER.Z(4224)], (string)row[DER.Z(4168)], (int)row[DER.Z(22287)]);
                                    }
                                    amount = Math.Round(amount, 2);
                                    if (!TJ(amount) || (!(amount > 0.02) && !(amount < -0.02)))
                                    {
                                        continue;
                                    }
                                    text = DSB.ZXK(amount);
                                    writer.Write(DER.Z(8625) + row[DER.Z(22181)] + separator + text + LineEnd);
                                    ++lineCount;
                                }
                                else if (lineCode == DER.Z(366))
                                {
                                    if (XV((string)row[DER.Z(4224)], (string)row[DER.Z(4168)]))
                                    {
                                        writer.Write(DER.Z(8625) + row[DER.Z(22181)] + separator + DER.Z(366) + LineEnd);
                                        ++lineCount;
                                    }
                                }
                                else if (lineCode == DER.Z(7263) || lineCode == DER.Z(15569) || lineCode == DER.Z(22229) || lineCode == DER.Z(22257) || lineCode == DER.Z(22250) || lineCode == DER.Z(22277))
                                {
                                    text = this.SJ((string)row[DER.Z(4224)], (string)row[DER.Z(4168)], (int)row[DER.Z(22287)]);
                                    if (text.Length != 0)
                                    {
                                        writer.Write(DER.Z(8625) + row[DER.Z(22181)] + separator + text + LineEnd);
                                        ++lineCount;
                                    }
                                }

                            }

                        }

                    }

                }

            }

        }


        /// <summary>
        /// Fills form K with the same page1 identity data, allocations and financial lines that AI
        /// writes as text. Z is stored in UG with its Specified flag set, and the method returns
        /// the object that ends up in form.
        /// </summary>
        public ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP_80 RSK(ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP_80 K,byte Z)
        {
            ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP_80 form = K;

            form.UG = Z;

            form.UGSpecified = true;
            if (!page1.TZ())
            {
                if (page1.C.Length != 0)
                {
                    form.U4 = page1.C;
                }
            }

            // Stores the same code AI writes; 0 when no mode flag is set.
            form.U5 = Convert.ToString(this.ChangeType);
            string text = SJ(page1, DER.Z(15538));
            if (text.Length != 0)
            {
                form.U121 = text;
            }

            string name = PV(SJ(page1, DER.Z(24468)));
            if (name.Length == 0)
            {
                name = QK.Q;
            }
            else
            {
                if (name.Length > 50)
                {
                    name = name.Substring(0, 50);
                }
            }
            form.U14 = name;
            text = SJ(page1, DER.Z(90427));
            string secondText = SJ(page1, DER.Z(90504));
            // U16 joins both texts when both are present, holds the second alone when only it is
            // present, and stays unset when the second is empty.
            if (text.Length != 0 && secondText.Length != 0)
            {
                form.U16 = text + DER.Z(15382) + secondText;
            }
            else
            {
                if (secondText.Length != 0)
                {
                    form.U16 = secondText;
                }
            }

            form.U18 = SJ(page1, DER.Z(29758));
            text = SJ(page1, DER.Z(90372));
            if (text.Length != 0)
            {
                form.U181 = text;
            }

            form.U19 = DXK(SJ(page1, DER.Z(87845)));
            form.U20 = page1.V;
            if (!page1.TB())
            {
                if (!page1.JB())
                {
                    if (page1.XK.Length != 0)
                    {
                        if (page1.KK.Length != 0)
                        {
                            form.U22 = SJ(page1, DER.Z(90666)) + DER.Z(17446) + SJ(page1, DER.Z(90699));
                        }

                    }

                }

            }
            if (!page1.VB())
            {
                if (!page1.KQ())
                {
                    if (page1.ZK.Length != 0)
                    {
                        if (page1.BK.Length != 0)
                        {
                            form.U24 = SJ(page1, DER.Z(95327)) + DER.Z(84397) + SJ(page1, DER.Z(95338));
                        }

                    }

                }

            }
            form.U28 = FXK(page1.QK);
            form.U30 = FXK(page1.CK);
            if (XV(page1, DER.Z(29672)))
            {
                form.U32 = DER.Z(366);
            }

            uint number = 0u;
            // U34 is set only when the text parses as an unsigned integer; an empty text or "-5"
            // leaves it unchanged.
            if (uint.TryParse(SJ(page1, DER.Z(31853)), out number))
            {
                form.U34 = number;
            }

            if (TJ(page1.FK))
            {
                // form is replaced by the object WXK returns, so every later assignment goes to
                // that object and not to K.
                object updated = WXK(form, DER.Z(1289712), page1.FK);
                form = updated as ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP_80;
                form.U38Specified = true;

            }
            int allocationCount = 1;
            if (TJ(page3.OC))
            {
                if (TJ(page3.WC))
                {
                    // Each identifier is stored only when it is nonzero and its decimal text is
                    // exactly nine digits; 12345678, with eight digits, is left out.
                    if (page3.GC != 0)
                    {
                        if (Convert.ToString(page3.GC).Length == 9)
                        {
                            form.U46A = Convert.ToString(page3.GC);
                        }
                    }
                    object updated = WXK(form, DER.Z(1289719), page3.OC);
                    form = updated as ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP_80;
                    updated = WXK(form, DER.Z(1289728), page3.WC);
                    form = updated as ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP_80;
                    allocationCount = allocationCount + 1;
                    form.U470Specified = true;
                    form.U471Specified = true;

                }

            }

            if (TJ(page3.EC))
            {
                if (TJ(page3.HC))
                {
                    if (page3.SC != 0)
                    {
                        if (Convert.ToString(page3.SC).Length == 9)
                        {
                            form.U46B = Convert.ToString(page3.SC);
                        }

                    }
                    object updated = WXK(form, DER.Z(1289737), page3.EC);
                    form = updated as ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP_80;
                    updated = WXK(form, DER.Z(1289746), page3.HC);
                    form = updated as ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP_80;
                    form.U472Specified = true;
                    form.U473Specified = true;
                    allocationCount = allocationCount + 1;
                }

            }

            if (TJ(page3.NC))
            {
                if (TJ(page3.JC))
                {
                    if (page3.UC != 0)
                    {
                        if (Convert.ToString(page3.UC).Length == 9)
                        {
                            form.U46C = Convert.ToString(page3.UC);
                        }
                    }
                    object updated = WXK(form, DER.Z(1289755), page3.NC);
                    form = updated as ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP_80;
                    updated = WXK(form, DER.Z(1289764), page3.JC);
                    form = updated as ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP_80;
                    form.U474Specified = true;
                    form.U475Specified = true;
                    allocationCount = allocationCount + 1;
                }

            }

            if (TJ(page3.XR))
            {
                if (TJ(page3.KR))
                {
                    if (page3.ZR != 0)
                    {
                        if (Convert.ToString(page3.ZR).Length == 9)
                        {
                            form.U46D = Convert.ToString(page3.ZR);
                        }

                    }
                    object updated = WXK(form, DER.Z(1289773), page3.XR);
                    form = updated as ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP_80;
                    updated = WXK(form, DER.Z(1289782), page3.KR);
                    form = updated as ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP_80;
                    form.U476Specified = true;
                    form.U477Specified = true;
                    allocationCount = allocationCount + 1;
                }

            }
            // LQ is set from the first of six flags found, giving 1 to 6 in test order. If none is
            // set, LQ keeps its old value.
            if (schedule != null)
            {
                if (TJ(schedule.GQ))
                {
                    if (XV(schedule, DER.Z(91063)))
                    {
                        schedule.LQ = 1;
                    }
                    else
                    {
                        if (XV(schedule, DER.Z(91083)))
                        {
                            schedule.LQ = 2;
                        }
                        else
                        {
                            if (XV(schedule, DER.Z(91107)))
                            {
                                schedule.LQ = 3;
                            }
                            else
                            {
                                if (XV(schedule, DER.Z(91116)))
                                {
                                    schedule.LQ = 4;
                                }
                                else
                                {
                                    if (XV(schedule, DER.Z(91125)))
                                    {
                                        schedule.LQ = 5;
                                    }
                                    else
                                    {
                                        if (XV(schedule, DER.Z(46063)))
                                        {
                                            schedule.LQ = 6;
                                        }

                                    }

                                }

                            }

                        }

                    }
                    // Each pair of parts is joined with DER.Z(17446) and kept only when the result
                    // is exactly 16 characters long; any other length blanks the field. Pairs
                    // where the checks such as PD or JD hold are left untouched.
                    if (!schedule.PD())
                    {
                        if (!schedule.JD())
                        {
                            schedule.MQ = schedule.IK + DER.Z(17446) + schedule.TK;
                            if (schedule.MQ.Length != 16)
                            {
                                schedule.MQ = "";
                            }

                        }

                    }
                    if (!schedule.MF())
                    {
                        if (!schedule.HF())
                        {
                            schedule.EQ = schedule.BZ + DER.Z(17446) + schedule.QZ;
                            if (schedule.EQ.Length != 16)
                            {
                                schedule.EQ = "";
                            }

                        }

                    }
                    if (!schedule.FY())
                    {
                        if (!schedule.OY())
                        {
                            schedule.AQ = schedule.GZ + DER.Z(17446) + schedule.MZ;
                            if (schedule.AQ.Length != 16)
                            {
                                schedule.AQ = "";
                            }

                        }

                    }
                    if (!schedule.XO() && !schedule.ZO())
                    {
                        schedule.HQ = schedule.NZ + DER.Z(17446) + schedule.LZ;
                        if (schedule.HQ.Length != 16)
                        {
                            schedule.HQ = "";
                        }

                    }
                    if (!schedule.IO() && !schedule.PO())
                    {
                        schedule.SQ = schedule.QB + DER.Z(17446) + schedule.CB;
                        if (schedule.SQ.Length != 16)
                        {
                            schedule.SQ = "";
                        }

                    }
                    if (!schedule.WW())
                    {
                        if (!schedule.MW())
                        {
                            schedule.IQ = schedule.EB + DER.Z(17446) + schedule.HB;
                            if (schedule.IQ.Length != 16)
                            {
                                schedule.IQ = "";
                            }

                        }

                    }
                    if (!schedule.QG())
                    {
                        if (!schedule.RG())
                        {
                            schedule.TQ = schedule.XQ + DER.Z(17446) + schedule.KQ;
                            if (schedule.TQ.Length != 16)
                            {
                                schedule.TQ = "";
                            }

                        }

                    }
                    if (!schedule.JG())
                    {
                        if (!schedule.XM())
                        {
                            schedule.NQ = schedule.YQ + DER.Z(17446) + schedule.OQ;
                            if (schedule.NQ.Length != 16)
                            {
                                schedule.NQ = "";
                            }

                        }

                    }

                }

            }
            // The scheduleA pairs follow the same 16-character rule, but only when both schedule
            // rows exist and TJ holds for the schedule's GQ.
            if (scheduleA != null && schedule != null)
            {
                if (TJ(schedule.GQ))
                {
                    if (!scheduleA.CB())
                    {
                        if (!scheduleA.DB())
                        {
                            scheduleA.OZ = scheduleA.M + DER.Z(17446) + scheduleA.A;
                            if (scheduleA.OZ.Length != 16)
                            {
                                scheduleA.OZ = "";
                            }

                        }

                    }
                    if (!scheduleA.KQ())
                    {
                        if (!scheduleA.BQ())
                        {
                            scheduleA.WZ = scheduleA.ZK + DER.Z(17446) + scheduleA.BK;
                            if (scheduleA.WZ.Length != 16)
                            {
                                scheduleA.WZ = "";
                            }

                        }

                    }
                    if (!scheduleA.TQ() && !scheduleA.LQ())
                    {
                        scheduleA.GZ = scheduleA.GK + DER.Z(17446) + scheduleA.MK;
                        if (scheduleA.GZ.Length != 16)
                        {
                            scheduleA.GZ = "";
                        }

                    }
                    if (!scheduleA.HC())
                    {
                        if (!scheduleA.TC())
                        {
                            scheduleA.MZ = scheduleA.JK + DER.Z(17446) + scheduleA.UK;
                            if (scheduleA.MZ.Length != 16)
                            {
                                scheduleA.MZ = "";
                            }

                        }

                    }
                    if (!scheduleA.GR())
                    {
                        if (!scheduleA.ER())
                        {
                            scheduleA.EZ = scheduleA.DZ + DER.Z(17446) + scheduleA.FZ;
                            if (scheduleA.EZ.Length != 16)
                            {
                                scheduleA.EZ = "";
                            }

                        }

                    }

                }

            }

            // The type is 2 only when FK lies strictly between 0 and 100. FK 50 gives 2, while 0
            // and 100 both give 1.
            int shareType = 1;
            if (page1.FK > 0d)
            {
                if (page1.FK < 100d)
                {
                    shareType = 2;
                }

            }
            form.U50 = Convert.ToString(shareType);
            // A new empty financial object is turned into text by EXK and parsed by DSB.MXK into
            // an XmlDocument. One element per exported line is appended to its root. GXK then
            // turns the document back into the same type through an XmlSerializer, and the result
            // replaces the object.
            ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP_80Informations_financieres financial = new ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP_80Informations_financieres();
            form.Informations_financieres = financial;
            ZenleRex.TaxEngine2014.QCNetfileDS netfile = ESB.XWK;
            string serialized = EXK(form.Informations_financieres);
            XmlDocument document = DSB.MXK(serialized);
            XmlElement root = document.DocumentElement;
            double amount = 0d;

            int count = 0;

            foreach (DataRow row in netfile.TP80.Rows)
            {
                if (!row.IsNull(DER.Z(4224)))
                {
                    if (!row.IsNull(DER.Z(4168)))
                    {
                        if ((row[DER.Z(4224)].ToString().Length != 0))
                        {
                            if ((row[DER.Z(4168)].ToString().Length != 0))
                            {
                                string lineCode = "";
                                if (!row.IsNull(DER.Z(22192)) && row[DER.Z(22192)].ToString().Length != 0)
                                {
                                    lineCode = row[DER.Z(22192)].ToString();
                                }
                                else
                                {
                                    if (row.IsNull(DER.Z(22203)))
                                    {
                                        continue;

                                    }
                                    if (row[DER.Z(22203)].ToString().Length == 0)
                                    {
                                        continue;

                                    }
                                    lineCode = row[DER.Z(22203)].ToString();
                                }

                                // Same dispatch as WriteFinancialLines, with these differences:
                                // reads use VH rather than the row's index column, and amounts
                                // always come from HJ. Amounts use the DER.Z(8832) format string
                                // and text values are trimmed. There is also an extra percentage
                                // code.
                                if (lineCode == DER.Z(22214) || lineCode == DER.Z(6685) || lineCode == DER.Z(62003))
                                {
                                    count = this.IJ((string)row[DER.Z(4224)], (string)row[DER.Z(4168)], VH);
                                    if (count == 0)
                                    {
                                        continue;
                                    }
                                    XmlNode element = document.CreateElement((string)row[DER.Z(22181)]);
                                    element.InnerText = Convert.ToString(count);
                                    root.AppendChild(element);
                                }
                                else if (lineCode == DER.Z(1289791))
                                {
                                    amount = this.HJ((string)row[DER.Z(4224)], (string)row[DER.Z(4168)], VH);
                                    // The percentage becomes 101 or 81 when UJ matches 10.1 or
                                    // 8.1; otherwise it is truncated, so 5.7 becomes 5. A value
                                    // that truncates to 0 adds no element.
                                    if (UJ(amount, 10.1))
                                    {
                                        count = 101;
                                    }
                                    else if (UJ(amount, 8.1))
                                    {
                                        count = 81;
                                    }
                                    else
                                    {
                                        count = (int)amount;
                                    }
                                    if (count == 0)
                                    {
                                        continue;
                                    }
                                    XmlNode element = document.CreateElement((string)row[DER.Z(22181)]);
                                    element.InnerText = Convert.ToString(count);
                                    root.AppendChild(element);
                                }
                                else if (lineCode == DER.Z(4184) || lineCode == DER.Z(22224))
                                {
                                    amount = this.HJ((string)row[DER.Z(4224)], (string)row[DER.Z(4168)], VH);
                                    amount = Math.Round(amount, 2);
                                    if (!TJ(amount) || (!(amount > 0.02) && !(amount < -0.02)))
                                    {
                                        continue;
                                    }
                                    XmlNode element = document.CreateElement((string)row[DER.Z(22181)]);
                                    element.InnerText = string.Format(DER.Z(8832), amount);
                                    root.AppendChild(element);
                                }
                                else if (lineCode == DER.Z(366))
                                {
                                    if (XV((string)row[DER.Z(4224)], (string)row[DER.Z(4168)], VH))
                                    {
                                        XmlNode element = document.CreateElement((string)row[DER.Z(22181)]);
                                        element.InnerText = DER.Z(366);
                                        root.AppendChild(element);
                                    }
                                }
                                else if (lineCode == DER.Z(7263) || lineCode == DER.Z(15569) || lineCode == DER.Z(22229) || lineCode == DER.Z(22250) || lineCode == DER.Z(22257) || lineCode == DER.Z(22277))
                                {
                                    string value = this.SJ((string)row[DER.Z(4224)], (string)row[DER.Z(4168)], VH);
                                    if (value.Length != 0)
                                    {
                                        XmlNode element = document.CreateElement((string)row[DER.Z(22181)]);
                                        element.InnerText = value.Trim();
                                        root.AppendChild(element);
                                    }
                                }

                            }

                        }

                    }

                }

            }

            form.Informations_financieres = GXK(document, new XmlSerializer(typeof(ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP_80Informations_financieres))) as ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP_80Informations_financieres;

            return form;
        }

        /// <summary>
        /// Extends the base message list with checks on page4 and page1. Each failed check adds one
        /// message, and nothing is thrown.
        /// </summary>
        protected override StringCollection CI
        {
            get
            {
                StringCollection messages = base.CI;
                // A message is added when TJ holds for Q, NJ holds for C and ISK does not match 1.
                // The N and L pair below follows the same pattern.
                if (TJ(this.page4.Q))
                {
                    if (NJ(this.page4.C))
                    {
                        if (!this.UJ(ISK, 1))
                        {
                            messages.Add(WPC.W(YPC.MT));
                        }
                    }
                }

                if (TJ(this.page4.N))
                {
                    if (NJ(this.page4.L))
                    {
                        if (!this.UJ(ISK, 1))
                        {
                            messages.Add(WPC.W(YPC.ET));
                        }
                    }
                }

                if (string.IsNullOrEmpty(this.SJ(this.page1, DER.Z(15538))))
                {
                    messages.Add(WPC.W(YPC.GT));
                }

                // Flags an eight-character QK or CK value whose first four characters differ from
                // RMR.B. A value is not checked when its BQ or CQ test holds.
                if ((!this.page1.BQ() && this.page1.QK.Length == 8 && !this.page1.QK.Substring(0, 4).Equals(RMR.B))
                    || (!this.page1.CQ() && this.page1.CK.Length == 8 && !this.page1.CK.Substring(0, 4).Equals(RMR.B)))
                {
                    messages.Add(WPC.W(YPC.WT));
                }

                string name = this.SJ(this.page1, DER.Z(90504));
                if (string.IsNullOrEmpty(name))
                {
                    messages.Add(WPC.M(YPC.QT, DER.Z(1289796)));
                }

                if (string.IsNullOrEmpty(this.SJ(this.page1, DER.Z(29758))))
                {
                    messages.Add(WPC.M(YPC.RT, DER.Z(1289796)));
                }

                // These two text fields must be exactly 2 and exactly 6 characters long; an empty
                // value fails both checks.
                if (this.SJ(this.page1, DER.Z(87845)).Length != 2)
                {
                    messages.Add(WPC.M(YPC.DT, DER.Z(1289796)));
                }

                if (this.SJ(this.page1, DER.Z(29765)).Length != 6)
                {
                    messages.Add(WPC.M(YPC.FT, DER.Z(1289796)));
                }

                return messages;
            }
        }

        /// <summary>
        /// Clears every KEY80 row through the model: B and Q are set to 0 first. Then each column
        /// gets 0.0 if it holds doubles, 0 if it holds ints, and an empty string for any other
        /// type.
        /// </summary>
        public static void YSK()
        {
            RMR model = NGR.MZ;
            TaxQCDataRep data = NGR.MZ.FZ as TaxQCDataRep;
            for (int index = 0; index < data.KEY80.Rows.Count; index++)
            {
                TaxQCDataRep.PUC keyRow = data.KEY80.Rows[index] as TaxQCDataRep.PUC;
                keyRow.B = 0;
                keyRow.Q = 0;
                foreach (DataColumn column in data.KEY80.Columns)
                {
                    if (column.DataType == typeof(double))
                    {
                        model.JQ(data.KEY80, column.ColumnName, index, 0.0);
                    }

                    else if (column.DataType == typeof(int))
                    {
                        model.JQ(data.KEY80, column.ColumnName, index, 0);
                    }
                    else
                    {
                        model.JQ(data.KEY80, column.ColumnName, index, "");
                    }

                }
            }
        }

        /// <summary>
        /// Tells whether the schedule row for K has a total outside ±0.0001. If no row matches,
        /// false is returned.
        /// </summary>
        public static bool DSK(int K)
        {
            TaxQCDataRep data = NGR.MZ.FZ as TaxQCDataRep;
            TaxQCDataRep.GKR found = null;
            DataRow current;
            foreach (DataRow row in data.TP1086_23_12_p.Rows)
            {
                current = row;
                // Only the first row whose B matches is used.
                if ((current as TaxQCDataRep.GKR).B == K)
                {
                    found = current as TaxQCDataRep.GKR;
                    break;
                }

            }
            bool hasAmount = false;
            if (found != null)
            {
                if ((found.GQ <= -0.0001) || (found.GQ >= 0.0001))
                {
                    hasAmount = true;
                }

            }
            return hasAmount;
        }

        /// <summary>
        /// Adds the five scheduleA parts of the first row whose B equals K. Returns true when the
        /// total lies outside ±0.0001. With no matching row the total stays 0, so the result is
        /// false; a total of 0.00005 also gives false.
        /// </summary>
        public static bool FSK(int K)
        {
            TaxQCDataRep data = NGR.MZ.FZ as TaxQCDataRep;
            TaxQCDataRep.EKR found = null;
            DataRow current;
            foreach (DataRow row in data.TP1086_23_12A_p.Rows)
            {
                current = row;
                if ((current as TaxQCDataRep.EKR).B == K)
                {
                    found = current as TaxQCDataRep.EKR;
                    break;
                }

            }
            double total = 0.0;
            if (found != null)
            {
                total = found.S + found.QK + found.EK + found.VK + found.YZ;
            }
            bool hasAmount = false;
            if ((total <= -0.0001) || (total >= 0.0001))
            {
                hasAmount = true;
            }

            return hasAmount;
        }

        public static bool WIK(int K)
        {
            bool valid = false;
            return valid;
        }

        /// <summary>
        /// Copies this return's page values into KEY80 row K, which must already exist because
        /// Rows[K] is indexed directly. Column DER.Z(5275) receives K and DER.Z(29658) receives
        /// page1.Z.
        /// </summary>
        public void OSK(int K)
        {
            L.JQ(dataRep.KEY80, DER.Z(5275), K, K);
            L.JQ(dataRep.KEY80, DER.Z(29658), K, page1.Z);
            DataRow keyRow = dataRep.KEY80.Rows[K];
            foreach (DataColumn column in dataRep.KEY80.Columns)
            {
                // Skips the two columns written above and DER.Z(7019). Each other column takes its
                // value from the first page row, checked from page1 to page4, whose table has a
                // column of the same name.
                if (!column.ColumnName.Equals(DER.Z(5275)))
                {
                    if (!column.ColumnName.Equals(DER.Z(7019)))
                    {
                        if (!column.ColumnName.Equals(DER.Z(29658)))
                        {
                            DataRow source = null;
                            if (page1.Table.Columns.Contains(column.ColumnName))
                            {
                                source = page1;
                            }
                            else if (page2.Table.Columns.Contains(column.ColumnName))
                            {
                                source = page2;
                            }
                            else if (page3.Table.Columns.Contains(column.ColumnName))
                            {
                                source = page3;
                            }
                            else if (page4.Table.Columns.Contains(column.ColumnName))
                            {
                                source = page4;
                            }

                            if (source != null)
                            {
                                // A null source value becomes 0.0, 0 or an empty string according
                                // to the KEY80 column type. Columns found in no page are left as
                                // they were.
                                if (!source.IsNull(column.ColumnName))
                                {
                                    L.JQ(dataRep.KEY80, column.ColumnName, K, source[column.ColumnName]);
                                }
                                else
                                {
                                    if (column.DataType == typeof(double))
                                    {
                                        L.JQ(dataRep.KEY80, column.ColumnName, K, 0d);
                                    }

                                    else if (column.DataType == typeof(int))
                                    {
                                        L.JQ(dataRep.KEY80, column.ColumnName, K, 0);
                                    }
                                    else
                                    {
                                        L.JQ(dataRep.KEY80, column.ColumnName, K, "");
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

    }

}
