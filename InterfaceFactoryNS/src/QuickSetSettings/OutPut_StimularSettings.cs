/*
 * Holds the stimulator output settings as a factory-loaded QuickSet class. The static constructor
 * registers a prototype built with register set to true, which returns before any setting is
 * added. CreateInstance builds a full object with register set to false, which fills the settings
 * list with sixteen keyed defaults. The static helpers find the live settings object through the
 * hardware channel manager for the first stimulator channel, then read or write single keys on it.
 * The gain methods turn the stored output range into gains through a delegate, but only after
 * SetDelegate has supplied one.
 */
namespace InterfaceFactoryNS.QuickSetSettings
{
    using RalvivoCommon;
    using InterfaceFactoryNS;
    using InterfaceFactoryNS.CommonTypes;
    using InterfaceFactoryNS.HardWare;
    using InterfaceFactoryNS.Settings;

    public class OutPut_StimularSettings : QuickSetBaseClass<QuickSetStimulatorCode<QSStimulatorKey>, QSStimulatorKey>, LoadMyConstructor
    {
        /// <summary>
        /// The values run from 0 in the same order as ModeStrings, so casting a mode to int indexes
        /// its label: Sine is 2, which gives "Sine", and Up_Down_PulseRamp is 4, which gives "Up
        /// and Down".
        /// </summary>
        public enum StimulatorModeE
        {
#pragma warning disable 1591
            Pulse =0,
            Ramp,
            Sine,
            Triangle,
            Up_Down_PulseRamp,
        };

        /// <summary>
        /// KStimOutputLast equals KStimOutput1, so the stimulator range is the single value 0, and
        /// the digital output at -1 lies outside it.
        /// </summary>
        public enum StimOutputChannel
        {
            KDigOutput = -1,                            // -1 Digital Output channel
            KStimOutput1 = 0,               // Stim 1
            KStimOutputLast = KStimOutput1,
        };

        public enum Range_RangeType
        {
            Range_PPM = 0,
            Range_HZ,
            Range_S,
        };
        /// <summary>
        /// Stays null until SetDelegate is called; both gain methods check for null first.
        /// </summary>
        GetGainsDelegate mGetGainsDelegate;

            /// <summary>
            /// The Hz limits are in hertz and the PPM limits in pulses per minute; triangle mode
            /// has higher minimums, 0.00016667 against 1.6667e-05 and 0.01 against 0.001.
            /// </summary>
            public const int Stimulator_kMaxNumPulses = 2000;
            public const int Stimulator_kMaxNumSteps = 2000;
            public const float Stimulator_kMaxDelay = 100.0f;
            public const float Stimulator_kMaxPulseFreqInHzMode = 10000.0f;
            public const float Stimulator_kMaxPulseFreqInHzModeDSP = 200.0f;
            public const float Stimulator_kMinPulseFreqInHzMode = 1.6667e-05f;
            public const float Stimulator_kMinPulseFreqInHzMode_Triangle = 0.00016667f;
            public const int Stimulator_kMaxPulsesPerMinuteInPPM = 240;
            public const float Stimulator_kMinPulsesPerMinuteInPPM = 1.0f / 1000.0f;
            public const float Stimulator_kMinPulsesPerMinuteInPPM_Triangle = 1.0f / 100.0f;
            public const int Stimulator_kMaxStepWidthIn_ms = 1;
            public const int Stimulator_kMaxStepWidthIn_s = 5;
            public const float Stimulator_kMaxOutputScaler = 32000.0f;
            public const double Stimulator_kDefaultFrequency = 1.0;
            public const float Stimulator_kMinFreqDelta = 0.1F;
        
        public static string[] ModeStrings = { "Pulse", "Ramp", "Sine", "Triangle", "Up and Down" };

        /// <summary>
        /// Does nothing by itself, but calling a static member runs the static constructor first,
        /// so the first call registers the class with the factory.
        /// </summary>
        public static bool Load()
        {
            return true;
        }

        public override GUID_ID.MyGuid GUIDForClass()
        {
            return GUID_ID.Guid_StimulatorOutPutSettings;
        }

        static OutPut_StimularSettings()
        {
            Factory.Register(new OutPut_StimularSettings(true));
            DebugAssertError.LogEvent(EventE.Configuration, IssueLevelE.Inform, "OutPut_StimularSettings installed into Factory");
        }

        /// <summary>
        /// Ignores both arguments; each call returns a new, fully populated object.
        /// </summary>
        public override IQuickSetBaseInterface CreateInstance(IQuickSetBaseInterface type, params object[] args)
        {
            return new OutPut_StimularSettings(false);
        }

