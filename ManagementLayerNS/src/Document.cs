/*
 * Reads and writes channel settings kept in the storage collection passed to the constructor:
 * display settings, units, scale ranges, hardware units, custom unit names and gain menus.
 * Hardware-channel data sits in the default settings record, and virtual-channel data sits in each
 * record. Quick-set requests enter through SetParameters or GetParameters and reach
 * FindParameters, which dispatches on the key. In read mode FindParameters fills the request's
 * Value, and in set mode it writes that Value through the unit and scale helpers. Gain calls build
 * a new ChannelCoordinator over the default settings record on every call.
 */
using InterfaceFactoryNS;
using InterfaceFactoryNS.Interfaces;
using InterfaceFactoryNS.CommonTypes;
using System.Collections.Generic;
using RalvivoCommon;
using ManagementLayerNS.Channel_Management;
using InterfaceFactoryNS.QuickSetSettings;

namespace ManagementLayerNS
{
    class Document : IDocument
    {
        /// <summary>
        /// Every method reaches records and the master data store through this collection's
        /// StoragetLayer, so the document holds no channel state of its own.
        /// </summary>
        private readonly IManagementObjectCollection _mStorage;

        public Document(IManagementObjectCollection storage)
        {
            _mStorage = storage;
        }

        public IDisplaySettings GetIDisplaySettings()
        {
            // Display settings come from the master data store rather than from any record, so
            // they are the same whichever record is current.
            return _mStorage.StoragetLayer.GetMasterDataStore().DisplaySettings;
        }

        /// <summary>
        /// Opens the hardware channel in the default settings record, creating it if absent
        /// (Open_CreateE), and sets its units. It then copies the same units into BaseUnits of
        /// every existing virtual channel in that record that maps to this hardware channel.
        /// </summary>
        public void SetForHardWareChannel(HardwareClientChannelIndex Channel,
            QuickSetVirtualChannelCode<QuickSetVirtualChannelKey> qCode, IHardwareUnits unit)
        {
            IRecord recordStorage = _mStorage.StoragetLayer.GetDefaultSettingsRecord();
            recordStorage.GetHardWareChannelData(Channel, ObjectCreationE.Open_CreateE).HardwareUnits = unit;
            int tNum = recordStorage.GetTotalNumberOfVirtualChannels();
            IVirtualChannelArray vArray = recordStorage.GetArrayOfVirtualChannels();
            for (int i = 0; i < vArray.VirtualChannelCount(); i++)
            {
                // Open_ExistingE can yield null for an index with no channel, and the null check
                // below skips such entries.
                IVirtualChannelData vChan = recordStorage.GetChannelInfo(vArray.GetChanAtIndex(i), ObjectCreationE.Open_ExistingE);
                if ((vChan != null) && (vChan.HardWareChannelNumber == Channel))
                {
                    vChan.ChannelUnits.BaseUnits = unit;
                }
            }
        }

        /// <summary>
        /// Returns null in two cases: when the record does not exist, which also raises the debug
        /// assertion, and when the channel does not exist in that record, which is silent.
        /// </summary>
        public IVirtualUnits GetUnits(RecordVChannelIndex rChan)
        {
            IRecord record = _mStorage.StoragetLayer.GetRecord(rChan.Record);
            if (record == null)
            {
                DebugAssertError.Assert0();
                return null;
            }
            IVirtualChannelData vChan = record.GetChannelInfo(rChan.Channel, ObjectCreationE.Open_ExistingE);
            if (vChan == null)
            {
                // Intentionally not calling DebugAssertError.Assert0() as Channel is
                //    set to 'UnSetChannel'.
                // This can miss informing the developer of a developmental error.
                // However, invoking DebugAssertError.Assert0() causes an annoying
                //    error that can be issued multiple times for a single erroneous
                //    instance.
                return null;
            }
            return vChan.ChannelUnits;
        }
        /// <summary>
        /// Replaces the whole units object of an existing virtual channel. A missing channel makes
        /// the call do nothing.
        /// </summary>
        public void SetUnits(RecordVChannelIndex rChan, IVirtualUnits units)
        {
            IRecord record = _mStorage.StoragetLayer.GetRecord(rChan.Record);
            IVirtualChannelData vChan = record.GetChannelInfo(rChan.Channel, ObjectCreationE.Open_ExistingE);
            if (vChan == null)
            {
                // Intentionally not calling DebugAssertError.Assert0() as Channel is
                //    set to 'UnSetChannel'.
                // This can miss informing the developer of a developmental error.
                // However, invoking DebugAssertError.Assert0() causes an annoying
                //    error that can be issued multiple times for a single erroneous
                //    instance.
                return;
            }
            vChan.ChannelUnits = units;
        }
        /// <summary>
        /// The returned value is marked Current, so passing it back to SetScaleValue unchanged
        /// changes only its own record.
        /// </summary>
        public ChannelScaleValue GetScaleValue(RecordVChannelIndex rChan)
        {
            IVirtualUnits unit = GetUnits(rChan);
            if (unit == null)
            {
                return null;
            }
            // Only the current minimum and maximum are copied out of the units into the new value.
            // The units object itself is not kept in it.
            return new ChannelScaleValue(rChan, ChannelScaleValue.ApplyToE.Current, unit.MinVScale, unit.MaxVScale);
        }
        /// <summary>
        /// Unlike SetForHardWareChannel, this only opens an existing channel (no creation) and does
        /// not copy the units into any virtual channel's BaseUnits. A missing channel is a no-op.
        /// </summary>
        public void SetHardWareUnits(HardwareClientChannelIndex rChan, IHardwareUnits units)
        {
            IRecord record = _mStorage.StoragetLayer.GetRecord(RecordIndex.DefaultSettingsRecord);
            IDataBlockManager channelData = record.GetHardWareChannelData((rChan), ObjectCreationE.Open_ExistingE);
            if (channelData == null)
            {
                return;
            }
            channelData.HardwareUnits = units;
        }

