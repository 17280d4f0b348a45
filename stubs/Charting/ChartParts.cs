/*
 * Stand-in for the chart parts of System.Windows.Forms.DataVisualization.Charting (Mono's own throw
 * NotImplementedException once a chart area or a series is added). Written from the program's
 * calls only: series of Y values at X = 1, 2, 3..., one chart area with a zoomable X view, titles,
 * a legend and grids. Every change repaints the chart that holds the part.
 */
using System.Collections.ObjectModel;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType
    {
        Point,
        Spline
    }

    public enum MarkerStyle
    {
        Circle,
        Triangle,
        Square,
        Diamond
    }

    /// <summary>A part of a chart: knows its owner so that a change repaints the chart.</summary>
    public abstract class ChartPart
    {
        internal ChartPart Owner;
        internal Chart Chart;

        internal Chart Root
        {
            get
            {
                ChartPart part = this;
                while (part.Owner != null) part = part.Owner;
                return part.Chart;
            }
        }

        internal void Changed()
        {
            Chart chart = Root;
            if (chart != null) chart.Invalidate();
        }

        internal void Set<T>(ref T field, T value)
        {
            field = value;
            Changed();
        }
    }

    /// <summary>The chart's lists of series, areas, titles and legends; adding a part ties it to the chart.</summary>
    public class ChartCollection<T> : Collection<T> where T : ChartPart
    {
        readonly Chart chart;

        internal ChartCollection(Chart chart)
        {
            this.chart = chart;
        }

        protected override void InsertItem(int index, T item)
        {
            item.Chart = chart;
            base.InsertItem(index, item);
            chart.Invalidate();
        }
    }

    public class Title : ChartPart
    {
        string text = "";

        public string Text { get { return text; } set { Set(ref text, value ?? ""); } }
    }

    /// <summary>The legend box; it lists the enabled series shown in the legend.</summary>
    public class Legend : ChartPart
    {
    }

    public class HitTestResult
    {
        public Series Series { get; internal set; }
    }

    public class DataPoint : ChartPart
    {
        internal double X, Y;
        int markerSize = -1;

        /// <summary>The point's own marker size once set, else its series'.</summary>
        public int MarkerSize
        {
            get { return markerSize >= 0 ? markerSize : ((Series)Owner).MarkerSize; }
            set { Set(ref markerSize, value); }
        }
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        readonly Series series;

        internal DataPointCollection(Series series)
        {
            this.series = series;
        }

        /// <summary>Adds a point at X = its one-based number.</summary>
        public void AddY(double y)
        {
            Add(new DataPoint { Owner = series, X = Count + 1, Y = y });
            series.Changed();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            series.Changed();
        }
    }

    public class Series : ChartPart
    {
        string name = "", legendText = "";
        Color color = Color.Black, markerColor = Color.Empty;
        int borderWidth = 1, markerSize = 5;
        bool enabled = true, visibleInLegend = true, valueShownAsLabel;
        MarkerStyle markerStyle;
        Font font;
        SeriesChartType chartType;

        public Series()
        {
            Points = new DataPointCollection(this);
        }

        public DataPointCollection Points { get; private set; }
        public string Name { get { return name; } set { Set(ref name, value); } }
        public string LegendText { get { return legendText; } set { Set(ref legendText, value); } }
        public Color Color { get { return color; } set { Set(ref color, value); } }
        public int BorderWidth { get { return borderWidth; } set { Set(ref borderWidth, value); } }
        public bool Enabled { get { return enabled; } set { Set(ref enabled, value); } }
        public bool IsVisibleInLegend { get { return visibleInLegend; } set { Set(ref visibleInLegend, value); } }
        public bool IsValueShownAsLabel { get { return valueShownAsLabel; } set { Set(ref valueShownAsLabel, value); } }
        public MarkerStyle MarkerStyle { get { return markerStyle; } set { Set(ref markerStyle, value); } }
        public int MarkerSize { get { return markerSize; } set { Set(ref markerSize, value); } }
        public Color MarkerColor { get { return markerColor; } set { Set(ref markerColor, value); } }
        public Font Font { get { return font; } set { Set(ref font, value); } }
        public SeriesChartType ChartType { get { return chartType; } set { Set(ref chartType, value); } }
    }

    /// <summary>The X cursor's settings; the program keeps the user cursor and selection off.</summary>
    public class ChartCursor
    {
        public bool AutoScroll { get; set; }
        public bool IsUserEnabled { get; set; }
        public bool IsUserSelectionEnabled { get; set; }
    }

    public class ChartArea : ChartPart
    {
        bool visible = true;

        public ChartArea()
        {
            AxisX = new Axis(this);
            AxisY = new Axis(this);
            CursorX = new ChartCursor();
        }

        public string Name { get; set; }
        public bool Visible { get { return visible; } set { Set(ref visible, value); } }
        public Axis AxisX { get; private set; }
        public Axis AxisY { get; private set; }
        public ChartCursor CursorX { get; private set; }
    }

    public class Grid : ChartPart
    {
        bool enabled;
        double interval;

        internal Grid(Axis axis, bool enabled)
        {
            Owner = axis;
            this.enabled = enabled;
        }

        public bool Enabled { get { return enabled; } set { Set(ref enabled, value); } }

        /// <summary>Distance between lines in axis units; 0 takes the axis' label step.</summary>
        public double Interval { get { return interval; } set { Set(ref interval, value); } }
    }

    /// <summary>The part of the axis shown: NaN start or size follow the data.</summary>
    public class AxisScaleView : ChartPart
    {
        internal double Start = double.NaN, Size = double.NaN;

        internal AxisScaleView(Axis axis)
        {
            Owner = axis;
            Zoomable = true;
        }

        public bool Zoomable { get; set; }

        /// <summary>The view's start; setting it moves the view and keeps its size.</summary>
        public double Position
        {
            get { return ((Axis)Owner).ViewMinimum; }
            set
            {
                Axis axis = (Axis)Owner;
                Size = axis.ViewMaximum - axis.ViewMinimum;
                Set(ref Start, value);
            }
        }

        public void Zoom(double start, double end)
        {
            if (!Zoomable || end <= start) return;
            Size = end - start;
            Set(ref Start, start);
        }
    }

    public class AxisScrollBar : ChartPart
    {
        bool enabled = true;

        internal AxisScrollBar(Axis axis)
        {
            Owner = axis;
        }

        public Axis Axis { get { return (Axis)Owner; } }
        public bool Enabled { get { return enabled; } set { Set(ref enabled, value); } }
        public bool IsPositionedInside { get; set; }
    }

    public class Axis : ChartPart
    {
        double maximum = double.NaN;

        internal Axis(ChartArea area)
        {
            Owner = area;
            ScaleView = new AxisScaleView(this);
            ScrollBar = new AxisScrollBar(this);
            MajorGrid = new Grid(this, true);
            MinorGrid = new Grid(this, false);
        }

        public AxisScaleView ScaleView { get; private set; }
        public AxisScrollBar ScrollBar { get; private set; }
        public Grid MajorGrid { get; private set; }
        public Grid MinorGrid { get; private set; }

        /// <summary>The top of the scale; NaN follows the data.</summary>
        public double Maximum { get { return maximum; } set { Set(ref maximum, value); } }

        internal bool Vertical { get { return this == ((ChartArea)Owner).AxisY; } }

        internal double ViewMinimum
        {
            get
            {
                if (!double.IsNaN(ScaleView.Start)) return ScaleView.Start;
                return Root == null ? 0 : Root.DataRange(Vertical)[0];
            }
        }

        internal double ViewMaximum
        {
            get
            {
                if (!double.IsNaN(ScaleView.Size)) return ViewMinimum + ScaleView.Size;
                if (Root == null) return 1;
                double[] range = Root.DataRange(Vertical);
                return ViewMinimum + range[1] - range[0];
            }
        }

        /// <summary>The value drawn at the pixel: a pixel column for X, a pixel row for Y.</summary>
        public double PixelPositionToValue(double position)
        {
            return new AxisScale(this, Root.PlotArea()).ToValue(position);
        }
    }

    /// <summary>An axis' view laid over the plot rectangle: value to pixel and back, exact inverses.</summary>
    internal class AxisScale
    {
        internal readonly double Min, Max;
        readonly double start, length;

        internal AxisScale(Axis axis, RectangleF plot)
        {
            Min = axis.ViewMinimum;
            Max = axis.ViewMaximum;
            bool vertical = axis.Vertical;
            start = vertical ? plot.Bottom : plot.Left;
            length = vertical ? -plot.Height : plot.Width;
        }

        internal float ToPixel(double value)
        {
            return (float)(start + (value - Min) / (Max - Min) * length);
        }

        internal double ToValue(double pixel)
        {
            return Min + (pixel - start) / length * (Max - Min);
        }
    }
}
