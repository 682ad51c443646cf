/*
 * Runs hardware jobs end to end on the shared back end: input amplifier dialogs, the trigger
 * dialog, the stimulator and recordings read back from the file. WithDevice builds a second
 * ManagementLayer on a device picked from the start-up list, runs the job and then re-initializes
 * the shared layer. OnUi runs a dialog-opening action on the UI thread while a 100 ms WinForms
 * timer hands each modal form to an answer callback. RecordSweep applies a speed and sample count
 * to all channels, samples on a background thread and polls the state before reading input 1.
 * Tests that change static trigger or stimulator settings put them back in finally blocks, because
 * every test in the collection shares one back end.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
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
using Xunit;

/// <summary>Trigger, stimulator, digital port, input amplifiers and scale dialogs; the C4D jobs use the serial stand-in.</summary>
[Collection("Back end")]
public class HardwareJobTests
{
    /// <summary>
    /// The fixture shared by the "Back end" collection. Its Form is the thread that Invoke targets,
    /// and its Layer is the back end that later tests expect to find on a fresh file.
    /// </summary>
    private readonly BackEndFixture mBackEnd;

    public HardwareJobTests(BackEndFixture backEnd)
    {
        mBackEnd = backEnd;
        // RunClassConstructor runs a static constructor at most once per type, so every test
        // instance can call it without starting anything twice.
        RuntimeHelpers.RunClassConstructor(typeof(DeviceTests).TypeHandle);   // starts the C4D stand-in
    }

    /// <summary>A back end on the device picked from the start-up device list; the USB back end gets its inputs back after.</summary>
    private void WithDevice(string device, Action<ManagementLayer> job)
    {
        // A separate layer on the fixture's form. The finally block then re-initializes
        // mBackEnd.Layer, so later tests find the shared layer on its own device again.
        var layer = new ManagementLayer(mBackEnd.Form);
        try
        {
            // This thread stays inside FindAttachedDevices while the device list is open, so the
            // list is answered by a timer that ticks on the UI thread every 100 ms.
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.OfType<DeviceSelector>().FirstOrDefault();
                    if (dialog == null) return;
                    // The timer is stopped before the pick, so only the tick that first finds the
                    // dialog acts on it.
                    timer.Stop();
                    var list = (ListBox)dialog.Controls.Find("DeviceList", true)[0];
                    // Picks the first entry whose text contains the name, for example "C4D" or
                    // "Potentiostat". If no entry matches, FindIndex gives -1, which leaves
                    // nothing selected.
                    list.SelectedIndex = list.Items.Cast<string>().ToList().FindIndex(n => n.Contains(device));
                    dialog.AcceptButton.PerformClick();
                };
                // A WinForms timer ticks on the thread that started it, so Start is invoked on the
                // form's thread, where the selector's message loop will run the ticks.
                mBackEnd.Form.Invoke(new Action(timer.Start));
                // The second result is discarded; only the DeviceConnected status is checked.
                Assert.Equal(HardWareDevicePortInfo.HardWareE.DeviceConnected, layer.FindAttachedDevices(null, out _));
            }
            // The job starts on an initialized device and an empty file, which is the state the
            // dialogs and RecordSweep read.
            Assert.True(layer.Device_Initialize());
            layer.NewFile(false);
            job(layer);
        }
        finally
        {
            (layer.HardWareSelector.GetDeviceInterface() as SerialInterface)?.Close();
            // Runs even when the job threw, so the next test in the collection starts on the
            // fixture's device with an empty file.
            mBackEnd.Layer.Device_Initialize();
            mBackEnd.Layer.NewFile(false);
        }
    }

    /// <summary>Runs <paramref name="open"/> on the UI thread as a click would; each modal form shown meanwhile goes to
    /// <paramref name="answer"/> on every tick until it returns true (or is closed after 10 s).</summary>
    private void OnUi(Action open, Func<Form, bool> answer)
    {
        // Everything runs inside one Invoke. While open() shows a modal dialog, the timer created
        // here ticks in that dialog's message loop, and Invoke returns only after open() returns.
        mBackEnd.Form.Invoke(new Action(() =>
        {
            // Forms answered with true go in here and are skipped on later ticks, even if they
            // have not closed yet.
            var done = new System.Collections.Generic.HashSet<Form>();
            var timer = new System.Windows.Forms.Timer { Interval = 100, Enabled = true };
            // Counts unanswered calls across all forms together. With one form waiting, 100 ticks
            // of 100 ms make the 10 s cap.
            int ticks = 0;
            timer.Tick += (s, e) =>
            {
                // ToList takes a copy first, since an answer or Close can change
                // Application.OpenForms during the loop.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !done.Contains(f)).ToList())
                    if (answer(f)) done.Add(f);
                    else if (++ticks > 100) f.Close();   // unanswered for 10 s: the test fails instead of waiting for ever
            };
            // The timer is disposed even if open() throws, so no leftover ticks answer later
            // dialogs.
            try { open(); } finally { timer.Dispose(); }
        }));
    }

    /// <summary>
    /// Searches all descendants. Single throws when the name matches no control or more than one,
    /// so a renamed or duplicated control fails the test at once.
    /// </summary>
    private static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

    /// <summary>
    /// Opens the front-end dialog for the given virtual channel (0 is input 1) and returns its
    /// result; inside OnUi, the answer callback is what closes it.
    /// </summary>
    private static DialogResult InputAmplifier(ManagementLayer layer, int channel) =>
        ManagementLayerNS.UserInterface.HardWareDialogs.InputAmplifier.ShowInputAmplifier.OpenCorrectFrontEndDialog(layer.GetManagementObjectCollection(), new VirtualChannelIndex(channel));

    /// <summary>One sweep of <paramref name="samples"/> at the speed index given, as the Start button records it; returns input 1's samples.</summary>
    private static float[] RecordSweep(ManagementLayer layer, short speedIndex, int samples)
    {
        // Sets a user-event trigger and single mode, so the sweep is not held for a channel
        // trigger.
        Trigger_Settings.Helper_TriggerMode = Trigger_Settings.TriggerMode_RangeType.UserEvent;
        Trigger_Settings.Helper_SamplingMode = Trigger_Settings.SamplingMode.Single;
        // Works on the default settings record, which is where the speed and sample count are read
        // and written.
        var coordinator = new ChannelCoordinator(layer.GetManagementObjectCollection(), RecordIndex.DefaultSettingsRecord);
        var time = coordinator.GetSpeedAndTimeForAllChannels();
        time.SpeedIndex = speedIndex;
        time.NumberOfSamples = samples;
        coordinator.SetSpeedAndTimeForAllChannels(time);
        // The new record's index equals the count taken before recording; for example, with 2
        // records already present, the sweep is stored at index 2.
        int before = layer.TotalNumberOfRecords();
        layer.SetUpRecordsForRecording(true);
        // Sampling runs on its own thread so this thread can poll the state meanwhile; marking it
        // background means a hung sweep does not keep the test process alive.
        new Thread(layer.StartSampling) { IsBackground = true }.Start();
        var settings = layer.RunningSettings;
        // Waits first for SamplingE (up to 100 × 50 ms = 5 s), so the second loop does not stop on
        // the ReadyE left from before the start. It then waits up to 10 s for ReadyE; a timeout
        // falls through to the record count check.
        for (int i = 0; i < 100 && settings.HardwareStateE != HardwareStateE.SamplingE; i++) Thread.Sleep(50);
        for (int i = 0; i < 200 && settings.HardwareStateE != HardwareStateE.ReadyE; i++) Thread.Sleep(50);
        Assert.Equal(before + 1, layer.TotalNumberOfRecords());
        // Hardware channel 0 is input 1, opened as existing data rather than created.
        var data = layer.GetRecord(new RecordIndex(before)).GetHardWareChannelData(new HardwareClientChannelIndex(0), ObjectCreationE.Open_ExistingE);
        var enumerator = data.GetFloatEnumerator(null, 0, RecordVChannelIndex.Default);
        // Reads every sample in order with GetSampleAndMove; the total count is cast to int to
        // size the array.
        return Enumerable.Range(0, (int)enumerator.TotalNumberOfSamples()).Select(i => enumerator.GetSampleAndMove()).ToArray();
    }

    /// <summary>The main window started on an empty file (so without the Welcome Center).</summary>
    private MainWindow OpenMainWindow()
    {
        // Empties the shared layer first, so the file that is saved and opened holds no sweeps.
        mBackEnd.Layer.NewFile(false);
        return new MainWindow(mBackEnd, mBackEnd.SaveAndStartNewFile("hardware jobs.edswp"));
    }

    [Fact]
    public void TheC4DChosenAtStartUpIsZeroedInItsInputAmplifierAndRecordsZeroedReadings()
    {
        WithDevice("C4D", layer =>
        {
            // live stays null and zeroed and reopened start at different values (0 and -1), so a
            // dialog that is never answered fails the checks below.
            string live = null;
            decimal zeroed = 0, reopened = -1;
            // The live reading shows, the 5 V range is picked and Zero sets the offset auto.
            OnUi(() => InputAmplifier(layer, 0), dialog =>
            {
                live = Find<Label>(dialog, "currentValueLabel").Text;
                // An empty label means no reading yet; returning false lets OnUi try again on the
                // next tick.
                if (live == "") return false;
                var range = Find<ComboBox>(dialog, "RangeComboBox");
                Assert.Equal(new[] { "5 V", "500 mV", "50 mV" }, range.Items.Cast<string>());
                // Index 0 is "5 V", as the check just above shows.
                range.SelectedIndex = 0;
                Find<Button>(dialog, "ZeroButton").PerformClick();
                // Read after Zero, so it holds the offset that Zero set.
                zeroed = Find<NumericUpDown>(dialog, "OffSetUpDown").Value;
                Find<Button>(dialog, "OKButton").PerformClick();
                return true;
            });
            // The dialog is opened a second time only to read the offset back.
            OnUi(() => InputAmplifier(layer, 0), dialog =>
            {
                reopened = Find<NumericUpDown>(dialog, "OffSetUpDown").Value;
                Find<Button>(dialog, "OKButton").PerformClick();
                return true;
            });
            Assert.EndsWith(" V", live);
            Assert.True(zeroed > 10);   // the detector's baseline, in % of 5 V
            Assert.InRange(reopened - zeroed, -0.01m, 0.01m);   // the zero is kept in the channel's settings

            // 30 samples at 100/s is a 0.3 s sweep.
            float[] readings = RecordSweep(layer, 9, 30);   // 100/s, the C4D's pace
            Assert.Equal(30, readings.Length);
            // Every zeroed reading must lie within ±0.05 of 0.
            Assert.All(readings, v => Assert.InRange(v, -0.05, 0.05));
        });
    }

    [Fact]
    public void ThePotentiostatDialogOpenedFromItsChannelAppliesThePotentialThatTheInputThenReadsAndRecords()
    {
        // The stimulator state is captured before the job and played back in finally, whatever the
        // potentiostat job changed.
        var stim = OutPut_StimularSettings.GetStimSettings;
        var before = stim.GetCurrentState();
        try
        {
            WithDevice("Potentiostat", layer =>
            {
                string standby = null, live = null;
                // In stand-by no cell is connected; the dummy cell at 0.5 V, kept as the baseline, passes its current.
                OnUi(() => InputAmplifier(layer, 0), dialog =>
                {
                    Assert.IsType<ManagementLayerNS.UserInterface.HardWareDialogs.InputAmplifier.Potentiostat_InputAmplifier>(dialog);
                    string reading = Find<Label>(dialog, "currentValueLabel").Text;
                    // The first pass records the stand-by reading, sets up the dummy cell and
                    // returns false to keep the dialog open; later passes wait for the reading to
                    // change.
                    if (standby == null)
                    {
                        if (!reading.EndsWith(" V")) return false;   // no reading yet
                        standby = reading;
                        Find<RadioButton>(dialog, "dummyRadioButton").PerformClick();
                        // The applied potential's number box sits inside its slider-and-text-field
                        // control.
                        Find<NumericUpDown>(Find<Control>(dialog, "appliedPot_SliderAndTextField"), "MyNumberBox").Value = 0.5m;
                        // Keeps the 0.5 V as the baseline.
                        Find<CheckBox>(dialog, "BaseLine_Set_CheckBox").Checked = true;
                        return false;
                    }
                    // A reading still equal to the stand-by text means the new potential has not
                    // reached the input yet.
                    if (reading == standby) return false;
                    live = reading;
                    Find<Button>(dialog, "OKButton").PerformClick();
                    return true;
                });
                Assert.Equal("0.000 V", standby);
                Assert.Equal("0.500 V", live);
                // Takes 100 samples at speed index 12, and checks that each one rounds to 0.5 at 3
                // decimal places.
                Assert.All(RecordSweep(layer, 12, 100), v => Assert.Equal(0.5, v, 3));
            });
        }
        finally
        {
            stim.PlayBackState(before);
        }
    }

    [Fact]
    public void TheRecorderInputAmplifierShowsTheLiveValueAndItsRangeIsTheRangeShownAndRecorded()
    {
        // The shared layer; the finally block gives it a new file.
        var layer = mBackEnd.Layer;
        // live starts as "", which the answer treats as no reading yet.
        string live = "", was = null, shown = null;
        var window = OpenMainWindow();
        try
        {
            // Opened from input 1's chart panel, as its Input Amplifier item does.
            window.Answer = dialog =>
            {
                live = Find<Label>(dialog, "currentValueLabel").Text;
                if (live == "" || live == "0.000 V") return false;   // the live sine
                var range = Find<ComboBox>(dialog, "RangeComboBox");
                // Keeps the range the dialog opened with, before it is changed.
                was = range.Text;
                range.SelectedIndex = range.Items.IndexOf("2 V");
                Find<Button>(dialog, "OKButton").PerformClick();
                return true;
            };
            // Row(0) is input 1's chart panel, and the handler named is the one its Input
            // Amplifier item runs.
            window.Pick(window.Row(0).GetChannelControl(), "InputAmplifierButton_Click");
            // shown is assigned inside the wait, so it holds the last text read from the panel's
            // range box.
            window.WaitFor(() => (shown = Find<ComboBox>(window.Row(0), "DropDownList").Text) == "2 V");
            Assert.Matches(@"^-?0\.\d{3} V$", live);   // within the 1 V range
            Assert.Equal("1 V", was);
            Assert.Equal("2 V", shown);   // the panel's range box, at once
            // 80 % of 2 V is 1.6 V. The lower bound allows the sampled peak to fall a little short
            // of it, and the upper bound allows a little over.
            Assert.InRange(RecordSweep(layer, 12, 300).Max(), 1.5, 1.61);   // the recorder's 80 % sine, now of 2 V
        }
        finally
        {
            window.Close();
            layer.NewFile(false);   // back to the 1 V range
        }
    }

    [Fact]
    public void AChannelTriggerChosenInTheTriggerDialogHoldsTheSweepShowingItWaitsUntilTheSignalFallsThroughTheLevel()
    {
        // The window opens on an empty file, so the sweep recorded below is record 0.
        var window = OpenMainWindow();
        try
        {
            window.Answer = dialog =>
            {
                // Only the trigger dialog is answered; any other modal form is left for the next
                // tick.
                if (!(dialog is ManagementLayerNS.UserInterface.Trigger.TriggerForm)) return false;
                var trigger = Find<ComboBox>(dialog, "triggerComboBox");
                // "Channel 1" is the entry for input 1 in the dialog's trigger list.
                trigger.SelectedIndex = trigger.Items.IndexOf("Channel 1");
                Find<RadioButton>(dialog, "fallingRadioButton").Checked = true;
                Find<NumericUpDown>(Find<Control>(dialog, "channelTriggerValue"), "MyNumberBox").Value = 0.4m;
                Find<ComboBox>(dialog, "modeComboBox").SelectedIndex = 0;   // Single
                Find<ComboBox>(dialog, "startComboBox").SelectedIndex = 0;   // At Event
                Find<Button>(dialog, "closeButton").PerformClick();
                return true;
            };
            // Stored in a mode that the dialog's list does not offer, the dialog still opens.
            Trigger_Settings.Helper_SamplingMode = Trigger_Settings.SamplingMode.Superimpose;
            window.Run("triggerToolStripMenuItem_Click", null, EventArgs.Empty);
            // The check runs straight after Run, since closing the dialog has already stored the
            // channel trigger.
            Assert.Equal(Trigger_Settings.TriggerMode_RangeType.ChannelTrigger, Trigger_Settings.Helper_TriggerMode);

            var layer = (ManagementLayer)window.Collection.ManagementLayer;
            var coordinator = new ChannelCoordinator(window.Collection, RecordIndex.DefaultSettingsRecord);
            var time = coordinator.GetSpeedAndTimeForAllChannels();
            time.SpeedIndex = 12;   // 1000/s: the 1 Hz sine falls through 0.4 V about 0.4 s in
            time.NumberOfSamples = 500;
            coordinator.SetSpeedAndTimeForAllChannels(time);
            // Starts the sweep as the toolbar's Start button does.
            window.Run("StartStripButton_Click", null, EventArgs.Empty);
            var settings = window.Collection.RunningSettings;
            bool open = false, sampled = false, shownWhileSampling = false, closedWhileSampling = false;
            // Polls up to 300 × 20 ms = 6 s. It stops once sampling has been seen, the state is
            // back at ReadyE and the waiting form has closed.
            for (int i = 0; i < 300 && !(sampled && settings.HardwareStateE == HardwareStateE.ReadyE && !open); i++)
            {
                Thread.Sleep(20);
                // was holds the previous poll's value, so a close between two polls can be seen.
                bool was = open, sampling = settings.HardwareStateE == HardwareStateE.SamplingE;
                // Application.OpenForms is read on the UI thread.
                window.OnUi(() => open = Application.OpenForms.OfType<ManagementLayerNS.UserInterface.Trigger.WaitingForTrigger>().Any());
                shownWhileSampling |= open && sampling;
                closedWhileSampling |= was && !open && sampling;   // the trigger came, not the end of the sweep
                sampled |= sampling;
            }
            Assert.True(shownWhileSampling, "shown while sampling");
            Assert.True(closedWhileSampling, "closed while sampling");
            Assert.False(open);
            Assert.Equal(HardwareStateE.ReadyE, settings.HardwareStateE);
            // Hardware channel 0 of record 0 is input 1 of this sweep.
            var data = layer.GetRecord(new RecordIndex(0)).GetHardWareChannelData(new HardwareClientChannelIndex(0), ObjectCreationE.Open_ExistingE);
            var samples = data.GetFloatEnumerator(null, 0, RecordVChannelIndex.Default);
            Assert.Equal(500, samples.TotalNumberOfSamples());
            float first = samples.GetSampleAndMove();
            // The sweep starts at the trigger, so the first sample is at or just under the 0.4 V
            // level; the next must be lower, because the signal is falling.
            Assert.InRange(first, 0.39, 0.4);
            Assert.True(samples.GetSampleAndMove() < first);
        }
        finally
        {
            // Resets the static trigger mode the dialog set, so later tests sample without waiting
            // for a channel.
            Trigger_Settings.Helper_TriggerMode = Trigger_Settings.TriggerMode_RangeType.UserEvent;
            window.Close();
        }
    }

    [Fact]
    public void StimulatorConstantOutputSetsTheBaselineLevelAndTheStimulatorDialogShowsItAndSetsASine()
    {
        var window = OpenMainWindow();
        var stim = window.Collection.IeCorderLayer.DeviceInterfaceI().AnalogOutputInterface.Analog_StimulatorSettings();   // what the device outputs
        // Taken before the job and played back in finally.
        var before = stim.GetCurrentState();
        // Reads a stimulator parameter as a float, where a percentage is a fraction: 0.75 means 75
        // %.
        float Percent(QSStimulatorKey key) => stim.GetParameters(key).GetFloat32();
        try
        {
            window.WaitFor(() => ((ToolStripMenuItem)window.Member("stimulatorConstantOutputToolStripMenuItem")).Enabled);   // the menus follow 35 ms after start-up
            Assert.True(((ToolStripMenuItem)window.Member("stimulatorConstantOutputToolStripMenuItem")).Enabled);
            // The output range's gain of 2 is the 2 V range that the percentages below are taken
            // of.
            Assert.Equal(2, stim.GetParameters(QSStimulatorKey.Base_Range_OutPutRange).GetGain().GainDoubleValue());
            window.Answer = dialog =>
            {
                Find<NumericUpDown>(dialog, "MyNumberBox").Value = 1.5m;   // volts
                dialog.AcceptButton.PerformClick();
                return true;
            };
            // The constant-output item opens the number dialog answered above.
            window.Run("stimulatorConstantOutputToolStripMenuItem_Click", null, EventArgs.Empty);
            Assert.True(OutPut_StimularSettings.Helper_Stimulator_Enabled);
            Assert.Equal(0.75, Percent(QSStimulatorKey.Base_Range_BaseLinePercent), 4);   // 1.5 V of the 2 V range
            // A constant output has no amplitude.
            Assert.Equal(0, Percent(QSStimulatorKey.Base_Range_AmplitudePercent));

            decimal shown = 0;
            bool on = false;
            // After Run returns, the stimulator dialog is still open, so it is found through
            // OpenForms and driven on the UI thread rather than through Answer.
            window.Run("Stimulator_Clicked", null, EventArgs.Empty);
            window.OnUi(() =>
            {
                var dialog = Application.OpenForms.OfType<ManagementLayerNS.UserInterface.HardWareDialogs.Stimulator>().Single();
                shown = Find<NumericUpDown>(Find<Control>(dialog, "BaseLine_SliderAndTextField"), "MyNumberBox").Value;
                on = Find<CheckBox>(dialog, "OnCheckBox").Checked;
                // Index 2 of the mode list is Sine.
                Find<ComboBox>(dialog, "ModeComboBox").SelectedIndex = 2;   // Sine
                Find<NumericUpDown>(Find<Control>(dialog, "Amplitude_SliderAndTextField"), "MyNumberBox").Value = 1m;
                Find<Button>(dialog, "OK_Button").PerformClick();
            });
            // The dialog shows the constant output's 1.5 V as its baseline.
            Assert.Equal(1.5m, shown);
            Assert.True(on);
            Assert.Equal(OutPut_StimularSettings.StimulatorModeE.Sine, OutPut_StimularSettings.Helper_Stimulator_StimulatorMode);
            // An amplitude of 1 V on the 2 V range is 0.5, and the baseline stays at 0.75.
            Assert.Equal(0.5, Percent(QSStimulatorKey.Base_Range_AmplitudePercent), 4);
            Assert.Equal(0.75, Percent(QSStimulatorKey.Base_Range_BaseLinePercent), 4);
        }
        finally
        {
            stim.PlayBackState(before);
            window.Close();
        }
    }
}
