namespace tornevo.Core.WebRequests.Parochos
{
    /// <summary>
    /// The response of the signing provider at the end of a payment transaction (Parochos, EFTPOS or
    /// the provider service); callers tell the kinds apart by type.
    /// </summary>
    public interface ISignProviderResponse
    {
    }
}
