// Stand-in for the USB recorder and its driver engine, for running here: one simulated 4-input recorder.
using System.Collections.Generic;
using System.Windows.Forms;
using InterfaceFactoryNS;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.HardWare;
using InterfaceFactoryNS.Settings;
using ralviVoUsbEngine.Device;
using ralviVoUsbEngine.HardWare;
using ralviVoUsbEngine.Sampling;

namespace ralviVoUsbEngine
{
    public class UsbDeviceInterface : DeviceInterfaceV2I, AnalogInputI, DeviceInitiationTearDownI
    {
        public const int InputCount = 4;
        private readonly string mUsbAddress;
        private readonly SamplingEngine mSampling = new SamplingEngine(InputCount);
        private readonly StimulatorOutput mOutPut = new StimulatorOutput();
        private readonly DigitalPort mDigital = new DigitalPort();
        private readonly RecorderCapabilities mInputCapabilities = new RecorderCapabilities(FrontEndType.eCorderInput);

        public UsbDeviceInterface(string usbAddress)
        {
            mUsbAddress = usbAddress;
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
                new HardWareDevicePortInfo("USB", "USB recorder", "USB Recorder (simulated)", "usb-sim-0001", HardWareDevicePortInfo.HardWareE.USB)
            };
        }

        public void SelectDevice(HardWareDevicePortInfo device) => ConnectedDevice = device;

        public HardWareDetailsI DeviceHardwareDetails() => new ECoderDetails("USB Recorder", "(simulated)", true) { ROMVers = 1 };
        public string SerialNumber { get; set; } = "SIM-0001";
        public string GetFreeMemory() => "-1";
        public KeyValuePair<string, string>[] GetOEMInformationFromResource() => null;

        public int InputAnalogCount() => InputCount;
        public string FrontendChannelName(HardwareClientChannelIndex hChan) => "Input " + (hChan.Value + 1);
        public bool FrontEnd_Zero_Device(HardwareClientChannelIndex hChan, UpdateStatusD callBack) => true;
        public IHardwareUnits ChannelHardWareUnits(HardwareClientChannelIndex hChan) => new HardWareUnits();
        public string DeviceUnitsTypeString(HardwareClientChannelIndex hChan) => "V";
        public FrontEndType GetChannelType(HardwareClientChannelIndex hChan) => FrontEndType.eCorderInput;
        public DriverCapabilitiesI GetDriverCapabilities(HardwareClientChannelIndex hChan) => mInputCapabilities;
        public PodHardwareI Pod_Device_GetDevice(HardwareClientChannelIndex hChan) => null;

        /// <summary>Every input is a plain recorder input, so each gets that front end's settings.</summary>
        public ErrorMessage DeviceInitializeWithDocument(IRecordingSettings runningSettings)
        {
            for (int i = 0; i < InputCount; i++)
                HardwareChannelManager.SetTypeForChan(new HardwareClientChannelIndex(i), FrontEndType.eCorderInput, mInputCapabilities.Version);
            return new ErrorMessage();
        }

        public ErrorMessage DeviceInitializeNoDocument() => DeviceInitializeWithDocument(null);
        public void InitializeDeviceForNewFile() { }
        public void DeviceShutdown() => mSampling.Sampling_StopSampling();
        public void Debug_DeviceDialog(Form mainForm) { }
    }
}
