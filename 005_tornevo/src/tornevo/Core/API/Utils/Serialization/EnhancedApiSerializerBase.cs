/*
 * Converts objects to XML and back using per-property metadata. The metadata is read once per type
 * from each property's first API attribute and kept in static caches that every serializer
 * instance shares. The base class decides per property whether to write it (provision, option
 * flags, optional condition), adjusts the value (enum name or default), validates objects and
 * builds parameter strings. Serialize validates first, then emits one element per kept property in
 * sorted order, folding properties whose dotted field path shares a first segment into one wrapper
 * element. Deserialization parses the text, walks the target type's metadata and finds each
 * element by its path. It converts leaf text or recurses into nested objects and collections,
 * writing only non-null results, so absent or unconvertible elements leave the target's existing
 * values.
 */
using System.Xml.Linq;

using tornevo.Core.API.Utils.Reflection;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;

using Tlk.API.Utils;

using System.Collections;
using System.Globalization;
using System.Reflection;


namespace tornevo.Core.API.Utils.Serialization
{
	/// <summary>
	/// Derived serializers get their inclusion rules and value transforms from GetPropertyMetadata,
	/// ShouldSerialize and GetEffectiveValue, so these behave the same wherever they are used.
	/// </summary>
	public abstract class EnhancedApiSerializerBase : IApiSerializer
	{
		/// <summary>
		/// Keyed by runtime type and static, so the first lookup for a type reflects over it and
		/// every later call, from any serializer instance, returns the same array; entries are
		/// never rebuilt.
		/// </summary>
		private static readonly Dictionary<Type, PropertySerializationMetadata[]> _metadataCache = new Dictionary<Type, PropertySerializationMetadata[]>();

		// Abstract methods for specific serialization format
		public abstract Result<string> Serialize(object obj, string rootElementName, SerializationOptions options = SerializationOptions.None);
		public abstract Result<T> Deserialize<T>(string content, SerializationOptions options = SerializationOptions.None) where T : new();
		public abstract Result DeserializeInto(string content, object targetObject, SerializationOptions options = SerializationOptions.None);

		// Core metadata extraction with caching
		protected PropertySerializationMetadata[] GetPropertyMetadata(Type type)
		{
			if (_metadataCache.ContainsKey(type))
				return _metadataCache[type];

			var metadata = new List<PropertySerializationMetadata>();
			// Only properties carrying ModelPropertyAPIAttribute are returned; the array built
			// below follows this dictionary's enumeration order, which the later sort by Order or
			// by name starts from.
			Dictionary<PropertyInfo, ModelPropertyAPIAttribute[]> proppairs = ReflectionUtils.GetPropsWithAttr<ModelPropertyAPIAttribute>(type);
			foreach (KeyValuePair<PropertyInfo, ModelPropertyAPIAttribute[]> prop in proppairs)
			{
				var attributes = prop.Value;
				// Properties with an empty attribute array are skipped, and when several
				// attributes are present only the first supplies the metadata.
				if (attributes != null && attributes.Length > 0)
				{
					var attr = attributes[0];
					var meta = CreateFromModelPropertyTyped(prop.Key, attr);
					metadata.Add(meta);
				}
			}

			var result = metadata.ToArray();
			// A type with no attributed properties is cached as an empty array, so it is not
			// reflected over again.
			_metadataCache[type] = result;

			return result;
		}

		
		private static Dictionary<Type, APIClassAttributes> _classAttributes = new Dictionary<Type, APIClassAttributes>();
		/// <summary>
		/// Caches whatever the first lookup for a type returned, so the inherit flag of that first
		/// call decides the entry and later calls with a different flag get the same result.
		/// </summary>
		public APIClassAttributes GetClassAttributes(Type classType, bool inherit = true)
		{
			if (!_classAttributes.ContainsKey(classType))
			{
				_classAttributes.Add(classType, Reflection.ReflectionUtils.GetClassAttribute<APIClassAttributes>(classType, inherit));
			}

			return _classAttributes[classType];           
		}

		// Convert ModelPropertyAttribute to PropertySerializationMetadata
		protected PropertySerializationMetadata CreateFromModelProperty(PropertyInfo prop, ModelPropertyAttribute attr)
		{
			// ApiFieldName is the property name when FieldSource is PropertyName and Field
			// otherwise, but nesting and PathSegments always come from Field: Field "Address.City"
			// gives IsNested true and segments ["Address", "City"], while a null Field gives a
			// non-nested entry with no segments.
			return new PropertySerializationMetadata
			{
				Property = prop,
				ApiFieldName = attr.FieldSource == DecideFieldSource.PropertyName ? prop.Name : attr.Field,
				DatabaseFieldName = attr.Field,
				Provision = attr.Provision,
				DisplayFormat = attr.DisplayFormat,
				SerializationOptions = attr.SerializationOptions,
				Namespace = attr.Namespace,
				IsConditional = attr.IsConditional,
				SerializationCondition = attr.SerializationCondition,
				PropertyType = prop.PropertyType,
				IsNested = attr.Field?.Contains('.') ?? false,
				PathSegments = attr.Field?.Split('.') ?? new string[0],
				Order = attr.Order
			};
		}

