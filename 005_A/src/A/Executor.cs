/*
 * Two DSB subclasses each override ZI to fill computed fields of one row and return a DER.Z
 * string. The row is picked by index U from a table under L.RQ, and if it is missing or of another
 * type ZI returns early without writing. HMR sums groups of indexed fields into three net figures,
 * caps three entered amounts by rate-based ceilings floored at zero, and writes its total to V.DK
 * before passing another result to TU. SMR copies values from BK, QK, CK and V into its row,
 * splits signed totals into paired columns, and chains totals through PU. Later steps read fields
 * set by earlier ones, so step order matters.
 */
using System;
using System.Security.Cryptography;
using ZenleRex.TaxEngine2014.TaxDataRep;

namespace A
{
	public class HMR: DSB
	{
		public HMR(RMR K) : base(K)
		{
		}


        public override string ZI()
        {
            SZQ row = L.RQ.T1229.Rows[U] as SZQ;

            if (row == null) return DER.Z(5666);

            int I;

            double total = 0;

            // Each of the seven three-field groups below is summed from zero, and total is reset
            // before each loop so one group's sum never carries into the next.
            total = 0;
            for (I = 1; I <= 3; I++)
                total = total + KV(row[DER.Z(1297276) + I]);
            row.W = total;
            total = 0;
            for (I = 1; I <= 3; I++)
                total = total + KV(row[DER.Z(1297285) + I]);
            row.N = total;
            total = 0;
            for (I = 1; I <= 3; I++)
                total = total + KV(row[DER.Z(1297294) + I]);
            row.XK = total;
            total = 0;
            for (I = 1; I <= 3; I++)
                total = total + KV(row[DER.Z(1297303) + I]);
            row.QK = total;
            total = 0;
            for (I = 1; I <= 3; I++)
                total = total + KV(row[DER.Z(1297312) + I]);
            row.FK = total;

            total = 0;
            for (I = 1; I <= 3; I++)
                total = total + KV(row[DER.Z(1297321) + I]);
            row.MK = total;

            total = 0;
            for (I = 1; I <= 3; I++)
                total = total + KV(row[DER.Z(1297330) + I]);
            row.IK = total;

            // JK must be set before the next line reads it into XZ.
            row.JK = row.W;
            row.XZ = row.JK + row.UK + row.VK;

            row.EZ = row.QK;
            row.SZ = row.EZ + row.AZ + row.HZ;

            row.BB = row.ZB;
            total = 0;
            for (I = 1; I <= 6; I++)
                total = total + KV(row[DER.Z(1297339) + I]);
            row.FZ = total;

            row.LZ = row.IZ + row.TZ + row.PZ + row.NZ;
            row.RB = row.QB + row.CB;

            row.YZ = row.NK + row.XZ - row.FZ;
            row.JZ = row.MZ + row.SZ - row.LZ;
            row.DB = row.KB + row.BB - row.RB;

            // OZ, UZ and FB are ceilings that are never negative: a JZ of 1000 gives a UZ of 300,
            // and a JZ of -200 gives a UZ of 0.
            row.OZ = row.YZ;
            if (row.OZ < 0) row.OZ = 0;
            row.UZ = row.JZ * 0.3;
            if (row.UZ < 0) row.UZ = 0;
            row.FB = row.DB * 0.1;
            if (row.FB < 0) row.FB = 0;

            // WZ, VZ and YB are overwritten when they exceed their ceiling. For example, a VZ of
            // 500 against a UZ of 300 becomes 300, which leaves XB at 700 when JZ is 1000.
            if (row.WZ > row.OZ) row.WZ = row.OZ;
            row.GZ = row.YZ - row.WZ;
            if (row.VZ > row.UZ) row.VZ = row.UZ;
            row.XB = row.JZ - row.VZ;
            if (row.YB > row.FB) row.YB = row.FB;
            row.OB = row.DB - row.YB;
            row.EB = row.WZ + row.VZ + row.YB;

            // With SB at 2000 and IB at 50, TB is 2000*50/100*0.25 = 250.
            row.TB = row.SB * row.IB / 100 * 0.25;

            row.PB = row.EB + row.HB + row.TB;

            // PB is stored outside the row in V.DK, so code that reads V sees it.
            V.DK = row.PB;
            row.JB = row.IK;
            row.VB = row.JB - row.UB;

            TU(DER.Z(7215), DER.Z(57883), row.VB);

            return DER.Z(5609);
        }

	}

	public class SMR: DSB
	{
		public SMR(RMR K) : base(K)
		{
		}


