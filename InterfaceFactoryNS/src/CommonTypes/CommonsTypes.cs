using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using RalvivoCommon;
using InterfaceFactoryNS.HardWare;

namespace InterfaceFactoryNS.CommonTypes
{
	#region Classes

	//Hardware Channel Index will be usedful to map Channels to PowerLab, Pod or LabTRANS drivers
	public struct HardwareClientChannelIndex : IConvertible
	{
		/// <summary>
		/// The stimulator's first channel is hardware channel 0, the same value as
		/// kMLFirstChannelE.
		/// </summary>
		private static readonly HardwareClientChannelIndex mStimulatorFirstChannel = new HardwareClientChannelIndex(0);
		private short value;
		public HardwareClientChannelIndex(short value)
		{
			this.value = value;
		}
		public HardwareClientChannelIndex(int value)
		{
			// Values outside the short range are truncated here rather than rejected.
			this.value = (short)value;
		}
		public HardwareClientChannelIndex(HareWareChannelsE value)
		{
			this.value = (short)value;
		}
		public static HardwareClientChannelIndex StimulatorFirstChannel
		{
			get { return mStimulatorFirstChannel; }
		}
		/// <summary>
		/// Converts this zero-based client index to the one-based server index, so client 0 becomes
		/// server 1.
		/// </summary>
		public HardwareServerChannelIndex ReturnZero2OneIndex()
		{
			return new HardwareServerChannelIndex(this.value + 1);
		}
		public static int Base1to0(int base1)
		{
			return base1 - 1;
		}
		public bool IsDigital
		{
			// The digital status channel is the value -1, so it sits before channel 0 and fails
			// ValidRange.
			get { return this.value == (short)HareWareChannelsE.kDigStatusIndexE; }
		}
		/// <summary>
		/// Adds one to a zero-based index, so 0 becomes 1.
		/// </summary>
		public static int Base0to1(int base0)
		{
			return base0 + 1;
		}
		public bool AreWeConnected()
		{
			return !(this.value == HWChannelNotConnected.value);
		}
		public short Value
		{
			get { return value; }
		}
		/// <summary>
		/// This mutates the value before returning a copy, so on a readonly field or a temporary
		/// copy the stored value does not change.
		/// </summary>
		public HardwareClientChannelIndex ForwardOne()
		{
			value += 1;
			return this;
		}
		public HardwareClientChannelIndex BackOne()
		{
			value -= 1;
			return this;
		}
		public bool ValidRange(short lessThan)
		{
			// The index must be in 0 to lessThan-1. The not-connected value -10 is already
			// excluded by the lower bound.
			return (this.Value >= 0 && this.Value < lessThan && this.Value != HWChannelNotConnected.Value);
		}
		public bool Valid()
		{
			return this.Value != HWChannelNotConnected.Value;
		}
		/// <summary>
		/// The negative values are sentinels (digital status, not set, all selected) that share the
		/// short range with real channel numbers.
		/// </summary>
		public enum HareWareChannelsE
		{
			kDigStatusIndexE = -1, kMLFirstChannelE = 0,
			HardWareChannelNotSetE = -10,
			HardWareChannelAllSelectedE = -11
		}

		public static explicit operator HardwareClientChannelIndex(int value)
		{
			return new HardwareClientChannelIndex((short)value);
		}

		public static HardwareClientChannelIndex operator +(HardwareClientChannelIndex first, HardwareClientChannelIndex second)
		{
			// The sum is cast back to short and wraps silently on overflow.
			return new HardwareClientChannelIndex((short)(first.value + second.value));
		}
		public static HardwareClientChannelIndex operator -(HardwareClientChannelIndex first, HardwareClientChannelIndex second)
		{
			return new HardwareClientChannelIndex((short)(first.value - second.value));
		}

