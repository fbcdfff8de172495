/*
 * Computes a set of Quebec return lines. Each private method reads its inputs from YP lines, from
 * the first row of VP tables and from engMgr.DataCache rows, builds up its working values in
 * numbered XP fields, and stores a final amount in a YP line. The arithmetic is chains of sums,
 * Sub and DolMultiply, with results clamped to thresholds and caps held in fields or literals.
 * Some methods read what others write: RCM reads the YP.Line401 that QCM sets, and OCM calls YCM
 * and NCM while it fills the TP_D462 row. A stored value is overwritten only when its IsChecked
 * test fails, and the write is made with engMgr.EnableInMemDbNotification switched on and then set
 * back to its previous value.
 */
using System;
using System.Data;
namespace ZenleRex.TaxEngine2014
{
    public partial class QuebecTaxProcessor : ProvincialTaxProcessor
    {
        private void WCM()
        {
            if (!DblEqual(XP.L225_1, userNetIncome.Line220))
            {
                if (!IsChecked(XP, "unreadable_22605"))
                {
                    // The prior notification flag is saved so that it is turned on only for this
                    // one write and then put back as it was.
                    var notify = engMgr.EnableInMemDbNotification;
                    engMgr.EnableInMemDbNotification = true;
                    XP.L225_1 = userNetIncome.Line220;
                    engMgr.EnableInMemDbNotification = notify;
                }
            }
            XP.L225_4 = XP.L225_2 + XP.L225_3;
            XP.L225_5 = Sub(XP.L225_1, XP.L225_4);
        }
        private void RCM()
        {
            var age = UserAge();
            XP.L391_6 = FQ;
            if (age >= 65)
            {
                XP.L391_1 = XP.L201_6;
            }
            else
            {
                XP.L391_1 = 0;
            }

            // L391_2 is forced to zero at every age except exactly 65, so a stored value survives
            // only in that case.
            if (age != 65)
            {
                XP.L391_2 = 0;
            }
            XP.L391_3 = Sub(XP.L391_1, XP.L391_2);
            // L3911 is refreshed only at age 65; at any other age it keeps whatever value it
            // already had.
            if (age == 65)
            {
                XP.L3911 = XP.L391_3;
            }
            XP.L391_5 = Sub(XP.L391_3, XP.L391_4);
            XP.L391_7 = Sub(XP.L391_5, XP.L391_6);
            if (XP.L391_7 > XQ)
            {
                XP.L391_7 = XQ;
            }
            XP.L391_8 = DolMultiply(XP.L391_7, YQ);
            if (XP.L391_8 > AQ)
            {
                XP.L391_8 = AQ;
            }
            // YP.Line401 is the value that QCM writes. If QCM has not run for the current Line299,
            // this step reads an old amount.
            XP.L391_10 = YP.Line401;
            XP.L391_11_1 = YP.Line359 + YP.Line361 + YP.Line367;
            XP.L391_11 = DolMultiply(XP.L391_11_1, EQ);
            XP.L391_12 = Sub(XP.L391_10, XP.L391_11);
            XP.L391_15 = XP.L391_8;
            // This takes the lesser of the capped amount (L391_8) and the tax-based limit
            // (L391_12).
            if (XP.L391_15 > XP.L391_12)
            {
                XP.L391_15 = XP.L391_12;
            }
            YP.Line391 = XP.L391_15;
        }
        private void JCM()
        {
            // Rows[0] requires both tables to hold at least one row; an empty table throws
            // IndexOutOfRangeException.
            TaxQCDataRep.TP_D250Row dr250 = (TaxQCDataRep.TP_D250Row)VP.TP_D250.Rows[0];
            TaxQCDataRep.TP_D297Row dr297 = (TaxQCDataRep.TP_D297Row)VP.TP_D297.Rows[0];
            XP.L432_1 = YP.Line139;
            XP.L432_2 = DolMultiply(XP.L432_1, HH);
            XP.L432_5 = YP.Line241;
            XP.L432_6 = dr250.L09;
            XP.L432_7 = Sub(YP.Line287, YP.Line287_3);
            XP.L432_8 = dr297.Line1 + dr297.Line13;
            // L432_4, L432_9 and L432_10 are not assigned in this method, so whatever values they
            // already hold enter the sum.
            XP.L432_11 = XP.L432_2 + XP.L432_4 + XP.L432_5 + XP.L432_6 + XP.L432_7 + XP.L432_8 + XP.L432_9 + XP.L432_10;
            XP.L432_14 = YP.Line128;
            XP.L432_15 = YP.Line166 + YP.Line167;
            XP.L432_16 = Sub(XP.L432_14, XP.L432_15);
            XP.L432_17 = DolMultiply(YP.Line234, JH);
            XP.L432_19 = DH;
            XP.L432_20 = XP.L432_16 + XP.L432_17 + XP.L432_18 + XP.L432_19;
            XP.L432_21 = Sub(XP.L432_11, XP.L432_20);
            XP.L432_24 = DolMultiply(XP.L432_21, SH);
            XP.L432_25 = YP.Line399;
            XP.L432_26 = YP.Line398_1;
            XP.L432_27 = Sub(XP.L432_25, XP.L432_26);
            XP.L432_28 = Sub(XP.L432_24, XP.L432_27);
            XP.L432_29 = YP.Line430;
            XP.L432_30 = YP.Line431;
            XP.L432_31 = Sub(XP.L432_29, XP.L432_30);
            // Plain subtraction is used here instead of Sub, so L432_32 keeps whatever sign the
            // difference has.
            XP.L432_32 = XP.L432_28 - XP.L432_31;
        }
        /// <summary>
        /// Computes the L445 chain and L445_37. It prorates drL.Line27 by the number of months,
        /// adds further amounts, and caps the total at OH. It then takes YH off, scales by FH, caps
        /// at XH, subtracts Line98 × AH, and zeroes the result when it is at or below KH.
        /// </summary>
        private void DCM()
        {
            TaxQCDataRep.LE35Row le35 = (TaxQCDataRep.LE35Row)VP.LE35.Rows[0];
            TaxQCDataRep.TP_LRow drL = (TaxQCDataRep.TP_LRow)VP.TP_L.Rows[0];
            // rowId selects the row in both the RC381 and the FS8Q caches, so the two tables must
            // be aligned by that index.
            TaxDataRep.RC381Row dr381 = (TaxDataRep.RC381Row)engMgr.DataCache.RC381.Rows[rowId];
            TaxDataRep.FS8QRow drFs8q = (TaxDataRep.FS8QRow)engMgr.DataCache.FS8Q.Rows[rowId];
            double months = 0;
            if (dr381.LineB > 0)
            {
                months = dr381.LineB;
            }
            // A positive FS8Q LineA takes precedence over RC381 LineB. When both are zero or
            // negative, months stays 0 and L445_1 becomes 0.
            if (drFs8q.LineA > 0)
            {
                months = drFs8q.LineA;
            }
            // This prorates by month. For example, Line27 = 1200 with 6 months gives 1200 × 6/12 =
            // 600.
            XP.L445_1 = DolMultiply(drL.Line27, months / 12d);
            if (XP.L445_1 < 0)
            {
                XP.L445_1 = 0;
            }
            XP.L445_3 = le35.Line22_1;
            XP.L445_4 = YP.Line98;
            XP.L445_5 = DolMultiply(XP.L445_4, VH);
            XP.L445_6 = NH;
            XP.L445_7 = XP.L445_5 + XP.L445_6;
            XP.L445_8 = YP.Line98_1;
            // When YP.Line98 is zero, L445_15 is 0. Otherwise it is Line98_1 capped at L445_7,
            // where L445_7 = Line98 × VH + NH.
            if (Zero(YP.Line98))
            {
                XP.L445_15 = 0;
            }
            else
            {
                XP.L445_15 = XP.L445_8;
                if (XP.L445_15 > XP.L445_7)
                {
                    XP.L445_15 = XP.L445_7;
                }
            }
            XP.L445_16 = XP.L445_1 + drL.Line40 + XP.L445_3 + XP.L445_15;
            if (DblGreater(XP.L445_16, OH))
            {
                XP.L445_16 = OH;
            }
            XP.L445_17 = YH;
            XP.L445_18 = Sub(XP.L445_16, XP.L445_17);
            XP.L445_19 = DolMultiply(XP.L445_18, FH);
            if (XP.L445_19 > XH)
            {
                XP.L445_19 = XH;
            }
            XP.L445_20 = DolMultiply(XP.L445_4, AH);
            XP.L445_21 = Sub(XP.L445_19, XP.L445_20);
            if (XP.L445_21 <= KH)
            {
                XP.L445_21 = 0;
            }
            // When drL.Line40 is nonzero, L445_37 is computed again with the same chain of caps
            // and floors but a total that leaves Line40 out. L445_21 still includes Line40.
            if (Zero(drL.Line40))
            {
                XP.L445_37 = DolMultiply(XP.L445_21, EH);
            }
            else
            {
                double totalNoLine40 = XP.L445_1 + XP.L445_3 + XP.L445_15;
                if (DblGreater(totalNoLine40, OH))
                {
                    totalNoLine40 = OH;
                }
                double reducedAmount = DolMultiply(Sub(totalNoLine40, XP.L445_17), FH);
                if (reducedAmount > XH)
                {
                    reducedAmount = XH;
                }
                double netAmount = Sub(reducedAmount, DolMultiply(XP.L445_4, AH));
                if (netAmount <= KH)
                {
                    netAmount = 0;
                }
                XP.L445_37 = DolMultiply(netAmount, EH);
            }
            // The "Y401_" marker is set only when L445_2 is nonzero and L445_21 is above KH; in
            // every other case the other literal is stored.
            if (Nzero(XP.L445_2) && XP.L445_21 > KH)
            {
                YP.Line444 = "Y401_";
            }
            else
            {
                YP.Line444 = "unreadable_467";
            }
            // Schedule 8 is processed only when one of the two Netfile lines is zero and the
            // current table name matches. RequireLE35 is true only in the opposite case, when both
            // lines are nonzero.
            if (Zero(Netfile.L5549) || Zero(Netfile.L5548))
            {
                if (ProcessingTableName.Equals("unreadable_13934"))
                {
                    ProcessSchedule8();
                }
            }
        }

