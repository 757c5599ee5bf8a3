/*
 * Models a country row from the Countries table. The EU flag, VAT prefix and ISO code can be set
 * only from inside the class or subclasses. Helpers resolve translated names, compare the country
 * with the configured owner country, parse the ISO code into CountryTypeExtra, and format a pair
 * of VAT rates. _CountryVoucherTypeDetails pairs a CountryTypeExtra with a CountryRegionKind.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace tornevo.Core.ORM.Model
{
    [ClassAttributes(TableName = "Countries")]
    public partial class CountryBase : ORMObject, ICaption, ICaption<int>
    {
        public static int Greece { get { return 1; } }

        public CountryBase() { Code = -1; }
        public CountryBase(Dict row) : base(row) { }
        public CountryBase(DataRow row) : base(row) { }

        [ModelAttributes(Field = "cntr_code")]
        public override int Code { get; set; }
        [ModelAttributes(Field = "cntr_visible", ApiProvider = APIProviderEnum.No)]
        public override bool Visible { get; set; }
        [ModelAttributes(Field = "cntr_name")]
        public string Name { get; set; }
        [ModelAttributes(Field = "cntr_inEU")]
        public bool InEuropeanUnion { get; protected set; }
        [ModelAttributes(Field = "cntr_vatin_prefix")]
        public string VatinPrefix { get; protected set; }
        [ModelAttributes(Field = "cntr_iso3166_2")]
        public string ISO3166_2 { get; protected set; }

        //Translations
        public Dictionary<CultureNamesEnum, string> TranslatedText { get; set; }
        /// <summary>
        /// Falls back to Name when there is no translation dictionary or no entry for the language.
        /// </summary>
        public string GetTranslation(CultureNamesEnum language)
        {
            if (TranslatedText != null && TranslatedText.ContainsKey(language))
                return TranslatedText[language];
            else return Name;
        }
        /// <summary>
        /// Uses CultureNamesEnum.el as the default language.
        /// </summary>
        public string DefaultTranslatedText { get { return GetTranslation(CultureNamesEnum.el); } }
        /// <summary>
        /// Compares the configured owner country code with this Code, so the result depends on
        /// Configuration rather than on any fixed country.
        /// </summary>
        public bool SameOwnerCountry
        {
            get
            {
                return Configuration.OptionsOwnerCountryCode == this.Code;
            }
        }
        /// <summary>
        /// Returns the same value as SameOwnerCountry.
        /// </summary>
        public bool IsGreek { get { return SameOwnerCountry; } }
        public string CaptionFormat { get; set; }
        /// <summary>
        /// A null or unmatched ISO3166_2 gives null. Enum.TryParse also accepts numeric strings.
        /// </summary>
        public CountryTypeExtra? GetCountryTypeExtra()
        {
            CountryTypeExtra res;
            if (System.Enum.TryParse<CountryTypeExtra>(ISO3166_2, out res))
                return res;
            return null;
        }
        /// <summary>
        /// The context is ignored and the inherited Caption is returned.
        /// </summary>
        public virtual string GetCaption<T>(T context)
        {
            return Caption;
        }

        /// <summary>
        /// The reduced rate is added only when both rates exist and differ. For example, 24 and 13
        /// yield two values joined as "x / y", each formatted by FPA.ToTextValue with "-" as the
        /// fallback. Equal rates, or a missing rate, yield only the first.
        /// </summary>
        public string PairVATRates(decimal? rate, decimal? rate_r)
        {
            List<decimal?> rates = new List<decimal?> { rate };
            if (rate.HasValue && rate_r.HasValue && rate.Value != rate_r.Value)
                rates.Add(rate_r);
            string res = string.Join(" / ", rates.Select(x => FPA.ToTextValue(x, "-")));
            return res;
        }
    }


    public class _CountryVoucherTypeDetails
    {
        public CountryTypeExtra CountryTypeExtra { get; set; }
        public CountryRegionKind Region { get; set; }
    }
}
