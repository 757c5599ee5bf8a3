using System.Collections.Generic;

namespace tornevo.Core.ORM.Model
{
    /// <summary>
    /// Two records are the same when they are of one type and have the same Code (Union and
    /// Distinct of loaded lists).
    /// </summary>
    public class ORMObjectComparer<T> : IEqualityComparer<T> where T : ORMObject
    {
        public bool Equals(T x, T y)
        {
            if (ReferenceEquals(x, y)) return true;
            if (x is null || y is null) return false;
            return x.GetType() == y.GetType() && x.Code == y.Code;
        }

        public int GetHashCode(T obj) => obj is null ? 0 : obj.Code.GetHashCode();
    }
}
