/*
 * Writes the data carried by IS items into tables held by an HRM. M picks a handler from the
 * item's kind. Most kinds copy columns of a DataRow into a reusable empty row of a target table
 * described by a TS map. Other kinds update the first row of UserSchedule7, pass single amounts to
 * HRM.HP, or fill amount rows. FindEmptyRow and AddRow share a serial-number column and a stamp
 * column, so every row they hand out carries a serial and the manager's GE value.
 */
namespace A
{
    using System;
    using System.Data;
    using ZenleRex.TaxEngine.TaxDataRep;
    using ZenleRex.TDD.Schema.TDDDataRep;

    internal class XS
    {
        /// <summary>
        /// Supplies target tables through XP, the schedule dataset through MP, the GE value stamped
        /// on handed-out rows, and HP for single-value writes.
        /// </summary>
        private HRM dataManager;

        public XS(HRM dataManager)
        {
            this.dataManager = dataManager;
        }

        /// <summary>
        /// Casts U.M according to U.U, so single-row kinds need a DataRow and YE, AE, SE, XE and KE
        /// need a DataRowCollection; a payload of another type throws InvalidCastException here. A
        /// kind with no case falls through with no effect.
        /// </summary>
        public void M(IS U) 
        {
            switch (U.U) 
            {
                // CS and TS members don't pair by name (CS.M uses TS.A, CS.N uses TS.D), so this
                // switch holds the only record of which map each kind uses.
                case CS.U:
                    this.SaveMappedRow((DataRow)U.M, TS.U);
                    break;
                case CS.M:
                    this.SaveMappedRow((DataRow)U.M, TS.A);
                    break;
                case CS.A:
                    this.SaveMappedRow((DataRow)U.M, TS.S);
                    break;
                case CS.S:
                    this.SaveMappedRow((DataRow)U.M, TS.W);
                    break;
                case CS.K:
                    this.SaveMappedRow((DataRow)U.M, TS.Q);
                    break;
                case CS.V:
                    this.SaveMappedRow((DataRow)U.M, TS.V);
                    break;
                case CS.C:
                    this.SaveMappedRow((DataRow)U.M, TS.C);
                    break;
                case CS.N:
                    this.SaveMappedRow((DataRow)U.M, TS.D);
                    break;
                case CS.W:
                    this.SaveMappedRow((DataRow)U.M, TS.B);
                    break;
                case CS.Q:
                    this.SaveMappedRow((DataRow)U.M, TS.R);
                    break;
                case CS.L:
                    this.SaveMappedRow((DataRow)U.M, TS.Z);
                    break;
                case CS.R:
                    this.SaveAmountRows((DataRow)U.M);
                    break;
                case CS.D:
                    this.SaveMappedRow((DataRow)U.M, TS.M);
                    break;
                case CS.O:
                    SaveSingleValue((DataRow)U.M);
                    break;
                case CS.Z:
                    UpdateScheduleTotals((DataRow)U.M);
                    break;
                case CS.B:
                    SaveScheduleValue((DataRow)U.M);
                    break;
                case CS.UE:
                    SaveScheduleReference((DataRow)U.M);
                    break;
                case CS.EE:
                    SaveTypedRow((DataRow)U.M);
                    break;
                case CS.YE:
                    SavePreviousYearAmounts((DataRowCollection)U.M);
                    break;
                case CS.ME:
                    this.SkipRow((DataRow)U.M);
                    break;
                case CS.AE:
                    this.SkipRowsFirst((DataRowCollection)U.M);
                    break;
                case CS.SE:
                    this.SkipRowsSecond((DataRowCollection)U.M);
                    break;
                case CS.XE:
                    this.SkipRowsThird((DataRowCollection)U.M);
                    break;
                case CS.KE:
                    this.SkipRowsFourth((DataRowCollection)U.M);
                    break;
            }
        }

        /// <summary>
        /// Row 0 of the map names the target table in column 3, and each later row names a column
        /// that the source and target share. Source columns that are null are skipped, so the
        /// target keeps what it held, which is zero on a freshly added row. An exception stops the
        /// loop and is discarded, leaving the columns copied so far.
        /// </summary>
        private void SaveMappedRow(DataRow source, String[,] map) 
        {
            try 
            {
                DataRow target = this.FindEmptyRow(map[0, 3]);
                for (int index = 1; index < map.GetLength(0); ++index) 
                {
                    if (!source.IsNull(map[index, 3])) 
                    {
                        // Column 4 of the map marks the columns whose text is recoded through
                        // TranslateValue; other columns are copied as the raw object.
                        if (map[index, 4].Equals(DO.M(120737)))
                        {
                            target[map[index, 3]] = TranslateValue(source[map[index, 3]].ToString());
                        }
                        else 
                        {
                            target[map[index, 3]] = source[map[index, 3]];
                        }
                    }
                }
            }
            catch (Exception) 
            {
            }
        }

