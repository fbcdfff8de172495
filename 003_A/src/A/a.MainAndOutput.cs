/*
 * Sets up and runs the application's main form, then handles its help, view-size, dialog and
 * cleanup actions. Main sets a custom number format on the UI culture, constructs the form with
 * the command-line arguments and runs it; SV builds the control tree, and OnFormLoad hands further
 * startup work (SC) to a separate thread. The dialog handlers (ShowReturnSelectionDialog, QV, RV)
 * check a series of guards in a fixed order, then pass whichever string list they obtained to HA,
 * with true for the first list and false for the fallback. MV and PV open compiled help at
 * different topics, AV keeps one checked menu item in sync with the static a.DA, and DV tests
 * whether two strings are equal or form one of six fixed pairs.
 */
using Crownwood.Magic.Common;
using Crownwood.Magic.Controls;
using Crownwood.Magic.Docking;
using ZenleRex.TaxEngine;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Threading;
using System.Web;
using System.Web.Services.Protocols;
using System.Windows.Forms;

namespace A
{
	public partial class a : Form, CA, IA
	{
		/// <summary>
		/// Opens the help file at one topic. The help path is the install directory plus one of two
		/// suffixes, chosen by whether JRM.C equals BLM.A, and is prefixed with DO.M(28994) when
		/// passed to ShowHelp.
		/// </summary>
		private void MV(object sender, EventArgs e)
		{
			string text = ZenleRex.TaxEngine.ApplicationStorage.InstallDir;
			if (JRM.C == BLM.A)
			{
				text += DO.M(28896);
			}
			else
			{
				text += DO.M(28945);
			}
			// Any backslashes from InstallDir or the suffix become the platform's separator, so
			// the same code builds a usable path on other systems.
			text = text.Replace('\\', Path.DirectorySeparatorChar);
			Help.ShowHelp(this, DO.M(28994) + text, HelpNavigator.TopicId, DO.M(32326));
		}

		/// <summary>
		/// Same path logic as MV; only the topic ID given to ShowHelp differs, so a change to how
		/// the path is built must be made in both handlers.
		/// </summary>
		private void PV(object sender, EventArgs e)
		{
			string text = ZenleRex.TaxEngine.ApplicationStorage.InstallDir;
			if (JRM.C == BLM.A)
			{
				text += DO.M(28896);
			}
			else
			{
				text += DO.M(28945);
			}
			text = text.Replace('\\', Path.DirectorySeparatorChar);
			Help.ShowHelp(this, DO.M(28994) + text, HelpNavigator.TopicId, DO.M(32335));
		}

		/// <summary>
		/// Keeps exactly one item of a group checked: the item that was checked before (TE) is
		/// cleared and the sender becomes the new TE. TE must already refer to an item before the
		/// first call, or the next line throws.
		/// </summary>
		protected void AV(object sender, EventArgs e)
		{
			ToolStripMenuItem toolStripMenuItem = sender as ToolStripMenuItem;
			if (toolStripMenuItem != null)
			{
				this.TE.Checked = false;
				this.TE = toolStripMenuItem;
				toolStripMenuItem.Checked = true;
				string text = toolStripMenuItem.Tag.ToString();
				if (text != null)
				{
					// The item's Tag selects a.DA. For example, Tag "150" sets a.DA to 150, while
					// a Tag outside the six values 75, 100, 125, 150, 175 and 200 leaves a.DA
					// unchanged even though the item is now checked.
					switch (text)
					{
					case "75":
						a.DA = 75;
						break;
					case "100":
						a.DA = 100;
						break;
					case "125":
						a.DA = 125;
						break;
					case "150":
						a.DA = 150;
						break;
					case "175":
						a.DA = 175;
						break;
					case "200":
						a.DA = 200;
						break;
					}
				}
			}
			// Runs even when the sender is not a ToolStripMenuItem, so the form always repaints
			// with whatever a.DA now holds.
			this.Refresh();
		}

