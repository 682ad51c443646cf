/*
 * Groups a connected device into one interface. DeviceInterfaceV2I extends the device-info
 * contract and hands out separate interfaces for setup, analog input, sampling, analog output and
 * digital lines, along with device listing and selection. AnalogInputI answers per-channel
 * questions, each keyed by a HardwareClientChannelIndex.
 */
using System;
using System.Collections.Generic;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.Settings;
using InterfaceFactoryNS.HardWare;

namespace InterfaceFactoryNS.HardWare
{
	/// <summary>
	/// The coupling values are set explicitly, so casting them to int gives 1 and 3.
	/// </summary>
	public enum CouplingModeE { posSingle = 1, differential = 3 };


	public interface DeviceInterfaceV2I : ConnectedDeviceInfoI
	{
		DeviceInitiationTearDownI DeviceInitiationTearDown { get; }
		AnalogInputI HardwareCapabilitiesInterface { get; }
		SamplingI SamplingInterface { get; }
		OutPutInterfaceI AnalogOutputInterface { get; }
		DigitalInterfaceI DigitalInterface { get; }

		/// <summary>
		/// When ralviVoDevicesOnly is true, the list is limited to that family of devices.
		/// </summary>
		List<HardWareDevicePortInfo> GetListOfAttachedDevices(bool ralviVoDevicesOnly);
		void SelectDevice(HardWareDevicePortInfo device);
		HardWareDevicePortInfo ConnectedDevice { get; }
		SettingI GetSettings { get; }

	}

	public interface AnalogInputI
	{
		int InputAnalogCount();
		String FrontendChannelName(HardwareClientChannelIndex hChan);
		//Can also do digital

		bool FrontEnd_Zero_Device(HardwareClientChannelIndex hChan, UpdateStatusD callBack);
		IHardwareUnits ChannelHardWareUnits(HardwareClientChannelIndex hChan);
		string DeviceUnitsTypeString(HardwareClientChannelIndex hChan);
		//This gets the driver capabilities
		FrontEndType GetChannelType(HardwareClientChannelIndex hChan);
		DriverCapabilitiesI GetDriverCapabilities(HardwareClientChannelIndex hChan);
		PodHardwareI Pod_Device_GetDevice(HardwareClientChannelIndex hChan);
	}
}
