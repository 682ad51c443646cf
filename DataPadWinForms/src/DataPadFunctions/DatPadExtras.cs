using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Linq;
using System.Globalization;

namespace DataPadWinForms.DataPadFunctions
{
    /// <summary>
    /// Just a few common things from cell calss
    /// </summary>
    public class DatPadExtras
    {
        /// <summary>
        /// Resource stuff
        /// </summary>
        protected System.Resources.ResourceManager res_man;
        /// <summary>
        /// Culture stuff
        /// </summary>
        protected System.Globalization.CultureInfo cul;
        /// <summary>
        /// resource 
        /// </summary>
        public const string ResourceMain = "DataPad_Function_";
        /// <summary>
        /// Default constructor
        /// </summary>
        public DatPadExtras()
        {
            // Descriptions are always looked up in this fixed culture, so changing the UI culture
            // does not change the text shown; the resource manager falls back to neutral resources
            // when no "en" set exists.
            cul = CultureInfo.CreateSpecificCulture("en");
            res_man = new ResourceManager("DataPadWinForms.Properties.LanguageResources", Assembly.GetExecutingAssembly());
        }
        /// <summary>
        /// succeed is true means okay to continue. CAUSE debugger to break if false
        /// </summary>
        /// <param name="ok"></param>
        public static void Assert(bool ok = false)
        {
            // Default of false means a bare Assert() call always reports a failure.
            RalvivoCommon.DebugAssertError.Assert(ok, "Assert()");
        }
        /// <summary>
        /// Reports the message as a failed assertion. CAUSE debugger to break
        /// </summary>
        /// <param name="message"></param>
        public static void Assert(string message)
        {
            // Used where a path should never be reached; callers still return a fallback value
            // afterwards.
            RalvivoCommon.DebugAssertError.Assert0(message);
        }

    }
}
