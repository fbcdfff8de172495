/*
 * Works out a farm income statement held in three rows of one form, checks its entries, and
 * exports it either as text lines or into an XML-bound farming data object. The constructor binds
 * the three part rows at index U. ZI runs the calculation: it tidies the date parts, totals the
 * income lines into part2 and the expense lines into part3, and calls CalculateCapitalCost, which
 * reads and writes a second form's rows and the table named by DER.Z(27498). It then derives
 * part1's net figures through CalculateAdjustedIncome. AI and HI each rerun ZI with L.MQ set true,
 * then emit amounts driven by the static lineMap. CI collects notices, and IHK blanks the three
 * tables' columns for one index.
 */
namespace A
{
    using ZenleRex.TaxEngine2014.CRAXML;
    using ZenleRex.TaxEngine2014.TaxDataRep;
    using System;
    using System.Collections.Specialized;
    using System.Data;
    using System.IO;

    /// <summary>
    /// Form calculator built on FSB. It keeps three typed rows that share index U and a lookup
    /// table shared by every instance. ZI must run before any output, so AI and HI call it
    /// themselves.
    /// </summary>
    public class AMR : FSB
    {
        /// <summary>
        /// The T1163P1 row at index U, cast with "as", so it is null when the row is not a DZQ. ZI
        /// checks for that null before doing any work.
        /// </summary>
        private DZQ part1;
        /// <summary>
        /// The T1163P2 row at index U. It holds the income totals XQ, LQ and JQ that ZI fills in.
        /// </summary>
        private FZQ part2;
        /// <summary>
        /// The T1163P3 row at index U. It holds the expense totals and the results that
        /// CalculateCapitalCost and CalculateAdjustedIncome write.
        /// </summary>
        private YZQ part3;
        /// <summary>
        /// Each row of this table is a triple. Column 0 is either a literal line code starting with
        /// a digit, or the name of a column whose cell holds the code. Column 1 names the column
        /// holding the amount. Column 2 is a key that picks the source row. AI and HI map
        /// DER.Z(366) to part1, DER.Z(369) to part2, DER.Z(1212742) to the T1175P2 row, and any
        /// other key to part3. CI looks only at the DER.Z(369) and DER.Z(372) rows.
        /// </summary>
        private static string[,] lineMap;

        /// <summary>
        /// All three rows are read at the same index U, so the three tables must hold a row at that
        /// index. Rows[U] throws when they do not.
        /// </summary>
        public AMR(RMR engine) : base(engine)
        {
            DataRow row = L.RQ.T1163P1.Rows[U];
            part1 = row as DZQ;
            DataRow row2 = L.RQ.T1163P2.Rows[U];
            part2 = row2 as FZQ;
            DataRow row3 = L.RQ.T1163P3.Rows[U];
            part3 = row3 as YZQ;
            // Unlike part1 and part2, part3 is used at once, so this line relies on the third row
            // being a YZQ. XK is set to 575 on every construction, replacing whatever the row
            // held.
            part3.XK = 575;
        }

        /// <summary>
        /// Runs once for the type, before first use, so every AMR instance shares one lineMap.
        /// </summary>
        static AMR()
        {
            // The same amount column can appear under two keys, for example the DER.Z(51157)
            // column under both DER.Z(369) and DER.Z(372). AI and HI then read it once from part2
            // and once from part3. Two rows can also share one amount column, such as
            // DER.Z(52178), while naming different code columns.
            lineMap = new string[,] {
                { DER.Z(1296718), DER.Z(51391), DER.Z(369) },
                { DER.Z(50923), DER.Z(51157), DER.Z(369) },
                { DER.Z(50930), DER.Z(51164), DER.Z(369) },
                { DER.Z(50937), DER.Z(51171), DER.Z(369) },
                { DER.Z(50944), DER.Z(51178), DER.Z(369) },
                { DER.Z(50951), DER.Z(51185), DER.Z(369) },
                { DER.Z(50958), DER.Z(51192), DER.Z(369) },
                { DER.Z(50965), DER.Z(51199), DER.Z(369) },
                { DER.Z(50972), DER.Z(51206), DER.Z(369) },
                { DER.Z(50979), DER.Z(51213), DER.Z(369) },
                { DER.Z(50986), DER.Z(51220), DER.Z(369) },
                { DER.Z(50995), DER.Z(51229), DER.Z(369) },
                { DER.Z(51004), DER.Z(51238), DER.Z(369) },
                { DER.Z(51013), DER.Z(51247), DER.Z(369) },
                { DER.Z(51022), DER.Z(51256), DER.Z(369) },
                { DER.Z(51031), DER.Z(51265), DER.Z(369) },
                { DER.Z(51040), DER.Z(51274), DER.Z(369) },
                { DER.Z(51049), DER.Z(51283), DER.Z(369) },
                { DER.Z(51058), DER.Z(51292), DER.Z(369) },
                { DER.Z(51067), DER.Z(51301), DER.Z(369) },
                { DER.Z(51076), DER.Z(51310), DER.Z(369) },
                { DER.Z(51085), DER.Z(51319), DER.Z(369) },
                { DER.Z(51094), DER.Z(51328), DER.Z(369) },
                { DER.Z(51103), DER.Z(51337), DER.Z(369) },
                { DER.Z(51112), DER.Z(51346), DER.Z(369) },
                { DER.Z(51121), DER.Z(51355), DER.Z(369) },
                { DER.Z(51130), DER.Z(51364), DER.Z(369) },
                { DER.Z(51139), DER.Z(51373), DER.Z(369) },
                { DER.Z(51148), DER.Z(51382), DER.Z(369) },
                { DER.Z(1296736), DER.Z(51402), DER.Z(369) },
                { DER.Z(1296745), DER.Z(51413), DER.Z(369) },
                { DER.Z(1296754), DER.Z(51424), DER.Z(369) },
                { DER.Z(1296763), DER.Z(51435), DER.Z(369) },
                { DER.Z(1296772), DER.Z(51446), DER.Z(369) },
                { DER.Z(1296781), DER.Z(51457), DER.Z(369) },
                { DER.Z(1296790), DER.Z(51468), DER.Z(369) },
                { DER.Z(1296799), DER.Z(51479), DER.Z(369) },
                { DER.Z(1296808), DER.Z(51490), DER.Z(369) },
                { DER.Z(1296817), DER.Z(51501), DER.Z(369) },
                { DER.Z(1296826), DER.Z(51512), DER.Z(369) },
                { DER.Z(1296835), DER.Z(51523), DER.Z(369) },
                { DER.Z(1289444), DER.Z(51534), DER.Z(369) },
                { DER.Z(51578), DER.Z(51596), DER.Z(369) },
                { DER.Z(51587), DER.Z(51605), DER.Z(369) },
                { DER.Z(1296727), DER.Z(51671), DER.Z(372) },
                { DER.Z(50923), DER.Z(51157), DER.Z(372) },
                { DER.Z(50930), DER.Z(51164), DER.Z(372) },
                { DER.Z(50937), DER.Z(51171), DER.Z(372) },
                { DER.Z(50944), DER.Z(51178), DER.Z(372) },
                { DER.Z(50951), DER.Z(51185), DER.Z(372) },
                { DER.Z(50958), DER.Z(51192), DER.Z(372) },
                { DER.Z(50965), DER.Z(51199), DER.Z(372) },
                { DER.Z(50972), DER.Z(51206), DER.Z(372) },
                { DER.Z(50979), DER.Z(51213), DER.Z(372) },
                { DER.Z(50986), DER.Z(51220), DER.Z(372) },
                { DER.Z(50995), DER.Z(51229), DER.Z(372) },
                { DER.Z(51004), DER.Z(51238), DER.Z(372) },
                { DER.Z(51013), DER.Z(51247), DER.Z(372) },
                { DER.Z(51022), DER.Z(51256), DER.Z(372) },
                { DER.Z(1296844), DER.Z(51682), DER.Z(372) },
                { DER.Z(1296853), DER.Z(51693), DER.Z(372) },
                { DER.Z(1296862), DER.Z(51704), DER.Z(372) },
                { DER.Z(1296871), DER.Z(51715), DER.Z(372) },
                { DER.Z(1296880), DER.Z(51726), DER.Z(372) },
                { DER.Z(1296889), DER.Z(51748), DER.Z(372) },
                { DER.Z(1296898), DER.Z(51737), DER.Z(372) },
                { DER.Z(1296907), DER.Z(51759), DER.Z(372) },
                { DER.Z(1296916), DER.Z(51770), DER.Z(372) },
                { DER.Z(1296925), DER.Z(51781), DER.Z(372) },
                { DER.Z(1296934), DER.Z(51792), DER.Z(372) },
                { DER.Z(1296943), DER.Z(51803), DER.Z(372) },
                { DER.Z(1296952), DER.Z(51814), DER.Z(372) },
                { DER.Z(1296961), DER.Z(51825), DER.Z(372) },
                { DER.Z(52007), DER.Z(52178), DER.Z(372) },
                { DER.Z(52016), DER.Z(52178), DER.Z(372) },
                { DER.Z(52025), DER.Z(52196), DER.Z(372) },
                { DER.Z(52034), DER.Z(52205), DER.Z(372) },
                { DER.Z(52043), DER.Z(52214), DER.Z(372) },
                { DER.Z(52052), DER.Z(52223), DER.Z(372) },
                { DER.Z(52061), DER.Z(52232), DER.Z(372) },
                { DER.Z(52070), DER.Z(52241), DER.Z(372) },
                { DER.Z(52079), DER.Z(52250), DER.Z(372) },
                { DER.Z(52090), DER.Z(52261), DER.Z(372) },
                { DER.Z(52101), DER.Z(52272), DER.Z(372) },
                { DER.Z(52112), DER.Z(52283), DER.Z(372) },
                { DER.Z(52123), DER.Z(52294), DER.Z(372) },
                { DER.Z(52134), DER.Z(52305), DER.Z(372) },
                { DER.Z(52145), DER.Z(52316), DER.Z(372) },
                { DER.Z(52156), DER.Z(52327), DER.Z(372) },
                { DER.Z(52167), DER.Z(52338), DER.Z(372) },
                { DER.Z(1296970), DER.Z(52362), DER.Z(372) },
                { DER.Z(1296979), DER.Z(52373), DER.Z(372) },
                { DER.Z(1296988), DER.Z(52384), DER.Z(372) },
                { DER.Z(1296997), DER.Z(52395), DER.Z(372) },
                { DER.Z(1297006), DER.Z(52406), DER.Z(372) },
                { DER.Z(1297015), DER.Z(52417), DER.Z(372) },
                { DER.Z(1297024), DER.Z(52428), DER.Z(372) },
                { DER.Z(1297033), DER.Z(52439), DER.Z(372) },
                { DER.Z(1297042), DER.Z(52450), DER.Z(372) },
                { DER.Z(1297051), DER.Z(52461), DER.Z(372) },
                { DER.Z(1297060), DER.Z(52472), DER.Z(372) },
                { DER.Z(1297069), DER.Z(52483), DER.Z(372) },
                { DER.Z(1297078), DER.Z(52494), DER.Z(372) },
                { DER.Z(1297087), DER.Z(52505), DER.Z(372) },
                { DER.Z(1297096), DER.Z(52516), DER.Z(372) },
                { DER.Z(1297105), DER.Z(52527), DER.Z(372) },
                { DER.Z(1297114), DER.Z(52538), DER.Z(372) },
                { DER.Z(1297123), DER.Z(52549), DER.Z(372) },
                { DER.Z(1297132), DER.Z(52560), DER.Z(372) },
                { DER.Z(1297141), DER.Z(52571), DER.Z(372) },
                { DER.Z(1297150), DER.Z(52582), DER.Z(372) },
                { DER.Z(1297159), DER.Z(52593), DER.Z(372) },
                { DER.Z(1297168), DER.Z(52604), DER.Z(372) },
                { DER.Z(1289399), DER.Z(52615), DER.Z(372) },
                { DER.Z(1221599), DER.Z(52626), DER.Z(372) },
                { DER.Z(1297177), DER.Z(52637), DER.Z(372) },
                { DER.Z(1297186), DER.Z(52648), DER.Z(372) },
                { DER.Z(1297195), DER.Z(52659), DER.Z(372) },
                { DER.Z(52803), DER.Z(52891), DER.Z(372) },
                { DER.Z(52814), DER.Z(52902), DER.Z(372) },
                { DER.Z(52825), DER.Z(52902), DER.Z(372) },
                { DER.Z(52836), DER.Z(52924), DER.Z(372) },
                { DER.Z(52847), DER.Z(52935), DER.Z(372) },
                { DER.Z(52858), DER.Z(52946), DER.Z(372) },
                { DER.Z(52869), DER.Z(52957), DER.Z(372) },
                { DER.Z(52880), DER.Z(52968), DER.Z(372) },
                { DER.Z(1297204), DER.Z(50154), DER.Z(366) },
                { DER.Z(1297213), DER.Z(50167), DER.Z(366) },
                { DER.Z(10718), DER.Z(50189), DER.Z(366) },
                { DER.Z(1297222), DER.Z(50221), DER.Z(366) },
                { DER.Z(1297231), DER.Z(50251), DER.Z(366) },
                { DER.Z(1297240), DER.Z(50262), DER.Z(366) },
                { DER.Z(10700), DER.Z(50302), DER.Z(366) },
                { DER.Z(1297249), DER.Z(50313), DER.Z(366) },
                { DER.Z(1221608), DER.Z(50337), DER.Z(366) },
                { DER.Z(10709), DER.Z(50348), DER.Z(366) },
                { DER.Z(6614), DER.Z(1126), DER.Z(372) },
                { DER.Z(6623), DER.Z(1152), DER.Z(372) },
                { DER.Z(1221662), DER.Z(54975), DER.Z(1212742) },
                { DER.Z(1221671), DER.Z(54986), DER.Z(1212742) },
                { DER.Z(1297258), DER.Z(54997), DER.Z(1212742) },
                { DER.Z(1297267), DER.Z(55008), DER.Z(1212742) },
                { DER.Z(1289417), DER.Z(55019), DER.Z(1212742) },
                { DER.Z(1289426), DER.Z(55030), DER.Z(1212742) },
                { DER.Z(1289435), DER.Z(55041), DER.Z(1212742) }
            };
        }

