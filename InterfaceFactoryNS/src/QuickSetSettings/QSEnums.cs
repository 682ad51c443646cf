/*
 * Holds the quick-set enums: keys for stimulator, trigger, display, hardware, menu,
 * virtual-channel, XY and zoom window settings, plus small mode and option enums for charting,
 * delimiters, gain choice, output, start mode and time text.
 */
namespace InterfaceFactoryNS.QuickSetSettings
{
    public enum ChartSampleE
    {
        ScopeMode,
        GrowMode,
        FillMode
    }

    public enum DelimitersOption
    {
        TabE,
        CommaE,
        PointE
    }

    /// <summary>
    /// Passed to GetGainsDelegate as gWanted; that delegate reports an ECorder gain and a front-end
    /// byte through out parameters.
    /// </summary>
    public enum GainWanted
    {
        FrontEnd,
        ECorder,
        BOTH
    }

    public enum OutPutMode
    {
        Stimulator_ContinuouslyE,
        Stimulator_SetNumberE
    }

    /// <summary>
    /// The numbers are explicit: base keys run 1 to 10, range keys 11 and 12, pulse keys 13 and 14,
    /// then Stimulator_Type at 80 and potentiostat keys at 100 and 101. Changing a number changes
    /// which key any stored or compared integer value maps to.
    /// </summary>
    public enum QSStimulatorKey
    {
        /// <summary>
        /// Zero is UnSetOption here, as in the other key enums that use that name, so a default key
        /// value is unset.
        /// </summary>
        UnSetOption = 0,
        Base_StimulatorMode = 1,
        Base_StimulatoEnabled = 2,
        Base_MarkerChannel = 3,
        Base_OutPutMode = 4,
        Base_OutPut_NumberOfPulses = 5,
        Base_Start_WhenRecordingStarts = 6,
        Base_Start_Delay_MilSeconds = 7,
        Base_Range_OutPutRange = 8,
        Base_Range_AmplitudePercent = 9,
        Base_Range_BaseLinePercent = 10,
        Range_RangeType = 11,
        Range_FreqencyRateHZ = 12,
        Pulse_Duration = 13,
        Pulse_Interval = 14,
        Stimulator_Type = 80,
        PotentiostatOptions = 100,
        Potentiostat_Applied_Current_UI_Output = 101
    }

    /// <summary>
    /// Keys are numbered 1 to 15 with no gaps.
    /// </summary>
    public enum QSTriggerSettingsKey
    {
        UnSetOption = 0,
        TriggerMode = 1,
        TriggerChannelMode = 2,
        TriggerChannelThreshold = 3,
        TriggerMode_Start = 4,
        TriggerMode_End = 5,
        Trigger_Slope = 6,
        Time_InternalTimer = 7,
        Time_Start = 8,
        Time_End = 9,
        Stop_Cycling = 10,
        ExternalContactMode = 11,
        TriggerMarkerChannel = 12,
        SamplingMode = 13,
        SamplingSweepRuns = 14,
        SamplingDelayMilSecondsBetweenSweeps = 15
    }

    /// <summary>
    /// QS_XYWindowKey and QS_ZoomWindowKey share names and numbers but are distinct types, so a
    /// value of one needs a cast to become the other.
    /// </summary>
    public enum QS_XYWindowKey
    {
        BadOption = 0,
        ZoomWindow_LineType = 1,
        ZoomWindow_PointsOn = 2
    }

    public enum QS_ZoomWindowKey
    {
        BadOption = 0,
        ZoomWindow_LineType = 1,
        ZoomWindow_PointsOn = 2
    }

    /// <summary>
    /// 1024 is the single bit 2^10, so (flag &amp; KOptimization_NoUI_Update) != 0 detects it even
    /// in a combined value.
    /// </summary>
    public enum QuickFlags
    {
        kQuickNotSetOptionFlag = 0,
        KOptimization_NoUI_Update = 1024
    }

