/*
 * Provides the base dialog for viewing and adjusting one hardware input channel, with a live
 * readout while it samples. The constructors set a default gain, compression rate and a form
 * timer, and the storage overload caches the device interface. While sampling, a device callback
 * queues the selected channel's values into a thread-safe buffer, and each timer tick hands off to
 * the overridable chart hook only when values are waiting. UpdateHardWare pushes front-end
 * settings and restarts sampling if it was running on entry. Channel navigation either applies
 * changes and switches in place, or closes with Retry and names the next channel in
 * nextWindow2Load.
 */
using System;
using System.Windows.Forms;
using InterfaceFactoryNS;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.HardWare;
using LanguageSupportNS;
using HardWareSettings;
using ManagementLayerNS.Channel_Management;
using ralviVoUsbEngine.Sampling;
using RalvivoCommon;
using DataStore.Utilitys;
using QuickSetSettings = InterfaceFactoryNS.QuickSetSettings;

namespace ManagementLayerNS.UserInterface.HardWareDialogs.InputAmplifier
{
    public class InputAmplifierBase : DialogBaseClass
    {
        /// <summary>
        /// SetCompressionRate steps through these members by their integer values, from C16_1 at 0
        /// to C1_16 at 8, so reordering or adding members changes both the stepping and its bounds
        /// check.
        /// </summary>
        public enum CompressionRateE
        {
            C16_1,
            C8_1,
            C4_1,
            C2_1,
            C1_1,
            C1_2,
            C1_4,
            C1_8,
            C1_16
        }

        public GainValue CurrentInPutGain { get; set; }

        protected CompressionRateE mCompressionRate;

        /// <summary>
        /// Starts unconnected; the navigation methods move it, and every device call and the
        /// callback's channel filter use it.
        /// </summary>
        protected HardwareClientChannelIndex mHardwareChan = HardwareClientChannelIndex.HWChannelNotConnected;
        protected IManagementObjectCollection mManagementObject;
        protected DeviceInterfaceV2I mEDAQDevice;
        protected ChannelCoordinatorI mChannelCoordinator;
        protected IHardWareChannelArray mHardWareChannelArray;
        
        /// <summary>
        /// True only between a successful StartSampling and the next StopSampling; UpdateHardWare
        /// reads it to decide whether to restart.
        /// </summary>
        protected bool mSampling;

        /// <summary>
        /// Filled by DataReceived_CallBack and tested for emptiness by the timer tick before the
        /// chart hook runs.
        /// </summary>
        protected ThreadSafeQueue<double> mDataBuffer = new ThreadSafeQueue<double>();

        /// <summary>
        /// Set by GoLeftEvent and GoRightEvent just before the dialog closes with Retry, so the
        /// caller can open the dialog for that channel.
        /// </summary>
        public HardwareClientChannelIndex nextWindow2Load { get; protected set; }

        public InputAmplifierBase()
        {
            CurrentInPutGain = new GainValue(GainValueE.Gain_x5);
            SetupUI(DialogStyeE.FixedSingleE);

            mCompressionRate = CompressionRateE.C1_1;
            // A Windows Forms timer raises Tick on the UI thread; it stays disabled until
            // StartSampling enables it.
            GraphTimer = new Timer();
            GraphTimer.Tick += new EventHandler(SampleTimer_Tick);
        }

        public InputAmplifierBase ( IManagementObjectCollection storage ) : this ()
        {
            mManagementObject = storage;

            mEDAQDevice = mManagementObject.IeCorderLayer.DeviceInterfaceI();
        }

        private void DataReceived_CallBack ( CallBackType type, DataReceivedEventArgs data )
        {
            // Null data and blocks for any other channel are dropped, so the buffer holds only the
            // selected channel's values.
            if (data != null && data.Chan == mHardwareChan.Value)
            {
                foreach (double v in data.Values)
                {
                    mDataBuffer.Enqueue(v);
                }
            }
        }

