/*
 * Computes income amounts and their supporting worksheet values by summing fields from slip and
 * schedule tables reached through L.RQ, then writes the results into the rows at index U (or row
 * 0) and into the shared objects AK, CK, WK and XC/KC/ZC/DC. GT(bool) drives the work: it fills
 * the UserIncome row field by field, calling ABK (which calls DBK), EBK (which uses OBK, WBK, GBK
 * and MBK) and FBK (which calls YBK), then RBK, before adding everything into the total and moving
 * on to follow-up calculations. HBK, IBK with TBK, PBK, NBK and the SBK property fill worksheet
 * rows of their own. Several helpers swallow exceptions, so a bad row leaves partial sums instead
 * of failing the calculation.
 */
using ZenleRex.TaxEngine2014.TaxDataRep;
using System;
using System.Data;

namespace A
{
    public abstract partial class YSB : FSB
    {
        #region Methods

        /// <summary>
        /// Fills the RC310 row from the UserSchedule3 row at the same index U, or zeroes all of its
        /// fields and WK.ER when the XV test fails. KRK runs in both cases, after the row is final.
        /// </summary>
        private void RBK()
        {
            OKQ t4ARow = L.RQ.RC310.Rows[U] as OKQ;
            PQQ s3Row = L.RQ.UserSchedule3.Rows[U] as PQQ;
            if (XV(t4ARow, DER.Z(13400)))
            {
                t4ARow.C = t4ARow.Q * 0.5;
                t4ARow.D = t4ARow.R * 0.5;
                t4ARow.O = LU(s3Row.CD, 0.5);
                // W is the sum that feeds s3Row.RD and CK.RK below, so D and O must be set first.
                t4ARow.W = t4ARow.D + t4ARow.O;
                s3Row.RD = t4ARow.W;

                // CK.RK is written only for a positive W or when L.HZ is set, so otherwise it
                // keeps its earlier value.
                if (t4ARow.W > 0.0 || L.HZ)
                    CK.RK = t4ARow.W;

                // M is reloaded from UserCapitalGain only when the second flag is not set, so a
                // value set by hand survives.
                if (XV(t4ARow, DER.Z(13411)) != true)
                    t4ARow.M = HJ(L.RQ.UserCapitalGain, DER.Z(4771));

                if (RQ)
                    t4ARow.S = LU(t4ARow.M, 0.6667);
                else
                    t4ARow.S = t4ARow.M;

                // WK.ER is D clamped to the range 0..W: with D = 300 and W = 250 it becomes 250,
                // and with D = -40 it becomes 0. SBK later subtracts it from CK.RK.
                WK.ER = t4ARow.D;
                if (WK.ER > t4ARow.W) WK.ER = t4ARow.W;
                if (WK.ER < 0.0) WK.ER = 0.0;
            }
            else
            {
                t4ARow.C = 0;
                t4ARow.D = 0;
                t4ARow.O = 0;
                t4ARow.W = 0;
                t4ARow.M = 0;
                t4ARow.S = 0;
                WK.ER = 0.0;
            }
            KRK();
        }

