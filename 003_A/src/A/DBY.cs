// Values the program names; the enum itself is missing from the first commit.
namespace A {
   public enum DBY {
      A = 2,
      S = 3,
      V = 5,
      CA = 15,
      DQ = 16,
      FATAL = 17,
      FilingAuthorizationMissing = 18,
      FormLocked = 19,
      GD = 20,
      NegativeValue = 21,
      OptionalInformationIncomplete = 22,
      OptionalInformationMissing = 23,
      Other20 = 24,
      PrintingError = 25,
      SecDef06 = 26,
      SecDef07 = 27,
      SecDef08 = 28,
      SecDef081 = 29,
      SecDef12 = 30,
      TooManyExpenses = 31,
      UDS = 32,
      WQ = 33,
      STR_F1040_SCHED_8812_TABLE_NO_NAME = 34
   }
}
