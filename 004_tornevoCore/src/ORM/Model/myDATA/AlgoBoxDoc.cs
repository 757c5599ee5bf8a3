/*
 * Builds and signs myDATA invoice documents. CreateInvoiceDoc copies an Invoice from a Provider
 * into a new Doc: receiver, details, lines, payments, card payments, payment methods and footer.
 * SendInvoice and SendInvoicePOS then hand that Doc to Configuration2.ActiveSignBox. Each returns
 * the same Doc instance with the signing outcome.
 */
using System;
using System.Linq;
using System.Security.Principal;
using System.Text.Json;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using tornevo.Core.API;
using tornevo.Core.API.Utils.Serialization;
using static tornevo.Core.Configuration;
using tornevo.Core.Model.POS;
using tornevo.Core.ORM.Model.Parochos;
using tornevo.Core.SignBox;

using static tornevo.Core.PersistentData.ObjectLists_MyData;


namespace tornevo.Core.ORM.Model.myDATA;

public class AlgoBoxDoc
{
    [JsonIgnoreSerialization]
    private JsonSettings JsonSettings { get; set; }
    public AlgoBoxDoc()
    {
    }
    public Doc Doc { get; set; }
    /// <summary>
    /// Runs the active sign box's SignInvoice through Out.InvokeBoxCommand and returns its raw
    /// result next to the unchanged doc argument.
    /// </summary>
    internal (Object Result, Doc Doc) SendInvoice(Doc doc, Invoice invorm)
    {
        var result = Out.InvokeBoxCommand(arg1 =>
        {
            // Run the actual sign code
            return Configuration2.ActiveSignBox.SignInvoice(doc, invorm);
        }, null);

        return (result, doc);
    }


    internal Result<Doc> CreateInvoiceDoc<T>(Provider<T> provider, AadeBookInvoiceType invdoc, string next_intcode, MyDATAProviders useMydataProvider, TransmissionTypes requestType, CompleteInvoiceOrToken reqForToken = CompleteInvoiceOrToken.IssueInvoice) where T : Invoice, new()
    {
        T inv = provider.Object;

        Result<Doc> result1 = new();
        {
            Doc doc = new();
            doc.RequestType = requestType;
            // RequestType is assigned first, so GetInvTypeExt runs against a Doc that already has
            // its request type. The value is passed to AddOnCreditPayment later on.
            var docInvType = doc.GetInvTypeExt();

            doc.ReceiverHeader = new ReceiverHeader(inv.CustomerFK);
            doc.InvoiceDetails = new InvoiceDetails(inv, next_intcode, reqForToken);
            doc.TransactionLines = inv.Items?.Select((item, lineno) => new TransactionLine(item, lineno, inv, useMydataProvider)).ToList();
            doc.Payments = inv.Payments?.Select((pay, lineno) => new Payment(pay, lineno, inv, doc.RequestType)).ToList();
            doc.CardPayments = InvoiceCardPayment.GetCardPayments(inv.Payments).ToList();
            // Payment methods from an existing AadeBookInvoiceType take precedence. Otherwise they
            // are computed from the invoice, and a result that is unfinished or has a null Object
            // leaves paymentMethods unset.
            if (invdoc != null)
                doc.paymentMethods = invdoc.paymentMethods.SelectToList(x => new PaymentMethod(x));
            else if (inv != null) {
                Result<PaymentMethodDetailType[]> result = Invoices.CreatePaymentMethods(inv);
                if (result.Finished && result.Object != null)
                    doc.paymentMethods = result.Object.SelectToList(x => new PaymentMethod(x));
            }
            // Runs after paymentMethods is filled, so it sees the final payment method list.
            doc.AddOnCreditPayment(docInvType);
            doc.InvoiceFooter = new InvoiceFooter(inv);

            result1.Object = doc;
        }
        return result1;
    }

    public async Task<Result<((string SELF, string CR)? transactionId, Doc Doc)>> SendInvoicePOS(Doc doc, Invoice invorm, POSTerminal posTerminal, TransmissionTypes requestType)
    {
        Result<((string SELF, string CR)? transactionId, Doc Doc)> r = new();

        var signbox = Configuration2.ActiveSignBox;
        // With no active sign box, the result comes back with no errors and a default Object.
        if (signbox != null)
        {
            var sign_result = await signbox.SignInvoicePOS(doc, invorm, posTerminal, requestType);

            // Check merges the sign box errors into r. On failure they are shown and Object stays
            // default; on success Object pairs the transaction ids with the doc.
            if (r.Check(sign_result).HasErrors)
                r.CheckAndShow(false);
            else
                r.Object = (sign_result.Object, doc);
        }

        return r;
    }

}
