/*
 * Shared base holding the protocol keywords, sentinel values and head-type names used by the
 * command classes, plus an assertion helper that forwards to DebugAssertError.
 */
using System.Globalization;
using RalvivoCommon;
using C4DInterface;


namespace C4DSerialLib
{
    public abstract class C4DTools
    {
        protected void AssertError(string msg)
        {
            DebugAssertError.Assert0( msg );
        }

        #region Private members

        protected C4DTools() { }


        #endregion
        #region public members

        public const int EchoReply = 0;

        /// <summary>
        /// Sentinel returned by the numeric parsers on failure; callers compare against it instead
        /// of catching exceptions.
        /// </summary>
        public const int InValid = -9999;
        public const int DonotCheck = -9998;
        public const string SP = " ";
        public const string ER825 = "ER825";

        protected const string ON = "on";
        protected const string OFF = "off";

        protected const string GET_Command = "get";
        protected const string SET_Command = "set";

        public const string Head_Normal = "Normal";
        public const string Head_ET128 = "ET128";
        public const string Head_EA010 = "EA010";
        public const string Head_EA025 = "EA025";

        public const int Version_SysGainAdded = 19;
        /// <summary>
        /// Invariant number format, so values are written and parsed with '.' as the decimal
        /// separator on any machine culture.
        /// </summary>
        public static NumberFormatInfo cultureInfo = CultureInfo.InvariantCulture.NumberFormat;

        #endregion
    }
}
