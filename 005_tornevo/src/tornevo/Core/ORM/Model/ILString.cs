/*
 * Returns text in a given language. The fallback defaults to el and can be passed as null.
 */
namespace tornevo.Core.ORM.Model;

public interface ILString {
	string GetLString(LangEnum lang, LangEnum? useFallback = LangEnum.el);
}
