/*
 * Runs a chain of form calculations on typed data rows for the partial class ESB. Each private
 * method reads the first or the U-th row of tables in CD and L.RQ, fills derived fields through
 * sums, caps and rate multipliers, and copies chosen results into the shared objects FD, OD, ND
 * and HD or into other rows. The public bool members report whether a form's result fields pass
 * TJ. Results pass between methods through shared state: OFK sets FD.OQ and VFK sets FD.OC, both
 * read by EFK. JFK reads HD.U, which EFK writes, and EFK reads HD.D, which JFK writes, so each of
 * these two sees the other's value from whenever it last ran.
 */
using SeriousBit.Licensing;
using ZenleRex.TaxEngine2014;
using System;
using System.Collections.Specialized;
using System.Data;

#nullable disable

namespace A;

public partial class ESB : MSB
{
    /// <summary>
    /// Both rows are fetched with the same index U, so TP_V and UserSchedule9 must each have more
    /// than U rows; a type mismatch makes the `as` cast null, and the next dereference throws. A
    /// short path runs when XV returns false for DER.Z(19745) and every listed input passes NJ;
    /// otherwise the full row is computed. Both paths write FD.HD and FD.SD.
    /// </summary>
    private void FFK()
    {
        TaxQCDataRep.QKR row = this.CD.TP_V.Rows[this.U] as TaxQCDataRep.QKR;
        TaxDataRep.JQQ row1 = this.L.RQ.UserSchedule9.Rows[this.U] as TaxDataRep.JQQ;
        // num is only used on the short path; the long path recomputes the same expression into
        // row.C.
        double num = this.PU(row1.B + row1.NK, this.FD.ED);
        if (!this.XV((DataRow) row, DER.Z(19745)) && this.NJ(row1.O) && this.NJ(row1.M) && this.NJ(row.D) && this.NJ(row.W) && this.NJ(row.A) && this.NJ(row.N) && this.NJ(row.U) && this.NJ(row.BK) && this.NJ(row.FK) && this.NJ(row.YK) && this.NJ(row.WK) && this.NJ(row.GK) && this.NJ(row.EK) && this.NJ(row.HK) && this.NJ(row.DZ) && this.NJ(row.OZ) && this.NJ(row.TZ))
        {
            // The short path clears the row's totals so that values left from an earlier long-path
            // run do not stay in the row.
            row.C = 0.0;
            row.NK = row.JK = row.YB = 0.0;
            this.OD.GZ = num;
            this.FD.HD = num;
            // Splits num into two bands at 200, each taxed through LU at its own rate. For
            // example, num = 350 gives MZ = 200 and AZ = 150, while num = 120 gives MZ = 120 and
            // AZ = 0. EZ and HZ are then summed into SZ and FD.SD.
            if (num > 200.0)
            {
                this.OD.MZ = 200.0;
                this.OD.AZ = num - 200.0;
            }
            else
            {
                this.OD.MZ = num;
                this.OD.AZ = 0.0;
            }
            this.OD.EZ = this.LU(this.OD.MZ, 0.2);
            this.OD.HZ = this.LU(this.OD.AZ, 0.24);
            this.OD.SZ = this.OD.EZ + this.OD.HZ;
            this.FD.SD = this.OD.SZ;
        }
        else
        {
            // The long path zeroes the OD fields so that short-path results from an earlier run do
            // not remain.
            this.OD.GZ = 0.0;
            this.OD.MZ = 0.0;
            this.OD.EZ = this.OD.AZ = this.OD.HZ = this.OD.SZ = 0.0;
            row.C = this.PU(row1.B + row1.NK, this.FD.ED);
            row.R = row1.O;
            row.O = row1.M;
            row.M = this.LU(row.W, 1.5);
            row.S = this.LU(row.A, 1.25);
            row.L = this.LU(row.N, 1.25);
            row.V = this.LU(row.U, 1.25);
            row.XK = row.C + row.R + row.D + row.O + row.M + row.S + row.L + row.V;
            row.KK = this.FD.VQ;
            row.ZK = this.LU(row.KK, 0.75);
            // With the DER.Z(19756) check false, DK is XK capped by both KK and QK; otherwise QK
            // is zeroed and only KK caps DK. Example: XK = 900, KK = 800 and QK = 700 give DK =
            // 700 in the first case and 800 in the second.
            if (!this.XV((DataRow) row, DER.Z(19756)))
            {
                row.QK = row.ZK + row.BK;
                row.DK = row.XK;
                if (row.DK > row.KK)
                    row.DK = row.KK;
                if (row.DK > row.QK)
                    row.DK = row.QK;
            }
            else
            {
                row.QK = 0.0;
                row.DK = row.XK;
                if (row.DK > row.KK)
                    row.DK = row.KK;
            }
            row.MK = this.LU(row.GK, 1.5);
            row.AK = this.LU(row.EK, 1.25);
            row.IK = this.LU(row.HK, 1.25);
            row.TK = row.FK + row.YK + row.WK + row.MK + row.AK + row.IK;
            // When unflagged, NK is forced to DK. When flagged, the value already in NK is kept,
            // but it is still capped at DK unless L.CQ is set. JK follows the same rule against TK
            // below.
            if (!this.XV((DataRow) row, DER.Z(19771)))
            {
                row.NK = row.DK;
            }
            else
            {
                if (row.NK > row.DK && !this.L.CQ)
                    row.NK = row.DK;
            }
            if (!this.XV((DataRow) row, DER.Z(19788)))
            {
                row.JK = row.TK;
            }
            else
            {
                if (row.JK > row.TK && !this.L.CQ)
                    row.JK = row.TK;
            }
            row.XZ = row.NK + row.JK;
            this.FD.HD = row.XZ;
            row.KZ = row.XZ;
            // KZ is XZ capped at 200. QZ combines XZ and KZ through PU, and the two parts take the
            // same 0.2 and 0.24 rates as the short path.
            if (row.KZ > 200.0)
                row.KZ = 200.0;
            row.QZ = this.PU(row.XZ, row.KZ);
            row.BZ = this.LU(row.KZ, 0.2);
            row.CZ = this.LU(row.QZ, 0.24);
            row.RZ = row.BZ + row.CZ;
            row.RB = row.RZ;
            // A DZ below 5000 or above 25000 is zeroed; both bounds are kept. YZ is then the
            // larger of DZ and OZ, capped at ZK. Example: DZ = 4000, OZ = 3000 and ZK = 2500 give
            // DZ = 0 and YZ = 2500.
            if (row.DZ < 5000.0 || row.DZ > 25000.0)
                row.DZ = 0.0;
            row.YZ = row.DZ;
            if (row.YZ < row.OZ)
                row.YZ = row.OZ;
            if (row.YZ > row.ZK)
                row.YZ = row.ZK;
            row.WZ = this.LU(row.YZ, 0.25);
            row.GZ = this.FD.VD;
            row.EZ = this.FD.HR + this.FD.DD;
            row.MZ = this.LU(row.EZ, 0.2);
            row.AZ = this.FD.WD + this.FD.GD + this.FD.MD + this.FD.PD;
            row.HZ = row.MZ + row.AZ;
            row.SZ = this.PU(row.GZ, row.HZ);
            row.IZ = row.WZ;
            if (row.IZ > row.SZ)
                row.IZ = row.SZ;
            row.DB = row.IZ;
            // A TZ below 25000 zeroes TZ and every field of this part, so FB adds nothing to YB.
            // Otherwise BB is TZ capped at KB, and CB applies 0.3 through LU.
            if (row.TZ < 25000.0)
            {
                row.TZ = 0.0;
                row.VZ = row.UZ = row.XB = row.KB = row.BB = row.CB = 0.0;
            }
            else
            {
                row.VZ = this.FD.VQ;
                row.UZ = this.LU(row.VZ, 0.75);
                row.XB = row.NK;
                row.KB = this.PU(row.UZ, row.XB);
                row.BB = row.TZ;
                if (row.BB > row.KB)
                    row.BB = row.KB;
                row.CB = this.LU(row.BB, 0.3);
            }
            row.FB = row.CB;
            row.YB = row.RB + row.DB + row.FB;
            this.FD.SD = row.YB;
        }
    }

