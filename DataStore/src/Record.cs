/*
 * Holds one recording as two slot arrays indexed by channel number: virtual channels and
 * per-hardware-channel data block managers. Creating a virtual channel with a hardware index also
 * opens or creates the matching hardware manager and can enable that input on the device. Sampling
 * calls such as PrepareToSample and the reset methods are forwarded to the hardware managers.
 * Serialization writes slot and channel counts, the virtual channels, the hardware managers, then
 * scan settings, with marker values between sections; reading follows the same order and relinks
 * each virtual channel's base units to its hardware manager.
 */
using RalvivoCommon;
using InterfaceFactoryNS;
using CommonTypes = InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.Interfaces;
using InterfaceFactoryNS.HardWare;

namespace DataStore
{
    class Record : FileManagementBase, IRecord, IFileManagementBase
    {
        /// <summary>
        /// Slots for hardware channel data managers, indexed by hardware channel number.
        /// </summary>
        private const int MaxHardWareChannels = 8;
        /// <summary>
        /// Slots for virtual channels, indexed by virtual channel number; this value is also
        /// written to files and checked on reading.
        /// </summary>
        private const int MaxVirtualChannels = 9;

        private IVirtualChannelData[] mChannelData;

        private IDataBlockManager[] mHardWareChannelData;
        public IScanSettings ScanSettings { get; set; }

        /// <summary>
        /// Marker written around the channel sections and checked on reading, so a stream that has
        /// lost its alignment trips an assertion.
        /// </summary>
        const long StartOfChannelData = 0xdeadbeef;
        /// <summary>
        /// Marker separating the hardware channel section from the scan settings block.
        /// </summary>
        const long StartOfEventData = 0xbeefdead;
        public override InterfaceFactoryNS.QuickSetSettings.GUID_ID.MyGuid GUIDForClass()
        {
            return InterfaceFactoryNS.QuickSetSettings.GUID_ID.Guid_Block_Record;
        }
        /// <summary>
        /// Constructor, sets up the standard record based on hardware settings
        /// </summary>
        /// <param name="ralviVoDevice"></param>
        /// <param name="Settings"></param>
        public Record(DeviceInterfaceV2I ralviVoDevice, InterfaceFactoryNS.Settings.IRecordingSettings Settings,
            RecordCreateMode recordCreateMode = RecordCreateMode.NormalE)
        {
            // Make sure the object mirrors the hardware
            // we are going to also set the default filter behavior
            mHardWareChannelData = new IDataBlockManager[MaxHardWareChannels];
            mChannelData = new IVirtualChannelData[MaxVirtualChannels];

            ScanSettings = new ScanSettings();

            // Only the first four virtual channels are made here. Example: a device with two
            // analog inputs maps virtual 0 and 1 to hardware 0 and 1, while 2 and 3 are made not
            // connected; a null device leaves all four not connected.
            for (int i = 0; i < 4; i++)
            {
                CommonTypes.HardwareClientChannelIndex hw =
                    CommonTypes.HardwareClientChannelIndex.HWChannelNotConnected;

                if (ralviVoDevice != null && i < ralviVoDevice.HardwareCapabilitiesInterface.InputAnalogCount())
                {
                    hw = new CommonTypes.HardwareClientChannelIndex(i);
                }
                CreateNewChannel(ralviVoDevice, new CommonTypes.VirtualChannelIndex(i), hw);
            }
        }

        // Note we do not clone the samples, so the caller must be sure that is what they really want
        /// <summary>
        /// Copy Construction
        /// </summary>
        /// <param name="copyRecord"></param>
        public Record(Record copyRecord, CommonTypes.RecordIndex recordNumber)
        {
            // Each occupied slot is cloned into the same index, so channel numbers and gaps carry
            // over.
            mChannelData = new IVirtualChannelData[MaxVirtualChannels];

            int index = 0;
            foreach (IVirtualChannelData channel in copyRecord.mChannelData)
            {
                if (channel != null)
                    mChannelData[index] = channel.CloneChannel();
                index++;
            }

            mHardWareChannelData = new IDataBlockManager[MaxHardWareChannels];
            index = 0;
            foreach (IDataBlockManager channel in copyRecord.mHardWareChannelData)
            {
                if (channel != null)
                    mHardWareChannelData[index] = channel.CloneChannel();
                index++;
            }

            // Scan settings are not copied; the new record starts with default values.
            ScanSettings = new ScanSettings();
        }

