/*
 * Shows one recorded channel in scope mode as a three-column row: a scale strip, the chart and a
 * control block, all created by InitializeComponent and then wired to this panel. UpdateChannel
 * reads the channel's recorded hardware info from storage, turns the recorded gain into a
 * threshold in channel units and draws it as two bands on the chart, then refreshes the control
 * block. Chart mouse actions come back through MouseMovedDelegate, and selection actions go to a
 * shared ChartTableLayoutPanel, which only the full constructor sets.
 */
using System;
using System.Windows.Forms;
using RalvivoCommon;
using InterfaceFactoryNS.CommonTypes;

namespace ManagementLayerNS.UserInterface.ChannelPannel
{
    public partial class ChannelPannel : ChannelPannelBase
    {
        /// <summary>
        /// With this constructor ChartTableLayoutPanel stays null, so MouseMovedDelegate drops
        /// every selection action.
        /// </summary>
        public ChannelPannel()
        {
            InitializeComponent();
            chartView1.SetCallBack(MouseMovedDelegate, this);
            ChannelTableLayoutPanel = tableLayoutPanel1;
        }

        /// <summary>
        /// Always passes ScopeModeE to the base; InitializeComponent must run before the wiring
        /// below, because it creates each control being wired.
        /// </summary>
        public ChannelPannel(MouseMovedDelegate mouseMovedDelegate, IManagementObjectCollection storage, IVirtualUnits unitsForCurrentChannel, RecordVChannelIndex rChan, bool timeChannel, ChartTableLayoutPanel chartTableLayoutPanel)
            : base(mouseMovedDelegate, storage, unitsForCurrentChannel, rChan, DisplayModeE.ScopeModeE, chartTableLayoutPanel)
        {
            InitializeComponent();
            ChannelTableLayoutPanel = tableLayoutPanel1;
            chartView1.SetCallBack(MouseMovedDelegate, this);
            partScaleChartControl1.SetUnits(this, DisplayModeE.ScopeModeE);
            channelControls1.SetParent(this);
            Resize += tableLayoutPanel1_Resize;
            ChartTableLayoutPanel = chartTableLayoutPanel;
        }

        private readonly ChartTableLayoutPanel ChartTableLayoutPanel;

        /// <summary>
        /// Each graph update also runs UpdateChannel with null info, so the control block and
        /// threshold bands are rebuilt every time.
        /// </summary>
        public override void UpdateGraph()
        {
            base.UpdateGraph();
            UpdateChannel(null);
        }

        public override void SetSamplingState(bool sampling, bool hardware_connected)
        {
            if (GetChannelControl() != null)
                GetChannelControl().SetSamplingState(sampling, hardware_connected);
        }

        public override void UpdateChannel(ManagementLayerNS.Channel_Management.VirtualChannelInformation info)
        {
            channelControls1.Reload();
            InterfaceFactoryNS.Interfaces.IRecord record;
            InterfaceFactoryNS.Interfaces.IDataBlockManager datablockmanager;
            InterfaceFactoryNS.Interfaces.IVirtualChannelData vchannelData;
            // Fills record, data block manager and channel data as out values; the bands are
            // skipped when the returned info or the channel data is null.
            RecordedInformationFull recordInfo = ManagementObjectCollection.StoragetLayer.GetHardwareRecordedInfo(RChannel, out record, out datablockmanager, out vchannelData);
            if (recordInfo != null)
                if (chartView1 != null && vchannelData!=null)
                {
                    float gain = (float)recordInfo.HardWareRecordedGain.GainDoubleValue();
                    IVirtualUnits vchanUnits = vchannelData.ChannelUnits;
                    IHardwareUnits hardwareUnits = datablockmanager.HardwareUnits;
                    // The hardware units are attached to the channel's units before
                    // ApplyUnits2RawValue is called on that same object below.
                    vchanUnits.BaseUnits = hardwareUnits;
                    ChannelSpeed = recordInfo.SamplingSpeed;
                    GainNumInfo gainNum = GainNumInfo.FindGainInfo(recordInfo.HardWareRecordedGain);
                    float scale = 1;
                    // A zero table entry leaves scale at 1, so the table can never multiply the
                    // gain down to zero.
                    if (GainNumInfo.PrefixScaleTable[(int)gainNum.Unitprefix] != 0)
                        scale = (float)GainNumInfo.PrefixScaleTable[(int)gainNum.Unitprefix];

                    gain *= scale;

                    gain = (float)vchanUnits.ApplyUnits2RawValue(gain);
                    // Old bands are cleared first, so repeated updates don't stack thresholds.
                    chartView1.ClearStripLines();
                    float width = 100f;
                    // Example: a converted gain of 500 with width 100 gives calls at 500 and at
                    // -600; if a band runs from its first argument for width units, the second
                    // covers -600 to -500, mirroring 500 to 600.
                    chartView1.AddThresholdStripLine(gain, width);
                    chartView1.AddThresholdStripLine(-gain - width, width);
                    chartView1.DrawComments();
                }

            if (GetChannelControl() != null)
            {
                RecordVChannelIndex rv = new RecordVChannelIndex(RecordIndex.DefaultSettingsRecord, RChannel.Channel, 0);
                ManagementObjectCollection.StoragetLayer.GetHardwareRecordedInfo(rv);
                // info is null when this is reached through UpdateGraph.
                GetChannelControl().InitPopUp(info);
                GetChannelControl().ResetReading();
            }
        }

