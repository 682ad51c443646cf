/*
 * Shows a borderless, topmost, read-only text window listing the settings of one recorded channel.
 * The text is built once in the constructor from the channel index and the recording information,
 * and the window is placed at the given point. It closes when the mouse moves over the form, when
 * the mouse leaves the text box, or when Escape is pressed in the text box.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using InterfaceFactoryNS.CommonTypes;
using ManagementLayerNS.UserInterface.HardWareDialogs;

namespace ManagementLayerNS.UserInterface.ChannelPannel
{
///<summary>
///  Display The hardware settings informaition when asked
/// </summary>
public partial class PopUpWindow : Form
{
    /// <summary>
    /// Kept for the life of the window but read only while the constructor builds the text.
    /// </summary>
    private readonly RecordedInformationFull mInfo;

    ///<summary>
    ///  Make the object
    /// </summary>
    public PopUpWindow(RecordVChannelIndex rChan, RecordedInformationFull info, Point loc)
    {
        InitializeComponent();
        mInfo = info;
        var tBldr = new StringBuilder();
        tBldr.AppendLine("Channel =" + rChan.Channel.DisplayValue);
        tBldr.AppendLine("Number of samples =" + mInfo.NumberOfSamples);
        // Invariant culture keeps the decimal separator a period whatever the user's locale.
        tBldr.AppendLine("Speed=" + mInfo.SamplingSpeed.SamplesPerSecond.ToString(System.Globalization.CultureInfo.InvariantCulture) + " s/s");
        // The start time is turned into local time before formatting, and the date and the time go
        // on separate lines.
        tBldr.AppendLine("Record date =" + mInfo.StartTime.ToLocalTime().ToLongDateString());
        tBldr.AppendLine("Record time =" + mInfo.StartTime.ToLocalTime().ToLongTimeString());
        // The hardware channel is shown one-based.
        tBldr.AppendLine("Hardware Channel =" + mInfo.HardWareChannelIndex.ReturnZero2OneIndex().Value);
        tBldr.AppendLine("Hardware Gain = +/-" + mInfo.HardWareRecordedGain.GainDoubleValue().ToString(System.Globalization.CultureInfo.InvariantCulture));
        // A filter value of zero is shown as OFF; any other value is printed as it is.
        tBldr.AppendLine("Filter =" + (mInfo.HardWareFilter==0 ?"OFF" : mInfo.HardWareFilter.ToString()));
        // An empty front-end string is shown as None.
        tBldr.AppendLine("Frontend =" + (mInfo.FrontEndConnected == "" ? "None":mInfo.FrontEndConnected));
        richTextBox1.Text = tBldr.ToString();
        // The designer sets StartPosition to Manual, so this screen point is used as given.
        Location = loc;

    }
    ///<summary>
    /// When the mouse leaves we close the window
    /// </summary>
    private void richTextBox1_MouseLeave(object sender, EventArgs e)
    {
        Close();
    }
    ///<summary>
    /// When the mouse moves over the form we close the window
    /// </summary>
    private void PopUpWindow_MouseMove(object sender, MouseEventArgs e)
    {
        Close();
    }
    /// <summary>
    ///  It closes the window
    /// </summary>
    private void MyCloseButton_Click(object sender, EventArgs e)
    {
        Close();
    }

    private void richTextBox1_KeyDown(object sender, KeyEventArgs e)
    {
        // Other keys leave the window open.
        if (e.KeyCode == Keys.Escape)
        {
            Close();
        }
    }
}
}
