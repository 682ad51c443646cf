/*
 * Maps each front-end type to an identifier and to a settings object, and gives per-channel
 * accessors that read or write keyed values on that channel's HardWareChannelBaseSettings. Every
 * ChannelSettings accessor looks the channel up again through HardwareChannelManager, so the class
 * keeps no per-channel state of its own, and the C4D subclass adds accessors for C4D-specific
 * keys. DriverCapabilities describes what a channel's driver offers: a gain range, a gain list,
 * filter frequencies and device mode. It also turns these into display strings and a selected
 * index for drop-down lists. HardWareChannelBaseSettings seeds a default entry for each common key
 * when it is built, and exposes gain, speed and filter accessors over those keys.
 */
using System;
using System.Collections.Generic;
using RalvivoCommon;
using InterfaceFactoryNS;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.HardWare;
using InterfaceFactoryNS.QuickSetSettings;
using InterfaceFactoryNS.Settings;

namespace HardWareSettings
{
    /// <summary>
    /// Front-end settings facade; the base class itself serves eCorder inputs, and the subclasses
    /// differ only in their identifier and extra accessors.
    /// </summary>
    public class ChannelSettings
    {
        /// <summary>
        /// Subclasses override this to return the same identifier that GetGuid gives for their own
        /// front-end type, so an object's identifier and its factory type agree.
        /// </summary>
        public virtual GUID_ID.MyGuid GuidForClass()
        {
            return GetGuid(FrontEndType.eCorderInput);
        }

        /// <summary>
        /// Unlike Settings, which returns null for an unhandled type, this reports the unknown type
        /// through the assert and still returns the unused-settings identifier, so callers always
        /// get a value.
        /// </summary>
        public static GUID_ID.MyGuid GetGuid(FrontEndType type)
        {
            switch (type)
            {
                // ECorder
                case FrontEndType.eCorderInput:
                    return GUID_ID.Guid_ECorderInputChannelSettings;

                // C4D
                case FrontEndType.C4DDevice:
                    return GUID_ID.Guid_C4DFrontEndKeySettings;

                // Biological Amplifer
                case FrontEndType.Potentiostat_In:
                    return GUID_ID.Guid_PotentiostatEndKeySettings;

                // Isolated pod input (no gain) 
                case FrontEndType.IsoPod:
                    return GUID_ID.Guid_PodInputFrontEndsSettings;

                // Unknown Settings
                default:
                    // If the value is not a named member of FrontEndType, Enum.GetName yields null
                    // and the message ends right after the colon.
                    DebugAssertError.Assert0("No id from type: " + Enum.GetName(typeof(FrontEndType), type));
                    return GUID_ID.Guid_UnUsed_Settings;
            }
        }

        /// <summary>
        /// Returns a plain ChannelSettings, which is what Settings builds for eCorderInput.
        /// </summary>
        public static ChannelSettings GetEcorderSettings()
        {
            return Settings(FrontEndType.eCorderInput);
        }

        public static C4DSettings GetC4DSettings()
        {
            // The cast holds because Settings builds a C4DSettings for this type; each call
            // returns a new object.
            return (C4DSettings) Settings(FrontEndType.C4DDevice);
        }

        public static IsoPodsSettings GetIsoPodsSettings()
        {
            return (IsoPodsSettings) Settings(FrontEndType.IsoPod);
        }

		public static Potentiostat GetPotentiostatSettings()
		{
			return (Potentiostat)Settings(FrontEndType.Potentiostat_In);
		}

        /// <summary>
        /// Factory that builds a new object on every call; types without a case give null, so any
        /// caller that chains a call onto the result must pass a handled type.
        /// </summary>
        public static ChannelSettings Settings(FrontEndType type)
        {
            switch (type)
            {
                // C4D
                case FrontEndType.C4DDevice:
                    return new C4DSettings();

                // Biological Amplifier
                case FrontEndType.Potentiostat_In:
                    return new Potentiostat();

                // Isolated pod input (no gain)
                case FrontEndType.IsoPod:
                    return new IsoPodsSettings();

                case FrontEndType.eCorderInput:
                    return new ChannelSettings();

                // Unknown Settings
                default:
                    return null;
            }
        }

