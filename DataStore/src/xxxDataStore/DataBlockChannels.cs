using InterfaceFactoryNS;
using InterfaceFactoryNS.QuickSetSettings;
using HardWareSettings;
namespace xxxDataStore
{
}
