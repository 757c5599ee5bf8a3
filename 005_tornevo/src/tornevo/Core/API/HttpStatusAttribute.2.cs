namespace tornevo.Core.API;

/// <summary>
/// Only fields, such as enum members, can carry it. The defaults are no message and all methods
/// except HEAD.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class HttpStatusAttribute(string message = null, HttpMethods applicableMethods = HttpMethods.ALL) : Attribute
{
	public string ResponseMessage { get; } = message;
	public HttpMethods ApplicableMethods { get; } = applicableMethods;
}
