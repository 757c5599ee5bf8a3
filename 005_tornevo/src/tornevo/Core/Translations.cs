/*
 * Resolves display text for a message name. S turns the name into a resource key and tries, in
 * order, the external resource manager, the built-in Resource1, the passed manager and then
 * database translations, falling back to the name itself. HandleDBExceptions logs a database
 * exception and shows an error dialog.
 */
using System;
using System.Globalization;
using System.Resources;

using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;

namespace tornevo.Core
{
    public static class Translations
    {
		public static string Resource(CultureNamesEnum language, string p) => S(p, language.ToString());
		public static string Resource(string language, string p) => S(p, language);
		public static string S(this string name, string language = null,
		                              ResourceManager resourcemanage = null,
		                              bool tryallresourcemanagers = false,
		                              bool nullifNA = false,
		                              int numbersuffix = 0)
		{
			CultureInfo appculture        = null;
			string      resourcekeyname   = null;

			if (string.IsNullOrWhiteSpace(name)) return name;

			// Only English switches to Configuration.english_culture; every other language uses
			// Configuration.culture.
			var lang = Message.GetLangOrDefault(language);

			if (lang == LangEnum.en)
				appculture = Configuration.english_culture;
			else
				appculture = Configuration.culture;

			GetNameByLang(lang, ref name, ref resourcekeyname, numbersuffix);

			string pxvalue = null;

			resourcemanage = resourcemanage ?? Configuration.external_resource;

			// With no manager passed, this branch always runs. If the external resource is null,
			// the method returns null at once, skipping every later source and ignoring nullifNA.
			if (resourcemanage == Configuration.external_resource | tryallresourcemanagers)
			{
				if (Configuration.external_resource == null) return null;

				pxvalue = Configuration.external_resource.GetString(resourcekeyname, appculture);
			}

			// Resource1 is read when nothing has been found yet or when it was the manager asked
			// for.
			if (pxvalue == null   ||
			    resourcemanage == Resource1.ResourceManager)
				pxvalue = Resource1.ResourceManager.GetString(resourcekeyname, appculture);

			if (pxvalue == null)
				pxvalue = resourcemanage.GetString(resourcekeyname, appculture);

			// Stored two-character \n sequences become real newlines.
			if (pxvalue != null)
				return pxvalue.Replace("\\n", "\n");

			if (!Configuration.AvoidDbUsage)
			{
				// A message is also found under its own name (the voucher-type groups' names have spaces).
				var tx = TranslateUtils.TryGetTranslation(resourcekeyname, lang) ?? (name != resourcekeyname ? TranslateUtils.TryGetTranslation(name, lang) : null);
				if (tx != null) return tx;
			}
			
			if (nullifNA)
				return null;

			return name;
		}
		/// <summary>
		/// The suffix is appended to name itself by reference, so the fallback returned by S
		/// carries it too. For example, "Open file.txt" with numbersuffix 2 becomes the key
		/// "Open_filetxt_Plural".
		/// </summary>
		static void GetNameByLang(LangEnum lang
		                          , ref string name
		                          , ref string normalize, int numbersuffix)
        {
	        if (numbersuffix > 0)
		        AddNumberSuffix(ref name, numbersuffix);
	        normalize = name.Replace(" ", "_").Replace("\n", "\\n").Replace(".", "");
        }

        internal static void AddNumberSuffix(ref string resourcename, int number, string single_suffix = "_Single", string plural_suffix = "_Plural")
        {
	        // One takes the single suffix; any other number, such as 0 or 5, takes the plural one.
	        if (number == 1)
		        resourcename += single_suffix;
	        else
		        resourcename += plural_suffix;
        }

		public static void HandleDBExceptions(Exception exc)
		{
			Log.Exc(exc);

			// Only messages starting with this marker get the dedicated record-changed text; any
			// other gets a generic notice.
			if (exc.Message?.StartsWith("RECORD_ALREADY_CHANGED") == true)
			{
				Configuration
				            .Out.ShowError(Resource1.Common_RecordAlreadyChangedByOtherUser, exc: exc);
			}
			else
			{
				Configuration
				            .Out.ShowError(
				                            "Data was not saved. Problem has been written in log file", exc: exc);
			}
		}
	}
}
