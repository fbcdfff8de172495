// Stand-in for BLS, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace A {
   public partial class BLS : System.Data.DataRow {
      public BLS(System.Data.DataRowBuilder builder) : base(builder) {
      }
      public string HK { get; set; } = "";
      public string GK { get; set; } = "";
   }
}
