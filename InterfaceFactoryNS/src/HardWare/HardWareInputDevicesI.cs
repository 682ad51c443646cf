/*
 * Names the kinds of front end a hardware channel can report, and declares the channel-level calls
 * for such front ends: range lists, zeroing, updates, excitation frequency, reference channel and
 * pod lookup.
 */
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.Settings;

namespace InterfaceFactoryNS.HardWare
{
    public enum FrontEndType
    {
        /// <summary>
        /// NotConected is the first member, so a default FrontEndType value is NotConected.
        /// </summary>
        NotConected,
        eCorderInput,
        eCorderOutPut,
        IsoPod,
        C4DDevice,
        QuadPH,
        QuadT,
        DualPicostatI,
        DualPicostatE,
        Potentiostat_In,
        QuadStat,
        Potentiostat_Out,
        Potentiostat_ER467
    }


    public interface FrontEndsDevicesI : EDAQDeviceI
    {
        //Hardware calls

        uint [] C4D_ExcitationAmplitudeRangeList(HardwareClientChannelIndex hChan);
        uint[] C4D_ExcitationFrequencyRanges(HardwareClientChannelIndex hChan);
   
        /// <summary>
        /// Zeroing comes in two overloads: this one reports through the callback and returns a
        /// bool, and the other returns a double.
        /// </summary>
        bool        FrontEnd_Zero_Device(HardwareClientChannelIndex hChan, UpdateStatusD callBack);
        double      FrontEnd_Zero_Device(HardwareClientChannelIndex hChan);
        /// <summary>
        /// SamplingI declares the same signature, so one public method on a class that implements
        /// both interfaces satisfies both.
        /// </summary>
        void        Frontend_Update(HardwareClientChannelIndex hChan, bool sampling);

        void        C4D_SetExcitationFrequency(float freqLevel);
        void        C4D_SetDeviceReferenceChannel(HardwareClientChannelIndex hChan);

        PodHardwareI Pod_Device_GetDevice(HardwareClientChannelIndex hChan);
    }
}
