using RalvivoCommon;
using InterfaceFactoryNS.CommonTypes;

namespace ManagementLayerNS.UserInterface.ChannelPannel
{
    partial class ChannelPannel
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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.partScaleChartControl1 = new ScaleChartControl();
            this.chartView1 = new GraphPannelView();
            this.channelControls1 = new PartChannelControls();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.tableLayoutPanel1.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.OutsetDouble;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tableLayoutPanel1.Controls.Add(this.partScaleChartControl1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.chartView1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.channelControls1, 2, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.MinimumSize = new System.Drawing.Size(300, 100);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(300, 107);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // partScaleChartControl1
            // 
            this.partScaleChartControl1.AutoSize = true;
            this.partScaleChartControl1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.partScaleChartControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.partScaleChartControl1.Location = new System.Drawing.Point(7, 7);
            this.partScaleChartControl1.Margin = new System.Windows.Forms.Padding(4);
            this.partScaleChartControl1.Name = "partScaleChartControl1";
            this.partScaleChartControl1.Size = new System.Drawing.Size(20, 93);
            this.partScaleChartControl1.TabIndex = 0;
            // 
            // chartView1
            // 
            this.chartView1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chartView1.BackColor = System.Drawing.Color.White;
            this.chartView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartView1.Location = new System.Drawing.Point(34, 3);
            this.chartView1.Margin = new System.Windows.Forms.Padding(0);
            this.chartView1.Name = "chartView1";
            this.chartView1.Size = new System.Drawing.Size(110, 101);
            this.chartView1.TabIndex = 1;
            // 
            // channelControls1
            // 
            this.channelControls1.AutoSize = true;
            this.channelControls1.Location = new System.Drawing.Point(147, 3);
            this.channelControls1.Margin = new System.Windows.Forms.Padding(0);
            this.channelControls1.Name = "channelControls1";
            this.channelControls1.Size = new System.Drawing.Size(125, 90);
            this.channelControls1.TabIndex = 2;
            // 
            // ChannelPannel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.MediumSlateBlue;
            this.Controls.Add(this.tableLayoutPanel1);
            this.DoubleBuffered = true;
            this.Name = "ChannelPannel";
            this.Size = new System.Drawing.Size(300, 107);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private ScaleChartControl partScaleChartControl1;
        private GraphPannelView chartView1;
        private PartChannelControls channelControls1;
    }
}
