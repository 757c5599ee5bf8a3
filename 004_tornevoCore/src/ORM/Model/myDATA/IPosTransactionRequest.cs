using System.Xml.Serialization;
using tornevo.Core.API.External;
using tornevo.Core.API.External.POS;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Serialization;
using tornevo.Core.DataTypes;
using tornevo.Core.Model.POS;
using tornevo.Core.ORM.Enums;
using tornevo.Core.ORM.Model;
using tornevo.Core.ProviderService.Interfaces;

namespace tornevo.Core.ORM.Model.myDATA;

public interface IPosTransactionRequest : IPosRequest
{
    decimal Amount { get; set; }

    /// <summary>
    /// This is the amount as text for the provider protocol, alongside the decimal Amount.
    /// </summary>
    string AmountEncoded { get; set; }

    /// <summary>
    ///     See <see cref="CurrencyType" /> for details.
    /// </summary>
    int CurrencyCode { get; set; }

    /// <summary>
    ///     The invoice number
    /// </summary>
    string? MerchantReference { get; set; }

    decimal? TipAmount { get; set; }

    string? TipAmountEncoded { get; set; }

    int? Installments { get; set; }

    bool IsPreAuth { get; set; }
    bool IsPreloaded { get; set; }
    int? PreloadedDuration { get; set; }

    IProviderData? ProviderData { get; set; }

    /// <summary>
    ///     Required by some payment providers to issue POS protocol documents and complete them.
    /// </summary>
    ISignatureData? SignatureData { get; set; }

    ProvidersInvoicingEnum InvoicingProvider { get; set; }

    /// <summary>
    /// This is the numeric value of the enum as text. For example, a member with value 3 gives "3".
    /// </summary>
    string InvoicingProviderId { get; }

    Dictionary<string, object?>? AdditionalParameters { get; set; }

    POSPaymentType? POSPaymentType { get; set; }
}
