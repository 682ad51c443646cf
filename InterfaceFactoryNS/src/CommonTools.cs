/*
 * Rounding and formatting helpers for doubles. One rounds to a decimal with midpoints away from
 * zero. One formats with one to four fixed decimal places in the invariant culture. One rounds to
 * a count of significant digits.
 */
using System;
using System.Globalization;

namespace InterfaceFactoryNS
{
    public class CommonTools
    {
        public static decimal FixValues(double v, int numberOfDecimalPlaces)
        {
            // The double-to-decimal conversion throws OverflowException for NaN, infinities or
            // magnitudes beyond the decimal range.
            return Math.Round(new decimal(v), numberOfDecimalPlaces, MidpointRounding.AwayFromZero);
        }

        public static String FixString(double v, int numberOfDecimalPlaces)
        {
            if (numberOfDecimalPlaces == 1)
                return v.ToString("0.0", CultureInfo.InvariantCulture);
            else if (numberOfDecimalPlaces == 2)
                return v.ToString("0.00", CultureInfo.InvariantCulture);
            else if (numberOfDecimalPlaces == 3)
                return v.ToString("0.000", CultureInfo.InvariantCulture);
            else if (numberOfDecimalPlaces == 4)
                return v.ToString("0.0000", CultureInfo.InvariantCulture);
            // Any other place count, such as 0, 5 or a negative, falls through to "#", which
            // prints a whole number with no fraction.
            return v.ToString("#", CultureInfo.InvariantCulture);
        }

        public static double RoundToSignificantDigits(double d, int digits)
        {
            // Zero is returned directly because Log10(0) is negative infinity and would spoil the
            // scale.
            if (d == 0)
                return 0;

            // The scale is the power of ten just above |d|: 1234.5 gives floor(3.09)+1 = 4, so
            // 10000, then Round(0.12345, 2) = 0.12 and the result is 1200.
            double scale = Math.Pow(10, Math.Floor(Math.Log10(Math.Abs(d))) + 1);
            return scale * Math.Round(d / scale, digits);
        }
    }
}
