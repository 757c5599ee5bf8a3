namespace tornevo.Core.ProviderService.DynamoDB;

/// <summary>
/// A request the provider service received, kept in the requests table by path and time.
/// </summary>
public class ProviderRequest
{
	public string RequestPath { get; set; }
	public string Timestamp { get; set; }
}
