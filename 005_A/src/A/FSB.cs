/*
 * Turns each row of the T5013 table reached through L.RQ into filing output and keeps related
 * income totals in CK current. Each per-row path calls GetIncomeType, which sorts a slip into type
 * 1 to 5, or 0 when no amount group passes TJ. That type picks the gross and net amounts, the
 * checks CI applies to rows QI accepts, the XML data type MI builds, and the tags WriteSlip and EI
 * emit. WKK sums all slips, stores changed totals in CK and reruns QKK, CKK, DKK, FKK, YKK or OKK,
 * which rebuild derived CK values, with QKK guarded by the static allocating flag.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using ZenleRex.TaxEngine2014;
using ZenleRex.TaxEngine2014.CRAXML;
using ZenleRex.TaxEngine2014.TaxDataRep;

namespace A
{
    public abstract class FSB : DSB
    {
        // Fields
        private T5013DataTable t5013Table;
        /// <summary>
        /// Static, so one flag serves every FSB instance: QKK sets it during its allocation passes
        /// and clears it in a finally block, and any QKK call made while it is set returns without
        /// recomputing anything.
        /// </summary>
        private static bool allocating = false;

        // Methods
        public FSB(RMR taxReturn) : base(taxReturn)
        {
            // Only the table reference is kept and rows are read from it at each call, so rows
            // added to this table after construction are visible to QI, CI, GI, MI, EI and WKK.
            this.t5013Table = L.RQ.T5013;
        }

        /// <summary>
        /// Reports whether the row at index holds any amount: true as soon as one of the nine
        /// checked columns is non-null and its value passes TJ, false when none qualifies. Each
        /// column is tested on its own, not as the running sums GetIncomeType uses. CI uses it to
        /// skip slips without amounts.
        /// </summary>
        protected override bool QI(int index)
        {
            // An index at or past the row count yields false instead of an exception, so a caller
            // may probe past the end.
            if (this.t5013Table.Rows.Count <= index)
            {
                return false;
            }
            TBQ slip = this.t5013Table.Rows[index] as TBQ;
            if (!slip.IsNull(DER.Z(5981)))
            {
                if (TJ(slip.MK))
                {
                    return true;
                }
            }
            if (!slip.IsNull(DER.Z(4435)) && TJ(slip.YK))
            {
                return true;
            }
            if (!slip.IsNull(DER.Z(10727)) && TJ(slip.HK))
            {
                return true;
            }
            if (!slip.IsNull(DER.Z(3676)) && TJ(slip.IK))
            {
                return true;
            }
            if (!slip.IsNull(DER.Z(3689)) && TJ(slip.TK))
            {
                return true;
            }
            if (!slip.IsNull(DER.Z(3976)) && TJ(slip.CK))
            {
                return true;
            }
            if (!slip.IsNull(DER.Z(10740)) && TJ(slip.PK))
            {
                return true;
            }
            if (!slip.IsNull(DER.Z(4087)) && TJ(slip.DK))
            {
                return true;
            }
            if (!slip.IsNull(DER.Z(10753)) && TJ(slip.NK))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Extends the base message list with checks for each slip that QI accepts; rows without
        /// amounts add no messages. The checks run in a fixed order: dates and the XV flag through
        /// DV, the industry code, the partnership and tax shelter numbers, then the name for every
        /// type but 1, which MI maps to RealEstateRentalData.
        /// </summary>
        protected override StringCollection CI
        {
            get
            {
                StringCollection messages = base.CI;
                for (int i = 0; i < this.t5013Table.Rows.Count; i++)
                {
                    if (this.QI(i))
                    {
                        TBQ slip = this.t5013Table.Rows[i] as TBQ;
                        // Row i is labelled with i + 1, so the first row (i = 0) reads as slip 1
                        // in every message for it.
                        string slipLabel = DER.Z(10766) + (i + 1) + DER.Z(5285);
                        // When TB() or JB() holds, an empty string is passed to DV in place of the
                        // stored date.
                        string startDate = slip.TB() ? "" : slip.C;
                        string endDate = slip.JB() ? "" : slip.R;
                        this.DV(messages, startDate, endDate, this.XV(slip, DER.Z(10779)), slipLabel);
                        int incomeType = this.GetIncomeType(slip);
                        // A code problem is reported when SJ returns an empty string for that
                        // field, or when IsValidIndustryCode rejects slip.O for the slip's income
                        // type.
                        if (this.SJ(slip, DER.Z(10794)).Length == 0 || !this.IsValidIndustryCode(incomeType, slip.O))
                        {
                            string codeMessage = "";
                            int typeId = incomeType;
                            // Type 1 adds its own message directly; types 2 to 5 choose one of two
                            // texts depending on WPC.C and wrap it in a JK message below; type 0
                            // matches no case, leaves codeMessage empty and so adds nothing.
                            switch (typeId)
                            {
                                case 1:
                                    messages.Add(WPC.W(YPC.FO));
                                    break;

                                case 4:
                                    codeMessage = WPC.C ? DER.Z(10882) : DER.Z(10805);
                                    break;

                                case 5:
                                    codeMessage = WPC.C ? DER.Z(11010) : DER.Z(10981);
                                    break;

                                case 2:
                                case 3:
                                    codeMessage = WPC.C ? DER.Z(11220) : DER.Z(11107);
                                    break;
                            }
                            if (codeMessage.Length > 0)
                            {
                                messages.Add(WPC.A(YPC.JK, slipLabel, codeMessage));
                            }
                        }
                        // DO is raised only when neither identifier is usable: YQ() holds or S is
                        // not 9 characters, and at the same time WQ() holds or N is not 8
                        // characters.
                        if (slip.YQ() || slip.S.Length != 9)
                        {
                            if (slip.WQ() || slip.N.Length != 8)
                            {
                                messages.Add(WPC.M(YPC.DO, slipLabel));
                            }
                        }
                        if (!slip.YQ())
                        {
                            if (slip.S.Length != 0)
                            {
                                int parsed;
                                // && binds tighter than ||, so VG appears when S is not 9
                                // characters, or when it is 9 characters but neither DSB.RJ
                                // accepts it nor int.TryParse reads it; a string of nine digits
                                // always fits in an int, so TryParse succeeds for it.
                                if (slip.S.Length != 9 || !DSB.RJ(slip.S) && !int.TryParse(slip.S, out parsed))
                                {
                                    messages.Add(WPC.M(YPC.VG, slipLabel));
                                }
                            }
                        }
                        if (!slip.WQ())
                        {
                            if (slip.N.Length != 0)
                            {
                                // Unlike S, the tax shelter number has no int.TryParse fallback:
                                // it must be exactly 8 characters and pass DSB.RJ.
                                if (slip.N.Length != 8 || !DSB.RJ(slip.N))
                                {
                                    messages.Add(WPC.M(YPC.XM, slipLabel));
                                }
                            }
                        }
                        // Type 1 is exempt; every other type, including 0, gets an FB message when
                        // VB() holds or D is empty or only whitespace after Trim.
                        if (incomeType != 1)
                        {
                            if (slip.VB() || slip.D.Trim().Length == 0)
                            {
                                messages.Add(WPC.M(YPC.FB, slipLabel));
                            }
                        }
                    }
                }
                return messages;
            }
        }

        /// <summary>
        /// Picks one income type from a running total: amounts are added in a fixed order and the
        /// type is fixed at the first checkpoint where the cumulative total passes TJ (MK+YK gives
        /// 1, then HK 2, IK 3, TK 2, CK+PK 5, DK+NK 4). Later checkpoints cannot change it because
        /// each assignment requires type == 0, and 0 is returned when no checkpoint passes. Null
        /// columns add nothing, so with MK, YK and HK null the checkpoints for types 1 and 2 test a
        /// total of 0.
        /// </summary>
        private int GetIncomeType(TBQ slip)
        {
            int type = 0;
            double total = 0;
            if (!slip.IsNull(DER.Z(5981)))
            {
                total += slip.MK;
            }
            if (!slip.IsNull(DER.Z(4435)))
            {
                total += slip.YK;
            }
            if (TJ(total) && type == 0)
            {
                type = 1;
            }
            if (!slip.IsNull(DER.Z(10727)))
            {
                total += slip.HK;
            }
            if (TJ(total) && type == 0)
            {
                type = 2;
            }
            if (!slip.IsNull(DER.Z(3676)))
            {
                total += slip.IK;
            }
            if (TJ(total) && type == 0)
            {
                type = 3;
            }
            if (!slip.IsNull(DER.Z(3689)))
            {
                total += slip.TK;
            }
            // TK shares type 2 with HK, so a slip whose total first passes TJ here is typed 2, the
            // same as when it passes at HK.
            if (TJ(total) && type == 0)
            {
                type = 2;
            }
            if (!slip.IsNull(DER.Z(3976)))
            {
                total += slip.CK;
            }
            if (!slip.IsNull(DER.Z(10740)))
            {
                total += slip.PK;
            }
            if (TJ(total) && type == 0)
            {
                type = 5;
            }
            if (!slip.IsNull(DER.Z(4087)))
            {
                total += slip.DK;
            }
            if (!slip.IsNull(DER.Z(10753)))
            {
                total += slip.NK;
            }
            if (TJ(total) && type == 0)
            {
                type = 4;
            }
            return type;
        }

        /// <summary>
        /// Type 1 needs a code that begins with the DER.Z(11380) prefix and is also found by LXK;
        /// types 2 to 5 accept a code found by LXK, JXK or NXK. Any other type, including 0, counts
        /// as valid.
        /// </summary>
        private bool IsValidIndustryCode(int incomeType, string code)
        {
            switch (incomeType)
            {
                case 1:
                    if (code.StartsWith(DER.Z(11380)))
                    {
                        return this.LXK(code);
                    }
                    return false;

                case 2:
                case 3:
                case 4:
                case 5:
                    if (this.LXK(code))
                    {
                        return true;
                    }
                    if (this.JXK(code))
                    {
                        return true;
                    }
                    return this.NXK(code);
            }
            return true;
        }

        /// <summary>
        /// Looks code up in the table DSB.MV returns for the DER.Z(11385) key, scanning rows in
        /// order and returning true at the first row whose DER.Z(11404) cell equals code; an empty
        /// table or no match gives false.
        /// </summary>
        protected bool PXK(string code)
        {
            DataTable table = DSB.MV(DER.Z(11385));
            // The explicit enumerator with a finally that disposes it behaves like a foreach loop,
            // so the enumerator is released even when the method returns from inside the loop.
            IEnumerator enumerator = table.Rows.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    DataRow row = (DataRow)enumerator.Current;
                    // The cell is compared with object.Equals, so only a cell holding a string
                    // with exactly the same characters matches; a DBNull cell or text differing
                    // only in case does not match.
                    if (!row[DER.Z(11404)].Equals(code))
                    {
                        continue;
                    }
                    return true;
                }
            }
            finally
            {
                IDisposable disposable = enumerator as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            return false;
        }

        /// <summary>
        /// NXK, LXK and JXK each forward to PXK, so all three consult the same lookup table;
        /// IsValidIndustryCode still calls them one after another.
        /// </summary>
        protected bool NXK(string code)
        {
            return this.PXK(code);
        }

        protected bool LXK(string code)
        {
            return this.PXK(code);
        }

        protected bool JXK(string code)
        {
            return this.PXK(code);
        }

        /// <summary>
        /// Writes one slip as a block of tagged lines and returns lineCount increased by the number
        /// of lines written, so a caller can chain slips and keep a running count. Output order:
        /// the header with slipNumber, a constant line, an optional business number, the industry
        /// code, optional partnership and tax shelter numbers, start and end dates, the name, an
        /// extra flag for types 4 and 5, the income type, optional final-year and percent lines, a
        /// constant line, then gross and net.
        /// </summary>
        private int WriteSlip(TBQ slip, StreamWriter writer, int lineCount, int slipNumber)
        {
            // Each line ends with a lone carriage return (character 13) and no line feed.
            char cr = Convert.ToChar(13);
            double total = 0;
            int incomeType = this.GetIncomeType(slip);
            // Gross uses the same type-to-columns mapping as MI and EI; type 1 skips null columns
            // through IsNull, the other types read their properties directly, and type 0 leaves
            // total at 0.
            switch (incomeType)
            {
                case 1:
                    {
                        total += slip.IsNull(DER.Z(5981)) ? 0 : slip.MK;
                        total += slip.IsNull(DER.Z(4435)) ? 0 : slip.YK;
                        break;
                    }
                case 2:
                    {
                        total += slip.HK;
                        total += slip.TK;
                        break;
                    }
                case 3:
                    {
                        total += slip.IK;
                        break;
                    }
                case 4:
                    {
                        total += slip.DK;
                        total += slip.NK;
                        break;
                    }
                case 5:
                    {
                        total += slip.CK;
                        total += slip.PK;
                        break;
                    }
            }
            string number = Convert.ToString(slipNumber);
            writer.Write(DER.Z(11413) + number + cr);
            lineCount++;
            writer.Write(DER.Z(11442) + cr);
            lineCount++;
            if (!slip.DQ())
            {
                // The business number line is written only when A is non-empty and at most 15
                // characters; a longer value is dropped, not shortened.
                if (slip.A.Length != 0)
                {
                    if (slip.A.Length <= 15)
                    {
                        writer.Write(DER.Z(11455) + slip.A + cr);
                        lineCount++;
                    }
                }
            }
            writer.Write(DER.Z(11470) + slip.O + cr);
            lineCount++;
            // Partnership and tax shelter numbers are written only at exactly 9 and 8 characters,
            // the lengths CI checks.
            if (!slip.YQ())
            {
                if (slip.S.Length == 9)
                {
                    writer.Write(DER.Z(11485) + slip.S + cr);
                    lineCount++;
                }
            }
            if (!slip.WQ())
            {
                if (slip.N.Length == 8)
                {
                    writer.Write(DER.Z(11500) + slip.N + cr);
                    lineCount++;
                }
            }
            writer.Write(DER.Z(11515) + slip.C + cr);
            lineCount++;
            writer.Write(DER.Z(11532) + slip.R + cr);
            lineCount++;
            string value;
            // When VB() holds or D is empty, the DER.Z(116) text is written instead of the name;
            // otherwise D goes out as stored, without the PV cleaning and 30-character cut the XML
            // builders apply.
            if (slip.VB() || slip.D.Length == 0)
            {
                value = DER.Z(116);
            }
            else
            {
                value = slip.D;
            }
            writer.Write(DER.Z(11549) + value + cr);
            lineCount++;
            // Only types 4 and 5 get this line; its value is DER.Z(369) when XV(slip,
            // DER.Z(11562)) holds and DER.Z(366) otherwise, the same column that sets
            // AccountingMethodCode in BuildFarmingData.
            if (incomeType == 4 || incomeType == 5)
            {
                value = DER.Z(366);
                if (this.XV(slip, DER.Z(11562)))
                {
                    value = DER.Z(369);
                }
                writer.Write(DER.Z(11575) + value + cr);
                lineCount++;
            }
            writer.Write(DER.Z(11594) + Convert.ToString(incomeType) + cr);
            lineCount++;
            if (this.XV(slip, DER.Z(10779)))
            {
                writer.Write(DER.Z(11613) + cr);
                lineCount++;
            }
            // The percent is BK times 100, truncated toward zero and left-padded with DER.Z(100)
            // until at least four characters long, and it is written only if the result is exactly
            // four characters. For example BK = 12.5 gives 1250, which is written, BK = 12.345
            // gives 1234, and BK = 150 gives 15000, five characters, so no line is written.
            if (!slip.XC() && TJ(slip.BK))
            {
                int percent = (int)(slip.BK * 100.0);
                string percentText = Convert.ToString(percent);
                while (percentText.Length < 4)
                {
                    percentText = DER.Z(100) + percentText;
                }
                if (percentText.Length == 4)
                {
                    writer.Write(DER.Z(11634) + percentText + cr);
                    lineCount++;
                }
            }
            writer.Write(DER.Z(11659) + cr);
            lineCount++;
            // Gross is rounded to cents and then cast to int, which drops the cents toward zero:
            // 1234.567 becomes 1234.57 and then 1234, and -10.9 becomes -10. When total fails TJ
            // the DER.Z(366) text is written instead.
            if (TJ(total))
            {
                total = Math.Round(total, 2);
                value = Convert.ToString((int)total);
            }
            else
            {
                value = DER.Z(366);
            }
            writer.Write(DER.Z(11672) + value + cr);
            lineCount++;
            // Net starts as DER.Z(366), so a type-0 slip, which matches no case below, writes that
            // text.
            value = DER.Z(366);
            switch (incomeType)
            {
                case 1:
                    {
                        total = Math.Round(slip.AK, 2);
                        value = Convert.ToString((int)total);
                        break;
                    }
                // For type 2 both EZ and HZ are rounded and added, as in the XML builder.
                case 2:
                    {
                        total = Math.Round(slip.EZ, 2);
                        total += Math.Round(slip.HZ, 2);
                        value = Convert.ToString((int)total);
                        break;
                    }
                case 3:
                    {
                        total = Math.Round(slip.AZ, 2);
                        value = Convert.ToString((int)total);
                        break;
                    }
                case 4:
                    {
                        total = Math.Round(slip.PZ, 2);
                        value = Convert.ToString((int)total);
                        break;
                    }
                case 5:
                    {
                        total = Math.Round(slip.SZ, 2);
                        value = Convert.ToString((int)total);
                        break;
                    }
            }
            // The net line tag depends on type: type 5 uses DER.Z(11691), every other type
            // DER.Z(11710); both paths add one line to the returned count.
            if (incomeType == 5)
            {
                writer.Write(DER.Z(11691) + value + cr);
                lineCount++;
                return lineCount;
            }
            writer.Write(DER.Z(11710) + value + cr);
            lineCount++;
            return lineCount;
        }

        /// <summary>
        /// Returns the line count WriteSlip reaches after writing the row at index.
        /// </summary>
        protected override int GI(int index, StreamWriter writer, int lineCount, int slipNumber)
        {
            TBQ slip = this.t5013Table.Rows[index] as TBQ;
            return this.WriteSlip(slip, writer, lineCount, slipNumber);
        }

        /// <summary>
        /// Fills data with the activity block for the slip's income type, passing the same gross
        /// total WriteSlip and EI use, and sets ItemElementName so it names the type of the object
        /// placed in Item. A type-0 slip matches no case and leaves data unchanged.
        /// </summary>
        protected override void MI(SelectedFinancialDataType data, int index)
        {
            TBQ slip = this.t5013Table.Rows[index] as TBQ;
            double total = 0;
            int incomeType = this.GetIncomeType(slip);
            switch (incomeType)
            {
                case 1:
                    {
                        total += slip.IsNull(DER.Z(5981)) ? 0 : slip.MK;
                        total += slip.IsNull(DER.Z(4435)) ? 0 : slip.YK;
                        data.Item = this.BuildRentalData(slip, total);
                        data.ItemElementName = ItemChoiceType.RealEstateRentalData;
                        return;
                    }
                case 2:
                    {
                        total += slip.HK;
                        total += slip.TK;
                        data.Item = this.BuildBusinessData(slip, total);
                        data.ItemElementName = ItemChoiceType.BusinessActivityData;
                        return;
                    }
                case 3:
                    {
                        total += slip.IK;
                        data.Item = this.BuildProfessionalData(slip, total);
                        data.ItemElementName = ItemChoiceType.ProfessionalActivityData;
                        return;
                    }
                case 4:
                    {
                        total += slip.DK;
                        total += slip.NK;
                        data.Item = this.BuildFishingData(slip, total);
                        data.ItemElementName = ItemChoiceType.FishingActivityData;
                        return;
                    }
                case 5:
                    {
                        total += slip.CK;
                        total += slip.PK;
                        data.Item = this.BuildFarmingData(slip, total);
                        data.ItemElementName = ItemChoiceType.FarmingActivityData;
                        return;
                    }
            }
        }

        /// <summary>
        /// Builds the rental block for type 1: a business number is copied only at exactly 15
        /// characters, whereas the other builders accept 1 to 15; no tax shelter number or name is
        /// set, and both return lines fall back to 1.0 when their amount does not qualify.
        /// </summary>
        private RealEstateRentalDataType BuildRentalData(TBQ slip, double grossIncome)
        {
            RealEstateRentalDataType data = new RealEstateRentalDataType();
            if (!slip.DQ())
            {
                if (slip.A.Length == 15)
                {
                    data.BusinessNumber = slip.A;
                }
            }
            data.NAICSCode = slip.O;
            if (!slip.YQ())
            {
                if (slip.S.Length == 9)
                {
                    data.PartnershipNumber = slip.S;
                }
            }
            data.FiscalPeriodStartDate = this.YXK(slip.C);
            data.FiscalPeriodEndDate = this.YXK(slip.R);
            if (this.XV(slip, DER.Z(10779)))
            {
                data.FinalBusinessYearIndicator = FinalBusinessYearIndicator.Item1;
                data.FinalBusinessYearIndicatorSpecified = true;
            }
            if (TJ(slip.BK))
            {
                int percent = (int)(slip.BK * 100.0);
                string percentText = Convert.ToString(percent);
                while (percentText.Length < 4)
                {
                    percentText = DER.Z(100) + percentText;
                }
                if (percentText.Length == 4)
                {
                    data.BusinessOwnershipPercent = percentText;
                    data.BusinessOwnershipPercentSpecified = true;
                }
            }
            // The second entry starts as null and is filled once the net amount is known; gross
            // falls back to 1.0 when it does not pass TJ.
            data.ReturnLine = new GenericReturnLineType[]
            {
                this.CXK(DER.Z(10709), TJ(grossIncome) ? grossIncome : 1.0),
                null
            };
            // Net comes from AK only when its DER.Z(3610) column is non-null and AK passes TJ;
            // otherwise 1.0 is sent.
            double netIncome = 1.0;
            if (!slip.IsNull(DER.Z(3610)))
            {
                if (TJ(slip.AK))
                {
                    netIncome = slip.AK;
                }
            }
            data.ReturnLine[1] = this.CXK(DER.Z(11729), netIncome);
            return data;
        }

        /// <summary>
        /// Builds the business block for type 2, which covers slips whose total first passes TJ at
        /// HK or at TK. Identifiers follow the same length rules as WriteSlip, the name is run
        /// through PV and cut to 30 characters, and net combines EZ and HZ.
        /// </summary>
        private BusinessActivityDataType BuildBusinessData(TBQ slip, double grossIncome)
        {
            BusinessActivityDataType data = new BusinessActivityDataType();
            if (!slip.DQ())
            {
                if (slip.A.Length != 0)
                {
                    if (slip.A.Length <= 15)
                    {
                        data.BusinessNumber = slip.A;
                    }
                }
            }
            data.NAICSCode = slip.O;
            if (!slip.YQ())
            {
                if (slip.S.Length == 9)
                {
                    data.PartnershipNumber = slip.S;
                }
            }
            if (!slip.WQ())
            {
                if (slip.N.Length == 8)
                {
                    data.TaxShelterNumber = slip.N;
                }
            }
            data.FiscalPeriodStartDate = this.YXK(slip.C);
            data.FiscalPeriodEndDate = this.YXK(slip.R);
            // BusinessName is created only when VB() does not hold and D is non-empty; otherwise
            // it is not set. The cut happens after PV, so a 40-character result keeps its first 30
            // characters.
            string name = DER.Z(116);
            if (!slip.VB())
            {
                if (slip.D.Length != 0)
                {
                    name = this.PV(slip.D);
                    if (name.Length > 30)
                    {
                        name = name.Substring(0, 30);
                    }
                    data.BusinessName = new BusinessName();
                    data.BusinessName.Value = name;
                }
            }
            if (this.XV(slip, DER.Z(10779)))
            {
                data.FinalBusinessYearIndicator = FinalBusinessYearIndicator.Item1;
                data.FinalBusinessYearIndicatorSpecified = true;
            }
            if (TJ(slip.BK))
            {
                int percent = (int)(slip.BK * 100.0);
                string percentText = Convert.ToString(percent);
                while (percentText.Length < 4)
                {
                    percentText = DER.Z(100) + percentText;
                }
                if (percentText.Length == 4)
                {
                    data.BusinessOwnershipPercent = percentText;
                    data.BusinessOwnershipPercentSpecified = true;
                }
            }
            // 1.0 is used when neither EZ nor HZ qualifies; if only HZ qualifies it is used alone.
            // For example EZ null and HZ = 300 gives 300, while EZ = 200 and HZ = 300 gives 500,
            // when those values pass TJ.
            double netIncome = 1.0;
            if (!slip.IsNull(DER.Z(11738)))
            {
                if (TJ(slip.EZ))
                {
                    netIncome = slip.EZ;
                }
            }
            // When both are present and pass TJ, HZ is added to EZ.
            if (!slip.IsNull(DER.Z(11753)))
            {
                if (TJ(slip.HZ))
                {
                    netIncome = (!slip.IsNull(DER.Z(11738)) && TJ(slip.EZ)) ? slip.EZ + slip.HZ : slip.HZ;
                }
            }
            data.ReturnLine = new GenericReturnLineType[]
            {
                this.CXK(DER.Z(10709), TJ(grossIncome) ? grossIncome : 1.0),
                this.CXK(DER.Z(11729), netIncome)
            };
            return data;
        }

        /// <summary>
        /// Builds the professional block for type 3 the same way as the business block, except that
        /// net comes from AZ alone when its DER.Z(11768) column is non-null and AZ passes TJ, else
        /// 1.0.
        /// </summary>
        private ProfessionalActivityDataType BuildProfessionalData(TBQ slip, double grossIncome)
        {
            ProfessionalActivityDataType data = new ProfessionalActivityDataType();
            if (!slip.DQ())
            {
                if (slip.A.Length != 0)
                {
                    if (slip.A.Length <= 15)
                    {
                        data.BusinessNumber = slip.A;
                    }
                }
            }
            data.NAICSCode = slip.O;
            if (!slip.YQ())
            {
                if (slip.S.Length == 9)
                {
                    data.PartnershipNumber = slip.S;
                }
            }
            if (!slip.WQ())
            {
                if (slip.N.Length == 8)
                {
                    data.TaxShelterNumber = slip.N;
                }
            }
            data.FiscalPeriodStartDate = this.YXK(slip.C);
            data.FiscalPeriodEndDate = this.YXK(slip.R);
            string name = DER.Z(116);
            if (!slip.VB())
            {
                if (slip.D.Length != 0)
                {
                    name = this.PV(slip.D);
                    if (name.Length > 30)
                    {
                        name = name.Substring(0, 30);
                    }
                    data.BusinessName = new BusinessName();
                    data.BusinessName.Value = name;
                }
            }
            if (this.XV(slip, DER.Z(10779)))
            {
                data.FinalBusinessYearIndicator = FinalBusinessYearIndicator.Item1;
                data.FinalBusinessYearIndicatorSpecified = true;
            }
            if (TJ(slip.BK))
            {
                int percent = (int)(slip.BK * 100.0);
                string percentText = Convert.ToString(percent);
                while (percentText.Length < 4)
                {
                    percentText = DER.Z(100) + percentText;
                }
                if (percentText.Length == 4)
                {
                    data.BusinessOwnershipPercent = percentText;
                    data.BusinessOwnershipPercentSpecified = true;
                }
            }
            double netIncome = 1.0;
            if (!slip.IsNull(DER.Z(11768)))
            {
                if (TJ(slip.AZ))
                {
                    netIncome = slip.AZ;
                }
            }
            data.ReturnLine = new GenericReturnLineType[]
            {
                this.CXK(DER.Z(10709), TJ(grossIncome) ? grossIncome : 1.0),
                this.CXK(DER.Z(11729), netIncome)
            };
            return data;
        }

        /// <summary>
        /// Builds the fishing block for type 4 with the same identifier, date, final-year and
        /// percent handling as the business block; the name goes into BoatName, and net comes from
        /// PZ or falls back to 1.0.
        /// </summary>
        private FishingActivityDataType BuildFishingData(TBQ slip, double grossIncome)
        {
            FishingActivityDataType data = new FishingActivityDataType();
            if (!slip.DQ())
            {
                if (slip.A.Length != 0)
                {
                    if (slip.A.Length <= 15)
                    {
                        data.BusinessNumber = slip.A;
                    }
                }
            }
            data.NAICSCode = slip.O;
            if (!slip.YQ())
            {
                if (slip.S.Length == 9)
                {
                    data.PartnershipNumber = slip.S;
                }
            }
            if (!slip.WQ())
            {
                if (slip.N.Length == 8)
                {
                    data.TaxShelterNumber = slip.N;
                }
            }
            data.FiscalPeriodStartDate = this.YXK(slip.C);
            data.FiscalPeriodEndDate = this.YXK(slip.R);
            string name = DER.Z(116);
            if (!slip.VB())
            {
                if (slip.D.Length != 0)
                {
                    name = this.PV(slip.D);
                    if (name.Length > 30)
                    {
                        name = name.Substring(0, 30);
                    }
                    data.BoatName = new BoatName();
                    data.BoatName.Value = name;
                }
            }
            if (this.XV(slip, DER.Z(10779)))
            {
                data.FinalBusinessYearIndicator = FinalBusinessYearIndicator.Item1;
                data.FinalBusinessYearIndicatorSpecified = true;
            }
            if (TJ(slip.BK))
            {
                int percent = (int)(slip.BK * 100.0);
                string percentText = Convert.ToString(percent);
                while (percentText.Length < 4)
                {
                    percentText = DER.Z(100) + percentText;
                }
                if (percentText.Length == 4)
                {
                    data.BusinessOwnershipPercent = percentText;
                    data.BusinessOwnershipPercentSpecified = true;
                }
            }
            double netIncome = 1.0;
            if (!slip.IsNull(DER.Z(11783)))
            {
                if (TJ(slip.PZ))
                {
                    netIncome = slip.PZ;
                }
            }
            data.ReturnLine = new GenericReturnLineType[]
                                 {
                                     this.CXK(DER.Z(10709), TJ(grossIncome) ? grossIncome : 1.0),
                                     this.CXK(DER.Z(11729), netIncome)
                                 };
            return data;
        }

        /// <summary>
        /// Builds the farming block for type 5. Unlike the other builders it sets
        /// AccountingMethodCode on every call and writes its net line under DER.Z(11798) instead of
        /// DER.Z(11729); net is SZ when its column is non-null and SZ passes TJ, else 1.0.
        /// </summary>
        private FarmingActivityDataType BuildFarmingData(TBQ slip, double grossIncome)
        {
            FarmingActivityDataType data = new FarmingActivityDataType();
            if (!slip.DQ())
            {
                if (slip.A.Length != 0)
                {
                    if (slip.A.Length <= 15)
                    {
                        data.BusinessNumber = slip.A;
                    }
                }
            }
            data.NAICSCode = slip.O;
            if (!slip.YQ())
            {
                if (slip.S.Length == 9)
                {
                    data.PartnershipNumber = slip.S;
                }
            }
            if (!slip.WQ())
            {
                if (slip.N.Length == 8)
                {
                    data.TaxShelterNumber = slip.N;
                }
            }
            data.FiscalPeriodStartDate = this.YXK(slip.C);
            data.FiscalPeriodEndDate = this.YXK(slip.R);
            string name = DER.Z(116);
            if (!slip.VB())
            {
                if (slip.D.Length != 0)
                {
                    name = this.PV(slip.D);
                    if (name.Length > 30)
                    {
                        name = name.Substring(0, 30);
                    }
                    data.FarmName = new FarmName();
                    data.FarmName.Value = name;
                }
            }
            // XV(slip, DER.Z(11562)) selects Item2 and anything else Item1; this is the column
            // that also picks the extra flag value in WriteSlip and EI.
            if (this.XV(slip, DER.Z(11562)))
            {
                data.AccountingMethodCode = AccountingMethodCode.Item2;
            }
            else
            {
                data.AccountingMethodCode = AccountingMethodCode.Item1;
            }
            if (this.XV(slip, DER.Z(10779)))
            {
                data.FinalBusinessYearIndicator = FinalBusinessYearIndicator.Item1;
                data.FinalBusinessYearIndicatorSpecified = true;
            }
            if (TJ(slip.BK))
            {
                int percent = (int)(slip.BK * 100.0);
                string percentText = Convert.ToString(percent);
                while (percentText.Length < 4)
                {
                    percentText = DER.Z(100) + percentText;
                }
                if (percentText.Length == 4)
                {
                    data.BusinessOwnershipPercent = percentText;
                    data.BusinessOwnershipPercentSpecified = true;
                }
            }
            data.ReturnLine = new GenericReturnLineType[]
            {
                this.CXK(DER.Z(10709), TJ(grossIncome) ? grossIncome : 1.0),
                null
            };
            double netIncome = 1.0;
            if (!slip.IsNull(DER.Z(11807)) && TJ(slip.SZ))
            {
                netIncome = slip.SZ;
            }
            data.ReturnLine[1] = this.CXK(DER.Z(11798), netIncome);
            return data;
        }

        /// <summary>
        /// Builds one slip as a single text record by concatenating fields in a fixed order, and
        /// returns it ending with DER.Z(240). Widths come from IV padding calls, so each position
        /// depends on every earlier piece keeping its width; changing one width shifts every later
        /// field.
        /// </summary>
        protected override string EI(int index)
        {
            TBQ slip = this.t5013Table.Rows[index] as TBQ;
            double total = 0;
            int incomeType = this.GetIncomeType(slip);
            switch (incomeType)
            {
                case 1:
                    {
                        total += slip.IsNull(DER.Z(5981)) ? 0 : slip.MK;
                        total += slip.IsNull(DER.Z(4435)) ? 0 : slip.YK;
                        break;
                    }
                case 2:
                    {
                        total += slip.HK;
                        total += slip.TK;
                        break;
                    }
                case 3:
                    {
                        total += slip.IK;
                        break;
                    }
                case 4:
                    {
                        total += slip.DK;
                        total += slip.NK;
                        break;
                    }
                case 5:
                    {
                        total += slip.CK;
                        total += slip.PK;
                        break;
                    }
            }
            // The record opens with the one-digit income type, then DER.Z(95), then the
            // DER.Z(11562) flag: DER.Z(369) when XV holds, DER.Z(366) otherwise.
            string record = Convert.ToString(incomeType);
            record += DER.Z(95);
            if (this.XV(slip, DER.Z(11562)))
            {
                record += DER.Z(369);
            }
            else
            {
                record += DER.Z(366);
            }
            // slip.O is padded to six characters with '0' through IV, and the name read by SJ is
            // run through PV before padding to 30.
            record += this.IV(slip.O, 6, '0');
            record += QK.Z.ToString();
            record += this.IV(this.PV(this.SJ(slip, DER.Z(11822))), 30);
            record += this.IV(DER.Z(116), 30);
            record += this.IV(DER.Z(116), 6, ' ');
            // These two SJ values are appended without padding, so their own lengths decide where
            // later fields start.
            record += this.SJ(slip, DER.Z(11831));
            record += this.SJ(slip, DER.Z(11846));
            record += this.IV(this.SJ(slip, DER.Z(4869)), 9, '0');
            // DER.Z(168) is kept unless XC() does not hold, BK passes TJ and UJ(slip.BK, 100.0) is
            // false; then BK times 100, truncated, is padded with DER.Z(100) to at least four
            // characters, without the exact-length test WriteSlip applies.
            string value = DER.Z(168);
            if (!slip.XC())
            {
                if (TJ(slip.BK))
                {
                    if (!this.UJ(slip.BK, 100.0))
                    {
                        int percent = (int)(slip.BK * 100.0);
                        value = Convert.ToString(percent);
                        while (value.Length < 4)
                        {
                            value = DER.Z(100) + value;
                        }
                    }
                }
            }
            record += value;
            record += this.IV(this.SJ(slip, DER.Z(4958)), 8, '0');
            // Here XV on DER.Z(10779) maps to DER.Z(366) when it holds and DER.Z(369) when not,
            // the reverse of the DER.Z(11562) flag near the start of the record.
            if (this.XV(slip, DER.Z(10779)))
            {
                record += DER.Z(366);
            }
            else
            {
                record += DER.Z(369);
            }
            string identifier = this.SJ(slip, DER.Z(11861));
            record += this.IV(identifier, 15);
            // Three identical groups of blank padded fields and two constant pieces are appended,
            // keeping the later fields at fixed positions.
            for (int i = 0; i < 3; i++)
            {
                record += this.IV(DER.Z(116), 30);
                record += this.IV(DER.Z(116), 30);
                record += DER.Z(149);
                record += DER.Z(103);
            }
            // Gross is rounded to cents and truncated by the int cast as in WriteSlip, prefixed by
            // DER.Z(10709); a total failing TJ appends DER.Z(11872) instead.
            if (TJ(total))
            {
                total = Math.Round(total, 2);
                record = record + DER.Z(10709) + Convert.ToString((int)total);
            }
            else
            {
                record += DER.Z(11872);
            }
            value = DER.Z(366);
            switch (incomeType)
            {
                case 1:
                    {
                        total = Math.Round(slip.AK, 2);
                        value = Convert.ToString((int)total);
                        break;
                    }
                case 2:
                    {
                        total = Math.Round(slip.EZ, 2);
                        total += Math.Round(slip.HZ, 2);
                        value = Convert.ToString((int)total);
                        break;
                    }
                case 3:
                    {
                        total = Math.Round(slip.AZ, 2);
                        value = Convert.ToString((int)total);
                        break;
                    }
                case 4:
                    {
                        total = Math.Round(slip.PZ, 2);
                        value = Convert.ToString((int)total);
                        break;
                    }
                case 5:
                    {
                        total = Math.Round(slip.SZ, 2);
                        value = Convert.ToString((int)total);
                        break;
                    }
            }
            // Type 5 uses the DER.Z(11883) prefix for net and every other type DER.Z(11894); a
            // type-0 slip carries DER.Z(366) as its net value.
            if (incomeType == 5)
            {
                record = record + DER.Z(11883) + value;
            }
            else
            {
                record = record + DER.Z(11894) + value;
            }
            return record + DER.Z(240);
        }

        /// <summary>
        /// Recomputes rental gross and net from EU plus the slip totals WKK stored in CK.JZ and
        /// CK.UZ, passes amounts by ref to KSK on the L.HR rentals when any has XSK set, and stores
        /// the results in CK.QK, CK.OZ, CK.WZ and CK.CK. The whole body is skipped while allocating
        /// is set, so a QKK call made during the passes neither recurses nor changes CK.
        /// </summary>
        protected void QKK()
        {
            if (!allocating)
            {
                double gross = this.EU(DER.Z(70), DER.Z(11905)) + CK.JZ;
                double net = this.EU(DER.Z(70), DER.Z(3989)) + CK.UZ;
                YRR rental;
                bool hasAllocation = false;
                // Scans indexes 0 to YRR.JA - 1 and stops at the first rental whose XSK is true;
                // without one, no KSK call is made and gross and net keep their first values.
                for (int i = 0; i < YRR.JA; i++)
                {
                    rental = L.HR(DER.Z(70), i) as YRR;
                    if (rental.XSK)
                    {
                        hasAllocation = true;
                        break;
                    }
                }
                try
                {
                    if (hasAllocation)
                    {
                        allocating = true;
                        // First pass: every rental with BI gets KSK called with a fresh zero
                        // amount, and only then is gross read again through EU, so any effect of
                        // those calls on EU is included.
                        for (int i2 = 0; i2 < YRR.JA; i2++)
                        {
                            rental = L.HR(DER.Z(70), i2) as YRR;
                            double amount = 0.0;
                            if (rental != null)
                            {
                                if (rental.BI)
                                {
                                    rental.KSK(ref amount);
                                }
                            }
                        }
                        gross = this.EU(DER.Z(70), DER.Z(11905)) + CK.JZ;
                        // A positive gross is passed by ref only to rentals with both BI and XSK;
                        // the gross > 0.0 test is checked again before each call, so once KSK
                        // leaves the value at zero or below the rest are skipped. Gross is then
                        // read again from EU, discarding what is left in the local.
                        if (gross > 0.0)
                        {
                            for (int i3 = 0; i3 < YRR.JA; i3++)
                            {
                                rental = L.HR(DER.Z(70), i3) as YRR;
                                if (rental != null)
                                {
                                    if (rental.BI && gross > 0.0)
                                    {
                                        if (rental.XSK)
                                        {
                                            rental.KSK(ref gross);
                                        }
                                    }
                                }
                            }
                            gross = this.EU(DER.Z(70), DER.Z(11905)) + CK.JZ;
                        }
                        else
                        {
                            // A negative gross goes to every rental with BI, whether or not XSK is
                            // set, and stops once the value is no longer below zero; a gross of
                            // exactly zero triggers neither pass.
                            if (gross < 0.0)
                            {
                                for (int i4 = 0; i4 < YRR.JA; i4++)
                                {
                                    rental = L.HR(DER.Z(70), i4) as YRR;
                                    if (rental != null)
                                    {
                                        if (rental.BI && gross < 0.0)
                                        {
                                            rental.KSK(ref gross);
                                        }
                                    }
                                }
                                gross = this.EU(DER.Z(70), DER.Z(11905)) + CK.JZ;
                            }
                        }
                        net = this.EU(DER.Z(70), DER.Z(3989)) + CK.UZ;
                    }
                }
                finally
                {
                    // Cleared in finally, so an exception from KSK or L.HR cannot leave every
                    // later QKK call skipped.
                    allocating = false;
                }
                // WZ takes 1.0 in place of net when PJ(gross) and JJ(net) both hold, and CK.CK
                // takes 1.0 in place of gross when JJ(gross) and PJ(net) hold; QK and OZ receive
                // the unmodified values.
                if (this.PJ(gross) && this.JJ(net))
                {
                    CK.WZ = 1.0;
                }
                else
                {
                    CK.WZ = net;
                }
                if (this.JJ(gross) && this.PJ(net))
                {
                    CK.CK = 1.0;
                }
                else
                {
                    CK.CK = gross;
                }
                CK.QK = gross;
                CK.OZ = net;
            }
        }

        /// <summary>
        /// Recomputes CK.TZ, CK.UK and CK.XZ from EU and IJ sums, adding the farming slip totals
        /// CK.RB and CK.CB that WKK stores to TZ and UK. VK is then 1.0 when PJ(TZ) and JJ(UK)
        /// hold, else UK; PZ is 1.0 when JJ(TZ) and PJ(UK) hold, else TZ.
        /// </summary>
        protected void CKK()
        {
            CK.TZ = this.EU(DER.Z(55), DER.Z(11916)) + this.IJ(DER.Z(14), DER.Z(11927)) + CK.RB;
            CK.UK = this.EU(DER.Z(11938), DER.Z(11953)) + this.IJ(DER.Z(14), DER.Z(11953)) + CK.CB;
            CK.XZ = this.EU(DER.Z(11938), DER.Z(11968)) + this.IJ(DER.Z(14), DER.Z(11968));
            if (this.PJ(CK.TZ) && this.JJ(CK.UK))
            {
                CK.VK = 1.0;
            }
            else
            {
                CK.VK = CK.UK;
            }
            if (this.JJ(CK.TZ) && this.PJ(CK.UK))
            {
                CK.PZ = 1.0;
            }
            else
            {
                CK.PZ = CK.TZ;
            }
        }

        protected double RKK(int start, DataRowCollection rows, string column)
        {
            double num = 0.0;
            for (int i = start; i < rows.Count && i < start + 6; i++)
            {
                try
                {
                    if (!rows[i].IsNull(column))
                    {
                        num += Convert.ToDouble(rows[i][column]);
                    }
                }
                catch (Exception)
                {
                }
            }
            return num;
        }

        /// <summary>
        /// Rebuilds figures from rows 0 to 5 of T2124P1 and T2124P4 plus CK.XB and CK.VZ, which WKK
        /// fills from business slips. The 1.0 rules run in order and later ones override earlier
        /// ones: AK starts as EK or 1.0, EZ as MZ or 1.0, and when NJ fails for either total, each
        /// total satisfying JJ forces its matching result to 1.0.
        /// </summary>
        protected void DKK()
        {
            CK.MZ = this.RKK(0, L.RQ.T2124P1.Rows, DER.Z(3989)) + CK.XB;
            CK.EK = this.RKK(0, L.RQ.T2124P4.Rows, DER.Z(11983)) + CK.VZ;
            if (this.PJ(CK.MZ) && this.JJ(CK.EK))
            {
                CK.AK = 1.0;
            }
            else
            {
                CK.AK = CK.EK;
            }
            // EZ becomes 1.0 here only when MZ satisfies JJ or is negative and EK satisfies PJ; in
            // every other case it is MZ itself.
            if (this.JJ(CK.MZ) || CK.MZ < 0.0)
            {
                if (this.PJ(CK.EK))
                {
                    CK.EZ = 1.0;
                }
                else
                {
                    CK.EZ = CK.MZ;
                }
            }
            else
            {
                CK.EZ = CK.MZ;
            }
            if (!this.NJ(CK.MZ) || !this.NJ(CK.EK))
            {
                if (this.JJ(CK.MZ))
                {
                    CK.EZ = 1.0;
                }
                if (this.JJ(CK.EK))
                {
                    CK.AK = 1.0;
                }
            }
        }

        /// <summary>
        /// Same rules as DKK for rows 6 to 11, fed by CK.ZB and CK.KB, which WKK fills from the
        /// commission totals; the results go to CK.JK and CK.IZ.
        /// </summary>
        protected void FKK()
        {
            CK.SZ = this.RKK(6, L.RQ.T2124P1.Rows, DER.Z(3989)) + CK.ZB;
            CK.NK = this.RKK(6, L.RQ.T2124P4.Rows, DER.Z(11983)) + CK.KB;
            if (this.PJ(CK.SZ) && this.JJ(CK.NK))
            {
                CK.JK = 1.0;
            }
            else
            {
                CK.JK = CK.NK;
            }
            if (this.JJ(CK.SZ) || CK.SZ < 0.0)
            {
                if (this.PJ(CK.NK))
                {
                    CK.IZ = 1.0;
                }
                else
                {
                    CK.IZ = CK.SZ;
                }
            }
            else
            {
                CK.IZ = CK.SZ;
            }
            if (!this.NJ(CK.SZ) || !this.NJ(CK.NK))
            {
                if (this.JJ(CK.SZ))
                {
                    CK.IZ = 1.0;
                }
                if (this.JJ(CK.NK))
                {
                    CK.JK = 1.0;
                }
            }
        }

        /// <summary>
        /// Same rules as DKK for rows 12 to 17, fed by CK.QB and CK.BB, which WKK fills from the
        /// professional totals; the results go to CK.PK and CK.HZ.
        /// </summary>
        protected void YKK()
        {
            CK.AZ = this.RKK(12, L.RQ.T2124P1.Rows, DER.Z(3989)) + CK.QB;
            CK.TK = this.RKK(12, L.RQ.T2124P4.Rows, DER.Z(11983)) + CK.BB;
            if (this.PJ(CK.AZ) && this.JJ(CK.TK))
            {
                CK.PK = 1.0;
            }
            else
            {
                CK.PK = CK.TK;
            }
            if (this.JJ(CK.AZ) || CK.AZ < 0.0)
            {
                if (this.PJ(CK.TK))
                {
                    CK.HZ = 1.0;
                }
                else
                {
                    CK.HZ = CK.AZ;
                }
            }
            else
            {
                CK.HZ = CK.AZ;
            }
            if (!this.NJ(CK.AZ) || !this.NJ(CK.TK))
            {
                if (this.JJ(CK.AZ))
                {
                    CK.HZ = 1.0;
                }
                if (this.JJ(CK.TK))
                {
                    CK.PK = 1.0;
                }
            }
        }

        /// <summary>
        /// Same rules as DKK for rows 18 to 23, fed by CK.FB and CK.DB, which WKK fills from the
        /// fishing totals; the results go to CK.BZ and CK.LZ.
        /// </summary>
        protected void OKK()
        {
            CK.NZ = this.RKK(18, L.RQ.T2124P1.Rows, DER.Z(3989)) + CK.FB;
            CK.KZ = this.RKK(18, L.RQ.T2124P4.Rows, DER.Z(11983)) + CK.DB;
            if (this.PJ(CK.NZ) && this.JJ(CK.KZ))
            {
                CK.BZ = 1.0;
            }
            else
            {
                CK.BZ = CK.KZ;
            }
            if (this.JJ(CK.NZ) || CK.NZ < 0.0)
            {
                if (this.PJ(CK.KZ))
                {
                    CK.LZ = 1.0;
                }
                else
                {
                    CK.LZ = CK.NZ;
                }
            }
            else
            {
                CK.LZ = CK.NZ;
            }
            if (!this.NJ(CK.NZ) || !this.NJ(CK.KZ))
            {
                if (this.JJ(CK.NZ))
                {
                    CK.LZ = 1.0;
                }
                if (this.JJ(CK.KZ))
                {
                    CK.BZ = 1.0;
                }
            }
        }

        /// <summary>
        /// Sums gross and net amounts by category over every slip, not just the one at index, and
        /// for each sum where UJ against the value cached in CK is false, stores the new sum and
        /// reruns the method that depends on it. Returns DER.Z(11996) when no gross sum was stored,
        /// DER.Z(4526) when the rental gross was the only gross stored, and DER.Z(5666) when any
        /// other gross sum was stored; net changes alone leave the result as it is.
        /// </summary>
        protected string WKK(string field, int index)
        {
            double rentalNet = 0.0;
            double rentalGross = 0.0;
            double businessNet = 0.0;
            double businessGross = 0.0;
            double professionalNet = 0.0;
            double professionalGross = 0.0;
            double commissionNet = 0.0;
            double commissionGross = 0.0;
            double farmingNet = 0.0;
            double fishingNet = 0.0;
            double farmingGross = 0.0;
            double fishingGross = 0.0;
            DataRow selected = this.t5013Table.Rows[index];
            // Each column is added only when non-null and passing TJ, so one slip can add to
            // several categories; these sums do not depend on GetIncomeType.
            foreach (TBQ slip in this.t5013Table.Rows)
            {
                bool found = false;
                bool netAdded = false;
                if (!slip.IsNull(DER.Z(5981)))
                {
                    if (TJ(slip.MK))
                    {
                        rentalGross += slip.MK;
                        found = true;
                    }
                }
                if (!slip.IsNull(DER.Z(4435)) && TJ(slip.YK))
                {
                    rentalGross += slip.YK;
                    found = true;
                }
                // Rental net AK, with a null column counting as 0, is added once per slip and only
                // after MK or YK added to rental gross; AK itself is not tested with TJ.
                if (found && !netAdded)
                {
                    rentalNet += slip.IsNull(DER.Z(3610)) ? 0 : slip.AK;
                    netAdded = true;
                }
                found = false;
                if (!slip.IsNull(DER.Z(10727)) && TJ(slip.HK))
                {
                    businessGross += slip.HK;
                    found = true;
                }
                if (!slip.IsNull(DER.Z(11738)) && TJ(slip.EZ))
                {
                    businessNet += slip.EZ;
                }
                found = false;
                if (!slip.IsNull(DER.Z(3676)) && TJ(slip.IK))
                {
                    professionalGross += slip.IK;
                    found = true;
                }
                if (!slip.IsNull(DER.Z(11768)) && TJ(slip.AZ))
                {
                    professionalNet += slip.AZ;
                }
                found = false;
                if (!slip.IsNull(DER.Z(3689)) && TJ(slip.TK))
                {
                    commissionGross += slip.TK;
                    found = true;
                }
                if (!slip.IsNull(DER.Z(11753)) && TJ(slip.HZ))
                {
                    commissionNet += slip.HZ;
                }
                found = false;
                if (!slip.IsNull(DER.Z(3976)) && TJ(slip.CK))
                {
                    farmingGross += slip.CK;
                    found = true;
                }
                // RK adds to farming gross here, though it plays no part in GetIncomeType or in
                // the gross totals the writers send.
                if (!slip.IsNull(DER.Z(7610)) && TJ(slip.RK))
                {
                    farmingGross += slip.RK;
                    found = true;
                }
                if (!slip.IsNull(DER.Z(10740)) && TJ(slip.PK))
                {
                    farmingGross += slip.PK;
                    found = true;
                }
                if (!slip.IsNull(DER.Z(11807)) && TJ(slip.SZ))
                {
                    farmingNet += slip.SZ;
                }
                found = false;
                if (!slip.IsNull(DER.Z(4087)) && TJ(slip.DK))
                {
                    fishingGross += slip.DK;
                    found = true;
                }
                if (!slip.IsNull(DER.Z(10753)) && TJ(slip.NK))
                {
                    fishingGross += slip.NK;
                    found = true;
                }
                if (!slip.IsNull(DER.Z(11783)) && TJ(slip.PZ))
                {
                    fishingNet += slip.PZ;
                }
            }
            string result = DER.Z(11996);
            // Each new total is stored before its method runs, because QKK, DKK, FKK, YKK, CKK and
            // OKK read these CK values; when both gross and net of a category are stored, the
            // method runs twice, the second time with both new values.
            if (!this.UJ(CK.JZ, rentalGross))
            {
                CK.JZ = rentalGross;
                result = DER.Z(4526);
                // If allocating is set at this point, this call does nothing, yet CK.JZ already
                // holds the new sum.
                this.QKK();
            }
            if (!this.UJ(CK.UZ, rentalNet))
            {
                CK.UZ = rentalNet;
                this.QKK();
            }
            if (!this.UJ(CK.VZ, businessGross))
            {
                CK.VZ = businessGross;
                result = DER.Z(5666);
                this.DKK();
            }
            if (!this.UJ(CK.XB, businessNet))
            {
                CK.XB = businessNet;
                this.DKK();
            }
            if (!this.UJ(CK.KB, commissionGross))
            {
                CK.KB = commissionGross;
                this.FKK();
                result = DER.Z(5666);
            }
            if (!this.UJ(CK.ZB, commissionNet))
            {
                CK.ZB = commissionNet;
                this.FKK();
            }
            if (!this.UJ(CK.BB, professionalGross))
            {
                CK.BB = professionalGross;
                this.YKK();
                result = DER.Z(5666);
            }
            if (!this.UJ(CK.QB, professionalNet))
            {
                CK.QB = professionalNet;
                this.YKK();
            }
            if (!this.UJ(CK.CB, farmingGross))
            {
                CK.CB = farmingGross;
                this.CKK();
                result = DER.Z(5666);
            }
            if (!this.UJ(CK.RB, farmingNet))
            {
                CK.RB = farmingNet;
                this.CKK();
            }
            if (!this.UJ(CK.DB, fishingGross))
            {
                CK.DB = fishingGross;
                this.OKK();
                result = DER.Z(5666);
            }
            if (!this.UJ(CK.FB, fishingNet))
            {
                CK.FB = fishingNet;
                this.OKK();
            }
            return result;
        }
    }
}
