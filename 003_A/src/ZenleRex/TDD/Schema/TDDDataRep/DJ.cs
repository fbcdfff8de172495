// Stand-in for DJ, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace ZenleRex.TDD.Schema.TDDDataRep {
   public partial class DJ : System.Data.DataRow {
      public DJ(System.Data.DataRowBuilder builder) : base(builder) {
      }
   
      public string R { get; set; } = "";
      public bool UY() {
         return default(bool);
      }
      public string D { get; set; } = "";
      public bool YY() {
         return default(bool);
      }
      public string O { get; set; } = "";
      public bool PY() {
         return default(bool);
      }
      public string EE { get; set; } = "";
      public bool IY() {
         return default(bool);
      }
      public string UE { get; set; } = "";
      public bool JY() {
         return default(bool);
      }
      public string B { get; set; } = "";
      public bool KY() {
         return default(bool);
      }
      public string Z { get; set; } = "";
      public bool SY() {
         return default(bool);
      }
      public string L { get; set; } = "";
      public bool BE() {
         return default(bool);
      }
      public string Q { get; set; } = "";
      public bool ZE() {
         return default(bool);
      }
      public string C { get; set; } = "";
      public bool WE() {
         return default(bool);
      }
      public string V { get; set; } = "";
      public string K { get; set; } = "";
      public bool JE() {
         return default(bool);
      }
      public string W { get; set; } = "";
      public bool GE() {
         return default(bool);
      }
      public string S { get; set; } = "";
      public bool KE() {
         return default(bool);
      }
      public double YE { get; set; }
      public bool WY() {
         return default(bool);
      }
}
}
