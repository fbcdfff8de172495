/*
 * Fills several worksheet rows of the current return, partly from other tables and partly from the
 * row's own earlier fields. It then pushes chosen results into shared fields such as V.W, CK.M,
 * XK.VZ, KK.Q, LT, ZK.R and various AK members. MCK, ECK, ACK and PCK each fetch row U of one
 * table from L.RQ and return early when that row is missing. Each then computes the row's later
 * fields from its earlier ones in a fixed order. SCK and NCK return month counts and amounts
 * through out parameters, using OJ's age and the T4AP, T4 and C_ONTAXCredits data; ICK and TCK
 * answer yes-or-no questions from the same tables, and LCK truncates a value to five decimal
 * places.
 */
namespace A
{
   using System;
   using System.Data;
   using ZenleRex.TaxEngine2014;
   using ZenleRex.TaxEngine2014.TaxDataRep;

   public abstract partial class YSB : FSB
   {
      /// <summary>
      /// Fills row U of T1032 and sends its results to V.W, CK.M and XK.VZ. It returns untouched
      /// when the row is missing or EC is set. When the worksheet test below fails, it clears the
      /// row, sets the IsTN flag to true and returns.
      /// </summary>
      protected void MCK()
      {
         UKQ tb1032 = L.RQ.T1032.Rows[U] as UKQ;
         if (tb1032 == null || EC) return;

         bool lb;
         // On a row not yet initiated, QK is forced to 12 while L.HQ is set to true, and L.HQ is
         // then restored to its earlier value.
         if (!XV(tb1032, "IsInitiated")) { lb = L.HQ; L.HQ = true; if (tb1032.QK != 12) tb1032.QK = 12; L.HQ = lb; }

         bool IsWorkSheetEditable = L.UZ;
         // The local IsTN is true exactly when XV reports the row's IsTN flag as false. Later `if
         // (!XV(tb1032, "IsTN"))` tests therefore take the same branch as `if (IsTN)`, unless the
         // flag changes in between.
         bool IsTN = !XV(tb1032, "IsTN");
         // The worksheet is kept only when IsMaximumAmountWorksheet is set and QK.IK is CT or TN,
         // or is AZ with AK's UserPA value equal to z. Every other case takes the reset branch.
         if (!XV(tb1032, "IsMaximumAmountWorksheet") || (!QK.IK.Equals("CT") && !QK.IK.Equals("TN") && (!QK.IK.Equals("AZ") || !SJ(AK, "UserPA").Equals("z"))))
         {
            tb1032.N = 0;
            tb1032.GK = 0; tb1032.MK = 0; tb1032.EK = 0; tb1032.AK = 0; tb1032.IK = 0;
            tb1032.NK = 0; tb1032.UK = 0; tb1032.QZ = 0.0;
            tb1032.CK = 0;
            tb1032.VK = 0.0;
            tb1032.B = tb1032.Q = tb1032.C = tb1032.R = "";
            tb1032.D = tb1032.O = 0;
            V.W = 0;
            CK.M = 0;
            // After the reset, XK.VZ takes FK.FZ capped at GZ, and the IsTN flag is stored as true
            // through L.JQ.
            XK.VZ = FK.FZ;
            if (XK.VZ > GZ) XK.VZ = GZ;
            L.JQ("T1032", "IsTN", "true");
            return;
         }

         // CK is clamped to the range 0 to QK. With QK at 12, a CK of 15 becomes 12 and a CK of -2
         // becomes 0.
         if (tb1032.CK > tb1032.QK) tb1032.CK = tb1032.QK;
         if (tb1032.CK < 0) tb1032.CK = 0;

         // The two branches mirror each other. When IsTN is true, QK's B, Q and Z go to the row's
         // B, Q and D, and QK's UK, VK and JK go to C, R and O. Otherwise the slots are swapped.
         if (IsTN)
         {
            tb1032.B = QK.B;
            tb1032.Q = QK.Q;
            tb1032.D = QK.Z;
            tb1032.C = "";
            if (!QK.ER()) tb1032.C = QK.UK;
            if (!QK.HR()) tb1032.R = QK.VK;
            tb1032.O = QK.JK;
         }
         else
         {
            tb1032.C = QK.YB() ? "" : QK.B;
            tb1032.R = QK.WB() ? "" : QK.Q;
            tb1032.O = QK.Z;
            tb1032.B = "";
            if (!QK.ER()) tb1032.B = QK.UK;
            if (!QK.HR()) tb1032.Q = QK.VK;
            tb1032.D = QK.JK;
         }

         // With IsTN true, N is the TotalDeductions of UserFedWorkSheet. DK takes the T4ARCA
         // pension field only when OJ() is 65 or more, and is 0 otherwise.
         if (!XV(tb1032, "IsTN"))
         {
            PBK();
            tb1032.N = HJ(L.RQ.UserFedWorkSheet, "TotalDeductions");
            if (OJ() >= 65)
            {
               tb1032.DK = L.DR(L.RQ.T4ARCA, "T4ARCB_pnsn_435");
            }
            else
            {
               tb1032.DK = 0;
            }
         }
         else
         {
            // With IsTN false, the figures are re-read through L.XB only on an editable worksheet,
            // and the age test there uses WJ() rather than OJ(). When the worksheet is not
            // editable, only DK changes: it is set to 0 below 65, and the stored figures stay as
            // they are.
            if (IsWorkSheetEditable)
            {
               RMR rm = L.XB; int zz = WJ();
               tb1032.N = rm.SC(rm.RQ.UserFedWorkSheet, "TotalDeductions");
               tb1032.L = rm.DR(rm.RQ.UserT4RIF, "P_FP") + rm.DR(rm.RQ.UserT4RIF, "MaidInCanada");
               tb1032.U = rm.DR(rm.RQ.UserT4RSP, "P_FP");
               tb1032.V = tb1032.XK = tb1032.KK = 0;
               // V, XK and KK start at zero and get the T4A and z_ZPLA amounts only when WJ() is
               // 65 or more. The k_838 and HPESA_Refundable amounts are added at every age.
               if (zz >= 65)
               {
                  tb1032.V = rm.DR(rm.RQ.UserT4A, "EmploymentIncome");
                  tb1032.XK = rm.DR(rm.RQ.UserT4A, "Z_PNS");
                  tb1032.KK = rm.WR("z_ZPLA");
               }
               tb1032.V += rm.DR(rm.RQ.UserT4A, "k_838");
               tb1032.KK += rm.DR(rm.RQ.T5, "HPESA_Refundable");
               tb1032.XZ = rm.SC(rm.RQ.T1032, "AgiX");
               tb1032.KZ = rm.SC(rm.RQ.T1032, "Income");
               tb1032.BZ = rm.SC(rm.RQ.T1032, "SituationBType");
               if (WJ() >= 65) tb1032.DK = rm.DR(rm.RQ.T4ARCA, "T4ARCB_pnsn_435"); else tb1032.DK = 0;
            }
            else if (WJ() < 65) tb1032.DK = 0;
         }

         // AllowAmount is fixed. FK comes from it and N through PU, and YK starts as DK and is
         // then held at FK.
         double AllowAmount = 96950;

         tb1032.FK = PU(AllowAmount, tb1032.N);

         tb1032.YK = tb1032.DK;

         // When DK exceeds FK, YK drops to FK, and with IsTN true XZ becomes XC plus KC scaled by
         // YK / DK. With DK 100 and FK 40 the factor is 0.4, so XZ = XC + 0.4 × KC. When DK does
         // not exceed FK, XZ is XC + KC in full. The DK > 0 test keeps the division away from
         // zero.
         if (tb1032.YK > tb1032.FK)
         {
            tb1032.YK = tb1032.FK;
            if (IsTN && tb1032.DK > 0)
            {
               double factor = tb1032.YK / tb1032.DK;
               tb1032.XZ = XC + (KC * factor);
            }
         }
         else if (IsTN) tb1032.XZ = XC + KC;

         // WK is N plus the capped YK. VK comes from XZ and KZ through PU, with BZ added.
         tb1032.WK = tb1032.N + tb1032.YK;

         tb1032.VK = PU(tb1032.XZ, tb1032.KZ) + tb1032.BZ;

         // The float cast gives a fractional quotient, so CK 6 over QK 12 is 0.5. MK takes WK when
         // CK is 0 and GK otherwise, so the CK / QK fraction applies only when CK is nonzero.
         tb1032.GK = LU(tb1032.WK, (float)tb1032.CK / tb1032.QK);

         if (tb1032.CK == 0) tb1032.MK = tb1032.WK;
         else tb1032.MK = tb1032.GK;

         tb1032.EK = LU(tb1032.MK, .5);

         // howmuch1 is YK divided by WK, left at 0 unless both are positive, which also avoids
         // dividing by zero. For YK 3000 and WK 12000 it is 0.25.
         double howmuch1 = 0.0;
         if (tb1032.YK > 0 && tb1032.WK > 0) howmuch1 = tb1032.YK / tb1032.WK;
         // Unless L.CQ is set, AK is held to EK. Without IsAmountEntered, AK becomes EK; with it,
         // an entered AK above EK is cut to EK. The exception is an editable worksheet whose IsTN
         // flag is set. There AK is checked against the SituationAType value kept through KZK,
         // which the end of this method writes, and AK is cut only when UJ returns false.
         if (!L.CQ)
         {
            if (XV(tb1032, "IsAmountEntered"))
            {
               if (IsWorkSheetEditable && tb1032.AK > tb1032.EK && XV(tb1032, "IsTN"))
               {
                  double keptAmount = KZK.SC(KZK.RQ.T1032, "SituationAType");
                  if (!UJ(keptAmount, tb1032.AK)) tb1032.AK = tb1032.EK;
               }
               else if (tb1032.AK > tb1032.EK) tb1032.AK = tb1032.EK;
            }
            else tb1032.AK = tb1032.EK;
         }
         tb1032.TK = PU(tb1032.AK, LU(tb1032.AK, howmuch1));

         // AK goes to exactly one of V.W and CK.M, chosen by the IsTN flag, and the other is
         // zeroed so the amount never lands in both.
         if (!XV(tb1032, "IsTN"))
         {
            V.W = tb1032.AK;
            CK.M = 0;
         }
         else
         {
            CK.M = tb1032.AK;
            V.W = 0;
         }

         // With the flag clear, IK comes from WK and TK, is copied to XK.VZ capped at GZ, and UK,
         // PK and NK are zeroed. With the flag set, IK is zeroed and UK = PK + NK feeds XK.VZ
         // instead, under the same GZ cap.
         if (!XV(tb1032, "IsTN"))
         {
            tb1032.IK = PU(tb1032.WK, tb1032.TK);
            XK.VZ = tb1032.IK;
            if (XK.VZ > GZ) XK.VZ = GZ;

            tb1032.UK = 0;
            tb1032.PK = 0;
            tb1032.NK = 0;
         }
         else
         {
            tb1032.IK = 0;
            // PK is 0 when NJ holds for both CK.A and CK.FK, and FK.FZ otherwise.
            if (NJ(CK.A) && NJ(CK.FK)) tb1032.PK = 0;
            else tb1032.PK = FK.FZ;
            // NK is worked out separately only when PK is under 2000, OJ() is under 65 and WJ() is
            // 65 or more. In every other case NK equals TK.
            if (tb1032.PK < 2000 && OJ() < 65 && WJ() >= 65)
            {
               // omi sums the L, U, V, XK, KK and ZK amounts and is then combined with N through
               // PU. Above 4000, NK is simply TK.
               double omi = tb1032.L + tb1032.U + tb1032.V + tb1032.XK + tb1032.KK + tb1032.ZK;
               omi = PU(tb1032.N, omi);
               if (omi > 4000) tb1032.NK = tb1032.TK;
               else
               {
                  // Otherwise, DK capped at FK is added to omi. The total goes through LU with
                  // 0.50, preceded by the CK / QK fraction when CK is nonzero. LU of AK with
                  // howmuch1 is then subtracted, and NK is clamped between 0 and TK.
                  double keepFederalYList = tb1032.DK;
                  if (keepFederalYList > tb1032.FK) keepFederalYList = tb1032.FK;
                  double TargetServiceIncome = omi + keepFederalYList;
                  if (tb1032.CK == 0) tb1032.NK = LU(TargetServiceIncome, 0.50);
                  else tb1032.NK = LU(LU(TargetServiceIncome, (float)tb1032.CK / tb1032.QK), 0.50);
                  tb1032.NK -= LU(tb1032.AK, howmuch1);
                  if (tb1032.NK < 0) tb1032.NK = 0;
                  if (tb1032.NK > tb1032.TK) tb1032.NK = tb1032.TK;
               }
            }
            else tb1032.NK = tb1032.TK;
            tb1032.UK = tb1032.PK + tb1032.NK;
            XK.VZ = tb1032.UK;
            if (XK.VZ > GZ) XK.VZ = GZ;
         }

         // RawFactor is AK over WK only when TJ accepts WK, and 0 otherwise. QZ is VK passed
         // through LU with that factor.
         double RawFactor = 0;
         if (TJ(tb1032.WK)) RawFactor = tb1032.AK / tb1032.WK;

         tb1032.QZ = LU(tb1032.VK, RawFactor);

         // On an editable worksheet AK is saved as SituationAType, the value the AK limit step
         // compares against on a later call.
         if (IsWorkSheetEditable) KZK.JQ(KZK.RQ.T1032, "SituationAType", tb1032.AK);
      }