        /// <summary>
        /// Computes YP.Line448 from YP.Line275 across three income bands that start at 18175, 40390
        /// and 131260. A set of income, count and age tests can instead store a code number in
        /// YP.Line448_2 and set the result to zero.
        /// </summary>
        private void SCM()
        {
            TaxQCDataRep.TP_D148Row dr148 = (TaxQCDataRep.TP_D148Row)VP.TP_D148.Rows[0];
            XP.L448_1 = YP.Line275;
            XP.L448_3A = 18175.0;
            XP.L448_3B = 40390.0;
            XP.L448_3C = 131260.0;
            XP.L448_7A = 0;
            XP.L448_7B = 100.0;
            XP.L448_7C = 200.0;
            // All band lines are zeroed first so that, after the branch below, only the selected
            // band holds nonzero values.
            this.XP.L448_2A = this.XP.L448_4A = this.XP.L448_6A = (this.XP.L448_8A = 0.0);
            this.XP.L448_2B = this.XP.L448_4B = this.XP.L448_6B = (this.XP.L448_8B = 0.0);
            this.XP.L448_2C = this.XP.L448_4C = this.XP.L448_6C = (this.XP.L448_8C = 0.0);
            bool ChildLoss = false;
            var age = UserAge();
            if (YP.Line448_2 != 33 || age <= 65)
            {
                if (YP.Line448_2 != 34 || age != 65)
                {
                    YP.Line448_2 = 0;
                }
            }
            // Unless the Y448__ box is checked, Line448_1 is recalculated as the sum of YP.L448_2
            // and YP.L448_3. The tests below compare it with 0, 1 and 2 or more.
            if (!IsChecked(YP, "Y448__"))
            { YP.Line448_1 = YP.L448_2 + YP.L448_3; }
            // At or below the first threshold, code 10 is stored and the amount is 0. For a
            // spouse, the income tested is YP.Line275 plus YP.Line51.
            if (XP.L448_1 <= XP.L448_3A)
            {
                ChildLoss = true;
                YP.Line448_2 = 10;
            }
            else
            {
                if (!IsQcMaried)
                {
                    var temp01 = XP.L448_1;
                    if ((YP.Line448_1 == 1) && (temp01 <= 23880))
                    {
                        ChildLoss = true;
                        YP.Line448_2 = 12;
                    }
                    else if ((YP.Line448_1 >= 2) && (temp01 <= 27055))
                    {
                        ChildLoss = true;
                        YP.Line448_2 = 14;
                    }
                    else if ((UserAge() > 65) && (dr148.Line7 > 8555))
                    {
                        ChildLoss = true;
                        YP.Line448_2 = 27;
                    }
                }
                else
                {
                    var temp01 = XP.L448_1 + YP.Line51;
                    int age2 = SpouseAge();
                    if ((temp01 <= 23880) && (YP.Line448_1 == 0))
                    {
                        ChildLoss = true;
                        YP.Line448_2 = 16;
                    }
                    else if ((YP.Line448_1 == 1) && (temp01 <= 27055))
                    {
                        ChildLoss = true;
                        YP.Line448_2 = 18;
                    }
                    else if ((YP.Line448_1 >= 2) && (temp01 <= 29985))
                    {
                        ChildLoss = true;
                        YP.Line448_2 = 20;
                    }
                    else if ((age > 65) && (age2 > 65) && (dr148.Line7 > 5675))
                    {
                        ChildLoss = true;
                        YP.Line448_2 = 28;
                    }
                    else if ((age > 65) && (age2 > 59) && (age2 < 65) && (dr148.Line7 > 5238))
                    {
                        ChildLoss = true;
                        YP.Line448_2 = 29;
                    }
                    else if ((age > 65) && (age2 > 59) && (dr148.Line7 > 7970))
                    {
                        ChildLoss = true;
                        YP.Line448_2 = 31;
                    }
                }
            }
            if (ChildLoss)
            {
                YP.Line448 = 0;
            }
            else
            {
                // Band A is 5% of income above 18175, capped at 100. For example, 20000 gives 1825
                // × 0.05 = 91.25, and 30000 gives 591.25, which is capped to 100.
                if (XP.L448_1 < XP.L448_3B)
                {
                    XP.L448_2A = XP.L448_1;
                    XP.L448_4A = Sub(XP.L448_2A, XP.L448_3A);
                    XP.L448_6A = DolMultiply(XP.L448_4A, .05d);
                    if (XP.L448_6A > 100)
                    {
                        XP.L448_8A = 100.0;
                    }
                    else
                    {
                        XP.L448_8A = XP.L448_6A;
                    }
                    YP.Line448 = XP.L448_8A;
                }
                else
                {
                    // Band B is 100 plus 5% above 40390, capped at 200. For example, 50000 gives
                    // 9610 × 0.05 + 100 = 580.5, which is capped to 200.
                    if (XP.L448_1 < XP.L448_3C)
                    {
                        XP.L448_2B = XP.L448_1;
                        XP.L448_4B = Sub(XP.L448_2B, XP.L448_3B);
                        XP.L448_6B = DolMultiply(XP.L448_4B, .05d);
                        XP.L448_8B = XP.L448_6B + XP.L448_7B;
                        if (XP.L448_8B > XP.L448_7C)
                        {
                            XP.L448_8B = XP.L448_7C;
                        }
                        YP.Line448 = XP.L448_8B;
                    }
                    else
                    {
                        // Band C is 200 plus 4% above 131260, capped at 1000. For example, 150000
                        // gives 18740 × 0.04 + 200 = 949.6.
                        XP.L448_2C = XP.L448_1;
                        XP.L448_4C = Sub(XP.L448_2C, XP.L448_3C);
                        XP.L448_6C = DolMultiply(XP.L448_4C, .04d);
                        XP.L448_8C = XP.L448_6C + XP.L448_7C;
                        if (XP.L448_8C > 1000.0)
                        {
                            XP.L448_8C = 1000.0;
                        }
                        YP.Line448 = XP.L448_8C;
                    }
                }
            }
        }

