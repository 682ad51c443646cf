/*
 * Defines the settings object for one input channel of each front-end kind; the C4D, potentiostat
 * and IsoPod classes add their default values under their keys in the constructor. Each class
 * registers a prototype with Factory from its static constructor, which the static Load call
 * triggers, and CreateInstance on that prototype builds the real object for the channel in args,
 * plus, for C4D, the version in args[1]. The GUIDs come from HardwareChannelManager.GuidForType of
 * the class's front-end type, and the saving GUID adds the channel to it.
 */
using System;
using HardWareSettings;
using InterfaceFactoryNS;
using InterfaceFactoryNS.HardWare;
using InterfaceFactoryNS.QuickSetSettings;
using InterfaceFactoryNS.Settings;
using RalvivoCommon;
using ralviVoUsbEngine.Device.FrontEnds.C4D;
using ralviVoUsbEngine.Device.FrontEnds.Potentiostat;

namespace HardWareInterface
{
    /// <summary>
    /// Settings of one input channel of a front end (HardwareChannelManager.SetTypeForChan builds it with the
    /// channel and the front end's version). The object id is the channel, and each channel saves under its
    /// own GUID so its block finds it again on load.
    /// </summary>
    public abstract class InputChannelSettings : HardWareChannelBaseSettings
    {
        protected InputChannelSettings(int chan) : base(chan) { }

        /// <summary>
        /// Each subclass picks its front-end type here, and both GUIDs follow from it.
        /// </summary>
        protected abstract FrontEndType FrontEnd { get; }

        public override GUID_ID.MyGuid GUIDForClass() => HardwareChannelManager.GuidForType(FrontEnd);

        public override GUID_ID.MyGuid GUIDForSavingClass() => GUIDForClassWithChannel(GUIDForClass());

        /// <summary>
        /// args[1] holds the front end's version; without it the version is 0, and a value above
        /// 255 makes Convert.ToByte throw.
        /// </summary>
        protected static byte Version(object[] args) => args.Length > 1 ? Convert.ToByte(args[1]) : (byte)0;
    }

    public class ECorderInputChannelSettings : InputChannelSettings, LoadMyConstructor
    {
        /// <summary>
        /// Calling Load runs the static constructor first, so the prototype is registered by the
        /// time it returns.
        /// </summary>
        public static bool Load() => true;
        static ECorderInputChannelSettings() { Factory.Register(new ECorderInputChannelSettings(ObjectValueNotUsed)); }
        public ECorderInputChannelSettings(int chan) : base(chan) { }
        protected override FrontEndType FrontEnd => FrontEndType.eCorderInput;
        public override IQuickSetBaseInterface CreateInstance(IQuickSetBaseInterface type, params object[] args)
            => new ECorderInputChannelSettings(Convert2HardwareIndex(args).Value);
    }

    public class C4DChannelSettings : InputChannelSettings, LoadMyConstructor
    {
        public static bool Load() => true;
        /// <summary>
        /// The prototype is built with version 0; real objects get their version through
        /// CreateInstance.
        /// </summary>
        static C4DChannelSettings() { Factory.Register(new C4DChannelSettings(ObjectValueNotUsed, 0)); }
        protected override FrontEndType FrontEnd => FrontEndType.C4DDevice;
        public override IQuickSetBaseInterface CreateInstance(IQuickSetBaseInterface type, params object[] args)
            => new C4DChannelSettings(Convert2HardwareIndex(args).Value, Version(args));