        public override string ZI()
        {
            PZQ row = L.RQ.T1A.Rows[U] as PZQ;
            if (row == null) return DER.Z(5666);

            // Header fields come from BK and QK. B joins two QK values with a DER.Z separator and
            // is then uppercased.
            row.C = BK.EK;
            row.B = QK.B + DER.Z(116) + QK.Q;
            row.B = row.B.ToUpper();

            // Q is assigned only when MQ, TQ, LQ and UQ all return false; otherwise it keeps its
            // prior value.
            if (!QK.MQ())
            {
                if (!QK.TQ() && !QK.LQ() && !QK.UQ())
                    row.Q = QK.V + DER.Z(15382) + QK.ZK + DER.Z(116) + QK.BK + DER.Z(15382) + QK.QK;
            }
            double total = 0;
            // Each signed total is split into a pair of columns. A positive value goes to the
            // first column and the second is zeroed; otherwise the first is zero and the second
            // holds the magnitude. So 150 gives R 150 and BK 0, while -40 gives R 0 and BK 40.
            total = CK.Q + CK.D - V.C - V.M - V.YK - V.GK;
            if (total > 0) { row.R = total; row.BK = 0; }
            else { row.R = 0; row.BK = -total; }
            total = CK.U + CK.KK - V.QK;
            if (total > 0) { row.D = total; row.QK = 0; }
            else { row.D = 0; row.QK = -total; }
            total = CK.ZK;
            if (total > 0) { row.O = total; row.CK = 0; }
            else { row.O = 0; row.CK = -total; }
            total = CK.QK;
            if (total > 0) { row.W = total; row.RK = 0; }
            else { row.W = 0; row.RK = -total; }
            total = CK.EK;
            if (total > 0) { row.M = total; row.DK = 0; }
            else { row.M = 0; row.DK = -total; }
            total = CK.TK;
            if (total > 0) { row.A = total; row.FK = 0; }
            else { row.A = 0; row.FK = -total; }
            total = CK.NK;
            if (total > 0) { row.S = total; row.YK = 0; }
            else { row.S = 0; row.YK = -total; }
            total = CK.UK;
            if (total > 0) { row.N = total; row.WK = 0; }
            else { row.N = 0; row.WK = -total; }
            total = CK.KZ;
            if (total > 0) { row.L = total; row.GK = 0; }
            else { row.L = 0; row.GK = -total; }
            row.U = CK.RK;
            row.V = CK.DZ;
            row.MK = BK.KK;
            row.EK = BK.ZK;
            row.AK = V.KK;
            row.IK = BK.Q;
            row.TK = BK.C;
            row.PK = BK.O;
            row.NK = BK.CK + BK.YK;
            row.HK = BK.B;
            row.XK = CK.O + CK.W + CK.A + CK.M + CK.N + CK.L + CK.BK + CK.DK + CK.FK + CK.HK;


            total = 0;
            Int32 I;
            // Keys are a DER.Z prefix plus the loop number, so fields 1 to 12, and then 1 to 17,
            // are each passed through KV and summed.
            for (I = 1; I <= 12; I++)
                total = total + KV(row[DER.Z(1297346) + System.Convert.ToString(I)]);
            row.KK = total;
            total = 0;
            Int32 J;
            for (J = 1; J <= 17; J++)
                total = total + KV(row[DER.Z(1297353) + System.Convert.ToString(J)]);
            row.UK = total;

            total = V.O + V.W + V.L + V.U + V.V + V.ZK + V.BK + V.CK + V.RK + V.MK + V.FZ - V.AK;
            row.ZK = total;

            row.JK = PU(row.KK, row.ZK);
            row.VK = PU(row.UK, row.JK);

            // XZ starts as OZ, is limited to VK, and is then reused as WZ.
            row.OZ = PU(row.FZ, row.YZ);
            row.XZ = row.OZ;
            if (row.XZ > row.VK) row.XZ = row.VK;

            row.KZ = PU(row.VK, row.XZ);
            row.RZ = row.BZ + row.QZ + row.CZ;
            row.DZ = PU(row.KZ, row.RZ);

            row.WZ = row.XZ;
            row.AZ = row.GZ + row.MZ + row.EZ;
            row.HZ = PU(row.WZ, row.AZ);

            // Only a negative result from HJ counts: -300 gives an SZ of 300, and any zero or
            // positive result gives 0.
            row.SZ = HJ(L.RQ.UserSchedule3, DER.Z(77948));
            if (row.SZ < 0) row.SZ = - row.SZ;
            else row.SZ = 0;

            // Unless L.CQ is set, TZ, LZ and JZ are limited in that order so that each, added to
            // those before it, stays within SZ. Earlier fields keep priority.
            if (!L.CQ)
            {
                if (row.TZ > row.SZ) row.TZ = row.SZ;
                if (row.TZ + row.LZ > row.SZ) row.LZ = PU(row.SZ, row.TZ);
                if (row.TZ + row.LZ + row.JZ > row.SZ) row.JZ = PU(row.SZ, row.TZ + row.LZ);
            }
            row.NZ = row.TZ + row.LZ + row.JZ;
            row.VZ = PU(row.SZ, row.NZ);

            row.KB = row.ZB + row.BB + row.QB;
            row.CB = PU(row.XB, row.KB);
            row.OB = row.DB + row.FB + row.YB;
            row.WB = PU(row.RB, row.OB);

            // This returns the same DER.Z string as the missing-row path.
            return DER.Z(5666);
        }

	}

}
