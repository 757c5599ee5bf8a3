#nullable enable
using System;
using System.Linq;
using System.Reflection;
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.Output.Components
{
    /// <summary>
    /// What a console prompt shows and checks for one value: label (after an optional prefix),
    /// optional/required marker, default value, whether the answer is echoed, and the property
    /// and attributes it edits.
    /// </summary>
    public class ControlInfo
    {
        public string? labelPrefix;
        public string? label;
        public bool optional;
        public object? defaultValue;
        public bool writeResult;
        public PropertyInfo? Prop { get; }
        public ModelAttributes? Attr { get; }
        public CommonAttribute? CommonAttr { get; }

        public ControlInfo()
        {
        }

        /// <summary>
        /// The label is the property's description (CommonAttribute), else its name.
        /// </summary>
        public ControlInfo(object? defaultValue, string? labelPrefix, bool optional, PropertyInfo? prop = null, ModelAttributes? attr = null, CommonAttribute? commonAttr = null)
        {
            this.defaultValue = defaultValue;
            this.labelPrefix = labelPrefix;
            this.optional = optional;
            Prop = prop;
            Attr = attr;
            CommonAttr = commonAttr;
            label = commonAttr?.GetOneDescription() ?? prop?.Name;
        }

        /// <summary>
        /// Checks the value against the range of the property's ModelPropertyAttribute; null when
        /// it is valid or the property has no range.
        /// </summary>
        public ResultItem? Validate<T>(IComparable<T> value)
        {
            var ranged = Prop?.GetCustomAttributes(true).FirstOrDefault(a => a.GetType().IsGenericType
                && a.GetType().GetGenericTypeDefinition() == typeof(ModelPropertyAttribute<>)
                && a.GetType().GetGenericArguments()[0] == typeof(T));
            if (ranged == null || value is not T v)
                return null;
            return ranged.GetType().GetMethod("ValidateValue", new[] { typeof(T) })?.Invoke(ranged, new object[] { v! }) as ResultItem;
        }

        /// <summary>
        /// Converts an entered value to the property's type; null when it cannot.
        /// </summary>
        public object? UpdateValue(PropertyInfo prop, object value)
        {
            var type = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
            if (type.IsInstanceOfType(value))
                return value;
            try
            {
                return type.IsEnum ? Enum.Parse(type, value.ToString()) : Convert.ChangeType(value, type);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
