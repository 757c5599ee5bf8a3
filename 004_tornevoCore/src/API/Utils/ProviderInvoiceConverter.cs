/*
 * Converts one invoice from the myDATA model into a ProviderService.Invoice of the tornevo ORM and
 * returns it inside a Result. CreateInvoiceORM copies the header, counterpart, issuer, summary and
 * payment data, and uses MapCustomer to build Individual records for the parties. Rows go through
 * MapInvoiceRow, which resolves tax, unit and category codes through ObjectLists_MyData lookups.
 * Each row is then totalled and checked by InvoiceItems, and the first failing check ends the
 * conversion with no invoice attached.
 */
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.PersistentData;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;


namespace tornevo.Core.API.Utils
{
    // Core helper: Convert myDATA ORM to tornevo ORM
    internal class ProviderInvoiceConverter
    {
        /// <summary>
        /// Returns errors without an invoice when the document or its header is null. setCustomerFK
        /// only controls whether a separate Individual is attached as CustomerFK; the flat customer
        /// fields and the Owner are filled either way.
        /// </summary>
        public static async Task<Result<ProviderService.Invoice>> CreateInvoiceORM(AadeBookInvoiceType invdoc, bool setCustomerFK)
        {
            EntityType entityType;
            var r = new Result<ProviderService.Invoice>();
            if (invdoc == null)
            {
                r.AddError("invdoc cannot be null");
                return r;
            }
            if (invdoc.invoiceHeader == null)
            {
                r.AddError("invoiceHeader is missing");
                return r;
            }
            var inv = new ProviderService.Invoice();
            var header = invdoc.invoiceHeader;
            inv.InvoiceType = header.invoiceType;
            inv.UidmyData = invdoc.uid;
            // A mark is copied only when it is specified and positive, and it is stored as its
            // string form, so a zero or unspecified mark leaves MarkmyData unset. The cancellation
            // mark below follows the same rule.
            if (invdoc.markSpecified && invdoc.mark > 0)
                inv.MarkmyData = invdoc.mark.ToString();

            if (invdoc.cancelledByMarkSpecified && invdoc.cancelledByMark > 0)
                inv.CancellationMark = invdoc.cancelledByMark.ToString();
            inv.InternalCode = header.aa;
            inv.Date = header.issueDate;
            inv.SeriesNum = header.series;
            inv.SelfPricing = header.selfPricing;

            // The numeric variation type is cast directly to TransmittedByRecipient; a zero or
            // negative value leaves DeviationType unset.
            if (header.invoiceVariationType > 0)
                inv.DeviationType = (TransmittedByRecipient)header.invoiceVariationType;

            // Optional deviation / shipping
            if (header.movePurposeSpecified && header.movePurpose > 0)
                inv.ShippingPurpose = header.movePurpose;
            // The dispatch date is taken only when the header explicitly flags a delivery note.
            if (header.isDeliveryNoteSpecified && header.isDeliveryNote)
                inv.DispatchDate = header.dispatchDate;

            // Customer mapping
            var cp = invdoc.counterpart;
            if (cp != null)
            {
                inv.customername = cp.name;
                inv.CustomerAFM = cp.vatNumber;
                inv.CustomerBranchId = cp.branch;

                var addr = cp.address;
                if (addr != null)
                {
                    // Joins street and number with a space and skips null or empty parts. Street
                    // "Main" with number "5" gives "Main 5", a missing number gives "Main", and
                    // both missing give an empty string.
                    inv.CustomerAddress = string.Join(" ",
                        new[] { addr.street, addr.number }
                        .Where(s => !string.IsNullOrEmpty(s)));
                    inv.CustomerArea = addr.city;
                    inv.CustomerPostalCode = addr.postalCode;
                }

                // Create Individual object for customer with full address
                if (setCustomerFK)
                {
                    var customer = MapCustomer(cp);
                    if (customer != null)
                        inv.CustomerFK = customer;
                }
            }

            var iss = invdoc.issuer;
            if (iss != null)
            {
                // The issuer becomes Owner whenever it is present, regardless of setCustomerFK.
                inv.Owner = MapCustomer(iss);
            }

            //Other entity data
            if (invdoc.invoiceHeader.otherCorrelatedEntities != null && (entityType = invdoc.invoiceHeader.otherCorrelatedEntities.FirstOrDefault())!=null)
            {
                var entityTypeType = entityType.type;
                var otherEntityType = MapCustomer(entityType.entityData);
                if (otherEntityType != null)
                {                    
                    // Type codes outside 1 to 6 map to null, so the entity is still attached but
                    // has no EntityType.
                    otherEntityType.EntityType = ToEntityTypeEnum(entityTypeType);
                    inv.OtherEntityFK = otherEntityType;
                }
            }

            //Summaries

            var summary = invdoc.invoiceSummary;
            if (summary != null)
            {
                inv.TotalNet = summary.totalNetValue;
                inv.TotalTax = summary.totalVatAmount;
                inv.TotalWithheldAmount = summary.totalWithheldAmount;
                inv.TotalFeesAmount = summary.totalFeesAmount;
                inv.TotalStampDutyAmount = summary.totalStampDutyAmount;
                inv.TotalOtherTaxesAmount = summary.totalOtherTaxesAmount;
                inv.TotalDeductionsAmount = summary.totalDeductionsAmount;
                inv.TotalAfterDTax = summary.totalGrossValue;
                // The before-tax total adds the withheld amount back onto the gross value: gross
                // 124.00 with 20.00 withheld gives 144.00. Without a summary, all totals keep
                // their defaults.
                inv.TotalBeforeDtax = summary.totalGrossValue + summary.totalWithheldAmount;
            }
            // Items
            inv.Items = invdoc.invoiceDetails?.Select(MapInvoiceRow).ToList() ?? new List<InvoiceItem>();

            // Each item is totalled before CheckExtraAmounts sees it together with the whole
            // invoice. The first item whose check fails returns r after r.Check has taken in that
            // result; Object is never set and payments are never mapped.
            foreach (var invItemORM in inv.Items)
            {
                //Original calc
                InvoiceItems.CalculateTotalAmount(invItemORM);
                var resCheckExtraAmounts = InvoiceItems.CheckExtraAmounts(invItemORM, inv);
                if (r.Check(resCheckExtraAmounts).HasErrors)
                    return r;
            }

            // Payments
            inv.Payments = invdoc.paymentMethods?.Select(MapPaymentMethod).ToList() ?? new List<InvoicePayment>();            
            r.Object = inv;
            return r;
        }

