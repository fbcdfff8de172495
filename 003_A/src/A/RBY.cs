// Values the program names; the enum itself is missing from the first commit.
namespace A {
   public enum RBY {
      M = 1,
      A = 2,
      W = 8,
      D = 12,
      Z = 14,
      E = 15,
      Error = 16,
      KDK = 17,
      KY = 18,
      Notify = 19,
      TY = 20,
      VA = 21,
      Warning = 22
   }
}