    /// <summary>
    /// True when TJ holds for MK or HK on the first TP232_1 row, both of which OFK fills; the table
    /// must have at least one row.
    /// </summary>
    public bool YFK
    {
        get
        {
            TaxQCDataRep.IKR row = this.CD.TP232_1.Rows[0] as TaxQCDataRep.IKR;
            return this.TJ(row.MK) || this.TJ(row.HK);
        }
    }

    /// <summary>
    /// Combines three sums through PU into WK, adds GK to get MK, and publishes MK as FD.YQ. A
    /// second group of scaled amounts is summed into YZ and reduced via PU by OZ to give EK, which
    /// is capped at MK. HK, taken at 0.5 through LU of what PU leaves of MK and EK, becomes FD.OQ,
    /// which EFK reads.
    /// </summary>
    public void OFK()
    {
        TaxQCDataRep.IKR row = this.CD.TP232_1.Rows[0] as TaxQCDataRep.IKR;
        row.DK = row.R + row.A + row.V + row.QK;
        row.FK = row.D + row.S + row.XK + row.CK;
        row.YK = row.O + row.N + row.KK + row.RK;
        row.WK = this.PU(row.DK + row.FK, row.YK);
        row.MK = row.WK + row.GK;
        this.FD.YQ = row.MK;
        // Each input has its own multiplier: IK and XZ are doubled directly, TK is scaled by 1.5,
        // PK, NK and JK by 4/3, and UK by the rate held in VK on the same row.
        row.KZ = row.IK * 2.0;
        row.BZ = this.LU(row.TK, 1.5);
        row.QZ = this.LU(row.PK, 4.0 / 3.0);
        row.CZ = this.LU(row.NK, 4.0 / 3.0);
        row.RZ = this.LU(row.JK, 4.0 / 3.0);
        row.DZ = this.LU(row.UK, row.VK);
        row.FZ = row.XZ * 2.0;
        row.YZ = row.KZ + row.BZ + row.QZ + row.CZ + row.RZ + row.DZ + row.FZ;
        row.WZ = this.PU(row.YZ, row.OZ);
        row.EK = row.WZ;
        if (row.EK > row.MK)
            row.EK = row.MK;
        row.AK = this.PU(row.MK, row.EK);
        row.HK = this.LU(row.AK, 0.5);
        this.FD.OQ = row.HK;
    }