		public static bool operator >(HardwareClientChannelIndex first, HardwareClientChannelIndex second)
		{
			return (first.Value > second.Value);
		}
		public static bool operator <(HardwareClientChannelIndex first, HardwareClientChannelIndex second)
		{
			return (first.Value < second.Value);
		}
		public static bool operator >=(HardwareClientChannelIndex first, HardwareClientChannelIndex second)
		{
			return (first.Value >= second.Value);
		}
		public static bool operator <=(HardwareClientChannelIndex first, HardwareClientChannelIndex second)
		{
			return (first.Value <= second.Value);
		}
		public static bool operator ==(HardwareClientChannelIndex first, HardwareClientChannelIndex second)
		{
			return (first.Value == second.Value);
		}
		public static bool operator !=(HardwareClientChannelIndex first, HardwareClientChannelIndex second)
		{
			return (first.Value != second.Value);
		}

		//Overrides and Inherits from Object Class
		public override bool Equals(Object obj)
		{
			// If parameter cannot be cast to Index return false:
			if (obj == null)
			{
				return false;
			}
			// A boxed value of any other type makes this unboxing cast throw InvalidCastException
			// rather than return false.
			HardwareClientChannelIndex q = (HardwareClientChannelIndex)obj;
			// A struct boxed to object is never null, so this check never returns false.
			if ((object)q == null)
			{
				return false;
			}

			return (this.Value == q.Value);
		}
		public override int GetHashCode()
		{
			// Hashes the decimal text of Value, so equal values always hash alike, consistent with
			// Equals.
			return String.Format("{0}", Value).GetHashCode();
		}

		/// <summary>
		/// This field is a mutable static that is not readonly, and every connection and validity
		/// check compares against it.
		/// </summary>
		public static HardwareClientChannelIndex HWChannelNotConnected = new HardwareClientChannelIndex(HareWareChannelsE.HardWareChannelNotSetE);
		//IConvertible 
		//This tells us we are NOT a Object that can be Cast
		public TypeCode GetTypeCode()
		{
			return TypeCode.Object;
		}
		//Returns a Boolean value base on the value of the current instance.
		public bool ToBoolean(IFormatProvider provider)
		{ throw new InvalidCastException(); }
		//Returns an 8-bit unsigned integer equivalent to the value of the current instance.
		public byte ToByte(IFormatProvider provider)
		{ throw new InvalidCastException(); }
		//Returns a Unicode character equivalent to the value of the current instance.
		public char ToChar(IFormatProvider provider)
		{ throw new InvalidCastException(); }
		//Returns a signed byte equivalent to the value of the current instance.
		public sbyte ToSByte(IFormatProvider provider)
		{ throw new InvalidCastException(); }
		//Returns a 16-bit signed integer equivalent to the value of the current instance.
		public Int16 ToInt16(IFormatProvider provider)
		{ throw new InvalidCastException(); }
		//Returns a 32-bit signed integer equivalent to the value of the current instance.
		public Int32 ToInt32(IFormatProvider provider)
		{ throw new InvalidCastException(); }
		//Returns a 64-bit signed integer equivalent to the value of the current instance.
		public Int64 ToInt64(IFormatProvider provider)
		{ throw new InvalidCastException(); }
		//Returns a 16-bit unsigned integer equivalent to the value of the current instance.
		public UInt16 ToUInt16(IFormatProvider provider)
		{ throw new InvalidCastException(); }
		//Returns a 32-bit unsigned integer equivalent to the value of the current instance.
		public UInt32 ToUInt32(IFormatProvider provider)
		{ throw new InvalidCastException(); }
		//Returns a 64-bit unsigned integer equivalent to the value of the current instance.
		public UInt64 ToUInt64(IFormatProvider provider)
		{ throw new InvalidCastException(); }

		//Convert.ToSingle(Object, IFormatProvider) takes both an Int16 object and a Double object as parameters.
		//Converts the value of the specified 16-bit signed integer to a single-precision floating point number.

