/*
 * Works out three sets of figures for the return at rowId in the engine's data cache and writes
 * them into shared result objects. ProcessT2204 totals insurable amounts from two groups of rows,
 * fills the UserT2204 row and sends the overpayment to Netfile.Line312 or Netfile.L5026.
 * ProcessCppContributions fills the RC381 row: it calls ComputeCppQppEarnings to split earnings
 * into a non-Quebec and a Quebec stream, works out required contributions and Line448, then does
 * the self-employment part for either stream. ProcessT2038 runs the T2038 row through rates and
 * caps, writes Line406, Line412 and Line454, and runs another form processor along the way. All of
 * them read and write Netfile, userTaxResult and userFederalTax, so each method sees whatever
 * earlier steps have left in those fields.
 */
using System;
using System.Data;

namespace ZenleRex.TaxEngine2014
{
    public abstract partial class TaxProcessor : T5013ProcessorBase
    {
        #region "Tax calcualtion"

        /// <summary>
        /// isQuebec picks the rate and cap used for Ei10. When isQuebec is false, the A.FI.M(3711)
        /// amounts are also gathered and added to Ei4. Returns without changing anything when there
        /// is no UserT2204 row at rowId.
        /// </summary>
        private void ProcessT2204(bool isQuebec)
        {
            TaxDataRep.UserT2204Row t2204 = engMgr.DataCache.UserT2204.Rows[rowId] as TaxDataRep.UserT2204Row;
            if (t2204 is null)
            {
                return;
            }
            double amount = GetMultiValue(engMgr.DataCache.T4, A.FI.M(4000));
            if (Zero(amount))
            {
                amount = GetMultiValue(engMgr.DataCache.T4, A.FI.M(4422)) + GetMultiValue(engMgr.DataCache.UserT4F, A.FI.M(3658)) + GetMultiValue(engMgr.DataCache.T4, A.FI.M(1073));
            }
            DataRowCollection rows;
            double insurable = 0.0;
            rows = GetRows(A.FI.M(1068));
            bool isExempt = false;
            // extraInsurable takes a row's A.FI.M(4000) amount only when that amount is nonzero,
            // A.FI.M(4422) is zero, A.FI.M(11809) is nonzero and A.FI.M(14351) is zero. It feeds
            // Line450_2 only.
            double extraInsurable = 0.0;
            double quebecInsurable = 0.0;
            foreach (DataRow row in rows)
            {
                isExempt = IsChecked(row, A.FI.M(6011));
                amount = Convert.ToDouble(row[A.FI.M(4000)]);
                if (Nzero(amount))
                {
                    if (Zero(Convert.ToDouble(row[A.FI.M(4422)])))
                    {
                        if (Nzero(Convert.ToDouble(row[A.FI.M(11809)])))
                        {
                            if (Zero(Convert.ToDouble(row[A.FI.M(14351)])))
                            {
                                extraInsurable += amount;
                            }
                        }
                    }
                }
                // A row with a zero A.FI.M(4000) amount falls back to A.FI.M(4422) plus
                // A.FI.M(1073), the same fallback ComputeCppQppEarnings uses for its pensionable
                // amount.
                if (Zero(amount))
                {
                    amount = Convert.ToDouble(row[A.FI.M(4422)]) + Convert.ToDouble(row[A.FI.M(1073)]);
                }
                // Exempt rows add nothing. After the loop isExempt holds only the last row's flag,
                // and the L5478 choice below reads it.
                if (isExempt)
                {
                    amount = 0.0;
                }
                insurable += amount;
                if (!isQuebec)
                {
                    // An exempt row still adds its A.FI.M(3711) amount when the FS13 value at
                    // A.FI.M(14364) is nonzero.
                    if (!isExempt || (int)GetValue(engMgr.DataCache.FS13, A.FI.M(14364)) != 0)
                    {
                        quebecInsurable += Convert.ToDouble(row[A.FI.M(3711)]);
                    }
                }
            }
            // The cap applies to the total of the first group of rows, not to each row.
            insurable = insurable > GST_HIN_CREDITAMT ? GST_HIN_CREDITAMT : insurable;
            userTaxResult.Line450_1 = insurable;
            // L5478 gets the marker value 1.0 only when the capped total is zero and the last row
            // was exempt. With no rows, isExempt stays false, so L5478 becomes 0.
            if (Zero(insurable) && isExempt != false)
            {
                Netfile.L5478 = 1.0;
            }
            else
            {
                Netfile.L5478 = insurable;
            }
            // Line450_2 is held to the room left under GST_HIN_CREDITAMT. For example, if
            // insurable sits 100 below the cap and the sum here is 300, Line450_2 becomes Sub(cap,
            // insurable), which is 100. At or above the cap it is 0.
            userTaxResult.Line450_2 = GetMultiValue(engMgr.DataCache.UserT4F, A.FI.M(3658)) + GetMultiValue(engMgr.DataCache.T4, A.FI.M(14351)) + extraInsurable;
            if (insurable >= GST_HIN_CREDITAMT)
            {
                userTaxResult.Line450_2 = 0.0;
            }
            else if (GST_HIN_CREDITAMT - insurable < userTaxResult.Line450_2)
            {
                userTaxResult.Line450_2 = Sub(GST_HIN_CREDITAMT, insurable);
            }
            // This second group is added on top of the already capped first total. The sum is only
            // capped again through Ei3.
            rows = GetRows(A.FI.M(5702));
            foreach (DataRow row in rows)
            {
                amount = Convert.ToDouble(row[A.FI.M(3658)]);
                if (Zero(amount))
                {
                    // When A.FI.M(3976) is checked, a zero A.FI.M(3658) amount stays zero instead
                    // of falling back to A.FI.M(4422).
                    if (!IsChecked(row, A.FI.M(3976)))
                    {
                        amount = Convert.ToDouble(row[A.FI.M(4422)]);
                    }
                }
                insurable += amount;
            }
            t2204.Ei1 = insurable;
            TaxDataRep.FS13Row fs13 = engMgr.DataCache.FS13.Rows[rowId] as TaxDataRep.FS13Row;
            t2204.Ei2_1 = fs13.Line1;
            t2204.Ei2 = t2204.Ei2_1 + t2204.Ei2_2;
            t2204.Ei3 = t2204.Ei1 + t2204.Ei2;
            // Ei3 is clamped to GST_HIN_CREDITAMT and then zeroed when it is below
            // GST_CR250_NON_BC. A small total therefore gives Ei3 = 0, and Ei7 becomes Sub(0,
            // GST_CR250_NON_BC).
            t2204.Ei3 = t2204.Ei3 > GST_HIN_CREDITAMT ? GST_HIN_CREDITAMT : t2204.Ei3;
            t2204.Ei3 = t2204.Ei3 < GST_CR250_NON_BC ? 0.0 : t2204.Ei3;
            t2204.Ei4 = GetMultiValue(engMgr.DataCache.T4, A.FI.M(4500)) + GetMultiValue(engMgr.DataCache.UserT4F, A.FI.M(4500));
            t2204.Ei9 = t2204.Ei4;
            // L5028 keeps the premiums read from T4 and UserT4F before quebecInsurable is added.
            // L5027 records the added part, which is 0 when isQuebec is true.
            Netfile.L5028 = t2204.Ei4;
            Netfile.L5027 = 0.0;
            if (!isQuebec)
            {
                Netfile.L5027 = quebecInsurable;
                t2204.Ei4 += quebecInsurable;
                t2204.Ei9 = t2204.Ei4;
            }
            t2204.Ei5 = fs13.Line10;
            t2204.Ei6 = t2204.Ei4 + t2204.Ei5;
            t2204.Ei7 = Sub(t2204.Ei3, GST_CR250_NON_BC);
            t2204.Ei8 = Sub(t2204.Ei6, t2204.Ei7);
            insurable = t2204.Ei1;
            // Ei1 below 2000 gives a zero base for Ei10, so no claim amount is subtracted in Ei11.
            if (insurable < 2000.0)
            {
                insurable = 0.0;
            }
            if (!isQuebec)
            {
                t2204.Ei10 = DolMultiply(insurable, CR_MAX_T778_CLAIM_RATE);
                if (t2204.Ei10 > CR_MAX_T778_CLAIM_AMOUNT)
                {
                    t2204.Ei10 = CR_MAX_T778_CLAIM_AMOUNT;
                }
            }
            else
            {
                t2204.Ei10 = DolMultiply(insurable, CR_MAX_T2201_CLAIM_RATE);
                if (t2204.Ei10 > CR_MAX_T2201_CLAIM_AMOUNT)
                {
                    t2204.Ei10 = CR_MAX_T2201_CLAIM_AMOUNT;
                }
            }
            t2204.Ei11 = Sub(t2204.Ei9, t2204.Ei10);
            // Ei12 is the larger of Ei11 and Ei8.
            t2204.Ei12 = t2204.Ei11 > t2204.Ei8 ? t2204.Ei11 : t2204.Ei8;
            // overpayment starts as the smallest of Ei7, Ei9, Ei10 and Ei4 minus Ei12. For
            // example, with Ei7 = 500, Ei9 = 800, Ei10 = 300 and Ei4 - Ei12 = 200 it is 200.
            insurable = t2204.Ei7 > t2204.Ei9 ? t2204.Ei9 : t2204.Ei7;
            insurable = t2204.Ei10 > insurable ? insurable : t2204.Ei10;
            double remaining = Sub(t2204.Ei4, t2204.Ei12);
            if (insurable > remaining)
            {
                insurable = remaining;
            }
            double overpayment = insurable;
            // Line450 becomes Ei12 limited to Ei9. It is 0 for a bankrupt return or when Ei12 is
            // 1.0 or less.
            if (t2204.Ei12 > 1.0)
            {
                if (!engMgr.IsBankrupt)
                {
                    userTaxResult.Line450 = t2204.Ei12;
                    if (t2204.Ei12 > t2204.Ei9)
                    {
                        userTaxResult.Line450 = t2204.Ei9;
                    }
                }
                else
                {
                    userTaxResult.Line450 = 0.0;
                }
            }
            else
            {
                userTaxResult.Line450 = 0.0;
            }
            // This special case replaces both Line450 and overpayment. For example, with Ei3 =
            // 2500 and Ei6 = 1000, premium = Sub(2000, 1500) = 500. It is limited to Ei4, and
            // overpayment becomes Ei4 - 500.
            if (t2204.Ei1 > 0.0)
            {
                if (t2204.Ei2 > 0.0)
                {
                    if (t2204.Ei3 > 2000.0)
                    {
                        if (t2204.Ei8 < 2000.0)
                        {
                            if (!engMgr.IsBankrupt)
                            {
                                double premium = Sub(2000.0, t2204.Ei3 - t2204.Ei6);
                                if (premium > t2204.Ei4)
                                {
                                    premium = t2204.Ei4;
                                }
                                userTaxResult.Line450 = premium;
                                overpayment = Sub(t2204.Ei4, premium);
                            }
                        }
                    }
                }
            }
            SetValue(A.FI.M(3066), A.FI.M(13122), overpayment);
            // Outside Quebec, a nonzero L5027 sends the overpayment to L5026 instead of Line312.
            // For Quebec, Line312 always gets it and both L5026 and L5027 are cleared.
            if (!isQuebec)
            {
                if (!Zero(Netfile.L5027))
                {
                    Netfile.Line312 = 0.0;
                    Netfile.L5026 = overpayment;
                }
                else
                {
                    Netfile.Line312 = overpayment;
                    Netfile.L5026 = 0.0;
                }
            }
            else
            {
                Netfile.Line312 = overpayment;
                Netfile.L5026 = 0.0;
                Netfile.L5027 = 0.0;
            }
        }

