using System;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.QuickSetSettings;
using ManagementLayerNS.Channel_Management;

namespace ManagementLayerNS.Trigger
{
    /// <summary>
    /// Trigger state of one sweep, built from Trigger_Settings: what starts the sweep (the user
    /// or the internal timer at once, an analog channel crossing its level, or the external
    /// trigger bit), where the sweep starts from the trigger, and when it is complete.
    /// </summary>
    public class TriggerDetector : ITriggerDetectorI
    {
        private readonly ECorderSpeed mSpeed;
        private readonly long mStartOffset;
        private long mTriggerStartSample = -1;
        private bool mRecordingStopped;

        public TriggerDetector(ITriggerMethods triggerMethods, int bufferSize, bool firstSweep)
        {
            ScopeTimeSettings timeSettings = triggerMethods.GetSpeedAndTimeForAllChannels();
            var speed = mSpeed = new ECorderSpeed(timeSettings.SpeedIndex);
            RunSampleSizeNeeded = timeSettings.NumberOfSamples;
            TriggerDetectedSampleG = -1;
            ChannelMarkerTriggerStartSampleG = -1;
            // Between sweeps of one run the buffers are reused, so the delay between sweeps is
            // skipped over in samples.
            DelayInSamplesBeforeTrigger = firstSweep ? 0 :
                (long)(Trigger_Settings.Helper_SamplingDelaymilSecondsBetweenSweeps / 1000.0 * speed.SamplesPerSecond);

            Trigger_Settings settings = Trigger_Settings.Settings;
            switch (Trigger_Settings.Helper_TriggerMode)
            {
                case Trigger_Settings.TriggerMode_RangeType.ChannelTrigger:
                    var recVChan = new RecordVChannelIndex(RecordIndex.DefaultSettingsRecord,
                        new VirtualChannelIndex(settings.GetParameters(QSTriggerSettingsKey.TriggerChannelMode, false).GetInt16()));
                    AnalogChanTrigger = new AnalogChannelTrigger(triggerMethods.GetUnitsForVirtualChannel(recVChan),
                        triggerMethods.GetVirtualChannelData(recVChan).HardWareChannelNumber, speed, bufferSize, RunSampleSizeNeeded);
                    mStartOffset = AnalogChanTrigger.OffSetCount;
                    break;
                case Trigger_Settings.TriggerMode_RangeType.ExternalTrigger:
                    triggerMethods.SetTriggerContactMode();
                    short marker = Trigger_Settings.Helper_TriggerMarkerChannel;
                    DigitalTrigger = new DigitalTriggerInfo2(triggerMethods.GetTriggerBit(),
                        marker >= 0 ? triggerMethods.ChannelHardWareUnits(new HardwareClientChannelIndex(marker)) : null,
                        speed, bufferSize, RunSampleSizeNeeded);
                    mStartOffset = DigitalTrigger.OffSetCount;
                    break;
                case Trigger_Settings.TriggerMode_RangeType.InternalTrigger:
                    mTriggerStartSample = (long)(settings.GetParameters(QSTriggerSettingsKey.Time_InternalTimer, false)
                        .GetTimeSpan().TotalSeconds * speed.SamplesPerSecond);
                    break;
                default:
                    mTriggerStartSample = 0;
                    break;
            }
        }

        public bool AreWeLookingForDigitalTrigger => DigitalTrigger != null;

        public bool TriggerDetected => mTriggerStartSample != -1;

        public long RunSampleSizeNeeded { get; }

        /// <summary>
        /// -1 until the trigger is seen. The position the detectors hand in is moved by the start
        /// offset (after or before the trigger) the first time, and never before the sweep start.
        /// </summary>
        public long TriggerStartSample
        {
            get => mTriggerStartSample;
            set
            {
                if (mTriggerStartSample == -1 && value >= 0)
                {
                    if (DigitalTrigger != null)
                        ChannelMarkerTriggerStartSampleG = value;
                    value = Math.Max(0, value + mStartOffset);
                }
                mTriggerStartSample = value;
            }
        }

        public long DelayInSamplesBeforeTrigger { get; }

        public long TriggerMarkerSamplePoint => TriggerDetectedSampleG;

        public long TriggerDetectedSampleG { get; set; }

        public long ChannelMarkerTriggerStartSampleG { get; private set; }

        public IDigitalTriggerInfo DigitalTrigger { get; }

        public IAnalogChannelTrigger AnalogChanTrigger { get; }

        public IChannelBufferI<bool> DigtialBit { get; set; }

        /// <summary>The time of the sweep's first sample, from the time the engine started.</summary>
        public DateTime UpdateStartTime(DateTime startTime)
        {
            return TriggerDetectedSampleG > 0 ? startTime.AddSeconds(TriggerDetectedSampleG * mSpeed.SampleIntervalInSeconds) : startTime;
        }

        public void Update_trigger_state(bool collectedDone)
        {
            AllDoneForCurrentSweep = collectedDone || mRecordingStopped;
        }

        public void RecordingHasStopped()
        {
            mRecordingStopped = true;
            AllDoneForCurrentSweep = true;
        }

        public bool AllDoneForCurrentSweep { get; private set; }
    }
}
