/*
 * Opens the modal input-amplifier settings dialog for a channel and reopens it while the dialog
 * returns Retry. The virtual-channel overload finds the hardware channel through a
 * ChannelCoordinator on the default settings record, then calls the hardware-channel overload.
 * Each pass shows Potentiostat_InputAmplifier for a Potentiostat_In channel and InputAmplifier
 * otherwise, and marks the channel as inside the sampling dialog while it is open. The next pass
 * uses the channel the dialog names in nextWindow2Load.
 */
using InterfaceFactoryNS.HardWare;
using ManagementLayerNS.Channel_Management;
using HardWareSettings;
using InterfaceFactoryNS.CommonTypes;
using System.Drawing;
using System.Windows.Forms;
using RalvivoCommon;

namespace ManagementLayerNS.UserInterface.HardWareDialogs.InputAmplifier
{
    public class ShowInputAmplifier
    {
        public static System.Windows.Forms.DialogResult OpenCorrectFrontEndDialog(IManagementObjectCollection storage,VirtualChannelIndex openFromChannel)
        {
            ChannelCoordinatorI channelCoordinator = null;
            // virtual channel
            channelCoordinator = new ChannelCoordinator(storage,RecordIndex.DefaultSettingsRecord);

            HardwareClientChannelIndex hClientChannel = channelCoordinator.GetChannelInfo(openFromChannel).HardWareChannel;

            return OpenCorrectFrontEndDialog(storage, hClientChannel, channelCoordinator);


        }
        public static System.Windows.Forms.DialogResult OpenCorrectFrontEndDialog(IManagementObjectCollection storage,HardwareClientChannelIndex hChan, ChannelCoordinatorI channelCoordinator)
        {
            // load the correct dialog based on the channel type
            System.Windows.Forms.DialogResult dr = System.Windows.Forms.DialogResult.Retry;

            HardwareClientChannelIndex hardwareChan = hChan;

            bool firstTime = true;//Reset window position after first time.

            Point browserWindowLocation = new Point();

            // dr starts at Retry, so the loop shows at least one dialog and then repeats only
            // while a dialog returns Retry.
            while (dr == System.Windows.Forms.DialogResult.Retry)
            {
                // Settings and the sampling-dialog flag always use the channel first passed as
                // hChan, while the dialog type and the dialog itself follow hardwareChan, which
                // can change between passes.
                ChannelSettings mySettings = channelCoordinator.Setting(hChan);

                // Without an IeCorderLayer the channel type is not checked and InputAmplifier is
                // shown.
                if (storage.IeCorderLayer!=null && storage.IeCorderLayer.DeviceInterfaceI().HardwareCapabilitiesInterface.GetChannelType(hardwareChan) == FrontEndType.Potentiostat_In)
                {

                    mySettings.SetChannelEnterSamplingDialog(hChan,true);

                    Potentiostat_InputAmplifier pside = new Potentiostat_InputAmplifier(storage, hardwareChan);
                    // From the second pass on, the new dialog opens where the previous one was
                    // when it closed.
                    if (!firstTime)
                    {
                        pside.StartPosition = FormStartPosition.Manual;
                        pside.Location = browserWindowLocation;
                        
                    }
                    dr = pside.ShowDialog();

                    mySettings.SetChannelEnterSamplingDialog(hChan, false);

                    browserWindowLocation = pside.Location;
                    firstTime = false;
                    hardwareChan = pside.nextWindow2Load;
                }
                else
                {

                    InputAmplifier hs = new InputAmplifier(storage,hardwareChan);


                    if (!firstTime)
                    {
                        hs.StartPosition = FormStartPosition.Manual;
                        hs.Location = browserWindowLocation;
                    }
                    mySettings.SetChannelEnterSamplingDialog(hChan, true);
                    
                    dr = hs.ShowDialog();

                    mySettings.SetChannelEnterSamplingDialog(hChan, false);

                    browserWindowLocation = hs.Location;
                    firstTime = false;
                    hardwareChan = hs.nextWindow2Load;
                }
            }
            return dr;

        }
    }
}
