/*
 * Accumulates text lines in a StringBuilder sized for 16000 characters up front. GetBuffer hands
 * out the live builder itself, so later AddString calls show up in it.
 */
using System.Text;

namespace C4DSerialLib
{
    public class MyBuffer
    {
        private readonly StringBuilder mBufferString;

        public MyBuffer()
        {
            mBufferString = new StringBuilder(16000);
        }

        public void AddString(string addMe)
        {
            mBufferString.AppendLine(addMe);
            SendMessage(addMe);
        }

        public StringBuilder GetBuffer()
        {
            return mBufferString;
        }

        public static string UDP_IP_Address = "127.0.0.1";
        public static int UDP_IP_Port = 8001;

        private void SendMessage(string message)
        {
        }
    }

}
