/*
 * Declares the per-channel sample store. It takes samples from an INewSamples source, either added
 * or added and averaged, and serves them by index or through a float enumerator. It also keeps the
 * channel's speed, units and start time. INewSamples lets a reader pull a batch of doubles and
 * then report how many it read.
 */
using System;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.HardWare;

namespace InterfaceFactoryNS.Interfaces
{
    public enum DataStoreTypeE
    {
        /// <summary>
        /// InvalidDataTypeE is zero, so a default DataStoreTypeE is InvalidDataTypeE.
        /// </summary>
        InvalidDataTypeE,
        FloatDataTypeE
    }

    public interface IDataBlockManager : IFileManagementBase
    {
        IDataBlockManager CloneChannel();
        IDataEnumeratorTemplateV2<float> GetFloatEnumerator(IVirtualUnits units, long startPoint, RecordVChannelIndex rvchan);
        bool AddData(INewSamples samples);
        bool AddAndAverageData(INewSamples samples);
        long AvgSampleCounter { get; }
        long TotalNumberOfSamples();
        float GetSample(long index);
        DataStoreTypeE DataType { get; }
        ECorderSpeed SamplingSpeed { get; set; }
        HardwareClientChannelIndex HardWareChannelNumber { get; set; }
        IHardwareUnits HardwareUnits { get; set; }
        DateTime RecordStartTime { get; set; }
        bool RecordTimeSet();
        bool PrepareToSample(RecordedInformation units);
        RecordedInformationFull GetRecordedInformation();
        void ReSetForNewRun();
        void ReSetForAverageRun();
    }

    public interface INewSamples
    {
        HardwareClientChannelIndex GetHardwareChannel { get; }
        /// <summary>
        /// Returns at most maxNumber samples and their range in start and end. SamplesRead then
        /// takes the count read.
        /// </summary>
        double[] GetFloatSamples(long maxNumber, out long start, out long end);
        void SamplesRead(long read);
        long UnReadCount { get; }
        bool HasUnreadSamples { get; }
    }
}
