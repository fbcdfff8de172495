/*
 * Holds shared helpers for the partial class DSB. They cover a check-digit test on numeric text,
 * flag properties built from TJ tests on CK members, and totals, maxima and counts over DataTables
 * fetched through L.YQ. Other helpers write at row U, do floor-at-zero and cent-rounding
 * arithmetic, and test cell text against DER.Z lookup values. Nearly every helper swallows
 * exceptions and falls back to 0, false or no write, so a missing table, column or row shows up as
 * a neutral value rather than an error. VU must run before JU or UU read anything current. ZV
 * clears AK.BZ before choosing 1 or 2.
 */
using System;
using ZenleRex.TaxEngine2014.TaxDataRep;
using DER = A.C;
using System.Data;

namespace A
{
    public abstract partial class DSB : RSB
    {
        #region Validation Methods
        /// <summary>
        /// Validates a check digit in the style of Luhn. Digits are weighted 1 and 2 alternately
        /// from the right, the two-digit products contribute their digit sums, and the last digit
        /// must make the total a multiple of ten. For example, "12345674" has products
        /// 2,2,6,4,10,6,14, digit sum 26, expected digit 10-6=4, so it passes.
        /// </summary>
        protected bool YU(string number)
        {
            try
            {
                // Rejects text that Int32 parsing can't read or that overflows an int.
                Convert.ToInt32(number);
            }
            catch (Exception)
            {
                return false;
            }
            int j,i;
            string padded=number;
            // Text shorter than eight characters is prepended with DER.Z(100) repeatedly; longer
            // text is kept as is.
            while(padded.Length<8)
            {
                padded=DER.Z(100) +padded;
            }
            i=padded.Length;
            int[] digits = new int[i];
            int[] weights = new int[i];
            int[] products = new int[i];

            for (j = 0; j < i; j++)
            {
                // Every character must be a single digit, so a leading minus sign that
                // Convert.ToInt32 accepted still fails here.
                if (!Int32.TryParse(padded.Substring(j, 1), out digits[j]))
                    return false;
            }

            j = i - 1;
            int counter = 0;
            for (; j >= 0; j--)
            {
                // The rightmost position gets weight 1 and the weights alternate 2,1,2 going left.
                weights[j] = counter++ % 2 + 1;
            }

            // The last digit is the check digit and takes no part in the sum.
            weights[i - 1] = 0;

            for (j = 0; j < i - 1; j++)
            {
                products[j] = digits[j] * weights[j];
            }

            // The products are joined as text so that a two-digit product such as 14 adds 1+4
            // rather than 14.
            string productDigits = "";

            for (j = 0; j < i - 1; j++)
            {
                productDigits += Convert.ToString(products[j]);
            }

            int[] digitValues = new int[productDigits.Length];

            j = 0;
            while (j < productDigits.Length)
            {
                digitValues[j] = Convert.ToInt32(productDigits.Substring(j, 1));
                j++;
            }

            int sum = 0;
            j = 0;
            while (j < productDigits.Length)
            {
                sum += digitValues[j];
                j++;
            }

            // A remainder of 0 maps to an expected digit of 0; otherwise the expected digit is 10
            // minus the remainder.
            return (10 - (sum % 10 != 0 ? sum % 10 : 10)) == digits[i - 1] ? true : false;
        }

        /// <summary>
        /// True when any one of five CK members passes TJ.
        /// </summary>
        public bool OU
        {
            get
            {
                if (TJ(CK.EK) || TJ(CK.TK) || TJ(CK.NK) ||
                    TJ(CK.UK) || TJ(CK.KZ))
                    return true;
                return false;
            }
        }

        public bool WU
        {
            get
            {
                // Same test as OU over a different set of six CK members.
                if (TJ(CK.ZK) || TJ(CK.AK) || TJ(CK.PK) ||
                    TJ(CK.JK) || TJ(CK.VK) || TJ(CK.BZ))
                    return true;
                return false;
            }
        }

        public string GU(string tableName)
        {
            return this.L.DB(tableName);
        }

