/*
 * Holds one extra country code, XI, with value 0.
 */
namespace tornevo.Core.ORM.Model;

public enum CountryTypeExtra
{
    XI = 0,
}
