/*
 * Shows one recorded channel as a scale strip, a chart and a selection-range column, with storage
 * attached after construction through SetStorage or SetStorageInPutAmp. It has no shared layout
 * panel: chart mouse actions come back through MouseMovedDelegate and feed the local
 * selection-range control, and the scale control calls UpdateGraph directly instead of going
 * through a notification center.
 */
using System.Windows.Forms;
using RalvivoCommon;
using InterfaceFactoryNS.CommonTypes;

namespace ManagementLayerNS.UserInterface.ChannelPannel
{
    public partial class SimpleChannelPannel : ChannelPannelBase
    {
        protected ChannelSelectionRange RightSelectrionRange()
        {
            return partSelectionRange1;
        }

        /// <summary>
        /// Wires the chart callback here, but storage is only set by a later SetStorage or
        /// SetStorageInPutAmp call.
        /// </summary>
        public SimpleChannelPannel()
        {
            InitializeComponent();
            if (ScaleChartControl() != null)
                ScaleChartControl().SetUnits(this, DisplayModeE.ScopeModeE);
            chartView1.SetCallBack(MouseMovedDelegate, this);
        }

        public override ScaleChartControl ScaleChartControl()
        {
            return partScaleChartControl1;
        }

        public void SetStorage(IManagementObjectCollection storage, RecordVChannelIndex rchan, DisplayModeE diaplayMode)
        {
            // Null units.
            SetStorageInPutAmp(storage, rchan, null, diaplayMode);
        }

        public void SetStorageInPutAmp(IManagementObjectCollection storage, RecordVChannelIndex rchan, IVirtualUnits units, DisplayModeE diaplayMode)
        {
            // A null layout panel, so selections made here stay local to this panel.
            UpdateChannelState(MouseMovedDelegate, storage, units, rchan, null, diaplayMode);

            chartView1.SetCallBack(MouseMovedDelegate, this);
            partScaleChartControl1.SetUnits(this, diaplayMode);
            // Scale changes then run UpdateGraph, which redraws the base graph and the scale
            // label.
            partScaleChartControl1.UseCallBackInsteadofNotificationCenter(UpdateGraph);
        }

        public void UpdateDisplayMode(DisplayModeE diaplayMode)
        {
            if (ScaleChartControl() != null)
                partScaleChartControl1.SetUnits(this, diaplayMode);
        }

        /// <summary>
        /// Narrows the right column from its designed 42 to 10 once the selection range is hidden.
        /// </summary>
        public void HideControlPannel()
        {
            partSelectionRange1.Visible = false;
            tableLayoutPanel1.ColumnStyles[2].Width = 10;
        }

        /// <summary>
        /// The two checks are separate, so a MouseDownE carrying selection info first resets the
        /// range with an empty selection, then passes its own. No action reaches the base handler.
        /// </summary>
        public override void MouseMovedDelegate(MouseAction mouseAction, CallBackData newLocation)
        {
            if (mouseAction == MouseAction.MouseDownE)
            {
                SetCursorPostion(newLocation.MyPoints);
                SelectionChanged(new SelectionInfo());
            }
            if (newLocation.TypeOfInfo == CallBackData.TypeOfInfoE.SelectionE)
                SelectionChanged(newLocation.SelectionInfo);
        }

        public bool GetCursorYValue(out double y)
        {
            return chartView1.GetCursorYValue(out  y);
        }
        public bool GetDiffYValue(out double y)
        {
            return chartView1.GetDiffYValue(out y);
        }

        /// <summary>
        /// v always receives mLastValue; the return value tells whether a value was actually
        /// selected.
        /// </summary>
        public bool GetLastValueClicked(out double v)
        {
            v = mLastValue;
            return mLastValueSelected;
        }

        public override GraphPannelView GetChartView()
        {
            return chartView1;
        }

        public override void SelectionChanged(SelectionInfo selection)
        {
            partSelectionRange1.SelectionChanged(selection);
        }

        public override void UpdateGraph()
        {
            base.UpdateGraph();
            partScaleChartControl1.ReDrawLable();
        }

        private void tableLayoutPanel1_Paint(object sender, PaintEventArgs e)
        {

        }
    }
}
