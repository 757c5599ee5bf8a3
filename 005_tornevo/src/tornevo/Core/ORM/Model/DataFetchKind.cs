/*
 * How much of a record a fetch brings: unknown, the full record, or a partial record with joins.
 */
namespace tornevo.Core.ORM.Model;

public enum DataFetchKind
{
    Unknown = 0,
    FullRecordFetch = 1,
    NotFullRecordWithJoins = 2
}
