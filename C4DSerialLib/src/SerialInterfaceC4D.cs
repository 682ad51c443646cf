/*
 * Implements IDevInterface for a detector on a serial port by wrapping each request in a
 * C4DCommands object and passing it through a Controller. DeviceSelected must come first, because
 * SetUpComPort reads the port from the chosen device. SetUpComPort clears the device buffer, turns
 * the prompt off, reads the channel list and, on new enough firmware, reads head info that decides
 * DeviceMode. Most calls lock mSerialBlocker, reuse the ver field for the command, store the
 * success flag in mCommandsWorking and test the link through CheckstatusOK. Caller channel numbers
 * are zero-based and are raised by one before being sent.
 */
using C4DInterface;
using InterfaceFactoryNS.HardWare;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using RalvivoCommon;

namespace C4DSerialLib
{
    public class SerialInterfaceC4D : IDevInterface
    {
        public C4DSharedStruct GetDevice => MIc4DSharedStruct;
        public HeadType DeviceMode { get; private set; }
        /// <summary>
        /// Integer that SetOptionFilter accepts and GetOptionFilter returns to mean the filter is
        /// off; 1 and 10 are the other recognised values.
        /// </summary>
        public const uint FilterOFF = 10000;
        protected C4DSharedStruct MIc4DSharedStruct;
        protected C4DSharedStruct mDevice;
        /// <summary>
        /// Holds the latest command; each call overwrites it and passes it by ref to the
        /// Controller.
        /// </summary>
        private C4DCommands ver;
        private ChannelInfoController chanList;
        private Controller controller;
        /// <summary>
        /// mResult is the last sample read. mResultSet is a one-shot flag that GetAvgSampleValue
        /// clears when it hands the value out.
        /// </summary>
        private double mResult;
        private bool mResultSet;
        private bool mShowAlertOnError;
        /// <summary>
        /// Set to true when the disconnect alert is first shown and never cleared here, so each
        /// instance shows that alert at most once.
        /// </summary>
        private bool mCurrentlyShowingAlert;
        private Form mParent;
        /// <summary>
        /// One-based channel used by the sampling worker; -1 until StartSampling or GetSingleValue
        /// sets it.
        /// </summary>
        private int mRecordedChan = -1;
        private CallBackWhenDone mCallBack;
        private bool mSaveHeadGain;
        private double mFreq;
        private int mAmp;
        /// <summary>
        /// Static, so calls from every instance are serialised. Monitor locks are re-entrant, so
        /// RestoreState can call SetAmplitude and the others while already holding it.
        /// </summary>
        private static readonly object mSerialBlocker = new object();


        public SerialInterfaceC4D()
        {
            controller = new Controller();
        }

        /// <summary>
        /// Overwritten by each command's worked flag, so it reflects only the most recent command;
        /// ResetErrors sets it back to true.
        /// </summary>
        protected bool mCommandsWorking = true;

        public void RemoveUnsupportedDevices()
        {
            // Indexes are collected first and deleted from the highest down, so removing one entry
            // does not shift the later ones. For example, with hits at 1 and 3, index 3 goes
            // before index 1.
            List<int> lostDevices = new List<int>();
            if (chanList != null)
            {
                for (int cc = 0; cc < chanList.SerialChannelCount; cc++)
                if (chanList.GetChanViaIndex(cc).ChannelType == HeadType.EA010)
                {
                    DebugLogging.DebugWriteLine(EventE.SpectraMissing, IssueLevelE.Status,
                        "Found EA010 on Channel: " + cc + " Removing from list");
                    lostDevices.Add(cc);
                }

                if (lostDevices.Count > 0)
                {
                    for (int i = lostDevices.Count - 1; i >= 0; i--)
                        chanList.DeleteIndex(lostDevices[i]);
                }
            }
        }

        public int MaxSamplePerSecondsIn()
        {
            return -1;
        }

        public void SetMonitorMode(bool modeMode) { }

        /// <summary>
        /// True only after SetUpComPort has read head info from the first channel and found ET128.
        /// DeviceSelected sets the mode back to Normal.
        /// </summary>
        private bool ET128Mode => DeviceMode == HeadType.ET128;

        /// <summary>
        /// Stores the device whose MComPort SetUpComPort opens, and resets the mode until head info
        /// is read again.
        /// </summary>
        public void DeviceSelected(C4DSharedStruct dev)
        {
            mDevice = dev;
            DeviceMode = HeadType.Normal;
        }

