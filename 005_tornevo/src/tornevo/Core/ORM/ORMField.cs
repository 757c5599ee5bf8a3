/*
 * Describes one mapped property together with its attributes, a current and an original value, and
 * an optional custom field. The attributes are copied at construction, and PropertyName comes from
 * the property they point to. Values are read from or written to an ORM object through reflection.
 */
using tornevo.Core.DataTypes;
using tornevo.Core.Utils.Markdown;
using System.Reflection;
using tornevo.Core.ORM.Model;
using Newtonsoft.Json;

namespace tornevo.Core.ORM
{
	public class ORMField : Describable, TContent
	{
		CustomField? customField;

		public ORMField(PropertyInfo p, AllAttrs attrs, object value = null, object origvalue = null,CustomField customField = null) 
		{
			if(attrs!=null)
				this.AllAttributes = new AllAttrs(attrs.PropInfo ?? p, attrs.ModelAttr, attrs.CommonAttr);
			else
				this.AllAttributes = new AllAttrs(p,null,null);

			this.PropertyName = PropertyInfo?.Name;
			this.Value = value;
			this.OrigValue = origvalue;
			this.customField = customField;
		}

		[JsonIgnore]
		public ModelAttributes? FieldAttributes { get => AllAttributes?.ModelAttr; }

		[JsonIgnore]
		public AllAttrs AllAttributes { get; set; }

		public object? Value {get;set;}
		public object OrigValue { get; set; }
		public string? PropertyName { get; private set; }

		/// <summary>
		/// A custom field's name takes priority over the property name.
		/// </summary>
		public string? GetPropertyName()=>customField?.cufi_name??PropertyName;

		public bool IsCustomField => customField != null;

		public string Description { get => AllAttributes?.CommonAttr?.GetOneDescription(); }

		[JsonIgnore]
		public string ReflectedTypeName { get => PropertyInfo?.ReflectedType?.Name; }

		[JsonIgnore]

		public PropertyInfo? PropertyInfo { get => AllAttributes?.PropInfo; }
		[JsonIgnore]
		public System.Data.Common.DbParameter? DbParameter { get; set; }
		public string FieldName { get => FieldAttributes?.Field; }
		

		string TContent.PropertyName { get => PropertyName; set => PropertyName = value; }

		public void SetValue(object value,ORMObject obj)
		{
			// Writes only to the object; the cached Value is left unchanged.
			PropertyInfo.SetValue(obj, value);
		}

		internal object? GetValue(ORMObject obj)
		{
			// Reads the current value from the object and also caches it in Value.
			Value = PropertyInfo.GetValue(obj);
			return Value;
		}
		/// <summary>
		/// For class Customer and property Name the translation key is "Customer_Name"; without a
		/// translation the property name is returned.
		/// </summary>
		public string S(string? lang = null) => Translations.S(PropertyInfo.DeclaringType.Name + "_" + PropertyName)?? PropertyName;

		public object? GetValue() => Value;

		public override string Describe(LangEnum lang, DescriptionStyles style, bool onlyWithValue)
		{
			return base.Describe(lang, style, onlyWithValue);
		}
	}
}
