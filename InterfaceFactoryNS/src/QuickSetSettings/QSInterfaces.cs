/*
 * Declares the quick-set entry points. The document handles units, scale values and gain menus per
 * channel, display and menu settings get, set and play back their state, and a base contract
 * covers creatable settings classes that carry GUIDs and can be saved.
 */
using System.Collections.Generic;
using RalvivoCommon;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.HardWare;

namespace InterfaceFactoryNS.QuickSetSettings
{
    public interface DocumentQuickSetI
    {
        void SetUnitsForHardWareChannel(HardwareClientChannelIndex Channel, IHardwareUnits units);
        void SetUnitsForVirtualChannel(RecordVChannelIndex rChannel, IVirtualUnits units);
        IVirtualUnits GetUnitsForVirtualChannel(RecordVChannelIndex rChannel);
        void SetScaleValuesForVirtualChannel(RecordVChannelIndex rChan, ChannelScaleValue scale);
        ChannelScaleValue GetScaleValuesForVirtualChannel(RecordVChannelIndex rChan);
        List<string> CustomUnitStrings { get; set; }
        IDisplaySettings GetIDisplaySettings();
        /// <summary>
        /// The gain list is returned with the current gain's index, and the setter below takes such
        /// an index back and returns a GainValue.
        /// </summary>
        List<string> GetGainsListForHardwareChannel(HardwareClientChannelIndex hChannel, out int currentGainIndex);
        GainValue SetGainMenuIndexForHardwareChannel(HardwareClientChannelIndex hChannel, int index);
    }

    /// <summary>
    /// Takes a GainValue and, according to gWanted, reports an ECorder GainValue and a front-end
    /// byte through out parameters, with a bool result.
    /// </summary>
    public delegate bool GetGainsDelegate(GainValue gainValue, out GainValue ecorder, out byte frontEnd, GainWanted gWanted);

    public interface IDisplaySettings
    {
        /// <summary>
        /// flag defaults to kQuickNotSetOptionFlag. item is object, so the compiler does not check
        /// it against the command key.
        /// </summary>
        void SetParameters(QuickSetDisplaySettingsKey command, object item, QuickFlags flag = QuickFlags.kQuickNotSetOptionFlag);
        QuickSetDisplaySettingsCode GetParameters(QuickSetDisplaySettingsKey command);
        /// <summary>
        /// PlayBackState takes the same list type that GetCurrentState returns, so a captured state
        /// can be replayed.
        /// </summary>
        void PlayBackState(List<QuickSetDisplaySettingsCode> qList);
        List<QuickSetDisplaySettingsCode> GetCurrentState();
    }

    public interface IMenuSettings : IFileManagementBase
    {
        void SetParameters(QuickSetMenuSettingsKey command, object item, QuickFlags flag = QuickFlags.kQuickNotSetOptionFlag);
        QuickSetMenuSettingsCode GetParameters(QuickSetMenuSettingsKey command);
        List<QuickSetMenuSettingsCode> GetCurrentState();
        void PlayBackState(List<QuickSetMenuSettingsCode> qList);
    }

    public interface IQuickSetBaseInterface
    {
        /// <summary>
        /// params lets callers pass any number of extra arguments, including none.
        /// </summary>
        IQuickSetBaseInterface CreateInstance(IQuickSetBaseInterface type, params object[] args);
        GUID_ID.MyGuid GUIDForClass();
        /// <summary>
        /// Declared apart from GUIDForClass, so the GUID used for saving is given by its own
        /// member.
        /// </summary>
        GUID_ID.MyGuid GUIDForSavingClass();
        bool ImportOrExportDataWithVersion(IFileAccessEQ file);
        List<KeyValuePair<string, string>> GetAllSettingsForDebugging();
        void ResetSettings();
    }
}