        /// <summary>
        /// Returns a percentage rate for a class code; CalculateCapitalCost writes it per line and
        /// later divides by 100. The fractional codes 10.1, 43.1 and 43.2 are tested first with UJ,
        /// and only then is the code truncated to its class number. Every code in
        /// CalculateCapitalCost's list maps to a nonzero rate.
        /// </summary>
        private double GetCcaRate(double classCode)
        {
            // This test must come before truncation, because 43.2 would otherwise become 43 and
            // get 30 instead of 50.
            if (UJ(classCode, 10.1) || UJ(classCode, 43.1))
            {
                return 30.0;
            }
            if (UJ(classCode, 43.2))
            {
                return 50.0;
            }
            // The cast truncates toward zero. For example, 16.5 becomes 16, which gives 40, and a
            // 10.1 that UJ did not match becomes 10, which gives 30 anyway.
            int truncated = (int) classCode;
            int classNumber = truncated;
            // The two switches cover disjoint class numbers, so their order does not change any
            // result. A number in neither switch, such as 15, 19, 24 or 36, falls through to 0.
            switch (classNumber)
            {
                case 16:
                    return 40.0;

                case 17:
                    return 8.0;

                case 18:
                    return 60.0;

                case 20:
                    return 20.0;

                case 21:
                case 22:
                case 29:
                    return 50.0;

                case 30:
                    return 40.0;

                case 31:
                    return 5.0;

                case 32:
                    return 10.0;

                case 42:
                    return 12.0;

                case 33:
                case 37:
                    return 15.0;

                case 35:
                    return 7.0;

                case 45:
                    return 45.0;

                case 50:
                    return 55.0;
            }
            switch (classNumber)
            {
                case 1:
                    return 4.0;

                case 2:
                case 4:
                    return 6.0;

                case 3:
                case 26:
                    return 5.0;

                case 5:
                case 6:
                    return 10.0;

                case 7:
                    return 15.0;

                case 8:
                    return 20.0;

                case 9:
                case 39:
                case 41:
                case 44:
                    return 25.0;

                case 10:
                case 28:
                case 38:
                case 40:
                case 43:
                case 46:
                    return 30.0;

                case 11:
                    return 35.0;

                case 12:
                case 13:
                case 14:
                case 23:
                case 25:
                case 27:
                case 34:
                    return 100.0;
            }
            // Also reached for zero, negative and unlisted class numbers.
            return 0.0;
        }

        /// <summary>
        /// Adds up the addition amounts whose paired class field equals classCode. The pairs are B
        /// with ZK, Q with BK, C with QK, R with CK, DK with HK, and FK with IK. For example, with
        /// B=8, C=8, ZK=1000 and QK=500, class 8 gives 1500. The total is written to column
        /// DER.Z(32845) plus the line index. ZK through IK must already be computed, which
        /// CalculateCapitalCost does before calling this.
        /// </summary>
        private void AccumulateAdditions(MZQ detail, double classCode, int index)
        {
            double total = 0.0;
            // The comparison is exact double equality, so the class fields must hold exactly the
            // values in the classCodes list, such as 10.1.
            if (detail.B == classCode)
            {
                total += detail.ZK;
            }
            if (detail.Q == classCode)
            {
                total += detail.BK;
            }
            if (detail.C == classCode)
            {
                total += detail.QK;
            }
            if (detail.R == classCode)
            {
                total += detail.CK;
            }
            if (detail.DK == classCode)
            {
                total += detail.HK;
            }
            if (detail.FK == classCode)
            {
                total += detail.IK;
            }
            // Writes even when nothing matched, so a matched line always gets 0 here rather than a
            // stale total.
            TU(DER.Z(27498), DER.Z(32845) + index, total);
        }

        /// <summary>
        /// Same scheme as AccumulateAdditions, for disposition amounts. The pairs are PK with QZ,
        /// NK with CZ, DZ with AZ, and FZ with HZ. The result goes to column DER.Z(65183) plus the
        /// line index.
        /// </summary>
        private void AccumulateDispositions(MZQ detail, double classCode, int index)
        {
            double total = 0.0;
            if (detail.PK == classCode)
            {
                total += detail.QZ;
            }
            if (detail.NK == classCode)
            {
                total += detail.CZ;
            }
            if (detail.DZ == classCode)
            {
                total += detail.AZ;
            }
            if (detail.FZ == classCode)
            {
                total += detail.HZ;
            }
            TU(DER.Z(27498), DER.Z(65183) + index, total);
        }

