/*
 * Creates, opens, closes and backs up returns for the main form, and opens the helper dialogs that
 * the public members show. A return's form tag, read through GA.HA, picks the page classes to
 * build. CX and LX map the same set of tags, CX to a layout page set in DE and LX to a TO page
 * kept in L, while JX builds the GE page set. GX runs the new-return wizard, loads data through
 * GA.FM, rebuilds L through QX and registers it with NE; ZX opens a file through UK and copies the
 * fields YE, L, KE and AM back from it. HX, called before new, open and close, offers to save
 * through CK or GK and returns Cancel to stop its caller.
 */
using STUDIO32;
namespace A
{
    using System;
    using System.IO;
    using System.Windows.Forms;

    public partial class a : Form, CA, IA
    {
        /// <summary>
        /// Builds GE on the first root leaf of VY with VY.LayoutLock set, flags its pages, runs AP
        /// on it and then passes GE to DE through ZP when DE exists.
        /// </summary>
        protected void JX()
        {
			// RootSequence[0] is cast with as, so a first entry that is not a TabGroupLeaf hands
			// null to VL.
			VL layout = new VL(VY.RootSequence[0] as Crownwood.Magic.Controls.TabGroupLeaf);
			VY.LayoutLock = true;
			GE = new YE(GA, layout, O, Z);
            GE.XA();

			U[] pages = GE.VP;
			// The loop reads indexes 0 to 3, so VP must hold at least four entries; null slots are
			// skipped and the others get NE set before AP runs.
			for (int index = 0; index < 4; index++)
			{
				if (pages[index] != null)
				{
					pages[index].NE = true;
				}
			}
            // AP runs only after the NE flags are set, and DE learns about GE only after that, so
            // a DE already built by CX receives the finished set.
            GE.AP();
            if (DE != null)
            {
                DE.ZP(GE);
            }
        }

        /// <summary>
        /// Picks the DE page class from the current return's form tag, builds it on JY's first root
        /// leaf with VY's sizes O and Z, and sets the SY tab icon to match the class.
        /// </summary>
        protected void CX()
        {
            // The tag is read with ToString on HA's result, so a null result would throw here
            // before any comparison.
            string formTag = GA.HA(26, 25516).ToString();
			VL layout = new VL(JY.RootSequence[0] as Crownwood.Magic.Controls.TabGroupLeaf);
			JY.LayoutLock = true;
            // The tags are compared as UK.W compares them (the form tags the wizard writes).
            if (formTag == DO.M(25533)) { DE = new CE(GA, layout, O, Z); SY.ImageIndex = 5; }
            else if (formTag == DO.M(25548)) { DE = new UE(GA, layout, O, Z); SY.ImageIndex = 13; }
            else if (formTag == DO.M(25563) || formTag == DO.M(25596)) { DE = new EE(GA, layout, O, Z); SY.ImageIndex = 14; }
            else if (formTag == DO.M(25637) || formTag == DO.M(25688)) { DE = new XE(GA, layout, O, Z); SY.ImageIndex = 0x11; }
            else if (formTag == DO.M(25735) || formTag == DO.M(231973)) { DE = new IE(GA, layout, O, Z); SY.ImageIndex = 0x15; }
            else if (formTag == DO.M(25819) || formTag == DO.M(232012)) { DE = new KE(GA, layout, O, Z); SY.ImageIndex = 0x12; }
            else if (formTag == DO.M(25873) || formTag == DO.M(25900)) { DE = new SE(GA, layout, O, Z); SY.ImageIndex = 0x10; }
            else if (formTag == DO.M(232041)) { DE = new WE(GA, layout, O, Z); SY.ImageIndex = 0x16; }
            else if (formTag == DO.M(25948)) { DE = new AE(GA, layout, O, Z); SY.ImageIndex = 15; }
            else if (formTag == DO.M(25965)) { DE = new QE(GA, layout, O, Z); SY.ImageIndex = 0x17; }
            else if (formTag == DO.M(25990) || formTag == DO.M(26033)) { DE = new JE(GA, layout, O, Z); SY.ImageIndex = 0x13; }
            else if (formTag == DO.M(26084)) { DE = new RE(GA, layout, O, Z); SY.ImageIndex = 0x18; }
            else if (formTag == DO.M(26095)) { DE = new VE(GA, layout, O, Z); SY.ImageIndex = 20; }
            else
            {
                // A tag with no match is reported through JM with (RBY)2 and leaves DE as it was
                // before this call.
                JM(this, "Failed to create Page based on FormTag " + formTag + ".", "Failed to create Temporary Page based on FormTag " + formTag + ".", (RBY)2);
            }
            // XA then AP is the same order JX uses on GE.
            if (DE != null)
            {
                DE.XA();
                DE.AP();
            }
        }

