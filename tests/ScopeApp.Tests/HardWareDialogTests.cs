using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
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
    private IManagementObjectCollection Collection => mBackEnd.Layer.GetManagementObjectCollection();

    public HardWareDialogTests(BackEndFixture backEnd)
    {
        mBackEnd = backEnd;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
    }

    private static T Control<T>(Form dialog, string name) => (T)dialog.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);

    /// <summary>One sweep at the speed and length set, as the Start button records it.</summary>
    private RecordIndex RecordSweep()
    {
        var layer = mBackEnd.Layer;
        Trigger_Settings.Helper_TriggerMode = Trigger_Settings.TriggerMode_RangeType.UserEvent;
        Trigger_Settings.Helper_SamplingMode = Trigger_Settings.SamplingMode.Single;
        int before = layer.TotalNumberOfRecords();
        layer.SetUpRecordsForRecording(true);
        layer.StartSampling();
        for (int i = 0; i < 100 && layer.RunningSettings.HardwareStateE != HardwareStateE.SamplingE; i++) Thread.Sleep(50);
        for (int i = 0; i < 200 && layer.RunningSettings.HardwareStateE != HardwareStateE.ReadyE; i++) Thread.Sleep(50);
        Assert.Equal(before + 1, layer.TotalNumberOfRecords());
        return new RecordIndex(before);
    }

    /// <summary>The channel's values as its chart reads them, in the channel's units.</summary>
    private float[] Shown(RecordVChannelIndex rChan)
    {
        var values = new List<float>();
        foreach (float v in Collection.StoragetLayer.GetDataForChannel(rChan, out _))
            values.Add(v);
        return values.ToArray();
    }

    [Fact]
    public void SpeedPickedInTheSpeedDialogIsTheSpeedTheRecorderSamplesAt()
    {
        mBackEnd.SetSweep(12, 100);   // 1 kHz, 0.1 s
        using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
        {
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<SpeedController>().FirstOrDefault();
                if (dialog == null) return;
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
        Assert.Equal(2000, input1.SamplingSpeed.SamplesPerSecond);
        Assert.Equal(200, input1.GetFloatEnumerator(null, 0, RecordVChannelIndex.Default).TotalNumberOfSamples());
    }

    [Fact]
    public void TwoPointUnitConversionChangesTheValuesShownForTheChannel()
    {
        mBackEnd.SetSweep(12, 100);
        var rChan = new RecordVChannelIndex(RecordSweep(), new VirtualChannelIndex(0), 0);
        IVirtualUnits before = Collection.StoragetLayer.GetUnits(rChan).CloneVMe();
        float[] volts = Shown(rChan);
        try
        {
            // 0 V reads 100 and 1 V reads 300.
            using (var dialog = new UnitConversion(Collection, rChan))
            {
                dialog.Show();
                Control<TextBox>(dialog, "textBoxPointA").Text = "0";
                Control<TextBox>(dialog, "textBoxmDiff1").Text = "100";
                Control<TextBox>(dialog, "textBoxPointB").Text = "1";
                Control<TextBox>(dialog, "textBoxmDiff2").Text = "300";
                Control<Button>(dialog, "OnUnits").PerformClick();
                Control<Button>(dialog, "OKButton").PerformClick();
            }
            float[] shown = Shown(rChan);
            Assert.Equal(volts.Length, shown.Length);
            Assert.All(volts.Zip(shown, (v, s) => s - (100 + 200 * v)), d => Assert.InRange(d, -1e-3, 1e-3));
        }
        finally
        {
            Collection.StoragetLayer.SetAllUnits(rChan.Channel, before);
        }
    }
}
