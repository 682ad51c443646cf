/*
 * Display quick-set settings written through the object factory bank into a memory stream come
 * back after the bank resets them. The assembly attribute turns off parallel test runs because
 * these settings are static state.
 */
using System.IO;
using InterfaceFactoryNS;
using InterfaceFactoryNS.HardWare;
using InterfaceFactoryNS.QuickSetSettings;
using Xunit;
using static InterfaceFactoryNS.ApplicationGlobals;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SettingsTests
{
    [Fact]
    public void QuickSetSettingsSurviveASaveAndLoadThroughTheBank()
    {
        QuickSet_DisplaySettings.Load();
        QuickSet_DisplaySettings.Helper_ShowComments = false;
        QuickSet_DisplaySettings.Helper_Graticule_Color = ColorListE.Red;

        var stream = new MemoryStream();
        Assert.True(ObjectFactoryBank.Instance.ImportOrExportDataWithVersion(new FileAccessEQ(stream, FileBaseC.Mode.WriteModeE)));

        // The reset brings ShowComments back to true, so the later false can only come from the
        // load.
        ObjectFactoryBank.Instance.ResetSettings();
        Assert.True(QuickSet_DisplaySettings.Helper_ShowComments);

        // Rewind so the read starts where the write began.
        stream.Position = 0;
        Assert.True(ObjectFactoryBank.Instance.ImportOrExportDataWithVersion(new FileAccessEQ(stream, FileBaseC.Mode.ReadModeE)));
        Assert.False(QuickSet_DisplaySettings.Helper_ShowComments);
        Assert.Equal(ColorListE.Red, QuickSet_DisplaySettings.Helper_Graticule_Color);
    }
}
