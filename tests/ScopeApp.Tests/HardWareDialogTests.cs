/*
 * Checks that picks made in hardware dialogs and channel menus reach the recorder and the charts.
 * RecordSweep records one single-shot sweep through the layer and returns its record index. Shown
 * reads a channel's values as the storage layer hands them out. Both tests set the sweep with
 * SetSweep first. The chart test puts the channel's calculation flag and units back in finally,
 * because BackEndFixture is shared across the "Back end" collection.
 */
using System;
using System.Collections.Generic;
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
using InterfaceFactoryNS.Settings;
using ManagementLayerNS;
using ManagementLayerNS.UserInterface.HardWareDialogs;
using Xunit;

[Collection("Back end")]
public class HardWareDialogTests
{
    private readonly BackEndFixture mBackEnd;
    /// <summary>
    /// Fetched from the layer on every use, not kept.
    /// </summary>
    private IManagementObjectCollection Collection => mBackEnd.Layer.GetManagementObjectCollection();

    public HardWareDialogTests(BackEndFixture backEnd)
    {
        mBackEnd = backEnd;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
    }

    /// <summary>
    /// Reads a non-public field of the form by name; a wrong name makes GetField return null and
    /// the call throw, a wrong type fails the cast.
    /// </summary>
    private static T Control<T>(Form dialog, string name) => (T)dialog.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);

    /// <summary>One sweep at the speed and length set, as the Start button records it.</summary>
    private RecordIndex RecordSweep()
    {
        var layer = mBackEnd.Layer;
        // These are static, so they are set before SetUpRecordsForRecording and StartSampling, and
        // they stay set for later tests.
        Trigger_Settings.Helper_TriggerMode = Trigger_Settings.TriggerMode_RangeType.UserEvent;
        Trigger_Settings.Helper_SamplingMode = Trigger_Settings.SamplingMode.Single;
        int before = layer.TotalNumberOfRecords();
        layer.SetUpRecordsForRecording(true);
        layer.StartSampling();
        // Waits up to 5 s (100 × 50 ms) for SamplingE, then up to 10 s (200 × 50 ms) for ReadyE;
        // without the first wait, a state still Ready just after the start could end the second
        // wait at once.
        for (int i = 0; i < 100 && layer.RunningSettings.HardwareStateE != HardwareStateE.SamplingE; i++) Thread.Sleep(50);
        for (int i = 0; i < 200 && layer.RunningSettings.HardwareStateE != HardwareStateE.ReadyE; i++) Thread.Sleep(50);
        // Exactly one new record, whose index is the old count.
        Assert.Equal(before + 1, layer.TotalNumberOfRecords());
        return new RecordIndex(before);
    }

    /// <summary>The channel's values as its chart reads them, in the channel's units.</summary>
    private float[] Shown(RecordVChannelIndex rChan)
    {
        var values = new List<float>();
        // The out value GetDataForChannel gives is not used.
        foreach (float v in Collection.StoragetLayer.GetDataForChannel(rChan, out _))
            values.Add(v);
        return values.ToArray();
    }

    [Fact]
    public void SpeedPickedInTheSpeedDialogIsTheSpeedTheRecorderSamplesAt()
    {
        mBackEnd.SetSweep(12, 100);   // 1 kHz, 0.1 s
        // ShowDialog blocks this thread in the dialog's message loop, where this timer ticks every
        // 100 ms until it finds the open SpeedController, picks the speed and presses its accept
        // button.
        using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
        {
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<SpeedController>().FirstOrDefault();
                if (dialog == null) return;
                // Stopped first so a later tick can't act again while the dialog closes.
                timer.Stop();
                dialog.Controls.OfType<ComboBox>().Single().SelectedIndex = 13;   // 2 kHz
                dialog.AcceptButton.PerformClick();
            };
            timer.Start();
            Assert.Equal(DialogResult.OK, new SpeedController(Collection).ShowDialog());
        }

        // The sweep keeps its 0.1 s, so it now holds 200 samples, taken at 2 kHz.
        IRecord record = mBackEnd.Layer.GetRecord(RecordSweep());
        var input1 = record.GetHardWareChannelData(new HardwareClientChannelIndex(0), ObjectCreationE.Open_ExistingE);
        // 200 = 2000 samples/s × 0.1 s.
        Assert.Equal(2000, input1.SamplingSpeed.SamplesPerSecond);
        Assert.Equal(200, input1.GetFloatEnumerator(null, 0, RecordVChannelIndex.Default).TotalNumberOfSamples());
    }

    [Fact]
    public void AFormulaTwoPointUnitConversionAndSetScalePickedFromAChannelsMenusShowOnItsChartAtOnce()
    {
        mBackEnd.SetSweep(12, 100);
        RecordIndex scan = RecordSweep();
        var rChan = new RecordVChannelIndex(scan, new VirtualChannelIndex(0), 0);
        // Recorded values of virtual channels 0 and 1, read before any conversion; every expected
        // curve below is built from them.
        float[] volts = Shown(rChan), input2 = Shown(new RecordVChannelIndex(scan, new VirtualChannelIndex(1), 0));
        var window = new MainWindow(mBackEnd, mBackEnd.SaveAndStartNewFile("channel menus.edswp"));
        var storage = window.Collection.StoragetLayer;
        // A copy of the channel's units, put back in finally.
        IVirtualUnits before = storage.GetUnits(rChan).CloneVMe();
        var row = window.Row(0);
        Func<float[]> drawn = () => row.GetChart().Series["ActiveResponseSeries"].Points.Select(p => (float)p.YValues[0]).ToArray();
        // True only when the lengths agree and every drawn point is within 1e-3 of the expected
        // one.
        Func<float[], bool> drawing = expected => drawn().Length == expected.Length && drawn().Zip(expected, (d, e) => Math.Abs(d - e)).All(d => d < 1e-3);
        try
        {
            // Arithmetic: the formula, enabled, is drawn for input 1 at once; disabled, the input is drawn again.
            foreach (bool enabled in new[] { true, false })
            {
                window.Answer = dialog =>
                {
                    // The handler returns false for any dialog other than the formula dialog.
                    if (!(dialog is Arithmetic.ArithmeticUI_Debug formula)) return false;
                    formula.Expression = "Channel1 + 2 * Channel2";
                    formula.EnabledExpression = enabled;
                    Control<Button>(dialog, "okButton").PerformClick();
                    return true;
                };
                window.Pick(row.GetChannelControl(), "Arithmetic_EventHandler");
                // Enabled: Channel1 + 2 × Channel2, point by point from the recorded values;
                // disabled: input 1 as recorded.
                float[] expected = enabled ? volts.Zip(input2, (a, b) => a + 2 * b).ToArray() : volts;
                window.WaitFor(() => drawing(expected));
                // Checked again on the UI thread, so the assertion reports a mismatch if WaitFor
                // ran out.
                window.OnUi(() => Assert.True(drawing(expected)));
            }

            // Units Conversion, in a locale with a decimal comma (the boxes are written with a point): OK with two
            // equal points is refused; then 0 V reads 100 and 0.5 V reads 300.
            bool refused = false;
            window.Answer = dialog =>
            {
                if (!(dialog is UnitConversion)) return false;
                // A decimal-comma culture for the dialog's own parsing, switched back before the
                // handler returns.
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                Control<TextBox>(dialog, "textBoxPointA").Text = "0";
                Control<TextBox>(dialog, "textBoxmDiff1").Text = "100";
                Control<TextBox>(dialog, "textBoxPointB").Text = "0";
                Control<TextBox>(dialog, "textBoxmDiff2").Text = "300";
                Control<Button>(dialog, "OnUnits").PerformClick();
                Control<Button>(dialog, "OKButton").PerformClick();
                // With both points at 0, OK leaves the dialog open and DialogResult at None.
                refused = dialog.DialogResult == DialogResult.None;
                // Point B moves to 0.5, written with a point though the culture reads commas.
                Control<TextBox>(dialog, "textBoxPointB").Text = "0.5";
                Control<Button>(dialog, "OKButton").PerformClick();
                CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
                return true;
            };
            window.Pick(row.GetChannelControl(), "UnitsConversion_EventHandler");
            Assert.True(refused);
            // A line through (0, 100) and (0.5, 300) has slope 200 / 0.5 = 400, so each value v
            // shows as 100 + 400v.
            float[] converted = volts.Select(v => 100 + 400 * v).ToArray();
            window.WaitFor(() => drawing(converted));
            window.OnUi(() => Assert.True(drawing(converted)));

            // Set Scale from the chart's scale menu, in the new units.
            window.Answer = dialog =>
            {
                if (!(dialog is SetScale)) return false;
                var limits = dialog.Controls.OfType<NumericUpDown>().ToArray();
                // limits[0] is expected to be the maximum (300) and limits[1] the minimum (50),
                // both in the converted units.
                limits[0].Value = 300;
                limits[1].Value = 50;
                ((Button)dialog.AcceptButton).PerformClick();
                return true;
            };
            window.Pick(row.ScaleChartControl(), "SetScalePicked");
            Func<Axis> y = () => row.GetChart().ChartAreas[0].AxisY;   // the chart's area is made anew at each redraw
            window.WaitFor(() => Math.Abs(y().Maximum - 300) < 1e-3 && Math.Abs(y().Minimum - 50) < 1e-3);
            window.OnUi(() => { Assert.Equal(50, y().Minimum, 3); Assert.Equal(300, y().Maximum, 3); });
        }
        finally
        {
            // Runs whether or not an assertion failed, since the store and fixture are shared with
            // later tests.
            storage.GetMasterDataStore().GlobalSettingForChannels.ChannelGlobalSetting(rChan.Channel).CalculationEnabled = false;
            storage.SetAllUnits(rChan.Channel, before);
            window.Close();
        }
    }
}
