/*
 * Lets callers read and change the graph's current record, optionally sending a notification.
 */
using InterfaceFactoryNS.CommonTypes;

namespace ManagementLayerNS
{
    public interface IGraph
    {
        RecordIndex CurrentRecordIndex();
        int TotalNumberOfRecords();

        bool SetCurrentRecord(RecordIndex record);
        bool SetCurrentRecord(RecordIndex record, bool sendNotification);
    }
}
