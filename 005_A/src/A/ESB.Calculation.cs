/*
 * Fills the FD row with a long chain of amounts, most built from column totals read from the L.RQ
 * and CD tables through EU and HJ, and the rest from values set by other members of ESB. AP drives
 * one pass from top to bottom, and later fields read earlier ones: FD.VK feeds FD.EB in XGK, FD.EB
 * feeds FD.JQ and FD.VQ in KGK, and FD.VQ feeds FD.CC back in AP. XGK and KGK each run twice,
 * around IFK and FYK respectively, so the second run sees whatever those calls left in shared
 * state. Several getters also write into single-row detail tables (TP_D246, TP_D250, TP_D276,
 * TP_D297) and set code fields on FD, so reading them changes state.
 */
using System;
using System.Data;
using RQCRep = ZenleRex.TaxEngine2014.TaxDataRep;
using QRep = ZenleRex.TaxEngine2014.TaxQCDataRep;
using SeriousBit.Licensing;

namespace A
{
  public partial class ESB : MSB
  {
    /// <summary>
    /// Returns at once when FD is null; otherwise fills FD in a fixed order, because each block
    /// reads fields set by earlier blocks or helper calls. It ends by splitting FD.WO into either
    /// the GO/MO/EO/HO group or the SO/IO/TO group.
    /// </summary>
    protected override void AP()
    {
      if (FD == null) return;

      FD.ER = LU(IR,IZK);

      GWK();

      // The else binds to the inner test on YD.WF, so GF is negated only when L.CQ is false and
      // YD.WF is negative (YD.WF = -250 gives GF = 250). When L.CQ is true, GF is left as it was.
      if (DD)
      {
        FD.DK = YD.VQ;
        if (NJ(FD.DK)) FD.FK = DER.Z(3044); else FD.FK = "";
        FD.TZ = HJ((DataTable)RD.TP_Q,DER.Z(7173));
        if (!L.CQ) if (YD.WF < 0) FD.GF = -YD.WF; else FD.GF = 0;
        FD.JY = HJ((DataTable)RD.TP_Q,DER.Z(14720));
        FD.IO = YD.MO;
      }
      else
        if (!WWK)
        {
          // Reached only when DD is false and WWK is false; when WWK is true, DK and TZ keep their
          // previous values.
          FD.DK = 0;
          FD.TZ = 0;
        }

      // The nested ifs act as a logical and: VWK runs only when both JC and UC match.
      if (JC.Equals(DER.Z(1068)))
        if (UC.Equals(DER.Z(5166)))
          VWK();

      FD.AK = EU((DataTable)L.RQ.RL1,DER.Z(16450));
      double limit = LU(HJ((DataTable)L.RQ.FS10,DER.Z(1924)),XD);
      // The limit never exceeds MR, and BO falls back to 0 whenever ZU(AK, limit) fails.
      if (limit > MR) limit = MR;
      if (ZU(FD.AK,limit)) FD.BO = PU(FD.AK,limit); else FD.BO = 0;
      FD.MK = EU((DataTable)L.RQ.T4,DER.Z(3658));
      FD.HK = EU((DataTable)L.RQ.T4,DER.Z(4474));
      FD.IK = 0;
      FD.EK = 0;
      // Each row adds one amount to EK or IK, both starting from zero. A row goes to EK unless GU
      // of its column equals the given string and TJ fails for otherAmount; in that case it goes
      // to IK.
      DataRowCollection rows = IU(DER.Z(1068));
      bool hasPositive = false;
      foreach (DataRow row in rows)
      {
        double amount = Convert.ToDouble(row[DER.Z(5981)]);
        // The latch is tested on the row's original amount, before any replacement or cap below,
        // and stays true once any row passes TJ.
        if (!hasPositive) hasPositive = TJ(amount);
        // When NJ holds for the amount, the row's XV flag is off and OJ() is at least 18, the
        // amount is replaced by the sum of two other columns.
        if (NJ(amount))
          if (!XV(row,DER.Z(5994)))
            if (OJ() >= 18)
            {
              amount = Convert.ToDouble(row[DER.Z(4422)]); amount += Convert.ToDouble(row[DER.Z(1073)]);
            }
        if (XV(row,DER.Z(5994))) amount = 0;
        // Flagged rows count as zero, and every row's contribution is capped at WY.
        if (amount > WY) amount = WY;
        double otherAmount = Convert.ToDouble(row[DER.Z(3658)]);
        if (!GU(row[DER.Z(5166)].ToString()).Equals(DER.Z(1097)) || TJ(otherAmount)) FD.EK += amount;
        else FD.IK += amount;
      }

      // When no row passed TJ and IK + EK is below 3500, both are cleared. For example, 2000 +
      // 1000 = 3000 clears both, while 3000 + 600 = 3600, or exactly 3500, keeps them.
      if (!hasPositive)
        if (FD.IK + FD.EK < 3500) { FD.IK = 0; FD.EK = 0; }

      FD.TK = EU((DataTable)L.RQ.RL1,DER.Z(16428));

      DataRowCollection t4Rows = L.RQ.T4.Rows;
      DataRowCollection rl1Rows = L.RQ.RL1.Rows;
      // Rows[0] requires QC_NETFILE to hold a row, and the as-cast yields null for a row of
      // another type, which makes the writes to netFileRow.C throw.
      QRep.VUC netFileRow = CD.QC_NETFILE.Rows[0] as QRep.VUC;
      // Pairs T4 and RL1 rows by position only and stops at the shorter table. Each pair sets
      // rl1Row.L to N, to R or to 0. netFileRow.C ends with whatever the last pair that touched it
      // wrote.
      for (int index = 0; index < t4Rows.Count && index < rl1Rows.Count; index++)
      {
        RQCRep.HKQ rl1Row = L.RQ.RL1.Rows[index] as RQCRep.HKQ;
        DataRow t4Row = t4Rows[index];
        // Taken when PZ() is false and TJ holds for N; L copies N, C is cleared, and the T4 tests
        // below are skipped.
        if (!rl1Row.PZ())
          if (TJ(rl1Row.N))
          {
            rl1Row.L = rl1Row.N;
            netFileRow.C = "";
            continue;
          }

        if (!XV(t4Row,DER.Z(5994)))
          if (rl1Row.R > OY)
          {
            rl1Row.L = rl1Row.R;
            netFileRow.C = "";
            continue;
          }

        // Falling through means L becomes 0. C is set to the given string only when the T4 flag is
        // set and UJ(R, XK) fails; otherwise it keeps its earlier value.
        if (XV(t4Row,DER.Z(5994)))
          if (!UJ(rl1Row.R,rl1Row.XK)) netFileRow.C = DER.Z(390);
        rl1Row.L = 0;
      }

      // Recomputed because the loop has just rewritten rl1Row.L, so the value from before the loop
      // is discarded.
      FD.TK = EU((DataTable)L.RQ.RL1,DER.Z(16428));

      FD.JK = UWK + EU((DataTable)L.RQ.RL1,DER.Z(4925)) + EU((DataTable)L.RQ.RL1,DER.Z(23083)) + EU((DataTable)CD.RL25,DER.Z(23293));
      double line104Amount = HJ((DataTable)L.RQ.UserT1Line104,DER.Z(15232));
      // PK is set only when TJ holds; otherwise it keeps whatever it held before.
      if (TJ(line104Amount)) FD.PK = DER.Z(390);
      FD.VK = FD.JK + FD.UK + line104Amount + HJ((DataTable)CD.QC_NETFILE,DER.Z(23828));
      FD.KZ = BGK;
      FD.XZ = FD.KZ + FD.BZ;
      FD.QZ = HWK;
      // Captured once here and passed to both XGK calls, so later changes to FD.QZ do not reach
      // them.
      double baseAmount = FD.QZ;
      FD.RZ = PWK;
      FD.EZ = EU((DataTable)CD.RL6,DER.Z(4925));
      FD.AZ = PU(EU((DataTable)L.RQ.UserT4E,DER.Z(4422)),EU((DataTable)L.RQ.UserT4E,DER.Z(13349)));
      FD.HZ = EU((DataTable)L.RQ.UserT4AOAS,DER.Z(4500));
      FD.SZ = EU((DataTable)CD.RL2,DER.Z(22684));
      FD.IZ = EU((DataTable)CD.RL2,DER.Z(4925)) + EU((DataTable)CD.RL2,DER.Z(23694)) + EU((DataTable)CD.RL2,DER.Z(23707)) + EU((DataTable)CD.RL2,DER.Z(23847)) + EU((DataTable)CD.RL3,DER.Z(22710)) + EU((DataTable)CD.RL16,DER.Z(16406)) + HJ((DataTable)L.RQ.UserT1Line115,DER.Z(4377)) + HJ((DataTable)L.RQ.UserT1Line115,DER.Z(13264)) + HJ((DataTable)L.RQ.UserT1Line115,DER.Z(13876)) + HJ((DataTable)L.RQ.UserT1Line115,DER.Z(5439));
      FD.PZ = EU((DataTable)CD.RL3,DER.Z(21951)) + EU((DataTable)CD.RL16,DER.Z(22684)) + EU((DataTable)CD.RL25,DER.Z(21951)) + EU(DER.Z(29),DER.Z(5248)) / NR + FD.JZ;
      FD.NZ = EU((DataTable)CD.RL3,DER.Z(22730)) + EU((DataTable)CD.RL16,DER.Z(22697)) + EU((DataTable)CD.RL25,DER.Z(22730)) + EU(DER.Z(29),DER.Z(14707)) / JR + FD.UZ;
      FD.LZ = LU(EU((DataTable)CD.RL3,DER.Z(21951)),NR) + LU(EU((DataTable)CD.RL3,DER.Z(22730)),JR) + EU((DataTable)CD.RL16,DER.Z(1152)) + EU(DER.Z(29),DER.Z(5248)) + EU(DER.Z(29),DER.Z(14707)) + LU(EU((DataTable)CD.RL25,DER.Z(21951)),NR) + LU(EU((DataTable)CD.RL25,DER.Z(22730)),JR) + LU(FD.JZ,NR) + LU(FD.UZ,JR);
      FD.XB = EU((DataTable)CD.RL3,DER.Z(16406)) + EU((DataTable)CD.RL3,DER.Z(4914)) + EU((DataTable)CD.RL3,DER.Z(16417)) + EU((DataTable)CD.RL3,DER.Z(16450)) + EU((DataTable)CD.RL16,DER.Z(16417)) + EU((DataTable)CD.RL16,DER.Z(23860)) + EU((DataTable)CD.RL1O,DER.Z(23616));
      FD.ZB = FD.XB + FD.KB;

      POK();
      // YGK sets OD.M, which the next line reads, so the order matters. With OD.R = 1000, OD.D =
      // 300 and OD.O = 200, M = 500 and RB = 500; a negative M gives RB = 0.
      YGK();

      if (OD.M > 0) FD.RB = OD.M; else FD.RB = 0;
      FD.DB = EU((DataTable)CD.RL5,DER.Z(4925)) + EU((DataTable)CD.RL5,DER.Z(15294));
      FD.SC = FD.EC + FD.HC;
      FD.FB = TWK;

      QRep.QXR d207Row = CD.TP_D207.Rows[0] as QRep.QXR;
      DataRow d154Row = CD.TP_D154.Rows[0];
      // W is reset before the first XGK. XGK then runs again after IFK with the same baseAmount,
      // so its totals are recomputed on top of whatever IFK changed.
      d207Row.W = 0;
      XGK(baseAmount);
      IFK();
      XGK(baseAmount);
      double creditAmount = CK.S;

      // The else binds to the inner if: with UU set, the credit is zeroed when VQ exceeds DK, and
      // otherwise replaced by QK.QZ only when NJ holds.
      if (UU)
        if (FD.VQ > FD.DK) creditAmount = 0;
        else if (NJ(creditAmount)) creditAmount = QK.QZ;

      FD.ZC = creditAmount + EU(CF,DER.Z(23512));
      // DGK reads the D246 and D250 rows that the CGK and RGK getters fill during KGK, so it has
      // to follow the XGK calls above.
      FD.XC = DGK;
      FD.CC = FD.VQ + FD.XC + FD.ZC;
      VFK();
      FD.FC = FD.YC + FD.OC + FD.WC;
      // Yields 0 when none of YC, OC or WC passes TJ, and 1, 3 or 4 when exactly one does. Any
      // second one gives 80, e.g. YC then WC gives 1 and then 80.
      int code = TJ(FD.YC) ? 1 : 0;
      if (TJ(FD.OC)) code = code == 0 ? 3 : 80;
      if (TJ(FD.WC)) code = code == 0 ? 4 : 80;
      FD.DC = code;
      IYK();
      FD.CR = HJ((DataTable)CD.TP_D154,DER.Z(4709));
      FD.FR = HJ((DataTable)L.RQ.T1206,DER.Z(13375));
      FD.BR = FD.QR + FD.CR + FD.DR + FD.FR + FD.YR;
      FD.WR = ZGK;
      FD.GR = FD.FC + FD.SC + FD.TC + FD.KR + FD.ZR + FD.BR + FD.WR;
      FD.MR = PU(FD.CC,FD.GR);

      RAK();

      FD.AR = EU((DataTable)CD.RL5,DER.Z(16428)) + BYK();

      // AR is capped at HR only when ZU holds for the pair.
      if (ZU(FD.AR,HR)) FD.AR = HR;
      FD.HR = PU(FD.ER,FD.AR);

      CMK();

      FD.NR = FD.KD + FD.ZD + FD.BD;
      FD.JR = PU(V.M + V.S,FD.UR);
      // QD is zeroed unless the UserFedWorkSheet flag is set. When it is set, QD comes from LU(KD,
      // IZK) if FD's flag is off; if FD's flag is on, QD is kept unless it exceeds KD.
      if (!XV((DataTable)L.RQ.UserFedWorkSheet,DER.Z(12562))) FD.QD = 0;
      else
        if (!XV((DataRow)FD,DER.Z(23873))) FD.QD = LU(KD,IZK);
        else
          if (FD.QD > KD) FD.QD = LU(KD,IZK);

      // MGK sets FD.VD, which GGK copies into OD.DZ. The value is then replaced by FD.JD + FD.UD
      // further down.
      MGK();
      YAK();
      HEK();

      FD.YD = FD.HR + FD.IR + FD.NR + FD.JR + FD.QD + FD.RD + FD.DD + FD.FD;
      FD.OD = LU(FD.YD,0.2);
      FFK();
      if (FD.WD > ZD) FD.WD = ZD;
      GGK();

      FD.ND = FD.OD + FD.WD + FD.GD + FD.MD + FD.SD + FD.TD + FD.PD;

      LGK();

      FD.VD = FD.JD + FD.UD;
      FD.QF = FD.ND;
      FD.CF = PU(FD.VD,FD.QF);

      AMK();
      EGK();

      FD.DF = LU(FD.PZ,UR) + ZMK(FD.NZ,VR);
      FD.FF = EU((DataTable)CD.RL26,DER.Z(15294));

      FGK();

      FD.OF = FD.RF + FD.DF + FD.FF + FD.YF;
      FD.WF = FD.CF - FD.OF;
      if (DD)
        if (FD.WF < 0) FD.GF = 0;
      // GF survives only when WWK is true and, if DD is set, WF is not negative.
      if (!WWK) FD.GF = 0;

      HMK();

      // IF takes QD only when RKK() is false, HF is non-empty and FD's flag is off; every other
      // path sets 0.
      if (!FD.RKK())
        if (FD.HF.Length != 0)
          if (!XV((DataRow)FD,DER.Z(23886))) FD.IF = QD;
          else FD.IF = 0;
        else FD.IF = 0;
      else FD.IF = 0;
      FD.PF = HJ(DER.Z(20953),DER.Z(4000)) + HJ(DER.Z(20953),DER.Z(13314));
      FD.JF = EU((DataTable)CD.RL19,DER.Z(4925)) + EU((DataTable)CD.RL19,DER.Z(15294)) + EU((DataTable)CD.RL19,DER.Z(15305)) + EU((DataTable)CD.RL19,DER.Z(16406));
      FD.VF = FD.XY + FD.KY + FD.ZY + FD.BY + FD.QY + FD.CY;
      FD.UF = IGK;
      FD.DY = 0;
      // DY is reset first and filled only when HK is below ER.
      if (FD.HK < ER) FD.DY = HJ(DER.Z(23905),DER.Z(23916));

      LMK();
      REK();
      FD.YY = SD.ZC;

      SGK();

      FD.TY = FD.MF + FD.IF + FD.PF + FD.JF + FD.VF + FD.DY + FD.FY + FD.AY + FD.YY;
      FD.PY = EU((DataTable)L.RQ.RL1,DER.Z(4914)) + EU((DataTable)CD.RL2,DER.Z(22710)) + EU((DataTable)CD.RL6,DER.Z(1126)) + EU((DataTable)CD.RL25,DER.Z(1152)) + EU((DataTable)L.RQ.UserT4E,DER.Z(4435)) + EU((DataTable)L.RQ.UserT4AOAS,DER.Z(4435));
      FD.LY = PU(FD.PY,FD.NY);
      // KMK runs only when TJ holds for both AK.PK and AK.TK.
      if (TJ(AK.PK))
        if (TJ(AK.TK)) KMK();
      FD.XO = ZK.L;

      OMK();
      VEK();

      FD.ZO = WD.NK;

      BEK();
      GYK();

      FD.RO = PGK;
      FD.FO = FD.LY + FD.JY + FD.UY + FD.VY + FD.XO + FD.KO + FD.ZO + FD.BO + FD.QO + FD.CO + FD.RO;

      JGK();

      FD.OO = FD.FO + FD.YO;
      FD.WO = FD.TY - FD.OO;
      // When L.CQ is true the whole split is skipped and these fields keep their earlier values. A
      // negative WO such as -1200 makes GO 1200; MO is capped at GO.
      if (!L.CQ)
        if (FD.WO < 0)
        {
          FD.SO = 0;
          FD.TO = 0;
          FD.PO = 0;
          FD.GO = -FD.WO;
          if (FD.MO > FD.GO) FD.MO = FD.GO;
          FD.EO = PU(FD.GO,FD.MO);
          // HO takes EO only when the flag is set and EO is at most 3000; both paths return.
          if (XV((DataRow)FD,DER.Z(23931)))
            if (FD.EO <= 3000) { FD.HO = FD.EO; return; }
          FD.HO = 0; return;
        }
        else
        {
          FD.GO = 0;
          FD.MO = 0;
          FD.EO = 0;
          FD.HO = 0;
          FD.GO = FD.EO = 0;
          // For a non-negative WO the negative-side fields are cleared, SO copies WO, and IO is
          // capped at SO before TO is derived.
          FD.SO = FD.WO;
          if (FD.IO > FD.SO) FD.IO = FD.SO;
          FD.TO = PU(FD.SO,FD.IO);
        }
    }

