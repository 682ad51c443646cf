/*
 * Declares the sampling side of the management layer. It covers starting the engine, optionally
 * waiting for a clock and a start time, feeding received data into records, stopping, and moving
 * to the next run.
 */
using System;
using System.Windows.Forms;
using HardWareInterface;
using InterfaceFactoryNS.Settings;
using InterfaceFactoryNS.HardWare;

namespace ManagementLayerNS
{
    public interface IManagementLayerSampling
    {
        void AddNewData2Record(InterfaceFactoryNS.DataReceivedEventArgs data);
        void StartSamplingEngineAction();
        void StartSamplingEngineAction(bool wait4Clock, DateTime startTime);
        void StopSampling(bool userCalled);
        void StartSamplingNext();
        void RemoveLastRunIfEmpty();
        IRecordingSettings RunningSettings { get; }
        IManagementObjectCollection GetManagementObjectCollection();
    }
}