		public Single ToSingle(IFormatProvider provider)
		{ throw new InvalidCastException(); }
		//Returns a double-precision floating point number equivalent to the value of the current instance.
		public double ToDouble(IFormatProvider provider)
		{ throw new InvalidCastException(); }
		//Returns a Decimal number equivalent to the value of the current instance.
		public Decimal ToDecimal(IFormatProvider provider)
		{ throw new InvalidCastException(); }
		//Returns a DateTime instance equivalent to the value of the current instance.
		public DateTime ToDateTime(IFormatProvider provider)
		{ throw new InvalidCastException(); }
		//Returns a String instance equivalent to the value of the current instance.
		public string ToString(IFormatProvider provider)
		{ throw new InvalidCastException(); }
		//	TypeCode.Object, we convert to self as is
		public object ToType(Type conversionType, IFormatProvider provider)
		{
			// Only conversion to this same struct type succeeds. Every other target type throws.
			if (Type.GetTypeCode(conversionType) == TypeCode.Object)
			{
				if (typeof(HardwareClientChannelIndex).Equals(conversionType))
				{
					return this;
				}
				throw new InvalidCastException(String.Format(
						"Conversion to a {0} is not supported.", conversionType.Name));
			}
			throw new InvalidCastException(String.Format(
				"Conversion to {0} is not supported.", conversionType.Name));
		}
	}

	//We store some selection points based on Records and Channels this class makes them easer to deral with
	public class RecordVChannelIndex
	{
		private RecordIndex mRecord;
		private VirtualChannelIndex mChannel;
		public const int ReadWrite = 0;
		public const int ReadOnly = 1;
		int mFlags;

		/// <summary>
		/// The shared Default is created ReadOnly, so its Record and Channel setters leave it
		/// unchanged.
		/// </summary>
		private static readonly RecordVChannelIndex mDefault = new RecordVChannelIndex(RecordIndex.UnSetRecord, VirtualChannelIndex.UnSetChannel, ReadOnly);

		public RecordIndex Record
		{
			get { return mRecord; }
			// Writes are dropped unless Flags is ReadWrite, and in debug builds a dropped write
			// also asserts.
			protected set { if (CheckReadFlag) mRecord = value; }
		}
		public void ChangeRecordIndex(RecordIndex rIndex)
		{
			this.Record = rIndex;
		}
		public VirtualChannelIndex Channel
		{
			get { return mChannel; }
			protected set { if (CheckReadFlag) mChannel = value; }
		}
		public void ChangeVirtualChannelIndex(VirtualChannelIndex cIndex)
		{
			this.Channel = cIndex;
		}
		public int Flags
		{
			get { return mFlags; }
			// Flags is public and can be reset to ReadWrite, which makes a ReadOnly instance
			// changeable again.
			set { mFlags = value; }
		}

		private bool CheckReadFlag
		{
			get
			{
				DebugAssertError.Assert(mFlags == ReadWrite);
				return mFlags == ReadWrite;
			}
		}

		public static RecordVChannelIndex Default
		{
			get { return mDefault; }
		}

		/// <summary>
		/// Clone copies the flags, so a clone of a ReadOnly instance stays read-only.
		/// </summary>
		public Object Clone()
		{
			return new RecordVChannelIndex(this.Record, this.Channel, this.Flags);
		}
		public RecordVChannelIndex(RecordIndex record, VirtualChannelIndex channel, int flags = ReadWrite)
		{
			mRecord = record;
			mChannel = channel;
			mFlags = flags;
		}
	}

	public struct TimeIndex
	{
		private double mSeconds;

		public TimeIndex(double seconds)
		{
			this.mSeconds = seconds;
		}
		/// <summary>
		/// NaN marks an unset time. NaN never compares equal, even to itself, so test it with
		/// double.IsNaN.
		/// </summary>
		private const double RESET = double.NaN;
		public void Reset()
		{
			this.mSeconds = RESET;
		}
		public double Seconds
		{
			get { return mSeconds; }
			set { mSeconds = value; }
		}
	}

	public class ChannelScaleValue : ICloneable
	{
		public enum ApplyToE { AllAndNew, Current };
		public RecordIndex Record { get; set; }
		public VirtualChannelIndex Channel { get; set; }
		public float MinValue { get; set; }
		public float MaxValue { get; set; }
		public ApplyToE ApplyTo { get; set; }

		public ChannelScaleValue() { }

		/// <summary>
		/// Clone copies only the property values, so Record and Channel are shared if they are
		/// reference types.
		/// </summary>
		public Object Clone()
		{
			return new ChannelScaleValue(this.Record, this.Channel, this.ApplyTo, this.MinValue, this.MaxValue);
		}


