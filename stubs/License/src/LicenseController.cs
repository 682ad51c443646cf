// Stand-in for the outside licence service, for running here: the licence server always refuses, and the user
// is told so. Namespace ScopeAppNS.License: ScopeApp.cs has `using System.ComponentModel;` inside namespace
// ScopeAppNS, so `License.LicenseController` must bind to this namespace before the System.ComponentModel.License type.
using System.Windows.Forms;

namespace ScopeAppNS.License
{
    public static class LicenseController
    {
        public static bool CheckLicence(System.Drawing.Icon icon)
        {
            MessageBox.Show("The licence server refused this copy.", "Licence", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }
    }
}
