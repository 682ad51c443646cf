/*
 * Runs a hardware speed dialog. The constructor snapshots the hardware, global channel and
 * application settings, then reads one shared speed and time settings object for all channels.
 * Each control handler changes that object and calls UpdateTimeSettings, which clamps it, sends it
 * to every channel and writes it back into the controls. While the controls are being written,
 * setupValue makes their change handlers return at once, so they do not re-enter. Cancelling plays
 * the snapshot back, and OK posts a device-changed event.
 */
using System;
using System.Windows.Forms;
using InterfaceFactoryNS;
using ManagementLayerNS.Channel_Management;
using CommonTypes = InterfaceFactoryNS.CommonTypes;

namespace ManagementLayerNS.UserInterface.HardWareDialogs
{
    public class SpeedHelper
    {

        private ChannelCoordinatorI mChannelCoordinator;
        /// <summary>
        /// The settings object is read once in the constructor. Every handler changes it in place,
        /// and it is the value sent to all channels.
        /// </summary>
        private readonly ScopeTimeSettings mScopeTimeSettings;

        /// <summary>
        /// Gates UpdateTimeSettings. The constructor and the handlers set it, and each update
        /// clears it at the end.
        /// </summary>
        public bool UpdatingTimeSettings { get; private set; }
        public string[] SpeedString => mScopeTimeSettings.SpeedString;
        public bool setupValue { get; set; }

        public SpeedHelper(IManagementObjectCollection storage)
        {
            UpdatingTimeSettings = false;

            mChannelCoordinator = new ChannelCoordinator(storage, CommonTypes.RecordIndex.DefaultSettingsRecord);

            // These snapshots are what CanelButton_Click plays back on cancel, so they are taken
            // before any setting can change.
            mChannelCoordinator.SaveHardWareSettingsOnOpening();
            mChannelCoordinator.SaveGlobalChannelSettings();
            mChannelCoordinator.SaveApplicationSettings();

            mScopeTimeSettings = mChannelCoordinator.GetSpeedAndTimeForAllChannels();
            UpdatingTimeSettings = true;
        }

        public void UpdateTimeSettings(ComboBox freqComboBox, NumericUpDown samplesNumericUpDown, NumericUpDown timeNumericUpDown)
        {
            if ((!UpdatingTimeSettings) || (mChannelCoordinator == null))
                return;

            if (mChannelCoordinator.GetRecordInfo.HardWareIsConnected)
            {
                // Writing the three controls below raises their change events. This flag makes
                // those handlers return at once.
                setupValue = true;

                // The sample count is kept within 1 to 1,000,000 before it reaches the channels or
                // the control. For example, 0 becomes 1 and 2,000,000 becomes 1,000,000.
                if (mScopeTimeSettings.NumberOfSamples < 1)
                    mScopeTimeSettings.NumberOfSamples = 1;
                if (mScopeTimeSettings.NumberOfSamples > 1000_000)
                    mScopeTimeSettings.NumberOfSamples = 1000_000;

                mChannelCoordinator.SetSpeedAndTimeForAllChannels(mScopeTimeSettings);

                freqComboBox.SelectedIndex = mScopeTimeSettings.SpeedIndex;
                timeNumericUpDown.Value = Convert.ToDecimal(mScopeTimeSettings.Time4Sampling);
                samplesNumericUpDown.Value=Convert.ToDecimal(mScopeTimeSettings.NumberOfSamples);

                setupValue = false;
            }
            else
            {
                // Without connected hardware nothing is sent, and the controls are only disabled.
                freqComboBox.Enabled = false;
                samplesNumericUpDown.Enabled = false;
                timeNumericUpDown.Enabled=false;
            }

            UpdatingTimeSettings = false;
        }