        public IRecord CloneRecord_NoData(int recordNumber)
        {
            return new Record(this, (CommonTypes.RecordIndex)recordNumber);
        }

        public bool PrepareToSample(CommonTypes.HardwareClientChannelIndex chanIndex, CommonTypes.RecordedInformation units)
        {
            if (units == null)
                return false;
            // Open_ExistingE means a channel with no data manager yet makes this return false
            // rather than creating one.
            IDataBlockManager chan = GetHardWareChannelData(chanIndex, ObjectCreationE.Open_ExistingE);
            if (chan == null)
                return false;
            return chan.PrepareToSample(units);
        }
        public void SamplingEnded()
        {
        }

        public void ReSetForNewRun()
        {
            // Null slots are hardware channels never opened, and are skipped.
            foreach (IDataBlockManager chan in mHardWareChannelData)
            {
                if (chan == null)
                    continue;
                chan.ReSetForNewRun();
            }
        }

        public void ReSetForAverageRun()
        {
            foreach (IDataBlockManager chan in mHardWareChannelData)
            {
                if (chan == null)
                    continue;
                chan.ReSetForAverageRun();
            }
        }
        private bool CheckIndex(CommonTypes.VirtualChannelIndex index)
        {
            // Rejects indexes outside the nine virtual slots before the array is indexed.
            if (!index.ValidRange((short)MaxVirtualChannels))
                return false;
            return true;
        }
        private bool CheckValidChannel(CommonTypes.VirtualChannelIndex index)
        {
            if (!CheckIndex(index))
                return false;
            if (mChannelData[(int)index.Value] == null)
                return false;
            return true;
        }
        private bool CheckValidChannel(CommonTypes.HardwareClientChannelIndex index)
        {
            // Hardware indexes are checked only through Valid() before the array lookup.
            if (!index.Valid())
                return false;
            if (mHardWareChannelData[(int)index.Value] == null)
                return false;
            return true;
        }
        public int SetChannelCount(DeviceInterfaceV2I ralviVoDevice, int channelCount)
        {
            // The count is the number of occupied slots, not the highest index, so both branches
            // below assume the channels fill the low slots without gaps.
            int totalChannels = GetArrayOfVirtualChannels().VirtualChannelCount();

            if (channelCount == totalChannels)
                return totalChannels;

            bool needGrow = true;
            if (channelCount < totalChannels)
                needGrow = false;

            if (needGrow)
            {
                // Requests above nine are clamped; new channels start at index totalChannels and
                // are mapped to hardware the same way as in the constructor.
                if (channelCount > MaxVirtualChannels)
                    channelCount = MaxVirtualChannels;

                for (int i = totalChannels; i < channelCount; i++)
                {
                    CommonTypes.HardwareClientChannelIndex hw =
                        CommonTypes.HardwareClientChannelIndex.HWChannelNotConnected;

                    if (ralviVoDevice != null && i < ralviVoDevice.HardwareCapabilitiesInterface.InputAnalogCount())
                    {
                        hw = new CommonTypes.HardwareClientChannelIndex(i);
                    }

                    CreateNewChannel(ralviVoDevice, new CommonTypes.VirtualChannelIndex(i), hw);
                }
            }
            else
            {
                // At least one channel is always kept. Example: six channels and a request for
                // three delete indexes 5, 4 and 3 in that order.
                if (channelCount < 1)
                    channelCount = 1;
                long nDeletions = totalChannels - channelCount;

                for (int i = 0; i < nDeletions; i++)
                {
                    DeteleChannel(new CommonTypes.VirtualChannelIndex(totalChannels - 1));
                    totalChannels--;
                }
            }
            return totalChannels;
        }

        public IVirtualChannelData CreateNewChannel
            (CommonTypes.VirtualChannelIndex chanIndex)
        {
            if (!CheckIndex(chanIndex))
                return null;
            // An occupied slot returns its existing channel, so creating the same index again does
            // not replace it.
            if (mChannelData[(int)chanIndex.Value] != null)
                return mChannelData[(int)chanIndex.Value];

            mChannelData[(int)chanIndex.Value] = new VirtualChannelData(chanIndex);
            return mChannelData[(int)chanIndex.Value]; ;
        }

