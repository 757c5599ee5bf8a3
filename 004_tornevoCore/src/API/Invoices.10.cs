/*
 * Builds the myDATA parts of an invoice from an ORM invoice: the issuer or counterpart party
 * block, the payment-method lines and the numbered detail rows. Each builder returns a Result that
 * carries either the finished object or errors, and returns early on the first error. The party
 * builder picks the VAT number, country, name and address from the invoice's stored customer data,
 * consulting ObjectLists_MyData rules for the invoice type. Payment lines come from the invoice's
 * payments, plus a balancing line when they fall short of the amount due. Detail rows can expand
 * one invoice item into several record types, numbered consecutively.
 */
using System;
using System.Linq;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using System.Collections.Generic;
using tornevo.Core.PersistentData;

namespace tornevo.Core.API
{
    public partial class Invoices : APIClass
    {

        /// <summary>
        /// Fallback myDATA payment code, used when a payment type has no mapping and for the
        /// balancing line added in CreatePaymentMethods.
        /// </summary>
        private const int DefaultMyDataPaymentMethod = 5;

        /// <summary>
        /// For the issuer, party.current may be null only when the debug VAT override yields a
        /// value. For a counterpart, invoicetype must be set, or an exception is thrown further
        /// down.
        /// </summary>
        private static Result<tornevo.Core.ORM.Model.myDATA.PartyType> CreatePartyTypeBase((tornevo.Core.ORM.Model.Individual current, 
            tornevo.Core.ORM.Model.Individual ofinvoice) party, bool forissuer, tornevo.Core.ORM.Model.MyDATAProviders mydataProvider, tornevo.Core.ORM.Model.myDATA.InvoiceType? invoicetype = null, int? dispatchcountrycode = null, tornevo.Core.ORM.Model.Invoice orminv = null)
        {
            var result = new Result<tornevo.Core.ORM.Model.myDATA.PartyType>();
            var partyt = new tornevo.Core.ORM.Model.myDATA.PartyType();


            string OwnerVatNumber = null;
            // In debug mode, the provider-specific value returned by
            // define_admin_debuging_OwnerAFM replaces the issuer's VAT number. The null check
            // below is skipped in that case.
            if (Core.Configuration.define_admin_debuging)
            {
                OwnerVatNumber = Invoices.define_admin_debuging_OwnerAFM(mydataProvider);
                if (OwnerVatNumber != null && forissuer)
                {
                    partyt.vatNumber = OwnerVatNumber;
                }
            }
            if (OwnerVatNumber == null || !forissuer)
            {
                if (party.current == null)
                {
                    result.AddError("party.current is null");
                    return result;
                }
            }

            Individual cust = party.current;

            string CustomerVatNumber = null;
            // Reference comparison: when the invoice carries its own copy of the party, that
            // copy's data is used. Each field that differs is only logged at debug level.
            // DispatchCountryCode is compared with the dispatchcountrycode argument rather than
            // with party.current.
            if (cust != party.ofinvoice)
            {
                cust = party.ofinvoice;
                if (cust.BranchId != party.current.BranchId)
                    tornevo.Core.Log.WriteLineDebug("BranchId", "used is different than current customer's");
                if (cust.FullName != party.current.FullName)
                    tornevo.Core.Log.WriteLineDebug("FullName", "used is different than current customer's");
                if (cust.CountryCode != party.current.CountryCode)
                    tornevo.Core.Log.WriteLineDebug("CountryCode", "used is different than current customer's");
                if (cust.DispatchCountryCode != dispatchcountrycode)
                    tornevo.Core.Log.WriteLineDebug("DispatchCountryCode", "used is different than current customer's");
                if (cust.Address != party.current.Address)
                    tornevo.Core.Log.WriteLineDebug("Address", "used is different than current customer's");
                if (cust.PostalCode != party.current.PostalCode)
                    tornevo.Core.Log.WriteLineDebug("PostalCode", "used is different than current customer's");
                if (cust.Area != party.current.Area)
                    tornevo.Core.Log.WriteLineDebug("Area", "used is different than current customer's");
                if (cust.ShippingAddress != party.current.ShippingAddress)
                    tornevo.Core.Log.WriteLineDebug("ShippingAddress", "used is different than current customer's");
                if (cust.ShippingArea != party.current.ShippingArea)
                    tornevo.Core.Log.WriteLineDebug("ShippingArea", "used is different than current customer's");
                if (cust.ShippingPostalCode != party.current.ShippingPostalCode)
                    tornevo.Core.Log.WriteLineDebug("ShippingPostalCode", "used is different than current customer's");
            }

            // The debug override is applied a second time here. Otherwise the VAT number always
            // comes from the chosen party's AFM, so a counterpart never gets the override.
            if (Core.Configuration.define_admin_debuging)
            {
                CustomerVatNumber = Invoices.define_admin_debuging_OwnerAFM(mydataProvider);
                if (CustomerVatNumber != null && forissuer)
                {
                    partyt.vatNumber = CustomerVatNumber;
                }
            }
            if (CustomerVatNumber == null || !forissuer)
                partyt.vatNumber = cust.AFM;

            Country country = null;
            // A dispatch country is used only for a counterpart whose invoice type requires
            // DispatchCountryOther and when a code was passed. An unknown code leaves country
            // null, so the fallback below applies.
            if (!forissuer)
            {
                if (!invoicetype.HasValue)
                    throw new Exception();
                var rule1 = ObjectLists_MyData.GetRule(invoicetype.Value, EntityEnum.DispatchCountryOther);
                if (rule1 == RuleEnum.Required )
                {
                    if (dispatchcountrycode.HasValue)
                    {
                        country = Data.Countries.FirstOrDefault(x => x.Code == dispatchcountrycode.Value);
                    }
                }
            }


            // Falls back to the party's own country, loading the foreign key on demand if it was
            // not loaded yet.
            if (country == null)
            {
                if (cust.CountryFK == null)
                    cust.LoadCountry();
                country = cust.CountryFK;
            }

            // With no country type value, the method returns an error chosen by side (owner or
            // customer), and result.Object stays unset.
            var ct = country.GetCountryType(true);
            if (ct.HasValue)
                partyt.country = ct.Value;
            else
            {
                if (forissuer)
                    result.AddError(Resource1.InvoiceEdit_OwnerCountryISO3166NA);
                else
                    result.AddError(Resource1.InvoiceEdit_CustomerCountryISO3166NA);
                return result;
            }

            // True only when an invoice was passed and IsDeliveryNote(true) returns null. The
            // counterpart overload passes no invoice, so it is always false there.
            var deliveryNote = orminv != null && orminv.IsDeliveryNote(true) == null; //Δελτίο Αποστολής
            // A Greek party is sent without a name unless the document is a delivery note. Foreign
            // parties always carry FullName.
            if (country.IsGreek && !deliveryNote)
                partyt.name = null;
            else
                partyt.name = cust.FullName;
            partyt.branch = (int)cust.BranchId;

            // For Greek parties, the billing address is sent only for a counterpart whose invoice
            // type requires CounterPartGreekAddress, or for a delivery note. Otherwise the address
            // is null.
            if (country.IsGreek)
            {
                if (
                    (!forissuer && ObjectLists_MyData.GetRule(invoicetype.Value, EntityEnum.CounterPartGreekAddress) == RuleEnum.Required)
                    || deliveryNote)
                {
                    partyt.address = cust.GetBillingAddressType();
                }
                else
                    partyt.address = null;
            }
            else
            {
                // For foreign parties, the shipping address is preferred when the chosen country
                // is the dispatch country and both ShippingArea and ShippingPostalCode are filled.
                // Next comes the billing address when the chosen country is the party's own. Any
                // other country is an error naming it.
                if (country.Code == cust.DispatchCountryCode && !string.IsNullOrEmpty(cust.ShippingArea) && !string.IsNullOrEmpty(cust.ShippingPostalCode))
                {
                    partyt.address = cust.GetShippingAddressType();
                }
                else if (country.Code == cust.CountryFK.Code)
                {
                    partyt.address = cust.GetBillingAddressType();
                }
                else
                {
                    result.AddError(string.Format(Resource1.InvoiceEdit_CustomerAddressFromCountryNotAvailable, country.Name));
                    return result;
                }
            }



            result.Object = partyt;
            return result;
        }


