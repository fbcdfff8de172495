/*
 * Lets the user save one return for submission, or check and save a batch of selected returns,
 * inside a wizard. For a batch, chosen returns go into m_returns, which is shown in
 * selectedReturnsGrid. StartCheck runs m_worker with no argument to check each return and add one
 * row per return to checkResultsGrid. RunSave runs the same worker with an argument to calculate
 * and save each return, collecting name/path pairs in m_savedFiles. m_isSaving and the presence of
 * a worker argument decide which mode runs, and the grid row order must match m_returns. For a
 * single return, SaveReturn copies the checkbox choices onto the return and saves it through
 * m_processor, and m_failedRequiredQC chooses how.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using FormsManager;
using ZenleRex.TaxEngine;
using System.Text;
using Crownwood.Magic.Controls;
using System.Drawing;
using DBY = A.DBY;
using HRM = A.HRM;
using JRM = A.JRM;
using OBY = A.OBY;
using TaxReturn = A.HRM;
using UiLanguage = A.BLM;



namespace ZenleRex.FormsManager
{

    public partial class AdditionalFormControl : System.Windows.Forms.UserControl, IGCommon
    {
        #region "Helper functions"

        //turns a request for missing input into the matching field control
        private static void AddFields(ArrayList p_bag, object p_field)
        {
            // Items that are not FieldRequest objects are skipped, so p_bag can end up shorter
            // than the request list.
            FieldRequest l_request = p_field as FieldRequest;
            if (l_request != null)
            {
                CheckBoxField l_checkField;
                // A check-box request returns early with a CheckBoxField, so it never reaches the
                // InputField branch below.
                if (l_request.Kind == FieldRequest.CheckBoxKind)
                {
                    l_checkField = new CheckBoxField(JRM.IY);
                    l_checkField.Label = l_request.Label;
                    l_checkField.Location = new System.Drawing.Point(10, 0);
                    int index = p_bag.Add(l_checkField);
                    return;
                }

                InputField l_outputField = null;
                // With no choice list, the field is built with the request's default value;
                // otherwise the choices are passed instead.
                if (l_request.Choices == null)
                {
                    l_outputField = new InputField(JRM.IY, l_request.Section, l_request.FieldName, l_request.Instance, l_request.DefaultValue);
                }
                else
                {
                    l_outputField = new InputField(JRM.IY, l_request.Section, l_request.FieldName, l_request.Instance, l_request.Choices);
                }

                l_outputField.Label = l_request.Label;
                // Each field is placed at x = 10, y = 0; the control that later shows the bag is
                // left to arrange them vertically.
                l_outputField.Location = new System.Drawing.Point(10, 0);
                int index2 = p_bag.Add(l_outputField);
            }

        }

        private void SetWizard(object p_value)
        {
            // The argument is ignored; any call just enables the wizard's Next button.
            this.wizardForms.EnableNextButton = WizardControl.Status.Yes;
        }

        private void ChecklistButton_Click(object sender, System.EventArgs e)
        {
            // The panel is cleared first so each click replaces the checklist instead of stacking
            // another QChecklistApp.
            this.checklistPanel.Controls.Clear();

            QChecklistApp checkListApp = new QChecklistApp();
            // The width is 10 pixels less than the panel's. Docking to Fill below then lets the
            // panel control the final size.
            checkListApp.Size = new System.Drawing.Size(this.checklistPanel.Size.Width - 10, this.checklistPanel.Size.Height);
            checkListApp.BeginGeneration(m_QChecklist);
            checkListApp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checklistPanel.Controls.Add(checkListApp);
        }

        private void ReviewButton_Click(object sender, System.EventArgs e)
        {
            reviewPanel.Controls.Clear();

            QChecklistApp checkListApp = new QChecklistApp();
            checkListApp.Size = new System.Drawing.Size(this.reviewPanel.Size.Width - 10, this.reviewPanel.Size.Height);
            checkListApp.BeginGeneration(m_QReview);
            checkListApp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reviewPanel.Controls.Add(checkListApp);

            // When required checks have failed, an error box is shown and Cancel, Next and Back
            // are all hidden, so the user cannot move through the wizard from here.
            if (m_failedRequiredQC)
            {
                System.Windows.Forms.DialogResult dlgres = MessageBox.Show(itemsMessage.Text, f_SubTitle.SubTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                this.wizardForms.ShowCancelButton = WizardControl.Status.No;
                this.wizardForms.ShowNextButton = WizardControl.Status.No;
                this.wizardForms.ShowBackButton = WizardControl.Status.No;

            }

        }

        private void ReportProgressButton_Click(object sender, System.EventArgs e)
        {
            // Hides the same three wizard buttons as ReviewButton_Click, but shows no message.
            if (m_failedRequiredQC)
            {
                this.wizardForms.ShowCancelButton = WizardControl.Status.No;
                this.wizardForms.ShowNextButton = WizardControl.Status.No;
                this.wizardForms.ShowBackButton = WizardControl.Status.No;
            }

        }


        private void NetfileNextPage(Object sender, EventArgs args)
        {

            // Only with failed required checks is part of the transmit file name swapped for
            // another Res.Get string, and the result copied into txtNetFile so both boxes show the
            // same name.
            if (m_failedRequiredQC)
            {
                this.transmitFileName.Text = this.transmitFileName.Text.Replace(Res.Get(522901), Res.Get(522910));
                this.txtNetFile.Text = this.transmitFileName.Text;
            }
        }

        /// <summary>
        /// Returns true only when the return was saved and finished. A false result means a message
        /// was shown and the caller should stay on the current page.
        /// </summary>
        private bool SaveReturn()
        {
            // Both question lists are emptied before anything else, so the checklist and review
            // panels start fresh on their next generation.
            m_QReview.Clear();
            m_QChecklist.Clear();
            bool l_english = JRM.C == UiLanguage.English;
            string l_id, l_code;
            if (m_failedRequiredQC)
            {
                // TrimEnd with an empty char array trims trailing white space, so an ID or code
                // made only of spaces counts as empty.
                l_id = AppSettings.Current.TransmitterId.TrimEnd(new char[0]);
                l_code = AppSettings.Current.TransmitterCode.TrimEnd(new char[0]);
                if (string.IsNullOrEmpty(l_id) || string.IsNullOrEmpty(l_code))
                {
                    // Without a transmitter ID and code, the send button is disabled and the
                    // status labels show the failure text in the current UI language.
                    System.Windows.Forms.DialogResult dlgres = MessageBox.Show(l_english ? Res.Get(523235) : Res.Get(522925), l_english ? Res.Get(523584) : Res.Get(523551), MessageBoxButtons.OK);
                    this.sendButton.Enabled = false;
                    this.statusTitleLabel.Text = l_english ? Res.Get(523710) : Res.Get(523627);
                    this.statusLabel.Text = l_english ? Res.Get(523854) : Res.Get(523765);
                    this.statusDetailLabel.Text = l_english ? Res.Get(523710) : Res.Get(523627);
                    return false;
                }
            }
            else if (!ValidateSettings())
            {
                return false;
            }

            AppState.SavedCount = 0;
            TaxReturn l_return = JRM.IY;
            l_return.HP(Res.Get(273059), Res.Get(369201), this.authorizeCheckBox.Checked ? Res.Get(6381) : Res.Get(19347));
            l_return.HP(Res.Get(17), Res.Get(523917), this.confirmCheckBox.Checked ? Res.Get(6381) : Res.Get(19347));
            // The three numeric fields are reset to 0 first, so only the branch chosen below
            // leaves any of them at 1 or a choice number.
            l_return.HP(Res.Get(17), Res.Get(523928), 0);
            l_return.HP(Res.Get(17), Res.Get(523939), 0);
            l_return.HP(Res.Get(17), Res.Get(523950), 0);
            // The primary option wins over the secondary one. Example: primary checked with the
            // second radio on gives 1 in the first field, 2 in the third field, and 0 in the
            // second field.
            if (primaryOptionCheckBox.Checked)
            {
                l_return.HP(Res.Get(17), Res.Get(523928), 1);
                int l_choice = 0;
                if (this.firstChoiceRadio.Checked)
                {
                    l_choice = 1;
                }
                else if (this.secondChoiceRadio.Checked)
                {
                    l_choice = 2;
                }
                else
                {
                    // If neither of the first two radios is checked, choice 3 is written.
                    l_choice = 3;
                }
                l_return.HP(Res.Get(17), Res.Get(523950), l_choice);
            }
            else if (this.secondaryOptionCheckBox.Checked)
            {
                l_return.HP(Res.Get(17), Res.Get(523939), 1);
            }

            try
            {
                // With m_skipSave set, nothing is written to disk, but Finish still runs and the
                // save counter still goes up.
                if (!m_skipSave)
                {
                    // Failed required checks save through SaveForNetFile; otherwise the return is
                    // saved with SaveAs to the same file name.
                    if (m_failedRequiredQC)
                    {
                        this.m_processor.SaveForNetFile(transmitFileName.Text, this, false);
                    }
                    else
                    {
                        this.m_processor.SaveAs(transmitFileName.Text, this);
                    }
                }
                // Busy is set only for the duration of Finish and is cleared again on both the
                // success and exception paths.
                l_return.Busy = true;
                this.m_processor.Finish();
                this.m_modified = false;
                l_return.Busy = false;
                AppSettings.Current.SaveCounter += 1;
                return true;
            }
            catch (Exception ex)
            {
                l_return.Busy = false;
                System.Windows.Forms.DialogResult dlgres = MessageBox.Show(this, OBY.Q(DBY.SaveFailed, ex.Message), Res.Get(15070) + HRM.A,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                // On failure the wizard goes back to m_filePage and refreshes f_SubTitle so the
                // user can pick another file.
                GoToPage(m_filePage);
                RefreshPage(f_SubTitle);
                return false;
            }
        }

        private void AddSelectedReturns(object sender, EventArgs e)
        {
            List<ReturnEntry> l_selected = m_returnBrowser.SelectedReturns;
            // The limit counts entries before duplicates are removed. Example: 25 already chosen
            // plus 6 selected gives 31, so nothing is added even if some of the 6 are already in
            // the list.
            if (m_returns.Count + l_selected.Count > 30)
            {
                MessageBox.Show(Res.Get(523961) + Convert.ToString(m_returns.Count + l_selected.Count) + Res.Get(524020), Res.Get(523584), MessageBoxButtons.OK);
                return;
            }

            foreach (ReturnEntry l_entry in l_selected)
            {
                AddReturn(l_entry);
            }
        }

        private void AddReturnRow(ReturnEntry p_entry)
        {
            // Rows.Add() with no values creates an empty row; its cells are then filled by column
            // name.
            int l_rowIndex = selectedReturnsGrid.Rows.Add();
            DataGridViewRow row = selectedReturnsGrid.Rows[l_rowIndex];
            row.Cells[Res.Get(185101)].Value = p_entry.FirstName;
            row.Cells[Res.Get(185216)].Value = p_entry.LastName;
            row.Cells[Res.Get(524069)].Value = p_entry.Id;
            // Clearing the selection keeps the new row from being picked up by
            // RemoveSelectedReturns.
            selectedReturnsGrid.ClearSelection();
        }

        private void AddReturn(ReturnEntry p_entry)
        {
            // Returns are unique by Id; a second entry with the same Id is dropped silently, and
            // the grid and count label stay unchanged.
            foreach (ReturnEntry l_entry in m_returns)
            {
                if (l_entry.Id == p_entry.Id)
                {
                    return;
                }
            }

            m_returns.Add(p_entry);
            AddReturnRow(p_entry);
            this.selectedCountLabel.Text = Convert.ToString(m_returns.Count);
        }

        /// <summary>
        /// Removes the matching grid row and the matching m_returns entry separately, so a missing
        /// row or entry is skipped without error. The count label is always refreshed.
        /// </summary>
        private void RemoveReturn(int p_id)
        {
            DataGridViewRow l_found = null;
            foreach (DataGridViewRow row in selectedReturnsGrid.Rows)
            {
                // Cell values are converted with Convert.ToInt32 before comparing, so the Id
                // column can hold any value that converts to the same number.
                if (Convert.ToInt32(selectedReturnsGrid.Rows[row.Index].Cells[Res.Get(524069)].Value) == p_id)
                {
                    l_found = row;
                    break;
                }
            }

            if (l_found != null)
            {
                selectedReturnsGrid.Rows.Remove(l_found);
            }

            ReturnEntry l_remove = null;
            foreach (ReturnEntry l_entry in m_returns)
            {
                if (l_entry.Id == p_id)
                {
                    l_remove = l_entry;
                    break;
                }
            }

            if (l_remove != null)
            {
                bool removed = m_returns.Remove(l_remove);
            }
            this.selectedCountLabel.Text = Convert.ToString(m_returns.Count);
        }

        private void RemoveSelectedReturns(object sender, EventArgs e)
        {
            // The Ids are collected first because RemoveReturn removes grid rows, and removing
            // them while walking SelectedRows would change that collection mid-loop.
            List<int> l_ids = new List<int>();
            foreach (DataGridViewRow row in selectedReturnsGrid.SelectedRows)
            {
                l_ids.Add(Convert.ToInt32(selectedReturnsGrid.Rows[row.Index].Cells[Res.Get(524069)].Value));
            }

            foreach (int l_id in l_ids)
            {
                RemoveReturn(l_id);
            }
        }

        private void SelectedReturnsGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            RemoveReturn(Convert.ToInt32(selectedReturnsGrid.Rows[e.RowIndex].Cells[Res.Get(524069)].Value));
        }

        /// <summary>
        /// Lists the name of each FormTemplate in the catalog, then rebuilds selectedReturnsGrid
        /// from m_returns so the grid matches the list again.
        /// </summary>
        private void LoadTemplates(object sender, EventArgs e)
        {
            foreach (object l_item in FormCatalog.Templates.Values)
            {
                FormTemplate l_template = l_item as FormTemplate;
                if (l_template != null)
                {
                    int l_index = templateList.Items.Add(l_template.Name);
                }

                // This check is inside the loop, so the first added name is selected as soon as it
                // exists; that fires TemplateList_SelectedIndexChanged once.
                if (templateList.SelectedIndex == -1)
                {
                    if (templateList.Items.Count > 0)
                    {
                        templateList.SelectedIndex = 0;
                    }
                }
            }

            selectedReturnsGrid.Rows.Clear();
            foreach (ReturnEntry l_entry in m_returns)
            {
                AddReturnRow(l_entry);
            }
        }

        private void BrowseFileName(System.Windows.Forms.TextBox p_target)
        {
            // The p_target argument is not read; the current mode decides the starting file name
            // and filter.
            if (AppState.Mode == ReturnMode.Batch)
            {
                saveDialog.FileName = batchFileName.Text;
                saveDialog.Filter = Res.Get(524078);
            }
            else
            {
                // In single-return mode, the proposed name is the transmit file name with one
                // Res.Get string replaced by another.
                saveDialog.FileName = transmitFileName.Text.Replace(Res.Get(524105), Res.Get(524112));
                saveDialog.Filter = Res.Get(524119);
            }

            if (JRM.C == UiLanguage.French)
            {
                saveDialog.Title = Res.Get(524146);
            }
            else
            {
                saveDialog.Title = Res.Get(524231);
            }
            saveDialog.CheckPathExists = true;
            saveDialog.ValidateNames = true;

            DialogResult result = saveDialog.ShowDialog(this);

            if (result == DialogResult.OK)
            {
                string filename = saveDialog.FileName;
                // On OK, the chosen name is copied into all three file-name boxes, whichever
                // button opened the dialog.
                if (!string.IsNullOrEmpty(filename))
                {
                    transmitFileName.Text = filename;
                    this.txtNetFile.Text = filename;
                    batchFileName.Text = filename;
                    if (AppState.Mode == ReturnMode.Batch)
                    {
                        // The stored folder is the text before the last occurrence of the
                        // Res.Get(513564) string. If that string is absent, LastIndexOf gives -1
                        // and Substring throws ArgumentOutOfRangeException.
                        AppSettings.Current.BatchSaveFolder = filename.Substring(0, filename.LastIndexOf(Res.Get(513564)));
                    }
                    else
                    {
                        AppSettings.Current.SaveFolder = filename.Substring(0, filename.LastIndexOf(Res.Get(513564)));
                    }
                }
            }
            // The dialog is disposed after every browse, including a cancelled one.
            saveDialog.Dispose();
        }

        private void BrowseFileButton_Click(object sender, EventArgs e)
        {
            BrowseFileName(transmitFileName);
        }

        private void BrowseBatchFileButton_Click(object sender, EventArgs e)
        {
            BrowseFileName(batchFileName);
        }

        private void TemplateList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected item is the template name, and it is used directly as the key into
            // FormCatalog.Templates.
            FormTemplate l_template = FormCatalog.Templates[templateList.SelectedItem] as FormTemplate;
            m_returnBrowser.CurrentTemplate = l_template;
            // Returns already chosen for this template are matched by template name and marked as
            // selected in the browser again.
            foreach (ReturnEntry l_entry in m_returns)
            {
                if (l_entry.Template.Name.Equals(templateList.SelectedItem))
                {
                    m_returnBrowser.SelectReturn(l_entry.Id);
                }
            }
        }

        /// <summary>
        /// Goes through AddReturn, so Id de-duplication applies, but the 30-entry check in
        /// AddSelectedReturns does not.
        /// </summary>
        private void OnReturnPicked(ReturnEntry p_entry)
        {
            AddReturn(p_entry);
        }

        private void BrowserPanel_Resize(object sender, EventArgs e)
        {
            // These resize handlers keep only the heights in step with the parent, with fixed
            // margins of 30 or 10 pixels; widths stay as they are.
            m_returnBrowser.Size = new System.Drawing.Size(m_returnBrowser.Size.Width, browserPanel.Height - 30);
        }

        private void SelectedPanel_Resize(object sender, EventArgs e)
        {
            selectedReturnsGrid.Size = new System.Drawing.Size(selectedReturnsGrid.Size.Width, this.selectedPanel.Height - 10);
        }

        private void SelectedGroup_Resize(object sender, EventArgs e)
        {
            this.selectedPanel.Size = new System.Drawing.Size(this.selectedPanel.Size.Width, selectedGroup.Height - 30);
        }

        /// <summary>
        /// Drops every return from index p_start to the end. Example: p_start 2 with five returns
        /// removes the entries at 2, 3 and 4.
        /// </summary>
        private void RemoveReturnsFrom(int p_start)
        {
            // Ids are copied out first because RemoveReturn shrinks m_returns, and indexing into
            // it while removing would skip entries.
            List<int> l_ids = new List<int>();
            int index = p_start;
            while (index < m_returns.Count)
            {
                l_ids.Add(m_returns[index].Id);
                index++;
            }

            foreach (int l_id in l_ids)
            {
                RemoveReturn(l_id);
            }
        }

        /// <summary>
        /// Returns false only when s_openReturns exists and contains the return's GE value; a null
        /// set means no return is held back.
        /// </summary>
        internal static bool CanUnload(TaxReturn p_return)
        {
            if (s_openReturns == null)
            {
                return true;
            }

            if (s_openReturns.Contains(p_return.GE))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs on the worker thread and walks m_returns in order. Each return gets one status and
        /// one ReportProgress call with its index, and a final report passes m_returns.Count.
        /// </summary>
        private void CheckReturns(BackgroundWorker p_worker)
        {
            int index = 0;
            while (index < m_returns.Count)
            {
                // On cancel, the entries not yet checked are removed through Invoke, because the
                // grid and list belong to the UI thread. Invoke is synchronous, so the captured
                // index is still the current one.
                if (this.m_worker.CancellationPending)
                {
                    this.Invoke(new MethodInvoker(delegate { RemoveReturnsFrom(index); }));
                    return;
                }

                ReturnEntry l_entry = m_returns[index];
                int l_slot = AppState.LoadReturn(l_entry.Template, l_entry);
                TaxReturn l_return = JRM.DY(l_slot);
                ReturnView l_view = AppState.OpenView(l_return, l_slot);
                l_return.XP(Res.Get(26));
                ReturnProcessor l_processor = l_return.Processor;
                // The checks run in a fixed order: required fields, then calculation and error
                // checks, then missing inputs, then warnings. The first stage that yields anything
                // sets the status and ends the checks for that return.
                StringCollection l_messages = l_processor.CheckRequired(false);
                if (l_messages.Count != 0)
                {
                    l_entry.Status = ReturnCheckStatus.Errors;
                    l_entry.Messages = l_messages;
                    // Only the two error branches call JRM.BY, and only when CanUnload allows it.
                    // Returns that need input, have warnings or pass are left for SaveReturns to
                    // look up by Id.
                    if (CanUnload(l_return))
                    {
                        JRM.BY(l_return);
                    }
                    p_worker.ReportProgress(index);
                }
                else
                {
                    // Calculate runs only once the required-field check came back empty.
                    l_return.Busy = true;
                    l_processor.Calculate();
                    l_messages = l_processor.CheckErrors();
                    if (l_messages.Count != 0)
                    {
                        l_entry.Status = ReturnCheckStatus.Errors;
                        l_entry.Messages = l_messages;
                        if (CanUnload(l_return))
                        {
                            JRM.BY(l_return);
                        }
                        p_worker.ReportProgress(index);
                    }
                    else
                    {
                        ArrayList l_requests = l_processor.GetMissingInputs();
                        if (l_requests.Count != 0)
                        {
                            // Missing-input requests become field controls through AddFields. They
                            // are stored in Messages, and the warnings are kept separately so the
                            // dialog can show both.
                            ArrayList l_fields = new ArrayList();
                            foreach (object l_request in l_requests)
                            {
                                AddFields(l_fields, l_request);
                            }
                            l_entry.Status = ReturnCheckStatus.NeedsInput;
                            l_entry.Messages = l_fields;
                            l_entry.Warnings = l_processor.GetWarnings();
                            p_worker.ReportProgress(index);
                        }
                        else
                        {
                            l_messages = l_processor.GetWarnings();
                            if (l_messages.Count != 0)
                            {
                                l_entry.Status = ReturnCheckStatus.Warnings;
                                l_entry.Messages = l_messages;
                                p_worker.ReportProgress(index);
                            }
                            else
                            {
                                l_entry.Status = ReturnCheckStatus.Passed;
                                l_entry.Messages = null;
                                p_worker.ReportProgress(index);
                            }
                        }
                    }
                }
                index++;
            }
            // A final report with the full count lets the progress handler show its finished text.
            // Because this value is not below the count, no extra grid row is added.
            p_worker.ReportProgress(m_returns.Count);
        }

        private void CheckPageLeave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Starts the check pass. It sets the batch file name, locks all four wizard buttons, and
        /// starts m_worker with no argument so Worker_DoWork picks CheckReturns.
        /// </summary>
        private void StartCheck(object sender, EventArgs e)
        {
            checkResultsGrid.Rows.Clear();
            if (m_returns.Count == 0)
            {
                return;
            }

            // The batch file name is built from two Res.Get strings around the product code and
            // HRM.M, then upper-cased and placed in BatchSaveFolder.
            string l_name = Res.Get(524308) + AppState.ProductCode + Convert.ToString(HRM.M) + Res.Get(524319);
            string l_folder = AppSettings.Current.BatchSaveFolder;
            // The folder always gets the Res.Get(513564) string appended once, so the name is
            // never joined straight onto the last folder name.
            if (!l_folder.EndsWith(Res.Get(513564)))
            {
                l_folder += Res.Get(513564);
            }
            batchFileName.Text = l_folder + l_name.ToUpper();
            JRM.KE = true;
            this.wizardForms.EnableNextButton = WizardControl.Status.No;
            this.wizardForms.EnableBackButton = WizardControl.Status.No;
            this.wizardForms.EnableCancelButton = WizardControl.Status.No;
            this.wizardForms.EnableFinishButton = WizardControl.Status.No;
            // m_isSaving false tells Worker_ProgressChanged to add one check row for each reported
            // index.
            m_isSaving = false;
            this.m_worker.RunWorkerAsync();
            // The progress dialog is created after the worker starts. This is still in time,
            // because ProgressChanged events are posted to the UI thread and cannot run until this
            // handler returns.
            this.m_progress = new ProgressDialog();
            this.m_progress.CancelRequested += new ProgressDialog.CancelHandler(Progress_Cancel);
            this.m_progress.SetMaximum(m_returns.Count);
            ReturnEntry l_first = m_returns[0];
            string l_title = string.Concat(Res.Get(524328), m_returns.Count);
            string l_text = Res.Get(524375) + l_first.FirstName + Res.Get(62) + l_first.LastName;
            this.m_progress.UpdateStatus(l_title, l_text, 0);
            this.m_progress.Show();
        }

        /// <summary>
        /// Only asks the worker to stop; CheckReturns polls for the request before each return and
        /// then trims the unchecked entries.
        /// </summary>
        private void Progress_Cancel(object p_sender)
        {
            this.m_worker.CancelAsync();
        }

        /// <summary>
        /// Builds the save path from at most 10 characters of each name. Example: first name
        /// "Alexandrina" (11 chars) gives "Alexandrin", and a 5-char last name is kept whole.
        /// </summary>
        private string BuildFileName(TaxReturn p_return, out string p_name)
        {
            string l_first = p_return.HA(Res.Get(26), Res.Get(43)).ToString();
            string l_last = p_return.HA(Res.Get(26), Res.Get(65)).ToString();
            // p_name gets the full untruncated first and last name and becomes the key of the
            // saved-files list.
            p_name = l_first + Res.Get(62) + l_last;
            int l_firstLength = l_first.Length > 10 ? 10 : l_first.Length;
            int l_lastLength = l_last.Length > 10 ? 10 : l_last.Length;
            string l_file = l_first.Substring(0, l_firstLength) + l_last.Substring(0, l_lastLength);
            // Two different Res.Get strings are both replaced with the same string in the
            // truncated name before it is upper-cased.
            l_file = l_file.Replace(Res.Get(62), Res.Get(10009));
            l_file = l_file.Replace(Res.Get(10012), Res.Get(10009));
            string l_folder = AppSettings.Current.SaveFolder;
            // A null or empty SaveFolder falls back to ApplicationStorage.NetFileSaveDir.
            if (l_folder == null || l_folder.Equals(string.Empty))
            {
                l_folder = ZenleRex.TaxEngine.ApplicationStorage.NetFileSaveDir;
            }
            if (!l_folder.EndsWith(Res.Get(513564)))
            {
                l_folder += Res.Get(513564);
            }
            l_file = l_folder + l_file.ToUpper() + Res.Get(524428);
            return l_file;
        }

        /// <summary>
        /// Runs on the worker thread. For each entry found by Id, it calculates, saves to a
        /// BuildFileName path, records the name/path pair and finishes the return; progress values
        /// start at 1.
        /// </summary>
        private void SaveReturns(BackgroundWorker p_worker)
        {
            AppState.BatchMode = 1;
            AppState.BatchOption = AppSettings.Current.BatchOption;
            int l_progress = 1;
            AppState.SavedCount = 0;
            foreach (ReturnEntry l_entry in m_returns)
            {
                TaxReturn l_return = JRM.GY(l_entry.Id);
                // Entries with no return or no processor are skipped. A missing return also skips
                // the progress report, so the counter can end below the entry count.
                if (l_return != null)
                {
                    ReturnProcessor l_processor = l_return.Processor;
                    if (l_processor != null)
                    {
                        if (!m_skipSave)
                        {
                            // l_open is true only between Calculate and Finish, so the finally
                            // block runs Finish only when a later step, such as BuildFileName or
                            // SaveAs, has thrown.
                            bool l_open = false;
                            try
                            {
                                l_return.Busy = true;
                                l_processor.Calculate();
                                l_open = true;
                                l_return.Busy = false;
                                string l_name;
                                string l_file = BuildFileName(l_return, out l_name);
                                l_processor.SaveAs(l_file, this);
                                // StringDictionary keys are case-insensitive and Add throws on a
                                // duplicate. Two returns with the same full name raise an
                                // exception here, which ends the loop and is reported by
                                // Worker_DoWork.
                                this.m_savedFiles.Add(l_name, l_file);
                                l_return.Busy = true;
                                l_processor.Finish();
                                l_open = false;
                                l_return.Busy = false;
                            }
                            finally
                            {
                                if (l_open)
                                {
                                    l_return.Busy = true;
                                    l_processor.Finish();
                                    l_open = false;
                                    l_return.Busy = false;
                                }
                            }
                            AppState.SavedCount++;
                            AppSettings.Current.SaveCounter += 1;
                        }
                    }
                    // Progress is reported even when m_skipSave suppressed the save, so the dialog
                    // still advances.
                    p_worker.ReportProgress(l_progress++);
                }
            }
            p_worker.CancelAsync();
        }

        private void SavePageLeave(object sender, EventArgs e)
        {
        }

        private void CheckResultsGrid_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only the first column reacts, and RowIndex >= 0 skips the header. The row index is
            // used directly on m_returns, which relies on grid rows and list entries staying in
            // the same order.
            if (e.ColumnIndex == 0 && e.RowIndex >= 0)
            {
                ReturnCheckDialog l_dialog = new ReturnCheckDialog();
                ReturnEntry l_entry = m_returns[e.RowIndex];
                l_dialog.LoadEntry(l_entry);
                l_dialog.ShowDialog();
                // After the dialog closes, every entry is checked again. Next is enabled only if
                // none still has errors or needs input; this handler never disables it.
                bool l_allPassed = true;
                for (int index = 0; index < m_returns.Count; index++)
                {
                    l_entry = m_returns[index];
                    if (l_entry.Status == ReturnCheckStatus.Errors || l_entry.Status == ReturnCheckStatus.NeedsInput)
                    {
                        l_allPassed = false;
                    }
                }

                if (l_allPassed)
                {
                    this.wizardForms.EnableNextButton = WizardControl.Status.Yes;
                }
                l_dialog.Dispose();
                checkResultsGrid.Refresh();
            }
        }

        private void CheckResultsGrid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                if (e.RowIndex >= 0)
                {
                    // The button cell's Tag holds the ReturnEntry set in Worker_ProgressChanged.
                    // That tag drives both the caption and the icon.
                    DataGridViewButtonCell l_cell = checkResultsGrid[0, e.RowIndex] as DataGridViewButtonCell;
                    if (l_cell.Tag != null)
                    {
                        ReturnEntry l_entry = l_cell.Tag as ReturnEntry;
                        int l_image = 0;
                        switch (l_entry.Status)
                        {
                            case ReturnCheckStatus.Passed:
                                l_cell.Value = Res.Get(140653);
                                // Images 2 to 5 in statusImages stand for passed, errors, warnings
                                // and needs input. Any other status leaves the index at 0, and no
                                // icon is drawn.
                                l_image = 2;
                                break;
                            case ReturnCheckStatus.Errors:
                                l_cell.Value = Res.Get(68768);
                                l_image = 3;
                                break;
                            case ReturnCheckStatus.Warnings:
                                l_cell.Value = Res.Get(524447);
                                l_image = 4;
                                break;
                            case ReturnCheckStatus.NeedsInput:
                                l_cell.Value = Res.Get(524462);
                                l_image = 5;
                                break;
                        }

                        // The standard cell is painted first, and the icon is drawn on top 3
                        // pixels in from the top-left corner.
                        e.Paint(e.CellBounds, DataGridViewPaintParts.All);
                        if (l_image >= 2 && l_image <= 5)
                        {
                            Image l_icon = statusImages.Images[l_image];
                            e.Graphics.DrawImage(l_icon, e.CellBounds.Left + 3, e.CellBounds.Top + 3);
                        }
                    }
                    // Handled is set even when Tag is null, so an untagged cell in column 0 is
                    // left unpainted.
                    e.Handled = true;
                }
            }
        }

        private void SavePage_Enter(object sender, EventArgs e)
        {
            if (ValidateSettings())
            {
                RunSave();
            }
            // The help page is loaded whether or not the save ran.
            browser.Navigate(AppSettings.Current.HelpUrl);
        }

        /// <summary>
        /// Saves the whole batch and waits for it. ShowDialog keeps this method waiting until the
        /// progress dialog closes, and only then is savedFilesGrid filled from m_savedFiles.
        /// </summary>
        private void RunSave()
        {
            this.batchPathLabel.Text = batchFileName.Text;
            // A new dictionary is created for each run, so only this run's saved files are added
            // to the grid.
            this.m_savedFiles = new StringDictionary();
            JRM.KE = true;
            m_isSaving = true;
            // Passing a non-null argument makes Worker_DoWork choose SaveReturns, and m_isSaving
            // stops the progress handler from adding check rows.
            this.m_worker.RunWorkerAsync(this);
            this.m_progress = new ProgressDialog();
            this.m_progress.CancelRequested += new ProgressDialog.CancelHandler(Progress_Cancel);
            this.m_progress.SetMaximum(m_returns.Count);
            // Requires at least one entry in m_returns; with an empty list, this index throws
            // after the worker has already started.
            ReturnEntry l_first = m_returns[0];
            string l_title = string.Concat(Res.Get(524328), m_returns.Count);
            string l_text = Res.Get(524375) + l_first.FirstName + Res.Get(62) + l_first.LastName;
            this.m_progress.UpdateStatus(l_title, l_text, 0);
            System.Windows.Forms.DialogResult dlgres = this.m_progress.ShowDialog();

            foreach (DictionaryEntry l_saved in this.m_savedFiles)
            {
                int l_rowIndex = this.savedFilesGrid.Rows.Add();
                DataGridViewRow row = this.savedFilesGrid.Rows[l_rowIndex];
                row.Cells[Res.Get(524481)].Value = l_saved.Key;
                row.Cells[Res.Get(37362)].Value = l_saved.Value;
            }
            System.GC.Collect();
        }

        private void RemoveCheckedRows(object sender, EventArgs e)
        {
            List<int> l_ids = new List<int>();
            // Ids are gathered before any row is removed, for the same reason as in
            // RemoveSelectedReturns. Each Id is then removed from both the check grid and
            // m_returns so their orders stay aligned.
            foreach (DataGridViewRow row in checkResultsGrid.SelectedRows)
            {
                l_ids.Add(Convert.ToInt32(checkResultsGrid.Rows[row.Index].Cells[Res.Get(19147)].Value));
            }

            foreach (int l_id in l_ids)
            {
                DataGridViewRow l_found = null;
                foreach (DataGridViewRow row in checkResultsGrid.Rows)
                {
                    if (Convert.ToInt32(checkResultsGrid.Rows[row.Index].Cells[Res.Get(19147)].Value) == l_id)
                    {
                        l_found = row;
                        break;
                    }
                }

                if (l_found != null)
                {
                    checkResultsGrid.Rows.Remove(l_found);
                }

                ReturnEntry l_remove = null;
                foreach (ReturnEntry l_entry in m_returns)
                {
                    if (l_entry.Id == l_id)
                    {
                        l_remove = l_entry;
                        break;
                    }
                }

                if (l_remove != null)
                {
                    bool removed = m_returns.Remove(l_remove);
                }
            }
        }

        /// <summary>
        /// The worker argument chooses the mode: null runs the check pass, and anything else runs
        /// the save pass.
        /// </summary>
        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                AppState.IsWorkerRunning = true;
                this.m_workerErrors = "";
                if (e.Argument == null)
                {
                    CheckReturns(sender as BackgroundWorker);
                }
                else
                {
                    this.m_workerErrors = "";
                    SaveReturns(sender as BackgroundWorker);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are turned into text in m_workerErrors instead of reaching
                // RunWorkerCompleted's Error property; the completion handler checks that text.
                this.m_workerErrors += ex.Message;
            }
            finally
            {
                // IsWorkerRunning is cleared in finally, so it goes back to false even after an
                // exception.
                AppState.IsWorkerRunning = false;
            }
        }

        private void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // ProgressPercentage carries a return index, or a 1-based count while saving, not a
            // percentage.
            int l_index = e.ProgressPercentage;
            if (!m_isSaving)
            {
                if (l_index < m_returns.Count)
                {
                    ReturnEntry l_entry = m_returns[l_index];
                    int l_rowIndex = checkResultsGrid.Rows.Add();
                    DataGridViewRow row = checkResultsGrid.Rows[l_rowIndex];
                    row.Cells[Res.Get(524492)].Value = l_entry.FirstName;
                    row.Cells[Res.Get(524505)].Value = l_entry.LastName;
                    row.Cells[Res.Get(19147)].Value = l_entry.Id;
                    row.Cells[Res.Get(524518)].Value = l_entry.Summary;
                    row.Cells[Res.Get(524541)].Value = l_entry.Note;
                    DataGridViewButtonCell l_button = row.Cells[Res.Get(524556)] as DataGridViewButtonCell;
                    if (l_button != null)
                    {
                        l_button.Tag = l_entry;
                    }
                }
            }

            // Example with three returns checked: index 0 shows return 1 as "1 of 3" with value 1,
            // and index 1 shows "2 of 3". Index 2 is the last, so it falls through to the finished
            // text, as does the final report of 3.
            if (l_index < m_returns.Count - 1)
            {
                ReturnEntry l_next = m_returns[l_index + 1];
                string l_title = string.Concat(new object[] { Res.Get(524569), l_index + 1, Res.Get(524606), m_returns.Count });
                string l_text = Res.Get(524375) + l_next.FirstName + Res.Get(62) + l_next.LastName;
                this.m_progress.UpdateStatus(l_title, l_text, l_index + 1);
                return;
            }

            string l_doneTitle = string.Concat(new object[] { Res.Get(524615), l_index, Res.Get(524606), m_returns.Count });
            string l_doneText = Res.Get(524636);
            this.m_progress.UpdateStatus(l_doneTitle, l_doneText, m_returns.Count);
        }

        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The dialog is hidden and released, and JRM.KE, set true when the run started, is set
            // back to false.
            this.m_progress.Hide();
            this.m_progress = null;
            JRM.KE = false;
            // Any worker error shows the save-failed message and disables nextStepButton.
            // Returning here leaves the wizard buttons locked after a failed check pass.
            if (this.m_workerErrors.Length != 0)
            {
                MessageBox.Show(this, OBY.Q(DBY.SaveFailed, this.m_workerErrors), Res.Get(15070) + HRM.A,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                this.nextStepButton.Enabled = false;
                return;
            }

            // After a check pass, Next is enabled only when no entry has errors or needs input.
            // Back, Cancel and Finish are always re-enabled.
            if (!m_isSaving)
            {
                bool l_allPassed = true;
                int index = 0;
                while (index < m_returns.Count)
                {
                    ReturnEntry l_entry = m_returns[index];
                    if (l_entry.Status == ReturnCheckStatus.Errors || l_entry.Status == ReturnCheckStatus.NeedsInput)
                    {
                        l_allPassed = false;
                    }
                    index++;
                }

                if (l_allPassed)
                {
                    this.wizardForms.EnableNextButton = WizardControl.Status.Yes;
                }
                this.wizardForms.EnableBackButton = WizardControl.Status.Yes;
                this.wizardForms.EnableCancelButton = WizardControl.Status.Yes;
                this.wizardForms.EnableFinishButton = WizardControl.Status.Yes;
            }
        }

        private void SubmitPageLeave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Saves the single return from the submit page. Any exception only resets the cursor, so a
        /// failure in SaveReturn's message path is not reported again here.
        /// </summary>
        private void SaveButton_Click(object sender, EventArgs e)
        {
            try
            {
                bool l_english = JRM.C == UiLanguage.English;
                if (!ValidateSettings())
                {
                    // If settings are not valid, the message is chosen by UI language and nothing
                    // is saved.
                    System.Windows.Forms.DialogResult dlgres = MessageBox.Show(l_english ? Res.Get(524921) : Res.Get(524723), Res.Get(523584), MessageBoxButtons.OK);
                    return;
                }

                this.savedFileLabel.Text = transmitFileName.Text;
                this.Cursor = Cursors.WaitCursor;
                if (SaveReturn())
                {
                    this.statusLabel.Text = l_english ? Res.Get(525140) : Res.Get(525063);
                    this.statusDetailLabel.Text = Res.Get(525233);
                }
                this.Cursor = Cursors.Default;
            }
            catch (Exception)
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Saves the batch and then calls JRM.BY for each return that still exists and that
        /// CanUnload allows. RunSave's modal progress dialog makes this wait until all saves are
        /// done.
        /// </summary>
        private void BatchSaveButton_Click(object sender, EventArgs e)
        {
            try
            {
                bool l_english = JRM.C == UiLanguage.English;
                if (!ValidateSettings())
                {
                    System.Windows.Forms.DialogResult dlgres = MessageBox.Show(l_english ? Res.Get(524921) : Res.Get(524723), Res.Get(523584), MessageBoxButtons.OK);
                    return;
                }

                this.Cursor = Cursors.WaitCursor;
                RunSave();
                batchFolderLabel.Text = batchFileName.Text;
                this.batchResultTitle.Text = Res.Get(525365);
                this.batchResultText.Text = Res.Get(525468);
                foreach (ReturnEntry l_entry in m_returns)
                {
                    TaxReturn l_return = JRM.GY(l_entry.Id);
                    if (l_return != null && CanUnload(l_return))
                    {
                        JRM.BY(l_return);
                    }
                }
                this.Cursor = Cursors.Default;
            }
            catch (Exception)
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Entering the submit page saves the return straight away once settings are valid; the
        /// result of SaveReturn is not used.
        /// </summary>
        private void SubmitPage_Enter(object sender, EventArgs e)
        {
            bool l_english = JRM.C == UiLanguage.English;
            if (!ValidateSettings())
            {
                return;
            }

            // The info text comes from settings when required checks passed, and from fixed
            // Res.Get strings when they failed.
            if (!m_failedRequiredQC)
            {
                this.submitInfoLabel.Text = AppSettings.Current.SubmitInfo;
            }
            else
            {
                this.submitInfoLabel.Text = Res.Get(525557);
                this.submitNoteLabel.Text = l_english ? Res.Get(525888) : Res.Get(525779);
            }
            this.submitFileLabel.Text = this.txtNetFile.Text;

            try
            {
                this.Cursor = Cursors.WaitCursor;
                bool l_saved = SaveReturn();
                this.Cursor = Cursors.Default;
            }
            catch (Exception)
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Reads the whole file named in txtNetFile and decodes it with Encoding.Default.
        /// </summary>
        private string FileText
        {
            get
            {
                Stream l_stream = File.Open(this.txtNetFile.Text, FileMode.Open);
                BinaryReader l_reader = new BinaryReader(l_stream);
                // The stream length is cast to int, so the file is read in one call.
                byte[] l_bytes = l_reader.ReadBytes((int)l_stream.Length);
                l_reader.Close();
                l_stream.Close();
                Encoding l_encoding = Encoding.GetEncoding(Res.Get(525991));
                string l_text = Encoding.Default.GetString(l_bytes);
                return l_text;
            }
        }

        /// <summary>
        /// Reads the whole file at p_path in one call and decodes it with the Windows-1252 code
        /// page. The stream is closed before decoding, so only the byte array is held afterwards.
        /// </summary>
        private string ReadFile(string p_path)
        {
            Stream l_stream = File.Open(p_path, FileMode.Open);
            BinaryReader l_reader = new BinaryReader(l_stream);
            byte[] l_bytes = l_reader.ReadBytes((int)l_stream.Length);
            l_reader.Close();
            l_stream.Close();
            Encoding l_encoding = Encoding.GetEncoding(1252);
            string l_text = l_encoding.GetString(l_bytes);
            return l_text;
        }


        #endregion  // helper functions
    } // End of Class AdditionalFormControl
} // end of namespace
