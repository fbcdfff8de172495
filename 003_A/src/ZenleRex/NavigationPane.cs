/*
 * Builds a side pane with two trees and a preview panel. The lower forms tree holds menu entries,
 * forms entries and state entries, and selecting one raises OnFormSearch with that node's Tag
 * text. The upper verification tree keeps one node per form under a single root, each tagged with
 * a PanelOutlookFormData that pairs a SIN with a TO processor; two forms can be joined under a
 * group node tagged with the DO.M(598836) string. The lookup and update methods find form nodes by
 * SIN among top-level nodes and their children. Selecting a form raises OnFormSelect and may swap
 * the preview picture in panel3 between the 1040 and Schedule A images, while m_bIsFormLoading
 * silences selection handling during tree moves.
 */
using A;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenleRex.TaxEngine;
using Microsoft.Win32;
using System.Collections.Generic;



namespace ZenleRex
{
using BLM = A.BLM;
	public class NavigationPane: System.Windows.Forms.UserControl, FX
	{

		#region VariablesDeclaration
        /// <summary>
        /// Verification tree; every method indexes Nodes[0] as the single root under which form and
        /// group nodes live, so that root must stay in place.
        /// </summary>
        public System.Windows.Forms.TreeView treeViewRootMenu;

        /// <summary>
        /// Forms menu tree; the constructor, SetTreeNodes and ChangeNodeIcon expect Nodes[0] to
        /// have three children in fixed order: menu entries, forms entries, then the state branch.
        /// </summary>
        public System.Windows.Forms.TreeView m_FormsTree;
		/// <summary>
		/// Last verification node for which OnFormSelect was raised; selecting it again does not
		/// raise the event a second time.
		/// </summary>
		private System.Windows.Forms.TreeNode m_prvTreeNode;

		/// <summary>
		/// Receives the SIN and processor stored in the selected verification node's
		/// PanelOutlookFormData.
		/// </summary>
		public delegate void FormSelectHandler(object sender, int returnSin, TO processor);
		public event FormSelectHandler OnFormSelect;
		/// <summary>
		/// Receives the Tag text of the selected forms-tree node.
		/// </summary>
		public delegate void FormSearchHandler(object sender, string form);
		public event FormSearchHandler OnFormSearch;

		/// <summary>
		/// Set while nodes are moved or deleted, so the AfterSelect events that WinForms raises
		/// during the change return at once instead of loading a form.
		/// </summary>
		private bool m_bIsFormLoading;
		#region UserControl1 Overrides


		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.ImageList imageList1;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Panel panel2;
		public System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;


        /// <summary>
        /// Hosts the ORS preview at Controls[0]; its Tag holds "1040" or "ScheduleA" to record
        /// which picture is shown, and ChangeTaxExhibitImageIcon reads it.
        /// </summary>
        public System.Windows.Forms.Panel panel3;


		#endregion


		#endregion

		/// <summary>
		/// mainApForm.AM picks the preview picture and how many e-file entries are added;
		/// mainApForm is not kept, so later previews use CurrentContext.
		/// </summary>
		public NavigationPane(HRM mainApForm)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			m_prvTreeNode = null;
			m_bIsFormLoading = false;

			// Made transparent so the gradient drawn by panel1_Paint shows through the child
			// containers.
			panel1.BackColor = System.Drawing.Color.Transparent;
			panel2.BackColor = System.Drawing.Color.Transparent;
			groupBox2.BackColor = System.Drawing.Color.Transparent;
			groupBox3.BackColor = System.Drawing.Color.Transparent;
			panel3.BackColor = System.Drawing.Color.Transparent;
			label2.BackColor = Color.Transparent;

            // Letter-page size in pixels at screen DPI; at 96 DPI this gives 816 by 1056, so the
            // preview below is 816/3 = 272 wide and (int)(1056/1.8) = 586 high.
            Graphics gra = CreateGraphics();
            int nWidth = (int)(8.5 * gra.DpiX);
            int nHeight = (int)(11.0f * gra.DpiY);
            // Base folder for the preview pictures; the file names below are appended after a
            // backslash.
            string imgPath = ApplicationStorage.InstallDir + DO.M(41686);
            
            ORS oRenderTaxReturn;
            if (mainApForm.AM.Equals("1040"))
            {
                oRenderTaxReturn = new ORS(mainApForm, -1, nWidth / 3, (int)(nHeight / 1.8), 0, imgPath + @"\1040.02.10.jpg", false);
                // The 1040 picture gets a panel 30 pixels taller; the Tag lets
                // ChangeTaxExhibitImageIcon skip rebuilding when the same picture is requested.
                panel3.Size = new Size(panel3.Size.Width, panel3.Size.Height + 30); panel3.Tag = @"1040";
            }
            else
            {
                oRenderTaxReturn = new ORS(mainApForm, -1, nWidth / 3, (int)(nHeight / 1.8), 0, imgPath + @"\Schedule A.bmp", false);
                // Any AM value other than "1040" falls through to the Schedule A picture.
                panel3.Tag = @"ScheduleA";
            }
            this.panel3.Controls.Add(oRenderTaxReturn);
            // VE is called only after the control is placed in panel3.
            oRenderTaxReturn.VE();


