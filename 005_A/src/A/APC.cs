/*
 * Fills the tax rows for index U, using fixed amounts, bracket thresholds and rates that override
 * the MSB base class's hooks. The constructor seeds the ZR, YK, BR and QR values plus CR and DR.
 * AP then works through the LXQ row of P428: first the bracket tax, then the credit lines, then
 * two passes of CalculateTaxPayable with a YCK call between them, and last HP and JZK. HP fills
 * the P479 row and, through CalculateBct1014, the BCT1014 row, and NI maps string keys to these
 * recomputations. When the main row a method fetches is null, that method returns without changing
 * anything.
 */
using System;
using System.Collections.Specialized;
using ZenleRex.TaxEngine2014.TaxDataRep;

namespace A
{
#region Class
public class APC: MSB
{
#region Constructor
/// <summary>
/// Seeds the inherited ZR, YK, BR and QR members and CR/DR with fixed values; later code reads
/// several of them, for example YK.XZ caps row.HB and YK.SZ caps row.ZQ in AP.
/// </summary>
public APC(RMR K, int Z): base(K, Z)
{
ZR.K=1150;
ZR.Z=500;
ZR.B=0;
ZR.Q=.75;
ZR.C=0;
ZR.R=100;
ZR.D=.50;
ZR.O=75;
ZR.W=550;
ZR.M=.3333;
ZR.A=300;
YK.D=.15;
CR=4318;
DR=4318;
YK.TK=4318;
YK.NK=2507;
YK.VK=7402;
YK.XZ=11720;
YK.SZ=2052;
YK.IZ=1e8D;
BR.K=32943;
BR.Z=4426;
BR.B=1000;
QR.K=60;
QR.Z=200;
QR.B=5000;
} // APC
#endregion Constructor

#region Private fields
/// <summary>
/// These are static, so every APC instance shares them; CN, WN and the other overridden properties
/// hand several of them to the base class, and AP reads the others directly.
/// </summary>
private static double BaseAmount=9869;
private static double SpouseBaseAmount=9295;
private static double SpouseMaximum=8450;
private static double DependantMaximum=8450;
private static double AgeAmount=4426;
private static double AgeThreshold=32943;
private static double SpouseThreshold=9295;
private static double LimitAmount=11197;
private static double UpperThreshold=18933;
private static double DisabilityAmount=7402;
#endregion Private fields

#region Public methods
/// <summary>
/// Empties the GK and WK fields and XT, then zeroes the listed CKQ columns. When the PS2 row for U
/// is missing, it returns before YZK, so YZK runs only after a full reset.
/// </summary>
public override void VI()
{
   GK.ZB="";
   GK.LZ="";
   GK.JZ="";
   GK.UZ="";
   GK.ZD=0;
   GK.BD=0;
   WK.XZ=0;
   WK.BZ=0;
   WK.QZ=0;
   WK.YZ=0;
   WK.OZ=0;
   WK.HB=0;
   WK.V="";
   WK.XK="";
   WK.KK="";
   WK.ZK="";
   XT=0;
   // reset CKQ
   CKQ row=L.RQ.PS2.Rows[U] as CKQ;
   if (row==null)
      return;
   row.B=row.Q=row.C=row.R=row.O=row.W=0;
   row.D=row.M=row.A=0;
   YZK();
} // VI
#endregion Public methods

#region Protected properties
protected override double CN {get {return AgeAmount;}}
protected override double RN {get {return AgeThreshold;}}
protected override double DN {get {return SpouseThreshold;}}
protected override double FN {get {return LimitAmount;}}
protected override double YN {get {return UpperThreshold;}}
protected override double WN {get {return DisabilityAmount;}}
protected override bool DI {get {return XV(WK, DER.Z(37772));}}
/// <summary>
/// Sets WK.U to DER.Z(6685) when K is false or when L.HZ or L.TZ is set; only K true with both
/// flags clear gives DER.Z(3044). The inner else binds to the inner if.
/// </summary>
public override void PI(bool K)
{
   if (K)
      if (L.HZ || L.TZ)
         WK.U=DER.Z(6685);
      else 
         WK.U=DER.Z(3044);
   else 
      WK.U=DER.Z(6685);
} // PI
/// <summary>
/// Reads and writes GK.UB, so the XT=0 in VI clears GK.UB.
/// </summary>
public override double XT
{
   get{return GK.UB;}
   set{GK.UB=value;}
} // XT
/// <summary>
/// Adds a bracket rate to base.II(K), chosen by where GK.B falls against GK.N, GK.BK, GK.YK, GK.IK
/// and GK.VK. Each test checks only the upper bound, because earlier branches have already handled
/// the lower ranges. Anything above GK.VK gets 16.8.
/// </summary>
protected override double II(double K)
{
   double baseValue=base.II(K);
   double rate=0;
   if (GK.B<=GK.N) rate=5.06;
   else if (GK.B<=GK.BK && GK.B>GK.N) rate=7.7;
   else if (GK.B<=GK.YK && GK.B>GK.BK) rate=10.5;
   else if (GK.B<=GK.IK && GK.B>GK.YK) rate=12.29;
   else if (GK.B<=GK.VK && GK.B>GK.IK) rate=14.7;
   else rate=16.8;
   return rate+baseValue;
} // II
public override string WI {get {return DER.Z(794);}}
protected override string OI {get {return DER.Z(1213314);}}
protected override double IP {get {return GK.AD;}}
protected override double TT {get {return .168;}}
protected override double LT {set {GK.LQ=value;}}
protected override double JT { get { return .10; } }
protected override double VT {get {return .0259;}}
protected override double XP {get {return GK.SC;}}
protected override double KP {get {return GK.FD;}}
protected override double ZN {get {return JMR.C;}}
protected override double WT {get {return 45.8;}}
protected override double PP() {return KZK.SC(KZK.RQ.P428, DER.Z(5166));}
protected override double NP() {return KZK.SC(KZK.RQ.P428, DER.Z(4513));}
/// <summary>
/// When taxable income is above GK.N, it returns a scaled P428 value; otherwise it returns the
/// income itself.
/// </summary>
protected override double JP()
{
double income=KZK.SC(KZK.RQ.UserTaxableIncome, DER.Z(12168));
if (income>GK.N) return LU(KZK.SC(KZK.RQ.P428, DER.Z(3676)), 19.76284584980237D);
return income;
} // JP
protected override double UP()
{return KZK.SC(KZK.RQ.P428, DER.Z(7136))+KZK.SC(KZK.RQ.P428, DER.Z(4422))+KZK.SC(KZK.RQ.P428, DER.Z(3645))+KZK.SC(KZK.RQ.P428, DER.Z(3658))+KZK.SC(KZK.RQ.P428, DER.Z(38122))+KZK.SC(KZK.RQ.P428, DER.Z(7173))+KZK.SC(KZK.RQ.UserFederalTax, DER.Z(14385))+KZK.SC(KZK.RQ.UserFederalTax, DER.Z(3825))+KZK.SC(KZK.RQ.RC269, DER.Z(12977));}
#region Tax Computations
/// <summary>
/// Sums the P428 cells whose suffixes run from 9 to 20, then adds one more cell, a RC269 value and
/// three inherited amounts.
/// </summary>
protected override double MN()
{
double sum=0;
for (int i=9;i<=20;i++)
   sum+=HJ(DER.Z(16349), DER.Z(7548)+Convert.ToString(i));
sum+=HJ(DER.Z(16349), DER.Z(38122));
sum+=HJ(DER.Z(7675), DER.Z(12977));
sum+=XK.YZ;
sum+=GK.VZ;
sum+=XK.SQ;
return sum;
} // MN
/// <summary>
/// Uses the same selection as PI, but writes WK.L instead of WK.U.
/// </summary>
public override void UI(bool K)
{
   if (K)
      if (L.HZ || L.TZ)
         WK.L=DER.Z(6685);
      else 
         WK.L=DER.Z(3044);
   else 
      WK.L=DER.Z(6685);
} // UI
/// <summary>
/// Adds messages to the base list. The last chain looks at two values read through SJ: first not
/// matching either code gives NP; first equal to DER.Z(390) with second matching neither gives LP;
/// first equal to DER.Z(467) with second equal to DER.Z(390) gives JP.
/// </summary>
protected override StringCollection CI
{
   get {var list=base.CI;
      if (TJ(HJ(DER.Z(26818), DER.Z(3499))))
         if (!OU)
            list.Add(WPC.M(YPC.CM, DER.Z(1213341)));
      if (TJ(HJ(DER.Z(26837), DER.Z(3499))))
         if (!OU)
            list.Add(WPC.M(YPC.CM, DER.Z(1213356)));
      if (TJ(WK.GZ) && TJ(WK.MZ))
         list.Add(WPC.W(YPC.RM));
      string first=SJ(DER.Z(799), DER.Z(816));
      string second=SJ(DER.Z(799), DER.Z(866));
      if (!first.Equals(DER.Z(390)) && !first.Equals(DER.Z(467)))
         list.Add(WPC.W(YPC.NP));
      else if (first.Equals(DER.Z(390)) && (!second.Equals(DER.Z(390)) && !second.Equals(DER.Z(467))))
         list.Add(WPC.W(YPC.LP));
      else if (first.Equals(DER.Z(467)))
         if (second.Equals(DER.Z(390)))
            list.Add(WPC.W(YPC.JP));
      return list;}
} // CI
protected override double EN
{
 get
{
  if (BK.EK>GK.N)
   return LU(GK.NQ, 19.76284584980237D);
  else
   return BK.EK;
 }
} // EN
protected override void AP()
{
// From here on, every result is written into this single P428 row for U.
LXQ row=L.RQ.P428.Rows[U] as LXQ;
if (row==null)
   return;
double amount=0;
// Clears 36 cells, with i from 2 to 7 and j in 2–4 and 6–8; column 5 is left untouched.
for (int i=2;i<=7;i++)
   for (int j=2;j<9;j++)
      if (j!=5)
         row[DER.Z(7548)+i+DER.Z(12654)+j]=0D;
row.N=37606;
row.BK=75213;
row.YK=86354;
row.IK=104858;
row.VK=150000;
row.V=1903;
row.RK=4799;
row.MK=5969;
row.NK=8243;
row.BZ=14879;
bool prorate=L.TZ;
double factor=1;
if (prorate)
   factor=SZK;
double ratio=IZK;
row.GZ=LU(BaseAmount, ratio);
row.B=HJ(DER.Z(5452), DER.Z(12168));
// Exactly one bracket block runs, and its total goes to row.NQ. For example, row.B=50000 is above
// 37606 and at most 75213, so row.L=50000-37606=12394, rate .077 is applied, and row.V=1903 is
// added.
if (row.B<=row.N)
  {row.C=row.B;
   row.D=row.C-row.R;
   row.O=LU(row.D, .0506);
   row.M=row.O+row.W;
   row.NQ=row.M;}
else if (row.B<=row.BK && row.B>row.N)
  {row.S=row.B;
   row.L=row.S-row.N;
   row.U=LU(row.L, .077);
   row.XK=row.U+row.V;
   row.NQ=row.XK;}
else if (row.B<=row.YK && row.B>row.BK)
  {row.ZK=row.B;
   row.QK=row.ZK-row.BK;
   row.CK=LU(row.QK, .105);
   row.DK=row.CK+row.RK;
   row.NQ=row.DK;}
else if (row.B<=row.IK && row.B>row.YK)
  {row.FK=row.B;
   row.WK=row.FK-row.YK;
   row.GK=LU(row.WK, .1229);
   row.EK=row.GK+row.MK;
   row.NQ=row.EK;}
else if (row.B<=row.VK && row.B>row.IK)
  {row.HK=row.B;
   row.TK=row.HK-row.IK;
   row.PK=LU(row.TK, .147);
   row.JK=row.PK+row.NK;
   row.NQ=row.JK;}
else
  {row.UK=row.B;
   row.XZ=row.UK-row.VK;
   row.KZ=LU(row.XZ, .168);
   row.QZ=row.KZ+row.BZ;
   row.NQ=row.QZ;}
row.MZ=YK.W;
// Without proration the spouse base is scaled by IZK; with proration, the scaling is applied to
// row.IZ further down instead.
if (!prorate)
   row.EZ=LU(SpouseBaseAmount, ratio);
else 
   row.EZ=SpouseBaseAmount;
if (JU)
   {
   row.AZ=XK.IK;
   amount=PU(row.EZ, row.AZ);
   row.IZ=(amount>SpouseMaximum)?SpouseMaximum:amount;
   if (prorate)
      row.IZ=LU(row.IZ, ratio);
   // The spouse amount is dropped when SQ is false, even when JU holds.
   if (!SQ)
      row.IZ=0;}
else
   {
   row.IZ=row.AZ=0;}
amount=YK.N;
double limit=LU(DependantMaximum, ratio);
row.TZ=(amount>limit)?limit:amount;
// Only one of the spouse amount (IZ) and the dependant amount (TZ) survives. TZ is kept only when
// it is larger and XK.PK exceeds XK.HK; in every other case TZ is zeroed.
if (row.TZ>row.IZ && XK.PK>XK.HK)
  row.IZ=0;
else 
  row.TZ=0;
row.TZ=LU(row.TZ, factor);
// If the field is not flagged by XV, it is overwritten with YK.ZK. If it is flagged, it is only
// lowered to YK.ZK, and only when L.CQ is false. The same pattern is used for row.GB and row.IB.
if (!XV(row, DER.Z(38035)))
 {if (!UJ(row.PZ, YK.ZK)) row.PZ=YK.ZK;}
else if (row.PZ>YK.ZK && !L.CQ) 
   row.PZ=YK.ZK;
row.FB=XK.RZ;
row.YB=XK.DZ;
row.OB=XK.FZ;
row.WB=XK.VZ;
row.KB=XK.UZ;
if (row.WB>BR.B)
   row.WB=BR.B;
if (!XV(row, DER.Z(38054)))
 {if (!UJ(row.GB, YK.HK)) row.GB=YK.HK;}
else if (row.GB>YK.HK && !L.CQ) 
   row.GB=YK.HK;
// Under 18, a positive YK.UK has YK.VK added and is capped at YK.XZ. With the constructor's
// values, UK=5000 gives 12402, which is capped to 11720.
if (OJ()<18)
   {amount=YK.UK;
   if (amount>0)
     {
     amount+=YK.VK;
     row.HB=(amount>YK.XZ)?YK.XZ:amount;}
   else row.HB=0;}
else
   if (XK.KB>0)
     row.HB=YK.VK;
   else
     row.HB=0;
row.HB=LU(row.HB, SZK);
if (!XV(row, DER.Z(38073)))
 {if (!UJ(row.IB, YK.GZ)) row.IB=YK.GZ;}
else if (row.IB>YK.GZ && !L.CQ) 
   row.IB=YK.GZ;
row.PB=XK.QB;
row.JB=HJ(L.RQ.PS11, DER.Z(4672));
row.XQ=LU(HJ(L.RQ.PS2, DER.Z(7136)), L.TZ?ratio:1);
row.KQ=XK.WB;
// Three percent of V.YZ, capped at YK.SZ: V.YZ=100000 gives 3000, which the constructor's 2052
// caps.
amount=V.YZ*.03;
row.ZQ=amount>YK.SZ?YK.SZ:amount;
row.BQ=PU(row.KQ, row.ZQ);
row.QQ=YK.HZ;
row.CQ=row.BQ+row.QQ;
// L.HQ is forced to true only while row.VZ is assigned, and its earlier value is then restored.
// The assignment uses IQ when apply holds and 0 otherwise.
if (row.PG() || !XV(row.XB))
   {bool apply=!JU || (L.UZ && L.UZ && V.YZ>QK.BZ) || !L.UZ;
   double value=IQ;
   bool saved=L.HQ;
   L.HQ=true;
   if (apply)
     {if (!UJ(row.VZ, value)) row.VZ=value;}
   else if (!UJ(row.VZ, 0)) row.VZ=0;
   L.HQ=saved;}
else if (UC.Equals(DER.Z(38092)))
 if (row.VZ>0) 
   {L.IR(DPC.K, YPC.FA, DER.Z(12647));
    UC="";}
amount=0;
// Adds the P428 cells with suffixes 9 through 22, plus the other credit amounts, to form row.DQ.
for (int i=9;i<=22;i++)
   amount+=Convert.ToDouble(row[DER.Z(7548)+i]);
amount+=row.RB;
amount+=row.XQ;
amount+=XK.YZ;
amount+=row.VZ;
amount+=XK.SQ;
amount+=row.CQ;
amount+=row.KB;
amount+=HJ(L.RQ.RC269, DER.Z(12977));
row.DQ=amount;
row.OQ=LU(row.DQ, .0506);
row.WQ=HJ(L.RQ.UserSchedule9, DER.Z(78865));
row.GQ=LU(row.WQ, .0506);
row.MQ=HJ(L.RQ.UserSchedule9, DER.Z(78880));
row.EQ=LU(row.MQ, .147);
row.HQ=row.GQ+row.EQ;
row.IQ=row.OQ+row.HQ;
row.JQ=row.NQ+row.LQ;
row.VQ=row.IQ;
row.KC=GDK(.1, .0259);
row.ZC=KK.W;
row.FC=LU(row.ZC, .337);
row.YD=row.NQ-row.VQ-row.KC;
row.OD=XK.Q-XK.HQ-KK.D;
row.CD=KK.O;
// The OD>0 check keeps the proportional share from dividing by zero or by a negative base.
if (row.OD>0)
   row.CC=row.YD/row.OD*row.CD;
else
   row.CC=0;
row.OC=row.VQ+row.KC+row.CC+row.FC;
amount=row.JQ-row.OC;
row.WC=amount>0?amount:0;
if (TJ(HJ(L.RQ.T691, DER.Z(5560))))
   row.MC=PU(HJ(L.RQ.T691, DER.Z(65877)), HJ(L.RQ.T691, DER.Z(65895)));
else
   row.MC=0;
row.GC=LU(row.MC, .337);
row.HC=row.WC+row.GC;
row.SC=0;
// The first pass runs with SC=0 so that YCK receives an FD taken before T2209. The second pass
// then includes SC, so these steps must stay in this order.
CalculateTaxPayable(row);
YCK(row.FD);
row.SC=HJ(L.RQ.T2209, DER.Z(62981));
CalculateTaxPayable(row);
// For age 17 and under, ECK runs and ZK.R is not set from row.FD.
if (OJ()<=17)
  ECK();
else
   ZK.R=row.FD;
HP();
JZK();
} // AP
#endregion Tax Computations
/// <summary>
/// Works through TC, a low-income amount, AR, XD and QD to reach FD. The low-income lines are
/// computed only when V.YZ is below 30981 and are zeroed otherwise. QD is capped at 2000, and
/// CalculateT1231 must run before FD reads row.DD.
/// </summary>
private void CalculateTaxPayable(LXQ row)
{
row.TC=PU(row.HC, row.SC);
row.CR=LU(18200, IZK);
if (V.YZ<30981)
 {row.XR=LU(409, IZK);
 row.BR=V.YZ;
 row.FR=PU(row.BR, row.CR);
 row.WR=LU(row.FR, .032);
 row.GR=PU(row.XR, row.WR);}
else
 row.XR=row.BR=row.FR=row.WR=row.GR=0;
row.AR=KK.U*.5;
row.ER=PU(row.TC, row.GR);
row.HR=PU(row.ER, row.AR);
row.XD=YK.PZ;
row.KD=PU(row.HR, row.XD);
row.QD=row.ZD+row.BD;if (row.QD>2000) row.QD=2000;
row.RD=PU(row.KD, row.QD);
CalculateT1231();
row.FD=PU(row.RD, row.DD);
} // CalculateTaxPayable
#region Property ExcludesSpouse
/// <summary>
/// True when any of three WK strings is non-empty, AK.HK equals 1, the AK flag is set, or L.HZ is
/// set.
/// </summary>
private bool ExcludesSpouse
{get {return SJ(WK, DER.Z(4999)).Length!=0 
|| SJ(WK, DER.Z(5010)).Length!=0
|| SJ(WK, DER.Z(5021)).Length!=0 || AK.HK==1
|| XV(AK, DER.Z(14248)) || L.HZ;}}
#endregion Property ExcludesSpouse
protected override void HP()
{JXQ P479=L.RQ.P479.Rows[U] as JXQ;
if (P479==null) return;
LUB BCT=L.RQ.BCT1014_1.Rows[U] as LUB;
JUB BCT_2=L.RQ.BCT1014_2.Rows[U] as JUB;
P479.RK=PU(V.YZ, SBK);
double difference;
bool excluded=false;double income=PU(V.YZ, SBK);
// When the spouse is excluded, the O through S lines are zeroed, so P479.GK depends only on the
// taxpayer's own D line.
if (!ExcludesSpouse && AK.HK==0)
  {
  P479.O=PU(QK.BZ, AK.LZ);
  P479.W=QK.CZ+QK.DZ;
  P479.M=P479.O+P479.W;
  P479.A=QK.QZ+QK.RZ;
  P479.S=PU(P479.M, P479.A);
  }
else 
  {excluded=true;
   P479.O=P479.W=P479.M=P479.A=P479.S=0;}
P479.B=income;
P479.Q=V.L+V.QZ;
P479.C=P479.B+P479.Q;
P479.R=CK.N+CK.BK;
P479.D=PU(P479.C, P479.R);
P479.GK=P479.S+P479.D;
// With JU and no exclusion, MK is 18000 and HK is 75; otherwise MK is 15000 and HK is 0.
if (JU && !excluded)
  {P479.MK=18000;
   P479.HK=75;}
else 
  {P479.HK=0;
   P479.MK=15000;}
P479.EK=PU(P479.GK, P479.MK);
try
{
if (L.HZ || L.TZ)
 if (!P479.PD())
  if (P479.U.Equals(DER.Z(3044)))
   {P479.U=DER.Z(6685);
   if (L.HZ)
      L.NR(DPC.B, YPC.EW, DER.Z(81142), DER.Z(1213371));
   if (L.TZ)
      L.NR(DPC.B, YPC.AW, DER.Z(81142), DER.Z(1213371));}
if (L.UZ)
 if (!P479.PD())
  if (P479.U.Equals(DER.Z(3044)))
    L.XB.JQ(DER.Z(5051), DER.Z(37772), 0, DER.Z(6685));
// age starts at 19, so if the first part of the test fails, OJ is never called. Once it is called,
// both the >=19 test and the >=14 test use OJ's result. If anything in the try block throws, HK,
// AK and NK are zeroed.
int age=19;
if (((P479.PD() && !P479.SD() && P479.L.Equals(DER.Z(3044))) || (!P479.PD() && P479.U.Equals(DER.Z(3044))))
 && ((age=OJ())>=19 || JU) && age>=14)
    {P479.AK=75;
     P479.NK=P479.EK*.02;}
else
 P479.HK=P479.AK=P479.NK=0;
}
catch (Exception)
 {P479.HK=P479.AK=P479.NK=0;}
P479.IK=P479.AK+P479.HK;
// Clamped at zero. For example, EK=10000 gives NK=200, and with AK=HK=75, IK=150, so VK ends up 0.
difference=P479.IK-P479.NK;
P479.VK=difference>0?difference:0;
P479.RK=SDK();
P479.DK=LU(P479.RK, .1);
P479.DZ=P479.XZ+P479.BZ+P479.QZ;
// The sum of XZ, BZ and QZ is capped at 60000.
if (P479.DZ>60000) P479.DZ=60000;
P479.FZ=P479.VK+P479.DK+P479.DZ+P479.YZ;
CalculateBct1014();
// A missing BCT1014_1 or BCT1014_2 row adds 0 instead of throwing.
if (BCT!=null)
   P479.GZ=BCT.R=BCT.B+BCT.Q+BCT.C;
else
   P479.GZ=0;
if (BCT_2!=null)
   P479.MZ=BCT_2.R=BCT_2.B+BCT_2.Q+BCT_2.C;
else
   P479.MZ=0;
P479.SZ=P479.MZ+P479.WZ+P479.GZ;
P479.IZ=P479.FZ+P479.SZ;
TU(DER.Z(3180), DER.Z(40194), P479.IZ);
} // HP
/// <summary>
/// Turns flags into fixed amounts (B and C of 1000, W of 2000, A and N of 2500). When the
/// DER.Z(28292) flag is set, D and KK are counted twice, and the first pass passes its sum through
/// LU with .5. With every flag set, D=2000 and KK=7000, so RK=9000+QK; MK is written to WK.WZ.
/// </summary>
private void CalculateBct1014()
{
NUB BCT1014=L.RQ.BCT1014.Rows[U] as NUB;
if (BCT1014==null) return;
if (XV(BCT1014, DER.Z(28160)))
   BCT1014.B=1000;
else 
   BCT1014.B=0;
if (XV(BCT1014, DER.Z(28173)))
   BCT1014.C=1000;
else 
   BCT1014.C=0;
BCT1014.D=BCT1014.B+BCT1014.C;
if (XV(BCT1014, DER.Z(28197)))
   BCT1014.W=2000;
else 
   BCT1014.W=0;
if (XV(BCT1014, DER.Z(28221)))
   BCT1014.A=2500;
else 
   BCT1014.A=0;
if (XV(BCT1014, DER.Z(28251)))
   BCT1014.N=2500;
else 
   BCT1014.N=0;
BCT1014.L=BCT1014.A+BCT1014.N;
BCT1014.KK=BCT1014.W+BCT1014.L;
bool selected=XV(BCT1014, DER.Z(28292));
if (selected)
   BCT1014.ZK=BCT1014.D;
else
   BCT1014.ZK=0;
if (selected)
   BCT1014.BK=BCT1014.KK;
else
   BCT1014.BK=0;
BCT1014.RK=BCT1014.ZK+BCT1014.BK+BCT1014.QK;
BCT1014.CK=LU(BCT1014.RK, .5);
BCT1014.YK=BCT1014.D;
BCT1014.WK=BCT1014.KK;
BCT1014.GK=BCT1014.CK;
BCT1014.MK=BCT1014.YK+BCT1014.WK+BCT1014.GK;
WK.WZ=BCT1014.MK;
} // CalculateBct1014
#region private methods
private void CalculateT1231()
{IZQ T1231=L.RQ.T1231.Rows[U] as IZQ;
if (T1231==null) return;
// T1231.M is capped at W, which is itself the lesser of D and GK.RD; M is overwritten whenever it
// is unflagged or, with L.CQ false, above W. The result goes to GK.DD.
T1231.Q=T1231.B*.2;
T1231.C=T1231.Q;
T1231.D=T1231.C+T1231.R;
T1231.O=GK.RD;
T1231.W=T1231.D;
if (T1231.W>T1231.O)
   T1231.W=T1231.O;
if (!XV(T1231, DER.Z(1213390)) || (T1231.M>T1231.W && !L.CQ))
   {bool saved=L.HQ;
   L.HQ=true;
   T1231.M=T1231.W;
   L.HQ=saved;}
GK.DD=T1231.M;
T1231.S=T1231.D;
T1231.N=T1231.M;
T1231.L=PU(T1231.S, T1231.N);
T1231.KK=T1231.V+T1231.XK;
// When L.CQ is false and V plus XK exceeds L, U, V and XK are all zeroed instead of being reduced.
if (!L.CQ && T1231.KK>T1231.L)
   {T1231.U=T1231.V=T1231.XK=0;
   T1231.KK=T1231.V+T1231.XK;}
T1231.ZK=PU(T1231.L, T1231.KK);
} // CalculateT1231
#endregion private methods
/// <summary>
/// DER.Z(27539) reruns T1231 and then the whole of AP. The five other listed keys rerun only HP. A
/// null key, or any other key, is handed to base.NI.
/// </summary>
public override bool NI(string K)
{
if (K!=null)
 {if (K==DER.Z(27539))
   {CalculateT1231(); AP(); return true;}
  if (K==DER.Z(26818) || K==DER.Z(26837) || K==DER.Z(26803) || K==DER.Z(7046) || K==DER.Z(26884))
   {HP(); return true;}}
 return base.NI(K);
} // NI
#endregion Public methods
} // APC
#endregion Class
} // A