        /// <summary>
        /// Returns 0 when none of YP.Line443_1 through _6 is nonzero. When exactly one is nonzero
        /// it returns that line's index, 1 to 6. When two or more are nonzero it returns 55; for
        /// example, only _3 set gives 3, while _2 and _5 both set give 55.
        /// </summary>
        private int VCM {
            get {
                int v47 = 0;
                if (Nzero(YP.Line443_1)) {
                    v47 = 1;
                }
                if (Nzero(YP.Line443_2)) {
                    v47 = v47 != 0 ? 55 : 2;
                }
                if (Nzero(YP.Line443_3)) {
                    v47 = v47 != 0 ? 55 : 3;
                }
                if (Nzero(YP.Line443_4)) {
                    v47 = v47 != 0 ? 55 : 4;
                }
                if (Nzero(YP.Line443_5)) {
                    v47 = v47 != 0 ? 55 : 5;
                }
                if (Nzero(YP.Line443_6)) {
                    v47 = v47 != 0 ? 55 : 6;
                }
                return v47;
            }
        }

        /// <summary>
        /// Applies the same split to two amounts. L414_1 is capped at CH and divided into a part up
        /// to MH and the excess; L414_4 is capped at WH and divided at IH. The parts up to the
        /// limit use rate RH and the excess uses PH. The four products are summed, capped at QH and
        /// stored in YP.Line414.
        /// </summary>
        private void HCM()
        {
            // The capped value is written back into the input line itself, so the stored L414_1
            // and L414_4 never exceed CH and WH after this runs.
            if (DblGreater(XP.L414_1, CH))
            {
                XP.L414_1 = CH;
            }
            XP.L414_2 = XP.L414_1;
            if (XP.L414_2 > MH)
            {
                XP.L414_2 = MH;
            }
            XP.L414_3 = Sub(XP.L414_1, XP.L414_2);
            XP.L414_10 = DolMultiply(XP.L414_2, RH);
            XP.L414_11 = DolMultiply(XP.L414_3, PH);
            if (DblGreater(XP.L414_4, WH))
            {
                XP.L414_4 = WH;
            }
            XP.L414_5 = XP.L414_4;
            if (XP.L414_5 > IH)
            {
                XP.L414_5 = IH;
            }
            XP.L414_6 = Sub(XP.L414_4, XP.L414_5);
            XP.L414_12 = DolMultiply(XP.L414_5, RH);
            XP.L414_13 = DolMultiply(XP.L414_6, PH);
            XP.L414_14 = XP.L414_10 + XP.L414_11 + XP.L414_12 + XP.L414_13;
            if (XP.L414_14 > QH)
            {
                XP.L414_14 = QH;
            }
            YP.Line414 = XP.L414_14;
        }

