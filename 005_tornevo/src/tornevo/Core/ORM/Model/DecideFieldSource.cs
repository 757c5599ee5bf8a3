/*
 * Whether a field name comes from an attribute's field name or from the property name.
 */
namespace tornevo.Core.ORM.Model;

public enum DecideFieldSource {
	AttributeFieldName,
	PropertyName
}
