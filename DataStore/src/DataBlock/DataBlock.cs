/*
 * Stores one fixed chunk of up to 4092 float samples for a channel and serializes them. The sample
 * count lives in a DataSType field and is mirrored in a cache that is filled on first read.
 * AddNewData clears that cache, copies as much as fits, advances the count and tells the source
 * how many samples it used. Reads and updates are allowed only below the current count;
 * out-of-range indexes raise a diagnostic and do not throw.
 */
using InterfaceFactoryNS.Interfaces;
using InterfaceFactoryNS;
using RalvivoCommon;
using InterfaceFactoryNS.HardWare;
using System;

namespace DataStore.DataBlock
{
    class DataBlock : FileManagementBase, IDataBlock
    {
        private const int StoreChunkSize = 4092;

        /// <summary>
        /// Authoritative sample count, registered in slot 1 of MyDataSType and starting at 0.
        /// </summary>
        private DataSType<long> mSampleCount;

        /// <summary>
        /// Cached copy of the count; -1 marks it stale so the next SampleCount read reloads it from
        /// mSampleCount.
        /// </summary>
        private long mSampleTotal = -1;

        private float[] mData; // About 16k bytes
        public override InterfaceFactoryNS.QuickSetSettings.GUID_ID.MyGuid GUIDForClass()
        {
            return InterfaceFactoryNS.QuickSetSettings.GUID_ID.Guid_Block_DataBlock;
        }

        public DataBlock(DataStoreTypeE type)
        {
            mSampleCount = new DataSType<long>(0, MyDataSType, 1){Value = 0};
            // Only the float type gets a buffer; for any other type mData stays null and the
            // diagnostic is raised.
            if (type == DataStoreTypeE.FloatDataTypeE)
            {
                mData = new float[StoreChunkSize];
            }
            else
                DebugAssertError.Assert0EventMessage(EventE.EventObjectCreate, IssueLevelE.IssueLevel,
                    "DataBlock tried to create a unsupported type");
        }

        public bool DataStoreFull
        { get { return StoreChunkSize == SampleCount; } }
        public long FreeSpaceInBlock { get { return StoreChunkSize - SampleCount; } }

        public long SampleCount
        {
            get
            {
                // This is a little bit funny, mData is not thread safe, so we cache the sample count before
                // moving on to the other methods that we need to call
                if (mSampleTotal != -1)
                    return mSampleTotal;
                mSampleTotal = mSampleCount.Value;
                return mSampleTotal;
            }
            private set
            {
                mSampleTotal = value;
            }
        }
        public float GetSample(long index)
        {
            if (index >= 0 && index < SampleCount)
                return mData[index];
            DebugAssertError.Assert0EventMessage(EventE.EventObjectCreate, IssueLevelE.IssueLevel,
                    "Error in DataBlock::GetSample, was after:" + index + "curent count =" + SampleCount);

            return 0;
        }

        public void UpdateSample(long index, float value)
        {

            if (index >= 0 && index < SampleCount)
            {
                mData[index] = value;
                return;
            }
            DebugAssertError.Assert0EventMessage(EventE.EventObjectCreate, IssueLevelE.IssueLevel,
                       "Error in DataBlock::GetSample, was after:" + index + "curent count =" + SampleCount);
        }
        public bool AddNewData(INewSamples samples)
        {
            // Making sure we get the correct count for the next samples
            mSampleTotal = -1;
            // Example: with 4000 stored, 92 are free; with 200 unread, maxFit is 92, start 0 and
            // end 92, toAdd[0..91] goes to mData[4000..4091], the count becomes 4092
            // (DataStoreFull) and 108 stay unread.
            long maxFit = Math.Min(samples.UnReadCount, FreeSpaceInBlock);
            long start;
            long end;

            double[] toAdd = samples.GetFloatSamples(maxFit, out start, out end);

            for (long i = 0; i < maxFit; i++)
            {
                if ((i + start) > end)
                {
                    DebugAssertError.Assert0EventMessage(EventE.EventObjectCreate, IssueLevelE.IssueLevel,
                        "Error in DataBlock::AddNewData, was trying to add more data than could fit:" + (i + start) + " Max Fit =" + end);
                    continue;
                }
                // mSampleCount is advanced only after the loop, so its value is the same write
                // offset for the whole batch.
                mData[i + mSampleCount.Value] = (float)toAdd[i + start];
            }
            // Clearing the cache here makes the next SampleCount read pick up the total after the
            // Add below.
            mSampleTotal = -1;
            mSampleCount.Add(maxFit);
            samples.SamplesRead(maxFit);
            return true;
        }

        protected override bool ImportOrExportDataV2(IFileAccessEQ file)
        {
            for (long i = 0; i < SampleCount; i++)
            {
                // Only the first SampleCount entries are transferred, and the ref argument lets
                // one call either write the value or fill the slot from the file.
                file.DataFloat32(ref mData[i]);
            }

            return true;
        }

    }
}
