/*
 * Declares the channel queries a recording device answers: which hardware it is, its analog input
 * count, front-end names and types per channel, input and output driver capabilities, stimulus
 * gain and marker channel.
 */
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.Settings;


namespace InterfaceFactoryNS.HardWare
{
    /// <summary>
    /// Most is hardware independ, external devices will have a different interface
    /// </summary>

    public interface EDAQDeviceI
    {
        HardWareDevicePortInfo.HardWareE EcorderHardwareDevice {get;}
        short AnalogInputChannelsCount{get;}

        string[]                    FrontEndStringList();
        string                      HardwareChannelName(HardwareClientChannelIndex hChan);
        FrontEndType GetFrontEndType(HardwareClientChannelIndex hChan);
        DriverCapabilitiesI         GetDriverCapabilities(HardwareClientChannelIndex hChan);
        void SetStimGain(HardwareClientChannelIndex hChan, RalvivoCommon.GainValue gain);

        short OutPut_MarkerChannel();
        /// <summary>
        /// OutPutInterfaceI declares the same signature, so one public method on a class that
        /// implements both satisfies both.
        /// </summary>
        DriverCapabilitiesI GetOutPut_DriverCapabilities(HardwareClientChannelIndex hChan);
    }
}
