/*
 * Part of the Invoices API that checks whether an existing invoice may be cancelled, credited,
 * copied or copied into another type, and that records an invoice as final. ValidateTransform
 * chains its own rule checks with CheckDtaxVersionCompatibility, GetRelativeVoucherType and
 * CheckInvoiceItemType, returning at the first failure. Record saves or refreshes the invoice,
 * runs the myDATA and final validations, then takes either the signing-box path (box check,
 * confirmations, optional POS payment choice, background record) or a plain confirmation path. It
 * may then send the invoice to myDATA at once. The remaining helpers read options and provider
 * settings that these paths rely on.
 */
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.SimplifiedHTML;
using tornevo.Core.Model.POS;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.SignBox;
using tornevo.Core.WebRequests.MyData;
using Newtonsoft.Json;
using Octokit;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Json;
using System.Text.Json;
using System.Threading.Tasks;
using tornevo.Core.ORM.Model.POS;
using alneria.ORM.Model;
using OptionsItem = alneria.ORM.Model.OptionsItem;
using TransmissionType = tornevo.Core.API.TransmissionTypes;
using Resource1 = tornevo.Core.API.Resource1;
using Amazon.Lambda.Core;
using CsvHelper.Configuration.Attributes;
using System.Drawing.Drawing2D;

