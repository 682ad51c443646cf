/*
 * Sends every assert and log call of the program to one place, the System.Diagnostics trace
 * listeners. A failed assert does not stop the program; it only writes an ASSERT line followed by
 * the caller's stack trace. Log events write one line, prefixed by the level and then the area.
 * The area and level enums only label these lines, and nothing here filters by them.
 */
using System;
using System.Diagnostics;

namespace RalvivoCommon
{
    /// <summary>Areas that an assert or a logged event belongs to.</summary>
    public enum EventE
    {
        General, UI, GetSet, DebugE, Error, Error_10, Info_10, InitMsg, TimeError, Assert, AssertOnly16, AppWarning,
        APP_START_UP, BadArg, ChannelManagementEvent, ChartDebug, CLASS_HARDWARE_INTERFACE, CodeStackIntegrity,
        Configuration, DeviceInit, Eic_RawBufferUnderrun, EThreading, EventObjectCreate, EventOtherOne, EVENT_TEST,
        Failtoinitiatehardware, FactoryCall, FirmWare_unknowstate, GainE, GenericEvent, GraphicsLayer, HelpMenuClicked,
        InstrumentCollectionE, InvalidParameter, InvalidTypeConversion, Linux_VendorIssue, MethodEvent, PopUpLoggedE,
        ProgrammerError, SpectraMissing, StimulatorE, UnableToOpenFile, UserInterfaceE
    }

    /// <summary>How serious a logged issue is.</summary>
    public enum IssueLevelE
    {
        Debug, Detail, VeryLowLevel, Low, Status, Standard, Info, Inform, Information, Informational, InformationOnly,
        Message, IssueLevel, Level2, Soft, SoftAssert, Display_Dbg_4, Info2UserImp, NoActionAndNoSaving, Warning,
        /// <summary>
        /// WARNING and ERROR have the same values as Warning and Error, so ToString may print
        /// either name for those values.
        /// </summary>
        WARNING = Warning, WarningE, Warning_2, RetryAction, High, Alert10000, Error, ERROR = Error, EError, Info2Error,
        Error_Status_Info, EDataInvalid, LogIssueAsError, Level1_Illeagal_parameter, Level2_Illeagal_operation,
        AssertException, HandeledExceptionE, IssueCritical, Fatal
    }

    /// <summary>The program's assert and event log. Everything goes to the trace listeners.</summary>
    public static class DebugAssertError
    {
        public static void Assert(bool condition, string message = "Assert")
        {
            if (!condition)
                Assert0(message);
        }

        public static void Assert0(string message = "Assert0")
        {
            // Skipping one frame keeps Assert0 itself out of the trace, and false leaves out file
            // and line data. Helpers that call in, such as Assert, still show up in the trace.
            Trace.WriteLine("ASSERT: " + message + Environment.NewLine + new StackTrace(1, false));
        }

        public static void Assert0EventMessage(EventE ev, IssueLevelE level, string message)
        {
            Assert0(ev + " " + level + ": " + message);
        }

        /// <summary>
        /// The condition is only passed on to Assert, and no separate log line is written.
        /// </summary>
        public static void AssertAndLog(bool condition, string message)
        {
            Assert(condition, message);
        }

        public static void AssertException(IssueLevelE level, Exception e)
        {
            Assert0(level + ": " + e);
        }

        public static void LogEvent(EventE ev, IssueLevelE level, string message)
        {
            DebugLogging.DebugWriteLine(ev, level, message);
        }

        public static void LogEvent(EventE ev, string message)
        {
            LogEvent(ev, IssueLevelE.Information, message);
        }
    }

    public static class DebugLogging
    {
        public static void DebugWriteLine(IssueLevelE level, string message)
        {
            Trace.WriteLine(level + ": " + message);
        }

        /// <summary>
        /// The area goes after the level: EventE.UI, IssueLevelE.Warning and "x" write "Warning: UI
        /// x".
        /// </summary>
        public static void DebugWriteLine(EventE ev, IssueLevelE level, string message)
        {
            DebugWriteLine(level, ev + " " + message);
        }

        public static void DebugWriteLine(EventE ev, IssueLevelE level, string format, object arg)
        {
            // string.Format throws FormatException for a placeholder index above 0 or for
            // malformed braces.
            DebugWriteLine(ev, level, string.Format(format, arg));
        }
    }
}
