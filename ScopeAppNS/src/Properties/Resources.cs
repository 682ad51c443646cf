using System.Drawing;
using System.Resources;

namespace ScopeAppNS.Properties
{
    /// <summary>
    /// Strongly typed access to Resources.resx. The same resources also hold the English strings
    /// that 010's Panel_LanguageSupport looks up by name through the entry assembly.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new ResourceManager("ScopeAppNS.Properties.Resources", typeof(Resources).Assembly));

        internal static Icon Scope => (Icon)ResourceManager.GetObject("Scope");

        internal static Icon SweepsDocument => (Icon)ResourceManager.GetObject("SweepsDocument");
    }
}