		/// <summary>
		/// rChan must not be null, because its members are read before the other constructor runs.
		/// </summary>
		public ChannelScaleValue(RecordVChannelIndex rChan, ApplyToE applyTo, float min, float max) :
				this(rChan.Record, rChan.Channel, applyTo, min, max) { }

		public ChannelScaleValue(RecordIndex record, VirtualChannelIndex channel, ApplyToE applyTo, float min, float max)
		{
			this.Record = record;
			this.Channel = channel;
			this.ApplyTo = applyTo;
			this.MinValue = min;
			this.MaxValue = max;
		}
	}

	public class HardChannelScaleValue : ICloneable
	{
		public enum ApplyToE { AllAndNew, Current };
		public RecordIndex Record { get; set; }
		public HardwareClientChannelIndex Channel { get; set; }
		public float MinValue { get; set; }
		public float MaxValue { get; set; }

		public HardChannelScaleValue() { }

		public Object Clone()
		{
			// Unlike ChannelScaleValue, this type carries no ApplyTo property, and its ApplyToE
			// enum is not used by any member.
			return new HardChannelScaleValue(this.Record, this.Channel, this.MinValue, this.MaxValue);
		}

		public HardChannelScaleValue(RecordIndex record, HardwareClientChannelIndex channel, float min, float max)
		{
			this.Record = record;
			this.Channel = channel;
			this.MinValue = min;
			this.MaxValue = max;
		}
	}

	// store file offset to the data so we can load back later if need be
	public class RecordDiskIndex
	{
		/// <summary>
		/// -111 marks offsets that have not been read or written yet.
		/// </summary>
		private const long NOTSET = -111;
		public long mStartIndex;
		public long mEndIndex;
		/// <summary>
		/// The same call both reads and writes, depending on the file's direction. It returns the
		/// byte count of two 64-bit fields, which is 16.
		/// </summary>
		public long ImportOrExportData(IFileAccessEQ file)
		{
			file.Data64(ref mStartIndex);
			file.Data64(ref mEndIndex);
			return 2 * 8;
		}
		public RecordDiskIndex()
		{
			mStartIndex = NOTSET;
			mEndIndex = NOTSET;
		}
	}

	//The Digital Bits class will collect a list of bits that are currently High
	//These are fed into C code and converted into events
	//It basically is a wrap around the Bits class for testing bits on a 16 bit digital bit stream
	public class DigitalBitsClass : BitsClass
	{
		public DigitalBitsClass(UInt16 bits) : base((int)bits)
		{
		}
		/// <summary>
		/// mask is a mask, not a bit position, so BitSet(4) tests bit 2.
		/// </summary>
		public bool BitSet(int mask)
		{
			return (this.Value & mask) > 0;
		}
	}

	//Some Management classes use these bits to track certain aspects of the GUI or sampling device
	public class BitsClass : ICloneable
	{
		/// <summary>
		/// The initial setting.
		/// </summary>
		public int Value { get; set; }

		/// <summary>
		/// How many bits are considered 'active'
		/// </summary>
		/// <remarks>With a value of 8, only bits 0 - 7 are considered active</remarks>
		public int ActiveBits { get; set; }

		public BitsClass()
		{
			this.Value = 0;
			// The default of 8 limits enumeration, ChannelList and ExportTextChannelList to bits 0
			// to 7 even when higher bits are set.
			this.ActiveBits = 8;
		}
		public BitsClass(int value) : this()
		{
			this.Value = value;
		}
		public Object Clone()
		{
			return new BitsClass(this.Value) { ActiveBits = this.ActiveBits };
		}

