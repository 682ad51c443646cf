/*
 * Wraps one setting value of type T together with its default, one or two short keys and a dirty
 * flag that marks possible changes. Some constructors also add the instance to a caller's settings
 * list, which is how the list's owner later iterates over the settings. PerformAction moves the
 * value to or from a driver object's "Value" property through reflection. SaveData writes a key
 * and value only when the value differs from the default, and LoadData reads just the value back.
 * Typed getters and implicit conversions check T and report a mismatch through DebugAssertError.
 */
using System;
using System.Collections.Generic;

using InterfaceFactoryNS.CommonTypes;
using RalvivoCommon;
using InterfaceFactoryNS.HardWare;
using System.Reflection;
using TimeFormat = InterfaceFactoryNS.CommonTypes.DataTimes.TimeFormat;

namespace InterfaceFactoryNS.QuickSetSettings
{
    /// <summary>Automatically handles saving and restoring a variable. T must be of object type</summary>
    public class DataMType<T> : IDataMType, ICloneable where T : IComparable
    {
        /// <summary>
        /// Kept unchanged so Reset can restore it and SaveData can compare against it.
        /// </summary>
        readonly private T mDefaultValue;
        private T mCurrentValue;
        readonly private short mKey;
        /// <summary>
        /// Secondary key, -1 unless given. DataKeyMatch accepts it, but SaveData writes only mKey.
        /// </summary>
        readonly private short mKey2;

        public T CurrentValue
        {
            get { return mCurrentValue; }
        }

        /// <summary>
        /// Starts true in every constructor. It is set on changes and cleared only by
        /// ClearDirtyFlag; SaveData and LoadData leave it alone.
        /// </summary>
        private bool Dirty { get; set; }

        /// <param name="settingList">list saving and restoring functions are called from.</param>
        public DataMType(T defaultValue,
            List<IDataMType> settingList, Enum key)
            : this(defaultValue, settingList, Convert.ToInt16(key))
        {
        }//DataMType

        /// <param name="settingList">list saving and restoring functions are called from.</param>
        public DataMType(T defaultValue,
            List<IDataMType> settingList, 
            short key, short key2 = -1)
        {
            // Default and current start as the same value, so SaveData writes nothing until the
            // value is changed.
            mCurrentValue = mDefaultValue = defaultValue;
            mKey = key;
            mKey2 = key2;
            Dirty = true;

            // A null list is allowed; the instance is then simply not registered anywhere.
            if (settingList != null)
            {
                settingList.Add(this);
            }
        }//DataMType

        /// <summary>
        /// Convert.ToInt16 on the enum throws OverflowException if its underlying value lies
        /// outside the short range.
        /// </summary>
        public DataMType(T defaultValue,
            Enum key): this(defaultValue, Convert.ToInt16(key))
        {
        }//DataMType

        /// <summary>
        /// Does not register in any list; owners such as GlobalScanSetting add the instance to
        /// their own list explicitly.
        /// </summary>
        public DataMType(T defaultValue, short key, short key2 = -1)
        {
            mCurrentValue = mDefaultValue = defaultValue;
            mKey = key;
            mKey2 = key2;
            Dirty = true;
        }//DataMType

        ///<summary>Initializes to copyData</summary>
        public DataMType(DataMType<T> copyData)
        {
            // Copied through DeepCopyObject so a clone does not share reference-type values with
            // its source. The keys are copied directly and the clone starts dirty.
            mDefaultValue = (T)DeepCopyObject(copyData.mDefaultValue);
            mCurrentValue = (T)DeepCopyObject(copyData.mCurrentValue);
            mKey = copyData.mKey;
            mKey2 = copyData.mKey2;
            Dirty = true;
        }//DataMType

        ///<summary>Initializes to mDefault value</summary>
        public void Reset()
        {
            // Goes through SetValue, so Dirty is set only when the current value actually differs
            // from the default.
            SetValue(mDefaultValue);
        }

        private Object DeepCopyObject(Object object2Clone)
        {
            Object newObject = null;
            // Null, primitives and enums are returned as they are, since boxed value types cannot
            // be changed through the shared reference.
            if (object2Clone == null
                || object2Clone.GetType().IsPrimitive
                || object2Clone is Enum)
            {
                newObject = object2Clone;
                return newObject;
            }
            else
            {
                ICloneable cloneable = null;

                if (object2Clone != null)
                {
                    cloneable = object2Clone as ICloneable;
                }
                // Non-primitive values must implement ICloneable. Any other type, such as a struct
                // like DateTime, raises an error event and yields null.
                if (cloneable != null)
                {
                    newObject = cloneable.Clone();
                }
                else
                {
                    DebugAssertError.Assert0EventMessage(EventE.GenericEvent,
                        IssueLevelE.Error,
                        "Unsupported type in DeepCopyObject: " +
                        object2Clone.GetType().ToString());
                }
                return newObject;
            }
        }//DeepCopyObject

