/*
 * Operations for a fiscal box: binding and pairing an EFTPOS terminal, reading the ECR id,
 * issuing, closing, cancelling, cleaning up and listing tokens, sending an invoice file and
 * closing the day. Almost every call wraps its outcome in a Result, and most are asynchronous.
 */
using tornevo.Core.API.Networking;
using tornevo.Core.API.POS;
using tornevo.Core.ORM.Enums;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.Model.POS;
using System.Collections.Generic;
using System.Threading.Tasks;
using tornevo.Core.ProviderService.NSPs.Raiffeisen.Box;

namespace tornevo.Core.API.External.FiscalBox;

#region Response and Requests

public interface IFiscalBoxManager
{  
    NetworkEndPoint? FiscalBoxEndpoint { get; }

    /// <summary>
    /// forceInit is required, while initializeKeys and the endpoint are optional and default to
    /// false and null.
    /// </summary>
    Task<Result<FiscalBoxBindingInfo>> BindEftposTerminal(POSTerminal posterminal, bool forceInit, bool initializeKeys = false, NetworkEndPoint? fiscalBoxEndpoint = null);

    Result<string> GetEcrId(bool forceget = false, string boxIp = null);

    Task<Result<FiscalBoxToken>> IssueToken(TokenRequest tokenRequest);

    Task<Result<bool>> CloseToken(string tokenId, string transactionData);

    Task<Result<bool>> CancelToken(string tokenId);

    Task<Result<bool>> CleanUpToken(string terminalId, EcrToken ecrToken);

    Task<Result<List<FiscalBoxToken>>> ListToken(string terminalId, string? documentGuid = null);

    /// <summary>
    /// The value inside the Result is a nullable tuple, so a call can return a Result that holds no
    /// filename and path.
    /// </summary>
    Result<(string filename, string srcpath)?> SendInvoiceCommon(string filename);

    Result CloseDay();

    Task<Result<BindingStatus>> PairECR_EFTPOS(string boxIp, FiscalBoxBindingInfo expected);

    /// <summary>
    /// Unlike the calls above, this returns the binding directly rather than inside a Result.
    /// </summary>
    FiscalBoxBindingInfo GetFiscalBoxBinding(string boxSerialNumber, string terminalId, short? eftposNumber = null);
}

    /// <summary>
    /// PRINTINFO and TCP are aliases with the same values as POL_1155 and POL_1098, so a switch
    /// cannot hold separate cases for both names of one value.
    /// </summary>
    public enum POLType
    {
        POL_1155,
        POL_1098,
        /// <summary>
        /// The request kinds AlgoBox sends by these codes: print info (0) and TCP connection (1).
        /// </summary>
        PRINTINFO = POL_1155,
        TCP = POL_1098,
    }



#endregion Exwrapper
