/*
 * Implements the settings, password, language, navigation and status-bar handlers of the main form
 * class. The current record object is kept in L, and the path of its storage file is kept in KE.
 * MJ installs a record as current: it sets L, selects the record through GA.FM, rebuilds the title
 * and theme, replays the selected section button, and rebuilds the status text with CJ. The
 * settings handler GV and OV reload records and end in MJ. The language handler EJ stores the
 * choice in JRM.C, then relabels the UI through FV and rebuilds the status text through CJ. BV
 * rewrites the storage file under a new password and keeps a temporary backup copy while it does
 * so.
 */
using STUDIO32;
using System;
using System.IO;
using System.Collections.Specialized;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Diagnostics;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;


namespace A
{
    public partial class a : System.Windows.Forms.Form, CA, IA
    {
        /// <summary>
        /// Runs the WK dialog and reacts to what it changed by comparing values read before and
        /// after it. A changed value at key 19147 re-links nodes. A true-to-false change of GA.WY
        /// clears six stored values. An accepted dialog (ED true) whose setting at key 25516
        /// differs according to DV rebuilds L, the coupled record first when there is one. The
        /// sections the dialog returned in HG are passed to GA.DP in every case, and ZV refreshes
        /// the view at the end.
        /// </summary>
        private void GV(object sender, EventArgs args)
        {
            // These snapshots must be taken before ShowDialog, because the dialog can write the
            // same keys and the comparisons below need the old values.
            string previousSetting = GA.HA(DO.M(26), DO.M(25516)).ToString();
            int previousReturnId = Convert.ToInt32(GA.HA(DO.M(26), DO.M(19147)));
            bool wasEnabled = GA.WY;
            // Stays -1 when GA.TY is false, so the check below can only match if currentReturnId
            // is also -1.
            int linkedReturnId = -1;
            if (GA.TY)
            {
                linkedReturnId = Convert.ToInt32(GA.HA(GA.BY, DO.M(26), DO.M(19147)));
            }
            WK dialog = new WK(false);
            dialog.ShowDialog(this);
            // HG is read here because the dialog is disposed before the loop at the end that uses
            // it.
            StringCollection pendingSections = dialog.HG;
            int currentReturnId = Convert.ToInt32(GA.HA(DO.M(26), DO.M(19147)));
            // Example: previous 5, linked 7, current 7. The linked node gets ZYE true and TYE 7,
            // and UpdateNodeSIN(7, 5) runs. L then gets TYE 5, and UpdateNodeSIN(7) runs.
            if (previousReturnId != currentReturnId)
            {
                if (currentReturnId == linkedReturnId)
                {
                    TO linkedReturn = NE.GetNodeData(linkedReturnId);
                    linkedReturn.ZYE = true;
                    linkedReturn.TYE = linkedReturnId;
                    NE.UpdateNodeSIN(linkedReturnId, previousReturnId);
                }
                L.ZYE = true;
                L.TYE = previousReturnId;
                NE.UpdateNodeSIN(currentReturnId);
            }
            // Only a change from enabled to disabled clears the six values. If GA.WY was already
            // false before the dialog, nothing is reset.
            if (wasEnabled)
            {
                if (false == GA.WY)
                {
                    GA.HP(DO.M(26), DO.M(19196), 0.0d);
                    GA.HP(DO.M(26), DO.M(37373), 0.0d);
                    GA.HP(DO.M(26), DO.M(37394), 0.0d);
                    GA.HP(DO.M(26), DO.M(30309), "");
                    GA.HP(DO.M(26), DO.M(37415), "");
                    GA.HP(DO.M(26), DO.M(19328), "");
                }
            }
            if (true == dialog.ED)
            {
                dialog.Dispose();
                GC.Collect();
                GA.DP(DO.M(37444));
                // When DV reports the setting unchanged, only the single GA.DP call in the else
                // branch runs, and L is kept.
                if (false == DV(previousSetting, GA.HA(DO.M(26), DO.M(25516)).ToString()))
                {
                    DialogResult result = MessageBox.Show(this, OBY.W((DBY)49), DO.M(15070) + HRM.A, MessageBoxButtons.OK,
                                                 MessageBoxIcon.Information);
                    // The old record is released and L is cleared before GA.JS, and L is rebuilt
                    // by LX or OV afterwards.
                    L.HYE();
                    L = null;
                    GA.JS();
                    if (GA.TY)
                    {
                        int coupledIndex = GA.BY;
                        int coupledReturnId = Convert.ToInt32(GA.HA(coupledIndex, DO.M(26), DO.M(19147)));
                        GA.FM(coupledReturnId);
                        L = LX(true, coupledIndex, true);
                        GA.IP = true;
                        string returnType = ((HO)L).AG;
                        // GE.IA runs only when AG matches none of the four values. GA.IP is true
                        // only for the duration of this check.
                        if (false == returnType.Equals(DO.M(37455)))
                            if (false == returnType.Equals(DO.M(37460)))
                                if (false == returnType.Equals(DO.M(37465)))
                                    if (false == returnType.Equals(DO.M(37470)))
                                        GE.IA(DO.M(37475));
                        GA.IP = false;
                        NE.UpdateNodeData1(coupledReturnId, L);
                        MJ(this, coupledReturnId, L);
                        // The order matters. savedAmount is read while the coupled record is still
                        // selected, GA.FM then switches back to currentReturnId, and the amount is
                        // written into that record. Reading it after the switch would read the
                        // current record instead.
                        double savedAmount = GA.WA(DO.M(19154), DO.M(19181));
                        int restored = GA.FM(currentReturnId);
                        GA.HP(DO.M(26), DO.M(19196), savedAmount);
                    }
                    // Rebuilds the current record after the coupled one, so MJ last runs for the
                    // current id.
                    OV();
                }
                else
                    GA.DP(DO.M(26274));
            }
            else
            {
                dialog.Dispose();
                GC.Collect();
            }
            // Reached whether or not the dialog was accepted, so the returned sections are always
            // passed to GA.DP.
            if (pendingSections != null)
            {
                foreach (string section in pendingSections)
                    GA.DP(section);
            }
            this.Refresh();
            // ZV ignores both arguments, so null is enough here.
            ZV(null, null);
        }

