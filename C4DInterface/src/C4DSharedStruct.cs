/*
 * Holds the identity of one device: its port, friendly name, USB flag and id. These are exposed
 * through the IC4DSharedStructI accessors Id, Name and ComPort.
 */
using C4dUsblib;

namespace C4DInterface
{
    public class C4DSharedStruct : IC4DSharedStructI
    {
        public string MId;
        public string MComPort;
        public string MFriendlyName;
        public bool MAvailable;
        public bool MUsb;

        public C4DSharedStruct(string port, string friendlyName, bool usb, string id)
        {
            MComPort = port;
            MFriendlyName = friendlyName;
            MUsb = usb;
            MId = id;
            // Each new entry starts marked unavailable, since the constructor takes no
            // availability argument.
            MAvailable = false;
        }

        #region IC4DSharedStructI Members

        public string Id()
        {
            return MId;
        }
        public string Name()
        {
            return MFriendlyName;
        }
        public string ComPort()
        {
            return MComPort;
        }

        #endregion
    }
}
