/*
 * Defines the abstract base that each invoicing provider subclasses to request payment signatures,
 * build invoice input, send an invoice and search for a single invoice. It also defines a request
 * type that groups invoice ORM records with their document data objects and a transmission type.
 * The base constructor passes the provider's name to ProviderAPIClientBase and keeps the full
 * provider attribute.
 */
using tornevo.Core.API.External;
using tornevo.Core.API.External.POS.Services;
using tornevo.Core.API.mydata.Providers;
using tornevo.Core.API.POS;
using tornevo.Core.API.Utils;
using tornevo.Core.Model.POS;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Logging;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.WebRequests.MyData;

namespace tornevo.Core.API.mydata;

public abstract class ProviderInvoicingClient : ProviderAPIClientBase
{
    protected ProviderInvoicingClient(ProviderAttribute providerInfo): base(providerInfo.Name)
    {
        // Request logging stays on if it was already enabled, and is also switched on by the
        // provider invoicing debug area.
        Logrequests = Logrequests || Configuration.CustomDebugLogging.Contains(DebugAreas.LOG_PROVIDERINVOICING);
        ProviderInfo = providerInfo;
    }


    public abstract Task<Result<ISignPaymentData>> RequestSignature<TRequest>(TRequest request,
        IPOSTerminal posTerminal);

    public ProviderAttribute ProviderInfo { get; set; }

    public abstract Task<Result<T>> CreateInvoiceInput<T>(Invoice invorm, AadeBookInvoiceType invdoc,
        PublishTypeEnum publishType);

    /// <summary>
    /// Because T is constrained to a reference type, implementations may return null.
    /// </summary>
    public abstract Task<T?> SendInvoiceInner<T>(InvoiceExternalBase inv_source, string? externalSystemId, 
            PublishTypeEnum? publishType, string? templateId = null)
        where T : class;

    public abstract Task<MyDataResult<Tres?>> SearchInvoiceProviderOne<Tres>(InvRequestStatus status, 
        ObstructionCauseEnum failedCause, Invoice invorm) where Tres : class;
}

public class SendInvoiceRequest<T> where T : Invoice, new()
{
    /// <summary>
    /// Both lists are stored exactly as passed, with no copying or checks on their lengths.
    /// </summary>
    public SendInvoiceRequest(List<T> invoiceORM, List<InvoicesDocDataObject> invoiceDoc,
        TransmissionTypes requestType)
    {
        InvoiceORM = invoiceORM;
        InvoiceDoc = invoiceDoc;
        RequestType = requestType;
    }

    public List<T> InvoiceORM { get; set; }
    public List<InvoicesDocDataObject> InvoiceDoc { get; set; }
    public TransmissionTypes RequestType { get; set; }
}
