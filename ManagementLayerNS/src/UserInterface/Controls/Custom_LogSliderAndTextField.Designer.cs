namespace ManagementLayerNS.UserInterface.Controls
{
    partial class Custom_LogSliderAndTextField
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
            this.MyNumberBox = new System.Windows.Forms.NumericUpDown();
            this.MyLabel = new System.Windows.Forms.Label();
            this.MyLogTrackBar = new Custom_LogCustomTrackBar();
            ((System.ComponentModel.ISupportInitialize)(this.MyNumberBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MyLogTrackBar)).BeginInit();
            this.SuspendLayout();
            // 
            // MyNumberBox
            // 
            this.MyNumberBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.MyNumberBox.DecimalPlaces = 5;
            this.MyNumberBox.Location = new System.Drawing.Point(163, 6);
            this.MyNumberBox.Margin = new System.Windows.Forms.Padding(4);
            this.MyNumberBox.Name = "MyNumberBox";
            this.MyNumberBox.Size = new System.Drawing.Size(107, 20);
            this.MyNumberBox.TabIndex = 28;
            this.MyNumberBox.ValueChanged += new System.EventHandler(this.NumberBox_ValueChanged);
            // 
            // MyLabel
            // 
            this.MyLabel.AutoSize = true;
            this.MyLabel.Location = new System.Drawing.Point(4, 8);
            this.MyLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.MyLabel.Name = "MyLabel";
            this.MyLabel.Size = new System.Drawing.Size(36, 13);
            this.MyLabel.TabIndex = 29;
            this.MyLabel.Text = "Label:";
            // 
            // MyLogTrackBar
            // 
            this.MyLogTrackBar.Anchor = System.Windows.Forms.AnchorStyles.Top
                                        | System.Windows.Forms.AnchorStyles.Bottom
                                        | System.Windows.Forms.AnchorStyles.Left
                                        | System.Windows.Forms.AnchorStyles.Right;
            this.MyLogTrackBar.AutoSize = false;
            this.MyLogTrackBar.LargeChange = 0.04f;
            this.MyLogTrackBar.Location = new System.Drawing.Point(7, 28);
            this.MyLogTrackBar.Margin = new System.Windows.Forms.Padding(4);
            this.MyLogTrackBar.Maximum = 1000f;
            this.MyLogTrackBar.Minimum = 0f;
            this.MyLogTrackBar.Name = "MyLogTrackBar";
            this.MyLogTrackBar.Precision = 0.01f;
            this.MyLogTrackBar.Size = new System.Drawing.Size(263, 36);
            this.MyLogTrackBar.SmallChange = 0.01f;
            this.MyLogTrackBar.TabIndex = 30;
            this.MyLogTrackBar.Value = 1.309182f;
            this.MyLogTrackBar.ValueChanged += new System.EventHandler(this.MyLogTrackBar_ValueChanged);
            // 
            // Custom_LogSliderAndTextField
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.MyLogTrackBar);
            this.Controls.Add(this.MyLabel);
            this.Controls.Add(this.MyNumberBox);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "Custom_LogSliderAndTextField";
            this.Size = new System.Drawing.Size(277, 74);
            ((System.ComponentModel.ISupportInitialize)(this.MyNumberBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MyLogTrackBar)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.NumericUpDown MyNumberBox;
        private System.Windows.Forms.Label MyLabel;
        private Custom_LogCustomTrackBar MyLogTrackBar;
    }
}
