/*
 * The График jobs through the menu items and the chart's mouse events as the designer wires them,
 * after a track is loaded through Данные → Работа с файлом.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using GMap.NET.WindowsForms;
using WindowsFormsApplication1;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test builds its own window through Loaded or Ui.Open and disposes it with Ui.Close, so
    /// no chart state carries from one test to the next.
    /// </summary>
    public class ChartTests
    {
        /// <summary>Opens the window and loads a track of count points, picked in FormLoadFile.</summary>
        static frmMain Loaded(int count)
        {
            var form = Ui.Open();
            // Tsr.Write puts the file at Trases/0000000001/T1.TSR in the fresh working folder and
            // returns that relative path. Pick selects that path in the dialog's list and presses
            // OK, and the title later names T1.
            Ui.Pick(form, "ToolStripLoadF", Tsr.Write("0000000001", "T1", Tsr.Line(count)));
            return form;
        }

        /// <summary>The pixel where the axis shows the value, found from the axis' own pixel-to-value map.</summary>
        static int Pixel(Axis axis, double value)
        {
            // Samples the axis at pixels 0 and 1000 and treats the map as linear between them. If
            // those pixels read -15 and 15, the value 5 lands at (5 + 15) / 30 * 1000 = 667.
            // Callers wrap this in Ui.Run because the axis is read on the window's thread.
            double v0 = axis.PixelPositionToValue(0), v1 = axis.PixelPositionToValue(1000);
            return (int)Math.Round((value - v0) / (v1 - v0) * 1000);
        }

        /// <summary>The X view's width in axis units per 1000 pixels.</summary>
        static double Span(Axis axis)
        {
            // Comparing two spans gives the ratio of view widths, whatever the chart's pixel size.
            // The zoom test uses span / 3 for a 10-unit view when the default view is 30 units
            // wide.
            return axis.PixelPositionToValue(1000) - axis.PixelPositionToValue(0);
        }

        static void Mouse(Chart chart, string method, int x, int y)
        {
            // Sends one left click with no wheel delta. Raise looks up the protected handler by
            // the MouseEventArgs type and runs it on the window's thread.
            Ui.Raise(chart, method, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }

        [Fact]
        public void QuantityItemsSwitchTheirSeriesPairAndScaleToTheCheckedOnes()
        {
            var form = Loaded(40);
            var chart = Ui.Get<Chart>(form, "chGrafik");
            var axisY = chart.ChartAreas[0].AxisY;
            // Depth is plotted ten times larger, so g scales the smoothed maximum by 10 to match
            // the axis. The first assertion holds because h is the largest of the three.
            double h = Ui.Get<double[]>(form, "H_Pole").Max(), g = Ui.Get<double[]>(form, "Glub_sr").Max() * 10, t = Ui.Get<double[]>(form, "Tok_sr").Max();
            Assert.Equal(h, axisY.Maximum);
            Ui.Click(form, "ToolStripHpole");
            // Unchecking H turns off both of its series, 3 and 5, and drops 3 from the legend. The
            // Y maximum then follows the larger of the two quantities still checked.
            Assert.False(chart.Series[3].Enabled || chart.Series[5].Enabled || chart.Series[3].IsVisibleInLegend);
            Assert.Equal(Math.Max(g, t), axisY.Maximum);
            Ui.Click(form, "ToolStripGlub");
            Assert.False(chart.Series[0].Enabled || chart.Series[6].Enabled);
            Assert.Equal(t, axisY.Maximum);
            Ui.Click(form, "ToolStripTok");
            Assert.False(chart.Series[1].Enabled || chart.Series[7].Enabled);
            // With nothing checked, the axis maximum falls to 0.
            Assert.Equal(0, axisY.Maximum);
            Ui.Click(form, "ToolStripHpole");
            Assert.True(chart.Series[3].Enabled && chart.Series[5].Enabled && chart.Series[3].IsVisibleInLegend);
            // Series 5 comes back enabled but stays out of the legend, unlike its partner 3.
            Assert.False(chart.Series[5].IsVisibleInLegend);
            Assert.Equal(h, axisY.Maximum);
            Ui.Close(form);
        }

        [Fact]
        public void ClickOnAPointShowsItInTheTitleAndOnTheMap()
        {
            var form = Loaded(40);
            var chart = Ui.Get<Chart>(form, "chGrafik");
            var area = chart.ChartAreas[0];
            double[] depth = Ui.Get<double[]>(form, "Glub_sr"), lat = Ui.Get<double[]>(form, "latitude_sr");
            // Empty space between the curves: no series is hit and the title keeps the file name.
            Mouse(chart, "OnMouseClick", Ui.Run(() => Pixel(area.AxisX, 30)), Ui.Run(() => Pixel(area.AxisY, 70)));
            Assert.Equal("Открыт файл T1", chart.Titles[0].Text);
            // The last point, drawn at X = 40.
            Mouse(chart, "OnMouseClick", Ui.Run(() => Pixel(area.AxisX, 40)), Ui.Run(() => Pixel(area.AxisY, depth[39] * 10)));
            // The title lines are the file line, the 1-based point number (index 39 is № 40) and
            // that point's smoothed latitude. Depth is matched anywhere in the rest of the title.
            Assert.Equal(new[] { "Открыт файл T1", "Точка № 40", "Широта " + lat[39] }, chart.Titles[0].Text.Split('\n').Take(3));
            Assert.Contains("\nГлубина " + depth[39] + " м", chart.Titles[0].Text);
            // The hit point's marker grows to 26, while its neighbour keeps the size 12 that
            // loading gave it.
            Assert.Equal(26, chart.Series[0].Points[39].MarkerSize);
            Assert.Equal(12, chart.Series[0].Points[38].MarkerSize);
            var markers = Ui.Get<GMapOverlay>(form, "markers2");
            Assert.Contains(markers, Ui.Get<GMapControl>(form, "gMapControl1").Overlays);
            // The highlight overlay markers2 holds a single marker. It is tagged with the point
            // number as a double and placed at the point's smoothed latitude.
            Assert.Equal(40.0, markers.Markers.Single().Tag);
            Assert.Equal(lat[39], markers.Markers.Single().Position.Lat);
            Ui.Close(form);
        }

        [Fact]
        public void AnalysisModeZoomsToTheDraggedRange()
        {
            var form = Loaded(40);
            var chart = Ui.Get<Chart>(form, "chGrafik");
            var axisX = chart.ChartAreas[0].AxisX;
            var view = axisX.ScrollBar.Axis.ScaleView;
            // The default view is 30 units wide and starts at -15, as the later default-scale step
            // asserts, so span is the width of 30 units.
            double start = view.Position, span = Span(axisX);
            // One height is used for every press and release, so only X changes across each drag.
            int y = Ui.Run(() => Pixel(chart.ChartAreas[0].AxisY, 50));
            // Outside analysis mode the scale items leave the view alone.
            Ui.Click(form, "максимальныйМасштабToolStripMenuItem");
            Assert.Equal(start, view.Position);
            // Turning analysis mode on disables the X scroll bar.
            Ui.Click(form, "analizeAnable");
            Assert.False(axisX.ScrollBar.Enabled);
            // Dragging from X = 25 to X = 35 zooms to that range: position 25 and width 10, which
            // is span / 3 when span covers 30 units.
            Mouse(chart, "OnMouseDown", Ui.Run(() => Pixel(axisX, 25)), y);
            Mouse(chart, "OnMouseUp", Ui.Run(() => Pixel(axisX, 35)), y);
            Assert.Equal(25, view.Position);
            Assert.Equal(span / 3, Span(axisX), 6);
            // A right-to-left drag gives the same kind of view.
            Mouse(chart, "OnMouseDown", Ui.Run(() => Pixel(axisX, 32)), y);
            Mouse(chart, "OnMouseUp", Ui.Run(() => Pixel(axisX, 28)), y);
            // The view starts at the smaller end of the drag, 28, and is 4 units wide, giving span
            // * 4 / 30.
            Assert.Equal(28, view.Position);
            Assert.Equal(span * 4 / 30, Span(axisX), 6);
            // In analysis mode, the maximum-scale item moves the view to 0 with a width of 39
            // units and shrinks the markers to 3.
            Ui.Click(form, "максимальныйМасштабToolStripMenuItem");
            Assert.Equal(0, view.Position);
            Assert.Equal(span * 39 / 30, Span(axisX), 6);
            Assert.Equal(3, chart.Series[1].Points[0].MarkerSize);
            // The default-scale item restores the starting view, at -15 and 30 units wide, and the
            // marker size of 12.
            Ui.Click(form, "масштабПоУмолчаниюToolStripMenuItem1");
            Assert.Equal(-15, view.Position);
            Assert.Equal(span, Span(axisX), 6);
            Assert.Equal(12, chart.Series[1].Points[0].MarkerSize);
            Ui.Close(form);
        }

        [Fact]
        public void LegendAndGridItemsSwitchTheirParts()
        {
            var form = Loaded(5);
            var chart = Ui.Get<Chart>(form, "chGrafik");
            var area = chart.ChartAreas[0];
            Ui.Click(form, "ToolStripLegenda");
            // Switching the legend off hides every one of the first four series from the legend.
            Assert.DoesNotContain(chart.Series.Take(4), s => s.IsVisibleInLegend);
            Ui.Click(form, "ToolStripLegenda");
            // Switching it back on returns series 0, 1 and 3 to the legend, while series 2 stays
            // out.
            Assert.Equal(new[] { true, true, false, true }, chart.Series.Take(4).Select(s => s.IsVisibleInLegend));
            Ui.Click(form, "grSetkaMenuItem");
            // The grid item turns on the X major grid and the Y major and minor grids, the minor
            // one at an interval of 1. A second click turns all three off.
            Assert.True(area.AxisX.MajorGrid.Enabled && area.AxisY.MajorGrid.Enabled && area.AxisY.MinorGrid.Enabled);
            Assert.Equal(1, area.AxisY.MinorGrid.Interval);
            Ui.Click(form, "grSetkaMenuItem");
            Assert.False(area.AxisX.MajorGrid.Enabled || area.AxisY.MajorGrid.Enabled || area.AxisY.MinorGrid.Enabled);
            Ui.Close(form);
        }
    }
}