    /// <summary>
    /// Rebuilds FD.EB from FD.VK, the passed amount and seventeen other FD fields, then lets KGK
    /// derive LQ, JQ and VQ from it. EEK runs before GB and EB are summed, and OGK before ZQ reads
    /// OD.GK.
    /// </summary>
    private void XGK(double amount)
    {

      QRep.VUC netFileRow = CD.QC_NETFILE.Rows[0] as QRep.VUC;

      FD.WB = NWK;

      EEK();

      FD.GB = HJ(DER.Z(15132),DER.Z(3610));
      FD.EB = FD.VK + amount + FD.RZ + FD.EZ + FD.AZ + FD.HZ + FD.SZ + FD.IZ + FD.TZ + FD.LZ + FD.ZB + FD.QB + FD.CB + FD.RB + FD.DB + FD.FB + FD.WB + FD.GB;
      FD.HB = JWK;
      FD.SB = EU((DataTable)L.RQ.RL1,DER.Z(16406));
      FD.TB = FD.SB + FD.IB;
      FD.JB = LWK;
      FD.VB = HJ((DataTable)L.RQ.UserSchedule7,DER.Z(5166));
      FD.UB = HJ((DataTable)L.RQ.UserSchedule7,DER.Z(4535)) + HJ((DataTable)L.RQ.UserSchedule7,DER.Z(4661));

      OGK();

      FD.ZQ = OD.GK;
      FD.RQ = EU((DataTable)CD.RL15,DER.Z(3645));
      FD.CQ = FD.RQ + FD.DQ + FD.FQ;

      OFK();

      // WQ is zeroed before KGK adds it into LQ.
      FD.WQ = 0;

      // KGK runs before and after FYK, so FD.VQ is recomputed with whatever FYK changed.
      KGK(netFileRow);
      FYK();
      KGK(netFileRow);
    }