        public IVirtualChannelData CreateNewChannel
            (
            DeviceInterfaceV2I ralviVoDevice,
            CommonTypes.VirtualChannelIndex index, CommonTypes.HardwareClientChannelIndex hwIndex)
        {
            IVirtualChannelData virChan = CreateNewChannel(index);
            if (virChan == null)
            {
                DebugAssertError.Assert0EventMessage(EventE.EventObjectCreate, IssueLevelE.IssueLevel,
                    "Record::CreateNewChannel, failed to create new channel:" + index.Value);
                return null;
            }
            virChan.HardWareChannelNumber = hwIndex;
            // Open_CreateE makes a data manager for the hardware channel if none exists; when one
            // is returned the virtual channel is marked active unless it is not connected.
            if (GetHardWareChannelData(hwIndex, ObjectCreationE.Open_CreateE) != null)
            {
                virChan.ChannelActive = hwIndex != CommonTypes.HardwareClientChannelIndex.HWChannelNotConnected;
                // The device is told to enable the input only when the index is below its analog
                // input count, through the settings for that channel's type.
                if (ralviVoDevice != null && hwIndex.Valid() &&
                    hwIndex.Value < ralviVoDevice.HardwareCapabilitiesInterface.InputAnalogCount())
                {
                    HardWareSettings.ChannelSettings.Settings(ralviVoDevice.HardwareCapabilitiesInterface.GetChannelType(hwIndex))
                        .SetChannelEnabled(hwIndex, true);
                }
            }
            return virChan;

        }

        private bool DeteleChannel(CommonTypes.VirtualChannelIndex chanIndex)
        {
            if (!CheckValidChannel(chanIndex))
                return false;
            // Only the virtual slot is cleared; the hardware manager it pointed at keeps its place
            // and samples.
            mChannelData[(int)chanIndex.Value] = null;
            return true;
        }

        public IDataBlockManager GetHardWareChannelData(CommonTypes.HardwareClientChannelIndex chanIndex, ObjectCreationE openCreate)
        {
            if (!chanIndex.Valid())
                return null;

            if (CheckValidChannel(chanIndex))
                return mHardWareChannelData[(int)chanIndex.Value];

            // Any mode other than Open_ExistingE creates a manager in the empty slot and returns
            // it.
            if (openCreate == ObjectCreationE.Open_ExistingE)
                return null;

            mHardWareChannelData[(int)chanIndex.Value] =
                new DataBlock.DataBlockManager(chanIndex);
            return mHardWareChannelData[(int)chanIndex.Value];
        }

        public IVirtualChannelData GetChannelInfo(CommonTypes.VirtualChannelIndex index, ObjectCreationE openCreate)
        {
            if (CheckValidChannel(index))
                return mChannelData[(int)index.Value];

            if (openCreate == ObjectCreationE.Open_ExistingE)
                return null;

            // CreateNewChannel returns null only for an out-of-range index, which is reported as
            // an assertion.
            IVirtualChannelData newi = CreateNewChannel(index);
            if (newi == null)
                DebugAssertError.Assert0("Assert0()");
            return newi;
        }

        public int GetTotalNumberOfVirtualChannels()
        {
            return GetArrayOfVirtualChannels().VirtualChannelCount();
        }

        public IVirtualChannelArray GetArrayOfVirtualChannels()
        {
            // Numbers are added in slot order, so the array lists channels in ascending index
            // order.
            IVirtualChannelArray arr = new Utilitys.VirtualChannelArray();
            foreach (IVirtualChannelData data in mChannelData)
            {
                if (data == null)
                    continue;
                arr.AddChannel(data.VirtualChannelNumber);
            }
            return arr;
        }

        public IVirtualChannelArray GetArrayOfHardWareChannels()
        {
            IVirtualChannelArray arr = new Utilitys.VirtualChannelArray();
            foreach (IDataBlockManager data in mHardWareChannelData)
            {
                if (data == null)
                    continue;
                arr.AddChannel(data.HardWareChannelNumber.Value);
            }
            return arr;
        }

