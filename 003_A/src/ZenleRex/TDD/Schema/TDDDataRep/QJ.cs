// Stand-in for QJ, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace ZenleRex.TDD.Schema.TDDDataRep {
   public partial class QJ : System.Data.DataRow {
      public QJ(System.Data.DataRowBuilder builder) : base(builder) {
      }
   
      public double Q { get; set; }
      public double W { get; set; }
      public double N { get; set; }
      public double C { get; set; }
      public double V { get; set; }
      public string K { get; set; } = "";
      public int S { get; set; }
}
}