namespace tornevo.Core.API
{
	public partial class Invoices : APIClass
	{
		/// <summary>
		/// Returns an empty Result when the transformation is allowed, otherwise a Result holding
		/// the first error found; each check returns as soon as it adds an error, so later checks
		/// never run after a failure. Only Cancel and Credit look up relative voucher types and
		/// existing relatives; only Copy checks the date; only CopyChangeType checks the target
		/// type against the source.
		/// </summary>
		static Result<Invoice> ValidateTransform(Provider<Invoice> provider, TransformInvoiceEnum relativekind, int? invi_type, int? new_cust_code = null, DateTime? new_invi_date = null, bool allownotfinal = false)
		{
			Result<Invoice> errormessage = new Result<Invoice>();
      if (provider.Object is not null && !errormessage.Check (CheckDtaxVersionCompatibility (provider.Object, relativekind))) return errormessage;	
			// Apart from cancellation, only credit, sales or primary invoices may be copied or
			// transformed; an invoice failing all three is rejected.
			if ((relativekind != TransformInvoiceEnum.Cancel) && (!provider.Object.IsCredit == true) && (!provider.Object.IsSales == true && (!provider.Object.IsPrimary == true)))
			{
				errormessage.AddError(Resource1.InvoiceEdit_CopyTransformOnlyPrimaryInvoice);
				return errormessage;
			}
			// The source must be manual or final, unless the caller passes allownotfinal.
			if (!((provider.Object.Manual || provider.Object.IsFinal) || allownotfinal))
			{
				errormessage.AddError(Resource1.InvoiceEdit_ManualOrFinal);
				return errormessage;
			}

			if ((relativekind == TransformInvoiceEnum.Cancel) || (relativekind == TransformInvoiceEnum.Credit))
			{
				int? relative_vtype_new = GetRelativeVoucherType(provider.Object, relativekind);
				// A null or zero code means no voucher type is configured as the cancel or credit
				// counterpart of this invoice's type.
				if ((relative_vtype_new ?? 0) == 0)
				{
					errormessage.AddError(Resource1.InvoiceEdit_WrongInvoiceTypeForCancelCredit);
					return errormessage;
				}
				if (!errormessage.Check (CheckForRelativeVoucherType (provider.Object, relativekind))) return errormessage;	
				if (!errormessage.Check (CheckForAnyRelativeInvoices(provider.Object, relativekind))) return errormessage;	
			}
			else if (relativekind == TransformInvoiceEnum.Copy)
			{
				// A copy may not be dated later than Configuration.Now; a null date skips this
				// check.
				if (new_invi_date.HasValue && new_invi_date.Value > Configuration.Now)
				{
					errormessage.AddError(Resource1.InvoiceEdit_CopyFutureDateNowAllowed);
					return errormessage;
				}
			}
			else if (relativekind == TransformInvoiceEnum.CopyChangeType)
			{
				if (!invi_type.HasValue)
				{
					errormessage.AddError(Resource1.InvoiceEdit_InvoiceTypeIsNotSet);
					return errormessage;
				}
				if (relativekind == TransformInvoiceEnum.CopyChangeType && invi_type.HasValue)
				{
					if (invi_type.HasValue)
					{
						// Relatives are reset and reloaded so CancelRelative reflects the current
						// data; a source that already has a cancellation cannot be transformed.
						provider.Object.ResetRelatives();
						provider.Object.GetRelatives(true, true, true);
						if (provider.Object.CancelRelative != null)
						{
							errormessage.AddError(Resource1.InvoiceEdit_InitialHasCancel);
							return errormessage;
						}
					}

					if (invi_type.HasValue && (invi_type == 501 || invi_type == 522 || invi_type == 581))
					{ 
						// For target codes 501, 522 and 581 the source side must match (501 needs
						// a sales invoice, 522 and 581 need a non-sales one), and its voucher
						// detail must include payments.
						if (((invi_type == 501 && !provider.Object.IsSales) || (invi_type == 522 && provider.Object.IsSales) || (invi_type == 581 && provider.Object.IsSales)) 
						                                                                                                                                                    || provider.Object.VDetail.IncludesPayments != IncludesPaymentEnum.Yes) 
						{
							errormessage.AddError(Resource1.InvoiceEdit_PaymentsNotAvailabe);
							return errormessage;
						}
						// Payments are loaded on demand and relatives are refreshed so
						// PaidPercentage is current; at 1 (100%) or above the invoice is already
						// fully paid and is refused.
						if (provider.Object.Payments == null) provider.Object.LoadChildren(true);
						provider.Object.ResetRelatives();
						provider.Object.GetRelatives(true, true, true);
						if (provider.Object.PaidPercentage >= Decimal.One)
						{
							errormessage.AddError(Resource1.InvoiceEdit_CopyInvoiceIsAlreadyPaidInFull);
							return errormessage;
						}
					}
					else if (invi_type.HasValue && (invi_type == 505 || invi_type == 508) && provider.Object.VoucherType == 506)
					{
						// Cross Invoice Types, but using the same ItemSet
						if (!errormessage.Check (CheckInvoiceItemType(provider, invi_type.Value))) return errormessage;
					}
					else if (invi_type.HasValue && (invi_type == 583 || invi_type == 658) && (provider.Object.VoucherType == 589 || provider.Object.VoucherType == 586))
					{
						// This branch always returns, with an error only for a retail customer.
						if (provider.Object.IsRetailCustomer) errormessage.AddError(Resource1.InvoiceEdit_RetailCustomer_NotSupportedForInvoiceType);
						return errormessage;
					}
					else if (invi_type.HasValue && invi_type == 656 && (provider.Object.VoucherType == 505 || provider.Object.VoucherType == 508))
					{
						// Target 656 from source 505 or 508 is accepted with no further checks.
						return errormessage;
					}
					else
					{
						// Any other pair of source and target type is rejected.
						errormessage.AddError(Resource1.InvoiceEdit_WrongInvoiceTypeForTransformation);
						return errormessage;
					}
				}
			}
			return errormessage;
		}

    /// <summary>
    /// Returns null when compatible. An error applies only to an items-grid invoice with a nonzero
    /// DtaxPerc that does not support myDATA_1. The message chosen depends on whether a
    /// transformation kind is given or the call concerns finalising.
    /// </summary>
    public static ResultItem CheckDtaxVersionCompatibility(Invoice? invoice, TransformInvoiceEnum? relativekind)
    {
      if (invoice is not null && invoice.MainGrid == VoucherGrids.Items && invoice.DtaxPerc != 0 && !invoice.SupportsmyDATA_1)
      {
        if (relativekind.HasValue) 
          return new ResultItem(Resource1.InvoiceEdit_TransformationDTaxVersion, MessageVisibility.User);
        else
          return new ResultItem(Resource1.InvoiceEdit_InvoiceNotFinalDTaxVersion, MessageVisibility.User);
      }
      return null;
    }
    