        public Object Clone()
        {
            return new DataMType<T>(this);
        }  //Clone

        /// <summary>
        /// Do the action on the  quicSet driver.  Either save a setting to quicSet
        /// or restore the settings from quicSet to this variable.
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="quicSet">A setting driver object.  It must have the property "Value".</param>
        public void PerformAction(QuickSetModeE mode, object quicSet)
        {
            if (mode == QuickSetModeE.ReadE)
            {
                // Read mode pushes the current value into the driver's "Value" property through
                // reflection.
                SetProperty(quicSet, "Value", mCurrentValue);
            }
            else
            {
                // Any mode other than ReadE pulls the driver's Value into this setting and marks
                // it dirty, even if the value did not change.
                try
                {
                    // A direct unboxing cast fails when the boxed type differs from T, for example
                    // when the driver exposes an int and T is short. The fallback reads the
                    // property again and converts it with Convert.ChangeType.
                    mCurrentValue = (T)GetPropValue(quicSet, "Value");
                    Dirty = true;
                }
                catch
                {
                    Type t = typeof(T);
                    mCurrentValue = (T)Convert.ChangeType(
                        GetPropValue(quicSet, "Value"), t);

                    Dirty = true;
                }
            }//else
        }//PerformAction

        public static Object GetPropValue(Object src, string propertyName)
        {
            // GetProperty returns null when no public property has that name, so the GetValue call
            // then throws NullReferenceException.
            PropertyInfo info = src.GetType().GetProperty(propertyName);
            return info.GetValue(src, null);
        }//GetPropValue

        /// <summary>
        /// This uses reflection to set a property in object src
        /// </summary>
        /// <param name="src"></param>
        /// <param name="propertyName"></param>
        /// <param name="newValue"></param>
        private void SetProperty(object src, string propertyName,
            Object newValue)
        {
            // Sets the named property by late binding; the value is passed as the single argument.
            src.GetType().InvokeMember(propertyName, BindingFlags.SetProperty,
                null, src, new object[] { newValue });
        }//SetProperty

        public short DataKeyX()
        {
            return mKey;
        }//DataKeyX

        /// <summary>
        /// Matches either key. Because mKey2 defaults to -1, a query for -1 also matches a setting
        /// built without a second key.
        /// </summary>
        public bool DataKeyMatch(short cKey)
        {
            return mKey == cKey || mKey2 == cKey;
        }//DataKeyMatch

        public bool DirtySettings()
        {
            return Dirty;
        }//DirtySettings

        public void ClearDirtyFlag()
        {
            Dirty = false;
        }//ClearDirtyFlag

        public bool SaveData(IFileAccessEQ fileAccess)
        {
            // Example: with default 5 and current 5, nothing is written and the method returns
            // false. With current 7, mKey and then 7 are written and it returns true.
            if (!EqualityComparer<T>.Default.Equals(mDefaultValue, mCurrentValue))
            {
                fileAccess.Data(mKey);
                fileAccess.Data(mCurrentValue);
                return true;
            }
            return false;
        } //SaveData

        public void LoadData(IFileAccessEQ fileAccess)
        {
            // Reads only a value, with no key, so the stream must already be positioned at this
            // setting's value; Dirty is not changed.
            mCurrentValue = fileAccess.Data(mCurrentValue);
        }  //LoadData

        public void SetValueO(object newValue)
        {
            // Accepts either another DataMType<T>, whose current value is copied, or a raw T. Any
            // other type makes the cast below throw, and null throws when T is a value type.
            DataMType<T> dataMType = newValue as DataMType<T>;
            if (dataMType != null)
            {
                SetValue(dataMType.CurrentValue);
            }
            else
            {
                SetValue((T)newValue);
            }
        }//SetValueO

        public void SetValue(T newValue)
        {
            // Equal values return early and leave Dirty untouched, so repeated writes of the same
            // value do not mark the setting as changed.
            if (EqualityComparer<T>.Default.Equals(newValue, mCurrentValue))
            {
                return;
            }

            mCurrentValue = newValue;
            Dirty = true;
        }//SetValue

        ///<summary>Converts to bool according to type.
        /// <para>
        /// Throws an exception if the type is wrong.
        /// </para>
        /// </summary>
        public static implicit operator bool(DataMType<T> c)
        {
            if (typeof(bool) == typeof(T))
            {
                // Passing through object is required because a generic T cannot be cast to bool
                // directly; the unboxing succeeds because the type check above matched.
                return (bool)(object)c.mCurrentValue;
            }
            // On a type mismatch a fatal event is raised; false is returned only if that call
            // returns.
            DebugAssertError.Assert0EventMessage(EventE.GenericEvent,
                IssueLevelE.Fatal, "Incorrect Data type in DataMType::bool");
            return false;
        }//bool

