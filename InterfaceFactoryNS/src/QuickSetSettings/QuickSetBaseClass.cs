namespace InterfaceFactoryNS.QuickSetSettings
{
    using RalvivoCommon;
    using InterfaceFactoryNS;
    using InterfaceFactoryNS.CommonTypes;
    using InterfaceFactoryNS.HardWare;
    using System;

    /// <summary>
    /// QuickCode with a key and value
    /// </summary>
    /// <typeparam name="KEY">The Enum Key</typeparam>
    public class QuickSetVirtualChannelCode<KEY>: QuickSetCode<KEY>
    {
        /// <summary>
        /// Gets or sets the RChan
        /// </summary>
        public RecordVChannelIndex RChan { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="QuickSetVirtualChannelCode{KEY}"/> class.
        /// </summary>
        /// <param name="command">The command<see cref="KEY"/></param>
        /// <param name="value">The value<see cref="object"/></param>
        public QuickSetVirtualChannelCode(RecordVChannelIndex chan, KEY command, object value = null, QuickFlags flags = QuickFlags.kQuickNotSetOptionFlag)
            : base(command, value, flags)
        {
            // The record channel is kept separate from the command and value that the base class
            // holds.
            RChan = chan;
        }
    }

    /// <summary>
    /// QuickSetCode has an index into an array of QSet items
    /// </summary>
    /// <typeparam name="KEY"> what items in the array is a pointer into.</typeparam>
    public class QuickSetCodeWithIndex<KEY> : QuickSetCode<KEY>
    {
        public int Index { get; set; }
        /// <summary>
        /// Index is cut down to short for the virtual channel, so values outside the short range
        /// wrap around.
        /// </summary>
        public VirtualChannelIndex IndexVChan { get => new VirtualChannelIndex((short)Index); set => Index = value.Value; }
        /// <summary>
        /// Uses the channel number from the record index as the int index.
        /// </summary>
        public QuickSetCodeWithIndex(RecordVChannelIndex index, KEY command, object value = null, QuickFlags flags = QuickFlags.kQuickNotSetOptionFlag)
                : this((int)index.Channel.Value, command, value, flags)
        {
        }

        public QuickSetCodeWithIndex(int index, KEY command, object value = null, QuickFlags flags = QuickFlags.kQuickNotSetOptionFlag)
                : base(command, value, flags)
        {
            Index = index;
        }

        public QuickSetCodeWithIndex(KEY command, object value = null, QuickFlags flags = QuickFlags.kQuickNotSetOptionFlag)
                : base(command, value, flags)
        {
            // -1 marks a code that has no index.
            Index = -1;
        }

    }

    /// <summary>
    /// QuickCode with a key and value
    /// </summary>
    /// <typeparam name="KEY">The Enum Key</typeparam>
    public class QuickSetCode<KEY>
    {
        /// <summary>
        /// An object to be get/set in a QuickSet class
        /// </summary>
        private readonly KEY mCommand;   // the command

        /// <summary>
        /// the value to be set/get from an object
        /// </summary>
        protected object mValue;

        /// <summary>
        /// The mFlags for options.
        /// </summary>
        private readonly QuickFlags mFlags;

        /// <summary>
        /// Gets the key used for a command
        /// </summary>
        public KEY Command
        {
            get { return mCommand; }
        }

        /// <summary>
        /// Gets the quick flag
        /// </summary>
        public QuickFlags Flag { get { return mFlags; } }

        /// <summary>
        /// Gets or sets the value as an object
        /// </summary>
        public object Value
        {
            get
            {
                return mValue;
            }
            set
            {
                mValue = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="QuickSetCode{KEY}"/> class.
        /// </summary>
        /// <param name="command">The command<see cref="KEY"/></param>
        /// <param name="value">The value<see cref="object"/></param>
        public QuickSetCode(KEY command, object value = null, QuickFlags flags = QuickFlags.kQuickNotSetOptionFlag)
        {
            mCommand = command;
            mValue = value;
            mFlags = flags;
        }

        public static bool TypeCheck(QuickSetCode<KEY> quickSetCode, object foundObject)
        {
            if (foundObject!= null && quickSetCode!=null)
            {
                // Passes when the found object has the same runtime type as the code's value. A
                // null value never matches here.
                bool worked = foundObject.GetType() == quickSetCode.Value?.GetType();
                if (!worked)
                    worked = foundObject.GetType().IsGenericType && foundObject.GetType().GetGenericTypeDefinition() == typeof(DataMType<>);
                if (worked)
                    return true;
            }
            // Asserts only on the failing path. The same check would be false here, so the assert
            // fires.
            DebugAssertError.Assert(foundObject != null && quickSetCode != null && foundObject.GetType() == quickSetCode.Value?.GetType());
            return false;
        }

        /// <summary>
        /// Get the speed for the code.
        /// </summary>
        /// <returns> the speed value</returns>
        public ECorderSpeed GetChannelSpeed()
        {
            // A generic value is taken to be a DataMType and is read through IDataMType. Any other
            // generic type gives null from the as cast, and the call then throws. A null mValue
            // throws in GetType().
            if (mValue.GetType().IsGenericType)
                return (mValue as IDataMType).GetESpeed();

            if (mValue.GetType() == typeof(ECorderSpeed))
                return (ECorderSpeed)mValue;

            DebugAssertError.Assert0EventMessage(EventE.InvalidParameter, IssueLevelE.Error, "GetChannelSpeed");
            // On a type mismatch, the assert is raised and a default speed is returned.
            return new ECorderSpeed();


        }

        /// <summary>
        /// Gets the record index
        /// </summary>
        /// <returns>The record index held by the code</returns>
        public RecordIndex GetRecordIndex()
        {
            if (mValue.GetType().IsGenericType)
                return (mValue as IDataMType).GetRecordIndex();

            if (mValue.GetType() == typeof(RecordIndex))
                return (RecordIndex)mValue;

            DebugAssertError.Assert0EventMessage(EventE.InvalidParameter, IssueLevelE.Error, "GetRecordIndex");
            // On a type mismatch, the assert is raised and a default record index is returned.
            return new RecordIndex();
        }


        /// <summary>
        /// Gets the implicit operator for a speed
        /// </summary>
        /// <param name="c">The c<see cref="QuickSetCode{KEY}"/></param>
        public static implicit operator ECorderSpeed(QuickSetCode<KEY> c)
        {
            return c.GetChannelSpeed();
        }

        /// <summary>
        /// Get the Gain if this is a gain value.
        /// </summary>
        /// <returns>The gain value</returns>
        public GainValue GetGain()
        {
            if (mValue.GetType().IsGenericType)
                return (mValue as IDataMType).GetGain();

            if (mValue.GetType() == typeof(GainValue))
                return mValue as GainValue;
            
            DebugAssertError.Assert0();
            // Callers get null when the value is not a gain.
            return null;
        }

        /// <summary>
        /// Gets the implicit operator for a gain
        /// </summary>
        /// <param name="c">The c<see cref="QuickSetCode{KEY}"/></param>
        public static implicit operator GainValue(QuickSetCode<KEY> c)
        {
            return c.GetGain();
        }
        /// <summary>
        /// Get the enum
        /// </summary>
        /// <returns>enum value as an int</returns>
        public int GetENUM()
        {
            // A non-generic value is converted with Convert.ToInt32, which accepts enums and
            // numeric types.
            if (!mValue.GetType().IsGenericType)
                return Convert.ToInt32(mValue);

            return (mValue as IDataMType).GetENUM();
        }

        /// <summary>
        /// Get the string
        /// </summary>
        /// <returns>string value</returns>
        public string GetString()
        {

            // Only a plain string is accepted. DataMType-wrapped strings fall through to the
            // assert.
            if (mValue.GetType() == typeof(string))
                return mValue as string;

            DebugAssertError.Assert0();
            // Returns an empty string on a mismatch.
            return "";
        }

        /// <summary>
        /// Get the bool
        /// </summary>
        /// <returns>bool value</returns>
        public bool GetBool()
        {
            if (mValue.GetType().IsGenericType)
                return (mValue as IDataMType).GetBoolean();

            if (mValue.GetType() == typeof(bool))
                return Convert.ToBoolean(mValue);

            DebugAssertError.Assert0();
            return false;
        }
        /// <summary>
        /// Gets the Int
        /// </summary>
        public int GetInt32()
        {
            if (mValue.GetType().IsGenericType)
                return (mValue as IDataMType).GetInt32();

            Type t = mValue.GetType();
            // short, int and uint are accepted. A uint above int.MaxValue makes Convert throw an
            // OverflowException.
            if (t ==typeof(short) || t==typeof(int) || t==typeof(uint))
                return Convert.ToInt32(mValue);

            DebugAssertError.Assert0();
            // The mismatch value of int.MaxValue can't be told apart from a real stored maximum.
            return int.MaxValue;
        }

        public short GetInt16()
        {
            if (mValue.GetType().IsGenericType)
                return (mValue as IDataMType).GetInt16();

            if (mValue.GetType() == typeof(short))
                return Convert.ToInt16(mValue);

            DebugAssertError.Assert0();
            return short.MaxValue;
        }

        public byte GetByte()
        {
            if (mValue.GetType().IsGenericType)
                return (mValue as IDataMType).GetByte();

            if (mValue.GetType() == typeof(byte))
                return Convert.ToByte(mValue);

            DebugAssertError.Assert0();
            return byte.MaxValue;
        }

        /// <summary>
        /// worked reports whether the conversion threw. A failure returns a boxed int 0, not a
        /// value of the requested type.
        /// </summary>
        public object GetNumberType(Type type, out bool worked)
        {
            worked = true;
            try
            {
                if (mValue.GetType().IsGenericType)
                    return (mValue as IDataMType).GetType(type);

                // Convert.ChangeType applies range checks, so for example 70000 to ushort throws
                // and is caught.
                return Convert.ChangeType(mValue, type);
            }
            catch
            {
                worked = false;
            }
            return 0;
        }

        /// <summary>
        /// Gets the unsigned short
        /// </summary>
        public ushort GetUInt16()
        {
            bool worked;
            // The result is kept boxed, since the failure path of GetNumberType returns a boxed
            // int rather than a ushort.
            object convert = GetNumberType(typeof(ushort), out worked);

            if (mValue.GetType().IsGenericType)
                return (mValue as IDataMType).GetUInt16();

            if (mValue.GetType() == typeof(ushort))
                return Convert.ToUInt16(mValue);


            DebugAssertError.Assert0EventMessage(EventE.InvalidTypeConversion, IssueLevelE.Error, "GetUInt16");
            return ushort.MaxValue;
        }

        /// <summary>
        /// Gets the unsigned Int
        /// </summary>
        public uint GetUInt32()
        {
            if (mValue.GetType().IsGenericType)
                return (mValue as IDataMType).GetUInt32();

            Type t = mValue.GetType();
            // A negative int throws an OverflowException in Convert.ToUInt32.
            if ( t == typeof(ushort) || t==typeof(uint) || t==typeof(int))
                return Convert.ToUInt32(mValue);


            DebugAssertError.Assert0EventMessage(EventE.InvalidTypeConversion, IssueLevelE.Error, "GetUInt32");
            return uint.MaxValue;
        }

        /// <summary>
        /// Gets the float
        /// </summary>
        public float GetFloat32()
        {
            if (mValue.GetType().IsGenericType)
                return (mValue as IDataMType).GetFloat32();

            Type t = mValue.GetType();
            // A double is narrowed to float and can lose precision. Values beyond the float range
            // become infinity.
            if (t == typeof(float) || t == typeof(Double))
                return Convert.ToSingle(mValue);

            DebugAssertError.Assert0EventMessage(EventE.InvalidTypeConversion, IssueLevelE.Error, "GetFloat32");
            return float.MaxValue;
        }

        /// <summary>
        /// Gets the unsigned long
        /// </summary>
        /// <returns></returns>
        public ulong GetUInt64()
        {
            if (mValue.GetType().IsGenericType)
                return (mValue as IDataMType).GetUInt64();

            Type t = mValue.GetType(); 
            // Signed types are not accepted, so a stored int falls to the assert.
            if (t == typeof(ushort) || t == typeof(uint) || t== typeof(ulong))
                return Convert.ToUInt64(mValue);

            DebugAssertError.Assert0EventMessage(EventE.InvalidTypeConversion, IssueLevelE.Error, "GetUInt64");
            return ulong.MaxValue;
        }

        /// <summary>
        /// Gets the double
        /// </summary>
        public double GetFloat64()
        {
            if (mValue.GetType().IsGenericType)
                return (mValue as IDataMType).GetDouble64();

            // Only a double is accepted. A plain float fails even though it would widen.
            if (mValue.GetType() == typeof(double))
                return Convert.ToDouble(mValue);

            DebugAssertError.Assert0EventMessage(EventE.InvalidTypeConversion, IssueLevelE.Error, "GetFloat64");
            return double.MaxValue;
        }

        public TimeSpan GetTimeSpan()
        {
            if (mValue.GetType() == typeof(TimeSpan))
                return (TimeSpan)mValue;

            DebugAssertError.Assert0EventMessage(EventE.InvalidParameter, IssueLevelE.Error, "GetTimeSpan");
            return new TimeSpan();
        }



        /// <summary>
        /// Gets the implicit operator for a bool
        /// </summary>
        /// <param name="c">The c<see cref="QuickSetCode{KEY}"/></param>
        public static implicit operator bool(QuickSetCode<KEY> c)
        {
            // The generic path is the same as in GetBool, and both paths end at the same reader.
            if (c.Value.GetType().IsGenericType)
                return (c.Value as IDataMType).GetBoolean();

            return c.GetBool();
        }


        /// <summary>
        /// Gets the implicit operator for an unsigned int
        /// </summary>
        /// <param name="c">The c<see cref="QuickSetCode{KEY}"/></param>
        public static implicit operator uint(QuickSetCode<KEY> c)
        {
            return c.GetUInt32();
        }
        /// <summary>
        /// Gets the implicit operator for an unsigned long
        /// </summary>
        /// <param name="c">The c<see cref="QuickSetCode{KEY}"/></param>
        public static implicit operator ulong(QuickSetCode<KEY> c)
        {
            return c.GetUInt64();
        }
        /// <summary>
        /// Gets the implicit operator for a int
        /// </summary>
        /// <param name="c">The c<see cref="QuickSetCode{KEY}"/></param>
        public static implicit operator int(QuickSetCode<KEY> c)
        {
            return c.GetInt32();
        }
        /// <summary>
        /// Gets the implicit operator for a float
        /// </summary>
        /// <param name="c">The c<see cref="QuickSetCode{KEY}"/></param>
        public static implicit operator float(QuickSetCode<KEY> c)
        {
            return c.GetFloat32();
        }
        /// <summary>
        /// Gets the implicit operator for a double
        /// </summary>
        /// <param name="c">The c<see cref="QuickSetCode{KEY}"/></param>
        public static implicit operator double(QuickSetCode<KEY> c)
        {
            return c.GetFloat64();
        }
 
    }
}
