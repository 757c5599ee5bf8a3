/*
 * Maps a stored Invoice into an AadeBookInvoiceType for myDATA transmission and holds the
 * per-invoice checks used before saving or sending. CreateAadeBookInvoiceType fills the header
 * first, then issuer, counterpart, other entity, delivery-note data, the rows and summary, and
 * finally payment methods. Each stage merges its messages into one Result and returns early on
 * failure, so Object is set only when every stage succeeds. HandleDeliveryAddress and the Create*
 * helpers mutate the shared binv and its header in place. The Check* methods each return a
 * ResultItem describing the problem, or null when the invoice passes.
 */
#nullable enable
#pragma warning disable CA1305
#pragma warning disable CA1310 // Specify StringComparison for correctness
#pragma warning disable CA1307 // Specify StringComparison for clarity
#pragma warning disable CA1304

using System;
using System.Linq;

using Newtonsoft.Json;

using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.SimplifiedHTML;
using tornevo.Core.WebRequests;
using tornevo.Core.WebRequests.MyData;

using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using static tornevo.Core.OutResult;

namespace tornevo.Core.API;


public partial class Invoices
{

    /// <summary>
    /// Returns a Result whose Object is the filled document only on full success; on any early
    /// return the errors are in the Result and Object stays unset.
    /// </summary>
    public static Result<AadeBookInvoiceType> CreateAadeBookInvoiceType(Invoice orminv, InvoiceHeaderConfig config_header, InvoiceRowConfig config_row, MyDATAProviders mydataProvider)
    {
        var res = new Result<AadeBookInvoiceType>();
        var binv = new AadeBookInvoiceType();

        var header = new InvoiceHeaderType();
        
        // Omission deviations map to variation type 1 and Deviation ones to 3; any other non-None
        // value leaves invoiceVariationType at its default.
        if (orminv.DeviationType!=TransmittedByRecipient.None)
        {
            if (orminv.DeviationType == TransmittedByRecipient.Omission_SelfPricing_TransmissionByRecipient ||
                orminv.DeviationType == TransmittedByRecipient.Omission_TransmissionByRecipient)
                header.invoiceVariationType = 1;
            else if (orminv.DeviationType == TransmittedByRecipient.Deviation_SelfPricing_TransmissionByRecipient ||
                     orminv.DeviationType == TransmittedByRecipient.Deviation_TransmissionByRecipient)
                header.invoiceVariationType = 3;
        }
        #region InvoiceHeaderType

        var fpa = orminv;
        var inv_isselfpricing = fpa.GetVoucherType(null).IsSelfPricing;
        var dev_isselfpricing = VoucherType.ForSelfPricing(orminv.DeviationType);

        // A mismatch between the voucher type's self-pricing flag and the one implied by
        // DeviationType is only logged. The voucher type value is still used, except that
        // SelfPricing on the invoice forces it to true.
        if (inv_isselfpricing != dev_isselfpricing)
        {
            Log.WriteLineWithCallerInfo($"inv_isselfpricing: {inv_isselfpricing} dev_isselfpricing: {dev_isselfpricing}");
        }
        if (orminv.SelfPricing)
            inv_isselfpricing = true;
        header.selfPricing = inv_isselfpricing;
        header.selfPricingSpecified = inv_isselfpricing;
        header.series = orminv.SeriesMyDATA;
        // Unless IgnoreAA is set, the pair from GetIntCodeSeriesForMydata replaces the series
        // assigned just above.
        if (!config_header.IgnoreAA) (header.aa, header.series) = orminv.GetIntCodeSeriesForMydata();

        // SignDate is used only when it is later than Date and carries a time of day. For example,
        // Date at midnight with SignDate the same day at 14:30 gives SignDate. A later SignDate
        // exactly at midnight has zero ticks, so Date is used.
        header.issueDate = orminv.SignDate > orminv.Date && orminv.SignDate.TimeOfDay.Ticks > 0 ? orminv.SignDate : orminv.Date;

        header.invoiceType = orminv.InvoiceTypeMyData.Value;

        header.vatPaymentSuspension = false;
        var currencyrule = ObjectLists_MyData.GetRule(orminv.InvoiceTypeMyData.Value, EntityEnum.TotalGrossValue);

        // The currency is sent only when the myDATA rules for this invoice type cover the total
        // gross value; otherwise currencySpecified is cleared.
        if (currencyrule == RuleEnum.Empty)
        {
            header.currencySpecified = false;
        }
        else
        {
            header.currency = orminv.Currency.CurrencyType.Value;
        }

        // Only the mark of each correlated invoice is sent, and the array is left null when there
        // are none.
        var correlatedInvoices = GetmyDATACorrelatedInfo(orminv, true, mydataProvider);
        if (correlatedInvoices != null && correlatedInvoices.Any())
            header.correlatedInvoices = correlatedInvoices.Select(x => x.mark).ToArray();


        var moveRule = ObjectLists_MyData.GetRule(header.invoiceType, EntityEnum.MovePurpose);

        // The move purpose is omitted when the invoice type does not use it, or when the shipping
        // purpose, its myDATA mapping, or the mapped code is missing.
        if (moveRule== RuleEnum.Empty ||
            orminv.ShippingPurpose == null ||
            orminv.MovePurposeMyData == null ||
            string.IsNullOrWhiteSpace(orminv.MovePurposeMyData.MyDataCode))
        {
            header.movePurpose = 0;
            header.movePurposeSpecified = false;
        }
        else
        {
            var movePurpose = orminv.MovePurposeMyData.MyDataCodeInt;
            if (movePurpose > 0 && orminv.MovePurposeMyData is { } ormMovePurposeValue)
            {
                header.movePurposeSpecified = true;
                        
                header.movePurpose = movePurpose;  

                // For shipping-purpose values, a provider invoice's own OtherMovePurposeTitle wins
                // and the value's Caption is the fallback. Other value types take only the
                // invoice's title, and only when it is non-empty.
                var orm_movepurpose = ormMovePurposeValue as UserLOVValues_ShippingPurpose;

                if (orm_movepurpose!=null)
                {
                    var other = (orminv as ProviderService.Invoice)?.OtherMovePurposeTitle;
                    header.otherMovePurposeTitle = !string.IsNullOrEmpty(other) ? other : 
                        orm_movepurpose.Caption;
                }
                else
                {
                    if (orminv is ProviderService.Invoice {OtherMovePurposeTitle.Length:>0} inv_provider)
                    {
                        header.otherMovePurposeTitle =inv_provider.OtherMovePurposeTitle;

                    }
                }
            }
        }


        // A positive reverse-delivery purpose must map to a positive myDATA code. Otherwise the
        // whole build stops with an error, because the header cannot be completed.
        if (orminv.ReverseDeliveryNotePurpose > 0)
        {
            var rdnp = orminv.ReverseDeliveryNotePurposeMyDataCode;
            if(rdnp?.MyDataCodeInt>0)
            {
                header.reverseDeliveryNote = true;
                header.reverseDeliveryNoteSpecified = true;

                header.reverseDeliveryNotePurpose = rdnp.MyDataCodeInt;
                header.reverseDeliveryNotePurposeSpecified = true;

            }
            else
            {
                res.AddError("Cannot determine mydata code for ReverseDeliveryNotePurpose");
                return res;
            }
        }
        else
        {
            header.reverseDeliveryNotePurposeSpecified = false;
            header.reverseDeliveryNoteSpecified = false;
        }




        #endregion

        binv.invoiceHeader = header;
        // The invoice is handled as a delivery note when IsDeliveryNote(true) returns null.
        var isInvoiceDeliveryNote = orminv.IsDeliveryNote(true) == null;

        var issuer = orminv.GetIssuer();

        // CheckAndMerge copies the issuer messages into res, so returning res here carries the
        // issuer errors.
        var issuer_type = res.CheckAndMerge(CreateIssuerType(issuer, mydataProvider));
        if (!issuer_type.Finished) return res;


        binv.issuer = issuer_type.Object;
        var counterpart_rule = ObjectLists_MyData.GetRule(header.invoiceType, EntityEnum.CounterPart);
        // The counterpart is built when the invoice type's rule requires it or the invoice is a
        // delivery note. In either case it is still skipped when the voucher detail hides the
        // customer.
        if (counterpart_rule != RuleEnum.Empty || isInvoiceDeliveryNote)
        {
            if(orminv.VDetail.ShowCustomer)
            {
                var counterpart_r = orminv.GetCounterPart();
                var counterpart = res.CheckAndMerge(CreateCounterPartType(counterpart_r, mydataProvider, header.invoiceType, orminv.DispatchCountryCode));
                if (!counterpart.Finished) return res;

                binv.counterpart = counterpart.Object;
            }
        }


        // The other entity is loaded on demand and attached as the single correlated entity; a
        // code without a loadable record adds nothing.
        if (orminv.OtherEntityCode > 0)
        {
            orminv.LoadOtherEntity(false);
            var otherEntity = orminv.OtherEntityFK;
            if (otherEntity != null)
            {
                var otherEntityType = res.CheckAndMerge(CreateOtherEntityType(otherEntity));
                if (res.Check(otherEntityType).HasErrors) return res;

                binv.invoiceHeader.otherCorrelatedEntities = new[] { otherEntityType.Object! };
            }
        }


        if (isInvoiceDeliveryNote)
        {
            // Voucher types that are common with DA still receive dispatch and address data, but
            // without the isDeliveryNote flag.
            var iscommon_da = orminv.GetVoucherType(null).IsCommon(VoucherTypeCommon.DA);
            if (!iscommon_da)
            {
                header.isDeliveryNote = true;
                header.isDeliveryNoteSpecified = true;
            }
            
            // Without a DispatchDate, the dispatch date defaults to the issue date computed
            // earlier.
            header.dispatchDate = orminv.DispatchDate ?? header.issueDate;
            var otherDelivery = new OtherDeliveryNoteHeaderType();
            var customerParty = orminv.GetCounterPart();

            // The delivery address needs either a customer record or a counterpart that already
            // has an address.
            if(customerParty.Item1==null && (binv.counterpart == null || binv.counterpart.address==null))
            {
                res.AddError(new[]
                {
                    "Δεν μπορεί να συμπληρωθεί η διεύθυνση παράδοσης, από τα στοιχεία του πελάτη.",
                    "ΣΗΜ - TODO: Τα στοιχεία αποστολής δεν μπορούν να χρησιμοποιηθούν για τη συμπλήρωση του τύπου AddressType."
                }.ToTextLines());
                return res;
            }

            // Fills the counterpart's address from the customer's billing address when it has
            // none, and the delivery address from the customer's shipping address.
            HandleDeliveryAddress(otherDelivery, binv.counterpart!, customerParty.Item1!);

            binv.counterpart!.name ??= customerParty.Item1.FullName ?? customerParty.Item1.Name;

            // When the issuer has a billing address, that address becomes the loading address and
            // also replaces the issuer address and name already placed in binv.
            var clAddress = issuer.Item1.GetBillingAddressType();

            if (clAddress != null)
            {
                var address = clAddress ?? binv.issuer?.address;

                if (address == null)
                {
                    res.AddError("Δεν μπορεί να συμπληρωθεί η διεύθυνση φόρτωσης από τη διεύθυνση εκδότη.");
                    return res;
                }

                otherDelivery.loadingAddress = address;
                binv.issuer!.address = address;
                binv.issuer!.name = issuer.Item1.FullName;
            }

            // Branch numbers are sent only when positive; the counterpart branch is the completion
            // point and the issuer branch is the start point.
            if (binv.counterpart?.branch > 0)
            {
                otherDelivery.completeShippingBranchSpecified = true;
                otherDelivery.completeShippingBranch = binv.counterpart!.branch;
            }
            else
                otherDelivery.completeShippingBranchSpecified = false;

            if (binv.issuer?.branch > 0)
            {
                otherDelivery.startShippingBranchSpecified = true;
                otherDelivery.startShippingBranch = binv.issuer!.branch;
            }
            else
                otherDelivery.startShippingBranchSpecified = false;

            header.otherDeliveryNoteHeader = otherDelivery;
        }
        else
        {

            header.isDeliveryNoteSpecified = false;
            header.otherDeliveryNoteHeader = null;

        }
        // Only Invoices and Payments documents get details and a summary; other document types
        // leave both unset.
        Result<InvoiceRowType[]?>? invoiceDetails = null;
        switch (orminv.DocumentType)
        {
            case DocumentTypeEnum.Invoices:
                invoiceDetails = CreateInvoiceDetails(binv, orminv, config_row, mydataProvider);
                res.Merge(invoiceDetails);
                if (!res.Finished) return res;
                
                binv.invoiceDetails = invoiceDetails?.Object?.ToArray();

                var summary = CreateInvoiceSummary(binv, orminv);
                if (!summary.Finished)
                {
                    res.MergeItems(summary);
                    return res;
                }

                binv.invoiceSummary = summary.Object;
                // Tax totals are built only when CheckForMissingTaxCategories returns true for the
                // rows already attached.
                if (CheckForMissingTaxCategories(binv))
                {
                    var taxes = CreateTaxTotals(binv, orminv);
                    if (!taxes.Finished)
                    {
                        res.MergeItems(taxes);
                        return res;
                    }
            
                    binv.taxesTotals = taxes.Object;
                }
                break;
            case DocumentTypeEnum.Payments:
                // Payment documents build their rows with the POS payment type, and no tax totals
                // are added on this path.
                invoiceDetails = CreateInvoiceDetailsForPayments(binv,
                    orminv, 
                    mydataProvider,
                    PaymentMethodTypesEnum.PAYMENT_TYPE_POS);

   
                binv.invoiceDetails = invoiceDetails?.Object?.ToArray();

                var summaryPayments = CreateInvoiceSummary(binv, orminv);
                if (!summaryPayments.Finished)
                {
                    res.MergeItems(summaryPayments);
                    return res;
                }

                binv.invoiceSummary = summaryPayments.Object;
                break;

 
        }
          


        // Payment methods are added only when the voucher type's myDATA rule uses them and the
        // invoice has a Payments collection.
        if (orminv.GetVoucherType(null).MyDataRule_PaymentMethods() != RuleEnum.Empty)
        {
            if (orminv.Payments != null)
            {

                var cpayments = res.CheckAndMerge(CreatePaymentMethods(orminv));
                if (!cpayments.Finished) return res;
                

                binv.paymentMethods = cpayments.Object;
            }
        }

        res.Object = binv;
        return res;
    }

