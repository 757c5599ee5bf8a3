namespace tornevo.Core.Aws
{
    /// <summary>
    /// None is 0, so querying does not repeat on empty results unless this is set explicitly.
    /// </summary>
    public enum StopQueryStrategy
    {
        None,                // No stop behavior
        GetEmptyResultsAgain // Continue querying until results are no longer empty
    }
}
