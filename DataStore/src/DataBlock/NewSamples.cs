using RalvivoCommon;
using InterfaceFactoryNS;
using CommonTypes = InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.HardWare;
using InterfaceFactoryNS.Interfaces;
using System;

namespace DataStore.DataBlock
{
    /// <summary>
    /// Wrapper class for the new samples that comes in,
    /// this can not stay in contract, since it is really part
    /// of the offset that is applied when store this to memeory.
    /// </summary>
    public class NewSamples : INewSamples
    {
        private readonly double[] mNewData;
        private CommonTypes.HardwareClientChannelIndex mChannel;
        private long  _mReadCounter;

        public NewSamples
            (
            CommonTypes.HardwareClientChannelIndex channel,
            double[] newSamples
            )
        {
            // it would be very a debug case when we create one of these and there is no data
            DebugAssertError.AssertAndLog(newSamples != null, "Error in NewSamples::NewSamples, was trying to add no data.");

            DebugAssertError.Assert(newSamples != null, "Assert()");
            mNewData = newSamples;
            mChannel = channel;
            _mReadCounter = 0;
        }
        public CommonTypes.HardwareClientChannelIndex GetHardwareChannel
        { get { return mChannel; } }

        /// <summary>
        /// Number of samples that have not been read yet
        /// </summary>
        public long UnReadCount
        {
            // Example: 10000 samples with 4092 read gives 5908 still to read.
            get { return mNewData.Length - _mReadCounter; }
        }

        /// <summary>
        /// Callers must not pass more than UnReadCount, since nothing here limits the counter.
        /// </summary>
        public void SamplesRead(long read)
        {
            _mReadCounter += read;
        }

        /// <summary>
        /// True while samples are still unread.
        /// </summary>
        public bool HasUnreadSamples { get { return (_mReadCounter != mNewData.Length); } }

        /// <summary>
        /// Returns the sample buffer and the range that can be read next
        /// </summary>
        /// <param name="maxNumber"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public double[] GetFloatSamples(long maxNumber, out long start, out long end)
        {
            // A null or empty buffer returns null with start and end both zero.
            if (mNewData == null || mNewData.Length == 0)
            {
                start = 0;
                end = 0;
                return null;
            }

            // setup the real copy info
            start = _mReadCounter;
            // end is exclusive and capped at the buffer length; e.g. counter 4092, max 4092,
            // length 5000 gives start 4092, end 5000.
            end = Math.Min(_mReadCounter + maxNumber, mNewData.Length);
            return mNewData;
        }
    }
}
