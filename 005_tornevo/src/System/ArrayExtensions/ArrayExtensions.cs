/*
 * Extension helpers for sequences and arrays: formatting a sequence as text lines, visiting every
 * index of an array of any rank, and transposing a jagged array. ForEach drives ArrayTraverse,
 * which holds the current index tuple and advances it like an odometer, with the first dimension
 * changing fastest. The callback receives the walker's one Position array each time, and its
 * contents change between calls.
 */
using System.Collections.Generic;
using tornevo.Core.API.Utils;

namespace System.ArrayExtensions
{
    public static class ArrayExtensions
    {
        public static string ToTextLines<T>(this IEnumerable<T> array)
        {
            return TextUtils.ToTextLines(array, false, 1);
        }
        /// <summary>
        /// Calls action once per element, starting with all indices at zero. An array with no
        /// elements returns early, because the do-while would otherwise run the action once.
        /// </summary>
        public static void ForEach(this Array array, Action<Array, int[]> action)
        {
            if (array.LongLength == 0) return;
            ArrayTraverse walker = new ArrayTraverse(array);
            do action(array, walker.Position);
            while (walker.Step());
        }
        /// <summary>
        /// Expects a non-empty, rectangular jagged array, since the column count comes from arr[0].
        /// A square input is cloned and swapped across its diagonal. Any other input gets new rows:
        /// a 2x3 input yields a 3x2 result where transpose[2][1] = arr[1][2].
        /// </summary>
        public static T[][] TransposeRowsAndColumns<T>(this T[][] arr)
        {
            int entries = arr.Length;
            int components = arr[0].Length;

            T[][] transpose = new T[components][];

            if (entries == components)
            {
                transpose = (T[][])arr.Clone();
                // Only pairs below the diagonal (j < i) are visited, so each pair is swapped once;
                // visiting both halves would swap every pair back.
                for (int i = 1; i < entries; i++)
                {
                    for (int j = 0; j < i; j++)
                    {
                        T temp = transpose[i][j];
                        transpose[i][j] = transpose[j][i];
                        transpose[j][i] = temp;
                    }
                }
            }
            else
            {
                for (int i = 0; i < components; i++)
                {
                    transpose[i] = new T[entries];
                    for (int j = 0; j < entries; j++)
                    {
                        transpose[i][j] = arr[j][i];
                    }
                }
            }
            
            return transpose;
        }
    }
    internal class ArrayTraverse
    {
        public int[] Position;
        private int[] maxLengths;

        public ArrayTraverse(Array array)
        {
            // Stores the last valid index of each dimension, so Step compares against GetLength -
            // 1.
            maxLengths = new int[array.Rank];
            for (int i = 0; i < array.Rank; ++i)
                maxLengths[i] = array.GetLength(i) - 1;
            Position = new int[array.Rank];
        }
        /// <summary>
        /// Increments the lowest dimension that is still below its maximum and resets every lower
        /// dimension to zero. For a 2x3 array the order is (0,0), (1,0), (0,1), (1,1), (0,2),
        /// (1,2). Returns false once all dimensions are at their maximum.
        /// </summary>
        public bool Step()
        {
            for (int i = 0; i < Position.Length; ++i)
            {
                if (Position[i] < maxLengths[i])
                {
                    Position[i]++;
                    for (int j = 0; j < i; j++)
                        Position[j] = 0;
                    return true;
                }
            }
            return false;
        }
    }
}
