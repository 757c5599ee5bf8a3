using tornevo.Core.ORM.Model.External.AADE.DCL;

namespace tornevo.Core.Services.AADE.DigitalClient.ServiceTypes
{
    /// <summary>
    /// Resolves per-service-type handlers; callers must check HasHandler or handle a null from
    /// GetHandler, because an unsupported type yields no handler instead of throwing.
    /// </summary>
    public interface IServiceTypeHandlerFactory
    {
        /// <summary>
        /// Gets the appropriate handler for a specific service type
        /// </summary>
        /// <param name="serviceType">The service type to get handler for</param>
        /// <returns>The handler instance or null if not found</returns>
        IServiceTypeHandler GetHandler(ClientServiceType serviceType);

        /// <summary>
        /// Checks if a handler exists for the specified service type
        /// </summary>
        /// <param name="serviceType">The service type to check</param>
        /// <returns>True if handler exists, false otherwise</returns>
        bool HasHandler(ClientServiceType serviceType);

        /// <summary>
        /// Gets all available service type handlers
        /// </summary>
        /// <returns>Array of service types that have handlers</returns>
        ClientServiceType[] GetSupportedServiceTypes();

        /// <summary>
        /// Gets validation rules for a specific service type
        /// </summary>
        /// <param name="serviceType">The service type</param>
        /// <returns>Array of validation rules</returns>
        string[] GetValidationRules(ClientServiceType serviceType);

        /// <summary>
        /// Gets all validation rules for all service types
        /// </summary>
        /// <returns>Dictionary of service types and their validation rules</returns>
        Dictionary<ClientServiceType, string[]> GetAllValidationRules();

        /// <summary>
        /// Checks if a service type supports update operations
        /// </summary>
        /// <param name="serviceType">The service type to check</param>
        /// <returns>True if update is supported, false otherwise</returns>
        bool SupportsUpdateOperations(ClientServiceType serviceType);

        /// <summary>
        /// Checks if a service type supports completion operations
        /// </summary>
        /// <param name="serviceType">The service type to check</param>
        /// <returns>True if completion is supported, false otherwise</returns>
        bool SupportsCompletionOperations(ClientServiceType serviceType);

        /// <summary>
        /// Gets service type capabilities summary
        /// </summary>
        /// <returns>The service type capabilities summary</returns>
        ServiceTypeCapabilitySummary GetCapabilitySummary();
    }
}
