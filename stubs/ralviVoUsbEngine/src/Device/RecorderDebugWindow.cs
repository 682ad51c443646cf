// Stand-in for the USB recorder engine's hardware debug window, for running here: the simulated recorder's state.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using HardWareSettings;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.QuickSetSettings;
using InterfaceFactoryNS.Settings;
using RalvivoCommon;
using ralviVoUsbEngine.Device.FrontEnds.Potentiostat;
using ralviVoUsbEngine.Sampling;

namespace ralviVoUsbEngine.Device
{
    /// <summary>
    /// Hardware Debug: the recorder, whether it samples, each input's front end, range and speed, the
    /// potentiostat if there is one, the stimulator and the digital port; read again twice a second.
    /// </summary>
    public class RecorderDebugWindow : Form
    {
        private readonly UsbDeviceInterface mDevice;
        private readonly SamplingEngine mSampling;
        private readonly StimulatorOutput mOutPut;
        private readonly DigitalPort mDigital;
        private readonly PotentiostatFrontEnd mPotentiostat;
        private readonly Label mState = new Label { Name = "StateLabel", Dock = DockStyle.Fill, Padding = new Padding(6), Font = new Font(FontFamily.GenericMonospace, 9) };
        private readonly Timer mTimer = new Timer { Interval = 500 };

        public RecorderDebugWindow(UsbDeviceInterface device, SamplingEngine sampling, StimulatorOutput outPut, DigitalPort digital, PotentiostatFrontEnd potentiostat)
        {
            mDevice = device;
            mSampling = sampling;
            mOutPut = outPut;
            mDigital = digital;
            mPotentiostat = potentiostat;
            Text = "Hardware Debug";
            ClientSize = new Size(620, 190);
            Controls.Add(mState);
            mTimer.Tick += (s, e) => ShowState();
            mTimer.Start();
            FormClosed += (s, e) => mTimer.Dispose();
            ShowState();
        }

        private static string Range(GainValue gain)
        {
            var info = GainNumInfo.FindGainInfo(gain);
            return (gain.GainDoubleValue() * GainNumInfo.PrefixScaleTable[(int)info.Unitprefix]).ToString(CultureInfo.InvariantCulture) + " " + info.GetUnitPrefixString() + "V";
        }

        private static string Bits(BitsClass bits) => Convert.ToString(bits.Value, 2).PadLeft(8, '0');

        private void ShowState()
        {
            var stim = mOutPut.Analog_StimulatorSettings();
            var lines = new List<string>
            {
                mDevice.DeviceHardwareDetails().BoxName + " at " + mDevice.ConnectedDevice?.USBDeivceAddress() + ", serial " + mDevice.SerialNumber,
                "Sampling: " + (mSampling.Sampling ? "yes" : "no")
            };
            for (int i = 0; i < UsbDeviceInterface.InputCount; i++)
            {
                var hChan = new HardwareClientChannelIndex(i);
                var settings = HardwareChannelManager.GetInputSettings(hChan) as HardWareChannelBaseSettings;
                lines.Add(mDevice.FrontendChannelName(hChan) + ": " + mDevice.GetChannelType(hChan) + (settings == null ? ", not set up" :
                    ", range " + Range(settings.GetUIGain()) + ", " + settings.Speed.SamplesPerSecond.ToString(CultureInfo.InvariantCulture) + " samples/s"));
            }
            if (mPotentiostat != null)
                lines.Add("Potentiostat: " + mPotentiostat.Mode + ", applied " + mPotentiostat.AppliedPotential.ToString("0.000", CultureInfo.InvariantCulture) + " V, high stability "
                    + (mPotentiostat.HighStability ? "on" : "off") + ", external input " + (mPotentiostat.ExternalInput ? "on" : "off")
                    + ", iR compensation " + (mPotentiostat.IRCompensation ? mPotentiostat.IRCompensationAmount.ToString() : "off"));
            lines.Add("Stimulator: " + (OutPut_StimularSettings.Helper_Stimulator_Enabled ? "on" : "off") + (mOutPut.Analog_Stimulator_Active() ? ", stimulating" : "")
                + ", " + OutPut_StimularSettings.Helper_Stimulator_StimulatorMode + ", range " + Range(stim.GetParameters(QSStimulatorKey.Base_Range_OutPutRange).GetGain())
                + ", baseline " + (stim.GetParameters(QSStimulatorKey.Base_Range_BaseLinePercent).GetFloat32() * 100).ToString("0.#", CultureInfo.InvariantCulture) + " %");
            lines.Add("Digital port: out " + Bits(mDigital.DigitalOutPut_CurrentState()) + ", in " + Bits(mDigital.DigitalInPut_GetCurrentValue()));
            string text = string.Join(Environment.NewLine, lines);
            if (mState.Text != text)
                mState.Text = text;
        }
    }
}
