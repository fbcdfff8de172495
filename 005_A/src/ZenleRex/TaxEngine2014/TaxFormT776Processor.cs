/*
 * Computes, validates and exports one rental-income statement whose data sits at one row index in
 * the T776P1 and T776P2 tables, with its capital cost allowance grid in T776P3. ReProcessForCCA
 * does the main work. It derives per-class additions, dispositions and rates, caps each class
 * claim, and limits the total claim against the income left after expenses. It then carries the
 * result into net income and per-partner amounts. The Netfile text writer, the XML writer and the
 * barcode builder read the values that run leaves in the rows. Static helpers copy a row to the
 * linked spouse return or blank it, writing between SuspendProcessing and ResumeProcessing calls.
 */
#define TaxEngine2014
using System;
using System.Text;
using System.IO;
using System.Data;
using System.Collections.Specialized;

namespace ZenleRex.TaxEngine2014
{
    /// <summary>
    /// Each instance is bound to one row index at construction and reads and writes that row in
    /// T776P1, T776P2 and T776P3 throughout; base-class helpers such as GetString, SetValue, Sub
    /// and the Netfile constants supply the plumbing.
    /// </summary>
    public class TaxFormT776Processor : T5013ProcessorBase
    {
        public static int T776COUNT = 12;
        /// <summary>
        /// Number of CCA class columns on T776P3. The class loops, the J total and the J
        /// redistribution in ReProcessForCCA all walk suffixes 1 through this value (C1..C6,
        /// G1..G6, J1..J6 and so on).
        /// </summary>
        protected static int CCA_AREA_COL_CNT = 6;
        // any value less than zero is used as unknown class number which is invalid
        protected static double[] ClsNumbers =
            { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 10.1, 11, 12, 13, 14, 
			  16, 17, 18, 20, 21, 22, 23, 25, 26, 27, 28, 29, 30, 31, 32, 33, 
              34, 35, 37, 38, 39, 40, 41, 42, 43, 43.1, 43.2, 44, 45, 46, 50, 52 };
        /// <summary>
        /// Statement row (T776P1) and CCA detail row (T776P2) at the same index; every calculation
        /// and export below reads both.
        /// </summary>
        protected TaxDataRep.T776P1Row row1;
        TaxDataRep.T776P2Row row2;
        protected int _rowId;

        // line code, column name, source row (PART1 = form row, PART2 = CCA row)
        static string[,] KindFormList =
        {
            { "", "", TaxFormProcessor.PART1 },
            { "", "", TaxFormProcessor.PART1 },
            { "", "", TaxFormProcessor.PART1 },
            { "", "", TaxFormProcessor.PART1 },
            { "", "", TaxFormProcessor.PART1 },
            { "", "", TaxFormProcessor.PART1 },
            { "", "", TaxFormProcessor.PART1 },
            { "", "", TaxFormProcessor.PART1 },
            { "", "", TaxFormProcessor.PART1 },
            { "", "", TaxFormProcessor.PART1 },
            { "", "", TaxFormProcessor.PART1 },
            { "", "", TaxFormProcessor.PART1 },
            { "", "", TaxFormProcessor.PART1 },
            { "", "", TaxFormProcessor.PART1 },
            { "", "", TaxFormProcessor.PART1 },
            { "", "", TaxFormProcessor.PART1 },
            { "", "", TaxFormProcessor.PART1 },
            { "9805", "", TaxFormProcessor.PART1 },
            { "", "", TaxFormProcessor.PART1 },
            { "", "", TaxFormProcessor.PART1 },
            { "", "", TaxFormProcessor.PART1 },
            { "", "", TaxFormProcessor.PART1 },
            { "", "", TaxFormProcessor.PART1 },
            { "", "", TaxFormProcessor.PART1 },
            { "", "", TaxFormProcessor.PART1 },
            { "", "", TaxFormProcessor.PART2 },
            { "", "", TaxFormProcessor.PART2 },
            { "", "", TaxFormProcessor.PART2 },
            { "", "", TaxFormProcessor.PART2 },
            { "", "", TaxFormProcessor.PART2 },
            { "", "", TaxFormProcessor.PART2 }
        };

        /// <summary>
        /// Both rows come from the same row_id, so the two tables must stay index-aligned. The as
        /// casts yield null for a row of another type, and ReProcessForCCA returns early in that
        /// case. IndCode is reset to FALSE on every construction, so merely creating a processor
        /// changes the row.
        /// </summary>
        public TaxFormT776Processor(TaxEngineManager currentEngineMgr, int row_id) : base(currentEngineMgr)
        {
            row1 = engMgr.DataCache.T776P1.Rows[row_id] as TaxDataRep.T776P1Row;
            row2 = engMgr.DataCache.T776P2.Rows[row_id] as TaxDataRep.T776P2Row;
            row1.IndCode = T5013ProcessorBase.FALSE;
            _rowId = row_id;
        }

        /// <summary>
        /// Zero-based row index; ReProcessForCCA puts it into its date error messages as is.
        /// </summary>
        protected int row { get { return _rowId; } }

        /// <summary>
        /// Returns false here; a derived processor can override it.
        /// </summary>
        protected virtual bool IsQC { get { return false; } }

        /// <summary>
        /// Copies one statement row into the same row index of the linked spouse return and records
        /// the filer in the matching partner slot there. Returns false with an error when the
        /// returns are not linked or no partner slot matches, and also returns false if any copy
        /// step throws. In every case after the slot check, the finally block rebuilds the spouse
        /// row's display name.
        /// </summary>
        public static bool CopyToSpouceReturn(TaxEngineManager engMgr, int row_id)
        {
            // These columns keep the spouse's own values. The row-level ownership percent is among
            // them because it is rewritten at the end from the matched partner slot.
            string[] NoCopyCols = { DbConstant.INDEX_ID_STR, DbConstant.PIE_STR_C_FNAME, "SIN", "supportForm", "FormLayoutId", DbConstant.PARTERSHIP_N6 };
            // Without linked returns there is no spouse engine to copy into, so the call stops
            // before any write.
            if (!engMgr.IsLinkedReturns)
            {
                engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.FormCopyLinkError);
                return false;
            }
            TaxEngineManager spouseEngMgr = TaxApplication.EngineForId(engMgr.SpouseReturnId);
            TaxDataRep.T776P1Row row1 = engMgr.DataCache.T776P1.Rows[row_id] as TaxDataRep.T776P1Row;
            TaxDataRep.T776P2Row row2 = engMgr.DataCache.T776P2.Rows[row_id] as TaxDataRep.T776P2Row;
            string name = spouseEngMgr.GetString(DbConstant.PIE_STR, DbConstant.PIE_STR_CURRENT_SPOUSE_EX);
            string pName = "";

            // Partner first names P1 to P4 are compared in order with the name read from the
            // spouse engine. The first match picks the slot, so a name repeated in two slots
            // always resolves to the lower one.
            if (!row1.IsP1FNameNull() && row1.P1FName.Equals(name))
            {
                pName = TaxFormProcessor.PART1;
            }
            else if (!row1.IsP2FNameNull() && row1.P2FName.Equals(name))
            {
                pName = TaxFormProcessor.PART2;
            }
            else if (!row1.IsP3FNameNull() && row1.P3FName.Equals(name))
            {
                pName = TaxFormProcessor.PART3;
            }
            else if (!row1.IsP4FNameNull() && row1.P4FName.Equals(name))
            {
                pName = TaxFormProcessor.PART4;
            }

