/*
 * Serves as both the setup and shutdown object and the analog-input interface for a serial C4D
 * connection. The channel count comes from the serial interface's channel list. Zeroing and driver
 * capabilities are forwarded to the parent SerialInterface's C4DSerialEngineDevice, so the parent
 * must already hold that device. The initialization, new-file, shutdown and debug hooks do no
 * work, and both initialize calls return a default ErrorMessage. Names, units, channel type and
 * GUID are fixed values.
 */
using C4DSerialLib;
using InterfaceFactoryNS;
using InterfaceFactoryNS.HardWare;
using static InterfaceFactoryNS.QuickSetSettings.GUID_ID;
using InterfaceFactoryNS.Settings;
using InterfaceFactoryNS.CommonTypes;

namespace HardWareInterface
{
    internal class SerialInterface_Controler
        : DeviceInitiationTearDownI, AnalogInputI
    {
        /// <summary>
        /// Used only by InputAnalogCount, which reads its channel list on every call.
        /// </summary>
        private readonly SerialInterfaceC4D mSerialC4DInterface;
        /// <summary>
        /// Back-reference through which zeroing and capability queries reach the engine device.
        /// </summary>
        private readonly SerialInterface mParent;

        public SerialInterface_Controler(SerialInterfaceC4D serialC4DInterface,
                                         SerialInterface parent)
        {
            mSerialC4DInterface = serialC4DInterface;
            mParent = parent;
        }

        #region AnalogInputI Members

        public bool FrontEnd_Zero_Device(HardwareClientChannelIndex hChan,
                                         UpdateStatusD callBack)
        {
            return mParent.C4DSerialEngineDevice
                .FrontEnd_Zero_Device(hChan, callBack);
        }
        #endregion

        #region DeviceInitiationTearDownI Members

        public ErrorMessage
            DeviceInitializeWithDocument(IRecordingSettings
                                             runningSettings)
        {
            return new ErrorMessage();
        }

        public ErrorMessage DeviceInitializeNoDocument()
        {
            return new ErrorMessage();
        }

        public void InitializeDeviceForNewFile()
        {
        }

        public int InputAnalogCount()
        {
            return mSerialC4DInterface.GetChanList().SerialChannelCount;
        }

        public void DeviceShutdown()
        {
        }

        public void Debug_DeviceDialog(System.Windows.Forms.Form mainForm)
        {
        }

        public FrontEndType GetChannelType(HardwareClientChannelIndex hChan)
        {
            return FrontEndType.C4DDevice;
        }

        public DriverCapabilitiesI GetDriverCapabilities(HardwareClientChannelIndex hChan)
        {
            return mParent.C4DSerialEngineDevice.GetDriverCapabilities(hChan);
        }

        /// <summary>
        /// Every channel reports NULL_Settings from QuickSetSettings.GUID_ID, while
        /// C4DFrontEndCapabilities looks its GUID up by front-end type.
        /// </summary>
        public MyGuid GUIDForClass(HardwareClientChannelIndex hChan)
        {
            return NULL_Settings;
        }

        #endregion

        /// <summary>
        /// Returns null, while DeviceBaseClass and the analysis-mode setup object return a new
        /// ECoderDetails.
        /// </summary>
        public HardWareDetailsI DeviceHardwareDetails()
        {
            return null;
        }

        public string FrontendChannelName(HardwareClientChannelIndex hChan)
        {
            return "C4D";
        }

        public IHardwareUnits ChannelHardWareUnits(HardwareClientChannelIndex hChan)
        {
            return new HardWareUnits();
        }

        public string DeviceUnitsTypeString(HardwareClientChannelIndex hChan)
        {
            return "V";
        }

        public PodHardwareI Pod_Device_GetDevice(HardwareClientChannelIndex hChan)
        {
            return null;
        }
    }
}
