/*
 * A panel that shows a caption label docked at its bottom under a flat, transparent button sized
 * from the constructor's width and height. When the mouse enters, the button turns popup-style
 * with black text showing the label's caption, the label hides and the panel turns AliceBlue.
 * Leaving restores the flat look, clears the button text and shows the label again. Text and
 * ForeColor read and write the label.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace BLM
{
	/// <summary>
	/// Summary description for ZD.
	/// </summary>
	public class ZD : Panel
	{
       private ToolTip m_myToolTip;
       private int m_width;
       private int m_height;
       private Button m_button;
       private Label m_label;
       
		private  System.ComponentModel.Container components = null;
              public ZD(int width , int height) : base()
        {
                m_width = width;
                m_height = height;
                // m_width and m_height must be set first because InitializeComponent reads them.
                // The button is placed at -2,-2 and made 4 larger, so 60 by 60 gives a 64 by 64
                // button overhanging 2 on each side.
                InitializeComponent();
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
      
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_button = new System.Windows.Forms.Button();
            this.m_label = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_button
            // 
            this.m_button.BackColor = System.Drawing.Color.Transparent;
            this.m_button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_button.ForeColor = System.Drawing.Color.Transparent;
            this.m_button.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.m_button.Location = new System.Drawing.Point(-2, -2);
            this.m_button.Name = "button1";
            this.m_button.Size = new System.Drawing.Size(m_width + 4, m_height + 4);
            this.m_button.TabIndex = 1;
            this.m_button.Text = "Verification Sheet";
            this.m_button.Font = new System.Drawing.Font("Verdana", 7.5f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_button.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_button.MouseEnter += new System.EventHandler(this.m_button_MouseEnter);
            this.m_button.MouseLeave += new System.EventHandler(this.m_button_MouseLeave);
            // 
            // m_label
            // 
            this.m_label.BackColor = System.Drawing.Color.Transparent;
            this.m_label.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_label.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_label.Font = new System.Drawing.Font("Verdana", 7.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_label.Location = new System.Drawing.Point(0, 48);
            this.m_label.Name = "label1";
            this.m_label.Size = new System.Drawing.Size(60, 16);
            this.m_label.TabIndex = 2;
            this.m_label.Text = "Verification Sheet";
            this.m_label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _
            // 
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.m_label);
            this.Controls.Add(this.m_button);
            this.Name = "_";
            this.Size = new System.Drawing.Size( 60,60 );
            this.ResumeLayout(false);

        }
		#endregion
       public string ToolTipText
        {
            set
            {
                // Each set disposes the previous ToolTip and attaches a new one, so only the
                // latest text shows on the button.
                if (m_myToolTip != null)
                    m_myToolTip.Dispose();
                m_myToolTip = new ToolTip();
                m_myToolTip.AutoPopDelay = 5000;
                m_myToolTip.InitialDelay = 1000;
                m_myToolTip.ReshowDelay = 500;
                m_myToolTip.ShowAlways = true;
                m_myToolTip.SetToolTip(m_button, value);
            }
        }

        public Button ActionButton
        {
            get { return m_button; }
        }
        public Label CaptionLabel
        {
            get { return m_label; }
        }

		public override String Text
		{
			get{return m_label.Text;}
			set{m_label.Text = value;}
		}

		/// <summary>
		/// Declared without override, so it hides Control.ForeColor: code holding a ZD as a Control
		/// or Panel reaches the panel's own colour, not the label's.
		/// </summary>
		public Color ForeColor
		{
			get{return m_label.ForeColor;}
			set{m_label.ForeColor = value;}
		}


        private void m_button_MouseEnter(object sender, EventArgs e)
        {
            m_button.FlatStyle = FlatStyle.Popup;
            m_button.ForeColor = Color.Black;
            m_button.Text = m_label.Text;
            m_label.Visible = false;
            this.BackColor = Color.AliceBlue;
        }

        private void m_button_MouseLeave(object sender, EventArgs e)
        {

            m_button.FlatStyle = FlatStyle.Flat;
            m_button.ForeColor = Color.Transparent;
            m_label.Visible = true;
            m_button.Text = "";
            this.BackColor = Color.Transparent;
        }

  		
	}
}
