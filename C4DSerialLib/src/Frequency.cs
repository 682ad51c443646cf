/*
 * Sets or reads the frequency. The value is sent as the double in invariant format and read back
 * from token 2.
 */
using System;

namespace C4DSerialLib
{
    #region Freq
    public class Frequency : C4DCommands
    {
        private readonly double _khz;
        public Frequency(double khz = InValid)
        {
            mResultArgument = 2;
            mCommand = "frequency";
            _khz = khz;
        }
        #region Members of C4DCommands and overrides

        public override string SetArgumentString()
        {
            // InValid is compared within 0.1 because the value is a double. A value still at the
            // default sends '0' after an assert.
            if (!(Math.Abs(_khz - C4DTools.InValid) < 0.1))
            {
                return _khz.ToString(cultureInfo);
            }
            AssertError("Frequency::SetArgumentString");
            return 0.ToString();
        }
        #endregion
    }
    #endregion
}