        /// <summary>
        /// The as-cast gives null when the manager returns nothing or a different type; the assert
        /// reports it, but the value is returned as is, so every accessor below depends on this
        /// lookup succeeding.
        /// </summary>
        public HardWareChannelBaseSettings GetSettings(HardwareClientChannelIndex channel)
        {
            var wrap = HardwareChannelManager.GetInputSettings(channel) as HardWareChannelBaseSettings;
            DebugAssertError.Assert(wrap != null, "Assert()");
            return wrap;
        }

        /// <summary>
        /// The list returned here is the same form that ReplaySavedState takes, so a snapshot can
        /// be taken and later played back on a channel.
        /// </summary>
        public List<QuickSetCode<QuickSetHardWareKey>> GetCurrentState(HardwareClientChannelIndex channel)
        {
            return GetSettings(channel).GetCurrentState();
        }

        public void ReplaySavedState(HardwareClientChannelIndex channel, List<QuickSetCode<QuickSetHardWareKey>> playBack)
        {
            GetSettings(channel).PlayBackState(playBack);
        }


        public void SetChannelEnabled(HardwareClientChannelIndex channel, bool enabled)
        {
            GetSettings(channel).SetParameters(QuickSetHardWareKey.HardWareChannelEnabled, enabled);
        }

        public bool GetChannelEnabled(HardwareClientChannelIndex channel)
        {
            // The second argument is passed as false, as in the other keyed reads, and the stored
            // value is cast to bool.
            return (bool) (GetSettings(channel).GetParameters(QuickSetHardWareKey.HardWareChannelEnabled, false));
        }

        public void SetChannelEnterSamplingDialog(HardwareClientChannelIndex channel, bool enabled)
        {
            GetSettings(channel).SetParameters(QuickSetHardWareKey.UI_EnterSamplingDialog, enabled);
        }

        public bool GetChannelEnterSamplingDialog(HardwareClientChannelIndex channel)
        {
            return (bool) (GetSettings(channel).GetParameters(QuickSetHardWareKey.UI_EnterSamplingDialog, false));
        }

        /// <summary>
        /// Stores a gain list position under the IsoPod key, not a gain value; this class has no
        /// matching getter.
        /// </summary>
        public void SetGainIndexViaStringIndex4Pods(HardwareClientChannelIndex channel, int index)
        {
            GetSettings(channel).SetParameters(QuickSetHardWareKey.IsoPod_GainStringIndex, index);
        }

        // Setter/Getter: GAINS

        public GainValue GetGainValue(HardwareClientChannelIndex channel)
        {
            // Returns the UI gain, which is kept under a separate key from the hardware gain that
            // GetEcorderGain reads.
            return GetSettings(channel).GetUIGain();
        }

        /// <summary>
        /// With the default selector both the hardware gain and the UI gain are written; see
        /// HardWareChannelBaseSettings.SetGain.
        /// </summary>
        public void SetGainValue(HardwareClientChannelIndex channel, GainValue newGain,
            GainSelector selector = GainSelector.DefaultGainE)
        {
            GetSettings(channel).SetGain(newGain, selector);
        }

        // Setter/Getter: Filter
        public uint GetFilterFreq(HardwareClientChannelIndex channel)
        {
            // Unlike the other getters, this wraps the key in a QuickSetCode with a null value and
            // uses the one-argument overload.
            return (uint) GetSettings(channel)
                .GetParameters(new QuickSetCode<QuickSetHardWareKey>(QuickSetHardWareKey.FilterFreqValue, null));
        }

        public void SetFilterFreq(HardwareClientChannelIndex channel, uint filterValueHz)
        {
            // The key and value travel together in a QuickSetCode, with false passed as the second
            // argument.
            GetSettings(channel)
                .SetParameters(new QuickSetCode<QuickSetHardWareKey>(QuickSetHardWareKey.FilterFreqValue, filterValueHz), false);
        }

