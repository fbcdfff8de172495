/*
 * Shows help as a tree of topics beside an embedded web browser, under a toolbar of home, refresh,
 * stop, forward and back buttons. Each node holds its target URL in Tag, and selecting a node
 * navigates to that Tag. The first root node is the home node: its Tag comes from the constructor
 * or from Z, and the home button returns to it. The edition and update nodes get their Tags
 * rebuilt each time they are selected, from JRM.C and JRM.IY.AM.
 */
using System;
using System.Media;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

namespace A
{
    /// <summary>
    /// this is a user control class that implements the help in the ZenleRex application
    /// </summary>
    public class FL : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.WebBrowser webBrowser1;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.SplitContainer splitContainer1;

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton brwBackBtn;
        private System.Windows.Forms.ToolStripButton brwFwdBtn;
        private System.Windows.Forms.ToolStripButton brwStopBtn;
        private System.Windows.Forms.ToolStripButton refreshButton;
        private System.Windows.Forms.ToolStripButton homeButton;
        private System.Windows.Forms.SplitContainer splitContainer2;
        /// <summary>
        /// Kept as fields so AfterSelect can recognise these two nodes and rewrite their Tags, and
        /// their designer Tags are used until the first such rewrite.
        /// </summary>
        private System.Windows.Forms.TreeNode editionNode;
        private System.Windows.Forms.TreeNode updateNode;

