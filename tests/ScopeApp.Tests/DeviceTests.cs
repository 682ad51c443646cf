/*
 * Exercises device selection and sampling against a simulated serial C4D device, run as an outside
 * process, and the simulated USB recorders. A static constructor starts that device once unless
 * its recorded process is still running. Choose answers the start-up device dialog from a timer
 * while the selector waits for it. The tests then talk to the serial device directly and sample
 * two inputs of the chosen USB recorder through callbacks collected in a queue.
 */
using System;
using System.Collections.Concurrent;
using Process = System.Diagnostics.Process;
using ProcessStartInfo = System.Diagnostics.ProcessStartInfo;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using C4DSerialLib;
using HardWareInterface;
using HardWareSettings;
using HardWareInterface.Window;
using InterfaceFactoryNS;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.HardWare;
using InterfaceFactoryNS.Settings;
using Xunit;
using HardWareE = InterfaceFactoryNS.HardWare.HardWareDevicePortInfo.HardWareE;

/// <summary>Device choice, the serial C4D (stubs/C4DDevice stand-in) and sampling; one at a time, they share the port.</summary>
[Collection("C4D device")]
public class DeviceTests
{
    static DeviceTests()
    {
        // A pid file whose /proc entry exists means the device process is still running, so it is
        // not started a second time.
        string pid = File.Exists("/tmp/c4d_device.pid") ? File.ReadAllText("/tmp/c4d_device.pid").Trim() : "";
        if (pid != "" && File.Exists("/proc/" + pid + "/comm")) return;
        // Climbs from the test binary's folder to the one holding ScopeApp.sln to find the start
        // script, then waits for the script to finish.
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "ScopeApp.sln"))) dir = Path.GetDirectoryName(dir);
        Process.Start(new ProcessStartInfo("bash", Path.Combine(dir, "stubs/C4DDevice/start.sh")) { UseShellExecute = false }).WaitForExit();
    }

    /// <summary>Runs the start-up device choice; the user picks list entry <paramref name="pick"/>, quits (-1) or takes analysis mode (-2).</summary>
    private static HardWareE Choose(HardWareSelector selector, int pick, out string name)
    {
        // The timer's Tick is handled by this thread's message loop, which runs while
        // FindAttachedDevices shows the dialog; it checks every 100 ms until a DeviceSelector is
        // open.
        using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
        {
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<DeviceSelector>().FirstOrDefault();
                if (dialog == null) return;
                // Stopped first so the dialog is answered only once.
                timer.Stop();
                if (pick == -1) { dialog.CancelButton.PerformClick(); return; }
                if (pick == -2) { ((Button)dialog.Controls.Find("AnalysisMode", true)[0]).PerformClick(); return; }
                ((ListBox)dialog.Controls.Find("DeviceList", true)[0]).SelectedIndex = pick;
                dialog.AcceptButton.PerformClick();
            };
            timer.Start();
            return selector.FindAttachedDevices(null, new RecordingSettings(null), out name);
        }
    }

    [Fact]
    public void SerialC4DConnectsReadsSetsAndRefusesABadReply()
    {
        var c4d = new SerialInterfaceC4D();
        // The first port listed as available.
        c4d.DeviceSelected(c4d.GetListOfDevices().First(d => d.MAvailable));
        Assert.True(c4d.SetUpComPort());
        try
        {
            // The simulated device reports two channels and version 20, and a frequency set on
            // channel 0 reads back as 250.
            Assert.Equal(2, c4d.GetChanList().SerialChannelCount);
            Assert.Equal(20, c4d.Version());
            c4d.SetFrequency(0, 250, "");
            Assert.Equal(250, c4d.GetFrequency(0, ""));
            Assert.Equal(C4DTools.InValid, c4d.GetOffset(5, ""));   // no channel 6: the device answers "error ..."
        }
        finally { c4d.DisConnectUsb(); }
    }

    [Fact]
    public void StartUpChoiceListsBothDevicesConnectsTheChosenOneAndSamplesIt()
    {
        var selector = new HardWareSelector();
        var listed = new DeviceSelector(selector, null);
        // FindAllDevices fills the list; with two devices listed, the serial one comes first.
        selector.FindAllDevices(listed);
        Assert.False(listed.OnlyOneDevice());
        Assert.Equal(HardWareE.Serial, listed.ReturnFirstDevice().mHardWare);

        Assert.Equal(HardWareE.User_Exited, Choose(selector, -1, out _));
        Assert.Equal(HardWareE.Demo, Choose(selector, -2, out _));

        Assert.Equal(HardWareE.DeviceConnected, Choose(selector, 0, out _));
        // Close releases the serial device before the USB recorder is chosen.
        var serial = (SerialInterface)selector.GetDeviceInterface();
        Assert.Equal(2, serial.HardwareCapabilitiesInterface.InputAnalogCount());
        serial.Close();

        // Entry 1 is the first simulated USB recorder, whose description comes back in name.
        Assert.Equal(HardWareE.DeviceConnected, Choose(selector, 1, out string name));
        Assert.Equal("USB Recorder (simulated)", name);
        var settings = new RecordingSettings(null);
        Assert.True(selector.Device_Initialize(settings).NoError());

        var events = new ConcurrentQueue<Tuple<CallBackType, DataReceivedEventArgs>>();
        SamplingI sampling = selector.GetDeviceInterface().SamplingInterface;
        // Inputs 0 and 2 of the four are switched on, so data should arrive only for those two.
        Assert.True(sampling.Sampling_Prepare2Sample_ActivateHardWareChannels(new[] { true, false, true, false }));
        // Callbacks go into a concurrent queue, since they may be raised away from the test
        // thread.
        Assert.True(sampling.Sampling_Prepare2Sample(settings, (type, data) => events.Enqueue(Tuple.Create(type, data))).NoErrors);
        Assert.True(sampling.Sampling_StartSampling(settings).NoErrors);
        Thread.Sleep(1500);
        sampling.Sampling_StopSampling();
        // Waits up to 1 s (50 × 20 ms) for the stopped callback to be the last one queued.
        for (int i = 0; i < 50 && events.Last().Item1 != CallBackType.SamplingStopedE; i++) Thread.Sleep(20);

        Assert.Equal(CallBackType.SamplingStartedE, events.First().Item1);
        Assert.Equal(CallBackType.SamplingStopedE, events.Last().Item1);
        var data = events.Where(e => e.Item1 == CallBackType.DataReceivedE).Select(e => e.Item2).ToList();
        // Only the two active inputs delivered data.
        Assert.Equal(new[] { 0, 2 }, data.Select(d => d.Chan).Distinct().OrderBy(c => c));
        double[] sine = data.Where(d => d.Chan == 0).SelectMany(d => d.Values).ToArray();
        // Input 0's configured rate, available once Device_Initialize has set up the channel
        // types.
        double sps = ((HardWareChannelBaseSettings)HardwareChannelManager.GetInputSettings(new HardwareClientChannelIndex(0))).Speed.SamplesPerSecond;
        Assert.InRange(sine.Length, sps, 2 * sps);   // about 1.5 s at the channel's speed
        // Input 0 swings past ±0.5 and never goes beyond ±10.
        Assert.True(sine.Max() > 0.5 && sine.Min() < -0.5 && sine.All(v => Math.Abs(v) <= 10));
    }
}
