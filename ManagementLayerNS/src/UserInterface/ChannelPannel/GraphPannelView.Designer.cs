namespace ManagementLayerNS.UserInterface.ChannelPannel
{
    partial class GraphPannelView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.cloverChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            ((System.ComponentModel.ISupportInitialize)(this.cloverChart)).BeginInit();
            this.SuspendLayout();
            // 
            // cloverChart
            // 
            this.cloverChart.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            chartArea1.AxisX.MinorGrid.Enabled = true;
            chartArea1.Name = "ChartArea1";
            this.cloverChart.ChartAreas.Add(chartArea1);
            legend1.Enabled = false;
            legend1.Name = "Legend1";
            this.cloverChart.Legends.Add(legend1);
            this.cloverChart.Location = new System.Drawing.Point(0, 0);
            this.cloverChart.Margin = new System.Windows.Forms.Padding(4);
            this.cloverChart.Name = "cloverChart";
            this.cloverChart.Palette = System.Windows.Forms.DataVisualization.Charting.ChartColorPalette.Bright;
            series1.ChartArea = "ChartArea1";
            series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastPoint;
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            this.cloverChart.Series.Add(series1);
            this.cloverChart.Size = new System.Drawing.Size(250, 130);
            this.cloverChart.TabIndex = 0;
            this.cloverChart.Text = "chart1";
            this.cloverChart.SelectionRangeChanging += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.CursorEventArgs>(this.ChartPannel_SelectionRangeChanging);
            this.cloverChart.DoubleClick += new System.EventHandler(this.cloverChart_DoubleClick);
            this.cloverChart.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cloverChart_KeyPress);
            this.cloverChart.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ChartPannel_MouseDown);
            this.cloverChart.MouseLeave += new System.EventHandler(this.ChartPannel_MouseLeave);
            this.cloverChart.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ChartPannel_MouseMove);
            this.cloverChart.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ChartPannel_MouseUp);
            // 
            // GraphPannelView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.cloverChart);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "GraphPannelView";
            this.Size = new System.Drawing.Size(250, 130);
            ((System.ComponentModel.ISupportInitialize)(this.cloverChart)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.DataVisualization.Charting.Chart cloverChart;
    }
}
