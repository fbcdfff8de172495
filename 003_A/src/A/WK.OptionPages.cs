/*
 * Event handlers and helpers for a Crownwood wizard form's option pages. They keep groups of check
 * boxes mutually exclusive, enable dependent controls, and validate numeric entries before
 * enabling the wizard buttons. They also copy control state to and from the settings reached
 * through UD. YB fills the check boxes from either JRM.V or UD and sets ZR so it runs only once.
 * PB writes those boxes back and clears ZR, so the pair must alternate for a later YB to reload.
 * FT decides whether the AQ/SQ amount pair counts, both in GT's validation and in what HT saves.
 */
using ZenleRex;
namespace A {
  using System;
  using System.Drawing;
  using System.Windows.Forms;
  using Crownwood.Magic.Controls;

  public partial class WK : System.Windows.Forms.Form {
    /// <summary>
    /// Sets the wizard's Next, Finish and Cancel buttons. With IJ unchecked they are simply
    /// enabled. With IJ checked, each amount box must parse to a double of at least 0.0001 unless
    /// its paired check box is ticked. The pairs are LW/HQ and RW/TQ, plus AQ/BW and SQ/EQ when FT
    /// holds. The first failing pair disables all three buttons.
    /// </summary>
    private void GT() {
      if (!IJ.Checked) {
        R.EnableNextButton = Crownwood.Magic.Controls.WizardControl.Status.Yes;
        R.EnableFinishButton = Crownwood.Magic.Controls.WizardControl.Status.Yes;
        R.EnableCancelButton = Crownwood.Magic.Controls.WizardControl.Status.Yes;
      } else {
        R.EnableNextButton = Crownwood.Magic.Controls.WizardControl.Status.Yes;
        R.EnableFinishButton = Crownwood.Magic.Controls.WizardControl.Status.Yes;
        R.EnableCancelButton = Crownwood.Magic.Controls.WizardControl.Status.Yes;
        double amount = 0;
        // Short-circuiting skips TryParse on empty text. Anything unparsable, zero, negative or
        // below 0.0001 fails: "abc", "0" and "0.00005" fail, while "5" passes.
        if (LW.Text.Length == 0 || !double.TryParse(LW.Text, out amount) || amount == 0 || amount < 0.0001) {
          if (!HQ.Checked) {
            R.EnableNextButton = Crownwood.Magic.Controls.WizardControl.Status.No;
            R.EnableFinishButton = Crownwood.Magic.Controls.WizardControl.Status.No;
            R.EnableCancelButton = Crownwood.Magic.Controls.WizardControl.Status.No;
            return;
          }
        }
        amount = 0;
        if (RW.Text.Length == 0 || !double.TryParse(RW.Text, out amount) || amount == 0 || amount < 0.0001) {
          if (!TQ.Checked) {
            R.EnableNextButton = Crownwood.Magic.Controls.WizardControl.Status.No;
            R.EnableFinishButton = Crownwood.Magic.Controls.WizardControl.Status.No;
            R.EnableCancelButton = Crownwood.Magic.Controls.WizardControl.Status.No;
            return;
          }
        }
        // The AQ and SQ checks apply only when FT is true, matching the extra values HT saves in
        // that case.
        if (FT) {
          amount = 0;
          if (AQ.Text.Length == 0 || !double.TryParse(AQ.Text, out amount) || amount == 0 || amount < 0.0001) {
            if (!BW.Checked) {
              R.EnableNextButton = Crownwood.Magic.Controls.WizardControl.Status.No;
              R.EnableFinishButton = Crownwood.Magic.Controls.WizardControl.Status.No;
              R.EnableCancelButton = Crownwood.Magic.Controls.WizardControl.Status.No;
              return;
            }
          }
          amount = 0;
          if (SQ.Text.Length == 0 || !double.TryParse(SQ.Text, out amount) || amount == 0 || amount < 0.0001) {
            if (!EQ.Checked) {
              R.EnableNextButton = Crownwood.Magic.Controls.WizardControl.Status.No;
              R.EnableFinishButton = Crownwood.Magic.Controls.WizardControl.Status.No;
              R.EnableCancelButton = Crownwood.Magic.Controls.WizardControl.Status.No;
            }
          }
        }
      }
    }
    /// <summary>
    /// Saves the dates and amounts from this page through UD.HP. The section is DO.M(26) or
    /// DO.M(26274), followed by a key and index 0. Every key is written on every path: either with
    /// real values or with 0, an empty string or the DO.M(19347) flag. This way, turning an option
    /// off overwrites older values instead of leaving them behind.
    /// </summary>
    private void HT(object sender, System.EventArgs e) {
      HR = false;
      double amount;
      if (CJ.Checked) {
        // Builds a month-then-day string with no year, prefixing DO.M(2461) to any part below 10.
        // For month 3 and day 7 the result is DO.M(2461) + "3" + DO.M(2461) + "7". December 25
        // gives "1225".
        string birthDate = (JJ.Value.Month < 10) ? global::A.DO.M(2461) : "";
        birthDate += Convert.ToString(JJ.Value.Month);
        birthDate += (JJ.Value.Day < 10) ? global::A.DO.M(2461) : "";
        birthDate += Convert.ToString(JJ.Value.Day);
        UD.HP(global::A.DO.M(26), global::A.DO.M(374960), 0, birthDate);
      } else
        UD.HP(global::A.DO.M(26), global::A.DO.M(374960), 0, "");

      if (IJ.Checked) {
        string lastDay = (VJ.Value.Month < 10) ? global::A.DO.M(2461) : "";
        lastDay += Convert.ToString(VJ.Value.Month);
        lastDay += (VJ.Value.Day < 10) ? global::A.DO.M(2461) : "";
        lastDay += Convert.ToString(VJ.Value.Day);
        UD.HP(global::A.DO.M(26), global::A.DO.M(374987), 0, lastDay);

        amount = 0;
        // A failed or skipped parse leaves amount at 0, so an empty or unparsable box is saved as
        // 0.
        if (LW.Text.Length != 0)
          double.TryParse(LW.Text, out amount);
        UD.HP(global::A.DO.M(26274), global::A.DO.M(375017), 0, amount);
        UD.HP(global::A.DO.M(26274), global::A.DO.M(375028), 0, HQ.Checked ? global::A.DO.M(6381) : global::A.DO.M(19347));

        amount = 0;
        if (RW.Text.Length != 0)
          double.TryParse(RW.Text, out amount);
        UD.HP(global::A.DO.M(26274), global::A.DO.M(375006), 0, amount);
        UD.HP(global::A.DO.M(26274), global::A.DO.M(375045), 0, TQ.Checked ? global::A.DO.M(6381) : global::A.DO.M(19347));
        // When FT is false, the AQ/SQ keys are saved as 0 and their flags as DO.M(19347), whatever
        // the boxes contain. SQ's amount goes to key 369341 and AQ's to 369352.
        if (FT) {
          amount = 0;
          if (SQ.Text.Length != 0)
            double.TryParse(SQ.Text, out amount);
          UD.HP(global::A.DO.M(26274), global::A.DO.M(375062), 0, EQ.Checked ? global::A.DO.M(6381) : global::A.DO.M(19347));
          UD.HP(global::A.DO.M(26274), global::A.DO.M(369341), 0, amount);

          amount = 0;
          if (AQ.Text.Length != 0)
            double.TryParse(AQ.Text, out amount);
          UD.HP(global::A.DO.M(26274), global::A.DO.M(369352), 0, amount);

          UD.HP(global::A.DO.M(26274), global::A.DO.M(375079), 0, BW.Checked ? global::A.DO.M(6381) : global::A.DO.M(19347));
        } else {
          UD.HP(global::A.DO.M(26274), global::A.DO.M(369341), 0, 0d);
          UD.HP(global::A.DO.M(26274), global::A.DO.M(369352), 0, 0d);
          UD.HP(global::A.DO.M(26274), global::A.DO.M(375062), 0, global::A.DO.M(19347));
          UD.HP(global::A.DO.M(26274), global::A.DO.M(375079), 0, global::A.DO.M(19347));
        }
      } else {
        // IJ unchecked clears the date and every amount and flag key written in the branch above.
        UD.HP(global::A.DO.M(26), global::A.DO.M(374987), 0, "");
        UD.HP(global::A.DO.M(26274), global::A.DO.M(375017), 0, 0d);
        UD.HP(global::A.DO.M(26274), global::A.DO.M(375006), 0, 0d);
        UD.HP(global::A.DO.M(26274), global::A.DO.M(369341), 0, 0d);
        UD.HP(global::A.DO.M(26274), global::A.DO.M(369352), 0, 0d);
        UD.HP(global::A.DO.M(26274), global::A.DO.M(375028), 0, global::A.DO.M(19347));
        UD.HP(global::A.DO.M(26274), global::A.DO.M(375045), 0, global::A.DO.M(19347));
        UD.HP(global::A.DO.M(26274), global::A.DO.M(375062), 0, global::A.DO.M(19347));
        UD.HP(global::A.DO.M(26274), global::A.DO.M(375079), 0, global::A.DO.M(19347));
      }
    }
    /// <summary>
    /// LQ is only editable while QQ is checked; TF applies the same rule when it loads.
    /// </summary>
    private void ZT(object sender, System.EventArgs e) {
      if (QQ.Checked)
        LQ.Enabled = true;
      else
        LQ.Enabled = false;
    }
    /// <summary>
    /// CQ and VQ are enabled together, following NQ, as TF also does when loading.
    /// </summary>
    private void TT(object sender, System.EventArgs e) {
      if (NQ.Checked) {
        CQ.Enabled = true;
        VQ.Enabled = true;
      } else {
        CQ.Enabled = false;
        VQ.Enabled = false;
      }
    }
    /// <summary>
    /// True when WC has item 0 or 1 selected, or when either of two UD.ZY checks on section
    /// DO.M(17849) succeeds. GT, HT and UB all use this to decide whether the AQ/SQ pair applies.
    /// MF maps the same indexes 0 and 1 to 'M'.
    /// </summary>
    private bool FT {
      get {
        if (WC.SelectedIndex == 0 || WC.SelectedIndex == 1)
          return true;
        if (UD.ZY(global::A.DO.M(17849), global::A.DO.M(369251)) || UD.ZY(global::A.DO.M(17849), global::A.DO.M(28589)))
          return true;
        return false;
      }
    }
    /// <summary>
    /// VJ and CW follow IJ. ZW is shown and enabled only if FT also holds. ZF also sets ZW.Enabled,
    /// so whichever handler ran last decides that value. GT then re-checks the buttons for the new
    /// IJ state.
    /// </summary>
    private void UB(object sender, System.EventArgs e) {
      VJ.Enabled = IJ.Checked;
      CW.Enabled = VJ.Enabled;
      ZW.Visible = ZW.Enabled = VJ.Enabled && FT;
      GT();
    }
    /// <summary>
    /// JJ is usable only while CJ is checked, and HT reads JJ only in that case.
    /// </summary>
    private void EB(object sender, System.EventArgs e) {
      JJ.Enabled = CJ.Checked;
    }
    /// <summary>
    /// Loads the eleven check boxes of the filing, prior, employment and pay groups. All are
    /// cleared first, so at most the boxes matched below end up checked.
    /// </summary>
    private void YB(object sender, System.EventArgs e) {
      // ZR stays true until PB resets it, so repeated calls do not overwrite the user's edits with
      // stored values.
      if (ZR)
        return;
      ZR = true;
      HJ.Checked = false;
      OJ.Checked = false;
      GJ.Checked = false;
      DJ.Checked = false;
      BJ.Checked = false;
      TJ.Checked = false;
      UC.Checked = false;
      HW.Checked = false;
      FN.Checked = false;
      UW.Checked = false;
      TN.Checked = false;
      // With CY set, values come from JRM.V. If its ME field does not equal DO.M(6381), fixed
      // defaults are checked instead: TJ, HW and TN.
      URM user = JRM.V;
      if (CY) {
        if (user.ME.Equals(global::A.DO.M(6381))) {
          string filingOption = user.W;
          if (filingOption != null) {
            if (filingOption == global::A.DO.M(5562))
              HJ.Checked = true;
            else if (filingOption == global::A.DO.M(5565))
              OJ.Checked = true;
            else if (filingOption == global::A.DO.M(5568))
              GJ.Checked = true;
            else if (filingOption == global::A.DO.M(5571))
              DJ.Checked = true;
          }
          string priorOption = user.Q;
          if (priorOption != null) {
            if (priorOption == global::A.DO.M(375096))
              BJ.Checked = true;
            else if (priorOption == global::A.DO.M(375105))
              TJ.Checked = true;
          }
          string employmentOption = user.L;
          if (employmentOption != null) {
            if (employmentOption == global::A.DO.M(375096))
              UC.Checked = true;
            else if (employmentOption == global::A.DO.M(375105))
              HW.Checked = true;
          }
        } else {
          TJ.Checked = true;
          HW.Checked = true;
          TN.Checked = true;
        }
      } else {
        // Without CY, the UD section DO.M(39298) is used. These comparison values are the same
        // strings PB writes, so a save followed by a load restores the same boxes. For example, BJ
        // and UC correspond to DO.M(5565), and TJ and HW to DO.M(5568).
        string filingOption = UD.GA(global::A.DO.M(39298), global::A.DO.M(375118));
        if (filingOption.Equals(global::A.DO.M(375125)))
          HJ.Checked = true;
        else if (filingOption.Equals(global::A.DO.M(375130)))
          OJ.Checked = true;
        else if (filingOption.Equals(global::A.DO.M(375135)))
          GJ.Checked = true;
        else if (filingOption.Equals(global::A.DO.M(375140)))
          DJ.Checked = true;
        string priorOption = UD.GA(global::A.DO.M(39298), global::A.DO.M(375145));
        if (priorOption.Equals(global::A.DO.M(5565)))
          BJ.Checked = true;
        else if (priorOption.Equals(global::A.DO.M(5568)))
          TJ.Checked = true;
        string employmentOption = UD.GA(global::A.DO.M(39298), global::A.DO.M(375152));
        if (employmentOption.Equals(global::A.DO.M(5565)))
          UC.Checked = true;
        else if (employmentOption.Equals(global::A.DO.M(5568)))
          HW.Checked = true;
        // Pay type 1 checks UW and restores MC's date, 2 checks FN, and any other value checks TN.
        // This mirrors the 1/2/0 that PB writes.
        int payType = UD.NA(global::A.DO.M(39298), global::A.DO.M(375159));
        switch (payType) {
          case 1:
            string payDate = UD.GA(global::A.DO.M(39298), global::A.DO.M(375172));
            // The eight characters are read as four year digits, two month digits and two day
            // digits, the order PB builds them in. Non-digits make Convert.ToInt32 throw. An
            // impossible month or day makes the DateTime constructor throw.
            if (payDate.Length == 8) {
              int year = Convert.ToInt32(payDate.Substring(0, 4));
              int month = Convert.ToInt32(payDate.Substring(4, 2));
              int day = Convert.ToInt32(payDate.Substring(6, 2));
              MC.Value = new System.DateTime(year, month, day);
            }
            UW.Checked = true;
            break;
          case 2:
            FN.Checked = true;
            break;
          default:
            TN.Checked = true;
            break;
        }
      }
    }
    /// <summary>
    /// Writes the check box groups back to section DO.M(39298) and clears ZR so the next YB reloads
    /// from storage.
    /// </summary>
    private void PB(object sender, System.EventArgs e) {
      ZR = false;
      // DO.M(16827) is kept when no filing box is checked. It then drives both derived flags below
      // to DO.M(19347).
      string option = global::A.DO.M(16827);
      if (HJ.Checked)
        option = global::A.DO.M(375125);
      else if (OJ.Checked)
        option = global::A.DO.M(375130);
      else if (GJ.Checked)
        option = global::A.DO.M(375135);
      else if (DJ.Checked)
        option = global::A.DO.M(375140);
      UD.HP(global::A.DO.M(39298), global::A.DO.M(375118), option);
      // Two derived flags: HJ or GJ sets key 375189 on and 375202 off, while OJ or DJ does the
      // reverse.
      if (!option.Equals(global::A.DO.M(16827))) {
        if (option.Equals(global::A.DO.M(375125)) || option.Equals(global::A.DO.M(375135))) {
          UD.HP(global::A.DO.M(39298), global::A.DO.M(375189), global::A.DO.M(6381));
          UD.HP(global::A.DO.M(39298), global::A.DO.M(375202), global::A.DO.M(19347));
        } else {
          UD.HP(global::A.DO.M(39298), global::A.DO.M(375189), global::A.DO.M(19347));
          UD.HP(global::A.DO.M(39298), global::A.DO.M(375202), global::A.DO.M(6381));
        }
      } else {
        UD.HP(global::A.DO.M(39298), global::A.DO.M(375189), global::A.DO.M(19347));
        UD.HP(global::A.DO.M(39298), global::A.DO.M(375202), global::A.DO.M(19347));
      }
      // DO.M(2461) is stored when neither box of a two-box group is checked.
      option = global::A.DO.M(2461);
      if (BJ.Checked)
        option = global::A.DO.M(5565);
      else if (TJ.Checked)
        option = global::A.DO.M(5568);
      UD.HP(global::A.DO.M(39298), global::A.DO.M(375145), option);
      option = global::A.DO.M(2461);
      if (UC.Checked)
        option = global::A.DO.M(5565);
      else if (HW.Checked)
        option = global::A.DO.M(5568);
      UD.HP(global::A.DO.M(39298), global::A.DO.M(375152), option);
      // Month and day are padded to two characters before being joined to the year, giving the
      // eight-character form YB and TF parse.
      if (UW.Checked) {
        string year = MC.Value.Year.ToString();
        string month = MC.Value.Month.ToString();
        if (month.Length == 1)
          month = global::A.DO.M(2461) + month;
        string day = MC.Value.Day.ToString();
        if (day.Length == 1)
          day = global::A.DO.M(2461) + day;
        UD.HP(global::A.DO.M(39298), global::A.DO.M(375172), year + month + day);
        UD.HP(global::A.DO.M(39298), global::A.DO.M(375159), 1);
        UD.HP(global::A.DO.M(39298), global::A.DO.M(375215), global::A.DO.M(6381));
      } else if (FN.Checked) {
        UD.HP(global::A.DO.M(39298), global::A.DO.M(375159), 2);
        UD.HP(global::A.DO.M(39298), global::A.DO.M(375215), global::A.DO.M(6381));
        // FN stores pay type 2 with the current year followed by DO.M(375226) as the date. With
        // neither UW nor FN checked, type 0 and an empty date are stored.
        UD.HP(global::A.DO.M(39298), global::A.DO.M(375172), Convert.ToString(System.DateTime.Now.Year) + global::A.DO.M(375226));
      } else {
        UD.HP(global::A.DO.M(39298), global::A.DO.M(375159), 0);
        UD.HP(global::A.DO.M(39298), global::A.DO.M(375215), global::A.DO.M(19347));
        UD.HP(global::A.DO.M(39298), global::A.DO.M(375172), "");
      }
    }
    /// <summary>
    /// SB, XB, KB and VB make HJ, OJ, GJ and DJ act as a group with at most one checked. A box only
    /// clears the others when it becomes checked, so unchecking it leaves none selected. PB handles
    /// that case.
    /// </summary>
    private void SB(object sender, System.EventArgs e) {
      if (HJ.Checked) {
        OJ.Checked = false;
        GJ.Checked = false;
        DJ.Checked = false;
      }
    }
    private void XB(object sender, System.EventArgs e) {
      if (OJ.Checked) {
        HJ.Checked = false;
        GJ.Checked = false;
        DJ.Checked = false;
      }
    }
    private void KB(object sender, System.EventArgs e) {
      if (GJ.Checked) {
        HJ.Checked = false;
        OJ.Checked = false;
        DJ.Checked = false;
      }
    }
    private void VB(object sender, System.EventArgs e) {
      if (DJ.Checked) {
        HJ.Checked = false;
        OJ.Checked = false;
        GJ.Checked = false;
      }
    }
    /// <summary>
    /// JB/CB pair BJ with TJ, and IB/WB pair UC with HW, the same way: checking one clears the
    /// other.
    /// </summary>
    private void JB(object sender, System.EventArgs e) {
      if (BJ.Checked) {
        TJ.Checked = false;
      }
    }
    private void CB(object sender, System.EventArgs e) {
      if (TJ.Checked) {
        BJ.Checked = false;
      }
    }
    private void IB(object sender, System.EventArgs e) {
      if (UC.Checked) {
        HW.Checked = false;
      }
    }
    private void WB(object sender, System.EventArgs e) {
      if (HW.Checked) {
        UC.Checked = false;
      }
    }
    /// <summary>
    /// On OK, the colour is applied to QI and to the static Crownwood TabControl.ThemeColor, stored
    /// as an ARGB integer, and the form is repainted. The dialog is disposed whether or not OK was
    /// chosen.
    /// </summary>
    private void QB(object sender, System.EventArgs e) {
      System.Windows.Forms.ColorDialog dialog = new System.Windows.Forms.ColorDialog();
      if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK) {
        QI.BackColor = dialog.Color;
        Crownwood.Magic.Controls.TabControl.ThemeColor = dialog.Color;
        UD.HP(global::A.DO.M(26), global::A.DO.M(39266), 0, dialog.Color.ToArgb());
        Refresh();
      }
      dialog.Dispose();
    }
    private void RB(object sender, System.EventArgs e) {
      System.Windows.Forms.ColorDialog dialog = new System.Windows.Forms.ColorDialog();
      if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK) {
        WI.BackColor = dialog.Color;
        // RB saves with the extra index from UD.BY and skips saving when it is -1. WI's colour is
        // still changed in that case.
        int index = UD.BY;
        if (index != -1)
          UD.HP(index, global::A.DO.M(26), global::A.DO.M(39266), 0, dialog.Color.ToArgb());
      }
      dialog.Dispose();
    }
    /// <summary>
    /// DB through UF share one pattern. While FL is false, the first handler to run sets FL, calls
    /// BG with its own key and field, then calls ER.WE with the same key. None of the nine handlers
    /// acts while FL stays true.
    /// </summary>
    private void DB(object sender, System.EventArgs e) {
      if (!FL) {
        FL = true;
        BG(global::A.DO.M(24896), UN);
        ER.WE(false, global::A.DO.M(24896));
      }
    }
    private void GB(object sender, System.EventArgs e) {
      if (!FL) {
        FL = true;
        BG(global::A.DO.M(24903), EN);
        ER.WE(false, global::A.DO.M(24903));
      }
    }
    private void OB(object sender, System.EventArgs e) {
      if (!FL) {
        FL = true;
        BG(global::A.DO.M(24910), GN);
        ER.WE(false, global::A.DO.M(24910));
      }
    }
    private void HB(object sender, System.EventArgs e) {
      if (!FL) {
        FL = true;
        BG(global::A.DO.M(24917), YN);
        ER.WE(false, global::A.DO.M(24917));
      }
    }
    private void ZB(object sender, System.EventArgs e) {
      if (!FL) {
        FL = true;
        BG(global::A.DO.M(24924), MN);
        ER.WE(false, global::A.DO.M(24924));
      }
    }
    private void TB(object sender, System.EventArgs e) {
      if (!FL) {
        FL = true;
        BG(global::A.DO.M(24954), PN);
        ER.WE(false, global::A.DO.M(24954));
      }
    }
    private void BB(object sender, System.EventArgs e) {
      if (!FL) {
        FL = true;
        BG(global::A.DO.M(24963), AN);
        ER.WE(false, global::A.DO.M(24963));
      }
    }
    private void FB(object sender, System.EventArgs e) {
      if (!FL) {
        FL = true;
        BG(global::A.DO.M(24990), XN);
        ER.WE(false, global::A.DO.M(24990));
      }
    }
    private void UF(object sender, System.EventArgs e) {
      if (!FL) {
        FL = true;
        BG(global::A.DO.M(25008), KN);
        ER.WE(false, global::A.DO.M(25008));
      }
    }
    private void YF(object sender, System.EventArgs e) {
      bool showHelp = VN.GetShowHelp(this);
    }
    /// <summary>
    /// Opens AR modally, seeded with 'M' for WC indexes 0 and 1, 'W' for index 2 and 'S' otherwise.
    /// EE is read again afterwards, so the dialog's choice, not the seed, picks the branch.
    /// </summary>
    private void MF(object sender, System.EventArgs e) {
      AR dialog = new AR();
      if (WC.SelectedIndex == 0 || WC.SelectedIndex == 1)
        dialog.EE = 'M';
      else if (WC.SelectedIndex == 2)
        dialog.EE = 'W';
      else
        dialog.EE = 'S';
      dialog.ShowDialog(this);
      if (dialog.EE == 'S' && UD.ZY(global::A.DO.M(17849), global::A.DO.M(28589))) {
        global::A.MK.OM();
        // The loop calls MK.OM again and shows an error each time the DO.M(19196) value is near
        // zero by PF's test and the DO.M(28604) value does not start with DO.M(297). It exits only
        // when one of those stops being true.
        while (PF(UD.WA(global::A.DO.M(26), global::A.DO.M(19196))) && !UD.HA(global::A.DO.M(26), global::A.DO.M(28604)).ToString().StartsWith(global::A.DO.M(297))) {
          MessageBox.Show(this, OBY.W((DBY)60), global::A.DO.M(15070) + HRM.A, MessageBoxButtons.OK, MessageBoxIcon.Hand);
          global::A.MK.OM();
        }
        if (!UD.ZY(global::A.DO.M(17849), global::A.DO.M(370663))) {
          CX.Enabled = true;
          CC.Enabled = false;
        } else {
          CX.Enabled = false;
          CC.Enabled = false;
        }
      } else if (dialog.EE == 'W' && UD.ZY(global::A.DO.M(17849), global::A.DO.M(369251))) {
        CX.Enabled = true;
        // In the 'W' case, ZO, JG and LZ run only when CY is set and CC is unchecked.
        if (CY && !CC.Checked) {
          ZO();
          JG();
          LZ();
        }
      }
      dialog.Dispose();
    }
    /// <summary>
    /// Treats values strictly between -0.000001 and 0.000001 as zero. For example, 5e-7 returns
    /// true, 0.001 returns false, and exactly 1e-6 returns false.
    /// </summary>
    private bool PF(double value) {
      return value > -1e-06 && value < 1e-06;
    }
    private void AF(object sender, System.EventArgs e) {
    }
    /// <summary>
    /// SF, XF and KF keep UW, FN and TN down to at most one checked. SF also enables MC only while
    /// UW is checked, since MC holds the date PB saves for UW.
    /// </summary>
    private void SF(object sender, System.EventArgs e) {
      MC.Enabled = UW.Checked;
      if (UW.Checked) {
        TN.Checked = false;
        FN.Checked = false;
      }
    }
    private void XF(object sender, System.EventArgs e) {
      if (FN.Checked) {
        TN.Checked = false;
        UW.Checked = false;
      }
    }
    private void KF(object sender, System.EventArgs e) {
      if (TN.Checked) {
        FN.Checked = false;
        UW.Checked = false;
      }
    }
    private void VF(object sender, System.EventArgs e) {
      PW.Enabled = AW.Checked;
    }
    /// <summary>
    /// Lets through digits and control keys such as Backspace, and rejects everything else. A '0'
    /// is rejected only when the box is empty, so "0" cannot be typed first but "10" can. The check
    /// uses the whole text, not the caret, so a 0 typed in front of existing digits is accepted.
    /// </summary>
    private void JF(object sender, System.Windows.Forms.KeyPressEventArgs e) {
      System.Windows.Forms.TextBox box = sender as System.Windows.Forms.TextBox;
      if (Char.IsDigit(e.KeyChar) || Char.IsControl(e.KeyChar)) {
        e.Handled = false;
        if (box != null && box.Text.Length == 0 && e.KeyChar == '0')
          e.Handled = true;
      } else
        e.Handled = true;
    }
    /// <summary>
    /// Uses altMessage with suffix DO.M(375235) when JRM.C equals (BLM)1, otherwise message with
    /// suffix DO.M(375371). HF chooses its help file on the same condition.
    /// </summary>
    private void CF(string message, string altMessage) {
      if (JRM.C == (BLM)1) {
        System.Windows.Forms.MessageBox.Show(altMessage + global::A.DO.M(375235));
        return;
      }
      System.Windows.Forms.MessageBox.Show(message + global::A.DO.M(375371));
    }
    /// <summary>
    /// IF, WF and QF test the trimmed text but remove every match from the untrimmed text. The
    /// warning is shown through CF before the text changes. WF and QF share one pattern.
    /// </summary>
    private void IF(object sender, System.EventArgs e) {
      string pattern = global::A.DO.M(375458);
      System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(pattern);
      if (regex.IsMatch(SC.Text.Trim())) {
        CF(global::A.DO.M(375545), global::A.DO.M(375576));
        SC.Text = System.Text.RegularExpressions.Regex.Replace(SC.Text, pattern, string.Empty);
      }
    }
    private void WF(object sender, System.EventArgs e) {
      string pattern = global::A.DO.M(375617);
      System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(pattern);
      if (regex.IsMatch(QY.Text.Trim())) {
        CF(global::A.DO.M(375696), global::A.DO.M(375719));
        QY.Text = System.Text.RegularExpressions.Regex.Replace(QY.Text, pattern, string.Empty);
      }
    }
    private void QF(object sender, System.EventArgs e) {
      string pattern = global::A.DO.M(375617);
      System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(pattern);
      if (regex.IsMatch(RY.Text.Trim())) {
        CF(global::A.DO.M(375726), global::A.DO.M(375745));
        RY.Text = System.Text.RegularExpressions.Regex.Replace(RY.Text, pattern, string.Empty);
      }
    }
    /// <summary>
    /// RF, DF, GF and OF use one pattern and also react to a leading DO.M(10012). After matches are
    /// removed, one character is cut from the front if the trimmed text still starts with it. RF
    /// and GF share one message pair, and DF and OF share the other.
    /// </summary>
    private void RF(object sender, System.EventArgs e) {
      string pattern = global::A.DO.M(375756);
      System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(pattern);
      if (regex.IsMatch(XE.Text.Trim()) || XE.Text.Trim().StartsWith(global::A.DO.M(10012))) {
        CF(global::A.DO.M(375821), global::A.DO.M(375850));
        XE.Text = System.Text.RegularExpressions.Regex.Replace(XE.Text, pattern, string.Empty);
        if (XE.Text.Trim().StartsWith(global::A.DO.M(10012))) {
          XE.Text = XE.Text.Substring(1);
        }
      }
    }
    private void DF(object sender, System.EventArgs e) {
      string pattern = global::A.DO.M(375756);
      System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(pattern);
      if (regex.IsMatch(KE.Text.Trim()) || KE.Text.Trim().StartsWith(global::A.DO.M(10012))) {
        CF(global::A.DO.M(375863), global::A.DO.M(375890));
        KE.Text = System.Text.RegularExpressions.Regex.Replace(KE.Text, pattern, string.Empty);
        if (KE.Text.Trim().StartsWith(global::A.DO.M(10012))) {
          KE.Text = KE.Text.Substring(1);
        }
      }
    }
    private void GF(object sender, System.EventArgs e) {
      string pattern = global::A.DO.M(375756);
      System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(pattern);
      if (regex.IsMatch(ZX.Text.Trim()) || ZX.Text.Trim().StartsWith(global::A.DO.M(10012))) {
        CF(global::A.DO.M(375821), global::A.DO.M(375850));
        ZX.Text = System.Text.RegularExpressions.Regex.Replace(ZX.Text, pattern, string.Empty);
        if (ZX.Text.Trim().StartsWith(global::A.DO.M(10012))) {
          ZX.Text = ZX.Text.Substring(1);
        }
      }
      // GF and OF call LZ after every change, whether or not anything was removed.
      LZ();
    }
    private void OF(object sender, System.EventArgs e) {
      string pattern = global::A.DO.M(375756);
      System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(pattern);
      if (regex.IsMatch(FX.Text.Trim()) || FX.Text.Trim().StartsWith(global::A.DO.M(10012))) {
        CF(global::A.DO.M(375863), global::A.DO.M(375890));
        FX.Text = System.Text.RegularExpressions.Regex.Replace(FX.Text, pattern, string.Empty);
        if (FX.Text.Trim().StartsWith(global::A.DO.M(10012))) {
          FX.Text = FX.Text.Substring(1);
        }
      }
      LZ();
    }
    private void HF(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
      if (JRM.C == (BLM)1) {
        System.Windows.Forms.Help.ShowHelp(this, global::A.DO.M(333958));
        return;
      }

      System.Windows.Forms.Help.ShowHelp(this, global::A.DO.M(350954));
    }
    private void ZF(object sender, System.EventArgs e) {
      ZW.Enabled = GW.Checked;
      OW.Enabled = GW.Checked;
    }
    /// <summary>
    /// Loads two dates from section DO.M(26). The first is an eight-character year, month, day
    /// string. If its length is not 8, QQ and LQ are turned off.
    /// </summary>
    private void TF(object sender, System.EventArgs e) {
      string date = UD.HA(global::A.DO.M(26), global::A.DO.M(374564)).ToString();
      if (date.Length == 8) {
        int month = Convert.ToInt32(date.Substring(4, 2));
        int day = Convert.ToInt32(date.Substring(6, 2));
        int year = Convert.ToInt32(date.Substring(0, 4));
        QQ.Checked = true;
        LQ.Value = new DateTime(year, month, day);
      } else {
        QQ.Checked = false;
        LQ.Enabled = false;
      }
      date = UD.HA(global::A.DO.M(26), global::A.DO.M(375909)).ToString();
      if (date.Length == 8) {
        int month = Convert.ToInt32(date.Substring(4, 2));
        int day = Convert.ToInt32(date.Substring(6, 2));
        NQ.Checked = true;
        // The second value supplies only month and day, with the year taken from HRM.M. VQ is
        // filled by formatting another DO.M(26) value through DO.M(307).
        CQ.Value = new DateTime(HRM.M, month, day);
        VQ.Text = string.Format(global::A.DO.M(307), UD.HA(global::A.DO.M(26), global::A.DO.M(375938)).ToString());
      } else {
        NQ.Checked = false;
        CQ.Enabled = false;
        VQ.Text = "";
      }
    }
  }
}
