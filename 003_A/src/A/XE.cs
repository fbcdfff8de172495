// The form set of one kind of return: its pages are those of B (see B.cs).
namespace A {
   public partial class XE : B {
      public static string Replace(object p0, object p1) {
         return "";
      }
      public XE(A.HRM gA, A.VL layout, int o, int z) : base(gA, layout, o, z) {
      }
   }
}
