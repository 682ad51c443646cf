/*
 * Drives a recording made of one or more sweeps: it starts the sampling engine, routes engine
 * callbacks to the trigger buffer, and decides after each sweep whether to run another or stop.
 * Data callbacks go to Buffer4Trigger with a flag saying whether that channel should be searched
 * for a trigger. Once the trigger detector reports the sweep done, StopEngine asks MoreRuns2Go and
 * then either stops sampling or calls StartSamplingNext on the management layer. Single mode runs
 * one sweep, other modes the configured count, and repetitive mode keeps going until a cancel,
 * which StopTrackerSampling records in flags that MoreRuns2Go reads.
 */
using System;
using System.Threading;
using RalvivoCommon;
using InterfaceFactoryNS;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.Settings;
using InterfaceFactoryNS.QuickSetSettings;
using QuickSetSettings = InterfaceFactoryNS.QuickSetSettings;

namespace ManagementLayerNS.Trigger
{
    public class SamplingTracker2 : ISamplingTracker
    {
        /// <summary>
        /// Sweeps finished so far; raised only by MoreRuns2Go.
        /// </summary>
        private int RunCount { get; set; }
        private readonly IRecordingSettings _mRunningSettings;
        private readonly IManagementLayerSampling _mManagementLayer;

        /// <summary>
        /// True from the first StartTrackerEngine call until the final stop; it selects between a
        /// fresh start and a next-sweep start.
        /// </summary>
        private bool SamplingRunning { get; set; }
        /// <summary>
        /// Static, so one lock is shared by every tracker instance.
        /// </summary>
        private static readonly object StopEngineLocker = new object();
        public bool Running { get; set; }
        /// <summary>
        /// Number of sweeps to run; set to -1 by a cancel so that any run count meets the limit.
        /// </summary>
        private int TotalRunCount { get; set; }
        public bool UserHasClickedCannel { get; private set; }

        /// <summary>
        /// Cleared by StopTrackerSampling; when false, a user cancel ends sampling at once instead
        /// of after the current sweep.
        /// </summary>
        public bool SampleTillTheEndOfSweep { get; private set; }

        /// <summary>
        /// Gates trigger searching and StopEngine; it is off between the end of a sweep and the
        /// next start.
        /// </summary>
        public bool EnableSampleCollection { get; private set; }
        public DateTime TimeEngineStarted { get; private set; }

        /// <summary>
        /// Setting -1 makes RunCount &gt;= TotalRunCount true at the next check.
        /// </summary>
        private void EndSampling(bool userClickedCannel)
        {
            TotalRunCount = -1;
            UserHasClickedCannel = userClickedCannel;
        }


        public IBuffer4TriggerI Buffer4Trigger { get; set; }

        /// <summary>
        /// Number of hardware streams currently started, so the started and ended events fire once
        /// for all streams.
        /// </summary>
        private Int32 _mTotalSampleStreams;



        /// <summary>
        /// True only for the first stream, e.g. two streams starting give true and then false.
        /// </summary>
        private bool AddStream()
        {
            _mTotalSampleStreams++;
            DebugLogging.DebugWriteLine(IssueLevelE.Debug,
                "AddStream: " + _mTotalSampleStreams.ToString());
            if (_mTotalSampleStreams == 1)
            {
                return true;
            }
            return false;

        }

        /// <summary>
        /// True once the count reaches zero or below, that is, when the last stream has stopped.
        /// </summary>
        private bool RemoveStream()
        {
            _mTotalSampleStreams--;
            DebugLogging.DebugWriteLine(IssueLevelE.Debug,
                "RemoveStream: " + _mTotalSampleStreams.ToString());
            if (_mTotalSampleStreams <= 0)
            {
                return true;
            }
            return false;
        }

        public SamplingTracker2(IManagementLayerSampling managementLayer)
        {
            DebugLogging.DebugWriteLine(IssueLevelE.Debug,
                "create SamplingTracker");


            _mRunningSettings = managementLayer.RunningSettings;
            _mManagementLayer = managementLayer;
            EnableSampleCollection = false;
            UserHasClickedCannel = false;
            SampleTillTheEndOfSweep = true;
            SamplingRunning = false;
            Running = false;
            
            Buffer4Trigger = new Buffer4Trigger2(managementLayer.AddNewData2Record, new TriggerMethods(managementLayer.GetManagementObjectCollection()));
            
            _mTotalSampleStreams = 0;
            RunCount = 0;
            TotalRunCount = 1;
            // Single mode keeps TotalRunCount at 1; every other mode takes the configured sweep
            // count.
            if (QuickSetSettings.Trigger_Settings.Helper_SamplingMode != Trigger_Settings.SamplingMode.Single)
            {
                TotalRunCount = QuickSetSettings.Trigger_Settings.Helper_SamplingSweepRuns;
            }
        }