    /// <summary>
    /// The row count is checked first, so row K is read only when it exists; a short table returns
    /// false.
    /// </summary>
    public bool WFK(int K)
    {
        return this.CD.TP348.Rows.Count > K && this.TJ((this.CD.TP348.Rows[K] as TaxQCDataRep.TKR).QK);
    }

    /// <summary>
    /// GFK runs before base.ZP, so FD.QQ holds this pass's total by the time the base step runs.
    /// </summary>
    protected override void ZP()
    {
        this.GFK();
        base.ZP();
    }

    /// <summary>
    /// Rebuilds FD.QQ as the sum of ZP(K) over every T1M row. OR is true only during the L.JQ call
    /// inside ZP(int), so a call to this method in that window returns at once and leaves FD.QQ as
    /// it is.
    /// </summary>
    private void GFK()
    {
        if (this.OR)
            return;
        this.FD.QQ = 0.0;
        for (int K = 0; K < this.L.RQ.T1M.Rows.Count; ++K)
            this.FD.QQ += this.ZP(K);
    }

    /// <summary>
    /// Returns one T1M row's amount, capped at that row's HZ. It also writes DK, SZ and AZ on the
    /// T1M row and several fields of TP348 row K.
    /// </summary>
    private double ZP(int K)
    {
        // Only one L.JQ call is made. Because GFK visits K upward from 0, each earlier index has
        // already had its row added, so at most one row is missing at each step.
        if (this.CD.TP348.Rows.Count <= K)
        {
            this.OR = true;
            this.L.JQ((DataTable) this.CD.TP348, DER.Z(7019), K, (object) this.L.TK);
        }
        this.OR = false;
        TaxQCDataRep.TKR row = this.CD.TP348.Rows[K] as TaxQCDataRep.TKR;
        TaxDataRep.UZQ row1 = this.L.RQ.T1M.Rows[K] as TaxDataRep.UZQ;
        row1.DK = this.PU(row1.CK, row1.RK);
        // A row whose DK is under 40 contributes nothing and has SZ and AZ cleared; DK = 40
        // passes.
        if (row1.DK < 40.0)
        {
            row1.SZ = row1.AZ = 0.0;
            return 0.0;
        }
        double num = 0.0;
        // Sums HJ over the 15 columns whose names are DER.Z(7548) followed by 1 to 15.
        for (int index = 1; index <= 15; ++index)
            num += this.HJ((DataTable) this.L.RQ.T1M, DER.Z(7548) + (object) index, K);
        double val2 = num + row.L + row.U;
        row.V = val2;
        row.XK = this.PU(row.W + row.M, row.A);
        row.ZK = row.XK + row.KK;
        row.BK = this.PU(row.V, row.ZK);
        row.QK = row.BK;
        if (row.QK > row1.HZ)
            row.QK = row1.HZ;
        return row.QK;
    }

    /// <summary>
    /// True when TJ holds for HD.XK, which EFK sets.
    /// </summary>
    public bool MFK => this.TJ(this.HD.XK);

