/*
 * Three levels: leave unchanged, or change without or with a warning.
 */
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.API
{
    public enum ChangeReportSettingsEnum
    {
        DontChange = 0,

        ChangeWithoutWarning = 1,

        ChangeWithWarning = 2
    }
}
