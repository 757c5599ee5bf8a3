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
    public sealed class Settings : ApplicationSettingsBase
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


        [UserScopedSetting, DebuggerNonUserCode]
        [DefaultSettingValue("0, 0")]
        public System.Drawing.Size WindowSize
        {
            get { return (System.Drawing.Size)this[nameof(WindowSize)]; }
            set { this[nameof(WindowSize)] = value; }
        }

        [UserScopedSetting, DebuggerNonUserCode]
        [DefaultSettingValue("0, 0")]
        public System.Drawing.Point WindowLocation
        {
            get { return (System.Drawing.Point)this[nameof(WindowLocation)]; }
            set { this[nameof(WindowLocation)] = value; }
        }

        [UserScopedSetting, DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool INVOICES_RIGHT_PANEL
        {
            get { return (bool)this[nameof(INVOICES_RIGHT_PANEL)]; }
            set { this[nameof(INVOICES_RIGHT_PANEL)] = value; }
        }

        [UserScopedSetting, DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool SIGNBOX_AUTOCONNECT_ONSTARTUP
        {
            get { return (bool)this[nameof(SIGNBOX_AUTOCONNECT_ONSTARTUP)]; }
            set { this[nameof(SIGNBOX_AUTOCONNECT_ONSTARTUP)] = value; }
        }

        [UserScopedSetting, DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string LAST_OWNER_LOGIN
        {
            get { return (string)this[nameof(LAST_OWNER_LOGIN)]; }
            set { this[nameof(LAST_OWNER_LOGIN)] = value; }
        }

        [UserScopedSetting, DebuggerNonUserCode]
        [DefaultSettingValue("https://www.vendor.example/register")]
        public string REGISTER_URL
        {
            get { return (string)this[nameof(REGISTER_URL)]; }
            set { this[nameof(REGISTER_URL)] = value; }
        }

        [UserScopedSetting, DebuggerNonUserCode]
        [DefaultSettingValue("https://www.vendor.example/qr")]
        public string SIGNBOX_QRSERVER
        {
            get { return (string)this[nameof(SIGNBOX_QRSERVER)]; }
            set { this[nameof(SIGNBOX_QRSERVER)] = value; }
        }

        [UserScopedSetting, DebuggerNonUserCode]
        [DefaultSettingValue("1")]
        public int AUTOBACKUP_FREQ
        {
            get { return (int)this[nameof(AUTOBACKUP_FREQ)]; }
            set { this[nameof(AUTOBACKUP_FREQ)] = value; }
        }

        [UserScopedSetting, DebuggerNonUserCode]
        [DefaultSettingValue("el")]
        public string LANGUAGE
        {
            get { return (string)this[nameof(LANGUAGE)]; }
            set { this[nameof(LANGUAGE)] = value; }
        }

        [UserScopedSetting, DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string BackupPath
        {
            get { return (string)this[nameof(BackupPath)]; }
            set { this[nameof(BackupPath)] = value; }
        }

        [UserScopedSetting, DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int PROXY_ENABLED
        {
            get { return (int)this[nameof(PROXY_ENABLED)]; }
            set { this[nameof(PROXY_ENABLED)] = value; }
        }

        [UserScopedSetting, DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string PROXY_SERVER
        {
            get { return (string)this[nameof(PROXY_SERVER)]; }
            set { this[nameof(PROXY_SERVER)] = value; }
        }

        [UserScopedSetting, DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int PROXY_PORT
        {
            get { return (int)this[nameof(PROXY_PORT)]; }
            set { this[nameof(PROXY_PORT)] = value; }
        }

        [UserScopedSetting, DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string PROXY_USERNAME
        {
            get { return (string)this[nameof(PROXY_USERNAME)]; }
            set { this[nameof(PROXY_USERNAME)] = value; }
        }

        [UserScopedSetting, DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string PROXY_PASSWORD
        {
            get { return (string)this[nameof(PROXY_PASSWORD)]; }
            set { this[nameof(PROXY_PASSWORD)] = value; }
        }

        [UserScopedSetting, DebuggerNonUserCode]
        public System.DateTime LWOI
        {
            get { return (System.DateTime)this[nameof(LWOI)]; }
            set { this[nameof(LWOI)] = value; }
        }

        [UserScopedSetting, DebuggerNonUserCode]
        public System.DateTime LIM
        {
            get { return (System.DateTime)this[nameof(LIM)]; }
            set { this[nameof(LIM)] = value; }
        }

        [UserScopedSetting, DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int ColorScheme
        {
            get { return (int)this[nameof(ColorScheme)]; }
            set { this[nameof(ColorScheme)] = value; }
        }

        #endregion

    }
}