        public void SetDiffInputMode(HardwareClientChannelIndex channel, CouplingModeE diffInputMode)
        {
            GetSettings(channel).SetParameters(QuickSetHardWareKey.InputCoupling,  diffInputMode);
        }

        public CouplingModeE GetDiffInputMode(HardwareClientChannelIndex channel)
        {
            // The stored coupling is read through GetENUM and then cast back to CouplingModeE.
            return (CouplingModeE)GetSettings(channel).GetParameters(QuickSetHardWareKey.InputCoupling, false).GetENUM();
        }

        // mains filter
        public void SetMainsFilter(HardwareClientChannelIndex channel, bool filterChecked)
        {
            GetSettings(channel).SetParameters(QuickSetHardWareKey.MainsFilterEnabled, filterChecked);
        }

        public bool MainsFilterEnabled(HardwareClientChannelIndex channel)
        {
            return (bool) (GetSettings(channel).GetParameters(QuickSetHardWareKey.MainsFilterEnabled, false));
        }

        // Setter/Getter: Invert
        public void SetInvert(HardwareClientChannelIndex channel, bool invertChecked)
        {
            GetSettings(channel).SetParameters(QuickSetHardWareKey.DataInvertEnabled, invertChecked);
        }

        public bool InvertEnabled(HardwareClientChannelIndex channel)
        {
            return (bool) (GetSettings(channel).GetParameters(QuickSetHardWareKey.DataInvertEnabled, false));
        }

        // Setter/Getter: Antialias
        public void SetAntiAliasEnabled(HardwareClientChannelIndex channel, bool antiAliasOn)
        {
            GetSettings(channel).SetParameters(QuickSetHardWareKey.AntiAliasEnabled, antiAliasOn);
        }

        public bool AntiAliasEnabled(HardwareClientChannelIndex channel)
        {
            return (bool) (GetSettings(channel).GetParameters(QuickSetHardWareKey.AntiAliasEnabled, false));
        }

        // Setter/Getter ACCoupling
        public void SetACCouplingEnabled(HardwareClientChannelIndex channel, bool acCouplingOn)
        {
            GetSettings(channel).SetParameters(QuickSetHardWareKey.ACCouplingEnabled, acCouplingOn);
        }

        public bool GetACCouplingEnabled(HardwareClientChannelIndex channel)
        {
            return (bool) (GetSettings(channel).GetParameters(QuickSetHardWareKey.ACCouplingEnabled, false));
        }

        public void SetSpeed(HardwareClientChannelIndex channel, ECorderSpeed speed)
        {
            // Speed is a property on the base settings backed by the SpeedIndexV2 key.
            GetSettings(channel).Speed = speed;
        }

        public ECorderSpeed GetSpeed(HardwareClientChannelIndex channel)
        {
            return GetSettings(channel).Speed;
        }
    }

    /// <summary>
    /// C4D  front end settings            
    /// </summary>
    public class C4DSettings : ChannelSettings
    {
        // GUID:
        public override GUID_ID.MyGuid GuidForClass()
        {
            // Matches GetGuid(FrontEndType.C4DDevice).
            return GUID_ID.Guid_C4DFrontEndKeySettings;
        }

        // c4d version.
        
        public byte C4D_GetVersion(HardwareClientChannelIndex channel)
        {
            // The version is read back as a byte through GetByte rather than by a cast.
            return (GetSettings(channel)
                .GetParameters(QuickSetHardWareKey.C4D_Version, false)).GetByte();
        }                                                                 

        // Offset raw value
        public void C4D_SetOffSetRawValue(HardwareClientChannelIndex channel, ulong offset)
        {
            GetSettings(channel).SetParameters(QuickSetHardWareKey.C4D_OffSetRawValue, offset);
        }   
        /// <summary>
        /// Reads back the value stored by C4D_SetOffSetRawValue.
        /// </summary>
        public ulong C4D_GetSetOffSetRawValue(HardwareClientChannelIndex channel)
        {
            return (ulong)(GetSettings(channel).GetParameters(QuickSetHardWareKey.C4D_OffSetRawValue, false));
        }

