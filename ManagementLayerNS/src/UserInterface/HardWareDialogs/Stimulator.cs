/*
 * A Windows Forms dialog that edits the analog stimulator settings held by the device's analog
 * output interface. The constructor loads a static settings object and snapshots its state.
 * SetUpDialog then fills the controls in a fixed order: mode, output, start delay, output range,
 * mode-specific timing, and marker channel. Each control handler writes its value straight back
 * into those settings with SetParameters. OK pushes the edited settings to the interface, and
 * Cancel plays the snapshot back first. Guard flags stop handlers from running while the code is
 * filling the controls, and the rate is always stored in Hz but shown in PPM, Hz or seconds.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using RalvivoCommon;
using HardWareSettings;
using InterfaceFactoryNS;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.HardWare;
using ManagementLayerNS.UserInterface.Controls;
using ralviVoUsbEngine.Device.FrontEnds.Potentiostat;
using InterfaceFactoryNS.QuickSetSettings;
using Match = System.Text.RegularExpressions.Match;
using Point = System.Drawing.Point;
using RectangleF = System.Drawing.RectangleF;

namespace ManagementLayerNS.UserInterface.HardWareDialogs
{
    /// <summary>
    /// Edits the settings object in place. mSettings is static, so it is shared by every open
    /// instance of this dialog and kept between openings.
    /// </summary>
    public class Stimulator : DialogBaseClass
    {
        #region Variables

        private enum OutPutValue
        {
            SetUp,
            TrackBar,
            TextInput
        }


        /// <summary>
        /// Category passed to SettingUpdated with each change. It says whether the change can apply
        /// live, needs a restart, or needs no update.
        /// </summary>
        private enum UpdateE
        {
            LiveUpdateE,
            RestartNeededE,
            UpdateNotNeededE
        }

        /// <summary>
        /// Start-delay ceiling in milliseconds for all modes but Up_Down_PulseRamp. The designer
        /// also uses it as the delay box's first Maximum.
        /// </summary>
        private const int MaxDelay_Default = 999000;
        /// <summary>
        /// Start-delay ceiling in milliseconds used only in Up_Down_PulseRamp mode.
        /// </summary>
        private const int MaxDelay_UPDOWN = 30000;

        /// <summary>
        /// Pulse-count limits for modes other than Up_Down_PulseRamp, which SetUp_OutPutDialog caps
        /// at 10 instead.
        /// </summary>
        private const int default_min_pulses = 1;
        private const int default_max_pulses = 100;

        /// <summary>
        /// Seconds-to-milliseconds factor used in the pulse duration and rate conversions.
        /// </summary>
        private const int s2ms = 1000;

        private int MaxDelay
        {
            // Follows the cached mMode. For example, a 45000 ms delay is allowed in Pulse mode but
            // is clamped in Up_Down_PulseRamp mode.
            get { return mMode == OutPut_StimularSettings.StimulatorModeE.Up_Down_PulseRamp ? MaxDelay_UPDOWN : MaxDelay_Default; }
        }


        /// <summary>
        /// The settings to work on.
        /// </summary>
        private static OutPut_StimularSettings mSettings;

        /// <summary>
        /// Snapshot taken by LoadSettings. Cancel_Button_Click plays it back to undo every edit
        /// made while the dialog was open.
        /// </summary>
        private List<QuickSetStimulatorCode<QSStimulatorKey>> mSettingsBackUp;

        /// <summary>
        /// Cached mode. LoadSettings and the mode combo handler refresh it, while currentStimMode
        /// re-reads the stored value each time.
        /// </summary>
        private OutPut_StimularSettings.StimulatorModeE mMode;
        private readonly IStorage mStoragetLayer;
        /// <summary>
        /// Can be null, which is why the handlers that talk to hardware check it before use.
        /// </summary>
        private readonly OutPutInterfaceI mOutPutInterfaceI;
        private DocumentQuickSetI mDocumentQuickSet;
        /// <summary>
        /// True while Range_Setup fills the range combo box, so the SelectedIndexChanged events
        /// raised by that fill return early in Update_Range_OutPut_Gain.
        /// </summary>
        private bool mDdialogLoading;
        /// <summary>
        /// True only during the full constructor. While it is set, a mode change does not reset the
        /// start delay and pulse count.
        /// </summary>
        private readonly bool mLoadingSettingOnStatup;

        /// <summary>
        /// Fallback settings that LoadSettings uses when the interface returns none.
        /// </summary>
        private static readonly OutPut_StimularSettings mTestingSettings = null;



        #endregion

        #region Constructors and event handlers

        /// <summary>
        /// Constructs a new stimulator dialog
        /// </summary>
        public Stimulator()
        {
            InitializeComponent();
            // This constructor only builds the controls. It calls neither LoadSettings nor
            // SetUpDialog, so the controls keep their designer values.
            SetupUI(DialogStyeE.FixedSingleE);
        }

        /// <summary>
        /// Constructs a new stimulator dialog for real.
        /// </summary>
        /// <param name="storagetLayer"></param>
        /// <param name="myIcon"></param>
        public Stimulator(IStorage storagetLayer, System.Drawing.Icon myIcon)
        {
            // Set before InitializeComponent and the setup calls, so that mode-combo events raised
            // during setup keep the stored delay and pulse count.
            mLoadingSettingOnStatup = true;
            this.mStoragetLayer = storagetLayer;
            // The analog output interface of the selected device is both where the settings come
            // from and where OK sends them.
            mOutPutInterfaceI = (mStoragetLayer as IECorder).HardWareSelector.GetDeviceInterface().AnalogOutputInterface;
            mDocumentQuickSet = mStoragetLayer.GetDocumentQuickSet();
            this.Icon = myIcon;
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // LoadSettings must run before SetUpDialog, because every setup step reads mSettings
            // and mMode.
            LoadSettings();
            SetUpDialog();
            // From here on, a user mode change resets the delay to 0 and the pulse count to 1.
            mLoadingSettingOnStatup = false;
        }

        #endregion

        #region private members

        private void SetUpDialog()
        {
            // Order matters. Range_Setup sets mCurrentOutPutGain, which the slope text shown by
            // the mode-specific range setup reads. Setting the mode combo's index can also
            // re-enter this method through ModeComboBox_SelectedIndexChanged.
            SetUp_BaseMode();
            SetUp_OutPutDialog();
            SetUp_StartPutDialog();
            Range_Setup();
            Range_SetupMode(mMode);
            SetUpMarkerChannel();
        }

        private void LoadSettings()
        {
            // First choice is the interface's own settings. The branches below fall back to the
            // test settings, and then to the settings read on startup when there is no interface.
            mSettings = mOutPutInterfaceI?.Analog_StimulatorSettings();
            if (mSettings == null)
            {
                if (mTestingSettings == null)
                {
                    if (mOutPutInterfaceI != null)
                    {
                        mSettings = mOutPutInterfaceI.Analog_StimulatorSettings();
                    }
                    else
                    {
                        // this is the settings that were read on startup
                        mSettings = OutPut_StimularSettings.GetStimSettings;
                    }
                }
                else
                {
                    mSettings = mTestingSettings;
                }
            }


            if (mSettings != null)
            {
                // Snapshot is taken before any control is filled, so it holds the state as the
                // dialog opened.
                mSettingsBackUp = mSettings.GetCurrentState();
            }


            // The stored mode is an enum value, read back and cast to StimulatorModeE.
            mMode = (OutPut_StimularSettings.StimulatorModeE)mSettings.GetParameters(QSStimulatorKey.Base_StimulatorMode).GetENUM();
        }



        /// <summary>
        /// Handlers report each change here with an UpdateE category and a short message. The body
        /// only reads the enabled flag and changes no state.
        /// </summary>
        private void SettingUpdated(UpdateE update, string message = "")
        {
            bool modStimulationEnabed = mSettings.GetParameters(QSStimulatorKey.Base_StimulatoEnabled);
        }

        private void SetUp_BaseMode()
        {
            ModeComboBox.Items.Clear();
            // The combo index is used as the StimulatorModeE value, so ModeStrings must list the
            // modes in enum order.
            for (int i = 0; i < OutPut_StimularSettings.ModeStrings.Length; i++)
                ModeComboBox.Items.Add(OutPut_StimularSettings.ModeStrings[i]);

            int index = (int)mMode;
            // A stored mode outside the list logs a warning and leaves the selection as it was, so
            // no index change event fires.
            if (ModeComboBox.Items.Count <= index || (index) < 0)
            {
                DebugAssertError.Assert0EventMessage(EventE.UserInterfaceE, IssueLevelE.WarningE, "Stimulator::SetUp_BaseMode tried to set/get a bad index.");
            }
            else
                ModeComboBox.SelectedIndex = index;

            bool enabled = mSettings.GetParameters(QSStimulatorKey.Base_StimulatoEnabled);
            // Applies the stored enabled state to the On/Off buttons and to the groups that depend
            // on it.
            EnabledMode(enabled, true);
        }

        private void EnabledMode(bool enabled, bool setup = false)
        {
            // Both check boxes have AutoCheck off in the designer, so these assignments are the
            // only thing that toggles them, keeping exactly one checked.
            OnCheckBox.Checked = (enabled);
            OffCheckBox.Checked = !(enabled);
            mSettings.SetParameters(QSStimulatorKey.Base_StimulatoEnabled, enabled);
            // When the stimulator is off, the output, range and mode controls are greyed out but
            // keep their values.
            OutPutGroupBox.Enabled = enabled;
            RangeGroupBox.Enabled = enabled;
            ModeComboBox.Enabled = enabled;
        }

        private void OnCheckBox_Click(object sender, EventArgs e)
        {
            EnabledMode(true, false);
        }

        private void OffCheckBox_Click(object sender, EventArgs e)
        {
            EnabledMode(false, false);
        }

        private OutPut_StimularSettings.StimulatorModeE currentStimMode
        {
            get
            {
                // Reads the stored mode on every access, so it can differ from mMode right after a
                // mode change.
                return (OutPut_StimularSettings.StimulatorModeE)mSettings.GetParameters(QSStimulatorKey.Base_StimulatorMode).GetENUM();
            }
        }

        /// <summary>
        /// Re-entrancy guard. SetUpDialog, called from the handler below, sets SelectedIndex again,
        /// and this flag stops that nested event from running a second pass.
        /// </summary>
        private bool modeComboBox_SelectedIndexUpdating = false;
        private void ModeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (modeComboBox_SelectedIndexUpdating)
            {
                return;
            }
            modeComboBox_SelectedIndexUpdating = true;
            // Index 0 to 4 maps to Pulse, Ramp, Sine, Triangle and Up_Down_PulseRamp. Any other
            // non-negative index stores nothing but still rebuilds the dialog.
            int index = ModeComboBox.SelectedIndex;
            bool useDefaultSettings = true;
            if (index >= 0)
            {
                if (index == 0)
                {
                    mSettings.SetParameters(QSStimulatorKey.Base_StimulatorMode, OutPut_StimularSettings.StimulatorModeE.Pulse);
                }
                else if (index == 1)
                {
                    mSettings.SetParameters(QSStimulatorKey.Base_StimulatorMode, OutPut_StimularSettings.StimulatorModeE.Ramp);
                }
                else if (index == 2)
                {
                    mSettings.SetParameters(QSStimulatorKey.Base_StimulatorMode, OutPut_StimularSettings.StimulatorModeE.Sine);
                }
                else if (index == 3)
                {
                    mSettings.SetParameters(QSStimulatorKey.Base_StimulatorMode, OutPut_StimularSettings.StimulatorModeE.Triangle);
                }
                else if (index == 4)
                {
                    mSettings.SetParameters(QSStimulatorKey.Base_StimulatorMode, OutPut_StimularSettings.StimulatorModeE.Up_Down_PulseRamp);
                    // Only Up_Down_PulseRamp switches the source type to FromImage. Every other
                    // mode uses FromProc.
                    useDefaultSettings = false;
                }


                // mMode is taken from the static helper property, not derived from the index.
                mMode = OutPut_StimularSettings.Helper_Stimulator_StimulatorMode;
                OutPut_StimularSettings.Helper_Stimulator_StimulatorSourceType = useDefaultSettings
                                                                                     ? StimulatorSourceType.FromProc
                                                                                     : StimulatorSourceType.FromImage;

                if (!mLoadingSettingOnStatup)
                {
                    // Resets timing on a user-driven mode change, so values valid in one mode do
                    // not carry into the limits of another.
                    mSettings.SetParameters(QSStimulatorKey.Base_Start_Delay_MilSeconds, 0);
                    mSettings.SetParameters(QSStimulatorKey.Base_OutPut_NumberOfPulses, 1);
                }

                // Rebuilds every page, so limits such as the maximum delay, the 10-pulse cap and
                // the enabled range buttons follow the new mode.
                SetUpDialog();
            }
            else
            {
                DebugAssertError.Assert0EventMessage(EventE.UserInterfaceE, IssueLevelE.WarningE, "Stimulator::ModeComboBox_SelectedIndexChanged bad index: " + index);
            }
            modeComboBox_SelectedIndexUpdating = false;

            // Compares the cached mode with the stored one after the rebuild and reports a
            // restart-needed change when they differ.
            if (mMode != currentStimMode)
            {
                SettingUpdated(UpdateE.RestartNeededE, "Changed mode");
            }


        }

        #endregion

        #region Output  Page

        private void SetUp_OutPutDialog()
        {

            // Re-enabled on each setup because Up_Down_PulseRamp disables it, and the dialog is
            // rebuilt on every mode change.
            OutPut_Continuousl_radioButton.Enabled = true;

            OutPutMode outMode =
                (OutPutMode)mSettings.GetParameters(QSStimulatorKey.Base_OutPutMode).GetENUM();
            // Shows the stored output mode and stores it back unchanged.
            OutPut_radioButton(outMode, true);

            short numberOfPulses = (short)mSettings.GetParameters(QSStimulatorKey.Base_OutPut_NumberOfPulses);

            // Up_Down_PulseRamp forces "set number of pulses" and caps the count. For example, a
            // stored count of 25 is shown as 10.
            if (currentStimMode == OutPut_StimularSettings.StimulatorModeE.Up_Down_PulseRamp)
            {
                OutPut_radioButton(OutPutMode.Stimulator_SetNumberE, false);
                OutPut_Continuousl_radioButton.Enabled = false;
                Output_Pulses_RadioButton.Enabled = true;
                if (numberOfPulses > 10)
                {
                    numberOfPulses = 10;
                }

                // Assigning Value raises ValueChanged, which writes the count back to the
                // settings.
                NumberOfPulses_text.Value = numberOfPulses;
                NumberOfPulses_text.Minimum = 1;
                NumberOfPulses_text.Maximum = 10;
            }
            else
            {
                NumberOfPulses_text.Value = numberOfPulses;
                NumberOfPulses_text.Minimum = default_min_pulses;
                NumberOfPulses_text.Maximum = default_max_pulses;
            }
        }

        private void OutPut_radioButton(OutPutMode mode, bool setup = false)
        {
            // The two radio buttons and the pulse-count box are driven from the mode passed in.
            // The pulse box is editable only in set-number mode.
            OutPut_Continuousl_radioButton.Checked = (mode == OutPutMode.Stimulator_ContinuouslyE);
            Output_Pulses_RadioButton.Checked = (mode == OutPutMode.Stimulator_SetNumberE);
            mSettings.SetParameters(QSStimulatorKey.Base_OutPutMode, mode);
            NumberOfPulses_text.Enabled = (mode == OutPutMode.Stimulator_SetNumberE);
            SettingUpdated(UpdateE.RestartNeededE, "Change output mode");
        }

        private void SetUpMarkerChannel()
        {
            // Suppresses MarkerChannelComboBox_SelectedIndexChanged while the list is rebuilt, so
            // clearing and reselecting does not overwrite the stored channel.
            markerSetupActive = true;

            short markerChannel = (short)mSettings.GetParameters(QSStimulatorKey.Base_MarkerChannel);
            int numberOfLabels = 4;
            MarkerChannelComboBox.Items.Clear();
            MarkerChannelComboBox.Items.Add("OFF");
            for (int i = 1; i <= numberOfLabels; i++)
            {
                MarkerChannelComboBox.Items.Add(i.ToString());
            }

            // Item n is channel n, with "OFF" at index 0. A stored -1 (off), a negative value, or
            // 5 or more with 5 items all select OFF, while a stored 2 selects item "2".
            if (markerChannel < 0 || (markerChannel + 1) > MarkerChannelComboBox.Items.Count)
            {
                MarkerChannelComboBox.SelectedIndex = 0;
            }
            else
            {
                MarkerChannelComboBox.SelectedIndex = markerChannel;
            }
            markerSetupActive = false;
        }

        private void MarkerChannelComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (markerSetupActive)
            {
                return;
            }
            Int16 _markerChannel = (Int16)MarkerChannelComboBox.SelectedIndex;
            // SelectedIndex is -1 when nothing is selected, and in that case nothing is stored.
            if (_markerChannel < 0)
            {
                return;
            }
            if (_markerChannel == 0)
            {
                // 0 now is off!
                _markerChannel = -1;
            }
            // Stores -1 for OFF, otherwise the channel number, which equals the item index.
            mSettings.SetParameters(QSStimulatorKey.Base_MarkerChannel, _markerChannel);
            SettingUpdated(UpdateE.RestartNeededE, "Marker Channel changed");
        }


        private void OutPut_radioButton1_Click(object sender, EventArgs e)
        {
            OutPut_radioButton(OutPutMode.Stimulator_ContinuouslyE);
        }

        private void Output_radioButton2_Click(object sender, EventArgs e)
        {
            OutPut_radioButton(OutPutMode.Stimulator_SetNumberE);
        }

        private void NumberOfPulses_text_ValueChanged(object sender, EventArgs e)
        {
            // The box's limits (at most 100) keep the value within Int16 range for this
            // conversion.
            short pulses = decimal.ToInt16(NumberOfPulses_text.Value);

            mSettings.SetParameters(QSStimulatorKey.Base_OutPut_NumberOfPulses, pulses);
            SettingUpdated(UpdateE.LiveUpdateE, "Number of Pulses changed");
        }

        #endregion

        #region Start page

        private void SetUp_StartPutDialog()
        {
            float msDelay = mSettings.GetParameters(QSStimulatorKey.Base_Start_Delay_MilSeconds);

            // A stored delay above the current ceiling is shown just below it. For example, 45000
            // ms in Up_Down_PulseRamp mode becomes 29999.
            if (msDelay > MaxDelay)
            {
                msDelay = MaxDelay - 1;
            }

            Start_Delay_NumericUpDown.Value = (decimal)msDelay;
            Start_Delay_NumericUpDown.Minimum = 0;
            Start_Delay_NumericUpDown.Maximum = MaxDelay;
            StartModeE start_mode = (StartModeE)mSettings.GetParameters(QSStimulatorKey.Base_Start_WhenRecordingStarts).GetENUM();
            // Stores the same start mode back and reports the change. It does not change any
            // control.
            Start_radioButton(start_mode, true);
        }

        private void Start_radioButton(StartModeE mode, bool setup = false)
        {
            // The setup argument is not read, so user clicks and setup take the same path.
            mSettings.SetParameters(QSStimulatorKey.Base_Start_WhenRecordingStarts, mode);
            SettingUpdated(UpdateE.RestartNeededE, "Output mode changed");
        }

        private void Start_Recording_RadioButton_Click(object sender, EventArgs e)
        {
            Start_radioButton(StartModeE.Start_WhenRecordingStartsE);
        }

        private void Start_Manually_RadioButton_Click(object sender, EventArgs e)
        {
            Start_radioButton(StartModeE.ManuallyStartE);
        }

        private void Start_Stimulate_Button_Click(object sender, EventArgs e)
        {
            // A manual trigger is sent only when an interface exists and the stored start mode is
            // manual start. Otherwise the click does nothing.
            if (mOutPutInterfaceI != null
                && (StartModeE)mSettings.GetParameters(QSStimulatorKey.Base_Start_WhenRecordingStarts).GetENUM() == StartModeE.ManuallyStartE)
            {
                mOutPutInterfaceI.Analog_Update_StimulatorSettings(StimulatorFlagsE.StimulateNow);
            }
        }

        private void Start_Delay_NumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // Clamped to the range 0 to MaxDelay before storing, in milliseconds.
            float msDelay = Convert.ToSingle(Start_Delay_NumericUpDown.Value);

            if (msDelay > MaxDelay)
                msDelay = MaxDelay;
            if (msDelay < 0)
                msDelay = 0;

            mSettings.SetParameters(QSStimulatorKey.Base_Start_Delay_MilSeconds, msDelay);
            SettingUpdated(UpdateE.RestartNeededE, "Delay changed");
        }

        #endregion


        //---------------------------------------------------------------
        #region Range Page

        private DriverCapabilitiesI getCapabilities()
        {
            DriverCapabilitiesI deviceCapabilities = mOutPutInterfaceI.GetOutPut_DriverCapabilities(HardwareClientChannelIndex.StimulatorFirstChannel);
            if (deviceCapabilities.FrontEndType == FrontEndType.Potentiostat_Out)
            {
                return (deviceCapabilities as PotentiostatOutPutCapabilities);
            }
            return deviceCapabilities;
        }

        private List<String> GetAvailableGainsNames(GainValue currentOutPutGain, out int index_out, out string units)
        {
            // Capabilities come from the first stimulator channel. For a Potentiostat_Out front
            // end, the call goes through the DriverCapabilities class rather than the interface.
            DriverCapabilitiesI deviceCapabilities = mOutPutInterfaceI.GetOutPut_DriverCapabilities(HardwareClientChannelIndex.StimulatorFirstChannel);
            if (deviceCapabilities.FrontEndType == FrontEndType.Potentiostat_Out)
            {
                // Besides the list of names, it returns the position of the current gain in that
                // list and the unit text.
                return ((mOutPutInterfaceI.GetOutPut_DriverCapabilities(HardwareClientChannelIndex.StimulatorFirstChannel) as PotentiostatOutPutCapabilities) as DriverCapabilities).GetAvailableGainsNames(mCurrentOutPutGain, out index_out, out units);
            }
            return deviceCapabilities.GetAvailableGainsNames(mCurrentOutPutGain, out index_out, out units);
        }

        private GainValue[] GetAvailableGains()
        {
            DriverCapabilitiesI deviceCapabilities = mOutPutInterfaceI.GetOutPut_DriverCapabilities(HardwareClientChannelIndex.StimulatorFirstChannel);
            if (deviceCapabilities.FrontEndType == FrontEndType.Potentiostat_Out)
            {
                // The array order must match the names list, because Update_Range_OutPut_Gain
                // indexes it with the combo box's selected index.
                return ((mOutPutInterfaceI.GetOutPut_DriverCapabilities(HardwareClientChannelIndex.StimulatorFirstChannel) as PotentiostatOutPutCapabilities) as DriverCapabilities).AvailableGains;
            }
            return deviceCapabilities.AvailableGains;
        }

        /// <summary>
        /// Default gain until Range_Setup loads the stored output range.
        /// </summary>
        private GainValue mCurrentOutPutGain = new GainValue(GainValueE.GainIndex_05);
        /// <summary>
        /// Gains in the same order as the range combo items, refilled on each non-loading call to
        /// Update_Range_OutPut_Gain.
        /// </summary>
        private List<GainValue> mGains;

        private void Range_Setup()
        {
            // Setting DataSource and SelectedIndex below raises SelectedIndexChanged, and this
            // flag makes that handler return without acting.
            mDdialogLoading = true;

            mCurrentOutPutGain = mSettings.GetParameters(QSStimulatorKey.Base_Range_OutPutRange).GetGain();

            float min, max;
            // Gives the slider's min and max for the chosen gain. The sliders span -max to max,
            // with a step of max/10.
            ralviVoGains.GetslideValue(mCurrentOutPutGain, out min, out max);


            // Baseline and amplitude are stored as fractions of max. For example, 0.5 with a max
            // of 10 is shown as 5.
            float baseValue = mSettings.GetParameters(QSStimulatorKey.Base_Range_BaseLinePercent) * max;

            bool initialPotential = false;

            BaseLine_SliderAndTextField.SetUp((initialPotential ? "INITIAL Potential:" : "Baseline:"), baseValue, -max, max,
                BaseLine_ValueChangedCallBack, max / 10f, min);

            float amplitude = mSettings.GetParameters(QSStimulatorKey.Base_Range_AmplitudePercent) * max;
            Amplitude_SliderAndTextField.SetUp((initialPotential ? "FINAL Potential:" : "Amplitude:"), amplitude, -max, max,
                 Amplitude_ValueChangedCallBack, max / 10f, min);

            int defaultIndex;
            string units;
            List<String> availableOutputRanges = GetAvailableGainsNames(mCurrentOutPutGain, out defaultIndex, out units);
            // A device with no gain names shows a single "N/A" item.
            if (availableOutputRanges.Count <= 0)
            {
                Range_OutputRange_ComboBox.Items.Add("N/A");
                Range_OutputRange_ComboBox.SelectedIndex = 0;
            }
            else
            {
                Range_OutputRange_ComboBox.DataSource = availableOutputRanges;

                // A current gain not found in the list (negative index) falls back to the first
                // entry.
                Range_OutputRange_ComboBox.SelectedIndex = defaultIndex >= 0 ? defaultIndex : 0;
            }

            mDdialogLoading = false;
            // Called with setup set to true, so it only re-labels the sliders with units and
            // leaves the stored range alone.
            Update_Range_OutPut_Gain(true);
        }

        private void Update_Range_OutPut_Gain(bool setup)
        {
            if (mDdialogLoading)
            {
                return;
            }
            mGains = GetAvailableGains().ToList();
            if (setup == false)
            {
                // Invalid or out-of-list selections log a warning and store nothing.
                if (Range_OutputRange_ComboBox.SelectedIndex < 0 || mGains == null || (mGains.Count <= Range_OutputRange_ComboBox.SelectedIndex))
                {
                    DebugAssertError.Assert0EventMessage(EventE.GainE, IssueLevelE.WarningE, "Index error:" + Range_OutputRange_ComboBox.SelectedIndex);
                    return;
                }
                // Switching to a different range zeroes baseline and amplitude, so an old fraction
                // is not reapplied to a new scale.
                if (mCurrentOutPutGain != mGains[Range_OutputRange_ComboBox.SelectedIndex])
                {
                    mSettings.SetParameters(QSStimulatorKey.Base_Range_BaseLinePercent, 0f);
                    mSettings.SetParameters(QSStimulatorKey.Base_Range_AmplitudePercent, 0f);
                }
                mCurrentOutPutGain = mGains[Range_OutputRange_ComboBox.SelectedIndex];
                mSettings.SetParameters(QSStimulatorKey.Base_Range_OutPutRange, mCurrentOutPutGain);
            }

            int defaultIndex;
            string units;
            // Only the unit text from this call is used, for the slider labels below.
            GetAvailableGainsNames(mCurrentOutPutGain, out defaultIndex, out units);



            float min, max;
            ralviVoGains.GetslideValue(mCurrentOutPutGain, out min, out max);


            float percent = mSettings.GetParameters(QSStimulatorKey.Base_Range_BaseLinePercent);
            bool initialPotential = false;
            BaseLine_SliderAndTextField.SetUp(
                (initialPotential ? "INITIAL Potential" : "Baseline") + "(" + units + "):",
                percent * max, -max, max,
                BaseLine_ValueChangedCallBack, max / 10f, min);

            percent = mSettings.GetParameters(QSStimulatorKey.Base_Range_AmplitudePercent);
            Amplitude_SliderAndTextField.SetUp(
                (initialPotential ? "FINAL Potential:" : "Amplitude:") + "(" + units + "):",
                percent * max, -max, max,
                 Amplitude_ValueChangedCallBack, max / 10f, min);
        }

        public void BaseLine_ValueChangedCallBack(float newPercent)
        {
            // Reads the gain from the stored range first, so mCurrentOutPutGain follows the
            // settings before dividing.
            mCurrentOutPutGain = mSettings.GetParameters(QSStimulatorKey.Base_Range_OutPutRange).GetGain();
            float gain = (float)mCurrentOutPutGain.GainDoubleValue();
            // Stores the slider value divided by the gain value. For example, 2.5 with a gain
            // value of 10 stores 0.25.
            mSettings.SetParameters(QSStimulatorKey.Base_Range_BaseLinePercent, newPercent / gain);
            SettingUpdated(UpdateE.LiveUpdateE, "BaseLine changed");
        }

        public void Amplitude_ValueChangedCallBack(float newPercent)
        {
            mCurrentOutPutGain = mSettings.GetParameters(QSStimulatorKey.Base_Range_OutPutRange).GetGain();
            float gain = (float)mCurrentOutPutGain.GainDoubleValue();
            mSettings.SetParameters(QSStimulatorKey.Base_Range_AmplitudePercent, newPercent / gain);
            // The amplitude feeds the ramp slope, so the slope text is refreshed after each
            // change.
            Ramp_UpdateSlopeText();
            SettingUpdated(UpdateE.LiveUpdateE, "Amplide changed");
        }

        private void Range_OutputRange_ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            Update_Range_OutPut_Gain(false);
        }



        private void Range_SetupMode(OutPut_StimularSettings.StimulatorModeE mode)
        {
            // Re-enabled here because UpDown_Setup disables the PPM and Hz buttons, and this runs
            // on every rebuild.
            Range_RadioButton1.Enabled = true;
            Range_RadioButton2.Enabled = true;


            if (mode == OutPut_StimularSettings.StimulatorModeE.Pulse)
            {
                Pulse_Range_Setup();
                return;
            }
            if (mode == OutPut_StimularSettings.StimulatorModeE.Ramp)
            {
                Range_Setup_Ramp();
                return;
            }
            if (mode == OutPut_StimularSettings.StimulatorModeE.Sine)
            {
                SineWave_Setup();
                return;
            }
            // Triangle uses the same page layout as Sine. A mode that matches none of these leaves
            // the page unchanged.
            if (mode == OutPut_StimularSettings.StimulatorModeE.Triangle)
            {
                SineWave_Setup();
                return;
            }
            if (mode == OutPut_StimularSettings.StimulatorModeE.Up_Down_PulseRamp)
            {
                UpDown_Setup();
                return;
            }
        }


        #endregion

        #region Range Pulse
        /// <summary>
        /// Unit chosen on the range page. SetUp means "re-read the stored range type" rather than a
        /// user choice.
        /// </summary>
        private enum RangeMode
        {
            PPM,
            Hz,
            Seconds,
            SetUp
        }

        /// <summary>
        /// Current display unit. Convert2Freq and Freq2Value use it to translate between the slider
        /// and the stored Hz.
        /// </summary>
        private OutPut_StimularSettings.Range_RangeType mTimeMode;

        private bool PulseStimulator()
        {
            return mMode == OutPut_StimularSettings.StimulatorModeE.Pulse;
        }

        private void Pulse_Range_Setup()
        {
            Range_RadioButton1.Text = "PPM";
            Range_RadioButton2.Text = "Hz";
            Range_RadioButton3.Text = "s";
            Start_Delay_NumericUpDown.Enabled = true;
            Range_Freqency_SelectionChanged(RangeMode.SetUp);
            Pulse_Update_duration();
        }

        private float UpdatePulse_Duration_Max(float currentFreq, float maxFreq)
        {
            // The value passed as currentFreq is read as Hz and turned into a period in ms, capped
            // at the maximum duration. For example, 4 Hz gives 250 ms, and with a rate of 10 Hz
            // the cap is 99.5 ms.
            float durMax = MaxDuration(maxFreq);
            float targedDuration = 1f / (currentFreq) * s2ms;
            if (targedDuration > durMax)
            {
                targedDuration = durMax;
            }
            return targedDuration;
        }

        private float MaxDuration(float maxFreq)
        {
            // The longest pulse is the rate's period minus 0.5 ms, capped at 10 s. For example,
            // 0.05 Hz gives 19999.5 ms, which is capped to 10000. A rate of 0 gives infinity and
            // also returns 10000.
            float durMax = s2ms * (1f / maxFreq - .5e-3f);
            if (durMax < 10e3f)
            {
                return durMax;
            }
            return 10e3f;
        }

        private void Pulse_Update_duration()
        {
            if (!PulseStimulator())
            {
                return;
            }
            // The Pulse_Duration key holds a value in Hz, the reciprocal of the duration, as
            // RangeSlider2_ValueChangedCallBack writes it.
            float maxFreq = mSettings.GetParameters(QSStimulatorKey.Range_FreqencyRateHZ);
            float currentFreq = mSettings.GetParameters(QSStimulatorKey.Pulse_Duration);
            float targedDuration = UpdatePulse_Duration_Max(currentFreq, maxFreq);
            float durMax = MaxDuration(maxFreq);
            RangeSlider2_SliderAndTextField.Visible = true;
            RangeSlider2_SliderAndTextField.ShowOnlyTextBox(false);




            // The duration slider runs from 1 ms up to the cap derived from the current rate.
            RangeSlider2_SliderAndTextField.SetUp(
                "Pulse duration(ms):", targedDuration, 1f, durMax, RangeSlider2_ValueChangedCallBack);


        }

        public void RangeSlider2_ValueChangedCallBack(float msTime)
        {
            // Turns milliseconds into the Hz form stored under Pulse_Duration. For example, 20 ms
            // stores 50. This path does not call SettingUpdated.
            float newFreq = (1f / (msTime / s2ms));
            mSettings.SetParameters(QSStimulatorKey.Pulse_Duration, newFreq);
        }

        public void Range_Freqency__ValueChangedCallBack(float rangeValue)
        {
            // Converts the slider value from the display unit to Hz before storing it, then
            // refreshes the duration cap and the ramp slope, both of which depend on the rate.
            float newFreq = Convert2Freq(rangeValue);
            mSettings.SetParameters(QSStimulatorKey.Range_FreqencyRateHZ, newFreq);
            Pulse_Update_duration();
            Ramp_UpdateSlopeText();
            SettingUpdated(UpdateE.LiveUpdateE, "Freqency changed");
        }

        private void Range_Freqency_SelectionChanged(RangeMode mode)
        {
            OutPut_StimularSettings.Range_RangeType oldMode = mTimeMode;

            if (mode == RangeMode.Hz)
                mTimeMode = OutPut_StimularSettings.Range_RangeType.Range_HZ;
            else if (mode == RangeMode.PPM)
                mTimeMode = OutPut_StimularSettings.Range_RangeType.Range_PPM;
            else if (mode == RangeMode.Seconds)
                mTimeMode = OutPut_StimularSettings.Range_RangeType.Range_S;
            else if (mode == RangeMode.SetUp)
                mTimeMode = (OutPut_StimularSettings.Range_RangeType)mSettings.GetParameters(QSStimulatorKey.Range_RangeType).GetENUM();

            // Clicking the unit that is already active does nothing. Only a real change is stored
            // and redrawn.
            if (mode != RangeMode.SetUp && oldMode == mTimeMode)
                return;
            if (mode != RangeMode.SetUp && oldMode != mTimeMode)
            {
                mSettings.SetParameters(QSStimulatorKey.Range_RangeType, mTimeMode);
                SettingUpdated(UpdateE.UpdateNotNeededE, "Range changed");
            }

            // The range radio buttons have AutoCheck off, so this is where their checked state is
            // set.
            Range_RadioButton1.Checked = (mTimeMode == OutPut_StimularSettings.Range_RangeType.Range_PPM);
            Range_RadioButton2.Checked = (mTimeMode == OutPut_StimularSettings.Range_RangeType.Range_HZ);
            Range_RadioButton3.Checked = (mTimeMode == OutPut_StimularSettings.Range_RangeType.Range_S);


            float freq = mSettings.GetParameters(QSStimulatorKey.Range_FreqencyRateHZ);
            // The stored rate is always in Hz and is converted to the active unit for the slider.
            freq = Freq2Value(freq);

            if (mTimeMode == OutPut_StimularSettings.Range_RangeType.Range_PPM)
            {
                // The PPM range runs up to 240, which is 4 Hz. The Hz lower bound of 0.001/60
                // matches 0.001 PPM.
                RangeSlider1_LogSliderAndTextField.SetUp("Frequency(PPM):", freq, .001f, 240f, Range_Freqency__ValueChangedCallBack);
            }
            else if (mTimeMode == OutPut_StimularSettings.Range_RangeType.Range_HZ)
            {
                RangeSlider1_LogSliderAndTextField.SetUp("Frequency(Hz):", freq, .001f / 60f, 200f, Range_Freqency__ValueChangedCallBack);
            }
            else if (mTimeMode == OutPut_StimularSettings.Range_RangeType.Range_S)
            {
                if (currentStimMode != OutPut_StimularSettings.StimulatorModeE.Up_Down_PulseRamp)
                {
                    // The interval runs from 5 ms to 59998.8 s, or only up to 5 s in
                    // Up_Down_PulseRamp mode.
                    RangeSlider1_LogSliderAndTextField.SetUp("Interval(s):", freq, 5e-3f, 59998.8f, Range_Freqency__ValueChangedCallBack);
                }
                else
                {
                    RangeSlider1_LogSliderAndTextField.SetUp("Interval(s):", freq, 5e-3f, 5f, Range_Freqency__ValueChangedCallBack);
                }

            }
            else
            {
                // Reached only when the stored range type is none of the three units. The slider
                // is then left as it was.
                DebugAssertError.Assert0EventMessage(EventE.StimulatorE, IssueLevelE.WarningE, "Stimulator::RangeSelectionChanged tried to set/get a bad index.");
            }
        }

        private void Range_RadioButton1_Click(object sender, EventArgs e)
        {
            Range_Freqency_SelectionChanged(RangeMode.PPM);
        }

        private void Range_RadioButton2_Click(object sender, EventArgs e)
        {
            Range_Freqency_SelectionChanged(RangeMode.Hz);
        }

        private void Range_RadioButton3_Click(object sender, EventArgs e)
        {
            Range_Freqency_SelectionChanged(RangeMode.Seconds);
        }

        private float Convert2Freq(float value)
        {
            if (mTimeMode == OutPut_StimularSettings.Range_RangeType.Range_S)
            {
                // An interval of 0 would divide by zero, so it logs a warning and returns 0 Hz.
                if (value == 0)
                {
                    DebugAssertError.Assert0EventMessage(EventE.StimulatorE, IssueLevelE.WarningE, "Stimulator::Convert2Freq tried to /0.");
                    return 0;
                }
                // For example, 2 s gives 0.5 Hz, and 30 PPM gives 0.5 Hz through the division by
                // 60 below.
                return (1f / value);
            }
            if (mTimeMode == OutPut_StimularSettings.Range_RangeType.Range_PPM)
                return value / 60f;
            return value;
        }

        private float Freq2Value(float freq)
        {
            if (mTimeMode == OutPut_StimularSettings.Range_RangeType.Range_S)
            {
                if (freq == 0)
                {
                    DebugAssertError.Assert0EventMessage(EventE.StimulatorE, IssueLevelE.WarningE, "Stimulator::Freq2Value tried to /0.");
                    return 0;
                }
                // Inverse of Convert2Freq. For example, 0.5 Hz is shown as 2 s, or as 30 PPM.
                return (1f / freq);
            }
            if (mTimeMode == OutPut_StimularSettings.Range_RangeType.Range_PPM)
                return freq * 60f;
            return freq;
        }
        #endregion

        #region Range Ramp
        private bool RampStimulator()
        {
            return mMode == OutPut_StimularSettings.StimulatorModeE.Ramp;
        }

        private void Range_Setup_Ramp()
        {
            Range_RadioButton1.Text = "PPM";
            Range_RadioButton2.Text = "Hz";
            Range_RadioButton3.Text = "s";
            Start_Delay_NumericUpDown.Enabled = true;
            Range_Freqency_SelectionChanged(RangeMode.SetUp);


            RangeSlider2_SliderAndTextField.Visible = true;
            // Ramp mode uses the second panel only as a text line for the slope, filled by
            // Ramp_UpdateSlopeText.
            RangeSlider2_SliderAndTextField.ShowOnlyTextBox(true);
        }

        private void Ramp_UpdateSlopeText()
        {
            if (!RampStimulator())
            {
                return;
            }

            // The slope is amplitude fraction times gain value times rate. For example, 0.5 times
            // 2 times 1 Hz gives 1 V/s, and a rate of 0 shows 0.
            float amp = mSettings.GetParameters(QSStimulatorKey.Base_Range_AmplitudePercent);
            float gain = (float)mCurrentOutPutGain.GainDoubleValue();
            float freq = mSettings.GetParameters(QSStimulatorKey.Range_FreqencyRateHZ);
            float slope = 0f;
            if (freq != 0)
            {
                slope = amp * gain * freq;
            }

            // Invariant culture keeps the decimal point the same whatever the system locale.
            RangeSlider2_SliderAndTextField.UpdateText("Slope: " + slope.ToString(CultureInfo.InvariantCulture) + "V/s");

        }

        #endregion
        #region Range Sine

        private void SineWave_Setup()
        {
            Range_RadioButton1.Text = "PPM";
            Range_RadioButton2.Text = "Hz";
            Range_RadioButton3.Text = "s";
            // Start delay is disabled for Sine and Triangle, and the second panel is hidden.
            Start_Delay_NumericUpDown.Enabled = false;
            Range_Freqency_SelectionChanged(RangeMode.SetUp);
            RangeSlider2_SliderAndTextField.Visible = false;
        }

        #endregion
        #region Range UpDown

        private void UpDown_Setup()
        {
            Range_RadioButton1.Text = "PPM";
            Range_RadioButton2.Text = "Hz";
            // Only seconds are offered in this mode, so the PPM and Hz buttons are disabled.
            Range_RadioButton1.Enabled = false;
            Range_RadioButton2.Enabled = false;
            Range_RadioButton3.Text = "s";
            Range_RadioButton3.Checked = true;
            Start_Delay_NumericUpDown.Enabled = true;
            // The SetUp pass loads the stored unit. The Seconds call that follows then stores
            // Range_S and rebuilds, unless the stored unit was already seconds.
            Range_Freqency_SelectionChanged(RangeMode.SetUp);
            RangeSlider2_SliderAndTextField.Visible = false;
            Range_Freqency_SelectionChanged(RangeMode.Seconds);
        }
        #endregion

        /// <summary>
        /// Guard used by SetUpMarkerChannel. See MarkerChannelComboBox_SelectedIndexChanged.
        /// </summary>
        private bool markerSetupActive = false;

        #region BUTTONS

        private void OK_Button_Click(object sender, EventArgs e)
        {
            if (mOutPutInterfaceI != null)
            {
                // Edits were made directly on mSettings, so OK only tells the interface to apply
                // them and refresh voltage and gain. It copies nothing.
                mOutPutInterfaceI.Analog_Update_StimulatorSettings(StimulatorFlagsE.Default);
                mOutPutInterfaceI.Analog_OutPut_Update_VoltageAndGain();
            }
            Close();
        }

        private void Cancel_Button_Click(object sender, EventArgs e)
        {
            if (mSettings != null && mSettingsBackUp != null)
            {
                // Restores every value captured when the settings were loaded, undoing edits made
                // in place.
                mSettings.PlayBackState(mSettingsBackUp);
            }
            // Leave them in case the settings were changed for the gain.
            if (mOutPutInterfaceI != null)
            {
                mOutPutInterfaceI.Analog_OutPut_Update_VoltageAndGain();
            }

            Close();
        }

        #endregion

        private void OutPutGroupBox_Enter(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// Standard form disposal. It releases the designer component container, then the base
        /// form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region InitializeComponent

        /// <summary>
        /// Designer layout. The On/Off check boxes and the range radio buttons have AutoCheck off,
        /// so the code above sets their checked state. Each control event is wired to its handler
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            OK_Button = new Button();
            Cancel_Button = new Button();
            OffCheckBox = new CheckBox();
            OnCheckBox = new CheckBox();
            OutPutGroupBox = new GroupBox();
            label9 = new Label();
            Start_Delay_NumericUpDown = new NumericUpDown();
            label8 = new Label();
            label7 = new Label();
            NumberOfPulses_text = new NumericUpDown();
            MarkerChannelComboBox = new ComboBox();
            Output_Pulses_RadioButton = new RadioButton();
            OutPut_Continuousl_radioButton = new RadioButton();
            RangeGroupBox = new GroupBox();
            Range_OutputRange_ComboBox = new ComboBox();
            Range_RadioButton3 = new RadioButton();
            Range_RadioButton2 = new RadioButton();
            Range_RadioButton1 = new RadioButton();
            Range_Label_Radio = new Label();
            Range_Label = new Label();
            label1 = new Label();
            ModeComboBox = new ComboBox();
            RangeSlider2_SliderAndTextField = new Custom_SliderAndTextField();
            RangeSlider1_LogSliderAndTextField = new Custom_LogSliderAndTextField();
            Amplitude_SliderAndTextField = new Custom_SliderAndTextField();
            BaseLine_SliderAndTextField = new Custom_SliderAndTextField();
            OutPutGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(Start_Delay_NumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(NumberOfPulses_text)).BeginInit();
            RangeGroupBox.SuspendLayout();
            SuspendLayout();
            // 
            // OK_Button
            // 
            OK_Button.Location = new System.Drawing.Point(426, 376);
            OK_Button.Name = "OK_Button";
            OK_Button.Size = new System.Drawing.Size(75, 23);
            OK_Button.TabIndex = 1;
            OK_Button.Text = "OK";
            OK_Button.UseVisualStyleBackColor = true;
            OK_Button.Click += new EventHandler(OK_Button_Click);
            // 
            // Cancel_Button
            // 
            Cancel_Button.DialogResult = DialogResult.Cancel;
            Cancel_Button.Location = new System.Drawing.Point(507, 376);
            Cancel_Button.Name = "Cancel_Button";
            Cancel_Button.Size = new System.Drawing.Size(75, 23);
            Cancel_Button.TabIndex = 2;
            Cancel_Button.Text = "Cancel";
            Cancel_Button.UseVisualStyleBackColor = true;
            Cancel_Button.Click += new EventHandler(Cancel_Button_Click);
            // 
            // OffCheckBox
            // 
            OffCheckBox.Appearance = Appearance.Button;
            OffCheckBox.AutoCheck = false;
            OffCheckBox.Location = new System.Drawing.Point(522, 9);
            OffCheckBox.Name = "OffCheckBox";
            OffCheckBox.Size = new System.Drawing.Size(60, 23);
            OffCheckBox.TabIndex = 12;
            OffCheckBox.Text = "O&ff";
            OffCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            OffCheckBox.UseVisualStyleBackColor = true;
            OffCheckBox.Click += new EventHandler(OffCheckBox_Click);
            // 
            // OnCheckBox
            // 
            OnCheckBox.Appearance = Appearance.Button;
            OnCheckBox.AutoCheck = false;
            OnCheckBox.Location = new System.Drawing.Point(456, 9);
            OnCheckBox.Name = "OnCheckBox";
            OnCheckBox.Size = new System.Drawing.Size(60, 23);
            OnCheckBox.TabIndex = 11;
            OnCheckBox.Text = "&On";
            OnCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            OnCheckBox.UseVisualStyleBackColor = true;
            OnCheckBox.Click += new EventHandler(OnCheckBox_Click);
            // 
            // OutPutGroupBox
            // 
            OutPutGroupBox.Controls.Add(label9);
            OutPutGroupBox.Controls.Add(Start_Delay_NumericUpDown);
            OutPutGroupBox.Controls.Add(label8);
            OutPutGroupBox.Controls.Add(label7);
            OutPutGroupBox.Controls.Add(NumberOfPulses_text);
            OutPutGroupBox.Controls.Add(MarkerChannelComboBox);
            OutPutGroupBox.Controls.Add(Output_Pulses_RadioButton);
            OutPutGroupBox.Controls.Add(OutPut_Continuousl_radioButton);
            OutPutGroupBox.Location = new System.Drawing.Point(10, 40);
            OutPutGroupBox.Name = "OutPutGroupBox";
            OutPutGroupBox.Size = new System.Drawing.Size(572, 101);
            OutPutGroupBox.TabIndex = 17;
            OutPutGroupBox.TabStop = false;
            OutPutGroupBox.Text = "Output";
            OutPutGroupBox.Enter += new EventHandler(OutPutGroupBox_Enter);
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Location = new System.Drawing.Point(405, 72);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(59, 13);
            label9.TabIndex = 37;
            label9.Text = "Delay (ms):";
            // 
            // Start_Delay_NumericUpDown
            // 
            Start_Delay_NumericUpDown.Location = new System.Drawing.Point(470, 70);
            Start_Delay_NumericUpDown.Maximum = new decimal(new int[] {
            MaxDelay_Default,
            0,
            0,
            0});
            Start_Delay_NumericUpDown.Name = "Start_Delay_NumericUpDown";
            Start_Delay_NumericUpDown.Size = new System.Drawing.Size(95, 20);
            Start_Delay_NumericUpDown.TabIndex = 25;
            Start_Delay_NumericUpDown.ValueChanged += new EventHandler(Start_Delay_NumericUpDown_ValueChanged);
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new System.Drawing.Point(372, 46);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(92, 13);
            label8.TabIndex = 33;
            label8.Text = "Number of pulses:";
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new System.Drawing.Point(380, 21);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(84, 13);
            label7.TabIndex = 32;
            label7.Text = "Marker channel:";
            // 
            // NumberOfPulses_text
            // 
            NumberOfPulses_text.Location = new System.Drawing.Point(470, 44);
            NumberOfPulses_text.Name = "NumberOfPulses_text";
            NumberOfPulses_text.Size = new System.Drawing.Size(95, 20);
            NumberOfPulses_text.TabIndex = 24;
            NumberOfPulses_text.ValueChanged += new EventHandler(NumberOfPulses_text_ValueChanged);
            // 
            // MarkerChannelComboBox
            // 
            MarkerChannelComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            MarkerChannelComboBox.FormattingEnabled = true;
            MarkerChannelComboBox.Location = new System.Drawing.Point(470, 15);
            MarkerChannelComboBox.Name = "MarkerChannelComboBox";
            MarkerChannelComboBox.Size = new System.Drawing.Size(95, 21);
            MarkerChannelComboBox.TabIndex = 23;
            MarkerChannelComboBox.SelectedIndexChanged += new EventHandler(MarkerChannelComboBox_SelectedIndexChanged);
            // 
            // Output_Pulses_RadioButton
            // 
            Output_Pulses_RadioButton.AutoSize = true;
            Output_Pulses_RadioButton.Location = new System.Drawing.Point(23, 42);
            Output_Pulses_RadioButton.Name = "Output_Pulses_RadioButton";
            Output_Pulses_RadioButton.Size = new System.Drawing.Size(124, 17);
            Output_Pulses_RadioButton.TabIndex = 21;
            Output_Pulses_RadioButton.TabStop = true;
            Output_Pulses_RadioButton.Text = "Set number of pulses";
            Output_Pulses_RadioButton.UseVisualStyleBackColor = true;
            Output_Pulses_RadioButton.Click += new EventHandler(Output_radioButton2_Click);
            // 
            // OutPut_Continuousl_radioButton
            // 
            OutPut_Continuousl_radioButton.AutoSize = true;
            OutPut_Continuousl_radioButton.Location = new System.Drawing.Point(23, 19);
            OutPut_Continuousl_radioButton.Name = "OutPut_Continuousl_radioButton";
            OutPut_Continuousl_radioButton.Size = new System.Drawing.Size(85, 17);
            OutPut_Continuousl_radioButton.TabIndex = 20;
            OutPut_Continuousl_radioButton.TabStop = true;
            OutPut_Continuousl_radioButton.Text = "Continuously";
            OutPut_Continuousl_radioButton.UseVisualStyleBackColor = true;
            OutPut_Continuousl_radioButton.Click += new EventHandler(OutPut_radioButton1_Click);
            // 
            // RangeGroupBox
            // 
            RangeGroupBox.Controls.Add(RangeSlider2_SliderAndTextField);
            RangeGroupBox.Controls.Add(RangeSlider1_LogSliderAndTextField);
            RangeGroupBox.Controls.Add(Amplitude_SliderAndTextField);
            RangeGroupBox.Controls.Add(BaseLine_SliderAndTextField);
            RangeGroupBox.Controls.Add(Range_OutputRange_ComboBox);
            RangeGroupBox.Controls.Add(Range_RadioButton3);
            RangeGroupBox.Controls.Add(Range_RadioButton2);
            RangeGroupBox.Controls.Add(Range_RadioButton1);
            RangeGroupBox.Controls.Add(Range_Label_Radio);
            RangeGroupBox.Controls.Add(Range_Label);
            RangeGroupBox.Location = new System.Drawing.Point(10, 150);
            RangeGroupBox.Name = "RangeGroupBox";
            RangeGroupBox.Size = new System.Drawing.Size(572, 220);
            RangeGroupBox.TabIndex = 16;
            RangeGroupBox.TabStop = false;
            RangeGroupBox.Text = "Range:";
            // 
            // Range_OutputRange_ComboBox
            // 
            Range_OutputRange_ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            Range_OutputRange_ComboBox.FormattingEnabled = true;
            Range_OutputRange_ComboBox.Location = new System.Drawing.Point(426, 16);
            Range_OutputRange_ComboBox.Name = "Range_OutputRange_ComboBox";
            Range_OutputRange_ComboBox.Size = new System.Drawing.Size(75, 21);
            Range_OutputRange_ComboBox.TabIndex = 33;
            Range_OutputRange_ComboBox.SelectedIndexChanged += new EventHandler(Range_OutputRange_ComboBox_SelectedIndexChanged);
            // 
            // Range_RadioButton3
            // 
            Range_RadioButton3.AutoCheck = false;
            Range_RadioButton3.AutoSize = true;
            Range_RadioButton3.Location = new System.Drawing.Point(158, 20);
            Range_RadioButton3.Name = "Range_RadioButton3";
            Range_RadioButton3.Size = new System.Drawing.Size(30, 17);
            Range_RadioButton3.TabIndex = 32;
            Range_RadioButton3.TabStop = true;
            Range_RadioButton3.Text = "s";
            Range_RadioButton3.UseVisualStyleBackColor = true;
            Range_RadioButton3.Click += new EventHandler(Range_RadioButton3_Click);
            // 
            // Range_RadioButton2
            // 
            Range_RadioButton2.AutoCheck = false;
            Range_RadioButton2.AutoSize = true;
            Range_RadioButton2.Location = new System.Drawing.Point(114, 20);
            Range_RadioButton2.Name = "Range_RadioButton2";
            Range_RadioButton2.Size = new System.Drawing.Size(38, 17);
            Range_RadioButton2.TabIndex = 31;
            Range_RadioButton2.TabStop = true;
            Range_RadioButton2.Text = "Hz";
            Range_RadioButton2.UseVisualStyleBackColor = true;
            Range_RadioButton2.Click += new EventHandler(Range_RadioButton2_Click);
            // 
            // Range_RadioButton1
            // 
            Range_RadioButton1.AutoCheck = false;
            Range_RadioButton1.AutoSize = true;
            Range_RadioButton1.Location = new System.Drawing.Point(63, 20);
            Range_RadioButton1.Name = "Range_RadioButton1";
            Range_RadioButton1.Size = new System.Drawing.Size(48, 17);
            Range_RadioButton1.TabIndex = 30;
            Range_RadioButton1.TabStop = true;
            Range_RadioButton1.Text = "PPM";
            Range_RadioButton1.UseVisualStyleBackColor = true;
            Range_RadioButton1.Click += new EventHandler(Range_RadioButton1_Click);
            // 
            // Range_Label_Radio
            // 
            Range_Label_Radio.AutoSize = true;
            Range_Label_Radio.Location = new System.Drawing.Point(15, 22);
            Range_Label_Radio.Name = "Range_Label_Radio";
            Range_Label_Radio.Size = new System.Drawing.Size(42, 13);
            Range_Label_Radio.TabIndex = 22;
            Range_Label_Radio.Text = "Range:";
            // 
            // Range_Label
            // 
            Range_Label.AutoSize = true;
            Range_Label.Location = new System.Drawing.Point(348, 22);
            Range_Label.Name = "Range_Label";
            Range_Label.Size = new System.Drawing.Size(72, 13);
            Range_Label.TabIndex = 10;
            Range_Label.Text = "Output range:";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(15, 12);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(37, 13);
            label1.TabIndex = 7;
            label1.Text = "Mode:";
            // 
            // ModeComboBox
            // 
            ModeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            ModeComboBox.FormattingEnabled = true;
            ModeComboBox.Location = new System.Drawing.Point(58, 9);
            ModeComboBox.Name = "ModeComboBox";
            ModeComboBox.Size = new System.Drawing.Size(120, 21);
            ModeComboBox.TabIndex = 10;
            ModeComboBox.SelectedIndexChanged += new EventHandler(ModeComboBox_SelectedIndexChanged);
            // 
            // RangeSlider2_SliderAndTextField
            // 
            RangeSlider2_SliderAndTextField.BorderStyle = BorderStyle.FixedSingle;
            RangeSlider2_SliderAndTextField.LabelName = "Pulse Duration";
            RangeSlider2_SliderAndTextField.Location = new System.Drawing.Point(8, 141);
            RangeSlider2_SliderAndTextField.Margin = new System.Windows.Forms.Padding(4);
            RangeSlider2_SliderAndTextField.Name = "RangeSlider2_SliderAndTextField";
            RangeSlider2_SliderAndTextField.Size = new System.Drawing.Size(269, 72);
            RangeSlider2_SliderAndTextField.TabIndex = 40;
            // 
            // RangeSlider1_LogSliderAndTextField
            // 
            RangeSlider1_LogSliderAndTextField.BorderStyle = BorderStyle.FixedSingle;
            RangeSlider1_LogSliderAndTextField.LabelName = null;
            RangeSlider1_LogSliderAndTextField.Location = new System.Drawing.Point(8, 51);
            RangeSlider1_LogSliderAndTextField.Margin = new System.Windows.Forms.Padding(4);
            RangeSlider1_LogSliderAndTextField.Name = "RangeSlider1_LogSliderAndTextField";
            RangeSlider1_LogSliderAndTextField.Size = new System.Drawing.Size(269, 72);
            RangeSlider1_LogSliderAndTextField.TabIndex = 35;
            // 
            // Amplitude_SliderAndTextField
            // 
            Amplitude_SliderAndTextField.BorderStyle = BorderStyle.FixedSingle;
            Amplitude_SliderAndTextField.LabelName = "Ampliude";
            Amplitude_SliderAndTextField.Location = new System.Drawing.Point(296, 49);
            Amplitude_SliderAndTextField.Margin = new System.Windows.Forms.Padding(4);
            Amplitude_SliderAndTextField.Name = "Amplitude_SliderAndTextField";
            Amplitude_SliderAndTextField.Size = new System.Drawing.Size(269, 74);
            Amplitude_SliderAndTextField.TabIndex = 38;
            // 
            // BaseLine_SliderAndTextField
            // 
            BaseLine_SliderAndTextField.BorderStyle = BorderStyle.FixedSingle;
            BaseLine_SliderAndTextField.LabelName = null;
            BaseLine_SliderAndTextField.Location = new System.Drawing.Point(296, 141);
            BaseLine_SliderAndTextField.Margin = new System.Windows.Forms.Padding(4);
            BaseLine_SliderAndTextField.Name = "BaseLine_SliderAndTextField";
            BaseLine_SliderAndTextField.Size = new System.Drawing.Size(269, 72);
            BaseLine_SliderAndTextField.TabIndex = 42;
            // 
            // Stimulator
            // 
            AcceptButton = OK_Button;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = Cancel_Button;
            ClientSize = new System.Drawing.Size(594, 411);
            Controls.Add(OffCheckBox);
            Controls.Add(OnCheckBox);
            Controls.Add(OutPutGroupBox);
            Controls.Add(RangeGroupBox);
            Controls.Add(label1);
            Controls.Add(Cancel_Button);
            Controls.Add(OK_Button);
            Controls.Add(ModeComboBox);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MaximumSize = new System.Drawing.Size(600, 440);
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(600, 440);
            Name = "Stimulator";
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Stimulator";
            OutPutGroupBox.ResumeLayout(false);
            OutPutGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(Start_Delay_NumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(NumberOfPulses_text)).EndInit();
            RangeGroupBox.ResumeLayout(false);
            RangeGroupBox.PerformLayout();
            ResumeLayout(false);
            PerformLayout();

        }


        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Controls created and wired in InitializeComponent, which the constructor must call
        /// before LoadSettings and SetUpDialog touch them.
        /// </summary>
        private ComboBox ModeComboBox;
        private Button OK_Button;
        private Button Cancel_Button;
        private Label label1;
        private Label Range_Label;
        private GroupBox RangeGroupBox;
        private RadioButton Range_RadioButton3;
        private RadioButton Range_RadioButton2;
        private RadioButton Range_RadioButton1;
        private Label Range_Label_Radio;
        private GroupBox OutPutGroupBox;
        private NumericUpDown NumberOfPulses_text;
        private ComboBox MarkerChannelComboBox;
        private RadioButton Output_Pulses_RadioButton;
        private RadioButton OutPut_Continuousl_radioButton;
        private Label label7;
        private ComboBox Range_OutputRange_ComboBox;
        private Label label8;
        private CheckBox OnCheckBox;
        private CheckBox OffCheckBox;
        private Custom_SliderAndTextField BaseLine_SliderAndTextField;
        private Custom_SliderAndTextField Amplitude_SliderAndTextField;
        private ManagementLayerNS.UserInterface.Controls.Custom_LogSliderAndTextField RangeSlider1_LogSliderAndTextField;
        private ManagementLayerNS.UserInterface.Controls.Custom_SliderAndTextField RangeSlider2_SliderAndTextField;
        private Label label9;
        private NumericUpDown Start_Delay_NumericUpDown;
        #endregion
    }
}
