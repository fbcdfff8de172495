// Stand-in for URM, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace A {
   public partial class URM {
      public string YE { get; set; } = "";
      public string EE { get; set; } = "";
      public string UE { get; set; } = "";
      public string L { get; set; } = "";
      public string Q { get; set; } = "";
      public string W { get; set; } = "";
      public object ME { get; set; }
   }
}
