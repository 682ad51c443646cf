using System.Windows.Forms;

namespace ManagementLayerNS.UserInterface.ChannelPannel
{
    /// <summary>
    /// Holds the time panel under the channel rows; ChartTableLayoutPanel passes its resizing and zoom on to it.
    /// </summary>
    public class TimeTableLayoutPanel : TableLayoutPanel
    {
        public void Resizing()
        {
            foreach (Control c in Controls)
                (c as ChannelPannelBase)?.Resizing();
        }

        public void ChangeZoom(bool enabled, ZoomRatesE samplePerPoint)
        {
            foreach (Control c in Controls)
                (c as ChannelPannelBase)?.ChangeZoom(enabled, samplePerPoint);
        }
    }
}
