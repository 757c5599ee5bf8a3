/*
 * Puts a single async HTTP send behind an interface that callers can substitute.
 */
namespace Tlk.WebRequests;

public interface IHttpClientWrapper
{
	Task<HttpResponseMessage> SendAsync(HttpRequestMessage request);
}
