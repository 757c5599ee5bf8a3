/*
 * Attribute recording the request Type linked to the decorated element.
 */
using System;

namespace tornevo.Core.ORM.Model.myDATA;

public class RequestTypeAttribute : Attribute
{
	public Type RequestType { get; }

	public RequestTypeAttribute(Type requesttype)
	{
		RequestType = requesttype;
	}
}
