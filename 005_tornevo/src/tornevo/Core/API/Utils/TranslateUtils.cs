/*
 * Maps between the CultureNamesEnum and LangEnum language enums and looks up translated captions
 * in CommonLists.Messages, a dictionary keyed by message name whose values are
 * TranslatedCaptionSimple arrays. TryGetTranslations collects every caption of the requested
 * language across the matched keys, while TryGetTranslation narrows one exact key through
 * OfLanguage and CheckLanguage to a single distinct text. Both return null while Messages is
 * unset. TranslateEnum builds a resource key from the enum type and value and resolves it through
 * Translations.S against Resource1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using tornevo.Core.ORM.Enums;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.API.Utils
{
    public static class TranslateUtils
    {
        public static CultureNamesEnum ToCultureNames(string language)
        {
            // A null language becomes "el" before parsing. Parsing ignores case, so "EN" gives en,
            // and a string that does not parse, such as "xx", falls back to en.
            language ??= "el";
            return Enum.TryParse<CultureNamesEnum>(language, true, out CultureNamesEnum langEnum) ? langEnum : CultureNamesEnum.en;
        }

        public static CultureNamesEnum ToCultureNames(this LangEnum lang)
        {
            // Scans every CultureNamesEnum member for one whose name matches lang's name under
            // TextUtils.EqNoCase. If none matches, FirstOrDefault yields the enum's zero value
            // rather than failing.
            return Enum.GetValues(typeof(CultureNamesEnum))
                .Cast<CultureNamesEnum>()
                .FirstOrDefault(x => TextUtils.EqNoCase(x.ToString() , lang.ToString()));
        }

        public static LangEnum ToLangEnum(this CultureNamesEnum lang)
        {
            // Reverse of the mapping above, with the same zero-value result when no LangEnum name
            // matches.
            return Enum.GetValues(typeof(LangEnum))
                .Cast<LangEnum>()
                .FirstOrDefault(x => TextUtils.EqNoCase(x.ToString(), lang.ToString()));
        }


        /// <summary>
        /// Προσπαθεί να βρεί τις μεταφράσεις για το keyname
        /// </summary>
        /// <param name="keyname"></param>
        /// <param name="language"></param>
        /// <param name="keyMatchOp"></param>
        /// <returns></returns>
        public static Dictionary<string, string> TryGetTranslations(string keyname, LangEnum? language = LangEnum.el, MatchOp? keyMatchOp = MatchOp.Equals)
        {
            if (tornevo.Core.PersistentData.CommonLists.Messages == null) return null;
            // keyMatchOp is read through .Value, so an explicit null argument throws instead of
            // using the Equals default.
            var match_translations = DictUtils.GetValuesByPattern(tornevo.Core.PersistentData.CommonLists.Messages, keyname, keyMatchOp.Value, true);
            if (match_translations != null)
            {

                // Flattens the caption arrays of all matched keys and keeps only entries whose
                // Language equals language exactly. There is no _default fallback here, unlike
                // CheckLanguage, and a null language matches nothing, giving an empty dictionary.
                // ToDictionary throws if two kept entries share the same Caption.
                var sel = match_translations.Matches.Values
                    .SelectMany(x => x)
                    .Where(x => x.Language == language)
                    .Select(x => new KeyValuePair<string, string>(x.Caption, x.TranslatedCaption))
                    .ToDictionary(x => x.Key, x => x.Value);
                return sel;
            }
            return null;
        }

        public static string TryGetTranslation(string keyname, LangEnum? language = LangEnum.el, bool ignoreCase = true)
        {
            // Before the messages are read from the database there is nothing to translate with.
            if (tornevo.Core.PersistentData.CommonLists.Messages == null) return null;
            // Only an exact key match is accepted here, with ignoreCase deciding whether letter
            // case counts.
            if (DictUtils.TryGetValueByPattern<string, tornevo.Core.ORM.Model.TranslatedCaptionSimple[]>(tornevo.Core.PersistentData.CommonLists.Messages, keyname, MatchOp.Equals, out var match_translations, ignoreCase))
            {
                var tr = GetSingleTranslation(keyname, match_translations, language);
                if (tr != null) return tr;
            }
            return null;
        }

        private static string GetSingleTranslation(string keyname, tornevo.Core.ORM.Model.TranslatedCaptionSimple[] translations, LangEnum? language)
        {
            // OfLanguage returns false for a null language, so no language means no translation
            // and null is returned.
            if (OfLanguage(ref translations, language))
            {
                var sel = translations
                    .Select(x => x.TranslatedCaption)
                    .Distinct();
                if (sel != null)
                {
                    // Duplicate texts collapse through Distinct first: filtered captions
                    // "Yes","Yes" return "Yes", "Yes","Ok" throw, and an empty filter result falls
                    // through to null.
                    if (sel.Count() == 1)
                        return sel.ToList()[0];
                    else if (sel.Count() > 1)
                        throw new Exception($"Multiple translations found for {keyname} in {language}.");
                }
            }
            return null;
        }

        /// <summary>
        /// Replaces the caller's array through ref with a filtered copy holding only the entries
        /// CheckLanguage accepts. The returned bool says whether filtering happened at all, not
        /// whether anything was kept.
        /// </summary>
        public static bool OfLanguage(ref tornevo.Core.ORM.Model.TranslatedCaptionSimple[] translations, LangEnum? language)
        {
            if (language.HasValue)
            {
                List<tornevo.Core.ORM.Model.TranslatedCaptionSimple> list = new();
                for (int a = 0; a < translations.Length; a++)
                    if (CheckLanguage(translations[a].Language, language))
                        list.Add(translations[a]);
                translations = list.ToArray();
                return true;
            }
            return false;
        }

        public static bool CheckLanguage(LangEnum language1, LangEnum? language2)
        {
            // A null request is compared as default(LangEnum), the enum's zero value.
            language2 ??= default;
            if (language1 == language2)
                return true;
            else if (language1 == LangEnum._default && language2 == Message.DefaultLanguage)
                return true;
            return false;
        }


        /// <summary>
        /// Μεταφράζει Enums που είναι στο resource(Resource.resx).
        /// Στο resource πρέπει π.χ. να έχουμε Enum_ResponseTypeEnum_Yes
        /// όταν είναι 
        /// για EnumResponseTypeEnum.Yes με τιμή που επιστρέφεται εξαρτάται από το language
        /// Αν το resource δεν έχει αυτό το keyname επιστρέφει το αρχικό Enum.Value.ToString()
        /// </summary>
        /// <typeparam name="T">To Enum με το οποίο θα δημιουργηθεί το resource keyname</typeparam>
        /// <param name="enumvalue">Η τιμή του Enum</param>
        /// <param name="language"></param>
        /// <returns></returns>
        public static string TranslateEnum<T>(T enumvalue, string language = null)
        {
			// Passes no prefix, so the key has the form "ResponseTypeEnum_Yes".
			return TranslateEnum<T>(null, enumvalue, language);
		}
		public static string TranslateEnum<T>(string resource_suffix, T enumvalue, string language = null, string resource_postfix = null)
		{
			// Each optional part gets its underscore only when present: ("Enum",
			// ResponseTypeEnum.Yes, postfix "Short") builds "Enum_ResponseTypeEnum_Yes_Short", and
			// with both parts blank it builds "ResponseTypeEnum_Yes".
			resource_suffix = !string.IsNullOrWhiteSpace(resource_suffix) ? resource_suffix + "_" : "";
			resource_postfix = !string.IsNullOrWhiteSpace(resource_postfix) ? "_" + resource_postfix : "";
			string ret_key = $"{resource_suffix}{typeof(T).Name}_{enumvalue.ToString()}{resource_postfix}";
			string ret = Translations.S(ret_key, language, Resource1.ResourceManager, false, false);
			return ret;
		}
    }
}
