namespace tornevo.Core.Properties
{
    using System.CodeDom.Compiler;
    using System.Configuration;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// A class for accessing and manipulating settings.
    /// </summary>
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.7.0.0")]
    internal sealed class Settings : ApplicationSettingsBase
    {
        #region Singleton properties

        /// <summary>
        /// A singleton default instance of the <see cref="Settings"/> class.
        /// </summary>
        public static Settings Default { get { return defaultInstance; } }

        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        #endregion

        #region Settings properties

        [UserScopedSetting, DebuggerNonUserCode]
        [DefaultSettingValue("AllowUserVariables=True;Persist Security Info=False;Server=localhost;Database=;User Id=;")]
        public string DBConnectionStringRemote
        {
            get { return (string)this[nameof(DBConnectionStringRemote)]; }
            set { this[nameof(DBConnectionStringRemote)] = value; }
        }

        [ApplicationScopedSetting, DebuggerNonUserCode]
        [SpecialSetting(SpecialSetting.ConnectionString)]
        [DefaultSettingValue(@"Data Source=|DataDirectory|\Data\DB.sdf;Password=;Persist Security Info=True")]
        public string DBConnectionString
        {
            get { return (string)this[nameof(DBConnectionString)]; }
        }

        [ApplicationScopedSetting, DebuggerNonUserCode]
        [SpecialSetting(SpecialSetting.ConnectionString)]
        [DefaultSettingValue(@"Data Source=|DataDirectory|\Data\DB_INIT.sdf;Password=;Persist Security Info=True")]
        public string DB_INITConnectionString
        {
            get { return (string)this[nameof(DB_INITConnectionString)]; }
        }

        [UserScopedSetting, DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string ConnectionString
        {
            get { return (string)this[nameof(ConnectionString)]; }
            set { this[nameof(ConnectionString)] = value; }
        }

        [UserScopedSetting, DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool SIGNBOX_SENDFILES
        {
            get { return (bool)this[nameof(SIGNBOX_SENDFILES)]; }
            set { this[nameof(SIGNBOX_SENDFILES)] = value; }
        }

        [UserScopedSetting, DebuggerNonUserCode]
        [DefaultSettingValue("The Bezier")]
        public string Theme
        {
            get { return (string)this[nameof(Theme)]; }
            set { this[nameof(Theme)] = value; }
        }

        [UserScopedSetting, DebuggerNonUserCode]
        [DefaultSettingValue("Light mode")]
        public string ColorSwatch
        {
            get { return (string)this[nameof(ColorSwatch)]; }
            set { this[nameof(ColorSwatch)] = value; }
        }

        [UserScopedSetting, DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool UpdateSettings
        {
            get { return (bool)this[nameof(UpdateSettings)]; }
            set { this[nameof(UpdateSettings)] = value; }
        }

        [ApplicationScopedSetting, DebuggerNonUserCode]
        [SpecialSetting(SpecialSetting.WebServiceUrl)]
        [DefaultSettingValue("https://www1.gsis.gr/webtax2/wsgsis/RgWsPublic/RgWsPublicPort")]
        public string tornevo_Core_gr_gsis_www1_RgWsPublic
        {
            get { return (string)this[nameof(tornevo_Core_gr_gsis_www1_RgWsPublic)]; }
        }

        #endregion

    }
}
