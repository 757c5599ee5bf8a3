namespace alneria.Connectivity
{
    /// <summary>
    /// How an insert treats the identity (primary key) column: No lets the database assign it,
    /// IncludePrimaryKey writes the given key, OnlyIdentityInsert only switches identity insert on.
    /// </summary>
    public enum IdentityInsert {
        No,
        OnlyIdentityInsert,
        IncludePrimaryKey
    }
}
