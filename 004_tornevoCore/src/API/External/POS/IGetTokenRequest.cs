namespace tornevo.Core.API.External.POS;

/// <summary>
/// The body of a provider's token (login) request.
/// </summary>
public interface IGetTokenRequest
{
    string? RequestId { get; set; }
}