        /// <summary>
        /// Reads from the default settings record only, and returns null when that hardware channel
        /// does not exist there.
        /// </summary>
        public IHardwareUnits GetHardWareUnits(HardwareClientChannelIndex rChan)
        {
            IRecord record = _mStorage.StoragetLayer.GetRecord(RecordIndex.DefaultSettingsRecord);
            IDataBlockManager channelData = record.GetHardWareChannelData((rChan), ObjectCreationE.Open_ExistingE);
            if (channelData == null)
            {
                return null;
            }
            return channelData.HardwareUnits;
        }

        /// <summary>
        /// Writes the minimum and maximum onto the units object that GetUnits returns for the
        /// channel. When the record or channel is missing, the debug assertion fires and nothing is
        /// written.
        /// </summary>
        private void ApplyScale(RecordVChannelIndex rChan, ChannelScaleValue scale)
        {
            IVirtualUnits val = GetUnits(rChan);
            if (val == null)
            {
                DebugAssertError.Assert0();
                return;
            }
            val.MinVScale = scale.MinValue;
            val.MaxVScale = scale.MaxValue;
        }
        /// <summary>
        /// Current changes only the given record, while AllAndNew writes the same channel in the
        /// default settings record and then in every record 0..TotalNumberOfRecords-1.
        /// </summary>
        public void SetScaleValue(RecordVChannelIndex rChan, object value)
        {
            // The value arrives as object, so anything that is not a ChannelScaleValue raises the
            // assertion and changes nothing.
            var scale = value as ChannelScaleValue;
            if (scale == null)
            {
                DebugAssertError.Assert0();
                return;
            }
            if (scale.ApplyTo == ChannelScaleValue.ApplyToE.Current)
            {
                ApplyScale(rChan, scale);
                return;
            }
            // A separate index is built for the loop, so ChangeRecordIndex moves recordCode while
            // the caller's rChan keeps its record. It starts at the default settings record with
            // the same channel and Flags set to 0.
            var recordCode = new RecordVChannelIndex(RecordIndex.DefaultSettingsRecord, rChan.Channel)
            {
                Flags = 0
            };
            IRecord defaultRecord = _mStorage.StoragetLayer.GetDefaultSettingsRecord();
            ApplyScale(recordCode, scale);
            // Example: with TotalNumberOfRecords of 3, the scale is applied four times: to the
            // default settings record, then to records 0, 1 and 2. Each record lacking the channel
            // raises the assertion and is skipped.
            int records = _mStorage.StoragetLayer.TotalNumberOfRecords();
            for (int i = 0; i < records; i++)
            {
                recordCode.ChangeRecordIndex(new RecordIndex(i));
                ApplyScale(recordCode, scale);
            }
        }

        /// <summary>
        /// Routes the request through FindParameters in set mode, and the returned code is
        /// discarded.
        /// </summary>
        public void SetParameters(
            QuickSetVirtualChannelCode<QuickSetVirtualChannelKey> qCode)
        {
            FindParameters(qCode, QuickSetModeE.SetE);
        }

