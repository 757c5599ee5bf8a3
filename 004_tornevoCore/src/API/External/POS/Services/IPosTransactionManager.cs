/*
 * Defines the contract of a POS transaction manager, covering payment, void, ECR binding, request
 * preparation and a stored error, plus a static registry that builds managers from provider
 * credentials. CreateTransactionManager looks up the provider enum's attribute. It rejects unknown
 * or disabled providers and dispatches on the protocol type to the Viva, WebECR or Demo factory.
 * UpdatePaymentManagers runs one call at a time behind a one-slot semaphore. It collects the
 * payment credentials of the active stage, creates a manager for each and merges it into the
 * managers held by Configuration.PaymentsContext through AddManager, then stores the merged list
 * back there. The other helpers list enabled or testing providers and turn them into terminals.
 */
using System.Threading;
using System.Threading.Tasks;
using Tlk.API.Licensing;
using tornevo.Core.API.POS;
using tornevo.Core.Model.POS;
using tornevo.Core.ORM.Enums;
using tornevo.Core.ProviderService.NSPs;
using tornevo.Core.WebRequests.Provider;
using tornevo.Core.API.External.POS.Demo;
using tornevo.Core.API.External.POS.WebECR;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Serialization;
using tornevo.Core.Model.External.POS.Viva;

namespace tornevo.Core.API.External.POS.Services;

/// <summary>
/// Interface for POS Transaction Manager
/// </summary>
public interface IPosTransactionManager<out TPayProv> : IPosTransactionManager, IPosTransactionManagerCore where TPayProv : IPaymentsProvider
{
    /// <summary>
    /// The provider typed as this manager's own provider type; TPayProv is covariant (out), so a
    /// manager of a derived provider can be used where a manager of a base provider is expected.
    /// </summary>
    TPayProv PaymentsProvider { get; }

    T GetPaymentsProvider<T>() where T : class;
}

/// <summary>
/// Main communications are with this interface
/// 
/// Use CreateTransactionManager with a specific provider
/// or UpdatePaymentManagers to create the managers of all
/// providers that have credentials
/// </summary>
public interface IPosTransactionManager : IPosTransactionManagerCore
{
    IInvoicingProvider InvoicingProvider { get; }
    PaymentsNSPsEnum PaymentProviderNSP { get; }

    PaymentsNSPsAttribute PaymentProviderInfo { get; }

    ProviderAPIClientBase ApiService { get; }
    Task<PosResult<PosTransactionResponseBase>> InitiatePOSPayment(PosTransactionRequestBase request);

    Result PrepareTransactionRequest(PosTransactionRequestBase request);

    Result PrepareTransactionRequestForURICall(PosTransactionRequestBase request);

    Result<PosTransactionRequestBase> SerializeRequestProperties(PosTransactionRequestBase request);

    Task<PosResult<PosTransactionResponseBase>> InitiatePOSVoidTransaction(POSVoidRequestBase request);

    Task<PosResult<IPOSECRInit>> BindPOSEcr(IPOSECRInit bindrequest, IPOSTerminal posterminal);

    Task<PosResult<IPOSECRExchangeKeys>> BindPOSEcrExhchangeKeys(IPOSECRExchangeKeys bindrequest, IPOSTerminal posterminal);

    IPosContext PosContext { get; }

    /// <summary>
    /// UpdatePaymentManagers uses SetError to attach a creation error to a new manager, and
    /// AddManager reads Error to copy that error onto the existing managers of the same provider.
    /// </summary>
    void SetError(ResultItem ri);

    ResultItem Error { get; }

    POSProtocolType GetEFTPOSAPIProtocol();

}

/// <summary>
/// Creates and keeps the POS transaction managers of the payment providers (the static part of
/// IPosTransactionManager).
/// </summary>
public static class PosTransactionManagers
{
    /// <summary>
    /// One slot, so only one UpdatePaymentManagers run reads and replaces the managers at a time;
    /// concurrent callers wait asynchronously instead of blocking.
    /// </summary>
    private static SemaphoreSlim _updateManagersSemaphore = new(1, 1);