        public bool IsThisAnEmptyRecorded()
        {
            // we do not test the event information only the data
            bool hasData = false;
            // Stops at the first manager holding any samples; a record with no managers at all
            // counts as empty.
            foreach (IDataBlockManager data in mHardWareChannelData)
            {
                if (data == null)
                    continue;
                if (data.TotalNumberOfSamples() > 0)
                {
                    hasData = true;
                    break;
                }
            }
            return !hasData;
        }
        protected override bool ImportOrExportDataV2(IFileAccessEQ file)
        {
            // The slot count is written so a reader can assert the file was made with the same
            // number of virtual slots.
            short test = MaxVirtualChannels;
            file.Data16(ref test);
            DebugAssertError.Assert(test == MaxVirtualChannels, "Assert()");

            // When writing these counts go to the file; when reading, the ref calls overwrite them
            // with the stored counts that drive the load loops below.
            short channels = (short)GetArrayOfVirtualChannels().VirtualChannelCount();
            file.Data16(ref channels);
            short hardWareChannels = (short)GetArrayOfHardWareChannels().VirtualChannelCount();
            file.Data16(ref hardWareChannels);

            if (file.AreWeWriting)
                file.Writer64(StartOfChannelData);
            else
                DebugAssertError.Assert(StartOfChannelData == file.Read64(), "Assert()");

            if (file.AreWeWriting)
            {
                // these should be in order

                foreach (IVirtualChannelData Channel in mChannelData)
                {
                    if (Channel == null)
                        continue;
                    Channel.ImportOrExportDataWithVersion(file);
                }
            }
            else
            {
                // Loading replaces the whole virtual slot array, so channels not in the file are
                // gone afterwards.
                mChannelData = new IVirtualChannelData[MaxVirtualChannels];
                for (int i = 0; i < channels; i++)
                {
                    // Each channel is read into a fresh object with an unset index; its stored
                    // channel number picks the slot, and an invalid number asserts and the channel
                    // is not stored.
                    IVirtualChannelData newb = new VirtualChannelData(CommonTypes.VirtualChannelIndex.UnSetChannel);
                    if (newb != null)
                    {
                        if (newb.ImportOrExportDataWithVersion(file))
                        {
                            if (newb.VirtualChannelNumber.Valid())
                            {
                                // Store the pointer
                                mChannelData[(int)newb.VirtualChannelNumber.Value] = newb;
                            }
                            else
                                DebugAssertError.Assert0("Assert0()");
                        }
                    }
                }
            }
            // end of stream check
            if (file.AreWeWriting)
                file.Writer64(StartOfChannelData);
            else
                DebugAssertError.Assert(StartOfChannelData == file.Read64(), "Assert()");

            // A second copy of the same marker opens the hardware section, so a reader must
            // consume both markers in this order.
            if (file.AreWeWriting)
                file.Writer64(StartOfChannelData);
            else
                DebugAssertError.Assert(StartOfChannelData == file.Read64(), "Assert()");

            if (file.AreWeWriting)
            {
                foreach (IDataBlockManager data in mHardWareChannelData)
                {
                    if (data == null)
                        continue;
                    data.ImportOrExportDataWithVersion(file);
                }
            }
            else
            {
                // The hardware array is not cleared before loading; loaded managers overwrite
                // their slots, and ones with an invalid channel number are not stored.
                for (int i = 0; i < hardWareChannels; i++)
                {
                    IDataBlockManager newb = new DataBlock.DataBlockManager(CommonTypes.HardwareClientChannelIndex.HWChannelNotConnected);
                    if (newb != null)
                    {
                        if (newb.ImportOrExportDataWithVersion(file))
                        {
                            if (newb.HardWareChannelNumber.Valid())
                            {
                                // Store the pointer
                                mHardWareChannelData[(int)newb.HardWareChannelNumber.Value] = newb;
                            }
                        }
                    }
                }
            }
            if (file.AreWeReading)
            {
                // Runs after both sections are loaded because it needs the hardware managers
                // already in their slots.
                foreach (IVirtualChannelData data in mChannelData)
                {
                    if (data == null)
                        continue;

                    // This link needs to be reset on a load
                    if (!data.HardWareChannelNumber.Valid())
                        continue;
                    if (mHardWareChannelData[(int)data.HardWareChannelNumber.Value] == null)
                        continue;
                    // Each virtual channel takes its base units from the hardware manager it maps
                    // to; channels with no valid mapping or no loaded manager keep their loaded
                    // units.
                    data.ChannelUnits.BaseUnits = mHardWareChannelData[(int)data.HardWareChannelNumber.Value].HardwareUnits;

                }
            }

            if (file.AreWeWriting)
                file.Writer64(StartOfEventData);
            else
            {
                long test1 = file.Read64();
                DebugAssertError.Assert(StartOfEventData == test1, "Assert()");
            }

            // Scan settings are the last block of the record, read and written after the event
            // marker.
            ScanSettings.ImportOrExportDataWithVersion(file);


            return true;
        }
    }
}