        /// <summary>
        /// Returns true once two rows hold a value in the column that passes TJ. A null table, or
        /// one with at most one row, gives false. The loop stops as soon as the count reaches two.
        /// Any cell that neither casts nor converts to double, such as a DBNull, makes the whole
        /// answer false.
        /// </summary>
        protected bool MU(string tableName, string columnName)
        {
            DataTable table = this.L.YQ(tableName);

            //Can't work with only one row - forget it
            if (table == null)
                return false;
            if (table.Rows.Count <= 1)
                return false;
            int count = 0;
            int i = 0;
            double value;
            while (i < table.Rows.Count && count <= 1)
            {
                try
                {
                    value = (double)table.Rows[i][columnName];
                    if (TJ(value))
                        count++;
                }
                catch (Exception)
                {
                    try
                    {
                        value = Convert.ToDouble(table.Rows[i][columnName]);
                        if (TJ(value))
                            count++;
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }
                i++;
            }
            return count > 1;
        }

        protected double EU(string tableName, string columnName)
        {
            return EU(this.L.YQ(tableName), columnName);
        }

        /// <summary>
        /// Sums a column as doubles. Null cells and cells that can't be converted are skipped, and
        /// a null table returns 0. A column name the table lacks yields 0, because every row's read
        /// fails and is skipped.
        /// </summary>
        protected double EU(DataTable sourceTable, string columnName)
        {
            if (sourceTable == null)
                return 0;

            double totalValue = 0;
            DataColumn column = null;
            try { column = sourceTable.Columns[columnName]; }
            catch (Exception) { }

            int i = 0;
            while (i < sourceTable.Rows.Count)
            {
                try
                {
                    if (!sourceTable.Rows[i].IsNull(column))
                        totalValue += (double)sourceTable.Rows[i][column.Ordinal];
                }
                catch (Exception)
                {
                    try
                    {
                        totalValue += Convert.ToDouble(sourceTable.Rows[i][column.Ordinal]);
                    }
                    catch (Exception) { }
                }
                i++;
            }
            return totalValue;
        }

        /// <summary>
        /// Integer version of the column sum, with the same skipping of null and unconvertible
        /// cells.
        /// </summary>
        protected int AU(DataTable sourceTable, string columnName)
        {
            if (sourceTable == null)
                return 0;

            int totalValue = 0;
            int i = 0;
            while (i < sourceTable.Rows.Count)
            {
                try
                {
                    if (!sourceTable.Rows[i].IsNull(sourceTable.Columns[columnName]))
                        totalValue += (int)sourceTable.Rows[i][columnName];
                }
                catch (Exception)
                {
                    try
                    {
                        totalValue += Convert.ToInt32(sourceTable.Rows[i][columnName]);
                    }
                    catch (Exception) { }
                }
                i++;
            }
            return totalValue;
        }

        /// <summary>
        /// Returns the column maximum. Because it starts from 0, an empty table or a column of only
        /// negative values returns 0.
        /// </summary>
        protected int HU(DataTable sourceTable, string columnName)
        {
            if (sourceTable == null)
                return 0;

            int totalValue = 0;
            int i = 0;
            while (i < sourceTable.Rows.Count)
            {
                try
                {
                    if (!sourceTable.Rows[i].IsNull(sourceTable.Columns[columnName]))
                    {
                        if ((int)sourceTable.Rows[i][columnName] > totalValue)
                            totalValue = (int)sourceTable.Rows[i][columnName];
                    }
                }
                catch (Exception)
                {
                    try
                    {
                        int converted = Convert.ToInt32(sourceTable.Rows[i][columnName]);
                        if (converted > totalValue)
                            totalValue = converted;
                    }
                    catch (Exception) { }
                }
                i++;
            }
            return totalValue;
        }

        //This is the ghetto way of doing this, but it removes STAGGERING amounts of code just to reference the 
        //form number if you reference this from outside the int
        protected double EU(int formNum, string tableName, string columnName)
        {
            double total = 0;
            // The form lookup and the YQ call sit outside any try, so only the per-row reads are
            // guarded.
            RMR formRep = NGR.TZ(formNum);
            DataTable table = formRep.YQ(tableName);
            if (table == null)
                return 0;
            int i = 0;
            while (i < table.Rows.Count)
            {
                try
                {
                    if (!table.Rows[i].IsNull(table.Columns[columnName]))
                        total += (double)table.Rows[i][columnName];
                }
                catch (Exception)
                {
                    try
                    {
                        total += Convert.ToDouble(table.Rows[i][columnName]);
                    }
                    catch (Exception) { }
                }
                i++;
            }
            return total;
        }
        #endregion

        #region Database Conveniance Methods

        /// <summary>
        /// Both overloads delegate to L.TC, one by column name and one by table.
        /// </summary>
        protected double SU(string columnName)
        {
            return this.L.TC(columnName);
        }

        protected double SU(DataTable offLimitsTable)
        {
            return this.L.TC(offLimitsTable);
        }

        protected DataRowCollection IU(string table)
        {
            int rowId = Convert.ToInt32(this.L.YQ(DER.Z(799)).Rows[this.U][DER.Z(7019)]);
            // Returns the table's live row collection, so changes through it affect the table;
            // gives null when L.YQ finds no table.
            DataTable sourceTable = this.L.YQ(table);
            if (sourceTable == null)
                return null;
            return sourceTable.Rows;
        }

        /// <summary>
        /// These overloads write at row U unless a row index is given. A missing table, column or
        /// row leaves the data unchanged without any signal.
        /// </summary>
        protected void TU(DataTable targetTable, string columnName, double value)
        {
            try
            {
                targetTable.Rows[this.U][columnName] = value;
            }
            catch (Exception)
            {
            }
        }

        protected void TU(string tableName, string columnName, double value)
        {
            try
            {
                this.L.YQ(tableName).Rows[this.U][columnName] = value;
            }
            catch (Exception)
            {
            }
        }

        protected void TU(string tableName, string columnName, int rowIndex, double value)
        {
            try
            {
                this.L.YQ(tableName).Rows[rowIndex][columnName] = value;
            }
            catch (Exception)
            {
            }
        }

        protected void TU(DataTable targetTable, string columnName, int rowIndex, double value)
        {
            try
            {
                targetTable.Rows[rowIndex][columnName] = value;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Floors the difference at zero: 100 minus 150 gives 0, not -50.
        /// </summary>
        protected double PU(double amount, double deduction)
        {
            double num = amount - deduction;
            return (num < 0) ? 0 : num;
        }

        /// <summary>
        /// The amount is rounded to cents before multiplying and the product is rounded again, both
        /// away from zero. For example, 12.34 × 0.15 = 1.851, which gives 1.85.
        /// </summary>
        protected double LU(double amount, double rate)
        {
            double product = Math.Round(amount, 2, MidpointRounding.AwayFromZero) * rate;
            return Math.Round(product, 2, MidpointRounding.AwayFromZero);
        }
        #endregion

        #region Shared Variables

        /// <summary>
        /// Reports JK and UU reports UK, as last set by VU.
        /// </summary>
        public bool JU
        {
            get { return JK; }
        }

        public bool UU
        {
            get { return UK; }
        }
        #endregion

        protected void VU()
        {
            // UK is set first because JK reads it. JK is true when UK is true or when the AK field
            // read through SJ equals DER.Z(390).
            UK = QK.IK.Equals(DER.Z(366)) || QK.IK.Equals(DER.Z(369));
            JK = UK ||
                SJ(AK, DER.Z(1040)).Equals(DER.Z(390)) ? true : false;
        }

        /// <summary>
        /// Case-insensitive match against two lookup values; a null parameter lands in the catch
        /// and gives false.
        /// </summary>
        protected bool XV(string parameter)
        {
            try
            {
                if (parameter.ToUpper().Equals(DER.Z(3044)))
                    return true;
                else if (parameter.ToUpper().Equals(DER.Z(7026)))
                    return true;
            }
            catch (Exception) { }
            return false;
        }

        /// <summary>
        /// A null cell gives false. Cell text that equals the column name itself, compared
        /// case-sensitively, also counts as true.
        /// </summary>
        protected bool XV(DataRow thisRow, string thisColumn)
        {
            try
            {
                if (thisRow.IsNull(thisColumn))
                    return false;
                string cellText = thisRow[thisColumn].ToString();
                if (cellText.ToUpper().Equals(DER.Z(3044)))
                    return true;
                else if (cellText.ToUpper().Equals(DER.Z(7026)))
                    return true;
                else if (cellText.Equals(thisColumn))
                    return true;
            }
            catch (Exception) { }
            return false;
        }

        /// <summary>
        /// Unlike the row overload, this comparison is case-sensitive and its second accepted value
        /// is DER.Z(390).
        /// </summary>
        protected bool XV(string tableName, string columnName)
        {
            try
            {
                string cellText = SJ(tableName, columnName);
                if (cellText.Equals(DER.Z(3044)))
                    return true;
                else if (cellText.Equals(DER.Z(390)))
                    return true;
                else if (cellText.Equals(columnName))
                    return true;
            }
            catch (Exception) { }
            return false;
        }

        /// <summary>
        /// Only the first row is read; an empty or null table gives false through the catch.
        /// </summary>
        protected bool XV(DataTable table, string columnName)
        {
            try
            {
                return XV(table.Rows[0], columnName);
            }
            catch (Exception) { }
            return false;
        }

        /// <summary>
        /// Same three-way match as the table-and-column overload, read at an explicit row.
        /// </summary>
        protected bool XV(string tableName, string columnName, int rowIndex)
        {
            try
            {
                string cellText = SJ(tableName, columnName, rowIndex);
                if (cellText.Equals(DER.Z(3044)))
                    return true;
                else if (cellText.Equals(DER.Z(390)))
                    return true;
                else if (cellText.Equals(columnName))
                    return true;
            }
            catch (Exception) { }
            return false;
        }

        /// <summary>
        /// Same match, with the cell text read from another form through L.UC.
        /// </summary>
        protected bool XV(int formNum, string tableName, string columnName)
        {
            try
            {
                string cellText = L.UC(formNum, tableName, columnName);

                if (cellText.Equals(DER.Z(3044)))
                    return true;
                else if (cellText.Equals(DER.Z(390)))
                    return true;
                else if (cellText.Equals(columnName))
                    return true;
            }
            catch (Exception) { }
            return false;
        }

        protected double KV(Object value)
        {
            try
            {
                return Convert.ToDouble(value);
            }
            catch (Exception) { return 0; }
        }

        /// <summary>
        /// Sets AK.BZ to 1 when WI matches DER.Z(1097), the first DER.Z(1068) column sum passes NJ
        /// and the second passes TJ. It sets 2 when WI doesn't match and NJ and TJ swap roles.
        /// Either way HJ must not be positive, and OJ() must be at least 70 or the DER.Z(4405) sum
        /// must pass TJ.
        /// </summary>
        protected void ZV()
        {
            bool isMatchingCode=WI.Equals(DER.Z(1097));

            // Cleared first so a stale value doesn't survive when no branch matches.
            AK.BZ = 0;

            bool hasAmount = HJ(DER.Z(3907), DER.Z(1911)) > 0 ? true : false;

            if (isMatchingCode && hasAmount == false && OJ() >= 70 &&
                NJ(EU(DER.Z(1068), DER.Z(4474))) &&
                TJ(EU(DER.Z(1068), DER.Z(3658))))
                AK.BZ = 1;

            else if (isMatchingCode && hasAmount == false &&
                    NJ(EU(DER.Z(1068), DER.Z(4474))) &&
                    TJ(EU(DER.Z(1068), DER.Z(3658))) &&
                    TJ(EU(DER.Z(4405), DER.Z(3976))))
                AK.BZ = 1;

            else if (isMatchingCode == false && hasAmount == false && OJ() >= 70 &&
                    TJ(EU(DER.Z(1068), DER.Z(4474))) &&
                    NJ(EU(DER.Z(1068), DER.Z(3658))))
                AK.BZ = 2;

            else if (isMatchingCode == false && hasAmount == false &&
                    TJ(EU(DER.Z(1068), DER.Z(4474))) &&
                    NJ(EU(DER.Z(1068), DER.Z(3658))) &&
                    TJ(EU(DER.Z(4405), DER.Z(3976))))
                AK.BZ = 2;

        }

        /// <summary>
        /// Returns 1 or 0. How it decides depends on whether WI equals DER.Z(794), DER.Z(4994) or
        /// neither, and any exception gives 0.
        /// </summary>
        protected int BV
        {
            get
            {
                try
                {
                    if (WI.Equals(DER.Z(794)))
                    {
                        if (XV(WK, DER.Z(7033)))
                            return 1;
                        return 0;
                    }
                    if (WI.Equals(DER.Z(4994)))
                    {
                        // Any one of three fields in the DER.Z(7046) table being non-empty is
                        // enough.
                        if (SJ(DER.Z(7046), DER.Z(4999)).Length > 0
                            || SJ(DER.Z(7046), DER.Z(5010)).Length > 0
                            || SJ(DER.Z(7046), DER.Z(5021)).Length > 0)
                            return 1;

                        return 0;
                    }
                    // For all other WI values, the same three fields are read from WK.
                    bool hasBranchId = SJ(WK, DER.Z(4999)).Length > 0
                            || SJ(WK, DER.Z(5010)).Length > 0
                            || SJ(WK, DER.Z(5021)).Length > 0;

                    // With a field filled, the result is 0 only when AK.HK is 1 and WI equals
                    // DER.Z(330).
                    if (hasBranchId && (AK.HK != 1 || !WI.Equals(DER.Z(330))))
                        return 1;

                    return 0;


                }
                catch (Exception) { }
                return 0;
            }
        }

        /// <summary>
        /// Implemented in poorly designed code of limited scope.  Do not use.
        /// </summary>
        public virtual void IS(string name, FMR form, bool flag)
        {
            // Any call on the base implementation throws; a derived class has to override it
            // before it can be used.
            throw new Exception(DER.Z(7055));
        }
    }
}
