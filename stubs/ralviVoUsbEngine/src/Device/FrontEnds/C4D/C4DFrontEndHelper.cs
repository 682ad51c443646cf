// Stand-in for the USB recorder engine's C4D front-end helper, for running here.
using System;

namespace ralviVoUsbEngine.Device.FrontEnds.C4D
{
    /// <summary>Offset percent (-100..100) to and from the raw offset DAC count of a C4D of the given version.</summary>
    public static class C4DFrontEndHelper
    {
        private static ulong FullScale(byte version) => version >= 7 ? 65535UL : 4095UL;

        public static ulong GetOffSetFromPercent(byte version, float percent)
        {
            double p = Math.Max(-100, Math.Min(100, percent));
            return (ulong)Math.Round((p + 100) / 200 * FullScale(version));
        }

        public static float GetPercentFromOffSet(byte version, ulong offset)
        {
            return (float)(Math.Min(offset, FullScale(version)) * 200.0 / FullScale(version) - 100);
        }
    }
}
