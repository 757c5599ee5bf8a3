/*
 * Performs the same lookup as _MetaData.S, but without number suffixes and with checks for a null
 * resource manager. A null manager is skipped rather than called, and a missing external manager
 * no longer ends the default lookup.
 */
using System;
using System.Text;
using tornevo.Core.API.Utils;

namespace tornevo.Core
{
    internal class _MetaData_
    {
        static bool LOG_TRANSLATIONS;

        public static string S(string name, string language = null, System.Resources.ResourceManager resourcemanage = null, bool tryallresourcemanagers = false, bool nullifNA = false)
        {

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

            // && binds tighter than ||. The external manager is therefore consulted when a
            // non-null manager equal to it is in use, or whenever tryallresourcemanagers is set.
            // With both managers null, the lookup goes on to Resource1 instead of returning null.
            if (resourcemanage != null && resourcemanage == Configuration.external_resource || tryallresourcemanagers)
            {
                if (Configuration.external_resource == null)
                {
                    return null;
                }
                value = Configuration.external_resource.GetString(name2, trygetculture);
            }
            if (value == null || resourcemanage == API.Resource1.ResourceManager)
                value = API.Resource1.ResourceManager.GetString(name2, trygetculture);
            // Skipped when no manager is available at all.
            if (value == null && resourcemanage != null) value = resourcemanage.GetString(name2, trygetculture);
            if (value != null)
            {
                if (LOG_TRANSLATIONS) Log.WriteLine("\t" + value.Replace(@"\n", "\n"), false);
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
    }
}
