/*
 * Holds shared constants, including the sixteen channels that Channel registers.
 */
using System;

namespace Arithmetic
{
    internal class ArithmeticCommon
    {
        public const String ChannelName = "Channel";
        public const String Variable = "Var";
        public const int ChannelCount = 16;

    }
}
