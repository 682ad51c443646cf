/*
 * Declares an event store that reports its count and saves or loads through IFileAccessEQ, plus a
 * front-end settings import and export call.
 */
using InterfaceFactoryNS.HardWare;

namespace InterfaceFactoryNS.Interfaces
{
    public enum EventType
    {
        CommentE
    }

    public interface EventsI
    {
        long Count();
        bool SaveData(IFileAccessEQ file);
        bool LoadData(IFileAccessEQ file);
    }

    public interface FrontEndSettingsI
    {
        bool ImportOrExportDataWithVersion(IFileAccessEQ file);
    }
}
