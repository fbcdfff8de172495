/*
 * A bordered panel that shows one value as a label and, unless created read-only, switches to a
 * text box when the label or panel is clicked. The text box filters keystrokes according to the
 * format string. When it loses focus, it raises K with the slip id, the line number and the typed
 * text. Editing does not change the stored text; only the L setter does, and it also updates the
 * label.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace A
{
	/// <summary>
	/// Sized 140 by 31 with the panel docked to fill it; the text box inside is created anew on
	/// each edit.
	/// </summary>
	public class VX : System.Windows.Forms.UserControl
	{
		private int tSlipId;                          // tSlipId
		private int lineNumber;                        	// Line Number.
		private string text;                   	// Contents of the text
		/// <summary>
		/// Its length caps the typed text and its prefix picks the character rule in
		/// m_userText_KeyPress; an empty format turns filtering off.
		/// </summary>
		private string format;                  	 	// Format of the data

		private System.Windows.Forms.Panel m_panelIn;
		private System.Windows.Forms.TextBox m_userText;
		private System.Windows.Forms.Label m_labelPanelInternal;
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Signature of K: the sender, the slip id and line number given at construction, and the
        /// text box contents.
        /// </summary>
        public delegate void KX(object sender, int tSlipId, int lineNumber, string txt); 

        public event KX K;   

		/// <summary>
		/// U, M, A and S fill tSlipId, lineNumber, text and format; K here is the read-only flag
		/// and, inside the constructor, hides the event of the same name.
		/// </summary>
		public VX(int U, int M, string A, string S, bool K)
		{
			this.tSlipId = U;
			this.lineNumber = M;
			this.text = A;
			this.format = S;
			// Must run before ShowLabel, which adds the label to the m_panelIn created here.
			this.InitializeComponent();

			string _label_text = this.text;

            // Read-only fields get a green label and no click handler; editable ones get a blue
            // label, and mouse down on either the panel or the label starts editing.
            if (K)
            {
                ShowLabel(_label_text, true);
                m_labelPanelInternal.ForeColor = Color.Green;
            }
            else
            {
                ShowLabel(_label_text, false);
                m_labelPanelInternal.ForeColor = System.Drawing.Color.Blue;
                m_panelIn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BeginEdit);
            }            
		}

        private void ShowLabel(string labelText, bool readOnly)
        {
            this.m_labelPanelInternal = new System.Windows.Forms.Label();
            this.m_labelPanelInternal.Text = labelText;
            this.m_labelPanelInternal.Location = new System.Drawing.Point(0, 6);
            this.m_labelPanelInternal.Name = "m_labelPanelInternal";
            this.m_labelPanelInternal.Size = new System.Drawing.Size(124, 14);
            this.m_labelPanelInternal.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_labelPanelInternal.TabIndex = 0;
            this.m_labelPanelInternal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            if (!readOnly)
            {
                this.m_labelPanelInternal.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BeginEdit);
            }

            // Clearing first leaves the label as the panel's only child.
            this.m_panelIn.Controls.Clear();
            this.m_panelIn.Controls.Add(m_labelPanelInternal);
        }


        public string L
        {
            get { return text; }

            // Replaces the stored text and the label's caption; a text box that is already open
            // keeps its own contents.
            set
            {
                text = value;
                this.m_labelPanelInternal.Text = text;
            }
        }

		void m_userText_Leave(object _sender, EventArgs _e)
		{
            TextBox _txt_box = _sender as TextBox;
            if (_txt_box == null)
            {
                return;
            }

            // Any exception from a subscriber is swallowed, so a failing handler does not
            // interrupt focus leaving the box.
            try
            {
                if (K != null)
                {
                    K.Invoke(this, this.tSlipId, this.lineNumber, _txt_box.Text);
                }
            }
            catch(Exception)
            {
            }
		}

		void m_userText_KeyPress(object _sender, KeyPressEventArgs _e)
		{
            TextBox _txt_box = _sender as TextBox;
            if (_txt_box == null)
            {
                _e.Handled = true;
            }

            // With an empty format every key is accepted.
            if (format.Length == 0)
            {
                _e.Handled = false;
                return;
            }

            //If we reach the maxlength of textbox then set e.handle to true
            if (_txt_box.Text.Length - _txt_box.SelectionLength >= format.Length && !Char.IsControl(_e.KeyChar))
            {
                // Text length minus selected length is what stays after the key replaces the
                // selection: with a 10-character format and 10 characters typed, a digit is
                // refused, but with 3 of them selected 7 remain and it goes through; control keys
                // such as backspace skip this check.
                _e.Handled = true;
                return;
            }

			//Text field format is 
			//NNAAAAAAA' For a Date
			//'9999999999' ID like SIN or Business #
			//If it's a date, then the first two characters must be letters, while the remaining must be digits
            if (format.StartsWith("NNAAAAAAA"))
            {
                // Position comes from the current length, not the caret: with "AB" typed, '5'
                // passes and 'C' is refused; below two characters only letters pass.
                if (_txt_box.Text.Length < 2)
                {
                    if (!Char.IsLetter(_e.KeyChar))
                    {
                        _e.Handled = true;
                        return;
                    }
                }

                if (_txt_box.Text.Length >= 2)
                {
                    if (!Char.IsDigit(_e.KeyChar))
                    {
                        if (!Char.IsControl(_e.KeyChar))
                        {
                            _e.Handled = true;
                            return;
                        }
                    }
                }
            }
            else
                //If it contains only numbers then handle for only digit characters only
                if (format.StartsWith("9999999999"))
                {
                    // Digits and control keys pass; formats matching neither prefix get only the
                    // length limit above.
                    if (!Char.IsDigit(_e.KeyChar))
                    {
                        if (!Char.IsControl(_e.KeyChar))
                        {
                            _e.Handled = true;
                        }
                    }
                }

		}
		
		/// <summary>
		/// Each click builds a new text box seeded with the stored text and swaps it in for the
		/// panel's content. It is then focused with all text selected, so typing replaces the old
		/// value.
		/// </summary>
		private void BeginEdit(object sender, MouseEventArgs e)
		{
            this.m_userText = new System.Windows.Forms.TextBox();
            this.m_userText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_userText.Location = new System.Drawing.Point(3, 6);
            this.m_userText.Name = "m_userText";
            this.m_userText.Size = new System.Drawing.Size(124, 14);
            this.m_userText.TabIndex = 0;
            this.m_userText.Text = this.text;
            this.m_userText.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_userText.ForeColor = System.Drawing.Color.Blue;
            this.m_userText.Leave += new System.EventHandler(this.m_userText_Leave);
            this.m_userText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_userText_KeyPress);
            this.m_userText.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_panelIn.Controls.Clear();
            this.m_panelIn.Controls.Add(m_userText);

            bool _ret_val = this.m_userText.Focus();
            this.m_userText.SelectAll();

		}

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
        /// Creates the panel, docks it to fill the 140 by 31 control and adds it; the label or text
        /// box is placed inside it later.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_panelIn = new System.Windows.Forms.Panel();
            this.m_panelIn.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panel_in
            // 
            this.m_panelIn.BackColor = System.Drawing.SystemColors.Window;
            this.m_panelIn.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_panelIn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelIn.Location = new System.Drawing.Point(0, 0);
            this.m_panelIn.Name = "m_panel_in";
            this.m_panelIn.Size = new System.Drawing.Size(140, 31);
            this.m_panelIn.TabIndex = 0;
            this.Controls.Add(m_panelIn);
            this.Name = "UserTextBoxField";
            this.Size = new System.Drawing.Size(140, 31);
            this.m_panelIn.ResumeLayout(false);
            this.ResumeLayout(false);

        }
	}
}
