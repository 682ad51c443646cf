using System.Windows.Forms;
using InterfaceFactoryNS;
using InterfaceFactoryNS.HardWare;
using InterfaceFactoryNS.Settings;

namespace HardWareInterface
{
    /// <summary>
    /// Chooses the device at start-up and hands out the chosen one.
    /// </summary>
    public interface HardWareInterfaceI
    {
        DeviceInterfaceV2I GetDeviceInterface();

        /// <summary>
        /// DeviceConnected when a device was chosen, otherwise AnalysisMode or Quit; name is the device's name.
        /// </summary>
        HardWareDevicePortInfo.HardWareE FindAttachedDevices(Form parent, IRecordingSettings runningSettings, out string name);

        ErrorMessage Device_Initialize(IRecordingSettings runningSettings);

        void Debug_DeviceDialog(Form mainForm);
    }
}
