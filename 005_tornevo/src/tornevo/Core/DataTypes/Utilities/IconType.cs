/*
 * Icon identifiers. Some members carry Enum attributes with alternative names such as "ok", "plus"
 * or "pencil". Both delete and trash carry the same "delete" and "remove" texts.
 */
namespace tornevo.Core.DataTypes.Utilities;
using tornevo.Core.API.Utils;

public enum IconType
{
    [Enum(@"info")] information = 0,
    [Enum(@"ok", @"yes", false)] check = 1,
    question = 2,
    listbullets = 3,
    notes = 4,
    [Enum(@"plus", @"add", false)] add = 5,
    [Enum(@"minus", @"remove", @"delete")] remove = 6,
    [Enum(@"delete", @"remove", false)] delete = 7,
    warning = 8,
    warning2 = 9,
    warning3 = 10,
    required = 11,
    ai = 12,
    locked = 13,
    Visible = 14,
    Hidden = 15,
    mobile = 16,
    [Enum(@"edit", @"pencil", false)] edit = 17,
    [Enum(@"delete", @"remove", false)] trash = 18,
    /// <summary>
    /// From here on no values are given, so Add_32x32 is 19 and each later member is one more,
    /// ending with Spread at 23.
    /// </summary>
    Add_32x32,
    CheckBoxChecked,
    Remove_32x32,
    Save,
    Spread,
}
