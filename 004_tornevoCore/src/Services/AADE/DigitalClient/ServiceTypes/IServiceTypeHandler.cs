using tornevo.Core.API;
using tornevo.Core.ORM.Model.External.AADE.DCL;
using tornevo.Core.Services.AADE.DigitalClient.Integration;

namespace tornevo.Core.Services.AADE.DigitalClient.ServiceTypes
{
    /// <summary>
    /// Interface for service type specific handlers to implement business logic
    /// </summary>
    public interface IServiceTypeHandler
    {
        /// <summary>
        /// Gets the service type this handler supports
        /// </summary>
        ClientServiceType ServiceType { get; }

        /// <summary>
        /// Validates the initial data for a Digital Client creation (Phase 1)
        /// Handles SVC_VALIDATION, MSG_DIG005, DIG012, DIG020-DIG025, etc.
        /// </summary>
        /// <param name="data">The creation data to validate</param>
        /// <returns>Validation result</returns>
        Result ValidatePhase1Data(DigitalClientCreateData data);

        /// <summary>
        /// Validates business rules for the specific service type
        /// Handles MSG_DIG005, MSG_DIG006, invoice-related validations
        /// </summary>
        /// <param name="data">The creation data to validate</param>
        /// <returns>Validation result</returns>
        Result ValidateBusinessRules(DigitalClientCreateData data);

        /// <summary>
        /// Gets the required field validations for this service type
        /// </summary>
        /// <returns>Array of field validation rules</returns>
        string[] GetRequiredFields();

        /// <summary>
        /// Validates the foreign vehicle data if applicable
        /// Handles DIG025 if vehicle foreign sum but foreign data missing
        /// </summary>
        /// <param name="data">The creation data to validate</param>
        /// <returns>Validation result</returns>
        Result ValidateForeignVehicleData(DigitalClientCreateData data);

        /// <summary>
        /// Validates update data for the specific service type
        /// </summary>
        /// <param name="data">The update data to validate</param>
        /// <param name="record">The existing record</param>
        /// <returns>Validation result</returns>
        Result ValidateUpdateData(DigitalClientUpdateData data, DigitalClientUpdate record);

        /// <summary>
        /// Gets all validation rules for this service type
        /// </summary>
        /// <returns>Array of validation rule descriptions</returns>
        string[] GetValidationRules();

        /// <summary>
        /// Validates correlation data during Phase 4 for the specific service type
        /// </summary>
        /// <param name="data">The correlation data to validate</param>
        /// <param name="record">The existing DCL record</param>
        /// <returns>Validation result</returns>
        Result ValidatePhase4CorrelationRules(DigitalClientCorrelationData data, DigitalClientCorrelation record);
    }
}
