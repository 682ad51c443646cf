/*
 * Recording-session state: hardware state, file name, device port info, sampling mode, channel
 * selection and record indexes. The sample count, the current viewing record and the time mode are
 * not stored here. They are read through shared settings objects from ObjectFactoryBank: scope
 * settings fetched at construction, and global scan and display settings fetched on each access.
 * Because CreateInstance is used, those objects are created on first use if absent.
 * ImportOrExportDataV2 neither writes nor reads anything.
 */
using InterfaceFactoryNS.HardWare;
using InterfaceFactoryNS.QuickSetSettings;
using static InterfaceFactoryNS.QuickSetSettings.GUID_ID;
using RalvivoCommon;
using InterfaceFactoryNS.QuickSetSettings.NeedWork;
using InterfaceFactoryNS.CommonTypes;

namespace InterfaceFactoryNS.Settings
{
    public class RecordingSettings : FileManagementBase, IRecordingSettings
    {
        private HardwareStateE mHardWareState;
        private string mFileName;
        private HardWareDevicePortInfo mDeviceInfo;
        private IScopeQuickSetSettings mScopeQuickSetSettings;
        private int mStimulator_Recording4HowManySamples;
        public DeviceDetectionE FindWhichHardWareAtStartUp
        {
            get; set;
        }
        public override MyGuid GUIDForClass()
        {
            return Guid_Block_RecordingSettings;
        }
        public CloverSamplingMode SamplingMode { get; set; }
        public HardwareClientChannelIndex InputAmplifierChannelSelection {get;set;}
        public DocumentQuickSetI DocumentQuickSet { get; set; }
        /// <summary>
        /// Stays UnSetRecord until a recording record is assigned.
        /// </summary>
        RecordIndex mRecordingRecord = CommonTypes.RecordIndex.UnSetRecord;

        public RecordingSettings(DocumentQuickSetI documentQuickSet)
        {
            DocumentQuickSet= documentQuickSet;
            FindWhichHardWareAtStartUp = DeviceDetectionE.SearchForAllDevicesE;
            mHardWareState = HardwareStateE.NotConnectedE;
            mFileName = "";
            SamplingMode = CloverSamplingMode.ScopeModeE;
            InputAmplifierChannelSelection = HardwareClientChannelIndex.HWChannelNotConnected;
            // The scope settings are shared with every other caller of this Guid, and the as-cast
            // gives null if the stored object is another type.
            mScopeQuickSetSettings = ObjectFactoryBank.CreateInstance(Guid_ScopeSettings, ObjectValueNotUsed) as IScopeQuickSetSettings;
        }

        public void NewFile()
        {
            // The record goes through the property setter, so it is stored in the shared global
            // scan settings rather than here.
            CurrentViewingRecordIndex = RecordIndex.DefaultSettingsRecord; 
            mFileName = "";
        }

        public int Recording4HowManySamples
        {
            get 
            {
                // Only ScopeModeE and ZeroModeE report a sample count. Other modes read 0, while
                // the setter still stores the value in every mode.
                if (SamplingMode == InterfaceFactoryNS.Settings.CloverSamplingMode.ScopeModeE || SamplingMode == InterfaceFactoryNS.Settings.CloverSamplingMode.ZeroModeE)
                {
                    // Reading this does not change the stored count; any mode other than these two
                    // reads 0.
                    return (int)mScopeQuickSetSettings.GetParameters(ScopeSettings_QuickSetKey.DefaultNumberOfSamplesToBeRecorded);
                }
                else
                {
                    return 0;
                }
            }
            set
            { 
                mScopeQuickSetSettings.SetParameters(ScopeSettings_QuickSetKey.DefaultNumberOfSamplesToBeRecorded, value);
            }
        }

        /// <summary>
        /// A plain field, independent of the scope settings and the sampling mode.
        /// </summary>
        public int Stimulator_Recording4HowManySamples 
        {
            get
            {
                return mStimulator_Recording4HowManySamples;
            }
            set
            {
                mStimulator_Recording4HowManySamples = value;
            }
        }

        public string SamplingSettingString()
        {
            // Outside scope and zero modes this gives "0".
            return Recording4HowManySamples.ToString();
        }

        public HardWareDevicePortInfo DeviceInfoForTheDeviceWeAreUsing
        {
            get
            {
                return mDeviceInfo;
            }
            set
            {
                // A second assignment asserts but still overwrites; assigning null first lets the
                // next assignment pass without asserting.
                if (mDeviceInfo != null)
                {
                    DebugAssertError.Assert0EventMessage(EventE.FirmWare_unknowstate, IssueLevelE.RetryAction, "RecordingSettings::DeviceInfoForTheDeviceWeAreUsing, has been called twice!");
                }
                mDeviceInfo = value;
            }
        }

        public HardwareStateE HardwareStateE
        {
            get
            {
                return mHardWareState;
            }
            set
            {
                mHardWareState = value;
            }
        }

        public bool AreWeSampling
        {
            get
            {
                // Both state checks derive only from mHardWareState, so they follow whatever the
                // HardwareStateE setter last stored.
                return mHardWareState == HardwareStateE.SamplingE;
            }
        }

        public bool IsHardWareReadyToSample
        {
            get
            {
                return mHardWareState == HardwareStateE.ReadyE;
            }
        }

        public RecordIndex CurrentViewingRecordIndex
        {
            get
            {
                // Each read fetches, or first creates, the shared global scan settings, so other
                // users of that object see the same current record.
                GlobalScanSettingI globalScan = ObjectFactoryBank.CreateInstance(Guid_GlobalScanSetting, ObjectValueNotUsed) as GlobalScanSettingI;
                DebugAssertError.Assert(globalScan != null);
                return new CommonTypes.RecordIndex((int)globalScan.GetParameters(QuickSetGlobalScanSettingKey.CurrentActiveRecord));
            }
            set
            {
                GlobalScanSettingI globalScan = ObjectFactoryBank.CreateInstance(Guid_GlobalScanSetting, ObjectValueNotUsed) as GlobalScanSettingI;
                DebugAssertError.Assert(globalScan != null);
                // Only the integer Value of the record index is stored.
                globalScan.SetParameters(QuickSetGlobalScanSettingKey.CurrentActiveRecord, value.Value); 
            }
        }

        public string CurrentFileName
        {
            get
            {
                return mFileName;
            }
            set
            {
                mFileName = value;
            }
        }

        public RecordIndex RecordingRecord
        {
            get
            {
                return mRecordingRecord;
            }
            set
            {
                mRecordingRecord = value;
            }
        }
        /// <summary>
        /// Nothing for this block goes to or comes from the file, and both directions report
        /// success.
        /// </summary>
        protected override bool ImportOrExportDataV2(HardWare.IFileAccessEQ file)
        {
             
            return true;
        }

        public bool TimeMode_FromStartOfBlock()
        {
            QuickSet_DisplaySettings dispSetting = ObjectFactoryBank.CreateInstance(Guid_DisplaySettings, ObjectValueNotUsed) as QuickSet_DisplaySettings;
            // Time_Format enum value 0 means time from the start of the block; any other value
            // returns false.
            if (dispSetting.GetParameters(QuickSetDisplaySettingsKey.Time_Format).GetENUM() == 0)
            {
                return true;
            }
            return false;
        }
    }
}
