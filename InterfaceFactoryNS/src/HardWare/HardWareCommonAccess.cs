using System;
using System.IO;
using System.Collections.Generic;
using InterfaceFactoryNS.CommonTypes;
using static InterfaceFactoryNS.ApplicationGlobals;
using InterfaceFactoryNS.QuickSetSettings;
using RalvivoCommon;

namespace InterfaceFactoryNS.HardWare
{
    /* 
     * IFileAccessEQ is the abstract interface class for accessing File data (read and write) of any type 
     * (binary, text, primative, composite).
     * IFileAccessEQ is implimeted over generics and new types are easly added to the system.
     * 
     * Members
     *    IFileAccessEQ.Data16(), IFileAccessEQ.Data32() are Store / Write / Read for given 16 or 32 bit objects on a file
     *    IFileAccessEQ.SaveSpaceForSizeOfObject64(), Save space for Object to be finalized.
     *                                             The 64 bit paramater must not be modified. 
     *                                             The space saved is the parameter variable size.
     *    IFileAccessEQ.CurrentLocation()          Current Disk locate pointer (allows saving space on the object and updating it).
     *    IFileAccessEQ.SpaceSaverSize()           Size of the space saver. Its memory reserved for objects with unkown size.
     *    IFileAccessEQ.FinalizeObject()           The object is finshed and the size to write into the object saved space. 
     *    IFileAccessEQ.MoveToFileLocation()       Move the file disk pointer to a new location on the file. 
     *                                             Used to move around to finalize an objects size.

    */


    public interface IDataSType
    {
        /// <summary>
        /// Reads or writes this item; the accessor's direction decides which one happens.
        /// </summary>
        void FileAction(IFileAccessEQ file);

        /// <summary>
        /// False means this item does not take part in the given file version.
        /// </summary>
        bool Supported(int version);
    }



    /// <summary>
    /// Shared error state and direction for binary and text accessors.
    /// </summary>
    public interface ICommonAccessEQ
    {
        bool Errors();

        string ErrorMessage
        {
            get;
        }

        /// <summary>
        /// Records an error, which Errors and ErrorMessage then report.
        /// </summary>
        void SetError(string message);

        /// <summary>
        /// Exactly one of AreWeWriting and AreWeReading is expected to be true for an accessor.
        /// </summary>
        bool AreWeWriting { get; }

        bool AreWeReading { get; }
    }


    public interface IFileAccessEQ : ICommonAccessEQ
    {
        /// <summary>
        /// Reserves space for a 64-bit size to be filled in later and returns its file position;
        /// the argument must not be changed before finalizing.
        /// </summary>
        Int64 SaveSpaceForSizeOfObject64(ref Int64 num);

        Int64 SaveSpaceForSizeOfObject32(ref Int32 num);

        /// <summary>
        /// Writes a 32-bit value at an earlier position, for patching a value once it is known.
        /// </summary>
        void                UpdateFileLocation(Int64 posLocation, Int32 value);
        Int64               FinalizeObject(Int64 diskPointLocation);
        bool                MoveToFileLocation(Int64 pos);
        /// <summary>
        /// Moves relative to the current position, unlike MoveToFileLocation, which moves to an
        /// absolute position.
        /// </summary>
        Int64               OffSetMoveToFileLocation(Int64 pos);

        Int64               CurrentLocation();
        Int32               SpaceSaverSize();

        /// <summary>
        /// The Data methods work in both directions: on write they store the value, on read they
        /// fill the ref argument.
        /// </summary>
        void DataBool(ref bool num);
        void WriterBytes(byte[] buffer, Int32 count);
        byte[] ReadBytes(Int32 count);
        void DataByte(ref Byte num);
        /// <summary>
        /// The Read and Writer methods work in one direction only; use them only when the
        /// accessor's direction matches.
        /// </summary>
        Int16               Read16();
        UInt16              ReadU16();
        Int32               Read32();
        void Writer16(Int16 num);
        void WriterU16(UInt16 num);
        void Writer32(Int32 num);
        void Data16(ref Int16 num);
        void DataU16(ref UInt16 num);
        void Data32(ref Int32 num);
        void DataU32(ref UInt32 num);
        void DataFloat32(ref float num);
        void Data64(ref Int64 num);
        void Writer64(Int64 num);
        Int64 Read64();

        void DataString(ref String stringData);

        void WriteDataString(String stringData);
        
        String ReadDataString();

        
        
        /// <summary>
        /// Generic form of the Data methods: it writes newData or returns the value read.
        /// </summary>
        T Data<T>(T newData);
        void DataList<T>(IFileAccessEQ file, ref List<T> newData);

        /// <summary>
        /// Markers split sections of the file; Marker_Peak reads the next marker without moving
        /// past it, while Marker_Next moves past it.
        /// </summary>
        bool Marker_Check(UInt32 marker);
       
        bool Marker_Next(out UInt32 marker);
        bool Marker_Peak(out UInt32 marker);

        /// <summary>
        /// Holds raw settings blocks that were not loaded, so they can be written back without
        /// being lost.
        /// </summary>
        List<byte[]> UnloadedSettings { get; set; }

        /// <summary>
        /// Call when the file access is finished.
        /// </summary>
        void Closing();

        byte[] ReadBlockOfData(Int64 dataSize);

        bool WrtieBlockOfData(byte[] data);

    }


    /// <summary>
    /// Text export writer; Div writes the separator that SetDiv sets.
    /// </summary>
    public interface ITxtAccessEQ : ICommonAccessEQ
    {
        void TxtCommentWithSpace(string comment);

        void TxtComment(string comment);
    
        void DataPoint(double dValue);

        void Comment(string comment, double dataValue);

        void DataPointWithSpace(double dValue);

        void NewLine();

        /// <summary>
        /// Picks which record's settings are exported as text.
        /// </summary>
        RecordIndex ExportTextSettings { get; set; }
    
        void Div();
        void SetDiv(string div);
    }
}
