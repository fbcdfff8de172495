/*
 * Wraps one Crownwood TabPage holding one or more controls and forwards its Enter, GotFocus and
 * Paint events to an owner O as UP, EP and YP. The page's Tag points back at this object, which
 * lets VL recover the item from a page. Events are dropped until K supplies an owner.
 */
using System;
using Crownwood.Magic.Controls;

namespace A {
  public class KL : HE {
    private TabPage tabPage;
    private O owner;
    private object data;
    private float scrollRatio;

    public KL(string title, ORS control) {
      this.tabPage = new TabPage(title);
      this.tabPage.Enter += new System.EventHandler(this.OnPageEnter);
      this.tabPage.GotFocus += new System.EventHandler(this.OnPageGotFocus);
      this.tabPage.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPagePaint);
      this.tabPage.AutoScroll = true;
      this.tabPage.Controls.Add(control);
      this.tabPage.Tag = this;
    }

    public KL(string title, ORS[] controls) {
      this.tabPage = new TabPage(title);
      this.tabPage.Enter += new System.EventHandler(this.OnPageEnter);
      this.tabPage.GotFocus += new System.EventHandler(this.OnPageGotFocus);
      this.tabPage.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPagePaint);
      this.tabPage.AutoScroll = true;
      // A null array throws here; an empty array gives an empty page.
      for (int i = 0; i < controls.GetLength(0); i++) {
        this.tabPage.Controls.Add(controls[i]);
      }
      this.tabPage.Tag = this;
    }

    private void OnPagePaint(object sender, System.Windows.Forms.PaintEventArgs e) {
      if (null != this.owner) {
        this.owner.YP(this);
      }
    }

    private void OnPageGotFocus(object sender, System.EventArgs e) {
      if (null != this.owner) {
        this.owner.EP(this);
      }
    }

    private void OnPageEnter(object sender, System.EventArgs e) {
      if (null != this.owner) {
        this.owner.UP(this);
      }
    }

    public void K(O owner) {
      this.owner = owner;
    }
    /// <summary>
    /// Records the scroll position as a fraction of the range, then scrolls to the top; for
    /// example, minimum 0, maximum 200 and value 50 give 0.25. When maximum equals minimum the
    /// float division yields NaN or infinity.
    /// </summary>
    public void L() {
      float maximum = this.tabPage.VerticalScroll.Maximum;
      float minimum = this.tabPage.VerticalScroll.Minimum;
      float position = this.tabPage.VerticalScroll.Value;
      this.scrollRatio = position / (maximum - minimum);
      this.tabPage.VerticalScroll.Value = 0;
    }

    public void R() {
      // Turning AutoScroll off and back on makes the page recompute its scroll bars for the
      // current content.
      this.tabPage.AutoScroll = false;
      this.tabPage.AutoScroll = true;
    }

    public object V {
      get {
        return this.data;
      }
      set {
        this.data = value;
      }
    }

    public string N {
      get {
        return this.tabPage.Name;
      }
      set {
        this.tabPage.Name = value;
      }
    }

    public string W {
      get {
        // W always reads as empty and ignores writes.
        return "";
      }
      set {
      }
    }

    public object C {
      get {
        return this.tabPage;
      }
    }

    public bool Q {
      set {
        // Any assignment selects the page; the assigned value is ignored.
        this.tabPage.Selected = true;
      }
    }

  }
}
