/*
 * Builds the summary tax totals of a myDATA invoice document from its detail lines, and holds the
 * checks and the send path used before and during transmission. CreateTaxTotals walks every line,
 * uses PopulateTaxTotalList to sum each withheld, other-tax, fee, stamp-duty or deduction amount
 * into one total per tax type and category, and by default clears those amounts from the lines.
 * CheckForMissingTaxCategories finds lines whose amounts would fall into a category-zero group.
 * SendInvoiceInner sends one prepared invoice only when its preparation result finished, and
 * CheckSignBoxForMyDATA rejects voucher types that must go through the signbox.
 */
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.WebRequests;
using tornevo.Core.WebRequests.MyData;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;
using System.Xml.XPath;
using static tornevo.Core.API.APIClass;

namespace tornevo.Core.API
{
    public partial class Invoices : APIClass
    {
        /// <summary>
        /// Should be called after correcting all tax lines to the end. It will clear all tax markers in invoice lines
        /// </summary>
        /// <param name="invdoc"></param>
        /// <param name="keepTaxesInLines"></param>
        /// <returns></returns>

        public static Result<TaxTotalsType[]> CreateTaxTotals(AadeBookInvoiceType invdoc, ORM.Model.Invoice orminv, bool keepTaxesInLines = false)
        {
            // Keyed by tax type and category, so lines sharing both are summed into one total; for
            // example, fees of 2 and 2 in category 3 on lines netting 100 and 50 give one total
            // with taxAmount 4 and underlyingValue 150.
            var finaltaxes = new Dictionary<(TotalsTaxType taxtype, int taxcategory), TaxTotalsType>();
            var res = new Result<TaxTotalsType[]>();

            foreach (var line in invdoc.invoiceDetails)
            {
                // Only positive amounts are totalled and cleared; zero or negative amounts stay on
                // the line untouched.
                if (line.withheldAmount > 0)
                {
                    PopulateTaxTotalList(finaltaxes, TotalsTaxType.Withheld, line.withheldAmount, line.withheldPercentCategory, line.netValue);
                    if (!keepTaxesInLines)
                    {
                        line.withheldAmount = 0;
                        line.withheldAmountSpecified = false;
                        line.withheldPercentCategory = 0;
                        line.withheldPercentCategorySpecified = false;
                    }
                }
                if (line.otherTaxesAmount > 0)
                {
                    PopulateTaxTotalList(finaltaxes, TotalsTaxType.OtherTaxes, line.otherTaxesAmount, line.otherTaxesPercentCategory, line.netValue);
                    if (!keepTaxesInLines)
                    {
                        line.otherTaxesAmount = 0;
                        line.otherTaxesAmountSpecified = false;
                        line.otherTaxesPercentCategory = 0;
                        line.otherTaxesPercentCategorySpecified = false;
                    }
                }
                if (line.feesAmount > 0)
                {
                    PopulateTaxTotalList(finaltaxes, TotalsTaxType.Fees, line.feesAmount, line.feesPercentCategory, line.netValue);
                    if (!keepTaxesInLines)
                    {
                        line.feesAmount = 0;
                        line.feesAmountSpecified = false;
                        line.feesPercentCategory = 0;
                        line.feesPercentCategorySpecified = false;
                    }
                }
                if (line.stampDutyAmount > 0)
                {
                    PopulateTaxTotalList(finaltaxes, TotalsTaxType.StumpDuty, line.stampDutyAmount, line.stampDutyPercentCategory, line.netValue);
                    if (!keepTaxesInLines)
                    {
                        line.stampDutyAmount = 0;
                        line.stampDutyAmountSpecified = false;
                        line.stampDutyPercentCategory = 0;
                        line.stampDutyPercentCategorySpecified = false;
                    }
                }
                if (line.deductionsAmount > 0)
                {
                    // Deductions carry no category, so they always group under category 0 and
                    // their total never gets a taxCategory.
                    PopulateTaxTotalList(finaltaxes, TotalsTaxType.Deductions, line.deductionsAmount, 0, line.netValue);
                    if (!keepTaxesInLines)
                    {
                        line.deductionsAmount = 0;
                        line.deductionsAmountSpecified = false;
                    }
                }
            }
            res.Object = finaltaxes.Select(x => x.Value).ToArray();
            // Ids start at 1 and follow the order in which the dictionary yields its totals.
            sbyte counter = 1;
            foreach (var item in res.Object)
            {
                item.id = counter++;
            }

            return res;
        }

