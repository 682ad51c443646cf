/*
 * Stands in as the device when analysis mode is chosen in HardWareSelector. It supplies a setup
 * and shutdown object that does nothing, and it acts as its own analog-input interface. Every
 * query returns a fixed answer: zero channels, an empty name, a default front-end type, a fresh
 * HardWareUnits, "V" as the units string, and null for capabilities and pod devices, so callers
 * must cope with those nulls.
 */
using InterfaceFactoryNS;
using InterfaceFactoryNS.HardWare;
using InterfaceFactoryNS.CommonTypes;

namespace HardWareInterface
{
    internal class AnalysisMode : DeviceBaseClass, AnalogInputI
    {

        private readonly Analysis_SetupShutdownInterfaceI mAnalysisModeSetupShutdownInterfaceI
            = new Analysis_SetupShutdownInterfaceI();
        public override DeviceInitiationTearDownI DeviceInitiationTearDown => mAnalysisModeSetupShutdownInterfaceI;


        /// <summary>
        /// Returns itself, so the capability queries below answer for the analysis-mode device.
        /// </summary>
        public override AnalogInputI HardwareCapabilitiesInterface => this;

        public int InputAnalogCount()
        {
            return 0;
        }

        public string FrontendChannelName(HardwareClientChannelIndex hChan)
        {
            return "";
        }

        public FrontEndType GetChannelType(HardwareClientChannelIndex hChan)
        {
            return new FrontEndType();
        }

        public DriverCapabilitiesI GetDriverCapabilities(HardwareClientChannelIndex hChan)
        {
            return null;
        }

        public IHardwareUnits ChannelHardWareUnits(HardwareClientChannelIndex hChan)
        {
            return new HardWareUnits();
        }

        public PodHardwareI Pod_Device_GetDevice(HardwareClientChannelIndex hChan)
        {
            return null;
        }

        public string DeviceUnitsTypeString(HardwareClientChannelIndex hChan)
        {
            return "V";
        }

        /// <summary>
        /// Reports false, meaning no zeroing took place, and never calls callBack.
        /// </summary>
        public bool FrontEnd_Zero_Device(HardwareClientChannelIndex hChan, UpdateStatusD callBack)
        {
            return false;
        }
    }
}
