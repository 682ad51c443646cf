using RalvivoCommon;
using InterfaceFactoryNS.CommonTypes;

namespace ManagementLayerNS.UserInterface.ChannelPannel
{
    partial class SimpleChannelPannel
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
            this.partScaleChartControl1 = new ScaleChartControl();
            this.chartView1 = new GraphPannelView();
            this.partSelectionRange1 = new ChannelSelectionRange();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // partScaleChartControl1
            // 
            this.partScaleChartControl1.AutoSize = true;
            this.partScaleChartControl1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.partScaleChartControl1.BackColor = System.Drawing.SystemColors.Window;
            this.partScaleChartControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.partScaleChartControl1.Location = new System.Drawing.Point(4, 4);
            this.partScaleChartControl1.Margin = new System.Windows.Forms.Padding(4);
            this.partScaleChartControl1.Name = "partScaleChartControl1";
            this.partScaleChartControl1.Size = new System.Drawing.Size(22, 112);
            this.partScaleChartControl1.TabIndex = 2;
            // 
            // chartView1
            // 
            this.chartView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chartView1.AutoSize = true;
            this.chartView1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chartView1.Location = new System.Drawing.Point(30, 0);
            this.chartView1.Margin = new System.Windows.Forms.Padding(0);
            this.chartView1.Name = "chartView1";
            this.chartView1.Size = new System.Drawing.Size(246, 120);
            this.chartView1.TabIndex = 0;
            // 
            // partSelectionRange1
            // 
            this.partSelectionRange1.AutoSize = true;
            this.partSelectionRange1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.partSelectionRange1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.partSelectionRange1.Location = new System.Drawing.Point(280, 4);
            this.partSelectionRange1.Margin = new System.Windows.Forms.Padding(4);
            this.partSelectionRange1.Name = "partSelectionRange1";
            this.partSelectionRange1.Size = new System.Drawing.Size(34, 112);
            this.partSelectionRange1.TabIndex = 3;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 42F));
            this.tableLayoutPanel1.Controls.Add(this.partSelectionRange1, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.partScaleChartControl1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.chartView1, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(318, 120);
            this.tableLayoutPanel1.TabIndex = 4;
            this.tableLayoutPanel1.Paint += new System.Windows.Forms.PaintEventHandler(this.tableLayoutPanel1_Paint);
            // 
            // SimpleChannelPannel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.tableLayoutPanel1);
            this.MinimumSize = new System.Drawing.Size(320, 120);
            this.Name = "SimpleChannelPannel";
            this.Size = new System.Drawing.Size(318, 120);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private GraphPannelView chartView1;
        private ScaleChartControl partScaleChartControl1;
        private ChannelSelectionRange partSelectionRange1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    }
}
