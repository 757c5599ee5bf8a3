using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.External.AADE.DCL;
using tornevo.Core.Services.AADE.DigitalClient.Integration;
using tornevo.Core.Services.AADE.DigitalClient.Models;
using tornevo.Core.Services.AADE.DigitalClient.Validation;

namespace tornevo.Core.Services.AADE.DigitalClient
{
    /// <summary>
    /// Interface for the Digital Client Service that provides a unified API interface
    /// </summary>
    public interface IDigitalClientService
    {
        #region Core Operations

        /// <summary>
        /// Correlates a Digital Client with an invoice
        /// </summary>
        /// <param name="data">Correlation data</param>
        /// <param name="invoice">The invoice to correlate with</param>
        /// <param name="userInfo">The user information</param>
        /// <param name="tryToSync">Whether to attempt synchronization with AADE</param>
        /// <returns>The correlation result</returns>
        Task<Result<DigitalClientCorrelationResult>> CorrelateWithInvoice(DigitalClientCorrelationData data, Invoice invoice, UserInfo userInfo, bool tryToSync = true);

        /// <summary>
        /// Creates a new Digital Client
        /// </summary>
        /// <param name="data">Creation data</param>
        /// <param name="userInfo">The user information</param>
        /// <param name="invoiceCode">Optional invoice code for invoice service type validation</param>
        /// <param name="tryToSync">Whether to attempt synchronization with AADE</param>
        /// <returns>The create result</returns>
        Task<Result<DigitalClientCreateResult>> CreateClient(DigitalClientCreateData data, UserInfo userInfo, int? invoiceCode = null, bool tryToSync = true);

        /// <summary>
        /// Updates a Digital Client
        /// </summary>
        /// <param name="data">Update data</param>
        /// <param name="userInfo">The user information</param>
        /// <param name="invoiceCode">Optional invoice code for invoice service type validation</param>
        /// <param name="tryToSync">Whether to attempt synchronization with AADE</param>
        /// <returns>The update result</returns>
        Task<Result<DigitalClientUpdateResult>> UpdateClient(DigitalClientUpdateData data, UserInfo userInfo, int? invoiceCode = null, bool tryToSync = true);

        /// <summary>
        /// Cancels a Digital Client
        /// </summary>
        /// <param name="cancelledRequest">Cancellation request</param>
        /// <param name="userInfo">The user information</param>
        /// <param name="tryToSync">Whether to attempt synchronization with AADE</param>
        /// <returns>The cancellation result</returns>
        Task<Result<AADECancelClientResponse>> CancelClient(AADECancelClientRequest cancelledRequest, UserInfo userInfo, bool tryToSync);

        #endregion

        #region Query Operations

        /// <summary>
        /// Gets correlations for a Digital Client
        /// </summary>
        /// <param name="dclId">Digital Client ID</param>
        /// <param name="userInfo">The user information</param>
        /// <returns>The correlations</returns>
        Result<DigitalClientCorrelationResult[]> GetCorrelations(long dclId, UserInfo userInfo);

        /// <summary>
        /// Gets correlations by invoice
        /// </summary>
        /// <param name="mark">Invoice mark</param>
        /// <param name="fimNumber">FIM number</param>
        /// <param name="fimAA">FIM AA value</param>
        /// <param name="userInfo">The user information</param>
        /// <returns>The correlations</returns>
        Result<DigitalClientCorrelationResult[]> GetCorrelationsByInvoice(long? mark, string fimNumber, long? fimAA, UserInfo userInfo);

        /// <summary>
        /// Gets a Digital Client by ID
        /// </summary>
        /// <typeparam name="T">The type of Digital Client to return</typeparam>
        /// <param name="dclId">Digital Client ID</param>
        /// <param name="userInfo">The user information</param>
        /// <returns>The Digital Client</returns>
        Result<T> GetClient<T>(long dclId, UserInfo userInfo) where T : DigitalClientBase, new();

        /// <summary>
        /// Gets a Digital Client by code
        /// </summary>
        /// <typeparam name="T">The type of Digital Client to return</typeparam>
        /// <param name="code">Digital Client code</param>
        /// <param name="userInfo">The user information</param>
        /// <returns>The Digital Client</returns>
        Result<T> GetClientByCode<T>(int code, UserInfo userInfo) where T : DigitalClientBase, new();

        /// <summary>
        /// Searches for Digital Clients
        /// </summary>
        /// <typeparam name="T">The type of Digital Client to return</typeparam>
        /// <param name="criteria">Search criteria</param>
        /// <returns>The matching Digital Clients</returns>
        Result<T[]> SearchClients<T>(DigitalClientSearchCriteria criteria) where T : DigitalClientBase, new();

        /// <summary>
        /// Gets all unsynchronized records
        /// </summary>
        /// <typeparam name="T">The type of Digital Client to return</typeparam>
        /// <param name="userInfo">The user information</param>
        /// <returns>The unsynchronized records</returns>
        Result<T[]> GetUnsynchronizedRecords<T>(UserInfo userInfo) where T : DigitalClientBase, new();

        /// <summary>
        /// Performs batch synchronization with AADE
        /// </summary>
        /// <param name="userInfo">The user information</param>
        /// <returns>The synchronization summary</returns>
        Task<Result<SyncSummary>> SynchronizeWithAADE(UserInfo userInfo);

        #endregion
    }
}
