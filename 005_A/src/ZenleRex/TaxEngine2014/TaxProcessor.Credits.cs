/*
 * Computes the federal credit inputs and the federal tax-payable chain for the return row at index
 * rowId. The methods read and write typed rows in engMgr.DataCache and the cached rows
 * userFederalTax, userIncome, userInfo and userNetIncome. They also run other form processors
 * (T1206, T691, T626, S1A, T2038, provincial tax, tax result) at fixed points, so later lines see
 * the results of those processors. Several writes are bracketed by switching
 * EnableInMemDbNotification on and then restoring its earlier value. The prorate-factor
 * calculation sets the flag that IsNewImmigrant returns, so callers read ProrateFactor before
 * IsNewImmigrant.
 */
using System;
using System.Data;

namespace ZenleRex.TaxEngine2014
{
    /// <summary>
    /// Base class for all other TaxProcessors
    /// </summary>
    public abstract partial class TaxProcessor : T5013ProcessorBase
    {
        /// <summary>
        /// Resets the T1163 values to 0
        /// </summary>
        protected void ClearT1163()
        {
            // T1163P1
            TaxDataRep.T1163P1Row curRow = engMgr.DataCache.T1163P1.Rows[rowId] as TaxDataRep.T1163P1Row;

            // Walks every column of the row's table, so a column added to the schema is reset too.
            // Only Double and Int32 columns are written; columns of any other type keep their
            // values.
            foreach (DataColumn dataCol in curRow.Table.Columns)
            {
                // The type is matched by its full name string, and typeof(double).ToString() gives
                // "System.Double".
                if (dataCol.DataType.ToString().Equals("System.Double"))
                {
                    // The switch has only a default arm, so every double column of page 1 gets the
                    // same zero.
                    switch (dataCol.ColumnName)
                    {
                        default:
                            curRow[dataCol.ColumnName] = 0.0F;
                            break;
                    }
                }
                else if (dataCol.DataType.ToString().Equals("System.Int32"))
                    curRow[dataCol.ColumnName] = 0;
            }

            // T1163P2
            TaxDataRep.T1163P2Row curRow21 = engMgr.DataCache.T1163P2.Rows[rowId] as TaxDataRep.T1163P2Row;

            // Page 2 follows the same rule as page 1: doubles and ints are set to zero and other
            // types are left unchanged.
            foreach (DataColumn dataCol in curRow21.Table.Columns)
            {
                if (dataCol.DataType.ToString().Equals("System.Double"))
                    curRow21[dataCol.ColumnName] = 0.0F;
                else if (dataCol.DataType.ToString().Equals("System.Int32"))
                    curRow21[dataCol.ColumnName] = 0;
            }

            // T1163P3
            TaxDataRep.T1163P3Row curRow31 = engMgr.DataCache.T1163P3.Rows[rowId] as TaxDataRep.T1163P3Row;

            // Page 3 is reset the same way, again for the row at rowId.
            foreach (DataColumn dataCol in curRow31.Table.Columns)
            {
                if (dataCol.DataType.ToString().Equals("System.Double"))
                    curRow31[dataCol.ColumnName] = 0.0F;
                else if (dataCol.DataType.ToString().Equals("System.Int32"))
                    curRow31[dataCol.ColumnName] = 0;
            }

            // T1206
            TaxFormProcessor fi = engMgr.GetProcessor(TaxFormKey.FORMT1206, 0);
            // T1206 is reprocessed only when a processor is registered for its key at index 0, so
            // the form is recomputed after the three pages are cleared.
            if (fi != null)
            {
                string ff = fi.ProcessForm();
            }
        }

        /// <summary>
        /// Computes Alimony Line 343 and Line 343_1 for all provinces
        /// </summary>
        protected virtual void ComputeAlimony()
        {
        }

