/*
 * Describes the settings a C4D front end accepts: gain limits, filter values, excitation amplitude
 * percentages and excitation frequencies. The constructor passes the minimum and maximum gain to
 * the DriverCapabilities base and then fills the selection lists. C4DSerialEngineDevice hands
 * those lists out for its amplitude and frequency range queries. The class GUID is looked up from
 * HardwareChannelManager, keyed on the C4D front-end type.
 */
using System;
using HardWareSettings;
using InterfaceFactoryNS;
using InterfaceFactoryNS.HardWare;
using InterfaceFactoryNS.Settings;
using static InterfaceFactoryNS.QuickSetSettings.GUID_ID;
using InterfaceFactoryNS.CommonTypes;

namespace HardWareInterface
{
    public sealed class C4DFrontEndCapabilities : DriverCapabilities, DriverCapabilitiesI
    {
        /// <summary>
        /// Upper gain bound passed to the base constructor; the same value is also the first entry
        /// of AvailableGains.
        /// </summary>
        public static readonly RalvivoCommon.GainValue KC4DMaxGain =
            (RalvivoCommon.GainValue)RalvivoCommon.GainValueE.f6;

        public static readonly RalvivoCommon.GainValue KC4DMinGain =
            (RalvivoCommon.GainValue)RalvivoCommon.GainValueE.f9;

        /// <summary>
        /// Excitation frequencies in hertz, rising from 3 kHz to 2 MHz.
        /// C4D_ExcitationFrequencyRanges returns this list for every channel.
        /// </summary>
        private static readonly uint[] KFrequencySelectionsHz =
            new uint[] {
                       3000, 4000, 5000, 6000, 8000, 10000, 12500, 16000, 20000, 25000,
                       30000, 40000, 50000, 60000, 80000, 100000, 125000, 160000,
                       200000, 250000, 300000, 400000, 500000, 600000, 800000, 1000000,
                       1250000, 1600000, 2000000
                   };

        /// <summary>
        /// Excitation amplitude percentages from 1 to 100, returned by
        /// C4D_ExcitationAmplitudeRangeList for every channel.
        /// </summary>
        private static readonly uint[] KLevelSelections =
            new uint[] {1, 2, 5, 10, 15, 20, 30, 40, 50, 60, 70, 80, 90, 100};

        public override string GetInputName() => @"C4D";

        #region Properties

        private static FrontEndType DeviceType => FrontEndType.C4DDevice;

        public override FrontEndType FrontEndType => DeviceType;

        #endregion

        public C4DFrontEndCapabilities()
            : base(KC4DMinGain, KC4DMaxGain)
        {
            Version = 7;
            AvailableFilterValues = new uint[] {1, 10, 10000};
            AmplitudePercentagesList = KLevelSelections;
            FrequencySelectionsList = KFrequencySelectionsHz;
            AvailableGains = new RalvivoCommon
                .GainValue[] {(RalvivoCommon.GainValue)RalvivoCommon.GainValueE.f6, (RalvivoCommon.GainValue)RalvivoCommon.GainValueE.f9, (RalvivoCommon.GainValue)RalvivoCommon.GainValueE.f12};
        }

        /// <summary>
        ///     Guid for the C4D front end type
        /// </summary>
        /// <returns> GUID_ID </returns>
        public sealed override MyGuid GUIDForClass()
        {
            // The GUID depends only on the front-end type, so every instance reports the same one.
            return HardwareChannelManager.GuidForType(DeviceType);
        }

        public override void UpdateOutPutFrontEnd()
        {
        }
    }
}
