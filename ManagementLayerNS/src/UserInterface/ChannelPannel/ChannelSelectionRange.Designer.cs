namespace ManagementLayerNS.UserInterface.ChannelPannel
{
partial class ChannelSelectionRange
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
        this.UpArowButton = new System.Windows.Forms.PictureBox();
        this.ArrowButton = new System.Windows.Forms.PictureBox();
        this.DownArrowButton = new System.Windows.Forms.PictureBox();
        ((System.ComponentModel.ISupportInitialize)(this.UpArowButton)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.ArrowButton)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.DownArrowButton)).BeginInit();
        this.SuspendLayout();
        // 
        // UpArowButton
        // 
        this.UpArowButton.BackColor = System.Drawing.Color.Transparent;
        this.UpArowButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
        this.UpArowButton.Image = global::ManagementLayerNS.Properties.Resources.UpLineArrow;
        this.UpArowButton.Location = new System.Drawing.Point(4, 75);
        this.UpArowButton.Name = "UpArowButton";
        this.UpArowButton.Size = new System.Drawing.Size(16, 8);
        this.UpArowButton.TabIndex = 6;
        this.UpArowButton.TabStop = false;
        // 
        // ArrowButton
        // 
        this.ArrowButton.BackColor = System.Drawing.Color.Transparent;
        this.ArrowButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
        this.ArrowButton.Image = global::ManagementLayerNS.Properties.Resources.RightArrow;
        this.ArrowButton.Location = new System.Drawing.Point(0, 42);
        this.ArrowButton.Name = "ArrowButton";
        this.ArrowButton.Size = new System.Drawing.Size(9, 9);
        this.ArrowButton.TabIndex = 5;
        this.ArrowButton.TabStop = false;
        // 
        // DownArrowButton
        // 
        this.DownArrowButton.BackColor = System.Drawing.Color.Transparent;
        this.DownArrowButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
        this.DownArrowButton.Image = global::ManagementLayerNS.Properties.Resources.DownLingArrow;
        this.DownArrowButton.Location = new System.Drawing.Point(4, 16);
        this.DownArrowButton.Name = "DownArrowButton";
        this.DownArrowButton.Size = new System.Drawing.Size(16, 8);
        this.DownArrowButton.TabIndex = 4;
        this.DownArrowButton.TabStop = false;
        // 
        // ChannelSelectionRange
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
        this.Controls.Add(this.UpArowButton);
        this.Controls.Add(this.ArrowButton);
        this.Controls.Add(this.DownArrowButton);
        this.Name = "ChannelSelectionRange";
        this.Size = new System.Drawing.Size(24, 156);
        ((System.ComponentModel.ISupportInitialize)(this.UpArowButton)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.ArrowButton)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.DownArrowButton)).EndInit();
        this.ResumeLayout(false);
    }

    private System.Windows.Forms.PictureBox DownArrowButton;
    private System.Windows.Forms.PictureBox ArrowButton;
    private System.Windows.Forms.PictureBox UpArowButton;
}
}
