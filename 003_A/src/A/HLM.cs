// Stand-in for HLM, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace A {
   public partial class HLM {
      public object D { get; set; }
      public object V { get; set; }
      public string K { get; set; } = "";
      public string S { get; set; } = "";
      public int C { get; set; }
      public string M { get; set; } = "";
      public string U { get; set; } = "";
   }
}
