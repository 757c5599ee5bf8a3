/*
 * Flags combine by OR, e.g. IfExist_Update | Confirm gives 9.
 */
using System;

namespace tornevo.Core.API
{
    [Flags]
    public enum AllowedChanges
    {
        CheckOnly = 0,

        IfExist_Update = 1,

        IfExist_CreateNew = 2,

        IfMissing_CreateNew = 4,

        Confirm = 8
    }
}
