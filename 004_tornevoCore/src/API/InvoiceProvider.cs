/*
 * Looks up invoices, customers and items through the shared ORM connection by combining equality
 * conditions with And, and wraps each record found in a Provider carrying the caller's
 * checkversion. The single-record lookups return null when no row matches, and the invoice list
 * returns null only when the ORM returns null.
 */
using System.Linq;
using alneria.Connectivity;
using alneria.ORM.Model;
using tornevo.Core;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Enums;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.ListViews;
using tornevo.Core.PersistentData;
using tornevo.Core.API;
using tornevo.Core.API.Utils;

namespace tornevo.Core.API
{
    public class InvoiceProvider
    {
		public static Provider<Invoice> GetInvoice(string internalcode, int vouchertype, bool manual, long? checkversion)
		{
			// An invoice matches only when internal code, voucher type and the manual flag all
			// agree, so the same internal code can exist once per voucher type and manual setting.
			Invoice obj = Configuration.conn.ORMObject<Invoice>(
				new Conds(
					CondOp.And,
					new Cond<Invoice>("InternalCode", MatchOp.Equals, internalcode),
					new Cond<Invoice>("VoucherType", MatchOp.Equals, vouchertype),
					new Cond<Invoice>("Manual", MatchOp.Equals, manual)
				));
			if (obj != null)
				return new Provider<Invoice>(obj, checkversion);
			else
				return null;
		}

		public static Provider<Invoice>[] GetInvoices(int vouchertype, string customer_afm, bool isfinal, long? checkversion)
		{
			Cond<Invoice> flownStepCondition = null;
			// The isfinal flag picks the opposite side of the configured final step. With true,
			// only invoices whose FlowStep equals Configuration2.data.FinalStep are returned; with
			// false, every invoice in any other step is returned.
			if (isfinal)
				flownStepCondition = new Cond<Invoice>("FlowStep", MatchOp.Equals, Configuration2.data.FinalStep);
			else
				flownStepCondition = new Cond<Invoice>("FlowStep", MatchOp.DoesNotEqual, Configuration2.data.FinalStep);
			var r = Configuration.conn.ORMListObject<Invoice>(
				new Conds(
					CondOp.And,
					new Cond<Invoice>("CustomerAFM", MatchOp.Equals, customer_afm),
					new Cond<Invoice>("VoucherType", MatchOp.Equals, vouchertype),
					flownStepCondition)
				);
			// Each record gets its own Provider sharing the same checkversion; an empty result
			// yields an empty array, not null.
			if (r!=null)
				return r.Select(x=> new Provider<Invoice>(x, checkversion)).ToArray();
			else
			return null;
        }
    }
	public class CustomerProvider
	{
		public static Provider<Individual> GetCustomer(string afm, bool issales, long? checkversion)
		{
			Individual obj = Configuration.conn.ORMObject<Individual>(
				new Conds(
					CondOp.And,
					new Cond<Individual>("AFM", MatchOp.Equals, afm),
					new Cond<Individual>("IsSales", MatchOp.Equals, issales)
				));
			if (obj != null)
				return new Provider<Individual>(obj, checkversion);
			else
				return null;
		}
	}
	public class ItemProvider
	{
		public static Provider<Item> GetItem(string codename, bool issales, long? checkversion)
		{
			Item obj = Configuration.conn.ORMObject<Item>(
				new Conds(
					CondOp.And,
					new Cond<Item>("CodeName", MatchOp.Equals, codename),
					new Cond<Item>("IsSales", MatchOp.Equals, issales)
				));
			if (obj != null)
				return new Provider<Item>(obj, checkversion);
			else
				return null;
		}
	}
}
