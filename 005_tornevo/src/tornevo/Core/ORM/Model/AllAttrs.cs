using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using tornevo.Core.API.Utils.Reflection;
using tornevo.Core.ORM.Model.Attributes;
using Microsoft.VisualBasic;

namespace tornevo.Core.ORM.Model;


/// <summary>
/// All kinds of attributes that can be on model properties, grouped together for convenience
/// </summary>
public record AllAttrs : PropAttr
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    IEnumerable<ModelAttributes> ModelAttrs_;

    public ModelAttributes ModelAttr => ModelAttrs?.FirstOrDefault();

    public IEnumerable<ModelAttributes> ModelAttrs
    {
        get => ModelAttrs_;
        set => ModelAttrs_ = value;
    }


    /// <summary>
    /// Keeps every ModelAttributes found on the property; the single-value accessors below read
    /// only the first one.
    /// </summary>
    public AllAttrs(IGroupAttributeA[] allattrs, PropertyInfo propInfo) : base(propInfo, allattrs)
    {
        // OfType is lazy, so the array is filtered again on each enumeration of ModelAttrs.
        ModelAttrs = allattrs.OfType<ModelAttributes>().OrderBy(a => a is ModelAttributesAPI ? 1 : 0).ToArray(); // the database field first (see AllAttrsMany)
    }

    public AllAttrs(PropertyInfo propInfo, ModelAttributes modelAttr, CommonAttribute commonAttr) :
        base(propInfo, commonAttr)
    {
        ModelAttrs = new[] { modelAttr };
    }

    /// <summary>
    /// Nem veszi figyelembe a properti névtereit 
    /// </summary>
    public static AllAttrs GetAllAttrs(PropertyInfo propInfo)
            => new(propInfo.GetPropertyAttributes<IGroupAttributeA>(), propInfo);

    /// <summary>
    /// returns property info/modelattrs pairs from the model class
    /// Use this dictionary instead of calling GetProperties repeatedly.
    /// Uppercase to indicate that this will be an expensive operation!
    /// </summary>.
    /// <param name="includeBaseProperties">
    /// include pulled up properties from base types ('csak saját properties'), 
    /// (determined it that they were not yet seen on previous iteration)
    /// </param>
    public static Dictionary<PropertyInfo, AllAttrs> GetPropertyDict<TClass>(bool includeBaseProperties)
        => GetPropertyDict(typeof(TClass), includeBaseProperties);

    /// <summary>
    /// Only properties carrying at least one grouped attribute are included, and each becomes a key
    /// of its own.
    /// </summary>
    public static Dictionary<PropertyInfo, AllAttrs> GetPropertyDict(Type typeOf, bool includeBaseProperties)
    {
        return typeOf.GetPropsWithAttr<IGroupAttributeA>(only_with_attr: true,
            includeBaseProperties: includeBaseProperties)
            .ToDictionary(x => x.Key, x => new AllAttrs(x.Value, x.Key));
    }

    /// <summary>
    /// Return single ModelPropertyAttribute.Field
    /// </summary>
    public string? Field => ModelAttr?.Field;

    /// <summary>
    /// With no ModelAttributes, a property defaults to being exposed through the API.
    /// </summary>
    public APIProviderEnum ApiProvider => ModelAttr?.ApiProvider ?? APIProviderEnum.Yes;

    /// <summary>
    /// Related table name
    /// </summary>
    public string? RelTable => ModelAttr?.RelTable;

    public bool IsCustomField => ModelAttr?.IsCustomField ?? false;

    public string? GroupName => ModelAttr?.GroupName;

    /// <summary>
    /// Egyes jellemzők amik relationshippel kapcsolatosak (pl backref az ellentétes propertyhez,
    /// entitas aminek a typeja)
    /// </summary>
    public RelationshipInfo? GetRelationshipInfo(Type referencing, PropertyInfo fkprop)
    {
        Type? t = null;
        // A relationship is built only when it is flagged and the referenced type resolves;
        // otherwise null is returned.
        if (ModelAttr?.HasRelationship == true &&                                       // Egyes propertyk régen string-é konvertálódtak. Hogy kivédem a hibákat.
            (t = ModelAttr.ReferencedEntityType) != null)
        {
            var ri = new RelationshipInfo(referencing, ModelAttr.GetRelationshipType(), t, fkprop, ModelAttr);

            return ri;
        }
        return null;
    }

    /// <summary>
    /// Properties without ModelAttributes sort with order 0.
    /// </summary>
    public int Order => ModelAttr?.Order ?? 0;

    public string? UnboundFunction => ModelAttr?.UnboundFunction;

    public bool NonUpdatable => ModelAttr?.NonUpdatable ?? false;

    public bool SaveEnumAsString => ModelAttr?.SaveEnumAsString ?? false;

    public DataSourceKind? DataSourceKind => ModelAttr?.DataSourceKind;

    public string? ExtraTable => ModelAttr?.ExtraTable;
}
