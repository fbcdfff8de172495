// Stand-in for NME, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace ZenleRex.TaxEngine.TaxDataRep {
   public partial class NME : System.Data.DataRow {
      public NME(System.Data.DataRowBuilder builder) : base(builder) {
      }
      public int A { get; set; }
   
      public bool L() {
         return default(bool);
      }
}
}
