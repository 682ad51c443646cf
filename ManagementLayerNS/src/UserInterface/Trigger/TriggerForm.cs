/*
 * Builds a dialog that edits trigger, start, external marker, sampling and scan speed settings. It
 * reads and writes these through the object from Trigger_Settings.Settings and through static
 * Helper_ properties. Each Setup method takes a flag: true fills the controls from the stored
 * settings, and false writes the control values back. SetupTriggerDropDown is the hub: after
 * handling the trigger mode it calls SetupStartStop, which in turn calls the start timer, marker
 * and sampling steps, and then calls the internal timer and channel level steps. Change handlers
 * save and then reload, and the SetupLoading and SetupSamplingLoading flags stop these rebuilds
 * from re-entering one another. Closing saves everything, posts a SettingsChangedE event and
 * closes the form, while the scan speed controls are handed to SpeedHelper.
 */
using System;
using System.Windows.Forms;
using ManagementLayerNS.Channel_Management;
using InterfaceFactoryNS;
using InterfaceFactoryNS.CommonTypes;
using ManagementLayerNS.UserInterface.HardWareDialogs;
using InterfaceFactoryNS.QuickSetSettings;

namespace ManagementLayerNS.UserInterface.Trigger
{
    /// <summary>
    /// This form allow user to set a trigger and external trigger settings
    /// </summary>
    public class TriggerForm : DialogBaseClass
    {
        /// <summary>
        /// Keyed store read with GetParameters and written with SetParameters using
        /// QSTriggerSettingsKey values; the static Trigger_Settings helpers are used alongside it
        /// for mode, start and sampling values.
        /// </summary>
        private readonly Trigger_Settings triggerSettings;

        private bool _mSetupLoading;

        /// <summary>
        /// While true, the trigger, start, stop and mode list handlers return at once, so filling
        /// or rebuilding a list does not set off another save.
        /// </summary>
        private bool SetupLoading
        {
            get { return _mSetupLoading; }
            set { _mSetupLoading = value; }
        }

        /// <summary>
        /// Supplies the device layer, the per-channel units used for the level slider, and is
        /// passed on to SpeedHelper and to the external options dialog.
        /// </summary>
        private readonly IManagementObjectCollection mManagementObject;
        /// <summary>
        /// Used only in the constructor, to count the channels of the default settings record.
        /// </summary>
        private readonly ChannelCoordinatorI mChannelCoordinator;
        /// <summary>
        /// Sets how many "Channel N" items the trigger list gets, and bounds a stored trigger
        /// channel when it is loaded.
        /// </summary>
        private readonly int totalChannelCount;
        /// <summary>
        /// Sets how many "Input channel N" items the marker list gets after "Off".
        /// </summary>
        private readonly int hardWaretotalChannelCount;

        /// <summary>
        /// Handles the frequency, duration and sample count controls; all three of their change
        /// events are passed straight to it.
        /// </summary>
        private readonly SpeedHelper mSpeedHelper;

        private const string ExternalTrigger = "External Trigger";
        private const string InternalTrigger = "Internal Trigger";
        private const string UserTrigger = "User Trigger";
        private const string Channel = "Channel";
        private const string AtEvent = "At Event";
        private const string Posttrigger = "Post-trigger";
        private const string Pretrigger = "Pre-trigger";
        private const string OFF_String = "Off";
        private const string Inputchannel = "Input channel";
        private const string SingleModeString = "Single";
        private const string RepetitveModeString = "Repetitve";
        private const string MultipleModeString = "Multiple";
        private const string AverageModeString = "Average";
        /// <summary>
        /// Sweep and delay limits are applied to the spin boxes on every sampling load, replacing
        /// whatever the designer set.
        /// </summary>
        private const int NumberOfSweepsMin = 1;
        private const int NumberOfSweepsMax = 64;
        private const int DelayBetweenSweepsMin_milSec = 0;
        private const int DelayBetweenSweepsMax_milSec = 10000;
        private const int DelayBetweenSweepsMax_increment = 100;

        /// <summary>
        /// Set only while SetupSampling refills the mode list, so modeComboBox_SelectedIndexChanged
        /// ignores the selection that the refill makes.
        /// </summary>
        private bool SetupSamplingLoading;

        public TriggerForm(IManagementObjectCollection storage)
        {
            // The steps run in a fixed order: count channels, build the controls, load the trigger
            // settings, then create and bind the speed helper.
            mManagementObject = storage;
            mChannelCoordinator = new ChannelCoordinator(storage, RecordIndex.DefaultSettingsRecord);
            totalChannelCount = mChannelCoordinator.GetRecordInfo.ChannelCount();
            // Without a device layer the hardware count stays 0 and the marker list holds only
            // "Off".
            if (mManagementObject.IeCorderLayer != null && mManagementObject.IeCorderLayer.DeviceInterfaceI() != null)
            {
                hardWaretotalChannelCount = mManagementObject.IeCorderLayer.DeviceInterfaceI().HardwareCapabilitiesInterface.InputAnalogCount();
            }

            InitializeComponent();
            // Value is already 1 from the designer, so these limits leave it unchanged and raise
            // no ValueChanged while mSpeedHelper is still null.
            samplesNumericUpDown.Minimum = 1;
            samplesNumericUpDown.Maximum = 1000000;

            // Must be assigned before SetupTriggerDropDown, which reads from it on its first line
            // of work.
            triggerSettings = Trigger_Settings.Settings;
            SetupUI(DialogStyeE.FixedSingleE);

            // Blocks the list handlers while the initial choices are filled, so no partial state
            // is saved.
            SetupLoading = true;
            // This load cascades into every Setup method, including SetupSampling, whose closing
            // call into triggerComboBox_SelectedIndexChanged returns at once because SetupLoading
            // is true.
            SetupTriggerDropDown(true);
            SetupLoading = false;

            // Created before the frequency list is bound, since binding can raise
            // FreqComboBox_SelectedIndexChanged, which calls into mSpeedHelper.
            mSpeedHelper = new SpeedHelper(mManagementObject);
            // setupValue is set for the binding and the first UpdateTimeSettings call only, and is
            // cleared once both are done.
            mSpeedHelper.setupValue = true;
            FreqComboBox.DataSource = mSpeedHelper.SpeedString;
            mSpeedHelper.UpdateTimeSettings(FreqComboBox, samplesNumericUpDown, timeNumericUpDown);
            mSpeedHelper.setupValue = false;
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            // Held during Save so list events raised by the reload do not start a second save. The
            // change notice is sent only after the settings are stored.
            SetupLoading = true;
            Save();
            SetupLoading = false;
            // Both source and target are the management layer, sent on the main thread with no
            // payloads.
            EventMessageV2 mes = new EventMessageV2(ClassId.ManagementLayerE, ClassId.ManagementLayerE, RalvivoThreadsV2.MainThread, MessageId.SettingsChangedE, PayLoadType.None, null, PayLoadType.None, null);
            NotificationCenterV2.GetNc().RegisterEvent(mes);

            // closeButton is both AcceptButton and CancelButton, so Enter and Escape also run this
            // handler and save before closing.
            Close();
        }