        /// <summary>
        /// Paint handler for tab pages that rescales the rotate panels only when the zoom has
        /// changed, keeping the last applied zoom in the IE field so repeated paints skip the
        /// layout work.
        /// </summary>
        private void IX(object sender, PaintEventArgs e)
        {
            // sender is cast with as and then used directly, so the handler must be attached only
            // to Crownwood tab pages.
            Crownwood.Magic.Controls.TabPage tabPage = sender as Crownwood.Magic.Controls.TabPage;
            Panel panel = null;
            panel = tabPage.Control as Panel;
            if (panel == null)
            {
                return;
            }
            // DA is read as a percentage: DA of 150 gives zoom 1.5, and with O of 800 and Z of 600
            // the panels become 1200 by 900.
            float zoom = DA / 100f;
            if (IE != zoom)
            {
                // The cast to int truncates, so O of 333 at zoom 1.5 gives 499, not 500.
                int width = (int)(O * zoom);
                int height = (int)(Z * zoom);
                IE = zoom;
                foreach (Control control in panel.Controls)
                {
                    ORS rotatePanel = control as ORS;
                    if (rotatePanel != null)
                    {
                        // Panels are told apart by Name: rotatePanel only gets the scaled size,
                        // while rotateFilingPanel gets the same size and is placed at y equal to
                        // the scaled height, right below the first.
                        if (control.Name == "rotatePanel")
                        {
                            rotatePanel.Size = new System.Drawing.Size(width, height);
                        }
                        else if (control.Name == "rotateFilingPanel")
                        {
                            rotatePanel.Location = new System.Drawing.Point(0, height);
                            rotatePanel.SetBounds(0, height, width, height);
                            rotatePanel.Size = new System.Drawing.Size(width, height);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Enables the second drop-down item of menu U only when the active leaf's tab control has
        /// a selected tab; MY's selected index picks the docking manager, 0 for KY, 1 for VY and
        /// any other value for JY.
        /// </summary>
        protected void NX(ToolStripMenuItem U)
        {
            Crownwood.Magic.Controls.TabControl tabControl = null;
            if (MY.SelectedIndex == 0)
            {
                if (KY.ActiveLeaf != null)
                {
                    tabControl = KY.ActiveLeaf.GroupControl as Crownwood.Magic.Controls.TabControl;
                }
            }
            else if (MY.SelectedIndex == 1)
            {
                if (VY.ActiveLeaf != null)
                {
                    tabControl = VY.ActiveLeaf.GroupControl as Crownwood.Magic.Controls.TabControl;
                }
            }
            else if (JY.ActiveLeaf != null)
            {
                tabControl = JY.ActiveLeaf.GroupControl as Crownwood.Magic.Controls.TabControl;
            }
            if ((tabControl != null) && (tabControl.SelectedTab != null))
            {
                // DropDownItems must hold at least two entries; index 1 is the only item touched.
                U.DropDownItems[1].Enabled = true;
            }
            else
            {
                U.DropDownItems[1].Enabled = false;
            }
        }

        /// <summary>
        /// Menu handler whose item Tag holds a file path; it runs the save prompt first and opens
        /// the path with ZX unless the prompt is cancelled.
        /// </summary>
        protected void WX(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            // A Tag that is not a string gives null, which is passed on to ZX as the path.
            string fileName = item.Tag as string;
            if (HX() == DialogResult.Cancel)
            {
                return;
            }
            ZX(fileName);
        }

        /// <summary>
        /// Rebuilds L for the current return index YE through LX and stores L.MUE() in GA.ZA so GA
        /// sees the new page.
        /// </summary>
        private void QX(bool U, bool M)
        {
            L = LX(U, YE, M);
            GA.ZA = L.MUE();
        }

        /// <summary>
        /// Builds the TO page matching the form tag of return M, sets GA.YP around the build and
        /// recalculates all forms before returning the page.
        /// </summary>
        private TO LX(bool U, int M, bool A)
        {
            // This HA overload takes the return index M first, so the tag read is that of return M
            // rather than of the current one.
            string formTag = GA.HA(M, 26, 25516).ToString();
            GA.YP = true;
			TO page = null;
            // The tags are compared as UK.W compares them (the form tags the wizard writes).
            if (formTag == DO.M(25533)) { page = new AFY(GA, M); }
            else if (formTag == DO.M(25548)) { page = new TBY(GA, M); }
            else if (formTag == DO.M(25563) || formTag == DO.M(25596)) { page = new BBY(GA, M); }
            else if (formTag == DO.M(25637) || formTag == DO.M(25688)) { page = new EFY(GA, M); }
            else if (formTag == DO.M(25735) || formTag == DO.M(231973)) { page = new SFY(GA, M); }
            else if (formTag == DO.M(25819) || formTag == DO.M(232012)) { page = new YFY(GA, M); }
            else if (formTag == DO.M(25873) || formTag == DO.M(25900)) { page = new UFY(GA, M); }
            else if (formTag == DO.M(232041)) { page = new YH(GA, M, U); }
            else if (formTag == DO.M(25948)) { page = new FBY(GA, M); }
            else if (formTag == DO.M(25965)) { page = new LLM(GA, M); }
            else if (formTag == DO.M(25990) || formTag == DO.M(26033)) { page = new PFY(GA, M); }
            else if (formTag == DO.M(26084)) { page = new RLM(GA, M); }
            else if (formTag == DO.M(26095)) { page = new MFY(GA, M); }
            else
            {
                // With no tag matched, page stays null and the error is reported through JM.
                JM(this, "Failed to create Page based on FormTag " + formTag + ".", "Failed to create Temporary Page based on FormTag " + formTag + ".", (RBY)2);
            }
            // DG runs on the new page before the recalculation; both calls in this file, QX and
            // the sibling branch of GX, pass false for A.
            if (A)
            {
                page.DG();
            }
            JRM.BY(GA);
            // GP runs between the two DP calls, so the recalculation happens in the
            // RecalculateAllForms mode and Normal is set again before YP is cleared.
            GA.DP("RecalculateAllForms");
            GA.GP();
            GA.DP("Normal");
            GA.YP = false;
			return page;
		}

        /// <summary>
        /// New-return command: when SO.ZE is set, SO.KY handles it and the wizard path in GX is not
        /// used.
        /// </summary>
        protected void RX(object sender, EventArgs e)
        {
			if (SO.ZE)
			{
				SO.KY();
			}
			else
			{
				GX();
			}
		}

        /// <summary>
        /// Same flow as the plain new-return command but with U true, which lets the wizard's MT
        /// check end it before the dialog is shown.
        /// </summary>
        protected void DX(object sender, EventArgs e)
        {
            GX(true);
        }

        private void GX()
        {
            GX(false);
        }

        /// <summary>
        /// Runs the whole new-return flow: count limit check, save prompt, remembering the current
        /// return, the WK wizard, and then either restoring the previous return or loading the new
        /// company, its sibling when GA.TY is set, and rebuilding L.
        /// </summary>
        private void GX(bool U)
        {
            // XK gives the limit compared with QE. The check runs when CE is false or JE exists;
            // for example with CE false, limit 5 and QE 5 the message is shown and nothing else
            // happens. With CE true it also stops when JE's trial is not active or IsHacked is
            // set.
            int limit = XK();
            if (!CE || (JE != null))
            {
                if ((QE >= limit) || (CE && !JE.IsTrialActive) || (CE && JE.IsHacked))
                {
                    string limitText = Convert.ToString(limit);
                    JM(this, "This version of ZenleRex 11 will open unlimited databases but will only save the first " + limitText + " forms.", "This version of ZenleRex 11 will open unlimited databases but will only save the first " + limitText + " forms.   ZenleRex 11 is Try N Buy shareware.  To remove this limitation, you must pay for ZenleRex 11.  Payment instructions are available within ZenleRex 11 by selecting 'Pay for ZenleRex 11' from the menu.", (RBY)2);
                    return;
                }
            }
            if (HX() == DialogResult.Cancel)
            {
                return;
            }
            // -1 and 0 mean nothing was loaded; both are filled only when GA.BM() is non-zero, and
            // both restore paths below check them before calling FM.
            int previousReturn = -1;
            int previousCompany = 0;
            if (GA.BM() != 0)
            {
                previousReturn = YE;
                previousCompany = Convert.ToInt32(GA.HA(26, 19147));
            }
            // YE is switched to a fresh return from JRM.CY(true) before the wizard opens, so each
            // exit that drops the wizard hands it back through JRM.QY and puts previousReturn
            // back.
            YE = JRM.CY(true).HE;
            WK wizard = new WK(true);
            // With U true, a false result from MT ends the flow before ShowDialog, using the same
            // restore steps as the YD branch below but without GC.Collect.
            if (U && !wizard.MT())
            {
                JRM.QY(YE);
                if ((previousCompany != 0) && (previousReturn != -1))
                {
                    int reloaded = GA.FM(previousCompany);
                    YE = previousReturn;
                    // SelectLastVerifiedForm(0) runs only when GA.BM() is non-zero, NE exists and
                    // it lists at least one verified form.
                    if ((GA.BM() != 0) && ((NE != null) && (NE.VerifiedFormCount > 0)))
                    {
                        NE.SelectLastVerifiedForm(0);
                    }
                }
                wizard.Dispose();
                return;
            }
            DialogResult result = wizard.ShowDialog(this);
            // The dialog result is not read; YD on the wizard decides whether the flow is
            // abandoned.
            if (wizard.YD)
            {
                JRM.QY(YE);
                if ((previousCompany != 0) && (previousReturn != -1))
                {
                    int loaded = GA.FM(previousCompany);
                    YE = previousReturn;
                    if ((GA.BM() != 0) && ((NE != null) && (NE.VerifiedFormCount > 0)))
                    {
                        NE.SelectLastVerifiedForm(0);
                    }
                }
                wizard.Dispose();
                GC.Collect();
                return;
            }
            // HG is taken before Dispose so the list of form names to recalculate is kept for the
            // steps below.
            System.Collections.Specialized.StringCollection formsToRecalc = wizard.HG;
            wizard.Dispose();
            GC.Collect();
            int companyId = Convert.ToInt32(GA.HA(26, 19147));
            // The new return is only loaded when HA(26, 43) and HA(26, 65) are both non-empty and
            // HA(26, 19147) is non-zero; otherwise the method ends with the fresh YE still
            // current.
            if ((GA.HA(26, 43).ToString().Length == 0) || (GA.HA(26, 65).ToString().Length == 0) || (companyId == 0))
            {
                return;
            }
            try
            {
                // The finally block resets the cursor, refreshes and calls ZV even when loading
                // throws.
                Cursor = Cursors.WaitCursor;
                SS();
                double savedTotal = 0.0;
                // With GA.TY set, GA.BY gives the sibling return index, -1 meaning none; with no
                // sibling only GA.EM runs.
                if (GA.TY)
                {
                    int sibling = GA.BY;
                    if (sibling != -1)
                    {
                        // The sibling's label joins its two HA values with a hyphen, e.g. "A" and
                        // "B" give "A-B".
                        string siblingName = GA.HA(sibling, 26, 43) + "-" + GA.HA(sibling, 26, 65);
                        int siblingCompany = Convert.ToInt32(GA.HA(sibling, 26, 19147));
                        int siblingLoaded = GA.FM(siblingCompany);
                        int parentId = Convert.ToInt32(GA.HA(26, 1904));
                        // Slot 1904 is written with companyId only when it reads zero, so a value
                        // already there is kept.
                        if (parentId == 0)
                        {
                            GA.HP(26, 1904, companyId);
                        }
                        // The sibling gets its own TO page from LX, registered in NE under its
                        // label, and its WA(1428, 1429) total is kept in savedTotal for the checks
                        // after the new company loads.
                        NE.AddVerfiedForm(siblingName, siblingCompany, LX(true, sibling, false));
                        savedTotal = GA.WA(1428, 1429);
                        L.NG(true);
                        if (formsToRecalc != null)
                        {
                            foreach (string formName in formsToRecalc)
                            {
                                GA.DP(formName);
                            }
                        }
                        ZV(null, null);
                    }
                    else
                    {
                        GA.EM();
                    }
                }
                // The new company is loaded after the sibling block, so it is the data current in
                // GA when QX rebuilds L.
                int companyLoaded = GA.FM(companyId);
                if (GA.TY)
                {
                    // savedTotal stays 0.0 when GA.TY is set but GA.BY was -1.
                    GA.HP(26, 1456, savedTotal);
                }
                // QX passes U true and A false to LX, so DG is not run on the new page.
                QX(true, false);
                string title = GA.HA(26, 43) + "-" + GA.HA(26, 65);
                // SO.HE selects the Studio local-copy title; otherwise the title adds HRM.A and
                // the hyphen-joined pair of HA values.
                Text = SO.HE ? ("Studio " + HRM.A + "Local Copy ") : ("ZenleRex " + HRM.A + "  -  " + title);
                GA.EY();
                // With GA.TY set the page is added under GA.YY through the four-argument
                // AddVerifiedForm, otherwise through the three-argument AddVerfiedForm.
                if (GA.TY)
                {
                    GA.FY.EY();
                    NE.AddVerifiedForm(GA.YY, title, companyId, L);
                }
                else
                {
                    NE.AddVerfiedForm(title, companyId, L);
                }
                // IG(true) is called only when L.IF is false.
                if (!L.IF)
                {
                    L.IG(true);
                }
                if (formsToRecalc != null)
                {
                    foreach (string formName in formsToRecalc)
                    {
                        GA.DP(formName);
                    }
                }
                ZV(null, null);
                LY.Enabled = true;
                VS(true);
                // KE is cleared, so a later save prompt goes to GK instead of CK until a path is
                // set again.
                KE = null;
                // savedTotal is written to slot 1456 of sibling GA.BY, and NG(true) runs on L when
                // the new total exceeds it, e.g. 120.0 now against 100.0 saved.
                if (GA.TY)
                {
                    double currentTotal = GA.WA(1428, 1429);
                    GA.HP(GA.BY, 26, 1456, savedTotal);
                    if (currentTotal > savedTotal)
                    {
                        L.NG(true);
                    }
                }
                // DP(1488) runs when either WA(1488, 1489) or WA(1488, 1490) is positive; DP(1500)
                // needs WA(1500, 1501) positive.
                if ((GA.WA(1488, 1489) > 0.0) || (GA.WA(1488, 1490) > 0.0))
                {
                    GA.DP(1488);
                }
                if (GA.WA(1500, 1501) > 0.0)
                {
                    GA.DP(1500);
                }
                if (SO.HE)
                {
                    SO.QM();
                }
            }
            finally
            {
                Cursor = Cursors.Default;
                Refresh();
                ZV(null, null);
            }
        }

        /// <summary>
        /// Yes/No save offer that asks only when GA.BE is false and neither HA value equals the
        /// fixed marker string; Yes saves through CK when KE holds a path, otherwise through GK.
        /// </summary>
        public void OX()
        {
            if (!GA.BE)
            {
                string companyName = (GA.HA(26, 43)).ToString();
                string companyId = (GA.HA(26, 65)).ToString();
                if (companyName.Equals("XERROX") || companyId.Equals("XERROX"))
                {
                    return;
                }
                DialogResult answer = MessageBox.Show(OBY.W((DBY)21), "ZenleRex " + HRM.A, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (answer == DialogResult.No)
                {
                    return;
                }
                if (answer == DialogResult.Yes)
                {
                    if ((KE != null) && (KE.Length != 0))
                    {
                        CK(null, null);
                    }
                    else
                    {
                        GK(null, null);
                    }
                }
            }
        }

        /// <summary>
        /// Yes/No/Cancel form of OX used before new, open and close; it returns Yes without asking
        /// when GA.BE is set or the marker matches, and Cancel tells the caller to stop.
        /// </summary>
        private DialogResult HX()
        {
            DialogResult answer = DialogResult.Yes;
            if (!GA.BE)
            {
                string companyName = GA.HA(26, 43).ToString();
                string companyId = GA.HA(26, 65).ToString();
                if (companyName.Equals("XERROX") || companyId.Equals("XERROX"))
                {
                    return answer;
                }
                answer = MessageBox.Show(this, OBY.W((DBY)20), "ZenleRex " + HRM.A, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (answer == DialogResult.Cancel)
                {
                    return DialogResult.Cancel;
                }
                if (answer == DialogResult.Yes)
                {
                    // CK is also chosen when SO.HE and SO.ZE are both set, even with no path in
                    // KE.
                    if (((KE != null) && (KE.Length != 0)) || (SO.HE && SO.ZE))
                    {
                        CK(null, null);
                    }
                    else
                    {
                        GK(null, null);
                    }
                }
            }
			return answer;
		}

		/// <summary>
		/// The four fields are handed to UK and assigned back only after Q returns without
		/// throwing; the bool from Q is not used, and any exception is shown in a message box
		/// before CJ runs.
		/// </summary>
		private void ZX(string U)
        {
            try
            {
                UK opener = new UK(this);
                opener.U = YE;
                opener.A = L;
                opener.M = KE;
                opener.S = AM;
                bool opened = opener.Q(U);
                YE = opener.U;
                L = opener.A;
                KE = opener.M;
                AM = opener.S;
                CJ();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Backs up the database at KE by copying it to KE with studio.bdf appended, e.g. a.tax
        /// becomes a.taxstudio.bdf; nothing happens when KE is null or empty.
        /// </summary>
        private void TX(bool U)
        {
            if ((KE != null) && (KE.Length != 0))
            {
                try
                {
                    GLM database;
                    // With U true the database is opened through GLM first, passing GA.VM only
                    // when it is non-empty, and YE and AE are run on it; the reference is dropped
                    // and GC.Collect runs before the copy.
                    if (U)
                    {
                        if ((GA.VM != null) && (GA.VM.Length != 0))
                        {
                            database = new GLM(KE, GA.VM);
                        }
                        else
                        {
                            database = new GLM(KE);
                        }
                        database.YE();
                        database.AE();
                        database = null;
                        GC.Collect();
                    }
                    string backupPath = KE + "studio.bdf";
                    // The old backup is deleted first because File.Copy without the overwrite flag
                    // throws when the target exists.
                    if (File.Exists(backupPath))
                    {
                        File.Delete(backupPath);
                    }
                    File.Copy(KE, backupPath);
                }
                catch (Exception ex)
                {
                    // Errors are reported only when U is true; with U false they are ignored.
                    if (U)
                    {
                        JM(this, "Failed to backup current database. " + ex.Message, "Failed to backup current database. " + ex.Message, (RBY)2);
                    }
                }
            }
        }

        /// <summary>
        /// Open command: with SO.HE and SO.ZE both set, SO.XY handles it; otherwise WY's filter
        /// depends on SO.HE, and on OK the chosen file is opened with ZX and its folder becomes the
        /// new save directory.
        /// </summary>
        protected void BX(object sender, EventArgs e)
        {
            if (SO.HE)
            {
                if (SO.ZE)
                {
                    SO.XY();
                    return;
                }
            }
            if (SO.HE)
            {
                WY.Filter = "Studio Data File (*.tax)|*.tax";
            }
            else
            {
                WY.Filter = "ZenleRex Data Files (*.tax)|*.tax|Studio Database Files (*.bdf)|*.bdf";
            }
            WY.InitialDirectory = ZenleRex.TaxEngine.ApplicationStorage.TaxFileSaveDir;
            DialogResult result = WY.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                ZX(WY.FileName);
                ZenleRex.TaxEngine.ApplicationStorage.TaxFileSaveDir = Path.GetDirectoryName(WY.FileName);
                if (SO.HE)
                {
                    SO.QM();
                }
            }
            WY.Dispose();
        }

        /// <summary>
        /// Close command handler; the bool from UK is not used here.
        /// </summary>
        protected void FX(object sender, EventArgs e)
        {
            UK();
        }

        /// <summary>
        /// Closes the current return and returns false only when the save prompt is cancelled.
        /// </summary>
        private bool UK()
        {
            if (HX() == DialogResult.Cancel)
            {
                return false;
            }
            // ApplicationStorage.ZE(QE) runs only while B is set, and B is cleared so it runs
            // once.
            if (B)
            {
                ZenleRex.TaxEngine.ApplicationStorage.ZE(QE);
                B = false;
            }
			try
            {
				Cursor = Cursors.WaitCursor;
				// GA.LM is called only when neither SO.HE nor SO.ZE is set.
				if (!SO.HE && !SO.ZE)
                {
                    GA.LM();
                }
                // With GA.TY set, the page recorded under the id in slot 1904 gets HYE too, when
                // NE finds it.
                if (GA.TY)
                {
                    int parentId = GA.NA(26, 1904);
                    TO parentPage = NE.GetNodeData(parentId);
                    if (parentPage != null)
                    {
                        parentPage.HYE();
                    }
                }
                GA.ZM();
                NE.DeleteForm();
                L.HYE();
                // KE is removed from AM when the list contains it.
                if ((AM != null) && AM.Contains(KE))
                {
                    AM.Remove(KE);
                }
                // With no return left, the theme colour, title and KE are reset and GE and DE are
                // released through DA; otherwise NE selects its last verified form.
                if ((GA.BM() == 0) || (NE.VerifiedFormCount == 0))
                {
                    Crownwood.Magic.Controls.TabControl.ThemeColor = System.Drawing.Color.LightSkyBlue;
                    XS();
					Text = (SO.HE ? ("Studio " + HRM.A + "Local Copy") : ("ZenleRex " + HRM.A.ToString()));
                    KE = "";
                    if (GE != null)
                    {
                        GE.DA();
                    }
                    GE = null;
                    if (DE != null)
                    {
                        DE.DA();
                    }
                    DE = null;
                    return true;
                }
                NE.SelectLastVerifiedForm(0);
                return true;
            }
			finally
            {
				Cursor = Cursors.Default;
            }
		}

		/// <summary>
		/// Selects tab XY, clears HY and runs YJ on child U of ZY; an index outside ZY.Controls
		/// only switches the tab.
		/// </summary>
		public void DM(int U)
        {
            MY.SelectedTab = XY;
            HY.Checked = false;
            if (U < ZY.Controls.Count)
            {
                YJ(ZY.Controls[U], null);
            }
        }

		/// <summary>
		/// Values 97, 98 and 99 show help text instead; any other value acts like DM but sets
		/// HY.Checked to true.
		/// </summary>
		public void GM(int U)
        {
            if (U == 97)
            {
                EK();
                return;
            }
            if (U == 98)
            {
                YK();
                return;
            }
            if (U == 99)
            {
                MK();
                return;
            }
            MY.SelectedTab = XY;
            HY.Checked = true;
            if (U < ZY.Controls.Count)
            {
                YJ(ZY.Controls[U], null);
            }
        }

        /// <summary>
        /// This and the next two help boxes pick their text by whether JRM.C is zero.
        /// </summary>
        private void EK()
        {
            string helpText;
            if (JRM.C == 0)
            {
                helpText = "The Status History screen lets you track the progress of your paper and electronic returns.  At the top of this screen, there will be multiple status lines for each return that will display when you selected the return.  As the return progresses from the final step of this wizard until it is accepted or rejected by all recipients, there will be new status lines added for each status change.  At the bottom of this screen is a summary status that is overwritten each time a new status line is added and becomes a part of the history visible at the top of this screen.";
            }
            else
            {
                helpText = "The Status History screen lets you track the progress of your paper and electronic returns.  STATUS HISTORY CAN BE USED TO TRACK THE PROGRESS OF THE VARIOUS STEPS IN WHICH YOU PRINT, BUNDLE, ADDRESS, DELIVER AND MAIL THE RETURNS of these returns.  At the top of this screen, there will be multiple status lines for each return that will display when you selected the return.  As the return progresses from the final step of this wizard until it is accepted or rejected by all recipients, there will be new status lines added for each status change.  At the bottom of this screen is a summary status that is overwritten each time a new status line is added and becomes a part of the history visible at the top of this screen.";
            }
            MessageBox.Show(this, helpText, "ZenleRex " + HRM.A, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void YK()
        {
            string helpText;
            if (JRM.C == 0)
            {
                helpText = "Paper File Step Form lets you track the status of every segment of data associated with an individual return.  If there are multiple returns for the same segment of data (Forms 941's for Quarterly1-4), they will be presented on this form in a status line under the protocol associated with the highest priority uncompleted item or list.  As the needs of a return for a specific segment of data are fulfilled, the individual return steps will be removed from this protocol.  As the last item/list in a protocol is removed, the entire protocol is removed and if the needs for a specific return's segment of data have not been met, they are assigned a new protocol of the next highest priority uncompleted item/list.  The same return can awaits to have its needs fulfilled across multiple groupings of protocol, assuming that they are needed to prepare the return and/or file the return completely.  Each return will not have every segment of data required for the preparation of the return.  => For those users tracking their own progress in preparing significant numbers of returns, this status page is likely to be simpler and more effective than the Paper File Step Progress screen.  The Paper File Step Progress screen indicates the status of individual returns, while this status page provides summary data for all Companies in the database.  Therefore, if you are only completing a few returns each year, the Paper File Step Progress screen with the return's Company name will be more instructive.";
            }
            else
            {
                helpText = "Paper File Step Form lets you track the status of every segment of data associated with an individual return that has to be returned on paper (REGARDLESS OF WHETHER OR NOT IT IS ALSO E-FILED).  If there are multiple returns for the same segment of data (Forms 941 for Quarterly1-4), they will be presented on this form in a status line under the protocol associated with the highest priority uncompleted item or list.  As the needs of a return for a specific segment of data are fulfilled, the individual return steps will be removed from this protocol.  As the last item/list in a protocol is removed, the entire protocol is removed and if the needs for a specific return's segment of data have not been met, they are assigned a new protocol of the next highest priority uncompleted item/list.  The same return can awaits to have its needs fulfilled across multiple groupings of protocol, assuming that they are needed to prepare the return and/or file the return completely.  Each return will not have every segment of data required for the preparation of the return.  => For those users tracking their own progress in preparing significant numbers of returns, this status page is likely to be simpler and more effective than the Paper File Step Progress screen.  The Paper File Step Progress screen indicates the status of individual returns, while this status page provides summary data for all Companies in the database.  Therefore, if you are only completing a few returns each year, the Paper File Step Progress screen with the return's Company name will be more instructive.";
            }
            MessageBox.Show(this, helpText, "ZenleRex " + HRM.A, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void MK()
        {
            string helpText;
            if (JRM.C == 0)
            {
                helpText = "Paper File Step Progress screen gives you the ability to track the status of the preparation of a paper/electronic return, settlement of any instructions/payment/refund resulting from the preparation of the return and protocols within the return itself - as in the case of the 1120 having multiple schedules within it.  While there are tools available that assist you in this regard (like a bleed tool in the 1120 form which are numerous, the late filing penalty and interest calculators, *.PDF printing files) this additional tool should assist you in tracking items where there is no tool available.  => For those users only completing a limited number of returns in a year, this screen is likely to be more instructive in tracking the various steps that go into the complete 'not-done' state specified in the 'Paper File Step Form'.  The Paper File Step Form indicates progress across returns, while the Paper File Step Progress shows the progress of a single return.";
            }
            else
            {
                helpText = "Paper File Step Progress screen gives you the ability to track the status of the preparation of a paper return, settlement of any payment/refund resulting from the preparation of the return and protocols within the return itself - as in the case of the 1120 having multiple schedules within it.  While there are tools available that assist you in this regard (like a bleed tool in the 1120 form which are numerous, the late filing penalty and interest calculators, *.PDF printing files) this additional tool should assist you in tracking items where there is no tool available.  => For those users only completing a limited number of returns in a year, this screen is likely to be more instructive in tracking the various steps that go into the complete 'not-done' state specified in the 'Paper File Step Form'.  The Paper File Step Form indicates progress across returns, while the Paper File Step Progress shows the progress of a single return.";
            }
            MessageBox.Show(this, helpText, "ZenleRex " + HRM.A, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Selects tab PY and page U of KY's first root leaf; U must be a valid index into
        /// TabPages.
        /// </summary>
        public void OM(int U)
        {
            Crownwood.Magic.Controls.TabGroupLeaf leaf = KY.RootSequence[0] as Crownwood.Magic.Controls.TabGroupLeaf;
            MY.SelectedTab = PY;
            leaf.TabPages[U].Selected = true;
        }

        /// <summary>
        /// Returns false without asking unless GA.TY is set; otherwise true only when the
        /// OBY.Q((DBY)321, U) question is answered Yes.
        /// </summary>
        public bool HM(string U)
        {
            if (!GA.TY)
            {
                return false;
            }
            DialogResult answer = MessageBox.Show(this, OBY.Q((DBY)321, U), "ZenleRex " + HRM.A, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            return answer == DialogResult.Yes;
        }

        public bool ZM(string U)
        {
            DialogResult answer = MessageBox.Show(this, OBY.Q((DBY)322, U), "ZenleRex " + HRM.A, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            return answer == DialogResult.Yes;
        }

        public void TM()
        {
            RD form = new RD();
            form.Show();
        }

        public void BM()
        {
            GD form = new GD();
            form.Show();
        }

        /// <summary>
        /// Uses M as the dialog's K when JRM.C is zero and A otherwise, the same test the help
        /// boxes use.
        /// </summary>
        public void FM(string U, string M, string A)
        {
            TQ dialog = new TQ(U);
            if (JRM.C == 0)
            {
                dialog.K = M;
            }
            else
            {
                dialog.K = A;
            }
            DialogResult result = dialog.ShowDialog(this);
            dialog.Dispose();
        }

		/// <summary>
		/// Runs the GV handler with null sender and event arguments.
		/// </summary>
		public void UP() => GV(null, null);

		public void EP()
        {
            PV dialog = new PV(GA);
            dialog.ShowDialog(this);
            dialog.Dispose();
        }

        public void YP(string U)
        {
            LS dialog = new LS("Edit Paid/Max Fields");
            dialog.ShowDialog(this);
            dialog.Dispose();
        }

        public void MP()
        {
            SV dialog = new SV(GA);
            DialogResult result = dialog.ShowDialog(this);
            dialog.Dispose();
        }

        public void PP()
        {
            AV dialog = new AV(GA);
            DialogResult result = dialog.ShowDialog(this);
            dialog.Dispose();
        }

        /// <summary>
        /// Tries GE first and DE only when GE's XP returns false, selecting tab AY or SY for the
        /// one that took the name; GE must be non-null, and DE too when GE declines.
        /// </summary>
        public void AP(string U)
        {
            bool changed = false;
            if (GE.XP(U, ref changed))
            {
                AY.Selected = true;
            }
            else if (DE.XP(U, ref changed))
            {
                SY.Selected = true;
            }
            // changed is set through the ref argument of XP, and NE rebuilds its tree from both
            // sets only then.
            if (changed)
            {
                NE.SetTreeNodes(GE, DE);
            }
        }

        public void XP()
        {
            JV dialog = new JV(GA);
            DialogResult result = dialog.ShowDialog(this);
            dialog.Dispose();
        }

        public void PK(string U, string M)
        {
            XL dialog = new XL(U, M);
            DialogResult result = dialog.ShowDialog(this);
            dialog.Dispose();
        }

        /// <summary>
        /// L and Q seed the dialog; after it closes, W goes out through A and Q is returned
        /// whichever button closed it.
        /// </summary>
        public DateTime KP(DateTime U, DateTime M, out bool A)
        {
            YRS dialog = new YRS();
            dialog.L = U;
            dialog.Q = M;
            DialogResult result = dialog.ShowDialog(this);
            A = dialog.W;
            DateTime selected = dialog.Q;
            dialog.Dispose();
            return selected;
        }

        public void VP()
        {
            XV dialog = new XV(GA);
            DialogResult result = dialog.ShowDialog(this);
            dialog.Dispose();
        }

        public void JP()
        {
            VV dialog = new VV(GA);
            DialogResult result = dialog.ShowDialog(this);
            dialog.Dispose();
        }

        /// <summary>
        /// IP, NP, WP and ZP call ZV(null, null) after their dialog closes, the same call GX makes
        /// after loading.
        /// </summary>
        public void IP()
        {
            KR dialog = new KR(GA);
            dialog.ShowDialog(this);
            dialog.Dispose();
            ZV(null, null);
        }

        public void NP()
        {
            WD dialog = new WD();
            DialogResult result = dialog.ShowDialog(this);
            dialog.Dispose();
            ZV(null, null);
        }

        public void WP()
        {
            GQ dialog = new GQ();
            dialog.ShowDialog(this);
            dialog.Dispose();
            ZV(null, null);
        }

        /// <summary>
        /// When GA.AM equals the model name, AP first receives the dialog's name with the one form
        /// name replaced and then the dialog's own name; otherwise only the latter.
        /// </summary>
        public void QP()
        {
            JO dialog = new JO();
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                if (GA.AM.Equals("ModelerM990_09_10"))
                {
                    AP(dialog.Q.Replace("990_CT_511_Continued_1Copy", "rwdM990_CT_511_03_06"));
                }
                AP(dialog.Q);
            }
            dialog.Dispose();
        }

        public void LP()
        {
            KV dialog = new KV(GA);
            // The continued statement choice is not passed to AP.
            if ((dialog.ShowDialog(this) == DialogResult.OK) && !dialog.GE.Equals("continued statement"))
            {
                AP(dialog.GE);
            }
            dialog.Dispose();
        }

        public void RP()
        {
            BD dialog = new BD(GA);
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                // The worksheet choice switches to tab XY and runs YJ on child 13 of ZY instead of
                // calling AP, so ZY must hold at least 14 controls.
                if (dialog.NY.Equals("Tax Due / Overpayment Worksheet"))
                {
                    MY.SelectedTab = XY;
                    HY.Checked = false;
                    YJ(ZY.Controls[13], null);
                }
                else if (!dialog.NY.Equals("continued statement"))
                {
                    if (GA.AM.Equals("ModelerM990_09_10"))
                    {
                        string formName = dialog.NY;
                        formName = formName.Replace(@"990_CT_511_Continued_1Copy", @"rwdM990_CT_511_03_06");
                        AP(formName);
                    }
                    AP(dialog.NY);
                }
            }
            dialog.Dispose();
        }

        public void DP()
        {
            YG dialog = new YG(GA);
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                if (dialog.NY.Equals("Tax Due / Overpayment Worksheet"))
                {
                    MY.SelectedTab = XY;
                    HY.Checked = false;
                    YJ(ZY.Controls[13], null);
                }
                else if (!dialog.NY.Equals("continued statement"))
                {
                    AP(dialog.NY);
                }
            }
            dialog.Dispose();
        }

        public void GP()
        {
            SL dialog = new SL(GA);
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                // The worksheet test and the AP test are separate here, so the worksheet name is
                // also passed to AP after the tab switch.
                if (dialog.HY.Equals("Tax Due / Overpayment Worksheet"))
                {
                    MY.SelectedTab = XY;
                    HY.Checked = false;
                    YJ(ZY.Controls[13], null);
                }
                if (!dialog.HY.Equals("continued statement"))
                {
                    AP(dialog.HY);
                }
            }
            dialog.Dispose();
        }

        public void OP(int U)
        {
            NQ dialog = new NQ(GA, U);
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                if (dialog.LY.Equals("Tax Due / Overpayment Worksheet"))
                {
                    MY.SelectedTab = XY;
                    HY.Checked = false;
                    YJ(ZY.Controls[13], null);
                }
                if (!dialog.LY.Equals("continued statement"))
                {
                    // The replaced name is sent to AP only when U is not 18 and GA.AM matches the
                    // model name.
                    if (U != 18)
                    {
                        if (GA.AM.Equals("ModelerM990_09_10"))
                        {
                            string formName = dialog.LY;
                            formName = formName.Replace(@"990_CT_511_Continued_1Copy", @"rwdM990_CT_511_03_06");
                            AP(formName);
                        }
                    }
                    AP(dialog.LY);
                }
            }
            dialog.Dispose();
        }

        /// <summary>
        /// Returns the dialog's W on OK and -1 for any other result.
        /// </summary>
        public int HP()
        {
            KK dialog = new KK(GA);
            if (dialog.ShowDialog(this) != DialogResult.OK)
            {
                dialog.Dispose();
                return -1;
            }
            int selected = dialog.W;
            dialog.Dispose();
            return selected;
        }

        public void ZP()
        {
            XG dialog = new XG();
            DialogResult result = dialog.ShowDialog(this);
            dialog.Dispose();
            ZV(null, null);
        }
    }
}
