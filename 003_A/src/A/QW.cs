/*
 * Shows the DLM entries found in QN.U as nodes under one root of a tree, and lists the HLM users
 * of the selected entry in a grid narrowed by a field, operator and value filter. Selecting a node
 * stores the driver in currentDriver and in QN.AE, then rebuilds the grid through RefreshUsers,
 * which each action that changes users calls again at its end. The constructor subscribes to
 * static QN events, so nodes are added, removed and reselected, and the grid refreshed, when other
 * code changes drivers or users. Buttons open, add and delete users by raising this class's
 * events. Two import paths read a file through GLM, asking for a password when the first plain
 * open fails, then copy the file's first user and any coupled return into the current driver.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace A
{
    /// <summary>
    /// Holds one piece of state, currentDriver, which is null until a driver node is selected;
    /// RefreshUsers, XY, the delete and add handlers and ImportFirstUser all act on it.
    /// </summary>
    public class QW : UserControl
    {
        //declarations
        #region Declarations

        // driver currently selected in the tree
        private DLM currentDriver;

        /// <summary>
        /// Container created first in InitializeComponent; imageList is registered in it, so
        /// Dispose releases both.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.TreeView driverTree;
        private System.Windows.Forms.DataGridView userGrid;
        private System.Windows.Forms.DataGridViewTextBoxColumn spareFirstNameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn spareLastNameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn spareSinColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn spareKeyColumn;
        private GL openButton;
        private GL addButton;
        private System.Windows.Forms.ImageList imageList;
        private GL importButton;
        private System.Windows.Forms.DataGridViewTextBoxColumn spareColumn;
        private GL deleteButton;
        private System.Windows.Forms.GroupBox filterGroupBox;
        private System.Windows.Forms.ComboBox operatorComboBox;
        private GL filterButton;
        private System.Windows.Forms.ComboBox fieldComboBox;
        private System.Windows.Forms.TextBox filterTextBox;
        private System.Windows.Forms.Label operatorLabel;
        private System.Windows.Forms.Label fieldLabel;
        private System.Windows.Forms.Label valueLabel;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private GL importLockedButton;
        private System.Windows.Forms.DataGridViewTextBoxColumn firstNameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn lastNameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn sinColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn statusColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn valueColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn keyColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dateColumn;
        private GL previousYearButton;

        #endregion

        #region Delegates
        /// <summary>
        /// Signature of U: the driver and the HLM user taken from a grid row's Tag.
        /// </summary>
        public delegate void CW(DLM driver, HLM user);
        /// <summary>
        /// Signature of S, which is always raised with currentDriver.
        /// </summary>
        public delegate void WW(DLM sender);
        /// <summary>
        /// Signature of M: the driver and the int read from a row's sin column.
        /// </summary>
        public delegate void IW(DLM driver, int sin);
        /// <summary>
        /// Signature of A: the driver given to UY, or QN.AE when none is given.
        /// </summary>
        public delegate void NW(DLM driver);

        #endregion

        #region Events
        // a user has been chosen to be opened
        public static event CW U;
        // a user has been deleted from the driver
        public static event IW M;
        /// <summary>
        /// Raised by UY, both from addButton_Click and from any other caller; being static, its
        /// handlers are shared by every instance of this control.
        /// </summary>
        public static event NW A;
        // the current user has been changed
        public event WW S;

        #endregion


        //constructor
        #region Constructor
        public QW()
        {
            // Null keeps RefreshUsers a no-op until a driver node is selected.
            this.currentDriver = null;

            // Must run first: it builds driverTree with the single untagged root node read through
            // Nodes[0] below, and wires driverTree_AfterSelect.
            InitializeComponent();
            TreeNode root = driverTree.Nodes[0];
            TreeNode firstDriver = null;
            // Values that are not DLM are skipped; the first DLM in enumeration order becomes
            // firstDriver.
            foreach (object item in QN.U.Values)
            {
                DLM driver = item as DLM;
                if (null != driver)
                {
                    // Image 1 is the unselected-driver icon, the same index driverTree_AfterSelect
                    // resets every child to.
                    TreeNode node = new TreeNode(driver.UE, 1, 1);
                    // Name is the key OnDriverDeleted passes to RemoveByKey, and Tag holds the
                    // driver that driverTree_AfterSelect and OnDriverSelected read back.
                    node.Name = driver.UE;
                    node.Tag = driver;
                    int index = root.Nodes.Add(node);
                    if (null == firstDriver) firstDriver = node;
                }
            }

            driverTree.ExpandAll();
            // With no DLM in QN.U, firstDriver is null, nothing is selected and the grid stays
            // empty.
            driverTree.SelectedNode = firstDriver;
            if (null != firstDriver)
            {
                // Gives the first driver image 2, the index driverTree_AfterSelect uses to mark
                // the selected driver node.
                firstDriver.ImageIndex = 2;
                firstDriver.SelectedImageIndex = 2;
            }

            // Handlers on the static QN events keep the tree and grid in step with driver and user
            // changes made elsewhere.
            QN.M += new QN.KN(OnDriverAdded);
            QN.A += new QN.VN(OnDriverDeleted);
            QN.S += new QN.JN(OnDriverChanged);
            QN.K += new QN.CN(OnDriverSelected);
            QN.C += new QN.WN(OnUserChanged);

            // Runs after InitializeComponent because it overwrites the texts the designer code
            // set.
            if (JRM.C == BLM.Spanish) InitializeSpanishTranslation();
        }

        /// <summary>
        /// Replaces captions and headers with DO.M lookups; the two combo boxes are refilled rather
        /// than edited, so their item order must stay the one MatchesFilter switches on.
        /// </summary>
        private void InitializeSpanishTranslation()
        {
            // The caption wraps the value HRM.M - 1 between two looked-up pieces; for an HRM.M of
            // 10 the middle part is 9.
            previousYearButton.Text = DO.M(552154) + (HRM.M - 1) + DO.M(22616);

            importLockedButton.Text = DO.M(582425);
            filterGroupBox.Text = DO.M(581540);
            filterButton.Text = DO.M(581593);
            operatorLabel.Text = DO.M(581612);
            fieldLabel.Text = DO.M(581665);
            valueLabel.Text = DO.M(581756);
            deleteButton.Text = DO.M(582504);
            importButton.Text = DO.M(582585);
            addButton.Text = DO.M(552207);
            openButton.Text = DO.M(552274);

            // The same lookup keys are reused for the spare column headers and the field combo
            // items below, so matching columns and fields show the same text.
            firstNameColumn.HeaderText = DO.M(375850);
            lastNameColumn.HeaderText = DO.M(303613);
            sinColumn.HeaderText = DO.M(303750);
            statusColumn.HeaderText = DO.M(581929);
            valueColumn.HeaderText = DO.M(582690);

            this.spareFirstNameColumn.HeaderText = DO.M(375850);
            spareLastNameColumn.HeaderText = DO.M(303613);

            operatorComboBox.Items.Clear();
            // Six operators in the order MatchesFilter expects, indices 0 to 5: equals, not
            // equals, contains, not contains, starting with, ending with.
            operatorComboBox.Items.AddRange(new object[] {
                DO.M(581797),
                DO.M(581810),
                DO.M(581827),
                DO.M(581844),
                DO.M(581875),
                DO.M(581900)});

            fieldComboBox.Items.Clear();
            // Five fields, mapped by index in MatchesFilter: 0 to U, 1 to M, 2 to S, 3 to C as
            // text, 4 to K.
            fieldComboBox.Items.AddRange(new object[] {
                DO.M(375850),
                DO.M(303613),
                DO.M(581929),
                DO.M(303750),
                DO.M(581968)});
        }


        #endregion

        // properties
        #region Properties

        #region public static void FE(DLM driver, HLM user)
        public static void FE(DLM driver, HLM user)
        {
            // U is raised only when it has handlers, but SO.QM runs either way.
            if (null != QW.U) QW.U(driver, user);

            SO.QM();
        }
        #endregion

        #region public static void UY()
        /// <summary>
        /// Passing null makes UY raise A with QN.AE, the driver last selected in a tree of this
        /// control.
        /// </summary>
        public static void UY()
        {
            UY(null);
        }

        public static void UY(DLM driver)
        {
            // A is raised only if subscribed; a null driver falls back to QN.AE, which
            // driverTree_AfterSelect keeps set to the selected driver.
            if (null != A)
            {
                if (null != driver)
                    A(driver);
                else
                    A(QN.AE);
            }

            // SO.QM runs even when A has no handlers.
            SO.QM();
        }
        #endregion
        #endregion

        // select the tree node of the given driver
        #region private void OnDriverSelected(DLM driver)
        private void OnDriverSelected(DLM driver)
        {
            // Nothing to do when the driver is already the current one.
            if (null != currentDriver && currentDriver == driver)
                return;

            TreeNode root = driverTree.Nodes[0];
            // Only direct children of the root are searched; setting SelectedNode on a match lets
            // driverTree_AfterSelect update currentDriver, the icons and the grid. A driver with
            // no node leaves the selection unchanged.
            foreach (TreeNode node in root.Nodes)
            {
                if (node.Tag as DLM == driver)
                {
                    driverTree.SelectedNode = node;
                    break;
                }
            }
        }
        #endregion

        #region private void OnDriverChanged(DLM driver)
        private void OnDriverChanged(DLM driver)
        {
            // Drivers other than the one shown are ignored, since the grid only lists
            // currentDriver's users.
            if (driver == currentDriver) RefreshUsers();
        }
        #endregion

        // hides or shows the action buttons
        #region public bool MY
        public bool MY
        {
            // Write-only: true hides the five action buttons, false shows them; the filter
            // controls and previousYearButton keep their visibility.
            set
            {
                if (value)
                {
                    addButton.Visible = false;
                    openButton.Visible = false;
                    deleteButton.Visible = false;
                    importButton.Visible = false;
                    importLockedButton.Visible = false;
                }
                else
                {
                    addButton.Visible = true;
                    openButton.Visible = true;
                    deleteButton.Visible = true;
                    importButton.Visible = true;
                    importLockedButton.Visible = true;
                }
            }
        }
        #endregion

        #region private void OnDriverDeleted(DLM driver)
        private void OnDriverDeleted(DLM driver)
        {
            // Only the shown driver is handled: its rows are cleared and its node is removed by
            // the UE key set as the node Name, and RemoveByKey removes the first child with that
            // key.
            if (driver == currentDriver)
            {
                userGrid.Rows.Clear();

                TreeNode root = driverTree.Nodes[0];
                root.Nodes.RemoveByKey(driver.UE);
            }
        }
        #endregion

        #region private void OnDriverAdded(DLM driver)
        private void OnDriverAdded(DLM driver)
        {
            TreeNode root = driverTree.Nodes[0];

            // Every existing child is reset to image 1, so only the new node carries image 2.
            foreach (TreeNode node in root.Nodes)
            {
                node.ImageIndex = 1;
                node.SelectedImageIndex = 1;
            }

            TreeNode newNode = new TreeNode(driver.UE, 2, 2);
            newNode.Name = driver.UE;
            newNode.Tag = driver;

            int index = root.Nodes.Add(newNode);
            // Selecting the new node makes it the shown driver through driverTree_AfterSelect.
            driverTree.SelectedNode = newNode;

            driverTree.ExpandAll();
        }
        #endregion

        #region private void filterButton_Click(object sender, EventArgs e)
        /// <summary>
        /// Filter settings take effect only here or on the next RefreshUsers, not as the combos or
        /// text change.
        /// </summary>
        private void filterButton_Click(object sender, EventArgs e)
        {
            RefreshUsers();
        }
        #endregion
        
        // open the selected users
        #region public void XY()
        
        public void XY()
        {
            // Each selected row opens through FE, which raises U and calls SO.QM once per row;
            // rows whose Tag is not an HLM are passed over.
            foreach (DataGridViewRow row in userGrid.SelectedRows)
            {
                int sin = Convert.ToInt32(row.Cells[DO.M(19147)].Value);
                if (row.Tag is HLM) FE(currentDriver, row.Tag as HLM);
            }

            // S is raised once after the loop, with currentDriver, even when no row was selected.
            if (null != S) S(currentDriver);
        }
        #endregion
        
        #region private void openButton_Click(object sender, EventArgs e)
        private void openButton_Click(object sender, EventArgs e)
        {
            XY();
        }
        #endregion
        
        #region private void addButton_Click(object sender, EventArgs e)
        private void addButton_Click(object sender, EventArgs e)
        {
            // With currentDriver null, UY raises A with QN.AE instead.
            UY(currentDriver);

            // Rebuilds the grid after A's handlers have run, then raises S.
            RefreshUsers();

            if (null != S) S(currentDriver);
        }
        #endregion
        
        #region private void driverTree_AfterSelect(object sender, TreeViewEventArgs e)
        private void driverTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeNode selectedNode = driverTree.SelectedNode;

            // The root node has no Tag, so selecting it leaves currentDriver and the grid as they
            // were.
            if (null != selectedNode.Tag)
            {
                if (selectedNode.Tag is DLM)
                {
                    TreeNode root = driverTree.Nodes[0];

                    // Resets every driver icon to 1 before marking the selection with 2, so
                    // exactly one child shows image 2.
                    foreach (TreeNode node in root.Nodes)
                    {
                        node.ImageIndex = 1;
                        node.SelectedImageIndex = 1;
                    }

                    selectedNode.ImageIndex = 2;
                    selectedNode.SelectedImageIndex = 2;

                    // currentDriver must be set before RefreshUsers, which reads it; QN.AE is
                    // updated afterwards, so UY without a driver targets this selection.
                    this.currentDriver = selectedNode.Tag as DLM;
                    RefreshUsers();
                    QN.AE = this.currentDriver;
                }
            }
        }

        #endregion

        // checks a user against the filter
        #region private bool MatchesFilter(HLM)
        private bool MatchesFilter(HLM user)
        {
            // An unchosen field or operator, or an empty value text, turns filtering off and every
            // user is shown.
            if (-1 == fieldComboBox.SelectedIndex || -1 == operatorComboBox.SelectedIndex || 0 == filterTextBox.Text.Length) return true;

            // The outer switch is the operator index and the inner one the field index, both in
            // combo item order. Comparisons are case-sensitive: Equals and Contains compare
            // ordinally, StartsWith and EndsWith use the current culture. Field 3 compares the
            // text of C, so a C of 12345 with contains and value 234 matches.
            switch (operatorComboBox.SelectedIndex)
            {
                // equals
            case 0:
                switch (fieldComboBox.SelectedIndex)
                {
                case 0: return user.U.Equals(filterTextBox.Text);
                case 1: return user.M.Equals(filterTextBox.Text);
                case 2: return user.S.Equals(filterTextBox.Text);
                case 3: return Convert.ToString(user.C).Equals(filterTextBox.Text);
                case 4: return user.K.Equals(filterTextBox.Text);
                }
                break;

                // not equals
            case 1:
                switch (fieldComboBox.SelectedIndex)
                {
                case 0: return !user.U.Equals(filterTextBox.Text);
                case 1: return !user.M.Equals(filterTextBox.Text);
                case 2: return !user.S.Equals(filterTextBox.Text);
                case 3: return !Convert.ToString(user.C).Equals(filterTextBox.Text);
                case 4: return !user.K.Equals(filterTextBox.Text);
                }
                break;

                // contains
            case 2:
                switch (fieldComboBox.SelectedIndex)
                {
                case 0: return user.U.Contains(filterTextBox.Text);
                case 1: return user.M.Contains(filterTextBox.Text);
                case 2: return user.S.Contains(filterTextBox.Text);
                case 3: return Convert.ToString(user.C).Contains(filterTextBox.Text);
                case 4: return user.K.Contains(filterTextBox.Text);
                }
                break;

                // not contains
            case 3:
                switch (fieldComboBox.SelectedIndex)
                {
                case 0: return !user.U.Contains(filterTextBox.Text);
                case 1: return !user.M.Contains(filterTextBox.Text);
                case 2: return !user.S.Contains(filterTextBox.Text);
                case 3: return !Convert.ToString(user.C).Contains(filterTextBox.Text);
                case 4: return !user.K.Contains(filterTextBox.Text);
                }
                break;

                // starting with
            case 4:
                switch (fieldComboBox.SelectedIndex)
                {
                case 0: return user.U.StartsWith(filterTextBox.Text);
                case 1: return user.M.StartsWith(filterTextBox.Text);
                case 2: return user.S.StartsWith(filterTextBox.Text);
                case 3: return Convert.ToString(user.C).StartsWith(filterTextBox.Text);
                case 4: return user.K.StartsWith(filterTextBox.Text);
                }
                break;

                // ending with
            case 5:
                switch (fieldComboBox.SelectedIndex)
                {
                case 0: return user.U.EndsWith(filterTextBox.Text);
                case 1: return user.M.EndsWith(filterTextBox.Text);
                case 2: return user.S.EndsWith(filterTextBox.Text);
                case 3: return Convert.ToString(user.C).EndsWith(filterTextBox.Text);
                case 4: return user.K.EndsWith(filterTextBox.Text);
                }
                break;
            } // switch

            // Reached only for an index that has no case, which the combo items as filled do not
            // produce; such a user is hidden.
            return false;
        }
        #endregion


        #region private void RefreshUsers()

        private void RefreshUsers()
        {
            // With no driver the old rows are kept rather than cleared.
            if (currentDriver == null)
                return;
            userGrid.Rows.Clear();

            // Filtering happens here, per user, after SE returns; each row's Tag keeps its HLM for
            // XY.
            List<HLM> users = currentDriver.SE("");
            foreach (HLM user in users)
            {
                // is it visible?
                if (!MatchesFilter(user)) continue;

                // Rows.Add returns the new row's index; its cells are then filled by column Name.
                int i = userGrid.Rows.Add();
                DataGridViewRow row = userGrid.Rows[i];
                row.Tag = user;
                row.Cells[DO.M(185101)].Value = user.U;
                row.Cells[DO.M(185216)].Value = user.M;
                // The sin column holds C, which deleteButton_Click reads back with
                // Convert.ToInt32.
                row.Cells[DO.M(19147)].Value = user.C;
                row.Cells[DO.M(582717)].Value = user.S;
                row.Cells[DO.M(582740)].Value = user.V;
                // K shows only when longer than 8 characters: a K of exactly 8 characters leaves
                // the cell empty.
                row.Cells[DO.M(4540)].Value = user.K.Length > 8 ? user.K : "";
                row.Cells[DO.M(582759)].Value = user.D;
            }
            // Leaves no row selected, so open and delete act only on rows the user picks
            // afterwards.
            userGrid.ClearSelection();
        }
        #endregion

        #region private void splitContainerPanel2_Resize(object sender, EventArgs e)
        private void splitContainerPanel2_Resize(object sender, EventArgs e)
        {
        }
        #endregion

        // Delete user
        #region private void deleteButton_Click(object sender, EventArgs e)
        private void deleteButton_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in userGrid.SelectedRows)
            {
                // The id comes from the displayed sin cell, not from the row Tag.
                int sin = Convert.ToInt32(row.Cells[DO.M(19147)].Value);

                // verify that we can delete
                HRM temp = JRM.GY(sin);
                // A null HRM from JRM.GY skips the check; otherwise AN.TC must return true, or the
                // whole loop stops after the message and RefreshUsers is skipped.
                if (null != temp)
                {
                    if (!AN.TC(temp))
                    {
                        DialogResult alert2 = MessageBox.Show(DO.M(582768), DO.M(535005), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
                }

                // ask the user if s/he is sure
                string question = DO.M(582906);
                // Inserts the row's first and last name cells as {0} and {1} into the looked-up
                // question.
                question = string.Format(question, row.Cells[DO.M(185101)].Value, row.Cells[DO.M(185216)].Value);

                DialogResult warning = MessageBox.Show(question, DO.M(535005), MessageBoxButtons.YesNoCancel);
                // Cancel ends the loop and skips RefreshUsers; No only skips this row.
                if (warning == DialogResult.Cancel) return;

                if (warning != DialogResult.No)
                {
                    // delete the user from the driver
                    if (null != M) M(currentDriver, sin);

                    // M is raised before DE, so its handlers see the user still in the driver.
                    currentDriver.DE(sin);
                }
            }


            // Runs once after all selected rows, so removed users leave the grid here.
            RefreshUsers();
        }
        #endregion

        // Wink in users
        #region private void importButton_Click(object sender, EventArgs e)
        private void importButton_Click(object sender, EventArgs e)
        {

            // Any exception from the open, the password attempt or ImportFirstUser ends here as a
            // message with its text appended.
            try
            {
                openFileDialog.Filter = DO.M(583013);

                if (DialogResult.OK == openFileDialog.ShowDialog())
                {

                    // grab all the users in the file
                    string ofn = openFileDialog.FileName;
                    // A missing file returns without calling RefreshUsers.
                    if (!File.Exists(ofn)) return;

                    string password = "";
                    // encrypted stays true only while the plain open below has not succeeded; the
                    // catch uses it to tell a failed open from a failed TLM.A.
                    bool encrypted = true;
                    GLM driver = null;
                    // first, try it as if it is not encrypted
                    try
                    {
                        driver = new GLM(ofn);
                        // If the constructor or YE throws, encrypted is still true and the catch
                        // asks for a password.
                        driver.YE();
                        encrypted = false;
                        try
                        {
                            // If TLM.A fails with FLM.EndUser, FLM.ValueDriver is tried; if that
                            // also throws, encrypted is already false and the catch rethrows.
                            TLM.A(driver, FLM.EndUser);
                        }
                        catch (Exception)
                        {
                            TLM.A(driver, FLM.ValueDriver);
                        }
                    }
                    catch (Exception)
                    {
                        if (encrypted)
                        {
                            WL passwordDialog = new WL();
                            // Cancelling the password dialog returns without importing or
                            // refreshing.
                            if (DialogResult.Cancel == passwordDialog.ShowDialog(this))
                                return;
                            else
                                password = passwordDialog.L;
                        }
                        else
                            throw;
                    }

                    if (encrypted)
                    {
                        // Reopens with the password; here only FLM.EndUser is tried, and any
                        // failure goes to the outer catch.
                        driver = new GLM(ofn, password);
                        driver.YE();
                        TLM.A(driver, FLM.EndUser);
                    }

                    // Reached on both the plain and the password path, once YE and TLM.A have
                    // succeeded.
                    ImportFirstUser(driver);
                }

                // Runs even when the file dialog was not confirmed.
                RefreshUsers();
                this.openFileDialog.Dispose();
            }
            catch (Exception exc)
            {
                DialogResult alert = MessageBox.Show(DO.M(583523) + exc.Message, DO.M(535005), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        #endregion

        // Wink in users from a locked file
        #region private void importLockedButton_Click(object sender, EventArgs e)
        private void importLockedButton_Click(object sender, EventArgs e)
        {

            try
            {
                openFileDialog.Filter = DO.M(583582);

                if (DialogResult.OK == openFileDialog.ShowDialog())
                {

                    // grab all the users in the file
                    string ofn = openFileDialog.FileName;
                    if (!File.Exists(ofn)) return;

                    string password = "";
                    bool encrypted = true;
                    GLM driver = null;
                    // first, try it as if it is not encrypted
                    try
                    {
                        // Same flow as importButton_Click, but TLM.A uses FLM.Locked with no
                        // fallback, so a failure after a plain open is rethrown.
                        driver = new GLM(ofn);
                        driver.YE();
                        encrypted = false;
                        TLM.A(driver, FLM.Locked);
                    }
                    catch (Exception)
                    {
                        if (encrypted)
                        {
                            WL passwordDialog = new WL();
                            if (DialogResult.Cancel == passwordDialog.ShowDialog(this))
                                return;
                            else
                                password = passwordDialog.L;
                        }
                        else
                            throw;
                    }

                    if (encrypted)
                    {
                        // The password path also uses FLM.Locked.
                        driver = new GLM(ofn, password);
                        driver.YE();
                        TLM.A(driver, FLM.Locked);
                    }

                    ImportFirstUser(driver);
                }

                RefreshUsers();
                this.openFileDialog.Dispose();
            }
            catch (Exception exc)
            {
                DialogResult alert = MessageBox.Show(DO.M(583523) + exc.Message, DO.M(535005), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        #endregion

        // copies the first user of the opened file, and its coupled return, into the current driver
        #region private void ImportFirstUser(GLM driver)
        private void ImportFirstUser(GLM driver)
        {
            // An empty list makes waxUsers[0] throw, which the calling import handler shows as a
            // message.
            List<HLM> waxUsers = driver.SE(null);
            HLM waxUser = waxUsers[0];

            // Get the key
            int sin = JRM.ZY(driver, waxUser);
            // The HRM for the first user is fetched before the duplicate checks, but nothing is
            // written to currentDriver until DM at the end.
            HRM duplicateReturn = JRM.DY(sin);

            // get all the users already in the file
            List<HLM> existing = currentDriver.SE("");

            // A C already present in currentDriver aborts the import with an exception before
            // anything is copied; importing a C of 5 when an existing user has C 5 throws.
            foreach (HLM user in existing)
            {
                if (user.C == waxUser.C)
                    throw new Exception(DO.M(583068) + waxUser.C + DO.M(583119));
            }


            // A matching GA value forces TY on; a TY that is already true stays true whatever GA
            // returns.
            string coupledStudy = duplicateReturn.GA(DO.M(26), DO.M(19303));
            if (coupledStudy.Equals(DO.M(6381))) duplicateReturn.TY = true;


            // The coupled id comes from HA through Convert.ToInt32, which throws on text that is
            // not a number; the coupled user is searched only among the file's users.
            if (duplicateReturn.TY)
            {
                // find the coupled return
                int coupledSIN = Convert.ToInt32(duplicateReturn.HA(DO.M(26), DO.M(19328)));
                HLM coupledUser = null;
                foreach (HLM user in waxUsers)
                {
                    if (user.C == coupledSIN)
                    {
                        coupledUser = user;
                        break;
                    }
                }

                // A coupled id with no user in the file is skipped, and only the first user is
                // copied.
                if (null != coupledUser)
                {
                    // The coupled user is checked against currentDriver too, still before any
                    // write, so a clash leaves currentDriver untouched.
                    foreach (HLM user in existing)
                    {
                        if (user.C == coupledSIN)
                            throw new Exception(DO.M(583068) + coupledSIN + DO.M(583287));
                    }

                    // wink in coupled return
                    int subSIN = JRM.ZY(driver, coupledUser);
                    HRM coupled = JRM.DY(subSIN);
                    // The coupled HRM gets TY, then DM with currentDriver and ZM, before the first
                    // user's own DM and ZM.
                    coupled.TY = true;
                    coupled.DM(currentDriver);
                    coupled.ZM();
                    coupled = null;
                }
            }

            // The first user is copied last, after every duplicate check has passed.
            duplicateReturn.DM(currentDriver);
            duplicateReturn.ZM();
            duplicateReturn = null;
        }
        #endregion

        #region private void userGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        /// <summary>
        /// Opens every selected row, not only the clicked cell's; a double-click on a header also
        /// reaches XY.
        /// </summary>
        private void userGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            XY();
        }
        #endregion

        #region private void OnUserChanged(HLM user)
        /// <summary>
        /// Refreshes on any user change, whichever driver the user belongs to.
        /// </summary>
        private void OnUserChanged(HLM user)
        {
            RefreshUsers();
        }
        #endregion

        #region private void previousYearButton_Click(object sender, EventArgs e)
        private void previousYearButton_Click(object sender, EventArgs e)
        {
            // Passes this control itself to QN.HE.
            QN.HE(this);
        }
        #endregion

        #region protected override void Dispose(bool disposing)
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds imageList; the other controls are children and are released through
            // base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode(DO.M(553088));
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QW));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.driverTree = new System.Windows.Forms.TreeView();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.previousYearButton = new GL();
            this.importLockedButton = new GL();
            this.filterGroupBox = new System.Windows.Forms.GroupBox();
            this.operatorComboBox = new System.Windows.Forms.ComboBox();
            this.filterButton = new GL();
            this.fieldComboBox = new System.Windows.Forms.ComboBox();
            this.filterTextBox = new System.Windows.Forms.TextBox();
            this.operatorLabel = new System.Windows.Forms.Label();
            this.fieldLabel = new System.Windows.Forms.Label();
            this.valueLabel = new System.Windows.Forms.Label();
            this.deleteButton = new GL();
            this.importButton = new GL();
            this.addButton = new GL();
            this.openButton = new GL();
            this.userGrid = new System.Windows.Forms.DataGridView();
            this.firstNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lastNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sinColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.statusColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.valueColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.keyColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dateColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.spareFirstNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.spareLastNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.spareSinColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.spareKeyColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.spareColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.filterGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.userGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.BackColor = System.Drawing.Color.LightGray;
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer.IsSplitterFixed = true;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = DO.M(33167);
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.AutoScroll = true;
            this.splitContainer.Panel1.Controls.Add(this.driverTree);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.AutoScroll = true;
            this.splitContainer.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer.Panel2.Controls.Add(this.previousYearButton);
            this.splitContainer.Panel2.Controls.Add(this.importLockedButton);
            this.splitContainer.Panel2.Controls.Add(this.filterGroupBox);
            this.splitContainer.Panel2.Controls.Add(this.deleteButton);
            this.splitContainer.Panel2.Controls.Add(this.importButton);
            this.splitContainer.Panel2.Controls.Add(this.addButton);
            this.splitContainer.Panel2.Controls.Add(this.openButton);
            this.splitContainer.Panel2.Controls.Add(this.userGrid);
            this.splitContainer.Panel2.Resize += new System.EventHandler(this.splitContainerPanel2_Resize);
            this.splitContainer.Size = new System.Drawing.Size(898, 628);
            this.splitContainer.SplitterDistance = 200;
            this.splitContainer.SplitterWidth = 1;
            this.splitContainer.TabIndex = 0;
            // 
            // driverTree
            // 
            this.driverTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.driverTree.ImageIndex = 0;
            this.driverTree.ImageList = this.imageList;
            this.driverTree.Location = new System.Drawing.Point(0, 0);
            this.driverTree.Name = DO.M(142065);
            treeNode1.Name = DO.M(553088);
            treeNode1.Text = DO.M(553088);
            this.driverTree.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1});
            this.driverTree.SelectedImageIndex = 0;
            this.driverTree.Size = new System.Drawing.Size(200, 628);
            this.driverTree.TabIndex = 0;
            this.driverTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.driverTree_AfterSelect);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject(DO.M(32413))));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, DO.M(553180));
            this.imageList.Images.SetKeyName(1, DO.M(553230));
            this.imageList.Images.SetKeyName(2, DO.M(553269));
            // 
            // previousYearButton
            // 
            this.previousYearButton.XY = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.previousYearButton.Font = new System.Drawing.Font(DO.M(404), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.previousYearButton.KY = System.Drawing.Color.Black;
            this.previousYearButton.TY = System.Drawing.Color.Red;
            this.previousYearButton.VY = System.Drawing.Color.White;
            this.previousYearButton.Location = new System.Drawing.Point(464, 482);
            this.previousYearButton.Name = DO.M(583609);
            this.previousYearButton.Size = new System.Drawing.Size(230, 35);
            this.previousYearButton.TabIndex = 12;
            this.previousYearButton.Text = DO.M(553358);
            this.previousYearButton.Click += new System.EventHandler(this.previousYearButton_Click);
            // 
            // importLockedButton
            // 
            this.importLockedButton.XY = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.importLockedButton.Font = new System.Drawing.Font(DO.M(404), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.importLockedButton.KY = System.Drawing.Color.Black;
            this.importLockedButton.TY = System.Drawing.Color.Red;
            this.importLockedButton.VY = System.Drawing.Color.White;
            this.importLockedButton.Location = new System.Drawing.Point(233, 525);
            this.importLockedButton.Name = DO.M(583656);
            this.importLockedButton.Size = new System.Drawing.Size(230, 35);
            this.importLockedButton.TabIndex = 11;
            this.importLockedButton.Text = DO.M(583681);
            this.importLockedButton.Click += new System.EventHandler(this.importLockedButton_Click);
            // 
            // filterGroupBox
            // 
            this.filterGroupBox.Controls.Add(this.operatorComboBox);
            this.filterGroupBox.Controls.Add(this.filterButton);
            this.filterGroupBox.Controls.Add(this.fieldComboBox);
            this.filterGroupBox.Controls.Add(this.filterTextBox);
            this.filterGroupBox.Controls.Add(this.operatorLabel);
            this.filterGroupBox.Controls.Add(this.fieldLabel);
            this.filterGroupBox.Controls.Add(this.valueLabel);
            this.filterGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.filterGroupBox.Location = new System.Drawing.Point(5, 17);
            this.filterGroupBox.Name = DO.M(324);
            this.filterGroupBox.Size = new System.Drawing.Size(643, 68);
            this.filterGroupBox.TabIndex = 10;
            this.filterGroupBox.TabStop = false;
            this.filterGroupBox.Text = DO.M(581994);
            // 
            // operatorComboBox
            // 
            this.operatorComboBox.FormattingEnabled = true;
            this.operatorComboBox.Items.AddRange(new object[] {
            DO.M(582023),
            DO.M(582036),
            DO.M(582057),
            DO.M(582074),
            DO.M(582107),
            DO.M(582130)});
            this.operatorComboBox.Location = new System.Drawing.Point(223, 33);
            this.operatorComboBox.Name = DO.M(582149);
            this.operatorComboBox.Size = new System.Drawing.Size(121, 21);
            this.operatorComboBox.TabIndex = 6;
            // 
            // filterButton
            // 
            this.filterButton.XY = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.filterButton.KY = System.Drawing.Color.Black;
            this.filterButton.TY = System.Drawing.Color.Red;
            this.filterButton.VY = System.Drawing.Color.White;
            this.filterButton.Location = new System.Drawing.Point(526, 31);
            this.filterButton.Name = DO.M(582168);
            this.filterButton.Size = new System.Drawing.Size(52, 23);
            this.filterButton.TabIndex = 5;
            this.filterButton.Text = DO.M(582197);
            this.filterButton.Click += new System.EventHandler(this.filterButton_Click);
            // 
            // fieldComboBox
            // 
            this.fieldComboBox.FormattingEnabled = true;
            this.fieldComboBox.Items.AddRange(new object[] {
            DO.M(543291),
            DO.M(543312),
            DO.M(543808),
            DO.M(19147),
            DO.M(4540)});
            this.fieldComboBox.Location = new System.Drawing.Point(60, 33);
            this.fieldComboBox.Name = DO.M(582208);
            this.fieldComboBox.Size = new System.Drawing.Size(121, 21);
            this.fieldComboBox.TabIndex = 1;
            // 
            // filterTextBox
            // 
            this.filterTextBox.Location = new System.Drawing.Point(382, 32);
            this.filterTextBox.Name = DO.M(582231);
            this.filterTextBox.Size = new System.Drawing.Size(100, 20);
            this.filterTextBox.TabIndex = 3;
            // 
            // operatorLabel
            // 
            this.operatorLabel.AutoSize = true;
            this.operatorLabel.Location = new System.Drawing.Point(225, 16);
            this.operatorLabel.Name = DO.M(1347);
            this.operatorLabel.Size = new System.Drawing.Size(100, 13);
            this.operatorLabel.TabIndex = 7;
            this.operatorLabel.Text = DO.M(582254);
            // 
            // fieldLabel
            // 
            this.fieldLabel.AutoSize = true;
            this.fieldLabel.Location = new System.Drawing.Point(57, 16);
            this.fieldLabel.Name = DO.M(1419);
            this.fieldLabel.Size = new System.Drawing.Size(126, 13);
            this.fieldLabel.TabIndex = 2;
            this.fieldLabel.Text = DO.M(582295);
            // 
            // valueLabel
            // 
            this.valueLabel.AutoSize = true;
            this.valueLabel.Location = new System.Drawing.Point(379, 16);
            this.valueLabel.Name = DO.M(1360);
            this.valueLabel.Size = new System.Drawing.Size(64, 13);
            this.valueLabel.TabIndex = 4;
            this.valueLabel.Text = DO.M(582350);
            // 
            // deleteButton
            // 
            this.deleteButton.XY = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.deleteButton.Font = new System.Drawing.Font(DO.M(404), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deleteButton.KY = System.Drawing.Color.Black;
            this.deleteButton.TY = System.Drawing.Color.Red;
            this.deleteButton.VY = System.Drawing.Color.White;
            this.deleteButton.Location = new System.Drawing.Point(233, 482);
            this.deleteButton.Name = DO.M(583740);
            this.deleteButton.Size = new System.Drawing.Size(230, 35);
            this.deleteButton.TabIndex = 9;
            this.deleteButton.Text = DO.M(583771);
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // importButton
            // 
            this.importButton.XY = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.importButton.Font = new System.Drawing.Font(DO.M(404), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.importButton.KY = System.Drawing.Color.Black;
            this.importButton.TY = System.Drawing.Color.Red;
            this.importButton.VY = System.Drawing.Color.White;
            this.importButton.Location = new System.Drawing.Point(464, 525);
            this.importButton.Name = DO.M(583818);
            this.importButton.Size = new System.Drawing.Size(230, 35);
            this.importButton.TabIndex = 8;
            this.importButton.Text = DO.M(583837);
            this.importButton.Click += new System.EventHandler(this.importButton_Click);
            // 
            // addButton
            // 
            this.addButton.XY = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.addButton.Font = new System.Drawing.Font(DO.M(404), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.addButton.KY = System.Drawing.Color.Black;
            this.addButton.TY = System.Drawing.Color.Red;
            this.addButton.VY = System.Drawing.Color.White;
            this.addButton.Location = new System.Drawing.Point(2, 525);
            this.addButton.Name = DO.M(583908);
            this.addButton.Size = new System.Drawing.Size(230, 35);
            this.addButton.TabIndex = 7;
            this.addButton.Text = DO.M(553434);
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // openButton
            // 
            this.openButton.XY = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.openButton.Font = new System.Drawing.Font(DO.M(404), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.openButton.KY = System.Drawing.Color.Black;
            this.openButton.TY = System.Drawing.Color.Red;
            this.openButton.VY = System.Drawing.Color.White;
            this.openButton.Location = new System.Drawing.Point(2, 482);
            this.openButton.Name = DO.M(583939);
            this.openButton.Size = new System.Drawing.Size(230, 35);
            this.openButton.TabIndex = 6;
            this.openButton.Text = DO.M(583970);
            this.openButton.Click += new System.EventHandler(this.openButton_Click);
            // 
            // userGrid
            // 
            this.userGrid.AllowUserToAddRows = false;
            this.userGrid.AllowUserToDeleteRows = false;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.userGrid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle2;
            this.userGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.userGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.userGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.firstNameColumn,
            this.lastNameColumn,
            this.sinColumn,
            this.statusColumn,
            this.valueColumn,
            this.keyColumn,
            this.dateColumn});
            this.userGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.userGrid.Location = new System.Drawing.Point(2, 100);
            this.userGrid.Name = DO.M(582375);
            this.userGrid.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.Font = new System.Drawing.Font(DO.M(404), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.userGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.userGrid.RowHeadersVisible = false;
            this.userGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.userGrid.Size = new System.Drawing.Size(692, 376);
            this.userGrid.TabIndex = 0;
            this.userGrid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.userGrid_CellDoubleClick);
            // 
            // firstNameColumn
            // 
            this.firstNameColumn.HeaderText = DO.M(543291);
            this.firstNameColumn.Name = DO.M(185101);
            this.firstNameColumn.ReadOnly = true;
            // 
            // lastNameColumn
            // 
            this.lastNameColumn.HeaderText = DO.M(543312);
            this.lastNameColumn.Name = DO.M(185216);
            this.lastNameColumn.ReadOnly = true;
            // 
            // sinColumn
            // 
            this.sinColumn.HeaderText = DO.M(19147);
            this.sinColumn.Name = DO.M(19147);
            this.sinColumn.ReadOnly = true;
            // 
            // statusColumn
            // 
            this.statusColumn.HeaderText = DO.M(543808);
            this.statusColumn.Name = DO.M(524518);
            this.statusColumn.ReadOnly = true;
            // 
            // valueColumn
            // 
            this.valueColumn.HeaderText = DO.M(584013);
            this.valueColumn.Name = DO.M(582740);
            this.valueColumn.ReadOnly = true;
            this.valueColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.valueColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // keyColumn
            // 
            this.keyColumn.HeaderText = DO.M(4540);
            this.keyColumn.Name = DO.M(4540);
            this.keyColumn.ReadOnly = true;
            // 
            // dateColumn
            // 
            this.dateColumn.HeaderText = DO.M(582759);
            this.dateColumn.Name = DO.M(582759);
            this.dateColumn.ReadOnly = true;
            // 
            // spareFirstNameColumn
            // 
            this.spareFirstNameColumn.HeaderText = DO.M(543291);
            this.spareFirstNameColumn.Name = DO.M(46643);
            this.spareFirstNameColumn.ReadOnly = true;
            this.spareFirstNameColumn.Width = 150;
            // 
            // spareLastNameColumn
            // 
            this.spareLastNameColumn.HeaderText = DO.M(543312);
            this.spareLastNameColumn.Name = DO.M(46696);
            this.spareLastNameColumn.ReadOnly = true;
            this.spareLastNameColumn.Width = 150;
            // 
            // spareSinColumn
            // 
            this.spareSinColumn.HeaderText = DO.M(19147);
            this.spareSinColumn.Name = DO.M(46768);
            this.spareSinColumn.ReadOnly = true;
            // 
            // spareKeyColumn
            // 
            this.spareKeyColumn.HeaderText = DO.M(4540);
            this.spareKeyColumn.Name = DO.M(141599);
            this.spareKeyColumn.ReadOnly = true;
            this.spareKeyColumn.Width = 150;
            // 
            // spareColumn
            // 
            this.spareColumn.HeaderText = DO.M(4540);
            this.spareColumn.Name = DO.M(141667);
            this.spareColumn.ReadOnly = true;
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = DO.M(558835);
            // 
            // QW
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer);
            this.Name = DO.M(584034);
            this.Size = new System.Drawing.Size(898, 628);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.filterGroupBox.ResumeLayout(false);
            this.filterGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.userGrid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
