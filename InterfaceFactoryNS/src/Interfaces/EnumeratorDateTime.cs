/*
 * Steps through an IEnumData<T> one sample at a time, stopping at the source's sample count, and
 * exposes each Current as a float.
 */
using System;

namespace InterfaceFactoryNS.Interfaces
{
    public class EnumeratorDateTime<T> : DataEnumeratorTemplateV2<T>
    {
 

        private Int64 mTotalPoints;
        private Int64 mIntervalInMilliseconds;

        public EnumeratorDateTime(IEnumData<T> data, Int64 intervalInMilliseconds, Int64 totalPoints)
        {
            EnumData = data;
            mTotalPoints = totalPoints;
            mIntervalInMilliseconds = intervalInMilliseconds;
        }

        public override bool MoveNext()
        {
            position++;
            return position < TotalNumberOfSamples();
        }


        public override Object Current
        {
            get
            {
                // The cast unboxes, so the sample's boxed type must be float exactly or an
                // InvalidCastException is thrown.
                return (float)base.Current;
            }
        }
    }
}