        /// <summary>
        /// Rebuilds the current record. It calls QX, applies the same four-way AG check as GV
        /// inside a GA.IP true window, calls GA.NM, then stores L in NE under the id read at key
        /// 19147 and hands it to MJ. It relies on QX leaving a non-null L of type HO, because the
        /// cast to HO is unchecked.
        /// </summary>
        private void OV()
        {
            QX(true, true);
            GA.IP = true;
            string returnType = ((HO)L).AG;
            if (false == returnType.Equals(DO.M(37455)))
                if (false == returnType.Equals(DO.M(37460)))
                    if (false == returnType.Equals(DO.M(37465)))
                        if (false == returnType.Equals(DO.M(37470)))
                            GE.IA(DO.M(37475));
            GA.NM();
            GA.IP = false;
            int returnId = Convert.ToInt32(GA.HA(DO.M(26), DO.M(19147)));
            NE.UpdateNodeData(returnId, L);
            MJ(this, returnId, L);
        }

        /// <summary>
        /// Starts a process from a fixed string. Any failure is discarded, so the form is left
        /// unchanged.
        /// </summary>
        private void HV(object sender, EventArgs args)
        {
            try
            {
                System.Diagnostics.Process.Start(DO.M(37488));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Wraps the current L in an OX and calls its M with GE and DE. Any exception is discarded,
        /// so a failure leaves the display as it was.
        /// </summary>
        private void ZV(object sender, EventArgs args)
        {
            try
            {
                OX view = new OX(L);
                view.M(GE, DE);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same as ZV but calls OX.A instead of OX.M.
        /// </summary>
        private void TV(object sender, EventArgs args)
        {
            try
            {
                OX view = new OX(L);
                view.A(GE, DE);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Applies a new password from the IL dialog and, when it changed, rewrites the storage
        /// file at KE under it. The file is first copied to backupPath and then deleted. The catch
        /// block copies the backup back only after that delete has happened, and the finally block
        /// removes the backup in every case.
        /// </summary>
        private void BV(object sender, EventArgs args)
        {
            // If KE is null, C# string concatenation yields just the suffix. The finally block
            // therefore still has a non-null path to check.
            string backupPath = this.KE + DO.M(30505);
            bool restoreBackup = false;
            try
            {
                string oldPassword = GA.VM;
                IL dialog = new IL();
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    dialog.Dispose();
                    return;
                }
                bool changed = false;
                // Clearing wins only when B is set and a password exists. If B is set but the old
                // password is empty, the else branch still runs, and a non-empty Z is applied.
                if ((true == dialog.B) && (0 != oldPassword.Length))
                {
                    GA.VM = "";
                    changed = true;
                }
                else
                    if (0 != dialog.Z.Length)
                    {
                        // Entering the same password leaves changed false, so the file is not
                        // touched.
                        if (false == dialog.Z.Equals(oldPassword))
                        {
                            GA.VM = dialog.Z;
                            changed = true;
                        }
                    }
                if (true == changed)
                {
                    if (null != this.KE)
                    {
                        if ((0 != this.KE.Length) && (true == File.Exists(this.KE)))
                        {
                            // GA.GM and GA.LM run before the copy and delete.
                            GA.GM();
                            GA.LM();
                            File.Copy(this.KE, backupPath, true);
                            File.Delete(this.KE);
                            // Set only after File.Delete, because before that point the original
                            // file still exists and nothing needs restoring.
                            restoreBackup = true;
                            // A new GLM is created at the same path with the new password, and HE
                            // is called on it. GA.DM then installs it, followed by GA.RM.
                            GLM storage = new GLM(this.KE, GA.VM);
                            storage.HE();
                            GA.DM(storage);
                            GA.RM();
                            if (GA.TY)
                            {
                                int coupledIndex = GA.BY;
                                if (-1 != coupledIndex)
                                {
                                    // The coupled store at index GA.BY receives the same GLM
                                    // object through DM, so both stores use one storage instance.
                                    // The index -1 is excluded.
                                    HRM coupledStorage = JRM.DY(coupledIndex);
                                    coupledStorage.DM(storage);
                                    coupledStorage.RM();
                                    coupledStorage.VM = dialog.Z;
                                }
                            }
                            // Cleared once all writes succeeded, so a later exception in this try
                            // block does not overwrite the new file with the old copy.
                            restoreBackup = false;
                        }
                    }
                }
                dialog.Dispose();
            }
            catch (Exception)
            {
                // The backup is restored only when the original was deleted and the new storage
                // was not fully written. The exception itself is not reported.
                if ((true == restoreBackup) && (true == File.Exists(backupPath)))
                    File.Copy(backupPath, this.KE, true);
            }
            finally
            {
                // Runs after success, failure and early return alike, so no backup file is left on
                // disk.
                if (null != backupPath)
                    if (0 != backupPath.Length)
                        if (true == File.Exists(backupPath))
                            File.Delete(backupPath);
            }
        }

        /// <summary>
        /// Relabels the UI for the language in JRM.C. BLM.Z selects the first set of texts and the
        /// M field of each menu item's b tag. Any other value selects the second set and the U
        /// field. Buttons R[0] and R[1] are always relabelled. R[2] to R[11] are relabelled only
        /// when R[2] exists, and that code assumes all of them exist then. Every non-null menu Tag
        /// must be a b, or the cast throws.
        /// </summary>
        private void FV()
        {
            // The tree nodes in GE and DE are reset through NE before any labels change.
            if (null != NE)
                if ((null != GE) && (null != DE))
                    NE.SetTreeNodes(GE, DE);
            if (BLM.Z == JRM.C)
            {
                if (null != this.VE)
                    this.VE.Contents[0].FullTitle = DO.M(37497);
                this.BE.Checked = true;
                this.FE.Checked = false;
                this.ME.Text = DO.M(22555);
                OBY.K = true;
                // In this branch only ToolStripMenuItem drop-down children are relabelled. The
                // other branch relabels any drop-down item that has a Tag.
                foreach (ToolStripItem item in HE.Items)
                {
                    ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                    if (null != menuItem)
                    {
                        if (null != menuItem.Tag)
                        {
                            b labels = (b)menuItem.Tag;
                            menuItem.Text = labels.M;
                        }
                        foreach (ToolStripItem subItem in menuItem.DropDownItems)
                        {
                            ToolStripMenuItem subMenuItem = subItem as ToolStripMenuItem;
                            if (null != subMenuItem)
                                if (null != subMenuItem.Tag)
                                {
                                    b subLabels = (b)subMenuItem.Tag;
                                    subMenuItem.Text = subLabels.M;
                                }
                        }
                    }
                }
                R[0].Text = DO.M(37538);
                R[0].IY = DO.M(37553);
                R[1].Text = DO.M(37616);
                R[1].IY = DO.M(37629);
                if (null != R[2])
                {
                    R[2].Text = DO.M(37696);
                    R[2].IY = DO.M(37719);
                    R[3].Text = DO.M(9528);
                    R[3].IY = DO.M(37780);
                    R[4].Text = DO.M(37835);
                    R[4].IY = DO.M(37854);
                    R[5].Text = DO.M(37931);
                    R[5].IY = DO.M(37946);
                    R[6].Text = DO.M(38098);
                    R[6].IY = DO.M(38121);
                    // SO.HE picks between two R[7] label pairs. In this branch it also decides
                    // whether AE.Text is set.
                    if (true == SO.HE)
                    {
                        R[7].Text = DO.M(17892);
                        R[7].IY = DO.M(38240);
                        this.AE.Text = DO.M(38293);
                    }
                    else
                    {
                        R[7].Text = DO.M(17875);
                        R[7].IY = DO.M(38320);
                    }
                    R[8].Text = DO.M(38387);
                    R[8].IY = DO.M(38416);
                    R[9].Text = DO.M(38535);
                    R[9].IY = DO.M(38562);
                    R[10].IY = DO.M(38661);
                    this.ME.IY = DO.M(38708);
                    R[10].Text = DO.M(22845);
                    R[11].Text = DO.M(38769);
                    R[11].IY = DO.M(38790);
                }
                else if (null != R[10])
                {
                    R[10].Text = DO.M(22845);
                    R[10].IY = DO.M(38661);
                }
                this.AY.Title = DO.M(38881);
                this.SY.Title = DO.M(38922);
                this.XY.Title = DO.M(38969);
                this.DY.Title = DO.M(38988);
                this.GY.Title = DO.M(22845);
                this.OY.Title = DO.M(39015);
                this.PY.Title = DO.M(39054);
                // The language flag is passed to GE and DE, each only if present.
                if (null != GE)
                    GE.KP(true);
                if (null != DE)
                    DE.KP(true);
                // Reloads the FL view hosted as the first control of GY from a path made of
                // ApplicationStorage.InstallDir and a fixed suffix. The same path is used in both
                // languages.
                if (this.GY.Controls.Count >= 1)
                {
                    FL view = this.GY.Controls[0] as FL;
                    if (null != view)
                        view.Z(ZenleRex.TaxEngine.ApplicationStorage.InstallDir + DO.M(39077));
                }
            }
            else
            {
                if (null != this.VE)
                    this.VE.Contents[0].FullTitle = DO.M(23198);
                this.BE.Checked = false;
                this.FE.Checked = true;
                this.ME.Text = DO.M(22538);
                OBY.K = false;
                foreach (ToolStripItem item in HE.Items)
                {
                    ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                    if (null != menuItem)
                    {
                        if (null != menuItem.Tag)
                        {
                            b labels = (b)menuItem.Tag;
                            menuItem.Text = labels.U;
                        }
                        foreach (ToolStripItem subItem in menuItem.DropDownItems)
                        {
                            if (subItem.Tag != null)
                            {
                                b subLabels = (b)subItem.Tag;
                                subItem.Text = subLabels.U;
                            }
                        }
                    }
                }
                R[0].Text = DO.M(23255);
                R[1].Text = DO.M(23335);
                R[0].IY = DO.M(23262);
                R[1].IY = DO.M(23344);
                this.ME.IY = DO.M(39126);
                if (null != R[2])
                {
                    R[2].Text = DO.M(23425);
                    R[3].Text = DO.M(9121);
                    R[4].Text = DO.M(23550);
                    R[5].Text = DO.M(24027);
                    R[6].Text = DO.M(24165);
                    R[11].Text = DO.M(23912);
                    if (true == SO.HE)
                    {
                        R[7].Text = DO.M(17864);
                        R[7].IY = DO.M(24247);
                    }
                    else
                    {
                        R[7].Text = DO.M(17849);
                        R[7].IY = DO.M(24319);
                    }
                    R[8].Text = DO.M(23653);
                    R[9].Text = DO.M(23775);
                    R[10].Text = DO.M(22836);
                    R[2].IY = DO.M(23434);
                    R[3].IY = DO.M(23492);
                    R[4].IY = DO.M(23563);
                    R[5].IY = DO.M(24044);
                    R[6].IY = DO.M(24176);
                    R[8].IY = DO.M(23674);
                    R[9].IY = DO.M(39183);
                    R[10].IY = DO.M(24656);
                    R[11].IY = DO.M(23931);
                }
                this.AY.Title = DO.M(32574);
                this.SY.Title = DO.M(32689);
                this.XY.Title = DO.M(32837);
                this.DY.Title = DO.M(32983);
                this.GY.Title = DO.M(22836);
                this.OY.Title = DO.M(33044);
                this.PY.Title = DO.M(32483);
                if (null != GE)
                    GE.KP(false);
                if (null != DE)
                    DE.KP(false);
                if (1 <= this.GY.Controls.Count)
                {
                    FL view = this.GY.Controls[0] as FL;
                    if (null != view)
                        view.Z(ZenleRex.TaxEngine.ApplicationStorage.InstallDir + DO.M(39077));
                }
            }
            this.Refresh();
        }

        /// <summary>
        /// Forwards to ApplicationStorage.Language and keeps no value of its own.
        /// </summary>
        public static BLM UJ
        {
            get { return ZenleRex.TaxEngine.ApplicationStorage.Language; }
            set { ZenleRex.TaxEngine.ApplicationStorage.Language = value; }
        }

        /// <summary>
        /// Switches language. When the sender is a menu item, BE selects BLM.Z and any other menu
        /// item selects BLM.A. A sender that is not a menu item, null included, toggles between the
        /// two. The new value then reaches XE.Q and UJ, FV relabels the UI, every SO page in DY
        /// runs IY, and CJ rebuilds the status text.
        /// </summary>
        private void EJ(object sender, EventArgs args)
        {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            if (null != menuItem)
            {
                if (menuItem == this.BE)
                    JRM.C = BLM.Z;
                else
                    JRM.C = BLM.A;
            }
            else
            {
                JRM.C = (JRM.C == BLM.Z) ? BLM.A : BLM.Z;
            }
            this.XE.Q = (JRM.C == BLM.Z);
            UJ = JRM.C;
            FV();
            for (int index = 0; index < this.DY.Controls.Count; index++)
            {
                SO page = this.DY.Controls[index] as SO;
                if (null != page)
                    page.IY();
            }
            CJ();
        }

        /// <summary>
        /// Marks the clicked GL button as selected and runs the action matching its caption. The
        /// previously selected button SE loses its image and colours first. Captions are compared
        /// in order and the first match wins. Three captions call EK, YK and MK. An unmatched
        /// caption goes to XE.WE with the caption text. A sender that is not a GL returns before
        /// any state changes.
        /// </summary>
        private void YJ(object sender, EventArgs args)
        {
            GL button = sender as GL;
            if (null == button)
                return;
            if (null != this.SE)
            {
                this.SE.ImageList = null;
                this.SE.XY = Color.DarkBlue;
                this.SE.HY = Color.Transparent;
                this.SE.VY = Color.Transparent;
            }
            this.SE = button;
            button.ImageList = IY;
            button.ImageIndex = 9;
            button.ImageAlign = ContentAlignment.TopLeft;
            button.XY = Color.Black;
            button.HY = Color.Black;
            button.VY = Color.Black;
            string caption = button.Text;
            if (caption == DO.M(24695))
                this.XE.R(true);
            else if (caption == DO.M(24709))
                this.XE.D(true);
            else if (caption == DO.M(24716))
                this.XE.O(true);
            else if (caption == DO.M(24723))
                this.XE.Z(true);
            else if (caption == DO.M(24730))
                this.XE.B(true);
            else if (caption == DO.M(24741))
                this.XE.UE(true);
            else if (caption == DO.M(24752))
                this.XE.EE(true);
            else if (caption == DO.M(24761))
                this.XE.YE(true);
            else if (caption == DO.M(24778))
                this.XE.ME(true);
            else if (caption == DO.M(24806))
                this.XE.AE(true);
            else if (caption == DO.M(24811))
                this.XE.SE(true);
            else if (caption == DO.M(24822))
                this.XE.XE(true);
            else if (caption == DO.M(24833))
                this.XE.JE(true);
            else if (caption == DO.M(24844))
                this.XE.CE(true);
            else if (caption == DO.M(24700))
                this.XE.IE(true);
            else if (caption == DO.M(24849))
                this.XE.NE(true);
            else if (caption == DO.M(24860))
                this.XE.KE(true);
            else if (caption == DO.M(24867))
                this.XE.VE(true);
            else if (caption == DO.M(24999))
                EK();
            else if (caption == DO.M(25026))
                YK();
            else if (caption == DO.M(25035))
                MK();
            else
                this.XE.WE(true, button.Text);
        }

        public void JA(object U)
        {
        }

        /// <summary>
        /// Uses the second character of U. Example: "ab" gives "b". A string shorter than two
        /// characters makes Substring throw.
        /// </summary>
        public void QA(string U)
        {
            string letter = U.Substring(1, 1);
            DA dialog = new DA(DO.M(5006) + letter);
            dialog.ShowDialog(this);
        }

        /// <summary>
        /// U is shown as the box caption and M as its message.
        /// </summary>
        public void CA(string U, string M)
        {
            DialogResult result = MessageBox.Show(this, M, U, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Makes taxReturn the current record. It selects returnId through GA.FM into YE, sets the
        /// UY and EY enabled state, rebuilds the title and tab theme, reopens the selected section,
        /// and refreshes the status text. The wait cursor is restored before the tree nodes are
        /// reset.
        /// </summary>
        private void MJ(object sender, int returnId, TO taxReturn)
        {
            this.Cursor = Cursors.WaitCursor;
            this.AX();
            L = taxReturn;
            this.YE = GA.FM(returnId);
            bool coupled;
            // When GA.WY is false, both items are disabled. Otherwise exactly one is enabled: UY
            // when GA.TY is true, EY when it is false.
            if (false == GA.WY)
            {
                this.EY.Enabled = false;
                this.UY.Enabled = false;
            }
            else
            {
                coupled = GA.TY;
                if (null != this.UY)
                    this.UY.Enabled = coupled;
                if (null != this.EY)
                    this.EY.Enabled = (false == coupled);
            }
            this.PX();
            GA.DP(DO.M(26));
            string firstPart = GA.HA(DO.M(26), DO.M(43)).ToString();
            string secondPart = GA.HA(DO.M(26), DO.M(65)).ToString();
            string fileName = GA.YY;
            // Three title forms are possible. When SO.HE and SO.ZE are both true, KE keeps its
            // previous value and the title omits the path.
            if (true == SO.HE)
            {
                if (true == SO.ZE)
                    this.Text = DO.M(18904) + HRM.A + DO.M(19227) + firstPart + DO.M(62) + secondPart;
                else
                {
                    this.KE = GA.SY(fileName);
                    this.Text = DO.M(18904) + HRM.A + DO.M(19227) + firstPart + DO.M(62) + secondPart + DO.M(19227) + this.KE;
                }
            }
            else
            {
                this.KE = GA.SY(fileName);
                this.Text = DO.M(15070) + HRM.A + DO.M(19227) + firstPart + DO.M(62) + secondPart + DO.M(19227) + this.KE;
            }
            this.Cursor = Cursors.Default;
            NE.SetTreeNodes(GE, DE);
            this.VS(true);
            // A stored 0 is treated as unset and gives LightSkyBlue. Any other value is used as an
            // ARGB colour.
            int themeColor = GA.OA(DO.M(26), DO.M(39266));
            if (0 != themeColor)
            {
                Crownwood.Magic.Controls.TabControl.ThemeColor = Color.FromArgb(themeColor);
                this.Refresh();
            }
            else
            {
                Crownwood.Magic.Controls.TabControl.ThemeColor = Color.LightSkyBlue;
                this.Refresh();
            }
            // Re-clicks the selected button so XE shows that section for the new record. The three
            // captions that run EK, YK or MK are excluded, so those actions do not run again.
            if (null != this.SE)
            {
                if (false == this.SE.Text.Equals(DO.M(25026)))
                    if (false == this.SE.Text.Equals(DO.M(25035)))
                        if (false == this.SE.Text.Equals(DO.M(24999)))
                        {
                            this.XE.L();
                            YJ(this.SE, null);
                        }
            }
            CJ();
            try
            {
                GC.Collect();
            }
            catch (Exception)
            {
            }
        }

        private void PJ(object sender)
        {
            BX(null, null);
        }

        private void AJ(object sender, bool value)
        {
            GX(value);
        }

        /// <summary>
        /// HX returning Cancel stops the call before ZX runs.
        /// </summary>
        private void SJ(object sender, string value)
        {
            if (DialogResult.Cancel == HX())
                return;
            ZX(value);
        }

        /// <summary>
        /// Selects the record whose id is stored at key 19328 and runs GA.DP on it. It then selects
        /// the current record again and repeats GA.DP. If that other record is not found in NE,
        /// only the second step runs. If L was null, L ends as the other record.
        /// </summary>
        private void XJ()
        {
            TO current = L;
            int currentId = GA.OA(DO.M(26), DO.M(19147));
            int otherId = GA.OA(DO.M(26), DO.M(19328));
            TO other = NE.GetNodeData(otherId);
            if (null != other)
            {
                L = other;
                this.YE = GA.FM(otherId);
                GA.DP(DO.M(26274));
            }
            if (null != current)
            {
                L = current;
                this.YE = GA.FM(currentId);
                GA.DP(DO.M(26274));
            }
        }

        private void KJ(object sender)
        {
            XJ();
        }

        private void VJ(object sender)
        {
            FV();
        }

        /// <summary>
        /// Owner-draws a status bar panel: outline with pen N, fill with brush Q[args.Index], then
        /// text. Q needs one entry per panel index. Every panel draws the status bar's own Text
        /// rather than a per-panel text.
        /// </summary>
        private void JJ(object sender, StatusBarDrawItemEventArgs args)
        {
            Graphics graphics = args.Graphics;
            StatusBar statusBar = (StatusBar)sender;
            RectangleF bounds;
            bounds = new RectangleF(args.Bounds.X, args.Bounds.Y, args.Bounds.Width, args.Bounds.Height);
            graphics.DrawRectangle(this.N, args.Bounds);
            args.Graphics.FillRectangle(this.Q[args.Index], args.Bounds);
            graphics.DrawString(statusBar.Text, statusBar.Font, this.W, bounds);
        }

        /// <summary>
        /// Rebuilds the YY status text in three parts: an optional usage prefix, a one- or two-name
        /// line formatted by language, and an optional extra value when SO.HE is set. If an
        /// exception occurs, the text stays as far as it was built, and Update still runs because
        /// it is outside the try.
        /// </summary>
        private void CJ()
        {
            try
            {
                string primaryName = GA.GA(DO.M(26), DO.M(4540));
                string primaryDetail = GA.GA(DO.M(26), DO.M(39281));
                if (true == SO.HE)
                {
                    primaryName = GA.GA(DO.M(39298), DO.M(4540));
                    // Under SO.HE, a name exactly 8 characters long is cleared. It then falls
                    // under the length check below and is replaced by the placeholder texts.
                    if (primaryName.Length == 8)
                        primaryName = "";
                    primaryDetail = GA.GA(DO.M(39298), DO.M(4565));
                }
                if ((false == this.CE) || (null != this.JE))
                {
                    if (true == SO.HE)
                    {
                        if (BLM.Z == JRM.C)
                            this.YY.Text = DO.M(39317);
                        else
                            this.YY.Text = DO.M(39350);
                    }
                    else
                        this.YY.Text = "";
                    // Example: XK() returns 10 and QE is 3, giving 7. If JE exists with UsageLeft
                    // 5, the shown count is capped to 5.
                    int usesLeft = this.XK() - this.QE;
                    if ((null != this.JE) && usesLeft > this.JE.UsageLeft)
                        usesLeft = this.JE.UsageLeft;
                    if (BLM.Z == JRM.C)
                        this.YY.Text = this.YY.Text + DO.M(39375) + usesLeft;
                    else
                        this.YY.Text = this.YY.Text + DO.M(39446) + usesLeft;
                }
                else
                    this.YY.Text = "";
                // Any name shorter than 4 characters is replaced, together with its detail, by the
                // placeholder pair for the current language.
                if (primaryName.Length < 4)
                {
                    if (BLM.Z == JRM.C)
                    {
                        primaryName = DO.M(39513);
                        primaryDetail = DO.M(39548);
                    }
                    else
                    {
                        primaryName = DO.M(39553);
                        primaryDetail = DO.M(39580);
                    }
                }
                // When GA.AM matches, the format takes four arguments: both names and both
                // details. Otherwise it takes two.
                if (GA.AM.Equals(DO.M(24891)))
                {
                    string secondName = GA.GA(DO.M(39298), DO.M(39585));
                    string secondDetail = GA.GA(DO.M(39298), DO.M(39604));
                    if (secondName.Length < 4)
                    {
                        if (BLM.Z == JRM.C)
                        {
                            secondName = DO.M(39513);
                            secondDetail = DO.M(39548);
                        }
                        else
                        {
                            secondName = DO.M(39553);
                            secondDetail = DO.M(39580);
                        }
                    }
                    if (BLM.Z == JRM.C)
                        this.YY.Text = this.YY.Text + string.Format(DO.M(39625), primaryName, primaryDetail, secondName, secondDetail);
                    else
                        this.YY.Text = this.YY.Text + string.Format(DO.M(39823), primaryName, primaryDetail, secondName, secondDetail);
                }
                else
                {
                    if (BLM.Z == JRM.C)
                        this.YY.Text = this.YY.Text + string.Format(DO.M(40017), primaryName, primaryDetail);
                    else
                        this.YY.Text = this.YY.Text + string.Format(DO.M(40134), primaryName, primaryDetail);
                }
                if (true == SO.HE)
                {
                    string extra = GA.GA(DO.M(39298), DO.M(40249));
                    // The extra value is appended only when it is longer than one character.
                    if (1 < extra.Length)
                    {
                        if (BLM.Z == JRM.C)
                            this.YY.Text = this.YY.Text + DO.M(40260) + extra;
                        else
                            this.YY.Text = this.YY.Text + DO.M(40329) + extra;
                    }
                }
            }
            catch (Exception)
            {
            }
            this.YY.Update();
        }

        private void IJ(object sender, string value)
        {
            AK(sender, value);
        }

        /// <summary>
        /// The close is cancelled whenever ZK returns false.
        /// </summary>
        private void NJ(object sender, System.ComponentModel.CancelEventArgs args)
        {
            if (false == ZK())
                args.Cancel = true;
        }

        /// <summary>
        /// AutoScroll is set to false and back to true on every paint of the tab page. B turns the
        /// ApplicationStorage.ZE(QE) call into a one-time action on the next paint.
        /// </summary>
        private void WJ(object sender, PaintEventArgs args)
        {
            Crownwood.Magic.Controls.TabPage page = sender as Crownwood.Magic.Controls.TabPage;
            if (null != page)
            {
                page.AutoScroll = false;
                page.AutoScroll = true;
            }
            if (true == this.B)
            {
                ZenleRex.TaxEngine.ApplicationStorage.ZE(this.QE);
                this.B = false;
            }
        }

        private void QJ(object sender, EventArgs args)
        {
            GQ dialog = new GQ();
            dialog.ShowDialog(this);
            dialog.Dispose();
        }

        private void RJ(object sender, EventArgs args)
        {
            WD dialog = new WD();
            DialogResult result = dialog.ShowDialog(this);
            dialog.Dispose();
        }

        private void DJ(object sender, EventArgs args)
        {
            HS dialog = new HS();
            DialogResult result = dialog.ShowDialog(this);
            dialog.Dispose();
        }

        private void GJ(object sender, EventArgs args)
        {
            // When the static IV.CY is false, a message is shown instead of the IV dialog.
            if (false == global::A.IV.CY)
            {
                DialogResult result = MessageBox.Show(this, OBY.W((DBY)313), DO.M(15070) + HRM.A, MessageBoxButtons.OK,
                                                 MessageBoxIcon.Information);
                return;
            }
            IV dialog = new IV();
            DialogResult dialogResult = dialog.ShowDialog(this);
            dialog.Dispose();
        }

        private void OJ(object sender)
        {
            UV(null, null);
        }

        /// <summary>
        /// XE.L runs first. MX then runs when HY is checked, and YX runs otherwise.
        /// </summary>
        private void HJ(object sender, EventArgs args)
        {
            this.XE.L();
            if (HY.Checked)
            {
                MX();
                return;
            }
            YX();
        }

        private void ZJ(object sender, EventArgs args)
        {
            this.Close();
        }

        private void TJ(object sender, EventArgs args)
        {
            OI dialog = new OI("", DO.M(4996));
            DialogResult result = dialog.ShowDialog(this);
        }

        private void BJ(object sender, EventArgs args)
        {
            OI dialog = new OI("", DO.M(16773));
            dialog.ShowDialog(this);
        }

        private void FJ(object sender, EventArgs args)
        {
            AW dialog = new AW();
            DialogResult result = dialog.ShowDialog(this);
        }

        /// <summary>
        /// While K is true, WV runs instead of the HN dialog. EC applies the same rule to its EA
        /// dialog.
        /// </summary>
        private void UC(object sender, EventArgs args)
        {
            if (true == K)
            {
                WV();
                return;
            }
            HN dialog = new HN();
            DialogResult result = dialog.ShowDialog(this);
        }

        private void EC(object sender, EventArgs args)
        {
            if (true == K)
            {
                WV();
                return;
            }
            EA dialog = new EA();
            dialog.ShowDialog(this);
        }

    }
}
