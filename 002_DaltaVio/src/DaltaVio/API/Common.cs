/*
 * Builds validation results: each helper returns null when its input passes, or a ResultItem
 * carrying a tag and message when it fails, so callers can pass the return straight into a result
 * check.
 */
using Microsoft.CSharp.RuntimeBinder;
using ICSharpCode.SharpZipLib.Zip;
using Amazon.Lambda;
using System.Data.SqlClient;
using DaltaVio.ORM;
using DaltaVio.Sql;
using DaltaVio.Model;

namespace DaltaVio.API
{
    class Common
    {
        /// <summary>
        /// Only an empty array is flagged. A null array throws on Length instead of producing an
        /// item.
        /// </summary>
        internal static ResultItem CheckArray<T>(T[] ar, string tag, string message) 
        {
            ResultItem ret = null;

            if (ar.Length == 0)
            {
                ret = new ResultItem() { Tag = tag, Message = message };

                return (ret);
            }

            return null;
        }

        internal static ResultItem CheckStringNonEmpty<T>(Provider<T> provider, string propertyname) where T: ORMObject, new()
        {
            var f = provider.GetField(propertyname);

            return CheckNullOrEmptyString(f);
        }

        /// <summary>
        /// Null fails for any type, but the whitespace test applies only when the value is a
        /// string, so a non-string value such as 0 passes. The item is tagged with the property
        /// name, and its Field is taken from the field's attributes.
        /// </summary>
        internal static ResultItem CheckNullOrEmptyString(ORMField ormfield)
        {
            if ((ormfield.Value == null) || 
                ((ormfield.Value is string) && string.IsNullOrWhiteSpace((string)ormfield.Value)))
                return (new ResultItem() { Message = Resource1.Common_FieldCannotBeEmpty, Tag = ormfield.PropertyName, Field = ormfield.FieldAttributes.Field  });

            return null;
        }
    }
}
