/*
 * Keeps one enabled flag per LanguageE name, all false until SetEnabled marks an index.
 * Out-of-range indexes are ignored by SetEnabled and read as false by Supported.
 */
using System;

namespace LanguageSupportNS
{
    public class SupportedLanguages
    {
        /// <summary>
        /// Counting NotSet gives nine slots, but the languages use only indexes 0 to 7.
        /// </summary>
        public bool[] LanguageSupported = new bool[Enum.GetNames(typeof(LanguageE)).Length];

        public SupportedLanguages()
        {
            for (var a = 0; a < LanguageSupported.Length; a++)
            {
                LanguageSupported[a] = false;
            }
        }

        public void SetEnabled(int index)
        {
            if (index >= 0 && index < LanguageSupported.Length)
            {
                LanguageSupported[index] = true;
            }
        }

        public bool Supported(int index)
        {
            return index >= 0 && index < LanguageSupported.Length && LanguageSupported[index];
        }
    }
}
