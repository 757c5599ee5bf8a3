/*
 * Describes the other party of an invoice: tax number, branch, name, country, email and address
 * parts, each marked with the business terms it maps to. An instance is built either from a
 * PartyType plus the customer record or from explicit values, and the first path ends in the
 * second constructor.
 */
using System.Xml.Serialization;

using tornevo.Core.API;
using tornevo.Core.DataTypes.Entities.Interfaces;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.ORM.Model.UBL;

using Newtonsoft.Json;


namespace tornevo.Core.ORM.Model.Parochos {
	public class Counterpart : IAddress {
		public Counterpart() { }
		/// <summary>
		/// The PartyType's name wins over the customer's Name when it is set. Email, branch and
		/// address parts come from the customer record, and the street number is always null on
		/// this path.
		/// </summary>
		public Counterpart(PartyType counterpart, Individual cust) : this(counterpart.vatNumber, counterpart.name ?? cust.Name, cust.Email, cust.BranchId, counterpart.country.ConvertToString(), 
			new AddressType() { 
				city = cust.Area, 
				street = cust.Address, 
				postalCode = cust.PostalCode,
				number = null
		}) 
		{ }
		public Counterpart(string vatNumber, string name, string email, int? branch, string country, AddressType? address) {
			this.vatNumber = vatNumber;
			this.name = name;
			this.email = email;
			this.branch = branch;
			this.country  = country;
			// Without an address the address fields stay null, because Utils.SetAddress is only
			// called with a non-null value.
			if (address != null) {
				Utils.SetAddress(this, address);
			}
		}

		[ModelBTAttributes(true, new[] { BT._1, BT._48 }, description: "Counterpart's TIN")]
		public string vatNumber { get; set; }

		[ModelBTAttributes(false, BT._1, description: "Counterpart's Company Branch N/A as registered in Tax Authorities' platform")]
		public int? branch { get; set; }

		[ModelBTAttributes(true, BT._44, description: "Counterpart's Company Official Title")]
		public string? name { get; set; }

		[ModelBTAttributes(true, BT._55, description: "Counterpart's country ISO 3166-1 alpha-2")]
		public string? country { get; set; }

		[ModelBTAttributes(false, BT._52, description: "Counterpart's city")]
		public string? city { get; set; }

		[ModelBTAttributes(false, BT._50, description: "Counterpart's address street")]
		public string? street { get; set; }

		[ModelBTAttributes(false, BT._50, description: "Counterpart's address street number")]
		public string? streetNumber { get; set; }

		[ModelBTAttributes(false, BT._53, description: "Counterpart's address postal code")]
		public string? postalCode { get; set; }

		[ModelBTAttributes(false, BT._49, description: "Counterpart's Company contact email")]
		public string? email { get; set; }
	}
}
