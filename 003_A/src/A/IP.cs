// Stand-in for IP, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace A {
   /// <summary>An import database (CG): a store of returns in the file at UE.</summary>
   public partial class IP : DLM {
      public IP(string path) {
         UE = path;
      }
      /// <summary>Starts a new, empty database file (CG's Add has removed any old one).</summary>
      public void HE() {
         System.IO.File.Create(UE).Dispose();
      }
      /// <summary>Uses the database file as it is; an absent file is started empty.</summary>
      public void YE() {
         if (!System.IO.File.Exists(UE)) {
            HE();
         }
      }
   }
}
