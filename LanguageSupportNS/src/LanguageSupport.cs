/*
 * Loads localized strings for a LanguageE language from the resources named by baseName in an
 * assembly. The constructor probes every language by switching to it and looking up Z_Loaded,
 * enables those that succeed in the inherited flags, then switches to the requested language or
 * English. Each switch to a different language rebuilds the CultureInfo and resource manager.
 * GetString reads through them and returns the caller's default for English or on any failure.
 */
using System;
using System.Globalization;
using System.Reflection;

namespace LanguageSupportNS
{
    public class LanguageSupport : LanguageBase
    {
        /// <summary>
        /// NotSet never equals a real language, so the first switch always loads resources.
        /// </summary>
        protected LanguageE MyLanguageE = LanguageE.NotSet;
        protected MyResourceManager ResMan;
        protected CultureInfo Cul;

        private readonly string mBaseName;
        private readonly Assembly mAassembly;
        private readonly Type mFormType;
        private readonly bool _mInternalLookupEnabled;
        /// <summary>
        /// Holds en-US and is used by the constructor that takes no language.
        /// </summary>
        protected static string LanuagePick = CurrentSelected(0);

        public LanguageSupport(string baseName, Assembly assembly, string language, Type formType,
            bool internalLookupEnabled = true)
        {
            mBaseName = baseName;
            mAassembly = assembly;
            mFormType = formType;
            _mInternalLookupEnabled = internalLookupEnabled;

            // Check which languages are supported: those whose resources can be loaded and contain the test key.
            for (var a = 0; a < Enum.GetNames(typeof(LanguageE)).Length - 1; a++)
            {
                if (a >= 0)
                {
                    var testLanguage = CurrentSelected(a);
                    var supported = false;

                    try
                    {
                        // Sets MyLanguageE and reloads, so the probe reads this language's
                        // culture. English always passes because GetStringTest short-circuits it,
                        // which keeps the English fallback valid.
                        TestSwitchLanuages(testLanguage);
                        supported = GetStringTest("Z_Loaded");
                    }
                    catch
                    {
                    }

                    if (supported)
                    {
                        MSupportedLanguages.SetEnabled(a);
                    }
                }
            }

            // After probing, MyLanguageE holds Indonesian, the last language tried. A request for
            // Indonesian therefore keeps the resources already loaded, and any other request
            // reloads.
            if (!ValidSelection((int)String2Language(language)))
            {
                language = CurrentSelected(LanguageE.English);
            }

            SwitchLanuages(language);
        }

        public LanguageSupport(string baseName, Assembly assembly, Type formType, bool internalLookupEnabled = true) : 
            this(baseName, assembly, LanuagePick, formType, internalLookupEnabled)
        {
        }

        /// <summary>
        /// Treats index as a position among supported languages. Example: with English and Japanese
        /// enabled, index 1 passes English (count becomes 1), skips 1 and 2, and stops with count2
        /// = 3, Japanese. A position past the supported count gives English.
        /// </summary>
        public bool SwitchLanuages(int index)
        {
            var count = 0;
            var count2 = 0;
            var found = false;

            foreach (var x in MSupportedLanguages.LanguageSupported)
            {
                if (x)
                {
                    if (count == index)
                    {
                        found = true;
                        break;
                    }

                    count++;
                }

                count2++;
            }

            if (!found)
            {
                count2 = 0;
            }

            var languageE = (LanguageE) count2;

            return SwitchLanuages(languageE);
        }

        public bool SwitchLanuages(LanguageE language)
        {
            // Returns false without reloading when the language is unchanged. True only means a
            // reload was attempted, since LoadResource swallows failures.
            if (language == MyLanguageE)
            {
                return false;
            }

            MyLanguageE = language;

            LoadResource();

            return true;
        }

        public bool TestSwitchLanuages(string language)
        {
            return SwitchLanuages(String2Language(language));
        }

        public bool SwitchLanuages(string language)
        {
            if (!ValidSelection((int)String2Language(language)))
            {
                language = CurrentSelected(LanguageE.English);
            }
            return SwitchLanuages(String2Language(language));
        }

        public bool ValidSelection(int pick)
        {
            return MSupportedLanguages.Supported(pick);
        }

        public string CurrentLanugae()
        {
            return CurrentSelected((int) MyLanguageE);
        }

        public CultureInfo GetCultureInfo()
        {
            return Cul;
        }

        private void LoadResource()
        {
            try
            {
                // If this line or the next throws, the earlier Cul or ResMan stays in use.
                Cul = CultureInfo.CreateSpecificCulture(CurrentLanugae());
                ResMan = new MyResourceManager(mFormType, mBaseName, mAassembly, _mInternalLookupEnabled);
            }
            catch
            {
            }
        }

        public bool GetStringTest(string key)
        {
            if (MyLanguageE == LanguageE.English)
            {
                return true;
            }

            try
            {
                // A missing key returns null and so false. A null ResMan or unreadable resources
                // throw, are caught, and give false.
                return ResMan.GetString(key, Cul) != null;
            }
            catch
            {
            }

            return false;
        }

        public string GetString(string key, string defaultString)
        {
            // English never reads resources; the caller's default is returned as its text.
            if (CurrentLanugae() == CurrentSelected(0))
            {
                return defaultString;
            }

            try
            {
                var retString = ResMan.GetString(key, Cul);

                // An empty value counts as missing.
                if (string.IsNullOrEmpty(retString))
                {
                    return defaultString;
                }

                return retString;
            }
            catch
            {
            }

            return defaultString;
        }
    }
}
