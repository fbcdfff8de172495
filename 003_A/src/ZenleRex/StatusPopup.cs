/*
 * A form shows a view at the size of an 8.5 by 11 inch page. On Load it builds an ORS from JRM.IY,
 * the page size in screen pixels and a path ending in the ViewName value. It then sizes and places
 * the window to fit the screen, adds a KL viewer's tab page above the bottom bar and gives that
 * page focus.
 */
using A;
using System;

using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace ZenleRex
{
    public class StatusPopup : System.Windows.Forms.Form
    {

        // -----------------------
        // Member Variables
        // -----------------------

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Must be set through ViewName before the form is shown, because OnLoadForm joins it into
        /// the ORS path.
        /// </summary>
        private string _viewName;
        private FR bottomBar;

        // -----------------------
        // Constructor
        // -----------------------

        public StatusPopup()
        {
            InitializeComponent();
            bottomBar.O = true;
        }

        // -----------------------
        // Properties
        // -----------------------

        public string ViewName
        {
            set
            {
                _viewName = value;
            } // End of set
        } // End of Property ViewName


        // ---------------------------------------------------
        // Event: OnLoad
        // ---------------------------------------------------

        private void OnLoadForm(object sender, EventArgs e)
        {
            Rectangle screen_rect = new Rectangle();
            screen_rect = Screen.FromControl(this).WorkingArea;

            // Initialize the print engine, gotta figure out the DPI and resolution and paper size

            Graphics g = CreateGraphics();

            // Page size in pixels at the screen DPI; at 96 DPI this gives 816 by 1056.
            int width_px = (int)(8.5 * g.DpiX);
            int height_px = (int)(11F * g.DpiY);

            ORS pe = new ORS(JRM.IY, -1, width_px, height_px, 0, ZenleRex.TaxEngine.ApplicationStorage.InstallDir + DO.M(41686) + _viewName, true);

            // Size the window accordingly

            int WindowWidth = width_px + 20;
            // The height keeps pe.ZE's aspect ratio and is computed from the unclamped width, so
            // clamping the width below does not shrink it. For example, a width of 836 with a 3:4
            // ZE gives 1114.
            int WindowHeight = (int)((float)WindowWidth * ((float)pe.ZE.Height / (float)pe.ZE.Width));

            if (WindowWidth > screen_rect.Width)
            {
                WindowWidth = screen_rect.Width;
            }

            if (WindowHeight > screen_rect.Height)
            {
                // A window taller than the working area is cut to that height minus 30 and moved
                // to the working area's top-left corner.
                WindowHeight = screen_rect.Height - 30;
                Location = new Point(screen_rect.X, screen_rect.Y);
            }

            Size = new Size(WindowWidth, WindowHeight);

            // Create the main tabbed view

            KL viewer = new KL(DO.M(616441), pe);
            Crownwood.Magic.Controls.TabPage dsv = viewer.C as Crownwood.Magic.Controls.TabPage;

            // Covers the client area above the bottom bar, with the bar's width and the bar's top
            // edge as height. The anchors then keep it in step when the form is resized.
            dsv.Size = new Size(bottomBar.Size.Width, bottomBar.Location.Y);
            dsv.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            Controls.Add(dsv);

            dsv.Select();

            // Sent after Select, so the tab page holds focus when the keystrokes arrive.
            SendKeys.Send(DO.M(419691));
        } // End of OnLoad

        // -------------------------------
        // Method: Dispose
        // -------------------------------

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
        } // End of Dispose

        // ------------------------------------------------------------------
        // Windows Generated Code
        // ------------------------------------------------------------------

        private void InitializeComponent()
        {
            this.bottomBar = new FR();
            this.SuspendLayout();
            // 
            // bottomBar
            // 
            this.bottomBar.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.bottomBar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.bottomBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomBar.Location = new System.Drawing.Point(0, 317);
            this.bottomBar.Name = DO.M(3058);
            this.bottomBar.Size = new System.Drawing.Size(534, 46);
            this.bottomBar.TabIndex = 0;
            // 
            // StatusPopup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(534, 363);
            this.Controls.Add(this.bottomBar);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = DO.M(616468);
            this.Text = DO.M(616468);
            this.Load += new System.EventHandler(this.OnLoadForm);
            this.ResumeLayout(false);

        } // End of InitializeComponent

    } // End of Class StatusPopup

} // End of Namespace
