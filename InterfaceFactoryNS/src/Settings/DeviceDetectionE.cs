/*
 * Lists hardware search options; ComPortDeviceE is zero, the default value.
 */
namespace InterfaceFactoryNS.Settings
{
    public enum DeviceDetectionE
    {
        ComPortDeviceE,
        USBDeviceE,
        AnalysisModeE,
        SearchForAllDevicesE
    }
}
