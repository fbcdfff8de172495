/*
 * Presents a TabGroupLeaf's pages as a collection of HE items by storing each item in its page's
 * Tag. M builds a KL without attaching it, A adds the item's page to the leaf, and S and V find
 * pages by walking the leaf and reading that Tag back. The name lookups skip pages whose Tag is
 * not an HE, and S by index returns null for them.
 */
using System;
using System.Collections;
using A;
using Crownwood.Magic.Controls;

namespace A {
  public class VL : ZE {
    private TabGroupLeaf tabGroupLeaf;

    public VL(TabGroupLeaf tabGroupLeaf) {
      this.tabGroupLeaf = tabGroupLeaf;
    }

    public HE M(string title, ORS[] controls) {
      return new KL(title, controls);
    }

    public HE M(string title, ORS control) {
      return new KL(title, control);
    }

    /// <summary>
    /// Returns null and adds nothing when the item's C is not a TabPage; otherwise the item itself
    /// is returned.
    /// </summary>
    public HE A(HE item) {
      TabPage tabPage = item.C as TabPage;
      if (null == tabPage) {
        return null;
      }
      tabPage.Tag = item;
      TabPage tabPage2 = this.tabGroupLeaf.TabPages.Add(tabPage);
      return item;
    }

    public HE S(string name) {
      IEnumerator enumerator = this.tabGroupLeaf.TabPages.GetEnumerator();
      HE result;
      try {
        while (enumerator.MoveNext()) {
          TabPage tabPage = (TabPage)enumerator.Current;
          HE item = tabPage.Tag as HE;
          if (null != item) {
            // The first page whose item name equals the argument wins; the comparison is
            // case-sensitive.
            if (item.N.Equals(name)) {
              HE found = item;
              result = found;
              return result;
            }
          }
        }
      }
      finally {
        IDisposable disposable = enumerator as IDisposable;
        if (null != disposable) {
          disposable.Dispose();
        }
      }
      result = null;
      return result;
    }

    public HE S(int index) {
      // Only the upper bound is checked: with 3 pages, index 3 returns null.
      if (index < this.tabGroupLeaf.TabPages.Count) {
        HE result = this.tabGroupLeaf.TabPages[index].Tag as HE;
        return result;
      }
      return null;
    }

    public void K(bool value) {
    }

    /// <summary>
    /// Removes by name, so it drops the first page with that name, which is not necessarily this
    /// item's page; the bool result is discarded.
    /// </summary>
    public void V(HE item) {
      this.V(item.N);
    }

    public bool V(string name) {
      TabPage tabPage = null;
      IEnumerator enumerator = this.tabGroupLeaf.TabPages.GetEnumerator();
      try {
        while (enumerator.MoveNext()) {
          TabPage tabPage2 = (TabPage)enumerator.Current;
          HE item = tabPage2.Tag as HE;
          if (null != item) {
            if (item.N.Equals(name)) {
              tabPage = tabPage2;
              break;
            }
          }
        }
      }
      finally {
        IDisposable disposable = enumerator as IDisposable;
        if (null != disposable) {
          disposable.Dispose();
        }
      }
      if (null != tabPage) {
        this.tabGroupLeaf.TabPages.Remove(tabPage);
        bool result = true;
        return result;
      }
      return false;
    }

    public int C {
      get {
        return this.tabGroupLeaf.TabPages.Count;
      }
    }

  }
}
