/*
 * Starts the Windows Forms app on an STA thread and passes the first command-line argument, or an
 * empty string, to ScopeApp.
 */
using System;
using System.Windows.Forms;

namespace ScopeAppNS
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new ScopeApp(args.Length > 0 ? args[0] : string.Empty));
        }
    }
}