        private readonly Timer GraphTimer;

        private void SampleTimer_Tick(object sender, EventArgs e)
        {
            // Skips the chart hook on ticks where no new values have arrived.
            if (mDataBuffer.IsEmpty)
                return;

            UpdateChartWithData();
        }

        protected void SaveSettings()
        {
            if (mChannelCoordinator != null)
                mChannelCoordinator.SaveHardWareSettingsOnOpening();
        }

        public void UpdatedCurrentValue(double rawValue, Label valueText, GainValue gain, Label debug = null)
        {
            // Without channel units, scale 1 and offset 0 show the raw value unchanged with "?" as
            // units; with scale 2 and offset 0.5, a raw 3 becomes 6.5.
            float scale = 1, offset = 0;

            IVirtualUnits chanUnits = this.GetChannelUnits();

            string units = "?";
            if (chanUnits != null && chanUnits.BaseUnits != null)
            {
                chanUnits.BaseUnits.GetScaleAndOffset(out scale, out offset);
                units = chanUnits.BaseUnits.UnitsName;
            }

            valueText.Text = mChannelCoordinator.ConvertNumber(gain, offset + scale * rawValue, units);
            

            if (debug != null)
                debug.Text = "";
        }

        protected virtual UpdateReturnCodes UpdateHardWare(UpdateCodes updateCodes)
        {
            // The amplifier-specific code is handled exactly like a general settings change.
            if (updateCodes == UpdateCodes.InputAmpSettingChanged)
                updateCodes = UpdateCodes.SettingHaveChanged;

            // Snapshot taken before any stop, so both the restart decision and the returned code
            // reflect the state on entry.
            bool sampling = mSampling;

            UpdateReturnCodes result = UpdateReturnCodes.WasNotSampling;

            if (sampling)
                result = UpdateReturnCodes.WasSampling;

            // Real-time settings are pushed without stopping sampling, and the return code reports
            // the update rather than the sampling state.
            if (updateCodes == UpdateCodes.RealTimeSettingsChanged)
            {
                mManagementObject.IeCorderLayer.DeviceInterfaceI().SamplingInterface.Frontend_Update_RealTimeSettings(mHardwareChan);
                Frontend_Update();
                return UpdateReturnCodes.RealTimeSettingsUpdated;
            }

            // Sampling is stopped first so the front end is updated with sampling off, then units
            // are refreshed and sampling restarts only if it ran on entry.
            if (updateCodes == UpdateCodes.SettingHaveChanged)
            {
                if (mSampling)
                    StopSampling();
                Frontend_Update();
                SetupUnits();
                if (sampling)
                    StartSampling();
            }
            else if (updateCodes == UpdateCodes.StopSampling)
            {
                if (mSampling)
                    StopSampling();
            }
            else if (updateCodes == UpdateCodes.StartSampling)
            {
                if (!mSampling)
                    StartSampling();
            }

            // Any other code changes nothing but still reports whether sampling was running.
            return result;
        }

        protected virtual void SavingCurrentState()
        {
        }

        protected void OK_Clicked_ApplyChanges()
        {
            // The hook runs first so a subclass can store its state before units are read below.
            SavingCurrentState();

            // Each virtual channel fed by this hardware channel gets the current units in the
            // default settings record plus a graph-invalid message; nothing happens when none is
            // connected.
            VirtualChannelArray v = mManagementObject.StoragetLayer.GetMasterDataStore().WhatisConectedToHardWareChannel(mHardwareChan);
            if (v != null)
            {
                for (int vCount = 0; vCount < v.VirtualChannelCount(); vCount++)
                {
                    RecordVChannelIndex chan = new RecordVChannelIndex(RecordIndex.DefaultSettingsRecord, v.GetChanAtIndex(vCount), 0);
                    this.mManagementObject.GetDocumentQuickSet.SetUnitsForVirtualChannel(chan, this.GetChannelUnits());
                    EventMessageV2 msg = new EventMessageV2(ClassId.PowerLabMessageE, // send to the frontend
                                           ClassId.ManagementLayerE,
                                           RalvivoThreadsV2.CurrentThread,
                                           MessageId.GraphInvalidE,
                                           PayLoadType.RecordChannel,
                                           chan, PayLoadType.None, null);
                    NotificationCenterV2.GetNc().RegisterEvent(msg);
                }
            }

            
        }

