// Stand-in for KME, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace ZenleRex.TaxEngine.TaxDataRep {
   public partial class KME : System.Data.DataRow {
      public KME(System.Data.DataRowBuilder builder) : base(builder) {
      }
      public double V { get; set; }
      public bool SE() {
         return default(bool);
      }
   }
}
