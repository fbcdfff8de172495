/*
 * Calculates and exports the figures for one rental property, which are held in two rows at the
 * same index: row iProp of T776P1 (VBQ) and row iProp of T776P2 (XQQ). The constructor binds both
 * rows. CalculateProp then fills the derived values in order: the rental parts of additions and
 * dispositions, a capital cost allowance per class slot using GetRentalRate and
 * HalfYearRuleApplies, a claim capped so it cannot create a loss, the owner's share and the
 * partner shares. ValidationMessages, CreateXML, CreateNET and CreateMRF read the values
 * CalculateProp leaves in the rows, and each export walks LineDictionary for its amount lines. The
 * static SaveUserEntry and ResetSavedUserEntry copy one property's rows into the store for the old
 * year, or blank them in the current one.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using ZenleRex.TaxEngine2014.CRAXML;

namespace ZenleRex.TaxEngine2014.BusinessRules
{
    /// <summary>
    /// Business rules for a rental property statement.
    /// </summary>
    public partial class RealEstateRentalBusinessMgr : FormBC
    {
        public static int RENTALS = 12;
        /// <summary>
        /// Number of class slots per property. Each loop in CalculateProp runs from 1 up to this
        /// count and appends the counter to field names such as RENTALType, BCUCCA, CCA, TTAX, PVAL
        /// and TTCCA, so the XQQ row needs that many of each field.
        /// </summary>
        protected static int RENTAL_PROPS = 6;
        /// <summary>
        /// Class numbers that CalculateProp accepts. A slot's RENTALType must equal an entry
        /// exactly under ==, so 10.1, 43.1 and 43.2 are matched on their own. A valid type that is
        /// not listed gets no addition, disposition or rate written for its slot.
        /// </summary>
        static protected double[] classArray = { 1,2,3,4,5,6,7,8,9,10,10.1,
			11, 12, 13,14, 16, 17, 18, 20, 21, 22, 23, 25, 26, 27, 28, 29,
			30, 31, 32, 33, 34, 35, 37, 38, 39, 40, 41, 42, 43, 43.1, 43.2,
			44, 45, 46, 50, 52 };

        /// <summary>
        /// Row iProp of T776P1. It holds rents, expenses, ownership, the partner slots and most
        /// results of CalculateProp.
        /// </summary>
        protected VBQ keyFormItem;
        /// <summary>
        /// Row iProp of T776P2. It holds the additions and dispositions, the class slots and the
        /// per-class allowance fields.
        /// </summary>
        private XQQ taxableIncomeItem;
        /// <summary>
        /// Row index shared by both tables. GetDoubleField and SetDoubleField use it, and the
        /// direct writes to cwTable.Rows[thisProp] use it too.
        /// </summary>
        protected int thisProp;
        /// <summary>
        /// Total per-class claim from the most recent CalculateProp on this instance, taken before
        /// the carry-in cap and the ownership share. HasCCAClaim reads it, so that property sees 0
        /// until CalculateProp has run.
        /// </summary>
        private double TaxableItemValue;

        /// <summary>
        /// Return line, field name and source row flag (YES: rental row, NO: capital cost row)
        /// </summary>
        private static string[,] LineDictionary = {
            { NameOf.T776_LINE1, NameOf.T776_FIELD1, AppConstants.YES },
            { NameOf.T776_LINE2, NameOf.T776_FIELD2, AppConstants.YES },
            { NameOf.T776_LINE3, NameOf.T776_FIELD3, AppConstants.YES },
            { NameOf.T776_LINE4, NameOf.T776_FIELD4, AppConstants.YES },
            { NameOf.T776_LINE5, NameOf.T776_FIELD5, AppConstants.YES },
            { NameOf.T776_LINE6, NameOf.T776_FIELD6, AppConstants.YES },
            { NameOf.T776_LINE7, NameOf.T776_FIELD7, AppConstants.YES },
            { NameOf.T776_LINE8, NameOf.T776_FIELD8, AppConstants.YES },
            { NameOf.T776_LINE9, NameOf.T776_FIELD9, AppConstants.YES },
            { NameOf.T776_LINE10, NameOf.T776_FIELD10, AppConstants.YES },
            { NameOf.T776_LINE11, NameOf.T776_FIELD11, AppConstants.YES },
            { NameOf.T776_LINE12, NameOf.T776_FIELD12, AppConstants.YES },
            { NameOf.T776_LINE13, NameOf.T776_FIELD13, AppConstants.YES },
            { NameOf.T776_LINE14, NameOf.T776_FIELD14, AppConstants.YES },
            { NameOf.T776_LINE15, NameOf.T776_FIELD15, AppConstants.YES },
            { NameOf.T776_LINE16, NameOf.T776_FIELD16, AppConstants.YES },
            { NameOf.T776_LINE17, NameOf.T776_FIELD17, AppConstants.YES },
            { NameOf.T776_LINE18, NameOf.T776_FIELD18, AppConstants.YES },
            { NameOf.T776_LINE19, NameOf.T776_FIELD19, AppConstants.YES },
            { NameOf.T776_LINE20, NameOf.T776_FIELD20, AppConstants.YES },
            { NameOf.T776_LINE21, NameOf.T776_FIELD21, AppConstants.YES },
            { NameOf.T776_LINE22, NameOf.T776_FIELD22, AppConstants.YES },
            { NameOf.T776_LINE23, NameOf.T776_FIELD23, AppConstants.YES },
            { NameOf.T776_LINE24, NameOf.T776_FIELD24, AppConstants.YES },
            { NameOf.T776_LINE25, NameOf.T776_FIELD25, AppConstants.YES },
            { NameOf.T776_LINE26, NameOf.T776_FIELD26, AppConstants.NO },
            { NameOf.T776_LINE27, NameOf.T776_FIELD27, AppConstants.NO },
            { NameOf.T776_LINE28, NameOf.T776_FIELD28, AppConstants.NO },
            { NameOf.T776_LINE29, NameOf.T776_FIELD29, AppConstants.NO },
            { NameOf.T776_LINE30, NameOf.T776_FIELD30, AppConstants.NO },
            { NameOf.T776_LINE31, NameOf.T776_FIELD31, AppConstants.NO }
        };

        /// <summary>
        /// Constructor
        /// </summary>
        public RealEstateRentalBusinessMgr(TaxFormMgr tFormMgr, int iProp) : base(tFormMgr) 
        {
            // Both rows are taken at the same index, so T776P1 and T776P2 must keep their rows for
            // a property at matching positions.
            keyFormItem = tFormMgr.thisTaxForm.T776P1.Rows[iProp] as VBQ;
            taxableIncomeItem = tFormMgr.thisTaxForm.T776P2.Rows[iProp] as XQQ;
            // NAICS is forced to RENTAL_NAICS whenever a manager is built, and CreateNET sets it
            // again before export.
            keyFormItem.NAICS = NameOf.RENTAL_NAICS;
            thisProp = iProp;
        }

        /// <summary>
        /// Zero-based property index. ValidationMessages adds one to it for the property label in
        /// messages.
        /// </summary>
        protected int RENTALPROP { get { return thisProp; } }

        /// <summary>
        /// Hook for derived classes. The base version returns false.
        /// </summary>
        protected virtual bool InNR { get { return false; } }

        /// <summary>
        /// Save any information that was entered 
        /// </summary>
        /// <param name="tFormMgr"></param>
        /// <returns></returns>
        static public bool SaveUserEntry(TaxFormMgr tFormMgr, int iProp)
        {
            // Columns of the VBQ row that are not copied in the column loop. CA is left out there
            // because it is written separately at the end, from the chosen partner slot.
            string[] saveString = { NameOf.OO, NameOf.TRADESMAN, NameOf.NOSAVE1, NameOf.NOSAVE2, NameOf.NOSAVE3, NameOf.CA };

            // Nothing is saved unless the manager holds a user entry. In that case the method
            // returns false after a debug log.
            if (!tFormMgr.UserEntry)
            {
                tFormMgr.LogDebug(CategoryType.Calculate, EventNumber.S1);
                return false;
            }

            // The old store comes from the manager's Year. rType holds that store's FIRSTNAME
            // entry of TXST and is compared against four name columns of the row below.
            TaxFormMgr oldStore = OldStorageMgr.GetOldStorageMgr(tFormMgr.Year);
            VBQ tRow = tFormMgr.thisTaxForm.T776P1.Rows[iProp] as VBQ;
            XQQ tRow2 = tFormMgr.thisTaxForm.T776P2.Rows[iProp] as XQQ;
            string rType = oldStore.GetEntry(NameOf.TXST, NameOf.FIRSTNAME);
            // The first of NRBUSINESS, PDETAILS, UPBUS and RBUS, checked in that order and
            // skipping null columns, whose value equals rType chooses the partner suffix SUFF_A,
            // SUFF_B, SUFF_C or SUFF_D. If NRBUSINESS and UPBUS both match, for example, SUFF_A
            // wins.
            string typeStr = "";
            if (!tRow.IsNRBUSINESSNull())
            {
                if (tRow.NRBUSINESS.Equals(rType))
                {
                    typeStr = NameOf.SUFF_A;
                }
            }
            if (typeStr.Length == 0 && !tRow.IsPDETAILSNull())
            {
                if (tRow.PDETAILS.Equals(rType))
                {
                    typeStr = NameOf.SUFF_B;
                }
            }
            if (typeStr.Length == 0 && !tRow.IsUPBUSNull())
            {
                if (tRow.UPBUS.Equals(rType))
                {
                    typeStr = NameOf.SUFF_C;
                }
            }
            if (typeStr.Length == 0 && !tRow.IsRBUSNull())
            {
                if (tRow.RBUS.Equals(rType))
                {
                    typeStr = NameOf.SUFF_D;
                }
            }
            // When no column matches, nothing is written to the old store and the method logs and
            // returns false.
            if (typeStr.Length == 0)
            {
                tFormMgr.LogDebug(CategoryType.Calculate, EventNumber.S2);
                return false;
            }

            try
            {
                // Every VBQ column not listed in saveString is copied as a string from the current
                // manager's row iProp into the same row of the old store.
                oldStore.AddBlock(NameOf.VBQ);

                foreach (DataColumn dc in tRow.Table.Columns)
                {
                    bool sPass = false;
                    foreach (string s in saveString)
                    {
                        if (s.Equals(dc.ColumnName)) sPass = true;
                    }
                    if (!sPass)
                    {
                        oldStore.SetField(NameOf.VBQ, dc.ColumnName, iProp, tFormMgr.GetFieldAsString(NameOf.VBQ, dc.ColumnName, iProp));
                    }
                }
                // Every XQQ column is then copied in the same way, except OO and CAMT.
                oldStore.AddBlock(NameOf.XQQ);
                foreach (DataColumn dc in tRow2.Table.Columns)
                {
                    if (!(dc.ColumnName.Equals(NameOf.OO)))
                        if (!(dc.ColumnName.Equals(NameOf.CAMT)))
                            oldStore.SetField(NameOf.XQQ, dc.ColumnName, iProp, tFormMgr.GetFieldAsString(NameOf.XQQ, dc.ColumnName, iProp));
                }
                // The current filer's first and last names, the row's SIN and its PercentOwned go
                // into the partner slot that typeStr chooses. The row's CA is then set from that
                // slot's CA value, which is read through tFormMgr rather than the old store.
                oldStore.AddBlock(NameOf.VBQ);
                oldStore.SetField(NameOf.VBQ, NameOf.PARTNER + typeStr + NameOf.CG, iProp, tFormMgr.GetEntry(NameOf.TXST, NameOf.FIRSTNAME));
                oldStore.SetField(NameOf.VBQ, NameOf.PARTNER + typeStr + NameOf.CF, iProp, tFormMgr.GetEntry(NameOf.TXST, NameOf.LASTNAME));
                oldStore.SetField(NameOf.VBQ, NameOf.PARTNER + typeStr + NameOf.PSIN, iProp, tRow.SIN);
                oldStore.SetField(NameOf.VBQ, NameOf.PARTNER + typeStr + NameOf.CA, iProp, tRow.PercentOwned);
                oldStore.SetField(NameOf.VBQ, NameOf.CA, iProp, tFormMgr.GetDouble(NameOf.VBQ, NameOf.PARTNER + typeStr + NameOf.CA, iProp));
            }
            catch (Exception)
            {
                // Any exception during the copy makes the method return false. The finally block
                // still runs first.
                return false;
            }
            finally
            {
                // This runs on success and on failure. It ends the VBQ block and leaves
                // EnableChecks off on the old store. It then builds TRADESMAN from the old store's
                // first name, initial and last name. An empty initial gives first + NULLSTRING +
                // last; otherwise the initial is wrapped in NULLSTRING on both sides.
                oldStore.EndBlock(NameOf.VBQ);
                oldStore.EnableChecks = false;
                string s = oldStore.GetEntry(NameOf.TXST, NameOf.INITIAL);
                if (s.Length == 0)
                    s = AppConstants.NULLSTRING;
                else
                    s = AppConstants.NULLSTRING + s + AppConstants.NULLSTRING;
                oldStore.SetField(NameOf.VBQ, NameOf.TRADESMAN, iProp, oldStore.GetEntry(NameOf.TXST, NameOf.FIRSTNAME) + s + oldStore.GetEntry(NameOf.TXST, NameOf.LASTNAME));
                oldStore.AddEntryOnce(NameOf.VBQ, NameOf.NAICS, iProp, NameOf.RENTAL_NAICS);
            }
            //otherwise OK
            return true;
        }

        /// <summary>
        /// Need to use this because some calculations are based on these values 
        /// </summary>
        /// <returns></returns>
        static public bool ResetSavedUserEntry(TaxFormMgr tFormMgr, int iProp) 
        {
            // Blanks every column of both rows at iProp in the current manager, except OO and
            // CAMT, by setting each one to an empty string. The VBQ writes happen inside one block
            // and the XQQ writes inside another.
            VBQ tRow = tFormMgr.thisTaxForm.T776P1.Rows[iProp] as VBQ;
            XQQ tRow2 = tFormMgr.thisTaxForm.T776P2.Rows[iProp] as XQQ;

            try
            {
                tFormMgr.AddBlock(NameOf.VBQ);
                foreach (DataColumn dc in tRow.Table.Columns)
                {
                    if (!dc.ColumnName.Equals(NameOf.OO))
                    {
                        if (!(dc.ColumnName.Equals(NameOf.CAMT)))
                        tFormMgr.SetField(NameOf.VBQ, dc.ColumnName, iProp, "");
                    }
                }
                tFormMgr.AddBlock(NameOf.XQQ);
                foreach (DataColumn dc in tRow2.Table.Columns) 
                {
                    if (!dc.ColumnName.Equals(NameOf.OO))
                    {
                        if (!(dc.ColumnName.Equals(NameOf.CAMT)))
                        tFormMgr.SetField(NameOf.XQQ, dc.ColumnName, iProp, "");
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                // Runs whether or not the blanking threw. It ends the XQQ block, turns
                // EnableChecks off and writes an empty NAICS entry. The method returns false only
                // when an exception was caught.
                tFormMgr.EndBlock(NameOf.XQQ);
                tFormMgr.EnableChecks = false;
                tFormMgr.AddEntryOnce(NameOf.VBQ, NameOf.NAICS, iProp, ""); 
            }
            return true;
        }

        /// <summary>
        /// User can change the default values, so convert what they changed to something useable.
        /// </summary>
        /// <param name="amount">Value to be converted.</param>
        /// <returns>Converted value.</returns>
        private double ConvertTo(object amount)
        {
            try
            {
                return Convert.ToDouble(amount);
            }
            catch (Exception)
            {
                //ignore any error return 0.
                return 0.0;
            }
        }

        /// <summary>
        /// Check whether half of the net additions of the class are taken into account
        /// </summary>
        /// <param name="iProp"></param>
        /// <param name="prevPropVal"></param>
        /// <returns></returns>
        protected bool HalfYearRuleApplies(int iProp, double prevPropVal)
        {
            // The iProp argument here is the class slot number 1 to RENTAL_PROPS that
            // CalculateProp passes in, not the row index. The slot's RENTALType is cast to int, so
            // 43.1 and 43.2 fall under case 43 and get the default result true.
            double rType = ConvertTo(taxableIncomeItem[NameOf.RENTALType + iProp]);

            int e = (int)rType;
            switch (e)
            {
                // Class 12 returns false when UIsZero accepts prevPropVal with 500.001 as its
                // second argument. Otherwise it falls out of the switch and returns true.
                case 12:
                    {
                        if (UIsZero(prevPropVal, 500.001))
                        {
                            return false;
                        }
                        else break;
                    }
                // Classes 13, 14, 27, 34 and 52 never get half of the net additions. Every other
                // value, including 0 and unlisted types, returns true. For example, class 8 with
                // net additions of 1000 returns true, and CalculateProp then stores 500 in CCB.
                case 13:
                case 14:
                case 27:
                case 34:
                case 52:
                    {
                        return false;
                    }
            }
            return true;

        }

        /// <summary>
        /// Get the rental tax rate
        /// </summary>
        /// <param name="rType"></param>
        /// <returns></returns>
        protected double GetRentalRate(double rType)
        {
            // The fractional classes are tested before the int cast, because truncation would turn
            // 10.1 into 10 and both 43.1 and 43.2 into 43. DoubleEquals is used instead of == for
            // these values.
            if (DoubleEquals(rType, 10.1) || DoubleEquals(rType, 43.1))
                return 30.0;
            else if (DoubleEquals(rType, 43.2))
                return 50.0;

            // Returns a percentage. CalculateProp stores it in TTAX and later divides by 100, so
            // class 8 (20) on a CTI of 12000 gives 2400. Unlisted classes hit the default of 0 and
            // so produce no allowance.
            int e = (int)rType;
            switch (e)
            {
                case 1:
                    return 4;
                case 2:
                case 4:
                    return 6;
                case 3:
                case 26:
                    return 5;
                case 5:
                case 6:
                    return 10;
                case 7:
                    return 15;
                case 8:
                    return 20;
                case 9:
                case 39:
                case 41:
                case 44:
                    return 25;
                case 10:
                case 28:
                case 38:
                case 40:
                case 43:
                case 46:
                    return 30;
                case 11:
                    return 35;
                case 12:
                case 13:
                case 14:
                case 23:
                case 25:
                case 27:
                case 34:
                case 52:
                    return 100;
                case 16:
                    return 40;
                case 17:
                    return 8;
                case 18:
                    return 60;
                case 20:
                    return 20;
                case 21:
                case 22:
                case 29:
                    return 50;
                case 30:
                    return 40;
                case 31:
                    return 5;
                case 32:
                    return 10;
                case 42:
                    return 12;
                case 33:
                case 37:
                    return 15;
                case 35:
                    return 7;
                case 45:
                    return 45;
                case 50:
                    return 55;
                default:
                    return 0;
            }
        }


        /// <summary>
        /// Set a value of this property
        /// </summary>
        /// <param name="fType"></param>
        /// <param name="item"></param>
        /// <param name="amount"></param>
        protected void SetDoubleField(string fType, string item, double amount)
        {
            // Writes to this property's row of the named table, using thisProp as the row index.
            SetDouble(fType, item, thisProp, amount);
        }

        /// <summary>
        /// Get a value of this property
        /// </summary>
        /// <param name="fType"></param>
        /// <param name="item"></param>
        protected double GetDoubleField(string fType, string item)
        {
            // Reads from this property's row of the named table.
            return GetDouble(fType, item, thisProp);
        }

        /// <summary>
        /// A derived class can do other processing
        /// </summary>
        /// <param name="item"></param>
        protected virtual void ProcessItem(string item, double value) 
        {
            //do nothing here
        }

        /// <summary>
        /// Total the rental part of the additions of the class
        /// </summary>
        /// <param name="classType"></param>
        private void CalculateClass8(double classType, int i)
        {
            // Adds up the rental part of each of the three equipment and three building additions
            // whose class equals classType, using exact == comparison. The Rental fields must
            // already be set by CalculateProp. Example: EquipAddClass1 = 8 with rental part 3000
            // and BuildAddClass2 = 8 with 2000 give 5000 for classType 8.
            double amountA = 0.0;
            if (taxableIncomeItem.EquipAddClass1 == classType)
                amountA += taxableIncomeItem.EquipAddRental1;
            if (taxableIncomeItem.EquipAddClass2 == classType)
                amountA += taxableIncomeItem.EquipAddRental2;
            if (taxableIncomeItem.EquipAddClass3 == classType)
                amountA += taxableIncomeItem.EquipAddRental3;
            if (taxableIncomeItem.BuildAddClass1 == classType)
                amountA += taxableIncomeItem.BuildAddRental1;
            if (taxableIncomeItem.BuildAddClass2 == classType)
                amountA += taxableIncomeItem.BuildAddRental2;
            if (taxableIncomeItem.BuildAddClass3 == classType)
                amountA += taxableIncomeItem.BuildAddRental3;

            // The total goes into BCUCCA for slot i. ProcessItem then receives the same field name
            // and amount.
            SetDoubleField(NameOf.XQQ, NameOf.BCUCCA + i, amountA);
            ProcessItem(NameOf.BCUCCA + i, amountA);
        }

        /// <summary>
        /// Total the rental part of the dispositions of the class
        /// </summary>
        /// <param name="classType"></param>
        private void CalculateClassG(double classType, int i)
        {
            // Same matching as CalculateClass8, but over the six disposition entries. The result
            // is stored in the slot's CCA field, which CalculateProp later subtracts from the
            // opening value.
            double amountB = 0.0;
            if (taxableIncomeItem.EquipDispClass1 == classType)
                amountB += taxableIncomeItem.EquipDispRental1;
            if (taxableIncomeItem.EquipDispClass2 == classType)
                amountB += taxableIncomeItem.EquipDispRental2;
            if (taxableIncomeItem.EquipDispClass3 == classType)
                amountB += taxableIncomeItem.EquipDispRental3;
            if (taxableIncomeItem.BuildDispClass1 == classType)
                amountB += taxableIncomeItem.BuildDispRental1;
            if (taxableIncomeItem.BuildDispClass2 == classType)
                amountB += taxableIncomeItem.BuildDispRental2;
            if (taxableIncomeItem.BuildDispClass3 == classType)
                amountB += taxableIncomeItem.BuildDispRental3;

            SetDoubleField(NameOf.XQQ, NameOf.CCA + i, amountB);
            ProcessItem(NameOf.CCA + i, amountB);	
        }

        /// <summary>
        /// Check if capital cost allowance is claimed
        /// </summary>
        public bool HasCCAClaim
        {
            get
            {
                // realAmount is true when the REALAMT field equals NameOf.PARTNER. The same test
                // is repeated in CalculateProp.
                bool realAmount = GetString(keyFormItem, NameOf.REALAMT).Equals(NameOf.PARTNER);
                double amount = TaxableItemValue;
                // The stored total is scaled by PercentOwned only when the percentage is nonzero
                // and realAmount is true.
                if (keyFormItem.PercentOwned != 0.0)
                {
                    if (realAmount)
                    {
                        amount *= keyFormItem.PercentOwned / 100.0;
                    }
                }
                // A claim is reported only when net rental income is negative or zero and the
                // scaled amount is positive. Example: a total of 4000, 50% ownership, realAmount
                // true and NetRentalIncome of -100 give 2000, so the result is true.
                if (keyFormItem.NetRentalIncome < 0.0 || IsZero(keyFormItem.NetRentalIncome))
                {
                    return amount > 0.0;
                }
                return false;
            }
        }

        /// <summary>
        /// Calculate the rental property
        /// </summary>
        public override string Calculate()
        {
            // Runs with no carry-in. available therefore stays 0 and the negative-carry branch in
            // CalculateProp is skipped.
            double carryAmount = 0.0;
            return CalculateProp(ref carryAmount);
        }
    
        /// <summary>
        /// Calculate the taxable income by rental property 
        /// </summary>
        /// <param name="carryAmount"></param>
        /// <returns></returns>
        public string CalculateProp(ref double carryAmount)
        {
            // Only a non-negative carry becomes available credit, which is used later to raise a
            // claim that was cut back. A negative carry is handled after the class totals.
            double available = 0.0;
            if (carryAmount >= 0.0)
                available = carryAmount;

            // Returns ERRORSTRING when either row failed to bind. No field is changed in that
            // case.
            if (keyFormItem == null || taxableIncomeItem == null)
                return AppConstants.ERRORSTRING;

            //owner identification
            if (keyFormItem.SIN == 0 || keyFormItem.IsOwnerNameNull() || keyFormItem.OwnerName.Length == 0)
            {
                // When the SIN is 0 or the owner name is null or empty, the SIN is taken from
                // tYearInfo. The owner name below is rebuilt on every run regardless.
                keyFormItem.SIN = 0;
                keyFormItem.SIN = tYearInfo.SIN;
            }
            // The owner name is first name + initial + last name from tYearInfo. An empty initial
            // becomes NULLSTRING, and a present one is wrapped in NULLSTRING on both sides.
            string initial = GetString(tYearInfo, NameOf.INITIAL);
            if (initial.Length == 0)
                initial = AppConstants.NULLSTRING;
            else
                initial = AppConstants.NULLSTRING + initial + AppConstants.NULLSTRING;
            keyFormItem.OwnerName = tYearInfo.FirstName + initial + tYearInfo.LastName;

            //fiscal period must be in the tax year
            string startDate = GetString(keyFormItem, NameOf.LFIRSTBUS);
            // A start date of 8 characters must begin with TaxFormMgr.TaxYear. A mismatch logs a
            // warning, clears StartDate and returns an empty string, which stops the calculation
            // and leaves all totals as they were. Any other non-empty length is cleared in the
            // same way, after a debug log. An empty date passes.
            if (startDate.Length == 8)
            {
                if (!startDate.Substring(0, 4).Equals(TaxFormMgr.TaxYear))
                {
                    tFormMgr.LogWarning(CategoryType.Calculate, EventNumber.BadStartYear, NameOf.RENTAL_PROPERTY + thisProp + NameOf.PROPERTY_END);
                    keyFormItem.StartDate = "";
                    return "";
                }
            }
            else if (startDate.Length != 0)
            {
                tFormMgr.LogDebug(CategoryType.Calculate, EventNumber.BadDate);
                keyFormItem.StartDate = "";
                return "";
            }
            // The end date follows the same rules, and a failure clears EndDate.
            string endDate = GetString(keyFormItem, NameOf.LSECONDBUS);
            if (endDate.Length == 8)
            {
                if (!endDate.Substring(0, 4).Equals(TaxFormMgr.TaxYear))
                {
                    tFormMgr.LogWarning(CategoryType.Calculate, EventNumber.BadEndYear, NameOf.RENTAL_PROPERTY + thisProp + NameOf.PROPERTY_END);
                    keyFormItem.EndDate = "";
                    return "";
                }
            }
            else if (endDate.Length != 0)
            {
                tFormMgr.LogDebug(CategoryType.Calculate, EventNumber.BadDate);
                keyFormItem.EndDate = "";
                return "";
            }

            //rental part of the additions and dispositions
            taxableIncomeItem.EquipAddRental1 = PlusValue(taxableIncomeItem.EquipAddCost1, taxableIncomeItem.EquipAddPersonal1);
            // Each Rental field is PlusValue of the cost or proceeds and the personal part for
            // that entry, and each Total adds the three Rental fields. These must be set before
            // CalculateClass8 and CalculateClassG read them in the slot loop.
            taxableIncomeItem.EquipAddRental2 = PlusValue(taxableIncomeItem.EquipAddCost2, taxableIncomeItem.EquipAddPersonal2);
            taxableIncomeItem.EquipAddRental3 = PlusValue(taxableIncomeItem.EquipAddCost3, taxableIncomeItem.EquipAddPersonal3);
            taxableIncomeItem.EquipAddTotal = taxableIncomeItem.EquipAddRental1 + taxableIncomeItem.EquipAddRental2 + taxableIncomeItem.EquipAddRental3;
            taxableIncomeItem.BuildAddRental1 = PlusValue(taxableIncomeItem.BuildAddCost1, taxableIncomeItem.BuildAddPersonal1);
            taxableIncomeItem.BuildAddRental2 = PlusValue(taxableIncomeItem.BuildAddCost2, taxableIncomeItem.BuildAddPersonal2);
            taxableIncomeItem.BuildAddRental3 = PlusValue(taxableIncomeItem.BuildAddCost3, taxableIncomeItem.BuildAddPersonal3);
            taxableIncomeItem.BuildAddTotal = taxableIncomeItem.BuildAddRental1 + taxableIncomeItem.BuildAddRental2 + taxableIncomeItem.BuildAddRental3;
            taxableIncomeItem.EquipDispRental1 = PlusValue(taxableIncomeItem.EquipDispProceeds1, taxableIncomeItem.EquipDispPersonal1);
            taxableIncomeItem.EquipDispRental2 = PlusValue(taxableIncomeItem.EquipDispProceeds2, taxableIncomeItem.EquipDispPersonal2);
            taxableIncomeItem.EquipDispRental3 = PlusValue(taxableIncomeItem.EquipDispProceeds3, taxableIncomeItem.EquipDispPersonal3);
            taxableIncomeItem.EquipDispTotal = taxableIncomeItem.EquipDispRental1 + taxableIncomeItem.EquipDispRental2 + taxableIncomeItem.EquipDispRental3;
            taxableIncomeItem.BuildDispRental1 = PlusValue(taxableIncomeItem.BuildDispProceeds1, taxableIncomeItem.BuildDispPersonal1);
            taxableIncomeItem.BuildDispRental2 = PlusValue(taxableIncomeItem.BuildDispProceeds2, taxableIncomeItem.BuildDispPersonal2);
            taxableIncomeItem.BuildDispRental3 = PlusValue(taxableIncomeItem.BuildDispProceeds3, taxableIncomeItem.BuildDispPersonal3);
            taxableIncomeItem.BuildDispTotal = taxableIncomeItem.BuildDispRental1 + taxableIncomeItem.BuildDispRental2 + taxableIncomeItem.BuildDispRental3;

            // Runs parallel to classArray and marks the classes already used in this property, so
            // a class can be assigned to only one slot per run.
            bool[] class8Array = new bool[classArray.Length];
            int cnt;
            //clear all the class array
            for (cnt = 0; cnt < classArray.Length; cnt++)
            {
                class8Array[cnt] = false;
            }

            //Start taking care of the properties
            for (cnt = 1; cnt <= RENTAL_PROPS; cnt++)
            {
                // A valid slot type that matches an unused class gets its additions, dispositions
                // and rate. If a later slot repeats that class, a warning NR10 is logged, that
                // slot's type and rate are set to 0, and the inner loop stops. Example: slots 1
                // and 3 both set to 8 leave slot 3 zeroed. An invalid type only gets a rate of 0.
                double rType = GetDoubleField(NameOf.XQQ, NameOf.RENTALType + cnt);
                if (IsValid(rType))
                {
                    for (int i = 0; i < classArray.Length; i++)
                    {
                        if (!class8Array[i] && rType == classArray[i])
                        {
                            class8Array[i] = true;
                            CalculateClass8(rType, cnt);
                            CalculateClassG(rType, cnt);
                            SetDoubleField(NameOf.XQQ, NameOf.TTAX + cnt, GetRentalRate(rType));
                        }
                        else if (class8Array[i] && rType == classArray[i])
                        {
                            tFormMgr.LogWarning(CategoryType.Calculate, EventNumber.NR10, Convert.ToString(rType));
                            SetDoubleField(NameOf.XQQ,  NameOf.RENTALType  + cnt, 0.0);
                            SetDoubleField(NameOf.XQQ, NameOf.TTAX + cnt, 0.0);
                            break;
                        }
                    }
                }
                else
                {
                    SetDoubleField(NameOf.XQQ, NameOf.TTAX + cnt, 0.0);
                }
            }

            //Take care capital cost allowance
            DataTable cwTable = tFormMgr.GetFormTable(NameOf.XQQ);
            for (int i = 1; i <= RENTAL_PROPS; i++)
            {
                //Keep track of property values
                double pv = GetDoubleField(NameOf.XQQ, NameOf.BCF + i);
                double bcuc = GetDoubleField(NameOf.XQQ, NameOf.BCUCCA + i);
                double ce = GetDoubleField(NameOf.XQQ, NameOf.CCA + i);
                SetDoubleField(NameOf.XQQ, NameOf.PVAL + i, pv + bcuc - ce);

                // The net additions go through HalfYearRuleApplies for this slot. CCB receives
                // half of them when it applies and 0 otherwise, and CTI is PlusValue of PVAL and
                // CCB.
                double n = PlusValue(bcuc, ce);
                if (HalfYearRuleApplies(i, n))
                    SetDoubleField(NameOf.XQQ, NameOf.CCB + i, (n / 2.0));
                else
                    SetDoubleField(NameOf.XQQ, NameOf.CCB + i, 0.0);

                //Calculate taxable income 
                SetDoubleField(NameOf.XQQ, NameOf.CTI + i, PlusValue(GetDoubleField(NameOf.XQQ, NameOf.PVAL + i),
                                                                              GetDoubleField(NameOf.XQQ, NameOf.CCB + i)));

                // The maximum allowance is CTI times the slot rate, divided by 100.
                double totalCCA = GetDoubleField(NameOf.XQQ, NameOf.CTI + i) *
                                            GetDoubleField(NameOf.XQQ, NameOf.TTAX + i) / 100;

                // When SLEnableCCA is false, TTCCA is overwritten with the computed maximum
                // whenever it differs. When it is true, the entered TTCCA is kept, subject to the
                // cut below.
                if (!GetBoolean(taxableIncomeItem, NameOf.SLEnableCCA))
                {
                    bool saveChecks = tFormMgr.EnableChecks;
                    try
                    {
                        tFormMgr.EnableChecks = true;
                        if (!DoubleEquals(cwTable.Rows[thisProp][NameOf.TTCCA + i], totalCCA))
                        {
                            cwTable.Rows[thisProp][NameOf.TTCCA + i] = totalCCA;
                        }
                    }
                    finally
                    {
                        tFormMgr.EnableChecks = saveChecks;
                    }
                }
                if (cwTable != null)
                {
                    // An entered allowance above the computed maximum is lowered to that maximum.
                    if (totalCCA < GetDoubleField(NameOf.XQQ, NameOf.TTCCA + i))
                    {
                        bool saveChecks = tFormMgr.EnableChecks;
                        try
                        {
                            tFormMgr.EnableChecks = true;
                            if (!DoubleEquals(cwTable.Rows[thisProp][NameOf.TTCCA + i], totalCCA))
                            {
                                cwTable.Rows[thisProp][NameOf.TTCCA + i] = totalCCA;
                            }
                        }
                        finally
                        {
                            tFormMgr.EnableChecks = saveChecks;
                        }
                    }
                }
                // RCCA is the slot's value left after the allowance: PVAL minus TTCCA.
                SetDoubleField(NameOf.XQQ, NameOf.RCCA + i, GetDoubleField(NameOf.XQQ, NameOf.PVAL + i) -
                                                                               GetDoubleField(NameOf.XQQ, NameOf.TTCCA + i));

            }
            
            // Sums TTCCA over all slots. This is the property's total allowance before the
            // carry-in, the share and the loss cap are applied.
            double totalLoss = 0.0;
            for (cnt = 1; cnt <= RENTAL_PROPS; cnt++)
            {
                totalLoss += GetDoubleField(NameOf.XQQ, NameOf.TTCCA + cnt);
            }

            // Apply the amount carried in
            double prevLoss = 0.0;
            // A negative carry with a positive total reduces the total, with a floor of 0, and the
            // carry is returned as their sum. Example: a carry of -500 and a total of 2000 give a
            // total of 1500 and a carryAmount of 1500. A carry of -3000 gives a total of 0 and a
            // carryAmount of -1000.
            if (carryAmount < 0.0 && totalLoss > 0.0)
            {
                prevLoss = carryAmount + totalLoss;
                if (carryAmount > 0.0)
                    carryAmount = 0.0;
                totalLoss += carryAmount;
                if (totalLoss < 0.0)
                    totalLoss = 0.0;
                carryAmount = prevLoss;
            }

            //Set the key and sum
            TaxableItemValue = taxableIncomeItem.TotalCCA = totalLoss;

            // TaxableItemValue and TotalCCA now hold the total. The claim on the VBQ row is the
            // whole total when there is no percentage or realAmount is true; otherwise it is
            // scaled by PercentOwned, so 2000 at 25% gives 500.
            bool realAmount = GetString(keyFormItem, NameOf.REALAMT).Equals(NameOf.PARTNER);

            if (keyFormItem.PercentOwned == 0.0 || realAmount)
            {
                keyFormItem.CCAClaim = totalLoss;
            }
            else
            {
                keyFormItem.CCAClaim = totalLoss * keyFormItem.PercentOwned / 100;
            }

            //Income
            keyFormItem.TotalRents = keyFormItem.Rents1 + keyFormItem.Rents2 + keyFormItem.Rents3;
            // Gross income is the three rent lines plus other income.
            keyFormItem.GrossIncome = keyFormItem.TotalRents + keyFormItem.OtherIncome;

            //Personal part cannot exceed the expense
            if (keyFormItem.Personal1 > keyFormItem.Expense1)
                keyFormItem.Personal1 = keyFormItem.Expense1;
            // Each personal part from 1 to 13 is capped at its matching expense and written back
            // to the row. This way no line's personal part is larger than its expense when the
            // totals below are summed.
            if (keyFormItem.Personal2 > keyFormItem.Expense2)
                keyFormItem.Personal2 = keyFormItem.Expense2;
            if (keyFormItem.Personal3 > keyFormItem.Expense3)
                keyFormItem.Personal3 = keyFormItem.Expense3;
            if (keyFormItem.Personal4 > keyFormItem.Expense4)
                keyFormItem.Personal4 = keyFormItem.Expense4;
            if (keyFormItem.Personal5 > keyFormItem.Expense5)
                keyFormItem.Personal5 = keyFormItem.Expense5;
            if (keyFormItem.Personal6 > keyFormItem.Expense6)
                keyFormItem.Personal6 = keyFormItem.Expense6;
            if (keyFormItem.Personal7 > keyFormItem.Expense7)
                keyFormItem.Personal7 = keyFormItem.Expense7;
            if (keyFormItem.Personal8 > keyFormItem.Expense8)
                keyFormItem.Personal8 = keyFormItem.Expense8;
            if (keyFormItem.Personal9 > keyFormItem.Expense9)
                keyFormItem.Personal9 = keyFormItem.Expense9;
            if (keyFormItem.Personal10 > keyFormItem.Expense10)
                keyFormItem.Personal10 = keyFormItem.Expense10;
            if (keyFormItem.Personal11 > keyFormItem.Expense11)
                keyFormItem.Personal11 = keyFormItem.Expense11;
            if (keyFormItem.Personal12 > keyFormItem.Expense12)
                keyFormItem.Personal12 = keyFormItem.Expense12;
            if (keyFormItem.Personal13 > keyFormItem.Expense13)
                keyFormItem.Personal13 = keyFormItem.Expense13;

            //Expenses
            keyFormItem.TotalExpenses = keyFormItem.Expense1 + keyFormItem.Expense2 + keyFormItem.Expense3 + keyFormItem.Expense4 + keyFormItem.Expense5 + keyFormItem.Expense6 + keyFormItem.Expense7 + keyFormItem.Expense8 + keyFormItem.Expense9 + keyFormItem.Expense10 + keyFormItem.Expense11 + keyFormItem.Expense12 + keyFormItem.Expense13;
            // Deductible expenses are total expenses minus total personal parts, and NetIncome is
            // gross income minus deductible expenses.
            keyFormItem.TotalPersonal = keyFormItem.Personal1 + keyFormItem.Personal2 + keyFormItem.Personal3 + keyFormItem.Personal4 + keyFormItem.Personal5 + keyFormItem.Personal6 + keyFormItem.Personal7 + keyFormItem.Personal8 + keyFormItem.Personal9 + keyFormItem.Personal10 + keyFormItem.Personal11 + keyFormItem.Personal12 + keyFormItem.Personal13;
            keyFormItem.DeductibleExpenses = keyFormItem.TotalExpenses - keyFormItem.TotalPersonal;
            keyFormItem.NetIncome = keyFormItem.GrossIncome - keyFormItem.DeductibleExpenses;

            //Owner's share
            if (keyFormItem.PercentOwned == 0.0 || realAmount)
            {
                // The owner's share uses the same rule as the claim: the full net income when
                // there is no percentage or realAmount is true, otherwise scaled by PercentOwned.
                keyFormItem.NetShare = keyFormItem.NetIncome;
            }
            else
            {
                keyFormItem.NetShare = keyFormItem.NetIncome * keyFormItem.PercentOwned / 100.0;
            }
            // Other expenses are subtracted, recapture is added and terminal loss is subtracted.
            // The result, NetBeforeCCA, is the ceiling for the claim.
            keyFormItem.NetAfterExpenses = keyFormItem.NetShare - keyFormItem.OtherExpenses;
            keyFormItem.NetWithRecapture = keyFormItem.NetAfterExpenses + keyFormItem.Recapture;
            keyFormItem.NetBeforeCCA = keyFormItem.NetWithRecapture - keyFormItem.TerminalLoss;

            //Capital cost allowance cannot create a loss
            if (keyFormItem.NetBeforeCCA < 0.0)
            {
                // The claim is set to 0 when NetBeforeCCA is negative, and otherwise capped at
                // NetBeforeCCA. Example: NetBeforeCCA of 1200 and a claim of 2000 leave 1200.
                keyFormItem.CCAClaim = 0.0;
            }
            else if (keyFormItem.CCAClaim > keyFormItem.NetBeforeCCA)
            {
                keyFormItem.CCAClaim = keyFormItem.NetBeforeCCA;
            }

            // share is the ownership fraction, or 1 when there is no percentage or realAmount is
            // true. claimed turns the capped claim back into whole-property terms, so 300 at 25%
            // gives 1200. unclaimed is PlusValue of the total and claimed, scaled back by share.
            double claimed = 0.0;
            double share = 1.0;
            if (keyFormItem.PercentOwned == 0.0 || realAmount)
            {
                share = 1.0;
            }
            else
            {
                share = keyFormItem.PercentOwned / 100.0;
            }
            claimed = keyFormItem.CCAClaim * 1.0 / share;
            double unclaimed = PlusValue(totalLoss, claimed) * share;
            // When available carry exceeds unclaimed, the claim becomes the whole total times
            // share and available is reduced. Otherwise all of available is added to the claim.
            // TotalCCA is then rewritten in whole-property terms as claim / share.
            if (!IsZero(unclaimed))
            {
                if (available > unclaimed)
                {
                    keyFormItem.CCAClaim = totalLoss * share;
                    available -= unclaimed;
                }
                else
                {
                    keyFormItem.CCAClaim += available;
                    available = 0.0;
                }
                taxableIncomeItem.TotalCCA = keyFormItem.CCAClaim * 1.0 / share;

                //Spread the claim over the classes
                double remaining = keyFormItem.CCAClaim * 1.0 / share;
                // Spreads the claim over the slots in order when SLEnableCCA is false. Slots below
                // the remaining amount keep their TTCCA. The first slot at or above it gets the
                // remainder and its RCCA is recomputed, and every slot after that is set to 0.
                // Example: 1000, 800 and 500 with 1500 remaining become 1000, 500 and 0.
                for (int i = 1; i <= RENTAL_PROPS; i++)
                {
                    double classCCA = GetDoubleField(NameOf.XQQ, NameOf.TTCCA + i);
                    if (classCCA < remaining)
                    {
                        remaining -= classCCA;
                    }
                    else if (!GetBoolean(taxableIncomeItem, NameOf.SLEnableCCA))
                    {
                        bool saveChecks = tFormMgr.EnableChecks;
                        try
                        {
                            tFormMgr.EnableChecks = true;
                            if (!DoubleEquals(cwTable.Rows[thisProp][NameOf.TTCCA + i], remaining))
                            {
                                cwTable.Rows[thisProp][NameOf.TTCCA + i] = remaining;
                            }
                            SetDoubleField(NameOf.XQQ, NameOf.RCCA + i, GetDoubleField(NameOf.XQQ, NameOf.PVAL + i) -
                                                                           GetDoubleField(NameOf.XQQ, NameOf.TTCCA + i));
                            remaining = 0.0;
                        }
                        finally
                        {
                            tFormMgr.EnableChecks = saveChecks;
                        }
                    }
                }
            }

            //Net income after capital cost allowance
            keyFormItem.NetAfterCCA = keyFormItem.NetBeforeCCA - keyFormItem.CCAClaim;
            // The scaling test here is the reverse of NetShare's. NetIncomeShare is scaled by
            // PercentOwned only when the percentage is nonzero and realAmount is true.
            if (keyFormItem.PercentOwned == 0.0 || !realAmount)
            {
                keyFormItem.NetIncomeShare = keyFormItem.NetAfterCCA;
            }
            else
            {
                keyFormItem.NetIncomeShare = keyFormItem.NetAfterCCA * keyFormItem.PercentOwned / 100.0;
            }
            // NetRentalIncome is NetIncomeShare plus OtherIncomeAdded minus OtherDeduction.
            // HasCCAClaim and ToBeDisplayed both read this value.
            keyFormItem.NetRentalIncome = keyFormItem.OtherIncomeAdded + keyFormItem.NetIncomeShare - keyFormItem.OtherDeduction;

            // When net rental income is positive but gross income is negative, GrossIncomeReported
            // is set to 1.0 instead of the gross. NetIncomeReported below does the same when the
            // signs are the other way round.
            if (DoublePositive(keyFormItem.NetRentalIncome) && DoubleNegative(keyFormItem.GrossIncome))
            {
                keyFormItem.GrossIncomeReported = 1.0;
            }
            else
            {
                keyFormItem.GrossIncomeReported = keyFormItem.GrossIncome;
            }

            if (DoubleNegative(keyFormItem.NetRentalIncome) && DoublePositive(keyFormItem.GrossIncome))
            {
                keyFormItem.NetIncomeReported = 1.0;
            }
            else
            {
                keyFormItem.NetIncomeReported = keyFormItem.NetRentalIncome;
            }

            CalculateNonRRatio();

            // Partner base is NetIncome minus the claim in whole-property terms: the claim as is
            // when realAmount is true, otherwise claim * 100 / PercentOwned. It stays 0 when
            // PercentOwned is 0, which also avoids the division. Example: 10000 - 500 * 100 / 25 =
            // 8000.
            double partnerBase = 0.0;
            if (keyFormItem.PercentOwned != 0.0)
            {
                partnerBase = keyFormItem.NetIncome - (realAmount ? keyFormItem.CCAClaim : keyFormItem.CCAClaim * 100.0 / keyFormItem.PercentOwned);
            }

            //calculate the share of each partner
            for (int i = 0; i < 4; i++)
            {
                // Each of the four partner slots whose CA percentage is above 0 and at most
                // 100.00000001 gets base * percentage / 100 in PPRATS2, so 40 on 8000 gives 3200.
                // Any other percentage gives 0.
                string ip = Convert.ToString(i + 1);
                double amountA = ToDouble(keyFormItem[NameOf.PARTNER + ip + NameOf.CA]);

                if (amountA > 0 && amountA <= 100.00000001)
                {
                    keyFormItem[NameOf.PARTNER + ip + NameOf.PPRATS2] = (partnerBase * amountA / 100.0);
                }
                else
                {
                    keyFormItem[NameOf.PARTNER + ip + NameOf.PPRATS2] = 0.0;
                }
            }

            return AppConstants.OKSTRING;
        }

        /// <summary>
        /// Check if we need to display rental data 
        /// </summary>
        override public bool ToBeDisplayed
        {
            get
            {
                // A property is shown when its net rental income is nonzero, or when that is zero
                // but gross income is not. ValidationMessages and CreateXML return early for
                // properties that are not shown.
                if (IsZero(keyFormItem.NetRentalIncome))
                {
                    return !IsZero(keyFormItem.GrossIncome);
                }
                return true;
            }
        }

        override protected StringCollection ValidationMessages
        {
            get
            {
                StringCollection outStr = new StringCollection();

                // Properties that are not shown produce no messages.
                if (!ToBeDisplayed) return outStr;

                // One-based property number used in the text of every message.
                int thisrph = RENTALPROP + 1;

                ValidateFiscalPeriod(outStr, GetString(keyFormItem, NameOf.LFIRSTBUS),
                                                      GetString(keyFormItem, NameOf.LSECONDBUS),
                                                      GetBoolean(keyFormItem, NameOf.BFINALYR),
                                                      NameOf.RENTAL_PROPERTY + thisrph + NameOf.PROPERTY_END);

                // A non-empty partnership number must be exactly 9 characters and must parse as an
                // Int32. Otherwise R1002 is added.
                string tString = GetString(keyFormItem, NameOf.PARTNERSHIPNO);
                if (tString.Length != 0)
                {
                    int pnum = 0;
                    if ((tString.Length != 9) || !Int32.TryParse(tString, out pnum))
                        outStr.Add(CommentHelper.Message(EventNumber.R1002, NameOf.RENTAL_PROPERTY + thisrph + NameOf.PROPERTY_END));
                }

                // A non-empty C6132 value must be 8 characters and an integer string. Both
                // failures add the same message, R1001.
                tString = GetString(keyFormItem, NameOf.C6132);
                if (tString.Length != 0)
                {
                    if (tString.Length != 8)
                    {
                        outStr.Add(CommentHelper.Message(EventNumber.R1001, NameOf.RENTAL_PROPERTY + thisrph + NameOf.PROPERTY_END));
                    }
                    else if (!StudioString.IsInteger(tString))
                    {
                        outStr.Add(CommentHelper.Message(EventNumber.R1001, NameOf.RENTAL_PROPERTY + thisrph + NameOf.PROPERTY_END));
                    }
                }

                // R1003 is added when the street is empty, or the trimmed postal code is not 6
                // characters, or IsPostalCode rejects it. An address is therefore required for
                // every shown property.
                string atDistrict = NoNull(GetString(keyFormItem, NameOf.C6131_8));
                string atPCode = GetString(keyFormItem, NameOf.C6131_9).Trim();
                if (atDistrict.Length == 0 || atPCode.Length != 6
                    || !IsPostalCode(atPCode))
                    outStr.Add(CommentHelper.Message(EventNumber.R1003, NameOf.RENTAL_PROPERTY + thisrph + NameOf.PROPERTY_END));

                // For each of the four partner slots, R1004 is added when CG is filled but CF is
                // empty. R1005 is added when the CA percentage, truncated to int, is 100 or more:
                // 99.9 passes and 100 fails.
                for (int pCount = 0; pCount < 4; pCount++)
                {
                    string iCount = Convert.ToString(pCount + 1);
                    if (GetString(NameOf.VBQ, NameOf.PARTNER + iCount + NameOf.CG).Length != 0)
                    {
                        if (GetString(NameOf.VBQ, NameOf.PARTNER + iCount + NameOf.CF).Length == 0)
                        {
                            outStr.Add(CommentHelper.Message(EventNumber.R1004, NameOf.RENTAL_PROPERTY + thisrph + NameOf.PROPERTY_END));
                        }
                    }
                    int percent = (int)ToDouble(keyFormItem[NameOf.PARTNER + iCount + NameOf.CA]);
                    if (percent >= 100)
                    {
                        outStr.Add(CommentHelper.Message(EventNumber.R1005, NameOf.RENTAL_PROPERTY + thisrph + NameOf.PROPERTY_END));
                    }
                }

                return outStr;
            }
        }

        /// <summary>
        /// Dump the RENTALPROP info in the .Net forms xml format
        /// </summary>
        /// <param name="sw"></param>
        /// <param name="line"></param>
        /// <param name="rph"></param>
        override public int CreateXML(System.IO.StreamWriter sw, int line, int rph)
        {
            // Every write ends with character 13. line is incremented once per write and returned,
            // so the caller can continue counting from it. A property that is not shown writes
            // nothing and returns line unchanged.
            char newLine = System.Convert.ToChar(13);

            if (!ToBeDisplayed) return line;

            string prefix = Convert.ToString(rph);

            sw.Write(NameOf.OBEGIN + prefix + newLine);
            line++;
            sw.Write(NameOf.T2BLK + newLine);
            line++;

            // The business identifier is the concatenation of three fields. It is written only
            // when that result is non-empty.
            string s = GetString(keyFormItem, NameOf.C6131_1) + GetString(keyFormItem, NameOf.C6131_2) + GetString(keyFormItem, NameOf.C6131_4);
            if (s.Length != 0)
            {
                sw.Write(NameOf.FORM_ID + s + newLine);
                line++;
            }

            sw.Write(NameOf.LSIN + GetString(keyFormItem, NameOf.NAICS) + newLine);
            line++;

            s = GetString(keyFormItem, NameOf.PARTNERSHIPNO);
            // The partnership number is written only when it is exactly 9 characters, and C6132
            // only when it is exactly 8.
            if (s.Length == 9)
            {
                sw.Write("<A100301>" + s + newLine);
                line++;
            }
            s = GetString(keyFormItem, NameOf.C6132);
            if (s.Length == 8)
            {
                sw.Write("<A100302>" + s + newLine);
                line++;
            }

            sw.Write(NameOf.C6131_6 + GetString(keyFormItem, NameOf.LFIRSTBUS) + newLine);
            line++;
            sw.Write(NameOf.LFTP + GetString(keyFormItem, NameOf.LSECONDBUS) + newLine);
            line++;
            // The business name is cleaned, replaced by NULLSTRING when empty, and cut to 30
            // characters.
            s = CleanName(GetString(keyFormItem, NameOf.BUSNAME));
            if (s.Length == 0)
                s = AppConstants.NULLSTRING;
            else if (s.Length > 30)
                s = s.Substring(0, 30);
            sw.Write(NameOf.LFDISTRICT + s + newLine);
            line++;
            s = NoNull(GetString(keyFormItem, NameOf.C6131_8)); //street address
            string t = GetString(keyFormItem, NameOf.C6131_9); //postal code
            // The address line is written only when both street and postal code are non-empty,
            // with the street cut to 30 characters.
            if (s.Length != 0 && t.Length != 0)
            {
                if (s.Length > 30)
                    s = s.Substring(0, 30);
                sw.Write(NameOf.STTTA + s + "'>" + t + newLine);
                line++;
            }

            sw.Write(NameOf.LT + newLine);
            line++;
            if (GetBoolean(keyFormItem, NameOf.BFINALYR))
            {
                sw.Write(NameOf.FINAL_BUS + newLine);
                line++;
            }
            if (IsValid(keyFormItem.PercentOwned))
            {
                // The percentage times 100 is truncated and left-padded with QUOTE to 4
                // characters. It is written only when the result is exactly 4 characters: 25.5
                // gives 2550, 7 gives QUOTE + 700, and 100 gives 10000, which is skipped.
                int iPart = (int)(keyFormItem.PercentOwned * 100.0);
                string iPartStr = Convert.ToString(iPart);
                while (iPartStr.Length < 4)
                    iPartStr = AppConstants.QUOTE + iPartStr;
                if (iPartStr.Length == 4)
                {
                    sw.Write(NameOf.PERCENT + iPartStr + newLine);
                    line++;
                }
            }

            //get where are partners
            bool[] thisPartner = new bool[5];
            // A partner slot counts as present when either CG or CF is non-empty. Only four of the
            // five flags are ever set.
            bool atLeastOnePartner = false;
            for (int i = 0; i < 4; i++)
            {
                if (!GetString(NameOf.VBQ, NameOf.PARTNER + Convert.ToString(i + 1) + NameOf.CG).Equals("") ||
                    !GetString(NameOf.VBQ, NameOf.PARTNER + Convert.ToString(i + 1) + NameOf.CF).Equals(""))
                {
                    thisPartner[i] = true;
                    atLeastOnePartner = true;
                }
                else
                {
                    thisPartner[i] = false;
                }
            }

            if (atLeastOnePartner)
            {
                // Present partners are numbered consecutively from 1, so slots 1 and 3 are written
                // as partners 1 and 2.
                int partNum = 1;
                for (int i = 0; i < 4; i++)
                {
                    if (thisPartner[i])
                    {
                        string iStr = Convert.ToString(i + 1);
                        // The partner's PSIN is written only when it is 8 characters long;
                        // otherwise BLANK is written.
                        s = GetString(NameOf.VBQ, NameOf.PARTNER + iStr + NameOf.PSIN);
                        if (s.Length != 8)
                            s = AppConstants.BLANK;
                        sw.Write("<A" + Convert.ToString(partNum) + newLine);
                        line++;
                        sw.Write(NameOf.A1 + s + newLine);
                        line++;
                        // Name layout: with CF empty, CG goes under A2 followed by a bare A3. With
                        // CG empty, a bare A4 is followed by CF under A5. With both filled, A2 and
                        // A5 carry them. Each name passes through CleanBody with a limit of 30.
                        if (GetString(NameOf.VBQ, NameOf.PARTNER + iStr + NameOf.CF).Equals(""))
                        {
                            sw.Write(NameOf.A2 + CleanBody(GetString(NameOf.VBQ, NameOf.PARTNER + iStr + NameOf.CG), 30) + newLine);
                            line++;
                            sw.Write(NameOf.A3 + newLine);
                            line++;
                        }
                        else if (GetString(NameOf.VBQ, NameOf.PARTNER + iStr + NameOf.CG).Equals(""))
                        {
                            sw.Write(NameOf.A4 + newLine);
                            line++;
                            sw.Write(NameOf.A5 + CleanBody(GetString(NameOf.VBQ, NameOf.PARTNER + iStr + NameOf.CF), 30) + newLine);
                            line++;
                        }
                        else
                        {
                            sw.Write(NameOf.A2 + CleanBody(GetString(NameOf.VBQ, NameOf.PARTNER + iStr + NameOf.CG), 30) + newLine);
                            line++;
                            sw.Write(NameOf.A5 + CleanBody(GetString(NameOf.VBQ, NameOf.PARTNER + iStr + NameOf.CF), 30) + newLine);
                            line++;
                        }
                        // The partner percentage times 10000 is truncated and, when nonzero,
                        // padded with QUOTE to 6 characters and then cut to the first six. So 40
                        // gives 400000, and 100 gives 1000000 cut to 100000.
                        int iPart = (int)(ToDouble(keyFormItem[NameOf.PARTNER + iStr + NameOf.CA]) * 10000);
                        if (iPart != 0)
                        {
                            string iPartStr = Convert.ToString(iPart);
                            while (iPartStr.Length < 6)
                                iPartStr = AppConstants.QUOTE + iPartStr;
                            iPartStr = iPartStr.Substring(0, 6);
                            sw.Write(NameOf.TXSHN + iPartStr + newLine);
                            line++;
                        }
                        partNum++;
                    }
                }
            }
            sw.Write(NameOf.T2END + newLine);
            line++;

            //do the 2nd part
            int i1;
            // Each LineDictionary row reads its field from the XQQ row when its third column is
            // NO, and from the VBQ row otherwise. A line is written only when the amount truncates
            // to a nonzero int, and it is rounded and truncated so 1234.99 writes 1234 while 0.75
            // is skipped.
            for (i1 = 0; i1 < LineDictionary.GetLength(0); i1++)
            {
                DataRow tRow;
                if (LineDictionary[i1, 2].Equals(AppConstants.NO)) tRow = taxableIncomeItem;
                else tRow = keyFormItem;
                double fAmount = ToDouble(tRow[LineDictionary[i1, 1]]);
                if ((int)fAmount != 0)
                {
                    fAmount = System.Math.Round(fAmount, 2);
                    s = System.Convert.ToString((int)fAmount);
                    sw.Write(NameOf.RETLN + LineDictionary[i1, 0] + "'>" + s + newLine);
                    line++;
                }
            }


            // An extra NULL_OBEGIN line is written when NetIncome truncates to 0.
            if ((int)keyFormItem.NetIncome == 0)
            {
                sw.Write(NameOf.NULL_OBEGIN + newLine);
                line++;
            }

            return line;
        }

        /// <summary>
        /// Dump the rental info in .Net schema format
        /// </summary>
        /// <param name="sink"></param>
        /// <param name="rph"></param>
        override public void CreateNET(SelectedFinancialDataType sink, int rph)
        {
            RealEstateRentalDataType realData = new RealEstateRentalDataType();
            string businessId = GetString(keyFormItem, NameOf.C6131_1) +
                GetString(keyFormItem, NameOf.C6131_2) + GetString(keyFormItem, NameOf.C6131_4);
            // The business number is set only when the three concatenated parts total exactly 15
            // characters.
            if (businessId.Length == 15)
                realData.BusinessNumber = businessId;
            // NAICS is reset to RENTAL_NAICS before it is read into the output.
            keyFormItem.NAICS = NameOf.RENTAL_NAICS;

            realData.NAICSCode = GetString(keyFormItem, NameOf.NAICS);
            string s = GetString(keyFormItem, NameOf.PARTNERSHIPNO);
            if (s.Length == 9)
                realData.PartnershipNumber = s;
            s = GetString(keyFormItem, NameOf.C6132);
            if (s.Length == 8)
                realData.TaxShelterNumber = s;
            realData.FiscalPeriodStartDate = NETDate(GetString(keyFormItem, NameOf.LFIRSTBUS));
            realData.FiscalPeriodEndDate = NETDate(GetString(keyFormItem, NameOf.LSECONDBUS));
            s = NoNull(GetString(keyFormItem, NameOf.C6131_8));
            string t = GetString(keyFormItem, NameOf.C6131_9); //postal code
            // The address is set only when the street is non-empty and the postal code is exactly
            // 6 characters. The street is cut to 30 characters.
            if (s.Length != 0)
            {
                if (t.Length == 6)
                {
                    realData.BusinessAddress = new BusinessAddressType();
                    if (s.Length > 30) s = s.Substring(0, 30);
                    realData.BusinessAddress.BusinessAddressStreetText = new BusinessAddressStreetText();
                    realData.BusinessAddress.BusinessAddressStreetText.Value = s;
                    realData.BusinessAddress.AddressPostalCode = t;
                }
            }
            // The final-year indicator is always marked as specified: Item1 when BFINALYR is set,
            // Item2 otherwise.
            if (GetBoolean(keyFormItem, NameOf.BFINALYR))
            {
                realData.FinalBusinessYearIndicator = FinalBusinessYearIndicator.Item1;
            }
            else
            {
                realData.FinalBusinessYearIndicator = FinalBusinessYearIndicator.Item2;
            }
            realData.FinalBusinessYearIndicatorSpecified = true;

            if (IsValid(keyFormItem.PercentOwned))
            {
                // Uses the same 4-character percentage encoding as CreateXML. Values that do not
                // come out at 4 characters are left unspecified.
                int iPart = (int)(keyFormItem.PercentOwned * 100.0);
                string iPartStr = Convert.ToString(iPart);
                while (iPartStr.Length < 4)
                    iPartStr = AppConstants.QUOTE + iPartStr;
                if (iPartStr.Length == 4)
                {
                    realData.BusinessOwnershipPercent = iPartStr;
                    realData.BusinessOwnershipPercentSpecified = true;
                }
            }

            bool[] thisPartner = new bool[5];
            // partNum counts the present partners to size the array, and pf fills it in slot order
            // without gaps.
            int partNum = 0;
            for (int i = 0; i < 4; i++)
            {
                if (!GetString(NameOf.VBQ, NameOf.PARTNER + Convert.ToString(i + 1) + NameOf.CG).Equals("") ||
                    !GetString(NameOf.VBQ, NameOf.PARTNER + Convert.ToString(i + 1) + NameOf.CF).Equals(""))
                {
                    thisPartner[i] = true;
                    partNum++;
                }
                else
                {
                    thisPartner[i] = false;
                }
            }

            if (partNum != 0)
            {
                int pf = 0;
                realData.PartnerCoOwnerData = new PartnerCoOwnerDataType[partNum];
                for (int i = 0; i < 4; i++)
                {
                    if (thisPartner[i])
                    {
                        PartnerCoOwnerDataType part = new PartnerCoOwnerDataType();
                        realData.PartnerCoOwnerData[pf++] = part;
                        string iStr = Convert.ToString(i + 1);
                        // PartnerName is created on first need. The given name comes from CG and
                        // the family name from CF, each through CleanBody limited to 30.
                        if (GetString(NameOf.VBQ, NameOf.PARTNER + iStr + NameOf.CG).Length != 0)
                        {
                            part.PartnerName = new IndividualNameType();
                            part.PartnerName.GivenName = new GivenName1();
                            part.PartnerName.GivenName.Value = CleanBody(GetString(NameOf.VBQ, NameOf.PARTNER + iStr + NameOf.CG), 30);
                        }
                        if (!GetString(NameOf.VBQ, NameOf.PARTNER + iStr + NameOf.CF).Equals(""))
                        {
                            if (part.PartnerName == null) part.PartnerName = new IndividualNameType();
                            part.PartnerName.FamilyName = new FamilyName1();
                            part.PartnerName.FamilyName.Value = CleanBody(GetString(NameOf.VBQ, NameOf.PARTNER + iStr + NameOf.CF), 30);
                        }
                        // The partner percentage times 10000 is set only when it is above 0 and
                        // below 1000000. A share of 100% or more is omitted.
                        int iPart = (int)(ToDouble(keyFormItem[NameOf.PARTNER + iStr + NameOf.CA]) * 10000);
                        if (iPart > 0 && iPart < ((100.0) * 10000))
                        {
                            part.PartnerBusinessOwnershipPercent = iPart;
                        }
                    }
                }
            }
            // Counts the lines first so the array can be sized exactly. The fill loop below must
            // use the same test, (int)Math.Round(amount, 2) != 0, or it would overrun or leave
            // empty entries. Because of the rounding, 0.999 counts here while CreateXML skips it.
            int actualCount = 0;
            for (int boxIndex = 0; boxIndex < LineDictionary.GetLength(0); boxIndex++)
            {
                DataRow tRow;
                if (LineDictionary[boxIndex, 2].Equals(AppConstants.NO)) tRow = taxableIncomeItem;
                else tRow = keyFormItem;
                double fAmount = ToDouble(tRow[LineDictionary[boxIndex, 1]]);
                if ((int)Math.Round(fAmount, 2) != 0)
                    actualCount++;

            }

            // One more slot is reserved for the zero-income line whenever NetIncome truncates to
            // 0.
            if ((int)keyFormItem.NetIncome == 0) actualCount++;
            GenericReturnLineType[] formLine = new GenericReturnLineType[actualCount];
            //Now do the second part
            int j = 0;
            for (int i1 = 0; i1 < LineDictionary.GetLength(0); i1++)
            {
                DataRow tRow;
                if (LineDictionary[i1, 2].Equals(AppConstants.NO)) tRow = taxableIncomeItem;
                else tRow = keyFormItem;
                double fAmount = ToDouble(tRow[LineDictionary[i1, 1]]);
                // Each written amount is rounded to 2 places and then truncated to int.
                if ((int)Math.Round(fAmount, 2) != 0)
                    formLine[j++] = AddFormLine(LineDictionary[i1, 0], (int)Math.Round(fAmount, 2));
            }

            if ((int)keyFormItem.NetIncome == 0)
            {
                // The zero-income marker line T2SCH1_ZERO_LINE is filled in with the value 1 in
                // the last reserved slot.
                formLine[j] =  AddFormLine(AppConstants.T2SCH1_ZERO_LINE, 1);
            }
            realData.ReturnLine = formLine;
            // The item and its element name are set together, so the sink knows which choice the
            // item holds.
            sink.Item = realData;
            sink.ItemElementName = ZenleRex.TaxEngine2014.CRAXML.ItemChoiceType.RealEstateRentalData;          
        }

        /// <summary>
        /// Dump the RENTALPROP info in the fixed format
        /// </summary>
        override public string CreateMRF()
        {
            // Builds one fixed-layout record by appending fields in a fixed order. Field order and
            // widths must be kept. The SIN comes from tYearInfo, the name and street are sized to
            // 30 by PadRightX, the postal code to 6 with spaces, and the partnership number to 9
            // with '0'.
            string outStr = AppConstants.YES;
            outStr += AppConstants.CHAR95;
            outStr += AppConstants.QUOTE;
            outStr += NameOf.RENTAL_NAICS;
            outStr += tYearInfo.SIN.ToString();
            outStr += PadRightX(CleanName(GetString(keyFormItem, NameOf.BUSNAME)), 30);
            outStr += PadRightX(NoNull(GetString(keyFormItem, NameOf.C6131_8)), 30);
            outStr += PadRightX(GetString(keyFormItem, NameOf.C6131_9), 6, ' ');
            outStr += GetString(keyFormItem, NameOf.LFIRSTBUS);
            outStr += GetString(keyFormItem, NameOf.LSECONDBUS);
            outStr += PadRightX(GetString(keyFormItem, NameOf.PARTNERSHIPNO), 9, '0');

            // The percentage field stays BLANK4 unless PercentOwned is not null, is valid and is
            // not 100. Otherwise it is the percentage times 100, truncated and left-padded with
            // QUOTE to 4 characters.
            string iStr = AppConstants.BLANK4;
            if (!keyFormItem.IsPercentOwnedNull())
            {
                if (IsValid(keyFormItem.PercentOwned))
                {
                    if (!DoubleEquals(keyFormItem.PercentOwned, 100.0))
                    {
                        int iPart = (int)(keyFormItem.PercentOwned * 100.0);
                        iStr = Convert.ToString(iPart);
                        while (iStr.Length < 4)
                            iStr = AppConstants.QUOTE + iStr;
                    }
                }
            }
            outStr += iStr;
            outStr += PadRightX(GetString(keyFormItem, NameOf.C6132), 8, ' ');

            // The final-year flag is written as YES or NO.
            if (GetBoolean(keyFormItem, NameOf.BFINALYR))
                outStr += AppConstants.YES;
            else
                outStr += AppConstants.NO;
            // The business identifier is padded to 15 characters, followed by COMMA and two
            // 96-wide fields built from NULLSTRING.
            string s = GetString(keyFormItem, NameOf.C6131_1) + GetString(keyFormItem, NameOf.C6131_2) + GetString(keyFormItem, NameOf.C6131_4);
            outStr += PadRightX(s, 15);
            outStr += AppConstants.COMMA;
            outStr += PadRightX(AppConstants.NULLSTRING, 96);
            outStr += PadRightX(AppConstants.NULLSTRING, 96);
            outStr += AppConstants.CLOSEPAREN;
            // Only partner slots 1 to 3 go into this record. Each contributes a cleaned given
            // name, a family name, a PSIN padded with '0' to 8, and a six-character percentage
            // built as in CreateXML, or BLANK6 when it is 0.
            for (int i = 0; i < 3; i++)
            {
                iStr = Convert.ToString(i + 1);
                outStr += PadRightX(CleanName(GetString(NameOf.VBQ, NameOf.PARTNER + iStr + NameOf.CG)), 30);
                outStr += PadRightX(GetString(NameOf.VBQ, NameOf.PARTNER + iStr + NameOf.CF), 30);
                outStr += PadRightX(GetString(NameOf.VBQ, NameOf.PARTNER + iStr + NameOf.PSIN), 8, '0');
                s = AppConstants.BLANK6;
                int iPart = (int)(ToDouble(keyFormItem[NameOf.PARTNER + iStr + NameOf.CA]) * (double)10000);
                if (iPart != 0)
                {
                    s = Convert.ToString(iPart);
                    while (s.Length < 6)
                        s = AppConstants.QUOTE + s;
                    s = s.Substring(0, 6);
                }
                outStr += s;
            }

            // Amount lines are joined with SEMICOLON. Each is the line code, then MINUS when the
            // amount is negative, then the integer part of its absolute value, so -1234.56 gives
            // code + MINUS + 1234. Only valid amounts whose rounded value truncates to nonzero are
            // included.
            bool firstUse = true;
            for (int i1 = 0; i1 < LineDictionary.GetLength(0); i1++)
            {
                DataRow tRow;
                if (LineDictionary[i1, 2].Equals(AppConstants.NO)) tRow = taxableIncomeItem;
                else tRow = keyFormItem;
                double fAmount = ToDouble(tRow[LineDictionary[i1, 1]]);
                if (IsValid(fAmount))
                {
                    fAmount = System.Math.Round(fAmount, 2);
                    if ((int)fAmount != 0)
                    {
                        if (!firstUse) outStr += AppConstants.SEMICOLON;
                        else firstUse = false;
                        s = Convert.ToString((int)System.Math.Abs(fAmount));
                        outStr += LineDictionary[i1, 0] + ((fAmount < 0.0) ? AppConstants.MINUS : "")  + s;
                    }
                }
            }
            // MRFZERO is appended only when NetIncome is exactly 0.0. The XML and NET outputs
            // instead test the truncated value.
            if (keyFormItem.NetIncome == 0.0)
            {
                outStr += AppConstants.MRFZERO;
            }

            outStr += AppConstants.CLOSE;

            return outStr;
        }
    }
}
