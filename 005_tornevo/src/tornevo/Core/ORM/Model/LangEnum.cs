/*
 * Supported languages, each with a display name, a code and direction flags. _default shares the
 * value 0 with el, so ToString of 0 may return either name. ar is 20.
 */
namespace tornevo.Core.ORM.Model;

public enum LangEnum
{
	[Language("Ελληνικά", "el", LangExtraEnum.DefaultEuropean)]              el = 0,
	[Language("English", "en", LangExtraEnum.DefaultEuropean)]               en = 1,
	[Language("Español", "es", LangExtraEnum.DefaultEuropean)]                      es = 2,
	[Language("العربية", "ar", LangExtraEnum.RightToLeft)]                      ar = 20,

	[Language("Ελληνικά", null, LangExtraEnum.DefaultEuropean)] _default = 0
}
