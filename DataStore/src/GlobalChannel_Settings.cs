/*
 * Holds one virtual channel's display and calculation settings (colour, dash style, name,
 * calculation flag and calculation text) as keyed entries in the base class's settings list. The
 * constructor seeds each entry with a default, and each property reads or writes its entry by key
 * through GetParameters and SetParameters. A static constructor registers with Factory a prototype
 * built for VirtualChannelIndex.UnSetChannel. Later instances come from CreateInstance, which
 * takes the channel index as its only argument.
 */
namespace DataStore
{
    using RalvivoCommon;
    using InterfaceFactoryNS;
    using InterfaceFactoryNS.CommonTypes;
    using InterfaceFactoryNS.HardWare;
    using InterfaceFactoryNS.Interfaces;
    using InterfaceFactoryNS.QuickSetSettings;
    using static InterfaceFactoryNS.QuickSetSettings.GUID_ID;
    using InterfaceFactoryNS.Settings;
    using System;
    //*****************************************************************************************************************
    public class GlobalChannel_Settings : QuickSetBaseClass<QuickSetCodeWithIndex<GlobalChannelQuickFlagsKey>, GlobalChannelQuickFlagsKey>, IGlobalChannelSettings
    {
        /// <summary>
        /// Does no work itself; calling it makes the runtime run the static constructor, and so the
        /// Factory registration, before a caller asks the factory for an instance. Always returns
        /// true.
        /// </summary>
        public static bool Load() 
        {
            return true;
        }
        //--------------------------------------------------------------------------------------------------------------
        public override MyGuid GUIDForClass() { return Guid_GlobalVirtualChannelSettings; }
        /// <summary>
        /// Derives the saving id from the class guid and mObjectValue through
        /// ObjectFactoryBank.GetGuidId, keeping the class description, so the id can vary with the
        /// instance value.
        /// </summary>
        public override MyGuid GUIDForSavingClass() { return new MyGuid(ObjectFactoryBank.GetGuidId(Guid_GlobalVirtualChannelSettings.Guid, mObjectValue), Guid_GlobalVirtualChannelSettings.Description); }
        //--------------------------------------------------------------------------------------------------------------
        public GlobalChannel_Settings(VirtualChannelIndex vChan)
            : base((int)vChan.Value)
        {
            int c = ApplicationGlobals.ChartColourList().Count;

            // Defaults for a new channel: blue, dotted line, a name built from the channel's
            // display value, and calculation off with empty text.
            mSettingsList.Add(new DataMType<ApplicationGlobals.ColorListE>(ApplicationGlobals.ColorListE.Blue, GlobalChannelQuickFlagsKey.ColorIndex));
            mSettingsList.Add(new DataMType<ApplicationGlobals.MyChartDashStyle>(ApplicationGlobals.MyChartDashStyle.Dot, GlobalChannelQuickFlagsKey.StyleIndex));

            // For a DisplayValue of 3 the default name is "Channel 3".
            mSettingsList.Add(new DataMType<string>("Channel " + vChan.DisplayValue.ToString(), GlobalChannelQuickFlagsKey.ChannelNames));
            mSettingsList.Add(new DataMType<bool>(false, GlobalChannelQuickFlagsKey.CalculationEnabled));
            mSettingsList.Add(new DataMType<string>("", GlobalChannelQuickFlagsKey.CalculationString));
        }

        //----------------------------------------------------------------------
        public string ChannelNames
        {
            get
            {
                return GetParameters(GlobalChannelQuickFlagsKey.ChannelNames, false).GetString();
            }
            set
            {
                SetParameters(GlobalChannelQuickFlagsKey.ChannelNames, value, QuickFlags.kQuickNotSetOptionFlag);
            }
        }
        public ApplicationGlobals.ColorListE ColorIndex
        {
            get
            {
                // The entry is read back as a numeric enum value, so it is cast back to
                // ColorListE; StyleIndex does the same for MyChartDashStyle.
                return (ApplicationGlobals.ColorListE)(GetParameters(GlobalChannelQuickFlagsKey.ColorIndex, false).GetENUM());
            }
            set
            {
                SetParameters(GlobalChannelQuickFlagsKey.ColorIndex, value, QuickFlags.kQuickNotSetOptionFlag);
            }
        }
        public ApplicationGlobals.MyChartDashStyle StyleIndex
        {
            get
            {
                return (ApplicationGlobals.MyChartDashStyle)GetParameters(GlobalChannelQuickFlagsKey.StyleIndex, false).GetENUM();
            }
            set
            {
                SetParameters(GlobalChannelQuickFlagsKey.StyleIndex, value, QuickFlags.kQuickNotSetOptionFlag);
            }
        }
        //--------------------------------------------------------------------------------------------------------------
        public bool CalculationEnabled
        {
            get { return GetParameters(GlobalChannelQuickFlagsKey.CalculationEnabled, false).GetBool(); }
            set { SetParameters(GlobalChannelQuickFlagsKey.CalculationEnabled, value, QuickFlags.kQuickNotSetOptionFlag); }
        }
        public string CalculationString { get { return GetParameters(GlobalChannelQuickFlagsKey.CalculationString, false).GetString(); } set { SetParameters(GlobalChannelQuickFlagsKey.CalculationString, value, QuickFlags.kQuickNotSetOptionFlag); } }
        //--------------------------------------------------------------------------------------------------------------
        static GlobalChannel_Settings()
        {
            // Runs once, before the first use of the type; the prototype registered here is built
            // for UnSetChannel, and the log entry records that registration took place.
            Factory.Register(new GlobalChannel_Settings(VirtualChannelIndex.UnSetChannel));
            DebugAssertError.LogEvent(EventE.InitMsg, IssueLevelE.Information, "GlobalChannel_Settings installed into Factory");
        }
        //--------------------------------------------------------------------------------------------------------------
        public override IQuickSetBaseInterface CreateInstance(IQuickSetBaseInterface type, params object[] args)
        {
            // The single argument must be the VirtualChannelIndex; the cast on the next line fails
            // at runtime for any other type.
            DebugAssertError.Assert(args.Length == 1, "Assert()");
            return new GlobalChannel_Settings((VirtualChannelIndex)args[0]);
        }

    }
}
