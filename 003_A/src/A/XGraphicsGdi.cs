// Overloads of PDFsharp's GDI+ build that the PDF output calls (PointF and Rectangle arguments, a GDI+
// image), mapped onto the core build's XPoint/XRect/stream forms of PDFsharp 6.2.4.
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using PdfSharp.Drawing;

namespace A {
    internal static class XGraphicsGdi {
        public static void DrawString(this XGraphics graphics, string text, XFont font, XBrush brush, PointF point) {
            graphics.DrawString(text, font, brush, new XPoint(point.X, point.Y));
        }

        public static void DrawLine(this XGraphics graphics, XPen pen, PointF from, PointF to) {
            graphics.DrawLine(pen, new XPoint(from.X, from.Y), new XPoint(to.X, to.Y));
        }

        public static void DrawImage(this XGraphics graphics, XImage image, Rectangle area) {
            graphics.DrawImage(image, new XRect(area.X, area.Y, area.Width, area.Height));
        }

        /// <summary>The image as PNG, so the PDF keeps its pixels losslessly.</summary>
        public static XImage FromGdiPlusImage(Image image) {
            MemoryStream stream = new MemoryStream();
            image.Save(stream, ImageFormat.Png);
            stream.Position = 0;
            return XImage.FromStream(stream);
        }
    }
}
