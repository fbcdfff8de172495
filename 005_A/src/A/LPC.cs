/*
 * Computes one return's figures into data-table rows: a bracketed tax with credits, surtax and
 * reductions on the P428 row, credits on the P479 row, benefit amounts on the ONTR and Summery
 * rows, an income-banded premium on the PWS row, support amounts on the OnSup row, and lists of
 * validation messages. Every row is picked by the same index U in its table. AP and HP each call
 * GN first, so the premium in GK.YD is fresh before they run. HP then runs UpdateActivityAmounts,
 * ComputeContributionCredit, ComputeSupportCredits and ComputeBenefits in that order. AP sets
 * creditSubtotal, which MN returns, and NI reruns ComputeSupportCredits when certain keys change.
 */
namespace A {
    using System;
    using System.Collections.Specialized;
    using System.Data;

    /// <summary>
    /// Subclass of MSB that supplies its own amounts, rates and row calculations through the base
    /// class's overridable hooks. The static amount fields below are shared by every instance.
    /// </summary>
    public class LPC : MSB {
       /// <summary>
       /// Running sum of the credit amounts up to form.IB, stored by AP and returned by MN. It
       /// stays 0 until AP has run on this instance, and MN always shows the result of the latest
       /// AP call.
       /// </summary>
       private double creditSubtotal;
       /// <summary>
       /// Runs the base constructor, then loads the ZR band table that ComputeContributionCredit
       /// reads. With these values the bands join up: (1330 - 399) * 0.5 + 299.25 = 764.75 = ZR.A,
       /// and (3026 - 1330) * 0.3333 + 764.75 ≈ 1330 = ZR.Z, so the credit rises without jumps and
       /// then stays flat.
       /// </summary>
       public LPC(RMR K, int Z) : base(K, Z) {
          ZR.K = 3026;
          ZR.Z = 1330;
          ZR.B = 0;
          ZR.Q = 0.75;
          ZR.C = 0;
          ZR.R = 399;
          ZR.D = 0.5;
          ZR.O = 299.25;
          ZR.W = 1330;
          ZR.M = 0.3333;
          ZR.A = 764.75;
          YK.D = 0.15;
          FR = 8211;
          CR = 4558;
          DR = 4557;
          YK.TK = 4557;
          YK.NK = 2669;
          // Static initializers have already run by this point, so YK.VK receives 7812. AP adds
          // YK.VK to the child amount before it caps the result at YK.XZ.
          YK.VK = DisabilityAmount;
          YK.XZ = 12369;
          YK.SZ = 2188;
          YK.IZ = 11797;
          // BR.K and BR.Z hold the same values as AgeIncomeThreshold and AgeAmount. BR.B (1337) is
          // the cap that AP applies to form.WB.
          BR.K = 35146;
          BR.Z = 4721;
          BR.B = 1337;
          QR.K = 156;
          QR.Z = 520;
          QR.B = 6686;
       }

       /// <summary>
       /// These fields are static but not readonly, so changing any of them changes every instance.
       /// FirstSurtaxThreshold, SecondSurtaxThreshold and the three reduction amounts are read only
       /// in ComputeSurtaxAndReduction.
       /// </summary>
       private static double BasicPersonalAmount = 9670;
       private static double SpouseBaseAmount = 9032;
       private static double SpouseMaxAmount = 8211;
       private static double MedicalThresholdCap = 2188;
       private static double FirstSurtaxThreshold = 4331;
       private static double SecondSurtaxThreshold = 5543;
       private static double BasicReduction = 223;
       private static double ChildReduction = 413;
       private static double DependantReduction = 413;
       private static double AgeAmount = 4721;
       private static double AgeIncomeThreshold = 35146;
       private static double DependantBaseAmount = 9032;
       private static double FirstIncomeLimit = 11036;
       private static double SecondIncomeLimit = 20150;
       private static double DisabilityAmount = 7812;

