/*
 * Loads and saves the answers of several wizard pages of the WK form, moving values between
 * Windows Forms controls and the UD store. UD is read with WA for numbers and HA for other values,
 * and written with HP, each value keyed by a section and a key from DO.M. Most handlers come in
 * load/save pairs: the load handler is guarded by a bool (GL, OL, HL, ZL or TL), reads stored
 * values once and sets the wizard R's Next and Finish buttons; the matching save handler clears
 * that bool and, unless VY is set, writes the controls back. Two pages share one uint bit set of
 * CK flags stored as a double under one key, and each page clears and rewrites only its own bits.
 * A last group of handlers, guarded by FL, builds or reuses a JX helper in ER through BG and
 * records each form name in UR, which HG exposes.
 */
using System;
using System.Windows.Forms;
using Crownwood.Magic.Controls;

namespace A
{
	public partial class WK : Form
	{
		/// <summary>
		/// Writes this page's controls back to UD and clears GL so that CG reloads on the next
		/// call. GL is cleared before the VY check, so even when VY skips the save, the next CG
		/// call still reloads.
		/// </summary>
		private void KG(object sender, EventArgs e)
		{
			this.GL = false;

			if (VY)
			{
				return;
			}

			// When WC's selected index is other than 0 or 1 and both ZY checks fail, stored values
			// are reset to defaults and nothing is read from the controls.
			if (WC.SelectedIndex != 0 && WC.SelectedIndex != 1 &&
				!this.UD.ZY(global::A.DO.M(17849), global::A.DO.M(369251)) &&
				!this.UD.ZY(global::A.DO.M(17849), global::A.DO.M(28589)))
			{
				// Reset values: the SM key gets its unticked value DO.M(369303), numbers become
				// 0.0 or 0 and texts become empty, which JG shows as blank boxes and an unticked
				// GW; two keys in section DO.M(26274) are zeroed too.
				this.UD.HP(global::A.DO.M(26), global::A.DO.M(369266), 0, global::A.DO.M(369303));
				this.UD.HP(global::A.DO.M(26), global::A.DO.M(19196), 0, 0.0);
				this.UD.HP(global::A.DO.M(26), global::A.DO.M(30309), 0, "");
				this.UD.HP(global::A.DO.M(26), global::A.DO.M(19328), 0, 0);
				this.UD.HP(global::A.DO.M(26), global::A.DO.M(369046), 0, "");
				this.UD.HP(global::A.DO.M(26), global::A.DO.M(37373), 0, 0.0);
				this.UD.HP(global::A.DO.M(26), global::A.DO.M(37394), 0, 0.0);
				this.UD.HP(global::A.DO.M(26), global::A.DO.M(230807), 0, 0.0);
				this.UD.HP(global::A.DO.M(26), global::A.DO.M(230864), 0, 0.0);
				this.UD.HP(global::A.DO.M(26), global::A.DO.M(369310), 0, "");
				this.UD.HP(global::A.DO.M(26274), global::A.DO.M(369341), 0, 0.0);
				this.UD.HP(global::A.DO.M(26274), global::A.DO.M(369352), 0, 0.0);
				return;
			}

			// SM and GS are each stored as one of two marker values, which JG compares against
			// when ticking them again.
			string value = this.SM.Checked ? global::A.DO.M(369363) : global::A.DO.M(369303);
			this.UD.HP(global::A.DO.M(26), global::A.DO.M(369266), 0, value);
			value = this.GS.Checked ? global::A.DO.M(6381) : global::A.DO.M(19347);
			this.UD.HP(global::A.DO.M(26), global::A.DO.M(28604), 0, value);
			double amount = 0.0;

			// An empty or unparsable AM leaves amount at 0.0, so either case stores zero for this
			// key.
			if (AM.Text.Length > 0)
			{
				try
				{
					amount = global::A.SG.W(AM.Text);
				}
				catch
				{
				}
			}

			// SY is raised only when the stored amount changes. For example, stored 12.5 and typed
			// 12.5 leaves SY as it was, while text that fails to parse stores 0.0 and raises SY if
			// the stored value was non-zero.
			if (this.UD.WA(global::A.DO.M(26), global::A.DO.M(19196)) != amount)
			{
				this.SY = true;
				this.UD.HP(global::A.DO.M(26), global::A.DO.M(19196), 0, amount);
			}

			// For VV, JV, YJ and PJ an empty box stores 0.0, but text that SG.W rejects skips the
			// write and keeps whatever was stored before.
			if (this.VV.Text.Length > 0)
			{
				amount = 0.0;

				try
				{
					amount = global::A.SG.W(this.VV.Text);
					this.UD.HP(global::A.DO.M(26), global::A.DO.M(37373), 0, amount);
				}
				catch
				{
				}
			}
			else
			{
				this.UD.HP(global::A.DO.M(26), global::A.DO.M(37373), 0, 0.0);
			}

			if (this.JV.Text.Length > 0)
			{
				amount = 0.0;

				try
				{
					amount = global::A.SG.W(this.JV.Text);
					this.UD.HP(global::A.DO.M(26), global::A.DO.M(37394), 0, amount);
				}
				catch
				{
				}
			}
			else
			{
				this.UD.HP(global::A.DO.M(26), global::A.DO.M(37394), 0, 0.0);
			}

			if (YJ.Text.Length > 0)
			{
				amount = 0.0;

				try
				{
					amount = global::A.SG.W(YJ.Text);
					this.UD.HP(global::A.DO.M(26), global::A.DO.M(230807), 0, amount);
				}
				catch
				{
				}
			}
			else
			{
				this.UD.HP(global::A.DO.M(26), global::A.DO.M(230807), 0, 0.0);
			}

			if (PJ.Text.Length > 0)
			{
				amount = 0.0;

				try
				{
					amount = global::A.SG.W(PJ.Text);
					this.UD.HP(global::A.DO.M(26), global::A.DO.M(230864), 0, amount);
				}
				catch
				{
				}
			}
			else
			{
				this.UD.HP(global::A.DO.M(26), global::A.DO.M(230864), 0, 0.0);
			}

			// The date is saved only when GW is ticked: month then day, each prefixed with
			// DO.M(2461) when below 10. JG reads back only a four-character value, taking the
			// first two characters as month and the next two as day; any other length unticks GW.
			if (this.GW.Checked)
			{
				int month = this.OW.Value.Month;
				string date = month < 10 ? global::A.DO.M(2461) : "";
				date += Convert.ToString(this.OW.Value.Month);
				date += this.OW.Value.Day < 10 ? global::A.DO.M(2461) : "";
				date += Convert.ToString(this.OW.Value.Day);
				this.UD.HP(global::A.DO.M(26), global::A.DO.M(369310), 0, date);
			}
			else
			{
				// An empty value marks no date; JG then unticks GW and disables ZW.
				this.UD.HP(global::A.DO.M(26), global::A.DO.M(369310), 0, "");
			}
		}