		// Handle generic ModelPropertyAttribute<T> types
		private PropertySerializationMetadata CreateFromModelPropertyTyped(PropertyInfo prop, ModelPropertyAttribute attr)
		{
			// Starts from the untyped mapping, then copies DefaultValue, MinValue and MaxValue
			// when the attribute is the generic form closed over int, string, decimal, DateTime or
			// long; any other attribute type leaves those three untouched.
			var metadata = CreateFromModelProperty(prop, attr);

			// Extract typed values
			switch (attr)
			{
				case ModelPropertyAttribute<int> intAttr:
					metadata.DefaultValue = intAttr.DefaultValue;
					metadata.MinValue = intAttr.MinValue;
					metadata.MaxValue = intAttr.MaxValue;
					break;
				case ModelPropertyAttribute<string> stringAttr:
					metadata.DefaultValue = stringAttr.DefaultValue;
					metadata.MinValue = stringAttr.MinValue;
					metadata.MaxValue = stringAttr.MaxValue;
					break;
				case ModelPropertyAttribute<decimal> decimalAttr:
					metadata.DefaultValue = decimalAttr.DefaultValue;
					metadata.MinValue = decimalAttr.MinValue;
					metadata.MaxValue = decimalAttr.MaxValue;
					break;
				case ModelPropertyAttribute<DateTime> dateAttr:
					metadata.DefaultValue = dateAttr.DefaultValue;
					metadata.MinValue = dateAttr.MinValue;
					metadata.MaxValue = dateAttr.MaxValue;
					break;
				case ModelPropertyAttribute<long> longAttr:
					metadata.DefaultValue = longAttr.DefaultValue;
					metadata.MinValue = longAttr.MinValue;
					metadata.MaxValue = longAttr.MaxValue;
					break;
			}

			return metadata;
		}

		/// <summary>
		/// Maps the older attribute form: one Field serves as both API and database name, provision
		/// comes from ModelPropertyAttribute.ConvertApiProvider, and namespace, display format and
		/// order are not set.
		/// </summary>
		private PropertySerializationMetadata CreateFromLegacyAPI(PropertyInfo prop, ModelAttributesAPI attr)
		{
			return new PropertySerializationMetadata
			{
				Property = prop,
				ApiFieldName = attr.Field,
				DatabaseFieldName = attr.Field,
				Provision = ModelPropertyAttribute.ConvertApiProvider(attr.ApiProvider),
				SerializationOptions = SerializationOptions.None,
				PropertyType = prop.PropertyType,
				IsNested = attr.Field?.Contains('.') ?? false,
				PathSegments = attr.Field?.Split('.') ?? new string[0]
			};
		}

		// Common conversion logic
		protected virtual object ConvertValue(string value, Type targetType, SerializationOptions options = SerializationOptions.None)
		{
			// Null and empty text both give null without any conversion being attempted.
			if (string.IsNullOrEmpty(value))
				return null;


			// Use ReflectionUtils for conversion
			// Since this is a string-specific method, we need to call ConvertTo with the specific type
			try
			{
				// ReflectionUtils.ConvertTo is looked up by name and closed over targetType at run
				// time because the type is only known as a Type value here; any failure is
				// rethrown as InvalidOperationException carrying the text and the type name.
				var convertMethod = typeof(ReflectionUtils).GetMethod("ConvertTo").MakeGenericMethod(targetType);
				return convertMethod.Invoke(null, new object[] { value });
			}
			
			catch (Exception ex)
			{
				throw new InvalidOperationException($"Failed to convert '{value}' to {targetType.Name}: {ex.Message}", ex);
			}
		}

		/// <summary>
		/// Collects every problem instead of stopping at the first: each metadata entry is checked
		/// against its provision, then against the attribute's own ValidateValue, and all messages
		/// go into one Result.
		/// </summary>
		public virtual Result ValidateObject(object obj)
		{
			var result = new Result();

			// A null object is the only case that returns early, with a single error.
			if (obj == null)
			{
				result.AddError("Object cannot be null");
				return result;
			}

			var metadata = GetPropertyMetadata(obj.GetType());

			foreach (var prop in metadata)
			{
				var value = prop.Property.GetValue(obj);

				// Provision-based validation
				switch (prop.Provision)
				{
					// Always requires a value and Never requires null; other provisions are not
					// checked here.
					case DataProvision.Always:
						if (value == null)
						{
							result.AddError($"Required property '{prop.Property.Name}' " +
								   $"(API: '{prop.ApiFieldName}') is null");
						}
						break;

					case DataProvision.Never:
						if (value != null)
						{
							result.AddError($"Property '{prop.Property.Name}' should not have a value (Provision: Never)");
						}
						break;
				}

				// Field-level validation using existing attributes
				var attr = prop.Property.GetCustomAttribute<ModelPropertyAttribute>();
				// The attribute is read from the property again rather than from the cached
				// metadata, and ValidateValue only runs for generic attribute types that expose a
				// method of that name.
				if (attr != null)
				{
					var attrType = attr.GetType();
					if (attrType.IsGenericType)
					{
						var validateMethod = attrType.GetMethod("ValidateValue");
						if (validateMethod != null)
						{
							var validationResult = validateMethod.Invoke(attr, new[] { value });
							// ValidateValue signals success by returning null; any other return
							// value is taken as the failure text and written into the error.
							if (validationResult != null) // If validation failed
							{
								result.AddError($"Validation failed for '{prop.Property.Name}': {validationResult}");
							}
						}
					}
				}
			}

			return result;
		}

