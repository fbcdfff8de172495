/*
 * Draws a pie chart with a legend and percentage labels onto a GDI+ Graphics at a fixed location
 * and size. S turns the values into integer slice angles starting at 180 degrees and fills each
 * slice from a fixed color table. Some slices are pulled out and given a stacked hatched rim, and
 * each slice gets a legend entry and a percent label.
 */
namespace A {
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    public class ED {
        private Point location;
        private System.Drawing.Size size;

        public ED(Point location, System.Drawing.Size size) {
            this.location = location;
            this.size = size;
        }

        /// <summary>
        /// Holds fourteen RGB rows, one per slice in order, so values may hold at most fourteen
        /// entries; labels needs at least as many entries as values.
        /// </summary>
        private static int[,] sliceColors = new int[,] {
                			{ 178, 160, 200 },
							{ 81, 198, 4 },
							{ 252, 239, 59 },
							{ 166, 152, 243 },
							{ 250, 146, 40 },
							{ 139, 216, 187 },
							{ 198, 243, 38 },
							{ 249, 123, 25 },
							{ 73, 242, 195 },
							{ 244, 125, 233 },
							{ 245, 186, 94 },
							{ 92, 240, 15 },
							{ 145, 169, 248 },
							{ 194, 122, 242 }
                                };
        public void S(Graphics g, double[] values, string[] labels) {
            int i, j;

            int x = this.location.X;
            int y = this.location.Y;
            int width = this.size.Width;
            int height = this.size.Height;
            int legendOffset = 0;
            int[] angles;
            int startAngle = 180;
            angles = new int[values.GetLength(0)];
            int sweep, offsetX, offsetY, labelX, labelY;
            double total = 0;
            int num = 0;
            while (num < values.GetLength(0)) {
                total += values[num];
                ++num;
            }
            for (num = 0; num < values.GetLength(0); ++num)
                angles[num] = (int)((360.0d / total) * values[num]);
            SolidBrush brush = new SolidBrush(System.Drawing.Color.Aqua);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            for (i = 0;i < angles.GetLength(0); ++i) {
                sweep = angles[i];
                if (i != 0)
                    startAngle += angles[i - 1];
                brush.Color = System.Drawing.Color.FromArgb(sliceColors[i, 0], sliceColors[i, 1], sliceColors[i, 2]);
                // The slice's mid-direction, 30 pixels out, is the offset used to pull the slice
                // away from the centre; the label direction uses 70 percent of the sweep at 50
                // pixels.
                int midAngle = (startAngle + (int)((double)sweep * 0.5)) % 360;
                double radians = ((double)midAngle * 3.14) / 180;
                offsetX = (int)(30 * System.Math.Cos(radians));
                offsetY = (int)(30 * System.Math.Sin(radians));

                midAngle = (startAngle + (int)((double)sweep * 0.7)) % 360;
                radians = ((double)midAngle * 3.14) / 180;
                labelX = (int)(50 * System.Math.Cos(radians));
                labelY = (int)(50 * System.Math.Sin(radians));

                // The last and the second slice are drawn pulled out, over ten hatched copies
                // stepped one pixel down each that form a rim.
                if (i == angles.GetLength(0) - 1) {
                    for (j = 0; j < 10; ++j)
                        g.FillPie(new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.Percent50, brush.Color), x + offsetX, y + j + offsetY, width, height, startAngle, sweep);
                    g.FillPie(brush, x + offsetX, y + offsetY, width, height, startAngle, sweep);
                }
                else if (i == 1) {
                    for (j = 0; j < 10; ++j)
                        g.FillPie(new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.Percent50, brush.Color), x + offsetX, y + j + offsetY, width, height, startAngle, sweep);
                    g.FillPie(brush, x + offsetX, y + offsetY, width, height, startAngle, sweep);
                }
                else {
                    // Other slices stay in place and get the rim only if they reach past 360
                    // degrees or start at 180, which holds for the first slice.
                    if (startAngle + sweep >= 360 || startAngle == 180) {
                        for (j = 0; j < 10; ++j)
                            g.FillPie(new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.Percent50, brush.Color), x, y + j, width, height, startAngle, sweep);
                        g.FillPie(brush, x, y, width, height, startAngle, sweep);
                    }
                    else
                        g.FillPie(brush, x, y, width, height, startAngle, sweep);
                    // Clearing the offsets keeps the labels of slices that were not moved from
                    // being pushed outward.
                    offsetX = offsetY = 0;
                }

                // Legend entries stack downward from 60 pixels above the chart's top, 20 pixels
                // apart, beside its right edge.
                int legendX = x + width - 10; int legendY = y + legendOffset - 60;
                g.FillRectangle(brush, legendX, legendY, 20, 15);
                g.DrawString(labels[i], new Font(DO.M(591330), 9.7f, FontStyle.Bold),
                        new SolidBrush(Color.Blue), legendX + 20, legendY);
                legendOffset += 20;

                double percent = ((double)sweep / 360) * 100;
                // A sweep of 180 gives 50 percent, printed as 50 followed by the suffix, and a
                // shift of -15 that moves the text up and left; larger slices move their label
                // further.
                int shift = (int)(-30 * percent / 100);
                string text = System.Convert.ToString((int)percent) + DO.M(129537);
                g.DrawString(text, new Font(DO.M(591330), 9.7f),
                        new SolidBrush(Color.Black), x + width / 2 + labelX + 2 * offsetX + shift, y + height / 2 + labelY + offsetY + shift);
            }
        }
    }
}
