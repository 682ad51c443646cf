/*
 * Finds serial devices by scanning the Windows device registry for one USB vendor and product ID
 * pair, checks which of their COM ports exist and can be opened, then opens one at 115200 baud 8N1
 * and runs a request and reply exchange over it. Loop waits on Controller.mWaitForNextCommand,
 * writes the current command's get or set text, and blocks in SendData on mReadyLock until
 * spSerial_DataReceived has read the expected reply lines, handed them to the command and
 * signalled mReadyLock and Controller.mWaitTillDone. A failed write calls Disconnect, which clears
 * mPortOpen and so ends Loop. An optional static buffer records commands and replies under a
 * static lock.
 */
using System;
using System.IO.Ports;
using System.Threading;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Text.RegularExpressions;
using C4DInterface;
using RalvivoCommon;

namespace C4DSerialLib
{
    public class SerialThread
    {
        /// <summary>
        /// Hex IDs placed into the registry key pattern ^VID_{0}&amp;PID_{1} in ComPortNames; only
        /// device keys whose names begin with this pair are listed.
        /// </summary>
        private const string VID = "230E";
        private const string PID = "0301";

        private SerialPort mEcorderSerial;
        public C4DCommands mC4DCommands;
        private bool mPortOpen;
        /// <summary>
        /// Static, so all SerialThread instances share one buffer, while mWriteToBuffer is per
        /// instance; it is created lazily by TurnBufferOn(true), and every reader checks
        /// mWriteToBuffer before touching it.
        /// </summary>
        private static MyBuffer myBuffer = null;
        /// <summary>
        /// Checked inside the reply loop of spSerial_DataReceived, where it is the only way to stop
        /// waiting for reply lines that never arrive.
        /// </summary>
        public bool aborted;
        private bool mWriteToBuffer;

        public enum DebugLevel
        {
            Normal = 0,
            Threading = 2
        };

        /// <summary>
        /// Returns the previous setting so a caller can restore it; turning recording off keeps
        /// whatever text is already in the buffer.
        /// </summary>
        public bool TurnBufferOn(bool buffOn)
        {
            bool old = mWriteToBuffer;
            mWriteToBuffer = buffOn;
            if (mWriteToBuffer && myBuffer == null)
            {   // initialize it
                myBuffer = new MyBuffer();
            }
            return old;
        }

        /// <summary>
        /// Static because the buffer it guards is static and shared across instances.
        /// </summary>
        private static readonly object _BufferLocker = new object();

        /// <summary>
        /// Only Normal level notes are recorded; Threading trace notes are dropped here even when
        /// recording is on.
        /// </summary>
        public void AddToBuffer(string note, DebugLevel level = SerialThread.DebugLevel.Normal)
        {
            // temporarily we are not using debug levels.
            if (level != SerialThread.DebugLevel.Normal)
            {
                return;
            }

            if (!mWriteToBuffer)
            {
                return;
            }

            lock (_BufferLocker)
            {                
                myBuffer.AddString(note);
            }
        }

        /// <summary>
        /// Reading and clearing happen under the same lock, so a line added by another thread
        /// cannot slip in between and be lost; when recording is off this returns an empty string
        /// even if older text remains.
        /// </summary>
        public string GetBuffer()
        {
            if (!mWriteToBuffer)
            {
                return "";
            }
            lock (_BufferLocker)
            {
                string buff = myBuffer.GetBuffer().ToString();
                myBuffer.GetBuffer().Clear();
                return buff;
            }
        }

        /// <summary>
        /// Returns the registry matches whose port name is present in SerialPort.GetPortNames, with
        /// MAvailable set true when a trial open succeeds. For example, if the registry lists COM3
        /// and COM7 but only COM3 is present, one entry for COM3 comes back. Gives an empty list
        /// when nothing matches and null if any step throws.
        /// </summary>
        public List<C4DSharedStruct>  GetDeviceList()
        {
            DebugLogging.DebugWriteLine(EventE.UI,IssueLevelE.Detail, "Look for Device List");
            try
            {
                List<C4DSharedStruct>lMyList=ComPortNames(VID, PID);
                List<C4DSharedStruct> returnList = new List<C4DSharedStruct>();
                if (lMyList.Count > 0)
                {
                    DebugLogging.DebugWriteLine(EventE.UI, IssueLevelE.Information, "Com port count: " + lMyList.Count);
                    // Every matching pair adds an entry, so two registry instances naming the same
                    // port produce two list items.
                    foreach (string myPort in SerialPort.GetPortNames())
                    {
                        foreach (C4DSharedStruct shared in lMyList)
                        {
                            DebugLogging.DebugWriteLine(EventE.UI, IssueLevelE.Information, "looking " + myPort);
                            if (shared.MComPort.Equals(myPort))
                            {
                                DebugLogging.DebugWriteLine(EventE.UI, IssueLevelE.Information, "IsPortAvailable " + myPort);
                                if (IsPortAvailable(myPort))
                                {
                                    shared.MAvailable = true;
                                    DebugLogging.DebugWriteLine(EventE.UI, IssueLevelE.Information, "Found " + myPort);
                                }
                                DebugLogging.DebugWriteLine(EventE.UI, IssueLevelE.Information, "Was Found  " + shared.MAvailable);
                                returnList.Add(shared);
                            }
                        }
                    }
                }
                DebugLogging.DebugWriteLine(EventE.UI, IssueLevelE.Detail, "Return serial device count:" + returnList.Count);
                return returnList;
            }
            catch 
            {
            }
            return null;
        } 