    /// <summary>
    /// Builds the ND row from the first TP_G and TP_N rows and from FD and HD values, and publishes
    /// HD.XK and HD.U. Its result depends on FD.OQ from OFK, FD.OC from VFK and HD.D from JFK.
    /// </summary>
    private void EFK()
    {
        TaxQCDataRep.EXR row1 = this.CD.TP_G.Rows[0] as TaxQCDataRep.EXR;
        TaxQCDataRep.NXR row2 = this.CD.TP_N.Rows[0] as TaxQCDataRep.NXR;
        // M is fixed at 40000 here and is used only as the second operand of PU for W further
        // down.
        this.ND.M = 40000.0;
        this.ND.BZ = row1.RZ + this.ND.KZ;
        // QZ is RZ floored at zero: RZ = -500 gives 0, and RZ = 1200 gives 1200.
        if (row1.RZ < 0.0)
            this.ND.QZ = 0.0;
        else
            this.ND.QZ = row1.RZ;
        this.ND.CZ = this.PU(this.ND.BZ, this.ND.QZ);
        this.ND.FZ = this.PU(this.ND.RZ, this.ND.DZ);
        this.ND.GZ = this.ND.OZ + this.ND.WZ;
        this.ND.MZ = this.PU(this.ND.YZ, this.ND.GZ);
        this.ND.AZ = this.ND.FZ + this.ND.MZ + this.ND.EZ;
        this.ND.IZ = this.ND.HZ + this.ND.SZ;
        this.ND.LZ = this.ND.TZ + this.ND.PZ + this.ND.NZ;
        this.ND.UZ = this.PU(this.ND.LZ, this.ND.JZ);
        this.ND.KB = this.ND.VZ + this.FD.GQ + this.HJ((DataTable) this.CD.TP_D250, DER.Z(19805)) + this.ND.XB;
        this.ND.QB = this.ND.ZB + this.ND.BB;
        this.ND.CB = this.PU(this.ND.KB, this.ND.QB);
        this.ND.FB = this.ND.RB + this.ND.DB;
        this.ND.OB = this.PU(this.ND.FB, this.ND.YB);
        this.ND.SB = this.ND.WB + this.ND.GB + this.ND.EB + this.ND.HB;
        this.ND.PB = this.LU(this.ND.TB, 0.5);
        this.ND.JB = this.ND.IB + this.ND.PB;
        this.ND.UB = this.FD.YC + this.FD.OC + this.ND.SB + this.ND.JB;
        this.ND.XQ = this.FD.PZ + this.FD.NZ;
        this.ND.KQ = this.FD.LZ - this.ND.XQ;
        this.ND.ZQ = this.FD.OQ + this.FD.TC;
        this.ND.RQ = this.ND.ZQ - this.ND.QQ;
        this.ND.DQ = this.LU(this.ND.RQ, 0.6);
        this.ND.FQ = this.ND.VB + this.ND.KQ + this.ND.DQ;
        this.ND.YQ = row2.D + row2.QK;
        this.ND.OQ = this.ND.LZ;
        if (this.ND.OQ > this.ND.UZ)
            this.ND.OQ = this.ND.UZ;
        this.ND.MQ = row2.C + this.ND.VZ;
        this.ND.EQ = this.ND.MQ;
        if (this.ND.EQ > this.ND.CB)
            this.ND.EQ = this.ND.CB;
        this.ND.HQ = row2.BK + this.ND.QQ;
        this.ND.SQ = this.LU(this.ND.HQ, 0.6);
        this.ND.IQ = this.ND.AZ + this.ND.IZ + this.ND.OQ + this.ND.EQ + this.ND.HB + this.ND.SQ;
        this.ND.TQ = this.ND.YQ - this.ND.IQ;
        this.ND.NQ = row2.V + this.ND.CZ;
        this.ND.JQ = this.ND.NQ - this.ND.LQ;
        this.ND.UQ = this.LU(this.ND.JQ, 0.6);
        this.ND.VQ = row2.XK + this.ND.CZ + this.ND.UQ;
        this.ND.KC = this.ND.VQ - this.ND.KQ;
        this.ND.ZC = this.PU(this.ND.TQ, this.ND.KC);
        this.ND.CC = row2.KK + row2.WK;
        this.ND.DC = this.ND.CC - this.ND.ZC;
        this.ND.FC = this.PU(this.ND.KC, this.ND.TQ);
        this.ND.OC = this.ND.FC;
        // OC is FC capped by YC and by FD.NQ, and WC is what PU leaves of FD.NQ after OC. Example:
        // FC = 3000, YC = 2500 and NQ = 2000 give OC = 2000.
        if (this.ND.OC > this.ND.YC)
            this.ND.OC = this.ND.YC;
        if (this.ND.OC > this.FD.NQ)
            this.ND.OC = this.FD.NQ;
        this.ND.WC = this.FD.NQ - this.ND.OC;
        this.ND.B = this.FD.MR;
        this.ND.Q = this.ND.BZ;
        this.ND.C = this.LU(this.ND.Q, 0.6);
        this.ND.D = this.ND.B + this.ND.CZ + this.ND.AZ + this.ND.IZ + this.ND.UZ + this.ND.CB + this.ND.OB + this.ND.C + this.ND.WC + this.ND.R + this.ND.UB;
        this.ND.O = this.ND.FQ + this.ND.DC;
        this.ND.W = this.ND.D - this.ND.O;
        this.ND.S = this.PU(this.ND.W, this.ND.M);
        this.ND.N = this.LU(this.ND.S, 0.16);
        this.ND.U = this.FD.PD;
        this.ND.KK = this.FD.ND - this.ND.U;
        this.ND.ZK = this.PU(this.ND.N, this.ND.KK);
        // When XV returns false for DER.Z(19812), BK is forced to 100, so CK equals ZK and EK
        // equals GK. Otherwise the row's BK acts as a percentage: BK = 50 and ZK = 800 give CK =
        // 400.
        if (!this.XV((DataRow) this.ND, DER.Z(19812)))
            this.ND.BK = 100.0;
        this.ND.CK = this.ND.ZK * this.ND.BK / 100.0;
        this.ND.RK = this.PU(this.ND.CK, this.HD.D);
        this.HD.XK = this.ND.RK;
        this.ND.DK = this.FD.WF;
        // A negative FD.WF is floored at zero before FK is derived.
        if (this.ND.DK < 0.0)
            this.ND.DK = 0.0;
        this.ND.FK = this.PU(this.ND.DK, this.FD.GF);
        this.ND.YK = this.HD.C;
        this.ND.WK = this.FD.ND + this.HD.W + this.FD.DF + this.FD.GF + this.ND.ZK;
        this.ND.GK = this.PU(this.ND.YK, this.ND.WK);
        this.ND.EK = this.ND.GK * this.ND.BK / 100.0;
        this.ND.HK = this.ND.FK;
        // HK is FK capped by EK and AK. It is published as HD.U, which JFK reads.
        if (this.ND.HK > this.ND.EK)
            this.ND.HK = this.ND.EK;
        if (this.ND.HK > this.ND.AK)
            this.ND.HK = this.ND.AK;
        this.HD.U = this.ND.HK;
        this.ND.IK = this.ND.CK;
        this.ND.TK = this.ND.FK + this.HD.D + this.FD.RF + this.FD.FF + this.FD.YF;
        this.ND.PK = this.PU(this.ND.TK, this.ND.HK);
        this.ND.NK = this.PU(this.ND.IK, this.ND.PK);
        this.ND.JK = this.PU(this.ND.AK, this.ND.HK);
        this.ND.UK = this.ND.NK + this.ND.JK;
        this.ND.XZ = this.ND.UK + this.ND.VK;
    }

