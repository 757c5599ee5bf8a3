/*
 * Declares the request id of a POS request and a reflection helper that copies each readable
 * source property into a new TTarget when a writable target property has the same name and type.
 */
using System.Reflection;

namespace tornevo.Core.ORM.Model.myDATA;

public interface IPosRequest
{
    string? RequestId { get; set; }

}

/// <summary>
/// Helpers for POS requests.
/// </summary>
public static class PosRequest
{
    public static TTarget CopyProperties<TSource, TTarget>(TSource source)
        where TTarget : new()
    {
        if (source is null)
        {
            throw new ArgumentNullException(nameof(source));
        }

        TTarget target = new TTarget();
        // Properties are read from TSource, not the runtime type, so members that exist only on a
        // derived type are skipped.
        PropertyInfo[] sourceProps = typeof(TSource).GetProperties();
        PropertyInfo[] targetProps = typeof(TTarget).GetProperties();

        foreach (PropertyInfo sourceProp in sourceProps)
        {
            // Skip indexers
            if (sourceProp.GetIndexParameters()
                .Length > 0)
            {
                continue;
            }

            PropertyInfo? targetProp =
                Array.Find(targetProps,
                    tp => tp.Name == sourceProp.Name && tp.PropertyType == sourceProp.PropertyType);

            if (targetProp is not null && targetProp.CanWrite && sourceProp.CanRead)
            {
                object? value = sourceProp.GetValue(source);
                // A null is written only to Nullable<T> targets; a null in a reference-type
                // property leaves whatever the TTarget constructor set.
                if (value is not null || Nullable.GetUnderlyingType(targetProp.PropertyType) is not null)
                {
                    targetProp.SetValue(target, value);
                }
            }
        }

        return target;
    }
}
