/*
 * Shows a live rolling chart of one hardware input channel next to a settings control chosen for
 * that channel's front-end type, and lets the user step between active hardware channels. Each
 * public constructor chains to the first, which builds the controls. It then sets mHardwareChan
 * and runs SetUp, which prepares the chart and units, builds the front-end control through
 * UpdateDialog, and starts sampling. The sampling state, data buffer, compression rate and device
 * fields used throughout are inherited from InputAmplifierBase. Cancel plays back the
 * coordinator's hardware settings, while OK hands off to the base class to apply the changes.
 */
using System;
using System.Windows.Forms;

using ManagementLayerNS.UserInterface.ChannelPannel;
using InterfaceFactoryNS;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.HardWare;
using ManagementLayerNS.Channel_Management;
using RalvivoCommon;


namespace ManagementLayerNS.UserInterface.HardWareDialogs.InputAmplifier
{
    public partial class InputAmplifier : InputAmplifierBase
    {
        /// <summary>
        /// Only builds the controls and sets the chart's display mode; it picks no channel and
        /// starts no sampling, so the other two constructors chain here and then call SetUp.
        /// </summary>
        public InputAmplifier(IManagementObjectCollection storage)
            : base(storage)
        {
            InitializeComponent();
            simpleChannelPannel1.UpdateDisplayMode(DisplayModeE.InputAmplifierE);
        }
        public InputAmplifier(IManagementObjectCollection storage, HardwareClientChannelIndex hardChan)
            : this(storage)
        {
            // mHardwareChan has to be set before SetUp, because SetUp and UpdateDialog read it for
            // units, front-end type and navigation limits.
            mHardwareChan = hardChan;
            SetUp(RecordVChannelIndex.Default);
        }

        public InputAmplifier(IManagementObjectCollection storage, VirtualChannelIndex openFromChannel)
            : this(storage)
        {
            // Indexes the virtual channel inside the default-settings record (sub-index 0); the
            // hardware channel to show is read from that channel's HardWareChannelNumber.
            RecordVChannelIndex tempIndex = new RecordVChannelIndex(RecordIndex.DefaultSettingsRecord, openFromChannel, 0);
            DebugAssertError.Assert(mManagementObject.StoragetLayer.GetDefaultSettingsChannel(tempIndex.Channel) != null);
            mHardwareChan = mManagementObject.StoragetLayer.GetDefaultSettingsChannel(tempIndex.Channel).HardWareChannelNumber;
            SetUp(tempIndex);
        }

        

        /// <summary>
        /// Order matters here: the coordinator and the active-channel array must exist before
        /// UpdateDialog uses them to enable the Go buttons, and sampling starts only after the
        /// chart, panel and units are ready.
        /// </summary>
        private void SetUp(RecordVChannelIndex rChan)
        {
            /// Build array of the active HW channels
            mChannelCoordinator = new ChannelCoordinator(mManagementObject, RecordIndex.DefaultSettingsRecord);
            mHardWareChannelArray = mChannelCoordinator.GetActiveHardWareChannels();

            IVirtualUnits virtualUnits = new VirtualUnits();
            IHardwareUnits hardWareUnits;
            hardWareUnits = mManagementObject.IeCorderLayer.HardWareSelector.GetDeviceInterface().HardwareCapabilitiesInterface.ChannelHardWareUnits(mHardwareChan);
            virtualUnits.BaseUnits = hardWareUnits;
            /// Send a null to ChannelSettings here as we are coming here from the chart
            /// and we want to use the current channel settings.
            simpleChannelPannel1.UpdateChannelState(null, mManagementObject, new VirtualUnits(), rChan, null, DisplayModeE.InputAmplifierE);
            // The channel state was just given an empty VirtualUnits; SetupUnits below replaces it
            // with units based on the channel's hardware units.
            simpleChannelPannel1.SetUpNewGraphForInputAmplifier();
            simpleChannelPannel1.HideControlPannel();
            // Sets the compression buttons and the scale label from the current mCompressionRate.
            UpdateCompressionRate(mCompressionRate);
            UpdateDialog();
            SetupUnits();
            
            // Data only begins arriving here, after the chart and units are set up for it.
            StartSampling();
        }

        private void UpdateGraph()
        {
            UpdateChartWithData();
        }

        /// <summary>
        /// The settings object is picked from the front-end type of mHardwareChan.
        /// </summary>
        private HardWareSettings.ChannelSettings Setting(HardwareClientChannelIndex hChan)
        {
            return HardWareSettings.ChannelSettings.Settings(getFrontEndType());
        }


        public override void StartSamplingUI()
        {
            HardWareSettings.ChannelSettings hwSettings = Setting(mHardwareChan);
            StartStopButton.Image = ManagementLayerNS.Properties.Resources.PauseRecording;
            // The gain is read each time sampling starts, and UpdateChartWithData uses it when
            // showing the current value.
            CurrentInPutGain = hwSettings.GetGainValue(this.mHardwareChan);
        }

