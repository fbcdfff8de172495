// Stand-in for AP, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace A {
   public partial class AP {
      public int TY { get; set; }
      public int LY { get; set; }
      public void NY() {
      }
      public void IY() {
      }
      public int[] RY { get; set; }
      public string AM { get; set; } = "";
      public int XM { get; set; }
      public int KM { get; set; }
      public int PM { get; set; }
      public PP SM { get; set; }
      public int CY { get; set; }
      public int JY { get; set; }
      public int VM { get; set; }
      public void IM(A.MP renderer, bool p1) {
      }
      public int YM { get; set; }
      public int EM { get; set; }
      public enum PP {
         Normal,
         XD
      }
   }
}