        /// <summary>
        /// Computes Enery and Minimun Tax - Federal
        /// </summary>
        private void ComputeEneryAndMinimunTaxFederal()
        {
            // The "as" cast yields null when the row at rowId is not of this type, and in that
            // case the method does nothing at all.
            TaxDataRep.UserNetFederalTaxRow curRow = engMgr.DataCache.UserNetFederalTax.Rows[rowId] as TaxDataRep.UserNetFederalTaxRow;
            if (curRow == null)
                return;

            // Call T1206 to do appropriate changes
            ProcessT1206();

            // Line423 copies Line8. Line424_1 adds Line8 to whatever Line424 already holds, so
            // Line424 must be set before this method runs.
            curRow.Line423 = userFederalTax.Line8;
            curRow.Line424_1 = userFederalTax.Line8 + curRow.Line424;
            curRow.Line350 = userFederalTax.Line350;

            double val = 0.0F;

            // The first multiplier applies to Line180 and the second to the part of Line120 above
            // Line180, as returned by Sub. For example, with Line120 at 1000 and Line180 at 400,
            // the first multiplier applies to 400 and the second to the rest.
            curRow.Line425 = DolMultiply(userIncome.Line180, BC_INTEREST_MULTIPLIER1) + DolMultiply((Sub(userIncome.Line120, userIncome.Line180)), BC_INTEREST_MULTIPLIER2);

            // The T691 value becomes the ceiling or the replacement for Line427 below.
            val = GetValue(engMgr.DataCache.T691, T691.Line6205_Federal);
            // The prior notification setting is captured here so that the finally block can
            // restore it even if an assignment throws.
            bool oldval = engMgr.EnableInMemDbNotification;
            engMgr.EnableInMemDbNotification = true;

            try
            {
                // When the user has checked Line427, the entered amount is kept unless it exceeds
                // the T691 value, in which case it is cut down to that value. The cut is skipped
                // while the engine is loading, so a loaded value survives. When Line427 is
                // unchecked, it always takes the T691 value, and it is written only when the two
                // differ.
                if (IsChecked(curRow, UserFederalTax.Line427Check))
                {
                    if (curRow.Line427 > val)
                    {
                        if (!engMgr.Loading)
                            curRow.Line427 = val;
                    }
                }
                else if (!DblEqual(curRow.Line427, val))
                    curRow.Line427 = val;
            }
            finally
            {
                engMgr.EnableInMemDbNotification = oldval;
            }

            // T626 and S1A are processed at this point, after Line427 is final and before Line428
            // sums it.
            ProcessT626();
            ProcessS1A();

            // Line 428 
            val = 0.0F;
            val += curRow.Line350;
            val += curRow.Line423;
            val += curRow.Line425;
            val += curRow.Line426;
            val += curRow.Line427;
            curRow.Line428 = val;

            // Line 429 
            val = curRow.Line424_1 - curRow.Line428;
            // Line429 is Line424_1 minus Line428, floored at zero. For example, 5000 minus 6200
            // gives 0, not -1200.
            curRow.Line429 = val < 0 ? 0 : val;

            // T1223 is updated before Line405 reads Line431 and Line433_2. Line405 is the smaller
            // of those two lines.
            updateT1223();

            // Line 405
            curRow.Line405 = (curRow.Line431 < curRow.Line433_2) ? curRow.Line431 : curRow.Line433_2;

            // Line 406
            curRow.Line406 = Sub(curRow.Line429, curRow.Line405);

            // Line 414
            val = DolMultiply(curRow.Line413, 0.15);
            // Line414 is 15% of Line413, capped at 750. For example, 4000 gives 600, while 6000
            // gives 900, which is capped to 750.
            curRow.Line414 = val > 750 ? 750 : val;

            // The Line410 worksheet runs only when Line409 or Line410 is nonzero. Otherwise
            // Line416 uses Line410 as already stored.
            if (Nzero(userNetFederalTax.Line409) || Nzero(userNetFederalTax.Line410))
                CalculateLine410Worksheet();

            // Process Line 6415
            ProcessT2038();

            // Line 416
            curRow.Line416 = curRow.Line410 + curRow.Line412 + curRow.Line414;

            // In a federal-only pass for any province other than Ontario, both Line406 inputs are
            // cleared before validation.
            if (!provinceFlag)
            {
                if (!ProvSymbol.Equals(FZ.Code.ONTARIO))
                {
                    curRow.Line406_3 = 0D;
                    curRow.Line406_2 = 0D;
                }
            }

            // If Line406_3 is nonzero while Line406_2 is zero, only Line406_3 is cleared. If
            // Line406_3 exceeds Line406_2, both are cleared. Each case reports its own error.
            if (Nzero(curRow.Line406_3) && Zero(curRow.Line406_2))
            {
                curRow.Line406_3 = 0;
                engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.LoggingTaxNotLogInc);
            }
            else if (curRow.Line406_3 > curRow.Line406_2)
            {
                curRow.Line406_3 = curRow.Line406_2 = 0.0F;
                engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.LoggingTaxGTLogInc);
            }

            // Line406_1 is the smaller of the two products. For example, with Line406_3 at 300 and
            // Line406_2 at 6000, the products are 200 and 400, so Line406_1 becomes 200.
            val = DolMultiply(curRow.Line406_3, 0.666667);
            double gg = DolMultiply(curRow.Line406_2, 0.066667);
            curRow.Line406_1 = val < gg ? val : gg;

            // Line #406 - Line #416 - Line #406_1
            val = curRow.Line406 - curRow.Line416 - curRow.Line406_1;

            // T1206 runs again after Line406_1 is set. When Line424 is nonzero, the T1206
            // Line6600_Federal value replaces the Line406 − Line416 − Line406_1 result held in
            // val.
            ProcessT1206();

            if (Nzero(curRow.Line424))
                val = GetValue(engMgr.DataCache.T1206, T1206.Line6600_Federal);

            // T691 is processed before its Line6590_Federal is read. Line417 is written, floored
            // at zero, only when that value is zero; otherwise Line417 keeps its stored value.
            string formResult = engMgr.GetProcessor(TaxFormKey.FORMT691, 0).ProcessForm();

            // Line #417 
            if (Zero(GetValue(engMgr.DataCache.T691, T691.Line6590_Federal)))
                curRow.Line417 = val < 0 ? 0 : val;

            // Line418_3 comes from the UserT5006 multi-value only when provinceFlag is set, and it
            // is forced to zero otherwise.
            if (provinceFlag)
            {
                curRow.Line418_3 = GetMultiValue(engMgr.DataCache.UserT5006, T1170.Line6422);
            }
            else
            {
                curRow.Line418_3 = 0.0F;
            }

