/*
 * Keeps a number box and a custom log track bar showing the same float, clamped to the number
 * box's range. SetUp writes the range into both controls and pushes a default value. After that,
 * each control's ValueChanged handler goes through UpdateTextTrackerPairDuration, which copies the
 * value to the other control and reports it to the stored callback. A shared updating flag stops
 * the copy from bouncing back.
 */
using System;
using System.Windows.Forms;

namespace ManagementLayerNS.UserInterface.Controls
{
    public partial class Custom_LogSliderAndTextField : UserControl
    {
        /// <summary>
        /// Assigned only at the end of SetUp, so the default value pushed there is never reported.
        /// Until SetUp runs it is null, and user changes still sync between the controls but are
        /// not reported.
        /// </summary>
        private ValueChangedCallBack2 ValueChangedCallBackDelegate;


        /// <summary>
        /// True while a sync is in progress. When it is set, UpdateTextTrackerPairDuration returns
        /// -1 at once, which swallows the ValueChanged events raised by its own writes to the two
        /// controls.
        /// </summary>
        private bool mAmIUpdating;
        public string LabelName { get; set; }

        public Custom_LogSliderAndTextField()
        {
            InitializeComponent();
            MyLabel.Text = LabelName;
        }

        public void SetUp(string labelName, float defaultValue, float minValue, float maxValue, ValueChangedCallBack2 callback)
        {
            // The flag is raised so that any ValueChanged events fired while the ranges change are
            // ignored rather than synced.
            mAmIUpdating = true;
            MyLabel.Text = labelName;

            MyLogTrackBar.Maximum = maxValue;
            MyLogTrackBar.Minimum = minValue;

            MyLogTrackBar.TickFrequency = 1000;

            MyNumberBox.Maximum = (decimal)maxValue;
            MyNumberBox.Minimum = (decimal)minValue;
            mAmIUpdating = false;

            // Example: a range of 0 to 1000 with a default of 1500 clamps to 1000, and both
            // controls are set to it. No callback fires from SetUp.
            UpdateTextTrackerPairDuration(ValueChanged.SetUp, MyNumberBox, MyLogTrackBar, defaultValue);

            ValueChangedCallBackDelegate = callback;  
        }

        private enum ValueChanged { TrackBar, TextInput, SetUp }
        private float UpdateTextTrackerPairDuration(ValueChanged calledFrom, NumericUpDown upDown, Custom_LogCustomTrackBar trackBar, float setUpValue = -1f)
        {
            if (mAmIUpdating)
            {
                // Just incase this is ever set off by the delegate.
                return -1f;
            }
            mAmIUpdating = true;

            float returnValue = 0;

            if (calledFrom == ValueChanged.SetUp)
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

            // NaN is also replaced by the minimum here, since every comparison with NaN is false
            // and the maximum check below would not catch it.
            if (returnValue < Decimal.ToSingle(upDown.Minimum) || float.IsNaN(returnValue))
            {
                returnValue = Decimal.ToSingle(upDown.Minimum);
            }
            if (returnValue > Decimal.ToSingle(upDown.Maximum))
            {
                returnValue = Decimal.ToSingle(upDown.Maximum);
            }

            // Only the control that did not start the change is written. Its own ValueChanged then
            // fires and is absorbed by the updating flag.
            if (calledFrom == ValueChanged.SetUp || calledFrom == ValueChanged.TrackBar)
            {
                upDown.Value = (decimal)returnValue;
            }
            if (calledFrom == ValueChanged.SetUp || calledFrom == ValueChanged.TextInput)
            {
                trackBar.Value = returnValue;
            }

            if (calledFrom != ValueChanged.SetUp)
            {
                if (ValueChangedCallBackDelegate != null)
                {
                    ValueChangedCallBackDelegate(returnValue);
                }
            }

            mAmIUpdating = false;

            return returnValue;
        }

        private void NumberBox_ValueChanged(object sender, EventArgs e)
        {
            UpdateTextTrackerPairDuration(ValueChanged.TextInput, MyNumberBox, MyLogTrackBar);
        }

        private void MyLogTrackBar_ValueChanged(object sender, EventArgs e)
        {
            UpdateTextTrackerPairDuration(ValueChanged.TrackBar, MyNumberBox, MyLogTrackBar);
        }

    }
}
