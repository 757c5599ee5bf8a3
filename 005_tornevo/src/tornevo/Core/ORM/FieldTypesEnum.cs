/*
 * Which fields to take: normal only, custom only, both or none, valued 0 to 3.
 */
namespace tornevo.Core.ORM;

public enum FieldTypesEnum
{
    NormalOnly,
    CustomFieldsOnly,
    Both,
    None,
}
