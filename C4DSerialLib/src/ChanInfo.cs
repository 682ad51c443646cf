/*
 * Sends 'get info' and turns its multi-line reply into the channel list held in one
 * ChannelInfoController. The LineIndex enum names the reply lines by position, but only the
 * Channel line is parsed. Each numeric token after that line's label becomes a ChannelInfo
 * recording its channel number and its column position. The controller is created once per
 * instance, so channels accumulate across repeated calls to ProcessReplyChannelInfo.
 */
using System.Linq;
using System.Collections.Generic;
using RalvivoCommon;

namespace C4DSerialLib
{
    public class ChanInfo : C4DCommands
    {
        enum LineIndex :int
        {
            Header = EchoReply,
            Freq,
            OverLoad,
            Channel,
            HeadGain,
            Range,
            Filter,
            Offset,
            Excite,
            Reading,
            Status
        }
        private readonly ChannelInfoController mChannelInfo;

        public ChanInfo()
        {
            mChannelInfo = new ChannelInfoController();
            // LineCount subtracts one, so 11 lines are expected, one per LineIndex value; a reply
            // of 12 lines is also accepted.
            mLineCount2 = 12;
            mCommand = "info";

        }

        #region Members of C4DCommands and overrides

        public override string SetArgumentString()
        {
            AssertError("Info::SetArgumentString - This should never be called");
            return "";
        }

        #endregion
        private bool ReadAndSetUpChannels()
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
            // The first token is the line label and is skipped. For a line 'L 1 2 4' this adds
            // channels 1, 2 and 4 with orders 0, 1 and 2. A non-numeric token adds nothing but
            // still uses up its order slot.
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
                    // leave it at InValid
                }
                if (chan != InValid)
                {
                    mChannelInfo.AddChan(new ChannelInfo(chan, index));
                }
            }
            return true;
        }

        public ChannelInfoController ProcessReplyChannelInfo()
        {
            // With no reply set yet, returns the controller as it stands, which may be empty.
            if (mReceivedData == null)
            {
                return mChannelInfo;
            }

            // The reply must hold LineCount() or LineCount() + 1 lines, 11 or 12 here; otherwise
            // this asserts and returns null.
            if (LineCount() != mReceivedData.Count && LineCount() + 1 != mReceivedData.Count)
            {
                AssertError("ChanInfo::ProcessReplyChannelInfo");
                return null;
            }

            DebugLogging.DebugWriteLine(EventE.GetSet, IssueLevelE.Standard, "Channel Info");
            foreach (string a in mReceivedData)
            {
                DebugLogging.DebugWriteLine(EventE.GetSet, IssueLevelE.Standard, a);
            }
            DebugLogging.DebugWriteLine(EventE.GetSet, IssueLevelE.Standard, "---------------");

            // Its result is not checked: if the Channel line cannot be read, the controller is
            // returned unchanged.
            ReadAndSetUpChannels();
            return mChannelInfo;
        }
    }
}