    /// <summary>
    /// Reading HQ and TQ runs the CGK and RGK getters, which fill the D246 and D250 rows and set
    /// FD.IQ. LQ sums fifteen fields, and VQ adds UQ to the result of PU(EB, LQ).
    /// </summary>
    private void KGK(QRep.VUC netFileRow)
    {
      FD.MQ = V.DK;
      FD.GQ = PU(FD.MQ + FD.EQ,netFileRow.KK);

      QAK();
      HGK();

      FD.SQ = HJ(DER.Z(20953),DER.Z(5981)) + OD.WR;

      KAK();

      FD.HQ = CGK;
      FD.TQ = RGK;

      IEK();

      FD.LQ = FD.HB + FD.TB + FD.JB + FD.VB + FD.ZQ + FD.QQ + FD.CQ + FD.OQ + FD.WQ + FD.GQ + FD.AQ + FD.HQ + FD.SQ + FD.TQ + FD.NQ;
      FD.JQ = PU(FD.EB,FD.LQ);
      FD.VQ = FD.JQ + FD.UQ;
    }

    /// <summary>
    /// Fills the D297 row and returns the sum of 23 of its fields. row.O folds in Q and C, so those
    /// two are not added again. WGK must run before row.BK reads OD.PK.
    /// </summary>
    private double ZGK
    {
      get
      {
        QRep.OXR row = CD.TP_D297.Rows[0] as QRep.OXR;
        double total = 0;
        row.B = BK.Q;
        row.Q = LU(BK.C,0.5);
        row.C = HJ((DataTable)CD.TP1129,DER.Z(4869));
        row.O = row.Q + row.C + row.R + row.D;
        WGK();
        row.V = BK.RK + BK.YK + BK.GK;
        row.BK = OD.PK;

        total = row.B + row.O + row.W + row.M + row.A + row.S + row.N + row.L + row.U + row.V + row.XK + row.KK + row.ZK + row.BK + row.QK + row.CK + row.RK + row.DK + row.FK + row.YK + row.WK + row.GK + row.MK;

        // FD.OR gets the code of the only field that passes TJ, or 88 once a second one does. MK
        // alone gives 88 as well. For example, W alone gives 3, and W with N gives 88.
        int code = 0;
        if (TJ(row.B)) code = 1;
        if (TJ(row.O)) code = code == 0 ? 2 : 88;
        if (TJ(row.W)) code = code == 0 ? 3 : 88;
        if (TJ(row.M)) code = code == 0 ? 4 : 88;
        if (TJ(row.A)) code = code == 0 ? 5 : 88;
        if (TJ(row.S)) code = code == 0 ? 6 : 88;
        if (TJ(row.N)) code = code == 0 ? 7 : 88;
        if (TJ(row.L)) code = code == 0 ? 8 : 88;
        if (TJ(row.U)) code = code == 0 ? 9 : 88;
        if (TJ(row.V)) code = code == 0 ? 12 : 88;
        if (TJ(row.XK)) code = code == 0 ? 13 : 88;
        if (TJ(row.KK)) code = code == 0 ? 14 : 88;
        if (TJ(row.ZK)) code = code == 0 ? 15 : 88;
        if (TJ(row.BK)) code = code == 0 ? 16 : 88;
        if (TJ(row.QK)) code = code == 0 ? 17 : 88;
        if (TJ(row.CK)) code = code == 0 ? 18 : 88;
        if (TJ(row.RK)) code = code == 0 ? 19 : 88;
        if (TJ(row.DK)) code = code == 0 ? 20 : 88;
        if (TJ(row.FK)) code = code == 0 ? 22 : 88;
        if (TJ(row.YK)) code = code == 0 ? 23 : 88;
        if (TJ(row.WK)) code = code == 0 ? 24 : 88;
        if (TJ(row.GK)) code = code == 0 ? 25 : 88;
        if (TJ(row.MK)) code = 88;
        FD.OR = code;
        return total;
      }
    }

