namespace ManagementLayerNS.UserInterface.ChannelPannel
{
partial class PopUpWindow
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
        this.richTextBox1 = new System.Windows.Forms.RichTextBox();
        this.SuspendLayout();
        // 
        // richTextBox1
        // 
        this.richTextBox1.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
        this.richTextBox1.DetectUrls = false;
        this.richTextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.richTextBox1.Location = new System.Drawing.Point(0, 0);
        this.richTextBox1.Name = "richTextBox1";
        this.richTextBox1.ReadOnly = true;
        this.richTextBox1.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
        this.richTextBox1.Size = new System.Drawing.Size(180, 150);
        this.richTextBox1.TabIndex = 0;
        this.richTextBox1.Text = "";
        this.richTextBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.richTextBox1_KeyDown);
        this.richTextBox1.MouseLeave += new System.EventHandler(this.richTextBox1_MouseLeave);
        // 
        // PopUpWindow
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(180, 150);
        this.Controls.Add(this.richTextBox1);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        this.Name = "PopUpWindow";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.Text = "PopUpWindow";
        this.TopMost = true;
        this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PopUpWindow_MouseMove);
        this.ResumeLayout(false);
    }

    private System.Windows.Forms.RichTextBox richTextBox1;
}
}