        /// <summary>
        /// Sets L297_7 to the lesser of L297_2 and L297_6, where L297_6 = VQ − (VQ − L297_2) × OQ.
        /// L297_2 must already hold its value before this runs.
        /// </summary>
        private void ICM()
        {
            XP.L297_1 = VQ;
            XP.L297_3 = NQ;
            XP.L297_4 = Sub(XP.L297_1, XP.L297_2);
            XP.L297_5 = DolMultiply(XP.L297_4, OQ);
            XP.L297_6 = Sub(XP.L297_1, XP.L297_5);
            if (XP.L297_2 > XP.L297_6)
            {
                XP.L297_7 = XP.L297_6;
            }
            else
            {
                XP.L297_7 = XP.L297_2;
            }
        }

        /// <summary>
        /// Computes YP.Line401 from YP.Line299 using three brackets. Above BQ the amount is (income
        /// − BQ) × ZQ + GQ; above KQ it is (income − KQ) × UQ + LQ; at or below KQ it is income ×
        /// TQ.
        /// </summary>
        private void QCM()
        {
            // Every bracket line is cleared first so that only the bracket actually used shows
            // values.
            XP.L401C_2 = 0;
            XP.L401C_3 = 0;
            XP.L401C_4 = 0;
            XP.L401C_6 = 0;
            XP.L401C_7 = 0;
            XP.L401C_8 = 0;
            XP.L401B_2 = 0;
            XP.L401B_3 = 0;
            XP.L401B_4 = 0;
            XP.L401B_6 = 0;
            XP.L401B_7 = 0;
            XP.L401B_8 = 0;
            XP.L401A_2 = 0;
            XP.L401A_3 = 0;
            XP.L401A_4 = 0;
            XP.L401A_6 = 0;
            XP.L401A_7 = 0;
            XP.L401A_8 = 0;
            XP.L401_1 = YP.Line299;
            if (XP.L401_1 > BQ)
            {
                XP.L401C_2 = XP.L401_1;
                XP.L401C_3 = BQ;
                XP.L401C_4 = Sub(XP.L401C_2, XP.L401C_3);
                XP.L401C_6 = DolMultiply(XP.L401C_4, ZQ);
                XP.L401C_7 = GQ;
                XP.L401C_8 = XP.L401C_6 + XP.L401C_7;
                YP.Line401 = XP.L401C_8;
            }
            else
            {
                if (XP.L401_1 > KQ)
                {
                    XP.L401B_2 = XP.L401_1;
                    XP.L401B_3 = KQ;
                    XP.L401B_4 = Sub(XP.L401B_2, XP.L401B_3);
                    XP.L401B_6 = DolMultiply(XP.L401B_4, UQ);
                    XP.L401B_7 = LQ;
                    XP.L401B_8 = XP.L401B_6 + XP.L401B_7;
                    YP.Line401 = XP.L401B_8;
                }
                else
                {
                    XP.L401A_2 = XP.L401_1;
                    XP.L401A_3 = 0d;
                    XP.L401A_4 = Sub(XP.L401A_2, XP.L401A_3);
                    XP.L401A_6 = DolMultiply(XP.L401A_4, TQ);
                    XP.L401A_7 = 0;
                    XP.L401A_8 = XP.L401A_6 + XP.L401A_7;
                    YP.Line401 = XP.L401A_8;
                }
            }
            // When the computed tax is zero, the L401A marker is set to "Y401_"; otherwise it is
            // cleared to an empty string.
            if (Zero(YP.Line401))
            {
                YP.L401A = "Y401_";
            }
            else
            {
                YP.L401A = "";
            }
        }

