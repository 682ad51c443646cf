/*
 * Runs single-line macro commands against a CloverCommands object and reports the outcome as a
 * MacroResult. RunScript pulls a quoted file name out of the command text and calls the matching
 * command method through dynamic dispatch. RunCommand runs a macro on the caller's thread and
 * returns success and error text. RunOnThreadMacro starts a new thread and, on failure, sends the
 * error to the editor window through the parent form's Invoke. That failure path uses the editor
 * form, so ShowMacroWindows must have run first.
 */
using System;
using System.Windows.Forms;
using Microsoft.CSharp.RuntimeBinder;
using ManagementLayerNS.MacroSupport;

namespace ManagementLayerNS
{
    /// <summary>
    /// Simple class to hold a macro result
    /// </summary>
    public class MacroResult
    {
        /// <summary>
        /// The parameterless form means success with an empty error.
        /// </summary>
        public MacroResult()
        {
            MacroSuccessed = true;
            Error = "";  
        }
       
        /// <summary>
        /// Passing only a message always marks the result as failed.
        /// </summary>
        public MacroResult(string error)
        {
            MacroSuccessed = false;
            Error = error;
        }
        public MacroResult(bool worked,string error)
        {
            MacroSuccessed = worked;
            Error = error;
        }

        public string Error { get; set; }
        public bool MacroSuccessed { get; set; }
    }

    /// <summary>
    /// Runs macro commands and shows the macro editor.
    /// </summary>
    public class MacroSupportManager : MacroSupportManagerI
    {
        #region Fields

        /// <summary>
        /// Matches the signature of the editor's NewDataFromEngine, so the call can be handed to
        /// the parent form's Invoke.
        /// </summary>
        private delegate void SetTextCallback(string text);
        /// <summary>
        /// Set by ShowMacroWindows. Each call there replaces it with a new editor.
        /// </summary>
        private MacroEditor mScriptForm;
        private readonly IStorage mStorage;
        private readonly CloverAbstractForm mParentForm;
        /// <summary>
        /// Held as object and called through dynamic in RunScript, so command methods are bound by
        /// name at run time.
        /// </summary>
        private readonly object cloverCommands;

        #endregion Fields

   
        #region Event Handlers

        /// <summary>
        /// Holds the text of the most recent RunCommand call.
        /// </summary>
        string mRunCmd = "";
        #endregion Event Handlers

        #region Methods
        public MacroSupportManager(CloverAbstractForm parent, IStorage storage)
        {
            mParentForm = parent;
            mStorage = storage;
            cloverCommands = new CloverCommands( mStorage);
            SetUp();
        }


        /// <summary>
        /// Creates a new editor on every call instead of reusing the previous one.
        /// </summary>
        public void ShowMacroWindows()
        {
            mScriptForm = new MacroEditor(mParentForm, this);
            mScriptForm.Show();
        }


        private void SetMarcoOutPutTo()
        {
        }


        private void SetUp()
        {

         
        }

        private void editMarcoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
            mScriptForm.Show();
        }

        /// <summary>
        /// Each thread runs the macro passed to its own call.
        /// </summary>
        public void RunOnThreadMacro(string macroToRun)
        {
            var t1 = new System.Threading.Thread(() => Runread(macroToRun));
            t1.Start();
        }
        /// <summary>
        /// Runs the command on the thread and 
        /// sets the out error if does not run
        /// </summary>
        /// <param name="macroToRun"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        public bool RunCommand(string macroToRun,out string error)
        {
            // error ends up as the result's Error, which is empty for the default successful
            // result.
            error  = "";
            mRunCmd = macroToRun;
            var macroResult = RunScript(mRunCmd);
            error = macroResult.Error;
            return macroResult.MacroSuccessed;
        }

        /// <summary>
        /// Runs on the worker thread started by RunOnThreadMacro, and only failures are reported.
        /// </summary>
        private void Runread(string macroToRun)
        {
            var macroResult = RunScript(macroToRun);
            if (!macroResult.MacroSuccessed)
            {
                ErrorDectected(macroResult.Error);
            }
        }
        public void ErrorDectected(string message)
        {
            // Hands the message to the editor on the thread that owns the parent form, because the
            // editor is a UI object.
            var d = new SetTextCallback(mScriptForm.NewDataFromEngine);
            mParentForm.Invoke(d, new object[] { message });
        }


        private void sWr_StringWritten(object sender, MyEvtArgs<string> e)
        {

            // A null editor makes this handler return quietly.
            if (mScriptForm == null)
            {
                return;
            }
           
            var d = new SetTextCallback(mScriptForm.NewDataFromEngine);
            mParentForm.Invoke(d, new object[] { e.Value });
            
        }

        public string CheckScript(string code)
        {
            // Returns the same fixed text for any input.
            return "No Code";
        }

       /// <summary>
       /// The file name is the text between the first parentheses, then between the first pair of
       /// single quotes, URL-unescaped. For example "result = Command.OpenFile('a%20b.dat')" gives
       /// "a b.dat". Input without both parentheses and quotes gives a failed result.
       /// </summary>
       private  MacroResult   RunScript(string code)
        {
            object result = null; bool functionFound = true; string error = "";
            // Null or empty code leaves result null, so the method ends with MacroResult("") — a
            // failure with an empty message.
            if (!string.IsNullOrEmpty(code))
            {
                dynamic commands = cloverCommands;
                // Splitting on both parentheses puts the text inside the first pair at index 1.
                string[] args = code.Split('(', ')');
                string[] quoted = args.Length > 1 ? args[1].Split('\'', '\'') : new string[0];
                // Example: "result = Command.OpenFile(a.dat)" has no quotes, so quoted has one
                // element and the macro fails with "Macro argument not found".
                if (quoted.Length < 2)
                {
                    return new MacroResult("Macro argument not found");
                }
                string fileName = Uri.UnescapeDataString(quoted[1]);
                // Each test looks for the whole prefix, including spaces, anywhere in the text,
                // and the first match wins. Valid arguments with no matching prefix leave result
                // null and give a failure with an empty message.
                if (code.Contains("result = Command.OpenFile("))
                {
                    // Resolved at run time through dynamic. A missing or mismatched method throws
                    // RuntimeBinderException, which is not caught here.
                    result = commands.OpenFile(fileName);
                }
                else if (code.Contains("result = Command.SaveFile("))
                {
                    result = commands.SaveFile(fileName);
                }
                else if (code.Contains("result = Command.SaveSettings("))
                {
                    result = commands.SaveSettings(fileName);
                }
                else if (code.Contains("result = Command.AutoSaveFile("))
                {
                    result = commands.AutoSaveFile(fileName);
                }
                else if (code.Contains("result = Command.SaveFileText("))
                {
                    result = commands.SaveFileText(fileName);
                }
                
            }

            // A command that returns anything other than a MacroResult is treated as a failure
            // with an empty message.
            if (functionFound && result is MacroResult)
            {
                return (MacroResult)result;
            }
            return new MacroResult(error);
        }
        #endregion Methods

        private const string Quote = "\"";
        private const string EscapedQuote = "\"\"";
    }
}
