/*
 * Supplies the setup and shutdown hooks for analysis mode, where no hardware is present. Both
 * initialize calls return an ErrorMessage built from three empty strings, the new-file, shutdown
 * and debug-dialog hooks do nothing, and the analog channel count is zero.
 */
using System.Windows.Forms;
using InterfaceFactoryNS;
using InterfaceFactoryNS.Settings;
using InterfaceFactoryNS.HardWare;

namespace HardWareInterface
{
    internal class Analysis_SetupShutdownInterfaceI : DeviceInitiationTearDownI
    {
        #region DeviceInitiationTearDownI Members

        public ErrorMessage DeviceInitializeWithDocument(IRecordingSettings runningSettings)
        {
            return new ErrorMessage("", "", "");
        }

        public ErrorMessage DeviceInitializeNoDocument()
        {
            return new ErrorMessage("", "", "");
        }

        public void InitializeDeviceForNewFile()
        {
        }

        public int InputAnalogCount()
        {
            return 0;
        }

        public void DeviceShutdown()
        {
        }

        public void Debug_DeviceDialog(Form mainForm)
        {
        }

        public HardWareDetailsI DeviceHardwareDetails()
        {
            // Returns a fresh ECoderDetails from the USB engine's hardware namespace instead of
            // null, so callers always get a details object here.
            return new ralviVoUsbEngine.HardWare.ECoderDetails();
        }

        public string FrontendChannelName(InterfaceFactoryNS.CommonTypes.HardwareClientChannelIndex hChan)
        {
            return "";
        }
        #endregion
    }
}
