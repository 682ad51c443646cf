/*
 * Lists hardware states; NotConnectedE is zero, the default for new fields.
 */
namespace InterfaceFactoryNS.Settings
{
    public enum HardwareStateE
    {
        NotConnectedE,
        ReadyE,
        SamplingE,
        ErrorE
    }
}
