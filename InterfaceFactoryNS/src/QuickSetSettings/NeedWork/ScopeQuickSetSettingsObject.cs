/*
 * Holds the scope's document-wide settings as a list of typed default entries, one per key. The
 * typed get and set methods here pass through the FindParameters override. That override flattens
 * a RecordIndex to its int before the base lookup and wraps SubtractionPageValue back into a
 * RecordIndex on read, so callers only handle the typed value. Writes that find their entry are
 * then reported to the callback given to SetSetSettingsCallBack. The static constructor registers
 * a prototype with the Factory, and Settings fetches the instance from the factory bank by its
 * GUID.
 */
using RalvivoCommon;
using InterfaceFactoryNS.CommonTypes;

namespace InterfaceFactoryNS.QuickSetSettings.NeedWork
{
    /// <summary>
    /// The scope's document-wide settings (overlay, background subtraction, marker, average, default speed and
    /// sweep length), one object registered under Guid_ScopeSettings. Record numbers are kept as int so they
    /// save with the file; callers get and give them as RecordIndex.
    /// </summary>
    public class ScopeQuickSetSettings : QuickSetBaseClass<ScopeSettings_QuickCode, ScopeSettings_QuickSetKey>, IScopeQuickSetSettings, LoadMyConstructor
    {
        /// <summary>
        /// Null until SetSetSettingsCallBack is called; while null, writes go through with no
        /// notice.
        /// </summary>
        private ScopeQuickSetSettingsCallBack mCallBack;

        /// <summary>
        /// Does nothing itself, but calling any static member makes the runtime run the static
        /// constructor first, which performs the registration.
        /// </summary>
        public static bool Load() { return true; }

        static ScopeQuickSetSettings()
        {
            Factory.Register(new ScopeQuickSetSettings());
            DebugAssertError.LogEvent(EventE.FactoryCall, IssueLevelE.Message, "ScopeQuickSetSettings installed into Factory");
        }

        /// <summary>
        /// Fetched from the bank on each access; the as cast gives null if the bank returns
        /// something that is not a ScopeQuickSetSettings.
        /// </summary>
        internal static ScopeQuickSetSettings Settings => ObjectFactoryBank.CreateInstance(GUID_ID.Guid_ScopeSettings) as ScopeQuickSetSettings;

        public static bool Helper_AverageEnabled
        {
            get => Settings.GetParameters(ScopeSettings_QuickSetKey.AverageEnabled).GetBool();
            set => Settings.SetParameters(ScopeSettings_QuickSetKey.AverageEnabled, value);
        }

        public static ECorderSpeed Helper_DefaultSpeed
        {
            get => Settings.GetParameters(ScopeSettings_QuickSetKey.DefaultSpeed).GetChannelSpeed();
            set => Settings.SetParameters(ScopeSettings_QuickSetKey.DefaultSpeed, value);
        }

        public ScopeQuickSetSettings() : base(ObjectValueNotUsed)
        {
            mSettingsList.Add(new DataMType<OverLayMode>(OverLayMode.OverLayOff, ScopeSettings_QuickSetKey.OverLayMode));
            // Stored as a plain int, the unset record's Value, so it saves with the file;
            // FindParameters converts to and from RecordIndex.
            mSettingsList.Add(new DataMType<int>(RecordIndex.UnSetRecord.Value, ScopeSettings_QuickSetKey.SubtractionPageValue));
            mSettingsList.Add(new DataMType<bool>(false, ScopeSettings_QuickSetKey.SubtractionPageEnabled));
            mSettingsList.Add(new DataMType<int>(1000, ScopeSettings_QuickSetKey.DefaultNumberOfSamplesToBeRecorded));
            mSettingsList.Add(new DataMType<short>(VirtualChannelIndex.UnSetChannel.Value, ScopeSettings_QuickSetKey.MarkerVChannel));
            // The marker starts cleared, with the unset channel and sample -1, which
            // ChannelMarkerInfo treats as disabled because the sample is below 0.
            mSettingsList.Add(new DataMType<int>(-1, ScopeSettings_QuickSetKey.MarkerSample));
            mSettingsList.Add(new DataMType<bool>(false, ScopeSettings_QuickSetKey.AverageEnabled));
            mSettingsList.Add(new DataMType<ECorderSpeed>(new ECorderSpeed(), ScopeSettings_QuickSetKey.DefaultSpeed));
        }

        public override GUID_ID.MyGuid GUIDForClass()
        {
            return GUID_ID.Guid_ScopeSettings;
        }

        public override IQuickSetBaseInterface CreateInstance(IQuickSetBaseInterface type, params object[] args)
        {
            // Ignores type and args, so each call gives a new object holding only the defaults
            // above.
            return new ScopeQuickSetSettings();
        }

        protected override ScopeSettings_QuickCode FindParameters(ScopeSettings_QuickCode code, QuickSetModeE mode, bool ignoringFailure = false)
        {
            bool record = code.Command == ScopeSettings_QuickSetKey.SubtractionPageValue;
            // For example, setting SubtractionPageValue to RecordIndex 3 stores the int 3, and a
            // later read returns new RecordIndex(3).
            if (code.Value is RecordIndex index)
                code.Value = index.Value;
            var found = base.FindParameters(code, mode, ignoringFailure);
            // An unknown key returns null and fires no callback.
            if (found == null)
                return null;
            // Only reads of SubtractionPageValue are wrapped; other keys come back as stored, and
            // only successful writes reach the callback.
            if (mode == QuickSetModeE.ReadE && record)
                found.Value = new RecordIndex((int)found.Value);
            else if (mode == QuickSetModeE.SetE)
                mCallBack?.Invoke(found, mode);
            return found;
        }

        public void SetParameters(ScopeSettings_QuickCode quickSetCode)
        {
            FindParameters(quickSetCode, QuickSetModeE.SetE);
        }

        public void SetParameters(RecordIndex recordIndex, ScopeSettings_QuickSetKey command, object item, QuickFlags quickFlags = QuickFlags.kQuickNotSetOptionFlag)
        {
            FindParameters(new ScopeSettings_QuickCode(recordIndex, command, item, quickFlags), QuickSetModeE.SetE);
        }

        public ScopeSettings_QuickCode GetParameters(ScopeSettings_QuickSetKey command)
        {
            return GetParameters(command, false);
        }

        public ScopeSettings_QuickCode GetParameters(RecordIndex recordIndex, ScopeSettings_QuickSetKey command)
        {
            return FindParameters(new ScopeSettings_QuickCode(recordIndex, command), QuickSetModeE.ReadE);
        }

        public void SetSetSettingsCallBack(ScopeQuickSetSettingsCallBack callBack)
        {
            // Replaces any earlier callback; passing null stops the notifications.
            mCallBack = callBack;
        }
    }
}
