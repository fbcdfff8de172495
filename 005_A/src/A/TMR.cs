/*
 * Works out two day counts from two pairs of eight-character date texts on a GBQ row (row U of
 * table T2222). It files each count under one of two DER.Z code values, sums attachment amounts by
 * the same two codes, and stores the combined result in BK.BK. Each date pair is parsed, clamped
 * to the period end, and voided if it spans fewer than six months; both are voided if they
 * overlap. Failures call L.ER and clear an input field while L.HQ is temporarily true. The day and
 * attachment totals then pass through multipliers and caps into QB.
 */
using ZenleRex.TaxEngine2014.TaxDataRep;
using System;
using System.Data;

namespace A
{
    public class TMR: DSB
    {
        public TMR(RMR K)
        : base(K)
        {
        }

        /// <summary>
        /// Rewrites CB and RB from the attachment rows. If row U of the attachment table is
        /// missing, it returns before touching them; if L.YQ returns null, both are set to zero.
        /// Rows are counted from the L.YQ table but read from L.RQ.T2222Att by the same index.
        /// </summary>
        private void SumAttachmentAmounts(GBQ form)
        {
            MBQ attachment;
            attachment = (L.RQ.T2222Att.Rows[U] as MBQ);
            if(attachment ==
            null)
            {
                return;
            }
            double firstCodeTotal;
            double secondCodeTotal;
            firstCodeTotal = 0;
            secondCodeTotal = 0;
            DataTable attachmentTable =
            L.YQ(DER.Z(20299));
            if(attachmentTable != null)
            {
                // Any exception inside the loop is caught and ignored. Totals gathered up to that
                // row are still stored in CB and RB.
                try
                {
                    for(int i = 0; i <
                    attachmentTable.Rows.Count; i ++ )
                    {
                        attachment =
                        (L.RQ.T2222Att.Rows[i] as MBQ);
                        if(attachment !=
                        null)
                        {
                            // For rows where ZK() is false, C is upper-cased and kept only if it
                            // matches one of the two DER.Z code values, otherwise blanked. It is
                            // written back only when it changed.
                            if(! attachment.ZK())
                            {
                                string code;
                                code =
                                attachment.C;
                                if(code.Length >
                                0)
                                {
                                    code =
                                    code.ToUpper();
                                }
                                if(!
                                code.Equals(DER.Z(18859)))
                                {
                                    if(!
                                    code.Equals(DER.Z(6691)))
                                    {
                                        code = "";
                                    }
                                }
                                if(!
                                attachment.C.Equals(code))
                                {
                                    attachment.C = code;
                                }
                            }
                            // The first code fills A and zeroes S; the second fills S and zeroes
                            // A. The amount is O capped by W and then by M: O 500, W 300 and M 400
                            // give 300. Rows where ZK() is true, or with a blank code, get zero in
                            // both.
                            if(! attachment.ZK() &&
                            attachment.C.Equals(DER.Z(18859)))
                            {
                                attachment.S = 0;
                                attachment.A = attachment.O;
                                if(
                                attachment.A > attachment.W)
                                {
                                    attachment.A = attachment.W;
                                }
                                if(
                                attachment.A > attachment.M)
                                {
                                    attachment.A = attachment.M;
                                }
                            }
                            else if(! attachment.ZK() &&
                            attachment.C.Equals(DER.Z(6691)))
                            {
                                attachment.A = 0;
                                attachment.S = attachment.O;
                                if(
                                attachment.S > attachment.W)
                                {
                                    attachment.S = attachment.W;
                                }
                                if(
                                attachment.S > attachment.M)
                                {
                                    attachment.S = attachment.M;
                                }
                            }
                            else
                            {
                                attachment.A = attachment.S = 0;
                            }
                            firstCodeTotal += attachment.A;
                            secondCodeTotal += attachment.S;
                        }
                    }
                }
                catch(Exception)
                {
                }
            }
            form.CB = firstCodeTotal;
            form.RB = secondCodeTotal;
        }

