/*
 * Sets a channel's offset either to a fixed value or automatically. Offset sends the float in
 * invariant format, so -0.25 becomes '-0.25'. OffsetAuto sends 'auto' and has no read form: its
 * GetCommand returns the set text, e.g. 'set channel 2 offset auto'.
 */
namespace C4DSerialLib
{
    public class Offset : C4DCommandsChannel
    {
        private readonly float mOffset;
        public Offset(int chan, bool multipleChannels, float offset = 0)
        {
            mResultArgument = 4;
            mCommand = "offset";
            mOffset = offset;
            MoreThanOneChannel = multipleChannels;
            Channel = chan;
        }

        public override string SetArgumentString()
        {
            return mOffset.ToString(cultureInfo);
        }
    }

    public class OffsetAuto : C4DCommandsChannel
    {
        public OffsetAuto(int chan, bool multipleChannels)
        {
            mResultArgument = 4;
            mCommand = "offset";
            MoreThanOneChannel = multipleChannels;
            Channel = chan;
        }

        public override string SetArgumentString()
        {
            return "auto";
        }

        /// Only set for this one
        public override string GetCommand()
        {
            return SetCommand();
        }
    }

}
