/*
 * Holds one channel's samples in a fixed-size ring and hands out the part after the trigger point
 * for graphing, one sweep at a time. Samples come in through AddData and AddSData, or through
 * ProcessNextDigitalSample, which stores the digital trigger's per-word result instead of the raw
 * word. While a trigger is being searched for, each analog sample is also fed to the detector,
 * which stores a trigger position relative to the sweep start. Samples_For_Graph then returns the
 * samples between the last read position and the newest one, capped at the sweep's needed size,
 * and NextSweep moves the sweep start forward so later trigger positions are measured from there.
 */
using System;
using RalvivoCommon;
using InterfaceFactoryNS;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.Settings;
using QuickSetSettings = InterfaceFactoryNS.QuickSetSettings;


namespace ManagementLayerNS.Trigger
{
    public class ChannelBuffer2<T> : IChannelBufferI<T>
    {

        /// <summary>
        /// Ring storage: absolute sample n lives at slot n % _buffersize, since writing starts at
        /// slot 0 while the absolute count also starts at 0.
        /// </summary>
        private readonly T[] _channelBuffer;
        private readonly Int32 _buffersize;
        private ITriggerDetectorI _mTriggerDetector;
        private readonly HardwareClientChannelIndex _hwChannel;

        public long SweepSamplesSent2Graph { get; private set; }

        /// <summary>
        /// Ring slot of the last write; it starts at -1 so the first sample lands in slot 0.
        /// </summary>
        private long LastestSampleAddedPosG { get; set; }
        /// <summary>
        /// Absolute number of samples ever added, which is also the absolute index the next sample
        /// will get.
        /// </summary>
        private long BufferSampleCountG { get; set; }
        /// <summary>
        /// Absolute index where the current sweep begins; trigger positions held by the detector
        /// are relative to it.
        /// </summary>
        private long BufferStartSampleG { get; set; }
        /// <summary>
        /// Absolute index of the next sample to send to the graph.
        /// </summary>
        private long CurrentSampleProcessedLocationG { get; set; }

        /// <summary>
        /// Maps an absolute sample index onto its ring slot, e.g. with size 1000, sample 2500 is
        /// read from slot 500.
        /// </summary>
        private T GetBufferIndexG(Int64 index)
        {
            return _channelBuffer[index % _buffersize];
        }

        private void debugBuffer(string log)
        {
            Console.WriteLine(log);
        }



        private void SetBufferIndex(Int64 index, T v)
        {
            DebugAssertError.Assert((index < _buffersize), "Assert()");

            _channelBuffer[index] = v;
        }

        /// <summary>
        /// Turns a sweep-relative position into an absolute one, e.g. sweep start 5000 and index 20
        /// give 5020.
        /// </summary>
        public long GetTriggerIndex(Int64 index)
        {

            return BufferStartSampleG + index;
        }


        public ChannelBuffer2(Int32 bufferS, ITriggerDetectorI triggerDetector, HardwareClientChannelIndex hChannel)
        {
            _hwChannel = hChannel;
            _buffersize = bufferS;
            _channelBuffer = new T[_buffersize];
            _mTriggerDetector = triggerDetector;
            LastestSampleAddedPosG = -1;
            CurrentSampleProcessedLocationG = 0;
            SweepSamplesSent2Graph = 0;
            BufferSampleCountG = 0;
            BufferStartSampleG = 0;
            // Reads TriggerStartSample from the detector, so the detector must already be set up
            // when the buffer is built.
            AddStartDelay();
        }

        /// <summary>
        /// Skips a positive preset trigger start by advancing the read position; zero or -1 leave
        /// it unchanged.
        /// </summary>
        private void AddStartDelay()
        {
            if (_mTriggerDetector.TriggerStartSample > 0)
            {
                CurrentSampleProcessedLocationG += _mTriggerDetector.TriggerStartSample;
            }
        }

        /// <summary>
        /// Order matters: the read position first moves by the new detector's pre-trigger delay and
        /// start sample, and only then becomes the new sweep start. Example: read position 3000,
        /// delay 100 and start sample 0 give a sweep start of 3100.
        /// </summary>
        public void NextSweep(ITriggerDetectorI triggerDetector)
        {
            _mTriggerDetector = triggerDetector;
            CurrentSampleProcessedLocationG += _mTriggerDetector.DelayInSamplesBeforeTrigger;
            AddStartDelay();
            BufferStartSampleG = CurrentSampleProcessedLocationG;
            SweepSamplesSent2Graph = 0;
        }


        /// <summary>
        /// Returns false with nothing stored when there is no digital trigger. Otherwise each word
        /// goes to the digital trigger with its absolute index, which may update TriggerStartSample
        /// through the ref argument, and the returned bool is stored, converted to T.
        /// </summary>
        public Boolean ProcessNextDigitalSample(ushort[] newDataA, bool looking)
        {
            if (_mTriggerDetector.DigitalTrigger == null)
            {
                return false;
            }

            
            foreach (UInt16 u in newDataA)
            {
                long dataBits = _mTriggerDetector.TriggerStartSample;
                Boolean d = _mTriggerDetector.DigitalTrigger.ProcessNextDigitalSample(BufferSampleCountG, u, looking, ref dataBits);
                _mTriggerDetector.TriggerStartSample = dataBits;
                // Stored with looking set to false, so the analog detector in AddSData is never
                // consulted for digital input.
                AddSData((T) Convert.ChangeType(d, typeof(T)), false);
            }


            // True only while searching, once a start sample other than -1 has been set.
            return (looking && _mTriggerDetector.TriggerStartSample != -1);
        }