        /// <summary>
        /// Fills the six per-line class columns of table DER.Z(27498), caps each line's claimed
        /// allowance, and totals the summary row. Its results land in part3.DR and part3.WR, which
        /// ZI adds into part3.OR and part3.HD right after this call.
        /// </summary>
        private void CalculateCapitalCost()
        {
            // Both rows come from index U, like the part rows, so the T1175 tables must have a row
            // there as well.
            DataRow row = L.RQ.T1175P1.Rows[U];
            GZQ summary = row as GZQ;
            DataRow row2 = L.RQ.T1175P2.Rows[U];
            MZQ detail = row2 as MZQ;
            // Only these class codes are processed. A line whose class code is not listed gets no
            // additions, dispositions or rate written, so those columns keep their previous
            // values.
            double[] classCodes = new double[] { 
                1.0, 2.0, 3.0, 4.0, 5.0, 6.0, 7.0, 8.0, 9.0, 10.0, 
                10.1, 11.0, 12.0, 13.0, 14.0, 16.0, 17.0, 18.0, 20.0, 21.0, 
                22.0, 23.0, 25.0, 26.0, 27.0, 28.0, 29.0, 30.0, 31.0, 32.0, 
                33.0, 34.0, 35.0, 37.0, 38.0, 39.0, 40.0, 41.0, 42.0, 43.0, 
                43.1, 43.2, 44.0, 45.0, 46.0, 50.0
             };
            // These per-entry amounts must be derived before the line loop below, because
            // AccumulateAdditions and AccumulateDispositions read ZK, BK, QK, CK, HK, IK, QZ, CZ,
            // AZ and HZ.
            detail.ZK = PU(detail.A, detail.U);
            detail.BK = PU(detail.S, detail.V);
            detail.QK = PU(detail.N, detail.XK);
            detail.CK = PU(detail.L, detail.KK);
            // RK, TK, RZ and SZ are subtotals of the amounts just derived. They are stored on the
            // detail row and are not read again in this method.
            detail.RK = ((detail.ZK + detail.BK) + detail.QK) + detail.CK;
            detail.HK = PU(detail.GK, detail.EK);
            detail.IK = PU(detail.MK, detail.AK);
            detail.TK = detail.HK + detail.IK;
            detail.QZ = PU(detail.VK, detail.KZ);
            detail.CZ = PU(detail.XZ, detail.BZ);
            detail.RZ = detail.QZ + detail.CZ;
            detail.AZ = PU(detail.WZ, detail.MZ);
            detail.HZ = PU(detail.GZ, detail.EZ);
            detail.SZ = detail.AZ + detail.HZ;
            bool[] handled = new bool[classCodes.Length];
            for (int i = 0; i < classCodes.Length; i++)
            {
                handled[i] = false;
            }
            for (int line = 1; line < 7; line++)
            {
                double classCode = HJ(DER.Z(27498), DER.Z(32835) + line);
                // Lines whose class code does not satisfy TJ are skipped entirely.
                if (TJ(classCode))
                {
                    // The loop continues after a match, but the list holds no duplicates, so at
                    // most one entry matches.
                    for (int k = 0; k < classCodes.Length; k++)
                    {
                        if (!handled[k] && (classCode == classCodes[k]))
                        {
                            handled[k] = true;
                            AccumulateAdditions(detail, classCode, line);
                            AccumulateDispositions(detail, classCode, line);
                            TU(DER.Z(27498), DER.Z(65203) + line, this.GetCcaRate(classCode));
                        }
                    }
                }
            }
            // Fetched so that the allowance cap below can write straight into row 0 of that table.
            // When it is null, no cap is applied.
            DataTable table = L.YQ(DER.Z(27498));
            for (int line = 1; line < 7; line++)
            {
                // Per line, the closing balance is opening plus additions minus dispositions,
                // stored in DER.Z(65188). For example, 10000 + 4000 − 1000 = 13000.
                double opening = HJ(DER.Z(27498), DER.Z(32840) + line);
                double additions = HJ(DER.Z(27498), DER.Z(32845) + line);
                double dispositions = HJ(DER.Z(27498), DER.Z(65183) + line);
                TU(DER.Z(27498), DER.Z(65188) + line, (opening + additions) - dispositions);
                // Half of PU(additions, dispositions) goes to DER.Z(65193). PU of the closing
                // balance and that half becomes the base in DER.Z(65198).
                double netAdditions = PU(additions, dispositions);
                TU(DER.Z(27498), DER.Z(65193) + line, netAdditions / 2.0);
                TU(DER.Z(27498), DER.Z(65198) + line, PU(HJ(DER.Z(27498), DER.Z(65188) + line), netAdditions / 2.0));
                // The allowance is the base times the rate over 100. For example, a base of 12000
                // at rate 30 gives 3600.
                double allowance = (HJ(DER.Z(27498), DER.Z(65198) + line) * HJ(DER.Z(27498), DER.Z(65203) + line)) / 100.0;
                // The claimed amount in DER.Z(65208) is only ever lowered to the computed
                // allowance and never raised. A claim of 5000 becomes 3600, while a claim of 2000
                // stays 2000.
                if ((table != null) && (allowance < HJ(DER.Z(27498), DER.Z(65208) + line)))
                {
                    table.Rows[0][DER.Z(65208) + line] = allowance;
                }
                // Reads DER.Z(65208) back through HJ after the possible direct write to row 0. The
                // remaining balance is the closing balance minus the claim.
                TU(DER.Z(27498), DER.Z(54187) + line, HJ(DER.Z(27498), DER.Z(65188) + line) - HJ(DER.Z(27498), DER.Z(65208) + line));
            }
            // Sums the six claim columns after capping, so summary.EK holds the capped total.
            double totalAllowance = 0.0;
            int index = 1;
            while (index < 7)
            {
                totalAllowance += HJ(DER.Z(27498), DER.Z(65208) + index);
                index++;
            }
            summary.EK = totalAllowance;
            // Each of these is an amount times a percentage over 100. For example, RB 20000 and FB
            // 10 give OB 2000. HB is OB plus WB.
            summary.OB = (summary.RB * summary.FB) / 100.0;
            summary.WB = (summary.DB * summary.YB) / 100.0;
            summary.HB = summary.OB + summary.WB;
            // BQ adds ZQ to the eight-field total KQ.
            summary.KQ = ((((((summary.SB + summary.IB) + summary.TB) + summary.PB) + summary.JB) + summary.UB) + summary.VB) + summary.XQ;
            summary.BQ = summary.KQ + summary.ZQ;
            // Both casts truncate toward zero, so any cents are dropped before the values reach
            // part3.
            part3.DR = (int) PU(summary.HB + summary.EK, summary.VB);
            part3.WR = (int) summary.BQ;
        }

        /// <summary>
        /// Recalculates the whole form in place. It normalizes the four two-character date parts,
        /// builds the income and expense totals, runs CalculateCapitalCost and
        /// CalculateAdjustedIncome, derives part1's net figures, and ends by calling CKK. It
        /// returns DER.Z(5666) both after a full run and when a part row is missing.
        /// </summary>
        public override string ZI()
        {
            // Leaves every field unchanged when any of the three rows failed its cast in the
            // constructor.
            if (part1 == null || part2 == null || part3 == null)
            {
                return DER.Z(5666);
            }
            // A two-character value is parsed as an integer. Above 12, it raises a notice through
            // L.NR and is cleared. A value that does not parse is cleared without a notice. Only
            // the upper bound is tested, so "00" passes. A one-character value is prefixed with
            // DER.Z(100), and other lengths are left alone.
            string field = SJ(part1, DER.Z(50039));
            if (field.Length == 2)
            {
                try
                {
                    int month = int.Parse(field);
                    if (month > 12)
                    {
                        L.NR(DPC.B, YPC.EK, DER.Z(366), DER.Z(16285));
                        part1.XZ = "";
                    }
                }
                catch (Exception)
                {
                    part1.XZ = "";
                }
            }
            else if (field.Length == 1)
            {
                // The prefix gives one-character values the two-character form that
                // CalculateAdjustedIncome needs to build its 8-character date text.
                part1.XZ = DER.Z(100) + part1.XZ;
            }
            // Same rule for the start day part, with an upper bound of 31 and the DER.Z(1296131)
            // notice.
            field = SJ(part1, DER.Z(50052));
            if (field.Length == 2)
            {
                try
                {
                    int day = int.Parse(field);
                    if (day > 31)
                    {
                        L.NR(DPC.B, YPC.EK, DER.Z(366), DER.Z(1296131));
                        part1.KZ = "";
                    }
                }
                catch (Exception)
                {
                    part1.KZ = "";
                }
            }
            else if (field.Length == 1)
            {
                part1.KZ = DER.Z(100) + part1.KZ;
            }
            // Same rule for the end month part.
            field = SJ(part1, DER.Z(50078));
            if (field.Length == 2)
            {
                try
                {
                    int endMonth = int.Parse(field);
                    if (endMonth > 12)
                    {
                        L.NR(DPC.B, YPC.EK, DER.Z(366), DER.Z(16285));
                        part1.QZ = "";
                    }
                }
                catch (Exception)
                {
                    part1.QZ = "";
                }
            }
            else if (field.Length == 1)
            {
                part1.QZ = DER.Z(100) + part1.QZ;
            }
            // Same rule for the end day part.
            field = SJ(part1, DER.Z(50089));
            if (field.Length == 2)
            {
                try
                {
                    int endDay = int.Parse(field);
                    if (endDay > 31)
                    {
                        L.NR(DPC.B, YPC.EK, DER.Z(366), DER.Z(1296131));
                        part1.CZ = "";
                    }
                }
                catch (Exception)
                {
                    part1.CZ = "";
                }
            }
            else if (field.Length == 1)
            {
                part1.CZ = DER.Z(100) + part1.CZ;
            }
            int total = 0;
            // FB joins two QK fields with DER.Z(116) between them.
            part1.FB = (SJ(QK, DER.Z(73237)) + DER.Z(116)) + SJ(QK, DER.Z(73256));
            int line = 1;
            while (line < 29)
            {
                total += IJ(DER.Z(27483), DER.Z(22139) + line);
                line++;
            }
            part2.XQ = total;
            // LQ starts from TQ and NQ and adds the remaining part2 fields. JQ is the line total
            // XQ plus LQ.
            total = part2.TQ;
            total += part2.NQ;
            part2.LQ = total + part2.KQ + part2.ZQ + part2.BQ + part2.QQ + part2.CQ + part2.RQ + part2.DQ + part2.FQ + part2.YQ + part2.OQ + part2.WQ + part2.GQ + part2.MQ;
            part2.JQ = part2.XQ + part2.LQ;
            // The chained assignment stores part2.JQ in part1.OZ first, then copies the same value
            // into CK.TZ.
            CK.TZ = (part1.OZ = part2.JQ);
            total = 0;
            int expenseLine = 1;
            while (expenseLine < 15)
            {
                total += IJ(DER.Z(6599), DER.Z(22139) + expenseLine);
                expenseLine++;
            }
            part3.DZ = total;
            total = 0;
            int otherLine = 2;
            while (otherLine < 18)
            {
                total += IJ(DER.Z(6599), DER.Z(1296136) + otherLine);
                otherLine++;
            }
            part3.XC = total + part3.FZ + part3.YZ + part3.OZ + part3.WZ + part3.GZ + part3.EZ + part3.MZ + part3.AZ + part3.HZ + part3.SZ + part3.IZ + part3.PZ + part3.NZ + part3.TZ;
            // Must run here: it sets part3.WR and part3.DR, which the next two steps add into OR
            // and HD.
            this.CalculateCapitalCost();
            // OR joins the capital cost result WR with GR and is then counted inside HD.
            part3.OR = part3.WR + part3.GR;
            total = 0;
            int extraLine = 1;
            while (extraLine < 9)
            {
                total += IJ(DER.Z(6599), DER.Z(1296143) + extraLine);
                extraLine++;
            }
            part3.HD = total + part3.KC + part3.ZC + part3.CC + part3.DC + part3.FC + part3.YC + part3.OC + part3.WC + part3.GC + part3.MC + part3.EC + part3.HC + part3.SC + part3.TC + part3.NC + part3.JC + part3.UC + part3.VC + part3.XR + part3.KR + part3.ZR + part3.BR + part3.QR + part3.CR + part3.DR + part3.FR + part3.YR + part3.OR;
            // SD is the expense total. Together with part2.JQ it decides whether BI, CI and AI
            // treat the form as empty.
            part3.SD = (part3.DZ + part3.XC) + part3.HD;
            part1.GZ = part3.SD;
            // MZ and AZ both get income minus expenses. For example, JQ 80000 and SD 65000 give
            // 15000. SZ then subtracts HZ, and NZ adds PZ, which is IZ plus TZ.
            part1.AZ = (part1.MZ = part1.OZ - part1.GZ);
            part1.SZ = part1.AZ - part1.HZ;
            part1.PZ = part1.IZ + part1.TZ;
            part1.NZ = part1.SZ + part1.PZ;
            // A JB of exactly 0.0 takes the whole NZ and sets LZ to 0. Any other JB takes that
            // percentage of NZ, truncated. For example, NZ 15000 at JB 40 gives 6000, and NZ 1001
            // at JB 33.3 gives 333.
            if (part1.JB == 0.0)
            {
                part1.LZ = 0;
                part1.JZ = part1.NZ;
            }
            else
            {
                part1.LZ = (int) (part1.NZ * part1.JB / 100.0);
                part1.JZ = part1.LZ;
            }
            // VZ and KB build on JZ, so they reflect the percentage share. KB is then passed on as
            // the amount CalculateAdjustedIncome starts from.
            part1.VZ = part1.JZ + part1.UZ;
            part1.KB = part1.VZ + part1.XB;
            this.CalculateAdjustedIncome(part1.KB);
            // DF is produced by CalculateAdjustedIncome on the previous line. The int cast drops
            // cents.
            part1.ZB = (int) part3.DF;
            // Each of these three pairs stores 1 instead of the computed figure when the NJ and TJ
            // conditions hold. Otherwise it copies the figure unchanged.
            if (TJ(part1.KB) && NJ(part1.OZ))
            {
                part1.WZ = 1;
            }
            else
            {
                part1.WZ = part1.OZ;
            }
            if (NJ(part1.KB) && TJ(part1.OZ))
            {
                part1.QB = 1;
            }
            else
            {
                part1.QB = part1.KB;
            }
            if (NJ(part1.MZ) && TJ(part1.OZ))
            {
                part1.EZ = 1;
            }
            else
            {
                part1.EZ = part1.MZ;
            }
            // BB is reset on every run and is set again only by the branch below.
            part1.BB = 0;
            // Adjusts ZB only when it is negative and XV holds for DER.Z(50361).
            if (part1.ZB < 0)
            {
                if (XV(part1, DER.Z(50361)))
                {
                    double loss = -part1.ZB;
                    // A loss above 32500 is treated as exactly 32500 when the limit is computed.
                    if (loss > 32500.0)
                    {
                        loss = 32500.0;
                    }
                    // The limit is 2500 plus half of PU(loss, 2500). ZB is replaced by the
                    // negative limit only when the capped loss exceeds that limit.
                    double limit = 2500.0 + (PU(loss, 2500.0) * 0.5);
                    if (loss > limit)
                    {
                        part1.ZB = (int) -limit;
                    }
                    // Set whenever this branch is entered, even if ZB was left unchanged.
                    part1.BB = -part1.KB;
                }
            }
            // Runs last, after every part1 figure above is final.
            this.CKK();
            return DER.Z(5666);
        }

