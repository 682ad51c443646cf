namespace ManagementLayerNS.UserInterface.Windows
{
    partial class ChannelSettings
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.CanelButton = new System.Windows.Forms.Button();
            this.OKButton = new System.Windows.Forms.Button();
            this.channelDataGridView = new System.Windows.Forms.DataGridView();
            this.EnabledChannel = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ChannelName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Rate = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Range = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.InputSettings = new System.Windows.Forms.DataGridViewButtonColumn();
            this.Units = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.ScopeModeCheckBox = new System.Windows.Forms.CheckBox();
            this.FreqComboBox = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chartModeGroupBox = new System.Windows.Forms.GroupBox();
            this.samplesNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.timeNumericUpDown = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.channelDataGridView)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.chartModeGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.samplesNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // CanelButton
            // 
            this.CanelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CanelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CanelButton.Location = new System.Drawing.Point(511, 423);
            this.CanelButton.Name = "CanelButton";
            this.CanelButton.Size = new System.Drawing.Size(75, 23);
            this.CanelButton.TabIndex = 0;
            this.CanelButton.Text = "Cannel";
            this.CanelButton.UseVisualStyleBackColor = true;
            this.CanelButton.Click += new System.EventHandler(this.CanelButton_Click);
            // 
            // OKButton
            // 
            this.OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OKButton.Location = new System.Drawing.Point(430, 423);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 3;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // channelDataGridView
            // 
            this.channelDataGridView.AllowUserToAddRows = false;
            this.channelDataGridView.AllowUserToDeleteRows = false;
            this.channelDataGridView.AllowUserToResizeRows = false;
            this.channelDataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.channelDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.channelDataGridView.BackgroundColor = System.Drawing.SystemColors.InactiveBorder;
            this.channelDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.channelDataGridView.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.RaisedHorizontal;
            this.channelDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.EnabledChannel,
            this.ChannelName,
            this.Rate,
            this.Range,
            this.InputSettings,
            this.Units});
            this.channelDataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.channelDataGridView.Location = new System.Drawing.Point(12, 12);
            this.channelDataGridView.MultiSelect = false;
            this.channelDataGridView.Name = "channelDataGridView";
            this.channelDataGridView.RowHeadersVisible = false;
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            this.channelDataGridView.RowsDefaultCellStyle = dataGridViewCellStyle1;
            this.channelDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.channelDataGridView.Size = new System.Drawing.Size(571, 328);
            this.channelDataGridView.TabIndex = 5;
            this.channelDataGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.channelDataGridView_CellClick);
            this.channelDataGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.channelDataGridView_CellValueChanged);
            this.channelDataGridView.CurrentCellDirtyStateChanged += new System.EventHandler(this.channelDataGridView_CurrentCellDirtyStateChanged);
            this.channelDataGridView.Click += new System.EventHandler(this.channelDataGridView_Click);
            // 
            // EnabledChannel
            // 
            this.EnabledChannel.FillWeight = 50F;
            this.EnabledChannel.HeaderText = "Enabled";
            this.EnabledChannel.MinimumWidth = 50;
            this.EnabledChannel.Name = "EnabledChannel";
            this.EnabledChannel.ReadOnly = true;
            this.EnabledChannel.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.EnabledChannel.Visible = false;
            // 
            // ChannelName
            // 
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.Gainsboro;
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Gainsboro;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Gainsboro;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Gainsboro;
            this.ChannelName.DefaultCellStyle = dataGridViewCellStyle2;
            this.ChannelName.HeaderText = "Input";
            this.ChannelName.MaxInputLength = 32;
            this.ChannelName.MinimumWidth = 50;
            this.ChannelName.Name = "ChannelName";
            this.ChannelName.ReadOnly = true;
            this.ChannelName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Rate
            // 
            this.Rate.AutoComplete = false;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.Gainsboro;
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Gainsboro;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.Gainsboro;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Gainsboro;
            this.Rate.DefaultCellStyle = dataGridViewCellStyle3;
            this.Rate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Rate.HeaderText = "Rate";
            this.Rate.MinimumWidth = 50;
            this.Rate.Name = "Rate";
            this.Rate.ReadOnly = true;
            // 
            // Range
            // 
            this.Range.AutoComplete = false;
            this.Range.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Range.HeaderText = "Range";
            this.Range.MinimumWidth = 50;
            this.Range.Name = "Range";
            // 
            // InputSettings
            // 
            this.InputSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.InputSettings.HeaderText = "Input Settings";
            this.InputSettings.MinimumWidth = 50;
            this.InputSettings.Name = "InputSettings";
            // 
            // Units
            // 
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.Gainsboro;
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Gainsboro;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.Gainsboro;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Gainsboro;
            this.Units.DefaultCellStyle = dataGridViewCellStyle4;
            this.Units.HeaderText = "Units";
            this.Units.MinimumWidth = 50;
            this.Units.Name = "Units";
            this.Units.ReadOnly = true;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 52);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(44, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Time(s):";
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 77);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(50, 13);
            this.label3.TabIndex = 9;
            this.label3.Text = "Samples:";
            // 
            // ScopeModeCheckBox
            // 
            this.ScopeModeCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ScopeModeCheckBox.AutoSize = true;
            this.ScopeModeCheckBox.Location = new System.Drawing.Point(6, 22);
            this.ScopeModeCheckBox.Name = "ScopeModeCheckBox";
            this.ScopeModeCheckBox.Size = new System.Drawing.Size(81, 17);
            this.ScopeModeCheckBox.TabIndex = 17;
            this.ScopeModeCheckBox.Text = "Chart Mode";
            this.ScopeModeCheckBox.UseVisualStyleBackColor = true;
            this.ScopeModeCheckBox.CheckedChanged += new System.EventHandler(this.ScopeModeCheckBox_CheckedChanged);
            // 
            // FreqComboBox
            // 
            this.FreqComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FreqComboBox.FormattingEnabled = true;
            this.FreqComboBox.Location = new System.Drawing.Point(64, 23);
            this.FreqComboBox.Name = "FreqComboBox";
            this.FreqComboBox.Size = new System.Drawing.Size(83, 21);
            this.FreqComboBox.TabIndex = 19;
            this.FreqComboBox.SelectedIndexChanged += new System.EventHandler(this.FreqComboBox_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 26);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(54, 13);
            this.label4.TabIndex = 18;
            this.label4.Text = "Freqency:";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox1.Controls.Add(this.samplesNumericUpDown);
            this.groupBox1.Controls.Add(this.timeNumericUpDown);
            this.groupBox1.Controls.Add(this.FreqComboBox);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Location = new System.Drawing.Point(12, 352);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(160, 100);
            this.groupBox1.TabIndex = 20;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Scan Rate";
            // 
            // chartModeGroupBox
            // 
            this.chartModeGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chartModeGroupBox.Controls.Add(this.ScopeModeCheckBox);
            this.chartModeGroupBox.Location = new System.Drawing.Point(463, 352);
            this.chartModeGroupBox.Name = "chartModeGroupBox";
            this.chartModeGroupBox.Size = new System.Drawing.Size(120, 59);
            this.chartModeGroupBox.TabIndex = 21;
            this.chartModeGroupBox.TabStop = false;
            this.chartModeGroupBox.Text = "Advanced Options";
            // 
            // samplesNumericUpDown
            // 
            this.samplesNumericUpDown.Location = new System.Drawing.Point(62, 74);
            this.samplesNumericUpDown.Name = "samplesNumericUpDown";
            this.samplesNumericUpDown.Size = new System.Drawing.Size(85, 20);
            this.samplesNumericUpDown.TabIndex = 22;
            this.samplesNumericUpDown.ValueChanged += new System.EventHandler(this.SamplesTextBox_TextChanged);
            // 
            // timeNumericUpDown
            // 
            this.timeNumericUpDown.Location = new System.Drawing.Point(62, 50);
            this.timeNumericUpDown.Name = "timeNumericUpDown";
            this.timeNumericUpDown.Size = new System.Drawing.Size(85, 20);
            this.timeNumericUpDown.TabIndex = 23;
            this.timeNumericUpDown.ValueChanged += new System.EventHandler(this.TimeTextBox_TextChanged);
            // 
            // ChannelSettings
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CanelButton;
            this.ClientSize = new System.Drawing.Size(599, 458);
            this.Controls.Add(this.chartModeGroupBox);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.channelDataGridView);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.CanelButton);
            this.Name = "ChannelSettings";
            this.Text = "Channel Settings";
            ((System.ComponentModel.ISupportInitialize)(this.channelDataGridView)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.chartModeGroupBox.ResumeLayout(false);
            this.chartModeGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.samplesNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeNumericUpDown)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button CanelButton;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.DataGridView channelDataGridView;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox ScopeModeCheckBox;
        private System.Windows.Forms.ComboBox FreqComboBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox chartModeGroupBox;
        private System.Windows.Forms.DataGridViewCheckBoxColumn EnabledChannel;
        private System.Windows.Forms.DataGridViewTextBoxColumn ChannelName;
        private System.Windows.Forms.DataGridViewComboBoxColumn Rate;
        private System.Windows.Forms.DataGridViewComboBoxColumn Range;
        private System.Windows.Forms.DataGridViewButtonColumn InputSettings;
        private System.Windows.Forms.DataGridViewTextBoxColumn Units;
        private System.Windows.Forms.NumericUpDown samplesNumericUpDown;
        private System.Windows.Forms.NumericUpDown timeNumericUpDown;
    }
}
