using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

using RalvivoCommon;

namespace InterfaceFactoryNS.CommonTypes
{
	public class ECorderSpeed : IConvertible, IComparable, ICloneable
	{
		/// <summary>
		/// These are positions in SpeedIndexLookup: position 12 holds 1000 samples per second and
		/// position 9 holds 100. The default speed is Speed1000Index.
		/// </summary>
		public const short Speed1000Index=12;  
		public const short Speed100Index=9;   

		//This is a preparation to change the speed type of double to some ECorder Speed class

		#region Constructors

		private static readonly ECorderSpeed mDefault = new ECorderSpeed(-1);
		public static ECorderSpeed Default
		{
			get { return mDefault; }
		}

		public ECorderSpeed()
		{
			this.mSpeedIndex = Speed1000Index;
		}
		public ECorderSpeed(Int16 index)
		{
			// Only the upper bound is checked, because negative indexes select slow speeds.
			DebugAssertError.Assert(NumSpeedIndexEntries() > index);
			this.mSpeedIndex = index;
		}
		public ECorderSpeed(ECorderSpeed eCorder)
		{
			this.mSpeedIndex = eCorder.mSpeedIndex;
		}

		#endregion

		#region Interfaces

		public int CompareTo(Object obj)
		{
			if (obj == null)
				return 1;
			ECorderSpeed other = obj as ECorderSpeed;
			if (other != null)
				return this.SamplesPerSecond.CompareTo(other.SamplesPerSecond);
			throw new ArgumentException("Object is not a GainValue");
		}

		public Object Clone()
		{
			return new ECorderSpeed(this.mSpeedIndex);
		}
		#endregion

		#region Configuration Propeties



		public static Int32 NumSpeedIndexEntries()
		{
			return SpeedIndexLookup().Count();
		}

		static Int32 NumSlowSpeedIndexEntries()
		{
			return SlowSpeedIndexLookup.Count();
		}

		public static double SpeedFromIndex(Int16 speedIndex)
		{
			//Check if slow speeds
			if (speedIndex < 0)
				return SlowSpeedIndexLookup[-speedIndex - 1];
			return SpeedIndexLookup()[speedIndex];
		}
		public Int16 SpeedIndex()
		{
			return this.mSpeedIndex;
		}

		public UInt32 usPerSample
		{
			get { return UsPerSample(this.mSpeedIndex); }
		}

		public Int16 CurrentValue
		{
			get { return this.mSpeedIndex; }
			set { this.mSpeedIndex = value; }
		}

		public double SamplesPerSecond
		{
			get { return SpeedFromIndex(this.mSpeedIndex); }
		}

		public double SampleIntervalInSeconds
		{
			// At 0.1 samples per second the interval is 10 seconds.
			get { return 1 / SpeedFromIndex(this.mSpeedIndex); }
		}

		public UInt32 UsPerSample(int speedIndex)
		{
			// Out-of-range indexes return 0 rather than throwing.
			if (speedIndex >= NumSpeedIndexEntries() ||
					(speedIndex < 0) && (-speedIndex > NumSlowSpeedIndexEntries()))
			{
				DebugAssertError.Assert0();
				return 0;
			}
			//Check if slow speeds
			if (speedIndex < 0)
				return (UInt32)((1000000.0 / SlowSpeedIndexLookup[-speedIndex - 1]) + 0.5);

			// Rounds to the nearest microsecond. 40000 samples per second gives 25, and 0.1
			// samples per second gives 10000000.
			return (UInt32)((1000000.0 / (SpeedIndexLookup()[speedIndex])) + 0.5);
		}

		static double[] SpeedIndexLookupA = null;
		static double[] SpeedIndexLookup()
		{
			// The table is built on first use. The operator comparisons rely on it staying in
			// ascending order.
			if (SpeedIndexLookupA == null)
				SpeedIndexLookupA = new double[]{
			0.1, 0.2, 0.4,  1.0, 2.0, 4.0,
			10.0, 20.0, 40.0, 
			100.0, 200.0, 400.0,
			1000.0, 2000.0, 4000.0, 
			10000.0, 20000.0, 40000.0, 
			100000.0, 200000.0, 400000.0, 
			1000000.0, 2000000.0, 4000000.0, 
			10000000.0, 20000000.0, 40000000.0, 
			100000000.0};
			return SpeedIndexLookupA;
		}

