namespace tornevo.Core.DataTypes.Entities.Interfaces
{
    /// <summary>
    /// Marks a result that is returned as the response of an API call.
    /// </summary>
    public interface IAPI_ResponseResult
    {
    }

    /// <summary>
    /// An API response carrying its content.
    /// </summary>
    public interface IAPI_ResponseResult<TContent> : IAPI_ResponseResult where TContent : class
    {
        TContent Content { get; set; }
    }
}
