/*
 * Checks the main window right after it is shown, and the window items that lay out its map and
 * chart panels. Ui.Open starts each window in a fresh working folder and resets the message list.
 * The layout is read from two panels: panel1 holds the map and panel2 the chart.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using WindowsFormsApplication1;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void LoadPreparesVersionStatusChartMapAndLayout()
        {
            var form = Ui.Open();
            try
            {
                string version = typeof(frmMain).Assembly.GetName().Version.ToString();
                // The working folder is new, so the Version.txt in it was written by this start
                // and must hold the assembly version.
                Assert.Equal(version, File.ReadAllText(Path.Combine(Ui.Run(() => System.Environment.CurrentDirectory), "Version.txt")).Trim());
                Assert.Equal("Работа с картами онлайн К3 V " + version, Ui.Run(() => form.Text));
                Assert.Equal(Color.Red, Ui.Get<StatusStrip>(form, "statusStrip1").BackColor);
                var chart = Ui.Get<Chart>(form, "chGrafik");
                // The chart starts with its series styled, and series 4 disabled.
                Assert.Equal("Глубина, м", chart.Series[0].LegendText);
                Assert.Equal(MarkerStyle.Triangle, chart.Series[7].MarkerStyle);
                Assert.Equal(Color.Green, chart.Series[5].MarkerColor);
                Assert.False(chart.Series[4].Enabled);
                Assert.True(Ui.Get<ToolStripMenuItem>(form, "googleMapToolStripMenuItem").Checked);
                Assert.False(Ui.Get<ToolStripMenuItem>(form, "yandexMapToolStripMenuItem").Checked);
                Assert.True(Ui.Get<ToolStripMenuItem>(form, "mapBesideChartToolStripMenuItem").Checked);
                Assert.Equal(DockStyle.Left, Ui.Get<Panel>(form, "panel1").Dock);
                Assert.Equal(DockStyle.Right, Ui.Get<Panel>(form, "panel2").Dock);
                // The quantity items stay disabled until a track is loaded.
                Assert.False(Ui.Get<ToolStripMenuItem>(form, "ToolStripGlub").Enabled);
                Assert.True(Ui.Get<ToolStripMenuItem>(form, "MenuRoutes").Checked);
            }
            finally { Ui.Close(form); }
        }

        [Fact]
        public void WindowItemsDockThePanels()
        {
            var form = Ui.Open();
            try
            {
                var map = Ui.Get<Panel>(form, "panel1");
                var chart = Ui.Get<Panel>(form, "panel2");
                Ui.Click(form, "mapOnlyToolStripMenuItem");
                // Map-only fills the window with the map and hides the chart; chart-only does the
                // reverse.
                Assert.True(map.Visible && !chart.Visible && map.Dock == DockStyle.Fill);
                Ui.Click(form, "chartOnlyToolStripMenuItem");
                Assert.True(!map.Visible && chart.Visible && chart.Dock == DockStyle.Fill);
                Ui.Click(form, "mapOverChartToolStripMenuItem");
                Assert.True(map.Visible && chart.Visible && map.Dock == DockStyle.Top && chart.Dock == DockStyle.Bottom);
                // Map over chart gives the map half the window height and keeps that share when
                // the window resizes: a height of 600 gives 300.
                Assert.Equal(Ui.Run(() => form.Height) / 2, map.Height);
                Ui.Run(() => form.Height = 600);
                Assert.Equal(300, map.Height);
                Ui.Click(form, "mapBesideChartToolStripMenuItem");
                Assert.True(map.Dock == DockStyle.Left && chart.Dock == DockStyle.Right);
                // Side by side gives the map half the width, and only the chosen layout item stays
                // checked.
                Assert.Equal(Ui.Run(() => form.Width) / 2, map.Width);
                Assert.True(Ui.Get<ToolStripMenuItem>(form, "mapBesideChartToolStripMenuItem").Checked);
                Assert.False(Ui.Get<ToolStripMenuItem>(form, "mapOverChartToolStripMenuItem").Checked);
            }
            finally { Ui.Close(form); }
        }
    }
}
