using RalvivoCommon;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ManagementLayerNS.UserInterface.Controls
{
    /// <summary>
    /// Note that there are two limitation as to how wide this control can be.
    /// <para/>The user control is expected to automatically resize the track bar to fit the available space but for reasons
    ///    that escape me it fails - even in Runtime, so the maximum width of this control is 260 and setting this does not
    ///    seems to affect the length of the track bar.
    /// <para/>I've set the size to the 260 base line because it works fine if you explicitly tell the panels how to fit themselves
    ///    into this smaller space.
    /// </summary>
    public class Custom_SliderAndTextField2 : UserControl
    {
        /// <summary>
        /// Which control started a change. That control is not written back to; the other one is.
        /// </summary>
        private enum ValueChanged
        {
            TrackBar,
            TextInput,
            SetUp
        }

        private ValueChangedCallBack ValueChangedCallBackDelegate;

        //Form Designer variables.
        private System.ComponentModel.IContainer components;
        private Custom_FloatCustomTrackBar2 MyTrackBar;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label MyLabel;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.NumericUpDown MyNumberBox;//End of Form Designer variables.

        public string LabelName { get; set; }
        public float MinValue { get; private set; }
        public float MaxValue { get; private set; }

        public Custom_SliderAndTextField2()
        {
            InitializeComponent();

            // LabelName is still unset here, so the label starts empty until SetUp or UpdateText
            // gives it text.
            MyLabel.Text = LabelName;

            TrackBarSetup();
            MyNumberBox.ValueChanged += new System.EventHandler(NumberBox_ValueChanged);
        }

        /// <summary>
        /// This allows me to put some text into the empty space next to the trackbar.
        /// </summary>
        /// <param name="showOnlyTextBox"></param>
        public void ShowOnlyTextBox(bool showOnlyTextBox)
        {
            // Only the track bar and number box are hidden. The label stays visible either way.
            MyTrackBar.Visible = !showOnlyTextBox;
            MyNumberBox.Visible = !showOnlyTextBox;
            MyLabel.Visible = true;
        }

        public void UpdateText(string newText)
        {
            MyLabel.Text = newText;
        }
        
        /// <summary>
        /// I created this function so that I can update the numberboxes digital min/max without changing the track bar.
        /// This lets me call IE.updateifPossible(uint ChannelNumber) and update the graph when a new range is available
        /// but I don't want to change the trackbars step sizes during an update as the update is used to track the orignal ranges.
        /// </summary>
        public void SetMinMax(float minValue, float maxValue)
        {
            // Tick spacing is counted in the track bar's underlying integer steps, not in value
            // units. Example: a range of 0 to 50 gives a size of 50 and a tick every 100 steps,
            // which at a Precision of 0.01 is every 1.0. The width is truncated, so 0 to 9.9
            // counts as 9.
            int minChange = 1;
            int size = (int)(maxValue - minValue);
            if (size >= 1000)
                minChange = 10000;
            else if (size >= 100)
                minChange = 1000;
            else if (size >= 10)
                minChange = 100;
            else
                minChange = 10;

            MyTrackBar.TickFrequency = minChange;

            // NumericUpDown moves the other bound when one is set past it and clamps its Value
            // into the new range, which can raise ValueChanged. The track bar range is left as it
            // was.
            MyNumberBox.Maximum = (decimal)maxValue;
            MyNumberBox.Minimum = (decimal)minValue;
        }
        
        /// <summary>
        /// Precision is set first so that the other overload converts Maximum, Minimum and the
        /// value with it. Example: a step of 0.5 and a maximum of 10 give 20 underlying steps.
        /// </summary>
        public void SetUp(string labelName, float defaultValue, float minValue, float maxValue,ValueChangedCallBack callback,float stepSize)
        {
            //This method exists soley to allow me to step the nud up and down in specific steps.  The trackbar works fine as a continuous
            //control, but a digital control requires the steps to be specified if the user is to use the numberbox.
            MyTrackBar.Precision = stepSize; //I want the track to be continuous
            MyTrackBar.TickFrequency = 2;   //This is the display granularity of the trackbar line, ie the ticks
            // Only two decimals are shown, so a step below 0.01 is displayed rounded.
            MyNumberBox.DecimalPlaces = 2;  //And I need to specify the step size for the nud or it'll use its default 2 * DecimalPlaces
            MyNumberBox.Increment = (decimal)stepSize;

            SetUp(labelName, defaultValue, minValue, maxValue, callback);
        }

        /// <summary>
        /// This is intended to be called multiple times during a Management Layer object's life when required.
        /// It will set up the control so that the control reports the new value using the callback provided.
        /// No automatic hooking will happen ie assigning the textchanged and trackbar event handlers is up to the caller.
        /// </summary>
        public void SetUp(string labelName, float defaultValue, float minValue, float maxValue, ValueChangedCallBack callback)
        {
            MinValue = minValue;
            MaxValue = maxValue;

            MyLabel.Text = labelName;

            // Converted with whatever Precision is current. This overload does not set it, so it
            // keeps the last step size or the 0.01 default.
            MyTrackBar.Maximum = maxValue;
            MyTrackBar.Minimum = minValue;

            // Stored before the update below so the starting value is reported through the new
            // callback.
            ValueChangedCallBackDelegate = callback;

            SetMinMax(minValue, maxValue);

            UpdateTextTrackerPairDuration(ValueChanged.SetUp, MyNumberBox, MyTrackBar, defaultValue);   //This updates both the nud and track control
        }

        /// <summary>
        /// These values replace the designer ones and are converted with the Precision current at
        /// the time. SmallChange is 0 unless a value is passed.
        /// </summary>
        private void TrackBarSetup( float minChange = 0)
        {
            MyTrackBar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            MyTrackBar.AutoSize = false;
            MyTrackBar.LargeChange = 0.04f;
            MyTrackBar.Maximum = 0.08f;
            MyTrackBar.Minimum = 0;
            MyTrackBar.Name = "MyTrackBar";
            MyTrackBar.Precision = 0.01f;
            MyTrackBar.Size = new System.Drawing.Size(226, 26);
            MyTrackBar.SmallChange = minChange;
            MyTrackBar.TabIndex = 30;
            MyTrackBar.TickFrequency = 1000;
            MyTrackBar.Value = 0F;
            MyTrackBar.ValueChanged += new System.EventHandler(MyTrackBar_ValueChanged);
        }

        /// <summary>
        /// Set while both controls are being written, because their ValueChanged events call back
        /// in and must be turned away.
        /// </summary>
        private bool mAmIUpdating = false;//:(

        /// <summary>
        /// Returns the clamped value, or -1 when called while an update is already running. A
        /// change made from inside the callback is therefore dropped. setUpValue is read only for
        /// SetUp.
        /// </summary>
        private float UpdateTextTrackerPairDuration(ValueChanged calledFrom, NumericUpDown upDown, Custom_FloatCustomTrackBar2 trackBar,
            float setUpValue = -1)
        {
            //Confirm that I'm not updating already, to avoid getting locked into an infinite loop of updates.
            if (mAmIUpdating)
                return -1f;

            mAmIUpdating = true;

            float newValue = 0;

            //Make sure the newValue is within bounds
            if (calledFrom == ValueChanged.SetUp)
            {
                newValue = setUpValue;
            }
            else if (calledFrom == ValueChanged.TextInput)
            {
                newValue = (float)upDown.Value;
            }
            else if (calledFrom == ValueChanged.TrackBar)
            {
                newValue = trackBar.Value;
            }

            // Clamped to the number box range because its Value setter throws outside Minimum to
            // Maximum. Example: a range of 0 to 5 and a track value of 7 give 5.
            if (newValue < (float)upDown.Minimum)
            {
                newValue = (float)(upDown.Minimum);
            }

            if (newValue > (float)upDown.Maximum)
            {
                newValue = (float)(upDown.Maximum);
            }

            //Update both ui elements unless one has generated the call
            if (calledFrom == ValueChanged.SetUp || calledFrom == ValueChanged.TrackBar)
            {
                upDown.Value = (decimal)newValue;
            }
            if (calledFrom == ValueChanged.SetUp || calledFrom == ValueChanged.TextInput)
            {
                // The track bar setter itself clamps only above its maximum.
                trackBar.Value = (float)newValue;
            }
            //else do nothing


            //Send the update to the underlying object
            //Call the method provided
            if (ValueChangedCallBackDelegate != null)
            {
                ValueChangedCallBackDelegate(newValue);
            }
            else
            {
                // Without a callback an alert is raised, but both controls have still been
                // updated.
                DebugAssertError.Assert0EventMessage(EventE.PopUpLoggedE, IssueLevelE.Alert10000,
                    "Custom_SliderAndTextField::UpdateTextTrackerPairDuration - Need a delegate.");
            }

            mAmIUpdating = false;
            return newValue;
        }

        private void MyTrackBar_ValueChanged(object sender, EventArgs e)
        {
            UpdateTextTrackerPairDuration(ValueChanged.TrackBar, MyNumberBox, MyTrackBar);
        }

        private void NumberBox_ValueChanged(object sender, EventArgs e)
        {
            UpdateTextTrackerPairDuration(ValueChanged.TextInput, MyNumberBox, MyTrackBar);
        }

        /// <summary>
        /// Reads the number box, whose value always lies within its own range.
        /// </summary>
        public float CurrentValue()
        {
            return (float)MyNumberBox.Value;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.MyNumberBox = new System.Windows.Forms.NumericUpDown();
            this.MyLabel = new System.Windows.Forms.Label();
            this.MyTrackBar = new Custom_FloatCustomTrackBar2();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MyNumberBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MyTrackBar)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.Controls.Add(this.MyTrackBar, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(260, 45);
            this.tableLayoutPanel1.TabIndex = 32;
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(223, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(34, 39);
            this.panel1.TabIndex = 35;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.MyNumberBox);
            this.panel2.Location = new System.Drawing.Point(173, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(44, 39);
            this.panel2.TabIndex = 36;
            // 
            // MyNumberBox
            // 
            this.MyNumberBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.MyNumberBox.Location = new System.Drawing.Point(0, 9);
            this.MyNumberBox.Name = "MyNumberBox";
            this.MyNumberBox.Size = new System.Drawing.Size(44, 20);
            this.MyNumberBox.TabIndex = 35;
            // 
            // MyLabel
            // 
            this.MyLabel.AutoSize = true;
            this.MyLabel.Location = new System.Drawing.Point(226, 14);
            this.MyLabel.Name = "MyLabel";
            this.MyLabel.Size = new System.Drawing.Size(14, 13);
            this.MyLabel.TabIndex = 0;
            this.MyLabel.Text = "V";
            // 
            // MyTrackBar
            // 
            this.MyTrackBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MyTrackBar.LargeChange = 0.04F;
            this.MyTrackBar.Location = new System.Drawing.Point(3, 3);
            this.MyTrackBar.Maximum = 0.08F;
            this.MyTrackBar.Minimum = 0F;
            this.MyTrackBar.Name = "MyTrackBar";
            this.MyTrackBar.Precision = 0.01F;
            this.MyTrackBar.Size = new System.Drawing.Size(164, 39);
            this.MyTrackBar.SmallChange = 0.01F;
            this.MyTrackBar.TabIndex = 30;
            this.MyTrackBar.Value = 0F;
            // 
            // Custom_SliderAndTextField2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.MyLabel);
            this.Controls.Add(this.tableLayoutPanel1);
            this.MaximumSize = new System.Drawing.Size(260, 45);
            this.MinimumSize = new System.Drawing.Size(260, 35);
            this.Name = "Custom_SliderAndTextField2";
            this.Size = new System.Drawing.Size(260, 45);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.MyNumberBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MyTrackBar)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