      /// <summary>
      /// Fills row U of T1206, storing TT, JT and VT times 100 in GK, AK and TK. It exports M to
      /// KK.Q, MK to LT and BZ to ZK.R. When OJ() is over 17, the entry fields and those exports
      /// are zeroed instead and the method returns.
      /// </summary>
      protected void ECK()
      {
         EZQ tb1206 = L.RQ.T1206.Rows[U] as EZQ;
         if (tb1206 == null) return;

         tb1206.GK = TT * 100.0;
         tb1206.AK = JT * 100.0;
         tb1206.TK = VT * 100.0;
         if (OJ() > 17)
         {
            tb1206.B = 0;
            tb1206.W = 0;
            // Rent rows RentRow5 to RentRow33 are cleared, except 20, 23 and 26, which the loop
            // skips. The column names are built from RentRow plus the number.
            for (int i = 5; i <= 33; i++)
            {
               if (i == 20 || i == 23 || i == 26) continue;
               tb1206["RentRow" + Convert.ToString(i)] = 0.0;
            }
            KK.Q = 0;
            tb1206.N = 0;
            tb1206.S = 0;
            tb1206.O = 0;
            tb1206.D = 0;
            LT = 0;
            return;
         }

         // O is B plus W. M, derived from O with .29, is exported to KK.Q. A takes B, and L takes
         // D.
         tb1206.O = tb1206.B + tb1206.W;
         tb1206.M = LU(tb1206.O, .29);
         KK.Q = tb1206.M;
         tb1206.A = tb1206.B;
         // IK is set to D here. The IL branch below replaces it, while the other branch keeps D
         // for the PK step.
         tb1206.IK = tb1206.L = tb1206.D;
         tb1206.V = LU(tb1206.L, KQ);
         tb1206.U = PU(tb1206.A, tb1206.L);
         tb1206.XK = LU(tb1206.U, ZQ);
         tb1206.KK = tb1206.V + tb1206.XK;
         tb1206.ZK = PU(tb1206.M, tb1206.KK);
         tb1206.QK = KK.N;
         // BK scales QK by S / N only when N is positive, so an N of 0 gives BK 0 rather than a
         // division by zero.
         if (tb1206.N > 0) tb1206.BK = tb1206.S / tb1206.N * tb1206.QK;
         else tb1206.BK = 0;
         tb1206.CK = PU(tb1206.ZK, tb1206.BK);
         tb1206.RK = KK.L;
         tb1206.DK = KK.DK;
         tb1206.FK = PU(tb1206.RK, tb1206.DK);
         // YK takes the larger of CK and FK.
         tb1206.YK = tb1206.CK > tb1206.FK ? tb1206.CK : tb1206.FK;
         tb1206.WK = tb1206.O;
         tb1206.MK = tb1206.WK * TT;
         LT = tb1206.MK;
         // When WI is IL, C and R come from U and L with GK.UQ and GK.XC, and EK and IK come from
         // U and L with C and R, all through PU. EK and IK use the AK and TK percentages divided
         // back by 100, while C and R use .054 and .041. In the other branch, EK is all of U and
         // IK stays at D.
         if (WI == "IL")
         {
            tb1206.C = PU(tb1206.U, GK.UQ);
            tb1206.EK = PU(tb1206.U, tb1206.C);
            tb1206.HK = LU(tb1206.EK, tb1206.AK / 100) + LU(tb1206.C, .054);
            tb1206.R = PU(tb1206.L, GK.XC);
            tb1206.IK = PU(tb1206.L, tb1206.R);
            tb1206.PK = LU(tb1206.IK, tb1206.TK / 100) + LU(tb1206.R, .041);
         }
         else
         {
            tb1206.EK = tb1206.U;
            tb1206.HK = LU(tb1206.EK, tb1206.AK / 100);
            tb1206.PK = LU(tb1206.IK, tb1206.TK / 100);
         }
         tb1206.NK = tb1206.HK + tb1206.PK;
         tb1206.JK = PU(tb1206.MK, tb1206.NK);
         // UK repeats the S / N scaling with XP in place of QK. BZ, the larger of XZ and KP, is
         // exported to ZK.R.
         tb1206.VK = XP;
         if (tb1206.N > 0) tb1206.UK = tb1206.S / tb1206.N * tb1206.VK;
         else tb1206.UK = 0;
         tb1206.XZ = PU(tb1206.JK, tb1206.UK);
         tb1206.KZ = KP;
         tb1206.BZ = tb1206.XZ > tb1206.KZ ? tb1206.XZ : tb1206.KZ;
         ZK.R = tb1206.BZ;
      }



