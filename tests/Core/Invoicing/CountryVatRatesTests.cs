using tornevo.Core.API.Import;
using Xunit;

namespace Core.Tests.Invoicing;

public class CountryVatRatesTests
{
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
}
