/*
 * Collects an email address typed twice, plus two yes/no options, in a dialog that hides itself
 * rather than closing. All visible text comes from DO.M: the English texts are set in
 * InitializeComponent and replaced on load for any other language. The button panel's Z event runs
 * OnOkClick. It checks the confirmation box, then that both boxes match exactly, then the address
 * against a pattern, and only then sets DialogResult.OK. Callers read EmailAddress, FirstOption
 * and SecondOption after the dialog returns, since Hide leaves the controls alive.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace A {
  public class JL : System.Windows.Forms.Form {
    private System.Windows.Forms.GroupBox mainGroupBox;
    private System.Windows.Forms.PictureBox iconPictureBox;
    private System.Windows.Forms.Label descriptionLabel;
    private System.Windows.Forms.Label emailLabel;
    private System.Windows.Forms.Label confirmEmailLabel;
    private System.Windows.Forms.TextBox emailTextBox;
    private System.Windows.Forms.TextBox confirmEmailTextBox;
    private System.Windows.Forms.GroupBox emailGroupBox;
    private FR buttonPanel;
    private System.Windows.Forms.CheckBox firstOptionCheckBox;
    private System.Windows.Forms.CheckBox secondOptionCheckBox;
    private System.ComponentModel.Container components;

    public JL() {
      this.InitializeComponent();
      this.ShowInTaskbar = false;
      // Both boxes start empty after the designer setup, so OnOkClick sees matching empty texts
      // unless EmailAddress is set.
      this.emailTextBox.Text = "";
      this.confirmEmailTextBox.Text = "";
      this.buttonPanel.Q = true;
    }

    public string EmailAddress {
      get {
        return this.emailTextBox.Text;
      }
      // Writes both boxes, so a preset address already passes the match check in OnOkClick without
      // being retyped.
      set {
        this.emailTextBox.Text = value;
        this.confirmEmailTextBox.Text = value;
      }
    }

    public bool FirstOption {
      get {
        return this.firstOptionCheckBox.Checked;
      }
      set {
        this.firstOptionCheckBox.Checked = value;
      }
    }

    public bool SecondOption {
      get {
        return this.secondOptionCheckBox.Checked;
      }
      set {
        this.secondOptionCheckBox.Checked = value;
      }
    }

    protected override void Dispose(bool disposing) {
      if (disposing) {
        if (this.components != null) {
          this.components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(JL));
      this.mainGroupBox = new System.Windows.Forms.GroupBox();
      this.secondOptionCheckBox = new System.Windows.Forms.CheckBox();
      this.firstOptionCheckBox = new System.Windows.Forms.CheckBox();
      this.emailGroupBox = new System.Windows.Forms.GroupBox();
      this.emailTextBox = new System.Windows.Forms.TextBox();
      this.emailLabel = new System.Windows.Forms.Label();
      this.confirmEmailTextBox = new System.Windows.Forms.TextBox();
      this.confirmEmailLabel = new System.Windows.Forms.Label();
      this.descriptionLabel = new System.Windows.Forms.Label();
      this.iconPictureBox = new System.Windows.Forms.PictureBox();
      this.buttonPanel = new FR();
      this.mainGroupBox.SuspendLayout();
      this.emailGroupBox.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)this.iconPictureBox).BeginInit();
      this.SuspendLayout();
      this.mainGroupBox.Controls.Add(this.secondOptionCheckBox);
      this.mainGroupBox.Controls.Add(this.firstOptionCheckBox);
      this.mainGroupBox.Controls.Add(this.emailGroupBox);
      this.mainGroupBox.Controls.Add(this.descriptionLabel);
      this.mainGroupBox.Controls.Add(this.iconPictureBox);
      this.mainGroupBox.Location = new System.Drawing.Point(13, 12);
      this.mainGroupBox.Name = DO.M(324);
      this.mainGroupBox.Size = new System.Drawing.Size(729, 542);
      this.mainGroupBox.TabIndex = 0;
      this.mainGroupBox.TabStop = false;
      this.secondOptionCheckBox.Location = new System.Drawing.Point(26, 459);
      this.secondOptionCheckBox.Name = DO.M(215387);
      this.secondOptionCheckBox.Size = new System.Drawing.Size(691, 74);
      this.secondOptionCheckBox.TabIndex = 19;
      this.secondOptionCheckBox.Text = DO.M(602238);
      this.secondOptionCheckBox.UseVisualStyleBackColor = true;
      this.firstOptionCheckBox.Location = new System.Drawing.Point(26, 387);
      this.firstOptionCheckBox.Name = DO.M(602532);
      this.firstOptionCheckBox.Size = new System.Drawing.Size(691, 75);
      this.firstOptionCheckBox.TabIndex = 18;
      this.firstOptionCheckBox.Text = DO.M(602559);
      this.firstOptionCheckBox.UseVisualStyleBackColor = true;
      this.emailGroupBox.Controls.Add(this.emailTextBox);
      this.emailGroupBox.Controls.Add(this.emailLabel);
      this.emailGroupBox.Controls.Add(this.confirmEmailTextBox);
      this.emailGroupBox.Controls.Add(this.confirmEmailLabel);
      this.emailGroupBox.Font = new System.Drawing.Font(DO.M(404), 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      this.emailGroupBox.ForeColor = System.Drawing.Color.Black;
      this.emailGroupBox.Location = new System.Drawing.Point(26, 218);
      this.emailGroupBox.Name = DO.M(11916);
      this.emailGroupBox.Size = new System.Drawing.Size(691, 161);
      this.emailGroupBox.TabIndex = 17;
      this.emailGroupBox.TabStop = false;
      this.emailGroupBox.Text = DO.M(11939);
      this.emailTextBox.BackColor = System.Drawing.Color.FromArgb(255, 247, 135);
      this.emailTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.emailTextBox.Location = new System.Drawing.Point(14, 57);
      this.emailTextBox.MaxLength = 70;
      this.emailTextBox.Name = DO.M(12004);
      this.emailTextBox.Size = new System.Drawing.Size(647, 28);
      this.emailTextBox.TabIndex = 15;
      this.emailLabel.Font = new System.Drawing.Font(DO.M(404), 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      this.emailLabel.ForeColor = System.Drawing.Color.Black;
      this.emailLabel.Location = new System.Drawing.Point(10, 31);
      this.emailLabel.Name = DO.M(12025);
      this.emailLabel.Size = new System.Drawing.Size(460, 35);
      this.emailLabel.TabIndex = 13;
      this.emailLabel.Text = DO.M(12048);
      this.confirmEmailTextBox.BackColor = System.Drawing.Color.FromArgb(255, 247, 135);
      this.confirmEmailTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.confirmEmailTextBox.Location = new System.Drawing.Point(14, 117);
      this.confirmEmailTextBox.MaxLength = 70;
      this.confirmEmailTextBox.Name = DO.M(12097);
      this.confirmEmailTextBox.Size = new System.Drawing.Size(647, 28);
      this.confirmEmailTextBox.TabIndex = 16;
      this.confirmEmailLabel.Font = new System.Drawing.Font(DO.M(404), 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      this.confirmEmailLabel.ForeColor = System.Drawing.Color.Black;
      this.confirmEmailLabel.Location = new System.Drawing.Point(10, 92);
      this.confirmEmailLabel.Name = DO.M(1419);
      this.confirmEmailLabel.Size = new System.Drawing.Size(448, 35);
      this.confirmEmailLabel.TabIndex = 14;
      this.confirmEmailLabel.Text = DO.M(12118);
      this.descriptionLabel.Font = new System.Drawing.Font(DO.M(404), 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      this.descriptionLabel.ForeColor = System.Drawing.Color.Black;
      this.descriptionLabel.Location = new System.Drawing.Point(38, 35);
      this.descriptionLabel.Name = DO.M(602861);
      this.descriptionLabel.Size = new System.Drawing.Size(679, 164);
      this.descriptionLabel.TabIndex = 12;
      this.descriptionLabel.Text = componentResourceManager.GetString(DO.M(602886));
      this.iconPictureBox.Image = (System.Drawing.Image)componentResourceManager.GetObject(DO.M(216681));
      this.iconPictureBox.Location = new System.Drawing.Point(13, 35);
      this.iconPictureBox.Name = DO.M(2184);
      this.iconPictureBox.Size = new System.Drawing.Size(25, 23);
      this.iconPictureBox.TabIndex = 11;
      this.iconPictureBox.TabStop = false;
      this.buttonPanel.BackColor = System.Drawing.Color.DeepSkyBlue;
      this.buttonPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.buttonPanel.Location = new System.Drawing.Point(0, 578);
      this.buttonPanel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.buttonPanel.Name = DO.M(3058);
      this.buttonPanel.Size = new System.Drawing.Size(765, 67);
      this.buttonPanel.TabIndex = 1;
      this.buttonPanel.Z += new System.EventHandler(this.OnOkClick);
      this.AutoScaleBaseSize = new System.Drawing.Size(8, 19);
      this.ClientSize = new System.Drawing.Size(765, 645);
      this.Controls.Add(this.buttonPanel);
      this.Controls.Add(this.mainGroupBox);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
      this.Name = DO.M(602921);
      this.ShowInTaskbar = false;
      this.Text = DO.M(12208);
      this.Load += new System.EventHandler(this.OnFormLoad);
      this.mainGroupBox.ResumeLayout(false);
      this.emailGroupBox.ResumeLayout(false);
      this.emailGroupBox.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)this.iconPictureBox).EndInit();
      this.ResumeLayout(false);
    }

    /// <summary>
    /// Returns false for null or empty input and for any exception thrown while building or running
    /// the pattern; matching ignores case.
    /// </summary>
    public static bool IsValidEmail(string address) {
      if (string.IsNullOrEmpty(address)) {
        return false;
      }
      try {
        Regex regex = new Regex(DO.M(12273), RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture | RegexOptions.Compiled);
        return regex.IsMatch(address);
      }
      catch (Exception) {
        return false;
      }
    }

    /// <summary>
    /// Each failure shows a message and returns with the dialog still open; the title and text
    /// follow the current language in JRM.C.
    /// </summary>
    private void OnOkClick(object sender, System.EventArgs e) {
      // The empty-confirmation prompt only fires when the first box has text. With both boxes
      // empty the checks fall through to the pattern test, which rejects the empty address.
      if (this.emailTextBox.Text.Length != 0) {
        if (this.confirmEmailTextBox.Text.Length == 0) {
          if (JRM.C == BLM.English) {
            System.Windows.Forms.MessageBox.Show(this, DO.M(14085), DO.M(14146), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
          }
          else {
            System.Windows.Forms.MessageBox.Show(this, DO.M(14169), DO.M(14258), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
          }
          this.confirmEmailTextBox.Focus();
          return;
        }
      }
      if (!this.emailTextBox.Text.Equals(this.confirmEmailTextBox.Text)) {
        if (JRM.C == BLM.English) {
          System.Windows.Forms.MessageBox.Show(this, DO.M(14271), DO.M(14146), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
          return;
        }
        System.Windows.Forms.MessageBox.Show(this, DO.M(14435), DO.M(14258), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
        return;
      }
      else {
        if (!JL.IsValidEmail(this.emailTextBox.Text)) {
          if (JRM.C == BLM.English) {
            System.Windows.Forms.DialogResult dialogResult = System.Windows.Forms.MessageBox.Show(this, DO.M(14585), DO.M(14666), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
          }
          else {
            System.Windows.Forms.DialogResult dialogResult = System.Windows.Forms.MessageBox.Show(this, DO.M(14677), DO.M(14258), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
          }
        }
        else {
          this.DialogResult = System.Windows.Forms.DialogResult.OK;
          // Hide rather than Close keeps the form and its values readable by the caller.
          this.Hide();
        }
        return;
      }
    }

    private void OnCancelClick(object sender, System.EventArgs e) {
      this.emailTextBox.Text = "";
      this.confirmEmailTextBox.Text = "";
      this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.Hide();
    }

    /// <summary>
    /// English keeps the designer texts; every other language replaces the labels, the options and
    /// the title, which wraps HRM.A between two DO.M pieces.
    /// </summary>
    private void OnFormLoad(object sender, System.EventArgs e) {
      if (JRM.C == BLM.English) {
        return;
      }
      this.emailGroupBox.Text = DO.M(14835);
      this.confirmEmailLabel.Text = DO.M(14926);
      this.emailLabel.Text = DO.M(15005);
      this.descriptionLabel.Text = DO.M(602944);
      this.Text = DO.M(15070) + HRM.A + DO.M(15091);
      this.firstOptionCheckBox.Text = DO.M(603740);
      this.secondOptionCheckBox.Text = DO.M(604034);
    }
  }
}