        /// <summary>
        /// Computes YP.Line400 from YP.Line299 with literal brackets at 41495 and 82985 and rates
        /// of 16%, 20% and 24%. Each bracket base equals the top of the bracket below, because
        /// 41495 × 0.16 = 6639.2 and 6639.2 + 41490 × 0.2 = 14937.2. For example, 50000 gives 8505
        /// × 0.2 + 6639.2 = 8340.2.
        /// </summary>
        private void FCM()
        {
            XP.L401_1 = YP.Line299;
            XP.L401B_3 = 41495d;
            XP.L401B_7 = 6639.2;
            XP.L401C_3 = 82985d;
            XP.L401C_7 = 14937.2;
            // The unused bracket lines are zeroed first so that only the chosen bracket carries
            // values.
            XP.L401A_6 = XP.L401A_8 = XP.L401A_2 = 0d;
            XP.L401B_8 = XP.L401B_6 = XP.L401B_4 = XP.L401B_2 = 0d;
            XP.L401C_8 = XP.L401C_6 = XP.L401C_4 = XP.L401C_2 = 0d;
            if (XP.L401_1 < XP.L401B_3)
            {
                XP.L401A_2 = XP.L401_1;
                YP.Line400 = XP.L401A_8 = XP.L401A_6 = DolMultiply(XP.L401A_2, .16d);
            }
            else if (XP.L401_1 < XP.L401C_3)
            {
                XP.L401B_2 = XP.L401_1;
                XP.L401B_4 = Sub(XP.L401B_2, XP.L401B_3);
                XP.L401B_6 = DolMultiply(XP.L401B_4, .2d);
                YP.Line400 = XP.L401B_8 = XP.L401B_7 + XP.L401B_6;
            }
            else
            {
                XP.L401C_2 = XP.L401_1;
                XP.L401C_4 = Sub(XP.L401C_2, XP.L401C_3);
                XP.L401C_6 = DolMultiply(XP.L401C_4, .24);
                YP.Line400 = XP.L401C_8 = XP.L401C_7 + XP.L401C_6;
            }
            // The additional amount is 1.75% of income above 100970. For example, 110970 gives
            // 10000 * 0.0175 = 175. At or below the threshold, lines 1, 3, 5 and 400_1 are zeroed.
            XP.L4001_2 = 100970d;
            if (YP.Line299 > 100970d)
            {
                XP.L4001_1 = YP.Line299;
                XP.L4001_3 = Sub(XP.L4001_1, XP.L4001_2);
                YP.Line400_1 = XP.L4001_5 = DolMultiply(XP.L4001_3, .0175d);
            }
            else
            {
                YP.Line400_1 = (XP.L4001_3 = (XP.L4001_1 = (XP.L4001_5 = 0d)));
            }
        }

