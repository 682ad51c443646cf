/*
 * Declares a class holding one private fixed Guid, and a settings class derived from
 * CalculationsSettingsI whose constructor only calls the base constructor.
 */
using HardWareSettings;
using InterfaceFactoryNS;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.HardWare;
using InterfaceFactoryNS.Interfaces;
using System;

namespace DataStore
{
    internal class CalculationsGUID
    {
        private Guid Smooth = new Guid("5EA857B5-20FD-4539-9394-A18A2642F57C");
    }

    internal class CalculationsSettings : InterfaceFactoryNS.Interfaces.CalculationsSettingsI
    {
        public CalculationsSettings() : base()
        {
        }
    }
}
