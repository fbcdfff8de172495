// Stand-in for TJ, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace ZenleRex.TDD.Schema.TDDDataRep {
   public partial class TJ : System.Data.DataRow {
      public TJ(System.Data.DataRowBuilder builder) : base(builder) {
      }
      public string W { get; set; } = "";
      public object[] C { get; set; }
      public int L { get; set; }
      public int Q { get; set; }
      public string N { get; set; } = "";
      public string V { get; set; } = "";
   }
}
