using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using HardWareInterface.Window;
using ManagementLayerNS;
using ScopeAppNS;
using Xunit;

/// <summary>The main window as Program.Main makes it, started from behind the licence check.</summary>
[Collection("Back end")]
public class ScopeAppTests
{
    private readonly BackEndFixture mBackEnd;

    public ScopeAppTests(BackEndFixture backEnd)
    {
        mBackEnd = backEnd;
    }

    private static object Member(ScopeApp app, string name) =>
        typeof(ScopeApp).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(app);

    [Fact]
    public void StartUpConnectsTheRecorderMakesANewFileAndOpensTheFileNamedOnTheCommandLine()
    {
        mBackEnd.Layer.NewFile(false);
        mBackEnd.RecordOneSweep(50);
        string file = Path.Combine(Path.GetTempPath(), "command line.edswp");
        Assert.True(mBackEnd.Layer.GetMacroSupportManager.RunCommand(BackEndFixture.Command("SaveFile", file), out string error), error);
        mBackEnd.Layer.NewFile(false);

        ScopeApp app = null;
        mBackEnd.Form.Invoke(new Action(() =>
        {
            app = new ScopeApp(file);
            // With the C4D stand-in attached too the device list is shown: pick the USB recorder. Opening the
            // file asks whether to save the new empty file first: no.
            var timer = new Timer { Interval = 100, Enabled = true };
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<DeviceSelector>().FirstOrDefault();
                if (dialog != null)
                {
                    var list = (ListBox)dialog.Controls.Find("DeviceList", true)[0];
                    list.SelectedIndex = list.Items.Cast<string>().ToList().FindIndex(n => n.Contains("USB"));
                    dialog.AcceptButton.PerformClick();
                }
                var question = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name.Contains("MessageBox"));
                if (question != null)
                    question.DialogResult = DialogResult.No;
            };
            typeof(ScopeApp).GetMethod("StartUpBehindTheLicence", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(app, null);
            timer.Dispose();
        }));

        var collection = (IManagementObjectCollection)Member(app, "_mManagementObjectCollection");
        Assert.Equal(file, collection.StoragetLayer.CurrentFileName());
        Assert.Equal(1, collection.StoragetLayer.TotalNumberOfRecords());
        mBackEnd.Form.Invoke(new Action(() =>
        {
            Assert.EndsWith("command line.edswp", app.Text);
            Assert.True(((ToolStripMenuItem)Member(app, "channelSetupToolStripMenuItem")).Enabled);
            Assert.Equal("USB Recorder (simulated)", ((ToolStripItem)Member(app, "ECorderSelectionDropDownButton")).Text.Trim());
            app.Dispose();
        }));
    }
}
