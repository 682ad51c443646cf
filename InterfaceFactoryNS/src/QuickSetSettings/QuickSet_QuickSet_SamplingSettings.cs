/*
 * Defines the trigger and sampling settings: the option enums, fifteen keyed DataMType entries
 * with their defaults, and static Helper properties that read and write them through the factory
 * instance. Its constructor flag works the other way round from the display and menu classes: true
 * leaves the list empty for the registered prototype, while CreateInstance passes false to build
 * the full list.
 */
using System;
using static InterfaceFactoryNS.ApplicationGlobals;
using RalvivoCommon;
using static InterfaceFactoryNS.CommonTypes.DataTimes;
using InterfaceFactoryNS.HardWare;

namespace InterfaceFactoryNS.QuickSetSettings
{
     class TriggerLimits
    {
        public TriggerLimits() { }
    }

    /// <typeparam name="KEY"></typeparam>
    public class QuickSetTriggerSettingsCode<KEY> : QuickSetCode<KEY>
    {
        public QuickSetTriggerSettingsCode(KEY command, object value = null, QuickFlags flags = QuickFlags.kQuickNotSetOptionFlag) : base(command, value, flags)
        {
        }

    }

    public class Trigger_Settings : QuickSetBaseClass<QuickSetTriggerSettingsCode<QSTriggerSettingsKey>, QSTriggerSettingsKey>, LoadMyConstructor
    {
        /// <summary>
        /// provides helper functions to get the current settings for the data unit
        /// </summary>
        /// <returns>Helper::Settings will return instance of data</returns>
        public static Trigger_Settings Settings => ObjectFactoryBank.CreateInstance(GUID_ID.Guid_TriggerSettings, ObjectValueNotUsed) as Trigger_Settings;


        /// <summary>
        /// Returns true after touching the class, which makes the runtime run the static
        /// constructor and register the prototype.
        /// </summary>
        public static bool Load() { return true; }
        public override GUID_ID.MyGuid GUIDForClass()
        {
            return GUID_ID.Guid_TriggerSettings;
        }
 

        /// <summary>
        /// Passing true skips the entries, so the registered prototype has an empty list.
        /// </summary>
        static Trigger_Settings()
        {
            Factory.Register(new Trigger_Settings(true));
            DebugAssertError.LogEvent(EventE.FactoryCall, IssueLevelE.Message, "OutPut_StimularSettings installed into Factory");
        }


        
        /// <summary>
        /// Passing false fills the list, so the returned object holds all fifteen entries with
        /// their defaults.
        /// </summary>
        public override IQuickSetBaseInterface CreateInstance(IQuickSetBaseInterface type, params object[] args)
        {
            return new Trigger_Settings(false);
        }

        public enum TriggerMode
        {
            Normal,
            Contact
        }

        public enum TriggerSlope
        {
            SlopeUp,
            SlopDown
        }

        public enum TriggerStart
        {
            AtEvent,
            PostTrigger,
            PredicateTrigger,
        }

        public enum TriggerMode_RangeType
        {
            ExternalTrigger,
            InternalTrigger,
            UserEvent,
            ChannelTrigger
        }

        public enum TriggerEnd
        {
            User,
            FixedDuration,
            EndofTrigger,
        }

        /// <summary>
        /// Members take the values 0 to 5 in declaration order, from Single to Bench.
        /// </summary>
        public enum SamplingMode
        {
            Single,        // 1 scan (shot)
            Repetitve,     // repetitive scanning  (overlap %)
            Multiple,
            Average,
            Superimpose,
            Bench,         // each pass redraws the trace in place
           
        }


