// Stand-in for ServicesPrep, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace ZenleRex.WCFH_ServicesPrep {
   public partial class ServicesPrep {
      public string TransmettreDeclarationPrepTedi(string userName, string password, string language, string version, string document, ref string receptionCode, ref string errorMessage) {
         return "";
      }
      public System.Text.Encoding RequestEncoding { get; set; }
      public object Q { get; set; }
   }
}
