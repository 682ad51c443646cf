/*
 * Dialog for one potentiostat input channel: it shows a live rolling chart of the input and edits
 * the channel's potentiostat settings, which are cell, operating mode, applied potential, iR
 * compensation and a few model-specific options. SetUp runs once from the constructors: it reads
 * the device version and startup baseline, builds the front-end panel in UpdateDialog, fills the
 * controls and then starts sampling. Every control handler writes a QuickSet parameter and calls
 * UpdateHardWare, which pushes the change to the device and then rebuilds the potentiostat
 * controls through PotentiostatUpdate. The three setup flags stop that rebuild from firing the
 * handlers again, so it cannot write values back or recurse. Cancel plays back the saved hardware
 * settings, and closing restores the startup baseline unless the baseline-apply setting is on.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using ManagementLayerNS.UserInterface.Controls;
using ManagementLayerNS.Channel_Management;
using ManagementLayerNS.UserInterface.ChannelPannel;
using InterfaceFactoryNS;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.QuickSetSettings;
using QuickSetSettings = InterfaceFactoryNS.QuickSetSettings;
using RalvivoCommon;
using ralviVoUsbEngine.Device;
using ralviVoUsbEngine.Device.FrontEnds.Potentiostat;
using HardWareSettings;
using System.Linq;
using DataStore;


namespace ManagementLayerNS.UserInterface.HardWareDialogs.InputAmplifier
{
  public partial class Potentiostat_InputAmplifier : InputAmplifierBase
  {
    #region properties

    /// <summary>
    /// Raised by SetModeCellOptions while it checks radio buttons from the stored mode, so that
    /// SaveStates ignores the CheckedChanged events this causes.
    /// </summary>
    private bool setUpMode = false;
    /// <summary>
    /// Raised by AppliedPotentialSetUp so the baseline checkbox, range combo and slider callback
    /// skip their handlers while they are being filled.
    /// </summary>
    private bool setUpAPMode = false;
    /// <summary>
    /// Raised by SetUpiRCom so the iR checkboxes and slider callback skip their handlers while they
    /// are being filled.
    /// </summary>
    private bool setUpiRComSetup = false;
    public OutPut_StimularSettings StimularSettings
    {
      get;
      set;
    }

    /// <summary>
    /// Front-end control hosted in FrontEndPanel, recreated by each UpdateDialog; the iR range
    /// helpers read its gain, so they need UpdateDialog to have run first.
    /// </summary>
    private InputAmp_Potentiostat mInputAmp_Potentiostat
    {
      get;
      set;
    }

    /// <summary>
    /// Output gains in the order the range combo lists their names, so a combo index selects the
    /// matching gain.
    /// </summary>
    private List<GainValue> mGainsAP = null;
    /// <summary>
    /// Baseline fraction captured in SetUp; SavingCurrentState puts it back when the applied
    /// potential is not to be kept.
    /// </summary>
    private float Base_Range_BaseLinePercent_StartUp
    {
      get;
      set;
    }

    /// <summary>
    /// Device version byte from PotentiostatCapabilities, compared as a PotentiostatVersion by the
    /// IsER466, IsER467 and IsEA165 checks.
    /// </summary>
    private byte Version
    {
      get;
      set;
    }
    #endregion properties

    #region constructor

    /// <summary>
    /// Looked up again on each call for the current mHardwareChan rather than cached.
    /// </summary>
    private PotentiostatSetting GetPotSettings()
    {
      return PotentiostatSetting.Settings(mHardwareChan);
    }
    public Potentiostat_InputAmplifier(IManagementObjectCollection storage) : base(storage)
    {
      InitializeComponent();

      simpleChannelPannel1.UpdateDisplayMode(DisplayModeE.InputAmplifierE);

      StimularSettings = ObjectFactoryBank.CreateInstance(InterfaceFactoryNS.QuickSetSettings.GUID_ID.Guid_StimulatorOutPutSettings) as OutPut_StimularSettings;

    }


    /// <summary>
    /// Opens straight on a hardware channel and shows the default record.
    /// </summary>
    public Potentiostat_InputAmplifier(IManagementObjectCollection storage, HardwareClientChannelIndex hardChan) : this(storage)
    {
      mHardwareChan = hardChan;
      SetUp(RecordVChannelIndex.Default);
    }

    public Potentiostat_InputAmplifier(IManagementObjectCollection storage, VirtualChannelIndex openFromChannel) : this(storage)
    {
      // Builds an index into the default-settings record for the virtual channel, so the hardware
      // channel comes from that channel's stored settings.
      RecordVChannelIndex recIndex = new RecordVChannelIndex(RecordIndex.DefaultSettingsRecord, openFromChannel, 0);

      DebugAssertError.Assert(mManagementObject.StoragetLayer.GetDefaultSettingsChannel(recIndex.Channel) != null, "Assert()");

      mHardwareChan = mManagementObject.StoragetLayer.GetDefaultSettingsChannel(recIndex.Channel).HardWareChannelNumber;
      var cq = mManagementObject.IeCorderLayer.HardWareSelector.GetDeviceInterface().HardwareCapabilitiesInterface.GetDriverCapabilities(mHardwareChan);

      SetUp(recIndex);
    }


    #endregion constructor

    #region set up

    private void SetUp(RecordVChannelIndex rChan)
    {
      // The cast assumes this channel's driver reports PotentiostatCapabilities; caps is used
      // without a null check.
      PotentiostatCapabilities caps = mManagementObject.IeCorderLayer.HardWareSelector.GetDeviceInterface().HardwareCapabilitiesInterface.GetDriverCapabilities(mHardwareChan) as PotentiostatCapabilities;

      Version = caps.Version;
      Base_Range_BaseLinePercent_StartUp = StimularSettings.GetParameters(QuickSetSettings.QSStimulatorKey.Base_Range_BaseLinePercent, false);

      mChannelCoordinator = new ChannelCoordinator(mManagementObject, RecordIndex.DefaultSettingsRecord);
      mHardWareChannelArray = mChannelCoordinator.GetActiveHardWareChannels(); // the active input channels

      simpleChannelPannel1.UpdateChannelState(null, mManagementObject, new VirtualUnits(), rChan, null, DisplayModeE.InputAmplifierE);
      simpleChannelPannel1.SetUpNewGraphForInputAmplifier();
      simpleChannelPannel1.HideControlPannel();

      // UpdateDialog must run before PotentiostatUpdate, because it creates
      // mInputAmp_Potentiostat, which the iR range calculation reads.
      UpdateCompressionRate(mCompressionRate);
      // set up
      UpdateDialog();

      SetupUnits();

      // SetUpItems already ends in UpdateHardWare, which refreshes the potentiostat controls when
      // the device is online; the direct PotentiostatUpdate call below also covers the offline
      // case.
      SetUpItems();
      PotentiostatUpdate();

      StartSampling();
    }

    /// <summary>
    /// ER470 counts as ER466 here, so the external-input option is offered for ER466, ER470 and
    /// ER467.
    /// </summary>
    private bool IsER466()
    {
      PotentiostatVersion version = (PotentiostatVersion)Version;
      return (version == PotentiostatVersion.ER466 || version == PotentiostatVersion.ER470);
    }

    private bool IsER467()
    {
      return ((PotentiostatVersion)Version == PotentiostatVersion.ER467);
    }

    private bool IsEA165()
    {
      return ((PotentiostatVersion)Version == PotentiostatVersion.EA165);
    }
    
    private void SetUpItems()
    {

      highStabCheckBox.Checked = GetPotSettings().GetParameters(QuickSetSettings.QuickSetHardWareKey.Potentiostat_HighStabilityEnabled);

      extInputCheckBox.Checked = GetPotSettings().GetParameters(QuickSetSettings.QuickSetHardWareKey.Potentiostat_ER466SourceSelect);
      extInputCheckBox.Enabled = IsER466() || IsER467();

      // Four-electrode is shown only on ER467; its handler is wired to Click, so setting Checked
      // here does not write the setting back.
      checkBoxFourElectrode.Visible = IsER467();
      checkBoxFourElectrode.Checked = GetPotSettings().GetParameters(QuickSetSettings.QuickSetHardWareKey.Potentiostat_PotStat467FourElectrodet);

      UpdateHardWare(UpdateCodes.SettingHaveChanged);
    }

    public override void SetupUnits()
    {
      IVirtualUnits u = new VirtualUnits();
      IHardwareUnits h = mManagementObject.IeCorderLayer.HardWareSelector.GetDeviceInterface().HardwareCapabilitiesInterface.ChannelHardWareUnits(mHardwareChan);

      u.BaseUnits = h;
      simpleChannelPannel1.ChannelUnits = u;
    }

    #endregion set up

    #region potentiostat

    /// <summary>
    /// Rebuilds the front-end controls, then the cell/mode radios, the applied-potential group and
    /// the iR group, all from the stored settings.
    /// </summary>
    private void PotentiostatUpdate()
    {
      if (mInputAmp_Potentiostat != null)
      {
        mInputAmp_Potentiostat.UpdateControls();
      }

      SetModeCellOptions();
      AppliedPotentialSetUp();
      SetUpiRCom();
    }

    #endregion potentiostat

    #region control actions

    private void HighStabCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      GetPotSettings().SetParameters(QuickSetSettings.QuickSetHardWareKey.Potentiostat_HighStabilityEnabled, highStabCheckBox.Checked);
      UpdateHardWare(UpdateCodes.SettingHaveChanged);
    }
    private void extInputCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      GetPotSettings().SetParameters(QuickSetSettings.QuickSetHardWareKey.Potentiostat_ER466SourceSelect, extInputCheckBox.Checked);
      UpdateHardWare(UpdateCodes.SettingHaveChanged);
    }

    private void UpdateGraph()
    {
      UpdateChartWithData();
    }

    
    public override void StartSamplingUI()
    {
      StartStopButton.Image = global::ManagementLayerNS.Properties.Resources.PauseRecording;
    }

    public override void StopSamplingUI()
    {
      StartStopButton.Image = global::ManagementLayerNS.Properties.Resources.PlayLeft;
    }

    /// <summary>
    /// Sampling is paused while the front-end panel is replaced and restarted afterwards only if it
    /// was running on entry.
    /// </summary>
    public override void UpdateDialog()
    {
     
      // used when saving controls for playback correctly
      SaveSettings();

      bool restartSampling = mSampling;

      if (mSampling)
      {
        StopSampling();
      }

      InputName.Text = "Input:" + (mHardwareChan.Value + 1).ToString();


      if (mEDAQDevice != null)
      {
        var cap = mEDAQDevice.HardwareCapabilitiesInterface.GetChannelType(mHardwareChan);
      }

      FrontEndPanel.Controls.Clear();

        // The new front end is given UpdateHardWare as its callback, so its changes take the same
        // path as this dialog's own handlers.
        mInputAmp_Potentiostat = new InputAmp_Potentiostat(mEDAQDevice, mHardwareChan, UpdateHardWare, mManagementObject);
        FrontEndPanel.Controls.Add(mInputAmp_Potentiostat);
      

      int numInputs = mEDAQDevice.HardwareCapabilitiesInterface.InputAnalogCount();
      
      // The navigation buttons are disabled at the first and last active hardware channels.
      GoLeftButton.Enabled = !mHardWareChannelArray.FirstHardWareChannel(mHardwareChan);
      GoRightButton.Enabled = !mHardWareChannelArray.LastHardWareChannel(mHardwareChan);

      if (restartSampling)
      {
        StartSampling();
      }
     
    }

    /// <summary>
    /// Cancel reverts the hardware to the settings the coordinator saved.
    /// </summary>
    private void MyCancelButton_Click(object sender, EventArgs e)
    {
      Close();

      // revert
      if (mChannelCoordinator != null)
      {
        mChannelCoordinator.PlayBackHardWareSettings();
      }
    }

    private void OKButton_Click(object sender, EventArgs e)
    {
      Close();
      DialogResult = DialogResult.OK;
      OK_Clicked_ApplyChanges();
    }

    /// <summary>
    /// Unless the baseline-apply setting is on, the startup baseline fraction is restored and sent
    /// to the analog output, so the applied potential tried in the dialog does not persist.
    /// </summary>
    protected override void SavingCurrentState()
    {
      if ((bool)GetPotSettings().GetParameters(QuickSetSettings.QuickSetHardWareKey.Potentiostat_StimBaselineApply) == false)
      {
        StimularSettings.SetParameters(QuickSetSettings.QSStimulatorKey.Base_Range_BaseLinePercent, Base_Range_BaseLinePercent_StartUp);
        mEDAQDevice.AnalogOutputInterface.Analog_OutPut_Update_VoltageAndGain();
      }
    }

    public override IVirtualUnits GetChannelUnits()
    {
      if (simpleChannelPannel1 != null && simpleChannelPannel1.ChannelUnits != null)
      {
        return simpleChannelPannel1.ChannelUnits;
      }

      return null;
    }

    public override void UpdateChartWithData()
    {
      System.Windows.Forms.DataVisualization.Charting.Chart chart = simpleChannelPannel1.GetChart();

      // The reading label is updated only when the buffer holds data; the chart is still redrawn
      // when it is empty.
      if (!mDataBuffer.IsEmpty)
      {
        UpdatedCurrentValue(mDataBuffer.Peak(), currentValueLabel, CurrentInPutGain, null);
      }

      string name;
      float numberOfSecondsInScreen;
      long compressionRate = base.GetCompressionSampleRateRate(mCompressionRate, out name, out numberOfSecondsInScreen); //  must come after all the setting up otherwise it can be wrong 
      simpleChannelPannel1.AddDataRollingChart(mDataBuffer, compressionRate, GetChannelUnits());
      simpleChannelPannel1.ScaleGraphForInputAmplifier(chart, GetChannelUnits());
    }


    private void StartStopButton_Click(object sender, EventArgs e)
    {
      if (!mSampling)
      {
        StartSampling();
      }
      else
      {
        StopSampling();
      }
    }


    /// <summary>
    /// With the buttons disabled at the two end rates, C16_1 and C1_16, a click cannot step past
    /// either end; the label shows the rate's name.
    /// </summary>
    public override void UpdateCompressionRate(CompressionRateE Current)
    {
      // Only need up/down because the compresison rate range is so small
      CompressionRateUpButton.Enabled = !(Current == CompressionRateE.C16_1);
      CompressionRateDownButton.Enabled = !(Current == CompressionRateE.C1_16);

      string name = "";
      float numberOfSecondsInScreen;
      GetCompressionSampleRateRate(Current, out name, out numberOfSecondsInScreen);
      ScaleLabel.Text = name;
    }

    protected override void OnFormClosing(FormClosingEventArgs e)
    {
      if (mSampling) // compressioin causes nasty recursion
      {
        StopSampling();
      }

      base.OnFormClosing(e);
    }


    private void CompressionRateDownButton_Click(object sender, EventArgs e)
    {
      CompressionRateDownButtonClick();
    }

    private void CompressionRateUpButton_Click(object sender, EventArgs e)
    {
      mCompressionRate = SetCompressionRate(mCompressionRate, false);
    }


    private void GoLeftButton_Click(object sender, EventArgs e)
    {
      GoLeftEvent();
    }

    private void GoRightButton_Click(object sender, EventArgs e)
    {
      GoRightEvent();
    }

    #endregion control actions

    #region hardware Update

    /// <summary>
    /// Any pod start or stop is treated as an input-amplifier change; the method always returns
    /// true.
    /// </summary>
    private bool EcorderCallBackForPod(bool start)
    {
      UpdateHardWare(UpdateCodes.InputAmpSettingChanged);

      return true;
    }


    /// <summary>
    /// ForceStartStop first passes 0 through the iR slider path, so the compensation amount is
    /// stored as raw 0, and then continues as an ordinary InputAmpSettingChanged.
    /// </summary>
    protected override UpdateReturnCodes UpdateHardWare(UpdateCodes updateCodes)
    {
      if (updateCodes == UpdateCodes.ForceStartStop)
      {
        iR_ValueChangedCallBack(0);
        updateCodes = UpdateCodes.InputAmpSettingChanged;
      }
      UpdateReturnCodes returnCode = base.UpdateHardWare(updateCodes);

      // When the device is offline the potentiostat controls are left as they are.
      if (returnCode != UpdateReturnCodes.Offline)
      {
        PotentiostatUpdate();
      }
      return returnCode;
    }

    #endregion hardware Update

    #region cell settings

    /// <summary>
    /// One stored PotentiostatMode holds both the cell choice and the operating mode, so each radio
    /// group is set from it on its own; an unmatched value only raises a debug assertion.
    /// </summary>
    private void SetModeCellOptions()
    {
      setUpMode = true;

      PotentiostatMode mode = (PotentiostatMode)GetPotSettings().GetParameters(QuickSetSettings.QuickSetHardWareKey.Potentiostat_OperationMode_Mode).GetENUM();

      if (PotentiostatSetting.IsStandby(mode))
      {
        standRadioButton.Checked = true;
      }

      else if (PotentiostatSetting.IsDummy(mode))
      {
        dummyRadioButton.Checked = true;
      }

      else if (PotentiostatSetting.IsReal(mode))
      {
        realRadioButton.Checked = true;
      }

      else
      {
        DebugAssertError.Assert0("Assert0()");
      }

      if (PotentiostatSetting.IsPot(mode))
      {
        potentiostatRadioButton.Checked = true;
      }

      else if (PotentiostatSetting.IsGalv(mode))
      {
        galvanostatRadioButton.Checked = true;
      }

      else if (PotentiostatSetting.IsZra(mode))
      {
        ZRA_RadioButton.Checked = true;
      }

      else if (PotentiostatSetting.IsHighZ(mode))
      {
        HighZRadioButton.Checked = true;
      }

      else
      {
        DebugAssertError.Assert0("Assert0()");
      }

      setUpMode = false;
    }

    /// <summary>
    /// Rebuilds the mode from the two radio groups with FindMode; a group with nothing checked
    /// gives -1 for that part.
    /// </summary>
    private void SaveStates()
    {
      if (setUpMode == true)
      {
        return;
      }
      HardWareChannelBaseSettings set = GetPotSettings();
      int oldMode = set.GetParameters(QuickSetSettings.QuickSetHardWareKey.Potentiostat_OperationMode_Mode).GetENUM();

      WhichCell cell = (WhichCell)(-1);

      if (standRadioButton.Checked)
      {
        cell = WhichCell.StandBy;
      }
      else if (dummyRadioButton.Checked)
      {
        cell = WhichCell.Dummy;
      }
      else if (realRadioButton.Checked)
      {
        cell = WhichCell.Real;
      }

      WhichMode mode = (WhichMode)(-1);

      if (potentiostatRadioButton.Checked)
      {
        mode = WhichMode.Pot;
      }
      else if (galvanostatRadioButton.Checked)
      {
        mode = WhichMode.Galv;
      }
      else if (ZRA_RadioButton.Checked)
      {
        mode = WhichMode.Zra;
      }
      else if (HighZRadioButton.Checked)
      {
        mode = WhichMode.HighZ;
      }

      PotentiostatMode newMode = PotentiostatSetting.FindMode(cell, mode);

      // Writing and updating only when the combined mode differs keeps repeated CheckedChanged
      // events from one click from re-sending an unchanged mode.
      if (oldMode != (int)newMode)
      {
        set.SetParameters(QuickSetSettings.QuickSetHardWareKey.Potentiostat_OperationMode_Mode, newMode, QuickSetSettings.QuickFlags.kQuickNotSetOptionFlag);

        UpdateHardWare(UpdateCodes.InputAmpSettingChanged);
      }
    }

    private void modeChanged_CheckedChanged(object sender, EventArgs e)
    {
      SaveStates();
    }

    private void cellChanged_CheckedChanged(object sender, EventArgs e)
    {
      SaveStates();
    }

    #endregion cell settings

    #region applied current

    private void BaseLine_Set_CheckBox_CheckedChanged(object sender, EventArgs e)
    {
      if (setUpAPMode)
      {
        return;
      }

      GetPotSettings().SetParameters(QuickSetSettings.QuickSetHardWareKey.Potentiostat_StimBaselineApply, BaseLine_Set_CheckBox.Checked);

      UpdateHardWare(UpdateCodes.InputAmpSettingChanged);
    }

    /// <summary>
    /// Read on each access from the first stimulator output channel; the as-cast yields null if
    /// that driver is not a potentiostat output.
    /// </summary>
    private PotentiostatOutPutCapabilities potCapabilities
    {
      get
      {
        return mEDAQDevice.AnalogOutputInterface.GetOutPut_DriverCapabilities(HardwareClientChannelIndex.StimulatorFirstChannel) as PotentiostatOutPutCapabilities;
      }
    }

    private void AppliedPotentialSetUp()
    {
      setUpAPMode = true;
      HardWareChannelBaseSettings s = GetPotSettings();
      PotentiostatMode mode = (PotentiostatMode)GetPotSettings().GetParameters(QuickSetSettings.QuickSetHardWareKey.Potentiostat_OperationMode_Mode).GetENUM();

      // Standby, High Z and ZRA apply no potential: the group is disabled and the baseline
      // fraction is set to 0.
      if (PotentiostatSetting.IsStandby(mode) || PotentiostatSetting.IsHighZ(mode) || PotentiostatSetting.IsZra(mode))
      {
        AppliedPotentialGroupBox.Enabled = false;
        StimularSettings.SetParameters(QuickSetSettings.QSStimulatorKey.Base_Range_BaseLinePercent, 0f);
        setUpAPMode = false;
        return;
      }

      AppliedPotentialGroupBox.Enabled = true;

      BaseLine_Set_CheckBox.Checked = GetPotSettings().GetParameters(QuickSetSettings.QuickSetHardWareKey.Potentiostat_StimBaselineApply);
      AppliedPotentialGroupBox.Text = "Applied potential";
      appliedPotCbox.Items.Clear();
      PotentiostatOutPutCapabilities c = potCapabilities;
      DebugAssertError.Assert(c != null, "Assert()");

      if (c != null)
      {
        mGainsAP = c.AvailableGains.ToList();
        CurrentInPutGain = c.GetOutPutRange(true);
        int n = -1;
        int i = 0;

        // Gain names and mGainsAP are walked in parallel, so n ends at the index whose gain equals
        // the current output range.
        foreach (var O in c.GetAvailableGainsNames())
        {
          appliedPotCbox.Items.Add(O);
          if (CurrentInPutGain == mGainsAP[i])
          {
            n = i;
          }
          i++;
        }

        if (n >= 0)
        {
          appliedPotCbox.SelectedIndex = n;
        }

        else
        {
          DebugAssertError.Assert0("Assert0()");
        }

        // The stimulator is switched on whenever the mode applies a potential.
        StimularSettings.SetParameters(QuickSetSettings.QSStimulatorKey.Base_StimulatoEnabled, true);


        // The stored baseline is a fraction of the range, so the slider value is fraction times V:
        // 0.25 with V = 2 shows 0.5, and the slider spans -V to V in steps of V/10.
        ralviVoGains.GetslideValue(mGainsAP[n], out float t, out float V);
        float R= StimularSettings.GetParameters(QuickSetSettings.QSStimulatorKey.Base_Range_BaseLinePercent) * V;
        appliedPot_SliderAndTextField.SetUp("Range",R  , -V, V, BaseLine_ValueChangedCallBack, V / 10, t);

      }

      setUpAPMode = false;
    }

    /// <summary>
    /// Turns a slider value back into a fraction of the current output range: 0.5 on a range of 2
    /// stores 0.25.
    /// </summary>
    public void BaseLine_ValueChangedCallBack(float newValue)
    {
      if (setUpAPMode)
      {
        return;
      }
      float totalRange_V = (float)potCapabilities.GetOutPutRange(true).GainDoubleValue();

      StimularSettings.SetParameters(QuickSetSettings.QSStimulatorKey.Base_Range_BaseLinePercent, newValue / totalRange_V);
      UpdateHardWare(UpdateCodes.SettingHaveChanged);
    }


    private void appliedPotCbox_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (setUpAPMode)
      {
        return;
      }

      // A new range resets the baseline fraction to 0, so the old fraction is not reapplied on the
      // new scale before the controls are rebuilt for that range.
      CurrentInPutGain = mGainsAP[appliedPotCbox.SelectedIndex];
      potCapabilities.SetPotentiostatRange(CurrentInPutGain);

      StimularSettings.SetParameters(QuickSetSettings.QSStimulatorKey.Base_Range_BaseLinePercent, 0f);
      AppliedPotentialSetUp();
      UpdateHardWare(UpdateCodes.InputAmpSettingChanged);
    }

    #endregion applied current

    #region ircom

    private void SetUpiRCom()
    {
      setUpiRComSetup = true;

      HardWareChannelBaseSettings s = GetPotSettings();
      PotentiostatMode mode = (PotentiostatMode)GetPotSettings().GetParameters(QuickSetSettings.QuickSetHardWareKey.Potentiostat_OperationMode_Mode).GetENUM();

      // iR compensation exists only in potentiostat mode outside standby; in any other mode it is
      // switched off in the settings and the group is disabled.
      if (PotentiostatSetting.IsStandby(mode) || !PotentiostatSetting.IsPot(mode))
      {
        GetPotSettings().SetParameters(QuickSetSettings.QuickSetHardWareKey.Potentiostat_iRCompensationEnabled, false);
        iRgroupBox.Enabled = false;
        return;
      }

      iRgroupBox.Enabled = true;

      TestCheckBox.Checked = GetPotSettings().GetParameters(QuickSetSettings.QuickSetHardWareKey.Potentiostat_iRCompensation_Test);
      iRCompensation.Checked = GetPotSettings().GetParameters(QuickSetSettings.QuickSetHardWareKey.Potentiostat_iRCompensationEnabled);

      if (iRCompensation.Checked)
      {
        bool pot = PotentiostatSetting.IsPot(mode);
        // The slider's maximum in ohms depends on the input gain now in use, so the same raw
        // amount means a different resistance after a gain change.
        float max = PotentiostatCapabilities.MaxiR_Range(mInputAmp_Potentiostat.Settings.GetGainValue(mHardwareChan));
        iR_SliderAndTextField2.Enabled = true;
        ushort raw = GetPotSettings().GetParameters(QuickSetSettings.QuickSetHardWareKey.Potentiostat_iRCompensationAmount).GetUInt16();
        float c = ohms(raw);
        iR_SliderAndTextField2.SetUp("", c, 0, max, iR_ValueChangedCallBack, (int)max / 10, 1f);
      }
      else
      {
        iR_SliderAndTextField2.Enabled = false;
      }

      setUpiRComSetup = false;
    }

    /// <summary>
    /// Scales a raw amount to ohms against maxRaw: raw 2000 with a maximum of 100 gives 50.
    /// </summary>
    private float ohms( ushort raw)
    {
      float max = PotentiostatCapabilities.MaxiR_Range(mInputAmp_Potentiostat.Settings.GetGainValue(mHardwareChan));

      return ((float)raw) * max / maxRaw;
    }

    /// <summary>
    /// The inverse of ohms, truncated to ushort: 50 with a maximum of 100 gives 2000.
    /// </summary>
    private ushort ohm2Raw(float value)
    {
      float max = PotentiostatCapabilities.MaxiR_Range(mInputAmp_Potentiostat.Settings.GetGainValue(mHardwareChan));
      return (ushort)(value * maxRaw / max);
    }

    /// <summary>
    /// Raw iR amount that corresponds to the full slider range.
    /// </summary>
    private const int maxRaw = 4000;

    /// <summary>
    /// The value arrives on the slider's 0..max scale set in SetUpiRCom and is stored as a raw
    /// amount.
    /// </summary>
    public void iR_ValueChangedCallBack(float newPercent)
    {
      if (setUpiRComSetup)
      {
        return;
      }
      ushort raw = ohm2Raw(newPercent);

      GetPotSettings().SetParameters(QuickSetSettings.QuickSetHardWareKey.Potentiostat_iRCompensationAmount, raw);

      SetUpiRCom();
      UpdateHardWare(UpdateCodes.SettingHaveChanged);
    }

    private void iRCompensation_CheckedChanged(object sender, EventArgs e)
    {
      if (setUpiRComSetup)
      {
        return;
      }
      GetPotSettings().SetParameters(QuickSetSettings.QuickSetHardWareKey.Potentiostat_iRCompensationEnabled, iRCompensation.Checked);

      SetUpiRCom();
      UpdateHardWare(UpdateCodes.SettingHaveChanged);
    }

    private void TestCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      if (setUpiRComSetup)
      {
        return;
      }
      GetPotSettings().SetParameters(QuickSetSettings.QuickSetHardWareKey.Potentiostat_iRCompensation_Test, TestCheckBox.Checked);
      UpdateHardWare(UpdateCodes.SettingHaveChanged);
    }
    #endregion ircom

    #region C4D Callback

    public void UpdateStatusD(Delegates_Status status, int percent)
    {
    }

    #endregion C4D Callback

    #region C4D

    /// <summary>
    /// Sampling is paused while the modal calibration window runs and resumed afterwards only if it
    /// was running before.
    /// </summary>
    private void CalibrateButton_Click(object sender, EventArgs e)
    {
      bool restartSampling = mSampling;
      if (mSampling)
      {
        StopSampling();
      }

    
      C4DZeroWindow window = new C4DZeroWindow(mHardwareChan, mEDAQDevice);
      window.ShowDialog();

      if (restartSampling)
      {
        StartSampling();
      }
    }
    #endregion C4D

    /// <summary>
    /// Click fires only on user action, so this runs when the user toggles the box and not when
    /// SetUpItems sets it.
    /// </summary>
    private void checkBoxFourElectrode_Click(object sender, EventArgs e)
    {
      GetPotSettings().SetParameters(QuickSetSettings.QuickSetHardWareKey.Potentiostat_PotStat467FourElectrodet, checkBoxFourElectrode.Checked);
      UpdateHardWare(UpdateCodes.SettingHaveChanged);
    }
  }
}
