/*
 * The map's jobs through frmMain's menu items and the map control's events: the provider items,
 * a click on a track marker, Маршруты and deleting the highlight marks (Menudel).
 */
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using GMap.NET.MapProviders;
using GMap.NET.WindowsForms;
using WindowsFormsApplication1;
using Xunit;

namespace Tests
{
    public class MapTests
    {
        /// <summary>
        /// The items are listed in the same order as the expected zoom limits and providers below.
        /// </summary>
        static readonly string[] Providers = { "googleMapToolStripMenuItem", "yandexMapToolStripMenuItem", "googleSatelliteToolStripMenuItem", "googleHybridToolStripMenuItem", "yandexHybridToolStripMenuItem", "openStreetMapToolStripMenuItem" };

        /// <summary>Opens the window and loads a five-point track whose points lie far apart on the map.</summary>
        static frmMain Load()
        {
            var form = Ui.Open();
            var points = Tsr.Line(5);
            for (int n = 0; n < points.Count; n++)
            {
                // Fraction steps of 500, against Line's steps of 10, spread the points 0.05'
                // apart. A click at the map centre then meets only one marker.
                points[n].LatFrac = 1000 + 500 * n;
                points[n].LonFrac = 1000 + 500 * n;
            }
            Ui.Pick(form, "ToolStripLoadF", Tsr.Write("0000000001", "track", points));
            return form;
        }

        [Fact]
        public void ProviderItemsAreRadioGroupWithTheirZoomLimits()
        {
            var form = Ui.Open();
            try
            {
                var map = Ui.Get<GMapControl>(form, "gMapControl1");
                // Each pair is the maximum zoom and the provider that the matching item is
                // expected to set; the minimum zoom is 1 for every item.
                var expected = new[]
                {
                    (21, GMapProviders.GoogleMap), (17, (GMapProvider)YandexMapProvider.Instance), (21, GoogleSatelliteMapProvider.Instance),
                    (21, GoogleHybridMapProvider.Instance), (17, YandexHybridMapProvider.Instance), (22, OpenStreetMapProvider.Instance)
                };
                for (int i = 0; i < Providers.Length; i++)
                {
                    Ui.Click(form, Providers[i]);
                    // After each click, only that item is checked and the others are cleared.
                    Assert.Equal(Providers.Select((p, k) => k == i), Providers.Select(p => Ui.Get<ToolStripMenuItem>(form, p).Checked));
                    Assert.Equal((1, expected[i].Item1), (map.MinZoom, map.MaxZoom));
                    // Same requires the library's shared provider instance, not merely an equal
                    // one.
                    Assert.Same(expected[i].Item2, map.MapProvider);
                }
            }
            finally { Ui.Close(form); }
        }

        [Fact]
        public void MarkerClickShowsItsPointOnTheChart()
        {
            var form = Load();
            try
            {
                var chart = Ui.Get<Chart>(form, "chGrafik");
                var lat = Ui.Get<double[]>(form, "latitude_sr");
                var lng = Ui.Get<double[]>(form, "longitude_sr");
                // ClickMarker centres the map on marker 3 and clicks just above the centre, where
                // the marker shows.
                Ui.ClickMarker(form, "markers1", 3);
                // The title gives the smoothed coordinates of index 2 and the third point's H,
                // depth and current, with decimal commas.
                Assert.Equal("Открыт файл track\nТочка № 3\nШирота " + lat[2] + "\nДолгота " + lng[2] + "\nH поле 102\nГлубина 1,12 м\nТок 10,3 мА", chart.Titles[0].Text);
                // Point 3 grows to 26 in series 0, 1 and 3 alike.
                Assert.All(new[] { 0, 1, 3 }, s => Assert.Equal(26, chart.Series[s].Points[2].MarkerSize));
                // The next marker's click shrinks the previous point back.
                Ui.ClickMarker(form, "markers1", 5);
                Assert.StartsWith("Открыт файл track\nТочка № 5\n", chart.Titles[0].Text);
                // After marker 5 is clicked, index 2 is back to 12 and index 4 is at 26 in each of
                // the three series.
                Assert.All(new[] { 0, 1, 3 }, s => Assert.Equal(new[] { 12, 26 }, new[] { chart.Series[s].Points[2].MarkerSize, chart.Series[s].Points[4].MarkerSize }));
            }
            finally { Ui.Close(form); }
        }

        [Fact]
        public void RoutesItemShowsAndHidesTheRoute()
        {
            var form = Ui.Open();
            // With no route yet the item keeps its check.
            Ui.Click(form, "MenuRoutes");
            // The item stays checked while no route exists.
            Assert.True(Ui.Get<ToolStripMenuItem>(form, "MenuRoutes").Checked);
            Ui.Close(form);
            form = Load();
            try
            {
                var item = Ui.Get<ToolStripMenuItem>(form, "MenuRoutes");
                var route = Ui.Get<GMapRoute>(form, "route1");
                Assert.False(route.IsVisible);
                // The check is the inverse of the route's visibility. Clicking shows the route and
                // clears the check; clicking again hides the route and checks the item.
                Ui.Click(form, "MenuRoutes");
                Assert.True(route.IsVisible);
                Assert.False(item.Checked);
                Ui.Click(form, "MenuRoutes");
                Assert.False(route.IsVisible);
                Assert.True(item.Checked);
            }
            finally { Ui.Close(form); }
        }

        [Fact]
        public void DeletingMarksRemovesOnlyTheHighlightOverlays()
        {
            var form = Load();
            try
            {
                var map = Ui.Get<GMapControl>(form, "gMapControl1");
                // Highlights as chart clicks leave them, side by side and between others.
                Ui.Run(() =>
                {
                    // The duplicates placed side by side show that removal does not skip the
                    // second of two neighbouring highlights.
                    foreach (var id in new[] { "markersC1", "Erorr", "Erorr", "markersC2", "Erorr" })
                        map.Overlays.Add(new GMapOverlay(id));
                });
                Ui.Click(form, "Menudel");
                // The markersC1 overlay and every Erorr overlay are gone. markersC2 and the five
                // track overlays remain, in their order.
                Assert.Equal(Enumerable.Repeat("markers1", 5).Concat(new[] { "markersC2" }), map.Overlays.Select(o => o.Id));
            }
            finally { Ui.Close(form); }
        }
    }
}
