namespace alneria.Connectivity
{
    /// <summary>
    /// The number of records a query is expected to return (-1: not checked). ModelQueryPropertyAttribute
    /// holds it per property; a search request holds it for the whole query.
    /// </summary>
    public interface IQueryResultExpectations
    {
        int ExpectedCountMin { get; set; }
        int ExpectedCountMax { get; set; }
    }
}
