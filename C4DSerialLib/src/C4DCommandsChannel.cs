/*
 * Adds an optional channel prefix to get and set commands. When MoreThanOneChannel is true,
 * 'channel N ' goes between the verb and the command word, e.g. 'get channel 2 range'; otherwise
 * the text matches the base class, e.g. 'get range'.
 */
namespace C4DSerialLib
{
    #region base for commands that can have a channel
    public abstract class C4DCommandsChannel : C4DCommands
    {
        protected int Channel { get; set; }
        protected bool MoreThanOneChannel { get; set; }
        private string GetChannelString()
        {
            return MoreThanOneChannel ? "channel" + SP + Channel.ToString(cultureInfo) + SP : "";
        }
        public override string GetCommand()
        {
            return GET_Command + SP + GetChannelString() + mCommand;
        }
        public override string SetCommand()
        {
            return SET_Command + SP + GetChannelString() + mCommand + SP + SetArgumentString();
        }
    }
    #endregion
}
