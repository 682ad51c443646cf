/*
 * Sends the bare word 'name', with no verb or channel, and takes the answer from token 1 of the
 * split reply line. It has no set form and asserts if one is built.
 */
namespace C4DSerialLib
{
    #region Name
    public class DeviceName : C4DCommands
    {
        public DeviceName()
        {
            mResultArgument = 1;
            mCommand = "name";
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
