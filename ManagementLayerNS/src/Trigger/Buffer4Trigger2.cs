using System;
using InterfaceFactoryNS;
using InterfaceFactoryNS.CommonTypes;

namespace ManagementLayerNS.Trigger
{
    /// <summary>
    /// Class Buffer4Trigger2: Create a list of Queues which will be used with trigger detector.
    /// </summary>
    public class Buffer4Trigger2 : IBuffer4TriggerI
    {
        private const int BufferSize = 1000000;

        private IChannelBufferI<double>[] _analogInput;
        private readonly AddSamplesCallBack _mAddSamplesCallBack;
        private readonly ITriggerMethods _triggerMethods;
        /// <summary>
        /// Static, so one lock is shared by all instances.
        /// </summary>
        private static readonly object NewDatalocker = new object();

        public delegate void AddSamplesCallBack(DataReceivedEventArgs data);

        public int BufferSampleSize
        {
            get { return BufferSize; }
        }

        public ITriggerDetectorI TriggerDetector { get; private set; }

        public Buffer4Trigger2(AddSamplesCallBack addSamplesCallBack, ITriggerMethods triggerDetectorI)
        {
            lock (NewDatalocker)
            {
                _mAddSamplesCallBack = addSamplesCallBack;
                _triggerMethods = triggerDetectorI;
            }
        }

        /// <summary>
        /// Setup2Sample is called for the first sweep. The digital channel filter can't be setup in
        /// NextSetup because it is created after the analog input channels and there is a check on
        /// the input buffer to make sure it is not null.
        /// </summary>
        public void Setup2Sample()
        {                            
            // Lets setup the input buffers(8) 
            _analogInput = new IChannelBufferI<double>[8];
            TriggerDetector = new TriggerDetector(_triggerMethods, BufferSize, true) {DigtialBit = null};
        }

        /// <summary>
        /// Since the "Max Buffer size" can be larger than all the data collected for all the sweeps (buffer might have
        /// enough for 10 sweeps and we are doing 100), it is nice to resuse the buffers. So you wait until the trigger
        /// is found then you "next" the buffers and reuse the previous memory.
        /// </summary>
        public void Setup4NextSweep()
        {
            lock (NewDatalocker)
            {
                // The new detector is created before the loop so every reused buffer is moved onto
                // it.
                TriggerDetector = new TriggerDetector(_triggerMethods, BufferSize, false);
                foreach (var buffer in _analogInput)
                {
                    if(buffer != null)
                        buffer.NextSweep(TriggerDetector);
                }
            }
        }

        public void NewDataAdded(DataReceivedEventArgs data,bool lookingForTrigger)
        {
            bool complete;
            bool anyBufferFound;
            lock (NewDatalocker)
            {
                var hcci = new HardwareClientChannelIndex(data.Chan);
                if (hcci.IsDigital) // Special handling for digital channel
                {
                    // The digital buffer is created on the first digital sample and uses channel
                    // index -1.
                    if (TriggerDetector.DigtialBit == null)
                        TriggerDetector.DigtialBit = new ChannelBuffer2<bool>(BufferSize, TriggerDetector, new HardwareClientChannelIndex(-1));
                    TriggerDetector.DigtialBit.ProcessNextDigitalSample(data.DigatalValues, lookingForTrigger);               
                }
                else
                {
                    // hcci.Value indexes the eight-slot array, so it must be 0 to 7. Setup2Sample
                    // must run first or the array is null.
                    if (_analogInput[hcci.Value] == null)
                        _analogInput[hcci.Value] = new ChannelBuffer2<double>(BufferSize, TriggerDetector, hcci);

                    _analogInput[hcci.Value].AddData(data.Values,lookingForTrigger);

                    DataReceivedEventArgs results = _analogInput[hcci.Value].Samples_For_Graph(TriggerDetector, hcci.Value);
                    // The callback runs while the lock is held, and only when there are samples to
                    // draw.
                    if(results != null)
                        _mAddSamplesCallBack(results);
                }
            }
            // This check runs outside the lock. The sweep counts as complete only when every
            // analog buffer that exists has sent exactly RunSampleSizeNeeded samples to the graph.
            complete = true;
            anyBufferFound = false;
            foreach (var inputBuffer in _analogInput)
            {
                if (inputBuffer != null)
                {
                    anyBufferFound = true; // At least 1 buffer was checked
                    if (inputBuffer.SweepSamplesSent2Graph != TriggerDetector.RunSampleSizeNeeded)
                        complete = false;
                }
            }
            // anyBufferFound turns true once any analog buffer exists. With no analog buffers, the
            // sweep is never reported complete, even if digital data arrived.
            if (!anyBufferFound)
                complete = false;
            TriggerDetector.Update_trigger_state(complete);
        }
    }
}
