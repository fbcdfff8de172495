// Values the program names; the enum itself is missing from the first commit.
namespace A {
   public enum BLM {
      U = 0,
      M = 1,
      A = 2,
      S = 3,
      W = 8,
      Z = 14,
      B = 15,
      Basic = 16,
      DK = 17,
      EU = 18,
      English = 19,
      F = 20,
      Form1040 = 21,
      French = 22,
      INDIVIDUAL = 23,
      Magic7 = 24,
      On = 25,
      PART11 = 26,
      Professional = 27,
      Rx = 28,
      Spanish = 29,
      Studio8 = 30,
      Unknown = 31,
      Y = 32,
      YO = 33,
      _ = 34,
      _2012 = 35
   }
}