        public override void StopSamplingUI()
        {
            StartStopButton.Image = ManagementLayerNS.Properties.Resources.PlayLeft;
        }

        private FrontEndType getFrontEndType()
        {
            // With no device, the type is reported as NotConected, and UpdateDialog then falls
            // through to the InputAmp_ecorder control.
            if (mEDAQDevice == null)
                return FrontEndType.NotConected;
            return mEDAQDevice.HardwareCapabilitiesInterface.GetChannelType(mHardwareChan);
        }

        public override void UpdateDialog()
        {
            SaveSettings();

            // Remembers whether sampling was running, so that it resumes after the front-end
            // control is rebuilt only if it had been on before.
            bool mWasSampling = mSampling;
            if (mSampling)
            {
                StopSampling();
            }
            //// Update our input name
            InputName.Text = "Input: " + (this.mHardwareChan.Value + 1).ToString();

            //// The needs of the input amplifiers are different from each FrontEndType,
            //// so we have a UserControl (InputAmp_C4D, InputAmp_ecorder, pod controls) for each FET.
            //// Instantiate the proper one for our FET, passing it the HW device it needs.
            FrontEndType fet = getFrontEndType();

            /// Update the InputName:  Use the hardware drivers Input Name if we can get it.
            /// otherwise use the HardWareChannelIndex. (Channel 1 etc..)
            if (mManagementObject.IeCorderLayer.HardWareSelector.GetDeviceInterface() != null &&
                mManagementObject.IeCorderLayer.HardWareSelector.GetDeviceInterface().HardwareCapabilitiesInterface != null)
            {
                // When the driver gives an input name, it replaces the default text; hardware
                // channel 0, for example, shows as the driver's name followed by ":1".
                DriverCapabilitiesI driverCapabiltites = 
                    mManagementObject.IeCorderLayer.HardWareSelector.GetDeviceInterface().HardwareCapabilitiesInterface.GetDriverCapabilities(mHardwareChan);
                if (driverCapabiltites != null)
                {
                    InputName.Text = driverCapabiltites.GetInputName() + ":" +
                                     mHardwareChan.ReturnZero2OneIndex().Value.ToString();
                }
            }

            // Each branch clears FrontEndPanel before adding, so the panel holds at most one
            // front-end control at a time.
            if (fet == FrontEndType.C4DDevice)
            {
                FrontEndPanel.Controls.Clear();
                FrontEndPanel.Controls.Add(new ManagementLayerNS.UserInterface.HardWareDialogs.InputAmplifier.InputAmp_C4D(
                    this.mEDAQDevice, mHardwareChan, UpdateHardWare, this.mManagementObject));
            }
            else if (fet == FrontEndType.IsoPod)
            {
                ralviVoUsbEngine.Device.Pods.PodControlsNS.UICode.PodControls pod;
                // EcorderCallBackForPod is handed to the pod control, so that pod setting changes
                // reach UpdateHardWare.
                pod = new ralviVoUsbEngine.Device.Pods.PodControlsNS.UICode.PodControls(EcorderCallBackForPod);

                FrontEndPanel.Controls.Clear();

                /// Get the connected iso pod device and if we have one
                /// ask it to setup our UserInterface Control.
                PodHardwareI isopod = mEDAQDevice.HardwareCapabilitiesInterface.Pod_Device_GetDevice(mHardwareChan);
                // If no pod device is found on this channel, the panel stays empty.
                if (isopod != null)
                {
                    ralviVoUsbEngine.Device.Pods.PodControlsNS.IsoPodManager podManager =
                        isopod.PodEeprom() as ralviVoUsbEngine.Device.Pods.PodControlsNS.IsoPodManager;
                    podManager.SetUpUi(pod);
                    FrontEndPanel.Controls.Add(pod);
                    FrontEndPanel.Refresh();
                }   
            }
            else
            {
                FrontEndPanel.Controls.Clear();
                FrontEndPanel.Controls.Add(new ManagementLayerNS.UserInterface.HardWareDialogs.InputAmplifier.InputAmp_ecorder(
                    this.mEDAQDevice, mHardwareChan, UpdateHardWare, this.mManagementObject));
            }
            if (mEDAQDevice != null)
                mEDAQDevice.HardwareCapabilitiesInterface.InputAnalogCount();

            //// Buttons to go right, and left are disabled of we are at the limits.
            GoLeftButton.Enabled = !mHardWareChannelArray.FirstHardWareChannel(mHardwareChan);
            GoRightButton.Enabled = !mHardWareChannelArray.LastHardWareChannel(mHardwareChan);

            if (mWasSampling)
            {
                StartSampling();
            }
        }