        /// <summary>
        /// Totals the listed amounts of the first UserT4A row (index 0 passed to HJ) plus nine
        /// fields from every later row, stores one subtotal through TU, then adds back two amounts
        /// that have been adjusted against UserT1Line104 values.
        /// </summary>
        private double DBK()
        {
            double pl = HJ(L.RQ.UserT4A, DER.Z(13424), 0);
            pl = pl + HJ(L.RQ.UserT4A, DER.Z(5994), 0);
            pl = pl + HJ(L.RQ.UserT4A, DER.Z(13439), 0);
            pl = pl + HJ(L.RQ.UserT4A, DER.Z(13454), 0);
            pl = pl + HJ(L.RQ.UserT4A, DER.Z(13469), 0);
            pl = pl + HJ(L.RQ.UserT4A, DER.Z(13484), 0);
            pl = pl + HJ(L.RQ.UserT4A, DER.Z(1216), 0);
            pl = pl + HJ(L.RQ.UserT4A, DER.Z(13499), 0);
            pl = pl + HJ(L.RQ.UserT4A, DER.Z(13514), 0);

            double de = 0.0;
            DataTable t4ATable = L.RQ.UserT4A;
            if (t4ATable != null)
            {
                try
                {
                    // The loop starts at 1 because row 0's amounts were already added above
                    // through HJ. An exception ends the loop but keeps what de has collected so
                    // far.
                    for (int i = 1; i < t4ATable.Rows.Count; i++)
                    {
                        QCQ t4ARow = L.RQ.UserT4A.Rows[i] as QCQ;
                        if (t4ARow != null)
                        {
                            de = de + t4ARow.L;
                            de = de + t4ARow.WK;
                            de = de + t4ARow.GK;
                            de = de + t4ARow.MK;
                            de = de + t4ARow.EK;
                            de = de + t4ARow.AK;
                            de = de + t4ARow.HK;
                            de = de + t4ARow.IK;
                            de = de + t4ARow.TK;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            // These two totals are taken out here and put back below only after PU has combined
            // them with the matching UserT1Line104 values, so the TU record in between does not
            // include them.
            pl = pl - EU(L.RQ.UserT4A, DER.Z(13424));
            pl = pl - EU(L.RQ.UserT4A, DER.Z(13439));

            TU(DER.Z(4350), DER.Z(13529), pl + de);
            
            double po = EU(L.RQ.UserT4A, DER.Z(13424));
            po = PU(po, HJ(L.RQ.UserT1Line104, DER.Z(13542)));
            pl = pl + po;

            po = EU(L.RQ.UserT4A, DER.Z(13439));
            po = PU(po, HJ(L.RQ.UserT1Line104, DER.Z(13559)));
            pl = pl + po;

            return pl + de;
        }

        /// <summary>
        /// Builds a result from a UserT1Line130 entry, many UserT4A, T4 and T4ARCA totals,
        /// UserT4RIF totals gathered after YBK, and the L130Details sum. It records each subtotal
        /// through TU, and calls KRK at the end only when either of two UserT1Line130 values passes
        /// TJ.
        /// </summary>
        private double FBK()
        {
            double result = 0.0;
            double au3amt = 0.0;

            IQQ u11 = L.RQ.UserSchedule11.Rows[U] as IQQ;
            KCQ t1_130 = L.RQ.UserT1Line130.Rows[U] as KCQ;

            double lineTotal = EU(L.RQ.UserT4A, DER.Z(13574));
            // Fixed amount used as M whenever both UserSchedule11 fields S and O are zero.
            double automatic = 500.0;
            t1_130.W = lineTotal;
      
            // When either schedule field is set, A is kept only up to lineTotal (unless L.CQ is
            // set) and M and S come from PU. Otherwise M is 500 and A is cleared, again unless
            // L.CQ is set.
            if (u11.S != 0 || u11.O != 0)
            {
                t1_130.M = lineTotal;
                if (t1_130.A > lineTotal)
                {
                    if (!L.CQ)
                        t1_130.A = lineTotal;
                }
                t1_130.M = PU(lineTotal, t1_130.A);
                t1_130.S = PU(lineTotal, t1_130.M);
                result = t1_130.S;
            }
            else
            {
                t1_130.M = automatic;
                if (!L.CQ)
                    t1_130.A = 0.0;
                result = PU(lineTotal, automatic);
                t1_130.S = result;
            }

            // A zero lineTotal clears M even when the branch above set it to the fixed 500.
            if (lineTotal == 0.0)
                t1_130.M = 0.0;

            result = result + EU(L.RQ.UserT4A, DER.Z(4500));

            // These two totals count only when QBK returns false. EBK adds the same two only when
            // QBK returns true, so each amount lands in just one of the two results.
            if (!QBK())
            {
                result = result + EU(L.RQ.UserT4A, DER.Z(4000));
                result = result + EU(L.RQ.UserT4A, DER.Z(13589));
            }

            result = result + EU(L.RQ.UserT4A, DER.Z(5981));

            result = result + EU(L.RQ.UserT4A, DER.Z(13604));
            result = result + EU(L.RQ.UserT4A, DER.Z(13083));
            result = result + EU(L.RQ.UserT4A, DER.Z(4720));
            result = result + EU(L.RQ.UserT4A, DER.Z(5895));
            result = result + EU(L.RQ.UserT4A, DER.Z(13617));
            result = result + EU(L.RQ.UserT4A, DER.Z(13632));
            result = result + EU(L.RQ.UserT4A, DER.Z(13647));
            result = result + EU(L.RQ.UserT4A, DER.Z(13662));
            result = result + EU(L.RQ.UserT4A, DER.Z(13677));
            result = result + EU(L.RQ.UserT4A, DER.Z(13692));
            result = result + EU(L.RQ.UserT4A, DER.Z(13707));
            result = result + EU(L.RQ.UserT4A, DER.Z(13722));
            result = result + EU(L.RQ.UserT4A, DER.Z(12104));
            result = result + EU(L.RQ.UserT4A, DER.Z(13737));
            result = result + EU(L.RQ.UserT4A, DER.Z(7147));
            result = result + EU(L.RQ.T4, DER.Z(5939));
            result = result + EU(L.RQ.T4, DER.Z(13752));
            result = result + EU(L.RQ.T4ARCA, DER.Z(4422));
            result = result + EU(L.RQ.T4ARCA, DER.Z(3658));
            result = result + EU(L.RQ.T4ARCA, DER.Z(4500));
            result = result + EU(L.RQ.T4ARCA, DER.Z(3976));

            TU(DER.Z(13765), DER.Z(7186), result);

            au3amt = GJ(DER.Z(7173));
            double temp = GJ(DER.Z(5981));
            // The difference is floored at zero: 300 minus 450 adds 0 rather than -150.
            temp = temp - GJ(DER.Z(13792));
            if (temp < 0.0)
                temp = 0.0;
            au3amt = au3amt + temp;

            TU(DER.Z(13765), DER.Z(13529), au3amt);
            result = result + au3amt;

            // YBK must run before the UserT4RIF totals are read, because it refreshes AK.MZ and
            // AK.AZ from the same rows.
            YBK();
            au3amt = EU(L.RQ.UserT4RIF, DER.Z(4500));
            if (!QBK())
            {
                au3amt = au3amt + EU(L.RQ.UserT4RIF, DER.Z(3658));
                au3amt = au3amt + EU(L.RQ.UserT4RIF, DER.Z(3976));
            }
            au3amt = au3amt + EU(L.RQ.UserT4RIF, DER.Z(7173));

            TU(DER.Z(13765), DER.Z(7160), au3amt);
            result = result + au3amt;

            // b records whether either UserT1Line130 value passed TJ. It is used only after the
            // L130Details subtotal has been added.
            bool b = false;

            au3amt = HJ(L.RQ.UserT1Line130, DER.Z(13805));
            if (TJ(au3amt))
            {
                b = true;
            }
            else
            {
                au3amt = HJ(L.RQ.UserT1Line130, DER.Z(13816));
                b = TJ(au3amt);
            }
            
            au3amt = SU(L.RQ.L130Details);
            TU(DER.Z(13765), DER.Z(13827), au3amt);
            result = result + au3amt;

            if (b)
            {
                KRK();
            }

            return result;
        }

        /// <summary>
        /// Rebuilds AK.MZ from scratch: the six-field sum of each UserT4A row whose O passes TJ,
        /// plus W of each UserT4RIF row whose A passes TJ, with each part added only when it passes
        /// TJ itself. AK.AZ is then MZ plus the existing AK.EZ.
        /// </summary>
        private void YBK()
        {
            AK.MZ = 0;

            QCQ t4ARow;
            WCQ line102T4rifRow;

            foreach (DataRow dr in L.RQ.UserT4A.Rows)
            {
                t4ARow = (QCQ)dr;
                if (t4ARow != null)
                {
                    if (TJ(t4ARow.O))
                    {
                        double temp = t4ARow.R + t4ARow.N + t4ARow.L + t4ARow.D + t4ARow.CK + t4ARow.RK;
                        if (TJ(temp))
                        {
                            AK.MZ = AK.MZ + temp;
                        }
                    }
                }
            }
            foreach (DataRow dr in L.RQ.UserT4RIF.Rows)
            {
                line102T4rifRow = (WCQ)dr;
                if (line102T4rifRow != null)
                {
                    if (TJ(line102T4rifRow.A))
                    {
                        double temp = line102T4rifRow.W;
                        if (TJ(temp))
                        {
                            AK.MZ = AK.MZ + temp;
                        }
                    }
                }
            }
            AK.AZ = AK.MZ + AK.EZ;
        }

        /// <summary>
        /// Adds O from every UserT4A row where C passes TJ. For a resident, rows where W or DK
        /// passes TJ also count.
        /// </summary>
        private double OBK(bool resident)
        {
            double result = 0.0;

            foreach (DataRow dr in L.RQ.UserT4A.Rows)
            {
                QCQ t4ARow = (QCQ)dr;
                if (t4ARow != null)
                {
                    if (TJ(t4ARow.C) || (resident == true && (TJ(t4ARow.W) || TJ(t4ARow.DK))))
                    {
                        result = result + t4ARow.O;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Sums A over the UserT4RIF rows where C or D passes TJ. EBK reads it only for residents.
        /// </summary>
        private double WBK
        {
            get
            {
                double result = 0.0;

                foreach (DataRow dr in L.RQ.UserT4RIF.Rows)
                {
                    WCQ line102T4rifRow = (WCQ)dr;
                    if (line102T4rifRow != null)
                    {
                        if (TJ(line102T4rifRow.C)
                            || TJ(line102T4rifRow.D))
                        {
                            result = result + line102T4rifRow.A;
                        }
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Sums U over the UserT4RSP rows where C passes TJ. EBK adds it to XC when age is 65 or
        /// more.
        /// </summary>
        private double GBK
        {
            get
            {
                double result = 0.0;

                foreach (DataRow dr in L.RQ.UserT4RSP.Rows)
                {
                    GCQ line130T4rspRow = (GCQ)dr;
                    if (line130T4rspRow != null)
                    {
                        if (TJ(line130T4rspRow.C))
                        {
                            result = result + line130T4rspRow.U;
                        }
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Sums A over the T4ARCA rows where O passes TJ. EBK assigns it to KC.
        /// </summary>
        private double MBK
        {
            get
            {
                double result = 0.0;

                foreach (DataRow dr in L.RQ.T4ARCA.Rows)
                {
                    ABQ t4ArcaRow = (ABQ)dr;
                    if (t4ArcaRow != null)
                    {
                        if (TJ(t4ArcaRow.O))
                        {
                            result = result + t4ArcaRow.A;
                        }
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Builds a result from UserT4A, UserT4RIF and UserT1Line115 amounts and records subtotals
        /// through TU. At the same time it rebuilds XC and KC from zero; they change only when the
        /// T1032 flags make the return eligible.
        /// </summary>
        private double EBK()
        {
            double result = 0.0;
            double au3amt = 0.0;
            XC = 0.0;
            KC = 0.0;

            // Eligible means the first T1032 flag is set and the second is not.
            bool eligible = XV(L.RQ.T1032, DER.Z(4288)) && (!XV(L.RQ.T1032, DER.Z(4343)));
            bool bResident = QBK();

            result = result + EU(L.RQ.UserT4A, DER.Z(3658));
            result = result + EU(L.RQ.UserT4A, DER.Z(7302));
            result = result + EU(L.RQ.UserT4A, DER.Z(13840));
            if (bResident)
            {
                result = result + EU(L.RQ.UserT4A, DER.Z(4000));
                result = result + EU(L.RQ.UserT4A, DER.Z(13589));
            }

            TU(DER.Z(5412), DER.Z(7186), result);

            // OBK is added only when the UserT4A subtotal passes TJ, so rows are not counted when
            // that total is zero.
            if (eligible)
                if (TJ(result))
                    XC = XC + OBK(bResident);


            au3amt = GJ(DER.Z(13792));
            TU(DER.Z(5412), DER.Z(13827), au3amt);
            result = result + au3amt;

            double maxwage = 0.0;

            maxwage = AJ(DER.Z(13859));

            // Residents add the UserT4RIF amounts and maxwage to the result. Non-residents record
            // 0 and maxwage through TU, but maxwage is not added to the result.
            if (bResident)
            {

                au3amt = EU(L.RQ.UserT4RIF, DER.Z(3658));
                au3amt = au3amt + EU(L.RQ.UserT4RIF, DER.Z(3976));
                TU(DER.Z(5412), DER.Z(13529), au3amt);
                result = result + au3amt;

                if (eligible)
                    if (TJ(au3amt))
                        XC = XC + WBK;

                maxwage = maxwage + AJ(DER.Z(4513));

                result = result + maxwage;

                TU(DER.Z(5412), DER.Z(7160), maxwage);
            }
            else
            {
                TU(DER.Z(5412), DER.Z(13529), 0.0);
                TU(DER.Z(5412), DER.Z(7160), maxwage);
            }

            result = result + HJ(L.RQ.UserT1Line115, DER.Z(4377));
            result = result + HJ(L.RQ.UserT1Line115, DER.Z(13264));
            result = result + HJ(L.RQ.UserT1Line115, DER.Z(13876));
            result = result + HJ(L.RQ.UserT1Line115, DER.Z(5439));


            // XC is written out through TU only when eligible. KC takes MBK only at age 65 or
            // more; otherwise it stays at the 0 set at the top.
            if (eligible)
            {
                if (OJ() >= 65)
                {
                    XC = XC + GBK;
                    KC = MBK;
                }
                TU(DER.Z(4277), DER.Z(13889), XC);
            }

            return result;
        }

        /// <summary>
        /// Sums DBK, the L104Details total, a UserT4PS total and an AJ amount, storing each of the
        /// last three on row 0 of UserT1Line104. It then adds that row's W and M exactly as they
        /// already stand.
        /// </summary>
        private double ABK()
        {
            VQQ line104Row = L.RQ.UserT1Line104.Rows[0] as VQQ;
            double result = 0.0;
            double au3amt = 0.0;
            result = result + DBK();

            au3amt = SU(L.RQ.L104Details);
            line104Row.O = au3amt;
            result = result + au3amt;
            au3amt = EU(L.RQ.UserT4PS, DER.Z(10727));
            line104Row.R = au3amt;
            result = result + au3amt;

            au3amt = AJ(DER.Z(13904));
            line104Row.D = au3amt;
            result = result + au3amt;

            result = result + line104Row.W;

            result = result + line104Row.M;

            return result;
        }

        /// <summary>
        /// Does nothing while XR is set; otherwise runs the full calculation including the
        /// follow-up steps.
        /// </summary>
        private void GT()
        {
            if (XR)
            {
                return;
            }

            GT(true);
        }

        /// <summary>
        /// Fills the UserIncome row at index U field by field and sums them into FZ. KBK runs when
        /// UJ rejects the old FZ against the new sum. With recalculate set, it then runs SRK, the
        /// BBK passes and the AK totals.
        /// </summary>
        protected virtual void GT(bool recalculate)
        {
            GQQ uincomeRow = L.RQ.UserIncome.Rows[U] as GQQ;

            // With no income row at index U nothing is computed, not even OCK.
            if (uincomeRow == null)
            {
                return;
            }

            OCK();

            uincomeRow.Q = EU(L.RQ.T4, DER.Z(4422)) + HJ(L.RQ.T1212, DER.Z(3499)) - EU(L.RQ.UserT1Line104, DER.Z(13876));
            if (XK.OZ > 0 || XK.GZ > 0)
                uincomeRow.Q = uincomeRow.Q + EU(L.RQ.T4, DER.Z(13921));

            // D, A and HK are not simple lookups: ABK, EBK and FBK each also write worksheet rows,
            // XC/KC and AK values as they compute them.
            uincomeRow.C = EU(L.RQ.T4, DER.Z(5895));

            uincomeRow.D = ABK();

            // O is taken only at age 65 or more and RZ only at age 60 or more; below those ages
            // they are zeroed, so old values never carry over.
            if (OJ() >= 65)
            {
                uincomeRow.O = EU(L.RQ.UserT4AOAS, DER.Z(4500));
            }
            else
            {
                uincomeRow.O = 0.0;
            }
            if (OJ() >= 60)
            {
                uincomeRow.RZ = EU(L.RQ.UserT4AOAS, DER.Z(4087));
            }
            else
            {
                uincomeRow.RZ = 0.0;
            }

            uincomeRow.W = EU(L.RQ.UserT4AP, DER.Z(3976));
            uincomeRow.A = EBK();
            uincomeRow.YZ = EU(L.RQ.UserT4AP, DER.Z(3658));

            uincomeRow.L = PU(EU(L.RQ.UserT4E, DER.Z(4422)), EU(L.RQ.UserT4E, DER.Z(4500)));
            ZQK();

            uincomeRow.U = HJ(L.RQ.UserSchedule4, DER.Z(13934));
            uincomeRow.KK = HJ(L.RQ.UserSchedule4, DER.Z(13949));
            uincomeRow.ZK = EU(L.RQ.T5013, DER.Z(7173));
            uincomeRow.BK = EU(L.RQ.UserT4A, DER.Z(4771));

            MQK();

            uincomeRow.YK = EU(L.RQ.UserT4RSP, DER.Z(3658));
            uincomeRow.YK = uincomeRow.YK + EU(L.RQ.UserT4RSP, DER.Z(4500));
            uincomeRow.YK = uincomeRow.YK + EU(L.RQ.UserT4RSP, DER.Z(7147));
            uincomeRow.YK = uincomeRow.YK + EU(L.RQ.UserT4RSP, DER.Z(3610));
            uincomeRow.YK = uincomeRow.YK + EU(L.RQ.UserT4RSP, DER.Z(3976));
            uincomeRow.YK = uincomeRow.YK + EU(L.RQ.UserT4RSP, DER.Z(7173));
            uincomeRow.YK = uincomeRow.YK + EU(L.RQ.UserT4RSP, DER.Z(5981));

            // FK uses the WK, GK and MK already on the row; only YK is rebuilt here.
            uincomeRow.FK = uincomeRow.YK + uincomeRow.WK + uincomeRow.GK + uincomeRow.MK;

            uincomeRow.HK = FBK();
            uincomeRow.QZ = 0.0;
            ZC = 0.0;
            System.Data.DataTable t = L.RQ.UserT5007;

            if (t != null)
            {
                // Rows with a null column are skipped. Rows marked by the XV flag go to ZC instead
                // of QZ. An exception on one row is ignored and the loop moves on.
                for (int i = 0; i < t.Rows.Count; i++)
                {
                    DataRow row = t.Rows[i];
                    try
                    {
                        if (!row.IsNull(t.Columns[DER.Z(5166)]))
                        {
                            if (!XV(row, DER.Z(13964)))
                            {
                                uincomeRow.QZ = uincomeRow.QZ + (double)(row[DER.Z(5166)]);
                            }
                            else
                            {
                                ZC = ZC + (double)(row[DER.Z(5166)]);
                            }
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            DC = V.YZ;
            double t5007box50Amt = EU(L.RQ.UserT5007, DER.Z(4037));

            // When L.UZ is set, CZ is chosen using both this row's T5007 amount and the one read
            // through KZK.
            if (!L.UZ)
            {
                uincomeRow.CZ = t5007box50Amt;
            }
            else
            {
                double t5007box50AmtKZK = KZK.DR(KZK.RQ.UserT5007, DER.Z(4037));

                if ((TJ(t5007box50Amt)) || (TJ(t5007box50AmtKZK)))
                {
                    double totalIncome = PU(KZK.SC(KZK.RQ.UserNetIncome, DER.Z(5636)), KZK.SC(KZK.RQ.UserNetIncome, DER.Z(5651))) + KZK.SC(KZK.RQ.UserIncome, DER.Z(5687));
                    // individualIncome uses the CZ still on the row from the previous pass,
                    // because CZ is assigned only below.
                    double individualIncome = PU(V.U, V.FZ) + uincomeRow.CZ;
                    double indivMax = V.YZ - individualIncome;
                    double jointMax = QK.BZ - totalIncome;

                    // The larger remaining room decides the result: if indivMax is larger, CZ
                    // takes both T5007 amounts; if jointMax is larger, CZ is 0; if they are equal,
                    // CZ takes only this row's amount.
                    if (indivMax > jointMax)
                    {
                        uincomeRow.CZ = t5007box50Amt + t5007box50AmtKZK;
                    }
                    else if (indivMax < jointMax)
                    {
                        uincomeRow.CZ = 0.0;
                    }
                    else
                    {
                        uincomeRow.CZ = t5007box50Amt;
                    }
                }
                else
                {
                    uincomeRow.CZ = 0.0;
                }
            }

            EMR sc11 = L.HR(DER.Z(1252), 0) as EMR;

            // RBK runs only when L.HR returns an EMR, after ZI(true) has been called on it.
            if (sc11 != null)
            {
                sc11.ZI(true);
                RBK();
            }

            uincomeRow.S = EU(L.RQ.RC62, DER.Z(5166));

            if (TJ(uincomeRow.S))
            {
                if (TJ(QK.QZ))
                {
                    // L.HQ is forced to true only around this step and then restored, so its
                    // earlier state survives. S is set to 0 when UJ rejects it against 0.
                    L.ER(DPC.B, YPC.HF);
                    bool wasSaving = L.HQ;
                    L.HQ = true;
                    if (!UJ(uincomeRow.S, 0))
                    {
                        uincomeRow.S = 0;
                    }

                    TU(DER.Z(13975), DER.Z(5166), 0.0);
                    L.HQ = wasSaving;
                }
            }

            // With L.UZ set, S and the V and CK values are written into KZK's UserInfo table.
            if (L.UZ)
            {
                KZK.JQ(KZK.RQ.UserInfo, DER.Z(13984), uincomeRow.S);
                KZK.JQ(KZK.RQ.UserInfo, DER.Z(14005), V.L);
                KZK.JQ(KZK.RQ.UserInfo, DER.Z(14026), V.QZ);
                KZK.JQ(KZK.RQ.UserInfo, DER.Z(14049), CK.BK);
            }

            uincomeRow.N = PU(uincomeRow.S, uincomeRow.V);

            // grp3amt is both added into income and kept on the row as DZ.
            double grp3amt = 0.0;
            grp3amt = grp3amt + uincomeRow.QZ;
            grp3amt = grp3amt + uincomeRow.CZ;
            grp3amt = grp3amt + uincomeRow.RZ;
            if (XV(DER.Z(4277), DER.Z(4288)))
            {
                MCK();
            }

            double income = 0.0;
            income = income + uincomeRow.Q;
            income = income + uincomeRow.D;
            income = income + uincomeRow.O;
            income = income + uincomeRow.W;
            income = income + uincomeRow.A;
            income = income + uincomeRow.M;
            income = income + uincomeRow.N;
            income = income + uincomeRow.L;
            income = income + uincomeRow.U;
            income = income + uincomeRow.KK;
            income = income + uincomeRow.ZK;
            income = income + uincomeRow.BK;
            income = income + uincomeRow.QK;
            income = income + uincomeRow.RK;
            income = income + uincomeRow.DK;
            income = income + uincomeRow.FK;
            income = income + uincomeRow.HK;
            income = income + uincomeRow.EK;
            income = income + uincomeRow.TK;
            income = income + uincomeRow.NK;
            income = income + uincomeRow.UK;
            income = income + uincomeRow.KZ;
            income = income + grp3amt;

            uincomeRow.DZ = grp3amt;

            // The comparison must use the old FZ, so it runs before FZ is overwritten.
            if (!UJ(uincomeRow.FZ, income))
            {
                KBK();
            }

            uincomeRow.FZ = income;

            // A call with false stops after storing the income total and skips the follow-up
            // steps.
            if (recalculate == false)
            {
                return;
            }


            SRK();

            double ht = V.HK;

            if (L.RQ.DependExp.Rows.Count > 0)
            {
                BBK(true);
            }

            // BBK(false) runs a second time only when V.HK differs from its value before the first
            // pass.
            BBK(false);

            if (!UJ(ht, V.HK))
            {
                BBK(false);
            }


            // The (int) casts drop the fraction: 123.75 becomes 123.
            double taxUtilityAmt = (int)EU(L.RQ.T4, DER.Z(14072));
            double T4AdvanceOnPartIII = (int)EU(L.RQ.T4, DER.Z(1073));

            // When the T4 total passes TJ, it is rebuilt from only those rows of the L.YQ table
            // whose column matches the DER value. Each matching index i picks the same-numbered T4
            // row, and rows that throw are skipped.
            if (TJ(T4AdvanceOnPartIII))
            {
                T4AdvanceOnPartIII = 0.0;
                System.Data.DataTable tDV = L.YQ(DER.Z(1068));
                for (int i = 0; tDV != null && i < tDV.Rows.Count; i++)
                {
                    try
                    {
                        if (!tDV.Rows[i].IsNull(tDV.Columns[DER.Z(4685)]))
                        {
                            if (tDV.Rows[i][DER.Z(4685)].ToString().Equals(DER.Z(4050)))
                            {
                                T4AdvanceOnPartIII = T4AdvanceOnPartIII + HJ(L.RQ.T4, DER.Z(1073), i);
                            }
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
            }

            if (TJ(taxUtilityAmt) || TJ(T4AdvanceOnPartIII))
            {
                AK.SZ = taxUtilityAmt;

                // PZ receives taxUtilityAmt only when CK.FZ passes TJ and differs from CK.Q. The
                // T4 amount is added in every case.
                if (TJ(CK.FZ))
                {
                    if (CK.FZ != CK.Q)
                    {
                        AK.PZ = taxUtilityAmt;
                    }
                    else
                    {
                        AK.PZ = 0.0;
                    }
                }
                else
                {
                    AK.PZ = 0.0;
                }

                AK.PZ = AK.PZ + T4AdvanceOnPartIII;
            }
            else
            {
                AK.SZ = 0.0;
                AK.PZ = 0.0;
            }


            if (NJ(AK.IZ)) AK.IZ = HJ(L.RQ.RC383, DER.Z(4846));

            AK.HZ = AK.SZ + AK.IZ;
            AK.TZ = AK.PZ + AK.NZ;

            // TZ is floored at zero.
            if (AK.TZ<0.0)
            AK.TZ = 0.0;
        }

        /// <summary>
        /// Sets u1L130Row.KB to one amount per qualifying dependant, scaled by province_y. Each
        /// dependant's steps are also written to the row, so those fields end up holding the last
        /// qualifying dependant's values.
        /// </summary>
        private void HBK(WQQ u1L130Row)
        {
            DataRow drt778 = L.RQ.UserT778.Rows[U];

            double credit_percent = 1.0;

            double province_y = 1.0;

            // Only one of the two factors moves away from 1.0: province_y when L.TZ is set,
            // otherwise credit_percent.
            if (L.TZ)
            {
                province_y = SZK;
            }
            else
            {
                credit_percent = IZK;
            }

            u1L130Row.KB = 0.0;

            u1L130Row.TZ = LU(JB, TZK ? credit_percent : 1.0);

            KVB dr1;

            foreach (DataRow dr in L.RQ.Dependant.Rows)
            {
                if ((dr1 = (dr as KVB)) != null)
                {
                    if (!dr1.AZ())
                    {
                        if ((!dr1.MZ()) && (!dr1.VZ()))
                        {
                            if ((dr1.S.Equals(DER.Z(369))) && (!dr1.KB()))
                            {
                                if (dr1.N.Equals(DER.Z(390)))
                                {
                                    double deductionvalue = dr1.TK;
                                    if (!dr1.WZ())
                                    {
                                        // The first four characters of C are read as the birth
                                        // year, and only when C is longer than four characters. If
                                        // RMR.Z minus that year is 18 or more, the deduction is 0.
                                        if (dr1.C.Length > 4)
                                        {
                                            int dependantBirthYear = System.Convert.ToInt32(dr1.C.Substring(0, 4));
                                            if ((RMR.Z - dependantBirthYear) >= 18)
                                            {
                                                deductionvalue = 0;
                                            }
                                        }
                                    }

                                    double amt1 = u1L130Row.TZ;
                                    double amt3 = dr1.NK;
                                    double amt4 = dr1.UK;
                                    // amt8 is the smaller of amt5 and the floored amt5 + amt3 -
                                    // amt4. With TZ 1000, deduction 200, amt3 50 and amt4 400:
                                    // amt5 = 1200, amt6 = 1250, amt7 = 850, amt8 = 850.
                                    double amt5 = amt1 + deductionvalue;
                                    double amt6 = amt5 + amt3;
                                    double tempagi = amt6 - amt4;
                                    double amt7 = tempagi > 0.0 ? tempagi : 0.0;
                                    double amt8 = (amt5 < amt7) ? amt5 : amt7;

                                    u1L130Row.KB = u1L130Row.KB + LU(amt8, province_y);

                                    u1L130Row.PZ = deductionvalue;
                                    u1L130Row.NZ = amt5;
                                    u1L130Row.LZ = amt3;
                                    u1L130Row.JZ = amt6;
                                    u1L130Row.UZ = amt4;
                                    u1L130Row.VZ = amt7;
                                    u1L130Row.XB = amt8;
                                }
                            }
                        }

                    }


                }
            }
        }

        /// <summary>
        /// Halves the sum of the two positive Schedule3 values and caps it at CK.RK minus WK.ER, so
        /// RBK must have set both first. Values 100 and -20 give 50; with a room of 30 it returns
        /// 30.
        /// </summary>
        protected double SBK
        {
            get
            {
                double pl = 0.0;
                double pc = HJ(L.RQ.UserSchedule3, DER.Z(14085));
                if (pc > 0.0)
                {
                    pl = pl + pc;
                }

                pc = HJ(L.RQ.UserSchedule3, DER.Z(14100));
                if (pc > 0.0)
                {
                    pl = pl + pc;
                }
 
                pl = pl * 0.5;

                double rm = CK.RK - WK.ER;

                if ((NJ(rm)) || (pl < 0.0))
                {
                    return 0.0;
                }
                else if (rm < pl)
                {
                    return rm;
                }

                return pl;
            }
        }

        /// <summary>
        /// At age 65 or more, computes the same halved Schedule3 amount as SBK but caps it at CK.RK
        /// alone, then fills the worksheet through TBK. Below 65 it zeroes the five result fields.
        /// </summary>
        private void IBK()
        {
            WQQ t1w12Row = L.RQ.UserFedWorkSheet.Rows[U] as WQQ;
            if (OJ() >= 65)
            {
                double pl = 0.0;
                double pc = HJ(L.RQ.UserSchedule3, DER.Z(14085));
                if (pc > 0.0)
                {
                    pl = pl + pc;
                }

                pc = HJ(L.RQ.UserSchedule3, DER.Z(14100));
                if (pc > 0.0)
                {
                    pl = pl + pc;
                }
 
                pl = pl * 0.5;

                double rm = CK.RK;

                if ((NJ(rm)) || (pl < 0.0))
                {
                    pl = 0.0;
                }

                // This cap still applies after pl has been zeroed, so a negative rm can make pl
                // negative.
                if (rm < pl)
                {
                    pl = rm;
                }

                double creditValue = 1.0;
                double creditValue2 = 1.0;

                // When L.TZ is set, IK and PK are copied unscaled and TBK scales the result with
                // SZK. Otherwise IK and PK are scaled with IZK, when TZK is set, before TBK, and
                // gc stays 1.0.
                if (L.TZ)
                {
                    creditValue2 = SZK;

                    t1w12Row.IK = DB;
                    t1w12Row.PK = FB;
                }
                else
                {
                    creditValue = IZK;

                    t1w12Row.IK = LU(DB, TZK ? creditValue : 1.0);
                    t1w12Row.PK = LU(FB, TZK ? creditValue : 1.0);
                }

                TBK(t1w12Row, pl, creditValue2);

                t1w12Row.VK = t1w12Row.UK;
            }
            else
            {
                t1w12Row.TK = t1w12Row.NK = t1w12Row.JK = t1w12Row.UK = t1w12Row.VK = 0.0;
            }
        }

        /// <summary>
        /// Fills TK, NK, JK and UK in order, each from the one before it. JK is 15 percent of NK,
        /// so NK = 2000 gives JK = 300. The IK and PK fields must be set before the call.
        /// </summary>
        private void TBK(WQQ u1w12Row, double da, double gc)
        {
            u1w12Row.TK = PU(V.YZ + QK.AK, da);
            u1w12Row.NK = PU(u1w12Row.TK, u1w12Row.PK);
            u1w12Row.JK = u1w12Row.NK * 0.15;
            u1w12Row.UK = PU(u1w12Row.IK, u1w12Row.JK);
            u1w12Row.UK = LU(u1w12Row.UK, gc);
        }

        /// <summary>
        /// Fills XZ, KZ, DZ, CZ, RZ and FZ of the worksheet row. FZ is RZ plus DZ, and DZ comes
        /// from a table row or from UserT4RSP depending on age.
        /// </summary>
        private void PBK()
        {
            WQQ u1w12Row = L.RQ.UserFedWorkSheet.Rows[U] as WQQ;

            string eq = L.YQ(DER.Z(14115)).Rows[0][DER.Z(14134)].ToString();
            u1w12Row.XZ = HJ(L.RQ.UserIncome, DER.Z(14151));
            // KZ weighs its three parts as 0.15, 0.5 and 1: with 1000, 200 and 50 it is 150 + 100
            // + 50 = 300.
            u1w12Row.KZ = HJ(L.RQ.UserT1Line115, DER.Z(4377)) * 0.15 + HJ(L.RQ.UserT1Line115, DER.Z(13264)) * 0.5 + HJ(L.RQ.UserTaxableIncome, DER.Z(5487));

            u1w12Row.DZ = 0.0;
            try
            {
                if (OJ() < 65)
                {
                    try
                    {
                        string jp = "";
                        // Row 0 is used when eq matches the DER value; otherwise row 1 is used,
                        // but only if that row exists. An empty or unparsable text leaves DZ at 0.
                        if (eq.Equals(DER.Z(3044)))
                        {
                            jp = L.YQ(DER.Z(14115)).Rows[0][DER.Z(3658)].ToString();
                        }
                        else if (L.YQ(DER.Z(14115)).Rows.Count > 1)
                        {
                            jp = L.YQ(DER.Z(14115)).Rows[1][DER.Z(3658)].ToString();
                        }

                        if (jp.Length > 0)
                            u1w12Row.DZ = System.Convert.ToDouble(jp);
                    }
                    catch (Exception)
                    {
                        u1w12Row.DZ = 0.0;
                    }
                }
                else
                {
                    u1w12Row.DZ = EU(L.RQ.UserT4RSP, DER.Z(3658));
                }

                u1w12Row.CZ = u1w12Row.KZ + u1w12Row.BZ + u1w12Row.QZ;

                u1w12Row.RZ = PU(u1w12Row.XZ, u1w12Row.CZ);

                u1w12Row.FZ = u1w12Row.RZ + u1w12Row.DZ;
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Fills WZ, MZ, EZ and AZ when IF() is false and YZ matches the DER value, scaling AZ with
        /// SZK. In every other case all four fields are zeroed.
        /// </summary>
        private void NBK()
        {
            WQQ u1w12Row = L.RQ.UserFedWorkSheet.Rows[U] as WQQ;
            try
            {
                if (!u1w12Row.IF())
                {
                    if (u1w12Row.YZ.Equals(DER.Z(3044)))
                    {
                        // Under 18: MZ = max(0, WZ - GZ), EZ = max(0, OZ - MZ), AZ = min(EZ + TB,
                        // PB). With WZ 5000, GZ 3000, OZ 2500, TB 1000 and PB 1200, this gives MZ
                        // 2000, EZ 500 and AZ 1200.
                        if (OJ() < 18)
                        {
                            double pl = u1w12Row.WZ - u1w12Row.GZ;
                            u1w12Row.MZ = pl > 0.0 ? pl : 0.0;
                            pl = u1w12Row.OZ - u1w12Row.MZ;
                            u1w12Row.EZ = pl > 0.0 ? pl : 0.0;
                            pl = u1w12Row.EZ + TB;
                            u1w12Row.AZ = pl > PB ? PB : pl;
                        }
                        else
                        {
                            u1w12Row.WZ = u1w12Row.MZ = u1w12Row.EZ=0.0;
                            u1w12Row.AZ = TB;
                        }
                        u1w12Row.AZ = LU(u1w12Row.AZ, SZK);
                        // The return keeps the zeroing below from overwriting the values just set.
                        return;
                    }
                }

                    u1w12Row.WZ = u1w12Row.MZ = u1w12Row.EZ=u1w12Row.AZ= 0.0;
                
            }
            catch (Exception)
            {

            }
        }

        #endregion
    }
}
