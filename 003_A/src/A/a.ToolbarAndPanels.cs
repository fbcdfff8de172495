/*
 * Builds parts of the main form's interface: a drop-down menu, a docked navigation pane, a row of
 * image buttons across LY, columns of small buttons in ZY, and a set of tab pages in KY, with a
 * helper that paints vertical gradients. Each builder creates controls, wires their Click or event
 * handlers to methods of this form, and adds them to a container, so the visible order follows the
 * order of the calls. Toolbar buttons are also kept by slot in the R array, and two of them in the
 * fields ME and AE. The tab methods share state: AX clears the tabs of KY, VY and JY and nulls GE
 * and DE through XX and KX. VX dereferences both GE and DE, so they must be non-null whenever it
 * runs.
 */
namespace A
{
    public partial class a : System.Windows.Forms.Form, CA, IA
    {
        /// <summary>
        /// Builds a menu item whose drop-down holds four commands in three groups split by
        /// separators, and returns it without attaching it, so the caller decides where it appears.
        /// Each item gets an a.b Tag built from two strings, and the handler passed to each
        /// constructor runs on click.
        /// </summary>
        protected System.Windows.Forms.ToolStripMenuItem GS()
        {
            System.Windows.Forms.ToolStripMenuItem rootItem = new System.Windows.Forms.ToolStripMenuItem(DO.M(22570));
            // Only this item carries an image, taken from slot 8 of RE.Q.Images, so that list must
            // hold at least nine entries.
            System.Windows.Forms.ToolStripMenuItem lastItem = new System.Windows.Forms.ToolStripMenuItem(DO.M(22581) + HRM.A + DO.M(22616), RE.Q.Images[8], new System.EventHandler(EV));
            // YV is also the Click handler of the R[10] toolbar button built in BS, so this entry
            // and that button run the same code.
            System.Windows.Forms.ToolStripMenuItem firstItem = new System.Windows.Forms.ToolStripMenuItem(DO.M(22623) + HRM.A + DO.M(22646), null, new System.EventHandler(YV));
            System.Windows.Forms.ToolStripMenuItem spareItem1 = new System.Windows.Forms.ToolStripMenuItem(DO.M(22663), null, new System.EventHandler(MV));
            System.Windows.Forms.ToolStripMenuItem spareItem2 = new System.Windows.Forms.ToolStripMenuItem(DO.M(22690), null, new System.EventHandler(PV));
            System.Windows.Forms.ToolStripMenuItem secondItem = new System.Windows.Forms.ToolStripMenuItem(DO.M(22711), null, new System.EventHandler(BK));
            secondItem.Tag = new a.b(DO.M(22711), DO.M(22756));
            System.Windows.Forms.ToolStripMenuItem thirdItem = new System.Windows.Forms.ToolStripMenuItem(DO.M(22799), null, new System.EventHandler(UV));
            rootItem.Tag = new a.b(DO.M(22836), DO.M(22845));
            // For most items the first Tag string repeats the item's caption; rootItem and
            // fourthItem use strings that differ from their captions.
            lastItem.Tag = new a.b(DO.M(22581) + HRM.A + DO.M(22616), DO.M(22854) + HRM.A + DO.M(22616));
            firstItem.Tag = new a.b(DO.M(22623) + HRM.A + DO.M(22646), DO.M(22901) + HRM.A + DO.M(22616));
            thirdItem.Tag = new a.b(DO.M(22799), DO.M(22940));
            spareItem1.Tag = new a.b(DO.M(22663), DO.M(22993));
            spareItem2.Tag = new a.b(DO.M(22690), DO.M(23020));
            System.Windows.Forms.ToolStripMenuItem fourthItem = new System.Windows.Forms.ToolStripMenuItem(DO.M(23055), null, new System.EventHandler(FK));
            fourthItem.Tag = new a.b(DO.M(23102), DO.M(23147));
            // Order from top to bottom: firstItem, separator, secondItem, thirdItem, separator,
            // fourthItem, separator, lastItem. The variable names follow this position, not the
            // order in which the items were created.
            rootItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            firstItem,
            new System.Windows.Forms.ToolStripSeparator(),
            secondItem,
            thirdItem,
            new System.Windows.Forms.ToolStripSeparator(),
            fourthItem,
            new System.Windows.Forms.ToolStripSeparator(),
            lastItem});
            return rootItem;
        }

        /// <summary>
        /// Creates the left-docked navigation pane on the first call; later calls only re-show what
        /// the docking manager already holds.
        /// </summary>
        protected void OS()
        {
            // A non-null VE means the pane already exists; ShowAllContents brings back any hidden
            // docked content instead of building a second manager and pane.
            if (VE != null)
            {
                VE.ShowAllContents();
                return;
            }

            // NE is built from GA, and its select and search events are routed to MJ and IJ before
            // it is docked.
            NE = new ZenleRex.NavigationPane(GA);
            NE.OnFormSelect += new ZenleRex.NavigationPane.FormSelectHandler(MJ);
            NE.OnFormSearch += new ZenleRex.NavigationPane.FormSearchHandler(IJ);
            // The docking manager is attached to this form with the IDE visual style, and its
            // inner and outer controls are assigned before any content is added.
            VE = new Crownwood.Magic.Docking.DockingManager(this, Crownwood.Magic.Common.VisualStyle.IDE);
            VE.InnerControl = FY;
            VE.OuterControl = LY;
            // Captions use a 12.5-point bold font, drawn white when active and black when
            // inactive.
            VE.CaptionFont = new System.Drawing.Font(DO.M(2207), 12.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            VE.ActiveTextColor = System.Drawing.Color.White;
            VE.InactiveTextColor = System.Drawing.Color.Black;
            // Contents.Add wraps NE under a caption string; both the floating and the auto-hide
            // size are 250 by 400, with the floating location at (150, 150).
            Crownwood.Magic.Docking.Content content = VE.Contents.Add(NE, DO.M(23198));
            content.DisplaySize = new System.Drawing.Size(250, 400);
            content.DisplayLocation = new System.Drawing.Point(150, 150);
            content.AutoHideSize = new System.Drawing.Size(250, 400);
            // With no close button and redocking turned off below, the pane cannot be closed and
            // stays docked on the left.
            content.CloseButton = false;
            Crownwood.Magic.Docking.WindowContent windowContent = VE.AddContentWithState(content, Crownwood.Magic.Docking.State.DockLeft);
            windowContent.RedockAllowed = false;
            // AN.EE is set only on the call that creates the pane.
            AN.EE = NE;
        }

        /// <summary>
        /// Paired with ZS: HS gives a Button the standard raised look and ZS sets it back to flat.
        /// A sender that is not a Button is ignored, so either handler can be attached to other
        /// controls without error.
        /// </summary>
        private void HS(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Button button = sender as System.Windows.Forms.Button;
            if (button == null)
            {
                return;
            }

            button.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
        }

        private void ZS(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Button button = sender as System.Windows.Forms.Button;
            if (button == null)
            {
                return;
            }

            button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        }

        /// <summary>
        /// Fills bounds with a vertical gradient by drawing one horizontal line per pixel row,
        /// startColor on the top row and endColor on the bottom row, with alpha, red, green and
        /// blue interpolated separately.
        /// </summary>
        private void TS(System.Drawing.Graphics graphics, System.Drawing.Rectangle bounds, System.Drawing.Color startColor, System.Drawing.Color endColor)
        {
            // One Pen is created and only its colour changes from row to row.
            System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Color.Empty);
            int red, green, blue, alpha;
            int span = System.Math.Max(bounds.Height - 1, 1);
            // A Height of zero or less draws nothing. The divisor is Height - 1, but never less
            // than 1, so a Height of 1 draws a single row.
            for (int row = 0; row < bounds.Height; row = row + 1)
            {
                // The weight is (Height - 1 - row) / span, falling from 1 on the top row to 0 on
                // the bottom row. Example with Height 4, span 3, start red 200, end red 100: row 0
                // gives 100 + 300/3 = 200, row 1 gives 100 + 200/3 = 166, row 2 gives 133, row 3
                // gives 100. Integer division truncates toward zero, so in-between values lean
                // toward endColor, and each channel stays between its two endpoints, inside the
                // 0..255 range that FromArgb requires.
                alpha = endColor.A + ((bounds.Height - 1 - row) * (startColor.A - endColor.A) / span);
                red = endColor.R + ((bounds.Height - 1 - row) * (startColor.R - endColor.R) / span);
                green = endColor.G + ((bounds.Height - 1 - row) * (startColor.G - endColor.G) / span);
                blue = endColor.B + ((bounds.Height - 1 - row) * (startColor.B - endColor.B) / span);
                pen.Color = System.Drawing.Color.FromArgb(alpha, red, green, blue);
                // Each line runs from Left to Right - 1 inclusive, which covers exactly the
                // rectangle's pixel width.
                graphics.DrawLine(pen, bounds.Left, bounds.Top + row, bounds.Right - 1, bounds.Top + row);
            }
        }

        /// <summary>
        /// Lays out the toolbar as one row of GL image buttons inside LY, left to right from x = 0,
        /// each as tall as LY and normally 72 wide. Every button takes its image from an embedded
        /// resource, gets the same colours and alignment, is wired to its own Click handler, and is
        /// stored in R or a field. With reducedToolbar set, only the R[0] and R[1] buttons and the
        /// final two (ME and R[10]) are built.
        /// </summary>
        protected void BS(bool reducedToolbar)
        {
            // x is the running left edge: each button is placed at x, then x advances by that
            // button's width, so the buttons touch with no gap.
            int x = 0;
            int buttonWidth = 72;
            int buttonHeight = 60;
            int step = 72;
            int y = 0;
            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
            System.IO.Stream stream;
            string assemblyName = assembly.GetName().Name;
            // This replaces the 60 assigned above, so every button takes LY's height at the time
            // of the call; LY should already have its final height when BS runs.
            buttonHeight = LY.Height;
            GL button0 = new GL();
            button0.Location = new System.Drawing.Point(buttonWidth, buttonHeight);
            // The resource name is the assembly's simple name plus a suffix.
            // GetManifestResourceStream returns null when no embedded resource has that name, so
            // each suffix must match a resource in this assembly. The streams stay open, as
            // Image.FromStream needs for as long as the bitmap is in use.
            stream = assembly.GetManifestResourceStream(assemblyName + DO.M(23223));
            button0.Image = (System.Drawing.Bitmap)System.Drawing.Image.FromStream(stream);
            button0.Location = new System.Drawing.Point(x, y);
            x += step;
            button0.Name = DO.M(23240);
            button0.Size = new System.Drawing.Size(buttonWidth, buttonHeight);
            button0.TabIndex = 3;
            button0.Text = DO.M(23255);
            button0.IY = DO.M(23262);
            button0.VY = System.Drawing.Color.Transparent;
            button0.HY = System.Drawing.Color.Transparent;
            button0.CY = 1;
            button0.XY = System.Drawing.Color.RoyalBlue;
            button0.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            button0.TY = System.Drawing.Color.Red;
            button0.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            button0.EY = true;
            button0.Click += new System.EventHandler(RX);
            LY.Controls.Add(button0);
            // R is indexed by a fixed slot for each button, not by position. Slots 0, 1 and 10 are
            // filled in both layouts; slots 2 to 9 and 11 are filled only in the full one.
            R[0] = button0;
            GL button1 = new GL();
            button1.Location = new System.Drawing.Point(buttonWidth, buttonHeight);
            stream = assembly.GetManifestResourceStream(assemblyName + DO.M(23301));
            button1.Image = (System.Drawing.Bitmap)System.Drawing.Image.FromStream(stream);
            button1.Location = new System.Drawing.Point(x, y);
            x += step;
            button1.Name = DO.M(23320);
            button1.Size = new System.Drawing.Size(buttonWidth, buttonHeight);
            button1.TabIndex = 4;
            button1.Text = DO.M(23335);
            button1.IY = DO.M(23344);
            button1.VY = System.Drawing.Color.Transparent;
            button1.HY = System.Drawing.Color.Transparent;
            button1.CY = 1;
            button1.XY = System.Drawing.Color.RoyalBlue;
            button1.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            button1.TY = System.Drawing.Color.Red;
            button1.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            button1.EY = true;
            button1.Click += new System.EventHandler(BX);
            LY.Controls.Add(button1);
            R[1] = button1;
            // Slot 2 is cleared before the branch, so in the reduced layout R[2] is null. Slots 3
            // to 9 and 11 are not touched in that layout and keep whatever they held before.
            R[2] = null;
            // Left edges in the full layout: slots 2, 3 and 4 at 144, 216 and 288; slot 8 at 360
            // (78 wide); slot 9 at 438 (96 wide); slot 11 at 534; slots 5, 6 and 7 at 606, 678 and
            // 750. The R order therefore differs from the left-to-right order.
            if (!reducedToolbar)
            {
                GL button2 = new GL();
                button2.Location = new System.Drawing.Point(buttonWidth, buttonHeight);
                stream = assembly.GetManifestResourceStream(assemblyName + DO.M(23391));
                button2.Image = (System.Drawing.Bitmap)System.Drawing.Image.FromStream(stream);
                button2.Location = new System.Drawing.Point(x, y);
                x += step;
                button2.Name = DO.M(23410);
                button2.Size = new System.Drawing.Size(buttonWidth, buttonHeight);
                button2.TabIndex = 5;
                button2.Text = DO.M(23425);
                button2.IY = DO.M(23434);
                button2.VY = System.Drawing.Color.Transparent;
                button2.HY = System.Drawing.Color.Transparent;
                button2.CY = 1;
                button2.XY = System.Drawing.Color.RoyalBlue;
                button2.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                button2.TY = System.Drawing.Color.Red;
                button2.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                button2.EY = true;
                button2.Click += new System.EventHandler(CK);
                LY.Controls.Add(button2);
                R[2] = button2;
                GL button3 = new GL();
                button3.Location = new System.Drawing.Point(buttonWidth, buttonHeight);
                stream = assembly.GetManifestResourceStream(assemblyName + DO.M(23467));
                button3.Image = (System.Drawing.Bitmap)System.Drawing.Image.FromStream(stream);
                button3.Location = new System.Drawing.Point(x, y);
                x += step;
                button3.Name = DO.M(23410);
                button3.Size = new System.Drawing.Size(buttonWidth, buttonHeight);
                button3.TabIndex = 6;
                button3.Text = DO.M(9121);
                button3.IY = DO.M(23492);
                button3.VY = System.Drawing.Color.Transparent;
                button3.HY = System.Drawing.Color.Transparent;
                button3.CY = 1;
                button3.XY = System.Drawing.Color.RoyalBlue;
                button3.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                button3.TY = System.Drawing.Color.Red;
                button3.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                button3.EY = true;
                button3.Click += new System.EventHandler(IV);
                LY.Controls.Add(button3);
                R[3] = button3;
                GL button4 = new GL();
                button4.Location = new System.Drawing.Point(buttonWidth, buttonHeight);
                stream = assembly.GetManifestResourceStream(assemblyName + DO.M(23527));
                button4.Image = (System.Drawing.Bitmap)System.Drawing.Image.FromStream(stream);
                button4.Location = new System.Drawing.Point(x, y);
                x += step;
                button4.Name = DO.M(23550);
                button4.Size = new System.Drawing.Size(buttonWidth, buttonHeight);
                button4.TabIndex = 7;
                button4.Text = DO.M(23550);
                button4.IY = DO.M(23563);
                button4.VY = System.Drawing.Color.Transparent;
                button4.HY = System.Drawing.Color.Transparent;
                button4.CY = 1;
                button4.XY = System.Drawing.Color.RoyalBlue;
                button4.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                button4.TY = System.Drawing.Color.Red;
                button4.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                button4.EY = true;
                button4.Click += new System.EventHandler(GV);
                LY.Controls.Add(button4);
                R[4] = button4;
                GL button8 = new GL();
                button8.Location = new System.Drawing.Point(buttonWidth, buttonHeight);
                stream = assembly.GetManifestResourceStream(assemblyName + DO.M(23622));
                button8.Image = (System.Drawing.Bitmap)System.Drawing.Image.FromStream(stream);
                button8.Location = new System.Drawing.Point(x, y);
                // This button is 6 pixels wider, and x advances by the same 78, so the next button
                // still touches it.
                x += step + 6;
                button8.Name = DO.M(23653);
                button8.Size = new System.Drawing.Size(buttonWidth + 6, buttonHeight);
                button8.TabIndex = 8;
                button8.Text = DO.M(23653);
                button8.IY = DO.M(23674);
                button8.VY = System.Drawing.Color.Transparent;
                button8.HY = System.Drawing.Color.Transparent;
                button8.CY = 1;
                button8.XY = System.Drawing.Color.RoyalBlue;
                button8.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                button8.TY = System.Drawing.Color.Red;
                button8.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                button8.EY = true;
                button8.Click += new System.EventHandler(QJ);
                LY.Controls.Add(button8);
                R[8] = button8;
                GL button9 = new GL();
                button9.Location = new System.Drawing.Point(buttonWidth, buttonHeight);
                stream = assembly.GetManifestResourceStream(assemblyName + DO.M(23747));
                button9.Image = (System.Drawing.Bitmap)System.Drawing.Image.FromStream(stream);
                button9.Location = new System.Drawing.Point(x, y);
                // This button is 24 pixels wider (96 in all) and uses a 7.5-point font; x advances
                // by 96 to match.
                x += step + 24;
                button9.Name = DO.M(23766);
                button9.Size = new System.Drawing.Size(buttonWidth + 24, buttonHeight);
                button9.Font = new System.Drawing.Font(DO.M(2207), 7.5F, System.Drawing.FontStyle.Regular);
                button9.TabIndex = 9;
                button9.Text = DO.M(23775);
                button9.IY = DO.M(23800);
                button9.VY = System.Drawing.Color.Transparent;
                button9.HY = System.Drawing.Color.Transparent;
                button9.CY = 1;
                button9.XY = System.Drawing.Color.RoyalBlue;
                button9.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                button9.TY = System.Drawing.Color.Red;
                button9.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                button9.EY = true;
                button9.Click += new System.EventHandler(RJ);
                LY.Controls.Add(button9);
                R[9] = button9;
                GL button11 = new GL();
                button11.Location = new System.Drawing.Point(buttonWidth, buttonHeight);
                stream = assembly.GetManifestResourceStream(assemblyName + DO.M(23883));
                button11.Image = (System.Drawing.Bitmap)System.Drawing.Image.FromStream(stream);
                button11.Location = new System.Drawing.Point(x, y);
                x += step;
                button11.Name = DO.M(23912);
                button11.Size = new System.Drawing.Size(buttonWidth, buttonHeight);
                button11.TabIndex = 9;
                button11.Text = DO.M(23912);
                button11.IY = DO.M(23931);
                button11.VY = System.Drawing.Color.Transparent;
                button11.HY = System.Drawing.Color.Transparent;
                button11.CY = 1;
                button11.XY = System.Drawing.Color.RoyalBlue;
                button11.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                button11.TY = System.Drawing.Color.Red;
                button11.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                button11.EY = true;
                button11.Click += new System.EventHandler(GJ);
                LY.Controls.Add(button11);
                R[11] = button11;
                GL button5 = new GL();
                button5.Location = new System.Drawing.Point(buttonWidth, buttonHeight);
                stream = assembly.GetManifestResourceStream(assemblyName + DO.M(24000));
                button5.Image = (System.Drawing.Bitmap)System.Drawing.Image.FromStream(stream);
                button5.Location = new System.Drawing.Point(x, y);
                x += step;
                button5.Name = DO.M(23410);
                button5.Size = new System.Drawing.Size(buttonWidth, buttonHeight);
                button5.TabIndex = 10;
                button5.Text = DO.M(24027);
                button5.IY = DO.M(24044);
                button5.VY = System.Drawing.Color.Transparent;
                button5.HY = System.Drawing.Color.Transparent;
                button5.CY = 1;
                button5.XY = System.Drawing.Color.RoyalBlue;
                button5.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                button5.TY = System.Drawing.Color.Red;
                button5.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                button5.EY = true;
                button5.Click += new System.EventHandler(QV);
                LY.Controls.Add(button5);
                R[5] = button5;
                GL button6 = new GL();
                button6.Location = new System.Drawing.Point(buttonWidth, buttonHeight);
                stream = assembly.GetManifestResourceStream(assemblyName + DO.M(24129));
                button6.Image = (System.Drawing.Bitmap)System.Drawing.Image.FromStream(stream);
                button6.Location = new System.Drawing.Point(x, y);
                x += step;
                button6.Name = DO.M(24150);
                button6.Size = new System.Drawing.Size(buttonWidth, buttonHeight);
                button6.TabIndex = 11;
                button6.Text = DO.M(24165);
                button6.IY = DO.M(24176);
                button6.VY = System.Drawing.Color.Transparent;
                button6.HY = System.Drawing.Color.Transparent;
                button6.CY = 1;
                button6.XY = System.Drawing.Color.RoyalBlue;
                button6.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                button6.TY = System.Drawing.Color.Red;
                button6.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                button6.EY = true;
                button6.Click += new System.EventHandler(this.VK);
                LY.Controls.Add(button6);
                R[6] = button6;
                GL button7 = new GL();
                button7.Location = new System.Drawing.Point(buttonWidth, buttonHeight);
                // SO.HE is read when the toolbar is built. It selects this button's caption and IY
                // text here, and below it decides whether the AE button is created.
                if (SO.HE)
                {
                    button7.Text = DO.M(17864);
                    button7.IY = DO.M(24247);
                    stream = assembly.GetManifestResourceStream(assemblyName + DO.M(24294));
                }
                else
                {
                    button7.Text = DO.M(17849);
                    button7.IY = DO.M(24319);
                    stream = assembly.GetManifestResourceStream(assemblyName + DO.M(24294));
                }

                button7.Image = (System.Drawing.Bitmap)System.Drawing.Image.FromStream(stream);
                button7.Location = new System.Drawing.Point(x, y);
                x += step;
                button7.Name = DO.M(23410);
                button7.Size = new System.Drawing.Size(buttonWidth, buttonHeight);
                button7.TabIndex = 12;
                button7.VY = System.Drawing.Color.Transparent;
                button7.HY = System.Drawing.Color.Transparent;
                button7.CY = 1;
                button7.XY = System.Drawing.Color.RoyalBlue;
                button7.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                button7.TY = System.Drawing.Color.Red;
                button7.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                button7.EY = true;
                button7.Click += new System.EventHandler(RV);
                LY.Controls.Add(button7);
                R[7] = button7;
                // AE exists only in the full layout and only when SO.HE is true. It is kept in a
                // field rather than in R, and its click runs FS. Placed at x = 822, it moves ME
                // and the R[10] button one slot to the right.
                if (SO.HE)
                {
                    AE = new GL();
                    AE.Location = new System.Drawing.Point(buttonWidth, buttonHeight);
                    stream = assembly.GetManifestResourceStream(assemblyName + DO.M(24370));
                    AE.Image = (System.Drawing.Bitmap)System.Drawing.Image.FromStream(stream);
                    AE.Location = new System.Drawing.Point(x, y);
                    x += step;
                    AE.Name = DO.M(24389);
                    AE.Size = new System.Drawing.Size(buttonWidth, buttonHeight);
                    AE.TabIndex = 13;
                    AE.Text = DO.M(24404);
                    AE.IY = DO.M(24425);
                    AE.VY = System.Drawing.Color.Transparent;
                    AE.HY = System.Drawing.Color.Transparent;
                    AE.CY = 1;
                    AE.XY = System.Drawing.Color.RoyalBlue;
                    AE.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                    AE.TY = System.Drawing.Color.Red;
                    AE.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                    AE.EY = true;
                    AE.Click += new System.EventHandler(FS);
                    LY.Controls.Add(AE);
                }
            }

            // ME and the next button are built in both layouts and follow whatever came before. In
            // the reduced layout they sit at 144 and 216. In the full layout they sit at 822 and
            // 894, or at 894 and 966 when AE exists. ME is kept in its own field, not in R.
            ME = new GL();
            ME.Location = new System.Drawing.Point(buttonWidth, buttonHeight);
            stream = assembly.GetManifestResourceStream(assemblyName + DO.M(24528));
            ME.Image = (System.Drawing.Bitmap)System.Drawing.Image.FromStream(stream);
            ME.Location = new System.Drawing.Point(x, y);
            x += step;
            ME.Name = DO.M(24555);
            ME.Size = new System.Drawing.Size(buttonWidth, buttonHeight);
            ME.TabIndex = 13;
            ME.Text = DO.M(22538);
            ME.IY = DO.M(24578);
            ME.VY = System.Drawing.Color.Transparent;
            ME.HY = System.Drawing.Color.Transparent;
            ME.CY = 1;
            ME.XY = System.Drawing.Color.RoyalBlue;
            ME.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            ME.TY = System.Drawing.Color.Red;
            ME.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            ME.EY = true;
            ME.Click += new System.EventHandler(EJ);
            LY.Controls.Add(ME);
            GL button10 = new GL();
            button10.Location = new System.Drawing.Point(buttonWidth, buttonHeight);
            stream = assembly.GetManifestResourceStream(assemblyName + DO.M(24637));
            button10.Image = (System.Drawing.Bitmap)System.Drawing.Image.FromStream(stream);
            button10.Location = new System.Drawing.Point(x, y);
            x += step;
            button10.Name = DO.M(24555);
            button10.Size = new System.Drawing.Size(buttonWidth, buttonHeight);
            button10.TabIndex = 14;
            button10.Text = DO.M(22836);
            button10.IY = DO.M(24656);
            button10.VY = System.Drawing.Color.Transparent;
            button10.HY = System.Drawing.Color.Transparent;
            button10.CY = 1;
            button10.XY = System.Drawing.Color.RoyalBlue;
            button10.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            button10.TY = System.Drawing.Color.Red;
            button10.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            button10.EY = true;
            // This button shares YV with firstItem in the menu built by GS.
            button10.Click += new System.EventHandler(YV);
            R[10] = button10;
            LY.Controls.Add(button10);
            // LY is repainted once, after all buttons have been added.
            LY.Refresh();
        }

        /// <summary>
        /// Click handler of the AE button; it forwards to SO.EY and ignores its arguments.
        /// </summary>
        private void FS(object sender, System.EventArgs e)
        {
            SO.EY();
        }

        /// <summary>
        /// Forwards to SO.YY and ignores its arguments.
        /// </summary>
        private void UX(object sender, System.EventArgs e)
        {
            SO.YY();
        }

        /// <summary>
        /// Adds one 80 by 20 GL button to ZY at the given location, with the text used as both Name
        /// and Text. Every such button shares the YJ Click handler, so that handler must tell them
        /// apart by the sender.
        /// </summary>
        private void EX(string text, System.Drawing.Point location)
        {
            GL button = new GL();
            button.CY = 10;
            button.XY = System.Drawing.Color.DarkBlue;
            button.ZY = System.Drawing.Color.White;
            button.TY = System.Drawing.Color.Red;
            button.Font = new System.Drawing.Font(DO.M(404), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            button.Location = location;
            button.Name = text;
            button.NY = true;
            button.DY = GL.RL.M;
            button.VY = System.Drawing.Color.Transparent;
            button.HY = System.Drawing.Color.Transparent;
            button.Size = new System.Drawing.Size(80, 20);
            button.TabIndex = 2;
            button.Text = text;
            button.KY = System.Drawing.Color.White;
            button.Click += new System.EventHandler(YJ);
            ZY.Controls.Add(button);
        }

        /// <summary>
        /// Replaces the contents of ZY with a fixed column of 19 buttons, starting at (10, 10) and
        /// stepping down 25 pixels each time, so the last one sits at y = 460.
        /// </summary>
        protected void YX()
        {
            int top = 10;
            int left = 10;
            int spacing = 25;
            // Clearing ZY first removes buttons left by an earlier YX or MX call, so only this
            // list is shown.
            ZY.Controls.Clear();
            // The 1 by 1000 panel is added to XY, not ZY, so the clear above does not affect it.
            System.Windows.Forms.Panel spacer = new System.Windows.Forms.Panel();
            spacer.Size = new System.Drawing.Size(1, 1000);
            XY.Controls.Add(spacer);
            EX(DO.M(24695), new System.Drawing.Point(left, top));
            top = top + spacing;
            EX(DO.M(24700), new System.Drawing.Point(left, top));
            top = top + spacing;
            EX(DO.M(24709), new System.Drawing.Point(left, top));
            top = top + spacing;
            EX(DO.M(24716), new System.Drawing.Point(left, top));
            top = top + spacing;
            EX(DO.M(24723), new System.Drawing.Point(left, top));
            top = top + spacing;
            EX(DO.M(24730), new System.Drawing.Point(left, top));
            top = top + spacing;
            EX(DO.M(24741), new System.Drawing.Point(left, top));
            top = top + spacing;
            EX(DO.M(24752), new System.Drawing.Point(left, top));
            top = top + spacing;
            EX(DO.M(24761), new System.Drawing.Point(left, top));
            top = top + spacing;
            EX(DO.M(24778), new System.Drawing.Point(left, top));
            top = top + spacing;
            EX(DO.M(24791), new System.Drawing.Point(left, top));
            top = top + spacing;
            EX(DO.M(24806), new System.Drawing.Point(left, top));
            top = top + spacing;
            EX(DO.M(24811), new System.Drawing.Point(left, top));
            top = top + spacing;
            EX(DO.M(24822), new System.Drawing.Point(left, top));
            top = top + spacing;
            EX(DO.M(24833), new System.Drawing.Point(left, top));
            top = top + spacing;
            EX(DO.M(24844), new System.Drawing.Point(left, top));
            top = top + spacing;
            EX(DO.M(24849), new System.Drawing.Point(left, top));
            top = top + spacing;
            EX(DO.M(24860), new System.Drawing.Point(left, top));
            top = top + spacing;
            EX(DO.M(24867), new System.Drawing.Point(left, top));
            top = top + spacing;
        }

        /// <summary>
        /// Uses the same layout as YX, but only the first button is always added. The other 18
        /// appear only when GA.AM equals a fixed string, which gives either one button or 19, with
        /// the last at y = 460.
        /// </summary>
        protected void MX()
        {
            int top = 10;
            int left = 10;
            int spacing = 25;
            ZY.Controls.Clear();
            System.Windows.Forms.Panel spacer = new System.Windows.Forms.Panel();
            spacer.Size = new System.Drawing.Size(1, 1000);
            XY.Controls.Add(spacer);
            EX(DO.M(24884), new System.Drawing.Point(left, top));
            top = top + spacing;
            // The comparison runs on each call, so the list matches GA.AM at the moment MX is
            // called.
            if (GA.AM.Equals(DO.M(24891)))
            {
                EX(DO.M(24896), new System.Drawing.Point(left, top));
                top = top + spacing;
                EX(DO.M(24903), new System.Drawing.Point(left, top));
                top = top + spacing;
                EX(DO.M(24910), new System.Drawing.Point(left, top));
                top = top + spacing;
                EX(DO.M(24917), new System.Drawing.Point(left, top));
                top = top + spacing;
                EX(DO.M(24924), new System.Drawing.Point(left, top));
                top = top + spacing;
                EX(DO.M(24931), new System.Drawing.Point(left, top));
                top = top + spacing;
                EX(DO.M(24938), new System.Drawing.Point(left, top));
                top = top + spacing;
                EX(DO.M(24945), new System.Drawing.Point(left, top));
                top = top + spacing;
                EX(DO.M(24954), new System.Drawing.Point(left, top));
                top = top + spacing;
                EX(DO.M(24963), new System.Drawing.Point(left, top));
                top = top + spacing;
                EX(DO.M(24972), new System.Drawing.Point(left, top));
                top = top + spacing;
                EX(DO.M(24981), new System.Drawing.Point(left, top));
                top = top + spacing;
                EX(DO.M(24990), new System.Drawing.Point(left, top));
                top = top + spacing;
                EX(DO.M(24999), new System.Drawing.Point(left, top));
                top = top + spacing;
                EX(DO.M(25008), new System.Drawing.Point(left, top));
                top = top + spacing;
                EX(DO.M(25017), new System.Drawing.Point(left, top));
                top = top + spacing;
                EX(DO.M(25026), new System.Drawing.Point(left, top));
                top = top + spacing;
                EX(DO.M(25035), new System.Drawing.Point(left, top));
                top = top + spacing;
            }
        }

        /// <summary>
        /// Rebuilds the KY tabs only when KY's first tab group holds at most one page; with two or
        /// more pages it returns without doing anything. CX and JX run before VX, which reads GE
        /// and DE.
        /// </summary>
        protected void PX()
        {
            // RootSequence[0] is taken to be a TabGroupLeaf; SX and VX make the same assumption
            // for KY, and XX and KX make it for VY and JY.
            Crownwood.Magic.Controls.TabGroupLeaf leaf = KY.RootSequence[0] as Crownwood.Magic.Controls.TabGroupLeaf;
            if (leaf.TabPages.Count > 1)
            {
                return;
            }

            CX();
            JX();
            VX();
        }

        /// <summary>
        /// Clears all three tab areas in order: the KY tabs, then GE and the VY tabs, then DE and
        /// the JY tabs. WE is set to true before any of them runs.
        /// </summary>
        protected void AX()
        {
            WE = true;
            SX();
            XX();
            KX();
        }

        protected void SX()
        {
            Crownwood.Magic.Controls.TabGroupLeaf leaf = KY.RootSequence[0] as Crownwood.Magic.Controls.TabGroupLeaf;
            leaf.TabPages.Clear();
        }

        /// <summary>
        /// GE.DA runs before the reference is dropped, and the null check lets XX run again when GE
        /// is already null. Afterwards GE is null, so VX must not run until GE is assigned again.
        /// </summary>
        protected void XX()
        {
            if (GE != null)
            {
                GE.DA();
            }

            GE = null;
            Crownwood.Magic.Controls.TabGroupLeaf leaf = VY.RootSequence[0] as Crownwood.Magic.Controls.TabGroupLeaf;
            leaf.TabPages.Clear();
        }

        /// <summary>
        /// Follows the same pattern as XX, for DE and the JY tabs. Afterwards DE is null, and VX
        /// depends on it as well.
        /// </summary>
        protected void KX()
        {
            if (DE != null)
            {
                DE.DA();
            }

            DE = null;
            Crownwood.Magic.Controls.TabGroupLeaf leaf = JY.RootSequence[0] as Crownwood.Magic.Controls.TabGroupLeaf;
            leaf.TabPages.Clear();
        }

        /// <summary>
        /// Adds four tab pages to KY's first tab group, one per view. Each ORS view gets the same
        /// arguments except the second to last, which is UE combined with DE.LP, DE.RP, DE.DP or
        /// DE.GP. For each page, GE.VP gets an entry carrying the page's N string and the same DE
        /// value, so GE.VP needs at least four slots.
        /// </summary>
        protected void VX()
        {
            Crownwood.Magic.Controls.TabGroupLeaf leaf = KY.RootSequence[0] as Crownwood.Magic.Controls.TabGroupLeaf;
            // MY and KY get the system window colour before the pages are added.
            MY.BackColor = System.Drawing.SystemColors.Window;
            KY.BackColor = System.Drawing.SystemColors.Window;
            ORS view1 = new ORS(GA, -1, O, Z, 0, UE + DE.LP, true);
            ORS view2 = new ORS(GA, -1, O, Z, 0, UE + DE.RP, true);
            ORS view3 = new ORS(GA, -1, O, Z, 0, UE + DE.DP, true);
            ORS view4 = new ORS(GA, -1, O, Z, 0, UE + DE.GP, true);
            KL page1 = new KL(DO.M(25044), view1);
            KL page2 = new KL(DO.M(25063), view2);
            KL page3 = new KL(DO.M(25082), view3);
            KL page4 = new KL(DO.M(25101), view4);
            page1.N = DO.M(25120);
            page2.N = DO.M(25129);
            page3.N = DO.M(25138);
            page4.N = DO.M(25147);
            // Entries sit at indexes 0 to 3 but are numbered 1 to 4 by their first argument. The
            // fourth and fifth arguments each end with HRM.A, and every entry starts with its last
            // argument set to false.
            GE.VP[0] = new U(1, page1.N, DE.LP, DO.M(25156) + HRM.A, DO.M(25201) + HRM.A, false);
            GE.VP[1] = new U(2, page2.N, DE.RP, DO.M(25246) + HRM.A, DO.M(25291) + HRM.A, false);
            GE.VP[2] = new U(3, page3.N, DE.DP, DO.M(25336) + HRM.A, DO.M(25381) + HRM.A, false);
            GE.VP[3] = new U(4, page4.N, DE.GP, DO.M(25426) + HRM.A, DO.M(25471) + HRM.A, false);
            // Tabs appear in the order they are added. C is converted with as, which gives null
            // unless it is a Crownwood TabPage.
            Crownwood.Magic.Controls.TabPage tab1 = leaf.TabPages.Add(page1.C as Crownwood.Magic.Controls.TabPage);
            Crownwood.Magic.Controls.TabPage tab2 = leaf.TabPages.Add(page2.C as Crownwood.Magic.Controls.TabPage);
            Crownwood.Magic.Controls.TabPage tab3 = leaf.TabPages.Add(page3.C as Crownwood.Magic.Controls.TabPage);
            Crownwood.Magic.Controls.TabPage tab4 = leaf.TabPages.Add(page4.C as Crownwood.Magic.Controls.TabPage);
            // NE is set to true on all four entries only after every page has been added to the
            // tab group.
            GE.VP[0].NE = true;
            GE.VP[1].NE = true;
            GE.VP[2].NE = true;
            GE.VP[3].NE = true;
        }
    }
}
