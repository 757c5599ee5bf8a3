/*
 * Deletes, saves and validates country VAT rate records (FPA). Edit checks each record with
 * Validate and saves it. A record with a negative Code that matches a disabled row of the same
 * country, category and rate values re-enables that row instead, and GetDisabledWithSameValues
 * finds that row. Delete disables records with a positive Code and removes any other record
 * outright. Validate reads the country's other rows straight from the database, so the order in
 * which Edit saves matters.
 */
namespace tornevo.Core.API
{
    using tornevo.Core.ORM;
    using tornevo.Core.ORM.Model;
    using System.Collections.Generic;
    using System.Linq;

    public class CountryVATAPI : APIClass
    {
        /// <summary>
        /// When ValidateDelete does not finish, its items are merged into the returned Result and
        /// nothing is changed; otherwise the returned Result is empty.
        /// </summary>
        public static Result Delete(Provider<FPA> provider)
        {
            Result result = new Result();

            FPA vts = provider.Object;

            Result validate = ValidateDelete(vts);

            if (!validate.Finished)
            {
                result.MergeItems(validate);

                return result;
            }

            // A positive Code keeps the row and only disables it, so GetDisabledWithSameValues can
            // bring it back later; a Code of zero or below is deleted.
            if (vts.Code > 0)
            {
                vts.Enabled = false;
                vts.SaveChanges();
            }
            else
            {
                vts.Delete();
            }

            return result;
        }

        public static Result ValidateDelete(FPA obj)
        {
            Result result = new Result();

            if (!result.Check(CommonAPI.CheckInternalRecord(obj)))
                return result;

            return result;
        }

        public static Result<FPA> Edit(IEnumerable<FPA> list)
        {
            Result<FPA> result = new Result<FPA>();

            // Descending Code handles records with positive codes before those with zero or
            // negative codes, so the later ones are validated against rows the earlier ones
            // already saved. The first failing record ends the loop with its error, and records
            // saved before it stay saved.
            foreach (FPA vts in list.OrderByDescending(x => x.Code))
            {
                Provider<FPA> object_provider = new Provider<FPA>(vts, 0L);

                ResultItem countyVatResult = Validate(object_provider);

                if (countyVatResult != null)
                {
                    result.Items.Add(countyVatResult);
                    return result;
                }

                // A negative-code record is not saved as a new row when a disabled row with the
                // same values exists: that row is re-enabled and the record itself is skipped.
                if (vts.Code < 0)
                {
                    var de = GetDisabledWithSameValues(vts);
                    if (de != null)
                    {
                        de.Enabled = true;
                        de.SaveChanges();
                        continue;
                    }
                }

                vts.SaveChanges();
            }

            return result;
        }

        private static FPA GetDisabledWithSameValues(FPA vts)
        {
            // COALESCE makes a row with no country count as country 1. The record itself is
            // excluded by its code, and the match on both rate values is made in memory on the
            // loaded list.
            var all = Configuration.conn.ORMListObject<FPA>(
                $@"
        fpa_code <> {vts.Code}    
AND     COALESCE(cntr_code,1) = {vts.CountryCode}
AND     fpa_type = {vts.RateCategory}
AND     fpa_enabled = 0", nocache: true
            );

            if (all.Any())
            {
                var result = all.FirstOrDefault(x => x.RateValue == vts.RateValue && x.ReducedRateValue == vts.ReducedRateValue);

                if (result != null)
                {
                    return result;
                }
            }
            return null;
        }

        public static ResultItem Validate(Provider<FPA> provider)
        {
            FPA obj = provider.Object;

            ResultItem result = null;
            var list = obj.GetChangedProperties();
            // A record with no changed properties passes without any check.
            if (!list.Any())
                return null;

            // The field name goes both into Field and into the format placeholder of the message.
            result = CommonAPI.CheckAboveZero(provider, nameof(FPA.CountryCode));
            if (result != null)
            {
                result.Field = "CountryCode";
                result.Message = string.Format(result.Message, "CountryCode");
                return result;
            }

            if (obj.IsInternalRecord)
            {
                result = new ResultItem();
                result.Message = "Cannot update or delete internal record.";
                return result;
            }

            result = CommonAPI.CheckAboveZero(provider, nameof(FPA.RateCategory));
            if (result != null)
            {
                result.Field = "RateCategory";
                result.Message = string.Format(result.Message, "RateCategory");
                return result;
            }

            result = CommonAPI.CheckAboveZero(provider, nameof(FPA.Rate));
            if (result != null)
            {
                result.Field = "Rate";
                result.Message = string.Format(result.Message, "Rate");
                return result;
            }

            result = CommonAPI.CheckAboveZero(provider, nameof(FPA.ReducedRate));
            if (result != null)
            {
                result.Field = "ReducedRate";
                result.Message = string.Format(result.Message, "ReducedRate");
                return result;
            }

            // Loads every other row of the same country, enabled or not; the checks below consider
            // only the enabled ones.
            var list2 = Configuration.conn.ORMListObject<FPA>(
                $@"
        fpa_code <> {obj.Code}    
AND     COALESCE(cntr_code,1) = {obj.CountryCode}", nocache: true   // the rates just saved, not the cached list of the first check
            );

            var anme = list2.Any(x => x.Enabled && x.RateCategory == obj.RateCategory);
            if (anme)
            {
                result = new ResultItem();
                result.Message = "VAT rate for this category and country already exists";
                return result;
            }

            // Rates must fall as the category rises. An enabled row of a lower category needs both
            // its rate values strictly above this record's, and a row of a higher category needs
            // both strictly below. Example: a category 1 row with RateValue 24 checked against
            // this record in category 2 with RateValue 24 fails because 24 <= 24, and Field
            // becomes Rate.
            var anme2 = list2.FirstOrDefault(x => x.Enabled && (((x.RateValue <= obj.RateValue || x.ReducedRateValue <= obj.ReducedRateValue) && x.RateCategory < obj.RateCategory) || ((x.RateValue >= obj.RateValue || x.ReducedRateValue >= obj.ReducedRateValue) && x.RateCategory > obj.RateCategory)));
            if (anme2 != null)
            {
                result = new ResultItem();

                if (anme2.RateCategory < obj.RateCategory)
                {
                    result.Field = anme2.RateValue <= obj.RateValue ? "Rate" : "ReducedRate";

                    if ((anme2.RateValue <= obj.RateValue || anme2.ReducedRateValue <= obj.ReducedRateValue))
                        result.Message = Resource1.CountryVAT_InvalidVATRate;
                }
                else if (anme2.RateCategory > obj.RateCategory)
                {
                    result.Field = anme2.RateValue >= obj.RateValue ? "Rate" : "ReducedRate";

                    if ((anme2.RateValue >= obj.RateValue || anme2.ReducedRateValue >= obj.ReducedRateValue))
                        result.Message = Resource1.CountryVAT_InvalidVATRate;
                }
                return result;
            }

            return null;
        }
    }
}
