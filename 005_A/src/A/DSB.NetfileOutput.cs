/*
 * Turns computed return values into export text and XML for a family of return forms that subclass
 * this abstract partial class. TS resets several flags in one field group before the values are
 * written. AV then walks the form's detail rows and the related form instances, threading a
 * running line count through each writer call. KXK writes coded values one per line and BXK joins
 * them into a single string, both using the same row filters and ZXK-style cents formatting. The
 * XML helpers serialize an object, change one element in the XML, and deserialize it back to the
 * same type, while the padding and regex helpers shape text fields.
 */
using System;
using System.Data;
using System.Text;
using System.Reflection;
using System.IO;
using System.Text.RegularExpressions;

using System.Xml;
using System.Xml.Serialization;

using ZenleRex.TaxEngine2014.CRAXML;

using ZenleRex.TaxEngine2014.TaxDataRep;

namespace A
{
    public abstract partial class DSB : RSB
    {
        /// <summary>
        /// A subclass must override this before GV runs, because GV puts the value into the
        /// resource name and the base getter throws ApplicationException.
        /// </summary>
        protected virtual string OI => throw new System.ApplicationException(DER.Z(7749));

        /// <summary>
        /// TS reads this on every call, so a subclass that does not override it makes TS throw once
        /// the earlier steps have run.
        /// </summary>
        public virtual string WI => throw new System.ApplicationException(DER.Z(7836));

        /// <summary>
        /// Clears some flags in the group keyed by DER.Z(4630), then makes the L.TQ calls, and may
        /// copy one ZK field. The reset block runs only when HJ(DER.Z(4630), DER.Z(5560)) truncates
        /// to 0.
        /// </summary>
        public void TS()
        {
            if ((int)HJ(DER.Z(4630), DER.Z(5560)) == 0)
            {
                // The flag is cleared only if it is exactly 1.0 and CK.ZK truncates below zero, or
                // if CK.UK truncates below zero while AK.QK is positive.
                if (HJ(DER.Z(4630), DER.Z(7208)) == 1.0 && ((int)CK.ZK < 0 || ((int)CK.UK < 0 && AK.QK > 0)))
                {
                    TU(DER.Z(4630), DER.Z(7208), 0);
                }
                if (((HJ(DER.Z(4630), DER.Z(1944)) == 1.0 && (int)CK.QK < 0) || (PJ(CK.OZ) && JJ(CK.QK))) && JJ(HJ(DER.Z(4630), DER.Z(1944))))
                {
                    TU(DER.Z(4630), DER.Z(1944), 0);
                }
                // When either PJ test holds, both the DER.Z(1929) and the DER.Z(5952) flags are
                // cleared here, so the later checks on those flags have nothing left to clear.
                if (PJ(V.QK) || PJ(V.MK))
                {
                    if (HJ(DER.Z(4630), DER.Z(1929)) == 1.0)
                    {
                        TU(DER.Z(4630), DER.Z(1929), 0);
                    }
                    if (HJ(DER.Z(4630), DER.Z(5952)) == 1.0)
                    {
                        TU(DER.Z(4630), DER.Z(5952), 0);
                    }
                }
                // The DER.Z(5952) flag is tested by three separate ifs. Once one of them sets it
                // to 0, the later tests no longer match, so the order of these checks does not
                // change the result.
                if (HJ(DER.Z(4630), DER.Z(5952)) == 1.0 && PJ(V.DK))
                {
                    TU(DER.Z(4630), DER.Z(5952), 0);
                }
                // The int casts truncate each value before the sum. For example, DK 100, MK 50 and
                // VK 200 give -50, which is not above zero, so the flag stays at 1.
                if (HJ(DER.Z(4630), DER.Z(5952)) == 1.0 && ((int)V.DK + (int)V.MK - (int)V.VK) > 0.0)
                {
                    TU(DER.Z(4630), DER.Z(5952), 0);
                }
                if (JJ(HJ(DER.Z(4630), DER.Z(5560))) && HJ(DER.Z(4630), DER.Z(1929)) == 1.0 && (((int)V.MK - (int)V.VK) > 0.0))
                {
                    TU(DER.Z(4630), DER.Z(1929), 0);
                }
                // This runs only inside the block above, after every reset has been applied, so
                // L.TQ sees the flag values after the resets.
                L.TQ(DER.Z(4630));
            }
            // This call and the conditional one after it run whether or not the reset block ran.
            L.TQ(DER.Z(1252));
            if (NJ(V.U))
            {
                L.TQ(DER.Z(4585));
            }
            // DER.Z(4994) is the same string that RXK maps to ON. Only in that case, and when
            // NJ(ZK.NK) holds, is ZK.TK copied into ZK.JK.
            if (WI.Equals(DER.Z(4994)))
            {
                if (NJ(ZK.NK))
                    ZK.JK = ZK.TK;
            }
        }

