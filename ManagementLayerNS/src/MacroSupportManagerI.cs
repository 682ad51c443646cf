/*
 * Shows macro windows, runs macros on a thread or as commands that report errors, and checks
 * scripts.
 */
using System.Windows.Forms;

namespace ManagementLayerNS
{
    public interface MacroSupportManagerI
    {
        void ShowMacroWindows();
        void RunOnThreadMacro(string macroToRun);
        bool RunCommand(string macroToRun, out string error);
        string CheckScript(string code);
    }
}