            //---------------------------------------------------------------------------
            //-- Add states to Forms - State Node //
            TreeNode stateNode = m_FormsTree.Nodes[0].Nodes[2].Nodes[0];
            // The designer child of the state branch is taken out first so the state codes are
            // inserted ahead of it, and it is added back afterwards so it stays last.
            m_FormsTree.Nodes[0].Nodes[2].Nodes.Remove(stateNode);

            // Seventeen codes; each node's Tag is the code itself, which m_formsTree_AfterSelect
            // passes to OnFormSearch.
            string[] stateArray = { "AL", 
			"AR", "AS", "CA", "CO", "CT", "DE", "FL", "GA", 
			"HI", "IA", "ID", "IL", "IN", "KS", "KY", "MA-CURE"};

            for (int i = 0; i < stateArray.Length; i++)
            {
                TreeNode state = new TreeNode(stateArray[i]);
                state.Tag = stateArray[i];
                // Image 22 of imageList1 is used for both the normal and the selected state.
                state.ImageIndex = 22;
                state.SelectedImageIndex = 22;

                int n = m_FormsTree.Nodes[0].Nodes[2].Nodes.Add(state);
            }

            // Re-adding the detached node puts it after the 17 state entries.
            m_FormsTree.Nodes[0].Nodes[2].Nodes.Add(stateNode);

            // E-file entries go under the re-added state child, not beside the state codes.
            string[] PrepEFileArray = { "Efile - Federal", "Efile - Alabama", "Efile - Arkansas", "Efile - Arizona", "Efile - California", "Efile - Colorado", "Efile - Connecticut", "Efile - Delaware", "Efile - Georgia",
					"Efile - Idaho", "Efile - Illinois", "Efile - Iowa", "Efile - Indiana", "Efile - Kansas", "Efile - Kentucky", "Efile - Louisiana", "Efile - Maine", "Efile - Maryland",
					"Efile - Massachusetts"
					};

            int count;

            // With AM "1040" all 19 entries are added; otherwise count is 1 and only the first
            // entry, "Efile - Federal", appears.
            if (mainApForm.AM.Equals("1040"))
            {
                count = PrepEFileArray.Length;
            }
            else
            {
                count = 1;
            }
            for (int i = 0; i < count; i++)
            {
                TreeNode eFileMenu = new TreeNode(PrepEFileArray[i]);
                eFileMenu.Tag = PrepEFileArray[i];
                eFileMenu.ImageIndex = 22;
                eFileMenu.SelectedImageIndex = 22;

                int n = stateNode.Nodes.Add(eFileMenu);
            }

            // Starts collapsed so the long e-file list does not push the other branches down.
            stateNode.Collapse();
		}


		/// <summary>
		/// Returns JRM.IY, used as the HRM for previews built after construction.
		/// </summary>
		private HRM CurrentContext
		{
			get
			{
                return JRM.IY;
			}
		}
		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only managed components are released, and only when called from Dispose rather than
			// a finalizer.
			if(disposing)
			{
				if(components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            TreeNode treeNode1 = new TreeNode(DO.M(598480));

			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NavigationPane));
			System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode(DO.M(32574), 5, 5);
			System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode(DO.M(32689), 10, 10);
			System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode(DO.M(598503), 18, 18);
			System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode(DO.M(32837), 18, 18, new System.Windows.Forms.TreeNode[] {
																																							   treeNode7});

			System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode(DO.M(24165), 0, 1, new System.Windows.Forms.TreeNode[] {
																																						treeNode4,
																																						treeNode5,
																																						treeNode6});
			this.treeViewRootMenu = new System.Windows.Forms.TreeView();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.panel3 = new System.Windows.Forms.Panel();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.m_FormsTree = new System.Windows.Forms.TreeView();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// treeViewRootMenu
			// 
			this.treeViewRootMenu.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.treeViewRootMenu.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.treeViewRootMenu.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.treeViewRootMenu.ImageIndex = 0;
			this.treeViewRootMenu.ImageList = this.imageList1;
			this.treeViewRootMenu.ItemHeight = 20;
			this.treeViewRootMenu.Location = new System.Drawing.Point(0, 12);
			this.treeViewRootMenu.Name = "treeViewRootMenu";

			treeNode1.Name = "";
			treeNode1.Text = DO.M(598480);
            this.treeViewRootMenu.Nodes.AddRange(new TreeNode[] { treeNode1 });

