/*
 * Detects the trigger point of a recording run and works out how far the data window starts before
 * or after it. The base class turns the trigger start settings into a sample offset when it is
 * built. The analog subclass compares each scaled sample with a threshold taken from the channel's
 * scale span. The digital subclass watches one bit of the digital input word for edges. Both
 * subclasses keep state between calls, so samples must be fed in order to one instance per run.
 * TriggerMethods reaches the device, storage and settings layers through the shared management
 * object collection.
 */
using System;
using RalvivoCommon;
using InterfaceFactoryNS;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.Interfaces;
using InterfaceFactoryNS.QuickSetSettings;
using ManagementLayerNS.Channel_Management;
using QuickSetSettings = InterfaceFactoryNS.QuickSetSettings;

namespace ManagementLayerNS.Trigger
{
    /// <summary>
    /// Computes the start offset in samples from the trigger start settings. BeforeSweep makes it
    /// negative, and the value is clamped to the buffer and collection sizes.
    /// </summary>
    public class TriggerInfo : ITriggerInfo
    {
        /// <summary>
        /// Zero for AtEvent. Otherwise it is below bufferSize and not above samples2CollectPt, and
        /// negated for PredicateTrigger.
        /// </summary>
        public long OffSetCount { get; private set; }

        /// <summary>
        /// Settings are read only here, so a change to the trigger settings after construction does
        /// not affect an existing instance.
        /// </summary>
        public TriggerInfo(ECorderSpeed maxSpeed, Int32 bufferSize, long samples2CollectPt)
        { 
            Trigger_Settings.TriggerStart triggerStart = (Trigger_Settings.TriggerStart)(QuickSetSettings.Trigger_Settings.Settings
                            .GetParameters(QSTriggerSettingsKey.TriggerMode_Start, false)
                            .GetENUM());

            if (triggerStart == Trigger_Settings.TriggerStart.AtEvent)
            {
                OffSetCount = 0;
            }
            else
            {
                // The start time is read only when the mode is not AtEvent.
                TimeSpan t = Trigger_Settings.Settings.GetParameters(QSTriggerSettingsKey.Time_Start,false).GetTimeSpan();


                // Seconds times the sample rate, rounded down. 0.25 s at 1000 samples/s gives 250.
                OffSetCount = (Int32)Math.Floor(t.TotalSeconds * maxSpeed.SamplesPerSecond);
                // An offset that does not fit in the buffer is reset to 0 rather than clamped.
                if (OffSetCount >= bufferSize)
                {
                    DebugAssertError.Assert0("Buffer is too small for TriggerInfo");
                    OffSetCount = 0;
                }

                // Example: an offset of 250 with samples2CollectPt of 100 becomes 100.
                if (OffSetCount > samples2CollectPt)
                {
                    OffSetCount = samples2CollectPt;
                }

                // Negation comes after both limits, so the limits compare the positive count. For
                // example, 100 becomes -100.
                if (triggerStart == Trigger_Settings.TriggerStart.PredicateTrigger)
                {
                    OffSetCount = - OffSetCount;
                }

               
            }
        }
    }

    /// <summary>
    /// Keeps the previous scaled sample between calls, so crossings are found only when samples
    /// arrive in order.
    /// </summary>
    public class AnalogChannelTrigger : TriggerInfo, IAnalogChannelTrigger
    {
        private IVirtualUnits VirtualUnits { get; set; }
        public HardwareClientChannelIndex HardWareChannelTrigger { get; private set; }

        private float AnalogTriggerValue { get; set; }
        private float LastSeenValue { get; set; }
        /// <summary>
        /// A separate flag marks the first sample, because any float, zero included, can be a real
        /// previous value.
        /// </summary>
        private bool LastSeenValueSet { get; set; }

        public  Trigger_Settings.TriggerSlope Slope { get; private set; }
        #region Flags
        /// <summary>
        /// Sets the flag and the value together, so the flag can never be true while the value is
        /// stale.
        /// </summary>
        private void SetLastSeenValue(float value)
        {
            LastSeenValueSet = true;
            LastSeenValue = value;
        }
        #endregion

