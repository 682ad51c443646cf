/*
 * Runs an amplifier-zeroing job on a background thread while this modal dialog shows its progress.
 * When the form is shown it starts Worker.DoWork on a new thread and subscribes to the worker's
 * OnNeedsUI event. A 500 ms timer polls the worker's Percentage to fill the progress bar. When the
 * worker signals that it is done, the outcome is marshalled onto the UI thread. From there the
 * dialog either closes with OK or waits for the user to close it with Abort.
 */
using System;
using ManagementLayerNS.UserInterface.Controls;
using InterfaceFactoryNS.CommonTypes;
using System.Threading;
using System.Windows.Forms;
using DataStore;
using InterfaceFactoryNS.HardWare;
using Arithmetic;

namespace ManagementLayerNS.UserInterface.Controls
{
    /// <summary>
    /// This form allows the user to zero an ampifier.
    /// </summary>
    public class C4DZeroWindow : Form
    {
        public delegate void ZeroDoneDel();
        /// <summary>
        /// Form that ZeroDone is invoked through, so the call runs on the thread that owns the
        /// window.
        /// </summary>
        private C4DZeroWindow CallBackForm = null;
        public ZeroDoneDel ZeroDoneCallBack;
        readonly Worker workerObject;
        Thread workerThread;
        private readonly double mOffset;
        bool mOffsetFound;
        /// <summary>
        /// Set by the first Stop click or by a failed zero; once it is set, the next Stop click
        /// closes the dialog.
        /// </summary>
        bool mStopButtonHit;
        /// <summary>
        /// OR'd into the window class style in CreateParams so the caption shows no close button,
        /// which leaves the Stop/Close button as the only way out.
        /// </summary>
        private const int CP_NOCLOSE_BUTTON = 0x200;

        private System.ComponentModel.IContainer components = null;
        private Button StopZero;
        private ProgressBar progressBar1;
        private Label message;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Timer update_timer;

        /// <summary>
        /// Constructor for - this.
        /// </summary>
        /// <param name="channel">Selected Hardware Channel</param>
        /// <param name="UsbInterface">Selected USB interface</param>
        public C4DZeroWindow(InterfaceFactoryNS.CommonTypes.HardwareClientChannelIndex channel,InterfaceFactoryNS.HardWare.DeviceInterfaceV2I UsbInterface)
        {
            InitializeComponent();
            workerObject = new Worker(channel, UsbInterface);
        }

        private void C4DWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
           // Gives the worker 100 ms to finish; if it is still running, it is aborted and any
           // exception from the abort is ignored so the close goes ahead.
           if (!workerThread.Join(100))
           {
               try
               {
                   workerThread.Abort();
               }catch
               { }
           }
        }


        /// <summary>
        /// Starts zeroing  algorithm
        /// </summary>
        private void C4DWindow_Shown(object sender, EventArgs e)
        {
            message.Text = StartMessage;
            ZeroDoneCallBack = ZeroDone;
            CallBackForm = this;
            workerThread = new Thread(workerObject.DoWork);
            // Subscribed before Start so a completion raised early in DoWork still reaches the
            // form.
            workerObject.OnNeedsUI += MainThreadCallBack_UI;
            workerThread.Start();
            update_timer.Enabled = true;
        }

        private readonly string StartMessage = "Zeroing FrontEnd…";
        private readonly string ErrorMessage = "Can't zero a signal that has an excessive offset.";
        private readonly string UserCancelMessage = "Zero canceled.";
        private void StopZeroing_Click(object sender, EventArgs e)
        {
            update_timer.Enabled = false;
           // On a second click, or after ZeroDone has set the flag, the button acts as Close; the
           // first click only asks the worker to stop.
           if (mStopButtonHit)
           {
               CloseDialog();
           }
            mStopButtonHit = true;
            workerObject.StopPressed();
        }

        private void MainThreadCallBack_UI(object sender, EventArgs e)
        {
            update_timer.Enabled = false;
            // Runs on the thread that raised OnNeedsUI, so it only records the result and hands
            // ZeroDone to the UI thread through Invoke.
            mOffsetFound  = (sender as Worker).Worked();
            CallBackForm.Invoke(ZeroDoneCallBack);
        }
        
