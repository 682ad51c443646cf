/*
 * Declares the storage layer that owns records and their virtual channels. Channel data is
 * addressed by a RecordVChannelIndex and returned as a float enumerator together with the speed it
 * was sampled at. That data can be converted or raw, start at the beginning or at a given point,
 * or use units the caller supplies. File methods report failure by returning false with a message
 * in the error out parameter. The layer also exposes default settings, per-channel units and the
 * hardware recorded information behind a channel.
 */
using System;
using DataStore;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.Interfaces;
using InterfaceFactoryNS.QuickSetSettings;

namespace ManagementLayerNS
{
    public interface IStorage
    {
        int TotalNumberOfRecords();

        RecordIndex CurrentRecordIndex();
        InterfaceFactoryNS.Interfaces.IRecord GetRecord(RecordIndex index);
        int TotalNumberOfChannelForRecord(RecordIndex record);
        InterfaceFactoryNS.Interfaces.IVirtualChannelData VirtualChannelData(RecordVChannelIndex rChan);
        DateTime GetStartTime(RecordVChannelIndex rChan);
        IDataEnumeratorTemplateV2<float> GetDataForChannel(RecordVChannelIndex rChan, out ECorderSpeed speed);

        IDataEnumeratorTemplateV2<float> GetRawDataForChannel(RecordVChannelIndex rChan, out ECorderSpeed speed);

        IDataEnumeratorTemplateV2<float> GetDataForChannelFromPoint(RecordVChannelIndex rChan, out ECorderSpeed speed,int startPoint);

        IDataEnumeratorTemplateV2<float> GetRawDataForChannelFromPoint(RecordVChannelIndex rChan, out ECorderSpeed speed,int startPoint);
        IDataEnumeratorTemplateV2<float> GetDataForChannelWithCustomUnits(RecordVChannelIndex rChan, out ECorderSpeed speed, IVirtualUnits customUnits, long startPoint);

        string CurrentFileName();
        bool LoadFile(string fileName,out string error);
        bool SaveFile(string fileName,out string error);

        // Save the workspace settings for the file
        bool SaveSettings(string fileName,out string error); 

        // Autosave
        bool AutoSaveFile(String fileName, out string error);
        bool SaveTxTFile(String fileName, out string error);
        void NewFile(bool keepSettings);

        EntryDataStoreI GetMasterDataStore();
        IVirtualChannelData GetDefaultSettingsChannel(VirtualChannelIndex chan);
        IRecord GetDefaultSettingsRecord();

        IVirtualUnits GetUnits(RecordVChannelIndex rChan);

        /// <summary>
        /// The bool result says whether a marker value came back; the value and its time arrive
        /// through the out parameters.
        /// </summary>
        bool GetMarkerValue(RecordVChannelIndex rChan, out float yValue, out double time);

        IVirtualUnits VChan_UNits(RecordVChannelIndex rChan);
        void SetUnits(RecordVChannelIndex rChan, IVirtualUnits setUnits);
        /// <summary>
        /// Keyed by VirtualChannelIndex rather than RecordVChannelIndex, so unlike SetUnits it
        /// names no record.
        /// </summary>
        void SetAllUnits(VirtualChannelIndex channelIndex, IVirtualUnits setUnits);
        DocumentQuickSetI GetDocumentQuickSet();
        InterfaceFactoryNS.CommonTypes.RecordedInformationFull GetHardwareRecordedInfo(
            InterfaceFactoryNS.CommonTypes.RecordVChannelIndex rChannel);

        // get recorded information and the record and hardware channels
        RecordedInformationFull GetHardwareRecordedInfo(RecordVChannelIndex rChannel,
            out IRecord record, out IDataBlockManager hChannel, out IVirtualChannelData channelData);
    }


}
