/*
 * Checks the files that the export menu items write next to a loaded track, and the refusals when
 * nothing can be written. Each test opens a window in a fresh working folder, writes a .TSR track
 * through Tsr, loads it through the file dialog and clicks the items. The GDB, KML and CSV files
 * are then read back and matched against the form's smoothed latitude and longitude, and against
 * Dlinna, the form's private distance method called through reflection. The order of clicks
 * matters, because the number format changes after the KML export.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using WindowsFormsApplication1;
using Xunit;

namespace Tests
{
    public class ExportTests
    {
        /// <summary>
        /// These are clicked in this order: GDB, KML, then the two distance items, both of which
        /// write the track's .csv.
        /// </summary>
        static readonly string[] items = { "экспортВgdbToolStripMenuItem", "kMLToolStripMenuItem", "расстояниеМежду2ТочкамиToolStripMenuItem", "расстояниеОтНачальнойТочкиToolStripMenuItem" };

        static double Dlinna(frmMain form, double lat1, double lng1, double lat2, double lng2)
        {
            // Dlinna is private, so it is found by name among the instance methods and invoked on
            // the given form.
            var m = typeof(frmMain).GetMethod("Dlinna", BindingFlags.NonPublic | BindingFlags.Instance);
            return (double)m.Invoke(form, new object[] { lat1, lng1, lat2, lng2 });
        }

        [Fact]
        public void ExportsWriteLoadedPoints()
        {
            var form = Ui.Open();
            try
            {
                var points = Tsr.Line(3);
                // Moving the third point one minute of latitude north puts it more than 1800 m
                // from the first, as checked below.
                points[2].LatDDMM = 5546;
                string track = Tsr.Write("7", "ROUTE", points);
                Ui.Pick(form, "ToolStripLoadF", track);
                var lat = Ui.Get<double[]>(form, "latitude_sr");
                var lng = Ui.Get<double[]>(form, "longitude_sr");
                foreach (var item in items) Ui.Click(form, item);
                // The last message names the .csv written by the last item clicked.
                Assert.Equal("Файл сохранен! Путь к файлу " + track.Replace("TSR", "csv"), Ui.Messages.Last());

                byte[] gdb = File.ReadAllBytes(track.Replace("TSR", "gdb"));
                Assert.Equal("MsRcf", Encoding.ASCII.GetString(gdb, 0, 5));
                // The first waypoint record starts at byte 55, and its first byte holds the record
                // length: 81 plus the lengths of the two strings.
                int at = 55;
                // GDB runs before KML, so this name and the description below are written with
                // decimal commas.
                string name = "1,1m 55.75166667    37.60333333-N1";
                string url = "H: 100; I: 10,1 mA; Depth: 1,1 m";
                Assert.Equal(81 + name.Length + url.Length, gdb[at]);
                Assert.Equal(0x57, gdb[at + 4]);
                Assert.Equal(name, Encoding.ASCII.GetString(gdb, at + 5, name.Length));
                // The coordinates follow the name's terminator and 26 further bytes. Each is
                // stored as degrees times 4.294967298e+09 / 360, truncated to int.
                int coord = at + 5 + name.Length + 2 + 26;
                Assert.Equal((int)(lat[0] * 4.294967298e+09 / 360), BitConverter.ToInt32(gdb, coord));
                Assert.Equal((int)(lng[0] * 4.294967298e+09 / 360), BitConverter.ToInt32(gdb, coord + 4));
                Assert.Equal(url, Encoding.ASCII.GetString(gdb, coord + 9, url.Length));
                // The file ends with this fixed seven-byte record.
                Assert.Equal(new byte[] { 2, 0, 0, 0, (byte)'V', 0, 1 }, gdb.Skip(gdb.Length - 7));

                string kml = File.ReadAllText(track.Replace("TSR", "kml"));
                // Each placemark's coordinates text is split on commas and parsed with the
                // invariant culture, longitude first and latitude second.
                var coords = kml.Split(new[] { "<coordinates>" }, StringSplitOptions.None).Skip(1)
                    .Select(c => c.Substring(0, c.IndexOf('<')).Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray()).ToArray();
                Assert.Equal(3, coords.Length);
                Assert.Equal(lng[2], coords[2][0], 9);
                Assert.Equal(lat[2], coords[2][1], 9);
                Assert.Contains("<name>N3</name>", kml);
                // This is the third point: H 102, current 10.3 mA and depth 1.12 m, now printed
                // with decimal points.
                Assert.Contains("<description>Н поле: 102; I: 10.3 mA; Depth: 1.12 m</description>", kml);

                var rows = File.ReadAllLines(track.Replace("TSR", "csv")).Skip(1).Select(r => r.Split(';')).ToArray();
                Assert.Equal(3, rows.Length);
                for (int i = 0; i < 3; i++)
                    Assert.Equal(Dlinna(form, lat[0], lng[0], lat[i], lng[i]), double.Parse(rows[i][6], CultureInfo.InvariantCulture));
                Assert.True(double.Parse(rows[2][6], CultureInfo.InvariantCulture) > 1800);

                // The KML export leaves en-US on the thread; a track loaded after it still reads depth 1,10 as 1.1.
                Ui.Pick(form, "ToolStripLoadF", track);
                Assert.Equal(1.1, Ui.Get<double[]>(form, "Glub")[0]);
            }
            finally { Ui.Close(form); }
        }

        [Fact]
        public void DistanceBetweenNeighbours()
        {
            var form = Ui.Open();
            try
            {
                var points = Tsr.Line(3);
                // Moving the third point one minute east makes its step from the second point
                // larger than the first step.
                points[2].LonDDMM = 3737;
                string track = Tsr.Write("7", "STEP", points);
                Ui.Pick(form, "ToolStripLoadF", track);
                var lat = Ui.Get<double[]>(form, "latitude_sr");
                var lng = Ui.Get<double[]>(form, "longitude_sr");
                Ui.Click(form, items[2]);
                var rows = File.ReadAllLines(track.Replace("TSR", "csv")).Skip(1).Select(r => r.Split(';')).ToArray();
                // Rows are numbered from 1, and column 6 of the first row is 0 because no point
                // comes before it.
                Assert.Equal(new[] { "1", "2", "3" }, rows.Select(r => r[0]));
                Assert.Equal("0", rows[0][6]);
                // The third row's distance is measured to the second point, not the first, and is
                // formatted with the current culture's default format.
                Assert.Equal(Dlinna(form, lat[1], lng[1], lat[2], lng[2]).ToString(), rows[2][6]);
                Assert.Equal(lat[2].ToString(), rows[2][1]);
            }
            finally { Ui.Close(form); }
        }

        [Fact]
        public void ExportsRefuseWithoutTrackOrWhileComparing()
        {
            var form = Ui.Open();
            try
            {
                // With no track open, each of the four items shows the refusal. After a comparison
                // is loaded, the same four refuse again, giving eight messages.
                foreach (var item in items) Ui.Click(form, item);
                Ui.Pick(form, "ToolStripLoadF", Tsr.Write("7", "A", Tsr.Line(2)));
                Ui.Pick(form, "ToolStripСompare", Tsr.Write("7", "B", Tsr.Line(2)));
                foreach (var item in items) Ui.Click(form, item);
                Assert.Equal(8, Ui.Messages.Count(m => m == "Файл с трассой не открыт, либо включено сравнение файлов!"));
                // Neither round of refusals leaves a .gdb or .csv in the tracks' folder.
                Assert.Empty(Directory.GetFiles(Path.Combine("Trases", "7"), "*.gdb").Concat(Directory.GetFiles(Path.Combine("Trases", "7"), "*.csv")));
            }
            finally { Ui.Close(form); }
        }
    }
}
