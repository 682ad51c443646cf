/*
 * Sends 'get hinfo' and assigns head types to channels already stored in a ChannelInfoController.
 * It reads channel numbers from the Channel line, then reads the TypeGain line and pairs the two
 * by column. The name under each channel number is passed to DetectHeadType. Channels are found by
 * number, so they must already be present, as added by ChanInfo.
 */
using System.Linq;
using System.Collections.Generic;
using RalvivoCommon;

namespace C4DSerialLib
{
    public class HInfoChan : C4DCommands
    {
        enum LineIndex : int
        {
            Header = EchoReply,
            Channel,
            TypeGain,
            SysGain,
            HeadGain
        }

        public HInfoChan()
        {
            // LineCount gives 5; ProcessReplyChannelInfo accepts a reply of 5 or 4 lines.
            mLineCount2 = 6;
            mCommand = "hinfo";

        }

        #region Members of C4DCommands and overrides

        public override string SetArgumentString()
        {
            AssertError("Info::SetArgumentString - This should never be called");
            return "";
        }

        #endregion
        private bool ReadAndSetUpChannels(ChannelInfoController chanInfo)
        {
            if (!ProcessReplyBase((int)LineIndex.Channel))
            {
                return false;
            }
            List<string> reducedList = new List<string>();
            foreach (string set in mResult)
            {
                // Get rid of any extra ER82-5 placeholders
                if (!set.Equals(""))
                {
                    reducedList.Add(set);
                }
            }
            // Overwrites mResult with the TypeGain tokens, while reducedList keeps the channel
            // numbers. For a channel line 'A 1 2' and a type line 'B ET128 Normal', channel 1 gets
            // ET128 and channel 2 gets Normal.
            ProcessReplyBase((int)LineIndex.TypeGain);
            int size = reducedList.Count() - 1;
            for (int index = 0; index < size; index++)
            {
                int chan = InValid;
                try
                {
                    chan = System.Convert.ToInt32(reducedList[index + 1], cultureInfo);
                }
                catch
                {
                    chan = InValid;
                }
                if (chan != InValid)
                {
                    // LookupChannel returns null for a number not in the controller, so every
                    // parsed channel must have been added beforehand.
                    chanInfo.LookupChannel(chan).DetectHeadType(mResult[index + 1]);
                }
            }
            return true;
        }

        public bool ProcessReplyChannelInfo(ChannelInfoController chanList)
        {
            if (mReceivedData == null)
            {
                return false;
            }

            if (LineCount() != mReceivedData.Count && LineCount() -1  != mReceivedData.Count)
            {
                AssertError("HInfoChan::ProcessReplyChannelInfo");
                return false;
            }

            return ReadAndSetUpChannels(chanList);
        }
    }
}
