/*
 * Import targets; normal, given no value, follows Customers and takes 4.
 */
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.API
{
    public enum EntityForImport
    {
        No = 0,

        Persons = 1,

        Items = 2,

        Customers = 3,
        normal,
    }
}
