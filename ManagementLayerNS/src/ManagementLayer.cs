/*
 * Runs a data-acquisition session end to end: it drives a sampling device, stores incoming sample
 * blocks in per-record hardware channel data, loads and saves files, and serves channel data,
 * units, markers and selections back to callers. StartSampling creates the sampling tracker.
 * StartSamplingEngineAction then activates hardware channels and hands the tracker's callback to
 * the device. Each delivered block goes through AddNewData2Record into the record named by the
 * running settings' RecordingRecord. A 100 ms timer turns the shared new-data flag into at most
 * one data-received notification per tick. Every read resolves a record and virtual channel to its
 * hardware block manager through GetIRecord, then GetIChannelData, then GetHardWareData, before it
 * builds an enumerator.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using Arithmetic;
using DataPadWinForms;
using DataStore;
using RalvivoCommon;
using HardWareInterface;
using HardWareSettings;
using InterfaceFactoryNS;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.HardWare;
using InterfaceFactoryNS.Interfaces;
using InterfaceFactoryNS.QuickSetSettings;
using InterfaceFactoryNS.QuickSetSettings.NeedWork;
using InterfaceFactoryNS.Settings;
using ManagementLayerNS.Channel_Management;
using ManagementLayerNS.Trigger;

namespace ManagementLayerNS
{
    public class ManagementLayer : IECorder, IStorage, IGraph, IManagement, IManagementLayerSampling
    {
        /// <summary>
        /// Holds the sampling mode that StartRecordingInputAmplifier replaces and
        /// StopRecordingInputAmplifier puts back. Start and Stop must be paired: a second Start
        /// without a Stop would save InputAmplifierE here and lose the earlier mode.
        /// </summary>
        private CloverSamplingMode _mSaveSetting;

        /// <summary>
        /// Null until StartSamplingNext's predecessor StartSampling runs. StopSampling,
        /// AddNewData2Record, SetupNextSampling2 and StartSamplingEngineAction all dereference it,
        /// so StartSampling must come first.
        /// </summary>
        private ISamplingTracker _mSamplingTracker2;
        /// <summary>
        /// Handle to the worker thread that sets up the next sweep. Each StartSamplingNext call
        /// replaces it with a new thread, and nothing here joins it.
        /// </summary>
        private Thread _runNextSample;

        /// <summary>
        /// The 100 ms tick polls _hasNewDataBeenAdded. No SynchronizingObject is set, so Elapsed
        /// runs on a thread-pool thread, and the handler only registers a message rather than
        /// touching UI.
        /// </summary>
        private readonly System.Timers.Timer _timerGraphNewData = new System.Timers.Timer(100);
        /// <summary>
        /// Set only after Device_Initialize succeeds. DeviceShutdown checks it so a device that was
        /// never initialized is not torn down.
        /// </summary>
        private bool _deviceInitialized;
        private readonly CloverAbstractForm _mParent;
        private readonly HardWareInterfaceI _mHardWareInterface;
        private readonly MacroSupportManagerI _mMacroSupportManager;
        private readonly DocumentQuickSetI _mDocumentQuickSet;
        private IRecordingSettings _mRunningSettings;
        private readonly DataPadControl _myDataPadControl;
        /// <summary>
        /// Set by every data block that AddNewData2Record stores and cleared by the timer handler.
        /// Any number of blocks arriving within one 100 ms tick therefore produce a single
        /// data-received notification.
        /// </summary>
        private bool _hasNewDataBeenAdded;
        private readonly EntryDataStoreI _mDataStore;
        /// <summary>
        /// Replaced on each GetCalDataForChannel call for a channel with calculation enabled, so
        /// only the most recently built calculation is kept here.
        /// </summary>
        private ICalculationsManager<float> _myCalculationsManager;

        /// <summary>
        /// Single-entry cache for GetMarkerValue, keyed on record, channel and marker sample.
        /// </summary>
        private readonly MarkerCache _mMarkerCache = new MarkerCache();

        //==============================================================================
        private void debugSampling(string message)
        {
            // Writes sampling trace lines to the console with a fixed prefix so they can be told
            // apart from other output.
            Console.WriteLine(@"ManagementLayer: " + message);
        }

        //=================================================

        public void StartSampling()
        {
            debugSampling(@"StartSampling");
            // A second start while the existing tracker reports Running is ignored, so a live
            // tracker is never replaced mid-run.
            if ((_mSamplingTracker2 != null) && (_mSamplingTracker2.Running)) return;

            // A fresh tracker is built for every new run and given this layer, which it calls back
            // into through the sampling interface.
            _mSamplingTracker2 = new SamplingTracker2(this);
            _mSamplingTracker2.StartTrackerEngine();

            // Queues a TriggerEventE message, from and to this layer, for the main thread through
            // the notification center.
            var mm = new EventMessageV2(ClassId.ManagementLayerE, ClassId.ManagementLayerE,
                RalvivoThreadsV2.MainThread, MessageId.TriggerEventE);
            NotificationCenterV2.GetNc().RegisterEvent(mm);
        }

        //===================================================================

        public void StartSamplingNext()
        {
            debugSampling(@"StartSamplingNext");
            // Starts the next-sweep setup on its own thread, so StartSamplingNext returns at once
            // while records are prepared and hardware channels are reactivated.
            _runNextSample = new Thread(SetupNextSampling2);
            _runNextSample.Start();
        }

        //=================================================================================

        // Virtual Channel - V Chan
        public IVirtualUnits VChan_UNits(RecordVChannelIndex rChan)
        {
            debugSampling(@"VChan_UNits");
            // Units come from the storage layer of a management object collection built on demand
            // around this layer.
            return GetManagementObjectCollection().StoragetLayer.GetUnits(rChan);
        }

        //================================================================================


        //================================================================================
        private void SetupNextSampling2()
        {
            debugSampling(@"SetupNextSampling2");
            // Must run before activation: depending on the sampling mode it may append a new
            // record and move RecordingRecord to it, and ActivateHardWareChannels then prepares
            // that record.
            SetUpRecordsForRecording(false);
            // An activation failure is only reported through the assert; the tracker engine is
            // restarted regardless.
            if (ActivateHardWareChannels(_mRunningSettings.RecordingRecord) == false)
                DebugAssertError.Assert0(@"Could not activate hardware channels!");

            _mSamplingTracker2.StartTrackerEngine();
        }

        //===============================================================
        public void StopSampling(bool userClicked)
        {
            debugSampling(@"StopSampling");
            // The device is stopped and the graph timer disabled only when the tracker's stop call
            // returns true; otherwise both keep running.
            if (_mSamplingTracker2.StopTrackerSampling(userClicked))
            {
                DeviceInterfaceI().SamplingInterface.Sampling_StopSampling();
                _timerGraphNewData.Enabled = false;
            }
        }

        //===============================================================
        public void AddNewData2Record(DataReceivedEventArgs data)
        {
            // Once the user has cancelled, incoming blocks are dropped unless the tracker was set
            // to keep sampling until the end of the current sweep.
            if ((_mSamplingTracker2.UserHasClickedCannel) && !_mSamplingTracker2.SampleTillTheEndOfSweep)
                return;

            // The target is the record the running settings mark as recording. When it does not
            // exist, a new NormalE record is created instead.
            var record = _mDataStore.GetRecord(_mRunningSettings.RecordingRecord);
            var recordIndex = new RecordIndex();
            record ??= _mDataStore.CreateNewRecord(out recordIndex, RecordCreateMode.NormalE);

            // Both a record and a non-negative channel number are expected. A missing record is
            // logged, and sampling is then stopped as a non-user stop (userClicked false).
            DebugAssertError.Assert(record != null && !(data.Chan < 0), @"Assert()");
            if (record == null)
            {
                DebugAssertError.LogEvent(EventE.EThreading, IssueLevelE.EDataInvalid,
                    @"Could not find a valid record to save the data to.");
                StopSampling(false);
                return;
            }

            var hchan = new HardwareClientChannelIndex(data.Chan);
            // Open_CreateE gives the block manager for this hardware channel in the record,
            // creating it on the first block that arrives for that channel.
            var blockManager = record.GetHardWareChannelData(hchan, ObjectCreationE.Open_CreateE);
            // The start time is stamped only once per channel per record, on the first block,
            // using the trigger detector's adjustment of the time the tracker engine started.
            if (!blockManager.RecordTimeSet())
            {
                var startPoint = _mSamplingTracker2.Buffer4Trigger.TriggerDetector.TriggerDetectedSampleG;
                debugSampling(@"Start Point" + startPoint);
                // StartPoint not used yet
                blockManager.RecordStartTime =
                    _mSamplingTracker2.Buffer4Trigger.TriggerDetector.UpdateStartTime(
                        _mSamplingTracker2.TimeEngineStarted);
            }

            // The block is tagged with its hardware channel and passed to the manager's
            // add-and-average path.
            var samp = new DataStore.DataBlock.NewSamples(hchan, data.Values);
            blockManager.AddAndAverageData(samp);

            // Tells the next timer tick that there is new data to announce.
            _hasNewDataBeenAdded = true;
        }

        //================================================================
        private bool ActivateHardWareChannels(RecordIndex nextRecord)
        {
            debugSampling(@"ActivateHardWareChannels");
            // Go through current virtual records
            var defaultRecord = _mDataStore.GetRecord(RecordIndex.DefaultSettingsRecord);
            var channels = defaultRecord.GetArrayOfVirtualChannels();
            DebugAssertError.Assert(_mHardWareInterface.GetDeviceInterface() != null, @"Assert()");
            // The number of analog inputs sizes the activation mask, with one slot per hardware
            // input.
            var hardwareCount = _mHardWareInterface.GetDeviceInterface().HardwareCapabilitiesInterface
                .InputAnalogCount();

            var goodList = new bool[hardwareCount];


            // A device reporting no analog inputs cannot be activated, so nothing is prepared and
            // false is returned.
            if (hardwareCount <= 0)
            {
                return false;
            }


            for (var i = 0; i < hardwareCount; i++)
            {
                goodList[i] = false;
            }

            // List of active channels
            for (var i = 0; i < channels.VirtualChannelCount(); i++)
            {
                var vChan = channels.GetChanAtIndex(i);
                var chanInfo = defaultRecord.GetChannelInfo(vChan, ObjectCreationE.Open_ExistingE);
                if ((chanInfo.ChannelActive) && (chanInfo.HardWareChannelNumber != HardwareClientChannelIndex.HWChannelNotConnected))
                {
                    var hwChan = chanInfo.HardWareChannelNumber;
                    if (hwChan.ValidRange((short)goodList.Count()))
                    {
                        goodList[hwChan.Value] = true;
                    }
                    else
                    {
                        DebugAssertError.Assert0(@"Assert0()");
                    }
                }
            }

            // The device receives the mask and reports whether activation succeeded. The
            // per-channel preparation below runs only on success.
            var okInitialized =
                _mHardWareInterface.GetDeviceInterface().SamplingInterface.Sampling_Prepare2Sample_ActivateHardWareChannels(goodList);

            // read which hardware channels are to be sampled from, and get the gain from the analog channels, put it in an array that is hardware. Then feed the array to the activate channels call and it will spit back what really got done.


            if (okInitialized)
            {
                // One information object is stamped with a single start time for all channels. Its
                // front-end, gain, filter and units fields are overwritten before each
                // PrepareToSample call.
                var start = new RecordedInformationFull();
                start.StartTime = DataTimes
                    .GetUTcTimeNow;
                var startRecord = GetRecord(nextRecord);

                // The recording record is told how many samples to record; when the record cannot
                // be found, this step is skipped.
                startRecord?.ScanSettings.SetRecordingState(_mRunningSettings.Recording4HowManySamples);


                // Prepares every hardware input whose mask slot is true, in ascending input order.
                for (var hdwCh = 0; hdwCh < goodList.Count(); hdwCh++)
                {
                    if (goodList[hdwCh] == true)
                    {
                        var chan = new HardwareClientChannelIndex(hdwCh);
                        var driverCapabilities = DeviceInterfaceI().HardwareCapabilitiesInterface
                            .GetDriverCapabilities(chan);
                        // Channel settings are looked up in the factory bank by the driver's class
                        // GUID and channel number. If they are not hardware channel settings, the
                        // method logs and returns false, and channels already prepared in this
                        // loop stay prepared.
                        var analogChanSetting = ObjectFactoryBank.GetInstance(
                            driverCapabilities.GUIDForClass(), chan.Value) as HardWareChannelBaseSettings;
                        if (analogChanSetting == null)
                        {
                            DebugAssertError.LogEvent(EventE.EThreading, IssueLevelE.EDataInvalid,
                                @"Could not find correct setting to setup ecorder.");
                            return false;
                        }

                        start.FrontEndConnected = driverCapabilities.GetInputName();
                        start.HardWareRecordedGain = analogChanSetting.GetUIGain();
                        // The filter frequency setting is read as a number and cast to uint for
                        // the recorded information.
                        start.HardWareFilter = (uint)analogChanSetting.GetParameters(QuickSetHardWareKey.FilterFreqValue, false);
                        start.HardwareUnits = DeviceInterfaceI().HardwareCapabilitiesInterface
                            .ChannelHardWareUnits(chan);
                        // Hands the data store the record, hardware channel and recorded
                        // information, so later blocks for that channel carry this gain, filter
                        // and units.
                        _mDataStore.PrepareToSample(nextRecord, chan, start); // Convert to Channel Number.
                    }
                }
            }

            return okInitialized;
        }

        public void SetUpRecordsForRecording(bool firstCall)
        {
            debugSampling(@"SetUpRecordsForRecording");

            // Runs for every non-first call. A first call does nothing at all unless the hardware
            // reports it is ready to sample.
            if ((firstCall == false) || (_mRunningSettings.IsHardWareReadyToSample != false))
            {
                var mm = new EventMessageV2(ClassId.ManagementLayerE, ClassId.ManagementLayerE,
                    RalvivoThreadsV2.MainThread, MessageId.NewRecordAddE);

                // Superimpose mode keeps drawing later sweeps into the same record. Only the
                // record notification is sent and no record is added.
                if ((firstCall == false) && (Trigger_Settings.Helper_SamplingMode == Trigger_Settings.SamplingMode.Superimpose))
                {
                    NotificationCenterV2.GetNc().RegisterEvent(mm);
                    return;
                }

                // Specific to averaging
                if ((firstCall == false) && (Trigger_Settings.Helper_SamplingMode == Trigger_Settings.SamplingMode.Average))
                {
                    _mDataStore.GetRecord(_mRunningSettings.RecordingRecord).ReSetForAverageRun();
                    return;
                }

                // The first call, or any other mode, appends a clone of the default settings
                // record at index TotalNumberOfRecords, which is the end of the list.
                _mDataStore.CloneDefaultRecord(_mDataStore.TotalNumberOfRecords()).IsThisAnEmptyRecorded();
                // The new record is the last one. With records 0 to 2 before the clone, the count
                // becomes 4 and nextRecord is 3.
                var nextRecord = (RecordIndex)(_mDataStore.TotalNumberOfRecords() - 1);
                // Viewing and recording both move to the new record, so the display follows the
                // sweep being captured.
                _mRunningSettings.CurrentViewingRecordIndex = nextRecord;
                _mRunningSettings.RecordingRecord = nextRecord;

                NotificationCenterV2.GetNc().RegisterEvent(mm);
            }
        }

        //================================================================
        public void RemoveLastRunIfEmpty()
        {
            debugSampling(@"RemoveLastRunIfEmpty");
            // If the record just used for recording holds no data, it is removed and a record
            // notification is sent so views drop it.
            if (_mDataStore.GetRecord(_mRunningSettings.RecordingRecord).IsThisAnEmptyRecorded())
            {
                _mDataStore.RemoveLast(_mRunningSettings.RecordingRecord);

                var mm1 = new EventMessageV2(ClassId.ManagementLayerE, ClassId.ManagementLayerE,
                    RalvivoThreadsV2.MainThread, MessageId.NewRecordAddE);
                NotificationCenterV2.GetNc().RegisterEvent(mm1);
            }
        }

        //========================================================================
        public void StartSamplingEngineAction()
        {
            debugSampling(@"StartSamplingEngineAction");
            // Starts immediately: with wait4Clock false the start time is never read, so
            // DateTime.MinValue is only a filler.
            StartSamplingEngineAction(false, DateTime.MinValue);
        }

        //=================================================================================
        public void UpDateConnectedHardWareChannels()
        {
            debugSampling(@"UpDateConnectedHardWareChannels");
            // Re-runs channel activation against the current recording record; the success flag is
            // not passed to the caller.
            ActivateHardWareChannels(this._mRunningSettings.RecordingRecord);
        }

        //=========================================================================================================
        public void StartSamplingEngineAction(bool wait4Clock, DateTime startTime)
        {
            debugSampling(@"StartSamplingEngineAction");
            // Nothing happens at all unless the hardware is marked ready to sample.
            if (_mRunningSettings.IsHardWareReadyToSample)
            {
                // The graph timer is enabled before activation; every failure path below turns it
                // off again.
                _timerGraphNewData.Enabled = true;

                // The state object carries the first error forward, and each later step runs only
                // while NoErrors is still true.
                var started = new DeviceSamplingState();
                if (ActivateHardWareChannels(_mRunningSettings.RecordingRecord) == false)
                    started.SetError(@"Could not activate hardware channels!");

                if (started.NoErrors)
                    started = DeviceInterfaceI().SamplingInterface.Sampling_Prepare2Sample(RunningSettings,
                        _mSamplingTracker2.CallBackHandler);

                if (started.NoErrors)
                {
                    if (wait4Clock)
                    {
                        long wirds = 0;
                        var now = DataTimes.GetUTcTimeNow;
                        // A start time more than 1500 ms ahead raises a SamplingToLate notice, but
                        // the wait below still goes ahead.
                        if (startTime.Subtract(now).TotalMilliseconds > 1500) // Sanity
                        {
                            var mm = new EventMessageV2(ClassId.ManagementLayerE, ClassId.ManagementLayerE,
                                RalvivoThreadsV2.MainThread, MessageId.SamplingToLate);
                            NotificationCenterV2.GetNc().RegisterEvent(mm);
                        }

                        // Polls the clock with 1 ms sleeps until the start time passes. Each sleep
                        // lasts at least 1 ms, so the 10,000,000-iteration cap is not reached for
                        // at least roughly 10,000 seconds, after which it asserts and starts
                        // anyway.
                        while ((startTime.Subtract(now).TotalMilliseconds > 0))
                        {
                            wirds++;
                            Thread.Sleep(1);
                            now = DataTimes.GetUTcTimeNow;
                            if (wirds > 10000000)
                            {
                                DebugAssertError.Assert0(
                                    @"Was stuck in loop waiting for start time, now " + now.ToLongTimeString() +
                                    @" start time: " + startTime.ToLongTimeString());
                                break;
                            }
                        }
                    }


                    // Actual start; its result replaces the prepare result for the error check
                    // below.
                    started = DeviceInterfaceI().SamplingInterface.Sampling_StartSampling(RunningSettings);
                }

                // Any failure in activation, preparation or start shows a message box on the
                // calling thread, stops the graph timer and announces SamplingAbortedE.
                if (started.NoErrors != true)
                {
                    MessageBox.Show("This was an issue trying to sample (" + started.ErrorMessage + ")",
                        "Sampling did not start", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                    _timerGraphNewData.Enabled = false;

                    var mm = new EventMessageV2(ClassId.ManagementLayerE, ClassId.ManagementLayerE,
                        RalvivoThreadsV2.MainThread, MessageId.SamplingAbortedE);
                    NotificationCenterV2.GetNc().RegisterEvent(mm);
                }
            }
        }

        //========================================
        public void StartRecordingInputAmplifier(HardwareClientChannelIndex chan,
            DataReceived_CallBack dataReceivedCallBack)
        {
            debugSampling(@"StartRecordingInputAmplifier");
            // Input-amplifier monitoring uses the caller's callback instead of the tracker's. The
            // previous sampling mode is saved so StopRecordingInputAmplifier can restore it.
            _mRunningSettings.InputAmplifierChannelSelection = chan;
            _mSaveSetting = _mRunningSettings.SamplingMode;
            _mRunningSettings.SamplingMode = CloverSamplingMode.InputAmplifierE;
            if (DeviceInterfaceI().SamplingInterface.Sampling_Prepare2Sample(_mRunningSettings, dataReceivedCallBack)
                .NoErrors)
            {
                // Sampling is started only when preparation reports no errors.
                DeviceInterfaceI().SamplingInterface.Sampling_StartSampling(_mRunningSettings);
            }
        }

        //==================================
        public void StopRecordingInputAmplifier(HardwareClientChannelIndex mChan)
        {
            debugSampling(@"StopRecordingInputAmplifier");
            DeviceInterfaceI().SamplingInterface.Sampling_StopSampling();
            // Restores the mode saved by StartRecordingInputAmplifier; the channel argument is not
            // consulted.
            _mRunningSettings.SamplingMode = _mSaveSetting;
        }

        public ManagementLayer(CloverAbstractForm parent)
        {
            _mParent = parent;
            // The hardware selector is assigned first because DeviceInterfaceI reads from it, and
            // the data store below is built from the device interface.
            _mHardWareInterface = new HardWareSelector();
            _mMacroSupportManager = new MacroSupportManager(parent, this);
            // The notification center is created before the document and settings objects, which
            // are built next.
            NotificationCenterV2.CreateNotificationCenter(parent);
            _mDocumentQuickSet = new DocumentQuickSet(new Document(GetManagementObjectCollection()));
            // Running settings must exist before the data store, which receives them.
            _mRunningSettings = new RecordingSettings(_mDocumentQuickSet);
            _mDataStore = new EntryDataStore(GetManagementObjectCollection().IeCorderLayer.DeviceInterfaceI(),
                _mRunningSettings);
            _myDataPadControl = new DataPadControl(GetIDataSource());
            // The timer is wired here but stays disabled until sampling starts.
            _timerGraphNewData.Elapsed += _timer_UpdateGraphAction;
        }
        //==========================

        public HardWareInterfaceI HardWareSelector => _mHardWareInterface;

        //==================================
        public DocumentQuickSetI GetDocumentQuickSet()
        {
            return _mDocumentQuickSet;
        }

        //========================================
        public IManagementObjectCollection GetManagementObjectCollection()
        {
            // A new collection object wrapping this layer is built on every call.
            return new ManagementObjectCollection(this);
        }

        //========================================

        public IDataSource GetIDataSource()
        {
            return new DataPadDataSource(GetManagementObjectCollection());
        }

        //====================================================
        public void NewFile(bool keepSettings)
        {
            // Without a data store or device interface, no file can be created; the user is shown
            // an error and nothing changes.
            if ((GetMasterDataStore() == null) || (DeviceInterfaceI() == null))
            {
                var error = new ErrorMessage(@"Error, can not create data file.", @"", @"");
                ShowErrors(error);
                return;
            }

            // Unless settings are kept, factory-bank settings are reset before the new file is
            // built.
            if (keepSettings == false)
                ObjectFactoryBank.Instance.ResetSettings();

            _mDataStore.UpdateDevice(DeviceInterfaceI(), _mRunningSettings);

            // The new file gets one channel per analog input when hardware is connected, otherwise
            // 4 channels.
            GetMasterDataStore()
                .NewFile(DeviceInterfaceI().ConnectedDevice.AreWeConnectedToHardWare() == true
                    ? DeviceInterfaceI().HardwareCapabilitiesInterface.InputAnalogCount()
                    : 4, keepSettings);
            // Running settings and the device are reset for the new file after the data store, and
            // views are then told a record was added.
            _mRunningSettings.NewFile();
            DeviceInterfaceI().DeviceInitiationTearDown.InitializeDeviceForNewFile();
            var mm = new EventMessageV2(ClassId.ManagementLayerE, ClassId.ManagementLayerE, RalvivoThreadsV2.MainThread,
                MessageId.NewRecordAddE);
            NotificationCenterV2.GetNc().RegisterEvent(mm);
        }

        //==========================
        private void ShowErrors(ErrorMessage result)
        {
            // Error messages that report no error are dropped without showing anything.
            if (result.NoError())
            {
                return;
            }

            if (_mParent != null)
            {
                // Invoke runs the message box on the parent form's UI thread, so this can be
                // called from worker threads. Without a parent, nothing is shown.
                _mParent.Invoke(new Action(() =>
                {
                    MessageBox.Show(result.messgae, result.title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }));
            }
        }

        //==================================================
        /// <summary>
        ///     Locate all the eCorders attached to computer
        /// </summary>
        /// <param name="parent"> owner of main window</param>
        /// <param name="name"></param>
        /// <returns>The kind of device found</returns>
        public HardWareDevicePortInfo.HardWareE FindAttachedDevices(Form parent, out string name)
        {
            // Device discovery is delegated to the hardware selector, which also receives the
            // running settings.
            return _mHardWareInterface.FindAttachedDevices(parent, _mRunningSettings, out name);
        }

        //===================================================
        /// <summary>
        /// </summary>
        /// <returns> true if the device has been initialized </returns>
        public bool Device_Initialize()
        {
            ErrorMessage mess;
            // With no device interface or no connected device, an error message is prepared and
            // shown below, and false is returned.
            if ((_mHardWareInterface.GetDeviceInterface() == null) ||
                (_mHardWareInterface.GetDeviceInterface().ConnectedDevice == null))
            {
                mess = new ErrorMessage(@"Device has not been selected", @"Please select a device", @"");
            }
            else
            {
                // A virtual device is not opened: false is returned without any error being shown.
                if (_mHardWareInterface.GetDeviceInterface().ConnectedDevice.mHardWare == HardWareDevicePortInfo.HardWareE.eVirtual)
                {
                    return false; // No long going to open
                }

                mess = _mHardWareInterface.Device_Initialize(_mRunningSettings);
            }

            // Success marks the hardware ready, sets the initialized flag and gives the data store
            // the current device.
            if ((mess != null) && (mess.NoError()))
            {
                _mRunningSettings.HardwareStateE = HardwareStateE.ReadyE;
                _deviceInitialized = true;
                _mDataStore.UpdateDevice(DeviceInterfaceI(), _mRunningSettings);
                // With no real hardware connected the loop count is 0, so no gain menus are
                // touched.
                var hardwareCount = DeviceInterfaceI().ConnectedDevice.AreWeConnectedToHardWare()
                    ? DeviceInterfaceI().HardwareCapabilitiesInterface.InputAnalogCount()
                    : 0;
                var quick = GetDocumentQuickSet();
                // For each analog input, the gain menu index is set to the index that the gains
                // list lookup returns for that input.
                for (var i = 0; i < hardwareCount; i++)
                {
                    var chan = new HardwareClientChannelIndex(i);
                    quick.GetGainsListForHardwareChannel(chan, out var newIndex);
                    quick.SetGainMenuIndexForHardwareChannel(chan, newIndex);
                }

                var mm = new EventMessageV2(ClassId.ManagementLayerE, ClassId.ManagementLayerE,
                    RalvivoThreadsV2.MainThread, MessageId.NewRecordAddE);
                NotificationCenterV2.GetNc().RegisterEvent(mm);
            }
            else
            {
                // Failure is logged as a device-init event and the error is shown before false is
                // returned.
                DebugAssertError.Assert0EventMessage(EventE.DeviceInit, IssueLevelE.EDataInvalid,
                    @"Device_Initialize:HardWare not ready!");
                ShowErrors(mess);
                return false;
            }

            return true;
        }

        //==============================================
        //==============================================
        public bool DeviceConnected()
        {
            // Reports false, rather than throwing, when there is no device interface or no
            // connected device.
            if ((_mHardWareInterface.GetDeviceInterface() == null) ||
                (_mHardWareInterface.GetDeviceInterface().ConnectedDevice == null))
                return false;
            return _mHardWareInterface.GetDeviceInterface().ConnectedDevice.AreWeConnectedToHardWare();
        }

        //=============================================================
        public void DeviceShutdown()
        {
            // Shutdown is sent only to a device that Device_Initialize successfully brought up.
            if ((_mHardWareInterface.GetDeviceInterface() != null) && (_deviceInitialized))
            {
                _mHardWareInterface.GetDeviceInterface().DeviceInitiationTearDown.DeviceShutdown();
            }
        }

        //===================================================================
        public DeviceInterfaceV2I DeviceInterfaceI()
        {
            return _mHardWareInterface.GetDeviceInterface();
        }

        //========================================
        public EntryDataStoreI GetMasterDataStore()
        {
            return _mDataStore;
        }

        //=============================================================
        /// <summary>
        ///     Move the data from the file into the three layers as efficiently as possible. READ ONLY
        /// </summary>
        public bool LoadFile(string fileName, out string error)
        {
            try
            {
                // A missing file and a missing data store each set the error text, log it and
                // return false before any settings are touched.
                if (!File.Exists(fileName))
                {
                    error = @"File does not exist.";
                    DebugAssertError.LogEvent(EventE.UnableToOpenFile, IssueLevelE.EError,
                        error + @": " + fileName);
                    return false;
                }

                if (GetMasterDataStore() == null)
                {
                    error = @"Failed to load data store.";
                    DebugAssertError.LogEvent(EventE.UnableToOpenFile, IssueLevelE.EError,
                        error + @": " + fileName);
                    return false;
                }

                // Factory-bank settings are reset before the load, so settings that are not in the
                // file start from their defaults.
                ObjectFactoryBank.Instance.ResetSettings();

                // The load passes the fixed format number 12, the eDAQ scope access kind and the
                // header text that SaveFile also writes.
                if (GetMasterDataStore().LoadFile(12, DataFileAccess.ScopeEdaq, @"eDAQ, Sweeps 1, File format 01.00",
                    fileName, out error) == false)
                {
                    DebugAssertError.LogEvent(EventE.UnableToOpenFile, IssueLevelE.EError,
                        @"Failed to load: " + fileName);
                    return false;
                }

                // After a load, every channel in the default settings record is forced to the
                // default speed; analysis mode has no channel settings (null) and keeps the file's.
                var ctrl = new ChannelCoordinator(GetManagementObjectCollection(),
                    RecordIndex.DefaultSettingsRecord);
                var defaultSpeed = ScopeQuickSetSettings.Helper_DefaultSpeed;
                var ecorder = ctrl.GetSpeedAndTimeForAllChannels();
                if (ecorder != null)
                {
                    ecorder.SpeedIndex = defaultSpeed.SpeedIndex();
                    ecorder.SpeedIndexForceDirty();
                    ctrl.SetSpeedAndTimeForAllChannels(ecorder);
                }
                // The current file name is changed only when the extension does not contain
                // "edswpset", so loading such a file keeps the existing name.
                if (Path.GetExtension(fileName).Contains("edswpset") == false)
                {
                    _mRunningSettings.CurrentFileName = fileName;
                }

                // When there is a parent form, its main UI and data are refreshed before the
                // FileLoaded notification is queued.
                if (_mParent != null)
                {
                    _mParent.UpDateUIMain();
                    _mParent.RELoadDataMain();
                }

                var mm = new EventMessageV2(ClassId.ManagementLayerE, ClassId.ManagementLayerE, RalvivoThreadsV2.MainThread,
                    MessageId.FileLoaded);
                NotificationCenterV2.GetNc().RegisterEvent(mm);
            }
            catch (InvalidOperationException err)
            {
                error = err.Message;
                return false;
            }

            error = @"";
            return true;
        }

        //==========================================
        public bool AutoSaveFile(string fileName, out string error)
        {
            // Autosave writes the full file but leaves the current file name unchanged.
            return SaveFile(fileName, true, false, out error);
        }

        //=========================================
        public bool SaveFile(string fileName, out string error)
        {
            // A normal save writes everything and makes this path the current file name.
            return SaveFile(fileName, false, false, out error);
        }

        public bool SaveSettings(string fileName, out string error)
        {
            // Writes settings only, and leaves the current file name unchanged.
            return SaveFile(fileName, false, true, out error);
        }

        //=========================================
        private bool SaveFile(string fileName, bool autoSave, bool settingsOnly, out string error)
        {
            bool save;
            try
            {
                var dir = new FileInfo(fileName).Directory;
                // The property pattern skips a null directory; a missing one is created before
                // writing.
                if (dir is { Exists: false })
                {
                    dir.Create();
                }

                // Only a normal full save renames the current document; autosave and settings-only
                // saves do not.
                if ((autoSave == false) && (settingsOnly == false))
                {
                    _mRunningSettings.CurrentFileName = fileName;
                }

                // Writes with the same format number, access kind and header string that LoadFile
                // reads.
                save = GetMasterDataStore().SaveFile(12, DataFileAccess.ScopeEdaq,
                    @"eDAQ, Sweeps 1, File format 01.00", fileName,
                    settingsOnly, out error, autoSave);
            }
            catch (ArgumentNullException error1)
            {
                error = error1.Message;
                return false;
            }
            catch (InvalidOperationException error1)
            {
                error = error1.Message;
                return false;
            }

            error = @"";
            return save;
        }

        public bool SaveTxTFile(string fileName, out string error)
        {
            bool save;
            try
            {
                var dir = new FileInfo(fileName).Directory;
                if (dir is { Exists: false })
                {
                    dir.Create();
                }

                // The text export uses the same format number and header string as the binary
                // save, and it also creates a missing directory first.
                save = GetMasterDataStore().SaveTextFile(12, DataFileAccess.ScopeEdaq,
                    @"eDAQ, Sweeps 1, File format 01.00", fileName,
                    out error);
            }
            catch (ArgumentNullException error1)
            {
                error = error1.Message;
                return false;
            }
            catch (IOException error1)
            {
                error = error1.Message;
                return false;
            }
            catch (InvalidOperationException error1)
            {
                error = error1.Message;
                return false;
            }

            error = @"";
            return save;
        }

        //=========================================
        public string CurrentFileName()
        {
            return _mRunningSettings.CurrentFileName;
        }

        //===================================
        /// <summary>
        ///     For sampling state, keep the GUI updating so that any new data appears on the screen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _timer_UpdateGraphAction(object sender, ElapsedEventArgs e)
        {
            // Check and clear: at most one DataRecevicedE per 100 ms tick, so no more than about
            // ten per second however fast blocks arrive.
            if (_hasNewDataBeenAdded)
            {
                _hasNewDataBeenAdded = false;

                var message = new EventMessageV2(ClassId.ManagementLayerE, ClassId.ManagementLayerE,
                    RalvivoThreadsV2.MainThread, MessageId.DataRecevicedE, PayLoadType.None);
                NotificationCenterV2.GetNc().RegisterEvent(message);
            }
        }

        //==================================
        //==================================

        public RecordIndex CurrentRecordIndex()
        {
            // return current record
            return _mRunningSettings.CurrentViewingRecordIndex;
        }

        //=======================================
        public int TotalNumberOfRecords()
        {
            return _mDataStore.TotalNumberOfRecords();
        }

        //===========================================
        public bool SetCurrentRecord(RecordIndex record)
        {
            return SetCurrentRecord(record, true);
        }

        //============
        public bool SetCurrentRecord(RecordIndex record, bool sendNotification)
        {
            // Valid indexes run from AverageRecordSelected up to one below the record count. With
            // 5 records, index 5 is rejected with an assert message and false.
            if ((record < RecordIndex.AverageRecordSelected) || (record >= (RecordIndex)TotalNumberOfRecords()))
            {
                DebugAssertError.Assert0EventMessage(EventE.GraphicsLayer, IssueLevelE.EDataInvalid,
                    @"ManagementLayer::SetCurrentRecord, Has tried to set a bad index: " + record.Value +
                    @" Total: " + TotalNumberOfRecords());
                return false;
            }

            // Only the viewing index changes; the record used for recording is not affected.
            _mRunningSettings.CurrentViewingRecordIndex = record;


            if (sendNotification)
            {
                var mm = new EventMessageV2(ClassId.ManagementLayerE, ClassId.ManagementLayerE,
                    RalvivoThreadsV2.MainThread, MessageId.NewRecordAddE);
                NotificationCenterV2.GetNc().RegisterEvent(mm);
            }

            return true;
        }
        //==============================
        public IRecord GetRecord(RecordIndex index)
        {
            return _mDataStore.GetRecord(index);
        }

        //====================================
        public int TotalNumberOfChannelForRecord(RecordIndex index)
        {
            var retValue = _mDataStore.GetRecord(index);
            // A record that does not exist reports zero channels.
            if (retValue == null) return 0;

            return retValue.GetTotalNumberOfVirtualChannels();
        }


        // VIRTUAL CHAN
        public DateTime GetStartTime(RecordVChannelIndex rChan)
        {
            IVirtualChannelData scopeChan = null;
            IDataBlockManager theHardwareChannel = null;
            var record = _mDataStore.GetRecord(rChan.Record);
            if (record != null)
            {
                // Resolves the virtual channel to its hardware channel, then reads the start time
                // stamped there by the first data block.
                scopeChan = record.GetChannelInfo(
                    rChan.Channel,
                    ObjectCreationE.Open_ExistingE);
            }

            if (scopeChan != null)
            {
                // Open_CreateE can create an empty block manager for the hardware channel if none
                // exists yet.
                theHardwareChannel = record.GetHardWareChannelData(
                    scopeChan.HardWareChannelNumber,
                    ObjectCreationE.Open_CreateE);
            }

            // Returns a default DateTime (DateTime.MinValue) when the record or channel
            // information is missing.
            if (theHardwareChannel == null) return new DateTime();

            return theHardwareChannel.RecordStartTime;
        }

        //===========================
        /// <summary>
        ///     Get the data for a channel
        /// </summary>
        /// <param name="rChan"></param>
        /// <param name="speed"></param>
        /// <param name="startPoint">point 1 not zero</param>
        /// <returns>enumerator</returns>
        // VIRTUAL Chan
        // Should really should use custom units
        public IDataEnumeratorTemplateV2<float> GetDataForChannelFromPoint(RecordVChannelIndex rChan,
            out ECorderSpeed speed, int startPoint)
        {
            // Calculation settings are looked up by virtual channel only, so they apply to that
            // channel in every record.
            var globalSettings =
                GetMasterDataStore().GlobalSettingForChannels.ChannelGlobalSetting(rChan.Channel);
            if (globalSettings.CalculationEnabled)
            {
                // A channel with calculation enabled returns the calculated stream; otherwise the
                // stored samples are returned with the channel's units.
                return GetCalDataForChannel(rChan, DataReturnType.DataPlusUnits, out speed, startPoint);
            }

            return GetDataForChannel(rChan, DataReturnType.DataPlusUnits, out speed, startPoint);
        }

        //===================================
        /// <summary>
        ///     Get the data for a channel
        /// </summary>
        /// <param name="rChan"></param>
        /// <param name="speed"></param>
        /// <param name="startPoint">point 1 not zero</param>
        /// <returns>enumerator</returns>
        // VIRTUAL Chan
        // Should really should use custom units
        public IDataEnumeratorTemplateV2<float> GetRawDataForChannelFromPoint(RecordVChannelIndex rChan,
            out ECorderSpeed speed, int startPoint)
        {
            // Always skips any channel calculation and reads the stored samples, with the
            // channel's units applied.
            return GetDataForChannel(rChan, DataReturnType.DataPlusUnits, out speed, startPoint);
        }

        //====================================
        /// <summary>
        ///     Get the data for a channel
        /// </summary>
        /// <param name="rChan"></param>
        /// <param name="speed"></param>
        /// <returns>enumerator</returns>
        // VIRTUAL Chan
        public IDataEnumeratorTemplateV2<float> GetRawDataForChannel(RecordVChannelIndex rChan, out ECorderSpeed speed)
        {
            // No units are passed, so the samples come back without unit conversion.
            return GetDataForChannel(rChan, DataReturnType.RawData, out speed);
        }

        //=========================
        /// <summary>
        ///     Get the data for a channel
        /// </summary>
        /// <param name="rChan"></param>
        /// <param name="speed"></param>
        /// <returns>enumerator</returns>
        // VIRTUAL Chan
        public IDataEnumeratorTemplateV2<float> GetDataForChannel(RecordVChannelIndex rChan, out ECorderSpeed speed)
        {
            return GetDataForChannel(rChan, DataReturnType.DataPlusUnits, out speed);
        }

        //=========================
        /// <summary>
        ///     Get the data for a channel with custom data
        /// </summary>
        /// <param name="rChan"></param>
        /// <param name="speed"></param>
        /// <returns>enumerator</returns>
        // VIRTUAL Chan
        public IDataEnumeratorTemplateV2<float> GetDataForChannelWithCustomUnits(RecordVChannelIndex rChan,
            out ECorderSpeed speed, IVirtualUnits customUnits, long startPoint)
        {
            // The caller's units replace the channel's own. With null customUnits,
            // GetDataForChannel passes no units at all.
            return GetDataForChannel(rChan, DataReturnType.SuppliedUnits, out speed, startPoint, customUnits);
        }

        private bool GetSelectionData(SelectionV2C selection, out ECorderSpeed sampledSpeed,
            out long totalNumber2Return, out long startIndex, out long endIndex, long maxSamples = 0)
        {
            // Outputs start at placeholder values (a speed built from 12, and -1 for counts and
            // indexes) so that failure paths still assign every out parameter.
            sampledSpeed = new ECorderSpeed(12);
            totalNumber2Return = -1;
            startIndex = -1;
            endIndex = -1;

            if (GetHardWareData(selection.GetRecordChannelIndex, out var record, out var chanData,
                out var hChannel) != ErrorsE.SOk)
            {
                DebugAssertError.Assert0(@"Assert0()");
                return false;
            }

            // A speed is read from the hardware data found by the lookup chain, then replaced by
            // that of the block manager reopened through the channel information below.
            sampledSpeed = hChannel.SamplingSpeed;
            IDataBlockManager hardwareChan = null;
            if (chanData != null && chanData.HardWareChannelNumber.Valid())
                hardwareChan = record.GetHardWareChannelData(chanData.HardWareChannelNumber,
                    ObjectCreationE.Open_ExistingE);

            if (hardwareChan == null)
            {
                DebugAssertError.Assert0(@"Assert0()");
                return false;
            }

            sampledSpeed = hardwareChan.SamplingSpeed;
            // Converts selection times to sample indexes, rounding halves away from zero. With a
            // 0.001 s interval, start 0.0125 s gives 13, end 0.0500 s gives 50, and the total is
            // 38.
            startIndex = (long)Math.Round(selection.SelectionStart.Seconds / sampledSpeed.SampleIntervalInSeconds,
                MidpointRounding.AwayFromZero);
            endIndex = (long)Math.Round(selection.SelectionEnd.Seconds / sampledSpeed.SampleIntervalInSeconds,
                MidpointRounding.AwayFromZero);
            totalNumber2Return = endIndex - startIndex + 1;
            // A positive maxSamples trims the end of the selection. Continuing the example with
            // maxSamples 20, overSize is 18, so endIndex becomes 32 and the total 20.
            if (maxSamples > 0)
                if (totalNumber2Return > maxSamples)
                {
                    var overSize = totalNumber2Return - maxSamples;
                    totalNumber2Return = totalNumber2Return - overSize;
                    endIndex = endIndex - overSize;
                }

            return true;
        }

        /// <summary>
        ///     Get the data one channel using the time specification
        /// </summary>
        /// <param name="selection"></param>
        /// <param name="sampledSpeed"></param>
        /// <param name="totalNumber2Return"></param>
        /// <returns> The array of data or null if cannot get selection or other problem</returns>
        public IDataEnumeratorTemplateV2<float> GetDataForChannelFromTime(SelectionV2C selection,
            out long totalNumber2Return, out ECorderSpeed sampledSpeed)
        {
            // Only the start index and count come from the selection. The enumerator itself starts
            // at startIndex, and its speed replaces the speed from the selection lookup.
            var valid = GetSelectionData(selection, out sampledSpeed, out totalNumber2Return, out var startIndex,
                out var endIndex);

            return !valid
                ? null
                : GetCalDataForChannel(selection.GetRecordChannelIndex, DataReturnType.DataPlusUnits,
                    out sampledSpeed, startIndex);
        }

        /// <summary>
        ///     Get the start and end points (indexes) to a point on the scope
        /// </summary>
        /// <param name="selection"></param> Time based based selection on the scope such as that done by a cursor
        /// <param name="totalNumber2Return"></param> Number of points in the selection
        /// <param name="startIndex"></param> The first index in a point N for the range of points desired
        /// <param name="endIndex"></param> The last index of a point y for a range of points in the scope
        /// <param name="maxSamples"></param>
        /// <returns></returns> True if the selection could be resolved
        public bool GetStartStopPointsFromSelection(SelectionV2C selection, out long totalNumber2Return,
            out long startIndex, out long endIndex, long maxSamples)
        {
            var valid = GetSelectionData(selection, out _, out totalNumber2Return, out startIndex, out endIndex,
                maxSamples);

            // Just reports whether the selection resolved; the indexes and count are already in
            // the out parameters.
            return !valid ? false : true;
        }

        /// <summary>
        /// Result codes of the record, channel information and hardware block lookup chain; the
        /// first failing step's code is returned.
        /// </summary>
        public enum ErrorsE
        {
            SOk,
            SBadRecord,
            SBadRecordInfo,
            SBadChannel,
            SBadHardwareChannel,
            SBadRobot
        }

        //========================================================

        /// <summary>
        ///     Does not create record, just geets it
        /// </summary>
        /// <param name="rChan"></param>
        /// <param name="record"></param>
        /// <returns>error</returns>
        public ErrorsE GetIRecord(RecordVChannelIndex rChan, out IRecord record)
        {
            // Looks up an existing record only; a missing one gives SBadRecord and a null record.
            record = _mDataStore.GetRecord(rChan.Record);
            if (record == null)
            {
                return ErrorsE.SBadRecord;
            }

            return ErrorsE.SOk;
        }

        /// <summary>
        /// Second step of the chain: it needs the record from GetIRecord, then opens existing
        /// channel information without creating it.
        /// </summary>
        private ErrorsE GetIChannelData(RecordVChannelIndex rChan, out IRecord record,
            out IVirtualChannelData channelData)
        {
            record = null;
            channelData = null;
            var error = GetIRecord(rChan, out record);
            if (error != ErrorsE.SOk) return error;

            channelData = record.GetChannelInfo(
                rChan.Channel,
                ObjectCreationE.Open_ExistingE);

            if (channelData == null)
            {
                return ErrorsE.SBadRecordInfo;
            }

            return ErrorsE.SOk;
        }

        /// <summary>
        /// Final step of the chain: the channel information's hardware channel number selects an
        /// existing block manager. When none exists, the result is SBadHardwareChannel, with record
        /// and channel data still set.
        /// </summary>
        private ErrorsE GetHardWareData(RecordVChannelIndex rChan, out IRecord record,
            out IVirtualChannelData channelData, out IDataBlockManager hChannel)
        {
            hChannel = null;
            record = null;
            channelData = null;
            var error = GetIChannelData(rChan, out record, out channelData);

            if (error != ErrorsE.SOk) return error;


            hChannel = record.GetHardWareChannelData(
                channelData.HardWareChannelNumber,
                ObjectCreationE.Open_ExistingE);

            if (hChannel == null)
            {
                return ErrorsE.SBadHardwareChannel;
            }

            return ErrorsE.SOk;
        }

        public IDataEnumeratorTemplateV2<float> GetCalDataForChannel(RecordVChannelIndex rChan,
            DataReturnType rawData, out ECorderSpeed speed, long startPoint)
        {
            var globalSettings =
                GetMasterDataStore().GlobalSettingForChannels.ChannelGlobalSetting(rChan.Channel);
            // The speed built from 9 stays in place when the calculation path finds no hardware
            // channel for the speed lookup.
            speed = new ECorderSpeed(9);
            if (globalSettings.CalculationEnabled)
            {
                // The calculation is rebuilt from its stored string on every call. Its data source
                // reads through this layer for the requested channel, starting at startPoint.
                var rawCalsString = globalSettings.CalculationString;
                _myCalculationsManager = new CalculationsManager<float>(rawCalsString);
                var src = new SweepsDataSources(this, rChan);
                _myCalculationsManager.SetDataSource(src, startPoint);

                _myCalculationsManager.Build();

                // The hardware lookup here only supplies the sampling speed; the data comes from
                // the calculation enumerator.
                GetHardWareData(rChan, out var record, out var chanData, out var hChannel);
                speed = hChannel?.SamplingSpeed ?? speed;
                return _myCalculationsManager.GetEnumerator();
            }

            // Without calculation, the normal data path is used with the requested return type.
            return GetDataForChannel(rChan, rawData, out speed, startPoint);
        }

        // VIRTUAL CHAN
        public enum DataReturnType
        {
            RawData,
            DataPlusUnits,
            SuppliedUnits
        }

        protected IDataEnumeratorTemplateV2<float> GetDataForChannel(RecordVChannelIndex rChan,
            DataReturnType rawData, out ECorderSpeed speed, long startPoint = 0,
            IVirtualUnits customUnits = null)
        {
            // A missing record asserts and returns null with a speed built from -1.
            if (GetIRecord(rChan, out var record) != ErrorsE.SOk)
            {
                DebugAssertError.Assert0(@"Assert0()");
                speed = new ECorderSpeed(-1);
                return null;
            }

            var scopeChan = record.GetChannelInfo(
                rChan.Channel,
                ObjectCreationE.Open_ExistingE);
            IDataBlockManager theHardwareChannel = null;

            // Missing channel information or an invalid hardware channel number also returns null
            // with a speed built from -1, but without an assert.
            if (scopeChan != null)
                if (scopeChan.HardWareChannelNumber.Valid())
                    theHardwareChannel = record.GetHardWareChannelData(scopeChan.HardWareChannelNumber,
                        ObjectCreationE.Open_ExistingE);


            if (theHardwareChannel == null)
            {
                speed = new ECorderSpeed(-1);
                return null;
            }

            speed = theHardwareChannel.SamplingSpeed;

            IVirtualUnits units = null;

            if (rawData == DataReturnType.DataPlusUnits)
            {
                units = GetUnits(rChan);
            }

            // SuppliedUnits with null custom units leaves units null, which behaves like RawData.
            if (rawData == DataReturnType.SuppliedUnits && customUnits != null)
            {
                units = customUnits;
            }

            // The block manager builds the enumerator from startPoint, using the chosen units and
            // the record-channel index.
            return theHardwareChannel.GetFloatEnumerator(units, startPoint, rChan);
        }

        //================================================================
        public IVirtualChannelData GetDefaultSettingsChannel(VirtualChannelIndex chan)
        {
            return _mDataStore.GetDefaultSettingsChannel(chan);
        }

        //====================================================
        public IRecord GetDefaultSettingsRecord()
        {
            return _mDataStore.GetDefaultSettingsRecord();
        }

        //========================================
        public bool GetMarkerValue(RecordVChannelIndex rChan, out float yValue, out double time)
        {
            yValue = 0.0f;
            time = 0;

            // Marker settings are per virtual channel. When the marker is disabled, the method
            // returns false with yValue and time left at zero.
            var info = new ChannelMarkerInfo(rChan.Channel);
            if (!info.MarkerEnabled)
                return false;

            // Does not attempt to do the unit conversion, does not use scaled values
            // Cache the value

            if (_mMarkerCache.valid_Cache(rChan, info.MarkerSample))
            {
                yValue = _mMarkerCache.MarkerCacheValue;
                time = _mMarkerCache.MarkerCacheTime;
                return true;
            }


            var dataStoreRecord = GetRecord(rChan.Record);
            var scopeChan = dataStoreRecord.GetChannelInfo(rChan.Channel, ObjectCreationE.Open_ExistingE);

            // 1 based measured from start point (1 based), read one too see if the Sample is valid,bad interface 
            var dataEnumerator = GetDataForChannelFromPoint(rChan, out var speed, info.MarkerSample + 1);
            if (dataEnumerator == null)
                return false;
            yValue = dataEnumerator.GetSampleV2(info.MarkerSample);
            // Time is the marker sample times the sample interval. Sample 250 at a 0.0001 s
            // interval gives 0.025 s.
            time = info.MarkerSample * speed.SampleIntervalInSeconds;

            _mMarkerCache.update_cache(rChan, info.MarkerSample, yValue, time);

            return true;
        }

        /// <summary>
        /// Remembers the result of the last marker lookup so that repeated redraws of an unchanged
        /// marker avoid reading data.
        /// </summary>
        public class MarkerCache
        {
            public MarkerCache()
            {
                MarkerCacheChannel = RecordVChannelIndex.Default;
                // A marker position of -1 marks the cache as not yet filled.
                MarkerPos = -1;
                MarkerCacheValue = 0;
                MarkerCacheTime = 0;
            }

            public RecordVChannelIndex MarkerCacheChannel { get; private set; }
            public int MarkerPos { get; private set; } // -1 in valid state
            public float MarkerCacheValue { get; private set; }
            public double MarkerCacheTime { get; private set; }


            /// <summary>
            /// A hit requires the same record, the same channel and the same marker sample; the
            /// cached value itself is not rechecked.
            /// </summary>
            public bool valid_Cache(RecordVChannelIndex rChan, int markerSample)
            {
                if (MarkerCacheChannel.Record == rChan.Record &&
                    MarkerCacheChannel.Channel == rChan.Channel && MarkerPos == markerSample)
                    return true;

                return false;
            }

            public void update_cache(RecordVChannelIndex index, int pos, float value, double time)
            {
                // Stores a clone of the index rather than the caller's instance, so changes to
                // that instance later do not change the cache key.
                MarkerCacheChannel = (RecordVChannelIndex)index.Clone();
                MarkerPos = pos;
                MarkerCacheValue = value;
                MarkerCacheTime = time;
            }
        }

        //========================================================
        /// <summary>
        ///     Get the actual units for a channel
        /// </summary>
        /// <param name="rChan"></param>
        /// <returns></returns>
        // VIRTUAL Chan
        public IVirtualUnits GetUnits(RecordVChannelIndex rChan)
        {
            // Returns null, rather than throwing, when the record or its channel information is
            // missing.
            var record = GetRecord(rChan.Record);
            if (record == null) return null;
            var chanInfo = record.GetChannelInfo(rChan.Channel, ObjectCreationE.Open_ExistingE);
            if (chanInfo == null) return null;
            return chanInfo.ChannelUnits;
        }

        public IVirtualChannelData VirtualChannelData(RecordVChannelIndex rChan)
        {
            var record = GetRecord(rChan.Record);

            var chanInfo = record.GetChannelInfo(rChan.Channel, ObjectCreationE.Open_ExistingE);
            if (chanInfo == null) return null;
            return chanInfo;
        }

        //========================================================
        // VIRTUAL Chan
        public void SetUnits(RecordVChannelIndex rChan, IVirtualUnits setUnits)
        {
            // The public form always announces the change so graphs redraw.
            SetUnits(rChan, setUnits, true);
        }

        //==================
        // VIRTUAL Chan
        protected void SetUnits(RecordVChannelIndex rChan, IVirtualUnits setUnits, bool sendEventMessage)
        {
            // A missing record or channel information asserts and returns without changing
            // anything.
            var record = GetRecord(rChan.Record);
            if (record == null)
            {
                DebugAssertError.Assert0(@"Assert0()");
                return;
            }

            var chanInfo = record.GetChannelInfo(rChan.Channel, ObjectCreationE.Open_ExistingE);
            if (chanInfo == null)
            {
                DebugAssertError.Assert0(@"Assert0()");
                return;
            }

            // Units are updated in place on the channel's existing units object, through the
            // non-scale update.
            chanInfo.ChannelUnits.UpdateUnitsNonScale(setUnits);

            if (sendEventMessage)
            {
                var mm = new EventMessageV2(ClassId.ManagementLayerE, ClassId.ManagementLayerE,
                    RalvivoThreadsV2.MainThread, MessageId.GraphInvalidE, PayLoadType.None);
                NotificationCenterV2.GetNc().RegisterEvent(mm);
            }
        }

        //====================================================
        // VIRTUAL Chan
        public void SetAllUnits(VirtualChannelIndex channelIndex, IVirtualUnits setUnits)
        {
            var count = _mDataStore.TotalNumberOfRecords();
            // Applies the units to this channel in every record and then in the default settings
            // record, sending one GraphInvalidE at the end. With 3 records, that is 4 updates and
            // 1 message.
            for (var i = 0; i < count; i++)
            {
                SetUnits(new RecordVChannelIndex((RecordIndex)i, channelIndex), setUnits, false);
            }

            SetUnits(new RecordVChannelIndex(RecordIndex.DefaultSettingsRecord, channelIndex), setUnits, false);
            var mm = new EventMessageV2(ClassId.ManagementLayerE, ClassId.ManagementLayerE, RalvivoThreadsV2.MainThread,
                MessageId.GraphInvalidE, PayLoadType.None);
            NotificationCenterV2.GetNc().RegisterEvent(mm);
        }

        /// <summary>
        /// The same settings object is read throughout this class for the recording record, viewing
        /// record, sampling mode and file name.
        /// </summary>
        public IRecordingSettings RunningSettings
        {
            get => _mRunningSettings;
            set => _mRunningSettings = value;
        }

        public MacroSupportManagerI GetMacroSupportManager => _mMacroSupportManager;

        public void ShowHardWareDebugWindow(Form mainForm)
        {
            _mHardWareInterface.Debug_DeviceDialog(mainForm);
        }

        public void ShowDataBlockDebugWindow(Form mainForm)
        {
            GetMasterDataStore()?.Debug_DeviceDialog(mainForm);
        }

        public void ShowDataPad()
        {
            // The data pad window is shown modally, so this call returns only when it closes.
            var dataStoreWin = new DataPadMainWindow(_myDataPadControl);
            dataStoreWin.ShowDialog();
        }

        public void AddSelectionToDataPad(SelectionV2C selections)
        {
            // Each added selection gets a new data source wrapping this layer.
            _myDataPadControl.AddData2DataPad(selections,
                new DataPadDataSource(GetManagementObjectCollection()));
        }


        /// <summary>
        ///     For Record and CHannel of selection in UI find what its speed and time
        /// </summary>
        /// <param name="rChannelSelection"></param>
        /// <param name=" speed"></param>
        /// <param name="dateTime"></param>
        public void FindRecordSpeedAndStartTime(RecordVChannelIndex rChannelSelection, out ECorderSpeed speed,
            out DateTime dateTime, out IVirtualUnits units)
        {
            // Defaults are null speed, null units and DateTime.MinValue. They stay in place when
            // the lookup chain fails.
            speed = null;
            units = null;
            dateTime = DateTime.MinValue;

            if (GetHardWareData(rChannelSelection, out var record, out var chanData, out var hChannel) ==
                ErrorsE.SOk)
            {
                if (hChannel != null)
                {
                    // Gives the caller a clone of the sampling speed rather than the stored
                    // object.
                    speed = (ECorderSpeed)hChannel.SamplingSpeed.Clone();
                    dateTime = hChannel.RecordStartTime;
                }

                units = chanData.ChannelUnits;
            }
        }

        public float ScaledValue(IHardwareUnits hardwareUnits, IVirtualUnits virtualUnits, float input)
        {
            // Hardware scaling is applied first and virtual scaling second, each only when
            // enabled. Raw 2.0 with hardware scale 10 and offset 0 gives 20; virtual scale 0.5 and
            // offset 1 then gives 11.
            if (hardwareUnits.ConversionOn)
            {
                hardwareUnits.GetScaleAndOffset(out var scale, out var offset);
                input = input * scale + offset;
            }

            if (virtualUnits.ConversionOn)
            {
                virtualUnits.GetScaleAndOffset(out var scale, out var offset);
                input = input * scale + offset;
            }

            return input;
        }

        public bool ScaleUnits(RecordVChannelIndex rChannel, out IHardwareUnits hardwareUnits,
            out IVirtualUnits virtualUnits)
        {
            var recordedInfo = GetHardwareRecordedInfo(rChannel, out var record, out var hChannel,
                out var channelData);
            hardwareUnits = null;
            virtualUnits = null;
            // On success the caller gets clones of the hardware and virtual units. Otherwise both
            // outputs are null and the method returns false.
            if (recordedInfo != null)
            {
                hardwareUnits = hChannel.HardwareUnits.CloneMe();
                virtualUnits = channelData.ChannelUnits.CloneVMe();
                return true;
            }

            return false;
        }

        public RecordedInformationFull GetHardwareRecordedInfo(RecordVChannelIndex rChannel, out IRecord record,
            out IDataBlockManager hChannel, out IVirtualChannelData channelData)
        {
            if (GetHardWareData(rChannel, out record, out channelData, out hChannel) == ErrorsE.SOk)
            {
                var recordInfo =
                    hChannel
                        .GetRecordedInformation(); // this may have to come from Device and not management object or cached

                // If rChan is default show unscaled gain
                if (rChannel.Record == RecordIndex.DefaultSettingsRecord)
                {
                    if (InterfaceFactoryNS.Settings.HardwareChannelManager.GetInputSettings(
                            hChannel.HardWareChannelNumber ) is HardWareChannelBaseSettings analogChanSetting)
                    {
                        var gain = analogChanSetting.GetUIGain();
                        recordInfo.HardWareRecordedGain = gain;
                    }
                }

                return recordInfo;
            }

            // Null means the lookup chain failed; the out parameters then hold whatever the chain
            // had found.
            return null;
        }


        public RecordedInformationFull GetHardwareRecordedInfo(RecordVChannelIndex rChannel)
        {
            // Convenience overload that discards the record, block manager and channel data.
            return GetHardwareRecordedInfo(rChannel, out var _, out var _, out var _);
        }  

        public bool HasAllDataBeenSaved()
        {
            // The answer comes entirely from the data store.
            return _mDataStore.HasAllDataBeenSaved();
        }
    }
}