        public void C4D_SetOffSetPercent(HardwareClientChannelIndex channel, ulong offset)
        {
            GetSettings(channel).SetParameters(QuickSetHardWareKey.C4D_OffSetPercent, offset);
        }
        public ulong C4D_GetSetOffSetPercent(HardwareClientChannelIndex channel)
        {
            return (ulong)(GetSettings(channel).GetParameters(QuickSetHardWareKey.C4D_OffSetPercent, false));
        }
       
        public void C4D_SetFilterFreqencyIndex(HardwareClientChannelIndex channel, uint frequencyIndex)
        {
            // Stores the index under the same FilterFreqValue key that the base SetFilterFreq uses
            // for a frequency in Hz, so on a C4D channel both accessors name one stored value.
            GetSettings(channel).SetParameters(QuickSetHardWareKey.FilterFreqValue, frequencyIndex);
        }
        public uint C4D_GetFilterFreqencyIndex(HardwareClientChannelIndex channel)
        {
            return (uint)(GetSettings(channel).GetParameters(QuickSetHardWareKey.FilterFreqValue, false));
        }       

        public void C4D_SetExcitationAmplitudPercent(HardwareClientChannelIndex channel, float amplitudePercent)
        {
            GetSettings(channel).SetParameters(QuickSetHardWareKey.C4D_ExcitationAmplitudePercent, amplitudePercent);
        }
        public float C4D_GetExcitationAmplitudePercent(HardwareClientChannelIndex channel)
        {
            // The excitation amplitude is stored and read as a float percentage.
            return (float)(GetSettings(channel).GetParameters(QuickSetHardWareKey.C4D_ExcitationAmplitudePercent, false));
        }
     
        // ExcitationFrequencyValue:
        public void C4D_SetExcitationFrequencyValue(HardwareClientChannelIndex channel, float frequency)
        {
            GetSettings(channel).SetParameters(QuickSetHardWareKey.C4D_ExcitationFrequencyValue, frequency);
        }
        public float C4D_GetExcitationFrequencyValue(HardwareClientChannelIndex channel)
        {
            return (float)(GetSettings(channel).GetParameters(QuickSetHardWareKey.C4D_ExcitationFrequencyValue, false));
        }
        // Gain
        public void C4D_SetHeadStageGainEnabled(HardwareClientChannelIndex channel, bool enabled)
        {
            GetSettings(channel).SetParameters(QuickSetHardWareKey.C4D_HeadStageGainEnabled, enabled);
        }
        public bool C4D_GetHeadStageGainEnabled(HardwareClientChannelIndex channel)
        {
            return (bool)(GetSettings(channel).GetParameters(QuickSetHardWareKey.C4D_HeadStageGainEnabled, false));
        }
      
        /// <summary>
        /// The reference channel is stored as an Int16 and read back through GetInt16.
        /// </summary>
        public void C4D_SetET128_ReferenceChannel(HardwareClientChannelIndex channel, Int16 refChan)
        {
            GetSettings(channel)
                .SetParameters(QuickSetHardWareKey.C4D_ET128_ReferenceChannel, refChan);
        }

        public Int16 C4D_GetET128_ReferenceChannel(HardwareClientChannelIndex channel)
        {
            return (GetSettings(channel)
                .GetParameters(QuickSetHardWareKey.C4D_ET128_ReferenceChannel, false)).GetInt16();
        }
    }

    /// <summary>
    /// Potentiostat front end; adds only its own identifier.
    /// </summary>
    public class Potentiostat : ChannelSettings
    {
        public override GUID_ID.MyGuid GuidForClass()
        {
            return GUID_ID.Guid_PotentiostatEndKeySettings;
        }
    }