        protected void StartSampling()
        {
            // When the hardware is not ready nothing changes: the timer stays off and mSampling
            // stays false, so callers asking for a start get no sampling.
            if (this.mManagementObject.IeCorderLayer.RunningSettings.IsHardWareReadyToSample)
            {
                this.mManagementObject.IeCorderLayer.StartRecordingInputAmplifier(mHardwareChan, DataReceived_CallBack);

                GraphTimer.Enabled = true;
                mSampling = true;
                StartSamplingUI();
            }
        }
        

        public virtual void StartSamplingUI()
        {
        }

        protected void Frontend_Update()
        {
            // The current sampling flag is passed along; inside a settings change it is false here
            // because sampling was just stopped.
            this.mManagementObject.IeCorderLayer.DeviceInterfaceI().SamplingInterface.Frontend_Update(mHardwareChan, mSampling);
            // Stimulator settings are re-sent only when an analog output interface exists and the
            // stimulator helper is enabled.
            if (this.mManagementObject.IeCorderLayer.DeviceInterfaceI().AnalogOutputInterface != null && InterfaceFactoryNS.QuickSetSettings.OutPut_StimularSettings.Helper_Stimulator_Enabled)
            {
                
                this.mManagementObject.IeCorderLayer.DeviceInterfaceI().AnalogOutputInterface.Analog_Update_StimulatorSettings(QuickSetSettings.StimulatorFlagsE.Default);
            }
        }

        protected void StopSampling()
        {
            // No check of mSampling here; the callers in UpdateHardWare test it before calling.
            mManagementObject.IeCorderLayer.StopRecordingInputAmplifier(mHardwareChan);
            GraphTimer.Enabled = false;
            mSampling = false;
            StopSamplingUI();
        }

        public virtual void StopSamplingUI()
        {
        }

        protected void GoLeftButtonClick()
        {
            this.OK_Clicked_ApplyChanges();
            // Changes are applied to the current channel before moving, and the dialog stays open
            // and refreshes instead of closing as GoLeftEvent does.
            mHardwareChan = mHardWareChannelArray.GoBackOne(mHardwareChan);
            UpdateDialog();
        }

        protected void GoRightButtonClick()
        {
            this.OK_Clicked_ApplyChanges();
            mHardwareChan = mHardWareChannelArray.GoForwardOne(mHardwareChan);
            UpdateDialog();
        }

        public virtual void SetupUnits()
        {
        }

        public virtual void UpdateChartWithData()
        {
        }

        public virtual void UpdateDialog()
        {
        }

        protected void CompressionRateDownButtonClick()
        {
            // Passing true raises the integer value, moving toward C1_16.
            mCompressionRate = SetCompressionRate(mCompressionRate, true);
        }

        public virtual void UpdateCompressionRate(CompressionRateE Current)
        {
        }

        protected CompressionRateE SetCompressionRate(CompressionRateE Current, bool faster)
        {
            // From C1_1 (4) a faster step gives 5, C1_2; from C1_16 (8) it gives 9, which is out
            // of range, so Current is returned and the hook is not called.
            int compressionRate = (int)Current;
            if (faster)
                compressionRate++;
            else
                compressionRate--;
            if (compressionRate < 0 || compressionRate > 8)
                return Current;
            UpdateCompressionRate((CompressionRateE)compressionRate);
            return (CompressionRateE)compressionRate;
        }

