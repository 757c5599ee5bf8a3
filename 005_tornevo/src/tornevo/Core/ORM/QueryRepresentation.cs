/*
 * Pairs the text of a WHERE clause with the values for the parameter names it contains.
 */
using tornevo.Core.API.Utils;

namespace tornevo.Core.ORM;

public class QueryRepresentation
{
    public QueryRepresentation(string queryClause, Dict parameters)
    {
        QueryClause = queryClause;
        Parameters = parameters;
    }

    public string QueryClause { get; set; }
    public Dict Parameters { get; set; }
}
