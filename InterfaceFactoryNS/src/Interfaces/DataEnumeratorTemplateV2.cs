/*
 * A cursor-based enumerator over an IEnumData<T> source. Subclasses advance the cursor in
 * MoveNext, and Current and GetSampleAndMove read the sample at the cursor through EnumData.
 * JumpTo and Reset set the cursor directly, while GetSample and GetSampleV2 read by index without
 * moving it. A derived constructor must assign EnumData before any read, since every read and
 * count goes through it. GUID_KEY only holds the string it is given.
 */
using System;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.Interfaces;

namespace InterfaceFactoryNS.Interfaces
{
    public class GUID_KEY
    {
        string mGuid;
        public GUID_KEY(string guid)
        {
            mGuid = guid;
        }
    }

    public abstract class DataEnumeratorTemplateV2<T> : IDataEnumeratorTemplateV2<T>
    {
        /// <summary>
        /// -1 means before the first sample, so the first MoveNext or GetSampleAndMove lands on
        /// index 0.
        /// </summary>
        protected long position = -1;
        /// <summary>
        /// EnumeratorUnits.MoveNext treats 0 as no length limit.
        /// </summary>
        protected long mLength = 0;
        protected DataEnumeratorTemplateV2()
        {

        }

        protected virtual IEnumData<T> EnumData { get; set; }

        public abstract bool MoveNext();

        public virtual int Decimation
        {
            get { return 1; }
        }

        public long CurrentPosition
        {
            get { return position; }
        }

        public virtual object Current
        {
            get
            {
                try
                {
                    // If the source throws IndexOutOfRangeException for a cursor at -1 or past the
                    // end, callers see InvalidOperationException instead.
                    return EnumData.GetSample(position);
                }
                catch (IndexOutOfRangeException)
                {
                    throw new InvalidOperationException();
                }
            }
        }

        public virtual void Reset()
        {
            position = -1;
        }

        public IDataEnumeratorTemplateV2<T> GetEnumerator()
        {
            // The enumerator returns itself, so every caller of GetEnumerator shares one cursor.
            return this;
        }

      public bool JumpTo(long pos)
        {
            // The cursor is moved even to an out-of-range position; the return value only reports
            // whether it is still below the sample count.
            position = pos;
            return position < TotalNumberOfSamples();

        }

        public virtual long TotalNumberOfSamples()
        {
            return this.EnumData.TotalNumberOfSamples();
        }

        public virtual T GetSampleV2(long index)
        {
            return this.EnumData.GetSample(index);
        }

        public virtual T GetSample(long index)
        {
            return this.EnumData.GetSample(index);
        }

        public virtual T GetSampleAndMove()
        {
            // This pre-increments, so after Reset the first call reads index 0.
            position = position + 1;
            return this.EnumData.GetSample(position);
        }

        public virtual void AddData(T data)
        {
            this.EnumData.AddData(data);
        }

        public virtual bool AddData(INewSamples samples)
        {
            return EnumData.AddData(samples);
        }

        public void SetLength(long len)
        {
            mLength = len;
        }
    }
}
