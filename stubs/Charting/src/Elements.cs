// Stand-in for the framework chart control (System.Windows.Forms.DataVisualization), for running under Mono,
// whose own copy throws NotImplementedException. Only the members the program calls.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// Imitates the element types of the framework chart control: enums, named collections whose
    /// changes notify the owning chart, points and series with marker settings, areas with four
    /// axes and two cursors, plus hit-test and cursor-event results. The enums hold only some of
    /// the framework's members, so their numeric values need not match the framework's.
    /// </summary>
    public enum SeriesChartType { Point, FastPoint, Line, Spline, StepLine, FastLine }
    public enum ChartDashStyle { NotSet, Dash, Dot, Solid }
    public enum MarkerStyle { None, Circle, Diamond }
    public enum AxisEnabled { Auto, True, False }
    public enum AxisType { Primary, Secondary }
    public enum ChartValueType { Auto, Double, Single, Time }
    public enum DateTimeIntervalType { Auto, Number, Hours, Seconds, Milliseconds }
    public enum IntervalAutoMode { FixedCount, VariableCount }
    [Flags] public enum AntiAliasingStyles { None = 0, Text = 1, Graphics = 2, All = 3 }
    public enum ScrollBarButtonStyles { None, All }
    public enum ChartColorPalette { BrightPastel, Bright }
    public enum ChartElementType { Nothing, PlottingArea, Axis, AxisLabels, Gridlines, DataPoint, ScrollBarThumbTracker }

    public abstract class ChartNamedElement
    {
        internal Chart chart;
        public string Name { get; set; } = "";
    }

    /// <summary>Every change (add, replace, remove, clear) redraws the owning chart.</summary>
    public class ChartElementCollection<T> : Collection<T>
    {
        readonly Func<Chart> owner;
        internal ChartElementCollection(Func<Chart> owner) { this.owner = owner; }
        internal Chart Chart => owner();
        internal virtual void Adopt(T item) { }
        protected override void InsertItem(int index, T item) { Adopt(item); base.InsertItem(index, item); Chart?.Changed(); }
        protected override void SetItem(int index, T item) { Adopt(item); base.SetItem(index, item); Chart?.Changed(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Chart?.Changed(); }
        protected override void ClearItems() { base.ClearItems(); Chart?.Changed(); }
        public void SuspendUpdates() { if (Chart != null) Chart.suspend++; }
        public void ResumeUpdates() => Chart?.Resume();
    }

    public class ChartNamedElementCollection<T> : ChartElementCollection<T> where T : ChartNamedElement
    {
        internal ChartNamedElementCollection(Chart c) : base(() => c) { }
        internal override void Adopt(T item) => item.chart = Chart;
        public T this[string name] => IndexOf(name) is int i && i >= 0 ? this[i]
            : throw new ArgumentException("A chart element with the name '" + name + "' could not be found.");
        public int IndexOf(string name) { for (int i = 0; i < Count; i++) if (this[i].Name == name) return i; return -1; }
        public bool IsUniqueName(string name) => IndexOf(name) < 0;
    }

    public class SeriesCollection : ChartNamedElementCollection<Series>
    {
        internal SeriesCollection(Chart c) : base(c) { }
        public Series Add(string name) { var s = new Series(name); Add(s); return s; }
    }

    public class StripLinesCollection : ChartElementCollection<StripLine>
    {
        internal StripLinesCollection(ChartArea a) : base(() => a.chart) { }
    }

    public class DataPointCollection : ChartElementCollection<DataPoint>
    {
        readonly Series series;
        internal DataPointCollection(Series s) : base(() => s.chart) { series = s; }
        internal override void Adopt(DataPoint p) => p.parent = series;
        public int AddXY(double xValue, double yValue) { Add(new DataPoint(xValue, yValue)); return Count - 1; }
        /// <summary>
        /// Only yValue[0] is used here, so any further Y values are dropped, whereas the framework
        /// overload stores every Y value given.
        /// </summary>
        public int AddXY(object xValue, params object[] yValue) => AddXY(Num(xValue), Num(yValue[0]));
        /// <summary>Indexed point: X is its 1-based position, as the framework chart plots it.</summary>
        public int AddY(double yValue) => AddXY(Count + 1, yValue);
        static double Num(object o) => o is DateTime d ? d.ToOADate() : Convert.ToDouble(o, CultureInfo.InvariantCulture);
    }

    /// <summary>Marker settings; a point falls back to its series for the ones it does not set.</summary>
    public class DataPointCustomProperties : ChartNamedElement
    {
        internal DataPointCustomProperties parent;
        MarkerStyle? style; int? size, borderWidth; Color? color, borderColor;
        void Inv() => (chart ?? parent?.chart)?.Changed();
        public MarkerStyle MarkerStyle { get => style ?? parent?.MarkerStyle ?? MarkerStyle.None; set { style = value; Inv(); } }
        public int MarkerSize { get => size ?? parent?.MarkerSize ?? 5; set { size = value; Inv(); } }
        public Color MarkerColor { get => color ?? parent?.MarkerColor ?? Color.Empty; set { color = value; Inv(); } }
        public Color MarkerBorderColor { get => borderColor ?? parent?.MarkerBorderColor ?? Color.Empty; set { borderColor = value; Inv(); } }
        public int MarkerBorderWidth { get => borderWidth ?? parent?.MarkerBorderWidth ?? 1; set { borderWidth = value; Inv(); } }
    }

    public class DataPoint : DataPointCustomProperties
    {
        public DataPoint(double xValue, double yValue) { XValue = xValue; YValues = new[] { yValue }; }
        public double XValue { get; set; }
        public double[] YValues { get; set; }
        public bool IsEmpty { get; set; }
        internal bool Skip => IsEmpty || double.IsNaN(YValues[0]);
    }

    public class Series : DataPointCustomProperties
    {
        SeriesChartType type = SeriesChartType.Line; Color color; ChartDashStyle dash = ChartDashStyle.Solid;
        public Series() { Points = new DataPointCollection(this); }
        public Series(string name) : this() { Name = name; }
        public DataPointCollection Points { get; }
        public SeriesChartType ChartType { get => type; set { type = value; chart?.Changed(); } }
        public Color Color { get => color; set { color = value; chart?.Changed(); } }
        public ChartDashStyle BorderDashStyle { get => dash; set { dash = value; chart?.Changed(); } }
        public string ChartArea { get; set; } = "";
        public string Legend { get; set; } = "";
        public bool IsVisibleInLegend { get; set; } = true;
        public ChartValueType XValueType { get; set; }
        public ChartValueType YValueType { get; set; }
        public AxisType YAxisType { get; set; }
    }

    public class Legend : ChartNamedElement
    {
        public bool Enabled { get; set; } = true;
    }

    public class Title : ChartNamedElement
    {
        string text = ""; bool visible = true;
        public string Text { get => text; set { text = value; chart?.Changed(); } }
        public bool Visible { get => visible; set { visible = value; chart?.Changed(); } }
        public Color BackColor { get; set; }
        public Font Font { get; set; } = new Font(FontFamily.GenericSansSerif, 8f);
    }

    public class ElementPosition
    {
        public ElementPosition() { Auto = true; }
        public ElementPosition(float x, float y, float width, float height) { X = x; Y = y; Width = width; Height = height; }
        public bool Auto { get; set; }
        public float X { get; set; }
        public float Y { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        /// <summary>This position (percent) inside r.</summary>
        internal RectangleF In(RectangleF r) => new RectangleF(r.X + r.Width * X / 100, r.Y + r.Height * Y / 100, r.Width * Width / 100, r.Height * Height / 100);
    }

    public class ChartArea : ChartNamedElement
    {
        ElementPosition inner = new ElementPosition();
        internal RectangleF rect, plot;
        public ChartArea()
        {
            AxisX = new Axis(this, 0); AxisY = new Axis(this, 1); AxisX2 = new Axis(this, 2); AxisY2 = new Axis(this, 3);
            CursorX = new Cursor(this, true); CursorY = new Cursor(this, false);
        }
        public ChartArea(string name) : this() { Name = name; }
        public Axis AxisX { get; }
        public Axis AxisY { get; }
        public Axis AxisX2 { get; }
        public Axis AxisY2 { get; }
        public Cursor CursorX { get; }
        public Cursor CursorY { get; }
        public ElementPosition Position { get; set; } = new ElementPosition();
        public ElementPosition InnerPlotPosition { get => inner; set { inner = value; chart?.Changed(); } }
        internal Axis[] Axes => new[] { AxisX, AxisY, AxisX2, AxisY2 };
        internal List<Series> Series => chart == null ? new List<Series>() : chart.Series.Where(s => chart.AreaOf(s) == this).ToList();
    }

    public class Grid
    {
        internal Grid(bool major) { Enabled = major; }
        public bool Enabled { get; set; }
        public Color LineColor { get; set; } = Color.Black;
        public ChartDashStyle LineDashStyle { get; set; } = ChartDashStyle.Solid;
        public double Interval { get; set; } = double.NaN;
        public DateTimeIntervalType IntervalType { get; set; }
        public DateTimeIntervalType IntervalOffsetType { get; set; }
    }

    public class TickMark : Grid { internal TickMark(bool major) : base(major) { } }

    public class LabelStyle
    {
        public bool Enabled { get; set; } = true;
        public string Format { get; set; } = "";
        public DateTimeIntervalType IntervalType { get; set; }
    }

    public class AxisScaleView
    {
        readonly Axis axis;
        internal double start = double.NaN, size;
        internal AxisScaleView(Axis a) { axis = a; }
        public bool Zoomable { get; set; } = true;
        public DateTimeIntervalType SmallScrollMinSizeType { get; set; }
        /// <summary>Shows only viewStart .. viewStart + viewSize of the axis.</summary>
        public void Zoom(double viewStart, double viewSize) { start = viewStart; size = viewSize; axis.Inv(); }
    }

    /// <summary>Settings only: the scroll bar belongs to user zooming, which the program turns off.</summary>
    public class AxisScrollBar
    {
        public bool Enabled { get; set; } = true;
        public double Size { get; set; } = 14;
        public ScrollBarButtonStyles ButtonStyle { get; set; } = ScrollBarButtonStyles.All;
        public Color BackColor { get; set; }
        public Color ButtonColor { get; set; }
        public Color LineColor { get; set; }
        public bool IsPositionedInside { get; set; } = true;
    }

    public class StripLine
    {
        public double Interval { get; set; }
        public double IntervalOffset { get; set; }
        public double StripWidth { get; set; }
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public Color ForeColor { get; set; } = Color.Black;
        public string Text { get; set; } = "";
    }

    /// <summary>What HitTest returns for an axis label.</summary>
    public class CustomLabel
    {
        internal CustomLabel(Axis axis) { Axis = axis; }
        public Axis Axis { get; }
    }

    public class HitTestResult
    {
        public ChartElementType ChartElementType { get; internal set; }
        public object Object { get; internal set; }
        public int PointIndex { get; internal set; } = -1;
    }

    public class CursorEventArgs : EventArgs
    {
        internal CursorEventArgs(double position, double start, double end) { NewPosition = position; NewSelectionStart = start; NewSelectionEnd = end; }
        public double NewPosition { get; }
        public double NewSelectionStart { get; }
        public double NewSelectionEnd { get; }
    }

    public class PrintingManager
    {
        readonly Chart chart;
        internal PrintingManager(Chart c) { chart = c; }
        public void PrintPaint(Graphics graphics, Rectangle position) => chart.PrintPaint(graphics, position);
    }

    /// <summary>Cursor line and selection band along AxisX (CursorX) or AxisY (CursorY).</summary>
    public class Cursor
    {
        readonly ChartArea area;
        internal readonly bool isX;
        double position = double.NaN, start = double.NaN, end = double.NaN;
        internal Cursor(ChartArea a, bool x) { area = a; isX = x; }
        internal Axis Axis => isX ? area.AxisX : area.AxisY;
        public double Position { get => position; set { position = value; area.chart?.Changed(); } }
        public double SelectionStart { get => start; set { start = value; area.chart?.Changed(); } }
        public double SelectionEnd { get => end; set { end = value; area.chart?.Changed(); } }
        public bool IsUserEnabled { get; set; }
        public bool IsUserSelectionEnabled { get; set; }
        public bool AutoScroll { get; set; } = true;
        public Color LineColor { get; set; } = Color.Red;
        public int LineWidth { get; set; } = 1;
        public ChartDashStyle LineDashStyle { get; set; } = ChartDashStyle.Solid;
        public Color SelectionColor { get; set; } = Color.LightGray;
        /// <summary>Positions snap to multiples of Interval; 0 means no snapping.</summary>
        public double Interval { get; set; } = 1;
        public void SetCursorPixelPosition(PointF point, bool roundToBoundary) => Position = Value(isX ? point.X : point.Y, roundToBoundary);
        internal double Value(float pixel, bool clamp)
        {
            area.chart?.EnsureLayout();
            RectangleF p = area.plot;
            if (clamp) pixel = isX ? Math.Max(p.Left, Math.Min(p.Right, pixel)) : Math.Max(p.Top, Math.Min(p.Bottom, pixel));
            double v = Axis.PixelPositionToValue(pixel);
            return Interval > 0 ? Math.Round(v / Interval) * Interval : v;
        }
    }
}
