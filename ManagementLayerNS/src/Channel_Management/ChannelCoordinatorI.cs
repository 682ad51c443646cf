using System.Windows.Forms;
using RalvivoCommon;
using HardWareSettings;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.HardWare;
using InterfaceFactoryNS.Interfaces;
using InterfaceFactoryNS.Settings;

namespace ManagementLayerNS.Channel_Management
{
    /// <summary>
    /// Maps virtual channels onto hardware channels and holds speeds, gains, counts and saved
    /// settings.
    /// </summary>
    public interface ChannelCoordinatorI
    {
        VirtualChannelInformation GetChannelInfo(VirtualChannelIndex index);
        ChannelHardWareInformation GetHardWareChannelInfo(HardwareClientChannelIndex hChan);
        bool AreAllTheChannelsTheSameSpeed();
        /// <summary>
        /// The channel that runs at the fastest speed is returned through chan.
        /// </summary>
        ECorderSpeed WhatIsTheFastestSpeed(out VirtualChannelIndex chan);
        // controls
        string[] RangeSupportedAsAStringArray(HardwareClientChannelIndex chan, out int currentGainIndex);
        GainValue SetGainMenuIndexForHardwareChannel(HardwareClientChannelIndex hChannel, int index);

        string[] SpeedsSupportedAsAStringArray(HardWareDevicePortInfo hardWare);

        /// <summary>
        /// speedIndex is a position in the list from SpeedsSupportedAsAStringArray.
        /// </summary>
        void SetChannelSpeedViaIndex(HardwareClientChannelIndex chan, int speedIndex);

        bool HardWareIsConnected { get; }
        ChannelSystemSetting GetRecordInfo{ get; }

        // Return the interface that can walk through the current active
        // hardware channels.
        DataStore.Utilitys.IHardWareChannelArray GetActiveHardWareChannels();

        IVirtualChannelArray GetHardWareChannels();

        // Returns the actual channel count passed in, or -1 if the layer is not able
        // to hold the passed in value.
        int SetChannelCountTo(int channelCount);

        // return false if the channle does not exist, You cannot make an channel
        // active if there is no hardware in the system to support it.  The
        // active flag is used to decide how to draw or if to draw the channel.
        // The channel number passed in is zero based. 
        bool SetChannelActive(VirtualChannelIndex index, bool active);
        CloverSamplingMode SamplingMode { get; set; }

        /// <summary>
        /// This function sets the sample rate and sampling time for all channels in the
        /// software and hardware. The settings tell the hardware how to sample.
        /// </summary>
        bool SetSpeedAndTimeForAllChannels(ScopeTimeSettings settings);
        ScopeTimeSettings GetSpeedAndTimeForAllChannels();

        /// <summary>
        /// Each Save method has a matching PlayBack method that restores what it stored.
        /// </summary>
        void SaveHardWareSettingsOnOpening();
        void PlayBackHardWareSettings();

        // return the total number of input channels the hardware suports
        int TotalHardWareChannels { get; }
        void SaveGlobalChannelSettings();
        void PlayBackGlobalChannelSettings();



        void SaveApplicationSettings();
        void PlayBackApplicationSettings();

        IGlobalChannelSettings GlobalChannelSettings(VirtualChannelIndex vChan);
        void SetHardwareChannelForVChan(HardwareClientChannelIndex hChan, VirtualChannelIndex vChan);
        /// <summary>
        /// Formats a raw value as text using the gain and the channel's units.
        /// </summary>
        string ConvertNumber(GainValue gain, double rawValue, string channelUnits);

        // Return the parameter set based on the passed in channel number.
        ChannelSettings Setting(HardwareClientChannelIndex hChan);
        SelectionV2C SelectAll(double start, double end);


    }
}
