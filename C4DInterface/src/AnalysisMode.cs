/*
 * Provides a device interface with no hardware behind it. Every query returns a fixed value
 * (false, 0, -1, an empty string or null), and every setter and sampling call does nothing. The
 * getters for amplitude, offset, frequency, scale output, head gain, the Et126Mk2 gain and the
 * ET128 reference also call DebugAssertError.Assert0 before returning their default. The only
 * state written is the device passed to DeviceSelected, and Zero and TraceString send text to the
 * debug log.
 */
using System.Collections.Generic;
using RalvivoCommon;
using InterfaceFactoryNS.HardWare;

namespace C4DInterface
{
    public class AnalysisMode : IDevInterface
    {
        #region IDevInterface Members

        /// <summary>
        /// Backing field for GetDevice. Nothing in this class assigns it, and DeviceSelected writes
        /// MDevice instead, so GetDevice returns whatever a derived class puts here, or null.
        /// </summary>
        protected C4DSharedStruct Mc4DSharedStruct;

        public C4DSharedStruct GetDevice => Mc4DSharedStruct;

        #endregion

        /// <summary>
        /// Receives the device passed to DeviceSelected; no other member of this class reads it.
        /// </summary>
        protected C4DSharedStruct MDevice;

        public AnalysisMode()
        {
        }

        #region IDevInterface Members

        public bool IsUsbSource()
        {
            return false;
        }

        public bool IsSerialSource()
        {
            return false;
        }

        /// <summary>
        /// Returns false for every channel number, with no range check.
        /// </summary>
        public bool IsThereAc4D(int channel)
        {
            return false;
        }

       

        /// <summary>
        /// Returns -1 on every call, the same value TestingMode gives.
        /// </summary>
        public int MaxSamplePerSecondsIn()
        {
            return -1;
        }

       
        public void SetMonitorMode(bool modeMode)
        {
        }
   

        public int Samples2Drop()
        {
            return 0;
        }

        /// <summary>
        /// Not declared by IDevInterface; SetEt126Mk2Gain and GetEt126Mk2Gain below are also extra
        /// public members outside the interface.
        /// </summary>
        public bool SupportEt126Mk2(int channel, string debugString)
        {
            return false;
        }

        /// <summary>
        /// okResult is set to false alongside the returned 0.
        /// </summary>
        public double GetAvgSampleValue(out bool okResult)
        {
            okResult = false;
            return 0;
        }

        /// <summary>
        /// Clears both outputs to 0, sets okResult to false and returns 0.
        /// </summary>
        public long GetAvgSampleValueAndRms(out bool okResult, out double v, out double rms)
        {
            okResult = false;
            v = 0;
            rms = 0;
            return 0;
        }

        public double GetSingleValue(int channel, string debugString)
        {
            return 0;
        }

        public long GetCountSamples()
        {
            return 0;
        }

        public void SetAmplitude(int channel, int amp, string debugString)
        {
        }

        public void SetOffset(int channel, float offset, string debugString)
        {
        }

        public void SetFrequency(int channel, double frequency, string debugString)
        {
        }

        public void SetHeadgain(int channel, bool gain, string debugString)
        {
        }

        public void SetGain(int channel, GainValueE gain, string debugString)
        {
        }


        public void SetEt126Mk2Gain(int channel, bool gain, string debugString)
        {
        }

        /// <summary>
        /// Reports Gain1000 for every channel while SetGain stores nothing, so a set followed by a
        /// get does not round-trip. TestingMode starts at Gain100 instead.
        /// </summary>
        public GainValueE GetGain(int channel)
        {
            return GainValueE.Gain1000;
        }

        public void SetOptionFilter(int channel, int filterNum, string debugString)
        {
        }

        public int GetOptionFilter(int channel)
        {
            return 0;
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
        /// Returns null, not an empty list, so a caller that enumerates the result must check for
        /// null first.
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

        /// <summary>
        /// Always reports no errors, and ResetErrors has nothing to clear.
        /// </summary>
        public bool NoErrorsDetected()
        {
            return true;
        }

        public void ResetErrors()
        {
        }

        /// <summary>
        /// Writes the text through DebugLogging at IssueLevelE.VeryLowLevel.
        /// </summary>
        public void TraceString(string debug)
        {
            DebugLogging.DebugWriteLine(IssueLevelE.VeryLowLevel, debug);
        }

        /// <summary>
        /// Logs debugString through TraceString, then returns 0 for any channel.
        /// </summary>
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


        /// <summary>
        /// From here on, each getter calls DebugAssertError.Assert0 before returning its default.
        /// This one passes an empty message, while the others pass "Assert0()".
        /// </summary>
        public double GetAmplitude(int channel, string debugString)
        {
            DebugAssertError.Assert0("");
            return 0;
        }


        public float GetOffset(int channel, string debugString)
        {
            DebugAssertError.Assert0("Assert0()");
            return 0;
        }


        /// <summary>
        /// Virtual, so a derived class can return a frequency instead of asserting; the other
        /// asserting getters here are not virtual.
        /// </summary>
        public virtual double GetFrequency(int channel, string debugString)
        {
            DebugAssertError.Assert0("Assert0()");
            return 0;
        }


        public double GetScaleOutput(int channel, string debugString)
        {
            DebugAssertError.Assert0("Assert0()");
            return 0;
        }


        public void SetScaleOutput(int channel, double volatage, string debugString)
        {
            DebugAssertError.Assert0("Assert0()");
        }


        public bool GetHeadgain(int channel, string debugString)
        {
            DebugAssertError.Assert0("Assert0()");
            return false;
        }

        public bool GetEt126Mk2Gain(int channel, string debugString)
        {
            DebugAssertError.Assert0("Assert0()");
            return false;
        }

        #endregion

        #region IDevInterface Members

        /// <summary>
        /// Stores dev in MDevice only, so GetDevice keeps returning Mc4DSharedStruct.
        /// </summary>
        public void DeviceSelected(C4DSharedStruct dev)
        {
            MDevice = dev;
        }

        #endregion

        #region IDevInterface Members

        /// <summary>
        /// Returns null, so there are no hardware details to read in this mode.
        /// </summary>
        public HardWareDetailsI GetHardWareDetails()
        {
            return null;
        }
        #endregion

        #region IDevInterface Members

        /// <summary>
        /// Both ET128 reference members assert. TestingMode instead ignores the set and returns -1
        /// from the get.
        /// </summary>
        public void SetET128Reference(int channel, string debugString)
        {
            DebugAssertError.Assert0("Assert0()");
        }

        public int GetET128Reference(string debugString)
        {
            DebugAssertError.Assert0("Assert0()");
            return 0;
        }

        #endregion
    }
}