		/// <summary>
		/// Runs on AM changes: a non-empty amount unticks GS before MG runs.
		/// </summary>
		private void VG(object sender, EventArgs e)
		{
			if (AM.Text.Length > 0)
			{
				if (this.GS.Checked)
				{
					this.GS.Checked = false;
				}
			}

			this.MG();
		}

		/// <summary>
		/// Fills this page's controls from UD, the reverse of KG, then calls MG. Stored zero
		/// amounts show as empty boxes rather than a formatted 0.
		/// </summary>
		private void JG()
		{
			string value;
			double amount = this.UD.WA(global::A.DO.M(26), global::A.DO.M(19196));
			AM.Text = global::A.SG.N(amount);

			// The second test also catches negatives: -5 is below 0.0001, so AM is blanked and GS
			// comes from its stored value. GS stays unticked when that value is empty or equals
			// DO.M(19347), the value KG writes for an unticked GS.
			if (amount == 0.00 || amount < 0.0001)
			{
				AM.Text = "";
				value = this.UD.HA(global::A.DO.M(26), global::A.DO.M(28604)).ToString();
				this.GS.Checked = value.Length != 0 && !value.Equals(global::A.DO.M(19347));
			}
			else
			{
				// Any stored amount of 0.0001 or more forces GS off.
				this.GS.Checked = false;
			}

			value = this.UD.HA(global::A.DO.M(26), global::A.DO.M(369266)).ToString();
			this.SM.Checked = value.Equals(global::A.DO.M(369363));

			amount = this.UD.WA(global::A.DO.M(26), global::A.DO.M(37373));

			// Non-zero values go through the DO.M(307) format string; zero shows an empty box,
			// which KG turns back into 0.0.
			if (amount != 0.00)
			{
				this.VV.Text = string.Format(global::A.DO.M(307), amount);
			}
			else
			{
				this.VV.Text = "";
			}

			amount = this.UD.WA(global::A.DO.M(26), global::A.DO.M(37394));

			if (amount != 0.00)
			{
				this.JV.Text = string.Format(global::A.DO.M(307), amount);
			}
			else
			{
				this.JV.Text = "";
			}

			amount = this.UD.WA(global::A.DO.M(26), global::A.DO.M(230807));

			if (amount != 0.00)
			{
				YJ.Text = string.Format(global::A.DO.M(307), amount);
			}
			else
			{
				YJ.Text = "";
			}

			amount = this.UD.WA(global::A.DO.M(26), global::A.DO.M(230864));

			if (amount != 0.00)
			{
				PJ.Text = string.Format(global::A.DO.M(307), amount);
			}
			else
			{
				PJ.Text = "";
			}

			value = this.UD.HA(global::A.DO.M(26), global::A.DO.M(369310)).ToString();

			// Convert.ToInt32 throws on a non-numeric pair, and the DateTime constructor throws
			// when the day does not exist in that month of year HRM.M, e.g. month 02 with day 30.
			if (value.Length == 4)
			{
				int month = Convert.ToInt32(value.Substring(0, 2));
				int day = Convert.ToInt32(value.Substring(2, 2));
				this.GW.Checked = true;
				this.OW.Value = new DateTime(HRM.M, month, day);
			}
			else
			{
				// Without a stored date GW is unticked and ZW disabled; the date branch above
				// leaves ZW's Enabled state as it was.
				this.GW.Checked = false;
				this.ZW.Enabled = false;
			}

			this.MG();
		}

