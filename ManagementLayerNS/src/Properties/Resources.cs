/*
 * Gives typed access to the assembly's embedded resources. Each property looks its name up through
 * one ResourceManager and casts the result to Icon or Bitmap. The manager is created on first use
 * and kept in resourceMan. Each property does a fresh GetObject lookup on every call.
 */
using System.Drawing;
using System.Resources;

namespace ManagementLayerNS.Properties
{
    /// <summary>
    /// Strongly typed access to Resources.resx (images and icons of the management layer's windows).
    /// </summary>
    public static class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new ResourceManager("ManagementLayerNS.Properties.Resources", typeof(Resources).Assembly));
        /// <summary>
        /// A name that is not in the set gives null. An object of another type makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public static Icon Scope => (Icon)ResourceManager.GetObject("Scope");
        public static Icon CloverIcon => (Icon)ResourceManager.GetObject("CloverIcon");
        public static Bitmap UpLineArrow => (Bitmap)ResourceManager.GetObject("UpLineArrow");
        public static Bitmap RightArrow => (Bitmap)ResourceManager.GetObject("RightArrow");
        /// <summary>
        /// Each key string must match the stored resource name exactly, spelling included.
        /// </summary>
        public static Bitmap DownLingArrow => (Bitmap)ResourceManager.GetObject("DownLingArrow");
        public static Bitmap ErrProvWarning => (Bitmap)ResourceManager.GetObject("ErrProvWarning");
        public static Bitmap ArrowLarge => (Bitmap)ResourceManager.GetObject("ArrowLarge");
        public static Bitmap sort_up => (Bitmap)ResourceManager.GetObject("sort_up");
        public static Bitmap sort_down => (Bitmap)ResourceManager.GetObject("sort_down");
        public static Bitmap planning_white => (Bitmap)ResourceManager.GetObject("planning_white");
        public static Bitmap eDAQlogo => (Bitmap)ResourceManager.GetObject("eDAQlogo");
        public static Bitmap PauseRecording => (Bitmap)ResourceManager.GetObject("PauseRecording");
        public static Bitmap PlayLeft => (Bitmap)ResourceManager.GetObject("PlayLeft");
        public static Bitmap GoToNextHS => (Bitmap)ResourceManager.GetObject("GoToNextHS");
        public static Bitmap GoToPrevious => (Bitmap)ResourceManager.GetObject("GoToPrevious");
        public static Bitmap GoTransparent => (Bitmap)ResourceManager.GetObject("GoTransparent");
        public static Bitmap StopTransparent => (Bitmap)ResourceManager.GetObject("StopTransparent");
    }
}
