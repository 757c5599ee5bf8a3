/*
 * Visits every index tuple of a multi-dimensional array like an odometer, with the first dimension
 * turning fastest. Position starts at all zeros. Each Step raises the first dimension that is
 * below its maximum, resets the lower dimensions to zero and returns true, and it returns false
 * after the last tuple. A 2×3 array yields (0,0), (1,0), (0,1), (1,1), (0,2), (1,2).
 */
using System;
using System.Net.NetworkInformation;

namespace tornevo.Core.API.Utils
{
    internal class ArrayTraverse
    {
        public int[] Position;
        private int[] maxLengths;

        public ArrayTraverse(Array array)
        {
            maxLengths = new int[array.Rank];
            for (int i = 0; i < array.Rank; ++i)
            {
                maxLengths[i] = array.GetLength(i) - 1;
            }
            Position = new int[array.Rank];
        }

        public bool Step()
        {
            for (int i = 0; i < Position.Length; ++i)
            {
                if (Position[i] < maxLengths[i])
                {
                    Position[i]++;
                    for (int j = 0; j < i; j++)
                    {
                        Position[j] = 0;
                    }
                    return true;
                }
            }
            return false;
        }
    }
}