        /// <summary>
        /// The base constructor runs first and fixes OffSetCount, then the threshold and slope are
        /// read from the same settings store.
        /// </summary>
        public AnalogChannelTrigger(IVirtualUnits virtualUnits, HardwareClientChannelIndex hardWareChannelTrigger, ECorderSpeed speed, Int32 bufferSize, long samples2Collect) : base(maxSpeed: speed,
			bufferSize: bufferSize, samples2CollectPt: samples2Collect)
        {
            VirtualUnits = virtualUnits;
           
            float pct = Trigger_Settings.Settings.GetParameters(QSTriggerSettingsKey.TriggerChannelThreshold,false).GetFloat32();
            Slope = (Trigger_Settings.TriggerSlope)Trigger_Settings.Settings.GetParameters(QSTriggerSettingsKey.Trigger_Slope, false).GetENUM();
            LastSeenValueSet = false;
            HardWareChannelTrigger = hardWareChannelTrigger;
            // The threshold is the percentage applied to the scale span only; the minimum is not
            // added. A range of -10 to 10 at 0.5 gives 10.
            AnalogTriggerValue = (VirtualUnits.MaxVScaleWithUnits - VirtualUnits.MinVScaleWithUnits) * pct;

		}

        /// <summary>
        /// Returns sampleCountG when the signal crosses the threshold in the configured direction,
        /// otherwise the value passed in. The first sample only primes the previous value.
        /// </summary>
        public Int64 ProcessNextSample(Int64 sampleCountG,  float newData, Int64 triggerSampleStart)
        {
            // If VirtualUnits is null, the check below is skipped and the start passed in is
            // returned unchanged.
            DebugAssertError.Assert(VirtualUnits != null, "Assert()");

            if (VirtualUnits != null)
            {
                // The raw value is converted to units so that it is on the same scale as
                // AnalogTriggerValue.
                float tmpData = VirtualUnits.ApplyUnits2RawValue(newData);

                if (LastSeenValueSet == false)
                {
                    SetLastSeenValue(tmpData);
                }
                else
                {
                    // Any slope other than SlopeUp takes the falling branch.
                    if (Slope == Trigger_Settings.TriggerSlope.SlopeUp)
                    {
                        // The previous value is not updated on a crossing, so every later crossing
                        // sample also reports a trigger. The caller stops calling once a start is
                        // set.
                        if (LastSeenValue <= AnalogTriggerValue &&
                            tmpData >= AnalogTriggerValue)
                        {
                            triggerSampleStart = sampleCountG;
                        }
                        else
                        {
                            SetLastSeenValue(tmpData);
                        }
                    }
                    else
                    {
                        // Example: with a threshold of 10, a previous value of 10.4 followed by
                        // 9.8 triggers, while 10.4 followed by 10.1 only stores 10.1.
                        if (LastSeenValue >= AnalogTriggerValue &&
                            tmpData <= AnalogTriggerValue)
                        {
                            triggerSampleStart = sampleCountG;
                        }
                        else
                        {
                            SetLastSeenValue(tmpData);
                        }
                    }
                }
            }

            // This is the caller's own value when there was no crossing or this was the first
            // sample.
            return triggerSampleStart;
        }


    }



    /// <summary>
    /// Holds the bit state of the previous sample, so each call must be given the next sample in
    /// order.
    /// </summary>
    public class DigitalTriggerInfo2 : TriggerInfo, IDigitalTriggerInfo
    {
        /// <summary>
        /// Starts false, which is why early samples are skipped below.
        /// </summary>
        private bool _lastTriggerState;
        
        private short DigitalTriggerBit { get; set; }
        
        private Trigger_Settings.TriggerSlope Slope { get; set; }

        private bool MarkertChannelEnabled { get; set; }

        private HardwareClientChannelIndex MarkerChannel { get; set; }

        private IHardwareUnits MarkerUnits { get; set; }

        /// <summary>
        /// Returns the top of the marker channel's scale, in units.
        /// </summary>
        public float MarkerLevel()
        {
            return MarkerUnits.MaxScaleWithUnits;
        }

        public DigitalTriggerInfo2(DigitalInputStatus bitsStatus, IHardwareUnits markerUnits, ECorderSpeed speed, Int32 bufferSize, long samples2Collect) : base(maxSpeed: speed,
            bufferSize: bufferSize, samples2CollectPt: samples2Collect)
        {
            // The bit index comes from the device's current digital input configuration.
            DigitalTriggerBit = (short)bitsStatus.ExtTrigBit;
            Slope = (Trigger_Settings.TriggerSlope)Trigger_Settings.Settings.GetParameters(QSTriggerSettingsKey.Trigger_Slope, false).GetENUM();
            short marker = Trigger_Settings.Settings.GetParameters(QSTriggerSettingsKey.TriggerMarkerChannel, false).GetInt16();
            // A negative marker index means no marker channel; zero or above names a hardware
            // channel.
            MarkertChannelEnabled = marker >= 0;
            if (MarkertChannelEnabled)
            {
                MarkerChannel = new HardwareClientChannelIndex(marker);
                MarkerUnits = markerUnits;
            }
          }

