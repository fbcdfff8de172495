// Stand-in for PW, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace A {
   public partial class PW {
      public static PW GY { get; } = new PW();
   
      public string AE { get; set; } = "";
      public bool KE { get; set; }
      public string JE { get; set; } = "";
      public string RE { get; set; } = "";
      public string D { get; set; } = "";
      public string QE { get; set; } = "";
      public string Z { get; set; } = "";
      public string NE { get; set; } = "";
      public string C { get; set; } = "";
      public string K { get; set; } = "";
      public string IE { get; set; } = "";
      public string S { get; set; } = "";
      public string V { get; set; } = "";
      public string MY { get; set; } = "";
      public string YY { get; set; } = "";
      public string EY { get; set; } = "";
      public string UY { get; set; } = "";
}
}
