using InterfaceFactoryNS.CommonTypes;

namespace DataStore.Utilitys;

/// <summary>
/// An ordered list of hardware channels, each tied to the virtual channels that use it.
/// </summary>
public interface IHardWareChannelArray
{
    void AddHardWareChannel(HardwareClientChannelIndex chanHw, VirtualChannelIndex chan);

    int Count();

    HardWareChannelInfo GetHardWareChan(HardwareClientChannelIndex chan);

    HardWareChannelInfo LastChannel();

    bool FirstHardWareChannel(HardwareClientChannelIndex chan);

    bool LastHardWareChannel(HardwareClientChannelIndex chan);

    /// <summary>
    /// Get the previous hardware channel index, 
    /// Throws if index == 0
    /// </summary>
    HardwareClientChannelIndex GoBackOne(HardwareClientChannelIndex chan);

    /// <summary>
    /// Get the next hardware channel index, 
    /// Throws if Index = Count()-1
    /// </summary>
    HardwareClientChannelIndex GoForwardOne(HardwareClientChannelIndex chan);

    /// <summary>
    /// On success, index gives the position of the channel in the list.
    /// </summary>
    bool ChannelExists(HardwareClientChannelIndex chan, out int index);
}
