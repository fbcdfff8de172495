// Stand-in for RJ, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace ZenleRex.TDD.Schema.TDDDataRep {
   public partial class RJ : System.Data.DataRow {
      public RJ(System.Data.DataRowBuilder builder) : base(builder) {
      }
      public bool KE() {
         return default(bool);
      }
      public bool ME() {
         return default(bool);
      }
      public bool B() {
         return default(bool);
      }
      public double N { get; set; }
      public double V { get; set; }
      public double S { get; set; }
      public double Q { get; set; }
      public bool IE() {
         return default(bool);
      }
      public double W { get; set; }
      public bool JE() {
         return default(bool);
      }
   }
}