        /// <summary>
        /// Builds YP.Line466 as the sum of two parallel results. Each one starts from the RL19
        /// "Y466_" total less one twelfth of TP_J Line89 and takes off a reduction based on 32% of
        /// an amount. The first is then multiplied by L466_10 and the second by L466_26. L466_10,
        /// L466_21 and L466_26 are read but not assigned here.
        /// </summary>
        private void XCM()
        {
            TaxQCDataRep.TP_JRow dr230 = (TaxQCDataRep.TP_JRow)VP.TP_J.Rows[0];
            XP.L466_1 = GetMultiValue(VP.RL19, "Y466_");
            XP.L466_2 = DolMultiply(dr230.Line89, 0.08333333333333333);
            XP.L466_3 = Sub(XP.L466_1, XP.L466_2);
            XP.L466_5 = dr230.Line10;
            // When TP_J Line10 is zero, Line31_1 is used as the base instead.
            if (Zero(XP.L466_5))
            {
                XP.L466_5 = dr230.Line31_1;
            }
            XP.L466_6 = DolMultiply(XP.L466_5, .32d);
            XP.L466_7 = XP.L466_2;
            XP.L466_8 = Sub(XP.L466_6, XP.L466_7);
            XP.L466_9 = Sub(XP.L466_3, XP.L466_8);
            XP.L466_15 = DolMultiply(XP.L466_9, XP.L466_10);
            XP.L466_20 = XP.L466_3;
            XP.L466_22 = DolMultiply(XP.L466_21, .32d);
            XP.L466_23 = XP.L466_2;
            XP.L466_24 = Sub(XP.L466_22, XP.L466_23);
            XP.L466_25 = Sub(XP.L466_20, XP.L466_24);
            XP.L466_27 = DolMultiply(XP.L466_25, XP.L466_26);
            XP.L466_28 = XP.L466_15;
            XP.L466_29 = XP.L466_27;
            XP.L466_30 = XP.L466_28 + XP.L466_29;
            YP.Line466 = XP.L466_30;
        }

        /// <summary>
        /// Supplies the Quebec value of the adoption-expense cap that is declared in the base
        /// class.
        /// </summary>
        protected override double AdoptionExpenseMax { get { return TaxGlobalContants.AdoptionExpQCMax; } }

