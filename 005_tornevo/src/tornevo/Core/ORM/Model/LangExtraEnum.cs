/*
 * Language trait flags. DefaultEuropean combines left-to-right, gendered forms and capitalization:
 * 1 + 4 + 8 = 13.
 */
namespace tornevo.Core.ORM.Model;

[Flags]
public enum LangExtraEnum
{
	None                     = 0,
	LeftToRight              = (1 << 0),
	RightToLeft              = (1 << 1),
	GenderedForms            = (1 << 2),
	SupportsCapitalization   = (1 << 3),
	DefaultEuropean          = (LeftToRight | GenderedForms | SupportsCapitalization)
}
