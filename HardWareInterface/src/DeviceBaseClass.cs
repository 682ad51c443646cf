/*
 * Base for device interfaces that supplies default answers: null sampling, output, digital and
 * settings interfaces, an empty attached-device list, "-1" for free memory and a fresh
 * ECoderDetails. Subclasses must provide the setup and shutdown object and the analog-input
 * interface. SelectDevice stores port info that ConnectedDevice later returns. HardWareSelector
 * calls SelectDevice right after creating a device and reads ConnectedDevice back during
 * initialization.
 */
using System.Collections.Generic;
using InterfaceFactoryNS;
using InterfaceFactoryNS.HardWare;

using ralviVoUsbEngine.HardWare;

namespace HardWareInterface
{
    public abstract class DeviceBaseClass : DeviceInterfaceV2I, ConnectedDeviceInfoI
    {
        /// <summary>
        /// Null until SelectDevice is called, so ConnectedDevice is null before that.
        /// </summary>
        private HardWareDevicePortInfo mDeviceSelected;


        #region DeviceInterfaceI

        public virtual SamplingI SamplingInterface => null;

        public abstract DeviceInitiationTearDownI DeviceInitiationTearDown { get; }

        public abstract AnalogInputI HardwareCapabilitiesInterface { get; }


        public virtual OutPutInterfaceI AnalogOutputInterface => null;

        public virtual DigitalInterfaceI DigitalInterface => null;

        public virtual SettingI GetSettings => null;

        public virtual List<HardWareDevicePortInfo> GetListOfAttachedDevices(bool ralviVoDevicesOnly)
        {
            return new List<HardWareDevicePortInfo>();
        }

        public virtual void SelectDevice(HardWareDevicePortInfo device)
        {
            mDeviceSelected = device;
        }
        #endregion

        #region ConnectedDeviceInfoI
        public HardWareDevicePortInfo ConnectedDevice => mDeviceSelected;

        public HardWareDetailsI DeviceHardwareDetails()
        {
            return new ECoderDetails();
        }

        public virtual string GetFreeMemory()
        {
            return "-1"; // Default value for unknown free memory; (-1 negative flag)
        }

        public KeyValuePair<string, string>[] GetOEMInformationFromResource()
        {
            return null;
        }

        public string SerialNumber { get; set; }
        #endregion
    }
}
