/*
 * Holds one country's VAT rates as arrays of nullable decimals and turns them into rows of
 * strings. ToArray gives a "MemberState (CountryCode)" label followed by the merged standard and
 * reduced rates. ToArrayFull gives each rate group joined with " / ", in the order of HeadersAll.
 */
using System;
using System.Linq;
using tornevo.Core.API.Utils;

namespace tornevo.Core.API.Import
{
    public class VATRate
    {
		private int ratemax {
			// Headers has four non-empty entries, so this is always 4.
			get => this.Headers.Count(x => string.IsNullOrEmpty(x) == false);
		}


		public string? CountryCode				{ get; set; }
		public string? MemberState				{ get; set; }
		public decimal?[]? StandardRate			{ get; set; }
		public decimal?[]? ReducedRates			{ get; set; }

		/// <summary>
		/// Union drops values found in both arrays, and the rest are sorted highest first: standard
		/// {0.21} and reduced {0.09, 0.21} give {0.21, 0.09} before PadArray(4). Union throws if
		/// either array is null.
		/// </summary>
		public decimal?[]? Rates => this.StandardRate.Union(this.ReducedRates)
													 .OrderByDescending(x=>x)
													 .ToArray()
													 .PadArray(4);


		public decimal?[]? SuperReducedRate		{ get; set; }
		public decimal?[]? ParkingRate			{ get; set; }


		/// <summary>
		/// Without columns, up to ratemax (4) rates are taken. Null rates become empty strings.
		/// </summary>
		public string[] ToArray(int? columns = null) 
			=> new string[] { this.MemberState + " (" + this.CountryCode + ")" }
					   .Concat(this.Rates.Take(columns.HasValue ? columns.Value : this.ratemax)
									    .Select(x=>x.HasValue ? x.Value.ToDefaultString() : ""))
						.ToArray();



		public string[] ToArrayFull() => new string[] {
							this.CountryCode,
							this.MemberState,
							this.StandardRate.Select(x => x.ToDefaultString()).ToText(" / "),
							this.ReducedRates.Select(x => x.ToDefaultString()).ToText(" / "),
							this.SuperReducedRate.Select(x => x.ToDefaultString()).ToText(" / "),
							this.ParkingRate.Select(x => x.ToDefaultString()).ToText(" / ")
						};



		public string[] HeadersAll =>  new string[] { 	"CountryCode",
														"MemberState",
														"StandardRate",
														"ReducedRates",
														"SuperReducedRate",
														"ParkingRate"
													};
		public string[] Headers =>  new string[] { 	"Country",
													"Rate1",
													"Rate2",
													"Rate3"
												};
	}
}