    /// <summary>
    /// Adds R from each RL1 row for which both JJ(O) and UJ(R, sum of six columns) hold; an empty
    /// table gives 0. The typed foreach casts every row and throws on a row of another type.
    /// </summary>
    private double BGK
    {
      get
      {
        double total = 0;
        foreach (RQCRep.HKQ row in L.RQ.RL1.Rows)
        {
          if (JJ(row.O))
            if (UJ(row.R,row.XK + row.KK + row.ZK + row.RK + row.EK + row.AK)) total += row.R;
        }
        return total;
      }
    }

    /// <summary>
    /// Returns 0 when no listed field passes TJ, the field's code when exactly one does, and 77 for
    /// two or more. For example, C alone gives 5, and C with V gives 77.
    /// </summary>
    private int QGK(QRep.RXR row)
    {
      int code = 0;
      if (TJ(row.B)) code = 3;
      if (TJ(row.Q)) code = code == 0 ? 4 : 77;
      if (TJ(row.C)) code = code == 0 ? 5 : 77;
      if (TJ(row.R)) code = code == 0 ? 6 : 77;
      if (TJ(row.D)) code = code == 0 ? 7 : 77;
      if (TJ(row.S)) code = code == 0 ? 8 : 77;
      if (TJ(row.N)) code = code == 0 ? 9 : 77;
      if (TJ(row.U)) code = code == 0 ? 11 : 77;
      if (TJ(row.V)) code = code == 0 ? 12 : 77;
      if (TJ(row.XK)) code = code == 0 ? 14 : 77;
      if (TJ(row.KK)) code = code == 0 ? 15 : 77;
      if (TJ(row.QK)) code = code == 0 ? 16 : 77;
      return code;
    }

