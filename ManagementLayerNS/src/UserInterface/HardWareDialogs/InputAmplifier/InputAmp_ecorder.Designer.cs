namespace ManagementLayerNS.UserInterface.HardWareDialogs.InputAmplifier
{
    partial class InputAmp_ecorder
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.RadioButton DifferentialRadioButton;
        private System.Windows.Forms.RadioButton SingleEndedRadioButton;
        private System.Windows.Forms.CheckBox MainsFilterCheckBox;
        private System.Windows.Forms.CheckBox InvertCheckBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label RangeLabel;
        private System.Windows.Forms.CheckBox AntiAliasCheckBox;
        private System.Windows.Forms.Panel FrontEndPanel;
        private System.Windows.Forms.ComboBox LowPassComboBox;
        private System.Windows.Forms.ComboBox RangeComboBox;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.FrontEndPanel = new System.Windows.Forms.Panel();
            this.DifferentialRadioButton = new System.Windows.Forms.RadioButton();
            this.SingleEndedRadioButton = new System.Windows.Forms.RadioButton();
            this.MainsFilterCheckBox = new System.Windows.Forms.CheckBox();
            this.InvertCheckBox = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.AntiAliasCheckBox = new System.Windows.Forms.CheckBox();
            this.RangeLabel = new System.Windows.Forms.Label();
            this.LowPassComboBox = new System.Windows.Forms.ComboBox();
            this.RangeComboBox = new System.Windows.Forms.ComboBox();
            this.FrontEndPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // FrontEndPanel
            // 
            this.FrontEndPanel.Controls.Add(this.DifferentialRadioButton);
            this.FrontEndPanel.Controls.Add(this.SingleEndedRadioButton);
            this.FrontEndPanel.Controls.Add(this.MainsFilterCheckBox);
            this.FrontEndPanel.Controls.Add(this.InvertCheckBox);
            this.FrontEndPanel.Controls.Add(this.label4);
            this.FrontEndPanel.Controls.Add(this.AntiAliasCheckBox);
            this.FrontEndPanel.Controls.Add(this.RangeLabel);
            this.FrontEndPanel.Controls.Add(this.LowPassComboBox);
            this.FrontEndPanel.Controls.Add(this.RangeComboBox);
            this.FrontEndPanel.Location = new System.Drawing.Point(0, 3);
            this.FrontEndPanel.Name = "FrontEndPanel";
            this.FrontEndPanel.Size = new System.Drawing.Size(150, 300);
            this.FrontEndPanel.TabIndex = 22;
            this.FrontEndPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.FrontEndPanel_Paint);
            // 
            // DifferentialRadioButton
            // 
            this.DifferentialRadioButton.AutoSize = true;
            this.DifferentialRadioButton.Location = new System.Drawing.Point(53, 118);
            this.DifferentialRadioButton.Name = "DifferentialRadioButton";
            this.DifferentialRadioButton.Size = new System.Drawing.Size(75, 17);
            this.DifferentialRadioButton.TabIndex = 12;
            this.DifferentialRadioButton.TabStop = true;
            this.DifferentialRadioButton.Text = "Differential";
            this.DifferentialRadioButton.UseVisualStyleBackColor = true;
            // 
            // SingleEndedRadioButton
            // 
            this.SingleEndedRadioButton.AutoSize = true;
            this.SingleEndedRadioButton.Location = new System.Drawing.Point(53, 95);
            this.SingleEndedRadioButton.Name = "SingleEndedRadioButton";
            this.SingleEndedRadioButton.Size = new System.Drawing.Size(82, 17);
            this.SingleEndedRadioButton.TabIndex = 8;
            this.SingleEndedRadioButton.TabStop = true;
            this.SingleEndedRadioButton.Text = "Single-ended";
            this.SingleEndedRadioButton.UseVisualStyleBackColor = true;
            // 
            // MainsFilterCheckBox
            // 
            this.MainsFilterCheckBox.AutoSize = true;
            this.MainsFilterCheckBox.Location = new System.Drawing.Point(53, 210);
            this.MainsFilterCheckBox.Name = "MainsFilterCheckBox";
            this.MainsFilterCheckBox.Size = new System.Drawing.Size(79, 17);
            this.MainsFilterCheckBox.TabIndex = 9;
            this.MainsFilterCheckBox.Text = "Mains Filter";
            this.MainsFilterCheckBox.UseVisualStyleBackColor = true;
            this.MainsFilterCheckBox.Visible = false;
            // 
            // InvertCheckBox
            // 
            this.InvertCheckBox.AutoSize = true;
            this.InvertCheckBox.Location = new System.Drawing.Point(53, 141);
            this.InvertCheckBox.Name = "InvertCheckBox";
            this.InvertCheckBox.Size = new System.Drawing.Size(53, 17);
            this.InvertCheckBox.TabIndex = 10;
            this.InvertCheckBox.Text = "Invert";
            this.InvertCheckBox.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 43);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(55, 13);
            this.label4.TabIndex = 17;
            this.label4.Text = "Low pass:";
            // 
            // AntiAliasCheckBox
            // 
            this.AntiAliasCheckBox.AutoSize = true;
            this.AntiAliasCheckBox.Location = new System.Drawing.Point(53, 233);
            this.AntiAliasCheckBox.Name = "AntiAliasCheckBox";
            this.AntiAliasCheckBox.Size = new System.Drawing.Size(68, 17);
            this.AntiAliasCheckBox.TabIndex = 11;
            this.AntiAliasCheckBox.Text = "Anti-alias";
            this.AntiAliasCheckBox.UseVisualStyleBackColor = true;
            this.AntiAliasCheckBox.Visible = false;
            // 
            // RangeLabel
            // 
            this.RangeLabel.AutoSize = true;
            this.RangeLabel.Location = new System.Drawing.Point(21, 16);
            this.RangeLabel.Name = "RangeLabel";
            this.RangeLabel.Size = new System.Drawing.Size(42, 13);
            this.RangeLabel.TabIndex = 11;
            this.RangeLabel.Text = "Range:";
            // 
            // LowPassComboBox
            // 
            this.LowPassComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.LowPassComboBox.FormattingEnabled = true;
            this.LowPassComboBox.Location = new System.Drawing.Point(70, 40);
            this.LowPassComboBox.Name = "LowPassComboBox";
            this.LowPassComboBox.Size = new System.Drawing.Size(70, 21);
            this.LowPassComboBox.TabIndex = 16;
            // 
            // RangeComboBox
            // 
            this.RangeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.RangeComboBox.FormattingEnabled = true;
            this.RangeComboBox.Location = new System.Drawing.Point(70, 13);
            this.RangeComboBox.Name = "RangeComboBox";
            this.RangeComboBox.Size = new System.Drawing.Size(70, 21);
            this.RangeComboBox.TabIndex = 15;
            // 
            // InputAmp_ecorder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.FrontEndPanel);
            this.Name = "InputAmp_ecorder";
            this.Size = new System.Drawing.Size(150, 300);
            this.FrontEndPanel.ResumeLayout(false);
            this.FrontEndPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
