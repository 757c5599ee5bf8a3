/*
 * Builds an XML API serializer; each call returns a new EnhancedXmlApiSerializer with no further
 * configuration.
 */
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.ORM.Model.Logging;
using Spectre.Console;

namespace tornevo.Core.API.Utils.Serialization;

public static class EnhancedSerializerFactory
{
	public static EnhancedApiSerializerBase.EnhancedXmlApiSerializer CreateAADEXmlSerializer()
	{
		var serializer = new EnhancedApiSerializerBase.EnhancedXmlApiSerializer();

		return serializer;
	}
}