    /// <summary>
    /// Writes five fields of the D246 row and returns the sum of sixteen; the other eleven add
    /// whatever they already hold.
    /// </summary>
    private double CGK
    {
      get
      {
        QRep.CXR row = CD.TP_D246.Rows[0] as QRep.CXR;
        row.B = EU((DataTable)L.RQ.UserT4AOAS,DER.Z(3976));
        row.Q = EU((DataTable)CD.RL5,DER.Z(16450));
        row.N = EU((DataTable)L.RQ.UserT4E,DER.Z(13083));
        row.U = EU((DataTable)CD.RL5,DER.Z(23266));
        row.V = EU((DataTable)CD.RL6,DER.Z(16406));
        return row.B + row.Q + row.C + row.R + row.D + row.O + row.W + row.M + row.A + row.S + row.N + row.L + row.U + row.V + row.XK + row.KK;
      }
    }

    private double RGK
    {
      get
      {
        // S and QK are stored as sums of other fields, and the return adds S and QK in place of
        // their parts, so each part counts once. QGK sees these derived values when it sets FD.IQ.
        QRep.RXR row = CD.TP_D250.Rows[0] as QRep.RXR;
        row.B = V.FZ;
        row.Q = HJ(DER.Z(4744),DER.Z(4037));
        row.C = EU((DataTable)CD.RL2,DER.Z(1152));
        row.R = V.CZ;
        row.S = row.O + row.W + row.M + row.A;
        row.L = EU((DataTable)CD.RL20,DER.Z(15294));
        row.QK = row.ZK + row.BK + row.L;
        FD.IQ = QGK(row);
        return row.B + row.Q + row.C + row.R + row.D + row.S + row.N + row.U + row.V + row.XK + row.KK + row.QK;
      }
    }

