// Stand-in for the Crownwood.Magic control library (not served by any registry): a docking manager
// that shows each content in a captioned panel docked at an edge of the host form, with a splitter,
// with only the members the 003_A front end calls.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Crownwood.Magic.Common;

namespace Crownwood.Magic.Docking
{
    /// <summary>Where a content is placed.</summary>
    public enum State
    {
        DockTop,
        DockBottom,
        DockLeft,
        DockRight
    }

    /// <summary>A control handed to the docking manager, with its title and sizes.</summary>
    public class Content
    {
        private string fullTitle;

        internal Content(Control control, string title)
        {
            Control = control;
            FullTitle = title;
            CloseButton = true;
            DisplaySize = new Size(200, 200);
            AutoHideSize = DisplaySize;
        }

        public Control Control { get; private set; }
        /// <summary>The caption text; setting it renames the docked window's caption.</summary>
        public string FullTitle
        {
            get { return fullTitle; }
            set
            {
                fullTitle = value;
                if (ParentWindowContent != null)
                {
                    ParentWindowContent.Caption.Text = value;
                }
            }
        }
        public Size DisplaySize { get; set; }
        public Point DisplayLocation { get; set; }
        public Size AutoHideSize { get; set; }
        public bool CloseButton { get; set; }

        /// <summary>The window that shows this content, once it is docked.</summary>
        internal WindowContent ParentWindowContent { get; set; }
    }

    /// <summary>The contents of a docking manager.</summary>
    public class ContentList : IEnumerable
    {
        private readonly DockingManager manager;
        private readonly ArrayList contents = new ArrayList();

        internal ContentList(DockingManager manager)
        {
            this.manager = manager;
        }

        public Content this[int index]
        {
            get { return (Content)contents[index]; }
        }

        public Content Add(Control control, string title)
        {
            Content content = new Content(control, title);
            contents.Add(content);
            return content;
        }

        public IEnumerator GetEnumerator()
        {
            return contents.GetEnumerator();
        }
    }

    /// <summary>A docked panel: a caption (with a close button when the content allows it) over the content.</summary>
    public class WindowContent : Panel
    {
        internal readonly Label Caption = new Label();
        private readonly Button closeButton = new Button();
        internal readonly Splitter Splitter = new Splitter();

        internal WindowContent(DockingManager manager, Content content, DockStyle dock)
        {
            Content = content;
            RedockAllowed = true;
            Dock = dock;
            Size = content.DisplaySize;
            Caption.Dock = DockStyle.Top;
            Caption.Height = 24;
            Caption.Text = content.FullTitle;
            Caption.Font = manager.CaptionFont;
            Caption.BackColor = SystemColors.ActiveCaption;
            Caption.ForeColor = manager.InactiveTextColor;
            // The caption shows the active text colour while the focus is inside the window.
            Enter += delegate { Caption.ForeColor = manager.ActiveTextColor; };
            Leave += delegate { Caption.ForeColor = manager.InactiveTextColor; };
            closeButton.Text = "x";
            closeButton.Dock = DockStyle.Right;
            closeButton.Width = 24;
            closeButton.Visible = content.CloseButton;
            closeButton.Click += delegate { manager.HideContent(content); };
            Caption.Controls.Add(closeButton);
            content.Control.Dock = DockStyle.Fill;
            Controls.Add(content.Control);
            Controls.Add(Caption);
            Splitter.Dock = dock;
        }

        public Content Content { get; private set; }

        /// <summary>Whether the user may move the window to another edge.</summary>
        public bool RedockAllowed { get; set; }
    }

    /// <summary>
    /// Docks contents at the edges of a host control, between the outer controls (such as tool and
    /// status bars, which stay outermost) and the inner control (which fills the rest).
    /// </summary>
    public class DockingManager
    {
        private readonly ContainerControl container;
        private readonly ContentList contents;

        public DockingManager(ContainerControl container, VisualStyle style)
        {
            this.container = container;
            contents = new ContentList(this);
            CaptionFont = SystemFonts.CaptionFont;
            ActiveTextColor = SystemColors.ActiveCaptionText;
            InactiveTextColor = SystemColors.InactiveCaptionText;
        }

        public ContentList Contents { get { return contents; } }
        public Control InnerControl { get; set; }
        public Control OuterControl { get; set; }
        public Font CaptionFont { get; set; }
        public Color ActiveTextColor { get; set; }
        public Color InactiveTextColor { get; set; }

        /// <summary>Docks the content at the edge the state names and shows it.</summary>
        public WindowContent AddContentWithState(Content content, State state)
        {
            DockStyle dock = state == State.DockTop ? DockStyle.Top
                : state == State.DockBottom ? DockStyle.Bottom
                : state == State.DockRight ? DockStyle.Right
                : DockStyle.Left;
            WindowContent window = new WindowContent(this, content, dock);
            content.ParentWindowContent = window;
            // Windows Forms docks children from the highest index down: the window and its splitter go
            // just below the outer control, so the outer control keeps its edge and the inner control fills the rest.
            int index = container.Controls.Count;
            if (OuterControl != null && OuterControl.Parent == container)
            {
                index = container.Controls.GetChildIndex(OuterControl);
            }
            container.Controls.Add(window);
            container.Controls.Add(window.Splitter);
            container.Controls.SetChildIndex(window, index);
            container.Controls.SetChildIndex(window.Splitter, index);
            if (InnerControl != null && InnerControl.Parent == container)
            {
                container.Controls.SetChildIndex(InnerControl, 0);
            }
            return window;
        }

        public void ShowAllContents()
        {
            foreach (Content content in contents)
            {
                ShowContent(content);
            }
        }

        public void HideAllContents()
        {
            foreach (Content content in contents)
            {
                HideContent(content);
            }
        }

        private void ShowContent(Content content)
        {
            SetVisible(content, true);
        }

        internal void HideContent(Content content)
        {
            SetVisible(content, false);
        }

        private static void SetVisible(Content content, bool visible)
        {
            WindowContent window = content.ParentWindowContent;
            if (window == null)
            {
                return;
            }
            window.Visible = visible;
            window.Splitter.Visible = visible;
        }
    }
}
