namespace tornevo.Core.Aws
{
    /// <summary>
    /// The ORDER BY direction of a PartiQL query on the table's sort key; NONE leaves ORDER BY out.
    /// </summary>
    public enum OrderBySortKey
    {
        NONE,
        ASC,
        DESC,
    }
}
