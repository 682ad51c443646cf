/*
 * Binds a set of optional controls on an input-amplifier panel to the ChannelSettings of one
 * hardware channel. Subclasses override the Get methods to supply their own controls. The base
 * versions return null, and every setup step returns early for a control that is null.
 * SetUpControls loads each control's current value from the settings, then attaches each handler
 * once. Each handler writes the new value back to the settings (the gain goes through a
 * ChannelCoordinator instead) and calls the UpdateHardWare delegate with an update code. Guard
 * flags stop handlers from acting while code, not the user, is writing control values.
 */
using InterfaceFactoryNS;
using InterfaceFactoryNS.HardWare;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using HardWareSettings;
using ManagementLayerNS.Channel_Management;
using InterfaceFactoryNS.CommonTypes;
using RalvivoCommon;

namespace ManagementLayerNS.UserInterface.HardWareDialogs.InputAmplifier
{
    public class InputAmp_RigthPanelBase : UserControl
    {
	
        /// <summary>
        /// Supplies the HardwareCapabilitiesInterface that gives the channel type, the gain list
        /// and the filter lists for mHardwareChan.
        /// </summary>
        protected DeviceInterfaceV2I mEDAQDevice;

        /// <summary>
        /// Chosen in the full constructor from the type of mHardwareChan; it stays null when the
        /// parameterless constructor is used.
        /// </summary>
        private readonly ChannelSettings mySettings;

        public ChannelSettings Settings => mySettings;

        /// <summary>
        /// Stays not-connected until the full constructor assigns a channel.
        /// </summary>
        protected HardwareClientChannelIndex mHardwareChan = HardwareClientChannelIndex.HWChannelNotConnected;

        /// <summary>
        /// Called after each accepted user edit: range changes pass RealTimeSettingsChanged, and
        /// every other edit passes SettingHaveChanged.
        /// </summary>
        protected InterfaceFactoryNS.SettingHaveChanged UpdateHardWare;

        protected IManagementObjectCollection mManagementObjectCollection;

        /// <summary>
        /// Leaves every field at its default, so Settings is null and no device, channel or
        /// delegate is set.
        /// </summary>
        public InputAmp_RigthPanelBase() { }
        /// <summary>
        /// The device must be non-null, because its capabilities pick the ChannelSettings for the
        /// channel's type.
        /// </summary>
        public InputAmp_RigthPanelBase(DeviceInterfaceV2I device, HardwareClientChannelIndex hardwareChan, InterfaceFactoryNS.SettingHaveChanged settingHaveChanged, IManagementObjectCollection managementObjectCollection)
        {
	
            mManagementObjectCollection = managementObjectCollection;
            mEDAQDevice = device;
            mHardwareChan = hardwareChan;
            UpdateHardWare = settingHaveChanged;
            mySettings = ChannelSettings.Settings(mEDAQDevice.HardwareCapabilitiesInterface.GetChannelType(hardwareChan));
        }

        /// <summary>
        /// Overrides return the panel's own control; the null returned here makes the matching
        /// setup step and handler attachment skip it.
        /// </summary>
        public virtual ComboBox GetRangeComboBox() 
        {
            return null;
        }
        public virtual ComboBox GetLowPassComboBox() 
        {
            return null;
        }
        public virtual CheckBox MainsFilterEnabledCheckBox()
        {
            return null;
        }
        public virtual CheckBox GetInvertCheckBox()
        {
            return null;
        }
        public virtual CheckBox GetAntiAliasCheckBox() 
        {
            return null;
        }
        public virtual RadioButton GetSingleEndedRadioButton()
        {
            return null;
        }
        public virtual RadioButton GetDifferentialRadioButton()
        {
            return null;
        }

        /// <summary>
        /// True while SetUpControls runs; only the range and low-pass handlers check it, because
        /// assigning their DataSource can raise SelectedIndexChanged.
        /// </summary>
        private bool SettingUpControls;

        /// <summary>
        /// One flag per control records that its handler is attached, so later SetUpControls calls
        /// do not subscribe the same handler again.
        /// </summary>
        bool rangeComboBoxSet, invertCheckSet, lowPassComboxSet,
            mainsFilterSet, singleEndedSet, differentialSet, antiAliasSet;

        ComboBox mRangeComboBox, mLowPassComboBox;
        protected CheckBox mMainsFilterCheckBox;

        CheckBox mInvertCheckBox;
        CheckBox mAntiAliasCheckBox;

        RadioButton mSingleEndedRadioButton;
        RadioButton mDifferentialRadioButton;

        /// <summary>
        /// True only inside SetUpInvertCheckBox, so writing Checked there is not stored back into
        /// the settings.
        /// </summary>
        bool updateInvertCheckBox;