        public bool PortOpen()
        {
            return mPortOpen;
        }
        /// <summary>
        /// Auto-reset: each Set from the receive handler releases one waiter in SendData and then
        /// resets, so every sent command needs its own reply signal.
        /// </summary>
        public EventWaitHandle mReadyLock = new AutoResetEvent(false);

        public SerialThread()
        {
            mWriteToBuffer = false;
        }

        public bool SerialOpenPort(string port)
        {
            mPortOpen = Open(port);
            return mPortOpen;
        }

        /// <summary>
        /// Blocks the calling thread for as long as mPortOpen is true, so it must run on its own
        /// thread after a successful SerialOpenPort; each pass sends one command and waits for its
        /// reply, and exceptions are swallowed so the loop keeps going.
        /// </summary>
        public void Loop()
        {
            bool ret = true;
            while (mPortOpen)
            {
                try
                {
                    Controller.mWaitForNextCommand.WaitOne();  // will wait for new command then after mReadyLock.Set() below, I think this will auto reset so that it will only be called once.
                    // Checked again after the wait because the command or the port state can
                    // change while this thread is blocked.
                    if (mC4DCommands != null && mPortOpen)  // just to make sure things didn't change as it apparently can on some tablets
                    {
                        // If mMode is neither value, nothing is sent and ret keeps its value from
                        // the previous pass.
                        if (mC4DCommands.mMode == Mode.GetInfo)
                            ret = SendData(mC4DCommands.GetCommand());
                        else if (mC4DCommands.mMode == Mode.SetInfo)
                            ret = SendData(mC4DCommands.SetCommand());

                        if (ret == false)
                            Disconnect();
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Runs on the port's event thread, or on the polling thread under Mono; it either drains
        /// and discards input, or collects the number of lines the command expects, and in both
        /// cases sets mReadyLock to release SendData.
        /// </summary>
        private void spSerial_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            List<string> myResult = new List<string>();

            // The discard path reads until no bytes remain, pausing 5 ms between reads so bytes
            // still arriving are drained as well; it sets only mReadyLock, not
            // Controller.mWaitTillDone.
            if (mC4DCommands == null || mC4DCommands.ThrowAwayResults())
            {   // THIS nneds investigaiton. It aparently gets 'triple' commands somehow ?  seems to be in certain situation such as active noclick and realtime pinch click at the same time.
                while (mEcorderSerial.BytesToRead > 0)
                {
                    mEcorderSerial.ReadExisting();
                    Thread.Sleep(5);
                }
                mReadyLock.Set();
                AddToBuffer("mReadyLock.Set:" + mC4DCommands?.GetCommand(), SerialThread.DebugLevel.Threading);
                return;
            }

            // Lines of one character or less after stripping CR and LF are not counted. For
            // example, with two lines expected, the input "OK\r\n\r\n42\r\n" yields "OK" and "42",
            // while the empty line is skipped. Until enough lines arrive the loop polls every 5
            // ms, stopping early only when aborted is set.
            int expectedLines = mC4DCommands.LineCount();
            while (myResult.Count < expectedLines)
            {
                try
                {
                    if (mEcorderSerial.IsOpen)
                    {
                        while (mEcorderSerial.BytesToRead > 0)
                        {
                            string myLine = mEcorderSerial.ReadLine();
                            myLine = myLine.Replace("\r\n", "").Replace("\r", "").Replace("\n", "");
                            if (myLine.Length > 1)
                                myResult.Add(myLine);
                        }
                    }
                }
                catch (InvalidOperationException) { }
                if (myResult.Count < expectedLines)
                {
                    Thread.Sleep(5);
                }
                if (aborted)
                    break;
            }

            // The result is handed over only when at least one line was read, and it may hold
            // fewer lines than expected after an abort.
            if (myResult.Count >= 1)
                mC4DCommands.SetResult(myResult);

            // Each logged exchange is one Command line, its Reply lines and a blank separator
            // line.
            if (mWriteToBuffer && myResult.Count >= 1 && mC4DCommands.LogMe())
            {
                lock (_BufferLocker)
                {
                    if (mC4DCommands.mMode == Mode.SetInfo)
                        myBuffer.AddString("Command:" + mC4DCommands.SetCommand());
                    else
                        myBuffer.AddString("Command:" + mC4DCommands.GetCommand());
                    foreach (string line in myResult)
                    {
                        myBuffer.AddString("Reply:" + line);
                    }
                    myBuffer.AddString("");  // add a blank line
                }
            }

            // mReadyLock releases SendData and Loop first, then mWaitTillDone tells the Controller
            // that the result has been stored.
            AddToBuffer("mReadyLock.Set:" + mC4DCommands.GetCommand(), SerialThread.DebugLevel.Threading);
            mReadyLock.Set();
            AddToBuffer("mWaitTillDone.Set:" + mC4DCommands.GetCommand(), SerialThread.DebugLevel.Threading);
            Controller.mWaitTillDone.Set();
        }

        /// <summary>
        /// Opens a separate SerialPort on the given name only as a test; it returns true if Open
        /// succeeded, then closes and disposes that port, with 500 ms pauses before and after
        /// closing, so a successful check takes about one second.
        /// </summary>
        public bool IsPortAvailable(string comPort)
        {
            DebugLogging.DebugWriteLine(IssueLevelE.Debug, "System.IO.Ports.SerialPort");
            SerialPort port = new SerialPort
            {
                BaudRate = 115200,
                PortName = comPort
            };
            bool ret = false;
            DebugLogging.DebugWriteLine(IssueLevelE.Debug, "IsPortAvailable");
            try
            {
                port.Open();
                ret = true;
            }
            catch
            {
                ret = false;
            }

            DebugLogging.DebugWriteLine(IssueLevelE.Information, "looking worked " + ret);
            DebugLogging.DebugWriteLine(IssueLevelE.Information, "Open " + port.IsOpen);
            if (port.IsOpen)
            {
                try
                {
                    if (port != null && port.IsOpen)
                    {
                        port.DataReceived -= new SerialDataReceivedEventHandler(spSerial_DataReceived);
                        // Discards repeat until both counts read zero, because data can still
                        // arrive between discard calls.
                        while (port.BytesToRead != 0 || port.BytesToWrite != 0)
                        {
                            port.DiscardInBuffer();
                            port.DiscardOutBuffer();
                        }
                        Thread.Sleep(500);
                        port.Close();
                        port.Dispose();
                        Thread.Sleep(500);
                    }
                }
                catch { }
            }

            DebugLogging.DebugWriteLine(IssueLevelE.Information, "Close port done");
            return ret;
        }

        /// <summary>
        /// A null name gives false. Argument, IO and access errors disconnect and give false, while
        /// any other exception propagates. The receive handler is attached only after the open,
        /// escape write and buffer clearing have succeeded, so leftover input is discarded rather
        /// than handled as a reply.
        /// </summary>
        public bool Open(string port)
        {
            if (port == null)
                return false;

            mEcorderSerial = new SerialPort
            {
                BaudRate = 115200,
                Parity = Parity.None,
                StopBits = StopBits.One,
                DataBits = 8,
                PortName = port
            };

            try
            {
                mEcorderSerial.Open();
                char escape = '\x1B';
                mEcorderSerial.Write(escape.ToString());// Breaks out of a previous command_mode if still open
                ClearBuffers2();
            }
            catch (Exception ex)
            {
                if (ex is ArgumentException || ex is System.IO.IOException
                    || ex is UnauthorizedAccessException)
                {
                    Disconnect();
                    return false;
                }
                throw;
            }

            mEcorderSerial.DataReceived += new SerialDataReceivedEventHandler(spSerial_DataReceived);
            // Mono never raises DataReceived, so there a background thread raises it as .NET does.
            if (Type.GetType("Mono.Runtime") != null)
                new Thread(RaiseDataReceived) { IsBackground = true }.Start(mEcorderSerial);
            return true;
        }

        /// <summary>
        /// Stands in for DataReceived by calling the handler directly every 5 ms while input is
        /// waiting, passing null event arguments, which the handler does not read; it ends when the
        /// port closes or throws InvalidOperationException.
        /// </summary>
        private void RaiseDataReceived(object port)
        {
            SerialPort serial = (SerialPort)port;
            try
            {
                while (serial.IsOpen)
                {
                    if (serial.BytesToRead > 0)
                        spSerial_DataReceived(serial, null);
                    Thread.Sleep(5);
                }
            }
            catch (InvalidOperationException) { }
        }

        /// <summary>
        /// Repeats both discards until the input and output counts are both zero.
        /// </summary>
        private void ClearBuffers2()
        {
            while (mEcorderSerial.BytesToRead != 0 || mEcorderSerial.BytesToWrite != 0)
            {
                mEcorderSerial.DiscardInBuffer();
                mEcorderSerial.DiscardOutBuffer();
            }
        }

        /// <summary>
        /// Does nothing once mPortOpen is false, so repeated calls are harmless. Clearing the flag
        /// first means Loop exits after its next wake-up; then the handler is detached, the buffers
        /// drained and the port closed and disposed, with any error swallowed.
        /// </summary>
        public void Disconnect()
        {
            if (!mPortOpen)
                return;

            mPortOpen = false;

            try
            {
                Thread.Sleep(50);
                mEcorderSerial.DataReceived -= new SerialDataReceivedEventHandler(spSerial_DataReceived);
                while (mEcorderSerial.BytesToRead != 0 || mEcorderSerial.BytesToWrite != 0)
                {
                    mEcorderSerial.DiscardInBuffer();
                    mEcorderSerial.DiscardOutBuffer();
                }
                Thread.Sleep(100);
                mEcorderSerial.Close();
                mEcorderSerial.Dispose();
                Thread.Sleep(100);
            }
            catch { }
        }

        /// <summary>
        /// Reports the same flag as PortOpen.
        /// </summary>
        public bool Checkstatus()
        {
            return mPortOpen;
        }

        /// <summary>
        /// Writes the command with the port's newline, then blocks with no timeout until the
        /// receive handler sets mReadyLock; returns false only if an exception is thrown on the
        /// way, which makes Loop disconnect.
        /// </summary>
        public bool SendData(string data)
        {
            try
            {              
                mEcorderSerial.WriteLine(data);
                AddToBuffer("Wait mReadyLock.WaitOne:SendData: " + mC4DCommands.GetCommand(), SerialThread.DebugLevel.Threading);
                mReadyLock.WaitOne();
                AddToBuffer("Set mReadyLock.WaitOne:SendData: " + mC4DCommands.GetCommand(), SerialThread.DebugLevel.Threading);

                return true;
            }
            catch
            {
                return false;
            }
        }

        //Find Device Hardware list
        private static List<C4DSharedStruct> ComPortNames(String VID, String PID)
        {
            // Walks HKLM\SYSTEM\CurrentControlSet\Enum three levels deep: enumerator, then device
            // key matched case-insensitively from its start (so a key such as
            // VID_230E&PID_0301&MI_00 also matches), then instance. From each instance it reads
            // FriendlyName and the PortName under Device Parameters. A missing Enum key makes rk2
            // null and the following call throws, which GetDeviceList turns into a null result.
            Regex regex = new Regex(string.Format("^VID_{0}&PID_{1}", VID, PID), RegexOptions.IgnoreCase);
            List<C4DSharedStruct> myList = new List<C4DSharedStruct>();

            RegistryKey rk1 = Registry.LocalMachine, rk2, rk3, rk4;
            rk2 = rk1.OpenSubKey("SYSTEM\\CurrentControlSet\\Enum");

            foreach (String s3 in rk2.GetSubKeyNames())
            {
                rk3 = rk2.OpenSubKey(s3);

                foreach (String s in rk3.GetSubKeyNames())
                {
                    if (regex.Match(s).Success)
                    {
                        rk4 = rk3.OpenSubKey(s);

                        foreach (String s2 in rk4.GetSubKeyNames())
                        {
                            RegistryKey rk5 = rk4.OpenSubKey(s2);
                            if (rk5 != null)
                            {
                                String name = (string)rk5.GetValue("FriendlyName");
                                RegistryKey rk6 = rk5.OpenSubKey("Device Parameters");
                                // Instances without a Device Parameters subkey are skipped; the
                                // port name is passed as both the first and the fourth constructor
                                // argument.
                                if (rk6 != null)
                                {
                                    myList.Add(new C4DSharedStruct((string)rk6.GetValue("PortName"), name, false, (string)rk6.GetValue("PortName")));
                                }
                            }
                        }
                    }
                }
            }
            return myList;
        }
    }
}