		// Core serialization decision logic
		protected bool ShouldSerialize(PropertySerializationMetadata metadata, object obj, object value)
		{
			// Provision check first
			switch (metadata.Provision)
			{
				// Rules run in order (provision, null flags, Ignore, condition) and the first
				// rejection wins; Never drops the property outright.
				case DataProvision.Never:
					return false;

				case DataProvision.OnlyIfPresent:
				case DataProvision.Maybe:
					// OnlyIfPresent and Maybe drop null as well as any value that IsNullOrDefault
					// flags.
					if (value == null || value.IsNullOrDefault()) return false;
					break;

				case DataProvision.DefIfMissing:
					// The default only replaces the local value, so the IgnoreNull check below
					// sees it: with DefaultValue 5 and IgnoreNull set, a null property is still
					// written, and GetEffectiveValue applies the same default again when the
					// element is built.
					if (value == null && metadata.DefaultValue != null)
						value = metadata.DefaultValue; // Use default for serialization
					break;

				case DataProvision.Yes:
					// Always serialize regardless of value
					break;
			}

			// Serialization options check
			if (metadata.SerializationOptions.HasFlag(SerializationOptions.IgnoreNull) &&
				!metadata.SerializationOptions.HasFlag(SerializationOptions.IncludeNull) &&
				value == null)
				return false;

			// Ignore rejects the property whatever its value or provision.
			if (metadata.SerializationOptions.HasFlag(SerializationOptions.Ignore))
				return false;

			// Conditional serialization
			if (metadata.IsConditional && metadata.SerializationCondition != null)
			{
				// The condition receives the owning object, not the property value; when set, its
				// answer is final, and an exception from it counts as false.
				try
				{
					return metadata.SerializationCondition(obj);
				}
				catch
				{
					// If condition evaluation fails, default to not serializing
					return false;
				}
			}

			return true;
		}

		// Value transformation logic
		protected object GetEffectiveValue(PropertySerializationMetadata metadata, object value)
		{
			// Handle enum conversion
			if (value != null && (metadata.PropertyType.IsNullableEnum() || metadata.PropertyType.IsEnum) &&
				metadata.SerializationOptions.HasFlag(SerializationOptions.EnumValueAsString))
			{
				// Only the property's own options are checked for EnumValueAsString, not the
				// call's options; a member Red = 2 becomes "Red" here, while without the flag
				// ConvertToString later writes "2".
				value = (value as Enum).ToString();
			}
			else if (value == null && metadata.Provision == DataProvision.DefIfMissing)
			{
				// DefIfMissing fills null from DefaultValue, which can itself be null and then
				// produces an empty element.
				value = metadata.DefaultValue;
			}

			return value;
		}

		/// <summary>
		/// Each property flagged AsRequestParameter becomes ApiFieldName=value, formatted by
		/// ToDefaultString, and the pieces are joined with "&amp;" by ToText.
		/// </summary>
		public Result<string> BuildRequestParameters(object obj, SerializationOptions options)
		{
			Result<string> result = new Result<string>();
			try
			{
				// A null obj throws here and ends up as an exception in the returned Result rather
				// than propagating.
				PropertySerializationMetadata[] meta = GetPropertyMetadata(obj.GetType());
				List<PropertySerializationMetadata> propsparams = meta.Where(x => x?.SerializationOptions.HasFlag(SerializationOptions.AsRequestParameter) == true)?.ToList();
				string[] parameters = propsparams.SelectToArray(x =>
				{
					object val = x.Property.GetValue(obj);
					// Null or default values produce a null entry instead of a pair; how such
					// entries appear in the joined text depends on ToText.
					if (val.IsNullOrDefault())
						return null;

					string output = $"{x.ApiFieldName}={val.ToDefaultString(false, null, false, true)}";
					return output;
				});
				result.Object = parameters.ToText("&");
			}
			catch (Exception ex)
			{
				result.AddException(ex);
			}
			return result;
		}

		public class EnhancedJsonApiSerializer : EnhancedApiSerializerBase
		{
			// Placeholder for future JSON implementation
			public override Result<string> Serialize(object obj, string rootElementName, SerializationOptions options = SerializationOptions.None)
			{
				throw new NotImplementedException("JSON serialization not implemented yet.");
			}

			public override Result<T> Deserialize<T>(string content, SerializationOptions options = SerializationOptions.None)
			{
				throw new NotImplementedException("JSON deserialization not implemented yet.");
			}

			public override Result DeserializeInto(string content, object targetObject, SerializationOptions options = SerializationOptions.None)
			{
				throw new NotImplementedException("JSON deserialization into object not implemented yet.");
			}
		}

	public static class TypeInstanceCreator
	{
		/// <summary>
		/// Returns null instead of throwing whenever no instance can be made, so interfaces,
		/// abstract types and types without a parameterless constructor all come back as null and
		/// callers must treat null as failure.
		/// </summary>
		public static object CreateInstanceSafe(Type type, int arrayLength = 0)
		{
			try
			{
				if (type.IsArray)
				{
					var elementType = type.GetElementType();
					// Arrays have no parameterless constructor, so they are created with
					// arrayLength elements, zero by default.
					return Array.CreateInstance(elementType, arrayLength);
				}

				// Handle nullable types
				if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
				{
					// Nullable<T> gives null, which callers cannot tell apart from a failed
					// creation.
					return null; // Nullable types are handled differently
				}

				// Try parameterless constructor
				return Activator.CreateInstance(type);
			}
			catch
			{
				// If creation fails, return null
				return null;
			}
		}
	}

	/// <summary>
	/// Serialization walks metadata to build an XDocument; deserialization walks the target's
	/// metadata and looks each field up in a parsed XDocument.
	/// </summary>
	public class EnhancedXmlApiSerializer : EnhancedApiSerializerBase
	{
		public override Result<string> Serialize(object obj, string rootElementName, SerializationOptions options = SerializationOptions.None)
		{
			var result = new Result<string>();

			try
			{
				// Validation runs first, so when Check reports errors, such as for a null object
				// or a provision violation, no XML is produced.
				var validationResult = ValidateObject(obj);
				if (result.Check(validationResult).HasErrors)
				{
					return result;
				}

				// Create XML document
				XDocument doc = CreateXmlDocument(rootElementName, options);
				XElement root = doc.Root;

				// Serialize object to XML elements
				IEnumerable<XElement> elements = SerializeObjectToElements(obj, options);
				// SerializeObjectToElements is lazy and Add enumerates it at once, so getter
				// exceptions and element-building failures surface here inside the try and become
				// errors on the result.
				root.Add(elements);

				result.Object = doc.ToString();
			}
			catch (Exception ex)
			{
				result.AddError($"XML serialization failed: {ex.Message}");
				result.AddException(ex);
			}

			return result;
		}