        // create the object with all QuickSets parameters
        protected OutPut_StimularSettings(bool register = false): base(ClassFunctionIDs.COLnotMySelf)
        {
            // True only for the registration prototype, which keeps an empty settings list.
            if (register)
                return;
            // The type of each default fixes the stored type for its key, so Pulse_Interval and
            // the marker channel are held as short, and the two percentages as float.
            mSettingsList.Add(new DataMType<StimulatorModeE>(StimulatorModeE.Pulse, QSStimulatorKey.Base_StimulatorMode));
            mSettingsList.Add(new DataMType<bool>(false, QSStimulatorKey.Base_StimulatoEnabled));
            mSettingsList.Add(new DataMType<short>(-1, QSStimulatorKey.Base_MarkerChannel));
            mSettingsList.Add(new DataMType<OutPutMode>(OutPutMode.Stimulator_ContinuouslyE, QSStimulatorKey.Base_OutPutMode));
            mSettingsList.Add(new DataMType<short>(0, QSStimulatorKey.Base_OutPut_NumberOfPulses));
            mSettingsList.Add(new DataMType<StartModeE>(StartModeE.Start_WhenRecordingStartsE, QSStimulatorKey.Base_Start_WhenRecordingStarts));
            mSettingsList.Add(new DataMType<float>(0.0f, QSStimulatorKey.Base_Start_Delay_MilSeconds));
            mSettingsList.Add(new DataMType<GainValue>(GainValue.Gain_2v, QSStimulatorKey.Base_Range_OutPutRange));
            mSettingsList.Add(new DataMType<float>(0.0f, QSStimulatorKey.Base_Range_AmplitudePercent));
            mSettingsList.Add(new DataMType<float>(0.0f, QSStimulatorKey.Base_Range_BaseLinePercent));
            mSettingsList.Add(new DataMType<Range_RangeType>(Range_RangeType.Range_HZ, QSStimulatorKey.Range_RangeType));
            mSettingsList.Add(new DataMType<float>(1.0f, QSStimulatorKey.Range_FreqencyRateHZ));
            mSettingsList.Add(new DataMType<float>(50.0f, QSStimulatorKey.Pulse_Duration));
            mSettingsList.Add(new DataMType<short>(0, QSStimulatorKey.Pulse_Interval));
            mSettingsList.Add(new DataMType<StimulatorSourceType>(StimulatorSourceType.FromProc, QSStimulatorKey.Stimulator_Type));
            mSettingsList.Add(new DataMType<GainValue>(GainValue.Gain_10v, QSStimulatorKey.Potentiostat_Applied_Current_UI_Output));
        }

        /// <summary>
        /// Each access asks the channel manager again, and the result is cast with as, so it is
        /// null if that object is not this class; the helpers below use it without a null check.
        /// </summary>
        public static OutPut_StimularSettings GetStimSettings
            => HardwareChannelManager.SetTypeForChan(HardwareClientChannelIndex.StimulatorFirstChannel, FrontEndType.eCorderOutPut, 0) as OutPut_StimularSettings;

        /// <summary>
        /// GetENUM returns the stored mode as an int, which is cast back to the enum.
        /// </summary>
        public static StimulatorModeE Helper_Stimulator_StimulatorMode
        {
            get
            {
                return (StimulatorModeE)GetStimSettings.GetParameters(QSStimulatorKey.Base_StimulatorMode).GetENUM();
            }
            set
            {
                GetStimSettings.SetParameters(QSStimulatorKey.Base_StimulatorMode, value);
            }
        }

        public void SetDelegate(GetGainsDelegate getGainsDelegate) => mGetGainsDelegate = getGainsDelegate;

        /// <summary>
        /// With no delegate this returns the stored output range as is; with one, the delegate is
        /// asked for the ECorder gain, and its byte output is dropped.
        /// </summary>
        public virtual GainValue GetStimulatorGainValue()
        {
            GainValue stimGV = GetParameters(QSStimulatorKey.Base_Range_OutPutRange);

            if (mGetGainsDelegate == null)
                return stimGV;

            mGetGainsDelegate.Invoke(stimGV, out GainValue correctGain, out byte mask, GainWanted.ECorder);
            return correctGain;
        }

        /// <summary>
        /// With no delegate this returns 255; with one, the delegate is asked for both gains, and
        /// only the byte output is returned.
        /// </summary>
        public virtual byte GetFrontEndGainValue()
        {
            GainValue stimGV = GetParameters(QSStimulatorKey.Base_Range_OutPutRange);

            if (mGetGainsDelegate == null)
                return 255;

            mGetGainsDelegate.Invoke(stimGV, out GainValue correctGain, out byte blindGain, GainWanted.BOTH);
            return blindGain;
        }

            public static bool Helper_Stimulator_Enabled => GetStimSettings.GetParameters(QSStimulatorKey.Base_StimulatoEnabled).GetBool();

            public static StimulatorSourceType Helper_Stimulator_StimulatorSourceType
            {
                get
                {
                    return (StimulatorSourceType)GetStimSettings.GetParameters(QSStimulatorKey.Stimulator_Type).GetENUM();
                }
                set
                {
                    GetStimSettings.SetParameters(QSStimulatorKey.Stimulator_Type, value);
                }
            }

            /// <summary>
            /// Both percentages are stored as float with a default of 0.0 and are read back through
            /// GetFloat32.
            /// </summary>
            public static float Helper_Stimulator_Base_Range_AmplitudePercent
            {
                get
                {
                    return GetStimSettings.GetParameters(QSStimulatorKey.Base_Range_AmplitudePercent).GetFloat32();
                }
                set
                {
                    GetStimSettings.SetParameters(QSStimulatorKey.Base_Range_AmplitudePercent, value);
                }
            }

            public static float Helper_Stimulator_Base_Range_BaseLinePercent
            {
                get
                {
                    return GetStimSettings.GetParameters(QSStimulatorKey.Base_Range_BaseLinePercent).GetFloat32();
                }
                set
                {
                    GetStimSettings.SetParameters(QSStimulatorKey.Base_Range_BaseLinePercent, value);
                }
            }



#pragma warning restore 1591
    }
}
