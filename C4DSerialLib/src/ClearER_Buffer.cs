/*
 * Sends a lone ESC character (27) with no 'get' verb and expects a single reply line.
 * ThrowAwayResults reports true, so the reply is flagged to be discarded.
 */
namespace C4DSerialLib
{
    public class ClearER_Buffer : C4DCommands
    {

        public ClearER_Buffer()
        {
            mThrowAwayResults = true;
            mResultArgument = 0;
            mLineCount2 = 1;
            char ESC = (char) 27;
            mCommand = "" + ESC;
        }

        #region Members of C4DCommands and overrides

        public override string SetArgumentString()
        {
            AssertError("ClearER_Buffer::SetArgumentString - This should never be called");
            return "";
        }

        public override string GetCommand()
        {
            return mCommand;
        }
        #endregion
    }
}
