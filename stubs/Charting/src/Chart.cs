// Stand-in for the framework chart control (System.Windows.Forms.DataVisualization), for running under Mono,
// whose own copy throws NotImplementedException. Only the members the program calls; plain GDI+ drawing.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>One of the four axes of an area (kind 0 X, 1 Y, 2 X2, 3 Y2). NaN Minimum/Maximum means automatic.</summary>
    public class Axis
    {
        internal readonly ChartArea area;
        internal readonly int kind;
        double min = double.NaN, max = double.NaN;
        // Last layout: automatic limits, shown range, pixels of its ends, label step, label band width.
        internal double autoMin = double.NaN, autoMax = double.NaN, vMin = 0, vMax = 1, step = 1;
        internal float p0, p1, band;
        internal bool shown;
        internal Axis(ChartArea a, int k) { area = a; kind = k; ScaleView = new AxisScaleView(this); StripLines = new StripLinesCollection(a); }
        internal void Inv() => area.chart?.Changed();
        internal bool Vertical => kind % 2 == 1;
        /// <summary>
        /// Only ChartValueType.Time makes the X axis a date axis in this stub, whereas the real
        /// chart also treats Date and DateTime X values as dates.
        /// </summary>
        internal bool IsDate => kind % 2 == 0 && area.Series.Any(s => s.XValueType == ChartValueType.Time);

        public double Minimum { get => double.IsNaN(min) ? autoMin : min; set { min = value; Inv(); } }
        public double Maximum { get => double.IsNaN(max) ? autoMax : max; set { max = value; Inv(); } }
        public string Title { get; set; } = "";
        public AxisEnabled Enabled { get; set; }
        /// <summary>
        /// Only stored: Px always maps values linearly, so a logarithmic axis is drawn linearly
        /// here, unlike in the real chart.
        /// </summary>
        public bool IsLogarithmic { get; set; }
        public IntervalAutoMode IntervalAutoMode { get; set; }
        public int LineWidth { get; set; } = 1;
        public ChartDashStyle LineDashStyle { get; set; } = ChartDashStyle.Solid;
        public LabelStyle LabelStyle { get; } = new LabelStyle();
        public Grid MajorGrid { get; } = new Grid(true);
        public Grid MinorGrid { get; } = new Grid(false);
        public TickMark MajorTickMark { get; } = new TickMark(true);
        /// <summary>
        /// Never drawn in this stub, because DrawAxis draws only MajorTickMark; the real chart
        /// draws enabled minor tick marks.
        /// </summary>
        public TickMark MinorTickMark { get; } = new TickMark(false);
        public AxisScaleView ScaleView { get; }
        /// <summary>
        /// Only stored: no scroll bar is ever drawn here, even when ScaleView is zoomed, while the
        /// real chart shows one.
        /// </summary>
        public AxisScrollBar ScrollBar { get; } = new AxisScrollBar();
        public StripLinesCollection StripLines { get; }

        public double PixelPositionToValue(double position)
        {
            area.chart?.EnsureLayout();
            return vMin + (position - p0) / (p1 - p0) * (vMax - vMin);
        }

        public double ValueToPixelPosition(double axisValue)
        {
            area.chart?.EnsureLayout();
            return Px(axisValue);
        }

        internal float Px(double v) => (float)Math.Max(-1e5, Math.Min(1e5, p0 + (v - vMin) / (vMax - vMin) * (p1 - p0)));

        static double Nice(double raw)
        {
            if (!(raw > 0) || double.IsInfinity(raw)) return 1;
            double e = Math.Pow(10, Math.Floor(Math.Log10(raw))), f = raw / e;
            return (f <= 1 ? 1 : f <= 2 ? 2 : f <= 5 ? 5 : 10) * e;
        }

        /// <summary>Nice step for about count intervals; date axes step in whole seconds and their multiples.
        /// A nice step over twice the raw one (5 for 2.25) is taken down to 2, so at least half the intervals stay.</summary>
        internal double AutoStep(double count) { double u = IsDate ? 86400 : 1, raw = (vMax - vMin) * u / Math.Max(1, count), s = Nice(raw); return (s > 2 * raw ? s * 0.4 : s) / u; }

        /// <summary>Sets the automatic and shown range from the data range lo..hi (lo > hi: no data).</summary>
        internal void Range(double lo, double hi)
        {
            if (lo > hi) { lo = 0; hi = 1; }
            if (Vertical) { lo = Math.Min(lo, 0); hi = Math.Max(hi, 0); }
            if (!double.IsNaN(min)) lo = min;
            if (!double.IsNaN(max)) hi = max;
            if (!(hi > lo)) { lo -= 0.5; hi = lo + 1; }
            double s = Nice((hi - lo) / 5);
            autoMin = Math.Floor(lo / s) * s;
            autoMax = Math.Ceiling(hi / s) * s;
            vMin = Minimum; vMax = Maximum;
            if (!double.IsNaN(ScaleView.start)) { vMin = ScaleView.start; vMax = vMin + ScaleView.size; }
            if (!(vMax > vMin)) vMax = vMin + 1;
        }

        /// <summary>Step of a grid or tick mark: its own Interval (in IntervalType units) or the given automatic one.</summary>
        internal double StepOf(Grid g, double auto)
        {
            var t = g.IntervalType;
            double s = g.Interval / (t == DateTimeIntervalType.Hours ? 24 : t == DateTimeIntervalType.Seconds ? 86400 : t == DateTimeIntervalType.Milliseconds ? 864e5 : 1);
            return s > 0 && (vMax - vMin) / s <= 1000 ? s : auto;
        }

        internal IEnumerable<double> Ticks(double s)
        {
            if (!(s > 0)) yield break;
            double first = Math.Ceiling(vMin / s - 1e-9);
            for (int i = 0; i <= 1000; i++)
            {
                double v = (first + i) * s;
                if (v > vMax + s * 1e-9) yield break;
                yield return Math.Abs(v) < s * 1e-9 ? 0 : v;
            }
        }

        internal string Label(double v)
        {
            string f = LabelStyle.Format;
            try
            {
                if (IsDate) return DateTime.FromOADate(v).ToString(string.IsNullOrEmpty(f) ? "T" : f);
                return string.IsNullOrEmpty(f) ? Math.Round(v, Math.Max(0, Math.Min(15, (int)-Math.Floor(Math.Log10(step) + 1e-9)))).ToString() : v.ToString(f);
            }
            catch (ArgumentException) { return v.ToString("G6"); }
        }
    }

    public class Chart : Control, ISupportInitialize
    {
        static readonly Color[] bright = { Color.Green, Color.Blue, Color.Purple, Color.Lime, Color.Fuchsia, Color.Teal, Color.Yellow, Color.Gray };
        static readonly Color[] pastel = { Color.FromArgb(65, 140, 240), Color.FromArgb(252, 180, 65), Color.FromArgb(224, 64, 10), Color.FromArgb(5, 100, 146), Color.FromArgb(191, 191, 191), Color.FromArgb(26, 59, 105), Color.FromArgb(255, 227, 130), Color.FromArgb(18, 156, 221) };
        internal int suspend;
        bool dirty = true;
        AntiAliasingStyles antiAliasing = AntiAliasingStyles.All;
        readonly List<Cursor> dragging = new List<Cursor>();

        public Chart()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
            ChartAreas = new ChartNamedElementCollection<ChartArea>(this);
            Series = new SeriesCollection(this);
            Legends = new ChartNamedElementCollection<Legend>(this);
            Titles = new ChartNamedElementCollection<Title>(this);
            Printing = new PrintingManager(this);
        }

        public ChartNamedElementCollection<ChartArea> ChartAreas { get; }
        public SeriesCollection Series { get; }
        /// <summary>Kept for the designer code; legends are not drawn (every series the program keeps is out of the legend).</summary>
        public ChartNamedElementCollection<Legend> Legends { get; }
        public ChartNamedElementCollection<Title> Titles { get; }
        public PrintingManager Printing { get; }
        public ChartColorPalette Palette { get; set; }
        public AntiAliasingStyles AntiAliasing { get => antiAliasing; set { antiAliasing = value; Changed(); } }
        public Color BorderlineColor { get; set; }
        public ChartDashStyle BorderlineDashStyle { get; set; }
        public event EventHandler<CursorEventArgs> SelectionRangeChanging;

        public void BeginInit() => suspend++;
        public void EndInit() => Resume();
        public void ResetAutoValues() => Changed();

        internal void Changed() { dirty = true; if (suspend == 0) Invalidate(); }
        internal void Resume() { if (suspend > 0) suspend--; if (suspend == 0) Invalidate(); }
        internal ChartArea AreaOf(Series s) => ChartAreas.FirstOrDefault(a => a.Name == s.ChartArea) ?? ChartAreas.FirstOrDefault();
        Axis YOf(ChartArea a, Series s) => s.YAxisType == AxisType.Secondary ? a.AxisY2 : a.AxisY;

        /// <summary>Brings positions and ranges up to date for the control's own size (pixel/value conversions).</summary>
        internal void EnsureLayout()
        {
            if (!dirty) return;
            using (var b = new Bitmap(1, 1)) using (var g = Graphics.FromImage(b)) DoLayout(g, ClientRectangle);
            dirty = false;
        }

        protected override void OnResize(EventArgs e) { dirty = true; base.OnResize(e); }

        protected override void OnPaint(PaintEventArgs e)
        {
            try { Draw(e.Graphics, ClientRectangle); dirty = false; }
            catch (Exception ex) { e.Graphics.DrawString(ex.Message, Font, Brushes.Red, 2, 2); }
            base.OnPaint(e);
        }

        internal void PrintPaint(Graphics g, Rectangle r) { Draw(g, r); dirty = true; }

        float TitleHeight(Title t) => t.Visible ? t.Font.Height + 4 : 0;

        void DoLayout(Graphics g, Rectangle bounds)
        {
            var avail = RectangleF.FromLTRB(bounds.Left, bounds.Top + Titles.Sum(t => TitleHeight(t)), bounds.Right, bounds.Bottom);
            foreach (var a in ChartAreas) LayoutArea(g, a, avail);
        }

        void LayoutArea(Graphics g, ChartArea a, RectangleF avail)
        {
            var r = a.rect = a.Position.Auto ? avail : a.Position.In(avail);
            var series = a.Series;
            foreach (var ax in a.Axes)
            {
                ax.shown = ax.Enabled == AxisEnabled.True || ax.Enabled == AxisEnabled.Auto && (ax.kind < 2 || ax.kind == 3 && series.Any(s => s.YAxisType == AxisType.Secondary));
                double lo = double.MaxValue, hi = double.MinValue;
                foreach (var s in series.Where(s => !ax.Vertical || YOf(a, s) == ax))
                    foreach (var dp in s.Points.ToArray())
                    {
                        double v = ax.Vertical ? dp.YValues[0] : dp.XValue;
                        if (double.IsNaN(v) || ax.Vertical && dp.IsEmpty) continue;
                        lo = Math.Min(lo, v); hi = Math.Max(hi, v);
                    }
                ax.Range(lo, hi);
            }
            float fh = Font.Height;
            // Label bands: Y from labels at an estimated step, X one line of text.
            foreach (var ax in a.Axes)
            {
                ax.step = ax.AutoStep((r.Height - 30) / 30);
                ax.band = !ax.shown || !ax.LabelStyle.Enabled ? 0 : ax.Vertical ? ax.Ticks(ax.step).Select(v => g.MeasureString(ax.Label(v), Font).Width).DefaultIfEmpty(0).Max() + 6 : fh + 6;
            }
            float Margin(Axis ax) => ax.shown ? ax.band + 4 + (ax.Title.Length > 0 ? fh + 2 : 0) : 0;
            RectangleF p = a.InnerPlotPosition.Auto
                ? RectangleF.FromLTRB(r.Left + 6 + Margin(a.AxisY), r.Top + 8 + Margin(a.AxisX2), r.Right - 14 - Margin(a.AxisY2), r.Bottom - 6 - Margin(a.AxisX))
                : a.InnerPlotPosition.In(r);
            a.plot = p = new RectangleF(p.X, p.Y, Math.Max(1, p.Width), Math.Max(1, p.Height));
            foreach (var ax in a.Axes)
            {
                if (ax.Vertical) { ax.p0 = p.Bottom; ax.p1 = p.Top; ax.step = ax.AutoStep(p.Height / 30); continue; }
                ax.p0 = p.Left; ax.p1 = p.Right;
                ax.step = ax.AutoStep(p.Width / 80);
                float w = ax.Ticks(ax.step).Select(v => g.MeasureString(ax.Label(v), Font).Width).DefaultIfEmpty(0).Max() + 12;
                if (w > 80) ax.step = ax.AutoStep(p.Width / w);
            }
        }

        /// <summary>
        /// DashDot and DashDotDot become solid lines in this stub, whereas the real chart draws
        /// them as dash-dot patterns.
        /// </summary>
        static Pen MakePen(Color c, float width, ChartDashStyle d) =>
            d == ChartDashStyle.NotSet || c.A == 0 ? null : new Pen(c, width) { DashStyle = d == ChartDashStyle.Dash ? DashStyle.Dash : d == ChartDashStyle.Dot ? DashStyle.Dot : DashStyle.Solid };

        void Draw(Graphics g, Rectangle bounds)
        {
            DoLayout(g, bounds);
            if (BackColor.A > 0) using (var b = new SolidBrush(BackColor)) g.FillRectangle(b, bounds);
            var sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
            float top = bounds.Top;
            foreach (var t in Titles.Where(t => t.Visible))
            {
                var tr = new RectangleF(bounds.Left, top, bounds.Width, TitleHeight(t));
                if (t.BackColor.A > 0) using (var b = new SolidBrush(t.BackColor)) g.FillRectangle(b, tr);
                // Titles always stack at the top in black text here, while the real chart uses a
                // title's Docking and ForeColor.
                g.DrawString(t.Text, t.Font, Brushes.Black, tr, sf);
                top += tr.Height;
            }
            foreach (var a in ChartAreas) DrawArea(g, a, sf);
            using (var pen = MakePen(BorderlineColor, 1, BorderlineDashStyle)) if (pen != null) g.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
        }

        void DrawArea(Graphics g, ChartArea a, StringFormat sf)
        {
            var p = a.plot;
            var state = g.Save();
            g.SetClip(p);
            foreach (var ax in a.Axes)
                foreach (var sl in ax.StripLines)
                {
                    double v = sl.IntervalOffset;
                    for (int i = 0; i < 1000 && v <= ax.vMax; i++, v += sl.Interval > 0 ? sl.Interval : double.PositiveInfinity)
                    {
                        float e0 = ax.Px(v), e1 = ax.Px(v + sl.StripWidth);
                        var rc = ax.Vertical ? RectangleF.FromLTRB(p.Left, Math.Min(e0, e1), p.Right, Math.Max(e0, e1)) : RectangleF.FromLTRB(Math.Min(e0, e1), p.Top, Math.Max(e0, e1), p.Bottom);
                        if (sl.BackColor.A > 0 && sl.StripWidth > 0) using (var b = new SolidBrush(sl.BackColor)) g.FillRectangle(b, rc);
                        using (var pen = MakePen(sl.BorderColor, 1, ChartDashStyle.Solid))
                            if (pen != null) { if (rc.Width == 0 || rc.Height == 0) g.DrawLine(pen, rc.Left, rc.Top, rc.Right, rc.Bottom); else g.DrawRectangle(pen, rc.X, rc.Y, rc.Width, rc.Height); }
                        if (string.IsNullOrEmpty(sl.Text)) continue;
                        using (var b = new SolidBrush(sl.ForeColor))
                        {
                            if (ax.Vertical) { g.DrawString(sl.Text, Font, b, rc.Left + 2, rc.Top - Font.Height); continue; }
                            var st = g.Save();
                            g.TranslateTransform(rc.Right + Font.Height + 1, p.Top + 2);
                            g.RotateTransform(90);
                            g.DrawString(sl.Text, Font, b, 0, 0);
                            g.Restore(st);
                        }
                    }
                }
            foreach (var ax in a.Axes.Where(x => x.shown))
            {
                double major = ax.StepOf(ax.MajorGrid, ax.step);
                if (ax.MinorGrid.Enabled) GridLines(g, ax, ax.MinorGrid, ax.StepOf(ax.MinorGrid, major / 5), p);
                if (ax.MajorGrid.Enabled) GridLines(g, ax, ax.MajorGrid, major, p);
            }
            var series = a.Series;
            // Only the Graphics flag is used, and only for series; the Text flag, which smooths
            // text in the real chart, has no effect here.
            g.SmoothingMode = (AntiAliasing & AntiAliasingStyles.Graphics) != 0 ? SmoothingMode.AntiAlias : SmoothingMode.None;
            // Every series is drawn against the primary X axis in this stub, while the real chart
            // follows a series' XAxisType.
            for (int i = 0; i < series.Count; i++) DrawSeries(g, series[i], a.AxisX, YOf(a, series[i]), Series.IndexOf(series[i]));
            g.SmoothingMode = SmoothingMode.None;
            foreach (var c in new[] { a.CursorX, a.CursorY })
            {
                var ax = c.Axis;
                if (!double.IsNaN(c.SelectionStart) && !double.IsNaN(c.SelectionEnd) && c.SelectionStart != c.SelectionEnd)
                {
                    float e0 = ax.Px(c.SelectionStart), e1 = ax.Px(c.SelectionEnd);
                    var sc = c.SelectionColor.A == 255 ? Color.FromArgb(120, c.SelectionColor) : c.SelectionColor;
                    using (var b = new SolidBrush(sc))
                        g.FillRectangle(b, c.isX ? RectangleF.FromLTRB(Math.Min(e0, e1), p.Top, Math.Max(e0, e1), p.Bottom) : RectangleF.FromLTRB(p.Left, Math.Min(e0, e1), p.Right, Math.Max(e0, e1)));
                }
                using (var pen = MakePen(c.LineColor, c.LineWidth, c.LineDashStyle))
                    if (pen != null && !double.IsNaN(c.Position))
                    {
                        float e = ax.Px(c.Position);
                        if (c.isX) g.DrawLine(pen, e, p.Top, e, p.Bottom); else g.DrawLine(pen, p.Left, e, p.Right, e);
                    }
            }
            g.Restore(state);
            foreach (var ax in a.Axes.Where(x => x.shown)) DrawAxis(g, a, ax, sf);
        }

        void GridLines(Graphics g, Axis ax, Grid grid, double step, RectangleF p)
        {
            // Grid lines are always one pixel wide here, whereas the real chart uses
            // Grid.LineWidth.
            using (var pen = MakePen(grid.LineColor, 1, grid.LineDashStyle))
                if (pen != null)
                    foreach (var v in ax.Ticks(step))
                    {
                        float e = ax.Px(v);
                        if (ax.Vertical) g.DrawLine(pen, p.Left, e, p.Right, e); else g.DrawLine(pen, e, p.Top, e, p.Bottom);
                    }
        }

        void DrawSeries(Graphics g, Series s, Axis ax, Axis ay, int index)
        {
            // Every palette except Bright gets the same eight colors here, while the real chart
            // gives each palette its own colors.
            var col = !s.Color.IsEmpty ? s.Color : (Palette == ChartColorPalette.Bright ? bright : pastel)[Math.Max(0, index) % 8];
            var t = s.ChartType;
            var pts = s.Points.ToArray();
            // Any chart type other than the point types, Spline and StepLine is drawn as a plain
            // line here, so Column, Bar, Area or Pie series appear as lines, unlike in the real
            // chart.
            bool point = t == SeriesChartType.Point || t == SeriesChartType.FastPoint;
            // Series lines are always one pixel wide here, whereas the real chart uses the series'
            // BorderWidth.
            using (var pen = point ? null : MakePen(col, 1, s.BorderDashStyle))
                if (pen != null)
                {
                    var run = new List<PointF>();
                    void Flush()
                    {
                        if (run.Count > 1) { if (t == SeriesChartType.Spline) g.DrawCurve(pen, run.ToArray(), 0.5f); else g.DrawLines(pen, run.ToArray()); }
                        run.Clear();
                    }
                    foreach (var dp in pts)
                    {
                        if (dp.Skip) { Flush(); continue; }
                        var q = new PointF(ax.Px(dp.XValue), ay.Px(dp.YValues[0]));
                        if (t == SeriesChartType.StepLine && run.Count > 0) run.Add(new PointF(q.X, run[run.Count - 1].Y));
                        run.Add(q);
                    }
                    Flush();
                }
            using (var fill = new SolidBrush(col)) using (var border = new Pen(col))
                foreach (var dp in pts)
                {
                    var ms = dp.MarkerStyle;
                    if (ms == MarkerStyle.None && point) ms = MarkerStyle.Circle;
                    if (ms == MarkerStyle.None || dp.Skip) continue;
                    float x = ax.Px(dp.XValue), y = ay.Px(dp.YValues[0]), r = dp.MarkerSize / 2f;
                    var rc = new RectangleF(x - r, y - r, 2 * r, 2 * r);
                    PointF[] d = { new PointF(x, rc.Top), new PointF(rc.Right, y), new PointF(x, rc.Bottom), new PointF(rc.Left, y) };
                    fill.Color = dp.MarkerColor.IsEmpty ? col : dp.MarkerColor;
                    // Every marker style other than Circle is drawn as a diamond here; the real
                    // chart draws squares, triangles, crosses and stars.
                    if (ms == MarkerStyle.Circle) g.FillEllipse(fill, rc); else g.FillPolygon(fill, d);
                    if (dp.MarkerBorderColor.IsEmpty || dp.MarkerBorderColor.A == 0 || dp.MarkerBorderWidth <= 0) continue;
                    border.Color = dp.MarkerBorderColor; border.Width = dp.MarkerBorderWidth;
                    if (ms == MarkerStyle.Circle) g.DrawEllipse(border, rc); else g.DrawPolygon(border, d);
                }
        }

        /// <summary>Pixel of the axis line and the outward direction of its labels (-1 left/up, 1 right/down).</summary>
        static float Edge(Axis ax, RectangleF p, out int o)
        {
            o = ax.kind == 1 || ax.kind == 2 ? -1 : 1;
            return ax.kind == 0 ? p.Bottom : ax.kind == 1 ? p.Left : ax.kind == 2 ? p.Top : p.Right;
        }

        void DrawAxis(Graphics g, ChartArea a, Axis ax, StringFormat sf)
        {
            var p = a.plot;
            float e = Edge(ax, p, out int o), fh = Font.Height;
            // Axis lines, labels and titles are drawn in black in the control's Font here, while
            // the real chart uses the axis LineColor and the LabelStyle and title fonts and
            // colors.
            using (var pen = MakePen(Color.Black, ax.LineWidth, ax.LineDashStyle))
                if (pen != null) { if (ax.Vertical) g.DrawLine(pen, e, p.Top, e, p.Bottom); else g.DrawLine(pen, p.Left, e, p.Right, e); }
            if (ax.MajorTickMark.Enabled)
                foreach (var v in ax.Ticks(ax.StepOf(ax.MajorTickMark, ax.step)))
                {
                    float t = ax.Px(v);
                    if (ax.Vertical) g.DrawLine(Pens.Black, e, t, e + 4 * o, t); else g.DrawLine(Pens.Black, t, e, t, e + 4 * o);
                }
            if (ax.LabelStyle.Enabled)
                foreach (var v in ax.Ticks(ax.step))
                {
                    string s = ax.Label(v);
                    var z = g.MeasureString(s, Font);
                    float t = ax.Px(v);
                    var pt = ax.Vertical ? new PointF(o < 0 ? e - 5 - z.Width : e + 5, Math.Max(a.rect.Top, Math.Min(a.rect.Bottom - z.Height, t - z.Height / 2)))
                        : new PointF(Math.Max(a.rect.Left, Math.Min(a.rect.Right - z.Width, t - z.Width / 2)), o > 0 ? e + 5 : e - 5 - z.Height);
                    g.DrawString(s, Font, Brushes.Black, pt);
                }
            if (ax.Title.Length == 0) return;
            float off = ax.band + 4 + fh / 2 + 1;
            var st = g.Save();
            if (ax.Vertical) { g.TranslateTransform(e + o * off, p.Top + p.Height / 2); g.RotateTransform(o < 0 ? 270 : 90); }
            else g.TranslateTransform(p.Left + p.Width / 2, e + o * off);
            g.DrawString(ax.Title, Font, Brushes.Black, 0, 0, sf);
            g.Restore(st);
        }

        /// <summary>The chart element under the pixel (x, y): a data point, a major grid line, the plot, an axis line or its labels.</summary>
        public HitTestResult HitTest(int x, int y)
        {
            EnsureLayout();
            foreach (var a in ChartAreas)
            {
                var p = a.plot;
                foreach (var ax in a.Axes.Where(z => z.shown))
                {
                    float e = Edge(ax, p, out int o), d = ((ax.Vertical ? x : y) - e) * o, along = ax.Vertical ? y : x;
                    if (along < (ax.Vertical ? p.Top : p.Left) || along > (ax.Vertical ? p.Bottom : p.Right)) continue;
                    if (Math.Abs(d) <= 3) return new HitTestResult { ChartElementType = ChartElementType.Axis, Object = ax };
                    if (d > 3 && d <= ax.band + 3) return new HitTestResult { ChartElementType = ChartElementType.AxisLabels, Object = new CustomLabel(ax) };
                }
                if (p.Contains(x, y))
                {
                    foreach (var s in a.Series)
                    {
                        Axis ax = a.AxisX, ay = YOf(a, s);
                        var pts = s.Points.ToArray();
                        for (int i = 0; i < pts.Length; i++)
                        {
                            if (pts[i].Skip) continue;
                            float dx = ax.Px(pts[i].XValue) - x, dy = ay.Px(pts[i].YValues[0]) - y, rr = Math.Max(3, pts[i].MarkerSize / 2f + 1);
                            if (dx * dx + dy * dy <= rr * rr) return new HitTestResult { ChartElementType = ChartElementType.DataPoint, Object = pts[i], PointIndex = i };
                        }
                    }
                    foreach (var ax in a.Axes.Where(z => z.shown && z.MajorGrid.Enabled))
                        if (ax.Ticks(ax.StepOf(ax.MajorGrid, ax.step)).Any(v => Math.Abs(ax.Px(v) - (ax.Vertical ? y : x)) <= 1.5))
                            return new HitTestResult { ChartElementType = ChartElementType.Gridlines, Object = ax };
                    return new HitTestResult { ChartElementType = ChartElementType.PlottingArea, Object = a };
                }
            }
            return new HitTestResult();
        }

        // User cursor and selection (IsUserEnabled / IsUserSelectionEnabled): a left press in the plot
        // places the cursor and starts the selection, dragging extends it.
        protected override void OnMouseDown(MouseEventArgs e)
        {
            dragging.Clear();
            if (e.Button == MouseButtons.Left)
            {
                EnsureLayout();
                foreach (var a in ChartAreas.Where(a => a.plot.Contains(e.Location)))
                    foreach (var c in new[] { a.CursorX, a.CursorY })
                    {
                        double v = c.Value(c.isX ? e.X : e.Y, true);
                        if (c.IsUserEnabled) c.Position = v;
                        if (c.IsUserSelectionEnabled) { c.SelectionStart = c.SelectionEnd = v; dragging.Add(c); }
                    }
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
                foreach (var c in dragging)
                {
                    double v = c.Value(c.isX ? e.X : e.Y, true);
                    if (c.IsUserEnabled) c.Position = v;
                    c.SelectionEnd = v;
                    SelectionRangeChanging?.Invoke(this, new CursorEventArgs(c.Position, c.SelectionStart, v));
                }
            base.OnMouseMove(e);
        }

        /// <summary>
        /// Mouse-up only ends the drag in this stub; the real chart raises SelectionRangeChanged
        /// when the user finishes a selection, an event this stub does not have.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e) { dragging.Clear(); base.OnMouseUp(e); }
    }
}
