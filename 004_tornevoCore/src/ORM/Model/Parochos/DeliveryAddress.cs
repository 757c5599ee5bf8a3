/*
 * Builds an invoice's shipping address from either the party's own address or the customer's
 * shipping address, and records the customer's name as the receiving party.
 */
using System.Security.Principal;
using System.Xml.Serialization;

using tornevo.Core.API.Utils;
using tornevo.Core.DataTypes.Entities.Interfaces;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.ORM.Model.UBL;


namespace tornevo.Core.ORM.Model.Parochos {
	public class DeliveryAddress : IAddress {
		public DeliveryAddress() { }
		public DeliveryAddress(PartyType party, Individual customer) {

			// The party's address takes precedence. The customer's shipping address is only used
			// when the party has none, and a null customer yields null here instead of a call.
			AddressType address = party.address ?? customer?.GetShippingAddressType();
			Utils.SetAddress(this, address);

			partyName = customer.Name;
		}

		[ModelBTAttributes(false, BT._80, description: "Shipping country ISO 3166-1 alpha-2")]
		public string? country { get; set; }

		[ModelBTAttributes(false, BT._77, description: "Shipping address city")]
		public string? city { get; set; }

		[ModelBTAttributes(false, BT._75, description: "Shipping address street")]
		public string? street { get; set; }

		[ModelBTAttributes(false, BT._75, description: "Shipping address street number")]
		public string? streetNumber { get; set; }

		[ModelBTAttributes(false, BT._78, description: "Shipping address postal code")]
		public string? postalCode { get; set; }
		[ModelBTAttributes(false, BT._70, "The name of the party to which the goods and services are delivered")]
		public string? partyName { get; set; }
	}
}
