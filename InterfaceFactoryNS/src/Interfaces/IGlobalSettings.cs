/*
 * Declares settings shared across records: per-virtual-channel name, color, dash style and
 * calculation text, plus custom unit names and the sampling mode.
 */
using System.Collections.Generic;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.HardWare;
using InterfaceFactoryNS.Settings;

namespace InterfaceFactoryNS.Interfaces
{
    public interface IGlobalChannelSettings
    {
        string ChannelNames { get; set; }
        ApplicationGlobals.ColorListE ColorIndex { get; set; }
        ApplicationGlobals.MyChartDashStyle StyleIndex { get; set; }
        bool CalculationEnabled { get; set; }
        string CalculationString { get; set; }
    }

    public interface IGlobalSettings : IFileManagementBase
    {
        IGlobalChannelSettings ChannelGlobalSetting(VirtualChannelIndex index);
        List<string> CustomUnits { get; set; }
        CloverSamplingMode CoverSamplingMode { get; set; }
        /// <summary>
        /// Returns the list of objects that PlayBackSavedGlobalChannelSetting takes back, so that
        /// channel settings can be captured and restored.
        /// </summary>
        List<object> SaveChannelGlobalSetting();
        void PlayBackSavedGlobalChannelSetting(List<object> savedItems);
    }
}
