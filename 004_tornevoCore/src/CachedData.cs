/*
 * Caches invoices per activity. GetInvoices filters the sales or purchases list by voucher code,
 * and GetLatestInvoice takes the highest code from that result.
 */
using tornevo.Core.ORM.Model;
using TimeZoneConverter;

namespace tornevo.Core;

public static class CachedData
{
	public static Dictionary<ActivityEnum, List<Invoice>> Invoices = new Dictionary<ActivityEnum, List<Invoice>>();

	static ActivityEnum GetActivity(bool issales) =>
		issales ? ActivityEnum.Sales : ActivityEnum.Purchases;

	public static IEnumerable<Invoice> GetInvoices(VoucherType vt)
	{
		// Returns null, not an empty sequence, when the voucher type, its activity entry or that
		// entry's list is missing.
		if (vt == null)
			return null;

		var act = GetActivity(vt.IsSales);

		if (Invoices.ContainsKey(act))
		{
			if (Invoices[act] == null)
				return null;

			return
				Invoices[act]
				.Where(x => x.vtyp_code == vt.Code);
		}

		return null;
	}

	public static Invoice GetLatestInvoice(VoucherType vt)
	{
		var invoices = GetInvoices(vt);

		if (invoices == null)
			return null;

		// With no matches FirstOrDefault returns null.
		var invoice =
			invoices
			.OrderByDescending(x => x.Code)
			.FirstOrDefault();

		return invoice;
	}
}