        /// <summary>
        /// Passing firstTime as true clears the attachment flags, so handlers are attached to
        /// whatever controls the getters return on this call. Values are loaded before any handler
        /// is attached, so on the first call loading raises no handler. mainsEnabled only sets
        /// Enabled on the mains check box, after its value is loaded.
        /// </summary>
        protected virtual void SetUpControls(bool firstTime, bool mainsEnabled)
        {
            if (firstTime)
            {
                rangeComboBoxSet = invertCheckSet = lowPassComboxSet =
                mainsFilterSet = singleEndedSet = antiAliasSet = differentialSet = false;
            }

            SettingUpControls = true;

            SetUpGains();
            SetUpFilterOptions();
            SetUpMainsFilterCheckBox();
            SetUpInvertCheckBox();
            SetUpAntiAliasCheckBox();
            SetUpDifferentialRadioButton();

            if (mMainsFilterCheckBox != null)
            mMainsFilterCheckBox.Enabled = mainsEnabled;

            if (!rangeComboBoxSet && mRangeComboBox != null)
            {
                rangeComboBoxSet = true;
                mRangeComboBox.SelectedIndexChanged += RangeComboBox_SelectedIndexChanged;
            }

            if (!invertCheckSet && mInvertCheckBox != null)
            {
                invertCheckSet = true;
                mInvertCheckBox.CheckedChanged += InvertCheckBox_CheckedChanged;
            }

            if (!lowPassComboxSet && mLowPassComboBox != null)
            {
                lowPassComboxSet = true;
                mLowPassComboBox.SelectedIndexChanged += LowPassComboBox_SelectedIndexChanged;
            }

            if (!mainsFilterSet && mMainsFilterCheckBox != null)
            {
                mainsFilterSet = true;
                mMainsFilterCheckBox.CheckedChanged += MainsFilterCheckBox_CheckedChanged;
            }

            if (!singleEndedSet && mSingleEndedRadioButton != null)
            {
                singleEndedSet = true;
                mSingleEndedRadioButton.CheckedChanged += SingleEndedRadioButton_CheckedChanged;
            }

            if (!antiAliasSet && mAntiAliasCheckBox != null)
            {
                antiAliasSet = true;
                mAntiAliasCheckBox.CheckedChanged += AntiAliasCheckBox_CheckedChanged;
            }

            if (!differentialSet && mDifferentialRadioButton != null)
            {
                differentialSet = true;
                mDifferentialRadioButton.CheckedChanged += DifferentialRadioButton_CheckedChanged;
            }

            SettingUpControls = false;
        }

        protected void SetUpMainsFilterCheckBox()
        {
            mMainsFilterCheckBox = MainsFilterEnabledCheckBox();

            if (mMainsFilterCheckBox == null) return;

            mMainsFilterCheckBox.Checked = mySettings.MainsFilterEnabled(mHardwareChan);
        }

        void MainsFilterCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            mySettings.SetMainsFilter(mHardwareChan, mMainsFilterCheckBox.Checked);
            UpdateHardWare(UpdateCodes.SettingHaveChanged);
        }

        protected void SetUpInvertCheckBox()
        {
            updateInvertCheckBox = true;
            mInvertCheckBox = GetInvertCheckBox();
            if (mInvertCheckBox != null)
            {
                mInvertCheckBox.Checked = mySettings.InvertEnabled(mHardwareChan);
            }
            updateInvertCheckBox = false;
        }

        void InvertCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Ignores the change made by SetUpInvertCheckBox itself.
            if (updateInvertCheckBox) return;

