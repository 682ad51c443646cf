/*
 * Runs main window jobs by invoking its private handlers by name, on files that the shared back
 * end records. The jobs checked are clipboard copies, peak tables, display settings, background
 * subtraction, overlay and autosave recovery. Each test opens a window on a prepared file and sets
 * an Answer callback that picks modal dialogs by type or title. It then runs handlers, uses
 * WaitFor where the charts update later, and resets shared settings in a finally block. Numbers
 * are compared as invariant-culture text, and each test ends with the shared layer on an empty
 * file.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using InterfaceFactoryNS;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.Interfaces;
using InterfaceFactoryNS.QuickSetSettings;
using InterfaceFactoryNS.QuickSetSettings.NeedWork;
using InterfaceFactoryNS.Settings;
using ManagementLayerNS.Channel_Management;
using ManagementLayerNS.UserInterface.Dialogs;
using ManagementLayerNS.UserInterface.HelpMenu;
using ManagementLayerNS.UserInterface.Windows;
using Xunit;

[Collection("Back end")]
public class MainWindowJobTests : IDisposable
{
    /// <summary>
    /// The fixture shared by the "Back end" collection.
    /// </summary>
    private readonly BackEndFixture mBackEnd;

    public MainWindowJobTests(BackEndFixture backEnd)
    {
        mBackEnd = backEnd;
        // With the invariant culture, numbers are written with '.', as in the "0.08" and "0.199"
        // compared below.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
    }

    /// <summary>
    /// xUnit disposes each test's instance after the test, so every test leaves the shared layer on
    /// an empty file.
    /// </summary>
    public void Dispose() => mBackEnd.Layer.NewFile(false);

    /// <summary>The main window opened on a file holding one sweep recorded by the back end.</summary>
    private MainWindow Open(int samples, short speedIndex = 12)
    {
        // Emptied first, so the saved file holds only the one sweep.
        mBackEnd.Layer.NewFile(false);
        mBackEnd.RecordOneSweep(samples, speedIndex);
        return new MainWindow(mBackEnd, mBackEnd.SaveAndStartNewFile("main window jobs.edswp"));
    }

    private static string ClipboardText(MainWindow window)
    {
        string text = null;
        // The clipboard is read on the UI thread, because WinForms clipboard access needs an STA
        // thread.
        window.OnUi(() => text = Clipboard.GetText());
        return text;
    }

    /// <summary>
    /// Takes the first match among all descendants and throws if there is none.
    /// </summary>
    private static T Find<T>(Form dialog, string name) where T : Control => (T)dialog.Controls.Find(name, true)[0];

    [Fact]
    public void CopyPutsTheCurrentScanOnTheClipboardAsTheDialogAsksAndCopyImageTheCharts()
    {
        var window = Open(200);
        window.Answer = dialog =>
        {
            // Only the copy dialog is answered.
            if (!(dialog is CopyTextDialog)) return false;
            Find<CheckBox>(dialog, "headerCheckBox").Checked = true;
            Find<CheckBox>(dialog, "CopyTimeCheckBox").Checked = true;
            Find<CheckBox>(dialog, "CopyPagenumbersCheckBox").Checked = true;
            Find<RadioButton>(dialog, "secondsRadioButton").Checked = true;
            // Index 0 gives the tab delimiter that the lines below are split and compared with.
            Find<ComboBox>(dialog, "delimitersComboBox").SelectedIndex = 0;
            ((Button)dialog.AcceptButton).PerformClick();
            return true;
        };
        window.Run("CopyToolStripMenuItem_Click", null, EventArgs.Empty);
        // RemoveEmptyEntries drops the blank line after the last row.
        string[] lines = ClipboardText(window).Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

        // Input 1 is the stand-in's sine, input 2 its peaks' 0.08 V baseline; times count from 0 in 1 ms steps.
        Assert.Equal(201, lines.Length);
        // The header plus 200 sample rows make 201 lines: scan page, time, then the four channels.
        Assert.Equal("Scan Page\tTime(s)\tChannel 1\tChannel 2\tChannel 3\tChannel 4", lines[0]);
        Assert.Equal("1\t0.000\t0\t0.08\t0\t0.08", lines[1]);
        // The last row's time is 199 × 1 ms = 0.199 s.
        Assert.StartsWith("1\t0.199\t", lines[200]);

        window.Run("CopyImageStripMenuItem_Click", null, EventArgs.Empty);
        // The chart replaced the text, and a paste (which reads the clipboard's formats) finds it in a fit state.
        window.OnUi(() => Assert.False(Clipboard.ContainsText()));
        window.Close();
    }

    [Fact]
    public void CopyPeaksAndCopyAllPeaksTableThePeaksOfTheCurrentScan()
    {
        // 2 s at 4000 samples/s: inputs 2 and 4 have a Gaussian peak (sigma 30 ms, 0.8 V over a flat baseline) in the
        // middle of each 1 s and 0.5 s period, at 0.5 s and 1.5 s, and every 0.5 s from 0.25 s.
        var window = Open(8000, 14);
        // The two copies are compared as text, so for a file with one scan they must give the same
        // table.
        window.Run("CopyPeaksToolStripMenuItem_Click", null, EventArgs.Empty);
        string peaks = ClipboardText(window);
        window.Run("CopyAllPeaksToolStripMenuItem_Click", null, EventArgs.Empty);
        Assert.Equal(peaks, ClipboardText(window));
        window.Close();
        // Split on '\n' only, so any '\r' stays in the last column; row 0 is the header.
        var rows = peaks.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.Split('\t')).ToArray();
        Assert.Equal("Channel\tRun\tPeak Name\ttR(min)\tA (V.s)\tH (V)\tAmount", string.Join("\t", rows[0]));
        // Column 1 is the padded run number and column 2 starts with the peak name prefix, joined
        // here with one space into "  1 run_1_peak_".
        Assert.All(rows.Skip(1), r => Assert.Equal("  1 run_1_peak_", r[1] + " " + r[2].Substring(0, 11)));
        // Keeps only inputs 2 and 4, the ones with peaks, in table order.
        var found = rows.Skip(1).Where(r => r[0] == "2" || r[0] == "4").ToArray();
        // Expected times in table order: input 2's two peaks first, then input 4's four.
        double[] seconds = { 0.5, 1.5, 0.25, 0.75, 1.25, 1.75 };
        Assert.Equal(new[] { "2", "2", "4", "4", "4", "4" }, found.Select(r => r[0]));
        for (int i = 0; i < seconds.Length; i++)
        {
            // tR is in minutes: the seconds divided by 60, ± 0.005 min (0.3 s). For example, 0.5 s
            // is 0.00833 min.
            Assert.InRange(double.Parse(found[i][3], CultureInfo.InvariantCulture), seconds[i] / 60 - 0.005, seconds[i] / 60 + 0.005);
            Assert.Equal("0.060", found[i][4]);   // 0.8 V x 30 ms x sqrt(2 pi)
            // The height is the peak's 0.8 V over the baseline.
            Assert.Equal("0.800", found[i][5]);
        }

        // Two possible starts on one rise (a noisy rise gives them) make one peak, not two overlapping ones.
        double[] smooth = Enumerable.Range(0, 500).Select(i => Math.Exp(-Math.Pow((i - 150) / 20.0, 2)) + Math.Exp(-Math.Pow((i - 330) / 20.0, 2))).ToArray();
        // First difference, with deriv1[i] = smooth[i+1] - smooth[i], so there are 499 values for
        // two Gaussians centred at 150 and 330.
        double[] deriv1 = smooth.Zip(smooth.Skip(1), (a, b) => b - a).ToArray();
        // Two starts 10 samples apart, both on the rise of the first peak.
        var starts = new System.Collections.Generic.List<int> { 100, 110 };
        // The private static method is called by reflection, with the trailing arguments passed as
        // they stand.
        var onePeak = (System.Collections.IList)typeof(ScopeAppNS.ScopeApp).GetMethod("ProcessPossibleStarts", BindingFlags.NonPublic | BindingFlags.Static)
            .Invoke(null, new object[] { starts, deriv1, smooth, 1, 1, 1, true });
        // A single entry back means the two starts were merged into one peak.
        Assert.Single(onePeak);
    }

    [Fact]
    public void AGraticuleHiddenAndThreeChannelsSetInDisplaySettingsHoldOnTheChartsTheDialogAndTheNextScan()
    {
        // Before the first scan: started with no file, the Welcome Center closed.
        var window = new MainWindow(mBackEnd, "", dialog =>
        {
            // Only the Welcome Center is answered, by closing it.
            if (!(dialog is WelcomeCenter)) return false;
            dialog.Close();
            return true;
        });
        // These are the display settings the dialog writes; the finally block puts the graticule
        // back.
        var settings = ObjectFactoryBank.CreateInstance(GUID_ID.Guid_DisplaySettings) as QuickSet_DisplaySettings;
        Func<bool[]> grids = () =>
        {
            bool[] on = null;
            // Collects the X axis major grid flag of every chart under the chart panel, read on
            // the UI thread.
            window.OnUi(() => on = Descendants((Control)window.Member("ChartTableLayoutPanel")).OfType<Chart>().Select(c => c.ChartAreas[0].AxisX.MajorGrid.Enabled).ToArray());
            return on;
        };
        // Every grid is shown before the dialog runs.
        Assert.All(grids(), Assert.True);
        window.Answer = dialog =>
        {
            if (!(dialog is DisplaySettings_Sweeps)) return false;
            Find<RadioButton>(dialog, "Graticule_RadioButton_Hide").PerformClick();
            Find<NumericUpDown>(dialog, "channelsPicker").Value = 3;
            Find<Button>(dialog, "OKButton").PerformClick();
            return true;
        };
        try
        {
            window.Run("DisplaySettingToolStripMenuItem_Click", null, EventArgs.Empty);
            // The setting is already stored when the handler returns, even though the charts
            // redraw later.
            Assert.False((bool)settings.GetParameters(QuickSetDisplaySettingsKey.Graticule_Show));
            // The charts redraw when the window's message about it comes round.
            window.WaitFor(() => !grids().Any(on => on));
            // Checked as not empty because Assert.All passes on an empty array.
            Assert.NotEmpty(grids());
            Assert.All(grids(), Assert.False);

            // The dialog opened again still shows 3, and the next scan records 3. A click on the
            // Colour header opens nothing, and a name typed there is put back when the title bar closes it.
            decimal shown = 0;
            Exception headerClick = null;
            var channels = new ChannelCoordinator(window.Collection, RecordIndex.DefaultSettingsRecord);
            // Channel 1's name is kept, to check that the rename below is not saved.
            string name = channels.GlobalChannelSettings(new VirtualChannelIndex(0)).ChannelNames;
            window.Answer = dialog =>
            {
                if (!(dialog is DisplaySettings_Sweeps)) return false;
                shown = Find<NumericUpDown>(dialog, "channelsPicker").Value;
                var grid = Find<DataGridView>(dialog, "channelDataGridView");
                // Clicks row -1, which is the header, of column 4. Record.Exception catches
                // whatever the handler throws, which reflection wraps in a
                // TargetInvocationException.
                headerClick = Record.Exception(() => dialog.GetType().GetMethod("channelDataGridView_CellClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { grid, new DataGridViewCellEventArgs(4, -1) }));
                // Column 2 of row 0 holds channel 1's name.
                grid[2, 0].Value = "Renamed";
                // Closed directly rather than with OK, as the title bar would close it.
                dialog.Close();
                return true;
            };
            window.Run("DisplaySettingToolStripMenuItem_Click", null, EventArgs.Empty);
            Assert.Equal(3, shown);
            Assert.Null(headerClick);
            // The typed name was not kept.
            Assert.Equal(name, channels.GlobalChannelSettings(new VirtualChannelIndex(0)).ChannelNames);
            var file = window.Collection.StoragetLayer;
            mBackEnd.SetSweep(12, 200);   // 0.2 s at 1000/s: the scan is over before the window closes
            window.Run("StartStripButton_Click", null, EventArgs.Empty);
            // Polls up to 100 × 100 ms = 10 s, until a record exists and the state is ReadyE.
            for (int i = 0; i < 100 && (file.TotalNumberOfRecords() < 1 || window.Collection.RunningSettings.HardwareStateE != HardwareStateE.ReadyE); i++) System.Threading.Thread.Sleep(100);
            Assert.Equal(3, file.TotalNumberOfChannelForRecord(new RecordIndex(0)));
            // Each of the 3 holds the scan's samples, channel 1 too (its On box stays ticked).
            IRecord record = file.GetRecord(new RecordIndex(0));
            // For each of the 3 channels, looks up its hardware channel number through its channel
            // info and counts its samples; a missing data object counts as 0.
            Func<long[]> samples = () => Enumerable.Range(0, 3).Select(v => record.GetHardWareChannelData(record.GetChannelInfo(new VirtualChannelIndex(v), ObjectCreationE.Open_ExistingE).HardWareChannelNumber, ObjectCreationE.Open_ExistingE)?.GetFloatEnumerator(null, 0, RecordVChannelIndex.Default).TotalNumberOfSamples() ?? 0).ToArray();
            // The data can still be arriving, so it waits until all three counts are non-zero and
            // equal.
            window.WaitFor(() => samples().Min() > 0 && samples().Distinct().Count() == 1);
            Assert.True(samples()[0] > 0);
            Assert.Equal(new[] { samples()[0], samples()[0] }, samples().Skip(1));
        }
        finally
        {
            settings.SetParameters(QuickSetDisplaySettingsKey.Graticule_Show, true, QuickFlags.KOptimization_NoUI_Update);
            // Puts the default four channels back for later tests.
            new ChannelCoordinator(window.Collection, RecordIndex.DefaultSettingsRecord).SetChannelCountTo(4);
            window.Close();
        }
    }

    [Fact]
    public void ScanBackTheBackgroundOverlayHideAndShowAllRedrawTheChartsAtOnce()
    {
        mBackEnd.Layer.NewFile(false);
        // Scans 1 to 3 hold 100, 200 and 300 samples, so the point count tells which scan is
        // drawn.
        foreach (int samples in new[] { 100, 200, 300 })
            mBackEnd.RecordOneSweep(samples);
        var window = new MainWindow(mBackEnd, mBackEnd.SaveAndStartNewFile("main window jobs.edswp"));
        // Scope settings, reset in the finally block.
        var scope = (IScopeQuickSetSettings)ObjectFactoryBank.CreateInstance(GUID_ID.Guid_ScopeSettings);
        // Only series with points count, so empty series are ignored.
        Func<Series[]> traces = () => window.Row(0).GetChart().Series.Cast<Series>().Where(t => t.Points.Count > 0).ToArray();
        // Single throws while more than one trace has points, so drawn is used only when the
        // overlay is off.
        Func<double[]> drawn = () => traces().Single().Points.Select(p => p.YValues[0]).ToArray();
        double[] scan2 = null;
        try
        {
            // Back in the status strip, from scan 3: scan 2's 200 samples.
            window.Run("backScanLabel_Click", null, EventArgs.Empty);
            window.WaitFor(() => drawn().Length == 200);
            window.OnUi(() => scan2 = drawn());
            Assert.Equal(200, scan2.Length);

            // Set Background on scan 2 and Subtract Background: scan 2 less itself is flat; Clear Background draws it raw.
            window.Run("setBackgroundToolStripMenuItem_Click", null, EventArgs.Empty);
            // The item's Tag holds a bool, and the item is clicked only while it is false, so
            // subtraction ends up on.
            if (!(bool)((ToolStripItem)window.Member("dontSubtractBackgroundToolStripMenuItem")).Tag)
                window.Run("dontSubtractBackgroundToolStripMenuItem_Click", null, EventArgs.Empty);
            // Scan 2 less itself must give exactly 0 at every point.
            window.WaitFor(() => drawn().All(v => v == 0));
            window.OnUi(() => Assert.All(drawn(), v => Assert.Equal(0, v)));
            // The menu text names the scan set as the background.
            window.OnUi(() => Assert.Equal("Set &Background(Currently Scan 2)", ((ToolStripItem)window.Member("setBackgroundToolStripMenuItem")).Text));
            window.Run("clearBackgroundToolStripMenuItem_Click", null, EventArgs.Empty);
            window.WaitFor(() => drawn().SequenceEqual(scan2));
            window.OnUi(() => Assert.Equal(scan2, drawn()));

            // Enable Overlay draws the three scans and offers Hide Overlay and the average; Hide Scan, picked on scan 1's row while
            // scan 2 is current, takes scan 1 off, Show All puts it back.
            var overlayItem = (ToolStripItem)window.Member("hideOverlayToolStripMenuItem");
            // Switches overlay on; the same item then offers Hide Overlay.
            window.Run("changeOverLayModes", null, EventArgs.Empty);
            window.WaitFor(() => traces().Length == 3 && overlayItem.Text == "&Hide Overlay");
            window.OnUi(() =>
            {
                // Point counts sorted, so the order of the series does not matter.
                Assert.Equal(new[] { 100, 200, 300 }, traces().Select(t => t.Points.Count).OrderBy(n => n));
                Assert.Equal("&Hide Overlay", overlayItem.Text);
                Assert.True(((ToolStripItem)window.Member("averageMenuItem")).Enabled);
            });
            var scans = (DataGridView)window.Member("sweepsDataGridView");
            var scan1 = System.Drawing.Rectangle.Empty;
            window.OnUi(() =>
            {
                // Under Mono the menu runs a loop of its own: a timer finds the menu's window and picks Hide Scan.
                var pick = new Timer { Interval = 100, Enabled = true };
                pick.Tick += (s, e) =>
                {
                    // Reads the private static table of windows in the Windows Forms assembly's
                    // Hwnd type, to find the pop-up menu window.
                    var windows = (System.Collections.Hashtable)typeof(Form).Assembly.GetType("System.Windows.Forms.Hwnd").GetField("windows", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                    var popup = windows.Keys.Cast<IntPtr>().Select(Control.FromHandle).FirstOrDefault(c => c?.GetType().Name == "PopUpWindow");
                    if (popup == null) return;
                    pick.Dispose();
                    var menu = (ContextMenu)popup.GetType().GetField("menu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(popup);
                    // The menu is hidden before Hide Scan is clicked.
                    menu.GetType().GetMethod("Hide", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(menu, null);
                    menu.MenuItems.Cast<MenuItem>().Single(i => i.Text == "Hide Scan").PerformClick();
                };
                // Column 1 of row 0 is on scan 1's row.
                scan1 = scans.GetCellDisplayRectangle(1, 0, false);
            });
            // A right-click 5 px inside that cell opens the row's context menu.
            window.Run("sweepsDataGridView_MouseClick", scans, new MouseEventArgs(MouseButtons.Right, 1, scan1.X + 5, scan1.Y + 5, 0));
            window.WaitFor(() => traces().Length == 2);
            window.OnUi(() => Assert.Equal(new[] { 200, 300 }, traces().Select(t => t.Points.Count).OrderBy(n => n)));
            // Show All puts every hidden scan back.
            window.Run("MouseEventHandler_UnHideAllSweeps", null, EventArgs.Empty);
            window.WaitFor(() => traces().Length == 3);
            window.OnUi(() => Assert.Equal(3, traces().Length));
        }
        finally
        {
            // Turns off overlay and subtraction and unsets the background page, so later tests
            // draw single scans.
            scope.SetParameters(ScopeSettings_QuickSetKey.OverLayMode, OverLayMode.OverLayOff, QuickFlags.kQuickNotSetOptionFlag);
            scope.SetParameters(ScopeSettings_QuickSetKey.SubtractionPageEnabled, false, QuickFlags.kQuickNotSetOptionFlag);
            scope.SetParameters(ScopeSettings_QuickSetKey.SubtractionPageValue, RecordIndex.UnSetRecord, QuickFlags.kQuickNotSetOptionFlag);
            window.Close();
        }
    }

    [Fact]
    public void ASweepSampledIsAutosavedAndTheNextStartOffersToRecoverIt()
    {
        // The file the recovery saves to; it is deleted first, so the Exists check below tests
        // this run.
        string recovered = Path.Combine(Path.GetTempPath(), "recovered sweep.edswp");
        File.Delete(recovered);
        // The setting names passed at the end are the ones this job changes.
        WindowJobTests.KeepingSettings(() =>
        {
            WindowJobTests.AppSettings["ShowWelcomeCenterOnStartUp"] = false;
            mBackEnd.Layer.NewFile(false);
            // Samples one sweep in the window and returns its autosave buffer once written.
            Func<MainWindow, FileInfo> sample = window =>
            {
                // The autosave buffer path comes from the app settings, and the buffer must be
                // empty before each sampling.
                var buffer = new FileInfo((string)WindowJobTests.AppSettings["AutoSaveLocation"]);
                Assert.Equal(0, buffer.Length);
                Trigger_Settings.Helper_TriggerMode = Trigger_Settings.TriggerMode_RangeType.UserEvent;
                Trigger_Settings.Helper_SamplingMode = Trigger_Settings.SamplingMode.Single;
                mBackEnd.SetSweep(12, 300);
                window.Run("StartStripButton_Click", null, EventArgs.Empty);
                // FileInfo caches Length, so Refresh runs on each pass. It waits up to 100 × 100
                // ms = 10 s for the buffer to fill.
                for (int i = 0; i < 100 && buffer.Length == 0; i++, buffer.Refresh()) System.Threading.Thread.Sleep(100);
                Assert.True(buffer.Length > 0);
                return buffer;
            };
            // The first window is left open while the next one starts, so the filled buffer is
            // found just as it would be after a crash.
            var first = new MainWindow(mBackEnd);
            var buffer = sample(first);

            // As after a crash, the next start finds the buffer: recover it, saved as the picked file.
            var questions = new System.Collections.Generic.List<string>();
            var second = new MainWindow(mBackEnd, "", dialog =>
            {
                // Yes to recovery; the save dialog is then filled in by the next branch.
                if (dialog.Text.EndsWith("Data Recovery")) dialog.DialogResult = DialogResult.Yes;
                else if (dialog.Text == "Save Recovered Data File")
                {
                    // The one combo box with empty text is taken as the file name box.
                    Descendants(dialog).OfType<ComboBox>().Single(c => c.Text == "").Text = recovered;
                    Descendants(dialog).OfType<Button>().Single(c => c.Text == "Save").PerformClick();
                }
                else return false;
                // The title of each answered dialog is recorded, so the order of the questions can
                // be checked.
                questions.Add(dialog.Text);
                return true;
            });
            Assert.Equal(new[] { "ScopeApp Data Recovery", "Save Recovered Data File" }, questions);
            Assert.Equal(1, second.Collection.StoragetLayer.TotalNumberOfRecords());
            Assert.Equal(recovered, second.Collection.StoragetLayer.CurrentFileName());
            Assert.True(File.Exists(recovered));
            buffer.Refresh();
            // Once recovered, the buffer file is gone.
            Assert.False(buffer.Exists);
            // New with the scan unsaved: Yes to save it, then Cancel in Save As, keeps the scan.
            first.Answer = dialog =>
            {
                // Yes to saving the unsaved scan.
                if (dialog.GetType().Name.Contains("MessageBox")) dialog.DialogResult = DialogResult.Yes;
                else if (dialog.Text == "Save As") Descendants(dialog).OfType<Button>().Single(c => c.Text == "Cancel").PerformClick();
                else return false;
                return true;
            };
            first.Run("newToolStripButton_Click", null, EventArgs.Empty);
            // Cancelling Save As leaves the scan in the file.
            Assert.Equal(1, first.Collection.StoragetLayer.TotalNumberOfRecords());
            first.Close();
            // A fresh, empty buffer waits for the next sampling.
            buffer = sample(second);
            second.Close();

            // Recovery cancelled in the file dialog: the buffer is deleted and the next scan is autosaved.
            var third = new MainWindow(mBackEnd, "", dialog =>
            {
                // Yes to recovery, then Cancel in the file dialog.
                if (dialog.Text.EndsWith("Data Recovery")) dialog.DialogResult = DialogResult.Yes;
                else if (dialog.Text == "Save Recovered Data File") Descendants(dialog).OfType<Button>().Single(c => c.Text == "Cancel").PerformClick();
                else return false;
                return true;
            });
            buffer.Refresh();
            // The cancelled recovery still deleted the buffer.
            Assert.False(buffer.Exists);
            // The next sampling writes a fresh buffer.
            sample(third);
            third.Close();
        }, "AutoSaveLocation", "ShowWelcomeCenterOnStartUp");
    }

    /// <summary>
    /// Depth-first: each child comes before its own descendants, all the way down.
    /// </summary>
    internal static System.Collections.Generic.IEnumerable<Control> Descendants(Control c) => c.Controls.Cast<Control>().SelectMany(k => new[] { k }.Concat(Descendants(k)));
}
