/*
 * Stand-in for the Chart control of System.Windows.Forms.DataVisualization.Charting (Mono's own
 * throws NotImplementedException once a chart area or a series is added). It draws in OnPaint the
 * titles at the top, the legend at the right and the first chart area: grids, axis labels, series
 * as lines (Spline) or markers alone (Point), and the X scroll bar while the view is zoomed.
 * HitTest and Axis.PixelPositionToValue use the same layout as the drawing.
 */
using System.Collections.Generic;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Chart : Control
    {
        const int LeftMargin = 50, BottomMargin = 24, Gap = 8;

        public Chart()
        {
            Series = new ChartCollection<Series>(this);
            ChartAreas = new ChartCollection<ChartArea>(this);
            Titles = new ChartCollection<Title>(this);
            Legends = new ChartCollection<Legend>(this);
            BackColor = Color.White;
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public ChartCollection<Series> Series { get; private set; }
        public ChartCollection<ChartArea> ChartAreas { get; private set; }
        public ChartCollection<Title> Titles { get; private set; }
        public ChartCollection<Legend> Legends { get; private set; }

        /// <summary>The enabled series that the legend lists.</summary>
        List<Series> LegendEntries()
        {
            var list = new List<Series>();
            if (Legends.Count == 0) return list;
            foreach (Series s in Series)
                if (s.Enabled && s.IsVisibleInLegend) list.Add(s);
            return list;
        }

        static string LegendLabel(Series s)
        {
            return s.LegendText != "" ? s.LegendText : s.Name;
        }

        int LegendWidth()
        {
            int width = 0;
            foreach (Series s in LegendEntries())
                width = Math.Max(width, TextRenderer.MeasureText(LegendLabel(s), Font).Width + 40);
            return width;
        }

        int TitlesHeight()
        {
            int lines = 0;
            foreach (Title t in Titles)
                if (t.Text != "") lines += t.Text.Split('\n').Length;
            return lines * Font.Height + Gap;
        }

        /// <summary>The rectangle the chart area's values are drawn in.</summary>
        internal RectangleF PlotArea()
        {
            int legend = LegendWidth();
            float top = TitlesHeight();
            float right = Width - Gap - (legend > 0 ? legend + Gap : 0);
            return new RectangleF(LeftMargin, top, Math.Max(1, right - LeftMargin), Math.Max(1, Height - BottomMargin - top));
        }

        /// <summary>
        /// The axis range while not zoomed: X from 0 to one past the longest enabled series; Y from
        /// 0 (or the lowest value) to Maximum where set, else to the highest value.
        /// </summary>
        internal double[] DataRange(bool vertical)
        {
            double min = 0, max = double.NaN;
            foreach (Series s in Series)
            {
                if (!s.Enabled) continue;
                foreach (DataPoint p in s.Points)
                {
                    double v = vertical ? p.Y : p.X + 1;
                    min = Math.Min(min, v);
                    max = double.IsNaN(max) ? v : Math.Max(max, v);
                }
            }
            if (ChartAreas.Count > 0)
            {
                Axis axis = vertical ? ChartAreas[0].AxisY : ChartAreas[0].AxisX;
                if (!double.IsNaN(axis.Maximum)) max = axis.Maximum;
            }
            if (double.IsNaN(max) || max <= min) max = min + 1;
            return new[] { min, max };
        }

        /// <summary>A round step giving about count labels over the span: 1, 2 or 5 times a power of ten.</summary>
        static double Step(double span, int count)
        {
            double raw = span / count;
            double power = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            double step = raw / power < 2 ? 1 : raw / power < 5 ? 2 : 5;
            return step * power;
        }

        public HitTestResult HitTest(int x, int y)
        {
            var result = new HitTestResult();
            RectangleF plot = PlotArea();
            // Only points and line segments of series inside the first chart area's plot are found
            // here, and everything else leaves Series null. The real Chart's HitTest also reports
            // legend items, titles, axes and other elements through the result's element type.
            if (ChartAreas.Count == 0 || !ChartAreas[0].Visible || !plot.Contains(x, y)) return result;
            var sx = new AxisScale(ChartAreas[0].AxisX, plot);
            var sy = new AxisScale(ChartAreas[0].AxisY, plot);
            // The series drawn last lies on top, so it is tried first.
            for (int n = Series.Count - 1; n >= 0; n--)
            {
                Series s = Series[n];
                if (!s.Enabled) continue;
                PointF last = PointF.Empty;
                for (int i = 0; i < s.Points.Count; i++)
                {
                    var p = new PointF(sx.ToPixel(s.Points[i].X), sy.ToPixel(s.Points[i].Y));
                    float radius = Math.Max(s.Points[i].MarkerSize / 2f, 2) + 1;
                    if (Math.Abs(p.X - x) <= radius && Math.Abs(p.Y - y) <= radius
                        || i > 0 && s.ChartType == SeriesChartType.Spline && Distance(last, p, x, y) <= s.BorderWidth / 2f + 2)
                    {
                        result.Series = s;
                        return result;
                    }
                    last = p;
                }
            }
            return result;
        }

        /// <summary>Distance from (x, y) to the segment a–b.</summary>
        static double Distance(PointF a, PointF b, float x, float y)
        {
            double dx = b.X - a.X, dy = b.Y - a.Y, length = dx * dx + dy * dy;
            double t = length == 0 ? 0 : Math.Max(0, Math.Min(1, ((x - a.X) * dx + (y - a.Y) * dy) / length));
            double ex = a.X + t * dx - x, ey = a.Y + t * dy - y;
            return Math.Sqrt(ex * ex + ey * ey);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            var centre = new StringFormat { Alignment = StringAlignment.Center };
            float top = 2;
            foreach (Title t in Titles)
            {
                if (t.Text == "") continue;
                g.DrawString(t.Text, Font, Brushes.Black, new RectangleF(0, top, Width, Height), centre);
                top += t.Text.Split('\n').Length * Font.Height;
            }
            RectangleF plot = PlotArea();
            List<Series> entries = LegendEntries();
            for (int n = 0; n < entries.Count; n++)
            {
                Series s = entries[n];
                float x = plot.Right + Gap, y = plot.Top + n * (Font.Height + 4) + Font.Height / 2f;
                using (var pen = new Pen(s.Color, s.BorderWidth))
                    g.DrawLine(pen, x, y, x + 24, y);
                DrawMarker(g, s, x + 12, y, Math.Min(s.MarkerSize, 10));
                g.DrawString(LegendLabel(s), Font, Brushes.Black, x + 30, y - Font.Height / 2f);
            }
            // Only the first chart area is drawn here; the real Chart lays out and draws every
            // chart area in its collection.
            if (ChartAreas.Count == 0 || !ChartAreas[0].Visible) return;
            Axis ax = ChartAreas[0].AxisX, ay = ChartAreas[0].AxisY;
            var sx = new AxisScale(ax, plot);
            var sy = new AxisScale(ay, plot);
            DrawGrid(g, ax.MinorGrid, sx, false, plot);
            DrawGrid(g, ay.MinorGrid, sy, true, plot);
            DrawGrid(g, ax.MajorGrid, sx, false, plot);
            DrawGrid(g, ay.MajorGrid, sy, true, plot);
            g.DrawRectangle(Pens.Black, plot.X, plot.Y, plot.Width, plot.Height);
            DrawLabels(g, sx, false, plot);
            DrawLabels(g, sy, true, plot);
            g.SetClip(plot);
            foreach (Series s in Series)
            {
                // Point i lies at X = i + 1, so only those from just left of the view to its right
                // end are drawn.
                int first = (int)Math.Max(0, Math.Floor(sx.Min) - 2), last = (int)Math.Min(s.Points.Count - 1, Math.Ceiling(sx.Max));
                if (!s.Enabled || first > last) continue;
                var points = new PointF[last - first + 1];
                for (int i = 0; i < points.Length; i++)
                    points[i] = new PointF(sx.ToPixel(s.Points[first + i].X), sy.ToPixel(s.Points[first + i].Y));
                // This stub joins the points with straight segments, whereas the real Chart's
                // Spline type draws a smooth curve through them.
                if (s.ChartType == SeriesChartType.Spline && points.Length > 1)
                    using (var pen = new Pen(s.Color, s.BorderWidth))
                        g.DrawLines(pen, points);
                for (int i = 0; i < points.Length; i++)
                {
                    DataPoint p = s.Points[first + i];
                    DrawMarker(g, s, points[i].X, points[i].Y, p.MarkerSize);
                    if (s.IsValueShownAsLabel)
                        g.DrawString(p.Y.ToString(), s.Font ?? Font, Brushes.Black, points[i].X, points[i].Y - p.MarkerSize / 2f - Font.Height, centre);
                }
            }
            // The scroll bar shows where the zoomed view lies within the data.
            double[] range = DataRange(false);
            double viewMin = sx.Min, viewMax = sx.Max;
            // The scroll bar is drawn as a plain strip with a thumb for the view and no arrow
            // buttons, unlike the real Chart's scroll bar, which has buttons at its ends.
            if (ax.ScrollBar.Enabled && !double.IsNaN(ax.ScaleView.Size) && (viewMin > range[0] || viewMax < range[1]))
            {
                double lo = Math.Min(range[0], viewMin), span = Math.Max(range[1], viewMax) - lo;
                float y = ax.ScrollBar.IsPositionedInside ? plot.Bottom - 8 : plot.Bottom + BottomMargin - 8;
                g.ResetClip();
                g.FillRectangle(Brushes.Gainsboro, plot.Left, y, plot.Width, 8);
                g.FillRectangle(Brushes.Gray, plot.Left + (float)((viewMin - lo) / span) * plot.Width, y, (float)((viewMax - viewMin) / span) * plot.Width, 8);
            }
        }

        static void DrawMarker(Graphics g, Series s, float x, float y, int size)
        {
            if (size <= 0) return;
            float r = size / 2f;
            using (var brush = new SolidBrush(s.MarkerColor.IsEmpty ? s.Color : s.MarkerColor))
            {
                switch (s.MarkerStyle)
                {
                    case MarkerStyle.Circle:
                        g.FillEllipse(brush, x - r, y - r, size, size);
                        break;
                    case MarkerStyle.Square:
                        g.FillRectangle(brush, x - r, y - r, size, size);
                        break;
                    case MarkerStyle.Triangle:
                        g.FillPolygon(brush, new[] { new PointF(x, y - r), new PointF(x + r, y + r), new PointF(x - r, y + r) });
                        break;
                    case MarkerStyle.Diamond:
                        g.FillPolygon(brush, new[] { new PointF(x, y - r), new PointF(x + r, y), new PointF(x, y + r), new PointF(x - r, y) });
                        break;
                }
            }
        }

        /// <summary>Grid lines at the grid's interval, or at the label step where none is set.</summary>
        static void DrawGrid(Graphics g, Grid grid, AxisScale scale, bool vertical, RectangleF plot)
        {
            if (!grid.Enabled) return;
            double step = grid.Interval > 0 ? grid.Interval : Step(scale.Max - scale.Min, 5);
            if (Math.Abs(scale.ToPixel(scale.Min + step) - scale.ToPixel(scale.Min)) < 2) return;
            using (var pen = new Pen(grid == ((Axis)grid.Owner).MajorGrid ? Color.DarkGray : Color.Gainsboro))
            {
                for (double v = Math.Ceiling(scale.Min / step) * step; v <= scale.Max; v += step)
                {
                    float p = scale.ToPixel(v);
                    if (vertical) g.DrawLine(pen, plot.Left, p, plot.Right, p);
                    else g.DrawLine(pen, p, plot.Top, p, plot.Bottom);
                }
            }
        }

        void DrawLabels(Graphics g, AxisScale scale, bool vertical, RectangleF plot)
        {
            double step = Step(scale.Max - scale.Min, 5);
            for (double v = Math.Ceiling(scale.Min / step) * step; v <= scale.Max; v += step)
            {
                float p = scale.ToPixel(v);
                string text = Math.Round(v, 6).ToString();
                if (vertical)
                    g.DrawString(text, Font, Brushes.Black, new RectangleF(0, p - Font.Height / 2f, LeftMargin - 4, Font.Height), new StringFormat { Alignment = StringAlignment.Far });
                else
                    g.DrawString(text, Font, Brushes.Black, p, plot.Bottom + 4, new StringFormat { Alignment = StringAlignment.Center });
            }
        }
    }
}
