using System;
using System.Linq;
using InterfaceFactoryNS.CommonTypes;
using ManagementLayerNS.Channel_Management;

namespace ManagementLayerNS.Trigger
{
    /// <summary>
    /// Analog trigger that watches a single hardware channel.
    /// </summary>
    public interface IAnalogChannelTrigger:ITriggerInfo
    {
        HardwareClientChannelIndex HardWareChannelTrigger { get; }
        // Detect The Trigger Point in the Data.  This can Start and End the Sampling.
        // sampleCountG is the absolute position of the sample point, the trigger is offset
        // for this start delay for recording.
        long ProcessNextSample(long sampleCountG, float newData, long triggerSampleStart);
    }

    public interface IBuffer4TriggerI
    {
        /// <summary>
        /// Buffers incoming data until the trigger fires, then passes sweeps on to the graph.
        /// </summary>
        ITriggerDetectorI TriggerDetector { get; }

        // Called before every recording.
        void Setup2Sample();

        // Called after the trigger has happened at the beginning of each new output to graph.
        void Setup4NextSweep();
        void NewDataAdded(InterfaceFactoryNS.DataReceivedEventArgs data,bool lookingForTrigger);
    }

    public interface IChannelBufferI<T>
    {
        /// <summary>
        /// Starts a new sweep from the state held by the trigger detector.
        /// </summary>
        void NextSweep(ITriggerDetectorI triggerDetector);

        // Specialized on for byte type for digital channel.
        bool ProcessNextDigitalSample(ushort[] newDataA, bool looking);
 
        void AddData(T[] newDataA, bool looking);

        // Returns the Graphs per channel. There shoule be enough samples in the channel
        // buffer to make an allocation.
        InterfaceFactoryNS.DataReceivedEventArgs Samples_For_Graph(ITriggerDetectorI triggerDetector,int chan);

        long SweepSamplesSent2Graph { get; }
    }

    public interface IDigitalTriggerInfo:ITriggerInfo
    {
        /// <summary>
        /// triggerSampleStartRef is passed by ref, so the trigger start may be changed while a
        /// sample is processed.
        /// </summary>
        bool ProcessNextDigitalSample(long sampleCountG, ushort item, bool looking, ref long triggerSampleStartRef);

        bool MarkerChannelEanbled(HardwareClientChannelIndex hwChannel);

        float MarkerLevel();
    }

    /// <summary>
    /// Tracks one sampling run: data callbacks, the running state and how the run was stopped.
    /// </summary>
    public interface ISamplingTracker
    {
        IBuffer4TriggerI Buffer4Trigger { get; }

        // TRUE if collection samples, false when sweep is done or a request to
        // stop sampling has been made.
        bool EnableSampleCollection { get; }

        // Callback to data received
        void CallBackHandler(InterfaceFactoryNS.CallBackType type, InterfaceFactoryNS.DataReceivedEventArgs data);

        // User has Click Done before the recording is finished. 
        // Used to signal to stop recording.
        bool UserHasClickedCannel { get; }

        DateTime TimeEngineStarted { get; }

        /// <summary>
        /// When true the run carries on until the current sweep is complete before it stops.
        /// </summary>
        bool SampleTillTheEndOfSweep { get; }

        bool Running { get; }
        void StartTrackerEngine();

        // stop the hardware and send in the user clicked variable to pass in to the layers below.
        // TRUE means stopped by user.
        bool StopTrackerSampling(bool userClicked);
    }
    
    /// <summary>
    /// Trigger state shared by the buffers during a run; the sample counts are absolute positions
    /// in the run.
    /// </summary>
    public interface ITriggerDetectorI
    {
        bool AreWeLookingForDigitalTrigger { get; }
        bool TriggerDetected { get; }
        /// <summary>
        /// When this does not match the graph sample count, sweeps and graph displays do not line
        /// up.
        /// </summary>
        long RunSampleSizeNeeded { get; } // should be the same as graph sample count

        long TriggerStartSample { get; set; }
        long DelayInSamplesBeforeTrigger { get; } // what sets the mark for trigger delay
        long TriggerMarkerSamplePoint { get; } // This is the index at the second for the trigger
        long TriggerDetectedSampleG { get; set; }

        /// <summary>
        /// Useed in ProcessBitChannelTrigger to signal the trigger has happened.
        /// </summary>
        long ChannelMarkerTriggerStartSampleG { get; }
        IDigitalTriggerInfo DigitalTrigger { get; }
        IAnalogChannelTrigger AnalogChanTrigger { get; }
 
        IChannelBufferI<bool> DigtialBit { get; set; }

        // Setup start time the first time records sent to graph for displaying.
        DateTime UpdateStartTime(DateTime startTime);

        /// <summary>
        /// collectedDone tells the detector that the samples for the current sweep have all been
        /// collected.
        /// </summary>
        void Update_trigger_state(bool collectedDone);
        void RecordingHasStopped();
        bool AllDoneForCurrentSweep { get; }
    }

    public interface ITriggerInfo
    {
        // How many samples from the trigger point should be put in the
        // screen 0 would tigger at the start
        long OffSetCount{get;}
    }

    public interface ITriggerMethods
    {
        ScopeTimeSettings GetSpeedAndTimeForAllChannels();
        IHardwareUnits ChannelHardWareUnits(HardwareClientChannelIndex index);
        void Reset4NewRun();
        void SetTriggerContactMode();
        DigitalInputStatus GetTriggerBit();
        IVirtualUnits GetUnitsForVirtualChannel(RecordVChannelIndex index);
        InterfaceFactoryNS.Interfaces.IVirtualChannelData GetVirtualChannelData(RecordVChannelIndex index);
    }
}
