// Stand-in for the USB recorder engine's potentiostat front end, for running here: its types and the simulated
// potentiostat that the second simulated recorder has on its first input.
using System;
using System.Linq;
using HardWareSettings;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.HardWare;
using InterfaceFactoryNS.QuickSetSettings;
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

    /// <summary>
    /// The simulated potentiostat (an ER466) on one recorder input. It keeps what it is sent: the channel's
    /// potentiostat settings and range on a front-end update, the applied potential (the recorder output's baseline
    /// level on its range) on an output update. The input reads the cell current as a voltage across a 1:1 load, so
    /// it follows the applied potential while a cell (dummy or real) is in potentiostat or galvanostat mode, and is
    /// 0 in stand-by, ZRA and high Z; it clips at the input's range.
    /// </summary>
    public class PotentiostatFrontEnd : PotentiostatCapabilities
    {
        public readonly HardwareClientChannelIndex Channel;

        public PotentiostatFrontEnd(HardwareClientChannelIndex channel)
        {
            Channel = channel;
            Version = (byte)PotentiostatVersion.ER466;
            AvailableGains = Enumerable.Range(5, 10).Select(i => new GainValue(i)).ToArray();
            AvailableFilterValues = new uint[0];
        }

        public PotentiostatMode Mode { get; private set; }
        public bool HighStability { get; private set; }
        public bool ExternalInput { get; private set; }
        public bool IRCompensation { get; private set; }
        public ushort IRCompensationAmount { get; private set; }
        public GainValue Range { get; private set; } = GainValue.Gain_10v;
        public double AppliedPotential { get; private set; }

        public override FrontEndType FrontEndType => FrontEndType.Potentiostat_In;
        public override string GetInputName() => "Potentiostat";
        public override GUID_ID.MyGuid GUIDForClass() => HardwareChannelManager.GuidForType(FrontEndType.Potentiostat_In);
        public override void UpdateOutPutFrontEnd() { }

        /// <summary>Takes the channel's settings, as the driver sends them to the potentiostat.</summary>
        public void Update()
        {
            var s = PotentiostatSetting.Settings(Channel);
            if (s == null) return;
            Mode = (PotentiostatMode)s.GetParameters(QuickSetHardWareKey.Potentiostat_OperationMode_Mode).GetENUM();
            HighStability = s.GetParameters(QuickSetHardWareKey.Potentiostat_HighStabilityEnabled).GetBool();
            ExternalInput = s.GetParameters(QuickSetHardWareKey.Potentiostat_ER466SourceSelect).GetBool();
            IRCompensation = s.GetParameters(QuickSetHardWareKey.Potentiostat_iRCompensationEnabled).GetBool();
            IRCompensationAmount = s.GetParameters(QuickSetHardWareKey.Potentiostat_iRCompensationAmount).GetUInt16();
            Range = s.GetUIGain();
        }

        /// <summary>Takes the recorder output's level, which sets the applied potential.</summary>
        public void Apply(OutPut_StimularSettings output)
        {
            AppliedPotential = output.GetParameters(QSStimulatorKey.Base_Range_BaseLinePercent).GetFloat32()
                * output.GetParameters(QSStimulatorKey.Base_Range_OutPutRange).GetGain().GainDoubleValue();
        }

        public double Reading()
        {
            double range = Range.GainDoubleValue();
            bool applied = !PotentiostatSetting.IsStandby(Mode) && (PotentiostatSetting.IsPot(Mode) || PotentiostatSetting.IsGalv(Mode));
            return applied ? Math.Max(-range, Math.Min(range, AppliedPotential)) : 0;
        }
    }

    /// <summary>The applied potential's ranges: those of the recorder output that drives it (10 V, 2 V), whose range it shares.</summary>
    public class PotentiostatOutPut : PotentiostatOutPutCapabilities
    {
        public PotentiostatOutPut()
        {
            AvailableGains = new[] { GainValue.Gain_10v, GainValue.Gain_2v };
            AvailableFilterValues = new uint[0];
        }

        public override FrontEndType FrontEndType => FrontEndType.Potentiostat_Out;
        public override string GetInputName() => "Applied potential";
        public override GUID_ID.MyGuid GUIDForClass() => HardwareChannelManager.GuidForType(FrontEndType.eCorderOutPut);
        public override void UpdateOutPutFrontEnd() { }
        public override GainValue GetOutPutRange(bool ui) => OutPut_StimularSettings.GetStimSettings.GetParameters(QSStimulatorKey.Base_Range_OutPutRange).GetGain();
        public override void SetPotentiostatRange(GainValue range) => OutPut_StimularSettings.GetStimSettings.SetParameters(QSStimulatorKey.Base_Range_OutPutRange, range);
    }
}