      /// <summary>
      /// Fills row U of BusLoss. D, W, A and N come from O, M, S and L through LU with 2, 1.5, 4.0
      /// / 3 and 4.0 / 3. The double literal makes 4.0 / 3 about 1.333 rather than the integer 1. U
      /// uses 1 / XK only when XK is positive, and KK is ZK doubled.
      /// </summary>
      private void ACK()
      {
         UUB uw = L.RQ.BusLoss.Rows[U] as UUB;
         if (uw == null) return;
         uw.D = LU(uw.O, 2);
         uw.W = LU(uw.M, 1.5);
         uw.A = LU(uw.S, 4.0 / 3);
         uw.N = LU(uw.L, 4.0 / 3);
         if (uw.XK > 0) uw.U = LU(uw.V, 1 / uw.XK);
         else uw.U = 0;
         uw.KK = uw.ZK * 2;
         // BK sums the six parts and YK sums five other entries. WK combines them through PU and
         // seeds both Q and GK, with GK capped at B.
         uw.BK = uw.D + uw.W + uw.A + uw.N + uw.U + uw.KK;
         uw.YK = uw.QK + uw.CK + uw.RK + uw.DK + uw.FK;
         uw.WK = PU(uw.BK, uw.YK);
         uw.Q = uw.WK;
         uw.C = PU(uw.B, uw.Q);
         // R is half of C. B and R are exported to V.XK and V.KK, and GK is reported through TU as
         // the BusinessLoss applies amount before BBK(false) runs.
         uw.R = uw.C * 0.5;
         uw.GK = uw.WK;
         if (uw.GK > uw.B) uw.GK = uw.B;
         TU("BusinessLoss", "applies", uw.GK);
         V.XK = uw.B; V.KK = uw.R;
         DSB dt = L.HR("BusinessLoss", 0);
         if (dt != null)
         {
            string w = dt.ZI();
         }
         BBK(false);
      }