    /// <summary>
    /// Fills the customer and delivery addresses in place and returns an error when no customer
    /// address can be found. A null deliverNote or customerPartyType is replaced by a new local
    /// object, so changes to it are not visible to the caller.
    /// </summary>
    public static Result HandleDeliveryAddress(OtherDeliveryNoteHeaderType deliverNote,
        PartyType? customerPartyType, Individual? ormcustomer)
    {
        var result = new Result();
        deliverNote ??= new OtherDeliveryNoteHeaderType();
        customerPartyType ??= new PartyType();

        ////Source from Customer record (Individual) 
        AddressType? customerAddress = null;

        if (customerPartyType?.address!=null)
            customerAddress = customerPartyType.address;

        // Without a customer record nothing is filled or checked, and an empty Result is returned.
        if (ormcustomer is {} c)
        {
            // An address already on the party is kept; the billing address only fills a missing
            // one.
            if (customerAddress == null )
            {
                var billing = c.GetBillingAddressType();
                if (billing != null)
                    customerAddress = billing;

                customerPartyType.address = customerAddress;
            }

            // The shipping address becomes the delivery address only when present, so an existing
            // deliveryAddress is not cleared.
            var shipping_address = c.GetShippingAddressType();
            if (shipping_address != null)
                deliverNote.deliveryAddress = shipping_address;


            if (customerPartyType.address == null)
            {
                result.AddError("Δεν μπορεί να συμπληρωθεί η διεύθυνση πελάτη.");
                return result;
            }

            // The delivery address is validated last, and its messages are merged into the
            // returned Result.
            var checkDelivery = CheckForDeliveryNote(deliverNote.deliveryAddress);

            if (!result.Check(checkDelivery))
                return result;
 
        }

        return result;
    }