        /// <summary>
        /// The code is built with a null value, so the read fills in Value and the same object
        /// comes back.
        /// </summary>
        public QuickSetVirtualChannelCode<QuickSetVirtualChannelKey> GetParameters(
            RecordVChannelIndex rChan, QuickSetVirtualChannelKey qCode)
        {
            var quickSetPar = new QuickSetVirtualChannelCode<QuickSetVirtualChannelKey>(
                rChan, qCode
                , null);
            return FindParameters(quickSetPar, QuickSetModeE.ReadE);
        }
        public QuickSetVirtualChannelCode<QuickSetVirtualChannelKey> GetParameters(QuickSetVirtualChannelCode<QuickSetVirtualChannelKey> qCode)
        {
            return FindParameters(qCode, QuickSetModeE.ReadE);
        }
        /// <summary>
        /// Works in place: in read mode it overwrites quickSetCode.Value, and in set mode it reads
        /// from it. It returns the same object either way. An unknown key is logged as a programmer
        /// error and the code comes back unchanged.
        /// </summary>
        protected virtual QuickSetVirtualChannelCode<QuickSetVirtualChannelKey> FindParameters(
            QuickSetVirtualChannelCode<QuickSetVirtualChannelKey> quickSetCode, QuickSetModeE mode
            , bool ignoringFailure = false)
        {
            RecordVChannelIndex rChan = quickSetCode.RChan;
            QuickSetVirtualChannelKey qCode = quickSetCode.Command;

            switch (qCode)
            {
                case (QuickSetVirtualChannelKey.UnitsConvertionValue):
                    {
                        if (mode == QuickSetModeE.ReadE)
                        {
                            // A null result (missing record or channel) is stored as Value, so
                            // callers see null rather than an error.
                            var val = GetUnits(rChan);
                            quickSetCode.Value = val;
                        }
                        else
                        {
                            // Because of the as cast, a Value that is not an IVirtualUnits reaches
                            // SetUnits as null and is stored as the channel's units.
                            SetUnits(rChan, quickSetCode.Value as IVirtualUnits);
                        }

                        break;
                    }
               
                case (QuickSetVirtualChannelKey.ChannelScaleValues):
                    {
                        if (mode == QuickSetModeE.ReadE)
                        {
                            ChannelScaleValue val = GetScaleValue(rChan);
                            quickSetCode.Value = val;
                        }
                        else
                        {
                            // When TypeCheck fails against a ChannelScaleValue sample, the request
                            // is dropped without writing anything.
                            if (!QuickSetVirtualChannelCode<QuickSetVirtualChannelKey>.TypeCheck(quickSetCode, new ChannelScaleValue()))
                            {
                                break;
                            }
                            SetScaleValue(rChan, quickSetCode.Value);
                        }
                        break;
                    }
                // Reading this key gives the same virtual-channel scale as ChannelScaleValues.
                // Writing checks against a HardChannelScaleValue sample and then still goes
                // through SetScaleValue, which acts only if the value is a ChannelScaleValue.
                case (QuickSetVirtualChannelKey.ChannelHardWareScaleValues):
                    {
                        if (mode == QuickSetModeE.ReadE)
                        {
                            ChannelScaleValue val = GetScaleValue(rChan);
                            quickSetCode.Value = val;
                        }
                        else
                        {
                            if (!QuickSetVirtualChannelCode<QuickSetVirtualChannelKey>.TypeCheck(quickSetCode, new HardChannelScaleValue()))
                            {
                                break;
                            }
                            SetScaleValue(rChan, quickSetCode.Value);
                        }
                        break;
                    }
                default:
                    {
                        // The message includes the command key so the unhandled case can be found
                        // in the log.
                        DebugAssertError.Assert0EventMessage(EventE.ProgrammerError, IssueLevelE.LogIssueAsError, "Document::FindParameters tried to set unknown type: " + quickSetCode.Command);
                        break;
                    }
            }
            return quickSetCode;
        }


        /// <summary>
        /// Custom unit names live in the global channel settings of the master data store, so they
        /// are shared rather than held per record.
        /// </summary>
        public List<string> CustomUnits
        {
            get
            {
                return _mStorage.StoragetLayer.GetMasterDataStore().GlobalSettingForChannels.CustomUnits;
            }
            set
            {
                _mStorage.StoragetLayer.GetMasterDataStore().GlobalSettingForChannels.CustomUnits = value;
            }
        }

        /// <summary>
        /// A null list from the coordinator becomes an empty list. currentGainIndex is whatever the
        /// coordinator set.
        /// </summary>
        public List<string> GetGainsListForHardwareChannel(HardwareClientChannelIndex hChannel,out int currentGainIndex)
        {
            ChannelCoordinatorI chanManagement = new ChannelCoordinator(_mStorage, RecordIndex.DefaultSettingsRecord);
            string[] list = chanManagement.RangeSupportedAsAStringArray(hChannel, out currentGainIndex);
            if (list == null)
            {
                return new List<string>();
            }
            return new List<string>(list);
        }

        /// <summary>
        /// Hands the index to a new coordinator for the default settings record and returns the
        /// gain it reports.
        /// </summary>
        public GainValue SetGainMenuIndexForHardwareChannel(HardwareClientChannelIndex hChannel,int index)
        {
            ChannelCoordinatorI chanManagement = new ChannelCoordinator(_mStorage, RecordIndex.DefaultSettingsRecord);
            return  chanManagement.SetGainMenuIndexForHardwareChannel(hChannel, index);
             
        }
    }
}