		/// <summary>
		/// Loads the page once per visit: GL stays true until KG clears it, so repeated calls skip
		/// JG.
		/// </summary>
		private void CG(object sender, EventArgs e)
		{
			if (this.GL)
			{
				return;
			}

			this.GL = true;
			this.JG();
		}

		/// <summary>
		/// Loads two radio pairs once per visit, guarded by OL, which NG clears. Finish is offered
		/// only when CY is false, and NY is taken from KM.
		/// </summary>
		private void IG(object sender, EventArgs e)
		{
			if (this.OL)
			{
				return;
			}

			this.OL = true;

			if (this.CY)
			{
				this.R.EnableFinishButton = WizardControl.Status.No;
			}
			else
			{
				this.R.EnableFinishButton = WizardControl.Status.Yes;
			}

			this.NY = this.KM;
			string value, other;
			value = this.UD.HA(global::A.DO.M(26), global::A.DO.M(22429)).ToString();
			other = this.UD.HA(global::A.DO.M(26), global::A.DO.M(219388)).ToString();
			string answer = this.UD.HA(global::A.DO.M(26274), global::A.DO.M(217276)).ToString();
			// Next is enabled here and disabled below if either stored value matches neither of
			// its pair's two values; an empty value, for example, leaves both radios unticked and
			// Next off.
			this.R.EnableNextButton = WizardControl.Status.Yes;

			// QM and LM mirror key DO.M(22429): DO.M(22555) ticks QM, and DO.M(369392) ticks LM.
			if (value.Equals(global::A.DO.M(22555)))
			{
				this.QM.Checked = true;
				this.LM.Checked = false;
			}
			else if (value.Equals(global::A.DO.M(369392)))
			{
				this.QM.Checked = false;
				this.LM.Checked = true;
			}
			else
			{
				this.QM.Checked = false;
				this.LM.Checked = false;
				this.R.EnableNextButton = WizardControl.Status.No;
			}

			// GM and DM mirror the answer in section DO.M(26274) the same way.
			if (answer.Equals(global::A.DO.M(217307)))
			{
				this.GM.Checked = true;
				this.DM.Checked = false;
			}
			else if (answer.Equals(global::A.DO.M(369409)))
			{
				this.GM.Checked = false;
				this.DM.Checked = true;
			}
			else
			{
				this.GM.Checked = false;
				this.DM.Checked = false;
				this.R.EnableNextButton = WizardControl.Status.No;
			}
		}