    /// <returns>caption, conn_creds info, user</returns>
    public static (string, string,string) GetMyDATACaption(API.mydata.ProviderInvoicingClient? apiclient)
    {
        // Returns the caption text, the credential details text and the user id, in that order.
        ProviderAttribute? mydataprovider;
        var creds = default(Tlk.API.Licensing.AppCredentials);
        StageEnum? stage;
        // Without a client, credentials come from the stored myDATA settings, the provider
        // description from IAPRAttribute, and no stage is set.
        if (apiclient == null)
        {
            var provider = MyDataRequest.GetmyDATASettings();
            if (provider.Finished)
                creds = provider.Object;

            mydataprovider = new IAPRAttribute();
            stage = default;

            var check = IsOtherMyDATAProvider(null);
        }
        else
        {
            mydataprovider = apiclient.ProviderInfo;
            creds = apiclient.Credentials;
            stage = apiclient.EndpointInfo?.Stage;
        }


        // The user is an empty string when no credentials are available.
        var user = creds?.UserId ?? "";
        
        // Production and an unknown stage add nothing to the caption. Any other stage name is
        // appended bold and marked as a warning, for example the provider description followed by
        // a highlighted test stage name.
        var stageAsString = !stage.HasValue || 
                            stage == StageEnum.Production ? "" :
            Utils.SimplifiedHTML.SimplifiedHTML.Warning(Utils.SimplifiedHTML.SimplifiedHTML.Bold(stage.ToString())!);

        var caption = mydataprovider.Description + " " + stageAsString;


        //setup database or invoice xml info
        var credsInfoForDatabse = 
            creds?.Token?.ToCredsDetailsText(false);

        return (caption, credsInfoForDatabse!, user);
    }

