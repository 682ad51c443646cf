/*
 * Holds the main window's per-user settings. Each one is read and written through the
 * ApplicationSettingsBase indexer and saved in user.config. The property name is also the stored
 * key, so renaming a property no longer finds its saved value.
 */
using System;
using System.Configuration;

namespace ScopeAppNS.Properties
{
    /// <summary>
    /// User settings of the main window (user.config).
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the one shared instance so that its indexer can be used from several
        /// threads.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        /// <summary>True until Upgrade has carried the previous version's settings over.</summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool UpdateSettings { get => (bool)this[nameof(UpdateSettings)]; set => this[nameof(UpdateSettings)] = value; }

        /// <summary>The crash-recovery autosave file; empty when there is none.</summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string AutoSaveLocation { get => (string)this[nameof(AutoSaveLocation)]; set => this[nameof(AutoSaveLocation)] = value; }

        /// <summary>
        /// Defaults to true, so the welcome center opens on start-up until the user turns it off.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowWelcomeCenterOnStartUp { get => (bool)this[nameof(ShowWelcomeCenterOnStartUp)]; set => this[nameof(ShowWelcomeCenterOnStartUp)] = value; }

        /// <summary>
        /// Starts empty, which the welcome center treats as having no folder and shows an empty
        /// file list.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string WelcomeCenterProjectHome { get => (string)this[nameof(WelcomeCenterProjectHome)]; set => this[nameof(WelcomeCenterProjectHome)] = value; }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool CheckForUpdates { get => (bool)this[nameof(CheckForUpdates)]; set => this[nameof(CheckForUpdates)] = value; }

        /// <summary>
        /// The string default is parsed into a DateTime, giving a date far in the past when nothing
        /// has been saved yet.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime LastCheckedDate { get => (DateTime)this[nameof(LastCheckedDate)]; set => this[nameof(LastCheckedDate)] = value; }

        /// <summary>Days between automatic update checks.</summary>
        [UserScopedSetting, DefaultSettingValue("7")]
        public int FreqencyOfChecking { get => (int)this[nameof(FreqencyOfChecking)]; set => this[nameof(FreqencyOfChecking)] = value; }
    }
}
