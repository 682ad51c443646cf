// Stand-in for the USB recorder engine's hardware details, for running here.
using InterfaceFactoryNS.HardWare;

namespace ralviVoUsbEngine.HardWare
{
    /// <summary>Details of an attached recorder; the no-argument form describes no recorder.</summary>
    public class ECoderDetails : HardWareDetailsI
    {
        public ECoderDetails() { }

        public ECoderDetails(string boxName, string boxType, bool analogOutput)
        {
            BoxName = boxName;
            BoxType = boxType;
            SupportAnalogOutput = analogOutput;
        }

        public string InfoString() => BoxName + " " + BoxType + " ROM " + ROMVers + "." + ROMSubvers;
        public int kKeyADCPerChannelID { get; set; }
        public int kKeyUSBSpeedID { get; set; }
        public int ROMVers { get; set; }
        public int ROMSubvers { get; set; }
        public int Mains { get; set; }
        public bool MainsSupported => Mains != 0;
        public int CpuClock { get; set; }
        public int TotalRAM { get; set; }
        public int TimeUnit { get; set; }
        public string CpuKind { get; set; } = "";
        public string BoxType { get; set; } = "";
        public string BoxName { get; set; } = "";
        public int LastFESelectID { get; set; }
        public bool CanDisableUSB2ID { get; set; }
        public bool SupportAnalogOutput { get; }
        public bool AmIThisECorder(string eCoder) => eCoder == BoxName;
        public string EnablerFile() => "";
    }
}
