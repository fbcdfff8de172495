// Values the program names; the enum itself is missing from the first commit.
namespace A {
   public enum CS {
      U = 0,
      M = 1,
      A = 2,
      S = 3,
      K = 4,
      V = 5,
      C = 6,
      N = 7,
      W = 8,
      Q = 9,
      L = 10,
      R = 11,
      D = 12,
      O = 13,
      Z = 14,
      AE = 15,
      B = 16,
      EE = 17,
      KE = 18,
      ME = 19,
      SE = 20,
      UE = 21,
      XE = 22,
      YE = 23
   }
}
