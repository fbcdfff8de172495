// An interface the main form (a) implements and hands to its pages and dialogs; rebuilt from
// a's public members that the callers use through it.
namespace A {
   public partial interface IA {
      void CA(string title, string message);
      void QA(string p0);
      void WA(string p0, string p1);
      void NA();
      void JA(object sender);
      void KA();
      void XA();
      void AA();
      void PA();
      void BP();
      void EA();
      void YA();
      void TP(A.HX kind, string name, string code, int key);
      void ZP();
      int HP();
      void OP(int p0);
      void GP();
      void DP();
      void RP();
      void LP();
      void QP();
      void WP();
      void NP();
      void IP();
      void JP();
      void VP();
      void IA(bool p0);
      void FP(string p0);
      void VA();
      void AP(string p0);
      void XP();
      void PP();
      void MP();
      void YP(string p0);
      void EP();
      void UP();
      void GM(int p0);
      void DM(int p0);
      void FM(string p0, string p1, string p2);
      void BM();
      void TM();
      bool ZM(string str);
      void FP(string p0, string p1, A.RBY tY);
      bool HM(string p0);
      void VM(bool p0);
      void OM(int p0);
   }
}
