// Stand-in for DC, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace ZenleRex.TDD.Schema.TDDDataRep {
   public partial class DC : System.Data.DataRow {
      public DC(System.Data.DataRowBuilder builder) : base(builder) {
      }
      public int C { get; set; }
      public bool EE() {
         return default(bool);
      }
      public int V { get; set; }
      public bool B() {
         return default(bool);
      }
      public string K { get; set; } = "";
   }
}