        /// <summary>
        /// Maps thirteen fixed input strings to output strings, and the first match wins under
        /// ordinal, case-sensitive Equals. For six of these inputs the output depends on whether
        /// JRM.C equals BLM.M.
        /// </summary>
        private static String TranslateValue(String value) 
        {
            // Computed once up front, because six of the branches below choose between two outputs
            // on it.
            bool alternate = JRM.C == BLM.M;
            if (value != null)
            {
                if (value.Equals(DO.M(37455)))
                {
                    return DO.M(25533);
                }
                if (value.Equals(DO.M(37460)))
                {
                    return DO.M(25548);
                }
                if (value.Equals(DO.M(120742)))
                {
                    return DO.M(25948);
                }
                if (value.Equals(DO.M(28627)))
                {
                    return alternate ? DO.M(25596) : DO.M(25563);
                }
                if (value.Equals(DO.M(120747)))
                {
                    return alternate ? DO.M(25688) : DO.M(25637);
                }
                if (value.Equals(DO.M(37465)))
                {
                    return alternate ? DO.M(25776) : DO.M(25735);
                }
                if (value.Equals(DO.M(120752)))
                {
                    return alternate ? DO.M(25842) : DO.M(25819);
                }
                if (value.Equals(DO.M(120757)))
                {
                    return alternate ? DO.M(25900) : DO.M(25873);
                }
                if (value.Equals(DO.M(120762)))
                {
                    return alternate ? DO.M(26033) : DO.M(25990);
                }
                if (value.Equals(DO.M(120767)))
                {
                    return DO.M(26095);
                }
                if (value.Equals(DO.M(24891)))
                {
                    return DO.M(25935);
                }
                if (value.Equals(DO.M(120772)))
                {
                    return DO.M(26084);
                }
                if (value.Equals(DO.M(37470)))
                {
                    return DO.M(25965);
                }
            }
            // Reached for null and for any value not matched above, so every input yields some
            // string.
            return DO.M(120777);
        }

