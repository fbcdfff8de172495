/*
 * Manages a single IX view hosted on a parent control, replacing it with a new view built from a
 * chosen TS schema table, plus a reload button that sits above the view for some schemas. Each
 * public display method saves the shared static origin and optionally moves it to (0,0). It then
 * calls ShowSchema and restores the origin, so the override affects only that one call. ShowSchema
 * skips the rebuild when the current view already reports the requested schema's key. Otherwise it
 * clears old IX controls, positions the button and the view, and hands the schema and the data
 * from JRM.IY to the new view.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace A
{
    /// <summary>
    /// The parent passed to the constructor holds the reload button and each view this class adds;
    /// m_view refers to the view most recently added, or null before the first display and after L.
    /// </summary>
    public class JX
    {
        /// <summary>
        /// Key of the displayed view as reported by its JE, which ShowSchema compares with cell [0,
        /// 3] of a schema; an empty string when no view is shown.
        /// </summary>
        public string V
        {
            get
            {
                if (this.m_view == null)
                {
                    return "";
                }
                return m_view.JE;
            }
        }

        /// <summary>
        /// Read on each use rather than cached, so ShowSchema passes whatever JRM.IY holds at the
        /// moment of display.
        /// </summary>
        HRM CurrentData
        {
            get { return JRM.IY; }
        }


        /// <summary>
        /// Static, so shared by every JX instance; the display methods may replace it with (0,0)
        /// for the length of one call and then put the previous value back.
        /// </summary>
        private static Point s_location = new Point(120, 10);

        private static Point s_size = new Point(200, 400);

        public static string[,] QE
        {
            get
            {
                return TS.SE;
            }
        }

        private IX m_view;

        private Crownwood.Magic.Controls.GlassButton m_reloadButton;

        private Control m_parent;

        /// <summary>
        /// The button is built hidden and added to M straight away, so later layout code only moves
        /// it and toggles Visible.
        /// </summary>
        public JX(HRM U, Control M)
        {
            this.m_parent = M;
            this.m_reloadButton = new Crownwood.Magic.Controls.GlassButton();
            this.m_reloadButton.BackColor = System.Drawing.Color.Gray;
            this.m_reloadButton.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_reloadButton.ForeColor = System.Drawing.Color.Black;
            this.m_reloadButton.GlowColor = System.Drawing.Color.Red;
            this.m_reloadButton.Name = "m_reloadButton";
            this.m_reloadButton.Size = new System.Drawing.Size(350, 24);
            this.m_reloadButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_reloadButton.Text = "Reload Tax Data";
            this.m_reloadButton.Tag = 0;
            this.m_reloadButton.Click += new EventHandler(this.ReloadButton_Click);
            this.m_reloadButton.Visible = false;

            this.m_parent.Controls.Add(this.m_reloadButton);
        }

        private void ShowSchema(string[,] schema)
        {
            this.ShowSchema(schema, false);
        }

        private void ShowSchema(string[,] schema, bool showReload)
        {
            // Early return when the requested schema is already showing, which keeps the existing
            // view as it is; for this check the schema needs at least one row and four columns.
            if (this.m_view != null)
            {
                if (this.m_view.JE.Equals(schema[0, 3]))
                {
                    return;
                }
            }

            Point _p = JX.s_location;

            // Layout is suspended so that removing the old views, moving the button and adding the
            // new view lead to one layout pass at ResumeLayout.
            this.m_parent.SuspendLayout();
            // IX controls found on the parent are removed and disposed, not only the one held in
            // m_view.
            foreach (object _i in this.m_parent.Controls)
            {
                IX _ux = _i as IX;
                if (_ux != null)
                {
                    this.m_parent.Controls.Remove(_ux);
                    _ux.Dispose();
                }
            }

            // The button can appear only when the current data's TY is true; otherwise it is
            // hidden even for the schemas that ask for it.
            if (this.CurrentData.TY)
            {
                this.m_reloadButton.Visible = showReload;
                // With the button shown, it takes the origin and the view moves 30 pixels lower:
                // with the default origin (120,10) the button lands at (120,10) and the view at
                // (120,40), and with the (0,0) override at (0,0) and (0,30).
                if (showReload)
                {
                    this.m_reloadButton.Location = new System.Drawing.Point(JX.s_location.X, JX.s_location.Y);
                    _p = new System.Drawing.Point(JX.s_location.X, JX.s_location.Y + 30);
                }
            }
            else
            {
                this.m_reloadButton.Visible = false;
            }

            this.m_view = new IX();
            // The view receives the data, the schema, its top-left point, the parent's height, and
            // a flag that is true only when JRM.C equals BLM.YO.
            this.m_view.VE(this.CurrentData, schema, _p, this.m_parent.Size.Height, JRM.C == BLM.YO);
            this.m_parent.Controls.Add(this.m_view);
            this.m_parent.ResumeLayout();
        }

        /// <summary>
        /// Hands the reload to the current view's IE.
        /// </summary>
        private void ReloadButton_Click(object sender, EventArgs e)
        {
            this.m_view.IE();
        }

        /// <summary>
        /// Write-only; the value is forwarded to the view's BE and dropped when no view exists.
        /// </summary>
        public bool Q
        {
            set
            {
                if (this.m_view != null)
                {
                    this.m_view.BE(value);
                }
            }
        }

        /// <summary>
        /// Detaches the view from the parent and hides the button; because m_view becomes null, the
        /// next display call rebuilds even for the same schema.
        /// </summary>
        public void L()
        {
            if (this.m_view != null) this.m_parent.Controls.Remove(this.m_view);
            this.m_view = null;
            this.m_reloadButton.Visible = false;
        }

        /// <summary>
        /// Each display method below follows this pattern: U true keeps the shared origin, U false
        /// draws at (0,0), and the origin saved in _p is restored afterwards, also when ShowSchema
        /// returns early.
        /// </summary>
        public void R(bool U)
        {
            Point _p = JX.s_location;
            if (!U)
            {
                JX.s_location = new System.Drawing.Point(0, 0);
            }
            this.ShowSchema(TS.U);
            JX.s_location = _p;
        }

        public void D(bool U)
        {
            Point _p = JX.s_location;
            if (!U)
            {
                JX.s_location = new System.Drawing.Point(0, 0);
            }
            this.ShowSchema(TS.A);
            JX.s_location = _p;
        }

        public void O(bool U)
        {
            Point _p = JX.s_location;
            if (!U)
            {
                JX.s_location = new System.Drawing.Point(0, 0);
            }
            this.ShowSchema(TS.S);
            JX.s_location = _p;
        }

        public void Z(bool U)
        {
            Point _p = JX.s_location;
            if (!U)
            {
                JX.s_location = new System.Drawing.Point(0, 0);
            }
            this.ShowSchema(TS.K);
            JX.s_location = _p;
        }

        public void B(bool U)
        {
            Point _p = JX.s_location;
            if (!U)
            {
                JX.s_location = new System.Drawing.Point(0, 0);
            }
            this.ShowSchema(TS.V);
            JX.s_location = _p;
        }

        public void UE(bool U)
        {
            Point _p = JX.s_location;
            if (!U)
            {
                JX.s_location = new System.Drawing.Point(0, 0);
            }
            this.ShowSchema(TS.C);
            JX.s_location = _p;
        }

        public void EE(bool U)
        {
            Point _p = JX.s_location;
            if (!U)
            {
                JX.s_location = new System.Drawing.Point(0, 0);
            }
            this.ShowSchema(TS.N);
            JX.s_location = _p;
        }

        public void YE(bool U)
        {
            Point _p = JX.s_location;
            if (!U)
            {
                JX.s_location = new System.Drawing.Point(0, 0);
            }
            this.ShowSchema(TS.W);
            JX.s_location = _p;
        }

        public void ME(bool U)
        {
            Point _p = JX.s_location;
            if (!U)
            {
                JX.s_location = new System.Drawing.Point(0, 0);
            }
            this.ShowSchema(TS.Q);
            JX.s_location = _p;
        }

        /// <summary>
        /// One of the two display methods that ask for the reload button; it still shows only when
        /// CurrentData.TY is true.
        /// </summary>
        public void AE(bool U)
        {
            Point _p = JX.s_location;
            if (!U)
            {
                JX.s_location = new System.Drawing.Point(0, 0);
            }
            this.ShowSchema(TS.R, true);
            JX.s_location = _p;
        }

        public void SE(bool U)
        {
            Point _p = JX.s_location;
            if (!U)
            {
                JX.s_location = new System.Drawing.Point(0, 0);
            }
            this.ShowSchema(TS.O);
            JX.s_location = _p;
        }

        public void XE(bool U)
        {
            Point _p = JX.s_location;
            if (!U)
            {
                JX.s_location = new System.Drawing.Point(0, 0);
            }
            this.ShowSchema(TS.D);
            JX.s_location = _p;
        }

        public void KE(bool U)
        {
            Point _p = JX.s_location;
            if (!U)
            {
                JX.s_location = new System.Drawing.Point(0, 0);
            }
            this.ShowSchema(TS.EE);
            JX.s_location = _p;
        }

        public void VE(bool U)
        {
            Point _p = JX.s_location;
            if (!U)
            {
                JX.s_location = new System.Drawing.Point(0, 0);
            }
            this.ShowSchema(TS.YE);
            JX.s_location = _p;
        }

        public void JE(bool U)
        {
            Point _p = JX.s_location;
            if (!U)
            {
                JX.s_location = new System.Drawing.Point(0, 0);
            }
            this.ShowSchema(TS.Z);
            JX.s_location = _p;
        }

        /// <summary>
        /// The other display method that asks for the reload button, with the same TY condition.
        /// </summary>
        public void CE(bool U)
        {
            Point _p = JX.s_location;
            if (!U)
            {
                JX.s_location = new System.Drawing.Point(0, 0);
            }
            this.ShowSchema(TS.B,true);
            JX.s_location = _p;
        }

        public void IE(bool U)
        {
            Point _p = JX.s_location;
            if (!U)
            {
                JX.s_location = new System.Drawing.Point(0, 0);
            }
            this.ShowSchema(TS.M);
            JX.s_location = _p;
        }

        public void NE(bool U)
        {
            Point _p = JX.s_location;
            if (!U)
            {
                JX.s_location = new System.Drawing.Point(0, 0);
            }
            this.ShowSchema(TS.UE);
            JX.s_location = _p;
        }

        /// <summary>
        /// M selects the schema by code; an empty string shows TS.L, and a code with no case leaves
        /// the current view and button untouched, while the origin is still restored.
        /// </summary>
        public void WE(bool U, string M)
        {
            Point _p = JX.s_location;
            if (!U)
            {
                JX.s_location = new System.Drawing.Point(0, 0);
            }
            switch (M)
            {
                case "T737":
                    this.ShowSchema(TS.AE);
                    break;
                case "T1049":
                    this.ShowSchema(TS.XE);
                    break;
                case "T1158":
                    this.ShowSchema(TS.WE);
                    break;
                case "T1043":
                    this.ShowSchema(TS.QE);
                    break;
                case "T1044":
                    this.ShowSchema(TS.VE);
                    break;
                case "T1175":
                    this.ShowSchema(TS.JE);
                    break;
                case "T1055":
                    this.ShowSchema(TS.CE);
                    break;
                case "T1146":
                    this.ShowSchema(TS.IE);
                    break;
                case "T2202":
                    this.ShowSchema(TS.RE);
                    break;
                case "B1":
                    this.ShowSchema(TS.DE);
                    break;
                case "B6":
                    this.ShowSchema(TS.GE);
                    break;
                case "B717":
                    this.ShowSchema(TS.HE);
                    break;
                case "T776":
                    this.ShowSchema(TS.ZE);
                    break;
                case "T777":
                    this.ShowSchema(TS.KE);
                    break;
                case "T4163":
                    this.ShowSchema(TS.NE);
                    break;
                case "T4170":
                    this.ShowSchema(TS.TE);
                    break;
                case "T1136":
                    this.ShowSchema(TS.ME);
                    break;
                case "":
                    this.ShowSchema(TS.L);
                    break;
            }
            JX.s_location = _p;
        }
    }

}