        /// <summary>
        /// Counts the finished sweep before deciding. A cancel while not sampling to the end
        /// disables collection and asks the management layer to drop the last run if empty,
        /// provided a trigger had been set or this was the first sweep.
        /// </summary>
        private bool MoreRuns2Go()
        {
            RunCount++;

            if (UserHasClickedCannel && SampleTillTheEndOfSweep == false)
            {
                EnableSampleCollection = false;

                DebugLogging.DebugWriteLine(IssueLevelE.Debug,
                    "UserHasClickedCannel");

                if (Buffer4Trigger.TriggerDetector.TriggerStartSample != -1 ||  RunCount <= 1)
                {
                    _mManagementLayer.RemoveLastRunIfEmpty();
                }
                    
                return false;
            }

            // Repetitive mode ignores the run limit and stops only on a cancel; e.g. with 3 runs
            // configured in Multiple mode, the third call returns false.
            if ((RunCount >= TotalRunCount &&
                QuickSetSettings.Trigger_Settings.Helper_SamplingMode != Trigger_Settings.SamplingMode.Repetitve) ||
                UserHasClickedCannel)
            {
                DebugLogging.DebugWriteLine(IssueLevelE.Info,
                    "MoreRuns2Go == false - " + RunCount.ToString());

                return false;
            }
            DebugLogging.DebugWriteLine(IssueLevelE.Info,
                "MoreRuns2Go == true - " + RunCount.ToString());
            return true;
        }

        public void StartTrackerEngine()
        {
            Console.WriteLine("StartEngine called");
            Console.WriteLine("TotalRunCount: " + TotalRunCount.ToString());
            Console.WriteLine("RunCount: " + RunCount.ToString());
           
            Running = true;

            // First start: prepares the buffer and starts the engine once; later calls start
            // further sweeps.
            if (SamplingRunning == false)
            {
                EnableSampleCollection = true;
                Buffer4Trigger.Setup2Sample();
                _mManagementLayer.StartSamplingEngineAction();
                SamplingRunning = true;
                TimeEngineStarted = DataTimes.GetUTcTimeNow;
            }
            else
            {
                // With the stimulator on, each sweep restarts the engine, delayed by the
                // configured gap when that gap is positive; without it the engine keeps running
                // and only the buffer is reset for the next sweep.
                if (QuickSetSettings.OutPut_StimularSettings.Helper_Stimulator_Enabled)
                {
                    EnableSampleCollection = true;

                    float delay = QuickSetSettings.Trigger_Settings.Helper_SamplingDelaymilSecondsBetweenSweeps;
                    var startTime = DataTimes.GetUTcTimeNow;
                    var newStart =  startTime.AddMilliseconds(delay);

                    _mManagementLayer.StopSampling(false);

                    Buffer4Trigger.Setup2Sample();

                    _mManagementLayer.StartSamplingEngineAction(delay > 0, newStart);

                    SamplingRunning = true;
                    TimeEngineStarted = DataTimes.GetUTcTimeNow;
                }
                else
                {
                    Buffer4Trigger.Setup4NextSweep();
                }


                EnableSampleCollection = true;

               
            }

            // Any start sample other than 0, including -1, posts a graph-invalidate message.
            if (Buffer4Trigger.TriggerDetector.TriggerStartSample != 0)
            {
                EventMessageV2 msg = new EventMessageV2(ClassId.ManagementLayerE, ClassId.ManagementLayerE,  RalvivoThreadsV2.MainThread, MessageId.GraphInvalidE, PayLoadType.None, null, PayLoadType.None, null);

                NotificationCenterV2.GetNc().RegisterEvent(msg);
            }
            // Announces waiting for a trigger when an analog trigger exists or a digital one is
            // being looked for.
            if (Buffer4Trigger.TriggerDetector.AnalogChanTrigger != null || Buffer4Trigger.TriggerDetector.AreWeLookingForDigitalTrigger)
                NotificationCenterV2.GetNc().RegisterEvent(new EventMessageV2(ClassId.ManagementLayerE, ClassId.ManagementLayerE, RalvivoThreadsV2.MainThread, MessageId.WaitingForTriggerE, PayLoadType.None, null, PayLoadType.None, null));
        }

        /// <summary>
        /// TryEnter does not wait, so a caller arriving while another is inside returns without
        /// doing anything. Because of the short-circuit, TryEnter runs only when collection is on,
        /// so the Exit in finally always matches a taken lock, and the flag is checked again inside
        /// because it may have been cleared meanwhile.
        /// </summary>
        private void StopEngine(int channel)
        {
            Console.WriteLine("StopEngine called:" + channel.ToString());
            if (EnableSampleCollection && Monitor.TryEnter(StopEngineLocker))
            {
                try
                {
                    if (EnableSampleCollection == false) return;

                    EnableSampleCollection = false;

                    // Last sweep: stops the engine and posts SamplingStoped.
                    if (SamplingRunning == true && !MoreRuns2Go())
                    {
                        SamplingRunning = false;
                        Running = false;
                      Console.WriteLine("mManagementLayer.StopSampling(false)");
                      _mManagementLayer.StopSampling(false);

                        EventMessageV2 message = new EventMessageV2(ClassId.ManagementLayerE, ClassId.ManagementLayerE,  RalvivoThreadsV2.MainThread, MessageId.SamplingStopedE, PayLoadType.None, null, PayLoadType.None, null);

                        NotificationCenterV2.GetNc().RegisterEvent(message);
                        return;
                    }


                    // Another sweep follows; with the stimulator on, sampling is stopped first.
                    if (QuickSetSettings.OutPut_StimularSettings.Helper_Stimulator_Enabled)
                    {
                        _mManagementLayer.StopSampling(false);
                    }


                    _mManagementLayer.StartSamplingNext();
                }
                finally
                {
                    Monitor.Exit(StopEngineLocker);
                }
               
            }
        }

