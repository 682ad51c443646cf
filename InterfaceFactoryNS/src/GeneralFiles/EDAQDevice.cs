using System;
using InterfaceFactoryNS.HardWare;

namespace InterfaceFactoryNS.GeneralFiles
{
    public static class EDAQDevice
    {
        /// <summary>One name per FrontEndType, indexed by its value.</summary>
        public static string[] FrontEndNames => Enum.GetNames(typeof(FrontEndType));
    }
}