    /// <summary>
    /// Returns Unknown for a null terminal, a terminal without a provider, or attributes that are
    /// not a PaymentsNSPsAttribute; otherwise it returns the protocol declared on the provider's
    /// attribute.
    /// </summary>
    public static POSProtocolType GetEFTPOSAPIProtocol(POSTerminal posterminal)
    {
        if (posterminal == null || posterminal.ProviderNSP == null)
            return POSProtocolType.Unknown;

        PaymentsNSPsAttribute nsp = posterminal.GetAttributes() as PaymentsNSPsAttribute;
        if (nsp != null)
            return nsp.POSProtocolType;

        return  POSProtocolType.Unknown;    
    }

    /// <summary>
    /// Credentials that are null or have no Provider give an empty result with neither error nor
    /// manager, which UpdatePaymentManagers then skips.
    /// </summary>
    public static async Task<Result<IPosTransactionManager>> CreateTransactionManager(PaymentsProviderCredentials credsAuth)
    {
        Result<IPosTransactionManager> retman = new Result<IPosTransactionManager>();


        if (credsAuth?.Provider is not PaymentsNSPsEnum paymentNsp)
            return retman;

        PaymentsNSPsAttribute nspAttr = paymentNsp.GetAttributes();
        if (nspAttr is null)
        {
            retman.AddError($"Provider {paymentNsp.ToString()} not supported");
            return retman;
        }

        // IsEnabled is null for an enabled provider; a non-null item is the reason the provider is
        // unavailable and becomes the result's only item.
        ResultItem error = nspAttr.IsEnabled;
        if (error is not null)
        {
            retman.AddItem(error);
            return retman;
        }

        // Viva_Cloud is tested first; WebECR_Based is a flag set, so any protocol value whose bits
        // are all contained in it goes to the WebECR factory.
        switch (nspAttr.POSProtocolType)
        {
            case POSProtocolType.Viva_Cloud:
                return await VivaTransactionManager.CreateTransactionManager(credsAuth);
            case var e when POSProtocolType.WebECR_Based.HasFlag(e):
                return await WebECRTransactionManager.CreateTransactionManager(credsAuth);
            default:
                // The Demo provider is reached only when its protocol matched neither case above;
                // any other provider ends with an error and no manager.
                if (credsAuth.Provider == PaymentsNSPsEnum.DemoBase64)
                {
                    return await DemoTransactionManager.CreateTransactionManager(credsAuth);
                }

                retman.AddError($"Cannot determine POS protocol for {paymentNsp.ToString()} " +
                    $"({nspAttr.POSProtocolType.ToString()})");
                break;
        }

        return retman;
    }

    /// <summary>
    /// Keeps every provider enum value whose attribute is enabled (IsEnabled null) or marked as in
    /// testing stage, swapping each pair so the attribute comes first.
    /// </summary>
    public static List<(PaymentsNSPsAttribute, PaymentsNSPsEnum)> GetDefaultPaymentProviders()
    {
        List<(PaymentsNSPsAttribute, PaymentsNSPsEnum)> paymentProviders = EnumUtils
            .GetAllEnumAttrs<PaymentsNSPsEnum, PaymentsNSPsAttribute>(false)
            .Where(x => x.Item2.IsEnabled == null || x.Item2.InTestingStage)
            .Select(x => (x.Item2, x.Item1))
            .ToList();

        return paymentProviders;
    }

    /// <summary>
    /// Builds one POSTerminal per default provider and puts supported terminals first;
    /// OrderByDescending is a stable sort, so enum order holds within each group.
    /// </summary>
    public static List<IPOSTerminal> GetPOSTerminalsFromDefaultPaymentProviders()
    {
        var paymentProviders = GetDefaultPaymentProviders();

        return paymentProviders
          .Select((x, i) => (IPOSTerminal)new POSTerminal(x.Item2))
              .OrderByDescending(x => (x as POSTerminal)?.IsSupported ?? false)
              .ToList<IPOSTerminal>();
    }

    /// <summary>
    /// Deserializes POSTerminals for user from json settings
    /// </summary>
    /// <param name="userSettings"></param>
    public static POSTerminalBase[] GetPOSTerminalsForUser(string userSettings)
    {
        // Returns null when the settings string is null or when deserialization yields no object;
        // otherwise it returns the deserialized array as is.
        if (userSettings != null && JsonUtils.Deserialize<POSTerminalBase[]>(userSettings) is var r &&
                r?.Object is { } terms)
        {
            return terms;
        }

        return  null;
    }

