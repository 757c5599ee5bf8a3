/*
 * Marks a member with up to four business terms, one each for allowance, charges, supplier and
 * customer. Each is parsed from text such as "BT-92" and kept as a BT, or as null when it doesn't
 * parse.
 */
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.ORM.Model.UBL {
	public class BusinessTermAttribute : CommonAttribute {
		public BusinessTermAttribute(string? allowance = null, string? charges = null, string? supplier = null, string? customer = null, string? description = null) : base(description) {
			Allowance = BusTerm.OneFromText(allowance)?.BT;
			Charges = BusTerm.OneFromText(charges)?.BT;
			Supplier = BusTerm.OneFromText(supplier)?.BT;
			Customer = BusTerm.OneFromText(customer)?.BT;
		}

		public BT? Allowance { get; }
		public BT? Supplier { get; }
		public BT? Customer { get; }
		public BT? Charges { get; }
	}
}
