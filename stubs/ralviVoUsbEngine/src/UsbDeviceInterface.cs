// Stand-in for the USB recorder and its driver engine, for running here: two simulated 4-input recorders, the
// second with a potentiostat on input 1.
using System.Collections.Generic;
using System.Windows.Forms;
using InterfaceFactoryNS;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.HardWare;
using InterfaceFactoryNS.Settings;
using ralviVoUsbEngine.Device;
using ralviVoUsbEngine.Device.FrontEnds.Potentiostat;
using ralviVoUsbEngine.HardWare;
using ralviVoUsbEngine.Sampling;

namespace ralviVoUsbEngine
{
    /// <summary>
    /// Simulates a four-input USB recorder. The device list always offers two entries. The instance
    /// made for the potentiostat address gets a potentiostat front end on channel index 0 (shown as
    /// "Input 1"); it shares that front end with its sampling engine and stimulator output and
    /// reports it as that channel's capabilities. Settings and OEM information are null, free
    /// memory is "-1" and zeroing always succeeds. Initialisation registers each input's type with
    /// the channel manager.
    /// </summary>
    public class UsbDeviceInterface : DeviceInterfaceV2I, AnalogInputI, DeviceInitiationTearDownI
    {
        public const int InputCount = 4;
        private const string PotentiostatAddress = "usb-sim-0002";
        private readonly string mUsbAddress;
        private readonly PotentiostatFrontEnd mPotentiostat;
        private readonly SamplingEngine mSampling;
        private readonly StimulatorOutput mOutPut;
        private readonly DigitalPort mDigital = new DigitalPort();
        private readonly RecorderCapabilities mInputCapabilities = new RecorderCapabilities(FrontEndType.eCorderInput);

        /// <summary>The recorder at the potentiostat recorder's address has its potentiostat on input 1.</summary>
        public UsbDeviceInterface(string usbAddress)
        {
            mUsbAddress = usbAddress;
            if (usbAddress == PotentiostatAddress)
                mPotentiostat = new PotentiostatFrontEnd(new HardwareClientChannelIndex(0));
            mSampling = new SamplingEngine(InputCount, mPotentiostat);
            mOutPut = new StimulatorOutput(mPotentiostat);
        }

        public DeviceInitiationTearDownI DeviceInitiationTearDown => this;
        public AnalogInputI HardwareCapabilitiesInterface => this;
        public SamplingI SamplingInterface => mSampling;
        public OutPutInterfaceI AnalogOutputInterface => mOutPut;
        public DigitalInterfaceI DigitalInterface => mDigital;
        public SettingI GetSettings => null;
        public HardWareDevicePortInfo ConnectedDevice { get; private set; }

        public List<HardWareDevicePortInfo> GetListOfAttachedDevices(bool ralviVoDevicesOnly)
        {
            return new List<HardWareDevicePortInfo>
            {
                new HardWareDevicePortInfo("USB", "USB recorder", "USB Recorder (simulated)", "usb-sim-0001", HardWareDevicePortInfo.HardWareE.USB),
                new HardWareDevicePortInfo("USB", "USB recorder", "Potentiostat Recorder (simulated)", PotentiostatAddress, HardWareDevicePortInfo.HardWareE.USB)
            };
        }

        public void SelectDevice(HardWareDevicePortInfo device) => ConnectedDevice = device;

        public HardWareDetailsI DeviceHardwareDetails() => new ECoderDetails(mPotentiostat == null ? "USB Recorder" : "Potentiostat Recorder", "(simulated)", true) { ROMVers = 1 };
        public string SerialNumber { get; set; } = "SIM-0001";
        public string GetFreeMemory() => "-1";
        public KeyValuePair<string, string>[] GetOEMInformationFromResource() => null;

        public int InputAnalogCount() => InputCount;
        public string FrontendChannelName(HardwareClientChannelIndex hChan) => "Input " + (hChan.Value + 1);
        public bool FrontEnd_Zero_Device(HardwareClientChannelIndex hChan, UpdateStatusD callBack) => true;
        public IHardwareUnits ChannelHardWareUnits(HardwareClientChannelIndex hChan) => new HardWareUnits();
        public string DeviceUnitsTypeString(HardwareClientChannelIndex hChan) => "V";
        public FrontEndType GetChannelType(HardwareClientChannelIndex hChan) => GetDriverCapabilities(hChan).FrontEndType;
        public DriverCapabilitiesI GetDriverCapabilities(HardwareClientChannelIndex hChan) => hChan.Value == mPotentiostat?.Channel.Value ? mPotentiostat : (DriverCapabilitiesI)mInputCapabilities;
        public PodHardwareI Pod_Device_GetDevice(HardwareClientChannelIndex hChan) => null;

        /// <summary>Each input gets its front end's settings (a plain recorder input's, or the potentiostat's).</summary>
        public ErrorMessage DeviceInitializeWithDocument(IRecordingSettings runningSettings)
        {
            for (int i = 0; i < InputCount; i++)
            {
                var hChan = new HardwareClientChannelIndex(i);
                HardwareChannelManager.SetTypeForChan(hChan, GetChannelType(hChan), GetDriverCapabilities(hChan).Version);
            }
            return new ErrorMessage();
        }

        public ErrorMessage DeviceInitializeNoDocument() => DeviceInitializeWithDocument(null);
        public void InitializeDeviceForNewFile() { }
        public void DeviceShutdown() => mSampling.Sampling_StopSampling();
        public void Debug_DeviceDialog(Form mainForm) => new RecorderDebugWindow(this, mSampling, mOutPut, mDigital, mPotentiostat).Show(mainForm);
    }
}
