// Stand-in for the USB recorder engine's native calls, for running here.
using System;

namespace ralviVoUsbEngine.USB
{
    public static class NativeMethods
    {
        /// <summary>Windows hot-key registration; there is no user32 here, so it does nothing and says so.</summary>
        public static bool RegisterHotKey(IntPtr hWnd, int id, int fsModifiers, int vk)
        {
            RalvivoCommon.DebugLogging.DebugWriteLine(RalvivoCommon.IssueLevelE.Information, "RegisterHotKey: not available here, ignored");
            return false;
        }
    }
}
