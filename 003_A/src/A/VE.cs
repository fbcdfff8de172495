// The form set of one kind of return: its pages are those of B (see B.cs).
namespace A {
   public partial class VE : B {
      public VE(A.HRM gA, A.VL layout, int o, int z) : base(gA, layout, o, z) {
      }
   }
}
