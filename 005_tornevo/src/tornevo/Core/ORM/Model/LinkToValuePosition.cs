/*
 * Where a link goes relative to the value: After, Before or Same.
 */
namespace tornevo.Core.ORM.Model;

public enum LinkToValuePosition
{
	After, Before, Same
}
