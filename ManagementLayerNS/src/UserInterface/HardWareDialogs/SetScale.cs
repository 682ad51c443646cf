/*
 * Edits the top and bottom of a channel panel's vertical scale in two numeric boxes. The boxes
 * start from the panel's ChannelUnits when there are any. On OK, Apply writes both limits into
 * those units and assigns them back through the panel's ChannelUnits setter.
 */
using System.Drawing;
using System.Windows.Forms;
using ManagementLayerNS.UserInterface.ChannelPannel;

namespace ManagementLayerNS.UserInterface.HardWareDialogs
{
    /// <summary>
    /// Sets the top and bottom of a chart's scale in the channel's units; the limits go back
    /// through the panel's units, as the scale menu's other items do.
    /// </summary>
    public class SetScale : DialogBaseClass
    {
        private readonly ChannelPannelBase mChannelPannelBase;
        /// <summary>
        /// Each box allows ±1,000,000,000 with four decimals; the argument is the box's Y position.
        /// </summary>
        private readonly NumericUpDown mTop = NewBox(10), mBottom = NewBox(40);

        public SetScale(ChannelPannelBase pannelBase)
        {
            mChannelPannelBase = pannelBase;
            SetupUI(DialogStyeE.FixedSingleE);
            Text = "Set Scale";
            ClientSize = new Size(240, 106);
            var units = pannelBase.ChannelUnits;
            // With no units the boxes stay at 0 and the label reads "Top ():".
            if (units != null)
            {
                // NumericUpDown throws ArgumentOutOfRangeException if a stored limit falls outside
                // the box's range.
                mTop.Value = (decimal)units.MaxVScale;
                mBottom.Value = (decimal)units.MinVScale;
            }
            var ok = new Button { Text = "OK", Location = new Point(70, 74), DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", Location = new Point(155, 74), DialogResult = DialogResult.Cancel };
            // Apply runs in the click, before the OK button's DialogResult closes the form.
            ok.Click += (s, e) => Apply();
            Controls.AddRange(new Control[] { new Label { Text = "Top (" + units?.UnitsVName + "):", Location = new Point(8, 13), AutoSize = true }, mTop,
                new Label { Text = "Bottom:", Location = new Point(8, 43), AutoSize = true }, mBottom, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private static NumericUpDown NewBox(int y) => new NumericUpDown { Location = new Point(100, y), Width = 130, DecimalPlaces = 4, Minimum = -1000000000, Maximum = 1000000000 };

        /// <summary>Equal or reversed limits leave the scale unchanged.</summary>
        private void Apply()
        {
            var units = mChannelPannelBase.ChannelUnits;
            // For example, a top of 5 and a bottom of 5, or a top of 2 and a bottom of 8, returns
            // without change.
            if (units == null || mTop.Value <= mBottom.Value)
                return;
            units.MaxVScale = (float)mTop.Value;
            units.MinVScale = (float)mBottom.Value;
            // The units are assigned back even though the same object was edited, so that the
            // panel's setter runs.
            mChannelPannelBase.ChannelUnits = units;
        }
    }
}
