/*
 * Static table of which front-end type is attached to each hardware channel: eight input slots and
 * one output slot, all starting as NotConected. SetTypeForChan records a channel's type and
 * creates or fetches its settings object in ObjectFactoryBank. The key is the type's settings Guid
 * combined with the channel number. GuidForChan and GetInputSettings rebuild the same key to look
 * that object up. The device type decides the direction, and the direction decides which array and
 * index range apply.
 */
using static InterfaceFactoryNS.QuickSetSettings.GUID_ID;
using InterfaceFactoryNS.QuickSetSettings;
using InterfaceFactoryNS.HardWare;
using InterfaceFactoryNS.CommonTypes;

namespace InterfaceFactoryNS.Settings
{
    public class HardwareChannelManager
    {
        static FrontEndType[] currentHardware;
        static FrontEndType[] currentHardwareOutPut;

        static HardwareChannelManager()
        {
            currentHardware = new FrontEndType[8];
            for (int i = 0; i < 8; ++i)
            {
                currentHardware[i] = FrontEndType.NotConected;
            }
            currentHardwareOutPut = new FrontEndType[1];
            for (int i = 0; i < 1; ++i)
            {
                currentHardwareOutPut[i]= FrontEndType.NotConected;
            }
        }

        private enum SettingDirection
        {
            Input,
            OutPut
        }

        /// <summary>
        /// Input channels must be 0 to 7 and the output channel must be 0. Anything else asserts
        /// and returns false, so callers fall back to NotConected, NULL_Settings or null.
        /// </summary>
        static private bool checkRange(HardwareClientChannelIndex hChan, FrontEndType deviceType = FrontEndType.eCorderInput)
        {
            if (GetDirection(deviceType) == SettingDirection.Input)
            {
                if (hChan.Value < 0 || hChan.Value >= 8)
                {
                    RalvivoCommon.DebugAssertError.Assert0("Bad range - HardwareManager !");
                    return false;
                }
                return true;
            }
            else
            {
                if (hChan.Value < 0 || hChan.Value >= 1)
                {
                    RalvivoCommon.DebugAssertError.Assert0("Bad range - HardwareManager !");
                    return false;
                }
                return true;
            }
        }

        static public FrontEndType TypeForChan(HardwareClientChannelIndex hChan)
        {
            // The default device type makes this an input-range check, so only the input array is
            // read.
            if (checkRange(hChan))
            {
                return currentHardware[hChan.Value];
            }
            return FrontEndType.NotConected;
        }

        public static MyGuid GuidForType(FrontEndType deviceType)
        {
            switch (deviceType)
            {
                case FrontEndType.eCorderInput:
                    return Guid_ECorderInputChannelSettings;
                case FrontEndType.C4DDevice:
                    return Guid_C4DFrontEndKeySettings;
                case FrontEndType.Potentiostat_In:
                    return Guid_PotentiostatEndKeySettings;
                case FrontEndType.IsoPod:
                    return Guid_PodInputFrontEndsSettings; 
                case FrontEndType.eCorderOutPut:
                    return Guid_StimulatorOutPutSettings;
                // Types without settings, including NotConected, map to NULL_Settings.
                default:
                    return NULL_Settings;
            }
        }


        private static SettingDirection GetDirection(FrontEndType deviceType)
        {
            switch (deviceType)
            {
                case FrontEndType.eCorderInput:
                case FrontEndType.IsoPod:
                case FrontEndType.C4DDevice:
                case FrontEndType.Potentiostat_In:
                    return SettingDirection.Input;
                case FrontEndType.eCorderOutPut:
                    return SettingDirection.OutPut;
                // Unknown types, NotConected among them, assert and are then treated as inputs.
                default:
                    RalvivoCommon.DebugAssertError.Assert0("Bad call GetDirection - HardwareManager !");
                    return SettingDirection.Input;
            }
        }

        static public MyGuid GuidForChan(HardwareClientChannelIndex hChan, FrontEndType deviceType = FrontEndType.eCorderInput)
        {
            if (checkRange(hChan, deviceType))
            {
                if(GetDirection(deviceType) == SettingDirection.Input)
                    return GuidForType(currentHardware[hChan.Value]);
                return GuidForType(currentHardwareOutPut[hChan.Value]);
            }
            return NULL_Settings;
        }

        public static IQuickSetBaseInterface SetTypeForChan(HardwareClientChannelIndex hChan, FrontEndType deviceType, ushort version)
        {
            if (checkRange(hChan, deviceType))
            {
                if (GetDirection(deviceType) == SettingDirection.Input)
                {
                    // The type is stored before GuidForChan runs, because GuidForChan reads it
                    // back to choose the Guid. In the reverse order the previous type's settings
                    // would be created.
                    currentHardware[hChan.Value] = deviceType;
                    // The channel number is the object id, so each channel gets its own object.
                    // hChan and version reach the factory only on first creation. A channel whose
                    // type changes gets a new object under a different Guid.
                    return ObjectFactoryBank.CreateInstance(
                          GuidForChan(hChan, deviceType), hChan.Value,
                       hChan, version);
                }
                else
                {
                    currentHardwareOutPut[hChan.Value] = deviceType;
                    return ObjectFactoryBank.CreateInstance(
                          GuidForChan(hChan, deviceType), hChan.Value,
                       hChan, version);
                }
            }
            return null;
        }

        static public IQuickSetBaseInterface GetInputSettings(HardwareClientChannelIndex hChan)
        {
            // This looks up only, so it returns null until SetTypeForChan has created the settings
            // for an input channel.
            return ObjectFactoryBank.GetInstance(GuidForChan(hChan), hChan.Value);
        }



    }
}
