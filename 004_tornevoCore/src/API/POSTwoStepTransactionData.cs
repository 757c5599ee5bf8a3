/*
 * Holds a Viva POS session response together with the transaction request data of a two-step POS
 * transaction.
 */
using tornevo.Core.API.External.POS.Viva.Models;

namespace tornevo.Core.API
{
    public class POSTwoStepTransactionData
    {
        public POSTwoStepTransactionData() { }

        public SessionResponse POSResponse { get; set; }
        public VivaTransactionRequest POSData { get; set; }
    }
}