        /// <summary>
        /// Returns null until a trigger position is known and the buffer has grown past its
        /// absolute index.
        /// </summary>
        public DataReceivedEventArgs Samples_For_Graph(ITriggerDetectorI triggerDetector, int chan)
        {

            if (triggerDetector.TriggerStartSample < 0 ||
                BufferSampleCountG < GetTriggerIndex(triggerDetector.TriggerStartSample))
            {
                debugBuffer("Samples_For_Graph: have not trigged yet");

                return null;
            }

            // Records the absolute trigger index once per detector; -1 means it has not been
            // recorded yet.
            if (triggerDetector.TriggerDetectedSampleG == -1)
            {
                triggerDetector.TriggerDetectedSampleG = GetTriggerIndex(triggerDetector.TriggerStartSample);
            }

            Math.Max(GetTriggerIndex(triggerDetector.TriggerStartSample), CurrentSampleProcessedLocationG);

            // Skips any samples before the trigger, but never moves the read position backwards.
            CurrentSampleProcessedLocationG = Math.Max(GetTriggerIndex(triggerDetector.TriggerStartSample),
                CurrentSampleProcessedLocationG);

            long sampleCountL = BufferSampleCountG - CurrentSampleProcessedLocationG;

            // Caps the sweep at RunSampleSizeNeeded: with 900 already sent, 300 available and 1000
            // needed, 300 - (1200 - 1000) = 100 samples go out.
            if (SweepSamplesSent2Graph + sampleCountL > _mTriggerDetector.RunSampleSizeNeeded)
            {
                sampleCountL -= SweepSamplesSent2Graph + sampleCountL -  _mTriggerDetector.RunSampleSizeNeeded;
                debugBuffer("Samples_For_Graph: totalSample: " + sampleCountL); 
            }

            // Zero or less means the sweep is already full or nothing new has arrived.
            if (sampleCountL <= 0)
            {
                return null;
            }

            SweepSamplesSent2Graph += sampleCountL;

            DataReceivedEventArgs returnEventArgs = new DataReceivedEventArgs();

            returnEventArgs.Chan = chan;
            returnEventArgs.Values = new double[sampleCountL];

            short marketChannel = QuickSetSettings.Trigger_Settings.Helper_TriggerMarkerChannel;
            bool isMarkerChannel = (marketChannel >= 0 && chan == marketChannel);

            for (int i = 0; i < sampleCountL; i++)
            {
                long sampleNumf = (CurrentSampleProcessedLocationG + i);


                // On the marker channel, the one sample at the marker position is replaced by half
                // the marker level.
                if (isMarkerChannel && triggerDetector.ChannelMarkerTriggerStartSampleG == sampleNumf &&
                    _mTriggerDetector.DigitalTrigger != null)
                {
                    returnEventArgs.Values[i] = _mTriggerDetector.DigitalTrigger.MarkerLevel() / 2.0f;
                }
                else
                {
                    returnEventArgs.Values[i] = (double) Convert.ChangeType(GetBufferIndexG(sampleNumf), typeof(double));
                }
            }

            // Advancing by the count sent keeps the next call from returning the same samples.
            CurrentSampleProcessedLocationG += sampleCountL;
            return returnEventArgs;
        }

        public void AddData(T[] newDataA, bool looking)
        {
            foreach (T d in newDataA)
            {
                AddSData(d, looking);
            }
        }


        /// <summary>
        /// Wraps the write slot back to 0 when it reaches the buffer size, so with size 4 the slots
        /// go 0, 1, 2, 3, 0.
        /// </summary>
        public void AddSData(T newData, bool looking)
        {
            LastestSampleAddedPosG++;
            if (_buffersize == LastestSampleAddedPosG)
            {
                LastestSampleAddedPosG = 0;
            }

            if (_mTriggerDetector.DigitalTrigger != null)
            {
                if (_mTriggerDetector.DigitalTrigger.MarkerChannelEanbled(_hwChannel) &&
                    _mTriggerDetector.DigtialBit != null)
                {
                    SetBufferIndex(LastestSampleAddedPosG, newData);
                }
                else
                {
                    SetBufferIndex(LastestSampleAddedPosG, newData);
                }
            }
            else
            {
                SetBufferIndex(LastestSampleAddedPosG, newData);
            }


            // The analog detector only sees samples at or after the sweep start, and only until a
            // position is set; it gets the absolute index and the stored start sample, which is -1
            // here.
            if (looking && _mTriggerDetector.TriggerStartSample == -1 && BufferSampleCountG >= BufferStartSampleG)
            {
                long retVal = _mTriggerDetector.AnalogChanTrigger.ProcessNextSample(BufferSampleCountG,
                    (float) Convert.ChangeType(newData, typeof(float)), _mTriggerDetector.TriggerStartSample);

                // A non-negative result is absolute and is made sweep-relative; negative results
                // are stored unchanged, so -1 keeps meaning not found.
                if (retVal >= 0)
                {
                    retVal = retVal - GetTriggerIndex(0);
                }

                _mTriggerDetector.TriggerStartSample = retVal;
            }

            // Incremented after the trigger check, so the detector is given this sample's own
            // absolute index.
            BufferSampleCountG++;
        }

    }
}