		/// <summary>
		/// Checks the item types for unsupported ones for the new InvoiceType
		/// </summary>
		/// <returns>The item type.</returns>
		/// <param name="provider">Provider.</param>
		/// <param name="invi_type_new">Invi type new.</param>
		static ResultItem CheckInvoiceItemType(Provider<Invoice> provider, int invi_type_new)
		{
			// Items are loaded on demand; the check passes when there are still no items.
			if (provider.Object.Items == null) provider.Object.LoadChildren(true);
			if (provider.Object.Items != null)
			{
				var all_items_for_transform = Items.GetAllAllowedInvoiceTypeItems(provider.Object.IsSales, invi_type_new, false);

				foreach (InvoiceItem item in provider.Object.Items)
				{
					if (item.ItemFK == null) item.LoadForeignKeyObjects(true);
					// An item passes when its ItemCode matches the Code of an item allowed for the
					// new type; the first item that does not match produces the error, naming its
					// CodeName and Description.
					bool item_allowed = all_items_for_transform.Any(x => x.Code == item.ItemCode);
					if (!item_allowed)
					{
						return new ResultItem()
						{
							Kind = ResultItemKindEnum.Error,
							Message = String.Format(Resource1.InvoiceEdit_ItemNotIncludedInTransormedInvoiceType, item.ItemFK.CodeName + " - " + item.ItemFK.Description)
						};
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Finds the first cached voucher type whose IsCreditVoucherOf or IsCancelVoucherOf value
		/// has an lval_code equal to the source's VoucherType, and returns its code. If no such
		/// type exists, it returns null.
		/// </summary>
		static int? GetRelativeVoucherType(Invoice invoice_source, TransformInvoiceEnum relativekind)
		{
			VoucherType vtype_new = null;
			if (relativekind == TransformInvoiceEnum.Credit)
			{
				vtype_new = PersistentData.ObjectLists.VoucherTypes.FirstOrDefault(p => (relativekind == TransformInvoiceEnum.Credit && p.IsCreditVoucherOf != null && ((int)p.IsCreditVoucherOf.DBData["lval_code"] == invoice_source.VoucherType)));
				if (vtype_new == null)
				{
					return null;
				}
			}
			else if (relativekind == TransformInvoiceEnum.Cancel)
			{
				vtype_new = PersistentData.ObjectLists.VoucherTypes.FirstOrDefault(p => (relativekind == TransformInvoiceEnum.Cancel && p.IsCancelVoucherOf != null && ((int)p.IsCancelVoucherOf.DBData["lval_code"] == invoice_source.VoucherType)));
				if (vtype_new == null)
				{
					return null;
				}
			}
			return vtype_new.Code;
		}

		/// <summary>
		/// Gets the default shipping purpose.
		/// </summary>
		/// <returns>The default shipping purpose.</returns>
		/// <param name="vdetail">Vdetail.</param>
		static int? GetDefaultShippingPurpose(VoucherDetail vdetail)
		{
			// Looks up the shipping_purpose LOV value by name, doubling single quotes so the name
			// stays inside the SQL string literal; returns null when no row matches.
			var purpose_dbobj = Configuration.conn.ORMObject<LOVValue>($"lval_typename = 'shipping_purpose' and lval_name = '{Convert.ToString(vdetail.DefaultShippingPurpose)?.Replace("'", "''")}'", null);
			if (purpose_dbobj != null) return purpose_dbobj.Code;
			return null;
		}

		static void FillSalesPersonsDetails(Invoice obj)
		{
			// Copies the internal code and name only for a positive salesperson code whose foreign
			// object is already loaded; otherwise the fields are left as they are.
			if (obj.SalesPersonCode.HasValue && (obj.SalesPersonCode.Value > 0)) {
				if (obj.SalesPersonFK != null) {
					obj.SalesPersonIternalCode = obj.SalesPersonFK.IntCode;
					obj.SalesPersonName = obj.SalesPersonFK.Name;
				}
			}
		}


		/// <summary>
		/// Records the Invoice with the final transformation if needed
		/// </summary>
		/// <returns>The invoice.</returns>
		/// <param name="provider">Provider.</param>
		/// <param name="savebefore">If set to <c>true</c> savebefore.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public static async Task<Result> Record<T>(Provider<T> provider, MyDATAProviders useMydataProvider, Action<Result> runafter, bool forApi, bool savebefore = true) where T : Invoice, new()
		{
			// r is the provider's Result and is reassigned by each later validation; the Result
			// returned depends on which path ran.
			var r = provider.Result;
			provider.Object.LoadChildren(true);
			provider.Object.LoadForeignKeyObjects(true);

			// Keeps the time of day of SignDate but moves it onto the invoice Date, e.g. Date 2
			// and SignDate 1 at 14:30 become Date 2 at 14:30.
			provider.Object.SignDate = provider.Object.Date.Date.Add(provider.Object.SignDate.TimeOfDay);//make sure SignDate has the same date as Date

			var val_date = CheckForLaterFinalInvoiceDate<T>(provider, forApi);
			if (val_date != null)
			{
				// An Information result forces a save before recording; any other kind aborts with
				// that item.
				if (val_date.Kind == ResultItemKindEnum.Information)
				{
					savebefore = true;
				}
				else
				{
					r.Items.Add(val_date);
					return r;
				}
			}
			if (savebefore)
			{
				// Saving runs the full edit path; without a save, only the customer detail fields
				// are recalculated.
				var save_res = Edit(provider, false);
				if (!save_res.Finished) return save_res;
			}
			else
			{
				//recalc customer detail fields
				FillCustomerDetails(provider.Object);
			}

			// For myDATA invoices on the items grid with no signing-box restriction, the myDATA
			// rules are validated and the AADE invoice XML is built purely to surface errors
			// before the final record.
			if (provider.Object.IsmyDATA() && provider.Object.VDetail.MainGrid == VoucherGrids.Items && CheckSignBoxForMyDATA(provider.Object) is null)
			{
				r = ValidateFinalMyData(provider, useMydataProvider);
				if (!r.Finished) return r;

				//final XML generation
				//for error checking when recording
				var invheader_config = new InvoiceHeaderConfig(true);
				var aaderes = CreateAadeBookInvoiceType(provider.Object, invheader_config, InvoiceRowConfig.Default, useMydataProvider);
				if (!aaderes.Finished)
				{
					Console.WriteLine(aaderes.ErrorsToString);
					return aaderes;
				}
			}

			//Final Record
			r = ValidateRecordFinal(provider, useMydataProvider);
			if (!r.Finished) return r;

			// The signing path applies only when the voucher type requires signing and the VAT
			// country is the owner's; otherwise the generic confirmation path runs.
			bool signbox_required = provider.Object.VType.VoucherRequiresSigning();
			if (signbox_required && !provider.Object.VATCountry_OtherThanOwners)
			{
				POSTerminal posTerminal = null;
				// When the box is not connected, the active box is initialised and its status
				// re-checked. boxconnected is evaluated again afterwards, so a box that connects
				// during the check lets recording continue.
				if (!boxconnected)
				{
					//force a box check before record
					var textbox = Configuration2.ActiveSignBox;
					if (textbox != null)
					{
						textbox.Init(null);
						textbox.CheckStatus(false, null);
					}

					if (!boxconnected)
					{
						return new Result(new ResultItem()
						{
							Message = Resource1.InvoiceEdit_VoucherRequiresSigningBoxNonConnected
						});
					}
				}

				r = ValidateRecordWithSignBox(provider);
				if (!r.Finished) return r;

				// Cancelling the signing confirmation, or failing InvoiceData.MakeChecks, returns
				// an empty Result with no error items.
				if (!(Out.ShowWarning(Resource1.InvoiceEdit_ConfirmRecordSigning, tornevo.Core.OutChoices.OKCancel) == OutResult.OK)) return new Result();

				if (!InvoiceData.MakeChecks(provider.Object)) return new Result();

				var checkggps = CheckGGPS(provider);
				if (checkggps != null) return new Result(checkggps);

				TransmissionType requestType = TransmissionType.IssueInvoice;
				InvoicePayment[] pos_payments = provider.Object?.GetPOSPaymentsByPOSType(false)?.ToValuesArray() as InvoicePayment[];
				// POS payments trigger a terminal and mode choice. Yes issues with POS. No asks
				// whether to request a delayed provider sign, and otherwise issues without POS.
				// Cancel logs and returns a user-cancelled result.
				if (pos_payments?.Any() == true)
				{
					var invorm = new T[] { provider.Object }.ToList();
					if ((EnabledPOSProcessing(invorm, useMydataProvider))
					    && ((GetPaymentsProcessRequired(invorm).SelectMany(x => x)?.WhereToArray(x => x.Amount > 0))?.Length > 0))
					{
                    }

					var text_pos_ar = new List<string>();
					var posPaymentType = "";
					var selected_cnt = 1;
					text_pos_ar.Add(string.Format(tornevo.Core.Translations.S("MyData_SendPayments_" + posPaymentType + "SelectedInvoices", null, null, false, false, 1), selected_cnt));

					var res_post = new Result();
					var resPOSConfirm = ShowPOSConfirmation(MyDATAProviders.Provider_SignBox, string.Join(CommonAPI.NEWLINE+CommonAPI.NEWLINE, text_pos_ar.Select (x => x.Size(3, true))),OutChoices.YesNoCancel);
					if (res_post.Check(resPOSConfirm).HasErrors)
					return res_post;
					(var term, var outresult) = resPOSConfirm.Object;
					posTerminal = term;
					if (outresult == OutResult.Yes) requestType = TransmissionType.IssueInvoice;
                    else if (outresult == OutResult.No) {
                        if (Configuration.Out.ShowQuestion ("Θέλετε να ζητήσετε ετεροχρονισμένη πληρωμή;", OutChoices.YesNo) == OutResult.Yes) requestType = TransmissionType.CreateDelayedProviderSign;
                        else requestType = TransmissionType.IssueInvoiceWithoutPOS;
					}
					else
					{
						Log.WriteLine("MyDATA: User Cancelled POS Payment", true);
						res_post.UserCancelled = true;
						return res_post;
					}
				}

				// Recording with the signing box runs in RecordBackgroundThread with the chosen
				// terminal, which may be null, and the request type.
				await RecordBackgroundThread(provider, useMydataProvider, runafter, posTerminal, requestType);
			}
			else
			{
				string message = "";
				// The confirmation text tells apart three cases: signing required but with a
				// foreign VAT country, machine signing applicable but not required, and the
				// generic case.
				if (signbox_required && provider.Object.VATCountry_OtherThanOwners) message = Resource1.InvoiceEdit_ConfirmRecordWithoutSigningCountryVAT; else if (provider.Object.VType.MachineSignUser != MachineSignOptionEnum.NotApplicable) message = Resource1.InvoiceEdit_ConfirmRecordWithoutSigning; else message = Resource1.InvoiceEdit_ConfirmRecordGeneric;
				var confirm = Out.ShowWarning(message, tornevo.Core.OutChoices.OKCancel);
				if (confirm == OutResult.Cancel)
				{
					return new Result() {UserCancelled=true};
				}

				// Completes the record directly as the original copy, with no terminal and no
				// signing data.
				CompleteInvoiceRecord(provider, null, null, VoucherCopiesEnum.OriginalCopy, runafter);
			}

			if (r.Finished && provider.Object.IsmyDATA() && provider.Object.VDetail.MainGrid == VoucherGrids.Items && CheckSignBoxForMyDATA(provider.Object) is null)
			{
				var mydata_send_graceperiod = Configuration.options.GetItem(OptItems.InvoicemyDATASendGracePeriod)?.ValueInt;
				// Immediate sending happens only outside API calls, when the grace-period option
				// equals 1 and the type needs no signing. A MyDataResult is returned as it is,
				// while other results are merged into r.
				if (!forApi && mydata_send_graceperiod == 1 && !provider.Object.VType.VoucherRequiresSigning()) //Send the invoice immediately to myDATA if the invoice does not require signing
				{
					var r_send = await SendInvoice(provider, useMydataProvider);
					if (r_send is MyDataResult<InvoiceSigning[]>) return r_send;
					else if (r_send != null) r.Check(r_send);
					return r;
        }
      }
			return r;
		}

		/// <summary>
		/// True only when an active box exists, reports CONNECTED and has no error text; it is read
		/// afresh on every access.
		/// </summary>
		static bool boxconnected => (Configuration2.ActiveSignBox != null) && Configuration2.ActiveSignBox.BoxStatus == BoxStatusEnum.CONNECTED && string.IsNullOrEmpty(Configuration2.ActiveSignBox.BoxError);


		/// <summary>
		/// Null when the configured client is not a ProviderInvoicingClient.
		/// </summary>
		static tornevo.Core.API.mydata.ProviderInvoicingClient APIClient => Configuration.APIClient as tornevo.Core.API.mydata.ProviderInvoicingClient;
		
		/// <summary>
		/// Rounds an amount to 2 decimal places through MathUtils.AmountRounding.
		/// </summary>
		public static decimal InvDocRounding(decimal amount) => API.Utils.MathUtils.AmountRounding(amount, null, 2, null);

		static bool UseRecordForOtherAmountVat => Configuration.options.GetItem(OptItems.InvoicemyDATAUseRecordForOtherAmountVat)?.ValueBoolean == true;


		public static bool SendMyDATAAsProvider { get; set; } = false;

		/// <summary>
		/// Returns null when the provider has no OtherProviderAttribute. Otherwise it reads the
		/// option item whose path is the attribute's OptionItemName, a dot, then the suffix parts
		/// passed to TextUtils.ToText with a dot separator.
		/// </summary>
		public static OptionsItem GetMyDATAProviderPathName(MyDATAProviders provider, params string[] suffixname)
		{
			OtherProviderAttribute attr = GetOtherProviderAttribute(provider);
			if (attr == null) return null;
			string path = attr.OptionItemName;
			return Configuration.options.GetORMItem(path + "." + TextUtils.ToText(suffixname, ".", false, false, null));
		}

		public static ResultItem CheckInvoiceForProvider(Invoice inv)
		{
			// Returns null on success. The invoice must first be Ready. An invoice that already
			// has a myDATA mark is accepted only while its POS payment info shows a nonzero
			// pending amount.
			MyDataSupported can_sign = inv.MyDataInvoiceStatus();
			if (can_sign != MyDataSupported.Ready) return new ResultItem(can_sign.ToString(), MessageVisibility.User);
			if (inv.MarkmyDataLong > 0)
			{
				var paymentsinfo = inv.PaymentsPOSInfo(false);
				if ((paymentsinfo == null) || (paymentsinfo.amount_pending == 0)) return new ResultItem("Invoice already sent and no pending payment amount", MessageVisibility.User);
			}
			return null;//success
		}

		public static OptionsItemValue GetProviderOptionItem() => Configuration.options.GetItem(OptItems.MyDataProvider_Selected);
		
		public static MyDATAProviders[] GetUserSettingsMyDATAProviders()
		{
			// The list always starts with Provider_IAPR; the selected option is appended only when
			// it exists and is not Provider_None, e.g. [Provider_IAPR, Provider_SignBox].
			var allprovs = new List<MyDATAProviders>() {MyDATAProviders.Provider_IAPR};
			var optprov = GetProviderOptionItem();
			var optvalprov = default(MyDATAProviders);
			if ((optprov != null) && ((optvalprov = optprov.ValueEnum<MyDATAProviders>()) != MyDATAProviders.Provider_None)) allprovs.Add((optvalprov));
			return allprovs.ToArray();
		}

		public static ResultItem IsOtherMyDATAProvider(VoucherType vt) => IsOtherMyDATAProvider(null,vt);
		public static ResultItem IsOtherMyDATAProvider(InvRequestKind invreqkind, MyDATAProviders? myDATAProvider, VoucherType vt)
		{
			var req = GetCommon(invreqkind);
			// An explicit provider overrides _UseMyDATAProvider. The base check runs first and any
			// result from it is returned as it is. Sending needs nothing more. Cancelling is
			// refused for providers outside AllowedToCancel, with a message naming the provider.
			var invreskind_prov = myDATAProvider ?? _UseMyDATAProvider;
			var baseprov = IsOtherMyDATAProvider(invreskind_prov,vt);
			if (baseprov != null) return baseprov;
			if (req == InvRequestKind.myDATA_SendInvoices)// all ok, because relevant MyDATAProvider is used (this invoice will not get imported to Webbased)
			{
				return null;
			}
			if (req == InvRequestKind.myDATA_CancelInvoice)
			{
				var mydata_prov_attr = ProviderAttribute.GetInfo(invreskind_prov);
				var myda_prov_name = mydata_prov_attr.GetFullNameCode();

				if(!AllowedToCancel.Contains(invreskind_prov)) 
					return new ResultItem(TextUtils.F(tornevo.Core.Translations.S("The Invoicing Provider {0} not allowed for this operation."),myda_prov_name),MessageVisibility.User);
			}
			return null;
		}

  }

}
