/*
 * Builds a grid-style data-entry control from a string table. Row 0 holds the title variants, the
 * page label prefix, the form key and other settings, and each later row describes one field. The
 * constructor sizes the panels to the row count and adds the captions. It then fills one tab page
 * per data page through SetValues and builds the right-hand totals column through AddTotals, all
 * while the loading flag makes the change handlers ignore events. Field edits go back to HRM
 * through HP, and numeric and dialog edits then refresh that row's cell in the totals panel. The
 * previous and next buttons step through the tabs and move a marker image between them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data;
using System.ComponentModel;
using System.Resources;

namespace A
{
    public class ZS:UserControl
	{
		/// <summary>
		/// Static, so it is shared by every instance. The constructor and CE set it, and the GS and
		/// CX dialogs receive it, so they follow the caption variant last chosen.
		/// </summary>
		public static bool		U;
		private HRM				dataManager		=null;
		/// <summary>
		/// Row 0 columns read here: 0 and 1 are the title variants, 2 is the page label prefix, 3
		/// is the form key passed to HRM, and 6 is passed to FS. Each later row gives its caption
		/// variants (0 and 1), serial text (2), field key (3), control type (4), extra key (5) and
		/// a "CheckRequired" marker (6).
		/// </summary>
		private string[,]			table;
		/// <summary>
		/// True only while the constructor runs, so handlers skip the change events raised while
		/// the controls are being filled.
		/// </summary>
		private bool				loading		=false;
		private int				pageCount		=0;
		/// <summary>
		/// Set for a "MESSAGE" table. It makes the navigation handlers do nothing.
		/// </summary>
		private bool				isMessage		=false;
		private ZRS				framePanel;
		private System.Windows.Forms.TabPage	firstPage;
		private System.Windows.Forms.TabPage	secondPage;
		private System.Windows.Forms.Panel		titlePanel;
		private System.Windows.Forms.Panel		captionPanel;
		private System.Windows.Forms.TabControl pageTabs;
		private System.Windows.Forms.Panel		totalPanel;
		private System.Windows.Forms.Panel		serialPanel;
		private System.Windows.Forms.Panel		captionHeaderPanel;
		private System.Windows.Forms.Panel		serialHeaderPanel;
		private System.Windows.Forms.Label		serialHeaderLabel;
		private System.Windows.Forms.Label		captionHeaderLabel;
		private System.Windows.Forms.Panel		totalHeaderPanel;
		private System.Windows.Forms.Label		totalHeaderLabel;
		private System.Windows.Forms.Label		titleLabel;
		private System.Windows.Forms.Button		previousButton;
		private System.Windows.Forms.Button		nextButton;
        private ImageList	images;
        private IContainer components;

		public ZS(HRM taxData,string[,] table,Point Location,int FrameHeight,bool type)
		{
			this.dataManager	=taxData;
			this.table	=table;
			ZS.U	=type;

			InitializeComponent();

			this.Location	=Location;

			// Each table row, row 0 included, takes 30 pixels. For example, 5 rows give h1 = 150
			// and a caption panel 152 pixels high.
			int h1=table.GetLength(0)*30;

			captionPanel.Size	=new System.Drawing.Size(captionPanel.Size.Width,h1+2);
			this.serialPanel.Size=new System.Drawing.Size(this.serialPanel.Size.Width,h1+2);
			this.pageTabs.Size=new System.Drawing.Size(pageTabs.Size.Width,h1+4);
			this.totalPanel.Size	=new System.Drawing.Size(this.totalPanel.Size.Width+2,h1+2);

			// When the frame has room, the control fits its content plus 50 and widens by 20.
			// Otherwise it is limited to FrameHeight - 10 and the auto-scrolling frame panel
			// scrolls. For example, a 152-pixel caption panel in a 300-pixel frame (300 > 212)
			// gives a height of 202.
			if(FrameHeight >(this.captionPanel.Size.Height+60))
			{
				this.Size		=new Size(this.Size.Width+20,this.captionPanel.Size.Height+50);
			}
			else
			{
				this.Size		=new Size(this.Size.Width,FrameHeight-10);
			}

			this.loading	=true;
			this.isMessage	=false;
			CreateCaptions(type);

			// A stored page count of zero becomes 2. The two designer tab pages always exist, so
			// the loop below only adds pages from index 2 upward.
			this.pageCount	=this.dataManager.OA("Table Value",table[0, 3]);
			if(this.pageCount ==0) this.pageCount=2;
			this.firstPage.Text     =table[0, 2] + " #" + "1";
			SetValues(firstPage,0);

			// A message table shows a single unnumbered page with navigation disabled. The second
			// tab is left blank and gets no fields.
			if(table[0, 3].Equals("MESSAGE"))
			{
				this.firstPage.Text =table[0, 2];
				this.pageCount		=1;
				this.isMessage		=true;
				this.previousButton.Enabled =false;
				this.nextButton.Enabled =false;
				this.secondPage.Text		="";
			}
			else
			{
				this.secondPage.Text     =table[0, 2] + " #" + "2";
				SetValues(secondPage,1);
			}

			for(int i=2; i < this.pageCount; i++)
			{
				this.AddPage(i);
			}
			// Runs after every page exists, so Label totals can sum over the final pageCount.
			AddTotals();

			// The designer code resumed layout without performing it. The real layout pass happens
			// here, once all the dynamic controls are in place.
			InitializeLayout();

			this.loading	=false;
		}
		/// <summary>
		/// Adds the tab for the zero-based page i, labelled with i + 1. For example, i = 2 gives
		/// "prefix #3". It then fills the tab with that page's fields.
		/// </summary>
		private void AddPage(int i)
		{
			TabPage page=new TabPage();
			page.BorderStyle =System.Windows.Forms.BorderStyle.FixedSingle;
			page.Font        =new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,((byte)(0)));
			page.ForeColor   =System.Drawing.Color.Blue;
			page.Location    =new System.Drawing.Point(4, 27);
			page.Name        ="FP"+i;
			page.RightToLeft =RightToLeft.No;
			page.Size        =new System.Drawing.Size(140, 295);
			page.TabIndex    =0;
			page.Text        =this.table[0, 2]+" "+"#"+(i+1)+"";

			this.pageTabs.Controls.Add(page);

			SetValues(page,i);
		}
        /// <summary>
        /// Switches the title between column 1 (true) and column 0 (false), passes the same choice
        /// to every AX caption, and stores it in U for later dialogs.
        /// </summary>
        public void CE(bool ALong)
        {
            if (ALong)
                this.titleLabel.Text = this.table[0, 1];
            else
                this.titleLabel.Text = this.table[0, 0];

            foreach (Control item in this.captionPanel.Controls)
            {
                AX label = item as AX;

                if (label != null)
                    label.V(ALong);
            }

            ZS.U = ALong;
        }
		/// <summary>
		/// For each field row, adds a caption AX to captionPanel and a serial AX to serialPanel at
		/// the same y position. The y starts at 29, just under the 30-pixel header panels, and
		/// steps by 30, so row 1 sits at 29 and row 2 at 59.
		/// </summary>
		private void CreateCaptions(bool type)
		{
			if(type)
			{
				this.titleLabel.Text    =this.table[0, 1];
			}
			else
			{
				this.titleLabel.Text    =this.table[0, 0];
			}

			int k =this.table.GetLength(0);
			int x=29;
			for(int i=1; i < k; i++)
			{
				AX label=new AX(this.table[i, 0], this.table[i, 1], ContentAlignment.MiddleLeft, false);
				label.V(type);
				label.Location		=new Point(0, x);

				this.captionPanel.Controls.Add(label);

				label=new AX(this.table[i, 2], this.table[i, 2],ContentAlignment.MiddleCenter,true);
				label.Size			=new Size(this.serialPanel.Size.Width,label.Size.Height);
				label.Location		=new Point(0, x);

				this.serialPanel.Controls.Add(label);	

				x +=30;
			}
		}
		/// <summary>
		/// Adds one control per field row to the page, picking its kind from column 4. Each control
		/// carries the page and row, so the handlers can map an edit back to table[row, 3] on that
		/// page. A null or unknown type adds nothing, but yPos still advances and keeps the rows
		/// aligned with the captions.
		/// </summary>
		private void SetValues(TabPage Frame, int pageno)
		{
            int rowCount = this.table.GetLength(0);

            double value;

            int h1 = rowCount;
            int yPos = 0;
            int tabIndex = 2;
            bool isHeaderIndexSet = false;
            string formObjectName = this.table[0, 3];

            // For these two form keys only, a stored value starting with "1" turns off the
            // required-field checks for every control on this page.
            if (formObjectName.Equals("Form_8936") || formObjectName.Equals("Form_7_1040"))
            {
                isHeaderIndexSet = this.dataManager.GA(this.table[0, 3], DO.M(141468), pageno).StartsWith("1");
            }
            for (int index = 1; index < h1; ++index, yPos += 30)
			{
                string type = this.table[index, 4];
                if (type != null)
                {
                    FS fs;
                    bool selected;
                    switch (type)
                    {
                        case "Decimal":
                        case "Numeric":
                            value = this.dataManager.WA(this.table[0, 3], this.table[index, 3], pageno);
                            // "Decimal" and "Numeric" share this path. Only "Numeric" also sets R
                            // on the FS below.
                            bool isCheckRequired = this.table[index, 6].Equals("CheckRequired") && !isHeaderIndexSet;
                            fs = new FS(pageno, index, value, isCheckRequired, this.table[0, 6]);
                            if (this.table[index, 4].Equals("Numeric"))
                            {
                                fs.R = true;
                            }

                            fs.Location = new Point(0, yPos);
                            fs.TabIndex = tabIndex++;
                            Frame.Controls.Add(fs);
                            fs.K += new FS.BS(this.OnNumericValueChanged);
                            continue;
                        case "List":
                            selected = this.dataManager.GA(this.table[0, 3], this.table[index, 3], pageno).Equals("1");
                            MX mx = new MX(pageno, index, selected);
                            mx.Location = new Point(0, yPos);
                            mx.TabIndex = tabIndex++;
                            Frame.Controls.Add(mx);
                            mx.V += new MX.YX(this.OnListValueChanged);
                            continue;
                        case "SQ":
                            int selectedIndex = this.dataManager.OA(this.table[0, 3], this.table[index, 3], pageno);
                            bool isSelectionRequired = this.table[index, 6].Equals("CheckRequired") && !isHeaderIndexSet;

                            XX xx = new XX(pageno, index, selectedIndex, isSelectionRequired);
                            xx.Location = new Point(0, yPos);
                            xx.TabIndex = tabIndex++;
                            Control.ControlCollection controls = Frame.Controls;
                            controls.Add(xx);
                            xx.S += new XX.SX(this.OnSelectionChanged);
                            continue;
                        case "CBox":
                            string stringValue = this.dataManager.GA(this.table[0, 3], this.table[index, 3], pageno);
                            bool isBoxRequired = this.table[index, 6].Equals("CheckRequired") && !isHeaderIndexSet;
                            string formName = this.table[index, 5];
                            VX vx = new VX(pageno, index, stringValue, formName, isBoxRequired);
                            vx.Location = new Point(0, yPos);
                            vx.TabIndex = tabIndex++;
                            Control.ControlCollection controls2 = Frame.Controls;
                            controls2.Add(vx);
                            vx.K += new VX.KX(this.OnCheckBoxValueChanged);
                            continue;
                        case "Label":
                            // The shown value is the key-collection total for this page and row,
                            // and editing goes through OnTextValueChanged.
                            EX ex1 = new EX(pageno, index, this.GetKeyCollectionTotal(pageno, index));
                            ex1.Location = new Point(0, yPos);
                            ex1.TabIndex = tabIndex++;
                            Control.ControlCollection controls3 = Frame.Controls;
                            controls3.Add(ex1);
                            ex1.V += new EX.UX(this.OnTextValueChanged);
                            continue;
                        case "RBox":
                            string str5 = this.dataManager.GA(this.table[0, 3], this.table[index, 3], pageno);
                            // For the Mr_Ms field of Form_5, a non-empty stored value is passed
                            // through HRM.XM before it is shown.
                            if (str5.Length != 0 && this.table[0, 3].Equals("Form_5") && this.table[index, 3].Equals("Mr_Ms"))
                            {
                                string str6 = this.dataManager.XM(str5);
                                str5 = str6;
                            }
                            EX ex3 = new EX(pageno, index, str5);
                            ex3.Location = new Point(0, yPos);
                            ex3.TabIndex = tabIndex++;
                            Control.ControlCollection controls4 = Frame.Controls;
                            controls4.Add(ex3);
                            ex3.V += new EX.UX(this.OnTextValueChanged);
                            continue;
                        default:
                            continue;
                    }
                }
			}
		}
		/// <summary>
		/// Every write-back handler keys the store by form key, the row's field key and the page.
		/// </summary>
		private void OnCheckBoxValueChanged(object sender, int page, int row, string value)
		{
			if(this.loading) return;

			this.dataManager.HP(this.table[0, 3], this.table[row, 3], page, value);
		}
		/// <summary>
		/// True when Q lies strictly within ±0.0001 of T.
		/// </summary>
		protected bool IsNearlyEqual(double Q, double T)
		{
			return (Q > (T-0.0001) && Q < (T+0.0001));
		}
		/// <summary>
		/// Sums column R over the rows HRM.XP returns, weighting each value by Percentage / 100. A
		/// null or near-zero percentage counts as 1. For example, 200 at 50% plus 100 with a null
		/// percentage gives 100 + 100 = 200. It returns 0 for a null table, and the empty catch
		/// skips any row whose cast fails.
		/// </summary>
		private double SumPercentageColumn(string E, string R)
		{
			double		Q	=0d;
			double		T	=1;
			DataTable	AA	=this.dataManager.XP(E);

			if(AA == null)
			{
				return 0;
			}

            foreach (DataRow rr in AA.Rows)
            {
                try
                {
                    // Reset for each row, so one row's percentage never carries over to the next.
                    T = 1;
                    if (!rr.IsNull("Percentage"))
                        T = (double)rr["Percentage"] / 100;

                    if (this.IsNearlyEqual(T, 0))
                        T = 1;

                    if (!rr.IsNull(R))
                        Q += (double)rr[R] * T;
                }
                catch (Exception)
                {
                }
            }
			return Q;
		}
		/// <summary>
		/// After storing the value, a change to the Percentage field alters every weighted Decimal
		/// sum, so the whole totals column is rebuilt. Any other field recomputes only its own
		/// total.
		/// </summary>
		private void OnNumericValueChanged(object sender, int page, int row, double value)
		{
			if(this.loading) return;

            this.dataManager.HP(this.table[0, 3], this.table[row, 3], page, value);

            if (this.table[row, 3].Equals("Percentage"))
            {
                this.AddTotals();
            }
            else
            {
                double r = 0;

                if (this.table[0, 3].Equals("Form_4E")||this.table[0, 3].Equals("Form_13"))
                {
                    r = this.SumPercentageColumn(this.table[0, 3], this.table[row, 3]);
                }
                else
                {
                    r = this.dataManager.YS(this.table[0, 3], this.table[row, 3]);
                }

                // Indexing by row works because the header panel is child 0 and AddTotals adds
                // exactly one control per field row, in order.
                FS c1 = this.totalPanel.Controls[row] as FS;

                if (c1 != null)
                    c1.B = r;
            }
		}
		private void OnListValueChanged(object sender, int page, int row, bool selected)
		{
			if(this.loading) return;

			// Only "1" reads back as selected in SetValues, so "2" stores the unselected state.
			string t	=selected?"1":"2";

			this.dataManager.HP(this.table[0, 3], this.table[row, 3], page, t);
		}
		private void OnSelectionChanged(object sender, int page, int row, int selectedIndex)
		{
			if(this.loading) return;

            this.dataManager.HP(this.table[0, 3], this.table[row, 3], page, selectedIndex);
		}
		/// <summary>
		/// Removes and disposes every child except the header at index 0, then adds one control per
		/// field row. Rows that are neither Decimal nor Label get a PX placeholder, which keeps the
		/// child index equal to the table row. Decimal rows show a weighted sum for Form_4E and
		/// Form_13 and the HRM.YS total otherwise. Label rows sum their key-collection totals over
		/// all pages.
		/// </summary>
		private void AddTotals()
		{
			while (this.totalPanel.Controls.Count > 1)
			{
				Control old = this.totalPanel.Controls[1];
				this.totalPanel.Controls.RemoveAt(1);
				old.Dispose();
			}

			int rowCount = this.table.GetLength(0);
			int yPos = 29;
			for (int index = 1; index < rowCount; index++, yPos += 30)
			{
				if (!this.table[index, 4].Equals("Decimal") && !this.table[index, 4].Equals("Label"))
				{
					this.totalPanel.Controls.Add(new PX(new Point(0, yPos)));
					continue;
				}

				double total = 0d;

				if (this.table[index, 4].Equals("Decimal"))
				{
					if (this.table[0, 3].Equals("Form_4E") || this.table[0, 3].Equals("Form_13"))
					{
						total = this.SumPercentageColumn(this.table[0, 3], this.table[index, 3]);
					}
					else
					{
						total = this.dataManager.YS(this.table[0, 3], this.table[index, 3]);
					}
				}
				else if (this.table[index, 4].Equals("Label"))
				{
					for (int page = 0; page < this.pageCount; page++)
					{
						total += this.GetKeyCollectionTotal(page, index);
					}
				}

				// No change handler is attached, so edits made in a totals cell never reach HRM.
				FS fs = new FS(0, index, total, true, "");
				fs.Location = new Point(0, yPos);
				this.totalPanel.Controls.Add(fs);
			}
		}

        /// <summary>
        /// The components container owns the image list, so disposing it also releases the images.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {                
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
		/// <summary>
		/// Designer-style construction: each container suspends layout and resumes it with false.
		/// Button images come from the resource image list, where indices 0 and 1 are the previous
		/// and next arrows and index 2 marks the selected tab.
		/// </summary>
		private void InitializeComponent()
		{
			ResourceManager resources		=new ResourceManager(typeof(ZS));
            components						=new System.ComponentModel.Container();
			this.framePanel							=new ZRS();
			this.nextButton							=new System.Windows.Forms.Button();
			this.images							=new System.Windows.Forms.ImageList(this.components);
			this.previousButton							=new System.Windows.Forms.Button();
			this.serialPanel							=new System.Windows.Forms.Panel();
			this.serialHeaderPanel							=new System.Windows.Forms.Panel();
			this.serialHeaderLabel							=new System.Windows.Forms.Label();
			this.captionPanel							=new System.Windows.Forms.Panel();
			this.captionHeaderPanel							=new System.Windows.Forms.Panel();
			this.captionHeaderLabel							=new System.Windows.Forms.Label();
			this.totalPanel							=new System.Windows.Forms.Panel();
			this.totalHeaderPanel							=new System.Windows.Forms.Panel();
			this.totalHeaderLabel							=new System.Windows.Forms.Label();
			this.titlePanel							=new System.Windows.Forms.Panel();
			this.titleLabel							=new System.Windows.Forms.Label();
			this.pageTabs							=new System.Windows.Forms.TabControl();
			this.firstPage							=new System.Windows.Forms.TabPage();
			this.secondPage							=new System.Windows.Forms.TabPage();

            this.framePanel.SuspendLayout();
			this.serialPanel.SuspendLayout();
			this.serialHeaderPanel.SuspendLayout();
			this.captionPanel.SuspendLayout();
			this.captionHeaderPanel.SuspendLayout();
			this.totalPanel.SuspendLayout();
			this.totalHeaderPanel.SuspendLayout();
			this.titlePanel.SuspendLayout();
			this.pageTabs.SuspendLayout();
			this.SuspendLayout();


            this.framePanel.AutoScroll = true;
			this.framePanel.BackColor                =System.Drawing.SystemColors.ControlLight;
			this.framePanel.VE                 =true;
			this.framePanel.JE				=System.Drawing.Color.Black;
			this.framePanel.KE			=0;
			this.framePanel.QE					=false;
			this.framePanel.DE				=System.Drawing.Color.FromArgb(255,225,155);
			this.framePanel.GE					=System.Drawing.Color.FromArgb(255,165,78);
			this.framePanel.IE				=System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.framePanel.RE					=24;
			this.framePanel.WE						=" ";
			this.framePanel.CE			=System.Drawing.StringAlignment.Near;
			this.framePanel.HE				=System.Drawing.Color.FromArgb(0,0,0);

			this.framePanel.Controls.Add(this.nextButton);
			this.framePanel.Controls.Add(this.previousButton);
			this.framePanel.Controls.Add(this.serialPanel);
			this.framePanel.Controls.Add(this.captionPanel);
			this.framePanel.Controls.Add(this.totalPanel);
			this.framePanel.Controls.Add(this.titlePanel);
			this.framePanel.Controls.Add(this.pageTabs);
			this.framePanel.Dock                     =System.Windows.Forms.DockStyle.Fill;
			this.framePanel.SE             =System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.framePanel.AE			=System.Drawing.Color.White;
			this.framePanel.ME				=System.Drawing.Color.White;
			this.framePanel.TE				=false;
			this.framePanel.Location                 =new System.Drawing.Point(0, 0);
			this.framePanel.Name                     ="ZRS";
			this.framePanel.ZE			=(System.Drawing.Icon)null;
			this.framePanel.Size                     =new System.Drawing.Size(630, 376);
			this.framePanel.XE					=HRS.EX;
			this.framePanel.TabIndex                 =0;
			this.framePanel.NE			=true;

			this.nextButton.FlatStyle               =System.Windows.Forms.FlatStyle.Flat;
			this.nextButton.ForeColor               =System.Drawing.Color.Transparent;
			this.nextButton.ImageIndex				=1;
			this.nextButton.ImageList               =this.images;
			this.nextButton.Location                =new System.Drawing.Point(463, 32);
			this.nextButton.Name                    ="XE";
			this.nextButton.Size                    =new System.Drawing.Size(20, 25);
			this.nextButton.TabIndex                =7;

			this.nextButton.Click                   +=new System.EventHandler(this.OnNextClick);
			this.images.ImageSize               =new System.Drawing.Size(16, 16);
            this.images.ImageStream             =((System.Windows.Forms.ImageListStreamer)(resources.GetObject("KE.ImageStream")));
			this.images.TransparentColor        =System.Drawing.Color.Transparent;

			this.previousButton.FlatStyle               =System.Windows.Forms.FlatStyle.Flat;
			this.previousButton.ForeColor               =System.Drawing.Color.Transparent;
			this.previousButton.ImageIndex				=0;
			this.previousButton.ImageList               =this.images;
			this.previousButton.Location                =new System.Drawing.Point(443, 32);
			this.previousButton.Name                    ="JE";
			this.previousButton.Size                    =new System.Drawing.Size(20, 25);
			this.previousButton.TabIndex                =6;
			this.previousButton.Click                   +=new System.EventHandler(this.OnPreviousClick);
			this.serialPanel.BorderStyle              =System.Windows.Forms.BorderStyle.FixedSingle;
			this.serialPanel.Controls.Add(this.serialHeaderPanel);
			this.serialPanel.Location                 =new System.Drawing.Point(300, 30);
			this.serialPanel.Name                     ="DD";
			this.serialPanel.Size                     =new System.Drawing.Size(45, 326);
			this.serialPanel.TabIndex                 =4;
			this.serialHeaderPanel.BackColor                =System.Drawing.SystemColors.Control;
			this.serialHeaderPanel.BorderStyle              =System.Windows.Forms.BorderStyle.FixedSingle;
			this.serialHeaderPanel.Controls.Add(this.serialHeaderLabel);
			this.serialHeaderPanel.Location                 =new System.Drawing.Point(-1, -1);
			this.serialHeaderPanel.Name                     ="zq";
			this.serialHeaderPanel.Size                     =new System.Drawing.Size(46, 30);
			this.serialHeaderPanel.TabIndex                 =4;
			this.serialHeaderLabel.Font                    =new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.serialHeaderLabel.Location                =new System.Drawing.Point(7, 4);
			this.serialHeaderLabel.Name                    ="UE";
			this.serialHeaderLabel.TabIndex                =0;
			this.serialHeaderLabel.Text                    ="Sr No";
			this.captionPanel.BorderStyle              =System.Windows.Forms.BorderStyle.FixedSingle;
			this.captionPanel.Controls.Add(this.captionHeaderPanel);
			this.captionPanel.Location                 =new System.Drawing.Point(0, 30);
			this.captionPanel.Name                     ="AD";
			this.captionPanel.Size                     =new System.Drawing.Size(301, 325);
			this.captionPanel.TabIndex                 =3;
			this.captionHeaderPanel.BackColor                =System.Drawing.SystemColors.Control;
			this.captionHeaderPanel.BorderStyle              =System.Windows.Forms.BorderStyle.FixedSingle;
			this.captionHeaderPanel.Controls.Add(this.captionHeaderLabel);
			this.captionHeaderPanel.Location                 =new System.Drawing.Point(0, -1);
			this.captionHeaderPanel.Name                     ="F";
			this.captionHeaderPanel.Size                     =new System.Drawing.Size(300, 30);
			this.captionHeaderPanel.TabIndex                 =3;
			this.captionHeaderLabel.Font                    =new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.captionHeaderLabel.Location                =new System.Drawing.Point(7, 4);
			this.captionHeaderLabel.Name                    ="EE";
			this.captionHeaderLabel.TabIndex                =0;
			this.captionHeaderLabel.Text                    ="Label";
			this.totalPanel.BorderStyle              =System.Windows.Forms.BorderStyle.FixedSingle;
			this.totalPanel.Controls.Add(this.totalHeaderPanel);
			this.totalPanel.Location                 =new System.Drawing.Point(483, 30);
			this.totalPanel.Name                     ="tD";
			this.totalPanel.Size                     =new System.Drawing.Size(140, 323);
			this.totalPanel.TabIndex                 =2;
			this.totalHeaderPanel.BackColor               =System.Drawing.SystemColors.Control;
			this.totalHeaderPanel.BorderStyle             =System.Windows.Forms.BorderStyle.FixedSingle;
			this.totalHeaderPanel.Controls.Add(this.totalHeaderLabel);
			this.totalHeaderPanel.Location                =new System.Drawing.Point(-1, -1);
			this.totalHeaderPanel.Name                    ="SE";
			this.totalHeaderPanel.Size                    =new System.Drawing.Size(141, 30);
			this.totalHeaderPanel.TabIndex                =5;
			this.totalHeaderLabel.Font                    =new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.totalHeaderLabel.Location                =new System.Drawing.Point(7, 4);
			this.totalHeaderLabel.Name                    ="ME";
			this.totalHeaderLabel.TabIndex                =0;
			this.totalHeaderLabel.Text                    ="Data";
			this.titlePanel.BackColor                =System.Drawing.Color.Lavender;
			this.titlePanel.BorderStyle              =System.Windows.Forms.BorderStyle.FixedSingle;
			this.titlePanel.Controls.Add(this.titleLabel);
			this.titlePanel.Location                 =new System.Drawing.Point(0, 0);
			this.titlePanel.Name                     ="TD";
			this.titlePanel.Size                     =new System.Drawing.Size(624, 31);
			this.titlePanel.TabIndex                 =1;
			this.titleLabel.Font                    =new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.titleLabel.ForeColor               =System.Drawing.Color.Purple;
			this.titleLabel.Location                =new System.Drawing.Point(6, 4);
			this.titleLabel.Name                    ="QE";
			this.titleLabel.Size                    =new System.Drawing.Size(620, 17);
			this.titleLabel.TabIndex                =0;
			this.titleLabel.Text                    ="label1";
			this.pageTabs.Appearance               =System.Windows.Forms.TabAppearance.FlatButtons;
			this.pageTabs.Controls.Add(this.firstPage);
			this.pageTabs.Controls.Add(this.secondPage);
			this.pageTabs.Font                     =new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.pageTabs.ImageList                =this.images;
			this.pageTabs.Location                 =new System.Drawing.Point(340, 32);
			this.pageTabs.Name                     ="PE";
			this.pageTabs.Padding                  =new System.Drawing.Point(0, 0);
			this.pageTabs.RightToLeft              =System.Windows.Forms.RightToLeft.No;
			this.pageTabs.SelectedIndex            =0;
			this.pageTabs.Size                     =new System.Drawing.Size(148, 326);
			this.pageTabs.TabIndex                 =0;
			this.firstPage.BorderStyle              =System.Windows.Forms.BorderStyle.FixedSingle;
			this.firstPage.Font                     =new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.firstPage.ForeColor                =System.Drawing.Color.Blue;
			this.firstPage.ImageIndex				=2;
			this.firstPage.Location                 =new System.Drawing.Point(4, 27);
			this.firstPage.Name                     ="A";
			this.firstPage.RightToLeft              =System.Windows.Forms.RightToLeft.No;
			this.firstPage.Size                     =new System.Drawing.Size(140, 295);
			this.firstPage.TabIndex                 =0;
			this.firstPage.Text                     ="FP";
			this.secondPage.BorderStyle              =System.Windows.Forms.BorderStyle.FixedSingle;
			this.secondPage.Location                 =new System.Drawing.Point(4, 27);
			this.secondPage.Name                     ="D";
			this.secondPage.Size                     =new System.Drawing.Size(140, 295);
			this.secondPage.TabIndex                 =1;
			this.secondPage.Text                     ="FP2";

			this.Controls.Add(this.framePanel);
			this.Name                       ="Form104";
			this.Size                       =new System.Drawing.Size(630, 376);
			this.framePanel.ResumeLayout(false);
			this.serialPanel.ResumeLayout(false);
			this.serialHeaderPanel.ResumeLayout(false);
			this.captionPanel.ResumeLayout(false);
			this.captionHeaderPanel.ResumeLayout(false);
			this.totalPanel.ResumeLayout(false);
			this.totalHeaderPanel.ResumeLayout(false);
			this.titlePanel.ResumeLayout(false);
			this.pageTabs.ResumeLayout(false);
			this.ResumeLayout(false);

		}	
		#region "Scrollbar Events"
		/// <summary>
		/// Must run after all the dynamic controls are added, because it is the first call that
		/// actually performs layout.
		/// </summary>
		private void InitializeLayout()
		{
			this.framePanel.ResumeLayout(true);
			this.serialPanel.ResumeLayout(true);
			this.serialHeaderPanel.ResumeLayout(true);
			this.captionPanel.ResumeLayout(true);
			this.captionHeaderPanel.ResumeLayout(true);
			this.totalPanel.ResumeLayout(true);
			this.totalHeaderPanel.ResumeLayout(true);
			this.titlePanel.ResumeLayout(true);
			this.pageTabs.ResumeLayout(true);
			this.ResumeLayout(true);
		}
		/// <summary>
		/// Selects the previous tab and moves the marker image to it. Landing on tab 0 disables the
		/// button, and any backward step re-enables Next. For example, from tab 2 it goes to Q = 1
		/// and Previous stays enabled; from tab 1 it goes to Q = 0 and Previous is disabled.
		/// </summary>
		private void OnPreviousClick(object sender, EventArgs e)
		{
			if(this.isMessage) return;

			int Q	=this.pageTabs.SelectedIndex-1;

			if(Q < 0) return;

			if((Q-1)<0)
			{
				this.previousButton.Enabled =false;
			}
			if(!this.nextButton.Enabled)
			{
				this.nextButton.Enabled =true;
			}
			
			this.pageTabs.TabPages[Q+1].ImageIndex =-1;
			this.pageTabs.TabPages[Q].ImageIndex =2;
			
			this.pageTabs.SelectedIndex=Q;
		}
		/// <summary>
		/// Next is never disabled here. At the last tab the bounds check simply returns.
		/// </summary>
		private void OnNextClick(object sender, EventArgs e)
		{
			if(this.isMessage) return;

			int Q	=this.pageTabs.SelectedIndex+1;

			if(Q >= this.pageTabs.TabPages.Count) return;

			if(!this.previousButton.Enabled)
			{
				this.previousButton.Enabled =true;
			}

			this.pageTabs.TabPages[Q-1].ImageIndex =-1;
			this.pageTabs.TabPages[Q].ImageIndex =2;

			this.pageTabs.SelectedIndex=Q;
		}
		#endregion

		#region Multi Value Controls
		/// <summary>
		/// Opens the modal GS dialog for the page and passes its R result to the EX that raised the
		/// edit.
		/// </summary>
		private void ShowMultiValueDialog(object E, int OE)
		{
            GS gs=new GS(this.dataManager, OE, ZS.U);
            gs.ShowDialog(this);

            EX ex =E as EX;

            if(ex !=null)
                ex.Z(gs.R);
        }
        /// <summary>
        /// Column 5 of the row picks the action. "KeyCollections80GGA" opens a CX dialog over
        /// JX.QE, and the key from DO.M(142677) opens the multi-value dialog. After CX closes,
        /// whatever its result, the EX shows its SE value and the row's totals cell is recomputed
        /// over every page.
        /// </summary>
        private void OnTextValueChanged(object E, int OE, int SE)
        {
            string[,] keyCollectionTable = null;
            string key = this.table[SE, 5];

            if (key != null)
            {
                if (key == "KeyCollections80GGA")
                {
                    keyCollectionTable = JX.QE;
                }
                else if (key == DO.M(142677))
                {
                    this.ShowMultiValueDialog(E, OE);
                }
            }

            if (keyCollectionTable != null)
            {
                CX keyCollectionTransfer = new CX(this.dataManager, OE, ZS.U, keyCollectionTable);

                DialogResult dialogResult = keyCollectionTransfer.ShowDialog(this);
                EX ex = E as EX;

                if (ex != null)
                {
                    ex.O(keyCollectionTransfer.SE);

                    double total = 0d;

                    for (int a = 0; a < this.pageCount; a++)
                    {
                        total += this.GetKeyCollectionTotal(a, SE);
                    }

                    FS fs = this.totalPanel.Controls[SE] as FS;

                    if (fs != null)
                    {
                        fs.B = total;
                    }
                }
            }
        }
        /// <summary>
        /// Only "KeyCollections80GGA" rows produce a value. For those it builds a CX for the page
        /// without showing it and returns its SE, and every other row gives 0. SetValues, AddTotals
        /// and OnTextValueChanged all use it, so the three stay consistent.
        /// </summary>
        private double GetKeyCollectionTotal(int OE, int SE)
		{
            string[,] collectionTable = null;

            switch (this.table[SE, 5])
            {
                case "KeyCollections80GGA":
                    collectionTable = JX.QE;
                    break;
            }

            if (collectionTable != null)
            {
                CX keyCollectionTransfer = new CX(this.dataManager, OE, ZS.U, collectionTable);

                return keyCollectionTransfer.SE;
            }
            return 0d;
        }
        #endregion 
    }
}