		/// <summary>
		/// Saves the two radio pairs, clearing OL first so that IG reloads on the next visit. With
		/// neither QM nor LM ticked, the stored value is left unchanged.
		/// </summary>
		private void NG(object sender, EventArgs e)
		{
			this.OL = false;

			if (VY)
			{
				return;
			}

			string other = this.UD.HA(global::A.DO.M(26), global::A.DO.M(219388)).ToString();
			string answer = this.UD.HA(global::A.DO.M(26274), global::A.DO.M(217276)).ToString();

			if (this.QM.Checked)
			{
				this.UD.HP(global::A.DO.M(26), global::A.DO.M(22429), 0, global::A.DO.M(22555));
			}
			else if (this.LM.Checked)
			{
				this.UD.HP(global::A.DO.M(26), global::A.DO.M(22429), 0, global::A.DO.M(369392));
			}

			// The answer is written only when none is stored yet or the ticked radio differs from
			// the stored one (DM ticked with GM's value stored, or GM ticked with DM's value
			// stored). A stored value that is neither of the two known values is kept as it is.
			if (answer.Length == 0 ||
				(this.DM.Checked && answer.Equals(global::A.DO.M(217307)) || this.GM.Checked && answer.Equals(global::A.DO.M(369409))))
			{
				if (this.GM.Checked)
				{
					this.UD.HP(global::A.DO.M(26274), global::A.DO.M(217276), 0, global::A.DO.M(217307));
				}
				else if (this.DM.Checked)
				{
					this.UD.HP(global::A.DO.M(26274), global::A.DO.M(217276), 0, global::A.DO.M(369409));
				}
			}
		}

		/// <summary>
		/// Loads the PV/MV and BS/TS radio pairs once per visit (HL guard, cleared by QG). An
		/// unknown stored value leaves both radios of a pair unticked, and Next is enabled either
		/// way.
		/// </summary>
		private void WG(object sender, EventArgs e)
		{
			if (this.HL)
			{
				return;
			}

			this.HL = true;
			string value = this.UD.HA(global::A.DO.M(26), global::A.DO.M(369436)).ToString();

			if (value.Equals(global::A.DO.M(369451)))
			{
				this.PV.Checked = true;
				this.MV.Checked = false;
			}
			else if (value.Equals(global::A.DO.M(369464)))
			{
				this.PV.Checked = false;
				this.MV.Checked = true;
			}
			else
			{
				this.PV.Checked = false;
				this.MV.Checked = false;
			}

			value = this.UD.HA(global::A.DO.M(26), global::A.DO.M(369475)).ToString();

			if (value.Equals(global::A.DO.M(369506)))
			{
				this.BS.Checked = true;
				this.TS.Checked = false;
			}
			else if (value.Equals(global::A.DO.M(369523)))
			{
				this.BS.Checked = false;
				this.TS.Checked = true;
			}
			else
			{
				this.BS.Checked = false;
				this.TS.Checked = false;
			}

			this.R.EnableNextButton = WizardControl.Status.Yes;
		}

		private void QG(object sender, EventArgs e)
		{
			this.HL = false;

			if (VY)
			{
				return;
			}

			// Each pair saves its ticked value, or DO.M(369538) when neither radio is ticked,
			// which WG then loads as both unticked.
			if (this.BS.Checked)
			{
				this.UD.HP(global::A.DO.M(26), global::A.DO.M(369475), 0, global::A.DO.M(369506));
			}
			else if (this.TS.Checked)
			{
				this.UD.HP(global::A.DO.M(26), global::A.DO.M(369475), 0, global::A.DO.M(369523));
			}
			else
			{
				this.UD.HP(global::A.DO.M(26), global::A.DO.M(369475), 0, global::A.DO.M(369538));
			}

			if (this.PV.Checked)
			{
				// PV and MV are written through the HP overload without the index argument, unlike
				// the other writes here.
				this.UD.HP(global::A.DO.M(26), global::A.DO.M(369436), global::A.DO.M(369451));
			}
			else if (this.MV.Checked)
			{
				this.UD.HP(global::A.DO.M(26), global::A.DO.M(369436), global::A.DO.M(369464));
			}
			else
			{
				this.UD.HP(global::A.DO.M(26), global::A.DO.M(369436), global::A.DO.M(369538));
			}
		}