    #region Default Actions

    /// <summary>
    /// Blocks a record whose Code is -1, which the message treats as new, whenever the registration
    /// is in any read-only mode.
    /// </summary>
    private static ResultItem CheckNewRecordReadonlyMode(Provider<Invoice> provider)
    {
        if (provider.Object.Code == -1 && Registration.UserRegInfo.IsReadOnlyMode != Registration.ReadOnlyModeEnum.NoRestriction)
            return new ResultItem { Message = Resource1.New_Record_while_in_Readonly_mode };

        return null;
    }

    /// <summary>
    /// Returns a warning rather than an error, and only for invoices whose main grid is Items. A
    /// payments total of zero skips the check, and Misc.CompareCurrencyValues decides whether the
    /// two amounts differ.
    /// </summary>
    public static ResultItem? WarningForDifferentPaymentAmount(Provider<Invoice> provider)
    {
        var inv = provider.Object;
        if (inv.MainGrid == VoucherGrids.Items)
        {
            if (inv.TotalPaymentsAmount!=0 && !Misc.CompareCurrencyValues(inv.TotalPaymentsAmount, provider.Object.TotalAmountForPayment))
                return new ResultItem
                {
                    Kind = ResultItemKindEnum.Warning,
                    Tag="Payments",
                    Message = 
                        string.Format(Resource1.InvoiceEdit_ConfirmForDifferentPaymentAmount,
                            Field.fimoney.GetDisplayText(inv.TotalPaymentsAmount),
                            Field.fimoney.GetDisplayText(provider.Object.TotalAmountForPayment))
                };
        }
        return null;
    }

