// Stand-in for XME, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace ZenleRex.TaxEngine.TaxDataRep {
   public partial class XME : System.Data.DataRow {
      public XME(System.Data.DataRowBuilder builder) : base(builder) {
      }
      public string K { get; set; } = "";
      public bool JY() {
         return default(bool);
      }
   
      public string S { get; set; } = "";
      public bool KY() {
         return default(bool);
      }
}
}