      private double HCK => JZ;



      /// <summary>
      /// Returns a month count as rsp, with HomeRequired, IsAList, AList and IsCList as out values.
      /// These come from age, the refugee status date, the FS8 month entries and the T4AP rows.
      /// HomeRequired starts at 12, AList at JZ and both flags at false. An exception inside the
      /// try keeps whatever has been set so far, and rsp is still returned.
      /// </summary>
      private int SCK(bool OverwriteEditable, bool POnly, out bool IsAList, out double AList, out int HomeRequired, out bool IsCList)
      {
         int rsp = 0;
         IsAList = false;
         bool refugee = L.HZ;
         int inCanadaMonths = 0;
         HomeRequired = 12;
         int age = OJ();
         IsCList = false;
         if (refugee)
         {
            string ds = L.XR(L.RQ.UserInfo, "DateofStatus").ToString();
            // DateofStatus must start with a four-digit year followed by a two-digit month. With
            // month 03 in the current year, the count is 12 - 3 = 9 months in Canada. A status
            // from any other year, or one shorter than six characters, drops the refugee handling.
            int year = ds.Length < 6 ? 0 : Convert.ToInt32(ds.Substring(0, 4));
            int month = ds.Length < 6 ? 0 : 12 - Convert.ToInt32(ds.Substring(4, 2));
            if (year == RMR.Z) inCanadaMonths = month;
            else refugee = false;
         }
         AList = JZ;
         // The AgeHome text of the first UserInfo row supplies a month in characters 4 and 5,
         // which is read into rsp later.
         string defaultHomeUsed = L.RQ.UserInfo.Rows[0]["AgeHome"].ToString();
         try
         {
            MVB ex = L.RQ.FS8.Rows[U] as MVB;
            // Outside ages 65 to 70, or when RQ is set, the FS8 month entries U and XK are cleared
            // before use.
            if (age < 65 || age > 70 || RQ) { ex.U = 0; ex.XK = 0; }
            ZV();
            // spMonthUsed uses -1 to mean no month, and a positive U counts as a month.
            int spMonthUsed = -1; if (ex.U > 0) spMonthUsed = ex.U;
            int clMonthUsed = ex.XK;
            // An eight-character ZK whose first four characters match RMR.B gives its month from
            // characters 4 and 5. A smaller U then replaces that month, and a U not smaller is
            // cleared. A parsed prefix after 2010 and before RMR.Z sets IsCList, which zeroes both
            // the month and U.
            if (!ex.UB() && ex.ZK.Length == 8)
            {
               if (ex.ZK.Substring(0, 4).Equals(RMR.B))
               {
                  spMonthUsed = Convert.ToInt32(ex.ZK.Substring(4, 2));
                  if (ex.U > 0)
                  {
                     if (ex.U < spMonthUsed) spMonthUsed = ex.U;
                     else ex.U = 0;
                  }

               }
               else
               {
                  int y = -1;
                  if (Int32.TryParse(ex.ZK.Substring(0, 4), out y))
                  {
                     if (y < RMR.Z && y > 2010)
                     {
                        IsCList = true;
                        spMonthUsed = 0;
                        ex.U = 0;
                     }
                  }
               }
            }
            // A BK that passes the same RMR.B test gives one past its stored month, so month 05
            // gives 6. A smaller XK then replaces it, and an XK not smaller is cleared. When BK
            // fails the test, IsCList clears a nonzero XK.
            if (!ex.XQ() && ex.BK.Length == 8 && ex.BK.Substring(0, 4).Equals(RMR.B))
            {
               clMonthUsed = Convert.ToInt32(ex.BK.Substring(4, 2)) + 1;
               if (ex.XK > 0)
               {
                  if (ex.XK < clMonthUsed) clMonthUsed = ex.XK;
                  else ex.XK = 0;
               }
            }
            else if (IsCList && ex.XK != 0) { ex.XK = 0; clMonthUsed = 0; }
            // spMonthUsed drops by one, or, when it is below 1, becomes 13 minus clMonthUsed, so
            // clMonthUsed 6 gives 7. Values outside -1 to 12 revert to -1.
            if (spMonthUsed >= 1) spMonthUsed--;
            else if (clMonthUsed >= 1) spMonthUsed = 13 - clMonthUsed;
            if (spMonthUsed > 12 || spMonthUsed < -1) spMonthUsed = -1;
            // spUsedtmp stays 12 unless the age 65 to 70 branch copies the month into it. It is
            // the base that canHomeRequired is later subtracted from.
            int spUsedtmp = 12;
            rsp = Convert.ToInt32(defaultHomeUsed.Substring(4, 2));
            
            // Under 18, rsp and HomeRequired are 0. At exactly 18, both are 12 minus the AgeHome
            // month, so month 04 gives 8.
            if (age < 18)
            {
               HomeRequired = rsp = 0;
               IsAList = true;
            }
            else if (age == 18)
            {
               HomeRequired = rsp = 12 - rsp;
            }
            else
            {
               // From 65 to 70 with a known month or IsCList, rsp is that month, and above 70 it
               // is 0. A refugee gets the smaller of rsp and 12 minus the months in Canada as both
               // rsp and HomeRequired. Any other age under 70 gives 0, while at exactly 70 rsp
               // keeps the AgeHome month.
               if (age >= 65 && age <= 70 && (spMonthUsed != -1 || IsCList))
               {
                  rsp = spMonthUsed; spUsedtmp = rsp; IsAList = true;
               }
               else if (age > 70) { rsp = 0; IsAList = true; }

               else if (refugee)
               {
                  HomeRequired = 12 - inCanadaMonths;
                  if (rsp < HomeRequired) HomeRequired = rsp;
                  else rsp = HomeRequired;
                  IsAList = true;
               }
               else if (age < 70) rsp = 0;
            }
            
            // For ages 60 to 70 when POnly is false, AList is rebuilt from the UserT4AP T_RIF and
            // P_RIF values. The factor is (r2 - rif5) / 12, where r2 is 12 - rif6, or rsp - rif6
            // for a refugee. With rif6 3 and rif5 0, r2 is 9 and the factor is 0.75.
            if (age >= 60 && age <= 70 && !POnly)
            {
               double rif5 = AU(L.RQ.UserT4AP, "T_RIF");
               double rif6 = AU(L.RQ.UserT4AP, "P_RIF");
               double r2 = 12 - rif6;
               if (refugee) r2 = rsp - rif6;
               double otherspendingmonth = 0;
               // otherspendingmonth is the months in Canada for a refugee, 12 minus the AgeHome
               // month at age 70, and 0 otherwise.
               if (refugee) otherspendingmonth = inCanadaMonths;
               else if (age == 70 && !POnly)
               {
                  int targetmonthused = Convert.ToInt32(defaultHomeUsed.Substring(4, 2));
                  otherspendingmonth = 12 - targetmonthused;
               }
               double SeniorTypeAmount = (r2 - rif5) / 12;
               double rs1 = EU(L.RQ.T4, "RRSP");
               double Ra = AQK;
               // When rs1 plus AQK fits within LZ times the factor, AList is JZ times the factor.
               // Otherwise the excess over that product is added on top. The excess is capped at
               // JZ times rif6 less the larger of the used months and otherspendingmonth, over 12.
               if (rs1 + Ra <= LZ * SeniorTypeAmount)
               {
                  AList = JZ * SeniorTypeAmount;
               }
               else
               {
                  double usedmonthSB2 = 0;
                  if (spMonthUsed > -1) usedmonthSB2 = 12 - spMonthUsed;
                  double SeniorByPartial2 = rs1 + Ra - LZ * SeniorTypeAmount;
                  double tmpspm1 = usedmonthSB2;
                  if (usedmonthSB2 < otherspendingmonth) tmpspm1 = otherspendingmonth;
                  double SeniorByValue2 = JZ * (rif6 - tmpspm1) / 12;
                  double SeniorByV2 = SeniorByPartial2;
                  if (SeniorByPartial2 > SeniorByValue2) SeniorByV2 = SeniorByValue2;
                  AList = JZ * SeniorTypeAmount + SeniorByV2;
               }
               // AList is kept between zero and JZ: a negative factor (no months left) gives
               // zero.
               if (AList > JZ) AList = JZ;
               if (AList < 0) AList = 0;
            }
            // The loop keeps the highest T_RIF and P_RIF values across all UserT4AP rows. Null
            // cells are skipped, and a value that fails to convert is passed over by the empty
            // catch.
            int yourCPP65Year = 0;
            int yourOAS65Year = 0;
            System.Data.DataTable AP = L.RQ.UserT4AP;
            System.Data.DataColumn rif5c = AP.Columns["T_RIF"];
            System.Data.DataColumn rif6c = AP.Columns["P_RIF"];
            if (AP != null)
            {
               for (int i = 0; i < AP.Rows.Count; i++)
               {
                  try
                  {
                     if (!AP.Rows[i].IsNull(rif5c))
                     {
                        int rsp65y = Convert.ToInt32(AP.Rows[i][rif5c.Ordinal]);
                        if (rsp65y > yourCPP65Year) yourCPP65Year = rsp65y;
                     }
                     if (!AP.Rows[i].IsNull(rif6c))
                     {
                        int rsp65m = Convert.ToInt32(AP.Rows[i][rif6c.Ordinal]);
                        if (rsp65m > yourOAS65Year) yourOAS65Year = rsp65m;
                     }
                  }
                  catch (Exception) { }
               }
            }
            // Both maxima go to AK.XQ and AK.KQ. canHomeRequired uses the P_RIF maximum from age
            // 70 when POnly is false, and the T_RIF maximum otherwise.
            AK.XQ = yourCPP65Year; AK.KQ = yourOAS65Year;
            int canHomeRequired = yourCPP65Year;
            if (age >= 70 && !POnly) canHomeRequired = yourOAS65Year;
            // When canHomeRequired is nonzero, rsp and HomeRequired become spUsedtmp minus it,
            // floored at 0, so 12 and 5 give 7. The first test needs TJ on the UserT4AP RRSP plus
            // P_FP total, and either TJ on the T4 P_FP total or OverwriteEditable false. At age 70
            // the subtraction also needs spMonthUsed nonzero or rsp 12. Failing the first test,
            // the same subtraction is tried with UserT4AP P_FP and the T4 pension field. IsAList
            // is set whenever a test passes.
            if (canHomeRequired != 0)
            {
               double RifTotal = EU(L.RQ.UserT4AP, "RRSP") + EU(L.RQ.UserT4AP, "P_FP");
               double rspTotal = EU(L.RQ.T4, "P_FP");
               if (TJ(RifTotal) && (TJ(rspTotal) || !OverwriteEditable))
               {
                  if (age != 70 || spMonthUsed != 0 || rsp == 12)
                  {
                     HomeRequired = rsp = spUsedtmp - canHomeRequired;
                     if (rsp < 0) HomeRequired = rsp = 0;
                  }
                  IsAList = true;
               }
               else
               {
                  RifTotal = EU(L.RQ.UserT4AP, "P_FP");
                  rspTotal = EU(L.RQ.T4, "T4ARCB_pnsn_435");
                  if (TJ(RifTotal) && (TJ(rspTotal) || !OverwriteEditable))
                  {
                     HomeRequired = rsp = spUsedtmp - canHomeRequired;
                     if (rsp < 0) HomeRequired = rsp = 0;
                     IsAList = true;
                  }
               }
            }
         }
         catch (Exception) { }
         return rsp;
      }