		/// <summary>
		/// Parallel population count over all 32 bits, ignoring ActiveBits. For Value 0b1011 the
		/// result is 3.
		/// </summary>
		public int Count
		{
			get
			{
				int v = this.Value, c;
				c = v - ((v >> 1) & 0x55555555);
				c = ((c >> 2) & 0x33333333) + (c & 0x33333333);
				c = ((c >> 4) + c) & 0x0F0F0F0F;
				c = ((c >> 8) + c) & 0x00FF00FF;
				c = ((c >> 16) + c) & 0x0000FFFF;
				return c;
			}
		}
		public bool GetBit(int index)
		{
			// For index 31 the mask is negative, so "> 0" reports bit 31 as clear even when it is
			// set.
			return (this.Value & (1 << index)) > 0;
		}
		public void SetBit(int index, bool state)
		{
			if (state)
				this.Value |= (1 << index);
			else
				this.Value &= ~(1 << index);
		}
		//This is not used anymore in LT LiquidTrans which is using index from Left to Right
		//The C code uses the Flip Index and subtracts the FLIP from 32 , BitMask DigitalInMask are set up this way
		//The end result is that if a page has DigitalInMask bits setting set , the C code will process them. 
		public int FlipIndex(int index)
		{
			// Mirrors a position within ActiveBits. With 8 active bits, index 0 maps to 7 and
			// index 7 maps to 0.
			DebugAssertError.Assert((index >= 0) && (index < this.ActiveBits ));
			return this.ActiveBits - index - 1;
		}
		//Useful for Rejection setting so that all bits come in for a pre
		public void TurnOnAllBits()
		{
			// Int32.MaxValue sets bits 0 to 30. Bit 31, the sign bit, stays clear.
			this.Value = Int32.MaxValue;
		}

		//For use in generating a report
		public String ChannelList()
		{
			StringBuilder sb = new StringBuilder();
			bool first = true;

			// Enumerates through the GetEnumerator method below, even though the class does not
			// implement IEnumerable.
			foreach (var channelIndex in this)
			{
				if (!first)
					sb.Append(",");
				// DisplayValue is used for the report, so the numbering follows whatever
				// VirtualChannelIndex shows.
				sb.Append(channelIndex.DisplayValue.ToString());
				first = false;
			}
			return sb.ToString();
		}
		//Export the set channels (base 1) separated by '-'
		public String ExportTextChannelList()
		{
			int FIRSTCH = 1;
			StringBuilder sb = new StringBuilder();
			int lastActiveValue = -1;
			string separator = "-";

			// Every set bit is listed, each separated by "-". Bits 0, 1 and 3 give "1-2-4", not a
			// collapsed range.
			for (int position = 0; position < ActiveBits; position++)
			{
				if (this.GetBit(position))
				{
					//Record the start index mark 
					if (lastActiveValue < 0)
					{
						sb.Append((position + FIRSTCH).ToString());
						lastActiveValue = position;
					}
					else
					{
						//Add a separator
						sb.Append(separator + (position + FIRSTCH).ToString());
						lastActiveValue = position;
					}

				}
			}
			// The result is an empty string when no active bit is set.
			return sb.ToString();
		}
		public IEnumerator<VirtualChannelIndex> GetEnumerator()
		{
			for (int position = 0; position < ActiveBits; position++)
			{
				if (this.GetBit(position))
				{
					// Positions are zero-based, so bit 0 yields virtual channel 0.
					yield return (new VirtualChannelIndex(position));
				}
			}
		}
	}

	/// <summary>
	/// Hold DIgital input bit status for UI use and for saving to file
	/// </summary>
	public class DigitalInputStatus
	{
		private const int NumberOfPins = 16;
		public int NumOfDigInBits { get; set; }
		public int DigitalInMask { get; set; }
		public int FirstDigInput { get; set; }
		public int ExtTrigBit { get; set; }
		public int MainsTrigBit { get; set; }
		public int StimMarkTrigBit { get; set; }
		/// <summary>
		/// The array is sized for 16 pins and filled with NoSrc in the constructor.
		/// </summary>
		public BitSource[] PinType = new BitSource[NumberOfPins];

		public DigitalInputStatus()
		{
			this.NumOfDigInBits = 0;
			this.DigitalInMask = 0;
			this.FirstDigInput = 0;
			this.ExtTrigBit = 0;
			this.MainsTrigBit = 0;
			this.StimMarkTrigBit = 0;
			for (int i = 0; i < NumberOfPins; i++) PinType[i] = BitSource.NoSrc;
		}

	};

	public enum BitSource { NoSrc, Mains, ExtTrig, DigInput };
	#endregion

}
