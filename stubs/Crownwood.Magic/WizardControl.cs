// Stand-in for the Crownwood.Magic control library (not served by any registry): a wizard built on
// Windows Forms (header, hidden-tab page area, Back/Next/Finish/Cancel/Help buttons), with only the
// members the 003_A front end calls.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Crownwood.Magic.Controls
{
    /// <summary>One wizard step. Inactive pages are passed over by Next and Back.</summary>
    public class WizardPage : TabPage
    {
        private bool isActive = true;
        private bool fullPage;
        private string captionTitle = "";
        private string subTitle = "";

        public bool IsActive
        {
            get { return isActive; }
            set { isActive = value; }
        }

        /// <summary>A full page hides the wizard's header while it is shown.</summary>
        public bool FullPage
        {
            get { return fullPage; }
            set { fullPage = value; Changed(); }
        }

        public string CaptionTitle
        {
            get { return captionTitle; }
            set { captionTitle = value ?? ""; Changed(); }
        }

        public string SubTitle
        {
            get { return subTitle; }
            set { subTitle = value ?? ""; Changed(); }
        }

        private void Changed()
        {
            WizardControl wizard = Parent == null ? null : Parent.Parent as WizardControl;
            if (wizard != null)
            {
                wizard.UpdateState();
            }
        }
    }

    /// <summary>The pages of a wizard, in step order.</summary>
    public class WizardPageList : IEnumerable
    {
        private readonly WizardControl wizard;

        internal WizardPageList(WizardControl wizard)
        {
            this.wizard = wizard;
        }

        public int Count
        {
            get { return wizard.TabControl.TabPages.Count; }
        }

        public WizardPage this[int index]
        {
            get { return (WizardPage)wizard.TabControl.TabPages[index]; }
        }

        public WizardPage Add(WizardPage page)
        {
            wizard.Programmatic(delegate { wizard.TabControl.TabPages.Add(page); });
            return page;
        }

        public void AddRange(WizardPage[] values)
        {
            wizard.Programmatic(delegate { wizard.TabControl.TabPages.AddRange(values); });
        }

        public void Remove(WizardPage page)
        {
            wizard.Programmatic(delegate { wizard.TabControl.TabPages.Remove(page); });
        }

        public void Insert(int index, WizardPage page)
        {
            wizard.Programmatic(delegate { wizard.TabControl.TabPages.Insert(index, page); });
        }

        public int IndexOf(WizardPage page)
        {
            return wizard.TabControl.TabPages.IndexOf(page);
        }

        public bool Contains(WizardPage page)
        {
            return wizard.TabControl.TabPages.Contains(page);
        }

        public IEnumerator GetEnumerator()
        {
            return wizard.TabControl.TabPages.GetEnumerator();
        }
    }

    /// <summary>
    /// Shows one page at a time. Next and Back raise NextClick/BackClick (cancellable) and then
    /// move to the next/previous active page; every page change raises WizardPageEnter. A button
    /// whose Enable/Show status is Default follows the position.
    /// </summary>
    public class WizardControl : UserControl
    {
        public enum Status
        {
            Default,
            Yes,
            No
        }

        public delegate void WizardPageHandler(WizardPage wp, WizardControl wc);

        public event CancelEventHandler NextClick;
        public event CancelEventHandler BackClick;
        public event EventHandler FinishClick;
        public event EventHandler CancelClick;
        public event WizardPageHandler WizardPageEnter;

        private readonly TabControl tabControl = new TabControl();
        private readonly WizardPageList wizardPages;
        private readonly Panel header = new Panel();
        private readonly Label titleLabel = new Label();
        private readonly Label subTitleLabel = new Label();
        private readonly PictureBox pictureBox = new PictureBox();
        private readonly FlowLayoutPanel buttonPanel = new FlowLayoutPanel();
        private readonly Button backButton = new Button();
        private readonly Button nextButton = new Button();
        private readonly Button finishButton = new Button();
        private readonly Button cancelButton = new Button();
        private readonly Button helpButton = new Button();
        private string title = "";
        private WizardPage shownPage;
        private bool moving;
        private Status enableBack, enableNext, enableFinish, enableCancel, enableHelp;
        private Status showBack, showNext, showFinish, showCancel, showHelp;

        public WizardControl()
        {
            wizardPages = new WizardPageList(this);

            // The page tabs are hidden: the pages change only through the buttons or SelectedIndex.
            tabControl.Dock = DockStyle.Fill;
            tabControl.Appearance = TabAppearance.FlatButtons;
            tabControl.SizeMode = TabSizeMode.Fixed;
            tabControl.ItemSize = new Size(0, 1);
            tabControl.Selecting += delegate(object sender, TabControlCancelEventArgs e) { e.Cancel = !moving; };
            tabControl.SelectedIndexChanged += delegate { UpdateState(); };

            titleLabel.Font = new Font(Font, FontStyle.Bold);
            titleLabel.SetBounds(8, 6, 500, 20);
            titleLabel.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            subTitleLabel.SetBounds(24, 28, 484, 32);
            subTitleLabel.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            pictureBox.Dock = DockStyle.Right;
            pictureBox.Width = 64;
            header.Dock = DockStyle.Top;
            header.Height = 64;
            header.BackColor = SystemColors.Window;
            header.Controls.Add(titleLabel);
            header.Controls.Add(subTitleLabel);
            header.Controls.Add(pictureBox);

            buttonPanel.Dock = DockStyle.Bottom;
            buttonPanel.Height = 36;
            buttonPanel.FlowDirection = FlowDirection.RightToLeft;
            buttonPanel.Padding = new Padding(4);
            helpButton.Text = "Help";
            cancelButton.Text = "Cancel";
            finishButton.Text = "Finish";
            nextButton.Text = "Next >";
            backButton.Text = "< Back";
            buttonPanel.Controls.AddRange(new Control[] { helpButton, cancelButton, finishButton, nextButton, backButton });
            backButton.Click += delegate { Navigate(-1, BackClick); };
            nextButton.Click += delegate { Navigate(1, NextClick); };
            finishButton.Click += delegate { if (FinishClick != null) FinishClick(this, EventArgs.Empty); };
            cancelButton.Click += delegate { if (CancelClick != null) CancelClick(this, EventArgs.Empty); };

            Controls.Add(tabControl);
            Controls.Add(header);
            Controls.Add(buttonPanel);
            UpdateState();
        }

        public WizardPageList WizardPages
        {
            get { return wizardPages; }
        }

        /// <summary>The control that holds the pages.</summary>
        public TabControl TabControl
        {
            get { return tabControl; }
        }

        public int SelectedIndex
        {
            get { return tabControl.SelectedIndex; }
            set { Programmatic(delegate { tabControl.SelectedIndex = value; }); }
        }

        public string Title
        {
            get { return title; }
            set { title = value ?? ""; UpdateState(); }
        }

        public Image Picture
        {
            get { return pictureBox.Image; }
            set { pictureBox.Image = value; }
        }

        public Button BackButton { get { return backButton; } }
        public Button NextButton { get { return nextButton; } }
        public Button FinishButton { get { return finishButton; } }
        public Button CancelButton { get { return cancelButton; } }
        public Button HelpButton { get { return helpButton; } }

        public Status EnableBackButton { get { return enableBack; } set { enableBack = value; UpdateState(); } }
        public Status EnableNextButton { get { return enableNext; } set { enableNext = value; UpdateState(); } }
        public Status EnableFinishButton { get { return enableFinish; } set { enableFinish = value; UpdateState(); } }
        public Status EnableCancelButton { get { return enableCancel; } set { enableCancel = value; UpdateState(); } }
        public Status EnableHelpButton { get { return enableHelp; } set { enableHelp = value; UpdateState(); } }
        public Status ShowBackButton { get { return showBack; } set { showBack = value; UpdateState(); } }
        public Status ShowNextButton { get { return showNext; } set { showNext = value; UpdateState(); } }
        public Status ShowFinishButton { get { return showFinish; } set { showFinish = value; UpdateState(); } }
        public Status ShowCancelButton { get { return showCancel; } set { showCancel = value; UpdateState(); } }
        public Status ShowHelpButton { get { return showHelp; } set { showHelp = value; UpdateState(); } }

        /// <summary>Index of the nearest active page from the selected one in the given direction, or -1.</summary>
        private int Step(int direction)
        {
            for (int index = SelectedIndex + direction; index >= 0 && index < wizardPages.Count; index += direction)
            {
                if (wizardPages[index].IsActive)
                {
                    return index;
                }
            }
            return -1;
        }

        private void Navigate(int direction, CancelEventHandler handler)
        {
            CancelEventArgs e = new CancelEventArgs();
            if (handler != null)
            {
                handler(this, e);
            }
            int index = Step(direction);
            if (!e.Cancel && index != -1)
            {
                SelectedIndex = index;
            }
        }

        /// <summary>Runs a page change made by code (not by the user clicking a hidden tab), then refreshes.</summary>
        internal void Programmatic(MethodInvoker change)
        {
            bool wasMoving = moving;
            moving = true;
            try
            {
                change();
            }
            finally
            {
                moving = wasMoving;
            }
            UpdateState();
        }

        private static bool Resolve(Status status, bool byDefault)
        {
            return status == Status.Default ? byDefault : status == Status.Yes;
        }

        /// <summary>Refreshes header texts and buttons, and raises WizardPageEnter on a page change.</summary>
        internal void UpdateState()
        {
            WizardPage page = tabControl.SelectedTab as WizardPage;
            if (page != shownPage)
            {
                shownPage = page;
                if (page != null && WizardPageEnter != null)
                {
                    WizardPageEnter(page, this);
                }
            }
            bool hasPrevious = Step(-1) != -1;
            bool hasNext = Step(1) != -1;
            header.Visible = page == null || !page.FullPage;
            titleLabel.Text = page != null && page.CaptionTitle.Length > 0 ? page.CaptionTitle : title;
            subTitleLabel.Text = page != null ? page.SubTitle : "";
            backButton.Enabled = Resolve(enableBack, hasPrevious);
            nextButton.Enabled = Resolve(enableNext, hasNext);
            finishButton.Enabled = Resolve(enableFinish, !hasNext);
            cancelButton.Enabled = Resolve(enableCancel, true);
            helpButton.Enabled = Resolve(enableHelp, true);
            backButton.Visible = Resolve(showBack, true);
            nextButton.Visible = Resolve(showNext, true);
            finishButton.Visible = Resolve(showFinish, true);
            cancelButton.Visible = Resolve(showCancel, true);
            helpButton.Visible = Resolve(showHelp, false);
        }
    }
}
