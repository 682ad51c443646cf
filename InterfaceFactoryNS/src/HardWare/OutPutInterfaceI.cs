/*
 * Declares the analog output and stimulator calls: the output gain list, the voltage and gain
 * update, reading and updating stimulator settings with a StimulatorFlagsE, an active check, a
 * real-time refresh and the output driver capabilities.
 */
using System.Collections.Generic;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.QuickSetSettings;
using RalvivoCommon;

namespace InterfaceFactoryNS.HardWare
{
    public interface OutPutInterfaceI
    {
        List<GainValue> Analog_OutPut_Gains();
        bool Analog_OutPut_Update_VoltageAndGain();
        OutPut_StimularSettings Analog_StimulatorSettings();
        void Analog_Update_StimulatorSettings(StimulatorFlagsE flag);
        bool Analog_Stimulator_Active();
        void Analog_Stimulator_Update_RealTime();
        void UpdateFrontEnd();
        DriverCapabilitiesI GetOutPut_DriverCapabilities(HardwareClientChannelIndex hChan);

    }
}
