using System.IO;
using ZenleRex.TaxEngine;

namespace A {
   /// <summary>Files the e-file wizard leaves in the NETFILE folder.</summary>
   public static class Storage {
      /// <summary>Deletes the copies of returns already sent (*.sent) from the NETFILE folder.</summary>
      public static void RemoveEfilesSentFiles() {
         string folder = ApplicationStorage.NetFileSaveDir;
         if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder)) {
            return;
         }
         foreach (string file in Directory.GetFiles(folder, "*.sent")) {
            File.Delete(file);
         }
      }
   }
}
