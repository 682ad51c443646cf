/*
 * Sets or reads a channel's filter as one of three choices, sent as '1', '10' or 'off'. GetRange
 * maps token 4 of the reply back to the enum with substring tests.
 */
namespace C4DSerialLib
{
    public class Filter : C4DCommandsChannel
    {
        public enum FilterE : int
        {
            f1 = 0,
            f10,
            fOFF
        }
        private readonly FilterE mFilter; //not channel info
        public Filter(int chan, bool multipleChannels, FilterE range = FilterE.f1)
        {
            mResultArgument = 4;
            mCommand = "filter";
            mFilter = range;
            MoreThanOneChannel = multipleChannels;
            Channel = chan;
        }

        public override string SetArgumentString()
        {
            // A value outside the enum falls back to '1', the same text as f1.
            switch (mFilter)
            {
                case FilterE.f1:
                    {
                        return "1";
                    }
                case FilterE.f10:
                    {
                        return "10";
                    }
                case FilterE.fOFF:
                    {
                        return OFF;
                    }
                default:
                    {
                        return "1";
                    }
            }
        }

        /// <summary>
        /// The tests run in order: 'off' first, then '10'; anything else, including '1' or an empty
        /// token, gives f1. The match is case-sensitive, so 'OFF' also gives f1.
        /// </summary>
        public FilterE GetRange(string arg) // this passes in token from string
        {
            if (arg.Contains(OFF))
            {
                return FilterE.fOFF;
            }
            else if (arg.Contains("10"))
            {
                return FilterE.f10;
            }
            else
            {
                return FilterE.f1;
            }
        }

        public FilterE ProcessReplyFilter()
        {
            // If the split fails, this asserts and returns f1. A missing token makes GetString
            // return an empty string, which GetRange also maps to f1.
            if (ProcessReplyBase(EchoReply))
            {
                string token = GetString(mResultArgument);
                if (token != null) { return GetRange(token); }
            }
            AssertError("Range::ProcessReplyRange - Read failed");
            return FilterE.f1;
        }

    }
}
