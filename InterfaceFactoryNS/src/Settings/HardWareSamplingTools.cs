/*
 * Limits a requested sampling speed to the hardware maximum, which is given in samples per second
 * at construction.
 */
using InterfaceFactoryNS.CommonTypes;

namespace InterfaceFactoryNS.Settings
{
    public class HardWareSamplingTools : IHardWareSamplingTools
    {
        public HardWareSamplingTools(double maxSamplingSpeed)
        {
            MaxHardwareSupportedSpeed = ECorderSpeed.ECorderSpeedFromSPS(maxSamplingSpeed);
        }

        public ECorderSpeed MaxHardwareSupportedSpeed { get; private set; }

        public ECorderSpeed SpeedRequested(ECorderSpeed speedWanted)
        {
            // A request above the maximum is logged and replaced by the maximum, so with a maximum
            // of 1000 SPS a request for 2000 gets 1000. Equal or lower requests pass through
            // unchanged.
            if (speedWanted.SamplesPerSecond > MaxHardwareSupportedSpeed.SamplesPerSecond)
            {
                RalvivoCommon.DebugAssertError.LogEvent(RalvivoCommon.EventE.Eic_RawBufferUnderrun, RalvivoCommon.IssueLevelE.NoActionAndNoSaving,
                    "Sampling_Prepare2Sample wanted " + speedWanted.SamplesPerSecond.ToString() + " device supports " + MaxHardwareSupportedSpeed.SamplesPerSecond.ToString());
                return MaxHardwareSupportedSpeed;
            }
            return speedWanted;
        }
    }
}