      /// <summary>
      /// Below age 70 with no positive P_RIF it returns false at once, and OverwriteEditable
      /// together with IsSpouse returns true before any other test.
      /// </summary>
      private bool ICK(bool OverwriteEditable, bool IsSpouse)
      {
         double yourOASY65 = EU(L.RQ.UserT4AP, "P_RIF");
         if (!(yourOASY65 > 0)) if (OJ() < 70) return false;
         if (OverwriteEditable) if (IsSpouse) return true;
         bool YourGISTNIL = TJ(EU(L.RQ.T4, "P_FP")) || AK.YZ == 5;
         bool YourGISY65 = TJ(EU(L.RQ.T4, "T4ARCB_pnsn_435"));
         bool SpouseinCanada = TJ(HJ(L.RQ.FS8, "SpouseInCanada"));
         // ASOption2 is true when the five CK amounts sum above 1 and otherwise follows
         // SpouseInCanada. CSOption2 does the same with the FS10 SpCPPOAS value.
         bool ASOption2 = CK.EK + CK.TK + CK.NK + CK.UK + CK.KZ > 1 ? true : SpouseinCanada;
         bool CSOption2 = HJ(L.RQ.FS10, "SpCPPOAS") > 1 ? true : SpouseinCanada;
         // Four combinations give true: both the TNIL and Y65 flags; OverwriteEditable with Y65;
         // OverwriteEditable false with Y65 and ASOption2; and OverwriteEditable with TNIL and
         // CSOption2.
         if (YourGISTNIL && YourGISY65) return true;
         if (OverwriteEditable && YourGISY65) return true;
         if (!OverwriteEditable && YourGISY65 && ASOption2) return true;
         if (OverwriteEditable && YourGISTNIL && CSOption2) return true;
         return false;
      }