            // Line #418
            curRow.Line418 = curRow.Line418_1 + curRow.Line418_2 + curRow.Line418_3 + GetMultiValue(engMgr.DataCache.UserT5006, T1170.Line6416);

            // Line #420
            curRow.Line420 = curRow.Line415 + curRow.Line417 + curRow.Line418 + GetValue(engMgr.DataCache.RC310, RC310.Line3127);

            // Line420 is copied into userTaxResult before provincial tax and the tax result are
            // processed, and those two run last.
            userTaxResult.Line420 = curRow.Line420;
            ProcessProvincialTax();
            ProcessTaxResult();
        }

        /// <summary>
        /// Maximum spouse amount, prorated for new immigrants
        /// </summary>
        private double ProratedSpouseMaxAmount
        {
            get
            {
                // A bankrupt return gets the full LI_BC amount without proration.
                if (engMgr.IsBankrupt)
                    return LI_BC;

                // ProrateFactor is read before IsNewImmigrant because the factor calculation is
                // what sets the flag that IsNewImmigrant returns.
                double factor = ProrateFactor;
                return DolMultiply(LI_BC, IsNewImmigrant ? factor : 1);
            }
        }

        /// <summary>
        /// Method to calculate the Spouse Amount for Federal Tax
        /// </summary>
        private void CalculateSpouseAmount()
        {
            // FS5 holds the spouse-amount worksheet lines for the row at rowId.
            TaxDataRep.FS5Row curRow = engMgr.DataCache.FS5.Rows[rowId] as TaxDataRep.FS5Row;
            // ClaimSpouseAmount starts true, and every path that zeroes Line303 below also sets it
            // to false.
            ClaimSpouseAmount = true;
            bool isbankrupt = engMgr.IsBankrupt;
            double prorateFactor = 1;
            double prorateFactorBR = 1;

            // If the user is bankrupt get new factor
            if (isbankrupt)
                prorateFactorBR = ProrateBankRuptFactor;
            else
                prorateFactor = ProrateFactor;

            // L303L1 always starts from LI_BC, whether or not a spouse amount is claimed.
            curRow.L303L1 = LI_BC;
            // A spouse amount is computed only for a married filer who is not claiming an eligible
            // dependant.
            if (IsMaried && !CanClainEligibleDependant)
            {
                // With L5109 unchecked, L5109 gets GST_BC_ONE_TB when the linked spouse return has
                // Sch12EffortCheck set or when Schedule 2 L376_MonthsOut is nonzero, and 0
                // otherwise.
                if (!IsChecked(curRow, FS5.L5109Check))
                {
                    if (engMgr.IsLinkedReturns && IsChecked(spouseEngMgr.DataCache.UserFedWorkSheet, UserFedWorkSheet.Sch12EffortCheck))
                        curRow.L5109 = GST_BC_ONE_TB;
                    else if (!Zero(engMgr.GetValue(engMgr.DataCache.UserSchedule2, UserSchedule2.L376_MonthsOut)))
                        curRow.L5109 = GST_BC_ONE_TB;
                    else
                        curRow.L5109 = 0;
                }
                else if (!DblEqual(curRow.L5109, GST_BC_ONE_TB))
                {
                    // With L5109 checked, any value other than GST_BC_ONE_TB is reset to 0. This
                    // leaves only those two values possible.
                    if (!DblEqual(curRow.L5109, 0))
                        curRow.L5109 = 0;
                }

                // L303L3 is (L5109 + L303L1), scaled by the prorate factor only for an immigrant.
                curRow.L303L3 = DolMultiply(curRow.L5109 + curRow.L303L1, IsNewImmigrant ? prorateFactor : 1);

                // For an immigrant, L5267 is taken off the spouse's net income before that income
                // reduces the amount.
                userFederalTax.Line303_4 = Sub(userInfo.SpouceNetIncome, IsNewImmigrant ? userIncome.L5267 : 0);

                // Line303 is L303L3 less the spouse income from Line303_4, and the bankruptcy
                // factor is then applied to the result.
                userFederalTax.Line303 = Sub(curRow.L303L3, userFederalTax.Line303_4);

                // if the return is for bankruptcy then proprate
                userFederalTax.Line303 = DolMultiply(userFederalTax.Line303, isbankrupt ? prorateFactorBR : 1);

                // On linked returns where MyIncMoreSpInc is false, the claim is dropped unless the
                // spouse return has Line303Check set.
                if (engMgr.IsLinkedReturns && !MyIncMoreSpInc)
                {
                    if (!IsChecked(spouseEngMgr.DataCache.UserFederalTax, UserFederalTax.Line303Check))
                    {
                        ClaimSpouseAmount = false;
                        userFederalTax.Line303 = 0;
                    }
                }

                // This return's own Line303Check clears the claim in all cases, even after the
                // linked-return test above has passed.
                if (IsChecked(userFederalTax, UserFederalTax.Line303Check))
                {
                    ClaimSpouseAmount = false;
                    userFederalTax.Line303 = 0;
                }
            }
            else
            {
                // A filer who is unmarried or claiming an eligible dependant gets no spouse
                // amount.
                ClaimSpouseAmount = false;
                userFederalTax.Line303 = 0;
            }
        }

        /// <summary>
        /// Indicates if there is a child under 6 living with the user
        /// </summary>
        protected bool HasChildrens 
        {
            get {
                // Returns true at the first qualifying dependant. A dependant qualifies with an
                // eight-character dob whose first four characters give a year fewer than six
                // before TAX_YEAR, and an empty or null addr. Dob values of any other length are
                // ignored. If TAX_YEAR is Y, year Y-5 qualifies and year Y-6 does not.
                foreach (DataRow row in engMgr.DataCache.Dependant.Rows)
                {
                    TaxDataRep.DependantRow dependantrow = (TaxDataRep.DependantRow)row;
                    if (!dependantrow.IsdobNull())
                    {
                        switch (dependantrow.dob.Length)
                        {
                            case 8:
                                // Convert.ToInt32 throws a FormatException when the first four
                                // characters are not digits.
                                int year = Convert.ToInt32(dependantrow.dob.Substring(0, 4));
                                if (TaxEngineManager.TAX_YEAR - year < 6)
                                {
                                    if (dependantrow.IsaddrNull() || dependantrow.addr.Length == 0)
                                        return true;
                                }
                                break;
                        }
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Counts the dependants aged 18 or less
        /// </summary>
        protected virtual int DependantLTE18Count
        {
            get {
                double line236a = GetValue(engMgr.DataCache.UserNetIncome, UserNetIncome.Line236a);
                double line29a = GetValue(engMgr.DataCache.UserInfo, UserInfo.L29a);
                // The count is computed only for an unmarried filer, or for linked returns where
                // Line236a exceeds L29a. Every other case returns -1, which callers can tell apart
                // from a real count of zero.
                if (!IsMaried || (engMgr.IsLinkedReturns && line236a > line29a))
                {
                    int cnt = 0;
                    string userFName = GetString("UI", UserInfo.fname);
                    string userLName = GetString("UI", UserInfo.lname);

                    foreach (DataRow row in engMgr.DataCache.Dependant.Rows)
                    {
                        TaxDataRep.DependantRow dependantrow = (TaxDataRep.DependantRow)row;
                        if (!dependantrow.IsdobNull() && dependantrow.dob.Length == 8)
                        {
                            int year = Convert.ToInt32(dependantrow.dob.Substring(0, 4));
                            // The test uses <= 18, so a birth year 18 before TAX_YEAR still
                            // counts.
                            if (TaxEngineManager.TAX_YEAR - year <= 18)
                            {
                                // A dependant is counted when either of its names is null or does
                                // not match the user's name. Only a dependant whose first and last
                                // names both match the user's is left out.
                                if (dependantrow.IsfnameNull() || dependantrow.IslnameNull() || !dependantrow.fname.Equals(userFName) || !dependantrow.lname.Equals(userLName))
                                    cnt++;
                            }
                        }
                    }

                    return cnt;
                }

                return -1;
            }
        }

        /// <summary>
        /// Counts the children under 18 for Line 366
        /// </summary>
        protected virtual int Line366Count
        {
            get {
                TaxDataRep.FS5Row curRow = engMgr.DataCache.FS5.Rows[rowId] as TaxDataRep.FS5Row;
                double myNetIncome = userNetIncome.Line236;
                double spNetIncome = userInfo.SpouceNetIncome;
                // The count is computed unless the returns are linked and this filer's net income
                // does not exceed the spouse's; in that case it returns -1.
                if (!engMgr.IsLinkedReturns || (engMgr.IsLinkedReturns && myNetIncome > spNetIncome))
                {
                    int cnt = 0;

                    foreach (DataRow row in engMgr.DataCache.Dependant.Rows)
                    {
                        TaxDataRep.DependantRow dependantrow = (TaxDataRep.DependantRow)row;
                        if (!dependantrow.IsdobNull())
                        {
                            if (dependantrow.dob.Length == 8)
                            {
                                int year = Convert.ToInt32(dependantrow.dob.Substring(0, 4));
                                bool dependantCannotClaim = false;

                                // When L5110 is nonzero, the dependant whose first name equals
                                // L305FN is marked so that it is counted here even if infirm.
                                if (Nzero(curRow.L5110) && !curRow.IsL305FNNull())
                                {
                                    if (!dependantrow.IsfnameNull())
                                    {
                                        if (dependantrow.fname.Equals(curRow.L305FN))
                                            dependantCannotClaim = true;
                                    }
                                }

                                if (TaxEngineManager.TAX_YEAR - year < 18)
                                {
                                    // Dependants under 18 are counted when non-infirm (infirm null
                                    // or not YES/TRUE) or marked above. The relat field must then
                                    // be null or satisfy QT, and addr must be empty. An infirm
                                    // child named in L305FN while L5110 is nonzero is therefore
                                    // counted here and not in Line352Count.
                                    if (dependantCannotClaim || dependantrow.IsinfirmNull() || !(dependantrow.infirm.Equals(FZ.Value.YES) || dependantrow.infirm.Equals(FZ.Value.TRUE)))
                                    {
                                        if (dependantrow.IsrelatNull() || (QT(dependantrow.relat)))
                                        {
                                            if (dependantrow.IsaddrNull() || dependantrow.addr.Length == 0)
                                                cnt++;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    return cnt;
                }

                return -1;
            }
        }

        /// <summary>
        /// Counts the infirm children under 18 for Line 352
        /// </summary>
        protected virtual int Line352Count
        {
            get {
                TaxDataRep.FS5Row curRow = engMgr.DataCache.FS5.Rows[rowId] as TaxDataRep.FS5Row;
                double myNetIncome = userNetIncome.Line236;
                double spNetIncome = userInfo.SpouceNetIncome;
                // Uses the same linked-return income test as Line366Count, with -1 meaning not
                // computed.
                if (!engMgr.IsLinkedReturns || (engMgr.IsLinkedReturns && myNetIncome > spNetIncome))
                {
                    int cnt = 0;

                    foreach (DataRow row in engMgr.DataCache.Dependant.Rows)
                    {
                        TaxDataRep.DependantRow dependantrow = (TaxDataRep.DependantRow)row;
                        if (!dependantrow.IsdobNull())
                        {
                            if (dependantrow.dob.Length == 8)
                            {
                                int year = Convert.ToInt32(dependantrow.dob.Substring(0, 4));
                                if (TaxEngineManager.TAX_YEAR - year < 18)
                                {
                                    if (!dependantrow.IsinfirmNull())
                                    {
                                        // Only infirm dependants (YES or TRUE) under 18, with null
                                        // or QT-passing relat and empty addr, reach the exclusion
                                        // check.
                                        if (dependantrow.infirm.Equals(FZ.Value.YES) || dependantrow.infirm.Equals(FZ.Value.TRUE))
                                        {
                                            if (dependantrow.IsrelatNull() || (QT(dependantrow.relat)))
                                            {
                                                if (dependantrow.IsaddrNull() || dependantrow.addr.Length == 0)
                                                {
                                                    bool dependantCannotClaim = false;

                                                    // The dependant named in L305FN while L5110 is
                                                    // nonzero is skipped here, because Line366Count
                                                    // counts that dependant instead.
                                                    if (Nzero(curRow.L5110))
                                                    {
                                                        if (!curRow.IsL305FNNull() && !dependantrow.IsfnameNull())
                                                        {
                                                            if (dependantrow.fname.Equals(curRow.L305FN))
                                                                dependantCannotClaim = true;
                                                        }
                                                    }

                                                    if(!dependantCannotClaim)
                                                        cnt++;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    return cnt;
                }

                return -1;
            }
        }

        /// <summary>
        /// Method which computes per child fitness amount and updates fitness500 limit amount
        /// </summary>
        private void ComputeFitness()
        {
            // Initializes to 0 by default
            Fitness500LimitAmount = 0;

            // When the user has checked Line365, the entered amount is kept but capped at 22000.
            // Fitness500LimitAmount then stays at the zero set above.
            if (IsChecked(userFederalTax, UserFederalTax.Line365Check))
            {
                if (userFederalTax.Line365 > 22000)
                    userFederalTax.Line365 = 22000;

                // The info message is sent only when Line365 is the column being edited. Clearing
                // ProcessingColName keeps it from repeating on the next pass.
                if (ProcessingColName.Equals(UserFederalTax.Line365))
                {
                    engMgr.ReportError1(TaxEngineSeverity.INFO, MSGID.FitnessArtMaxClaimed, MessagingConstants.MessageSpouseInfoRecommended);
                    ProcessingColName = string.Empty;
                }

                return;
            }            

            bool isApplicable;

            // On linked returns of a married filer, the amount applies only when this filer's net
            // income exceeds the spouse's; in every other case it applies.
            if (IsMaried && engMgr.IsLinkedReturns)
                isApplicable = engMgr.IsLinkedReturns ? (userNetIncome.Line236 > userInfo.SpouceNetIncome) : false;
            else
                isApplicable = true;

            // Processing Children born in the year (aged 0 - 18 years, <= 18)
            double FitnessChildN = 0;
            foreach (DataRow row in engMgr.DataCache.Dependant.Rows)
            {
                TaxDataRep.DependantRow dependantrow = (TaxDataRep.DependantRow)row;
                if (!dependantrow.IsdobNull())
                {
                    if (dependantrow.dob.Length == 8)
                    {
                        int year = Convert.ToInt32(dependantrow.dob.Substring(0, 4));
                        // Only the value YES marks a dependant as infirm here. An infirm dependant
                        // older than 18 adds nothing, since it does not fall through to the age-16
                        // branch.
                        if (!dependantrow.IsinfirmNull() && dependantrow.infirm.Equals(FZ.Value.YES))
                        {
                            if (TaxEngineManager.TAX_YEAR - year <= 18)
                            {
                                if (!dependantrow.IsFitnNull())
                                {
                                    // For an infirm child, Fitn is capped at 1000 and gets 500
                                    // added when it is at least 100. The limit amount is capped at
                                    // 500 and gets the same 500. For example, Fitn 1200 adds 1500
                                    // to FitnessChildN and 1000 to Fitness500LimitAmount.
                                    if (dependantrow.Fitn <= 1000)
                                        FitnessChildN += dependantrow.Fitn;
                                    else
                                        FitnessChildN += 1000;

                                    if (dependantrow.Fitn >= 100)
                                        FitnessChildN += 500;

                                    if (dependantrow.Fitn <= 500)
                                        Fitness500LimitAmount += dependantrow.Fitn;
                                    else
                                        Fitness500LimitAmount += 500;

                                    if (dependantrow.Fitn >= 100)
                                        Fitness500LimitAmount += 500;
                                }
                            }
                        }
                        else if (TaxEngineManager.TAX_YEAR - year <= 16)
                        {
                            // For a non-infirm child aged 16 or under, only the caps apply, with
                            // no 500 addition. For example, Fitn 300 adds 300 to both totals.
                            if (!dependantrow.IsFitnNull())
                            {
                                if (dependantrow.Fitn <= 1000)
                                    FitnessChildN += dependantrow.Fitn;
                                else
                                    FitnessChildN += 1000;

                                if (dependantrow.Fitn <= 500)
                                    Fitness500LimitAmount += dependantrow.Fitn;
                                else
                                    Fitness500LimitAmount += 500;
                            }
                        }
                    }
                }
            }

            // The old notification setting is restored after the single Line365 write below.
            bool KeepThisValue = engMgr.EnableInMemDbNotification;
            engMgr.EnableInMemDbNotification = true;

            // The computed total is written only when it differs from the stored value. When not
            // applicable, Line365 is cleared to zero instead.
            if (isApplicable)
            {
                if (!DblEqual(userFederalTax.Line365, FitnessChildN))
                    userFederalTax.Line365 = FitnessChildN;
            }
            else if (!DblEqual(userFederalTax.Line365, 0.0F))
                userFederalTax.Line365 = 0.0F;

            engMgr.EnableInMemDbNotification = KeepThisValue;
        }

        /// <summary>
        /// Method which computes per child arts amount
        /// </summary>
        private void ComputeArt()
        {
            // When Line370 is checked, or while the engine is loading, the stored Line370 is kept,
            // capped at 22000, and nothing is recalculated.
            if (IsChecked(userFederalTax, UserFederalTax.Line370Check) || engMgr.Loading)
            {
                if (userFederalTax.Line370 > 22000)
                    userFederalTax.Line370 = 22000;
                
                if (ProcessingColName.Equals(UserFederalTax.Line370))
                {
                    engMgr.ReportError1(TaxEngineSeverity.INFO, MSGID.FitnessArtMaxClaimed, MessagingConstants.MessageSpouseInfoRecommended);
                    ProcessingColName = string.Empty;
                }

                return;
            }

            // Same applicability as fitness: an unmarried filer, unlinked returns, or net income
            // above the spouse's.
            bool isApplicable = !IsMaried || !engMgr.IsLinkedReturns ||
                    (engMgr.IsLinkedReturns && userNetIncome.Line236 > userInfo.SpouceNetIncome);

            // Processing Children born in the year (aged 0 - 18 years, < 18)
            double ArtChildN = 0;
            foreach (DataRow row in engMgr.DataCache.Dependant.Rows)
            {
                TaxDataRep.DependantRow dependantrow = (TaxDataRep.DependantRow)row;
                if (!dependantrow.IsdobNull())
                {
                    if (dependantrow.dob.Length == 8)
                    {
                        int year = Convert.ToInt32(dependantrow.dob.Substring(0, 4));
                        // As in ComputeFitness, only YES marks infirmity, but here an infirm child
                        // must be under 18, not 18 or under.
                        if (!dependantrow.IsinfirmNull() && dependantrow.infirm.Equals(FZ.Value.YES))
                        {
                            if (TaxEngineManager.TAX_YEAR - year < 18)
                            {
                                if (!dependantrow.IsArtNull())
                                {
                                    // For an infirm child, Art is capped at 500 plus 500 more when
                                    // Art is at least 100. For example, Art 700 adds 1000 and Art
                                    // 80 adds 80.
                                    if (dependantrow.Art <= 500)
                                        ArtChildN += dependantrow.Art;
                                    else
                                        ArtChildN += 500;

                                    if (dependantrow.Art >= 100)
                                        ArtChildN += 500;
                                }
                            }
                        }
                        else if (TaxEngineManager.TAX_YEAR - year <= 16)
                        {
                            // For a non-infirm child aged 16 or under, Art is capped at 500 per
                            // child with no addition.
                            if (!dependantrow.IsArtNull())
                            {
                                if (dependantrow.Art <= 500)
                                    ArtChildN += dependantrow.Art;
                                else
                                    ArtChildN += 500;
                            }
                        }
                    }
                }
            }

            // Notification is forced on for the Line370 write and then put back to its captured
            // value.
            bool KeepThisValue = engMgr.EnableInMemDbNotification;
            engMgr.EnableInMemDbNotification = true;

            if (isApplicable)
            {
                if (!DblEqual(userFederalTax.Line370, ArtChildN))
                    userFederalTax.Line370 = ArtChildN;
            }
            else if (!DblEqual(userFederalTax.Line370, 0.0F))
                userFederalTax.Line370 = 0.0F;
            
            engMgr.EnableInMemDbNotification = KeepThisValue;
        }

        /// <summary>
        /// Method to process the tuition amounts transferred from dependants
        /// </summary>
        /// <param name="factor">Factor applied to the transferred amounts</param>
        private void ProcessTuitionTransferAmount(double factor)
        {
            bool claimIt = true;
            bool haveLine115 = false;
            bool haveLine114 = false;

            double line314RetVal = 0;
            double line315RetVal = 0;

            foreach (DataRow row in engMgr.DataCache.Dependant.Rows)
            {
                TaxDataRep.DependantRow dependantrow = (TaxDataRep.DependantRow)row;

                // A missing claim flag counts as claimed. Only the exact string "F" turns the
                // transfer off for that dependant.
                haveLine115 = dependantrow.IsTuiTr_pClNull() ? true : dependantrow.TuiTr_pCl.Equals("F") ? false : true;
                haveLine114 = dependantrow.IsTuiTrClNull() ? true : dependantrow.TuiTrCl.Equals("F") ? false : true;

                if (haveLine114)
                {
                    if (!dependantrow.IsTuiTrNull())
                    {
                        // Each dependant's TuiTr is capped at GST_BC_ONE_MIN_IN before being
                        // summed, so the cap applies per dependant and not to the total.
                        if (dependantrow.TuiTr <= GST_BC_ONE_MIN_IN)
                            line314RetVal += dependantrow.TuiTr;
                        else
                            line314RetVal += GST_BC_ONE_MIN_IN;
                    }
                }

                if (haveLine115)
                {
                    if (!dependantrow.IsTuiTr_pNull())
                    {
                        // TuiTr_p is likewise capped at Line5860Max per dependant before it is
                        // added to the total.
                        if (dependantrow.TuiTr_p <= Line5860Max)
                            line315RetVal += dependantrow.TuiTr_p;
                        else
                            line315RetVal += Line5860Max;
                    }
                }
            }

            bool KeepThisValue = engMgr.EnableInMemDbNotification;
            engMgr.EnableInMemDbNotification = true;

            if (claimIt)
            {
                // Line324 holds the unscaled sum, and Line324_1 holds the same sum multiplied by
                // factor.
                userFederalTax.Line324 = line314RetVal;
                userFederalTax.Line324_1 = DolMultiply(line314RetVal, factor);
            }
            else
            {
                userFederalTax.Line324 = 0;
                userFederalTax.Line324_1 = 0;
            }

            if (claimIt)
            {
                // Line5860 and P428.L5860_1 both receive the TuiTr_p sum scaled by the same
                // factor.
                Line5860 = DolMultiply(line315RetVal, factor);
                P428.L5860_1 = DolMultiply(line315RetVal, factor);
            }
            else
            {
                Line5860 = 0;
                P428.L5860_1 = 0;
            }

            engMgr.EnableInMemDbNotification = KeepThisValue;
        }

        /// <summary>
        /// Calculates the New Immigrant Prorated Factor
        /// </summary>
        /// <param name="bankRuptPrepLineInfo"></param>
        /// <returns></returns>
        private float CalculateAndCachedProrateFactor(bool bankRuptPrepLineInfo)
        {
            try
            {
                string entryDate = string.Empty, departDate = string.Empty;
                bool forcelive90p = false;
                DateTime dtBeg = new DateTime(TaxEngineManager.TAX_YEAR, 1, 1);
                // The immigrant flag is reset on each call, so it reflects only the inputs of the
                // current calculation.
                YI = false;

                // Entry and departure dates are read only for the regular factor. The bankruptcy
                // variant leaves both strings empty.
                if (!bankRuptPrepLineInfo)
                {
                    if (!userInfo.IsEntryDateNull())
                    {
                        entryDate = GetString(userInfo, UserInfo.EntryDateE);

                        // The entry date is read as MMDD. A non-numeric or impossible date makes
                        // Convert or DateTime throw, and the catch then returns 1.
                        if (entryDate.Length >= 4)
                        {
                            int beginMonth = 1, beginDate = 1;
                            beginMonth = Convert.ToInt32(entryDate.Substring(0, 2));
                            beginDate = Convert.ToInt32(entryDate.Substring(2, 2));

                            dtBeg = new DateTime(TaxEngineManager.TAX_YEAR, beginMonth, beginDate);

                            // Inits old inc
                            double ind = userIncome.L5292;// In CAN
                            // The in-Canada and outside-Canada incomes are copied into their N
                            // fields before the share is computed.
                            userIncome.L5292N = ind;
                            double indCAN = ind;

                            // Inits old lic
                            ind = userIncome.L5293;// Out CAN
                            userIncome.L5293N = ind;
                            double indUSILC = ind;

                            double percent = 100.0F;

                            // The percent is the in-Canada share of the two incomes, and it stays
                            // at 100 when the outside income is zero. For example, 9000 and 1000
                            // give 90, which forces no proration, while 8000 and 2000 give 80 and
                            // set the immigrant flag.
                            if (Nzero(indUSILC))
                            {
                                percent = (indCAN * 100.0F) / (indCAN + indUSILC);
                            }

                            if (percent >= 90)
                            {
                                forcelive90p = true;
                                Netfile.RL90P = FZ.Value.YES;
                            }
                            else
                            {
                                YI = true;
                            }

                            // The N copies whose integer part is zero are replaced by 1, so a
                            // value of 0.5 also becomes 1. The percent was already computed from
                            // the raw values.
                            if ((int)userIncome.L5292N == 0)
                                userIncome.L5292N = 1;
                            if ((int)userIncome.L5293N == 0)
                                userIncome.L5293N = 1;

                            // Inits old inc spouse
                            if (IsMaried)
                            {
                                // For a married filer, the spouse income fields are copied in the
                                // same way with the same zero-to-one rule. For anyone else, the
                                // copies are zeroed.
                                userIncome.L5263N = userIncome.L5263;
                                userIncome.L5267N = userIncome.L5267;
                                if ((int)userIncome.L5263N == 0)
                                    userIncome.L5263N = 1;
                                if ((int)userIncome.L5267N == 0)
                                    userIncome.L5267N = 1;
                            }
                            else
                            {
                                userIncome.L5263N = 0;
                                userIncome.L5267N = 0;
                            }
						}
                        else
                        {
                            // An entry date shorter than four characters clears all four income
                            // inputs and their copies, just as a null entry date does.
                            userIncome.L5292N = userIncome.L5292 = 0.0F;
                            userIncome.L5293N = userIncome.L5293 = 0.0F;

                            userIncome.L5263N = userIncome.L5263 = 0.0F;
                            userIncome.L5267N = userIncome.L5267 = 0.0F;
                        }
                    }
                    else
                    {
                        userIncome.L5292N = userIncome.L5292 = 0.0F;
                        userIncome.L5293N = userIncome.L5293 = 0.0F;

                        userIncome.L5263N = userIncome.L5263 = 0.0F;
                        userIncome.L5267N = userIncome.L5267 = 0.0F;
                    }

                    if (!userInfo.IsDepartureDateNull())
                    {
                        departDate = GetString(userInfo, UserInfo.DepartureDateD);
                    }
                }

                // If regular filing & not left the country then don't apply factor
                if (((entryDate.Length == 0) || forcelive90p == true) && (departDate.Length == 0) && !engMgr.IsBankrupt)
                    return 1.0F;

                string pl7R2 = GetString(userInfo, UserInfo.PreBankruptDate);

                // A departure with no entry date and no pre-bankruptcy date marks the filer for
                // proration.
                if ((departDate.Length > 0) && (entryDate.Length == 0) && (pl7R2.Length == 0))
                {
                    YI = true;
                }

                // When DI is positive and VI, NI and OI equal the current entry, departure and
                // pre-bankruptcy strings, the DI from the previous calculation is returned without
                // recomputing.
                if (DI > 0.0F)
                {
                    if (VI.Equals(entryDate))
                    {
                        if (NI.Equals(departDate))
                        {
                            if (OI.Equals(pl7R2))
                            {
                                return (float)DI;
                            }
                        }
                    }
                }

                VI = entryDate;

                // The period ends on December 31 unless a departure date (MMDD) is present.
                DateTime dtEnd = new DateTime(TaxEngineManager.TAX_YEAR, 12, 31);
                if (departDate.Length > 0)
                {
                    int endMonth = 12, endDate = 31;
                    endMonth = Convert.ToInt32(departDate.Substring(0, 2));
                    endDate = Convert.ToInt32(departDate.Substring(2, 2));
                    dtEnd = new DateTime(TaxEngineManager.TAX_YEAR, endMonth, endDate);
                }

                DateTime bankdt = new DateTime(TaxEngineManager.TAX_YEAR, 12, 31);
                if (engMgr.IsBankrupt)
                    bankdt = engMgr.PreBankruptDate;

                TimeSpan diff = dtEnd.Subtract(dtBeg);
                // The pre-bankruptcy date replaces the end only when it falls strictly between the
                // start and the end.
                if (bankdt < dtEnd)
                {
                    if (bankdt > dtBeg)
                        diff = bankdt.Subtract(dtBeg);
                }

                float ln = TaxFormProcessor.NumberOfDaysInYear;

                // Adding 1 counts both end days. For example, an entry of 0701 with no departure
                // spans 183 days plus 1, which is 184/365, about 0.504, when NumberOfDaysInYear is
                // 365.
                float ratio = (float)((double)(diff.Days + 1) / (double)ln);
                // A ratio outside 0 to 1, such as one from a departure before the entry, falls
                // back to 1.
                if (ratio < 0.0 || ratio > 1.0)
                    ratio = 1;
                // The ratio and the strings it came from are stored for the comparison at the
                // start of the next call.
                DI = ratio;
                NI = departDate;
                OI = pl7R2;

                // The departure-only case is checked again here, on the path that computes a fresh
                // ratio.
                if (NI.Length > 0)
                {
                    if (entryDate.Length == 0)
                    {
                        if (OI.Length == 0)
                        {
                            YI = true;
                        }
                    }
                }

                return ratio;
            }
            catch (Exception)
            {
                // Any exception during parsing or date building gives the unprorated factor 1 and
                // leaves DI unchanged.
                return 1.0F;
            }
        }

        /// <summary>
        /// Property for New Immigrant Factor
        /// </summary>
        protected float ProrateBankRuptFactor
        {
            // Runs the factor with the entry and departure dates skipped, so only the
            // pre-bankruptcy date can shorten the period.
            get { return CalculateAndCachedProrateFactor(true); }
        }

        /// <summary>
        /// Property for New Immigrant Factor
        /// </summary>
        protected float ProrateFactor
        {
            // Runs the full calculation with entry and departure dates. Reading it also refreshes
            // the flag behind IsNewImmigrant.
            get { return CalculateAndCachedProrateFactor(false); }
        }

        /// <summary>
        /// Property for New Immigrant Factor
        /// </summary>
        protected bool IsNewImmigrant
        {
            // Returns the flag as left by the most recent factor calculation. Read on its own, it
            // may reflect the bankruptcy variant or stale inputs.
            get { return YI; }
        }
    }
}
