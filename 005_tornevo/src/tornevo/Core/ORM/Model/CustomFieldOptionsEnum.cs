/*
 * Combinable bit flags 1, 2 and 4 for where custom fields are used. Having no option set gives 0,
 * which has no name.
 */
namespace tornevo.Core.ORM.Model;

[Flags]
public enum CustomFieldOptionsEnum
{
    Items_AppendToItemDescription_Invoice = 1 << 0,
    Items_UseInItemSearch_Invoice         = 1 << 1,
    Customers_AppendToNotes_Invoice       = 1 << 2
}
