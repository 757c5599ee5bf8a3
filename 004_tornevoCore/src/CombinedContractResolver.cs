/*
 * Picks the contract from the first inner resolver that returns one and, for object contracts,
 * forces properties whose same-named member carries a mandatory ModelBTAttributes to always be
 * written, default values included.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using tornevo.Core.API.Utils.Serialization;
using tornevo.Core.ORM.Model.UBL;

public class CombinedContractResolver : CompositeContractResolver
{
    public CombinedContractResolver(params IContractResolver[] resolvers) : base(resolvers)
    {
    }

    public override JsonContract ResolveContract(Type type)
    {
        foreach (var resolver in Resolvers)
        {
            JsonContract c = resolver.ResolveContract(type);
            if (c != null)
            {
                if (c is JsonObjectContract objc)
                    foreach (var prop in objc.Properties)
                    {
                        // The member is looked up by the JSON property name, so a property
                        // serialized under a different name finds no member and keeps its usual
                        // rules.
                        var mem = ((JsonObjectContract)objc).UnderlyingType.GetMember(prop.PropertyName)
                            .FirstOrDefault();
                        if (mem != null && Attribute.IsDefined(mem, typeof(ModelBTAttributes)))
                        {
                            var att = (ModelBTAttributes)Attribute.GetCustomAttribute(mem, typeof(ModelBTAttributes));
                            if (att.Mandatory)
                            {
                                prop.ShouldSerialize = instance => true;
                                prop.DefaultValueHandling = DefaultValueHandling.Include;
                            }
                        }
                    }

                return c;
            }
        }

        // Reached only when every inner resolver returned null.
        return base.ResolveContract(type);
    }
}
