/*
 * Lets the user choose whether the external trigger input reacts to a voltage or to a contact
 * closure. It also shows the digital input bit the connected device is configured to use for the
 * trigger. The choice is read from, and written back to, the static
 * Trigger_Settings.Helper_TriggerContractMode, so it is shared across the program and is not kept
 * in the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using InterfaceFactoryNS.QuickSetSettings;

namespace ManagementLayerNS.UserInterface.Trigger
{
    /// <summary>
    /// Options of the external trigger input: a voltage input or a contact closure (which needs
    /// the contact power on), stored in Trigger_Settings. Shows the digital bit the device uses.
    /// </summary>
    public class ExternalTriggerOptions : DialogBaseClass
    {
        private readonly RadioButton mVoltageRadioButton = new RadioButton { Text = "Voltage input", Location = new Point(12, 12), AutoSize = true };
        private readonly RadioButton mContactRadioButton = new RadioButton { Text = "Contact closure", Location = new Point(12, 36), AutoSize = true };

        public ExternalTriggerOptions(IManagementObjectCollection storage)
        {
            SetupUI(DialogStyeE.FixedSingleE);
            Text = "External Trigger Options";
            ClientSize = new Size(260, 124);
            var bitLabel = new Label { Location = new Point(12, 62), AutoSize = true, Text = "Trigger input bit: -" };
            // Each step is null-checked, so if the storage, the layer or the device is missing,
            // the label keeps its dash.
            var device = storage?.IeCorderLayer?.DeviceInterfaceI();
            if (device?.DigitalInterface != null)
            {
                // The device configuration is read once, when the dialog opens, and is not updated
                // while the dialog is shown.
                bitLabel.Text = "Trigger input bit: " + device.DigitalInterface.DigitalInPut_GetCurrentConfiguration().ExtTrigBit;
            }
            var okButton = new Button { Text = "OK", Location = new Point(92, 90), DialogResult = DialogResult.OK };
            var cancelButton = new Button { Text = "Cancel", Location = new Point(173, 90), DialogResult = DialogResult.Cancel };
            okButton.Click += okButton_Click;
            Controls.AddRange(new Control[] { mVoltageRadioButton, mContactRadioButton, bitLabel, okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;

            // Any stored mode other than Contact shows as voltage input, so exactly one of the two
            // buttons starts checked.
            mContactRadioButton.Checked = Trigger_Settings.Helper_TriggerContractMode == Trigger_Settings.TriggerMode.Contact;
            mVoltageRadioButton.Checked = !mContactRadioButton.Checked;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Runs only on OK; Cancel or closing the window leaves the mode unchanged. An
            // unchecked contact button writes Normal, so any other stored mode is replaced by
            // Normal.
            Trigger_Settings.Helper_TriggerContractMode = mContactRadioButton.Checked ? Trigger_Settings.TriggerMode.Contact : Trigger_Settings.TriggerMode.Normal;
        }
    }
}