        /// <summary>
        /// Returns DER.Z(5666) without changes when the row is missing. Otherwise it fills the row
        /// and BK.BK and returns DER.Z(5452).
        /// </summary>
        public override string ZI()
        {
            GBQ form;
            form = (L.RQ.T2222.Rows[U] as GBQ);
            if(form == null)
            {
                return DER.Z(5666);
            }
            int taxYear;
            taxYear = RMR.Z;
            DateTime periodEnd;
            // The period ends on the last day of year RMR.Z unless L.TZ is set, in which case L.PZ
            // is used. It clamps both end dates and bounds the start test.
            periodEnd = new
            DateTime(taxYear, 12, 31);
            bool useAlternateEnd;
            useAlternateEnd = L.TZ;
            if(useAlternateEnd)
            {
                periodEnd = L.PZ;
            }
            int firstDays;
            int secondDays;
            firstDays = 0;
            secondDays = 0;
            // Day counts and period codes are reset first, so a period that fails or is blank
            // contributes zero.
            form.N = form.L = 0;
            form.V = form.XK = 0;
            form.B = DER.Z(18859);
            form.Q = DER.Z(6691);
            DateTime firstStart;
            DateTime firstEnd;
            DateTime secondStart;
            DateTime secondEnd;
            // These are placeholder values. The overlap test reads the four dates only when both
            // month counts are set, and that happens only after the dates have been built.
            firstStart = DateTime.Now
            ;
            firstEnd = DateTime.Now
            ;
            secondStart = DateTime.Now
            ;
            secondEnd = DateTime.Now
            ;
            int startMonth;
            int endMonth;
            int day;
            string text;
            text = SJ(form, DER.Z(63693));
            string endText;
            endText = SJ(form, DER.Z(63719));
            int firstMonths;
            // A value of -1 marks that no period was accepted. It changes only after both dates
            // parse, the start is before periodEnd, and the end is after the start.
            firstMonths = ( - 1);
            int extraMonths;
            int startYear;
            int endYear;
            TimeSpan firstSpan;
            bool savedFlag;
            // Characters 0 to 3 are compared as the year, 4 to 5 are read as the month and 6 to 7
            // as the day. A text of any other length skips parsing, so firstDays stays zero.
            if(text.Length == 8 && endText.Length == 8)
            {
                try
                {
                    extraMonths = 0;
                    // A start year other than RMR.B adds months before the year. It adds 12 if the
                    // year is more than one year earlier, otherwise the months from the start
                    // month through the end of that year. The text is then rebuilt from RMR.B plus
                    // a DER.Z suffix. Example: start month 10 of the year before adds 12 - 10 + 1
                    // = 3.
                    if(!text.Substring(0
                    , 4).Equals(RMR.B))
                    {
                        startYear =
                        Convert.ToInt32(text.Substring(0, 4));
                        if(startYear < RMR.Z - 1)
                        {
                            extraMonths = 12;
                        }
                        else
                        {
                            extraMonths =
                            12 - Convert.ToInt32(text.Substring(4, 2)) + 1;
                        }
                        text = RMR.B + DER.Z(17118);
                    }
                    // An end in year RMR.Z + 1 adds its month number and is rebuilt from RMR.B
                    // plus a DER.Z suffix. Any other end year keeps its own month and day.
                    if(!endText.Substring(0
                    , 4).Equals(RMR.B))
                    {
                        endYear =
                        Convert.ToInt32(endText.Substring(0, 4));
                        if(endYear ==
                        RMR.Z + 1)
                        {
                            extraMonths +=
                            Convert.ToInt32( endText.Substring(4, 2));
                            endText = RMR.B + DER.Z(17132);
                        }
                    }
                    startMonth = Convert.ToInt32(
                    text.Substring(4, 2));
                    day =
                    Convert.ToInt32(text.Substring(6, 2));
                    // Both dates are built in taxYear, whatever year the text held. A month or day
                    // out of range throws into the catches below.
                    firstStart = new DateTime(taxYear
                    , startMonth, day);
                    try
                    {
                        endMonth = Convert.ToInt32
                        (endText.Substring(4, 2));
                        day =
                        Convert.ToInt32(endText.Substring(6, 2));
                        firstEnd = new
                        DateTime(taxYear, endMonth, day);
                        // Days are counted inclusively after the end is clamped to periodEnd.
                        // Example: a start on day 1 and an end on day 10 of one month give a span
                        // of 9 days, so firstDays is 10.
                        if(periodEnd > firstStart)
                        {
                            if(firstEnd > firstStart)
                            {
                                if(firstEnd > periodEnd)
                                {
                                    firstEnd = periodEnd;
                                }
                                firstSpan = firstEnd - firstStart;
                                firstDays = firstSpan.Days + 1;
                                firstMonths = endMonth - startMonth + 1 + extraMonths;
                                // A period of fewer than six months voids the count: same-year
                                // months 3 to 7 give 5. It calls L.ER with YPC.SY and clears
                                // form.A when form.YQ() is false, with L.HQ set true for that
                                // change and then restored.
                                if(endMonth - startMonth + 1
                                + extraMonths < 6)
                                {
                                    firstDays = 0;
                                    L.ER(DPC.B, YPC.SY);
                                    savedFlag = L.HQ;
                                    L.HQ = true;
                                    if(!form.YQ())
                                    {
                                        if(!
                                        form.A.Equals(""))
                                        {
                                            form.A = "";
                                        }
                                    }
                                    L.HQ = savedFlag;
                                }
                            }
                        }
                    }
                    catch(Exception)
                    {
                        // A failure after the start date was built zeroes the days, clears form.A
                        // and calls L.ER with YPC.EZ. The outer catch below, reached on a bad
                        // start, clears form.W instead.
                        firstDays = 0;
                        form.A = "";
                        L.ER(DPC.B, YPC.EZ);
                    }
                }
                catch(Exception)
                {
                    firstDays = 0;
                    form.W = "";
                    L.ER(DPC.B, YPC.EZ);
                }
            }
            // The second pair repeats the same parsing, month counting and clamping into
            // secondStart, secondEnd and secondDays.
            text = SJ(form, DER.Z(63706));
            endText = SJ
            (form, DER.Z(63732));
            int secondMonths;
            secondMonths = ( - 1);
            int secondExtraMonths;
            int secondStartYear;
            int secondEndYear;
            TimeSpan secondSpan;
            bool savedFlag2;
            bool savedFlag3;
            bool savedFlag4;
            if(text.Length == 8 && endText.Length == 8)
            {
                try
                {
                    secondExtraMonths = 0;
                    if(!text.Substring(0
                    , 4).Equals(RMR.B))
                    {
                        secondStartYear =
                        Convert.ToInt32(text.Substring(0, 4));
                        if(secondStartYear < RMR.Z - 1)
                        {
                            secondExtraMonths = 12;
                        }
                        else
                        {
                            secondExtraMonths =
                            12 - Convert.ToInt32(text.Substring(4, 2)) + 1;
                        }
                        text = RMR.B + DER.Z(17118);
                    }
                    if(!endText.Substring(0
                    , 4).Equals(RMR.B))
                    {
                        secondEndYear =
                        Convert.ToInt32(endText.Substring(0, 4));
                        if(secondEndYear ==
                        RMR.Z + 1)
                        {
                            secondExtraMonths +=
                            Convert.ToInt32( endText.Substring(4, 2));
                            endText = RMR.B + DER.Z(17132);
                        }
                    }
                    startMonth = Convert.ToInt32(
                    text.Substring(4, 2));
                    day =
                    Convert.ToInt32(text.Substring(6, 2));
                    secondStart = new DateTime(taxYear
                    , startMonth, day);
                    try
                    {
                        endMonth = Convert.ToInt32
                        (endText.Substring(4, 2));
                        day =
                        Convert.ToInt32(endText.Substring(6, 2));
                        secondEnd = new
                        DateTime(taxYear, endMonth, day);
                        if(periodEnd > secondStart)
                        {
                            if(secondEnd > secondStart)
                            {
                                if(secondEnd > periodEnd)
                                {
                                    secondEnd = periodEnd;
                                }
                                secondSpan = secondEnd - secondStart;
                                secondDays = secondSpan.Days + 1;
                                secondMonths = endMonth - startMonth + 1 + secondExtraMonths;
                                // Fewer than six months zeroes secondDays, calls L.ER with YPC.SY,
                                // and clears form.S when form.WQ() is false, with L.HQ set true
                                // and then restored.
                                if(endMonth - startMonth + 1
                                + secondExtraMonths < 6)
                                {
                                    secondDays = 0;
                                    L.ER(DPC.B, YPC.SY);
                                    savedFlag2 = L.HQ;
                                    L.HQ = true;
                                    if(!form.WQ())
                                    {
                                        if(!
                                        form.S.Equals(""))
                                        {
                                            form.S = "";
                                        }
                                    }
                                    L.HQ = savedFlag2;
                                }
                            }
                        }
                    }
                    catch(Exception)
                    {
                        // A failure on the second end date clears form.S only when form.WQ() is
                        // false, under L.HQ. A failure on the second start clears form.M when
                        // form.DQ() is false.
                        secondDays = 0;
                        savedFlag3 = L.HQ;
                        L.HQ = true;
                        if(!form.WQ())
                        {
                            if(!
                            form.S.Equals(""))
                            {
                                form.S = "";
                            }
                        }
                        L.HQ = savedFlag3;
                        L.ER(DPC.B, YPC.EZ);
                    }
                }
                catch(Exception)
                {
                    secondDays = 0;
                    savedFlag4 = L.HQ;
                    L.HQ = true;
                    if(!form.DQ())
                    {
                        if(!
                        form.M.Equals(""))
                        {
                            form.M = "";
                        }
                    }
                    L.HQ = savedFlag4;
                    L.ER(DPC.B, YPC.EZ);
                }
            }
            bool savedFlag5;
            if(firstMonths != ( - 1)
            && secondMonths != ( - 1))
            {
                // The overlap test uses half-open ranges: either start lies at or after the other
                // start and before the other end. Example: if the first period runs days 1 to 20,
                // a second starting on day 15 overlaps, but one starting on day 20 does not. On
                // overlap, both counts are zeroed, L.ER is called with YPC.IY, and A and S are
                // cleared while L.HQ is true.
                if(firstStart >= secondStart && firstStart < secondEnd ||
                secondStart >= firstStart && secondStart < firstEnd)
                {
                    firstDays = 0;
                    secondDays = 0;
                    L.ER(DPC.B, YPC.IY);
                    savedFlag5 = L.HQ;
                    L.HQ = true;
                    form.A = "";
                    form.S = "";
                    L.HQ = savedFlag5;
                }
            }
            // The first period's code comes from SJ, is upper-cased, and is blanked unless it
            // matches one of the two DER.Z values. firstDays goes into N for the first code and V
            // for the second, and is dropped when the code is blank.
            text = SJ(DER.Z(4639), DER.Z(63639));
            if(text.Length > 0)
            {
                text = text.ToUpper();
            }
            if(!text.Equals(DER.Z(18859))
            )
            {
                if(!text.Equals(DER.Z(6691)))
                {
                    text = "";
                }
            }
            form.B = text;
            if(text.Equals(DER.Z(18859)))
            {
                form.N = firstDays;
            }
            else
            {
                if(text.Equals(DER.Z(6691)))
                {
                    form.V = firstDays;
                }
            }
            // The second period's code gets the same handling, with secondDays going into L or XK.
            text = SJ(DER.Z(4639), DER.Z(63646));
            if(text.Length > 0)
            {
                text = text.ToUpper();
            }
            if(!text.Equals(DER.Z(18859))
            )
            {
                if(!text.Equals(DER.Z(6691)))
                {
                    text = "";
                }
            }
            form.Q = text;
            if(text.Equals(DER.Z(18859)))
            {
                form.L = secondDays;
            }
            else
            {
                if(text.Equals(DER.Z(6691)))
                {
                    form.XK = secondDays;
                }
            }
            // U totals the first-code days and KK the second-code days. Each is capped at FU,
            // after a call to L.NR with the code and the cap. Example: 200 + 200 = 400 against a
            // cap of 300 stores 300.
            form.U = form.N + form.L;
            form.KK = form.V + form.XK;
            int maxDays;
            maxDays = FU;
            if(form.U > maxDays)
            {
                L.NR(DPC.B, YPC.AZ, DER.Z(18859)
                , Convert.ToString(maxDays));
                form.U = maxDays;
            }
            if(form.KK > maxDays)
            {
                L.NR(DPC.B, YPC.AZ, DER.Z(6691)
                , Convert.ToString(maxDays));
                form.KK = maxDays;
            }
            // This call must come before XB and ZB read CB and RB below.
            SumAttachmentAmounts(form);
            // First-code days are multiplied by 8.25 and second-code days by 4.125. Each product
            // is added to the matching product of OZ or IZ and passed through PU with MZ or PZ.
            // Example: U 100 gives YZ 825, and KK 100 gives AZ 412.5.
            form.FZ = (short)form.U;
            form.YZ = form.FZ * 8.25;
            form.WZ = form.OZ * 8.25;
            form.GZ = form.YZ + form.WZ;
            form.EZ = PU(form.GZ, form.MZ);
            form.HZ = (short)form.KK;
            form.AZ = form.HZ * 4.125;
            form.SZ = form.IZ * 4.125;
            form.TZ = form.AZ + form.SZ;
            form.NZ = PU(form.TZ, form.PZ);
            form.LZ = form.EZ + form.NZ;
            form.UZ = V.YZ;
            // VZ is LZ capped at 20% of V.YZ; for example, V.YZ 10000 caps it at 2000.
            form.JZ = form.UZ * 0.2;
            form.VZ = form.LZ;
            if(form.VZ > form.JZ)
            {
                form.VZ = form.JZ;
            }
            form.XB = form.CB;
            form.ZB = form.RB;
            // Second-code attachment totals count at half: CB 400 and RB 600 give BB = 400 + 300 =
            // 700. BB is added to VZ for QB, which is stored in BK.BK.
            form.KB = form.ZB * 0.5;
            form.BB = form.XB + form.KB;
            form.QB = form.VZ + form.BB;
            BK.BK = form.QB;
            return DER.Z(5452);
        }
    }
}
