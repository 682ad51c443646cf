/*
 * Drives the management layer's dialogs as a user would and checks that their picks reach the back
 * end. Channel Setup feeds the channel settings, the scan length and the recorder's output. Add
 * Comment feeds the store's comments and the note book, and Save as Text feeds the exported file.
 * Controls are private fields read by reflection through Control. Being in the "Back end" xUnit
 * collection, these tests share BackEndFixture and do not run in parallel with the collection's
 * other tests, so the channel-setup test puts input 2 and the file back when it is done.
 */
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DataStore;
using DataStore.DataBlock;
using InterfaceFactoryNS;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.Interfaces;
using InterfaceFactoryNS.Settings;
using ManagementLayerNS.UserInterface.Dialogs;
using ManagementLayerNS.UserInterface.Windows;
using RalvivoCommon;
using Xunit;

[Collection("Back end")]
public class DialogTests
{
    private readonly BackEndFixture mBackEnd;

    public DialogTests(BackEndFixture backEnd)
    {
        mBackEnd = backEnd;
        // Invariant culture makes typed and compared numbers use a decimal point; it is set for
        // the test's own thread.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
    }

    /// <summary>A control of a dialog, as the user reaches it.</summary>
    private static T Control<T>(Form dialog, string name) => (T)dialog.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);

    [Fact]
    public void RangeAndSamplesPickedInChannelSetupReachTheChannelSettingsAndTheRecorder()
    {
        var collection = mBackEnd.Layer.GetManagementObjectCollection();
        var device = collection.IeCorderLayer.DeviceInterfaceI();
        var input2 = new HardwareClientChannelIndex(1);
        var input3 = new HardwareClientChannelIndex(2);
        // One settings object, fetched by input 3's channel type, is used to read and set every
        // input's enabled state and gain below.
        var settings = HardWareSettings.ChannelSettings.Settings(device.HardwareCapabilitiesInterface.GetChannelType(input3));
        // The last available gain; the test picks the range combo's last entry for input 3 and
        // expects the settings to end up with this gain.
        GainValue smallest = device.HardwareCapabilitiesInterface.GetDriverCapabilities(input3).AvailableGains.Last();
        // Kept so the finally block can put input 2 back as it was.
        bool wasOn = settings.GetChannelEnabled(input2);
        // With input 2 switched off, the second row of the grid is input 3.
        settings.SetChannelEnabled(new HardwareClientChannelIndex(0), true);
        settings.SetChannelEnabled(input2, false);
        settings.SetChannelEnabled(input3, true);
        // As in the speed test, 12 gives 1000 samples a second, so the dialog's time and sample
        // boxes relate by that rate.
        mBackEnd.SetSweep(12, 1000);
        var window = new MainWindow(mBackEnd, mBackEnd.SaveAndStartNewFile("channel setup.edswp"));
        string shown = null;
        try
        {
            // Setup > Channel Setup: input 1 to 2 V, input 3 to its smallest range, 2 s, then 1500 samples; OK.
            window.WaitFor(() => ((ToolStripItem)window.Member("channelSetupToolStripMenuItem")).Enabled);   // the menus follow 35 ms after start-up
            window.Click("channelSetupToolStripMenuItem");
            // The dialog's controls belong to the UI thread, so all work on them runs through
            // OnUi.
            window.OnUi(() =>
            {
                // Single fails the test if the menu opened no Channel Setup dialog or more than
                // one.
                var dialog = Application.OpenForms.OfType<ChannelSettings>().Single();
                var grid = Control<DataGridView>(dialog, "channelDataGridView");
                // Column 3 holds the range; row 0 is input 1.
                grid.Rows[0].Cells[3].Value = "2 V";
                var range = (DataGridViewComboBoxCell)grid.Rows[1].Cells[3];
                // The combo's choices come from its DataSource as strings; the last one is picked.
                range.Value = ((string[])range.DataSource).Last();
                // Typed as the keyboard does: the text selected, one keystroke a digit, then Tab validates it. 2 s at 1000/s is 2000 samples; 1500 samples take 1.5 s.
                var time = Control<NumericUpDown>(dialog, "timeNumericUpDown");
                var samples = Control<NumericUpDown>(dialog, "samplesNumericUpDown");
                void Type(NumericUpDown box, string text)
                {
                    var keys = box.Controls.OfType<TextBox>().Single();
                    keys.SelectAll();
                    foreach (char key in text) keys.SelectedText = key.ToString();
                    // NumericUpDown's non-public ValidateEditText parses the typed text into
                    // Value, as leaving the box would; without it Value keeps its old number.
                    typeof(NumericUpDown).GetMethod("ValidateEditText", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, null);
                }
                Type(time, "2");
                Assert.Equal(2000, samples.Value);
                Type(samples, "1500");
                Assert.Equal(1.5m, time.Value);
                Control<Button>(dialog, "OKButton").PerformClick();
            });
            // Input 1's chart panel shows its new range at once.
            window.WaitFor(() => (shown = window.Row(0).GetChannelControl().Controls.Find("DropDownList", true)[0].Text) == "2 V");
        }
        finally
        {
            // Runs before Close and even when an assertion inside try failed.
            settings.SetChannelEnabled(input2, wasOn);
            window.Close();
        }
        // Asserted only after finally, so the window is closed and input 2 restored before a
        // failure is reported.
        Assert.Equal("2 V", shown);
        // The range picked in the dialog is now input 3's gain in the channel settings.
        Assert.True(settings.GetGainValue(input3) == smallest);

        // The 1500 samples typed in make a 1500-sample scan.
        mBackEnd.RecordOneSweep(0);
        // The newest record has the last index, TotalNumberOfRecords − 1.
        var record = mBackEnd.Layer.GetRecord(new RecordIndex(mBackEnd.Layer.TotalNumberOfRecords() - 1));
        // 1500, the count typed last, not the 2000 that 2 s at 1000/s gave first.
        Assert.Equal(1500, record.GetHardWareChannelData(new HardwareClientChannelIndex(0), ObjectCreationE.Open_ExistingE).GetFloatEnumerator(null, 0, RecordVChannelIndex.Default).TotalNumberOfSamples());

        // The recorder's sine on input 3 now spans 80 % of the new range.
        var values = new ConcurrentQueue<double>();
        // The recorder is driven directly with only engine channel 2 (input 3) on. Prepare2Sample
        // must come before StartSampling, since the start takes the callback stored then.
        var sampling = device.SamplingInterface;
        sampling.Sampling_Prepare2Sample_ActivateHardWareChannels(new[] { false, false, true, false });
        sampling.Sampling_Prepare2Sample(collection.RunningSettings, (type, data) =>
        {
            // The callback runs on the engine's worker thread, hence the ConcurrentQueue.
            if (type == CallBackType.DataReceivedE) foreach (double v in data.Values) values.Enqueue(v);
        });
        sampling.Sampling_StartSampling(collection.RunningSettings);
        // Channel 2 is even, so it carries the sine at f = 1 + 2/2 = 2 Hz, a 0.5 s period; 700 ms
        // spans more than one period, so a crest is sampled.
        Thread.Sleep(700);
        sampling.Sampling_StopSampling();
        // Stopping only flags the run; the pause lets the worker finish its last pass and send
        // SamplingStopedE before the queue is read.
        Thread.Sleep(100);
        double volts = ralviVoGains.GainFromIndex(smallest);
        // Each value is amp × sin with amp = 0.8 × the range's volts, so none exceeds 0.8 × volts
        // (the 1e-9 covers rounding); 0.6 allows a sample off the exact crest.
        Assert.InRange(values.Max(), 0.6 * volts, 0.8 * volts + 1e-9);
        mBackEnd.Layer.NewFile(false);   // back to the 1 V ranges
    }

    [Fact]
    public void CommentAddedThroughAddCommentIsStoredAndListedInTheNoteBook()
    {
        var collection = mBackEnd.Layer.GetManagementObjectCollection();
        // Record 0, virtual channel 1, from 0.5 to 1.25; the note book row below shows these as
        // "1", "0.5" and "1.25".
        var selection = new SelectionV2C(new RecordVChannelIndex(new RecordIndex(0), new VirtualChannelIndex(1)), 0.5, 1.25);
        using (var dialog = new AddComment(collection, selection))
        {
            dialog.Show();
            Control<TextBox>(dialog, "InputTextBox").Text = "Stimulus on";
            Control<Button>(dialog, "MyAddButton").PerformClick();
            Assert.Equal(DialogResult.OK, dialog.DialogResult);
        }

        EntryDataStoreI store = collection.StoragetLayer.GetMasterDataStore();
        // Only the newest comment is checked, as the store comes from the shared fixture.
        Assert.Equal("Stimulus on", store.CommentsSettingsList.GetAllComments().Last().Comment);
        using (var noteBook = new NoteBook(store))
        {
            // The note book's one ListView; its last item is expected to be the comment just
            // added.
            ListViewItem row = noteBook.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().Last();
            Assert.Equal(new[] { "1", "0.5", "1.25", "Stimulus on" }, row.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
        }
    }

    [Fact]
    public void SaveAsTextExportsTheScanChannelsAndDelimiterPickedInTheDialog()
    {
        var store = new EntryDataStore(null, new RecordingSettings(null));
        store.NewFile(2, false);
        // Record r channel c holds 10r + c and 10r + c + 0.5, so scan 2's first channel is 10 and
        // 10.5, the values checked at the end.
        for (int r = 0; r < 2; r++)
        {
            IRecord record = store.CreateNewRecord(out _, RecordCreateMode.NormalE);
            for (int c = 0; c < 2; c++)
            {
                var hw = new HardwareClientChannelIndex(c);
                record.CreateNewChannel(null, new VirtualChannelIndex(c), hw);
                record.GetHardWareChannelData(hw, ObjectCreationE.Open_CreateE).AddData(new NewSamples(hw, new double[] { 10 * r + c, 10 * r + c + 0.5 }));
            }
        }
        // Virtual channel 4 reuses hardware channel 1 and gets no samples of its own.
        store.GetRecord(1).CreateNewChannel(null, new VirtualChannelIndex(4), new HardwareClientChannelIndex(1));   // scan 2 has a fifth channel
        // The same object goes into the dialog and afterwards to SetExportList, so the dialog's
        // picks must land in it.
        RecordSLayoutI layout = store.GetExportList();

        // Opened on scan 1, the user picks scan 2 alone (its five channels are listed), its first channel, no time column, commas.
        using (var dialog = new ExportText(layout, new RecordIndex(0), null))
        {
            dialog.Show();
            // Processes the shown dialog's pending window messages before its controls are
            // changed.
            Application.DoEvents();
            Control<RadioButton>(dialog, "currentRadioButton").Checked = true;
            // Index 1 of the record list is scan 2.
            Control<ComboBox>(dialog, "RecordComboBox").SelectedIndex = 1;
            // Five items, though scan 2 was given only channels 0, 1 and 4.
            Assert.Equal(5, Control<CheckedListBox>(dialog, "checkedListBox1").Items.Count);
            // Every tick is cleared, then only the first channel is ticked; delimiter index 1 is
            // expected to give the comma the lines below are checked with.
            Control<Button>(dialog, "noneButton").PerformClick();
            Control<CheckedListBox>(dialog, "checkedListBox1").SetItemChecked(0, true);
            Control<CheckBox>(dialog, "timeCheckBox").Checked = false;
            Control<ComboBox>(dialog, "delimitersComboBox").SelectedIndex = 1;
            Control<Button>(dialog, "okButton").PerformClick();
        }
        store.SetExportList(layout);
        string file = Path.Combine(Path.GetTempPath(), "dialog_test.txt");
        Assert.True(store.SaveTextFile(12, DataFileAccess.ScopeEdaq, "eDAQ, Sweeps 1, File format 01.00", file, out _));

        // Trailing commas and spaces are trimmed, so trailing delimiters on a row don't affect the
        // comparisons.
        string[] lines = File.ReadAllLines(file).Select(l => l.TrimEnd(',', ' ')).ToArray();
        Assert.Contains(lines, l => l.StartsWith("Scan,2,Total samples,2"));
        Assert.DoesNotContain(lines, l => l.StartsWith("Scan,1"));
        Assert.Contains("Channel 1", lines);
        // The two rows after the "Channel 1" heading are scan 2 channel 0's samples, 10 and 10.5,
        // printed with four decimals.
        Assert.Equal(new[] { "10.0000", "10.5000" }, lines.SkipWhile(l => l != "Channel 1").Skip(1).Take(2));
    }
}
