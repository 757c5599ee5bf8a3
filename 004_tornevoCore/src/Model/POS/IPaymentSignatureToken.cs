/*
 * Read-only payment token: optional provider, timestamp with offset, signature, its clear text,
 * and amount.
 */
using tornevo.Core.API.External;
using System;

namespace tornevo.Core.Model.POS;
  
public interface IPaymentSignatureToken
{
    ProvidersInvoicingEnum? Provider { get; }
    DateTimeOffset Timestamp { get; }
    string Signature { get; }
    string SignatureClearText { get; }
    decimal Amount { get; }
}