        private static void PopulateTaxTotalList(Dictionary<(TotalsTaxType taxtype, int taxcategory), TaxTotalsType> taxtotalslist, TotalsTaxType taxtype, decimal taxamount, int taxcategory, decimal netValue)
        {
            var ttype = (taxtype, taxcategory);
            // The first amount for a key creates its total, which sets only the tax type; later
            // amounts add to it.
            if (!taxtotalslist.ContainsKey(ttype))
                taxtotalslist.Add(ttype, new TaxTotalsType { taxType = (sbyte)taxtype });

            taxtotalslist[ttype].taxAmount += taxamount;
            taxtotalslist[ttype].underlyingValue += netValue;
            // A zero category leaves taxCategory unset; since the category is part of the key, a
            // nonzero value always matches the key.
            if (taxcategory != 0)
                taxtotalslist[ttype].taxCategory = (sbyte)taxcategory;
        }

        /// <summary>
        /// True when any line has a positive withheld, other-tax, fee or stamp-duty amount but
        /// category 0, which CreateTaxTotals would group with no category set. Deductions are not
        /// checked because they have no category field.
        /// </summary>
        private static bool CheckForMissingTaxCategories(AadeBookInvoiceType inv)
        {
            return inv.invoiceDetails.Any(x =>
                            (x.withheldAmount > 0 && x.withheldPercentCategory == 0) ||
                            (x.otherTaxesAmount > 0 && x.otherTaxesPercentCategory == 0) ||
                            (x.feesAmount > 0 && x.feesPercentCategory == 0) ||
                            (x.stampDutyAmount > 0 && x.stampDutyPercentCategory == 0));

        }

        public static async Task<Result<InvoiceSigning[]>> SendInvoiceInner<T>(Provider<T> provider, Result<InvoicesDocDataObject> res_mydata_invdoc, TransmissionTypes? requestType, MyDATAProviders useMydataProvider) where T : ORM.Model.Invoice, new()
        {
            MyDataResultCommon<InvoiceSigning[]> res_mydata_send = new MyDataResultCommon<InvoiceSigning[]>(null);
            // When preparation did not finish, its messages are merged into the returned result
            // and the first error is shown, and nothing is sent.
            if (!res_mydata_invdoc.Finished)
            {
                res_mydata_send.Merge(res_mydata_invdoc);
                Out.ShowDialog(res_mydata_invdoc.GetFirstError);
                return res_mydata_send;
            }

            // The single invoice and its document are wrapped in one-element lists so the batch
            // SendInvoices call can be reused.
            Result<InvoiceSigning[]> res_mydata_sent = await SendInvoices(new List<T> { provider.Object }, new List<InvoicesDocDataObject> { res_mydata_invdoc.Object }, requestType, useMydataProvider);
            return res_mydata_sent;
        }

        private static Result ValidateRecordWithSignBox<T>(Provider<T> provider) where T : ORM.Model.Invoice, new()
        {
            // The provider's own result is passed to Check with the sign-box date check and then
            // returned.
            var ret = provider.Result;
            if (!ret.Check(CheckInvoiceDateForSignBox(provider)))
                return ret;

            return ret;
        }

        /// <summary>
        /// Use for pre-flight checking before sending to myData to skip the new record saving.
        /// </summary>
        /// <param name="inv"></param>
        /// <returns></returns>
        public static ResultItem CheckSignBoxForMyDATA(ORM.Model.Invoice inv)
        {
            // An error is returned only when all three hold: the voucher type does not allow
            // retail sending through the API, it requires signing, and its retail type is 2.
            if (!inv.GetVoucherType().RetailAllowMyDataFromAPI && inv.VType.VoucherRequiresSigning() && inv.GetVoucherType().vtyp_retailtype == 2)
            {
                return new ResultItem("Cannot send to myDATA, use signbox instead");
            }

            // Null means no objection, so callers can go on to send.
            return null;
        }
    }
}