    /// <summary>
    /// Merges a new manager into the list by provider. A manager with a terminal replaces every
    /// existing manager of that provider and is added. A manager without a terminal but with an
    /// error only copies the error onto the existing ones and is not added.
    /// </summary>
    static void AddManager(
        ref List<IPosTransactionManager> managers,
        IPosTransactionManager posManager, PaymentsProviderCredentials creds)
    {
        // The matches are copied with ToList, so removing them from managers inside the loop does
        // not change the sequence being walked.
        var existing = managers.Where(x => x.PaymentProviderNSP == creds.Provider).ToList();
        if (existing != null &&  existing.Count() > 0)
        {
            if (posManager?.PosTerminal is not null)
            {
                for (int i = 0; i < existing.Count(); i++)
                {
                    var ex = existing.ElementAt(i);
                    // replace
                    managers.Remove(ex);
                }
            }
            else if (posManager.Error != null)
            {
                foreach (var m in existing)
                {
                    m.SetError(posManager.Error);
                }
            }
        }
        if (posManager != null)
        {
            // Only a manager that has a terminal enters the list, so a failed creation leaves the
            // previous managers of that provider in place.
            if (posManager?.PosTerminal as IPOSTerminal is IPOSTerminal terminal)
            {
                managers.Add(posManager);
            }
            // The log lines are written only when the terminal is the concrete POSTerminal type.
            if (posManager.PosTerminal as POSTerminal is POSTerminal t)
            {
                var lines = new[]{
                    "POS Transactional manager created",
                    $"Logged in NSP provider: {t?.ProviderNSPName ?? "?"}.",
                    $"POS Terminal found: {t?.TerminalId ?? "?"}."
                };

                tornevo.Core.Log.WriteLine(lines.ToTextLines());
            }
        }
    }

    /// <summary>
    /// Example: the context holds a manager for provider A, and credentials exist for A and B. A's
    /// new manager replaces the old one only if it has a terminal, and B's is added only if it has
    /// one. Managers of providers with no credentials stay untouched.
    /// </summary>
    public static async Task<Result<IEnumerable<IPosTransactionManager>>> UpdatePaymentManagers(AppCredentialsStore store)
    {
        var r = new Result<IEnumerable<IPosTransactionManager>>();

        await _updateManagersSemaphore.WaitAsync();
        try
        {
            // Only credentials for the stage chosen by the testing-endpoint setting are used, so
            // testing and production managers are never mixed in one run.
            StageEnum stage = Configuration.APIClientTestingEndpoint ?
                        StageEnum.Testing : StageEnum.Production;

            var creds = store.GetAll(x => x.Stage == stage && x.ServiceKind == ServiceKindEnum.API && x is PaymentsProviderCredentials)
                .OfType<PaymentsProviderCredentials>().ToList();

            // Starts from the managers already in the payments context, so a provider whose
            // manager cannot be created keeps its previous manager.
            var currentManagers = Configuration.PaymentsContext?.GetManagersOfNsp<IPosTransactionManager>() ?? Enumerable.Empty<IPosTransactionManager>();
            List<IPosTransactionManager> managers = new(currentManagers);
            foreach (var c in creds)
            {
                Result<IPosTransactionManager> res_manager = await CreateTransactionManager(c);
                IPosTransactionManager posManager = res_manager?.Object;

                if (posManager != null)
                {
                    // A manager returned together with errors keeps only the first error, which
                    // AddManager can then spread to older managers of the same provider.
                    if (res_manager.HasErrors)
                        posManager.SetError(res_manager.GetFirstError);

                    AddManager(ref managers, posManager, c);
                }
            }
            // The merged list replaces the context's managers and is also returned to the caller.
            Configuration.PaymentsContext!.SetManagers(managers);
            r.Object = managers;
            return r;
        }
        finally
        {
            // Released in finally, so an exception in a factory does not leave later callers
            // waiting on the semaphore.
            _updateManagersSemaphore.Release();
        }
    }
}
