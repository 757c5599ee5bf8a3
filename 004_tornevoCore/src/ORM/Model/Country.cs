/*
 * Country rows from the "Countries" table, extended with their VAT categories, derived VAT-rate
 * lists and captions, and links to country-type and voucher-type details. AllFPACateg filters the
 * shared VATRates list once and caches the result. The VATRates_* properties, VATRates and the
 * text properties all read from that cached list. ReloadVAT clears both caches, so the next read
 * queries the shared list again. GetCountryType maps a country to the CountryType enum, and can
 * fall back to the extra-country mapping.
 */
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.ORM.Model.myDATA;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Serialization;
using static tornevo.Core.Data;

namespace tornevo.Core.ORM.Model
{
    [ClassAttributes(TableName = "Countries")]
    public class Country : CountryBase
    {
        /// <summary>
        /// Cache for AllFPACateg; null means the list has not been built yet, or ReloadVAT has
        /// cleared it.
        /// </summary>
        List<FPA> allfpacateg = null;
        /// <summary>
        /// Cache for VATRates, built from category 1 to 3 of allfpacateg; ReloadVAT resets it to
        /// null together with that list.
        /// </summary>
        decimal[] vatrates_ar = null;

 
        public Country() : base() { Code = -1; }
        public Country(Dict row) : base(row) { }
        public Country(DataRow row) : base(row) { }


        /// <summary>
        /// Reload the VAT rates for this country
        /// </summary>
        public void ReloadVAT()
        {
            // Both caches are cleared together, because vatrates_ar is derived from allfpacateg
            // and would otherwise go stale.
            allfpacateg = null;
            vatrates_ar = null;
        }

        /// <summary>
        /// VAT rate (category 1) for this country
        /// </summary>
        public Decimal? VATRates_1 => this.AllFPACateg.FirstOrDefault(x => x.RateCategory == 1)?.Rate;
        /// <summary>
        /// VAT rate (category 2) for this country
        /// </summary>
        public Decimal? VATRates_2 => this.AllFPACateg.FirstOrDefault(x => x.RateCategory == 2)?.Rate;
        /// <summary>
        /// VAT rate (category 3) for this country
        /// </summary>
        public Decimal? VATRates_3 => this.AllFPACateg.FirstOrDefault(x => x.RateCategory == 3)?.Rate;

        /// <summary>
        /// Reduced rate of each category; null when the category is missing or carries no reduced
        /// rate.
        /// </summary>
        public Decimal? VATRates_R1 => this.AllFPACateg.FirstOrDefault(x => x.RateCategory == 1)?.ReducedRate;
        public Decimal? VATRates_R2 => this.AllFPACateg.FirstOrDefault(x => x.RateCategory == 2)?.ReducedRate;
        public Decimal? VATRates_R3 => this.AllFPACateg.FirstOrDefault(x => x.RateCategory == 3)?.ReducedRate;

        /// <summary>
        /// find the country with the given iso 3166-2 code
        /// </summary>
        public static Int32? GetCountryCode(CountryType countryType)
        {
            // The enum member name is used as the ISO code, so CountryType.GR is looked up as "GR"
            // among Data.Countries with EqNoCase; returns null when no country matches.
            string ISO3166_2 = countryType.ToString();
            if(ISO3166_2 != null && Countries.FirstOrDefault(x => x.ISO3166_2.EqNoCase(ISO3166_2)) is Country c)
            {
                return  c.Code;
            }
            return null;
        }


        /// <summary>
        /// get the country related with this object
        /// </summary>
        public CountryType? GetCountryType(bool use_extra_countries)
        {
            CountryType test;
            // Tries a direct enum parse of the stored ISO code first; the extra mapping is
            // consulted only when parsing fails and the caller allows it.
            if (Enum.TryParse<CountryType>(this.ISO3166_2, out test))
                return test;
            if (use_extra_countries && this.GetCountryTypeExtra() is CountryTypeExtra extra)
            {
                return GetCountryType(extra);
            }
            return null;
        }

        public string VATRate1_Text
        {
            get
            {
                // Shows the first rate, plus the count of the others: rates [24, 13, 6] give the
                // text of 24 followed by " (+2)".
                var ftest = FPA.ToTextValue(this.VATRates.FirstOrDefault());
                if (this.VATRates.Length > 1)
                    ftest += " (+" + (this.VATRates.Length - 1).ToString() + ")";
                return ftest;
            }
        }
        /// <summary>
        /// Passes the category-1 normal and reduced rates to PairVATRates.
        /// </summary>
        public string VATRate1 => this.PairVATRates(this.VATRates_1, this.VATRates_R1);

        /// <summary>
        /// Reads RelatedCountryType from the details looked up for the extra type with no voucher
        /// type given.
        /// </summary>
        private static CountryType? GetCountryType(CountryTypeExtra extra)
         => tornevo.Core.PersistentData.ObjectLists_MyData.GetCountryVoucherTypeDetails(extra, null).RelatedCountryType;


        /// <summary>
        /// get the vat category for the specified rateValue
        /// </summary>
        /// <param name="rateValue"></param>
        public FPA GetFPAByRateValue(decimal rateValue)
            => this.AllFPACateg.FirstOrDefault(x => x.Rates.Contains(rateValue));


        /// <summary>
        /// all Vat rates for this country
        /// </summary>
        public List<FPA> AllFPACateg
        {
            get
            {
                //do query only when needed.
                if (allfpacateg == null)
                {
                    // Rates with no CountryCode count as rates of the owner country from
                    // configuration; the list is sorted by RateCategory.
                    allfpacateg = tornevo.Core.PersistentData.ObjectLists.VATRates.Where(x =>
                    (x.CountryCode ?? Configuration.OptionsOwnerCountryCode) == this.Code).OrderBy(x => x.RateCategory).ToList();
                }
                return allfpacateg;
            }
        }

        //Override
        public override string Caption => DefaultTranslatedText + " " + VATRates_Text;

        /// <summary>
        /// vat rates for this country
        /// </summary>
        public decimal[] VATRates
        {
            get
            {
                //do query only when needed.
                if (vatrates_ar == null)
                {
                    List<decimal> list = new List<decimal>();

                    // Keeps category order 1, 2, 3 and skips missing ones: categories 1 and 3 with
                    // 24 and 6 give [24, 6].
                    if (VATRates_1.HasValue) list.Add(VATRates_1.Value);
                    if (VATRates_2.HasValue) list.Add(VATRates_2.Value);
                    if (VATRates_3.HasValue) list.Add(VATRates_3.Value);

                    vatrates_ar = list.ToArray();
                }
                return vatrates_ar;
            }
        }


        public string VATRates_Text
        {
            get
            {
                // Rates are joined with single spaces; " - " is returned when the country has no
                // rate.
                if (VATRates.Any())
                    return string.Join(" ", VATRates.Select(x => FPA.ToTextValue(x)));
                return " - ";
            }
        }


        /// <summary>
        /// The context is ignored; the caption is the same for every T.
        /// </summary>
        public override string GetCaption<T>(T context)
        {
            return Caption;
        }

        public CountryVoucherTypeDetails GetCountryVoucherTypeDetails(VoucherType vt)
        {
            // Both the country's extra type and the common voucher type of vt's first initial (or
            // vt itself) must exist, otherwise null is returned.
            if (this.GetCountryTypeExtra() is CountryTypeExtra extra &&
                vt.GetFirstInitialOrThis().VTCommon is VoucherTypeCommon vtc
                )
            {
                return tornevo.Core.PersistentData.ObjectLists_MyData.GetCountryVoucherTypeDetails(extra, vtc);
            }
            return null;
        }

    }
}