    /// <summary>
    /// Applies only to retail customers with a positive debit limit; a limit of zero or less means
    /// no limit is checked. The message shows the limit with two decimals.
    /// </summary>
    private static ResultItem CheckRetailCustomer<T>(Provider<T> provider)
        where T : Invoice, new()
    {
        var inv = provider.Object;
        if (inv.IsRetailCustomer && inv.VDetail.DebitCustomerLimit>0 && inv.TotalAfterDTax > inv.VDetail.DebitCustomerLimit)
            return new ResultItem { Message= string.Format(Resource1.InvoiceEdit_RetailCustomer_MaxAmount, 
                provider.Object.VDetail.DebitCustomerLimit.ToString("0.00"))
            };
        return null;
 
    }

    /// <summary>
    /// Applies to manual invoices only. The internal code must be non-empty and unique among manual
    /// draft-step invoices of the same voucher type and series, and a null series is matched with
    /// IS NULL.
    /// </summary>
    private static ResultItem CheckInternalCode<T>(Provider<T> provider)
        where T : Invoice, new()
    {
        if (provider.Object.Manual && (string.IsNullOrWhiteSpace(provider.Object.InternalCode) ||
                                       !provider.Object.IsUnique(nameof(Invoice.InternalCode),
                                           "     invi_type = " + provider.Object.VoucherType +
                                           " AND " +
                                           " vtse_code " +
                                           (!provider.Object.VoucherTypeSeriesCode.HasValue ? " is NULL" : " = " + provider.Object.VoucherTypeSeriesCode.Value) +
                                           " AND " +
                                           " invi_manual = 1" +
                                           " AND " +
                                           " flst_code = " + Configuration2.data.FlowSteps.GetKeyFromValue("STEP_INVOICES_DRAFT")).Item1))
        {
            // The user may accept a duplicate or empty code. The error is returned only when
            // confirmations are not forced and the user answers No.
            if (!provider.ForceConfirmations &&
                Configuration.Out.ShowWarning(Resource1.InvoiceEdit_CONFIRM_EXISTED_MANUAL_INTCODE, OutChoices.YesNo) == OutResult.No)
                return new ResultItem
                {
                    Tag = nameof(Invoice.InternalCode),
                    Message = Resource1.InvoiceEdit_MANUAL_EXISTED_INTCODE,
                    Field =  $@"invi_intcode"
                };
        }
        return null;
    }

