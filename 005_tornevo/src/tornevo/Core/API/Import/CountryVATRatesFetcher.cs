using System;
using HtmlAgilityPack;
using System.Linq;
using System.Collections.Generic;
using tornevo.Core.API.Utils;

namespace tornevo.Core.API.Import
{
    public class CountryVATRatesFetcher
    {
		public string[] HeadersAll { get; set; }

		public Result<List<VATRate>> ParseVatRates(string url)
		{
			var result = new Result<List<VATRate>>();
			result.Object = new List<VATRate>(); 
			try
			{
				var web = new HtmlWeb();
				var doc = web.Load(url);
				// The XPath already skips the first row of each tbody, and the loop below skips
				// one more row, which it treats as the header.
				var allRows = doc.DocumentNode.SelectNodes("//tbody/tr[position() > 1]");

				if (allRows != null)
				{
					// Assuming the first row is the header
					var headerRow = allRows.First().SelectNodes("td");
					// Throws when the header row has no td cells, because SelectNodes then returns
					// null; the error ends up in the result.
					this.HeadersAll = headerRow.Select(x => x.InnerText.Trim()).ToArray();
					// Iterate over the rows, skipping the header
					foreach (var row in allRows.Skip(1))
					{
						var cells = row.SelectNodes("td");

						// Ensure there are at least 6 cells in the row
						if (cells is not null && cells.Count >= 6)
						{
							var countryCode = cells[0].InnerText.Trim(); // 1st column: Country code
							var country = cells[1].InnerText.Trim();     // 2nd column: Country
							var rates = ParseRates(cells[2]);             // 3rd column: Rates
							var reducedRates = ParseRates(cells[3]);      // 4th column: Reduced rates
							var superReducedRates = ParseRates(cells[4]);  // 5th column: Super reduced rates
							var parkingRates = ParseRates(cells[5]);       // 6th column: Parking rates

							var vat = new VATRate {
								CountryCode = countryCode,
								MemberState = country,
								StandardRate = rates,
								SuperReducedRate = superReducedRates,
								ReducedRates = reducedRates,
								ParkingRate = parkingRates
							};
							result.Object.Add(vat);
						}
						else
						{
							Console.WriteLine("Skipping invalid row: " + row.InnerHtml);
						}
					}
				}
			}
			catch (Exception exc) { result.AddError(exc.Message); }
			return result;
		}


		private decimal?[] ParseRates(HtmlNode cell)
        {
			// Cells hold percentages split by '/', with "-" treated as empty, and get scaled to
			// fractions: "20 / 10" gives 0.20 and 0.10.
			return TextUtils.ParseDecimalValues(cell.InnerText, "-", '/')
			.Select(x => x / 100)
			.ToArray();
        }
    }
}