        /// <summary>
        /// Starts from the amount passed in and may add a prorated extra, KF, when the fiscal
        /// period ends before year end. It then chains the part3 totals down to DF, which ZI copies
        /// into part1.ZB.
        /// </summary>
        private void CalculateAdjustedIncome(double amount)
        {
            // Each text is year, month and day concatenated. It must be 8 characters for the
            // substring parsing below.
            string startText = (SJ(part1, DER.Z(50024)) + SJ(part1, DER.Z(50039))) + SJ(part1, DER.Z(50052));
            string endText = (SJ(part1, DER.Z(50065)) + SJ(part1, DER.Z(50078))) + SJ(part1, DER.Z(50089));
            // KF is reset on every run, so it stays 0 unless the proration succeeds.
            part3.KF = 0.0;
            part3.XF = amount;
            // TD is refreshed only when JR, VR and KD are all false; otherwise it keeps its
            // previous value.
            if (!((part1.JR() || part1.VR()) || part1.KD()))
            {
                part3.TD = (part1.MK + part1.EK) + part1.AK;
            }
            // Proration needs both date texts at 8 characters and XV set on part3 for
            // DER.Z(53008). In any other case BF is zeroed.
            if (((startText.Length == 8) && (endText.Length == 8)) && XV(part3, DER.Z(53008)))
            {
                int startYear = -1;
                int startMonth = -1;
                int startDay = -1;
                int endYear = -1;
                int endMonth = -1;
                int endDay = -1;
                // An invalid date, such as month 13 or February 30, makes DateTime throw. The
                // empty catch then leaves KF at 0 and BF untouched.
                try
                {
                    startYear = Convert.ToInt32(startText.Substring(0, 4));
                    startMonth = Convert.ToInt32(startText.Substring(4, 2));
                    startDay = Convert.ToInt32(startText.Substring(6, 2));
                    endYear = Convert.ToInt32(endText.Substring(0, 4));
                    endMonth = Convert.ToInt32(endText.Substring(4, 2));
                    endDay = Convert.ToInt32(endText.Substring(6, 2));
                    DateTime startDate = new DateTime(startYear, startMonth, startDay);
                    DateTime endDate = new DateTime(endYear, endMonth, endDay);
                    // The calendar year bounds come from RMR.Z.
                    DateTime yearStart = new DateTime(RMR.Z, 1, 1);
                    DateTime yearEnd = new DateTime(RMR.Z, 12, 31);
                    // Only a period ending before December 31 is prorated; a later end date zeroes
                    // BF.
                    if (endDate < yearEnd)
                    {
                        // DSB.FU is the divisor unless the period starts after January 1, when the
                        // actual span is used. For example, April 1 to September 30 gives 182
                        // days.
                        int periodDays = DSB.FU;
                        if (startDate > yearStart)
                        {
                            TimeSpan period = endDate - startDate;
                            periodDays = (int) period.TotalDays;
                        }
                        if (endDate < yearEnd)
                        {
                            // The remaining days run from the end date to December 31, so a
                            // September 30 end gives 92. With the 182-day example the ratio is
                            // 92/182, about 0.51, and LU turns amount and ratio into KF.
                            TimeSpan remaining = yearEnd - endDate;
                            int remainingDays = (int) remaining.TotalDays;
                            double ratio = (double) remainingDays / (double) periodDays;
                            part3.KF = LU(amount, ratio);
                        }
                    }
                    else
                    {
                        // The period reaches year end, so nothing is deducted as BF.
                        part3.BF = 0.0;
                    }
                }
                catch (Exception)
                {
                }
            }
            else
            {
                // Dates missing, malformed in length, or XV flag not set.
                part3.BF = 0.0;
            }
            part3.XF = amount;
            // ZF adds the prorated part to the amount, and QF subtracts BF.
            part3.ZF = part3.KF + part3.XF;
            part3.QF = part3.ZF - part3.BF;
            part3.JD = part3.PD + part3.ND;
            part3.VD = part3.JD - part3.UD;
            // DF combines VD, which is PD plus ND minus UD, with QF.
            part3.DF = part3.VD + part3.QF;
        }

        /// <summary>
        /// True unless NJ holds for both the income total part2.JQ and the expense total part3.SD.
        /// AI writes nothing and CI returns an empty list exactly when this is false.
        /// </summary>
        public override bool BI
        {
            get
            {
                // Reads the totals as they stand, so it reflects the last ZI run.
                return (!NJ(part2.JQ) || !NJ(part3.SD));
            }
        }