    /// <summary>
    /// Isolated pod front end; adds only its own identifier, and its gain-position key is written
    /// through the base SetGainIndexViaStringIndex4Pods.
    /// </summary>
    public class IsoPodsSettings : ChannelSettings
    {
        public override GUID_ID.MyGuid GuidForClass()
        {
            return GUID_ID.Guid_PodInputFrontEndsSettings;
        }
    }

} // End HardWareSettings namespace


// DriverCapabilities 
// * holds the available settings for a given channel:
//   the gain range, available gains and filter values.
namespace HardWareSettings
{
    /// <summary>
    /// Base for per-driver capability descriptions; derived drivers supply the front-end type,
    /// input name, identifier and output update.
    /// </summary>
    public abstract class DriverCapabilities : DriverCapabilitiesI
    {
        /// <summary>
        /// Set through SetDeviceMode; NotSet until that is called.
        /// </summary>
        public enum DeviceMode
        {
            NotSet,
            VoltageE,
            CurrentE
        }

        public byte Version { get; protected set;  }

        /// <summary>
        /// Starts as HWChannelNotConnected from the constructor.
        /// </summary>
        protected HardwareClientChannelIndex HwChan { get; set; }

        /// <summary>
        /// Holds an explicit gain list; null makes the AvailableGains getter build one from the
        /// gain range.
        /// </summary>
        private GainValue[] _mAvailableGains;

        public DeviceMode PotDeviceMode { get; private set;  }

        // Gain range for this channel
        public virtual GainValue MinGain { get; protected set; }

        public virtual GainValue MaxGain { get; protected set; }
        public bool HG_Gain { get; set; }

        // set in driver. GetAvailableGainsNames uses this.
        public virtual GainValue[] AvailableGains
        {
            // When no list has been set, this walks GainValueE from MaxGain's position to
            // MinGain's position inclusive, so larger gains come first. For example, with MaxGain
            // at position 2 and MinGain at 5, it returns the four values at positions 2 to 5. If
            // MaxGain sits after MinGain, the array is empty. The result is not stored, so each
            // read rebuilds it.
            get
            {
                /* As the Potentiostat can literally host every permutation of 
                 * front end this is a lazy evaluation of GetAvailableGainsNames if needed. 
                 * Every other driver should explicitly override GetAvailableGainsNames
                 */
                if (_mAvailableGains != null)
                    return _mAvailableGains;

                var list = new List<GainValue>();
                var all = Enum.GetValues(typeof(GainValueE));

                for (int index = EnumTool<GainValueE>.GetIndexOfEnumValue((GainValueE)MaxGain);
                    index <= EnumTool<GainValueE>.GetIndexOfEnumValue((GainValueE)MinGain);
                    index++)
                {
                    list.Add((GainValue)((GainValueE)all.GetValue(index)));
                }

                return list.ToArray();
            }

            set
            {
                // Setting null turns the range-based fallback back on.
                _mAvailableGains = value;
            }
        }
        

        /// <summary>
        /// This function returns the strings of available gains and a index variable for the
        /// gain that should be picked. The driver must choose a default highest state. One might also use argument
        /// QuickSetHardWareKey.PhysicalGainValueV2(definedIn QuickSetBaseClass) to tell driver to be sneaky about which one is returned.             
        /// Note: Potentiostat only
        /// </summary>
        /// <returns> String list of values to display as text.  The index pick is provided too.</returns>
        public virtual List<string> GetAvailableGainsNames(out int index)
        {
            // The base offers no names and selects index 0; drivers that use this form override
            // it.
            index = 0;
            return null;
        }

