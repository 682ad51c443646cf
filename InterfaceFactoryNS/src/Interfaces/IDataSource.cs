/*
 * Declares queries over recorded data: grid values for a selection, a channel's speed, start time
 * and units, the start and end indexes a selection spans given maxSamples, and a marker's value
 * and time.
 */
using System;
using System.Collections.Generic;
using InterfaceFactoryNS.CommonTypes;

namespace InterfaceFactoryNS.Interfaces
{
    public interface IDataSource
    {
        IEnumerable<float> GridValues(SelectionV2C selection);
        void FindRecordSpeedAndStartTime(RecordVChannelIndex rChannelSelection, out ECorderSpeed speed, out DateTime dateTime, out IVirtualUnits units);
        bool GetStartStopPointsFromSelection(SelectionV2C selection, out long totalNumber2return, out long startIndex, out long endIndex, long maxSamples);
        bool GetMarkerValue(RecordVChannelIndex rChan, out float y_value, out double time);
        IVirtualUnits VChan_UNits(RecordVChannelIndex rChan);
    }
}
