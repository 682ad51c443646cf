/*
 * Models hardware input and output ranges as positions in one table of full-scale voltages,
 * ordered largest first from 500 V down to 100 µV. GainValue wraps a GainValueE position and
 * compares, hashes and sorts by that position only, so a smaller position means a larger range.
 * ralviVoGains turns a position into volts. GainNumInfo picks the unit prefix and decimal places
 * used to display a range, and GetslideValue combines the two for a slider.
 */
using System;

namespace RalvivoCommon
{
    /// <summary>
    /// Input and output ranges as indexes into ralviVoGains' 1-2-5 table, largest range first.
    /// </summary>
    public enum GainValueE : uint
    {
        /// <summary>
        /// Values are table positions: Gain_1 (5) is 10 V, Gain_x5 (7) is 2 V, Gain100 (11) is 0.1
        /// V, Gain1000 (14) is 0.01 V, and MinFallback (20) is the last entry, 100 µV. GainIndex_05
        /// is a second name for position 5.
        /// </summary>
        MaximumFallback = 0, Gain_1 = 5, GainIndex_05 = Gain_1, f6 = 6, Gain_x5 = 7, MidPoint = 8, f9 = 9,
        Gain100 = 11, f12 = 12, Gain1000 = 14, MinFallback = 20
    }

    public enum UnitPrefix
    {
        NoneE, Milli, Micro
    }

    public static class ralviVoGains
    {
        /// <summary>Full-scale range in volts for each GainValueE index.</summary>
        private static readonly double[] Ranges =
        {
            500, 200, 100, 50, 20, 10, 5, 2, 1, 0.5, 0.2, 0.1, 0.05, 0.02, 0.01, 0.005, 0.002, 0.001, 0.0005, 0.0002, 0.0001
        };

        public static double GainFromIndex(GainValue gain)
        {
            // Positions past the end are clamped to the last entry, so any index above 20 reads as
            // 100 µV. InvalidGain's -1 becomes 4294967295 as a uint and is clamped the same way.
            return Ranges[Math.Min(gain.IndexValue(), (uint)Ranges.Length - 1)];
        }

        /// <summary>Display scale of the range's unit prefix (1, 1e3, 1e6) and the range's full scale in that unit.</summary>
        public static void GetslideValue(GainValue gain, out float scale, out float max)
        {
            // For the 2 V range FindGainInfo picks no prefix, so scale is 1 and max is 2. For 0.05
            // V it picks milli, so scale is 1000 and max is 50.
            scale = (float)GainNumInfo.PrefixScaleTable[(int)GainNumInfo.FindGainInfo(gain).Unitprefix];
            max = (float)GainFromIndex(gain) * scale;
        }
    }

    /// <summary>One hardware range, compared and stored by its index.</summary>
    public class GainValue : IComparable, IConvertible, ICloneable
    {
        /// <summary>
        /// Equality and hashing use only the position, so any other GainValue built from -1 equals
        /// InvalidGain.
        /// </summary>
        public static readonly GainValue InvalidGain = new GainValue(-1);
        public static readonly GainValue Gain_2v = new GainValue(GainValueE.Gain_x5);
        public static readonly GainValue Gain_10v = new GainValue(GainValueE.Gain_1);

        public GainValueE CurrentValue { get; set; }

        public GainValue(GainValueE value)
        {
            CurrentValue = value;
        }

        public GainValue(int index) : this((GainValueE)index)
        {
        }

        public uint IndexValue() => (uint)CurrentValue;

        public double GainDoubleValue() => ralviVoGains.GainFromIndex(this);

        public static explicit operator GainValue(GainValueE value) => new GainValue(value);

        public static explicit operator GainValueE(GainValue value) => value.CurrentValue;

        /// <summary>
        /// Two nulls are equal, and null is unequal to any instance; otherwise only the positions
        /// are compared.
        /// </summary>
        public static bool operator ==(GainValue a, GainValue b) =>
            ReferenceEquals(a, b) || (!ReferenceEquals(a, null) && !ReferenceEquals(b, null) && a.CurrentValue == b.CurrentValue);

