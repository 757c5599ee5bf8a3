namespace tornevo.Core.WebRequests.Provider
{
    /// <summary>
    /// Marks a result item that came from the e-invoicing provider.
    /// </summary>
    public interface IProviderResultItem
    {
    }
}
