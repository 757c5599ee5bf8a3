/*
 * Kinds of database operations for logging, from opening connections and running statements to RDS
 * token creation, transactions and disposal.
 */
namespace tornevo.Core.Connectivity.Logging
{
    public enum DbOperationType
    {
        OpenConnection,
        CloseConnection,
        SelectQuery,
        InsertStatement,
        UpdateStatement,
        AwsRdsTokenCreation,
        DeleteStatement,
        StoredProcedure,
        Transaction,
        Disposing
    }
}
