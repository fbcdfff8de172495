// Stand-in for the Crownwood.Magic control library (not served by any registry): a glass-look button
// drawn on a Windows Forms button, with only the members the 003_A front end calls.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Crownwood.Magic.Controls
{
    /// <summary>
    /// A button painted as glass: its back colour with a shine over the upper half, a glow while the
    /// mouse is over it, an inner border, and a focus border in the alternative colour.
    /// </summary>
    public class GlassButton : Button
    {
        private bool hot;

        public GlassButton()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            ShineColor = Color.White;
            GlowColor = Color.FromArgb(141, 189, 255);
            InnerBorderColor = Color.Black;
            AlternativeFocusBorderColor = Color.Black;
        }

        public Color ShineColor { get; set; }
        public Color GlowColor { get; set; }
        public Color InnerBorderColor { get; set; }
        public Color AlternativeFocusBorderColor { get; set; }

        protected override void OnMouseEnter(EventArgs e)
        {
            hot = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            hot = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle bounds = new Rectangle(0, 0, Width - 1, Height - 1);
            if (bounds.Width < 2 || bounds.Height < 2)
            {
                return;
            }
            g.Clear(Parent != null ? Parent.BackColor : SystemColors.Control);
            using (SolidBrush back = new SolidBrush(Enabled ? BackColor : SystemColors.Control))
            {
                g.FillRectangle(back, bounds);
            }
            if (hot && Enabled)
            {
                using (SolidBrush glow = new SolidBrush(Color.FromArgb(96, GlowColor)))
                {
                    g.FillRectangle(glow, bounds);
                }
            }
            Rectangle upper = new Rectangle(bounds.X, bounds.Y, bounds.Width, bounds.Height / 2);
            using (LinearGradientBrush shine = new LinearGradientBrush(upper, Color.FromArgb(150, ShineColor), Color.FromArgb(40, ShineColor), LinearGradientMode.Vertical))
            {
                g.FillRectangle(shine, upper);
            }
            using (Pen inner = new Pen(InnerBorderColor))
            {
                g.DrawRectangle(inner, Rectangle.Inflate(bounds, -1, -1));
            }
            using (Pen outer = new Pen(Focused ? AlternativeFocusBorderColor : ControlPaint.Dark(BackColor)))
            {
                g.DrawRectangle(outer, bounds);
            }
            TextRenderer.DrawText(g, Text, Font, bounds, Enabled ? ForeColor : SystemColors.GrayText,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }
    }
}
