namespace alneria.Connectivity
{
    /// <summary>
    /// Whether a schema object is a table or a view (INFORMATION_SCHEMA.TABLES.TABLE_TYPE).
    /// </summary>
    public enum TableTypeEnum
    {
        Table,
        View,
    }
}