        /// <summary>
        /// Reads the static helper on every access, so once Save writes Helper_TriggerMode, later
        /// reads in the same pass see the new mode.
        /// </summary>
        private Trigger_Settings.TriggerMode_RangeType TriggerMode
        {
            get
            {
                return Trigger_Settings.Helper_TriggerMode;
            }
        }

        /// <summary>
        /// Maps between trigger list positions and TriggerMode_RangeType values when the "User
        /// Trigger" item is hidden. Positions 0 and 1 never shift. With the item hidden, list
        /// position 2 is "Channel 1" and saves as 3; loading turns 3 back into 2.
        /// </summary>
        private int correctIndex(int index, bool save)
        {
            if (ShowUserTrigger())
            {
                return index;
            }

            // A position of -1 (nothing selected) also passes through unchanged here.
            if (index < 2)
            {
                return index;
            }

            if (save)
            {
                return index + 1;
            }
            else
            {
                return index - 1;
            }
        }

        /// <summary>
        /// Depends only on the static sampling mode, so as soon as SetupSampling(false) stores a
        /// new mode, the answer changes for the calls that follow.
        /// </summary>
        private bool ShowUserTrigger()
        {
            // User Trigger is hidden only in compressed sampling mode.
            if (Trigger_Settings.Helper_SamplingMode == Trigger_Settings.SamplingMode.Superimpose)
            {
                return false;
            }

            return true;
        }

        private void SetupTriggerDropDown(bool loading)
        {
            if (loading)
            {
                // The mode is read once, so the selection and the branches below all work from the
                // same value while the list is rebuilt.
                var loadingTriggerMode = TriggerMode;

                triggerComboBox.Items.Clear();

                triggerComboBox.Items.Add(ExternalTrigger);
                triggerComboBox.Items.Add(InternalTrigger);
                if (ShowUserTrigger())
                {
                    triggerComboBox.Items.Add(UserTrigger);
                }

                // Items are numbered from 1 for display, while the stored trigger channel is
                // zero-based.
                for (int i = 0; i < totalChannelCount; i++)
                {
                    triggerComboBox.Items.Add(Channel + " " + (i + 1).ToString());
                }

                // External, Internal and User Trigger are picked by their enum value, so the first
                // list items must stay in that enum order.
                if ((int)loadingTriggerMode < 3)
                {
                    triggerComboBox.SelectedIndex = correctIndex((int)loadingTriggerMode, false);
                }
                else
                {
                    // A stored channel beyond the current channel count falls back to the first
                    // channel.
                    short selChannel = triggerSettings.GetParameters(QSTriggerSettingsKey.TriggerChannelMode, false).GetInt16();
                    if (selChannel >= totalChannelCount)
                    {
                        selChannel = 0;
                    }

                    // Channel items start after the fixed items. For the second channel
                    // (selChannel 1), that is position 4 with User Trigger shown and 3 with it
                    // hidden.
                    triggerComboBox.SelectedIndex = (int)selChannel + correctIndex(3, false);
                }

                // Every mode-specific control is hidden first so that only the branch below
                // re-enables those for the current mode.
                ClearItems();
                // Only one branch applies per load; user event and any other mode leave every
                // control hidden by ClearItems.
                if (loadingTriggerMode == Trigger_Settings.TriggerMode_RangeType.ExternalTrigger)
                {
                    SetupExternalTrigger();
                }
                else if (loadingTriggerMode == Trigger_Settings.TriggerMode_RangeType.InternalTrigger)
                {
                    // An internal trigger always starts post-trigger and stops after the total
                    // time.
                    triggerSettings.SetParameters(QSTriggerSettingsKey.TriggerMode_Start, Trigger_Settings.TriggerStart.PostTrigger, QuickFlags.kQuickNotSetOptionFlag);
                    triggerSettings.SetParameters(QSTriggerSettingsKey.TriggerMode_End, Trigger_Settings.TriggerEnd.FixedDuration, QuickFlags.kQuickNotSetOptionFlag);
                }
                else if (loadingTriggerMode == Trigger_Settings.TriggerMode_RangeType.ChannelTrigger)
                {
                    // A channel trigger enables the slope buttons and shows the level slider, and
                    // does not show the Options button.
                    risingRadioButton.Enabled = true;
                    fallingRadioButton.Enabled = true;
                    channelTriggerValue.Visible = true;
                }

                // The slope is loaded for every mode. Any stored slope other than SlopeUp shows as
                // falling, because falling is set as the complement.
                risingRadioButton.Checked = (Trigger_Settings.TriggerSlope)this.triggerSettings.GetParameters(QSTriggerSettingsKey.Trigger_Slope, false).GetENUM() == Trigger_Settings.TriggerSlope.SlopeUp; ;
                fallingRadioButton.Checked = !risingRadioButton.Checked;
            }
            else
            {
                // This default is replaced on every path that gets past the check below, since
                // both branches assign triggerMode.
                Trigger_Settings.TriggerMode_RangeType triggerMode = Trigger_Settings.TriggerMode_RangeType.InternalTrigger;
                short selectedIndex = (short)triggerComboBox.SelectedIndex;
                short midIndex = 0;
                // With nothing selected the method returns before the start, timer and channel
                // settings are saved.
                if (selectedIndex < 0)
                {
                    return;
                }

                // With User Trigger hidden, position 3 ("Channel 2") becomes 4 here, which gives
                // ChannelTrigger with midIndex 1.
                selectedIndex = (short)correctIndex(selectedIndex, true);

                if (selectedIndex < 3)
                {
                    // The list position is cast straight to the mode, relying on the same item
                    // order.
                    triggerMode = (Trigger_Settings.TriggerMode_RangeType)selectedIndex;
                }
                else
                {
                    // Non-channel modes keep midIndex at 0, so the stored channel is reset to the
                    // first one.
                    midIndex = (short)(selectedIndex - 3);
                    triggerMode = Trigger_Settings.TriggerMode_RangeType.ChannelTrigger;
                }
                Trigger_Settings.Helper_TriggerMode = triggerMode;
                // Written for every mode, so a non-channel trigger stores channel 0.
                triggerSettings.SetParameters(QSTriggerSettingsKey.TriggerChannelMode, midIndex, QuickFlags.kQuickNotSetOptionFlag);
                // The timer fields are visible only for an internal trigger, so the duration is
                // stored only then.
                if (triggerMilSecondTimerUserControl.Visible)
                {
                    // Seconds and milliseconds fields combine into one span: 2 and 500 give 2.5 s.
                    TimeSpan timerDuration = new TimeSpan(0, 0, 0, (int)triggerSecondTimerUserControl.Value, (int)triggerMilSecondTimerUserControl.Value);
                    triggerSettings.SetParameters(QSTriggerSettingsKey.Time_InternalTimer, timerDuration, QuickFlags.kQuickNotSetOptionFlag);
                }

                // A checked rising button stores SlopeUp; otherwise SlopDown is stored.
                triggerSettings.SetParameters(QSTriggerSettingsKey.Trigger_Slope, risingRadioButton.Checked ? Trigger_Settings.TriggerSlope.SlopeUp : Trigger_Settings.TriggerSlope.SlopDown, QuickFlags.kQuickNotSetOptionFlag);
                // The start is saved by list position. This relies on the start list items being
                // added in TriggerStart enum order.
                triggerSettings.SetParameters(QSTriggerSettingsKey.TriggerMode_Start, (Trigger_Settings.TriggerStart)startComboBox.SelectedIndex, QuickFlags.kQuickNotSetOptionFlag);
            }
            // These steps run for both load and save, after the trigger mode itself is handled.
            SetupStartStop(loading);
            SetupInternalTrigger(loading);
            SetupChannelTrigger(loading);
        }