        /// <summary>
        /// Translates the correlated entity's numeric type into EntityTypeEnum; any code not listed
        /// gives null.
        /// </summary>
        private static EntityTypeEnum? ToEntityTypeEnum(int entityTypeType) =>
            entityTypeType switch
            {
                1 => EntityTypeEnum.TaxRepresentative,
                2 => EntityTypeEnum.Intermediary,
                3 => EntityTypeEnum.Carrier,
                4 => EntityTypeEnum.RecipientOfSender,
                5 => EntityTypeEnum.Sender,
                6 => EntityTypeEnum.OtherRelatedEntities,
                _ => null
            };

        /// <summary>
        /// Builds a new Individual on each call, so the counterpart, issuer and correlated entity
        /// never share an instance. Unlike the invoice's flat customer fields, it also carries the
        /// country code.
        /// </summary>
        private static Individual MapCustomer(PartyType cp)
        {
            var customer = new Individual
            {
                AFM = cp.vatNumber,
                BranchId = cp.branch,
                Name = cp.name,
                CountryISO3166_2 = cp.country
            };
            var addr = cp.address;
            if (addr != null)
            {
                customer.Address = string.Join(" ", new[] { addr.street, addr.number }
                    .Where(s => !string.IsNullOrEmpty(s)));
                customer.Area = addr.city;
                customer.PostalCode = addr.postalCode;
            }
            return customer;
        }

