/*
 * Simulates a device in memory. Each of eight channels has a C4DSettings object, and its setters
 * and getters round-trip the last value written. Sample reads return pseudo-random numbers rather
 * than anything derived from the settings. Sampling, connection, state save and restore and device
 * listing do nothing. The source kind stays serial, so the device reports itself as present.
 * Channel numbers index the settings array directly, so every per-channel call needs a channel
 * from 0 to 7.
 */
using System;
using System.Collections.Generic;
using RalvivoCommon;
using InterfaceFactoryNS.HardWare;

namespace C4DInterface
{
    /// <summary>
    /// Holds the last written front-end settings for one simulated channel and draws its random
    /// sample values from its own Random instance.
    /// </summary>
    class C4DSettings
    {
        public int Amplitude { get; set; }
        public float Offset { get; set; }
        public double Frequency { get; set; }
        public bool Headgain { get; set; }
        public bool Et126Mk2Gain { get; set; }
        public GainValueE Gain { get; set; }
        public int Filter { get; set; }
        /// <summary>
        /// ScaleOutput is not set in the constructor, so it starts at the default 0.0.
        /// </summary>
        public double ScaleOutput { get; set; }
        readonly Random _rnd1 = new Random();

        public C4DSettings()
        {
            Amplitude = 0;
            Frequency = 0;
            Offset = 0;
            Headgain = false;
            Et126Mk2Gain = false;
            // Gain starts at Gain100, unlike AnalysisMode, which reports Gain1000.
            Gain = GainValueE.Gain100;
            Filter = 0;
        }

        /// <summary>
        /// NextDouble yields values in [0, 1), so DataSource and DataSourceD never reach 1.
        /// </summary>
        public float DataSource => (float)_rnd1.NextDouble();

        public double DataSourceD => _rnd1.NextDouble();

        /// <summary>
        /// Scales a [0, 1) draw to [0, 10) and rounds with Math.Round's default to-even mode,
        /// giving a whole number from 0 to 10. For example, 0.96 becomes 9.6 and rounds to 10,
        /// while 0.25 becomes 2.5 and rounds to 2.
        /// </summary>
        public long DataSourceL => (long)Math.Round(_rnd1.NextDouble() * 10);
    }

    public class TestingMode : IDevInterface
    {
#pragma warning disable 169
        private const int Maxunits = 8;
#pragma warning restore 169

        #region IDevInterface Members

        /// <summary>
        /// Holds one entry per channel. The entries are created in the constructor and never
        /// replaced, so settings persist for the life of the object.
        /// </summary>
        private readonly C4DSettings[] _mC4DSettings;

        /// <summary>
        /// Indexes the array directly, so a channel below 0 or above 7 throws
        /// IndexOutOfRangeException.
        /// </summary>
        private C4DSettings GetChan(int chan)
        {
            return _mC4DSettings[chan];
        }

        protected C4DSharedStruct Mc4DSharedStruct;

        public C4DSharedStruct GetDevice => Mc4DSharedStruct;

        #endregion

        protected C4DSharedStruct MDevice;

        /// <summary>
        /// Keeps its initializer Source.Serial; the constructor does not assign it, so the mode
        /// argument does not change it.
        /// </summary>
        private readonly Source _mMode = Source.Serial;

        /// <summary>
        /// Fills all eight channel slots with default settings, so GetChan never returns null for a
        /// valid index.
        /// </summary>
        public TestingMode(Source mode)
        {
            _mC4DSettings = new C4DSettings[Maxunits];
            for (int a = 0; a < Maxunits; a++)
            {
                _mC4DSettings[a] = new C4DSettings();
            }
        }

        #region IDevInterface Members

        public bool IsUsbSource()
        {
            return _mMode == Source.Usb;
        }

        public bool IsSerialSource()
        {
            return _mMode == Source.Serial;
        }

        /// <summary>
        /// With _mMode at Serial this returns true for any channel number, including ones GetChan
        /// would reject.
        /// </summary>
        public bool IsThereAc4D(int channel)
        {
            return (IsUsbSource() || IsSerialSource());
        }

      
        public bool SupportEt126Mk2(int channel, string debugString)
        {
            return false;
        }

        public int MaxSamplePerSecondsIn()
        {
            return -1;
        }

        public void SetMonitorMode(bool modeMode)
        {
        }

        public long GetCountSamples()
        {
            return 0;
        }

        public int Samples2Drop()
        {
            return 0;
        }

        public double GetAvgSampleValue(out bool okResult)
        {
            okResult = false;
            return 0;
        }