		// Core XML serialization logic that respects element options
		private IEnumerable<XElement> SerializeObjectToElements(object obj, SerializationOptions globalOptions)
		{
			// Yields nothing for null. With UseOrderValue, items sort by Order with 0 or below
			// pushed to the end (Orders 2, 0, 1 come out 1, 2, 0); otherwise they sort by
			// ApiFieldName.
			if (obj == null) yield break;

			var metadata = GetPropertyMetadata(obj.GetType());

			// Apply ordering if UseOrderValue is set
			var orderBy = globalOptions.HasFlag(SerializationOptions.UseOrderValue) ?
				(Func<PropertySerializationMetadata, object>)(x => x.Order > 0 ? x.Order : int.MaxValue) :
				(Func<PropertySerializationMetadata, object>)(x => x.ApiFieldName);

			// Create ordered list of serialization items
			var orderedItems = new List<SerializationItem>();
			// Dotted properties are collected per first path segment and emitted later as one
			// wrapper, while orderedItems keeps a placeholder at the position of the group's first
			// member.
			var nestedGroups = new Dictionary<string, List<(PropertySerializationMetadata, object)>>();
			var groupFirstEncounter = new Dictionary<string, int>();

			var orderedMetadata = metadata.OrderBy(orderBy).ToList();

			for (int index = 0; index < orderedMetadata.Count; index++)
			{
				var prop = orderedMetadata[index];
				var value = prop.Property.GetValue(obj);

				// ShouldSerialize sees the raw value; GetEffectiveValue then applies enum naming
				// or the default before the element is built.
				if (!ShouldSerialize(prop, obj, value)) continue;

				value = GetEffectiveValue(prop, value);

				if (prop.IsNested)
				{
					// Handle nested grouping
					string rootPath = prop.PathSegments[0];

					if (!groupFirstEncounter.ContainsKey(rootPath))
					{
						// Only a group's first member adds a placeholder, so fields ordered Id,
						// Address.City, Name, Address.Zip come out as Id, Address (City, Zip),
						// Name.
						groupFirstEncounter[rootPath] = orderedItems.Count;
						orderedItems.Add(new SerializationItem { IsGroup = true, GroupKey = rootPath });
					}

					if (!nestedGroups.ContainsKey(rootPath))
						nestedGroups[rootPath] = new List<(PropertySerializationMetadata, object)>();

					nestedGroups[rootPath].Add((prop, value));
				}
				else
				{
					// Handle normal property
					orderedItems.Add(new SerializationItem
					{
						IsGroup = false,
						Element = CreateXmlElement(prop, value, globalOptions)
					});
				}
			}

			// Yield in the correct order
			foreach (var item in orderedItems)
			{
				// Groups are rendered only now, after every member is collected; a group whose
				// values are all dropped by IgnoreNull inside CreateNestedElement yields nothing.
				if (item.IsGroup)
				{
					var nestedElement = CreateNestedElement(item.GroupKey, nestedGroups[item.GroupKey], globalOptions);
					if (nestedElement != null)
					{
						yield return nestedElement;
					}
				}
				else
				{
					yield return item.Element;
				}
			}
		}

		/// <summary>
		/// Property options are OR-ed with the call's options for formatting, while nested objects
		/// are recursed with only the call's options, their own metadata supplying the rest.
		/// </summary>
		private XElement CreateXmlElement(PropertySerializationMetadata metadata, object value, SerializationOptions globalOptions)
		{
			// Combine metadata options with global options
			var effectiveOptions = metadata.SerializationOptions | globalOptions;
			string elementName = metadata.ApiFieldName;

			// Handle null values
			if (value == null)
			{
				// Null becomes an empty element, written without the metadata's namespace.
				return new XElement((XName)elementName);
			}

			// Handle complex types recursively
			if (IsComplexType(metadata.PropertyType))
			{
				// Complex values, collections included, become a wrapper whose children come from
				// the metadata of the value's runtime type, not the declared property type.
				var element = new XElement((XName)elementName);

				// Apply namespace if specified
				if (!string.IsNullOrEmpty(metadata.Namespace))
				{
					element.Name = XName.Get(elementName, metadata.Namespace);
				}

				// Recursively serialize nested object
				var nestedElements = SerializeObjectToElements(value, globalOptions);
				element.Add(nestedElements);

				return element;
			}
			else
			{
				// Simple value element
				string stringValue = ConvertToString(value, effectiveOptions, metadata);
				// Simple values become element text via ConvertToString; XElement escapes markup
				// characters in that text.
				var element = new XElement(elementName, stringValue);

				// Apply namespace if specified
				if (!string.IsNullOrEmpty(metadata.Namespace))
				{
					element.Name = XName.Get(elementName, metadata.Namespace);
				}

				return element;
			}
		}

