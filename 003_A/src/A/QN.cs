// Stand-in for QN, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace A {
   public static partial class QN {
      public delegate void KN(A.DLM driver);
      public delegate void VN(A.DLM driver);
      public delegate void JN(A.DLM driver);
      public delegate void CN(A.DLM driver);
      public delegate void WN(A.HLM user);
      public static void HE(A.QW p0) {
      }
      public static A.DLM AE { get; set; }
      public static event A.QN.WN C;
      public static event A.QN.CN K;
      public static event A.QN.JN S;
      public static event A.QN.VN A;
      public static event A.QN.KN M;
      public static System.Collections.Generic.Dictionary<string, A.DLM> U { get; } = new System.Collections.Generic.Dictionary<string, A.DLM>();
      /// <summary>Adds a store to the open stores (U, by its name UE) and tells the listeners (M).</summary>
      public static void YE(A.DLM driver) {
         U[driver.UE] = driver;
         if (M != null) {
            M(driver);
         }
      }
   }
}
