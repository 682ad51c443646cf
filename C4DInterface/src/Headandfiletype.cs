/*
 * Defines the contract a device source implements. It covers error state, connecting and
 * disconnecting, per-channel front-end settings with matching getters, sampling with a completion
 * callback, sample readout, device listing and selection, and per-channel state save and restore.
 * IDevInterfaceUsb adds two further calls on top of it. CallBackWhenDone is the parameterless
 * delegate that the sampling calls take. Source lists four kinds of source, matching the
 * AnalysisMode and TestingMode classes alongside serial and USB.
 */
using System.Collections.Generic;
using RalvivoCommon;
using InterfaceFactoryNS;
using InterfaceFactoryNS.HardWare;

namespace C4DInterface
{
    public interface IDevInterface
    {
        /// <summary>
        /// In both implementations here this reads a protected field that DeviceSelected does not
        /// write.
        /// </summary>
        C4DSharedStruct GetDevice { get; }

        bool NoErrorsDetected();
        void ResetErrors();
        bool IsUsbSource();
        bool IsSerialSource();
        void TraceString(string debug);

        bool IsThereAc4D(int channel);

        double Zero(int chan, string debugString);
        void StopSampling();
        void DisConnectUsb();
        double GetAvgSampleValue(out bool okResult);

        /// <summary>
        /// Returns a long while handing back a value and an RMS through out parameters; both
        /// implementations here set okResult to false.
        /// </summary>
        long GetAvgSampleValueAndRms(out bool okResult, out double v,
                                          out double rms);

        double GetSingleValue(int channel, string debugString);

        void SetGain(int channel, GainValueE gain, string debugString);
        void SetOptionFilter(int channel, int filterNum, string debugString);
        void SetAmplitude(int channel, int amp, string debugString);
        void SetOffset(int channel, float offset, string debugString);
        void SetFrequency(int channel, double frequency, string debugString);
        void SetHeadgain(int channel, bool gain, string debugString);

        GainValueE GetGain(int channel);
        int GetOptionFilter(int channel);
        double GetAmplitude(int channel, string debugString);
        float GetOffset(int channel, string debugString);
        double GetFrequency(int channel, string debugString);
        double GetScaleOutput(int channel, string debugString);
        void SetScaleOutput(int channel, double volatage, string debugString);
        bool GetHeadgain(int channel, string debugString);

        void ConnectUsb();

        /// <summary>
        /// StartSampling takes speedIndex as int while CollectSamples takes it as short, so a
        /// caller passing the same variable to both must convert.
        /// </summary>
        void StartSampling(int c4DChan, int speedIndex, int numSam,
                                  CallBackWhenDone callBack);

        void CollectSamples(int c4DChan, short speedIndex,
                                    int numSam, CallBackWhenDone callBack);

        long GetCountSamples();
        int Samples2Drop();

        List<C4DSharedStruct> GetListOfDevices();

        /// <summary>
        /// Both implementations here store the argument without checking it, and both return null
        /// from GetListOfDevices.
        /// </summary>
        void DeviceSelected(C4DSharedStruct dev);
        string GetHeadInfo(int channel, string debugString);
        int MaxSamplePerSecondsIn();
        void SetMonitorMode(bool modeMode);

        ulong NumberOfOffsetSteps(int channel);
        void UpdateFE(int channel, bool onlyIfSampling);
        void SaveDeviceState(int channel);
        void RestoreState(int channel);

        HardWareDetailsI GetHardWareDetails();

        void SetET128Reference(int channel,string debugString);
        int GetET128Reference(string debugString);
    }


    public interface IDevInterfaceUsb:IDevInterface
    {
        void SetDeviceToCurrentSettingState(int channel, bool sampling);
        List<KeyValuePair<int, int>> SetUpC4DDevices();

        
    }
   

    /// <summary>
    /// Parameterless completion callback handed to StartSampling and CollectSamples; neither
    /// implementation here invokes it.
    /// </summary>
    public delegate void CallBackWhenDone();

    public enum Source { Usb, Serial, AnalysisMode, Testing };


}