    /// <summary>
    /// True when TJ holds for N on the first TP78_4 row, which HFK sets.
    /// </summary>
    public bool AFK
    {
        get
        {
            TaxQCDataRep.QZR row = this.CD.TP78_4.Rows[0] as TaxQCDataRep.QZR;
            return this.TJ(row.N);
        }
    }

    /// <summary>
    /// Runs the same three-step block on three input triples: (U, V, XK), (DK, FK, YK) and (IK, TK,
    /// PK). Each block first forms a base through PU. It then reduces the base by half of what PU
    /// gives for the second input over the third, but only when the second is larger. Finally it
    /// derives a 20% part. N, built from the three parts and the other inputs, is capped at C and
    /// copied to TP_D207's C.
    /// </summary>
    private void HFK()
    {
        TaxQCDataRep.QZR row1 = this.CD.TP78_4.Rows[0] as TaxQCDataRep.QZR;
        TaxQCDataRep.QXR row2 = this.CD.TP_D207.Rows[0] as TaxQCDataRep.QXR;
        row1.C = row1.B + row1.Q;
        // The flag is read once and applies to all three blocks. When it is set, a value already
        // entered is kept but capped at 20% of the net. When it is clear, the value is forced to
        // 20%. With BK = 1000, an unflagged QK becomes 200; a flagged QK of 300 drops to 200, and
        // one of 150 stays.
        bool flag = this.XV((DataRow) row1, DER.Z(19823));
        row1.KK = this.PU(row1.U + row1.V, row1.XK);
        if (row1.V > row1.XK)
            row1.ZK = this.PU(row1.V, row1.XK) * 0.5;
        else
            row1.ZK = 0.0;
        row1.BK = this.PU(row1.KK, row1.ZK);
        if (flag)
        {
            if (row1.QK > row1.BK * 0.2)
                row1.QK = row1.BK * 0.2;
        }
        else
            row1.QK = row1.BK * 0.2;
        row1.CK = this.PU(row1.KK, row1.QK);
        row1.WK = this.PU(row1.DK + row1.FK, row1.YK);
        if (row1.FK > row1.YK)
            row1.GK = this.PU(row1.FK, row1.YK) * 0.5;
        else
            row1.GK = 0.0;
        row1.MK = this.PU(row1.WK, row1.GK);
        if (flag)
        {
            if (row1.EK > row1.MK * 0.2)
                row1.EK = row1.MK * 0.2;
        }
        else
            row1.EK = row1.MK * 0.2;
        row1.AK = this.PU(row1.WK, row1.EK);
        row1.NK = this.PU(row1.IK + row1.TK, row1.PK);
        if (row1.TK > row1.PK)
            row1.JK = this.PU(row1.TK, row1.PK) * 0.5;
        else
            row1.JK = 0.0;
        row1.UK = this.PU(row1.NK, row1.JK);
        if (flag)
        {
            if (row1.VK > row1.UK * 0.2)
                row1.VK = row1.UK * 0.2;
        }
        else
            row1.VK = row1.UK * 0.2;
        row1.XZ = this.PU(row1.NK, row1.VK);
        row1.W = row1.QK + row1.EK + row1.VK;
        row1.M = row1.R + row1.D + row1.O + row1.W;
        row1.S = this.PU(row1.M, row1.A);
        row1.N = row1.S;
        if (row1.N > row1.C)
            row1.N = row1.C;
        row2.C = row1.N;
    }

    /// <summary>
    /// The getter also writes data. When the result is true, CC() and FC() are false, and IK and TK
    /// are non-empty, PK is rebuilt as IK, DER.Z(17446) and TK joined.
    /// </summary>
    public bool SFK
    {
        get
        {
            TaxQCDataRep.QXR row1 = this.CD.TP_D207.Rows[0] as TaxQCDataRep.QXR;
            TaxQCDataRep.BXR row2 = this.CD.TP_D154.Rows[0] as TaxQCDataRep.BXR;
            TaxQCDataRep.VKR row3 = this.CD.TP75_2.Rows[0] as TaxQCDataRep.VKR;
            bool flag = this.TJ(row1.M) || this.TJ(row2.KK);
            if (flag && !row3.CC() && (!row3.FC() && row3.IK.Length > 0 && row3.TK.Length > 0))
                row3.PK = row3.IK + DER.Z(17446) + row3.TK;
            return flag;
        }
    }