        /// <summary>
        /// Same as the base builder with the arguments reordered and the invoice required. The
        /// provider defaults to Provider_IAPR.
        /// </summary>
        private static Result<tornevo.Core.ORM.Model.myDATA.PartyType> CreatePartyTypeBase((tornevo.Core.ORM.Model.Individual current, tornevo.Core.ORM.Model.Individual ofinvoice) party, 
            tornevo.Core.ORM.Model.Invoice orminv,
            bool forissuer, tornevo.Core.ORM.Model.myDATA.InvoiceType? invoicetype = null, int? dispatchcountrycode = null, tornevo.Core.ORM.Model.MyDATAProviders mydataProvider = tornevo.Core.ORM.Model.MyDATAProviders.Provider_IAPR)
        {
            return CreatePartyTypeBase(party, forissuer, mydataProvider, invoicetype, dispatchcountrycode, orminv);

        }
        /// <summary>
        /// Counterpart variant: it passes no ORM invoice, so the delivery-note handling in the base
        /// builder never applies.
        /// </summary>
        private static Result<tornevo.Core.ORM.Model.myDATA.PartyType> CreateCounterPartType((tornevo.Core.ORM.Model.Individual current, tornevo.Core.ORM.Model.Individual ofinvoice) party, 
            MyDATAProviders mydataProvider,
            tornevo.Core.ORM.Model.myDATA.InvoiceType invoicetype, int? dispatchcountrycode = null)
        {
            return CreatePartyTypeBase(party, false, mydataProvider, invoicetype, dispatchcountrycode);
        }
        /// <summary>
        /// Returns an empty array when the invoice has no payments or the voucher type's rule is
        /// Empty. Otherwise it returns one line per payment, plus possibly a balancing line.
        /// </summary>
        public static Result<tornevo.Core.ORM.Model.myDATA.PaymentMethodDetailType[]> CreatePaymentMethods(Invoice orminv)
        {
            var result = new Result<PaymentMethodDetailType[]>();
            var PaymentMethods = new List<PaymentMethodDetailType>();
            RuleEnum pmrule = orminv.GetVoucherTypeOfFirstInitial().MyDataRule_PaymentMethods();
            if (orminv.Payments != null && pmrule != RuleEnum.Empty)
            {
                foreach (var pm in orminv.Payments)
                {
                    var pmt = GetPaymentMethodMyData(pm.PaymentMethod);
                    var ptype = new PaymentMethodDetailType() { amount = InvDocRounding(pm.Amount), type = pmt };
                    // Only provider payments carry notes, signature, transaction id, tip and
                    // terminal id. Plain payments keep just amount and type.
                    var propp = pm as ProviderService.InvoicePayment;
                    if (propp != null)
                    {
                        if (propp.Notes != null)
                            ptype.paymentMethodInfo = propp.Notes;
                        if (propp.ProviderSignature != null)
                        {
                            // The signing author is always sent as an empty string.
                            ptype.ProvidersSignature = new ProviderSignatureType()
                            {
                                Signature = propp.ProviderSignature,
                                SigningAuthor = "",
                            };
                        }
                        if (propp.TransactionId != null)
                            ptype.transactionId = propp.TransactionId;
                        // Zero or negative tips are left out.
                        if (propp.TipAmount > 0)
                            ptype.tipAmount = propp.TipAmount;
                        if (propp.TerminalId != null)
                            ptype.tid = propp.TerminalId;
                    }

                    PaymentMethods.Add(ptype);
                }
                // Example: payments of 30 and 50, TotalAfterDTax 100, TotalAllowanceAmount 10, of
                // which 4 are for the customer. Then leftAllowances = 6 and must_pay = round(100 +
                // 6 − 80) = 26, which adds a line of 26 with the default method. Overpayment adds
                // nothing.
                var paid_1 = PaymentMethods.Sum(p => p.amount);
                var leftAllowances = orminv.TotalAllowanceAmount - orminv.TotalAllowanceAmountForCustomer; //αξια κουπονιου που λείπει 
                var must_pay = InvDocRounding(orminv.TotalAfterDTax + leftAllowances - paid_1);

                if (must_pay > 0)
                {
                    var ptype = new PaymentMethodDetailType() { amount = must_pay, type = DefaultMyDataPaymentMethod };
                    PaymentMethods.Add(ptype);
                }
            }
            result.Object = PaymentMethods.ToArray();




            return result;
        }

