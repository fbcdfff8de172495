/*
 * Describes page geometry and drawing targets for output that goes either to a printer through
 * GDI+ or to a PDF page through PDFsharp. YD measures a page, either from the printer's device
 * capabilities or from the PdfPage that MD carries with its XGraphics. PD wraps whichever of the
 * two graphics objects is in use, so drawing code can call one surface.
 */
namespace A {
    using System;
    using System.Drawing;
    using PdfSharp.Drawing;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;
    using System.Drawing.Printing;

    /// <summary>
    /// Holds page metrics, in hundredths of an inch for print: N and W are the physical offsets, Q
    /// and L the physical size, R and D the right and bottom edges of the printable area, and C the
    /// margin rectangle.
    /// </summary>
    public class YD {
        private const int PHYSICALOFFSETX = 112;
        private const int PHYSICALOFFSETY = 113;
        private const int PHYSICALWIDTH = 110;
        private const int PHYSICALHEIGHT = 111;
        private const int HORZRES = 8;
        private const int VERTRES = 10;
        readonly public Rectangle C;
        readonly public int N;
        readonly public int W;
        readonly public int Q;
        readonly public int L;
        readonly public int R;
        readonly public int D;

        [DllImport("gdi32.dll", EntryPoint = "GetDeviceCaps")]
        static extern int GetDeviceCaps(IntPtr hdc, int index);

        public YD(PrintPageEventArgs args) {
            IntPtr hdc = args.Graphics.GetHdc();

            this.N = GetDeviceCaps(hdc, PHYSICALOFFSETX);
            this.W = GetDeviceCaps(hdc, PHYSICALOFFSETY);
            this.Q = GetDeviceCaps(hdc, PHYSICALWIDTH);
            this.L = GetDeviceCaps(hdc, PHYSICALHEIGHT);

            this.R = GetDeviceCaps(hdc, HORZRES);
            this.D = GetDeviceCaps(hdc, VERTRES);

            args.Graphics.ReleaseHdc(hdc);
            // Device pixels become hundredths of an inch, truncated by the casts: at 600 dpi, an
            // offset of 50 pixels plus a resolution of 4800 pixels gives (50 + 4800) * 100 / 600 =
            // 808.
            this.R = (int)((this.N + this.R) * 100.0 / args.Graphics.DpiX);
            this.D = (int)((this.W + this.D) * 100.0 / args.Graphics.DpiY);
            this.N = (int)(this.N * 100.0 / args.Graphics.DpiX);
            this.W = (int)(this.W * 100.0 / args.Graphics.DpiY);
            this.Q = (int)(this.Q * 100.0 / args.Graphics.DpiX);
            this.L = (int)(this.L * 100.0 / args.Graphics.DpiY);

            this.C = args.MarginBounds;
            // MarginBounds is measured from the physical page edge, so shifting it by the offset
            // moves its origin to the printable area.
            this.C.Offset(-this.N, -this.W);
        }

        public YD(MD page) {
            this.R = (int)page.A.Width;
            this.D = (int)page.A.Height;

            this.N = 0;
            this.W = 0;
            this.Q = (int)page.A.Width;
            this.L = (int)page.A.Height;

            // PDF pages get no offset, and the margin rectangle is a fixed 612 by 792 whatever the
            // page size.
            this.C = new Rectangle(0, 0, 612, 792);
        }
    }

    public class MD {
        public bool U;
        public PdfSharp.Drawing.XGraphics M;
        public PdfSharp.Pdf.PdfPage A;
        public MD(PdfSharp.Drawing.XGraphics graphics, PdfSharp.Pdf.PdfPage page) {
            this.U = false;
            this.M = graphics;
            this.A = page;
        }
    }

    /// <summary>
    /// Each constructor sets exactly one of U and M, and M being null selects the GDI+ path in
    /// every method.
    /// </summary>
    public class PD : MP {
        public System.Drawing.Graphics U;
        public PdfSharp.Drawing.XGraphics M;

        public PD(System.Drawing.Graphics graphics) {
            this.U = graphics;
            this.M = null;
        }

        public PD(PdfSharp.Drawing.XGraphics graphics) {
            this.U = null;
            this.M = graphics;
        }

        public void A() {
            if (this.M == null)
                this.U.Clear(System.Drawing.Color.White);
        }

        public void K() {
            if (this.M == null)
                this.U.Dispose();
            else
                this.M.Dispose();
        }

        /// <summary>
        /// On the PDF path the supplied pen is ignored, and a one-unit pen of a fixed named color
        /// is used instead.
        /// </summary>
        public void S(Pen pen, PointF from, PointF to) {
            if (this.M == null)
                this.U.DrawLine(pen, from, to);
            else
                this.M.DrawLine(new XPen(XColor.FromName(DO.M(629314)), 1), from, to);
        }

    }
}
