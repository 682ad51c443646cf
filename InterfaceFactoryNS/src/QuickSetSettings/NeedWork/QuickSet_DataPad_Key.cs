/*
 * Declares data-pad quick-set keys; UnSetOption is zero, the enum's default value.
 */
namespace InterfaceFactoryNS.QuickSetSettings.NeedWork
{
    public enum QuickSet_DataPad_Key
    {
        UnSetOption,

        ClassID,
        FunctionID,
        ChannelOption,
        ChannelSelection,

        ColoumWidth
    }
}
