using System;
using InterfaceFactoryNS.CommonTypes;

namespace ManagementLayerNS.Channel_Management
{
    /// <summary>
    /// The speed and sweep length of all channels as the speed dialogs edit them. SpeedIndex is the speed's
    /// index (also its place in SpeedList); the dirty flags tell SetSpeedAndTimeForAllChannels what to apply.
    /// </summary>
    public class ScopeTimeSettings
    {
        private short mSpeedIndex;
        private int mNumberOfSamples;

        public string[] SpeedString { get; set; }
        public double[] SpeedList { get; set; }
        public HardwareClientChannelIndex AllChannel1 { get; } = new HardwareClientChannelIndex(0);
        public bool SpeedIndexDirty { get; private set; }
        public bool NumberOfSamplesDirty { get; private set; }

        public short SpeedIndex
        {
            get => mSpeedIndex;
            set { SpeedIndexDirty |= value != mSpeedIndex; mSpeedIndex = value; }
        }

        public int NumberOfSamples
        {
            get => mNumberOfSamples;
            set { NumberOfSamplesDirty |= value != mNumberOfSamples; mNumberOfSamples = value; }
        }

        /// <summary>Sweep length in seconds at the selected speed; setting it sets the number of samples.</summary>
        public double Time4Sampling
        {
            get => NumberOfSamples * new ECorderSpeed(SpeedIndex).SampleIntervalInSeconds;
            set => NumberOfSamples = (int)Math.Round(value * new ECorderSpeed(SpeedIndex).SamplesPerSecond);
        }

        public void SpeedIndexForceDirty() => SpeedIndexDirty = true;

        public void ResetDirty() => SpeedIndexDirty = NumberOfSamplesDirty = false;
    }
}
