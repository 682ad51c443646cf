/*
 * Gives one place to reach the layer objects: device, graph, storage, management, macro support,
 * running settings and document quick-set.
 */
using InterfaceFactoryNS.QuickSetSettings;
using InterfaceFactoryNS.Settings;

namespace ManagementLayerNS
{
    public interface IManagementObjectCollection
    {
        IECorder IeCorderLayer { get; }
        IRecordingSettings RunningSettings { get; }
        IGraph Graph { get; }
        IStorage StoragetLayer { get; }
        MacroSupportManagerI MacroSupportManager { get; }
        IManagement ManagementLayer { get;}

        DocumentQuickSetI GetDocumentQuickSet { get; }
    }
}