		/// <summary>
		/// EM is the only field checked for null. N, W and every element of Q are disposed
		/// unconditionally, so they and Q itself must be non-null whenever disposing is true.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.EM != null)
				{
					this.EM.Dispose();
				}
				this.N.Dispose();
				this.W.Dispose();
				for (int i = 0; i < this.Q.Length; i++)
				{
					this.Q[i].Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the whole control tree. Layout is suspended on each container before its
		/// properties and children are set, and resumed in the same nesting at the end, so no
		/// container lays out partly configured children.
		/// </summary>
		private void SV()
		{
			this.EM = new Container();
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(a));
			this.HE = new MenuStrip();
			this.YY = new StatusBar();
			this.MY = new Crownwood.Magic.Controls.TabControl();
			this.IY = new ImageList(this.EM);
			this.PY = new Crownwood.Magic.Controls.TabPage();
			this.KY = new TabbedGroups();
			this.AY = new Crownwood.Magic.Controls.TabPage();
			this.VY = new TabbedGroups();
			this.SY = new Crownwood.Magic.Controls.TabPage();
			this.JY = new TabbedGroups();
			this.XY = new Crownwood.Magic.Controls.TabPage();
			this.RY = new GroupBox();
			this.ZY = new GroupBox();
			this.HY = new CheckBox();
			this.DY = new Crownwood.Magic.Controls.TabPage();
			this.GY = new Crownwood.Magic.Controls.TabPage();
			this.OY = new Crownwood.Magic.Controls.TabPage();
			this.CY = new MainMenu(this.EM);
			this.NY = new SaveFileDialog();
			this.WY = new OpenFileDialog();
			this.QY = new System.Windows.Forms.Timer(this.EM);
			this.TY = new System.Windows.Forms.TabControl();
			this.BY = new System.Windows.Forms.TabPage();
			this.UM = new RichTextBox();
			this.FY = new System.Windows.Forms.SplitContainer();
			this.LY = new TL();
			this.MY.SuspendLayout();
			this.PY.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.KY).BeginInit();
			this.AY.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.VY).BeginInit();
			this.SY.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.JY).BeginInit();
			this.XY.SuspendLayout();
			this.RY.SuspendLayout();
			this.TY.SuspendLayout();
			this.BY.SuspendLayout();
			this.FY.Panel1.SuspendLayout();
			this.FY.Panel2.SuspendLayout();
			this.FY.SuspendLayout();
			base.SuspendLayout();
			this.HE.BackColor = Color.White;
			this.HE.Font = new Font(DO.M(404), 11f, FontStyle.Regular, GraphicsUnit.World);
			this.HE.Location = new Point(0, 0);
			this.HE.Name = DO.M(32344);
			this.HE.Size = new Size(1120, 24);
			this.HE.TabIndex = 0;
			this.HE.Text = DO.M(32344);
			this.YY.Location = new Point(0, 903);
			this.YY.Name = DO.M(32369);
			this.YY.Font = new Font(DO.M(404), 12f, FontStyle.Regular, GraphicsUnit.World);
			this.YY.Size = new Size(1120, 22);
			this.YY.TabIndex = 1;
			this.YY.Text = DO.M(62);
			this.MY.AutoScroll = true;
			this.MY.BackColor = SystemColors.Window;
			this.MY.Dock = DockStyle.Fill;
			this.MY.IDEPixelArea = true;
			this.MY.ImageList = this.IY;
			this.MY.Location = new Point(0, 0);
			this.MY.Name = DO.M(32390);
			this.MY.SelectedIndex = 0;
			this.MY.SelectedTab = this.PY;
			this.MY.Size = new Size(1120, 695);
			this.MY.TabIndex = 99;
			// Only these five pages go into MY, with PY as the initial selection. SelectedIndex 0
			// and SelectedTab PY refer to the same page.
			this.MY.TabPages.AddRange(new Crownwood.Magic.Controls.TabPage[]
			{
				this.PY,
				this.AY,
				this.SY,
				this.XY,
				this.DY
			});
			// The image strip comes from the form's resources. Keys are cleared for indexes 0 to
			// 24, so the stream must hold at least 25 images, and pages refer to images by index
			// (PY and AY use 4, SY uses 5).
			this.IY.ImageStream = (ImageListStreamer)componentResourceManager.GetObject(DO.M(32413));
			this.IY.TransparentColor = Color.Transparent;
			this.IY.Images.SetKeyName(0, "");
			this.IY.Images.SetKeyName(1, "");
			this.IY.Images.SetKeyName(2, "");
			this.IY.Images.SetKeyName(3, "");
			this.IY.Images.SetKeyName(4, "");
			this.IY.Images.SetKeyName(5, "");
			this.IY.Images.SetKeyName(6, "");
			this.IY.Images.SetKeyName(7, "");
			this.IY.Images.SetKeyName(8, "");
			this.IY.Images.SetKeyName(9, "");
			this.IY.Images.SetKeyName(10, "");
			this.IY.Images.SetKeyName(11, "");
			this.IY.Images.SetKeyName(12, "");
			this.IY.Images.SetKeyName(13, "");
			this.IY.Images.SetKeyName(14, "");
			this.IY.Images.SetKeyName(15, "");
			this.IY.Images.SetKeyName(16, "");
			this.IY.Images.SetKeyName(17, "");
			this.IY.Images.SetKeyName(18, "");
			this.IY.Images.SetKeyName(19, "");
			this.IY.Images.SetKeyName(20, "");
			this.IY.Images.SetKeyName(21, "");
			this.IY.Images.SetKeyName(22, "");
			this.IY.Images.SetKeyName(23, "");
			this.IY.Images.SetKeyName(24, "");
			this.PY.AutoScroll = true;
			this.PY.Controls.Add(this.KY);
			this.PY.ImageIndex = 4;
			this.PY.Location = new Point(0, 0);
			this.PY.Name = DO.M(32458);
			this.PY.Size = new Size(1120, 670);
			this.PY.TabIndex = 0;
			this.PY.Title = DO.M(32483);
			this.KY.AllowDrop = true;
			this.KY.AtLeastOneLeaf = true;
			this.KY.Dock = DockStyle.Fill;
			this.KY.Location = new Point(0, 0);
			this.KY.Name = DO.M(32504);
			this.KY.ProminentLeaf = null;
			this.KY.ResizeBarColor = SystemColors.Control;
			this.KY.Size = new Size(1120, 670);
			this.KY.TabIndex = 0;
			this.AY.AutoScroll = true;
			this.AY.Controls.Add(this.VY);
			this.AY.ImageIndex = 4;
			this.AY.Location = new Point(0, 0);
			this.AY.Name = DO.M(32537);
			this.AY.Selected = false;
			this.AY.Size = new Size(1120, 670);
			this.AY.TabIndex = 1;
			this.AY.Title = DO.M(32574);
			this.VY.AllowDrop = true;
			this.VY.AtLeastOneLeaf = true;
			this.VY.Dock = DockStyle.Fill;
			this.VY.Location = new Point(0, 0);
			this.VY.Name = DO.M(32601);
			this.VY.ProminentLeaf = null;
			this.VY.ResizeBarColor = SystemColors.Control;
			this.VY.Size = new Size(1120, 670);
			this.VY.TabIndex = 0;
			this.SY.AutoScroll = true;
			this.SY.Controls.Add(this.JY);
			this.SY.ImageIndex = 5;
			this.SY.Location = new Point(0, 0);
			this.SY.Name = DO.M(32646);
			this.SY.Selected = false;
			this.SY.Size = new Size(1120, 670);
			this.SY.TabIndex = 2;
			this.SY.Title = DO.M(32689);
			this.JY.AllowDrop = true;
			this.JY.AtLeastOneLeaf = true;
			this.JY.Dock = DockStyle.Fill;
			this.JY.Location = new Point(0, 0);
			this.JY.Name = DO.M(32722);
			this.JY.ProminentLeaf = null;
			this.JY.ResizeBarColor = SystemColors.Control;
			this.JY.Size = new Size(1120, 670);
			this.JY.TabIndex = 0;
			this.XY.AutoScroll = true;
			this.XY.BackColor = SystemColors.Window;
			this.XY.Controls.Add(this.RY);
			this.XY.Icon = (Icon)componentResourceManager.GetObject(DO.M(32773));
			this.XY.Location = new Point(0, 0);
			this.XY.Name = DO.M(32810);
			this.XY.Selected = false;
			this.XY.Size = new Size(1120, 670);
			this.XY.TabIndex = 3;
			this.XY.Title = DO.M(32837);
			this.RY.Controls.Add(this.ZY);
			this.RY.Controls.Add(this.HY);
			this.RY.Dock = DockStyle.Left;
			this.RY.Location = new Point(0, 0);
			this.RY.Name = DO.M(32852);
			this.RY.Size = new Size(112, 670);
			this.RY.TabIndex = 0;
			this.RY.TabStop = false;
			// RY and ZY are repainted with a gradient by the two paint handlers below, and
			// toggling HY calls HJ.
			this.RY.Paint += new PaintEventHandler(this.OnSidePanelPaint);
			this.ZY.Location = new Point(0, 55);
			this.ZY.Name = DO.M(32881);
			this.ZY.Size = new Size(112, 300);
			this.ZY.TabIndex = 1;
			this.ZY.TabStop = false;
			this.ZY.Paint += new PaintEventHandler(this.OnInnerPanelPaint);
			this.HY.BackColor = Color.Transparent;
			this.HY.Location = new Point(8, 16);
			this.HY.Name = DO.M(32912);
			this.HY.Size = new Size(88, 40);
			this.HY.TabIndex = 0;
			this.HY.Text = DO.M(32933);
			this.HY.UseVisualStyleBackColor = false;
			this.HY.CheckedChanged += new EventHandler(this.HJ);
			this.DY.BackColor = Color.WhiteSmoke;
			this.DY.Location = new Point(0, 0);
			this.DY.Name = DO.M(32964);
			this.DY.Selected = false;
			this.DY.Size = new Size(1120, 670);
			this.DY.TabIndex = 4;
			this.DY.Title = DO.M(32983);
			this.GY.Location = new Point(0, 0);
			this.GY.Name = DO.M(33004);
			this.GY.Selected = false;
			this.GY.Size = new Size(1120, 814);
			this.GY.TabIndex = 5;
			this.GY.Title = DO.M(22836);
			this.OY.AutoScroll = true;
			this.OY.BackColor = SystemColors.Control;
			this.OY.Dock = DockStyle.Fill;
			this.OY.Location = new Point(0, 0);
			this.OY.Name = DO.M(33021);
			this.OY.Selected = false;
			this.OY.Size = new Size(1120, 814);
			this.OY.TabIndex = 6;
			this.OY.Title = DO.M(33044);
			this.TY.Alignment = TabAlignment.Left;
			this.TY.Controls.Add(this.BY);
			this.TY.Dock = DockStyle.Fill;
			this.TY.Font = new Font(DO.M(404), 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.TY.Location = new Point(0, 0);
			this.TY.Multiline = true;
			this.TY.Name = DO.M(33071);
			this.TY.SelectedIndex = 0;
			this.TY.Size = new Size(1120, 114);
			this.TY.TabIndex = 6;
			this.BY.Controls.Add(this.UM);
			this.BY.Location = new Point(25, 4);
			this.BY.Name = DO.M(33094);
			this.BY.Padding = new Padding(3);
			this.BY.Size = new Size(1091, 106);
			this.BY.TabIndex = 0;
			this.BY.Text = DO.M(33111);
			this.BY.UseVisualStyleBackColor = true;
			this.UM.BackColor = SystemColors.Window;
			this.UM.BulletIndent = 3;
			this.UM.Dock = DockStyle.Fill;
			this.UM.Font = new Font(DO.M(404), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.UM.Location = new Point(3, 3);
			this.UM.Name = DO.M(33128);
			this.UM.ReadOnly = true;
			this.UM.Size = new Size(1085, 100);
			this.UM.TabIndex = 0;
			this.UM.Text = "";
			// FY fills the space between the top bars and the status bar: 24 (menu strip) + 66
			// (LY) + 813 (FY) + 22 (status bar) = 925, the client height.
			this.FY.Dock = DockStyle.Fill;
			this.FY.Location = new Point(0, 90);
			this.FY.Name = DO.M(33167);
			this.FY.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.FY.Panel1.Controls.Add(this.MY);
			this.FY.Panel2.Controls.Add(this.TY);
			this.FY.Size = new Size(1120, 813);
			// The splitter sits at 695, the height of MY in the top panel. The bottom panel's TY
			// is 114 high, and 695 + 114 plus the 4-pixel default splitter width gives the 813 of
			// FY.
			this.FY.SplitterDistance = 695;
			this.FY.TabIndex = 100;
			this.LY.SY = Color.RoyalBlue;
			this.LY.JY = 1;
			this.LY.Dock = DockStyle.Top;
			this.LY.Location = new Point(0, 24);
			this.LY.Name = DO.M(33198);
			this.LY.Size = new Size(1120, 66);
			this.LY.TabIndex = 5;
			// WinForms docks controls in reverse order of addition. HE and LY, added last, claim
			// the top first, YY takes the bottom, and FY, added first, fills what is left.
			// Changing this order changes the layout.
			base.AutoScaleBaseSize = new Size(5, 13);
			this.BackColor = Color.White;
			base.ClientSize = new Size(1120, 925);
			base.Controls.Add(this.FY);
			base.Controls.Add(this.YY);
			base.Controls.Add(this.LY);
			base.Controls.Add(this.HE);
			base.Menu = this.CY;
			base.Name = DO.M(33217);
			this.Text = DO.M(33242);
			// OnFormLoad runs only after this initialisation has completed and the form is
			// loading.
			base.Load += new EventHandler(this.OnFormLoad);
			// Resumed with false so there is no layout pass per container; the single
			// PerformLayout at the end lays out the whole tree once.
			this.MY.ResumeLayout(false);
			this.PY.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.KY).EndInit();
			this.AY.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.VY).EndInit();
			this.SY.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.JY).EndInit();
			this.XY.ResumeLayout(false);
			this.RY.ResumeLayout(false);
			this.TY.ResumeLayout(false);
			this.BY.ResumeLayout(false);
			this.FY.Panel1.ResumeLayout(false);
			this.FY.Panel2.ResumeLayout(false);
			this.FY.ResumeLayout(false);
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		/// <summary>
		/// Fills RY's full client size with a horizontal gradient from the docking library's theme
		/// colour on the left to white on the right. OnInnerPanelPaint does the same over ZY's
		/// size.
		/// </summary>
		private void OnSidePanelPaint(object sender, PaintEventArgs e)
		{
			Graphics graphics = e.Graphics;
			Rectangle rectangle = new Rectangle(0, 0, this.RY.Size.Width, this.RY.Size.Height);
			Brush brush = new LinearGradientBrush(rectangle, Crownwood.Magic.Controls.TabControl.ThemeColor, Color.White, LinearGradientMode.Horizontal);
			graphics.FillRectangle(brush, rectangle);
		}

		private void OnInnerPanelPaint(object sender, PaintEventArgs e)
		{
			Graphics graphics = e.Graphics;
			Rectangle rectangle = new Rectangle(0, 0, this.ZY.Size.Width, this.ZY.Size.Height);
			Brush brush = new LinearGradientBrush(rectangle, Crownwood.Magic.Controls.TabControl.ThemeColor, Color.White, LinearGradientMode.Horizontal);
			graphics.FillRectangle(brush, rectangle);
		}

		/// <summary>
		/// Entry point on an STA thread, as Windows Forms and the common dialogs require.
		/// </summary>
		[STAThread]
		private static void Main(string[] args)
		{
			// The PdfSharp font resolver is global and is set before anything else runs, so any
			// PDF work done later uses it.
			PdfSharp.Fonts.GlobalFontSettings.FontResolver = new PdfSharp.Snippets.Font.FailsafeFontResolver();
			a form = null;
			try
			{
				// A fresh NumberFormatInfo starts from invariant defaults. Only the decimal
				// separator, an empty group separator, two decimal digits and the currency symbol
				// are changed, so formatted numbers carry no thousands grouping, e.g. 1234.5
				// formats with "N" as 1234 and .50 joined by the chosen separator.
				NumberFormatInfo numberFormatInfo = new NumberFormatInfo();
				numberFormatInfo.NumberDecimalSeparator = DO.M(14832);
				numberFormatInfo.NumberGroupSeparator = "";
				numberFormatInfo.NumberDecimalDigits = 2;
				numberFormatInfo.CurrencySymbol = DO.M(33271);
				// Takes the user's culture by LCID but replaces its whole number format, so dates
				// and text keep local rules while numbers use the settings above.
				// Application.CurrentCulture applies it to the UI thread.
				CultureInfo cultureInfo = new CultureInfo(CultureInfo.CurrentCulture.LCID);
				cultureInfo.NumberFormat = numberFormatInfo;
				Application.CurrentCulture = cultureInfo;
				Application.EnableVisualStyles();
				Application.DoEvents();
				OBY.S();
				form = new a(args);
				Application.Run(form);
			}
			catch (Exception ex)
			{
				// form is null when the failure came before or during construction, so OX runs
				// only for a form that was created.
				if (form != null)
				{
					form.OX();
				}
				// An exception whose message equals DO.M(33274) ends the program without a dialog.
				// Any other message is shown together with its source and stack trace.
				if (!ex.Message.Equals(DO.M(33274)))
				{
					string message = DO.M(33293) + ex.Message + DO.M(33328) + ex.Source + DO.M(33363) + ex.StackTrace;
					AG aG = new AG(message);
					aG.ShowDialog();
					aG.Dispose();
				}
			}
		}

		/// <summary>
		/// SC runs on a new foreground thread so the form can appear without waiting for it. The
		/// thread is not marked as background, so it can keep the process alive after the form
		/// closes, and code in SC that touches controls must marshal to the UI thread.
		/// </summary>
		private void OnFormLoad(object sender, EventArgs e)
		{
			Thread thread = new Thread(new ThreadStart(SC));
			thread.Start();
		}

		private void CV(object sender, EventArgs e)
		{
			this.ShowReturnSelectionDialog(true);
		}

		private void IV(object sender, EventArgs e)
		{
			this.ShowReturnSelectionDialog(false);
		}

		/// <summary>
		/// Guards run in this order, each ending the method: UE() true shows a message, HX() must
		/// return Yes, GA.BE must be true, and a.S true shows one of two messages. Only then is UV
		/// shown. Of its two lists, a non-empty AV goes to HA with true, otherwise a non-empty SV
		/// goes with false, otherwise HA is not called.
		/// </summary>
		private void ShowReturnSelectionDialog(bool option)
		{
			bool flag = JRM.C == BLM.A;
			if (ZenleRex.TaxEngine.ApplicationStorage.UE())
			{
				DialogResult dialogResult = MessageBox.Show(this, flag ? DO.M(33507) : DO.M(33388), DO.M(9121), MessageBoxButtons.OK);
				return;
			}
			if (this.HX() != DialogResult.Yes)
			{
				return;
			}
			if (!this.GA.BE)
			{
				return;
			}
			if (a.S)
			{
				if (flag)
				{
					DialogResult dialogResult = MessageBox.Show(this, DO.M(33608), DO.M(34070), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
				MessageBox.Show(this, DO.M(34153), DO.M(34977), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			else
			{
				// a.S is always false here because the true case returned above. option is the
				// flag passed by CV (true) or IV (false).
				UV uV = new UV(this.GA, this.L, this.GE, this.DE, a.S, option);
				uV.ShowDialog(this);
				if (uV.AV != null && uV.AV.Count > 0)
				{
					this.HA(uV.AV, true);
				}
				else if (uV.SV != null && uV.SV.Count > 0)
				{
					this.HA(uV.SV, false);
				}
				uV.Dispose();
				return;
			}
		}

		/// <summary>
		/// Shows one of two informational messages, selected by the same JRM.C and BLM.A test used
		/// elsewhere in this class.
		/// </summary>
		private void WV()
		{
			if (JRM.C == BLM.A)
			{
				MessageBox.Show(this, DO.M(35086), DO.M(36062), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			MessageBox.Show(this, DO.M(36109), DO.M(36903), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		/// <summary>
		/// Marks GA busy through IP and brackets the query on tE with GD and ND. flag is true only
		/// between GD and the normal ND, so the finally block calls ND only when QD threw, and IP
		/// is cleared on every path.
		/// </summary>
		private void QV(object sender, EventArgs e)
		{
			StringCollection stringCollection = new StringCollection();
			OO tE = this.GA.TE;
			bool flag = false;
			try
			{
				this.GA.IP = true;
				tE.GD();
				flag = true;
				// The argument is whether L's AG equals DO.M(24891). This cast, like the one
				// below, throws if L is not an HO.
				stringCollection = tE.QD(((HO)this.L).AG.Equals(DO.M(24891)));
				tE.ND();
				flag = false;
				this.GA.IP = false;
				// A non-empty result from tE goes to HA with true. Otherwise the list from HO.DD
				// goes to HA with false whatever its count, so HA also receives an empty list.
				if (stringCollection.Count != 0)
				{
					this.HA(stringCollection, true);
				}
				else
				{
					stringCollection = ((HO)this.L).DD();
					if (stringCollection.Count != 0)
					{
						this.HA(stringCollection, false);
					}
					else
					{
						this.HA(stringCollection, false);
					}
				}
			}
			finally
			{
				if (flag)
				{
					tE.ND();
				}
				if (this.GA.IP)
				{
					this.GA.IP = false;
				}
			}
		}

		/// <summary>
		/// Guards run in this order: HX() must return Yes, GA.BE must be true, a.K true shows WV's
		/// message, JRM.CE false shows WG, and UE() true shows a message. Only then is the dialog
		/// from SO.FE used.
		/// </summary>
		private void RV(object sender, EventArgs e)
		{
			bool bM = JRM.C == BLM.A;
			try
			{
				if (this.HX() != DialogResult.Yes)
				{
					return;
				}
			}
			catch (Exception)
			{
				// An exception from HX is reported through JM and execution continues to the
				// remaining guards, unlike a non-Yes answer, which returns.
				JM(this, DO.M(36960), DO.M(37162), RBY.D);
			}
			if (!this.GA.BE)
			{
				return;
			}
			if (a.K)
			{
				this.WV();
				return;
			}
			if (!JRM.CE)
			{
				WG wG = new WG();
				wG.ShowDialog(this);
				wG.Dispose();
				return;
			}
			if (ZenleRex.TaxEngine.ApplicationStorage.UE())
			{
				MessageBox.Show(this, bM ? DO.M(33507) : DO.M(33388), DO.M(37362), MessageBoxButtons.OK);
				return;
			}
			try
			{
				// Nothing happens unless SO.FE is a GG whose A() returns true. A non-empty C goes
				// to HA with true, otherwise a non-empty N goes with false, and CJ runs after the
				// dialog either way. Any exception in this block is caught and ignored, and then
				// CJ and Dispose are skipped.
				GG gG = SO.FE as GG;
				if (gG != null)
				{
					if (gG.A())
					{
						gG.ShowDialog(this);
						if (gG.C != null && gG.C.Count > 0)
						{
							this.HA(gG.C, true);
						}
						else if (gG.N != null && gG.N.Count > 0)
						{
							this.HA(gG.N, false);
						}
						this.CJ();
						gG.Dispose();
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Returns true when the strings are equal or form one of six fixed pairs. The dictionary
		/// maps twelve strings to indexes 0 to 11, and entry i pairs with entry i+6 (or i-6), so
		/// the test is symmetric. For example, the string at index 2 matches only the string at
		/// index 8, and the reverse also holds. A first string outside the table gives false.
		/// </summary>
		private bool DV(string first, string second)
		{
			if (first.Equals(second))
			{
				return true;
			}
			string text;
			if ((text = first) != null)
			{
				// The collection initializer adds the keys one by one, so it would throw
				// ArgumentException if two of the twelve strings were equal.
				Dictionary<string, int> lookup = new Dictionary<string, int>(12)
				{
					{ DO.M(25596), 0 },
					{ DO.M(25688), 1 },
					{ DO.M(25776), 2 },
					{ DO.M(25842), 3 },
					{ DO.M(25900), 4 },
					{ DO.M(26033), 5 },
					{ DO.M(25563), 6 },
					{ DO.M(25637), 7 },
					{ DO.M(25735), 8 },
					{ DO.M(25819), 9 },
					{ DO.M(25873), 10 },
					{ DO.M(25990), 11 }
				};
				int value;
				if (lookup.TryGetValue(text, out value))
				{
					switch (value)
					{
						case 0:
							return second.Equals(DO.M(25563));
						case 1:
							return second.Equals(DO.M(25637));
						case 2:
							return second.Equals(DO.M(25735));
						case 3:
							return second.Equals(DO.M(25819));
						case 4:
							return second.Equals(DO.M(25873));
						case 5:
							return second.Equals(DO.M(25990));
						case 6:
							return second.Equals(DO.M(25596));
						case 7:
							return second.Equals(DO.M(25688));
						case 8:
							return second.Equals(DO.M(25776));
						case 9:
							return second.Equals(DO.M(25842));
						case 10:
							return second.Equals(DO.M(25900));
						case 11:
							return second.Equals(DO.M(26033));
					}
				}
			}
			return false;
		}
	}
}
