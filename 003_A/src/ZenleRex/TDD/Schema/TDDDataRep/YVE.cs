// Stand-in for YVE, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace ZenleRex.TDD.Schema.TDDDataRep {
   public partial class YVE : System.Data.DataRow {
      public YVE(System.Data.DataRowBuilder builder) : base(builder) {
      }
      public object RE { get; set; }
      public object QE { get; set; }
      public object JE { get; set; }
      public double A { get; set; }
      public double Z { get; set; }
   }
}
