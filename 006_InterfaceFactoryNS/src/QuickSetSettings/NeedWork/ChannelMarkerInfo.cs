using InterfaceFactoryNS.CommonTypes;

namespace InterfaceFactoryNS.QuickSetSettings.NeedWork
{
    /// <summary>
    /// The one chart marker (the MarkerVChannel/MarkerSample pair of the scope settings):
    /// a channel and a sample index, -1 when cleared. Built for a channel it is enabled only on that channel.
    /// </summary>
    public class ChannelMarkerInfo
    {
        static VirtualChannelIndex sVChannel = VirtualChannelIndex.UnSetChannel;
        static int sSample = -1;

        public VirtualChannelIndex VChannel { get; }
        public int MarkerSample { get; }
        public bool MarkerEnabled { get; }

        public ChannelMarkerInfo(VirtualChannelIndex vChannel)
        {
            VChannel = sVChannel;
            MarkerSample = sSample;
            MarkerEnabled = sSample >= 0 && vChannel == sVChannel;
        }

        public static ChannelMarkerInfo GetChannelMarkerInfo { get { return new ChannelMarkerInfo(sVChannel); } }

        public static void SetMarker() { SetMarker(VirtualChannelIndex.UnSetChannel, -1); }

        public static void SetMarker(VirtualChannelIndex vChannel, int sample)
        {
            sVChannel = vChannel;
            sSample = sample;
        }
    }
}
