// Stand-in for the USB recorder engine's potentiostat front end types, for running here (no potentiostat is attached).
using HardWareSettings;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.HardWare;
using InterfaceFactoryNS.Settings;
using RalvivoCommon;

namespace ralviVoUsbEngine.Device.FrontEnds.Potentiostat
{
    public enum PotentiostatVersion { ER466, ER467, ER470, EA165 }
    public enum WhichCell { StandBy, Dummy, Real }
    public enum WhichMode { Pot, Galv, Zra, HighZ }

    /// <summary>A cell and a mode together: cell * 4 + mode.</summary>
    public enum PotentiostatMode
    {
        StandByPot, StandByGalv, StandByZra, StandByHighZ, DummyPot, DummyGalv, DummyZra, DummyHighZ,
        RealPot, RealGalv, RealZra, RealHighZ
    }

    /// <summary>The settings of a potentiostat input channel (the channel's settings object derives from this).</summary>
    public abstract class PotentiostatSetting : HardWareChannelBaseSettings
    {
        protected PotentiostatSetting(int id) : base(id) { }
        public static PotentiostatSetting Settings(HardwareClientChannelIndex hChan) => HardwareChannelManager.GetInputSettings(hChan) as PotentiostatSetting;
        public static PotentiostatMode FindMode(WhichCell cell, WhichMode mode) => (PotentiostatMode)((int)cell * 4 + (int)mode);
        public static bool IsStandby(PotentiostatMode m) => (int)m / 4 == (int)WhichCell.StandBy;
        public static bool IsDummy(PotentiostatMode m) => (int)m / 4 == (int)WhichCell.Dummy;
        public static bool IsReal(PotentiostatMode m) => (int)m / 4 == (int)WhichCell.Real;
        public static bool IsPot(PotentiostatMode m) => (int)m % 4 == (int)WhichMode.Pot;
        public static bool IsGalv(PotentiostatMode m) => (int)m % 4 == (int)WhichMode.Galv;
        public static bool IsZra(PotentiostatMode m) => (int)m % 4 == (int)WhichMode.Zra;
        public static bool IsHighZ(PotentiostatMode m) => (int)m % 4 == (int)WhichMode.HighZ;
    }

    /// <summary>Current ranges of a potentiostat input.</summary>
    public abstract class PotentiostatCapabilities : DriverCapabilities
    {
        protected PotentiostatCapabilities() : base(FrontEndType.Potentiostat_In) { }
        /// <summary>The largest iR compensation in ohms for a current range: 1 V across the range's full scale.</summary>
        public static float MaxiR_Range(GainValue range) => (float)(1.0 / range.GainDoubleValue());
    }

    /// <summary>Applied potential ranges of a potentiostat output.</summary>
    public abstract class PotentiostatOutPutCapabilities : DriverCapabilities
    {
        protected PotentiostatOutPutCapabilities() : base(FrontEndType.Potentiostat_Out) { }
        public abstract GainValue GetOutPutRange(bool ui);
        public abstract void SetPotentiostatRange(GainValue range);
    }
}
