/*
 * Holds display data for one virtual channel, plus a snapshot of the recording settings for the
 * whole channel set. VirtualChannelInformation links a virtual channel to its hardware channel
 * details. SetUpHardwareChannel fetches those details from a ChannelCoordinatorI when the channel
 * data names a valid hardware channel. ChannelSystemSetting bundles the channel array, sample
 * count, time and connection flag given to its constructor. Its query methods return 0, -1 or
 * false when the array is null instead of failing.
 */
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.Interfaces;
using RalvivoCommon;
using InterfaceFactoryNS.HardWare;
using InterfaceFactoryNS.QuickSetSettings;

namespace ManagementLayerNS.Channel_Management
{
    public class VirtualChannelInformation
    {
        public bool Enabled { get; set; }
        public int ChannelNumber { get; set; }
        public VirtualChannelIndex VirtualChannelNumber { get; set; }
        public string VirtualChannelName { get; set; }
        public IVirtualUnits VirutalUnits { get; set; }

        public string UnitsName
        {
            get
            {
                if(VirutalUnits != null)
                    return VirutalUnits.UnitsVName;
                // Falls back to a single space, not an empty string, when no units object is
                // attached.
                return " ";
            }
        }
        public ChannelHardWareInformation ChannelHardWareInfo { get; set; }
        public HardwareClientChannelIndex HardWareChannel
        {
            get
            {
                if (ChannelHardWareInfo != null)
                    return ChannelHardWareInfo.HardWareChannel;
                // Without hardware info the channel reads as not connected rather than throwing.
                return HardwareClientChannelIndex.HWChannelNotConnected;
            }
        }

        /// <summary>
        /// If the channel data's hardware channel is not valid, ChannelHardWareInfo is left as it
        /// was, so any earlier value stays; vChan is not read here.
        /// </summary>
        public void SetUpHardwareChannel(ChannelCoordinatorI coordinator, IVirtualChannelData channelData,VirtualChannelIndex vChan)
        {
            // ensure the hardware channel is a valid channel.
            if (channelData.HardWareChannelNumber.Valid())
            {
                this.ChannelHardWareInfo = 
                    coordinator.GetHardWareChannelInfo(channelData.HardWareChannelNumber);
            }
        }
    }

    public class ChannelSystemSetting
    {
        public IVirtualChannelArray ChannelArray { get; protected set; }
        public bool HardWareIsConnected { get; protected set; }
        public long NumberOfSamples { get; protected set; }
        public float GetTimeInSeconds { get; protected set; }
        /// <summary>
        /// Setters are protected, so outside code can set these values only through this
        /// constructor, while derived classes may still change them.
        /// </summary>
        public ChannelSystemSetting(IVirtualChannelArray channelArray, 
            long numberOfSamples,
            float getTimeInSeconds, 
            bool hardWareIsConnected)
        {
            ChannelArray = channelArray;
            HardWareIsConnected = hardWareIsConnected;
            NumberOfSamples = numberOfSamples;
            GetTimeInSeconds = getTimeInSeconds;
        }

        // Returns 'TRUE' if there is at least one valid (active) virtual chanel,
        // returns 'FALSE' if there are no valid channels.
        public bool DoWeHaveAnyVaildChannels()
        {
            if (ChannelArray != null && ChannelArray.VirtualChannelCount() > 0)
                return true;
            return false;
        }

        public int ChannelCount()
        {
            if (ChannelArray == null)
                return 0;
            return ChannelArray.VirtualChannelCount();
        }

        
        // Find the highest channel that has been activated.
        public int LastVirtualChannelIndex()
        {
            if (ChannelArray == null)
                return -1;
            // For a non-null array the array's own LastVirtualChannel index value is passed
            // through as is, so -1 alone marks the missing-array case here.
            return ChannelArray.LastVirtualChannel().Value;
        }

        
        // Returns 'true' if the channel vChannel is as active channel.  
        // If vChannel is not active the function returns 'false'.
        public bool ChannelExists(VirtualChannelIndex chan)
        {
            if (ChannelArray == null)
                return false;
            return ChannelArray.VirtualChannelExists(chan);
        }
    }

}
