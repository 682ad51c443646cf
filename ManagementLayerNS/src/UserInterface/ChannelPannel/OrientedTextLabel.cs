using System;
using System.Drawing;
using System.Windows.Forms;

namespace ManagementLayerNS.UserInterface.ChannelPannel
{
    /// <summary>
    /// Paints myText itself and does not call base.OnPaint, so the inherited Text property is never
    /// drawn.
    /// </summary>
    public class OrientedTextLabel : Label
    {
        //-------------------------------------------------------------------------
        // Variables
        //-------------------------------------------------------------------------
        readonly double rotationAngle;  // Angle of rotation in x (or y) Axis label
        /// <summary>
        /// This is the only text OnPaint draws; set it instead of Text.
        /// </summary>
        public String myText;                // Generic text for use in constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public OrientedTextLabel()
        {
            // The default size is landscape even though the text is drawn rotated.
            Size = new Size(60, 20);
            // At 270 degrees the text reads bottom to top, which suits a vertical axis title.
            rotationAngle = 270.0;
            // With empty text, both measured sizes are zero, so nothing visible is painted.
            myText = String.Empty;
        }

        /// <summary>
        /// OnPaint is a .net framework defined method. We override it to 
        /// force the required changes to the label to display rotated text.
        /// </summary>
        /// <param name="e">PaintEvents</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Intialize method variables
            Graphics g = e.Graphics;

            // Set object brushes
            Brush brush = new SolidBrush(this.ForeColor);

            // Get area required for the axis label text in the current graphics context
            float stringWidth = g.MeasureString(myText, this.Font).Width;
            // At 270 degrees sin is -1 and cos is about 0, so the origin becomes ((W - h)/2, (H +
            // w)/2). For example, a 60x20 control with text 40 by 12 gives (24, 30).
            float cStringHeight = g.MeasureString(myText, this.Font).Height;

            // Convert angle to radians
            double lAng = rotationAngle / 180 * Math.PI;

            // The TranslateTransform below defines the position of the point around which the label is to be rotated by "lAng" radians in the coordinate system used in the graph.
            g.TranslateTransform((ClientRectangle.Width
                                     + (float)(cStringHeight * Math.Sin(lAng))
                                     - (float)(stringWidth * Math.Cos(lAng))) / 2,
                                 (ClientRectangle.Height
                                     - (float)(cStringHeight * Math.Cos(lAng))
                                     - (float)(stringWidth * Math.Sin(lAng))) / 2);

            // Rotate the graphic context first, then draw. We must also center
            // the text vertically and horizontally along the translated origin
            g.RotateTransform(((float)rotationAngle));

            // Draw string centered in the control
            g.DrawString(myText, Font, brush, 0, 0);

            // Restore graphic Transform to its original state
            g.ResetTransform();
        }
    }
}
