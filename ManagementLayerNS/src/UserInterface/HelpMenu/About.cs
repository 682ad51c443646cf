using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using RalvivoCommon.WindForms;

namespace ManagementLayerNS.UserInterface.HelpMenu
{
    /// <summary>
    /// Name, version and copyright of the running program, read from the entry assembly.
    /// </summary>
    public class About : Form
    {
        public About(Icon icon)
        {
            // GetEntryAssembly can return null, and then the assembly containing this form is used
            // instead.
            Assembly assembly = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            AssemblyName name = assembly.GetName();
            // When no AssemblyProduct attribute is present, the assembly's simple name is used.
            string product = assembly.GetCustomAttribute<AssemblyProductAttribute>()?.Product ?? name.Name;
            Icon = icon;
            Text = "About " + product;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 110);
            var okButton = new Button { Text = "OK", Location = new Point(213, 78), DialogResult = DialogResult.OK };
            Controls.Add(new Label
            {
                Location = new Point(12, 12), Size = new Size(276, 60),
                Text = product + "\nVersion " + CommonFormHelpers.VersionString(name.Version) + "\n" +
                       assembly.GetCustomAttribute<AssemblyCopyrightAttribute>()?.Copyright
            });
            Controls.Add(okButton);
            // The one OK button is both accept and cancel button, so Enter and Escape each close
            // the dialog with DialogResult.OK.
            AcceptButton = CancelButton = okButton;
        }
    }
}
