/*
 * Computes one worksheet's figures from the first rows of two data tables and hands a final capped
 * amount to FD.KR, and also validates XML documents against two schemas embedded in the assembly.
 * IYK fills worksheet fields in dependency order: pair results, zero floors, running totals,
 * tiered caps, and then a final minimum across several limits. JL drives validation through IL and
 * the static handler PL, which share the static message buffer B and error count K; JL resets both
 * before each run.
 */
using ZenleRex.TaxEngine2014;
using System;
using System.Xml;
using System.Xml.Schema;

namespace A
{
    public partial class ESB : MSB
    {
        private void IYK()
        {
            // Only the first row of each table is read; both rows must exist and be of these row
            // types, or the first field access fails.
            TaxQCDataRep.UKR worksheet = CD.TP726_7.Rows[0] as TaxQCDataRep.UKR;
            TaxQCDataRep.EXR general = CD.TP_G.Rows[0] as TaxQCDataRep.EXR;

            // Six pairs: each pair's first result feeds its second, so the order within a pair
            // must stay.
            worksheet.AK = PU(worksheet.GK, worksheet.MK);
            worksheet.HK = PU(worksheet.EK, worksheet.AK);
            worksheet.JK = PU(worksheet.TK, worksheet.PK);
            worksheet.UK = PU(worksheet.NK, worksheet.JK);
            worksheet.QZ = PU(worksheet.XZ, worksheet.KZ);
            worksheet.CZ = PU(worksheet.BZ, worksheet.QZ);
            worksheet.OZ = PU(worksheet.DZ, worksheet.FZ);
            worksheet.WZ = PU(worksheet.YZ, worksheet.OZ);
            worksheet.HZ = PU(worksheet.MZ, worksheet.EZ);
            worksheet.SZ = PU(worksheet.AZ, worksheet.HZ);
            worksheet.LZ = PU(worksheet.TZ, worksheet.PZ);
            worksheet.JZ = PU(worksheet.NZ, worksheet.LZ);

            worksheet.Q = general.XZ - general.QZ;
            // Example: XZ 10000 and QZ 4000 give Q 6000 and B 3000; with KZ at -5000, R comes to
            // -2000 and is floored to 0 below.
            worksheet.B = worksheet.Q * 0.5;
            worksheet.C = general.KZ;
            worksheet.R = worksheet.B + worksheet.C;
            if (worksheet.R < 0)
            {
                worksheet.R = 0;
            }
            // D, O and W are each floored at zero here and later act as caps on SB, PB and VB.
            worksheet.D = LU(general.NK, 0.5);
            if (worksheet.D < 0)
            {
                worksheet.D = 0;
            }
            worksheet.O = LU(general.VK, 0.5);
            if (worksheet.O < 0)
            {
                worksheet.O = 0;
            }
            worksheet.W = LU(general.IK, 0.5);
            if (worksheet.W < 0)
            {
                worksheet.W = 0;
            }
            // M is general.RZ reduced by half the difference of two lookups in CD.RL16.
            worksheet.M = general.RZ - (EU(CD.RL16, DER.Z(4925)) - EU(CD.RL16, DER.Z(16450))) * 0.5;
            worksheet.A = worksheet.M + worksheet.C;
            if (worksheet.A < 0)
            {
                worksheet.A = 0;
            }
            worksheet.S = worksheet.R;
            if (worksheet.S > worksheet.A)
            {
                worksheet.S = worksheet.A;
            }
            // N is lowered to M only when M is positive: with TC 5000 and M 3000, N becomes 3000;
            // with M at -100, N stays 5000.
            worksheet.N = FD.TC;
            if (worksheet.N > worksheet.M)
            {
                if (worksheet.M > 0)
                {
                    worksheet.N = worksheet.M;
                }
            }
            worksheet.L = worksheet.A - worksheet.S;
            worksheet.U = PU(worksheet.N, worksheet.L);
            worksheet.V = FD.OQ;
            worksheet.XK = worksheet.U + worksheet.V;
            worksheet.KK = PU(worksheet.S, worksheet.XK);
            worksheet.ZK = worksheet.MK + worksheet.PK + worksheet.KZ + worksheet.FZ + worksheet.EZ + worksheet.PZ;
            worksheet.BK = worksheet.ZK + worksheet.S;
            worksheet.RK = worksheet.HK + worksheet.UK + worksheet.CZ + worksheet.WZ + worksheet.SZ + worksheet.JZ;
            worksheet.FK = worksheet.IK + worksheet.VK + worksheet.RZ + worksheet.GZ + worksheet.IZ + worksheet.UZ;
            worksheet.YK = worksheet.QK + worksheet.CK + worksheet.RK + worksheet.DK + worksheet.XK + worksheet.FK;
            worksheet.WK = PU(worksheet.BK, worksheet.YK);

            worksheet.VZ = YR;
            worksheet.XB = worksheet.IK;
            worksheet.KB = worksheet.ZB * 3 / 4;
            worksheet.BB = worksheet.QB * 2 / 3;
            // Guards against dividing by zero or a near-zero RB; for example, DB 300 and RB 600
            // give CB 0.25.
            if (worksheet.RB > 0.001)
            {
                worksheet.CB = worksheet.DB / worksheet.RB * 0.5;
            }
            else
            {
                worksheet.CB = 0;
            }
            worksheet.YB = worksheet.OB * 2 / 3;
            worksheet.WB = worksheet.XB + worksheet.KB + worksheet.BB + worksheet.CB + worksheet.FB + worksheet.YB;
            worksheet.GB = PU(worksheet.VZ, worksheet.WB);
            worksheet.EB = worksheet.WB;
            worksheet.HB = PU(250000, worksheet.EB);
            worksheet.SB = worksheet.HB;
            // Each tier adds its amount to the running total and caps it by its own limit, so KQ
            // sums three capped amounts.
            if (worksheet.SB > worksheet.D)
            {
                worksheet.SB = worksheet.D;
            }
            worksheet.IB = worksheet.EB + worksheet.SB;
            worksheet.TB = PU(375000, worksheet.IB);
            worksheet.PB = worksheet.TB;
            if (worksheet.PB > worksheet.O)
            {
                worksheet.PB = worksheet.O;
            }
            worksheet.JB = worksheet.IB + worksheet.PB;
            worksheet.UB = PU(YR, worksheet.JB);
            worksheet.VB = worksheet.UB;
            if (worksheet.VB > worksheet.W)
            {
                worksheet.VB = worksheet.W;
            }
            worksheet.XQ = worksheet.JB + worksheet.VB;
            worksheet.KQ = worksheet.SB + worksheet.PB + worksheet.VB;

            // ZQ ends as the smallest of KK, WK, GB and KQ; for example, 8000, 6000, 7000 and 5000
            // give 5000.
            worksheet.ZQ = worksheet.KK;
            if (worksheet.ZQ > worksheet.WK)
            {
                worksheet.ZQ = worksheet.WK;
            }
            if (worksheet.ZQ > worksheet.GB)
            {
                worksheet.ZQ = worksheet.GB;
            }
            if (worksheet.ZQ > worksheet.KQ)
            {
                worksheet.ZQ = worksheet.KQ;
            }
            worksheet.BQ = HJ(L.RQ.T657P2, DER.Z(20415));
            worksheet.QQ = HJ(L.RQ.T657P2, DER.Z(5212));
            double WL = 0;
            // WL is ZQ when ZQ is at most QQ, or when UJ accepts QQ and BQ; in every other case it
            // is QQ.
            if (worksheet.ZQ <= worksheet.QQ)
            {
                WL = worksheet.ZQ;
            }
            else
            {
                if (worksheet.ZQ > worksheet.QQ && UJ(worksheet.QQ, worksheet.BQ))
                {
                    WL = worksheet.ZQ;
                }
                else if (worksheet.ZQ > worksheet.QQ)
                {
                    WL = worksheet.QQ;
                }
            }
            // When XG is false and XV accepts RQ, the existing CQ is kept unless it exceeds WL; in
            // every other case CQ is replaced by WL.
            if (!worksheet.XG() && XV(worksheet.RQ) && worksheet.CQ > WL)
            {
                worksheet.CQ = WL;
            }
            else if (worksheet.XG() || !XV(worksheet.RQ))
            {
                worksheet.CQ = WL;
            }
            FD.KR = worksheet.CQ;
            return;
        }

