// The form set of one kind of return: its pages are those of B (see B.cs).
namespace A {
   public partial class AE : B {
      public AE(A.HRM gA, A.VL layout, int o, int z) : base(gA, layout, o, z) {
      }
   }
}