			this.treeViewRootMenu.SelectedImageIndex = 0;
			this.treeViewRootMenu.Size = new System.Drawing.Size(230, 118);
			this.treeViewRootMenu.TabIndex = 2;
			this.treeViewRootMenu.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.oTreeView_AfterCollapse);
			this.treeViewRootMenu.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.oTreeView_AfterExpand);
			this.treeViewRootMenu.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.oTreeView_AfterSelect);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, DO.M(598567));
			this.imageList1.Images.SetKeyName(1, "");
			this.imageList1.Images.SetKeyName(2, "");
			this.imageList1.Images.SetKeyName(3, DO.M(598596));
			this.imageList1.Images.SetKeyName(4, DO.M(598621));
			this.imageList1.Images.SetKeyName(5, "");
			this.imageList1.Images.SetKeyName(6, "");
			this.imageList1.Images.SetKeyName(7, "");
			this.imageList1.Images.SetKeyName(8, "");
			this.imageList1.Images.SetKeyName(9, "");
			this.imageList1.Images.SetKeyName(10, "");
			this.imageList1.Images.SetKeyName(11, "");
			this.imageList1.Images.SetKeyName(12, "");
			this.imageList1.Images.SetKeyName(13, "");
			this.imageList1.Images.SetKeyName(14, "");
			this.imageList1.Images.SetKeyName(15, "");
			this.imageList1.Images.SetKeyName(16, "");
			this.imageList1.Images.SetKeyName(17, "");
			this.imageList1.Images.SetKeyName(18, DO.M(598638));
			this.imageList1.Images.SetKeyName(19, "");
			this.imageList1.Images.SetKeyName(20, DO.M(598657));
			this.imageList1.Images.SetKeyName(21, DO.M(598676));
			this.imageList1.Images.SetKeyName(22, DO.M(598693));
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Location = new System.Drawing.Point(0, 128);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(230, 28);
			this.groupBox2.TabIndex = 2;
			this.groupBox2.TabStop = false;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.ForeColor = System.Drawing.Color.Black;
			this.label1.Location = new System.Drawing.Point(6, 11);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(200, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = DO.M(24165);
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.ForeColor = System.Drawing.Color.Black;
			this.label2.Location = new System.Drawing.Point(6, 11);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(260, 16);
			this.label2.TabIndex = 0;
			this.label2.Text = DO.M(598756);
			// 
			// panel3
			// 
			this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.panel3.BackColor = System.Drawing.SystemColors.Window;
			this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel3.Location = new System.Drawing.Point(0, 493);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(265, 236);
			this.panel3.TabIndex = 3;
			// 
			// groupBox3
			// 
			this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox3.Controls.Add(this.label2);
			this.groupBox3.Location = new System.Drawing.Point(0, 458);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(265, 28);
			this.groupBox3.TabIndex = 5;
			this.groupBox3.TabStop = false;
			// 
			// m_FormsTree
			// 
			this.m_FormsTree.Anchor = System.Windows.Forms.AnchorStyles.Left;

			this.m_FormsTree.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_FormsTree.ImageIndex = 0;
			this.m_FormsTree.ImageList = this.imageList1;
			this.m_FormsTree.Location = new System.Drawing.Point(0, 162);
			this.m_FormsTree.Name = "m_FormsTree";
			treeNode4.ImageIndex = 5;
			treeNode4.Name = "";
			treeNode4.SelectedImageIndex = 5;
			treeNode4.Text = DO.M(32574);

			treeNode5.ImageIndex = 10;
			treeNode5.Name = "";
			treeNode5.SelectedImageIndex = 10;
			treeNode5.Text = DO.M(32689);

			treeNode7.ImageIndex = 18;
			treeNode7.Name = "";
			treeNode7.SelectedImageIndex = 18;
			treeNode7.Text = DO.M(598503);

			treeNode6.ImageIndex = 18;
			treeNode6.Name = "";
			treeNode6.SelectedImageIndex = 18;
			treeNode6.Text = DO.M(32837);

            treeNode3.ImageIndex = 0;
            treeNode3.Name = "";
            treeNode3.SelectedImageIndex = 1;
            treeNode3.Text = DO.M(24165);
            m_FormsTree.Nodes.AddRange(new TreeNode[] { treeNode3 });

			this.m_FormsTree.SelectedImageIndex = 0;
			this.m_FormsTree.Size = new System.Drawing.Size(230, 296);
			this.m_FormsTree.TabIndex = 6;
			this.m_FormsTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.m_formsTree_AfterSelect);
			// 
			// panel2
			// 
			this.panel2.AutoScroll = true;
			this.panel2.Controls.Add(this.m_FormsTree);
			this.panel2.Controls.Add(this.treeViewRootMenu);
			this.panel2.Controls.Add(this.groupBox3);
			this.panel2.Controls.Add(this.panel3);
			this.panel2.Controls.Add(this.groupBox2);
			this.panel2.Location = new System.Drawing.Point(6, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(267, 792);
			this.panel2.TabIndex = 7;
			// 
			// panel1
			// 
			this.panel1.AutoScroll = true;
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(268, 844);
			this.panel1.TabIndex = 8;
			// 
			// NavigationPane
			// 
			this.Controls.Add(this.panel1);
			this.Name = "NavigationPane";
			this.Size = new System.Drawing.Size(268, 844);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

        #region Populate TreeViews methods

		/// <summary>
		///	Expanded tree
		/// </summary>
		private void oTreeView_AfterExpand(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
		}

		/// <summary>
		///	Closed tree
		/// </summary>
		private void oTreeView_AfterCollapse(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{ 
		}

        #region States

        /// <summary>
        /// Creates the form node and adds it to the verification tree
        /// </summary>
        /// <param name="formName"></param>
        /// <param name="sin"></param>
		public void AddVerfiedForm(string formName, int sin, TO processor)
        {
            // The node text is formName, and the payload keeps SIN and processor so later lookups
            // can find it by SIN.
            PanelOutlookFormData formData = new PanelOutlookFormData();
            formData.SIN = sin;
            formData.Processor = processor;            

            // Image 3 when idle and 4 when selected.
            TreeNode formNode = new TreeNode(formName, 3, 4);
            formNode.Tag = formData;

            // Added as a top-level form node, not inside a group.
            int index = treeViewRootMenu.Nodes[0].Nodes.Add(formNode);
            treeViewRootMenu.ExpandAll();
            treeViewRootMenu.Nodes[0].Expand();

            // Setting SelectedNode raises AfterSelect, so OnFormSelect fires for the new form
            // unless m_bIsFormLoading is set.
            treeViewRootMenu.SelectedNode = formNode;
        }


        /// <summary>
        /// Method finds the form node from the verification tree and moves it into a group node
        /// </summary>
        /// <param name="formName"></param>
        /// <param name="sin"></param>
        public void RemoveVerificationForm(string formName, int sin)
        {
            // Only leaf top-level nodes are checked, so forms already inside a group are not
            // moved; if several leaves share the SIN, the last one found is used.
            TreeNode node = null;
            foreach (TreeNode childNode in treeViewRootMenu.Nodes[0].Nodes)
            {
                if (childNode.Nodes.Count == 0) // Ensuring that we are dealing with Form node and not the group due to SubForms
                {
                    PanelOutlookFormData childFormNodeData = childNode.Tag as PanelOutlookFormData;

                    // If childNode is deemed as this form, then setting it to node
                    if (childFormNodeData != null && childFormNodeData.SIN == sin)
                        node = childNode;
                }
            }

            // When no leaf matches, the tree is left unchanged.
            if (node != null) 
            {
                //Remove SIN from verification tree
                treeViewRootMenu.Nodes[0].Nodes.Remove(node);
                // The found node is paired in a new group with whatever node is selected at this
                // moment, under the label formName.
                AddFormToVerifiedTreeNode(formName, node);
            }             
        }

        /// <summary>
        /// Add form to the verification tree
        /// </summary>
		public void AddVerifiedForm(string formName, string formCode, int sin, TO taxProcessor)
		{
			// Unlike AddVerfiedForm, the node text is formCode, and formName only labels the group
			// that pairs it with the selected node.
			PanelOutlookFormData formData = new PanelOutlookFormData();
			formData.SIN = sin;
            formData.Processor = taxProcessor;
			
			TreeNode newNode = new TreeNode(formCode, 3, 4);
            newNode.Tag = formData;
            
			this.AddFormToVerifiedTreeNode(formName, newNode);
		}

        /// <summary>
        /// Adds form for the SIN of the return to the verification tree node.
        /// Since the SubForms are created first, they are created first
        /// The relative verification nodes for the forms are added on top of it.
        /// </summary>
        /// <param name="formName"></param>
        /// <param name="formNode"></param>
		private void AddFormToVerifiedTreeNode(string formName, TreeNode formNode)
		{
			// The selected node becomes the group's first child and formNode its second; the
			// lookup methods, DoesTaxReturnExists and ResetSummaryNodeIcon rely on this two-child
			// shape.
			TreeNode prvTreeNode = this.treeViewRootMenu.SelectedNode;
			this.treeViewRootMenu.Nodes[0].Nodes.Remove(prvTreeNode);
			
			// Image 20 marks groups; the DO.M(598836) Tag is the marker that DeleteForm and
			// ResetSummaryNodeIcon test to tell a group from a form.
			TreeNode groupTreeNode = new TreeNode(formName, 20, 20);
			groupTreeNode.Tag = DO.M(598836);
			int idx = this.treeViewRootMenu.Nodes[0].Nodes.Add(groupTreeNode);
			
			// Create new group node for the node created.
			int idx1 = groupTreeNode.Nodes.Add(prvTreeNode);
			// A group's Tag is a string, so the casts to PanelOutlookFormData in the lookups give
			// null for it and only its children match.
			groupTreeNode.Nodes.Add(formNode);

			groupTreeNode.Expand();
			this.treeViewRootMenu.ExpandAll();
			this.treeViewRootMenu.Nodes[0].Expand();

			// The tree gets focus before formNode is selected, and that selection raises
			// AfterSelect.
			bool focused = this.treeViewRootMenu.Focus();
			this.treeViewRootMenu.SelectedNode = formNode;
		}

        /// <summary>
        /// Method updates the form node data with the new form SIN and Tax Processor
        /// Method validates the node to be a Form node and not the Group node
        /// </summary>
        /// <param name="sin"></param>
        /// <param name="taxProcessor"></param>
		public void UpdateNodeData(int sin, TO taxProcessor)
		{
			// Needs a selected node; if it is a group or the root, the cast gives null and nothing
			// changes, icon included.
			PanelOutlookFormData formNodeData = this.treeViewRootMenu.SelectedNode.Tag as PanelOutlookFormData;

            if (formNodeData != null)
            {
                formNodeData.SIN = sin;
                formNodeData.Processor = taxProcessor;

                // Updates the forms-tree icon and may swap the preview picture to match the new
                // processor's form type.
                ChangeNodeIcon(taxProcessor);
            }
		}

        /// <summary>
        /// Method to get to a node thats there as part of SubForms and update the node
        /// node is identified by the SIN
        /// </summary>
        /// <param name="sin"></param>
        /// <param name="taxProcessor"></param>
		public void UpdateNodeData1(int sin, TO taxProcessor)
		{
			// For each top-level node its children are searched before the node itself; the first
			// SIN match gets the new processor and the search stops, so later duplicates stay
			// unchanged.
			foreach(TreeNode idxTN in this.treeViewRootMenu.Nodes[0].Nodes)
			{
				if(idxTN.Nodes.Count > 0)
				{
					foreach(TreeNode tn in idxTN.Nodes)
					{
						PanelOutlookFormData formNodeData = tn.Tag as PanelOutlookFormData;
						if(formNodeData != null && formNodeData.SIN == sin)
						{
							formNodeData.Processor = taxProcessor;
							return;
						}
					}
				}

				PanelOutlookFormData formData = idxTN.Tag as PanelOutlookFormData;

                if (formData != null && formData.SIN == sin)
                {
                    formData.Processor = taxProcessor;
                    return;
                }
			}
		}

        /// <summary>
        /// Update the SIN of the node
        /// </summary>
        /// <param name="sin"></param>
        /// <param name="newSIN"></param>
		public void UpdateNodeSIN(int sin, int newSIN)
		{
			// Same search order as UpdateNodeData1, but only the SIN of the first match is
			// replaced, e.g. a child with SIN 7 becomes newSIN while its processor stays.
			foreach(TreeNode idxTN in this.treeViewRootMenu.Nodes[0].Nodes)
			{
				if(idxTN.Nodes.Count > 0)
				{
					foreach(TreeNode tn in idxTN.Nodes)
					{
						PanelOutlookFormData formNodeData = tn.Tag as PanelOutlookFormData;
						if(formNodeData != null && formNodeData.SIN == sin)
						{
							formNodeData.SIN = newSIN;
							return;
						}
					}
				}

				PanelOutlookFormData formData = idxTN.Tag as PanelOutlookFormData;

                if (formData != null && formData.SIN == sin)
                {
                    formData.SIN = newSIN;
                    return;
                }                
			}
		}

        /// <summary>
        /// Method to get the Tax Processor of the particular node from the verification tree
        /// </summary>
        /// <param name="sin"></param>
        /// <returns></returns>
		public TO GetNodeData(int sin)
		{
			// Same search order as UpdateNodeData1; returns null when no node at either level
			// carries the SIN.
			foreach(TreeNode idxTN in this.treeViewRootMenu.Nodes[0].Nodes)
			{
				if(idxTN.Nodes.Count > 0)
				{
					foreach(TreeNode tn in idxTN.Nodes)
					{
						PanelOutlookFormData formNodeData = tn.Tag as PanelOutlookFormData;
						if(formNodeData != null && formNodeData.SIN == sin)
						{
							return formNodeData.Processor;
						}
					}
				}

				PanelOutlookFormData formData = idxTN.Tag as PanelOutlookFormData;

                if (formData != null && formData.SIN == sin)                
                    return formData.Processor;                
			}

            return null;
		}

        /// <summary>
        /// Method to check whether the node exists in the verification tree
        /// </summary>
        /// <param name="sin"></param>
		public bool DoesTaxReturnExists(int sin)
		{
            // Checks each top-level node first; a group's children are only searched when the
            // group has exactly two, which is the shape AddFormToVerifiedTreeNode builds.
            foreach (TreeNode idxTN in this.treeViewRootMenu.Nodes[0].Nodes)
            {
                PanelOutlookFormData formData = idxTN.Tag as PanelOutlookFormData;

                if (formData != null && formData.SIN == sin)
                {
                    return true;
                }
                else if (idxTN.Nodes != null)
                {
                    if (idxTN.Nodes.Count == 2) // Either Node 0 or Node 1 should have the form
                    {
                        // Comparing the SIN of Node 0
                        formData = idxTN.Nodes[0].Tag as PanelOutlookFormData;
                        if (formData != null && formData.SIN == sin)
                            return true;

                        // Comparing the SIN of Node 1
                        formData = idxTN.Nodes[1].Tag as PanelOutlookFormData;
                        if (formData != null && formData.SIN == sin)
                            return true;
                    }
                }   
            }		

			// Reached when no top-level form and no child of a two-child group matches.
			return false;
		}
		#endregion

		#region Average Branding
		/// <summary>
		/// Overload that renames only the selected node; a selected group or root is left unchanged
		/// because its Tag is not form data.
		/// </summary>
		public void UpdateNodeSIN(int sin)
		{
			PanelOutlookFormData formData = this.treeViewRootMenu.SelectedNode.Tag as PanelOutlookFormData;

			if(formData != null)
			{
				formData.SIN = sin;
			}
		}

		/// <summary>
		/// Needs a selected node that has a parent; when that parent is a group, the group is
		/// removed and its two children are added back at the root level, then the form is selected
		/// again.
		/// </summary>
		public void ResetSummaryNodeIcon()
		{
			// Keeps the re-selection below from raising OnFormSelect while nodes move.
			m_bIsFormLoading = true;
			TreeNode formNode = this.treeViewRootMenu.SelectedNode;
			TreeNode groupNode = this.treeViewRootMenu.SelectedNode.Parent;
			
			string groupFormNode = groupNode.Tag as string;
			if(groupFormNode != null)
			{
				if(groupFormNode.Equals(DO.M(598836))) 
				{
					//Removing the group node and adding the closed folder nodes
					// The node is taken out of the list that holds it (Mono's Nodes.Remove only looks in its own list).
					groupNode.Remove();
					int idx = this.treeViewRootMenu.Nodes[0].Nodes.Add(groupNode.Nodes[0]);
					int idx2 = this.treeViewRootMenu.Nodes[0].Nodes.Add(groupNode.Nodes[1]);
					this.treeViewRootMenu.SelectedNode = formNode;
				}
			}
			m_bIsFormLoading = false;
		}

		/// <summary>
		/// Selects the last top-level node, or its first child when that node is a group, then
		/// calls the AfterSelect handler directly; the handler does not read its sender or event
		/// arguments, so null is passed for both.
		/// </summary>
		public void SelectLastVerifiedForm(int sin)
		{
			if(this.treeViewRootMenu.Nodes[0].Nodes.Count > 0)
			{
				this.treeViewRootMenu.SelectedNode = this.treeViewRootMenu.Nodes[0].Nodes[this.treeViewRootMenu.Nodes[0].Nodes.Count - 1];
				if(this.treeViewRootMenu.SelectedNode.Nodes.Count > 0)
				{
					this.treeViewRootMenu.SelectedNode = this.treeViewRootMenu.SelectedNode.Nodes[0];
				}
				this.oTreeView_AfterSelect(null, null);
			}
		}

		/// <summary>
		/// Counts top-level nodes only, so a group of two forms counts as one.
		/// </summary>
		public int VerifiedFormCount
		{
			get
			{
				return this.treeViewRootMenu.Nodes[0].Nodes.Count;
			}
		}

		public void DeleteForm()
		{
			// Nothing happens when no node is selected or the selected node is the root, which has
			// no parent.
			if(this.treeViewRootMenu.SelectedNode == null || this.treeViewRootMenu.SelectedNode.Parent == null)
			{
				return;
			}

			this.m_bIsFormLoading = true;
			TreeNode groupNode = this.treeViewRootMenu.SelectedNode.Parent;

			// When the selected form sits in a plain top-level position, its parent is the root,
			// so only the form itself is removed.
			string groupFormNode = groupNode.Tag as string;
			// Deleting a form inside a group removes the whole group, including the other form.
			// The node is taken out of the list that holds it (Mono's Nodes.Remove only looks in its own list).
			if(groupFormNode != null && groupFormNode.Equals(DO.M(598836)))
			{
				groupNode.Remove();
			}
			else
			{
				this.treeViewRootMenu.SelectedNode.Remove();
			}
			this.m_bIsFormLoading = false;
		}

		/// <summary>
		/// Only top-level nodes are searched, so forms inside a group are not found by SIN here.
		/// </summary>
		public void DeleteForm(int sin)
		{
			TreeNode selectedSummaryNode = null;

			foreach(TreeNode idxTN in this.treeViewRootMenu.Nodes[0].Nodes)
			{
				PanelOutlookFormData formData = idxTN.Tag as PanelOutlookFormData;
				if(formData != null && formData.SIN == sin)
				{
					selectedSummaryNode = idxTN;
					break;
				}
			}

			if(selectedSummaryNode != null)
			{
				this.m_bIsFormLoading = true;
				// The match is top-level, so its parent is the root; the whole group is removed
				// only if the root carries the group marker, otherwise just the matched node.
				TreeNode groupNode = selectedSummaryNode.Parent;
				
				string groupFormNode = groupNode.Tag as string;
				// The node is taken out of the list that holds it (Mono's Nodes.Remove only looks in its own list).
				if(groupFormNode != null && groupFormNode.Equals(DO.M(598836)))
				{
					groupNode.Remove();
				}
				else
				{
					selectedSummaryNode.Remove();
				}
				this.m_bIsFormLoading = false;
			}
		}
		#endregion


		/// <summary>
		/// JRM.C picks one of two label sets, then the first two forms-tree branches are refilled
		/// from the two menus; the state branch is not touched.
		/// </summary>
		public void SetTreeNodes(Z mnuData, Z formsMenuData)
        {
            // Loading form of type 1 and shows form name, loading the form forms in type
            if (JRM.C == BLM.Form1040)
            {
                label2.Text = DO.M(598849);
                label1.Text = DO.M(38098);
                this.Text = DO.M(37497);

                m_FormsTree.Nodes[0].Text = DO.M(38098);
                m_FormsTree.Nodes[0].Nodes[0].Text = DO.M(38881);
                m_FormsTree.Nodes[0].Nodes[1].Text = DO.M(38922);
                m_FormsTree.Nodes[0].Nodes[2].Text = DO.M(598866);

                treeViewRootMenu.Nodes[0].Text = DO.M(598921);
            }
            else // Loading form of type 2, shows form name
            {
                label2.Text = DO.M(598756);
                label1.Text = DO.M(24165);
                this.Text = DO.M(598964);

                m_FormsTree.Nodes[0].Text = DO.M(24165);
                m_FormsTree.Nodes[0].Nodes[0].Text = DO.M(598989);
                m_FormsTree.Nodes[0].Nodes[1].Text = DO.M(599016);
                m_FormsTree.Nodes[0].Nodes[2].Text = DO.M(32837);

                treeViewRootMenu.Nodes[0].Text = DO.M(599049);
            }


            // Loading Forms Menu
            if (m_FormsTree.Nodes[0].Nodes[0].Nodes != null)
                m_FormsTree.Nodes[0].Nodes[0].Nodes.Clear();

            // Clearing first lets SetTreeNodes be called again without duplicating entries.
            if (m_FormsTree.Nodes[0].Nodes[1].Nodes != null)
                m_FormsTree.Nodes[0].Nodes[1].Nodes.Clear();

            // Only entries whose NE is true are shown; QE becomes the node text and M the Tag that
            // OnFormSearch later receives.
            for (int i = 0; i < mnuData.VP.Length; i++)
            {
                if (mnuData.VP[i].NE)
                {
                    TreeNode tnForm = new TreeNode(mnuData.VP[i].QE);
                    tnForm.Tag = mnuData.VP[i].M;
                    tnForm.ImageIndex = 21;
                    tnForm.SelectedImageIndex = 21;

                    int n = m_FormsTree.Nodes[0].Nodes[0].Nodes.Add(tnForm);
                }
            }

            // Same filter and layout as the loop above, but for the forms branch.
            for (int i = 0; i < formsMenuData.VP.Length; i++)
            {
                if (formsMenuData.VP[i].NE)
                {
                    TreeNode tnForm = new TreeNode(formsMenuData.VP[i].QE);
                    tnForm.Tag = formsMenuData.VP[i].M;
                    tnForm.ImageIndex = 21;
                    tnForm.SelectedImageIndex = 21;

                    int n = m_FormsTree.Nodes[0].Nodes[1].Nodes.Add(tnForm);
                }
            }
            // Selecting the root raises AfterSelect, but the root has no Tag, so no OnFormSearch
            // fires.
            m_FormsTree.ExpandAll();
            m_FormsTree.SelectedNode = m_FormsTree.Nodes[0];
        }

		/// <summary>
        /// Method to change the icon of the forms node based on the form type of the processor.
        /// </summary>
        /// <param name="p_processor"></param>
		private void ChangeNodeIcon(TO p_processor)
		{
			// Maps the processor's form type to an image for the forms branch; p_processor must be
			// a non-null HO. Unmatched or null types keep image 5, e.g. "8888" gives 17 and "1040"
			// gives 19.
			int imageIndex = 5;
			string formType = ((HO)p_processor).AG;
			if(formType != null)
			{
				if(formType.Equals("8949"))
				{
					imageIndex = 6;
				}
				else if(formType.Equals(DO.M(28627)))
				{
					imageIndex = 7;
				}
				else if(formType.Equals("7217"))
				{
					imageIndex = 8;
				}
				else if(formType.Equals(DO.M(120757)))
				{
					imageIndex = 9;
				}
				else if(formType.Equals("4684"))
				{
					imageIndex = 10;
				}
				else if(formType.Equals("3903"))
				{
					imageIndex = 11;
				}
				else if(formType.Equals("2441"))
				{
					imageIndex = 12;
				}
				else if(formType.Equals("2555"))
				{
					imageIndex = 13;
				}
				else if(formType.Equals(DO.M(37465)))
				{
					imageIndex = 14;
				}
				else if(formType.Equals("8888"))
				{
					imageIndex = 17;
				}
				else if(formType.Equals("2106"))
				{
					imageIndex = 15;
				}
				else if(formType.Equals("8812"))
				{
					imageIndex = 16;
				}
				else if(formType.Equals("1040"))
				{
					imageIndex = 19;
				}
			}

			// The icon goes on the forms branch of the forms tree, not on the verification node
			// that was selected.
			this.m_FormsTree.Nodes[0].Nodes[1].ImageIndex = imageIndex;
			// A null form type is passed as an empty string, which selects the Schedule A picture.
			this.ChangeTaxExhibitImageIcon(formType ?? "");

		}


        /// <summary>
        /// Method to change the tax exhibit image in the preview panel based on the TaxForm.
        /// 
        /// </summary>
        /// <param name="TaxForm"></param>
		private void ChangeTaxExhibitImageIcon(string TaxForm)
		{
			// Returns early when panel3 already shows the wanted picture, e.g. "1040" with Tag
			// "1040", or "8949" with Tag "ScheduleA"; otherwise the old preview is disposed and
			// rebuilt.
			if(TaxForm.Equals("1040"))
			{
				if(this.panel3.Tag.Equals("1040"))
				{
					return;
				}
			}
			else
			{
				if(this.panel3.Tag.Equals("ScheduleA"))
				{
					return;
				}
			}

			ORS oRenderTaxReturn;
			// The old ORS is disposed before Clear, because Clear only detaches controls from the
			// panel.
			if(this.panel3.Controls.Count > 0)
			{
				oRenderTaxReturn = this.panel3.Controls[0] as ORS;
				if(oRenderTaxReturn != null)
				{
					oRenderTaxReturn.Dispose();
				}
			}

			this.panel3.Controls.Clear();

			Graphics gra = CreateGraphics();
			// Same page-size calculation as the constructor, so the rebuilt preview has the same
			// size.
			int nWidth = (int)(8.5 * gra.DpiX);
			int nHeight = (int)(11.0f * gra.DpiY);
			string imgPath = ApplicationStorage.InstallDir + DO.M(41686);


			if(TaxForm.Equals("1040"))
			{
				oRenderTaxReturn = new ORS(this.CurrentContext, -1, nWidth / 3, (int)(nHeight / 1.8), 0, imgPath + @"\1040.02.10.jpg", false);
				// Each switch to the 1040 picture adds 30 pixels of panel height again.
				this.panel3.Size = new Size(this.panel3.Size.Width, this.panel3.Size.Height + 30);this.panel3.Tag = @"1040";
			}
			else
			{
				oRenderTaxReturn = new ORS(this.CurrentContext, -1, nWidth / 3, (int)(nHeight / 1.8), 0, imgPath + @"\Schedule A.bmp", false);
				this.panel3.Tag = @"ScheduleA";
			}			

			this.panel3.Controls.Add(oRenderTaxReturn);
			oRenderTaxReturn.VE();
		}




        /// <summary>
        /// Method executes when verification tree node is selected.
        /// The data related to the Form is stored in the node tag and this method loads the node data.
        /// Also, method checks if the form node is being loaded as a part of the other form, then the
        /// returned processor object references the other Form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void oTreeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// While m_bIsFormLoading is set, neither OnFormSelect nor the FE call below runs.
			if(m_bIsFormLoading)
			{
				return;
			}
			PanelOutlookFormData formData;
			if(this.OnFormSelect != null)
			{
				// A group node is redirected to its first child; setting SelectedNode re-enters
				// this handler, which raises OnFormSelect and stores the child in m_prvTreeNode,
				// so the outer call then finds it equal and does not raise it again.
				if(this.treeViewRootMenu.SelectedNode.Nodes.Count > 0)
				{
                    // One more child node to find, required when the SubForm node is clicked and not the Forms Node.
					this.treeViewRootMenu.SelectedNode = this.treeViewRootMenu.SelectedNode.Nodes[0];
				}
				// The root and group nodes carry no form data, so selecting them raises nothing.
				formData = this.treeViewRootMenu.SelectedNode.Tag as PanelOutlookFormData;
				if(formData != null)
				{
                    // using a temporary field to determine whether the node is changed, If the unverified 
                    // form is being loaded, then the node selected is the same as the previous node selected.
                    // No need to process the event again.

					if(this.treeViewRootMenu.SelectedNode != this.m_prvTreeNode)
					{
						this.OnFormSelect(this, formData.SIN, formData.Processor);
						// Called after the event so that the icon and preview follow the processor
						// handed to subscribers.
						this.ChangeNodeIcon(formData.Processor);
						this.m_prvTreeNode = this.treeViewRootMenu.SelectedNode;
					}
				}
			}	
			// Assumes panel3 holds a control at index 0; FE runs on every selection that gets this
			// far, even when no event was raised.
			ORS oRenderTaxReturn = this.panel3.Controls[0] as ORS;
			
			if(oRenderTaxReturn != null)
			{
				oRenderTaxReturn.FE();
			}
        }

        /// <summary>
        /// Tree node event for the Forms tree menu. When the node is selected the tag name of the node
        /// is read and the form search event is raised with it.
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void m_formsTree_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            // Forms-tree nodes without a Tag, such as the root and branch headers, raise nothing.
            if (OnFormSearch != null)
            {
                if (m_FormsTree.SelectedNode.Tag != null)
                {
                    OnFormSearch(this, m_FormsTree.SelectedNode.Tag.ToString());
                }
            }
        }
        #endregion

        /// <summary>
        /// Fills the whole control with a horizontal gradient from the tab theme color to white;
        /// any drawing error is swallowed so painting never throws.
        /// </summary>
        private void panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			try
			{
				System.Drawing.Graphics g = e.Graphics;   
				System.Drawing.Rectangle rec = new System.Drawing.Rectangle(0,0,this.Size.Width,this.Size.Height);

				System.Drawing.Brush brush = new System.Drawing.Drawing2D.LinearGradientBrush(rec,
					Crownwood.Magic.Controls.TabControl.ThemeColor,
					Color.White , 
					System.Drawing.Drawing2D.LinearGradientMode.Horizontal);
							
				g.FillRectangle(brush, rec);
			}

			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Per-node payload of the verification tree; its fields are changed in place by the update
		/// methods, so node Tags never need replacing.
		/// </summary>
		private class PanelOutlookFormData
		{
			/// <summary>
			/// Key for every lookup; values are not checked for uniqueness, and with duplicates the
			/// first match in search order is used.
			/// </summary>
			public int SIN;
			public TO Processor;
		}
    }
}
