/*
 * Builds a data-entry form at run time from a two-dimensional string table and writes the entered
 * values back through the object that GetLofising returns. Row 0 column 0 gives the window title.
 * Every later row with a non-empty column 0 becomes one line of controls: column 0 is the default
 * caption and column 1 the French one, columns 2 and 3 go as the first two arguments to HA and HP,
 * column 4 picks the control type, and column 5 is parsed as the year. The last row is a total
 * that textBox_TextChanged keeps equal to the sum of the rows above. The constructor lays out the
 * controls, BD_Load fills them from HA, check boxes save at once, and fr's Z event runs fr_Click,
 * which saves the rest and hides the form.
 */
using STUDIO32;
using A;
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Specialized;
using Crownwood.Magic.Controls;

namespace BLM
{
using BLM = A.BLM;
using BLMLangid = A.BLM;
    /// <summary>
    /// Summary description for TD.
    /// </summary>
    public class TD : System.Windows.Forms.Form
    {
        FR fr;
        string[,] m_values;
        /// <summary>
        /// Index 0 is never filled, so this array and m_textLabels line up with the row numbers of
        /// m_values. An entry stays null for a row with an empty caption, and in m_textBoxes also
        /// for a BOOL row; every loop over them skips nulls.
        /// </summary>
        TextBox[] m_textBoxes ;
        Label[] m_textLabels ;
        Panel m_panel;
        /// <summary>
        /// -1 means the HA and HP calls in BD_Load and fr_Click use the year from each row's column
        /// 5; any other value is passed instead of that year.
        /// </summary>
        int m_yearNumber;
        #region Windows Form Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        #endregion
        /// <summary>
        /// Creates only the panel and the bottom bar; m_values stays null and no row controls are
        /// built.
        /// </summary>
        public TD()
        {
            Initialize();
            ShowInTaskbar = false;
        }
        public TD(string[,] values)
        {
            m_values = values ;
            m_textBoxes = new TextBox[values.GetLength(0)];
            m_textLabels = new Label[values.GetLength(0)];
            Initialize();
            m_yearNumber = -1;
            // AddControls adds to m_panel, so it has to run after Initialize has created the
            // panel.
            AddControls();
        }
        public TD(string[,] values, int yearNumber)
        {
            m_values = values ;
            m_textBoxes = new TextBox[values.GetLength(0)];
            m_textLabels = new Label[values.GetLength(0)];
            m_yearNumber = yearNumber;
            Initialize();
            AddControls();
        }
        /// <summary>
        /// Evaluated on every access, so each call goes to whatever JRM.IY holds at that moment.
        /// </summary>
        private HRM GetLofising
        {
            get { return JRM.IY;}
        }

