using InterfaceFactoryNS.CommonTypes;

namespace InterfaceFactoryNS.QuickSetSettings.NeedWork
{
    /// <summary>
    /// The one chart marker, kept in the scope settings (MarkerVChannel/MarkerSample): a channel and a sample
    /// index, -1 when cleared. Built for a channel it is enabled only on that channel.
    /// </summary>
    public class ChannelMarkerInfo
    {
        private static IScopeQuickSetSettings Settings => ScopeQuickSetSettings.Settings;

        public VirtualChannelIndex VChannel { get; }
        public int MarkerSample { get; }
        public bool MarkerEnabled { get; }

        public ChannelMarkerInfo(VirtualChannelIndex vChannel)
        {
            VChannel = new VirtualChannelIndex(Settings.GetParameters(ScopeSettings_QuickSetKey.MarkerVChannel).GetInt16());
            MarkerSample = Settings.GetParameters(ScopeSettings_QuickSetKey.MarkerSample).GetInt32();
            MarkerEnabled = MarkerSample >= 0 && vChannel == VChannel;
        }

        public static ChannelMarkerInfo GetChannelMarkerInfo
        {
            get { return new ChannelMarkerInfo(new VirtualChannelIndex(Settings.GetParameters(ScopeSettings_QuickSetKey.MarkerVChannel).GetInt16())); }
        }

        public static void SetMarker() { SetMarker(VirtualChannelIndex.UnSetChannel, -1); }

        public static void SetMarker(VirtualChannelIndex vChannel, int sample)
        {
            Settings.SetParameters(ScopeSettings_QuickSetKey.MarkerVChannel, vChannel.Value);
            Settings.SetParameters(ScopeSettings_QuickSetKey.MarkerSample, sample);
        }
    }
}
