/*
 * Reads and writes instrument data files over one Stream with a single object for both directions.
 * The mode passed to the constructor picks a binary writer, binary reader, text writer or text
 * reader. Most Data* methods check AreWeWriting and either write their ref argument or overwrite
 * it with the value read, so the same call sequence can both save and load a structure.
 * Size-prefixed blocks are made by reserving a placeholder with SaveSpaceForSizeOfObject64/32 and
 * patching it later with FinalizeObject or UpdateFileLocation, which seek back and then return to
 * where writing left off. Data<T> picks a format from the runtime type, and 32-bit markers let
 * readers check file structure.
 */
namespace InterfaceFactoryNS.HardWare
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Text;

    using RalvivoCommon;
    using InterfaceFactoryNS.CommonTypes;

    // *************  FileAccessEQ  ******************
    // This is the file I/O for communicating with the instrument
    //
    public class FileAccessEQ : TxtAccessEQ, IFileAccessEQ, ITxtAccessEQ
    {
        /// <summary>
        /// Raw byte blocks held for callers through UnloadedSettings; nothing else in this class
        /// reads or writes them.
        /// </summary>
        private List<byte[]> mUnloadedSettings;

        public RecordIndex ExportTextSettings { get; set; }
        /// <summary>
        /// Only the binary modes can set mErrors here; the text modes just wrap the stream. UTF-8
        /// applies to every string and char read or written.
        /// </summary>
        public FileAccessEQ(Stream stream, FileBaseC.Mode mode, bool readOnly = false)
        {
            mReadOnly = readOnly;
            mErrors = false;

            if (mode == FileBaseC.Mode.WriteModeE)
            {
                this.mWriter = new BinaryWriter(stream, System.Text.Encoding.UTF8);
                if (null == mWriter)
                    mErrors = true;
            }
            else if (mode == FileBaseC.Mode.ReadModeE)
            {
                this.mReader = new BinaryReader(stream, System.Text.Encoding.UTF8);
                if (null == mReader)
                    mErrors = true;
            }
            else if (mode == FileBaseC.Mode.WriteTextModeE)
            {
                this.mWriterTxt = new StreamWriter(stream, System.Text.Encoding.UTF8);
            }
            else if (mode == FileBaseC.Mode.ReadTextModeE)
            {
                this.mReaderTxt = new StreamReader(stream, System.Text.Encoding.UTF8);
            }
            // The mode is kept so that the Writer and Reader properties can assert they are used
            // only in the matching binary mode.
            this.mMode = mode;
        }
        public bool Errors()
        {
            return this.mErrors;
        }

        public void SetError(string message)
        {
            ErrorMessage = message;
            this.mErrors = true;
        }
        // *  Writer is a BinaryWriter 



        private BinaryWriter Writer
        {
            get
            {
                // In any mode but WriteModeE, including WriteTextModeE, this assertion fires, so
                // binary calls must not be made on a text-mode instance.
                DebugAssertError.Assert(mMode == FileBaseC.Mode.WriteModeE, "Assert()");
                return mWriter;
            }
        }


        // *  Reader is a BinaryReader 
        private BinaryReader Reader
        {
            get
            {
                DebugAssertError.Assert(mMode == FileBaseC.Mode.ReadModeE, "Assert()");
                return mReader;
            }
        }

        /// <summary>
        /// Eight bytes, the size of the Int64 placeholder written by SaveSpaceForSizeOfObject64.
        /// </summary>
        public int SpaceSaverSize()
        {
            return 8;
        }

        // ****  SaveSpaceForSizeOfObject  **************
        // Used to skip over the size bytes when creating a file

        public long SaveSpaceForSizeOfObject64(ref long num)
        {
            // When reading, -1 is returned, which FinalizeObject treats as nothing to patch, so
            // callers can pass the result straight through. Example: writing at position 100
            // returns 100 and leaves the stream at 108.
            long offset = -1;
            if (AreWeWriting)
            {
                offset = Writer.BaseStream.Position;
                num = -1;
                Writer.Write(num);
            }
            else
            {
                // On read, num receives the stored size and the stream moves past the 8-byte
                // field.
                num = Reader.ReadInt64();
            }
            return offset;
        }
        /// <summary>
        /// Four-byte form of the placeholder; patch it with UpdateFileLocation, which writes an
        /// Int32, not with FinalizeObject, which writes an Int64.
        /// </summary>
        public long SaveSpaceForSizeOfObject32(ref int num)
        {
            long offset = -1;
            if (AreWeWriting)
            {
                offset = Writer.BaseStream.Position;
                num = -1;
                Writer.Write(num);
            }
            else
            {
                num = Reader.ReadInt32();
            }
            return offset;
        }

        public void UpdateFileLocation(long posLocation, int value)
        {
            // Negative values are skipped, so the -1 left by a read or an unset count is never
            // written back.
            if (AreWeWriting && value >= 0)
            {
                long currentLocation = Writer.BaseStream.Position;
                Writer.BaseStream.Seek(posLocation, SeekOrigin.Begin);
                Writer.Write(value);
                // Seeking back to the saved position lets writing continue after the patch.
                Writer.BaseStream.Seek(currentLocation, SeekOrigin.Begin);
            }
        }

        public long CurrentLocation()
        {
            if (AreWeWriting)
            {
                return Writer.BaseStream.Position;
            }
            else
            {
                return Reader.BaseStream.Position;
            }
        }

        public bool MoveToFileLocation(long pos)
        {
            long location = -1;
            if (AreWeWriting)
            {
                location = Writer.BaseStream.Seek(pos, SeekOrigin.Begin);
            }
            else
            {
                location = Reader.BaseStream.Seek(pos, SeekOrigin.Begin);
            }
            // Seek can report a different position than requested; a mismatch is logged as a soft
            // event, and the bool result tells the caller.
            if (pos != location)
            {
                DebugAssertError.Assert0EventMessage(EventE.InstrumentCollectionE, IssueLevelE.Soft,
                                            "FileAccessEQ::MoveToFileLocation, Failed to move to point:" +
                                            pos.ToString() + "Currently at:" + location.ToString());
            }
            return pos == location;
        }

        /// <summary>
        /// Moves relative to the current position and returns the new absolute position.
        /// </summary>
        public long OffSetMoveToFileLocation(long pos)
        {
            if (AreWeWriting)
            {
                return Writer.BaseStream.Seek(pos, SeekOrigin.Current);
            }
            else
            {
                return Reader.BaseStream.Seek(pos, SeekOrigin.Current);
            }

        }

        public long FinalizeObject(long diskPointLocation)
        {
            if (AreWeWriting && diskPointLocation >= 0)
            {
                long currentLocation = Writer.BaseStream.Position;

                // The size is measured from the start of the 8-byte placeholder, so it includes
                // the placeholder itself. Example: placeholder at 100 and current position 140
                // writes 40 at offset 100, returns to 140 and returns 40.
                long numDiff = currentLocation - diskPointLocation;

                Writer.BaseStream.Seek(diskPointLocation, SeekOrigin.Begin);

                Writer.Write(numDiff);

                Writer.BaseStream.Seek(currentLocation, SeekOrigin.Begin);
                return numDiff;
            }
            // Returned when reading or when no placeholder was reserved (offset below zero).
            return -1;
        }

        public void DataBool(ref bool num)
        {
            if (AreWeWriting)
            {
                Writer.Write(num);
            }
            else
            {
                num = Reader.ReadBoolean();
            }
        }

        public void DataByte(ref byte num)
        {
            if (AreWeWriting)
            {
                Writer.Write(num);
            }
            else
            {
                num = Reader.ReadByte();
            }
        }

        public void WriterBytes(byte[] buffer, int count)
        {
            // Writes only the first count bytes of buffer.
            Writer.Write(buffer, 0, count);
        }
        public byte[] ReadBytes(int count)
        {
            byte[] buffer = new byte[count];
            // The result comes from BinaryReader.ReadBytes, which returns fewer than count bytes
            // if the stream ends first.
            buffer = (Reader.ReadBytes(count));
            return buffer;
        }
        public void WriterChars(char[] buffer, int count)
        {
            Writer.Write(buffer, 0, count);
        }
        public char[] ReadChars(int count)
        {
            char[] buffer = new char[count];
            // count is a number of characters decoded as UTF-8, not a number of bytes.
            buffer = (Reader.ReadChars(count));
            return buffer;
        }
        public short Read16()
        {
            return Reader.ReadInt16();
        }
        public UInt16 ReadU16()
        {
            return Reader.ReadUInt16();
        }
        public void Writer16(Int16 num)
        {
            Writer.Write(num);
        }
        public void WriterU16(UInt16 num)
        {
            Writer.Write(num);
        }

        public Int32 Read32()
        {
            return Reader.ReadInt32();
        }
        // *  WriteD32  
        public void Writer32(Int32 num)
        {
            Writer.Write(num);
        }

        public void Data16(ref Int16 num)
        {
            if (AreWeWriting)
            {
                Writer.Write(num);
            }
            else
            {
                num = Reader.ReadInt16();
            }
        }

        public void DataU16(ref UInt16 num)
        {
            if (AreWeWriting)
            {
                Writer.Write(num);
            }
            else
            {
                num = Reader.ReadUInt16();
            }
        }

        public void Data32(ref Int32 num)
        {
            if (AreWeWriting)
            {
                Writer.Write(num);
            }
            else
            {
                num = Reader.ReadInt32();
            }
        }

        public void DataU32(ref UInt32 num)
        {
            if (AreWeWriting)
            {
                Writer.Write(num);
            }
            else
            {
                num = Reader.ReadUInt32();
            }
        }

        public void DataFloat32(ref float num)
        {
            if (AreWeWriting)
            {
                Writer.Write(num);
            }
            else
            {
                num = Reader.ReadSingle();
            }
        }

        public void DataFloat64(ref double num)
        {
            if (AreWeWriting)
            {
                Writer.Write(num);
            }
            else
            {
                num = Reader.ReadDouble();
            }
        }

        // *  Dataint64(ref udom int64)
        public void DataU64(ref ulong num)
        {
            if (AreWeWriting)
            {
                Writer.Write(num);
            }
            else
            {
                num = Reader.ReadUInt64();
            }
        }

        // *  Dataint64(ref udom int64)
        public void Data64(ref long num)
        {
            if (AreWeWriting)
            {
                Writer.Write(num);
            }
            else
            {
                num = Reader.ReadInt64();
            }
        }

        // *  WriteD64  
        public void Writer64(long num)
        {
            Writer.Write(num);
        }

        public Int64 Read64()
        {
            return Reader.ReadInt64();
        }

        public void WriteDataString(string stringData)
        {
            DataString(ref stringData);
        }

        public string ReadDataString()
        {
            string stringData = "";
            DataString(ref stringData);
            return stringData;
        }
        /// <summary>
        /// BinaryWriter writes a 7-bit encoded length prefix and then the UTF-8 bytes, and
        /// ReadString expects the same layout; writing a null string throws ArgumentNullException.
        /// </summary>
        public void DataString(ref string stringData)
        {
            if (AreWeWriting)
            {
                Writer.Write(stringData);
            }
            else
            {
                stringData = Reader.ReadString();
            }
        }

        /// <summary>
        /// The count goes through the file argument as an Int16, while the elements go through this
        /// instance's Data&lt;T&gt;. When reading, items are appended, so pass an empty list. A
        /// count above 32767 wraps when cast: 40000 becomes -25536 and the loop writes no elements.
        /// </summary>
        public void DataList<T>(IFileAccessEQ file, ref List<T> newData)
        {
            Int16 ui = (Int16)newData.Count;
            file.Data16(ref ui);
            for (int i = 0; i < ui; i++)
            {
                if (file.AreWeReading)
                {
                    // Data<T> returns the decoded value when reading, so default(T) only selects
                    // the type.
                    newData.Add(Data<T>(default(T)));
                }
                else
                {
                    Data<T>(newData[i]);
                }
            }
        }


        /// <summary>
        /// When writing, the input is returned unchanged; when reading, the decoded value is
        /// returned. An unsupported type logs a soft event, moves no bytes and returns the input.
        /// </summary>
        public T Data<T>(T newData)
        {
            Type type = typeof(T);              // Get the type for T
            if (type == typeof(UInt16) ||
                type == typeof(Int16) ||
                type == typeof(UInt32) ||
                type == typeof(Int32) ||
                type == typeof(UInt64) ||
                type == typeof(Int64) ||
                type == typeof(float) ||
                type == typeof(double) ||
                type == typeof(bool) )
            {
                if (AreWeWriting)
                {
                    // Writing through dynamic picks the BinaryWriter overload at run time from the
                    // real type, so a UInt16 takes 2 bytes and a double takes 8.
                    dynamic data = Convert.ChangeType(newData, type);
                    Writer.Write(data);
                }
                else
                {
                    // Marshal.SizeOf reports 4 for bool (its Win32 marshalled size), but
                    // BinaryWriter stores a bool in 1 byte, so the read size is set to 1.
                    int size = Marshal.SizeOf(type);
                    if(type == typeof(bool))
                    {
                        size = 1;
                    }
                    dynamic retValue = null;
                    var buffV = ReadBytes(size);
                    if (type == typeof(Int16))
                    {
                        retValue = BitConverter.ToInt16(buffV, 0);
                    }
                    else if (type == typeof(UInt16))
                    {
                        retValue = BitConverter.ToUInt16(buffV, 0);
                    }
                    else if (type == typeof(Int32))
                    {
                        retValue = BitConverter.ToInt32(buffV, 0);
                    }
                    else if (type == typeof(UInt32))
                    {
                        retValue = BitConverter.ToUInt32(buffV, 0);
                    }
                    else if (type == typeof(Int64))
                    {
                        retValue = BitConverter.ToInt64(buffV, 0);
                    }
                    else if (type == typeof(UInt64))
                    {
                        retValue = BitConverter.ToUInt64(buffV, 0);
                    }
                    else if (type == typeof(float))
                    {
                        retValue = BitConverter.ToSingle(buffV, 0);
                    }
                    else if (type == typeof(double))
                    {
                        retValue = BitConverter.ToDouble(buffV, 0);
                    }
                    else if (type == typeof(bool))
                    {
                        retValue = BitConverter.ToBoolean(buffV, 0);
                    }
                    // The decoded value is converted back to T through the type code of T before
                    // the cast.
                    return (T)Convert.ChangeType(retValue, Type.GetTypeCode(typeof(T)));
                }
            }
            else if(type.IsEnum)
            {
                if (AreWeWriting)
                {
                    // Enums always take 2 bytes whatever their underlying type; an enum value
                    // outside -32768..32767 makes Convert.ToInt16 throw OverflowException.
                    dynamic data = Convert.ToInt16(Convert.ChangeType(newData, type));
                    Writer16(data);
                }
                else
                {
                    dynamic retValue = Read16();
                    return (T)Convert.ChangeType(retValue, Type.GetTypeCode(typeof(T)));
                }

            }
            else if (type == typeof(string))
            {
                if (AreWeWriting)
                {
                    dynamic data = Convert.ChangeType(newData, type);
                    data = Convert.ToString(data);
                    WriteDataString(data);
                }
                else
                {
                    return (T)Convert.ChangeType(ReadDataString(), Type.GetTypeCode(typeof(T)));
                }
            }
            else if (type == typeof(GainValue))
            {
                if (AreWeWriting)
                {
                    // A gain is stored as its index in 4 bytes and rebuilt by casting that index
                    // to GainValueE.
                    UInt32 gain = (newData as GainValue).IndexValue();
                    DataU32(ref gain);
                }
                else
                {
                    UInt32 gain = 0;
                    DataU32(ref gain);
                    GainValue gainValue = new GainValue((GainValueE)gain);
                    return (T)Convert.ChangeType(gainValue, Type.GetTypeCode(typeof(T)));
                }
            }
            else if (type == typeof(ECorderSpeed))
            {
                if (AreWeWriting)
                {
                    // A speed is stored as its Int16 index and rebuilt from that index.
                    Int16 speedIndex = (newData as ECorderSpeed).SpeedIndex();
                    Data16(ref speedIndex);
                }
                else
                {
                    Int16 speedIndex = 0;
                    Data16(ref speedIndex);
                    ECorderSpeed speed = new ECorderSpeed(speedIndex);
                    return (T)Convert.ChangeType(speed, Type.GetTypeCode(typeof(T)));
                }
            }
            else if (type == typeof(HardwareClientChannelIndex) ||
                type == typeof(VirtualChannelIndex)
                )
            {
                // Both channel index types are stored as their Int16 Value, so the type, not the
                // bytes, decides which one is rebuilt.
                bool hardware = type == typeof(HardwareClientChannelIndex);
                Int16 value = 0;
                if (AreWeWriting)
                {
                    if (hardware)
                    {
                        value = ((HardwareClientChannelIndex)Convert.ChangeType(newData, typeof(HardwareClientChannelIndex))).Value;
                    }
                    else
                    {
                        value = ((VirtualChannelIndex)Convert.ChangeType(newData, typeof(VirtualChannelIndex))).Value;
                    }
                    Data16(ref value);
                }
                else
                {
                    Data16(ref value);
                    if (hardware)
                    {
                        return (T)Convert.ChangeType(new HardwareClientChannelIndex(value), Type.GetTypeCode(typeof(T)));
                    }
                    else
                    {
                        return (T)Convert.ChangeType(new VirtualChannelIndex(value), Type.GetTypeCode(typeof(T)));
                    }
                }
            }
            else if (type == typeof(DateTime))
            {
                if (AreWeWriting)
                {
                    // ToBinary packs the ticks and the DateTimeKind into one long, and FromBinary
                    // restores both.
                    long curDate = Convert.ToDateTime(Convert.ChangeType(newData, type)).ToBinary();
                    Data64(ref curDate);
                }
                else
                {
                    DateTime defaultData = DataTimes.GetMin;
                    long curDate = 0;
                    Data64(ref curDate);
                    return (T)Convert.ChangeType(DateTime.FromBinary(curDate), Type.GetTypeCode(typeof(T)));
                }
            }
            else if (type == typeof(TimeSpan))
            {
                if (AreWeWriting)
                {
                    // A TimeSpan is stored as its tick count in 100-nanosecond units; one second
                    // is written as 10,000,000.
                    long curTimeSpan = ((TimeSpan)Convert.ChangeType(newData, type)).Ticks;
                    Data64(ref curTimeSpan);
                }
                else
                {
                    long curTimeSpan = 0;
                    Data64(ref curTimeSpan);
                    dynamic test = new TimeSpan(curTimeSpan);
                    return test;
                }
            }
            else
            {
                DebugAssertError.Assert0EventMessage(EventE.InstrumentCollectionE, IssueLevelE.Soft,
                                            "FileAccessEQ::T Data<T>(T newData), unsupported type for saving/reading");
            }

            return newData;

        }

        // *  Marker_Check  
        public bool Marker_Check(UInt32 _marker)
        {
            // When writing, the expected marker is written and the check always passes; when
            // reading, the next 4 bytes are compared and a mismatch also fires a debug assertion.
            // The stream advances 4 bytes either way.
            UInt32 marker = _marker;
            DataU32(ref marker);
            DebugAssertError.Assert(_marker == marker, "Assert()");
            return (_marker == marker);
        }
        public bool Marker_Next(out UInt32 marker)
        {
            // Reads the next 4-byte marker whatever its value; the result is always true.
            marker = 0;
            DataU32(ref marker);
            return true;
        }

        public bool Marker_Peak(out UInt32 _marker)
        {
            _marker = 0;
            try
            {
                // The position is restored after the read, so a later Marker_Check or Marker_Next
                // sees the same marker. An exception, such as reading past the end, gives false.
                long location = CurrentLocation();
                DataU32(ref _marker);
                MoveToFileLocation(location);
            }
            catch
            {
                return false;
            }
            return true;
        }

        // *  ReadBlockOfData  
        public Byte[] ReadBlockOfData(long dataSize)
        {
            // A size above Int32.MaxValue wraps when cast to int.
            return Reader.ReadBytes((int)(dataSize));  // you MUST cast (i.e.- (int)) long to other int types 
        }


        // *  WrtieBlockOfData  
        public bool WrtieBlockOfData(byte[] data)
        {
            try
            {
                // The array is written raw with no length prefix, so the reader must already know
                // the size to pass to ReadBlockOfData. Any exception is reported as a soft
                // assertion and gives false.
                Writer.Write(data);
                return true;
            }
            catch (Exception e)
            {
                DebugAssertError.AssertException(IssueLevelE.SoftAssert, e);
            }
            return false;
        }
        public List<Byte[]> UnloadedSettings
        {
            get
            {
                return mUnloadedSettings;
            }
            set
            {
                mUnloadedSettings = value;
                return;
            }
        }
    }
}
