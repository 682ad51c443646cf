using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.Interfaces;

namespace DataStore;

/// <summary>
/// Record-level entry point to the store. Records are created, fetched by index and removed only
/// from the end.
/// </summary>
public interface EntryDataStoreI : IEntryDataStoreLite
{
    /// <summary>
    /// Recorded information of null is passed on to the channel preparation, which then reports
    /// false.
    /// </summary>
    bool PrepareToSample(RecordIndex index, HardwareClientChannelIndex chanIndex, RecordedInformation info);
    bool HasAllDataBeenSaved();
    void SamplingEnded(RecordIndex index, HardwareClientChannelIndex chanIndex);

    Utilitys.VirtualChannelArray WhatisConectedToHardWareChannel(HardwareClientChannelIndex HwChan);
    CommentsSettingsListI CommentsSettingsList { get; }

    IRecord GetRecord(int index);

    int NumberOfRecords { get; }

    IRecord CreateNewRecord(out RecordIndex index, RecordCreateMode mode);

    bool RemoveLast(RecordIndex index);

    /// <summary>
    /// Gets the Exported list layout, this had all the channels that are to be exported
    /// </summary>
    RecordSLayoutI GetExportList();

    void SetExportList(RecordSLayoutI rec);

}

/// <summary>
/// Describes which records and channels are exported, plus the format choices for the text output.
/// </summary>
public interface RecordSLayoutI
{
    int GetRecordCount { get; }

    int GetChanneCountForRecord(RecordIndex record);

    RecordVChannelIndex GetRecordChannelIndexFor(RecordIndex record, int index);

    IDataEnumeratorTemplateV2<float> GetDataEnumerator(
        RecordIndex record,
        VirtualChannelIndex channel,
        out ECorderSpeed speed);

    bool CommentsChecked { get; set; }

    bool TimeColumn { get; set; }

    /// <summary>
    /// A sample reduction factor for export.
    /// </summary>
    short Reduction { get; set; }

    bool HeaderColumn { get; set; }

    bool AllRecords { get; set; }

    RecordIndex RecordIndexSelected { get; set; }

    bool[] ChannelArrary { get; set; }

    string Delimiters { get; set; }

    int TotalRecords { get; set; }
}


/// <summary>
/// The numeric values may be stored, so they should not be renumbered.
/// </summary>
public enum RecordCreateMode
{
    /// <summary>
    /// Creates default record with settings only
    /// </summary>
    DefaultRecordE = 0,
    
    /// <summary>
    /// Creates a record with settings and creates the data containers. Used on loading
    /// </summary>
    LoadingE= 1,

    NormalE = 2
}
public enum GlobalChannelQuickFlagsKey
{
    ChannelNames,
    ColorIndex,
    StyleIndex,
    CalculationEnabled,
    CalculationString,
}
