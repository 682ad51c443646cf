/*
 * Declares scope quick-set keys, with UnSetOption as the zero default, and a callback type for
 * quick-set changes.
 */
namespace InterfaceFactoryNS.QuickSetSettings.NeedWork
{
    public enum ScopeSettings_QuickSetKey
    {
        UnSetOption,

        OverLayMode,

        SubtractionPageValue,

        SubtractionPageEnabled,

        DefaultNumberOfSamplesToBeRecorded,

        MarkerVChannel,

        MarkerSample,

        AverageEnabled,

        DefaultSpeed

    }

    /// <summary>
    /// Handlers receive a ScopeSettings_QuickCode value, not a ScopeSettings_QuickSetKey, plus a
    /// QuickSetModeE, and return an int.
    /// </summary>
    public delegate int ScopeQuickSetSettingsCallBack(ScopeSettings_QuickCode newValue, QuickSetModeE mode);
}
