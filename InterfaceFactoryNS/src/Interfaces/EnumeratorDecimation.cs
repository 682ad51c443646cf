/*
 * Presents a wrapped float enumerator at a reduced rate, where each output sample is the average
 * of up to mDecimation consecutive inner samples. MoveNext moves the wrapped enumerator's cursor
 * forward by the decimation, and Current averages from that inner cursor. GetSample takes an inner
 * index, not an output index. The remaining interface members call DebugAssertError.Assert0 and
 * return fixed values, so stepping must go through MoveNext.
 */
using System;
using InterfaceFactoryNS.CommonTypes;

namespace InterfaceFactoryNS.Interfaces
{
    public class EnumeratorDecimation : IDataEnumeratorTemplateV2<float>
    {
        private Int32 mDecimation = 1;
        private IDataEnumeratorTemplateV2<float> mEnumData;

        public Int32 Decimation
        {
            get
            {
                return mDecimation;
            }
        }

        public EnumeratorDecimation(IDataEnumeratorTemplateV2<float> data, Int32 decimation)
        {
            mEnumData = data;
            mDecimation = decimation;
        }

        public bool MoveNext()
        {
            // A fresh or reset inner cursor at -1 goes to 0 rather than to the decimation, so the
            // first output starts at the first sample.
            if (mEnumData.CurrentPosition == -1)
            {
                mEnumData.JumpTo(0);
            }
            else
            {
                // The step is clipped to the samples left, so the cursor stops exactly at the
                // total. With total 10, cursor 8 and decimation 4, delta is 2, the cursor becomes
                // 10 and MoveNext returns false.
                long delta = Math.Min(mEnumData.TotalNumberOfSamples() - mEnumData.CurrentPosition, mDecimation);
                mEnumData.JumpTo(mEnumData.CurrentPosition + delta);
            }
            return mEnumData.CurrentPosition < mEnumData.TotalNumberOfSamples();
        }

        public float GetSampleV2(long index)
        {
            return GetSample(index);
        }

        public float GetSample(long index)
        {
            // With total 10 and decimation 4, index 8 gives delta 2 and averages samples 8 and 9.
            // At index 10, delta is 0, the loop does not run and 0.0/0 yields NaN.
            long delta = Math.Min(mEnumData.TotalNumberOfSamples() - index, mDecimation);
            double sample = 0.0;
            for (long i = index; i < index + delta; ++i)
            {
                sample = sample + mEnumData.GetSampleV2(i);
            }
            sample = sample / delta;
            return (float)sample;
        }

        public object Current
        {
            get
            {
                try
                {
                    // The read uses the inner enumerator's cursor, which MoveNext maintains.
                    return GetSample(mEnumData.CurrentPosition);
                }
                catch (IndexOutOfRangeException)
                {
                    throw new InvalidOperationException();
                }
            }
        }

        public long TotalNumberOfSamples()
        {
            if (mEnumData == null)
            {
                return 0;
            }
            // The output count rounds up, so 10 samples with decimation 4 give 3 outputs, starting
            // at inner indexes 0, 4 and 8.
            return (Int64)Math.Ceiling((double)(mEnumData.TotalNumberOfSamples()) / Decimation);
        }

        public void AddData(float data)
        {
            RalvivoCommon.DebugAssertError.Assert0("Assert0()");
        }

        public bool AddData(INewSamples samples)
        {
            RalvivoCommon.DebugAssertError.Assert0("Assert0()");
            return false;
        }

        public void Reset()
        {
            RalvivoCommon.DebugAssertError.Assert0("Assert0()");
        }

        public long CurrentPosition
        {
            get
            {
                RalvivoCommon.DebugAssertError.Assert0("Assert0()");
                return -1;
            }
        }

        public bool JumpTo(long pos)
        {
            RalvivoCommon.DebugAssertError.Assert0("Assert0()");
            return false;
        }

        public void SetLength(long len)
        {
            RalvivoCommon.DebugAssertError.Assert0("Assert0()");
        }

        public float GetSampleAndMove()
        {
            RalvivoCommon.DebugAssertError.Assert0("Assert0()");
            return 0;
        }

        public IDataEnumeratorTemplateV2<float> GetEnumerator()
        {
            return this;
        }
    }
}
