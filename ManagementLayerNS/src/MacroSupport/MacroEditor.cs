/*
 * Shows a one-line command box and a Run button above a read-only log. Run, or Enter through
 * AcceptButton, echoes the command to the log, hands the text to the macro manager, and logs OK or
 * the failure message. Exceptions from the manager are caught and logged as failures, so the
 * window stays usable. NewDataFromEngine is public, so other code can append to the same log.
 */
using System;
using System.Windows.Forms;

namespace ManagementLayerNS.MacroSupport
{
    /// <summary>
    /// The macro window: a command box whose text runs through the macro manager, and a log of the commands,
    /// their results and what the engine reports.
    /// </summary>
    public class MacroEditor : Form
    {
        private readonly MacroSupportManager mManager;
        private readonly TextBox mCommand = new TextBox { Dock = DockStyle.Fill };
        private readonly TextBox mLog = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };

        public MacroEditor(CloverAbstractForm parent, MacroSupportManager manager)
        {
            mManager = manager;
            Owner = parent;
            Text = "Macros";
            Width = 600;
            Height = 400;
            var run = new Button { Text = "Run", Dock = DockStyle.Right };
            run.Click += (s, e) => RunCommand();
            var top = new Panel { Dock = DockStyle.Top, Height = mCommand.PreferredHeight };
            top.Controls.Add(mCommand);
            top.Controls.Add(run);
            Controls.Add(mLog);
            Controls.Add(top);
            AcceptButton = run;
        }

        private void RunCommand()
        {
            string command = mCommand.Text;
            NewDataFromEngine("> " + command);
            bool worked;
            string error;
            try
            {
                // The error text is only shown when worked is false.
                worked = mManager.RunCommand(command, out error);
            }
            catch (Exception e)
            {
                worked = false;
                error = e.Message;
            }
            NewDataFromEngine(worked ? "OK" : "Failed: " + error);
        }

        public void NewDataFromEngine(string text)
        {
            mLog.AppendText(text + Environment.NewLine);
        }
    }
}
