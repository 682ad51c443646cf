using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using HardWareInterface.Window;
using InterfaceFactoryNS;
using ManagementLayerNS;
using ManagementLayerNS.UserInterface.ChannelPannel;
using ScopeAppNS;
using Xunit;

/// <summary>
/// The main window as Program.Main makes it, started from behind the licence check on the back end's UI thread.
/// Its handlers run there too; the modal dialogs they show are answered meanwhile: first by <see cref="Answer"/>,
/// else the device list picks the USB recorder and a message box gets No.
/// </summary>
public class MainWindow
{
    public readonly ScopeApp App;
    public readonly IManagementObjectCollection Collection;
    public Func<Form, bool> Answer = dialog => false;
    private readonly BackEndFixture mBackEnd;

    public MainWindow(BackEndFixture backEnd, string file = "", Func<Form, bool> answer = null)
    {
        mBackEnd = backEnd;
        Answer = answer ?? Answer;
        ScopeApp app = null;
        backEnd.Form.Invoke(new Action(() => app = new ScopeApp(file)));
        App = app;
        Collection = (IManagementObjectCollection)Member("_mManagementObjectCollection");
        Run("StartUpBehindTheLicence");
    }

    public object Member(string name) =>
        typeof(ScopeApp).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(App);

    public void OnUi(Action action) => mBackEnd.Form.Invoke(action);

    /// <summary>Runs one of the window's own methods (a menu handler, say) as the user's click would.</summary>
    public object Run(string method, params object[] args) =>
        Answering(() => typeof(ScopeApp).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(App, args));

    /// <summary>Clicks one of the window's menu items.</summary>
    public void Click(string item) => Run(() => ((ToolStripItem)Member(item)).PerformClick());

    /// <summary>Runs the action (a click on a menu item, say) on the UI thread, answering the dialogs it shows.</summary>
    public void Run(Action action) => Answering(() => { action(); return null; });

    /// <summary>Chart row <paramref name="i"/> of the window.</summary>
    public ChannelPannel Row(int i)
    {
        ChannelPannel row = null;
        OnUi(() => row = (ChannelPannel)((ChartTableLayoutPanel)Member("ChartTableLayoutPanel")).GetControlFromPosition(0, i));
        return row;
    }

    /// <summary>Picks the item of a chart row's menu that runs <paramref name="handler"/> of <paramref name="owner"/>.</summary>
    public void Pick(object owner, string handler) =>
        Run(() => owner.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, new object[] { null, EventArgs.Empty }));

    /// <summary>Waits (at most 5 s) until what the window shows passes <paramref name="shown"/>, read on its UI thread.</summary>
    public void WaitFor(Func<bool> shown)
    {
        bool done = false;
        for (int i = 0; i < 50 && !done; i++)
        {
            OnUi(() => done = shown());
            if (!done) System.Threading.Thread.Sleep(100);
        }
    }

    private object Answering(Func<object> action)
    {
        object result = null;
        OnUi(() =>
        {
            var timer = new Timer { Interval = 100, Enabled = true };
            timer.Tick += (s, e) =>
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    if (Answer(dialog)) continue;
                    if (dialog is DeviceSelector selector)
                    {
                        var list = (ListBox)selector.Controls.Find("DeviceList", true)[0];
                        list.SelectedIndex = list.Items.Cast<string>().ToList().FindIndex(n => n.Contains("USB"));
                        selector.AcceptButton.PerformClick();
                    }
                    else if (dialog.GetType().Name.Contains("MessageBox"))
                        dialog.DialogResult = DialogResult.No;
                }
            };
            try
            {
                result = action();
            }
            finally
            {
                timer.Dispose();
            }
        });
        return result;
    }

    /// <summary>Disposes the window and its Zoom and XY windows, and takes their handlers off the notification centre, as the program's exit does.</summary>
    public void Close() => OnUi(() =>
    {
        void Off(object target, string handler, params ClassId[] ids)
        {
            var h = (EventHandler<EventMessageV2>)Delegate.CreateDelegate(typeof(EventHandler<EventMessageV2>), target, handler);
            foreach (var id in ids) NotificationCenterV2.GetNc().DeRegister(h, id);
        }
        Off(App, "ManagementEvent", ClassId.ManagementLayerE);
        Off(Member("mChannelController"), "HardWareSettingHaveChangedEvent", ClassId.ChartViewE);
        foreach (var window in new[] { Member("_mXyWIndows"), Member("_mZoomWindow") }.OfType<Form>())
        {
            Off(window, "ManagementEvent", ClassId.ManagementLayerE, ClassId.ChartViewE);
            window.Dispose();
        }
        App.Dispose();
    });
}

[Collection("Back end")]
public class ScopeAppTests
{
    private readonly BackEndFixture mBackEnd;

    public ScopeAppTests(BackEndFixture backEnd)
    {
        mBackEnd = backEnd;
    }

    /// <summary>Types the file name into the name box of the file dialog titled <paramref name="title"/> and clicks its button.</summary>
    private static bool TypeFileName(Form dialog, string title, string file, string button)
    {
        if (dialog.Text != title) return false;
        MainWindowJobTests.Descendants(dialog).OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
        MainWindowJobTests.Descendants(dialog).OfType<Button>().Single(c => c.Text == button).PerformClick();
        return true;
    }

