namespace alneria.Connectivity
{
    /// <summary>
    /// The kind of database a connection talks to.
    /// </summary>
    public enum DatabaseKindEnum
    {
        SqlCe,
        Sqlite,
        SqlServer,
        MySqlServer,
    }
}
