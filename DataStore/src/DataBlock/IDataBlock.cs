/*
 * Contract for one block of float samples: indexed read and overwrite, appending from a sample
 * source, fill state, and file import or export.
 */
using InterfaceFactoryNS.HardWare;
using InterfaceFactoryNS.Interfaces;

namespace DataStore.DataBlock;

public interface IDataBlock
{

    void UpdateSample(long index, float value);

    bool ImportOrExportDataWithVersion(IFileAccessEQ file);

    float GetSample(long index);

    long SampleCount { get; }

    bool AddNewData(INewSamples samples);

    bool DataStoreFull { get; }

    long FreeSpaceInBlock { get; }
}
