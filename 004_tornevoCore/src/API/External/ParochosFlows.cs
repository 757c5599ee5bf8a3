using tornevo.Core.DataTypes;
using tornevo.Core.ORM.Model;
using tornevo.External.API.Parochos;
using tornevo.Core.API.mydata.Providers;
using tornevo.Core.WebRequests.Parochos;
using tornevo.Core.ORM.Model.Parochos;
using tornevo.Core.API.Utils.Serialization;

namespace tornevo.Core.API.External
{
    using tornevo.Core.API.External.Parochos;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    public class ParochosFlows
    {
        /// <summary>
        /// Card-terminal payments are those with type 7; zero or negative amounts are dropped, so
        /// refunds never appear here. An empty input gives an empty list.
        /// </summary>
        public static List<PaymentMethod> GetPOSPayments(List<PaymentMethod> paymentMethods)
        {
            var posPayments = paymentMethods
                 .Where(x => x.type == 7)
                 .Where(x => x.amount > 0)
                 .ToList();

            return posPayments;
        }

        public static async Task<ParochosResult<ParochosResponse>> SendInvoiceSynchronousPayment(ParochosInvoicingClient apiClient, TransmissionType transmission, InvoiceDoc invoiceDoc, string identifier, string externalSystemId, JsonSettings jSettings)
        {
            if (invoiceDoc.invoice.publishDetails != null)
            {
                if (invoiceDoc.invoice.publishType == PublishTypeEnum.B2G)
                {
                }
            }

            // The document is serialised with the supplied settings and echoed to the console
            // before sending, so the printed JSON is exactly what is transmitted.
            string invoiceData = invoiceDoc.JSON(null, jSettings);
            Utils.AnsiConsoleExt.AnsiConsoleExt.AnsiJSON(invoiceData);

            return await SendInvoiceSynchronousPayment(apiClient, transmission, invoiceData, identifier, externalSystemId);

        }

        /// <summary>
        /// Sends an Invoice to Parochos Cool in Sync Way.
        /// </summary>
        /// <param name="apiClient">The Configured <see cref="ParochosInvoicingClient"/> that will be used to send the data.</param>
        /// <param name="transmission">The kind of transmission to perform.</param>
        /// <param name="invoiceData">A JSON formatted string containing the <see cref="InvoiceDoc"/> to send.</param>
        /// <param name="identifier">Optional identifier of the transmission.</param>
        /// <param name="externalSystemId">Identifier of the document in the external system.</param>
        /// <returns>The result of the transmission.</returns>
        public static async Task<ParochosResult<ParochosResponse>> SendInvoiceSynchronousPayment(ParochosInvoicingClient apiClient, TransmissionType transmission, string invoiceData, string identifier, string externalSystemId)
        {
            // Sends an already-serialised invoice without attachments; the provider client's
            // result is returned unchanged.
            var result = new ParochosResult<ParochosResponse>();

            var sendInvoiceRequest = new InvoiceTransmissionRequest
            {
                externalSystemId = externalSystemId,
                Source = invoiceData,
                _TransmissionType = transmission,
                Attachments = null
            };

            // The request identifier is only overwritten when one is supplied, so a null keeps the
            // request's default.
            if (identifier != null)
                sendInvoiceRequest.Identifier = identifier;

            // Request logging is switched on for the shared client instance and stays on after
            // this call.
            apiClient.Logrequests = true;
            result = await apiClient.TransmitInvoice(sendInvoiceRequest);
            return result;
        }
    }
}
