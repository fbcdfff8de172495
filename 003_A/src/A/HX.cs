// Values the program names; the enum itself is missing from the first commit.
namespace A {
   public enum HX {
      U = 0,
      M = 1,
      GY = 15,
      HY = 16
   }
}
