using InterfaceFactoryNS.Enums;
using InterfaceFactoryNS;
using InterfaceFactoryNS.QuickSetSettings;
using HardWareSettings;
namespace xxxDataStore
{
}
