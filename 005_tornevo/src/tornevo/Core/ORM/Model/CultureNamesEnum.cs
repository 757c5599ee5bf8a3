/*
 * Culture keys. _default is -1, el is 0 and en is 1, and the last two members take 2 and 3
 * implicitly.
 */
namespace tornevo.Core.ORM.Model;

public enum CultureNamesEnum
{
    _default = -1,
    el = 0,
    en = 1,
    En_GR_CODE,
    GreekUILanguage,
}
