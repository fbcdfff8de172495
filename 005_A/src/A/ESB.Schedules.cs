/*
 * Prunes nodes from an XML document, reports whether form sections hold values, and fills computed
 * fields of form rows stored in CD tables. Along the way it writes intermediate results into
 * shared objects such as FD, TD, GD and ED that other members read. Each fill method takes row 0
 * or row U of a table as a typed row and assigns fields from fields set earlier in the same
 * method, so the order of assignments matters. Several bool properties report whether TJ holds for
 * a section's fields; ZAK also writes ED.QK. BAK returns an edited copy of an annex table and
 * leaves the one passed in unchanged.
 */
using ZenleRex.TaxEngine2014;
using System;
using System.Collections.Specialized;
using System.Data;
using System.Xml;

namespace
A
{
public partial class
ESB
: MSB
{
private void DEK(XmlDocument document)
{
// The early return happens only when this outer test holds and NJ(SD.M) is false; otherwise
// pruning goes ahead.
if (FD.SY < 14 || WWK && XV(SD, DER.Z(25029)))
{
if (!NJ(SD.M)) { return; }
}
string[]
optionalNodes = new string[]{
DER.Z(25336),
DER.Z(25343),
DER.Z(25350),
DER.Z(25357),
DER.Z(25364),
DER.Z(25371),
DER.Z(25378),
DER.Z(25385),
DER.Z(25392),
DER.Z(25399),
DER.Z(25406)};
// Each path is built from the root element's own name plus the node name; names that match nothing
// are skipped.
foreach (string
nodeName in optionalNodes)
{
XmlElement
root = document.DocumentElement;XmlNode
node = root.SelectSingleNode(DER.Z(8829) + root.Name + DER.Z(8829) + nodeName);if (node != null) { XmlNode removed = root.RemoveChild(node); }
}
// This second list is removed only when SD.NZ is 0, and it is the same list FEK removes.
if (SD.NZ == 0)
{
string[]
emptyNodes = new string[]{
DER.Z(25413),
DER.Z(25420),
DER.Z(25427),
DER.Z(25434),
DER.Z(25441),
DER.Z(25448),
DER.Z(25455),
DER.Z(25462),
DER.Z(25469),
DER.Z(25476)};
foreach (string
nodeName in emptyNodes)
{
XmlElement
root = document.DocumentElement;XmlNode
node = root.SelectSingleNode(DER.Z(8829) + root.Name + DER.Z(8829) + nodeName);if (node != null) { XmlNode removed = root.RemoveChild(node); }
}
}
}

/// <summary>
/// Does the same SD.NZ-gated pruning as DEK's second step, without DEK's early exit or its first
/// list.
/// </summary>
private void FEK(XmlDocument document)
{
if (SD.NZ == 0)
{
string[]
emptyNodes = new string[]{
DER.Z(25413),
DER.Z(25420),
DER.Z(25427),
DER.Z(25434),
DER.Z(25441),
DER.Z(25448),
DER.Z(25455),
DER.Z(25462),
DER.Z(25469),
DER.Z(25476)};
foreach (string
nodeName in emptyNodes)
{
XmlElement
root = document.DocumentElement;XmlNode node = root.SelectSingleNode(DER.Z(8829) + root.Name + DER.Z(8829) + nodeName);if (node != null) { XmlNode
removed = root.RemoveChild(node); }
}
}
}

/// <summary>
/// Counts dependant rows, skipping rows where WZ() holds and rows whose C is not exactly 8
/// characters. The first four characters of C are parsed as a year, so non-digits there make
/// Convert.ToInt32 throw.
/// </summary>
private int YEK
{
get
{
int
count = 0;
foreach (DataRow row in L.RQ.Dependant.Rows)
{
TaxDataRep.KVB
dependant = row as TaxDataRep.KVB;
if (dependant.WZ()) continue;
if (dependant.C.Length == 8)
{
int
birthYear = Convert.ToInt32(dependant.C.Substring(0, 4));
// Example: RMR.Z 2024 and C "20100315" gives 14, so the row counts if NZ() holds or M is empty. A
// row of 18 or under that fails this inner test is not counted at all.
if (RMR.Z - birthYear <= 18)
{
if (dependant.NZ() || dependant.M.Length == 0) { ++count; continue; }
}
if (RMR.Z - birthYear > 18 && !dependant.WB())
{
if (TJ(dependant.KK)) { ++count; }
}
}
}return count;
}
}

private void OEK(StringCollection messages)
{
// With FD.SY at 14 or above, the same message can be added up to three times, once per block. For
// example, with PK 0, NZ 0, KC 0 and one XV match in each list, it is added twice. Before 14, each
// block adds its own text instead.
bool
useAlternate = NGR.D == YGR.K;string
message = useAlternate ? DER.Z(25701) : DER.Z(25483);if (FD.SY >= 14) { if (SD.PK != 0 || SD.NZ != 0 || SD.KC > 0) { int index = messages.Add(message); } }if (SD.PK == 0 &&
(XV(SD, DER.Z(5225)) ||
XV(SD, DER.Z(14707)) ||
XV(SD, DER.Z(5248)) ||
XV(SD, DER.Z(15411)) ||
XV(SD, DER.Z(25040)) ||
XV(SD, DER.Z(3711)) ||
XV(SD, DER.Z(5968)) ||
XV(SD, DER.Z(14733)) ||
XV(SD, DER.Z(14720)) ||
XV(SD, DER.Z(14746))))
{
if (FD.SY >= 14) { int index = messages.Add(message); }
else { int index = messages.Add(useAlternate ? DER.Z(26071) : DER.Z(25917)); }
}
if (SD.NZ == 0 &&
(XV(SD, DER.Z(23950)) ||
XV(SD, DER.Z(20415)) ||
XV(SD, DER.Z(5939)) ||
XV(SD, DER.Z(13752)) ||
XV(SD, DER.Z(25161)) ||
XV(SD, DER.Z(25174)) ||
XV(SD, DER.Z(22467)) ||
XV(SD, DER.Z(14072)) ||
XV(SD, DER.Z(25187)) ||
XV(SD, DER.Z(25200))))
{
if (FD.SY >= 14) { int index = messages.Add(message); }
else { int index = messages.Add(useAlternate ? DER.Z(26401) : DER.Z(26247)); }
}
}

/// <summary>
/// Resets 21 fields of SD to 0.
/// </summary>
private void WEK()
{
SD.VZ = 0;
SD.KB = 0;
SD.ZB = 0;
SD.QB = 0;
SD.WB = 0;
SD.EB = 0;
SD.HB = 0;
SD.IB = 0;
SD.CB = 0;
SD.DB = 0;
SD.FB = 0;
SD.OB = 0;
SD.TB = 0;
SD.JB = 0;
SD.UB = 0;
SD.XQ = 0;
SD.KC = 0;
SD.EQ = 0;
SD.RQ = 0;
SD.MQ = 0;
SD.ZQ = 0;
}

public bool
GEK
{
get
{
TaxQCDataRep.TXR
form = CD.TP_L.Rows[0] as TaxQCDataRep.TXR;
// Returns true when TJ holds for any of these eleven fields. Rows[0] throws if TP_L has no rows.
if (!TJ(form.RK) && !TJ(form.B) && !TJ(form.Q) && !TJ(form.C) && !TJ(form.D) && !TJ(form.O) && !TJ(form.W) && !TJ(form.M) && !TJ(form.N) && !TJ(form.V) && !TJ(form.XK)) return false;
return true;
}
}
public bool
MEK
{
get
{
TaxQCDataRep.JUC
form = CD.LM53.Rows[0] as TaxQCDataRep.JUC;
if (!TJ(form.N)) return false;
return true;
}
}

private void EEK()
{
TaxQCDataRep.TXR
form = CD.TP_L.Rows[0] as TaxQCDataRep.TXR;
// C, D, O and W are copied from CK before KK is summed. KK uses N but not M, and it reads Q and XK
// as they already are in the row.
form.C = CK.TZ;if (JJ(CK.TZ) && TJ(CK.PZ)) { form.R = DER.Z(390); } else { form.R = ""; } form.D = CK.UK;form.O = CK.NZ;form.W = CK.KZ;form.M = form.A + form.S;form.N = form.L + form.U;form.KK = form.Q + form.D + form.W + form.N + form.XK;
if (!XV(L.RQ.FS10.Rows[0], DER.Z(15264)))
{
// When the federal amount and KK disagree, TQK, XCK and NZK run with AG raised, so a nested call
// here while they run skips them.
double
federalAmount = HJ(L.RQ.FS10, DER.Z(15538));if (form.KK > 0 && !UJ(federalAmount, form.KK) || form.KK < 0 && TJ(federalAmount)) { if (!AG) { AG = true; TQK(); XCK(); NZK(); AG = false; } }
}
// ZK is divided by 100 before LU, so a ZK of 15 passes 0.15. The result goes to both form.DK and
// summary.BK.
form.BK = EU(DER.Z(22675), DER.Z(4914));form.CK = form.BK + form.QK;form.RK = form.KK + form.ZK + form.CK;TaxQCDataRep.JUC
summary = CD.LM53.Rows[0] as TaxQCDataRep.JUC;summary.XK = summary.L + summary.U + summary.V;summary.KK = PU(summary.N, summary.XK);form.DK = summary.BK = LU(summary.KK, summary.ZK / 100);}

public bool
AEK
{
get
{
if (TJ(HJ(CD.TP_M, DER.Z(26563))) || TJ(HJ(CD.TP_M, DER.Z(26576)))) { return true; }
return false;
}
}

private void HEK()
{
TaxQCDataRep.PXR
form = CD.TP_M.Rows[0] as TaxQCDataRep.PXR;
// Q and R get their defaults only when XV is false for them and L.CQ is false. R is then capped at
// C. For example, B 100 and Q 50 give C 150, and an R of 200 becomes 150. FD.FD receives the final
// R.
if (!XV(form, DER.Z(26589))) { if (!L.CQ) { form.Q = XK.QB; } }
form.C = form.B + form.Q;if (!XV(form, DER.Z(26604))) { if (!L.CQ) { form.R = form.C; } }if (form.R > form.C) { if (!L.CQ) { form.R = form.C; } }
form.D = PU(form.C, form.R);FD.FD = form.R;}

public bool
SEK
{
get
{
if (!TJ(HJ(CD.TP_N, DER.Z(13096))) && !TJ(HJ(CD.TP_N, DER.Z(22467)))) { return false; }
return true;
}
}

private void IEK()
{
TaxQCDataRep.NXR
form = CD.TP_N.Rows[0] as TaxQCDataRep.NXR;
form.Q = FD.CQ;
form.D = form.B + form.Q + form.C + form.R;
form.O = FD.LZ;
form.W = FD.ZB;
form.A = EU(DER.Z(21544), DER.Z(22710));
form.S = HJ(CD.TP_D154, DER.Z(4037)) * HG;
form.N = EU(DER.Z(21537), DER.Z(23707));
if (!XV(form, DER.Z(19788)))
{
form.V = PU(FD.CB, FD.KR);
}
form.XK = form.O + form.W + form.M + form.A + form.S + form.N + form.L + form.V;
form.KK = PU(form.D, form.XK);
// FD.NQ is capped at form.GK, which this method reads but does not set. The same GK is added into
// AK below.
FD.NQ = PU(form.XK, form.D);if (FD.NQ > form.GK) { FD.NQ = form.GK; }
form.ZK = FD.EC;
form.QK = form.ZK + form.BK;
form.DK = form.XK;
form.FK = form.D;
form.YK = PU(form.DK, form.FK);
form.WK = PU(form.QK, form.YK);
form.MK = form.KK;
form.EK = form.WK;
form.AK = form.GK + form.MK + form.EK;
form.HK = FD.NQ;
form.IK = PU(form.AK, form.HK);
// FD.UQ receives KK for use outside this method.
FD.UQ = form.KK;
}

public bool
TEK
{
get { return TJ(TD.XK); }
}
public bool
PEK
{
get
{
// True when any of the three pairs has its flag false and non-empty text.
if (!TD.QB() && TD.BK.Length > 0) return true;
if (!TD.HB() && TD.FK.Length > 0) return true;
if (!TD.ZQ() && TD.EK.Length > 0) return true;
return false;
}
}

private void NEK()
{
TD.W = FD.VQ;
TD.M = FD.DK;
TD.A = TD.W + TD.M;
TD.S = SG;
TD.N = PU(TD.A, TD.S);
// When UC matches and WWK is set, these five fields are either copied from QK, with empty text
// wherever the matching HR, ER or NR check holds, or all cleared. They must be set before the test
// below reads C and R.
if (UC.Equals(DER.Z(26619)) && WWK)
{
if (XV(TD, DER.Z(26619)))
{
TD.Q = DER.Z(16071);
TD.C = QK.HR() ? "" : QK.VK;
TD.R = QK.ER() ? "" : QK.UK;
TD.D = QK.JK;
TD.O = QK.NR() ? "" : QK.XZ;
}
else
{
TD.Q = "";
TD.C = "";
TD.R = "";
TD.D = 0;
TD.O = "";
}
}
// L is capped at IG first. U, V and XK are then computed only when VK() and KZ() are false and
// both C and R have text; otherwise all three are zeroed.
if (ZU(TD.L, IG)) { TD.L = IG; }if (!TD.VK() && TD.C.Length > 0 && !TD.KZ() && TD.R.Length > 0)
{
TD.U = LU(TD.L, TG);
TD.V = LU(TD.N, PG);
TD.XK = PU(TD.U, TD.V);
}
else
{
TD.U = 0;
TD.V = 0;
TD.XK = 0;
}
}

public bool
LEK
{
get
{
String
firstValue = SJ(DER.Z(20935), DER.Z(21006));String
secondValue = SJ(DER.Z(20935), DER.Z(21023));
// When TJ(WD.NK) is false, both SJ values must be non-blank for a true result.
if (!TJ(WD.NK))
{
if (firstValue.Trim().Length == 0 || secondValue.Trim().Length == 0) { return false; }
}
return true;
}
}
public bool
JEK
{
get { return TJ(WD.NK); }
}

private void UEK()
{
TaxQCDataRep.JXR
form = CD.TP_P.Rows[U] as TaxQCDataRep.JXR;
// RK takes the first four characters of CK when CK is longer than 4, so "123456" becomes "1234".
// It takes all of CK otherwise, and is empty when CQ() holds.
if (!form.CQ() && form.CK.Length > 4) { form.RK = form.CK.Substring(0, 4); } else if (!form.CQ()) { form.RK = form.CK; } else { form.RK = ""; }}

private void VEK()
{
TaxQCDataRep.JXR
form = CD.TP_P.Rows[U] as TaxQCDataRep.JXR;
TaxQCDataRep.TXR
income = CD.TP_L.Rows[U] as TaxQCDataRep.TXR;
// Eligibility needs NJ of the two TP_S values summed, plus an age of 18 or more from OJ, or WWK
// when younger. The UC and XV checks below can override it either way.
bool
eligible = NJ(HJ(CD.TP_S, DER.Z(7610)) + HJ(CD.TP_S, DER.Z(26628))) && (OJ() >= 18 || OJ() < 18 && WWK);
if (form.AZ())
{
if (form.SZ())
{
if (eligible) { form.B = DER.Z(390); form.Q = DER.Z(467); }
}
}
if (UC.Equals(DER.Z(26645)) && XV(form, DER.Z(26645)))
{
form.Q = DER.Z(467);
eligible = true;
}
else if (!form.SZ() && XV(form, DER.Z(26660)))
{
form.B = DER.Z(467);
eligible = false;
}
form.R = FD.VK + FD.QZ;
form.D = FD.RZ;
form.O = EU(CD.RL1O, DER.Z(23399));
form.W = 0;
// Only positive income fields are added; for example Q 100, D -40 and W 30 give 130.
if (income.Q > 0) { form.W += income.Q; }
if (income.D > 0) { form.W += income.D; }
if (income.W > 0) { form.W += income.W; }
if (income.N > 0) { form.W += income.N; }
if (income.XK > 0) { form.W += income.XK; }
form.M = HJ(CD.TP_D154, DER.Z(4546));
form.A = form.R + form.D + form.O + form.W + form.M;
form.S = FD.ZR;
form.N = PU(form.A, form.S);
TaxQCDataRep.TXR
spouseIncome;
// Without DD, spouse fields are zeroed only when WWK is false. With WWK set they keep their
// current values, and ZK below adds them.
if (DD)
{
spouseIncome = RD.TP_L.Rows[U] as TaxQCDataRep.TXR;
form.L = YD.VK + YD.QZ;
form.U = YD.RZ;
form.V = EU(RD.RL1O, DER.Z(23399));
form.XK = 0;
if (spouseIncome.Q > 0) { form.XK += spouseIncome.Q; }
if (spouseIncome.D > 0) { form.XK += spouseIncome.D; }
if (spouseIncome.W > 0) { form.XK += spouseIncome.W; }
if (spouseIncome.N > 0) { form.XK += spouseIncome.N; }
if (spouseIncome.XK > 0) { form.XK += spouseIncome.XK; }
form.BK = YD.ZR;
}
else
{
if (!WWK) { form.L = 0; form.U = 0; form.V = 0; form.XK = 0; form.BK = 0; }
}
if (WWK) { form.ZK = form.L + form.U + form.V + form.XK + form.KK; form.QK = PU(form.ZK, form.BK); } else { form.QK = 0; }
form.YK = FD.VQ + FD.V;
form.WK = FD.DK;
if (DD)
{
form.WK += KZK.SC(DER.Z(15108), DER.Z(4513));
}form.GK = form.YK + form.WK;
form.MK = NG;
form.EK = HU(CD.RL5, DER.Z(26677));
// HK is the smaller of EK and AK.
if (form.EK > form.AK) { form.HK = form.AK; } else { form.HK = form.EK; }
form.IK = form.MK * form.HK;
// VGK runs before twelve fields are copied into GD. Both branches below read those GD fields as
// caps and offsets.
VGK();
GD.V = VG;
GD.Q = JG;
GD.AK = XM;
GD.QZ = KM;
GD.R = ZM;
GD.KK = BM;
GD.IK = QM;
GD.RZ = CM;
GD.A = RM;
GD.RK = DM;
GD.UK = FM;
GD.WZ = YM;
bool
includeSupplement = XV(L.RQ.UserFedWorkSheet, DER.Z(12562)) || XV(form, DER.Z(26688));
form.WZ = 0;
form.GZ = 0;
if (WWK == true)
{
GD.B = form.N + form.QK;
if (GD.B < GD.Q) { GD.C = GD.B; } else { GD.C = GD.Q; }
GD.D = PU(GD.C, GD.R);
// The rate is 7 or 25 and is stored in form.WZ; for example, WZ 7 passes D with 0.07 to LU.
if (form.CQ() || form.CK == "") { GD.O = DER.Z(20994); form.WZ = 7; GD.W = LU(GD.D, (double)form.WZ / 100); } else { GD.O = DER.Z(5184); form.WZ = 25; GD.W = LU(GD.D, (double)form.WZ / 100); }
GD.M = form.GK;
GD.S = PU(GD.M, GD.A);
GD.N = LU(GD.S, 0.1);
GD.L = PU(GD.W, GD.N);
if (includeSupplement == true)
{
GD.U = form.N + form.QK;
if (GD.U < GD.V) { GD.XK = GD.U; } else { GD.XK = GD.V; }
GD.ZK = PU(GD.XK, GD.KK);
if (form.CQ() || form.CK == "") { GD.BK = DER.Z(21158); form.GZ = 9; GD.QK = LU(GD.ZK, (double)form.GZ / 100); } else { form.GZ = 20; GD.BK = DER.Z(26701); GD.QK = LU(GD.ZK, (double)form.GZ / 100); }
GD.CK = form.GK;
GD.DK = PU(GD.CK, GD.RK);
GD.FK = LU(GD.DK, 0.1);
GD.YK = PU(GD.QK, GD.FK);
}
GD.WK = GD.L;
// WK takes the larger of GD.L and GD.YK. With DD, the value from RD's TP_P row is then applied
// through PU.
if (GD.WK < GD.YK) { GD.WK = GD.YK; }
if (DD) { GD.GK = HJ(RD.TP_P, DER.Z(23038)); }
GD.MK = PU(GD.WK, GD.GK);
if (eligible) { form.PK = GD.MK; } else { form.PK = 0; }
form.JK = GD.Q;
form.UK = includeSupplement ? GD.V : 0;
form.VK = GD.R;
form.XZ = GD.W;
form.KZ = includeSupplement ? GD.QK : 0;
form.BZ = GD.A;
form.QZ = includeSupplement ? GD.RK : 0;
form.CZ = GD.N;
form.RZ = includeSupplement ? GD.FK : 0;
form.DZ = GD.L;
form.FZ = includeSupplement ? GD.YK : 0;
form.YZ = GD.WK;
form.OZ = GD.MK;
}
else
{
GD.EK = form.N + form.QK;
if (GD.EK < GD.AK) { GD.HK = GD.EK; } else { GD.HK = GD.AK; }
GD.TK = PU(GD.HK, GD.IK);
// This branch tests YQ() and DK instead of CQ() and CK, and uses rates 7 or 30.
if (form.YQ() || form.DK == "") { GD.PK = DER.Z(20994); form.WZ = 7; GD.NK = LU(GD.TK, (double)form.WZ / 100); } else { GD.PK = DER.Z(26706); form.WZ = 30; GD.NK = LU(GD.TK, (double)form.WZ / 100); }
GD.JK = form.GK;
GD.VK = PU(GD.JK, GD.UK);
GD.XZ = LU(GD.VK, 0.1);
GD.KZ = PU(GD.NK, GD.XZ);
if (includeSupplement == true)
{
GD.BZ = form.N + form.QK;
if (GD.BZ < GD.QZ) { GD.CZ = GD.BZ; } else { GD.CZ = GD.QZ; }
GD.DZ = PU(GD.CZ, GD.RZ);
// The supplement here uses rates 9 or 25, where the WWK branch uses 9 or 20.
if (form.CQ() || form.CK == "") { GD.FZ = DER.Z(21158); form.GZ = 9; GD.YZ = LU(GD.DZ, (double)form.GZ / 100); } else { GD.FZ = DER.Z(5184); form.GZ = 25; GD.YZ = LU(GD.DZ, (double)form.GZ / 100); }
GD.OZ = form.GK;
GD.GZ = PU(GD.OZ, GD.WZ);
GD.MZ = LU(GD.GZ, 0.1);
GD.EZ = PU(GD.YZ, GD.MZ);
}
GD.AZ = GD.KZ;
if (GD.AZ < GD.EZ) { GD.AZ = GD.EZ; }
if (eligible) { form.PK = GD.AZ; } else { form.PK = 0; }
form.JK = GD.AK;
form.UK = includeSupplement ? GD.QZ : 0;
form.VK = GD.IK;
form.XZ = GD.NK;
form.KZ = includeSupplement ? GD.YZ : 0;
form.BZ = GD.UK;
form.QZ = includeSupplement ? GD.WZ : 0;
form.CZ = GD.XZ;
form.RZ = includeSupplement ? GD.MZ : 0;
form.DZ = GD.KZ;
form.FZ = includeSupplement ? GD.EZ : 0;
form.YZ = 0;
form.OZ = GD.AZ;
}
if (eligible) { form.TK = form.IK; } else { form.TK = 0; }
form.NK = form.TK + form.PK;
// When NJ holds for the total NK, both rates and WK are cleared.
if (NJ(form.NK)) { form.WZ = 0; form.GZ = 0; form.WK = 0; }}

public bool
XAK
{
get
{
DataRow
row = CD.TP_D250.Rows[0];
// FD.NY and FD.AQ are both written by KAK.
if (!TJ(FD.NY) && !TJ(FD.AQ)) return false;
return true;
}
}

private void KAK()
{
TaxQCDataRep.VXR
form = CD.TP_Q.Rows[0] as TaxQCDataRep.VXR;
int
age = OJ();
// Everything below applies only with WWK set, XV true and an age of 65 or more. Otherwise the
// fields, FD.NY and FD.AQ are zeroed.
if (WWK == true && XV(form, DER.Z(23072)) && age >= 65)
{
form.R = FD.IZ;
form.C = form.R + form.D;
form.S = form.O + form.M + form.A;
form.N = PU(form.C, form.S);
double
limit = LU(form.N, 0.5);
// L is forced to LU(N, 0.5) when XV is false, and capped at that value otherwise.
if (!XV(form, DER.Z(7285)) || form.L > limit) { form.L = limit; }
FD.AQ = form.L;
form.ZK = form.L;
form.BK = form.N;
double
total = 0;
foreach (DataRow row in CD.RL2.Rows)
{
TaxQCDataRep.RVC
line = row as TaxQCDataRep.RVC;
if (line != null)
{
// A row adds its KK when any of the four pairs has its flag false and TJ holds for its value.
if (!line.PK() && TJ(line.D) || !line.JK() && TJ(line.O) || !line.VK() && TJ(line.W) || !line.PZ() && TJ(line.ZK)) { total += line.KK; }
}
}
form.XK = total;
form.V = form.XK + form.KK;
if (!NJ(form.BK))
{
// Reached only when NJ(form.BK) is false. For example, V 1000, ZK 300 and BK 600 give 500.
form.QK = form.V * form.ZK / form.BK;
}
else { form.QK = 0; }
FD.NY = form.QK;
if (!QK.GR()) { form.Q = QK.JK; }}
else { form.Q = 0; form.C = 0; form.S = 0; form.N = 0; form.L = 0; FD.NY = 0; FD.AQ = 0; form.V = 0; form.ZK = 0; form.BK = 0; form.QK = 0; }
}

public bool
ZAK
{
get
{
// Each read resets ED.QK to ED.BK. When none of the five fields satisfies TJ but FK does, QK is
// written as 0 with L.MQ raised during the write, and the result is true.
ED.QK = ED.BK;
bool
result = TJ(ED.U) || TJ(ED.L) || TJ(ED.V) || TJ(ED.XK) || TJ(ED.GK);
if (!result && TJ(ED.FK))
{
L.MQ = true;
ED.QK = 0;
L.MQ = false;
result = true;
}
return result;
}
}

private DataTable BAK(QCNetfileDS.AnnexeRDataTable annex)
{
DataRow
current = CD.TP_L.Rows[U];
DataTable
copy = annex.Copy();
// D and O are blanked on rows with Z up to 3048 only when NJ holds for both ED.L and ED.U. Rows
// above 3048 are blanked when NJ holds for ED.GK.
if (NJ(ED.L))
{
if (NJ(ED.U))
{
foreach (QCNetfileDS.UFR row in copy.Rows)
{
if (row.Z <= 3048)
{
row.D = "";
row.O = "";
}
}
}
}
if (NJ(ED.GK))
{
foreach (QCNetfileDS.UFR row in copy.Rows)
{
if (row.Z > 3048)
{
row.D = "";
row.O = "";
}
}
}
// AcceptChanges marks the edited rows Unchanged in the returned copy.
copy.AcceptChanges();
return copy;
}
}}