    private static ResultItem? CheckInvoiceDate<T>(Provider<T> provider)
        where T : Invoice, new()
    {
        string line = "Checking invoice datetime: ";

        // Logs the invoice and current times, including the Greek local time, before the
        // comparison.
        Log.WriteLine(line + provider.Object.Date ,true);
         line = "Checking invoice date: ";
        Log.WriteLine(line + provider.Object.Date.Date, true);

         line = "Current datetime: ";
        Log.WriteLine(line + Configuration.Now, true);
         line = "Current date: ";
        Log.WriteLine(line + Configuration.Now.Date, true);
        
        var greecetime = Configuration.NowGreece;
        Log.WriteLine(@"Current datetime Greece: " + greecetime, true);
        line = "Current date Greece: ";
        Log.WriteLine(line + greecetime.Date, true);

        // Compares whole days in Greek time, so a later hour on the current day passes and only a
        // later calendar day is rejected.
        if (provider.Object.Date.Date > greecetime.Date )
        {
            return new ResultItem
            {
                Message = Resource1.InvoiceEdit_FUTURE_DATE_NOT_ALLOWED,
                Field = "invi_date"
            };
        }
        return null;
    }

    /// <summary>
    /// The dispatch date must fall between the invoice day and five days after it, by date only.
    /// With an invoice on day D, dispatch on D+5 passes and D+6 or D-1 fails. A null dispatch date
    /// is not checked.
    /// </summary>
    private static ResultItem? CheckInvoiceDispatchDate<T>(Provider<T> provider)
        where T : Invoice, new()
    {
        var tolerance_range = 5;
        T invoice = provider.Object;
        
        if (invoice.DispatchDate != null)
        {
            var date = invoice.Date.Date;
            var startRange = date;
            var endRange = date.AddDays(tolerance_range);
            var dispatchDate = @invoice.DispatchDate.Value.Date;

            if (dispatchDate < startRange  || 
                dispatchDate > endRange)
            {
                return new ResultItem
                {
                    Message = string.Format(Resource1.InvoiceEdit_DispatchDate_OutOfRange, startRange.ToShortDateString(),  endRange.ToShortDateString()),
                    Field = "invi_dispatch_date"
                };
            }
        }

        return null;
    }


