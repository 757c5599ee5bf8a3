namespace tornevo.Core.API;

/// <summary>
/// Only fields, such as enum members, can carry it. The defaults (HttpStatusAttribute.cs) are no
/// message and all methods except HEAD.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public partial class HttpStatusAttribute
{
	public string ResponseMessage => Description;
	public HttpMethods ApplicableMethods => Methods;
}
