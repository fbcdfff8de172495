using System;
using System.Collections.Generic;

namespace A {
   /// <summary>
   /// Program-wide state: the licence level, the open returns and which of them is active, the
   /// current user, and the events the main form listens to. A return's index in the list is
   /// its HE; closing a return leaves a null in its slot so later indexes stay valid.
   /// </summary>
   public static class JRM {
      public delegate void ERM(object sender, string message);
      public delegate void YRM(object owner, string message, string localizedMessage, RBY kind);
      public delegate void PRM(object sender);

      public static event ERM O;
      public static event YRM B;
      public static event PRM EE;

      private static readonly List<HRM> returns = new List<HRM>();

      /// <summary>Licence level (and language build) the program runs as.</summary>
      public static BLM C { get; set; }
      /// <summary>The active return (an empty one, with nothing to save, while none is open).</summary>
      public static HRM IY { get; set; } = new HRM { BE = true };
      private static List<string> recentFiles;

      /// <summary>
      /// Entries of the recent-files menu, newest first: the return's title, DO.M(20287) and the
      /// file's path. Kept in the settings (RecentFiles, one entry a line).
      /// </summary>
      public static List<string> KY {
         get {
            if (recentFiles == null) {
               string stored = ZenleRex.TaxEngine.ApplicationStorage.Z("RecentFiles");
               recentFiles = new List<string>(string.IsNullOrEmpty(stored) ? new string[0] : stored.Split('\n'));
            }
            return recentFiles;
         }
      }

      /// <summary>Stores the recent files in the settings.</summary>
      internal static void SaveRecentFiles() {
         ZenleRex.TaxEngine.ApplicationStorage.B("RecentFiles", string.Join("\n", KY));
      }
      /// <summary>The signed-in user (preparer); null when nobody is signed in.</summary>
      public static URM V { get; set; }
      /// <summary>Preparer id sent with authorisation requests.</summary>
      public static string VE { get; set; } = "";
      /// <summary>Batch (lot) number of the e-file transmission.</summary>
      public static string BE { get; set; } = "";
      /// <summary>Kind of the file the active return came from.</summary>
      public static FLM RE { get; set; }
      /// <summary>Set while a long step runs (the progress bar is busy).</summary>
      public static bool KE { get; set; }
      /// <summary>Set when electronic filing is available in this build.</summary>
      public static bool CE { get; set; }
      /// <summary>Set when the build has no disability-stamps page.</summary>
      public static bool QE { get; set; }

      /// <summary>Creates a return, registers it and, when activate is set, makes it active.</summary>
      public static HRM CY(bool activate) {
         HRM taxReturn = new HRM();
         taxReturn.HE = returns.Count;
         // A new return has no number yet: its identification field reads 0 until one is given.
         taxReturn.HP(DO.M(26), DO.M(19147), 0);
         returns.Add(taxReturn);
         if (activate) {
            IY = taxReturn;
         }
         return taxReturn;
      }

      /// <summary>Makes the return at index active.</summary>
      public static void QY(int index) {
         HRM taxReturn = DY(index);
         if (taxReturn != null) {
            IY = taxReturn;
         }
      }

      /// <summary>The open return at index, or null.</summary>
      public static HRM DY(int index) {
         return index >= 0 && index < returns.Count ? returns[index] : null;
      }

      /// <summary>The open return with this return number (SIN), or null.</summary>
      public static HRM GY(int returnNumber) {
         foreach (HRM taxReturn in returns) {
            if (taxReturn != null && taxReturn.GE == returnNumber) {
               return taxReturn;
            }
         }
         return null;
      }

      /// <summary>Makes the open return with this return number (SIN) active and gives its index, or -1.</summary>
      public static int OY(int returnNumber) {
         HRM taxReturn = GY(returnNumber);
         if (taxReturn == null) {
            return -1;
         }
         IY = taxReturn;
         return taxReturn.HE;
      }

      /// <summary>
      /// Opens the stored return entry of a store as a new registered return (or finds it when
      /// it is already open) and gives its index.
      /// </summary>
      public static int ZY(DLM store, HLM entry) {
         HRM open = GY(entry.C);
         if (open != null) {
            return open.HE;
         }
         HRM taxReturn = CY(false);
         taxReturn.GE = entry.C;
         taxReturn.ZE = store;
         store.Read(entry.C, taxReturn);
         taxReturn.RM();
         return taxReturn.HE;
      }

      /// <summary>Tells the main form that a return was recalculated or written (it refreshes).</summary>
      public static void BY(HRM taxReturn) {
         if (EE != null) {
            EE(taxReturn);
         }
      }

      /// <summary>Number of open returns.</summary>
      public static int BM() {
         return returns.FindAll(delegate(HRM taxReturn) { return taxReturn != null; }).Count;
      }

      /// <summary>Every return may have changed: the views are refreshed.</summary>
      public static void BY() {
         BY(IY);
      }

      /// <summary>Takes a closed return out of the open returns: its slot is emptied.</summary>
      internal static void Close(HRM taxReturn) {
         if (taxReturn.HE >= 0 && taxReturn.HE < returns.Count && returns[taxReturn.HE] == taxReturn) {
            returns[taxReturn.HE] = null;
         }
         taxReturn.HE = -1;
         if (IY == taxReturn) {
            IY = new HRM { BE = true };
         }
      }

      /// <summary>
      /// True on Windows before 6.2, where TLS 1.1 and 1.2 are not on by default and the older
      /// protocols have to be allowed as well.
      /// </summary>
      public static bool GE() {
         OperatingSystem os = Environment.OSVersion;
         return os.Platform == PlatformID.Win32NT && os.Version < new Version(6, 2);
      }
   }
}
