/*
 * Holds helpers for identity-based comparison and for visiting every element of an array of any
 * rank. ForEach recurses one dimension at a time in row-major order, honouring non-zero lower
 * bounds.
 */
using System;
using System.Collections.Generic;

public class ReferenceEqualityComparer : EqualityComparer<object>
{
    public override bool Equals(object x, object y)
    {
        return x == y; // Reference equality check
    }

    public override int GetHashCode(object obj)
    {
        if (obj == null) return 0;
        // Hashes by object identity, so an override of GetHashCode on the object is not used.
        return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
    }
}

public static class AArrayExtensions{
    public static void ForEach(this Array array, Action<Array, int[]> action)
    {
        var indices = new int[array.Rank];
        Iterate(array, 0, indices, action);
    }

    private static void Iterate(Array array, int dimension, int[] indices, Action<Array, int[]> action)
    {
        for (var i = array.GetLowerBound(dimension); i <= array.GetUpperBound(dimension); i++)
        {
            indices[dimension] = i;
            if (dimension < array.Rank - 1)
                Iterate(array, dimension + 1, indices, action);
            else
                action(array, (int[])indices.Clone());
        }
    }
} 
