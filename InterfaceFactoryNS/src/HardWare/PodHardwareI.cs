/*
 * Gives access to a pod's EEPROM contents as an untyped object.
 */
namespace InterfaceFactoryNS.HardWare
{
    public interface PodHardwareI
    {
        object PodEeprom();
    }
}
