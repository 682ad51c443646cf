/*
 * Base for objects that save and load themselves as a framed block in a binary file through
 * IFileAccessEQ, using one code path for both reading and writing. ImportOrExportDataWithVersion
 * frames each block as a 64-bit size, a 16-bit block version and the class GUID string. Every
 * registered DataSType value that the block version supports comes next, then the subclass data
 * from ImportOrExportDataV2. Finally the saved size location is handed to FinalizeObject. When
 * reading, the bytes consumed are checked against the stored size, and the position jumps to the
 * block end if they differ. The accessor from the last StartFileOperation stays in a field, and
 * CheckValuesAreVaild, WriteSpaceSaverInt32 and UpdateFileLocation depend on it.
 */
namespace InterfaceFactoryNS.HardWare
{
    using System.Collections.Generic;
    using RalvivoCommon;
    using static InterfaceFactoryNS.QuickSetSettings.GUID_ID;

    public abstract class FileManagementBase : IFileManagementBase
    {
        public const uint START_OF_DATA_BLOCK = 0xBADDCAFEU;
        public const uint D15EA5E = 0xD15EA5EU;
        public const uint ENDOFFILE = 0xCAFED00DU;
        /// <summary>
        /// Version returns this unless overridden, and SupportedVersions accepts only a block
        /// version equal to Version.
        /// </summary>
        public const ushort DefaultVersion = 1;

        public virtual ushort Version
        {
            get
            {
                return DefaultVersion;
            }
        }

        /// <summary>
        /// Overridable, so a subclass can store a GUID other than GUIDForClass. StartFileOperation
        /// both writes and checks this value.
        /// </summary>
        public virtual MyGuid GUIDForSavingClass()
        {
            return this.GUIDForClass();
        }

        public abstract MyGuid GUIDForClass();

        /// <summary>
        /// This is the list that DataSType constructors add themselves to. SaveDataTypes walks it
        /// in insertion order, so the order of construction fixes the order in the file.
        /// </summary>
        public List<IDataSType> MyDataSType
        {
            get
            {
                return this.myDataSType;
            }

            private set
            {
                this.myDataSType = value;
            }
        }

        public bool ImportOrExportDataWithVersion( IFileAccessEQ file )
        {
            long blockSize = -1;
            // StartOfBlock is taken before the size field. A block starting at 100 with a stored
            // size of 40 must therefore end at 140.
            long StartOfBlock = file.CurrentLocation();
            if ( !this.StartFileOperation( file, ref blockSize ) )
            {
                return false;
            }

            // Registered values use the version that StartFileOperation wrote or read. They come
            // before the subclass data, so the file order is header, registered values, then
            // subclass data.
            this.SaveDataTypes(file, this.mBlockVersion);

            bool worked = this.ImportOrExportDataV2( file );

            long EndOfBlock = file.CurrentLocation();

            // After a successful read, a size mismatch is only logged as information. The position
            // is forced to the block end so the following blocks still line up.
            if ( file.AreWeReading && worked )
            {
                // should know the end of the block
                if ( EndOfBlock != StartOfBlock + blockSize )
                {
                    DebugAssertError.Assert0EventMessage( EventE.General, IssueLevelE.InformationOnly, "Error loading file " + this.GetType().Name );
                    file.MoveToFileLocation( StartOfBlock + blockSize );
                }
            }
            else
            {
                // A failed read with a positive size also skips to the block end. On a write, or
                // with no size, the position stays where the work stopped.
                if ( !worked && file.AreWeReading && blockSize > 0 )
                {
                    DebugAssertError.Assert0EventMessage( EventE.General, IssueLevelE.Error, "Failed to import file,ImportOrExportDataWithVersion" );
                    file.MoveToFileLocation( StartOfBlock + blockSize );
                }
            }

            // Runs whenever StartFileOperation succeeded, even when worked is false.
            this.EndFileOperation();
            return worked;
        }

        public virtual bool ImportOrExportTextWithVersion( ITxtAccessEQ file )
        {
            return this.ImportOrExportTextV2( file );
        }

        #region statics

        /// <summary>
        /// Reads the next block's size, version and GUID, then moves back to where it started. For
        /// a null, errored or writing accessor it returns false with size -1, version 0 and an
        /// empty guid.
        /// </summary>
        public static bool PeakAtFile( IFileAccessEQ file, out long size, out ushort blockVersion, out string guid )
        {
            size = -1;
            blockVersion = 0;
            guid = "";
            if ( file == null )
            {
                return false;
            }

            if ( file.Errors() )
            {
                return false;
            }

            if ( file.AreWeWriting )
            {
                return false;
            }

            long temp = file.CurrentLocation();
            file.Data64( ref size );
            file.DataU16( ref blockVersion );
            file.DataString( ref guid );
            file.MoveToFileLocation( temp );
            return true;
        }

        #endregion //statics

        #region protected functions
        /// <summary>
        /// Where all the file work hapenes
        /// return true if worked
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        protected virtual bool ImportOrExportDataV2( IFileAccessEQ file )
        {
            return true;
        }

        protected virtual bool ImportOrExportTextV2( ITxtAccessEQ file )
        {
            return true;
        }

        /// <summary>
        /// 8 + 2 = 10 bytes for the size and version fields. PeekAtGuid skips this many bytes to
        /// reach the GUID string.
        /// </summary>
        protected long StartFileOperationSize()
        {
            return
                sizeof( long ) // size of a long
                + sizeof( ushort ); // vesion of the class block saving
        }

        /// <summary>
        /// Exact match only, so a subclass that reads older blocks must override this. A false
        /// result flags an error through CheckValuesAreVaild, but StartFileOperation still goes on
        /// to handle the GUID.
        /// </summary>
        protected virtual bool SupportedVersions( int blockVersion )
        {
            if ( blockVersion != this.Version )
            {
                return false;
            }

            return true;
        }
        #endregion // protected functions