        /// <summary>
        /// Always reads channel 0. v and rms are independent draws in [0, 1), the return value is a
        /// rounded count from 0 to 10, and okResult stays false.
        /// </summary>
        public long GetAvgSampleValueAndRms(out bool okResult, out double v, out double rms)
        {
            okResult = false;
            v = GetChan(0).DataSourceD;
            rms = GetChan(0).DataSourceD;
            return GetChan(0).DataSourceL;
        }

        /// <summary>
        /// Returns a fresh random value on each call, unrelated to the channel's stored settings.
        /// </summary>
        public double GetSingleValue(int channel, string debugString)
        {
            return GetChan(channel).DataSourceD;
        }

        public void SetAmplitude(int channel, int amp, string debugString)
        {
            GetChan(channel).Amplitude = amp;
        }

        public void SetOffset(int channel, float offset, string debugString)
        {
            GetChan(channel).Offset = offset;
        }

        public void SetFrequency(int channel, double frequency, string debugString)
        {
            GetChan(channel).Frequency = frequency;
        }

        public void SetHeadgain(int channel, bool gain, string debugString)
        {
            GetChan(channel).Headgain = gain;
        }

        public void SetGain(int channel, GainValueE gain, string debugString)
        {
            GetChan(channel).Gain = gain;
        }

        public void SetEt126Mk2Gain(int channel, bool gain, string debugString)
        {
            GetChan(channel).Et126Mk2Gain = gain;
        }

        public void SetOptionFilter(int channel, int filterNum, string debugString)
        {
            GetChan(channel).Filter = filterNum;
        }

        public int GetOptionFilter(int channel)
        {
            return GetChan(channel).Filter;
        }

        public void ConnectUsb()
        {
        }

        public void StartSampling(int c4DChan, int speedIndex, int numSam, CallBackWhenDone callBack)
        {
        }

        public void CollectSamples(int c4DChan, short speedIndex, int numSam, CallBackWhenDone callBack)
        {
        }

        public string GetHeadInfo(int channel, string debugString)
        {
            return "";
        }

        /// <summary>
        /// Returns null rather than an empty list.
        /// </summary>
        public List<C4DSharedStruct> GetListOfDevices()
        {
            return null;
        }

        public ulong NumberOfOffsetSteps(int channel)
        {
            return 0;
        }

        public void UpdateFE(int channel, bool onlyIfSampling)
        {}

        public void SaveDeviceState(int channel)
        {
        }

        public void RestoreState(int channel)
        {
        }

        public bool NoErrorsDetected()
        {
            return true;
        }

        public void ResetErrors()
        {
        }

        public void TraceString(string debug)
        {
            DebugLogging.DebugWriteLine(IssueLevelE.VeryLowLevel, debug);
        }

        public double Zero(int chan, string debugString)
        {
            TraceString(debugString);
            return 0;
        }

        public void StopSampling()
        {
        }

        public void DisConnectUsb()
        {
        }

        #endregion

        #region IDevInterface Members


        public GainValueE GetGain(int channel)
        {
            return GetChan(channel).Gain;
        }


        /// <summary>
        /// Amplitude is stored as an int, so the returned double is always a whole number.
        /// </summary>
        public double GetAmplitude(int channel, string debugString)
        {
            return GetChan(channel).Amplitude;
        }


        public float GetOffset(int channel, string debugString)
        {
            return GetChan(channel).Offset;
        }


        public virtual double GetFrequency(int channel, string debugString)
        {
            return GetChan(channel).Frequency;
        }


        public double GetScaleOutput(int channel, string debugString)
        {
            return GetChan(channel).ScaleOutput;
        }


        public void SetScaleOutput(int channel, double volatage, string debugString)
        {
            GetChan(channel).ScaleOutput = volatage;
        }


        public bool GetHeadgain(int channel, string debugString)
        {
            return GetChan(channel).Headgain;
        }

        public bool GetEt126Mk2Gain(int channel, string debugString)
        {
            return GetChan(channel).Et126Mk2Gain;
        }

        #endregion

        #region IDevInterface Members

        /// <summary>
        /// Stores dev in MDevice, while GetDevice reads Mc4DSharedStruct instead.
        /// </summary>
        public void DeviceSelected(C4DSharedStruct dev)
        {
            MDevice = dev;
        }

        #endregion

        #region IDevInterface Members

        public HardWareDetailsI GetHardWareDetails()
        {
            return null;
        }

        #endregion

        #region IDevInterface Members

        /// <summary>
        /// The ET128 reference is not simulated: the set is ignored and the get returns -1.
        /// </summary>
        public void SetET128Reference(int channel, string debugString)
        {
        }

        public int GetET128Reference(string debugString)
        {
            return -1;
        }

        #endregion
    }
}
