/*
 * Two contracts for card payments. IPaymentsProvider is the provider-level view: endpoints,
 * provider, mapping, context, credentials, sale and void transactions and login.
 * IPaymentsAPIClient holds the lower-level calls: tokens, auth codes, endpoints, sales and voids,
 * sessions, device search, ECR binding and commands. Both expose an IPosContext, and each call
 * returns a PosResult or PosResultBase.
 */
using tornevo.Core.ORM.Enums;
using tornevo.Core.Model.POS;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using tornevo.Core.Model.Executor;
using tornevo.Core.API.External.POS.WebECR;
using tornevo.Core.API.POS;
using tornevo.Core.External.POS;
using Tlk.API.Licensing;

namespace tornevo.Core.API.External.POS.Services;

/// <summary>
/// Payment provider contract: endpoints, provider, mapping, credentials and the transactions.
/// </summary>
public interface IPaymentsProvider
{
    PosProviderDeploymentInfo Endpoints { get; }

    PaymentsNSPsEnum ProviderNSP { get; }

    IPosMapping Mapping { get; }

    IPosContext Context { get; }

    /// <summary>
    /// apiStage is optional and may be left null.
    /// </summary>
    void SetCredentials(AppCredentials credentials, StageEnum? apiStage = null);

    IPaymentsAPIClient ApiService { get; }

   
    Task<PosResult<tornevo.Core.Model.POS.PosTransactionResponseBase>> ProcessTransaction(PosTransactionRequestBase request);

    Task<PosResult<tornevo.Core.Model.POS.PosTransactionResponseBase>> ProcessVoidTransaction(POSVoidRequestBase request);

 

    /// <summary>
    /// The result has the same credentials type T as the argument, and T must derive from
    /// AppCredentials.
    /// </summary>
    Task<PosResult<T>> Login<T>(T credsAuth) where T : AppCredentials;

}

public interface IPaymentsAPIClient
{
    IPosContext Context { get; }
    /// <summary>
    /// The internal setter means only code in the same assembly can assign these endpoints; code
    /// outside can only read them.
    /// </summary>
    EndpointInfo EndpointAPI { get; internal set; }
    EndpointInfo EndpointAccountAPI { get; internal set; }

    /// <summary>
    /// Returns the non-generic PosResultBase, so no typed token value comes with it; the provider
    /// argument is optional.
    /// </summary>
    Task<PosResultBase> GetTokenAsync(PaymentsNSPsEnum? paymentProviderNSP = null);

    Task<PosResult<RedeemAuthCodeResponse>> RedeemAuthCode(RedeemAuthCodeRequest req);

    void EnsureEndPoints(PaymentsNSPsEnum paymentsNSP);

    //Transactions
    Task<PosResult<IPosTransactionResponse>> SaleRequest(PosTransactionRequestBase saleRequest);

    Task<PosResult<IPosTransactionResponse>> VoidRequest(POSVoidRequestBase voidRequest);

    //Session
    Task<PosResult<ISessionResponse>> GetSessionById(string sessionId, RetryPolicy retryPolicy = null, bool expectToExist = true);

    /// <summary>
    /// Two ways to list sessions: this one gives a plain sequence, GetSessions2 a paginated
    /// response; in both the date may be null.
    /// </summary>
    Task<PosResult<IEnumerable<ISessionResponse>>> GetSessions(DateTime? dateTime);

    Task<PosResult<PaginatedListSessionsResponse>> GetSessions2(DateTime? dateTime);

    /// <summary>
    /// Aborting a session needs the cash register id as well as the session id.
    /// </summary>
    Task<PosResult<AbortSessionResponse>> AbortSessionId(string sessionId, string cashRegisterId);

    //Devices
    Task<PosResult<PosDeviceListResponse<T>>> SearchPosDevices<T>(PaymentsNSPsEnum paymentsNSPs, PosDeviceRequestBase posDeviceRequest = null) where T : class, tornevo.Core.API.POS.IPOSTerminal;


    //WEBECR

    Task<PosResult<tornevo.Core.Model.POS.IPOSECRInit>> BindPOSEcr(tornevo.Core.Model.POS.IPOSECRInit bindecr, tornevo.Core.API.POS.IPOSTerminal posterminal);

    /// <summary>
    /// The key-exchange step of binding, taking the same terminal as BindPOSEcr.
    /// </summary>
    Task<PosResult<tornevo.Core.Model.POS.IPOSECRExchangeKeys>> BindPOSEcrExhchangeKeys(tornevo.Core.Model.POS.IPOSECRExchangeKeys bindrequest, tornevo.Core.API.POS.IPOSTerminal posterminal);

    /// <summary>
    /// A command is sent and comes back as the same IECRPOSCommand type.
    /// </summary>
    Task<PosResult<IECRPOSCommand>> ExecuteCommand(IECRPOSCommand request); 

}
