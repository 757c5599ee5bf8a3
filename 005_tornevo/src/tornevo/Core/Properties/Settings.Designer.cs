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
        [SpecialSetting(SpecialSetting.WebServiceUrl)]
        [DefaultSettingValue("https://www1.gsis.gr/webtax2/wsgsis/RgWsPublic/RgWsPublicPort")]
        public string tornevo_Core_gr_gsis_www1_RgWsPublic
        {
            get { return (string)this[nameof(tornevo_Core_gr_gsis_www1_RgWsPublic)]; }
        }

        #endregion

    }
}
