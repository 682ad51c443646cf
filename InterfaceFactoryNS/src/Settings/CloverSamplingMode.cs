/*
 * Declares sampling modes; ScopeModeE is zero, so it is the default value.
 */
namespace InterfaceFactoryNS.Settings
{
    public enum CloverSamplingMode
    {
        ScopeModeE,
        ChartModeE,

        InputAmplifierE,

        ZeroModeE
    }
}
