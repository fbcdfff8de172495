/*
 * Event handlers for the pages of the WK form, which hosts the WizardControl R. They filter
 * keystrokes, fill page controls and read them back, and decide when R's Next button is enabled.
 * Most page handlers come in enter/leave pairs guarded by a bool field. The enter side sets its
 * flag and loads the page once. The leave side clears the flag and, unless VY is set, writes
 * values back through UD.HP or a child control. VY is set only by the closing handler WZ, so once
 * a close is accepted, leave handlers stop saving.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Crownwood.Magic.Controls;

namespace A
{
	public partial class WK : Form
	{		
		/// <summary>
		/// Ten handlers share FL. Whichever runs first sets FL, calls BG with its own string and
		/// control, and calls one ER method with false. Nothing here clears FL, so any later call
		/// of any of the ten does nothing.
		/// </summary>
		private void AO(object sender, EventArgs e)
		{
			if (!FL)
			{
				FL = true;
				BG(global::A.DO.M(60704), XA);
				ER.O(false);
			}
		}

		private void SO(object sender, EventArgs e)
		{
			if (!FL)
			{
				FL = true;
				BG(global::A.DO.M(60768), KA);
				ER.B(false);
			}
		}

		private void XO(object sender, EventArgs e)
		{
			if (!FL)
			{
				FL = true;
				BG(global::A.DO.M(60749), VA);
				ER.UE(false);
			}
		}

		private void KO(object sender, EventArgs e)
		{
			if (!FL)
			{
				FL = true;
				BG(global::A.DO.M(163346), QL);
				ER.EE(false);
			}
		}

		private void VO(object sender, EventArgs e)
		{
			if (!FL)
			{
				FL = true;
				BG(global::A.DO.M(165438), JA);
				ER.YE(false);
			}
		}

		private void JO(object sender, EventArgs e)
		{
			if (!FL)
			{
				FL = true;
				BG(global::A.DO.M(60732), CA);
				ER.ME(false);
			}
		}

		private void CO(object sender, EventArgs e)
		{
			if (!FL)
			{
				FL = true;
				BG(global::A.DO.M(24806), IA);
				ER.AE(false);
			}
		}

		private void IO(object sender, EventArgs e)
		{
			if (!FL)
			{
				FL = true;
				BG(global::A.DO.M(60719), SS);
				ER.CE(false);
			}
		}

		private void NO(object sender, EventArgs e)
		{
			if (!FL)
			{
				FL = true;
				BG(global::A.DO.M(24695), ZE);
				ER.R(false);
			}
		}

		private void WO(object sender, EventArgs e)
		{
			if (!FL)
			{
				FL = true;
				BG(global::A.DO.M(24700), KV);
				ER.IE(false);
			}
		}

		/// <summary>
		/// YR keeps XY from running again until RO clears it. JM must hold at least one control, or
		/// Controls[0] throws, and the child is used only if it is an ND.
		/// </summary>
		private void QO(object sender, EventArgs e)
		{
			if (YR)
			{
				return;
			}
			YR = true;
			ND nD = JM.Controls[0] as ND;
			if (nD != null)
			{
				nD.XY();
			}
			R.EnableNextButton = WizardControl.Status.Yes;
		}

		/// <summary>
		/// YR is cleared before the VY check, so the next entry loads again even when the save is
		/// skipped. SY runs under a wait cursor.
		/// </summary>
		private void RO(object sender, EventArgs e)
		{
			YR = false;
			if (VY)
			{
				return;
			}
			Cursor = Cursors.WaitCursor;
			ND nD = JM.Controls[0] as ND;
			if (nD != null)
			{
				nD.SY();
			}
			Cursor = Cursors.Default;
		}

		/// <summary>
		/// Same pattern as QO, for the PK child of CM with MR as the guard. After loading, Next is
		/// enabled and UD.EA is called with two keys.
		/// </summary>
		private void DZ(object sender, EventArgs e)
		{
			if (MR)
			{
				return;
			}
			MR = true;
			PK pK = CM.Controls[0] as PK;
			if (pK != null)
			{
				pK.DM();
			}
			R.EnableNextButton = WizardControl.Status.Yes;
			UD.EA(global::A.DO.M(369568));
			UD.EA(global::A.DO.M(219381));
		}

		private void GO(object sender, EventArgs e)
		{
			MR = false;
			if (VY)
			{
				return;
			}
			Cursor = Cursors.WaitCursor;
			PK pK = CM.Controls[0] as PK;
			if (pK != null)
			{
				pK.LM();
			}
			Cursor = Cursors.Default;
		}

		/// <summary>
		/// XX gets one of two JRM.C-dependent texts when ZM's selection equals DO.M(25935), and a
		/// third text otherwise. Next stays disabled until HO clears AR and enables it again.
		/// </summary>
		private void OO(object sender, EventArgs e)
		{
			if (AR)
			{
				return;
			}
			if (ZM.SelectedItem.Equals(global::A.DO.M(25935)))
			{
				if (JRM.C == BLM.B)
				{
					XX.Text = global::A.DO.M(369579);
				}
				else
				{
					XX.Text = global::A.DO.M(369845);
				}
			}
			else
			{
				XX.Text = global::A.DO.M(370043);
			}
			AR = true;
			R.EnableNextButton = WizardControl.Status.No;
		}

		private void HO(object sender, EventArgs e)
		{
			AR = false;
			R.EnableNextButton = WizardControl.Status.Yes;
		}

		/// <summary>
		/// The question text depends on JRM.C, and the caption joins DO.M(15070) with HRM.A. CC is
		/// enabled either way; only Yes sets UY and checks CC.
		/// </summary>
		private void ZO()
		{
			CC.Enabled = true;
			string text = global::A.DO.M(370309);
			if (JRM.C == BLM.B)
			{
				text = global::A.DO.M(370523);
			}
			if (MessageBox.Show(text, global::A.DO.M(15070) + HRM.A, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				UY = true;
				CC.Checked = true;
			}
		}

		private void TO(object sender, EventArgs e)
		{
			if (XR)
			{
				// When XR is set, six keys under DO.M(17849) are given the value DO.M(19347)
				// before the test below reads some of them.
				UD.HP(global::A.DO.M(17849), global::A.DO.M(28589), global::A.DO.M(19347));
				UD.HP(global::A.DO.M(17849), global::A.DO.M(369251), global::A.DO.M(19347));
				UD.HP(global::A.DO.M(17849), global::A.DO.M(370618), global::A.DO.M(19347));
				UD.HP(global::A.DO.M(17849), global::A.DO.M(370633), global::A.DO.M(19347));
				UD.HP(global::A.DO.M(17849), global::A.DO.M(370648), global::A.DO.M(19347));
				UD.HP(global::A.DO.M(17849), global::A.DO.M(370663), global::A.DO.M(19347));
			}
			// The group is enabled when WC's index is 0 or 1, when the index is 2 and UD.ZY
			// reports DO.M(369251), or when UD.ZY reports DO.M(28589) but not DO.M(370663).
			// Example: index 3 with neither key reported goes to the else branch.
			if (WC.SelectedIndex == 0 || WC.SelectedIndex == 1 || (WC.SelectedIndex == 2 && UD.ZY(global::A.DO.M(17849), global::A.DO.M(369251))) || (UD.ZY(global::A.DO.M(17849), global::A.DO.M(28589)) && !UD.ZY(global::A.DO.M(17849), global::A.DO.M(370663))))
			{
				CX.Enabled = true;
				// ZO is offered only when CY is set, CC is unchecked and DO.M(28589) is not
				// reported. Otherwise CC is disabled but keeps its checked state.
				if (CY && !CC.Checked && !UD.ZY(global::A.DO.M(17849), global::A.DO.M(28589)))
				{
					ZO();
				}
				else
				{
					CC.Enabled = false;
				}
				JG();
			}
			else
			{
				// Every field of the group is reset to unchecked, empty or no selection; index -1
				// means no selection.
				CC.Checked = false;
				UY = false;
				CC.Enabled = false;
				CX.Enabled = false;
				SM.Checked = false;
				GS.Checked = false;
				ZX.Text = "";
				FX.Text = "";
				HX.Text = "";
				OX.Text = "";
				GX.Text = "";
				LX.Text = "";
				WX.SelectedIndex = -1;
				NX.SelectedIndex = -1;
				IX.Checked = false;
			}
			// LZ runs after both branches.
			LZ();
		}

		private void BO(object sender, EventArgs e)
		{
			// Next is enabled only when at least one of GM/DM and at least one of QM/LM is
			// checked.
			R.NextButton.Enabled = ((GM.Checked || DM.Checked) && (QM.Checked || LM.Checked));
		}

		private void FO(object sender, EventArgs e)
		{
			MG();
		}

		private void UH(object sender, EventArgs e)
		{
			MG();
		}

		private void EH(object sender, EventArgs e)
		{
			MG();
		}

		private void YH(object sender, EventArgs e)
		{
			MG();
		}

		private void MH(object sender, EventArgs e)
		{
			MG();
		}

		private void PH(object sender, EventArgs e)
		{
			LZ();
		}

		private void AH(object sender, EventArgs e)
		{
			LZ();
		}

		private void SH(object sender, KeyPressEventArgs e)
		{
			// Only digits and control keys such as Backspace get through; any other key is marked
			// handled and dropped. ZH and TH reuse this filter.
			e.Handled = (!Char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar));
		}

		private void XH(object sender, KeyPressEventArgs e)
		{
			// FM's current length picks the rule: letter, then digit, then letter. From length 3
			// on, no case matches and any key passes. Control keys return early and skip EG.
			// Example: with "A1" in the box, 'B' is accepted and '3' is dropped.
			int length = FM.Text.Length;
			e.Handled = false;
			if (Char.IsControl(e.KeyChar))
			{
				return;
			}
			int num = length;
			switch (num)
			{
			case 0:
				if (Char.IsLetter(e.KeyChar))
				{
					break;
				}
				e.Handled = true;
				break;
			case 1:
				if (!Char.IsDigit(e.KeyChar))
				{
					e.Handled = true;
				}
				break;
			case 2:
				if (Char.IsDigit(e.KeyChar) || !Char.IsLetter(e.KeyChar))
				{
					e.Handled = true;
				}
				else
				{
					// A valid third letter moves focus to UP.
					bool flag = UP.Focus();
				}
				break;
			}
			if (!e.Handled)
			{
				EG();
			}
		}

		private void KH(object sender, KeyPressEventArgs e)
		{
			// Same scheme for UP, with digit, letter, digit, and focus moving to YP. Example: with
			// "1A" in the box, '2' is accepted and 'B' is dropped.
			int length = UP.Text.Length;
			e.Handled = false;
			if (Char.IsControl(e.KeyChar))
			{
				return;
			}
			int num = length;
			switch (num)
			{
			case 0:
				if (Char.IsDigit(e.KeyChar))
				{
					break;
				}
				e.Handled = true;
				break;
			case 1:
				if (Char.IsLetter(e.KeyChar))
				{
					break;
				}
				e.Handled = true;
				break;
			case 2:
				if (!Char.IsDigit(e.KeyChar))
				{
					e.Handled = true;
				}
				else
				{
					bool num2 = YP.Focus();
				}
				break;
			}
			if (!e.Handled)
			{
				EG();
			}
		}

		private void VH(object sender, EventArgs e)
		{
			EG();
		}

		private void JH(object sender, EventArgs e)
		{
			EG();
		}

		private void CH(object sender, EventArgs e)
		{
			JD();
		}

		private void IH(object sender, EventArgs e)
		{
			JD();
		}

		private void NH(object sender, KeyPressEventArgs e)
		{
			EG();
		}

		private void WH(object sender, KeyPressEventArgs e)
		{
			EG();
		}

		private void QH(object sender, EventArgs e)
		{
			EG();
		}

		private void RH(object sender, EventArgs e)
		{
			EG();
			// KR is set after EG, on every call.
			KR = true;
		}

		private void DH(object sender, EventArgs e)
		{
			// SL follows the result of JRM.IY.ZY for the key pair and PL gets the opposite. Next
			// is enabled regardless.
			R.EnableNextButton = WizardControl.Status.Yes;
			SL.Checked = JRM.IY.ZY(global::A.DO.M(17849), global::A.DO.M(369065));
			PL.Checked = !SL.Checked;
		}

		private bool GH(string text, char keyChar)
		{
			// Digits and control keys return true. A '.' is allowed only when text is non-empty
			// and does not yet contain DO.M(14832). Every other key returns false; for example,
			// '.' typed into an empty box gives false.
			if (!Char.IsDigit(keyChar) && !Char.IsControl(keyChar))
			{
				if (text.Length > 0 && keyChar.Equals('.'))
				{
					return text.IndexOf(global::A.DO.M(14832)) == -1;
				}
				return false;
			}
			return true;
		}

		private void OH(object sender, KeyPressEventArgs e)
		{
			// '-' is dropped before GH is asked. An accepted key clears GS and calls MG while
			// still inside KeyPress, so before the character reaches AM's text.
			if (e.KeyChar.Equals('-'))
			{
				e.Handled = true;
			}
			else if (GH(AM.Text, e.KeyChar))
			{
				e.Handled = false;
				GS.Checked = false;
				MG();
			}
			else
			{
				e.Handled = true;
			}
		}

		private void HH(object sender, KeyPressEventArgs e)
		{
			// Any TextBox sender is checked against its own current text, so one handler can serve
			// several boxes; other senders are ignored.
			TextBox textBox = sender as TextBox;
			if (textBox == null)
			{
				return;
			}
			if (GH(textBox.Text, e.KeyChar))
			{
				e.Handled = false;
			}
			else
			{
				e.Handled = true;
			}
		}

		private void ZH(object sender, KeyPressEventArgs e)
		{
			SH(sender, e);
		}

		private void TH(object sender, KeyPressEventArgs e)
		{
			SH(sender, e);
		}

		private void BH(object sender, EventArgs e)
		{
			// VR makes KS and JS load only once per visit.
			if (!VR)
			{
				VR = true;
				KS.Text = UD.HA(global::A.DO.M(120861), global::A.DO.M(370678)).ToString();
				JS.Text = UD.HA(global::A.DO.M(307005), global::A.DO.M(370693)).ToString();
			}
		}

		private void FH(object sender, EventArgs e)
		{
			VR = false;
			if (VY)
			{
				return;
			}
			// Each box is written back through UD.HP: 0.0 when empty, SG.W of the text otherwise.
			// An exception is caught and discarded, so if KS fails, JS is not written, but the
			// page change still goes on.
			try
			{
				if (KS.Text.Length == 0)
				{
					UD.HP(global::A.DO.M(120861), global::A.DO.M(370678), 0, 0.0);
				}
				else
				{
					UD.HP(global::A.DO.M(120861), global::A.DO.M(370678), 0, global::A.SG.W(KS.Text));
				}
				if (JS.Text.Length == 0)
				{
					UD.HP(global::A.DO.M(307005), global::A.DO.M(370693), 0, 0.0);
				}
				else
				{
					UD.HP(global::A.DO.M(307005), global::A.DO.M(370693), 0, global::A.SG.W(JS.Text));
				}
			}
			catch (Exception)
			{
			}
		}

		private void UZ(object sender, EventArgs e)
		{
			// JR guards AI.QE on enter. EZ clears JR and calls AI.GE unless VY is set.
			if (!JR)
			{
				JR = true;
				AI.QE();
			}
		}

		private void EZ(object sender, EventArgs e)
		{
			JR = false;
			if (!VY)
			{
				AI.GE();
			}
		}

		private void YZ(object sender, KeyPressEventArgs e)
		{
			ComboBox comboBox = sender as ComboBox;
			if (comboBox != null)
			{
				// The first item whose text starts with the typed character, in lower or upper
				// case, is selected, so 'a' and 'A' both match "Apple". The key is always marked
				// handled, so nothing is typed, and a key that matches nothing changes nothing.
				IEnumerator enumerator = comboBox.Items.GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						object current;
						if ((current = enumerator.Current).ToString().StartsWith(e.KeyChar.ToString().ToLower()) || current.ToString().StartsWith(e.KeyChar.ToString().ToUpper()))
						{
							comboBox.SelectedItem = current;
							break;
						}
					}
				}
				finally
				{
					// The enumerator is disposed if it is disposable, as foreach would do.
					IDisposable disposable = enumerator as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
				e.Handled = true;
			}
		}

		private void MZ(object sender, EventArgs e)
		{
			if (CR)
			{
				return;
			}
			CR = true;
			// For selection DO.M(25935), TK and HK are hidden. UD.EA and UD.YA are called before
			// GK and HK are filled from UD.HA.
			if (ZM.SelectedItem.Equals(global::A.DO.M(25935)))
			{
				TK.Visible = false;
				HK.Visible = false;
			}
			UD.EA(global::A.DO.M(370704));
			UD.YA(global::A.DO.M(121104));
			GK.Text = UD.HA(global::A.DO.M(121064), global::A.DO.M(121093)).ToString();
			HK.Text = UD.HA(global::A.DO.M(121104), global::A.DO.M(121093)).ToString();
		}

		private void PZ(object sender, EventArgs e)
		{
			CR = false;
			if (VY)
			{
				return;
			}
			// Same write-back as FH: an empty box becomes 0.0, other text goes through SG.W, and
			// exceptions are discarded.
			try
			{
				if (GK.Text.Length == 0)
				{
					UD.HP(global::A.DO.M(121064), global::A.DO.M(121093), 0, 0.0);
				}
				else
				{
					UD.HP(global::A.DO.M(121064), global::A.DO.M(121093), 0, global::A.SG.W(GK.Text));
				}
				if (HK.Text.Length == 0)
				{
					UD.HP(global::A.DO.M(121104), global::A.DO.M(121093), 0, 0.0);
				}
				else
				{
					UD.HP(global::A.DO.M(121104), global::A.DO.M(121093), 0, global::A.SG.W(HK.Text));
				}
			}
			catch (Exception)
			{
			}
		}

		private void AZ(object sender, EventArgs e)
		{
			JD();
		}

		private void SZ(object sender, EventArgs e)
		{
			JD();
		}

		private void XZ(object sender, EventArgs e)
		{
			if (IR)
			{
				return;
			}
			IR = true;
			object selectedItem = ZM.SelectedItem;
			// ZM.SelectedItem must not be null, since ToString is called on it.
			string text = selectedItem.ToString();
			if (text != null)
			{
				// The lookup table is built once, stored in QO.RE and reused by later calls. Its
				// seven keys map to cases 0 to 6.
				if (global::A.QO.RE == null)
				{
					var dictionary = new Dictionary<string, int>(7);
					dictionary.Add(global::A.DO.M(25990), 0);
					dictionary.Add(global::A.DO.M(26033), 1);
					dictionary.Add(global::A.DO.M(25637), 2);
					dictionary.Add(global::A.DO.M(25688), 3);
					dictionary.Add(global::A.DO.M(25563), 4);
					dictionary.Add(global::A.DO.M(25596), 5);
					dictionary.Add(global::A.DO.M(25935), 6);
					global::A.QO.RE = dictionary;
				}
				int value;
				// Text missing from the table skips the page setup and goes straight to the radio
				// state below.
				if (global::A.QO.RE.TryGetValue(text, out value))
				{
					switch (value)
					{
					// Cases come in pairs, and both strings of a pair get the same layout; NZ
					// converts between the strings of these same pairs. Each pair sets four texts
					// by JRM.C, adds a new child to PX and initializes it. An exception there just
					// ends the case.
					case 0:
					case 1:
						if (JRM.C == BLM.A)
						{
							WS.Text = global::A.DO.M(356055);
							QS.Text = global::A.DO.M(370713) + HRM.A + global::A.DO.M(324096);
							LS.Text = global::A.DO.M(370917);
							RS.Text = global::A.DO.M(371014);
						}
						else
						{
							WS.Text = global::A.DO.M(323839);
							QS.Text = global::A.DO.M(371123) + HRM.A + global::A.DO.M(324096);
							LS.Text = global::A.DO.M(371321);
							RS.Text = global::A.DO.M(371444);
						}
						try
						{
							BR value2 = new BR();
							PX.Controls.Add(value2);
							value2.K();
							break;
						}
						catch (Exception)
						{
							break;
						}
					case 2:
					case 3:
						if (JRM.C == BLM.A)
						{
							WS.Text = global::A.DO.M(371580);
							QS.Text = global::A.DO.M(371689) + HRM.A + global::A.DO.M(324096);
							LS.Text = global::A.DO.M(371851);
							RS.Text = global::A.DO.M(372023);
						}
						else
						{
							WS.Text = global::A.DO.M(372205);
							QS.Text = global::A.DO.M(372353) + HRM.A + global::A.DO.M(324096);
							LS.Text = global::A.DO.M(372573);
							RS.Text = global::A.DO.M(372783);
						}
						try
						{
							ZR value3 = new ZR();
							PX.Controls.Add(value3);
							value3.A();
							break;
						}
						catch (Exception)
						{
							break;
						}
					case 4:
					case 5:
						if (JRM.C == BLM.A)
						{
							WS.Text = global::A.DO.M(373005);
							QS.Text = global::A.DO.M(373064) + HRM.A + global::A.DO.M(324096);
							LS.Text = global::A.DO.M(373169);
							RS.Text = global::A.DO.M(373276);
						}
						else
						{
							WS.Text = global::A.DO.M(373395);
							QS.Text = global::A.DO.M(373466) + HRM.A + global::A.DO.M(324096);
							LS.Text = global::A.DO.M(373571);
							RS.Text = global::A.DO.M(373696);
						}
						try
						{
							GP value4 = new GP();
							PX.Controls.Add(value4);
							value4.K();
							break;
						}
						catch (Exception)
						{
							break;
						}
					case 6:
						// Case 6 replaces IS's contents with an HK built on UD, hides PX, WS and
						// JS, and subscribes KZ to JE. Next starts out matching FE.
						HK hK = new HK(UD);
						PX.Visible = false;
						WS.Visible = false;
						JS.Visible = false;
						if (JRM.C == BLM.A)
						{
							CS.Text = global::A.DO.M(373834);
						}
						else
						{
							CS.Text = global::A.DO.M(374020);
						}
						IS.Controls.Clear();
						IS.Controls.Add(hK);
						hK.JE += KZ;
						if (hK.FE)
						{
							R.EnableNextButton = WizardControl.Status.Yes;
						}
						else
						{
							R.EnableNextButton = WizardControl.Status.No;
						}
						break;
					}
				}
			}
			// The choice stored under DO.M(26) and DO.M(374244) checks LS or RS. If the read
			// throws, text2 keeps its initial value and is compared as usual. A value matching
			// neither string unchecks both.
			string text2 = "";
			try
			{
				text2 = UD.HA(global::A.DO.M(26), global::A.DO.M(374244)).ToString();
			}
			catch (Exception)
			{
			}
			if (text2.Equals(global::A.DO.M(6381)))
			{
				LS.Checked = true;
				RS.Checked = false;
			}
			else if (text2.Equals(global::A.DO.M(19347)))
			{
				RS.Checked = true;
				LS.Checked = false;
			}
			else
			{
				LS.Checked = false;
				RS.Checked = false;
			}
		}

		private void KZ(HK control)
		{
			// Next is enabled only while the HK reports FE.
			if (control.FE)
			{
				R.EnableNextButton = WizardControl.Status.Yes;
			}
			else
			{
				R.EnableNextButton = WizardControl.Status.No;
			}
		}

		private void VZ(object sender, EventArgs e)
		{
			IR = false;
			if (!VY)
			{
				// The choice is saved to the key XZ reads: DO.M(6381) for LS, DO.M(19347) for RS,
				// or DO.M(374257) when neither is checked.
				string value = global::A.DO.M(374257);
				if (LS.Checked)
				{
					value = global::A.DO.M(6381);
				}
				else if (RS.Checked)
				{
					value = global::A.DO.M(19347);
				}
				UD.HP(global::A.DO.M(26), global::A.DO.M(374244), value);
			}
		}

		private void JZ(object sender, EventArgs e)
		{
			// JZ and CZ keep LS and RS exclusive and enable Next once either one is checked.
			// Unchecking a button does nothing.
			if (LS.Checked)
			{
				RS.Checked = false;
				R.EnableNextButton = WizardControl.Status.Yes;
			}
		}

		private void CZ(object sender, EventArgs e)
		{
			if (RS.Checked)
			{
				LS.Checked = false;
				R.EnableNextButton = WizardControl.Status.Yes;
			}
		}

		private void IZ(object sender, EventArgs e)
		{
			// The form's maximum size is the primary screen's working area less 20 pixels of
			// height.
			MaximumSize = new System.Drawing.Size(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height - 20);
			// Without CY, TD gets two values read through UD.GA. With CY, the form and wizard
			// titles are built from DO.M(15070), or DO.M(18904) when SO.HE is set, plus HRM.A and
			// a suffix chosen by JRM.C.
			if (!CY)
			{
				TD(UD.GA(global::A.DO.M(26), global::A.DO.M(43)), UD.GA(global::A.DO.M(26), global::A.DO.M(65)));
			}
			else
			{
				string text = global::A.DO.M(15070);
				if (global::A.SO.HE)
				{
					text = global::A.DO.M(18904);
				}
				if (JRM.C == BLM.A)
				{
					Text = (R.Title = text + HRM.A + global::A.DO.M(374262));
				}
				else
				{
					Text = (R.Title = text + HRM.A + global::A.DO.M(374301));
				}
			}
			// The help path is the install directory plus a suffix chosen by JRM.C, with
			// backslashes turned into the platform's directory separator.
			string text2 = ZenleRex.TaxEngine.ApplicationStorage.InstallDir;
			if (JRM.C == BLM.A)
			{
				text2 += global::A.DO.M(28896);
				text2 = text2.Replace('\\', Path.DirectorySeparatorChar);
				VN.HelpNamespace = text2;
				KX.Items.Clear();
				KX.Items.AddRange(K);
				WX.Items.Clear();
				WX.Items.AddRange(K);
				UM.Items.Clear();
				// UM and BY get an empty first item, so their real entries start at index 1. The
				// other combos hold just their array.
				int value = UM.Items.Add("");
				UM.Items.AddRange(C);
				BY.Items.Clear();
				int value2 = BY.Items.Add("");
				BY.Items.AddRange(C);
				ZM.Items.Clear();
				ZM.Items.AddRange(C);
				WC.Items.Clear();
				WC.Items.AddRange(W);
				NV.Items.Clear();
				NV.Items.AddRange(WK.U);
				DV.Items.Clear();
				DV.Items.AddRange(A);
				// DK's text includes HRM.M - 1 as a number.
				DK.Text = global::A.DO.M(374340) + Convert.ToString(HRM.M - 1) + global::A.DO.M(374435);
			}
			else
			{
				text2 += global::A.DO.M(28945);
				text2 = text2.Replace('\\', Path.DirectorySeparatorChar);
				VN.HelpNamespace = text2;
				KX.Items.Clear();
				KX.Items.AddRange(V);
				WX.Items.Clear();
				WX.Items.AddRange(V);
				UM.Items.Clear();
				int value = UM.Items.Add("");
				UM.Items.AddRange(N);
				BY.Items.Clear();
				BY.Items.Add("");
				BY.Items.AddRange(N);
				ZM.Items.Clear();
				ZM.Items.AddRange(N);
				WC.Items.Clear();
				WC.Items.AddRange(Q);
				NV.Items.Clear();
				NV.Items.AddRange(WK.M);
				DV.Items.Clear();
				DV.Items.AddRange(S);
				// The picker spans January 1 of year HRM.M+1 to December 31 of HRM.M+10 and starts
				// on December 31 of HRM.M+1.
				MC.MaxDate = new DateTime(HRM.M + 10, 12, 31, 0, 0, 0, 0);
				MC.Value = new DateTime(HRM.M + 1, 12, 31, 0, 0, 0, 0);
				MC.MinDate = new DateTime(HRM.M + 1, 1, 1, 0, 0, 0, 0);
				BR();
			}
		}

		/// <summary>
		/// Maps a string to its partner in one of six pairs. Under BLM.A the second string of a
		/// pair becomes the first; otherwise the first becomes the second. Anything else comes back
		/// as value.ToString(), and value must not be null.
		/// </summary>
		private string NZ(object value)
		{
			string text = value.ToString();
			if (JRM.C == BLM.A)
			{
				if (text == global::A.DO.M(25596))
				{
					return global::A.DO.M(25563);
				}
				if (text == global::A.DO.M(25688))
				{
					return global::A.DO.M(25637);
				}
				if (text == global::A.DO.M(25776))
				{
					return global::A.DO.M(25735);
				}
				if (text == global::A.DO.M(25842))
				{
					return global::A.DO.M(25819);
				}
				if (text == global::A.DO.M(25900))
				{
					return global::A.DO.M(25873);
				}
				if (text == global::A.DO.M(26033))
				{
					return global::A.DO.M(25990);
				}
			}
			else
			{
				if (text == global::A.DO.M(25563))
				{
					return global::A.DO.M(25596);
				}
				if (text == global::A.DO.M(25637))
				{
					return global::A.DO.M(25688);
				}
				if (text == global::A.DO.M(25735))
				{
					return global::A.DO.M(25776);
				}
				if (text == global::A.DO.M(25819))
				{
					return global::A.DO.M(25842);
				}
				if (text == global::A.DO.M(25873))
				{
					return global::A.DO.M(25900);
				}
				if (text == global::A.DO.M(25990))
				{
					return global::A.DO.M(26033);
				}
			}
			return value.ToString();
		}

		private void WZ(object sender, CancelEventArgs e)
		{
			// The close goes ahead and sets VY only when NR is clear and GD() returns true;
			// otherwise it is cancelled. NR is cleared each time, so it blocks only one close
			// attempt.
			if (!NR && GD())
			{
				VY = true;
			}
			else
			{
				e.Cancel = true;
			}
			NR = false;
		}
	}
}
