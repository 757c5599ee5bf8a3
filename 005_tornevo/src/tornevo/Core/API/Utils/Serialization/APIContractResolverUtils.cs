using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.ORM.Model.Logging;
using Spectre.Console;
using YamlDotNet.Core;

namespace tornevo.Core.API.Utils.Serialization;

/// <summary>
/// Shared helpers for choosing which model attribute, field name and description a property gets
/// for a given API.
/// </summary>
public static class APIContractResolverUtils
{
	/// <summary>
	/// Returns the property together with its matching attribute, description and field name. The
	/// result carries an error, not a null value, when no attribute matches.
	/// </summary>
	internal static Result<(PropertyInfo Property, ModelAttributes Attr, DescriptionWithVisibility? Description, string FieldName)> GetModelAttribute(PropertyInfo prop, AllAttrsMany attrs, Type[] allowed, APIProviderEnum[] accepted, DecideFieldSource? fieldSource = null)
	{
		Result<(PropertyInfo Property, ModelAttributes Attr, DescriptionWithVisibility? Description, string FieldName)> r = new();
		// we look which model attribute is attached to the property and is allowed
		var attr = IsAllowed(prop, attrs.ModelAttrs?.ToArray(), allowed, accepted);

		if (attr != null)
		{
			// get the field name for this property in this api
			// this depends on the attribute or the property name
			var fieldName = GetFieldName(prop, attr, fieldSource);
			// get the description from the common attribute, if provided
			var description = GetDescription(prop, attrs.CommonAttr);

			r.Object = (prop, attr, description, fieldName);
		}
		else //this may happen for LTypeIn in the GetPropertyFrom, since all properties are checked for ModelAttributes of type LTypeIn
			r.AddError("No appropriate ModelAttributes found for property: " + prop.Name);

		return r;
	}

	private static DescriptionWithVisibility? GetDescription(PropertyInfo prop, CommonAttribute? commonAttr)
	{
		return commonAttr?
			.GetOneDescriptionWithVisibility();
	}

	/// <summary>
	/// An explicit fieldSource overrides the source set on the attribute. The method falls back to
	/// the property name when the source is Attribute but Field is null.
	/// </summary>
	internal static string GetFieldName(PropertyInfo prop, ModelAttributes attr, DecideFieldSource? fieldSource)
	{
		var source = fieldSource ?? attr.FieldSource;
		switch (source)
		{
			case DecideFieldSource.PropertyName:
				return prop.Name;

			case (DecideFieldSource.AttributeFieldName):
				if (attr.Field is { } value)
				{
					return value;
				}

				break;
		}

		return prop.Name;
	}


	/// <summary>
	/// Checks if the property has
	/// - any of the ModelAttributes which are in the allowed parameter or are assignable from them
	/// - or those which have the provided APIProvider
	/// and returns the first of these attributes
	/// </summary>
	/// <param name="prop"></param>
	/// <param name="allowed"></param>
	/// <param name="accepted"></param>
	/// <returns></returns>
	internal static ModelAttributes? IsAllowed(PropertyInfo prop, ModelAttributes[] propattrs, Type[] allowed, APIProviderEnum[] accepted)
	{
		//no attributes : not allowed
		//no allowed or propattrs : not allowed
		if (!allowed.HasAny(true) || !propattrs.HasAny(true))
			return null;

		foreach (var propattr in propattrs)
		{
			// A null accepted array counts as no match rather than an error.
			if (accepted?.Contains(propattr.ApiProvider) ?? false)
				return propattr;

			foreach (var typename in allowed)
			{
				if (typename.IsAssignableFrom(propattr.GetType()))
				{
					return propattr;
				}
			}
		}

		return null;
	}

	internal static void Log(string memberName, string text)
	{
		// Escaped because the text can contain square brackets, which the console would read as
		// markup.
		Configuration.ConsoleOut.LogInfo(text.EscapeMarkup());
	}

	internal static void Log(string text)
	{
		Configuration.ConsoleOut.LogInfo(text);
	}

	internal static void Log(MemberInfo member, JsonProperty property) => Log(member.Name, property);

	internal static void Log(string memberName, JsonProperty property)
	{
		// number of blank spaces at the start of the first row
		var indents = 1;
		//we cannot use the Markdown text rendering because we may not place any square brackets in the text we want to output
		var text = new string[]
		{
			$"\n CreateProperty()\n Property: {memberName}",
			$"  Initial configuration:",
			$"  DefaultValueHandling:,{property.DefaultValueHandling}",
			$"  DeclaringType: {property.DeclaringType?.FullName}",
			$"  PropertyType: {property.PropertyType?.FullName}",
			$"  PropertyName: {property.PropertyName}",
			$"  NullValueHandling: {property.NullValueHandling}",
			$"  Ignored: {property.Ignored}",
			$"  Required: {property.Required}",
			$"  Writable: {property.Writable}",
			$"  HasMemberAttribute: {property.HasMemberAttribute}",
			$"  Order: {property.Order}",
			$"  ShouldSerialize present (false = null): {property.ShouldSerialize != null}",
		}.ToTextLines(false, insertPrefix: new string(' ', indents));

		Log(memberName, text);
	}

	internal static void Log(MemberInfo member, string v)
	{
		Log(member.Name, v);
	}

	/// <summary>
	/// Only ChangesOnly gets a custom Required rule; every other value, including null, leaves the
	/// default handling.
	/// </summary>
	public static Func<PropertyInfoExt, bool, Required>? GetFromUpdateRequirement(UpdateRequirement? update)
	{
		return update == UpdateRequirement.ChangesOnly ? PartialUpdateHandling : null;
	}

	private static Required PartialUpdateHandling(PropertyInfoExt p, bool allowNulls)
	{
		// This is a partial update, which is a special case.
		if (p.ApiProvider == APIProviderEnum.PKey)
		{
			// PKey properties are always required, even in partial updates.
			return Required.Always;
		}

		// Otherwise, the default handling applies.
		return Required.Default;
	}
}
