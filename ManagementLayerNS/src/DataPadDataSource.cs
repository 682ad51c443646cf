/*
 * Implements IDataSource by passing each query on to the storage layer or the management layer
 * reached through the IManagementObjectCollection. GridValues is a lazy iterator. It asks the
 * management layer for an enumerator over the selection together with a total point count. It then
 * yields values until that count or the end of the data is reached, and it disposes the enumerator
 * in a finally block.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.Interfaces;
using InterfaceFactoryNS.QuickSetSettings;
using InterfaceFactoryNS.Settings;

namespace ManagementLayerNS
{
    public class DataPadDataSource : IDataSource
    {

        private readonly IManagementObjectCollection _mManagement;

        public DataPadDataSource(IManagementObjectCollection managementLayer)
        {
            _mManagement = managementLayer;
        }

        // Interface IDataSource
        public bool GetMarkerValue(RecordVChannelIndex rChan, out float yValue, out double time)
        {
            return _mManagement.StoragetLayer.GetMarkerValue(rChan, out yValue, out time);
        }
        public IVirtualUnits VChan_UNits(RecordVChannelIndex rChan)
        {
            return _mManagement.StoragetLayer.GetUnits(rChan);
        }
        public IEnumerable<float> GridValues(SelectionV2C selection)
        {
            long counter = 0;
            long totalPoints;
            ECorderSpeed speed;
            // Nothing runs until the caller starts iterating. totalPoints caps how many values are
            // yielded, and a null enumerator yields an empty sequence.
            IDataEnumeratorTemplateV2<float> enume = _mManagement.ManagementLayer.GetDataForChannelFromTime(selection,out totalPoints, out speed);

            if (enume == null)
                yield break;
            IDataEnumeratorTemplateV2<float> data = enume.GetEnumerator();
            try
            {
                while (data.MoveNext())
                {
                    float val = (float)data.Current;
                    // The count is checked after MoveNext, so with totalPoints 3 the first three
                    // values are yielded. The fourth value is read and dropped, and with
                    // totalPoints 0 nothing is yielded.
                    if (counter == totalPoints)
                        yield break;
                    yield return val;
                    counter++;
                }
            }
            finally
            {
                // This runs when the data ends, at the count limit, or when the consumer stops
                // early and disposes the iterator. In each case the enumerator is released if it
                // is disposable.
                var disposable = data as IDisposable;
                if (disposable != null)
                    disposable.Dispose();
            }
        }

        public void FindRecordSpeedAndStartTime(RecordVChannelIndex rChannelSelection, out ECorderSpeed speed, out System.DateTime dateTime, out IVirtualUnits units)
        {

            _mManagement.ManagementLayer.FindRecordSpeedAndStartTime(rChannelSelection,out speed, out dateTime,out units);
        }
        public bool GetStartStopPointsFromSelection(SelectionV2C selection, out long totalNumber2Return, out long startIndex, out long endIndex, long maxSamples)
        {


            return _mManagement.ManagementLayer.GetStartStopPointsFromSelection(selection, out  totalNumber2Return , out startIndex, out endIndex, maxSamples);
        }
        
    }

}
