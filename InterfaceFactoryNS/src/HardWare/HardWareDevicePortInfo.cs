namespace InterfaceFactoryNS.HardWare
{
    /// <summary>
    /// One device that can be picked at start-up: where it is attached, its names and its kind.
    /// </summary>
    public class HardWareDevicePortInfo
    {
        /// <summary>
        /// The kind of a device, and what the start-up choices produce: a chosen device is
        /// DeviceConnected, the no-device choice is AnalysisMode and quitting is Quit.
        /// </summary>
        public enum HardWareE
        {
            Unknown, AutoDetect, USB, Serial, AnalysisMode, Quit, DeviceConnected,
            eVirtual = AnalysisMode, Demo = AnalysisMode, eCorderSelectAnalysis = AnalysisMode,
            User_Exited = Quit, eCorderSelectExit = Quit, eCorderSelectAcq = DeviceConnected
        }

        public readonly string mPortName;
        public readonly string mDeviceName;
        public readonly string mRalviVoName;
        public readonly string mUsbAddress;
        public readonly HardWareE mHardWare;

        public HardWareDevicePortInfo(string portName, string deviceName, string ralviVoName, string usbAddress, HardWareE hardWare)
        {
            mPortName = portName;
            mDeviceName = deviceName;
            mRalviVoName = ralviVoName;
            mUsbAddress = usbAddress;
            mHardWare = hardWare;
        }

        public string USBDeivceAddress() => mUsbAddress;

        public bool AreWeSerial() => mHardWare == HardWareE.Serial;

        public bool AreWeConnectedToHardWare() => mHardWare == HardWareE.USB || mHardWare == HardWareE.Serial;
    }
}
