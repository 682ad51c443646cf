/*
 * Layers sample enumerators. IMyEnumerator adds position jumps, decimation and the current
 * position to IEnumerator, and IEnumData gives indexed reads and appends.
 * IDataEnumeratorTemplateV2 joins both and adds read-and-advance and a length setter.
 */
using System.Collections;

namespace InterfaceFactoryNS.Interfaces
{
    public interface IMyEnumerator<T> : IEnumerator
    {
        IDataEnumeratorTemplateV2<T> GetEnumerator();
        bool JumpTo(long pos);
        int Decimation { get; }
        long CurrentPosition { get; }
    }

    public interface IEnumData<T>
    {
        long TotalNumberOfSamples();
        T GetSample(long index);
        T GetSampleV2(long index);
        void AddData(T data);
        bool AddData(INewSamples samples);
    }

    public interface IDataEnumeratorTemplateV2<T> : IMyEnumerator<T>, IEnumerator, IEnumData<T>
    {
        T GetSampleAndMove();
        void SetLength(long len);
    }
}
