/*
 * Looks up localized text by resource name. S turns the name into a resource key, picks a culture
 * from the language, and tries the external resource manager, the built-in Resource1 manager and
 * the given manager in turn. If none has the key, it checks the cached message list and finally
 * returns null or the name itself. HandleDBExceptions logs a database exception and shows an error
 * message to the user.
 */
using System;
using System.Text;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM;

namespace tornevo.Core
{
    public class _MetaData
    {
        public static bool LOG_TRANSLATIONS;

        public static string Resource(ORM.Model.CultureNamesEnum language, string p) { return S(p, language.ToString()); }
        public static string Resource(string language, string p) { return S(p, language); }
        /// <summary>
        /// Example: "Save file." with language "en" gives the key "Save_file", the English culture,
        /// and the message-list key "save file.-en". With no language, or with "gr" or "el", the
        /// configured culture is used and the name gets no language suffix. A positive numbersuffix
        /// first appends _Single or _Plural to the name.
        /// </summary>
        public static string S(string name, string language = null, System.Resources.ResourceManager resourcemanage = null, bool tryallresourcemanagers = false, bool nullifNA = false, int numbersuffix = 0)
        {
            if (name == null) return name;
            if (numbersuffix > 0) name = AddNumberSuffix(name, numbersuffix);
            // Spaces become underscores, newlines become the two characters \n, and dots are
            // removed. The unaltered name, with any language suffix, is kept for the message list.
            string name2 = name.Replace(" ", "_").Replace("\n", @"\n").Replace(".", "");
            if (LOG_TRANSLATIONS) Log.Write(name2);
            System.Globalization.CultureInfo trygetculture = null;
            if (language != null && language.ToLower() != "gr" && language.ToLower() != "el")
            {
                trygetculture = Configuration.english_culture;
                name = name + "-" + language.ToLower();
            }
            else
            {
                trygetculture = Configuration.culture;
            }
            string value = null;
            resourcemanage = resourcemanage ?? Configuration.external_resource;

            // With no manager given, or with tryallresourcemanagers set, a missing external
            // manager makes the whole lookup return null.
            if (resourcemanage == Configuration.external_resource || tryallresourcemanagers)
            {
                if (Configuration.external_resource == null)
                {
                    return null;
                }
                value = Configuration.external_resource.GetString(name2, trygetculture);
            }
            // Resource1 is tried when nothing has been found yet, or when it is the requested
            // manager.
            if (value == null || resourcemanage == API.Resource1.ResourceManager)
                value = API.Resource1.ResourceManager.GetString(name2, trygetculture);
            if (value == null) value = resourcemanage.GetString(name2, trygetculture);
            if (value != null)
            {
                if (LOG_TRANSLATIONS) Log.WriteLine("\t" + value.Replace(@"\n", "\n"), false);
                // Stored \n escapes are turned back into real newlines.
                return value.Replace(@"\n", "\n");
            }
            if (PersistentData.CommonLists.Messages.ContainsKey(name.ToLower()))
            {
                // The entry holds the text in every language; the asked one is taken, else the first.
                var captions = PersistentData.CommonLists.Messages[name.ToLower()];
                var text = (captions.FirstOrDefault(x => language != null && x.Language.ToString().EqNoCase(language)) ?? captions.FirstOrDefault())?.TranslatedCaption;
                if (LOG_TRANSLATIONS) Log.WriteLine("\t" + text, false);
                return text;
            }
            if (nullifNA)
            {
                return null;
            }
            if (LOG_TRANSLATIONS) Log.WriteLine("", false);
            return name;
        }
        /// <summary>
        /// Any number other than 1, including 0, gets the plural suffix.
        /// </summary>
        internal static string AddNumberSuffix(string resourcename, int number, string single_suffix = "_Single", string plural_suffix = "_Plural")
        {
            if (number == 1) return resourcename + single_suffix;
            else return resourcename + plural_suffix;
        }
        /// <summary>
        /// A message starting with RECORD_ALREADY_CHANGED gets the concurrent-change text; any
        /// other message gets a generic not-saved text.
        /// </summary>
        public static void HandleDBExceptions(Exception exc)
        {
            Log.Exc(exc);
            if (exc.Message != null && exc.Message.StartsWith("RECORD_ALREADY_CHANGED"))
            {
                Configuration.Out.ShowError(API.Resource1.Common_RecordAlreadyChangedByOtherUser, OutChoices.OK, null, true, false, false, exc);
            }
            else Configuration.Out.ShowError("Data was not saved. Problem has been written in log file", OutChoices.OK, null, true, false, false, exc);
        }
    }
}
