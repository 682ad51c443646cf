/*
 * Chooses which device interface the application talks to and brings it up. FindAttachedDevices
 * gathers serial and USB devices into a DeviceSelector dialog, connects on its own when one device
 * is found, and otherwise lets the user pick. The pick, analysis mode or quit is turned into a
 * HardWareE result. The chosen interface is kept in mDeviceInterface, with its port info already
 * passed to SelectDevice. Device_Initialize must be called after that to run the device's setup
 * and announce that it is done.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using C4DInterface;
using C4DSerialLib;
using RalvivoCommon;
using ralviVoUsbEngine;
using ralviVoUsbEngine.Device.FrontEnds.C4D;
using ralviVoUsbEngine.HardWare;
using HardWareInterface.Window;
using InterfaceFactoryNS;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.HardWare;
using InterfaceFactoryNS.Settings;

namespace HardWareInterface
{
    public class HardWareSelector : HardWareInterfaceI
    {
        #region Data Structures
        private enum DeviceState : int
        {
            ComPort = 0,
            USBPort = 1,
            AnalysisMode = 2,
            Quit = 3
        }

        #endregion

        /// <summary>
        /// Null until FindAllDevicesDialog picks a device or analysis mode; GetDeviceInterface,
        /// Device_Initialize and Debug_DeviceDialog all read it.
        /// </summary>
        DeviceInterfaceV2I mDeviceInterface = null;

        public HardWareSelector() { }

        public DeviceInterfaceV2I GetDeviceInterface()
        {
            return mDeviceInterface;
        }

           

        /// <summary>
        /// Finds the attached devices and lets the user pick one
        /// if there is more than one.
        /// </summary>
        /// <returns>DeviceConnected for a chosen device, otherwise AnalysisMode or Quit</returns>
        public HardWareDevicePortInfo.HardWareE
            FindAttachedDevices(Form parent, // usually the main window form
                                IRecordingSettings runningSettings, out string name)
        {
            bool lookForCOMPorts = false;
            bool lookForUSBDevices = false;

            name = "";

            switch (runningSettings.FindWhichHardWareAtStartUp)
            {
                case DeviceDetectionE.ComPortDeviceE:
                    lookForUSBDevices = true;
                    break;

                case DeviceDetectionE.USBDeviceE:
                    lookForCOMPorts = true;
                    break;

                case DeviceDetectionE.SearchForAllDevicesE:
                    lookForCOMPorts = true;
                    lookForUSBDevices = true;
                    break;
            }

            // Runs the search and selection dialog; quit and analysis mode come back as port info
            // entries carrying those HardWareE values.
            HardWareDevicePortInfo lDeviceSelected = FindAllDevicesDialog(parent);

            name = lDeviceSelected.mRalviVoName;

            // A connected device is reported as DeviceConnected; otherwise the entry's own
            // HardWareE value, such as Quit or AnalysisMode, is passed back.
            return lDeviceSelected.AreWeConnectedToHardWare() ? HardWareDevicePortInfo.HardWareE.DeviceConnected : lDeviceSelected.mHardWare;
        }

        /// <summary>
        /// Fills the dialog with serial devices first and USB devices second, asking each for its
        /// list with true as the argument. The serial probe is closed as soon as its list is taken.
        /// The USB probe is created with an empty address and is used here only for listing.
        /// </summary>
        public void FindAllDevices(DeviceSelector dialog)
        {
            DebugLogging.DebugWriteLine(EventE.CLASS_HARDWARE_INTERFACE,
                                        IssueLevelE.Error_Status_Info,
                                        "FindAllDevices Stating");
            SerialInterface serialInterface = new SerialInterface();
            DeviceInterfaceV2I usbInterface =
                new UsbDeviceInterface("");

            DebugLogging.DebugWriteLine(EventE.CLASS_HARDWARE_INTERFACE,
                                        IssueLevelE.Error_Status_Info,
                                        "FindAllDevices Getting list {0}",
                                        serialInterface == null);

            if (serialInterface != null)
            {
                List<HardWareDevicePortInfo> lShallAllowed =
                    serialInterface
                        .GetListOfAttachedDevices(true);
                dialog.AddDevices(lShallAllowed);
                serialInterface.Close();
            }

            DebugLogging.DebugWriteLine(EventE.CLASS_HARDWARE_INTERFACE,
                                        IssueLevelE.Error_Status_Info,
                                        "FindAllDevices Adding list usb");
            List<HardWareDevicePortInfo> l = null;
            l = usbInterface.GetListOfAttachedDevices(true);
            DebugLogging.DebugWriteLine(EventE.CLASS_HARDWARE_INTERFACE,
                                        IssueLevelE.Error_Status_Info,
                                        "FindAllDevices Adding list");
            dialog.AddDevices(l);
            DebugLogging.DebugWriteLine(EventE.CLASS_HARDWARE_INTERFACE,
                                        IssueLevelE.Error_Status_Info,
                                        "FindAllDevices going");
        }

        /// <summary>
        /// Returns the chosen port info and, along the way, sets mDeviceInterface to match it.
        /// </summary>
        private HardWareDevicePortInfo FindAllDevicesDialog(Form parent)
        {
            DeviceSelector dialog = new DeviceSelector(this, parent);
            FindAllDevices(dialog);

            HardWareDevicePortInfo deviceSelected = null;
            // When the dialog reports a single device, that device is taken without showing the
            // dialog.
            if (dialog.OnlyOneDevice())
            {
                //
                // Auto connect to a single device and continue on
                //
                deviceSelected = dialog.ReturnFirstDevice();
            }
            else
            {
                // Show the list of devices to the User, we need them to select 
                // one.
                dialog.ShowDialog();
                deviceSelected = dialog.PickedDevice();
            }
            // A null pick is decoded from SelectionPicked: -1 means quit and -2 means analysis
            // mode.
            if (deviceSelected is null)
            {
                if (dialog.SelectionPicked() == -1)
                {
                    // Quit leaves mDeviceInterface unchanged, so it may still be null.
                    return new HardWareDevicePortInfo("", "Quit", "Quit", "",
                                                      HardWareDevicePortInfo.HardWareE.Quit);
                }

                if (deviceSelected is null && dialog.SelectionPicked()
                    == -2)
                {
                    // Analysis mode gets a device object with no hardware behind it. Its port info
                    // comes back through ConnectedDevice, so Device_Initialize later rejects it by
                    // its AnalysisMode value.
                    mDeviceInterface = new AnalysisMode();

                    mDeviceInterface
                        .SelectDevice(new HardWareDevicePortInfo("",
                                                                 "Analysis Mode",
                                                                 "Analysis Mode",
                                                                 "",
                                                                 HardWareDevicePortInfo
                                                                     .HardWareE
                                                                     .AnalysisMode));
                    return mDeviceInterface.ConnectedDevice;
                }
            }

            // USB devices get an interface bound to the picked device's address, and serial
            // devices get a new SerialInterface; either way SelectDevice below records the chosen
            // port info on it.
            if (deviceSelected.mHardWare == HardWareDevicePortInfo.HardWareE.USB)
            {
                mDeviceInterface
                    = new UsbDeviceInterface(deviceSelected.USBDeivceAddress());
            }
            else if (deviceSelected.mHardWare
                     == HardWareDevicePortInfo.HardWareE.Serial)
            {
                mDeviceInterface = new SerialInterface();
            }
            else
            {
                DebugAssertError.Assert0EventMessage(EventE.CLASS_HARDWARE_INTERFACE,
                                                     IssueLevelE.
                                                         Level2_Illeagal_operation,
                                                     "Could not find a device");
            }

            mDeviceInterface.SelectDevice(deviceSelected);
            return deviceSelected;
        }

        /// <summary>
        /// we actually connect to the hardware and setup the drivers
        /// </summary>
        /// <returns>the error message, empty if everything works</returns>
        public ErrorMessage Device_Initialize(IRecordingSettings runningSettings)
        {
            // Starts as a default ErrorMessage and is replaced by the device's own initialization
            // result.
            ErrorMessage ErrorCode = new ErrorMessage();
            HardWareDevicePortInfo deviceSelected =
                GetDeviceInterface().ConnectedDevice;

            // No device, analysis mode and quit are all rejected before any hardware is touched.
            if (deviceSelected is null
                || deviceSelected.mHardWare
                == HardWareDevicePortInfo.HardWareE.AnalysisMode
                || deviceSelected.mHardWare
                == HardWareDevicePortInfo
                    .HardWareE.Quit)
            {
                return
                    new ErrorMessage
                    (ErrorMessage.ErrorTypeE.E_SYSTEM,
                     "Tried to Initialize a unsuppored device", "", "");
            }

            // Connect to the hardware and all the setup it needs to talk
            if (deviceSelected.mHardWare
                == HardWareDevicePortInfo.HardWareE.USB)
            {
                // The interface type must match the port kind chosen earlier; a mismatch asserts
                // and returns a system error.
                if (GetDeviceInterface().GetType()
                    != typeof(UsbDeviceInterface))
                {
                    DebugAssertError.Assert0("Assert0()");
                    return
                        new ErrorMessage
                        (ErrorMessage.ErrorTypeE.E_SYSTEM,
                         "Tried to Initialize a unsuppored device", "", "");
                }

                ErrorCode =
                    GetDeviceInterface()
                        .DeviceInitiationTearDown
                        .DeviceInitializeWithDocument(runningSettings);
            }
            else if (deviceSelected.mHardWare
                     == HardWareDevicePortInfo.HardWareE.Serial)
            {
                // Serial devices run the same DeviceInitializeWithDocument call, but without the
                // type check done for USB.
                DeviceInitiationTearDownI dual =
                    GetDeviceInterface()
                        .DeviceInitiationTearDown;
                ErrorCode =
                    dual.DeviceInitializeWithDocument(runningSettings);
            }
            else
            {
                // Any other HardWareE value asserts and returns a system error.
                DebugAssertError.Assert0EventMessage(EventE.APP_START_UP,
                                                     IssueLevelE.Level1_Illeagal_parameter,
                                                     "Device_Initialize::Non usb");
                return new ErrorMessage(
                                        ErrorMessage.ErrorTypeE.E_SYSTEM,
                                        "Device not suppored yet", "", "");
            }

            // The start-up dialog waits for the device to report that it is set up.
            if (ErrorCode.NoError())
                NotificationCenterV2.GetNc()?.RegisterEvent(new PowerLabEventMessage(PowerLabUpdateEvent.PowerLabSetUpDoneE, true, Error.S_OK));
            // The error is returned whether or not the set-up event was posted; the notification
            // is skipped when GetNc() returns null.
            return ErrorCode;
        }   

        public void Debug_DeviceDialog(Form mainForm)
        {
            // Forwards to the selected device's setup object, so a device must have been chosen
            // first.
            mDeviceInterface.DeviceInitiationTearDown
                .Debug_DeviceDialog(mainForm);
        }
    }
}
