/*
 * Serializes only the properties that a type declares itself, dropping everything it inherits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace tornevo.Core.API.Utils.Serialization;

public class IgnoreBaseClassPropertiesResolver : BaseContractResolver
{
	public static JsonSerializerSettings Settings = new JsonSerializerSettings
	{
		ContractResolver = new IgnoreBaseClassPropertiesResolver()
	};

	protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
	{
		var props = base.CreateProperties(type, memberSerialization);
		// Keeps a property only if its declaring type is exactly this type: for B deriving from A,
		// A's properties are left out when B is serialized.
		return props.Where(p => p.DeclaringType == type).ToList(); // exclude inherited members
	}
}
