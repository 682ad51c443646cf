/*
 * Adapts a SerialInterfaceC4D connection to the front-end device interfaces for a C4D head on a
 * serial port. Channel counts and the channel list are read live from the serial interface.
 * Capabilities come from one C4DFrontEndCapabilities object created in the constructor. Excitation
 * and offset settings are written to the shared C4DSettings store obtained from ChannelSettings.
 * Zeroing asks the serial interface for a zero reading on the mapped channel, and one overload
 * also turns that reading into a raw offset and stores it. Output, pod and units queries get fixed
 * values or null.
 */
using C4DSerialLib;
using ralviVoUsbEngine.Device.FrontEnds.C4D;
using ralviVoUsbEngine.HardWare;
using HardWareSettings;
using InterfaceFactoryNS;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.HardWare;
using C4DInterface;

namespace HardWareInterface
{
    //
    // Serial version of the C4D front end
    //
    public class C4DSerialEngineDevice : FrontEndsDevicesI, EDAQDeviceI
    {
        /// <summary>
        /// Set by the constructor and dereferenced by every count, zero, mode and channel-list
        /// query, so it must not be null.
        /// </summary>
        private readonly SerialInterfaceC4D mSerialC4DInterface;
        /// <summary>
        /// One capabilities object per device, returned whatever channel is asked for.
        /// </summary>
        private readonly C4DFrontEndCapabilities mC4DFrontEndCapabilities;

        #region RALVIVODeviceI members

        public HardWareDevicePortInfo.HardWareE EcorderHardwareDevice =>
            HardWareDevicePortInfo.HardWareE.Serial;

        #endregion

        public C4DSerialEngineDevice(SerialInterfaceC4D serialC4DInterface)
        {
            mSerialC4DInterface = serialC4DInterface;
            mC4DFrontEndCapabilities = new C4DFrontEndCapabilities();
        }

        #region FrontEndsDevicesI reqirements

        /// <summary>
        /// Read from the serial channel list on each access, so the loops below follow the current
        /// channel count.
        /// </summary>
        public short AnalogInputChannelsCount =>
            mSerialC4DInterface.GetChanList().SerialChannelCount;

        public FrontEndType GetFrontEndType(HardwareClientChannelIndex Channel)
        {
            return FrontEndType.C4DDevice;
        }

        public string HardwareChannelName(HardwareClientChannelIndex Channel)
        {
            return "C4D";
        }

        public string[] FrontEndStringList()
        {
            return null;
        }

        /// <summary>
        /// Writes the same excitation frequency to every channel index from 0 to count minus one;
        /// with zero channels nothing is written.
        /// </summary>
        public void C4D_SetExcitationFrequency(float freqLevel)
        {
            C4DSettings settings = ChannelSettings.GetC4DSettings();
            for (int i = 0; i < AnalogInputChannelsCount; i++)
            {
                settings.C4D_SetExcitationFrequencyValue(new HardwareClientChannelIndex(i),
                    freqLevel);
            }
        }

        /// <summary>
        /// Points every channel at one reference channel by storing its index through the ET128
        /// reference setter. For example, reference channel 2 on a 4-channel device stores 2 for
        /// indices 0 to 3.
        /// </summary>
        public void C4D_SetDeviceReferenceChannel(HardwareClientChannelIndex channel)
        {
            C4DSettings settings =
                ChannelSettings.GetC4DSettings();
            for (int i = 0; i < AnalogInputChannelsCount; i++)
            {
                settings.C4D_SetET128_ReferenceChannel(new HardwareClientChannelIndex(i),
                    channel.Value);
            }
        }

        #region SingleSelectQueryBase Members

                public DriverCapabilitiesI GetDriverCapabilities(
            HardwareClientChannelIndex Channel)
        {
            return mC4DFrontEndCapabilities;
        }
        #endregion

        #endregion

        public void SetChannelConfig(HardwareClientChannelIndex Channel,
                                     bool ACCouple)
        {
        }

        public void SetStimGain(
            HardwareClientChannelIndex
                WhichOutput, RalvivoCommon.GainValue gain)
        {
        }

        public short OutPut_MarkerChannel()
        {
            return -1;
        }

        public DriverCapabilitiesI
            GetOutPut_DriverCapabilities(HardwareClientChannelIndex
                                             Channel)
        {
            return null;
        }

        public virtual PodHardwareI
            Pod_Device_GetDevice(HardwareClientChannelIndex hChan)
        {
            return null;
        }

        /// <summary>
        /// Both range queries go through GetDriverCapabilities, so they return the lists of
        /// C4DFrontEndCapabilities for any channel.
        /// </summary>
        public uint[]
            C4D_ExcitationAmplitudeRangeList(HardwareClientChannelIndex
                                                 channel)
        {
            return GetDriverCapabilities(channel).AmplitudePercentagesList;
        }

        public uint[]
            C4D_ExcitationFrequencyRanges(HardwareClientChannelIndex
                                              channel)
        {
            return GetDriverCapabilities(channel).FrequencySelectionsList;
        }

        /// <summary>
        /// Maps the client channel index with GetIndex2ChanBaseZero and takes a zero reading there,
        /// then reports true whatever the reading was.
        /// </summary>
        public bool FrontEnd_Zero_Device(HardwareClientChannelIndex channel,
                                         UpdateStatusD callBack)
        {
            ChannelInfoController channels = mSerialC4DInterface.GetChanList();

            double zeroVale = mSerialC4DInterface.Zero(
                                                       channels
                                                           .GetIndex2ChanBaseZero((int)
                                                               channel.Value),
                                                       "");

            return true;
        }

        /// <summary>
        /// Takes the same zero reading, treats it as a percentage, converts it to a raw offset for
        /// the channel's C4D version and stores that offset in C4DSettings; the reading itself is
        /// returned.
        /// </summary>
        public double FrontEnd_Zero_Device(HardwareClientChannelIndex channel)
        {
            ChannelInfoController channels = mSerialC4DInterface.GetChanList();

            double zeroVale = mSerialC4DInterface.Zero(
                                                       channels
                                                           .GetIndex2ChanBaseZero((int)
                                                               channel.Value),
                                                       "");
            C4DSettings settings = ChannelSettings.GetC4DSettings();
            ulong offSet =
                C4DFrontEndHelper.GetOffSetFromPercent(settings.C4D_GetVersion(channel), (float)
                                                           zeroVale);
            settings.C4D_SetOffSetRawValue(channel, offSet);
            return zeroVale;
        }

        /// <summary>
        /// The answer depends only on the serial interface's head mode, so the channel argument
        /// does not change it.
        /// </summary>
        public bool IsET128(HardwareClientChannelIndex channel)
        {
            return mSerialC4DInterface.DeviceMode == HeadType.ET128;
        }

        /// <summary>
        /// Returns the serial interface's channel controller, the same one the count and zero
        /// methods read.
        /// </summary>
        public ChannelInfoController ChannelList()
        {
            return mSerialC4DInterface.GetChanList();
        }

        #region SingleSelectQueryBase Members

        public IHardwareUnits
            ChannelHardWareUnits(HardwareClientChannelIndex Channel)
        {
          
            return null;
        }

        #endregion

        public void Frontend_Update(HardwareClientChannelIndex channel, bool sampling)
        {
            return;
        }
    }
}