        /// <summary>
        /// A getter with side effects. It calls ZCM, SMM, RMM, UMM, ProcessTP1029_ER,
        /// CalculateCreditOnLR and YCM, and writes many TP_D462 lines and YP.Line461. It returns
        /// the sum of the credit lines, so each read repeats all of that work.
        /// </summary>
        private double OCM
        {
            get {
                TaxQCDataRep.TP_D462Row dr462 = (TaxQCDataRep.TP_D462Row)VP.TP_D462.Rows[0];
                double OCM_Value = 0;

                // Each helper call comes before the row fields that are copied next, so the reads
                // that follow see the values those calls produced.
                ZCM();
                dr462.L01 = TP.Line50;
                OCM_Value += dr462.L01;
                dr462.L24 = TP.Line69;
                SMM();
                dr462.L02 = GP.Line53 + GP.L84;
                OCM_Value += dr462.L02;
                RMM();
                dr462.L05 = UP.Line60;
                OCM_Value += dr462.L05;
                // Notification is set back in the finally block, so it is restored even if the
                // adoption step throws.
                var dr13 = engMgr.EnableInMemDbNotification;
                engMgr.EnableInMemDbNotification = true;
                try {
                    double infantLoss = WT();
                    double maxAdoptCost = DolMultiply(GetProvAdoptionExpenses(), 0.5);
                    // When Y462A_ is checked, a stored L06 is kept but capped at half of
                    // GetProvAdoptionExpenses. When it is not checked, L06 is forced to that half.
                    if (IsChecked(dr462, "Y462A_")) {
                        if (dr462.L06 > maxAdoptCost) {
                            dr462.L06 = maxAdoptCost;
                        }
                    }
                    else if (!DblEqual(dr462.L06, maxAdoptCost)) {
                        dr462.L06 = maxAdoptCost;
                    }
                    // L06A receives the total from WT only when L06 is nonzero; otherwise it keeps
                    // its previous value.
                    if (!DblEqual(dr462.L06, 0)) {
                        dr462.L06A = infantLoss;
                    }
                }
                finally {
                    engMgr.EnableInMemDbNotification = dr13;
                }
                dr462.L11 = DolMultiply(dr462.L11_1, 0.5);
                OCM_Value += dr462.L11;
                UMM();
                dr462.L21 = LP.Line35;
                OCM_Value += dr462.L21;
                dr462.L26 = ProcessTP1029_ER();
                OCM_Value += dr462.L26;
                dr462.L27 = CalculateCreditOnLR();
                OCM_Value += dr462.L27;
                YCM(dr462);
                // The credit is 20% of L28_1 plus L28_2, capped at 40, and shared between the two
                // lines in proportion. For example, 100 and 150 give 250 × 0.2 = 50, capped to 40
                // and split 16 and 24. The Zero test prevents a division by zero.
                if (UserAge() >= 70 && YP.Line275 <= 40000) {
                    double adoptExpTatal = dr462.L28_1 + dr462.L28_2;
                    dr462.L28 = DolMultiply(adoptExpTatal, 0.2);
                    if (dr462.L28 > 40) {
                        dr462.L28 = 40;
                    }
                    dr462.L28_1N = Zero(adoptExpTatal) ? 0 : DolMultiply(dr462.L28, dr462.L28_1 / adoptExpTatal);
                    dr462.L28_2N = Zero(adoptExpTatal) ? 0 : DolMultiply(dr462.L28, dr462.L28_2 / adoptExpTatal);
                }
                else {
                    dr462.L28 = 0;
                    dr462.L28_1N = 0;
                    dr462.L28_2N = 0;
                }
                // L24, L03 and the other lines not added above enter the total here. L24 is copied
                // at the start but added only at this point.
                OCM_Value += dr462.L03 + dr462.L04 + dr462.L06 + dr462.L07 + dr462.L08 + dr462.L09 + dr462.L10 + dr462.L15 + dr462.L18 + dr462.L19 + dr462.L20 + dr462.L24 + dr462.L25 + dr462.L28 + dr462.LO;
                YP.Line461 = NCM(dr462);
                return OCM_Value;
            }
        }
        /// <summary>
        /// Computes the TP_D462 L25 credit from the dependants' Fitn and Art amounts and splits it
        /// into L31 and L32. When YP.Line275 plus YP.Line51 exceeds 131260, the credit and both
        /// split lines are zero.
        /// </summary>
        private void YCM(TaxQCDataRep.TP_D462Row C)
        {
            if (YP.Line275 + YP.Line51 > 131260d)
            {
                C.L25 = 0;
                C.L31 = 0;
                C.L32 = 0;
                return;
            }
            // For a linked married return, only the spouse with the larger Line275 keeps the
            // credit; temp_C62 is zeroed for the other. In every other case the flag is true.
            bool flag = (this.IsMariedNo5522 && this.engMgr.IsLinkedReturns) ? (YP.Line275 > YP.Line51) : true;
            double temp_C605 = 0;
            C.L31 = 0;
            C.L32 = 0;
            foreach (DataRow dr in engMgr.DataCache.Dependant.Rows)
            {
                TaxDataRep.DependantRow dr28 = (TaxDataRep.DependantRow)dr;
                if (!dr28.IsdobNull())
                {
                    if (dr28.dob.Length == 8)
                    {
                        // The first four characters of an 8-character dob are read as the birth
                        // year, and age is TAX_YEAR minus that year.
                        int birthYear = Convert.ToInt32(dr28.dob.Substring(0, 4));
                        int age = TaxEngineManager.TAX_YEAR - birthYear;
                        double temp = 0.0;
                        if (!dr28.IsinfirmNull())
                        {
                            // For a dependant flagged infirm and aged 6–18, each of Fitn and Art
                            // is capped at 200, then 200 is added when it is positive; the child's
                            // total is capped at 400. For example, Fitn 250 and Art 50 give 400 +
                            // 250 = 650, which is capped to 400. The continue keeps the child out
                            // of the general branch.
                            if (dr28.infirm.Equals("Y") && age <= 18 && age >= 6)
                            {
                                double temp1;
                                if (!dr28.IsFitnNull())
                                {
                                    temp1 = dr28.Fitn;
                                    if (temp1 > 200)
                                    {
                                        temp1 = 200;
                                    }
                                    if (temp1 > 0)
                                    {
                                        temp1 += 200;
                                    }
                                    C.L31 += temp1;
                                    temp += temp1;
                                }
                                if (!dr28.IsArtNull())
                                {
                                    temp1 = dr28.Art;
                                    if (temp1 > 200)
                                    {
                                        temp1 = 200;
                                    }
                                    if (temp1 > 0)
                                    {
                                        temp1 += 200;
                                    }
                                    C.L32 += temp1;
                                    temp += temp1;
                                }
                                if (temp <= 400)
                                {
                                    temp_C605 += temp;
                                }
                                else
                                {
                                    temp_C605 += 400;
                                }
                                continue;
                            }
                        }
                        // For other dependants aged 6–16, each amount is capped at 200 and the
                        // child's total is capped at 200. For example, Fitn 150 and Art 300 give
                        // 350, which is capped to 200, giving 40 of credit after the 20% step.
                        if (age <= 16 && age >= 6)
                        {
                            double temp2;
                            if (!dr28.IsFitnNull())
                            {
                                temp2 = dr28.Fitn;
                                if (temp2 > 200)
                                {
                                    temp2 = 200;
                                }
                                // L31 and L32 sum the amounts before the per-child cap. They serve
                                // only as weights for the final split below.
                                C.L31 += temp2;
                                temp += temp2;
                            }
                            if (!dr28.IsArtNull())
                            {
                                temp2 = dr28.Art;
                                if (temp2 > 200)
                                {
                                    temp2 = 200;
                                }
                                C.L32 += temp2;
                                temp += temp2;
                            }
                            if (temp <= 200)
                            {
                                temp_C605 += temp;
                            }
                            else
                            {
                                temp_C605 += 200;
                            }
                        }
                    }
                }
            }
            double temp_C62 = DolMultiply(temp_C605, 0.2);
            if (!flag) {
                temp_C62 = 0;
            }
            // Unless Y462Q_ is checked, L25 is refreshed to the computed credit. In both cases it
            // is then capped at that computed amount.
            if (!IsChecked(C, "Y462Q_")) {
                var tempU = this.engMgr.EnableInMemDbNotification;
                this.engMgr.EnableInMemDbNotification = true;
                if (!DblEqual(C.L25, temp_C62))
                {
                    C.L25 = temp_C62;
                }
                this.engMgr.EnableInMemDbNotification = tempU;
            }
            if (C.L25 > temp_C62)
            {
                C.L25 = temp_C62;
            }
            if (Zero(C.L25))
            {
                C.L31 = 0;
                C.L32 = 0;
            }
            else
            {
                // The credit is shared in proportion to the Fitn and Art totals, so that L31 + L32
                // equals L25.
                double temp = C.L31 + C.L32;
                C.L31 = DolMultiply(C.L25, C.L31 / temp);
                C.L32 = DolMultiply(C.L25, C.L32 / temp);
            }
        }