    /// <summary>
    /// Fills the first TP75_2 row. It copies O and W into TP_D207 and YK into TP_D154's KK. Text
    /// fields are rebuilt only when JC equals DER.Z(19836).
    /// </summary>
    private void IFK()
    {
        TaxQCDataRep.VKR row1 = this.CD.TP75_2.Rows[0] as TaxQCDataRep.VKR;
        TaxQCDataRep.QXR row2 = this.CD.TP_D207.Rows[0] as TaxQCDataRep.QXR;
        TaxQCDataRep.BXR row3 = this.CD.TP_D154.Rows[0] as TaxQCDataRep.BXR;
        if (this.JC.Equals(DER.Z(19836)))
        {
            if (!row1.GC())
                row1.JK = row1.NK + (!row1.SC() ? DER.Z(116) + row1.UK : "");
            row1.MZ = !row1.VR() ? (row1.GZ.Length <= 0 ? "" : DER.Z(390)) : "";
        }
        // R is fixed at 1120. C is B capped at Q, D is what PU gives for C and R, and O is D
        // capped at 500.
        row1.R = 1120.0;
        row1.W = this.FD.VQ;
        row1.C = row1.B;
        if (row1.C > row1.Q)
            row1.C = row1.Q;
        row1.D = this.PU(row1.C, row1.R);
        row1.O = row1.D;
        if (row1.O > 500.0)
            row1.O = 500.0;
        row2.O = row1.O;
        // L is 5% of S with a floor of 1610: S = 20000 gives N = 1000 but L = 1610, while S =
        // 40000 gives L = 2000.
        row1.N = row1.S * 0.05;
        row1.L = row1.N;
        if (row1.L < 1610.0)
            row1.L = 1610.0;
        row1.V = this.PU(row1.A, row1.L);
        row1.KK = row1.V + row1.XK;
        row1.M = this.TJ(row1.KK) ? row1.W : 0.0;
        row1.U = this.TJ(row1.KK) ? row1.L : 0.0;
        // BK is overwritten by KK unless the DER.Z(19849) check is true. Either way it is capped
        // at W, which holds FD.VQ.
        if (!this.XV((DataRow) row1, DER.Z(19849)))
            row1.BK = row1.KK;
        if (row1.BK > row1.W)
            row1.BK = row1.W;
        row2.W = row1.BK;
        row1.QK = this.PU(row1.KK, row1.BK);
        // The five allocation fields are cleared on every run, so only the branch taken below
        // leaves a non-zero share. DK is not cleared, so when no branch assigns it, FK uses the
        // value already in the row.
        row1.WK = 0.0;
        row1.GK = 0.0;
        row1.MK = 0.0;
        row1.EK = 0.0;
        row1.AK = 0.0;
        // Splits RK in proportion. If both O and V pass TJ, MK = RK·(O+V)/AK, where AK is B capped
        // at A. If only O passes, WK = RK·O/B; if only V passes, WK is replaced by GK = RK·V/A.
        // Each divisor must exceed 1. Example: RK = 600, O = 300 and B = 900 give WK = 200.
        if (this.TJ(row1.RK))
        {
            if (this.TJ(row1.O) && this.TJ(row1.V))
            {
                row1.EK = row1.O + row1.V;
                row1.AK = row1.B;
                if (row1.AK > row1.A)
                    row1.AK = row1.A;
                if (row1.AK > 1.0)
                {
                    row1.MK = row1.RK * row1.EK / row1.AK;
                    row1.DK = row1.MK;
                }
            }
            else if (this.TJ(row1.O))
            {
                if (row1.B > 1.0)
                {
                    row1.WK = row1.RK * row1.O / row1.B;
                    row1.DK = row1.WK;
                }
            }
            else if (this.TJ(row1.V) && row1.A > 1.0)
            {
                row1.GK = row1.RK * row1.V / row1.A;
                row1.DK = row1.GK;
            }
        }
        row1.FK = this.PU(row1.RK, row1.DK);
        row1.YK = this.PU(row1.CK, row1.FK);
        row3.KK = row1.YK;
    }

    /// <summary>
    /// Adds one formatted message to K for each of RZ, FZ and DZ that is longer than one character
    /// and whose first four characters (or fewer) differ from RMR.B. A field is skipped when its
    /// matching YR, MR or WR check is true. Math.Min keeps Substring from throwing on values of two
    /// or three characters.
    /// </summary>
    private void TFK(StringCollection K)
    {
        TaxQCDataRep.VKR row = this.CD.TP75_2.Rows[0] as TaxQCDataRep.VKR;
        string format = DER.Z(19860);
        if (NGR.D == YGR.Z)
            format = DER.Z(20016);
        if (!row.YR() && row.RZ.Length > 1 && !row.RZ.Substring(0, Math.Min(4, row.RZ.Length)).Equals(RMR.B))
            K.Add(string.Format(format, (object) row.RZ, (object) RMR.B));
        if (!row.MR() && row.FZ.Length > 1 && !row.FZ.Substring(0, Math.Min(4, row.FZ.Length)).Equals(RMR.B))
            K.Add(string.Format(format, (object) row.FZ, (object) RMR.B));
        // This is the DZ test written inverted, returning early instead of wrapping the Add.
        if (row.WR() || row.DZ.Length <= 1 || row.DZ.Substring(0, Math.Min(4, row.DZ.Length)).Equals(RMR.B))
            return;
        K.Add(string.Format(format, (object) row.DZ, (object) RMR.B));
    }

    /// <summary>
    /// True when TJ holds for KZ on the first TP78 row, which NFK sets.
    /// </summary>
    public bool PFK
    {
        get
        {
            TaxQCDataRep.BZR row = this.CD.TP78.Rows[0] as TaxQCDataRep.BZR;
            return this.TJ(row.KZ);
        }
    }

