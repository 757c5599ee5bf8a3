/*
 * Plain property holder implementing IResponse, with no logic of its own.
 */
namespace Tlk.API.AI;

public class ResponseBase : IResponse
{
	public UsageBase Usage { get; set; }
	public string Model { get; set; }
	public IMessage Message { get; set; }
}
