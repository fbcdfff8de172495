/*
 * Draws a pseudo-3D bar chart on a Graphics surface. The constructor fixes a baseline origin and a
 * size, and K draws one slanted column per amount, built from one-pixel parallelograms stacked
 * upward. Each column gets a rotated value label and a colored legend row. Heights are scaled
 * relative to the first amount, so the first column is Size.Height tall.
 */
namespace A {
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    
    public class IQ {
        private System.Drawing.Point Start;
        private System.Drawing.Size Size;
        
        public IQ(System.Drawing.Point q, System.Drawing.Size w) {
            this.Start = q;
            this.Size = w;
        }

        /// <summary>
        /// RGB triples indexed by column position; a negative amount takes the next row's color
        /// instead of its own.
        /// </summary>
        static int[,] colors = new int[,] {{241, 170, 84}
                                  ,{26, 123, 238}
                                  ,{244, 125, 233}
                                  ,{245, 186, 94}
                                  ,{225, 249, 80}
                                  ,{195, 207, 154}
                                  ,{92, 240, 15}
                                  ,{240, 8, 35}
        };

        /// <summary>
        /// Moves the origin to the given point and rotates 270 degrees, so the label reads bottom
        /// to top, centered there.
        /// </summary>
        void drawAmount(Graphics g, double amount, int startX, int startY) {
            g.TranslateTransform(startX, startY);
            System.Drawing.Font f = new System.Drawing.Font(DO.M(2207), 12, FontStyle.Bold);
            g.RotateTransform(270);
            StringFormat sf = new StringFormat(StringFormatFlags.NoClip);
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            string amountS = Convert.ToString(amount);
            // Cuts the text to end one character after the first occurrence of the DO.M(14832)
            // string.
            if(amountS.IndexOf(DO.M(14832)) != -1)
                amountS = amountS.Substring(0, amountS.IndexOf(DO.M(14832)) + 2);
            g.DrawString(DO.M(33271) + amountS, f, System.Drawing.Brushes.Black, 0f, 0f, sf);
            // Clears the rotation so later drawing in K is unrotated; this also drops any
            // transform the caller had set.
            g.ResetTransform();
        }

        public void K(Graphics g, double[] amounts, string[] txt) {
            //offset for legend text
            int ylegend = 0;
            
            System.Drawing.Point p1 = new Point(90, 250);
            System.Drawing.Point p2 = new Point(110, 250);
            System.Drawing.Point p3 = new Point(115, 260);
            System.Drawing.Point p4 = new Point(95, 260);
            System.Drawing.Point[] pArr = {p1, p2, p3, p4};

            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            
            int X = Start.X;
            SolidBrush s;
            for (int i = 0; i < amounts.GetLength(0); i++)
            {
                // Top edge is 20 wide and the bottom edge is shifted 5 right, giving the slanted
                // face.
                pArr[0].X = X;
                pArr[1].X = X + 20;
                pArr[2].X = X + 25;
                pArr[3].X = X + 5;

                pArr[0].Y = Start.Y;
                pArr[1].Y = Start.Y;
                pArr[2].Y = Start.Y + 10; //10 is always the amt we wnat for a polygon height
                pArr[3].Y = Start.Y + 10;

                if (amounts[i] < 0)
                    s = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(colors[i + 1, 0], colors[i + 1, 1], colors[i + 1, 2]));
                else
                    s = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(colors[i, 0], colors[i, 1], colors[i, 2]));


                // Example: Height 100 and amounts {50, 25} give th 100, then 50.
                int th = (int)(Size.Height * (amounts[i] / amounts[0]));
                // For -25 with amounts[0] 50, th is -50: the shape starts 50 below the baseline
                // and climbs back, so the column hangs below Start.Y.
                if (th < 0)
                {
                    pArr[0].Y = Start.Y - th;
                    pArr[1].Y = Start.Y - th;
                    pArr[2].Y = Start.Y + 10 - th; //10 is always the amt we wnat for a polygon height
                    pArr[3].Y = Start.Y + 10 - th;
                    th = -th;
                }

                // Every layer but the top one is half-hatched; the solid top layer forms the lid.
                for (int j = 0; j < th; j++)
                {
                    //The last polygon is most filled in
                    if (j == th - 1)
                        g.FillPolygon(s, pArr);
                    else
                        using (HatchBrush hb = new HatchBrush(HatchStyle.Percent50, s.Color)) g.FillPolygon(hb, pArr);

                    for (int x = 0; x < pArr.Length; x++)
                        pArr[x].Y = pArr[x].Y - 1;
                }

                drawAmount(g, amounts[i], X + 15, Start.Y - 10);

                int legendX = Start.X + Size.Width / 2;
                // Legend sits a quarter height above the first column, with rows 20 apart.
                int legendY = Start.Y - (Size.Height * 5 / 4);
                g.FillRectangle(s, legendX, legendY + ylegend, 20, 15);

                g.DrawString(txt[i], new Font(DO.M(591330), 9.7f, FontStyle.Bold), new SolidBrush(Color.Blue), legendX + 30, legendY + ylegend);

                ylegend += 20; //20 for each legend line
                // Columns are 30 apart, leaving a gap after each 25-wide shape.
                X += 30;
            }
        }
    }
}
