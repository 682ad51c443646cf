/*
 * Defines a settings contract, built on IFileManagementBase, that joins hardware status, record
 * selection, sample counts and sampling mode with file naming; implementers supply every value and
 * the quick-set document.
 */
using System;
using InterfaceFactoryNS.HardWare;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.QuickSetSettings;

namespace InterfaceFactoryNS.Settings
{
    public interface IRecordingSettings : IFileManagementBase
    {
        DocumentQuickSetI DocumentQuickSet { get;}
        /// <summary>
        /// Read-only here, unlike HardwareStateE, so callers can read readiness but not set it
        /// through this interface.
        /// </summary>
        bool IsHardWareReadyToSample { get;}

        bool AreWeSampling { get;}

        RecordIndex CurrentViewingRecordIndex { get; set; }

        RecordIndex RecordingRecord { get; set; }

        HardwareStateE HardwareStateE { get; set; }

        HardwareClientChannelIndex InputAmplifierChannelSelection { get; set; }

        int Recording4HowManySamples { get; set; }

        int Stimulator_Recording4HowManySamples { get; set; }


        CloverSamplingMode SamplingMode { get; set; }


        /// <summary>
        /// Has no setter, so the startup search choice cannot be changed through this interface.
        /// </summary>
        DeviceDetectionE FindWhichHardWareAtStartUp { get; }

        String CurrentFileName { get; set; }

        String SamplingSettingString();

        bool TimeMode_FromStartOfBlock();

        void NewFile();
    }
}
