/*
 * Converts an ORM invoice into the Swagger-model Invoice sent to the provider.
 * CreateProviderDocument reads the header fields and builds the customer and issuer parties
 * through GetPartyFromIndividual. It maps each item to an InvoiceItem, and PopulateExtraAmounts
 * and PopulateClassificationValues then adjust that line. Payments are mapped in a way that
 * depends on the transmission type, and a related invoice mark is resolved. The invoice is then
 * constructed, and its template, time zone and language settings are filled from configuration and
 * report storage.
 */
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.PersistentData;
using System;
using System.Collections.Generic;
using System.Linq;
using tornevo.Core.ProviderService;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Utility methods
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Read once when the type initializes, then passed to CalculateExtraAmounts for every item
        /// converted.
        /// </summary>
        static string appversion = tornevo.Core.Configuration.PublishVersion;

        /// <summary>
        /// Generates document (with dependencies) for the provider
        /// </summary>
        /// <param name="invorm"></param>
        /// <returns></returns>
        public static Invoice CreateProviderDocument(tornevo.Core.ORM.Model.Invoice invorm, Individual owner, NotifySendMethod notifysendMethod, TransmissionTypes transmissionType, InvRequestKind requestKind, bool vatPaymentSuspension = false)
        {
            // Must be set: the Invoice constructor call below reads invoiceType.Value, which
            // throws InvalidOperationException when it is null.
            tornevo.Core.ORM.Model.myDATA.InvoiceType? invoiceType = invorm.InvoiceTypeMyData;
            string intCode = invorm.IntCode;
            DateTime? date = invorm.Date;
            // Keeps only the date part and marks it as UTC without shifting the clock. A local
            // 17:45 becomes 00:00 of the same calendar day, tagged Utc.
            DateTime? dispatchDate = (invorm.DispatchDate == null ? null : (DateTime?)DateTime.SpecifyKind(invorm.DispatchDate.Value.Date, DateTimeKind.Utc));
            string markR = invorm.SeriesMyDATA;
            bool selfPricing = invorm.SelfPricing;
            // The converted send method is given only to the customer party. The issuer party is
            // built with a null send method.
            Party.SendMethodEnum sendMethod = FromNotifySendMethod(notifysendMethod);
            Party customer = null;
            // The customer is only built when the voucher type shows one; otherwise it stays null.
            // GetPartyFromIndividual reads the individual's properties directly, so CustomerFK
            // must be non-null in this branch.
            if (invorm.GetVoucherType().ShowCustomer)
            {
                Individual cust = invorm.CustomerFK;
                customer = GetPartyFromIndividual(cust, sendMethod);
            }

            Party issuer = null;
            // A null owner leaves the issuer null rather than failing.
            if (owner != null)
            {
                issuer = GetPartyFromIndividual(owner, null);
            }

            // ToList forces the projection, so every ORM item is mutated by CalculateExtraAmounts
            // during this step.
            List<InvoiceItem> lineItems = invorm.Items.Select(x =>
            {
                // Runs before the item's amount fields are read as constructor arguments, so those
                // arguments see whatever this call computes.
                x.CalculateExtraAmounts(appversion);
                InvoiceItem ILine = new InvoiceItem
                (
                x.Tax,
                x.UnitValue,
                x.Quantity,
                x.Discount,
                x.ItemFK.CodeName,
                x.UseTaxCategory,
                x.VatExemptionCategoryMyData == null ? null : x.VatExemptionCategoryMyData.MyDataCodeInt,
                x.FeesPercentCategoryMyData == null ? null : x.FeesPercentCategoryMyData.MyDataCodeInt,
                x.OtherTaxesPercentCategoryMyData == null ? null : x.OtherTaxesPercentCategoryMyData.MyDataCodeInt,
                x.WithheldPercentCategoryMyData == null ? null : x.WithheldPercentCategoryMyData.MyDataCodeInt,
                x.StampDutyPercentCategoryMyData == null ? null : x.StampDutyPercentCategoryMyData.MyDataCodeInt,
                x.UnitMeasMyData == null ? null : x.UnitMeasMyData.MyDataCodeInt,
                x.Description,
                x.WithheldAmount,
                x.FeesAmount,
                x.FeesVatAmount,
                x.OtherTaxesAmount,
                x.OtherTaxesVatAmount,
                x.StampDutyAmount,
                x.ExtraAmountTotalVat,
                x.DeductionsAmount,
                null,
                null,
                x.DiscountOption,
                true == x.NOT_VAT_195 ? true : null
                );
                // These two calls need the constructed line, so they run after it is created and
                // before it is returned.
                PopulateExtraAmounts(x, ILine);
                PopulateClassificationValues(invorm, x, ILine);
                // Only a user-defined unit of measurement contributes a custom title and quantity.
                // Built-in units pass just their myDATA code through the constructor.
                if (x.UnitMeasMyData is UserLOVValues_UnitMeasurement unitMeasurement)
                {
                    ILine.OtherMeasurementUnitTitle = unitMeasurement.Caption;
                    ILine.OtherMeasurementUnitQuantity = unitMeasurement.Quantity;
                }
                return ILine;
            }).ToList();


            // populate payment details
            List<InvoicePayment> paymentDetails = invorm.Payments?.Select(x =>
            {
                // When invorm.Payments is null, the ?. makes paymentDetails null instead of an
                // empty list. This mapped method is used only by the else branch.
                InvoicePayment.PaymentMethodEnum originalMethod = tornevo.Core.API.Invoices.GetPaymentMethod(x.PaymentMethod);
                // For SubmitPayments, every payment is sent as CREDITCARD whatever its stored
                // method. It also carries the transaction id, invoice mark, notes and tip.
                if (transmissionType == TransmissionTypes.SubmitPayments)
                {
                    SubmitPayments.InvoicePayment r = new(x.Amount,
                                                           InvoicePayment.PaymentMethodEnum.CREDITCARD,
                                                           x.TerminalId,
                                                           x.ProviderSignature,
                                                           x.TransactionId,
                                                           x.InvoiceMARK,
                                                           x.Notes,
                                                           x.TipAmount
                                                           );
                    return r;
                }
                else
                {
                    // Other transmission types keep the mapped payment method but send only the
                    // amount, terminal id and provider signature.
                    InvoicePayment r = new(x.Amount,
                                            originalMethod,
                                            x.TerminalId,
                                            x.ProviderSignature
                                            );
                    return r;

                }
            }).ToList();

            // No special category is ever chosen here; every document is sent with None.
            Invoice.SpecialCategoryEnum special = Invoice.SpecialCategoryEnum.None;

            // A credit invoice takes the myDATA mark of the invoice it was issued against. The ?.
            // gives null when there is no such initial invoice.
            string foreignMark = invorm.IsCredit ? invorm.InitialOfThis?.MarkmyData : null;

            // Fallback only when the credit lookup produced nothing. It uses the first transform
            // relation whose Type2 is APYTPY_ESAETA, and only when that relation's initial invoice
            // has a mark.
            if (foreignMark == null)
            {
                string mark = invorm.TransformRelations.FirstOrDefault(x => x.Type2 == RelationInvoiceEnum.APYTPY_ESAETA).Initial?.MarkmyData;
                if (mark != null)
                    foreignMark = mark;
            }

            // The template form and header come from the currently selected reports and are cast
            // to their enums; they are null when the report storage or selection is missing. Time
            // zone and language come from static configuration.
            Invoice orderInvoice = new Invoice
                                                (lineItems,
                                                invoiceType.Value,
                                                intCode,
                                                date,
                                                markR,
                                                customer,
                                                issuer,
                                                paymentDetails,
                                                special,
                                                selfPricing,
                                                vatPaymentSuspension,
                                                transmissionType,
                                                invorm.ObstructionCause,
                                                invorm.IsNotDeliveryNote,
                                                invorm.GetShippingPurposeByMydataCode()?.Name,
                                                dispatchDate,
                                                invorm.DispatchCountryCode,
                                                foreignMark
                                                )
                                            {
                                                InvoiceTimeZoneId = tornevo.Core.Configuration.default_timezoneid,
                                                InvoiceTemplateForm = (InvoiceFormEnum?)ReportsApi.reportStorage?.GetSelectedReport(ReportTypeEnum.Invoice)?.Code ?? null,
                                                InvoiceTemplateHeader = (InvoiceHeaderEnum?)ReportsApi.reportStorage?.GetSelectedReport(ReportTypeEnum.Header)?.Code ?? null,
                                                InvoiceTemplateLanguage = tornevo.Core.Configuration2.Language,
                                                InvoiceNotes = invorm.Notes
                                            };



            // COUNTRY dispatch
            if (invorm.OtherCountryVAT_IsEligible)
                if (invorm.VATCountry?.GetCountryType(true) is { } countryType)
                    orderInvoice.DispatchCountryISO3166_2 = countryType;


            // A user-defined shipping purpose also sends its caption as the title of the other
            // move purpose.
            if (invorm.MovePurposeMyData is UserLOVValues_ShippingPurpose purp)
                orderInvoice.OtherMovePurposeTitle = purp.Caption;

            return orderInvoice;
        }


        /// <summary>
        /// Retrieves provider party/customer party from individual ormodel
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static Party GetPartyFromIndividual(Individual c, Party.SendMethodEnum? sendMethod)
        {
            // The out target for Enum.TryParse below.
            Party.CountryISO31662Enum translation;
            // Retail customers always get NONE. For other customers, the stored country is parsed
            // ignoring case, "GR" is used when it is null, and NONE is used when parsing fails.
            var key = !c.IsRetailCustomer && Enum.TryParse(c.GetCountryISO3166_2?.ToString() ?? "GR", true, out translation)
                ? translation
                : Party.CountryISO31662Enum.NONE;

            // A null, empty or whitespace AFM is replaced by nine zeros. The individual's Notes
            // are sent as notesGDPR.
            return new Party(aFM: (string.IsNullOrWhiteSpace(c.AFM) ? "000000000" : c.AFM),
                             countryISO31662: key,
                             isRetailCustomer: c.IsRetailCustomer,
                             firstName: c.FirstName,
                             lastName: c.LastName,
                             name: c.Name,
                             commercialTitle: c.CommercialTitle,
                             branchId: c.BranchId,
                             sendMethod: sendMethod,
                             countryCode: c.CountryCode,
                             address: c.Address,
                             phone1: c.Phone1,
                             phone2: c.Phone2,
                             phone3: c.Phone3,
                             area: c.Area,
                             postalCode: c.PostalCode,
                             email: c.Email,
                             shippingAddress: c.ShippingAddress,
                             shippingArea: c.ShippingArea,
                             shippingPostalCode: c.ShippingPostalCode,
                             shippingCountry: c.ShippingCountry,
                             dispatchCountryCode: c.DispatchCountryCode,
                             notesGDPR: c.Notes,
                             occupation: c.Occupation
                             );

        }

        /// <summary>
        /// Populates simple classification (which should work in merchants that do not specify classification as in myDATA)
        /// </summary>
        /// <param name="orminv"></param>
        /// <param name="ormitem"></param>
        /// <param name="line"></param>
        private static void PopulateClassificationValues(tornevo.Core.ORM.Model.Invoice orminv, tornevo.Core.ORM.Model.InvoiceItem ormitem, IO.Swagger.Model.InvoiceItem line)
        {
            // A fresh classification object is filled by SetDefaultIncomeClassification. It is
            // limited to the income classification pairs allowed for the invoice type, which is
            // resolved for the Provider_Welnevex provider.
            IncomeClassificationType classSimple = new();
            var mType = Invoices.GetInvoiceTypeForClassification(orminv, MyDATAProviders.Provider_Welnevex);
            // mType.Value throws when no invoice type could be resolved for classification.
            var allowedPairs = ObjectLists_MyData.GetAllowedIncomeClassificationPairs(mType.Value);
            Invoices.SetDefaultIncomeClassification(ormitem, orminv, classSimple, allowedPairs);

            // The category is always written out as text. The type uses ?. so a missing
            // classification type becomes null on the line.
            line.ClassificationCategory = classSimple.classificationCategory.ToString();
            line.ClassificationType = classSimple.classificationType?.ToString();
        }

        /// <summary>
        /// Convert inner enum
        /// </summary>
        /// <param name="notifysendMethod"></param>
        /// <returns></returns>
        private static Party.SendMethodEnum FromNotifySendMethod(NotifySendMethod notifysendMethod)
        {
            // Four values map one-to-one. Any other NotifySendMethod falls back to Email, the same
            // as the explicit Email case.
            if (notifysendMethod == NotifySendMethod.Email) return Party.SendMethodEnum.Email;
            if (notifysendMethod == NotifySendMethod.Snailmail) return Party.SendMethodEnum.Snailmail;
            if (notifysendMethod == NotifySendMethod.Hybrid) return Party.SendMethodEnum.Hybrid;
            if (notifysendMethod == NotifySendMethod.Archive) return Party.SendMethodEnum.Archive;
            return Party.SendMethodEnum.Email;
        }

        /// <summary>
        /// Some extra amounts should not be computed because they have been set directly by tornevo
        /// </summary>
        /// <param name="lineorm"></param>
        /// <param name="line"></param>
        private static void PopulateExtraAmounts(tornevo.Core.ORM.Model.InvoiceItem lineorm, IO.Swagger.Model.InvoiceItem line)
        {
            // The property pattern matches only a non-null category whose ValueDecimal is null;
            // the stored ORM amount is then copied onto the line. A null category, or one with a
            // decimal value, leaves the line's amount as the constructor set it.
            if (lineorm.OtherTaxesPercentCategoryMyData is { ValueDecimal: null })
                line.OtherTaxesAmount = lineorm.OtherTaxesAmount;
            if (lineorm.WithheldPercentCategoryMyData is { ValueDecimal: null })
                line.WithheldAmount = lineorm.WithheldAmount;
            if (lineorm.FeesPercentCategoryMyData is { ValueDecimal: null })
                line.FeesAmount = lineorm.FeesAmount;
            if (lineorm.StampDutyPercentCategoryMyData is { ValueDecimal: null })
                line.StampDutyAmount = lineorm.StampDutyAmount;
        }
    }
}
