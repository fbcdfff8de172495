/*
 * Provides shared helpers for derived DSB classes. These read typed values from named data tables,
 * with zero or empty fallbacks. They also compare doubles within tolerances, check codes and
 * postal codes, and turn a table of field definitions into output fields. Field output runs in
 * passes: BJ must run first to build the footnote and category arrays, QJ clears the category
 * flags, and CJ sets a flag for each category with data. UL then emits the fields, and DJ drops
 * any footnote that is itself an unflagged category. JL validates an XML document against schema
 * IL, collecting every message through PL in the static B and K.
 */
namespace A
{
    using ZenleRex.TaxEngine2014;
    using ZenleRex.TaxEngine2014.CRAXML;
    using ZenleRex.TaxEngine2014.TaxDataRep;
    using System;
    using System.Collections;
    using System.Data;
    using System.IO;
    using System.Reflection;
    using System.Xml;
    using System.Xml.Schema;

    public abstract partial class DSB : RSB
    {
        /// <summary>
        /// Each concrete subclass supplies this string; the two-argument overload further down
        /// returns it unless overridden.
        /// </summary>
        public abstract string ZI();

        /// <summary>
        /// Validation callback used by JL: it appends each message plus CRLF to the static B and
        /// counts it in K. Both are static, so they are shared by every instance and reset by each
        /// JL call.
        /// </summary>
        public static void PL(object sender, ValidationEventArgs args)
        {
            B = B + args.Message + "\r\n";
            K++;
        }

        /// <summary>
        /// Clears B and K before validating so messages from an earlier document are not carried
        /// over. Every reported problem is gathered first, and one exception is thrown afterwards
        /// whose message lists them all.
        /// </summary>
        public static void JL(XmlDocument document)
        {
            B = "";
            K = 0;
            // Exceptions thrown by adding the schema or by Validate itself are swallowed here;
            // only problems reported through PL lead to the throw below.
            try
            {
                document.Schemas.Add(IL);
                document.Validate(new ValidationEventHandler(PL));
            }
            catch (Exception)
            {
            }
            if (K > 0)
            {
                throw new Exception(B);
            }
        }

