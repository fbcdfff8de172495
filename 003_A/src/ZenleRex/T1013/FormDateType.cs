// Stand-in for FormDateType, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace ZenleRex.T1013 {
   public partial class FormDateType {
      public string FormDateYear { get; set; } = "";
      public string FormDateMonth { get; set; } = "";
      public string FormDateDay { get; set; } = "";
   }
}
