/*
 * Shows a fixed informational message chosen by a topic and subtopic pair passed to the
 * constructor. The pair is stored first and only read in OnFormLoad. OnFormLoad compares the topic
 * against six DO.M strings and calls the matching Show method to set the window title and message
 * label. Each Show method uses French text when JRM.C is French and the other text for every other
 * language. If nothing matches, the form opens with no title or message set.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace A {
  public class XL : System.Windows.Forms.Form {
    private string topic;
    private string subTopic;
    private System.Windows.Forms.Label messageLabel;
    private System.Windows.Forms.PictureBox iconPictureBox;
    private FR buttonPanel;
    private System.ComponentModel.Container components;

    public XL(string topic, string subTopic) {
      this.topic = topic;
      this.subTopic = subTopic;
      this.InitializeComponent();
      this.ShowInTaskbar = false;
      this.buttonPanel.O = true;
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
      System.ComponentModel.ComponentResourceManager ComponentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(XL));
      this.messageLabel = new System.Windows.Forms.Label();
      this.iconPictureBox = new System.Windows.Forms.PictureBox();
      this.buttonPanel = new FR();
      ((System.ComponentModel.ISupportInitialize)this.iconPictureBox).BeginInit();
      this.SuspendLayout();
      this.messageLabel.BackColor = System.Drawing.SystemColors.ControlLightLight;
      this.messageLabel.Font = new System.Drawing.Font(DO.M(404), 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      this.messageLabel.ForeColor = System.Drawing.Color.Black;
      this.messageLabel.Location = new System.Drawing.Point(0, 39);
      this.messageLabel.Name = DO.M(600130);
      this.messageLabel.Size = new System.Drawing.Size(570, 356);
      this.messageLabel.TabIndex = 0;
      this.iconPictureBox.Image = (System.Drawing.Image)ComponentResourceManager.GetObject(DO.M(216681));
      this.iconPictureBox.Location = new System.Drawing.Point(12, 3);
      this.iconPictureBox.Name = DO.M(2184);
      this.iconPictureBox.Size = new System.Drawing.Size(32, 32);
      this.iconPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.iconPictureBox.TabIndex = 4;
      this.iconPictureBox.TabStop = false;
      this.buttonPanel.BackColor = System.Drawing.Color.DeepSkyBlue;
      this.buttonPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.buttonPanel.Location = new System.Drawing.Point(0, 398);
      this.buttonPanel.Name = DO.M(3058);
      this.buttonPanel.Size = new System.Drawing.Size(570, 46);
      this.buttonPanel.TabIndex = 5;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(570, 444);
      this.Controls.Add(this.messageLabel);
      this.Controls.Add(this.buttonPanel);
      this.Controls.Add(this.iconPictureBox);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
      this.Name = DO.M(600151);
      this.ShowInTaskbar = false;
      this.Load += new System.EventHandler(this.OnFormLoad);
      ((System.ComponentModel.ISupportInitialize)this.iconPictureBox).EndInit();
      this.ResumeLayout(false);
    }

    private void OnCancel(object sender, System.EventArgs e) {
      this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.Hide();
    }

    /// <summary>
    /// The French branch returns early, so the text below serves every non-French language.
    /// </summary>
    private void ShowFirstTopic() {
      if (JRM.C == BLM.French) {
        this.Text = DO.M(219867);
        this.messageLabel.Text = DO.M(219908);
        return;
      }
      this.Text = DO.M(221328);
      this.messageLabel.Text = DO.M(221357);
    }

    private void ShowSecondTopic() {
      if (JRM.C == BLM.French) {
        this.Text = DO.M(222487);
        this.messageLabel.Text = DO.M(222518);
        return;
      }
      this.Text = DO.M(223786);
      this.messageLabel.Text = DO.M(600168);
    }

    private void ShowThirdTopic() {
      if (JRM.C == BLM.French) {
        this.Text = DO.M(225875);
        this.messageLabel.Text = DO.M(225904);
        return;
      }
      this.Text = DO.M(226770);
      this.messageLabel.Text = DO.M(226789);
    }

    private void ShowFourthTopic() {
      if (JRM.C == BLM.French) {
        this.Text = DO.M(227445);
        this.messageLabel.Text = DO.M(227484);
        return;
      }
      this.Text = DO.M(228058);
      this.messageLabel.Text = DO.M(228091);
    }

    private void ShowFifthTopic() {
      if (JRM.C == BLM.French) {
        this.Text = DO.M(228773);
        this.messageLabel.Text = DO.M(228850);
        return;
      }
      this.Text = DO.M(229364);
      this.messageLabel.Text = DO.M(229423);
    }

    private void ShowSixthTopic() {
      if (JRM.C == BLM.French) {
        this.Text = DO.M(229891);
        this.messageLabel.Text = DO.M(229978);
        return;
      }
      this.Text = DO.M(230324);
      this.messageLabel.Text = DO.M(230387);
    }

    private void OnFormLoad(object sender, System.EventArgs e) {
      string currentTopic;
      // A null topic sets no text at all.
      if ((currentTopic = this.topic) != null) {
        // This topic also needs the subtopic to match; a null or different subtopic returns before
        // any text is set.
        if (currentTopic == DO.M(17849)) {
          string currentSubTopic;
          if ((currentSubTopic = this.subTopic) == null) {
            return;
          }
          if (!(currentSubTopic == DO.M(230783))) {
            return;
          }
          this.ShowFirstTopic();
          return;
        }
        // The remaining topics ignore the subtopic entirely, and the first equal string wins.
        if (currentTopic == DO.M(219200)) {
          this.ShowSecondTopic();
        } else if (currentTopic == DO.M(230737)) {
          this.ShowThirdTopic();
        } else if (currentTopic == DO.M(121064)) {
          this.ShowFourthTopic();
        } else if (currentTopic == DO.M(230754)) {
          this.ShowFifthTopic();
        } else if (currentTopic == DO.M(26)) {
          this.ShowSixthTopic();
        }
      }
    }
  }
}