                mySettings.SetInvert(mHardwareChan, mInvertCheckBox.Checked);
                UpdateHardWare(UpdateCodes.SettingHaveChanged);
        }

        protected void SetUpAntiAliasCheckBox()
        {
            mAntiAliasCheckBox = GetAntiAliasCheckBox();

            if (mAntiAliasCheckBox == null) return;

            mAntiAliasCheckBox.Checked = mySettings.AntiAliasEnabled(mHardwareChan);
        }

        void AntiAliasCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            mySettings.SetAntiAliasEnabled(mHardwareChan,mAntiAliasCheckBox.Checked);
            UpdateHardWare(UpdateCodes.SettingHaveChanged);
        }

        protected void SetUpDifferentialRadioButton()
        {
            mSingleEndedRadioButton = GetSingleEndedRadioButton();
            mDifferentialRadioButton = GetDifferentialRadioButton();

            // Both buttons must exist; with only one, neither is loaded here.
            if (mSingleEndedRadioButton == null || mDifferentialRadioButton==null) return;

            SingleDifferentialRadioButtonChanged();

        }

        bool UpdatingSingleDifferential;

        /// <summary>
        /// Any mode other than posSingle counts as differential, and exactly one button is checked.
        /// It also calls UpdateHardWare, so each setup pass with both buttons present sends
        /// SettingHaveChanged, not only user edits do.
        /// </summary>
        private void SingleDifferentialRadioButtonChanged()
        {
            UpdatingSingleDifferential = true;
            bool isSingle = mySettings.GetDiffInputMode(mHardwareChan)== CouplingModeE.posSingle;
            mSingleEndedRadioButton.Checked = isSingle;
            mDifferentialRadioButton.Checked = !isSingle;
            UpdatingSingleDifferential = false;

            UpdateHardWare(UpdateCodes.SettingHaveChanged);
        }
        /// <summary>
        /// Stores the mode, then re-reads it to bring both buttons in line; the guard makes the
        /// Checked writes inside that refresh return here at once.
        /// </summary>
        private void SingleEndedRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (UpdatingSingleDifferential) return;

            mySettings.SetDiffInputMode(mHardwareChan,CouplingModeE.posSingle);
            SingleDifferentialRadioButtonChanged();
        }

        /// <summary>
        /// Same path as the single-ended handler, storing the differential mode.
        /// </summary>
        private void DifferentialRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (UpdatingSingleDifferential) return;

            mySettings.SetDiffInputMode(mHardwareChan, CouplingModeE.differential);
            SingleDifferentialRadioButtonChanged();
        }

        /// <summary>
        /// Gets the gain labels and the current gain's position in them from the document quick-set
        /// for this channel.
        /// </summary>
        List<string> GainList(out int index)
        {
            return mManagementObjectCollection.StoragetLayer.GetDocumentQuickSet().GetGainsListForHardwareChannel(mHardwareChan, out index);
        }
        protected void SetUpGains()
        {
            mRangeComboBox = GetRangeComboBox();

            if (mRangeComboBox == null) return;

            int currentGainIndex;
            List<string> menuGains = GainList(out currentGainIndex);
            mRangeComboBox.DataSource = menuGains;
            // An index at or past the end of the list leaves the text as the data binding set it.
            if (currentGainIndex < menuGains.Count)
                mRangeComboBox.Text = menuGains[currentGainIndex];
        }
        private void RangeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {

            // The selected index is checked against the driver's AvailableGains count, not against
            // the displayed list. It is then saved as the gain menu index through a
            // ChannelCoordinator on the default settings record. Example: with 4 available gains,
            // index 4 or -1 returns with no change.
            if (SettingUpControls) return;

            int gainIndex = mRangeComboBox.SelectedIndex;

            GainValue[] availableGains = mEDAQDevice.HardwareCapabilitiesInterface.GetDriverCapabilities(mHardwareChan).AvailableGains;

            if (gainIndex < 0 || availableGains == null || gainIndex >= availableGains.Count())
                return;

            ChannelCoordinatorI chCoordinator = new ChannelCoordinator(mManagementObjectCollection, RecordIndex.DefaultSettingsRecord);

            chCoordinator.SetGainMenuIndexForHardwareChannel(mHardwareChan, gainIndex);

            UpdateHardWare(UpdateCodes.RealTimeSettingsChanged);

        }

        protected void SetUpFilterOptions()
        {
            mLowPassComboBox = GetLowPassComboBox();

            if (mLowPassComboBox == null) return;

            uint currentFilter = mySettings.GetFilterFreq(mHardwareChan);
            
            int currentIndex;

            // Gets the filter labels and the position of the stored frequency among them.
            List<string> available = mEDAQDevice.HardwareCapabilitiesInterface.GetDriverCapabilities(mHardwareChan).AvailableFilterStrings(currentFilter, out currentIndex);

            mLowPassComboBox.DataSource = available;
            // When currentIndex is negative, the first label is selected if any exist; an empty
            // list also disables the box.
            if (currentIndex >= 0)
                mLowPassComboBox.SelectedIndex = currentIndex;
            else if (available.Count >0)
                mLowPassComboBox.SelectedIndex = 0;
            mLowPassComboBox.Enabled = available.Count > 0;

       }

        private void LowPassComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SettingUpControls) return;

            int availableIndex = mLowPassComboBox.SelectedIndex;

            // The selected position indexes AvailableFilterValues directly, so that array must
            // share the order of the labels from AvailableFilterStrings. Example: selecting the
            // third label stores values[2] as the new low-pass frequency.
            uint[] values = mEDAQDevice.HardwareCapabilitiesInterface.GetDriverCapabilities(mHardwareChan).AvailableFilterValues;

            if (availableIndex < 0 || values == null || availableIndex >= values.Count())
                return;

            uint newLowPassValue = values[availableIndex];
            mySettings.SetFilterFreq(mHardwareChan, newLowPassValue);

            UpdateHardWare(UpdateCodes.SettingHaveChanged);
        }

    }
}
