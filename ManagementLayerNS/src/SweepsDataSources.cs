/*
 * Serves raw sample data for one record. The record and a channel index are captured from the
 * construction argument, and a start position is kept that callers can move or reset.
 * GetEnumerator builds a fresh record/channel index from the stored record and the channel number
 * it is given. It then asks storage for raw data beginning at the current start position.
 */
using Arithmetic;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.Interfaces;

namespace ManagementLayerNS
{
    public class SweepsDataSources : DataSourcesI
    {
        private readonly IStorage _myStorage;
        private readonly RecordIndex _mRecord;
        private readonly VirtualChannelIndex _mVChannel;
        private long _startPos;

        public SweepsDataSources(IStorage storage, RecordVChannelIndex recordV)
        {
            _myStorage = storage;
            _mRecord = recordV.Record;
            _mVChannel = recordV.Channel;
            _startPos = 0;
        }
    
        public VirtualChannelIndex VChannel
        {
            get { return _mVChannel; }
        }

        public void ResetDataSource()
        {
            _startPos = 0;
        }

        public void StartPostion(long pos)
        {
            _startPos = pos;
        }
        public IDataEnumeratorTemplateV2<float> GetEnumerator(int channel)
        {
            ECorderSpeed speed;
            // The channel argument, not _mVChannel, selects the channel here, and the third index
            // argument is fixed at 0. The long start position is narrowed to int for the storage
            // call.
            return _myStorage.GetRawDataForChannelFromPoint(new RecordVChannelIndex(_mRecord,new VirtualChannelIndex(channel),0), out speed, (int)_startPos);
        }
       
    }



}
