/*
 * Chooses the sampling rate and sweep length from a rate list, a sample count and a time in
 * seconds, passing every edit to a SpeedHelper built on the storage. The helper fills the controls
 * once while setupValue is true. The change handlers are attached only after that fill, so it does
 * not fire them. On closing, the result goes through CanelButton_Click, whose answer becomes the
 * final DialogResult.
 */
using System.Drawing;
using System.Windows.Forms;
using InterfaceFactoryNS;

namespace ManagementLayerNS.UserInterface.HardWareDialogs
{
    /// <summary>
    /// The toolbar's speed picker: sampling rate, samples and time through SpeedHelper. OK keeps
    /// the new speed; any other close plays the saved settings back.
    /// </summary>
    public class SpeedController : DialogBaseClass
    {
        private readonly SpeedHelper mSpeedHelper;
        private readonly ComboBox FreqComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(75, 8), Width = 125 };
        /// <summary>
        /// Samples range from 1 to 1,000,000. Time ranges from 0.001 to 1,000,000 seconds with
        /// three decimals.
        /// </summary>
        private readonly NumericUpDown samplesNumericUpDown = new NumericUpDown { Location = new Point(75, 36), Width = 125, Minimum = 1, Maximum = 1000000 };
        private readonly NumericUpDown timeNumericUpDown = new NumericUpDown { Location = new Point(75, 64), Width = 125, DecimalPlaces = 3, Minimum = 0.001m, Maximum = 1000000 };

        public SpeedController(IManagementObjectCollection storage)
        {
            SetupUI(DialogStyeE.ModalDialogE);
            Text = "Speed";
            ClientSize = new Size(210, 126);
            var ok = new Button { Text = "OK", Location = new Point(40, 94), DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", Location = new Point(125, 94), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { NewLabel("Rate:", 11), FreqComboBox, NewLabel("Samples:", 39), samplesNumericUpDown,
                NewLabel("Time (s):", 67), timeNumericUpDown, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;

            mSpeedHelper = new SpeedHelper(storage);
            // Marks the helper as filling the controls, cleared again once the initial values are
            // in.
            mSpeedHelper.setupValue = true;
            FreqComboBox.DataSource = mSpeedHelper.SpeedString;
            mSpeedHelper.UpdateTimeSettings(FreqComboBox, samplesNumericUpDown, timeNumericUpDown);
            mSpeedHelper.setupValue = false;
            // Each handler gets all three controls so the helper can update the other two when one
            // changes.
            FreqComboBox.SelectedIndexChanged += (s, e) => mSpeedHelper.FreqComboBox_SelectedIndexChanged(FreqComboBox, samplesNumericUpDown, timeNumericUpDown);
            samplesNumericUpDown.ValueChanged += (s, e) => mSpeedHelper.SamplesNumericUpDown_ValueChanged(FreqComboBox, samplesNumericUpDown, timeNumericUpDown);
            timeNumericUpDown.ValueChanged += (s, e) => mSpeedHelper.TimeNumericUpDown_ValueChanged(FreqComboBox, samplesNumericUpDown, timeNumericUpDown);
        }

        private static Label NewLabel(string text, int y) => new Label { Text = text, Location = new Point(8, y), AutoSize = true };

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Only an OK close runs OKButton_Click first and passes its result on; any other close
            // passes the current DialogResult straight to CanelButton_Click.
            DialogResult = mSpeedHelper.CanelButton_Click(DialogResult == DialogResult.OK ? mSpeedHelper.OKButton_Click() : DialogResult);
            base.OnFormClosing(e);
        }
    }
}
