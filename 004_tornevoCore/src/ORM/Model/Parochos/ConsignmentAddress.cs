/*
 * Holds a delivery or loading address as four optional string parts, each tagged with a
 * ModelBTAttributes description. The two concrete subclasses add nothing but their type, so the
 * same fields serve either role.
 */
using tornevo.Core.API.Utils;
using tornevo.Core.DataTypes.Entities.Interfaces;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.ORM.Model.UBL;

namespace tornevo.Core.ORM.Model.Parochos {
	public abstract class ConsignmentAddress : IAddressConsignment {
		public ConsignmentAddress() { }

		[ModelBTAttributes(false, "Delivery city")]
		public string? city { get; set; }

		[ModelBTAttributes(false, "Delivery street")]
		public string? street { get; set; }

		[ModelBTAttributes(false, "Street delivery number")]
		public string? number { get; set; }

		[ModelBTAttributes(false, "Delivery postal code")]
		public string? postalCode { get; set; }
	}
	public class ConsignmentDeliveryAddress : ConsignmentAddress {
		public ConsignmentDeliveryAddress() { }
		/// <summary>
		/// Filling the fields from the given AddressType is delegated to Utils.SetAddress.
		/// </summary>
		public ConsignmentDeliveryAddress(AddressType address) => Utils.SetAddress(this, address);
	}

	public class ConsignmentLoadingAddress : ConsignmentAddress {
		public ConsignmentLoadingAddress() { }
		public ConsignmentLoadingAddress(AddressType address) => Utils.SetAddress(this, address);
	}
}
