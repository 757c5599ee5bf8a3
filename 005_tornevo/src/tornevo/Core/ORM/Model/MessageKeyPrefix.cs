/*
 * Prefixes that group message keys into Common, Model and UI sets.
 */
namespace tornevo.Core.ORM.Model;

public enum MessageKeyPrefix
{
	Common,
	Model,
	UI,
}