        public bool IsThereAc4D(int channel)
        {
            return true;
        }

        public bool IsUsbSource()
        {
            return false;
        }

        public bool IsSerialSource()
        {
            return true;
        }

        public void StopSampling()
        {
        }

        public bool HasErrorHappend()
        {
            return !controller.Checkstatus();
        }

        public void TraceString(string debug)
        {
            DebugLogging.DebugWriteLine(IssueLevelE.Debug, debug);
        }



        public void TuneOnErrorMessage(Form parent)
        {
            mParent = parent;
            mShowAlertOnError = true;
        }

        public void ResetErrors()
        {
            mCommandsWorking = true;
        }

        public bool NoErrorsDetected()
        {
            return mCommandsWorking;
        }



        /// <summary>
        /// Converts a zero-based caller channel to the one-based number the commands use: channel 0
        /// becomes 1.
        /// </summary>
        private static int chanPlus(int c)
        {
            return c + 1;
        }

        public long GetCountSamples()
        {
            return 1;
        }

        public int Samples2Drop()
        {
            return 0;
        }

        public double Version()
        {
            lock (mSerialBlocker)
            {
                ver = new Version();
                return controller.GetCommand(ref ver, out mCommandsWorking).ProcessReplyDouble();
            }
        }

        public string DeviceName()
        {
            lock (mSerialBlocker)
            {
                ver = new Version();
                // Relies on the reply object being a Version; the as-cast yields null for any
                // other type.
                return (controller.GetCommand(ref ver, out mCommandsWorking) as Version).GetDeviceName();
            }
        }

        /// <summary>
        /// Makes at most two attempts. Each attempt opens the port and sends the clear, prompt-off
        /// and ChanInfo commands, with 50 ms pauses after the first two. A failed attempt
        /// disconnects, builds a fresh Controller and drops the channel list. The attempt is
        /// accepted only if the link status is fine and the last command worked. Any exception ends
        /// in false.
        /// </summary>
        public bool SetUpComPort()
        {
            lock (mSerialBlocker)
                try
                {
                    if (controller == null)
                        return false;

                    for (int j = 0; j < 2; j++)
                    {
                        if (!controller.StartComDevice(mDevice.MComPort))
                            return false;

                        controller.AddToBuffer("DEBUG: clear buffer\n");

                        ver = new ClearER_Buffer();
                        controller.GetCommand(ref ver, out mCommandsWorking);

                        Thread.Sleep(50);

                        controller.AddToBuffer("DEBUG:Prompt false\n");
                        ver = new Prompt(false);
                        controller.SetCommand(ref ver, out mCommandsWorking);

                        Thread.Sleep(50);

                        controller.AddToBuffer("DEBUG:Read ChanInfo\n");
                        ver = new ChanInfo();
                        chanList =
                            (controller.GetCommand(ref ver, out mCommandsWorking) as ChanInfo).ProcessReplyChannelInfo();

                        // An empty or missing channel list gets exactly one repeat of the ChanInfo
                        // read, reusing the same command object.
                        if (chanList == null || chanList.SerialChannelCount == 0)
                            // One more try
                            chanList =
                                (controller.GetCommand(ref ver, out mCommandsWorking) as
                                    ChanInfo)
                                .ProcessReplyChannelInfo();


                        if (CheckstatusOK() && mCommandsWorking)
                        {
                            DebugAssertError.Assert(chanList != null);
                            break;
                        }

                        controller.AddToBuffer("Try again....................n");
                        controller.Disconnect();
                        controller = new Controller();
                        chanList = null;
                    }

                    // Success requires at least one channel. The local ver below shadows the
                    // field, which is why the head-info command is written as this.ver.
                    if (chanList != null && chanList.SerialChannelCount > 0)
                    {
                        // Version() locks mSerialBlocker again; this is allowed because the
                        // current thread already owns it.
                        var ver = Version();
                        DebugLogging.DebugWriteLine(EventE.SpectraMissing, IssueLevelE.Status,
                            "Version:" + ver);
                        if (ver >= C4DTools.Version_SysGainAdded)
                        {
                            this.ver = new HInfoChan();
                            (controller.GetCommand(ref this.ver, out mCommandsWorking) as
                                HInfoChan).ProcessReplyChannelInfo(chanList);
                            // Head info decides the mode from the first channel only; on older
                            // firmware DeviceMode stays as DeviceSelected left it.
                            DeviceMode = chanList.GetChanViaIndex(0).ChannelType;
                        }

                        return true;
                    }
                }
                catch
                {
                    DebugLogging.DebugWriteLine(IssueLevelE.Error, "SetUpComPort catch :(");
                }

            return false;
        }

