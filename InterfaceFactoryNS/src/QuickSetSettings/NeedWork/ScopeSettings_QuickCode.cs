/*
 * Defines a scope setting code: a key, an optional value and flags, which go to the base code
 * unchanged, plus the record index the setting applies to.
 */
namespace InterfaceFactoryNS.QuickSetSettings.NeedWork
{
    using RalvivoCommon;
    using InterfaceFactoryNS;
    using InterfaceFactoryNS.CommonTypes;

    /// <summary>
    /// A setting code.
    /// </summary>
    public class ScopeSettings_QuickCode : QuickSetCode<ScopeSettings_QuickSetKey>
    {
        /// <summary>
        /// The setter is protected, so after construction only this class or a subclass can change
        /// the record.
        /// </summary>
        public RecordIndex RecordIndex { get; protected set; }

        /// <summary>
        /// Creates a scope setting code with an unset record.
        /// </summary>
        /// <param name="command"></param>
        /// <param name="value"></param>
        public ScopeSettings_QuickCode(ScopeSettings_QuickSetKey command, object value = null, QuickFlags flags = QuickFlags.kQuickNotSetOptionFlag):
            base(command, value, flags)
        {
            RecordIndex = RecordIndex.UnSetRecord;
        }

        /// <summary>
        /// Use this overload when the setting targets one record; the other overload leaves the
        /// record unset.
        /// </summary>
        public ScopeSettings_QuickCode(RecordIndex recordIndex, ScopeSettings_QuickSetKey command, object value = null, QuickFlags flags = QuickFlags.kQuickNotSetOptionFlag) :
                        base(command, value, flags)
        {
            RecordIndex = recordIndex;
        }

    }

}