        /// <summary>
        /// On load this rebuilds the start list for the current mode; on save it has no step of its
        /// own and only forwards to the three sub-steps below.
        /// </summary>
        private void SetupStartStop(bool loading)
        {
            if (loading)
            {
                Trigger_Settings.TriggerMode_RangeType triggerMode = TriggerMode;

                startComboBox.Items.Clear();
                startComboBox.Items.Add(AtEvent);
                // Pre- and post-trigger are offered only for an external or channel trigger with
                // the stimulator off. Otherwise only "At Event" is listed and the start is stored
                // as post-trigger.
                if ((triggerMode == Trigger_Settings.TriggerMode_RangeType.ExternalTrigger ||
                    triggerMode == Trigger_Settings.TriggerMode_RangeType.ChannelTrigger) &&
                    OutPut_StimularSettings.Helper_Stimulator_Enabled == false)
                {
                    startComboBox.Items.Add(Posttrigger);
                    startComboBox.Items.Add(Pretrigger);
                    startComboBox.Enabled = true;
                    // The list position equals the TriggerStart value, so item order must match
                    // that enum.
                    startComboBox.SelectedIndex = (int)triggerSettings.GetParameters(QSTriggerSettingsKey.TriggerMode_Start, false).GetENUM();
                }
                else
                {
                    startComboBox.Enabled = false;
                    startComboBox.SelectedIndex = 0;
                    triggerSettings.SetParameters(QSTriggerSettingsKey.TriggerMode_Start, Trigger_Settings.TriggerStart.PostTrigger, QuickFlags.kQuickNotSetOptionFlag);
                }
            }

            // All three run in both directions, so the marker and sampling settings are saved
            // whenever the trigger settings are saved.
            SetupStartTimers(loading);
            ExternalTriggerSetup(loading);
            SetupSampling(loading);
        }

        /// <summary>
        /// Start delay is stored as a TimeSpan and edited in milliseconds, so a stored 0.25 s shows
        /// as 250. NumericUpDown.Value throws if the stored delay falls outside the control's 0 to
        /// 10000 ms range.
        /// </summary>
        private void SetupStartTimers(bool loading)
        {
            if (loading)
            {
                // The start delay field is hidden only for post-trigger; its value is in
                // milliseconds.
                if (Trigger_Settings.Helper_TriggerMode_Start == Trigger_Settings.TriggerStart.PostTrigger)
                {
                    startMilSecondsTimerUserControl.Visible = false;
                    startSecondsTimerUserControllabel1.Visible = false;
                }
                else
                {
                    startMilSecondsTimerUserControl.Visible = true;
                    startSecondsTimerUserControllabel1.Visible = true;
                }

                // The value is loaded even while the field is hidden, so a later save writes back
                // the same delay instead of zero.
                startMilSecondsTimerUserControl.Value = (decimal)triggerSettings.GetParameters(QSTriggerSettingsKey.Time_Start, false).GetTimeSpan().TotalMilliseconds;
            }
            else
            {
                // Written on every save, whether or not the field is visible.
                triggerSettings.SetParameters(QSTriggerSettingsKey.Time_Start, TimeSpan.FromMilliseconds((double)startMilSecondsTimerUserControl.Value), QuickFlags.kQuickNotSetOptionFlag);
            }
        }

        /// <summary>
        /// Hides or disables every control tied to one trigger mode; the load branch then turns on
        /// those for the current mode, and SetupInternalTrigger shows the timer fields.
        /// </summary>
        private void ClearItems()
        {
            externalOptionsTriggerButton.Visible = false;
            triggerMilSecondTimerUserControl.Visible = false;
            triggerSecondTimerUserControl.Visible = false;
            triggerSecondTimerUserControllabel.Visible = false;
            triggerSecondTimerUserControllabel2.Visible = false;
            channelTriggerValue.Visible = false;
            risingRadioButton.Enabled = false;
            fallingRadioButton.Enabled = false;
        }

        /// <summary>
        /// Called only on load, for an external trigger: shows the Options button and enables the
        /// slope buttons.
        /// </summary>
        private void SetupExternalTrigger()
        {
            externalOptionsTriggerButton.Visible = true;
            risingRadioButton.Enabled = true;
            fallingRadioButton.Enabled = true;
        }

