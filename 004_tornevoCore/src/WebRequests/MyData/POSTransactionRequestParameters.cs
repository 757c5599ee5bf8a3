/*
 * Request parameters for sending POS payment transactions, tagged myDATAtornevo_SendPayments and
 * wrapping a PosTransactionRequestBase as its Object.
 */
using tornevo.Core.Model.POS;
using tornevo.Core.ORM.Enums;
using tornevo.Core.ORM.Model;
using System;

namespace tornevo.Core.WebRequests.MyData
{
    public class POSTransactionRequestParameters : Other<PosTransactionRequestBase>
    {
        public POSTransactionRequestParameters() : base(InvRequestKind.myDATAtornevo_SendPayments) { }

        /// <summary>
        /// Chaining to this() sets the request kind and batch id before the payload is stored.
        /// </summary>
        public POSTransactionRequestParameters(PosTransactionRequestBase posRequestParams) : this()
        {
            Object = posRequestParams;
        }

        public string InvoiceGuid { get; set; }
        public int InvoiceCode { get; set; }
        public string UID { get; set; }
        public PaymentsNSPsEnum? PaymentsNSP { get; set; }

    }

}