        ///<summary>Converts to int32 according to type.
        /// <para>
        /// Throws an exception if the type is wrong.
        /// </para>
        /// </summary>
        public static implicit operator int(DataMType<T> c)
        {
            if (typeof(int) == typeof(T))
            {
                return (int)(object)c.mCurrentValue;
            }
            DebugAssertError.Assert0EventMessage(EventE.GenericEvent,
                 IssueLevelE.Fatal, "Incorrect Data type in DataMType::Int32");
            // The fallback int.MinValue is reached only when the fatal assert call returns.
            return int.MinValue;
        }//int

        ///<summary>Converts to TimeFormat according to type.
        /// <para>
        /// Throws an exception if the type is wrong.
        /// </para>
        /// </summary>
        public static implicit operator TimeFormat(DataMType<T> c)
        {
            if (typeof(TimeFormat) == typeof(T))
            {
                return (TimeFormat)(object)c.mCurrentValue;
            }
            DebugAssertError.Assert0EventMessage(EventE.GenericEvent,
                 IssueLevelE.Fatal, "Incorrect Data type in DataMType::Int32");

            return TimeFormat.FromStartOfBlockE;
        }//TimeFormat
        
        public Boolean GetBoolean()
        {
            DebugAssertError.Assert(typeof(bool) == typeof(T), "Assert()");
            return Convert.ToBoolean(mCurrentValue);
        }//GetBoolean
        
        public Int16 GetInt16()
        {
            DebugAssertError.Assert(typeof(Int16) == typeof(T), "Assert()");
            return Convert.ToInt16(mCurrentValue);
        }//GetInt16
        
        public Byte GetByte()
        {
            // GetByte and GetENUM require an enum T. Convert.ToByte throws OverflowException when
            // the enum value is above 255 or negative.
            DebugAssertError.Assert(typeof(T).IsEnum, "Assert()");
            return Convert.ToByte(mCurrentValue);
        }//GetByte
        
        public Int32 GetENUM()
        {
            DebugAssertError.Assert(typeof(T).IsEnum, "Assert()");
            return Convert.ToInt32(mCurrentValue);
        }//GetENUM
        
        public Int32 GetInt32()
        {
            // Accepts uint, int or short. A uint above int.MaxValue makes Convert.ToInt32 throw
            // OverflowException.
            DebugAssertError.Assert(typeof(UInt32) == typeof(T) ||
                typeof(int) == typeof(T) ||
                typeof(short) == typeof(T), "Assert()");
            return Convert.ToInt32(mCurrentValue);
        }//GetInt32

        public Object GetType(Type type)
        {
            // No type check here; the conversion relies on the value implementing IConvertible and
            // throws if the conversion is impossible.
            return Convert.ChangeType(mCurrentValue, type);
        }  //GetType
        
        public UInt16 GetUInt16()
        {
            DebugAssertError.Assert(typeof(UInt16) == typeof(T), "Assert()");
            return Convert.ToUInt16(mCurrentValue);
        }//GetUInt16
        
        public UInt32 GetUInt32()
        {
            DebugAssertError.Assert(typeof(UInt32) == typeof(T), "Assert()");
            return Convert.ToUInt32(mCurrentValue);
        }//GetUInt32
        
        public float GetFloat32()
        {
            DebugAssertError.Assert(typeof(float) == typeof(T), "Assert()");
            return Convert.ToSingle(mCurrentValue);
        }//GetFloat32
        
        public double GetDouble64()
        {
            DebugAssertError.Assert(typeof(double) == typeof(T), "Assert()");
            return Convert.ToDouble(mCurrentValue);
        }//GetDouble64
        
        public UInt64 GetUInt64()
        {
            DebugAssertError.Assert(typeof(UInt64) == typeof(T), "Assert()");
            return Convert.ToUInt64(mCurrentValue);
        }//GetUInt64
        
        public GainValue GetGain()
        {
            DebugAssertError.Assert(typeof(GainValue) == typeof(T), "Assert()");
            // The as-casts in the getters from here on need reference types and yield null if the
            // value is not of the asserted type.
            return mCurrentValue as GainValue;
        }//GetGain

        public String GetString()
        {
            DebugAssertError.Assert(typeof(string) == typeof(T), "Assert()");
            return mCurrentValue as String;
        }//GetString

        public ECorderSpeed GetESpeed()
        {
            DebugAssertError.Assert(typeof(ECorderSpeed) == typeof(T), "Assert()");
            return mCurrentValue as ECorderSpeed;
        }//GetESpeed

        public RecordIndex GetRecordIndex()
        {
            DebugAssertError.Assert(typeof(RecordIndex) ==
                typeof(T), "Assert()");

            return (RecordIndex)Convert.ChangeType(mCurrentValue, typeof(RecordIndex));
        }//GetRecordIndex
    }//class
}