        private void MyCancelButton_Click(object sender, EventArgs e)
        {
            // The form is closed first, and then the coordinator's hardware settings are played
            // back.
            this.Close();
            if (mChannelCoordinator != null)
            {
                mChannelCoordinator.PlayBackHardWareSettings();
            }
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            // The dialog result is set to OK and the changes are applied by the base class after
            // Close has been called.
            this.Close();
            this.DialogResult = DialogResult.OK;
            OK_Clicked_ApplyChanges();
        }

        public override IVirtualUnits GetChannelUnits()
        {
            return simpleChannelPannel1.ChannelUnits;
        }

        //
        // Update the Graph for Input Amplifiers
        // Change the scale as necessary
        // Graph is always a strip chart.
        //
        public override void UpdateChartWithData()
        {
            // The sample rate returned below accounts for the compression setting, and it is the
            // rate given to the rolling chart along with the buffer.
            System.Windows.Forms.DataVisualization.Charting.Chart graph = simpleChannelPannel1.GetChart();

            string scaleText;
            float compressionFactor;
            /// Get the scale text and the compression factor
            /// based on the Current compression rate setting
            /// Compression works on the SAMPLE rate not the actual hardware sample rate.
            long OutGoingHardwareSampleRate = GetCompressionSampleRateRate(mCompressionRate,
                                                                            out scaleText,
                                                                            out compressionFactor);

            // The current-value label is updated from the buffer's latest value and the gain read
            // at sampling start only when the buffer holds data, but the chart still receives the
            // buffer either way.
            if (mDataBuffer.IsEmpty == false)
            {
                UpdatedCurrentValue(mDataBuffer.Peak(), currentValueLabel, CurrentInPutGain, null);
            }
            // Add mDataBuffer to Chart
            simpleChannelPannel1.AddDataRollingChart(mDataBuffer, OutGoingHardwareSampleRate, simpleChannelPannel1.ChannelUnits);
            simpleChannelPannel1.ScaleGraphForInputAmplifier(graph, simpleChannelPannel1.ChannelUnits);
        }

        private void StartStopButton_Click(object sender, EventArgs e)
        {
            // The button toggles sampling; StartSamplingUI and StopSamplingUI swap its image
            // between pause and play.
            if (mSampling == false) StartSampling();
            else StopSampling();
        }

        //
        // Up is more compression
        // Down is less compression
        public override void UpdateCompressionRate(CompressionRateE Current)
        {
            // C16_1 and C1_16 are the two ends of the compression range, so at C16_1 Up is
            // disabled and at C1_16 Down is disabled.
            CompressionRateUpButton.Enabled = Current != CompressionRateE.C16_1;
            CompressionRateDownButton.Enabled = Current != CompressionRateE.C1_16;
            string text = "";
            float factor;
            // Only the scale text is needed here; the factor is discarded.
            GetCompressionSampleRateRate(Current, out text, out factor);
            ScaleLabel.Text = text;
        }


        private void CompressionRateDownButton_Click(object sender, EventArgs e)
        {
            // Down is handled by the base class's CompressionRateDownButtonClick.
            CompressionRateDownButtonClick();
        }

        private void CompressionRateUpButton_Click(object sender, EventArgs e)
        {
            // Up passes false to SetCompressionRate and stores the rate it returns.
            this.mCompressionRate = SetCompressionRate(mCompressionRate, false);
        }

        
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Sampling is stopped before the base closing logic runs.
            if (this.mSampling)
            {
                StopSampling();
            }
            base.OnFormClosing(e);
        }

        protected void GoLeftButton_Click(object sender, EventArgs e)
        {
            // Channel stepping is handled by the base class's GoLeftEvent and GoRightEvent.
            GoLeftEvent();
        }

        protected void GoRightButton_Click(object sender, EventArgs e)
        {
            GoRightEvent();
        }
        //
        // Called by ECORDER POD (from within ralviVoUsbEngine)
        // When the user changes any of the settings.
        //
        private bool EcorderCallBackForPod(bool start)
        {
            // Any pod settings change is reported as SettingHaveChanged; the start argument is
            // ignored and true is always returned.
            UpdateHardWare(UpdateCodes.SettingHaveChanged);
            return true;
        }


        public override void SetupUnits()
        {
            //// !! Warning:
            //// Channel Scale units are based off channel hardware units
            IVirtualUnits virtualUnits = new VirtualUnits();
            IHardwareUnits hardWareUnits;
            // Rebuilds the channel units from the hardware units of mHardwareChan, and
            // GetChannelUnits returns that same object from the panel.
            hardWareUnits = mManagementObject.IeCorderLayer.HardWareSelector.GetDeviceInterface().HardwareCapabilitiesInterface.ChannelHardWareUnits(mHardwareChan);
            virtualUnits.BaseUnits = hardWareUnits;
            simpleChannelPannel1.ChannelUnits = virtualUnits;
        }
    }
}
