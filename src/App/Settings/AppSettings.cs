using System.Configuration;

namespace App.Settings
{
    /// <summary>
    /// The settings the user keeps between runs; Save() writes them to the user's settings file.
    /// </summary>
    public sealed class AppSettings : ApplicationSettingsBase
    {
        private static AppSettings defaultInstance = (AppSettings)Synchronized(new AppSettings());

        public static AppSettings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>The folder of the console's drive.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string FSDDrivePath
        {
            get { return (string)this["FSDDrivePath"]; }
            set { this["FSDDrivePath"] = value; }
        }

        /// <summary>The folder the tree shows first.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string HomePath
        {
            get { return (string)this["HomePath"]; }
            set { this["HomePath"] = value; }
        }

        /// <summary>Load the home folder's files at start-up.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool LoadFilesAtStartup
        {
            get { return (bool)this["LoadFilesAtStartup"]; }
            set { this["LoadFilesAtStartup"] = value; }
        }

        /// <summary>Look up the media ID with the first look-up service.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool UseJQE
        {
            get { return (bool)this["UseJQE"]; }
            set { this["UseJQE"] = value; }
        }

        /// <summary>Look up the media ID with the second look-up service.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool UseXBUC
        {
            get { return (bool)this["UseXBUC"]; }
            set { this["UseXBUC"] = value; }
        }

        /// <summary>The FTP server the About window links to.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string FTPserver
        {
            get { return (string)this["FTPserver"]; }
            set { this["FTPserver"] = value; }
        }
    }
}
