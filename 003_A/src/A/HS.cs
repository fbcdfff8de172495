/*
 * Shows a window with a two-group tree of named nodes on the left and an OS viewer on the right,
 * and selecting a node passes the TS member that matches its name to the viewer's CE. ShowForm
 * turns the node name into an index through the shared QO.D dictionary, which is built on first
 * use, and a switch picks the TS member. The static selectedFormName keeps the last name shown
 * across instances, so HS_Load can select it again and AfterSelect can skip a repeat. On load the
 * form also sets French labels and may replace the children of the second group.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace A
{
	public class HS : Form
	{
		/// <summary>
		/// Holds designer-created components, which Dispose releases.
		/// </summary>
		private IContainer components;
		private SplitContainer splitContainer;
		private TreeView formsTree;
		private OS formViewer;
		private GL closeButton;
		public HS()
		{
			this.InitializeComponent();
			this.formsTree.ExpandAll();
			SG.V(this.closeButton);
		}

		/// <summary>
		/// This is static, so all instances share it and it outlives each window. It starts as the
		/// first dictionary key and first child node name.
		/// </summary>
		private static string selectedFormName = DO.M(24695);

		private void FormsTree_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// Skips ShowForm when the node is the one already shown, so selecting it again does
			// not rebuild the view.
			if (!this.formsTree.SelectedNode.Name.Equals(HS.selectedFormName))
			{
				this.ShowForm(this.formsTree.SelectedNode.Name);
			}
		}

		private void ShowForm(string formName)
		{
			try
			{
				string text = formName;
				string text2 = text;
				if (text != null)
				{
					// Built once and kept in QO.D. Its keys match node names set in
					// InitializeComponent, and each value picks a switch case below.
					if (QO.D == null)
					{
						QO.D = new Dictionary<string, int>(28)
						{
							{
								DO.M(24695),
								0
							},
							{
								DO.M(24709),
								1
							},
							{
								DO.M(24716),
								2
							},
							{
								DO.M(24730),
								3
							},
							{
								DO.M(24741),
								4
							},
							{
								DO.M(24752),
								5
							},
							{
								DO.M(141863),
								6
							},
							{
								DO.M(138382),
								7
							},
							{
								DO.M(24844),
								8
							},
							{
								DO.M(24806),
								9
							},
							{
								DO.M(24833),
								10
							},
							{
								DO.M(24849),
								11
							},
							{
								DO.M(24884),
								12
							},
							{
								DO.M(24896),
								13
							},
							{
								DO.M(24903),
								14
							},
							{
								DO.M(24910),
								15
							},
							{
								DO.M(24917),
								16
							},
							{
								DO.M(24924),
								17
							},
							{
								DO.M(24931),
								18
							},
							{
								DO.M(24938),
								19
							},
							{
								DO.M(24945),
								20
							},
							{
								DO.M(24954),
								21
							},
							{
								DO.M(24963),
								22
							},
							{
								DO.M(24972),
								23
							},
							{
								DO.M(24981),
								24
							},
							{
								DO.M(24990),
								25
							},
							{
								DO.M(25008),
								26
							},
							{
								DO.M(25017),
								27
							}
						};
					}
					int num;
					// A name with no entry, such as a group node, shows nothing but is still
					// recorded at the assignment below.
					if (QO.D.TryGetValue(text2, out num))
					{
						switch (num)
						{
						case 0:
							this.formViewer.CE(TS.U);
							break;
						case 1:
							this.formViewer.CE(TS.A);
							break;
						case 2:
							this.formViewer.CE(TS.S);
							break;
						case 3:
							this.formViewer.CE(TS.V);
							break;
						case 4:
							this.formViewer.CE(TS.C);
							break;
						case 5:
							this.formViewer.CE(TS.N);
							break;
						case 6:
							this.formViewer.CE(TS.W);
							break;
						case 7:
							this.formViewer.CE(TS.Q);
							break;
						case 8:
							this.formViewer.CE(TS.B);
							break;
						case 9:
							this.formViewer.CE(TS.R);
							break;
						case 10:
							this.formViewer.CE(TS.Z);
							break;
						case 11:
							this.formViewer.CE(TS.UE);
							break;
						case 12:
							this.formViewer.CE(TS.AE);
							break;
						case 13:
							this.formViewer.CE(TS.XE);
							break;
						case 14:
							this.formViewer.CE(TS.WE);
							break;
						case 15:
							this.formViewer.CE(TS.QE);
							break;
						case 16:
							this.formViewer.CE(TS.VE);
							break;
						case 17:
							this.formViewer.CE(TS.JE);
							break;
						case 18:
							this.formViewer.CE(TS.CE);
							break;
						case 19:
							this.formViewer.CE(TS.IE);
							break;
						case 20:
							this.formViewer.CE(TS.RE);
							break;
						case 21:
							this.formViewer.CE(TS.DE);
							break;
						case 22:
							this.formViewer.CE(TS.GE);
							break;
						case 23:
							this.formViewer.CE(TS.HE);
							break;
						case 24:
							this.formViewer.CE(TS.ZE);
							break;
						case 25:
							this.formViewer.CE(TS.KE);
							break;
						case 26:
							this.formViewer.CE(TS.NE);
							break;
						case 27:
							this.formViewer.CE(TS.TE);
							break;
						}
					}
				}
				// Reached only when nothing threw, so a failed show keeps the previous name and
				// selecting the node again retries it.
				HS.selectedFormName = formName;
			}
			catch (Exception ex)
			{
				string text3;
				// Chooses the message prefix by language, and the exception text is appended to
				// it.
				if (JRM.C != BLM.French)
				{
					text3 = DO.M(141876);
				}
				else
				{
					text3 = DO.M(141913);
				}
				string message = ex.Message;
				string text4 = text3 + message;
				DialogResult dialogResult = MessageBox.Show(text4, DO.M(15070) + HRM.A, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		private void HS_Load(object sender, EventArgs e)
		{
			// Unless JRM.IY.AM equals this string, the second group is left with one child, the
			// node whose name maps to index 12.
			if (!JRM.IY.AM.Equals(DO.M(24891)))
			{
				TreeNode value = new TreeNode(DO.M(24884))
				{
					Name = DO.M(24884),
					Text = DO.M(24884)
				};
				TreeNode treeNode = this.formsTree.Nodes[DO.M(141950)];
				treeNode.Nodes.Clear();
				int num = treeNode.Nodes.Add(value);
			}
			string text = HS.selectedFormName;
			// Cleared first because setting SelectedNode fires AfterSelect, which would skip
			// ShowForm if the stored name still matched.
			HS.selectedFormName = "";
			// Names with this prefix are looked up under the second group and all others under the
			// first. Groups are found by Name, not Text.
			if (text.StartsWith(DO.M(139028)))
			{
				this.formsTree.SelectedNode = this.formsTree.Nodes[DO.M(141950)].Nodes[text];
			}
			else
			{
				this.formsTree.SelectedNode = this.formsTree.Nodes[DO.M(141965)].Nodes[text];
			}
			// Only the visible text changes and node Names stay the same, so the lookups above
			// keep working.
			if (JRM.C == BLM.French)
			{
				this.closeButton.Text = DO.M(68819);
				base.Text = DO.M(141978);
				this.formsTree.Nodes[DO.M(141965)].Text = DO.M(38969);
			}
		}

		private void CloseButton_Click(object sender, EventArgs e)
		{
			// Hides rather than closes, so the instance is not disposed and can be shown again.
			base.Hide();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Each child node's Name equals its Text and is the key ShowForm looks up, while the group
		/// nodes have a Name that differs from their Text.
		/// </summary>
		private void InitializeComponent()
		{
			TreeNode treeNode = new TreeNode(DO.M(24695));
			TreeNode treeNode2 = new TreeNode(DO.M(24709));
			TreeNode treeNode3 = new TreeNode(DO.M(24716));
			TreeNode treeNode4 = new TreeNode(DO.M(24730));
			TreeNode treeNode5 = new TreeNode(DO.M(24741));
			TreeNode treeNode6 = new TreeNode(DO.M(24752));
			TreeNode treeNode7 = new TreeNode(DO.M(142039));
			TreeNode treeNode8 = new TreeNode(DO.M(138382));
			TreeNode treeNode9 = new TreeNode(DO.M(24844));
			TreeNode treeNode10 = new TreeNode(DO.M(24806));
			TreeNode treeNode11 = new TreeNode(DO.M(24833));
			TreeNode treeNode12 = new TreeNode(DO.M(24849));
			TreeNode value = new TreeNode(DO.M(142050), new TreeNode[]
			{
				treeNode,
				treeNode2,
				treeNode3,
				treeNode4,
				treeNode5,
				treeNode6,
				treeNode7,
				treeNode8,
				treeNode9,
				treeNode10,
				treeNode11,
				treeNode12
			});
			TreeNode treeNode13 = new TreeNode(DO.M(24884));
			TreeNode treeNode14 = new TreeNode(DO.M(24896));
			TreeNode treeNode15 = new TreeNode(DO.M(24903));
			TreeNode treeNode16 = new TreeNode(DO.M(24910));
			TreeNode treeNode17 = new TreeNode(DO.M(24917));
			TreeNode treeNode18 = new TreeNode(DO.M(24924));
			TreeNode treeNode19 = new TreeNode(DO.M(24931));
			TreeNode treeNode20 = new TreeNode(DO.M(24938));
			TreeNode treeNode21 = new TreeNode(DO.M(24945));
			TreeNode treeNode22 = new TreeNode(DO.M(24954));
			TreeNode treeNode23 = new TreeNode(DO.M(24963));
			TreeNode treeNode24 = new TreeNode(DO.M(24972));
			TreeNode treeNode25 = new TreeNode(DO.M(24981));
			TreeNode treeNode26 = new TreeNode(DO.M(24990));
			TreeNode treeNode27 = new TreeNode(DO.M(25008));
			TreeNode treeNode28 = new TreeNode(DO.M(25017));
			TreeNode value2 = new TreeNode(DO.M(141950), new TreeNode[]
			{
				treeNode13,
				treeNode14,
				treeNode15,
				treeNode16,
				treeNode17,
				treeNode18,
				treeNode19,
				treeNode20,
				treeNode21,
				treeNode22,
				treeNode23,
				treeNode24,
				treeNode25,
				treeNode26,
				treeNode27,
				treeNode28
			});
			this.splitContainer = new SplitContainer();
			this.formsTree = new TreeView();
			this.formViewer = new OS();
			this.closeButton = new GL();
			this.splitContainer.BeginInit();
			this.splitContainer.Panel1.SuspendLayout();
			this.splitContainer.Panel2.SuspendLayout();
			this.splitContainer.SuspendLayout();
			base.SuspendLayout();
			this.splitContainer.Dock = DockStyle.Fill;
			this.splitContainer.Location = new Point(0, 0);
			this.splitContainer.Name = DO.M(33167);
			this.splitContainer.Panel1.Controls.Add(this.formsTree);
			this.splitContainer.Panel2.Controls.Add(this.closeButton);
			this.splitContainer.Panel2.Controls.Add(this.formViewer);
			this.splitContainer.Size = new Size(800, 452);
			this.splitContainer.SplitterDistance = 131;
			this.splitContainer.TabIndex = 0;
			this.formsTree.Dock = DockStyle.Fill;
			this.formsTree.Location = new Point(0, 0);
			this.formsTree.Name = DO.M(142065);
			treeNode.Name = DO.M(24695);
			treeNode.Text = DO.M(24695);
			treeNode2.Name = DO.M(24709);
			treeNode2.Text = DO.M(24709);
			treeNode3.Name = DO.M(24716);
			treeNode3.Text = DO.M(24716);
			treeNode4.Name = DO.M(24730);
			treeNode4.Text = DO.M(24730);
			treeNode5.Name = DO.M(24741);
			treeNode5.Text = DO.M(24741);
			treeNode6.Name = DO.M(24752);
			treeNode6.Text = DO.M(24752);
			treeNode7.Name = DO.M(142039);
			treeNode7.Text = DO.M(142039);
			treeNode8.Name = DO.M(138382);
			treeNode8.Text = DO.M(138382);
			treeNode9.Name = DO.M(24844);
			treeNode9.Text = DO.M(24844);
			treeNode10.Name = DO.M(24806);
			treeNode10.Text = DO.M(24806);
			treeNode11.Name = DO.M(24833);
			treeNode11.Text = DO.M(24833);
			treeNode12.Name = DO.M(24849);
			treeNode12.Text = DO.M(24849);
			value.Name = DO.M(141965);
			value.Text = DO.M(142050);
			treeNode13.Name = DO.M(24884);
			treeNode13.Text = DO.M(24884);
			treeNode14.Name = DO.M(24896);
			treeNode14.Text = DO.M(24896);
			treeNode15.Name = DO.M(24903);
			treeNode15.Text = DO.M(24903);
			treeNode16.Name = DO.M(24910);
			treeNode16.Text = DO.M(24910);
			treeNode17.Name = DO.M(24917);
			treeNode17.Text = DO.M(24917);
			treeNode18.Name = DO.M(24924);
			treeNode18.Text = DO.M(24924);
			treeNode19.Name = DO.M(24931);
			treeNode19.Text = DO.M(24931);
			treeNode20.Name = DO.M(24938);
			treeNode20.Text = DO.M(24938);
			treeNode21.Name = DO.M(24945);
			treeNode21.Text = DO.M(24945);
			treeNode22.Name = DO.M(24954);
			treeNode22.Text = DO.M(24954);
			treeNode23.Name = DO.M(24963);
			treeNode23.Text = DO.M(24963);
			treeNode24.Name = DO.M(24972);
			treeNode24.Text = DO.M(24972);
			treeNode25.Name = DO.M(24981);
			treeNode25.Text = DO.M(24981);
			treeNode26.Name = DO.M(24990);
			treeNode26.Text = DO.M(24990);
			treeNode27.Name = DO.M(25008);
			treeNode27.Text = DO.M(25008);
			treeNode28.Name = DO.M(25017);
			treeNode28.Text = DO.M(25017);
			value2.Name = DO.M(141950);
			value2.Text = DO.M(142084);
			this.formsTree.Nodes.AddRange(new TreeNode[]
			{
				value,
				value2
			});
			this.formsTree.Size = new Size(131, 452);
			this.formsTree.TabIndex = 0;
			this.formsTree.AfterSelect += new TreeViewEventHandler(this.FormsTree_AfterSelect);
			this.formViewer.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.formViewer.Location = new Point(0, 0);
			this.formViewer.Name = DO.M(142099);
			this.formViewer.Size = new Size(665, 408);
			this.formViewer.TabIndex = 0;
			this.closeButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.closeButton.Location = new Point(534, 420);
			this.closeButton.Name = DO.M(142130);
			this.closeButton.Size = new Size(75, 23);
			this.closeButton.TabIndex = 1;
			this.closeButton.Text = DO.M(69441);
			this.closeButton.Click += new EventHandler(this.CloseButton_Click);
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(800, 452);
			base.Controls.Add(this.splitContainer);
			base.Name = DO.M(142147);
			this.Text = DO.M(142184);
			base.Load += new EventHandler(this.HS_Load);
			this.splitContainer.Panel1.ResumeLayout(false);
			this.splitContainer.Panel2.ResumeLayout(false);
			this.splitContainer.EndInit();
			this.splitContainer.ResumeLayout(false);
			base.ResumeLayout(false);
		}
	}
}
