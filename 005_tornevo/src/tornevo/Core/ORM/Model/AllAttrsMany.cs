/*
 * Collects the model attributes of one property when several may be present, keeping the whole
 * ModelAttributes array instead of only the first. GetPropertyDictMany reads each property's
 * IGroupAttributeA attributes through GetPropsWithAttr and builds one instance per property with
 * the enumerable constructor. The resulting dictionary is keyed by PropertyInfo.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using tornevo.Core.API.Utils.Reflection;
using tornevo.Core.ORM.Model.Attributes;
using Microsoft.VisualBasic;

namespace tornevo.Core.ORM.Model;


/// <summary>
/// Like AllAttrs but for IEnumerable of attributes (multiple attributes allowed)
/// </summary>
public record AllAttrsMany : PropAttr
{
    #region Properties for many attr types
    public ModelAttributes[] ModelAttrs { get; set; }

    public ModelPropertyAPIAttribute ModelPropertyAPI { get; set; }

    #endregion

    public AllAttrsMany(PropertyInfo prop, ModelAttributes[] ma, CommonAttribute commonAttrs)
        : base(prop, commonAttrs)
    {
        ModelAttrs = ma;
        // Runs after ModelAttrs is assigned because GetOfType searches that array; the value comes
        // from the ma array and not from commonAttrs.
        ModelPropertyAPI = GetOfType<ModelPropertyAPIAttribute>();
    }

    public AllAttrsMany(IEnumerable<IGroupAttributeA> allattrs, PropertyInfo prop) : base(prop, allattrs)
    {
        // The database field comes first: ModelAttributesAPI (a ModelAttributes that names the
        // property in the API) goes after the plain ModelAttributes of the same property.
        ModelAttrs = allattrs.OfType<ModelAttributes>().OrderBy(a => a is ModelAttributesAPI ? 1 : 0).ToArray();
        ModelPropertyAPI = allattrs.OfType<ModelPropertyAPIAttribute>().FirstOrDefault();
    }

    public TAttr GetOfType<TAttr>() where TAttr : Attribute => ModelAttrs.OfType<TAttr>().FirstOrDefault();

    /// <summary>
    /// False both when no ModelPropertyAPIAttribute exists and when its Provision lacks the
    /// OnlyIfPresent flag.
    /// </summary>
    public bool OnlyIfPresent => ModelPropertyAPI?.Provision.HasFlag(DataProvision.OnlyIfPresent) == true;

    /// <summary>
    /// Falls back in three steps. An API attribute with Order 3 gives 3. With no API attribute and
    /// model attributes with Order 0 and 2, the result is 2. With neither, it is 0.
    /// </summary>
    public int Order => ModelPropertyAPI?.Order ?? ModelAttrs.FirstOrDefault(x => x.Order > 0)?.Order ?? 0;


    public static Dictionary<PropertyInfo, AllAttrsMany> GetPropertyDictMany<TClass>(bool only_with_attr, bool includeBaseProperties)
        => GetPropertyDictMany(typeof(TClass), only_with_attr, includeBaseProperties);

    /// <summary>
    /// only_with_attr is passed on unchanged, so with false the dictionary may also hold properties
    /// with no IGroupAttributeA attributes.
    /// </summary>
    public static Dictionary<PropertyInfo, AllAttrsMany> GetPropertyDictMany(Type type, bool only_with_attr, bool includeBaseProperties) =>
         type.GetPropsWithAttr<IGroupAttributeA>(
                only_with_attr: only_with_attr,
                includeBaseProperties: includeBaseProperties)
             .ToDictionary(x => x.Key, x => new AllAttrsMany(x.Value, x.Key));
}
