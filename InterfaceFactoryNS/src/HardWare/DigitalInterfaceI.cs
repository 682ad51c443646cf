/*
 * Declares digital input and output access: reading and setting output bits as BitsClass, reading
 * input bits and configuration, and a contact-power query.
 */
using InterfaceFactoryNS.CommonTypes;

namespace InterfaceFactoryNS.HardWare
{
    public interface DigitalInterfaceI
    {
        BitsClass DigitalOutPut_CurrentState();
        void DigitalOutPut_SetBitState(BitsClass bits);
        BitsClass DigitalInPut_GetCurrentValue();
        bool ContactPowerEnabled(bool contactClosureMode);
        DigitalInputStatus DigitalInPut_GetCurrentConfiguration();
    }
}
