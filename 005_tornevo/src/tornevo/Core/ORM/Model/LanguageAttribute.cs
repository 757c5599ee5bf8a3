/*
 * Attribute carrying a language name, code name and extra flag, with the name parsed into
 * LangEnum.
 */
using tornevo.Core.ORM.Model.Attributes;
using System;

namespace tornevo.Core.ORM.Model
{
    public class LanguageAttribute : CommonAttribute
    {
        public LangEnum Language { get; set; }
        public LangExtraEnum Extra { get; set; }

        public LanguageAttribute(string name, string codename, LangExtraEnum extra) : base(name, codename)
        {
            Extra = extra;
            // Names that don't parse as LangEnum fall back to el.
            if (Enum.TryParse<LangEnum>(name, out var lang))
                Language = lang;
            else
                Language = LangEnum.el;
        }
    }
}