    /// <summary>
    /// Fills the first TP78 row and copies its total KZ to TP_D207's B. Text fields are rebuilt
    /// only when JC equals DER.Z(20226).
    /// </summary>
    private void NFK()
    {
        TaxQCDataRep.BZR row1 = this.CD.TP78.Rows[0] as TaxQCDataRep.BZR;
        TaxQCDataRep.QXR row2 = this.CD.TP_D207.Rows[0] as TaxQCDataRep.QXR;
        if (this.JC.Equals(DER.Z(20226)))
        {
            if (!row1.YW())
                row1.GB = row1.WB + (!row1.MW() ? DER.Z(116) + row1.EB : "");
            row1.UQ = !row1.KE() ? (row1.JQ.Length <= 0 ? "" : DER.Z(390)) : "";
        }
        row1.M = row1.C + row1.R + row1.D + row1.O + row1.W;
        row1.N = this.PU(row1.A, row1.S);
        row1.L = row1.M + row1.N;
        row1.V = this.PU(row1.L, row1.U);
        row1.BK = row1.XK + row1.KK + row1.ZK;
        row1.CK = this.PU(row1.BK, row1.QK);
        // The ratio FK/YK is taken only when TJ holds for YK; otherwise it stays 0. WK is that
        // ratio as a percentage, and UK applies it to JK. Example: FK = 300 and YK = 1200 give
        // 0.25 and WK = 25, and JK = 4000 gives UK = 1000.
        double num = 0.0;
        if (this.TJ(row1.YK))
            num = row1.FK / row1.YK;
        row1.WK = num * 100.0;
        // The three blocks below follow HFK's pattern but use 30% instead of 20%. A flagged entry
        // is capped at 30% of its net; an unflagged one is set to it.
        bool flag = this.XV((DataRow) row1, DER.Z(20235));
        row1.IZ = this.PU(row1.YZ + row1.GZ, row1.AZ);
        if (row1.GZ > row1.AZ)
            row1.NZ = this.PU(row1.GZ, row1.AZ) * 0.5;
        else
            row1.NZ = 0.0;
        row1.UZ = this.PU(row1.IZ, row1.NZ);
        if (flag)
        {
            if (row1.ZB > row1.UZ * 0.3)
                row1.ZB = row1.UZ * 0.3;
        }
        else
            row1.ZB = row1.UZ * 0.3;
        row1.CB = this.PU(row1.IZ, row1.ZB);
        row1.TZ = this.PU(row1.OZ + row1.MZ, row1.HZ);
        if (row1.MZ > row1.HZ)
            row1.LZ = this.PU(row1.MZ, row1.HZ) * 0.5;
        else
            row1.LZ = 0.0;
        row1.VZ = this.PU(row1.TZ, row1.LZ);
        if (flag)
        {
            if (row1.BB > row1.VZ * 0.3)
                row1.BB = row1.VZ * 0.3;
        }
        else
            row1.BB = row1.VZ * 0.3;
        row1.RB = this.PU(row1.TZ, row1.BB);
        row1.PZ = this.PU(row1.WZ + row1.EZ, row1.SZ);
        if (row1.EZ > row1.SZ)
            row1.JZ = this.PU(row1.EZ, row1.SZ) * 0.5;
        else
            row1.JZ = 0.0;
        row1.XB = this.PU(row1.PZ, row1.JZ);
        if (flag)
        {
            if (row1.QB > row1.XB * 0.3)
                row1.QB = row1.XB * 0.3;
        }
        else
            row1.QB = row1.XB * 0.3;
        row1.DB = this.PU(row1.PZ, row1.QB);
        row1.HK = row1.ZB + row1.BB + row1.QB;
        row1.JK = row1.GK + row1.MK + row1.EK + row1.AK + row1.HK + row1.IK + row1.TK + row1.NK;
        row1.UK = row1.JK * num;
        row1.XZ = this.PU(row1.UK, row1.VK);
        row1.KZ = row1.V + row1.CK + row1.XZ;
        row2.B = row1.KZ;
    }

    public bool LFK
    {
        get
        {
            TaxQCDataRep.KZR row = this.CD.TP772.Rows[0] as TaxQCDataRep.KZR;
            return this.TJ(row.UZ) || this.TJ(row.VZ);
        }
    }

    /// <summary>
    /// Works on the U-th T2209 row and the first TP772 row. It reads HD.U from EFK and publishes UZ
    /// as HD.D, which EFK reads.
    /// </summary>
    private void JFK()
    {
        TaxDataRep.WBQ row1 = this.L.RQ.T2209.Rows[this.U] as TaxDataRep.WBQ;
        TaxQCDataRep.KZR row2 = this.CD.TP772.Rows[0] as TaxQCDataRep.KZR;
        row2.Q = this.FD.VD;
        row2.C = this.FD.VF;
        row2.D = row2.Q + row2.C + row2.R;
        row2.O = this.FD.ND;
        row2.W = this.HD.U;
        row2.M = row2.O + row2.W;
        row2.A = this.PU(row2.D, row2.M);
        row2.S = row2.A;
        row2.N = this.FD.VQ + this.HJ((DataTable) this.CD.TP_D276, DER.Z(4650));
        row2.L = this.FD.TC;
        row2.U = this.FD.KR;
        row2.XK = row2.L + row2.U + row2.V;
        row2.KK = this.PU(row2.N, row2.XK);
        row2.ZK = this.KK.AK;
        row2.EK = row1.W;
        row2.AK = row2.BK + row2.QK + row2.CK + row2.RK + row2.DK + row2.FK + row2.YK + row2.WK + row2.GK + row2.MK + row2.EK;
        row2.HK = this.PU(row2.ZK, row2.AK);
        row2.IK = this.KK.HK;
        row2.NK = this.FD.KR;
        row2.VK = row2.TK + row2.PK + row2.NK + row2.JK + row2.UK;
        row2.XZ = this.PU(row2.IK, row2.VK);
        // KZ scales S through LU by XZ/KK only when TJ holds for KK, which keeps a zero KK out of
        // the divisor. NZ below uses the same guard.
        if (this.TJ(row2.KK))
            row2.KZ = this.LU(row2.S, row2.XZ / row2.KK);
        else
            row2.KZ = 0.0;
        // BZ is S capped by HK and KZ: S = 1000, HK = 800 and KZ = 600 give BZ = 600. JZ is SZ
        // capped by NZ and by LZ, which is what PU leaves of S after BZ.
        row2.BZ = row2.S;
        if (row2.BZ > row2.HK)
            row2.BZ = row2.HK;
        if (row2.BZ > row2.KZ)
            row2.BZ = row2.KZ;
        row2.WZ = row2.CZ + row2.RZ + row2.DZ + row2.FZ + row2.OZ + row2.YZ;
        row2.GZ = this.PU(row2.QZ, row2.WZ);
        row2.MZ = this.LU(row2.GZ, 0.45);
        row2.HZ = row2.EZ + row2.AZ;
        row2.SZ = row2.MZ + row2.HZ;
        row2.PZ = row2.IZ + row2.TZ;
        if (this.TJ(row2.KK))
            row2.NZ = this.LU(row2.S, row2.PZ / row2.KK);
        else
            row2.NZ = 0.0;
        row2.LZ = this.PU(row2.S, row2.BZ);
        row2.JZ = row2.SZ;
        if (row2.JZ > row2.NZ)
            row2.JZ = row2.NZ;
        if (row2.JZ > row2.LZ)
            row2.JZ = row2.LZ;
        row2.UZ = row2.JZ + row2.BZ;
        this.HD.D = row2.UZ;
        row2.VZ = this.PU(row2.MZ, row2.JZ);
    }

