/*
 * Keeps an ordered list of recordings (IRecord) plus a lazily built default-settings record, and
 * moves them to and from a file. Every save, load and text export goes through
 * ImportOrExportDataWithVersion. It opens a FileStream, wraps it in FileAccessEQ, and handles a
 * FileLayoutSettings header (format version, application GUID, header text). It then handles each
 * object from SaveObjectList in turn; in binary mode each object has SettingsBlockMarker before it
 * and EndOfDataMarker comes at the end, and on load each block is matched to an object by its GUID
 * string. RawDataLayout is one of those objects: in binary it holds the record count and then each
 * record, and in text it writes the chosen records as columns of samples.
 */
using DataStore.Utilitys;
using RalvivoCommon;
using InterfaceFactoryNS;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.HardWare;
using InterfaceFactoryNS.Interfaces;
using InterfaceFactoryNS.QuickSetSettings;
using InterfaceFactoryNS.QuickSetSettings.NeedWork;
using InterfaceFactoryNS.Settings;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace DataStore
{
    /// <summary>
    /// Owns the record list, the default-settings record and the file stream, which stays open only
    /// for the length of one import or export pass.
    /// </summary>
    public class EntryDataStore : EntryDataStoreI, IEntryDataStoreLite
    {
        /// <summary>
        /// File block that holds the recordings themselves. It reaches the records through the
        /// owning store in mEntry. Its text export needs a layout passed in through SetExportList
        /// first.
        /// </summary>
        private class RawDataLayout : FileManagementBase
        {
            /// <summary>
            /// Export state for one channel of one record: which record and virtual channel it is,
            /// an enumerator over its samples starting at mStartPoint, and its sampling speed.
            /// </summary>
            public class ChannelLayout
            {
                public RecordVChannelIndex RecordChannel;
                public IDataEnumeratorTemplateV2<float> mChannel;
                public long mStartPoint;
                public ECorderSpeed mSpeed;
                /// <summary>
                /// A start point of 0 makes GetExportList open each enumerator at the first sample.
                /// </summary>
                public ChannelLayout()
                {
                    mStartPoint = 0;
                }
                public IDataEnumeratorTemplateV2<float> Channel
                {
                    get
                    {
                        return mChannel;
                    }
                    set
                    {
                        mChannel = value;
                    }
                }
            }

            /// <summary>
            /// Holds the ChannelLayout entries for one record, in the order the record lists its
            /// virtual channels.
            /// </summary>
            public class ChannelSLayout
            {
                private ChannelLayout[] mChannelLayout;

                public ChannelLayout[] Channels
                {
                    get
                    {
                        return mChannelLayout;
                    }
                    set
                    {
                        mChannelLayout = value;
                    }
                }
                /// <summary>
                /// Fills every slot, so each Channels entry is non-null right after construction.
                /// </summary>
                public ChannelSLayout(int count)
                {
                    mChannelLayout = new ChannelLayout[count];
                    for (var chan = 0; chan < count; chan++)
                    {
                        mChannelLayout[chan] = new ChannelLayout();
                    }
                }
            }

            /// <summary>
            /// Text-export options plus one ChannelSLayout per record. CurrentRecordLayout slots
            /// stay null until SetupRecord fills them.
            /// </summary>
            public class RecordSLayout : RecordSLayoutI
            {
                public bool CommentsChecked { get; set; }

                public bool TimeColumn { get; set; }

                public bool HeaderColumn { get; set; }

                /// <summary>
                /// Keeps every Nth sample row. With Reduction 1 every row is written, and with
                /// Reduction 3 the rows for scans 0, 3, 6 and so on are written.
                /// </summary>
                public short Reduction { get; set; }

                public bool AllRecords { get; set; }

                public RecordIndex RecordIndexSelected { get; set; }

                /// <summary>
                /// Indexed by virtual channel value. A true entry exports that channel as a column
                /// and adds a "Channel n" header title.
                /// </summary>
                public bool[] ChannelArrary { get; set; }

                public string Delimiters { get; set; }

                public int TotalRecords { get; set; }

                ChannelSLayout[] mCurrentRecordLayout;
                public ChannelSLayout[] CurrentRecordLayout { get { return mCurrentRecordLayout; } }
                /// <summary>
                /// Defaults: comments, time column and header all on; only the record in
                /// RecordIndexSelected is exported, and it starts as UnSetRecord; no reduction.
                /// </summary>
                public RecordSLayout(int count)
                {
                    mCurrentRecordLayout = new ChannelSLayout[count];
                    CommentsChecked = true;
                    TimeColumn = true;
                    HeaderColumn = true;
                    AllRecords = false;
                    TotalRecords = 0;
                    Reduction = 1;
                    RecordIndexSelected = RecordIndex.UnSetRecord;
                }
                /// <summary>
                /// Returns null with ECorderSpeed.Default when GetRecordChannelIndexFor finds
                /// nothing. That happens when the record is out of range, the channel index is past
                /// the record's channel list, or the slot has no RecordChannel.
                /// </summary>
                public IDataEnumeratorTemplateV2<float> GetDataEnumerator(RecordIndex record, VirtualChannelIndex channel, out ECorderSpeed speed)
                {
                    if (this.GetRecordChannelIndexFor(record, channel.Value) == null)
                    {
                        speed = ECorderSpeed.Default;
                        return null;
                    }
                    speed = CurrentRecordLayout[record.Value].Channels[channel.Value].mSpeed;
                    return CurrentRecordLayout[record.Value].Channels[channel.Value].Channel;
                }
                /// <summary>
                /// Must run for a record before any of its channels are read; it replaces any
                /// layout already at that index.
                /// </summary>
                public void SetupRecord(int index, int count)
                {
                    CurrentRecordLayout[index] = new ChannelSLayout(count);
                }

                public int GetRecordCount
                {
                    get
                    {
                        return mCurrentRecordLayout.Length;
                    }
                }
                /// <summary>
                /// An invalid record or one past the end asserts and counts as 0 channels, which
                /// GetRecordChannelIndexFor treats as "not found".
                /// </summary>
                public int GetChanneCountForRecord(RecordIndex record)
                {
                    if (!record.Valid() || record.Value >= GetRecordCount)
                    {
                        DebugAssertError.Assert0();
                        return 0;
                    }
                    return CurrentRecordLayout[record.Value].Channels.Length;
                }
                /// <summary>
                /// Here index is a position in the record's channel list, not a virtual channel
                /// value.
                /// </summary>
                public RecordVChannelIndex GetRecordChannelIndexFor(RecordIndex record, int index)
                {
                    if (this.GetChanneCountForRecord(record) == 0 || index >= CurrentRecordLayout[record.Value].Channels.Length)
                    {
                        return null;
                    }
                    return CurrentRecordLayout[record.Value].Channels[index].RecordChannel;
                }
            }




            /// <summary>
            /// Working copy of the record count used only while the binary block is read or
            /// written.
            /// </summary>
            private long mNumberOfRecords;
            private EntryDataStoreI mEntry;

            /// <summary>
            /// Set by SetExportList. ImportOrExportTextV2 returns false while it is null, and
            /// ImportOrExportDataWithVersion reads the delimiters and the record choice from it in
            /// text mode.
            /// </summary>
            private RecordSLayoutI myRecordSLayoutI;

            public RecordSLayoutI GetRecordSLayout()
            {
                return myRecordSLayoutI;
            }
            public RawDataLayout(EntryDataStoreI entry)
            {
                mEntry = entry;
            }
            /// <summary>
            /// This GUID's string form is what ImportOrExportDataWithVersion compares against the
            /// GUID found at the head of each block when loading.
            /// </summary>
            public override GUID_ID.MyGuid GUIDForClass()
            {
                return GUID_ID.Guid_Master_RawDataLayout;
            }

            /// <summary>
            /// One method serves both directions: Data64 writes the value when saving and fills it
            /// when loading. On load, each record is created through CreateNewRecord in LoadingE
            /// mode and appended to the store's list, so LoadFile empties that list first.
            /// </summary>
            protected override bool ImportOrExportDataV2(IFileAccessEQ file)
            {
                // Seeding with the live count is what gets written on save; on load Data64
                // overwrites it with the count stored in the file.
                mNumberOfRecords = mEntry.NumberOfRecords;
                file.Data64(ref mNumberOfRecords);
                if (file.AreWeWriting)
                {
                    for (var record = 0; record < mEntry.NumberOfRecords; record++)
                    {
                        mEntry.GetRecord(record).ImportOrExportDataWithVersion(file);
                    }
                }
                else
                {
                    // Uses the count read from the file, because mEntry.NumberOfRecords grows by
                    // one as each record is created inside the loop.
                    for (long record = 0; record < mNumberOfRecords; record++)
                    {
                        RecordIndex index;
                        mEntry.CreateNewRecord(out index, RecordCreateMode.LoadingE).ImportOrExportDataWithVersion(file);
                    }
                }
                return true;
            }

            /// <summary>
            /// Resolves record, then virtual channel info, then the hardware channel's data block.
            /// It returns null with speed -1 when the record, the channel info or the block is
            /// missing, or when the hardware channel number is not valid. With DataPlusUnits the
            /// channel's units go to GetFloatEnumerator; with RawData null is passed instead.
            /// </summary>
            protected IDataEnumeratorTemplateV2<float> GetDataForChannel(RecordVChannelIndex rChan, DataReturnType rawData, out ECorderSpeed speed, long startPoint)
            {
                IRecord record = mEntry.GetRecord(rChan.Record);
                if (record == null)
                {
                    DebugAssertError.Assert0();
                    speed = new ECorderSpeed(-1);
                    return null;
                }
                IVirtualChannelData chanInfo = record.GetChannelInfo(rChan.Channel, ObjectCreationE.Open_ExistingE);
                IDataBlockManager channel = null;
                if (chanInfo != null)
                {
                    if (chanInfo.HardWareChannelNumber.Valid())
                    {
                        channel = (record.GetHardWareChannelData(chanInfo.HardWareChannelNumber, ObjectCreationE.Open_ExistingE));
                    }
                }
                if (channel == null)
                {
                    speed = new ECorderSpeed(-1);
                    return null;
                }
                speed = channel.SamplingSpeed;

                IVirtualUnits units = null;
                if (rawData == DataReturnType.DataPlusUnits)
                {
                    // Looks the channel info up a second time; a null result here returns null
                    // after speed has already been set from the block.
                    IVirtualChannelData recordChan = record.GetChannelInfo(rChan.Channel, ObjectCreationE.Open_ExistingE);
                    if (recordChan == null)
                    {
                        return null;
                    }
                    units = recordChan.ChannelUnits;
                }
                return channel.GetFloatEnumerator(units, startPoint, rChan);
            }

            public enum DataReturnType
            {
                RawData = 0,
                DataPlusUnits = 1
            };

            /// <summary>
            /// Stores the layout that the next text export will use; it stays in place until
            /// replaced.
            /// </summary>
            public void SetExportList(RecordSLayoutI rec)
            {
                myRecordSLayoutI = rec;
            }
            /// <summary>
            /// Builds a new layout covering every record and every virtual channel in it, opening a
            /// new enumerator for each channel. ImportOrExportTextV2 reads those enumerators with
            /// GetSampleAndMove, so a fresh layout from this call is used for each export.
            /// </summary>
            public RawDataLayout.RecordSLayout GetExportList()
            {
                int recordCount = mEntry.NumberOfRecords;
                RawDataLayout.RecordSLayout layout = new RawDataLayout.RecordSLayout(recordCount);
                layout.TotalRecords = recordCount;
                for (int record = 0; record < recordCount; record++)
                {
                    IVirtualChannelArray chanList = mEntry.GetRecord(record).GetArrayOfVirtualChannels();
                    int chanAmout = chanList.VirtualChannelCount();
                    layout.SetupRecord(record, chanAmout);
                    for (int chan = 0; chan < chanAmout; chan++)
                    {
                        RawDataLayout.ChannelLayout channel = layout.CurrentRecordLayout[record].Channels[chan];
                        // RecordChannel carries the virtual channel id at position chan, and the
                        // text export uses that id, not the position, to index ChannelArrary.
                        channel.RecordChannel = new RecordVChannelIndex(record, chanList.GetChanAtIndex(chan));
                        // A channel with no hardware data gets a null enumerator and speed -1, which
                        // the text export has to allow for.
                        channel.Channel = this.GetDataForChannel(new RecordVChannelIndex(record, chanList.GetChanAtIndex(chan)), DataReturnType.DataPlusUnits, out channel.mSpeed, channel.mStartPoint);
                    }
                }
                return layout;
            }

            /// <summary>
            /// Follows the same record, channel info and hardware block chain as GetDataForChannel,
            /// and returns the block's RecordStartTime.
            /// </summary>
            private DateTime StartTime(RecordVChannelIndex rChan)
            {
                IRecord record = mEntry.GetRecord(rChan.Record);
                IVirtualChannelData chanInfo = record.GetChannelInfo(rChan.Channel, ObjectCreationE.Open_ExistingE);
                IDataBlockManager channel = null;
                if (chanInfo != null)
                {
                    if (chanInfo.HardWareChannelNumber.Valid())
                    {
                        channel = record.GetHardWareChannelData(chanInfo.HardWareChannelNumber, ObjectCreationE.Open_ExistingE);
                    }
                }
                // A channel with no hardware data block has no start time of its own.
                return channel != null ? channel.RecordStartTime : DateTime.MinValue;
            }

            /// <summary>
            /// Only the write direction produces output; reading returns true without touching the
            /// file. For each exported record it writes a blank line, an optional header, and then
            /// one line for each kept sample row.
            /// </summary>
            protected override bool ImportOrExportTextV2(ITxtAccessEQ file)
            {
                DebugAssertError.Assert(myRecordSLayoutI != null);
                if (myRecordSLayoutI == null)
                {
                    return false;
                }
                int i = 0;
                int recordCount = mEntry.NumberOfRecords;
                if (!myRecordSLayoutI.AllRecords)
                {
                    // Exports a single record. For example, with RecordIndexSelected 2, i is 2 and
                    // recordCount is 3, so only the third record is written, headed "Scan 3".
                    i = myRecordSLayoutI.RecordIndexSelected.Value;
                    recordCount = i + 1;
                }
                if (file.AreWeWriting)
                {
                    for (; i < recordCount; i++)
                    {
                        // Only the concrete RecordSLayout carries per-channel enumerators; any
                        // other RecordSLayoutI gives no sample rows.
                        RawDataLayout.RecordSLayout rec = myRecordSLayoutI as RawDataLayout.RecordSLayout;
                        if (rec != null)
                        {
                            RawDataLayout.ChannelSLayout channel = rec.CurrentRecordLayout[i];
                            // The start time, sample count, row times and row count all come from
                            // the record's first channel only.
                            var startTime = this.StartTime(channel.Channels[0].RecordChannel);

                            RawDataLayout.ChannelLayout[] array = channel.Channels;

                            //NewLine if needed.
                            file.NewLine();


                            #region Header information.
                            // A null first-channel enumerator gives 0 rows, so such a record gets
                            // only its header lines.
                            long lc = array[0].Channel != null ? array[0].Channel.TotalNumberOfSamples() : 0;
                            if (myRecordSLayoutI.HeaderColumn)
                            {
                                file.TxtCommentWithSpace("Scan");
                                file.TxtCommentWithSpace((i + 1).ToString());
                                file.TxtCommentWithSpace("Total samples");
                                file.TxtCommentWithSpace(lc.ToString());
                                file.NewLine();
                                file.TxtCommentWithSpace("Start time(UTC)");
                                file.TxtCommentWithSpace(startTime.ToUniversalTime().ToString());
                                file.NewLine();
                                if (myRecordSLayoutI.TimeColumn)
                                {
                                    file.TxtCommentWithSpace("Time");
                                }

                                // Titles follow mask positions, so mask index 0 is titled "Channel
                                // 1".
                                for (int chanMask = 0; chanMask < myRecordSLayoutI.ChannelArrary.Length; chanMask++)
                                {
                                    if (myRecordSLayoutI.ChannelArrary[chanMask])
                                    {
                                        file.TxtCommentWithSpace("Channel " + (chanMask + 1).ToString());
                                    }
                                }
                                file.NewLine();
                            }
                            #endregion

                            // The row time is the scan number times the first channel's sample
                            // interval. For example, with a 0.001 s interval, scan 250 is written
                            // as 0.25.
                            for (var scans = 0; scans < lc; scans++)
                            {
                                bool write = true;
                                // Rows that are skipped still read one sample from each selected
                                // channel below, so every enumerator stays in step with the scan
                                // counter. For example, with Reduction 4, scans 1 to 3 are read
                                // and dropped.
                                if ((scans % (myRecordSLayoutI.Reduction)) != 0)
                                {
                                    write = false;
                                }

                                if (myRecordSLayoutI.TimeColumn && write)
                                {
                                    file.DataPointWithSpace(scans * array[0].mSpeed.SampleIntervalInSeconds);
                                }
                                foreach (RawDataLayout.ChannelLayout channelLayout in array)
                                {
                                    // An exception from one channel, such as one with a null
                                    // enumerator, is logged as a warning and only that channel's
                                    // value is left out of the row; the export continues.
                                    try
                                    {
                                        int maskIndex = (int)channelLayout.RecordChannel.Channel.Value;
                                        if (maskIndex < myRecordSLayoutI.ChannelArrary.Length && myRecordSLayoutI.ChannelArrary[maskIndex])
                                        {
                                            if (write)
                                            {
                                                file.DataPointWithSpace(channelLayout.Channel.GetSampleAndMove());
                                            }
                                            else
                                            {
                                                channelLayout.Channel.GetSampleAndMove();
                                            }
                                        }
                                    }
                                    catch (System.Exception e)
                                    {
                                        DebugLogging.DebugWriteLine(IssueLevelE.Warning_2, " ImportOrExportTextV2" + e.Message);
                                    }
                                }
                                if (write)
                                {
                                    file.NewLine();
                                }
                            }
                        }
                        // Records are separated by a blank line; none follows the last one.
                        if (i < recordCount - 1)// More records to come so add another new line.
                        {
                            file.NewLine();
                        }

                    }
                }
                return true;
            }
        }
        //RawDataLayout end.

        private class FileLayoutSettings : FileManagementBase
        {
            /// <summary>
            /// The version the caller expects. On load the file's stored version must equal it
            /// exactly.
            /// </summary>
            private long mFileFormatVersion;
            private string mHeaderInfo;
            /// <summary>
            /// Value held by the three-argument constructor until the four-argument one sets a real
            /// version.
            /// </summary>
            private const long NOTSET = -1;
            private const int CommentVersionConst = 1;

            public long FileFormatVersion
            {
                get { return mFileFormatVersion; }
                private set { mFileFormatVersion = value; }
            }
            public Guid AppGuid { get; private set; }
            public string HeaderInfo
            {
                get { return mHeaderInfo; }
                private set { mHeaderInfo = value; }
            }
            public string FileName { get; set; }

            public FileLayoutSettings(string fileName, Guid guid, string headerInfo)
            {
                FileFormatVersion = NOTSET;
                FileName = fileName;
                AppGuid = guid;
                this.HeaderInfo = headerInfo;
            }
            public FileLayoutSettings(string fileName, Guid guid, string headerInfo, long _fileFormatVersion) : this(fileName, guid, headerInfo)
            {
                this.FileFormatVersion = _fileFormatVersion;
            }

            public override GUID_ID.MyGuid GUIDForClass()
            {
                return GUID_ID.Guid_Master_Block_FileLayout;
            }

            /// <summary>
            /// Handles, in this order: the format version, the application GUID as a string, and
            /// the header text. A version mismatch on load records an error on the file access
            /// object and returns false; ImportOrExportDataWithVersion then copies that error into
            /// its errorMessage.
            /// </summary>
            protected override bool ImportOrExportDataV2(IFileAccessEQ file)
            {
                bool writing = file.AreWeWriting;
                string error = "";

                // Works on a copy so that reading the file does not overwrite the expected version
                // before the two are compared.
                long l = mFileFormatVersion;
                file.Data64(ref l);

                if (l != mFileFormatVersion && !writing)
                {
                    error = "Unsupported file, Version: " + l.ToString();
                    file.SetError(error);
                    return false;
                }

                DebugAssertError.Assert(l == mFileFormatVersion);
                string mode = writing ? "Saving" : "Loading";
                DebugAssertError.LogEvent(EventE.Info_10, IssueLevelE.Display_Dbg_4, "File " + mode + " Name:" + FileName + " Version:" + l.ToString());

                // On load the GUID read from the file lands in this local and is not compared with
                // AppGuid.
                string guid = AppGuid.ToString();
                file.DataString(ref guid);

                file.DataString(ref mHeaderInfo);

                return true;
            }

            /// <summary>
            /// In text files the header is only the header info, written as a comment.
            /// </summary>
            protected override bool ImportOrExportTextV2(ITxtAccessEQ file)
            {
                file.TxtComment(mHeaderInfo);
                return true;
            }
        }
        //FileLayoutSettings end.

        public enum FileType
        {
            /// <summary>
            /// RawData selects the binary read and write modes; TextData selects the text modes.
            /// </summary>
            RawData = 0,
            TextData
        }

        /// <summary>
        /// SettingsBlockMarker comes before each settings object in a binary save, and the load
        /// loop keeps reading blocks only while the next marker equals it. EndOfDataMarker is
        /// written after the last block.
        /// </summary>
        private const uint SettingsBlockMarker = 0xBADDCAFE;
        private const uint EndOfDataMarker = 0xCAFED00D;
        /// <summary>
        /// Virtual channel indices on the default record run from 0 to 8. Both
        /// GetDefaultSettingsChannel and WhatisConectedToHardWareChannel use this bound.
        /// </summary>
        private const short MaxVirtualChannels = 9;

        /// <summary>
        /// Non-null only while a file pass is running; CloseFile sets it back to null.
        /// </summary>
        private FileStream mFileStream;//FileAccess.cs
        private IFileAccessEQ mFileAccessEQ;//FileAccess.cs

        private RawDataLayout mRawDataLayout; //DataBlockManager.cs


        private DeviceInterfaceV2I mEDAQHardWareDevice; //Device controller.



        /// <summary>
        /// Recordings in index order, so a RecordIndex value is a position in this list.
        /// </summary>
        private List<IRecord> sRecordDateSet;
        private IRecordingSettings mSettings; //Used by Record to get information from GUI.
        /// <summary>
        /// Raw setting blocks handed to the file access object before a save and replaced by its
        /// list after a load. SetUpDataStore4NewFile resets it to empty.
        /// </summary>
        private List<byte[]> UnloadedSettings { get; set; }

        /// <summary>
        /// Created on first use by GetDefaultSettingsRecord. NewFile may keep it or clear it.
        /// </summary>
        private IRecord sActiveDefaultRecordSettings;
        /// <summary>
        /// Cleared by CreateNewRecord, RemoveLast and PrepareToSample. Set after a full file pass
        /// completes and by NewFile.
        /// </summary>
        private bool mHasAllDataBeenSaved;

        public CommentsSettingsListI CommentsSettingsList { get; set; }

        public int NumberOfRecords
        {
            get
            {
                return sRecordDateSet != null ? sRecordDateSet.Count : 0;
            }
        }
        /// <summary>
        /// Returns null for any index outside 0 to NumberOfRecords - 1.
        /// </summary>
        public IRecord GetRecord(int index)
        {
            if (index < 0 || index >= NumberOfRecords)
            {
                return null;
            }
            return sRecordDateSet[index];
        }

        /// <summary>
        /// Must come before SaveTextFile, whose text-mode setup reads AllRecords,
        /// RecordIndexSelected and Delimiters from this layout.
        /// </summary>
        public void SetExportList(RecordSLayoutI rec)
        {
            DebugAssertError.Assert(mRawDataLayout != null);
            if (mRawDataLayout != null)
            {
                mRawDataLayout.SetExportList(rec);
            }
        }
        public RecordSLayoutI GetExportList()
        {
            if (mRawDataLayout == null)
            {
                return null;
            }
            return mRawDataLayout.GetExportList();
        }
        public IDisplaySettings DisplaySettings
        {
            get;
            private set;
        }

        private IGlobalSettings mGlobalSettings { get; set; }
        /// <summary>
        /// UpdateDevice runs first so that records created later, including the default record, are
        /// built with the device and settings.
        /// </summary>
        public EntryDataStore(DeviceInterfaceV2I device, IRecordingSettings settings)
        {
            UpdateDevice(device, settings);
            mRawDataLayout = new RawDataLayout(this);
            DisplaySettings = ObjectFactoryBank.CreateInstance(GUID_ID.Guid_DisplaySettings) as IDisplaySettings;
            SetUpDataStore4NewFile();
        }
        /// <summary>
        /// Clears the records, global settings, comments list and unloaded settings. It leaves the
        /// default record, device, display settings and RawDataLayout as they are, and asserts that
        /// scope settings can be created from the factory.
        /// </summary>
        private void SetUpDataStore4NewFile()
        {
            DebugAssertError.Assert((ObjectFactoryBank.CreateInstance(GUID_ID.Guid_ScopeSettings, GUID_ID.ObjectValueNotUsed) as IScopeQuickSetSettings) != null);

            mFileAccessEQ = null;

            mGlobalSettings = new GlobalSettings();
            sRecordDateSet = new List<IRecord>();
            this.CommentsSettingsList = new CommentsSettingsList();

            this.UnloadedSettings = new List<byte[]>();
        }
        /// <summary>
        /// Marks the store as holding unsaved data before looking up the record. An unknown index
        /// returns false.
        /// </summary>
        public bool PrepareToSample(RecordIndex index, HardwareClientChannelIndex chanIndex, RecordedInformation info)
        {
            this.mHasAllDataBeenSaved = false;

            var rec = GetRecord(index);
            if (rec == null)
            {
                return false;
            }
            return rec.PrepareToSample(chanIndex, info);
        }

        public void SamplingEnded(RecordIndex index, HardwareClientChannelIndex chanIndex)
        {
        }
        /// <summary>
        /// Gives the order in which blocks are written. On load the order does not matter, since
        /// blocks are matched by GUID. A null entry, such as a default record never created, is
        /// skipped when writing.
        /// </summary>
        private List<IFileManagementBase> SaveObjectList()
        {
            return new List<IFileManagementBase> { mSettings, this.sActiveDefaultRecordSettings, mGlobalSettings, this.CommentsSettingsList, mRawDataLayout, ObjectFactoryBank.Instance };
        }
        /// <summary>
        /// Settings-only saves leave out the comments list and RawDataLayout, so no recordings are
        /// written.
        /// </summary>
        private List<IFileManagementBase> SaveOSettingsbjectList()
        {
            return new List<IFileManagementBase> { mSettings, this.sActiveDefaultRecordSettings, mGlobalSettings, ObjectFactoryBank.Instance };
        }
        public bool HasAllDataBeenSaved()
        {
            return this.mHasAllDataBeenSaved;
        }
        /// <summary>
        /// Records created after this call use the new device and settings.
        /// </summary>
        public void UpdateDevice(DeviceInterfaceV2I eDAQDevice, IRecordingSettings settings)
        {
            this.mEDAQHardWareDevice = eDAQDevice;
            this.mSettings = settings;
        }

        private DataBlockDebuger mDebugWindow;
        public void Debug_DeviceDialog(System.Windows.Forms.Form mainForm)
        {
            this.mDebugWindow = new DataBlockDebuger(this);
            this.mDebugWindow.Show(mainForm);
        }

        /// <summary>
        /// DefaultSettingsRecord maps to the default record, which is built on first request. Any
        /// other invalid or out-of-range index gives null.
        /// </summary>
        public IRecord GetRecord(RecordIndex index)
        {
            if (index == RecordIndex.DefaultSettingsRecord)
            {
                return GetDefaultSettingsRecord();
            }
            if (index >= this.sRecordDateSet.Count || !index.Valid())
            {
                return null;
            }
            return this.sRecordDateSet[index.Value];
        }
        /// <summary>
        /// The new index is the list count before the add, so it is the new record's position.
        /// </summary>
        public IRecord CreateNewRecord(out RecordIndex index, RecordCreateMode mode)
        {
            this.mHasAllDataBeenSaved = false;
            IRecord record = new Record(this.mEDAQHardWareDevice, this.mSettings, mode);
            index = new RecordIndex(this.sRecordDateSet.Count);
            sRecordDateSet.Add(record);
            return record;
        }
        /// <summary>
        /// Only the last record can be removed. The index is only checked by assertion, so the last
        /// record is removed whatever index is passed.
        /// </summary>
        public bool RemoveLast(RecordIndex index)
        {
            this.mHasAllDataBeenSaved = false;
            int last = this.sRecordDateSet.Count - 1;
            if (last < 0)
            {
                return false;
            }
            DebugAssertError.Assert((RecordIndex)last == index);
            this.sRecordDateSet.RemoveAt(last);

            return true;
        }
        public IRecord GetLastRecord()
        {
            if (this.sRecordDateSet == null || this.sRecordDateSet.Count <= 0)
            {
                return null;
            }
            return this.sRecordDateSet[sRecordDateSet.Count - 1];
        }
        /// <summary>
        /// Appends a copy of the default record without its data and returns the last record in the
        /// list.
        /// </summary>
        public IRecord CloneDefaultRecord(int recordNumber)
        {
            IRecord defaultRecord = GetDefaultSettingsRecord();
            DebugAssertError.Assert(defaultRecord != null);

            if (defaultRecord != null)
            {
                IRecord nextRecord = defaultRecord.CloneRecord_NoData(recordNumber);
                DebugAssertError.Assert(nextRecord != null);
                DebugAssertError.Assert(this.sRecordDateSet != null);
                if (this.sRecordDateSet != null)
                {
                    this.sRecordDateSet.Add(nextRecord);
                }
            }
            if (this.sRecordDateSet != null)
            {
                return this.sRecordDateSet[sRecordDateSet.Count - 1];
            }
            return null;
        }
        /// <summary>
        /// Gives the same count as NumberOfRecords.
        /// </summary>
        public int TotalNumberOfRecords()
        {
            if (this.sRecordDateSet == null || this.sRecordDateSet.Count == 0)
            {
                return 0;//no records!
            }
            return (this.sRecordDateSet.Count);
        }
        public CloverSamplingMode SamplingMode
        {
            get
            {
                return this.mGlobalSettings.CoverSamplingMode;
            }
            set
            {
                this.mGlobalSettings.CoverSamplingMode = value;
            }
        }

        /// <summary>
        /// Runs every save, load and text export, in this order: open the stream, choose the access
        /// mode, handle the header, then handle each object in turn. The file is closed in the
        /// finally block on every path. An IOException, including the one thrown when an object
        /// fails, is logged and rethrown, so callers see it as an exception, not as false.
        /// </summary>
        private bool ImportOrExportDataWithVersion(long version, Guid guid, string headerInfo, string fileName, bool writing, bool settingsOnly, out string errorMessage, FileType fileType = FileType.RawData)
        {
            errorMessage = "";
            bool success = true;
            try
            {
                bool ForceROonly = false;
                try
                {
                    // Saving creates the file or truncates an existing one; loading requires the
                    // file to exist.
                    this.mFileStream = System.IO.File.Open(fileName, writing ? FileMode.Create : FileMode.Open);
                }
                catch (System.UnauthorizedAccessException e)
                {
                    // When access is refused, the file is reopened read-only in both directions
                    // and FileAccessEQ is told so through ForceROonly.
                    this.mFileStream = System.IO.File.Open(fileName, System.IO.FileMode.Open, FileAccess.Read);
                    ForceROonly = true;
                    DebugAssertError.Assert0EventMessage(EventE.Error_10, IssueLevelE.Warning_2, "EntryDataStore::ImportOrExportDataWithVersion: Open read only->" + e.Message);
                }

                if (this.mFileStream == null)
                {
                    DebugAssertError.Assert0EventMessage(EventE.Error_10, IssueLevelE.Warning_2, "EntryDataStore::ImportOrExportDataWithVersion: Failed to open file->" + fileName + " for " + (writing ? "Writing" : "Reading"));
                    return false;
                }

                // Falls back to binary read mode if the file type matches no case.
                FileBaseC.Mode fileAccessMode = FileBaseC.Mode.ReadModeE;

                switch (fileType)
                {
                    case FileType.RawData: fileAccessMode = writing ? FileBaseC.Mode.WriteModeE : FileBaseC.Mode.ReadModeE; break;
                    case FileType.TextData: fileAccessMode = writing ? FileBaseC.Mode.WriteTextModeE : FileBaseC.Mode.ReadTextModeE; break;
                    default: // ignore.
                        break;
                }

                this.mFileAccessEQ = new FileAccessEQ(this.mFileStream, fileAccessMode, ForceROonly);
                if (mFileAccessEQ.Errors())
                {
                    return false;
                }

                // The header is handled before any settings object, so a version mismatch stops a
                // load before any data is read.
                FileLayoutSettings layout = new FileLayoutSettings(fileName, guid, headerInfo, version);
                bool success1 = false;
                switch (fileType)
                {
                    case FileType.RawData:
                        success1 = layout.ImportOrExportDataWithVersion(this.mFileAccessEQ);
                        break;
                    case FileType.TextData:
                        ((ITxtAccessEQ)this.mFileAccessEQ).ExportTextSettings = mRawDataLayout.GetRecordSLayout().AllRecords ? RecordIndex.UnSetRecord : mRawDataLayout.GetRecordSLayout().RecordIndexSelected;
                        ((ITxtAccessEQ)this.mFileAccessEQ).SetDiv(mRawDataLayout.GetRecordSLayout().Delimiters);
                        success1 = layout.ImportOrExportTextWithVersion((ITxtAccessEQ)this.mFileAccessEQ);
                        break;
                }

                if (!success1)
                {
                    errorMessage = this.mFileAccessEQ.ErrorMessage;
                    return false;
                }


                // Chooses the settings-only object list or the full one, which adds the comments
                // list and RawDataLayout.
                List<IFileManagementBase> array = settingsOnly ? this.SaveOSettingsbjectList() : this.SaveObjectList();
                if (writing)
                {
                    // Hands back the blocks collected on the last load so the file access object
                    // has them during the save.
                    this.mFileAccessEQ.UnloadedSettings = UnloadedSettings;
                    foreach (IFileManagementBase tempObj in array)
                    {
                        if (tempObj != null)
                        {
                            switch (fileType)
                            {
                                case FileType.RawData:
                                    // In binary mode the marker comes before each object, which is
                                    // what the load loop below looks for.
                                    this.mFileAccessEQ.Marker_Check(SettingsBlockMarker);
                                    success = tempObj.ImportOrExportDataWithVersion(this.mFileAccessEQ);
                                    break;
                                case FileType.TextData:
                                    success = tempObj.ImportOrExportTextWithVersion((ITxtAccessEQ)this.mFileAccessEQ);
                                    break;
                            }
                            // A failed object throws, which skips EndOfDataMarker and leaves
                            // success false for the log in the catch block.
                            if (!success)
                            {
                                throw new System.IO.IOException();
                            }
                        }
                    }
                    switch (fileType)
                    {
                        case FileType.RawData:
                            // Text output gets no end marker.
                            this.mFileAccessEQ.Marker_Check(EndOfDataMarker);
                            break;
                    }
                }
                else
                {
                    // Starts an empty list that the file access object fills while reading; it
                    // replaces UnloadedSettings once the loop ends.
                    this.mFileAccessEQ.UnloadedSettings = new List<byte[]>();
                    uint guidCheck;
                    // The loop stops at the end of the file or at the first marker that is not
                    // SettingsBlockMarker, such as EndOfDataMarker.
                    bool notEnd = this.mFileAccessEQ.Marker_Next(out guidCheck);
                    while (notEnd && guidCheck == SettingsBlockMarker)
                    {
                        long blockSize;
                        ushort FileSettingsVersionPtr;
                        string pGUIDOutPtr;
                        // Gets the next block's size, version and GUID string; only the GUID
                        // string is used, to pick which object reads the block.
                        FileManagementBase.PeakAtFile(this.mFileAccessEQ, out blockSize, out FileSettingsVersionPtr, out pGUIDOutPtr);

                        foreach (IFileManagementBase tempObj in array)
                        {
                            // The first object whose class GUID matches reads the block, and a
                            // failed read throws.
                            if (tempObj.GUIDForClass().Guid.ToString().Equals(pGUIDOutPtr))
                            {
                                success = tempObj.ImportOrExportDataWithVersion(mFileAccessEQ);
                                notEnd = success;
                                if (notEnd)
                                {
                                    break;
                                }
                                throw new System.IO.IOException();
                            }
                        }
                        notEnd = this.mFileAccessEQ.Marker_Next(out guidCheck);
                    }
                    UnloadedSettings = this.mFileAccessEQ.UnloadedSettings;
                }
                // Set after any complete pass, including a text export.
                this.mHasAllDataBeenSaved = true;
            }
            catch (System.IO.IOException e2)
            {
                DebugLogging.DebugWriteLine(IssueLevelE.Warning_2, " ImportOrExportDataWithVersion" + e2.Message);
                success = false;
                throw;
            }
            finally
            {
                this.CloseFile();
            }
            return success;
        }
        private bool ImportOrExportText(long version, Guid guid, string headerInfo, string fileName, bool writing, out string errorMessage)
        {
            return ImportOrExportDataWithVersion(version, guid, headerInfo, fileName, writing, false, out errorMessage, FileType.TextData);
        }
        /// <summary>
        /// Closes any open file and empties the store before reading, so the records from the file
        /// are added to an empty list.
        /// </summary>
        public bool LoadFile(long version, Guid guid, string headerInfo, string fileName, out string error)
        {
            CloseFile();//error and clean up on current file settings.
            SetUpDataStore4NewFile();

            return (ImportOrExportDataWithVersion(version, guid, headerInfo, fileName, false, false, out error));
        }

        /// <summary>
        /// For an automatic save the unsaved-data flag is put back as it was. For example, if the
        /// flag was false, it stays false after an autosave succeeds.
        /// </summary>
        public bool SaveFile(long version, Guid guid, string headerInfo, string fileName, bool settingsOnly, out string error, bool autoSave)
        {
            bool local_mHasAllDataBeenSaved = this.mHasAllDataBeenSaved; //Continue using data for export even though it has been saved. if autosaved.

            bool result = ImportOrExportDataWithVersion(version, guid, headerInfo, fileName, true, settingsOnly, out error);

            if (autoSave)
            {
                this.mHasAllDataBeenSaved = local_mHasAllDataBeenSaved;
            }

            return result;
        }
        public bool SaveTextFile(long version, Guid guid, string headerInfo, string fileName, out string error)
        {
            return (ImportOrExportText(version, guid, headerInfo, fileName, true, out error));
        }
        /// <summary>
        /// Takes the default record before the reset and keeps it only when keepCurrentSettings is
        /// true. Otherwise it is cleared, so the next call builds a new one.
        /// </summary>
        public bool NewFile(int totalHardWareChannels, bool keepCurrentSettings)
        {
            var defaultRecord = GetDefaultSettingsRecord();
            CloseFile();

            this.sActiveDefaultRecordSettings = defaultRecord;
            if (!keepCurrentSettings)
            {
                this.sActiveDefaultRecordSettings = null;
            }

            if (mEDAQHardWareDevice != null)
            {
                // Builds the default record here if it was just cleared.
                GetDefaultSettingsRecord().SetChannelCount(mEDAQHardWareDevice, totalHardWareChannels);
            }

            SetUpDataStore4NewFile();

            // Adds the missing channels, mapped one to one, for virtual indices below the hardware
            // channel count. For example, with 9 virtual and 4 hardware channels, any of 0 to 3
            // that is absent is created on hardware channel 0 to 3, while 4 to 8 are left as they
            // are.
            int channels = GetDefaultSettingsRecord().GetTotalNumberOfVirtualChannels();

            for (int counter = 0; counter < channels; counter++)
            {
                if (this.GetDefaultSettingsChannel(new VirtualChannelIndex(counter)) == null)
                {
                    if (counter < totalHardWareChannels)
                    {
                        CreateChannel(new VirtualChannelIndex(counter), new HardwareClientChannelIndex(counter));
                    }
                }

            }
            // A new, empty file has nothing to save.
            this.mHasAllDataBeenSaved = true;
            return true;
        }
        /// <summary>
        /// Calls Closing on the file access object, then flushes to disk and closes the stream. A
        /// second call finds the stream null and does nothing.
        /// </summary>
        public void CloseFile()
        {
            if (this.mFileStream != null)
            {
                this.mFileAccessEQ.Closing();
                this.mFileStream.Flush(true);
                this.mFileStream.Close();
            }
            this.mFileStream = null;
        }

        /// <summary>
        /// Built on first call. Each virtual channel is then looked up with Open_ExistingE and the
        /// result discarded.
        /// </summary>
        public IRecord GetDefaultSettingsRecord()
        {
            if (this.sActiveDefaultRecordSettings == null)
            {
                this.sActiveDefaultRecordSettings = new Record(this.mEDAQHardWareDevice, this.mSettings, RecordCreateMode.DefaultRecordE);
                for (int counter = 0; counter < sActiveDefaultRecordSettings.GetTotalNumberOfVirtualChannels(); counter++)
                {
                    GetDefaultSettingsRecord().GetChannelInfo(new VirtualChannelIndex(counter), ObjectCreationE.Open_ExistingE);
                }
            }
            return this.sActiveDefaultRecordSettings;
        }
        /// <summary>
        /// Indices outside the MaxVirtualChannels range assert and return null instead of reaching
        /// the record.
        /// </summary>
        public IVirtualChannelData GetDefaultSettingsChannel(VirtualChannelIndex chan)
        {
            if (!chan.ValidRange(MaxVirtualChannels))
            {
                DebugAssertError.Assert0();
                return null;
            }
            return GetDefaultSettingsRecord().GetChannelInfo(chan, ObjectCreationE.Open_ExistingE);
        }

        /// <summary>
        /// Checks default-record channels 0 to 8 and collects every virtual channel mapped to
        /// HwChan, so one hardware channel can return several virtual channels.
        /// </summary>
        public VirtualChannelArray WhatisConectedToHardWareChannel(HardwareClientChannelIndex HwChan)
        {
            VirtualChannelArray virtualChannels = new VirtualChannelArray();
            for (short chan = 0; chan < MaxVirtualChannels; chan++)
            {
                IVirtualChannelData virtualObject = this.GetDefaultSettingsChannel(new VirtualChannelIndex(chan));
                if (virtualObject != null)
                {
                    if (virtualObject.HardWareChannelNumber == HwChan)
                    {//mask the virtual channel as mapped to the correct hardware channel.
                        virtualChannels.AddChannel(chan);
                    }
                }
            }
            return virtualChannels;
        }
        /// <summary>
        /// Asserts that the slot is empty, then adds the channel to the default record, not to any
        /// recording.
        /// </summary>
        public IVirtualChannelData CreateChannel(VirtualChannelIndex chan, HardwareClientChannelIndex HwChan)
        {
            DebugAssertError.Assert(GetDefaultSettingsRecord().GetChannelInfo(chan, ObjectCreationE.Open_ExistingE) == null);
            return GetDefaultSettingsRecord().CreateNewChannel(mEDAQHardWareDevice, chan, HwChan);
        }
        public IGlobalSettings GlobalSettingForChannels
        {
            get
            {
                return mGlobalSettings;
            }
        }
    }
}
