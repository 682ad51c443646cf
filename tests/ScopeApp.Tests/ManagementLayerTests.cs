/*
 * Runs the back end the way the main window builds it, and checks recording, saving and opening
 * through macro commands, and trigger detection. BackEndFixture starts a hidden form's message
 * loop on an STA thread and registers the program's libraries with the factory. It then builds the
 * ManagementLayer on that form and runs device start-up on a worker thread, while a WinForms timer
 * answers the device list. xUnit makes one fixture for every class in the "Back end" collection,
 * so tests run one after another against the same layer. RecordOneSweep, SetSweep and
 * SaveAndStartNewFile are the helpers other test classes use to put data in place.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using HardWareInterface;
using HardWareInterface.Window;
using InterfaceFactoryNS;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.HardWare;
using InterfaceFactoryNS.Interfaces;
using InterfaceFactoryNS.QuickSetSettings;
using InterfaceFactoryNS.Settings;
using ManagementLayerNS;
using ManagementLayerNS.Channel_Management;
using ManagementLayerNS.Trigger;
using Xunit;

/// <summary>
/// The back end as the main window builds it: its form runs a message loop on its own thread, the USB recorder
/// stand-in is chosen at start-up, initialised and given a new file.
/// </summary>
public class BackEndFixture : IDisposable
{
    public readonly CloverAbstractForm Form;
    public readonly ManagementLayer Layer;

    public BackEndFixture()
    {
        // Set by the UI thread once the form's handle exists. The constructor waits up to 10 s for
        // it, so Form is never read before the thread assigns it.
        var ready = new ManualResetEventSlim();
        CloverAbstractForm form = null;
        var ui = new Thread(() =>
        {
            form = new CloverAbstractForm();
            // Reading Handle creates the window handle on this thread, which ties the form to this
            // thread; Invoke and BeginInvoke calls from tests then run here.
            var handle = form.Handle;
            ready.Set();
            // Run with no form keeps the loop going until ExitThread, which Dispose posts to this
            // thread.
            Application.Run();
        }) { IsBackground = true };
        // Windows Forms dialogs expect a single-threaded apartment, and the apartment must be set
        // before Start.
        ui.SetApartmentState(ApartmentState.STA);
        ui.Start();
        Assert.True(ready.Wait(10000));
        Form = form;
        // The factory's scan of the program's libraries, for these copies of them (the test run shadow-copies).
        foreach (var library in new[] { typeof(Factory), typeof(HardWareSelector), typeof(ManagementLayer), typeof(DataStore.EntryDataStore) })
            Factory.FindAndloadMyConstructor(library.Assembly);
        Layer = new ManagementLayer(form);
        // Start-up on its own thread (an error box there would wait for a click).
        var startUp = System.Threading.Tasks.Task.Run(() =>
        {
            // A WinForms timer's ticks come from the message loop of the thread that created it.
            // This worker has no loop of its own, so the tick runs while the device list is shown
            // as a dialog on this thread during FindAttachedDevices.
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                // With the C4D stand-in also attached the device list is shown: pick the USB recorder.
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.OfType<DeviceSelector>().FirstOrDefault();
                    if (dialog == null) return;
                    // Stopped before the click, so a later tick cannot click the dialog again
                    // while it closes.
                    timer.Stop();
                    var list = (ListBox)dialog.Controls.Find("DeviceList", true)[0];
                    // FindIndex gives -1 when no entry contains "USB", which leaves nothing
                    // selected.
                    list.SelectedIndex = list.Items.Cast<string>().ToList().FindIndex(n => n.Contains("USB"));
                    dialog.AcceptButton.PerformClick();
                };
                timer.Start();
                Assert.Equal(HardWareDevicePortInfo.HardWareE.DeviceConnected, Layer.FindAttachedDevices(null, out _));
            }
            Assert.True(Layer.Device_Initialize());
            Layer.NewFile(false);
        });
        // The 60 s bound turns a dialog nobody answers during start-up into a failed fixture
        // rather than a hung test run.
        Assert.True(startUp.Wait(60000));
    }

    /// <summary>Sets speed and sweep length the way the speed dialog does.</summary>
    public void SetSweep(short speedIndex, int samples)
    {
        // Reads the speed and time of the default settings record, changes two fields and writes
        // the whole value back for all channels; the other fields keep their values.
        var coordinator = new ChannelCoordinator(Layer.GetManagementObjectCollection(), RecordIndex.DefaultSettingsRecord);
        var time = coordinator.GetSpeedAndTimeForAllChannels();
        time.SpeedIndex = speedIndex;
        time.NumberOfSamples = samples;
        coordinator.SetSpeedAndTimeForAllChannels(time);
    }

    /// <summary>Records one sweep from the recorder at 1000 samples/s (speed index 12) unless told, as the Start button does; 0 samples keeps the sweep as set.</summary>
    public void RecordOneSweep(int samples, short speedIndex = 12)
    {
        // Trigger_Settings is static, so these modes stay set for later tests; each recording sets
        // them again here.
        Trigger_Settings.Helper_TriggerMode = Trigger_Settings.TriggerMode_RangeType.UserEvent;
        Trigger_Settings.Helper_SamplingMode = Trigger_Settings.SamplingMode.Single;
        if (samples > 0) SetSweep(speedIndex, samples);
        Layer.SetUpRecordsForRecording(true);
        // Sampling starts on a separate thread, and HardwareStateE is polled below instead of
        // waiting on the call.
        new Thread(Layer.StartSampling) { IsBackground = true }.Start();
        var settings = Layer.RunningSettings;
        // First waits up to 5 s (100 × 50 ms) for sampling to begin, then up to 10 s for ReadyE.
        // Waiting for SamplingE first stops the ReadyE check from passing on the state from before
        // the run.
        for (int i = 0; i < 100 && settings.HardwareStateE != HardwareStateE.SamplingE; i++) Thread.Sleep(50);
        for (int i = 0; i < 200 && settings.HardwareStateE != HardwareStateE.ReadyE; i++) Thread.Sleep(50);
        Assert.Equal(HardwareStateE.ReadyE, settings.HardwareStateE);
    }

    /// <summary>Saves the back end's file through the Save command as <paramref name="name"/> in the temp folder, starts a new file and returns the path.</summary>
    public string SaveAndStartNewFile(string name)
    {
        string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), name);
        // RunCommand reports failure through its result and the error text, which becomes the
        // assertion's message.
        Assert.True(Layer.GetMacroSupportManager.RunCommand(Command("SaveFile", file), out string error), error);
        Layer.NewFile(false);
        return file;
    }

    /// <summary>A file command as the main window builds it.</summary>
    public static string Command(string name, string file)
    {
        // EscapeUriString leaves ' ( ) as they are, so they are escaped by hand, and a quote in
        // the name cannot end the quoted argument. For example /tmp/a b(1).edswp becomes result =
        // Command.SaveFile('/tmp/a%20b%281%29.edswp').
        return "result = Command." + name + "('" + Uri.EscapeUriString(file).Replace("'", "%27").Replace("(", "%28").Replace(")", "%29") + "')";
    }

    public void Dispose()
    {
        // Posted with BeginInvoke so ExitThread runs on the UI thread and ends its
        // Application.Run.
        Form.BeginInvoke(new Action(Application.ExitThread));
    }
}

/// <summary>
/// Every class in this collection gets the same fixture, made once. DisableParallelization keeps
/// the collection from running alongside others, since they share one layer and the static trigger
/// settings.
/// </summary>
[CollectionDefinition("Back end", DisableParallelization = true)]
public class BackEndCollection : ICollectionFixture<BackEndFixture> { }

[Collection("Back end")]
public class ManagementLayerTests : IDisposable
{
    private readonly BackEndFixture mBackEnd;
    private ManagementLayer Layer => mBackEnd.Layer;

    public ManagementLayerTests(BackEndFixture backEnd)
    {
        mBackEnd = backEnd;
    }

    /// <summary>Leaves the shared back end as start-up does: a new file with default settings.</summary>
    public void Dispose()
    {
        Layer.NewFile(false);
    }

    private static float[] Samples(IRecord record, int hw)
    {
        // Opens the existing data of hardware channel hw. The enumerator starts at sample 0 and
        // GetSampleAndMove advances one sample per call, so the array holds the whole sweep in
        // order.
        var data = record.GetHardWareChannelData(new HardwareClientChannelIndex(hw), ObjectCreationE.Open_ExistingE);
        var samples = data.GetFloatEnumerator(null, 0, RecordVChannelIndex.Default);
        return Enumerable.Range(0, (int)samples.TotalNumberOfSamples()).Select(i => samples.GetSampleAndMove()).ToArray();
    }

    [Fact]
    public void ASamplingRunRecordsOneSweepFromTheRecorderIntoANewRecord()
    {
        int before = Layer.TotalNumberOfRecords();
        mBackEnd.RecordOneSweep(200);

        Assert.Equal(before + 1, Layer.TotalNumberOfRecords());
        // Records are numbered from 0, so the new record's index equals the count taken before
        // recording.
        IRecord record = Layer.GetRecord(new RecordIndex(before));
        float[] sine = Samples(record, 0);   // the stand-in's 1 Hz sine on input 1
        Assert.Equal(200, sine.Length);
        // A sine starting at 0 rises for its first quarter period (0.25 s at 1 Hz). 200 samples at
        // 1000 samples/s cover 0.2 s, so each sample must exceed the one before.
        Assert.Equal(0, sine[0], 3);
        Assert.True(sine.Zip(sine.Skip(1), (a, b) => b > a).All(up => up));
    }

    [Fact]
    public void MacroCommandsSaveAFileAndOpenItWithTheSameRecords()
    {
        Layer.NewFile(false);
        mBackEnd.RecordOneSweep(50);
        mBackEnd.RecordOneSweep(80);
        // The 80-sample second sweep is kept to compare sample by sample after reopening.
        float[] second = Samples(Layer.GetRecord(new RecordIndex(1)), 0);
        // The apostrophe and spaces in the path exercise the escaping in Command.
        string file = Path.Combine(Path.GetTempPath(), "macro test's sweeps", "two sweeps.edswp");
        var macros = Layer.GetMacroSupportManager;

        Assert.True(macros.RunCommand(BackEndFixture.Command("SaveFile", file), out string error), error);
        Layer.NewFile(false);
        Assert.Equal(0, Layer.TotalNumberOfRecords());
        Assert.True(macros.RunCommand(BackEndFixture.Command("OpenFile", file), out error), error);

        Assert.Equal(2, Layer.TotalNumberOfRecords());
        Assert.Equal(file, Layer.CurrentFileName());
        Assert.Equal(50, Samples(Layer.GetRecord(new RecordIndex(0)), 0).Length);
        Assert.Equal(second, Samples(Layer.GetRecord(new RecordIndex(1)), 0));
        // A command with no argument fails rather than throwing.
        Assert.False(macros.RunCommand("result = Command.Beep", out error));
    }

    [Fact]
    public void ASettingsOnlySaveKeepsTheSettingsAndNoRecords()
    {
        Layer.NewFile(false);
        mBackEnd.RecordOneSweep(50);
        // Set after recording so the saved settings carry 7. Changing it to 3 before opening shows
        // that opening restores it.
        Trigger_Settings.Helper_SamplingSweepRuns = 7;
        string file = Path.Combine(Path.GetTempPath(), "sweeps settings.edswpset");
        var macros = Layer.GetMacroSupportManager;

        Assert.True(macros.RunCommand(BackEndFixture.Command("SaveSettings", file), out string error), error);
        Trigger_Settings.Helper_SamplingSweepRuns = 3;
        Assert.True(macros.RunCommand(BackEndFixture.Command("OpenFile", file), out error), error);

        Assert.Equal(0, Layer.TotalNumberOfRecords());
        Assert.Equal(7, Trigger_Settings.Helper_SamplingSweepRuns);
        // Opening the settings file brings back the 50-sample length of the recording.
        Assert.Equal(50, Layer.RunningSettings.Recording4HowManySamples);
    }

    /// <summary>Feeds input 1 samples that rise through the trigger level (at index 2) to the trigger engine.</summary>
    private double[] SweepStartOnRisingSamples(Trigger_Settings.TriggerSlope slope, out bool triggered)
    {
        Trigger_Settings.Helper_TriggerMode = Trigger_Settings.TriggerMode_RangeType.ChannelTrigger;
        Trigger_Settings.Helper_TriggerSlope = slope;
        Trigger_Settings.Helper_TriggerMode_Start = Trigger_Settings.TriggerStart.AtEvent;
        // Channel mode 0 and threshold 0.25 go into the trigger's quick-set settings.
        Trigger_Settings.Settings.SetParameters(QSTriggerSettingsKey.TriggerChannelMode, (short)0);
        Trigger_Settings.Settings.SetParameters(QSTriggerSettingsKey.TriggerChannelThreshold, 0.25f);
        // Speed index 12 and a sweep of 5 samples, so the sweep after the crossing holds five
        // values.
        mBackEnd.SetSweep(12, 5);
        var collection = Layer.GetManagementObjectCollection();
        var units = collection.GetDocumentQuickSet.GetUnitsForVirtualChannel(new RecordVChannelIndex(RecordIndex.DefaultSettingsRecord, new VirtualChannelIndex(0)));
        // The test values are built around 0.25 of the channel's scale span, the fraction set as
        // threshold. A span from -10 to 10 would give 5.
        double level = (units.MaxVScaleWithUnits - units.MinVScaleWithUnits) * 0.25;

        var sweep = new System.Collections.Generic.List<double>();
        // Each block the buffers pass on after the trigger is collected into sweep.
        var buffers = new Buffer4Trigger2(data => sweep.AddRange(data.Values), new TriggerMethods(collection));
        buffers.Setup2Sample();
        // The crossing falls between level-1 and level+1, at index 2. The five-sample sweep from
        // there is level+1 to level+5, which gives 1 to 5 once level is subtracted.
        buffers.NewDataAdded(new DataReceivedEventArgs { Chan = 0, Values = new[] { level - 2, level - 1, level + 1, level + 2 } }, true);
        buffers.NewDataAdded(new DataReceivedEventArgs { Chan = 0, Values = new[] { level + 3, level + 4, level + 5, level + 6 } }, true);
        triggered = buffers.TriggerDetector.TriggerDetected;
        // Put back to UserEvent so the shared static mode matches what the fixture's recordings
        // set.
        Trigger_Settings.Helper_TriggerMode = Trigger_Settings.TriggerMode_RangeType.UserEvent;
        return sweep.Select(v => v - level).ToArray();
    }

    [Fact]
    public void ARisingTriggerStartsTheSweepAtTheCrossingAndAFallingOneDoesNot()
    {
        Assert.Equal(new double[] { 1, 2, 3, 4, 5 }, SweepStartOnRisingSamples(Trigger_Settings.TriggerSlope.SlopeUp, out bool rising));
        Assert.True(rising);
        // The values only rise, so a falling slope finds no crossing and nothing is passed on.
        Assert.Empty(SweepStartOnRisingSamples(Trigger_Settings.TriggerSlope.SlopDown, out bool falling));
        Assert.False(falling);
    }
}
