/*
 * Computes several Quebec income and deduction amounts by gathering slip values through
 * GetMultiValue and GetValue, storing each part in the first row of a worksheet table or in YP and
 * XP fields, and summing them. Each amount getter also writes a source code into a YP field: the
 * number of the only nonzero part, or a fixed combined code once two or more parts are nonzero.
 * Reading these properties therefore changes state. Line201Amount uses TP_D154 values written by
 * Line154Amount, and YP.Line101, Line105 and Line107, so those should be set before it is read.
 */
using System;
using System.Linq;
using System.Data;

namespace ZenleRex.TaxEngine2014
{
    public partial class QuebecTaxProcessor : ProvincialTaxProcessor
    {
        private double Line148Amount
        {
            get
            {
                // Needs TP_D148 to hold at least one row; Rows[0] throws on an empty table.
                TaxQCDataRep.TP_D148Row tP_D148Row = (TaxQCDataRep.TP_D148Row)VP.TP_D148.Rows[0];
                // num holds the source code: 0 while every part is zero, the part number when one
                // part is nonzero, and 19 once a second part is nonzero.
                int num = 0;
                tP_D148Row.Line1 = (GetMultiValue(VP.RL5, "18100") + GetMultiValue(VP.RL1O, "22310"));
                if (!Zero(tP_D148Row.Line1))
                {
                    num = 1;
                }
                tP_D148Row.Line2 = GetMultiValue(VP.RL5, "4914");
                if (!Zero(tP_D148Row.Line2))
                {
                    // Example: Line1 = 500 sets num to 1; a nonzero Line2 then turns it into 19,
                    // and every later nonzero part leaves it at 19.
                    num = ((num != 0) ? 19 : 2);
                }
                tP_D148Row.Line3 = GetMultiValue(VP.RL5, "15212");
                if (!Zero(tP_D148Row.Line3))
                {
                    num = ((num != 0) ? 19 : 3);
                }
                tP_D148Row.Line4 = GetMultiValue(VP.RL5, "21968");
                if (!Zero(tP_D148Row.Line4))
                {
                    num = ((num != 0) ? 19 : 4);
                }
                // Line5 is not assigned here, so it keeps whatever value the row already holds.
                if (!Zero(tP_D148Row.Line5))
                {
                    num = ((num != 0) ? 19 : 5);
                }
                // Line6 is taken from the T5007 data only when the RL5 "18100" amount and Line2
                // are both zero. Otherwise it is forced to 0 so it adds nothing to either total.
                if (Zero(GetMultiValue(VP.RL5, "18100")) && Zero(tP_D148Row.Line2))
                {
                    tP_D148Row.Line6 = GetMultiValue(engMgr.DataCache.UserT5007, "5166");
                }
                else
                {
                    tP_D148Row.Line6 = 0.0;
                }
                if (!Zero(tP_D148Row.Line6))
                {
                    num = ((num != 0) ? 19 : 6);
                }
                tP_D148Row.Line7 = GetMultiValue(engMgr.DataCache.UserT4AOAS, "4087");
                if (!Zero(tP_D148Row.Line7))
                {
                    num = ((num != 0) ? 19 : 7);
                }
                YP.Line149 = num;
                // Line295_1 is the same total as the return value but without Line5.
                YP.Line295_1 = ((tP_D148Row.Line1 + tP_D148Row.Line6) + tP_D148Row.Line7 + tP_D148Row.Line3 + tP_D148Row.Line2 + tP_D148Row.Line4);
                return tP_D148Row.Line1 + tP_D148Row.Line2 + tP_D148Row.Line3 + tP_D148Row.Line4 + tP_D148Row.Line5 + tP_D148Row.Line6 + tP_D148Row.Line7;
            }
        }
        private double Line107Amount
        {
            get
            {
                // Line107_1, Line107_4 and Line107_6 are read as stored; only Line107_2 and
                // Line107_3 are refreshed here. Two or more nonzero parts give code 9.
                int num = 0;
                if (!Zero(YP.Line107_1))
                {
                    num = 1;
                }
                YP.Line107_2 = GetMultiValue(VP.RL1O, "22028");
                if (!Zero(YP.Line107_2))
                {
                    num = ((num != 0) ? 9 : 2);
                }
                YP.Line107_3 = GetMultiValue(VP.RL25, "22362");
                if (!Zero(YP.Line107_3))
                {
                    num = ((num != 0) ? 9 : 3);
                }
                if (!Zero(YP.Line107_4))
                {
                    num = ((num != 0) ? 9 : 4);
                }
                // Line107_6 reports code 5, not 6.
                if (!Zero(YP.Line107_6))
                {
                    num = ((num != 0) ? 9 : 5);
                }
                YP.Line106 = num;
                return YP.Line107_1 + YP.Line107_2 + YP.Line107_3 + YP.Line107_4 + YP.Line107_6;
            }
        }
        private double Line154Amount
        {
            get
            {
                TaxQCDataRep.TP_D154Row tP_D154Row = (TaxQCDataRep.TP_D154Row)VP.TP_D154.Rows[0];
                TaxQCDataRep.TP_FRow tP_FRow = (TaxQCDataRep.TP_FRow)VP.TP_F.Rows[0];
                int num = 0;
                // Line33 is reset before the nonzero Line2, Line5, Line12 and Line14 values are
                // added to it, so repeated reads do not pile up old values.
                tP_FRow.Line33 = 0.0;
                tP_D154Row.Line1 = GetMultiValue(VP.RL1O, "22054");
                if (!Zero(tP_D154Row.Line1))
                {
                    num = 1;
                }
                tP_D154Row.Line2 = GetMultiValue(VP.RL1O, "22297");
                if (!Zero(tP_D154Row.Line2))
                {
                    num = ((num != 0) ? 66 : 2);
                    tP_FRow.Line33 += tP_D154Row.Line2;
                }
                tP_D154Row.Line3_1 = GetMultiValue(VP.RL1O, "22041");
                // Line3 adds thirteen RL1 boxes, one T4A amount and the Sub result of Line3_1 and
                // the stored Line3_2. Line201Amount later reads Line3_1 by itself.
                tP_D154Row.Line3 = GetMultiValue(VP.RL1O, "22180") + GetMultiValue(VP.RL1O, "22193") + GetMultiValue(VP.RL1O, "22375") + GetMultiValue(engMgr.DataCache.UserT4A, "12356") + GetMultiValue(VP.RL1O, "22067") + GetMultiValue(VP.RL1O, "22080") + GetMultiValue(VP.RL1O, "22167") + GetMultiValue(VP.RL1O, "22232") + GetMultiValue(VP.RL1O, "22119") + GetMultiValue(VP.RL1O, "22323") + GetMultiValue(VP.RL1O, "22106") + GetMultiValue(VP.RL1O, "22206") + GetMultiValue(VP.RL1O, "22219") + Sub(tP_D154Row.Line3_1, tP_D154Row.Line3_2);
                if (!Zero(tP_D154Row.Line3))
                {
                    num = ((num != 0) ? 66 : 3);
                }
                tP_D154Row.Line4 = GetMultiValue(VP.RL2, "15223");
                if (!Zero(tP_D154Row.Line4))
                {
                    num = ((num != 0) ? 66 : 4);
                }
                if (!Zero(tP_D154Row.Line5))
                {
                    num = ((num != 0) ? 66 : 5);
                    tP_FRow.Line33 += tP_D154Row.Line5;
                }
                tP_D154Row.Line6 = GetMultiValue(VP.RL2, "21339");
                if (!Zero(tP_D154Row.Line6))
                {
                    num = ((num != 0) ? 66 : 6);
                }
                tP_D154Row.Line7 = GetMultiValue(VP.RL2, "22388") + GetMultiValue(VP.RL2, "15212") + GetMultiValue(VP.RL2, "4914") + GetMultiValue(VP.RL2, "1126") + GetMultiValue(VP.RL2, "15256");
                if (!Zero(tP_D154Row.Line7))
                {
                    num = ((num != 0) ? 66 : 7);
                }
                tP_D154Row.Line8 = GetMultiValue(VP.RL16, "22401") + GetMultiValue(VP.RL16, "14087");
                if (!Zero(tP_D154Row.Line8))
                {
                    num = ((num != 0) ? 66 : 8);
                }
                // Each RL2 amount goes through Sub with its own fixed figure, 25000.0 or 10000.0,
                // before the two results are added.
                tP_D154Row.Line9 = Sub(GetMultiValue(VP.RL2, "4936"), 25000.0) + Sub(GetMultiValue(VP.RL2, "21979"), 10000.0);
                if (!Zero(tP_D154Row.Line9))
                {
                    num = ((num != 0) ? 66 : 9);
                }
                tP_D154Row.Line10 = GetValue("14400", "22414") + GetValue("14400", "22433");
                if (!Zero(tP_D154Row.Line10))
                {
                    num = ((num != 0) ? 66 : 10);
                }
                // Line5, Line11, Line13, Line14 and Line15 are never assigned in this getter;
                // their stored values are tested and summed. Two or more nonzero parts give code
                // 66.
                if (!Zero(tP_D154Row.Line11))
                {
                    num = ((num != 0) ? 66 : 11);
                }
                tP_D154Row.Line12 = GetMultiValue(VP.RL1O, "22015");
                if (!Zero(tP_D154Row.Line12))
                {
                    num = ((num != 0) ? 66 : 12);
                    tP_FRow.Line33 += tP_D154Row.Line12;
                }
                if (!Zero(tP_D154Row.Line13))
                {
                    num = ((num != 0) ? 66 : 13);
                }
                // Line14 and Line15 are tested only after this call returns.
                IZ();
                if (!Zero(tP_D154Row.Line14))
                {
                    num = ((num != 0) ? 66 : 14);
                    tP_FRow.Line33 += tP_D154Row.Line14;
                }
                if (!Zero(tP_D154Row.Line15))
                {
                    num = ((num != 0) ? 66 : 15);
                }
                YP.Line153 = num;
                return tP_D154Row.Line1 + tP_D154Row.Line2 + tP_D154Row.Line3 + tP_D154Row.Line4 + tP_D154Row.Line5 + tP_D154Row.Line6 + tP_D154Row.Line7 + tP_D154Row.Line8 + tP_D154Row.Line9 + tP_D154Row.Line10 + tP_D154Row.Line11 + tP_D154Row.Line12 + tP_D154Row.Line13 + tP_D154Row.Line14 + tP_D154Row.Line15;
            }
        }
        private double Line207Amount
        {
            get
            {
                // Needs TP_D207 to hold at least one row.
                TaxQCDataRep.TP_D207Row tP_D207Row = (TaxQCDataRep.TP_D207Row)VP.TP_D207.Rows[0];
                int num = 0;
                // Only when the table being processed is "RL2" are Line5 and Line7 cleared and
                // CalculateTP59 run for indexes 0 and 1, all before any part is tested.
                if (ProcessingTableName.Equals("RL2"))
                {
                    tP_D207Row.Line5 = 0.0;
                    tP_D207Row.Line7 = 0.0;
                    CalculateTP59(0);
                    CalculateTP59(1);
                }
                // ProcessTP78 and ProcessTP78_4 run on every read, ahead of the part checks.
                ProcessTP78();
                ProcessTP78_4();
                if (!Zero(tP_D207Row.Line1))
                {
                    num = 1;
                }
                if (!Zero(tP_D207Row.Line2))
                {
                    num = ((num != 0) ? 22 : 2);
                }
                if (!Zero(tP_D207Row.Line3))
                {
                    num = ((num != 0) ? 22 : 3);
                }
                if (!Zero(tP_D207Row.Line4))
                {
                    num = ((num != 0) ? 22 : 4);
                }
                if (!Zero(tP_D207Row.Line5))
                {
                    num = ((num != 0) ? 22 : 5);
                }
                // Line6 is rebuilt from its two sub-parts on each read. The other parts are used
                // as stored.
                tP_D207Row.Line6 = tP_D207Row.Line6_1 + tP_D207Row.Line6_2;
                if (!Zero(tP_D207Row.Line6))
                {
                    num = ((num != 0) ? 22 : 6);
                }
                if (!Zero(tP_D207Row.Line7))
                {
                    num = ((num != 0) ? 22 : 7);
                }
                if (!Zero(tP_D207Row.Line8))
                {
                    num = ((num != 0) ? 22 : 8);
                }
                if (!Zero(tP_D207Row.Line9))
                {
                    num = ((num != 0) ? 22 : 9);
                }
                // The code check and the total both go straight from Line9 to Line12. Two or more
                // nonzero parts give code 22.
                if (!Zero(tP_D207Row.Line12))
                {
                    num = ((num != 0) ? 22 : 12);
                }
                if (!Zero(tP_D207Row.Line13))
                {
                    num = ((num != 0) ? 22 : 13);
                }
                YP.Line206 = num;
                return tP_D207Row.Line1 + tP_D207Row.Line2 + tP_D207Row.Line3 + tP_D207Row.Line4 + tP_D207Row.Line5 + tP_D207Row.Line6 + tP_D207Row.Line7 + tP_D207Row.Line8 + tP_D207Row.Line9 + tP_D207Row.Line12 + tP_D207Row.Line13;
            }
        }
        private double Line201Amount
        {
            get
            {
                TaxQCDataRep.TP_D154Row tP_D154Row = (TaxQCDataRep.TP_D154Row)VP.TP_D154.Rows[0];
                // When the XP box "22452" is not checked, the base is Line101 plus Line107, plus
                // Line105 only if it is positive, then passed through Sub with the RL1 "22461"
                // amount. When the box is checked, the base is 0.
                if (!IsChecked(XP, "22452"))
                {
                    XP.L201_1 = YP.Line101 + YP.Line107;
                    if (YP.Line105 > 0.0)
                    {
                        XP.L201_1 += YP.Line105;
                    }
                    XP.L201_1 = Sub(XP.L201_1, GetMultiValue(engMgr.DataCache.RL1, "22461"));
                }
                else
                {
                    XP.L201_1 = 0.0;
                }
                XP.L201_1_2 = Sub(XP.L201_1, XP.L201_1_1);
                // These three values are whatever Line154Amount last stored in the TP_D154 row.
                XP.L201_2 = tP_D154Row.Line2;
                XP.L201_3 = tP_D154Row.Line3_1;
                XP.L201_4 = tP_D154Row.Line12;
                XP.L201_5 = GetValue("13925", "12343");
                // A negative amount from GetValue is raised to 0 before it joins the sum.
                if (XP.L201_5 < 0.0)
                {
                    XP.L201_5 = 0.0;
                }
                XP.L201_6 = XP.L201_1_2 + XP.L201_2 + XP.L201_3 + XP.L201_4 + XP.L201_5;
                // The RL1 "21725" amount is subtracted only when YP.Line293 is nonzero; otherwise
                // nothing is taken off.
                if (Zero(YP.Line293))
                {
                    XP.L201_7 = 0;
                }
                else
                {
                    XP.L201_7 = GetMultiValue(engMgr.DataCache.RL1, "21725");
                }
                XP.L201_8 = Sub(XP.L201_6, XP.L201_7);
                // DolMultiply applies the 0.06 rate to L201_8. For example, a base of 10000 gives
                // 600.
                XP.L201_9 = DolMultiply(XP.L201_8, 0.06);
                // The result is capped at UR, so any value above UR returns UR.
                if (XP.L201_9 > UR)
                {
                    return UR;
                }

                return XP.L201_9;
            }
        }
        private double NonQuebecEmploymentIncome
        {
            get
            {
                double num = 0.0;
                DataTable t = engMgr.DataCache.T4;
                DataTable rL = engMgr.DataCache.RL1;
                int i = 0;
                // Walks every T4 row and adds one column for each row that is not matched to the
                // "97" province symbol.
                while (i < t.Rows.Count)
                {
                    TaxDataRep.T4Row t4Row = (TaxDataRep.T4Row)t.Rows[i];
                    try
                    {
                        // A row with no Line10 counts. A row with a Line10 counts only if its
                        // province symbol differs from "97".
                        if (t4Row.IsLine10Null() || !engMgr.ProvicialSymbol(t4Row.Line10).Equals("97"))
                        {
                            // The column comes from the global::A.FI.M(4422) lookup. A null cell
                            // adds nothing.
                            if (!t4Row.IsNull(global::A.FI.M(4422)))
                            {
                                num += (double)t4Row[global::A.FI.M(4422)];
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    // An exception raised while reading a row skips that row's amount, and the
                    // loop goes on to the next row.
                    i++;
                }
                return num;
            }
        }
        /// <summary>
        /// Sets YP.Line95 to "2" on the first T4 row that meets every test, and to an empty string
        /// when no row does.
        /// </summary>
        private void SetLine95()
        {
            DataTable t = this.engMgr.DataCache.T4;
            int num = 0;
            while (num < t.Rows.Count)
            {
                TaxDataRep.T4Row t4Row = (TaxDataRep.T4Row)t.Rows[num];
                // Unlike NonQuebecEmploymentIncome, a row with no Line10 never matches here.
                // Line14 must be present and nonzero, and the province symbol must differ from
                // "97".
                if (!t4Row.IsLine14Null() && this.Nzero(t4Row.Line14) && !t4Row.IsLine10Null() && !this.ProvicialSymbol(t4Row.Line10).Equals("97"))
                {
                    this.YP.Line95 = "2";
                    // Stops at the first match; later rows are not checked.
                    return;
                }
                num++;
            }
            this.YP.Line95 = "";
        }
    }
}
