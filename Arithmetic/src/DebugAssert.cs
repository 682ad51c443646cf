/*
 * Forwards to DebugAssertError.Assert0 with the label "Arithmetic", used on Build's failure paths.
 */
using RalvivoCommon;

namespace Arithmetic
{
    public class DebugAssert
    {
        public static void Assert()
        {
            DebugAssertError.Assert0("Arithmetic");
        }
    }
}
