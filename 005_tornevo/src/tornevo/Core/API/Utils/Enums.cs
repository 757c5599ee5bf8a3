using System.Globalization;
using System.Resources;

using tornevo.Core.ORM.Interfaces;

namespace tornevo.Core.API.Utils;

/// <summary>
/// Keeps several names for an enum field; the first becomes the base description.
/// </summary>
public class EnumAttribute : ORM.Model.Attributes.CommonAttribute
{
	/// <summary>
	/// A null array passes null to the base and leaves Names null.
	/// </summary>
	public EnumAttribute(params string[] names) : base(names?.FirstOrDefault())
	{
		Names = names;
		this.DescriptionStyle |= DataTypes.DescriptionStyles.UseDescription;
	}
	public EnumAttribute(string desc, string shortdesc, bool showIntValue = false) : this(new string[] { desc, shortdesc })
	{
		// Unless asked, the integer value of the enum is hidden when it is described.
		if (!showIntValue) this.DescriptionStyle |= DataTypes.DescriptionStyles.IgnoreEnumIntValue;
		ShortDescription = shortdesc;
	}
	public string[] Names { get; }
	public string PropertyName { get; set; }

	public T? TryParse<T>(string value) where T : struct
	{
		// The parse result is ignored; a failed parse gives default(T), not null, so the returned
		// value is never null.
		Enum.TryParse<T>(value, out var parsedenum);
		return parsedenum;
	}
}

/// <summary>
/// Attribute to store additional information about an enum field. You should use an enum extension method to acces this attribute
/// for example:
/// <code> DocumentsColumns[] columns = ((DocumentsColumns[])Enum.GetValues(typeof(DocumentsColumns)))
///			.Where(f => f.GetEnumAttr<DbColumnAttribute>()?.ConvertTo == sourceid).ToArray();
///	</code>
/// </summary>
public class EnumAttribute<TEnumOther> : EnumAttribute where TEnumOther : struct
{
	public EnumAttribute(params string[] names) : base(names)
	{
	}

	public EnumAttribute(TEnumOther mapto, string desc, string shortdesc, bool showIntValue = false) : base(desc, shortdesc, showIntValue)
	{
		MapTo = mapto;
	}
	public TEnumOther? MapTo { get; set; }
}

public class ResultEnumAttribute : EnumAttribute
{
	public ResultEnumAttribute(string descriptionEn, string descriptionGr, int code)
	: this(descriptionEn, descriptionGr, ErrorSeverity.None, code)
	{
	}

	public ResultEnumAttribute(string descriptionEn, string descriptionGr, ErrorSeverity severity = ErrorSeverity.None, int code = 0)
		: base(descriptionEn, descriptionGr)
	{
		// The result code is kept in Order.
		this.Order = code;
		this.Severiry = severity;
	}
	public ErrorSeverity? Severiry { get; set; }

	/// <summary>
	/// Only Error severity counts; warnings and None give false.
	/// </summary>
	public bool IsError => Severiry == ErrorSeverity.Error;
}

public class ErrorEnumAttribute : ResultEnumAttribute
{
	public ErrorEnumAttribute(string descriptionEn, string descriptionGr, int code = 0)
		: base(descriptionEn, descriptionGr, ErrorSeverity.Error, code)
	{
	}
}

public class Enums
{
	/// <summary>
	/// Support:
	/// <code>DocumentState[] states = Enums.FilterEnumByAttribute<DocumentState, StateAttribute>().ToArray(); --returns states that contain StateAttribute</code>
	/// </summary>
	public static IEnumerable<TEnum> FilterEnumByAttribute<TEnum, TAttribute>() where TEnum : struct where TAttribute : class
	{
		// Enum members are public static fields; the enum's value__ field is an instance field, so
		// it is left out.
		foreach (var field in typeof(TEnum).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.GetField))
		{

			// Inherited attributes are not checked.
			if (field.GetCustomAttributes(typeof(TAttribute), false).Length > 0)
				yield return ((TEnum)field.GetValue(null));
		}
	}

	public static string TranslateEnum<T>(T enumvalue, string language = null)
	{
		return TranslateEnum<T>((string)null, enumvalue, language);
	}
	/// <summary>
	/// suports passing an instance of an enum item that uses localization based on a resource file
	/// for example returns Delayed for DocumentStatus.DELAYED if language = ResourceLanguage.English which corresponds to DocumentStatus_DELAYED key in Resource1.en.resx or
	/// Καθυστερημένα if ResourceLanguage.Greek is passed in which corresponds to DocumentStatus_DELAYED key in Resource1.el.resx
	/// </summary>
	/// <typeparam name="T"></typeparam>
	/// <param name="resource_suffix">use this to pass an suffix for the resource key for example "ES" which is passed to system database to differentiate between external sources</param>
	/// <param name="enumvalue"></param>
	/// <param name="language">if not passed in applicaction CultureInfo.CurrentUICulture.Parent.Name is used</param>
	public static string TranslateEnum<T>(string resource_suffix, T enumvalue, string language = null)
	{
		// The key is "[suffix_]TypeName_Value", e.g. suffix "ES" with DocumentStatus.DELAYED gives
		// "ES_DocumentStatus_DELAYED".
		resource_suffix = !string.IsNullOrWhiteSpace(resource_suffix) ? resource_suffix + "_" : "";
		var name = $"{resource_suffix}{typeof(T).Name}_{enumvalue.ToString()}";
		return Translations.S(name, language, Resource1.ResourceManager);
	}
}