        // This needs to be overriden... consider this the front end expects a double and returns a string
        // for drop down list box.
        public virtual List<string> GetAvailableGainsNames()
        {
            // Each indexed read goes back through the AvailableGains getter, which rebuilds the
            // array on every access when no explicit list is set.
            int count = AvailableGains != null ? AvailableGains.Length : 0;

            var availableGains = new List<string>();
            for (int i = 0; i < count; i++)
            {
                // Invariant culture keeps '.' as the decimal point, so 0.5 is listed as "0.5" in
                // every locale.
                availableGains.Add(
                    AvailableGains[i].GainDoubleValue().ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            return availableGains;
        }

        // This needs to be overriden...         
        // Gain index and gain label string
        public virtual List<string> GetAvailableGainsNames(GainValue currentSelection, out int index, out string units)
        {
            // Builds labels and finds currentSelection in one pass; with no match, index stays -1
            // and units stays empty.
            var count = AvailableGains != null ? AvailableGains.Length : 0;
            
            var availableGains = new List<string>();
            index = -1;
            units = "";

            for (int i = 0; i < count; i++)
            {
                var backInfo = GainNumInfo.FindGainInfo(AvailableGains[i]);
                float rescale = 1.0f;

                // A zero entry in the prefix table leaves the factor at 1; otherwise the gain is
                // multiplied by that entry. For example, an entry of 1000 turns a gain of 0.002
                // into a label starting "2 ".
                if (GainNumInfo.PrefixScaleTable[(int) backInfo.Unitprefix] != 0)
                {
                    rescale = (float) GainNumInfo.PrefixScaleTable[(int) backInfo.Unitprefix];
                }

                availableGains.Add(((AvailableGains[i].GainDoubleValue()*rescale)).ToString(System.Globalization.CultureInfo.InvariantCulture)+" "+
                     backInfo.GetUnitPrefixString() + "V");
                // If currentSelection appears more than once, the last match sets index and units.
                if (currentSelection == AvailableGains[i])
                {
                    index = i;
                    units = backInfo.GetUnitPrefixString() + "V";
                }
            }
            return availableGains;
        }

        public virtual UInt32[] AvailableFilterValues { get ; protected set; }

        /// <summary>
        /// Returns labels for AvailableFilterValues in order. An empty array gives an empty list
        /// and indexer -1. Otherwise indexer is the position of freqPick, with the last match
        /// winning for duplicates, or 0 when freqPick is not in the list.
        /// </summary>
        public List<string> AvailableFilterStrings(UInt32 freqPick, out int indexer)
        {
            indexer = -1;
            List<string> availableFilters = new List<string>();
            UInt32[] freqList = AvailableFilterValues;
            if (freqList.Length == 0)
            {
                return availableFilters;
            }
            int outIndex = 0;

            int index = 0;
            foreach (UInt32 freq in freqList)
            {
                if (freq == freqPick)
                {
                    outIndex = index;
                }
                index++;

                // Zero is shown as "Off".
                if (freq == 0)
                {
                    availableFilters.Add("Off");
                }
                else if (freq >= 1000)
                {
                    // Integer division truncates: 1500 is shown as "1 kHz", 2000 as "2 kHz", and
                    // 999 stays "999 Hz".
                    availableFilters.Add((freq/1000).ToString() + " kHz");
                }
                else
                {
                    availableFilters.Add(freq.ToString() + " Hz");
                }
            }
            indexer = outIndex;
            return availableFilters;
        }

        /// <summary>
        /// frontEndType is not used; the range comes from the two fallback gain values.
        /// </summary>
        public DriverCapabilities(FrontEndType frontEndType)
            : this(new GainValue(GainValueE.MinFallback), new GainValue(GainValueE.MaximumFallback)) 
        {}

        /// <summary>
        /// Leaves AvailableGains null, so until a driver sets a list the gains come from the min
        /// and max range; filter, amplitude and frequency lists also start null.
        /// </summary>
        public DriverCapabilities(GainValue min, GainValue max)
        {
            Version = 0;
            HG_Gain = false;

            // Gains settings
            MinGain = min;
            MaxGain = max;
            AvailableGains = null;

            // main filter settings
            AvailableFilterValues = null;

            AmplitudePercentagesList = null;
            FrequencySelectionsList = null;

            HwChan = HardwareClientChannelIndex.HWChannelNotConnected;
            PotDeviceMode = DeviceMode.NotSet;
        }

        // Potentiostat has two modes:
        public virtual bool IsDeviceVoltageMode()
        {
            // The base treats every device as voltage mode.
            return true;
        }

        public UInt32[] AmplitudePercentagesList { get; protected set; }

        public UInt32[] FrequencySelectionsList { get; protected set; }
      
        /// <summary>
        /// Pairs a display name with a gain built from an index, in the form that SetDeviceMode and
        /// GainsList take.
        /// </summary>
        public static KeyValuePair<string, GainValue> Create(string name, int gainIndex)
        {
            return new KeyValuePair<string, GainValue>(name, new GainValue(gainIndex));
        }

        /// <summary>
        /// Replaces the gain list with one gain per pair, in the list's order, and drops the names.
        /// An empty list gives an empty array rather than null, so the range fallback stays off.
        /// The range is then set from min and max.
        /// </summary>
        public void SetDeviceMode(DeviceMode mode,
            GainValue min, GainValue max, List<KeyValuePair<string, GainValue>> array)
        {
            AvailableGains = null;
            PotDeviceMode = mode;
            List<GainValue> availableList = new List<GainValue>();

            foreach ( KeyValuePair<string, GainValue > item in array)
			{
                availableList.Add(new GainValue((GainValueE)item.Value));
            }

            AvailableGains = availableList.ToArray();
            MaxGain = max;
            MinGain = min;
        }

        /// <summary>
        /// Returns the names in the same order SetDeviceMode stores the gains, so a drop-down
        /// position also indexes AvailableGains.
        /// </summary>
        public List<string> GainsList(List<KeyValuePair<string, GainValue>> array)
        {
            List<string> answer = new List<string>();
            foreach ( KeyValuePair<string, GainValue> item in array)
			{
                answer.Add(item.Key);
            }
            return answer;
        }

        public abstract void UpdateOutPutFrontEnd();

        public abstract FrontEndType FrontEndType { get; }
        public abstract string GetInputName();
        public abstract GUID_ID.MyGuid GUIDForClass();
    }

    /// <summary>
    /// Keyed settings store for one hardware channel, built on the QuickSetHardWareKey form of
    /// QuickSetBaseClass.
    /// </summary>
    public abstract class HardWareChannelBaseSettings : QuickSetBaseClass<
        QuickSetCode<QuickSetHardWareKey>, QuickSetHardWareKey>
    {
        /// <summary>
        /// The base constructor runs before SetUpDefaults, so the defaults are added to a store
        /// that has already been set up.
        /// </summary>
        public HardWareChannelBaseSettings(int id)
            : base(id)
        {
            // Load defaults
            SetUpDefaults();
        }

        /// <summary>
        /// Registers a typed default for each common key. Every key that a ChannelSettings base
        /// getter reads has an entry from construction on. The C4D keys and the IsoPod
        /// gain-position key are not registered here.
        /// </summary>
        void SetUpDefaults()
        {
            // The hardware gain and the UI gain both start at GainValueE.MidPoint but are stored
            // under separate keys.
            SettingsList.Add(new DataMType<GainValue>((GainValue)GainValueE.MidPoint,
                QuickSetHardWareKey.PhysicalGainValueV2));
            SettingsList.Add(new DataMType<ECorderSpeed>(new ECorderSpeed(7), QuickSetHardWareKey.SpeedIndexV2));
            SettingsList.Add(new DataMType<UInt32>(0, QuickSetHardWareKey.FilterFreqValue));
            SettingsList.Add(new DataMType<CouplingModeE>(CouplingModeE.posSingle,
                mSettingsList, QuickSetHardWareKey.InputCoupling));
            SettingsList.Add(new DataMType<bool>(false, QuickSetHardWareKey.MainsFilterEnabled));
            SettingsList.Add(new DataMType<bool>(false, QuickSetHardWareKey.DataInvertEnabled));
            SettingsList.Add(new DataMType<bool>(false, QuickSetHardWareKey.AntiAliasEnabled));
            SettingsList.Add(new DataMType<bool>(false, QuickSetHardWareKey.ACCouplingEnabled));
            SettingsList.Add(new DataMType<bool>(false, QuickSetHardWareKey.HardWareChannelEnabled));
            SettingsList.Add(new DataMType<GainValue>((GainValue)GainValueE.MidPoint,
                QuickSetHardWareKey.UI_PhysicalGainValue));
            SettingsList.Add(new DataMType<bool>(false, QuickSetHardWareKey.UI_EnterSamplingDialog));
        }

        /// <summary>
        /// Reads the UI gain, which SetGain writes only when the selector is DefaultGainE or
        /// UIGain.
        /// </summary>
        public GainValue GetUIGain()
        {
            return (GainValue)(GetParameters(QuickSetHardWareKey.UI_PhysicalGainValue, false));
        }

        /// <summary>
        /// Reads the hardware gain, which SetGain writes only when the selector is DefaultGainE or
        /// HardwareGainE.
        /// </summary>
        public GainValue GetEcorderGain()
        {
            return (GainValue)(GetParameters(QuickSetHardWareKey.PhysicalGainValueV2, false));
        }

        public ECorderSpeed Speed
        {
            // The speed is read back through GetChannelSpeed rather than by a cast.
            get { return GetParameters(QuickSetHardWareKey.SpeedIndexV2, false).GetChannelSpeed(); }
            set { SetParameters(QuickSetHardWareKey.SpeedIndexV2, value); }
        }

        /// <summary>
        /// The two gain keys can diverge on purpose: a HardwareGainE call changes only
        /// PhysicalGainValueV2, so GetUIGain still returns the earlier UI gain.
        /// </summary>
        public void SetGain(GainValue newGainValue, GainSelector selector = GainSelector.DefaultGainE)
        {
            if (selector == GainSelector.DefaultGainE || selector == GainSelector.HardwareGainE)
            {
                SetParameters(QuickSetHardWareKey.PhysicalGainValueV2, newGainValue);
            }

            if (selector == GainSelector.DefaultGainE || selector == GainSelector.UIGain)
            {
                SetParameters(QuickSetHardWareKey.UI_PhysicalGainValue, newGainValue);
            }
        }

		/// <summary>
		/// Reads the same key as GetEcorderGain but can be overridden.
		/// </summary>
		public virtual GainValue GetECorderGainValue()
        {
            return (GainValue)(GetParameters(QuickSetHardWareKey.PhysicalGainValueV2, false));
        }

        /// <summary>
        /// Reads the FilterFreqValue key, which C4D channels use for a filter index.
        /// </summary>
        public virtual UInt32 GetECorder_FilterGainValue()
        {
            return (UInt32)(GetParameters(QuickSetHardWareKey.FilterFreqValue, false));
        }

        protected GUID_ID.MyGuid GUIDForClassWithChannel(GUID_ID.MyGuid baseGuid)
        {
            // Derives an identifier by combining the base identifier with this object's
            // mObjectValue through ObjectFactoryBank, while keeping the base description.
            return new GUID_ID.MyGuid(ObjectFactoryBank.GetGuidId(baseGuid.Guid, mObjectValue), baseGuid.Description);
        }

        /// <summary>
        /// The first argument may be an int channel number, which is wrapped in a new index, or a
        /// HardwareClientChannelIndex, which is cast; any other type fails the cast.
        /// </summary>
        protected HardwareClientChannelIndex Convert2HardwareIndex(params object[] args)
        {
            HardwareClientChannelIndex chan;
            if (args[0].GetType() == typeof (int))
            {
                chan = new HardwareClientChannelIndex((int)(args[0]));
            }
            else
            {
                chan = (HardwareClientChannelIndex)(args[0]);
            }
            DebugAssertError.Assert(args.Length >= 1, "Assert()");
            return chan;
        }

    }
 }
