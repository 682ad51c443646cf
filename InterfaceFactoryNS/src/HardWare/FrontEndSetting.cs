/*
 * Declares two device contracts. One runs sampling: preparing takes the recording settings, the
 * callback that receives new data and the channel enable flags, and the start calls return a
 * DeviceSamplingState. The other hands out per-channel settings objects.
 */
using System;
using System.Security.AccessControl;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.Interfaces;
using InterfaceFactoryNS.QuickSetSettings;
using RalvivoCommon;

namespace InterfaceFactoryNS.HardWare
{
    public interface SamplingI
    {
        DeviceSamplingState Sampling_Prepare2Sample(Settings.IRecordingSettings recordingSettings, DataReceived_CallBack delegateForNewData);
        DeviceSamplingState Sampling_StartSampling(Settings.IRecordingSettings recordingSettings);
        DeviceSamplingState Sampling_StartStimulate(Settings.IRecordingSettings recordingSettings);
        bool Sampling_Prepare2Sample_ActivateHardWareChannels(bool[] enableChannels);
        void Sampling_StopSampling();

        void Frontend_Update(HardwareClientChannelIndex mHardwareChan, bool sampling);
        void Frontend_Update_RealTimeSettings(HardwareClientChannelIndex mHardwareChan);

        int MaxSamplePerSecondsIn();
    }

    public interface SettingI
    {
        /// <summary>
        /// Each settings getter returns a plain Object for a hardware channel, so callers cast it
        /// to the concrete settings type.
        /// </summary>
        Object C4D_Settings(HardwareClientChannelIndex Channel);

        Object PotentiostatSetting(HardwareClientChannelIndex Channel);

        Object GetEcorderSettings(HardwareClientChannelIndex hChan);
    }
}
