/*
 * Declares the keys and the get and set calls for settings that span scans: current active record,
 * background subtraction and overlay enabled, with an untyped item and an optional QuickFlags.
 */
using System;
using RalvivoCommon;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.HardWare;
using InterfaceFactoryNS.Interfaces;

namespace InterfaceFactoryNS.QuickSetSettings
{
    public enum QuickSetGlobalScanSettingKey
    {
        UnSetOption = 0,
        CurrentActiveRecord = 1,
        BackgroundSubtraction = 2,
        OverlayEnabled = 3
    }


    public interface GlobalScanSettingI
    {
        void SetParameters(QuickSetGlobalScanSettingKey command, Object item, QuickFlags flag = QuickFlags.kQuickNotSetOptionFlag);
        GlobalScanSettingCode GetParameters(QuickSetGlobalScanSettingKey quickSetCode);
    }
}