        /// <summary>
        /// Maps an ORM payment type to its myDATA code through the paymentmethods table by ORMCode.
        /// Unmapped types get DefaultMyDataPaymentMethod.
        /// </summary>
        public static int GetPaymentMethodMyData(tornevo.Core.ORM.Model.PaymentTypesEnum pm)
        {
            var pt = paymentmethods.FirstOrDefault(x => x.ORMCode == (int)pm);
            if (pt != null)
                return pt.MyDataCodeInt;
            else
                return DefaultMyDataPaymentMethod;
        }
        private static Result<tornevo.Core.ORM.Model.myDATA.InvoiceRowType[]> CreateInvoiceDetails(tornevo.Core.ORM.Model.myDATA.AadeBookInvoiceType inv,
            Invoice orminv, InvoiceRowConfig conf, MyDATAProviders useMydataProvider)
        {
            var result = new Result<tornevo.Core.ORM.Model.myDATA.InvoiceRowType[]>();
            var items = new List<tornevo.Core.ORM.Model.myDATA.InvoiceRowType>();
            int i = 1;
            int invline = 1;

            // Read once, so the same choice of extra VAT records applies to every item.
            var useothervats = UseRecordForOtherAmountVat;

            var vt = orminv.GetVoucherType();

            foreach (var item in orminv.Items)
            {
                // Prepares each item (app version, foreign-key objects, recomputed total amount)
                // before any row is built from it. These calls modify the ORM items themselves.
                item.InvoiceAppVersion = orminv.AppVersion;
                item.LoadForeignKeyObjects(true);
                InvoiceItems.CalculateTotalAmount(item, orminv.AppVersion);
                // Record types to request for this item: always Normal, then optional VAT,
                // negative-value and detail-type records, in this order.
                var rt = new List<tornevo.Core.ORM.Model.myDATA.RecordTypeEnum>();
                rt.Add(RecordTypeEnum.Normal);
                if (useothervats)
                {
                    rt.Add(RecordTypeEnum.FeesVat);
                    rt.Add(RecordTypeEnum.OtherTaxesVat);
                }
                if (vt.AllowsNegativeValuesInLines)
                {
                    rt.Add(RecordTypeEnum.NegativeValues);
                }
                // For third-party sales clearance or commission vouchers, InvoiceDetailType 1 or 2
                // adds the matching record type. Any other value skips the item entirely, without
                // advancing invline.
                if (orminv.VType.VTCommon != null && new[] { VoucherTypeCommon.ClearanceOfThirdPartySales, VoucherTypeCommon.CommissionOfThirdPartSales }.Contains(orminv.VType.VTCommon.Value))
                {
                    if (item.InvoiceDetailType == 1)
                        rt.Add(RecordTypeEnum.InvoiceDetailType_1);
                    else if (item.InvoiceDetailType == 2)
                        rt.Add(RecordTypeEnum.InvoiceDetailType_2);
                    else
                        continue;
                }

                foreach (var rtype in rt)
                {
                    // A null result means this record type produces nothing for the item. An
                    // unfinished result aborts the whole build: its errors are merged, and the
                    // rows collected so far are not returned.
                    var itemt = CreateInvoiceRow(rtype, item, null, orminv, conf, useMydataProvider);
                    if (itemt == null)
                        continue;
                    if (!itemt.Finished)
                    {
                        result.MergeItems(itemt);
                        return result;
                    }
                    foreach (var itemr in itemt.Object)
                    {
                        itemr.lineNumber = i;
                        items.Add(itemr);
                        i++;
                        itemr.Internal_InvoiceLineNumber = invline;
                    }
                }
                // Advanced once per processed item, however many rows that item produced.
                invline++;
            }

            result.Object = items.ToArray();
            return result;
        }



    }
}