        /// <summary>
        /// Builds the list of notice IDs for the form. It returns an empty list for a form with no
        /// totals. Otherwise it runs independent checks, except where else-if chains stop at the
        /// first failure.
        /// </summary>
        protected override StringCollection CI
        {
            get
            {
                StringCollection noticeIDs = new StringCollection();
                // Same emptiness test as BI and AI, so an empty form gets no notices at all.
                if (NJ(part2.JQ) && NJ(part3.SD))
                {
                    return noticeIDs;
                }
                // The field must be DER.Z(366) or DER.Z(369); anything else gives BD. When it is
                // DER.Z(366) and TJ holds for any of FR, YR, IZ or TZ, PW is added instead.
                if (!SJ(part1, DER.Z(50100)).Equals(DER.Z(366)) && !SJ(part1, DER.Z(50100)).Equals(DER.Z(369)))
                {
                    noticeIDs.Add(WPC.W(YPC.BD));
                }
                else if (!SJ(part1, DER.Z(50100)).Equals(DER.Z(369)) && (((TJ(part3.FR) || TJ(part3.YR)) || TJ(part1.IZ)) || TJ(part1.TZ)))
                {
                    noticeIDs.Add(WPC.M(YPC.PW, DER.Z(1212716)));
                }
                // The business type must be one of two values. DER.Z(1211541) also switches on the
                // partner checks further down.
                if (!SJ(part1, DER.Z(50009)).Equals(DER.Z(1296152)) && !SJ(part1, DER.Z(50009)).Equals(DER.Z(1211541)))
                {
                    noticeIDs.Add(WPC.W(YPC.QD));
                }
                string startText = (SJ(part1, DER.Z(50024)) + SJ(part1, DER.Z(50039))) + SJ(part1, DER.Z(50052));
                string endText = (SJ(part1, DER.Z(50065)) + SJ(part1, DER.Z(50078))) + SJ(part1, DER.Z(50089));
                // DV receives both date texts and the XV flag for DER.Z(49881), and adds its own
                // notices to the same list.
                this.DV(noticeIDs, startText, endText, XV(part1, DER.Z(49881)), DER.Z(1212716));
                // The end year part must equal RMR.B.
                if (!SJ(part1, DER.Z(50065)).Equals(RMR.B))
                {
                    noticeIDs.Add(WPC.M(YPC.ZD, DER.Z(1212716)));
                }
                // Gives RD when the value from GU equals DER.Z(95). Otherwise FD is added when it
                // differs from the GU result for the DER.Z(799) value.
                string province = this.GU(SJ(part1, DER.Z(49911)));
                if (province.Equals(DER.Z(95)))
                {
                    noticeIDs.Add(WPC.W(YPC.RD));
                }
                else if (!this.GU(province).Equals(this.GU(SJ(DER.Z(799), DER.Z(4390)))))
                {
                    noticeIDs.Add(WPC.W(YPC.FD));
                }
                // A non-empty value fails when it is not exactly 9 characters or does not parse as
                // a long. Even then, VG is added only when OO is false, DB is non-empty, and DB is
                // not a 9-character value passing DSB.RJ.
                string text = SJ(part1, DER.Z(50389));
                if (text.Length != 0)
                {
                    long parsed = 0L;
                    if ((text.Length != 9) || !long.TryParse(text, out parsed))
                    {
                        if (!part1.OO() && (part1.DB.Length != 0) && ((part1.DB.Length != 9) || !DSB.RJ(part1.DB)))
                        {
                            noticeIDs.Add(WPC.M(YPC.VG, DER.Z(1212716)));
                        }
                    }
                }
                // Address checks stop at the first failure. A missing street or a postal code that
                // is not 6 characters gives DB, then RU failing gives ED, then DU failing gives
                // AF.
                if ((SJ(part1, DER.Z(49945)).Length == 0) || (SJ(part1, DER.Z(49979)).Length != 6))
                {
                    noticeIDs.Add(WPC.M(YPC.DB, DER.Z(1212716)));
                }
                else if (!this.RU(SJ(part1, DER.Z(49979))))
                {
                    noticeIDs.Add(WPC.M(YPC.ED, DER.Z(1212716)));
                }
                else if (!this.DU(SJ(part1, DER.Z(49979))))
                {
                    noticeIDs.Add(WPC.M(YPC.AF, DER.Z(1212716)));
                }
                string industryNotice = null;
                // An empty code, or one failing both NXK and LXK, gives JK. WPC.C chooses which of
                // two texts goes with it.
                if ((SJ(part1, DER.Z(49865)).Length == 0) || (!NXK(SJ(part1, DER.Z(49865))) && !LXK(SJ(part1, DER.Z(49865)))))
                {
                    if (WPC.C)
                    {
                        industryNotice = DER.Z(1296157);
                    }
                    else
                    {
                        industryNotice = DER.Z(1296250);
                    }
                    noticeIDs.Add(WPC.A(YPC.JK, DER.Z(1212716), industryNotice));
                }
                // An empty value is allowed; a non-empty one must pass YU.
                text = SJ(part1, DER.Z(49856));
                if ((text.Length != 0) && !this.YU(text))
                {
                    noticeIDs.Add(WPC.W(YPC.DD));
                }
                // MD is raised when AR is true or the trimmed WK is empty or equals DER.Z(100).
                if (part1.AR() || (part1.WK.Trim().Equals(DER.Z(100)) || (part1.WK.Trim().Length == 0)))
                {
                    noticeIDs.Add(WPC.W(YPC.MD));
                }
                // Both fields must be DER.Z(467) or DER.Z(390), and each failure adds its own
                // notice.
                text = SJ(part1, DER.Z(49847));
                if (!text.Equals(DER.Z(467)) && !text.Equals(DER.Z(390)))
                {
                    noticeIDs.Add(WPC.W(YPC.WD));
                }
                text = SJ(part1, DER.Z(49825));
                if (!text.Equals(DER.Z(467)) && !text.Equals(DER.Z(390)))
                {
                    noticeIDs.Add(WPC.W(YPC.OD));
                }
                // When the first field is DER.Z(467), the dependent field must also be one of the
                // two values. OD can therefore appear twice.
                if (text.Equals(DER.Z(467)))
                {
                    text = SJ(part1, DER.Z(49836));
                    if (!text.Equals(DER.Z(467)) && !text.Equals(DER.Z(390)))
                    {
                        noticeIDs.Add(WPC.W(YPC.OD));
                    }
                }
                // Finds the first of five partner slots whose DER.Z(1221203) field is filled but
                // whose DER.Z(1221214) field is empty. It raises a single YD and stops.
                for (int partner = 0; partner < 5; partner++)
                {
                    if (SJ(DER.Z(14), DER.Z(1211541) + Convert.ToString(partner + 1) + DER.Z(1221203)).Length != 0)
                    {
                        if (SJ(DER.Z(14), DER.Z(1211541) + Convert.ToString(partner + 1) + DER.Z(1221214)).Length == 0)
                        {
                            noticeIDs.Add(WPC.W(YPC.YD));
                            break;
                        }
                    }
                }
                // Partner checks run only for the DER.Z(1211541) business type. A slot counts as
                // present when its DER.Z(1221214) field is non-empty.
                if (SJ(part1, DER.Z(50009)).Equals(DER.Z(1211541)))
                {
                    bool anyPartner = false;
                    bool[] hasPartner = new bool[5];
                    int index = 0;
                    while (index < 5)
                    {
                        if (SJ(DER.Z(14), DER.Z(1211541) + Convert.ToString(index + 1) + DER.Z(1221214)).Length != 0)
                        {
                            hasPartner[index] = true;
                            anyPartner = true;
                        }
                        else
                        {
                            hasPartner[index] = false;
                        }
                        index++;
                    }
                    if (!anyPartner)
                    {
                        noticeIDs.Add(WPC.A(YPC.SF, DER.Z(1212716), DER.Z(369)));
                    }
                    else
                    {
                        // When WR holds, ownId is empty, so no partner ID can match it.
                        string ownId = part1.WR() ? "" : part1.FK;
                        double totalShare = part1.JB;
                        for (int i = 0; i < 5; i++)
                        {
                            string number = Convert.ToString(i + 1);
                            // The share is read for every slot, present or not, and added to
                            // totalShare.
                            double share = HJ(DER.Z(14), DER.Z(1211541) + number + DER.Z(1296335));
                            if (hasPartner[i])
                            {
                                string partnerId = SJ(DER.Z(14), DER.Z(1211541) + number + DER.Z(17307));
                                // ID checks run only for 8-character IDs. An ID equal to ownId
                                // gives PF, and ownId is then replaced with DER.Z(569), so later
                                // slots no longer match the original value.
                                if (partnerId.Length == 8)
                                {
                                    if (partnerId.Equals(ownId))
                                    {
                                        noticeIDs.Add(WPC.A(YPC.PF, DER.Z(1212716), partnerId));
                                        ownId = DER.Z(569);
                                    }
                                    if (!this.YU(partnerId))
                                    {
                                        noticeIDs.Add(WPC.A(YPC.TF, DER.Z(1212716), SJ(DER.Z(14), DER.Z(1211541) + Convert.ToString(i + 1) + DER.Z(1221214))));
                                    }
                                    // Compares against every earlier slot, present or not. If
                                    // slots 1, 2 and 3 share one ID, slot 2 gets one PF, slot 3
                                    // gets two, and slot 1 gets none.
                                    for (int j = 0; j < i; j++)
                                    {
                                        string otherNumber = Convert.ToString(j + 1);
                                        string otherId = SJ(DER.Z(14), DER.Z(1211541) + otherNumber + DER.Z(17307));
                                        if (partnerId.Equals(otherId) || partnerId.Equals(ownId))
                                        {
                                            noticeIDs.Add(WPC.A(YPC.PF, DER.Z(1212716), partnerId));
                                        }
                                    }
                                }
                                // A present partner whose share fails NJ gets JF, tagged with that
                                // partner's DER.Z(1221214) text.
                                if (NJ(share))
                                {
                                    noticeIDs.Add(WPC.A(YPC.JF, DER.Z(1212716), SJ(DER.Z(14), DER.Z(1211541) + Convert.ToString(i + 1) + DER.Z(1221214))));
                                }
                            }
                            totalShare += share;
                        }
                        // The total of JB and all five shares must fall strictly between 99.99 and
                        // 100.01. For example, 50 + 30 + 20 passes, and 50 + 30 + 19.98 raises UF.
                        if ((totalShare <= 99.99) || (totalShare >= 100.01))
                        {
                            noticeIDs.Add(WPC.M(YPC.UF, DER.Z(1212716)));
                        }
                    }
                }
                // Only DER.Z(369) and DER.Z(372) rows are checked; other keys leave row null and
                // are skipped.
                for (int k = 0; k < lineMap.GetLength(0); k++)
                {
                    DataRow row = null;
                    string table = lineMap[k, 2];
                    if (table == DER.Z(369))
                    {
                        row = part2;
                    }
                    else if (table == DER.Z(372))
                    {
                        row = part3;
                    }
                    if (row != null)
                    {
                        // KV converts the cell to a number before the test.
                        double amount = KV(row[lineMap[k, 1]]);
                        // The int cast drops amounts strictly between −1 and 1, so 0.75 is skipped
                        // here and in AI and HI.
                        if ((int) amount != 0)
                        {
                            amount = Math.Round(amount, 2);
                            // Only rows whose code comes from a column are checked. An empty code,
                            // or one equal to DER.Z(100), gives XY with the truncated amount.
                            if (!char.IsDigit(lineMap[k, 0].ToCharArray()[0]))
                            {
                                string code = row[lineMap[k, 0]].ToString();
                                if ((code.Length == 0) || code.Equals(DER.Z(100)))
                                {
                                    noticeIDs.Add(WPC.M(YPC.XY, Convert.ToString((int) amount)));
                                }
                            }
                        }
                    }
                }
                return noticeIDs;
            }
        }