    private double DGK
    {
      get
      {
        double total = 0;
        QRep.DXR d276Row = CD.TP_D276.Rows[0] as QRep.DXR;
        QRep.RXR d250Row = CD.TP_D250.Rows[0] as QRep.RXR;
        QRep.CXR d246Row = CD.TP_D246.Rows[0] as QRep.CXR;
        d276Row.Q = EU((DataTable)CD.RL5,DER.Z(1152));
        // Copies R and W from the D246 row and V from the D250 row, so those rows must already be
        // filled. FD.KC follows the same code pattern, with 28 for two or more.
        d276Row.C = d246Row.R;
        d276Row.R = d246Row.W;
        d276Row.D = d250Row.V;
        d276Row.S = HJ((DataTable)CD.TP_N,DER.Z(23950));
        total = d276Row.Q + d276Row.C + d276Row.R + d276Row.D + d276Row.O + d276Row.W + d276Row.M + d276Row.S;
        int code = 0;
        if (TJ(d276Row.Q)) code = 1;
        if (TJ(d276Row.C)) code = code == 0 ? 2 : 28;
        if (TJ(d276Row.R)) code = code == 0 ? 3 : 28;
        if (TJ(d276Row.D)) code = code == 0 ? 4 : 28;
        if (TJ(d276Row.O)) code = code == 0 ? 5 : 28;
        if (TJ(d276Row.W)) code = code == 0 ? 6 : 28;
        if (TJ(d276Row.M)) code = code == 0 ? 7 : 28;
        if (TJ(d276Row.S)) code = code == 0 ? 9 : 28;
        FD.KC = code;
        return total;
      }
    }

