using System;
using System.Collections.Generic;
using Stopwatch = System.Diagnostics.Stopwatch;
using System.Linq;
using System.Threading;
using C4DInterface;
using C4DSerialLib;
using HardWareSettings;
using InterfaceFactoryNS;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.HardWare;
using InterfaceFactoryNS.Settings;
using RalvivoCommon;
using ralviVoUsbEngine.Device.FrontEnds.C4D;

namespace HardWareInterface
{
    /// <summary>
    /// The C4D detector on a serial port: lists the ports, connects to the chosen one, pushes the channel
    /// settings to it and samples it.
    /// </summary>
    public class SerialInterface : DeviceBaseClass, SamplingI
    {
        private class Run { public volatile bool Stop; }

        private readonly SerialInterfaceC4D mSerialC4DInterface = new SerialInterfaceC4D();
        private readonly SerialInterface_Controler mControler;
        private bool mConnected;
        private bool[] mEnabled = new bool[0];
        private DataReceived_CallBack mCallBack;
        private Run mRun;
        private Thread mThread;

        public SerialInterface()
        {
            mControler = new SerialInterface_Controler(mSerialC4DInterface, this);
            C4DSerialEngineDevice = new C4DSerialEngineDevice(mSerialC4DInterface);
        }

        public C4DSerialEngineDevice C4DSerialEngineDevice { get; }

        public override DeviceInitiationTearDownI DeviceInitiationTearDown => mControler;

        public override AnalogInputI HardwareCapabilitiesInterface => mControler;

        public override SamplingI SamplingInterface => this;

        /// <summary>
        /// C4D ports that are present and free.
        /// </summary>
        public override List<HardWareDevicePortInfo> GetListOfAttachedDevices(bool ralviVoDevicesOnly)
        {
            return (mSerialC4DInterface.GetListOfDevices() ?? new List<C4DSharedStruct>())
                .Where(dev => dev.MAvailable)
                .Select(dev => new HardWareDevicePortInfo(dev.MComPort, dev.MFriendlyName, dev.MFriendlyName, dev.MId,
                                                          HardWareDevicePortInfo.HardWareE.Serial))
                .ToList();
        }

        /// <summary>
        /// Connects and reads the channels; each channel gets the C4D settings. If the detector does not answer,
        /// no device counts as connected.
        /// </summary>
        public override void SelectDevice(HardWareDevicePortInfo device)
        {
            mSerialC4DInterface.DeviceSelected(new C4DSharedStruct(device.mPortName, device.mDeviceName, false, device.mUsbAddress));
            mConnected = mSerialC4DInterface.SetUpComPort();
            if (!mConnected)
            {
                DebugAssertError.LogEvent(EventE.DeviceInit, IssueLevelE.Error, "No C4D answered on " + device.mPortName);
                base.SelectDevice(null);
                return;
            }
            mSerialC4DInterface.RemoveUnsupportedDevices();
            ushort version = (ushort)mSerialC4DInterface.Version();
            for (int i = 0; i < mSerialC4DInterface.GetChanList().SerialChannelCount; i++)
                HardwareChannelManager.SetTypeForChan(new HardwareClientChannelIndex(i), FrontEndType.C4DDevice, version);
            base.SelectDevice(device);
        }

        public void Close()
        {
            Sampling_StopSampling();
            if (mConnected)
                mSerialC4DInterface.DisConnectUsb();
            mConnected = false;
        }

        #region SamplingI

        /// <summary>
        /// Each reading is one serial exchange, which limits the speed.
        /// </summary>
        public int MaxSamplePerSecondsIn() => 100;

        public DeviceSamplingState Sampling_Prepare2Sample(IRecordingSettings recordingSettings, DataReceived_CallBack delegateForNewData)
        {
            mCallBack = delegateForNewData;
            return mConnected ? new DeviceSamplingState() : new DeviceSamplingState("The C4D is not connected");
        }

        public bool Sampling_Prepare2Sample_ActivateHardWareChannels(bool[] enableChannels)
        {
            mEnabled = (bool[])enableChannels.Clone();
            return mConnected;
        }

