/*
 * Wraps a single IStorage object and exposes it under other interfaces by casting it with "as".
 * IeCorderLayer, Graph and ManagementLayer return null when the storage does not implement
 * IECorder, IGraph or IManagement. RunningSettings, MacroSupportManager and GetDocumentQuickSet
 * dereference those casts. These three therefore require the storage to implement the matching
 * interface.
 */
using InterfaceFactoryNS.Interfaces;
using InterfaceFactoryNS.QuickSetSettings;
using InterfaceFactoryNS.Settings;

namespace ManagementLayerNS
{
    public class ManagementObjectCollection : IManagementObjectCollection
    {
        private readonly IStorage _mStoragetLayer;


        public ManagementObjectCollection(IStorage storagetLayer)
        {
            _mStoragetLayer = storagetLayer;
        }
    
    
        public IECorder IeCorderLayer
        {
            get { return _mStoragetLayer as IECorder;}
        }

        public IRecordingSettings RunningSettings
        {
            get { return IeCorderLayer.RunningSettings; }
        }

        public IGraph Graph
        {
            get { return _mStoragetLayer as IGraph; }
        }

        public IStorage StoragetLayer
        {
            get { return _mStoragetLayer; }
        }

        public MacroSupportManagerI MacroSupportManager
        {
            get { return ManagementLayer.GetMacroSupportManager; }
        }



        public IManagement ManagementLayer
        {
            get { return _mStoragetLayer as IManagement; }
        }

        public DocumentQuickSetI GetDocumentQuickSet
        {
            get { return ManagementLayer.GetDocumentQuickSet(); }
        }
    }
}
