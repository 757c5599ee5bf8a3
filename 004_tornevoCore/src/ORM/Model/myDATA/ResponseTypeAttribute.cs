/*
 * Attribute recording the response Type linked to the decorated element.
 */
using System;

namespace tornevo.Core.ORM.Model.myDATA;

public class ResponseTypeAttribute : Attribute
{
	public Type ResponseType { get; }

	public ResponseTypeAttribute(Type responsetype)
	{
		ResponseType = responsetype;
	}
}
