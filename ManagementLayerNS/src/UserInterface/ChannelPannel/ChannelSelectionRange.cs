using System.Windows.Forms;

namespace ManagementLayerNS.UserInterface.ChannelPannel
{
///<summary>
/// This user interface element displays the current selection on the graph,  On the left of the graph we present a double headed arrow.
///</summary>
public partial class ChannelSelectionRange : UserControl
{
    public ChannelSelectionRange()
    {
        InitializeComponent();
    }

    ///<summary>
    /// When the selection changes we give the object the new values and teel it to repaint itself
    ///</summary>
    public void SelectionChanged(SelectionInfo selection)
    {
        // The arrows stay hidden unless the selection has valid ranges.
        var tVisible = false;
        if (selection.ValidRanges())
        // It may be the cached sample was selected and that is out of range.
        {
            tVisible = true;
            // All arrows stay in their designer column; the up arrow also takes the down arrow's
            // size.
            var tDownImage = DownArrowButton.Bounds;
            var tWidth = tDownImage.Width;
            var tHeight = tDownImage.Height;
            var tX = tDownImage.X;
            // Centres the up arrow on the minimum pixel, one pixel lower. For min 50 and height 8,
            // y is 47.
            var tY = (int) selection.MinPixelPoint - tDownImage.Height / 2 + 1;
            UpArowButton.SetBounds(tX, tY, tWidth, tHeight);
            // The down arrow's bottom edge sits on the maximum pixel. For max 120, y is 112.
            tY = (int) selection.MaxPixelPoint - tDownImage.Height;
            DownArrowButton.SetBounds(tX, tY, tWidth, tHeight);
            var tArrowImage = ArrowButton.Bounds;
            // Centres the side arrow on the average pixel. For average 85 and height 9, y is 81.
            tY = (int) selection.AveragePixelPoint - tArrowImage.Height / 2;
            tX = tArrowImage.X;
            tWidth = tArrowImage.Width;
            tHeight = tArrowImage.Height;
            ArrowButton.SetBounds(tX, tY, tWidth, tHeight);
        }
        ArrowButton.Visible = tVisible;
        DownArrowButton.Visible = tVisible;
        UpArowButton.Visible = tVisible;
    }
}
}