        /// <summary>
        /// On load the timer fields are shown only for an internal trigger, but their values are
        /// filled in for every mode so that a save keeps the stored duration.
        /// </summary>
        private void SetupInternalTrigger(bool loading)
        {
            if (loading)
            {
                if (TriggerMode == Trigger_Settings.TriggerMode_RangeType.InternalTrigger)
                {
                    triggerMilSecondTimerUserControl.Visible = true;
                    triggerSecondTimerUserControl.Visible = true;
                    triggerSecondTimerUserControllabel.Visible = true;
                    triggerSecondTimerUserControllabel2.Visible = true;
                }

                TimeSpan timeSpan = triggerSettings.GetParameters(QSTriggerSettingsKey.Time_InternalTimer, false).GetTimeSpan();

                // Milliseconds is always 0 to 999, which matches the field's designer maximum of
                // 999.
                triggerMilSecondTimerUserControl.Value = (decimal)timeSpan.Milliseconds;
                // Splits the duration into whole seconds and the millisecond remainder: 75.3 s
                // gives 75 and 300. TotalSeconds also folds in minutes and hours.
                triggerSecondTimerUserControl.Value = (decimal)timeSpan.Subtract(TimeSpan.FromMilliseconds(timeSpan.Milliseconds)).TotalSeconds;
            }
            else
            {
                // Runs on every Save, after SetupTriggerDropDown(false) may already have stored
                // the same span from the same two fields.
                TimeSpan timerDuration = new TimeSpan(0, 0, 0, (int)triggerSecondTimerUserControl.Value, (int)triggerMilSecondTimerUserControl.Value);
                triggerSettings.SetParameters(QSTriggerSettingsKey.Time_InternalTimer, timerDuration, QuickFlags.kQuickNotSetOptionFlag);
            }
        }
        /// <summary>
        /// Passed to the slider as its change callback and does nothing; the slider value is read
        /// only on save, through CurrentValue.
        /// </summary>
        private void ValueChangedCallBack(float newValue)
        {
        }

        /// <summary>
        /// Runs for every trigger mode, not only for a channel trigger, so the threshold is stored
        /// whatever mode is chosen.
        /// </summary>
        private void SetupChannelTrigger(bool loading)
        {
            // The stored trigger channel is read as a virtual channel of the default settings
            // record.
            short chan = triggerSettings.GetParameters(QSTriggerSettingsKey.TriggerChannelMode, false).GetInt16();
            // The stored zero-based channel number is used directly as the virtual channel index.
            var recVChan = new RecordVChannelIndex(RecordIndex.DefaultSettingsRecord, new VirtualChannelIndex(chan));
            var units = mManagementObject.GetDocumentQuickSet.GetUnitsForVirtualChannel(recVChan);
            // Without units for the selected channel, the trigger level is neither loaded nor
            // saved.
            if (units == null)
            {
                return;
            }

            if (loading)
            {
                // The stored level is a fraction of the channel's vertical span and the slider
                // works in units. With a span of -5 to 5 (10) and a stored 0.3, the slider shows
                // 3. Saving divides by the same span.
                float channelTriggerValue1 = (float)triggerSettings.GetParameters(QSTriggerSettingsKey.TriggerChannelThreshold, false);
                float range = units.MaxVScaleWithUnits - units.MinVScaleWithUnits;
                var currValue = range * channelTriggerValue1;
                // The slider is bounded by the channel's own vertical scale minimum and maximum
                // and labelled with "v".
                channelTriggerValue.SetUp("v", currValue, units.MinVScaleWithUnits, units.MaxVScaleWithUnits, ValueChangedCallBack, 0.01f);

            }
            else
            {
                // Reads the slider in channel units, to be turned back into a fraction of the span
                // below.
                float currValue = channelTriggerValue.CurrentValue();
                float newValue = 0.5f;
                if (units != null)
                {
                    newValue = currValue / (units.MaxVScaleWithUnits - units.MinVScaleWithUnits);
                }

                triggerSettings.SetParameters(QSTriggerSettingsKey.TriggerChannelThreshold, newValue, QuickFlags.kQuickNotSetOptionFlag);
            }
        }

        /// <summary>
        /// Runs when the user picks a trigger, and also from the end of SetupSampling(true).
        /// </summary>
        private void triggerComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SetupLoading)
            {
                return;
            }