    [Fact]
    public void StartUpConnectsTheRecorderMakesANewFileAndOpensTheFileNamedOnTheCommandLine()
    {
        mBackEnd.Layer.NewFile(false);
        mBackEnd.RecordOneSweep(50);
        string file = mBackEnd.SaveAndStartNewFile("command line.edswp");
        string run = Path.Combine(Path.GetTempPath(), "run (2).edswp");
        File.Delete(run);

        // Opening the file after the start-up's new, empty file asks nothing.
        var shown = new List<string>();
        Func<Form, bool> messages = dialog =>
        {
            if (dialog.GetType().Name.Contains("MessageBox")) shown.Add(WindowJobTests.MessageText(dialog));
            return false;
        };
        var window = new MainWindow(mBackEnd, file, messages);

        Assert.DoesNotContain("Do you want to save your changes?", shown);
        Assert.Equal(file, window.Collection.StoragetLayer.CurrentFileName());
        Assert.Equal(1, window.Collection.StoragetLayer.TotalNumberOfRecords());
        window.WaitFor(() => ((ToolStripMenuItem)window.Member("channelSetupToolStripMenuItem")).Enabled);   // the menus follow 35 ms after start-up
        window.OnUi(() =>
        {
            Assert.EndsWith("command line.edswp", window.App.Text);
            Assert.True(((ToolStripMenuItem)window.Member("channelSetupToolStripMenuItem")).Enabled);
            Assert.Equal("USB Recorder (simulated)", ((ToolStripItem)window.Member("ECorderSelectionDropDownButton")).Text.Trim());
        });

        // Save As, New and Open of a name with parentheses: the name goes whole through the file commands.
        shown.Clear();
        window.Answer = dialog => TypeFileName(dialog, "Save As", run, "Save") || messages(dialog);
        window.Run("SaveAsToolStripMenuItem_Click", null, EventArgs.Empty);
        window.OnUi(() => Assert.EndsWith("run (2).edswp", window.App.Text));
        Assert.True(File.Exists(run));
        window.Run("newToolStripButton_Click", null, EventArgs.Empty);
        Assert.Equal(0, window.Collection.StoragetLayer.TotalNumberOfRecords());
        window.OnUi(() => Assert.Equal(ScopeApp.AppAndVersionString(), window.App.Text.TrimEnd()));
        window.Answer = dialog => TypeFileName(dialog, "Open", run, "Open") || messages(dialog);
        window.Run("openToolStripMenuItem_Click", null, EventArgs.Empty);
        Assert.Equal(run, window.Collection.StoragetLayer.CurrentFileName());
        Assert.Equal(1, window.Collection.StoragetLayer.TotalNumberOfRecords());
        Assert.Equal(new[] { "Do you want to keep the current settings for your new file ?" }, shown);
        window.Close();

        // The next start lists the recent files in the File menu, newest first; picking one opens it.
        var next = new MainWindow(mBackEnd, file);
        next.Run(() =>
        {
            var recents = ((ToolStripMenuItem)next.Member("fileToolStripMenuItem")).DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == "&Recent Files");
            Assert.Equal(new[] { file, run }, recents.DropDownItems.Cast<ToolStripItem>().Take(2).Select(i => i.Text));
            recents.DropDownItems[1].PerformClick();
        });
        Assert.Equal(run, next.Collection.StoragetLayer.CurrentFileName());
        next.OnUi(() => Assert.EndsWith("run (2).edswp", next.App.Text));
        next.Close();
    }

    [Fact]
    public void AnalysisModePickedInTheDeviceListShowsTheChannelsWithStartOffAndFileOpenShowsASavedFile()
    {
        mBackEnd.Layer.NewFile(false);
        mBackEnd.RecordOneSweep(50);
        string file = mBackEnd.SaveAndStartNewFile("analysis mode.edswp");

        var window = new MainWindow(mBackEnd, "", dialog =>
        {
            if (dialog is DeviceSelector) ((Button)dialog.Controls.Find("AnalysisMode", true)[0]).PerformClick();
            else if (dialog is ManagementLayerNS.UserInterface.HelpMenu.WelcomeCenter) dialog.Close();
            else if (dialog.Text == "Open")
            {
                Descendants(dialog).OfType<ComboBox>().Single(c => c.Text == "").Text = file;
                Descendants(dialog).OfType<Button>().Single(c => c.Text == "Open").PerformClick();
            }
            else return false;
            return true;
        });
        string[] Scans()
        {
            System.Threading.Thread.Sleep(500);   // the window updates itself 35 ms after a change
            string[] rows = null;
            window.OnUi(() => rows = ((DataGridView)window.Member("sweepsDataGridView")).Rows.Cast<DataGridViewRow>().Select(r => r.Cells[r.Cells.Count - 1].Value as string).ToArray());
            return rows;
        }
        Assert.Equal(new[] { "Next Scan" }, Scans());
        window.OnUi(() =>
        {
            Assert.False(((ToolStripItem)window.Member("StartStripButton")).Enabled);
            Assert.Equal(new[] { "Channel 1", "Channel 2", "Channel 3", "Channel 4" }, Descendants((Control)window.Member("ChartTableLayoutPanel")).OfType<TextBox>().Select(t => t.Text));
        });
        window.Run("openToolStripMenuItem_Click", null, EventArgs.Empty);
        Assert.Equal(file, window.Collection.StoragetLayer.CurrentFileName());
        Assert.Equal(new[] { "Scan 1", "Next Scan" }, Scans());
        window.OnUi(() => Assert.False(((ToolStripItem)window.Member("StartStripButton")).Enabled));
        window.Close();
    }

    private static System.Collections.Generic.IEnumerable<Control> Descendants(Control c) => c.Controls.Cast<Control>().SelectMany(k => new[] { k }.Concat(Descendants(k)));
}
