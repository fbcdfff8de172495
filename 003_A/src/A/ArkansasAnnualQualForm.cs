/*
 * Modal dialog that records a yes/no filing answer in the current return held by JRM.IY and, when
 * that return's count value exceeds 2, also a reason and an optional type. FormLoad clears the
 * yes/no choice and shows or hides the reason group based on that count. IsValid repeats the same
 * check when OK is pressed, before OkClicked writes the fields. Checking reason two enables the
 * type group, and checking type one enables the details button. OK and Cancel arrive through the
 * FR button bar's Z and B events.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace A
{
	public class ArkansasAnnualQualForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
        private FR buttonBar;
        private System.Windows.Forms.GroupBox filingGroupBox;
        private System.Windows.Forms.Label questionLabel;
        private System.Windows.Forms.RadioButton noRadioButton;
        private System.Windows.Forms.RadioButton yesRadioButton;
        private System.Windows.Forms.GroupBox reasonGroupBox;
        private System.Windows.Forms.RadioButton reasonTwoRadioButton;
        private System.Windows.Forms.RadioButton typeThreeRadioButton;
        private System.Windows.Forms.GroupBox typeGroupBox;
        private System.Windows.Forms.RadioButton typeTwoRadioButton;
        private System.Windows.Forms.RadioButton typeOneRadioButton;
        private System.Windows.Forms.RadioButton reasonOneRadioButton;
        private Crownwood.Magic.Controls.GlassButton detailsButton;
		public ArkansasAnnualQualForm()
		{
            InitializeComponent();
		}

        private void ApplySpanishText()
        {
            questionLabel.Text = DO.M(517836);
            noRadioButton.Text = DO.M(122190);
            yesRadioButton.Text = DO.M(122197);
            this.reasonGroupBox.Text = DO.M(517159);
            typeGroupBox.Text = DO.M(517244);
            typeThreeRadioButton.Text = DO.M(580584);
            typeTwoRadioButton.Text = DO.M(580619);
            typeOneRadioButton.Text = DO.M(580700);
            reasonOneRadioButton.Text = DO.M(580840);
            reasonTwoRadioButton.Text = DO.M(580996);
            Text = DO.M(581162);
            detailsButton.Text = DO.M(581251);
        }

        private void OkClicked(object sender, System.EventArgs e)
        {
            // Invalid input leaves the dialog open and writes nothing to the return.
            if (!IsValid)
                return;
            HRM taxReturn = JRM.IY;
            taxReturn.HP(DO.M(17), DO.M(523917), (yesRadioButton.Checked ? DO.M(6381) : DO.M(19347)));
            // All three flags are zeroed first, so a choice saved by an earlier OK does not
            // survive a changed answer; only the branch below sets one of them back.
            taxReturn.HP(DO.M(17), DO.M(523928), 0);
            taxReturn.HP(DO.M(17), DO.M(523939), 0);
            taxReturn.HP(DO.M(17), DO.M(523950), 0);
            if (reasonTwoRadioButton.Checked)
            {
                taxReturn.HP(DO.M(17), DO.M(523928), 1);
                int type = 0;
                // IsValid has already required one of the three types when reason two is checked,
                // and the buttons share a group, so the final else is reached only for type three.
                if (typeOneRadioButton.Checked)
                    type = 1;
                else if (typeTwoRadioButton.Checked)
                    type = 2;
                else
                    type = 3;
                taxReturn.HP(DO.M(17), DO.M(523950), type);
            }
            else if (reasonOneRadioButton.Checked)
                taxReturn.HP(DO.M(17), DO.M(523939), 1);
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Hide();
        }

        private void CancelClicked(object sender, System.EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Hide();
        }

        private void FormLoad(object sender, System.EventArgs e)
        {
            // Both answers start unchecked, overriding the designer default of noRadioButton, so
            // IsValid fails until the user picks one.
            yesRadioButton.Checked = noRadioButton.Checked = false;
            double count = JRM.IY.WA(DO.M(17), DO.M(16741));
            // Example: a count of 2 hides the reason group and clears both reasons, while a count
            // of 3 shows the group and makes a reason required.
            if (count <= 2)
            {
                this.reasonGroupBox.Visible = false;
                reasonTwoRadioButton.Checked = reasonOneRadioButton.Checked = false;
            }
            else
                this.reasonGroupBox.Visible = true;

            if (JRM.C == BLM.Spanish)
                ApplySpanishText();
            SG.V(detailsButton);
        }

        private void YesCheckedChanged(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Reading this property also resyncs the reason group's visibility and, for a count of 2
        /// or less, clears both reasons, so it changes form state as well as answering.
        /// </summary>
        private bool IsValid
        {
            get
            {
                if (!(yesRadioButton.Checked || noRadioButton.Checked))
                    return false;
                double count = JRM.IY.WA(DO.M(17), DO.M(16741));
                if (count <= 2)
                {
                    this.reasonGroupBox.Visible = false;
                    reasonTwoRadioButton.Checked = reasonOneRadioButton.Checked = false;
                    return true;
                }else
                    this.reasonGroupBox.Visible = true;

                // Reason two alone is not enough: without a type it falls through to the final
                // false.
                if (reasonTwoRadioButton.Checked)
                {
                    if (typeOneRadioButton.Checked || typeTwoRadioButton.Checked || typeThreeRadioButton.Checked)
                        return true;
                }
                if (reasonOneRadioButton.Checked)
                    return true;
                return false;
            }
        }

        private void DetailsButtonClick(object sender, System.EventArgs e)
        {
            JA dialog = new JA(DO.M(16847), DO.M(585));
            DialogResult result = dialog.ShowDialog();
        }


        private void ReasonTwoCheckedChanged(object sender, System.EventArgs e)
        {
            // Unchecking reason two disables the type group but keeps its selection; OkClicked
            // ignores the type in that case.
            typeGroupBox.Enabled = reasonTwoRadioButton.Checked;
        }

        private void TypeOneCheckedChanged(object sender, System.EventArgs e)
        {
            // The details dialog is reachable only while type one is the selected type.
            detailsButton.Enabled = typeOneRadioButton.Checked;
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
		/// The reason and type radio buttons sit in separate nested group boxes, so they form two
		/// independent exclusive sets. typeGroupBox and detailsButton start disabled until the
		/// change handlers enable them.
		/// </summary>
		private void InitializeComponent()
		{
			buttonBar = new FR();
            filingGroupBox = new System.Windows.Forms.GroupBox();
            questionLabel = new System.Windows.Forms.Label();
            noRadioButton = new System.Windows.Forms.RadioButton();
            yesRadioButton = new System.Windows.Forms.RadioButton();
            reasonGroupBox = new System.Windows.Forms.GroupBox();
            typeGroupBox = new System.Windows.Forms.GroupBox();
            typeThreeRadioButton = new System.Windows.Forms.RadioButton();
            typeTwoRadioButton = new System.Windows.Forms.RadioButton();
            typeOneRadioButton = new System.Windows.Forms.RadioButton();
            reasonOneRadioButton = new System.Windows.Forms.RadioButton();
            reasonTwoRadioButton = new System.Windows.Forms.RadioButton();
            detailsButton = new Crownwood.Magic.Controls.GlassButton();
			filingGroupBox.SuspendLayout();
			reasonGroupBox.SuspendLayout();
            typeGroupBox.SuspendLayout();
            SuspendLayout();

            buttonBar.BackColor = System.Drawing.Color.DeepSkyBlue;
            buttonBar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            buttonBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            buttonBar.Location = new System.Drawing.Point(0, 289);
            buttonBar.Name = DO.M(3058);
            buttonBar.Size = new System.Drawing.Size(693, 36);
            buttonBar.TabIndex = 2;
            buttonBar.Z += new System.EventHandler(OkClicked);
            buttonBar.B += new System.EventHandler(CancelClicked);

            this.filingGroupBox.Controls.Add((System.Windows.Forms.Control) questionLabel);
			this.filingGroupBox.Controls.Add((System.Windows.Forms.Control) this.noRadioButton);
			this.filingGroupBox.Controls.Add((System.Windows.Forms.Control) this.yesRadioButton);
			this.filingGroupBox.Location = new System.Drawing.Point(12, 21);
			this.filingGroupBox.Name = DO.M(365408);
			this.filingGroupBox.Size = new System.Drawing.Size(668, 54);
			this.filingGroupBox.TabIndex = 7;
			this.filingGroupBox.TabStop = false;
			
            this.questionLabel.AutoSize = true;
			this.questionLabel.Location = new System.Drawing.Point(6, 24);
			this.questionLabel.Name = DO.M(1005);
			this.questionLabel.Size = new System.Drawing.Size(501, 13);
			this.questionLabel.TabIndex = 2;
            this.questionLabel.Text = DO.M(537493);

            this.noRadioButton.AutoSize = true;
			this.noRadioButton.Checked = true;
			this.noRadioButton.Location = new System.Drawing.Point(621, 20);
			this.noRadioButton.Name = DO.M(537691);
			this.noRadioButton.Size = new System.Drawing.Size(39, 17);
			this.noRadioButton.TabIndex = 1;
			this.noRadioButton.TabStop = true;
            this.noRadioButton.Text = DO.M(19347);
			this.noRadioButton.UseVisualStyleBackColor = true;

            this.yesRadioButton.AutoSize = true;
			this.yesRadioButton.Location = new System.Drawing.Point(544, 20);
			this.yesRadioButton.Name = DO.M(537714);
			this.yesRadioButton.Size = new System.Drawing.Size(43, 17);
			this.yesRadioButton.TabIndex = 0;
            this.yesRadioButton.Text = DO.M(6381);
			this.yesRadioButton.UseVisualStyleBackColor = true;
			this.yesRadioButton.CheckedChanged += new System.EventHandler(this.YesCheckedChanged);
			
            this.reasonGroupBox.Controls.Add((System.Windows.Forms.Control) this.typeGroupBox);
			this.reasonGroupBox.Controls.Add((System.Windows.Forms.Control) this.reasonOneRadioButton);
			this.reasonGroupBox.Controls.Add((System.Windows.Forms.Control) this.reasonTwoRadioButton);
			this.reasonGroupBox.Location = new System.Drawing.Point(12, 90);
			this.reasonGroupBox.Name = DO.M(341842);
			this.reasonGroupBox.Size = new System.Drawing.Size(668, 195);
			this.reasonGroupBox.TabIndex = 9;
			this.reasonGroupBox.TabStop = false;
            this.reasonGroupBox.Text = DO.M(536607);
			
            this.typeGroupBox.Controls.Add((System.Windows.Forms.Control) detailsButton);
			this.typeGroupBox.Controls.Add((System.Windows.Forms.Control) this.typeThreeRadioButton);
			this.typeGroupBox.Controls.Add((System.Windows.Forms.Control) this.typeTwoRadioButton);
			this.typeGroupBox.Controls.Add((System.Windows.Forms.Control) this.typeOneRadioButton);
			this.typeGroupBox.Enabled = false;
			this.typeGroupBox.Location = new System.Drawing.Point(19, 76);
			this.typeGroupBox.Name = DO.M(536688);
			this.typeGroupBox.Size = new System.Drawing.Size(650, 106);
			this.typeGroupBox.TabIndex = 7;
			this.typeGroupBox.TabStop = false;
            this.typeGroupBox.Text = DO.M(536727);
			
            this.typeThreeRadioButton.AutoSize = true;
			this.typeThreeRadioButton.Location = new System.Drawing.Point(16, 76);
			this.typeThreeRadioButton.Name = DO.M(536782);
			this.typeThreeRadioButton.Size = new System.Drawing.Size(100, 17);
			this.typeThreeRadioButton.TabIndex = 3;
            this.typeThreeRadioButton.Text = DO.M(536831);
			this.typeThreeRadioButton.UseVisualStyleBackColor = true;

            this.typeTwoRadioButton.AutoSize = true;
			this.typeTwoRadioButton.Location = new System.Drawing.Point(16, 53);
			this.typeTwoRadioButton.Name = DO.M(536862);
			this.typeTwoRadioButton.Size = new System.Drawing.Size(196, 17);
			this.typeTwoRadioButton.TabIndex = 2;
            this.typeTwoRadioButton.Text = DO.M(536903);
			this.typeTwoRadioButton.UseVisualStyleBackColor = true;

            this.typeOneRadioButton.AutoSize = true;
			this.typeOneRadioButton.Location = new System.Drawing.Point(16, 30);
			this.typeOneRadioButton.Name = DO.M(536982);
			this.typeOneRadioButton.Size = new System.Drawing.Size(324, 17);
			this.typeOneRadioButton.TabIndex = 1;
            this.typeOneRadioButton.Text = DO.M(581318);
			this.typeOneRadioButton.UseVisualStyleBackColor = true;
			this.typeOneRadioButton.CheckedChanged += new System.EventHandler(this.TypeOneCheckedChanged);

            this.reasonOneRadioButton.AutoSize = true;
			this.reasonOneRadioButton.Location = new System.Drawing.Point(9, 25);
			this.reasonOneRadioButton.Name = DO.M(537152);
			this.reasonOneRadioButton.Size = new System.Drawing.Size(319, 17);
			this.reasonOneRadioButton.TabIndex = 2;
			this.reasonOneRadioButton.TabStop = true;
            this.reasonOneRadioButton.Text = DO.M(537195);
			this.reasonOneRadioButton.UseVisualStyleBackColor = true;

            this.reasonTwoRadioButton.AutoSize = true;
			this.reasonTwoRadioButton.Location = new System.Drawing.Point(9, 53);
			this.reasonTwoRadioButton.Name = DO.M(537322);
			this.reasonTwoRadioButton.Size = new System.Drawing.Size(342, 17);
			this.reasonTwoRadioButton.TabIndex = 1;
			this.reasonTwoRadioButton.TabStop = true;
            this.reasonTwoRadioButton.Text = DO.M(537357);
			this.reasonTwoRadioButton.UseVisualStyleBackColor = true;
			this.reasonTwoRadioButton.CheckedChanged += new System.EventHandler(this.ReasonTwoCheckedChanged);

            this.detailsButton.Enabled = false;
            this.detailsButton.Font = new System.Drawing.Font(DO.M(404), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.detailsButton.Location = new System.Drawing.Point(396, 17);
            this.detailsButton.Name = DO.M(546704);
            this.detailsButton.Size = new System.Drawing.Size(172, 30);
            this.detailsButton.TabIndex = 6;
            this.detailsButton.Text = DO.M(546755);
            this.detailsButton.Click += new EventHandler(DetailsButtonClick);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(693, 325);
            this.Controls.Add((System.Windows.Forms.Control) reasonGroupBox);
            this.Controls.Add((System.Windows.Forms.Control) filingGroupBox);
            this.Controls.Add((System.Windows.Forms.Control) buttonBar);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = DO.M(581448);
			ShowIcon = false;
			ShowInTaskbar = false;
			this.Text = DO.M(581475);
            Load += new System.EventHandler(FormLoad);
			this.filingGroupBox.ResumeLayout(false);
			this.filingGroupBox.PerformLayout();
			this.reasonGroupBox.ResumeLayout(false);
			this.reasonGroupBox.PerformLayout();
            typeGroupBox.ResumeLayout(false);
            typeGroupBox.PerformLayout();
            ResumeLayout(false);
		}
	}
}
