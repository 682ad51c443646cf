using System;
using System.Windows.Forms;

namespace ManagementLayerNS.UserInterface.Controls
{
    /// <summary>
    /// Float TrackBar on a log scale: the position is log10(1 + value - Minimum) / Precision, so small
    /// values get as much travel as large ones. Like Custom_FloatCustomTrackBar2, these members hide the base ones.
    /// </summary>
    internal class Custom_LogCustomTrackBar : TrackBar
    {
        private float precision = 0.01F, minimum, maximum = 100;

        private int ToPosition(float value) => (int)Math.Round(Math.Log10(1 + Math.Max(0, value - minimum)) / precision);

        private void SetRange()
        {
            base.Minimum = 0;
            base.Maximum = Math.Max(1, ToPosition(maximum));
        }

        public float Precision { get { return precision; } set { precision = value; SetRange(); } }

        public float Maximum { get { return maximum; } set { maximum = value; SetRange(); } }

        public float Minimum { get { return minimum; } set { minimum = value; SetRange(); } }

        public float Value
        {
            get { return Math.Min(maximum, (float)(minimum + Math.Pow(10, base.Value * precision) - 1)); }
            set { base.Value = Math.Min(base.Maximum, ToPosition(value)); }
        }

        public float LargeChange
        {
            get { return base.LargeChange * precision; }
            set { base.LargeChange = (int)Math.Round(value / precision); }
        }

        public float SmallChange
        {
            get { return base.SmallChange * precision; }
            set { base.SmallChange = (int)Math.Round(value / precision); }
        }
    }
}