		/// <summary>
		/// Builds one wrapper named after the group key with a child per member, each named by the
		/// path after the first segment, e.g. Address.City becomes &lt;City&gt; inside
		/// &lt;Address&gt;.
		/// </summary>
		private XElement CreateNestedElement(string groupKey, List<(PropertySerializationMetadata, object)> properties, SerializationOptions globalOptions)
		{
			var groupElement = new XElement(groupKey);
			bool hasChildren = false;

			foreach (var (metadata, value) in properties)
			{
				// IgnoreNull is read here from the call's options only, whereas ShouldSerialize
				// reads the property's own flags.
				if (value == null && globalOptions.HasFlag(SerializationOptions.IgnoreNull))
					continue;

				// Point the metadata at the nested path
				string relativePath = string.Join(".", metadata.PathSegments.Skip(1));
				var childMetadata = metadata;
				// CreateXmlElement names the element from ApiFieldName, hence the relative path is
				// put there; a deeper path such as A.B.C keeps its remaining dot, giving <B.C>
				// inside <A>.
				childMetadata.ApiFieldName = relativePath;

				var childElement = CreateXmlElement(childMetadata, value, globalOptions);
				groupElement.Add(childElement);
				hasChildren = true;
			}

			return hasChildren ? groupElement : null;
		}

		/// <summary>
		/// Primitives, string, DateTime, TimeSpan, decimal, Guid and enums are simple,
		/// Nullable&lt;T&gt; takes T's answer, a null type counts as simple, and every other type,
		/// collections included, is complex.
		/// </summary>
		private bool IsComplexType(Type type)
		{
			if (type == null) return false;

			// Primitive and simple types are not complex
			if (type.IsPrimitive || type == typeof(string) || type == typeof(DateTime) ||
				type == typeof(TimeSpan) || type == typeof(decimal) || type == typeof(Guid) ||
				type.IsEnum)
				return false;

			// Handle nullable types recursively
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
				return IsComplexType(Nullable.GetUnderlyingType(type));

			// Collections are treated as complex
			if (typeof(IEnumerable).IsAssignableFrom(type) && type != typeof(string))
				return true;

			// Everything else is considered complex (custom classes)
			return true;
		}

		/// <summary>
		/// Decimals get two places in invariant culture (12.5 → "12.50"), booleans are lower-case,
		/// enums are their integer, and TimeSpan is "hh:mm:ss" unless DisplayFormat is set (1 h 5
		/// min 9 s → "01:05:09"). An enum already named by GetEffectiveValue arrives as a string
		/// and takes the ToString fallback.
		/// </summary>
		private string ConvertToString(object value, SerializationOptions options, PropertySerializationMetadata metadata)
		{
			if (value == null) return null;

			return value switch
			{
				DateTime dateTime => dateTime.ToString(metadata.DisplayFormat ?? "yyyy-MM-ddTHH:mm:ssZ"),
				TimeSpan timeSpan => timeSpan.ToString(metadata.DisplayFormat ?? "hh\\:mm\\:ss"),
				decimal decimalValue => decimalValue.ToString("0.00", CultureInfo.InvariantCulture),
				bool boolValue => boolValue.ToString().ToLower(),
				Enum enumValue => ((int)(object)enumValue).ToString(),
				_ => value.ToString()
			};
		}

		/// <summary>
		/// The caller names the root, which carries the xsi namespace declaration only when
		/// IncludeXmlNamespace is set; property namespaces are applied per element instead.
		/// </summary>
		private XDocument CreateXmlDocument(string rootElementName, SerializationOptions options)
		{
			var root = new XElement(rootElementName);

			if (options.HasFlag(SerializationOptions.IncludeXmlNamespace))
			{
				root.Add(new XAttribute(XNamespace.Xmlns + "xsi", "http://www.w3.org/2001/XMLSchema-instance"));
			}

			return new XDocument(new XDeclaration("1.0", "utf-8", null), root);
		}

		public override Result<T> Deserialize<T>(string content, SerializationOptions options = SerializationOptions.None)
		{
			var result = new Result<T>();

			try
			{
				// The fresh instance is filled by DeserializeInto, so any property without a
				// matching element keeps the value T's constructor gave it.
				T instance = new T();
				var deserializeResult = DeserializeInto(content, instance, options);

				// The instance is attached only when Check on the fill result reports Finished;
				// otherwise the result carries the messages and no object.
				if (result.Check(deserializeResult).Finished)
				{
					result.Object = instance;
				}
			}
			catch (Exception ex)
			{
				result.AddError($"XML deserialization failed: {ex.Message}");
				result.AddException(ex);
			}

			return result;
		}

		public override Result DeserializeInto(string content, object targetObject, SerializationOptions options = SerializationOptions.None)
		{
			var result = new Result();

			try
			{
				if (string.IsNullOrEmpty(content))
				{
					result.AddError("Content cannot be null or empty");
					return result;
				}

				// Malformed text makes Parse throw, and the catch turns that into an error on the
				// result.
				XDocument doc = XDocument.Parse(content);
				// With three arguments this binds to the DeserializeFromElement overload without a
				// depth parameter, since C# prefers a candidate that needs no default arguments.
				// The root's own name is never checked.
				var deserializeResult = DeserializeFromElement(doc.Root, targetObject, options);
				result.Merge(deserializeResult);
			}
			catch (Exception ex)
			{
				result.AddError($"XML deserialization failed: {ex.Message}");
				result.AddException(ex);
			}

			return result;
		}

		// Core XML deserialization logic  
		private Result DeserializeFromElement(XElement element, object targetObject, SerializationOptions options)
		{
			var result = new Result();

			// A null element or target returns a result with no messages.
			if (element == null || targetObject == null) return result;

			var metadata = GetPropertyMetadata(targetObject.GetType());

			foreach (var prop in metadata)
			{
				try
				{
					var value = GetValueFromXml(element, prop, options);
					// Only non-null results are written, so a missing element, empty or
					// unconvertible text, or a read-only property leaves the current value;
					// DeserializeInto on an existing object overwrites only fields present in the
					// XML.
					if (value != null && prop.Property.CanWrite)
					{
						prop.Property.SetValue(targetObject, value);
					}
				}
				catch (Exception ex)
				{
					// A failure on one property is recorded as an internal message and the loop
					// carries on with the rest.
					result.AddException(ex, $"Failed to deserialize property {prop.Property.Name}: {ex.Message}", MessageVisibility.Internal);
				}
			}

			return result;
		}

