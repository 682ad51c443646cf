namespace ManagementLayerNS.UserInterface.HardWareDialogs.InputAmplifier
{
    partial class InputAmplifier
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InputAmplifier));
            this.OKButton = new System.Windows.Forms.Button();
            this.MyCancelButton = new System.Windows.Forms.Button();
            this.currentValueLabel = new System.Windows.Forms.Label();
            this.FrontEndPanel = new System.Windows.Forms.Panel();
            this.GoLeftButton = new System.Windows.Forms.Button();
            this.GoRightButton = new System.Windows.Forms.Button();
            this.InputName = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ScaleLabel = new System.Windows.Forms.Label();
            this.CompressionRateDownButton = new System.Windows.Forms.Button();
            this.CompressionRateUpButton = new System.Windows.Forms.Button();
            this.StartStopButton = new System.Windows.Forms.Button();
            this.simpleChannelPannel1 = new ManagementLayerNS.UserInterface.ChannelPannel.SimpleChannelPannel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(531, 336);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 1;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // MyCancelButton
            // 
            this.MyCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.MyCancelButton.Location = new System.Drawing.Point(612, 336);
            this.MyCancelButton.Name = "MyCancelButton";
            this.MyCancelButton.Size = new System.Drawing.Size(70, 23);
            this.MyCancelButton.TabIndex = 2;
            this.MyCancelButton.Text = "Cancel";
            this.MyCancelButton.UseVisualStyleBackColor = true;
            this.MyCancelButton.Click += new System.EventHandler(this.MyCancelButton_Click);
            // 
            // currentValueLabel
            // 
            this.currentValueLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.currentValueLabel.Location = new System.Drawing.Point(407, 8);
            this.currentValueLabel.Name = "currentValueLabel";
            this.currentValueLabel.Size = new System.Drawing.Size(114, 13);
            this.currentValueLabel.TabIndex = 22;
            this.currentValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // FrontEndPanel
            // 
            this.FrontEndPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.FrontEndPanel.Location = new System.Drawing.Point(532, 30);
            this.FrontEndPanel.Name = "FrontEndPanel";
            this.FrontEndPanel.Size = new System.Drawing.Size(150, 300);
            this.FrontEndPanel.TabIndex = 21;
            // 
            // GoLeftButton
            // 
            this.GoLeftButton.Image = ManagementLayerNS.Properties.Resources.GoToPrevious;
            this.GoLeftButton.Location = new System.Drawing.Point(12, 3);
            this.GoLeftButton.Name = "GoLeftButton";
            this.GoLeftButton.Size = new System.Drawing.Size(30, 23);
            this.GoLeftButton.TabIndex = 3;
            this.GoLeftButton.UseVisualStyleBackColor = true;
            this.GoLeftButton.Click += new System.EventHandler(this.GoLeftButton_Click);
            // 
            // GoRightButton
            // 
            this.GoRightButton.Image = ManagementLayerNS.Properties.Resources.GoToNextHS;
            this.GoRightButton.Location = new System.Drawing.Point(48, 3);
            this.GoRightButton.Name = "GoRightButton";
            this.GoRightButton.Size = new System.Drawing.Size(30, 23);
            this.GoRightButton.TabIndex = 4;
            this.GoRightButton.UseVisualStyleBackColor = true;
            this.GoRightButton.Click += new System.EventHandler(this.GoRightButton_Click);
            // 
            // InputName
            // 
            this.InputName.AutoSize = true;
            this.InputName.Location = new System.Drawing.Point(84, 9);
            this.InputName.Name = "InputName";
            this.InputName.Size = new System.Drawing.Size(40, 13);
            this.InputName.TabIndex = 2;
            this.InputName.Text = "Input 1";
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.ScaleLabel);
            this.panel1.Controls.Add(this.CompressionRateDownButton);
            this.panel1.Controls.Add(this.CompressionRateUpButton);
            this.panel1.Controls.Add(this.StartStopButton);
            this.panel1.Controls.Add(this.simpleChannelPannel1);
            this.panel1.Location = new System.Drawing.Point(10, 30);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(515, 329);
            this.panel1.TabIndex = 1;
            // 
            // ScaleLabel
            // 
            this.ScaleLabel.AutoSize = true;
            this.ScaleLabel.Location = new System.Drawing.Point(428, 305);
            this.ScaleLabel.Name = "ScaleLabel";
            this.ScaleLabel.Size = new System.Drawing.Size(34, 13);
            this.ScaleLabel.TabIndex = 8;
            this.ScaleLabel.Text = "1:100";
            // 
            // CompressionRateDownButton
            // 
            this.CompressionRateDownButton.Image = ((System.Drawing.Image)(resources.GetObject("CompressionRateDownButton.Image")));
            this.CompressionRateDownButton.Location = new System.Drawing.Point(468, 300);
            this.CompressionRateDownButton.Name = "CompressionRateDownButton";
            this.CompressionRateDownButton.Size = new System.Drawing.Size(26, 23);
            this.CompressionRateDownButton.TabIndex = 8;
            this.CompressionRateDownButton.UseVisualStyleBackColor = true;
            this.CompressionRateDownButton.Click += new System.EventHandler(this.CompressionRateDownButton_Click);
            // 
            // CompressionRateUpButton
            // 
            this.CompressionRateUpButton.Image = ((System.Drawing.Image)(resources.GetObject("CompressionRateUpButton.Image")));
            this.CompressionRateUpButton.Location = new System.Drawing.Point(396, 300);
            this.CompressionRateUpButton.Name = "CompressionRateUpButton";
            this.CompressionRateUpButton.Size = new System.Drawing.Size(26, 23);
            this.CompressionRateUpButton.TabIndex = 7;
            this.CompressionRateUpButton.UseVisualStyleBackColor = true;
            this.CompressionRateUpButton.Click += new System.EventHandler(this.CompressionRateUpButton_Click);
            // 
            // StartStopButton
            // 
            this.StartStopButton.Image = ManagementLayerNS.Properties.Resources.PauseRecording;
            this.StartStopButton.Location = new System.Drawing.Point(10, 301);
            this.StartStopButton.Name = "StartStopButton";
            this.StartStopButton.Size = new System.Drawing.Size(26, 23);
            this.StartStopButton.TabIndex = 6;
            this.StartStopButton.UseVisualStyleBackColor = true;
            this.StartStopButton.Click += new System.EventHandler(this.StartStopButton_Click);
            // 
            // simpleChannelPannel1
            // 
            this.simpleChannelPannel1.AutoSize = true;
            this.simpleChannelPannel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.simpleChannelPannel1.BackColor = System.Drawing.SystemColors.Window;
            this.simpleChannelPannel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.simpleChannelPannel1.ChannelScale = null;
            this.simpleChannelPannel1.ChannelUnits = null;
            this.simpleChannelPannel1.Location = new System.Drawing.Point(10, 3);
            this.simpleChannelPannel1.MinimumSize = new System.Drawing.Size(320, 157);
            this.simpleChannelPannel1.Name = "simpleChannelPannel1";
            this.simpleChannelPannel1.Size = new System.Drawing.Size(500, 292);
            this.simpleChannelPannel1.TabIndex = 5;
            // 
            // InputAmplifier
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.MyCancelButton;
            this.ClientSize = new System.Drawing.Size(694, 372);
            this.Controls.Add(this.currentValueLabel);
            this.Controls.Add(this.FrontEndPanel);
            this.Controls.Add(this.GoLeftButton);
            this.Controls.Add(this.GoRightButton);
            this.Controls.Add(this.MyCancelButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.InputName);
            this.Controls.Add(this.panel1);
            this.MaximumSize = new System.Drawing.Size(700, 400);
            this.MinimumSize = new System.Drawing.Size(700, 400);
            this.Name = "InputAmplifier";
            this.ShowInTaskbar = false;
            this.Text = "Input Amplifier";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ManagementLayerNS.UserInterface.ChannelPannel.SimpleChannelPannel simpleChannelPannel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label ScaleLabel;
        private System.Windows.Forms.Button CompressionRateDownButton;
        private System.Windows.Forms.Button CompressionRateUpButton;
        private System.Windows.Forms.Button StartStopButton;
        private System.Windows.Forms.Label InputName;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button MyCancelButton;
        private System.Windows.Forms.Button GoLeftButton;
        private System.Windows.Forms.Button GoRightButton;
        private System.Windows.Forms.Panel FrontEndPanel;
        private System.Windows.Forms.Label currentValueLabel;
    }
}
