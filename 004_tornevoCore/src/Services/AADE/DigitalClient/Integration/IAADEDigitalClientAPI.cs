using tornevo.Core.API;

namespace tornevo.Core.Services.AADE.DigitalClient.Integration
{
    /// <summary>
    /// Interface for AADE Digital Client API operations
    /// </summary>
    public interface IAADEDigitalClientAPI
    {
        #region Digital Client Operations

        /// <summary>
        /// Cancels an existing Digital Client
        /// </summary>
        /// <param name="request">The cancellation request</param>
        /// <returns>The cancellation result</returns>
        Task<Result<ResponseDoc<AADECancelClientResponse>>> CancelClient(AADECancelClientRequest request);

        /// <summary>
        /// Sends a new Digital Client to AADE
        /// </summary>
        /// <param name="request">The send request</param>
        /// <returns>The send result</returns>
        Task<Result<ResponseDoc<AADESendClientResponse>>> SendClient(AADESendClientRequest request);

        /// <summary>
        /// Requests Digital Client data from AADE
        /// </summary>
        /// <param name="request">The request parameters</param>
        /// <returns>The Digital Client data</returns>
        Result<AADERequestClientsResponse> RequestClients(AADERequestClientsRequest request);

        /// <summary>
        /// Updates an existing Digital Client in AADE
        /// </summary>
        /// <param name="request">The update request</param>
        /// <returns>The update result</returns>
        Task<Result<ResponseDoc<AADEUpdateClientResponse>>> UpdateClient(AADEUpdateClientRequest request);

        /// <summary>
        /// Gets correlation information for Digital Clients
        /// </summary>
        /// <param name="request">The correlation request</param>
        /// <returns>The correlation result</returns>
        Task<Result<ResponseDoc<AADEClientCorrelationsResponse>>> ClientCorrelations(AADEClientCorrelationsRequest request);

        #endregion
    }
}
