/*
 * A query condition that can validate itself and render itself as a QueryRepresentation, with an
 * optional config and language.
 */
namespace tornevo.Core.ORM.Interfaces;
using API;

public interface ICondition
{
    Result<QueryRepresentation> ToQueryFormat(QueryConfig? config, string language = null);

    ResultItem Validate();
}