    /// <summary>
    /// The transmission limit is one second before midnight at the end of the day after the invoice
    /// date. An invoice dated day D therefore has until D+1 at 23:59:59 by Configuration.Now, after
    /// which a confirmation message is returned.
    /// </summary>
    private static ResultItem? CheckInvoiceMyDataDelayedSend(Invoice inv)
    {
        var invdate = inv.Date.Date;
        var end_transmission_limit_utc = invdate.AddDays(2).AddSeconds(-1);
        var now = Configuration.Now;

        if (now > end_transmission_limit_utc)
        {
            return new ResultItem
            {
                Message =
                    string.Format(Resource1.InvoiceEdit_MyData_DelayedSendConfirm,
                        inv.GetInvoiceShortName(false, true, true)),
                Field = "invi_date"
            };
        }
        return null;
    }


    /// <summary>
    /// With a sign box, only dates earlier than the current day are rejected; today and later pass.
    /// </summary>
    private static ResultItem CheckInvoiceDateForSignBox<T>(Provider<T> provider)
        where T : Invoice, new()
    {
        if (provider.Object.Date.Date < Configuration.Now.Date)
        {
            return new ResultItem
            {
                Message = Resource1.InvoiceEdit_PREVIOUS_DATE_NOT_ALLOWED_WHEN_USING_SIGNBOX
            };
        }
        return null;
    }

    /// <summary>
    /// Fails when the voucher type has no detail entry in the object lists, reported as an empty
    /// VoucherType field.
    /// </summary>
    private static ResultItem CheckVoucherType<T>(Provider<T> provider)
        where T : Invoice, new()
    {
        var voucherType = PersistentData.ObjectLists.GetVoucherDetail(provider.Object.VoucherType);
        if (voucherType ==null )
            return new ResultItem {
              Message = Resource1.Common_FieldCannotBeEmpty,
              Tag = "VoucherType"  };
        return null;
    }

    /// <summary>
    /// Rejects private-individual customers only when the voucher type is marked
    /// Not_IndividualPrivate; an invoice without a customer passes.
    /// </summary>
    private static ResultItem CheckIndividualPrivate<T>(Provider<T> provider)
        where T : Invoice, new()
    {
        var inv = provider.Object;
        if (inv.CustomerFK != null &&
            inv.CustomerFK.IsPrivateIndividual &&
            inv.GetVoucherType(null).AllowIndividualPrivate == CustomerTypesCondEnum.Not_IndividualPrivate)
        {
            return new ResultItem
            {
                Message = Resource1.InvoiceEdit_IndividualPrivateNotAllowed
            };
        }
        return null;
    }

    /// <summary>
    /// Applies only to voucher type 511 with a customer, and requires both postal code and area to
    /// be non-blank.
    /// </summary>
    private static ResultItem CheckIndividualRequiredAddress<T>(Provider<T> provider)
        where T : Invoice, new()
    {
        if (provider.Object.VoucherType == 511 &&
            provider.Object.CustomerFK != null &&
            (string.IsNullOrWhiteSpace(provider.Object.CustomerFK.PostalCode) ||
             string.IsNullOrWhiteSpace(provider.Object.CustomerFK.Area)))
        {
            return new ResultItem
            {
                Message = Resource1.InvoiceEdit_IndividualRequiredAddressValues
            };
        }

        return null;
    }

    /// <summary>
    /// Counts only visible rows, so a grid holding only hidden rows is treated as empty. The grid
    /// checked follows MainGrid, and any other grid kind passes.
    /// </summary>
    private static ResultItem CheckEmptyRecords<T>(Provider<T> provider)
        where T : Invoice, new()
    {
        if (provider.Object.MainGrid == VoucherGrids.Items &&
            (provider.Object.Items == null || provider.Object.Items.Count(p => p.Visible)==0))
        {
            return new ResultItem
            {
                Tag = nameof(Invoice.Items),
                Message = Resource1.InvoiceEdit_EMPTY_GRID_NOT_ALLOWED_ITEMS
            };
        }

        else if (provider.Object.MainGrid == VoucherGrids.PaymentMethods &&
            (provider.Object.Payments == null || provider.Object.Payments.Count(p => p.Visible)==0))
        {
            return new ResultItem
            {
                Tag = nameof(Invoice.Payments),
                Message = Resource1.InvoiceEdit_EMPTY_GRID_NOT_ALLOWED_PAYMENTS
            };
        }

        return null;
    }


    #endregion

}
