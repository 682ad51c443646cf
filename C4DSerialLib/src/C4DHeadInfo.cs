/*
 * Builds the head-info dump request, which bypasses both the 'get' verb and the channel-prefix
 * rule. It sends the command word followed by the channel number, e.g. '_hidump 3', expects 20
 * reply lines and has no set form.
 */
namespace C4DSerialLib
{
    public class C4DHeadInfo : C4DCommandsChannel
    {
        public C4DHeadInfo(int chan)
        {
            mLineCount2 = 20;
            mCommand = "_hidump";
            Channel = chan;
        }

        public override string GetCommand()
        {
            return mCommand + SP + Channel.ToString(cultureInfo);
        }


        #region Members of C4DCommands and overrides
        public override string SetArgumentString()
        {
            AssertError("Info::SetArgumentString - This should never be called");
            return "";
        }
        #endregion
    }
}