       /// <summary>
       /// Resets the GK and WK fields to their starting values. WK.PK, WK.UK and WK.CR get INF
       /// constants where the other text fields get empty strings. Setting XT to 0 goes through its
       /// setter and clears GK.UB. The method then zeroes the PS2 row.
       /// </summary>
       public override void VI() {
          GK.KB = 0;
          GK.ZB = "";
          GK.LZ = "";
          GK.JZ = "";
          GK.UZ = "";
          GK.HD = "";
          GK.ZR = 0;
          GK.QR = 0;
          GK.IR = 0;
          GK.JR = 0;
          GK.XD = 0;
          GK.ED = 0;
          WK.WK = 0;
          WK.GK = 0;
          WK.MK = 0;
          WK.KZ = 0;
          WK.PK = INF34;
          WK.UK = INF34;
          WK.SZ = 0;
          WK.IZ = 0;
          WK.JZ = 0;
          WK.KR = "";
          WK.ZR = "";
          WK.BR = "";
          WK.QR = "";
          WK.CR = INF18;
          WK.DR = "";
          WK.HB = 0;
          WK.V = "";
          WK.XK = "";
          WK.KK = "";
          XT = 0;
          ZenleRex.TaxEngine2014.TaxDataRep.CKQ scheduleRow = L.RQ.PS2.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.CKQ;
          // The `as` cast gives null when row U is not a CKQ. The early return keeps the GK and WK
          // resets above but leaves the row's fields as they were.
          if (scheduleRow == null)
             return;

          scheduleRow.B = 0;
          scheduleRow.Q = 0;
          scheduleRow.C = 0;
          scheduleRow.R = 0;
          scheduleRow.O = 0;
          scheduleRow.W = 0;
          scheduleRow.D = 0;
          scheduleRow.M = 0;
          scheduleRow.A = 0;
       }
       /// <summary>
       /// CN through WN pass the static amounts to the base class, so the base logic reads this
       /// class's values.
       /// </summary>
       protected override double CN {
          get {
             return AgeAmount;
          }
       }
       protected override double RN {
          get {
             return AgeIncomeThreshold;
          }
       }
       protected override double DN {
          get {
             return DependantBaseAmount;
          }
       }
       protected override double FN {
          get {
             return FirstIncomeLimit;
          }
       }
       protected override double YN {
          get {
             return SecondIncomeLimit;
          }
       }
       protected override double WN {
          get {
             return DisabilityAmount;
          }
       }
       /// <summary>
       /// XT has no storage of its own; it reads and writes GK.UB.
       /// </summary>
       public override double XT {
          get {
             return GK.UB;
          }
          set {
             GK.UB = value;
          }
       }
       /// <summary>
       /// Unless L.CQ is set, an entry in ZK.NK is cleared with a message in two cases: when the
       /// TJ/NJ tests on NK and TK pass while ZK.IK is positive, or when NK is greater than the
       /// limit ZK.TK.
       /// </summary>
       protected override void FT() {
          if (!L.CQ) {
             if (TJ(ZK.NK) && NJ(ZK.TK) && ZK.IK > 0) {
                ZK.NK = 0;
                L.ER(DPC.B, YPC.UK);
             } else if (ZK.NK > ZK.TK) {
                ZK.NK = 0;
                // The cast to int drops the fraction before conversion, so a limit of 4557.9
                // appears in the message as "4557".
                L.NR(DPC.B, YPC.EK, NF372, System.Convert.ToString((int)(ZK.TK)));
             }
          }
          // This runs whether or not L.CQ is set, so ZK.JK is recomputed even when the entry was
          // kept.
          ZK.JK = PU(ZK.TK, ZK.NK);
       }
       public override string WI {
          get {
             return INF6;
          }
       }
       protected override string OI {
          get {
             return INF33;
          }
       }
       protected override double ZN {
          get {
             return JMR.Q;
          }
       }
       /// <summary>
       /// Picks a percentage from income brackets and adds it to the base class's rate. Example:
       /// income 50000 falls in (40120, 80242] and gives 9.15. If GK.FR &gt; 0 that becomes 9.15 *
       /// 1.56 = 14.274, and then base.II(50000) is added. An income of exactly 40120 still gets
       /// 5.05.
       /// </summary>
       protected override double II(double income) {
          double firstBracket = 40120;
          double secondBracket = 80242;
          double thirdBracket = 150000;
          double fourthBracket = 220000;
          double baseRate = base.II(income);
          double rate = 0;
          if (income <= firstBracket)
             rate = 5.05;
          else if (income <= secondBracket && income > firstBracket)
             rate = 9.15;
          else if (income <= thirdBracket && income > secondBracket)
             rate = 11.16;
          else if (income <= fourthBracket && income > thirdBracket)
             rate = 12.16;
          else
             rate = 13.16;
          // The two multipliers exclude each other: GK.FR is tested first, and GK.CR only matters
          // when GK.FR is not positive.
          if (GK.FR > 0)
             rate *= 1.56;
          else if (GK.CR > 0)
             rate *= 1.2;
          rate += baseRate;
          return rate;
       }
       /// <summary>
       /// Does something only when L.UZ is set. Enabled writes the INF14 entry scaled through LU by
       /// IZK into INF17/INF16, and disabled writes 0 there. When L.UZ is false the target keeps
       /// its value.
       /// </summary>
       protected override void TP(bool enabled) {
          if (L.UZ)
             if (enabled) {
                float factor = IZK;
                TU(INF17, INF16, LU(KZK.SC(KZK.RQ.P428, INF14), factor));
             } else
                TU(INF17, INF16, 0);
       }
       /// <summary>
       /// TT, JT, VT and WT give fixed rates and amounts to the base class.
       /// </summary>
       protected override double TT {
          get {
             return 0.1316;
          }
       }
       /// <summary>
       /// LT can only be set; each value goes straight to GK.VQ.
       /// </summary>
       protected override double LT {
          set {
             GK.VQ = value;
          }
       }
       protected override double JT {
          get {
             return 0.01;
          }
       }
       protected override double VT {
          get {
             return 0.045;
          }
       }
       protected override double XP {
          get {
             return GK.AR;
          }
       }
       protected override double KP {
          get {
             return GK.RD;
          }
       }
       /// <summary>
       /// IP reads GK.AD, so HP's zeroing of GK.AD changes what IP returns afterwards.
       /// </summary>
       protected override double IP {
          get {
             return GK.AD;
          }
       }
       protected override double WT {
          get {
             return 49.53;
          }
       }
       protected override double PP() {
          return KZK.SC(KZK.RQ.P428, INF21);
       }
       protected override double NP() {
          return KZK.SC(KZK.RQ.P428, INF22);
       }
       /// <summary>
       /// Uses the user's taxable income unless it is above GK.N. In that case it derives the value
       /// from the P428 INF413 entry through LU. EN follows the same pattern with BK.EK and GK.JQ.
       /// </summary>
       protected override double JP() {
          double taxableIncome = KZK.SC(KZK.RQ.UserTaxableIncome, INF412);
          if (taxableIncome > GK.N)
             return LU(KZK.SC(KZK.RQ.P428, INF413), 19.801980198019802);

          return taxableIncome;
       }
       /// <summary>
       /// Adds eight entries read from four tables: P428, UserFederalTax, P428 again, and RC269.
       /// </summary>
       protected override double UP() {
          return KZK.SC(KZK.RQ.P428, INF62) + KZK.SC(KZK.RQ.UserFederalTax, INF311) + KZK.SC(KZK.RQ.UserFederalTax, INF312) + KZK.SC(KZK.RQ.UserFederalTax, INF49) + KZK.SC(KZK.RQ.P428, INF414) + KZK.SC(KZK.RQ.P428, INF320) + KZK.SC(KZK.RQ.UserFederalTax, INF310) + KZK.SC(KZK.RQ.RC269, INF42);
       }
       protected override double MN() {
          return creditSubtotal;
       }
       protected override bool DI {
          get {
             return TJ(WK.GZ);
          }
       }
       /// <summary>
       /// Left empty on purpose in the shown code: calling it changes nothing.
       /// </summary>
       public override void UI(bool K) {
       }
       /// <summary>
       /// Starts from the base class's messages and appends this class's checks. It reads the OnBen
       /// row U once and uses it for every test below.
       /// </summary>
       protected override StringCollection CI {
          get {
             ZenleRex.TaxEngine2014.TaxDataRep.IXQ onBenRow = L.RQ.OnBen.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.IXQ;
             StringCollection messages = base.CI;
             if (L.UZ) {
                // The int casts drop fractions, so a value of 0.4 in onBenRow.W counts as zero for
                // this test.
                if ((int)onBenRow.W != 0 || (int)onBenRow.A != 0)
                   if (!XV(onBenRow, INF415))
                      if ((int)L.XB.SC(INF204, INF416) != 0 || (int)L.XB.SC(INF204, INF417) != 0)
                         messages.Add(WPC.W(YPC.HE));
             }
             // Messages about WK.YB and WK.FB are added only when none of the five CK flags passes
             // TJ.
             if (!(TJ(CK.MZ) || TJ(CK.AZ) || TJ(CK.SZ) || TJ(CK.TZ) || TJ(CK.NZ))) {
                if (TJ(WK.YB))
                   messages.Add(WPC.W(YPC.WR));
                if (TJ(WK.FB))
                   messages.Add(WPC.W(YPC.GR));
             }
             if (XV(onBenRow, INF418))
                if (NJ(onBenRow.A))
                   messages.Add(WPC.W(YPC.LW));
             if (XV(onBenRow, INF69))
                if (!XV(onBenRow, INF325))
                   if (NJ(onBenRow.W))
                      if (NJ(onBenRow.A))
                         if (NJ(onBenRow.N))
                            if (NJ(onBenRow.U))
                               messages.Add(WPC.W(YPC.VW));
             // These two checks are complements: XG fires when the INF415 entry is present but
             // HasRequiredEntries is false, and KG fires in the opposite case. At most one of the
             // two is added.
             if (XV(onBenRow, INF415))
                if (!HasRequiredEntries)
                   messages.Add(WPC.W(YPC.XG));
             if (!XV(onBenRow, INF415))
                if (HasRequiredEntries)
                   messages.Add(WPC.W(YPC.KG));
             if (XV(onBenRow, INF419))
                if (!XV(onBenRow, INF69))
                   if (!XV(onBenRow, INF66))
                      messages.Add(WPC.W(YPC.QG));
             if (!XV(onBenRow, INF418))
                if (!XV(onBenRow, INF69))
                   if (!XV(onBenRow, INF66))
                      if (TJ(onBenRow.W) || TJ(onBenRow.A) || TJ(onBenRow.N) || XV(onBenRow, INF325) || TJ(onBenRow.U))
                         messages.Add(WPC.W(YPC.JW));
             if (WQ)
                if (!XV(onBenRow, INF415))
                   if (XV(onBenRow, INF418) || XV(onBenRow, INF69) || XV(onBenRow, INF66))
                      if (KZK.JZ(INF204, INF418) || KZK.JZ(INF204, INF69) || KZK.JZ(INF204, INF66))
                         messages.Add(WPC.W(YPC.UW));
             if (XV(onBenRow, INF66))
                if (NJ(onBenRow.W))
                   if (NJ(onBenRow.A))
                      if (NJ(onBenRow.N))
                         if (NJ(onBenRow.U))
                            messages.Add(WPC.W(YPC.BG));
             // MR is added when INF420 equals INF419 but INF421 is empty.
             if (SJ(WK, INF420).Equals(INF419))
                if (SJ(WK, INF421).Length == 0)
                   messages.Add(WPC.W(YPC.MR));
             if (SJ(WK, INF420).Equals(INF419) || SJ(WK, INF420).Equals(JLI) || SJ(WK, INF421).Length != 0)
                if (NJ(WK.FB))
                   if (NJ(WK.YB))
                      messages.Add(WPC.W(YPC.NR));
             // ER and AR form a pair on the INF186 text. A real value other than NF372 with no
             // WK.FB gives ER, and an empty value or NF372 with a WK.FB amount gives AR. The
             // INF422 pair below does the same for WK.YB.
             if (SJ(WK, INF186).Length != 0)
                if (!SJ(WK, INF186).Equals(NF372))
                   if (NJ(WK.FB))
                      messages.Add(WPC.W(YPC.ER));
             if (SJ(WK, INF186).Length == 0 || SJ(WK, INF186).Equals(NF372))
                if (TJ(WK.FB))
                   messages.Add(WPC.W(YPC.AR));
             if (SJ(WK, INF422).Length != 0)
                if (!SJ(WK, INF422).Equals(NF372))
                   if (NJ(WK.YB))
                      messages.Add(WPC.W(YPC.HR));
             if (SJ(WK, INF422).Length == 0 || SJ(WK, INF422).Equals(NF372))
                if (TJ(WK.YB))
                   messages.Add(WPC.W(YPC.IR));
             // hasMatchingStatus is true only when QK.GD() is false and QK.YZ equals PSR.Z. It
             // feeds the OL check together with JU.
             bool hasMatchingStatus = false;
             if (!QK.GD() && QK.YZ.Equals(PSR.Z))
                hasMatchingStatus = true;
             if (GK.ED > HJ(INF11, INF423))
                messages.Add(WPC.W(YPC.YL));
             if (TJ(GK.ED))
                if (!TJ(CK.VK))
                   if (!JU || !hasMatchingStatus)
                      messages.Add(WPC.W(YPC.OL));
             return messages;
          }
       }
       /// <summary>
       /// Builds a new collection instead of extending base.RI, so no base messages are included.
       /// </summary>
       protected override StringCollection RI {
          get {
             StringCollection messages = new StringCollection();
             if (TJ(XK.NZ))
                if (NJ(WK.ZB))
                   messages.Add(WPC.W(YPC.FH));
             // YH needs XK.JK nonzero, GK.IR zero, GK.ER positive and the QK condition. That QK
             // condition is the exact negation of the one that makes ComputeSurtaxAndReduction
             // clear the reductions.
             if (XK.JK != 0 && GK.IR == 0)
                if (GK.ER > 0)
                   if (QK.UD() || QK.EZ.Length != 4)
                      messages.Add(WPC.W(YPC.YH));
             return messages;
          }
       }
       protected override void HT(int line) {
          double firstAmount, secondAmount, thirdAmount, fourthAmount;
          int rowIndex = line - 1;
          firstAmount = HJ(INF11, INF424, rowIndex);
          secondAmount = HJ(INF11, INF425, rowIndex);
          thirdAmount = HJ(INF11, INF426, rowIndex);
          fourthAmount = HJ(INF11, INF427, rowIndex);
          if (firstAmount > JMR.S)
             firstAmount = JMR.S;
          if (secondAmount > JMR.N)
             secondAmount = JMR.N;
          if (thirdAmount > JMR.L)
             thirdAmount = JMR.L;
          TU(INF11, INF428, rowIndex, firstAmount + secondAmount + thirdAmount + fourthAmount);
       }
       /// <summary>
       /// Computes the credit in bands using the ZR values from the constructor. Example: 500 lies
       /// in (399, 1330] and gives (500 - 399) * 0.5 + 299.25 = 349.75. An amount of 2000 gives
       /// (2000 - 1330) * 0.3333 + 764.75 ≈ 988.06. Anything above 3026 returns 1330.
       /// </summary>
       private double ComputeContributionCredit(double contributions) {
          if (contributions <= ZR.R)
             return (contributions - ZR.B) * ZR.Q + ZR.C;
          else if (contributions > ZR.R && contributions <= ZR.W)
             return (contributions - ZR.R) * ZR.D + ZR.O;
          else if (contributions > ZR.W && contributions <= ZR.K)
             return (contributions - ZR.W) * ZR.M + ZR.A;
          return ZR.Z;
       }
       /// <summary>
       /// Calls GN first so that GK.YD (the premium) is current before form.YD and the other totals
       /// are used further down.
       /// </summary>
       protected override void AP() {
          GN();
          ZenleRex.TaxEngine2014.TaxDataRep.LXQ form = L.RQ.P428.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.LXQ;
          if (form == null)
             return;

          for (int part = 2; part <= 6; part++)
             for (int line = 2; line < 9; line++)
                if (line != 5)
                   form[INF43 + part + PSR.G + line] = 0;
          double limit;
          double amount = 0;
          form.B = HJ(INF52, INF412);
          // Sets the bracket limits N, BK, YK and IK, together with the fixed amounts V, RK, MK
          // and NK. The bracket branch below adds the matching fixed amount to its computed part.
          form.N = 40120;
          form.V = 2026;
          form.BK = 80242;
          form.RK = 5697;
          form.YK = 150000;
          form.MK = 13482;
          form.IK = 220000;
          form.NK = 21994;
          // prorationFactor scales form.TZ only. GZ is always scaled by IZK through LU, and HB by
          // SZK.
          double prorationFactor = L.TZ ? SZK : 1;
          form.GZ = LU(BasicPersonalAmount, IZK);
          form.MZ = YK.W;
          form.TZ = YK.N;
          limit = LU(FR, IZK);
          if (form.TZ > limit)
             form.TZ = limit;
          form.TZ = LU(form.TZ, prorationFactor);
          // When the INF429 entry is absent, form.PZ is reset to the computed YK.ZK unless UJ
          // reports them matching. When the entry is present, the user's value stays unless it is
          // above YK.ZK while L.CQ is off. GB and IB follow the same pattern below.
          if (!XV(form, INF429)) {
             if (!UJ(form.PZ, YK.ZK))
                form.PZ = YK.ZK;
          } else if (form.PZ > YK.ZK && !L.CQ) {
             form.PZ = YK.ZK;
          }
          amount = XK.VZ;
          // form.WB is capped at BR.B. Example: XK.VZ = 2000 gives 1337, and 900 stays 900.
          form.WB = amount > BR.B ? BR.B : amount;
          if (!XV(form, INF430)) {
             if (!UJ(form.GB, YK.HK))
                form.GB = YK.HK;
          } else if (form.GB > YK.HK)
             if (!L.CQ)
                form.GB = YK.HK;
          // When OJ() is below 18 and YK.UK is positive, YK.VK is added and the sum is capped at
          // YK.XZ. Example: 6000 + 7812 = 13812, which is capped to 12369. Otherwise form.HB is
          // YK.VK only when XK.KB > 0.
          if (OJ() < 18) {
             amount = YK.UK;
             if (amount > 0) {
                amount += YK.VK;
                form.HB = amount > YK.XZ ? YK.XZ : amount;
             } else
                form.HB = 0;
          } else if (XK.KB > 0)
             form.HB = YK.VK;
          else
             form.HB = 0;
          form.HB = LU(form.HB, SZK);
          if (!XV(form, INF431)) {
             if (!UJ(form.IB, YK.GZ))
                form.IB = YK.GZ;
          } else if (form.IB > YK.GZ)
             if (!L.CQ)
                form.IB = YK.GZ;
          form.JB = HJ(L.RQ.PS11, INF331);
          form.XQ = LU(HJ(L.RQ.PS2, INF62), L.TZ ? IZK : 1);
          form.QQ = YK.HZ;
          // Exactly one branch fills its group of lines and copies its result into form.JQ.
          // Example: form.B = 50000 goes to the second branch: 50000 - 40120 = 9880 is passed to
          // LU with 0.0915, and 2026 is added.
          if (form.B <= form.N) {
             form.C = form.B;
             form.D = form.C - form.R;
             form.O = LU(form.D, 0.0505);
             form.M = form.O + form.W;
             form.JQ = form.M;
          } else if (form.B <= form.BK && form.B > form.N) {
             form.S = form.B;
             form.L = form.S - form.N;
             form.U = LU(form.L, 0.0915);
             form.XK = form.U + form.V;
             form.JQ = form.XK;
          } else if (form.B <= form.YK && form.B > form.BK) {
             form.ZK = form.B;
             form.QK = form.ZK - form.BK;
             form.CK = LU(form.QK, 0.1116);
             form.DK = form.CK + form.RK;
             form.JQ = form.DK;
          } else if (form.B <= form.IK && form.B > form.YK) {
             form.FK = form.B;
             form.WK = form.FK - form.YK;
             form.GK = LU(form.WK, 0.1216);
             form.EK = form.GK + form.MK;
             form.JQ = form.EK;
          } else {
             form.HK = form.B;
             form.TK = form.HK - form.IK;
             form.PK = LU(form.TK, 0.1316);
             form.JK = form.PK + form.NK;
             form.JQ = form.JK;
          }
          if (L.TZ)
             form.EZ = SpouseBaseAmount;
          else
             form.EZ = LU(SpouseBaseAmount, IZK);
          // Without JU, the spouse amounts AZ, HZ and IZ are all zeroed. With JU, IZ is capped at
          // SpouseMaxAmount (8211) and then cleared when SQ is false.
          if (JU) {
             form.AZ = XK.IK;
             form.HZ = PU(form.EZ, form.AZ);
             form.IZ = form.HZ > SpouseMaxAmount ? SpouseMaxAmount : form.HZ;
             if (L.TZ)
                form.IZ = LU(form.IZ, SZK);
             if (!SQ)
                form.IZ = 0;
          } else
             form.IZ = form.AZ = form.HZ = 0;
          // Exactly one of form.TZ and form.IZ is zeroed here, so the credit sum below never
          // includes both.
          if (!BU(form.TZ, form.IZ) || !BU(XK.PK, XK.HK))
             form.TZ = 0;
          else
             form.IZ = 0;
          // The threshold is 3% of V.YZ, capped at 2188. Example: 50000 gives 1500, and 100000
          // gives 3000, which is capped to 2188.
          amount = V.YZ * 0.03;
          form.ZQ = amount < MedicalThresholdCap ? amount : MedicalThresholdCap;
          {
             bool firstUncapped = XV(XK, JSI);
             bool secondUncapped = XV(XK, INF432);
             double firstCap = JMR.S;
             double secondCap = JMR.N;
             double thirdCap = JMR.L;
             // Pairs of amounts are capped at JMR.S, JMR.N and JMR.L. The first pair skips its cap
             // separately for each amount when the JSI or INF432 entry is present on XK.
             form.KQ = (XK.HB > firstCap && !firstUncapped ? firstCap : XK.HB) + (XK.TB > firstCap && !secondUncapped ? firstCap : XK.TB);
             form.KQ += (XK.SB > secondCap ? secondCap : XK.SB) + (XK.PB > secondCap ? secondCap : XK.PB);
             form.KQ += (XK.IB > thirdCap ? thirdCap : XK.IB) + (XK.JB > thirdCap ? thirdCap : XK.JB);
             form.KQ += XK.DQ;
             form.KQ += EU(L.RQ.T4, INF433) + EU(L.RQ.UserT4A, INF434);
             form.KQ += XK.RQ;
             form.KQ += XK.YQ;
             // XK.QQ is clamped to the total in place, so this also changes XK, not only the form.
             if (XK.QQ > form.KQ)
                XK.QQ = form.KQ;
             if ((form.KQ -= XK.QQ) < 0)
                form.KQ = 0;
          }
          form.BQ = PU(form.KQ, form.ZQ);
          form.CQ = form.BQ + form.QQ;
          {
             // The L.HQ flag is set around the YDK calls and restored in finally, so an exception
             // cannot leave it stuck on.
             bool previousSuspend = L.HQ;
             L.HQ = true;
             try {
                if (!XV(form, INF435) || !JU) {
                   YDK(form, ODK());
                   if (L.UZ)
                      if (!PQK)
                         YDK(form, 0);
                }
             } finally {
                L.HQ = previousSuspend;
             }
          }
          // Adds up the credit lines. The subtotal stored after form.IB leaves out QB, JB, RB, XQ,
          // CQ and the RC269 entry that are added afterwards.
          amount = form.GZ;
          amount += form.MZ;
          amount += form.IZ;
          amount += form.TZ;
          amount += form.PZ;
          amount += XK.RZ;
          amount += XK.DZ;
          amount += XK.FZ;
          amount += XK.YZ;
          amount += form.WB;
          amount += form.KB;
          amount += form.GB;
          amount += form.HB;
          amount += form.IB;
          creditSubtotal = amount;
          amount += XK.QB;
          amount += form.JB;
          amount += form.RB;
          amount += form.XQ;
          amount += form.CQ;
          amount += HJ(L.RQ.RC269, INF42);
          form.UB = form.RB;
          form.DQ = amount;
          form.OQ = LU(amount, 0.0505);
          form.WQ = HJ(L.RQ.UserSchedule9, INF436);
          form.GQ = LU(form.WQ, 0.0505);
          form.MQ = HJ(L.RQ.UserSchedule9, INF437);
          form.EQ = LU(form.MQ, 0.1116);
          form.HQ = form.GQ + form.EQ;
          form.CC = form.IQ = form.OQ + form.HQ;
          form.KC = form.JQ + form.VQ;
          form.DC = KK.O;
          form.FC = LU(form.DC, 0.385);
          form.OC = form.CC + form.FC;
          // GC and WC both hold the same result. form.JC is SC capped at form.TC, and form.UC
          // takes it away from WC.
          form.GC = form.WC = PU(form.KC, form.OC);
          limit = GDK(0.1, 0.045);
          form.HC = limit;
          form.SC = PU(form.GC, form.HC);
          form.TC = LU(KK.W, 0.3367);
          form.JC = form.SC;
          if (form.JC > form.TC)
             form.JC = form.TC;
          form.UC = PU(form.WC, form.JC);
          form.XR = LU(HJ(L.RQ.T691, INF438), 0.3367);
          form.BR = form.UC + form.XR;
          // The surtax step runs twice. The first pass uses BR with FC added and GR at 0, and its
          // BD goes to YCK. The second pass restores baseTax and sets GR to HC, and its results
          // stay on the form.
          double baseTax = form.BR;
          form.BR += form.FC;
          form.GR = 0;
          ComputeSurtaxAndReduction(form);
          // YCK has to run here, because the second ComputeSurtaxAndReduction call overwrites
          // form.BD.
          YCK(form.BD);
          form.GR = form.HC;
          form.QD = HJ(L.RQ.T2209, INF439);
          form.BR = baseTax;
          ComputeSurtaxAndReduction(form);
          form.RD = PU(form.BD, form.QD);
          form.DD = LU(form.ED, 0.25);
          form.FD = PU(form.RD, form.DD);
          form.OD = form.FD + form.YD;
          // When OJ() is 17 or less, ECK runs first, and the ZK.R it leaves replaces form.RD
          // before FD and OD are recomputed.
          if (OJ() <= 17) {
             ECK();
             form.RD = ZK.R;
             form.FD = PU(form.RD, form.DD);
             form.OD = form.FD + form.YD;
          }
          // The final form.OD is stored in ZK.R, and only then is JZK called.
          ZK.R = form.OD;
          JZK();
       }
       /// <summary>
       /// Computes the two surtax tiers on form.BR, then the reduction. Example: BR = 6000 gives
       /// tiers from 1669 at 0.2 and 457 at 0.36, each floored at 0. With IR = 2 and JR = 1, VR =
       /// 223 + 826 + 413 = 1462.
       /// </summary>
       private void ComputeSurtaxAndReduction(ZenleRex.TaxEngine2014.TaxDataRep.LXQ form) {
          double amount;
          amount = LU(form.BR - FirstSurtaxThreshold, 0.2);
          form.CR = amount < 0 ? 0 : amount;
          amount = LU(form.BR - SecondSurtaxThreshold, 0.36);
          form.FR = amount < 0 ? 0 : amount;
          form.OR = form.CR + form.FR;
          form.WR = form.BR + form.OR;
          form.ER = PU(form.WR, form.GR);
          form.AR = form.ER;
          // The reductions are zeroed when NJ accepts form.ER, or when QK.UD() is false and QK.EZ
          // is four characters long.
          if (NJ(form.ER) || !QK.UD() && QK.EZ.Length == 4) {
             form.HR = form.NR = form.UR = 0;
          } else {
             form.HR = BasicReduction;
             // A count of -1 means no count applies. In that case IR is zeroed only when L.UZ is
             // set and otherwise keeps its value. When the GK.HD entry is present and GK.JN() is
             // false, the user's IR is only lowered to the count, never raised.
             int count = CountChildren(true);
             if (count >= 0) {
                if (!GK.JN() && XV(GK.HD)) {
                   if (form.IR > count)
                      form.IR = count;
                } else
                   form.IR = count;
             } else if (L.UZ)
                form.IR = 0;
             // A negative ADK is handled the same way. The two PS2 tests can add one more
             // dependant on top of ADK.
             count = ADK;
             if (count < 0) {
                if (L.UZ)
                   form.JR = 0;
             } else {
                form.JR = count;
                if (L.UZ)
                   if (TJ(L.SC(L.RQ.PS2, INF204)))
                      if (TJ(L.SC(L.RQ.PS2, INF62)))
                         form.JR += 1;
             }
             // When L.TZ is set, both counts are cleared, which leaves only the basic reduction.
             if (L.TZ) {
                form.IR = 0;
                form.JR = 0;
             }
             form.NR = form.IR * ChildReduction;
             form.UR = form.JR * DependantReduction;
          }
          form.VR = form.HR + form.NR + form.UR;
          form.XD = LU(form.VR, 2);
          form.KD = form.AR;
          form.ZD = PU(form.XD, form.KD);
          form.BD = PU(form.ER, form.ZD);
       }
       /// <summary>
       /// Returns -1 unless JU is false or L.UZ holds together with either PQK or a call with
       /// forReduction false. Otherwise it counts dependant rows whose C field is eight characters,
       /// with the year in the first four.
       /// </summary>
       private int CountChildren(bool forReduction) {
          if (!JU || L.UZ && (PQK && forReduction || !forReduction)) {
             int count = 0;
             foreach (System.Data.DataRow row in L.RQ.Dependant.Rows) {
                ZenleRex.TaxEngine2014.TaxDataRep.KVB dependant = row as ZenleRex.TaxEngine2014.TaxDataRep.KVB;
                if (dependant.WZ() || dependant.C.Length != 8)
                   continue;
                int birthYear = System.Convert.ToInt32(dependant.C.Substring(0, 4));
                // A dependant is kept when RMR.Z minus the year is 18 or less: year RMR.Z - 18
                // counts and RMR.Z - 19 does not. A kept row is counted when NZ() holds or its M
                // text is empty.
                if (RMR.Z - birthYear > 18)
                   continue;
                if (dependant.NZ() || dependant.M.Length == 0)
                   count++;
             }
             return count;
          }
          return -1;
       }
       /// <summary>
       /// Its three text checks on WK are the same ones HasRequiredEntries makes, so whenever
       /// HasRequiredEntries is true this property is true as well.
       /// </summary>
       private bool IsBenefitExcluded {
          get {
             if (L.HZ)
                return true;
             if (XV(AK, TSI))
                return true;
             if (SJ(WK, INF187).Length != 0)
                return true;
             if (SJ(WK, INF334).Length != 0)
                return true;
             if (SJ(WK, INF438).Length != 0)
                return true;
             return AK.HK == 1;
          }
       }
       private bool HasRequiredEntries {
          get {
             if (SJ(WK, INF187).Length != 0)
                return true;
             if (SJ(WK, INF334).Length != 0)
                return true;
             if (SJ(WK, INF438).Length != 0)
                return true;
             return false;
          }
       }
       protected override double EN {
          get {
             if (BK.EK > GK.N)
                return LU(GK.JQ, 19.801980198019802);
             return BK.EK;
          }
       }
       /// <summary>
       /// When L.UZ is set, K = true gives INF28; when it is not, the mapping is reversed and K =
       /// true gives INF29.
       /// </summary>
       public override void PI(bool K) {
          if (L.UZ)
             if (K)
                WK.PK = INF28;
             else
                WK.PK = INF29;
          else if (K)
             WK.PK = INF29;
          else
             WK.PK = INF28;
       }
       /// <summary>
       /// Runs GN first, then clears the OnBen entries blocked by L.HZ or L.TZ. It then builds the
       /// credit lines in a fixed order and hands off to ComputeSupportCredits and then
       /// ComputeBenefits.
       /// </summary>
       protected override void HP() {
          GN();
          ZenleRex.TaxEngine2014.TaxDataRep.JXQ form = L.RQ.P479.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.JXQ;
          ZenleRex.TaxEngine2014.TaxDataRep.IXQ onBenRow = L.RQ.OnBen.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.IXQ;
          bool isFirstExclusion = L.HZ;
          bool isSecondExclusion = L.TZ;
          if (L.UZ)
             if (JC.Equals(INF204))
                L.XB.JQ(INF204, INF415, onBenRow.ZK() ? "" : onBenRow.B);
          // Each entry that is cleared logs one message for each flag that is set, so two messages
          // when both flags are on.
          if (isFirstExclusion || isSecondExclusion) {
             if (TJ(onBenRow.W)) {
                onBenRow.W = 0;
                if (isFirstExclusion)
                   L.NR(DPC.B, YPC.EW, NF365, INF30);
                if (isSecondExclusion)
                   L.NR(DPC.B, YPC.AW, NF365, INF30);
             }
             if (TJ(onBenRow.A)) {
                onBenRow.A = 0;
                if (isFirstExclusion)
                   L.NR(DPC.B, YPC.EW, NF365, INF32);
                if (isSecondExclusion)
                   L.NR(DPC.B, YPC.AW, NF365, INF32);
             }
             if (XV(onBenRow, INF325)) {
                onBenRow[INF325] = "";
                if (isFirstExclusion)
                   L.NR(DPC.B, YPC.EW, NF365, INF38);
                if (isSecondExclusion)
                   L.NR(DPC.B, YPC.AW, NF365, INF38);
             }
          }
          UpdateActivityAmounts(form);
          form.ZB = form.RK + form.DK;
          form.BB = LU(form.ZB, 0.1);
          form.WK = SDK();
          form.YK = LU(form.WK, 0.15);
          // GK.AD is zeroed before IP is read, so ComputeContributionCredit(0) returns (0 - 0) *
          // 0.75 + 0 = 0, and form.RB is built from a zero JZ.
          if (isSecondExclusion) {
             GK.AD = 0;
             form.JZ = 0;
          }
          form.CB = ComputeContributionCredit(IP);
          form.RB = LU(form.JZ, 0.05);
          form.DB = form.BB + form.YK + form.CB + form.RB;
          // ComputeSupportCredits has to come before form.OB is summed, and ZK.EK must be set
          // before ComputeBenefits runs.
          ComputeSupportCredits();
          form.OB = form.DB + form.FB + form.YB;
          ZK.EK = form.OB;
          ComputeBenefits();
       }
       /// <summary>
       /// Fills the ONTR row and the Summery monthly figure. It zeroes the ONTR row first, unless
       /// qualifiesForSupplement holds and L.SZ is off. Columns INF345 and INF440 are never zeroed.
       /// </summary>
       private void ComputeBenefits() {
          ZenleRex.TaxEngine2014.TaxDataRep.NXQ benefitRow = L.RQ.ONTR.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.NXQ;
          ZenleRex.TaxEngine2014.TaxDataRep.IXQ onBenRow = L.RQ.OnBen.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.IXQ;
          ZenleRex.TaxEngine2014.TaxDataRep.LKQ summary = L.RQ.Summery.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.LKQ;
          bool excluded = false;
          bool qualifiesForSupplement = !QK.ND() && QK.MZ.Equals(PSR.W);
          double netIncome = PU(V.YZ, SBK + WK.ER);
          if (!qualifiesForSupplement || L.SZ)
             foreach (System.Data.DataColumn column in L.RQ.ONTR.Columns)
                if (!column.ColumnName.Equals(INF345))
                   if (!column.ColumnName.Equals(INF440))
                      benefitRow[column.ColumnName] = 0;
          // IsBenefitExcluded already returns true when AK.HK is 1, so the only case that computes
          // O through S is a non-excluded row with AK.HK == 0. Any other AK.HK value is excluded.
          if (IsBenefitExcluded)
             excluded = true;
          else if (AK.HK == 0) {
             benefitRow.O = PU(QK.BZ, AK.ZQ);
             benefitRow.W = QK.CZ + QK.DZ;
             benefitRow.M = benefitRow.O + benefitRow.W;
             benefitRow.A = QK.QZ + QK.RZ;
             benefitRow.S = PU(benefitRow.M, benefitRow.A);
          } else
             excluded = true;
          if (excluded) {
             benefitRow.O = 0;
             benefitRow.W = 0;
             benefitRow.M = 0;
             benefitRow.A = 0;
             benefitRow.S = 0;
          }
          // The net income N is S plus D, which is (B + Q) passed to PU with R. All the amounts
          // below are derived from N.
          benefitRow.B = netIncome;
          benefitRow.Q = V.L + V.QZ;
          benefitRow.C = benefitRow.B + benefitRow.Q;
          benefitRow.R = CK.N + CK.BK;
          benefitRow.D = PU(benefitRow.C, benefitRow.R);
          benefitRow.N = benefitRow.S + benefitRow.D;
          bool copySummary = L.UZ, hasSpouse = JU && !XV(AK, BII);
          bool hasMinorDependant = TJ(YK.N) && BQK(SJ(L.RQ.FS5.Rows[0], JLI)) < 18;
          summary.NZ = 0;
          summary.VZ = 0;
          summary.JZ = 0;
          if (copySummary) {
             summary.LZ = KZK.SC(INF2, INF441);
             summary.XB = KZK.SC(INF2, INF442);
             summary.UZ = KZK.SC(INF2, INF443);
          } else
             summary.LZ = summary.XB = summary.UZ = 0;
          // Example: with a spouse and two children, RZ = 287, DZ = 574 and FZ = 287 + 287 + 574 =
          // 1148, and the income threshold WZ is 27571. Alone with no children, FZ = 287 and WZ =
          // 22057.
          if (qualifiesForSupplement) {
             benefitRow.CZ = 287;
             if (hasSpouse)
                benefitRow.RZ = 287;
             else
                benefitRow.RZ = 0;
             int childCount = CountChildren(false);
             if (childCount >= 0)
                benefitRow.RK = childCount;
             else
                benefitRow.RK = 0;
             if (hasSpouse || benefitRow.RK > 0)
                benefitRow.WZ = 27571;
             else
                benefitRow.WZ = 22057;
             benefitRow.DZ = benefitRow.RK * 287;
             benefitRow.FZ = benefitRow.CZ + benefitRow.RZ + benefitRow.DZ;
             benefitRow.YZ = LU(PU(benefitRow.N, benefitRow.WZ), 0.04);
             benefitRow.OZ = PU(benefitRow.FZ, benefitRow.YZ);
             summary.JZ = benefitRow.OZ;
          }
          int age = OJ();
          // U (25) is kept only when OJ() is at least 16 and the INF69 entry is present. Otherwise
          // the else branch zeroes it along with V and L.
          if (XV(onBenRow, INF325))
             benefitRow.U = 25;
          else
             benefitRow.U = 0;
          if (age >= 16 && XV(onBenRow, INF69)) {
             benefitRow.L = LU(onBenRow.W, 0.2);
             benefitRow.V = benefitRow.L + onBenRow.A + benefitRow.U;
          } else {
             benefitRow.V = 0;
             benefitRow.L = 0;
             benefitRow.U = 0;
          }
          bool isExempt = XV(AK, TII);
          benefitRow.XK = LU(onBenRow.U, 0.2);
          benefitRow.ZK = benefitRow.XK + onBenRow.N + benefitRow.V;
          benefitRow.BK = PU(benefitRow.ZK, benefitRow.U);
          benefitRow.QK = benefitRow.BK;
          // QK is capped at 221.
          if (benefitRow.QK > 221)
             benefitRow.QK = 221;
          benefitRow.CK = LU(benefitRow.V, 0.1);
          // Example: below 64 with CK = 1000, DK is capped at 718 and FK is 54, so GK = 772. At 64
          // or above the cap is 440 and FK is 470.
          if (age < 64) {
             benefitRow.DK = benefitRow.CK < 718 ? benefitRow.CK : 718;
             benefitRow.FK = 54;
          } else {
             benefitRow.DK = benefitRow.CK < 440 ? benefitRow.CK : 440;
             benefitRow.FK = 470;
          }
          benefitRow.GK = benefitRow.DK + benefitRow.FK;
          benefitRow.EK = benefitRow.V;
          if (benefitRow.EK > benefitRow.GK)
             benefitRow.EK = benefitRow.GK;
          // && binds tighter than ||, so isExempt alone zeroes QK and EK whatever the other
          // conditions are.
          if (age < 18 && !JU && !excluded || isExempt) {
             benefitRow.QK = 0;
             benefitRow.EK = 0;
          }
          benefitRow.AK = benefitRow.QK + benefitRow.EK;
          // The income threshold depends on the OJ() band and on household: 22057 or 27571 below
          // 64, and 27571 or 33086 at 64 and above. N goes to YK, WK, MK or HK to match.
          if (OJ() < 64) {
             if (!hasSpouse && !hasMinorDependant) {
                benefitRow.YK = benefitRow.N;
                benefitRow.WK = 0;
                benefitRow.IK = LU(PU(benefitRow.N, 22057), 0.02);
             } else {
                benefitRow.WK = benefitRow.N;
                benefitRow.YK = 0;
                benefitRow.IK = LU(PU(benefitRow.N, 27571), 0.02);
             }
             benefitRow.MK = benefitRow.HK = 0;
          } else {
             if (!hasSpouse && !hasMinorDependant) {
                benefitRow.MK = benefitRow.N;
                benefitRow.HK = 0;
                benefitRow.IK = LU(PU(benefitRow.N, 27571), 0.02);
             } else {
                benefitRow.HK = benefitRow.N;
                benefitRow.MK = 0;
                benefitRow.IK = LU(PU(benefitRow.N, 33086), 0.02);
             }
             benefitRow.YK = benefitRow.WK = 0;
          }
          benefitRow.TK = PU(benefitRow.AK, benefitRow.IK);
          // Lines PK through BZ are filled only when the INF440 entry is present on the ONTR row,
          // and zeroed otherwise.
          if (XV(benefitRow, INF440)) {
             benefitRow.PK = benefitRow.TK;
             benefitRow.UK = benefitRow.PK + benefitRow.JK;
             benefitRow.VK = benefitRow.QK;
             benefitRow.XZ = PU(benefitRow.UK, benefitRow.VK);
             benefitRow.KZ = benefitRow.V;
             benefitRow.BZ = PU(benefitRow.XZ, benefitRow.KZ);
          } else {
             benefitRow.PK = 0;
             benefitRow.UK = 0;
             benefitRow.VK = 0;
             benefitRow.XZ = 0;
             benefitRow.KZ = 0;
             benefitRow.BZ = 0;
          }
          summary.NZ = benefitRow.QZ = PU(benefitRow.TK, benefitRow.BZ);
          // VZ is computed only when age is 18 or more and the INF66 entry is present: 143 or 221,
          // passed to PU with 1% of the income above 38600 or 49628.
          if (age >= 18)
             if (XV(onBenRow, INF66))
                if (!hasSpouse && !hasMinorDependant)
                   summary.VZ = PU(143, PU(benefitRow.N, 38600) * 0.01);
                else
                   summary.VZ = PU(221, PU(benefitRow.N, 49628) * 0.01);
             else
                summary.VZ = 0;
          else
             summary.VZ = 0;
          // The three annual amounts are averaged over 12 months. Example: NZ 600, VZ 0 and JZ 600
          // give 100.
          summary.KB = (summary.NZ + summary.VZ + summary.JZ) / 12;
       }
       /// <summary>
       /// Rebuilds form.RK and form.DK from the dependant rows unless the INF257 entry is present.
       /// eligible is false only when JU and L.UZ both hold and V.YZ is not above QK.BZ.
       /// </summary>
       private void UpdateActivityAmounts(ZenleRex.TaxEngine2014.TaxDataRep.JXQ form) {
          if (XV(form, INF257))
             return;
          double maxPerChild = 541;
          bool eligible = !JU || !L.UZ || V.YZ > QK.BZ;
          double total = 0, extraTotal = 0;
          foreach (System.Data.DataRow row in L.RQ.Dependant.Rows) {
             ZenleRex.TaxEngine2014.TaxDataRep.KVB dependant = row as ZenleRex.TaxEngine2014.TaxDataRep.KVB;
             if (dependant.WZ() || dependant.C.Length != 8)
                continue;
             int birthYear = System.Convert.ToInt32(dependant.C.Substring(0, 4));
             // Rows with S equal to INF31, VZ() false and RMR.Z minus the year below 18 add to
             // both totals. Other rows where that difference is 16 or less add to total only.
             if (!dependant.VZ() && dependant.S.Equals(INF31) && RMR.Z - birthYear < 18) {
                double childAmount = 0;
                if (!dependant.JB())
                   childAmount += dependant.CK;
                if (!dependant.VB())
                   childAmount += dependant.RK;
                // Each child adds at most 541 to total. Example: 700 adds 541 to total and 541 to
                // extraTotal, while 80 adds 80 to total and nothing to extraTotal.
                if (childAmount <= maxPerChild)
                   total += childAmount;
                else
                   total += maxPerChild;
                if (childAmount >= 100)
                   extraTotal += maxPerChild;
             } else if (RMR.Z - birthYear <= 16) {
                double childAmount = 0;
                if (!dependant.JB())
                   childAmount += dependant.CK;
                if (!dependant.VB())
                   childAmount += dependant.RK;
                if (childAmount <= maxPerChild)
                   total += childAmount;
                else
                   total += maxPerChild;
             }
          }
          // L.HQ is set only around the four writes and then given back its earlier value.
          bool previousSuspend = L.HQ;
          L.HQ = true;
          if (eligible) {
             if (!UJ(form.RK, total))
                form.RK = total;
             if (!UJ(form.DK, extraTotal))
                form.DK = extraTotal;
          } else {
             if (!UJ(form.RK, 0))
                form.RK = 0;
             if (!UJ(form.DK, 0))
                form.DK = 0;
          }
          L.HQ = previousSuspend;
       }
       protected override void GN() {
          base.GN();
          ZenleRex.TaxEngine2014.TaxDataRep.RKQ worksheet = L.RQ.PWS.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.RKQ;
          if (worksheet == null)
             return;

          for (int part = 1; part < 6; part++)
             for (int line = 1; line < 7; line++)
                worksheet[INF444 + part + PSR.G + line] = 0;
          double premium = 0;
          double income = 0;
          income = BK.EK;
          worksheet.PZ = income;
          // The flat bands and the ramps between them leave exactly 20000 unmatched, so it stays
          // 0. Example: 22000 gives (22000 - 20000) * 0.06 = 120, 37000 gives 60 + 300 = 360, and
          // 48300 gives 75 + 450 = 525.
          if (income < 20000)
             premium = 0;
          if (income >= 25000 && income <= 36000)
             premium = 300;
          else if (income >= 38500 && income <= 48000)
             premium = 450;
          else if (income >= 48600 && income <= 72000)
             premium = 600;
          else if (income >= 72600 && income <= 200000)
             premium = 750;
          else if (income >= 200600)
             premium = 900;
          else if (income > 20000 && income < 25000) {
             worksheet.NZ = income;
             worksheet.LZ = worksheet.NZ - 20000;
             worksheet.JZ = worksheet.LZ * 0.06;
             premium = worksheet.JZ;
          } else if (income > 36000 && income < 38500) {
             worksheet.KB = income;
             worksheet.ZB = worksheet.KB - 36000;
             worksheet.BB = worksheet.ZB * 0.06;
             worksheet.QB = worksheet.BB + 300;
             premium = worksheet.QB;
          } else if (income > 48000 && income < 48600) {
             worksheet.DB = income;
             worksheet.FB = worksheet.DB - 48000;
             worksheet.YB = worksheet.FB * 0.25;
             worksheet.OB = worksheet.YB + 450;
             premium = worksheet.OB;
          } else if (income > 72000 && income < 72600) {
             worksheet.EB = income;
             worksheet.HB = worksheet.EB - 72000;
             worksheet.SB = worksheet.HB * 0.25;
             worksheet.IB = worksheet.SB + 600;
             premium = worksheet.IB;
          } else if (income > 200000 && income < 200600) {
             worksheet.JB = income;
             worksheet.UB = worksheet.JB - 200000;
             worksheet.VB = worksheet.UB * 0.25;
             worksheet.XQ = worksheet.VB + 750;
             premium = worksheet.XQ;
          }
          GK.YD = premium;
       }
       /// <summary>
       /// When the INF445 separator is missing, NF367 is appended. Otherwise NF372 is appended
       /// until three characters follow the separator, and the text is then cut so that exactly
       /// three remain after it.
       /// </summary>
       private string FormatAmount(double value) {
          string text = System.Convert.ToString(value);
          if (text.IndexOf(INF445) == -1)
             return text + NF367;
          while (text.Length - text.IndexOf(INF445) < 4)
             text += NF372;
          return text.Substring(0, text.IndexOf(INF445) + 4);
       }
       /// <summary>
       /// Computes two capped amounts on the OnSup row and copies them to WK.FB and WK.YB. Both
       /// sets of computed fields are zeroed first, so only the branch that runs leaves values.
       /// </summary>
       private void ComputeSupportCredits() {
          ZenleRex.TaxEngine2014.TaxDataRep.TXQ supportRow = L.RQ.OnSup.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.TXQ;
          if (supportRow == null)
             return;

          supportRow.C = 0;
          supportRow.D = 0;
          supportRow.W = 0;
          supportRow.A = 0;
          supportRow.N = 0;
          supportRow.L = 0;
          supportRow.U = 0;
          // Between 400000 and 600000, the 0.1 portion shrinks in a straight line. Example: O =
          // 500000 gives W = 100000, A = 0.5 and S = 0.5, so L is D scaled by 0.5. At or below
          // 400000 the rate is 0.45, and at 600000 or above it is 0.35.
          if (supportRow.O > 400000 && supportRow.O < 600000) {
             supportRow.C = LU(supportRow.B, 0.35);
             supportRow.D = LU(supportRow.B, 0.1);
             supportRow.W = supportRow.O - 400000;
             supportRow.M = supportRow.W;
             if (supportRow.M < 0)
                supportRow.M = 0;
             supportRow.A = supportRow.M / 200000;
             supportRow.S = 1 - supportRow.A;
             supportRow.N = supportRow.S;
             if (supportRow.N < 0)
                supportRow.N = 0;
             supportRow.L = LU(supportRow.D, supportRow.N);
             supportRow.U = supportRow.C + supportRow.L;
          } else if (supportRow.O >= 600000)
             supportRow.U = LU(supportRow.B, 0.35);
          else if (supportRow.O <= 400000)
             supportRow.U = LU(supportRow.B, 0.45);
          // When WK.GS() holds or WK.KR is not an integer, the count is 0, which makes the cap 0.
          // An exception is swallowed and leaves count as it stood.
          int count = 0;
          try {
             if (WK.GS() || !int.TryParse(WK.KR, out count))
                count = 0;
          } catch (Exception) {
          }
          // Example: a count of 2 gives a cap of 20000.
          double cap = count * 10000;
          if (supportRow.U > cap)
             supportRow.U = cap;
          WK.FB = supportRow.U;
          supportRow.XK = 0;
          supportRow.KK = 0;
          supportRow.BK = 0;
          supportRow.CK = 0;
          supportRow.DK = 0;
          supportRow.FK = 0;
          supportRow.YK = 0;
          // The second amount uses the same steps on ZK and V, with rates 0.3, 0.25 and 0.05. Its
          // count comes from WK.ZR, and each counted unit adds 3000 to the cap.
          if (supportRow.ZK > 400000 && supportRow.ZK < 600000) {
             supportRow.XK = LU(supportRow.V, 0.25);
             supportRow.KK = LU(supportRow.V, 0.05);
             supportRow.BK = supportRow.ZK - 400000;
             supportRow.QK = supportRow.BK;
             if (supportRow.QK < 0)
                supportRow.QK = 0;
             supportRow.CK = supportRow.QK / 200000;
             supportRow.RK = 1 - supportRow.CK;
             supportRow.DK = supportRow.RK;
             if (supportRow.DK < 0)
                supportRow.DK = 0;
             supportRow.FK = LU(supportRow.KK, supportRow.DK);
             supportRow.YK = supportRow.XK + supportRow.FK;
          } else if (supportRow.ZK >= 600000)
             supportRow.YK = LU(supportRow.V, 0.25);
          else if (supportRow.ZK <= 400000)
             supportRow.YK = LU(supportRow.V, 0.3);
          count = 0;
          try {
             if (WK.ES() || !int.TryParse(WK.ZR, out count))
                count = 0;
          } catch (Exception) {
          }
          cap = count * 3000;
          if (supportRow.YK > cap)
             supportRow.YK = cap;
          WK.YB = supportRow.YK;
       }
       /// <summary>
       /// The five listed keys are case labels, so they must be compile-time constants. For them
       /// the support amounts are recomputed before base.NI runs with INF446 instead of K. INF4 and
       /// any other key go to base.NI(K).
       /// </summary>
       public override bool NI(string K) {
          switch (K) {
             case INF4:
                return base.NI(K);

             case INF419:
             case INF204:
             case EII:
             case INF186:
             case INF187:
                ComputeSupportCredits();
                return base.NI(INF446);
          }
          return base.NI(K);
       }
    }
}