        /// <summary>
        /// Each access builds a fresh schema set from two manifest resources whose names start with
        /// DSB.N.
        /// </summary>
        public static System.Xml.Schema.XmlSchemaSet IL
        {
            get
            {
                System.Reflection.Assembly assem = System.Reflection.Assembly.GetExecutingAssembly();
                System.Xml.Schema.XmlSchemaSet schemas = new System.Xml.Schema.XmlSchemaSet();

                System.IO.Stream stream = null;
                System.Xml.XmlTextReader reader = null;
                System.Xml.Schema.XmlSchema myschema = null;
                stream = assem.GetManifestResourceStream(DSB.N + DER.Z(20428));
                reader = new System.Xml.XmlTextReader(stream);
                myschema = schemas.Add(null, reader);
                stream = assem.GetManifestResourceStream(DSB.N + DER.Z(20533));
                reader = new System.Xml.XmlTextReader(stream);
                myschema = schemas.Add(null, reader);

                return schemas;
            }
        }

        /// <summary>
        /// Called once per validation event, warnings included, so any warning also makes JL throw.
        /// </summary>
        public static void PL(object K, ValidationEventArgs Z)
        {
            B = B + Z.Message + DER.Z(6680);
            ESB.K++;
        }

        public void JL(XmlDocument K)
        {
            // B and K are static and persist between calls, so they must be reset before
            // validating.
            B = "";
            ESB.K = 0;
            K.Schemas.Add(IL);
            // With a handler supplied, validation problems are passed to PL instead of being
            // thrown straight away.
            K.Validate(new ValidationEventHandler(PL));
            if (ESB.K > 0)
            {
                // The exception message carries every collected message, each followed by the
                // separator that PL appends.
                throw new Exception(B);
            }
        }
    }
}
