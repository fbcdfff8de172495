/*
 * Defines the abstract base for tax form processors and assembles the SFD bar code. The
 * constructor binds each processor to the first row of the shared engine data tables, and
 * subclasses supply ProcessForm. GenBarCodeDataForSFD writes a header and a part flag, then calls
 * UF to choose the payload, and finally puts the total length in front. UF tries its sources in a
 * fixed priority: T5013 table rows, then processors under four keys fetched through the manager,
 * then the TL2 row through ZF. It returns the first or the second item that has SFD records.
 * canGenBarCode and SFDBarCodeCount are separate checks that callers can use to decide whether a
 * code applies and how many to request.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using ZenleRex.TaxEngine2014;

namespace ZenleRex.TaxEngine2014
{
    /// <summary>
    /// The base class for all tax form processor classes.
    /// </summary>
    public abstract partial class TaxFormProcessor : NetfileEfileHandlerInterface
    {
        /// <summary>
        /// The manager class.
        /// </summary>
        protected TaxEngineManager engMgr;

        /// <summary>
        /// Current row number for the various user table rows.
        /// </summary>
        protected int rowId;

        /// <summary>
        /// The data row abstraction for the corresponding tables.
        /// </summary>
        protected TaxDataRep.UserNetIncomeRow userNetIncome;
        /// <summary>
        /// Each row field is bound in the constructor to row rowId (0) of the matching DataCache
        /// table. Writes through these fields therefore change the rows held in the shared data
        /// set.
        /// </summary>
        protected TaxDataRep.UserFederalTaxRow userFederalTax;
        protected TaxDataRep.UserNetFederalTaxRow userNetFederalTax;
        protected TaxDataRep.UserTaxResultRow userTaxResult;
        protected TaxDataRep.UserTaxableIncomeRow userTaxableIncome;
        protected TaxDataRep.UserInfoRow userInfo;
        protected TaxDataRep.UserIncomeRow userIncome;
        protected TaxDataRep.UserSchedule11Row userSchedule11;
        protected TaxDataRep.UserSchedule2Row userSchedule2;
        protected TaxDataRep.UserFedWorkSheetRow userFedWorkSheet;
        protected TaxDataRep.PWSRow PWS;
        protected TaxDataRep.P479Row P479;
        protected TaxDataRep.P428Row P428;
        protected TaxDataRep.PS2Row PS2;
        /// <summary>
        /// FS2 is bound to the same UserSchedule2 row as userSchedule2, so both names refer to one
        /// row. FWS and userFedWorkSheet share a row in the same way.
        /// </summary>
        protected TaxDataRep.UserSchedule2Row FS2;
        protected TaxDataRep.NETFILERow Netfile;
        protected TaxDataRep.UserFedWorkSheetRow FWS;

        private short[] charCodes; private short[] keyCodes; private short[] bufferCodes;

        private bool[] numericFlags;

        private bool paginationSet;

        private bool netfileSet;

        private static System.Data.DataSet cachedDataSet;

        private static Dictionary<string, int> formIndexMap1;
        private static Dictionary<string, int> formIndexMap2;
        private static Dictionary<string, int> formIndexMap3;
        private static Dictionary<string, int> formIndexMap4;
        private static Dictionary<string, int> formIndexMap5;
        private static Dictionary<string, int> formIndexMap6;

        /// <summary>
        /// Initializes the tax form processor abstract class
        /// </summary>
        /// <param name="currentEngineMgr">T1 calculation engine</param>
        public TaxFormProcessor(TaxEngineManager currentEngineMgr)
        {
            // The manager is kept for the table and processor lookups made later by UF, ZF and
            // SFDBarCodeCount.
            engMgr = currentEngineMgr;
            //
            // create row widgets.
            //
            rowId = 0;
            // Rows[rowId] requires each table to already hold at least one row, because the
            // DataRowCollection indexer throws on an empty table. Each as cast yields null when
            // the row is not of the typed row class.
            userFederalTax = engMgr.DataCache.UserFederalTax.Rows[rowId] as TaxDataRep.UserFederalTaxRow;
            userNetFederalTax = engMgr.DataCache.UserNetFederalTax.Rows[rowId] as TaxDataRep.UserNetFederalTaxRow;
            userTaxResult = engMgr.DataCache.UserTaxResult.Rows[rowId] as TaxDataRep.UserTaxResultRow;
            userTaxableIncome = engMgr.DataCache.UserTaxableIncome.Rows[rowId] as TaxDataRep.UserTaxableIncomeRow;
            userInfo = engMgr.DataCache.UserInfo.Rows[rowId] as TaxDataRep.UserInfoRow;
            // The tax year is written into the shared UserInfo row every time a processor is
            // constructed.
            userInfo.TaxYear = TaxEngineManager.TAX_YEAR;
            userIncome = engMgr.DataCache.UserIncome.Rows[rowId] as TaxDataRep.UserIncomeRow;
            userNetIncome = engMgr.DataCache.UserNetIncome.Rows[rowId] as TaxDataRep.UserNetIncomeRow;
            userSchedule2 = engMgr.DataCache.UserSchedule2.Rows[rowId] as TaxDataRep.UserSchedule2Row;
            userSchedule11 = engMgr.DataCache.UserSchedule11.Rows[rowId] as TaxDataRep.UserSchedule11Row;
            userFedWorkSheet = engMgr.DataCache.UserFedWorkSheet.Rows[rowId] as TaxDataRep.UserFedWorkSheetRow;
            PWS = engMgr.DataCache.PWS.Rows[rowId] as TaxDataRep.PWSRow;
            P479 = engMgr.DataCache.P479.Rows[rowId] as TaxDataRep.P479Row;
            P428 = engMgr.DataCache.P428.Rows[rowId] as TaxDataRep.P428Row;
            PS2 = engMgr.DataCache.PS2.Rows[rowId] as TaxDataRep.PS2Row;

            FS2 = engMgr.DataCache.UserSchedule2.Rows[rowId] as TaxDataRep.UserSchedule2Row;
            Netfile = engMgr.DataCache.NETFILE.Rows[rowId] as TaxDataRep.NETFILERow;
            FWS = engMgr.DataCache.UserFedWorkSheet.Rows[rowId] as TaxDataRep.UserFedWorkSheetRow;
        }

        /// <summary>
        /// Process tax form.
        /// </summary>
        /// <returns>An error message if any. On success an empty string</returns>
        public abstract string ProcessForm();

        protected string T2209_TslipInError = String.Empty;
        //----------------------------------------------------------------------------------
        // bar code stuff
        //----------------------------------------------------------------------------------

        private static int barcodeIndex = 0;
        /// <summary>
        /// These values are passed through Decrypt once, when the type is initialized, and are not
        /// decoded again on later use.
        /// </summary>
        private static string barcodePrefix = Decrypt("Q08uVC4=");
        private static string barcodeText = string.Empty;
        private static bool barcodeReady = false;
        public static bool TESTMODE = false;
        private static string engineVersion = Decrypt("UkowMTExMDI=");
        /// <summary>
        /// Release date of the tax engine.
        /// </summary>
        public static string BuildDate = Decrypt("MTIvMzEvMjAxNA==");

        private static int excludeSFDMinTax = 10;

        private static int excludeSFDMaxTaxPercentToTotalRefund = 11;

        private static int minSFDForms = 1;

        private static int excludeSFDMaxTax = 12;

        private static int minSFDPages = 1;
        
        /// <summary>
        /// Assembly name.
        /// </summary>
        protected static string assemblyName = Assembly.GetExecutingAssembly().GetName().Name;

        private static string[] provinceCodes = { Decrypt("QUI="), Decrypt("QkM="), Decrypt("TUI="), Decrypt("TkI="), Decrypt("TkY="), Decrypt("TlQ=") };

        /// <summary>
        /// Every entry of this array comes from the same Decrypt argument.
        /// </summary>
        private static string[] provinceOtherCodes = { Decrypt("TlM="), Decrypt("TlM="), Decrypt("TlM="), Decrypt("TlM="), Decrypt("TlM="), Decrypt("TlM="), Decrypt("TlM="), Decrypt("TlM="), Decrypt("TlM="), Decrypt("TlM="), Decrypt("TlM="), Decrypt("TlM="), Decrypt("TlM="), Decrypt("TlM="), Decrypt("TlM="), Decrypt("TlM="), Decrypt("TlM="), Decrypt("TlM="), Decrypt("TlM="), Decrypt("TlM="), Decrypt("TlM="), Decrypt("TlM="), Decrypt("TlM="), Decrypt("TlM="), Decrypt("TlM="), Decrypt("TlM="), Decrypt("TlM="), Decrypt("TlM="), Decrypt("TlM=") };

        /// <summary>
        /// Returns true only when the province check and the netfile check both pass.
        /// </summary>
        public bool canGenBarCode()
        {
            string psym = ProvicialSymbol(GetString(userInfo, Decrypt("Q2l0eQ==")).Trim());
            // An empty symbol skips the comparison, so only a non-empty symbol that differs from
            // ProvSymbol blocks the bar code.
            if (psym.Length > 0)
            {
                if (!psym.Equals(this.ProvSymbol))
                    return false;
            }
            // Any entry returned by EligibleForNetfile(false) blocks the bar code. A code is
            // allowed only when that call yields an empty collection.
            if (EligibleForNetfile(false).Count > 0)
                return false;

            return true;
        }
        /// <summary>
        /// Turns SFDRecordCount into a bar code count of 1 or 2. A count of 0 stays 0. One record
        /// is subtracted when the processor fetched below has SFD records, and any result other
        /// than 1 or 2 becomes 0. For example, 3 records with that processor holding SFD records
        /// gives 2, while 3 records without it gives 0.
        /// </summary>
        public int SFDBarCodeCount
        {
            get
            {
                int ct = this.SFDRecordCount;
                if (ct == 0)
                    return 0;

                // When fp is null, nothing is subtracted.
                TaxFormProcessor fp = this.engMgr.GetProcessor(Decrypt("VDUwMTM="), 0);
                if (fp != null)
                {
                    if (fp.HasSFDRecords)
                    {
                        ct--;
                    }
                }
                // Counts above 2 become 0; they are not capped at 2.
                if ((ct == 1) || (ct == 2))
                    return ct;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Generate a T1 bar code. This function has an Ontario version, which is supposed to be overridden by the
        /// ON428 processor.
        /// </summary>
        /// <returns>The bar code that was generated.</returns>
        public virtual string GetBarCode()
        {
            // The base class produces no bar code. UF calls this method on whichever processor it
            // selects, so the payload comes from that processor's override.
            return string.Empty;
        }
        /// <summary>
        /// Picks the bar code payload by trying sources in a fixed order: T5013 table rows, then
        /// processors under four keys, then the TL2 row. For each source it first counts the items
        /// that have SFD records. When first is set, the first such item wins. When first is
        /// cleared, the second item is taken only if exactly two exist; otherwise the whole source
        /// is passed over. For example, with first cleared and three T5013 rows holding records,
        /// T5013 is skipped and the search moves on.
        /// </summary>
        private string UF(bool first)
        {
            // Rows are visited by index, and T5013HasSFDRecords and GenerateT5013BarCode both take
            // that same row index.
            DataTable t5013List = engMgr.FindTable(Decrypt("VDUwMTM="));
            int itemsFound = 0;
            for (int i = 0; i < t5013List.Rows.Count; i++)
            {
                if (T5013HasSFDRecords(i))
                {
                    itemsFound++;
                }
            }
            if (itemsFound > 0)
            {
                // && binds tighter than ||, so this condition reads: (second code and exactly two
                // items) or first code.
                if (!first && itemsFound == 2 || first)
                {
                    // nfirst makes the loop skip the first matching item so that the second one is
                    // returned. When first is set, nfirst is false and the first match is
                    // returned.
                    bool nfirst = !first && itemsFound == 2;
                    for (int i = 0; i < t5013List.Rows.Count; i++)
                    {
                        if (T5013HasSFDRecords(i))
                        {
                            if (nfirst)
                            {
                                nfirst = false;
                            }
                            else
                            {
                                return GenerateT5013BarCode(i);
                            }
                        }
                    }
                }
            }

            TaxFormProcessor fp;

            itemsFound = 0;
            // Processors are looked up by key and by index 0 to 23. Null results are ignored, so
            // gaps in the index range do not stop the count.
            for (int i = 0; i < 24; i++)
            {
                fp = this.engMgr.GetProcessor(Decrypt("UzU0MQ=="), i);
                if (fp != null)
                {
                    if (fp.HasSFDRecords)
                    {
                        itemsFound++;
                    }
                }
            }
            if (itemsFound > 0)
            {
                if (!first && itemsFound == 2 || first)
                {
                    bool nfirst = !first && itemsFound == 2;
                    for (int j = 0; j < 24; j++)
                    {
                        fp = this.engMgr.GetProcessor(Decrypt("UzU0MQ=="), j);
                        if (fp != null)
                        {
                            if (fp.HasSFDRecords)
                            {
                                if (nfirst)
                                {
                                    nfirst = false;
                                }
                                else
                                {
                                    // The selected processor builds its own payload.
                                    return fp.GetBarCode();
                                }
                            }
                        }
                    }
                }
            }

            itemsFound = 0;
            // The same count-then-select pattern is applied over indexes 0 to 5.
            for (int i = 0; i < 6; i++)
            {
                fp = this.engMgr.GetProcessor(Decrypt("UzU1MQ=="), i);
                if (fp != null)
                {
                    if (fp.HasSFDRecords)
                    {
                        itemsFound++;
                    }
                }
            }
            if (itemsFound > 0)
            {
                if (!first && itemsFound == 2 || first)
                {
                    bool nfirst = !first && itemsFound == 2;
                    for (int j = 0; j < 6; j++)
                    {
                        fp = this.engMgr.GetProcessor(Decrypt("UzU1MQ=="), j);
                        if (fp != null)
                        {
                            if (fp.HasSFDRecords)
                            {
                                if (nfirst)
                                {
                                    nfirst = false;
                                }
                                else
                                {
                                    return fp.GetBarCode();
                                }
                            }
                        }
                    }
                }
            }

            itemsFound = 0;
            // The upper bound comes from TaxFormT776Processor.T776COUNT rather than a literal, so
            // this loop follows that constant.
            for (int i = 0; i < TaxFormT776Processor.T776COUNT; i++)
            {
                fp = this.engMgr.GetProcessor(Decrypt("VDc3Ng=="), i);
                if (fp != null)
                {
                    if (fp.HasSFDRecords)
                    {
                        itemsFound++;
                    }
                }
            }
            if (itemsFound > 0)
            {
                if (!first && itemsFound == 2 || first)
                {
                    bool nfirst = !first && itemsFound == 2;
                    for (int j = 0; j < TaxFormT776Processor.T776COUNT; j++)
                    {
                        fp = this.engMgr.GetProcessor(Decrypt("VDc3Ng=="), j);
                        if (fp != null)
                        {
                            if (fp.HasSFDRecords)
                            {
                                if (nfirst)
                                {
                                    nfirst = false;
                                }
                                else
                                {
                                    return fp.GetBarCode();
                                }
                            }
                        }
                    }
                }
            }

            itemsFound = 0;
            // The same pattern is applied over indexes 0 to 2.
            for (int i = 0; i < 3; i++)
            {
                fp = this.engMgr.GetProcessor(Decrypt("U1NF"), i);
                if (fp != null)
                {
                    if (fp.HasSFDRecords)
                    {
                        itemsFound++;
                    }
                }
            }
            if (itemsFound > 0)
            {
                if (!first && itemsFound == 2 || first)
                {
                    bool nfirst = !first && itemsFound == 2;
                    for (int j = 0; j < 3; j++)
                    {
                        fp = this.engMgr.GetProcessor(Decrypt("U1NF"), j);
                        if (fp != null)
                        {
                            if (fp.HasSFDRecords)
                            {
                                if (nfirst)
                                {
                                    nfirst = false;
                                }
                                else
                                {
                                    return fp.GetBarCode();
                                }
                            }
                        }
                    }
                }
            }

            // Reached only when no earlier source returned, for either value of first. The TL2 row
            // then supplies the code if any of its three tested fields passes Nzero.
            TaxDataRep.TL2Row tl2Row = engMgr.DataCache.TL2.Rows[rowId] as TaxDataRep.TL2Row;
            if (Nzero(tl2Row.L8523) || Nzero(tl2Row.L9200) || Nzero(tl2Row.L8528))
            {
                return ZF();
            }

            // An empty result still lets GenBarCodeDataForSFD write its header, flag and length
            // prefix around it.
            return string.Empty;
        }

        /// <summary>
        /// Builds a fixed-layout payload from the TL2 row. It writes header segments, the SIN,
        /// FixStrSize fields of widths 30, 30, 15, 96 and 96, and a repeated group. Then come the
        /// TL2 amounts that pass Nzero, followed by a closing segment.
        /// </summary>
        private string ZF()
        {
            TaxDataRep.TL2Row tl2Row;
            string barcode;
            bool first;
            int i;
            double rounded;
            string rC;

            tl2Row = engMgr.DataCache.TL2.Rows[rowId] as TaxDataRep.TL2Row;
            barcode = Decrypt("MDEzMDAwMDNU");
            barcode += Decrypt("MTcw");
            barcode += Decrypt("MTc0");
            barcode += Decrypt("MDA=");
            barcode += userInfo.SIN;
            barcode += FixStrSize(Decrypt("JTE2JTIw"), 30);
            barcode += FixStrSize(Decrypt("JTE2JTIw"), 30);
            barcode += Decrypt("JTE4JTIw");
            barcode += Decrypt("JTE5JTIw");
            barcode += Decrypt("JTE5JTIw");
            barcode += Decrypt("JTIyJTIw");
            barcode += Decrypt("JTIzJTIw");
            barcode += Decrypt("JTIzJTIw");
            barcode += Decrypt("MTc0");
            barcode += FixStrSize(Decrypt("JTE2JTIw"), 15);
            barcode += Decrypt("JTI1JTIw");
            barcode += FixStrSize(Decrypt("JTE2JTIw"), 96);
            barcode += FixStrSize(Decrypt("JTE2JTIw"), 96);
            barcode += Decrypt("JTI3JTIw");
            // Appends the same four-segment group three times, so the layout length does not
            // depend on the data.
            for (i = 0; i < 3; i++)
            {
                barcode += FixStrSize(Decrypt("JTE2JTIw"), 30);
                barcode += FixStrSize(Decrypt("JTE2JTIw"), 30);
                barcode += Decrypt("JTE5JTIw");
                barcode += Decrypt("MDA=");
            }
            // first records whether an amount has been written yet, so a separator goes only
            // between amounts and never before the first one.
            first = true;
            if (Nzero(tl2Row.L8523))
            {
                // Amounts are rounded to two decimals and then cast to int, which truncates toward
                // zero. For example, 1234.567 becomes 1234.57 and then 1234, and -5.7 becomes -5.
                rounded = System.Math.Round(tl2Row.L8523, 2);
                rC = Convert.ToString((int)rounded);
                barcode += Decrypt("MArlhfvknprloJlhvovs") + rC;
                first = false;
            }
            // Amounts are written in the order L8523, L8528, L9200, which is not the order UF
            // tests them in. A skipped field adds no separator.
            if (Nzero(tl2Row.L8528))
            {
                rounded = System.Math.Round(tl2Row.L8528, 2);
                rC = Convert.ToString((int)rounded);
                if (!first)
                {
                    barcode += Decrypt("JTI0JTIw");
                }
                barcode += Decrypt("MArku8fknprloJlhvovs") + rC;
                first = false;
            }
            if (Nzero(tl2Row.L9200))
            {
                rounded = System.Math.Round(tl2Row.L9200, 2);
                rC = Convert.ToString((int)rounded);
                if (!first)
                {
                    barcode += Decrypt("JTI0JTIw");
                }
                barcode += Decrypt("MArkvrfknprloJlhvovs") + rC;
            }
            // The closing segment is appended after the last amount written.
            barcode += Decrypt("MTM=");
            return barcode;
        }

        /// <summary>
        /// Generates complete barcode. 
        /// </summary>
        /// <returns></returns>
        public string GenBarCodeDataForSFD(bool first)
        {
            // first selects the part flag here and is also passed to UF, so the flag and the
            // chosen payload always describe the same part.
            string barcode;
            string length;
            try
            {
                // first level
                barcode = Decrypt("NTA=");

                if (first)
                    barcode += Decrypt("MQ==");
                else
                    barcode += Decrypt("Mg==");

                // second level, general
                barcode += UF(first);
                // The length prefix counts itself. A 120-character body gives 124, which is padded
                // to "0124", so the finished string is 124 characters long. PadLeft never
                // truncates, so bodies of 9996 characters or more produce a prefix longer than
                // four digits.
                length = Convert.ToString(barcode.Length + 4);
                length = length.PadLeft(4, '0');
                barcode = barcode.Insert(0, length);

                return barcode;
            }
            catch (Exception x)
            {
                // The manager's DisableNotification flag is cleared before the exception is
                // rethrown, so the flag is not left set after a failure in UF or its callees.
                engMgr.DisableNotification = false;
                throw x;
            }
        }
    }
}
