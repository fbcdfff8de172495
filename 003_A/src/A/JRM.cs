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
      /// <summary>The active return.</summary>
      public static HRM IY { get; set; } = new HRM();
      /// <summary>Entries of the recent-files menu, newest first.</summary>
      public static List<string> KY { get; } = new List<string>();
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
         int index = OY(returnNumber);
         return index == -1 ? null : returns[index];
      }

      /// <summary>Index of the open return with this return number (SIN), or -1.</summary>
      public static int OY(int returnNumber) {
         for (int i = 0; i < returns.Count; i++) {
            if (returns[i] != null && returns[i].GE == returnNumber) {
               return i;
            }
         }
         return -1;
      }

      /// <summary>
      /// Opens the stored return entry of a store as a new registered return (or finds it when
      /// it is already open) and gives its index.
      /// </summary>
      public static int ZY(DLM store, HLM entry) {
         int index = OY(entry.C);
         if (index != -1) {
            return index;
         }
         HRM taxReturn = CY(false);
         taxReturn.GE = entry.C;
         taxReturn.ZE = store;
         taxReturn.DM(store);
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

      /// <summary>Closes every return.</summary>
      public static void BY() {
         returns.Clear();
         IY = new HRM();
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
