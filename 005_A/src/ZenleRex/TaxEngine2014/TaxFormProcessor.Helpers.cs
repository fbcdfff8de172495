using System;
using System.Data;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;

namespace ZenleRex.TaxEngine2014
{
    /// <summary>
    /// Value, comparison, string and XML helpers shared by every tax form processor.
    /// </summary>
    public abstract partial class TaxFormProcessor
    {
        #region Comparisons

        /// <summary>True when the value is at least 0.001 away from zero.</summary>
        protected bool Nzero(double value)
        {
            return !(value > -0.001) || !(value < 0.001);
        }

        /// <summary>True within 0.001 of zero.</summary>
        protected bool Zero(double value)
        {
            return (value > -0.001) && (value < 0.001);
        }

        /// <summary>Whole dollars only: 0.9 counts as zero.</summary>
        protected bool NzeroDol(double value)
        {
            return ((int)value) != 0;
        }

        protected bool ZeroDol(double value)
        {
            return ((int)value) == 0;
        }

        /// <summary>A boxed value that is not a double is compared as 0.</summary>
        protected bool DblEqual(object value, double target)
        {
            double number = 0.0;
            try
            {
                number = (double)value;
            }
            catch (Exception)
            {
            }
            return DblEqual(number, target);
        }

        /// <summary>Equal within 0.001, both bounds exclusive.</summary>
        protected bool DblEqual(double value, double target)
        {
            return (value > (target - 0.001)) && (value < (target + 0.001));
        }

        protected bool DblLess(double value, double target)
        {
            return !DblEqual(value, target) && (value < target);
        }

        protected bool DblGreater(double value, double target)
        {
            return !DblEqual(value, target) && (value > target);
        }

        protected bool DblGtEq(double value, double target)
        {
            return DblEqual(value, target) || (value > target);
        }

        #endregion

        #region Arithmetic

        /// <summary>Never negative: a deduction larger than the amount gives 0.</summary>
        protected double Sub(double amount, double deduction)
        {
            double num = amount - deduction;
            return (num < 0) ? 0 : num;
        }

        /// <summary>The amount is rounded to cents before and after multiplying.</summary>
        protected double DolMultiply(double amount, double rate)
        {
            double product = Math.Round(amount, 2, MidpointRounding.AwayFromZero) * rate;
            return Math.Round(product, 2, MidpointRounding.AwayFromZero);
        }

