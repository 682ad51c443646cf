/*
 * Defines two channel commands with on/off values: HeadGain uses 'headgain' and ET126MK2Gain uses
 * 'sysgain'. Both send 'on' for true and 'off' for false. Both override GetBool, so
 * ProcessReplyBoolean reads token 4 as true only when it equals 'on', ignoring case.
 */
using RalvivoCommon;

namespace C4DSerialLib
{
    public class HeadGain : C4DCommandsChannel
    {
        private readonly bool mheadGain; // not channel info
        public HeadGain(int chan, bool multipleChannels, bool headGain = false)
        {
            mResultArgument = 4;
            mCommand = "headgain";
            mheadGain = headGain;
            MoreThanOneChannel = multipleChannels;
            Channel = chan;
        }

        public override string SetArgumentString()
        {
            return mheadGain ? ON : OFF;
        }

        /// <summary>
        /// Any text other than 'on', such as 'off', an error code or an empty string, gives false.
        /// </summary>
        public bool readState(string state)
        {
            return string.Compare(state, ON, System.StringComparison.OrdinalIgnoreCase) == 0 ? true : false;
        }

        protected override bool GetBool(int index)
        {
            try
            {
                // An index past the last token throws and asserts, and the method then returns
                // false.
                return readState(mResult[index]);
            }
            catch
            {
                AssertError("HeadGain::GetBool");
            }
            return false;
        }

    }

    public class ET126MK2Gain : C4DCommandsChannel
    {
        private readonly bool mheadGain; // not channel info
        public ET126MK2Gain(int chan, bool multipleChannels, bool headGain = false)
        {
            mResultArgument = 4;
            // Same structure as HeadGain, with a different command word.
            mCommand = "sysgain";
            mheadGain = headGain;
            MoreThanOneChannel = multipleChannels;
            Channel = chan;
        }

        public override string SetArgumentString()
        {
            return mheadGain ? ON : OFF;
        }

        public bool readState(string state)
        {
            return string.Compare(state, ON, System.StringComparison.OrdinalIgnoreCase) == 0 ? true : false;
        }

        protected override bool GetBool(int index)
        {
            try
            {
                return readState(mResult[index]);
            }
            catch
            {
                AssertError("ET126MK2Gain::GetBool");
            }
            return false;
        }

    }
}