        /// <summary>
        /// Second pass of field output: each definition row names a source table (tbl), column
        /// (col), data type (dt), a read mode (cmt) and a footnote, and produces at most one CXK
        /// field. DJ is handed the footnote number and checks it against the category flags that CJ
        /// set earlier, so CJ must have run on the same definitions first.
        /// </summary>
        private void UL(ArrayList fields, DataTable definitions)
        {
            foreach (DataRow row in definitions.Rows)
            {
                // Rows without a source column only describe layout and produce no field.
                if (row["col"].ToString().Length == 0)
                {
                    continue;
                }
                string tableName = row["tbl"].ToString();
                string column = row["col"].ToString();
                string footnote = row["footnote"].ToString();
                double value;
                int number;
                string text;
                // Any dt value not matched below is skipped without output.
                switch (row["dt"].ToString())
                {
                    case "Decimal":
                        // A cmt of "M" reads through EU; every other value reads the current row U
                        // of the named table through HJ.
                        if (row["cmt"].Equals("M"))
                        {
                            value = this.EU(tableName, column);
                        }
                        else
                        {
                            value = this.HJ(tableName, column);
                        }
                        value = Math.Round(value, 2);
                        // Only the whole part is sent: 12.75 becomes 12.0, and 0.6 truncates to 0
                        // and is dropped.
                        if (((int) value) != 0 && this.DJ(int.Parse(footnote)))
                        {
                            fields.Add(this.CXK(footnote, (double) ((int) value)));
                        }
                        break;

                    case "Money":
                        if (row["cmt"].Equals("M"))
                        {
                            value = this.EU(tableName, column);
                        }
                        else
                        {
                            value = this.HJ(tableName, column);
                        }
                        // Money goes out in cents after rounding, so 12.34 is sent as 1234.0.
                        value = Math.Round(value, 2);
                        // TJ is false only for values within 0.001 of zero, so zero amounts are
                        // never written.
                        if (!this.TJ(value))
                        {
                            break;
                        }
                        // Amounts of 0.02 or less, including every negative amount, are written
                        // only when XXK accepts the footnote.
                        if (!(value > 0.02) && !this.XXK(footnote))
                        {
                            break;
                        }
                        if (this.DJ(int.Parse(footnote)))
                        {
                            fields.Add(this.CXK(footnote, value * 100.0));
                        }
                        break;

                    // Integer values come from EU cast to int in "M" mode, or from IJ, which
                    // returns 0 for missing or non-integer text.
                    case "Integer":
                        if (row["cmt"].Equals("M"))
                        {
                            number = (int) this.EU(tableName, column);
                        }
                        else
                        {
                            number = this.IJ(tableName, column);
                        }
                        if (number == 0 || !this.DJ(int.Parse(footnote)))
                        {
                            break;
                        }
                        // Footnotes 3932 and 3939 are sent as two-character text, so 7 becomes
                        // "07"; numbers with two or more digits are unchanged.
                        if (footnote.Equals("3932"))
                        {
                            text = Convert.ToString(number);
                            if (text.Length == 1)
                            {
                                text = "0" + text;
                            }
                            fields.Add(this.CXK(footnote, text));
                            break;
                        }
                        if (footnote.Equals("3939"))
                        {
                            text = Convert.ToString(number);
                            if (text.Length == 1)
                            {
                                text = "0" + text;
                            }
                            fields.Add(this.CXK(footnote, text));
                            break;
                        }
                        // All other integers are sent as numbers, not text.
                        fields.Add(this.CXK(footnote, (double) number));
                        break;

                    // Strings skip the DJ check. Any "$" characters are stripped, and empty text,
                    // including a missing table or row, writes nothing.
                    case "String":
                        text = this.SJ(tableName, column);
                        if (text.Length != 0)
                        {
                            fields.Add(this.CXK(footnote, text.Replace("$", "")));
                        }
                        break;

                    // XV is checked first: when it holds, 1.0 is written. Otherwise a stored "Y"
                    // in any letter case writes 2.0, and any other value writes nothing.
                    case "Bool":
                        if (this.DJ(int.Parse(footnote)))
                        {
                            text = this.SJ(tableName, column).ToUpper();
                            if (this.XV(tableName, column))
                            {
                                fields.Add(this.CXK(footnote, 1.0));
                            }
                            else if (text.Equals("Y"))
                            {
                                fields.Add(this.CXK(footnote, 2.0));
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Fills items starting at position count and advances count by one per item, so a caller
        /// can chain calls; items must be large enough for every item added. The order is fixed:
        /// qualifying T1 rows, then the SK, UK, optional OK and HK schedules. progress.K() is
        /// called once per item.
        /// </summary>
        protected void VL(ZenleRex.TaxEngine2014.CRAXML.SelectedFinancialDataType[] items, FMR progress, bool skipOther, ref int count)
        {
            int index;
            // A T1 row gets an item only when QI accepts its index; MI fills the item from that
            // row.
            DataTable table = this.L.YQ("T1");
            for (index = 0; index < table.Rows.Count; index++)
            {
                if (this.QI(index))
                {
                    items[count] = new ZenleRex.TaxEngine2014.CRAXML.SelectedFinancialDataType();
                    this.MI(items[count], index);
                    count += 1;
                    progress.K();
                }
            }
            // Indices 0 to 23 are asked for SK schedules; a missing schedule, or one whose BI is
            // false, adds nothing.
            for (index = 0; index < 0x18; index++)
            {
                DSB schedule = this.L.HR("SK", index);
                if ((schedule != null) && schedule.BI)
                {
                    items[count] = new ZenleRex.TaxEngine2014.CRAXML.SelectedFinancialDataType();
                    schedule.HI(items[count], index);
                    count += 1;
                    progress.K();
                }
            }
            for (index = 0; index < 6; index++)
            {
                DSB schedule = this.L.HR("UK", index);
                if ((schedule != null) && schedule.BI)
                {
                    items[count] = new ZenleRex.TaxEngine2014.CRAXML.SelectedFinancialDataType();
                    schedule.HI(items[count], index);
                    count += 1;
                    progress.K();
                }
            }
            // skipOther leaves out the single OK schedule at index 0.
            if (!skipOther)
            {
                DSB schedule = this.L.HR("OK", 0);
                if ((schedule != null) && schedule.BI)
                {
                    items[count] = new ZenleRex.TaxEngine2014.CRAXML.SelectedFinancialDataType();
                    schedule.HI(items[count], 0);
                    count += 1;
                    progress.K();
                }
            }
            // The HK range is bounded by YRR.JA rather than a fixed count.
            for (index = 0; index < YRR.JA; index++)
            {
                DSB schedule = this.L.HR("HK", index);
                if ((schedule != null) && schedule.BI)
                {
                    items[count] = new ZenleRex.TaxEngine2014.CRAXML.SelectedFinancialDataType();
                    schedule.HI(items[count], index);
                    count += 1;
                    progress.K();
                }
            }
        }

        /// <summary>
        /// Maps QK.IK "1" to "5" onto Item1 to Item5; any other text, including an empty string,
        /// maps to Item6.
        /// </summary>
        private TaxpayerMaritalStatusCode XJ
        {
            get
            {
                switch (this.QK.IK)
                {
                    case "1":
                        return TaxpayerMaritalStatusCode.Item1;
                    case "2":
                        return TaxpayerMaritalStatusCode.Item2;
                    case "3":
                        return TaxpayerMaritalStatusCode.Item3;
                    case "4":
                        return TaxpayerMaritalStatusCode.Item4;
                    case "5":
                        return TaxpayerMaritalStatusCode.Item5;
                    default:
                        return TaxpayerMaritalStatusCode.Item6;
                }
            }
        }

        /// <summary>
        /// Builds a one-line mailing address: an optional care-of part, then KK, then a city line
        /// of A, M and S. A part is left out when its QK check (AQ, SQ, BQ, KQ, CQ) returns true or
        /// its text is empty.
        /// </summary>
        private string KJ
        {
            get
            {
                string careOf = "";
                string address = "";
                if (!this.QK.AQ() && (this.QK.XK.Length != 0))
                {
                    careOf = this.NV(this.QK.XK);
                    // The test is case-insensitive, so a name that already has "c/o", "care of" or
                    // "for benefit of" gets no second prefix.
                    if (!(careOf.ToUpper().Contains("CARE OF") || (careOf.ToUpper().Contains("C/O") || careOf.ToUpper().Contains("FOR BENEFIT OF"))))
                    {
                        // The prefix wording depends on whether NGR.D equals YGR.Z.
                        if (NGR.D == YGR.Z)
                        {
                            careOf = "Care of " + careOf;
                        }
                        else
                        {
                            careOf = "C/O " + careOf;
                        }
                    }
                }
                // KK is always followed by ", ", so the result ends with ", " when the city line
                // is empty.
                if (!this.QK.SQ() && (this.QK.KK.Length != 0))
                {
                    address = address + this.NV(this.QK.KK) + ", ";
                }
                // The pieces join as A + " " + M + ", " + S; before NV is applied, A "X", M "Y", S
                // "Z" give "X Y, Z".
                string cityLine = "";
                if (!this.QK.BQ() && (this.QK.A.Length > 0))
                {
                    cityLine = cityLine + this.QK.A + " ";
                }
                if (!this.QK.KQ() && (this.QK.M.Length > 0))
                {
                    cityLine = cityLine + this.QK.M + ", ";
                }
                if (!this.QK.CQ() && (this.QK.S.Length > 0))
                {
                    cityLine = cityLine + this.QK.S;
                }
                if (cityLine.Length != 0)
                {
                    address = address + this.NV(cityLine);
                }
                // The care-of part comes first, separated from the rest by ", ".
                if (careOf.Length != 0)
                {
                    return (careOf + ", " + address);
                }
                return address;
            }
        }

        /// <summary>
        /// Builds the instruction text for the fishing-hours worksheet. With NGR.AK it fills the
        /// placeholders from O, W and M; otherwise it uses O, A and S. The last placeholder is
        /// "Day" only when NGR.D equals YGR.K, and "Month" in every other case.
        /// </summary>
        public static string ZJ
        {
            get
            {
                bool useDay = NGR.D == YGR.K;
                object[] values;
                if (NGR.AK)
                {
                    values = new object[] { O, W, M, (useDay ? "Day" : "Month") };
                    return string.Format("Please complete this worksheet to determine the number of hours you devoted to carrying on fishing activities on the waters outside Canada during your {0} taxation year. These instructions and the worksheet only apply to your {0} {1} that ended {2} {3}.", values);
                }
                values = new object[] { O, A, S, (useDay ? "Day" : "Month") };
                return string.Format("Please complete this worksheet to determine the number of hours you devoted to carrying on fishing activities on the waters outside Canada during your {0} {1} that ended {2} {3}. ", values);
            }
        }

        /// <summary>
        /// Both arguments are ignored unless a subclass overrides this overload.
        /// </summary>
        public virtual string ZI(string first, string second) => 
            this.ZI();

        /// <summary>
        /// Loads the embedded DocumentDropDown.xml (prefixed by N) and builds parallel arrays from
        /// its UTable rows. IK holds each row's footnote and TK that row's slot. PK lists the
        /// distinct categories in first-seen order, padded with -1, and NK holds one flag per slot.
        /// DJ, FJ and QJ all rely on these arrays.
        /// </summary>
        protected void BJ()
        {
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            Stream stream = executingAssembly.GetManifestResourceStream(N + "DocumentDropDown.xml");
            DataSet set = new DataSet();
            set.ReadXml(stream);
            DataTable table = set.Tables["UTable"];
            // When WI is "Y", ten more rows are appended before the arrays are sized, so they are
            // counted in every array.
            if (WI.Equals("Y"))
            {
                string[] footnotes = new string[] { 
                    "300", "402", "403", "404", "405", "406", "402", "403", "405", "406"
                 };
                string[] categories = new string[] { 
                    "300", "403", "403", "403", "403", "403", "404", "404", "404", "404"
                 };
                // Added rows get ids counting up from 2000.
                int id = 0x7d0;
                for (int i = 0; i < footnotes.GetLength(0); i++)
                {
                    DataRow added = table.NewRow();
                    added["id"] = id++;
                    added["footnote"] = footnotes[i];
                    added["Category"] = categories[i];
                    table.Rows.Add(added);
                }
            }
            // Each array gets one entry per row; since there can be no more distinct categories
            // than rows, PK always has room.
            this.IK = new short[table.Rows.Count];
            this.TK = new short[table.Rows.Count];
            this.PK = new short[table.Rows.Count];
            this.NK = new bool[table.Rows.Count];
            // -1 marks an unused PK slot; the slot search and DJ both stop at the first -1.
            for (int i = 0; i < this.PK.Length; i++)
            {
                this.PK[i] = -1;
                this.NK[i] = false;
            }
            int position = 0;
            IEnumerator enumerator = table.Rows.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    DataRow row = (DataRow) enumerator.Current;
                    short slot = 0;
                    short footnote = short.Parse(row["footnote"].ToString());
                    short category = short.Parse(row["Category"].ToString());
                    // Finds the slot that already holds this category, or else the first free
                    // slot. For categories 300, 403, 403, 404, PK becomes [300, 403, 404, -1] and
                    // TK becomes [0, 1, 1, 2].
                    for (; (slot < this.PK.Length) && (this.PK[slot] != -1); slot++)
                    {
                        if (this.PK[slot] == category)
                        {
                            break;
                        }
                    }
                    if (this.PK[slot] == -1)
                    {
                        this.PK[slot] = category;
                    }
                    this.IK[position] = footnote;
                    this.TK[position] = slot;
                    position++;
                }
            }
            finally
            {
                if (enumerator is IDisposable)
                {
                    ((IDisposable) enumerator).Dispose();
                }
            }
            // AK.CQ and AK.RQ are set only after the arrays are built.
            this.AK.CQ = "1";
            this.AK.RQ = "2";
        }

        /// <summary>
        /// Clears every category flag so that a new CJ pass starts from nothing flagged.
        /// </summary>
        protected void QJ()
        {
            for (int i = 0; i < this.PK.Length; i++)
            {
                this.NK[i] = false;
            }
        }

        /// <summary>
        /// First pass over the same definitions that UL uses: for each row that has data, FJ flags
        /// the categories holding that footnote. It reads values the same way as UL, but its tests
        /// differ slightly.
        /// </summary>
        protected void CJ(DataTable definitions)
        {
            double value;
            int number;
            string text;
            foreach (DataRow current in definitions.Rows)
            {
                if (current["col"].ToString().Length != 0)
                {
                    if (current["dt"].ToString().Equals("Decimal"))
                    {
                        if (current["cmt"].Equals("M"))
                        {
                            value = this.EU(current["tbl"].ToString(), current["col"].ToString());
                        }
                        else
                        {
                            value = this.HJ(current["tbl"].ToString(), current["col"].ToString());
                        }
                        value = Math.Round(value, 2);
                        // A nonzero value flags the category even when its whole part is 0, so 0.5
                        // sets the flag here.
                        if (this.TJ(value) || (((int) value) != 0))
                        {
                            this.FJ(int.Parse(current["footnote"].ToString()));
                        }
                    }
                    else if (current["dt"].ToString().Equals("Money"))
                    {
                        if (current["cmt"].Equals("M"))
                        {
                            value = this.EU(current["tbl"].ToString(), current["col"].ToString());
                        }
                        else
                        {
                            value = this.HJ(current["tbl"].ToString(), current["col"].ToString());
                        }
                        // Money is tested here without the two-decimal rounding that UL applies.
                        if (this.TJ(value) && ((value > 0.02) || this.XXK(current["footnote"].ToString())))
                        {
                            this.FJ(int.Parse(current["footnote"].ToString()));
                        }
                    }
                    else if (current["dt"].ToString().Equals("Integer"))
                    {
                        if (current["cmt"].Equals("M"))
                        {
                            number = (int) this.EU(current["tbl"].ToString(), current["col"].ToString());
                        }
                        else
                        {
                            number = this.IJ(current["tbl"].ToString(), current["col"].ToString());
                        }
                        if (number != 0)
                        {
                            this.FJ(int.Parse(current["footnote"].ToString()));
                        }
                    }
                    else if (current["dt"].ToString().Equals("Bool"))
                    {
                        text = this.SJ(current["tbl"].ToString(), current["col"].ToString()).ToUpper();
                        // A Bool flags its category when XV holds or the stored text is "Y" in any
                        // case.
                        if (this.XV(current["tbl"].ToString(), current["col"].ToString()) || text.Equals("Y"))
                        {
                            this.FJ(int.Parse(current["footnote"].ToString()));
                        }
                    }
                    else if (current["dt"].ToString().Equals("String") && (this.SJ(current["tbl"].ToString(), current["col"].ToString()).Length != 0))
                    {
                        this.FJ(int.Parse(current["footnote"].ToString()));
                    }
                }
            }
        }

        /// <summary>
        /// True when the first two characters are letters and any remaining ones are digits, so
        /// "AB123" and "AB" pass and "A1234" fails. A code shorter than two characters makes the
        /// indexing throw instead of returning false.
        /// </summary>
        public static bool RJ(string code)
        {
            char[] characters = code.ToCharArray();
            if (!char.IsLetter(characters[0]) || !char.IsLetter(characters[1]))
            {
                return false;
            }
            for (int i = 2; i < characters.Length; i++)
            {
                if (!char.IsDigit(characters[i]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the flag for a value listed in PK. Any value not listed passes, so only
        /// footnotes that are themselves categories can be held back.
        /// </summary>
        protected bool DJ(int category)
        {
            for (int i = 0; (i < this.PK.Length) && (this.PK[i] != -1); i++)
            {
                if (this.PK[i] == category)
                {
                    return this.NK[i];
                }
            }
            // True when the value is not one of the known categories.
            return true;
        }

        /// <summary>
        /// One footnote can sit in several rows, for example 403 under both 300-type and 404
        /// categories in the added rows; every matching row flags its own slot.
        /// </summary>
        private void FJ(int footnote)
        {
            for (int i = 0; i < this.IK.Length; i++)
            {
                if (this.IK[i] == footnote)
                {
                    this.NK[this.TK[i]] = true;
                }
            }
        }

        /// <summary>
        /// Returns the 1-based position of the dependant whose R and D equal first and second. Rows
        /// where AZ or MZ is true are not counted, so a match on the third counted row returns 3.
        /// It returns 0 when nothing matches.
        /// </summary>
        protected int YJ(string first, string second)
        {
            int number = 1;
            IEnumerator enumerator = this.L.RQ.Dependant.Rows.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    DataRow current = (DataRow) enumerator.Current;
                    KVB dependant = current as KVB;
                    // Only counted rows advance the position, so a skipped row does not use up a
                    // number.
                    if ((current != null) && (!dependant.AZ() && !dependant.MZ()))
                    {
                        if (first.Equals(dependant.R) && second.Equals(dependant.D))
                        {
                            return number;
                        }
                        number++;
                    }
                }
            }
            finally
            {
                if (enumerator is IDisposable)
                {
                    ((IDisposable) enumerator).Dispose();
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns RMR.Z minus the first four characters of QK.FK read as a number. A negative
        /// result, text that does not parse, or a string shorter than four characters all give 0.
        /// </summary>
        public int OJ()
        {
            try
            {
                int years = RMR.Z - Convert.ToInt32(this.QK.FK.Substring(0, 4));
                if (years < 0)
                {
                    return 0;
                }
                return years;
            }
            catch (Exception)
            {
            }
            return 0;
        }

        /// <summary>
        /// Like OJ but reads QK.XZ, which must be exactly eight characters long; any other length
        /// gives 0 before any parsing.
        /// </summary>
        public int WJ()
        {
            try
            {
                string date = this.QK.XZ;
                if (date.Length != 8)
                {
                    return 0;
                }
                int years = RMR.Z - Convert.ToInt32(date.Substring(0, 4));
                if (years < 0)
                {
                    return 0;
                }
                return years;
            }
            catch (Exception)
            {
            }
            return 0;
        }

        /// <summary>
        /// Sums the column over every UserT3 row, each scaled by aaNumPersons as a percentage. A
        /// share of 50 on 200 adds 100. A null, zero or over-100 share counts as the full amount,
        /// and a negative share counts as nothing.
        /// </summary>
        protected double GJ(string column)
        {
            DataTable table = this.L.RQ.UserT3;
            if (table == null)
            {
                return 0.0;
            }
            double total = 0.0;
            double share = 1.0;
            IEnumerator enumerator = table.Rows.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    DataRow current = (DataRow) enumerator.Current;
                    try
                    {
                        share = 1.0;
                        // aaNumPersons must hold a double; any other stored type throws and the
                        // whole row is skipped by the catch below.
                        if (!current.IsNull("aaNumPersons"))
                        {
                            share = ((double) current["aaNumPersons"]) / 100.0;
                        }
                        // Values within 1E-05 of zero fall into the full-share case rather than
                        // contributing nothing.
                        if (share < 0.0)
                        {
                            share = 0.0;
                        }
                        else if (this.XU(share, 0.0) || (share > 1.0))
                        {
                            share = 1.0;
                        }
                        if (!current.IsNull(column))
                        {
                            // A null value cell adds nothing, but the other rows still count.
                            total += ((double) current[column]) * share;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            finally
            {
                if (enumerator is IDisposable)
                {
                    ((IDisposable) enumerator).Dispose();
                }
            }
            return total;
        }

        /// <summary>
        /// Reads one UserT3 row with the same share weighting as the summing overload; a rowIndex
        /// of -1 means row 0, and a row past the end returns 0.
        /// </summary>
        protected double GJ(string column, int rowIndex)
        {
            double total = 0.0;
            double share = 1.0;
            int index = (rowIndex == -1) ? 0 : rowIndex;
            DataTable table = this.L.RQ.UserT3;
            if ((table == null) || (table.Rows.Count <= index))
            {
                return 0.0;
            }
            try
            {
                DataRow row = table.Rows[index];
                share = 1.0;
                if (!row.IsNull("aaNumPersons"))
                {
                    share = ((double) row["aaNumPersons"]) / 100.0;
                }
                if (share < 0.0)
                {
                    share = 0.0;
                }
                else if (this.XU(share, 0.0) || (share > 1.0))
                {
                    share = 1.0;
                }
                if (!row.IsNull(column))
                {
                    total += ((double) row[column]) * share;
                }
            }
            catch (Exception)
            {
            }
            return total;
        }

        /// <summary>
        /// Sums rows whose aaPayType equals the text for payType: 0 Contribution, 1 Payment, 2
        /// Borrowing. Any other payType leaves the text empty, so only rows whose aaPayType is an
        /// empty string match. Any exception ends the scan and returns the total reached so far.
        /// </summary>
        protected double MJ(DataTable table, string valueColumn, string otherColumn, string mode, int payType)
        {
            double total = 0.0;
            double share = 1.0;
            if (table == null)
            {
                return 0.0;
            }
            try
            {
                string text = "";
                if (payType == 0)
                {
                    text = "Contribution";
                }
                else if (payType == 1)
                {
                    text = "Payment";
                }
                else if (payType == 2)
                {
                    text = "Borrowing";
                }
                IEnumerator enumerator = table.Rows.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        DataRow current = (DataRow) enumerator.Current;
                        if (!current.IsNull("aaPayType") && ((string) current["aaPayType"]).Equals(text))
                        {
                            share = 1.0;
                            // Tables named T3 or T1 are taken at full value; others are weighted
                            // by aaNumPersons, clamped as in GJ.
                            if (!(table.TableName.Equals("T3") || table.TableName.Equals("T1")))
                            {
                                if (!current.IsNull("aaNumPersons"))
                                {
                                    share = ((double) current["aaNumPersons"]) / 100.0;
                                }
                                if (share < 0.0)
                                {
                                    share = 0.0;
                                }
                                else if (this.XU(share, 0.0) || (share > 1.0))
                                {
                                    share = 1.0;
                                }
                            }
                            // With an empty mode, the weighted value is added when it is at least
                            // 1.0 and otherColumn is not null. With a mode set, otherColumn times
                            // the share is added when the weighted value is at least 1.0, so
                            // valueColumn only acts as the gate.
                            if (!current.IsNull(valueColumn))
                            {
                                if (mode.Length == 0)
                                {
                                    if (!current.IsNull(otherColumn))
                                    {
                                        double amount = ((double) current[valueColumn]) * share;
                                        double other = (double) current[otherColumn];
                                        if (amount >= 1.0)
                                        {
                                            total += amount;
                                        }
                                    }
                                }
                                else
                                {
                                    double amount = ((double) current[valueColumn]) * share;
                                    double other = ((double) current[otherColumn]) * share;
                                    if (amount >= 1.0)
                                    {
                                        total += other;
                                    }
                                }
                            }
                        }
                    }
                }
                finally
                {
                    if (enumerator is IDisposable)
                    {
                        ((IDisposable) enumerator).Dispose();
                    }
                }
            }
            catch (Exception)
            {
            }
            return total;
        }

        /// <summary>
        /// Returns false as soon as a second row qualifies, and true when zero or one rows do. A
        /// row qualifies when its weighted base is not near zero and its weighted value is at least
        /// 1.0. found reports whether any row qualified. A null table returns true with found
        /// false.
        /// </summary>
        protected bool EJ(DataTable table, string valueColumn, string baseColumn, out bool found)
        {
            double share = 1.0;
            bool first = true;
            found = false;
            if (table == null)
            {
                return true;
            }
            try
            {
                foreach (DataRow current in table.Rows)
                {
                    share = 1.0;
                    if (!(table.TableName.Equals("T3") || table.TableName.Equals("T1")))
                    {
                        if (!current.IsNull("aaNumPersons"))
                        {
                            share = ((double) current["aaNumPersons"]) / 100.0;
                        }
                        if (share < 0.0)
                        {
                            share = 0.0;
                        }
                        else if (this.XU(share, 0.0) || (share > 1.0))
                        {
                            share = 1.0;
                        }
                    }
                    if (!current.IsNull(valueColumn) && !current.IsNull(baseColumn))
                    {
                        double baseAmount = ((double) current[baseColumn]) * share;
                        double amount = ((double) current[valueColumn]) * share;
                        // UJ treats a base within 0.001 of zero as zero, so such a row never
                        // qualifies.
                        if (!this.UJ(baseAmount, 0.0) && (amount >= 1.0))
                        {
                            found = true;
                            // The first qualifying row only clears first; a second one ends the
                            // scan.
                            if (!first)
                            {
                                return false;
                            }
                            first = false;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>
        /// Forwards to L.WR without any share weighting.
        /// </summary>
        protected double AJ(string column) => 
            this.L.WR(column);

        /// <summary>
        /// Same as the single-row GJ but reads table T5.
        /// </summary>
        protected double AJ(string column, int rowIndex)
        {
            double total = 0.0;
            double share = 1.0;
            int index = (rowIndex == -1) ? 0 : rowIndex;
            DataTable table = this.L.RQ.T5;
            if ((table == null) || (table.Rows.Count <= index))
            {
                return 0.0;
            }
            try
            {
                DataRow row = table.Rows[index];
                share = 1.0;
                if (!row.IsNull("aaNumPersons"))
                {
                    share = ((double) row["aaNumPersons"]) / 100.0;
                }
                if (share < 0.0)
                {
                    share = 0.0;
                }
                else if (this.XU(share, 0.0) || (share > 1.0))
                {
                    share = 1.0;
                }
                if (!row.IsNull(column))
                {
                    total += ((double) row[column]) * share;
                }
            }
            catch (Exception)
            {
            }
            return total;
        }

        /// <summary>
        /// Reads only row 0. It returns 0 for a null table, a missing row or column, or a cell that
        /// does not unbox as a double.
        /// </summary>
        protected double HJ(DataTable table, string column)
        {
            if (table == null)
            {
                return 0.0;
            }
            try
            {
                return (double) table.Rows[0][column];
            }
            catch (Exception)
            {
            }
            return 0.0;
        }

        protected double HJ(string tableName, string column)
        {
            try
            {
                return (double) this.L.YQ(tableName).Rows[this.U][column];
            }
            catch (Exception)
            {
            }
            try
            {
                return Convert.ToDouble(this.L.YQ(tableName).Rows[this.U][column]);
            }
            catch (Exception)
            {
            }
            return 0.0;
        }

        /// <summary>
        /// Defaults to row 0.
        /// </summary>
        protected string SJ(string tableName, string column) => 
            this.SJ(tableName, column, 0);

        protected string SJ(string tableName, string column, int rowIndex)
        {
            try
            {
                DataTable table = this.L.YQ(tableName);
                return this.SJ(table, column, rowIndex);
            }
            catch (Exception)
            {
            }
            return "";
        }

        /// <summary>
        /// A rowIndex of -1 means row 0. A row past the end, a missing column or a null table gives
        /// "", and a DBNull cell also gives "" through ToString.
        /// </summary>
        protected string SJ(DataTable table, string column, int rowIndex)
        {
            try
            {
                int index = (rowIndex == -1) ? 0 : rowIndex;
                if (table.Rows.Count <= index)
                {
                    return "";
                }
                return table.Rows[index][column].ToString();
            }
            catch (Exception)
            {
            }
            return "";
        }

        /// <summary>
        /// Returns the cell text, or "" if the column lookup throws.
        /// </summary>
        protected string SJ(DataRow row, string column)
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

        protected double HJ(string tableName, string column, int rowIndex) => 
            this.HJ(this.L.YQ(tableName), column, rowIndex);

        /// <summary>
        /// A rowIndex of -1 means row 0. It returns 0 for a null table, a row past the end, or a
        /// cell that is not a boxed double.
        /// </summary>
        protected double HJ(DataTable table, string column, int rowIndex)
        {
            try
            {
                int index = (rowIndex == -1) ? 0 : rowIndex;
                if ((table == null) || (table.Rows.Count <= index))
                {
                    return 0.0;
                }
                if ((table != null) && (table.Rows.Count > index))
                {
                    return (double) table.Rows[index][column];
                }
            }
            catch (Exception)
            {
            }
            return 0.0;
        }

        protected int IJ(string tableName, string column) => 
            this.IJ(tableName, column, 0);

        protected int IJ(DataTable table, string column) => 
            this.IJ(table, column, 0);

        protected int IJ(string tableName, string column, int rowIndex) => 
            this.IJ(this.L.YQ(tableName), column, rowIndex);

        /// <summary>
        /// A rowIndex of -1 means row 0. The cell is turned into text and parsed with int.TryParse,
        /// so "12" gives 12 while "12.5", empty text or a null cell give 0.
        /// </summary>
        protected int IJ(DataTable table, string column, int rowIndex)
        {
            try
            {
                int number = 0;
                int index = (rowIndex == -1) ? 0 : rowIndex;
                if (table.Rows.Count <= index)
                {
                    return 0;
                }
                DataRow row = table.Rows[index];
                if (!row.IsNull(column) && int.TryParse(row[column].ToString(), out number))
                {
                    return number;
                }
            }
            catch (Exception)
            {
            }
            return 0;
        }

        /// <summary>
        /// True when the value is at least 0.001 away from zero; NJ is its exact opposite.
        /// </summary>
        protected bool TJ(double value) => 
            (!(value > -0.001) || !(value < 0.001));

        /// <summary>
        /// Tests the whole part after truncation toward zero: 0.9 gives false and -1.2 gives true.
        /// JJ is its opposite.
        /// </summary>
        protected bool PJ(double value) => 
            (((int) value) != 0);

        protected bool NJ(double value) => 
            ((value > -0.001) && (value < 0.001));

        protected bool JJ(double value) => 
            (((int) value) == 0);

        /// <summary>
        /// Only a boxed double unboxes here; null, a boxed int or text fall back to 0 before the
        /// comparison.
        /// </summary>
        protected bool UJ(object value, double target)
        {
            double number = 0.0;
            try
            {
                number = (double) value;
            }
            catch (Exception)
            {
            }
            return this.UJ(number, target);
        }

        /// <summary>
        /// Equality within 0.001, exclusive at both ends; KU, ZU and BU build their ordering tests
        /// on it.
        /// </summary>
        protected bool UJ(double value, double target) => 
            ((value > (target - 0.001)) && (value < (target + 0.001)));

        /// <summary>
        /// Looser equality, true when the values differ by less than 1.0.
        /// </summary>
        protected bool VJ(double value, double target) => 
            ((value > (target - 1.0)) && (value < (target + 1.0)));

        /// <summary>
        /// Tight equality within 1E-05, used for the zero-share checks.
        /// </summary>
        protected bool XU(double value, double target) => 
            ((value > (target - 1E-05)) && (value < (target + 1E-05)));

        /// <summary>
        /// Strictly below the target beyond the 0.001 tolerance, so KU(4.9995, 5) is false.
        /// </summary>
        protected bool KU(double value, double target) => 
            (!this.UJ(value, target) && (value < target));

        /// <summary>
        /// Strictly above the target beyond the 0.001 tolerance.
        /// </summary>
        protected bool ZU(double value, double target) => 
            (!this.UJ(value, target) && (value > target));

        /// <summary>
        /// At or above the target, where "at" allows the 0.001 tolerance.
        /// </summary>
        protected bool BU(double value, double target) => 
            (this.UJ(value, target) || (value > target));

        /// <summary>
        /// Strips "$", commas and spaces, then returns the text only if it parses as an Int32.
        /// "$1,234" gives "1234"; "12.50", empty text or values beyond the Int32 range give "".
        /// </summary>
        protected string CU(DataRow row, string column)
        {
            try
            {
                string text = row[column].ToString();
                text = text.Replace("$", "");
                text = text.Replace(",", "");
                text = text.Replace(" ", "");
                text = text.Replace(", ", "");
                // The parsed number is discarded; the call only rejects text that does not parse.
                Convert.ToInt32(text);
                return text;
            }
            catch (Exception)
            {
            }
            return "";
        }

        /// <summary>
        /// Checks the six-character letter-digit pattern, so "A1B2C3" passes. char.IsLetter accepts
        /// lowercase letters, and text with spaces or any other length fails.
        /// </summary>
        protected bool RU(string code)
        {
            if (code.Length != 6)
            {
                return false;
            }
            char[] characters = code.ToCharArray();
            if (!char.IsLetter(characters[0]))
            {
                return false;
            }
            if (!char.IsNumber(characters[1]))
            {
                return false;
            }
            if (!char.IsLetter(characters[2]))
            {
                return false;
            }
            if (!char.IsNumber(characters[3]))
            {
                return false;
            }
            if (!char.IsLetter(characters[4]))
            {
                return false;
            }
            if (!char.IsNumber(characters[5]))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Uses L.CB as the province.
        /// </summary>
        protected bool DU(string postalCode) => 
            this.DU(this.L.CB, postalCode);

        /// <summary>
        /// Matches the first letter of a six-character postal code against the province code. Only
        /// uppercase letters match, so "k1a..." fails for "ON". An unknown province or a code of
        /// any other length returns false.
        /// </summary>
        protected bool DU(string province, string postalCode)
        {
            if (postalCode.Length != 6)
            {
                return false;
            }
            char[] characters = postalCode.ToCharArray();
            switch (province)
            {
                case "ON":
                    return (characters[0] == 'K') || (characters[0] == 'L') || (characters[0] == 'M') || (characters[0] == 'N') || (characters[0] == 'P');
                case "NL":
                    return (characters[0] == 'A');
                case "NS":
                    return (characters[0] == 'B');
                case "PE":
                    return (characters[0] == 'C');
                case "NB":
                    return (characters[0] == 'E');
                case "QC":
                    return (characters[0] == 'G') || (characters[0] == 'H') || (characters[0] == 'J');
                case "MB":
                    return (characters[0] == 'R');
                case "SK":
                    return (characters[0] == 'S');
                case "AB":
                    return (characters[0] == 'T');
                case "BC":
                    return (characters[0] == 'V');
                case "NT":
                case "NU":
                    return (characters[0] == 'X');
                case "YT":
                    return (characters[0] == 'Y');
            }
            // Any province code not listed above gives false.
            return false;
        }

        /// <summary>
        /// Gives 366 when RMR.Z is a leap year and 365 otherwise, using DateTime.IsLeapYear on
        /// RMR.Z.
        /// </summary>
        public static int FU =>
            (DateTime.IsLeapYear(RMR.Z) ? 0x16e : 0x16d);
    }
}