    /// <summary>
    /// For each RL10 row, S (0 when VK() holds) goes to largeTotal if it is above 1. Otherwise C
    /// and R, each zeroed when FK() or WK() holds, go to smallTotal. For example, S = 0.5 sends C
    /// and R to smallTotal.
    /// </summary>
    private void FGK()
    {
      double smallTotal = 0;
      double largeTotal = 0;
      DataTable table = CD.RL10;
      for (int index = 0; index < table.Rows.Count; index++)
      {
        QRep.XVC row = table.Rows[index] as QRep.XVC;
        double largeValue = !row.VK() ? row.S : 0;
        if (largeValue > 1) largeTotal += largeValue;
        else
        {
          double firstValue = !row.FK() ? row.C : 0;
          smallTotal += firstValue;
          double secondValue = !row.WK() ? row.R : 0;
          smallTotal += secondValue;
        }
      }
      // Each total is capped at 5000 on its own. If together they still exceed 5000, smallTotal is
      // replaced by PU(5000, largeTotal). YF is then capped at 1250.
      if (largeTotal > 5000) largeTotal = 5000;
      if (smallTotal > 5000) smallTotal = 5000;
      if (smallTotal + largeTotal > 5000) smallTotal = PU(5000,largeTotal);
      FD.YF = LU(smallTotal,0.15) + LU(largeTotal,0.25);
      if (FD.YF > 1250) FD.YF = 1250;
    }

    private void YGK()
    {
      OD.R = CK.DK;
      OD.W = OD.D + OD.O;
      OD.M = OD.R - OD.W;
    }

    /// <summary>
    /// OD.DK is replaced by V.BK only when UJ fails for the pair and OD's flag is off. L.HQ is
    /// forced true around that write and then restored. OD.GK, derived last, is read by XGK as
    /// FD.ZQ.
    /// </summary>
    private void OGK()
    {
      if (!UJ(OD.DK,V.BK))
        if (!XV((DataRow)OD,DER.Z(23963)))
        {
          bool previous = L.HQ; L.HQ = true;
          OD.DK = V.BK;
          L.HQ = previous;
        }
      OD.WK = OD.FK + OD.YK;
      OD.GK = PU(OD.DK,OD.WK);
    }

    /// <summary>
    /// Called from ZGK before row.BK reads OD.PK. PK takes the smaller of EK and TK, with EK kept
    /// on a tie; EK = 400 and TK = 300 give 300.
    /// </summary>
    private void WGK()
    {
      OD.MK = RF;
      OD.AK = DF;
      OD.HK = PU(OD.MK,OD.EK);
      OD.IK = LU(OD.HK,FF);
      OD.TK = PU(OD.MK,OD.IK);
      if (OD.EK > OD.TK) OD.PK = OD.TK; else OD.PK = OD.EK;
    }

