/*
 * Reports a connected device's identity: hardware details, serial number, free memory text and OEM
 * key-value pairs.
 */
using System;
using System.Collections.Generic;
using RalvivoCommon;
using InterfaceFactoryNS.CommonTypes;


namespace InterfaceFactoryNS.HardWare
{
	public interface ConnectedDeviceInfoI
	{
		HardWareDetailsI DeviceHardwareDetails();
		String SerialNumber { get; set; }
		String GetFreeMemory();
		KeyValuePair<String, String>[] GetOEMInformationFromResource();
	}
}
