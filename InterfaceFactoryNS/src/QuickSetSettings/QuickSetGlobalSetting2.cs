/*
 * Defines the global scan settings object, which holds three settings: current active record,
 * background subtraction and overlay enabled. Each is stored with its default in the base class's
 * settings list. The object identifies itself by Guid_GlobalScanSetting. Its static constructor
 * registers a prototype with Factory the first time the type is touched, which is what the empty
 * Load call is for. CreateInstance produces fresh instances from defaults, and GetParameters reads
 * one setting by key through the base FindParameters.
 */
using System;

using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.QuickSetSettings;
using RalvivoCommon;
using InterfaceFactoryNS.HardWare;

namespace InterfaceFactoryNS.QuickSetSettings
{
    public class GlobalScanSettingCode : QuickSetCode<QuickSetGlobalScanSettingKey>
    {
        public GlobalScanSettingCode(QuickSetGlobalScanSettingKey command, Object value = null,
            QuickFlags flags = QuickFlags.kQuickNotSetOptionFlag)
            : base(command, value, flags)
        {
        }
    }//GlobalScanSettingCode

    ///<summary> This class holds for global scan setting
    ///</summary>
    public class GlobalScanSetting : QuickSetBaseClass<GlobalScanSettingCode,
        QuickSetGlobalScanSettingKey>,
        GlobalScanSettingI, LoadMyConstructor
    {
        /// <summary>
        /// Default for the integer settings, meaning that no record is selected.
        /// </summary>
        public const int NotSelected = -11;
        public static void Load()
        {
            //empty load function

            //The point of this call is to trigger a static call to this class
            //in the calling function

        }//Load

        /// <summary>
        /// Ties this class to its entry in the shared GUID registry.
        /// </summary>
        public override GUID_ID.MyGuid GUIDForClass()
        {
            return GUID_ID.Guid_GlobalScanSetting;
        }

        public GlobalScanSetting()
            : base(GUID_ID.ObjectValueNotUsed)
        {
            // These DataMType constructors do not add themselves to a list, so each one is added
            // here. Their enum keys are converted to short.
            mSettingsList.Add(new DataMType<int>(NotSelected,
                QuickSetGlobalScanSettingKey.CurrentActiveRecord));

            mSettingsList.Add(new DataMType<int>(NotSelected,
                QuickSetGlobalScanSettingKey.BackgroundSubtraction));

            mSettingsList.Add(new DataMType<bool>(false,
                QuickSetGlobalScanSettingKey.OverlayEnabled));

          }//GlobalScanSetting


        static GlobalScanSetting()
        {
             // Runs once, before the first instance is created or any static member is used.
             // Building the prototype runs the instance constructor above, so the registered
             // object carries the default settings.
             Factory.Register(new GlobalScanSetting());

             DebugAssertError.LogEvent(EventE.MethodEvent,
                  IssueLevelE.Information,
                  "QuickSet_DisplaySettings installed into Factory");
      }//static

        public override IQuickSetBaseInterface CreateInstance(IQuickSetBaseInterface type,
            params object[] args)
        {
            // Ignores both arguments and always returns a new object with default settings.
            return new GlobalScanSetting();
        }//CreateInstance

        public GlobalScanSettingCode GetParameters(QuickSetGlobalScanSettingKey command)
        {
            // The request carries only the key, with no value and the not-set flag, and is passed
            // to FindParameters in read mode.
            GlobalScanSettingCode tempData = 
                new GlobalScanSettingCode(command, null, QuickFlags.kQuickNotSetOptionFlag);

            return (FindParameters(tempData, QuickSetModeE.ReadE, false));

        }//GetParameters
    }//class GlobalScanSetting
}
