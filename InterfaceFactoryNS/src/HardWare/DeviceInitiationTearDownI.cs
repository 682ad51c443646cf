/*
 * Declares starting a device with or without recording settings, preparing it for a new file, and
 * shutting it down.
 */
using System.Windows.Forms;

using InterfaceFactoryNS.Settings;

namespace InterfaceFactoryNS.HardWare
{
	public interface DeviceInitiationTearDownI
	{
		ErrorMessage DeviceInitializeWithDocument(IRecordingSettings runningSettings);
		ErrorMessage DeviceInitializeNoDocument();
		void InitializeDeviceForNewFile();
		void DeviceShutdown();
		void Debug_DeviceDialog(Form mainForm);
	}
}
