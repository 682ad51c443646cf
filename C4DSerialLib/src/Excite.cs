/*
 * Sets or reads a channel's excite value. The set argument is the double in invariant format, so
 * 2.5 becomes '2.5', and the reply value is token 4.
 */
namespace C4DSerialLib
{
    public class Excite : C4DCommandsChannel
    {
        private readonly double mExcite; // not channel info
        public Excite(int chan, bool multipleChannels, double excite = 0)
        {
            mResultArgument = 4;
            mCommand = "excite";
            mExcite = excite;
            MoreThanOneChannel = multipleChannels;
            Channel = chan;
        }

        public override string SetArgumentString()
        {
            return mExcite.ToString(cultureInfo);
        }

    }
}