            // SetupLoading keeps the handlers of the lists being rebuilt from saving again. The
            // current choice is saved first, and the reload then rebuilds the controls that depend
            // on it.
            SetupLoading = true;
            // Saving under the current mode before reloading keeps correctIndex mapping the
            // positions with the same item list they were built for.
            Save(false);
            SetupTriggerDropDown(true);
            SetupLoading = false;
        }

        /// <summary>
        /// Sampling is saved first so ShowUserTrigger reflects the new mode. When modeChanged is
        /// true the trigger list is reloaded rather than read, because its indices were built for
        /// the old item list and correctIndex would now map them under the new mode.
        /// </summary>
        private void Save(bool modeChanged = false)
        {
            SetupSampling(false);
            if (!ShowUserTrigger())
            {
                // A user trigger cannot be shown in compressed mode, so it becomes an external
                // trigger.
                if (TriggerMode == Trigger_Settings.TriggerMode_RangeType.UserEvent)
                {
                    Trigger_Settings.Helper_TriggerMode = Trigger_Settings.TriggerMode_RangeType.ExternalTrigger;
                }
            }
            // False writes the trigger list back to the settings; true rebuilds it from the
            // settings already stored.
            SetupTriggerDropDown(modeChanged);
            // Stores the internal timer once more from the two timer fields, on both paths.
            SetupInternalTrigger(false);
        }

        /// <summary>
        /// Save stores the new start through SetupTriggerDropDown(false), which SetupStartTimers
        /// then reads back when it loads.
        /// </summary>
        private void startComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SetupLoading)
            {
                return;
            }

            // Start timers are reloaded after saving so the delay field shows or hides for the new
            // start choice.
            Save();
            SetupStartTimers(true);
        }

        /// <summary>
        /// Saves every setting when the stop choice changes, unless a load is in progress.
        /// </summary>
        private void stopComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SetupLoading)
            {
                return;
            }

            Save();
        }

        /// <summary>
        /// Fills or saves the external trigger marker list; it is reached on both paths through
        /// SetupStartStop.
        /// </summary>
        private void ExternalTriggerSetup(bool load)
        {
            if (load)
            {
                ExternalTriggerComboBox.Items.Clear();
                ExternalTriggerComboBox.Items.Add(OFF_String);
                for (int x = 0; x < hardWaretotalChannelCount; x++)
                {
                    ExternalTriggerComboBox.Items.Add(Inputchannel + " " + (x + 1).ToString());
                }

                // Stored as -1 for Off, otherwise a zero-based input. The list position is the
                // value plus one, so a stored 2 selects "Input channel 3". A value beyond the
                // hardware count falls back to Off.
                short currVal = triggerSettings.GetParameters(QSTriggerSettingsKey.TriggerMarkerChannel, false).GetInt16();
                if (currVal >= hardWaretotalChannelCount)
                {
                    currVal = -1;
                }

                currVal++;
                // The short is widened to int; for example, a stored -1 becomes position 0, "Off".
                ExternalTriggerComboBox.SelectedIndex = currVal;


                // The marker choice is editable only for an external trigger started by ExternalE
                // with the stimulator off.
                ExternalTriggerComboBox.Enabled = TriggerMode == Trigger_Settings.TriggerMode_RangeType.ExternalTrigger &&
                                                    Trigger_Settings.Helper_TriggerMode_Start == Trigger_Settings.TriggerStart.AtEvent &&
                                                    OutPut_StimularSettings.Helper_Stimulator_Enabled == false;
            }
            else
            {
                // Recomputed before reading, using the mode and start that
                // SetupTriggerDropDown(false) has just stored.
                ExternalTriggerComboBox.Enabled = TriggerMode == Trigger_Settings.TriggerMode_RangeType.ExternalTrigger &&
                                                   Trigger_Settings.Helper_TriggerMode_Start == Trigger_Settings.TriggerStart.AtEvent &&
                                                    OutPut_StimularSettings.Helper_Stimulator_Enabled == false;

                // The position is saved whether or not the list is enabled.
                short currVal = (short)ExternalTriggerComboBox.SelectedIndex;
                // Off at position 0 is saved back as -1.
                currVal--;
                triggerSettings.SetParameters(QSTriggerSettingsKey.TriggerMarkerChannel, currVal, QuickFlags.kQuickNotSetOptionFlag);
            }
        }

        /// <summary>
        /// Opens the external options dialog modally with the shared management object; nothing on
        /// this form is saved or reloaded when it returns.
        /// </summary>
        private void externalOptionsTriggerButton_Click(object sender, EventArgs e)
        {
            ExternalTriggerOptions dlg = new ExternalTriggerOptions(mManagementObject);
            dlg.ShowDialog();
        }

        #region Sampling
        /// <summary>
        /// On load this refills the mode list, limits and values, and then sets off a full trigger
        /// save and reload; on save it stores the mode, sweep count and delay in the static
        /// helpers.
        /// </summary>
        private void SetupSampling(bool load)
        {
            if (load)
            {
                // populate mode combo box
                SetupSamplingLoading = true;
                string[] strModes = new string[] { SingleModeString, RepetitveModeString, MultipleModeString, AverageModeString };
                modeComboBox.Items.Clear();
                Trigger_Settings.SamplingMode mode = Trigger_Settings.Helper_SamplingMode;
                foreach (string strMode in strModes)
                {
                    modeComboBox.Items.Add(strMode);
                }

                // The list position equals the SamplingMode value, so the four strings must stay
                // in enum order. A stored mode the list does not offer selects nothing, and saving
                // then keeps it.
                modeComboBox.SelectedIndex = (int)mode < strModes.Length ? (int)mode : -1;

                // set up number of sweeps spin box
                samplingSampleUpDown.Minimum = NumberOfSweepsMin;
                samplingSampleUpDown.Maximum = NumberOfSweepsMax;
                samplingSampleUpDown.Increment = 1;
                // The stored sweep count must lie within 1 to 64, because NumericUpDown.Value
                // throws outside the range set just above.
                samplingSampleUpDown.Value = (decimal)Trigger_Settings.Helper_SamplingSweepRuns;

                // set up delay between sweeps spin box
                samplingDelayupDown.Minimum = DelayBetweenSweepsMin_milSec;
                samplingDelayupDown.Maximum = DelayBetweenSweepsMax_milSec;
                samplingDelayupDown.Increment = DelayBetweenSweepsMax_increment;
                samplingDelayupDown.DecimalPlaces = 0;
                // The stored delay must lie within 0 to 10000 ms for the same reason.
                samplingDelayupDown.Value = (decimal)Trigger_Settings.Helper_SamplingDelaymilSecondsBetweenSweeps;

                // enable and disable fields based on which mode is selected
                samplingSampleUpDown.Enabled = false;
                samplingDelayupDown.Enabled = false;                
                // Repetitve and Average enable only the delay field; Multiple and Superimpose
                // enable both the delay and the sweep count.
                if (mode == Trigger_Settings.SamplingMode.Repetitve || mode == Trigger_Settings.SamplingMode.Average)
                {
                    samplingDelayupDown.Enabled = true;
                }
                else if (mode == Trigger_Settings.SamplingMode.Multiple || mode == Trigger_Settings.SamplingMode.Superimpose)
                {
                    samplingDelayupDown.Enabled = true;
                    samplingSampleUpDown.Enabled = true;
                }

                // Cleared before the next call so the mode handler is blocked only while the list
                // is being refilled.
                SetupSamplingLoading = false;

                // Runs a full save and reload only when no outer load holds SetupLoading. Inside
                // such a load the call returns at once, which is what stops load and save from
                // recursing into each other.
                triggerComboBox_SelectedIndexChanged(null, null);
            }
            else
            {
                // A position of -1 leaves the stored mode unchanged.
                int selectedSamplingMode = modeComboBox.SelectedIndex;
                if (selectedSamplingMode >= 0)
                {
                    Trigger_Settings.Helper_SamplingMode = (Trigger_Settings.SamplingMode)selectedSamplingMode;
                }

                // The sweep count is at most 64, so the conversion to short cannot overflow.
                Trigger_Settings.Helper_SamplingSweepRuns = decimal.ToInt16(samplingSampleUpDown.Value);
                // decimal.ToInt16 holds the delay, since its maximum of 10000 ms is within short
                // range.
                Trigger_Settings.Helper_SamplingDelaymilSecondsBetweenSweeps = (float)decimal.ToInt16(samplingDelayupDown.Value);
            }
        }

        /// <summary>
        /// Runs when the user picks a sampling mode.
        /// </summary>
        private void modeComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // SetupSamplingLoading blocks the event raised when SetupSampling sets the selected
            // mode itself.
            if (SetupLoading || SetupSamplingLoading)
            {
                return;
            }

            // Save(true) stores the new mode and then rebuilds the trigger list under it, rather
            // than reading the old list through the new mapping.
            Save(true);
            // Reloads the sampling fields so their enabled state matches the new mode; the closing
            // handler call in SetupSampling then saves and reloads once more.
            SetupSampling(true);
        }
        #endregion Sampling

        #region Speed & Mathematics

        private void FreqComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Each of these three handlers passes the same three speed controls to the helper,
            // whichever control raised the event.
            mSpeedHelper.FreqComboBox_SelectedIndexChanged(FreqComboBox, samplesNumericUpDown, timeNumericUpDown);
        }

        private void timeNumericUpDown_ValueChanged(object sender, System.EventArgs e)
        {
            mSpeedHelper.TimeNumericUpDown_ValueChanged(FreqComboBox, samplesNumericUpDown, timeNumericUpDown);
        }

        private void samplesNumericUpDown_ValueChanged(object sender, System.EventArgs e)
        {
            mSpeedHelper.SamplesNumericUpDown_ValueChanged(FreqComboBox, samplesNumericUpDown, timeNumericUpDown);
        }
        #endregion Speed & Mathematics

        #region Windows Form Designer generated code
        /// 
        /// Clean up any resources being used.
        /// 
        protected override void Dispose(bool disposing)
        {
            // Standard designer cleanup: the component container is disposed only on an explicit
            // dispose, before the base class.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ComboBox triggerComboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button externalOptionsTriggerButton;
        private System.Windows.Forms.RadioButton fallingRadioButton;
        private System.Windows.Forms.RadioButton risingRadioButton;
        private System.Windows.Forms.ComboBox startComboBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox ExternalTriggerComboBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label5;
        /// <summary>
        /// Trigger level slider; it is configured in SetupChannelTrigger and read through
        /// CurrentValue when saving.
        /// </summary>
        private Controls.Custom_SliderAndTextField2 channelTriggerValue;
        private GroupBox groupBox4;
        private Label samplingDelayupDownlabel;
        private Label label2;
        private NumericUpDown samplingSampleUpDown;
        private Label label9;
        private Label label10;
        private ComboBox modeComboBox;
        private NumericUpDown samplingDelayupDown;
        private GroupBox groupBox5;
        private ComboBox FreqComboBox;
        private Label label8;
        private NumericUpDown timeNumericUpDown;
        private Label label11;
        private Label label12;
        private NumericUpDown samplesNumericUpDown;
        /// <summary>
        /// Designer limits are 0 to 999 in steps of 10; SetupInternalTrigger fills it with the
        /// millisecond part of the stored timer.
        /// </summary>
        private NumericUpDown triggerMilSecondTimerUserControl;
        /// <summary>
        /// Designer limits are 0 to 10000 ms in steps of 100; the stored start delay must fall in
        /// this range to load.
        /// </summary>
        private NumericUpDown startMilSecondsTimerUserControl;
        private Label startSecondsTimerUserControllabel1;
        private Label triggerSecondTimerUserControllabel;
        /// <summary>
        /// Holds the whole seconds of the internal timer, with a designer maximum of 10000.
        /// </summary>
        private NumericUpDown triggerSecondTimerUserControl;
        private Label triggerSecondTimerUserControllabel2;

        /// 
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// 
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TriggerForm));
            this.closeButton = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.samplingDelayupDown = new System.Windows.Forms.NumericUpDown();
            this.samplingDelayupDownlabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.samplingSampleUpDown = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.modeComboBox = new System.Windows.Forms.ComboBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.ExternalTriggerComboBox = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.triggerSecondTimerUserControl = new System.Windows.Forms.NumericUpDown();
            this.triggerSecondTimerUserControllabel = new System.Windows.Forms.Label();
            this.triggerMilSecondTimerUserControl = new System.Windows.Forms.NumericUpDown();
            this.channelTriggerValue = new ManagementLayerNS.UserInterface.Controls.Custom_SliderAndTextField2();
            this.label5 = new System.Windows.Forms.Label();
            this.risingRadioButton = new System.Windows.Forms.RadioButton();
            this.fallingRadioButton = new System.Windows.Forms.RadioButton();
            this.externalOptionsTriggerButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.triggerComboBox = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.startSecondsTimerUserControllabel1 = new System.Windows.Forms.Label();
            this.startMilSecondsTimerUserControl = new System.Windows.Forms.NumericUpDown();
            this.startComboBox = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.samplesNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.timeNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.FreqComboBox = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.triggerSecondTimerUserControllabel2 = new System.Windows.Forms.Label();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.samplingDelayupDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.samplingSampleUpDown)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.triggerSecondTimerUserControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.triggerMilSecondTimerUserControl)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.startMilSecondsTimerUserControl)).BeginInit();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.samplesNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // closeButton
            // 
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.Location = new System.Drawing.Point(372, 440);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(78, 31);
            this.closeButton.TabIndex = 40;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.samplingDelayupDown);
            this.groupBox4.Controls.Add(this.samplingDelayupDownlabel);
            this.groupBox4.Controls.Add(this.label2);
            this.groupBox4.Controls.Add(this.samplingSampleUpDown);
            this.groupBox4.Controls.Add(this.label9);
            this.groupBox4.Controls.Add(this.label10);
            this.groupBox4.Controls.Add(this.modeComboBox);
            this.groupBox4.Location = new System.Drawing.Point(13, 98);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(436, 87);
            this.groupBox4.TabIndex = 12;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Sampling";
            // 
            // samplingDelayupDown
            // 
            this.samplingDelayupDown.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.samplingDelayupDown.Location = new System.Drawing.Point(301, 56);
            this.samplingDelayupDown.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.samplingDelayupDown.Name = "samplingDelayupDown";
            this.samplingDelayupDown.Size = new System.Drawing.Size(69, 20);
            this.samplingDelayupDown.TabIndex = 15;
            // 
            // samplingDelayupDownlabel
            // 
            this.samplingDelayupDownlabel.AutoSize = true;
            this.samplingDelayupDownlabel.Location = new System.Drawing.Point(376, 58);
            this.samplingDelayupDownlabel.Name = "samplingDelayupDownlabel";
            this.samplingDelayupDownlabel.Size = new System.Drawing.Size(22, 13);
            this.samplingDelayupDownlabel.TabIndex = 22;
            this.samplingDelayupDownlabel.Text = "mS";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(253, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(37, 13);
            this.label2.TabIndex = 21;
            this.label2.Text = "Scans";
            // 
            // samplingSampleUpDown
            // 
            this.samplingSampleUpDown.Location = new System.Drawing.Point(301, 20);
            this.samplingSampleUpDown.Name = "samplingSampleUpDown";
            this.samplingSampleUpDown.Size = new System.Drawing.Size(69, 20);
            this.samplingSampleUpDown.TabIndex = 14;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(182, 58);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(108, 13);
            this.label9.TabIndex = 15;
            this.label9.Text = "Time between scans:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(9, 22);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(37, 13);
            this.label10.TabIndex = 14;
            this.label10.Text = "Mode:";
            // 
            // modeComboBox
            // 
            this.modeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.modeComboBox.FormattingEnabled = true;
            this.modeComboBox.Location = new System.Drawing.Point(58, 19);
            this.modeComboBox.Name = "modeComboBox";
            this.modeComboBox.Size = new System.Drawing.Size(121, 21);
            this.modeComboBox.TabIndex = 13;
            this.modeComboBox.SelectedIndexChanged += new System.EventHandler(this.modeComboBox_SelectedIndexChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.ExternalTriggerComboBox);
            this.groupBox3.Location = new System.Drawing.Point(13, 392);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(436, 42);
            this.groupBox3.TabIndex = 30;
            this.groupBox3.TabStop = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(9, 16);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(115, 13);
            this.label4.TabIndex = 10;
            this.label4.Text = "External trigger marker:";
            // 
            // ExternalTriggerComboBox
            // 
            this.ExternalTriggerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ExternalTriggerComboBox.FormattingEnabled = true;
            this.ExternalTriggerComboBox.Location = new System.Drawing.Point(130, 13);
            this.ExternalTriggerComboBox.Name = "ExternalTriggerComboBox";
            this.ExternalTriggerComboBox.Size = new System.Drawing.Size(121, 21);
            this.ExternalTriggerComboBox.TabIndex = 31;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.triggerSecondTimerUserControllabel2);
            this.groupBox2.Controls.Add(this.triggerSecondTimerUserControl);
            this.groupBox2.Controls.Add(this.triggerSecondTimerUserControllabel);
            this.groupBox2.Controls.Add(this.triggerMilSecondTimerUserControl);
            this.groupBox2.Controls.Add(this.channelTriggerValue);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.risingRadioButton);
            this.groupBox2.Controls.Add(this.fallingRadioButton);
            this.groupBox2.Controls.Add(this.externalOptionsTriggerButton);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.triggerComboBox);
            this.groupBox2.Location = new System.Drawing.Point(13, 191);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(437, 119);
            this.groupBox2.TabIndex = 16;
            this.groupBox2.TabStop = false;
            // 
            // triggerSecondTimerUserControl
            // 
            this.triggerSecondTimerUserControl.Location = new System.Drawing.Point(278, 21);
            this.triggerSecondTimerUserControl.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.triggerSecondTimerUserControl.Name = "triggerSecondTimerUserControl";
            this.triggerSecondTimerUserControl.Size = new System.Drawing.Size(52, 20);
            this.triggerSecondTimerUserControl.TabIndex = 24;
            // 
            // triggerSecondTimerUserControllabel
            // 
            this.triggerSecondTimerUserControllabel.AutoSize = true;
            this.triggerSecondTimerUserControllabel.Location = new System.Drawing.Point(409, 23);
            this.triggerSecondTimerUserControllabel.Name = "triggerSecondTimerUserControllabel";
            this.triggerSecondTimerUserControllabel.Size = new System.Drawing.Size(22, 13);
            this.triggerSecondTimerUserControllabel.TabIndex = 23;
            this.triggerSecondTimerUserControllabel.Text = "mS";
            // 
            // triggerMilSecondTimerUserControl
            // 
            this.triggerMilSecondTimerUserControl.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.triggerMilSecondTimerUserControl.Location = new System.Drawing.Point(356, 21);
            this.triggerMilSecondTimerUserControl.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.triggerMilSecondTimerUserControl.Name = "triggerMilSecondTimerUserControl";
            this.triggerMilSecondTimerUserControl.Size = new System.Drawing.Size(52, 20);
            this.triggerMilSecondTimerUserControl.TabIndex = 19;
            // 
            // channelTriggerValue
            // 
            this.channelTriggerValue.LabelName = null;
            this.channelTriggerValue.Location = new System.Drawing.Point(171, 68);
            this.channelTriggerValue.MaximumSize = new System.Drawing.Size(260, 45);
            this.channelTriggerValue.MinimumSize = new System.Drawing.Size(260, 35);
            this.channelTriggerValue.Name = "channelTriggerValue";
            this.channelTriggerValue.Size = new System.Drawing.Size(260, 45);
            this.channelTriggerValue.TabIndex = 22;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(16, 84);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(37, 13);
            this.label5.TabIndex = 10;
            this.label5.Text = "Slope:";
            // 
            // risingRadioButton
            // 
            this.risingRadioButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.risingRadioButton.Image = ((System.Drawing.Image)(resources.GetObject("risingRadioButton.Image")));
            this.risingRadioButton.Location = new System.Drawing.Point(59, 76);
            this.risingRadioButton.Name = "risingRadioButton";
            this.risingRadioButton.Size = new System.Drawing.Size(34, 29);
            this.risingRadioButton.TabIndex = 20;
            this.risingRadioButton.UseVisualStyleBackColor = true;
            // 
            // fallingRadioButton
            // 
            this.fallingRadioButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.fallingRadioButton.Image = ((System.Drawing.Image)(resources.GetObject("fallingRadioButton.Image")));
            this.fallingRadioButton.Location = new System.Drawing.Point(99, 76);
            this.fallingRadioButton.Name = "fallingRadioButton";
            this.fallingRadioButton.Size = new System.Drawing.Size(32, 29);
            this.fallingRadioButton.TabIndex = 21;
            this.fallingRadioButton.UseVisualStyleBackColor = true;
            // 
            // externalOptionsTriggerButton
            // 
            this.externalOptionsTriggerButton.Location = new System.Drawing.Point(185, 21);
            this.externalOptionsTriggerButton.Name = "externalOptionsTriggerButton";
            this.externalOptionsTriggerButton.Size = new System.Drawing.Size(75, 23);
            this.externalOptionsTriggerButton.TabIndex = 18;
            this.externalOptionsTriggerButton.Text = "Options…";
            this.externalOptionsTriggerButton.UseVisualStyleBackColor = true;
            this.externalOptionsTriggerButton.Click += new System.EventHandler(this.externalOptionsTriggerButton_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(43, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Trigger:";
            // 
            // triggerComboBox
            // 
            this.triggerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.triggerComboBox.FormattingEnabled = true;
            this.triggerComboBox.Location = new System.Drawing.Point(58, 23);
            this.triggerComboBox.Name = "triggerComboBox";
            this.triggerComboBox.Size = new System.Drawing.Size(121, 21);
            this.triggerComboBox.TabIndex = 17;
            this.triggerComboBox.SelectedIndexChanged += new System.EventHandler(this.triggerComboBox_SelectedIndexChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.startSecondsTimerUserControllabel1);
            this.groupBox1.Controls.Add(this.startMilSecondsTimerUserControl);
            this.groupBox1.Controls.Add(this.startComboBox);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Location = new System.Drawing.Point(13, 316);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(437, 70);
            this.groupBox1.TabIndex = 23;
            this.groupBox1.TabStop = false;
            // 
            // startSecondsTimerUserControllabel1
            // 
            this.startSecondsTimerUserControllabel1.AutoSize = true;
            this.startSecondsTimerUserControllabel1.Location = new System.Drawing.Point(268, 22);
            this.startSecondsTimerUserControllabel1.Name = "startSecondsTimerUserControllabel1";
            this.startSecondsTimerUserControllabel1.Size = new System.Drawing.Size(22, 13);
            this.startSecondsTimerUserControllabel1.TabIndex = 23;
            this.startSecondsTimerUserControllabel1.Text = "mS";
            // 
            // startMilSecondsTimerUserControl
            // 
            this.startMilSecondsTimerUserControl.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.startMilSecondsTimerUserControl.Location = new System.Drawing.Point(191, 19);
            this.startMilSecondsTimerUserControl.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.startMilSecondsTimerUserControl.Name = "startMilSecondsTimerUserControl";
            this.startMilSecondsTimerUserControl.Size = new System.Drawing.Size(69, 20);
            this.startMilSecondsTimerUserControl.TabIndex = 26;
            // 
            // startComboBox
            // 
            this.startComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.startComboBox.FormattingEnabled = true;
            this.startComboBox.Location = new System.Drawing.Point(59, 19);
            this.startComboBox.Name = "startComboBox";
            this.startComboBox.Size = new System.Drawing.Size(121, 21);
            this.startComboBox.TabIndex = 25;
            this.startComboBox.SelectedIndexChanged += new System.EventHandler(this.startComboBox_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(16, 22);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(32, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Start:";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.samplesNumericUpDown);
            this.groupBox5.Controls.Add(this.label12);
            this.groupBox5.Controls.Add(this.timeNumericUpDown);
            this.groupBox5.Controls.Add(this.label11);
            this.groupBox5.Controls.Add(this.FreqComboBox);
            this.groupBox5.Controls.Add(this.label8);
            this.groupBox5.Location = new System.Drawing.Point(12, 12);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(436, 80);
            this.groupBox5.TabIndex = 8;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Scan Properties";
            // 
            // samplesNumericUpDown
            // 
            this.samplesNumericUpDown.Location = new System.Drawing.Point(357, 49);
            this.samplesNumericUpDown.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.samplesNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.samplesNumericUpDown.Name = "samplesNumericUpDown";
            this.samplesNumericUpDown.Size = new System.Drawing.Size(73, 20);
            this.samplesNumericUpDown.TabIndex = 11;
            this.samplesNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.samplesNumericUpDown.ValueChanged += new System.EventHandler(this.samplesNumericUpDown_ValueChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(299, 51);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(50, 13);
            this.label12.TabIndex = 27;
            this.label12.Text = "Samples:";
            // 
            // timeNumericUpDown
            // 
            this.timeNumericUpDown.DecimalPlaces = 2;
            this.timeNumericUpDown.Location = new System.Drawing.Point(357, 17);
            this.timeNumericUpDown.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.timeNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.timeNumericUpDown.Name = "timeNumericUpDown";
            this.timeNumericUpDown.Size = new System.Drawing.Size(73, 20);
            this.timeNumericUpDown.TabIndex = 10;
            this.timeNumericUpDown.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.timeNumericUpDown.ValueChanged += new System.EventHandler(this.timeNumericUpDown_ValueChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(260, 19);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(89, 13);
            this.label11.TabIndex = 25;
            this.label11.Text = "Scan Duration(s):";
            // 
            // FreqComboBox
            // 
            this.FreqComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FreqComboBox.FormattingEnabled = true;
            this.FreqComboBox.Location = new System.Drawing.Point(72, 21);
            this.FreqComboBox.Name = "FreqComboBox";
            this.FreqComboBox.Size = new System.Drawing.Size(69, 21);
            this.FreqComboBox.TabIndex = 9;
            this.FreqComboBox.SelectedIndexChanged += new System.EventHandler(this.FreqComboBox_SelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 24);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(60, 13);
            this.label8.TabIndex = 8;
            this.label8.Text = "Frequency:";
            // 
            // triggerSecondTimerUserControllabel2
            // 
            this.triggerSecondTimerUserControllabel2.AutoSize = true;
            this.triggerSecondTimerUserControllabel2.Location = new System.Drawing.Point(336, 23);
            this.triggerSecondTimerUserControllabel2.Name = "triggerSecondTimerUserControllabel2";
            this.triggerSecondTimerUserControllabel2.Size = new System.Drawing.Size(14, 13);
            this.triggerSecondTimerUserControllabel2.TabIndex = 25;
            this.triggerSecondTimerUserControllabel2.Text = "S";
            // 
            // TriggerForm
            // 
            this.AcceptButton = this.closeButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(461, 481);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.closeButton);
            this.Name = "TriggerForm";
            this.Text = "Sampling Setting";
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.samplingDelayupDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.samplingSampleUpDown)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.triggerSecondTimerUserControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.triggerMilSecondTimerUserControl)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.startMilSecondsTimerUserControl)).EndInit();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.samplesNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeNumericUpDown)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
