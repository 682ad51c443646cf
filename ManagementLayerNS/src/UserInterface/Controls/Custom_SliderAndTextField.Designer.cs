namespace ManagementLayerNS.UserInterface.Controls
{
    partial class Custom_SliderAndTextField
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
            this.MyTrackBar = new Custom_FloatCustomTrackBar2();
            ((System.ComponentModel.ISupportInitialize)(this.MyNumberBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MyTrackBar)).BeginInit();
            this.SuspendLayout();
            // 
            // MyNumberBox
            // 
            this.MyNumberBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.MyNumberBox.DecimalPlaces = 3;
            this.MyNumberBox.Location = new System.Drawing.Point(203, 6);
            this.MyNumberBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MyNumberBox.Name = "MyNumberBox";
            this.MyNumberBox.Size = new System.Drawing.Size(107, 22);
            this.MyNumberBox.TabIndex = 28;
            this.MyNumberBox.ValueChanged += new System.EventHandler(this.NumberBox_ValueChanged);
            // 
            // MyLabel
            // 
            this.MyLabel.AutoSize = true;
            this.MyLabel.Location = new System.Drawing.Point(4, 9);
            this.MyLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.MyLabel.Name = "MyLabel";
            this.MyLabel.Size = new System.Drawing.Size(47, 17);
            this.MyLabel.TabIndex = 29;
            this.MyLabel.Text = "Label:";
            // 
            // MyTrackBar
            // 
            this.MyTrackBar.Anchor = System.Windows.Forms.AnchorStyles.Top
                                     | System.Windows.Forms.AnchorStyles.Left
                                     | System.Windows.Forms.AnchorStyles.Right;
            this.MyTrackBar.AutoSize = false;
            this.MyTrackBar.LargeChange = 0.04f;
            this.MyTrackBar.Location = new System.Drawing.Point(8, 34);
            this.MyTrackBar.Margin = new System.Windows.Forms.Padding(4);
            this.MyTrackBar.Maximum = 0.08f;
            this.MyTrackBar.Minimum = 0f;
            this.MyTrackBar.Name = "MyTrackBar";
            this.MyTrackBar.Precision = 0.01f;
            this.MyTrackBar.Size = new System.Drawing.Size(309, 36);
            this.MyTrackBar.SmallChange = 0.01f;
            this.MyTrackBar.TabIndex = 30;
            this.MyTrackBar.Value = 0f;
            // 
            // Custom_SliderAndTextField
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.MyTrackBar);
            this.Controls.Add(this.MyLabel);
            this.Controls.Add(this.MyNumberBox);
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "Custom_SliderAndTextField";
            this.Size = new System.Drawing.Size(320, 74);
            ((System.ComponentModel.ISupportInitialize)(this.MyNumberBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MyTrackBar)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.NumericUpDown MyNumberBox;
        private System.Windows.Forms.Label MyLabel;
        private Custom_FloatCustomTrackBar2 MyTrackBar;
    }
}
