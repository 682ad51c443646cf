/*
 * Switches the device prompt on or off by sending 'prompt on' or 'prompt off', without the 'set'
 * verb. GetCommand returns an empty string, so there is no read form. The reply is flagged to be
 * thrown away, and no lines are expected.
 */
namespace C4DSerialLib
{
    public class Prompt : C4DCommands
    {
        private readonly bool _mPromptState;
        public Prompt(bool promptState)
        {
            mLineCount2 = 0;
            mResultArgument = 1;
            mThrowAwayResults = true;
            mCommand = "prompt";
            _mPromptState = promptState;
        }

        public override string SetArgumentString()
        {
            return _mPromptState ? ON : OFF;
        }

        public bool ReadState(string state)
        {
            return string.Compare(state, ON, System.StringComparison.OrdinalIgnoreCase) == 0 ? true : false;
        }

        protected override bool GetBool(int index)
        {
            try
            {
                // Uses ReadState, so only 'on', in any letter case, reads as true.
                return ReadState(mResult[index]);
            }
            catch
            {
                AssertError("HeadGain::GetBool");
            }
            return false;
        }

        public override string GetCommand()
        {
            return ""; // No set, Prompt on/off set
        }
        public override string SetCommand()
        {
            return mCommand + SP + SetArgumentString();
        }
    }
}