        #region private functions

        private bool StartFileOperation( IFileAccessEQ fileA, ref long blockSize )
        {
            if ( fileA == null )
            {
                blockSize = -1;
                return false;
            }

            if ( fileA.Errors() )
            {
                 blockSize = -1;
                return false;
            }

            this.mFileAccessEQ = fileA;
            // The returned location is kept for EndFileOperation, and blockSize comes back through
            // ref for the caller's end-of-block check.
            this.mSavedDiskLocation = this.mFileAccessEQ.SaveSpaceForSizeOfObject64( ref blockSize );
            // Preset to Version so that a write stores the current version; on a read, DataU16
            // replaces it with the stored one.
            this.mBlockVersion = this.Version;
            this.mFileAccessEQ.DataU16( ref this.mBlockVersion );
            this.CheckValuesAreVaild( this.SupportedVersions( this.mBlockVersion ), this.GetType().Name );

            {
                // On a write the class GUID is stored and the check passes. On a read the stored
                // string replaces guid and must equal the class GUID, or the accessor error is
                // set.
                string guid = this.GUIDForSavingClass().Guid.ToString();
                this.mFileAccessEQ.DataString( ref guid );
                this.CheckValuesAreVaild( guid.Equals( this.GUIDForSavingClass().Guid.ToString() ), "Bad class id" );
            }

            // Reflects errors set by either check above as well as any error the accessor raised
            // itself.
            return !this.mFileAccessEQ.Errors();
        }

        private List<IDataSType> myDataSType = new List<IDataSType>();

        /// <summary>
        /// A version of -1 processes every item. Items with a higher minimum are skipped, so an
        /// item for version 2 is not read from a version 1 block.
        /// </summary>
        private void SaveDataTypes( IFileAccessEQ file, int fileLoadingVersion = -1)
        {
            if (this.MyDataSType != null && this.MyDataSType.Count > 0)
            {
                foreach (var item in this.MyDataSType)
                {
                    if (item.Supported(fileLoadingVersion))
                    {
                        item.FileAction(file);
                    }
                }
            }
        }

        private long EndFileOperation()
        {
            if ( this.mFileAccessEQ == null )
            {
                DebugAssertError.Assert0EventMessage( EventE.General, IssueLevelE.Error, "FileManagementBase::EndFileOperation: mFileAccessEQ == null" );
                return -1;
            }

            return this.mFileAccessEQ.FinalizeObject( this.mSavedDiskLocation );
        }

        private long mSavedDiskLocation = -1;

        #endregion //private

        /// <summary>
        /// On failure this logs and marks the current accessor as errored, which makes
        /// StartFileOperation return false. It needs mFileAccessEQ to be set.
        /// </summary>
        public void CheckValuesAreVaild( bool worked , string message )
        {
            if ( worked )
            {
                return;
            }

            DebugAssertError.Assert0EventMessage( EventE.General, IssueLevelE.Error, "FileManagementBase::CheckValuesAreVaild: " + message );
            this.mFileAccessEQ.SetError( "FileManagementBase::CheckValuesAreVaild: " + message );
        }

        /// <summary>
        /// Reserves a 32-bit slot at the current position and returns its location. Pair it with
        /// UpdateFileLocation to fill in the value later.
        /// </summary>
        public long WriteSpaceSaverInt32()
        {
            int temp = 0;
            return this.mFileAccessEQ.SaveSpaceForSizeOfObject32( ref temp );
        }

        public void UpdateFileLocation( long posLocation, int value )
        {
            this.mFileAccessEQ.UpdateFileLocation( posLocation, value );
        }

        /// <summary>
        /// returns the data this object skipsed
        /// </summary>
        /// <param name="file"></param>
        /// <returns>the skipped data when reading, otherwise null</returns>
        public byte[] SkipSettings( IFileAccessEQ file )
        {
            byte[] fileData = null;
            // skip ahead
            long StartPos = file.CurrentLocation();
            long blockSize = 0;
            // Reading the size moves past the size field, so the position is rewound to StartPos
            // before copying. The returned bytes therefore include the size field, and EndPos is
            // StartPos + blockSize, e.g. 100 + 40 = 140.
            file.SaveSpaceForSizeOfObject64( ref blockSize );
            long EndPos = StartPos + blockSize;

            if ( file.AreWeReading ) 
            {
                file.MoveToFileLocation( StartPos );
                fileData = file.ReadBlockOfData( blockSize );
            }

            file.MoveToFileLocation( EndPos );
            return fileData;
        }

        /// <summary>
        /// Skips the 10-byte size and version header, reads the GUID string, then moves back. The
        /// System.Guid constructor throws if the string is not in GUID format.
        /// </summary>
        public System.Guid PeekAtGuid( IFileAccessEQ file )
        {
            long StartOffSet = file.CurrentLocation();
            long totalSize_SkipThis = this.StartFileOperationSize();
            file.OffSetMoveToFileLocation( totalSize_SkipThis );
            string guid = file.ReadDataString();
            System.Guid classGuid = new System.Guid( guid );
            DebugAssertError.AssertAndLog( file.MoveToFileLocation( StartOffSet ), "Error in PeekAtGuid" );
            return classGuid;
        }
        /// <summary>
        /// Version of file saving/reading
        /// </summary>
        private ushort mBlockVersion;
        /// <summary>
        /// Set by StartFileOperation and never cleared here, so it still refers to the last file
        /// after a block completes.
        /// </summary>
        private IFileAccessEQ mFileAccessEQ;
    }
}
