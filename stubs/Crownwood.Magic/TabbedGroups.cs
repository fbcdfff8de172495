// Stand-in for the Crownwood.Magic control library (not served by any registry): a tabbed-groups
// control holding a sequence of leaves, each leaf one tab control, with only the members the 003_A
// front end calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Crownwood.Magic.Controls
{
    /// <summary>An entry of a tabbed-groups sequence.</summary>
    public abstract class TabGroupBase
    {
        protected TabGroupBase(TabbedGroups tabbedGroups)
        {
            TabbedGroups = tabbedGroups;
        }

        public TabbedGroups TabbedGroups { get; private set; }
    }

    /// <summary>A leaf: one tab control filling its share of the tabbed-groups area.</summary>
    public class TabGroupLeaf : TabGroupBase
    {
        private readonly TabControl tabControl = new TabControl();

        public TabGroupLeaf(TabbedGroups tabbedGroups) : base(tabbedGroups)
        {
            tabControl.Dock = DockStyle.Fill;
            tabControl.Enter += delegate { tabbedGroups.ActiveLeaf = this; };
        }

        public TabPageList TabPages
        {
            get { return tabControl.TabPages; }
        }

        public Control GroupControl
        {
            get { return tabControl; }
        }
    }

    /// <summary>The ordered entries of a tabbed-groups control.</summary>
    public class TabGroupSequence : TabGroupBase
    {
        private readonly List<TabGroupBase> entries = new List<TabGroupBase>();

        public TabGroupSequence(TabbedGroups tabbedGroups) : base(tabbedGroups)
        {
        }

        public int Count
        {
            get { return entries.Count; }
        }

        public TabGroupBase this[int index]
        {
            get { return entries[index]; }
        }

        /// <summary>Appends a leaf and shows its tab control in the owning control.</summary>
        internal TabGroupLeaf AddNewLeaf()
        {
            TabGroupLeaf leaf = new TabGroupLeaf(TabbedGroups);
            entries.Add(leaf);
            TabbedGroups.Controls.Add(leaf.GroupControl);
            return leaf;
        }
    }

    /// <summary>A control that shows tab groups; with AtLeastOneLeaf it always holds a leaf.</summary>
    public class TabbedGroups : UserControl, ISupportInitialize
    {
        private readonly TabGroupSequence rootSequence;
        private TabGroupLeaf activeLeaf;
        private bool atLeastOneLeaf;

        public TabbedGroups()
        {
            rootSequence = new TabGroupSequence(this);
        }

        public TabGroupSequence RootSequence
        {
            get { return rootSequence; }
        }

        /// <summary>The leaf last entered, else the first leaf.</summary>
        public TabGroupLeaf ActiveLeaf
        {
            get
            {
                if (activeLeaf == null && rootSequence.Count > 0)
                {
                    return rootSequence[0] as TabGroupLeaf;
                }
                return activeLeaf;
            }
            set { activeLeaf = value; }
        }

        public bool AtLeastOneLeaf
        {
            get { return atLeastOneLeaf; }
            set
            {
                atLeastOneLeaf = value;
                if (value && rootSequence.Count == 0)
                {
                    rootSequence.AddNewLeaf();
                }
            }
        }

        public TabGroupLeaf ProminentLeaf { get; set; }

        public Color ResizeBarColor { get; set; }

        /// <summary>While set, the user may not rearrange the groups.</summary>
        public bool LayoutLock { get; set; }

        public void BeginInit()
        {
            SuspendLayout();
        }

        public void EndInit()
        {
            ResumeLayout();
        }
    }
}
