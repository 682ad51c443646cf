using InterfaceFactoryNS.CommonTypes;


namespace InterfaceFactoryNS.Settings
{
    /// <summary>
    /// Maps requested sampling speeds onto what the connected hardware can deliver.
    /// </summary>
    public interface IHardWareSamplingTools
    {
        /// <summary>
        /// Upper limit for any speed returned by SpeedRequested.
        /// </summary>
        ECorderSpeed MaxHardwareSupportedSpeed { get; }

        /// <summary>
        /// Based on what was requested find the hardware compatable speed
        /// </summary>
        ECorderSpeed SpeedRequested(ECorderSpeed speedWanted);


    }
}
