namespace tornevo.Core.API.ProductKeys
{
    /// <summary>
    /// Enumerates the supported API methods for LimeLM (Lime License Manager) operations.
    /// </summary>
    public enum LimeLMApiMethods
    {
        /// <summary>
        /// Search product keys by multiple advanced parameters/filtering criteria.
        /// Used for flexible querying by attributes such as date ranges, creation user, status, project name, etc.
        /// </summary>
        pkey_advancedSearch,

        /// <summary>
        /// Retrieve product key account activity based on activation state.
        /// Supports filtering by 'activated', 'unactivated', or 'all' states.
        /// </summary>
        pkey_activity,

        /// <summary>
        /// Search for product keys with custom filtering and limit options.
        /// Admins can filter by product, company, or the user who created the key.
        /// </summary>
        pkey_find,

        /// <summary>
        /// Modify any details of a product key (activation status, comments, remaining valid days, suspended).
        /// </summary>
        pkey_setDetails,

        /// <summary>
        /// Create a manual activation request for a given product key and hardware fingerprint.
        /// </summary>
        pkey_manualActivation,

        /// <summary>
        /// Delete product key account activations based on provided criteria.
        /// Can specify company, product, hardware, user, or time-range for deactivation.
        /// </summary>
        pkey_deactivate,

        /// <summary>
        /// Get the internal product key ID (PID) by searching by key value or other attributes.
        /// </summary>
        pkey_getID,

        /// <summary>
        /// Retrieve all details and historical activations for a specified product key.
        /// </summary>
        pkey_getDetails,

        /// <summary>
        /// Generate new software keys based on specified parameters, including number of keys, expiration, renewals, test keys, etc.
        /// </summary>
        pkey_generate,
    }
}
