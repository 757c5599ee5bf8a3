/*
 * A Newtonsoft.Json.Schema generation provider that stamps each generated schema with its CLR
 * type's short name under "x-clr-type" and, when enabled, with the assembly-qualified name under
 * "x-clr-type-full". Static helpers read these marks back or strip them.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Schema;
using Newtonsoft.Json.Schema.Generation;
using Newtonsoft.Json.Linq;

namespace tornevo.Core.API.Utils.Schemas;

public class DeclaringTypeSchemaProvider : JSchemaGenerationProvider
{
	public const string ExtensionKey = "x-clr-type";
	public const string ExtensionKeyFullName = "x-clr-type-full";

	private readonly bool _includeFullName;

	/// <summary>
	/// Each thread keeps its own set, created lazily on first access, because a ThreadStatic
	/// field's initializer would run on only one thread.
	/// </summary>
	[ThreadStatic] private static HashSet<Type> _processingTypes;

	private static HashSet<Type> ProcessingTypes => _processingTypes ?? (_processingTypes = new HashSet<Type>());

	public DeclaringTypeSchemaProvider(bool includeFullName = false)
	{
		_includeFullName = includeFullName;
	}

	public override JSchema GetSchema(JSchemaTypeGenerationContext context)
	{
		var type = context.ObjectType;

		// Prevent infinite recursion
		if (ProcessingTypes.Contains(type))
			return null; // Let default generator handle it

		// The type is marked before the generator is called again, so the nested GetSchema call
		// for the same type returns null and default generation handles it. The finally block
		// clears the mark even when generation throws.
		ProcessingTypes.Add(type);
		try
		{
			var schema = context.Generator.Generate(type);
			AddTypeInfo(schema, type);
			return schema;
		}
		finally
		{
			ProcessingTypes.Remove(type);
		}
	}

	private void AddTypeInfo(JSchema schema, Type type)
	{
		if (schema == null || type == null)
			return;

		schema.ExtensionData[ExtensionKey] = JValue.CreateString(type.Name);

		if (_includeFullName)
		{
			schema.ExtensionData[ExtensionKeyFullName] = JValue.CreateString(type.AssemblyQualifiedName);
		}
	}

	public static string GetDeclaringTypeName(JSchema schema)
	{
		if (schema?.ExtensionData == null) return null;

		// This reads only the short name; the full name is read by GetDeclaringType.
		if (schema.ExtensionData.TryGetValue(ExtensionKey, out var token))
			return token.Value<string>();

		return null;
	}

	public static Type GetDeclaringType(JSchema schema)
	{
		if (schema?.ExtensionData == null) return null;

		if (schema.ExtensionData.TryGetValue(ExtensionKeyFullName, out var token))
		{
			var typeName = token.Value<string>();
			// The assembly-qualified name lets Type.GetType load the type from outside the calling
			// assembly; the result is null when the type cannot be resolved.
			if (!string.IsNullOrEmpty(typeName))
				return Type.GetType(typeName);
		}

		return null;
	}

	public static void RemoveDeclaringTypeInfo(JSchema schema)
	{
		if (schema?.ExtensionData == null) return;

		schema.ExtensionData.Remove(ExtensionKey);
		schema.ExtensionData.Remove(ExtensionKeyFullName);
	}
}