        private static InvoiceItem MapInvoiceRow(InvoiceRowType row)
        {
            // An unspecified quantity becomes 0, and Total is net plus VAT, so 100.00 net and
            // 24.00 VAT give 124.00. IsNegativeValue is 1 only when recType is specified and
            // equals 7, otherwise 0. Tax comes from the TaxCategory list entry for the row's VAT
            // category. If that lookup or its value is null, the VAT-to-net ratio is used instead:
            // 24.00 / 100.00 gives 0.24, and a zero net gives 0 rather than dividing.
            var item = new InvoiceItem
            {
                Description = row.itemDescr,
                Quantity = row.quantitySpecified ? row.quantity : 0m,
                Net = row.netValue,
                VatAmount = row.vatAmount,
                Total = row.netValue + row.vatAmount,
                IsNegativeValue = row.recTypeSpecified && row.recType == 7 ? 1 : 0,
                ItemFK = new Item { CodeName = row.itemDescr },
                Tax = ObjectLists_MyData.GetFromMydata(MyDataListTypesEnum.TaxCategory, row.vatCategory.ToString())?.ValueDecimal
                            ?? (row.netValue != 0 ? row.vatAmount / row.netValue : 0),
            };
            // Each optional amount below is copied only when it is specified and non-zero, and
            // each category code only when it is specified and positive. Category codes are
            // translated through the matching ObjectLists_MyData list, and a missing list entry
            // leaves the code null.
            if (row.vatExemptionCategorySpecified && row.vatExemptionCategory > 0)
                item.VatExemptionCategoryCode = row.vatExemptionCategory;
            if (row.measurementUnitSpecified && row.measurementUnit > 0)
                item.UnitMeasurementCode = ObjectLists_MyData.GetFromMydata(MyDataListTypesEnum.MeasurementUnit, row.measurementUnit.ToString())?.ORMCode;
            if (row.withheldAmountSpecified && row.withheldAmount != 0)
                item.WithheldAmount = row.withheldAmount;
            if (row.withheldPercentCategorySpecified && row.withheldPercentCategory > 0)
                item.WithheldPercentCategoryCode = ObjectLists_MyData.GetFromMydata(MyDataListTypesEnum.Withheld, row.withheldPercentCategory.ToString())?.ORMCode;
            if (row.feesAmountSpecified && row.feesAmount != 0)
                item.FeesAmount = row.feesAmount;
            if (row.feesPercentCategorySpecified && row.feesPercentCategory > 0)
                item.FeesPercentCategoryCode = ObjectLists_MyData.GetFromMydata(MyDataListTypesEnum.Fees, row.feesPercentCategory.ToString())?.ORMCode;
            if (row.stampDutyAmountSpecified && row.stampDutyAmount != 0)
                item.StampDutyAmount = row.stampDutyAmount;
            if (row.stampDutyPercentCategorySpecified && row.stampDutyPercentCategory > 0)
                item.StampDutyPercentCategoryCode = ObjectLists_MyData.GetFromMydata(MyDataListTypesEnum.StampDuty, row.stampDutyPercentCategory.ToString())?.ORMCode;
            if (row.otherTaxesAmountSpecified && row.otherTaxesAmount != 0)
                item.OtherTaxesAmount = row.otherTaxesAmount;
            if (row.otherTaxesPercentCategorySpecified && row.otherTaxesPercentCategory > 0)
                item.OtherTaxesPercentCategoryCode = ObjectLists_MyData.GetFromMydata(MyDataListTypesEnum.OtherTaxes, row.otherTaxesPercentCategory.ToString())?.ORMCode;
            if (row.deductionsAmountSpecified && row.deductionsAmount != 0)
                item.DeductionsAmount = row.deductionsAmount;
            return item;
        }

        /// <summary>
        /// Casts the numeric payment type directly to PaymentTypesEnum without a range check, so an
        /// unknown code becomes an unnamed enum value.
        /// </summary>
        private static InvoicePayment MapPaymentMethod(PaymentMethodDetailType pm) => new InvoicePayment
        {
            Amount = pm.amount,
            PaymentMethod = (PaymentTypesEnum)pm.type,
        };
    }
}
