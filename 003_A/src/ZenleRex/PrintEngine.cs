// Stand-ins for the form print engine (ZenleRex.PrintEngine) that the e-file print dialog
// (FormsManager/StudioFEDPrintDialog) uses and the first commit does not hold: its bottom button bar
// (also the schedule window's, Lib/AlabamaJournal), its coloured button, the
// printable area of a page, and the form renderer, which (as the other renderers here) draws nothing.
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using PdfSharp.Drawing;

namespace ZenleRex.PrintEngine
{
    /// <summary>The bar docked at the bottom of a tool window: its Next (or Close) and Cancel buttons.</summary>
    public class JFButton : Panel
    {
        private readonly Button nextClose = new Button();
        private readonly Button cancel = new Button();

        public JFButton()
        {
            cancel.Text = "Cancel";
            cancel.Dock = DockStyle.Right;
            nextClose.Text = "Close";
            nextClose.Dock = DockStyle.Right;
            Controls.Add(nextClose);
            Controls.Add(cancel);
            nextClose.Click += (s, e) => { if (NextCloseClick != null) NextCloseClick(this, e); };
            cancel.Click += (s, e) => { if (CancelClick != null) CancelClick(this, e); };
        }

        public event System.EventHandler NextCloseClick;

        public event System.EventHandler CancelClick;

        /// <summary>True when the first button moves on (Next) rather than closing.</summary>
        public bool NextButton
        {
            get { return nextClose.Text == "Next"; }
            set { nextClose.Text = value ? "Next" : "Close"; }
        }
    }

    /// <summary>A flat coloured button: face, border, text, and the border colour under the mouse.</summary>
    public class NVGraphicalButton : Button
    {
        private Color borderColor = Color.Black;

        public NVGraphicalButton()
        {
            FlatStyle = FlatStyle.Flat;
        }

        public Color ButtonColor { get { return BackColor; } set { BackColor = value; } }

        public Color TextColor { get { return ForeColor; } set { ForeColor = value; } }

        public Color BorderColor { get { return borderColor; } set { borderColor = value; FlatAppearance.BorderColor = value; } }

        public Color HighlightColor { get { return FlatAppearance.MouseOverBackColor; } set { FlatAppearance.MouseOverBackColor = value; } }
    }

    /// <summary>The printable area of the page being printed, in hundredths of an inch.</summary>
    public class PrintParams
    {
        public PrintParams(PrintPageEventArgs e)
        {
            RectangleF area = e.PageSettings.PrintableArea;
            Width = area.Width;
            Height = area.Height;
        }

        public float Width { get; private set; }

        public float Height { get; private set; }
    }

    /// <summary>The renderer of one form page of a return (layout file at a path), on a width x height grid.</summary>
    public class GraphicalStateManager
    {
        public GraphicalStateManager(global::A.HRM taxReturn, int page, int width, int height, int offset, string layoutPath, bool print)
        {
        }

        public void Create()
        {
        }

        public void Blit(Graphics graphics, int x, int y)
        {
        }

        public void Blit(XGraphics graphics, int x, int y)
        {
        }
    }
}