        /// <summary>
        /// Reads an embedded XML resource, named by the prefix N plus a fixed suffix, into a new
        /// DataSet and returns one named table. The DataSet is built again on every call.
        /// </summary>
        protected DataTable WV()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            // A resource that is not found gives a null stream here, which is then passed to
            // ReadXml.
            Stream xmlStream = assembly.GetManifestResourceStream(N + DER.Z(6824));

            DataSet ds = new DataSet();
            XmlReadMode mode = ds.ReadXml(xmlStream);
            // The DataTableCollection indexer returns null when the XML has no table with this
            // name.
            DataTable tab = ds.Tables[DER.Z(7724)];
            return tab;
        }

        /// <summary>
        /// Works like WV, but the resource name also ends with OI, so each subclass loads its own
        /// resource.
        /// </summary>
        public DataTable GV()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            Stream xmlStream = assembly.GetManifestResourceStream(N + DER.Z(7804) + OI);

            DataSet ds = new DataSet();
            XmlReadMode mode = ds.ReadXml(xmlStream);
            DataTable tab = ds.Tables[DER.Z(5506)];
            return tab;
        }

        /// <summary>
        /// Static lookup backed by the shared DataSet XZ. The resource is read the first time a
        /// call finds XZ null, and later calls reuse that DataSet for every table name.
        /// </summary>
        public static DataTable MV(string tableName)
        {
            if (XZ == null)
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                Stream xmlStream = assembly.GetManifestResourceStream(N + DER.Z(7807));

                XZ = new DataSet();
                XZ.ReadXml(xmlStream);
            }
            if (XZ == null) return null;
            // A table name that is not in the cached DataSet returns null, not an exception.
            return XZ.Tables[tableName];
        }

        /// <summary>
        /// Default detail-row writer used by AV. It writes nothing and returns 0, so AV's running
        /// line count drops to 0 unless a subclass overrides this and returns the updated count.
        /// </summary>
        protected virtual int GI(int index, StreamWriter writer, int lineCount, int recordCount)
        {
            return 0;
        }

        protected virtual void MI(SelectedFinancialDataType fd, int index)
        {
        }

        protected virtual string EI(int index)
        {
            return "";
        }

        /// <summary>
        /// AV calls this overload only for the DER.Z(14) form and the DER.Z(70) forms, so any form
        /// that reaches those calls with BI true must override it.
        /// </summary>
        public virtual int AI(StreamWriter writer, int lineCount, int recordCount) => throw new System.ApplicationException(DER.Z(7897));

        public virtual void HI(SelectedFinancialDataType data, int index) => throw new System.ApplicationException(DER.Z(7897));

        /// <summary>
        /// The overload with the flag is the one AV uses for the DER.Z(40) and DER.Z(55) forms, and
        /// it passes its own flag through unchanged.
        /// </summary>
        public virtual int AI(StreamWriter writer, bool flag, int lineCount, int recordCount) => throw new System.ApplicationException(DER.Z(7897));

        /// <summary>
        /// Forwards the name and the progress target to TL and adds no logic of its own.
        /// </summary>
        public void HS(string name, FMR target)
        {
            TL(name, target);
        }

        /// <summary>
        /// True when QK.IK equals DER.Z(366) or DER.Z(369), the same two strings BXK writes for the
        /// two outcomes of a DER.Z(6691) row. Any other value defers to DJ(5522).
        /// </summary>
        private bool EV
        {
            get
            {
                if (!QK.IK.Equals(DER.Z(366)) && !QK.IK.Equals(DER.Z(369)))
                {
                    return DJ(5522);
                }
                return true;
            }
        }

        /// <summary>
        /// Writes the records in a fixed order: this form's detail rows, then the slot groups
        /// DER.Z(40), DER.Z(55), DER.Z(14) and DER.Z(70). Each writer gets the current lineCount
        /// and returns the new one. recordCount rises by one and progress.K() runs once for each
        /// record written. For example, three rows passing QI plus two DER.Z(40) slots with BI true
        /// add 5 records.
        /// </summary>
        protected void AV(StreamWriter writer, FMR progress, bool flag, ref int lineCount, ref int recordCount)
        {
            DataTable dataTable = L.YQ(DER.Z(29));
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                // QI(i) decides which detail rows produce output. Skipped rows change neither
                // count.
                if (QI(i))
                {
                    lineCount = GI(i, writer, lineCount, recordCount);
                    recordCount++;
                    progress.K();
                }
            }
            // A fixed 24 slots are probed. The null-conditional check means an empty slot (null
            // from L.HR) is skipped instead of throwing.
            for (int k = 0; k < 24; k++)
            {
                DSB form = L.HR(DER.Z(40), k);
                if (form?.BI == true)
                {
                    lineCount = form.AI(writer, flag, lineCount, recordCount);
                    recordCount++;
                    progress.K();
                }
            }
            for (int l = 0; l < 6; l++)
            {
                DSB form2 = L.HR(DER.Z(55), l);
                if (form2?.BI == true)
                {
                    lineCount = form2.AI(writer, flag, lineCount, recordCount);
                    recordCount++;
                    progress.K();
                }
            }
            // The single DER.Z(14) form is written only when flag is false.
            if (!flag)
            {
                DSB form3 = L.HR(DER.Z(14), 0);
                if (form3?.BI == true)
                {
                    lineCount = form3.AI(writer, lineCount, recordCount);
                    recordCount++;
                    progress.K();
                }
            }
            // The number of DER.Z(70) slots comes from YRR.JA, not from a constant.
            for (int m = 0; m < YRR.JA; m++)
            {
                DSB form4 = L.HR(DER.Z(70), m);
                if (form4?.BI == true)
                {
                    lineCount = form4.AI(writer, lineCount, recordCount);
                    recordCount++;
                    progress.K();
                }
            }
        }

        /// <summary>
        /// Appends two trailer lines to an existing file, each ended by a carriage return, char 13.
        /// A missing path is silently ignored, so the file must have been created before this runs.
        /// </summary>
        public static void HV(string path)
        {
            if (!File.Exists(path))
            {
                return;
            }
            FileStream stream = new FileStream(path, System.IO.FileMode.Append, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite);
            char value = Convert.ToChar(13);
            StreamWriter streamWriter = new StreamWriter(stream, Encoding.GetEncoding(DER.Z(7930)));
            string str = Convert.ToString(NGR.NK);
            string str2 = Convert.ToString(NGR.M);
            // NGR.NK is left-padded with '0' to nine characters, or cut to nine if it is longer.
            // For example, 42 becomes "000000042". The first line uses it unpadded.
            string str3 = SV(str, 9, '0');
            StreamWriter streamWriter2 = streamWriter;
            streamWriter2.Write(DER.Z(7951) + str2 + DER.Z(363) + str + value);
            streamWriter.Write(DER.Z(7958) + str3 + value);
            streamWriter.Flush();
            streamWriter.Close();
            stream.Close();
        }

        /// <summary>
        /// Makes a fixed-width field by cutting the text to length or right-padding it with spaces.
        /// For example, "AB" with length 4 becomes "AB  ".
        /// </summary>
        private static string SV(string value, int length)
        {
            string text = value;
            if (text.Length > length)
            {
                text = text.Substring(0, length);
            }
            else
            {
                text = text.PadRight(length, ' ');
            }
            return text;
        }

        public string IV(string value, int length)
        {
            return SV(value, length);
        }

        /// <summary>
        /// Cuts the text to length and trims it, so the result can be shorter than length. For
        /// example, "abc  " with length 3 gives "abc". Values of one character or none are returned
        /// untouched, so " " stays " ".
        /// </summary>
        public string TV(string value, int length)
        {
            if (value.Length > length)
            {
                return value.Substring(0, length).Trim();
            }
            if (value.Length > 1)
            {
                return value.Trim();
            }
            return value;
        }

        /// <summary>
        /// Removes every regex match of a pattern chosen by Q. In the Q case, one substring is
        /// first replaced with another, so the pattern sees the replaced text.
        /// </summary>
        public string PV(string value)
        {
            if (Q)
            {
                return Regex.Replace(value.Replace(DER.Z(7971), DER.Z(7974)), DER.Z(7977), string.Empty);
            }
            return Regex.Replace(value, DER.Z(8084), string.Empty);
        }

        public string NV(string value)
        {
            if (Q)
            {
                return Regex.Replace(value.Replace(DER.Z(7971), DER.Z(7974)), DER.Z(8193), string.Empty);
            }
            return Regex.Replace(value, DER.Z(8308), string.Empty);
        }

        /// <summary>
        /// Unlike the PV and JV length overloads, this one does not trim before cleaning, so
        /// leading spaces that survive NV count toward maxLength.
        /// </summary>
        public string NV(string value, int maxLength)
        {
            string text = NV(value);
            if (text.Length > maxLength)
            {
                text = text.Substring(0, maxLength);
            }
            return text;
        }

        public string JV(string value)
        {
            if (Q)
            {
                return Regex.Replace(value, DER.Z(8425), string.Empty);
            }
            return Regex.Replace(value, DER.Z(8524), string.Empty);
        }

        /// <summary>
        /// Trims, cleans and then cuts to maxLength, in that order. Characters the regex removes
        /// therefore do not use up any of the length.
        /// </summary>
        public string PV(string value, int maxLength)
        {
            string text = PV(value.Trim());
            if (text.Length > maxLength)
            {
                text = text.Substring(0, maxLength);
            }
            return text;
        }

        public string JV(string value, int maxLength)
        {
            string text = JV(value.Trim());
            if (text.Length > maxLength)
            {
                return text.Substring(0, maxLength);
            }
            return text;
        }

        /// <summary>
        /// Cuts to maxLength, then right-pads with spaces to width. For example, width 10 and
        /// maxLength 5 turn "abcdefg" into "abcde" plus five spaces. If width is smaller than
        /// maxLength, no padding is added and the result can be as long as maxLength.
        /// </summary>
        public string PV(string value, int width, int maxLength)
        {
            string text = PV(value, maxLength);
            if (text.Length < width)
            {
                return text.PadRight(width, ' ');
            }
            return text;
        }

        public string JV(string value, int width, int maxLength)
        {
            string text = JV(value, maxLength);
            if (text.Length < width)
            {
                return text.PadRight(width, ' ');
            }
            return text;
        }

        /// <summary>
        /// Right-justifies the text: it left-pads with padChar, or cuts from the right end when the
        /// text is too long. UV is the left-justified counterpart.
        /// </summary>
        public static string SV(string value, int length, char padChar)
        {
            string text = value;
            if (text.Length > length)
            {
                text = text.Substring(0, length);
            }
            else
            {
                text = text.PadLeft(length, padChar);
            }
            return text;
        }

        public static string UV(string value, int length, char padChar)
        {
            string text = value;
            if (text.Length > length)
            {
                text = text.Substring(0, length);
            }
            else
            {
                text = text.PadRight(length, padChar);
            }
            return text;
        }

        public string IV(string value, int length, char padChar)
        {
            return SV(value, length, padChar);
        }

        public string VV(string value, int length, char padChar)
        {
            return UV(value, length, padChar);
        }

        /// <summary>
        /// Case-sensitive exact match against the code list KZ. KXK and BXK use it to let listed
        /// codes through even when their amount is 0.02 or less.
        /// </summary>
        private bool XXK(string code)
        {
            string[] codes = KZ;
            foreach (string text in codes)
            {
                if (text.Equals(code))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes one line for each qualifying row, each ended by a carriage return, and returns
        /// count plus the number of lines written. Rows whose DER.Z(4168) column is empty are
        /// skipped. The DER.Z(4175) column picks one of five value kinds, and the DER.Z(4194)
        /// column picks EU over the usual getter. A row whose type matches none of the five writes
        /// nothing.
        /// </summary>
        private int KXK(StreamWriter writer, DataTable table, int count)
        {
            char value = Convert.ToChar(13);
            foreach (DataRow dataRow in table.Rows)
            {
                // Every branch except the text branch parses the code column with int.Parse for
                // the DJ check. A non-numeric code in such a row throws FormatException.
                if (dataRow[DER.Z(4168)].ToString().Length == 0)
                {
                    continue;
                }
                string type = dataRow[DER.Z(4175)].ToString();
                if (type == DER.Z(4184))
                {
                    double num4 = (dataRow[DER.Z(4194)].Equals(DER.Z(4215))) ? EU(dataRow[DER.Z(4224)].ToString(), dataRow[DER.Z(4168)].ToString()) : HJ(dataRow[DER.Z(4224)].ToString(), dataRow[DER.Z(4168)].ToString());
                    num4 = Math.Round(num4, 2);
                    // Rounding to two places happens before the int cast, which truncates. An
                    // amount of 0.7 therefore gives 0 and no line is written, and -3.9 is written
                    // as -3.
                    if ((int)num4 != 0 && DJ(int.Parse(dataRow[DER.Z(4235)].ToString())))
                    {
                        string value4 = Convert.ToString((int)num4);
                        writer.Write(DER.Z(8625) + dataRow[DER.Z(4235)].ToString() + DER.Z(363) + value4 + value);
                        count++;
                    }
                }
                else if (type == DER.Z(4187))
                {
                    double num3 = (dataRow[DER.Z(4194)].Equals(DER.Z(4215))) ? EU(dataRow[DER.Z(4224)].ToString(), dataRow[DER.Z(4168)].ToString()) : HJ(dataRow[DER.Z(4224)].ToString(), dataRow[DER.Z(4168)].ToString());
                    num3 = Math.Round(num3, 2);
                    // Amounts of 0.02 or less are written only for codes listed in KZ. For
                    // example, 0.01 passes for a listed code and is dropped for any other. The
                    // value is formatted by ZXK and keeps its sign.
                    if (TJ(num3) && (num3 > 0.02 || XXK(dataRow[DER.Z(4235)].ToString())) && DJ(int.Parse(dataRow[DER.Z(4235)].ToString())))
                    {
                        string value3 = ZXK(num3);
                        writer.Write(DER.Z(8625) + dataRow[DER.Z(4235)].ToString() + DER.Z(363) + value3 + value);
                        count++;
                    }
                }
                else if (type == DER.Z(6685))
                {
                    int num2 = (dataRow[DER.Z(4194)].Equals(DER.Z(4215))) ? ((int)EU(dataRow[DER.Z(4224)].ToString(), dataRow[DER.Z(4168)].ToString())) : IJ(dataRow[DER.Z(4224)].ToString(), dataRow[DER.Z(4168)].ToString());
                    if (num2 != 0 && DJ(int.Parse(dataRow[DER.Z(4235)].ToString())))
                    {
                        string value2 = Convert.ToString(num2);
                        writer.Write(DER.Z(8625) + dataRow[DER.Z(4235)].ToString() + DER.Z(8634) + value2 + value);
                        count++;
                    }
                }
                else if (type == DER.Z(6688))
                {
                    string text = SJ(dataRow[DER.Z(4224)].ToString(), dataRow[DER.Z(4168)].ToString());
                    if (text.Length != 0)
                    {
                        writer.Write(DER.Z(8625) + dataRow[DER.Z(4235)].ToString() + DER.Z(363) + text + value);
                        count++;
                    }
                }
                else if (type == DER.Z(6691))
                {
                    if (DJ(int.Parse(dataRow[DER.Z(4235)].ToString())))
                    {
                        string text2 = SJ(dataRow[DER.Z(4224)].ToString(), dataRow[DER.Z(4168)].ToString()).ToUpper();
                        // XV takes priority: when it is true, the DER.Z(8639) marker is written
                        // without looking at the text. Otherwise a line is written only if the
                        // upper-cased text equals DER.Z(6694). In any other case this row writes
                        // nothing.
                        if (XV(dataRow[DER.Z(4224)].ToString(), dataRow[DER.Z(4168)].ToString()))
                        {
                            writer.Write(DER.Z(8625) + dataRow[DER.Z(4235)].ToString() + DER.Z(8639) + value);
                            count++;
                        }
                        else if (text2.Equals(DER.Z(6694)))
                        {
                            writer.Write(DER.Z(8625) + dataRow[DER.Z(4235)].ToString() + DER.Z(8646) + value);
                            count++;
                        }
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Formats an amount as a digit string in cents, with no decimal point, by string handling
        /// rather than arithmetic. For example 12.5 becomes "1250" and 12.345 becomes "1234",
        /// because extra digits are cut off, not rounded. The string comes from Convert.ToString
        /// with the invariant culture, so the separator it finds does not depend on the current culture.
        /// </summary>
        protected static string ZXK(double amount)
        {
            string text = Convert.ToString(amount, System.Globalization.CultureInfo.InvariantCulture);
            // Without the separator DER.Z(7804), the value is whole and DER.Z(569) is appended as
            // its cents part.
            if (text.IndexOf(DER.Z(7804)) == -1)
            {
                text += DER.Z(569);
            }
            else
            {
                // Keeps at most two characters after the separator. For example, with the
                // separator at index 2 of a seven-character string, the first five characters are
                // kept. With only one character after it, DER.Z(100) is appended. With none,
                // DER.Z(569) is appended, the same as when the separator is absent.
                int num = text.IndexOf(DER.Z(7804));
                if (num + 3 <= text.Length)
                {
                    text = text.Substring(0, num + 3);
                }
                else if (num + 2 <= text.Length)
                {
                    text = text.Substring(0, num + 2);
                    text += DER.Z(100);
                }
                else
                {
                    text += DER.Z(569);
                }
                text = text.Replace(DER.Z(7804), "");
            }
            // A result equal to DER.Z(8653) collapses to DER.Z(100). Otherwise every leading '0'
            // is trimmed, not just the first.
            if (text.Equals(DER.Z(8653)))
            {
                text = DER.Z(100);
            }
            else if (text.StartsWith(DER.Z(100)))
            {
                string text2 = text;
                char[] trimChars = new char[1];
                trimChars[0] = '0';
                text = text2.TrimStart(trimChars);
            }
            return text;
        }

        /// <summary>
        /// Builds a single string of code and value entries for the rows that pass the same filters
        /// as in KXK. Entries are joined by DER.Z(219), with none before the first (tracked by
        /// flag). Negative amounts get the DER.Z(8660) marker before their absolute value. The
        /// result is "" when no row qualifies.
        /// </summary>
        private string BXK(DataTable table)
        {
            int num = 0;
            bool flag = true;
            string result = "";
            foreach (DataRow row in table.Rows)
            {
                if (row[DER.Z(4168)].ToString().Length == 0)
                {
                    continue;
                }
                string type = row[DER.Z(4175)].ToString();
                if (type == DER.Z(4184))
                {
                    double num6 = (row[DER.Z(4194)].Equals(DER.Z(4215))) ? EU(row[DER.Z(4224)].ToString(), row[DER.Z(4168)].ToString()) : HJ(row[DER.Z(4224)].ToString(), row[DER.Z(4168)].ToString());
                    num6 = Math.Round(num6, 2);
                    if ((int)num6 == 0 || !DJ(int.Parse(row[DER.Z(4235)].ToString())))
                    {
                        continue;
                    }
                    if (!flag)
                    {
                        result += DER.Z(219);
                    }
                    else
                    {
                        flag = false;
                    }
                    // Truncates the absolute value, so -12.7 becomes DER.Z(8660) followed by "12".
                    // The zero check above already drops anything between -1 and 1.
                    string text3 = Convert.ToString((int)Math.Abs(num6));
                    result = result + row[DER.Z(4235)].ToString() + (num6 < 0.0 ? DER.Z(8660) : "") + text3;
                }
                else if (type == DER.Z(4187))
                {
                    double num3 = (row[DER.Z(4194)].Equals(DER.Z(4215))) ? EU(row[DER.Z(4224)].ToString(), row[DER.Z(4168)].ToString()) : HJ(row[DER.Z(4224)].ToString(), row[DER.Z(4168)].ToString());
                    num3 = Math.Round(num3, 2);
                    if (!TJ(num3) || ((!(num3 > 0.02) && !XXK(row[DER.Z(4235)].ToString())) || !DJ(int.Parse(row[DER.Z(4235)].ToString()))))
                    {
                        continue;
                    }
                    // Uses the same cents formatting as ZXK, applied to the absolute value so the
                    // sign marker can be placed in front.
                    string text2 = Convert.ToString(Math.Abs(num3), System.Globalization.CultureInfo.InvariantCulture);
                    if (text2.IndexOf(DER.Z(7804)) == -1)
                    {
                        text2 += DER.Z(569);
                    }
                    else
                    {
                        num = text2.IndexOf(DER.Z(7804));
                        if (num + 3 <= text2.Length)
                        {
                            text2 = text2.Substring(0, num + 3);
                        }
                        else if (num + 2 <= text2.Length)
                        {
                            text2 = text2.Substring(0, num + 2);
                            text2 += DER.Z(100);
                        }
                        else
                        {
                            text2 += DER.Z(569);
                        }
                        text2 = text2.Replace(DER.Z(7804), "");
                    }
                    if (text2.Equals(DER.Z(8653)))
                    {
                        text2 = DER.Z(100);
                    }
                    else if (text2.StartsWith(DER.Z(100)))
                    {
                        // Unlike ZXK, which trims all leading '0' characters, this branch drops
                        // only the first character.
                        text2 = text2.Substring(1, text2.Length - 1);
                    }
                    if (!flag)
                    {
                        result += DER.Z(219);
                    }
                    else
                    {
                        flag = false;
                    }
                    result = result + row[DER.Z(4235)].ToString() + (num3 < 0.0 ? DER.Z(8660) : "") + text2;
                }
                else if (type == DER.Z(6685))
                {
                    int num2 = (row[DER.Z(4194)].Equals(DER.Z(4215))) ? ((int)EU(row[DER.Z(4224)].ToString(), row[DER.Z(4168)].ToString())) : IJ(row[DER.Z(4224)].ToString(), row[DER.Z(4168)].ToString());
                    if (num2 != 0 && DJ(int.Parse(row[DER.Z(4235)].ToString())))
                    {
                        if (!flag)
                        {
                            result += DER.Z(219);
                        }
                        else
                        {
                            flag = false;
                        }
                        // Whole counts get no DER.Z(8660) marker. Convert.ToString keeps a leading
                        // '-' for negative values.
                        string text = Convert.ToString(num2);
                        result = result + row[DER.Z(4235)].ToString() + text;
                    }
                }
                else if (type == DER.Z(6688))
                {
                    string text2 = SJ(row[DER.Z(4224)].ToString(), row[DER.Z(4168)].ToString());
                    if (text2.Length != 0)
                    {
                        if (!flag)
                        {
                            result += DER.Z(219);
                        }
                        else
                        {
                            flag = false;
                        }
                        result = result + row[DER.Z(4235)].ToString() + text2;
                    }
                }
                else if (type == DER.Z(6691))
                {
                    if (DJ(int.Parse(row[DER.Z(4235)].ToString())))
                    {
                        string text = SJ(row[DER.Z(4224)].ToString(), row[DER.Z(4168)].ToString()).ToUpper();
                        if (XV(row[DER.Z(4224)].ToString(), row[DER.Z(4168)].ToString()))
                        {
                            if (!flag)
                            {
                                result += DER.Z(219);
                            }
                            else
                            {
                                flag = false;
                            }
                            // These two outcomes write DER.Z(366) and DER.Z(369), the same strings
                            // EV compares QK.IK with.
                            result = result + row[DER.Z(4235)].ToString() + DER.Z(366);
                        }
                        else if (text.Equals(DER.Z(6694)))
                        {
                            if (!flag)
                            {
                                result += DER.Z(219);
                            }
                            else
                            {
                                flag = false;
                            }
                            result = result + row[DER.Z(4235)].ToString() + DER.Z(369);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Case-sensitive membership test against the code list BZ.
        /// </summary>
        protected bool QXK(string code)
        {
            string[] codes = BZ;
            foreach (string text in codes)
            {
                if (code.Equals(text))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Rounds to two places and then truncates to int. For example, 12.996 becomes 13 and 12.49
        /// becomes 12.
        /// </summary>
        protected GenericReturnLineType CXK(string code, double amount)
        {
            GenericReturnLineType genericReturnLineType = new GenericReturnLineType();
            genericReturnLineType.FieldCode = code;
            genericReturnLineType.FieldValue = Convert.ToString((int)Math.Round(amount, 2));
            return genericReturnLineType;
        }

        /// <summary>
        /// Strips every DER.Z(219) and DER.Z(116) substring, then accepts the result only if
        /// long.TryParse succeeds. The stripped digits become FieldValue. Any failure throws, with
        /// the code and the original value in the message.
        /// </summary>
        protected GenericReturnLineType CXK(string code, string value)
        {
            GenericReturnLineType genericReturnLineType = new GenericReturnLineType();
            string s = value.Replace(DER.Z(219), "").Replace(DER.Z(116), "");
            if (long.TryParse(s, out var _))
            {
                genericReturnLineType.FieldCode = code;
                genericReturnLineType.FieldValue = s;
            }
            else
            {
                throw new Exception(DER.Z(8663) + code + DER.Z(8708) + value);
            }
            return genericReturnLineType;
        }

        /// <summary>
        /// Maps a province string to the AddressProvinceCode enum. Any unmatched value, including
        /// null, throws.
        /// </summary>
        protected AddressProvinceCode RXK(string province)
        {
            if (province == DER.Z(7009))
                return AddressProvinceCode.AB;
            if (province == DER.Z(794))
                return AddressProvinceCode.BC;
            if (province == DER.Z(330))
                return AddressProvinceCode.MB;
            if (province == DER.Z(4989))
                return AddressProvinceCode.NB;
            if (province == DER.Z(861))
                return AddressProvinceCode.NL;
            if (province == DER.Z(7004))
                return AddressProvinceCode.NS;
            if (province == DER.Z(856))
                return AddressProvinceCode.NT;
            if (province == DER.Z(7014))
                return AddressProvinceCode.NU;
            if (province == DER.Z(4994))
                return AddressProvinceCode.ON;
            if (province == DER.Z(4984))
                return AddressProvinceCode.PE;
            if (province == DER.Z(1097))
                return AddressProvinceCode.QC;
            if (province == DER.Z(4857))
                return AddressProvinceCode.SK;
            if (province == DER.Z(789))
                return AddressProvinceCode.YT;
            throw new Exception(DER.Z(8733));
        }

        /// <summary>
        /// Same string-to-province mapping as RXK, but for the other enum. An unmatched value falls
        /// back to QC instead of throwing.
        /// </summary>
        protected ZenleRex.TaxEngine2014.MRQXML.codeProvince DXK(string province)
        {
            if (province == DER.Z(4994))
                return ZenleRex.TaxEngine2014.MRQXML.codeProvince.ON;
            if (province == DER.Z(1097))
                return ZenleRex.TaxEngine2014.MRQXML.codeProvince.QC;
            if (province == DER.Z(7009))
                return ZenleRex.TaxEngine2014.MRQXML.codeProvince.AB;
            if (province == DER.Z(794))
                return ZenleRex.TaxEngine2014.MRQXML.codeProvince.BC;
            if (province == DER.Z(330))
                return ZenleRex.TaxEngine2014.MRQXML.codeProvince.MB;
            if (province == DER.Z(4989))
                return ZenleRex.TaxEngine2014.MRQXML.codeProvince.NB;
            if (province == DER.Z(861))
                return ZenleRex.TaxEngine2014.MRQXML.codeProvince.NL;
            if (province == DER.Z(7004))
                return ZenleRex.TaxEngine2014.MRQXML.codeProvince.NS;
            if (province == DER.Z(856))
                return ZenleRex.TaxEngine2014.MRQXML.codeProvince.NT;
            if (province == DER.Z(7014))
                return ZenleRex.TaxEngine2014.MRQXML.codeProvince.NU;
            if (province == DER.Z(4984))
                return ZenleRex.TaxEngine2014.MRQXML.codeProvince.PE;
            if (province == DER.Z(4857))
                return ZenleRex.TaxEngine2014.MRQXML.codeProvince.SK;
            if (province == DER.Z(789))
                return ZenleRex.TaxEngine2014.MRQXML.codeProvince.YT;
            return ZenleRex.TaxEngine2014.MRQXML.codeProvince.QC;
        }

        /// <summary>
        /// Inserts DER.Z(219) at index 6 first, so the later insert at index 4 does not shift it.
        /// An eight-character "abcdefgh" becomes "abcd", the separator, "ef", the separator, "gh".
        /// Inputs shorter than six characters throw ArgumentOutOfRangeException.
        /// </summary>
        protected string FXK(string value)
        {
            string text = value.Insert(6, DER.Z(219));
            return text.Insert(4, DER.Z(219));
        }

        /// <summary>
        /// Same as FXK: the same two inserts in the same order, with the same minimum length.
        /// </summary>
        protected string YXK(string value)
        {
            string text = value.Insert(6, DER.Z(219));
            return text.Insert(4, DER.Z(219));
        }

        /// <summary>
        /// Some years have element names that are numbers, so a prefix is added to them.
        /// </summary>
        protected string OXK(object name)
        {
            // The cast throws InvalidCastException for a non-string object, and an empty string
            // makes Char.IsNumber throw ArgumentOutOfRangeException.
            string text = (string)name;
            if (Char.IsNumber(text, 0))
                return DER.Z(8824) + text;

            return text;
        }

        /// <summary>
        /// Sets the text of the element found at the built path, or appends a new child to the root
        /// if none is found. The new element's name and the lookup path both go through OXK.
        /// </summary>
        protected void WXK(XmlDocument document, string name, string value)
        {
            XmlElement documentElement = document.DocumentElement;
            // Only the first match is updated. The XPath is built from the root element's own name
            // and the name after OXK.
            XmlNode xmlNode = documentElement.SelectSingleNode(DER.Z(8829) + documentElement.Name + DER.Z(8829) + OXK(name));
            if (xmlNode != null)
            {
                xmlNode.InnerText = value;
                return;
            }
            // The new element is created with no namespace and appended as the last child of the
            // root.
            XmlNode xmlNode2 = document.CreateElement(OXK(name));
            xmlNode2.InnerText = value;
            XmlNode xmlNode3 = documentElement.AppendChild(xmlNode2);
        }

        /// <summary>
        /// Serializes the object with EXK, sets one element to the number formatted by DER.Z(8832),
        /// and deserializes the result into a new object of the same runtime type. If EXK returns
        /// null, Encoding.UTF8.GetBytes in MXK throws ArgumentNullException.
        /// </summary>
        protected object WXK(object data, string name, double value)
        {
            XmlDocument xmlDocument = MXK(EXK(data));
            WXK(xmlDocument, name, string.Format(DER.Z(8832), value));
            return GXK(xmlDocument, new XmlSerializer(data.GetType()));
        }

        protected object GXK(string xml, XmlSerializer serializer)
        {
            MemoryStream stream = new MemoryStream(SXK(xml));
            new MMR(stream, Encoding.UTF8);
            // The stream must be rewound to position 0 so that Deserialize reads from the start.
            stream.Position = 0L;
            return serializer.Deserialize(stream);
        }

        /// <summary>
        /// Encodes the string as UTF-8 and loads it into a new XmlDocument.
        /// </summary>
        protected static XmlDocument MXK(string xml)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(xml);
            MemoryStream memoryStream = new MemoryStream(bytes);
            memoryStream.Flush();
            memoryStream.Position = 0L;
            XmlDocument xmlDocument = new XmlDocument();
            // With XmlResolver set to null, the document does not resolve external references
            // while loading.
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(memoryStream);
            return xmlDocument;
        }

        /// <summary>
        /// Saves the document to memory, rewinds the stream and deserializes it. Exceptions from
        /// saving or deserializing reach the caller unchanged.
        /// </summary>
        protected object GXK(XmlDocument document, XmlSerializer serializer)
        {
            try
            {
                MemoryStream memoryStream = new MemoryStream();
                document.Save(memoryStream);
                memoryStream.Position = 0L;
                new MMR(memoryStream, Encoding.UTF8);
                return serializer.Deserialize(memoryStream);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Convert a object into a serialized xml string
        /// </summary>
        /// <param name="data">The object</param>
        /// <returns>The string</returns>
        public string EXK(object data)
        {
            return EXK(data, Encoding.UTF8);
        }

        /// <summary>
        /// Any exception during serialization returns null instead of throwing, so callers such as
        /// the WXK object overload must be ready for null.
        /// </summary>
        public string EXK(object data, Encoding encoding)
        {
            try
            {
                XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
                // Only the one prefix mapping given here is emitted on the root element.
                namespaces.Add(DER.Z(8849), DER.Z(8856));
                string result = null;
                MemoryStream input = new MemoryStream();
                XmlSerializer xs = new XmlSerializer(data.GetType());
                MMR textWriter = new MMR(input, encoding);
                // Formatting.Indented with an Indentation of 0 is requested, so the writer is
                // asked to indent by zero characters.
                textWriter.Formatting = Formatting.Indented;
                textWriter.Indentation = 0;
                xs.Serialize(textWriter, data, namespaces);
                // The result is taken from the writer's base stream, converted to a string by HXK,
                // and then passed through one text replacement before it is returned.
                input = (MemoryStream)textWriter.BaseStream;
                result = HXK(input.ToArray());
                result = result.Replace(DER.Z(8915), DER.Z(8998));
                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
