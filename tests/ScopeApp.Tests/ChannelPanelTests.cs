/*
 * Drives a ChannelController over real chart and time panels in a form it builds on the back end's
 * UI thread. It records one sweep by pressing Start and pumping AddNewData until the hardware is
 * ready again. It then compares what the charts draw with the samples stored in the record: the
 * live trace and cursor value, a dragged selection in the zoom window, the overlay average, and
 * background subtraction. Every control access goes through OnUi because the controls belong to
 * that thread.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using InterfaceFactoryNS;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.Interfaces;
using InterfaceFactoryNS.QuickSetSettings;
using InterfaceFactoryNS.QuickSetSettings.NeedWork;
using InterfaceFactoryNS.Settings;
using ManagementLayerNS.UserInterface.ChannelPannel;
using ManagementLayerNS.UserInterface.Windows;
using Xunit;

/// <summary>
/// The chart rows and time axis of the main window, fed by a ChannelController on the back end's UI thread,
/// after one sweep of the USB recorder stand-in recorded from the Start button.
/// </summary>
[Collection("Back end")]
public class ChannelPanelTests
{
    /// <summary>
    /// Shared with the other tests of the "Back end" collection, so settings changed here stay for
    /// them unless reset.
    /// </summary>
    private readonly BackEndFixture mBackEnd;
    private ChannelController mCharts;
    private ChartTableLayoutPanel mRows;
    /// <summary>
    /// Channel 0 of the record RecordLive just made; each test compares the charts with it.
    /// </summary>
    private float[] mStored;

    public ChannelPanelTests(BackEndFixture backEnd)
    {
        mBackEnd = backEnd;
    }

    /// <summary>
    /// Control.Invoke runs f on the form's thread and waits for it, so callers get its result;
    /// actions return a dummy 0 to fit Func&lt;T&gt;.
    /// </summary>
    private T OnUi<T>(Func<T> f) => (T)mBackEnd.Form.Invoke(f);

    /// <summary>
    /// Chart row i of the rows panel (column 0), cast to the channel panel it holds.
    /// </summary>
    private ChannelPannel Row(int i) => OnUi(() => (ChannelPannel)mRows.GetControlFromPosition(0, i));

    /// <summary>
    /// Calls the protected OnMouseDown, OnMouseMove or OnMouseUp handler named by what, so the
    /// chart sees a mouse action without real input; coordinates are truncated to whole pixels.
    /// </summary>
    private static void Mouse(Control c, string what, MouseButtons b, double x, double y) =>
        typeof(Control).GetMethod("OnMouse" + what, BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(c, new object[] { new MouseEventArgs(b, 1, (int)x, (int)y, 0) });

    /// <summary>Start pressed with the GraphTimer's AddNewData running until the sweep of 500 samples at 1000/s ends.</summary>
    private void RecordLive()
    {
        // Trigger on a user event in single mode, so pressing Start begins the sweep and the
        // recorder stops after it.
        Trigger_Settings.Helper_TriggerMode = Trigger_Settings.TriggerMode_RangeType.UserEvent;
        Trigger_Settings.Helper_SamplingMode = Trigger_Settings.SamplingMode.Single;
        mBackEnd.SetSweep(12, 500);
        OnUi(() =>
        {
            // The charts take all the space above a 40-pixel row that holds the time axis.
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 2 };
            table.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            table.RowStyles.Add(new RowStyle(SizeType.Absolute, 40));
            mRows = new ChartTableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1 };
            var time = new TimeTableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1 };
            table.Controls.Add(mRows, 0, 0);
            table.Controls.Add(time, 0, 1);
            var host = new Form { Size = new Size(900, 600) };
            host.Controls.Add(table);
            host.Show();
            // Data reaches the charts through the explicit AddNewData calls below.
            mCharts = new ChannelController(mBackEnd.Layer.GetManagementObjectCollection(), time, new ToolStripLabel(), mRows, mBackEnd.Form, new System.Windows.Forms.Timer());
            mCharts.StartStripButton_Click(null, EventArgs.Empty);
            return 0;
        });
        var settings = mBackEnd.Layer.RunningSettings;
        // Waits up to 5 s (100 × 50 ms) for sampling to begin.
        for (int i = 0; i < 100 && settings.HardwareStateE != HardwareStateE.SamplingE; i++) Thread.Sleep(50);
        // Then, for up to 10 s, pushes new data into the charts every 50 ms until the hardware is
        // ready again.
        for (int i = 0; i < 200 && settings.HardwareStateE != HardwareStateE.ReadyE; i++)
        {
            OnUi(() => { mCharts.AddNewData(RecordVChannelIndex.Default); return 0; });
            Thread.Sleep(50);
        }
        // One more pass after the state turns ready picks up samples that came in after the last
        // pump.
        OnUi(() => { mCharts.AddNewData(RecordVChannelIndex.Default); return 0; });
        // Reads back what the current record stored, which is expected to be the new sweep.
        mStored = Stored(mBackEnd.Layer.GetRecord(mBackEnd.Layer.GetManagementObjectCollection().Graph.CurrentRecordIndex()));
        Assert.Equal(500, mStored.Length);
    }

    private static float[] Stored(IRecord record)
    {
        // Channel 0 is opened as existing data, and every sample is read in order into an array.
        var data = record.GetHardWareChannelData(new HardwareClientChannelIndex(0), ObjectCreationE.Open_ExistingE).GetFloatEnumerator(null, 0, RecordVChannelIndex.Default);
        return Enumerable.Range(0, (int)data.TotalNumberOfSamples()).Select(i => data.GetSampleAndMove()).ToArray();
    }

    [Fact]
    public void ARecordedSweepShowsItsSamplesInTheChannelPanelsLiveAndWhenReloaded()
    {
        RecordLive();
        ChannelPannel first = Row(0);
        // The live trace must hold exactly the stored samples, point for point.
        Assert.Equal(mStored, OnUi(() => first.GetChart().Series["ActiveResponseSeries"].Points.Select(p => (float)p.YValues[0]).ToArray()));
        // A second chart row exists as well.
        Assert.NotNull(Row(1));

        string shown = OnUi(() =>
        {
            mCharts.RELoadData(RecordVChannelIndex.Default);
            // The channel panel's ValueText is expected to show sample 250, which at 1000
            // samples/s lies at the 0.25 s passed here.
            mCharts.MouseMovedDelegate(MouseAction.MouseMoveE, new CallBackData(new MyPoints(new MouseEventArgs(MouseButtons.None, 0, 100, 10, 0), 0.25)));
            return first.GetChannelControl().Controls.Find("ValueText", true)[0].Text;
        });
        // Only the number before the first space is compared, parsed culture-invariantly and
        // checked to two decimal places.
        Assert.Equal(mStored[250], double.Parse(shown.Split(' ')[0], CultureInfo.InvariantCulture), 2);
    }

    [Fact]
    public void ASelectionDraggedOnAChartIsWhatTheZoomWindowPlots()
    {
        RecordLive();
        // The zoom window is made before any selection exists and is expected to plot the one
        // dragged below.
        ZoomWindow zoom = OnUi(() => new ZoomWindow(mBackEnd.Layer.GetIDataSource(), mRows.GetSelections()));
        OnUi(() => { zoom.Show(); return 0; });
        Chart chart = OnUi(() => Row(0).GetChart());
        Chart zoomChart = OnUi(() => (Chart)zoom.Controls.Find("ZoomChart", true)[0]);
        OnUi(() =>
        {
            Axis x = chart.ChartAreas[0].AxisX, y = chart.ChartAreas[0].AxisY;
            // Pixel positions of 0.1 s and 0.2 s on the x axis; y is the vertical middle of the
            // plot, moved 7 pixels down.
            double x0 = x.ValueToPixelPosition(0.1), x1 = x.ValueToPixelPosition(0.2), y0 = y.ValueToPixelPosition((y.Minimum + y.Maximum) / 2) + 7;
            // Pressing, dragging and releasing the left button selects 0.1 to 0.2 s.
            Mouse(chart, "Down", MouseButtons.Left, x0, y0);
            Mouse(chart, "Move", MouseButtons.Left, x1, y0);
            Mouse(chart, "Up", MouseButtons.Left, x1, y0);
            return 0;
        });
        Assert.True(OnUi(() => mRows.GetSelections().HasSelection));
        // The zoom chart fills in later; wait up to 5 s for a first series that has points.
        for (int i = 0; i < 100 && OnUi(() => zoomChart.Series.Count == 0 || zoomChart.Series[0].Points.Count == 0); i++) Thread.Sleep(50);

        double[] xs = OnUi(() => zoomChart.Series[0].Points.Select(p => p.XValue).ToArray());
        double[] ys = OnUi(() => zoomChart.Series[0].Points.Select(p => p.YValues[0]).ToArray());
        // Sample index of the first zoomed point at 1000 samples/s, e.g. x = 0.1 s gives 100.
        int first = (int)Math.Round(xs[0] * 1000);
        // Each edge may be up to 5 ms (5 samples) away from the dragged range.
        Assert.InRange(xs[0], 0.095, 0.105);
        Assert.InRange(xs.Last(), 0.195, 0.205);
        // The zoomed values must match the stored run that starts at that index, compared at two
        // decimals.
        Assert.Equal(mStored.Skip(first).Take(ys.Length).Select(v => Math.Round(v, 2)), ys.Select(v => Math.Round(v, 2)));
    }

    [Fact]
    public void TheAverageOfTheOverlaidSweepsIsDrawnTurningOverlayOffStillDrawsTheSweepAndASetBackgroundIsSubtracted()
    {
        RecordLive();
        var scope = (IScopeQuickSetSettings)ObjectFactoryBank.CreateInstance(GUID_ID.Guid_ScopeSettings);
        // Every record marked for overlay and visible, read the same way as mStored; sweeps from
        // earlier tests on the shared back end count too.
        var overlaid = Enumerable.Range(0, mBackEnd.Layer.TotalNumberOfRecords()).Select(r => mBackEnd.Layer.GetRecord(new RecordIndex(r)))
            .Where(r => r.ScanSettings.IncludeInOverlay && r.ScanSettings.ScanVisable).Select(Stored).ToArray();
        ScopeQuickSetSettings.Helper_AverageEnabled = true;
        scope.SetParameters(ScopeSettings_QuickSetKey.OverLayMode, OverLayMode.OverLayOn, QuickFlags.kQuickNotSetOptionFlag);
        // The average is drawn as its own series, named "Page " plus the value of the
        // average-record selector.
        Series average = OnUi(() => { mCharts.RELoadData(RecordVChannelIndex.Default); return Row(0).GetChart().Series["Page " + RecordIndex.AverageRecordSelected.Value]; });
        // Halfway along the shortest sweep, so every overlaid sweep has a sample there; e.g.
        // lengths 500 and 200 give 100.
        int at = overlaid.Min(r => r.Length) / 2;
        Assert.Equal(overlaid.Average(r => r[at]), OnUi(() => average.Points[at].YValues[0]), 4);

        scope.SetParameters(ScopeSettings_QuickSetKey.OverLayMode, OverLayMode.OverLayOff, QuickFlags.kQuickNotSetOptionFlag);
        // Reloads the charts and returns the active trace, so each call sees the settings as they
        // are at that moment.
        Func<float[]> drawn = () => OnUi(() => { mCharts.RELoadData(RecordVChannelIndex.Default); return Row(0).GetChart().Series["ActiveResponseSeries"].Points.Select(p => (float)p.YValues[0]).ToArray(); });
        float[] shown = drawn();
        ScopeQuickSetSettings.Helper_AverageEnabled = false;
        Assert.Equal(mStored, shown);

        // Subtract Background and Set Background on a scan at 2000/s, as the Display menu writes them: the sweep on view
        // is drawn minus it point by point, and raw again after Don't Subtract Background, or after Clear Background.
        var graph = mBackEnd.Layer.GetManagementObjectCollection().Graph;
        // Remember the sweep on view, because after the background sweep is recorded, the current
        // record is the new one.
        RecordIndex onView = graph.CurrentRecordIndex();
        mBackEnd.RecordOneSweep(500, 13);
        float[] background = Stored(mBackEnd.Layer.GetRecord(graph.CurrentRecordIndex()));
        scope.SetParameters(ScopeSettings_QuickSetKey.SubtractionPageEnabled, true, QuickFlags.kQuickNotSetOptionFlag);
        // The background page is the record just made.
        scope.SetParameters(ScopeSettings_QuickSetKey.SubtractionPageValue, graph.CurrentRecordIndex(), QuickFlags.kQuickNotSetOptionFlag);
        try
        {
            // Go back to the original sweep so that it, not the background itself, is drawn.
            graph.SetCurrentRecord(onView, false);
            // Expected values are the stored samples minus the background, sample by sample; Zip
            // stops at the shorter of the two.
            Assert.Equal(mStored.Zip(background, (v, b) => Math.Round(v - b, 4)), drawn().Select(v => Math.Round(v, 4)));
            scope.SetParameters(ScopeSettings_QuickSetKey.SubtractionPageEnabled, false, QuickFlags.kQuickNotSetOptionFlag);
            Assert.Equal(mStored, drawn());
            scope.SetParameters(ScopeSettings_QuickSetKey.SubtractionPageEnabled, true, QuickFlags.kQuickNotSetOptionFlag);
            // Subtraction is enabled but no page is set, so nothing is subtracted.
            scope.SetParameters(ScopeSettings_QuickSetKey.SubtractionPageValue, RecordIndex.UnSetRecord, QuickFlags.kQuickNotSetOptionFlag);
            Assert.Equal(mStored, drawn());
        }
        finally
        {
            // Subtraction is switched off even when an assertion fails, so later tests sharing the
            // back end draw raw data.
            scope.SetParameters(ScopeSettings_QuickSetKey.SubtractionPageEnabled, false, QuickFlags.kQuickNotSetOptionFlag);
        }
    }
}
