namespace tornevo.Core.DataTypes.Entities.Interfaces
{
    /// <summary>
    /// Interface for providing results from API response.
    /// </summary>
    public interface IAPI_QueryResponseResult
    {
        /// <summary>
        /// Is the token for the next page of responses.
        /// </summary>
        string NextToken { get; set; }
    }
}
