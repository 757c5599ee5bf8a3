/*
 * Holds the message returned when a payment session is aborted through AbortSessionId.
 */
namespace tornevo.Core.API.External.POS.Services;

public class AbortSessionResponse : IPosResponse
{
    public string Message { get; set; }
}