		//Pick due to sample train speed not to pick up noise
		private static readonly double[] SlowSpeedIndexLookup = 
				{0.5, 0.2 , 0.1 , 0.0666666666666667 ,0.0333333333333333 , 0.0166666666666667
					, 0.00833333333333333, 0.00333333333333333, 0.00166666666666667,
					0.00111111111111111,  0.000555555555555556 };

		public static ECorderSpeed ECorderSpeedFromSPS(double samples)
		{
			//Do not use a floating point number so just use a tolerance to find the correct index
			double[] speeds = SpeedIndexLookup();
			Int16 found = -1;
			for (Int16 i = 0; i < speeds.Length; i++)
			{
				// The match window runs from just under one entry up to almost twice it. So 150
				// selects 100, and a rate between tabled values matches the entry below it.
				if (speeds[i] * 0.995 < samples &&
					 speeds[i] * 1.995 > samples)
				{
					found = i;
					break;
				}
			}
			if (found == -1)
			{
				DebugAssertError.Assert0("ECorderSpeedFromSPS:Cound not find device speed");
				// When nothing matches, it falls back to index 0, which is 0.1 samples per second.
				return new ECorderSpeed(0);
			}
			return new ECorderSpeed(found);
		}

		public static Int16 SpeedIndexDecimalPlaces(Int16 speedIndex)
		{
			// Only non-negative indexes work here, because a slow index would throw
			// IndexOutOfRangeException. The table must stay the same length as SpeedIndexLookup.
			return SpeedIndexExportDecimalPlacesLookup()[speedIndex];
		}
		static Int16[] SpeedIndexExportDecimalPlaces = null;

		//The export values allow for the digitizing resolution to be higher than the sample rate
		//examples are 1,2,5,10 sps but can be anything in between
		static Int16[] SpeedIndexExportDecimalPlacesLookup()
		{
			if (SpeedIndexExportDecimalPlaces == null)
				SpeedIndexExportDecimalPlaces =  new Int16[]{
			0, 0, 0 , 0, 0, 0,
			1, 1, 1, 
			2, 2, 2,
			3, 3, 3, 
			4, 4, 4, 
			5, 5, 5,
			6, 6, 6, 
			7, 7, 7, 
			8};
			return SpeedIndexExportDecimalPlaces;
		}
		public static Boolean operator >= (ECorderSpeed first, ECorderSpeed second)
		{
			return (first.SpeedIndex() >= second.SpeedIndex());
		}
		public static Boolean operator <= (ECorderSpeed first, ECorderSpeed second)
		{
			return (first.SpeedIndex() <= second.SpeedIndex());
		}

		public static Boolean operator >(ECorderSpeed first, ECorderSpeed second)
		{
			return (first.SpeedIndex() > second.SpeedIndex());
		}
		public static Boolean operator <(ECorderSpeed first, ECorderSpeed second)
		{
			return (first.SpeedIndex() < second.SpeedIndex());
		}

		public static ECorderSpeed ZeroSpeed(ECorderSpeed request, Int32 ecorder_max_speed)
		{
			// -1 means there is no maximum. A request below the maximum is returned unchanged.
			if (request.SamplesPerSecond < ecorder_max_speed || ecorder_max_speed == -1)
				return request;
			//Find the Index
			double[] speeds = SpeedIndexLookup();
			// Returns the fastest entry not above the maximum. With a maximum of 150, index 9
			// (100) is returned.
			for (Int16 i = 1; i < speeds.Length; i++)
			{
				if (speeds[i] > ecorder_max_speed)
				{
					return new ECorderSpeed((Int16)(i - 1));
				}
			}
			// If the maximum is at least the largest entry, this returns index 3 (1 sample per
			// second), not the top speed.
			return new ECorderSpeed(3);
		}

