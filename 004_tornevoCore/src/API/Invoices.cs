/*
 * Checks and carries out invoice copy and transform operations, with each step returning a Result
 * whose Finished flag is tested before going on, so processing stops at the first failure.
 * ValidateSendEmail checks a batch of invoices before sending. TransformMultiple merges several
 * invoices of one customer: it copies the newest, appends the items of the others to that copy,
 * transforms the merged invoice to the requested kind, and then saves it once per source invoice
 * with a relation to that source. Transform is the single-invoice path: validate, transform, then
 * save through Edit.
 */
using System;
using System.Linq;
using System.Collections;
using System.Xml.Serialization;
using System.Collections.Generic;
using tornevo.Core.ORM.Model;
using tornevo.Core.API;
using tornevo.Core.ORM;
using System.Security.Authentication;

namespace tornevo.Core.API
{
	public partial class Invoices : APIClass
    {
		/// <summary>
		/// Rules are checked in order (all final, none for a retail customer, one customer only),
		/// and the first failure returns at once, so at most one error comes back. An empty set
		/// passes all three, since Any is false and the distinct count is 0.
		/// </summary>
		public static Result ValidateSendEmail(params Provider<Invoice>[] providers)
		{
            Result result = new Result();
            IEnumerable<Invoice> list = providers.Select(x => x.Object);
            if (list.Any(x=>!x.IsFinal))
            {
                result.AddError(Resource1.Invoices_CannotSendDraftInvoices);
                return result;
            }
			if (list.Any(x => x.IsRetailCustomer))
			{
                result.AddError(Resource1.Invoices_CannotSendInvoicesToRetailCustomer);
                return result;
            }
			if (list.Select(x => x.CustomerCode).Distinct().Count() > 1)
			{
                result.AddError(Resource1.Invoices_CannotSendInvoicesToDifferentCustomers);
                return result;
            }
            return result;
        }

		public static Result<Invoice> TransformMultiple(Invoice[] invoices, TransformInvoiceEnum relativekind, int? invi_type)
		{
			Result<Invoice> result = new Result<Invoice>();
			Invoice prevRes = null;
            #region Validation
            result.MergeItems(ValidateTransformMultipleChangeType(invoices));
			if (!result.Finished)
				return result;
            #endregion
            // Newest first, so the invoice copied below is the most recent one and older invoices
            // only add their items to it.
            foreach (Invoice invoice in invoices.OrderByDescending(x=>x.Date))
            {
                Provider<Invoice> invoiceProvider = new Provider<Invoice>(invoice);
				if (prevRes == null)
				{
                    #region Validation
					// Only the first, newest invoice is checked against the requested kind and
					// against a plain copy before it is copied.
					result.MergeItems(ValidateTransform(invoiceProvider, relativekind, invi_type, null, null, false));
					if (!result.Finished)
						return result;
					result.MergeItems(ValidateTransform(invoiceProvider, TransformInvoiceEnum.Copy, null, null));
					if (!result.Finished)
						return result;
					#endregion
					// The copy of the newest invoice becomes prevRes, the accumulator that later
					// invoices append to.
					Result<Invoice> initialResult = TransformInner(invoiceProvider, TransformInvoiceEnum.Copy, null, null);
					if (!initialResult.Finished)
					{
						result.MergeItems(initialResult);
						return result;
					}
					prevRes = initialResult.Object;
				}
				else
				{
					// AppendItems changes the target in place and returns that same object.
					Result<Invoice> appResult = AppendItems(invoice, prevRes);
					if (!result.Finished)
					{
						result.MergeItems(appResult);
						return result;
					}
					prevRes = appResult.Object;
				}
            }
			result.Object = prevRes;
			Provider<Invoice> resultProv = new Provider<Invoice>(prevRes);
            #region Validation
			// The merged invoice is validated and then transformed to the requested kind in the
			// initial phase.
			resultProv.Phase = ProviderPhase.InitialPhase;
			result.MergeItems(ValidateTransform(resultProv, relativekind, invi_type, null, null , true));
            if (!result.Finished)
				return result;
            #endregion
			Result<Invoice> validationResult = TransformInner(resultProv, relativekind, invi_type, null, null); 
            if (!validationResult.Finished)
            {
                result.MergeItems(validationResult);
                return result;
            }
			result.Object = validationResult.Object;

            Invoice mlResult = validationResult.Object;
            // The transformed invoice is saved once for each source invoice, with rel_inv_init_2
            // set to that source's Code each time. After the loop, the field holds the code of the
            // last invoice in the array.
            foreach (Invoice invoice in invoices)
            {
                mlResult.rel_inv_init_2 = invoice.Code;
                mlResult.HasMultipleRelation = true;
                Provider<Invoice> resultProvider = new Provider<Invoice>(mlResult);
                resultProvider.Phase = ProviderPhase.InitialPhase;
                result.MergeItems(Edit(resultProvider));
                if (!result.Finished)
                {
                    // A failed save shows its first error, and the result is marked Handled.
                    Out.ShowDialog(result.GetFirstError);
                    result.Handled = true;
                    return result;
                }
            }
            result.Object = mlResult;
			return result;			
		}

		/// <summary>
		/// Only mixed values fail: more than one customer code returns at once, while mixed Manual
		/// flags add an error. A single invoice always passes.
		/// </summary>
		private static Result ValidateTransformMultipleChangeType(Invoice[] invoices)
		{
            Result result = new Result();
            if (invoices.Select(x => x.CustomerCode).Distinct().Count() > 1)
			{
                result.AddError(Resource1.InvoiceEdit_CopyTransformMultipleSameCustomer);
                return result;
            }

            if (invoices.Select(x => x.Manual).Distinct().Count() > 1)
				result.AddError(Resource1.InvoiceEdit_CopyTransformMultipleManualMixed);
            return result;
        }

		/// <summary>
		/// Both invoices load their children and foreign-key objects before the source items are
		/// copied.
		/// </summary>
		private static Result<Invoice> AppendItems(Invoice invoice_source, Invoice invoice_target)
		{
			Result<Invoice> result = new Result<Invoice>();
			invoice_source.LoadChildren();
			invoice_source.LoadForeignKeyObjects();
			invoice_target.LoadChildren();
			invoice_target.LoadForeignKeyObjects();
			List<InvoiceItem> items=invoice_source.Items.Copy();
			foreach (InvoiceItem item in items)
			{
				// Each copied item gets Code -1 and VersionId 0 instead of the source row's values
				// before it joins the target's items.
				item.Code = -1;
				item.VersionId = 0;
            }
			invoice_target.Items.AddRange(items);			
			result.Object = invoice_target;
			return result;
        }

		#region Common copy and transform
		public static Result<Invoice> Transform(Provider<Invoice> provider, TransformInvoiceEnum relativekind, int? invi_type = null,
	int? new_cust_code = null, DateTime? new_invi_date = null)
		{
			Result<Invoice> result = ValidateTransform(provider, relativekind, invi_type, new_cust_code, new_invi_date);
			if (!result.Finished)
				return result;
			result = TransformInner(provider, relativekind, invi_type, new_cust_code, new_invi_date);
            Invoice invoice = result.Object;
			Provider<Invoice> resultProv = new Provider<Invoice>(invoice);
			resultProv.Phase = ProviderPhase.InitialPhase;
            // The outcome of saving the transformed invoice is folded into result through Check,
            // and an error is shown and marked Handled.
            result.Check(Edit(resultProv));
			if (!result.Finished)
			{
				Out.ShowDialog(result.GetFirstError);
				result.Handled = true;
				return result;
			}
			result.Object= invoice;
			return result;
        }       
		#endregion
	}
}
