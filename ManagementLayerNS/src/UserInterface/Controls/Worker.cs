/*
 * Runs front-end zeroing on one hardware channel and tracks its progress. DoWork passes
 * UpdateStatus to the device as its callback; each callback stores the status and, while Working,
 * the percentage, then returns the flag that StopPressed sets. After the device call returns,
 * OnNeedsUI fires and Worked checks for End_NoError.
 */
using System;
using InterfaceFactoryNS;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.HardWare;

namespace ManagementLayerNS.UserInterface.Controls
{
    public class Worker
    {
        public event EventHandler<EventArgs> OnNeedsUI;
        public bool StopButtonHit;
        private readonly HardwareClientChannelIndex mChan;
        private readonly DeviceInterfaceV2I mUsbInterface;

        public int Percentage;

        Delegates_Status mDelegates_Status;

        public Worker(HardwareClientChannelIndex channel, DeviceInterfaceV2I UsbInterface)
        {
            // -1 means no Working progress has been reported yet.
            Percentage = -1;
            mChan = HardwareClientChannelIndex.HWChannelNotConnected;
            mUsbInterface = UsbInterface;
            mChan = channel;
        }

        public bool Worked()
        {
            return mDelegates_Status == Delegates_Status.End_NoError;
        }

        bool UpdateStatus(Delegates_Status status, int percent)
        {
            mDelegates_Status = status;
            if (status == Delegates_Status.Working)
            {
                Percentage = percent;
            }
            return StopButtonHit;
        }

        public void DoWork()
        {
            mUsbInterface.HardwareCapabilitiesInterface.FrontEnd_Zero_Device(mChan, new UpdateStatusD(UpdateStatus));

            // Raised after FrontEnd_Zero_Device returns, so listeners can read Worked and
            // Percentage.
            OnNeedsUI.Invoke(this, null);
        }

        public void StopPressed()
        {
            StopButtonHit = true;
        }
    }
}
