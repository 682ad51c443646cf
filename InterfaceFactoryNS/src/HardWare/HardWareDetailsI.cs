/*
 * Holds descriptive facts about a hardware unit as mostly settable properties: ROM version and
 * subversion, clock, RAM, box type and name, USB and mains details. It also gives an info string
 * and capability checks.
 */
using InterfaceFactoryNS.HardWare;

namespace InterfaceFactoryNS.HardWare
{
    public interface HardWareDetailsI
    {
        string InfoString();
        int kKeyADCPerChannelID { get; set; }
        int kKeyUSBSpeedID { get; set; }
        int ROMVers { get; set; } 
        int ROMSubvers { get; set; }
        int Mains { get; set; }
        bool MainsSupported { get;  }
        int CpuClock { get; set; }
        int TotalRAM { get; set; }
        int TimeUnit { get; set; }
        string CpuKind { get; set; }
        string BoxType { get; set; }
        string BoxName{ get; set; }

        int LastFESelectID { get; set; }
        bool CanDisableUSB2ID { get; set; }


        bool SupportAnalogOutput { get; }
        /// <summary>
        /// Takes a name string and answers whether it refers to this unit.
        /// </summary>
        bool AmIThisECorder(string eCoder);
        string EnablerFile();
    }
}
