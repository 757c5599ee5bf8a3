/*
 * Commands that a keyboard shortcut can trigger, such as saving, switching input language,
 * toggling debug logging and building a debug package. Each member carries a DescriptionAttribute
 * holding its help text, which can be read back through System.ComponentModel. With no access
 * modifier, the enum is internal to its assembly.
 */
using DevExpress.XtraEditors;
using System.ComponentModel;

namespace DaltaVio {
    enum KeyEnums {
        /// <summary>
        /// No member has an explicit value, so Save is 0 and each later member counts up by one,
        /// ending with CopyLayoutControl at 21; inserting a member shifts the values of every
        /// member after it.
        /// </summary>
        [Description("Save the current form if modified.")]
        Save,
        [Description("Open the current form.")]
        Open,
        [Description("Create a new item in the master list.")]
        NewItem,
        [Description("Close the current form or document.")]
        Close,
        [Description("Set input language to the next available in system.")]
        NextLanguage,
        [Description("Set input language to Greek (if exist in system).")]
        GreekLanguage,
        [Description("Set input language to US English (if exist in system).")]
        USLanguage,
        [Description("Set input language to English (if exist in system).")]
        EnglishLanguage,
        [Description("Exit the application immediately.")]
        Exit,
        [Description("Open log file.")]
        OpenLogFile,
        [Description("Switch between testing and production API endpoints.")]
        SwitchAPI,
        [Description("Toggle internet mock connectivity.")]
        ToggleMock,
        [Description("Show color form.")]
        ShowColorForm,
        [Description("Toggle debug mode (log queries).")]
        ToggleDebugQueries,
        [Description("Toggle debug mode (log other).")]
        ToggleDebugOther,
        [Description("Set sizable border.")]
        SetSizableBorder,
        [Description("Populate controls with dummy data.")]
        PopulateDummyData,
        [Description("Show the available keyboard shortcuts.")]
        ShowKeyboardShortcuts,
        [Description("Show internal information about API stages etc.")]
        ShowStatusInformation,
        [Description("Create a debug zip package.")]
        CreateDebugPackage,
        [Description("Use SmartPaste functionality on form.")]
        SmartPaste,
        [Description("Copy the current form to clipboard.")]
        CopyLayoutControl
    }
}