		/// <summary>
		/// Walks every segment but the last from the root, qualifying each with the property's
		/// namespace when one is set; Field Customer.Name first moves into &lt;Customer&gt;, then
		/// resolves &lt;Name&gt; there.
		/// </summary>
		private object GetValueFromXml(XElement rootElement, PropertySerializationMetadata metadata, SerializationOptions options)
		{
			var currentElement = rootElement;

			// Handle both nested paths and sibling arrays
			var pathSegments = metadata.PathSegments;

			// Navigate to the parent element
			for (int i = 0; i < pathSegments.Length - 1; i++)
			{
				var elementName = !string.IsNullOrEmpty(metadata.Namespace)
					? XName.Get(pathSegments[i], metadata.Namespace)
					: XName.Get(pathSegments[i]);
				currentElement = currentElement?.Element(elementName);
				if (currentElement == null) return null;
			}

			// A property with no path segments reaches Last() below, which throws on an empty
			// array, and the caller records that as a failure for that property.
			if (currentElement == null) return null;

			// Get the final element name
			var finalElementName = !string.IsNullOrEmpty(metadata.Namespace)
				? XName.Get(pathSegments.Last(), metadata.Namespace)
				: XName.Get(pathSegments.Last());

			// Handle collections - they might be siblings
			if ((metadata.PropertyType.IsArray || IsGenericCollection(metadata.PropertyType)))
			{
				// Look for sibling elements with the same name
				var siblingElements = currentElement.Elements(finalElementName).ToList();
				// Arrays and generic collections read every sibling with the final name, so
				// <Tag>a</Tag><Tag>b</Tag> under the parent fills two items; with no such siblings
				// the property is left unchanged.
				if (siblingElements.Count == 0) return null;

				return DeserializeSiblingArray(siblingElements, metadata, options);
			}
			else
			{
				// Handle single element
				currentElement = currentElement.Element(finalElementName);
				// Only the first element with the final name is used; one with children goes to
				// the complex handler, a leaf to the simple one.
				if (currentElement == null) return null;

				bool hasChildren = HasChildElements(currentElement);

				if (hasChildren)
				{
					return HandleComplexXmlElement(currentElement, metadata, options);
				}
				else
				{
					return HandleSimpleXmlElement(currentElement, metadata);
				}
			}
		}

		private object DeserializeSiblingArray(List<XElement> elements, PropertySerializationMetadata metadata, SerializationOptions options)
		{
			bool isArray = metadata.PropertyType.IsArray;
			var elementType = isArray ? metadata.PropertyType.GetElementType() : GetCollectionElementType(metadata.PropertyType);

			// Without a resolvable item type, an empty instance of the property type comes back,
			// or null if none can be created.
			if (elementType == null)
				return TypeInstanceCreator.CreateInstanceSafe(metadata.PropertyType);

			if (isArray)
			{
				// The array is sized to the sibling count, so an item that fails to convert leaves
				// its slot at the element type's default rather than shortening the array.
				var array = Array.CreateInstance(elementType, elements.Count);
				for (int i = 0; i < elements.Count; i++)
				{
					object item = DeserializeSiblingItem(elements[i], elementType, options);
					if (item != null) array.SetValue(item, i);
				}
				return array;
			}
			else
			{
				// Collections are created through a parameterless constructor, so an
				// interface-typed property such as IList<T> gets null here and stays unchanged.
				var collection = TypeInstanceCreator.CreateInstanceSafe(metadata.PropertyType);
				if (collection == null) return null;

				var addMethod = metadata.PropertyType.GetMethod("Add", new[] { elementType });
				// Items are added through a public Add taking exactly the item type; without one
				// the collection comes back empty, and items that convert to null are skipped.
				if (addMethod == null) return collection;

				foreach (var element in elements)
				{
					object item = DeserializeSiblingItem(element, elementType, options);
					if (item != null) addMethod.Invoke(collection, new[] { item });
				}
				return collection;
			}
		}

		/// <summary>
		/// Complex item types get a new instance filled from the element's children; simple ones
		/// are parsed from the element's text, with failures giving null.
		/// </summary>
		private object DeserializeSiblingItem(XElement element, Type elementType, SerializationOptions options)
		{
			if (IsComplexType(elementType))
			{
				var item = TypeInstanceCreator.CreateInstanceSafe(elementType);
				if (item != null) DeserializeFromElement(element, item, options);
				return item;
			}
			else return ConvertValue(element.Value, elementType);
		}

		private bool HasChildElements(XElement element)
		{
			return element.Elements().Any();
		}

		/// <summary>
		/// Reached when the element has children. Arrays and generic collections treat every child
		/// as an item whatever its name; any other complex type is instantiated and filled
		/// recursively.
		/// </summary>
		private object HandleComplexXmlElement(XElement element, PropertySerializationMetadata metadata, SerializationOptions options)
		{
			if (IsComplexType(metadata.PropertyType))
			{
				// Handle arrays and collections of complex types
				if (metadata.PropertyType.IsArray)
				{
					return DeserializeArray(element, metadata, options);
				}
				else if (IsGenericCollection(metadata.PropertyType))
				{
					return DeserializeCollection(element, metadata, options);
				}
				else
				{
					// Single complex object
					try
					{
						object complexObject = TypeInstanceCreator.CreateInstanceSafe(metadata.PropertyType);
						if (complexObject == null)
						{
							return null;
						}

						// Prevent infinite recursion by checking if we would deserialize the same structure
						if (WouldCauseRecursion(element, metadata.PropertyType))
						{
							// When WouldCauseRecursion matches, the new object is returned without
							// reading its children.
							return complexObject; // Return empty object to break recursion
						}

						// Recursively deserialize nested object
						Result result = DeserializeFromElement(element, complexObject, options);
						return complexObject;
					}
					catch (Exception ex)
					{
						// Exceptions go to the debug output and the property stays unchanged.
						System.Diagnostics.Debug.WriteLine($"Failed to create instance of {metadata.PropertyType.Name}: {ex.Message}");
						return null;
					}
				}
			}
			else
			{
				// Primitive type with child elements (shouldn't happen normally)
				if (metadata.PropertyType == typeof(string))
				{
					// A simple-typed property whose element has children takes XElement.Value, the
					// concatenated text of all descendants: <Name><a>Jo</a><b>hn</b></Name> gives
					// "John".
					return element.Value;
				}
				else
				{
					return ConvertValue(element.Value, metadata.PropertyType);
				}
			}
		}
		
