using System;
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;

namespace ManagementLayerNS.UserInterface.ChannelPannel
{
    //To handle mouse events
    public class MouseStatus
    {
        // Left mouse button was being pressed down and start point
        public Point MouseDownStartPoint { get; set; }

        // Is mouse down in Date Graph Y axis
        public Boolean MouseDownInYAxis { get; set; }

        // Is mouse down in Data Graph plot area
        public Boolean MouseDownInGraph { get; set; }

        // Track Selection (position and status)
        public SelectionInfo SelectionInfo { get; set; }

        // For mouse tracking by selection
        public MouseMovedDelegate MouseMovedDelegate { get; set; }

        //-------------------------------------------------------------------------
        // Constructor to initialize mouse status
        //-------------------------------------------------------------------------
        public MouseStatus()
        {
            // Initialize mouse status
            MouseDownInYAxis = false;
            // Both flags start false, so no press is in progress until a mouse-down handler sets
            // one.
            MouseDownInGraph = false;
            // A SelectionInfo is created here so handlers can read the selection before any
            // selection exists.
            SelectionInfo = new SelectionInfo();
            // The tracking callback starts null, so callers must check it before invoking it.
            MouseMovedDelegate = null;
        }
    }
}
