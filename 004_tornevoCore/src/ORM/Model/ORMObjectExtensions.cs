using System;
using System.Linq.Expressions;
using tornevo.Core.API;

namespace tornevo.Core.ORM.Model
{
    public static class ORMObjectExtensions
    {
        /// <summary>
        /// The value of a property as the API takes it: an empty or blank text counts as not set
        /// (null), so a caller can fill it from elsewhere.
        /// </summary>
        public static Result<K> GetAPIReadyValue<T, K>(this T obj, Expression<Func<T, K>> selector) where T : ORMObject
        {
            var value = selector.Compile()(obj);
            if (value is string s && string.IsNullOrWhiteSpace(s))
                value = default;
            return new Result<K> { Object = value };
        }
    }
}
