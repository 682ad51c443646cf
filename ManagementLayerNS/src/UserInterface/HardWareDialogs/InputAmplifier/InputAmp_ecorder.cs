/*
 * Hands the base panel its designer-built controls through overrides: the range and low-pass combo
 * boxes, the invert, anti-alias and mains-filter check boxes, and the single-ended and
 * differential radio buttons. The device constructor reads mains support from the device's
 * hardware details and passes it to SetUpControls.
 */
using System.Windows.Forms;
using InterfaceFactoryNS;
using InterfaceFactoryNS.HardWare;
using InterfaceFactoryNS.CommonTypes;
namespace ManagementLayerNS.UserInterface.HardWareDialogs.InputAmplifier
{
    public partial class InputAmp_ecorder : InputAmp_RigthPanelBase
    {
        /// <summary>
        /// Passes no device and a not-connected channel, so no hardware query or SetUpControls call
        /// happens on this path.
        /// </summary>
        public InputAmp_ecorder()
            : base(null, HardwareClientChannelIndex.HWChannelNotConnected, null, null)
        {
            // Required for Windows Form Designer support
            InitializeComponent();
        }
        public InputAmp_ecorder(DeviceInterfaceV2I device, HardwareClientChannelIndex hardwareChan, SettingHaveChanged settingHaveChanged, IManagementObjectCollection managementObjectCollection)
            : base(device, hardwareChan, settingHaveChanged, managementObjectCollection)
        {
            // Required for Windows Form Designer support
            InitializeComponent();
            
            // The device must be non-null here, or this throws before any setup runs.
            bool mainsVisible = device.DeviceHardwareDetails().MainsSupported;

            // The first argument is always true here; the second carries the mains flag.
            SetUpControls(true, mainsVisible);
        }


        public override ComboBox GetRangeComboBox()
        {
            return RangeComboBox;
        }

        public override ComboBox GetLowPassComboBox()
        {
            return LowPassComboBox;
        }


        public override CheckBox MainsFilterEnabledCheckBox()
        {
            return MainsFilterCheckBox;
        }

        public override CheckBox GetInvertCheckBox()
        {
            return InvertCheckBox;
        }

        public override CheckBox GetAntiAliasCheckBox()
        {
            return AntiAliasCheckBox;
        }

        public override RadioButton GetSingleEndedRadioButton()
        {
            return SingleEndedRadioButton;
        }

        public override RadioButton GetDifferentialRadioButton()
        {
            return DifferentialRadioButton;
        }

        
        /// <summary>
        /// InitializeComponent wires this to the panel's Paint event; it draws nothing.
        /// </summary>
        private void FrontEndPanel_Paint(object sender, PaintEventArgs e)
        {

        }
    }
}
