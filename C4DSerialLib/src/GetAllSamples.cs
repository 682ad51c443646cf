/*
 * Requests readings with the bare command 'r' and turns logging off for it. ProcessAllReplyDouble
 * converts every token of the reply line, giving one double per token.
 */
namespace C4DSerialLib
{
    #region Name
    // 2Get Readings
    public class GetAllSamples : C4DCommands
    {
        public GetAllSamples(ChannelInfoController info)
        {
            mCommand = "r";
            mLogMe = false;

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