        private void AddControls()
        {
            int heightDistance = 25;
            int heightGap  = 10;
            int advenceMerspa = 35;
            // Index of the last row, the total row; rows 1 to numberlines are laid out.
            int numberlines        = m_values.GetLength(0)-1 ;
            // Starts at -1 and rises once per shown row, so it ends at the number of shown rows
            // minus one.
            int m_yearNumberbeOf = -1;
            // True while the caption fits a 30-pixel label placed 10 above the row; longer
            // captions get a 40-pixel label placed 20 above.
            bool m_leanMemvesPaskta = true ;
            for(int count = 1; count<= numberlines ; count++)
            {
                // A row with an empty caption gets no controls, but count still advances, so its
                // vertical slot is left blank.
                if(m_values[count,0].Length!=0)
                {
                    m_leanMemvesPaskta = true;
                    m_yearNumberbeOf++;
                    // The y position depends only on count, so the extra space added for long
                    // captions moves just that row and not the rows below it. Together with the
                    // next line this gives count*40-10: row 1 at 30, row 2 at 70, row 3 at 110.
                    heightDistance = count * 30;
                    if( count !=1 )
                        heightDistance = heightDistance + (count-1) * heightGap;
                    // The total row is pushed a further 10 down, away from the rows above.
                    if( count == numberlines)
                        heightDistance  = heightDistance + heightGap;
                    // Captions over 70 characters move the row down 10 and switch to the taller
                    // label; over 110 characters adds another 10, so a 120-character caption on
                    // row 2 lands at 90.
                    if(m_values[count,0].Length > 70)
                    {
                        heightDistance = heightDistance + heightGap;
                        m_leanMemvesPaskta = false;
                    }
                    if(m_values[count,0].Length > 110)
                        heightDistance = heightDistance + heightGap;


                    // for Boolean Values
                    if (m_values[count,4].Equals("BOOL"))
                    {
                        CheckBox m_newCheckBox  = new CheckBox();
                        m_newCheckBox.Location = new Point(336 , heightDistance);
                        // Tag holds the row index that TD_CheckedChanged uses to find the row's
                        // columns.
                        m_newCheckBox.Tag = count ;
                        // The handler is attached before Checked is set, so loading "Yes" or "Y"
                        // raises CheckedChanged and TD_CheckedChanged writes "Y" straight back
                        // through HP. A false value does not fire, because the box starts
                        // unchecked.
                        m_newCheckBox.CheckedChanged +=new EventHandler(TD_CheckedChanged);
                        object m_temp  = GetLofising.HA(m_values[count,2],m_values[count,3]);
                        string m_answerType  = m_temp.ToString();
                        // Equals is case-sensitive, so only the exact strings "Yes" and "Y" check
                        // the box; "yes" or "y" leave it clear.
                        if (m_answerType .Equals("Yes") || 
                            m_answerType .Equals("Y"))
                            m_newCheckBox.Checked = true;
                        else
                            m_newCheckBox.Checked = false;
                        // A BOOL row gets no text box, so m_textBoxes[count] stays null and the
                        // total, load and save loops pass over it.
                        m_panel.Controls.Add(m_newCheckBox);
                    }
                    else
                    {
                        // normal field
                        m_textBoxes[count] = new TextBox();
                        m_textBoxes[count].Location = new Point(336 , heightDistance);
                        m_textBoxes[count].Name = "textBox" + count;
                        m_textBoxes[count].Size = new System.Drawing.Size(120, 20);
                        m_textBoxes[count].BorderStyle=BorderStyle.FixedSingle ;
                        // Only TEXT rows stay left-aligned; every other type is right-aligned as a
                        // number.
                        if(!m_values[count,4].Equals("TEXT"))
                            m_textBoxes[count].TextAlign = HorizontalAlignment.Right ;
                        m_textBoxes[count].TabIndex = 14;
                        // The total row gets no TextChanged handler, so writing the sum into it
                        // does not run textBox_TextChanged again.
                        if(count !=numberlines)
                        {
                            if(!m_values[count,4].Equals("TEXT"))
                            {
                                m_textBoxes[count].TextChanged += new EventHandler(this.textBox_TextChanged);
                                m_textBoxes[count].Leave +=new EventHandler(textBox_Leave);
                                // TAX_PERCENT boxes start empty. Other numeric boxes start at "0",
                                // which already raises textBox_TextChanged because the handler was
                                // attached just above.
                                if(!m_values[count,4].Equals("TAX_PERCENT"))
                                    m_textBoxes[count].Text="0";
                            }
                        }
                        // SUMMARY and DEPRECIATION boxes cannot be typed into; a DEPRECIATION
                        // value arrives only through BD_Load or about_buttons_Click.
                        if(m_values[count,4].Equals("SUMMARY") || m_values[count,4].Equals("DEPRECIATION") )
                        {
                            m_textBoxes[count].ReadOnly = true;
                            m_textBoxes[count].BackColor  = SystemColors.Window ;
                        }
                        else
                            m_textBoxes[count].BackColor = System.Drawing.Color.FromArgb(255, 247, 135) ;
                        m_panel.Controls.Add(m_textBoxes[count]);
                    }

                    // A label is made for every shown row, even a DEPRECIATION row where a button
                    // is displayed instead; the button is kept in the label's Tag for the second
                    // loop.
                    m_textLabels[count] = new Label();
                    if(m_values[count,4].Equals("DEPRECIATION"))
                    {
                        GlassButton button22 = new GlassButton();
                        button22.BackColor = System.Drawing.Color.Gray;
                        button22.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                        button22.ForeColor = System.Drawing.Color.Black;
                        button22.GlowColor = System.Drawing.Color.Red;
                        button22.Location = new System.Drawing.Point(16, heightDistance-5);
                        button22.Name = "button2";
                        button22.Size = new System.Drawing.Size(189, 24);
                        button22.Text = m_values[count,0];
                        button22.Tag = count ;
                        button22.Click +=new EventHandler(about_buttons_Click);
                        m_textLabels[count].Tag = button22;
                        SG . V(button22);
                    }
                    else
                    {
                        m_textLabels[count].Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                        // Both label sizes end at heightDistance+20, the bottom of the row's box
                        // and the y of the AA control below. With BottomLeft alignment the
                        // caption's last line is therefore level with the box.
                        m_textLabels[count].Location = new System.Drawing.Point(16, heightDistance - (m_leanMemvesPaskta ? 10:20));
                        m_textLabels[count].Name = "label" + count;
                        m_textLabels[count].Size = new System.Drawing.Size(300,m_leanMemvesPaskta ? 30:40);
                        m_textLabels[count].TabIndex = numberlines - count;
                        m_textLabels[count].Text = m_values[count,0];
                        m_textLabels[count].TextAlign = System.Drawing.ContentAlignment.BottomLeft;
                    }

                    // One AA control per shown row, 300 wide and 1 high, starting at x 15 under
                    // the caption column.
                    AA lajningBorderLines = new  AA();
                    lajningBorderLines.S = System.Drawing.Color.Black ;
                    lajningBorderLines.Location = new System.Drawing.Point(15, heightDistance+ 20);
                    lajningBorderLines.Name = "lineExternal" ;
                    lajningBorderLines.Size = new System.Drawing.Size(300, 1);
                    lajningBorderLines.TabIndex = 33 ;
                    m_panel.Controls.Add(lajningBorderLines);


                }
            }
            // Add the labels in reverse order
            for(int count = numberlines; count>= 1 ; count--)
            {
                // The labels and buttons are added after every box, check box and AA control, so
                // they sit beneath those in z-order.
                if(m_values[count,0].Length!=0 && m_textLabels[count]!=null)
                {
                    if(m_values[count,4].Equals("DEPRECIATION"))
                    {
                        // For a DEPRECIATION row the GlassButton from the label's Tag is shown in
                        // place of the label, which is never added.
                        if(m_textLabels[count].Tag is Control)
                        {
                            m_panel.Controls.Add((Control)m_textLabels[count].Tag);
                            continue;
                        }
                    }
                    m_panel.Controls.Add(m_textLabels[count]);
                }
            }


            // Height grows 35 for each shown row beyond the first, so four shown rows give 200 +
            // 3*35 = 305; rows past that are reached through the panel's scrolling.
            ClientSize  = new System.Drawing.Size(522, 200+ (m_yearNumberbeOf * advenceMerspa));
            Text = m_values[0,0];

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if(disposing)
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void Initialize()
        {
            this.m_panel = new System.Windows.Forms.Panel();
            this.fr = new FR();
            this.SuspendLayout();
            // 
            // m_panel
            // 
            this.m_panel.AutoScroll = true;
            // With AutoScroll on, rows laid out below the visible area can be scrolled to, and the
            // margin keeps 5 pixels past the last control.
            this.m_panel.AutoScrollMargin = new System.Drawing.Size(5, 5);
            this.m_panel.AutoScrollMinSize = new System.Drawing.Size(50, 100);
            this.m_panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panel.Location = new System.Drawing.Point(0, 0);
            this.m_panel.Name = "m_panel";
            this.m_panel.Size = new System.Drawing.Size(522, 154);
            this.m_panel.TabIndex = 3;
            // 
            // fr
            // 
            this.fr.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.fr.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.fr.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.fr.Location = new System.Drawing.Point(0, 154);
            this.fr.Name = "groupBox1";
            this.fr.Size = new System.Drawing.Size(522, 46);
            this.fr.TabIndex = 2;
            // This wiring is the only route to fr_Click, and so the only way the text entries get
            // saved.
            this.fr.Z += new System.EventHandler(this.fr_Click);
            // 
            // TD
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(522, 200);
            // The Fill panel is added before the bottom bar, so the bar is docked first and the
            // panel fills only the space above it. Swapping these two lines would let the panel
            // extend under the bar.
            this.Controls.Add(this.m_panel);
            this.Controls.Add(this.fr);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "TD";
            this.ShowInTaskbar = false;
            // BD_Load runs when the form is first shown, after the constructor has built every
            // row.
            this.Load += new System.EventHandler(this.BD_Load);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Recomputes the total row whenever a numeric box changes; fr_Click also calls it directly
        /// before saving.
        /// </summary>
        private void textBox_TextChanged(object sender, System.EventArgs e)
        {
            double m_tempTotal = 0 ;
            try
            {
                int totalCount = m_values.GetLength(0)-1;
                // Stops before totalCount, so the total row is not added to itself; every
                // non-null, non-empty box in between is parsed with SG.W and summed.
                for(int countLocal = 1 ; countLocal < totalCount ; countLocal++)
                {
                    if (m_textBoxes[countLocal] != null)
                    {
                        if ( (m_textBoxes[countLocal]).Text.Length!=0)
                            m_tempTotal+= SG . W(m_textBoxes[countLocal].Text); 
                    }
                }
                // If the last row's caption is empty, it has no total box to write, and the sum is
                // discarded.
                if(m_values[totalCount,0].Length == 0 )
                    return ;
                if(m_textBoxes[totalCount]!=null)
                {
                    m_textBoxes[totalCount].Text = m_tempTotal.ToString();
                    // A sum without a point gets ".00"; otherwise the text is cut two places after
                    // the point. For example, 1234 shows as 1234.00 and 3.14159 as 3.14.
                    if (m_textBoxes[totalCount].Text.IndexOf(".")==-1)
                        m_textBoxes[totalCount].Text += ".00" ;
                    else
                    {
                        m_textBoxes[totalCount].Text = m_textBoxes[totalCount].Text.Substring(0, m_textBoxes[totalCount].Text.IndexOf(".") +3 );
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        private void fr_Click(object sender, System.EventArgs e)
        {
            double m_tempTotal = 0 ;
            // Gathers each distinct column-2 value of the saved numeric rows for the DP calls
            // after the loop.
            StringCollection m_bitmapVote = new StringCollection();
            try
            {
                // Brings the total box up to date before anything is written.
                textBox_TextChanged(sender, e)  ;
                GetLofising .NP(true);
                int totalCount = m_values.GetLength(0)-1;
                for(int countLocal = 1 ; countLocal < totalCount; countLocal++)
                {
                    // Only non-null boxes that hold text are saved as values here; empty boxes go
                    // to the else branch further down.
                    if (m_textBoxes[countLocal] != null && (m_textBoxes[countLocal]).Text.Length!=0)
                    {
                        // Rows of every type but TEXT are stored as numbers, TEXT rows as
                        // text.
                        if(!m_values[countLocal,4].Equals("TEXT"))
                        {
                            m_tempTotal = SG . W (m_textBoxes[countLocal].Text);
                            // A negative value is accepted only when OP returns true for the row's
                            // two keys. Otherwise the box is cleared and the save stops: rows
                            // already written stay written and the form stays open.
                            if(m_tempTotal < 0)
                            {
                                if(!GetLofising.OP(m_values[countLocal,2],m_values[countLocal,3]))
                                {
                                    ShowErrorMessage(DBY.NegativeValue);
                                    m_textBoxes[countLocal].Text = "";
                                    return ;
                                }
                            }
                            // Column 5 is parsed even when m_yearNumber overrides it, so every
                            // numeric row needs an integer there or the save ends in the catch
                            // below.
                            int yearLocal = System.Convert.ToInt32(m_values[countLocal,5]);
                            if(m_yearNumber==-1)
                                GetLofising.HP(m_values[countLocal,2],m_values[countLocal,3],yearLocal,m_tempTotal);
                            else
                                GetLofising.HP(m_values[countLocal,2],m_values[countLocal,3],m_yearNumber , m_tempTotal);
                            // Each column-2 value is kept once, so DP runs once per value even
                            // when several rows share it.
                            if(m_bitmapVote.Contains(m_values[countLocal,2]))
                                continue;
                            m_bitmapVote.Add(m_values[countLocal,2]);
                        }
                        else
                        {
                            if(m_values[countLocal,4].Equals("TEXT"))
                            {
                                GetLofising.HP(m_values[countLocal,2],m_values[countLocal,3] , m_textBoxes[countLocal].Text );
                            }
                        }
                    }
                    else
                    {
                        // Empty TEXT and TAX_PERCENT boxes are written as an empty string; an
                        // empty box of any other type writes nothing and keeps its stored value.
                        if(m_values[countLocal,4].Equals("TEXT"))
                        {
                            GetLofising.HP(m_values[countLocal,2] , m_values[countLocal,3],"");
                        }
                        else
                        {
                            if(m_values[countLocal,4].Equals("TAX_PERCENT"))
                            {
                                GetLofising.HP(m_values[countLocal,2],m_values[countLocal,3],"");
                            }
                        }
                    }
                }
                // WP runs here, between the rows and the total, and again in finally, so it also
                // runs after the negative-value return or an exception.
                GetLofising.WP();
                if(m_values[totalCount,0].Length!=0)
                {
                    // The total row is saved without the negative-value check that the rows above
                    // get.
                    if(m_textBoxes[totalCount].Text.Length!=0)
                    {
                        m_tempTotal = SG.W(m_textBoxes[totalCount].Text);
                        int yearLocal = System.Convert.ToInt32(m_values[totalCount,5]);
                        if(m_yearNumber==-1)
                            GetLofising.HP(m_values[totalCount,2],m_values[totalCount,3],yearLocal,m_tempTotal);
                        else
                            GetLofising.HP(m_values[totalCount,2],m_values[totalCount,3],m_yearNumber , m_tempTotal);
                    }
                }
                // DP is called once per distinct column-2 value, after every value, the total
                // included, has been written.
                foreach( string s in m_bitmapVote)
                {
                    GetLofising.DP(s);
                }
            }
            catch (Exception ex)
            {
                // The form's own title is used as the caption. Returning here skips Hide, so the
                // form stays open for another try.
                System.Windows.Forms.MessageBox.Show(this, ex.Message, Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return ;
            }
            finally
            {
                GetLofising.WP();
            }
            // Not reached after an exception or the negative-value return.
            Hide();
        }
        /// <summary>
        /// Takes the message text from OBY.W and builds the caption from DO.M(15070), HRM.A and a
        /// third part; English gets one third part and every other language the other.
        /// </summary>
        private void ShowErrorMessage(DBY errorCode)
        {
            string message = OBY . W(errorCode);
            if (JRM.C == BLMLangid.English)
            {
                System.Windows.Forms.MessageBox.Show(this, message,  DO.M(15070) +  HRM.A + DO.M(29023),
                      MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
                System.Windows.Forms.MessageBox.Show (this,message,  DO.M(15070) +  HRM.A + DO.M(29036) ,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        private void textBox_TextChanged(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            TextBox tbox = sender as TextBox;
            if(tbox == null)
                return ;
            if(SG . C(tbox.Text,e.KeyChar))
                e.Handled = false ;
            else
                e.Handled = true ;
        }

        /// <summary>
        /// On leaving a numeric box, an empty entry becomes "0" and any entry without a point gets
        /// ".00". So "" ends as "0.00" and "5" as "5.00", while "5.1234" is left as typed; each
        /// change raises TextChanged, so the total follows.
        /// </summary>
        private void textBox_Leave(object sender, EventArgs e)
        {
            TextBox m_tempTextBox = sender as TextBox;
            if(m_tempTextBox == null)
                return ;
            if(m_tempTextBox.Text.Length==0)
                m_tempTextBox.Text ="0" ;

            if(m_tempTextBox.Text.IndexOf(".")==-1)
            {
                if(m_tempTextBox.Text.Length!=0)
                    m_tempTextBox.Text  = m_tempTextBox.Text +".00" ;
            }
        }

        private void BD_Load(object sender, EventArgs e)
        {
            int i ;
            // In French each shown row's label takes its caption from column 1 instead of column
            // 0.
            if(JRM.C == BLMLangid.French)
            {
                for( i = 1 ; i < m_values.GetLength(0) ; i++ )
                {
                    if( m_values[i,0].Length!=0)
                        m_textLabels [i].Text = m_values[i,1];
                }
            }
            int countLocal = 1 ;
            // Stops before the total row, which is never read from HA; textBox_TextChanged fills
            // it as the boxes above are set.
            while(countLocal < m_values.GetLength(0)-1 )
            {
                if (m_textBoxes[countLocal] != null)
                {
                    int yearLocal = System.Convert.ToInt32(m_values[countLocal,5]);
                    // DEPRECIATION values come from QA keyed only by column 2 and formatted by
                    // SG.N, with no year and no column 3.
                    if(m_values[countLocal,4].Equals("DEPRECIATION"))
                        m_textBoxes[countLocal].Text = SG.N ( GetLofising.QA(m_values[countLocal,2]) )   ;
                    else
                    {
                        if(m_yearNumber==-1)
                            m_textBoxes[countLocal].Text =  GetLofising.HA(m_values[countLocal,2] , m_values[countLocal,3] , yearLocal) . ToString()    ;
                        else
                            m_textBoxes[countLocal].Text =  GetLofising.HA(m_values[countLocal,2] , m_values[countLocal,3] , m_yearNumber) . ToString()    ;
                    }
                    // TEXT and TAX_PERCENT values are shown as read; the other types are brought
                    // to two decimals.
                    if(!m_values[countLocal,4].Equals("TEXT") )
                    {
                        if(!m_values[countLocal,4].Equals("TAX_PERCENT"))
                        {
                            if(m_textBoxes[countLocal].Text.IndexOf(".")==-1)
                                m_textBoxes[countLocal].Text  = m_textBoxes[countLocal].Text +".00" ;
                            else
                            {
                                // The text is cut only when more than two digits follow the point:
                                // "7" becomes "7.00", "3.14159" becomes "3.14", and "2.5" stays
                                // "2.5".
                                if(m_textBoxes[countLocal].Text.IndexOf(".")+ 3 < m_textBoxes[countLocal].Text.Length)
                                    m_textBoxes[countLocal].Text = m_textBoxes[countLocal].Text.Substring(0, m_textBoxes[countLocal].Text.IndexOf(".")+ 3 );
                            }
                        }
                    }
                }
                countLocal++;
            }
        }

        /// <summary>
        /// Saves a check box the moment it changes, as "Y" or "No", rather than waiting for
        /// fr_Click; the year comes from the row's column 5.
        /// </summary>
        private void TD_CheckedChanged(object sender, System.EventArgs e)
        {
            CheckBox checkBox1 = sender as CheckBox;
            if(checkBox1 == null)
                return ;
            // The cast works because AddControls stores count, an int, in Tag.
            int countLocal = (int)checkBox1.Tag ;
            int yearLocal = System.Convert.ToInt32(m_values[countLocal,5]);
            if(checkBox1.Checked)
                GetLofising.HP(m_values[countLocal,2] , m_values[countLocal,3] , yearLocal , "Y");
            else
                GetLofising.HP(m_values[countLocal,2] , m_values[countLocal,3] , yearLocal , "No");
        }

        private void about_buttons_Click(object sender, EventArgs e)
        {
            GlassButton selectedButton =sender as GlassButton;
            if(selectedButton == null)
                return ;
            // Tag carries the row index set in AddControls.
            int selectedTag = System.Convert.ToInt32(selectedButton.Tag);
            // TQ is given the row's column-2 value, and K gets the button's caption with the
            // DO.M(22616) text removed.
            TQ q =new TQ(m_values[selectedTag,2]);
            q.K= selectedButton.Text.Replace(DO.M(22616),"");
            // Only OK copies q.S into the row's read-only box through SG.N, which raises
            // textBox_TextChanged unless it is the last row; the dialog is disposed either way.
            if(q.ShowDialog(this)== DialogResult.OK)
            {
                m_textBoxes[selectedTag].Text =  SG.N (q.S);
            }
            q.Dispose();
        }
    }
}
