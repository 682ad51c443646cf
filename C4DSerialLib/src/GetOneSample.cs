/*
 * Sends the same 'r' request but picks one channel's reading. With several channels, the token
 * index is that channel's order in the channel line, so channel 4 with order 2 reads token 2; with
 * one channel it reads token 0.
 */
namespace C4DSerialLib
{
    #region Name

    // 2Get Readings
    public class GetOneSample : C4DCommands
    {
        public GetOneSample(ChannelInfoController info, int chan)
        {
            mCommand = "r";
            mLogMe = false;
            // When several channels exist, chan must already be in info, because LookupChannel
            // returns null for an unknown channel.
            mResultArgument = info.MoreThanOneChannel ? info.LookupChannel(chan).mChannelOrder : 0;

        }
        #region Members of C4DCommands and overrides

        public override string SetArgumentString()
        {
            AssertError("Info::SetArgumentString - This should never be called");
            return "";
        }
        public override string GetCommand()
        {
            return mCommand;
        }

        #endregion
    }
    #endregion
}
