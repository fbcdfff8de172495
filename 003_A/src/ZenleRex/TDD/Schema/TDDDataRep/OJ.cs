// Stand-in for OJ, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace ZenleRex.TDD.Schema.TDDDataRep {
   public partial class OJ : System.Data.DataRow {
      public OJ(System.Data.DataRowBuilder builder) : base(builder) {
      }
   
      public double N { get; set; }
      public double C { get; set; }
      public double V { get; set; }
      public string K { get; set; } = "";
      public int S { get; set; }
}
}