            // No partner slot carries the expected name, so the copy is refused rather than
            // guessing where the filer belongs on the spouse's form.
            if (pName.Length == 0)
            {
                engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.FormCopyPartError);
                return false;
            }
            try
            {
                // Processing for each table is suspended before its bulk column writes, so the
                // per-column SetData calls are done while suspended.
                spouseEngMgr.SuspendProcessing(DbConstant.TP776P1);
                foreach (DataColumn C in row1.Table.Columns)
                {
                    bool cont = false;
                    foreach (String s in NoCopyCols)
                        if (s.Equals(C.ColumnName)) cont = true;
                    if (cont) continue;
                    // The value goes to the same row_id in the spouse's table, so the spouse
                    // return must already have a T776 row at that index.
                    spouseEngMgr.SetData(DbConstant.TP776P1, C.ColumnName, row_id, engMgr.GetData(DbConstant.TP776P1, C.ColumnName, row_id));
                }
                spouseEngMgr.SuspendProcessing(DbConstant.TP776P2);
                foreach (DataColumn C in row2.Table.Columns)
                {
                    if (C.ColumnName.Equals(DbConstant.INDEX_ID_STR) || C.ColumnName.Equals(DbConstant.INDFORM_S)) continue;
                    spouseEngMgr.SetData(DbConstant.TP776P2, C.ColumnName, row_id, engMgr.GetData(DbConstant.TP776P2, C.ColumnName, row_id));
                }
                spouseEngMgr.SuspendProcessing(DbConstant.TP776P1);
                // With the bulk copy done, the matched slot is overwritten with the filer's given
                // name, surname, SIN and the statement's ownership percent. This replaces the
                // spouse's data that the bulk copy placed there.
                spouseEngMgr.SetData(DbConstant.TP776P1, DbConstant.PART + pName + DbConstant.PARTERSHIP_GN_CRA, row_id, engMgr.GetString(DbConstant.PIE_STR, DbConstant.PIE_STR_CURRENT_SPOUSE_EX));  //name
                spouseEngMgr.SetData(DbConstant.TP776P1, DbConstant.PART + pName + DbConstant.PARTERSHIP_SN, row_id, engMgr.GetString(DbConstant.PIE_STR, DbConstant.PIE_STR_CURRENT_SPOUSE));  //name

                spouseEngMgr.SetData(DbConstant.TP776P1, DbConstant.PART + pName + DbConstant.PARTERSHIP_S6, row_id, row1.SIN);  //Spouse SIN

                spouseEngMgr.SetData(DbConstant.TP776P1, DbConstant.PART + pName + DbConstant.PARTERSHIP_N6, row_id, row1.Perc);
                // The spouse's own ownership percentage is taken from the spouse's partner slot
                // on the filer's statement.
                spouseEngMgr.SetData(DbConstant.TP776P1, DbConstant.PARTERSHIP_N6, row_id, engMgr.GetValue(DbConstant.TP776P1, DbConstant.PART + pName + DbConstant.PARTERSHIP_N6, row_id));
            }
            catch (Exception)
            {
                // A failure returns false, but the finally block below still runs and rebuilds the
                // spouse's name column.
                return false;
            }
            finally
            {
                // Processing for TP776P1 is resumed here, and in-memory notifications are switched
                // off before the name column is rewritten.
                spouseEngMgr.ResumeProcessing(DbConstant.TP776P1);
                spouseEngMgr.EnableInMemDbNotification = false;
                string lastName = spouseEngMgr.GetString(DbConstant.PIE_STR, DbConstant.PIE_STR_LAST_NAME_SP);
                // The middle value is padded with a space on each side, or becomes a single space
                // when empty. For example, first X, middle Y and last Z give "X Y Z", and with no
                // middle the result is "X Z".
                if (lastName.Length == 0)
                {
                    lastName = " ";
                }
                else
                {
                    lastName = " " + lastName + " ";
                }
                spouseEngMgr.SetData(DbConstant.TP776P1, DbConstant.PIE_STR_C_FNAME, row_id, spouseEngMgr.GetString(DbConstant.PIE_STR, DbConstant.PIE_STR_CURRENT_SPOUSE_EX) + lastName + spouseEngMgr.GetString(DbConstant.PIE_STR, DbConstant.PIE_STR_CURRENT_SPOUSE));  //name
                // RefreshTable rebuilds the spouse row's name text after the direct write to
                // PIE_STR_C_FNAME.
                spouseEngMgr.RefreshTable(DbConstant.TP776P1, DbConstant.TP776_NAME, row_id, T5013ProcessorBase.FALSE);  //name
            }
            return true;
        }

        /// <summary>
        /// Blanks every column of one T776P1 and T776P2 row except the index and INDFORM_S columns,
        /// then refreshes the row's name text. Returns false if any write throws; the finally block
        /// still resumes processing and refreshes.
        /// </summary>
        public static bool ClearForm(TaxEngineManager engMgr, int row_id)
        {
            TaxDataRep.T776P1Row row1 = engMgr.DataCache.T776P1.Rows[row_id] as TaxDataRep.T776P1Row;
            TaxDataRep.T776P2Row row2 = engMgr.DataCache.T776P2.Rows[row_id] as TaxDataRep.T776P2Row;
            // we need to stop cascading update here
            try
            {
                engMgr.SuspendProcessing(DbConstant.TP776P1);
                foreach (DataColumn C in row1.Table.Columns)
                {
                    if (C.ColumnName.Equals(DbConstant.INDEX_ID_STR)) continue;
                    if (C.ColumnName.Equals(DbConstant.INDFORM_S)) continue;
                    // Each column is set to an empty string instead of being removed, so the row
                    // keeps its index and its INDFORM_S value.
                    engMgr.SetData(DbConstant.TP776P1, C.ColumnName, row_id, String.Empty);
                }
                engMgr.SuspendProcessing(DbConstant.TP776P2);
                foreach (DataColumn C in row2.Table.Columns)
                {
                    if (C.ColumnName.Equals(DbConstant.INDEX_ID_STR)) continue;
                    if (C.ColumnName.Equals(DbConstant.INDFORM_S)) continue;
                    engMgr.SetData(DbConstant.TP776P2, C.ColumnName, row_id, String.Empty);
                }
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                // Resumes processing for TP776P2 and turns in-memory notifications off before the
                // name refresh, whether or not the loop threw.
                engMgr.ResumeProcessing(DbConstant.TP776P2);
                engMgr.EnableInMemDbNotification = false;
                // refresh name text
                engMgr.RefreshTable(DbConstant.TP776P1, DbConstant.TP776_NAME, row_id, String.Empty);  // for name text
            }
            return true;
        }

	// ToDoubleOrZero will convert tax number to double. It returns 0.0 if data is null or not a number.
	private double ToDoubleOrZero(Object C)
	     {
                try
                {
                    // Any conversion failure maps to 0, for example "12.5" gives 12.5 and "abc"
                    // gives 0.
                    return Convert.ToDouble(C);
                }
                catch (Exception)
                {
                    return 0;
                }
	} // ToDoubleOrZero

        // before AG-FM-21
        protected bool Is50PercentApply(int i, double amount)
        {
            // Reads the class number from column C of CCA column i and truncates it to int, so
            // 10.1 is handled as 10 and 43.2 as 43. Classes 13, 14, 27, 34 and 52 never get the
            // half adjustment. Class 12 gets it only when the amount is at least 500.001.
            double I = LocalGetValue(DbConstant.T776P3, "C" + i);
            switch ((int)I)
            {
                case 12:
                    // Class 12 with amount 400 returns false, so H for that column becomes 0. With
                    // amount 600 it returns true and H becomes 300.
                    if (DblLess(amount, 500.001))
                        return false;
                    break;
                case 13:
                case 14:
                case 27:
                case 34:
                case 52:   // 133 Query for 2009
                    return false;
                default:
                    break;
            }
            return true;
        }

        // before AG-FM-21
        protected double percentForClass(double classNumber)
        {
            // Fractional classes are tested before the switch because the int cast below would
            // otherwise map 10.1 to class 10 and 43.1 or 43.2 to class 43.
            if (DblEqual(classNumber, 10.1) || DblEqual(classNumber, 43.1))  // 30%
                return 30;
            if (DblEqual(classNumber, 43.2))  // 50%
                return 50;

            switch ((int)classNumber)
            {
                case 1:     return 4;
                case 2:
                case 4:     return 6;
                case 3:
                case 26:    return 5;
                case 5:
                case 6:     return 10;
                case 7:     return 15;
                case 8:     return 20;
                case 9:
                case 39:
                case 41:
                case 44:    return 25;
                case 10:
                case 40:
                case 38:
                case 28:
                case 43:
                case 46:    return 30;
                case 11:    return 35;
                case 12:
                case 13:
                case 14:
                case 23:
                case 25:
                case 27:
                case 34:
                case 52:    return 100;
                // Class 15 falls through to the final return of 0, as does any class not listed in
                // the switch.
                case 15:    // N/A (Not allowed to be empty string for selection)
                    break;
                case 16:    return 40;
                case 17:    return 8;
                case 18:    return 60;
                case 20:    return 20;
                case 21:
                case 22:
                case 29:    return 50;
                case 30:    return 40;
                case 31:    return 5;
                case 32:    return 10;
                case 42:    return 12;
                case 33:
                case 37:    return 15;
                case 35:    return 7;
                case 45:    return 45;
                case 50:    return 55;
                default:    break;
            }
            return 0;
        }

        protected void LocalSetValue(String tableName, String colName, double val)
        {
            // Writes to this processor's own row; every CCA grid write in ReProcessForCCA goes
            // through here or through the DataTable directly.
            SetValue(tableName, colName, _rowId, val);
        }

        protected double LocalGetValue(String tableName, String colName)
        {
            // Reads from this processor's own row, for example LocalGetValue(T776P3, "C3") is the
            // class typed in CCA column 3.
            return GetValue(tableName, colName, _rowId);
        }
    
        /// <summary>
        /// Empty hook called with each G and L column name and value after they are written;
        /// derived processors can override it to mirror the amounts elsewhere.
        /// </summary>
        protected virtual void SetCCACol3and4(string colName, double val) { }

        /// <summary>
        /// Sums the B and C 5x amounts whose class cells (B11..B13, C11..C13) equal clsNum and
        /// stores the total in G of CCA column col. For example, B11 = 8 with B51 = 1000 and C11 =
        /// 8 with C51 = 500 give G = 1500 for class 8.
        /// </summary>
        void SetClassAdditions(double clsNum, int col)
         {
            double R = 0;
            // Class matching is exact double equality, so the class cells must hold exactly the
            // same value as the C column, such as 10.1.
            if (row2.B11 == clsNum)
                 R += row2.B51;
            if (row2.B12 == clsNum)
                 R += row2.B52;
            if (row2.B13 == clsNum)
                 R += row2.B53;
            if (row2.C11 == clsNum)
                 R += row2.C51;
            if (row2.C12 == clsNum)
                 R += row2.C52;
            if (row2.C13 == clsNum)
                 R += row2.C53;
             // Zero is still written when nothing matches, which clears a G value left from an
             // earlier run.
             LocalSetValue(DbConstant.T776P3, "G"+col, R);
             SetCCACol3and4("G" + col, R);
        }
    
        /// <summary>
        /// Mirror of SetClassAdditions for dispositions. It sums the D and E 5x amounts whose class
        /// cells match clsNum into L of column col, so it also relies on the 5x values computed
        /// earlier in ReProcessForCCA.
        /// </summary>
        void SetClassDispositions(double clsNum, int col)
        {
            double R = 0;
            if (row2.D11 == clsNum)
                 R += row2.D51;
            if (row2.D12 == clsNum)
                 R += row2.D52;
            if (row2.D13 == clsNum)
                 R += row2.D53;
            if (row2.E11 == clsNum)
                 R += row2.E51;
            if (row2.E12 == clsNum)
                 R += row2.E52;
            if (row2.E13 == clsNum)
                 R += row2.E53;
            LocalSetValue(DbConstant.T776P3, "L"+col, R);
            SetCCACol3and4("L"+col, R);
        }

        /// <summary>
        /// True when net rental income L9946 is zero or negative while a positive CCA claim was
        /// computed. It reads ccaClaim from the most recent ReProcessForCCA run and is false before
        /// any run, because ccaClaim starts at 0.
        /// </summary>
        public bool CCAExcess
        {
            get
            {
                // The form counts as spousal when its T776_FORM_SUPPORT value equals PART1; the
                // same test recurs in ReProcessForCCA.
                bool isSpousal = GetString(row1, DbConstant.T776_FORM_SUPPORT).Equals(PART1);
                // Fix LWACCA to Income Earned not by income earner
                double adjCca = ccaClaim;
                // The claim is scaled by Perc only for a spousal form with a nonzero percentage.
                // For example, a claim of 1000 at 40 percent checks 400.
                if (row1.Perc != 0)
                    if (isSpousal)
                        adjCca *= (row1.Perc / 100);
                return (row1.L9946 < 0 || Zero(row1.L9946)) && (adjCca) > 0;
            }
        }

        /// <summary>
        /// Runs the CCA pass with zero profit or loss, so X11 stays 0 and no carry-in from other
        /// income is applied.
        /// </summary>
        public override string ProcessForm()
        {
            double profitLoss = 0;
            return ReProcessForCCA(ref profitLoss);
        }

        // before AG-FM-21
        double ccaClaim;
        /// <summary>
        /// Recomputes the whole form. The order of its steps matters: dates are checked first, then
        /// the 5x nets, the per-class G, L and N values, the per-class claims J, the claim total,
        /// and finally income and partner amounts. profitLoss is read as an outside amount and,
        /// when it is negative while CCA was claimed, replaced by the combined figure. The method
        /// returns String.Empty when a date check fails and FALSE otherwise, including the early
        /// exit for a missing row.
        /// </summary>
        public string ReProcessForCCA(ref double profitLoss)
         {
            // X11 keeps only a positive incoming profit. It is the extra room that can be added
            // back to the claim further down when clamping reduced it.
            double X11 = 0;
            if (profitLoss >= 0) X11 = profitLoss;
            if (row1 == null || row2 == null)
                return FALSE;
             // A row with no SIN or no name takes the user's SIN; the name itself is rebuilt from
             // the user record on every run just below.
             if (row1.SIN == 0 || (row1.IsnameNull() || row1.name.Length == 0))
            {
                row1.SIN = 0;
                row1.SIN = userInfo.SIN;
            }
            // Same name layout as CopyToSpouceReturn: the middle value is padded with spaces or
            // reduced to a single space.
            string lastName = GetString(userInfo, DbConstant.PIE_STR_LAST_NAME_SP);
            if (lastName.Length == 0)
            {
                lastName = " ";
            }
            else
            {
                lastName = " " + lastName + " ";
            }
            row1.name = userInfo.FirstName + lastName + userInfo.LastName;
                
            string fDate = GetString(row1, NZ);
            // An 8-character from date must start with the year in TAX_YEARST. A date from another
            // year is cleared and reported, and the method stops before any calculation.
            if (fDate.Length == 8)
            {
                if (!fDate.Substring(0, 4).Equals(TaxEngineManager.TAX_YEARST))
                {
                    engMgr.ReportError1(TaxEngineSeverity.ERROR, MSGID.FromDateYearError, TaxFormProcessor.PART1 + row + TaxFormProcessor.PART3);
                    row1.from = String.Empty;
                    return String.Empty;
                }
            }
            // next - start - Cra issue - 2014-11-15.
            else if (fDate.Length != 0)
            {
                // A from date that is non-empty but not 8 characters long is also cleared and
                // stops processing, with the generic DateNotValid error.
                engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.DateNotValid);
                row1.from = String.Empty;
                return String.Empty;
            }
            // next - end
            string tDate = GetString(row1, NA);
            // The fiscal year-end date gets the same two checks as the from date, each with its
            // own error message.
            if (tDate.Length == 8)
            {
                if (!tDate.Substring(0, 4).Equals(TaxEngineManager.TAX_YEARST))
                {
                    engMgr.ReportError1(TaxEngineSeverity.ERROR, MSGID.FiscalYearEndError, TaxFormProcessor.PART1 + row + TaxFormProcessor.PART3);
                    row1.to =  String.Empty;
                    return String.Empty;
                }
            }
            // next - start - Cra issue - 2014-11-15.
            else if (tDate.Length != 0)
            {
                engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.DateNotValid);
                row1.to = String.Empty;
                return String.Empty;
            }
            // next - end

            // ccaClaim is carried over to deductions
            /*
            Column 1 = P2 Columns: Col31 - Col41
            Column 2 = P2 Columns: Col32 - Col42
            Column 3 = P2 Columns: Col33 - Col43
            */
            row2.B51 = Sub(row2.B31, row2.B41);
            row2.B52 = Sub(row2.B32, row2.B42);
            row2.B53 = Sub(row2.B33, row2.B43);
            // L9925, L9927, L9926 and L9928 total the three 5x results of their row. The 5x values
            // themselves are read again by SetClassAdditions (B and C) and SetClassDispositions (D
            // and E), so this block must run before the class loop.
            row2.L9925 = row2.B51 + row2.B52 + row2.B53;

            row2.C51 = Sub(row2.C31, row2.C41);
            row2.C52 = Sub(row2.C32, row2.C42);
            row2.C53 = Sub(row2.C33, row2.C43);
            row2.L9927 = row2.C51 + row2.C52 + row2.C53;


            row2.D51 = Sub(row2.D31, row2.D41);
            row2.D52 = Sub(row2.D32, row2.D42);
            row2.D53 = Sub(row2.D33, row2.D43);
            row2.L9926 = row2.D51 + row2.D52 + row2.D53;      // needs to be delivered to 8960

            row2.E51 = Sub(row2.E31, row2.E41);
            row2.E52 = Sub(row2.E32, row2.E42);
            row2.E53 = Sub(row2.E33, row2.E43);
            row2.L9928 = row2.E51 + row2.E52 + row2.E53;   // needs to be delivered to 8960

            
            // One flag per ClsNumbers entry. It stays set across all six CCA columns, which is
            // what lets a second column with the same class be caught.
            bool[] processed = new bool[ClsNumbers.Length];   // initialized to false
            for (int I = 0; I < ClsNumbers.Length; I++) processed[I] = false;
            // Put CCA into table
            for (int i = 1; i <= CCA_AREA_COL_CNT; i++)
            {
                // A zero class leaves the column inactive; its rate N is forced to 0 below, so its
                // claim comes out 0.
                double clsNum = LocalGetValue(DbConstant.T776P3, "C" + i);
                if (Nzero(clsNum))
                {
                    // For a listed class, the first column that uses it gets its G, L and N values
                    // written and its flag set.
                    for (int j = 0; j < ClsNumbers.Length; j++)
                        if (!processed[j] && (clsNum == ClsNumbers[j]))
                        {
                            processed[j] = true;
                            SetClassAdditions(clsNum, i);
                            SetClassDispositions(clsNum, i);
                            LocalSetValue(DbConstant.T776P3, "N" + i, percentForClass(clsNum));
                        }
                        else if (processed[j] && (clsNum == ClsNumbers[j]))
                        {
                            // A later column with an already-used class is reported and has its
                            // class cleared. For example, C1 = 8 and C3 = 8 leave C3 at 0, and
                            // C3's G, L and N are not rewritten. A class number not in ClsNumbers
                            // matches neither branch, so nothing is written for that column.
                            engMgr.ReportError1(TaxEngineSeverity.ERROR, MSGID.CCA_CLASS_DUP, Convert.ToString(clsNum));
                            LocalSetValue(DbConstant.T776P3, "C" + i, 0);
                            break;
                        }
                }
                else
                {
                    // Only N is cleared for an empty column; its G and L keep whatever values they
                    // held.
                    LocalSetValue(DbConstant.T776P3, "N" + i, 0);
                }
            }

            // Calculate other results for T776
            DataTable tbl = engMgr.FindTable(DbConstant.T776P3);

            //Col35 = Col31 + Col61 – Col71
            //Col36 = null or (Col35 x .50) 
            //Col38 = (Col35 +/- Col36) x Col8
            for (int i = 1; i <= CCA_AREA_COL_CNT; i++)
            {
                // Second pass over the six columns, done after all G, L and N values are in place.
                double ColAmt = LocalGetValue(DbConstant.T776P3, "A" + i);
                double ColG = LocalGetValue(DbConstant.T776P3, "G" + i);
                double ColL = LocalGetValue(DbConstant.T776P3, "L" + i);
                // M = A + G − L. For example, opening balance 10000, additions 2000 and no
                // dispositions give M = 12000.
                LocalSetValue(DbConstant.T776P3, "M" + i, ColAmt + ColG - ColL);

                double capCost = Sub(ColG, ColL);
                if (Is50PercentApply(i, capCost))
                {
                    LocalSetValue(DbConstant.T776P3, "H" + i, capCost / 2);
                }
                else
                {
                    LocalSetValue(DbConstant.T776P3, "H" + i, 0);
                }

                LocalSetValue(DbConstant.T776P3, "I" + i, Sub(LocalGetValue(DbConstant.T776P3, "M" + i), LocalGetValue(DbConstant.T776P3, "H" + i)));

                // The column's claim is I × N / 100. For example, I = 11000 at rate 20 gives 2200.
                double ccaValue = LocalGetValue(DbConstant.T776P3, "I" + i) * LocalGetValue(DbConstant.T776P3, "N" + i) / 100;
                // Unless the T5013_CLS50 box is checked, J is set to the computed claim. The write
                // goes straight to the DataTable and only when the stored value differs.
                if (!IsChecked(row2, DbConstant.T5013_CLS50))
                {
                    // The notification flag is saved and restored in finally, so a failed write
                    // cannot leave notifications switched on.
                    bool t = engMgr.EnableInMemDbNotification;
                    try
                    {
                        // please keep this to avoid problem of ZenleRex.dll/ZenleRexN.dll
                        engMgr.EnableInMemDbNotification = true;
                        if (!DblEqual(tbl.Rows[_rowId]["J" + i], ccaValue))
                            tbl.Rows[_rowId]["J" + i] = ccaValue;
                    }
                    finally
                    {
                        engMgr.EnableInMemDbNotification = t;
                    }
                }
                if (tbl != null)
                {
                    // With the box checked, an entered J that is larger than the computed claim is
                    // lowered to it; a smaller entered J is kept.
                    if (ccaValue < LocalGetValue(DbConstant.T776P3, "J" + i))
                    {
                        bool t = engMgr.EnableInMemDbNotification;
                        try
                        {
                            // please keep this to avoid problem of ZenleRex.dll/ZenleRexN.dll
                            engMgr.EnableInMemDbNotification = true;
                            if (!DblEqual(tbl.Rows[_rowId]["J" + i], ccaValue))
                                tbl.Rows[_rowId]["J" + i] = ccaValue;
                        }
                        finally
                        {
                            engMgr.EnableInMemDbNotification = t;
                        }
                    }
                }
                // K, the ending undeducted balance, is recomputed from the final J of this pass.
                LocalSetValue(DbConstant.T776P3, "K" + i, LocalGetValue(DbConstant.T776P3, "M" + i) - LocalGetValue(DbConstant.T776P3, "J" + i));   //Ending undeducted balance
            }

            // Calculate Carrying Amount of CCA
            double sumJ = 0;
            // sumJ is the total claim across all six columns before income limits.
            for (int i = 1; i <= CCA_AREA_COL_CNT; i++) sumJ += LocalGetValue(DbConstant.T776P3, "J" + i);
            // A negative profitLoss lowers the claim, which cannot drop below 0, and profitLoss is
            // replaced by the combined figure. For example, −300 with sumJ 1000 gives sumJ 700 and
            // profitLoss 700. With −1500 instead, sumJ becomes 0 and profitLoss −500.
            if ((profitLoss < 0) && (sumJ > 0))
            {
                double sum = profitLoss + sumJ;
                if (profitLoss > 0) profitLoss = 0;
                sumJ = sumJ + profitLoss;
                if (sumJ < 0)
                {
                    sumJ = 0;
                }
                profitLoss = sum;
            }
            
            // ccaClaim keeps the unscaled total for CCAExcess, and A9T stores it on the detail row
            // until the clamp below may lower it.
            ccaClaim = row2.A9T = sumJ;
            bool isSpousal = GetString(row1, DbConstant.T776_FORM_SUPPORT).Equals(PART1);
            // Line 127
            if (row1.Perc == 0 || isSpousal)
            {
                // The claim on the statement is taken in full for a spousal form or a zero
                // percent, and scaled by Perc otherwise. For example, sumJ 700 at 50 percent gives
                // L9936 = 350.
                row1.L9936 = sumJ;
            }
            else
            {
                row1.L9936 = sumJ * row1.Perc / 100;
            }
            // L8141 totals the three gross rent amounts, and L8299 adds L8230 to it.
            row1.L8141 = row1.Gross1 + row1.Gross2 + row1.Gross3;
            row1.L8299 = row1.L8141 + row1.L8230;

            // Each _1 column is capped at its full-amount counterpart, so afterwards no _1 value
            // exceeds the matching total.
            if (row1.L8521_1 > row1.L8521) row1.L8521_1 = row1.L8521;
            if (row1.L8690_1 > row1.L8690) row1.L8690_1 = row1.L8690;
            if (row1.L8710_1 > row1.L8710) row1.L8710_1 = row1.L8710;
            if (row1.L8960_1 > row1.L8960) row1.L8960_1 = row1.L8960;
            if (row1.L8871_1 > row1.L8871) row1.L8871_1 = row1.L8871;
            if (row1.L9281_1 > row1.L9281) row1.L9281_1 = row1.L9281;
            if (row1.L8810_1 > row1.L8810) row1.L8810_1 = row1.L8810;
            if (row1.L8860_1 > row1.L8860) row1.L8860_1 = row1.L8860;
            if (row1.L9180_1 > row1.L9180) row1.L9180_1 = row1.L9180;
            if (row1.L9060_1 > row1.L9060) row1.L9060_1 = row1.L9060;
            if (row1.L9200_1 > row1.L9200) row1.L9200_1 = row1.L9200;
            if (row1.L9220_1 > row1.L9220) row1.L9220_1 = row1.L9220;
            if (row1.L9270_1 > row1.L9270) row1.L9270_1 = row1.L9270;

            // L9949_1 sums the thirteen full amounts and L9949 sums their capped _1 counterparts,
            // so Lb, their difference, is never negative once the caps above are applied.
            row1.L9949_1 = row1.L8521 + row1.L8690 + row1.L8710 + row1.L8960 + row1.L8871 + row1.L9281 + row1.L8810 + row1.L8860 + row1.L9180 + row1.L9060 + row1.L9200 + row1.L9220 + row1.L9270;
            row1.L9949 = row1.L8521_1 + row1.L8690_1 + row1.L8710_1 + row1.L8960_1 + row1.L8871_1 + row1.L9281_1 + row1.L8810_1 + row1.L8860_1 + row1.L9180_1 + row1.L9060_1 + row1.L9200_1 + row1.L9220_1 + row1.L9270_1;
            row1.Lb = row1.L9949_1 - row1.L9949;
            // L9369 is L8299 minus the Lb difference. Lc is that figure, or its Perc share on a
            // non-spousal form with a nonzero percentage.
            row1.L9369 = row1.L8299 - row1.Lb;
            if (row1.Perc == 0 || isSpousal)
            {
                row1.Lc = row1.L9369;
            }
            else
            {
                row1.Lc = row1.L9369 * row1.Perc / 100;
            }
            // Sub1 to Sub3 apply L9945, L9947 and L9948 in turn; Sub3 is the income the claim may
            // offset.
            row1.Sub1 = row1.Lc - row1.L9945;
            row1.Sub2 = row1.Sub1 + row1.L9947;
            row1.Sub3 = row1.Sub2 - row1.L9948;

            // The claim is clamped to the range 0 to Sub3. For example, Sub3 = 200 cuts L9936 from
            // 350 to 200, and a negative Sub3 removes the claim.
            if (row1.Sub3 < 0)
            {
                row1.L9936 = 0;
            }
            else if (row1.L9936 > row1.Sub3)
            {
                row1.L9936 = row1.Sub3;
            }
                                                        
            double newL9936 = 0;
            // profitLossFactor converts between full-form amounts and this filer's share: 1 for
            // spousal or zero-percent forms, otherwise Perc / 100.
            double profitLossFactor = 1;
            if (row1.Perc == 0 || isSpousal)
            {
                profitLossFactor = 1;
            }
            else
            {
                profitLossFactor = row1.Perc / 100;
            }
            // newL9936 is the clamped claim restated at full-form size. rem_X11 is the part of
            // sumJ that the clamp removed, restated at the filer's share.
            newL9936 = row1.L9936 * 1 / profitLossFactor; // adjustment due to percent
            double rem_X11 = Sub(sumJ, newL9936) * profitLossFactor; // rem is in scope of Profit/Loss
            if (!Zero(rem_X11))
            {
                // A positive X11 larger than the removed part restores the full claim and keeps
                // the rest of X11. Otherwise all of X11 is added to the clamped claim. With X11 at
                // 0, for example from ProcessForm, L9936 stays as clamped.
                if (X11 > rem_X11)
                {
                    row1.L9936 = (sumJ)*  profitLossFactor;
                    X11 -= rem_X11;
                }
                else
                {
                    row1.L9936 = row1.L9936 + X11;
                    X11 = 0;
                }
                // A9T and the per-column J values are brought back in line with the adjusted claim
                // at full-form size.
                row2.A9T = row1.L9936 * 1 / profitLossFactor;
                 double new_d = row1.L9936 * 1 / profitLossFactor;
                 // The adjusted claim is spread over the columns in order. For example, with J1 =
                 // 500, J2 = 300 and new_d = 600, column 1 keeps 500 and leaves 100, and column 2
                 // drops to 100 with K2 recomputed. Every later column with a non-negative J is
                 // then set to 0.
                 for (int i = 1; i <= CCA_AREA_COL_CNT; i++)
                 {
                     double curr_val = LocalGetValue(DbConstant.T776P3, "J" + i);
                     if (curr_val < new_d)
                     {
                         new_d = new_d - curr_val;
                     }
                     else
                     {
                         // These rewrites are skipped when T5013_CLS50 is checked; new_d is zeroed
                         // only inside this branch.
                         if (!IsChecked(row2, DbConstant.T5013_CLS50))
                         {
                             bool t = engMgr.EnableInMemDbNotification;
                             try
                             {
                                 // please keep this to avoid problem of ZenleRex.dll/ZenleRexN.dll
                                 engMgr.EnableInMemDbNotification = true;
                                 if (!DblEqual(tbl.Rows[_rowId]["J" + i], new_d))
                                     tbl.Rows[_rowId]["J" + i] = new_d;
                                 LocalSetValue(DbConstant.T776P3, "K" + i, LocalGetValue(DbConstant.T776P3, "M" + i) - LocalGetValue(DbConstant.T776P3, "J" + i));   //Ending undeducted balance
                                 new_d = 0;
                             }
                             finally
                             {
                                 engMgr.EnableInMemDbNotification = t;
                             }
                         }
                     }
                 }
             }

            // Line 129
            row1.Ld = row1.Sub3 - row1.L9936;
            // Ld_1 takes Ld unchanged unless the form is spousal with a nonzero percentage, in
            // which case Ld is scaled by Perc.
            if (row1.Perc == 0 || !isSpousal)
            {
                row1.Ld_1 = row1.Ld;
            }
            else
            {
                row1.Ld_1 = row1.Ld * row1.Perc / 100;
            }

            // Net Income (Loss) From Rental of Real Estate
            row1.L9946 = row1.L9974 + row1.Ld_1 - row1.L9943;
            // When L9946 is nonzero but L8299 is zero, L8299N is set to 1, and the reverse case
            // sets L9946N to 1. Otherwise each N column copies its source.
            if ((NzeroDol(row1.L9946) && ZeroDol(row1.L8299)))
                row1.L8299N = 1;
            else
                row1.L8299N = row1.L8299;
            if ((ZeroDol(row1.L9946) && NzeroDol(row1.L8299)))
                row1.L9946N = 1;
            else
                row1.L9946N = row1.L9946;
            // SetT1RentalFields runs after L9946 and the N columns are final.
            SetT1RentalFields();
            // Set Perc Values for T1 Rental Fields
            double tPorfitLoss = 0;
            // tPorfitLoss is L9369 minus the claim at full-form size; it stays 0 when Perc is
            // zero, which makes every partner amount below 0.
            if(row1.Perc != 0)
             {
                tPorfitLoss = row1.L9369 - (!isSpousal ? (row1.L9936 * 100 / row1.Perc) : row1.L9936);
            }
            for(int i = 0; i < 4; i++)
            {
                String str = Convert.ToString(i + 1);
                double tEntryPerc = ToDbl(row1[DbConstant.PART + str + DbConstant.PARTERSHIP_N6]);
                // A partner percent in the range above 0 up to 100, with a small tolerance above
                // 100, gets that share of tPorfitLoss. For example, 25 percent of 8000 stores
                // 2000; other values store 0.
                if (tEntryPerc > 0 && tEntryPerc <= 100.00000001)
                {
                    row1[DbConstant.PART + str + DbConstant.T776P1_PERC_AMT] = (tPorfitLoss * tEntryPerc) / 100;
                }
                else
                {
                    row1[DbConstant.PART + str + DbConstant.T776P1_PERC_AMT] = 0.0;
                }
            }
            // End Set
            return FALSE;
        } // done

        /// <summary>
        /// True unless both net income L9946 and L8299 are zero; every Netfile path returns early
        /// or writes nothing when it is false.
        /// </summary>
        public override bool HasSFDRecords { get { return !(Zero(row1.L9946) && Zero(row1.L8299)); } }

        /// <summary>
        /// Collects Netfile validation messages for this row; it returns an empty list when the row
        /// has nothing to file.
        /// </summary>
        protected override StringCollection NetfileErrors
        {
            get
            {
                StringCollection errList = new StringCollection();
                if (!HasSFDRecords) return errList;
                // Messages use a one-based row number.
                int rowid = _rowId + 1;
                FiscalDateCheck(errList, GetString(row1, NZ), GetString(row1, NA),
                    IsChecked(row1, T5013ProcessorBase.T5013_9365), PART1 + rowid + PART3);
                string str = GetString(row1, DbConstant.T776P1_N51965_INDEX);
                if (str.Length != 0)
                {
                    int k = 0;
                    // A partnership number, when present, must be exactly 9 characters that
                    // Int32.TryParse accepts.
                    if (str.Length != 9 || !Int32.TryParse(str, out k))
                        errList.Add(TaxEngineNLS.ErrorMessage1(MSGID.PartNumberError, PART1 + rowid + PART3));
                }
                str = GetString(row1, DbConstant.T776P1_N52030_INDEX);
                if (str.Length != 0)
                {
                    if (str.Length != 8 || !TaxFormProcessor.ValidPartNumber(str))
                        errList.Add(TaxEngineNLS.ErrorMessage1(MSGID.TaxShelterNumberError, PART1 + rowid + PART3));
                }
                str = MakeValidAddress(GetString(row1, DbConstant.T776P1_N52170_INDEX));
                string pstr = GetString(row1, DbConstant.T776P1_N52250_INDEX).Trim();
                // A missing address or a postal code that is not 6 characters and accepted by
                // ValidPostalCode raises AddressMissing.
                if (str.Length == 0 || (pstr.Length != 6 || !ValidPostalCode(pstr)))
                    errList.Add(TaxEngineNLS.ErrorMessage1(MSGID.AddressMissing, PART1 + rowid + PART3));
                for (int i = 0; i < 4; i++)
                {
                    string partNum = Convert.ToString(i + 1);
                    // A partner with a given name but no surname is an error. A surname alone is
                    // not checked here.
                    if (GetString(DbConstant.TP776P1, DbConstant.PART + partNum + DbConstant.PARTERSHIP_GN_CRA).Length != 0)
                    {
                        if (GetString(DbConstant.TP776P1, DbConstant.PART + partNum + DbConstant.PARTERSHIP_SN).Length == 0)
                            errList.Add(TaxEngineNLS.ErrorMessage1(MSGID.PartNameError, PART1 + rowid + PART3));
                    }
                    // Partner percent is truncated before the check, so 99.9 passes as 99 and 100
                    // fails.
                    int Pperc = (int)(ToDbl(row1[DbConstant.PART + partNum + DbConstant.PARTERSHIP_N6]));

                    if (Pperc >= 100)
                        errList.Add(TaxEngineNLS.ErrorMessage1(MSGID.PartPercError, PART1 + rowid + PART3));
                }
                return errList;
            }
        }

        /// <summary>
        /// Writes this row's Netfile records, each ended by a carriage return, and returns segCount
        /// raised by one per record written; nextSFDId tags the opening and closing slip records.
        /// </summary>
        public override int GenerateNetfileSFD(StreamWriter outStream, int segCount, int nextSFDId)
        {
            // Returns segCount adjusted to new next_sfd_segment_number
            char C13 = Convert.ToChar(0x0D);
            // With no selected financial data, nothing is written and the count comes back
            // unchanged.
            if (!HasSFDRecords) return segCount;
            string str;

            string str_sfdid = Convert.ToString(nextSFDId);
            outStream.Write(NET_SLIP_CODE + str_sfdid + C13);
            segCount++;

            outStream.Write(NETREC_T_SLIP_4 + C13);
            segCount++;

            // The three business-number parts are joined and written whenever the result is
            // non-empty.
            string BcrPart = GetString(row1, DbConstant.T776P1_B15400) + GetString(row1, DbConstant.T776P1_B15700) + GetString(row1, DbConstant.T776P1_B15900);
            if (BcrPart.Length != 0)
            {
                outStream.Write(NETREC_T_S004L + BcrPart + C13);
                segCount++;
            }

            outStream.Write(NETREC_T_S001L + GetString(row1, DbConstant.T776P1_N52430_INDEX) + C13);
            segCount++;
            str = GetString(row1, DbConstant.T776P1_N51965_INDEX);
            // Partnership and tax shelter numbers are written only at their exact lengths of 9 and
            // 8; other lengths are dropped without a message.
            if (str.Length == 9)
            {
                outStream.Write(NETREC_T_S724N + str + C13);
                segCount++;
            }

            str = GetString(row1, DbConstant.T776P1_N52030_INDEX);
            if (str.Length == 8)
            {
                outStream.Write(NETREC_T_S690N + str + C13);
                segCount++;
            }

            outStream.Write(NETREC_T_S703D + GetString(row1, DbConstant.T776P1_N15942_INDEX) + C13);
            segCount++;
            outStream.Write(NETREC_T_S704D + GetString(row1, DbConstant.T776P1_N15960_INDEX) + C13);
            segCount++;

            str = MakeValidName(GetString(row1, DbConstant.T776P1_N52160_INDEX));
            // An empty name is sent as a single space and a long one is cut to 30 characters.
            if (str.Length == 0) str = " ";
            else if (str.Length > 30) str = str.Substring(0, 30);
            outStream.Write(NETREC_T_S705G + str + C13); ;
            segCount++;

            str = MakeValidAddress(GetString(row1, DbConstant.T776P1_N52170_INDEX));
            string pstr = GetString(row1, DbConstant.T776P1_N52250_INDEX);
            // The address record needs both address and postal code, and the address is cut to 30
            // characters.
            if (str.Length != 0 && pstr.Length != 0)
            {
                if (str.Length > 30) str = str.Substring(0, 30);
                outStream.Write(NETREC_T_S706L + str + SP + pstr + C13); ;
                segCount++;
            }
            outStream.Write(NETREC_T_S1150 + C13);
            segCount++;

            if (IsChecked(row1, DbConstant.T77615_52210))
            {
                outStream.Write(NETREC_T_S69811 + C13);
                segCount++;
            }

            if (Nzero(row1.Perc))
            {
                // Perc × 100 is truncated and left-padded with zeros to 4 digits. For example, 50
                // gives 5000 and 5.5 gives "0550". A value that needs more than 4 digits is not
                // written.
                int tPerc = (int)(row1.Perc * 100);
                str = Convert.ToString(tPerc);
                while (str.Length < 4) str = ZERO + str;
                if (str.Length == 4)
                {
                    outStream.Write(NETREC_T_S5081V + str + C13);
                    segCount++;
                }
            }

            // Marks partner slots 1 to 4 that have a given name or a surname. Empty slots are
            // skipped, and the written partners are numbered 1, 2, 3 without gaps.
            bool[] grp = new bool[5];
            bool partnerExists = false;
            for (int gp = 0; gp < 4; gp++)
            {
                if (GetString(DbConstant.TP776P1, DbConstant.PART + Convert.ToString(gp + 1) + DbConstant.PARTERSHIP_GN_CRA).Length != 0 ||
                    GetString(DbConstant.TP776P1, DbConstant.PART + Convert.ToString(gp + 1) + DbConstant.PARTERSHIP_SN).Length != 0)
                {
                    grp[gp] = true;
                    partnerExists = true;
                }
                else
                {
                    grp[gp] = false;
                }
            }

            if (partnerExists)
            {
                int num = 1;
                for (int gp = 0; gp < 4; gp++)
                {
                    if (grp[gp])
                    {
                        string partNum = Convert.ToString(gp + 1);
                        string pSIN = GetString(DbConstant.TP776P1, DbConstant.PART + partNum + DbConstant.PARTERSHIP_S6);
                        // A partner SIN that is not exactly 8 characters is replaced by ZERO.
                        if (pSIN.Length != 8) pSIN = ZERO;

                        outStream.Write(NETREC_T_S7NUM + Convert.ToString(num) + C13);
                        segCount++;
                        outStream.Write(NETREC_T_S683P + pSIN + C13);
                        segCount++;
                        // Only one name part present sends that part plus an empty record for the
                        // other; both present sends both, each cut to 30 characters.
                        if (GetString(DbConstant.TP776P1, DbConstant.PART + partNum + DbConstant.PARTERSHIP_SN).Length == 0)
                        {
                            outStream.Write(NETREC_T_S6793 + MaxStrSize(GetString(DbConstant.TP776P1, DbConstant.PART + partNum + DbConstant.PARTERSHIP_GN_CRA), 30) + C13);
                            segCount++;
                            outStream.Write(NETREC_T_S678G + C13);
                            segCount++;
                        }
                        else if (GetString(DbConstant.TP776P1, DbConstant.PART + partNum + DbConstant.PARTERSHIP_GN_CRA).Length == 0)
                        {
                            outStream.Write(NETREC_T_S679G + C13);
                            segCount++;
                            outStream.Write(NETREC_T_S6783 + MaxStrSize(GetString(DbConstant.TP776P1, DbConstant.PART + partNum + DbConstant.PARTERSHIP_SN), 30) + C13);
                            segCount++;
                        }
                        else
                        {
                            outStream.Write(NETREC_T_S6793 + MaxStrSize(GetString(DbConstant.TP776P1, DbConstant.PART + partNum + DbConstant.PARTERSHIP_GN_CRA), 30) + C13);
                            segCount++;
                            outStream.Write(NETREC_T_S6783 + MaxStrSize(GetString(DbConstant.TP776P1, DbConstant.PART + partNum + DbConstant.PARTERSHIP_SN), 30) + C13);
                            segCount++;
                        }
                        // Partner percent × 10000 is truncated, padded to 6 digits and cut to its
                        // first 6 characters. For example, 25 gives 250000 and 2.5 gives "025000".
                        int temp_perc = (int)(ToDbl(row1[DbConstant.PART + partNum + DbConstant.PARTERSHIP_N6]) * 10000);
                        if (temp_perc != 0)
                        {
                            string a = Convert.ToString(temp_perc);
                            while (a.Length < 6) a = ZERO + a;
                            a = a.Substring(0, 6);
                            outStream.Write(NETREC_T_S4560V + a + C13);
                            segCount++;
                        }
                        num++;
                    }
                }
            }

            outStream.Write(NET_SLIP_CODE + Convert.ToString(nextSFDId) + C13);
            segCount++;

            // Each KindFormList entry names a line code, a column and whether the column is read
            // from row1 or row2.
            for (int idList = 0; idList < KindFormList.GetLength(0); idList++)
            {
                DataRow host_row;
                if (KindFormList[idList, 2].Equals(TaxFormProcessor.PART1))
                {
                    host_row = row1;
                }
                else
                {
                    host_row = row2;
                }

                double val = ToDbl(host_row[KindFormList[idList, 1]]);
                // The zero test truncates before rounding, so 0.999 is skipped. 1.999 passes,
                // rounds to 2.00 and is written as 2.
                if ((int)val != 0)
                {
                    // round is a must!!
                    val = Math.Round(val, 2);
                    str = Convert.ToString((int)val);
                    outStream.Write(NETREC_T_S776Col + KindFormList[idList, 0] + SP + str + C13);
                    segCount++;
                }
            }

            // The "9805" record is added when L9369 truncates to 0, which includes values such as
            // 0.75.
            if ((int)(row1.L9369) == 0)
            {
                outStream.Write(NETREC_T_S9805 + C13);
                segCount++;
            }

            return segCount;
        }


        /// <summary>
        /// Fills a RealEstateRentalDataType with the same data as the text writer and attaches it
        /// to selectedFinancialData; the id parameter is not read here.
        /// </summary>
        public override void GenerateXMLNetfileSFD(ZenleRex.TaxEngine2014.CRAXML.SelectedFinancialDataType selectedFinancialData, int id)
        {
            CRAXML.RealEstateRentalDataType nodeData = new CRAXML.RealEstateRentalDataType();

            string str_tmp = GetString(row1, DbConstant.T776P1_B15400) + GetString(row1, DbConstant.T776P1_B15700) + GetString(row1, DbConstant.T776P1_B15900);
            // The joined business number is sent only when it is exactly 15 characters, which is
            // stricter than the non-empty test in the text writer.
            if (str_tmp.Length == 15)
            {
                nodeData.BusinessNumber = str_tmp;
            }
            // hard coding rental
            row1.IndCode = T5013ProcessorBase.FALSE;

            // The row's IndCode is reset to FALSE just before this line, so building the XML also
            // changes the row.
            nodeData.NAICSCode = GetString(row1, DbConstant.T776P1_N52430_INDEX);
            str_tmp = GetString(row1, DbConstant.T776P1_N51965_INDEX);
            if (str_tmp.Length == 9)
            {
                nodeData.PartnershipNumber = str_tmp;
            }
            str_tmp = GetString(row1, DbConstant.T776P1_N52030_INDEX);
            if (str_tmp.Length == 8)
            {
                nodeData.TaxShelterNumber = str_tmp;
            }
            nodeData.FiscalPeriodStartDate = ToXmlDate(GetString(row1, DbConstant.T776P1_N15942_INDEX));
            nodeData.FiscalPeriodEndDate = ToXmlDate(GetString(row1, DbConstant.T776P1_N15960_INDEX));

            str_tmp = MakeValidAddress(GetString(row1, DbConstant.T776P1_N52170_INDEX));
            string pstr = GetString(row1, DbConstant.T776P1_N52250_INDEX);
            // The address element requires a non-empty address and a postal code of exactly 6
            // characters, while the text writer only needs a non-empty postal code.
            if (str_tmp.Length != 0 && pstr.Length == 6)
            {
                nodeData.BusinessAddress = new ZenleRex.TaxEngine2014.CRAXML.BusinessAddressType();
                if (str_tmp.Length > 30) str_tmp = str_tmp.Substring(0, 30);
                nodeData.BusinessAddress.BusinessAddressStreetText = new CRAXML.BusinessAddressStreetText();
                nodeData.BusinessAddress.BusinessAddressStreetText.Value = str_tmp;
                nodeData.BusinessAddress.AddressPostalCode = pstr;
            }

            if (IsChecked(row1, DbConstant.T77615_52210))
            {   // set to true
                // The checkbox maps to Item1 when checked and Item2 when not; the Specified flag
                // is set either way, so the indicator is always sent.
                nodeData.FinalBusinessYearIndicator = CRAXML.FinalBusinessYearIndicator.Item1;
            }
            else
            {
                nodeData.FinalBusinessYearIndicator = CRAXML.FinalBusinessYearIndicator.Item2;
            }
            nodeData.FinalBusinessYearIndicatorSpecified = true;

            // Same 4-digit ownership encoding as the text writer, for example 50 gives "5000".
            if (Nzero(row1.Perc))
            {
                int tPerc = (int)(row1.Perc * 100); ;
                str_tmp = Convert.ToString(tPerc);
                while (str_tmp.Length < 4) str_tmp = ZERO + str_tmp;
                if (str_tmp.Length == 4)
                {
                    nodeData.BusinessOwnershipPercent = str_tmp;
                    nodeData.BusinessOwnershipPercentSpecified = true;
                }
            }

            bool[] grp = new bool[5];
            int maxPartners = 0;
            for (int gp = 0; gp < 4; gp++)
            {
                if (GetString(DbConstant.TP776P1, DbConstant.PART + Convert.ToString(gp + 1) + DbConstant.PARTERSHIP_GN_CRA).Length != 0 ||
                    GetString(DbConstant.TP776P1, DbConstant.PART + Convert.ToString(gp + 1) + DbConstant.PARTERSHIP_SN).Length != 0)
                {
                    grp[gp] = true;
                    maxPartners++;
                }
                else
                {
                    grp[gp] = false;
                }
            }
            if (maxPartners != 0)
            {
                int p_num = 0;
                // The array is sized by the count of used slots, and p_num fills it in slot order,
                // so the two loops must apply the same name test.
                nodeData.PartnerCoOwnerData = new CRAXML.PartnerCoOwnerDataType[maxPartners];
                for (int gp = 0; gp < 4; gp++)
                {
                    if (grp[gp])
                    {
                        CRAXML.PartnerCoOwnerDataType data1 = new CRAXML.PartnerCoOwnerDataType();
                        nodeData.PartnerCoOwnerData[p_num++] = data1;
                        string partNum = Convert.ToString(gp + 1);

                        if (GetString(DbConstant.TP776P1, DbConstant.PART + partNum + DbConstant.PARTERSHIP_GN_CRA).Length != 0)
                        {
                            data1.PartnerName = new CRAXML.IndividualNameType();
                            data1.PartnerName.GivenName = new CRAXML.GivenName1();
                            data1.PartnerName.GivenName.Value = MaxStrSize(GetString(DbConstant.TP776P1, DbConstant.PART + partNum + DbConstant.PARTERSHIP_GN_CRA), 30);
                        }
                        if (GetString(DbConstant.TP776P1, DbConstant.PART + partNum + DbConstant.PARTERSHIP_SN).Length != 0)
                        {
                            if (data1.PartnerName == null)
                            {
                                data1.PartnerName = new CRAXML.IndividualNameType();
                            }
                            data1.PartnerName.FamilyName = new CRAXML.FamilyName1();
                            data1.PartnerName.FamilyName.Value = MaxStrSize(GetString(DbConstant.TP776P1, DbConstant.PART + partNum + DbConstant.PARTERSHIP_SN), 30);
                        }

                        int temp_perc = (int)(ToDbl(row1[DbConstant.PART + partNum + DbConstant.PARTERSHIP_N6]) * 10000);
                        // Only a partner value strictly between 0 and 1000000 is set. For example,
                        // 25 percent gives 250000, while 100 percent gives 1000000 and is left
                        // out.
                        if (temp_perc > 0 && temp_perc < 1000000)
                        {
                            data1.PartnerBusinessOwnershipPercent = temp_perc;
                        }

                    }
                }
            }

            // Return lines are built in two passes, one to size the array and one to fill it, so
            // the condition in both loops must stay identical or the fill pass will overrun or
            // leave gaps.
            int returnLineCount = 0;
            for (int idList = 0; idList < KindFormList.GetLength(0); idList++)
            {
                DataRow host_row;
                if (KindFormList[idList, 2].Equals(TaxFormProcessor.PART1))
                {
                    host_row = row1;
                }
                else
                {
                    host_row = row2;
                }

                double val = ToDbl(host_row[KindFormList[idList, 1]]);
                // Here the value is rounded before it is truncated, so 0.999 counts as 1. The text
                // writer skips that same value.
                if (((int)(System.Math.Round(val, 2))) != 0)
                {
                    returnLineCount++;
                }
            }
            if ((int)(row1.L9369) == 0)
            {
                returnLineCount++;
            }
            // One extra slot is reserved for the "9805" line under the same L9369 test used after
            // the fill loop.
            nodeData.ReturnLine = new CRAXML.GenericReturnLineType[returnLineCount];
            int cnt_2 = 0;
            for (int idList = 0; idList < KindFormList.GetLength(0); idList++)
            {
                DataRow host_row;
                if (KindFormList[idList, 2].Equals(TaxFormProcessor.PART1))
                {
                    host_row = row1;
                }
                else
                {
                    host_row = row2;
                }

                double val = ToDbl(host_row[KindFormList[idList, 1]]);
                if (((int)(System.Math.Round(val, 2))) != 0)
                {
                    nodeData.ReturnLine[cnt_2++] = RTLine(KindFormList[idList, 0], (int)System.Math.Round(val,2));
                }
            }
            if ((int)(row1.L9369) == 0)
            {
                // cnt_2 already points just past the last filled line, which is the slot reserved
                // for "9805".
                nodeData.ReturnLine[cnt_2] = RTLine("9805", 1);
            }

            // The rental data becomes the selected choice of selectedFinancialData, and the
            // element name is set to match.
            selectedFinancialData.Item = nodeData;
            selectedFinancialData.ItemElementName = CRAXML.ItemChoiceType.RealEstateRentalData;
        }

        /**************************************************
         *	Barcode function
        **************************************************/
        public override string GetBarCode()
        {
            // The barcode is one fixed-layout string: header fields, two 96-space blocks, three
            // partner blocks, then GS-separated line items and ETX. Each field is padded to a set
            // width, so changing a width shifts everything after it.
            string BarCode = T5013_TXV2015;     // Version Number
            BarCode += BT;
            BarCode += ZERO + NL776;    // Block 010 Form Code 
            BarCode += Convert.ToString(userInfo.SIN);
            BarCode += FixStrSize(MakeValidName(GetString(row1, DbConstant.T776P1_N52160_INDEX)), 30);
            BarCode += FixStrSize(MakeValidAddress(GetString(row1, DbConstant.T776P1_N52170_INDEX)), 30);
            BarCode += FixStrSize(GetString(row1, DbConstant.T776P1_N52250_INDEX), 6, ' ');
            BarCode += GetString(row1, DbConstant.T776P1_N15942_INDEX);
            BarCode += GetString(row1, DbConstant.T776P1_N15960_INDEX);
            BarCode += FixStrSize(GetString(row1, DbConstant.T776P1_N51965_INDEX), 9, '0');
            // Ownership percent defaults to ZERO and becomes 4 digits only when Perc is set,
            // nonzero and not 100. For example, 62.5 gives 6250.
            String temp_str = ZERO;
            if (!row1.IsPercNull())
            {
                if (Nzero(row1.Perc))
                {
                    if (!DblEqual(row1.Perc, 100))
                    {
                        int tPerc = (int)(row1.Perc * 100);
                        temp_str = Convert.ToString(tPerc);
                        while (temp_str.Length < 4) temp_str = ZERO + temp_str;
                    }
                }
            }
            BarCode += temp_str;
            BarCode += FixStrSize(GetString(row1, DbConstant.T776P1_N52030_INDEX), 8, ' ');
            // The final-year flag sends FALSE when checked and T5013_8375 when unchecked.
            if (IsChecked(row1, DbConstant.T77615_52210))
            {
                BarCode += T5013ProcessorBase.FALSE;
            }
            else
            {
                BarCode += T5013ProcessorBase.T5013_8375;
            }
            string BcrPart = GetString(row1, DbConstant.T776P1_B15400) + GetString(row1, DbConstant.T776P1_B15700) + GetString(row1, DbConstant.T776P1_B15900);
            BarCode += FixStrSize(BcrPart, 15);
            BarCode += FS;
            BarCode += FixStrSize(" ", 96);
            BarCode += FixStrSize(" ", 96); // business name1 & 2
            BarCode += GS;
            // Only partner slots 1 to 3 go into the barcode. Each gets a 30-character given name,
            // a 30-character surname, an 8-character zero-padded SIN and a 6-digit percent.
            for (int i = 0; i < 3; i++)
            {
                String partNum = Convert.ToString(i + 1);
                BarCode += FixStrSize(MakeValidName(GetString(DbConstant.TP776P1, DbConstant.PART + partNum + DbConstant.PARTERSHIP_GN_CRA)), 30);
                BarCode += FixStrSize(GetString(DbConstant.TP776P1, DbConstant.PART + partNum + DbConstant.PARTERSHIP_SN), 30);
                BarCode += FixStrSize(GetString(DbConstant.TP776P1, DbConstant.PART + partNum + DbConstant.PARTERSHIP_S6), 8, '0');
                
                temp_str = TT;
                // A zero partner percent is sent as TT; otherwise the same 6-digit encoding as the
                // Netfile writer is used, such as 25 giving 250000.
                int temp_perc = (int)(ToDbl(row1[DbConstant.PART + partNum + DbConstant.PARTERSHIP_N6]) * 10000);
                if (temp_perc != 0)
                {
                    temp_str = Convert.ToString(temp_perc);
                    while (temp_str.Length < 6) temp_str = ZERO + temp_str;
                    temp_str = temp_str.Substring(0, 6);
                }
                BarCode += temp_str;
            }

            // The first line item has no leading GS; each later one is preceded by GS.
            bool first = true;
            for (int idList = 0; idList < KindFormList.GetLength(0); idList++)
            {
                DataRow host_row;
                if (KindFormList[idList, 2].Equals(TaxFormProcessor.PART1))
                {
                    host_row = row1;
                }
                else
                {
                    host_row = row2;
                }
                
                double val = ToDbl(host_row[KindFormList[idList, 1]]);
                if (Nzero(val))
                {
                    val = Math.Round(val, 2);
                    if (((int)(val)) != 0)
                    {
                        if (!first)
                        {
                            BarCode += GS;
                        }
                        else first = false;
                        // The sign goes in front of the integer part of the absolute value. For
                        // example, −1234.567 rounds to −1234.57 and is written as the line code,
                        // MINUS, then 1234.
                        string a = Convert.ToString((int)(Math.Abs(val)));
                        BarCode += KindFormList[idList, 0] + ((val < 0) ? MINUS : "") + a;
                    }
                }
            }

            // Unlike the Netfile writers, this test needs L9369 to be exactly 0.0, so 0.75 adds no
            // "9805" entry here.
            if (row1.L9369 == 0.0)
            {
                BarCode += GS + "9805" + T5013ProcessorBase.T5013_8659;
            }

            // ETX closes the string; nothing is appended after it.
            BarCode += ETX;
            return BarCode;
        }
    }
}