        public C4DChannelSettings(int chan, byte version) : base(chan)
        {
            mSettingsList.Add(new DataMType<byte>(version, QuickSetHardWareKey.C4D_Version));
            // The raw offset is derived from the version at 0 percent, so it matches the zero
            // percent stored next, which is why the version must be known at construction.
            mSettingsList.Add(new DataMType<ulong>(C4DFrontEndHelper.GetOffSetFromPercent(version, 0), QuickSetHardWareKey.C4D_OffSetRawValue));
            mSettingsList.Add(new DataMType<ulong>(0, QuickSetHardWareKey.C4D_OffSetPercent));
            // Excitation frequency in Hz; SerialInterface divides it by 1000 when sending, so
            // 300000 goes out as 300 kHz.
            mSettingsList.Add(new DataMType<float>(300000, QuickSetHardWareKey.C4D_ExcitationFrequencyValue));
            mSettingsList.Add(new DataMType<float>(50, QuickSetHardWareKey.C4D_ExcitationAmplitudePercent));
            mSettingsList.Add(new DataMType<bool>(false, QuickSetHardWareKey.C4D_HeadStageGainEnabled));
            // Sent to the detector only when it runs as an ET128 head, in place of amplitude and
            // head-stage gain.
            mSettingsList.Add(new DataMType<short>(0, QuickSetHardWareKey.C4D_ET128_ReferenceChannel));
        }
    }

    /// <summary>A potentiostat input; the input amplifier dialog reads it as the engine's PotentiostatSetting.</summary>
    public class PotentiostatChannelSettings : PotentiostatSetting, LoadMyConstructor
    {
        public static bool Load() => true;
        static PotentiostatChannelSettings() { Factory.Register(new PotentiostatChannelSettings(ObjectValueNotUsed)); }
        /// <summary>
        /// Derives from PotentiostatSetting rather than InputChannelSettings, so it repeats the
        /// GUID pattern itself with Potentiostat_In.
        /// </summary>
        public override GUID_ID.MyGuid GUIDForClass() => HardwareChannelManager.GuidForType(FrontEndType.Potentiostat_In);
        public override GUID_ID.MyGuid GUIDForSavingClass() => GUIDForClassWithChannel(GUIDForClass());
        public override IQuickSetBaseInterface CreateInstance(IQuickSetBaseInterface type, params object[] args)
            => new PotentiostatChannelSettings(Convert2HardwareIndex(args).Value);

        public PotentiostatChannelSettings(int chan) : base(chan)
        {
            // Starts in stand-by, with every switch below off and an iR compensation amount of 0.
            mSettingsList.Add(new DataMType<PotentiostatMode>(PotentiostatMode.StandByPot, QuickSetHardWareKey.Potentiostat_OperationMode_Mode));
            mSettingsList.Add(new DataMType<bool>(false, QuickSetHardWareKey.Potentiostat_iRCompensationEnabled));
            mSettingsList.Add(new DataMType<ushort>(0, QuickSetHardWareKey.Potentiostat_iRCompensationAmount));
            mSettingsList.Add(new DataMType<bool>(false, QuickSetHardWareKey.Potentiostat_iRCompensation_Test));
            mSettingsList.Add(new DataMType<bool>(false, QuickSetHardWareKey.Potentiostat_StimBaselineApply));
            mSettingsList.Add(new DataMType<bool>(false, QuickSetHardWareKey.Potentiostat_HighStabilityEnabled));
            mSettingsList.Add(new DataMType<bool>(false, QuickSetHardWareKey.Potentiostat_ER466SourceSelect));
            mSettingsList.Add(new DataMType<bool>(false, QuickSetHardWareKey.Potentiostat_PotStat467FourElectrodet));
        }
    }

    public class IsoPodChannelSettings : InputChannelSettings, LoadMyConstructor
    {
        public static bool Load() => true;
        static IsoPodChannelSettings() { Factory.Register(new IsoPodChannelSettings(ObjectValueNotUsed)); }
        protected override FrontEndType FrontEnd => FrontEndType.IsoPod;
        public override IQuickSetBaseInterface CreateInstance(IQuickSetBaseInterface type, params object[] args)
            => new IsoPodChannelSettings(Convert2HardwareIndex(args).Value);

        public IsoPodChannelSettings(int chan) : base(chan)
        {
            // Defaults to gain entry index 0.
            mSettingsList.Add(new DataMType<int>(0, QuickSetHardWareKey.IsoPod_GainStringIndex));
        }
    }
}
