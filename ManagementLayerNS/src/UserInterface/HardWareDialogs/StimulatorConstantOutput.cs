/*
 * Holds the stimulator's analog output at one steady level. It takes the stimulator settings from
 * the device's analog output, or the stored settings when there is no output. It saves their state
 * and sets up a slider scaled to the output range. Each slider change stores the level as a
 * fraction of the range, zeroes the amplitude, enables the stimulator and pushes the settings to
 * the output. Cancel plays back the saved state and pushes it again; OK keeps the last level.
 */
using System.Drawing;
using System.Windows.Forms;
using InterfaceFactoryNS.HardWare;
using InterfaceFactoryNS.Interfaces;
using InterfaceFactoryNS.QuickSetSettings;
using ManagementLayerNS.UserInterface.Controls;
using RalvivoCommon;

namespace ManagementLayerNS.UserInterface.HardWareDialogs
{
    /// <summary>
    /// Holds the stimulator output at one level: the baseline of the output range with no
    /// amplitude, sent to the output as it changes. Cancel puts the settings and the output back.
    /// </summary>
    public class StimulatorConstantOutput : DialogBaseClass
    {
        private readonly OutPutInterfaceI mOutPut;
        private readonly OutPut_StimularSettings mSettings;
        /// <summary>
        /// The output range's gain as a number; slider volts are divided by it to get the stored
        /// baseline fraction.
        /// </summary>
        private readonly float mRange;

        public StimulatorConstantOutput(IRecord record, IECorder device)
        {
            SetupUI(DialogStyeE.FixedSingleE);
            Text = "Stimulator Constant Output";
            ClientSize = new Size(330, 116);
            // With no device or interface, mOutPut is null, every output update is skipped, and
            // only the settings change.
            mOutPut = device?.DeviceInterfaceI()?.AnalogOutputInterface;
            mSettings = mOutPut?.Analog_StimulatorSettings() ?? OutPut_StimularSettings.GetStimSettings;
            var backUp = mSettings.GetCurrentState();
            GainValue range = mSettings.GetParameters(QSStimulatorKey.Base_Range_OutPutRange).GetGain();
            mRange = (float)range.GainDoubleValue();
            // Gives the slider's scale and its limit; the slider runs from -max to max.
            ralviVoGains.GetslideValue(range, out float scale, out float max);

            var level = new Custom_SliderAndTextField { Location = new Point(5, 5) };
            var ok = new Button { Text = "OK", Location = new Point(160, 85), DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", Location = new Point(245, 85), DialogResult = DialogResult.Cancel };
            // Runs on the Cancel click, before the Cancel DialogResult closes the form.
            cancel.Click += (s, e) =>
            {
                mSettings.PlayBackState(backUp);
                mOutPut?.Analog_OutPut_Update_VoltageAndGain();
            };
            Controls.AddRange(new Control[] { level, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            level.SetUp("Level (" + GainNumInfo.FindGainInfo(range).GetUnitPrefixString() + "V):",
                mSettings.GetParameters(QSStimulatorKey.Base_Range_BaseLinePercent) * max, -max, max, Level_Changed, max / 10f, scale);
        }

        private void Level_Changed(float volts)
        {
            // For example, 2 V with mRange 10 stores a baseline of 0.2.
            mSettings.SetParameters(QSStimulatorKey.Base_Range_BaseLinePercent, volts / mRange);
            mSettings.SetParameters(QSStimulatorKey.Base_Range_AmplitudePercent, 0f);
            mSettings.SetParameters(QSStimulatorKey.Base_StimulatoEnabled, true);
            mOutPut?.Analog_OutPut_Update_VoltageAndGain();
        }
    }
}
