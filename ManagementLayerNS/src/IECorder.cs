/*
 * Declares the device layer for attached recording hardware. It covers finding and initializing a
 * device, preparing records, and starting and stopping sampling. It also handles input-amplifier
 * streaming for one hardware channel at a time, which delivers data through a
 * DataReceived_CallBack.
 */
using System.Windows.Forms;
using HardWareInterface;
using InterfaceFactoryNS;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.HardWare;
using InterfaceFactoryNS.Settings;


namespace ManagementLayerNS
{
    public interface IECorder
    {
        HardWareDevicePortInfo.HardWareE FindAttachedDevices(Form parent, out string name);
        bool Device_Initialize();
        void DeviceShutdown();
        void SetUpRecordsForRecording(bool firstCall);
        void StartSampling();
        void StopSampling(bool userClicked);
        InterfaceFactoryNS.Settings.IRecordingSettings RunningSettings { get; }

        void StartRecordingInputAmplifier(HardwareClientChannelIndex mChan, DataReceived_CallBack dataReceivedCallBack);
        void StopRecordingInputAmplifier(HardwareClientChannelIndex mChan);
        bool DeviceConnected();
        HardWareInterfaceI HardWareSelector { get; }
        DeviceInterfaceV2I DeviceInterfaceI();
        void UpDateConnectedHardWareChannels();
    }
}
