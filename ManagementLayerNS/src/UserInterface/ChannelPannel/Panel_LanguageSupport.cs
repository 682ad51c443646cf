/*
 * Wraps one shared LanguageSupport instance, built from a resource base name and the entry
 * assembly, and passes each string lookup and its default text straight to it.
 */
using System.Reflection;
using LanguageSupportNS;

namespace ManagementLayerNS.UserInterface.ChannelPannel
{
    class Panel_LanguageSupport
    {
        private static readonly LanguageSupport mLanguageSupport = new LanguageSupport("ScopeAppNS.Properties.Resources", Assembly.GetEntryAssembly(), typeof(Panel_LanguageSupport));

        public static string GetString(string key, string defaultString)
        {
            return mLanguageSupport.GetString(key, defaultString);
        }
    }
}