		/// <summary>
		/// Wrapper form: each child becomes an item in document order, so
		/// &lt;Ids&gt;&lt;i&gt;1&lt;/i&gt;&lt;i&gt;2&lt;/i&gt;&lt;/Ids&gt; gives [1, 2] for int[];
		/// child names are not checked.
		/// </summary>
		private object DeserializeArray(XElement element, PropertySerializationMetadata metadata, SerializationOptions options)
		{
			var elementType = metadata.PropertyType.GetElementType();
			if (elementType == null)
			{
				return TypeInstanceCreator.CreateInstanceSafe(metadata.PropertyType);
			}

			var items = element.Elements().ToList();
			var array = Array.CreateInstance(elementType, items.Count);

			for (int i = 0; i < items.Count; i++)
			{
				var itemElement = items[i];

				if (IsComplexType(elementType))
				{
					// Deserialize complex types
					var item = TypeInstanceCreator.CreateInstanceSafe(elementType);
					// An item type that cannot be instantiated leaves its slot empty.
					if (item != null)
					{
						var result = DeserializeFromElement(itemElement, item, options);
						array.SetValue(item, i);
					}
				}
				else
				{
					// Convert primitive types
					var convertedValue = ConvertValue(itemElement.Value, elementType);
					array.SetValue(convertedValue, i);
				}
			}

			return array;
		}
		
		/// <summary>
		/// Same wrapper form as DeserializeArray for collections: an uncreatable collection gives
		/// null, a missing item type or Add method gives the empty collection, and null items are
		/// not added.
		/// </summary>
		private object DeserializeCollection(XElement element, PropertySerializationMetadata metadata, SerializationOptions options)
		{
			var collectionType = metadata.PropertyType;
			object collection = TypeInstanceCreator.CreateInstanceSafe(collectionType);

			if (collection == null)
			{
				return null;
			}

			// Get the element type
			Type elementType = GetCollectionElementType(collectionType);
			if (elementType == null)
			{
				return collection;
			}

			// Get the Add method
			var addMethod = collectionType.GetMethod("Add", new[] { elementType });
			if (addMethod == null)
			{
				return collection;
			}

			// Process child elements
			var childElements = element.Elements();
			foreach (var childElement in childElements)
			{
				object item = null;

				if (IsComplexType(elementType))
				{
					// Deserialize complex objects
					item = TypeInstanceCreator.CreateInstanceSafe(elementType);
					if (item != null)
					{
						DeserializeFromElement(childElement, item, options);
					}
				}
				else
				{
					// Convert primitive types
					item = ConvertValue(childElement.Value, elementType);
				}

				if (item != null)
				{
					addMethod.Invoke(collection, new[] { item });
				}
			}

			return collection;
		}

		/// <summary>
		/// True only when the element's local name equals the type name, ignoring case, and a
		/// direct child has exactly the same name and namespace:
		/// &lt;node&gt;&lt;node/&gt;&lt;/node&gt; matches type Node,
		/// &lt;node&gt;&lt;child/&gt;&lt;/node&gt; does not.
		/// </summary>
		private bool WouldCauseRecursion(XElement element, Type targetType)
		{
			// Simple recursion check: if the element's name matches the type name
			// and we have nested elements with the same name, it's likely recursion
			string elementName = element.Name.LocalName;

			if (elementName.Equals(targetType.Name, StringComparison.OrdinalIgnoreCase))
			{
				// Check if this element has child elements with the same name
				return element.Elements().Any(child => child.Name == element.Name);
			}

			return false;
		}

		/// <summary>
		/// Non-generic types, arrays and string among them, never count; a generic type counts if
		/// its definition is listed or it implements generic ICollection or IEnumerable, so
		/// Dictionary&lt;K,V&gt; qualifies and Nullable&lt;int&gt; does not.
		/// </summary>
		private bool IsGenericCollection(Type type)
		{
			if (!type.IsGenericType) return false;

			var genericTypeDef = type.GetGenericTypeDefinition();
			return genericTypeDef == typeof(List<>) ||
				genericTypeDef == typeof(IList<>) ||
				genericTypeDef == typeof(ICollection<>) ||
				genericTypeDef == typeof(IEnumerable<>) ||
				genericTypeDef == typeof(HashSet<>) ||
				genericTypeDef == typeof(ISet<>) ||
				type.GetInterfaces().Any(i => i.IsGenericType &&
					  (i.GetGenericTypeDefinition() == typeof(ICollection<>) ||
					   i.GetGenericTypeDefinition() == typeof(IEnumerable<>)));
		}

