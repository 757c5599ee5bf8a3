/*
 * Sign-provider response carrying an optional URL scheme and EFTPOS parameters, built with the
 * SignBox kind.
 */
using tornevo.Core.ORM.Model;
using tornevo.Core.WebRequests.Provider;

namespace tornevo.Core.WebRequests.Parochos;

public class EFTPOSResultResponse : ProviderMyDataResult<(string? URLScheme, string? EFTPOSParameters)?>, ISignProviderResponse
{
    public EFTPOSResultResponse() : base(InvRequestKind.SignBox, null)
    {
    }
}
