/*
 * Holds a mouse event together with a data-axis X value and either a Y value or a marker value.
 * Pixel positions are read from the stored MouseEventArgs, while the numeric values are fixed at
 * construction.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ManagementLayerNS.UserInterface.ChannelPannel
{
    public class MyPoints
    {
        public double mValueX;
        public double mValueY;

        public MouseEventArgs mMouseEvent;
        private readonly double mMaker;

        private readonly bool mMaker_enabled;

        public MyPoints(MouseEventArgs e, double valueX, double valueY = 0)
        {
            mMouseEvent = e;
            mValueX = valueX;
            mValueY = valueY;

            mMaker = 0;
            mMaker_enabled = false;
        }

        /// <summary>
        /// In the marker form, Y is always 0, so only mValueX and the marker carry data.
        /// </summary>
        public MyPoints(MouseEventArgs e, double valueX, double marker, bool enabled_marker)
        {
            mMouseEvent = e;
            mValueX = valueX;
            mValueY = 0;
            mMaker = marker;
            mMaker_enabled = enabled_marker;
        }

        public PointF GetPointF()
        {
            return new PointF(mMouseEvent.X, mMouseEvent.Y);
        }

        /// <summary>
        /// These are pixel coordinates of the click, not the data values in mValueX and mValueY.
        /// </summary>
        public int mX => mMouseEvent.X;
        public double mX_marker => mMaker;
        public bool mX_marker_enabled => mMaker_enabled;
        public int mY => mMouseEvent.Y;
    }
}