        /// <summary>
        /// Returns the first row that counts as empty: every column other than the stamp column and
        /// the serial column is null, has empty text, or equals one of two filler strings. When no
        /// row qualifies, AddRow supplies a row with the next serial.
        /// </summary>
        private DataRow FindEmptyRow(String tableName) 
        {
            DataTable table = this.dataManager.XP(tableName);
            DataRow dataRow = null;
            int serialNumber = -1; 
            foreach (DataRow row in table.Rows) 
            {
                Boolean flag = true;
                // The unboxing cast needs the serial column to hold an int. The value is
                // overwritten on each row, so after a full scan it is the last row's serial, not
                // the largest; serials 0, 5, 3 in fully used rows give 4 for the new row.
                serialNumber = (int) row[DO.M(44427)];
                for (int i = 0; i < table.Columns.Count; ++i) 
                {
                    if (!table.Columns[i].ColumnName.Equals(DO.M(19147))) 
                    {
                        if (!table.Columns[i].ColumnName.Equals(DO.M(44427))) 
                        {
                            if (!row.IsNull(i)) 
                            {
                                String text = row[i].ToString();
                                if (text.Length != 0) 
                                {
                                    if (!text.Equals(DO.M(2461))) 
                                    {
                                        if (!text.Equals(DO.M(300))) 
                                        {
                                            // One meaningful value is enough to rule the row out,
                                            // so break skips its remaining columns.
                                            flag = false;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                if (flag) 
                {
                    dataRow = row;
                    break;
                }
            }
            // A table with no rows leaves serialNumber at -1, so AddRow receives 0.
            if (dataRow == null) 
            {
                dataRow = this.AddRow(table, ++serialNumber);
            }
            return dataRow;
        }

        /// <summary>
        /// Serial 0 adds no row: it stamps the table's existing first row with serial 0 and GE and
        /// returns that row. Any other serial builds a new row whose columns of two particular data
        /// types start at numeric zero (0.0 and 0). It then sets the serial and GE and appends the
        /// row.
        /// </summary>
        private DataRow AddRow(DataTable table, int serialNumber) 
        {
            if (serialNumber == 0) 
            {
                table.Rows[0][DO.M(44427)] = 0;
                table.Rows[0][DO.M(19147)] = this.dataManager.GE;
                return table.Rows[0];
            }
            DataRow row = table.NewRow();
            foreach (DataColumn column in table.Columns) 
            {
                if (column.DataType.ToString().Equals(DO.M(102133))) 
                {
                    row[column.ColumnName] = 0.0;
                }
                else if (column.DataType.ToString().Equals(DO.M(102160))) 
                {
                    row[column.ColumnName] = 0;
                }
            }
            row[DO.M(44427)] = serialNumber;
            row[DO.M(19147)] = this.dataManager.GE;
            table.Rows.Add(row);
            return row;
        }

        /// <summary>
        /// Joins slip.V and slip.N with a separator into one label. Q and L each go, with that
        /// label, into an empty row of their own table, but only when positive. Their sum is always
        /// added to the schedule total Z; for example, Q 100 and L 0 write one row and raise Z by
        /// 100.
        /// </summary>
        private void SaveAmountRows(DataRow source) 
        {
            // Row 0 of UserSchedule7 holds the schedule fields that this and the next three
            // handlers update.
            YVE schedule = this.dataManager.MP.UserSchedule7.Rows[0] as YVE;
            TJ slip = source as TJ;

            String id = slip.V + DO.M(120782) + slip.N;

            try {
                if (slip.Q > 0) {
                    DataRow firstRow = this.FindEmptyRow(DO.M(120811));
                    firstRow[DO.M(44434)] = id;
                    firstRow[DO.M(46630)] = slip.Q;
                }
                if (slip.L > 0) {
                    DataRow secondRow = this.FindEmptyRow(DO.M(120836));
                    secondRow[DO.M(44434)] = id;
                    secondRow[DO.M(46630)] = slip.L;
                }
                schedule.Z += slip.Q + slip.L;
            } catch (Exception) {

            }
        }

        /// <summary>
        /// Passes slip.C to HRM.HP under one fixed pair of keys.
        /// </summary>
        private void SaveSingleValue(DataRow source) 
        {
            HJ slip = source as HJ;

            this.dataManager.HP(DO.M(120861), DO.M(120896), slip.C);
        }

        /// <summary>
        /// When JE() is false and W is positive, W replaces schedule.JE. When IE() is false and Q
        /// is positive, Q replaces schedule.A and Z moves by the change; for example, A 40, Z 100
        /// and Q 55 give A 55 and Z 115.
        /// </summary>
        private void UpdateScheduleTotals(DataRow source) 
        {
            YVE schedule = this.dataManager.MP.UserSchedule7.Rows[0] as YVE;
            RJ slip = source as RJ;

            // Read before A is overwritten, so the difference is taken from the old amount.
            double previousAmount = schedule.A;
            if (!slip.JE()) 
            {
                if (slip.W > 0)
                    schedule.JE = slip.W;
            }

            if (!slip.IE()) 
            {
                if (slip.Q > 0) 
                {
                    double difference = slip.Q - previousAmount;
                    schedule.A = slip.Q;
                    schedule.Z += difference;
                }
            }
        }

        /// <summary>
        /// Overwrites schedule.QE with slip.S, without the positive check that UpdateScheduleTotals
        /// applies.
        /// </summary>
        private void SaveScheduleValue(DataRow source) 
        {
            YVE schedule = this.dataManager.MP.UserSchedule7.Rows[0] as YVE;
            RJ slip = source as RJ;

            schedule.QE = slip.S;
        }

        /// <summary>
        /// Overwrites schedule.RE with slip.V.
        /// </summary>
        private void SaveScheduleReference(DataRow source) 
        {
            YVE schedule = this.dataManager.MP.UserSchedule7.Rows[0] as YVE;
            RJ slip = source as RJ;

            schedule.RE = slip.V;
        }

        /// <summary>
        /// Writes slip.N into an empty row of the same table on both branches; the JRM.C == BLM.U
        /// test only chooses which label goes into the label column.
        /// </summary>
        private void SaveTypedRow(DataRow source) 
        {
            RJ slip = source as RJ;

            DataRow row;
            if (JRM.C == BLM.U) 
            {
                row = this.FindEmptyRow(DO.M(120911));
                row[DO.M(44434)] = DO.M(121015);
                row[DO.M(46630)] = slip.N;
            } 
            else 
            {
                row = this.FindEmptyRow(DO.M(120911));
                row[DO.M(44434)] = DO.M(120934);
                row[DO.M(46630)] = slip.N;
            }
        }

        /// <summary>
        /// Only rows whose K equals HRM.M - 1 in text contribute. V counts as 0 when B() is true,
        /// and C counts as 0 when EE() is true. Each positive amount goes to HP under its own first
        /// key and a shared second key, and every matching row triggers another call.
        /// </summary>
        private void SavePreviousYearAmounts(DataRowCollection rows) 
        {
            foreach (DataRow dataRow in rows) 
            {
                DC dc = dataRow as DC;
                String serialNumber = dc.K;
                double num = !dc.B() ? dc.V : 0;
                double num1 = !dc.EE() ? dc.C : 0;
                // The int becomes plain digits, so K must match exactly: HRM.M of 10 matches "9"
                // but not "09".
                if (serialNumber.Equals(Convert.ToString(HRM.M - 1))) 
                {
                    // Zero and negative amounts are never passed to HP.
                    if (num > 0.0)
                        this.dataManager.HP(DO.M(121064), DO.M(121093), num);
                    if (num1 > 0.0) 
                        this.dataManager.HP(DO.M(121104), DO.M(121093), num1);
                }
            }
        }

        private void SkipRow(DataRow source) 
        {
        }

        private void SkipRowsFirst(DataRowCollection rows) 
        {
        }

        private void SkipRowsSecond(DataRowCollection rows) 
        {
        }

        private void SkipRowsThird(DataRowCollection rows) 
        {
        }

        private void SkipRowsFourth(DataRowCollection rows) 
        {
        }
    }
}