        /// <summary>
        /// Recomputes the form and writes it as text lines. Each line ends with a bare carriage
        /// return. It returns lineCount raised by one per line written. An empty form writes
        /// nothing and returns lineCount unchanged.
        /// </summary>
        public override int AI(StreamWriter writer, int lineCount, int formNumber)
        {
            // Character 13 only, with no line feed after it.
            char lineEnd = Convert.ToChar(13);
            int fixedCode = 6;
            string formText = Convert.ToString(formNumber);
            if (NJ(part2.JQ) && NJ(part3.SD))
            {
                return lineCount;
            }
            // ZI runs with L.MQ forced true, and the saved value is put back after it returns.
            bool savedFlag = L.MQ;
            L.MQ = true;
            this.ZI();
            L.MQ = savedFlag;
            // The form number is written into the first line.
            writer.Write(DER.Z(11413) + formText + lineEnd);
            lineCount++;
            writer.Write(DER.Z(11442) + lineEnd);
            lineCount++;
            // Three part1 fields concatenated; the line is skipped when all are empty.
            string value = (SJ(part1, DER.Z(49890)) + SJ(part1, DER.Z(49897))) + SJ(part1, DER.Z(49904));
            if (value.Length != 0)
            {
                writer.Write(DER.Z(11455) + value + lineEnd);
                lineCount++;
            }
            writer.Write(DER.Z(11470) + SJ(part1, DER.Z(49865)) + lineEnd);
            lineCount++;
            // Same rule as in HI: the value is written only when OO is false and DB is 9
            // characters.
            if (!part1.OO() && (part1.DB.Length == 9))
            {
                writer.Write(DER.Z(11485) + part1.DB + lineEnd);
                lineCount++;
            }
            value = (SJ(part1, DER.Z(50024)) + SJ(part1, DER.Z(50039))) + SJ(part1, DER.Z(50052));
            writer.Write(DER.Z(11515) + value + lineEnd);
            lineCount++;
            value = (SJ(part1, DER.Z(50065)) + SJ(part1, DER.Z(50078))) + SJ(part1, DER.Z(50089));
            writer.Write(DER.Z(11532) + value + lineEnd);
            lineCount++;
            // An empty name is written as DER.Z(116), and a longer one keeps its first 30
            // characters.
            value = SJ(part1, DER.Z(49928));
            if (value.Length == 0)
            {
                value = DER.Z(116);
            }
            else if (value.Length > 30)
            {
                value = value.Substring(0, 30);
            }
            writer.Write(DER.Z(11549) + value + lineEnd);
            lineCount++;
            // Written only with a street and a 6-character postal code. The street is upper-cased
            // and cut to 30 characters. Any exception just skips the line.
            try
            {
                if (SJ(part1, DER.Z(49945)).Length != 0)
                {
                    if (SJ(part1, DER.Z(49979)).Length == 6)
                    {
                        string street = SJ(part1, DER.Z(49945)).ToUpper();
                        if (street.Length > 30)
                        {
                            street = street.Substring(0, 30);
                        }
                        writer.Write(DER.Z(1221256) + street + DER.Z(363) + SJ(part1, DER.Z(49979)) + lineEnd);
                        lineCount++;
                    }
                }
            }
            catch (Exception)
            {
            }
            writer.Write(DER.Z(11575) + SJ(part1, DER.Z(50100)) + lineEnd);
            lineCount++;
            writer.Write(DER.Z(11594) + Convert.ToString(fixedCode) + lineEnd);
            lineCount++;
            // This line has no value part; its presence alone carries the flag.
            if (XV(part1, DER.Z(49881)))
            {
                writer.Write(DER.Z(11613) + lineEnd);
                lineCount++;
            }
            // Written only when YW is false, TJ holds for JB, and UJ does not match JB against
            // 100.
            if (!part1.YW() && TJ(part1.JB))
            {
                if (!UJ(part1.JB, 100.0))
                {
                    string percent;
                    // JB is scaled by 100 and truncated, then prefixed with DER.Z(100) until it is
                    // at least four characters. Only an exactly four-character result is written.
                    // For example, JB 50 gives "5000", while JB 150 gives "15000", which is
                    // skipped.
                    for (int scaled = (int) (part1.JB * 100.0); (percent = Convert.ToString(scaled)).Length < 4; )
                    {
                        percent = DER.Z(100) + percent;
                        if (percent.Length >= 4)
                        {
                            break;
                        }
                        break;
                    }
                    // The loop above pads at most once before breaking, so this loop finishes the
                    // padding.
                    while (percent.Length < 4)
                    {
                        percent = DER.Z(100) + percent;
                    }
                    if (percent.Length == 4)
                    {
                        writer.Write(DER.Z(11634) + percent + lineEnd);
                        lineCount++;
                    }
                }
            }
            // Here a slot counts as present when its DER.Z(1296335) share field is non-empty. CI
            // uses DER.Z(1221214) and HI uses a numeric range, so the three can disagree.
            bool[] hasPartner = new bool[5];
            bool anyPartner = false;
            for (int i = 0; i < 5; i++)
            {
                if (SJ(DER.Z(14), DER.Z(1211541) + Convert.ToString(i + 1) + DER.Z(1296335)).Length != 0)
                {
                    hasPartner[i] = true;
                    anyPartner = true;
                }
                else
                {
                    hasPartner[i] = false;
                }
            }
            if (anyPartner)
            {
                // Sequence numbers run over present slots only, so filled slots 1 and 3 are
                // written as partners 1 and 2.
                int sequence = 1;
                for (int j = 0; j < 5; j++)
                {
                    if (hasPartner[j])
                    {
                        string number = Convert.ToString(j + 1);
                        string partnerId = SJ(DER.Z(14), DER.Z(1211541) + number + DER.Z(17307));
                        // An ID that is not 8 characters is written as DER.Z(132).
                        if (partnerId.Length != 8)
                        {
                            partnerId = DER.Z(132);
                        }
                        writer.Write(DER.Z(1221284) + Convert.ToString(sequence) + lineEnd);
                        lineCount++;
                        writer.Write(DER.Z(1221295) + partnerId + lineEnd);
                        lineCount++;
                        string firstName = this.PV(SJ(DER.Z(14), DER.Z(1211541) + number + DER.Z(1221203)), 30);
                        if (firstName.Length == 0)
                        {
                            firstName = DER.Z(116);
                        }
                        string lastName = this.PV(SJ(DER.Z(14), DER.Z(1211541) + number + DER.Z(1221214)), 30);
                        if (lastName.Length == 0)
                        {
                            lastName = DER.Z(116);
                        }
                        writer.Write(DER.Z(1221316) + firstName + lineEnd);
                        lineCount++;
                        writer.Write(DER.Z(1221365) + lastName + lineEnd);
                        lineCount++;
                        // The share is scaled by 10000 and truncated. For example, 25.5 becomes
                        // "255000". Shorter results are prefixed up to six characters, longer ones
                        // keep their first six, and a zero share writes no line.
                        int share = (int) (10000.0 * KV(part1[DER.Z(1211541) + number + DER.Z(1296335)]));
                        if (share != 0)
                        {
                            string shareText = Convert.ToString(share);
                            while (shareText.Length < 6)
                            {
                                shareText = DER.Z(100) + shareText;
                            }
                            shareText = shareText.Substring(0, 6);
                            writer.Write(DER.Z(1221380) + shareText + lineEnd);
                            lineCount++;
                        }
                        sequence++;
                    }
                }
            }
            // Always written, whether or not a contact block follows.
            writer.Write(DER.Z(1296342) + lineEnd);
            lineCount++;
            // The contact block needs both name fields or the DER.Z(49709) field. Each value is
            // cut to 30 characters before PV. Any exception ends the block silently and keeps the
            // lines already written.
            try
            {
                if (((SJ(part1, DER.Z(49679)).Length != 0) && (SJ(part1, DER.Z(49694)).Length != 0)) || (SJ(part1, DER.Z(49709)).Length != 0))
                {
                    writer.Write(DER.Z(1296355) + lineEnd);
                    lineCount++;
                    string contact = SJ(part1, DER.Z(49679));
                    if (contact.Length > 30)
                    {
                        contact = contact.Substring(0, 30);
                    }
                    if (contact.Length != 0)
                    {
                        writer.Write(DER.Z(1221316) + this.PV(contact, 30) + lineEnd);
                        lineCount++;
                    }
                    contact = SJ(part1, DER.Z(49694));
                    if (contact.Length > 30)
                    {
                        contact = contact.Substring(0, 30);
                    }
                    if (contact.Length != 0)
                    {
                        writer.Write(DER.Z(1221365) + this.PV(contact, 30) + lineEnd);
                        lineCount++;
                    }
                    contact = SJ(part1, DER.Z(49709));
                    if (contact.Length > 30)
                    {
                        contact = contact.Substring(0, 30);
                    }
                    if (contact.Length != 0)
                    {
                        writer.Write(DER.Z(1296372) + this.PV(contact, 30) + lineEnd);
                        lineCount++;
                    }
                    // The contact address needs all four fields non-empty. The street is cut to 30
                    // characters and passed through NV, and the town is cut to 28 and joined with
                    // GU of U and V.
                    if ((SJ(part1, DER.Z(49724)).Length != 0) && (SJ(part1, DER.Z(49735)).Length != 0))
                    {
                        if (SJ(part1, DER.Z(49748)).Length != 0)
                        {
                            if (SJ(part1, DER.Z(49757)).Length != 0)
                            {
                                contact = part1.N;
                                if (contact.Length > 30)
                                {
                                    contact = contact.Substring(0, 30);
                                }
                                writer.Write(DER.Z(1221256) + this.NV(contact, 50) + lineEnd);
                                lineCount++;
                                contact = part1.L;
                                if (contact.Length > 28)
                                {
                                    contact = contact.Substring(0, 28);
                                }
                                writer.Write(DER.Z(1289634) + contact + DER.Z(363) + this.GU(part1.U) + DER.Z(363) + part1.V + lineEnd);
                                lineCount++;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // Exactly one of two lines is written, depending on the business type.
            value = SJ(part1, DER.Z(50009));
            if (value.Equals(DER.Z(1296152)))
            {
                writer.Write(DER.Z(1296387) + lineEnd);
                lineCount++;
            }
            else
            {
                writer.Write(DER.Z(1296408) + lineEnd);
                lineCount++;
            }
            // A number is written only when both parts are nonzero and their decimal text joins to
            // exactly 10 characters. For example, 613 and 5551234 give "6135551234".
            try
            {
                if (part1.ZK != 0)
                {
                    if (part1.BK != 0)
                    {
                        value = Convert.ToString(part1.ZK) + Convert.ToString(part1.BK);
                        if (value.Length == 10)
                        {
                            writer.Write(DER.Z(1296429) + value + lineEnd);
                            lineCount++;
                        }
                    }
                }
                if (part1.XK != 0)
                {
                    if (part1.KK != 0)
                    {
                        value = Convert.ToString(part1.XK) + Convert.ToString(part1.KK);
                        if (value.Length == 10)
                        {
                            writer.Write(DER.Z(1296448) + value + lineEnd);
                            lineCount++;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // Each of these flags is written as DER.Z(366) when XV holds, or DER.Z(100) when it
            // does not.
            value = XV(part1, DER.Z(50119)) ? DER.Z(366) : DER.Z(100);
            writer.Write(DER.Z(1296467) + value + lineEnd);
            lineCount++;
            value = XV(part1, DER.Z(50132)) ? DER.Z(366) : DER.Z(100);
            writer.Write(DER.Z(1296486) + value + lineEnd);
            lineCount++;
            value = XV(part1, DER.Z(50141)) ? DER.Z(366) : DER.Z(100);
            writer.Write(DER.Z(1296505) + value + lineEnd);
            lineCount++;
            // An empty value becomes DER.Z(132). It is then prefixed with DER.Z(100) until it is
            // at least 8 characters.
            value = SJ(part1, DER.Z(49856));
            value = (value.Length == 0) ? DER.Z(132) : value;
            if (value.Length != 8)
            {
                while (value.Length < 8)
                {
                    value = DER.Z(100) + value;
                }
            }
            writer.Write(DER.Z(1296524) + value + lineEnd);
            lineCount++;
            if (SJ(part1, DER.Z(49814)).Equals(DER.Z(390)))
            {
                writer.Write(DER.Z(1296543) + lineEnd);
                lineCount++;
            }
            // A one-character WK is prefixed with DER.Z(100).
            value = Convert.ToString(part1.WK);
            if (value.Length < 2)
            {
                value = DER.Z(100) + value;
            }
            writer.Write(DER.Z(1296564) + value + lineEnd);
            lineCount++;
            value = this.GU(SJ(part1, DER.Z(49911)));
            writer.Write(DER.Z(1296583) + value + lineEnd);
            lineCount++;
            value = SJ(part1, DER.Z(49825)).Equals(DER.Z(467)) ? DER.Z(369) : DER.Z(366);
            writer.Write(DER.Z(1296602) + value + lineEnd);
            lineCount++;
            value = SJ(part1, DER.Z(49847)).Equals(DER.Z(467)) ? DER.Z(369) : DER.Z(366);
            writer.Write(DER.Z(1296467) + value + lineEnd);
            lineCount++;
            if (SJ(part1, DER.Z(49836)).Equals(DER.Z(390)))
            {
                writer.Write(DER.Z(1296621) + lineEnd);
                lineCount++;
            }
            writer.Write(DER.Z(1296642) + lineEnd);
            lineCount++;
            if (SJ(part1, DER.Z(49847)).Equals(DER.Z(390)))
            {
                writer.Write(DER.Z(1296655) + lineEnd);
                lineCount++;
            }
            else
            {
                writer.Write(DER.Z(1296676) + lineEnd);
                lineCount++;
            }
            writer.Write(DER.Z(11659) + lineEnd);
            lineCount++;
            DataRow capitalRow = L.RQ.T1175P2.Rows[U];
            MZQ capitalDetail = capitalRow as MZQ;
            // Writes every lineMap amount whose truncated value is nonzero. Rows are picked by
            // key, and unknown keys fall to part3.
            for (int m = 0; m < lineMap.GetLength(0); m++)
            {
                DataRow row;
                string table = lineMap[m, 2];
                if (table == DER.Z(366))
                {
                    row = part1;
                }
                else if (table == DER.Z(369))
                {
                    row = part2;
                }
                else if (table == DER.Z(1212742))
                {
                    row = capitalDetail;
                }
                else
                {
                    row = part3;
                }
                // The cell is read through KV, then rounded to 2 places; only the truncated
                // integer is written.
                double amount = KV(row[lineMap[m, 1]]);
                if ((int) amount != 0)
                {
                    amount = Math.Round(amount, 2);
                    value = Convert.ToString((int) amount);
                    // A literal code that starts with a digit is written as it stands.
                    if (char.IsDigit(lineMap[m, 0].ToCharArray()[0]))
                    {
                        writer.Write(DER.Z(8625) + lineMap[m, 0] + DER.Z(363) + value + lineEnd);
                        lineCount++;
                    }
                    else
                    {
                        string code;
                        // A code read from a column cell is prefixed with DER.Z(100) until it is
                        // at least three characters.
                        for (code = row[lineMap[m, 0]].ToString(); code.Length < 3; code = DER.Z(100) + code)
                        {
                        }
                        writer.Write(DER.Z(8625) + code + DER.Z(363) + value + lineEnd);
                        lineCount++;
                    }
                }
            }
            // When part1.JZ is zero, one extra fixed line is added; HI adds a matching generic
            // line with amount 1.0.
            if (part1.JZ == 0)
            {
                writer.Write(DER.Z(1296697) + lineEnd);
                lineCount++;
            }
            return lineCount;
        }

        /// <summary>
        /// Builds the same content as AI, but into a farming data object that is stored in
        /// financialData. Optional pieces are created only when they have a value. Item arrays are
        /// sized exactly by a counting pass over lineMap.
        /// </summary>
        public override void HI(SelectedFinancialDataType financialData, int formIndex)
        {
            // ZI is rerun with L.MQ forced true, exactly as in AI.
            AgriStabilityAgriInvestProgramFarmingDataType farmingData = new AgriStabilityAgriInvestProgramFarmingDataType();
            bool savedFlag = L.MQ;
            L.MQ = true;
            this.ZI();
            L.MQ = savedFlag;
            farmingData.NAICSCode = SJ(part1, DER.Z(49865));
            // Same partnership number rule as AI.
            if (!part1.OO() && (part1.DB.Length == 9))
            {
                farmingData.PartnershipNumber = part1.DB;
            }
            string text = (SJ(part1, DER.Z(50024)) + SJ(part1, DER.Z(50039))) + SJ(part1, DER.Z(50052));
            farmingData.FiscalPeriodStartDate = this.YXK(text);
            text = (SJ(part1, DER.Z(50065)) + SJ(part1, DER.Z(50078))) + SJ(part1, DER.Z(50089));
            farmingData.FiscalPeriodEndDate = this.YXK(text);
            text = SJ(part1, DER.Z(49928));
            if (text.Length > 30)
            {
                text = text.Substring(0, 30);
            }
            // Unlike AI, an empty name leaves FarmName null instead of writing DER.Z(116).
            if (text.Length != 0)
            {
                farmingData.FarmName = new FarmName();
                farmingData.FarmName.Value = text;
            }
            try
            {
                if (SJ(part1, DER.Z(49945)).Length != 0)
                {
                    if (SJ(part1, DER.Z(49979)).Length == 6)
                    {
                        string street = SJ(part1, DER.Z(49945)).ToUpper();
                        if (street.Length > 30)
                        {
                            street = street.Substring(0, 30);
                        }
                        farmingData.FarmAddress = new BusinessAddressType();
                        farmingData.FarmAddress.AddressPostalCode = SJ(part1, DER.Z(49979));
                        farmingData.FarmAddress.BusinessAddressStreetText = new BusinessAddressStreetText();
                        farmingData.FarmAddress.BusinessAddressStreetText.Value = street;
                    }
                }
            }
            catch (Exception)
            {
            }
            // DER.Z(369) maps to Item2, and any other value, including empty, maps to Item1.
            if (SJ(part1, DER.Z(50100)).Equals(DER.Z(369)))
            {
                farmingData.AccountingMethodCode = AccountingMethodCode.Item2;
            }
            else
            {
                farmingData.AccountingMethodCode = AccountingMethodCode.Item1;
            }
            if (XV(part1, DER.Z(49881)))
            {
                farmingData.FinalBusinessYearIndicator = FinalBusinessYearIndicator.Item1;
                farmingData.FinalBusinessYearIndicatorSpecified = true;
            }
            // Same conditions and padding as AI. The percent is set only when the result is
            // exactly four characters.
            if (!part1.YW() && TJ(part1.JB) && !UJ(part1.JB, 100.0))
            {
                string percent;
                for (percent = Convert.ToString((int) (part1.JB * 100.0)); percent.Length < 4; percent = DER.Z(100) + percent)
                {
                }
                if (percent.Length == 4)
                {
                    farmingData.BusinessOwnershipPercent = percent;
                    farmingData.BusinessOwnershipPercentSpecified = true;
                }
            }
            // A slot is present when its share, scaled by 10000 and truncated, is strictly between
            // 0 and 1000000. A 100 percent share gives 1000000 and is excluded. The array is sized
            // from this count and filled in slot order.
            bool[] hasPartner = new bool[5];
            int partnerCount = 0;
            for (int i = 0; i < 5; i++)
            {
                string number = Convert.ToString(i + 1);
                int share = (int) (10000.0 * KV(part1[DER.Z(1211541) + number + DER.Z(1296335)]));
                // The same test is repeated when the share is set below, and it always passes
                // there for a selected slot.
                if ((share > 0) && (share < 1000000))
                {
                    hasPartner[i] = true;
                    partnerCount++;
                }
                else
                {
                    hasPartner[i] = false;
                }
            }
            if (partnerCount != 0)
            {
                int position = 0;
                farmingData.PartnerCoOwnerData = new PartnerCoOwnerDataType[partnerCount];
                for (int j = 0; j < 5; j++)
                {
                    if (hasPartner[j])
                    {
                        PartnerCoOwnerDataType partner = new PartnerCoOwnerDataType();
                        farmingData.PartnerCoOwnerData[position++] = partner;
                        string number = Convert.ToString(j + 1);
                        string partnerId = SJ(DER.Z(14), DER.Z(1211541) + number + DER.Z(17307));
                        if (partnerId.Length == 8)
                        {
                            partner.PartnerPIN = partnerId;
                        }
                        else
                        {
                            partner.PartnerPIN = DER.Z(132);
                        }
                        string firstName = this.PV(SJ(DER.Z(14), DER.Z(1211541) + number + DER.Z(1221203)), 30);
                        if (firstName.Length != 0)
                        {
                            // IndividualNameType is created only when a given or family name
                            // exists.
                            partner.PartnerName = new IndividualNameType();
                            partner.PartnerName.GivenName = new GivenName1();
                            partner.PartnerName.GivenName.Value = firstName;
                        }
                        string lastName = this.PV(SJ(DER.Z(14), DER.Z(1211541) + number + DER.Z(1221214)), 30);
                        if (lastName.Length != 0)
                        {
                            if (partner.PartnerName == null)
                            {
                                partner.PartnerName = new IndividualNameType();
                            }
                            partner.PartnerName.FamilyName = new FamilyName1();
                            partner.PartnerName.FamilyName.Value = lastName;
                        }
                        int share = (int) (10000.0 * KV(part1[DER.Z(1211541) + number + DER.Z(1296335)]));
                        if ((share > 0) && (share < 1000000))
                        {
                            partner.PartnerBusinessOwnershipPercent = Convert.ToDecimal(share);
                        }
                    }
                }
            }
            try
            {
                // The same entry condition as AI, but the family name is set before the given
                // name. ContactName is created on first need.
                if (((SJ(part1, DER.Z(49679)).Length != 0) && (SJ(part1, DER.Z(49694)).Length != 0)) || (SJ(part1, DER.Z(49709)).Length != 0))
                {
                    farmingData.ContactData = new ContactDataType();
                    string contact = SJ(part1, DER.Z(49694));
                    if (contact.Length > 30)
                    {
                        contact = contact.Substring(0, 30);
                    }
                    if (contact.Length != 0)
                    {
                        farmingData.ContactData.ContactName = new IndividualNameType();
                        farmingData.ContactData.ContactName.FamilyName = new FamilyName1();
                        farmingData.ContactData.ContactName.FamilyName.Value = this.PV(contact, 30);
                    }
                    contact = SJ(part1, DER.Z(49679));
                    if (contact.Length > 30)
                    {
                        contact = contact.Substring(0, 30);
                    }
                    if (contact.Length != 0)
                    {
                        if (farmingData.ContactData.ContactName == null)
                        {
                            farmingData.ContactData.ContactName = new IndividualNameType();
                        }
                        farmingData.ContactData.ContactName.GivenName = new GivenName1();
                        farmingData.ContactData.ContactName.GivenName.Value = this.PV(contact, 30);
                    }
                    contact = SJ(part1, DER.Z(49709));
                    if (contact.Length > 30)
                    {
                        contact = contact.Substring(0, 30);
                    }
                    if (contact.Length != 0)
                    {
                        farmingData.ContactData.ContactBusinessName = new ContactBusinessName();
                        farmingData.ContactData.ContactBusinessName.Value = this.PV(contact, 30);
                    }
                    if ((SJ(part1, DER.Z(49724)).Length != 0) && (SJ(part1, DER.Z(49735)).Length != 0))
                    {
                        if (SJ(part1, DER.Z(49748)).Length != 0)
                        {
                            if (SJ(part1, DER.Z(49757)).Length != 0)
                            {
                                contact = part1.N;
                                if (contact.Length > 30)
                                {
                                    contact = contact.Substring(0, 30);
                                }
                                farmingData.ContactData.ContactAddress = new ContactAddressType();
                                farmingData.ContactData.ContactAddress.BusinessAddressStreetText = new BusinessAddressStreetText();
                                farmingData.ContactData.ContactAddress.BusinessAddressStreetText.Value = this.NV(contact, 50);
                                contact = part1.L;
                                if (contact.Length > 28)
                                {
                                    contact = contact.Substring(0, 28);
                                }
                                farmingData.ContactData.ContactAddress.AddressMunicipalityName = new AddressMunicipalityName();
                                farmingData.ContactData.ContactAddress.AddressMunicipalityName.Value = this.NV(contact);
                                farmingData.ContactData.ContactAddress.AddressProvinceCode = this.RXK(part1.U);
                                farmingData.ContactData.ContactAddress.AddressPostalCode = part1.V;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            text = SJ(part1, DER.Z(50009));
            if (text.Equals(DER.Z(1296152)))
            {
                farmingData.AgriStabilityAgriInvestProgramBusinessTypeCode = AgriStabilityAgriInvestProgramBusinessTypeCode.Item1;
            }
            else
            {
                farmingData.AgriStabilityAgriInvestProgramBusinessTypeCode = AgriStabilityAgriInvestProgramBusinessTypeCode.Item2;
            }
            // ContactData is created here when needed, even if the contact block above was
            // skipped.
            try
            {
                if ((part1.ZK != 0) && (part1.BK != 0))
                {
                    text = Convert.ToString(part1.ZK) + Convert.ToString(part1.BK);
                    if (text.Length == 10)
                    {
                        if (farmingData.ContactData == null)
                        {
                            farmingData.ContactData = new ContactDataType();
                        }
                        farmingData.ContactData.ContactFaxNumber = new NorthAmericanTelephoneNumberType();
                        farmingData.ContactData.ContactFaxNumber.TelephoneAreaCode = Convert.ToString(part1.ZK);
                        farmingData.ContactData.ContactFaxNumber.TelephoneLocalNumber = Convert.ToString(part1.BK);
                    }
                }
                if ((part1.XK != 0) && (part1.KK != 0))
                {
                    text = Convert.ToString(part1.XK) + Convert.ToString(part1.KK);
                    if (text.Length == 10)
                    {
                        if (farmingData.ContactData == null)
                        {
                            farmingData.ContactData = new ContactDataType();
                        }
                        farmingData.ContactData.ContactTelephoneNumber = new NorthAmericanTelephoneNumberType();
                        farmingData.ContactData.ContactTelephoneNumber.TelephoneAreaCode = Convert.ToString(part1.XK);
                        farmingData.ContactData.ContactTelephoneNumber.TelephoneLocalNumber = Convert.ToString(part1.KK);
                    }
                }
                if (SJ(part1, DER.Z(49814)).Equals(DER.Z(390)))
                {
                    if (farmingData.ContactData == null)
                    {
                        farmingData.ContactData = new ContactDataType();
                    }
                    farmingData.ContactData.ContactPersonIndicator = ContactPersonIndicator.Item1;
                    farmingData.ContactData.ContactPersonIndicatorSpecified = true;
                }
            }
            catch (Exception)
            {
            }
            // Each indicator is decimal 1 when XV holds and 0 when it does not.
            farmingData.FeederAssociationMemberIndicator = XV(part1, DER.Z(50119)) ? 1m : 0m;
            farmingData.LandlordCropShareIndicator = XV(part1, DER.Z(50132)) ? 1m : 0m;
            farmingData.TenantCropShareIndicator = XV(part1, DER.Z(50141)) ? 1m : 0m;
            // Always Item2; no field of the form changes it.
            farmingData.CombinedFarmOperationData = new CombinedFarmOperationDataType();
            farmingData.CombinedFarmOperationData.CombinedFarmOperationIndicator = CombinedFarmOperationIndicator.Item2;
            // Same 8-character padding as AI.
            text = SJ(part1, DER.Z(49856));
            text = (text.Length == 0) ? DER.Z(132) : text;
            if (text.Length != 8)
            {
                while (text.Length < 8)
                {
                    text = DER.Z(100) + text;
                }
            }
            farmingData.AgriStabilityAgriInvestProgramParticipantIDNumber = text;
            text = Convert.ToString(part1.WK);
            if (text.Length < 2)
            {
                text = DER.Z(100) + text;
            }
            farmingData.FarmedYearCount = text;
            text = this.GU(SJ(part1, DER.Z(49911)));
            farmingData.MainFarmsteadProvinceCode = this.RXK(text);
            farmingData.ProductionCycleCompletionIndicator = SJ(part1, DER.Z(49825)).Equals(DER.Z(467)) ? ProductionCycleCompletionIndicator.Item1 : ProductionCycleCompletionIndicator.Item0;
            if (SJ(part1, DER.Z(49836)).Equals(DER.Z(390)))
            {
                farmingData.ProductionCycleDisasterIndicator = ProductionCycleDisasterIndicator.Item1;
                farmingData.ProductionCycleDisasterIndicatorSpecified = true;
            }
            farmingData.PublicOfficeAAFCEmployeeIndicator = SJ(part1, DER.Z(49847)).Equals(DER.Z(467)) ? PublicOfficeAAFCEmployeeIndicator.Item1 : PublicOfficeAAFCEmployeeIndicator.Item0;
            // Two passes over lineMap use identical filters. The first counts and sizes the
            // arrays, and the second fills them. Changing one filter without the other would make
            // the second pass index past an array.
            DataRow capitalRow = L.RQ.T1175P2.Rows[U];
            MZQ capitalDetail = capitalRow as MZQ;
            int genericCount = 0;
            int mainCount = 0;
            int otherCount = 0;
            CommodityType[] mainCommodities = null;
            CommodityType[] otherCommodities = null;
            CommodityTotalReturnLineType[] totalLines = null;
            GenericReturnLineType[] returnLines = null;
            // Digit codes count as generic lines except DER.Z(1296718) and DER.Z(1296727), which
            // AI does write. Column-code rows keyed DER.Z(369) are main commodities, and all other
            // column-code rows are other commodities.
            for (int k = 0; k < lineMap.GetLength(0); k++)
            {
                DataRow row;
                string table = lineMap[k, 2];
                if (table == DER.Z(366))
                {
                    row = part1;
                }
                else if (table == DER.Z(369))
                {
                    row = part2;
                }
                else if (table == DER.Z(1212742))
                {
                    row = capitalDetail;
                }
                else
                {
                    row = part3;
                }
                if ((int) KV(row[lineMap[k, 1]]) != 0)
                {
                    if (char.IsDigit(lineMap[k, 0].ToCharArray()[0]))
                    {
                        // These two codes head the DER.Z(369) and DER.Z(372) groups in lineMap.
                        if (!lineMap[k, 0].Equals(DER.Z(1296718)) && !lineMap[k, 0].Equals(DER.Z(1296727)))
                        {
                            genericCount++;
                        }
                    }
                    else if (lineMap[k, 2].Equals(DER.Z(369)))
                    {
                        mainCount++;
                    }
                    else
                    {
                        otherCount++;
                    }
                }
            }
            // Reserves the generic slot that the JZ line at 1704 fills.
            if (part1.JZ == 0)
            {
                genericCount++;
            }
            int totalCount = 0;
            if (mainCount != 0)
            {
                totalCount++;
            }
            if (otherCount != 0)
            {
                totalCount++;
            }
            // totalCount is 0, 1 or 2. The main total, when present, always takes slot 0.
            if (totalCount != 0)
            {
                totalLines = new CommodityTotalReturnLineType[totalCount];
                if (mainCount != 0)
                {
                    mainCommodities = new CommodityType[mainCount];
                }
                if (otherCount != 0)
                {
                    otherCommodities = new CommodityType[otherCount];
                }
            }
            if (genericCount != 0)
            {
                returnLines = new GenericReturnLineType[genericCount];
            }
            int genericIndex = 0;
            int mainIndex = 0;
            int otherIndex = 0;
            // The truncation test runs before rounding, exactly as in the counting pass, so both
            // passes select the same rows.
            for (int m = 0; m < lineMap.GetLength(0); m++)
            {
                DataRow row;
                string table = lineMap[m, 2];
                if (table == DER.Z(366))
                {
                    row = part1;
                }
                else if (table == DER.Z(369))
                {
                    row = part2;
                }
                else if (table == DER.Z(1212742))
                {
                    row = capitalDetail;
                }
                else
                {
                    row = part3;
                }
                double amount = KV(row[lineMap[m, 1]]);
                // Column codes are prefixed with DER.Z(100) until they are at least three
                // characters, as in AI.
                if ((int) amount != 0)
                {
                    amount = Math.Round(amount, 2);
                    if (char.IsDigit(lineMap[m, 0].ToCharArray()[0]))
                    {
                        if (!lineMap[m, 0].Equals(DER.Z(1296718)) && !lineMap[m, 0].Equals(DER.Z(1296727)))
                        {
                            amount = Math.Round(amount, 2);
                            returnLines[genericIndex++] = this.CXK(lineMap[m, 0], amount);
                        }
                        continue;
                    }
                    CommodityType commodity = new CommodityType();
                    commodity.CommodityAmount = Convert.ToString((int) amount);
                    string code = row[lineMap[m, 0]].ToString();
                    while (code.Length < 3)
                    {
                        code = DER.Z(100) + code;
                    }
                    commodity.CommodityCode = code;
                    if (lineMap[m, 2].Equals(DER.Z(369)))
                    {
                        mainCommodities[mainIndex++] = commodity;
                    }
                    else
                    {
                        otherCommodities[otherIndex++] = commodity;
                    }
                }
            }
            // Fills the slot reserved at 1619, with code DER.Z(10700) and amount 1.0.
            if (part1.JZ == 0)
            {
                returnLines[genericIndex++] = this.CXK(DER.Z(10700), 1.0);
            }
            // Main commodities get field code Item9950 with part2.XQ as the amount. Other
            // commodities get Item9960 with part3.DZ.
            if (totalCount != 0)
            {
                int totalIndex = 0;
                if (mainCount != 0)
                {
                    totalLines[totalIndex] = new CommodityTotalReturnLineType();
                    totalLines[totalIndex].Commodity = mainCommodities;
                    totalLines[totalIndex].CommodityTotalFieldCode = CommodityTotalFieldCode.Item9950;
                    totalLines[totalIndex].FieldAmount = Convert.ToString(part2.XQ);
                    totalIndex++;
                }
                if (otherCount != 0)
                {
                    totalLines[totalIndex] = new CommodityTotalReturnLineType();
                    totalLines[totalIndex].Commodity = otherCommodities;
                    totalLines[totalIndex].CommodityTotalFieldCode = CommodityTotalFieldCode.Item9960;
                    totalLines[totalIndex].FieldAmount = Convert.ToString(part3.DZ);
                }
                farmingData.CommodityTotalReturnLine = totalLines;
            }
            if (genericCount != 0)
            {
                farmingData.ReturnLine = returnLines;
            }
            // The ItemElementName set next names which choice Item holds.
            financialData.Item = farmingData;
            financialData.ItemElementName = ItemChoiceType.AgriStabilityAgriInvestProgramFarmingData;
        }

        /// <summary>
        /// Blanks the three T1163 rows at the given index. Between EQ(true) and the final AQ, it
        /// calls engine.JQ with an empty string for every column except DER.Z(7019). It uses the
        /// same table names ZI sums from. It returns false when any call throws and true otherwise.
        /// </summary>
        public static bool IHK(RMR engine, int index)
        {
            DataRow row = engine.RQ.T1163P1.Rows[index];
            DataRow row2 = engine.RQ.T1163P2.Rows[index];
            DataRow row3 = engine.RQ.T1163P3.Rows[index];
            // The rows are fetched before this try, so an index out of range throws to the caller,
            // and neither EQ nor the finally block runs.
            try
            {
                try
                {
                    engine.EQ(true);
                    foreach (DataColumn column in row.Table.Columns)
                    {
                        if (!column.ColumnName.Equals(DER.Z(7019)))
                        {
                            // Part 1 columns go to DER.Z(14), part 2 to DER.Z(27483), and part 3
                            // to DER.Z(6599).
                            engine.JQ(DER.Z(14), column.ColumnName, "");
                        }
                    }
                    foreach (DataColumn column in row2.Table.Columns)
                    {
                        if (!column.ColumnName.Equals(DER.Z(7019)))
                        {
                            engine.JQ(DER.Z(27483), column.ColumnName, "");
                        }
                    }
                    foreach (DataColumn column in row3.Table.Columns)
                    {
                        if (!column.ColumnName.Equals(DER.Z(7019)))
                        {
                            engine.JQ(DER.Z(6599), column.ColumnName, "");
                        }
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }
            finally
            {
                // Runs after success and after the early false return alike, then passes DER.Z(14)
                // to TQ.
                engine.AQ();
                engine.TQ(DER.Z(14));
            }
            return true;
        }
    }
}
