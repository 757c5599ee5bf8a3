/*
 * Reads one attribute of type TAttribute from type T by reflection, returning null when T does not
 * carry it.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;

namespace tornevo.Core.API.Utils;

public static class AttributeUtils
{
    public static TAttribute? GetCustomAttribute<T, TAttribute>() where TAttribute : Attribute
    {
        var ret = (TAttribute?)Attribute.GetCustomAttribute(
                typeof(T),
                typeof(TAttribute));

        return ret;
    }
}