      /// <summary>
      /// Scans the C_ONTAXCredits rows for which NJ does not hold on RRSP plus RIF_In. It notes
      /// whether any is in the L residence area with NJ holding for P_FP, and whether any is not;
      /// once set, each flag stays set. The result is true when both kinds occur. With RQ set, a
      /// row of the other kind is enough, and with RQ clear, an L-kind row is enough.
      /// </summary>
      private bool TCK
      {
         get
         {
            DataRowCollection dr = IU("C_ONTAXCredits");
            bool fndManHomeMakerIrRif = false;
            bool fndNotManIrRif = false;
            foreach (DataRow y in dr)
            {
               double mtr = Convert.ToDouble(y["RRSP"]) + Convert.ToDouble(y["RIF_In"]);
               if (!NJ(mtr))
               {
                  bool q = GU(y["qo_CAreaOfResidence"].ToString()).Equals("L") && NJ(Convert.ToDouble(y["P_FP"]));
                  if (!fndManHomeMakerIrRif) fndManHomeMakerIrRif = q;
                  if (!fndNotManIrRif) fndNotManIrRif = !q;
               }
            }
            if (fndNotManIrRif && fndManHomeMakerIrRif) return true;
            if (RQ && fndNotManIrRif) return true;
            if (!RQ && fndManHomeMakerIrRif) return true;
            return false;
         }
      }