        /// <summary>
        /// Returns f times 25 and sets xGraphSpace to 1/f: C1_1 gives f 4, returning 100 with
        /// spacing 0.25, and C16_1 gives f 64, returning 1600 with spacing 1/64. The initial 0.1
        /// spacing is always overwritten, and values outside the enum fall back to the 1:1 case.
        /// </summary>
        protected long GetCompressionSampleRateRate(CompressionRateE rate, out string label, out float xGraphSpace)
        {
            float f = 0.0f;
            xGraphSpace = 0.1f;
            switch (rate)
            {
                case CompressionRateE.C1_16:
                    f = 0.25f;
                    label = "x16";
                    break;

                case CompressionRateE.C1_8:
                    f = 0.5f;
                    label = "x8";
                    break;

                case CompressionRateE.C1_4:
                    f = 1.0f;
                    label = "x4";
                    break;

                case CompressionRateE.C1_2:
                    f = 2.0f;
                    label = "x2";
                    break;

                case CompressionRateE.C1_1:
                    f = 4.0f;
                    label = "1:1";
                    break;

                case CompressionRateE.C2_1:
                    f = 8.0f;
                    label = "2:1";
                    break;

                case CompressionRateE.C4_1:
                    f = 16.0f;
                    label = "4:1";
                    break;

                case CompressionRateE.C8_1:
                    f = 32.0f;
                    label = "8:1";
                    break;

                case CompressionRateE.C16_1:
                    f = 64.0f;
                    label = "16:1";
                    break;

                default:
                    f = 4.0f;
                    label = "1:1";
                    break;
            }

            xGraphSpace = (1.0f / f);
            return (long)(f * 25.0f);
        }

        /// <summary>
        /// The base returns null, so UpdatedCurrentValue shows raw values with "?" and
        /// OK_Clicked_ApplyChanges passes null units for each virtual channel.
        /// </summary>
        public virtual IVirtualUnits GetChannelUnits()
        {
            return null;
        }

        /// <summary>
        /// Takes one step first, then keeps stepping while ValidRange(8) holds until a channel
        /// whose settings report it enabled; if stepping leaves that range it returns
        /// HWChannelNotConnected.
        /// </summary>
        private HardwareClientChannelIndex FindNextValidChannel(HardwareClientChannelIndex mHardwareChan,bool up)
        {
            if (up)
                mHardwareChan.ForwardOne();
            else
                mHardwareChan.BackOne();

            while (mHardwareChan.ValidRange(8))
            {

                HardWareSettings.ChannelSettings set = new HardWareSettings.ChannelSettings();
                if (set.GetChannelEnabled(mHardwareChan))
                    return mHardwareChan;

                if (up)
                    mHardwareChan.ForwardOne();
                else
                    mHardwareChan.BackOne();
            }
            return HardwareClientChannelIndex.HWChannelNotConnected;
        }

        protected void GoLeftEvent()
        {
            HardwareClientChannelIndex next = FindNextValidChannel(mHardwareChan , false);

            // The assert reports a failed search, but execution continues and the dialog still
            // closes with nextWindow2Load set to not connected.
            if (next== HardwareClientChannelIndex.HWChannelNotConnected )
                DebugAssertError.Assert0("GoLeftEvent :Bad index " + mHardwareChan.Value.ToString());

            // Retry, rather than OK or Cancel, tells the caller to reopen the dialog for
            // nextWindow2Load.
            this.DialogResult = DialogResult.Retry;
            nextWindow2Load = next;
            Close();
        }

        protected void GoRightEvent()
        {
            HardwareClientChannelIndex next = FindNextValidChannel(mHardwareChan, true);

            if (next == HardwareClientChannelIndex.HWChannelNotConnected)
                DebugAssertError.Assert0("GoRightEvent :Bad index " + mHardwareChan.Value.ToString());

            this.DialogResult = DialogResult.Retry;
            nextWindow2Load = next;
            Close();
        }

    }
}