        public override GraphPannelView GetChartView()
        {
            return chartView1;
        }

        public PartChannelControls GetChannelControl()
        {
            return channelControls1;
        }

        public override ScaleChartControl ScaleChartControl()
        {
            return partScaleChartControl1;
        }

        public override bool SetCursorPostion(MyPoints point)
        {
            bool ret = base.SetCursorPostion(point);
            // The control gets the last clicked value only while one is selected, and NaN
            // otherwise.
            channelControls1.SetValue(mLastValueSelected ? mLastValue : double.NaN);
            return ret;
        }

        public override bool AllowUnitConvertionDialog()
        {
            return true;
        }

        private void channelControls1_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Forces the table to this panel's current size, then restores AutoSize and Fill docking.
        /// </summary>
        private void tableLayoutPanel1_Resize(object sender, System.EventArgs e)
        {
            int width = Width;
            int h = Height;
            int h2 = tableLayoutPanel1.Height;
            tableLayoutPanel1.Height = this.Height;
            int w2 = tableLayoutPanel1.Width;
            tableLayoutPanel1.Width = width;
            tableLayoutPanel1.AutoSize = true;
            tableLayoutPanel1.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// MouseDownE clears every selection through the shared panel, naming this channel;
        /// Add2Selection and ReDrawSelection add or redraw this channel's selection; SelectionMade
        /// builds a SelectionV2C from the down and up X values. Each is skipped when no shared
        /// panel is set, and only other actions reach the base handler.
        /// </summary>
        public override void MouseMovedDelegate(MouseAction mouseAction, CallBackData newLocation)
        {
            if (mouseAction == MouseAction.MouseDownE)
            {
                if (ChartTableLayoutPanel != null)
                    ChartTableLayoutPanel.ClearAllSelections(RChannel.Channel, true);
            }
            else if (mouseAction == MouseAction.Add2Selection)
            {
                if (ChartTableLayoutPanel != null)
                    ChartTableLayoutPanel.AddExtraChannelSelection(RChannel.Channel);
            }
            else if (mouseAction == MouseAction.ReDrawSelection)
            {
                if (ChartTableLayoutPanel != null)
                    ChartTableLayoutPanel.UpdateSelectionSelections(RChannel.Channel,false);
            }
            else if (mouseAction == MouseAction.SelectionMade)
            {
                SelectionInfo s = newLocation.SelectionInfo;
                SelectionV2C selnew = new SelectionV2C(RChannel, s.DownXPointValue, s.UpXPointValue);
                if (ChartTableLayoutPanel != null)
                    ChartTableLayoutPanel.SetSelections(selnew);
            }
            else
                base.MouseMovedDelegate(mouseAction, newLocation);
        }
    }
}