        /// <summary>
        /// With the default false every entry is added; true returns early with an empty list.
        /// Entries are matched by key, so a key used twice would only ever reach its first entry.
        /// </summary>
        protected Trigger_Settings(bool register = false) : base(ObjectValueNotUsed)
        {
            if (register)
                return;

            mSettingsList.Add(new DataMType<TriggerMode_RangeType>(TriggerMode_RangeType.UserEvent, QSTriggerSettingsKey.TriggerMode));
            mSettingsList.Add(new DataMType<Int16>(0, QSTriggerSettingsKey.TriggerChannelMode));
            
            mSettingsList.Add(new DataMType<float>(0, QSTriggerSettingsKey.TriggerChannelThreshold));
            mSettingsList.Add(new DataMType<TriggerSlope>(TriggerSlope.SlopeUp, QSTriggerSettingsKey.Trigger_Slope));

            mSettingsList.Add(new DataMType<TriggerMode>(TriggerMode.Contact, QSTriggerSettingsKey.ExternalContactMode));
            mSettingsList.Add(new DataMType<TimeSpan>(new TimeSpan(0), QSTriggerSettingsKey.Time_InternalTimer));

            mSettingsList.Add(new DataMType<TriggerStart>(TriggerStart.AtEvent, QSTriggerSettingsKey.TriggerMode_Start));
            mSettingsList.Add(new DataMType<TimeSpan>(new TimeSpan(0), QSTriggerSettingsKey.Time_Start));

            mSettingsList.Add(new DataMType<TriggerEnd>(TriggerEnd.User, QSTriggerSettingsKey.TriggerMode_End));
            mSettingsList.Add(new DataMType<TimeSpan>(new TimeSpan(0), QSTriggerSettingsKey.Time_End));

            mSettingsList.Add(new DataMType<Int16>(0, QSTriggerSettingsKey.Stop_Cycling));


            // Defaults to -1, while the other Int16 trigger entries default to 0 or 2.
            mSettingsList.Add(new DataMType<Int16>(-1, QSTriggerSettingsKey.TriggerMarkerChannel));
            mSettingsList.Add(new DataMType<SamplingMode>(SamplingMode.Single, QSTriggerSettingsKey.SamplingMode));
            // The sweep count defaults to 2 and the pause between sweeps to 100, in the unit named
            // by its key.
            mSettingsList.Add(new DataMType<Int16>(2, QSTriggerSettingsKey.SamplingSweepRuns));
            mSettingsList.Add(new DataMType<float>(100, QSTriggerSettingsKey.SamplingDelayMilSecondsBetweenSweeps));
     
        }
        /// <summary>
        /// Calls Reset on each entry in the list, the same loop that ResetSettings runs.
        /// </summary>
        public void Reset()
        {
            foreach (var setting in mSettingsList)
            {
                setting.Reset();
            }
        }

        /// <summary>
        /// Each helper reads one entry through Settings and GetParameters(key), converting enum
        /// entries with GetENUM and a cast. Each setter goes through the base SetParameters, which
        /// builds a new code with Activator.
        /// </summary>
        public static TriggerMode_RangeType Helper_TriggerMode {
            get => (TriggerMode_RangeType)Settings.GetParameters(QSTriggerSettingsKey.TriggerMode).GetENUM();
            set => Settings.SetParameters(QSTriggerSettingsKey.TriggerMode,value);
        }

        public static SamplingMode Helper_SamplingMode
        {
            get => (SamplingMode)Settings.GetParameters(QSTriggerSettingsKey.SamplingMode).GetENUM();
            set => Settings.SetParameters(QSTriggerSettingsKey.SamplingMode,value);
        }

        /// <summary>
        /// Int16 entries are read with GetInt16 rather than through a cast.
        /// </summary>
        public static Int16 Helper_SamplingSweepRuns
        {
            get => Settings.GetParameters(QSTriggerSettingsKey.SamplingSweepRuns).GetInt16();
            set => Settings.SetParameters(QSTriggerSettingsKey.SamplingSweepRuns, value);
        }

        public static float Helper_SamplingDelaymilSecondsBetweenSweeps
        {
            get => Settings.GetParameters(QSTriggerSettingsKey.SamplingDelayMilSecondsBetweenSweeps).GetFloat32();
            set => Settings.SetParameters(QSTriggerSettingsKey.SamplingDelayMilSecondsBetweenSweeps, value);
        }
        

        public static TriggerSlope Helper_TriggerSlope
        {
            get => (TriggerSlope)Settings.GetParameters(QSTriggerSettingsKey.Trigger_Slope).GetENUM();
            set => Settings.SetParameters(QSTriggerSettingsKey.Trigger_Slope, value);
        }

        public static TriggerMode Helper_TriggerContractMode
        {
            get => (TriggerMode)Settings.GetParameters(QSTriggerSettingsKey.ExternalContactMode).GetENUM();
            set => Settings.SetParameters(QSTriggerSettingsKey.ExternalContactMode, value);
        }

        public static Int16 Helper_TriggerMarkerChannel
        {
            get => Settings.GetParameters(QSTriggerSettingsKey.TriggerMarkerChannel).GetInt16();
            set => Settings.SetParameters(QSTriggerSettingsKey.TriggerMarkerChannel, value);
        }

        public static TriggerStart Helper_TriggerMode_Start
        {
            get => (TriggerStart)Settings.GetParameters(QSTriggerSettingsKey.TriggerMode_Start).GetENUM();
            set => Settings.SetParameters(QSTriggerSettingsKey.TriggerMode_Start, value);
        }


    }
}
