using System.Drawing;
using System.Windows.Forms;
using InterfaceFactoryNS;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.HardWare;

namespace ManagementLayerNS.UserInterface.HardWareDialogs.InputAmplifier
{
    /// <summary>
    /// The potentiostat's input panel: its current range, handled by the base panel like the
    /// other front ends' range boxes.
    /// </summary>
    public class InputAmp_Potentiostat : InputAmp_RigthPanelBase
    {
        private readonly ComboBox RangeComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(100, 8), Width = 120 };

        public InputAmp_Potentiostat(DeviceInterfaceV2I device, HardwareClientChannelIndex hardwareChan, SettingHaveChanged settingHaveChanged, IManagementObjectCollection managementObjectCollection)
            : base(device, hardwareChan, settingHaveChanged, managementObjectCollection)
        {
            Size = new Size(230, 40);
            Controls.Add(new Label { Text = "Current range:", Location = new Point(4, 11), AutoSize = true });
            Controls.Add(RangeComboBox);
            SetUpControls(true, false);
        }

        public override ComboBox GetRangeComboBox() => RangeComboBox;

        /// <summary>Reloads the controls from the channel's settings.</summary>
        public void UpdateControls() => SetUpControls(false, false);
    }
}
