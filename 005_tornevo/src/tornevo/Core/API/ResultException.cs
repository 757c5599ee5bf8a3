/*
 * Exception carrying a ResultItem: its message puts the given message and the item's text on
 * separate lines, and the Result form uses the first error and any exception.
 */
using System;
using tornevo.Core.API.Utils;

namespace tornevo.Core.API;

public class ResultException : Exception
{
    public ResultException(Result result) : this(result.GetFirstError, result.GetFirstError?.Message, result.GetAnyException())
    {
    }

    public ResultException(ResultItem resultItem, string message = null, Exception inner = null) : base(new[] { message, resultItem?.ToString() }.ToTextLines(), inner)
    {
        this.ResultItem = resultItem;
    }

    public ResultItem ResultItem { get; set; }
}
