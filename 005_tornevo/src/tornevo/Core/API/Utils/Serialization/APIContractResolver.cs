/*
 * Builds the Newtonsoft.Json contract for a type from its model-attribute metadata, so only
 * properties marked for the API are written, under their API field names. CreateProperties takes
 * the base properties, reads per-property attributes through DBMetadata, filters them by provider
 * flags and visibility, then sets name, order, Required, defaults and null handling. Properties
 * that are not kept are marked Ignored, and the kept ones are cached per type for
 * GetJsonProperties. CreateProperty runs per member and hides Image values and, through
 * IgnoreEmptyEnumerableResolver, empty enumerables. PropertySerializationMetadata is a separate
 * settable data holder.
 */
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Drawing;
using System.Linq;
using System.Reflection;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using Newtonsoft.Json;
using Cronos;

namespace tornevo.Core.API.Utils.Serialization
{
  public class APIContractResolver: BaseContractResolver
  {
    /// <summary>
    /// Being true, CreateProperties returns only the kept properties; the others are still marked
    /// Ignored either way.
    /// </summary>
    private readonly bool RETURN_ONLY_ALLOWED = true;
    /// <summary>
    /// Keyed by type and filled at the end of CreateProperties; both the cache check and
    /// GetJsonProperties read it.
    /// </summary>
    private readonly ConcurrentDictionary<Type, IList<JsonPropertyExt>> _propertiesCache = new();

    public APIContractResolver() : base()
    {
    }
    public APIContractResolver(
      bool include_codes, bool include_readonly,
      bool allow_nulls = false, bool? keepNullsWhenSerializing = false,
      APIProviderEnum[] acceptAdditionalFlags = null,
      bool ignoreImageProperties = true, Type attribute = null,
      DecideFieldSource? fieldSource = null,
      MessageVisibility visibility = MessageVisibility.Internal,
      Func<PropertyInfoExt, bool, Required> customRequiredHandling = null,
      bool includeNotApiReadyObjects = true
    ) : this()
    {
      Include_codes = include_codes;
      Include_Readonly = include_readonly;
      Allow_Nulls = allow_nulls;
      // A null argument becomes false.
      KeepNullsWhenSerializing = keepNullsWhenSerializing.GetValueOrDefault();
      AcceptAdditionalFlags = acceptAdditionalFlags;
      IgnoreImageProperties = ignoreImageProperties;
      Attribute = attribute;
      FieldSource = fieldSource;
      Visibility = visibility;
      CustomRequiredHandling = customRequiredHandling;
      IncludeNotApiReadyObjects = includeNotApiReadyObjects;
    }

    public bool Include_codes { get; set; }
    public bool Include_Readonly { get; set; }
    public bool Allow_Nulls { get; }

    public Func<PropertyInfoExt, bool, Required> CustomRequiredHandling { get; set; }

    public bool IgnoreImageProperties { get; }
    public  Type Attribute { get; set; }
    public DecideFieldSource? FieldSource { get; set; }
    public MessageVisibility Visibility { get; set; }
    public bool KeepNullsWhenSerializing { get; internal set; }
    public bool IncludeNotApiReadyObjects { get; } = true;

    /// <summary>
    /// Only delegates to the base member discovery.
    /// </summary>
    protected override List<MemberInfo> GetSerializableMembers(Type objectType)
    {
      return base.GetSerializableMembers(objectType);
    }

    protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
    {
      // A type whose pass kept no properties caches an empty list, so it is worked out again on
      // every call.
      var cachedProps = GetJsonProperties(type);
      if (cachedProps.Any())
      {
        Log("OutputSchema", $" Returning cached properties for {type.Name}: \n");
        return cachedProps.SelectToArray(x => x.JsonProperty);
      }
      try
      {
        Log("OutputSchema", $" starting GetProperties() for {type.Name}: \n");
        IList<JsonProperty> all_props = base.CreateProperties(type, memberSerialization);
        if (!all_props.Any()) return all_props;
        var join_data = new DBMetadata(type);
        if (join_data == null) return null;
        // ModelAttributesAPI is always accepted; Attribute, when set, is accepted as well.
        var allowedAttributes = new Type[] { typeof(ModelAttributesAPI) };
        if (Attribute != null)
          allowedAttributes = allowedAttributes.Concat(new Type[] { Attribute }).ToArray();
        
        var v = join_data.PropertyAttributesMany;
        // A class not made ready for the API (a provider's or device's reply or request object:
        // not an ORM object, and no property carries an API attribute) has nothing to choose by:
        // it keeps all its properties when such objects are included.
        if (IncludeNotApiReadyObjects && !typeof(ORMObject).IsAssignableFrom(type)
          && !v.Any(x => APIContractResolverUtils.IsAllowed(x.Key, x.Value.ModelAttrs?.ToArray(), allowedAttributes, AcceptAdditionalFlags) != null)) return all_props;
        // Only lookups that report Finished are used.
        var calc_props =
          from x in v.Select(x => APIContractResolverUtils.GetModelAttribute(x.Key, x.Value, allowedAttributes, AcceptAdditionalFlags, FieldSource)).Where(x=>x.Finished)
          select x.Object;
  
        var ff = calc_props
        .Where(x => {
          
          APIProviderEnum apiProvider = x.Item2.ApiProvider;
          bool acceptAdditionalFlags = AcceptAdditionalFlags?.Contains(apiProvider)??false;
          // By operator precedence, a provider value exactly listed in AcceptAdditionalFlags skips
          // the No, ReadOnly, FKey and PKey checks, but never the unbound-function and
          // custom-field checks. Otherwise ReadOnly needs Include_Readonly, PKey needs
          // Include_codes, and FKey or No always drop the property.
          return (acceptAdditionalFlags || !apiProvider.HasFlag(APIProviderEnum.No) &&
          (Include_Readonly || !apiProvider.HasFlag(APIProviderEnum.ReadOnly)) &&
          !apiProvider.HasFlag(APIProviderEnum.FKey) &&
          (Include_codes || !apiProvider.HasFlag(APIProviderEnum.PKey))) &&
          x.Item2.UnboundFunction == null &&
          !x.Item2.IsCustomField;
      })
        .
        Select(x =>
        {
          return new PropertyInfoExt((x.Item2 is ModelPropertyAttribute attr) ? attr.SerializationOptions : default(SerializationOptions),
            x.Item3, x.Item1,
            x.Item4, x.Item2.ApiProvider, x.Item2.Order, x.Item2.ApiDefaultValue, x.Item2.GetApiDefaultValueDecimal(), x.Item2.ExpectedPropertyType);
        })
        .OrderByDescending(x => x.ApiProvider == APIProviderEnum.Yes)
        .ThenBy(x => x.Order == 0 ? 999 : x.Order)
        .ToList();

        List<JsonPropertyExt> jsonProperties = new List<JsonPropertyExt>();
        foreach (var p in ff)
        {
          // Properties whose description is not shown at this Visibility are dropped before
          // matching.
          if (!p.Description.ShouldShow(Visibility))
            continue;
          // Matched by CLR property name; a metadata entry with no base JsonProperty is dropped.
          var jp = all_props.FirstOrDefault(x => x.PropertyName == p.PropertyInfo.Name);
          if (jp != null)
          {
            jp.PropertyName = p.FieldName;
            // A zero Order leaves the base order in place.
            if (p.Order!=0) jp.Order = p.Order;
            // A custom handler, when given, fully replaces GetRequired.
            jp.Required = CustomRequiredHandling != null ? CustomRequiredHandling(p, Allow_Nulls) : GetRequired(p, Allow_Nulls);
            UpdateSerializationOptions(jp, p.Options);
            // Only an exact ReadOnly value blocks writing; a combined value such as ReadOnly with
            // other flags stays writable.
            jp.Writable = p.ApiProvider != APIProviderEnum.ReadOnly;
            // The plain default wins; the decimal default is used only when it is null.
            if(p.DefaultValue != null)
              jp.DefaultValue = p.DefaultValue;
            else if (p.DefaultValueDecimal != null)
              jp.DefaultValue = p.DefaultValueDecimal;
            
            jsonProperties.Add(new JsonPropertyExt(jp, p.Description, p.ExpectedPropertyType));
          }
        }
        // Despite its name, this array holds the kept properties, and everything else in all_props
        // is set Ignored.
        var propertiesToExclude = jsonProperties.SelectToArray( x=> x.JsonProperty);
        var propertiersToHideInSerialziation = all_props.Except(propertiesToExclude).ToList();
        propertiersToHideInSerialziation.ForEach(x => x.Ignored = true);
        Log(all_props);
        IList<JsonProperty> ret_props =
          !RETURN_ONLY_ALLOWED ? all_props :
          propertiesToExclude;
        _propertiesCache[type] = jsonProperties;
        return ret_props;
      }
      catch (Exception x) { }
      return null;
    }

