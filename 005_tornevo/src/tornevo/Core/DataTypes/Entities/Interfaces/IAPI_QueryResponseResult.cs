namespace tornevo.Core.DataTypes.Entities.Interfaces;
public interface IAPI_QueryResponseResult<TContent> : IAPI_ResponseResult<TContent[]>, IAPI_QueryResponseResult where TContent : class
{
    /// <summary>
    /// Null content counts as zero records rather than throwing (QueryResult implements it).
    /// </summary>
    int RecordsCount { get; }
}
