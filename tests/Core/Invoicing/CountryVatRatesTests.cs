using System.Linq;
using tornevo.Core.API;
using tornevo.Core.API.Import;
using tornevo.Core.ORM.Model;
using tornevo.Core.PersistentData;
using Xunit;

namespace Core.Tests.Invoicing;

[Collection("AnsiConsole")]
public class CountryVatRatesTests
{
    static FPA Rate(int country, int category, decimal rate) =>
        new FPA { Code = -1, CountryCode = country, RateCategory = category, Rate = rate, ReducedRate = rate, Enabled = true, Visible = true };

    // The page layout the fetcher reads: the first row of the body is a caption, the second the column titles.
    const string Page = "<html><body><table><tbody>" +
        "<tr><td colspan='6'>VAT rates applied in the Member States</td></tr>" +
        "<tr><td>Code</td><td>Member State</td><td>Standard</td><td>Reduced</td><td>Super reduced</td><td>Parking</td></tr>" +
        "<tr><td>EL</td><td>Greece</td><td>24</td><td>6 / 13</td><td>-</td><td>-</td></tr>" +
        "<tr><td>LU</td><td>Luxembourg</td><td>17</td><td>8</td><td>3</td><td>14</td></tr>" +
        "</tbody></table></body></html>";

    [Fact] // C7: the country VAT rates are fetched from a web page and read into rates per country
    public void ParseVatRates_ReadsTheRatesOfEachCountry()
    {
        using var host = new LocalHttp((_, _) => (200, "text/html", Page));
        var fetcher = new CountryVATRatesFetcher();

        var r = fetcher.ParseVatRates(host.Url + "vat-rates.html");

        Assert.False(r.HasErrors, r.GetFirstError?.Message);
        Assert.Equal(new[] { "Code", "Member State", "Standard", "Reduced", "Super reduced", "Parking" }, fetcher.HeadersAll);
        Assert.Equal(2, r.Object.Count);
        var el = r.Object[0];
        Assert.Equal(("EL", "Greece"), (el.CountryCode, el.MemberState));
        Assert.Equal(new decimal?[] { 0.24m }, el.StandardRate);
        Assert.Equal(new decimal?[] { 0.06m, 0.13m }, el.ReducedRates);
        Assert.Empty(el.SuperReducedRate);
        Assert.Equal(new decimal?[] { 0.03m }, r.Object[1].SuperReducedRate);
        Assert.Equal(new decimal?[] { 0.14m }, r.Object[1].ParkingRate);
    }

    [Fact] // C7: the country VAT screen saves a country's rates (CountryVATAPI.Edit) and the rate lists read them
    public void CountryRates_AreSaved_AndListed()
    {
        TestDb.Start();
        var r = CountryVATAPI.Edit(new[] { Rate(11, 1, 22m), Rate(11, 2, 9m) });

        Assert.True(r.Finished, r.ErrorsToString);
        ObjectLists.ResetCurrentVATRates();                      // as the screen does after saving
        Assert.Equal(new[] { (1, 22m), (2, 9m) }, ObjectLists.GetCurrentVATRates(11).OrderBy(x => x.RateCategory).Select(x => (x.RateCategory, x.RateValue)));
    }

    [Fact] // a higher category must have a lower rate, and a category has one enabled rate per country
    public void RateAboveTheLowerCategory_OrASecondRateOfACategory_IsRefused()
    {
        TestDb.Start();
        Assert.True(CountryVATAPI.Edit(new[] { Rate(12, 1, 20m), Rate(12, 2, 10m) }).Finished);

        var above = CountryVATAPI.Edit(new[] { Rate(12, 3, 12m) });
        var second = CountryVATAPI.Edit(new[] { Rate(12, 1, 19m) });

        Assert.Equal(Resource1.CountryVAT_InvalidVATRate, above.GetFirstError?.Message);
        Assert.True(second.HasErrors);
    }
}