    /// <summary>
    /// True when TJ holds for any of the six allocation-related fields on the first TP965_32 row.
    /// </summary>
    public bool UFK
    {
        get
        {
            TaxQCDataRep.OZR row = this.CD.TP965_32.Rows[0] as TaxQCDataRep.OZR;
            return this.TJ(row.XK) || this.TJ(row.FK) || this.TJ(row.YK) || this.TJ(row.WK) || this.TJ(row.GK) || this.TJ(row.MK);
        }
    }

    /// <summary>
    /// Works out a total XK, publishes it as FD.OC for EFK, and then splits it across six amounts
    /// in a fixed order.
    /// </summary>
    private void VFK()
    {
        TaxQCDataRep.OZR row = this.CD.TP965_32.Rows[0] as TaxQCDataRep.OZR;
        row.B = this.FD.VQ;
        row.Q = this.FD.KR;
        row.C = this.FD.FB;
        row.R = row.Q + row.C;
        row.D = this.PU(row.B, row.R);
        row.N = row.O + row.W + row.M + row.A + row.S;
        row.L = this.EU((DataTable) this.CD.RL7, DER.Z(1126));
        row.U = row.N + row.L;
        row.V = this.LU(row.D, 0.3);
        // When the DER.Z(20246) check is true, the XK already in the row is kept but capped at V
        // unless L.CQ is set. Otherwise XK is U capped at V. L.HQ is true only while that
        // assignment runs and is then put back to its earlier value.
        if (this.XV((DataRow) row, DER.Z(20246)))
        {
            if (!this.L.CQ && row.XK > row.V)
                row.XK = row.V;
        }
        else
        {
            bool hq = this.L.HQ;
            this.L.HQ = true;
            row.XK = row.U;
            if (row.XK > row.V)
                row.XK = row.V;
            this.L.HQ = hq;
        }
        this.FD.OC = row.XK;
        // Each amount in turn (O, W, M, A, S, then L) takes the smaller of itself and what remains
        // of XK. Example: XK = 500, O = 200 and W = 400 give ZK = 200, BK = 300 and zero for the
        // rest. EK sums the shares.
        double num = row.XK;
        if (row.O <= num)
        {
            row.ZK = row.O;
            num -= row.ZK;
        }
        else
        {
            row.ZK = num;
            num = 0.0;
        }
        if (row.W <= num)
        {
            row.BK = row.W;
            num -= row.BK;
        }
        else
        {
            row.BK = num;
            num = 0.0;
        }
        if (row.M <= num)
        {
            row.QK = row.M;
            num -= row.QK;
        }
        else
        {
            row.QK = num;
            num = 0.0;
        }
        if (row.A <= num)
        {
            row.CK = row.A;
            num -= row.CK;
        }
        else
        {
            row.CK = num;
            num = 0.0;
        }
        if (row.S <= num)
        {
            row.RK = row.S;
            num -= row.RK;
        }
        else
        {
            row.RK = num;
            num = 0.0;
        }
        if (row.L <= num)
        {
            row.DK = row.L;
            num -= row.DK;
        }
        else
        {
            row.DK = num;
            num = 0.0;
        }
        row.EK = row.ZK + row.BK + row.QK + row.CK + row.RK + row.DK;
    }

    /// <summary>
    /// True when TJ holds for ZK on the first TP_D154 row, which IFK sets, or for FD.YC.
    /// </summary>
    public bool XYK
    {
        get
        {
            TaxQCDataRep.BXR row = this.CD.TP_D154.Rows[0] as TaxQCDataRep.BXR;
            return this.TJ(row.ZK) || this.TJ(this.FD.YC);
        }
    }
}
