/*
 * Keeps one hardware channel's recorded float samples as an ordered list of blocks, along with its
 * recording metadata (data type, channel index, speed, start time, gain, front end, filter) held
 * in DataSType fields. AddData appends incoming samples and opens a new block whenever the last
 * one is full. AddAndAverageData instead folds later loops into the samples already stored, as a
 * running mean. Readers map a global sample index to a block and an offset by walking the
 * cumulative block counts, and MyCache lets a lookup resume at the last block found. A
 * ReaderWriterLockSlim guards the block list, and a cached total sample count is cleared when
 * blocks are added or loaded and recomputed on demand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using InterfaceFactoryNS.CommonTypes;
using RalvivoCommon;
using InterfaceFactoryNS.HardWare;
using HardWareSettings;
using InterfaceFactoryNS.Interfaces;
using InterfaceFactoryNS.Settings;
using Interfaces = InterfaceFactoryNS.Interfaces;
using QuickSetSettings = InterfaceFactoryNS.QuickSetSettings;

namespace DataStore.DataBlock
{
    class DataBlockManager : FileManagementBase, IDataBlockManager, IEnumData<float>
    {
        /// <summary>
        /// Overrides the base class identifier with this class's fixed id.
        /// </summary>
        public override QuickSetSettings.GUID_ID.MyGuid GUIDForClass()
        {
            return QuickSetSettings.GUID_ID.Guid_Block_DataBlockManager;
        }

        public IHardwareUnits HardwareUnits { get; set; }

        /// <summary>
        /// Blocks in recording order; a global sample index is the sum of all earlier blocks'
        /// SampleCount plus the offset inside its block. For example, with blocks of 1000 and 500
        /// samples, index 1200 is block 1, offset 200.
        /// </summary>
        private List<IDataBlock> mDataBlock;

        private DataSType<Interfaces.DataStoreTypeE> mDataType;
        private DataSType<HardwareClientChannelIndex> mHardWareChannelIndex;
        private DataSType<ECorderSpeed> mSamplingSpeed;
        private DataSType<DateTime> mStartTime;

        private DataSType<string> mInfo_FrontEndConnected;
        private DataSType<uint> mInfo_HardWareFilter;
        private DataSType<RalvivoCommon.GainValue> mHardwareGain;

        /// <summary>
        /// Position within the current averaging loop; NextAvgLoopCalled resets it and
        /// AddAndAverageData advances it once per sample.
        /// </summary>
        private long _mAvgSampleCounter;

        /// <summary>
        /// Number of loops already folded into the stored samples; 0 means incoming samples are
        /// appended as raw data rather than averaged.
        /// </summary>
        private int _mAvgloop;

        /// <summary>
        /// Block that GetSampleV2 found last, with _mTotalSamples as the global index of its first
        /// sample; ReSetForNewRun clears it.
        /// </summary>
        private IDataBlock _mBlock;

        /// <summary>
        /// Copies only the data type, channel index, a clone of the speed and a clone of the units;
        /// the new manager starts with no blocks and an unset start time.
        /// </summary>
        public DataBlockManager(Interfaces.IDataBlockManager dataCopy)
            : this(dataCopy.DataType, dataCopy.HardWareChannelNumber, (ECorderSpeed)dataCopy.SamplingSpeed.Clone(), dataCopy.HardwareUnits.CloneMe())
        {
        }

        /// <summary>
        /// Defaults to float data, a speed built from -1 and new hardware units.
        /// </summary>
        public DataBlockManager(HardwareClientChannelIndex hwChan)
            : this(Interfaces.DataStoreTypeE.FloatDataTypeE, hwChan, new ECorderSpeed(-1), new HardWareUnits())
        {
        }
        /// <summary>
        /// Lookup position shared by GetSample and GetBlockV2; UpdateSample keeps its own
        /// writeCache, so averaging writes don't move the readers' cached position.
        /// </summary>
        MyCache readCache = new MyCache();

        MyCache writeCache = new MyCache();

        /// <summary>
        /// SupportsRecursion lets a thread that already holds the lock enter it again instead of
        /// getting an exception.
        /// </summary>
        ReaderWriterLockSlim _rwLocker = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

        /// <summary>
        /// -1 means not computed; TotalNumberOfSamples returns any other value as it is, so every
        /// change to the block list must set this back to -1.
        /// </summary>
        private long TotalNumberOfSamplesCached = -1; 
        private long _mTotalSamples = -1;
        /// <summary>
        /// Main constructor: starts with no blocks, the minimum DateTime as an "unset" start time,
        /// unit gain, an empty front-end string and filter 0.
        /// </summary>
        public DataBlockManager(
            Interfaces.DataStoreTypeE dataType,
            HardwareClientChannelIndex hwChan,
            ECorderSpeed speed,
            IHardwareUnits units)
        {
            mDataBlock = new List<IDataBlock>();

            mDataType = new DataSType<Interfaces.DataStoreTypeE>(dataType, MyDataSType, 1);
            mHardWareChannelIndex = new DataSType<HardwareClientChannelIndex>(hwChan, MyDataSType, 2);
            mSamplingSpeed = new DataSType<ECorderSpeed>(speed, MyDataSType, 3);
            // Leaving the start time at the minimum value keeps RecordTimeSet false until
            // RecordStartTime is assigned.
            mStartTime = new DataSType<DateTime>(DataTimes.GetMin, MyDataSType, 4);
            mHardwareGain = new DataSType<RalvivoCommon.GainValue>((RalvivoCommon.GainValue)RalvivoCommon.GainValueE.Gain_1, MyDataSType, 5);

            mInfo_FrontEndConnected = new DataSType<string>("", MyDataSType, 6);
            mInfo_HardWareFilter = new DataSType<uint>(0, MyDataSType, 7);

            HardwareUnits = units;
            _mAvgSampleCounter = 0;

            _mAvgloop = 0;
        }

        /// <summary>
        /// Looks up the live input settings for the channel and asserts they are
        /// HardWareChannelBaseSettings; if the cast fails, null is returned after the assert.
        /// </summary>
        public HardWareChannelBaseSettings GetSettings(HardwareClientChannelIndex channel)
        {
            var settings = HardwareChannelManager.GetInputSettings(channel) as HardWareChannelBaseSettings;
            DebugAssertError.Assert(settings != null, @"Assert()"); 
            return settings;
        }

        /// <summary>
        /// First loads speed, gain and filter from the channel's live settings, and then, if rInfo
        /// is given, overwrites units, gain value, front end and filter with the recorded values.
        /// With a null rInfo it returns false, but the live-setting values are already applied.
        /// </summary>
        public bool PrepareToSample(RecordedInformation rInfo)
        {
            // Builds a fresh index from the stored index's value for the settings lookups.
            HardwareClientChannelIndex chNumb = new HardwareClientChannelIndex(mHardWareChannelIndex.Value.Value);

            mSamplingSpeed.Value = GetSettings(chNumb).Speed; 
            mHardwareGain.Value = GetSettings(chNumb).GetUIGain(); 

            mInfo_HardWareFilter.Value = (uint)GetSettings(chNumb).GetParameters(QuickSetSettings.QuickSetHardWareKey.FilterFreqValue, false);
            if (rInfo == null)
                return false;
            HardwareUnits = rInfo.HardwareUnits.CloneMe();
            // Only CurrentValue is copied, onto the gain object taken from the live settings just
            // above.
            mHardwareGain.Value.CurrentValue = rInfo.HardWareRecordedGain.CurrentValue;
            mInfo_FrontEndConnected.Value = rInfo.FrontEndConnected;
            mInfo_HardWareFilter.Value = rInfo.HardWareFilter;
            return true;
        }

        /// <summary>
        /// Builds a snapshot of this channel's metadata; gain and speed are cloned and the channel
        /// index is rebuilt, so the caller gets its own objects. NumberOfSamples may come from the
        /// cached total.
        /// </summary>
        public RecordedInformationFull GetRecordedInformation()
        {
            RecordedInformationFull rInfo = new RecordedInformationFull();
            rInfo.FrontEndConnected = mInfo_FrontEndConnected.Value;
            rInfo.HardWareFilter = mInfo_HardWareFilter.Value;
            rInfo.StartTime = mStartTime.Value;
            rInfo.HardWareRecordedGain = (RalvivoCommon.GainValue)mHardwareGain.Value.Clone();

            rInfo.DataType = mDataType.Value;
            rInfo.HardWareChannelIndex = new HardwareClientChannelIndex(mHardWareChannelIndex.Value.Value);
            rInfo.SamplingSpeed = (ECorderSpeed)mSamplingSpeed.Value.Clone();
            rInfo.NumberOfSamples = TotalNumberOfSamples();

            return rInfo;
        }

        public void SamplingEnded()
        {
        }

        /// <summary>
        /// Drops every block, the cached total and GetSampleV2's remembered block, so no stale
        /// block is served afterwards. Metadata is kept, including the start time, so
        /// RecordStartTime still refuses a second assignment.
        /// </summary>
        public void ReSetForNewRun()
        {
            mDataBlock = new List<IDataBlock>();
            TotalNumberOfSamplesCached = -1;
            _mBlock = null;
        }

        /// <summary>
        /// Starting an averaging run only advances the loop state; the stored blocks stay and
        /// become the base of the running mean.
        /// </summary>
        public void ReSetForAverageRun()
        {
            NextAvgLoopCalled();
        }

        public Interfaces.DataStoreTypeE DataType { get => mDataType.Value; }

        public ECorderSpeed SamplingSpeed
        {
            get => mSamplingSpeed.Value;
            set => mSamplingSpeed.Value = value;
        }

        // Hardwere channel number
        public HardwareClientChannelIndex HardWareChannelNumber
        {
            get => mHardWareChannelIndex.Value;
            set => mHardWareChannelIndex.Value = value;
        }

        /// <summary>
        /// True once RecordStartTime has been assigned, i.e. the start time differs from the
        /// minimum DateTime.
        /// </summary>
        public bool RecordTimeSet()
        {
            return mStartTime.Value != DataTimes.GetMin;
        }

        /// <summary>
        /// The setter accepts only the first assignment; any later one raises a TimeError event and
        /// keeps the old time.
        /// </summary>
        public DateTime RecordStartTime
        {
            get => mStartTime.Value;
            set
            {
                if (mStartTime.Value == DataTimes.GetMin)
                    mStartTime.Value = value;
                else
                    DebugAssertError.Assert0EventMessage(
                        EventE.TimeError,
                        IssueLevelE.Error,
                        "DataBlockManager::StartTime (set), Trying to set the time in record more than once!," +
                        "old time: " + mStartTime.Value.ToShortTimeString() + " new Time:" + value.ToShortTimeString()
                    );
            }
        }

        /// <summary>
        /// Creates an enumerator over this manager that converts from HardwareUnits to the
        /// requested units. For startPoint &gt; 0 it is positioned at startPoint - 1 while the read
        /// lock is held; if that jump fails, the lock is released and null is returned.
        /// </summary>
        public Interfaces.IDataEnumeratorTemplateV2<float> GetFloatEnumerator(IVirtualUnits units, long startPoint, RecordVChannelIndex rChan)
        {
            _rwLocker.EnterReadLock();

            Interfaces.IDataEnumeratorTemplateV2<float> enumerator = new Interfaces.EnumeratorUnits<float>(this, HardwareUnits, units);
            QuickSetSettings.NeedWork.ChannelMarkerInfo Info = new QuickSetSettings.NeedWork.ChannelMarkerInfo(rChan.Channel);

            if (startPoint > 0)
            {
                if (!enumerator.JumpTo(startPoint - 1))
                {
                    _rwLocker.ExitReadLock();
                    return null;
                }
            }
            _rwLocker.ExitReadLock();
            return enumerator;
        }

        public Interfaces.IDataBlockManager CloneChannel()
        {
            return new DataBlockManager(this);
        }

        /// <summary>
        /// The new block's capacity and storage are set by DataBlock for the given type.
        /// </summary>
        public IDataBlock CreateNewBlock(Interfaces.DataStoreTypeE type)
        {
            return new DataBlock(type);
        }

        /// <summary>
        /// A null block is rejected with false. Otherwise the block is appended and the cached
        /// total is cleared so the next count includes it.
        /// </summary>
        public bool AddNewBlock(IDataBlock dataBlock)
        {
            _rwLocker.EnterWriteLock();
            if (dataBlock == null)
            {
                _rwLocker.ExitWriteLock();
                return false;
            }
            mDataBlock.Add(dataBlock);
            TotalNumberOfSamplesCached = -1;
            _rwLocker.ExitWriteLock();
            return true;
        }

        /// <summary>
        /// Returns the cached total if one is set; otherwise sums SampleCount over all blocks under
        /// the read lock and stores the result. For example, blocks of 1000 and 250 give 1250. An
        /// empty list returns 0 without caching, so it is counted again on the next call.
        /// </summary>
        public long TotalNumberOfSamples()
        {
            if(TotalNumberOfSamplesCached != -1)
            {
                return TotalNumberOfSamplesCached;
            }
            _rwLocker.EnterReadLock();
            if (mDataBlock == null || mDataBlock.Count <= 0)
            {
                _rwLocker.ExitReadLock();
                return 0;
            }
            long total = 0;
            foreach (IDataBlock block in mDataBlock)
            {
                total += block.SampleCount;
            }
            TotalNumberOfSamplesCached = total;
            _rwLocker.ExitReadLock();
            return total;
        }

        /// <summary>
        /// Single values are not stored; this overload only raises an assert.
        /// </summary>
        public void AddData(float data)
        {
            DebugAssertError.Assert0(@"Should not be using AddData to save data1"); 
        }

        /// <summary>
        /// Appends a batch under the write lock. Each AddNewData call fills the current last block,
        /// and a fresh block is opened once it is full. For example, if a block held 1000 samples,
        /// had 900 used and 250 arrived, AddNewData would take 100 before the block reports full,
        /// and the next block would get 150.
        /// </summary>
        public bool AddData(Interfaces.INewSamples samples)
        {
            _rwLocker.EnterWriteLock();
            TotalNumberOfSamplesCached = -1;
            IDataBlock lastBlock = null;
            if (mDataBlock.Count != 0)
            {
                lastBlock = mDataBlock.Last();

            }
            
            // Ensures a writable last block before the loop: covers both an empty list and a last
            // block that is already full.
            if(lastBlock == null || lastBlock.DataStoreFull)
            {
                mDataBlock.Add(CreateNewBlock(mDataType.Value));
                lastBlock = mDataBlock.Last(); 
            }

            // The loop ends only when the sample source reports nothing unread, so each AddNewData
            // call must consume samples.
            while(samples.HasUnreadSamples == true)
            {
                if(lastBlock.DataStoreFull)
                {
                    mDataBlock.Add(CreateNewBlock(mDataType.Value));
                    lastBlock = mDataBlock.Last();
                }
                lastBlock.AddNewData(samples);
            }
            _rwLocker.ExitWriteLock();
            return true;
        }

        /// <summary>
        /// Restarts the averaging position at sample 0. With no stored data the loop count returns
        /// to 0, so the next run is appended; otherwise it counts one more loop. After a first run
        /// is recorded, the loop count becomes 1 and the second run is averaged with weight 1
        /// against it.
        /// </summary>
        public void NextAvgLoopCalled()
        {
            _mAvgSampleCounter = 0;
            if (TotalNumberOfSamples() == 0)
            {
                _mAvgloop = 0;
            }
            else
            {
                _mAvgloop++;
            }
        }

        public long AvgSampleCounter
        {
            get => _mAvgSampleCounter;
        }

        /// <summary>
        /// In loop 0 the samples are appended as normal data. In later loops each incoming sample
        /// is averaged into the stored sample at the running averaging position, which advances
        /// across calls until NextAvgLoopCalled resets it.
        /// </summary>
        public bool AddAndAverageData(Interfaces.INewSamples samples)
        {
            if (_mAvgloop == 0)
            {
                return AddData(samples); 
            }

            foreach (var sample in samples.GetFloatSamples(1000, out var start, out var end))
            {
                UpdateSample(_mAvgSampleCounter, (float)sample, _mAvgloop);
                _mAvgSampleCounter++;
            }

            return true;
        }

        /// <summary>
        /// Finds the block holding the index the same way GetSample does, but resumes from
        /// writeCache. It stores (old * loop + new) / (loop + 1), a running mean over loop + 1
        /// runs. For example, old 2.0, loop 3 and new 6.0 give (6 + 6) / 4 = 3.0.
        /// </summary>
        public void UpdateSample(long index, float newValue, int loop)
        {
            DebugAssertError.Assert(mDataBlock.Count != 0, "Should have checked to see if there were any samples before calling GetSample");
            long mlTotalSamples = 0;//Keep a running total of the amount of samples as you move through the blocks
            int iCurrentBlock = 0;

            bool bFlag = false;
            // An index outside the cached block's range clears the cache, so the walk below starts
            // from block 0.
            if (writeCache.CheckIndex(index) == false)
                writeCache.Cache_Reset();
            try
            {
                _rwLocker.EnterReadLock();
                {
                
                    if (writeCache.CheckIndex(index))
                    {
                        mlTotalSamples = writeCache.CacheLastTotalSample;
                        iCurrentBlock = writeCache.CacheLastBlock;
                    }
                    else
                    {
                        writeCache.Cache_Reset();
                    }
                    while (iCurrentBlock < mDataBlock.Count)
                    {
                        IDataBlock mDBlock = mDataBlock[iCurrentBlock];
                        if (index < (mDBlock.SampleCount + mlTotalSamples))
                        {
                            // The cache is rewritten only when the found block starts at a
                            // different global index from the cached one, so consecutive samples
                            // in one block don't rewrite it.
                            if (mlTotalSamples != writeCache.CacheLastTotalSample)
                            {
                                writeCache.UpdateCache(
                                index,
                                iCurrentBlock,
                                mlTotalSamples,
                                mlTotalSamples,
                                mDBlock.SampleCount + mlTotalSamples
                                );
                            }                            
                            
                            float newAvg = (((mDBlock.GetSample(index - mlTotalSamples) * loop) + newValue) / (loop + 1));
                            mDBlock.UpdateSample(index - mlTotalSamples, newAvg);
                            bFlag = true;
                            break;
                        }
                        else
                        {
                            mlTotalSamples += mDBlock.SampleCount;
                            iCurrentBlock++;
                        }
                    }
                }
                // Found: return here, and the finally block releases the read lock. Not found: the
                // code falls through to the assert and clears the cache.
                if (bFlag)
                    return;

                DebugAssertError.Assert0("Data point not found:" + index.ToString());
                writeCache.Cache_Reset();
            }
            finally
            {
                _rwLocker.ExitReadLock();
            }
        }

        /// <summary>
        /// This lock is static, so GetSample and GetBlockV2 run one at a time across every
        /// DataBlockManager. This also keeps a manager's readCache updates from interleaving.
        /// </summary>
        private static readonly object LockerGetSample = new object();

        /// <summary>
        /// Throws if there are no blocks. Otherwise it walks the blocks, starting at the cached
        /// block when the index lies in its range. With blocks of 1000, 1000 and 500 samples, index
        /// 2100 skips to block 2 at offset 100 and caches the range [2000, 2500), so index 2101
        /// then starts directly at block 2. An index past the end asserts and throws
        /// ArgumentException.
        /// </summary>
        public float GetSample(long index)
        {
            if (mDataBlock.Count == 0)
            {
                throw new ArgumentException("No samples to get", "GetSample");
            }
            float value = 0.0f;
            lock (LockerGetSample)
            {
                DebugAssertError.Assert(mDataBlock.Count != 0, "Should have checked to see if there were any samples before calling GetSample");
                long mlTotalSamples = 0;//Keep a running total of the amount of samples as you move through the blocks
                int iCurrentBlock = 0;

                bool bFlag = false;
                _rwLocker.EnterReadLock();
                try
                {
                    if (readCache.CacheLowerRange != MyCache.CacheNotSet &&
                        index >= readCache.CacheLowerRange && index < readCache.CacheUperRange)
                    {
                        mlTotalSamples = readCache.CacheLastTotalSample;
                        iCurrentBlock = readCache.CacheLastBlock;
                    }
                    else
                    {
                        readCache.Cache_Reset();
                    }

                    while (iCurrentBlock < mDataBlock.Count)
                    {
                        IDataBlock mDBlock = mDataBlock[iCurrentBlock];
                        if (index < (mDBlock.SampleCount + mlTotalSamples))
                        {
                            readCache.UpdateCache(
                                index,
                                iCurrentBlock,
                                mlTotalSamples,
                                mlTotalSamples,
                                mDBlock.SampleCount + mlTotalSamples
                                );

                            value = mDBlock.GetSample(index - mlTotalSamples);
                            bFlag = true;
                            break;
                        }
                        else
                        {
                            mlTotalSamples += mDBlock.SampleCount;
                            iCurrentBlock++;
                        }
                    }
                    if (bFlag == false)
                    {
                        DebugAssertError.Assert0("Data point not found:" + index.ToString());
                        readCache.Cache_Reset();
                        value = float.NaN;
                        throw new ArgumentException("No samples to get", "GetSample");
                    }
                }
                finally
                {
                    _rwLocker.ExitReadLock();
                }
                return value;
            }
        }
        /// <summary>
        /// Fast path: if the index lies in [_mTotalSamples, _mTotalSamples + SampleCount) of the
        /// remembered block, it reads that block directly. SampleCount is read on each call, so
        /// growth of the last block is seen. Otherwise GetBlockV2 finds the block, which is
        /// remembered for the next call.
        /// </summary>
        public float GetSampleV2(long index)
        {
            if (_mBlock != null)
            {
                if(index >= _mTotalSamples && index < _mTotalSamples + _mBlock.SampleCount)
                {
                    return _mBlock.GetSample(index - _mTotalSamples);
                }
            }
            _mBlock = GetBlockV2(index, out _mTotalSamples);
            return _mBlock.GetSample(index - _mTotalSamples);
        }
        /// <summary>
        /// Used by GetSampleV2. This is an attempt to remove locking for speed.
        /// </summary>
        public IDataBlock GetBlockV2(long index, out long totalSamples)
        {
            // An empty block list throws before any lock is taken; the found block's global start
            // index is returned through totalSamples.
            if (mDataBlock.Count == 0)
            {
                throw new ArgumentException("No samples to get", "GetSample");
            }
            IDataBlock returnValue = null;
            bool bFlag = false;
            lock (LockerGetSample)
            {
                DebugAssertError.Assert(mDataBlock.Count != 0, "Should have checked to see if there were any samples before calling GetSample");
                totalSamples = 0;//Keep a running total of the amount of samples as you move through the blocks
                int iCurrentBlock = 0;
                //This will lock out everyone wanting to read the data at the same time, with any background work, not sure how to get around it.
                _rwLocker.EnterReadLock();  
                try
                {
                    // Resumes at the cached block when the index lies in its range; otherwise the
                    // walk starts at block 0 with a total of 0.
                    if (readCache.CheckIndex(index))
                    {
                        totalSamples = readCache.CacheLastTotalSample;
                        iCurrentBlock = readCache.CacheLastBlock;
                    }
                    else
                    {
                        readCache.Cache_Reset();
                    }

                    while (iCurrentBlock < mDataBlock.Count)
                    {
                        returnValue = mDataBlock[iCurrentBlock];
                        if (index < (returnValue.SampleCount + totalSamples))
                        {
                            readCache.UpdateCache(
                                index,
                                iCurrentBlock,
                                totalSamples,
                                totalSamples,
                                returnValue.SampleCount + totalSamples
                                );
                            bFlag = true;
                            break;
                        }
                        else
                        {
                            totalSamples += returnValue.SampleCount;
                            iCurrentBlock++;
                        }
                    }
                    if (bFlag == false)
                    {
                        DebugAssertError.Assert0("Data point not found:" + index.ToString());
                        readCache.Cache_Reset();
                        throw new ArgumentException("No samples to get", "GetSample");
                    }
                }
                finally
                {
                    _rwLocker.ExitReadLock();
                }
                return returnValue;
            }
        }
        /// <summary>
        /// One method serves both directions. Writing takes the read lock because the list is only
        /// read; loading takes the write lock and clears the cached total because the list is
        /// rebuilt. The file layout is the block count, then each block, then the units, and both
        /// directions must keep that order.
        /// </summary>
        protected override bool ImportOrExportDataV2(IFileAccessEQ file)
        {
            if (file.AreWeWriting == true)
            {
                _rwLocker.EnterReadLock();
            }
            else
            {
                _rwLocker.EnterWriteLock();
                TotalNumberOfSamplesCached = -1;   
            }
            int numberOfDataBlocks = mDataBlock.Count;
            // Passed by ref: when writing it records the current count; when reading it receives
            // the stored count, which then bounds the loop.
            file.Data32(ref numberOfDataBlocks);
            for (int i = 0; i < numberOfDataBlocks; i++)
            {
                if (file.AreWeWriting == true)
                {
                    mDataBlock[i].ImportOrExportDataWithVersion(file);
                }
                else
                {
                    IDataBlock temp = CreateNewBlock(mDataType.Value);
                    temp.ImportOrExportDataWithVersion(file);
                    // When loading, blocks past the current count are appended and blocks within
                    // it are replaced. Existing blocks beyond the loaded count are removed after the loop.
                    if (i >= mDataBlock.Count)
                    {
                        mDataBlock.Add(temp);
                    }
                    else
                    {
                        mDataBlock[i] = temp;
                    }
                }
            }
            if (file.AreWeWriting == false && mDataBlock.Count > numberOfDataBlocks)
            {
                mDataBlock.RemoveRange(numberOfDataBlocks, mDataBlock.Count - numberOfDataBlocks);
            }
            // The units follow the blocks in the file, so this call must stay after the block loop
            // in both directions.
            HardwareUnits.ImportOrExportDataWithVersion(file); 

            if (file.AreWeWriting == true)
            {
                _rwLocker.ExitReadLock();
            }
            else
            {
                _rwLocker.ExitWriteLock();
            }
            return true;
        }
    }
}