        /// <summary>
        /// Is true as soon as any dependant with an 8-character dob and an age of 18 or less has a
        /// null or empty addr. Dependants without a usable dob are skipped.
        /// </summary>
        private bool ACM
        {
            get
            {
                foreach (DataRow dr in engMgr.DataCache.Dependant.Rows)
                {
                    TaxDataRep.DependantRow dr28 = (TaxDataRep.DependantRow)dr;
                    if (!dr28.IsdobNull())
                    {
                        if (dr28.dob.Length == 8)
                        {
                            int birthYear = Convert.ToInt32(dr28.dob.Substring(0, 4));
                            int age = TaxEngineManager.TAX_YEAR - birthYear;
                            if (age <= 18)
                            {
                                if (dr28.IsaddrNull() || dr28.addr.Length == 0)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// Clears the TP_P1 columns through EP by index, starting at index 1 so that column 0 is
        /// left alone. Double columns are set to 0, except the one named "L21919", and string
        /// columns are set to empty.
        /// </summary>
        private void ECM()
        {
            int index = 1;
            while (index < VP.TP_P1.Columns.Count)
            {
                if (!VP.TP_P1.Columns[index].ColumnName.Equals("L21919"))
                {
                    if (VP.TP_P1.Columns[index].DataType == typeof(double))
                    {
                        EP[index] = 0d;
                    }
                }
                if (VP.TP_P1.Columns[index].DataType == typeof(string))
                {
                    EP[index] = string.Empty;
                }
                index++;
            }
        }
        /// <summary>
        /// Is true only when Netfile L5549, Netfile L5548 and LE35 Line41 are all nonzero. It
        /// requires the LE35 table to hold a row.
        /// </summary>
        public bool RequireLE35
        {
            get
            {
                TaxQCDataRep.LE35Row LE35 = (TaxQCDataRep.LE35Row)this.VP.LE35.Rows[0];
                return Nzero(this.Netfile.L5549) && Nzero(this.Netfile.L5548) && Nzero(LE35.Line41);
            }
        }
        /// <summary>
        /// Returns 0 when no listed TP_D462 line is nonzero and that line's number when exactly one
        /// is, and 99 when two or more are, or at once when LO is nonzero. For example, only L11
        /// set gives 11, while L02 and L25 both set give 99.
        /// </summary>
        private int NCM(TaxQCDataRep.TP_D462Row C)
        {
            int num = 0;
            if (Nzero(C.LO))
            {
                return 99;
            }
            if (Nzero(C.L01))
            {
                num = 1;
            }
            if (Nzero(C.L02))
            {
                num = ((num != 0) ? 99 : 2);
            }
            if (Nzero(C.L03))
            {
                num = ((num != 0) ? 99 : 3);
            }
            if (Nzero(C.L04))
            {
                num = ((num != 0) ? 99 : 4);
            }
            if (Nzero(C.L05))
            {
                num = ((num != 0) ? 99 : 5);
            }
            if (Nzero(C.L06))
            {
                num = ((num != 0) ? 99 : 6);
            }
            if (Nzero(C.L07))
            {
                num = ((num != 0) ? 99 : 7);
            }
            if (Nzero(C.L08))
            {
                num = ((num != 0) ? 99 : 8);
            }
            if (Nzero(C.L09))
            {
                num = ((num != 0) ? 99 : 9);
            }
            if (Nzero(C.L10))
            {
                num = ((num != 0) ? 99 : 10);
            }
            if (Nzero(C.L11))
            {
                num = ((num != 0) ? 99 : 11);
            }
            if (Nzero(C.L12))
            {
                num = ((num != 0) ? 99 : 12);
            }
            if (Nzero(C.L15))
            {
                num = ((num != 0) ? 99 : 15);
            }
            if (Nzero(C.L18))
            {
                num = ((num != 0) ? 99 : 18);
            }
            if (Nzero(C.L19))
            {
                num = ((num != 0) ? 99 : 19);
            }
            if (Nzero(C.L20))
            {
                num = ((num != 0) ? 99 : 20);
            }
            if (Nzero(C.L21))
            {
                num = ((num != 0) ? 99 : 21);
            }
            if (Nzero(C.L24))
            {
                num = ((num != 0) ? 99 : 24);
            }
            if (Nzero(C.L25))
            {
                num = ((num != 0) ? 99 : 25);
            }
            if (Nzero(C.L26))
            {
                num = ((num != 0) ? 99 : 26);
            }
            if (Nzero(C.L27))
            {
                num = ((num != 0) ? 99 : 27);
            }
            if (Nzero(C.L28))
            {
                num = ((num != 0) ? 99 : 28);
            }
            return num;
        }
        /// <summary>
        /// Sums the Adp_p amounts of all dependants, skipping null values. It returns 0 when no
        /// dependant has one.
        /// </summary>
        private double WT()
        {
            double result = 0;
            foreach (DataRow dr in engMgr.DataCache.Dependant.Rows)
            {
                TaxDataRep.DependantRow dr28 = (TaxDataRep.DependantRow)dr;
                if (!dr28.IsAdp_pNull())
                {
                    result = result + dr28.Adp_p;
                }
            }
            return result;
        }
    }
}
