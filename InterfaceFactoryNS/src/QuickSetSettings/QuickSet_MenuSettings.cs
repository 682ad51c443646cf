/*
 * Stores six copy-related menu settings in the shared keyed list and exposes the delimiter choice
 * through a static helper. As in the display settings, the static constructor registers an empty
 * prototype with the factory, CreateInstance builds the populated instance, and Settings fetches
 * that instance from ObjectFactoryBank.
 */
using RalvivoCommon;
using InterfaceFactoryNS.HardWare;

namespace InterfaceFactoryNS.QuickSetSettings
{
    public class QuickSetMenuSettingsCode : QuickSetCode<QuickSetMenuSettingsKey>
    {
        public QuickSetMenuSettingsCode(QuickSetMenuSettingsKey command, object value = null, QuickFlags flags = QuickFlags.kQuickNotSetOptionFlag) : base(command, value, flags)
        {
        }
    }

    public class QuickSet_MenuSettings : QuickSetBaseClass<QuickSetMenuSettingsCode, QuickSetMenuSettingsKey>, IMenuSettings, IFileManagementBase, LoadMyConstructor
    {
       /// <summary>
       /// Calling it touches the class, so the static constructor runs and registers the prototype
       /// first.
       /// </summary>
       public static new void Load() { }
        public override GUID_ID.MyGuid GUIDForClass()
        {
            return GUID_ID.Guid_MenuSettings;
        }

        /// <summary>
        /// With false only the prototype's empty list is kept. With true the four boolean copy
        /// flags plus the time-text and delimiter options are added with their defaults.
        /// </summary>
        protected QuickSet_MenuSettings(bool setupObjects) : base(ObjectValueNotUsed)
        {

            if(!setupObjects)
                return;
  
            mSettingsList.Add(new DataMType<bool>(true, QuickSetMenuSettingsKey.Copy_CopyTimes));
            mSettingsList.Add(new DataMType<bool>(true, QuickSetMenuSettingsKey.Copy_CopyPages));
            mSettingsList.Add(new DataMType<bool>(true, QuickSetMenuSettingsKey.Copy_Header));
            mSettingsList.Add(new DataMType<bool>(true, QuickSetMenuSettingsKey.Copy_UTC_Time));

            mSettingsList.Add(new DataMType<TimeTextOption>(TimeTextOption.SecondsTimeE, QuickSetMenuSettingsKey.Copy_CopyTimesOption));
            mSettingsList.Add(new DataMType<DelimitersOption>(DelimitersOption.TabE, QuickSetMenuSettingsKey.Copy_Delimiters_Option));
        }


        /// <summary>
        /// The registered prototype has no settings; CreateInstance returns the populated object.
        /// </summary>
        static QuickSet_MenuSettings()
        {
            Factory.Register(new QuickSet_MenuSettings(false));
            DebugAssertError.LogEvent(EventE.FactoryCall, IssueLevelE.Message, "QuickSet_DisplaySettings installed into Factory");
        }

        public override IQuickSetBaseInterface CreateInstance(IQuickSetBaseInterface type, params object[] args)
        {
            return new QuickSet_MenuSettings(true);
        }
      

        /// <remarks>
        /// this function hard codes the type and should be used with care
        /// unless carful level and type is predeterminded.the option is to use changed so object is not created an save
        /// </remarks>
         public new QuickSetMenuSettingsCode GetParameters(QuickSetMenuSettingsKey command)
        {
            //behavior
            var var = new QuickSetMenuSettingsCode(command, null, QuickFlags.kQuickNotSetOptionFlag);
 
            // Returns null, after a warning, for a key that has no entry in the list.
            return FindParameters(var, QuickSetModeE.ReadE);

        }


        public static  QuickSet_MenuSettings Settings
        {
            get { return ObjectFactoryBank.CreateInstance(GUID_ID.Guid_MenuSettings, ObjectValueNotUsed) as QuickSet_MenuSettings; }
        }
        
        /// <summary>
        /// Reads the stored delimiter through GetENUM and a cast; setting it goes through the base
        /// SetParameters, which builds the code with Activator.
        /// </summary>
        public static DelimitersOption Helper_DelimitersOption 
        {
            get => (DelimitersOption) Settings.GetParameters(QuickSetMenuSettingsKey.Copy_Delimiters_Option).GetENUM();
            set => Settings.SetParameters(QuickSetMenuSettingsKey.Copy_Delimiters_Option, value);
        }
         
    }
}
