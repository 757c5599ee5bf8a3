/*
 * Declares a bool-returning delegate that takes one object, and three enums; the GridOptions
 * values 1, 2 and 4 are single bits, so they can be combined with |.
 */
using System;

namespace DaltaVio
{
    public delegate bool EnabledBarItemCallback(object tsi);

    public enum ExportKind
    {
        PDF = 0,
        TEXT = 1,
        WINDOW = 2,
    }

    [Flags]
    public enum GridOptions
    {
        All = 1,
        HeaderAlign = 2,
        CellAlign = 4,
    }

    public enum GridRowButtonsEnum
    {
        deletebutton = 0,
        editbutton = 1,
        createbutton = 2,
    }
}
