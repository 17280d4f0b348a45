/*
 * Stand-in for the map library's map control (GMap.NET.WindowsForms.GMapControl). No tiles are
 * drawn: a plain ground with the provider's name in a corner, and on it the overlays' markers and
 * routes placed by Web Mercator with 256-pixel tiles. Only the members the program calls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GMap.NET.MapProviders;
using GMap.NET.ObjectModel;

namespace GMap.NET.WindowsForms
{
    /// <summary>
    /// A map control that places each overlay's routes and markers by turning latitude and
    /// longitude into Web Mercator pixels measured from Position at the current Zoom. Adding an
    /// overlay to Overlays points that overlay back at the control, and any insert, replace, remove
    /// or clear of that list repaints. Dragging moves Position by the pointer's pixel offset.
    /// Hovering tracks the topmost marker and raises OnMarkerLeave when the pointer leaves it. A
    /// click that does not end a drag goes to OnMarkerClick.
    /// </summary>
    public delegate void MarkerClick(GMapMarker item, MouseEventArgs e);
    public delegate void MarkerLeave(GMapMarker item);

    public class GMapControl : UserControl
    {
        PointLatLng position;
        double zoom = 1;
        int minZoom = 1, maxZoom = 21;
        GMapProvider provider = GMapProviders.GoogleMap;
        bool markersEnabled = true, routesEnabled = true;
        GMapMarker hover;
        Point dragFrom;
        PointF dragCentre;
        bool dragging, dragged;

        public GMapControl()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
            Overlays.Added = o => o.Control = this;
            Overlays.Changed = Invalidate;
        }

        public event MarkerClick OnMarkerClick;
        public event MarkerLeave OnMarkerLeave;

        public ObservableList<GMapOverlay> Overlays { get; } = new ObservableList<GMapOverlay>();
        public bool CanDragMap { get; set; } = true;
        public MouseButtons DragButton { get; set; } = MouseButtons.Left;
        /// <summary>
        /// In this stub, GrayScaleMode, NegativeMode and PolygonsEnabled are only stored and
        /// nothing reads them. In the library, they recolour the tiles and show or hide polygons.
        /// </summary>
        public bool GrayScaleMode { get; set; }
        public bool NegativeMode { get; set; }
        public bool PolygonsEnabled { get; set; } = true;
        /// <summary>
        /// This stub stores MouseWheelZoomType but never reads it: OnMouseWheel always zooms at the
        /// pointer and re-centres there. In the library, this setting chooses where the wheel zoom
        /// is anchored.
        /// </summary>
        public MouseWheelZoomType MouseWheelZoomType { get; set; }

        public bool MarkersEnabled
        {
            get { return markersEnabled; }
            set { markersEnabled = value; Invalidate(); }
        }

        public bool RoutesEnabled
        {
            get { return routesEnabled; }
            set { routesEnabled = value; Invalidate(); }
        }

        public GMapProvider MapProvider
        {
            get { return provider; }
            set { provider = value; Invalidate(); }
        }

        /// <summary>The point at the centre of the control.</summary>
        public PointLatLng Position
        {
            get { return position; }
            set { position = value; Invalidate(); }
        }

        /// <summary>Kept within MinZoom and MaxZoom.</summary>
        public double Zoom
        {
            get { return zoom; }
            set { zoom = Math.Max(minZoom, Math.Min(maxZoom, value)); Invalidate(); }
        }

        public int MinZoom
        {
            get { return minZoom; }
            set { minZoom = value; Zoom = zoom; }
        }

        public int MaxZoom
        {
            get { return maxZoom; }
            set { maxZoom = value; Zoom = zoom; }
        }

        /// <summary>Web Mercator: the world is 256·2^Zoom pixels square.</summary>
        PointF World(PointLatLng p)
        {
            double size = 256 * Math.Pow(2, zoom);
            double sin = Math.Sin(Math.Max(-85.05, Math.Min(85.05, p.Lat)) * Math.PI / 180);
            return new PointF((float)((p.Lng + 180) / 360 * size), (float)((0.5 - Math.Log((1 + sin) / (1 - sin)) / (4 * Math.PI)) * size));
        }

        PointLatLng LatLng(PointF w)
        {
            double size = 256 * Math.Pow(2, zoom);
            double lat = 90 - 360 * Math.Atan(Math.Exp((w.Y / size - 0.5) * 2 * Math.PI)) / Math.PI;
            return new PointLatLng(lat, w.X / size * 360 - 180);
        }

        /// <summary>Where a point lies on the control.</summary>
        Point Local(PointLatLng p)
        {
            PointF w = World(p), c = World(position);
            return new Point((int)Math.Round(w.X - c.X + Width / 2.0), (int)Math.Round(w.Y - c.Y + Height / 2.0));
        }

        /// <summary>The topmost marker under the pointer, or null.</summary>
        GMapMarker MarkerAt(Point p)
        {
            if (!markersEnabled) return null;
            for (int i = Overlays.Count - 1; i >= 0; i--)
            {
                for (int j = Overlays[i].Markers.Count - 1; j >= 0; j--)
                {
                    GMapMarker m = Overlays[i].Markers[j];
                    if (m.Bounds(Local(m.Position)).Contains(p)) return m;
                }
            }
            return null;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(Color.Gainsboro);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            foreach (GMapOverlay o in Overlays)
            {
                if (!routesEnabled) break;
                foreach (GMapRoute r in o.Routes)
                {
                    if (!r.IsVisible || r.Points.Count < 2) continue;
                    g.DrawLines(r.Stroke, r.Points.ConvertAll(Local).ToArray());
                }
            }
            foreach (GMapOverlay o in Overlays)
            {
                if (!markersEnabled) break;
                foreach (GMapMarker m in o.Markers)
                {
                    g.DrawImage(m.Image, m.Bounds(Local(m.Position)));
                }
            }
            if (hover != null && hover.ToolTip != null && !string.IsNullOrEmpty(hover.ToolTipText))
            {
                Rectangle r = hover.Bounds(Local(hover.Position));
                hover.ToolTip.Draw(g, new Point(r.Right, r.Top), Font);
            }
            if (provider != null)
            {
                g.DrawString(provider.Name, Font, Brushes.DimGray, 4, Height - Font.Height - 4);
            }
            base.OnPaint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            dragged = false;
            if (CanDragMap && e.Button == DragButton)
            {
                dragging = true;
                dragFrom = e.Location;
                dragCentre = World(position);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragging && (Math.Abs(e.X - dragFrom.X) > 2 || Math.Abs(e.Y - dragFrom.Y) > 2 || dragged))
            {
                dragged = true;
                Position = LatLng(new PointF(dragCentre.X - e.X + dragFrom.X, dragCentre.Y - e.Y + dragFrom.Y));
                return;
            }
            GMapMarker over = MarkerAt(e.Location);
            if (over != hover)
            {
                LeaveMarker();
                hover = over;
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            dragging = false;
        }

        /// <summary>A click that was not the end of a drag goes to the marker under the pointer.</summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            GMapMarker m = dragged ? null : MarkerAt(e.Location);
            if (m != null) OnMarkerClick?.Invoke(m, e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            LeaveMarker();
            Invalidate();
        }

        void LeaveMarker()
        {
            GMapMarker old = hover;
            hover = null;
            if (old != null) OnMarkerLeave?.Invoke(old);
        }

        /// <summary>Zooms one step, re-centring the map at the pointer.</summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (e.Delta == 0) return;
            PointF c = World(position);
            position = LatLng(new PointF(c.X + e.X - Width / 2f, c.Y + e.Y - Height / 2f));
            Zoom = Math.Round(zoom) + Math.Sign(e.Delta);
        }
    }
}
