// Stand-in for the USB recorder engine's front ends, analog output and digital port, for running here.
using System.Collections.Generic;
using System.Linq;
using HardWareSettings;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.HardWare;
using InterfaceFactoryNS.QuickSetSettings;
using InterfaceFactoryNS.Settings;
using RalvivoCommon;
using ralviVoUsbEngine.Device.FrontEnds.Potentiostat;

namespace ralviVoUsbEngine.Device
{
    /// <summary>Ranges and filters of the recorder's inputs (10 V to 20 mV) or of its analog output (10 V, 2 V).</summary>
    public class RecorderCapabilities : DriverCapabilities
    {
        private readonly FrontEndType mType;

        public RecorderCapabilities(FrontEndType type)
            : base(type == FrontEndType.eCorderOutPut ? GainValue.Gain_2v : new GainValue(14), GainValue.Gain_10v)
        {
            mType = type;
            Version = 1;
            AvailableFilterValues = type == FrontEndType.eCorderOutPut ? new uint[0] : new uint[] { 0, 10, 100, 1000 };
            AvailableGains = type == FrontEndType.eCorderOutPut
                ? new[] { GainValue.Gain_10v, GainValue.Gain_2v }
                : Enumerable.Range(5, 10).Select(i => new GainValue(i)).ToArray();
        }

        public override FrontEndType FrontEndType => mType;
        public override string GetInputName() => mType == FrontEndType.eCorderOutPut ? "Output" : "Input";
        public override GUID_ID.MyGuid GUIDForClass() => HardwareChannelManager.GuidForType(mType);
        public override void UpdateOutPutFrontEnd() { }
    }

    /// <summary>
    /// The stimulator output; it keeps what it is told, there is no real output here. On the recorder with a
    /// potentiostat it drives the potentiostat's applied potential, which takes each level it is sent.
    /// </summary>
    public class StimulatorOutput : OutPutInterfaceI
    {
        private readonly DriverCapabilities mCapabilities;
        private readonly PotentiostatFrontEnd mPotentiostat;
        private bool mActive;

        public StimulatorOutput(PotentiostatFrontEnd potentiostat = null)
        {
            mPotentiostat = potentiostat;
            mCapabilities = potentiostat == null ? (DriverCapabilities)new RecorderCapabilities(FrontEndType.eCorderOutPut) : new PotentiostatOutPut();
        }

        public List<GainValue> Analog_OutPut_Gains() => mCapabilities.AvailableGains.ToList();
        public OutPut_StimularSettings Analog_StimulatorSettings() => OutPut_StimularSettings.GetStimSettings;

        public bool Analog_OutPut_Update_VoltageAndGain()
        {
            mPotentiostat?.Apply(OutPut_StimularSettings.GetStimSettings);
            return true;
        }

        public void Analog_Update_StimulatorSettings(StimulatorFlagsE flag)
        {
            mActive = flag == StimulatorFlagsE.StimulateNow;
            mPotentiostat?.Apply(OutPut_StimularSettings.GetStimSettings);
        }

        public bool Analog_Stimulator_Active() => mActive;
        public void Analog_Stimulator_Update_RealTime() { }
        public void UpdateFrontEnd() { }
        public DriverCapabilitiesI GetOutPut_DriverCapabilities(HardwareClientChannelIndex hChan) => mCapabilities;
    }

    /// <summary>Eight digital outputs and eight inputs (bit 7 is the external trigger); nothing drives the inputs.</summary>
    public class DigitalPort : DigitalInterfaceI
    {
        private BitsClass mOutPut = new BitsClass();

        public BitsClass DigitalOutPut_CurrentState() => (BitsClass)mOutPut.Clone();
        public void DigitalOutPut_SetBitState(BitsClass bits) => mOutPut = (BitsClass)bits.Clone();
        public BitsClass DigitalInPut_GetCurrentValue() => new BitsClass(0);
        public bool ContactPowerEnabled(bool contactClosureMode) => true;

        public DigitalInputStatus DigitalInPut_GetCurrentConfiguration()
        {
            var status = new DigitalInputStatus { NumOfDigInBits = 8, DigitalInMask = 0xFF, ExtTrigBit = 7 };
            for (int i = 0; i < 8; i++)
                status.PinType[i] = i == 7 ? BitSource.ExtTrig : BitSource.DigInput;
            return status;
        }
    }
}