        /// <summary>Closes thisForm when background thread notifies that amp is zero
        /// and user dose not press STOP button.
        /// </summary>

        private void CloseDialog()
        {
            Close();
            // Result is OK only when the worker found an offset and Stop was never pressed; every
            // other outcome gives Abort.
            if (mOffsetFound && !mStopButtonHit)//Everything Worked Sucssesfully
                DialogResult = DialogResult.OK;
            else
                DialogResult = DialogResult.Abort;
        }

        private void ZeroDone()
        {
            progressBar1.Style = ProgressBarStyle.Continuous;
            progressBar1.MarqueeAnimationSpeed = 0;
            // A cancel or failure leaves the dialog open with a message; setting mStopButtonHit
            // makes the relabelled Close button close it on the next click.
            if (!mOffsetFound || mStopButtonHit)
            {
                message.Text = mStopButtonHit ? UserCancelMessage : ErrorMessage;
                StopZero.Text = "Close";
                mStopButtonHit = true;
            }
            else
            {
                // On success the dialog closes itself on the first timer1 tick, and timer1_Tick
                // disables the timer first so CloseDialog runs once.
                timer1.Enabled = true;
            }
        }

        protected override CreateParams CreateParams
        {  
            get
            {  
                CreateParams myCp = base.CreateParams;  
                myCp.ClassStyle = myCp.ClassStyle | CP_NOCLOSE_BUTTON;
                return myCp;  
            }  
        } 

        private void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Enabled = false;
            CloseDialog();
        }

        private void update_timer_Tick(object sender, EventArgs e)
        {
            // Percentage stays -1 until the worker reports progress, and the marquee style is kept
            // until then; values above 100 are clamped to the bar's default maximum.
            if (workerObject.Percentage != -1)
            {
                if (workerObject.Percentage > 100)
                    workerObject.Percentage = 100;
                if (progressBar1.Style != ProgressBarStyle.Blocks)
                    progressBar1.Style = ProgressBarStyle.Blocks;
                progressBar1.Value = workerObject.Percentage;
            }
        }

        public double Offset()
        {
            return mOffset;
        }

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
            this.components = new System.ComponentModel.Container();
            this.StopZero = new Button();
            this.progressBar1 = new ProgressBar();
            this.message = new Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.update_timer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // StopZero
            // 
            this.StopZero.Location = new System.Drawing.Point(200, 67);
            this.StopZero.Margin = new Padding(4, 4, 4, 4);
            this.StopZero.Name = "StopZero";
            this.StopZero.Size = new System.Drawing.Size(140, 31);
            this.StopZero.TabIndex = 0;
            this.StopZero.Text = "Stop Zeroing";
            this.StopZero.UseVisualStyleBackColor = true;
            this.StopZero.Click += new EventHandler(this.StopZeroing_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(16, 31);
            this.progressBar1.Margin = new Padding(4, 4, 4, 4);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(500, 28);
            this.progressBar1.Style = ProgressBarStyle.Marquee;
            this.progressBar1.TabIndex = 1;
            // 
            // message
            // 
            this.message.AutoSize = true;
            this.message.Location = new System.Drawing.Point(16, 11);
            this.message.Margin = new Padding(4, 0, 4, 0);
            this.message.Name = "message";
            this.message.Size = new System.Drawing.Size(65, 17);
            this.message.TabIndex = 2;
            this.message.Text = "Progress";
            // 
            // timer1
            // 
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // update_timer
            // 
            this.update_timer.Enabled = true;
            this.update_timer.Interval = 500;
            this.update_timer.Tick += new EventHandler(this.update_timer_Tick);
            // 
            // C4DZeroWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(534, 117);
            this.Controls.Add(this.message);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.StopZero);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Margin = new Padding(4, 4, 4, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "C4DZeroWindow";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Zeroing Amp";
            this.FormClosing += new FormClosingEventHandler(this.C4DWindow_FormClosing);
            this.Shown += new EventHandler(this.C4DWindow_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