        /// <summary>
        /// create a new instance of help screens
        /// </summary>
        /// <param name="entry"></param>
        public FL(string entry)
        {
            try
            {
                InitializeComponent();
                // InitializeComponent gives the home node no Tag, so entry is its target until Z
                // changes it. Any exception here, including one from InitializeComponent, is
                // swallowed.
                treeView1.Nodes[0].Tag = entry;
                treeView1.ExpandAll();
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Format string filled by SetUpdateNodeTag with the same argument in both positions when
        /// JRM.C is not BLM.Professional.
        /// </summary>
        private static string updateUrlFormat = DO.M(610929);

        // used to form the URL to the "Check for update page" of the professional edition
        private static string proUpdateUrlFormat = DO.M(611050);
        public void Z(string url)
        {
            try
            {
                // The new URL also becomes the home target, so the home button later returns to
                // it.
                treeView1.Nodes[0].Tag = url;
                webBrowser1.Navigate(url);
                if (treeView1.SelectedNode != null)
                {
                    // When a node is already selected the browser is sent on to that node's Tag,
                    // so this second navigation replaces the one just started.
                    string selectedUrl = (string)treeView1.SelectedNode.Tag; webBrowser1.Navigate(selectedUrl);
                }
                treeView1.ExpandAll();
            }
            catch (Exception) { }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// needed for the Variosus VS desinger access windows forms
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode(DO.M(609278));
            treeNode1.Name = DO.M(609496);
            treeNode1.Text = DO.M(609278);
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode(DO.M(609309));
            treeNode2.Name = DO.M(609507);
            treeNode2.Tag = DO.M(609528);
            treeNode2.Text = DO.M(609309);
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode(DO.M(609344));
            treeNode3.Name = DO.M(609623);
            treeNode3.Tag = DO.M(609644);
            treeNode3.Text = DO.M(609344);
            treeNode1.Nodes.AddRange(new System.Windows.Forms.TreeNode[] { treeNode2, treeNode3 });
            this.editionNode = new System.Windows.Forms.TreeNode(DO.M(609367));
            this.editionNode.Name = DO.M(609739);
            this.editionNode.Tag = DO.M(609754);
            this.editionNode.Text = DO.M(609367);
            this.updateNode = new System.Windows.Forms.TreeNode(DO.M(609420));
            this.updateNode.Name = DO.M(609873);
            this.updateNode.Tag = DO.M(609890);
            this.updateNode.Text = DO.M(609420);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FL));
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.homeButton = new System.Windows.Forms.ToolStripButton();
            this.refreshButton = new System.Windows.Forms.ToolStripButton();
            this.brwStopBtn = new System.Windows.Forms.ToolStripButton();
            this.brwFwdBtn = new System.Windows.Forms.ToolStripButton();
            this.brwBackBtn = new System.Windows.Forms.ToolStripButton();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // webBrowser1
            // 
            this.webBrowser1.AllowWebBrowserDrop = false;
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser1.Location = new System.Drawing.Point(0, 0);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = DO.M(8798);
            this.webBrowser1.Size = new System.Drawing.Size(574, 737);
            this.webBrowser1.TabIndex = 0;
            // 
            // treeView1
            // 
            this.treeView1.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Name = DO.M(609481);
            this.treeView1.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1,
            this.editionNode,
            this.updateNode});
            this.treeView1.Size = new System.Drawing.Size(174, 737);
            this.treeView1.TabIndex = 1;
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = DO.M(33167);
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.toolStrip1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(752, 774);
            this.splitContainer1.SplitterDistance = 33;
            this.splitContainer1.TabIndex = 3;
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.homeButton,
            this.refreshButton,
            this.brwStopBtn,
            this.brwFwdBtn,
            this.brwBackBtn});
            this.toolStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = DO.M(596386);
            this.toolStrip1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.toolStrip1.Size = new System.Drawing.Size(752, 39);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = DO.M(596386);
            // 
            // homeButton
            // 
            this.homeButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.homeButton.Image = (System.Drawing.Image)(resources.GetObject(DO.M(610003)));
            this.homeButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.homeButton.Name = DO.M(610042);
            this.homeButton.Size = new System.Drawing.Size(36, 36);
            this.homeButton.Text = DO.M(610069);
            this.homeButton.Click += new System.EventHandler(this.homeButton_Click);
            // 
            // refreshButton
            // 
            this.refreshButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.refreshButton.Image = (System.Drawing.Image)(resources.GetObject(DO.M(610078)));
            this.refreshButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.refreshButton.Name = DO.M(610123);
            this.refreshButton.Size = new System.Drawing.Size(36, 36);
            this.refreshButton.Text = DO.M(610156);
            this.refreshButton.Click += new System.EventHandler(this.refreshButton_Click);
            // 
            // brwStopBtn
            // 
            this.brwStopBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.brwStopBtn.Image = (System.Drawing.Image)(resources.GetObject(DO.M(610171)));
            this.brwStopBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.brwStopBtn.Name = DO.M(610210);
            this.brwStopBtn.Size = new System.Drawing.Size(36, 36);
            this.brwStopBtn.Text = DO.M(610237);
            this.brwStopBtn.Click += new System.EventHandler(this.brwStopBtn_Click);
            // 
            // brwFwdBtn
            // 
            this.brwFwdBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.brwFwdBtn.Image = (System.Drawing.Image)(resources.GetObject(DO.M(610246)));
            this.brwFwdBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.brwFwdBtn.Name = DO.M(610291);
            this.brwFwdBtn.Size = new System.Drawing.Size(36, 36);
            this.brwFwdBtn.Text = DO.M(610324);
            this.brwFwdBtn.Click += new System.EventHandler(this.brwFwdBtn_Click);
            // 
            // brwBackBtn
            // 
            this.brwBackBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.brwBackBtn.Image = (System.Drawing.Image)(resources.GetObject(DO.M(610339)));
            this.brwBackBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.brwBackBtn.Name = DO.M(610378);
            this.brwBackBtn.Size = new System.Drawing.Size(36, 36);
            this.brwBackBtn.Text = DO.M(610405);
            this.brwBackBtn.Click += new System.EventHandler(this.brwBackBtn_Click);
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = DO.M(543594);
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.treeView1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.webBrowser1);
            this.splitContainer2.Size = new System.Drawing.Size(752, 737);
            this.splitContainer2.SplitterDistance = 174;
            this.splitContainer2.TabIndex = 0;
            // 
            // FL
            // 
            this.Controls.Add(this.splitContainer1);
            this.Name = DO.M(610414);
            this.Size = new System.Drawing.Size(752, 774);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void brwBackBtn_Click(object sender, System.EventArgs e)
        {
            // Guarded so a click with no back history does nothing, and the result of GoBack is
            // not used.
            if (this.webBrowser1.CanGoBack)
            {
                bool resB = this.webBrowser1.GoBack();
            }
        }
        private void brwFwdBtn_Click(object sender, System.EventArgs e)
        {
            // Same guard for forward history.
            if (this.webBrowser1.CanGoForward)
            {
                bool resB = this.webBrowser1.GoForward();
            }
        }
        private void brwStopBtn_Click(object sender, System.EventArgs e)
        {
        }
        private void refreshButton_Click(object sender, System.EventArgs e)
        {
            this.webBrowser1.Refresh();
        }
        private void homeButton_Click(object sender, System.EventArgs e)
        {
            // Navigation happens in AfterSelect, which this assignment raises unless the home node
            // is already selected; in that case the home Tag is navigated to here.
            if (treeView1.SelectedNode == treeView1.Nodes[0]) this.webBrowser1.Navigate((string)treeView1.Nodes[0].Tag);
            else treeView1.SelectedNode = treeView1.Nodes[0];
        }

        /// <summary>
        /// generate the "Check for update" tag
        /// </summary>
        private void SetUpdateNodeTag()
        {
            // Example: for the professional edition and a year equal to DO.M(37455), both
            // arguments of proUpdateUrlFormat are DO.M(610437).
            bool isPro = JRM.C == BLM.Professional;
            string prodYear = JRM.IY.AM;
            string f = updateUrlFormat;
            if (isPro) f = proUpdateUrlFormat;
            // A null year leaves the Tag as it was, and so does a year that matches no branch
            // below.
            if (prodYear == null) return;
            if (prodYear == DO.M(37455)) updateNode.Tag = String.Format(f, DO.M(610437), DO.M(610437));
            else if (prodYear == DO.M(37460)) updateNode.Tag = String.Format(f, DO.M(610442), DO.M(610442));
            else if (prodYear == DO.M(28627)) updateNode.Tag = String.Format(f, DO.M(123186), DO.M(123186));
            else if (prodYear == DO.M(120742)) updateNode.Tag = String.Format(f, DO.M(610447), DO.M(610447));
            else if (prodYear == DO.M(120757)) updateNode.Tag = String.Format(f, DO.M(375140), DO.M(375140));
            else if (prodYear == DO.M(120747)) updateNode.Tag = String.Format(f, DO.M(375125), DO.M(375125));
            else if (prodYear == DO.M(120752)) updateNode.Tag = String.Format(f, DO.M(375135), DO.M(375135));
            else if (prodYear == DO.M(120762)) updateNode.Tag = String.Format(f, DO.M(150279), DO.M(150279));
            else if (prodYear == DO.M(120767)) updateNode.Tag = String.Format(f, DO.M(104569), DO.M(104569));
            else if (prodYear == DO.M(37465)) updateNode.Tag = String.Format(f, DO.M(375130), DO.M(375130));
            else if (prodYear == DO.M(37470)) updateNode.Tag = String.Format(f, DO.M(610452), DO.M(610452));
            else if (prodYear == DO.M(120772)) updateNode.Tag = String.Format(f, DO.M(169064), DO.M(169064));
            else if (prodYear == DO.M(24891))
            {
                // For this last year the Tag is a fixed string chosen by edition instead of a
                // formatted one.
                if (isPro)
                {
                    updateNode.Tag = DO.M(610457);
                    return;
                }
                updateNode.Tag = DO.M(610574);
            }
        }
        private void SetEditionNodeTag()
        {
            // Like the last year branch above, the edition node's target is a fixed string chosen
            // only by whether the edition is professional.
            bool isPro = JRM.C == BLM.Professional;
            if (isPro)
            {
                editionNode.Tag = DO.M(610691);
                return;
            }
            editionNode.Tag = DO.M(610810);
        }
        private void treeView1_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            try
            {
                // The Tags are rebuilt before navigating so they follow the JRM values at the
                // moment of selection, while other nodes keep the Tags they were given.
                if (e.Node == updateNode)
                {
                    SetUpdateNodeTag();
                }
                if (e.Node == editionNode)
                {
                    SetEditionNodeTag();
                }
                // Tag is cast to string, and any exception from the cast or the navigation is
                // swallowed, leaving the current page in place.
                this.webBrowser1.Navigate((string)e.Node.Tag);
            }
            catch (Exception) { }
        }
    }
}