        public static bool operator !=(GainValue a, GainValue b) => !(a == b);

        public override bool Equals(object obj) => obj is GainValue g && g == this;

        public override int GetHashCode() => CurrentValue.GetHashCode();

        public override string ToString() => GainDoubleValue().ToString(System.Globalization.CultureInfo.InvariantCulture);

        /// <summary>
        /// The cast runs first, so a null argument or one that is not a GainValue throws. Ascending
        /// order puts the largest range first.
        /// </summary>
        public int CompareTo(object obj) => CurrentValue.CompareTo(((GainValue)obj).CurrentValue);

        public object Clone() => new GainValue(CurrentValue);

        public TypeCode GetTypeCode() => TypeCode.Object;

        /// <summary>
        /// Succeeds only for a type this object already is, and then returns the same instance.
        /// </summary>
        public object ToType(Type conversionType, IFormatProvider provider) =>
            conversionType.IsInstanceOfType(this) ? this : throw new InvalidCastException();

        /// <summary>
        /// Of the numeric conversions, only double (the range in volts) and uint (the table
        /// position) work; every other one throws InvalidCastException.
        /// </summary>
        public double ToDouble(IFormatProvider provider) => GainDoubleValue();
        public uint ToUInt32(IFormatProvider provider) => IndexValue();
        public bool ToBoolean(IFormatProvider provider) => throw new InvalidCastException();
        public byte ToByte(IFormatProvider provider) => throw new InvalidCastException();
        public char ToChar(IFormatProvider provider) => throw new InvalidCastException();
        public DateTime ToDateTime(IFormatProvider provider) => throw new InvalidCastException();
        public decimal ToDecimal(IFormatProvider provider) => throw new InvalidCastException();
        public short ToInt16(IFormatProvider provider) => throw new InvalidCastException();
        public int ToInt32(IFormatProvider provider) => throw new InvalidCastException();
        public long ToInt64(IFormatProvider provider) => throw new InvalidCastException();
        public sbyte ToSByte(IFormatProvider provider) => throw new InvalidCastException();
        public float ToSingle(IFormatProvider provider) => throw new InvalidCastException();
        public string ToString(IFormatProvider provider) => ToString();
        public ushort ToUInt16(IFormatProvider provider) => throw new InvalidCastException();
        public ulong ToUInt64(IFormatProvider provider) => throw new InvalidCastException();
    }

    /// <summary>How a range is shown: the unit prefix that suits it and its decimal places.</summary>
    public class GainNumInfo
    {
        /// <summary>
        /// Indexed by UnitPrefix in declaration order (NoneE, Milli, Micro); PrefixStrings follows
        /// the same order.
        /// </summary>
        public static readonly double[] PrefixScaleTable = { 1, 1e3, 1e6 };
        private static readonly string[] PrefixStrings = { "", "m", "\u00b5" };

        public GainValue GainValue { get; set; }
        public UnitPrefix Unitprefix { get; set; }
        public short DecimalPlaces { get; set; }
        public string UnitType { get; set; } = "V";

        public static GainNumInfo FindGainInfo(GainValue gain)
        {
            double range = gain.GainDoubleValue();
            // Ranges of 1 V and up get no prefix, ranges from 1 mV up get milli, and smaller
            // ranges get micro. So 0.5 V becomes milli and 0.0005 V becomes micro.
            UnitPrefix prefix = range >= 1 ? UnitPrefix.NoneE : range >= 1e-3 ? UnitPrefix.Milli : UnitPrefix.Micro;
            double scaled = range * PrefixScaleTable[(int)prefix];
            // Decimal places follow the scaled value: 500 mV gets 1, 20 V gets 2, and 5 V or 2 mV
            // get 3.
            return new GainNumInfo { GainValue = gain, Unitprefix = prefix, DecimalPlaces = (short)(scaled >= 100 ? 1 : scaled >= 10 ? 2 : 3) };
        }

        public string GetUnitPrefixString() => PrefixStrings[(int)Unitprefix];
    }
}
