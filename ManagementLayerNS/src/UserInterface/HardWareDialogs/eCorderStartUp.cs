/*
 * Startup dialog shown while hardware is being scanned; it lets the user choose between
 * acquisition, analysis or exit. The constructor registers PowerLabUpdateStatusEvent with the
 * notification center and starts a 25-second timer. Status messages update the label, and an
 * error, a "not found" event or the timer tick enables the Exit and Analysis buttons. A setup-done
 * event closes the dialog with OK and acquisition mode. Analysis closes it with Ignore and
 * analysis mode, while Exit records Abort and quits the application. CloseDialog removes the
 * notification registration, so every closing path except Exit goes through it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using InterfaceFactoryNS;
using InterfaceFactoryNS.HardWare;


namespace ManagementLayerNS.UserInterface.HardWareDialogs
{
    /// <summary>
    /// Dialog for Start up. User pick Acquisition or analysis mode or exit.
    /// </summary>
    public class eCorderStartUp : DialogBaseClass
    {
        /// <summary>
        /// OR'd into the window class style by CreateParams to disable the title-bar close box,
        /// leaving the buttons as the only way out.
        /// </summary>
        const int CP_NOCLOSE_BUTTON = 0x200;

        private IContainer components;
        private Label messageLabel;
        private Button AnalysisButton;
        private PictureBox pictureBox1;
        private Button exitButton;
        private ProgressBar progressBar1;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel deviceStatusLabel;
        private Timer timer1;
        
        /// <summary>
        /// The device text is only shown in the status strip; by default it is empty.
        /// </summary>
        public eCorderStartUp(string device="")
        {
            SetupUI(DialogStyeE.FixedSingleE);
            InitializeComponent();

            // Start the notification center so dialog can hear hardware plugged/unplugged messages.
            NotificationCenterV2 nc = NotificationCenterV2.GetNc();
            // Must be matched by the DeRegister in CloseDialog, so the handler is not called after
            // the dialog is gone.
            nc.Register(PowerLabUpdateStatusEvent, ClassId.PowerLabMessageE);
            this.deviceStatusLabel.Text = "Hardware found: " + device;
            this.messageLabel.Text ="";
            exitButton.Enabled = false;
            AnalysisButton.Enabled = false;
            // If no message enables the buttons first, the tick fires after 25000 ms and enables
            // them, so the user is never left stuck waiting.
            timer1.Enabled = true;
            // These defaults are what the caller sees when setup completes normally: OK and
            // acquisition mode.
            ModePicked = HardWareDevicePortInfo.HardWareE.eCorderSelectAcq;
            this.DialogResult = DialogResult.OK;

        }

        /// <summary>
        /// The mode that the user picked.
        /// </summary>
        public HardWareDevicePortInfo.HardWareE ModePicked
        {
            get;
            private set;
        }

        private void eCorderStartUp_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Closes the dialog box.  Cleans up and removes notification center hooks.
        /// </summary>
        private void CloseDialog()
        {
            timer1.Enabled = false;
            NotificationCenterV2 nc = NotificationCenterV2.GetNc();
            nc.DeRegister(PowerLabUpdateStatusEvent, ClassId.PowerLabMessageE);
            Close();
        }

        /// <summary>
        /// Handle the Analysis Button. close the dialog.
        /// </summary>
        private void analysisButton_Click(object sender, EventArgs e)
        {
            // Stops the marquee animation before closing.
            progressBar1.Style = ProgressBarStyle.Continuous;
            progressBar1.MarqueeAnimationSpeed = 0;
            DialogResult = DialogResult.Ignore;  // ignore means database analysis (no device).
            ModePicked = HardWareDevicePortInfo.HardWareE.eCorderSelectAnalysis;
            CloseDialog();
        }


        /// <summary>
        /// Event handler to update the status of the powerlab from the hardware scanning dialog box.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PowerLabUpdateStatusEvent(object sender, EventMessageV2 e)
        {
           var eventMessage = e as PowerLabEventMessage;

            // Ignores messages that are not PowerLab messages.
            if (eventMessage == null) return;

            
           if (eventMessage != null  && eventMessage.pEvents==PowerLabUpdateEvent.PowerLabStatus &&  eventMessage.message != null)
            {
                messageLabel.Text = eventMessage.message;
                // On an error status, the message stays on the label and the user can still quit
                // or choose analysis.
                if (eventMessage.errorMessage == Error.S_ERROR)
                {
                    AllowUserToQuit();
                }
                
            }
            else
            // no device found we need to allow exit or acquisition..failed to find device
            if (eventMessage.pEvents == PowerLabUpdateEvent.PowerLabNotFound)
            {
                // A "not found" event ends the wait straight away and stops the timer, so the
                // later tick does nothing.
                this.progressBar1.Style = ProgressBarStyle.Continuous;
                progressBar1.MarqueeAnimationSpeed = 0;
                exitButton.Enabled = true;
                AnalysisButton.Enabled = true;
                timer1.Enabled = false;

                messageLabel.Text = "No device found.";
            }
                

            // Did user pick open a hardware or program has come across when scanning for hardware;
            if (eventMessage.pEvents == PowerLabUpdateEvent.PowerLabSetUpDoneE)
            {
                // ShowDialog cleared the result the constructor set, so it is set again here.
                DialogResult = DialogResult.OK;
                CloseDialog();
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // Only adds the no-close flag; all other window parameters come from the base
                // form.
                cp.ClassStyle = cp.ClassStyle | CP_NOCLOSE_BUTTON;
                return cp;
            }
        }


        private void rescanButton_Click(object sender, EventArgs e)
        {
            this.progressBar1.Style = ProgressBarStyle.Marquee;
            progressBar1.MarqueeAnimationSpeed = 30;
        }

        private void exitButton_Click(object sender, EventArgs e)
        {
            // The timer is stopped first so no tick fires while the application is shutting down.
            timer1.Enabled = false;
            this.DialogResult = DialogResult.Abort;
            ModePicked = HardWareDevicePortInfo.HardWareE.eCorderSelectExit;
            Application.Exit();
        }

        /// <summary>
        /// Allow the user to quit the start even loop and exit.
        /// </summary>
        private void AllowUserToQuit()
        {
            // Also disables the timer, so a tick can run this at most once. The progress bar keeps
            // the Marquee style but stops moving at speed 0.
            this.exitButton.Enabled = true;
            AnalysisButton.Enabled = true;
            timer1.Enabled = false;
            this.progressBar1.MarqueeAnimationSpeed = 0;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            this.AllowUserToQuit();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AcceptButton is set to Analysis, so Enter picks analysis, but only once that button has
        /// been enabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(eCorderStartUp));
            this.messageLabel = new Label();
            this.AnalysisButton = new Button();
            this.pictureBox1 = new PictureBox();
            this.exitButton = new Button();
            this.progressBar1 = new ProgressBar();
            this.statusStrip1 = new StatusStrip();
            this.deviceStatusLabel = new ToolStripStatusLabel();
            this.timer1 = new Timer(this.components);
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // messageLabel
            // 
            this.messageLabel.AutoSize = true;
            this.messageLabel.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.messageLabel.Location = new Point(13, 76);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new Size(142, 16);
            this.messageLabel.TabIndex = 1;
            this.messageLabel.Text = "Looking For e-corder...";
            // 
            // AnalysisButton
            // 
            this.AnalysisButton.Location = new Point(303, 10);
            this.AnalysisButton.Name = "AnalysisButton";
            this.AnalysisButton.Size = new Size(75, 30);
            this.AnalysisButton.TabIndex = 2;
            this.AnalysisButton.Text = "Analysis";
            this.AnalysisButton.UseVisualStyleBackColor = true;
            this.AnalysisButton.Click += new EventHandler(this.analysisButton_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::ManagementLayerNS.Properties.Resources.eDAQlogo;
            this.pictureBox1.Location = new Point(10, 10);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(90, 30);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            // 
            // exitButton
            // 
            this.exitButton.Location = new Point(303, 46);
            this.exitButton.Name = "exitButton";
            this.exitButton.Size = new Size(75, 27);
            this.exitButton.TabIndex = 6;
            this.exitButton.Text = "Exit";
            this.exitButton.UseVisualStyleBackColor = true;
            this.exitButton.Click += new EventHandler(this.exitButton_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new Point(10, 95);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(368, 23);
            this.progressBar1.Style = ProgressBarStyle.Marquee;
            this.progressBar1.TabIndex = 7;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new ToolStripItem[] {
            this.deviceStatusLabel});
            this.statusStrip1.Location = new Point(0, 130);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new Size(390, 22);
            this.statusStrip1.TabIndex = 8;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // deviceStatusLabel
            // 
            this.deviceStatusLabel.Name = "deviceStatusLabel";
            this.deviceStatusLabel.Size = new Size(0, 17);
            // 
            // timer1
            // 
            this.timer1.Interval = 25000;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // eCorderStartUp
            // 
            this.AcceptButton = this.AnalysisButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(390, 152);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.exitButton);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.AnalysisButton);
            this.Controls.Add(this.messageLabel);
            this.FormBorderStyle = FormBorderStyle.Fixed3D;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "eCorderStartUp";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "ralviVo: Scanning for Hardware Units";
            this.Load += new EventHandler(this.eCorderStartUp_Load);
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