      /// <summary>
      /// Fills row U of UserT2204 and the ZK and AK fields drawn from it. isA picks the BB/QB
      /// limits over KB/ZB and stops OtherEarnings from counting.
      /// </summary>
      private void PCK(bool isA)
      {
         ZCQ z = L.RQ.UserT2204.Rows[U] as ZCQ;
         if (z == null) return;
         double yp = EU(L.RQ.T4, "EmploymentIncome");
         if (NJ(yp)) yp = EU(L.RQ.T4, "RRSP") + EU(L.RQ.UserT4F, "P_FP") + EU(L.RQ.T4, "k_211");
         DataRowCollection dw;
         double a = 0;
         dw = IU("C_ONTAXCredits");
         bool LeftCanadaAsMaid = false;
         double RspUnchanged = 0;
         double Turnover15711 = 0;
         // Each C_ONTAXCredits row adds its employment income to a, or RRSP plus k_211 when NJ
         // holds for that income, or 0 when ProvinceExit is set. Rows with TJ income, NJ RRSP, TJ
         // business income and NJ GrossIntlAmt also add the income to RspUnchanged.
         // LeftCanadaAsMaid ends up holding only the last row's flag.
         foreach (DataRow x in dw)
         {
            LeftCanadaAsMaid = XV(x, "ProvinceExit");
            yp = Convert.ToDouble(x["EmploymentIncome"]);
            if (TJ(yp)) if (NJ(Convert.ToDouble(x["RRSP"]))) if (TJ(Convert.ToDouble(x["BusinessIncome"]))) if (NJ(Convert.ToDouble(x["GrossIntlAmt"]))) RspUnchanged += yp;
            if (NJ(yp)) yp = Convert.ToDouble(x["RRSP"]) + Convert.ToDouble(x["k_211"]);
            if (LeftCanadaAsMaid) yp = 0.0;
            // Without isA, OtherEarnings adds to Turnover15711 for rows without ProvinceExit, or
            // for every row when FS13 PreLeft is nonzero.
            if (!isA)
            {
               if (!LeftCanadaAsMaid || ((int)HJ(L.RQ.FS13, "PreLeft") != 0))
                  Turnover15711 += Convert.ToDouble(x["OtherEarnings"]);
            }
            a += yp;
         }
         // earningIncome is a capped at VZ. AK.WZ takes it, except that it becomes 1 when NJ holds
         // for it and the last row had ProvinceExit.
         double earningIncome = a > VZ ? VZ : a;
         ZK.BK = earningIncome;
         if (NJ(earningIncome) && LeftCanadaAsMaid != false) AK.WZ = 1;
         else AK.WZ = earningIncome;
         // ZK.QK sums UserT4F P_FP, T4 GrossIntlAmt and RspUnchanged, then is held to the room
         // left under VZ. It is 0 once earningIncome reaches VZ, and comes from VZ and
         // earningIncome through PU when that room is smaller than the sum.
         ZK.QK = EU(L.RQ.UserT4F, "P_FP") + EU(L.RQ.T4, "GrossIntlAmt") + RspUnchanged;
         if (earningIncome >= VZ) ZK.QK = 0;
         else if (VZ - earningIncome < ZK.QK) ZK.QK = PU(VZ, earningIncome);
         // T4NR_UBINotEmpty rows then add P_FP to earningIncome, or RRSP when NJ holds for P_FP
         // and MaidInCanada is not set. ZK.BK was set earlier, so it excludes these rows.
         dw = IU("T4NR_UBINotEmpty");
         foreach (DataRow y in dw)
         {
            yp = Convert.ToDouble(y["P_FP"]);
            if (NJ(yp)) if (!XV(y, "MaidInCanada")) yp = Convert.ToDouble(y["RRSP"]);
            earningIncome += yp;
         }
         z.XK = earningIncome;
         ZenleRex.TaxEngine2014.TaxDataRep.FVB r = L.RQ.FS13.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.FVB;
         z.ZK = r.R;
         z.KK = z.ZK + z.BK;
         // QK is XK plus KK, capped at VZ and set to 0 when below XB.
         z.QK = z.XK + z.KK;
         z.QK = z.QK > VZ ? VZ : z.QK;
         z.QK = z.QK < XB ? 0 : z.QK;
         // CK and WK both start from the k_334 amounts, and AK.FB keeps that starting figure.
         // Without isA, Turnover15711 is added to both and also kept in AK.DB.
         z.CK = z.WK = EU(L.RQ.T4, "k_334") + EU(L.RQ.UserT4F, "k_334");
         AK.FB = z.CK;
         AK.DB = 0;
         if (!isA)
         {
            AK.DB = Turnover15711;
            z.CK += Turnover15711; z.WK = z.CK;
         }
         z.RK = r.U;
         z.DK = z.CK + z.RK;
         z.FK = PU(z.QK, XB);
         z.YK = PU(z.DK, z.FK);
         // t is XK, zeroed under 2000. GK comes from t with KB capped at ZB without isA, or with
         // BB capped at QB when isA is set.
         double t = z.XK;
         if (t < 2000) t = 0;
         if (!isA)
         {
            z.GK = LU(t, KB);
            if (z.GK > ZB) z.GK = ZB;
         }
         else
         {
            z.GK = LU(t, BB);
            if (z.GK > QB) z.GK = QB;
         }
         z.MK = PU(z.WK, z.GK);
         z.EK = z.MK > z.YK ? z.MK : z.YK;
         // tf, the WorkersCredit amount, is the smallest of FK, WK, GK and the value PU gives from
         // CK and EK.
         yp = z.FK > z.WK ? z.WK : z.FK;
         yp = z.GK > yp ? yp : z.GK;
         double xb = PU(z.CK, z.EK);
         if (yp > xb) yp = xb;
         double tf = yp;
         // When L.TZ is false and EK is above 1, ZK.ZK is EK capped at WK; otherwise it is 0.
         if (z.EK > 1 && L.TZ == false) { ZK.ZK = z.EK; if (z.EK > z.WK) ZK.ZK = z.WK; }
         else ZK.ZK = 0;
         // With XK and KK positive, QK above 2000, YK under 2000 and L.TZ false, both ZK.ZK and tf
         // are replaced. AL comes from 2000 and QK - DK through PU, capped at CK, and tf comes
         // from CK and AL.
         if (z.XK > 0 && z.KK > 0 && z.QK > 2000 && z.YK < 2000 && L.TZ == false)
         {
            double AL = PU(2000, z.QK - z.DK);
            if (AL > z.CK) AL = z.CK;
            ZK.ZK = AL;
            tf = PU(z.CK, AL);
         }
         TU("WorkersCredit", "Amount", tf);
         // tf goes to AK.CB when isA is set or NJ holds for AK.DB, and to AK.RB otherwise. With
         // isA, AK.DB is also reset to 0.
         if (!isA)
         {
            if (NJ(AK.DB))
            {
               AK.CB = tf;
               AK.RB = 0;
            }
            else
            {
               AK.CB = 0;
               AK.RB = tf;
            }
         }
         else
         {
            AK.CB = tf;
            AK.RB = 0;
            AK.DB = 0;
         }
      }

