/*
 * Declares the document model for recordings. A store holds numbered records, and each record
 * holds virtual channels tied to hardware channels, with per-hardware-channel sample data and scan
 * settings. The store also exposes default settings, global and display settings, and binary save,
 * text save, load and new-file operations. ObjectCreationE tells the record's channel getters
 * whether to open an existing entry or create one.
 */
using System;
using System.Windows.Forms;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.HardWare;
using InterfaceFactoryNS.QuickSetSettings;
using InterfaceFactoryNS.Settings;

namespace InterfaceFactoryNS.Interfaces
{
    public enum ObjectCreationE
    {
        /// <summary>
        /// Open_ExistingE is zero and so is the default value of this enum.
        /// </summary>
        Open_ExistingE,
        Open_CreateE
    }

    public interface IEntryDataStoreLite
    {
        IRecord GetRecord(RecordIndex index);
        IRecord GetLastRecord();
        IVirtualChannelData CreateChannel(VirtualChannelIndex chan, HardwareClientChannelIndex HwChan);
        IVirtualChannelData GetDefaultSettingsChannel(VirtualChannelIndex chan);
        IRecord GetDefaultSettingsRecord();
        IRecord CloneDefaultRecord(int recordNumber);
        int TotalNumberOfRecords();
        IGlobalSettings GlobalSettingForChannels { get; }
        IDisplaySettings DisplaySettings { get; }
        CloverSamplingMode SamplingMode { get; set; }
        /// <summary>
        /// Binary save, text save and load each take the version, GUID and header info, and give
        /// failure text through errorMessage alongside the bool result. settingsOnly and autosave
        /// apply to the binary save alone.
        /// </summary>
        bool SaveFile(long version, Guid guid, string headerInfo, string fileName, bool settingsOnly, out string errorMessage, bool autosave);
        bool SaveTextFile(long version, Guid guid, string headerInfo, string fileName, out string errorMessage);
        bool LoadFile(long version, Guid guid, string headerInfo, string fileName, out string errorMessage);
        /// <summary>
        /// Takes the hardware channel count for the new file and whether the current settings carry
        /// over.
        /// </summary>
        bool NewFile(int totalHardWareChannels, bool keepCurrentSettings);
        void Debug_DeviceDialog(Form mainForm);
        void UpdateDevice(DeviceInterfaceV2I eDAQDevice, IRecordingSettings settings);
    }

    public interface IRecord : IFileManagementBase
    {
        IVirtualChannelData CreateNewChannel(DeviceInterfaceV2I eDAQDevice, VirtualChannelIndex index, HardwareClientChannelIndex hwIndex);
        /// <summary>
        /// The same ObjectCreationE choice is used for hardware channel data in
        /// GetHardWareChannelData.
        /// </summary>
        IVirtualChannelData GetChannelInfo(VirtualChannelIndex index, ObjectCreationE openCreate);
        int SetChannelCount(DeviceInterfaceV2I eDAQDevice, int channelCount);
        int GetTotalNumberOfVirtualChannels();
        IVirtualChannelArray GetArrayOfVirtualChannels();
        /// <summary>
        /// Both calls return the same IVirtualChannelArray type, one for virtual channels and one
        /// for hardware channels.
        /// </summary>
        IVirtualChannelArray GetArrayOfHardWareChannels();
        IDataBlockManager GetHardWareChannelData(HardwareClientChannelIndex chanIndex, ObjectCreationE openCreate);
        IScanSettings ScanSettings { get; set; }
        bool IsThisAnEmptyRecorded();
        /// <summary>
        /// Takes the new record number, as CloneDefaultRecord on the store does.
        /// </summary>
        IRecord CloneRecord_NoData(int recordNumber);
        /// <summary>
        /// PrepareToSample, ReSetForNewRun and ReSetForAverageRun have the same names as calls on
        /// IDataBlockManager, and this one also takes the hardware channel to prepare.
        /// </summary>
        bool PrepareToSample(HardwareClientChannelIndex chanIndex, RecordedInformation units);
        void SamplingEnded();
        void ReSetForNewRun();
        void ReSetForAverageRun();
    }

    public interface IScanSettings
    {
        bool IncludeInOverlay { get; set; }
        bool IncludeInAverage { get; set; }
        string PageName { get; set; }
        bool ScanVisable { get; set; }
        bool ImportOrExportDataWithVersion(IFileAccessEQ file);
        /// <summary>
        /// Takes a planned sample total, and TotalSamplesPlaned2Sample exposes a total of the same
        /// name.
        /// </summary>
        void SetRecordingState(int totalSamplesPlaned2Sample);
        int TotalSamplesPlaned2Sample { get; }
    }

    public interface IVirtualChannelArray
    {
        /// <summary>
        /// Channels can be added as a raw short or as a VirtualChannelIndex.
        /// </summary>
        void AddChannel(short chan);
        void AddChannel(VirtualChannelIndex chan);
        int VirtualChannelCount();
        bool VirtualChannelExists(VirtualChannelIndex chan);
        /// <summary>
        /// Takes an int position in the array and returns the VirtualChannelIndex stored there.
        /// </summary>
        VirtualChannelIndex GetChanAtIndex(int index);
        VirtualChannelIndex LastVirtualChannel();
    }

    public interface IVirtualChannelData
    {
        VirtualChannelIndex VirtualChannelNumber { get; }
        HardwareClientChannelIndex HardWareChannelNumber { get; set; }
        bool ChannelActive { get; set; }
        float ScreenHeight { get; set; }
        IVirtualUnits ChannelUnits { get; set; }
        bool ImportOrExportDataWithVersion(IFileAccessEQ file);
        bool ImportOrExportTextWithVersion(ITxtAccessEQ file);
        IVirtualChannelData CloneChannel();
    }
}
