/*
 * Checks loading a .TSR track through the file dialog and adding a second track for comparison.
 * Tracks are built with Tsr.Line, edited point by point, written under Trases in a fresh working
 * folder and picked through Ui.Pick. The tests then read the form's private arrays, the chart
 * series, the map overlays and the message boxes that Ui answered. The plain arrays hold each
 * decoded record, the _sr arrays the smoothed values and the arrays ending in C the compared
 * track.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using GMap.NET.WindowsForms;
using Xunit;

namespace Tests
{
    public class LoadTests
    {
        [Fact]
        public void LoadDecodesSmoothsAndPlotsTrack()
        {
            var form = Ui.Open();
            try
            {
                var points = Tsr.Line(25);
                // A point with zero latitude stays in the arrays but is left off the chart and the
                // map. That is why 25 points give 24 chart points and 24 markers below.
                points[3].LatDDMM = 0; points[3].LatFrac = 0;
                string track = Tsr.Write("0000000001", "TRACK_0000000001", points);
                // Passing true checks the sketch box, which makes the load save a .jpg beside the
                // track.
                Ui.Pick(form, "ToolStripLoadF", track, true);

                var lat = Ui.Get<double[]>(form, "latitude");
                var glub = Ui.Get<double[]>(form, "Glub");
                Assert.Equal(25, lat.Length);
                // LatDDMM 5545 with LatFrac 1000 decodes to 55° 45.1', that is 55 + 45.1 / 60
                // degrees. Longitude 3736 with 2000 gives 37° 36.2'.
                Assert.Equal(55 + 45.1 / 60, lat[0], 9);
                Assert.Equal(37 + 36.2 / 60, Ui.Get<double[]>(form, "longitude")[0], 9);
                // The whole and fraction words give the first point a depth of 1 + 10/100 = 1.1 m
                // and a current of 10.1 mA.
                Assert.Equal(1.1, glub[0]);
                Assert.Equal(10.1, Ui.Get<double[]>(form, "Tok")[0]);
                Assert.Equal(124, Ui.Get<double[]>(form, "H_Pole")[24]);
                var glubSr = Ui.Get<double[]>(form, "Glub_sr");
                // Index 9 keeps its raw depth, while index 10 holds the mean of depths 10 to 19
                // rounded to two places. Latitude at index 15 is the mean of indices 15 to 24, and
                // index 16 holds its raw depth again.
                Assert.Equal(glub[9], glubSr[9]);
                Assert.Equal(Math.Round(glub.Skip(10).Take(10).Average(), 2), glubSr[10]);
                Assert.Equal(lat.Skip(15).Take(10).Average(), Ui.Get<double[]>(form, "latitude_sr")[15], 9);
                Assert.Equal(glub[16], glubSr[16]);

                var chart = Ui.Get<Chart>(form, "chGrafik");
                Assert.Equal(24, chart.Series[0].Points.Count);
                Assert.Equal(24, chart.Series[3].Points.Count);
                var map = Ui.Get<GMapControl>(form, "gMapControl1");
                // Each drawn point gets its own markers1 overlay holding one marker.
                Assert.Equal(24, Ui.Run(() => map.Overlays.Count(o => o.Id == "markers1" && o.Markers.Count == 1)));
                Assert.False(Ui.Get<GMapRoute>(form, "route1").IsVisible);
                Assert.True(File.Exists(Path.ChangeExtension(track, "jpg")));
                // The message counts all 25 records, including the one with zero latitude.
                Assert.Equal("Построение закончено! Точек - 25", Ui.Messages.Last());
                Assert.True(Ui.Get<bool>(form, "IsFileLoad"));
                Assert.True(Ui.Get<ToolStripMenuItem>(form, "ToolStripGlub").Enabled);
                Assert.Equal("Открыт файл TRACK_0000000001", chart.Titles[0].Text);
            }
            finally { Ui.Close(form); }
        }

        [Fact]
        public void LoadRefusesEmptyFileAndSkipsCancel()
        {
            var form = Ui.Open();
            try
            {
                string empty = Path.Combine("Trases", "x", "EMPTY.TSR");
                Tsr.Write("x", "GOOD", Tsr.Line(3));
                // The file is 65 zero bytes: a 17-byte header and 48 bytes, less than one 70-byte
                // record.
                File.WriteAllBytes(empty, new byte[65]);
                // Cancel in the dialog shows no message and leaves the arrays null.
                Ui.Pick(form, "ToolStripLoadF", null);
                Assert.Empty(Ui.Messages);
                Assert.False(Ui.Get<bool>(form, "IsFileLoad"));
                Assert.Null(Ui.Get<double[]>(form, "latitude"));

                Ui.Pick(form, "ToolStripLoadF", empty);
                Assert.Equal("Файл пуст. Точек не обнаружено!", Ui.Messages.Single());
                Assert.False(Ui.Get<bool>(form, "IsFileLoad"));

                // A header and 69 bytes: no whole record either.
                File.WriteAllBytes(empty, new byte[17 + 69]);
                // 17 + 69 bytes is one byte short of a whole record, so this file is refused as
                // empty too.
                Ui.Pick(form, "ToolStripLoadF", empty);
                Assert.Equal(new[] { "Файл пуст. Точек не обнаружено!", "Файл пуст. Точек не обнаружено!" }, Ui.Messages);
            }
            finally { Ui.Close(form); }
        }

        [Fact]
        public void CompareAddsSecondTrack()
        {
            var form = Ui.Open();
            try
            {
                Ui.Pick(form, "ToolStripСompare", null);
                // Comparing before any track is loaded is refused with a message.
                Assert.StartsWith("Не с чем сравнивать!", Ui.Messages.Single());

                Ui.Pick(form, "ToolStripLoadF", Tsr.Write("1", "FIRST", Tsr.Line(12)));
                var second = Tsr.Line(4);
                // The second track gets frequency codes 0 to 3 and LatFrac steps of 500; only the
                // third point carries the industrial flag.
                for (int n = 0; n < 4; n++) { second[n].Frequency = n; second[n].LatFrac = 1000 + 500 * n; }
                second[2].Industrial = true;
                second[1].LatDDMM = 5546;
                Ui.Pick(form, "ToolStripСompare", Tsr.Write("2", "SECOND", second));

                // The frequency byte becomes the value listed for its code, and the 0x20 flag
                // becomes 1 in PromC.
                Assert.Equal(new double[] { 425, 1116, 8025, 33000 }, Ui.Get<double[]>(form, "ChastotaC"));
                Assert.Equal(new double[] { 0, 0, 1, 0 }, Ui.Get<double[]>(form, "PromC"));
                // 5546 with LatFrac 1500 decodes to 55° 46.15'.
                Assert.Equal(55 + 46.15 / 60, Ui.Get<double[]>(form, "latitudeC")[1], 9);
                Assert.Equal(7, Ui.Get<double[]>(form, "E_PoleC")[0]);
                var chart = Ui.Get<Chart>(form, "chGrafik");
                // The compared track fills series 5, 6 and 7, while the first track's series 0
                // keeps its 12 points.
                Assert.Equal(4, chart.Series[5].Points.Count);
                Assert.Equal(4, chart.Series[6].Points.Count);
                Assert.True(chart.Series[7].Enabled);
                Assert.Equal(12, chart.Series[0].Points.Count);
                var map = Ui.Get<GMapControl>(form, "gMapControl1");
                Assert.Equal(4, Ui.Run(() => map.Overlays.Count(o => o.Id == "markers2")));
                Assert.Equal("Построение закончено! Точек - 4", Ui.Messages.Last());
                Assert.True(Ui.Get<bool>(form, "Compare"));

                Ui.ClickMarker(form, "markers2", 3);
                // The title for a compared marker starts with the point number and has no file
                // line.
                Assert.StartsWith("Точка № 3\nШирота ", chart.Titles[0].Text);
                Assert.Equal(26, chart.Series[6].Points[2].MarkerSize);
                // Point 3 carries the industrial flag, so the second title shows the warning.
                Assert.Equal("ВНИМАНИЕ! Не достоверные данные. Работа с пром частотами.", chart.Titles[1].Text);
                // The next point is not flagged, and the warning goes.
                Ui.ClickMarker(form, "markers2", 2);
                Assert.StartsWith("Точка № 2\n", chart.Titles[0].Text);
                Assert.Equal("", chart.Titles[1].Text);

                // A second comparison replaces the first on the map; a file with no whole record is refused.
                Ui.Pick(form, "ToolStripСompare", Tsr.Write("2", "THIRD", Tsr.Line(3)));
                // The new comparison replaces the earlier markers2 overlays, leaving only its own
                // 3.
                Assert.Equal(3, Ui.Run(() => map.Overlays.Count(o => o.Id == "markers2")));
                File.WriteAllBytes(Path.Combine("Trases", "2", "SHORT.TSR"), new byte[17 + 69]);
                // This file is one byte short of a record, so the comparison is refused just as an
                // empty load is.
                Ui.Pick(form, "ToolStripСompare", Path.Combine("Trases", "2", "SHORT.TSR"));
                Assert.Equal("Файл пуст. Точек не обнаружено!", Ui.Messages.Last());
            }
            finally { Ui.Close(form); }
        }
    }
}
