/*
 * Fills a summary row of derived totals from the return's tables and stores a floored result in
 * FD.CB. The same class also runs a percentage computation on form rows and a month-banded credit,
 * and lazily loads a dataset from an embedded resource. It keeps counters and numbers in
 * ApplicationStorage, where several getters also write back, so reading them changes later
 * results. A long validation pass appends messages to a caller's StringCollection and then hands
 * the same collection to further checkers. NOK must run before the rest of POK, and FD.CB, which
 * POK sets, is read during validation.
 */
using System;
using System.IO;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Reflection;
using System.Security;
using System.Data;
using System.Security.Permissions;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO.IsolatedStorage;
using ZenleRex.TaxEngine2014;
using SeriousBit.Licensing;
using System.Management;
using Microsoft.Win32;
using NativeDatabase;
using System.Data.Common;

namespace A {
   public partial class ESB : MSB {
      /// <summary>
      /// Each of the three tables must hold at least one row, because Rows[0] throws on an empty
      /// table. NOK runs first because it writes summary.C, which is added into summary.R below.
      /// </summary>
      private void POK() {
         TaxQCDataRep.EXR summary = CD.TP_G.Rows[0] as TaxQCDataRep.EXR;
         TaxDataRep.PQQ schedule = L.RQ.UserSchedule3.Rows[0] as TaxDataRep.PQQ;
         TaxDataRep.FQQ capitalGain = L.RQ.UserCapitalGain.Rows[0] as TaxDataRep.FQQ;
         NOK(summary);
         summary.A = HJ((DataTable)L.RQ.T2017, DER.Z(22401)) + HJ((DataTable)L.RQ.T2017, DER.Z(22412));
         summary.S = PU(HJ((DataTable)L.RQ.T2017, DER.Z(22423)) + HJ((DataTable)L.RQ.T2017, DER.Z(22434)), summary.W);
         summary.PK = HJ((DataTable)L.RQ.T2017, DER.Z(22445));
         summary.UK = HJ((DataTable)L.RQ.T2017, DER.Z(22456));
         summary.KZ = schedule.JR;
         summary.QZ = schedule.HR;
         // The RL16 column DER.Z(16450) is subtracted here and then added back into summary.MK
         // further down, so it leaves this total and counts in the MK group instead.
         summary.B = EU((DataTable)CD.RL3, DER.Z(1152)) + EU((DataTable)L.RQ.T5013, DER.Z(22467)) + (EU((DataTable)CD.RL16, DER.Z(4925)) - EU((DataTable)CD.RL16, DER.Z(16450))) + EU((DataTable)CD.RL25, DER.Z(15294));
         // summary.C is the capped amount NOK has just written.
         summary.R = capitalGain.YB + schedule.UQ + schedule.KQ + schedule.QR + schedule.MR + summary.B + summary.Q + summary.C;
         summary.O = summary.R - summary.D;
         // The chain goes O = R - D, then M = O - W, N = A - S and L = M + N. For example, R=1000,
         // D=100 and W=50 give O=900 and M=850, and with A=300 and S=100, N=200, so L=1050.
         summary.M = summary.O - summary.W;
         summary.N = summary.A - summary.S;
         summary.L = summary.M + summary.N;
         summary.QK = summary.KK - (summary.ZK + summary.BK);
         summary.DK = summary.QK + summary.CK + summary.RK;
         // The four amounts and both flags are reset before branching, so the += steps below build
         // on zero. A flag holds DER.Z(390) only when its branch assigns it.
         summary.DZ = 0.0;
         summary.FZ = 0.0;
         summary.YZ = 0.0;
         summary.OZ = 0.0;
         summary.YK = DER.Z(467);
         summary.FK = DER.Z(467);
         // Each XV test sends one pair of schedule amounts either to DZ/FZ, marking FK, or to
         // YZ/OZ, marking YK. If both tests take the same route, the amounts add up: EK=10 and
         // AK=5 with neither XV set give DZ=15.
         if (TJ(schedule.KZ)) {
            if (!XV((DataRow)schedule, DER.Z(22480))) {
               summary.FK = DER.Z(390);
               summary.DZ = schedule.EK;
               summary.FZ = schedule.UK;
            }
            else {
               if (XV((DataRow)schedule, DER.Z(22480))) {
                  summary.YK = DER.Z(390);
                  summary.YZ = schedule.EK;
                  summary.OZ = schedule.UK;
               }
            }
            if (!XV((DataRow)schedule, DER.Z(22503))) {
               summary.FK = DER.Z(390);
               summary.DZ += schedule.AK;
               summary.FZ += schedule.VK;
            }
            else {
               if (XV((DataRow)schedule, DER.Z(22503))) {
                  summary.YK = DER.Z(390);
                  summary.YZ += schedule.AK;
                  summary.OZ += schedule.VK;
               }
            }
         }
         else {
            if (!summary.YQ()) {
               if (summary.FK.Equals(DER.Z(390))) {
                  summary.FK = DER.Z(467);
               }
            }
            if (!summary.WQ()) {
               if (summary.YK.Equals(DER.Z(390))) {
                  summary.YK = DER.Z(467);
               }
            }
         }
         // WK records only whether schedule.BK passes TJ.
         if (TJ(schedule.BK)) {
            summary.WK = DER.Z(390);
         }
         else {
            summary.WK = DER.Z(467);
         }
         // The second chain adds GK, MK and EK into AK, subtracts HK, PK and UK from their
         // counterparts, and sums the three differences into XZ. BZ then combines L, DK and XZ,
         // and QZ, taken from schedule.HR, is subtracted to give CZ.
         summary.GK = schedule.KZ + schedule.BK;
         summary.MK = EU((DataTable)CD.RL16, DER.Z(16450)) + EU((DataTable)CD.RL25, DER.Z(15305));
         summary.AK = summary.GK + summary.MK + summary.EK;
         summary.IK = summary.AK - summary.HK;
         summary.NK = summary.TK - summary.PK;
         summary.VK = summary.JK - summary.UK;
         summary.XZ = summary.IK + summary.NK + summary.VK;
         summary.BZ = summary.L + summary.DK + summary.XZ;
         summary.CZ = summary.BZ - summary.QZ;
         // LU receives CZ and 0.5, in the same argument shape as the percentage calls in NOK and
         // UOK.
         summary.RZ = LU(summary.CZ, 0.5);
         // A zero or negative RZ stores 0.0, so FD.CB is never negative. For example, RZ=-20 gives
         // CB=0.
         if (summary.RZ > 0.0) {
            this.FD.CB = summary.RZ;
         }
         else {
            this.FD.CB = 0.0;
         }
      }
      /// <summary>
      /// D starts as B and is capped at R, so B=800 and R=500 give D=500, which becomes summary.C.
      /// W is half of O, so O=300 gives W=150, and that value is copied to FD.CY. Requires TP1129
      /// to have a row.
      /// </summary>
      private void NOK(TaxQCDataRep.EXR summary) {
         TaxQCDataRep.AKR form = CD.TP1129.Rows[0] as TaxQCDataRep.AKR;
         form.C = LU(form.B, form.Q / 100.0);
         form.D = form.B;
         if (form.D > form.R) {
            form.D = form.R;
         }
         summary.C = form.D;
         form.W = form.O * 0.5;
         FD.CY = form.W;
      }
      /// <summary>
      /// C, D and W are the three values NOK writes, so this reflects the last NOK run.
      /// </summary>
      public bool LOK {
         get {
            ZenleRex.TaxEngine2014.TaxQCDataRep.AKR form = CD.TP1129.Rows[0] as ZenleRex.TaxEngine2014.TaxQCDataRep.AKR;
            return TJ(form.C) || TJ(form.D) || TJ(form.W);
         }
      }
      public bool JOK {
         get {
            return TJ(HJ((DataTable)CD.TP1029_8_36, DER.Z(22526)));
         }
      }
      /// <summary>
      /// Nothing changes, not even XB, unless JC equals DER.Z(22533). In the first case the whole
      /// OZ flows to LZ. In the second, the month-banded percent from VOK is applied. Otherwise
      /// every computed field is zeroed. RZ defaults to 100 when S fails TJ. For example, with S
      /// unset, RZ=100 and OZ=LU(KZ, 1.0), and ZK=30 months gives EZ=40 and IZ=LU(OZ, 0.4).
      /// </summary>
      private void UOK() {
         ZenleRex.TaxEngine2014.TaxQCDataRep.RKR row = CD.TP1029_8_36.Rows[0] as ZenleRex.TaxEngine2014.TaxQCDataRep.RKR;
         if (!JC.Equals(DER.Z(22533))) {
            return;
         }
         row.D = RMR.B;
         if (!row.DQ() && row.V.Length == 8 && (row.WQ() || row.KK.Length != 8)) {
            if (TJ(row.S)) {
               row.RZ = row.S;
            }
            else {
               row.RZ = 100.0;
            }

            row.OZ = LU(row.KZ, (row.RZ / 100.0));
            row.EZ = 0.0;
            row.IZ = 0.0;
            row.LZ = row.OZ;
         }
         else {
            if (!row.WQ() && row.KK.Length == 8) {
               if (TJ(row.S)) {
                  row.RZ = row.S;
               }
               else {
                  row.RZ = 100.0;
               }

               row.OZ = LU(row.KZ, (row.RZ / 100.0));
               row.EZ = VOK(row.ZK);
               row.IZ = LU(row.OZ, row.EZ / 100.0);
               row.LZ = row.IZ;
            }
            else {
               row.RZ = 0.0;
               row.OZ = 0.0;
               row.EZ = 0.0;
               row.IZ = 0.0;
               row.LZ = 0.0;
            }

         }
         // This runs after whichever branch was taken, so XB always includes the LZ just set, even
         // when it is zero.
         row.XB = row.LZ + row.JZ + row.UZ + row.VZ;
      }
      /// <summary>
      /// Bands are half-open, with lower bounds counted in the higher band. Below 12 months,
      /// negatives included, gives 0. Then 12–23 gives 25, 24–35 gives 40, 36–47 gives 55, 48–59
      /// gives 70, 60–71 gives 80, and 72 or more gives 85. For example, 36 months returns 55.
      /// </summary>
      private double VOK(int months) {
         if (months < 12) {
            return 0.0;
         }
         if (months >= 12 && months < 24) {
            return 25.0;
         }
         if (months >= 24 && months < 36) {
            return 40.0;
         }
         if (months >= 36 && months < 48) {
            return 55.0;
         }
         if (months >= 48 && months < 60) {
            return 70.0;
         }
         if (months >= 60 && months < 72) {
            return 80.0;
         }
         if (months >= 72) {
            return 85.0;
         }
         return 0.0;
      }
      /// <summary>
      /// GR is a static cache, so the resource is deserialized only on the first read and every
      /// later read returns the same instance. The resource name is DSB.N followed by a fixed
      /// suffix. Its contents are merged into a fresh QCNetfileDS with binary remoting format.
      /// </summary>
      public static QCNetfileDS XWK {
         get {
            if (GR != null) {
               return GR;
            }
            GR = new QCNetfileDS();
            GR.RemotingFormat = SerializationFormat.Binary;
            BinaryFormatter formatter = new BinaryFormatter();
            Assembly assembly = Assembly.GetExecutingAssembly();
            Stream stream = assembly.GetManifestResourceStream(DSB.N + DER.Z(22556));
            GR.Merge((DataSet)formatter.Deserialize(stream));
            return GR;
         }
      }
      /// <summary>
      /// Each read advances the stored counter and writes it back, so two reads never return the
      /// same sequence part. Nothing stored gives 1, a parsable value is incremented (41 becomes
      /// 42), and an unparsable value is replaced by a random number from 1 to 9998. The first two
      /// characters of IV's result, called with width 9 and '0', are replaced by the two-character
      /// ZWK prefix.
      /// </summary>
      public string KWK {
         get {
            int counter = 1;
            string stored = ApplicationStorage.U(DER.Z(22623));
            if (!string.IsNullOrEmpty(stored)) {
               if (int.TryParse(stored, out counter)) {
                  counter++;
               }
               else {
                  Random random = new Random();
                  counter = random.Next(1, 9999);
               }
            }
            string text = System.Convert.ToString(counter);
            ApplicationStorage.V(DER.Z(22623), text);
            string number = IV(text, 9, '0');
            number = ZWK + number.Substring(2);
            return number;
         }
      }
      /// <summary>
      /// A stored value is accepted only if it is exactly two characters and parses to a number
      /// from 10 to 99. So "07" parses to 7 and falls back, and any non-numeric text also falls
      /// back to DER.Z(4100).
      /// </summary>
      public string ZWK {
         get {
            string stored = ApplicationStorage.U(DER.Z(22636));
            string candidate;
            if (stored == null || stored.Length != 2) {
               candidate = DER.Z(4100);
            }
            else {
               candidate = stored;
            }

            string prefix = candidate;
            int parsed = 0;
            if (int.TryParse(prefix, out parsed) && parsed > 9 && parsed < 100) {
               return prefix;
            }
            return DER.Z(4100);
         }
      }
      /// <summary>
      /// The getter returns the stored number plus an offset taken from the two-digit prefix with a
      /// suffix appended. When the offset cannot be parsed, 11000000 is added instead. The first
      /// read with nothing stored persists 111111 without the offset, so later reads add the offset
      /// only once.
      /// </summary>
      public int BWK {
         get {
            string stored = ApplicationStorage.U(DER.Z(22657));
            int number;
            int offset;
            if (stored == null || stored.Equals(string.Empty)) {
               number = 111111;
               ApplicationStorage.V(DER.Z(22657), System.Convert.ToString(number));
               offset = 0;
               // The offset is parsed from ZWK followed by DER.Z(103). Unlike the other two paths,
               // a failed parse here adds nothing and leaves 111111.
               if (int.TryParse(ZWK + DER.Z(103), out offset))
               {
                  number += offset;
               }
               return number;
            }
            int parsed;
            if (int.TryParse(stored, out parsed)) {
               offset = 0;
               if (int.TryParse(ZWK + DER.Z(103), out offset))
               {
                  parsed += offset;
               }
               else {
                  parsed += 11000000;
               }
               return parsed;
            }
            // An unparsable stored value is not overwritten, so each read returns a new random
            // number from 111111 to 999998 plus the offset.
            Random random = new Random();
            parsed = random.Next(111111, 999999);
            int prefixOffset = 0;
            if (int.TryParse(ZWK + DER.Z(103), out prefixOffset))
            {
               parsed += prefixOffset;
            }
            else
            {
               parsed += 11000000;
            }
            return parsed;
         }
         // The value is normalized to eight characters, keeping the last eight or left-padding
         // with zeros, and its first two characters are replaced by DER.Z(569). For example, 123
         // becomes "00000123" and then DER.Z(569)+"000123".
         set {
            string text = System.Convert.ToString(value);
            if (text.Length > 8) {
               text = text.Substring(text.Length - 8);
            }
            else {
               if (text.Length < 8) {
                  text = text.PadLeft(8, '0');
               }
            }

            text = DER.Z(569) + text.Substring(2);
            ApplicationStorage.V(DER.Z(22657), System.Convert.ToString(text));
         }
      }
      /// <summary>
      /// FD.SF is rebuilt from the prefix and HF only when HF has content. Otherwise SF keeps its
      /// previous value.
      /// </summary>
      public void QWK() {
         if (!FD.RKK() && FD.HF.Length != 0) {
            FD.SF = DER.Z(22670) + FD.HF;
         }
      }
      /// <summary>
      /// L.MQ stays true while XI, QWK and TYK run in that order, so TYK sees the SF prepared by
      /// QWK. The finally block runs TS and clears MQ even if any step throws.
      /// </summary>
      public override void IS(string name, FMR mode, bool flag) {
         try {
            L.MQ = true;
            XI();
            QWK();
            TYK(name, mode, flag);
         }
         finally {
            TS();
            L.MQ = false;
         }
      }
      /// <summary>
      /// Both outputs are cleared first, so with no match they come back as "". The key is D, then
      /// DER.Z(116), then R. Rows failing the AZ or MZ tests are skipped, and the first match wins.
      /// </summary>
      private void CWK(string key, ref string secondPart, ref string firstPart) {
         secondPart = "";
         firstPart = "";
         foreach (DataRow row in L.RQ.Dependant.Rows) {
            TaxDataRep.KVB dependant = row as TaxDataRep.KVB;
            if (row != null && !dependant.AZ() && !dependant.MZ() && key.Equals(dependant.D + DER.Z(116) + dependant.R)) {
               secondPart = dependant.R;
               firstPart = dependant.D;
               break;
            }
         }
      }
      /// <summary>
      /// The 31-entry lookup is built once and cached in CER.XK. Codes map to seven result groups
      /// by index: 0–7, 8–15, 16–19, 20–23, 24–25, 26–29 and 30. A null or unknown code returns
      /// DER.Z(104).
      /// </summary>
      private string RWK(string code) {
         string value;
         if ((value = code) != null) {
            if (CER.XK == null) {
               Dictionary<string, int> map = new Dictionary<string, int>(31) { { DER.Z(497), 0 }, { DER.Z(508), 1 }, { DER.Z(519), 2 }, { DER.Z(526), 3 }, { DER.Z(535), 4 }, { DER.Z(562), 5 }, { DER.Z(587), 6 }, { DER.Z(604), 7 }, { DER.Z(1162), 8 }, { DER.Z(1186), 9 }, { DER.Z(1173), 10 }, { DER.Z(1197), 11 }, { DER.Z(1112), 12 }, { DER.Z(1125), 13 }, { DER.Z(1136), 14 }, { DER.Z(1151), 15 }, { DER.Z(839), 16 }, { DER.Z(852), 17 }, { DER.Z(861), 18 }, { DER.Z(874), 19 }, { DER.Z(883), 20 }, { DER.Z(892), 21 }, { DER.Z(903), 22 }, { DER.Z(924), 23 }, { DER.Z(943), 24 }, { DER.Z(978), 25 }, { DER.Z(1013), 26 }, { DER.Z(1034), 27 }, { DER.Z(1057), 28 }, { DER.Z(1080), 29 }, { DER.Z(1101), 30 } };
               CER.XK = map;
            }
            int index;
            if (CER.XK.TryGetValue(value, out index)) {
               switch (index) {
                  case 0:
                  case 1:
                  case 2:
                  case 3:
                  case 4:
                  case 5:
                  case 6:
                  case 7:
                     return DER.Z(237);
                  case 8:
                  case 9:
                  case 10:
                  case 11:
                  case 12:
                  case 13:
                  case 14:
                  case 15:
                     return DER.Z(241);
                  case 16:
                  case 17:
                  case 18:
                  case 19:
                     return DER.Z(245);
                  case 20:
                  case 21:
                  case 22:
                  case 23:
                     return DER.Z(426);
                  case 24:
                  case 25:
                     return DER.Z(632);
                  case 26:
                  case 27:
                  case 28:
                  case 29:
                     return DER.Z(2150);
                  case 30:
                     return DER.Z(69);
               }
            }
         }
         return DER.Z(104);
      }
      /// <summary>
      /// Every check runs and adds its own message instead of stopping at the first failure. The
      /// seven calls at the end append to the same collection.
      /// </summary>
      private void DWK(StringCollection messages) {
         DataTable slips = L.RQ.T4;
         if (slips != null) {
            // An exception in the slip loop, such as a cast of a non-double cell, ends the loop
            // silently. The checks after it still run.
            try {
               for (int index = 0; index < slips.Rows.Count; index++) {
                  if (((slips.Rows[index].IsNull(slips.Columns[DER.Z(5166)]) || slips.Rows[index][DER.Z(5166)].ToString().Length == 0) && slips.Rows[index].IsNull(slips.Columns[DER.Z(4422)]) == false && TJ((double)slips.Rows[index][DER.Z(4422)]))) {
                     messages.Add(WPC.W(YPC.WH));
                  }
                  else {
                     if (slips.Rows[index].IsNull(slips.Columns[DER.Z(5166)]) == false && GU(slips.Rows[index][DER.Z(5166)].ToString()).Equals(DER.Z(1097))) {
                        DataTable releves = L.RQ.RL1;
                        // RL1 rows are paired with T4 rows by position, so the condition applies
                        // only when RL1 has at least index+1 rows.
                        if (releves.Rows.Count > index && (releves.Rows[index].IsNull(releves.Columns[DER.Z(4925)]) || (NJ((double)releves.Rows[index][DER.Z(4925)]) && slips.Rows[index].IsNull(slips.Columns[DER.Z(4422)]) == false && TJ((double)slips.Rows[index][DER.Z(4422)]) && (slips.Rows[index].IsNull(slips.Columns[DER.Z(4474)]) == false && TJ((double)slips.Rows[index][DER.Z(4474)]) || (slips.Rows[index].IsNull(slips.Columns[DER.Z(3711)]) == false && TJ((double)slips.Rows[index][DER.Z(3711)])))))) {
                           messages.Add(WPC.W(YPC.GH));
                        }
                     }
                  }
               }
            }
            catch (Exception) {
            }
         }
         double paid = L.DR(DER.Z(22675), DER.Z(22684)) + L.DR(DER.Z(22675), DER.Z(22697));
         double claimed = L.DR(DER.Z(22675), DER.Z(22710));
         // The message fires when one amount passes TJ and the other NJ, in either order.
         if ((TJ(paid) && NJ(claimed)) || (NJ(paid) && TJ(claimed))) {
            messages.Add(WPC.W(YPC.FJ));
         }
         if (QK.KQ() || QK.M.Length == 0) {
            messages.Add(WPC.W(YPC.IH));
         }
         // The address is assembled from several optional parts, and YPC.HH is added only when
         // every part is empty.
         string address = "";
         if (SJ(QK, DER.Z(3411)).Length != 0) {
            address = SJ(QK, DER.Z(3411));
         }
         if (!QK.KQ() && QK.M.Length > 0) {
            if (!QK.CQ() && QK.S.Length > 0) {
               address += QK.M;
               address += QK.S;
            }
         }
         else {
            if (!QK.CQ() && QK.S.Length > 0) {
               address += QK.S;
            }
         }

         if (!QK.WQ() && QK.U.Length != 0) {
            address += NV(QK.U);
         }
         if (!QK.SQ() && QK.KK.Length != 0) {
            address += NV(QK.KK);
         }
         if (string.IsNullOrEmpty(address)) {
            messages.Add(WPC.W(YPC.HH));
         }
         if (string.IsNullOrEmpty(QK.ZK)) {
            messages.Add(WPC.W(YPC.SH));
         }
         if (string.IsNullOrEmpty(QK.QK) || QK.QK.Length != 6) {
            messages.Add(WPC.W(YPC.TH));
         }
         if (!QK.BK.Equals(DER.Z(1097))) {
            messages.Add(WPC.W(YPC.PH));
         }
         // YPC.NH needs both YK and WK to be missing or not ten characters long. Either valid one
         // is enough.
         if (QK.WC() || QK.YK.Length != 10) {
            if (QK.MC() || QK.WK.Length != 10) {
               messages.Add(WPC.W(YPC.NH));
            }
         }
         // Only when M has eight characters: its first four must parse and equal RMR.Z, or YPC.IT
         // is added.
         if (!FD.PW() && FD.M.Length == 8) {
            int year = 0;
            if (!int.TryParse(FD.M.Substring(0, 4), out year) || year != RMR.Z) {
               messages.Add(WPC.W(YPC.IT));
            }
         }
         if (!QK.UD() && QK.EZ.Length == 4) {
            messages.Add(WPC.W(YPC.Z));
         }
         if (WWK) {
            if (QK.NR() || (QK.XZ.Length != 8)) {
               messages.Add(WPC.W(YPC.JH));
            }
            if (QK.ER() || QK.HR() || QK.UK.Length < 2 || QK.VK.Length < 2) {
               messages.Add(WPC.W(YPC.UH));
            }
            if (NJ(FD.DK)) {
               if (!XV((DataRow)FD, DER.Z(22721))) {
                  messages.Add(WPC.W(YPC.VH));
               }
            }
            if (QK.JK != 0 && QK.JK == FD.KQ) {
               messages.Add(WPC.W(YPC.XS));
            }
         }
         if (FD.EW() || FD.D.Length == 0) {
            messages.Add(WPC.W(YPC.KS));
         }
         if (TJ(EU(DER.Z(21544), DER.Z(15294)))) {
            if (NJ(EU(DER.Z(21544), DER.Z(21951)))) {
               if (NJ(EU(DER.Z(21544), DER.Z(22730)))) {
                  messages.Add(WPC.W(YPC.ZS));
               }
            }
         }
         if (XV((DataRow)FD, DER.Z(22743)) && NJ(ED.XK) && !UJ(FD.AK, MR) && !XV((DataRow)ED, DER.Z(22756))) {
            messages.Add(WPC.W(YPC.BS));
         }
         if (FD.CZ == 5 || FD.CZ == 9) {
            if (FD.DA() || FD.MZ.Length == 0) {
               messages.Add(WPC.W(YPC.QS));
            }
         }
         if (FD.YB == 19 && SJ(DER.Z(22767), DER.Z(22782)).Length == 0) {
            messages.Add(WPC.W(YPC.CS));
         }
         if (FD.OB == 15 || FD.OB == 66) {
            if (SJ(DER.Z(22799), DER.Z(22814)).Length == 0) {
               messages.Add(WPC.W(YPC.RS));
            }
         }
         if (FD.PB == 13 || FD.PB == 22) {
            if (SJ(DER.Z(22825), DER.Z(22840)).Length == 0) {
               messages.Add(WPC.W(YPC.FS));
            }
         }
         if (FD.IQ == 16 || FD.IQ == 77) {
            if (SJ(DER.Z(22857), DER.Z(22872)).Length == 0) {
               messages.Add(WPC.W(YPC.YS));
            }
         }
         if (FD.KC == 28 && SJ(DER.Z(22883), DER.Z(22898)).Length == 0) {
            messages.Add(WPC.W(YPC.OS));
         }
         if (FD.DC == 80 && SJ(DER.Z(15108), DER.Z(22909)).Length == 0) {
            messages.Add(WPC.W(YPC.WS));
         }
         // FD.CB is the floored value POK writes, so POK must have run for this comparison to use
         // the current total.
         if (this.FD.KR > this.FD.CB && NJ(HJ((DataTable)CD.TP_G, DER.Z(22920)))) {
            messages.Add(WPC.S(YPC.FW, DER.Z(22933), DER.Z(22946), DER.Z(10581)));
         }
         if (FD.OR == 88 && SJ(DER.Z(22953), DER.Z(22968)).Length == 0) {
            messages.Add(WPC.W(YPC.GS));
         }
         if (FD.OR == 7 || FD.OR == 11 || FD.OR == 15 || FD.OR == 18 || FD.OR == 20) {
            messages.Add(WPC.W(YPC.JT));
         }
         if (XV((DataRow)FD, DER.Z(22979)) || TJ(FD.IF)) {
            if (FD.RKK() || FD.HF.Length == 0) {
               messages.Add(WPC.W(YPC.MS));
            }
         }
         if (FD.SY == 20 && !WWK) {
            messages.Add(WPC.W(YPC.ES));
         }
         if (FD.DO == 99 && SJ(DER.Z(22994), DER.Z(23009)).Length == 0) {
            messages.Add(WPC.W(YPC.AS));
         }
         if (FD.DO == 3 && SJ(DER.Z(22994), DER.Z(23020)).Length == 0 && SJ(DER.Z(22994), DER.Z(23020)).Length == 0) {
            messages.Add(WPC.W(YPC.HS));
         }
         int entryCount = L.VQ(DER.Z(16477));
         for (int entry = 0; entry < entryCount; entry++) {
            double amount = HJ(DER.Z(16477), DER.Z(4869), entry);
            if (PJ(amount)) {
               int code = IJ(DER.Z(16477), DER.Z(21149), entry);
               string firstText = L.UC(DER.Z(16477), DER.Z(21127), entry);
               string secondText = L.UC(DER.Z(16477), DER.Z(21138), entry);
               if (code == 0 || ((firstText.Length == 0 || secondText.Length == 0))) {
                  messages.Add(WPC.W(YPC.SS));
               }
            }
         }
         if (FD.IQ == 16 || FD.IQ == 77) {
            if (SJ(DER.Z(22857), DER.Z(22872)).Length == 0) {
               messages.Add(WPC.W(YPC.YS));
            }
         }
         // The loop counts named children whose code maps to a non-empty RWK result. It stops at
         // the first that maps to empty, so filled may undercount after a failure. More than six
         // counted adds YPC.TS.
         int childCount = L.VQ(DER.Z(21324));
         int filled = 0;
         for (int child = 0; child < childCount; child++) {
            string childName = L.UC(DER.Z(21324), DER.Z(21341), child);
            if (childName.Length != 0) {
               if (RWK(L.UC(DER.Z(21324), DER.Z(17300), child)).Length == 0) {
                  messages.Add(WPC.W(YPC.IS));
                  break;
               }
               else {
                  filled++;
               }
            }
         }
         if (filled > 6) {
            messages.Add(WPC.W(YPC.TS));
         }
         TaxQCDataRep.LUC form = CD.LM_3_M.Rows[0] as TaxQCDataRep.LUC;
         // When the XV flag is set, O must be five characters, W three and M non-empty. When it is
         // not set, any filled field is reported.
         if (XV(form, DER.Z(13400))) {
            if (form.RK() || (form.O.Length != 5) || form.FK() || form.W.Length != 3 || form.WK() || form.M.Length == 0) {
               messages.Add(WPC.W(YPC.PS));
            }
         }
         else {
            if (!form.RK() && form.O.Length != 0 || !form.FK() && form.W.Length != 0 || !form.WK() && form.M.Length != 0) {
               messages.Add(WPC.W(YPC.LS));
            }
         }
         // CYK is read once and reused. If DYK is false, QYK is true and FWK is false, YPC.DI
         // replaces the missing-fields message.
         string missing = CYK;
         string missingMessage = WPC.M(YPC.JS, missing);
         if (DYK) {
            if (!missing.Equals(string.Empty)) {
               messages.Add(missingMessage);
            }
         }
         else {
            if (QYK && !FWK) {
               messages.Add(WPC.W(YPC.DI));
            }
            else {
               if (!missing.Equals(string.Empty)) {
                  messages.Add(missingMessage);
               }
            }
         }
         if (QYK) {
            TaxQCDataRep.ZKR support = CD.TP_SD.Rows[0] as TaxQCDataRep.ZKR;
            if (!support.JK() && support.A.Equals(DER.Z(390)) && support.RZ() && support.U > 0) {
               messages.Add(WPC.W(YPC.TT));
            }
         }
         // The YPC.WI comparison runs only when the YPC.OI comparison passed, so at most one of
         // those two messages is added.
         if (DD) {
            if (!UJ(HJ((DataTable)CD.TP_C, DER.Z(23031)), YD.KO)) {
               messages.Add(WPC.W(YPC.OI));
            }
            else {
               if (!UJ(HJ((DataTable)RD.TP_C, DER.Z(23031)), FD.KO)) {
                  messages.Add(WPC.W(YPC.WI));
               }
            }

            if (!UJ(HJ((DataTable)CD.TP_B, DER.Z(4487)), YD.IR) || !UJ(HJ((DataTable)RD.TP_B, DER.Z(4487)), FD.IR)) {
               messages.Add(WPC.W(YPC.GI));
            }
            if (!UJ(HJ((DataTable)RD.TP_P, DER.Z(23038)), HJ((DataTable)CD.TP_P1, DER.Z(23051)))) {
               messages.Add(WPC.W(YPC.MI));
            }
            if (XV((DataTable)CD.TP_Q, DER.Z(23072)) && XV((DataTable)RD.TP_Q, DER.Z(23072))) {
               messages.Add(WPC.W(YPC.OJ));
            }
         }
         if (!FD.DM() && FD.GK.Length == 8 && !FD.GK.Substring(0, 4).Equals(RMR.B)) {
            messages.Add(WPC.W(YPC.EI));
         }
         if (MYK(0) && !EYK(0))
         {
            messages.Add(WPC.M(YPC.UP, DER.Z(366)));
         }
         if (MYK(1) && !EYK(1))
         {
            messages.Add(WPC.M(YPC.UP, DER.Z(369)));
         }
         if (WYK) {
            TaxQCDataRep.MZR eligibility = CD.VD358.Rows[0] as TaxQCDataRep.MZR;
            if (eligibility.CQ() || eligibility.W.Length == 0) {
               messages.Add(WPC.W(YPC.VP));
            }
         }
         DAK(messages);
         OAK(messages);
         OEK(messages);
         WMK(messages);
         RFK(messages);
         UDK(messages);
         TFK(messages);
      }
      /// <summary>
      /// The birth date is read as yyyymmdd from UserInfo row U. Age counts whole months up to May
      /// 31 of RMR.Z + 2, ignoring days. For example, a birth month of 6 with a reference in month
      /// 5, eighteen years later, gives 215 months, age 17, so false. An unparsable date also
      /// returns false. The limit is MY*2015 plus 55960 or 51420, chosen by WWK, so MY=2 without
      /// WWK gives 55450.
      /// </summary>
      private bool FWK {
         get {
            string birthDate = System.Convert.ToString(L.RQ.UserInfo.Rows[U][DER.Z(15515)]);
            try {
               int year = System.Convert.ToInt32(birthDate.Substring(0, 4));
               int month = System.Convert.ToInt32(birthDate.Substring(4, 2));
               int day = System.Convert.ToInt32(birthDate.Substring(6, 2));
               DateTime born = new DateTime(year, month, day);
               DateTime reference = new DateTime(RMR.Z + 2, 5, 31);
               int months = 12 * (reference.Year - born.Year) + (reference.Month - born.Month);
               int age = months / 12;
               if (age < 18)
               {
                  return false;
               }
            }
            catch (Exception) {
               return false;
            }
            double limit = FD.MY * 2015.0;
            if (WWK) {
               limit += 55960.0;
            }
            else {
               limit += 51420.0;
            }
            double income = FD.VQ + FD.DK;
            return income <= limit;
         }
      }
      /// <summary>
      /// Uses the same XV test on LM_3_M that decides which field rule DWK applies.
      /// </summary>
      public bool YWK {
         get {
            TaxQCDataRep.LUC form = CD.LM_3_M.Rows[0] as TaxQCDataRep.LUC;
            return XV((DataRow)form, DER.Z(13400));
         }
      }
   }
}
