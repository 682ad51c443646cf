using static InterfaceFactoryNS.ApplicationGlobals;
using RalvivoCommon;
using static InterfaceFactoryNS.CommonTypes.DataTimes;
using InterfaceFactoryNS.HardWare;

namespace InterfaceFactoryNS.QuickSetSettings
{
    /// <summary>
    /// used for commands that only call commands and provide no feedback, These type of commands are assumed to have stimulus type out
    /// </summary>
    /// <typeparam name="KEY"></typeparam>
    public class QuickSetStimulatorCode<KEY> : QuickSetCode<KEY>
    {
        /// <summary>
        /// Passes all three arguments to the base, matching the (KEY, object, QuickFlags) shape
        /// that QuickSetBaseClass uses when it builds codes by reflection.
        /// </summary>
        public QuickSetStimulatorCode(KEY command, object value = null, QuickFlags flags = QuickFlags.kQuickNotSetOptionFlag) : base(command, value, flags)
        {
        }
    }
}
