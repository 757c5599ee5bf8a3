/*
 * Identical references and two nulls are equal, and value types are compared with Equals. Any two
 * non-null reference objects of one type count as equal. Every hash is 1, so lookups test each
 * entry with Equals.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace DaltaVio
{
    class ObjectComparer : IEqualityComparer<object>
    {
        public bool Equals(object x, object y)
        {
            if (x == y) return true;
            else if (x == null || y == null) return false;
            else if (x.GetType() != y.GetType()) return false;
            else if (x.GetType().IsValueType && !x.Equals(y)) return false;
            else return true;
        }

        public int GetHashCode(object o)
        {
            return 1;
        }
    }
}
