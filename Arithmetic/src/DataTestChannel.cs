using DataStore;
using InterfaceFactoryNS.Interfaces;
using InterfaceFactoryNS;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.HardWare;
using InterfaceFactoryNS.Settings;

//------------------------------------------------------------------------
namespace Arithmetic
{
    /// <summary>
    /// Builds a data store with one record whose hardware channel 0 holds generated samples, and
    /// reads them back through a float enumerator.
    /// </summary>
    public class DataTestChannel
    {
        EntryDataStoreI mDataStore;
        double[] testValues;
        IDataEnumeratorTemplateV2<float> mLastEnum;
        long mStartPos;

        const int testNumber = 25;
        const int loop = 4;

        //---------------------------------------------

        public DataTestChannel(string name, int chan)
        {
            testValues = new double[testNumber]; // many tests

            // make some test data
            for (int i = 0; i < testNumber; i++)
            {
                // Values depend on the channel number: chan 0 gives 11.25, 12.25 … 35.25, and chan
                // 2 gives 31.25 … 55.25.
                testValues[i] = 1.25 + i + (((double)(chan + 1)) * 10);
            }

            // create a data store
            mDataStore = new EntryDataStore(null, new RecordingSettings(null));

            RecordIndex recId = new RecordIndex(); // start a record 
            var record1 = mDataStore.CreateNewRecord(out recId, RecordCreateMode.NormalE);

            // The samples go into the record that was just created, which GetEnumerator later
            // finds as the last record.
            AddData(record1);
        }

        //----------------------------------------------------------------------------

        public void Reset()
        {
            if (mLastEnum != null)
                mLastEnum.Reset();
        }

        //----------------------------------------------------------------------------

        public void StartLocation(long pos)
        {
            mStartPos = pos;
        }

        //----------------------------------------------------------------------------

        double AddData(IRecord record)
        {
            HardwareClientChannelIndex hData = new HardwareClientChannelIndex(0); // internal channel the raw data goes to
            VirtualChannelIndex vData = new VirtualChannelIndex(0); // virtual channel (dataChannel) the data goes to

            // A null record returns -1 instead of throwing; 0 means the samples were added.
            if (record == null)
                return -1;

            // Pairs virtual channel 0 with hardware channel 0 in the record before its data
            // manager is fetched.
            record.CreateNewChannel(null, vData, hData);
            var dataManager = record.GetHardWareChannelData(hData, ObjectCreationE.Open_CreateE);

            // for each loop many data points, add the loop to the data store to simulate normal situation
            for (int j=0; j< loop; j++)
            {
                // The same 25 values are added 4 times, 100 samples in all, with the pattern
                // repeating every 25.
                DataStore.DataBlock.NewSamples data = new DataStore.DataBlock.NewSamples(hData, testValues);
                dataManager.AddData(data);
            }
            return 0;
        }

        //----------------------------------------------------------------------------

        public IDataEnumeratorTemplateV2<float> GetEnumerator
        {
            // Each read fetches the last record and asks for an enumerator from the start location again. It
            // returns null when the store has no record.
            get
            {
                HardwareClientChannelIndex hData = new HardwareClientChannelIndex(0);
                VirtualChannelIndex vData = new VirtualChannelIndex(0); // dataChannel the data goes to


                IRecord record = mDataStore.GetLastRecord();
                if (record == null)
                    return null;

                var dataManager = record.GetHardWareChannelData(hData, ObjectCreationE.Open_CreateE);

                var dataEnum = dataManager.GetFloatEnumerator(null, 0, RecordVChannelIndex.Default);
                if (dataEnum != null && mStartPos != 0)
                    dataEnum.JumpTo(mStartPos);
                mLastEnum = dataEnum;
                return dataEnum;
            }
        }

        //-----------------------------------------------------------------

        double ReadData(IRecord record)
        {
            HardwareClientChannelIndex hData = new HardwareClientChannelIndex(0); // internal channel the raw data goes to
            VirtualChannelIndex vData = new VirtualChannelIndex(0); // virtual channel (dataChannel) the data goes to


            // A null record gives -1; otherwise the result is always 0.
            if (record == null)
                return -1;
            IDataBlockManager dataManager = record.GetHardWareChannelData(hData, ObjectCreationE.Open_CreateE);
            var dataEnum = dataManager.GetFloatEnumerator(null, 0, RecordVChannelIndex.Default);

            return 0;
        }
        //--------------------------------------------------------------------
    }
}
