/*
 * Selects whether ORM field handling covers normal fields, custom fields, or both.
 */
namespace DaltaVio.ORM
{
    internal enum FieldTypesEnum
    {
        NormalOnly,
        CustomFieldsOnly,
        Both
    }
}
