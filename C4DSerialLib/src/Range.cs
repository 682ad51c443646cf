/*
 * Sets or reads a channel's input range as one of three steps. The step text depends on the head
 * type given at construction: EA010 heads use 10.0, 1.0 and 0.10, and every other head uses 5.0,
 * 0.5 and 0.05. GetRange maps a reply token back with substring tests, so a reply must be parsed
 * with the same head type used to build the command. The answer is token 4 of the first reply
 * line.
 */
using C4DInterface;

namespace C4DSerialLib
{

    public class Range : C4DCommandsChannel
    {
        private readonly HeadType mheadType; // not channel info
        public enum RangeE
        {
            V5,
            V05,
            V005,
        }
        private readonly RangeE mRange; //not channel info
        public Range(int chan, bool multipleChannels, HeadType headType, RangeE range = RangeE.V5)
        {
            mResultArgument = 4;
            mheadType = headType;
            mCommand = "range";
            mRange = range;
            MoreThanOneChannel = multipleChannels;
            Channel = chan;
        }

        public override string SetArgumentString()
        {
            // For either head type, an enum value outside the three steps falls back to the
            // largest step.
            if (mheadType == HeadType.EA010)
            {
                switch (mRange)
                {
                    case RangeE.V5:
                        {
                            return "10.0";
                        }
                    case RangeE.V05:
                        {
                            return "1.0";
                        }
                    case RangeE.V005:
                        {
                            return "0.10";
                        }
                    default:
                        {
                            return "10.0";
                        }
                }
            }
            else
            {
                switch (mRange)
                {
                    case RangeE.V5:
                        {
                            return "5.0";
                        }
                    case RangeE.V05:
                        {
                            return "0.5";
                        }
                    case RangeE.V005:
                        {
                            return "0.05";
                        }
                    default:
                        {
                            return "5.0";
                        }
                }
            }
        }

        public RangeE GetRange(string arg) // this passes in token from string
        {
            if (mheadType == HeadType.EA010)
            {
                // EA010 tests '0.1' first, because '0.10' also contains '10' and '1'. '10' comes
                // before '1' for the same reason, so '10.0' gives V5 and '1.0' gives V05.
                if (arg.Contains("0.1"))
                {
                    return RangeE.V005;
                }
                else if (arg.Contains("10"))
                {
                    return RangeE.V5;
                }
                else if (arg.Contains("1"))
                {
                    return RangeE.V05;
                }
                else
                {
                    return RangeE.V5;
                }
            }
            else
            {
                // Other heads test '0.05' before '0.5' and '5', because every range text contains
                // '5'. '0.05' does not contain '0.5', so each text lands on its own step, and text
                // with no match, such as an empty token, gives V5.
                if (arg.Contains("0.05"))
                {
                    return RangeE.V005;
                }
                else if (arg.Contains("0.5"))
                {
                    return RangeE.V05;
                }
                else if (arg.Contains("5"))
                {
                    return RangeE.V5;
                }
                else
                {
                    return RangeE.V5;
                }
            }
        }
        public RangeE ProcessReplyRange()
        {
            // A failed split asserts and returns V5; a missing token reaches GetRange as an empty
            // string and also gives V5.
            if (ProcessReplyBase(EchoReply))
            {
                string token = GetString(mResultArgument);
                if (token != null) { return GetRange(token); }
            }
            AssertError("Range::ProcessReplyRange - Read failed");
            return RangeE.V5;
        }

    }
}