        public void FreqComboBox_SelectedIndexChanged(ComboBox freqComboBox, NumericUpDown samplesNumericUpDown, NumericUpDown timeNumericUpDown)
        {
            if (setupValue) return;

            UpdatingTimeSettings = true;
            int lIndex = freqComboBox.SelectedIndex;

            CommonTypes.ECorderSpeed lOldCorderSpeed = new CommonTypes.ECorderSpeed(mScopeTimeSettings.SpeedIndex);
            CommonTypes.ECorderSpeed lNewCorderSpeed = new CommonTypes.ECorderSpeed((short)lIndex);

            // The sample count is scaled by the ratio of the new rate to the old one. For example,
            // going from 1,000 to 10,000 samples per second gives a ratio of 10, so 500 samples
            // become 5,000. UpdateTimeSettings then clamps the result.
            double lRatio = lNewCorderSpeed.SamplesPerSecond / lOldCorderSpeed.SamplesPerSecond;

            mScopeTimeSettings.SpeedIndex = (short)lIndex;
            mScopeTimeSettings.NumberOfSamples = (int)(mScopeTimeSettings.NumberOfSamples * lRatio);

            UpdateTimeSettings(freqComboBox, samplesNumericUpDown,timeNumericUpDown);

            // The time bounds follow the new speed. The minimum is one sample interval, and the
            // maximum is 1e6 divided by the new samples per second.
            timeNumericUpDown.Minimum = Convert.ToDecimal(lNewCorderSpeed.SampleIntervalInSeconds);
            timeNumericUpDown.Maximum = Convert.ToDecimal(1e6/ lNewCorderSpeed.SamplesPerSecond);
        }

        public void TimeNumericUpDown_ValueChanged(ComboBox freqComboBox, NumericUpDown samplesNumericUpDown, NumericUpDown timeNumericUpDown)
        {
            if (setupValue) return;

            UpdatingTimeSettings = true;
            double lValue = Convert.ToDouble(timeNumericUpDown.Value);

            // An unchanged value returns before anything is sent to the channels.
            if (mScopeTimeSettings.Time4Sampling == lValue)
                return; // no change

            mScopeTimeSettings.Time4Sampling = lValue;

            UpdateTimeSettings(freqComboBox, samplesNumericUpDown, timeNumericUpDown);
        }

        public void SamplesNumericUpDown_ValueChanged(ComboBox freqComboBox, NumericUpDown samplesNumericUpDown, NumericUpDown timeNumericUpDown)
        {
            if (setupValue) return;

            UpdatingTimeSettings = true;
            int lValue = decimal.ToInt32(samplesNumericUpDown.Value);

            if (mScopeTimeSettings.NumberOfSamples == lValue)
                return; // no change

            mScopeTimeSettings.NumberOfSamples = lValue;

            UpdateTimeSettings(freqComboBox, samplesNumericUpDown, timeNumericUpDown);
        }

        public DialogResult CanelButton_Click(DialogResult resilt)
        {
            if (resilt != DialogResult.OK)
            {// when cancel then put the settings back

                if (!(mChannelCoordinator == null))
                {
                    mChannelCoordinator.PlayBackHardWareSettings();
                    mChannelCoordinator.PlayBackGlobalChannelSettings();
                    mChannelCoordinator.PlayBackApplicationSettings();
                }

                resilt= DialogResult.Cancel;
            }

            // The coordinator is cleared on both paths, so any later UpdateTimeSettings call
            // returns at once.
            mChannelCoordinator = null;

            return resilt;
        }

        public DialogResult OKButton_Click()
        {
            // Sends DeviceChangedE from the management layer to itself on the main thread, with no
            // payloads. The new settings were already sent by UpdateTimeSettings.
            EventMessageV2 lDataPadState = new EventMessageV2(ClassId.ManagementLayerE, ClassId.ManagementLayerE, RalvivoThreadsV2.MainThread, MessageId.DeviceChangedE,
                PayLoadType.None, null,
                PayLoadType.None, null);
            NotificationCenterV2.GetNc().RegisterEvent(lDataPadState);
            return DialogResult.OK;
        }
    }
}
