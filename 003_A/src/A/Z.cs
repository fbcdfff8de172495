using System.Collections.Specialized;

namespace A {
   /// <summary>
   /// A form set: the pages (VP) of one kind of return and the tabs they take in its layout. A
   /// page whose NE is set is in the return and has a tab named after its code (QE); V marks the
   /// pages the user may add or remove (FD). The form images are not part of the first commit,
   /// so the tabs hold page views that draw nothing (see the README).
   /// </summary>
   public partial class Z {
      protected readonly HRM taxReturn;
      private readonly ZE layout;
      protected readonly int width;
      protected readonly int height;

      public Z(HRM taxReturn, ZE layout, int width, int height) {
         this.taxReturn = taxReturn;
         this.layout = layout;
         this.width = width;
         this.height = height;
         VP = new U[0];
      }

      public A.U[] VP { get; set; }

      /// <summary>Keys (M) of the pages in the return, in VP order.</summary>
      public StringCollection JP {
         get {
            StringCollection names = new StringCollection();
            foreach (U page in VP) {
               if (page != null && page.NE) {
                  names.Add((string)page.M);
               }
            }
            return names;
         }
      }

      public StringCollection WP(A.TO forms) {
         return JP;
      }

      public StringCollection IP(A.TO forms) {
         return JP;
      }

      public StringCollection NP(A.TO forms) {
         return JP;
      }

      /// <summary>Pages generated from the return's entries: the page views draw nothing, so none.</summary>
      public void QP(A.TO forms, A.C collector) {
      }

      public void KP(bool p0) {
      }

      /// <summary>Takes the page with key m out of the return and removes its tab.</summary>
      public void IA(object m) {
         U page = Find(m);
         if (page != null && page.NE) {
            page.NE = false;
            layout.V(page.QE);
         }
      }

      /// <summary>Puts the page with key m into the return and gives it a tab.</summary>
      public void JA(object m) {
         U page = Find(m);
         if (page != null && !page.NE) {
            page.NE = true;
            AddTab(page);
         }
      }

      /// <summary>Shows the page with key u, adding it to the return first when it is not in it.</summary>
      public bool XP(string u, ref bool changed) {
         U page = Find(u);
         if (page == null) {
            return false;
         }
         if (!page.NE) {
            JA(u);
            changed = true;
         }
         HE tab = layout.S(page.QE);
         if (tab != null) {
            tab.Q = true;
         }
         return true;
      }

      /// <summary>Selects the first tab.</summary>
      public void AP() {
         HE tab = layout.S(0);
         if (tab != null) {
            tab.Q = true;
         }
      }

      /// <summary>Gives every page in the return its tab.</summary>
      public void XA() {
         foreach (U page in VP) {
            if (page != null && page.NE && layout.S(page.QE) == null) {
               AddTab(page);
            }
         }
      }

      /// <summary>Removes the tabs of the pages.</summary>
      public void DA() {
         foreach (U page in VP) {
            if (page != null) {
               layout.V(page.QE);
            }
         }
      }

      private U Find(object m) {
         foreach (U page in VP) {
            if (page != null && page.M != null && page.M.Equals(m)) {
               return page;
            }
         }
         return null;
      }

      private void AddTab(U page) {
         ORS view = new ORS(taxReturn, -1, width, height, 0, page.M, true);
         HE tab = layout.M(page.QE, view);
         tab.N = page.QE;
         layout.A(tab);
      }
   }
}
