// Stand-in for IME, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace ZenleRex.TaxEngine.TaxDataRep {
   public partial class IME : System.Data.DataRow {
      public IME(System.Data.DataRowBuilder builder) : base(builder) {
      }
   
      public object N { get; set; }
      public object C { get; set; }
      public object K { get; set; }
}
}
