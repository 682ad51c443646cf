/*
 * Declares the scope's quick-set store. Parameters are set and read by quick code or by key,
 * optionally for a given record. The whole state can be captured as a list of codes and played
 * back later.
 */
using System.Collections.Generic;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.HardWare;

namespace InterfaceFactoryNS.QuickSetSettings.NeedWork
{
    /// <summary>
    /// The enum is internal, so it is visible only inside this assembly.
    /// </summary>
    internal enum ChannelOptionE
    {
        AnyChannelE,
        OnlyChannelE,
        FirstChannelE
    }

    public interface IScopeQuickSetSettings : IFileManagementBase
    {
        void SetParameters(ScopeSettings_QuickCode quickSetCode);
        /// <summary>
        /// quickFlags defaults to kQuickNotSetOptionFlag. item is object, so the compiler does not
        /// check its type against the command.
        /// </summary>
        void SetParameters(ScopeSettings_QuickSetKey command, object item, QuickFlags quickFlags = QuickFlags.kQuickNotSetOptionFlag);
        void SetParameters(RecordIndex recordIndex, ScopeSettings_QuickSetKey command, object item, QuickFlags quickFlags = QuickFlags.kQuickNotSetOptionFlag);
        ScopeSettings_QuickCode GetParameters(ScopeSettings_QuickCode quickSetCode);
        ScopeSettings_QuickCode GetParameters(ScopeSettings_QuickSetKey command);
        ScopeSettings_QuickCode GetParameters(RecordIndex recordIndex, ScopeSettings_QuickSetKey command);
        List<ScopeSettings_QuickCode> GetCurrentState();
        void PlayBackState(List<ScopeSettings_QuickCode> qList);
        void SetSetSettingsCallBack(ScopeQuickSetSettingsCallBack callBack);
    }

    public enum OverLayMode
    {
        OverLayOn,
        OverLayOff
    }
}
