using tornevo.Core.API;
using tornevo.Core.ORM.Model.External.AADE.DCL;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.Services.AADE.DigitalClient.Validation;

namespace tornevo.Core.Services.AADE.DigitalClient.Validation
{
    /// <summary>
    /// Validation entry points for digital client data; each returns a Result rather than throwing,
    /// so callers must inspect it before proceeding.
    /// </summary>
    public interface IDigitalClientValidationService
    {
        /// <summary>
        /// Validates correlation data
        /// </summary>
        /// <param name="data">The correlation data to validate</param>
        /// <returns>Validation result</returns>
        Result ValidateCorrelationData(DigitalClientCorrelationData data);

        /// <summary>
        /// Validates create data
        /// </summary>
        /// <param name="data">The create data to validate</param>
        /// <param name="userInfo">User information for branch validation</param>
        /// <returns>Validation result</returns>
        Result ValidateCreateData(DigitalClientCreateData data, UserInfo userInfo = null);

        /// <summary>
        /// Validates update data
        /// </summary>
        /// <param name="data">The update data to validate</param>
        /// <param name="userInfo">User information for branch validation</param>
        /// <returns>Validation result</returns>
        Result ValidateUpdateData(tornevo.Core.Services.AADE.DigitalClient.Integration.DigitalClientUpdateData data, UserInfo userInfo = null);

        /// <summary>
        /// Validates completion data
        /// </summary>
        /// <param name="data">The completion data to validate</param>
        /// <param name="userInfo">User information for branch validation</param>
        /// <returns>Validation result</returns>
        Result ValidateCompletionData(tornevo.Core.Services.AADE.DigitalClient.Integration.DigitalClientCompletionData data, UserInfo userInfo = null);

        /// <summary>
        /// Validates a VAT number
        /// </summary>
        /// <param name="vatNumber">The VAT number to validate</param>
        /// <param name="country">The country type</param>
        /// <returns>Validation result</returns>
        Result ValidateVatNumber(string vatNumber, CountryType? country = null);

        /// <summary>
        /// Validates a branch number
        /// </summary>
        /// <param name="branch">The branch number to validate</param>
        /// <param name="userInfo">The user information containing available branches</param>
        /// <returns>Validation result</returns>
        Result ValidateBranch(int branch, UserInfo userInfo);

        /// <summary>
        /// Validates date range
        /// </summary>
        /// <param name="fromDate">From date</param>
        /// <param name="toDate">To date</param>
        /// <returns>Validation result</returns>
        Result ValidateDateRange(DateTime? fromDate, DateTime? toDate);

        /// <summary>
        /// Validates comments
        /// </summary>
        /// <param name="comments">The comments to validate</param>
        /// <returns>Validation result</returns>
        Result ValidateComments(string comments);
    }
}
