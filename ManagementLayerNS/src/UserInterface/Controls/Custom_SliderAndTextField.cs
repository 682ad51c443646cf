/*
 * Pairs a number box with a custom float track bar so both show one clamped value, and reports
 * each change, divided by a scale factor, to a callback. The constructor wires the track bar
 * through TrackBarSetup. SetUp stores the range, label and callback, sets tick spacing from the
 * range, then pushes the default value through UpdateTextTrackerPairDuration. Each control's
 * ValueChanged handler calls that same method, which copies the value to the other control under a
 * shared updating flag that blocks re-entry.
 */
using System;
using System.Windows.Forms;
using RalvivoCommon;

namespace ManagementLayerNS.UserInterface.Controls
{
    public partial class Custom_SliderAndTextField : UserControl
    {
        /// <summary>
        /// Assigned before SetUp pushes the default value, so the setup value is reported too. When
        /// it is null, each sync logs a low-level error instead.
        /// </summary>
        private ValueChangedCallBack ValueChangedCallBackDelegate;

        public float MinValue { get; private set; }
        public float MaxValue { get; private set; }

        private bool mAmIUpdating;
        public string LabelName { get; set; }

        /// <summary>
        /// Divisor applied only to the value passed to the callback; the controls and CurrentValue
        /// keep the unscaled value. The constructor sets it to 1, so without the scaled SetUp
        /// overload values are reported unchanged.
        /// </summary>
        private float Scale4Return { get; set; }

        public Custom_SliderAndTextField()
        {
            InitializeComponent();
            MyLabel.Text = LabelName;
            TrackBarSetup(0f);
            Scale4Return = 1;
        }

        public void ShowOnlyTextBox(bool showOnlyTextBox)
        {
            MyTrackBar.Visible = !showOnlyTextBox;
            MyNumberBox.Visible = !showOnlyTextBox;
            MyLabel.Visible = true;
        }

        public void UpdateText(string newText)
        {
            MyLabel.Text = newText;
        }

        /// <summary>
        /// Tick spacing grows with the truncated width of the range. For example, 0 to 50 gives a
        /// width of 50 and a tick frequency of 1000, while 0 to 9.9 truncates to 9 and gives 100.
        /// Only the number box limits are set here; SetUp sets the track bar limits.
        /// </summary>
        public void SetMinMax(float minValue, float maxValue)
        {
            int freq = 1;

            int frequency = (int)(maxValue - minValue);
            if (frequency >= 1000)
            {
                freq = 100000;
            }
            else if (frequency >= 100)
            {
                freq = 10000;
            }
            else if (frequency >= 10)
            {
                freq = 1000;
            }
            else
            {
                freq = 100;
            }
            MyTrackBar.TickFrequency = freq;

            MyNumberBox.Maximum = (decimal)maxValue;
            MyNumberBox.Minimum = (decimal)minValue;
        }

        /// <summary>
        /// Example with scale 10: a value of 5 on the controls is reported to the callback as 0.5.
        /// </summary>
        public void SetUp(string labelName, float defaultValue, float minValue, float maxValue, ValueChangedCallBack callback, float stepSize, float scale = 1f)
        {
            Scale4Return = scale;
            // stepSize becomes the track bar's Precision; the rest of the setup runs in the other
            // overload.
            MyTrackBar.Precision = stepSize;
            MyTrackBar.TickFrequency = 2;

            SetUp(labelName, defaultValue, minValue, maxValue, callback);
        }

        public void SetUp(string labelName, float defaultValue, float minValue, float maxValue, ValueChangedCallBack callback)
        {
            MinValue = minValue;
            MaxValue = maxValue;

            MyLabel.Text = labelName;

            MyTrackBar.Maximum = maxValue;
            MyTrackBar.Minimum = minValue;

            ValueChangedCallBackDelegate = callback;

            SetMinMax(minValue, maxValue);

            UpdateTextTrackerPairDuration(ValueChanged.SetUp, MyNumberBox, MyTrackBar, defaultValue);
        }

        /// <summary>
        /// Configures the track bar in code and subscribes its ValueChanged handler last, so the
        /// Value = 0 assignment before it does not start a sync. Running this more than once would
        /// subscribe the handler more than once.
        /// </summary>
        private void TrackBarSetup(float minChange = 0f)
        {
            MyTrackBar.Anchor = AnchorStyles.Bottom
                                | AnchorStyles.Left
                                | AnchorStyles.Right;
            MyTrackBar.AutoSize = false;
            MyTrackBar.LargeChange = 0.04f;
            MyTrackBar.Maximum = 0.08f;
            MyTrackBar.Minimum = 0f;
            MyTrackBar.Name = "MyTrackBar";
            MyTrackBar.Precision = 0.01f;

            MyTrackBar.SmallChange = minChange;
            MyTrackBar.TabIndex = 30;
            MyTrackBar.TickFrequency = 1000;
            MyTrackBar.Value = 0f;
            MyTrackBar.ValueChanged += new System.EventHandler(this.MyTrackBar_ValueChanged);
        }

        private enum ValueChanged { TrackBar, TextInput, SetUp }

        private float UpdateTextTrackerPairDuration(ValueChanged calledFrom, NumericUpDown upDown, Custom_FloatCustomTrackBar2 trackBar, float setUpValue = -1)
        {
            if (mAmIUpdating)
            {
                // Just incase this is ever set off by the delegate.
                return -1f;
            }
            mAmIUpdating = true;

            float returnValue = 0;

            if(calledFrom == ValueChanged.SetUp)
            {
                returnValue = setUpValue;
            }
            else if (calledFrom == ValueChanged.TextInput)
            {
                returnValue = Decimal.ToSingle(upDown.Value);
            }
            else if (calledFrom == ValueChanged.TrackBar)
            {
                returnValue = trackBar.Value;
            }

            // Values are clamped to the number box range, which SetMinMax set from the SetUp
            // limits.
            if (returnValue < Decimal.ToSingle(upDown.Minimum))
            {
                returnValue = Decimal.ToSingle(upDown.Minimum);
            }
            if (returnValue > Decimal.ToSingle(upDown.Maximum))
            {
                returnValue = Decimal.ToSingle(upDown.Maximum);
            }

            // Only the control that did not start the change is written; its ValueChanged is
            // absorbed by the updating flag.
            if (calledFrom == ValueChanged.SetUp || calledFrom == ValueChanged.TrackBar)
            {
                upDown.Value = (decimal)returnValue;
            }
            if (calledFrom == ValueChanged.SetUp || calledFrom == ValueChanged.TextInput)
            {
                trackBar.Value = returnValue;
            }


            // Fires for SetUp as well as for user changes, so the caller receives the default
            // value during SetUp.
            if (this.ValueChangedCallBackDelegate != null)
            {
                this.ValueChangedCallBackDelegate(returnValue / this.Scale4Return);
            }
            else
            {
                DebugAssertError.Assert0EventMessage(EventE.Error, IssueLevelE.Low, "Custom_SliderAndTextField::UpdateTextTrackerPairDuration - Need a delegate.");
            }

            mAmIUpdating = false;

            return returnValue;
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
        /// Reads the number box, so the result is unscaled and already clamped to its range.
        /// </summary>
        public float CurrentValue()
        {
            return decimal.ToSingle(MyNumberBox.Value);
        }
    }
}
