/*
 * Calculates one row of the T777 table in the engine's data cache and exports the results. The
 * constructor binds a row, and ProcessForm then runs the section A and B calculations, caps the A9
 * and B7 amounts at percentage limits and rolls everything into the summary lines, ending with
 * L9368. HasSFDRecords tests that total. GetBarCode, GenerateNetfileSFD and GenerateXMLNetfileSFD
 * each walk the calInfo table to emit the non-zero amounts as a bar-code string, a text NETFILE
 * stream or an XML object. These outputs read values that ProcessForm stored, so it should run
 * first, while the static ClearForm blanks a row through the manager.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using A;
using static ZenleRex.TaxEngine2014.TaxDataRep;
using ZenleRex.TaxEngine2014.CRAXML;

namespace ZenleRex.TaxEngine2014
{
    public class TaxFormT777Processor : TaxFormProcessor
    {
        /// <summary>
        /// Null when the row at the given index is not a T777Row; ProcessForm returns early in that
        /// case.
        /// </summary>
        private T777Row formData = null;
        /// <summary>
        /// Column 0 of each row is the line code written to the bar code and NETFILE records, and
        /// column 1 is the name of the formData column holding its amount; the row order fixes the
        /// output order.
        /// </summary>
        static string[,] calInfo = new string[,]
            {
                {FI.M(1297655), FI.M(65969), FI.M(366)},
                {FI.M(1297664), FI.M(65980), FI.M(366)},
                {FI.M(1297267), FI.M(59857), FI.M(366)},
                {FI.M(210)    , FI.M(59846), FI.M(366)},
                {FI.M(231)    , FI.M(59934), FI.M(366)},
                {FI.M(1297312), FI.M(59912), FI.M(366)},
                {FI.M(1297276), FI.M(59868), FI.M(366)},
                {FI.M(1297339), FI.M(59956), FI.M(366)},
                {FI.M(1297673), FI.M(66006), FI.M(366)},
                {FI.M(1297682), FI.M(66017), FI.M(366)},
                {FI.M(1297691), FI.M(66028), FI.M(366)},
                {FI.M(1297700), FI.M(66039), FI.M(366)},
                {FI.M(1297709), FI.M(66050), FI.M(366)},
                {FI.M(1296932), FI.M(58130), FI.M(366)},
                {FI.M(1297348), FI.M(12077), FI.M(366)}
            };

        public TaxFormT777Processor(TaxEngineManager currentEngineMgr, int rowid)
            : base(currentEngineMgr)
        {
            // The Rows indexer throws for an index outside the table, but the as cast gives null
            // instead of throwing for a row of another type.
            formData = currentEngineMgr.DataCache.T777.Rows[rowid] as T777Row;
        }

        public override string ProcessForm()
        {
            // Returns a status code without computing any field when no T777 row was bound.
            if (null == formData) return FI.M(5666);

            string taxYear;
            //Line 1-5
            formData.A5_1 = (formData.A2_1 + formData.A3_1 - formData.A4_1);
            if (formData.A5_1 < 0.0)
            {
                formData.A5_1 = 0.0;
            }
            // This value is read once and governs both A rows. When it is unchecked, A9 is
            // overwritten with the limit; when it is checked, the entered A9 is kept and only
            // capped.
            bool IsCompactor = IsChecked(formData, FI.M(66220));

            //Line 1-6
            formData.A6_1 = Sub(formData.A3_1, formData.A4_1) / 2;
            //Line 1-7
            formData.A7_1 = formData.A5_1 - formData.A6_1;
            //Line 1-9
            Double limit = formData.A7_1 * 0.2;
            // The row 1 limit is 20% of A7, so A7 = 1000 gives 200.
            if (!IsCompactor)
            {
                formData.A9_1 = limit;
            }
            if (formData.A9_1 > limit)
            {
                // While engMgr.Loading is set, an A9 above the limit is left as stored; the cap
                // takes effect on a recalculation outside loading.
                if ((!engMgr.Loading))
                {
                    formData.A9_1 = limit;
                }
            }
            //Line 1-10
            formData.A10_1 = formData.A5_1 - formData.A9_1;

            //Line 2-5
            formData.A5_2 = (formData.A2_2 + formData.A3_2 - formData.A4_2);
            if (formData.A5_2 < 0.0)
            {
                formData.A5_2 = 0.0;
            }
            //Line 2-6
            formData.A6_2 = Sub(formData.A3_2, formData.A4_2) / 2;
            //Line 2-7
            formData.A7_2 = formData.A5_2 - formData.A6_2;
            //Line 2-9
            limit = formData.A7_2 * 0.3;
            // Row 2 repeats the row 1 steps with a 30% limit, so A7 = 1000 caps A9_2 at 300.
            if (!IsCompactor)
            {
                formData.A9_2 = limit;
            }
            // The loading rule from row 1 is folded into this single condition.
            if ((formData.A9_2 > limit) && (!engMgr.Loading))
            {
                formData.A9_2 = limit;
            }
            //Line 2-10
            formData.A10_2 = formData.A5_2 - formData.A9_2;

            //Line 3-5-1
            bool isPreYear = false;
            // B5 is reset first because some branches never assign it: a matching year with a
            // non-zero B4 leaves B5 at 0.
            formData.B5_1 = 0;
            // A null Bd1 is read as an empty string. An 8-character value is cut to its first four
            // characters before it is compared with TAX_YEARST, while any other length is compared
            // whole.
            taxYear = !formData.IsBd1Null() ? formData.Bd1 : string.Empty;
            if (taxYear.Length == 8)
            {
                taxYear = taxYear.Substring(0, 4);
            }
            if (taxYear.Equals(TaxEngineManager.TAX_YEARST))
            {
                if (Zero(formData.B4_1))
                {
                    isPreYear = true;
                    formData.B5_1 = formData.B3_1 / 2;
                }
            }
            else
            {
                // For any other year, a zero B4 takes B2 whole, and when B2 and B4 are both
                // non-zero B5 is half of B2. For example, B2 = 10000 with a zero B4 gives B5 =
                // 10000.
                if (Zero(formData.B4_1))
                {
                    formData.B5_1 = formData.B2_1;
                }
                else if (Nzero(formData.B2_1))
                {
                    if (Nzero(formData.B4_1))
                    {
                        formData.B5_1 = formData.B2_1 / 2;
                    }
                }
            }

            limit = (formData.B5_1 * 0.3);
            // B7 is capped at 30% of B5 with no Loading check, unlike the A rows; B5 = 10000 caps
            // B7 at 3000.
            if (formData.B7_1 > limit)
            {
                formData.B7_1 = limit;
            }
            //Line 3-8
            if (Nzero(formData.B4_1))
            {
                // Any non-zero B4 sets B8 to 0, whatever the year.
                formData.B8_1 = 0;
            }
            else
            {
                // With a zero B4, B8 subtracts B7 from the same base B5 came from, which is B3
                // when isPreYear is set and B2 otherwise. For example, B2 = 10000 with B7 capped
                // at 3000 gives 7000.
                if (isPreYear)
                {
                    formData.B8_1 = formData.B3_1 - formData.B7_1;
                }
                else
                {
                    formData.B8_1 = formData.B2_1 - formData.B7_1;
                }
            }

            //Line 3-5-2
            isPreYear = false;
            // The second block repeats the first on Bd2 and the _2 columns. isPreYear is reset so
            // the first block's result does not carry over.
            formData.B5_2 = 0;
            taxYear = !formData.IsBd2Null() ? formData.Bd2 : string.Empty;
            if (taxYear.Length == 8)
            {
                taxYear = taxYear.Substring(0, 4);
            }
            if (taxYear.Equals(TaxEngineManager.TAX_YEARST))
            {
                if (Zero(formData.B4_2))
                {
                    isPreYear = true;
                    formData.B5_2 = formData.B3_2 / 2;
                }
            }
            else
            {
                if (Zero(formData.B4_2))
                {
                    formData.B5_2 = formData.B2_2;
                }
                else if (Nzero(formData.B2_2))
                {
                    if (Nzero(formData.B4_2))
                    {
                        formData.B5_2 = formData.B2_2 / 2;
                    }
                }
            }
            limit = (formData.B5_2 * 0.3);
            if (formData.B7_2 > limit)
            {
                formData.B7_2 = limit;
            }
            //Line 3-8
            if (Nzero(formData.B4_2))
            {
                formData.B8_2 = 0;
            }
            else
            {
                if (isPreYear)
                {
                    formData.B8_2 = formData.B3_2 - formData.B7_2;
                }
                else
                {
                    formData.B8_2 = formData.B2_2 - formData.B7_2;
                }
            }

            //Line 3-5-3
            isPreYear = false;
            // The third block applies the same rules to Bd3 and the _3 columns.
            formData.B5_3 = 0;
            taxYear = !formData.IsBd3Null() ? formData.Bd3 : string.Empty;
            if (taxYear.Length == 8)
            {
                taxYear = taxYear.Substring(0, 4);
            }
            if (taxYear.Equals(TaxEngineManager.TAX_YEARST))
            {
                if (Zero(formData.B4_3))
                {
                    isPreYear = true;
                    formData.B5_3 = formData.B3_3 / 2;
                }
            }
            else
            {
                if (Zero(formData.B4_3))
                {
                    formData.B5_3 = formData.B2_3;
                }
                else if (Nzero(formData.B2_3))
                {
                    if (Nzero(formData.B4_3))
                    {
                        formData.B5_3 = formData.B2_3 / 2;
                    }
                }
            }
            limit = (formData.B5_3 * 0.3);
            if (formData.B7_3 > limit)
            {
                formData.B7_3 = limit;
            }
            //Line 3-8
            if (Nzero(formData.B4_3))
            {
                formData.B8_3 = 0;
            }
            else
            {
                if (isPreYear)
                {
                    formData.B8_3 = formData.B3_3 - formData.B7_3;
                }
                else
                {
                    formData.B8_3 = formData.B2_3 - formData.B7_3;
                }
            }

            //T777 Line 4
            formData.B7_4 = formData.B7_1 + formData.B7_2 + formData.B7_3;
            //T777 Line 9
            formData.Line9 = formData.A9_2 + formData.B7_4;
            //T777 Line 13
            formData.Line13 = formData.Line5 + formData.Line6 + formData.Line7 + formData.Line8 + formData.Line9 + formData.Line10 + formData.Line11 + formData.Line12;

            //T777 Line 14
            if (Nzero(formData.Line4))
            {
                // The guard makes a zero Line4 yield 0 rather than a division by zero. For
                // example, Line3 = 6000, Line4 = 24000 and Line13 = 2000 give 500. Line13 includes
                // Line9, which depends on the capped A9_2 and B7 values, so those steps must run
                // first.
                formData.Line14 = formData.Line3 / formData.Line4 * formData.Line13;
            }
            else
            {
                formData.Line14 = 0;
            }

            // Sub is the same base-class helper used for A6; its result flows into L9281 below and
            // from there into Line2.
            formData.Line16 = Sub(formData.Line14, formData.Line15);

            formData.Line22 = (formData.Line17 + formData.Line18 + formData.Line19 + formData.Line20 + formData.Line21);

            formData.Line23_1 = Sub(formData.Line22, formData.Line23);

            formData.Line24 = formData.Line23_2 + formData.Line23_1;
            // These three values are set before Line2 is summed because Line2 includes them. L9281
            // copies Line16, L8523 is half of L8523_1 and L1777 copies A9_1.
            formData.L9281 = formData.Line16;
            formData.L8523 = formData.L8523_1 / 2;
            formData.L1777 = formData.A9_1;

            // Line 2
            formData.Line2 =
            formData.L8862 + formData.L8520 + formData.L9281 +
            formData.L8523 + formData.L9200 + formData.L8910 +
            formData.L8810 + formData.L9270 + formData.L1770 +
            formData.L9131 + formData.L1776 + formData.L1777 + formData.L9973;

            // Line 25
            formData.Line25_3 = formData.Line2 + formData.Line25_2;

            formData.Line25 = Sub(formData.Line25_1, formData.Line25_3);

            // Line 26
            formData.Line26 = Sub(formData.Line24, formData.Line25);

            // L9945 keeps the smaller of Line24 and Line25, so Line24 = 800 and Line25 = 500 give
            // 500.
            formData.L9945 = formData.Line24;

            if (formData.L9945 > formData.Line25)
            {
                formData.L9945 = formData.Line25;
            }

            // HasSFDRecords tests this total, so a zero here suppresses all NETFILE output.
            formData.L9368 = formData.Line2 + formData.L9945;

            // This is the completion code, which is distinct from the early-return code above.
            return FI.M(5609);
        }

        public override bool HasSFDRecords
        {
            get
            {
                // Reads the stored L9368, so the answer reflects the last ProcessForm run.
                return (Nzero(formData.L9368));
            }
        }

        protected override StringCollection NetfileErrors
        {
            get
            {
                // A new collection is built on every read, so a caller that adds to it changes
                // nothing the processor holds.
                StringCollection errCol = new StringCollection();
                if (!this.HasSFDRecords) return errCol;

                return errCol;
            }
        }

        public override string GetBarCode()
        {
            // The bar code is one string built in a fixed order: header tokens, the SIN, fields
            // sized by FixStrSize, the amount blocks and a closing mark.
            string stBarCode = FI.M(19629);
            stBarCode += FI.M(95);
            stBarCode += FI.M(100);
            stBarCode += FI.M(103);

            // userInfo comes from the base class, and its SIN is appended as text without going
            // through FixStrSize.
            stBarCode += userInfo.SIN.ToString();

            stBarCode += FixStrSize(FI.M(116), 30);

            stBarCode += FixStrSize(FI.M(116), 30);

            stBarCode += FI.M(119);
            stBarCode += FI.M(132);
            stBarCode += FI.M(132);
            stBarCode += FI.M(149);
            stBarCode += FI.M(168);
            stBarCode += FI.M(177);
            stBarCode += FI.M(100);

            stBarCode += FixStrSize(FI.M(116), 15);

            stBarCode += FI.M(194);
            stBarCode += FixStrSize(FI.M(116), 96);
            stBarCode += FixStrSize(FI.M(116), 96);

            stBarCode += FI.M(203);
            // Writes three identical groups, each made of two 30-wide fields and two tokens.
            for (int i = 0; i < 3; i++)
            {
                stBarCode += FixStrSize(FI.M(116), 30);
                stBarCode += FixStrSize(FI.M(116), 30);
                stBarCode += FI.M(132);
                stBarCode += FI.M(103);
            }

            // The separator is written between amount blocks but never before the first one, so n
            // amounts yield n - 1 separators.
            bool bFirstBlock = true;
            for (int i = 0; i < calInfo.GetLength(0); i++)
            {
                double doubleVal = ToDbl(formData[calInfo[i, 1]]);

                // only process non-zero value
                if (Nzero(doubleVal))
                {
                    // The value is rounded to cents and then truncated to whole units. A value
                    // under 1 in magnitude, such as -0.7, passes Nzero but truncates to 0 and is
                    // skipped.
                    doubleVal = Math.Round(doubleVal, 2);

                    if ((int)doubleVal != 0)
                    {
                        // the value is not zero and needs to be displayed
                        if (!bFirstBlock)
                        {
                            // if not first block, print end of block sign
                            stBarCode += FI.M(219);
                        }
                        else
                        {
                            // this is the first block.  Set the first block flag to false so that the end of 
                            // block will be printed next time.
                            bFirstBlock = false;
                        }

                        // The magnitude follows the line code, with a separate token before it for
                        // negatives; for example, -123.46 becomes the code, the sign token and
                        // "123".
                        string roundVal = Convert.ToString((int)Math.Abs(doubleVal));
                        stBarCode += calInfo[i, 0] + (doubleVal < 0 ? FI.M(8669) : string.Empty) + roundVal;
                    }
                }
            }

            // This mark is appended even when no amount block was written.
            stBarCode += FI.M(240);
            // End of page mark
            return stBarCode;
        }

        /// <summary>
        /// Writes the T777 selected financial data records to the NETFILE output file.
        /// </summary>
        /// <param name="outStream">the NETFILE output file</param>
        /// <param name="segCount">the current segment count of the NETFILE output file</param>
        /// <param name="nextSFDId">the identifier of the selected financial data record</param>
        /// <returns>the updated segment count</returns>
        public override int GenerateNetfileSFD(StreamWriter outStream, int segCount, int nextSFDId)
        {
            // Each record ends with this single carriage-return character.
            char Enter = Convert.ToChar(0x0D);
            // When L9368 is zero, nothing is written and segCount comes back unchanged.
            if (!HasSFDRecords) return segCount;

            double doubleVal;
            string stVal;
            string strID = Convert.ToString(nextSFDId);

            //Printing

            outStream.Write(String.Concat(FI.M(1297579), strID, Enter));
            // segCount rises by one for each record, which is four header records plus one per
            // non-zero amount, so three non-zero lines add 7.
            segCount++;

            outStream.Write(FI.M(1297608) + Enter);
            segCount++;
            outStream.Write(FI.M(1297621) + Enter);
            segCount++;

            outStream.Write(FI.M(1297642) + Enter);
            segCount++;
            for (int i = 0; i < calInfo.GetLength(0); i++)
            {
                doubleVal = ToDbl(formData[calInfo[i, 1]]);
                // Unlike GetBarCode, this tests for zero by truncating before rounding and keeps
                // the sign inside the number. A value of 12.6 is written as 12, with the cents
                // dropped.
                if ((int)doubleVal != 0)
                {
                    doubleVal = Math.Round(doubleVal, 2);
                    stVal = Convert.ToString((int)doubleVal);
                    outStream.Write(FI.M(8634) + calInfo[i, 0] + FI.M(363) + stVal + Enter);
                    segCount++;
                }
            }
            return segCount;
        }

        public override void GenerateXMLNetfileSFD(SelectedFinancialDataType selectedFinancialData, int id)
        {
            EmploymentExpenseDataType expenseData = new EmploymentExpenseDataType();

            int actualT777LineItems = 0;
            double doubleVal;
            
            // The first pass only counts qualifying lines so that the array is sized exactly. Both
            // passes use the same (int) test, so the count always matches the fill.
            for (int i = 0; i < calInfo.GetLength(0); i++)
            {
                doubleVal = ToDbl(formData[calInfo[i, 1]]);
                if ((int)doubleVal != 0)
                {
                    ++actualT777LineItems;
                }
            }

            GenericReturnLineType[] returnLines = new GenericReturnLineType[actualT777LineItems];
            int iActual = 0;
            for (int i = 0; i < calInfo.GetLength(0); i++)
            {
                doubleVal = ToDbl(formData[calInfo[i, 1]]);
                if ((int)doubleVal != 0)
                {
                    doubleVal = Math.Round(doubleVal, 2);
                    // RTLine builds each entry from the line code and the whole-unit amount.
                    returnLines[iActual++] = RTLine(calInfo[i, 0], (int)doubleVal);
                }
            }

            expenseData.ReturnLine = returnLines;
            // Item and ItemElementName are set together so that the choice element names the
            // employment expense type Item holds.
            selectedFinancialData.Item = expenseData;
            selectedFinancialData.ItemElementName = ItemChoiceType.EmploymentExpenseData;
        }
        /// <summary>
        /// Reset the entire form to original state
        /// </summary>
        public static bool ClearForm(TaxEngineManager engMgr, int row_id)
        {
            // The row lookup sits outside the try, so an out-of-range row_id throws to the caller
            // rather than returning false.
            T777Row formData = engMgr.DataCache.T777.Rows[row_id] as T777Row;
            try
            {
                // Processing is suspended so that individual SetData calls do not each
                // recalculate, and the finally block resumes it even if a column fails.
                engMgr.SuspendProcessing(true);
                foreach (DataColumn dc in formData.Table.Columns)
                {
                    // Every column except the two named ones is set to an empty string through the
                    // manager rather than on the row directly.
                    if ((!dc.ColumnName.Equals(FI.M(7028))) &&
                        (!dc.ColumnName.Equals(FI.M(5275)))
                        )
                        engMgr.SetData(FI.M(83), dc.ColumnName, row_id, string.Empty);
                }
            }
            catch (System.Exception)
            {
                // Any exception yields false, and columns cleared before the failure stay cleared.
                return false;
            }
            finally
            {
                engMgr.ResumeProcessing();
                // Once processing resumes, one refresh runs on the field ProcessForm passes to
                // IsChecked, whether or not the clearing succeeded.
                engMgr.RefreshTable(FI.M(83), FI.M(66220), row_id, string.Empty);
            }
            return true;

        }

    }
}
