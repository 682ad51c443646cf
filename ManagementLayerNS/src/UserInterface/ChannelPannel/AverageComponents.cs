/*
 * Averages sample values across records: callers add each record's values by index with addValue,
 * call NextRecord once per record, and read the means back through the enumerator members. The
 * object is its own enumerator, so one position is shared by GetEnumerator, MoveNext, JumpTo,
 * GetSampleAndMove and Current. Data offered through AddData is ignored.
 */
using System;
using System.Collections.Generic;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.Interfaces;

namespace ManagementLayerNS.UserInterface.ChannelPannel
{
    public class AverageComponents : IDataEnumeratorTemplateV2<float>
    {
        private readonly List<double> dataValues;
        /// <summary>
        /// Starts at -1, so after the first NextRecord it is 0 and reads divide by recordCount+1 =
        /// 1.
        /// </summary>
        private int recordCount;
        /// <summary>
        /// -1 means before the first sample, so MoveNext or GetSampleAndMove must advance before
        /// Current can read.
        /// </summary>
        private int position;

        public virtual int Decimation { get { return 1; } }
        public ECorderSpeed Speed { get; set; }

        public AverageComponents()
        {
            recordCount = -1;
            position = -1;
            dataValues = new List<double>();
        }

        public long CurrentPosition
        {
            get { return position; }
        }
        public virtual object Current
        {
            get
            {
                // Reading before the first MoveNext or past the end makes the List indexer throw,
                // and that error is turned into InvalidOperationException as enumerators usually
                // report it.
                try { return GetSample(position); }
                catch (IndexOutOfRangeException) { throw new InvalidOperationException(); }
                catch (ArgumentOutOfRangeException) { throw new InvalidOperationException(); }
            }
        }

        public void addValue(int index, double v)
        {
            // An index at or past the end appends v at position Count, so it lands at that index
            // only if all earlier indices already exist.
            if (dataValues.Count <= index) {
                dataValues.Add(v);
            } else {
                dataValues[index] += v;
            }
        }

        public void NextRecord(ECorderSpeed speed)
        {
            Speed = speed;
            recordCount++;
        }

        public IDataEnumeratorTemplateV2<float> GetEnumerator()
        {
            return this;
        }

        public bool JumpTo(long pos)
        {
            // An out-of-range pos returns false and leaves the position unchanged.
            if (pos >= 0 && pos < TotalNumberOfSamples())
            {
                position = (int)pos;
                return true;
            }
            return false;
        }

        public void SetLength(long len)
        {
        }

        public virtual long TotalNumberOfSamples()
        {
            return dataValues.Count;
        }

        /// <summary>
        /// Specific to an Element. One element can have many Enumerators. 
        /// </summary>
        public virtual float GetSample(long index)
        {
            // For example, values 2 then 4 added at index 0 over two NextRecord calls give
            // recordCount 1 and 6 / 2 = 3.
            return (float)(dataValues[(int)index]/(recordCount+1));
        }

        public virtual float GetSampleV2(long index)
        {
            return (float)(dataValues[(int)index] / (recordCount + 1));
        }

        public virtual float GetSampleAndMove()
        {
            // Advances before reading, so after Reset the first call returns sample 0.
            position++;
            return GetSample(position);
        }

        public virtual void AddData(float data)
        {
            //Not ment to accumulate data.
        }

        public virtual bool AddData(INewSamples samples)
        {
            //Not ment to accumulate data.
            return false;
        }

        public virtual bool MoveNext()
        {
            position++;
            return position < TotalNumberOfSamples();
        }

        public virtual void Reset()
        {
            position = -1;
        }
    }
}