		public static String[] ArrayOfSpeedsSupportedAsStrings(ECorderSpeed max_speed_supported)
		{
			int mincsmi = 0;
			System.Int16 maxcsmi = max_speed_supported.SpeedIndex();
			// Caps the index at the end of the table. A negative maximum gives an empty list.
			maxcsmi = (short)Math.Min(NumSpeedIndexEntries() - 1, maxcsmi);

			List<String> result = new List<string>();
			for (Int16 i = (Int16)mincsmi; i <= maxcsmi; i++)
			{
				double speed = SpeedFromIndex(i);
				if (speed >= 1000.0)
				{
					speed = speed / 1000.0;
					// At 1000 and above the value is shown in kHz, so 2000 gives "2 kHz".
					// InvariantCulture keeps "." as the decimal point.
					result.Add(speed.ToString(CultureInfo.InvariantCulture) + " kHz");
				}
				else result.Add(speed.ToString(CultureInfo.InvariantCulture) + " Hz");
			}
			return result.ToArray();
		}
		public static double[] ArrayOfSpeedsSupportedAsDouble(ECorderSpeed max_supported)
		{
			List<double> elems = new List<double>();
			for (Int16 i = 0; i < NumSpeedIndexEntries(); i++)
			{
				if (max_supported.mSpeedIndex >= i)
					elems.Add(SpeedFromIndex(i));
			}
			return elems.ToArray();
		}

		#region IConvertible

		//This tells us we are NOT a Object that can be Cast
		public TypeCode GetTypeCode()
		{
			return TypeCode.Object;
		}
		//Returns a Boolean value base on the value of the current instance.
		public bool ToBoolean(IFormatProvider provider)
		{ throw new System.InvalidCastException(); }
		//Returns an 8-bit unsigned integer equivalent to the value of the current instance.
		public byte ToByte(IFormatProvider provider)
		{ throw new System.InvalidCastException(); }
		//Returns a Unicode character equivalent to the value of the current instance.
		public char ToChar(IFormatProvider provider)
		{ throw new System.InvalidCastException(); }
		//Returns a signed byte equivalent to the value of the current instance.
		public sbyte ToSByte(IFormatProvider provider)
		{ throw new System.InvalidCastException(); }
		//Returns a 16-bit signed integer equivalent to the value of the current instance.
		public Int16 ToInt16(IFormatProvider provider)
		{ throw new System.InvalidCastException(); }
		//Returns a 32-bit signed integer equivalent to the value of the current instance.
		public Int32 ToInt32(IFormatProvider provider)
		{ throw new System.InvalidCastException(); }
		//Returns a 64-bit signed integer equivalent to the value of the current instance.
		public Int64 ToInt64(IFormatProvider provider)
		{ throw new System.InvalidCastException(); }
		//Returns a 16-bit unsigned integer equivalent to the value of the current instance.
		public UInt16 ToUInt16(IFormatProvider provider)
		{ throw new System.InvalidCastException(); }
		//Returns a 32-bit unsigned integer equivalent to the value of the current instance.
		public UInt32 ToUInt32(IFormatProvider provider)
		{ throw new System.InvalidCastException(); }
		//Returns a 64-bit unsigned integer equivalent to the value of the current instance.
		public UInt64 ToUInt64(IFormatProvider provider)
		{ throw new System.InvalidCastException(); }

		//Convert.ToSingle(Object, IFormatProvider) takes both an Int16 object and a Double object as parameters.
		//Converts the value of the specified 16-bit signed integer to a single-precision floating point number.

		public Single ToSingle(IFormatProvider provider)
		{ throw new System.InvalidCastException(); }
		//Returns a double-precision floating point number equivalent to the value of the current instance.
		public double ToDouble(IFormatProvider provider)
		{ throw new System.InvalidCastException(); }
		//Returns a Decimal number equivalent to the value of the current instance.
		public Decimal ToDecimal(IFormatProvider provider)
		{ throw new System.InvalidCastException(); }
		//Returns a DateTime instance equivalent to the value of the current instance.
		public DateTime ToDateTime(IFormatProvider provider)
		{ throw new System.InvalidCastException(); }
		//Returns a String instance equivalent to the value of the current instance.
		public string ToString(IFormatProvider provider)
		{ throw new System.InvalidCastException(); }
		//	TypeCode.Object, we convert to self as is
		public object ToType(Type conversionType, IFormatProvider provider)
		{
			if (Type.GetTypeCode(conversionType) == TypeCode.Object)
			{
				if (typeof(ECorderSpeed).Equals(conversionType))
				{
					return this;
				}
				throw new InvalidCastException(String.Format(
						"Conversion to a {0} is not supported.", conversionType.Name));
			}
			throw new InvalidCastException(String.Format(
				"Conversion to {0} is not supported.", conversionType.Name));
		}
		#endregion

		#endregion

		#region Private DATA

		Int16 mSpeedIndex = Speed1000Index;
		#endregion
	}
}
