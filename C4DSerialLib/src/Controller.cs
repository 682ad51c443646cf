/*
 * Hands one device command at a time to a SerialThread running on its own background thread, then
 * waits for the reply. StartComDevice opens the port and starts that thread. GetCommand and
 * SetCommand both go through PushCommand, which prepares the command, stores it in the
 * SerialThread, signals mWaitForNextCommand and waits on mWaitTillDone with retries. The two
 * events and the command lock are static, so every Controller instance in the process shares them.
 * Buffer and device-list calls pass straight through to the SerialThread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using C4DInterface;
using Exception = System.Exception;

namespace C4DSerialLib
{
    public class Controller
    {

        private readonly SerialThread mSerialThread;
        private Thread mSerialThreadController;
        /// <summary>
        /// AutoResetEvents release one waiter per Set and then reset themselves. Because they are
        /// static, they outlive a Controller that gets replaced.
        /// </summary>
        public static EventWaitHandle mWaitForNextCommand = new AutoResetEvent(false);
        public static EventWaitHandle mWaitTillDone = new AutoResetEvent(false);

        #region Thread Control

        /// <summary>
        /// Static, so PushCommand calls from any Controller instance run strictly one at a time.
        /// </summary>
        private static readonly object mCommandControlBlocker = new object();

        public Controller()
        {
            mSerialThread = new SerialThread();
        }

        public bool StartComDevice(string port)
        {
            mSerialThread.SerialOpenPort(port);
            if (mSerialThread.PortOpen())
            {
                // Background, so this thread does not keep the process alive at exit; it is
                // started only when the port actually opened.
                mSerialThreadController = new Thread(mSerialThread.Loop) { IsBackground = true };
                mSerialThreadController.Start();
                return true;
            }

            return false;
        }

        public void Disconnect()
        {
            mSerialThread.Disconnect();
            // Set after the SerialThread disconnects so that anything blocked on
            // mWaitForNextCommand is released instead of left waiting.
            mWaitForNextCommand.Set();
        }

        public bool Checkstatus()
        {
            return mSerialThread.Checkstatus();
        }

        public C4DCommands GetCommand(ref C4DCommands newCommand, out bool worked)
        {
            return PushCommand(ref newCommand, out worked, false);
        }

        public C4DCommands SetCommand(ref C4DCommands newCommand, out bool worked)
        {
            return PushCommand(ref newCommand, out worked, true);
        }

        /// <summary>
        /// Retry budget depends on the command type: the default is 2 with 2 s waits, ChanInfo gets
        /// 3, and C4DHeadInfo gets 1 with 0.5 s waits. Once the count passes the budget or the port
        /// is closed, the first pass sets aborted and the next pass gives up with worked = false,
        /// unless aborted was cleared elsewhere. Default example: waits 1 and 2 are within budget,
        /// wait 3 sets aborted and wait 4 fails, so up to about 8 s. Any successful wait breaks
        /// with worked still true.
        /// </summary>
        private C4DCommands PushCommand(ref C4DCommands newCommand, out bool worked, bool setCommand)
        {
            var maxLoopCount = 2;
            var loopCount = 0;
            var waitSuccess = false;

            worked = true;

            var sendTimeOut = 2.0;

            if (newCommand.GetType() == typeof(ChanInfo))
            {
                maxLoopCount = 3;
            }
            else if (newCommand.GetType() == typeof(C4DHeadInfo))
            {
                maxLoopCount = 1;
                sendTimeOut = 0.5;
            }

            lock (mCommandControlBlocker)
            {
                if (setCommand)
                    newCommand.SetValue();
                else
                    newCommand.GetValue();

                mSerialThread.mC4DCommands = newCommand;
                mSerialThread.aborted = false;
                mWaitForNextCommand.Set();

                // Commands whose reply is discarded return after a 20 ms pause without waiting on
                // mWaitTillDone; mReadyLock is set here instead and worked stays true.
                if (newCommand.ThrowAwayResults())
                {
                    Thread.Sleep(20);
                    mSerialThread.mReadyLock.Set();
                    return mSerialThread.mC4DCommands;
                }

                while (true)
                {
                    loopCount++;
                    AddToBuffer("Wait mWaitTillDone.WaitOne:" + (setCommand
                        ? newCommand.SetCommand()
                        : newCommand.GetCommand()), SerialThread.DebugLevel.Threading);
                    waitSuccess = mWaitTillDone.WaitOne(TimeSpan.FromSeconds(sendTimeOut));
                    if (!mSerialThread.PortOpen() || loopCount > maxLoopCount)
                    {
                        RalvivoCommon.DebugLogging.DebugWriteLine(RalvivoCommon.IssueLevelE.Error,
                            "DEBUG:Time Out - " +
                            (setCommand ? newCommand.SetCommand() : newCommand.GetCommand()) +
                            "\n");

                        if (mSerialThread.aborted)
                        {
                            // we have been aborted and no answer!
                            worked = false;
                            break;
                        }

                        mSerialThread.aborted = true;
                    }

                    if (waitSuccess)
                        break;
                }
            }

            // Returns the object held in mSerialThread.mC4DCommands; callers cast it to the
            // concrete command type they sent.
            return mSerialThread.mC4DCommands;
        }

        public List<C4DSharedStruct> GetDeviceList()
        {
            return mSerialThread.GetDeviceList();
        }

        public bool TurnBufferOn(bool buff)
        {
            return mSerialThread.TurnBufferOn(buff);
        }

        public string GetBuffer()
        {
            return mSerialThread.GetBuffer();
        }

        public void AddToBuffer(string note,
            SerialThread.DebugLevel level = SerialThread.DebugLevel.Normal)
        {
            mSerialThread.AddToBuffer(note, level);
        }

        #endregion

    }
}
