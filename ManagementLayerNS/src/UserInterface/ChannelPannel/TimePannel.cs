using System;
using System.Windows.Forms;
using InterfaceFactoryNS.CommonTypes;

namespace ManagementLayerNS.UserInterface.ChannelPannel
{
    /// <summary>
    /// The time axis under the channel charts: a chart in the same three columns as a ChannelPannel row,
    /// so its plot area lines up with theirs, showing only the X axis labels.
    /// </summary>
    public class TimePannel : ChannelPannelBase
    {
        private readonly GraphPannelView chartView1 = new GraphPannelView { Dock = DockStyle.Fill, Margin = Padding.Empty };

        public TimePannel(MouseMovedDelegate mouseMovedDelegate, IManagementObjectCollection storage, IVirtualUnits unitsForCurrentChannel, RecordVChannelIndex rChan, bool timeChannel, ChartTableLayoutPanel chartTableLayoutPanel)
            : base(mouseMovedDelegate, storage, unitsForCurrentChannel, rChan, DisplayModeE.ScopeModeE, chartTableLayoutPanel)
        {
            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, Margin = Padding.Empty, ColumnCount = 3, RowCount = 1,
                CellBorderStyle = TableLayoutPanelCellBorderStyle.OutsetDouble };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 28F));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150F));
            table.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            table.Controls.Add(chartView1, 1, 0);
            Controls.Add(table);
            ChannelTableLayoutPanel = table;
            chartView1.SetCallBack(MouseMovedDelegate, this);
        }

        public override GraphPannelView GetChartView()
        {
            return chartView1;
        }

        /// <summary>
        /// The time of day, as an OLE Automation date, at a chart position given in seconds from the record's start.
        /// </summary>
        public double FindTimeForValue(MyPoints point)
        {
            return TimeFormat(RChannel, out ECorderSpeed speed).MyDataTime.AddSeconds(point.mValueX).ToOADate();
        }
    }
}
