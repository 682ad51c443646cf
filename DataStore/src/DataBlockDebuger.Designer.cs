namespace DataStore
{
    partial class DataBlockDebuger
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.Record_comboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.Reload_Button = new System.Windows.Forms.Button();
            this.Close_Button = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.DataPointsGridView = new System.Windows.Forms.DataGridView();
            this.LoadDataButton = new System.Windows.Forms.Button();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.startTime = new System.Windows.Forms.Label();
            this.endTime = new System.Windows.Forms.Label();
            this.startDiff = new System.Windows.Forms.Label();
            this.endDiff = new System.Windows.Forms.Label();
            this.recorded = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DataPointsGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Record_comboBox
            // 
            this.Record_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Record_comboBox.FormattingEnabled = true;
            this.Record_comboBox.Location = new System.Drawing.Point(63, 14);
            this.Record_comboBox.Name = "Record_comboBox";
            this.Record_comboBox.Size = new System.Drawing.Size(121, 21);
            this.Record_comboBox.TabIndex = 0;
            this.Record_comboBox.SelectedIndexChanged += new System.EventHandler(this.Record_comboBox_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(45, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Record:";
            // 
            // Reload_Button
            // 
            this.Reload_Button.Location = new System.Drawing.Point(190, 12);
            this.Reload_Button.Name = "Reload_Button";
            this.Reload_Button.Size = new System.Drawing.Size(105, 23);
            this.Reload_Button.TabIndex = 3;
            this.Reload_Button.Text = "Reload Records";
            this.Reload_Button.UseVisualStyleBackColor = true;
            this.Reload_Button.Click += new System.EventHandler(this.Reload_Button_Click);
            // 
            // Close_Button
            // 
            this.Close_Button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Close_Button.Location = new System.Drawing.Point(567, 543);
            this.Close_Button.Name = "Close_Button";
            this.Close_Button.Size = new System.Drawing.Size(75, 23);
            this.Close_Button.TabIndex = 4;
            this.Close_Button.Text = "Close";
            this.Close_Button.UseVisualStyleBackColor = true;
            this.Close_Button.Click += new System.EventHandler(this.Close_Button_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new System.Drawing.Point(6, 6);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(615, 224);
            this.dataGridView1.TabIndex = 5;
            // 
            // DataPointsGridView
            // 
            this.DataPointsGridView.AllowUserToAddRows = false;
            this.DataPointsGridView.AllowUserToDeleteRows = false;
            this.DataPointsGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DataPointsGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DataPointsGridView.Location = new System.Drawing.Point(3, 3);
            this.DataPointsGridView.Name = "DataPointsGridView";
            this.DataPointsGridView.ReadOnly = true;
            this.DataPointsGridView.Size = new System.Drawing.Size(618, 225);
            this.DataPointsGridView.TabIndex = 6;
            // 
            // LoadDataButton
            // 
            this.LoadDataButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.LoadDataButton.Location = new System.Drawing.Point(564, 8);
            this.LoadDataButton.Name = "LoadDataButton";
            this.LoadDataButton.Size = new System.Drawing.Size(75, 31);
            this.LoadDataButton.TabIndex = 9;
            this.LoadDataButton.Text = "Load Data";
            this.LoadDataButton.UseVisualStyleBackColor = true;
            this.LoadDataButton.Click += new System.EventHandler(this.LoadDataButton_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(18, 46);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.dataGridView1);
            this.splitContainer1.Panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.splitContainer1_Panel1_Paint);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.DataPointsGridView);
            this.splitContainer1.Panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.splitContainer1_Panel2_Paint);
            this.splitContainer1.Size = new System.Drawing.Size(624, 465);
            this.splitContainer1.SplitterDistance = 233;
            this.splitContainer1.TabIndex = 10;
            // 
            // startTime
            // 
            this.startTime.AutoSize = true;
            this.startTime.Location = new System.Drawing.Point(21, 529);
            this.startTime.Name = "startTime";
            this.startTime.Size = new System.Drawing.Size(27, 13);
            this.startTime.TabIndex = 11;
            this.startTime.Text = "start";
            // 
            // endTime
            // 
            this.endTime.AutoSize = true;
            this.endTime.Location = new System.Drawing.Point(21, 553);
            this.endTime.Name = "endTime";
            this.endTime.Size = new System.Drawing.Size(25, 13);
            this.endTime.TabIndex = 13;
            this.endTime.Text = "end";
            // 
            // startDiff
            // 
            this.startDiff.AutoSize = true;
            this.startDiff.Location = new System.Drawing.Point(208, 529);
            this.startDiff.Name = "startDiff";
            this.startDiff.Size = new System.Drawing.Size(43, 13);
            this.startDiff.TabIndex = 14;
            this.startDiff.Text = "start diif";
            // 
            // endDiff
            // 
            this.endDiff.AutoSize = true;
            this.endDiff.Location = new System.Drawing.Point(208, 553);
            this.endDiff.Name = "endDiff";
            this.endDiff.Size = new System.Drawing.Size(41, 13);
            this.endDiff.TabIndex = 15;
            this.endDiff.Text = "endDiff";
            // 
            // recorded
            // 
            this.recorded.AutoSize = true;
            this.recorded.Location = new System.Drawing.Point(390, 529);
            this.recorded.Name = "recorded";
            this.recorded.Size = new System.Drawing.Size(49, 13);
            this.recorded.TabIndex = 16;
            this.recorded.Text = "recorded";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(390, 553);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 13);
            this.label2.TabIndex = 17;
            this.label2.Text = "label2";
            // 
            // DataBlockDebuger
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(654, 575);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.recorded);
            this.Controls.Add(this.endDiff);
            this.Controls.Add(this.startDiff);
            this.Controls.Add(this.endTime);
            this.Controls.Add(this.startTime);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.LoadDataButton);
            this.Controls.Add(this.Close_Button);
            this.Controls.Add(this.Reload_Button);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.Record_comboBox);
            this.Name = "DataBlockDebuger";
            this.Text = "DataBlockDebuger";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DataPointsGridView)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox Record_comboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button Reload_Button;
        private System.Windows.Forms.Button Close_Button;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.DataGridView DataPointsGridView;
        private System.Windows.Forms.Button LoadDataButton;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Label startTime;
        private System.Windows.Forms.Label endTime;
        private System.Windows.Forms.Label startDiff;
        private System.Windows.Forms.Label endDiff;
        private System.Windows.Forms.Label recorded;
        private System.Windows.Forms.Label label2;
    }
}
