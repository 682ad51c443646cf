using System.Collections.Generic;
using System.Linq;
using InterfaceFactoryNS.QuickSetSettings;
using InterfaceFactoryNS.CommonTypes;
using RalvivoCommon;

namespace ManagementLayerNS
{
    /// <summary>
    /// Document side of the quick-set parameters, custom units and hardware gain menus.
    /// </summary>
    interface IDocument
    {
        void SetParameters(InterfaceFactoryNS.QuickSetSettings.QuickSetVirtualChannelCode<InterfaceFactoryNS.QuickSetSettings.QuickSetVirtualChannelKey> qCode);
        InterfaceFactoryNS.QuickSetSettings.QuickSetVirtualChannelCode<InterfaceFactoryNS.QuickSetSettings.QuickSetVirtualChannelKey> GetParameters(InterfaceFactoryNS.QuickSetSettings.QuickSetVirtualChannelCode<InterfaceFactoryNS.QuickSetSettings.QuickSetVirtualChannelKey> qCode);
        /// <summary>
        /// Applies a quick-set code to one hardware channel using the given hardware units.
        /// </summary>
        void SetForHardWareChannel(HardwareClientChannelIndex Channel, QuickSetVirtualChannelCode<QuickSetVirtualChannelKey> qCode, IHardwareUnits unit);

        List<string> CustomUnits { get; set; }

        InterfaceFactoryNS.QuickSetSettings.IDisplaySettings GetIDisplaySettings();
        
        // This function pulls a list of strings from the hardware.
        // The gain strings are used to populate a combobox.
        // currentGainIndex is the index to the current hardware gain
        // setting. The list of gain strings is returned from the function
        // and the currentGainIndex is assigned a value.
        List<string> GetGainsListForHardwareChannel(HardwareClientChannelIndex hChannel, out int currentGainIndex);
        
        // set the gain for the current hardware channel, pass index which
        // is the combobox value if that is where the gain is stored.
        // Returns the gain value that was set.
        GainValue SetGainMenuIndexForHardwareChannel(HardwareClientChannelIndex hChannel, int index);

    }
}
