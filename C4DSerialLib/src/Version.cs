/*
 * Sends the bare word 'version' and reads two answers from the first reply line.
 * ProcessReplyString returns token 2 and GetDeviceName returns token 1, so a line 'A B C' gives
 * 'C' and 'B'.
 */
namespace C4DSerialLib
{
    #region Version
    public class Version : C4DCommands
    {
        public Version()
        {
            mResultArgument = 2;
            mCommand = "version";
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

        public string GetDeviceName()
        {
            if (ProcessReplyBase(EchoReply))
            {
                return GetString(1);
            }
            else
            {
                return "";
            }
        }

    }
    #endregion
}