    /// <summary>
    /// Keys are numbered 1 to 17 with no gaps.
    /// </summary>
    public enum QuickSetDisplaySettingsKey
    {
        UnSetOption = 0,
        Time_Format = 1,
        Graticule_Color = 2,
        Time_AlwaysSeconds = 3,
        Time_DisplayDate = 4,
        Time_DisplayDateUTCE = 5,
        Graticule_Show = 6,
        Graticule_LineGraticule = 7,
        General_LinesBetweenBlocks = 8,
        General_ShowComments = 9,
        General_ShowComments_Line = 10,
        General_ShowComments_Labels = 11,
        Sampling_ChartScrollMode = 12,
        WaveformCursorLine_Enable = 13,
        WaveformCursorLine_Color = 14,
        WaveformCursorLine_Style = 15,
        Overlay_Line_Color = 16,
        Overlay_Line_Style = 17
    }

    /// <summary>
    /// Keys are grouped in number bands: core channel keys 1 to 11, IsoPod keys 100 and 101, C4D
    /// keys 149 to 155, ISO_Pod_Setting at 200, command keys 250 to 253 and potentiostat keys 300
    /// to 310.
    /// </summary>
    public enum QuickSetHardWareKey
    {
        UnSetOption = 0,
        PhysicalGainValueV2 = 1,
        SpeedIndexV2 = 2,
        FilterFreqValue = 3,
        InputCoupling = 4,
        MainsFilterEnabled = 5,
        DataInvertEnabled = 6,
        AntiAliasEnabled = 7,
        ACCouplingEnabled = 8,
        HardWareChannelEnabled = 9,
        UI_PhysicalGainValue = 10,
        UI_EnterSamplingDialog = 11,
        IsoPod_GainMultiplierValue = 100,
        IsoPod_GainStringIndex = 101,
        C4D_Version = 149,
        C4D_OffSetPercent = 150,
        C4D_OffSetRawValue = 151,
        C4D_HeadStageGainEnabled = 152,
        C4D_ExcitationFrequencyValue = 153,
        C4D_ExcitationAmplitudePercent = 154,
        C4D_ET128_ReferenceChannel = 155,
        ISO_Pod_Setting = 200,
        VirtualChannelCommand = 250,
        StimulatorCommand = 251,
        DisplaySettingsCommand = 252,
        ChannelSettingCommand = 253,
        Potentiostat_OperationMode_Mode = 300,
        Potentiostat_iRCompensationEnabled = 301,
        Potentiostat_iRCompensationAmount = 302,
        Potentiostat_iRCompensation_Test = 303,
        Potentiostat_StimBaselineApply = 304,
        Potentiostat_PotStat2OscEnable = 305,
        Potentiostat_HighStabilityEnabled = 306,
        Potentiostat_ER466SourceSelect = 307,
        Potentiostat_Version = 308,
        Potentiostat_PotStat165IntFB = 309,
        Potentiostat_PotStat467FourElectrodet = 310
    }

    public enum QuickSetMenuSettingsKey
    {
        UnSetOption = 0,
        Copy_CopyTimes = 1,
        Copy_CopyPages = 2,
        Copy_Header = 3,
        Copy_CopyTimesOption = 4,
        Copy_UTC_Time = 5,
        Copy_Delimiters_Option = 6
    }

    /// <summary>
    /// Passed to IDataMType.PerformAction to choose between reading and setting. ReadE is zero and
    /// so is the default.
    /// </summary>
    public enum QuickSetModeE
    {
        ReadE,
        SetE
    }

    public enum QuickSetVirtualChannelKey
    {
        /// <summary>
        /// Zero is BadOption here, like the window key enums, instead of UnSetOption.
        /// </summary>
        BadOption = 0,
        UnitsConvertionValue = 1,
        ChannelScaleValues = 2,
        ChannelHardWareScaleValues = 3
    }

    public enum StartModeE
    {
        Start_WhenRecordingStartsE,
        ManuallyStartE
    }

    /// <summary>
    /// Taken by OutPutInterfaceI.Analog_Update_StimulatorSettings; Default is zero.
    /// </summary>
    public enum StimulatorFlagsE
    {
        Default,
        StimulateNow
    }

    public enum StimulatorSourceType
    {
        FromImage,
        FromProc,
        FromChannel
    }

    public enum TimeTextOption
    {
        hourTimeE,
        LongTimeE,
        SecondsTimeE
    }
}