        public ChannelInfoController GetChanList()
        {
            return chanList;
        }

        /// <summary>
        /// One-shot read: the first call after a successful sample returns it with okResult true
        /// and clears the flag, and later calls return 0 with okResult false until another sample
        /// lands.
        /// </summary>
        public double GetAvgSampleValue(out bool okResult)
        {
            if (mResultSet)
            {
                okResult = true;
                mResultSet = false;
                return mResult;
            }

            okResult = false;
            return 0;
        }

        /// <summary>
        /// Reports mResult as both value and rms with okResult true whatever the flag says, and
        /// leaves mResultSet untouched.
        /// </summary>
        public long GetAvgSampleValueAndRms(out bool okResult, out double v, out double rms)
        {
            okResult = true;
            v = mResult;
            rms = mResult;
            return 1;
        }

        /// <summary>
        /// Returns C4DTools.InValid if the link is already down. If it fails during the read, the
        /// result is forced to 0 and the flag stays clear. An exception is swallowed, and since
        /// mResult is assigned last, the method then returns the 0 set at the start.
        /// </summary>
        public double GetSingleValue(int channel, string debugString)
        {
            lock (mSerialBlocker)
            {
                mResult = 0;
                if (!CheckstatusOK())
                    return C4DTools.InValid;
                try
                {
                    // Convert back
                    mRecordedChan = chanPlus(channel);
                    ver = new GetOneSample(chanList, mRecordedChan);
                    var res = controller.GetCommand(ref ver, out mCommandsWorking).ProcessReplyDouble();
                    if (CheckstatusOK())
                        mResultSet = true;
                    else
                    {
                        mResultSet = false;
                        res = 0;
                    }

                    mResult = res;
                }
                catch
                {
                    // assumer :(
                }

                return mResult;
            }
        }

        /// <summary>
        /// Returns null when the link is down or the request throws; otherwise it returns the
        /// parsed values for every channel in chanList.
        /// </summary>
        public double[] GetAllValues(string debugString)
        {
            lock (mSerialBlocker)
            {
                mResult = 0;
                if (!CheckstatusOK())
                    return null;

                try
                {
                    ver = new GetAllSamples(chanList);
                    return controller.GetCommand(ref ver, out mCommandsWorking).ProcessAllReplyDouble();
                }
                catch
                {
                    // assumer :(
                }

                return null;
            }
        }

