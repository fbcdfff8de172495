namespace ZenleRex.TaxEngine2014
{
    /// <summary>
    /// Members the front ends (002 forms, 004 Mac) read on processors under names no engine file
    /// declares.
    /// </summary>
    public abstract partial class TaxFormProcessor
    {
        /// <summary>Province symbol of a Quebec return (what QuebecTaxProcessor.ProvSymbol gives).</summary>
        public static readonly string FormQC = global::A.FI.M(1097);

        /// <summary>Province symbol of the other Quebec form set; no engine file names it: value = name.</summary>
        public static readonly string FormHQ = "HQ";

        /// <summary>Engine version shown with error reports (the engineVersion string of TaxFormProcessor.cs).</summary>
        public static string CurrentVersion
        {
            get { return engineVersion; }
        }

        /// <summary>True when the form holds data to file, so it is worth printing (same test as HasSFDRecords).</summary>
        public bool ShouldPrint
        {
            get { return HasSFDRecords; }
        }
    }

    public abstract partial class TaxProcessor
    {
        /// <summary>Data of the return's 2D barcode (the province processors override GetBarCode).</summary>
        public string GenBarCodeData()
        {
            return GetBarCode();
        }

        /// <summary>
        /// The T1 bar code: the SIN, then each line of the
        /// federal NETFILE map whose amount rounds to a whole non-zero value, as line code and amount
        /// in the blocks of the form processors' bar codes (TaxFormT777Processor.GetBarCode).
        /// </summary>
        public override string GetBarCode()
        {
            string stBarCode = userInfo.SIN.ToString();
            bool bFirstBlock = true;
            foreach (System.Data.DataRow row in GetFedNetFileTable().Rows)
            {
                string table = row["tbl"].ToString(), column = row["col"].ToString();
                double doubleVal = System.Math.Round(row["cmt"].Equals("M") ? GetMultiValue(table, column) : GetValue(table, column), 2);
                if ((int)doubleVal == 0) continue;
                if (!bFirstBlock) stBarCode += global::A.FI.M(219);
                bFirstBlock = false;
                stBarCode += row["footnote"] + (doubleVal < 0 ? global::A.FI.M(8669) : string.Empty) + System.Convert.ToString((int)System.Math.Abs(doubleVal));
            }
            return stBarCode + global::A.FI.M(240);
        }
    }
}
