/*
 * Wraps a WinForms TrackBar so that its range, position and step sizes can be read and written as
 * floats. Each float is stored as a whole number of Precision steps: setters divide by Precision
 * and truncate, and getters multiply back.
 */
using System.Windows.Forms;

namespace ManagementLayerNS.UserInterface.Controls
{
    internal class Custom_FloatCustomTrackBar2 : TrackBar
    {
        /// <summary>
        /// With the 0.01 default, a Maximum of 0.08 is stored as 8. Changing Precision does not
        /// rescale values already stored, so set it before the range and Value.
        /// </summary>
        private float precision = 0.010F;
        //default: Underlying Min is 0 and Max is 100

        public float Precision
        {
            get
            {
                return precision;
            }
            set
            {
                precision = value;
            }
        }

        public float Maximum
        {
            get
            {
                return (base.Maximum * precision);
            }
            set
            {
                base.Maximum = (int)(value / precision);
            }
        }

        public float Minimum
        {
            get
            {
                return (base.Minimum * precision);
            }
            set
            {
                base.Minimum = (int)(value / precision);
            }
        }

        public float Value
        {
            get
            {
                return ((float)base.Value * precision);
            }
            set
            {
                int underlyingIntegerVal = (int)(value / precision);
                // Only the upper bound is pinned. With Maximum stored as 8, a value worth 50 steps
                // stores 8.
                base.Value = (underlyingIntegerVal > base.Maximum ? base.Maximum : underlyingIntegerVal);
            }
        }
        /// <summary>
        /// A change smaller than Precision truncates to 0.
        /// </summary>
        public float LargeChange
        {
            get { return base.LargeChange * precision; }
            set { base.LargeChange = (int)(value / precision); }
        }
        public float SmallChange
        {
            get { return base.SmallChange * precision; }
            set { base.SmallChange = (int)(value / precision); }
        }
    }
}