    /// <summary>
    /// An OJ() value of at least 65 keeps ZK in NK. VK is cleared unless the value is exactly 65,
    /// and JK is set only at exactly 65. The CZ, RZ and WZ steps are each capped in turn, and the
    /// final value goes to FD.GD.
    /// </summary>
    private void GGK()
    {
      int age = OJ();
      OD.QZ = OF;
      if (age >= 65) OD.NK = OD.ZK; else OD.NK = 0;
      if (age != 65) OD.VK = 0;
      OD.XZ = PU(OD.NK,OD.VK);
      if (age == 65) OD.JK = OD.XZ;
      OD.BZ = PU(OD.XZ,OD.KZ);
      OD.CZ = PU(OD.BZ,OD.QZ);
      if (OD.CZ > WF) OD.CZ = WF;
      OD.RZ = LU(OD.CZ,YF);
      if (OD.RZ > GF) OD.RZ = GF;
      OD.DZ = FD.VD;
      OD.FZ = FD.HR + FD.IR + FD.NR;
      OD.YZ = LU(OD.FZ,MF);
      OD.OZ = PU(OD.DZ,OD.YZ);
      OD.WZ = OD.RZ;
      if (OD.WZ > OD.OZ) OD.WZ = OD.OZ;
      FD.GD = OD.WZ;
    }

    /// <summary>
    /// Clears all eighteen OD fields, then fills only one group, chosen by OD.LZ (a copy of FD.MR).
    /// HF is tested first, so a value above both HF and AF lands in the first group. A value equal
    /// to HF falls through to the AF test.
    /// </summary>
    private void MGK()
    {
      OD.YB = 0;
      OD.OB = 0;
      OD.WB = 0;
      OD.GB = 0;
      OD.EB = 0;
      OD.HB = 0;
      OD.BB = 0;
      OD.QB = 0;
      OD.CB = 0;
      OD.RB = 0;
      OD.DB = 0;
      OD.FB = 0;
      OD.JZ = 0;
      OD.UZ = 0;
      OD.VZ = 0;
      OD.XB = 0;
      OD.KB = 0;
      OD.ZB = 0;
      OD.LZ = FD.MR;
      if (OD.LZ > HF)
      {
        OD.YB = OD.LZ;
        OD.OB = HF;
        OD.WB = PU(OD.YB,OD.OB);
        OD.GB = LU(OD.WB,TF);
        OD.EB = JF;
        OD.HB = OD.GB + OD.EB;
        FD.VD = OD.HB;
      }
      else
        if (OD.LZ > AF)
        {
          OD.BB = OD.LZ;
          OD.QB = AF;
          OD.CB = PU(OD.BB,OD.QB);
          OD.RB = LU(OD.CB,IF);
          OD.DB = PF;
          OD.FB = OD.RB + OD.DB;
          FD.VD = OD.FB;
        }
        else
        {
          OD.JZ = OD.LZ;
          OD.UZ = 0;
          OD.VZ = PU(OD.JZ,OD.UZ);
          OD.XB = LU(OD.VZ,SF);
          OD.KB = 0;
          OD.ZB = OD.XB + OD.KB;
          FD.VD = OD.ZB;
        }
      // XF is set when NJ holds for the chosen FD.VD and cleared otherwise.
      if (NJ(FD.VD)) FD.XF = DER.Z(390);
      else FD.XF = "";
    }

    /// <summary>
    /// Runs two parallel halves: SB is capped at UF and PB at XY, and these caps are written back
    /// to OD. Each is then split at VF or KY into parts passed to LU. The four results are summed,
    /// capped at QY and stored in FD.RF, which AP adds into FD.OF.
    /// </summary>
    private void EGK()
    {
      if (ZU(OD.SB,UF)) OD.SB = UF;
      OD.IB = OD.SB;
      if (OD.IB > VF) OD.IB = VF;
      OD.TB = PU(OD.SB,OD.IB);
      OD.VB = LU(OD.IB,ZY);
      OD.XQ = LU(OD.TB,BY);
      if (ZU(OD.PB,XY)) OD.PB = XY;
      OD.JB = OD.PB;
      if (OD.JB > KY) OD.JB = KY;
      OD.UB = PU(OD.PB,OD.JB);
      OD.KQ = LU(OD.JB,ZY);
      OD.ZQ = LU(OD.UB,BY);
      OD.BQ = OD.VB + OD.XQ + OD.KQ + OD.ZQ;
      if (OD.BQ > QY) OD.BQ = QY;
      FD.RF = OD.BQ;
    }
  }
}