        #region overritten

        /// <summary>
        /// Handles the data, started and stopped callbacks from the engine, then checks after every
        /// callback whether the current sweep is complete.
        /// </summary>
        public void CallBackHandler(CallBackType type, DataReceivedEventArgs data)
        {

           
            if (type == CallBackType.DataReceivedE)
            {
                HardwareClientChannelIndex chIndex = new HardwareClientChannelIndex(data.Chan);
                bool lookingForTrigger = false;

                // Trigger search only happens while collecting and before a trigger is found; a
                // digital channel searches only in digital mode, and an analog channel only when
                // it is the analog trigger's channel and digital mode is off.
                if (EnableSampleCollection && Buffer4Trigger.TriggerDetector.TriggerDetected == false)
                {
                    if (chIndex.IsDigital)
                    {
                        lookingForTrigger = Buffer4Trigger.TriggerDetector.AreWeLookingForDigitalTrigger;
                    }
                    else
                    {
                        lookingForTrigger = !Buffer4Trigger.TriggerDetector.AreWeLookingForDigitalTrigger &&
                                            Buffer4Trigger.TriggerDetector.AnalogChanTrigger != null &&
                                            chIndex == Buffer4Trigger.TriggerDetector.AnalogChanTrigger.HardWareChannelTrigger;
                    }
                }

                Buffer4Trigger.NewDataAdded(data, lookingForTrigger);
            }
            else if (type == CallBackType.SamplingStartedE)
            {
                _mRunningSettings.HardwareStateE = HardwareStateE.SamplingE;
                if (AddStream())
                {
                    NotificationCenterV2.GetNc().RegisterEvent(new EventMessageV2(ClassId.ManagementLayerE, ClassId.ManagementLayerE,
                        RalvivoThreadsV2.MainThread, MessageId.SamplingStartedE, PayLoadType.None, null, PayLoadType.None, null));
                }
            }
            else if (type == CallBackType.SamplingStopedE)
            {
                Buffer4Trigger.TriggerDetector.RecordingHasStopped();
                if (RemoveStream())
                {
                    _mRunningSettings.HardwareStateE = HardwareStateE.ReadyE;
                    NotificationCenterV2.GetNc().RegisterEvent(new EventMessageV2(ClassId.ManagementLayerE, ClassId.ManagementLayerE,
                        RalvivoThreadsV2.MainThread, MessageId.EndAllSamplingE, PayLoadType.None, null, PayLoadType.None, null));
                }

            }

            // data may be null for non-data callbacks; -10 is then passed as the channel, which
            // StopEngine only logs.
            if (Buffer4Trigger.TriggerDetector.AllDoneForCurrentSweep)
            {
                StopEngine(data?.Chan ?? -10);
            }
        }
        #endregion

        /// <summary>
        /// Guards against StopTrackerSampling being entered again before it returns.
        /// </summary>
        private bool _stopSamplingCalled;

        /// <summary>
        /// Returns false when a call is already in progress or when the stop is deferred. A user
        /// stop during a triggered Repetitive or Multiple sweep only sets UserHasClickedCannel;
        /// otherwise sampling to the end of the sweep is switched off and, for a user stop, the run
        /// limit is set to -1.
        /// </summary>
        public bool StopTrackerSampling(bool userClicked)
        {
            if (_stopSamplingCalled == true)
            {
                return false;
            }

            _stopSamplingCalled = true;

            if (userClicked == true)
            {
                UserHasClickedCannel = true;
            }



            if (
                (Buffer4Trigger.TriggerDetector.TriggerStartSample != -1 &&
                (QuickSetSettings.Trigger_Settings.Helper_SamplingMode == Trigger_Settings.SamplingMode.Repetitve ||
                QuickSetSettings.Trigger_Settings.Helper_SamplingMode == Trigger_Settings.SamplingMode.Multiple)
                ) && userClicked)
            {

                // Deferred: SampleTillTheEndOfSweep stays true, so MoreRuns2Go skips its first
                // branch and its second branch stops after this sweep.
                _stopSamplingCalled = false;
                return false;
            }

            SampleTillTheEndOfSweep = false;

            if (userClicked == true)
            {
                EndSampling(true);
            }

            _stopSamplingCalled = false;


            return true;

        }
    }
}
