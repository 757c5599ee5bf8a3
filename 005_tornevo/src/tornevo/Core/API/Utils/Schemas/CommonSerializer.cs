/*
 * Turns a parsed SchemaDocument into documentation tables: one root table of top-level properties,
 * one table for each nested object or array of objects, and an enum table for each property with
 * enum values. ProcessSchemaDocument fills the root rows, then walks the property tree recursively
 * and appends tables depth-first. ConvertToPropertyDescription builds each row's type, required
 * and notes columns. FindMissing scans the resulting pair and reports every table, row or enum
 * value whose description is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using tornevo.Core.API.Utils.Encoders;
namespace tornevo.Core.API.Utils.Schemas;

public static class CommonSerializer
{
	public static (List<PropertyAPITable> tables, List<EnumAPITable> enums) ProcessSchemaDocument(APISchemaKind schemaKind,
		SchemaDocument schema)
	{
		var tables = new List<PropertyAPITable>();
		var enums = new List<EnumAPITable>();

		var rootTable = new PropertyAPITable
		{
			TableName = "Body Properties",
			TableDescription = CleanDescription(schema.Description),
			IsRootTable = true,
			Rows = new List<PropertyAPIDescription>()
		};

		// Root rows pass isRootLevel so that a top-level object shows its own name as its type
		// instead of "object".
		foreach (var prop in schema.Properties)
		{
			var propDesc = ConvertToPropertyDescription(schemaKind, prop, isRootLevel: true);
			rootTable.Rows.Add(propDesc);
		}

		tables.Add(rootTable);

		// This second pass runs after the root table is added, so the root table always comes
		// first, followed by nested tables in depth-first order.
		foreach (var prop in schema.Properties)
		{
			ProcessPropertyForTables(schemaKind, prop, tables, enums);
		}

		// Root-level enum tables are appended only after every nested enum table that the
		// recursion above has already added.
		CreateEnumTables(schema.Properties, enums);

		return new ValueTuple<List<PropertyAPITable>,List<EnumAPITable>>(tables, enums);
	}

	private static void ProcessPropertyForTables(APISchemaKind schemaKind, SchemaProperty property, List<PropertyAPITable> tables,
		List<EnumAPITable> enumt)
	{
		// An object with no child properties gets no table of its own; its row still lists it as
		// "object".
		if (property.Types.Contains(SchemaType.Object) && property.Properties.Any())
		{
			var objectTable = CreateObjectTable(schemaKind, property);
			tables.Add(objectTable);

			foreach (var nestedProp in property.Properties)
			{
				ProcessPropertyForTables(schemaKind, nestedProp, tables, enumt);
			}

			CreateEnumTables(property.Properties, enumt);
		}

		// Only arrays whose items are objects with properties get a table, named from the
		// singularized parent name so it matches the row type built in
		// ConvertToPropertyDescription.
		if (property.Types.Contains(SchemaType.Array) &&
		    property.ArrayItems != null &&
		    property.ArrayItems.Types.Contains(SchemaType.Object) &&
		    property.ArrayItems.Properties.Any())
		{
			var arrayItemTable = CreateArrayItemTable(schemaKind, property.ArrayItems, property.Name);
			tables.Add(arrayItemTable);

			foreach (var nestedProp in property.ArrayItems.Properties)
			{
				ProcessPropertyForTables(schemaKind, nestedProp, tables, enumt);
			}

			CreateEnumTables(property.ArrayItems.Properties, enumt);
		}
	}

	private static void CreateEnumTables(List<SchemaProperty> properties, List<EnumAPITable> tables)
	{
		foreach (var prop in properties)
		{
			if (prop.EnumValues.Any())
			{
				// Tables are not merged, so two properties that share the same EnumType each add
				// their own table under the same name.
				var tableName = prop.EnumType ?? prop.Name;
				var table = new EnumAPITable
				{
					TableName = tableName + " Values",
					TableDescription = CleanDescription(prop.Description),
					Rows = prop.EnumValues
						.Select(item => new EnumAPIValue(item.Name, item.Description, item.ShortDescription))
						.ToList()
				};
				tables.Add(table);
			}
		}
	}

	private static PropertyAPIDescription ConvertToPropertyDescription(APISchemaKind schemaKind, SchemaProperty property, bool isRootLevel = false)
	{
		var propDesc = new PropertyAPIDescription(
			name: property.Name,
			description: CleanDescription(property.Description),
			type: null,
			required: GetRequiredValue(schemaKind, property),
			notes: null
		);
		
		var typeInfo = new List<string>();
		
		// Branch order sets precedence: root object, then array, then enum, then plain types. A
		// nested object therefore falls to the last branch and reads "object". An array "orders"
		// of object items reads "order[]", ["string"] items read "string[]", and items with no
		// non-null type read "array".
		if (isRootLevel && property.Types.Contains(SchemaType.Object))
		{
			typeInfo.Add(property.Name);
		}
		else if (property.Types.Contains(SchemaType.Array) && property.ArrayItems != null)
		{
			if (property.ArrayItems.Types.Contains(SchemaType.Object) && property.ArrayItems.Properties.Any())
			{
				var itemTypeName = GenerateArrayItemTypeName(property.Name);
				typeInfo.Add(itemTypeName + "[]");
			}
			else
			{
				var arrayTypes = property.ArrayItems.Types
					.Where(t => t != SchemaType.Null)
					.Select(t => t.ToString().ToLower());
				if (arrayTypes.Any())
				{
					typeInfo.Add(string.Join(" | ", arrayTypes) + "[]");
				}
				else
				{
					typeInfo.Add("array");
				}
			}
		}
		else if (property.EnumValues.Any())
		{
			var enumTypeName = property.EnumType ?? property.Name;
			typeInfo.Add(enumTypeName);
		}
		else
		{
			foreach (var type in property.Types)
			{
				typeInfo.Add(type.ToString().ToLower());
			}
		}
		
		// "null" is appended only when the property is both nullable and required; a nullable
		// optional property shows just its base types.
		if (property.IsNullable && property.IsRequired)
		{
			typeInfo.Add("null");
		}

		propDesc.Type = typeInfo.ToArray();
		propDesc.Notes = GetNotesValue(schemaKind, property);
		return propDesc;
	}

	/// <summary>
	/// Each present constraint becomes one "Label: value" part, joined with ", ". For example,
	/// MinLength 1 and MaxLength 50 give "Min length: 1, Max length: 50". Only the first three
	/// examples are listed.
	/// </summary>
	private static string GetNotesValue(APISchemaKind schemaKind, SchemaProperty property)
	{
		var notes = new List<string>();

		if (property.Validation.MinLength.HasValue)
			notes.Add($"Min length: {property.Validation.MinLength}");

		if (property.Validation.MaxLength.HasValue)
			notes.Add($"Max length: {property.Validation.MaxLength}");

		if (property.Validation.Minimum.HasValue)
			notes.Add($"Minimum: {property.Validation.Minimum}");

		if (property.Validation.Maximum.HasValue)
			notes.Add($"Maximum: {property.Validation.Maximum}");

		if (!string.IsNullOrEmpty(property.Validation.Pattern))
			notes.Add($"Pattern: " + property.Validation.Pattern);

		if (!string.IsNullOrEmpty(property.Validation.Format))
			notes.Add($"Format: " + property.Validation.Format);

		if (!TextUtils.IsEmpty(property.DefaultValue))
			notes.Add($"Default: " + property.DefaultValue);

		if (property.Examples.Any())
			notes.Add($"Examples: " + string.Join(", ", property.Examples.Take(3)));

		return CleanNotes(string.Join(", ", notes));
	}

	private static RequiredEnum? GetRequiredValue(APISchemaKind schemaKind, SchemaProperty property)
	{
		// Response models leave the required column empty; other kinds get Required or Optional.
		return schemaKind == APISchemaKind.ResponseModel ? null : property.IsRequired ? RequiredEnum.Required : RequiredEnum.Optional;
	}
	
	private static PropertyAPITable CreateObjectTable(APISchemaKind schemaKind, SchemaProperty objectProperty)
	{
		var table = new PropertyAPITable
		{
			TableName = (objectProperty.Name + " Properties"),
			TableDescription = CleanDescription(objectProperty.Description),
			IsRootTable = false,
			Rows = new List<PropertyAPIDescription>()
		};

		foreach (var prop in objectProperty.Properties)
		{
			var propDesc = ConvertToPropertyDescription(schemaKind, prop);
			table.Rows.Add(propDesc);
		}

		return table;
	}

	private static PropertyAPITable CreateArrayItemTable(APISchemaKind schemaKind, SchemaProperty arrayItemProperty, string parentPropertyName)
	{
		// Both this table name and the array row's type come from GenerateArrayItemTypeName, which
		// keeps a row linked to its item table.
		var itemTypeName = GenerateArrayItemTypeName(parentPropertyName);
        
		var table = new PropertyAPITable
		{
			TableName = (itemTypeName + " Properties"),
			TableDescription = CleanDescription(arrayItemProperty.Description),
			IsRootTable = false,
			Rows = new List<PropertyAPIDescription>()
		};

		foreach (var prop in arrayItemProperty.Properties)
		{
			var propDesc = ConvertToPropertyDescription(schemaKind, prop);
			table.Rows.Add(propDesc);
		}

		return table;
	}

	/// <summary>
	/// Drops one trailing "s" or "S" when the name is longer than one character, so "orders" gives
	/// "order". Otherwise it appends "Item", so "data" gives "dataItem" and "s" gives "sItem".
	/// </summary>
	private static string GenerateArrayItemTypeName(string parentPropertyName)
	{
		if (parentPropertyName.EndsWith("s", StringComparison.OrdinalIgnoreCase) && parentPropertyName.Length > 1)
		{
			return parentPropertyName.Substring(0, parentPropertyName.Length - 1);
		}
        
		return parentPropertyName + "Item";
	}

	/// <summary>
	/// Null and whitespace-only text both collapse to an empty string.
	/// </summary>
	private static string CleanDescription(string description)
	{
		return string.IsNullOrWhiteSpace(description) ? "" : description;
	}

	private static string CleanNotes(string notes)
	{
		return string.IsNullOrWhiteSpace(notes) ? "" : notes;
	}
	
	/// <summary>
	/// Errors are keyed by the table name alone or by "Table.Property", for example "Body
	/// Properties.id".
	/// </summary>
	public static Result FindMissing((List<PropertyAPITable> tables, List<EnumAPITable> enums) tables)
	{
		var result = new Result();
		
		foreach (var table in tables.tables)
		{
			if (TextUtils.IsEmpty(table.TableDescription))
				result.AddError("Missing table description", table.TableName ?? "");
			
			foreach (var prop in table.Rows)
			{
				if (TextUtils.IsEmpty(prop.Description))
					result.AddError("Missing property description", (table.TableName + "." + prop.Name));
			}
		}

		foreach (var table in tables.enums)
		{
			if (TextUtils.IsEmpty(table.TableDescription))
				result.AddError("Missing enum table description", table.TableName ?? "");
			
			foreach (var prop in table.Rows)
			{
				if (TextUtils.IsEmpty(prop.Description))
					result.AddError("Missing enum value description", (table.TableName + "." + prop.Name));
			}
		}
		
		return result;
	}
}
