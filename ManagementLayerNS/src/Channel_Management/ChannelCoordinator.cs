/*
 * Coordinates channel setup for one record. It reads virtual channel data from the record held by
 * the storage layer and maps it to hardware channels. It reads or writes per-channel hardware
 * settings (speed, gain range, filter, coupling, enable) through a settings object looked up by
 * each channel's front-end type. It builds views such as ChannelHardWareInformation and
 * ScopeTimeSettings for callers, and writes speed and gain changes back into the settings and the
 * default settings record. Hardware, global channel and application settings can be saved and
 * later replayed; each replay does nothing until its matching save has run.
 */
using DataStore.Utilitys;
using RalvivoCommon;
using HardWareInterface;
using InterfaceFactoryNS;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.HardWare;
using InterfaceFactoryNS.Interfaces;
using InterfaceFactoryNS.QuickSetSettings;
using InterfaceFactoryNS.QuickSetSettings.NeedWork;
using InterfaceFactoryNS.Settings;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace ManagementLayerNS.Channel_Management
{
    /// <summary>
    /// Bound to one record: the record index and record are fetched in the constructor, and so are
    /// the connection flag and a device interface. DeviceI, by contrast, asks for the device
    /// interface again on every use.
    /// </summary>
    public class ChannelCoordinator : ChannelCoordinatorI
    {
        private readonly IManagementObjectCollection mManagementObject;
        /// <summary>
        /// Device interface captured at construction; the save, speed and enable loops take their
        /// analog channel count from it rather than from DeviceI.
        /// </summary>
        private readonly DeviceInterfaceV2I mDeviceInterfaceI;
        private readonly IRecord mRecords;
        private readonly RecordIndex mRecordIndex;
        /// <summary>
        /// Cached result of GetRecordInfo; ReLoad sets it to null so the next read rebuilds it.
        /// </summary>
        protected ChannelSystemSetting mSystemInfo;
        private IHardWareSamplingTools mHardWareSamplingTools = null;


        /// <summary>
        /// One snapshot per hardware channel, filled by SaveHardWareSettingsOnOpening and replayed
        /// by PlayBackHardWareSettings; null until the first save.
        /// </summary>
        private Dictionary<HardwareClientChannelIndex, List<QuickSetCode<QuickSetHardWareKey>>> SavedState;
        /// <summary>
        /// Snapshot list produced by the global settings collection and handed back to it unchanged
        /// on playback.
        /// </summary>
        private List<Object> globalChannelSettings;
        /// <summary>
        /// Scope settings captured by SaveApplicationSettings; null until then, which makes
        /// playback a no-op.
        /// </summary>
        private List<ScopeSettings_QuickCode> ApplicationSettings;


        /// <summary>
        /// Queried from the layer on each access, so it follows whatever interface the layer
        /// currently returns.
        /// </summary>
        private DeviceInterfaceV2I DeviceI => mManagementObject.IeCorderLayer.DeviceInterfaceI();

        private IHardWareSamplingTools HardWareSamplingTools()
        {
            if (mHardWareSamplingTools == null)
            {
                // Created on first use so the device's maximum input rate is read only once; later
                // calls reuse this instance even if the device interface changes. Analysis mode
                // samples nothing, so every speed a file may hold is listed.
                SamplingI sampling = mManagementObject.IeCorderLayer.DeviceInterfaceI().SamplingInterface;
                mHardWareSamplingTools = new HardWareSamplingTools(sampling?.MaxSamplePerSecondsIn() ?? ECorderSpeed.SpeedFromIndex((short)(ECorderSpeed.NumSpeedIndexEntries() - 1)));
            }

            return mHardWareSamplingTools;
        }
        //=============================================================
        public bool HardWareIsConnected { get; protected set; }

        //=============================================================
        public string[] SpeedsSupportedAsAStringArray(HardWareDevicePortInfo hardWare)
        {
            // The list is built from the maximum speed cached in the sampling tools, so it covers
            // every speed up to that maximum.
            return ECorderSpeed.ArrayOfSpeedsSupportedAsStrings(HardWareSamplingTools().MaxHardwareSupportedSpeed);
        }

        //=============================================================
        public HardWareSettings.ChannelSettings Setting(HardwareClientChannelIndex hChan)
        {
            // Asks the current device for the channel's front-end type and returns the settings
            // object for that type; every per-channel read and write in this class goes through
            // it.
            return HardWareSettings.ChannelSettings.Settings(DeviceI.HardwareCapabilitiesInterface.GetChannelType(hChan));
        }

        //=============================================================
        public ChannelCoordinator(IManagementObjectCollection storage, RecordIndex record)
        {
            // The connection flag and the device interface are read once here and are not
            // refreshed by this class afterward.
            mManagementObject = storage;
            mRecordIndex = record;
            mRecords = mManagementObject.StoragetLayer.GetRecord(record);
            HardWareIsConnected = mManagementObject.IeCorderLayer.DeviceConnected();
            mDeviceInterfaceI = mManagementObject.IeCorderLayer.HardWareSelector.GetDeviceInterface();
        }

        //=============================================================
        public int TotalHardWareChannels
        {
            // Uses the interface captured at construction, not DeviceI.
            get { return mDeviceInterfaceI.HardwareCapabilitiesInterface.InputAnalogCount(); }
        }

        //=============================================================
        public CloverSamplingMode SamplingMode
        {
            // Reads and writes straight through to the master data store; nothing is cached here.
            get { return mManagementObject.StoragetLayer.GetMasterDataStore().SamplingMode; }
            set { mManagementObject.StoragetLayer.GetMasterDataStore().SamplingMode = value; }
        }

        public IGlobalChannelSettings GlobalChannelSettings(VirtualChannelIndex index)
        {
            return mManagementObject.StoragetLayer.GetMasterDataStore().GlobalSettingForChannels.ChannelGlobalSetting(index);
        }

        //==============================================================
        public VirtualChannelInformation GetChannelInfo(VirtualChannelIndex vChan)
        {
            VirtualChannelInformation ret = new VirtualChannelInformation();

            // Only an existing channel is opened; a missing one hits the assertion helper and the
            // method returns null instead of creating it.
            IVirtualChannelData data = mRecords.GetChannelInfo(vChan, ObjectCreationE.Open_ExistingE);
            if (data == null)
            {
                DebugAssertError.Assert0("Assert0()");

                return null;
            }

            ret.Enabled = data.ChannelActive;

            // The coordinator passes itself so the hardware part of the view can query this class
            // for the mapped channel.
            ret.SetUpHardwareChannel(this, data, vChan);

            ret.ChannelNumber = data.VirtualChannelNumber.Value;

            ret.VirutalUnits = data.ChannelUnits;

            return ret;
        }


        public ChannelHardWareInformation GetHardWareChannelInfo(HardwareClientChannelIndex hChan)
        {
            // Hardware channel data comes from the default settings record, not from this
            // coordinator's record; a missing entry asserts and returns null.
            IDataBlockManager hackInfo = mManagementObject.StoragetLayer.GetDefaultSettingsRecord().GetHardWareChannelData(hChan, ObjectCreationE.Open_ExistingE);

            if (hackInfo == null)
            {
                DebugAssertError.Assert0("Assert0()");

                return null;
            }

            DriverCapabilitiesI channelCapabilities = null;
            int hardwareAnalogChannelCount = 0;
            // With no device interface or no capabilities interface, capabilities stay null and
            // the count stays 0, so the fallback name is used and the range check below disables
            // the channel.
            if (mManagementObject.IeCorderLayer.HardWareSelector.GetDeviceInterface() != null && mManagementObject.IeCorderLayer.HardWareSelector.GetDeviceInterface().HardwareCapabilitiesInterface!=null)
            {
                channelCapabilities = mManagementObject.IeCorderLayer.HardWareSelector.GetDeviceInterface().HardwareCapabilitiesInterface.GetDriverCapabilities(hChan);
                hardwareAnalogChannelCount = mManagementObject.IeCorderLayer.HardWareSelector.GetDeviceInterface().HardwareCapabilitiesInterface.InputAnalogCount();
            }
            // The fallback name uses the raw channel value; the capability-based name uses the
            // value from ReturnZero2OneIndex.
            string hardWareChannelName = $"Input:{hChan.Value}";
            if (channelCapabilities != null)
            {
                hardWareChannelName = $"{channelCapabilities.GetInputName()}:{hChan.ReturnZero2OneIndex().Value}";
            }

            // Starts enabled with generic names; the branches below either fill in device details
            // or switch Enabled off.
            ChannelHardWareInformation ret = new ChannelHardWareInformation
            {
                HardWareChannelName = hardWareChannelName,
                HardWareChannel = hChan,
                ComputedInputName = "Input",
                UnitsName = hackInfo.HardwareUnits != null ? hackInfo.HardwareUnits.UnitsName : "V",
                Enabled = true
            };


            ret.HardWareChannel = hChan;

            //====================================================================

            if (HardWareIsConnected)
            {

                // Only channels below the device's analog input count get details; any other
                // channel, or any channel when no hardware is connected, comes back disabled.
                if (ret.HardWareChannel.Valid() && hChan.Value < hardwareAnalogChannelCount)
                {
                    HardWareDevicePortInfo deviceInfo = null;
                    // deviceInfo stays null when there are no running settings; it is only passed
                    // on to the speed list.
                    if (mManagementObject.IeCorderLayer != null && mManagementObject.IeCorderLayer.RunningSettings != null)
                    {
                        deviceInfo = mManagementObject.IeCorderLayer.HardWareSelector.GetDeviceInterface().ConnectedDevice;
                    }

                    HardWareSettings.ChannelSettings myChannelSetting = Setting(ret.HardWareChannel);

                    //=========
                    //get the selected index for the speed array

                    int speedIndex = -1;
                    double[] speedList = ECorderSpeed.ArrayOfSpeedsSupportedAsDouble(HardWareSamplingTools().MaxHardwareSupportedSpeed);
                    ECorderSpeed currentSpeed = myChannelSetting.GetSpeed(ret.HardWareChannel);
                    ECorderSpeed maxSpeedSupported = HardWareSamplingTools().MaxHardwareSupportedSpeed;
                    if (currentSpeed < HardWareSamplingTools().MaxHardwareSupportedSpeed)
                    {
                        maxSpeedSupported = currentSpeed;
                    }
                    else
                    {
                        myChannelSetting.SetSpeed(ret.HardWareChannel, maxSpeedSupported);
                    }

                    // Exact double match against the supported list; SpeedRateIndex stays -1 when
                    // the chosen speed is not listed.
                    for (int i = 0; i < speedList.Count(); ++i)
                    {
                        if (speedList[i] == maxSpeedSupported.SamplesPerSecond)
                        {
                            speedIndex = i;

                            break;
                        }
                    }

                    ret.SpeedRateIndex = speedIndex;
                    ret.SpeedSupported = SpeedsSupportedAsAStringArray(hardWare: deviceInfo);

                    //=========
                    //get the currentGainValue

                    int index;
                    // This call can also reset the channel's gain. The out index is int.MinValue
                    // when no listed gain matches or when the method returns before reading any
                    // gain list.
                    ret.RangeSupported = RangeSupportedAsAStringArray(ret.HardWareChannel, out index);
                    ret.RangeIndex = index;

                    ret.InputName = DeviceI.HardwareCapabilitiesInterface.FrontendChannelName(ret.HardWareChannel);
                    ret.FilterValue = myChannelSetting.GetFilterFreq(ret.HardWareChannel);
                    ret.CouplingMode = myChannelSetting.GetDiffInputMode(ret.HardWareChannel);
                    ret.FrontEndType = DeviceI.HardwareCapabilitiesInterface.GetChannelType(ret.HardWareChannel);

                    ret.InvertEnabled = myChannelSetting.InvertEnabled(ret.HardWareChannel);
                    ret.MainsFilter = myChannelSetting.MainsFilterEnabled(ret.HardWareChannel);
                }
                else
                    ret.Enabled = false;
            }
            else
                ret.Enabled = false;

            return ret;
        }

        // a snap shot of the channel range, offset, filters, input coupling
        public void SaveHardWareSettingsOnOpening()
        {
            // Replaces any earlier snapshot with one entry per analog input of the captured device
            // interface, keyed by channel index from 0; a new dictionary is made each time, so Add
            // never meets a duplicate key.
            SavedState = new Dictionary<HardwareClientChannelIndex, List<QuickSetCode<QuickSetHardWareKey>>>();
            int hardwareAnalogChannelCount = mDeviceInterfaceI.HardwareCapabilitiesInterface.InputAnalogCount();

            for (int i = 0; i < hardwareAnalogChannelCount; i++)
            {
                HardwareClientChannelIndex hChan = new HardwareClientChannelIndex(i);

                HardWareSettings.ChannelSettings setting = Setting(hChan);

                SavedState.Add(hChan, setting.GetCurrentState(hChan));
            }
        }

        public void SaveGlobalChannelSettings()
        {
            IGlobalSettings globCollection = mManagementObject.StoragetLayer.GetMasterDataStore().GlobalSettingForChannels;

            // Overwrites any earlier snapshot; PlayBackGlobalChannelSettings can replay it any
            // number of times.
            globalChannelSettings = globCollection.SaveChannelGlobalSetting();

        }

        public void PlayBackGlobalChannelSettings()
        {
            if (globalChannelSettings == null)
                return;

            mManagementObject.StoragetLayer.GetMasterDataStore().GlobalSettingForChannels.PlayBackSavedGlobalChannelSetting(globalChannelSettings);
        }
        
        public void SaveApplicationSettings()
        {
            // A new provider comes from the factory on both save and playback, so the snapshot
            // lives in ApplicationSettings rather than in a provider instance.
            IScopeQuickSetSettings SettingProvider = ObjectFactoryBank.CreateInstance(GUID_ID.Guid_ScopeSettings) as IScopeQuickSetSettings;

            ApplicationSettings = SettingProvider.GetCurrentState();


        }

        public void PlayBackApplicationSettings()
        {
            if (ApplicationSettings == null)
                return;

            IScopeQuickSetSettings SettingProvider = ObjectFactoryBank.CreateInstance(GUID_ID.Guid_ScopeSettings) as IScopeQuickSetSettings;

            SettingProvider.PlayBackState(ApplicationSettings);
        }

        // Restore the original range, offset, filters, input coupling settings
        public void PlayBackHardWareSettings()
        {
            // Does nothing if SaveHardWareSettingsOnOpening was never called.
            if (SavedState == null)
                return;

            foreach (KeyValuePair<HardwareClientChannelIndex, List<QuickSetCode<QuickSetHardWareKey>>> kp in SavedState)
            {
                // The settings object is looked up by the channel's front-end type at replay time,
                // not at save time.
                HardWareSettings.ChannelSettings setting = Setting(kp.Key);

                setting.ReplaySavedState(kp.Key, kp.Value);
            }
        }
        //===============================================================

        public bool SetSpeedAndTimeForAllChannels(ScopeTimeSettings settings)
        {
            // Only the parts the caller marked dirty are applied. The flags on the passed object
            // are then cleared, and the return value is true if either part was applied.
            bool dirty = false;

            if (settings.NumberOfSamplesDirty)
            {
                mManagementObject.RunningSettings.Recording4HowManySamples = settings.NumberOfSamples;

                dirty = true;
            }

            if (settings.SpeedIndexDirty)
            {
                dirty = true;

                int hardwareAnalogChannelCount = mDeviceInterfaceI.HardwareCapabilitiesInterface.InputAnalogCount();

                // The chosen speed also becomes the default scope speed held in
                // ScopeQuickSetSettings' static helper.
                ScopeQuickSetSettings.Helper_DefaultSpeed = new ECorderSpeed(settings.SpeedIndex);

                // Every analog input of the captured device gets the same speed, whether or not a
                // virtual channel uses it.
                for (int i = 0; i < hardwareAnalogChannelCount; i++)
                {
                    var hChan = new HardwareClientChannelIndex(i);



                    var speed = new ECorderSpeed(settings.SpeedIndex);

                    Setting(hChan).SetSpeed(hChan, speed);                               
                }


            }

            settings.ResetDirty(); // to default 

            return dirty;
        }

        public ScopeTimeSettings GetSpeedAndTimeForAllChannels()
        {
            HardWareDevicePortInfo deviceInfo = null;

            ScopeTimeSettings ret = new ScopeTimeSettings();

            if (mManagementObject.IeCorderLayer != null && mManagementObject.IeCorderLayer.HardWareSelector != null && mManagementObject.IeCorderLayer.RunningSettings != null)
            {
                deviceInfo = mManagementObject.IeCorderLayer.HardWareSelector.GetDeviceInterface()?.ConnectedDevice;
            }
            else
            {
                DebugAssertError.Assert0("No hardware connected !");
            }

            // With no device or an unknown device type, the result carries zero samples and no
            // speed list.
            if (deviceInfo == null || deviceInfo.mHardWare == HardWareDevicePortInfo.HardWareE.Unknown)
            {
                ret.NumberOfSamples = 0;

                return ret;
            }

            //==================== All Hardare Channels List all of the speed that contained by any device connect

            ret.SpeedString = SpeedsSupportedAsAStringArray(hardWare: deviceInfo);


            ret.SpeedList = ECorderSpeed.ArrayOfSpeedsSupportedAsDouble(HardWareSamplingTools().MaxHardwareSupportedSpeed);

            // The speed of AllChannel1 stands for all channels; null is returned if it has no
            // settings object, and SpeedIndex stays unchanged if that speed is not in the list.
            HardWareSettings.ChannelSettings setting = Setting(ret.AllChannel1);

            if (setting == null)
                return null;

            double currentSpeed = setting.GetSpeed(ret.AllChannel1).SamplesPerSecond;

            for (short i = 0; i < ret.SpeedList.Count(); i++)
            {
                if (ret.SpeedList[i] == currentSpeed)
                {
                    ret.SpeedIndex = i;

                    break;
                }
            }

            ret.NumberOfSamples = mManagementObject.RunningSettings.Recording4HowManySamples;

            // Clears the dirty flags so that SetSpeedAndTimeForAllChannels later applies only what
            // the caller changes afterwards.
            ret.ResetDirty();

            return ret;
        }

        //==============================================================
        // Helpers
        //==============================================================

        //==============================================================
        /// <returns>just the hardware channels enabled</returns>
        public IHardWareChannelArray GetActiveHardWareChannels()
        {
            // Groups active virtual channels under their hardware channel; SetChannelActive relies
            // on this through the per-hardware virtual channel count.
            IHardWareChannelArray hardWareChannels = new HardWareChannelArray();

            // Invalid channel indexes in the array are skipped; inactive channels are left out.
            IVirtualChannelArray vList = mRecords.GetArrayOfVirtualChannels();
            for (int count = 0; count < vList.VirtualChannelCount(); count++)
            {
                var vIndex = vList.GetChanAtIndex(count);

                if (vIndex.Valid())
                {
                    var data = mRecords.GetChannelInfo(vIndex, ObjectCreationE.Open_ExistingE);

                    DebugAssertError.Assert(data != null, "Assert()");

                    if (data.ChannelActive)
                    {
                        hardWareChannels.AddHardWareChannel(data.HardWareChannelNumber, vIndex);
                    }
                }
            }

            return hardWareChannels;
        }

        //==============================================================
        /// <summary>
        /// Select all of the channels, of the running Setting
        /// </summary>
        public SelectionV2C SelectAll(double start, double end)
        {
            SelectionV2C selected = null;

            IVirtualChannelArray vList = mRecords.GetArrayOfVirtualChannels();
            for (int count = 0; count < vList.VirtualChannelCount(); count++)
            {
                var vIndex = vList.GetChanAtIndex(count);

                if (vIndex.Valid())
                {
                    var rIndex = new RecordVChannelIndex(mRecordIndex, vIndex, 0);

                    if (selected == null)
                    {
                        // The first valid channel creates the selection with the range in seconds;
                        // later channels are added by index only. Returns null when no channel is
                        // valid.
                        selected = new SelectionV2C(new SelectionV2C(rIndex, start, end));
                    }
                    else
                    {
                        selected.AddSelection(vIndex);
                    }
                }
            }

            return selected;
        }
        //==============================================================
        public IVirtualChannelArray GetHardWareChannels()
        {
            // Taken from the default settings record, not from this coordinator's record.
            return mManagementObject.StoragetLayer.GetDefaultSettingsRecord().GetArrayOfHardWareChannels();
        }

        //==============================================================
        public void SetHardwareChannelForVChan(HardwareClientChannelIndex hwChan, VirtualChannelIndex vChan)
        {
            // Does nothing when the virtual channel does not exist; the cached record summary is
            // left as it is.
            IVirtualChannelData data = mRecords.GetChannelInfo(vChan, ObjectCreationE.Open_ExistingE);
            if (data != null)
            {
                data.HardWareChannelNumber = hwChan;
            }
        }

        //==============================================================
        void AreAllChannelsAtTheSameSpeed(out bool allSpeedsTheSame, out ECorderSpeed fastestRateReturn, out VirtualChannelIndex vChan)
        {
            DebugAssertError.Assert(mRecords != null, "Assert()");

            IVirtualChannelArray array = mRecords.GetArrayOfVirtualChannels();

            allSpeedsTheSame = true;
            fastestRateReturn = ECorderSpeed.Default;
            vChan = VirtualChannelIndex.UnSetChannel;

            if (mManagementObject.RunningSettings == null || DeviceI == null || array.VirtualChannelCount() < 1)
                return;

            ECorderSpeed tmpSpeed = new ECorderSpeed();

            allSpeedsTheSame = true;
            bool firstChannelSeen = false;

            for (int count = 0; count < array.VirtualChannelCount(); count++)
            {
                if (HardWareIsConnected)
                {
                    VirtualChannelIndex i = array.GetChanAtIndex(count);

                    IVirtualChannelData data = mRecords.GetChannelInfo(i, ObjectCreationE.Open_ExistingE);

                    if (DeviceI != null)
                    {
                        if (data.HardWareChannelNumber != HardwareClientChannelIndex.HWChannelNotConnected)
                        {
                            HardWareSettings.ChannelSettings setting = Setting(data.HardWareChannelNumber);

                            //==========================================
                            //check if all the speeds are at the same rate
                            if (!firstChannelSeen)
                            {
                                firstChannelSeen = true;
                                tmpSpeed = setting.GetSpeed(data.HardWareChannelNumber);
                                vChan = i;
                            }
                            else
                            {
                                // The comparison is against the running fastest, not the first
                                // speed. For example, speeds 10, 20, 20 give false at the second
                                // channel, and vChan ends on the second channel because the third
                                // is not faster, so ties keep the earlier channel.
                                if (tmpSpeed != setting.GetSpeed(data.HardWareChannelNumber))
                                {
                                    allSpeedsTheSame = false;
                                }

                                if (setting.GetSpeed(data.HardWareChannelNumber) > tmpSpeed)
                                {
                                    tmpSpeed = setting.GetSpeed(data.HardWareChannelNumber);
                                    vChan = i;
                                }
                            }
                        }
                    }


                }
            }

            fastestRateReturn = new ECorderSpeed(tmpSpeed);
        }

        //==============================================================
        public bool AreAllTheChannelsTheSameSpeed()
        {
            bool allSpeedsAreTheSame;
            ECorderSpeed fastestRate;
            VirtualChannelIndex virtualChannel;
            // Only the flag is used; the fastest rate and channel are discarded.
            AreAllChannelsAtTheSameSpeed(out allSpeedsAreTheSame, out fastestRate, out virtualChannel);

            return allSpeedsAreTheSame;
        }

        //==============================================================
        public ECorderSpeed WhatIsTheFastestSpeed(out VirtualChannelIndex chan)
        {
            bool allSpeedsAreTheSame;
            ECorderSpeed fastestRate;
            AreAllChannelsAtTheSameSpeed(out allSpeedsAreTheSame, out fastestRate, out chan);

            return fastestRate;
        }


        //==============================================================
        public void SetChannelSpeedViaIndex(HardwareClientChannelIndex hChan, int speedIndex)
        {
            // The index is narrowed to short before the speed is built, and only this one hardware
            // channel is changed.
            ECorderSpeed speed = new ECorderSpeed((short)speedIndex);

              Setting(hChan).SetSpeed(hChan, speed);
         
        }

        //=============================================================
        private IVirtualChannelArray GetTotalNumberOfChannelsAndChannelArray()
        {
            // Returns null when the coordinator has no record.
            if (mRecords != null)
            {
                return mRecords.GetArrayOfVirtualChannels();
            }

            return null;
        }

        //============================================================
        public bool SetChannelActive(VirtualChannelIndex vChan, bool active)
        {
            // Returns true only when the active flag actually changed, and only then clears the
            // cached summary.
            IVirtualChannelData data = mRecords.GetChannelInfo(vChan, ObjectCreationE.Open_ExistingE);

            bool isDirty = false;
            if (data != null)
            {
                isDirty = data.ChannelActive;

                data.ChannelActive = active;

                // True when the old and new flags differ; for example, false then true gives true,
                // and true then true gives false.
                isDirty = (isDirty == data.ChannelActive) == false;

                if (isDirty)
                {
                    ReLoad();
                }
            }
            else
            {
                DebugAssertError.Assert0("Assert0()");
            }

            // Runs even when the channel was missing. Each analog input is enabled when at least
            // one active virtual channel maps to it and disabled otherwise, but only while a
            // device is connected.
            IHardWareChannelArray activeVChannels = GetActiveHardWareChannels();
            int count = mDeviceInterfaceI.HardwareCapabilitiesInterface.InputAnalogCount();
            int full;
            for (int i = 0; i < count; i++)
            {
                bool value = false;
                var hChan = new HardwareClientChannelIndex(i);

                if (activeVChannels.ChannelExists(hChan, out full))
                {
                    value = (activeVChannels.GetHardWareChan(hChan).ChannelArray.VirtualChannelCount() > 0);
                }
                // The connection is checked live here rather than through HardWareIsConnected.
                if (mManagementObject.IeCorderLayer.DeviceConnected())
                {
                    Setting(hChan).SetChannelEnabled(hChan, value);
                }
            }

            return isDirty;
        }

        /// <summary>
        /// Clearing the cache makes GetRecordInfo rebuild the summary from the record on its next
        /// read.
        /// </summary>
        private void ReLoad() => 
            mSystemInfo = null;

        public int SetChannelCountTo(int channelCount) 
        {
            // Reading the summary may rebuild and cache it before the count is compared.
            int currentChannelCount = GetRecordInfo.ChannelCount();

            // An unchanged count returns at once without touching the record or the cache.
            if (channelCount == currentChannelCount)
            {
                return currentChannelCount;
            }

            // The record decides the resulting count and returns it; the cache is cleared
            // afterwards so the summary matches.
            int ret = mRecords.SetChannelCount(DeviceI, channelCount);

            ReLoad();

            return ret;
        }

        //============================================================
        public ChannelSystemSetting GetRecordInfo
        {
            get
            {
                // The summary is built once and reused until ReLoad clears it. With no running
                // settings, it returns null without caching, so later reads try again.
                if (mSystemInfo == null)
                {
                    if (mManagementObject.RunningSettings == null)
                        return null;

                    long recording4HowManySamples = mManagementObject.RunningSettings.Recording4HowManySamples;

                    VirtualChannelIndex myChannel;

                    ECorderSpeed fastestRate = WhatIsTheFastestSpeed(out myChannel);
                    DebugAssertError.Assert(!(fastestRate == ECorderSpeed.Default), "Assert()");

                    float totalTime = 0;
                    // Total time is samples divided by the fastest channel's speed; for example,
                    // 10000 samples at 1000 per second gives 10 seconds. It stays 0 when that
                    // speed is zero.
                    if (fastestRate.SamplesPerSecond != 0)
                    {
                        totalTime = (float)(recording4HowManySamples / fastestRate.SamplesPerSecond);
                    }

                    mSystemInfo = new ChannelSystemSetting(GetTotalNumberOfChannelsAndChannelArray(), recording4HowManySamples, totalTime, this.HardWareIsConnected);

                    return mSystemInfo;

                }
                else
                {
                    return mSystemInfo;
                }
            }
        }

        //=============================================================
        public string[] RangeSupportedAsAStringArray(HardwareClientChannelIndex hChan, out int currentGainIndex)
        {
            // Stays int.MinValue when no gain list is read or when no listed gain equals the
            // current one.
            currentGainIndex = int.MinValue; /*should be trapped*/

            if (DeviceI == null)
                return null;

            DriverCapabilitiesI interfaceDriver = DeviceI.HardwareCapabilitiesInterface.GetDriverCapabilities(hChan);

            if (interfaceDriver == null)
                return null;

            // Gain names supplied by the driver take priority, and the driver sets the current
            // index directly; the numeric gain list below is used only when it returns null.
            List<string> availableGainsNames = interfaceDriver.GetAvailableGainsNames(out currentGainIndex);

            if (availableGainsNames != null)
                return availableGainsNames.ToArray();


            GainValue[] Gains = DeviceI.HardwareCapabilitiesInterface.GetDriverCapabilities(hChan).AvailableGains;

            string unitsName = DeviceI.HardwareCapabilitiesInterface.DeviceUnitsTypeString(hChan);

            HardWareSettings.ChannelSettings setting = Setting(hChan);
            GainValue currentGainValue = setting.GetGainValue(hChan);

            // A null or empty gain list gives null.
            int hardWareGains = Gains == null ? 0 : Gains.Count();

            if (hardWareGains == 0)
            {
                return null;
            }

            string[] ranges = new string[hardWareGains];

            GainValue minGain = Gains[0];

            // When the first listed gain is below the channel's current gain, the channel is set
            // to that first gain before matching, so the match below is against it.
            if (minGain.GainDoubleValue() < currentGainValue.GainDoubleValue())
            {
                setting.SetGainValue(hChan, minGain, HardWareSettings.GainSelector.DefaultGainE);
                currentGainValue = setting.GetGainValue(hChan);
            }

            for (int i = 0; i < hardWareGains; i++)
            {
                GainNumInfo numInfo = GainNumInfo.FindGainInfo(Gains[i]);
                float unitPrefixGainScale = 1f; // No prefix

                // A zero table entry means no prefix scaling, so the factor stays 1.
                if (GainNumInfo.PrefixScaleTable[(int)numInfo.Unitprefix] != 0)
                    unitPrefixGainScale = (float)GainNumInfo.PrefixScaleTable[(int)numInfo.Unitprefix];

                // Invariant culture keeps the decimal separator independent of the user's locale.
                // Each label is value times prefix factor, a space, the prefix and the device unit
                // name.
                ranges[i] = (Gains[i].GainDoubleValue() * unitPrefixGainScale).ToString(CultureInfo.InvariantCulture) + " " +
                    numInfo.GetUnitPrefixString() + unitsName;

                if (currentGainValue == Gains[i])
                {
                    currentGainIndex = i;
                }
            }

            return ranges;
        }

        //==============================================================
        public string ConvertNumber(GainValue gain, double rawValue, string channelUnits)
        {
            // The number of decimal places comes from the gain's info entry; the units follow a
            // space.
            var GainData = GainNumInfo.FindGainInfo(gain);

            return CommonTools.FixString(rawValue, GainData.DecimalPlaces) + " " + channelUnits;

        }
        //=============================================================
        /// <summary>
        /// Updates the gain menu with a new selection
        /// </summary>
        public GainValue SetGainMenuIndexForHardwareChannel(HardwareClientChannelIndex hChan, int index)
        {
            if (DeviceI == null)
                return GainValue.InvalidGain;
            
            FrontEndType kind = DeviceI.HardwareCapabilitiesInterface.GetChannelType(hChan);

            // IsoPod channels select the gain by menu position through the settings object and
            // always return InvalidGain. The units in the default settings record are not touched
            // on this path.
            if (kind == FrontEndType.IsoPod)
            {
                int currentGainIndex;

                DeviceI.HardwareCapabilitiesInterface.GetDriverCapabilities(hChan).GetAvailableGainsNames(out currentGainIndex); //set the current gain value

                HardWareSettings.ChannelSettings setting = Setting(hChan);
                setting.SetGainIndexViaStringIndex4Pods(hChan, index); 

                return GainValue.InvalidGain;
            }
            else
            {
                GainValue[] gains = DeviceI.HardwareCapabilitiesInterface.GetDriverCapabilities(hChan).AvailableGains;

                // A missing gain list or an index outside it returns InvalidGain without changing
                // any setting.
                if (gains == null || index < 0 || gains.Count() <= index)
                    return GainValue.InvalidGain;

                HardWareSettings.ChannelSettings setting = Setting(hChan);
                GainValue gValue = gains[index];
                setting.SetGainValue(hChan, gValue, HardWareSettings.GainSelector.DefaultGainE);

                // After the gain is stored, the default settings record's units for this channel
                // are updated to match; if that entry is missing, null is returned though the gain
                // has already been set.
                IDataBlockManager hwChannelInfo = mManagementObject.StoragetLayer.GetDefaultSettingsRecord().GetHardWareChannelData(hChan, ObjectCreationE.Open_ExistingE);

                if (hwChannelInfo == null)
                    return null;

                // The scale is symmetric around zero; for example, a gain value of 5 gives -5 to
                // 5.
                hwChannelInfo.HardwareUnits.MaxScale = (float)gValue.GainDoubleValue();
                hwChannelInfo.HardwareUnits.MinScale = -(float)gValue.GainDoubleValue();

                //get our prefix and put the correct value into the displayed units
                GainNumInfo numInfo = GainNumInfo.FindGainInfo(gValue);

                hwChannelInfo.HardwareUnits.UnitsName = numInfo.GetUnitPrefixString() + numInfo.UnitType;

                // A non-zero prefix factor turns on a point-and-difference conversion whose Diff2
                // is that factor, the same factor RangeSupportedAsAStringArray applies to its
                // labels; with no factor, conversion is switched off.
                if (GainNumInfo.PrefixScaleTable[(int)numInfo.Unitprefix] != 0)
                {
                    hwChannelInfo.HardwareUnits.ConversionOn = true;
                    hwChannelInfo.HardwareUnits.Diff2 = (float)GainNumInfo.PrefixScaleTable[(int)numInfo.Unitprefix];
                    hwChannelInfo.HardwareUnits.Diff1 = 0;
                    hwChannelInfo.HardwareUnits.Point1 = 0;
                    hwChannelInfo.HardwareUnits.Point2 = 1;
                    hwChannelInfo.HardwareUnits.UnitType = UnitTypeE.PointAndDifferenceE;
                }
                else
                {
                    hwChannelInfo.HardwareUnits.ConversionOn = false;
                }

                return gains[index];
            }
        }
    }
}
