/*
 * Attribute recording the result Type linked to the decorated element.
 */
using System;

namespace tornevo.Core.ORM.Model.myDATA;

public class MyDATAResultAttribute : Attribute
{
	public Type ResultType { get; }

	public MyDATAResultAttribute(Type resulttype)
	{
		ResultType = resulttype;
	}
}
