using tornevo.Core.ORM.Model.External.AADE.DCL;

namespace tornevo.Core.Services.AADE.DigitalClient.ServiceTypes
{
    /// <summary>
    /// Factory for creating service type handlers
    /// </summary>
    public class ServiceTypeHandlerFactory : IServiceTypeHandlerFactory
    {
        /// <summary>
        /// Exactly one handler instance exists per service type, created once in the constructor
        /// and shared by every caller, so a handler must not keep per-request state.
        /// </summary>
        private readonly Dictionary<ClientServiceType, IServiceTypeHandler> _handlers;
        
        public ServiceTypeHandlerFactory()
        {
            // Initialize all available service type handlers
            _handlers = new Dictionary<ClientServiceType, IServiceTypeHandler>
            {
                { ClientServiceType.Garage, new GarageServiceHandler() },
                { ClientServiceType.Rental, new RentalServiceHandler() },
                { ClientServiceType.ParkingCarWash, new ParkingCarWashServiceHandler() }
            };
        }
        
        /// <summary>
        /// Gets the appropriate service type handler for the specified client service type
        /// </summary>
        /// <param name="serviceType">Client service type</param>
        /// <returns>Service type handler</returns>
        /// <exception cref="NotSupportedException">When service type is not supported</exception>
        public IServiceTypeHandler GetHandler(ClientServiceType serviceType)
        {
            // TryGetValue does one lookup, where ContainsKey followed by the indexer would need
            // two.
            if (_handlers.TryGetValue(serviceType, out var handler))
            {
                return handler;
            }
            
            // Any enum value left out of the dictionary ends up here, including values added to
            // ClientServiceType later. Use HasHandler first when an exception is unwanted.
            throw new NotSupportedException(
                $"Service type {serviceType} is " +
                $"not currently supported");
        }
        
        /// <summary>
        /// Checks if a service type is supported
        /// </summary>
        /// <param name="serviceType">Service type to check</param>
        /// <returns>True if supported, false otherwise</returns>
        public bool HasHandler(ClientServiceType serviceType)
        {
            return _handlers.ContainsKey(serviceType);
        }
        
        /// <summary>
        /// Gets all supported service types
        /// </summary>
        /// <returns>Array of supported service types</returns>
        public ClientServiceType[] GetSupportedServiceTypes()
        {
            // Returns a fresh array copy of the keys, so callers can change it without affecting
            // the registry.
            return _handlers.Keys.ToArray();
        }
        
        /// <summary>
        /// Gets validation rules for a specific service type
        /// </summary>
        /// <param name="serviceType">Service type</param>
        /// <returns>Array of validation rule descriptions</returns>
        public string[] GetValidationRules(ClientServiceType serviceType)
        {
            // Unlike GetHandler, this never throws; an unsupported type gives a single message
            // entry instead of rules.
            if (_handlers.TryGetValue(serviceType, out var handler))
            {
                return handler.GetValidationRules();
            }
            
            return new[] { $"Service type {serviceType} is not supported" };
        }
        
        /// <summary>
        /// Gets all validation rules for all supported service types
        /// </summary>
        /// <returns>Dictionary mapping service types to validation rules</returns>
        public Dictionary<ClientServiceType, string[]> GetAllValidationRules()
        {
            var result = new Dictionary<ClientServiceType, string[]>();
            
            foreach (var kvp in _handlers)
            {
                // Uses the indexer rather than Add, so a repeated key would overwrite instead of
                // throwing. The dictionary keys are unique anyway.
                result[kvp.Key] = kvp.Value.GetValidationRules();
            }
            
            return result;
        }
        
        /// <summary>
        /// Checks if a service type supports update operations
        /// </summary>
        /// <param name="serviceType">Service type to check</param>
        /// <returns>True if supports updates, false otherwise</returns>
        public bool SupportsUpdateOperations(ClientServiceType serviceType)
        {
            // Every registered handler counts as supporting updates. Adding a handler that cannot
            // update would make this true anyway.
            return _handlers.ContainsKey(serviceType);
        }
        
        /// <summary>
        /// Checks if a service type supports completion operations
        /// </summary>
        /// <param name="serviceType">Service type to check</param>
        /// <returns>True if supports completions, false otherwise</returns>
        public bool SupportsCompletionOperations(ClientServiceType serviceType)
        {
            // Same reasoning as updates: registration alone decides completion support.
            return _handlers.ContainsKey(serviceType);
        }
        
        /// <summary>
        /// Gets service type handler capabilities summary
        /// </summary>
        /// <returns>Capability summary information</returns>
        public ServiceTypeCapabilitySummary GetCapabilitySummary()
        {
            // The three operation counts all equal the handler count, because every registered
            // handler is treated as supporting creation, update and completion.
            return new ServiceTypeCapabilitySummary
            {
                SupportedServiceTypes = GetSupportedServiceTypes(),
                TotalHandlers = _handlers.Count,
                UpdateOperationsSupported = _handlers.Count,
                CompletionOperationsSupported = _handlers.Count,
                CreationOperationsSupported = _handlers.Count
            };
        }
    }
    
    /// <summary>
    /// Summary of service type handler capabilities
    /// </summary>
    public class ServiceTypeCapabilitySummary
    {
        public ClientServiceType[] SupportedServiceTypes { get; set; }
        public int TotalHandlers { get; set; }
        public int CreationOperationsSupported { get; set; }
        public int UpdateOperationsSupported { get; set; }
        public int CompletionOperationsSupported { get; set; }
        
        /// <summary>
        /// The divisor is fixed at 3 and does not come from the registry, so adding a fourth
        /// handler would report more than 100%. For example, 2 handlers give 2 / 3 * 100 = 66.7.
        /// </summary>
        public double CoveragePercentage => TotalHandlers > 0 
            ? (double)TotalHandlers / 3.0 * 100.0 // 3 = total expected service types
            : 0;
        
        public override string ToString()
        {
            // The "/3" is hard-coded in the same way as the divisor in CoveragePercentage, and the
            // two must be changed together.
            return $"Service Type Handler Summary: {TotalHandlers}/3 handlers " +
                   $"({CoveragePercentage:F1}% coverage), " +
                   $"Supporting: Creation({CreationOperationsSupported}), " +
                   $"Update({UpdateOperationsSupported}), " +
                   $"Completion({CompletionOperationsSupported})";
        }
    }
}
