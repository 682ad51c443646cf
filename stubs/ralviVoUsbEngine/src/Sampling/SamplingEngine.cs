// Stand-in for the USB recorder engine's sampling, for running here: it makes a waveform on each enabled channel.
using System;
using Stopwatch = System.Diagnostics.Stopwatch;
using System.Threading;
using HardWareSettings;
using InterfaceFactoryNS;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.HardWare;
using InterfaceFactoryNS.Settings;
using RalvivoCommon;
using ralviVoUsbEngine.Device.FrontEnds.Potentiostat;

namespace ralviVoUsbEngine.Sampling
{
    /// <summary>
    /// Simulated acquisition. A worker thread sends SamplingStartedE, then every 20 ms the samples due on each
    /// enabled channel at that channel's speed (even channels a sine, odd channels a Gaussian peak in the middle of each
    /// period on a flat baseline a tenth of its height; sine and peak 80 % of the channel's range high), one
    /// DataReceivedE per channel, and SamplingStopedE once stopped. A potentiostat's input gives its reading.
    /// </summary>
    public class SamplingEngine : SamplingI
    {
        private class Run { public volatile bool Stop; }

        private readonly int mChannels;
        private readonly bool[] mEnabled;
        private readonly PotentiostatFrontEnd mPotentiostat;
        private DataReceived_CallBack mCallBack;
        private Run mRun;
        private Thread mThread;

        public SamplingEngine(int channels, PotentiostatFrontEnd potentiostat = null)
        {
            mChannels = channels;
            mEnabled = new bool[channels];
            mPotentiostat = potentiostat;
        }

        /// <summary>Whether a run is going (from the start until it is told to stop).</summary>
        public bool Sampling => mRun != null && !mRun.Stop;

        public int MaxSamplePerSecondsIn() => 100000;

        public DeviceSamplingState Sampling_Prepare2Sample(IRecordingSettings recordingSettings, DataReceived_CallBack delegateForNewData)
        {
            mCallBack = delegateForNewData;
            return delegateForNewData == null ? new DeviceSamplingState("No data callback") : new DeviceSamplingState();
        }

        public bool Sampling_Prepare2Sample_ActivateHardWareChannels(bool[] enableChannels)
        {
            for (int i = 0; i < mChannels; i++)
                mEnabled[i] = i < enableChannels.Length && enableChannels[i];
            return true;
        }

        /// <summary>The input amplifier samples only its own channel; otherwise the activated channels run.</summary>
        public DeviceSamplingState Sampling_StartSampling(IRecordingSettings recordingSettings)
        {
            Sampling_StopSampling();
            if (mThread != null && mThread != Thread.CurrentThread)
                mThread.Join(1000);
            var on = (bool[])mEnabled.Clone();
            if (recordingSettings.SamplingMode == CloverSamplingMode.InputAmplifierE)
            {
                int c = recordingSettings.InputAmplifierChannelSelection.Value;
                on = new bool[mChannels];
                if (c >= 0 && c < mChannels) on[c] = true;
            }
            var sps = new double[mChannels];
            var amp = new double[mChannels];
            for (int c = 0; c < mChannels; c++)
            {
                var s = HardwareChannelManager.GetInputSettings(new HardwareClientChannelIndex(c)) as HardWareChannelBaseSettings;
                sps[c] = Math.Min((s?.Speed ?? new ECorderSpeed()).SamplesPerSecond, MaxSamplePerSecondsIn());
                amp[c] = 0.8 * ralviVoGains.GainFromIndex(s?.GetUIGain() ?? GainValue.Gain_10v);
            }
            mPotentiostat?.Update();
            var run = mRun = new Run();
            var callBack = mCallBack;
            mThread = new Thread(() => Work(run, callBack, on, sps, amp)) { IsBackground = true, Name = "USB recorder (simulated)" };
            mThread.Start();
            return new DeviceSamplingState();
        }

        public DeviceSamplingState Sampling_StartStimulate(IRecordingSettings recordingSettings) => Sampling_StartSampling(recordingSettings);

        /// <summary>Only flags the run; the worker sends SamplingStopedE itself, so this may be called from a callback.</summary>
        public void Sampling_StopSampling()
        {
            var run = mRun;
            if (run != null) run.Stop = true;
        }

        /// <summary>Sends the channel's settings to its front end; only a potentiostat has settings to take.</summary>
        public void Frontend_Update(HardwareClientChannelIndex mHardwareChan, bool sampling)
        {
            if (mHardwareChan.Value == mPotentiostat?.Channel.Value) mPotentiostat.Update();
        }

        public void Frontend_Update_RealTimeSettings(HardwareClientChannelIndex mHardwareChan) => Frontend_Update(mHardwareChan, true);

        /// <summary>The width (standard deviation) of the odd channels' peaks, in seconds.</summary>
        private const double PeakSigma = 0.03;

        /// <summary>Channels 0 and 1 have a period of 1 s, channels 2 and 3 of 0.5 s, and so on.</summary>
        private static double Wave(int chan, double t)
        {
            double f = 1 + chan / 2, x = (f * t % 1 - 0.5) / f / PeakSigma;
            return chan % 2 == 0 ? Math.Sin(2 * Math.PI * f * t) : 0.1 + Math.Exp(-x * x / 2);
        }

        private void Work(Run run, DataReceived_CallBack callBack, bool[] on, double[] sps, double[] amp)
        {
            callBack(CallBackType.SamplingStartedE, null);
            var clock = Stopwatch.StartNew();
            var sent = new long[mChannels];
            while (!run.Stop)
            {
                Thread.Sleep(20);
                var now = clock.Elapsed;
                for (int c = 0; c < mChannels && !run.Stop; c++)
                {
                    long due = (long)(now.TotalSeconds * sps[c]);
                    if (!on[c] || due <= sent[c]) continue;
                    var values = new double[due - sent[c]];
                    for (int i = 0; i < values.Length; i++)
                        values[i] = c == mPotentiostat?.Channel.Value ? mPotentiostat.Reading() : amp[c] * Wave(c, (sent[c] + i) / sps[c]);
                    sent[c] = due;
                    callBack(CallBackType.DataReceivedE, new DataReceivedEventArgs { Chan = c, Values = values, Time = now });
                }
            }
            callBack(CallBackType.SamplingStopedE, null);
        }
    }
}