        protected double ToDbl(object value)
        {
            try
            {
                return Convert.ToDouble(value);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        #endregion

        #region Table values

        /// <summary>Reads only the first row; a null table, no rows or a non-double cell give 0.</summary>
        protected double GetValue(DataTable table, string column)
        {
            if (table == null)
                return 0.0;
            try
            {
                return (double)table.Rows[0][column];
            }
            catch (Exception)
            {
            }
            return 0.0;
        }

        /// <summary>Reads row rowId; a direct cast is tried first, then Convert.</summary>
        protected double GetValue(string tableName, string column)
        {
            try
            {
                return (double)engMgr.FindTable(tableName).Rows[rowId][column];
            }
            catch (Exception)
            {
            }
            try
            {
                return Convert.ToDouble(engMgr.FindTable(tableName).Rows[rowId][column]);
            }
            catch (Exception)
            {
            }
            return 0.0;
        }

        protected double GetValue(string tableName, string column, int rowIndex)
        {
            return GetValue(engMgr.FindTable(tableName), column, rowIndex);
        }

        /// <summary>A rowIndex of -1 means the first row; a missing row gives 0.</summary>
        protected double GetValue(DataTable table, string column, int rowIndex)
        {
            try
            {
                int index = (rowIndex == -1) ? 0 : rowIndex;
                if ((table == null) || (table.Rows.Count <= index))
                    return 0.0;
                return (double)table.Rows[index][column];
            }
            catch (Exception)
            {
            }
            return 0.0;
        }

        protected string GetString(string tableName, string column)
        {
            return GetString(tableName, column, 0);
        }

        protected string GetString(string tableName, string column, int rowIndex)
        {
            try
            {
                return GetString(engMgr.FindTable(tableName), column, rowIndex);
            }
            catch (Exception)
            {
            }
            return "";
        }

        protected string GetString(DataTable table, string column)
        {
            return GetString(table, column, 0);
        }

        /// <summary>A rowIndex of -1 means row 0; a missing row, column or table gives "".</summary>
        protected string GetString(DataTable table, string column, int rowIndex)
        {
            try
            {
                int index = (rowIndex == -1) ? 0 : rowIndex;
                if (table.Rows.Count <= index)
                    return "";
                return table.Rows[index][column].ToString();
            }
            catch (Exception)
            {
            }
            return "";
        }

        protected string GetString(DataRow row, string column)
        {
            try
            {
                return row[column].ToString();
            }
            catch (Exception)
            {
            }
            return "";
        }

        protected int GetInt(string tableName, string column)
        {
            return GetInt(tableName, column, 0);
        }

        protected int GetInt(DataTable table, string column)
        {
            return GetInt(table, column, 0);
        }

        protected int GetInt(string tableName, string column, int rowIndex)
        {
            return GetInt(engMgr.FindTable(tableName), column, rowIndex);
        }

        /// <summary>Parses the cell's text, so "12.5", an empty cell or a missing row give 0.</summary>
        protected int GetInt(DataTable table, string column, int rowIndex)
        {
            try
            {
                int number = 0;
                int index = (rowIndex == -1) ? 0 : rowIndex;
                if (table.Rows.Count <= index)
                    return 0;
                DataRow row = table.Rows[index];
                if (!row.IsNull(column) && int.TryParse(row[column].ToString(), out number))
                    return number;
            }
            catch (Exception)
            {
            }
            return 0;
        }

        protected double GetMultiValue(string tableName, string columnName)
        {
            return GetMultiValue(engMgr.FindTable(tableName), columnName);
        }

        /// <summary>Sums a column over all rows; null and unreadable cells are skipped.</summary>
        protected double GetMultiValue(DataTable sourceTable, string columnName)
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

        /// <summary>Sums a column over all rows as ints; unconvertible cells are ignored.</summary>
        protected int GetMultiInt(DataTable sourceTable, string columnName)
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
        /// Sums column over all T3 rows, each weighted by its owner's share (aaNumPersons, a
        /// percentage; null or about zero counts as 100, negatives as 0, above 100 as 100).
        /// </summary>
        protected double GetT3Value(string column)
        {
            return WeightedSum(engMgr.DataCache.UserT3, column, -2);
        }

        protected double GetT3Value(string column, int rowIndex)
        {
            return WeightedSum(engMgr.DataCache.UserT3, column, rowIndex);
        }

        /// <summary>Same weighting for the T5 slips.</summary>
        protected double GetT5Value(string column)
        {
            return WeightedSum(engMgr.DataCache.T5, column, -2);
        }

        protected double GetT5Value(string column, int rowIndex)
        {
            return WeightedSum(engMgr.DataCache.T5, column, rowIndex);
        }

        /// <summary>rowIndex -2 sums every row, -1 means the first row.</summary>
        private double WeightedSum(DataTable table, string column, int rowIndex)
        {
            if (table == null)
                return 0.0;
            double total = 0.0;
            int first = 0, last = table.Rows.Count - 1;
            if (rowIndex != -2)
            {
                first = last = (rowIndex == -1) ? 0 : rowIndex;
                if (table.Rows.Count <= first)
                    return 0.0;
            }
            for (int i = first; i <= last; i++)
            {
                DataRow row = table.Rows[i];
                try
                {
                    double share = 1.0;
                    if (!row.IsNull("aaNumPersons"))
                        share = ((double)row["aaNumPersons"]) / 100.0;
                    if (share < 0.0)
                        share = 0.0;
                    else if ((share > -1E-05 && share < 1E-05) || (share > 1.0))
                        share = 1.0;
                    if (!row.IsNull(column))
                        total += ((double)row[column]) * share;
                }
                catch (Exception)
                {
                }
            }
            return total;
        }

        protected DataRowCollection GetRows(string table)
        {
            DataTable sourceTable = engMgr.FindTable(table);
            if (sourceTable == null)
                return null;
            return sourceTable.Rows;
        }

        protected void SetValue(DataTable targetTable, string columnName, double value)
        {
            try
            {
                // A missing row or column, or a value that doesn't fit, is silently ignored.
                targetTable.Rows[rowId][columnName] = value;
            }
            catch (Exception)
            {
            }
        }

        protected void SetValue(string tableName, string columnName, double value)
        {
            try
            {
                engMgr.FindTable(tableName).Rows[rowId][columnName] = value;
            }
            catch (Exception)
            {
            }
        }

        protected void SetValue(string tableName, string columnName, int rowIndex, double value)
        {
            try
            {
                engMgr.FindTable(tableName).Rows[rowIndex][columnName] = value;
            }
            catch (Exception)
            {
            }
        }

        protected void SetValue(DataTable targetTable, string columnName, int rowIndex, double value)
        {
            try
            {
                targetTable.Rows[rowIndex][columnName] = value;
            }
            catch (Exception) { }
        }

        #endregion

        #region Check boxes

        /// <summary>A case-insensitive match against either of the two yes-tokens.</summary>
        protected bool IsChecked(string parameter)
        {
            try
            {
                if (parameter.ToUpper().Equals(global::A.FI.M(3044)))
                    return true;
                else if (parameter.ToUpper().Equals(global::A.FI.M(7026)))
                    return true;
            }
            catch (Exception) { }
            return false;
        }

        protected bool IsChecked(DataRow thisRow, string thisColumn)
        {
            try
            {
                if (thisRow.IsNull(thisColumn))
                    return false;
                string cellText = thisRow[thisColumn].ToString();
                if (cellText.ToUpper().Equals(global::A.FI.M(3044)))
                    return true;
                else if (cellText.ToUpper().Equals(global::A.FI.M(7026)))
                    return true;
                else if (cellText.Equals(thisColumn))
                    return true;
            }
            catch (Exception) { }
            return false;
        }

        protected bool IsChecked(string tableName, string columnName)
        {
            try
            {
                string cellText = GetString(tableName, columnName);
                if (cellText.Equals(global::A.FI.M(3044)))
                    return true;
                else if (cellText.Equals(global::A.FI.M(390)))
                    return true;
                else if (cellText.Equals(columnName))
                    return true;
            }
            catch (Exception) { }
            return false;
        }

        /// <summary>Reads only the first row; an empty or null table gives false.</summary>
        protected bool IsChecked(DataTable table, string columnName)
        {
            try
            {
                return IsChecked(table.Rows[0], columnName);
            }
            catch (Exception) { }
            return false;
        }

        protected bool IsChecked(string tableName, string columnName, int rowIndex)
        {
            try
            {
                string cellText = GetString(tableName, columnName, rowIndex);
                if (cellText.Equals(global::A.FI.M(3044)))
                    return true;
                else if (cellText.Equals(global::A.FI.M(390)))
                    return true;
                else if (cellText.Equals(columnName))
                    return true;
            }
            catch (Exception) { }
            return false;
        }

        #endregion

        #region Validation

        /// <summary>
        /// Mod-10 check: the last digit must match the check digit computed from the others
        /// (weights 2,1,2,1... from the right, digits of the products summed).
        /// </summary>
        protected bool CheckMod10(string number)
        {
            try
            {
                Convert.ToInt32(number);
            }
            catch (Exception)
            {
                return false;
            }
            int j, i;
            string padded = number;
            while (padded.Length < 8)
                padded = global::A.FI.M(100) + padded;
            i = padded.Length;
            int[] digits = new int[i];
            int[] weights = new int[i];
            int[] products = new int[i];
            for (j = 0; j < i; j++)
                if (!Int32.TryParse(padded.Substring(j, 1), out digits[j]))
                    return false;
            int counter = 0;
            for (j = i - 1; j >= 0; j--)
                weights[j] = counter++ % 2 + 1;
            weights[i - 1] = 0;
            for (j = 0; j < i - 1; j++)
                products[j] = digits[j] * weights[j];
            string productDigits = "";
            for (j = 0; j < i - 1; j++)
                productDigits += Convert.ToString(products[j]);
            int sum = 0;
            for (j = 0; j < productDigits.Length; j++)
                sum += Convert.ToInt32(productDigits.Substring(j, 1));
            return (10 - (sum % 10 != 0 ? sum % 10 : 10)) == digits[i - 1];
        }

        /// <summary>Accepts only letter-digit-letter-digit-letter-digit, with no space.</summary>
        protected bool ValidPostalCode(string code)
        {
            if (code.Length != 6)
                return false;
            char[] c = code.ToCharArray();
            return char.IsLetter(c[0]) && char.IsNumber(c[1]) && char.IsLetter(c[2])
                && char.IsNumber(c[3]) && char.IsLetter(c[4]) && char.IsNumber(c[5]);
        }

        protected bool ValidPCForProv(string postalCode)
        {
            return ValidPCForProv(userInfo.ProvTerr, postalCode);
        }

        /// <summary>Only the first character of the postal code is compared with the province (its symbol, as ProvSymbol gives it).</summary>
        protected bool ValidPCForProv(string province, string postalCode)
        {
            if (postalCode.Length != 6)
                return false;
            char c = postalCode[0];
            string symbol = engMgr.ProvicialSymbol(province);
            if (symbol == "ON") return c == 'K' || c == 'L' || c == 'M' || c == 'N' || c == 'P';
            if (symbol == "NL") return c == 'A';
            if (symbol == "NS") return c == 'B';
            if (symbol == "PE") return c == 'C';
            if (symbol == "NB") return c == 'E';
            if (symbol == "QC") return c == 'G' || c == 'H' || c == 'J';
            if (symbol == "MB") return c == 'R';
            if (symbol == "SK") return c == 'S';
            if (symbol == "AB") return c == 'T';
            if (symbol == "BC") return c == 'V';
            if (symbol == "YT") return c == 'Y';
            if (symbol == "NT" || symbol == "NU") return c == 'X';
            return false;
        }

        #endregion

        #region Strings

        /// <summary>
        /// The engine's obfuscated literals. Their plain form is not part of this source, so each
        /// one stands as a stable token: the literal itself.
        /// </summary>
        protected static string Decrypt(string encoded)
        {
            return encoded;
        }

        /// <summary>Fixed-width left-aligned field: truncated or padded with spaces.</summary>
        public string FixStrSize(string value, int length)
        {
            if (value.Length > length)
                return value.Substring(0, length);
            return value.PadRight(length, ' ');
        }

        /// <summary>Right-aligned fixed-width field padded on the left with padChar.</summary>
        public string FixStrSize(string value, int length, char padChar)
        {
            if (value.Length > length)
                return value.Substring(0, length);
            return value.PadLeft(length, padChar);
        }

        /// <summary>Left-aligned fixed-width field padded on the right with padChar.</summary>
        public string PadRightX(string value, int length, char padChar)
        {
            if (value.Length > length)
                return value.Substring(0, length);
            return value.PadRight(length, padChar);
        }

        /// <summary>Truncates to length and trims; a one-character value stays untrimmed.</summary>
        public string MaxStrSize(string value, int length)
        {
            if (value.Length > length)
                return value.Substring(0, length).Trim();
            if (value.Length > 1)
                return value.Trim();
            return value;
        }

        /// <summary>Removes every character the name pattern rejects.</summary>
        public string MakeValidName(string value)
        {
            return Regex.Replace(value, global::A.FI.M(8084), string.Empty);
        }

        public string MakeValidName(string value, int maxLength)
        {
            string text = MakeValidName(value.Trim());
            return text.Length > maxLength ? text.Substring(0, maxLength) : text;
        }

        public string MakeValidName(string value, int width, int maxLength)
        {
            string text = MakeValidName(value, maxLength);
            return text.Length < width ? text.PadRight(width, ' ') : text;
        }

        public string MakeValidAddress(string value)
        {
            return Regex.Replace(value, global::A.FI.M(8308), string.Empty);
        }

        public string MakeValidAddress(string value, int maxLength)
        {
            string text = MakeValidAddress(value);
            return text.Length > maxLength ? text.Substring(0, maxLength) : text;
        }

        /// <summary>Quebec name filter: trimmed, filtered, cut to maxLength, padded to width.</summary>
        public string MakeQCValidName(string value, int width, int maxLength)
        {
            string text = Regex.Replace(value.Trim(), global::A.FI.M(8425), string.Empty);
            if (text.Length > maxLength)
                text = text.Substring(0, maxLength);
            return text.Length < width ? text.PadRight(width, ' ') : text;
        }

        /// <summary>"20140315" becomes "2014-03-15" (separator inserted at 6, then at 4).</summary>
        protected static string ToXmlDate(string value)
        {
            string text = value.Insert(6, "-");
            return text.Insert(4, "-");
        }

        protected string ToQCDate(string value)
        {
            string text = value.Insert(6, "-");
            return text.Insert(4, "-");
        }

        #endregion

        #region XML

        /// <summary>Serializes an object to a string; null on any failure.</summary>
        public string SerializeObject(object data)
        {
            return SerializeObject(data, Encoding.UTF8);
        }

        public string SerializeObject(object data, Encoding encoding)
        {
            try
            {
                XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
                namespaces.Add(global::A.FI.M(8849), global::A.FI.M(8856));
                MemoryStream input = new MemoryStream();
                XmlSerializer xs = new XmlSerializer(data.GetType());
                XmlTextWriter textWriter = new XmlTextWriter(input, encoding);
                textWriter.Formatting = Formatting.Indented;
                textWriter.Indentation = 0;
                xs.Serialize(textWriter, data, namespaces);
                input = (MemoryStream)textWriter.BaseStream;
                string result = Encoding.UTF8.GetString(input.ToArray());
                return result.Replace(global::A.FI.M(8915), global::A.FI.M(8998));
            }
            catch (Exception)
            {
                return null;
            }
        }

        protected static XmlDocument XmlDoc(string xml)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(xml);
            MemoryStream memoryStream = new MemoryStream(bytes);
            memoryStream.Position = 0L;
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(memoryStream);
            return xmlDocument;
        }

        protected object DeserializeObject(string xml, XmlSerializer serializer)
        {
            MemoryStream stream = new MemoryStream(new UTF8Encoding().GetBytes(xml));
            stream.Position = 0L;
            return serializer.Deserialize(stream);
        }

        /// <summary>The document is saved to memory and read back from position 0.</summary>
        protected object DeserializeObject(XmlDocument document, XmlSerializer serializer)
        {
            MemoryStream memoryStream = new MemoryStream();
            document.Save(memoryStream);
            memoryStream.Position = 0L;
            return serializer.Deserialize(memoryStream);
        }

        #endregion
    }
}