		/// <summary>
		/// Loads the checklist page once per visit (ZL guard, cleared by GG); ER.L() runs first
		/// when a JX helper exists.
		/// </summary>
		private void RG(object sender, EventArgs e)
		{
			if (this.ZL)
			{
				return;
			}

			if (this.ER != null)
			{
				this.ER.L();
			}

			this.ZL = true;
			this.R.EnableNextButton = WizardControl.Status.Yes;
			this.R.EnableFinishButton = WizardControl.Status.Yes;

			// The bit set is stored as a double and cast back to uint; BL keeps the loaded value.
			uint flags = (uint)this.UD.WA(global::A.DO.M(26), global::A.DO.M(369547));
			this.BL = flags;

			try
			{
				// Each item shows one CK bit. Items 14 and 15 map to RE and Z, out of line order,
				// and GG uses the same mapping. If any call throws, for example for an index past
				// the list's item count, the remaining items are skipped and the exception is
				// swallowed.
				this.NV.SetItemChecked(0, (flags & WK.CK.U) == 0 ? false : true);
				this.NV.SetItemChecked(1, (flags & WK.CK.M) == 0 ? false : true);
				this.NV.SetItemChecked(2, (flags & WK.CK.A) == 0 ? false : true);
				this.NV.SetItemChecked(3, (flags & WK.CK.S) == 0 ? false : true);
				this.NV.SetItemChecked(4, (flags & WK.CK.K) == 0 ? false : true);
				this.NV.SetItemChecked(5, (flags & WK.CK.V) == 0 ? false : true);
				this.NV.SetItemChecked(6, (flags & WK.CK.C) == 0 ? false : true);
				this.NV.SetItemChecked(7, (flags & WK.CK.N) == 0 ? false : true);
				this.NV.SetItemChecked(8, (flags & WK.CK.W) == 0 ? false : true);
				this.NV.SetItemChecked(9, (flags & WK.CK.Q) == 0 ? false : true);
				this.NV.SetItemChecked(10, (flags & WK.CK.L) == 0 ? false : true);
				this.NV.SetItemChecked(11, (flags & WK.CK.R) == 0 ? false : true);
				this.NV.SetItemChecked(12, (flags & WK.CK.D) == 0 ? false : true);
				this.NV.SetItemChecked(13, (flags & WK.CK.O) == 0 ? false : true);
				this.NV.SetItemChecked(15, (flags & WK.CK.Z) == 0 ? false : true);
				this.NV.SetItemChecked(14, (flags & WK.CK.RE) == 0 ? false : true);
				this.DV.SetItemChecked(0, (flags & WK.CK.SE) == 0 ? false : true);
				this.DV.SetItemChecked(1, (flags & WK.CK.XE) == 0 ? false : true);
				this.DV.SetItemChecked(2, (flags & WK.CK.KE) == 0 ? false : true);
				this.DV.SetItemChecked(3, (flags & WK.CK.VE) == 0 ? false : true);
				this.DV.SetItemChecked(4, (flags & WK.CK.JE) == 0 ? false : true);
				this.DV.SetItemChecked(5, (flags & WK.CK.CE) == 0 ? false : true);
				this.DV.SetItemChecked(6, (flags & WK.CK.IE) == 0 ? false : true);
				this.DV.SetItemChecked(7, (flags & WK.CK.NE) == 0 ? false : true);
				this.DV.SetItemChecked(8, (flags & WK.CK.WE) == 0 ? false : true);
				this.DV.SetItemChecked(9, (flags & WK.CK.QE) == 0 ? false : true);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Loads six checkboxes from the same bit set as RG, once per visit (TL guard, cleared by
		/// OG), and enables Next and Finish.
		/// </summary>
		private void DG(object sender, EventArgs e)
		{
			if (this.TL)
			{
				return;
			}

			this.TL = true;
			this.R.EnableNextButton = WizardControl.Status.Yes;
			this.R.EnableFinishButton = WizardControl.Status.Yes;

			uint flags = (uint)this.UD.WA(global::A.DO.M(26), global::A.DO.M(369547));
			this.BL = flags;

			try
			{
				this.PI.Checked = (flags & WK.CK.B) == 0 ? false : true;
				this.MI.Checked = (flags & WK.CK.UE) == 0 ? false : true;
				this.EI.Checked = (flags & WK.CK.EE) == 0 ? false : true;
				this.UI.Checked = (flags & WK.CK.YE) == 0 ? false : true;
				this.YI.Checked = (flags & WK.CK.ME) == 0 ? false : true;
				this.FC.Checked = (flags & WK.CK.AE) == 0 ? false : true;
			}
			catch
			{
			}
		}

		/// <summary>
		/// Saves the checklist page into the shared bit set. Bits of the other page (B, UE, EE, YE,
		/// ME, AE) are not in the cleared mask, so they survive.
		/// </summary>
		private void GG(object sender, EventArgs e)
		{
			this.ZL = false;

			if (VY)
			{
				return;
			}

			uint flags = (uint)this.UD.WA(global::A.DO.M(26), global::A.DO.M(369547));
			// This page's bits are cleared first and then set from the ticked items, so unticking
			// an item clears its saved bit. The set is kept as a double; every uint value converts to
			// a double exactly.
			flags &= ~(WK.CK.U | WK.CK.M | WK.CK.A | WK.CK.S | WK.CK.K | WK.CK.V | WK.CK.C | WK.CK.N |
				WK.CK.W | WK.CK.Q | WK.CK.L | WK.CK.R | WK.CK.D | WK.CK.O | WK.CK.Z | WK.CK.RE |
				WK.CK.SE | WK.CK.XE | WK.CK.KE | WK.CK.VE | WK.CK.JE | WK.CK.CE | WK.CK.IE | WK.CK.NE |
				WK.CK.WE | WK.CK.QE);
			flags |= this.NV.GetItemChecked(0) ? WK.CK.U : 0;
			flags |= this.NV.GetItemChecked(1) ? WK.CK.M : 0;
			flags |= this.NV.GetItemChecked(2) ? WK.CK.A : 0;
			flags |= this.NV.GetItemChecked(3) ? WK.CK.S : 0;
			flags |= this.NV.GetItemChecked(4) ? WK.CK.K : 0;
			flags |= this.NV.GetItemChecked(5) ? WK.CK.V : 0;
			flags |= this.NV.GetItemChecked(6) ? WK.CK.C : 0;
			flags |= this.NV.GetItemChecked(7) ? WK.CK.N : 0;
			flags |= this.NV.GetItemChecked(8) ? WK.CK.W : 0;
			flags |= this.NV.GetItemChecked(9) ? WK.CK.Q : 0;
			flags |= this.NV.GetItemChecked(10) ? WK.CK.L : 0;
			flags |= this.NV.GetItemChecked(11) ? WK.CK.R : 0;
			flags |= this.NV.GetItemChecked(12) ? WK.CK.D : 0;
			flags |= this.NV.GetItemChecked(13) ? WK.CK.O : 0;
			flags |= this.NV.GetItemChecked(15) ? WK.CK.Z : 0;
			flags |= this.NV.GetItemChecked(14) ? WK.CK.RE : 0;
			flags |= this.DV.GetItemChecked(0) ? WK.CK.SE : 0;
			flags |= this.DV.GetItemChecked(1) ? WK.CK.XE : 0;
			flags |= this.DV.GetItemChecked(2) ? WK.CK.KE : 0;
			flags |= this.DV.GetItemChecked(3) ? WK.CK.VE : 0;
			flags |= this.DV.GetItemChecked(4) ? WK.CK.JE : 0;
			flags |= this.DV.GetItemChecked(5) ? WK.CK.CE : 0;
			flags |= this.DV.GetItemChecked(6) ? WK.CK.IE : 0;
			flags |= this.DV.GetItemChecked(7) ? WK.CK.NE : 0;
			flags |= this.DV.GetItemChecked(8) ? WK.CK.WE : 0;
			flags |= this.DV.GetItemChecked(9) ? WK.CK.QE : 0;
			// Written as a double, the form RG and DG read back with WA.
			this.UD.HP(global::A.DO.M(26), global::A.DO.M(369547), 0, (double)flags);
			// Each Tag gets DO.M(297) when its bit is set and DO.M(16794) otherwise, taken from
			// the value just stored.
			this.UE.Tag = (flags & WK.CK.A) != 0 ? global::A.DO.M(297) : global::A.DO.M(16794);
			this.OP.Tag = (flags & WK.CK.S) != 0 ? global::A.DO.M(297) : global::A.DO.M(16794);
			this.HP.Tag = (flags & WK.CK.K) != 0 ? global::A.DO.M(297) : global::A.DO.M(16794);
			this.ZP.Tag = (flags & WK.CK.C) != 0 ? global::A.DO.M(297) : global::A.DO.M(16794);
			this.TP.Tag = (flags & WK.CK.N) != 0 ? global::A.DO.M(297) : global::A.DO.M(16794);
			this.BP.Tag = (flags & WK.CK.W) != 0 ? global::A.DO.M(297) : global::A.DO.M(16794);
			this.FP.Tag = (flags & WK.CK.Q) != 0 ? global::A.DO.M(297) : global::A.DO.M(16794);
			this.EA.Tag = (flags & WK.CK.L) != 0 ? global::A.DO.M(297) : global::A.DO.M(16794);
			this.YA.Tag = (flags & WK.CK.R) != 0 ? global::A.DO.M(297) : global::A.DO.M(16794);
			this.PS.Tag = (flags & WK.CK.M) != 0 ? global::A.DO.M(297) : global::A.DO.M(16794);
			this.XV.Tag = (flags & WK.CK.U) != 0 ? global::A.DO.M(297) : global::A.DO.M(16794);
			this.GV.Tag = (flags & WK.CK.D) != 0 ? global::A.DO.M(297) : global::A.DO.M(16794);
			this.OV.Tag = (flags & WK.CK.O) != 0 ? global::A.DO.M(297) : global::A.DO.M(16794);
			this.HV.Tag = (flags & WK.CK.Z) != 0 ? global::A.DO.M(297) : global::A.DO.M(16794);
			this.VW.Tag = (flags & WK.CK.RE) != 0 ? global::A.DO.M(297) : global::A.DO.M(16794);
			this.FV.Tag = (flags & WK.CK.SE) != 0 ? global::A.DO.M(297) : global::A.DO.M(16794);
			this.DI.Tag = (flags & WK.CK.XE) != 0 ? global::A.DO.M(297) : global::A.DO.M(16794);
			this.GI.Tag = (flags & WK.CK.KE) != 0 ? global::A.DO.M(297) : global::A.DO.M(16794);
			this.DN.Tag = (flags & WK.CK.VE) != 0 ? global::A.DO.M(297) : global::A.DO.M(16794);
			this.OI.Tag = (flags & WK.CK.JE) != 0 ? global::A.DO.M(297) : global::A.DO.M(16794);
			this.HI.Tag = (flags & WK.CK.CE) != 0 ? global::A.DO.M(297) : global::A.DO.M(16794);
			this.ZI.Tag = (flags & WK.CK.IE) != 0 ? global::A.DO.M(297) : global::A.DO.M(16794);
			this.TI.Tag = (flags & WK.CK.NE) != 0 ? global::A.DO.M(297) : global::A.DO.M(16794);
			this.BI.Tag = (flags & WK.CK.WE) != 0 ? global::A.DO.M(297) : global::A.DO.M(16794);
			this.FI.Tag = (flags & WK.CK.QE) != 0 ? global::A.DO.M(297) : global::A.DO.M(16794);
		}

		/// <summary>
		/// Saves the six checkboxes into their own bits of the shared set, keeping the checklist
		/// bits written by GG.
		/// </summary>
		private void OG(object sender, EventArgs e)
		{
			this.TL = false;

			if (VY)
			{
				return;
			}

			// As in GG, this page's bits are cleared first and then set from the ticked boxes.
			uint flags = (uint)this.UD.WA(global::A.DO.M(26), global::A.DO.M(369547));
			flags &= ~(WK.CK.B | WK.CK.EE | WK.CK.UE | WK.CK.YE | WK.CK.ME | WK.CK.AE);
			flags |= this.PI.Checked ? WK.CK.B : 0;
			flags |= this.EI.Checked ? WK.CK.EE : 0;
			flags |= this.MI.Checked ? WK.CK.UE : 0;
			flags |= this.UI.Checked ? WK.CK.YE : 0;
			flags |= this.YI.Checked ? WK.CK.ME : 0;
			flags |= this.FC.Checked ? WK.CK.AE : 0;
			this.UD.HP(global::A.DO.M(26), global::A.DO.M(369547), 0, (double)flags);
			// These Tags follow the checkbox states directly, which equal the bits just set.
			this.JM.Tag = this.PI.Checked ? global::A.DO.M(297) : global::A.DO.M(16794);
			this.CM.Tag = this.EI.Checked ? global::A.DO.M(297) : global::A.DO.M(16794);
			this.PA.Tag = this.MI.Checked ? global::A.DO.M(297) : global::A.DO.M(16794);
			this.NA.Tag = this.YI.Checked ? global::A.DO.M(297) : global::A.DO.M(16794);
			this.AS.Tag = this.UI.Checked ? global::A.DO.M(297) : global::A.DO.M(16794);
			this.EV.Tag = this.FC.Checked ? global::A.DO.M(297) : global::A.DO.M(16794);
			// Clearing FL, reached only when VY is false, lets the next FG, UO, EO, YO, MO or PO
			// call run BG again.
			this.FL = false;
		}

		/// <summary>
		/// Returns the UR collection itself, not a copy, so callers see names BG adds later; the
		/// result is null when UR is null.
		/// </summary>
		public System.Collections.Specialized.StringCollection HG
		{
			get
			{
				return this.UR;
			}
		}

		/// <summary>
		/// Clears FL unless VY is set, re-arming the FL-guarded handlers below.
		/// </summary>
		private void TG(object sender, EventArgs e)
		{
			if (VY)
			{
				return;
			}

			this.FL = false;
		}

		/// <summary>
		/// Enables Next, then keeps an existing ER only when its V equals formName; otherwise a new
		/// JX built on UD and the given panel replaces it. formName is added to UR once: duplicates
		/// are skipped, and nothing is recorded when UR is null.
		/// </summary>
		private void BG(string formName, Panel panel)
		{
			this.R.EnableNextButton = WizardControl.Status.Yes;

			if (this.ER == null || this.ER.V.Equals(formName) == false)
			{
				this.ER = new JX(this.UD, panel);
			}

			if (this.UR != null)
			{
				if (this.UR.Contains(formName) == false)
				{
					this.UR.Add(formName);
				}
			}
		}

		/// <summary>
		/// FL lets this handler and its five siblings run once until TG or OG clears it, and it is
		/// set before BG, so any call while it is true does nothing. Each sibling passes its own
		/// form name and panel to BG, then calls its matching ER method with false.
		/// </summary>
		private void FG(object sender, EventArgs e)
		{
			if (this.FL == false)
			{
				this.FL = true;
				this.BG(global::A.DO.M(19234), this.AA);
				this.ER.D(false);
			}
		}

		private void UO(object sender, EventArgs e)
		{
			if (this.FL == false)
			{
				this.FL = true;
				this.BG(global::A.DO.M(60787), this.ZV);
				this.ER.XE(false);
			}
		}

		private void EO(object sender, EventArgs e)
		{
			if (this.FL == false)
			{
				this.FL = true;
				this.BG(global::A.DO.M(24833), this.TV);
				this.ER.JE(false);
			}
		}

		private void YO(object sender, EventArgs e)
		{
			if (this.FL == false)
			{
				this.FL = true;
				this.BG(global::A.DO.M(24849), this.BV);
				this.ER.NE(false);
			}
		}

		private void MO(object sender, EventArgs e)
		{
			if (this.FL == false)
			{
				this.FL = true;
				this.BG(global::A.DO.M(142717), this.JW);
				this.ER.VE(false);
			}
		}

		/// <summary>
		/// TO.GXE runs on UD before BG only when ZM's selected item equals DO.M(25935); the
		/// comparison uses object Equals, so a selected item that is not an equal string never
		/// matches.
		/// </summary>
		private void PO(object sender, EventArgs e)
		{
			if (this.FL == false)
			{
				this.FL = true;

				if (this.ZM.SelectedItem != null)
				{
					if (this.ZM.SelectedItem.Equals(global::A.DO.M(25935)))
					{
						global::A.TO.GXE(this.UD, global::A.DO.M(24891));
					}
				}

				this.BG(global::A.DO.M(24884), this.UJ);
				// Unlike the sibling handlers, WE also receives the form name.
				this.ER.WE(false, global::A.DO.M(24884));
			}
		}
	}
}
