/*
 * Runs the main form's dialogs, help, message boxes and its save, re-save, export and exit
 * commands for a tax return. A new file is saved through GK, or through HK when SO.HE and SO.ZE
 * are both set. Re-saves go through CK. Each of these writes the current return GA and, when GA.TY
 * holds and GA.BY is set, the linked return from JRM.DY into one GLM storage. The counter QE, the
 * optional licence JE, the CE flag and the limit from XK decide whether a save may add to the
 * count, and ZK writes QE out on exit when B is set. Messages go through JM, which picks the icon,
 * the title suffix and, in one overload, the text from RBY and the language in JRM.C.
 */
using ZenleRex;
using ZenleRex.TaxEngine;
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace A
{
	public partial class a : Form, CA, IA
	{
		/// <summary>
		/// When U is HX.M the XA dialog is used; any other U goes to OptionsSelectPopup along with
		/// the texts. Either dialog is modal and is disposed after it closes.
		/// </summary>
		public void TP(HX U, string M, string A, int S)
		{
			if (U == global::A.HX.M)
			{
				XA dialog = new XA(M, A, S);
				dialog.ShowDialog(this);
				dialog.Dispose();
			}
			else
			{
				ZenleRex.OptionsSelectPopup dialog = new ZenleRex.OptionsSelectPopup(U, M, A, S);
				dialog.ShowDialog(this);
				dialog.Dispose();
			}
		}

		/// <summary>
		/// Seeds the AR dialog's EE from the stored filing status: Married and MarriedSeparate give
		/// 'M', MarriedJointly gives 'W', and anything else, including an unknown value, gives 'S'.
		/// </summary>
		public void BP()
		{
			AR statusDialog = new AR();
			string status = GA.HA("NamesInformation", "LivingRadioButton").ToString();
			switch (status)
			{
			case "Married":
			case "MarriedSeparate":
				statusDialog.EE = 'M';
				break;
			case "MarriedJointly":
				statusDialog.EE = 'W';
				break;
			default:
				statusDialog.EE = 'S';
				break;
			}
			DialogResult dialogResult = statusDialog.ShowDialog(this);
			// EE is read after ShowDialog, so a choice made in the dialog decides this test.
			if (statusDialog.EE == 'S' && GA.ZY("Schedule8828", "IsExemptPart1part2"))
			{
				global::A.MK.OM();
				// KK counts the SSN as zero when it is within 1e-6 of 0. The loop ends only once
				// the SSN is non-zero or the last name starts with SelfInfo, and message 60 is
				// shown on each pass.
				while (KK(GA.WA("NamesInformation", "SSN")) && !GA.HA("NamesInformation", "LastName").ToString().StartsWith("SelfInfo"))
				{
					FP(OBY.W((DBY)60));
					global::A.MK.OM();
				}
			}
			statusDialog.Dispose();
		}

		public void FP(string U)
		{
			DialogResult dialogResult = MessageBox.Show(this, U, "ZenleRex " + HRM.A, MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}

		public void EA()
		{
			HR dialog = new HR(GA);
			DialogResult dialogResult = dialog.ShowDialog(this);
			dialog.Dispose();
		}

		/// <summary>
		/// The four-argument JM shows U or M depending on JRM.C.
		/// </summary>
		public void FP(string U, string M, RBY A)
		{
			JM(this, U, M, A);
		}

		public void YA()
		{
			// Casts L to HO. MK.GM runs only on an exact, case-sensitive match with one of the two
			// payment texts.
			if (((HO)L).AG.Equals("Make a received credit card payment.") || ((HO)L).AG.Equals("Make a scheduled credit card payment."))
			{
				global::A.MK.GM();
			}
		}

		public void PA()
		{
			XR dialog = new XR(GA);
			DialogResult dialogResult = dialog.ShowDialog(this);
			dialog.Dispose();
		}

		public void AA()
		{
			MG dialog = new MG(GA);
			DialogResult dialogResult = dialog.ShowDialog(this);
			dialog.Dispose();
		}

		public void XA()
		{
			// Runs the UC handler with null for both the sender and the event arguments.
			UC(null, null);
		}

		public void IA(bool U)
		{
			// The KA window is shown modeless and is not disposed here.
			KA window = new KA(U);
			window.Show();
		}

		public void NA()
		{
			// Opens a help file by a relative name that depends on the language: BLM.M uses
			// ZenleRexHelp.chm, and any other value uses ZenleRexHelpW.chm.
			if (JRM.C == BLM.M)
			{
				Help.ShowHelp(this, "ZenleRexHelp.chm");
			}
			else
			{
				Help.ShowHelp(this, "ZenleRexHelpW.chm");
			}
		}

		public void WA(string U, string M)
		{
			JA dialog = new JA(U, M);
			DialogResult dialogResult = dialog.ShowDialog(this);
		}

		public void KA()
		{
			string helpPath = ApplicationStorage.InstallDir;
			// For BLM.M the install-dir file is helpZenleRex.chm, not the name NA uses. The file
			// name is appended to InstallDir with no separator, backslashes become the platform
			// separator, and the result is opened as a file URL at topic 5114004.
			helpPath = ((JRM.C != BLM.M) ? (helpPath + "ZenleRexHelpW.chm") : (helpPath + "helpZenleRex.chm"));
			helpPath = helpPath.Replace('\\', Path.DirectorySeparatorChar);
			Help.ShowHelp(this, "file://" + helpPath, HelpNavigator.TopicId, "5114004");
		}

		public void VA()
		{
			OP dialog = new OP();
			DialogResult dialogResult = dialog.ShowDialog(this);
			dialog.Dispose();
		}

		public void AK(object U, string M)
		{
			// Refresh repaints the form after ZX.K has run.
			global::A.ZX.K(this, U, M);
			Refresh();
		}

		/// <summary>
		/// Gives the default limit on counted saves, parsed from the first two characters of the
		/// built string. Only the first branch of CK replaces it with JE.MaxUsage.
		/// </summary>
		private int XK()
		{
			string limitText = "B23231B2ABB" + string.Empty + "D" + "B1DA1" + "BAD" + "DBDDD2BD" + string.Empty + "B201A2B";
			return int.Parse(limitText.Substring(0, 2));
		}

		private bool KK(double value)
		{
			// Tests for zero with a tolerance. For example, -5e-7 returns true and 2e-6 returns
			// false.
			return value > -1E-06 && value < 1E-06;
		}

		/// <summary>
		/// The owner argument is not used; the dialog is always owned by this form. Any kind other
		/// than RBY.M or RBY.Z, including RBY.A, keeps the error icon and the error suffixes.
		/// </summary>
		private void JM(object owner, string message, string localizedMessage, RBY kind)
		{
			Icon icon = SystemIcons.Error;
			string suffix = "124A12";
			string localizedSuffix = "13B2D2B2";
			UL messageDialog;
			switch (kind)
			{
			case RBY.M:
				icon = SystemIcons.Information;
				suffix = "13A12311";
				localizedSuffix = "13A12311";
				break;
			case RBY.Z:
				icon = SystemIcons.Warning;
				suffix = "13A3C3D3";
				localizedSuffix = "13A3C2C";
				break;
			}
			// BLM.M shows message with its suffix; every other language shows localizedMessage
			// with the localized suffix.
			if (JRM.C == BLM.M)
			{
				messageDialog = new UL(message, "ZenleRex " + HRM.A + suffix, icon);
			}
			else
			{
				messageDialog = new UL(localizedMessage, "ZenleRex " + HRM.A + localizedSuffix, icon);
			}
			messageDialog.ShowDialog(this);
		}

		/// <summary>
		/// Shows one text whatever the language. Only the error suffix depends on JRM.C, and RBY.M
		/// and RBY.Z share the same suffix.
		/// </summary>
		private void JM(object owner, string message, RBY kind)
		{
			Icon icon = SystemIcons.Error;
			string suffix = "124A12";
			if (JRM.C == BLM.Z)
			{
				suffix = "13B2D2B2";
			}
			switch (kind)
			{
			case RBY.M:
				icon = SystemIcons.Information;
				suffix = "13A12311";
				break;
			case RBY.Z:
				icon = SystemIcons.Warning;
				suffix = "13A12311";
				break;
			}
			UL messageDialog = new UL(message, "ZenleRex " + HRM.A + suffix, icon);
			DialogResult dialogResult = messageDialog.ShowDialog(this);
		}

		/// <summary>
		/// Applies the FD dialog's choices only after OK. Each item with S set is passed to IA when
		/// NE is true and to JA otherwise. S is then cleared so the next run does not apply it
		/// again.
		/// </summary>
		protected void VK(object sender, EventArgs e)
		{
			bool changed = false;
			FD formsDialog = new FD(GE, DE);
			if (formsDialog.ShowDialog(this) == DialogResult.OK)
			{
				U[] items = GE.VP;
				foreach (U item in items)
				{
					if (item.S)
					{
						if (item.NE)
						{
							GE.IA(item.M);
						}
						else
						{
							GE.JA(item.M);
						}
						item.S = false;
						changed = true;
					}
				}
				items = DE.VP;
				foreach (U item in items)
				{
					if (item.S)
					{
						if (item.NE)
						{
							DE.IA(item.M);
						}
						else
						{
							DE.JA(item.M);
						}
						item.S = false;
						changed = true;
					}
				}
			}
			formsDialog.Dispose();
			// The tree is rebuilt only when at least one item in GE or DE was applied.
			if (changed)
			{
				NE.SetTreeNodes(GE, DE);
			}
		}

		/// <summary>
		/// Returns false when SO.TE is null. When an item from SO.TE.SE(null) has C equal to id, it
		/// records message 82 with the id through GA.IS and returns true, and the callers then
		/// return without saving.
		/// </summary>
		private bool JK(int id)
		{
			if (SO.TE == null)
			{
				return false;
			}
			foreach (HLM item in SO.TE.SE(null))
			{
				if (item.C == id)
				{
					GA.IS(RBY.A, (DBY)82, Convert.ToString(id));
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Re-save handler with three paths. Review mode (SO.ZE) saves through SO.TE. With no
		/// current file in KE it falls back to GK. Otherwise it re-saves in place or through NK.
		/// </summary>
		protected void CK(object sender, EventArgs e)
		{
			bool counted = false;
			TO spouseTab = null;
			try
			{
				if (SO.ZE)
				{
					bool coreAttached = false;
					bool spouseCoreSelected = false;
					// Lends SO.TE to a return that has no core yet; coreAttached makes sure SO.UY
					// is called after the save.
					if (GA.ZE == null)
					{
						if (SO.TE == null)
						{
							JM(this, "The operation cannot be performed. Searching core is NULL.", "ZenleRex cihaz çekirdeði NULL olduðundan iþlem gerçekleþtirilemiyor.", RBY.A);
							return;
						}
						coreAttached = true;
						GA.ZE = SO.TE;
					}
					if (L.ZYE || L.BYE)
					{
						if (GA.TY)
						{
							spouseTab = NE.GetNodeData(GA.FY.GE);
						}
						// JK is skipped when the spouse tab is itself flagged ZYE.
						if ((spouseTab == null || !spouseTab.ZYE) && JK(GA.GE))
						{
							return;
						}
						if (L.ZYE)
						{
							SO.TE.DE(L.TYE);
							// spouseCoreSelected keeps the spouse block below from calling DE a
							// second time with the same TYE.
							if (spouseTab != null && spouseTab.ZYE)
							{
								SO.TE.DE(spouseTab.TYE);
								spouseCoreSelected = true;
							}
						}
					}
					if (L.BYE || L.ZYE)
					{
						int limit = XK();
						if (JE != null)
						{
							limit = JE.MaxUsage;
						}
						if (!CE || JE != null)
						{
							// For example, with a limit of 5 and QE at 5, message 210 is shown and
							// nothing is saved. When CE is set and there is a JE, an inactive
							// trial or IsHacked also refuses the save. When CE is set without a
							// JE, the whole check is skipped.
							if (QE >= limit || (CE && !JE.IsTrialActive) || (CE && JE.IsHacked))
							{
								string message = OBY.Q((DBY)210, Convert.ToString(limit));
								string localizedMessage = string.Empty;
								// For BLM.Z the text is moved to localizedMessage, which JM shows
								// for that language, and message is blanked. The other save paths
								// do the same.
								if (JRM.C == BLM.Z)
								{
									localizedMessage = message;
									message = string.Empty;
								}
								JM(this, message, localizedMessage, RBY.A);
								return;
							}
						}
					}
					if (L.ZYE)
					{
						GA.DM(SO.TE);
					}
					else
					{
						GA.GM();
					}
					if (GA.TY && GA.BY != -1)
					{
						HRM spouseReturn = JRM.DY(GA.BY);
						if (spouseReturn.ZE == null)
						{
							spouseReturn.ZE = SO.TE;
						}
						TO spouseReturnTab = NE.GetNodeData(spouseReturn.GE);
						// JK is checked for the spouse only when its tab is flagged ZYE or BYE.
						if (spouseReturnTab != null && (spouseReturnTab.ZYE || spouseReturnTab.BYE) && JK(spouseReturn.GE))
						{
							return;
						}
						if (spouseReturnTab != null && spouseReturnTab.ZYE)
						{
							if (!spouseCoreSelected)
							{
								SO.TE.DE(spouseReturnTab.TYE);
							}
							spouseReturn.DM(SO.TE);
						}
						else
						{
							spouseReturn.GM();
						}
						// A flagged spouse return adds its own count to QE, separate from the main
						// return's count below.
						if (spouseReturnTab != null && (spouseReturnTab.BYE || spouseReturnTab.ZYE))
						{
							QE++;
							if (JE != null)
							{
								JE.Update();
							}
						}
						// Clears the spouse flags so the next save does not count them again.
						if (spouseReturnTab != null)
						{
							spouseReturnTab.BYE = false;
							spouseReturnTab.ZYE = false;
							spouseReturnTab.TYE = -1;
						}
					}
					// Unlike the other save paths, this one does not set B.
					if (L.ZYE || L.BYE)
					{
						QE++;
						if (JE != null)
						{
							JE.Update();
						}
						counted = true;
					}
					L.BYE = false;
					L.ZYE = false;
					L.TYE = -1;
					if (coreAttached)
					{
						SO.UY();
					}
					// When PW.GY.KE is set, IK also exports a copy to the folder PW.GY.RE.
					if (PW.GY.KE)
					{
						IK(PW.GY.RE);
					}
					// Example: a limit of 10 with QE at 7 leaves 3. If JE.UsageLeft is 2, then 2
					// is shown. No message appears while remaining equals the limit.
					if ((!CE || JE != null) && counted)
					{
						int limit = XK();
						int remaining = limit - QE;
						if (JE != null && remaining > JE.UsageLeft)
						{
							remaining = JE.UsageLeft;
						}
						string message = OBY.L((DBY)208, Convert.ToString(limit), Convert.ToString(remaining));
						string localizedMessage = string.Empty;
						if (JRM.C == BLM.Z)
						{
							localizedMessage = message;
							message = string.Empty;
						}
						if (remaining < limit)
						{
							JM(this, message, localizedMessage, RBY.M);
						}
					}
					// Refused saves return before CJ, so CJ runs only after a completed save.
					CJ();
					return;
				}
				// A null or empty KE means the return has no file yet, so this acts as Save As.
				if (KE == null || KE.Length == 0)
				{
					GK(sender, e);
					CJ();
					return;
				}
				counted = false;
				spouseTab = null;
				if (GA.TY)
				{
					spouseTab = NE.GetNodeData(GA.FY.GE);
				}
				// A new count is checked only when the main tab is flagged and the spouse tab is
				// not. Message 209 is used here, not 210.
				if (L.ZYE && (spouseTab == null || !spouseTab.ZYE) && (!CE || JE != null))
				{
					int limit = XK();
					if (QE >= limit || (JE != null && (!JE.IsTrialActive || JE.IsHacked)))
					{
						string message = OBY.Q((DBY)209, Convert.ToString(limit));
						string localizedMessage = string.Empty;
						if (JRM.C == BLM.Z)
						{
							localizedMessage = message;
							message = string.Empty;
						}
						JM(this, message, localizedMessage, RBY.A);
						return;
					}
				}
				// When both tabs are flagged, NK rewrites the file in place and both flags are
				// cleared without incrementing QE.
				if (L.ZYE && spouseTab != null && spouseTab.ZYE)
				{
					NK();
					L.ZYE = false;
					L.TYE = -1;
					spouseTab.ZYE = false;
					spouseTab.TYE = -1;
				}
				else
				{
					GA.GM();
					GA.RM();
					if (L.ZYE)
					{
						QE++;
						if (JE != null)
						{
							JE.Update();
						}
						L.ZYE = false;
						L.TYE = -1;
						B = true;
						counted = true;
					}
					if (GA.TY && GA.BY != -1)
					{
						HRM spouseReturn = JRM.DY(GA.BY);
						spouseReturn.GM();
						spouseReturn.RM();
					}
					// Unlike the review-mode path, this message is shown even when remaining
					// equals the limit.
					if (counted && (!CE || JE != null))
					{
						int remaining = XK() - QE;
						if (JE != null && remaining > JE.UsageLeft)
						{
							remaining = JE.UsageLeft;
						}
						string message = OBY.Q((DBY)207, Convert.ToString(remaining));
						string localizedMessage = string.Empty;
						if (JRM.C == BLM.Z)
						{
							localizedMessage = message;
							message = string.Empty;
						}
						JM(this, message, localizedMessage, RBY.M);
					}
				}
				CJ();
			}
			catch (Exception ex)
			{
				// The English and localized texts both carry the exception message, HO.JT, HO.C
				// and the runtime version.
				string message = "Internal Error 63D51D1A2BEEF80E0B: " + ex.Message + "\r\nENG " + HO.JT + "\r\n" + HO.C + "\r\n" + Environment.Version;
				string localizedMessage = "Kod 63D51D1A-3DFA0B0E " + ex.Message + "\r\nENG " + HO.JT + "\r\n" + HO.C + "\r\n" + Environment.Version;
				JM(this, message, localizedMessage, RBY.A);
			}
		}

		private void IK(string folder)
		{
			try
			{
				// A missing folder stops the export with a notice that suggests mapping network
				// folders to a drive letter.
				if (!Directory.Exists(folder))
				{
					DialogResult dialogResult = MessageBox.Show(this, "The output folder that you have selected does not exist on your computer.\r\nIf the output folder is a network folder please map that folder to a network drive first. For example if the output folder is \"\\\\svr\\folder\" you should map that to a drive letter say \"N:\". Then enter the output folder as \"N:\".", "ZenleRex " + HRM.A, MessageBoxButtons.OK);
					return;
				}
				string firstName = GA.HA("NamesInformation", "FirstName").ToString();
				string lastName = GA.HA("NamesInformation", "LastName").ToString();
				if (GA.TY)
				{
					lastName = GA.GA("NamesInformation", "LastName");
				}
				// The names are joined with no separator. Spaces become underscores, then one pass
				// collapses double underscores, so three underscores in a row become two. For
				// example, Ann and Lee give AnnLee_Tax_Return_Luca.
				string name = firstName + lastName + " Tax Return Luca";
				name = name.Replace(" ", "_");
				name = name.Replace("__", "_");
				// A separator is added only when the folder does not already end in one.
				string path = ((!folder.EndsWith(Path.DirectorySeparatorChar.ToString())) ? (folder + Path.DirectorySeparatorChar + name) : (folder + name));
				if (File.Exists(path))
				{
					File.Delete(path);
				}
				// Both returns are written with QM before AE, the same order HK uses.
				GLM storage = new GLM(path, PW.GY.JE);
				storage.HE(true);
				storage.YE();
				GA.QM(storage);
				if (GA.TY && GA.BY != -1)
				{
					HRM spouseReturn = JRM.DY(GA.BY);
					spouseReturn.QM(storage);
				}
				storage.AE();
			}
			catch (Exception ex)
			{
				JM(this, "Ýþlem baþarýsýz. " + ex.Message, "Operation failed. " + ex.Message, RBY.A);
			}
		}

		/// <summary>
		/// Rewrites KE in place. The old file is first copied to KE + ".luc". On failure the copy
		/// is put back if it was made, and the error is passed on. The backup is always removed at the end.
		/// </summary>
		private void NK()
		{
			string backupPath = KE + ".luc";
			bool backedUp = false;
			try
			{
				// GA.LM runs before the old file is copied.
				GA.LM();
				File.Copy(KE, backupPath, true);
				backedUp = true;
				File.Delete(KE);
				// The spouse return is written into the same storage and takes GA's VM.
				GLM storage = new GLM(KE, GA.VM);
				storage.HE();
				GA.DM(storage);
				GA.RM();
				if (GA.TY && GA.BY != -1)
				{
					HRM spouseReturn = JRM.DY(GA.BY);
					spouseReturn.DM(storage);
					spouseReturn.RM();
					spouseReturn.VM = GA.VM;
				}
			}
			catch (Exception)
			{
				if (backedUp && File.Exists(backupPath))
				{
					File.Copy(backupPath, KE, true);
				}
				throw;
			}
			finally
			{
				if (backupPath != null && backupPath.Length != 0 && File.Exists(backupPath))
				{
					File.Delete(backupPath);
				}
			}
		}

		/// <summary>
		/// Clearing KE makes the next CK call take the Save As path through GK.
		/// </summary>
		protected void WK(object sender, EventArgs e)
		{
			NE.ResetSummaryNodeIcon();
			GA.EM();
			GA.DP(".luc");
			KE = "";
		}

		/// <summary>
		/// Unlinks a packaged pair only when GA.WY holds, the stored id is non-zero, the partner
		/// exists with HE not -1, has the same AM, has WY set and points back to GA.GE. Each failed
		/// check shows its own message, 488 to 490.
		/// </summary>
		protected void QK(object sender, EventArgs e)
		{
			if (!GA.WY)
			{
				return;
			}
			int packagedId = Convert.ToInt32(GA.HA("NamesInformation", "PackageTaxReturn"));
			if (packagedId == 0)
			{
				return;
			}
			HRM packagedReturn = JRM.GY(packagedId);
			if (packagedReturn == null || packagedReturn.HE == -1)
			{
				JM(this, OBY.W((DBY)488), RBY.A);
				return;
			}
			if (!GA.AM.Equals(packagedReturn.AM))
			{
				JM(this, OBY.W((DBY)489), RBY.A);
				return;
			}
			int linkedId = packagedReturn.OA("NamesInformation", "PackageTaxReturn");
			if (!packagedReturn.WY || linkedId != GA.GE)
			{
				JM(this, OBY.W((DBY)490), RBY.A);
				return;
			}
			// Each return is passed the other's id through UM, then both get DP(".luc") and KE is
			// cleared.
			GA.UM(packagedId);
			packagedReturn.UM(GA.GE);
			NE.RemoveVerificationForm(packagedReturn.YY, packagedId);
			packagedReturn.DP(".luc");
			GA.DP(".luc");
			KE = "";
			int packagedNotes = packagedReturn.TP("Note");
			int notes = GA.TP("Note");
			// Message 491 is shown when either return has a non-zero count from TP("Note").
			if (packagedNotes != 0 || notes != 0)
			{
				DialogResult dialogResult = MessageBox.Show(OBY.W((DBY)491));
			}
		}

		/// <summary>
		/// Recursive product down to 1. For example, 4 gives 4*3*2*1 = 24.
		/// </summary>
		public static long RK(int U)
		{
			if (U != 1)
			{
				return U * RK(U - 1);
			}
			return U;
		}

		/// <summary>
		/// Builds the default file name as first name plus last name, with .hlm when SO.HE and .luc
		/// otherwise, and the same underscore rules as IK. The save directory is used only if it
		/// exists; otherwise the bare name is returned.
		/// </summary>
		private string DK
		{
			get
			{
				string firstName = GA.HA("NamesInformation", "FirstName").ToString();
				string lastName = GA.HA("NamesInformation", "LastName").ToString();
				if (GA.TY)
				{
					lastName = GA.GA("NamesInformation", "LastName");
				}
				string extension = SO.HE ? ".hlm" : ".luc";
				string name = firstName + lastName + extension;
				name = name.Replace(" ", "_");
				name = name.Replace("__", "_");
				string taxFileSaveDir = ApplicationStorage.TaxFileSaveDir;
				string path = name;
				if (taxFileSaveDir != null && Directory.Exists(taxFileSaveDir))
				{
					path = Path.Combine(taxFileSaveDir, name);
				}
				return path;
			}
		}

		protected void GK(object sender, EventArgs e)
		{
			if (SO.ZE)
			{
				HK();
				return;
			}
			string savedPath = string.Empty;
			try
			{
				if (SO.HE)
				{
					NY.Filter = "ZenleRex File (*.hlm) | *.hlm";
				}
				else
				{
					NY.Filter = "ZenleRex File (*.luc) | *.luc";
				}
				NY.FileName = DK;
				DialogResult dialogResult = NY.ShowDialog(this);
				if (dialogResult == DialogResult.OK)
				{
					string fileName = NY.FileName;
					if (fileName != null && fileName.Length != 0)
					{
						string extension = fileName.Substring(fileName.Length - 4).ToUpper();
						if (extension.Equals(".LUCX"))
						{
							JM(this, "Save file ZenleRex File format selected. Specified extension \"lucx\" is incorrect or unknown.", "Dosya kaydet - ZenleRex-LVH Harici Dosyası çift formatı seçilmiş. ZenleRex-LVH Harici Dosyası çift uzantısı yanlış veya bilinmiyor.", RBY.A);
							NY.Dispose();
							return;
						}
						if (SO.HE)
						{
							// An extension is added only when the name has no dot anywhere, so a
							// name such as return.v2 is kept as it is.
							if (fileName.IndexOf(".") == -1 && !fileName.EndsWith(".hlm"))
							{
								fileName += ".hlm";
							}
						}
						else if (fileName.IndexOf(".") == -1 && !fileName.EndsWith(".luc"))
						{
							fileName += ".luc";
						}
						bool counted = false;
						// A save is counted on a first save (KE null) or when L is flagged ZYE,
						// and only then is the limit checked.
						if ((!CE || JE != null) && (KE == null || L.ZYE))
						{
							int limit = XK();
							if (QE >= limit || (JE != null && (!JE.IsTrialActive || JE.IsHacked)))
							{
								string message = OBY.Q((DBY)209, Convert.ToString(limit));
								string localizedMessage = string.Empty;
								if (JRM.C == BLM.Z)
								{
									localizedMessage = message;
									message = string.Empty;
								}
								JM(this, message, localizedMessage, RBY.A);
								NY.Dispose();
								return;
							}
						}
						savedPath = fileName;
						// Any existing file is deleted before the new storage is created.
						if (File.Exists(fileName))
						{
							File.Delete(fileName);
						}
						GLM storage = new GLM(fileName, GA.VM);
						storage.HE();
						GA.DM(storage);
						// A linked return adds a second count. For example, QE at 3 with GA.TY set
						// becomes 5.
						if (KE == null || L.ZYE)
						{
							if (JE != null)
							{
								JE.Update();
							}
							QE++;
							if (GA.TY)
							{
								QE++;
								if (JE != null)
								{
									JE.Update();
								}
							}
							L.ZYE = false;
							L.TYE = -1;
							B = true;
							counted = true;
						}
						// KE is set after counting, so later saves of this return see a non-null
						// KE.
						KE = fileName;
						if (GA.TY && GA.BY != -1)
						{
							HRM spouseReturn = JRM.DY(GA.BY);
							spouseReturn.DM(storage);
							spouseReturn.RM();
						}
						// AM is created on first use, and KE is added with no check for
						// duplicates.
						if (AM == null)
						{
							AM = new StringCollection();
						}
						AM.Add(KE);
						// Remembers the folder part of KE as the next default save directory.
						ApplicationStorage.TaxFileSaveDir = KE.Substring(0, KE.LastIndexOf(Path.DirectorySeparatorChar));
						string firstName = GA.HA("NamesInformation", "FirstName").ToString();
						string lastName = GA.HA("NamesInformation", "LastName").ToString();
						base.Text = ((!SO.HE) ? "ZenleRex " : "Ýnceleme Ayırma ") + HRM.A + " - " + firstName + " " + lastName + " - " + KE;
						GA.UY(KE);
						if (counted)
						{
							int remaining = XK() - QE;
							if (JE != null && remaining > JE.UsageLeft)
							{
								remaining = JE.UsageLeft;
							}
							string message = OBY.Q((DBY)207, Convert.ToString(remaining));
							string localizedMessage = string.Empty;
							if (JRM.C == BLM.Z)
							{
								localizedMessage = message;
								message = string.Empty;
							}
							if (!CE || JE != null)
							{
								JM(this, message, localizedMessage, RBY.M);
							}
						}
					}
					NY.Dispose();
				}
			}
			catch (Exception ex)
			{
				// The error is told apart by its message text. A locked file adds UK.L details,
				// and any other error adds ex.Message.
				if (ex.Message.Contains("A process using some part of file locked"))
				{
					string message = "Kod 825BD12D2F0819A00C " + savedPath + global::A.UK.L(ex) + "\r\nENG " + HO.JT + "\r\n" + HO.C + "\r\n" + Environment.Version;
					string localizedMessage = "Internal Error 825BD12D2F08 " + savedPath + global::A.UK.L(ex) + "\r\nENG " + HO.JT + "\r\n" + HO.C + "\r\n" + Environment.Version;
					JM(this, message, localizedMessage, RBY.A);
				}
				else
				{
					string message = "Kod 825BD12D2F0819A00C " + savedPath + "\r\nLVH-" + ex.Message + "\r\nENG " + HO.JT + "\r\n" + HO.C + "\r\n" + Environment.Version;
					string localizedMessage = "Internal Error 825BD12D2F08 " + savedPath + "\r\nSTX-" + ex.Message + "\r\nENG " + HO.JT + "\r\n" + HO.C + "\r\n" + Environment.Version;
					JM(this, message, localizedMessage, RBY.A);
				}
			}
		}

		protected void HK()
		{
			// Runs only when SO.HE and SO.ZE are both set.
			if (!SO.HE || !SO.ZE)
			{
				return;
			}
			string savedPath = string.Empty;
			try
			{
				NY.Filter = "ZenleRex Tax software review core recording (*.uck) | *.uck";
				NY.FileName = DK;
				DialogResult dialogResult = NY.ShowDialog(this);
				if (dialogResult == DialogResult.OK)
				{
					string fileName = NY.FileName;
					if (fileName != null && fileName.Length != 0)
					{
						if (fileName.IndexOf(".") == -1)
						{
							if (!fileName.EndsWith(".uck"))
							{
								fileName += ".uck";
							}
						}
						bool counted = false;
						if ((!CE || JE != null) && (KE == null || L.ZYE))
						{
							int limit = XK();
							if (QE >= limit || (JE != null && (!JE.IsTrialActive || JE.IsHacked)))
							{
								string message = OBY.Q((DBY)209, Convert.ToString(limit));
								string localizedMessage = string.Empty;
								if (JRM.C == BLM.Z)
								{
									localizedMessage = message;
									message = string.Empty;
								}
								JM(this, message, localizedMessage, RBY.A);
								NY.Dispose();
								return;
							}
						}
						savedPath = fileName;
						if (File.Exists(fileName))
						{
							File.Delete(fileName);
						}
						// Unlike GK, this storage gets no VM and is written with HE(true), YE, QM
						// and AE. KE and the L flags are left unchanged.
						GLM storage = new GLM(fileName);
						storage.HE(true);
						storage.YE();
						GA.QM(storage);
						if (GA.TY && GA.BY != -1)
						{
							HRM spouseReturn = JRM.DY(GA.BY);
							spouseReturn.QM(storage);
						}
						storage.AE();
						if (KE == null || L.ZYE)
						{
							if (JE != null)
							{
								JE.Update();
							}
							QE++;
							if (GA.TY)
							{
								QE++;
								if (JE != null)
								{
									JE.Update();
								}
							}
							B = true;
							counted = true;
						}
						if (counted)
						{
							int remaining = XK() - QE;
							if (JE != null && remaining > JE.UsageLeft)
							{
								remaining = JE.UsageLeft;
							}
							string message = OBY.Q((DBY)207, Convert.ToString(remaining));
							string localizedMessage = string.Empty;
							if (JRM.C == BLM.Z)
							{
								localizedMessage = message;
								message = string.Empty;
							}
							// The message is suppressed when CE is set without a JE.
							if (!CE || JE != null)
							{
								JM(this, message, localizedMessage, RBY.M);
							}
						}
					}
					NY.Dispose();
				}
			}
			catch (Exception ex)
			{
				string message = "Kod 9DC4561E2337816504 " + savedPath + "\r\nLVH-" + ex.Message + "\r\nENG " + HO.JT + "\r\n" + HO.C + "\r\n" + Environment.Version;
				string localizedMessage = "Internal Error 825BD12D2F08 " + savedPath + "\r\nSTX-" + ex.Message + "\r\nENG " + HO.JT + "\r\n" + HO.C + "\r\n" + Environment.Version;
				JM(this, message, localizedMessage, RBY.A);
			}
		}

		/// <summary>
		/// Returns false to cancel the exit, either when the EV confirmation is cancelled or when
		/// UK fails while verified forms remain.
		/// </summary>
		private bool ZK()
		{
			try
			{
				if (ApplicationStorage.UE())
				{
					EV confirmDialog = new EV();
					if (confirmDialog.ShowDialog(this) == DialogResult.Cancel)
					{
						confirmDialog.Dispose();
						return false;
					}
				}
			}
			catch (Exception)
			{
			}
			while (NE != null && NE.VerifiedFormCount != 0)
			{
				if (!UK())
				{
					return false;
				}
			}
			// QE is written out only when a counted save set B, and B is then cleared.
			if (B)
			{
				ApplicationStorage.ZE(QE);
				B = false;
			}
			// The splitter position and window size are stored for the next start.
			ApplicationStorage.B("SplitterDistance", Convert.ToString(FY.SplitterDistance));
			ApplicationStorage.B("FormWidth", Convert.ToString(Size.Width));
			ApplicationStorage.B("FormHeight", Convert.ToString(Size.Height));
			return true;
		}

		protected void TK(object sender, EventArgs e)
		{
			if (ZK())
			{
				Application.Exit();
			}
		}

		protected void BK(object sender, EventArgs e)
		{
			// Always opens ZenleRexHelp.chm, whatever the language, unlike NA.
			Help.ShowHelp(this, "ZenleRexHelp.chm");
		}

		protected void FK(object sender, EventArgs e)
		{
			LW licenseDialog = new LW();
			licenseDialog.JE = EE;
			DialogResult dialogResult = licenseDialog.ShowDialog(this);
			// The licence is reloaded whatever the dialog returned, because the dialog may have
			// changed the stored licence. A licence that does not start is handled as at start-up.
			try
			{
				JE = ApplicationStorage.EE(EE);
			}
			catch (Exception)
			{
				// Clearing CE makes the save paths apply the XK limit, because !CE then holds.
				JE = null;
				CE = false;
			}
			licenseDialog.Dispose();
		}

		protected void UV(object sender, EventArgs e)
		{
			// Passes the same sender and arguments on to MC.
			MC(sender, e);
		}

		protected void EV(object sender, EventArgs e)
		{
			// The BL window is shown modeless and is not disposed here.
			BL window = new BL();
			window.Show();
		}

		protected void YV(object sender, EventArgs e)
		{
			string helpPath = ApplicationStorage.InstallDir;
			helpPath = ((JRM.C != BLM.M) ? (helpPath + "ZenleRexHelpW.chm") : (helpPath + "helpZenleRex.chm"));
			helpPath = helpPath.Replace('\\', Path.DirectorySeparatorChar);
			// Opens the same file as KA but at topic 1100001.
			Help.ShowHelp(this, "file://" + helpPath, HelpNavigator.TopicId, "1100001");
		}
	}
}
