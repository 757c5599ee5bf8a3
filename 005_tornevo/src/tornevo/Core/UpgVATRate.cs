/*
 * An upgrade step that replaces a country's VAT rate in the FPA table. The second constructor
 * looks up the country by name and/or two-letter ISO 3166 code when the step is built, and records
 * the old and new rate. ExecuteBase then disables the enabled record holding the old rate and
 * enables or creates one holding the new rate in the same rate category. UpdateMasterData passes
 * the country's code to the generic master-data update.
 */
using System.Data;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using alneria.API.DBTasks.Upgrade;

namespace tornevo.Core;

public class UpgVATRate : UpgradeStep<FPA>
{
    /// <summary>
    /// This overload neither looks up Country nor sets changes, so ExecuteBase reports the country
    /// as not found unless Country is assigned later.
    /// </summary>
    public UpgVATRate(string name, string countryname, decimal[] values)
        : base(name, countryname)
    {
        CountryName = countryname;
        Values      = values;
    }

    public UpgVATRate(string name, string countryname, decimal oldvalue, decimal newvalue, string? iso2code = null)
        : base(name, countryname ?? iso2code)
    {
        changes = (oldvalue, newvalue);
        // Each non-empty argument adds one condition, and empty ones are dropped when the
        // conditions are joined with AND. When both are given, both must match.
        Country = conn.ORMObject<CountryBase>(new[]
                                            {
                                                !countryname.IsEmpty() ? "cntr_name = @cntr_name" : null!, !iso2code.IsEmpty() ? "cntr_iso3166_2 = @cntr_iso3166_2" : null!
                                            }
                                               .ToText(" AND ", removeempty: true),
                                            new()
                                            {
                                                {
                                                    "@cntr_name", countryname
                                                },
                                                {
                                                    "@cntr_iso3166_2", iso2code
                                                }
                                            });

        if (Country != null)
        {
            // When no country matches, ISO3166 and CountryName both stay null, and the not-found
            // error in ExecuteBase shows them empty.
            ISO3166     = Country.ISO3166_2;
            CountryName = Country.Name;
        }
    }

    public string CountryName { get; }
    public string? ISO3166 { get; }
    public CountryBase Country { get; set; }
    public decimal[] Values { get; }
    public (decimal OldValue, decimal NewValue) changes { get; set; }

    public override Result ExecuteBase(string cs, bool? stopifexists = true)
    {
        var res = new Result();

        try
        {
            if (Country == null || Country.Code == 0)
            {
                res.AddError($"Country not found: {CountryName} ({ISO3166})");
                return res;
            }

            var fpa_qry  = conn.ORMListObject<FPA>("");          //returns all
            // All FPA rows are loaded and then filtered in memory to this country. Rows with no
            // country code are skipped.
            var fpa_recs = fpa_qry.Where(x => x.CountryCode > 0 && Country?.Code > 0 && x?.CountryCode == Country.Code).ToList();


            var (previousvalue, newvalue) = changes;
            // Category 1 is used for a new record when no enabled record held the old rate.
            var orgRateCategory = 1;
            var fpa_rec         = fpa_recs.FirstOrDefault(x => x.Enabled && x.Rates.Any(xx => previousvalue == xx.Value));
            if (fpa_rec != null)
            {
                orgRateCategory = fpa_rec.RateCategory;
                fpa_rec.Enabled = false;
                res.Merge(fpa_rec.SaveChanges(false, false, false, cs));
            }

            // Example: with old 24 and new 25, the enabled record containing 24 is disabled, then
            // a disabled record containing 25 is re-enabled. Only if no such record exists, and no
            // enabled one has 25, is a new record inserted with Code -1 and the old record's
            // category.
            var new_fpa_rec = fpa_recs.FirstOrDefault(x => !x.Enabled && x.Rates.Any(xx => newvalue == xx.Value));
            if (new_fpa_rec != null)
            {
                new_fpa_rec.Enabled = true;
                res.Merge(new_fpa_rec.SaveChanges(false, false, false, cs));
            }
            else if (fpa_recs.FirstOrDefault(x => x.Enabled && x.Rates.Any(xx => newvalue == xx.Value)) == null)
            {
                var nrec = new FPA
                           {
                               Code         = -1,
                               Visible      = true,
                               Enabled      = true,
                               Rate         = newvalue,
                               ReducedRate  = newvalue,
                               RateCategory = orgRateCategory,
                               CountryCode  = Country.Code
                           };
                res.Merge(nrec.Save(false, false, true, cs));
            }
            else
            {
                Log.WriteLine($"VAT rate already exists: {newvalue} for {CountryName} - {orgRateCategory}." + $" skipping task.");
            }
        }
        catch (Exception exc)
        {
            // Exceptions become a plain error message on the result.
            res.AddError(exc.Message);
        }

        return res;
    }

    public void UpdateMasterData(string cs, string? where_clause = null)
    {
        // Country must be non-null here. The generic update is limited to rows whose cntr_code
        // equals its code.
        this.UpdateMasterData<FPA>(cs, false, "cntr_code = " + Country.Code);
    }
}
