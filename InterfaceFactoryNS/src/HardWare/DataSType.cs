/*
 * Holds one value of type T that adds itself to a shared list when constructed. An owner walks
 * that list to read or write each value through a file accessor, and skips values whose minimum
 * version is above the block version being processed.
 */
namespace InterfaceFactoryNS.HardWare
{
    using System.Collections.Generic;
    public class DataSType<T> : IDataSType
    {
        public DataSType( T _data, List<IDataSType> saveList, int order, int version = -1 )
        {
            this.data = _data;
            saveList.Add( this );
            this.mSupportedVersion = version;
        }

        public void Add( dynamic a )
        {
            this.data += a;
        }

        public void FileAction( IFileAccessEQ file )
        {
            this.data = file.Data<T>( this.data );
        }

        public bool Supported( int version )
        {
            // A negative minimum or a negative requested version turns off filtering. For example,
            // a minimum of 3 is supported for version 3 or 5 but not for 2.
            if ( ( this.mSupportedVersion < 0 )
                || ( version < 0 ) )
            {
                return true;
            }

            if ( version >= this.mSupportedVersion )
            {
                return true;
            }

            return false;
        }

        public T Value
        {
            get
            {
                return this.data;
            }

            set
            {
                this.data = value;
            }
        }

        private T data;
        private int mSupportedVersion { get; set; }
    }
}
