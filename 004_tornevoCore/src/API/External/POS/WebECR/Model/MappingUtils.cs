/*
 * Converts a web ECR transaction intent response into the session response used elsewhere, through
 * an extension method that copies fields one by one and keeps the original response in Details.
 */
using System;
using tornevo.Core.External.POS;
using Tlk.API.Licensing.Utils;

namespace tornevo.Core.API.External.POS.WebECR.Model
{
    public static class MappingUtils
    {
        public static WebECRSessionResponse MapFromTransactionResponse(this WebECRTransactionIntentResponse transResp)
        {
            // A null input throws ArgumentNullException rather than producing an empty session.
            if (transResp == null)
            {
                throw new ArgumentNullException(nameof(transResp));
            }
            // DateTime.Parse throws if Timestamp is null or not a recognisable date, so such a
            // response cannot be mapped. A null CurrencyCode stays null. A missing TipAmount
            // becomes 0, and the int cast drops any fractional part.
            return new WebECRSessionResponse(transResp.RequestId, DateTime.Parse(transResp.Timestamp))
            {
                CurrencyCode = transResp.CurrencyCode?.ToString(),
                RequestId = transResp.RequestId,
                IsSuccessful = transResp.IsSuccessful,
                AadeProviderTransactionId = transResp.AadeProviderTransactionId,
                AadeECRTokenTransactionId = transResp.AadeECRTokenTransactionId,
                AuthorizedAmount = transResp.Amount,
                Status = transResp.GetStatus(),
                SourceCode = transResp.Terminal,
                AdditionalParameters = transResp.AdditionalParameters,
                AuthorizationCode = transResp.AuthorizationCode,
                MaskedPan = transResp.MaskedPan,
                TransactionDateTime = transResp.TransactionDateTime,
                Message = transResp.Message,
                TransactionTypeId = (int)transResp.TransactionType,
                TipAmount = (int)(transResp.TipAmount ?? 0),
                Details = transResp
            };
        }
    }

}
