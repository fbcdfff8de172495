// Stand-in for the Crownwood.Magic control library (not served by any registry): a tab control and
// tab page built on the Windows Forms ones, with only the members the 003_A front end calls.
using System;
using System.Collections;
using System.Drawing;

namespace Crownwood.Magic.Controls
{
    /// <summary>A tab page with a title and an optional hosted control that fills it.</summary>
    public class TabPage : System.Windows.Forms.TabPage
    {
        private System.Windows.Forms.Control control;

        /// <summary>The page properties a change notification names.</summary>
        public enum Property
        {
            Title,
            Control,
            Icon,
            Selected
        }

        public TabPage()
        {
        }

        public TabPage(string title) : base(title)
        {
        }

        public TabPage(string title, System.Windows.Forms.Control control) : base(title)
        {
            Control = control;
        }

        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }

        public Icon Icon { get; set; }

        /// <summary>The hosted control; setting it replaces the previous one and docks it to fill the page.</summary>
        public System.Windows.Forms.Control Control
        {
            get { return control; }
            set
            {
                if (control != null)
                {
                    Controls.Remove(control);
                }
                control = value;
                if (control != null)
                {
                    control.Dock = System.Windows.Forms.DockStyle.Fill;
                    Controls.Add(control);
                }
            }
        }

        /// <summary>True while the page is the selected page of its tab control; setting true selects it.</summary>
        public bool Selected
        {
            get
            {
                System.Windows.Forms.TabControl owner = Parent as System.Windows.Forms.TabControl;
                return owner != null && owner.SelectedTab == this;
            }
            set
            {
                System.Windows.Forms.TabControl owner = Parent as System.Windows.Forms.TabControl;
                if (value && owner != null)
                {
                    owner.SelectedTab = this;
                }
            }
        }
    }

    /// <summary>The pages of one tab control, typed as Crownwood pages.</summary>
    public class TabPageList : IEnumerable
    {
        private readonly System.Windows.Forms.TabControl.TabPageCollection pages;

        internal TabPageList(System.Windows.Forms.TabControl.TabPageCollection pages)
        {
            this.pages = pages;
        }

        public int Count
        {
            get { return pages.Count; }
        }

        public TabPage this[int index]
        {
            get { return (TabPage)pages[index]; }
        }

        public TabPage Add(TabPage page)
        {
            pages.Add(page);
            return page;
        }

        public void AddRange(TabPage[] values)
        {
            foreach (TabPage page in values)
            {
                pages.Add(page);
            }
        }

        public void Insert(int index, TabPage page)
        {
            pages.Insert(index, page);
        }

        public void Remove(TabPage page)
        {
            pages.Remove(page);
        }

        public void Clear()
        {
            pages.Clear();
        }

        public int IndexOf(TabPage page)
        {
            return pages.IndexOf(page);
        }

        public bool Contains(TabPage page)
        {
            return pages.Contains(page);
        }

        public IEnumerator GetEnumerator()
        {
            return pages.GetEnumerator();
        }
    }

    /// <summary>A tab control whose pages are Crownwood pages.</summary>
    public class TabControl : System.Windows.Forms.TabControl
    {
        private static Color themeColor = Color.LightSkyBlue;
        private readonly TabPageList tabPages;
        private bool autoScroll;

        public TabControl()
        {
            tabPages = new TabPageList(base.TabPages);
        }

        /// <summary>Shared colour the application paints its tab areas with.</summary>
        public static Color ThemeColor
        {
            get { return themeColor; }
            set { themeColor = value; }
        }

        public new TabPageList TabPages
        {
            get { return tabPages; }
        }

        /// <summary>The selected page, or null while the selected index points at no page (it may be set before pages are added).</summary>
        public new TabPage SelectedTab
        {
            get
            {
                int index = SelectedIndex;
                return index >= 0 && index < base.TabPages.Count ? base.TabPages[index] as TabPage : null;
            }
            set { base.SelectedTab = value; }
        }

        /// <summary>Whether the page area keeps the IDE style border pixels.</summary>
        public bool IDEPixelArea { get; set; }

        /// <summary>Passed on to every page, present and added, so each page scrolls its own content.</summary>
        public bool AutoScroll
        {
            get { return autoScroll; }
            set
            {
                autoScroll = value;
                foreach (System.Windows.Forms.TabPage page in base.TabPages)
                {
                    page.AutoScroll = value;
                }
            }
        }

        protected override void OnControlAdded(System.Windows.Forms.ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (autoScroll)
            {
                ((System.Windows.Forms.TabPage)e.Control).AutoScroll = true;
            }
        }
    }
}
