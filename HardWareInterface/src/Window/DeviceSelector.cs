/*
 * Runs the start-up device choice as a modal dialog that HardWareSelector fills through
 * AddDevices, while Search Again empties it and hands it back to the selector's FindAllDevices.
 * The shown names and mDevices are kept in step, so a list index is the device index. Connect,
 * Analysis Mode and Quit all end in Pick, which records the choice and sets DialogResult; the
 * caller then reads PickedDevice and SelectionPicked, or uses ReturnFirstDevice to skip the dialog
 * when OnlyOneDevice holds.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using InterfaceFactoryNS.HardWare;

namespace HardWareInterface.Window
{
    /// <summary>
    /// Start-up choice of device: one of the listed devices, analysis mode (no device) or quit.
    /// </summary>
    public class DeviceSelector : Form
    {
        /// <summary>
        /// Negative so they never clash with a list index; Pick and PickedDevice tell them apart by
        /// sign.
        /// </summary>
        private const int QuitE = -1;
        private const int AnalysisModeE = -2;

        private readonly HardWareSelector mSelector;
        private readonly Form mParent;
        private readonly List<HardWareDevicePortInfo> mDevices = new List<HardWareDevicePortInfo>();
        private readonly ListBox mDeviceList = new ListBox { Name = "DeviceList", Dock = DockStyle.Fill, IntegralHeight = false };
        private readonly Button mConnect = new Button { Text = "Connect", Enabled = false, AutoSize = true };
        /// <summary>
        /// Closing the window any other way than with a button counts as quit.
        /// </summary>
        private int mSelection = QuitE;

        public DeviceSelector(HardWareSelector selector, Form parent)
        {
            mSelector = selector;
            mParent = parent;
            Text = "Select Device";
            ClientSize = new Size(380, 210);
            MinimumSize = new Size(360, 200);
            StartPosition = parent == null ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;

            var analysis = new Button { Name = "AnalysisMode", Text = "Analysis Mode", AutoSize = true };
            var quit = new Button { Text = "Quit", AutoSize = true };
            var search = new Button { Text = "Search Again", AutoSize = true };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            // Right-to-left flow puts Quit at the far right and Search Again at the far left.
            buttons.Controls.AddRange(new Control[] { quit, analysis, mConnect, search });
            var layout = new Panel { Dock = DockStyle.Fill, Padding = new Padding(8) };
            // The Fill list is added before the Top label, and the panel before the Bottom
            // buttons, so the docked strips are laid out first and the list takes the space left
            // over.
            layout.Controls.Add(mDeviceList);
            layout.Controls.Add(new Label { Text = "Choose the device to use:", Dock = DockStyle.Top, AutoSize = true, Padding = new Padding(0, 0, 0, 4) });
            Controls.Add(layout);
            Controls.Add(buttons);
            AcceptButton = mConnect;
            // Escape clicks Quit, whose handler sets DialogResult.
            CancelButton = quit;

            mDeviceList.SelectedIndexChanged += (s, e) => mConnect.Enabled = mDeviceList.SelectedIndex >= 0;
            mDeviceList.DoubleClick += (s, e) => { if (mDeviceList.SelectedIndex >= 0) Pick(mDeviceList.SelectedIndex); };
            mConnect.Click += (s, e) => Pick(mDeviceList.SelectedIndex);
            analysis.Click += (s, e) => Pick(AnalysisModeE);
            quit.Click += (s, e) => Pick(QuitE);
            search.Click += (s, e) =>
            {
                mDevices.Clear();
                mDeviceList.Items.Clear();
                Cursor = Cursors.WaitCursor;
                mSelector.FindAllDevices(this);
                Cursor = Cursors.Default;
            };
        }

        private void Pick(int selection)
        {
            mSelection = selection;
            // Setting DialogResult closes the modal dialog; analysis mode and quit both give
            // Cancel, so callers need SelectionPicked to tell them apart.
            DialogResult = selection >= 0 ? DialogResult.OK : DialogResult.Cancel;
        }

        public void AddDevices(List<HardWareDevicePortInfo> devices)
        {
            foreach (HardWareDevicePortInfo device in devices)
            {
                mDevices.Add(device);
                mDeviceList.Items.Add(device.mRalviVoName);
            }
            // Selects the first device if nothing is selected yet, which also enables Connect
            // through SelectedIndexChanged.
            if (mDeviceList.SelectedIndex < 0 && mDevices.Count > 0)
                mDeviceList.SelectedIndex = 0;
        }

        public bool OnlyOneDevice()
        {
            return mDevices.Count == 1;
        }

        public HardWareDevicePortInfo ReturnFirstDevice()
        {
            // Marks device 0 as chosen, so PickedDevice and SelectionPicked answer as if Connect
            // had been used; needs at least one device.
            mSelection = 0;
            return mDevices[0];
        }

        /// <summary>
        /// Hides Form.ShowDialog so the dialog is owned by the parent given to the constructor; a
        /// call through a Form reference still reaches the base version.
        /// </summary>
        public new DialogResult ShowDialog()
        {
            return base.ShowDialog(mParent);
        }

        /// <summary>
        /// The chosen device, or null after analysis mode or quit.
        /// </summary>
        public HardWareDevicePortInfo PickedDevice()
        {
            return mSelection >= 0 ? mDevices[mSelection] : null;
        }

        /// <summary>
        /// Index of the chosen device, -1 for quit or -2 for analysis mode.
        /// </summary>
        public int SelectionPicked()
        {
            return mSelection;
        }
    }
}