		/// <summary>
		/// For a generic type the first type argument is the item type (List&lt;Foo&gt; → Foo);
		/// otherwise the argument of the first IEnumerable&lt;T&gt; interface is used, and null
		/// when there is none.
		/// </summary>
		private Type GetCollectionElementType(Type collectionType)
		{
			if (collectionType.IsGenericType)
			{
				var args = collectionType.GetGenericArguments();
				return args.Length > 0 ? args[0] : null;
			}

			var enumerableType = collectionType.GetInterfaces()
				.FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));

			return enumerableType?.GetGenericArguments().FirstOrDefault();
		}

		/// <summary>
		/// Depth-tracking variant: past depth 10 it returns an error, otherwise each property is
		/// read through the depth-aware GetValueFromXml one level deeper, with failures recorded
		/// per property.
		/// </summary>
		private Result DeserializeFromElement(XElement element, object targetObject, SerializationOptions options, int recursionDepth = 0)
		{
			var result = new Result();

			// Prevent infinite recursion
			if (recursionDepth > 10)
			{
				result.AddError($"Maximum recursion depth exceeded while deserializing {targetObject.GetType().Name}");
				return result;
			}

			if (element == null || targetObject == null) return result;

			var metadata = GetPropertyMetadata(targetObject.GetType());

			foreach (var prop in metadata)
			{
				try
				{
					var value = GetValueFromXml(element, prop, options, recursionDepth + 1);
					if (value != null && prop.Property.CanWrite)
					{
						prop.Property.SetValue(targetObject, value);
					}
				}
				catch (Exception ex)
				{
					result.AddException(ex, $"Failed to deserialize property {prop.Property.Name}: {ex.Message}", MessageVisibility.Internal);
				}
			}

			return result;
		}

		// Core property extraction from XML with proper nesting support
		private object GetValueFromXml(XElement rootElement, PropertySerializationMetadata metadata, SerializationOptions options, int recursionDepth = 0)
		{
			// Prevent infinite recursion
			if (recursionDepth > 10)
			{
				// Past depth 10 this gives null, so the property stays unchanged.
				return null; // Return null to break recursion
			}

			// Unlike the overload above, this walks every segment including the last and has no
			// sibling branch, so repeated elements are read only through the wrapper handling in
			// HandleComplexXmlElement.
			var currentElement = rootElement;

			// Navigate the full nested path directly from root
			foreach (var pathSegment in metadata.PathSegments)
			{
				var elementName = !string.IsNullOrEmpty(metadata.Namespace)
					? XName.Get(pathSegment, metadata.Namespace)
					: XName.Get(pathSegment);
				currentElement = currentElement?.Element(elementName);
				if (currentElement == null) return null;
			}

			if (currentElement == null) return null;

			// Check if element has child elements (complex structure)
			bool hasChildren = HasChildElements(currentElement);

			if (hasChildren)
			{
				return HandleComplexXmlElement(currentElement, metadata, options);
			}
			else
			{
				return HandleSimpleXmlElement(currentElement, metadata);
			}
		}

		private object HandleSimpleXmlElement(XElement element, PropertySerializationMetadata metadata)
		{
			string value = element.Value;

			// If we expect a complex type but got a simple value, return null
			if (IsComplexType(metadata.PropertyType))
			{
				// A text-only element for a complex property, collections included, gives null, so
				// the property keeps its value instead of being set from text.
				return null; // This will prevent infinite recursion
			}

			return ConvertValue(value, metadata.PropertyType);
		}

		/// <summary>
		/// This serializer's two-argument calls bind here rather than to the inherited ConvertValue
		/// because this one is declared in the more derived class; it never throws, giving null for
		/// empty text or any parse failure.
		/// </summary>
		private object ConvertValue(string value, Type targetType)
		{
			if (string.IsNullOrEmpty(value)) return null;

			try
			{
				// Handle nullable types
				if (targetType.IsGenericType && targetType.GetGenericTypeDefinition() == typeof(Nullable<>))
				{
					// Nullable<T> is parsed as T and the boxed T is assignable to the nullable
					// property: "42" for int? gives 42.
					var nullableType = Nullable.GetUnderlyingType(targetType);
					var convertedValue = ConvertValue(value, nullableType);
					return convertedValue;
				}

				// Type-specific conversion
				if (targetType == typeof(string)) return value;
				if (targetType == typeof(int)) return int.Parse(value);
				if (targetType == typeof(long)) return long.Parse(value);
				// Decimals parse with invariant culture, so "12.50" reads the same everywhere,
				// while DateTime.Parse follows the current culture.
				if (targetType == typeof(decimal)) return decimal.Parse(value, CultureInfo.InvariantCulture);
				if (targetType == typeof(bool)) return bool.Parse(value);
				if (targetType == typeof(DateTime)) return DateTime.Parse(value);
				if (targetType == typeof(Guid)) return Guid.Parse(value);

				// Handle enum types by number or name
				if (targetType.IsEnum)
				{
					// Enums accept a number or a case-insensitive name: "2" gives value 2
					// (Enum.ToObject does not check that it is defined), "red" gives Red.
					if (int.TryParse(value, out int enumInt))
					{
						return Enum.ToObject(targetType, enumInt);
					}
					else
					{
						return Enum.Parse(targetType, value, true);
					}
				}

				// Fallback for other types
				return Convert.ChangeType(value, targetType, CultureInfo.InvariantCulture);
			}
			catch (Exception)
			{
				// Any parse error, e.g. "abc" for int, gives null, which the callers skip so the
				// property keeps its value.
				return null;
			}
		}


		// Helper class for grouping elements while preserving order
		private class SerializationItem
		{
			/// <summary>
			/// Holds either a group placeholder (IsGroup set, GroupKey naming the first path
			/// segment) or a finished element; only the fields matching IsGroup are filled.
			/// </summary>
			public bool IsGroup { get; set; }
			public string GroupKey { get; set; }
			public XElement Element { get; set; }
		}

	}

	}

}
