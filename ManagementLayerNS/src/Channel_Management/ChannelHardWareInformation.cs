/*
 * Holds the per-hardware-channel view that ChannelCoordinator.GetHardWareChannelInfo fills: name,
 * enable state, the selected positions within the supported speed and range lists, and front-end
 * details.
 */
using RalvivoCommon;

using InterfaceFactoryNS.GeneralFiles;
using InterfaceFactoryNS.HardWare;

namespace ManagementLayerNS.Channel_Management
{
    public class ChannelHardWareInformation
    {
        public string HardWareChannelName { get; set; }
        public InterfaceFactoryNS.CommonTypes.HardwareClientChannelIndex HardWareChannel { get; set; }
        public bool Enabled { get; set; }
        /// <summary>
        /// Position within SpeedSupported, or -1 when the current speed is not listed.
        /// </summary>
        public int SpeedRateIndex { get; set; }
        public int RangeIndex { get; set; }
        public string InputName {  get; set; }
        public string ComputedInputName { get; set; }
        public string UnitsName { get; set; }
        public uint FilterValue { get; set; }
        public CouplingModeE CouplingMode { get; set; }
        public FrontEndType FrontEndType { get; set; }
        public bool InvertEnabled { get; set; }
        public bool MainsFilter { get; set; }
        public string[] SpeedSupported { get; set; }
        public string[] RangeSupported { get; set; }

        public string[] FrontEndStringList
        {
            // The same device-wide list for every instance; no per-channel data.
            get { return EDAQDevice.FrontEndNames; }
        }
    }
}
