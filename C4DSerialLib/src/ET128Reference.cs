/*
 * Reads or sets the reference channel, with -1 standing for 'off' in both directions. A set
 * argument of -1 is sent as off, and an 'off' reply token reads back as -1. The answer is token 2.
 */
using System;

namespace C4DSerialLib
{
    #region Reference Channel
    public class ET128Reference : C4DCommands
    {
        private readonly double mSetArgument = InValid;
        public ET128Reference(int refChan)
        {
            mResultArgument = 2;
            mCommand = "reference";
            mSetArgument = refChan;
        }

        public override string SetArgumentString()
        {
            // The argument can equal InValid only if it was never assigned; in that case '0' is
            // sent after an assert.
            if (mSetArgument == InValid)
            {
                AssertError("ScaleAnalogOut::SetArgumentString");
                return 0.ToString();
            }
            if (mSetArgument == -1)
            {
                return OFF;
            }
            return mSetArgument.ToString(cultureInfo);
        }

        protected override int GetInt(int index)
        {
            // The comparison ignores case, so 'OFF' also gives -1; any other text is parsed as an
            // integer or yields InValid.
            if (mResult[index].Equals(OFF, StringComparison.CurrentCultureIgnoreCase))
            {
                return -1;
            }
            try
            {
                return System.Convert.ToInt32(mResult[index], cultureInfo);
            }
            catch
            {
                AssertError("GetInt");
            }
            return InValid;
        }
    }
    #endregion
}