        /// <summary>
        /// The input amplifier samples only its own channel; otherwise the activated channels run, all at the
        /// speed of the first of them.
        /// </summary>
        public DeviceSamplingState Sampling_StartSampling(IRecordingSettings recordingSettings)
        {
            Sampling_StopSampling();
            if (mThread != null && mThread != Thread.CurrentThread)
                mThread.Join(3000);
            bool[] on = mEnabled;
            if (recordingSettings.SamplingMode == CloverSamplingMode.InputAmplifierE)
            {
                on = new bool[recordingSettings.InputAmplifierChannelSelection.Value + 1];
                on[on.Length - 1] = true;
            }
            int first = Array.IndexOf(on, true);
            if (first < 0)
                return new DeviceSamplingState("No C4D channel is enabled");
            double sps = Math.Min(ChannelSettings.GetC4DSettings().GetSpeed(new HardwareClientChannelIndex(first)).SamplesPerSecond,
                                  MaxSamplePerSecondsIn());
            var run = mRun = new Run();
            var callBack = mCallBack;
            mThread = new Thread(() => Work(run, callBack, on, sps)) { IsBackground = true, Name = "C4D sampling" };
            mThread.Start();
            return new DeviceSamplingState();
        }

        public DeviceSamplingState Sampling_StartStimulate(IRecordingSettings recordingSettings)
        {
            return new DeviceSamplingState("The C4D has no stimulator");
        }

        /// <summary>
        /// Only flags the run; the sampling thread sends SamplingStopedE itself, so this may be called from a callback.
        /// </summary>
        public void Sampling_StopSampling()
        {
            var run = mRun;
            if (run != null)
                run.Stop = true;
        }

        /// <summary>
        /// Sends the channel's C4D settings to the detector (excitation frequency in kHz).
        /// </summary>
        public void Frontend_Update(HardwareClientChannelIndex mHardwareChan, bool sampling)
        {
            C4DSettings settings = ChannelSettings.GetC4DSettings();
            int chan = mSerialC4DInterface.GetChanList().GetIndex2ChanBaseZero(mHardwareChan.Value);
            const string why = "Frontend_Update";
            mSerialC4DInterface.SetFrequency(chan, settings.C4D_GetExcitationFrequencyValue(mHardwareChan) / 1000.0, why);
            mSerialC4DInterface.SetGain(chan, (GainValueE)settings.GetGainValue(mHardwareChan), why);
            mSerialC4DInterface.SetOptionFilter(chan, (int)settings.C4D_GetFilterFreqencyIndex(mHardwareChan), why);
            mSerialC4DInterface.SetOffset(chan, C4DFrontEndHelper.GetPercentFromOffSet(settings.C4D_GetVersion(mHardwareChan),
                                                 settings.C4D_GetSetOffSetRawValue(mHardwareChan)), why);
            if (mSerialC4DInterface.DeviceMode == HeadType.ET128)
            {
                mSerialC4DInterface.SetET128Reference(settings.C4D_GetET128_ReferenceChannel(mHardwareChan), why);
                return;
            }
            mSerialC4DInterface.SetAmplitude(chan, (int)settings.C4D_GetExcitationAmplitudePercent(mHardwareChan), why);
            mSerialC4DInterface.SetHeadgain(chan, settings.C4D_GetHeadStageGainEnabled(mHardwareChan), why);
        }

        /// <summary>
        /// Nothing to do: the caller follows with Frontend_Update, which sends everything.
        /// </summary>
        public void Frontend_Update_RealTimeSettings(HardwareClientChannelIndex mHardwareChan)
        {
        }

        /// <summary>
        /// Reads all channels in one exchange and hands each enabled channel the samples due since the last
        /// delivery; the latest reading is held until the next one arrives.
        /// </summary>
        private void Work(Run run, DataReceived_CallBack callBack, bool[] on, double sps)
        {
            callBack(CallBackType.SamplingStartedE, null);
            var clock = Stopwatch.StartNew();
            long sent = 0;
            while (!run.Stop)
            {
                double[] values = mSerialC4DInterface.GetAllValues("Sampling");
                if (values == null)
                    break;
                TimeSpan now = clock.Elapsed;
                long due = (long)(now.TotalSeconds * sps);
                for (int c = 0; c < on.Length && c < values.Length && due > sent && !run.Stop; c++)
                {
                    if (on[c])
                        callBack(CallBackType.DataReceivedE, new DataReceivedEventArgs
                        {
                            Chan = c, Values = Enumerable.Repeat(values[c], (int)(due - sent)).ToArray(), Time = now
                        });
                }
                sent = Math.Max(sent, due);
                Thread.Sleep(Math.Max(1, (int)(((sent + 1) / sps - clock.Elapsed.TotalSeconds) * 1000)));
            }
            callBack(CallBackType.SamplingStopedE, null);
        }

        #endregion
    }
}
