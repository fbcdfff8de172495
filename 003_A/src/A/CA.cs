// An interface the main form (a) implements and hands to its pages and dialogs; rebuilt from
// a's public members that the callers use through it.
namespace A {
   public partial interface CA {
      void RM();
      void QM(bool p0);
      void WM(string title);
      void NM();
      void LM(int returnCode, A.TO a);
      FX SM { get; }
      string IM(string prompt, string alternateFile, out int choice);
      bool KM { get; }
      bool XM { get; }
      void VM(bool p0);
      void JM(string text, string caption, A.RBY kind);
   }
}
