/*
 * Sets or reads the 'fsoutput' value. The set argument is the double in invariant format; a value
 * left at InValid sends '0' after an assert. The answer is token 2.
 */
using System;

namespace C4DSerialLib
{
    #region Analog Out

    public class ScaleAnalogOut : C4DCommands
    {
        private readonly double _volt;
        public ScaleAnalogOut(double volt = InValid)
        {
            mResultArgument = 2;
            mCommand = "fsoutput";
            _volt = volt;
        }

        public override string SetArgumentString()
        {
            if (Math.Abs(_volt - InValid) < 0.1)
            {
                AssertError("ScaleAnalogOut::SetArgumentString");
                return 0.ToString();
            }
            return _volt.ToString(cultureInfo);
        }
    }
    #endregion
}