    /// <summary>
    /// A null type joins the cached properties of every type resolved so far.
    /// </summary>
    public List<JsonPropertyExt> GetJsonProperties(Type type = null)
    {
      return _propertiesCache
        .Where(x => type == null || x.Key == type)
        .SelectMany(x=> x.Value).ToList();
    }

    private void UpdateSerializationOptions(JsonProperty jp, SerializationOptions options)
    {
      // IgnoreNull wins: with IgnoreNull and IncludeNull both set, or KeepNullsWhenSerializing
      // true, nulls and defaults are still ignored.
      var  includeNulls = (options.HasFlag(SerializationOptions.IncludeNull) || KeepNullsWhenSerializing) && !options.HasFlag(SerializationOptions.IgnoreNull);
      DefaultValueHandling defaultValueHandling = includeNulls ? DefaultValueHandling.Include : DefaultValueHandling.Ignore;
      NullValueHandling nullValueHandling = includeNulls ? NullValueHandling.Include : NullValueHandling.Ignore;
      // A DefaultValueHandling already set on the property is kept, while NullValueHandling is
      // always overwritten.
      jp.DefaultValueHandling = jp.DefaultValueHandling ?? defaultValueHandling;
      jp.NullValueHandling = nullValueHandling;
    }

    /// <summary>
    /// Checks run in order: Yes gives Always even when nulls are allowed; then allow_nulls gives
    /// AllowNull, so Optional with allow_nulls true gives AllowNull rather than Default; Optional
    /// and Other give Default; anything else gives DisallowNull.
    /// </summary>
    internal Required GetRequired(PropertyInfoExt propInfo, bool allow_nulls)
    {
      APIProviderEnum prov = propInfo.ApiProvider;
      if (prov == APIProviderEnum.Yes)
        return Required.Always;
      if (allow_nulls)
        return Required.AllowNull;
      if (prov == APIProviderEnum.Optional)
        return Required.Default;
      if (prov == APIProviderEnum.Other)
        return Required.Default;
      
      return Required.DisallowNull;
    }

    // This method is called for each property of each serializable type.
    protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
    {
      var property = base.CreateProperty(member, memberSerialization);
      Log(member, property);
      // An Image property stays in the contract but is never written.
      if (IgnoreImageProperties && property.PropertyType == typeof(Image))
      {
        property.ShouldSerialize = (instance) => false;
        Log(member, "  Added Image ignore ShouldSerialize");
      }
      // The resolver may return a property with a new ShouldSerialize; the comparison below only
      // decides whether to log it.
      var newProp = IgnoreEmptyEnumerableResolver.ShouldSerialize(property, member, memberSerialization);
      if (newProp.ShouldSerialize != property.ShouldSerialize)
      {
        Log(member, $"  Added enumerable ShouldSerialize delegate");
      }
      Log(member, "\n  OutputSchema Final State:");
      Log(member, newProp);
      return newProp;
    }


  }
  /// <summary>
  /// Plain settable property metadata; this resolver does not read it.
  /// </summary>
  public class PropertySerializationMetadata
  {
    public PropertyInfo Property { get; set; }
    public int Order { get; set; }
    public string ApiFieldName { get; set; }
    public string DatabaseFieldName { get; set; }
    public DataProvision Provision { get; set; }
    public SerializationOptions SerializationOptions { get; set; }
    public string Namespace { get; set; }
    public bool IsConditional { get; set; }
    public Func<object, bool> SerializationCondition { get; set; }
    public object DefaultValue { get; set; }
    public object MinValue { get; set; }
    public object MaxValue { get; set; }
    public Type PropertyType { get; set; }
    public bool IsNested { get; set; }
    public string[] PathSegments { get; set; }

    public string Description { get; set; }
    public string GreekDescription { get; set; }
    public string DisplayFormat { get; internal set; }
  }
}
