/*
 * Query result holding an array of content, plus a paging token and a record count exposed to the
 * API.
 */
using tornevo.Core.DataTypes.Entities.Interfaces;

namespace tornevo.Core.DataTypes.Entities.Base;

using System;
using System.Linq;
using tornevo.Core.API;
using tornevo.Core.ORM.Model;

public class QueryResult<TContent> : Result<TContent[]>, IAPI_QueryResponseResult<TContent> where TContent : class
{

    [ModelAttributesAPI]
    public string? NextToken { get; set; } = null;

    public QueryResult() { }
    [ModelAttributesAPI]
    public int RecordsCount => Content?.Count() ?? 0;
    /// <summary>
    /// Takes the other result's NextToken when it has one before the base check runs; a null token
    /// keeps the current value.
    /// </summary>
    public override Result<T> Check<T>(Result<T> other, Type? setExcType = null)
    {
        if (other is IAPI_QueryResponseResult query)
        {
            if (query.NextToken != null) NextToken = query.NextToken;
        }
        return base.Check(other, setExcType);
    }
}
