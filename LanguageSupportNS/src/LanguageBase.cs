/*
 * Maps between three ways of naming a language: a LanguageE value, which doubles as an index into
 * the supported flags; a culture tag string; and a position in a combo-box list that shows only
 * supported languages. AddItems and both index conversions walk the languages in enum order, so
 * list positions and the conversions stay in step. The static helpers convert between enum values
 * and tags without reading the flags.
 */
using System;
using System.Windows.Forms;

namespace LanguageSupportNS
{
    public enum LanguageE
    {
        /// <summary>
        /// NotSet is -1, so the real languages run from 0 to 7, which is the numbering
        /// CurrentSelected, AddItems and the index loops rely on.
        /// </summary>
        NotSet = 0 - 1,
        English,
        Chinese,
        French,
        Japanese,
        Korean,
        German,
        Portuguese,
        Indonesian
    }

    public class LanguageBase
    {
        /// <summary>
        /// Every flag starts false, so AddItems adds nothing until a derived class enables entries.
        /// </summary>
        public SupportedLanguages MSupportedLanguages = new SupportedLanguages();

        public void AddItems(ComboBox comboBox)
        {
            AddItems(comboBox.Items);
        }

        public void AddItems(ToolStripComboBox comboBox)
        {
            AddItems(comboBox.Items);
        }

        private void AddItems(ComboBox.ObjectCollection items)
        {
            // Clearing first lets repeated calls rebuild the list without duplicates, keeping item
            // positions equal to the supported order.
            items.Clear();

            if (MSupportedLanguages.Supported(0))
            {
                items.Add(("English"));
            }

            if (MSupportedLanguages.Supported(1))
            {
                items.Add(("简体中文"));
            }

            if (MSupportedLanguages.Supported(2))
            {
                items.Add(("Français"));
            }

            if (MSupportedLanguages.Supported(3))
            {
                items.Add(("日本語"));

            }

            if (MSupportedLanguages.Supported(4))
            {
                items.Add(("한국어"));
            }

            if (MSupportedLanguages.Supported(5))
            {
                items.Add(("Deutsch"));
            }

            if (MSupportedLanguages.Supported(6))
            {
                items.Add(("Português"));
            }

            if (MSupportedLanguages.Supported(7))
            {
                items.Add(("Indonesia\u202C"));
            }
        }

        public int MenuIndex2DiskIndex(int menuIdex)
        {
            var count = -1;

            // The names count is nine including NotSet, so subtracting one visits indexes 0 to 7.
            // Example: with 0 and 3 supported, menu index 1 is reached at a = 3, Japanese.
            for (var a = 0; a < Enum.GetNames(typeof(LanguageE)).Length-1; a++)
            {
                if (MSupportedLanguages.Supported(a))
                {
                    count++;
                }

                if (menuIdex == count)
                {
                    return a;
                }
            }

            // A menu index beyond the supported count maps to English.
            return 0;
        }

        public int DiskIndex2MenuIndex(int diskIndex)
        {
            var count = -1;

            for (var a = 0; a < Enum.GetNames(typeof(LanguageE)).Length - 1; a++)
            {
                if (MSupportedLanguages.Supported(a))
                {
                    count++;
                }

                // The test runs after counting, so a supported disk index yields its own position.
                // An unsupported one yields the position of the last supported language before it,
                // or -1 if none precede it.
                if (a == diskIndex)
                {
                    return count;
                }
            }

            return 0;
        }

        public static string CurrentSelected(LanguageE index)
        {
            return CurrentSelected((int)index);
        }

        public static string CurrentSelected(int index)
        {
            // Any number outside 0 to 7, including NotSet's -1, falls back to en-US.
            switch (index)
            {
                case 0:
                    return ("en-US");
                case 1:
                    return ("zh-CN");
                case 2:
                    return ("fr");
                case 3:
                    return ("ja-JP");
                case 4:
                    return ("ko-KR");
                case 5:
                    return ("de-DE");
                case 6:
                    return ("pt-BR");
                case 7:
                    return ("id-ID");
                default:
                    return ("en-US");
            }
        }

        /// <summary>
        /// The tests run in this order. "fr" and "zh" match any tag that contains them, such as
        /// "fr-CA" or "zh-TW", while the rest need the full tag. So "ja" alone returns English, as
        /// does any unmatched string. A null argument throws.
        /// </summary>
        public static LanguageE String2Language(string languageString)
        {
            if (languageString.Contains("fr"))
            {
                return LanguageE.French;
            }

            if (languageString.Contains("zh"))
            {
                return LanguageE.Chinese;
            }

            if (languageString.Contains("ja-JP"))
            {
                return LanguageE.Japanese;
            }

            if (languageString.Contains("ko-KR"))
            {
                return LanguageE.Korean;
            }

            if (languageString.Contains("de-DE"))
            {
                return LanguageE.German;
            }

            if (languageString.Contains("pt-BR"))
            {
                return LanguageE.Portuguese;
            }

            if (languageString.Contains("id-ID"))
            {
                return LanguageE.Indonesian;
            }

            return LanguageE.English;
        }
    }
}