      /// <summary>
      /// Splits the C_ONTAXCredits amounts into two groups by w2712, sets AK.PK and AK.TK from
      /// those groups prorated by the month counts, and adjusts several AK fields.
      /// </summary>
      private void NCK(int ageofTaxPayer, int myCppMonth, int mySppMonth, out double myCpp, out double mySpp)
      {
         double thisRifAmount = 0.0;
         double allRifAmount = 0.0;
         bool withConsolidatedRif = false;
         double tPOnlyReRif = 0.0;
         double tPOnlyNeRif = 0.0;
         double rPOnlyReRif = 0.0;
         double rPOnlyNeRif = 0.0;
         AK.KZ = 0.0;

         myCpp = 0.0;
         mySpp = 0.0;
         DataRowCollection rows = IU("C_ONTAXCredits");
         bool pRifInCalculation65M = false;
         foreach (DataRow x in rows)
         {
            double rsp = Convert.ToDouble(x["T4ARCB_pnsn_435"]);
            double rif = Convert.ToDouble(x["P_FP"]);
            // w2712 holds only for rows whose GU residence code is L and that have a positive
            // pension amount or NJ holding for P_FP.
            bool w2712 = GU(x["qo_CAreaOfResidence"].ToString()).Equals("L")
               ? (rsp > 0 || NJ(rif))
               : false;
            double t = Convert.ToDouble(x["RRSP"]);
            t += Convert.ToDouble(x["k_211"]);
            bool v = XV(x, "ConsolidatedRIF");
            // withConsolidatedRif follows the ConsolidatedRIF flag of the last row for which TJ
            // accepts RRSP plus k_211.
            if (TJ(t)) withConsolidatedRif = v;
            thisRifAmount = Convert.ToDouble(x["RIF_In"]);
            // pRifInCalculation65M turns true once any row's RIF_In exceeds 1, and then stays
            // true.
            pRifInCalculation65M =
               (pRifInCalculation65M == true || thisRifAmount > 1) == true;
            // When NJ holds for RIF_In and ConsolidatedRIF is not set, t is added to it.
            // ConsolidatedRIF forces the amount to 0.
            if (NJ(thisRifAmount) && !v)
               thisRifAmount += t;
            if (v) thisRifAmount = 0;
            // allRifAmount counts a row when it has a positive pension or P_FP amount, or when the
            // age is 18 to 70.
            if (rsp > 0 || rif > 0 || (ageofTaxPayer >= 18 && ageofTaxPayer <= 70))
               allRifAmount += thisRifAmount;
            // Below 18, or above 70 for a row without w2712, the row adds nothing. Each amount is
            // capped at LZ before it joins its group.
            if (ageofTaxPayer < 18 || !w2712 && ageofTaxPayer > 70)
            {
               thisRifAmount = 0; t = 0;
            }
            if (t > LZ) t = LZ;
            if (thisRifAmount > LZ) thisRifAmount = LZ;
            if (w2712)
            {
               tPOnlyReRif += t;
            }
            else
            {
               tPOnlyNeRif += t;
            }
            if (w2712)
            {
               rPOnlyReRif += thisRifAmount;
            }
            else
            {
               rPOnlyNeRif += thisRifAmount;
            }
         }
         // When AK.YZ is 5, each group's larger total goes through LU with months / 12, so 9
         // months gives 0.75. Otherwise, a month count under 12 uses LZ with months / 12, a full
         // year uses the RIF_In total, and both are capped at that total.
         if (AK.YZ == 5)
         {
            AK.PK = LU(rPOnlyNeRif > tPOnlyNeRif ? rPOnlyNeRif : tPOnlyNeRif, myCppMonth / 12.0);
            AK.TK = LU(rPOnlyReRif > tPOnlyReRif ? rPOnlyReRif : tPOnlyReRif, mySppMonth / 12.0);
         }
         else
         {
            if (myCppMonth < 12.0) AK.PK = LU(LZ, myCppMonth / 12.0);
            else AK.PK = rPOnlyNeRif;
            if (mySppMonth < 12.0) AK.TK = LU(LZ, mySppMonth / 12.0);
            else AK.TK = rPOnlyReRif;
            if (AK.PK > rPOnlyNeRif) AK.PK = rPOnlyNeRif; if (AK.TK > rPOnlyReRif) AK.TK = rPOnlyReRif;
         }
         AK.PB = 0; AK.JB = 0;
         // myCpp and mySpp are taken here, so the adjustments below change only AK.PK and AK.TK,
         // not the out values.
         myCpp = AK.PK; mySpp = AK.TK;
         bool AthisIsAYearWithFirstRif = WU;
         // AK.KZ is 1 when NJ holds for allRifAmount and a consolidated RIF was seen. Otherwise it
         // is the total, capped at LZ further down.
         if (NJ(allRifAmount) && withConsolidatedRif != false) AK.KZ = 1;
         else AK.KZ = allRifAmount;
         // When TJ accepts AK.KZ, AK.PB and AK.JB take the T4 pension and P_FP figures.
         if (TJ(AK.KZ))
         {
            AK.PB = L.DR(L.RQ.T4, "T4ARCB_pnsn_435");
            AK.JB = L.DR(L.RQ.T4, "P_FP");
         }
         if (AK.KZ > LZ) AK.KZ = LZ;
         // In a first RIF year, a PK for which NJ does not hold lifts a JB for which NJ holds to
         // 0.01, so the next step keeps PK. PK is then 0 when NJ holds for JB, and 1 when NJ holds
         // for PK alone. TK follows PB the same way, but is lifted to 1 only when
         // pRifInCalculation65M is false.
         if (NJ(AK.JB)) if (!NJ(AK.PK)) if (AthisIsAYearWithFirstRif) AK.JB = 0.01;
         if (NJ(AK.JB)) AK.PK = 0;
         else if (NJ(AK.PK)) AK.PK = 1;
         if (NJ(AK.PB)) AK.TK = 0;
         else if (NJ(AK.TK) && !pRifInCalculation65M) AK.TK = 1;
         // With RQ, a TK for which NJ holds becomes 1 when TJ accepts PK and either the first-year
         // flag or TJ on AK.DZ applies. Without RQ, the mirror case lifts PK to 1 when the
         // first-year flag, AK.DZ or AK.FZ applies.
         if (RQ)
         {
            if (NJ(AK.TK)) if (TJ(AK.PK)) if (AthisIsAYearWithFirstRif || TJ(AK.DZ)) { AK.TK = 1; return; }
         }
         if (!RQ)
         {
            if (NJ(AK.PK) && TJ(AK.TK)) if (AthisIsAYearWithFirstRif || TJ(AK.DZ) || TJ(AK.FZ)) AK.PK = 1;
         }
      }


      /// <summary>
      /// Truncates tt toward zero to five decimal places: 1.234567 becomes 123456.7, then 123456,
      /// and the method returns 1.23456. The product passes through an int cast, so it must stay
      /// within int range.
      /// </summary>
      protected double LCK(double tt)
      {
         double md = 100000; int xp = (int)System.Math.Truncate(md * tt);
         return xp / md;
      }
   }
}
