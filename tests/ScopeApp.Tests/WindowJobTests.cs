/*
 * Drives windows opened from the main window and checks what they show or save: the DataPad, the
 * XY window, the Welcome Center and other Help items, update options, the macro editor, the Debug
 * windows and a chart's scale menu. Every test starts from SweepWindow, which records a 500-sample
 * sweep through the shared back end and saves it. It then opens the file in a new MainWindow and
 * selects a span on inputs 1 and 2. Modal dialogs are answered through MainWindow.Answer, which
 * each test replaces before the step that shows the dialog. Private fields and Mono internals are
 * reached by reflection. KeepingSettings puts back user settings that tests change.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Net;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DataPadWinForms;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.Interfaces;
using ManagementLayerNS.UserInterface.ChannelPannel;
using ManagementLayerNS.UserInterface.Windows;
using ManagementLayerNS.UserInterface.HelpMenu;
using ManagementLayerNS.UserInterface.HardWareDialogs;
using ManagementLayerNS.MacroSupport;
using DataStore;
using InterfaceFactoryNS.QuickSetSettings.Forms;
using ScopeAppNS;
using Xunit;

/// <summary>Windows started from the main window's toolbar and its Help, Macros and Debug menus.</summary>
[Collection("Back end")]
public class WindowJobTests : IDisposable
{
    private readonly BackEndFixture mBackEnd;

    public WindowJobTests(BackEndFixture backEnd)
    {
        mBackEnd = backEnd;
    }

    public void Dispose() => mBackEnd.Layer.NewFile(false);

    private const string SweepFileName = "window jobs.edswp";
    /// <summary>
    /// The same temp path that SaveAndStartNewFile builds from SweepFileName, so a test can copy
    /// the saved sweep file.
    /// </summary>
    private static readonly string SweepFile = Path.Combine(Path.GetTempPath(), SweepFileName);

    /// <summary>The main window's user settings (saved in the user's config).</summary>
    internal static ApplicationSettingsBase AppSettings => (ApplicationSettingsBase)typeof(ScopeApp).Assembly.GetType("ScopeAppNS.Properties.Settings").GetProperty("Default").GetValue(null);

    /// <summary>Runs the body and puts the named user settings back as they were.</summary>
    internal static void KeepingSettings(Action body, params string[] names)
    {
        // Values are read before the body runs. The finally writes them back and saves them to the
        // user config even when an assertion in the body throws.
        var kept = names.ToDictionary(n => n, n => AppSettings[n]);
        try { body(); }
        finally
        {
            foreach (var setting in kept) AppSettings[setting.Key] = setting.Value;
            AppSettings.Save();
        }
    }

    /// <summary>The text of a message box (Mono's message box form draws it).</summary>
    internal static string MessageText(Form box) => Field<string>(box, "msgbox_text");

    /// <summary>
    /// GetField with these flags finds only private fields declared on the runtime type, not on its
    /// base classes; a missing name makes GetValue throw a NullReferenceException.
    /// </summary>
    internal static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

    /// <summary>Opens the Setup menu with Shift held (in the key state Mono's X11 keyboard keeps), as the user shows or hides the Debug and Macros menus.</summary>
    private static void OpenSetupHoldingShift(MainWindow window) => window.OnUi(() =>
    {
        // XplatUI's static driver holds the platform driver, whose static Keyboard keeps the
        // key_state_table that Mono reads when checking modifier keys.
        var driver = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUI").GetField("driver", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        var keyboard = driver.GetType().GetField("Keyboard", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        byte[] keys = Field<byte[]>(keyboard, "key_state_table");
        // The Shift entry is set only around ShowDropDown and cleared in finally, so later key
        // checks never see Shift held after an exception.
        keys[(int)Keys.ShiftKey] = 0x80;
        try { ((ToolStripMenuItem)window.Member("setUpToolStripMenuItem")).ShowDropDown(); }
        finally { keys[(int)Keys.ShiftKey] = 0; }
    });

    /// <summary>
    /// The main window with a file of one recorded 500-sample sweep open and 0.1 s to 0.2 s selected on inputs 1 and 2;
    /// <paramref name="selected"/> holds the samples of each input in the selection.
    /// </summary>
    private MainWindow SweepWindow(out float[][] selected)
    {
        mBackEnd.Layer.NewFile(false);
        mBackEnd.RecordOneSweep(500);
        var record = mBackEnd.Layer.GetRecord(new RecordIndex(0));
        selected = new[] { 0, 1 }.Select(hw =>
        {
            var data = record.GetHardWareChannelData(new HardwareClientChannelIndex(hw), ObjectCreationE.Open_ExistingE).GetFloatEnumerator(null, 0, RecordVChannelIndex.Default);
            // At 1000 samples/s, samples 100 to 200 (101 values) span 0.1 s to 0.2 s with both
            // ends included, matching the selection below.
            return Enumerable.Range(0, (int)data.TotalNumberOfSamples()).Select(i => data.GetSampleAndMove()).ToArray().Skip(100).Take(101).ToArray();
        }).ToArray();
        var window = new MainWindow(mBackEnd, mBackEnd.SaveAndStartNewFile(SweepFileName));
        System.Threading.Thread.Sleep(500);   // the start-up messages are handled before the selection is made
        // The selection starts on virtual channel 0 of record 0. AddSelection adds virtual channel
        // 1 over the same time span.
        var selection = new SelectionV2C(new RecordVChannelIndex(new RecordIndex(0), new VirtualChannelIndex(0)), 0.1, 0.2);
        selection.AddSelection(new VirtualChannelIndex(1));
        // The chart panel is a control, so the selection is set on the UI thread.
        window.OnUi(() => ((ChartTableLayoutPanel)window.Member("ChartTableLayoutPanel")).SetSelections(selection));
        return window;
    }

    [Fact]
    public void TheSelectionAddedToTheDataPadIsARowOfItsMeanColumnSetupRecalculatesItAndSelectChannelAddsTheWholeScanFromTheDebugMenu()
    {
        var window = SweepWindow(out float[][] selected);
        // Adds the current selection to the DataPad before the pad is opened.
        window.Run("add2DataPad_Click", null, EventArgs.Empty);
        var rows = new List<string[]>();
        int waits = 0;
        // Runs on each timer tick while the pad is open. The options dialog picks row 1 of the
        // class grid and row 2 of the function grid, then OK. The pad's only row is read twice:
        // first as shown, then after Column Setup.
        window.Answer = f =>
        {
            if (f is DataPadOptions options)
            {
                Field<DataGridView>(options, "DataGridViewClass").CurrentCell = Field<DataGridView>(options, "DataGridViewClass")[0, 1];
                Field<DataGridView>(options, "DataGridViewFunction").CurrentCell = Field<DataGridView>(options, "DataGridViewFunction")[0, 2];
                Field<Button>(options, "OKButton").PerformClick();
            }
            else if (f is DataPadMainWindow pad && rows.Count < 2 && !Application.OpenForms.OfType<DataPadOptions>().Any())
            {
                var grid = pad.Controls.OfType<DataGridView>().Single();
                // Up to 50 ticks, about 5 s at the 100 ms tick, are allowed for the grid to fill.
                if (grid.RowCount == 0 && ++waits < 50) return true;   // not filled yet
                rows.Add(grid.Rows.Cast<DataGridViewRow>().Single().Cells.Cast<DataGridViewCell>().Take(2).Select(c => (string)c.Value).ToArray());
                if (rows.Count == 2)
                    pad.Close();
                else
                {
                    grid.CurrentCell = grid[1, 0];
                    // Clicked through BeginInvoke so this tick handler returns before the options
                    // dialog it opens runs modally.
                    pad.BeginInvoke(new Action(pad.Controls.OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>().Single(i => i.Text == "Column Setup").PerformClick));
                }
            }
            return true;
        };
        window.Run("toolStripDataPad_Click", null, EventArgs.Empty);

        // Chart right-click > Select Channel selects the whole 0.5 s scan; Debug > Add to DataPad adds it, and Debug > DataPad shows both rows.
        var row = window.Row(0);
        window.OnUi(() =>
        {
            // The menu's Tag carries a right-click event at (100, 10), handed to SelectChannel
            // with the menu item as sender.
            var menu = new ContextMenu { Tag = new MouseEventArgs(MouseButtons.Right, 1, 100, 10, 0) };
            menu.MenuItems.Add("Select Channel");
            typeof(GraphPannelView).GetMethod("SelectChannel", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Field<GraphPannelView>(row, "chartView1"), new object[] { menu.MenuItems[0], EventArgs.Empty });
        });
        double[] span = null;
        // Polls until the selection ends at 0.5 s, the full 500-sample sweep at 1000 samples/s.
        window.WaitFor(() =>
        {
            var s = ((ChartTableLayoutPanel)window.Member("ChartTableLayoutPanel")).GetSelections();
            span = new[] { s.SelectionStart.Seconds, s.SelectionEnd.Seconds };
            return Math.Round(span[1], 6) == 0.5;
        });
        Assert.Equal(new[] { 0, 0.5 }, span.Select(t => Math.Round(t, 6)));
        // Opening Setup with Shift held makes the Debug items available before they are clicked.
        OpenSetupHoldingShift(window);
        window.Click("addToDataPadToolStripMenuItem");
        int shown = -1;
        // waits is not reset, so this answer gets the ticks left from the first pad's 50, up to a
        // total of 100.
        window.Answer = f =>
        {
            if (!(f is DataPadMainWindow pad)) return false;
            var grid = pad.Controls.OfType<DataGridView>().Single();
            if (grid.RowCount < 2 && ++waits < 100) return true;
            shown = grid.RowCount;
            pad.Close();
            return true;
        };
        window.Click("dataPadToolStripMenuItem");
        window.Close();
        Assert.Equal(2, shown);
        // The first read shows the mean and an empty second column. After Column Setup the second
        // column shows the maximum. Both rows come from input 1's selected samples.
        Assert.Equal(selected[0].Average(), double.Parse(rows[0][0], CultureInfo.InvariantCulture), 3);
        Assert.Equal("", rows[0][1]);
        Assert.Equal(selected[0].Average(), double.Parse(rows[1][0], CultureInfo.InvariantCulture), 3);
        Assert.Equal(selected[0].Max(), double.Parse(rows[1][1], CultureInfo.InvariantCulture), 3);
    }

    [Fact]
    public void TheXYWindowPlotsInput2AgainstInput1OverTheSelectionAndTheRightAxisChannelPicked()
    {
        var window = SweepWindow(out float[][] selected);
        window.Run("XY_ToolStripButton_Click", null, EventArgs.Empty);
        var xy = (XY_WIndows)window.Member("_mXyWIndows");
        // Reads each point of the named series as [x, y].
        Func<string, double[][]> points = name => Field<Chart>(xy, "chart1").Series[name].Points.Select(p => new[] { p.XValue, p.YValues[0] }).ToArray();
        double[][] left = null, right = null;
        window.OnUi(() =>
        {
            left = points(XY_WIndows.SeriesLeft);
            // Picks channel 1 for the right axis. The test expects SeriesRight to carry input 1's
            // values as y.
            Field<ToolStrip>(xy, "verticalToolStripRight").Items.Cast<ToolStripItem>().Single(i => i.Text == "1").PerformClick();
            right = points(XY_WIndows.SeriesRight);
        });
        window.Close();
        // The left series pairs input 1 as x with input 2 as y for every selected sample, to
        // within 1e-3.
        Assert.Equal(selected[0].Zip(selected[1], (x, y) => new double[] { x, y }), left, (a, b) => Math.Abs(a[0] - b[0]) < 1e-3 && Math.Abs(a[1] - b[1]) < 1e-3);
        // The right series' y values equal the left series' x values, both being input 1.
        Assert.Equal(left.Select(p => p[0]), right.Select(p => p[1]));
    }

    [Fact]
    public void TheWelcomeCenterOpensTheFilePickedInItsFolderAndSavesItsChoicesAndTheOtherHelpItemsAnswer()
    {
        var window = SweepWindow(out _);
        string home = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "welcome center")).FullName;
        string picked = Path.Combine(home, "picked.edswp");
        // Overwrites any copy left by an earlier run.
        File.Copy(SweepFile, picked, true);
        KeepingSettings(() =>
        {
            // Points the Welcome Center's list at the folder holding picked.edswp. The answer
            // opens the list's first item.
            AppSettings["WelcomeCenterProjectHome"] = home;
            window.Answer = f =>
            {
                if (!(f is WelcomeCenter)) return false;
                // Unticks the dialog's one check box. The saved ShowWelcomeCenterOnStartUp is
                // expected to be false afterwards.
                f.Controls.OfType<CheckBox>().Single().Checked = false;
                var list = f.Controls.OfType<ListView>().Single();
                list.Items[0].Selected = true;
                // OnItemActivate is protected, so reflection raises it the way a double-click on
                // the selected item would.
                typeof(ListView).GetMethod("OnItemActivate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });
                return true;
            };
            window.Run("MenuItem_Help_Welcome_Click", null, EventArgs.Empty);
            // Reload reads the saved user config, so the checks see what the Welcome Center saved,
            // not only values held in memory.
            AppSettings.Reload();
            Assert.False((bool)AppSettings["ShowWelcomeCenterOnStartUp"]);
            Assert.Equal(home, AppSettings["WelcomeCenterProjectHome"]);
        }, "ShowWelcomeCenterOnStartUp", "WelcomeCenterProjectHome");
        Assert.Equal(picked, window.Collection.StoragetLayer.CurrentFileName());
        Assert.Equal(1, window.Collection.StoragetLayer.TotalNumberOfRecords());
        // New file starts a new file through the program's New, whose settings question gets No.
        window.Answer = f =>
        {
            if (!(f is WelcomeCenter)) return false;
            f.Controls.OfType<Button>().Single(b => b.Text == "New file").PerformClick();
            return true;
        };
        window.Run("MenuItem_Help_Welcome_Click", null, EventArgs.Empty);
        Assert.Equal(0, window.Collection.StoragetLayer.TotalNumberOfRecords());
        window.OnUi(() => Assert.Equal(ScopeApp.AppAndVersionString(), window.App.Text.TrimEnd()));

        // The manual, folders and reporting tool are Windows programs that are not installed here.
        var shown = new List<string>();
        window.Answer = f =>
        {
            // Logs each modal form, About by its title and the others by message text. Only About
            // is closed here; message boxes fall through to the default No. Of the five items,
            // only three are expected to show a form.
            shown.Add(f is About ? f.Text : MessageText(f));
            if (f is About) f.Close();
            return f is About;
        };
        foreach (string item in new[] { "About", "UserManual", "OpenHardWare", "OpenDemonFolder", "ReportIssue" })
            window.Run("MenuItem_Help_" + item + "_Click", null, EventArgs.Empty);
        window.Close();
        Assert.Equal(3, shown.Count);
        Assert.StartsWith("About ", shown[0]);
        Assert.StartsWith("User manual not found", shown[1]);
        Assert.StartsWith("Remote Reporting System utility is not found", shown[2]);
    }

    [Fact]
    public void TheDueStartUpCheckIsSilentUpdateOptionsAreSavedAndCheckForUpdatesSaysTheFeedIsOutOfReach()
    {
        // The feed's host is reached only through a proxy on this machine where nothing listens.
        IWebProxy proxy = WebRequest.DefaultWebProxy;
        // Set before SweepWindow so the start-up update check also goes through this proxy.
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:9");
        KeepingSettings(() =>
        {
            // Checks switched on and an old last-check date make a check due at start-up. The next
            // assertion shows that start-up stamped today's date.
            AppSettings["CheckForUpdates"] = true;
            AppSettings["LastCheckedDate"] = new DateTime(2000, 1, 1);
            var window = SweepWindow(out _);
            Assert.Equal(DateTime.Today, ((DateTime)AppSettings["LastCheckedDate"]).Date);
            window.Answer = f =>
            {
                if (f.Text != "Update Options") return false;
                // The options dialog's one check box and one number box: checks off, frequency 30.
                f.Controls.OfType<CheckBox>().Single().Checked = false;
                f.Controls.OfType<NumericUpDown>().Single().Value = 30;
                ((Button)f.AcceptButton).PerformClick();
                return true;
            };
            window.Run("MenuItem_Help_UpdatesOptions_Click", null, EventArgs.Empty);
            var shown = new List<string>();
            // Each modal form is logged by its message text and left to the default answer.
            window.Answer = f => { shown.Add(MessageText(f)); return false; };
            window.Run("MenuItem_Help_CheckForUpdates_Click", null, EventArgs.Empty);
            window.Close();
            AppSettings.Reload();
            Assert.False((bool)AppSettings["CheckForUpdates"]);
            Assert.Equal(30, AppSettings["FreqencyOfChecking"]);
            Assert.Equal("The update feed http://updates.example/AppUpdates.plist can't be reached or read.", shown.Single());
        }, "CheckForUpdates", "LastCheckedDate", "FreqencyOfChecking");
        WebRequest.DefaultWebProxy = proxy;
    }

    [Fact]
    public void TheMacroEditorIsReachedFromTheMacrosMenuRunsACommandTypedInAndReportsAMalformedOneInItsLog()
    {
        var window = SweepWindow(out _);
        string file = Path.Combine(Path.GetTempPath(), "macro editor.edswp");
        File.Delete(file);
        var macros = (ToolStripMenuItem)window.Member("macrosToolStripMenuItem");
        bool[] available = new bool[2];
        // Read before and after the Shift-held Setup menu: the Macros menu is expected hidden at
        // first and available afterwards.
        window.OnUi(() => available[0] = macros.Available);
        OpenSetupHoldingShift(window);
        window.OnUi(() => available[1] = macros.Available);
        Assert.Equal(new[] { false, true }, available);
        window.Click("macroEditorToolStripMenuItem");
        string[] log = null;
        window.OnUi(() =>
        {
            var editor = Application.OpenForms.OfType<MacroEditor>().Single();
            // A well-formed SaveFile, then one with no argument that has to fail.
            foreach (string command in new[] { BackEndFixture.Command("SaveFile", file), "result = Command.SaveFile" })
            {
                Field<TextBox>(editor, "mCommand").Text = command;
                ((Button)editor.AcceptButton).PerformClick();
            }
            // The log is expected to hold each command echoed after "> ", then "OK" or a line
            // starting with "Failed: ".
            log = Field<TextBox>(editor, "mLog").Lines;
            editor.Close();
        });
        window.Close();
        Assert.True(File.Exists(file));
        Assert.Equal(new[] { "> " + BackEndFixture.Command("SaveFile", file), "OK", "> result = Command.SaveFile" }, log.Take(3));
        Assert.StartsWith("Failed: ", log[3]);
    }

    [Fact]
    public void TheDebugMenuShowsTheRecordedSweepsDataBlocksTheSettingsAndTheDigitalLines()
    {
        var window = SweepWindow(out float[][] selected);
        int lines = -1;
        window.Answer = f =>
        {
            // Counts the output rows of the digital lines window, then closes it.
            if (!(f is DigitalControls)) return false;
            lines = Field<DataGridView>(f, "dataGridViewOutPut").RowCount;
            f.Close();
            return true;
        };
        // These three windows open without blocking. They are found again in Application.OpenForms
        // below.
        foreach (string item in new[] { "eCorderDebug", "dataBlocksDebug", "settingsViewer" })
            window.Run(item + "ToolStripMenuItem_Click", null, EventArgs.Empty);
        window.Run("DigitalControls_ToolStripMenuItem_Click", null, EventArgs.Empty);
        string[] channel = null, points = null;
        int settings = 0;
        window.OnUi(() =>
        {
            var blocks = Application.OpenForms.OfType<DataBlockDebuger>().Single();
            var grid = Field<DataGridView>(blocks, "dataGridView1");
            channel = grid.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => c.Value.ToString()).ToArray();
            // Loading the selected first block fills the points grid. Row 100 is sample 100.
            grid.Rows[0].Selected = true;
            Field<Button>(blocks, "LoadDataButton").PerformClick();
            points = Field<DataGridView>(blocks, "DataPointsGridView").Rows[100].Cells.Cast<DataGridViewCell>().Select(c => c.Value.ToString()).ToArray();
            blocks.Close();
            var viewer = Application.OpenForms.OfType<QuickSetBrowserForm>().Single();
            var list = Field<ListBox>(viewer, "mObjectsListBox");
            // Selecting the first object fills the settings list counted next.
            list.SelectedIndex = 0;
            settings = Field<ListView>(viewer, "mSettingsListView").Items.Count;
            viewer.Close();
        });
        window.Close();
        Assert.Equal(new[] { "0", "0", "1000", "500" }, channel);
        // Sample 100 at 1000 samples/s falls at 0.1 s, so its value is selected[0][0], the first
        // sample of the selection.
        Assert.Equal("0.1", points[3]);
        Assert.Equal(selected[0][0], float.Parse(points[4], CultureInfo.InvariantCulture));
        Assert.True(settings > 0);
        Assert.True(lines > 0);
    }

    [Fact]
    public void TheChartsScaleMenuOffersTheEnglishStringsTheProgramShips()
    {
        var window = SweepWindow(out _);
        var row = window.Row(0);
        string[] shown = null;
        // Reads the captions the scale control holds in its private fields.
        window.OnUi(() => shown = new[] { "Unipolar", "Bipolar", "SetScale", "UnitConversion" }.Select(f => Field<string>(row.ScaleChartControl(), f)).ToArray());
        window.Close();
        // GetString uses the current UI culture, so the captions are compared with the resources
        // for the culture the tests run in. The resource keys spell Set_Scale and Unit_Conversion
        // with an underscore.
        var english = new ResourceManager("ScopeAppNS.Properties.Resources", typeof(ScopeApp).Assembly);
        Assert.Equal(new[] { "Unipolar", "Bipolar", "Set_Scale", "Unit_Conversion" }.Select(k => english.GetString("Channel_ScaleControl_" + k)), shown);
    }
}
