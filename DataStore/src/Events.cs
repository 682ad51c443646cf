/*
 * Placeholder event store: Count always reports zero, and both SaveData and LoadData raise an
 * assertion and return false without using the file.
 */
using InterfaceFactoryNS;
using InterfaceFactoryNS.Interfaces;

namespace DataStore
{
    class Events : EventsI
    {

        public long Count()
        {
            return 0;
        }

        public bool SaveData(InterfaceFactoryNS.HardWare.IFileAccessEQ file)
        {
            RalvivoCommon.DebugAssertError.Assert0("Assert0()");
            return false;
        }

        public bool LoadData(InterfaceFactoryNS.HardWare.IFileAccessEQ file)
        {
            RalvivoCommon.DebugAssertError.Assert0("Assert0()");
            return false;
        }

        public Events()
        {

        }
    }
}