        /// <summary>
        /// Detects an edge on the configured bit. The result marks an edge even when not searching,
        /// but the start sample is only set once while searching.
        /// </summary>
        public bool ProcessNextDigitalSample(long sampleCountG, ushort item, bool looking, ref long triggerSampleStartRef)
        {
            // Reads the configured trigger bit from the 16-bit input word.
            bool curTrigState = new DigitalBitsClass(item).BitSet(DigitalTriggerBit);
            bool triggerFound = false;
            // Edges before the third sample are ignored, because _lastTriggerState starts false
            // and would report a spurious rising edge.
            if (_lastTriggerState != curTrigState && sampleCountG > 2)
            {
                if (Slope == Trigger_Settings.TriggerSlope.SlopeUp)
                {
                    // Rising edge: the bit changed and is now set.
                    if (curTrigState)
                        triggerFound = true;
                }
                else
                {
                    // Falling edge: the bit changed and is now clear.
                    if(curTrigState == false)
                        triggerFound = true;
                }
            }

            // -1 means no start has been set yet, so once a start is set, later edges leave it
            // unchanged.
            if (looking  && triggerSampleStartRef == -1 && triggerFound)
            {
                triggerSampleStartRef = sampleCountG;
            }

            // Updated on every call, including early samples and calls that are not searching, so
            // the next comparison uses the true previous state.
            _lastTriggerState = curTrigState;

            return triggerFound;



        }

        /// <summary>
        /// True only when a marker channel is configured and it is the given channel.
        /// </summary>
        public bool MarkerChannelEanbled(HardwareClientChannelIndex hwChannel)
        {
            if (MarkertChannelEnabled && MarkerChannel == hwChannel)
            {
                return true;
            }

            return false;

        }

    }

    /// <summary>
    /// Each method passes the call on to a layer of the management object collection; no state is
    /// kept beyond that reference.
    /// </summary>
    public class TriggerMethods : ITriggerMethods
    {
        private readonly IManagementObjectCollection _mManagementObjectCollection;

        public TriggerMethods(IManagementObjectCollection managementObjectCollection)
        {
            _mManagementObjectCollection = managementObjectCollection;

        }
        public ScopeTimeSettings GetSpeedAndTimeForAllChannels()
        {
            // A new coordinator over the default settings record is built on each call.
            return new ChannelCoordinator(_mManagementObjectCollection, RecordIndex.DefaultSettingsRecord).GetSpeedAndTimeForAllChannels();
        }

        public IHardwareUnits ChannelHardWareUnits(HardwareClientChannelIndex index)
        {
            return _mManagementObjectCollection.IeCorderLayer.HardWareSelector.GetDeviceInterface()
                .HardwareCapabilitiesInterface.ChannelHardWareUnits(index);
        }

        public void Reset4NewRun()
        {
           // Resets the record that RunningSettings currently names as the recording record.
           _mManagementObjectCollection.StoragetLayer
               .GetRecord(_mManagementObjectCollection.RunningSettings.RecordingRecord).ReSetForNewRun();
        }

        public void SetTriggerContactMode()
        {
            // Contact power is turned on only in Contact trigger mode, and turned off for every
            // other mode.
            _mManagementObjectCollection.IeCorderLayer.DeviceInterfaceI().DigitalInterface.ContactPowerEnabled( QuickSetSettings.Trigger_Settings.Helper_TriggerContractMode == Trigger_Settings.TriggerMode.Contact);
		}

        public DigitalInputStatus GetTriggerBit()
        {
            // Reads the device's current digital input setup, which DigitalTriggerInfo2 uses for
            // its trigger bit.
            return _mManagementObjectCollection.IeCorderLayer.DeviceInterfaceI().DigitalInterface.DigitalInPut_GetCurrentConfiguration();
        }

        public IVirtualUnits GetUnitsForVirtualChannel(RecordVChannelIndex index)
        {
            // Units come from the document's quick-set settings, which AnalogChannelTrigger needs
            // for its scale span.
            return _mManagementObjectCollection.GetDocumentQuickSet.GetUnitsForVirtualChannel(index);
        }
    

        public IVirtualChannelData GetVirtualChannelData(RecordVChannelIndex index)
        {
          // Gets the stored data of the virtual channel from the storage layer.
          return _mManagementObjectCollection.StoragetLayer.VirtualChannelData(index);
        }
    }
}
