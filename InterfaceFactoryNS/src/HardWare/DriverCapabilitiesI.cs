/*
 * Describes what a channel's driver offers, so that callers can fill selection lists. It reports
 * the front-end type, the gain range and available gains, filter values, a version byte, and the
 * amplitude-percentage and frequency lists.
 */
using System;
using System.Collections.Generic;
using RalvivoCommon;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.QuickSetSettings;

namespace InterfaceFactoryNS.HardWare
{
    public interface DriverCapabilitiesI
    {
        QuickSetSettings.GUID_ID.MyGuid GUIDForClass();
        FrontEndType FrontEndType { get; }
        GainValue MinGain { get; }
        GainValue MaxGain { get; }
        string GetInputName();

        GainValue[] AvailableGains { get; }
        List<string> GetAvailableGainsNames(out int index);
        /// <summary>
        /// Besides the names, this overload takes the current gain selection and reports an index
        /// and a units string through out parameters.
        /// </summary>
        List<string> GetAvailableGainsNames(GainValue currentSelection, out int index, out string units);
        List<string> GetAvailableGainsNames();

        uint[] AvailableFilterValues { get; }
        List<string> AvailableFilterStrings(uint freqPick, out int indexer);
        Byte Version { get; }
        uint[] AmplitudePercentagesList { get; }
        uint[] FrequencySelectionsList { get; }
    }
}
