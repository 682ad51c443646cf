
namespace ManagementLayerNS.UserInterface.ChannelPannel
{
partial class ScaleChartControl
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
        this.IncreaseButton = new System.Windows.Forms.Button();
        this.DecreaseButton = new System.Windows.Forms.Button();
        this.MenuButton = new System.Windows.Forms.Button();
        this.orientedTextLabel1 = new OrientedTextLabel();
        this.tableLayoutPanel1.SuspendLayout();
        this.SuspendLayout();
        // 
        // tableLayoutPanel1
        // 
        this.tableLayoutPanel1.AutoSize = true;
        this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.tableLayoutPanel1.ColumnCount = 1;
        this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tableLayoutPanel1.Controls.Add(this.IncreaseButton, 0, 2);
        this.tableLayoutPanel1.Controls.Add(this.DecreaseButton, 0, 3);
        this.tableLayoutPanel1.Controls.Add(this.orientedTextLabel1, 0, 1);
        this.tableLayoutPanel1.Controls.Add(this.MenuButton, 0, 0);
        this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
        this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
        this.tableLayoutPanel1.Name = "tableLayoutPanel1";
        this.tableLayoutPanel1.RowCount = 4;
        this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
        this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
        this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
        this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
        this.tableLayoutPanel1.Size = new System.Drawing.Size(26, 140);
        this.tableLayoutPanel1.TabIndex = 11;
        // 
        // IncreaseButton
        // 
        this.IncreaseButton.AutoSize = true;
        this.IncreaseButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.IncreaseButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
        this.IncreaseButton.Dock = System.Windows.Forms.DockStyle.Fill;
        this.IncreaseButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
        this.IncreaseButton.FlatAppearance.BorderSize = 0;
        this.IncreaseButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.IncreaseButton.Image = global::ManagementLayerNS.Properties.Resources.sort_up;
        this.IncreaseButton.ImageAlign = System.Drawing.ContentAlignment.TopRight;
        this.IncreaseButton.Location = new System.Drawing.Point(3, 103);
        this.IncreaseButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
        this.IncreaseButton.Name = "IncreaseButton";
        this.IncreaseButton.Size = new System.Drawing.Size(20, 17);
        this.IncreaseButton.TabIndex = 11;
        this.IncreaseButton.TabStop = false;
        this.IncreaseButton.Click += new System.EventHandler(this.IncreaseButton_Click_1);
        // 
        // DecreaseButton
        // 
        this.DecreaseButton.AutoSize = true;
        this.DecreaseButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.DecreaseButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
        this.DecreaseButton.Dock = System.Windows.Forms.DockStyle.Fill;
        this.DecreaseButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
        this.DecreaseButton.FlatAppearance.BorderSize = 0;
        this.DecreaseButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.DecreaseButton.Image = global::ManagementLayerNS.Properties.Resources.sort_down;
        this.DecreaseButton.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
        this.DecreaseButton.Location = new System.Drawing.Point(3, 123);
        this.DecreaseButton.Name = "DecreaseButton";
        this.DecreaseButton.Size = new System.Drawing.Size(20, 14);
        this.DecreaseButton.TabIndex = 7;
        this.DecreaseButton.TabStop = false;
        this.DecreaseButton.Click += new System.EventHandler(this.DecreaseButton_Click);
        // 
        // MenuButton
        // 
        this.MenuButton.AutoSize = true;
        this.MenuButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.MenuButton.BackColor = System.Drawing.Color.Transparent;
        this.MenuButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
        this.MenuButton.FlatAppearance.BorderSize = 0;
        this.MenuButton.Image = global::ManagementLayerNS.Properties.Resources.planning_white;
        this.MenuButton.Location = new System.Drawing.Point(0, 0);
        this.MenuButton.Margin = new System.Windows.Forms.Padding(0);
        this.MenuButton.Name = "MenuButton";
        this.MenuButton.Size = new System.Drawing.Size(22, 22);
        this.MenuButton.TabIndex = 10;
        this.MenuButton.TabStop = false;
        this.MenuButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
        this.MenuButton.UseVisualStyleBackColor = false;
        this.MenuButton.Click += new System.EventHandler(this.MenuButton_Click);
        // 
        // orientedTextLabel1
        // 
        this.orientedTextLabel1.AutoSize = true;
        this.orientedTextLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.orientedTextLabel1.Location = new System.Drawing.Point(3, 40);
        this.orientedTextLabel1.Name = "orientedTextLabel1";
        this.orientedTextLabel1.Size = new System.Drawing.Size(20, 60);
        this.orientedTextLabel1.TabIndex = 9;
        this.orientedTextLabel1.Text = "V";
        // 
        // ScaleChartControl
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.tableLayoutPanel1);
        this.Name = "ScaleChartControl";
        this.Size = new System.Drawing.Size(26, 140);
        this.tableLayoutPanel1.ResumeLayout(false);
        this.tableLayoutPanel1.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    private System.Windows.Forms.Button DecreaseButton;
    private OrientedTextLabel orientedTextLabel1;
    private System.Windows.Forms.Button MenuButton;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.Button IncreaseButton;
}
}