        /// <summary>
        /// Any failed status returns false. The modal warning appears only after TuneOnErrorMessage
        /// supplied a parent form, and only once per instance.
        /// </summary>
        private bool CheckstatusOK()
        {
            if (!controller.Checkstatus())
            {
                if (mShowAlertOnError && mParent != null && !mCurrentlyShowingAlert)
                {
                    mCurrentlyShowingAlert = true;
                    MessageBox.Show(mParent, @"Please restart the application to continue.",
                        @"Detector has been disconnected", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                return false;
            }

            return true;
        }

        public void SetAmplitude(int channel, int amp, string debugString)
        {
            if (ET128Mode)
            {
                DebugAssertError.Assert0("This call is not supported with ET128Mode  - SetAmplitude");
                return;
            }

            lock (mSerialBlocker)
            {
                // The Excite command also carries whether more than one channel exists, taken from
                // the channel list.
                ver = new Excite(chanPlus(channel), chanList.MoreThanOneChannel, amp);
                controller.SetCommand(ref ver, out mCommandsWorking);
                CheckstatusOK();
            }
        }

        public double GetAmplitude(int channel, string debugString)
        {
            if (ET128Mode)
            {
                DebugAssertError.Assert0("This call is not supported with ET128Mode  - GetAmplitude");
                return 0;
            }

            lock (mSerialBlocker)
            {
                ver = new Excite(chanPlus(channel), chanList.MoreThanOneChannel, 0);
                var res = controller.GetCommand(ref ver, out mCommandsWorking).ProcessReplyDouble();

                CheckstatusOK();
                return res;
            }
        }

        public void SetOffset(int channel, float offset, string debugString)
        {
            lock (mSerialBlocker)
            {
                ver = new Offset(chanPlus(channel), chanList.MoreThanOneChannel, offset);
                var res =
                    controller.SetCommand(ref ver, out mCommandsWorking).ProcessReplyFloat();

                // Checks the echoed offset against the requested one only when the link is fine; a
                // reply within 0.01, such as 1.495 for 1.5, passes.
                if (CheckstatusOK())
                    DebugAssertError.Assert(Math.Abs(offset - res) < 0.01);
            }
        }

        public float GetOffset(int channel, string debugString)
        {
            lock (mSerialBlocker)
            {
                ver = new Offset(chanPlus(channel), chanList.MoreThanOneChannel, 0);
                return controller.GetCommand(ref ver, out mCommandsWorking).ProcessReplyFloat();
            }
        }

        public void SetFrequency(int channel, double frequencyKHz, string debugString)
        {
            lock (mSerialBlocker)
            {
                ver = new Frequency(frequencyKHz);
                controller.SetCommand(ref ver, out mCommandsWorking);
                CheckstatusOK();
            }
        }

        public double GetFrequency(int channel, string debugString)
        {
            lock (mSerialBlocker)
            {
                ver = new Frequency(C4DTools.InValid);
                return controller.GetCommand(ref ver, out mCommandsWorking).ProcessReplyDouble();
            }
        }

        public void SetScaleOutput(int channel, double volatage, string debugString)
        {
            if (ET128Mode)
            {
                DebugAssertError.Assert0("This call is not supported with ET128Mode  - SetScaleOutput");
                return;
            }

            lock (mSerialBlocker)
            {
                ver = new ScaleAnalogOut(volatage);
                controller.SetCommand(ref ver, out mCommandsWorking);
                CheckstatusOK();
            }
        }

        public double GetScaleOutput(int channel, string debugString)
        {
            if (ET128Mode)
            {
                DebugAssertError.Assert0("This call is not supported with ET128Mode  - GetScaleOutput");
                return 0;
            }

            lock (mSerialBlocker)
            {
                ver = new ScaleAnalogOut(C4DTools.InValid);
                return controller.GetCommand(ref ver, out mCommandsWorking).ProcessReplyDouble();
            }
        }

        public void SetET128Reference(int channel, string debugString)
        {
            if (!ET128Mode)
            {
                DebugAssertError.Assert0("This call is not supported with Normal mode  - SetET128Reference");
                return;
            }

            lock (mSerialBlocker)
            {
                ver = new ET128Reference(channel);
                controller.SetCommand(ref ver, out mCommandsWorking);
                CheckstatusOK();
            }
        }

        public int GetET128Reference(string debugString)
        {
            if (!ET128Mode)
            {
                DebugAssertError.Assert0("This call is not supported with Normal mode  - GetET128Reference");
                return -1;
            }

            lock (mSerialBlocker)
            {
                ver = new ET128Reference(-1);
                return controller.GetCommand(ref ver, out mCommandsWorking).ProcessReplyInt();
            }
        }

        public void SetHeadgain(int channel, bool gain, string debugString)
        {
            if (ET128Mode)
            {
                DebugAssertError.Assert0("This call is not supported with Normal mode  - SetHeadgain");
                return;
            }

            lock (mSerialBlocker)
            {
                ver = new HeadGain(chanPlus(channel), chanList.MoreThanOneChannel, gain);

                controller.SetCommand(ref ver, out mCommandsWorking).ProcessReplyBoolean();
                CheckstatusOK();
            }
        }

        public bool GetHeadgain(int channel, string debugString)
        {
            if (ET128Mode)
            {
                DebugAssertError.Assert0("This call is not supported with Normal mode  - GetHeadgain");
                return false;
            }

            lock (mSerialBlocker)
            {
                ver = new HeadGain(chanPlus(channel), chanList.MoreThanOneChannel, false);
                return controller.GetCommand(ref ver, out mCommandsWorking).ProcessReplyBoolean();
            }
        }

        /// <summary>
        /// Maps gain to range: f6 becomes V5, f9 becomes V05, and every other value becomes V005.
        /// The channel type comes from LookupChannel with the one-based number.
        /// </summary>
        public void SetGain(int channel, GainValueE gain, string debugString)
        {
            Range.RangeE valtemp;
            switch (gain)
            {
                case GainValueE.f6:
                    valtemp = Range.RangeE.V5;
                    break;
                case GainValueE.f9:
                    valtemp = Range.RangeE.V05;
                    break;
                default:
                    valtemp = Range.RangeE.V005;
                    break;
            }

            lock (mSerialBlocker)
            {
                ver = new Range(chanPlus(channel), chanList.MoreThanOneChannel,
                    chanList.LookupChannel(chanPlus(channel)).ChannelType, valtemp);
                var ret = (controller.SetCommand(ref ver, out mCommandsWorking) as
                    Range).ProcessReplyRange();

                // The range echoed in the reply must match the one requested; this is checked only
                // while the link is up.
                if (CheckstatusOK())
                    DebugAssertError.Assert(valtemp == ret);
            }
        }

        public GainValueE GetGain(int channel)
        {
            lock (mSerialBlocker)
            {
                // Reverses the SetGain mapping (V5 to f6, V05 to f9, V005 to f12); a reply that
                // matches none of these leaves the default f6.
                var gain = GainValueE.f6;

                ver = new Range(chanPlus(channel), chanList.MoreThanOneChannel,
                    chanList.LookupChannel(chanPlus(channel)).ChannelType, Range.RangeE.V5);
                var ret = (controller.GetCommand(ref ver, out mCommandsWorking) as Range).ProcessReplyRange();

                switch (ret)
                {
                    case Range.RangeE.V5:
                        gain = GainValueE.f6;
                        break;
                    case Range.RangeE.V05:
                        gain = GainValueE.f9;
                        break;
                    case Range.RangeE.V005:
                        gain = GainValueE.f12;
                        break;
                }

                return gain;
            }
        }

        public void SetOptionFilter(int channel, int filterNum, string debugString)
        {
            lock (mSerialBlocker)
            {
                // 1 gives f1, 10 gives f10 and FilterOFF gives fOFF; any other number, such as 5,
                // falls back to f1.
                var valt = Filter.FilterE.f1;
                if (filterNum == 1)
                    valt = Filter.FilterE.f1;
                else if (filterNum == 10)
                    valt = Filter.FilterE.f10;
                else if (filterNum == FilterOFF)
                    valt = Filter.FilterE.fOFF;

                ver = new Filter(chanPlus(channel), chanList.MoreThanOneChannel, valt);
                var ret = (controller.SetCommand(ref ver, out mCommandsWorking) as
                    Filter).ProcessReplyFilter();

                if (CheckstatusOK())
                    DebugAssertError.Assert(valt == ret);
            }
        }

        public int GetOptionFilter(int channel)
        {
            lock (mSerialBlocker)
            {
                ver = new Filter(chanPlus(channel), chanList.MoreThanOneChannel, Filter.FilterE.f1);
                var ret = (controller.GetCommand(ref ver, out mCommandsWorking) as
                    Filter).ProcessReplyFilter();

                // f1 maps to 1 and f10 maps to 10; every other reply, including fOFF, is reported
                // as FilterOFF.
                if (ret == Filter.FilterE.f1)
                    return 1;
                if (ret == Filter.FilterE.f10)
                    return 10;
                return (int)FilterOFF;
            }
        }

        public void ConnectUsb(){}

        /// <summary>
        /// Runs on the thread StartSampling creates and reads one sample from mRecordedChan.
        /// mResultSet is set only if the link is still up afterwards. The callback fires after the
        /// lock is released, even when the read threw.
        /// </summary>
        public void WorkThreadFunction()
        {
            lock (mSerialBlocker)
                try
                {
                    Thread.Sleep(5);
                    ver = new GetOneSample(chanList, mRecordedChan);
                    var res = controller.GetCommand(ref ver, out mCommandsWorking).ProcessReplyDouble();

                    mResultSet = CheckstatusOK();

                    mResult = res;
                }
                catch (Exception)
                {
                    // assumer :(
                }

            if (mCallBack != null)
                mCallBack();
        }

        /// <summary>
        /// Stores the callback and the one-based channel, pauses the caller for 200 ms, then starts
        /// a new foreground thread for the single read.
        /// </summary>
        public void StartSampling(int c4dChan, int speedIndex, int numSam, CallBackWhenDone callBack)
        {
            mCallBack = callBack;
            mRecordedChan = chanPlus(c4dChan);
            Thread.Sleep(200);
            var t = new Thread(WorkThreadFunction);
            t.Start();
        }

        public void CollectSamples(int c4dChan, short speedIndex, int numSam, CallBackWhenDone callBack)
        {
            StartSampling(c4dChan, speedIndex, numSam, callBack);
        }

        public string GetHeadInfo(int channel, string debugString)
        {
            lock (mSerialBlocker)
            {
                ver = new C4DHeadInfo(chanPlus(channel));
                // C4DHeadInfo is the command type Controller gives the shortest wait: one retry
                // step of 0.5 s.
                return controller.GetCommand(ref ver, out mCommandsWorking).ProcessReplyString();
            }
        }

        public double Zero(int chan, string debugString)
        {
            lock (mSerialBlocker)
            {
                TraceString(debugString);

                ver = new OffsetAuto(chanPlus(chan), chanList.MoreThanOneChannel);
                // OffsetAuto is sent in its set form; the reply is returned only if the link is
                // still up, otherwise 0.
                var res = controller.SetCommand(ref ver, out mCommandsWorking).ProcessReplyDouble();

                if (!CheckstatusOK())
                    return 0;
                return res;
            }
        }

        public ulong NumberOfOffsetSteps(int channel)
        {
            return 0;
        }

        public void UpdateFE(int channel, bool onlyIfSampling)
        {
        }

        /// <summary>
        /// Reads amplitude, frequency and head gain into fields for RestoreState, stopping early if
        /// the link fails. The amplitude cast truncates, so 12.7 is stored as 12.
        /// </summary>
        public void SaveDeviceState(int channel)
        {
            lock (mSerialBlocker)
            {
                ver = new Excite(chanPlus(channel), chanList.MoreThanOneChannel, 0);
                mAmp = (int)controller.GetCommand(ref ver, out mCommandsWorking).ProcessReplyDouble();

                if (!CheckstatusOK())
                    return;

                ver = new Frequency(0);
                mFreq = controller.GetCommand(ref ver, out mCommandsWorking).ProcessReplyDouble();

                ver = new HeadGain(chanPlus(channel), chanList.MoreThanOneChannel, false);

                if (!CheckstatusOK())
                    return;

                mSaveHeadGain = controller.GetCommand(ref ver, out mCommandsWorking).ProcessReplyBoolean();
                CheckstatusOK();
            }
        }

        /// <summary>
        /// Writes back the saved amplitude, frequency and head gain, then sets gain to f6 rather
        /// than any saved value. In ET128 mode the amplitude and head-gain setters return without
        /// sending anything.
        /// </summary>
        public void RestoreState(int channel)
        {
            lock (mSerialBlocker)
            {
                if (!CheckstatusOK())
                    return;

                SetAmplitude(channel, mAmp, "");
                SetFrequency(channel, mFreq, "");
                SetHeadgain(channel, mSaveHeadGain, "");
                SetGain(channel, GainValueE.f6, "RestoreState");
            }
        }

        public void DisConnectUsb()
        {
            // Turns the prompt back on, undoing the Prompt(false) from SetUpComPort, and pauses 50
            // ms before closing the port.
            ver = new Prompt(true);
            controller.SetCommand(ref ver, out mCommandsWorking);
            Thread.Sleep(50);
            controller.Disconnect();
        }

        public List<C4DSharedStruct> GetListOfDevices()
        {
            return controller?.GetDeviceList();
        }

        public bool TurnBufferOn(bool buffOn)
        {
            return controller.TurnBufferOn(buffOn);
        }

        public string GetBuffer()
        {
            return controller.GetBuffer();
        }

        public HardWareDetailsI GetHardWareDetails()
        {
            return null;
        }
    }

    /// <summary>
    /// Holds an info string plus settable hardware properties. MainsSupported, SupportAnalogOutput
    /// and AmIThisECorder always report false.
    /// </summary>
    public class SerialDetails : HardWareDetailsI
    {
        private readonly string mInfo;

        public SerialDetails(string info)
        {
            mInfo = info;
        }

        public string InfoString()
        {
            return mInfo;
        }

        #region Properties

        public int kKeyADCPerChannelID { get; set; }
        public int kKeyUSBSpeedID { get; set; }
        public int ROMVers { get; set; }
        public int ROMSubvers { get; set; }
        public int Mains { get; set; }
        public bool MainsSupported => false;
        public int CpuClock { get; set; }
        public int TotalRAM { get; set; }
        public int TimeUnit { get; set; }

        public string CpuKind { get; set; }
        public string BoxType { get; set; }
        public string BoxName { get; set; }
        public int LastFESelectID { get; set; }
        public bool CanDisableUSB2ID { get; set; }

        public bool AmIThisECorder(string eCoder)
        {
            return false;
        }

        public string EnablerFile()
        {
            return "";
        }

        public bool SupportAnalogOutput => false;

        #endregion
    }

}
