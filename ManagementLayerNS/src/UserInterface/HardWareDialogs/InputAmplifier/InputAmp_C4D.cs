/*
 * A WinForms panel shows and edits one C4D front-end input channel: its offset percentage and
 * zeroing, excitation frequency and amplitude, and headstage gain, and it exposes range, low-pass,
 * invert and anti-alias controls to the base panel. The constructor decides whether the device is
 * serial or USB, loads the shared C4D settings and the channel's version, then calls
 * SetUpControls. SetUpControls fills each control from the settings before attaching its change
 * handler. Each handler writes the new value back into the settings and calls UpdateHardWare. The
 * ZeroRunning flag keeps the offset handler from writing back while a zero run updates the offset
 * box in code.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using InterfaceFactoryNS;
using InterfaceFactoryNS.Settings;
using InterfaceFactoryNS.HardWare;
using InterfaceFactoryNS.CommonTypes;
using ManagementLayerNS.UserInterface.Controls;
using ralviVoUsbEngine.Device.FrontEnds.C4D;

namespace ManagementLayerNS.UserInterface.HardWareDialogs.InputAmplifier
{
    public class InputAmp_C4D : InputAmp_RigthPanelBase
    {
        /// <summary>
        /// Shared C4D settings object; every read and write through it is keyed by mHardwareChan.
        /// </summary>
        protected HardWareSettings.C4DSettings mSettings;

        /// <summary>
        /// Channel version read from the settings; it is passed to C4DFrontEndHelper on every
        /// conversion between raw offset and percent, so both directions use the same scale.
        /// </summary>
        private readonly byte mVersion;
        /// <summary>
        /// Fixed at construction; IsUSB and IsSerial both read it, and exactly one of them is true.
        /// </summary>
        private readonly HardWareDevicePortInfo.HardWareE mHardWareType;
        private readonly bool IsSerialET128Mode;
        /// <summary>
        /// The m-prefixed control fields are assigned in the set-up methods to the same
        /// designer-created controls, so both names refer to one object.
        /// </summary>
        private NumericUpDown mOffSetUpDown;
        private Button mZeroButton;
        private ComboBox mExcitationFrequencyComboBox;
        private ComboBox mExcitationAmplitudeComboBox;
        private CheckBox mHeadStageGainCheckBox;
        /// <summary>
        /// True only while C4D_ZeroButtonPushed runs, so the zero result can be written into the
        /// offset box without C4D_OffSet_ValueChanged pushing it back as a user edit.
        /// </summary>
        private bool ZeroRunning;

        /// <summary>
        /// Builds only the designer controls; mSettings stays null and SetUpControls is not run.
        /// </summary>
        public InputAmp_C4D()
        {
            InitializeComponent();
        }
        private bool IsUSB
        {
            get { return this.mHardWareType == HardWareDevicePortInfo.HardWareE.USB; }
        }
        private bool IsSerial
        {
            get { return this.mHardWareType == HardWareDevicePortInfo.HardWareE.Serial; }
        }

        /// <summary>
        /// The order matters: mHardWareType must be set before SetUpControls reads IsSerial, the
        /// controls must exist before they are filled, and mSettings and mVersion must be loaded
        /// before the offset set-up converts values.
        /// </summary>
        public InputAmp_C4D(DeviceInterfaceV2I device, HardwareClientChannelIndex hardwareChan,
                            SettingHaveChanged settingHaveChanged, IManagementObjectCollection managementObjectCollection)
            : base(device, hardwareChan, settingHaveChanged, managementObjectCollection)
        {
            // Any device for which AreWeSerial returns false is treated as USB.
            this.mHardWareType = device.ConnectedDevice.AreWeSerial()? HardWareDevicePortInfo.HardWareE.Serial :   HardWareDevicePortInfo.HardWareE.USB;
            InitializeComponent();
            Boolean mainsSupported = device.DeviceHardwareDetails().MainsSupported;
            mSettings = HardWareSettings.ChannelSettings.GetC4DSettings();
            mVersion = mSettings.C4D_GetVersion(this.mHardwareChan);

            if (this.IsSerial == true)
            {
                this.IsSerialET128Mode = false;
            }

            SetUpControls(true, mainsSupported);
        }

        /// <summary>
        /// Cast with as, so on a device that is not a SerialInterface this yields null and member
        /// access throws; the code reaches it only on serial paths.
        /// </summary>
        private FrontEndsDevicesI frontEnds_Serial_Devices
        {
            get
            {
                return (this.mEDAQDevice as HardWareInterface.SerialInterface).C4DSerialEngineDevice;
            }
        }

        /// <summary>
        /// Returns the designer-created range combo box as the base class's override requires; the
        /// three getters below do the same for their controls.
        /// </summary>
        public override ComboBox GetRangeComboBox()
        {
            return RangeComboBox;
        }

        public override ComboBox GetLowPassComboBox()
        {
            return LowPassComboBox;
        }

        public override CheckBox GetInvertCheckBox()
        {
            return InvertCheckBox;
        }

        public override CheckBox GetAntiAliasCheckBox()
        {
            return AntiAliasCheckBox;
        }

        /// <summary>
        /// The base set-up runs first, then the C4D-specific controls. Serial devices disable
        /// invert and anti-alias. When IsSerialET128Mode is set, the amplitude combo box is reused
        /// as a reference-channel selector and headstage gain is disabled.
        /// </summary>
        protected override void SetUpControls(Boolean firstTime, Boolean mainsEnabled)
        {
            base.SetUpControls(firstTime, mainsEnabled);
            C4D_OffSet_SetUp();
            ExcitationFrequencyComboBox_SetUp();
            HeadStageGainCheckBox_SetUp();
            ZeroButton_SetUp();
            //Some controls disabled in serial
            if (this.IsSerial == true)
            {
                this.InvertCheckBox.Enabled = false;
                this.AntiAliasCheckBox.Enabled = false;
            }
            if (this.IsSerialET128Mode == true)
            {
                this.mHeadStageGainCheckBox.Enabled = false;            
                this.ReferenceChannel_SetUp();
            }
            else
            {
                this.AmplitudeComboBox_SetUp();
            }
        }

        /// <summary>
        /// The value is set before ValueChanged is subscribed, so the initial fill does not trigger
        /// a hardware update. NumericUpDown.Value throws if the converted percent lies outside the
        /// designer range of -100 to the default maximum of 100.
        /// </summary>
        private void C4D_OffSet_SetUp()
        {
            mOffSetUpDown = OffSetUpDown;
            ulong offSetRaw = mSettings.C4D_GetSetOffSetRawValue(mHardwareChan);
            float point = C4DFrontEndHelper.GetPercentFromOffSet(mVersion, offSetRaw);
            decimal dPoint = new decimal(point);
            mOffSetUpDown.Value = dPoint;
            mOffSetUpDown.ValueChanged += new System.EventHandler(C4D_OffSet_ValueChanged);
        }

        /// <summary>
        /// Looks up the channel's input settings; the as cast gives null if they are not
        /// HardWareChannelBaseSettings.
        /// </summary>
        private HardWareSettings.HardWareChannelBaseSettings GetSettings()
        {
            return InterfaceFactoryNS.Settings.HardwareChannelManager.GetInputSettings(mHardwareChan) as HardWareSettings.HardWareChannelBaseSettings;
        }

        /// <summary>
        /// Converts the displayed percent back to a raw offset using the same version as the
        /// set-up, stores it, and sends a real-time update.
        /// </summary>
        private void C4D_OffSet_ValueChanged(object sender, EventArgs e)
        {
            if (ZeroRunning)
                return;
            float percent = Decimal.ToSingle(mOffSetUpDown.Value);
            ulong offSetRaw = C4DFrontEndHelper.GetOffSetFromPercent(mVersion, percent);
            mSettings.C4D_SetOffSetRawValue(mHardwareChan, offSetRaw);
            UpdateHardWare(UpdateCodes.RealTimeSettingsChanged);
        }

        private void ZeroButton_SetUp()
        {
            mZeroButton = ZeroButton;
            mZeroButton.Click += new System.EventHandler(C4D_ZeroButtonPushed);
        }

        /// <summary>
        /// Settings are pushed first and the return code is kept. If that update reports
        /// WasNotSampling, a second SettingHaveChanged update is sent after zeroing. ZeroRunning
        /// brackets the whole sequence.
        /// </summary>
        private void C4D_ZeroButtonPushed(object sender, EventArgs e)
        {
            ZeroRunning = true;
            UpdateReturnCodes iup = UpdateHardWare(UpdateCodes.SettingHaveChanged);

            if (this.IsUSB == true)
            {

                // On USB the modal zero window does the zeroing. Afterwards the raw offset is
                // re-read from the settings and converted again for display.
                C4DZeroWindow cz = new C4DZeroWindow(mHardwareChan, mEDAQDevice);
                cz.ShowDialog();

                //redisplay all things that are off set based.
                ulong offSetRaw = mSettings.C4D_GetSetOffSetRawValue(mHardwareChan);
                float point = C4DFrontEndHelper.GetPercentFromOffSet(mVersion, offSetRaw);
                mOffSetUpDown.Value = new decimal(point);
            }
            else
            {
                // On serial the device's zero call returns a value that goes straight into the
                // offset box as a percent, with no raw conversion.
                double point = frontEnds_Serial_Devices.FrontEnd_Zero_Device(mHardwareChan);
                mOffSetUpDown.Value = new decimal(point);
            }

            if (iup == UpdateReturnCodes.WasNotSampling)
                UpdateHardWare(UpdateCodes.SettingHaveChanged);
            ZeroRunning = false;
        }

        /// <summary>
        /// Formats a frequency in Hz with two decimals and an invariant decimal point. For example,
        /// 12500 gives "12.5 KHz", 2000000 gives "2 MHz" and 999 gives "999 Hz". For 1234567,
        /// 1.234567 times 100 rounds to 123, which gives "1.23 MHz".
        /// </summary>
        private string ConverFreqency(uint value)
        {
            string unit = "";
            double cV = value;
            if (value >= 1000000)
            {
                cV /= 1000000;
                unit = "MHz";
            }
            else
                if (value >= 1000)
                {
                    cV /= 1000;
                    unit = "KHz";
                }
                else
                {
                    unit = "Hz";
                }

            cV = (Math.Round((cV * 100))) / 100;
            return cV.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + unit;
        }
        /// <summary>
        /// Item positions match the capability array, which the change handler relies on to map an
        /// index back to a frequency. The stored value is matched by exact float comparison; if
        /// nothing matches, no item is selected.
        /// </summary>
        private void ExcitationFrequencyComboBox_SetUp()
        {
            mExcitationFrequencyComboBox = ExcitationFrequencyComboBox;
            float freq = mSettings.C4D_GetExcitationFrequencyValue(mHardwareChan);
            uint[] freqs = mEDAQDevice.HardwareCapabilitiesInterface.GetDriverCapabilities(mHardwareChan).FrequencySelectionsList;
            mExcitationFrequencyComboBox.Items.Clear();
            int freqIndx = -1;
            for (int i = 0; i < freqs.Count(); ++i)
            {
                if (freq == (float)freqs[i])
                    freqIndx = i;
                mExcitationFrequencyComboBox.Items.Add(ConverFreqency(freqs[i]));
            }
            if (freqIndx >= 0)
                mExcitationFrequencyComboBox.SelectedIndex = freqIndx;
            mExcitationFrequencyComboBox.SelectedIndexChanged += new System.EventHandler(C4D_FreqComboBox_Changed);
        }

        /// <summary>
        /// The capability list is fetched again and the selected index mapped into it. An
        /// out-of-range index skips the settings write, but the real-time update is still sent.
        /// </summary>
        private void C4D_FreqComboBox_Changed(object sender, EventArgs e)
        {
            if (this.ExcitationFrequencyComboBox.SelectedIndex < 0)
                return;
            uint[] freqs = mEDAQDevice.HardwareCapabilitiesInterface.GetDriverCapabilities(mHardwareChan).FrequencySelectionsList;
            if (this.ExcitationFrequencyComboBox.SelectedIndex < freqs.Count())
                mSettings.C4D_SetExcitationFrequencyValue(mHardwareChan, (float)freqs[mExcitationFrequencyComboBox.SelectedIndex]);
            UpdateHardWare(UpdateCodes.RealTimeSettingsChanged);
        }

        /// <summary>
        /// Works the same way as the frequency set-up, except that items are the raw percentage
        /// integers shown as plain text.
        /// </summary>
        private void AmplitudeComboBox_SetUp()
        {
            mExcitationAmplitudeComboBox = ExcitationAmplitudeComboBox;
            float amp = mSettings.C4D_GetExcitationAmplitudePercent(mHardwareChan);
            uint[] amps = mEDAQDevice.HardwareCapabilitiesInterface.GetDriverCapabilities(mHardwareChan).AmplitudePercentagesList;
            mExcitationAmplitudeComboBox.Items.Clear();
            int ampIndx = -1;
            for (int i = 0; i < amps.Count(); ++i)
            {
                if (amp == (float)amps[i])
                    ampIndx = i;
                mExcitationAmplitudeComboBox.Items.Add(amps[i].ToString());
            }
            if (ampIndx >= 0)
                mExcitationAmplitudeComboBox.SelectedIndex = ampIndx;
            mExcitationAmplitudeComboBox.SelectedIndexChanged += new System.EventHandler(C4D_AmplitudeComboBox_Changed);
        }

        /// <summary>
        /// Index 0 is always "OFF" and later items are channel numbers, so item i+1 matches
        /// GetIndex2ChanBaseOne(i). The list is filled only for serial devices. When the channel
        /// count is below 1, the method returns before a selection is made or a handler is
        /// attached.
        /// </summary>
        private void ReferenceChannel_SetUp()
        {
            this.AmplitudeLabel.Text = "Ref Chan";
            mExcitationAmplitudeComboBox = ExcitationAmplitudeComboBox;
            short amp = mSettings.C4D_GetET128_ReferenceChannel(mHardwareChan);
            mExcitationAmplitudeComboBox.Items.Clear();
            if (this.IsSerial == true)
            {
                C4DSerialLib.ChannelInfoController serialDev = (frontEnds_Serial_Devices as HardWareInterface.C4DSerialEngineDevice).ChannelList();
                int chanCount =  serialDev.SerialChannelCount;
                mExcitationAmplitudeComboBox.Enabled = chanCount > 1;
                //Add option to turn off reference channel
                mExcitationAmplitudeComboBox.Items.Add("OFF");
                int selected = 0;
                if (chanCount < 1)
                {
                    return;
                }
                else
                {
                    // With a single channel, "1" is added but the box is disabled and selection
                    // stays 0 (OFF), whatever reference is stored.
                    if (chanCount == 1)
                    {
                        mExcitationAmplitudeComboBox.Items.Add("1");
                    }
                    else
                    {
                        // For example, if GetIndex2ChanBaseOne(1) returns 4 and the stored
                        // reference is 4, selected becomes 2.
                        for (int i = 0; i < chanCount; ++i)
                        {
                            mExcitationAmplitudeComboBox.Items.Add( serialDev.GetIndex2ChanBaseOne(i).ToString());
                            if (  serialDev.GetIndex2ChanBaseOne(i) == amp)
                            {
                                selected = i+1; //skip over the OFF
                            }
                        }
                    }
                }

                try
                {
                    mExcitationAmplitudeComboBox.SelectedIndex = selected; //Index zero is reserved for turning off the Reference Channel
                }
                catch (Exception ex)
                {
                    RalvivoCommon.DebugAssertError.AssertException(RalvivoCommon.IssueLevelE.Error, ex);
                }

                mExcitationAmplitudeComboBox.SelectedIndexChanged += new System.EventHandler(RefChannel_Changed);
                
            }
        }

        /// <summary>
        /// The selected text is parsed as the channel number. "OFF" fails TryParse, which sets
        /// refChan to 0. The result goes directly to the serial device; mSettings is not written
        /// and UpdateHardWare is not called.
        /// </summary>
        private void RefChannel_Changed(object sender, EventArgs e)
        {
            // Called when we want to set the reference channel (serial mode), note yhat 0 -> OFF in the combo box
            if (mExcitationAmplitudeComboBox.SelectedIndex < 0)
            {
                return;
            }
            else
            {
                short refChan = -1;
                try
                {
                    short.TryParse(mExcitationAmplitudeComboBox.Text, out refChan);
                }
                catch (Exception ex)
                {
                    RalvivoCommon.DebugAssertError.AssertException(RalvivoCommon.IssueLevelE.Error, ex);
                }
                frontEnds_Serial_Devices.C4D_SetDeviceReferenceChannel(new HardwareClientChannelIndex(refChan));
            }
        }

        private void C4D_AmplitudeComboBox_Changed(object sender, EventArgs e)
        {
            if (this.ExcitationAmplitudeComboBox.SelectedIndex < 0)
                return;
            uint[] amps = mEDAQDevice.HardwareCapabilitiesInterface.GetDriverCapabilities(mHardwareChan).AmplitudePercentagesList;
            if (this.ExcitationAmplitudeComboBox.SelectedIndex < amps.Count())
                mSettings.C4D_SetExcitationAmplitudPercent(mHardwareChan, (float)amps[mExcitationAmplitudeComboBox.SelectedIndex]);
            UpdateHardWare(UpdateCodes.RealTimeSettingsChanged);
        }

        private void HeadStageGainCheckBox_SetUp()
        {
            mHeadStageGainCheckBox = HeadStageGainCheckBox;
            mHeadStageGainCheckBox.Checked = mSettings.C4D_GetHeadStageGainEnabled(mHardwareChan);
            mHeadStageGainCheckBox.CheckedChanged += new System.EventHandler(C4D_HeadStageGainCheckBox_Changed);
        }

        /// <summary>
        /// Stores the new checkbox state in the settings and sends a real-time update.
        /// </summary>
        private void C4D_HeadStageGainCheckBox_Changed(object sender, EventArgs e)
        {
            mSettings.C4D_SetHeadStageGainEnabled(mHardwareChan, mHeadStageGainCheckBox.Checked);
            UpdateHardWare(UpdateCodes.RealTimeSettingsChanged);
        }

        private void UpdateStatus(Delegates_Status status, int percent)
        {
        }

        private void RangeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer component container, if any, before the base class disposes.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //// ######### ///   Designer Stuff

        // Required designer variable.
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.OffSetUpDown = new System.Windows.Forms.NumericUpDown();
            this.ZeroButton = new System.Windows.Forms.Button();
            this.ExcitationFrequencyComboBox = new System.Windows.Forms.ComboBox();
            this.ExcitationAmplitudeComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.AmplitudeLabel = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.HeadStageGainCheckBox = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.RangeLabel = new System.Windows.Forms.Label();
            this.LowPassComboBox = new System.Windows.Forms.ComboBox();
            this.RangeComboBox = new System.Windows.Forms.ComboBox();
            this.InvertCheckBox = new System.Windows.Forms.CheckBox();
            this.AntiAliasCheckBox = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.OffSetUpDown)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // OffSetUpDown
            // 
            this.OffSetUpDown.DecimalPlaces = 2;
            this.OffSetUpDown.Location = new System.Drawing.Point(6, 22);
            this.OffSetUpDown.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this.OffSetUpDown.Name = "OffSetUpDown";
            this.OffSetUpDown.Size = new System.Drawing.Size(53, 20);
            this.OffSetUpDown.TabIndex = 0;
            // 
            // ZeroButton
            // 
            this.ZeroButton.Location = new System.Drawing.Point(65, 19);
            this.ZeroButton.Name = "ZeroButton";
            this.ZeroButton.Size = new System.Drawing.Size(60, 23);
            this.ZeroButton.TabIndex = 1;
            this.ZeroButton.Text = "Zero";
            this.ZeroButton.UseVisualStyleBackColor = true;
            // 
            // ExcitationFrequencyComboBox
            // 
            this.ExcitationFrequencyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ExcitationFrequencyComboBox.FormattingEnabled = true;
            this.ExcitationFrequencyComboBox.Location = new System.Drawing.Point(35, 32);
            this.ExcitationFrequencyComboBox.Name = "ExcitationFrequencyComboBox";
            this.ExcitationFrequencyComboBox.Size = new System.Drawing.Size(90, 21);
            this.ExcitationFrequencyComboBox.TabIndex = 2;
            // 
            // ExcitationAmplitudeComboBox
            // 
            this.ExcitationAmplitudeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ExcitationAmplitudeComboBox.FormattingEnabled = true;
            this.ExcitationAmplitudeComboBox.Location = new System.Drawing.Point(35, 72);
            this.ExcitationAmplitudeComboBox.Name = "ExcitationAmplitudeComboBox";
            this.ExcitationAmplitudeComboBox.Size = new System.Drawing.Size(90, 21);
            this.ExcitationAmplitudeComboBox.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Frequency:";
            // 
            // AmplitudeLabel
            // 
            this.AmplitudeLabel.AutoSize = true;
            this.AmplitudeLabel.Location = new System.Drawing.Point(12, 56);
            this.AmplitudeLabel.Name = "AmplitudeLabel";
            this.AmplitudeLabel.Size = new System.Drawing.Size(56, 13);
            this.AmplitudeLabel.TabIndex = 5;
            this.AmplitudeLabel.Text = "Amplitude:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ZeroButton);
            this.groupBox1.Controls.Add(this.OffSetUpDown);
            this.groupBox1.Location = new System.Drawing.Point(11, 65);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(132, 58);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Offset(%)";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.AmplitudeLabel);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.ExcitationAmplitudeComboBox);
            this.groupBox2.Controls.Add(this.ExcitationFrequencyComboBox);
            this.groupBox2.Location = new System.Drawing.Point(11, 129);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(132, 99);
            this.groupBox2.TabIndex = 7;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Excitation";
            // 
            // HeadStageGainCheckBox
            // 
            this.HeadStageGainCheckBox.AutoSize = true;
            this.HeadStageGainCheckBox.Location = new System.Drawing.Point(17, 257);
            this.HeadStageGainCheckBox.Name = "HeadStageGainCheckBox";
            this.HeadStageGainCheckBox.Size = new System.Drawing.Size(103, 17);
            this.HeadStageGainCheckBox.TabIndex = 8;
            this.HeadStageGainCheckBox.Text = "Headstage Gain";
            this.HeadStageGainCheckBox.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 39);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 13);
            this.label4.TabIndex = 21;
            this.label4.Text = "Low Pass:";
            // 
            // RangeLabel
            // 
            this.RangeLabel.AutoSize = true;
            this.RangeLabel.Location = new System.Drawing.Point(22, 6);
            this.RangeLabel.Name = "RangeLabel";
            this.RangeLabel.Size = new System.Drawing.Size(42, 13);
            this.RangeLabel.TabIndex = 18;
            this.RangeLabel.Text = "Range:";
            // 
            // LowPassComboBox
            // 
            this.LowPassComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.LowPassComboBox.FormattingEnabled = true;
            this.LowPassComboBox.Location = new System.Drawing.Point(70, 36);
            this.LowPassComboBox.Name = "LowPassComboBox";
            this.LowPassComboBox.Size = new System.Drawing.Size(70, 21);
            this.LowPassComboBox.TabIndex = 20;
            // 
            // RangeComboBox
            // 
            this.RangeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.RangeComboBox.FormattingEnabled = true;
            this.RangeComboBox.Location = new System.Drawing.Point(70, 3);
            this.RangeComboBox.Name = "RangeComboBox";
            this.RangeComboBox.Size = new System.Drawing.Size(70, 21);
            this.RangeComboBox.TabIndex = 19;
            this.RangeComboBox.SelectedIndexChanged += new System.EventHandler(this.RangeComboBox_SelectedIndexChanged);
            // 
            // InvertCheckBox
            // 
            this.InvertCheckBox.AutoSize = true;
            this.InvertCheckBox.Location = new System.Drawing.Point(17, 280);
            this.InvertCheckBox.Name = "InvertCheckBox";
            this.InvertCheckBox.Size = new System.Drawing.Size(53, 17);
            this.InvertCheckBox.TabIndex = 22;
            this.InvertCheckBox.Text = "Invert";
            this.InvertCheckBox.UseVisualStyleBackColor = true;
            // 
            // AntiAliasCheckBox
            // 
            this.AntiAliasCheckBox.AutoSize = true;
            this.AntiAliasCheckBox.Location = new System.Drawing.Point(15, 234);
            this.AntiAliasCheckBox.Name = "AntiAliasCheckBox";
            this.AntiAliasCheckBox.Size = new System.Drawing.Size(68, 17);
            this.AntiAliasCheckBox.TabIndex = 23;
            this.AntiAliasCheckBox.Text = "Anti-alias";
            this.AntiAliasCheckBox.UseVisualStyleBackColor = true;
            this.AntiAliasCheckBox.Visible = false;
            // 
            // InputAmp_C4D
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.InvertCheckBox);
            this.Controls.Add(this.AntiAliasCheckBox);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.RangeLabel);
            this.Controls.Add(this.LowPassComboBox);
            this.Controls.Add(this.RangeComboBox);
            this.Controls.Add(this.HeadStageGainCheckBox);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "InputAmp_C4D";
            this.Size = new System.Drawing.Size(150, 300);
            ((System.ComponentModel.ISupportInitialize)(this.OffSetUpDown)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.NumericUpDown OffSetUpDown;
        private System.Windows.Forms.Button ZeroButton;
        private System.Windows.Forms.ComboBox ExcitationFrequencyComboBox;
        private System.Windows.Forms.ComboBox ExcitationAmplitudeComboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label AmplitudeLabel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox HeadStageGainCheckBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label RangeLabel;
        private System.Windows.Forms.ComboBox LowPassComboBox;
        private System.Windows.Forms.ComboBox RangeComboBox;
        private System.Windows.Forms.CheckBox InvertCheckBox;
        private System.Windows.Forms.CheckBox AntiAliasCheckBox;
    }
}
