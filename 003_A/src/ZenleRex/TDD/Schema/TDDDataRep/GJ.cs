// Stand-in for GJ, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace ZenleRex.TDD.Schema.TDDDataRep {
   public partial class GJ : System.Data.DataRow {
      public GJ(System.Data.DataRowBuilder builder) : base(builder) {
      }
   
      public string V { get; set; } = "";
      public string K { get; set; } = "";
      public string S { get; set; } = "";
      public string A { get; set; } = "";
      public double C { get; set; }
      public string N { get; set; } = "";
      public bool SE() {
         return default(bool);
      }
}
}