        /// <summary>
        /// Sums capped earnings and pensionable amounts per stream from the A.FI.M(1068) rows,
        /// prorates them by months into L5549 (non-Quebec) and L5548 (Quebec), and then adjusts
        /// them against contribution totals. cppAmount and qppAmount take L5549 and L5548 before
        /// the later marker adjustments, so those adjustments show only in Netfile. The method
        /// reads Netfile.L373 and L399 as they stand when it is called; ProcessCppContributions
        /// sets them only after calling it.
        /// </summary>
        private void ComputeCppQppEarnings(int age, int cppMonths, int qppMonths, out double cppAmount, out double qppAmount)
        {
            double earnings = 0.0;
            double totalEarnings = 0.0;
            bool lastExempt = false;
            double qppPensionable = 0.0;
            double cppPensionable = 0.0;
            double qppEarnings = 0.0;
            double cppEarnings = 0.0;
            Netfile.L5554 = 0.0;
            cppAmount = 0.0;
            qppAmount = 0.0;
            DataRowCollection rows = GetRows(A.FI.M(1068));
            bool hasEarnings = false;
            foreach (DataRow row in rows)
            {
                double qppContribution = Convert.ToDouble(row[A.FI.M(4474)]);
                double cppContribution = Convert.ToDouble(row[A.FI.M(3658)]);
                // A row counts as Quebec only when its province symbol matches A.FI.M(1097) and it
                // has a positive A.FI.M(4474) amount or a zero A.FI.M(3658) amount. So a row with
                // only A.FI.M(3658) contributions stays in the non-Quebec stream.
                bool isQuebecRow = ProvicialSymbol(row[A.FI.M(5166)].ToString()).Equals(A.FI.M(1097)) && (qppContribution > 0.0 || Zero(cppContribution));
                double pensionable = Convert.ToDouble(row[A.FI.M(4422)]);
                pensionable += Convert.ToDouble(row[A.FI.M(1073)]);
                bool isExempt = IsChecked(row, A.FI.M(5994));
                // lastExempt follows only rows with a nonzero pensionable amount. It decides the
                // L5554 marker below.
                if (Nzero(pensionable))
                {
                    lastExempt = isExempt;
                }
                earnings = Convert.ToDouble(row[A.FI.M(5981)]);
                hasEarnings = !hasEarnings && earnings > 1.0;
                // A zero A.FI.M(5981) amount falls back to the pensionable amount unless the row
                // is exempt. Exempt rows always end at zero.
                if (Zero(earnings) && !isExempt)
                {
                    earnings += pensionable;
                }
                if (isExempt)
                {
                    earnings = 0.0;
                }
                // totalEarnings includes a row when it has any contribution or when age is 18 to
                // 70. It is summed before the age gate and the caps that follow.
                if (qppContribution > 0.0 || cppContribution > 0.0 || age >= 18 && age <= 70)
                {
                    totalEarnings += earnings;
                }
                // Under 18, every row is zeroed. Over 70, only non-Quebec rows are zeroed.
                if (age < 18 || !isQuebecRow && age > 70)
                {
                    earnings = 0.0;
                    pensionable = 0.0;
                }
                // Each row is capped at GST_BC_ONE_HIN_SHAREAMT on its own; the stream sums are
                // not capped here.
                if (pensionable > GST_BC_ONE_HIN_SHAREAMT)
                {
                    pensionable = GST_BC_ONE_HIN_SHAREAMT;
                }
                if (earnings > GST_BC_ONE_HIN_SHAREAMT)
                {
                    earnings = GST_BC_ONE_HIN_SHAREAMT;
                }
                if (isQuebecRow)
                {
                    qppPensionable += pensionable;
                }
                else
                {
                    cppPensionable += pensionable;
                }
                if (isQuebecRow)
                {
                    qppEarnings += earnings;
                }
                else
                {
                    cppEarnings += earnings;
                }
            }
            // When L5030 is 5, each stream takes the larger of earnings and pensionable amount,
            // scaled by months/12. For example, 8 months with earnings 30000 and pensionable 32000
            // gives DolMultiply(32000, 8/12d).
            if (Netfile.L5030 == 5)
            {
                Netfile.L5549 = DolMultiply(cppEarnings > cppPensionable ? cppEarnings : cppPensionable, cppMonths / 12d);
                Netfile.L5548 = DolMultiply(qppEarnings > qppPensionable ? qppEarnings : qppPensionable, qppMonths / 12d);
            }
            else
            {
                // Otherwise a part year prorates the GST_BC_ONE_HIN_SHAREAMT cap and a full year
                // takes the earnings, and the result is then limited to the earnings. For example,
                // 6 months gives half the cap, or the earnings if they are lower.
                if (cppMonths < 12.0)
                {
                    Netfile.L5549 = DolMultiply(GST_BC_ONE_HIN_SHAREAMT, cppMonths / 12d);
                }
                else
                {
                    Netfile.L5549 = cppEarnings;
                }
                if (qppMonths < 12.0)
                {
                    Netfile.L5548 = DolMultiply(GST_BC_ONE_HIN_SHAREAMT, qppMonths / 12d);
                }
                else
                {
                    Netfile.L5548 = qppEarnings;
                }
                if (Netfile.L5549 > cppEarnings)
                {
                    Netfile.L5549 = cppEarnings;
                }
                if (Netfile.L5548 > qppEarnings)
                {
                    Netfile.L5548 = qppEarnings;
                }
            }
            Netfile.L5033 = 0.0;
            Netfile.L5034 = 0.0;
            cppAmount = Netfile.L5549;
            qppAmount = Netfile.L5548;
            bool selfEmployed = HasSelfEmploymentN;
            // L5554 gets the marker value 1.0 when no earnings were counted and the last row with
            // a pensionable amount was exempt.
            if (Zero(totalEarnings) && lastExempt != false)
            {
                Netfile.L5554 = 1.0;
            }
            else
            {
                Netfile.L5554 = totalEarnings;
            }
            // Contribution totals are loaded only when L5554 is nonzero. Otherwise L5033 and L5034
            // stay 0 from the reset above.
            if (Nzero(Netfile.L5554))
            {
                Netfile.L5033 = engMgr.GetMultiValue(engMgr.DataCache.T4, A.FI.M(4474));
                Netfile.L5034 = engMgr.GetMultiValue(engMgr.DataCache.T4, A.FI.M(3658));
            }
            if (Netfile.L5554 > GST_BC_ONE_HIN_SHAREAMT)
            {
                Netfile.L5554 = GST_BC_ONE_HIN_SHAREAMT;
            }
            // A self-employed return with L5549 but no deducted contributions gets 0.01 in L5034,
            // so the next check keeps L5549.
            if (Zero(Netfile.L5034))
            {
                if (!Zero(Netfile.L5549))
                {
                    if (selfEmployed)
                    {
                        Netfile.L5034 = 0.01;
                    }
                }
            }
            // L5549 is cleared when L5034 is zero and raised to 1.0 when L5034 is nonzero but
            // L5549 is zero. L5548 follows the same rule against L5033, except that a zero L5548
            // is raised only when hasEarnings is false.
            if (Zero(Netfile.L5034))
            {
                Netfile.L5549 = 0.0;
            }
            else if (Zero(Netfile.L5549))
            {
                Netfile.L5549 = 1.0;
            }
            if (Zero(Netfile.L5033))
            {
                Netfile.L5548 = 0.0;
            }
            else if (Zero(Netfile.L5548) && !hasEarnings)
            {
                Netfile.L5548 = 1.0;
            }
            // When one stream is zero and the other is not, the zero stream gets the value 1.0 if
            // the return is self-employed or has a nonzero L373. When provinceFlag is false, a
            // nonzero L399 also counts.
            if (provinceFlag)
            {
                if (Zero(Netfile.L5548))
                {
                    if (Nzero(Netfile.L5549))
                    {
                        if (selfEmployed || Nzero(Netfile.L373))
                        {
                            Netfile.L5548 = 1.0;
                            return;
                        }
                    }
                }
            }
            if (!provinceFlag)
            {
                if (Zero(Netfile.L5549))
                {
                    if (Nzero(Netfile.L5548))
                    {
                        if (selfEmployed || Nzero(Netfile.L373) || Nzero(Netfile.L399))
                        {
                            Netfile.L5549 = 1.0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Multiplies by 100000, truncates toward zero through an int and divides back. For
        /// example, 0.123456789 becomes 12345.6789, then 12345, then 0.12345, and -0.123456789
        /// becomes -0.12345. Here it is used for the ratio of Line1_6 to Line1_7.
        /// </summary>
        protected double Truncate5Decimal(double value)
        {
            const double M = 100000;
            int s = (int)Math.Truncate(M * value);
            return s / M;
        }

        /// <summary>
        /// Fills the RC381 row at rowId and writes the required-contribution, overpayment and
        /// self-employment results into Netfile, userTaxResult, userFederalTax and userNetIncome.
        /// Line1 lines cover both streams. The Line3 block runs for non-Quebec returns and the
        /// Line4 block for Quebec returns.
        /// </summary>
        private void ProcessCppContributions(bool isQuebec)
        {
            TaxDataRep.RC381Row rc381 = engMgr.DataCache.RC381.Rows[rowId] as TaxDataRep.RC381Row;
            TaxDataRep.FS8Row fs8 = engMgr.DataCache.FS8.Rows[rowId] as TaxDataRep.FS8Row;
            bool isSelfEmployed;
            isSelfEmployed = HasSelfEmployment;
            bool spouseSelfEmployed;
            // For linked returns, the spouse's UserInfo value at A.FI.M(610) is set from this
            // return's HasSelfEmployment before Line122 is taken into account.
            if (engMgr.IsLinkedReturns)
            {
                spouseSelfEmployed = spouseEngMgr.GetString(this.spouseEngMgr.DataCache.UserInfo, A.FI.M(610)).Equals(A.FI.M(647));
                if (isSelfEmployed && !spouseSelfEmployed)
                {
                    spouseEngMgr.SetData(this.spouseEngMgr.DataCache.UserInfo, A.FI.M(610), A.FI.M(647));
                }
                else if (!isSelfEmployed)
                {
                    if (spouseSelfEmployed)
                    {
                        spouseEngMgr.SetData(this.spouseEngMgr.DataCache.UserInfo, A.FI.M(610), A.FI.M(13943));
                    }
                }
            }
            // From here a nonzero Line122 also counts as self-employment, for Line308, Line448 and
            // the self-employed branches.
            isSelfEmployed |= Nzero(userIncome.Line122);
            int age = UserAge();
            bool isDeceased = engMgr.IsDeceased;
            double earnings;

            bool monthsAdjusted = false;
            double exemption = GST_BC_THREE_PLUS_AMT;
            int qppMonths = 12;
            bool otherFlag = false;
            // The starting values of the out variables are always replaced, because GetOASF must
            // assign every out argument.
            int cppMonths = GetOASF(false, isQuebec, out monthsAdjusted, out exemption, out qppMonths, out otherFlag);
            rc381.LineA = 12;
            rc381.LineB = 12;
            // Both month counts stay 12 unless GetOASF returns nonzero months or reports an
            // adjustment. A zero cppMonths with no adjustment ignores qppMonths.
            if (cppMonths != 0 || monthsAdjusted)
            {
                rc381.LineA = cppMonths;
                rc381.LineB = qppMonths;
            }
            // Line1_1 and Line1_2 are the GST_BC_ONE_HIN_SHAREAMT cap prorated by the CPP and QPP
            // months.
            rc381.Line1_1 = DolMultiply(GST_BC_ONE_HIN_SHAREAMT, rc381.LineA / 12d);
            rc381.Line1_2 = DolMultiply(GST_BC_ONE_HIN_SHAREAMT, rc381.LineB / 12d);
            double cppEarnings = 0.0;
            double qppEarnings = 0.0;
            DataRowCollection rows = GetRows(A.FI.M(1068));
            foreach (DataRow row in rows)
            {
                earnings = Convert.ToDouble(row[A.FI.M(5981)]);
                bool isQuebecRow = ProvicialSymbol(row[A.FI.M(5166)].ToString()).Equals(A.FI.M(1097));
                if (Zero(earnings))
                {
                    if (!IsChecked(row, A.FI.M(5994)))
                    {
                        if (UserAge() >= 18)
                        {
                            if (UserAge() <= 70)
                            {
                                earnings = Convert.ToDouble(row[A.FI.M(4422)]);
                                earnings += Convert.ToDouble(row[A.FI.M(1073)]);
                                if (earnings > GST_BC_ONE_HIN_SHAREAMT)
                                {
                                    earnings = GST_BC_ONE_HIN_SHAREAMT;
                                }
                            }
                        }
                    }
                }
                if (IsChecked(row, A.FI.M(5994)))
                {
                    earnings = 0.0;
                }
                if (isQuebecRow)
                {
                    qppEarnings += earnings;
                }
                else
                {
                    cppEarnings += earnings;
                }
            }
            double cppAmount = 0.0;
            double qppAmount = 0.0;
            // This call must come before Line1_3 and Line1_4 are set. It also leaves L5549, L5548,
            // L5033 and L5034 in Netfile, and the L5030 == 5 branch below reads L5549 and L5548.
            ComputeCppQppEarnings(age, rc381.LineA, rc381.LineB, out cppAmount, out qppAmount);
            rc381.Line1_3 = cppAmount;
            rc381.Line1_4 = qppAmount;
            if (qppEarnings > GST_BC_ONE_HIN_SHAREAMT)
            {
                qppEarnings = GST_BC_ONE_HIN_SHAREAMT;
            }
            if (cppEarnings > GST_BC_ONE_HIN_SHAREAMT)
            {
                cppEarnings = GST_BC_ONE_HIN_SHAREAMT;
            }
            rc381.Line1_5 = rc381.Line1_3 + rc381.Line1_4;
            rc381.Line1_6 = rc381.Line1_3;
            rc381.Line1_7 = rc381.Line1_5;
            // The guard keeps Line1_8 at 0 when both streams are empty instead of dividing by
            // zero.
            if (rc381.Line1_7 > 0.0001)
            {
                rc381.Line1_8 = Truncate5Decimal(rc381.Line1_6 / rc381.Line1_7);
            }
            else
            {
                rc381.Line1_8 = 0;
            }
            rc381.Line1_9 = rc381.Line1_1;
            // Line1_8 is the CPP share of total earnings. For example, Line1_3 = 30000 and Line1_4
            // = 10000 give 0.75, so Line1_10 is 0.75 of Line1_1, and Line1_11 and Line1_12 are
            // clamped to it.
            rc381.Line1_10 = DolMultiply(rc381.Line1_9, rc381.Line1_8);
            rc381.Line1_11 = rc381.Line1_1;
            if (rc381.Line1_11 > rc381.Line1_10)
            {
                rc381.Line1_11 = rc381.Line1_10;
            }
            rc381.Line1_12 = rc381.Line1_3;
            if (rc381.Line1_12 > rc381.Line1_11)
            {
                rc381.Line1_12 = rc381.Line1_11;
            }
            // Line1_14 prorates GST_BC_THREE_PLUS_AMT by CPP months. Line1_15 is the CPP share of
            // it. The required CPP contribution Line1_17 is the earnings above that share times
            // 0.0495.
            rc381.Line1_14 = DolMultiply(GST_BC_THREE_PLUS_AMT, rc381.LineA / 12d);
            rc381.Line1_15 = DolMultiply(rc381.Line1_14, rc381.Line1_8);
            rc381.Line1_16 = Sub(rc381.Line1_12, rc381.Line1_15);
            rc381.Line1_17 = DolMultiply(rc381.Line1_16, 0.0495);
            double contributions = engMgr.GetMultiValue(engMgr.DataCache.T4, A.FI.M(3658));
            // This replaces whatever ComputeCppQppEarnings stored in L5034, including its 0.01
            // placeholder, with the T4 total.
            Netfile.L5034 = contributions;
            rc381.Line1_18 = Netfile.L5034;
            rc381.Line1_19 = rc381.Line1_2;
            rc381.Line1_20 = rc381.Line1_11;
            // The QPP side gets the room left after CPP (Line1_21) and an exemption reduced by the
            // CPP share (Line1_25), and its required contribution Line1_27 uses the rate 0.05175.
            rc381.Line1_21 = Sub(rc381.Line1_19, rc381.Line1_20);
            rc381.Line1_22 = rc381.Line1_4;
            if (rc381.Line1_22 > rc381.Line1_21)
            {
                rc381.Line1_22 = rc381.Line1_21;
            }
            rc381.Line1_23 = DolMultiply(GST_BC_THREE_PLUS_AMT, rc381.LineB / 12d);
            rc381.Line1_24 = rc381.Line1_15;
            rc381.Line1_25 = Sub(rc381.Line1_23, rc381.Line1_24);
            rc381.Line1_26 = Sub(rc381.Line1_22, rc381.Line1_25);
            rc381.Line1_27 = DolMultiply(rc381.Line1_26, 0.05175);
            contributions = engMgr.GetMultiValue(engMgr.DataCache.T4, A.FI.M(4474));
            Netfile.L5033 = contributions;
            rc381.Line1_28 = Netfile.L5033;
            rc381.Line1_29 = rc381.Line1_18;
            rc381.Line1_30 = rc381.Line1_28;
            rc381.Line1_31 = rc381.Line1_29 + rc381.Line1_30;
            rc381.Line1_32 = rc381.Line1_17;
            rc381.Line1_33 = rc381.Line1_27;
            rc381.Line1_34 = rc381.Line1_32 + rc381.Line1_33;
            // Line1_35 is the amount deducted minus the amount required, which is the overpayment.
            rc381.Line1_35 = Sub(rc381.Line1_31, rc381.Line1_34);
            // Line308 is limited to the required total only for returns that are not
            // self-employed.
            userFederalTax.Line308 = rc381.Line1_31;
            if (userFederalTax.Line308 > rc381.Line1_34 && !isSelfEmployed)
            {
                userFederalTax.Line308 = rc381.Line1_34;
            }
            // Bankrupt or self-employed returns get no Line448 here. Any result below 0.02 is also
            // dropped.
            if (!engMgr.IsBankrupt && !isSelfEmployed)
            {
                userTaxResult.Line448 = rc381.Line1_35;
            }
            else
            {
                userTaxResult.Line448 = 0;
            }
            if (userTaxResult.Line448 < 0.02)
            {
                userTaxResult.Line448 = 0;
            }
            if (isQuebec)
            {
                SetValue(A.FI.M(13901), A.FI.M(13910), userTaxResult.Line448);
            }
            if (!isQuebec)
            {
                // Self-employment income is the sum of the income lines less the T4 A.FI.M(1073)
                // total. L371 is set only when that T4 total is negative and the income is above
                // 1.0.
                double selfEmploymentIncome = userIncome.Line122 + userIncome.Line135 + userIncome.Line137 + userIncome.Line139 + userIncome.Line141 + userIncome.Line143;
                double adjustment = GetMultiValue(engMgr.DataCache.T4, A.FI.M(1073));
                selfEmploymentIncome -= adjustment;
                Netfile.L371 = 0.0;
                if (adjustment < 0.0 && selfEmploymentIncome > 1.0)
                {
                    Netfile.L371 = selfEmploymentIncome;
                }
                rc381.Line3_1 = DolMultiply(selfEmploymentIncome, rc381.LineA / 12d);
                // Line3_3 comes from UK only when Netfile.L5030 is 5; otherwise it is 0 and TK is
                // called.
                if (Netfile.L5030 == 5)
                {
                    double pensionable = Netfile.L5549 + Netfile.L5548;
                    if (pensionable > GST_BC_ONE_HIN_SHAREAMT)
                    {
                        pensionable = GST_BC_ONE_HIN_SHAREAMT;
                    }
                    pensionable = DolMultiply(pensionable, rc381.LineA / 12d);
                    pensionable = Sub(pensionable, DolMultiply(GST_BC_THREE_PLUS_AMT, rc381.LineA / 12d));
                    double contributionBase = DolMultiply(GetMultiValue(engMgr.DataCache.T4, A.FI.M(3658)), 20.2020202020202);
                    contributionBase += DolMultiply(GetMultiValue(engMgr.DataCache.T4, A.FI.M(4474)), 19.32367149758454);
                    rc381.Line3_3 = UK(rc381.LineA, isDeceased);
                }
                else
                {
                    rc381.Line3_3 = 0.0;
                    TK();
                }
                Netfile.L373 = fs8.L2;
                Netfile.L399 = rc381.Line3_3;
                rc381.Line3_4 = rc381.Line3_1 + fs8.L2 + rc381.Line3_3;
                rc381.Line3_5 = rc381.Line1_18;
                rc381.Line3_6 = rc381.Line3_5;
                rc381.Line3_7 = rc381.Line1_17;
                // Line3_9 is Line3_5 minus (Line3_5 minus Line3_7). For example, deducted 2000 and
                // required 1500 give Line3_8 = 500 and Line3_9 = 1500. Multiplying by 20.202,
                // about 1/0.0495, turns that contribution back into an earnings figure.
                rc381.Line3_8 = Sub(rc381.Line3_6, rc381.Line3_7);
                rc381.Line3_9 = Sub(rc381.Line3_5, rc381.Line3_8);
                rc381.Line3_10 = DolMultiply(rc381.Line3_9, 20.202);
                rc381.Line3_11 = rc381.Line1_28;
                rc381.Line3_12 = rc381.Line3_11;
                rc381.Line3_13 = rc381.Line1_27;
                rc381.Line3_14 = Sub(rc381.Line3_12, rc381.Line3_13);
                rc381.Line3_15 = Sub(rc381.Line3_11, rc381.Line3_14);
                // 19.3237 is about 1/0.05175, the QPP rate used for Line1_27, so Line3_16 is the
                // matching earnings figure for the QPP stream.
                rc381.Line3_16 = DolMultiply(rc381.Line3_15, 19.3237);
                rc381.Line3_17 = rc381.Line3_10 + rc381.Line3_16;
                rc381.Line3_18 = rc381.Line1_1;
                rc381.Line3_19 = rc381.Line1_14;
                rc381.Line3_20 = Sub(rc381.Line3_18, rc381.Line3_19);
                rc381.Line3_21 = rc381.Line3_17;
                // Line3_22 is the prorated room (Line3_20) less the earnings already covered by
                // employee contributions. Line3_23 limits self-employment earnings to it.
                rc381.Line3_22 = Sub(rc381.Line3_20, rc381.Line3_21);
                rc381.Line3_23 = rc381.Line3_4;
                if (rc381.Line3_23 > rc381.Line3_22)
                {
                    rc381.Line3_23 = rc381.Line3_22;
                }
                rc381.Line3_24 = Sub(rc381.Line1_14, rc381.Line1_5);
                rc381.Line3_25 = rc381.Line3_4;
                rc381.Line3_26 = rc381.Line3_20;
                rc381.Line3_27 = Sub(rc381.Line3_25, rc381.Line3_26);
                rc381.Line3_28 = Sub(rc381.Line3_24, rc381.Line3_27);
                rc381.Line3_29 = Sub(rc381.Line3_23, rc381.Line3_28);
                // 0.099 is twice 0.0495, so Line3_30 applies both shares of the rate. Line3_32
                // then subtracts twice the employee overpayment.
                rc381.Line3_30 = DolMultiply(rc381.Line3_29, 0.099);
                rc381.Line3_31 = DolMultiply(rc381.Line1_35, 2);
                rc381.Line3_32 = Sub(rc381.Line3_30, rc381.Line3_31);
                if (!engMgr.IsBankrupt)
                {
                    // A self-employed return that is not bankrupt gets half of (Line3_31 -
                    // Line3_30) in Line448. A positive amount is taken off Line308.
                    if (isSelfEmployed)
                    {
                        userTaxResult.Line448 = DolMultiply(Sub(rc381.Line3_31, rc381.Line3_30), 0.5);
                        if (userTaxResult.Line448 > 0.0)
                        {
                            userFederalTax.Line308 = Sub(userFederalTax.Line308, userTaxResult.Line448);
                        }
                    }
                }
                // Half of Line3_32 goes to both Line222 and Line310, while the full Line3_32 goes
                // to Line421.
                rc381.Line3_33 = DolMultiply(rc381.Line3_32, 0.5);
                userTaxResult.Line421 = rc381.Line3_32;
                userNetIncome.Line222 = rc381.Line3_33;
                userFederalTax.Line310 = rc381.Line3_33;
            }
            else
            {
                double adjustment = GetMultiValue(engMgr.DataCache.T4, A.FI.M(1073));
                // The Quebec branch prorates by LineB, floors Line4_1 at 0, and overwrites fs8.L1
                // and fs8.L2 with the values it uses.
                rc381.Line4_1 = DolMultiply(GetValue(A.FI.M(13925), A.FI.M(12343)) - adjustment, rc381.LineB / 12d);
                if (rc381.Line4_1 < 0.0)
                {
                    rc381.Line4_1 = 0.0;
                }
                rc381.Line4_2 = GetValue(A.FI.M(13934), A.FI.M(7294));
                rc381.Line4_3 = rc381.Line4_1 + rc381.Line4_2;
                fs8.L1 = rc381.Line4_1;
                fs8.L2 = rc381.Line4_2;
                Netfile.L371 = fs8.L1;
                Netfile.L373 = rc381.Line4_2;
                rc381.Line4_4 = rc381.Line1_18;
                rc381.Line4_5 = rc381.Line4_4;
                rc381.Line4_6 = rc381.Line1_17;
                rc381.Line4_7 = Sub(rc381.Line4_5, rc381.Line4_6);
                rc381.Line4_8 = Sub(rc381.Line4_4, rc381.Line4_7);
                rc381.Line4_9 = DolMultiply(rc381.Line4_8, 20.202);
                rc381.Line4_10 = rc381.Line1_28;
                rc381.Line4_11 = rc381.Line4_10;
                rc381.Line4_12 = rc381.Line1_27;
                rc381.Line4_13 = Sub(rc381.Line4_11, rc381.Line4_12);
                rc381.Line4_14 = Sub(rc381.Line4_10, rc381.Line4_13);
                rc381.Line4_15 = DolMultiply(rc381.Line4_14, 19.3237);
                rc381.Line4_16 = rc381.Line4_9 + rc381.Line4_15;
                rc381.Line4_17 = rc381.Line1_2;
                rc381.Line4_18 = rc381.Line1_23;
                rc381.Line4_19 = Sub(rc381.Line4_17, rc381.Line4_18);
                rc381.Line4_20 = rc381.Line4_16;
                rc381.Line4_21 = Sub(rc381.Line4_19, rc381.Line4_20);
                rc381.Line4_22 = rc381.Line4_3;
                if (rc381.Line4_22 > rc381.Line4_21)
                {
                    rc381.Line4_22 = rc381.Line4_21;
                }
                rc381.Line4_23 = Sub(rc381.Line1_23, rc381.Line1_5);
                rc381.Line4_24 = rc381.Line4_3;
                rc381.Line4_25 = rc381.Line4_19;
                rc381.Line4_26 = Sub(rc381.Line4_24, rc381.Line4_25);
                rc381.Line4_27 = Sub(rc381.Line4_23, rc381.Line4_26);
                rc381.Line4_28 = Sub(rc381.Line4_22, rc381.Line4_27);
                // 0.1035 is twice 0.05175. Line4_29 is built the same way as Line3_30 but uses
                // Line1_23 and QPP months.
                rc381.Line4_29 = DolMultiply(rc381.Line4_28, 0.1035);
                rc381.Line4_30 = DolMultiply(rc381.Line1_35, 2);
                rc381.Line4_31 = Sub(rc381.Line4_29, rc381.Line4_30);
                if (!engMgr.IsBankrupt)
                {
                    if (isSelfEmployed)
                    {
                        // For a self-employed Quebec return that is not bankrupt, half of
                        // (Line4_30 - Line4_29) is stored through SetValue at the same keys as
                        // Line448 and taken off Line308.
                        double refund = DolMultiply(Sub(rc381.Line4_30, rc381.Line4_29), 0.5);
                        SetValue(A.FI.M(13901), A.FI.M(13910), refund);
                        userFederalTax.Line308 = Sub(userFederalTax.Line308, refund);
                    }
                }
                rc381.Line4_32 = DolMultiply(rc381.Line4_31, 0.5);
                userNetIncome.Line222 = rc381.Line4_32;
                userFederalTax.Line310 = rc381.Line4_32;
            }
        }

        /// <summary>
        /// Works the T2038 row at rowId into credits LA and LB, a limit from federal tax lines,
        /// Line412, and the J amount written to Line454. Returns without changes when the row is
        /// missing.
        /// </summary>
        private void ProcessT2038()
        {
            double limit;
            TaxDataRep.T2038Row t2038 = engMgr.DataCache.T2038.Rows[rowId] as TaxDataRep.T2038Row;
            if (t2038 is null)
            {
                return;
            }
            // Each rate applies to its own line. LA adds L6725 at full value.
            t2038.L6712_1 = t2038.L6712 * 0.15;
            t2038.L6715_1 = t2038.L6715 * 0.15;
            t2038.L6714_1 = t2038.L6714 * 0.1;
            t2038.L6723_1 = t2038.L6723 * 0.05;
            t2038.LA = t2038.L6712_1 + t2038.L6715_1 + t2038.L6725 + t2038.L6714_1 + t2038.L6723_1;
            t2038.L6717_1 = t2038.L6717 * 0.15;
            // Each of C11 to C14 is capped at 20000. A capped value is added into L6718 only when
            // its paired field is non-null and A11 to A14 is non-empty.
            if (t2038.C11 > 20000.0)
            {
                t2038.C11 = 20000.0;
            }
            if (t2038.C12 > 20000.0)
            {
                t2038.C12 = 20000.0;
            }
            if (t2038.C13 > 20000.0)
            {
                t2038.C13 = 20000.0;
            }
            if (t2038.C14 > 20000.0)
            {
                t2038.C14 = 20000.0;
            }
            t2038.L6718 = 0.0;
            if (!t2038.IsNull(A.FI.M(14375)))
            {
                if (t2038.A11.Length != 0)
                {
                    t2038.L6718 += t2038.C11;
                }
            }
            if (!t2038.IsNull(A.FI.M(14382)))
            {
                if (t2038.A12.Length != 0)
                {
                    t2038.L6718 += t2038.C12;
                }
            }
            if (!t2038.IsNull(A.FI.M(14389)))
            {
                if (t2038.A13.Length != 0)
                {
                    t2038.L6718 += t2038.C13;
                }
            }
            if (!t2038.IsNull(A.FI.M(14396)))
            {
                if (t2038.A14.Length != 0)
                {
                    t2038.L6718 += t2038.C14;
                }
            }
            t2038.L6718_1 = t2038.L6718 * 0.1;
            // L6719_3 is 40000 per unit of L6719_N. For example, N = 2 gives 80000, and 25% of
            // L6719 goes into LB.
            t2038.L6719_3 = t2038.L6719_N * 40000.0;
            t2038.L6719 = t2038.L6719_2 + t2038.L6719_3;
            t2038.L6719_1 = t2038.L6719 * 0.25;
            // L6730 takes the smaller of L6730_4 and L6730_5, added to L6730_3.
            t2038.L6730_6 = t2038.L6730_4;
            if (t2038.L6730_6 > t2038.L6730_5)
            {
                t2038.L6730_6 = t2038.L6730_5;
            }
            t2038.L6730 = t2038.L6730_3 + t2038.L6730_6;
            t2038.LB = t2038.L6717_1 + t2038.L6718_1 + t2038.L6719_1;
            t2038.L_i = t2038.L6726 * 0.15;
            t2038.L_ii = t2038.L6713 * 0.2;
            t2038.L_iiiT = t2038.L_i + t2038.L_ii;
            t2038.L_iii = t2038.L6730 + t2038.L_iiiT;
            // Line406 is increased, not assigned, so it must hold its base amount before this
            // method runs.
            userNetFederalTax.Line406 += t2038.L_iii;
            t2038.Col2 = t2038.LA;
            t2038.Col3 = t2038.LB;
            t2038.Col5 = Sub(t2038.Col1 + t2038.Col2 + t2038.Col3, t2038.Col4);
            TaxDataRep.T2038Row sameRow;
            // sameRow refers to the same row object, so setting sameRow.L_F sets t2038.L_F.
            sameRow = t2038;
            double zero = 0.0;
            t2038.Col7 = zero;
            sameRow.L_F = zero;
            t2038.LSub = Sub(userNetFederalTax.Line406, userNetFederalTax.Line410);
            t2038.L_D = Sub(t2038.LSub, userNetFederalTax.Line414);
            // The limit is Col5 capped by L_D, which is Line406 less Line410 and Line414.
            limit = t2038.Col5;
            if (limit > t2038.L_D)
            {
                limit = t2038.L_D;
            }
            // When the A.FI.M(14403) box is unchecked, L_E always follows the limit. The write
            // happens only if the value differs, with EnableInMemDbNotification set to true and
            // its old setting restored afterwards.
            if (!IsChecked(t2038, A.FI.M(14403)))
            {
                bool notify = engMgr.EnableInMemDbNotification;
                engMgr.EnableInMemDbNotification = true;
                if (!DblEqual(t2038.L_E, limit))
                {
                    t2038.L_E = limit;
                }
                engMgr.EnableInMemDbNotification = notify;
            }
            // A checked L_E is kept unless it exceeds the limit and the engine is not loading.
            if (t2038.L_E > limit && !engMgr.Loading)
            {
                bool notify = engMgr.EnableInMemDbNotification;
                engMgr.EnableInMemDbNotification = true;
                if (!DblEqual(t2038.L_E, limit))
                {
                    t2038.L_E = limit;
                }
                engMgr.EnableInMemDbNotification = notify;
            }
            t2038.Col6 = t2038.L_E;
            userNetFederalTax.Line412 = t2038.L_E;
            // The A.FI.M(4630) form is processed after Line412 is set and before the T691 value is
            // read.
            string result = engMgr.GetProcessor(A.FI.M(4630), 0).ProcessForm();
            limit = GetValue(engMgr.DataCache.T691, A.FI.M(5560));
            // A nonzero T691 A.FI.M(5560) value moves the credit from Col6 to Col7, with a new
            // limit of Col5 capped by L_F.
            if (Nzero(limit))
            {
                t2038.Col6 = 0.0;
                t2038.L_F_T = userNetFederalTax.Line405 + t2038.L_D;
                t2038.L_F = Sub(t2038.L_F_T, GetValue(engMgr.DataCache.T691, A.FI.M(14418)));
                limit = t2038.Col5;
                if (limit > t2038.L_F)
                {
                    limit = t2038.L_F;
                }
                t2038.Col7 = limit;
                userNetFederalTax.Line412 = limit;
            }
            // G is the room left after Col6 and Col7. H is limited to it.
            t2038.G1 = Sub(t2038.Col5, t2038.Col1);
            t2038.G2 = Sub(t2038.Col6 + t2038.Col7, t2038.Col1);
            t2038.G = Sub(t2038.G1, t2038.G2);
            t2038.H = t2038.L6720 + t2038.L6721 + t2038.L6722;
            if (t2038.H > t2038.G)
            {
                t2038.H = t2038.G;
            }
            t2038.I1 = Sub(t2038.Col2, t2038.Col4);
            t2038.I2 = Sub(t2038.Col6 + t2038.Col7, t2038.Col1);
            t2038.I3 = t2038.H;
            t2038.I4 = t2038.I2 + t2038.I3;
            t2038.I5 = t2038.Col3;
            t2038.I6 = Sub(t2038.I4, t2038.I5);
            t2038.I = Sub(t2038.I1, t2038.I6);
            t2038.J1 = t2038.I;
            if (!IsChecked(t2038, A.FI.M(14425)))
            {
                bool notify = engMgr.EnableInMemDbNotification;
                engMgr.EnableInMemDbNotification = true;
                if (!DblEqual(t2038.J2, t2038.I))
                {
                    t2038.J2 = t2038.I;
                }
                engMgr.EnableInMemDbNotification = notify;
            }
            if (t2038.J2 > t2038.I && !engMgr.Loading)
            {
                t2038.J2 = t2038.I;
            }
            // J is 40% of J2. For example, J2 = 1000 gives 400 in Line454.
            t2038.J = t2038.J2 * 0.4;
            userTaxResult.Line454 = t2038.J;
            t2038.Col8 = t2038.H + t2038.J;
            // Col9 is what remains of Col5 after Col6, Col7 and Col8, floored at 0.
            t2038.Col9 = t2038.Col5 - t2038.Col6 - t2038.Col7 - t2038.Col8;
            if (t2038.Col9 < 0.0)
            {
                t2038.Col9 = 0.0;
            }
        }

        #endregion "Tax calcualtion
    }
}
